using System;
using System.Windows;
using System.Windows.Controls;

namespace App.ParamEditor
{
    // Exists in this program under no name (GridApplication has its own DateTimeDialog): its
    // plainest working form, read off its caller (the editor's validity-date button sends
    // SelectedDate to the device).
    public sealed class DateTimeDialog : Window
    {
        private MainWindow mainWindow;

        public DateTime SelectedDate;

        private readonly TextBox timeBox = new TextBox { Text = DateTime.Now.ToString() };

        public DateTimeDialog(MainWindow owner)
        {
            mainWindow = owner;
            Button okButton = new Button { Content = "OK", IsDefault = true };
            okButton.Click += OnOkClick;
            StackPanel panel = new StackPanel();
            panel.Children.Add(timeBox);
            panel.Children.Add(okButton);
            Content = panel;
            mainWindow.ConfigureWindowLayout(this);
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            // Text that is not a date keeps the dialog open.
            if (DateTime.TryParse(timeBox.Text, out SelectedDate))
            {
                DialogResult = true;
            }
        }
    }
}
