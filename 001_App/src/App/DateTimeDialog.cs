using System;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the device time command shows it with the device's time text and sends Output.Time; the validity date button sends Output.SelectedDate).
    public sealed class DateTimeDialog : Window
    {
        private MainWindow mainWindow;

        public sealed class DateTimeResult
        {
            public DateTime SelectedDate;

            public DATETIMEFabric Time;
        }

        public DateTimeResult Output = new DateTimeResult();

        private readonly TextBox timeBox = new TextBox { Text = DateTime.Now.ToString() };

        public DateTimeDialog(MainWindow owner, bool showTime, string timeText)
        {
            mainWindow = owner;
            Button okButton = new Button { Content = "OK", IsDefault = true };
            okButton.Click += OnOkClick;
            StackPanel panel = new StackPanel();
            panel.Children.Add(new Label { Content = timeText });
            panel.Children.Add(timeBox);
            panel.Children.Add(okButton);
            Content = panel;
            mainWindow.ConfigureWindow(this);
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            if (!DateTime.TryParse(timeBox.Text, out Output.SelectedDate))
                return;
            Output.Time = new DATETIMEFabric(Output.SelectedDate);
            DialogResult = true;
        }
    }
}
