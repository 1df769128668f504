/*
 * Shows one message in a window 200 device-independent units down the screen's left edge, and
 * clears the main window's NotificationPanel once closed.
 */
namespace App.Configuration {
    
    
    public sealed partial class NotificationWindow : System.Windows.Window {
        private MainWindow mainWindow;
        
        public NotificationWindow(MainWindow mainWindow) {
            this.InitializeComponent();
            this.Left = 0d;
            this.Top = 200d;
            this.mainWindow = mainWindow;
            this.messageTextBox.Text = ResourceStrings.jj(-103242905);
        }
        
        /// <summary>
        /// Handling this command here makes it do nothing.
        /// </summary>
        public void OnNoOpExecuted(object sender, global::System.Windows.Input.ExecutedRoutedEventArgs e) {
        }
        
        public void OnCloseExecuted(object sender, global::System.Windows.Input.ExecutedRoutedEventArgs e) {
            this.Close();
        }
        
        private void OnWindowClosed(object sender, global::System.EventArgs e) {
            // Closed fires after the window is gone, so the panel is cleared only when it can no
            // longer be used.
            this.mainWindow.NotificationPanel = null;
        }
    }
}
