using System;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;

namespace App
{
    // Exists nowhere in this program under any name: its plainest working form, read off its only
    // caller (a details button that opens it with the host alone; the calculator's twin opens its
    // device command window so, which shows the two texts of the device's details read and can read
    // or clear them again).
    public sealed class DetailsWindow : Window
    {
        private MainWindow mainWindow;

        private readonly TextBox firstBox = new TextBox { IsReadOnly = true };

        private readonly TextBox secondBox = new TextBox { IsReadOnly = true };

        private readonly Button readButton = new Button { Content = "Read" };

        private readonly Button clearButton = new Button { Content = "Clear" };

        public DetailsWindow(MainWindow owner)
        {
            mainWindow = owner;
            readButton.Click += OnCommandClick;
            clearButton.Click += OnCommandClick;
            StackPanel panel = new StackPanel();
            panel.Children.Add(firstBox);
            panel.Children.Add(secondBox);
            panel.Children.Add(readButton);
            panel.Children.Add(clearButton);
            Content = panel;
            mainWindow.ConfigureWindow(this);
            RunCommand((COMMAND)38);
        }

        private void OnCommandClick(object sender, RoutedEventArgs e)
        {
            RunCommand(sender == readButton ? (COMMAND)39 : (COMMAND)40);
        }

        /// <summary>
        /// The answer holds the two detail texts; a failure goes to the host's error handling.
        /// </summary>
        private async void RunCommand(COMMAND command)
        {
            try
            {
                structReadData answer = await mainWindow.ExecuteCommandAsync(command, default(SUB_COMMAND), null);
                firstBox.Text = ((string[])answer.dataObject)[0];
                secondBox.Text = ((string[])answer.dataObject)[1];
            }
            catch (Exception ex)
            {
                mainWindow.HandleCommError(ex);
            }
        }
    }
}
