using System.Windows;
using System.Windows.Controls;

namespace App
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the password and key storage prompts read PasswordBox and the Tag of the chosen LevelComboBox item; the levels are those the Configuration program's login dialog offers).
    public sealed class StoragePasswordWindow : Window
    {
        private MainWindow mainWindow;

        internal PasswordBox PasswordBox = new PasswordBox();

        internal ComboBox LevelComboBox = new ComboBox();

        public StoragePasswordWindow(MainWindow owner) : this(owner, false, string.Empty, true, true)
        {
        }

        public StoragePasswordWindow(MainWindow owner, bool renaming, string prompt, bool showLevels, bool showPassword)
        {
            mainWindow = owner;
            foreach (int level in new int[] { 801, 811, 821, 831, 841, 999, 1000 })
                LevelComboBox.Items.Add(new ComboBoxItem { Content = level.ToString(), Tag = level });
            LevelComboBox.SelectedIndex = 0;
            LevelComboBox.Visibility = showLevels ? Visibility.Visible : Visibility.Collapsed;
            PasswordBox.Visibility = showPassword ? Visibility.Visible : Visibility.Collapsed;
            Button okButton = new Button { Content = "OK", IsDefault = true };
            okButton.Click += delegate { DialogResult = true; };
            StackPanel panel = new StackPanel();
            panel.Children.Add(new Label { Content = prompt });
            panel.Children.Add(LevelComboBox);
            panel.Children.Add(PasswordBox);
            panel.Children.Add(okButton);
            Content = panel;
            mainWindow.ConfigureWindow(this);
        }
    }
}
