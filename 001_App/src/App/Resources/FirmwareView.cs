using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Drivers.ElgasII.ReadData;

namespace App.Resources
{
    /// <summary>
    /// The device clock and the secured device's information (serial number, variant, time
    /// stamp), as read with the timestamp command or from a copy file; written from its callers
    /// and its twin at the same places, the calculator's DeviceTimeWindow: the device clock next
    /// to the computer's, which runs on, Read, which reads the clock again, Set PC time, which
    /// writes the computer's time with this program's clock write (as DeviceSettingsWindow does),
    /// an hour back when the DST box is ticked while the device keeps no summer time and the
    /// computer does, asking first when it is not ticked, and Set chosen time, which writes the
    /// time in the chosen-time box; each write reads the clock back. A copy file's clock has the
    /// buttons and the DST box off (DisableButtons).
    /// </summary>
    public sealed class FirmwareView : Window
    {
        private MainWindow mainWindow;

        internal DATETIMEFabric DeviceTime;

        internal INFORMACE_ZABEZPECENY_PRISTROJ DeviceInfo;

        private readonly TextBlock timeText = new TextBlock();

        private readonly TextBlock computerTimeText = new TextBlock();

        private readonly TextBlock infoText = new TextBlock();

        private readonly Button readButton = new Button { Content = "Nacist cas" };

        private readonly Button setButton = new Button { Content = "Nastavit cas PC" };

        private readonly DateRangePicker chosenTime = new DateRangePicker();

        private readonly Button setChosenButton = new Button { Content = "Nastavit zvoleny cas" };

        private readonly CheckBox dstCheck = new CheckBox { Content = "Zapnout DST (posun o 1 hod.)" };

        public FirmwareView(MainWindow owner, DATETIMEFabric time, INFORMACE_ZABEZPECENY_PRISTROJ info)
        {
            mainWindow = owner;
            DeviceTime = time;
            DeviceInfo = info;
            Title = owner.Title;
            readButton.Click += OnButtonClick;
            setButton.Click += OnButtonClick;
            setChosenButton.Click += OnButtonClick;
            chosenTime.dateTextBox.Text = DateTime.Now.ToString(DateRangePicker.DateFormats[0], System.Globalization.CultureInfo.InvariantCulture);
            StackPanel panel = new StackPanel();
            panel.Children.Add(timeText);
            panel.Children.Add(computerTimeText);
            panel.Children.Add(infoText);
            panel.Children.Add(new TextBlock { Text = "Zvoleny cas:" });
            panel.Children.Add(chosenTime);
            panel.Children.Add(readButton);
            panel.Children.Add(setChosenButton);
            panel.Children.Add(setButton);
            panel.Children.Add(dstCheck);
            Content = panel;
            LoadData();
            // The computer's clock runs on, refreshed every half second as the twin's.
            DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(500) };
            timer.Tick += (sender, e) => LoadData();
            timer.Start();
            Closed += (s, e) => timer.Stop();
        }

        internal void LoadData()
        {
            timeText.Text = DeviceTime == null ? string.Empty : "Cas v pristroji: " + mainWindow.FormatTimestamp(DeviceTime.GetDateTime());
            computerTimeText.Text = "Cas v PC: " + mainWindow.FormatTimestamp(ComputerTime());
            infoText.Text = DeviceInfo == null ? string.Empty : DeviceInfo.VyrobniCisloPristroje.ToString();
        }

        /// <summary>
        /// The computer's time, an hour back when the device keeps no summer time while the
        /// computer does and the DST box is ticked (the twin's ComputeTimestamp).
        /// </summary>
        private DateTime ComputerTime()
        {
            if (DeviceTime != null && !DeviceTime.isActiveDST && DateTime.Now.IsDaylightSavingTime() && dstCheck.IsChecked == true)
                return DateTime.Now.AddHours(-1);
            return DateTime.Now;
        }

        /// <summary>
        /// A clock read from a file, with no device behind it.
        /// </summary>
        internal void DisableButtons()
        {
            readButton.IsEnabled = false;
            setButton.IsEnabled = false;
            setChosenButton.IsEnabled = false;
            dstCheck.IsEnabled = false;
        }

        /// <summary>
        /// Async void from a click, so every command failure ends in the catch.
        /// </summary>
        private async void OnButtonClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sender == setButton)
                {
                    if (!DeviceTime.isActiveDST && DateTime.Now.IsDaylightSavingTime() && dstCheck.IsChecked == false && mainWindow.PromptUser(CommonCore.Properties.Resources.sPozor + "\r\n" + CommonCore.Properties.Resources.sHlaskaCasPozor + "\r\n" + CommonCore.Properties.Resources.sPokracovat) != PARAM.EventReturn.Yes)
                        return;
                    await mainWindow.ExecuteOperationAsync(COMMAND.STANDARD_DATETIME, SUB_COMMAND.zero, new object[] { new DATETIMEFabric(ComputerTime()) });
                }
                if (sender == setChosenButton)
                    await mainWindow.ExecuteOperationAsync(COMMAND.STANDARD_DATETIME, SUB_COMMAND.zero, new object[] { new DATETIMEFabric(chosenTime.GetDateTime()) });
                structReadData readData = await mainWindow.ExecuteOperationAsync(COMMAND.id_Read_Timestamp, SUB_COMMAND.ReadTimestamp6C, null);
                DeviceTime = ((ElgasIIReadTimestamp6CResponse)readData.dataObject).Time;
                LoadData();
                if (sender != readButton)
                    mainWindow.ShowStatusMessage(CommonCore.Properties.Resources.sPrikazProveden);
            }
            catch (Exception ex)
            {
                mainWindow.HandleCommunicationError(ex, true);
            }
        }
    }
}
