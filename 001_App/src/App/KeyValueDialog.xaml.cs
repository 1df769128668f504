/*
 * One 16-byte key typed as 32 hex digits, for the key row the key storage window double-clicks
 * (KeyImportWindow). This program's form of the Configuration version's KeyEntryWindow, with its
 * view: OK stays disabled until the key is complete, a non-hex character is dropped with a
 * message, and the key comes back in result.Text.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;

namespace App
{
    public sealed partial class KeyValueDialog : Window
    {
        private MainWindow mainWindow;

        public KeyResult result = new KeyResult();

        /// <summary>
        /// Text stays null unless the dialog is accepted.
        /// </summary>
        public sealed class KeyResult
        {
            public string Text;
        }

        public KeyValueDialog(MainWindow owner, ushort keyIndex)
        {
            InitializeComponent();
            mainWindow = owner;
            mainWindow.ConfigureWindow(this);
            OkButton.IsEnabled = false;
            KeyPreview.Visibility = Visibility.Hidden;
            PromptLabel.Content = CommonCore.Properties.Resources.sID_Klic + " " + keyIndex;
            KeyBox.Focus();
        }

        public void OnConfirmExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void OnCancelExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void OnShowKeyChecked(object sender, RoutedEventArgs e)
        {
            KeyBox.Visibility = Visibility.Collapsed;
            KeyPreview.Visibility = Visibility.Visible;
            KeyPreview.Text = KeyBox.Password.ToUpper();
        }

        private void OnShowKeyUnchecked(object sender, RoutedEventArgs e)
        {
            KeyBox.Visibility = Visibility.Visible;
            KeyPreview.Visibility = Visibility.Collapsed;
            KeyBox.Password = KeyPreview.Text.ToUpper();
        }

        private void OnKeyBoxPasswordChanged(object sender, RoutedEventArgs e)
        {
            if (Regex.IsMatch(KeyBox.Password, "^[0-9A-Fa-f]*$"))
            {
                OkButton.IsEnabled = KeyBox.Password.Length == 32;
                return;
            }
            // The characters that are not hex are dropped in one step. Setting Password re-enters
            // this handler on the shorter text.
            KeyBox.Password = Regex.Replace(KeyBox.Password, "[^0-9A-Fa-f]", string.Empty);
            mainWindow.ShowError(CommonCore.Properties.Resources.sJenHex);
        }

        private void SyncFromPreview()
        {
            if (KeyPreview.Visibility == Visibility.Visible)
            {
                KeyBox.Password = KeyPreview.Text.ToUpper();
            }
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            SyncFromPreview();
            if (!OkButton.IsEnabled)
            {
                return;
            }
            result.Text = KeyBox.Password;
            DialogResult = true;
        }

        private void OnWindowKeyDown(object sender, KeyEventArgs e)
        {
            bool enterDown = Keyboard.IsKeyDown(Key.Return);
            if (enterDown)
            {
                SyncFromPreview();
            }
            if (enterDown && OkButton.IsEnabled)
            {
                result.Text = KeyBox.Password;
                DialogResult = true;
            }
        }
    }
}
