/*
 * Asks for a user name and password in two text boxes under captions taken from the string table.
 * The OK button or the Return key stores both with the local time in Result, sets DialogResult to
 * true and closes. Closing any other way leaves Result empty, and ShowDialog then returns false.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App
{
    public sealed partial class LoginWindow : Window
    {
        private MainWindow mainWindow;
        public sealed class LoginResult
        {
            public string UserName;

            public string Password;

            public DateTime Timestamp;
        }
        /// <summary>
        /// Exists from construction so callers can read it after the dialog closes; its fields stay
        /// null and default until a login is accepted.
        /// </summary>
        public LoginResult Result = new LoginResult();

        public LoginWindow(MainWindow parentWindow)
        {
            InitializeComponent();
            mainWindow = parentWindow;
            mainWindow.ConfigureWindow(this);
            TitleTextBlock.Text = StringTable.GetString(-434665575);
            UserNameLabel.Content = StringTable.GetString(-434665454);
            PasswordLabel.Content = StringTable.GetString(-434665413);
            // Focus starts in the user name box so typing can begin at once.
            UserNameBox.Focus();
        }

        public void HandleNoOpCommand(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void HandleCloseCommand(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void OnLoginClick(object sender, RoutedEventArgs e)
        {
            AcceptLogin();
        }

        private void AcceptLogin()
        {
            Result.UserName = UserNameBox.Text;
            Result.Password = PasswordBox.Text;
            // DateTime.Now records local time, not UTC.
            Result.Timestamp = DateTime.Now;
            // Setting DialogResult makes ShowDialog return true, but it throws
            // InvalidOperationException if the window was not opened with ShowDialog.
            DialogResult = true;
            Close();
        }

        private void OnWindowKeyDown(object sender, KeyEventArgs e)
        {
            // Keyboard.IsKeyDown reads the current key state, so any key event raised while Return
            // is held also accepts the login.
            if (Keyboard.IsKeyDown(Key.Return))
            {
                AcceptLogin();
            }
        }
    }
}
