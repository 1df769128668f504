/*
 * Handlers named in MainWindow.xaml for closing the window, repeating the last run, and the
 * report, scan and data-folder buttons. The closing and report handlers check flags on HaspInfo
 * before they act.
 */
namespace App.ParamEditor {
    // The handlers that the shell's Connect wired as inline lambdas; MainWindow.xaml names them.
    public sealed partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        /// <summary>
        /// Closing is cancelled first. When no export is needed, nothing is awaited, so the method
        /// reaches e.Cancel = false before Closing returns and the window closes. When an export is
        /// needed, the first await hands control back while Cancel is still true; once the export
        /// is done, the window closes itself again.
        /// </summary>
        private async void OnClosingStopReport(object sender, System.ComponentModel.CancelEventArgs e) {
            e.Cancel = true;
            bool mustStop = (this.ActiveReportWindow != null && this.ActiveReportWindow.IsDirty && !AHoHASP.HASP.HaspInfo.jeTovarniKlic);
            if (mustStop) {
                await this.ActiveReportWindow.GetIzvozFileAsync();
                // A No answer returns at once; yielding first keeps Close out of this Closing.
                await System.Threading.Tasks.Task.Yield();
                // Unhooking before the second Close keeps it from being cancelled and exported
                // again.
                this.Closing -= this.OnClosingStopReport;
                this.Close();
            }
            e.Cancel = false;
        }
        
        private void OnRepeatLastRun(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            // Repeating needs both the key flag and a sender stored by an earlier run;
            // OnRunClicked gets null event args here.
            bool canRepeat = (AHoHASP.HASP.HaspInfo.jeJochecKlic && this.lastSender != null);
            if (canRepeat) {
                this.OnRunClicked(this.lastSender, null);
            }
        }
        
        private void OnShowReportClicked(object sender, System.Windows.RoutedEventArgs e) {
            // Only keys with one of these two flags open the report window; any other key gets a
            // message instead.
            bool allowed = (AHoHASP.HASP.HaspInfo.Je_VYVOJ_CELY || AHoHASP.HASP.HaspInfo.Je_OBCHODNI);
            if (allowed) {
                this.ShowReportWindow();
            }
            else {
                this.ShowMessage(StringLookup.GetString(-787192812));
            }
        }
        
        private void OnScanDevicesClicked(object sender, System.Windows.RoutedEventArgs e) {
            DeviceScanWindow scanWindow = new DeviceScanWindow(this);
            scanWindow.ShowDialog();
        }
        
        private void OnScanMembersClicked(object sender, System.Windows.RoutedEventArgs e) {
            // The scan shows its own detail message when it finds something; this adds a second
            // message that differs by outcome.
            bool found = this.ScanObfuscatedMembers();
            if (found) {
                this.ShowMessage(StringLookup.GetString(-787194463));
            }
            else {
                this.ShowMessage(StringLookup.GetString(-787194796));
            }
        }
        
        private void OnRightPanelMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            this.OpenDataFolder();
        }
    }
}
