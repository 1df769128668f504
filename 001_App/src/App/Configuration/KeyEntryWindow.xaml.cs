/*
 * Asks for a key in a masked box, offers a plain upper-case view of it, and puts the text in
 * Result.Key when confirmed. Each change to the masked box is checked with IsValidKey: characters
 * that break the pattern are stripped, and OK is enabled only for valid text of exactly 32
 * characters. OK and Enter both copy a visible plain view back into the masked box first, so the
 * check applies to what the user sees.
 */
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App.Configuration
{
    public sealed partial class KeyEntryWindow : Window
    {
        public KeyEntryWindow(MainWindow owner, ushort keyLength)
        {
            InitializeComponent();
            mainWindow = owner;
            mainWindow.ConfigureDialogWindow(this);
            OkButton.IsEnabled = false;
            KeyPreview.Visibility = Visibility.Hidden;
            // keyLength only feeds this prompt; the 32-character rule for OK is checked
            // separately.
            PromptLabel.Content = CommonCore.Properties.Resources.sID_Klic + ResourceStrings.jj(-103267667) + keyLength + ResourceStrings.jj(-103230425) + CommonCore.Properties.Resources.sZnaky + ResourceStrings.jj(-103266764);
            KeyBox.Focus();
        }
        public void OnConfirmExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }
        public void OnCancelExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }
        public bool IsValidKey(string text)
        {
            return Regex.IsMatch(text, ResourceStrings.jj(-103240472));
        }
        private void SetSelection(PasswordBox box, int start, int length)
        {
            // Invokes a non-public instance method of the box, found by the name from
            // ResourceStrings.jj, passing start and length. If no such method exists, GetMethod
            // returns null and the call throws.
            box.GetType().GetMethod(ResourceStrings.jj(-103240459), BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[]
            {
                        start,
                        length
            });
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
            // Setting Password raises PasswordChanged, so text edited in the preview is validated
            // and filtered the same way as typed input.
            KeyBox.Password = KeyPreview.Text.ToUpper();
        }
        private void OnKeyBoxPasswordChanged(object sender, RoutedEventArgs e)
        {
            if (IsValidKey(KeyBox.Password))
            {
                if (KeyBox.Password.Length == 32)
                {
                    OkButton.IsEnabled = true;
                    return;
                }
                OkButton.IsEnabled = false;
                return;
            }
            // The characters that do not fit are dropped in one step. Setting Password re-enters
            // this handler on the shorter text. The caret is then moved to the end.
            if (KeyBox.Password != string.Empty)
            {
                // Builds the kept text greedily: a character is kept only if the text so far plus
                // that character still matches. For "AB?C", where "AB" and "ABC" match but "AB?"
                // does not, the result is "ABC".
                string kept = string.Empty;
                foreach (char c in KeyBox.Password)
                {
                    if (IsValidKey(kept + c))
                    {
                        kept += c;
                    }
                }
                KeyBox.Password = kept;
                SetSelection(KeyBox, KeyBox.Password.Length, 0);
                KeyBox.Focus();
                mainWindow.ShowErrorMessage(CommonCore.Properties.Resources.sJenHex);
            }
        }
        private void SyncFromPreview()
        {
            // Only a visible plain view can hold edits not yet in the masked box. Copying them
            // raises PasswordChanged, which updates OkButton.IsEnabled before the callers test it.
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
            Result.Key = KeyBox.Password;
            DialogResult = new bool?(true);
            Close();
        }
        private void OnWindowKeyDown(object sender, KeyEventArgs e)
        {
            // Reads the keyboard state rather than the event's key, then follows the same order as
            // OnOkClick: sync first, then check.
            bool enterDown = Keyboard.IsKeyDown(Key.Return);
            if (enterDown)
            {
                SyncFromPreview();
            }
            if (enterDown && OkButton.IsEnabled)
            {
                Result.Key = KeyBox.Password;
                DialogResult = new bool?(true);
                Close();
            }
        }
        /// <summary>
        /// Key stays null unless the dialog is confirmed with OK or Enter.
        /// </summary>
        public KeyEntryWindow.KeyResult Result = new KeyEntryWindow.KeyResult();
        private MainWindow mainWindow;
        public sealed class KeyResult
        {
            public string Key;
        }
    }
}
