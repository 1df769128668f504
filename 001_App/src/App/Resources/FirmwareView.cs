using System;
using System.Windows;
using System.Windows.Controls;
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
    /// to the computer's, Read, which reads the clock again, and Set PC time, which writes the
    /// computer's time with this program's clock write (as DeviceSettingsWindow does), asking
    /// first when the device keeps no summer time while the computer does, and reads it back.
    /// A copy file's clock has both off (DisableButtons).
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

        public FirmwareView(MainWindow owner, DATETIMEFabric time, INFORMACE_ZABEZPECENY_PRISTROJ info)
        {
            mainWindow = owner;
            DeviceTime = time;
            DeviceInfo = info;
            Title = owner.Title;
            readButton.Click += OnButtonClick;
            setButton.Click += OnButtonClick;
            StackPanel panel = new StackPanel();
            panel.Children.Add(timeText);
            panel.Children.Add(computerTimeText);
            panel.Children.Add(infoText);
            panel.Children.Add(readButton);
            panel.Children.Add(setButton);
            Content = panel;
            LoadData();
        }

        internal void LoadData()
        {
            timeText.Text = DeviceTime == null ? string.Empty : "Cas v pristroji: " + mainWindow.FormatTimestamp(DeviceTime.GetDateTime());
            computerTimeText.Text = "Cas v PC: " + mainWindow.FormatTimestamp(DateTime.Now);
            infoText.Text = DeviceInfo == null ? string.Empty : DeviceInfo.VyrobniCisloPristroje.ToString();
        }

        /// <summary>
        /// A clock read from a file, with no device behind it.
        /// </summary>
        internal void DisableButtons()
        {
            readButton.IsEnabled = false;
            setButton.IsEnabled = false;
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
                    if (!DeviceTime.isActiveDST && DateTime.Now.IsDaylightSavingTime() && mainWindow.PromptUser(CommonCore.Properties.Resources.sPozor + "\r\n" + CommonCore.Properties.Resources.sHlaskaCasPozor + "\r\n" + CommonCore.Properties.Resources.sPokracovat) != PARAM.EventReturn.Yes)
                        return;
                    await mainWindow.ExecuteOperationAsync(COMMAND.STANDARD_DATETIME, SUB_COMMAND.zero, new object[] { new DATETIMEFabric(DateTime.Now) });
                }
                structReadData readData = await mainWindow.ExecuteOperationAsync(COMMAND.id_Read_Timestamp, SUB_COMMAND.ReadTimestamp6C, null);
                DeviceTime = ((ElgasIIReadTimestamp6CResponse)readData.dataObject).Time;
                LoadData();
                if (sender == setButton)
                    mainWindow.ShowStatusMessage(CommonCore.Properties.Resources.sPrikazProveden);
            }
            catch (Exception ex)
            {
                mainWindow.HandleCommunicationError(ex, true);
            }
        }
    }
}
