/*
 * Shows a modal message window whose title, icon and visible buttons depend on a kind code, and
 * records the user's choice in State for reading once the window closes. Both constructors run
 * InitializeDialog, which hides every optional part; the path constructor then re-shows the file
 * detail and copy row. Button clicks, Enter and the Close command all end in Close, and a button
 * click also clears the owner's LastError.
 */
namespace App
{
    /// <summary>
    /// Interaction logic for MessageDialog.xaml
    /// </summary>
    public sealed partial class MessageDialog : System.Windows.Window
    {
        /// <summary>
        /// Result stays at the default MessageBoxResult value unless Yes, No, Enter or the Close
        /// command sets it.
        /// </summary>
        public DialogState State = new DialogState();
        private MainWindow owner;
        private string filePath;

        public MessageDialog(MainWindow sender, string message, int kind)
        {
            InitializeDialog(sender, message, kind);
        }

        /// <summary>
        /// InitializeDialog has to run first because it collapses the detail and copy rows, which
        /// this constructor then shows again.
        /// </summary>
        internal MessageDialog(MainWindow sender, string message, int kind, string path)
        {
            this.InitializeDialog(sender, message, kind);
            this.filePath = path;
            // With an empty path the link row stays hidden, but the Copy button is still shown.
            if (this.filePath != string.Empty)
            {
                this.DetailLabel.Visibility = System.Windows.Visibility.Visible;
                this.DetailText.Text = this.filePath;
            }
            this.ButtonPanel.Visibility = System.Windows.Visibility.Visible;
            // Hidden until a copy attempt gives it a check or error image.
            this.ClipboardIcon.Visibility = System.Windows.Visibility.Collapsed;
        }

        internal void InitializeDialog(MainWindow sender, string message, int kind)
        {
            // Must come before any named element is used, since those fields are only set here.
            this.InitializeComponent();
            this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            this.owner = sender;
            this.RememberCheckBox.Visibility = System.Windows.Visibility.Collapsed;
            this.YesButton.Visibility = System.Windows.Visibility.Collapsed;
            this.NoButton.Visibility = System.Windows.Visibility.Collapsed;
            this.CloseButton.Visibility = System.Windows.Visibility.Collapsed;
            this.ApplyButton.Visibility = System.Windows.Visibility.Collapsed;
            this.MessageText.Text = message;
            this.LogoImage.Source = this.owner.LoadIconImage("Setup.ico");
            // 0 gives OK only, 1 gives OK plus Apply, and 2 gives Yes/No plus the checkbox; any
            // other value leaves every button hidden and no title or header icon.
            switch (kind)
            {
                case 0:
                    this.Title = CommonCore.Properties.Resources.sInfo + this.owner.getAppVersion(false);
                    this.HeaderIcon.Source = this.owner.LoadIconImage("Info.ico");
                    this.CloseButton.Visibility = System.Windows.Visibility.Visible;
                    break;
                case 1:
                    this.Title = CommonCore.Properties.Resources.sChyba + this.owner.getAppVersion(false);
                    this.HeaderIcon.Source = this.owner.LoadIconImage("Error.ico");
                    this.CloseButton.Visibility = System.Windows.Visibility.Visible;
                    // Apply shows only when there is an error to pass to ShowError and
                    // AHoHASP.HASP.HaspInfo.jeTovarniKlic is true.
                    if (this.owner.LastError != string.Empty && AHoHASP.HASP.HaspInfo.jeTovarniKlic)
                        this.ApplyButton.Visibility = System.Windows.Visibility.Visible;
                    break;
                case 2:
                    this.Title = CommonCore.Properties.Resources.sInfo + this.owner.getAppVersion(false);
                    this.HeaderIcon.Source = this.owner.LoadIconImage("Question.ico");
                    this.YesButton.Visibility = System.Windows.Visibility.Visible;
                    this.NoButton.Visibility = System.Windows.Visibility.Visible;
                    if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
                    {
                        this.RememberCheckBox.Visibility = System.Windows.Visibility.Visible;
                        this.RememberCheckBox.ToolTip = this.owner.CreateWarningPanel(CommonCore.Properties.Resources.sCheckPokracujVzdy);
                    }
                    break;
            }
            this.DetailLabel.Visibility = System.Windows.Visibility.Collapsed;
            this.DetailsPanel.Visibility = System.Windows.Visibility.Collapsed;
            this.ButtonPanel.Visibility = System.Windows.Visibility.Collapsed;
        }

        public void OnYesExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            this.ConfirmAndClose();
        }

        public void OnSecondaryExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) { }

        private void OnButtonClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // Recorded for every button, even when the checkbox is hidden and unchecked.
            this.State.Remember = (bool)this.RememberCheckBox.IsChecked;
            if (sender == this.CloseButton)
                Close();
            if (sender == this.ApplyButton)
            {
                // Runs before LastError is cleared below, so ShowError still gets the stored
                // error.
                this.owner.ShowError(this.owner.LastError);
                Close();
            }
            if (sender == this.YesButton)
            {
                this.State.Result = System.Windows.MessageBoxResult.Yes;
                Close();
            }
            if (sender == this.NoButton)
            {
                this.State.Result = System.Windows.MessageBoxResult.No;
                Close();
            }
            // Close does not return early, so this runs after every button, including Apply.
            this.owner.LastError = string.Empty;
        }

        private void OnKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Checks the live keyboard state, not e.Key, so any key pressed while Return is held
            // also triggers this.
            if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.Return))
                this.ConfirmAndClose();
        }

        internal void ConfirmAndClose()
        {
            // Reports Yes no matter which kind of dialog is shown, so Enter on a question dialog
            // counts as Yes.
            this.State.Result = System.Windows.MessageBoxResult.Yes;
            Close();
        }

        private void OnOpenFolderClick(object sender, System.Windows.RoutedEventArgs e)
        {
            string path = this.DetailText.Text;
            // Nothing happens when the path does not exist.
            if (!System.IO.File.Exists(path)) return;
            // Explorer's /select switch opens the containing folder with the file highlighted; the
            // quotes keep paths with spaces intact.
            string arguments = "/select, \"" + path + "\"";
            System.Diagnostics.Process.Start("explorer.exe", arguments);
        }

        internal void CopyFileToClipboard(string path)
        {
            this.ClipboardIcon.Visibility = System.Windows.Visibility.Visible;
            try
            {
                bool fileExists = System.IO.File.Exists(path);
                if (fileExists)
                {
                    System.Collections.Specialized.StringCollection paths = new System.Collections.Specialized.StringCollection();
                    paths.Add(path);
                    // SetFileDropList places the file itself on the clipboard, so it can be pasted
                    // in Explorer as a file and not as text.
                    System.Windows.Clipboard.SetFileDropList(paths);
                    this.ClipboardIcon.Source = this.owner.LoadIconImage("Check.ico");
                }
                else
                {
                    this.ClipboardIcon.Source = this.owner.LoadIconImage("Error.ico");
                }
            }
            catch
            {
                this.ClipboardIcon.Source = this.owner.LoadIconImage("Error.ico");
            }
        }

        private void OnCopyClick(object sender, System.Windows.RoutedEventArgs e)
        {
            this.CopyFileToClipboard(this.filePath);
        }

        public sealed class DialogState
        {
            public System.Windows.MessageBoxResult Result;
            public bool Remember;
        }
    }
}
