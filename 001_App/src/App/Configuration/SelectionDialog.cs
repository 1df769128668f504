/*
 * A dialog offering three labelled options in a combo box, each tagged with its index from 0 to 2,
 * with the first preselected. The choice is confirmed by the OK button or the Return key, both of
 * which set DialogResult to true and close the window. Setup common to the main window's dialogs
 * is applied in the constructor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommonCore;

namespace App.Configuration
{
    public sealed partial class SelectionDialog : Window
    {
        private MainWindow mainWindow;

        public SelectionDialog(MainWindow owner)
        {
            InitializeComponent();
            mainWindow =owner;
            mainWindow.ConfigureDialogWindow(this);

            var
                firstItem = new ComboBoxItem();
            firstItem.Content = CommonCore.Properties.Resources.sStejny;
            // The integer Tag identifies each option independently of its displayed text.
            firstItem.Tag = 0;
            OptionComboBox.Items.Add(firstItem);
            var
                secondItem = new ComboBoxItem();
            secondItem.Content = @"c.r.t. A1/A2";
            secondItem.Tag = 1;
            OptionComboBox.Items.Add(secondItem);
            var
                thirdItem = new ComboBoxItem();
            thirdItem.Content = @"STEJNY/ELGAS s.r.o.";
            thirdItem.Tag = 2;
            OptionComboBox.Items.Add(thirdItem);
            OptionComboBox.SelectedIndex = 0;
        }

        public void OnCloseCommand(object
                        sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void IgnoreCommand(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void Button_Click(object
                                      sender, RoutedEventArgs e)
        {
            // DialogResult can be assigned only in a window opened with ShowDialog. Otherwise it
            // throws InvalidOperationException.
            DialogResult = true;
            Close();
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // This checks the live keyboard state rather than e.Key, so any key pressed while
            // Return is held also confirms. Button_Click ignores the null arguments passed to it.
            if (Keyboard.IsKeyDown(Key.Return))
            {
                Button_Click(OkButton, null);
            }
        }
    }
}
