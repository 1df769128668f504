/*
 * A dialog for choosing a number from 0 to 9 in a combo box, with 2 preselected. The main window
 * applies its common dialog setup. OK confirms the choice by setting DialogResult, and the close
 * command dismisses it unconfirmed.
 */
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Devices;
using CommonCore;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;


namespace App.Configuration
{
    public sealed partial class NumberSelectWindow : Window
    {
        MainWindow mainWindow;

        public NumberSelectWindow(MainWindow owner)
        {
            InitializeComponent();
            mainWindow =owner;
            mainWindow.ConfigureDialogWindow(this);
            for (int i = 0; i < 10; i++)
                ValueComboBox.Items.Add(i);
            // Index 2 holds the value 2, since the items are added in order from 0.
            ValueComboBox.SelectedIndex = 2;
            // The background turns red only when no item is selected.
            if (ValueComboBox.SelectedIndex == -1)
                ValueComboBox.Background = Brushes.Red;
            else
                ValueComboBox.Background = Brushes.Blue;
        }

        public void HandleCommand(object sender, ExecutedRoutedEventArgs e)
        {
        }

        /// <summary>
        /// Confirms the chosen number; the caller sends it only when the dialog is confirmed.
        /// </summary>
        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            // In a window opened with ShowDialog, assigning DialogResult also closes it.
            DialogResult = true;
        }

        private void CloseCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Closing without setting DialogResult makes ShowDialog return false.
            Close();
        }
    }
}
