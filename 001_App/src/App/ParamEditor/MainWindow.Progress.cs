/*
 * Switches the window between a busy layout and an idle layout, and runs a serial-data load under
 * a progress display. ShowProgress disables the button panel and main grid, hides the tool panel
 * and shows the frame border. HideProgress undoes each of those steps and also clears the progress
 * bar and the info label. BeginProgressReporting sets the bar to half, loads the serial data on
 * the calling thread, then clears any cursor override.
 */
namespace App.ParamEditor {
    using System.Net.Http;
    using System;
    using System.Windows;
    using CommonCore;
    using KeyManager;
    using LockManager;
    using Microsoft.Win32;
    using System.Windows.Input;
    using Telves.Comms.Core.Communication;
    using Telves.Comms.Core.Drivers;
    using Telves.Comms.Win.Communication;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using System.IO.Compression;
    using System.Text;
    using static AHoHASP.HASP;
    
    /// <summary>
    /// MainWindow
    /// </summary>
    public sealed partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        
        /// <summary>
        /// Turns the alarms page controls back on and stops the timer hosted in optionsHost without
        /// a run flag; the cast throws if that content is not a TimerControl.
        /// </summary>
        private void EnableStatusControls() {
            MainWindow window;
            window = this;
            window.AlarmsPage.refreshButton.IsEnabled = true;
            window.AlarmsPage.applyValueButton.IsEnabled = true;
            window.AlarmsPage.optionsStack.IsEnabled = true;
            window.AlarmsPage.clearChartButton.IsEnabled = true;
            ((TimerControl)(window.AlarmsPage.optionsHost.Content)).StopRun(false);
        }

        private void ShowProgress() {
            ButtonPanel.IsEnabled = false;
            MainGrid.IsEnabled = false;
            // The mode visibility is switched off here and switched back on last in HideProgress,
            // after the panels are restored.
            ApplyModeVisibility(CurrentViewState, false);
            ToolPanel.Visibility = System.Windows.Visibility.Hidden;
            FrameBorder.Visibility = System.Windows.Visibility.Visible;
        }

        private void HideProgress() {
            HideStartupImages();
            ButtonPanel.IsEnabled = true;
            MainGrid.IsEnabled = true;
            LoadProgress.Value = 0;
            InfoLabel.Content = string.Empty;
            ToolPanel.Visibility = System.Windows.Visibility.Visible;
            FrameBorder.Visibility = System.Windows.Visibility.Hidden;
            ApplyModeVisibility(CurrentViewState, true);
        }

        private void BeginProgressReporting() {
            RefreshOnUi();
            // Dispatcher.Invoke waits until this Background-priority update has run, so the label
            // and the 50-of-100 bar are set before LoadSerialData starts.
            LoadProgress.Dispatcher.Invoke(new RefreshCallback(() => {
                LoadProgress.Value = 50;
                LoadProgress.Maximum = 100;
                InfoLabel.Content = CommonCore.Properties.Resources.sHledam + StringLookup.GetString(-787202851) + CommonCore.Properties.Resources.sIR_Hlavice;
            }), DispatcherPriority.Background, Array.Empty<object>());
            LoadSerialData();
            // Setting the override to null gives each element its own cursor back.
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Writes one aligned line: for example, with Start 6 the name "Id" becomes "Id" plus four
        /// spaces, then the looked-up string, then the value padded to formatter.Length.
        /// </summary>
        private static void AppendReportLine(string name, string value, ref ReportFormatter formatter) {
            formatter.Buffer.AppendLine(name.PadRight(formatter.Start) + StringLookup.GetString(-787202851) + value.PadRight(formatter.Length));
        }
    }
}
