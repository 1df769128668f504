/*
 * Shows a topmost, screen-centred busy indicator for the main window, and reports its closing back
 * to the owner by setting IsWaitCancelled to true.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using CommonCore.Properties;
using System.Xml.Serialization;
using Telves.Comms.Core;
using static Telves.Comms.Core.Enums;
using System.Windows.Threading;
using CommonCore;
using System.Diagnostics.Tracing;
using System.Net.NetworkInformation;

namespace App
{
    /// <summary>
    /// Interaction logic for WaitWindow.xaml
    /// </summary>
    public sealed partial class WaitWindow : Window
    {
        /// <summary>
        /// Owner passed to the constructor, kept so the Closed handler can set its flag.
        /// </summary>
        private MainWindow mainWindow;

        public WaitWindow(MainWindow owner)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Topmost = true;
            mainWindow = owner;
            // Applies the theme name of the program's wait indicators (as ThemedWaitView does); the named
            // control exists only after InitializeComponent.
            DevExpress.Xpf.Core.ThemeManager.SetThemeName(waitIndicator, StringTable.Get(-434671503));
        }

        private void OnWindowClosed(object sender, EventArgs e)
        {
            // Closed fires on every close, whether by the user or by code, so the flag becomes
            // true even after a normal finish.
            mainWindow.IsWaitCancelled = true;
        }
    }
}
