/*
 * Asks only for a password in a dialog set up by MainWindow, with a check box that swaps the
 * masked box for a plain text box. The two boxes are synced only when the check box toggles,
 * copying the value into whichever box becomes visible. Result_Get, reached from the OK button or
 * a fresh Return keystroke, first copies the plain text back when it is showing, then stores the
 * password in result, sets DialogResult to true and closes. Cancel closes without touching result.
 */
namespace App.Configuration
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public sealed partial class VersionLogin : Window
    {
        private MainWindow _Window;

        public LoginResult result = new LoginResult();

        public VersionLogin(MainWindow Window)
        {
            InitializeComponent();
            _Window = Window;
            _Window.ConfigureDialogWindow(this);
            OkButton.IsEnabled = false;
            // The dialog opens masked; the plain text box stays hidden until the check box is
            // checked.
            VisiblePasswordBox.Visibility = Visibility.Hidden;
            OkButton.IsEnabled = true;
            PasswordBox.Focus();
        }

        public void OnCancelExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void CloseCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
        }

        private void ShowPasswordCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            PasswordBox.Visibility = Visibility.Hidden;
            VisiblePasswordBox.Visibility = Visibility.Visible;
            // Copied only at switch time; while unmasked, typing goes to the text box alone.
            VisiblePasswordBox.Text = PasswordBox.Password;
        }

        private void ShowPasswordCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            PasswordBox.Visibility = Visibility.Visible;
            VisiblePasswordBox.Visibility = Visibility.Hidden;
            // Carries edits made in plain view back into the masked box.
            PasswordBox.Password = VisiblePasswordBox.Text;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            Result_Get();
        }

        private void Result_Get()
        {
            // Comparing with true treats unchecked and indeterminate (null) alike, so the masked
            // box is then used as is.
            if (ShowPasswordCheckBox.IsChecked == true)
            {
                PasswordBox.Password = VisiblePasswordBox.Text;
            }
            // Only the password is captured; result holds no user name or time.
            result.Password = PasswordBox.Password;
            DialogResult = true;
            Close();
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // 判断回车键是否按下
            bool IsReturn = e.Key == Key.Return && !e.IsRepeat;
            // True only for a fresh Return keystroke, not auto-repeat.
            if (IsReturn)
            {
                Result_Get();
            }
        }

        public sealed class LoginResult
        {
            public string Password;
        }
    }
}
