/*
 * Shows a gas-metering device's clock next to the time that would be written to it, and sends
 * clock commands to the device through the owning MainWindow. The constructor fills the labels
 * from the passed-in clock and security record and starts a 500 ms timer. Each tick recomputes the
 * time to write through ApplySelectedTime and stores it in syncTime. All four buttons go to one
 * async handler, which picks the command by sender. Every command branch re-reads the device clock
 * afterwards, and any exception is passed to MainWindow.HandleCommError.
 */
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using static Telves.Comms.Core.Drivers.ElgasII.ReadData;
using CommonCore;


namespace App
{
    /// <summary>
    /// Interaction logic for DeviceInfoWindow.xaml
    /// </summary>
    public sealed partial class DeviceInfoWindow : Window
    {
   

        /// <summary>
        /// Compared with the device serial number, both here and in a freshly read response, to
        /// decide whether ReadTimestampButton is shown and whether its summer-time command is sent.
        /// </summary>
        uint vvyrCisloPristroje = 1999999999u;
       

        public sealed class TimeSyncState
        {
            public DateTime SyncTime;
            public bool isOKstisk;
        }

        public TimeSyncState SyncData = new TimeSyncState();
        private MainWindow mainWindow;
        private DATETIMEFabric deviceTime;
        private DateTime syncTime;


        public DeviceInfoWindow(MainWindow pOwner, DATETIMEFabric pDeviceTime, INFORMACE_ZABEZPECENY_PRISTROJ pSecureInfo)
        {
            this.InitializeComponent();

            this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;

            mainWindow = pOwner;
            deviceTime = pDeviceTime;

            // Snapshot of the clock passed in by the caller; the timer never updates it, and it
            // changes only when the SetTimeButton branch reads the device again.
            this.DeviceTimeLabel.Content = mainWindow.FormatTime(pDeviceTime.GetDateTime());

            // Raw PC time, shown only until the first tick, after which ApplySelectedTime replaces
            // it with the adjusted time.
            this.CurrentTimeLabel.Content = mainWindow.FormatTime(System.DateTime.Now);

            // A DispatcherTimer raises Tick on the UI thread, so RefreshTime can write to labels
            // directly.
            DispatcherTimer m_pTimer = new DispatcherTimer();
            m_pTimer.Interval = TimeSpan.FromMilliseconds(500);
            m_pTimer.Tick += RefreshTime;
            m_pTimer.Start();
            this.Closed += (s, e) => { m_pTimer.Stop(); m_pTimer.Tick -= RefreshTime; };


            this.AuthorisedPanel.Visibility = Visibility.Collapsed;
            // The security panel needs both the factory-key flag and a nonzero MainWindow.Device
            // value.
            var gHaspOK = AHoHASP.HASP.HaspInfo.jeTovarniKlic && (int)mainWindow.Device != 0;

            if (gHaspOK)
            {
                AuthorisedPanel.Visibility = Visibility.Visible;


                // Each of the three flags picks one of two table strings, and SetColorText colours
                // them by their prefix.
                var skutecnyLetniCas = deviceTime.isActiveDST ? StringTable.Get(-434667733) : StringTable.Get(-434667717);

                var sysLetni = deviceTime.isSummerDST ? StringTable.Get(-434667733) : StringTable.Get(-434667717);

                var swLetni = CommonParam.isSW_SUMMER_TIME() ? StringTable.Get(-434667733) : StringTable.Get(-434667717);

                this.DstLabel.Content = StringTable.Get(-434667739);
                this.SummerDstLabel.Content = StringTable.Get(-434667532);
                this.SwSummerTimeLabel.Content = StringTable.Get(-434667641);

                SetColorText(skutecnyLetniCas, this.DstStatusText);
                SetColorText(sysLetni, this.SummerDstStatusText);
                SetColorText(swLetni, this.SwSummerTimeStatusText);

                // pokud je informace dostupna, zobrazuji detail
                bool isInf = (int)pSecureInfo.UrovenBezpecosti != -1;

                if (isInf)
                {
                    this.TimeStampLabel.Content = StringTable.Get(-434675626);
                    this.TimeStampText.Text = mainWindow.FormatTime(((EntityFabric)pSecureInfo).TimeStamp);
                    this.AccessDataLabel.Content = StringTable.Get(-434675645);
                    // The numbers are formatted with format strings taken from the string table.
                    this.AccessDataText.Text = pSecureInfo.PristupNaData.ToString(StringTable.Get(-434675612));

                    this.CrcLabel.Content = StringTable.Get(-434675683);
                    this.CrcText.Text = pSecureInfo.CRC.ToString(StringTable.Get(-434668859));

                    this.SecurityLevelLabel.Content = StringTable.Get(-434675701);
                    this.SecurityLevelText.Text = pSecureInfo.UrovenBezpecosti.ToString();

                    this.TypeLabel.Content = StringTable.Get(-434675674);
                    this.TypeText.Text = pSecureInfo.Typ.ToString();

                    this.DeviceSerialLabel.Content = StringTable.Get(-434675513);
                    this.DeviceSerialText.Text = pSecureInfo.VyrobniCisloPristroje.ToString();

                    this.BoardSerialLabel.Content = StringTable.Get(-434675576);
                    this.BoardSerialText.Text = pSecureInfo.VyrobniCisloDesky.ToString();

                    this.OemLabel.Content = StringTable.Get(-434675547);
                    this.OemText.Text = pSecureInfo.oem.ToString();

                    this.VariantLabel.Content = StringTable.Get(-434675373);
                    this.VariantText.Text = pSecureInfo.VariantaPristroje.ToString();

                    this.InfoImage.ToolTip = mainWindow.CreateWarningPanel(StringTable.Get(-434675346));

                }
                else
                    this.DetailsPanel.Visibility = Visibility.Collapsed;


            }
            // The button's visibility depends only on the serial-number match and not on the
            // factory-key check above.
            this.ReadTimestampButton.Visibility = Visibility.Collapsed;

            if (pSecureInfo.VyrobniCisloPristroje == vvyrCisloPristroje)
            {
                this.ReadTimestampButton.Visibility = Visibility.Visible;
            }

        }


        

        /// <summary>
        /// syncTime is written by ApplySelectedTime on each tick and read by the ConfirmButton
        /// branch when it builds the set-clock command.
        /// </summary>
        public DateTime GetSyncTime()
        {
            return syncTime;
        }

        public void SetSyncTime(DateTime pSyncTime)
        {
            syncTime = pSyncTime;
        }

        /// <summary>
        /// ReadTimestampButton and the window's close command are left enabled.
        /// </summary>
        internal void DisableActionButtons()
        {
            
                this.SetTimeButton.IsEnabled = false;
                this.SetCustomTimeButton.IsEnabled = false;
                this.ConfirmButton.IsEnabled = false;
                this.SummerTimeCheckBox.IsEnabled = false;

        }

        /// <summary>
        /// Text that starts with a particular string-table entry is drawn green, and any other text
        /// IndianRed. The inlines are cleared first, so repeated calls replace the text instead of
        /// adding to it.
        /// </summary>
        internal void SetColorText(string pTxt, TextBlock tb)
        {
            if (pTxt.StartsWith(StringTable.Get(-434674733)))
            {
                tb.Inlines.Clear();
                tb.Inlines.Add(new Run(pTxt) { Foreground = Brushes.Green });
            }
            else
            {
                tb.Inlines.Clear();
                tb.Inlines.Add(new Run(pTxt) { Foreground = Brushes.IndianRed });
            }
        }


        public void OnEmptyCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {


        }
        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }


        /// <summary>
        /// Because ButtonClick is async void, this returns as soon as the first device command is
        /// awaited, not when the command finishes.
        /// </summary>
        private void btnNastav_click(object sender, RoutedEventArgs e)
        {
            ButtonClick(sender);
        }

        private async void ButtonClick(object sender)
        {
            try
            {
                if (sender == SetTimeButton)
                {
                    {
                        // The SetTimeButton branch only reads the device clock and shows it. If
                        // dataObject is not of the expected response type, the cast throws and the
                        // catch below handles it.
                        structReadData gRead = await mainWindow.ExecuteCommandAsync(COMMAND.EL_READ_TIMESTAMP6C, SUB_COMMAND.EC_READ_TIMESTAMP6C__INFO_ZABEZPECENY, null);

                        ElgasIIReadTimestamp6CResponse resp = (ElgasIIReadTimestamp6CResponse)gRead.dataObject;

                        DateTime gDeviceTime = resp.Time.GetDateTime();

                        DeviceTimeLabel.Content = mainWindow.FormatTime(gDeviceTime);
                    }

                }

                // nastaveni casu 
                else if (sender == SetCustomTimeButton)
                {
                    {
                        // A chosen date is sent exactly as entered, with none of the summer-time
                        // adjustment that ApplySelectedTime applies.
                        object[] objects = { new DATETIMEFabric(CustomTimePicker.ReadDate()) };

                        // Nastaveni casu  
                        await mainWindow.ExecuteCommandAsync(COMMAND.EL_SET_TIMESTAMP6C, SUB_COMMAND.EC_SET_TIMESTAMP6C__DATA, objects);

                        // The re-read starts as its own async call that is not awaited, so the
                        // success message does not wait for it, and errors in it go to that call's
                        // own catch.
                        btnNastav_click(SetTimeButton, null);

                        mainWindow.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    }
                }
                else if (sender == ReadTimestampButton)
                {
                    structReadData gRead = await mainWindow.ExecuteCommandAsync(COMMAND.EL_READ_TIMESTAMP6C, SUB_COMMAND.EC_READ_TIMESTAMP6C__INFO_ZABEZPECENY, null);

                    ElgasIIReadTimestamp6CResponse resp = (ElgasIIReadTimestamp6CResponse)gRead.dataObject;

                    // The serial number is checked again against the new response, not against the
                    // record given to the constructor.
                    if (resp.InformaceZabezpeceniPristroj.VyrobniCisloPristroje == vvyrCisloPristroje)
                    {
                        structReadData gReadResult = await mainWindow.ExecuteCommandAsync(COMMAND.EL_SYSTEM_INFO, SUB_COMMAND.EC_SYSTEM_INFO__GRANT_IS_SUMMER_TIME, null);

                        mainWindow.ShowMessage(Telves.Comms.Core.ResourceString.GetString(StringTable.Get(-434667746)) + StringTable.Get(-434671496) + CommonCore.Properties.Resources.sPrikazProveden);
                    }

                }
                // nastaveni odecetu z osobniho PC 
                else if (sender == ConfirmButton)
                {
                    {
                        bool isOK = true;
                        // A warning is shown only when the device has no active DST, the software
                        // summer-time setting is on and the checkbox is unchecked. Any answer
                        // other than eAnoton cancels before anything is sent.
                        if (!deviceTime.isActiveDST && CommonParam.isSW_SUMMER_TIME() && SummerTimeCheckBox.IsChecked == false)
                        {
                            isOK = false;
                            if (mainWindow.AskUser(CommonCore.Properties.Resources.sPozor + StringTable.Get(-434670637) + CommonCore.Properties.Resources.sHlaskaCasPozor + StringTable.Get(-434670351) + CommonCore.Properties.Resources.sPokracovat) == Telves.Comms.Core.DataFabric.PARAM.EventReturn.eAnoton)
                                isOK = true;
                        }
                        if (!isOK)
                            return;


                        // cas nastaveny podle letniho/zimniho a prechodu
                        ApplySelectedTime();

                        object[] objects = { new DATETIMEFabric(GetSyncTime()) };


                        // Nastaveni casu  
                        await mainWindow.ExecuteCommandAsync(COMMAND.EL_SET_TIMESTAMP6C, SUB_COMMAND.EC_SET_TIMESTAMP6C__DATA, objects);

                        btnNastav_click(SetTimeButton, null);

                        mainWindow.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);

                    }
                }
            }
            catch (Exception ex)
            {
                mainWindow.HandleCommError(ex, true);
            }
        }

        private void RefreshTime(object sender, EventArgs e)
        {
            ApplySelectedTime();
        }

        /// <summary>
        /// The time to set comes from CommonParam.dejUpravenyCas using the device clock object and
        /// the checkbox state. The bool cast needs IsChecked to be non-null, which holds because
        /// the checkbox is not three-state.
        /// </summary>
        internal void ApplySelectedTime()
        {
            DateTime gTimeToSet = new DateTime();
            gTimeToSet = CommonParam.dejUpravenyCas(deviceTime, (bool)SummerTimeCheckBox.IsChecked);
            SetSyncTime(gTimeToSet);

            this.CurrentTimeLabel.Content = mainWindow.FormatTime(GetSyncTime());

        }


    }

}
