/*
 * Shows a device's GPRS registration as text (MainWindow.BuildDeviceReport). Written from its
 * callers (ProcessAsync opens it as a tab or a window, ArchiveWindow3 for a saved file); the
 * Configuration version has its own, bound to that program's main window.
 */
using System.Windows;
using Telves.Comms.Core.DataFabric;

namespace App
{
    public sealed partial class GprsRegistrationWindow : Window
    {
        public GprsRegistrationWindow(MainWindow owner, REGISTRACEGPRSDATA registration)
        {
            InitializeComponent();
            owner.ConfigureWindow(this);
            DetailText.Text = owner.BuildDeviceReport(registration);
        }
    }
}
