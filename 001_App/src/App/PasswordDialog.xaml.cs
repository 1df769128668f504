/*
 * Collects one password in a modal dialog and returns it through the public result object once the
 * window closes with DialogResult true. The check box swaps the masked box for a plain text box
 * and copies the text across at each swap. Both the OK button and the Enter key finish the dialog
 * the same way.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App
{
    /// <summary>
    /// Interaction logic for PasswordDialog.xaml
    /// </summary>
    public sealed partial class PasswordDialog : Window
    {
        MainWindow mainWindow = null;
        public PasswordResult result = new PasswordResult();

        public sealed class PasswordResult
        {
            public string password = null;
        }
        public PasswordDialog(MainWindow owner)
        {
            InitializeComponent();
            mainWindow = owner;
            // Window setup is left to the owner, so owner must not be null here.
            mainWindow.ConfigureWindow(this);
            okButton.IsEnabled = false;
            plainPasswordBox.Visibility = Visibility.Hidden;
            okButton.IsEnabled = true;
            passwordBox.Focus();
        }
        public void OnNoOpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }
        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
        }

        private void OnShowPasswordChecked(object sender, RoutedEventArgs e)
        {
            passwordBox.Visibility = Visibility.Hidden;
            plainPasswordBox.Visibility = Visibility.Visible;
            plainPasswordBox.Text = passwordBox.Password;
        }

        private void OnShowPasswordUnchecked(object sender, RoutedEventArgs e)
        {
            passwordBox.Visibility = Visibility.Visible;
            plainPasswordBox.Visibility = Visibility.Hidden;
            // Copying back carries edits made in plain view into passwordBox, the only source that
            // OnOkClick and the Enter handler read.
            passwordBox.Password = plainPasswordBox.Text;
        }
        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            if (plainPasswordBox.Visibility == Visibility.Visible)
                passwordBox.Password = plainPasswordBox.Text;
            result.password = passwordBox.Password;
            this.DialogResult = true;
            Close();
        }

        private void OnWindowKeyDown(object sender, KeyEventArgs e)
        {
            // True only for a fresh Enter keystroke, not auto-repeat.
            bool enterPressed = e.Key == Key.Enter && !e.IsRepeat;
            if (enterPressed)
            {
                if (plainPasswordBox.Visibility == Visibility.Visible)
                    passwordBox.Password = plainPasswordBox.Text;
                result.password = passwordBox.Password;
                this.DialogResult = true;
                Close();
            }
        }
    }
}
