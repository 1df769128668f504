/*
 * Shows a read-only dialog whose text is the report the owning MainWindow builds from one
 * REGISTRACEGPRSDATA record, and the close command is the only handler that acts.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telves.Comms.Core.DataFabric;

namespace App.Configuration
{
    public sealed partial class GprsRegistrationWindow : Window
    {
        public ViewModes.ButtonAction State;
        private MainWindow mainWindow;

        public GprsRegistrationWindow(MainWindow owner, REGISTRACEGPRSDATA registration)
        {
            InitializeComponent();
            mainWindow = owner;
            // Runs after InitializeComponent, so the owner configures a window whose controls
            // already exist.
            mainWindow.ConfigureDialogWindow(this);
            State = ViewModes.ButtonAction.ReadOnly;
            detailText.Text = mainWindow.BuildGprsReport(registration);
        }

        public void OnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void OnCloseCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
        }
    }
}
