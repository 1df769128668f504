/*
 * Collects a user name and password in a dialog set up by MainWindow and hands them back through
 * the public result object. The OK button and a fresh Return keystroke both end in Result_Get,
 * which copies the two text boxes and the current time into result, sets DialogResult to true and
 * closes. Closing through the close command leaves DialogResult unset and result untouched.
 * NeedInput builds the prompt and label texts from shared resources.
 */
namespace App.Configuration
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public sealed partial class Login : Window
    {
        private MainWindow _Window;

        /// <summary>
        /// Read by the caller after the dialog closes; its fields keep their defaults unless
        /// Result_Get has run.
        /// </summary>
        public InputResult result = new InputResult();

        public Login(MainWindow Window)
        {
            InitializeComponent();
            _Window = Window;
            // MainWindow applies its dialog settings before the texts and focus are set here.
            _Window.ConfigureDialogWindow(this);
            MessageBlock.Text = NeedInput.UserName;
            FirstLabel.Content = NeedInput.Name;
            SecondLabel.Content = NeedInput.Password;
            // Focus starts in the user name box, so typing goes there first.
            FirstBox.Focus();
        }

        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void CloseWindow_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            Result_Get();
        }

        /// <summary>
        /// Shared by the button and the Return key, so both paths fill result the same way;
        /// Timestamp records when the input was confirmed.
        /// </summary>
        private void Result_Get()
        {
            result.UserName = FirstBox.Text;
            result.Password = SecondBox.Text;
            result.Timestamp = DateTime.Now;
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

        public sealed class InputResult
        {
            public string UserName;
            public string Password;
            public DateTime Timestamp;
        }
    }

    /// <summary>
    /// The texts of the login prompt: the message and the two field labels (user, password).
    /// </summary>
    internal static class NeedInput
    {
        internal static string UserName
        {
            // The message joins the two label texts with " / " between them.
            get { return CommonCore.Properties.Resources.sUzivatel + " / " + CommonCore.Properties.Resources.sHeslo; }
        }

        internal static string Name
        {
            get { return CommonCore.Properties.Resources.sUzivatel; }
        }

        internal static string Password
        {
            get { return CommonCore.Properties.Resources.sHeslo; }
        }
    }
}
