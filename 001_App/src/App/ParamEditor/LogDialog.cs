using System;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;

namespace App.ParamEditor
{
    // Exists in this program under no name (the calculator's DeviceCommandWindow is the same
    // window at the same button): its plainest working form. It reads the device's two log
    // values on opening; Read reads them again and Clear clears them, each showing the answer.
    public sealed class LogDialog : Window
    {
        private readonly MainWindow mainWindow;
        private readonly TextBox firstValueBox = new TextBox { IsReadOnly = true, MaxLength = 12 };
        private readonly TextBox secondValueBox = new TextBox { IsReadOnly = true, MaxLength = 12 };
        private readonly Button readButton = new Button { Content = "Read" };
        private readonly Button clearButton = new Button { Content = "Clear" };

        public LogDialog(MainWindow owner)
        {
            mainWindow = owner;
            readButton.Click += OnCommandClick;
            clearButton.Click += OnCommandClick;
            StackPanel panel = new StackPanel { Margin = new Thickness(10) };
            foreach (UIElement element in new UIElement[] { readButton, clearButton, firstValueBox, secondValueBox })
                panel.Children.Add(element);
            Content = panel;
            SizeToContent = SizeToContent.WidthAndHeight;
            mainWindow.ConfigureWindowLayout(this);
            RunCommand((COMMAND)38, false);
        }

        private void OnCommandClick(object sender, RoutedEventArgs e)
        {
            RunCommand(sender == readButton ? (COMMAND)39 : (COMMAND)40, true);
        }

        // The answer carries the two values as a string array.
        private async void RunCommand(COMMAND command, bool confirm)
        {
            try
            {
                structReadData answer = await mainWindow.ExecuteDeviceOperationAsync(command, default(SUB_COMMAND), null);
                firstValueBox.Text = ((string[])answer.dataObject)[0];
                secondValueBox.Text = ((string[])answer.dataObject)[1];
                if (confirm)
                    mainWindow.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
            }
            catch (Exception ex)
            {
                mainWindow.HandleNackError(ex, true);
            }
        }
    }
}
