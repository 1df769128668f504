/*
 * Asks for a password twice, with a check box that swaps the masked boxes for plain text boxes
 * holding the same text. OK is enabled only while both entries are equal and non-empty. On submit,
 * the password goes to Result.Password and the dialog closes with DialogResult true; any other way
 * of closing leaves Result.Password null. The label names the password by the number passed to the
 * constructor.
 */
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;

namespace App.Configuration
{
    /// <summary>
    /// Logika interakcji dla klasy PasswordWindow.xaml
    /// </summary>
    public sealed partial class PasswordWindow : Window
    {
        public PasswordResult Result = new PasswordResult();

        private MainWindow _parent;
        public PasswordWindow(MainWindow parent, ushort lhas)
        {
            InitializeComponent();
            _parent = parent;
            _parent.ConfigureDialogWindow(this);

            // Both entries start empty, so OK starts disabled until PB_pass_PasswordChanged sees a
            // match.
            OkButton.IsEnabled = false;
            PasswordText.Visibility = Visibility.Hidden;
            ConfirmText.Visibility = Visibility.Hidden;
            PasswordLabel.Content = CommonCore.Properties.Resources.sID_Heslo + " " + lhas.ToString();

        }

        public void HandleNoopCommand(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void HandleCloseCommand(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            PasswordEntry.Visibility = Visibility.Hidden;
            PasswordText.Visibility = Visibility.Visible;

            // Copies the masked text into the visible boxes, so showing the password keeps what
            // was typed.
            PasswordText.Text = PasswordEntry.Password;

            ConfirmEntry.Visibility = Visibility.Hidden;
            ConfirmText.Visibility = Visibility.Visible;
            ConfirmText.Text = ConfirmEntry.Password;
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            PasswordEntry.Visibility = Visibility.Visible;
            PasswordText.Visibility = Visibility.Hidden;
            // Text typed while shown reaches the PasswordBoxes here and on submit. Setting Password raises
            // PasswordChanged, which re-checks the OK button.
            PasswordEntry.Password = PasswordText.Text;
            ConfirmEntry.Visibility = Visibility.Visible;
            ConfirmText.Visibility = Visibility.Hidden;
            ConfirmEntry.Password = ConfirmText.Text;
        }

        private void PB_pass_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // For example, "abc" and "abc" enable OK, while "abc" and "ab", or two empty entries,
            // disable it.
            if(PasswordEntry.Password == ConfirmEntry.Password && PasswordEntry.Password != string.Empty && ConfirmEntry.Password != string.Empty)
            {
                OkButton.IsEnabled = true;
            } else
            {
                OkButton.IsEnabled = false;
            }
        }

        private void submit_Click(object sender, RoutedEventArgs e)
        {
            // Edits made in the plain boxes do not re-run the OK check, so their text is copied
            // back and checked again here. A mismatch or an empty entry leaves the dialog open.
            if (PasswordText.Visibility == Visibility.Visible)
            {
                PasswordEntry.Password = PasswordText.Text;
                ConfirmEntry.Password = ConfirmText.Text;
                if (PasswordEntry.Password != ConfirmEntry.Password || PasswordEntry.Password == string.Empty)
                {
                    return;
                }
            }
            Result.Password = PasswordEntry.Password;
            DialogResult = true;
            Close();
        }

        public sealed class PasswordResult
        {
            public string Password;
        }
    }
}
