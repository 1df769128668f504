/*
 * Asks for user name, password, database and server in a modal window. On OK or Enter it joins
 * them with fixed literal text into the single Result string and closes with DialogResult true. A
 * checkbox swaps between a masked PasswordBox and a plain text box, copying the password across on
 * each swap so the visible box holds the current text.
 */
using System;
using System.Windows;
using System.Windows.Controls;


using System.Windows.Interop;


namespace App.ParamEditor
{
    public sealed partial class LoginDialog : Window
    {
        /// <summary>
        /// Stays null unless OK or Enter builds it, so a dialog closed any other way leaves it
        /// null.
        /// </summary>
        public string Result = default(String);

        public LoginDialog()
        {
            InitializeComponent();
            // Centres on the screen rather than on an owner window.
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            // Hide plain text password field
            PlainPasswordBox.Visibility = Visibility.Hidden;
            // Set Focus on first field
            UserNameBox.Focus();

        }

        #region Exit and Paste overrides
        public void OnCommandExecuted(Object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
             
        }

        private void OnCloseExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            this.Close();
        }
        #endregion

        #region Event handling
        // Show password as plain text
        private void OnShowPasswordChecked(object sender, RoutedEventArgs e)
        {
            PasswordBox.Visibility = Visibility.Hidden;
            PlainPasswordBox.Visibility = Visibility.Visible;
            // Copying on each swap keeps the two boxes in step; edits made in one reach the other
            // only at the next toggle.
            PlainPasswordBox.Text = PasswordBox.Password;
        }

        // Hide plain text password
        private void OnShowPasswordUnchecked(object sender, RoutedEventArgs e)
        {
            PasswordBox.Visibility = Visibility.Visible;
            PlainPasswordBox.Visibility = Visibility.Hidden;
            PasswordBox.Password = PlainPasswordBox.Text;
        }
        #endregion

        /// <summary>
        /// The password comes from whichever box is visible, since the hidden one may hold older
        /// text. The parts are joined with no separators except a single space between database and
        /// server.
        /// </summary>
        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            // Generate complete login string
            Result = "SSMAccuracyCalme" +
                (PlainPasswordBox.Visibility == Visibility.Visible ? PlainPasswordBox.Text : PasswordBox.Password) +
                "UpdateCredentialsHTTP" +
                DatabaseBox.Text +
                " " + ServerBox.Text +
                "SQLServerODBCDriver" +
                UserNameBox.Text;

            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// Uses the live Return key state, so any key pressed while Return is held builds the same
        /// Result as OK.
        /// </summary>
        private void OnWindowKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // if Enter key pressed
            if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.Return))
            {
                // Generate complete login string
                Result = "SSMAccuracyCalme" +
                    (PlainPasswordBox.Visibility == Visibility.Visible ? PlainPasswordBox.Text : PasswordBox.Password) +
                    "UpdateCredentialsHTTP" +
                    DatabaseBox.Text +
                    " " + ServerBox.Text +
                    "SQLServerODBCDriver" +
                    UserNameBox.Text;

                this.DialogResult = true;
                this.Close();
            }

        }
    }
}
