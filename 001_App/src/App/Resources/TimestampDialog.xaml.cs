/*
 * Asks for a date and time from a picker and, once the text parses, stores it in Result and closes
 * with DialogResult true. Enter, the confirm button and the confirm command all go through
 * Confirm, and the owner window formats and configures the dialog.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
 
namespace App.Resources
{
    public sealed partial class TimestampDialog : System.Windows.Window
    {
        MainWindow inner_lockform;
        public ConfirmationResult Result = new ConfirmationResult();
        public TimestampDialog(MainWindow D, bool sd,string ss)
        {
            InitializeComponent();
            inner_lockform = D;
            inner_lockform.ConfigureWindow(this);


            // When sd is true, the current time and ss are shown; otherwise both panels are hidden
            // and a fixed title is used.
            if (sd) {
                timeLabel.Content = inner_lockform.FormatDate(DateTime.Now);
                messageLabel.Content = ss;
            }
            else
            {
                this.Title = Strings.LocalizedText124;
                timePanel.Visibility = Visibility.Collapsed;
                messagePanel.Visibility = Visibility.Collapsed;
            }
          
        }

        public void ConfirmExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Confirm();
        }

        public void CloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }
        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // This tests whether Return is held when any key is pressed rather than reading e.Key,
            // so another key pressed while Return is down also confirms.
            if (Keyboard.IsKeyDown(Key.Return))
            {
                Confirm();
            }
        }
        private void ConfirmButton_Click(object sender, RoutedEventArgs e)
        {
            Confirm();
        }
        internal void Confirm()
        {
            try
            {
                Result.SelectedTime = dateRangePicker.GetDateTime();
            }
            catch (FormatException)
            {
                // Text in none of the picker's forms keeps the dialog open until it is corrected.
                return;
            }
            // Setting DialogResult is valid only for a window shown with ShowDialog.
            this.DialogResult = true;
            this.Close();
        }

        public sealed class ConfirmationResult
        {
            public DateTime SelectedTime;
            public bool IsConfirmed;
        }
    }
}
