/*
 * Offers three modes in a combo box: a localized first entry, then "Min" and "Sec", with the mode
 * number in each item's Tag. OK or Enter sets DialogResult to true and closes; the cancel command
 * closes without setting it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App.Resources
{
    /// <summary>
    /// Interaktionslogik für ModeSelectDialog.xaml
    /// </summary>
    public sealed partial class ModeSelectDialog : Window
    {
        MainWindow _ComPortCommand;

        public ModeSelectDialog(MainWindow ComPortCommand)
        {
            InitializeComponent();
            _ComPortCommand = ComPortCommand;
            _ComPortCommand.ConfigureWindow(this);

            {
                ComboBoxItem newComboBoxItem = new ComboBoxItem();
                newComboBoxItem.Content = global::App.Resources.Resources.GetLocalizedText040();
                // Tags 0, 1 and 2 follow the order the items are added, so each Tag equals its
                // item's index.
                newComboBoxItem.Tag = 0;

                ModeComboBox.Items.Add(newComboBoxItem);
            }
            {
                ComboBoxItem newComboBoxItem = new ComboBoxItem();
                newComboBoxItem.Content = "Min";
                newComboBoxItem.Tag = 1;

                ModeComboBox.Items.Add(newComboBoxItem);
            }
            {
                ComboBoxItem newComboBoxItem = new ComboBoxItem();
                newComboBoxItem.Content = "Sec";
                newComboBoxItem.Tag = 2;

                ModeComboBox.Items.Add(newComboBoxItem);
            }
            // Starts on the first, localized entry.
            ModeComboBox.SelectedIndex = 0;
        }

        public void OnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {

        }

        public void OnCancelExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // When the window was opened with ShowDialog, closing without a DialogResult makes
            // ShowDialog return false.
            this.Close();
        }

        private void butOK_Click(object sender, RoutedEventArgs e)
        {
            // WPF allows DialogResult only on a window opened with ShowDialog, and setting it
            // already closes that window.
            this.DialogResult = true;
            this.Close();
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // This reads the live keyboard state rather than e.Key, so any key event while Return
            // is held counts as Enter.
            bool isEnterDown = Keyboard.IsKeyDown(Key.Return);

            if (isEnterDown)
            {
                // The sender and null arguments are passed only to match the signature;
                // butOK_Click uses neither.
                butOK_Click(OkButton, null);
            }

        }

    }
}
