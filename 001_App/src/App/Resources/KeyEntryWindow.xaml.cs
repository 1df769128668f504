using System.Windows;

namespace App.Resources
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the key import reads the typed key-file password as Entry.Key, the encrypted export as
    // Result.Password).
    public sealed partial class KeyEntryWindow : Window
    {
        private MainWindow mainWindow;

        internal KeyResult Entry;

        internal PasswordResult Result;

        public struct KeyResult
        {
            public string Key;
        }

        public struct PasswordResult
        {
            public string Password;
        }

        public KeyEntryWindow(MainWindow owner)
        {
            InitializeComponent();
            mainWindow = owner;
            mainWindow.ConfigureWindow(this);
            PasswordInput.Focus();
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            Entry.Key = PasswordInput.Password;
            Result.Password = PasswordInput.Password;
            DialogResult = true;
        }
    }
}
