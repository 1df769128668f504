using System;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Drivers.ElgasII.ReadData;

namespace App
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its caller
    // (the time sync button shows it modeless with the whole command 2 read result) and its twin at
    // the same place, the calculator's device-clock window (ArchiveWindow2 in SetDateTime.xaml.cs):
    // the device clock, read as the window opens and on Read, next to the computer's, and Set, which
    // writes the computer's time to the device and reads the clock back.
    public sealed class TimeSyncWindow : Window
    {
        private MainWindow mainWindow;

        private Label deviceTimeLabel = new Label();

        private Label computerTimeLabel = new Label();

        private Button readButton = new Button { Content = "Read" };

        private Button setButton = new Button { Content = "Set PC time" };

        public TimeSyncWindow(MainWindow owner, structReadData read)
        {
            mainWindow = owner;
            readButton.Click += OnButtonClick;
            setButton.Click += OnButtonClick;
            StackPanel panel = new StackPanel();
            panel.Children.Add(deviceTimeLabel);
            panel.Children.Add(computerTimeLabel);
            panel.Children.Add(readButton);
            panel.Children.Add(setButton);
            Content = panel;
            mainWindow.ConfigureWindow(this);
            OnButtonClick(readButton, null);
        }

        /// <summary>
        /// Async void from a click, so every command failure ends in the catch.
        /// </summary>
        private async void OnButtonClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sender == setButton)
                    await mainWindow.ExecuteCommandAsync(COMMAND.EL_SET_TIMESTAMP6C, SUB_COMMAND.EC_SET_TIMESTAMP6C__DATA, new object[] { new DATETIMEFabric(DateTime.Now) });
                structReadData readData = await mainWindow.ExecuteCommandAsync(COMMAND.EL_READ_TIMESTAMP6C, SUB_COMMAND.EC_READ_TIMESTAMP6C__INFO_ZABEZPECENY, null);
                deviceTimeLabel.Content = "Device: " + mainWindow.FormatTime(((ElgasIIReadTimestamp6CResponse)readData.dataObject).Time.GetDateTime());
                computerTimeLabel.Content = "PC: " + mainWindow.FormatTime(DateTime.Now);
            }
            catch (Exception ex)
            {
                mainWindow.HandleCommError(ex, true);
            }
        }
    }
}
