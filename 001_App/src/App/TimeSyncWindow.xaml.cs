using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Drivers.ElgasII.ReadData;

namespace App
{
    // Exists nowhere in the tree under any name: its twin at the same place, the calculator's
    // device-clock window (ArchiveWindow2 in Configuration/ArchiveWindow2.xaml.cs, opened with the same
    // command 2 read result), in this program's calls: the device clock, read as the window opens and
    // on Read; Set PC time and Set (the time in the box) write the clock and read it back; Start steps
    // the clock, on a 1 s timer, to just before the next archive boundary of the chosen period (the
    // archive period and gas hour of the tree the time sync button has just read), less the offset,
    // until Stop or the "Stop at" time; Save sends the device's internal file save. Each command
    // releases the device itself (ExecuteCommand disconnects its channel when it ends).
    public sealed partial class TimeSyncWindow : Window
    {
        private enum ArchivePeriod { Second, Minute, Hour }

        private MainWindow mainWindow;

        private bool timerRunning;

        private DispatcherTimer cycleTimer = new DispatcherTimer();

        private DateTime nextTime;

        private DateTime endTime;

        private DateTime deviceTime;

        private int cycleCount;

        private ushort archivePeriodSeconds;

        private byte gasHour;

        private bool firstCycle = true;

        private ArchivePeriod archivePeriod;

        public TimeSyncWindow(MainWindow owner, structReadData read)
        {
            InitializeComponent();
            mainWindow = owner;
            mainWindow.ConfigureWindow(this);
            pickerBox.Text = mainWindow.FormatTime(DateTime.Now);
            RunCommand(readButton);
            stopButton.IsEnabled = false;
            string text = string.Empty;
            archivePeriodSeconds = mainWindow.ParamTree.SystemData.PeriodaArchivuSekund;
            gasHour = mainWindow.ParamTree.SystemData.PlynarenskaHodina;
            if (archivePeriodSeconds <= 60)
            {
                archivePeriod = ArchivePeriod.Second;
                text = archivePeriodSeconds + TextLookup.Get(-103251336);
                periodMinuteRadio.IsEnabled = false;
            }
            if (archivePeriodSeconds > 60 && archivePeriodSeconds < 3600)
            {
                archivePeriod = ArchivePeriod.Minute;
                text = archivePeriodSeconds / 60 + TextLookup.Get(-103251341);
            }
            if (archivePeriodSeconds == 3600)
            {
                archivePeriod = ArchivePeriod.Hour;
                text = archivePeriodSeconds / 3600 + TextLookup.Get(-103251380);
            }
            periodMinuteRadio.Content = TextLookup.Get(-103251367) + text + TextLookup.Get(-103266764);
            dailyRadio.Content = TextLookup.Get(-103251016) + gasHour + TextLookup.Get(-103266764);
            monthlyRadio.Content = TextLookup.Get(-103251058) + gasHour + TextLookup.Get(-103266764);
            resetButton.ToolTip = TextLookup.Get(-103267298);
            cycleTimer.Tick += CycleTimer_Tick;
        }

        private void PeriodMinuteRadio_Checked(object sender, RoutedEventArgs e)
        {
            // A period of a minute or less has no coarser minute archive: every minute instead.
            if (periodMinuteRadio.IsChecked == true && archivePeriodSeconds <= 60)
            {
                mainWindow.ShowMessage(TextLookup.Get(-103250951));
                everyMinuteRadio.IsChecked = true;
            }
        }

        /// <summary>
        /// The time in the box, in the format the box is filled with, or now when the box holds no
        /// such time (as the twin's picker, DateTimeInput.ParseDateFromText).
        /// </summary>
        private DateTime PickedTime()
        {
            DateTime picked;
            return DateTime.TryParseExact(pickerBox.Text, CommonCore.CultureHelper.FormatCasu, null, System.Globalization.DateTimeStyles.None, out picked) ? picked : DateTime.Now;
        }

        /// <summary>
        /// Async void from a click or a tick, so every command failure ends in the catch, which
        /// stops the cycle.
        /// </summary>
        private async void RunCommand(object sender)
        {
            try
            {
                if (sender == setTimeButton || sender == syncButton)
                {
                    DateTime time = sender == setTimeButton ? DateTime.Now : PickedTime();
                    await mainWindow.ExecuteCommandAsync(COMMAND.EL_SET_TIMESTAMP6C, SUB_COMMAND.EC_SET_TIMESTAMP6C__DATA, new object[] { new DATETIMEFabric(time) });
                    await ReadTimestampAsync();
                }
                if (sender == readButton)
                {
                    await ReadTimestampAsync();
                }
                if (sender == startButton)
                {
                    archivePanel.IsEnabled = false;
                    optionsPanel.IsEnabled = false;
                    endTime = autoCheckBox.IsChecked == true ? PickedTime() : DateTime.MaxValue;
                    if (!timerRunning)
                    {
                        cycleTimer.Interval = TimeSpan.FromMilliseconds(1000.0);
                        cycleTimer.Start();
                        timerRunning = true;
                    }
                    startButton.IsEnabled = false;
                    stopButton.IsEnabled = true;
                    await ReadTimestampAsync();
                    DateTime time = deviceTime;
                    if (time > endTime)
                    {
                        RunCommand(stopButton);
                    }
                    else
                    {
                        // A new target only on the first cycle or once the clock has passed the last one.
                        if (firstCycle || time > nextTime)
                        {
                            if (periodMinuteRadio.IsChecked == true)
                            {
                                switch (archivePeriod)
                                {
                                    case ArchivePeriod.Minute:
                                        if (time.Minute != 0)
                                            nextTime = FloorToInterval(time, TimeSpan.FromMinutes(archivePeriodSeconds / 60));
                                        break;
                                    case ArchivePeriod.Hour:
                                        if (time.Hour != 0)
                                            nextTime = FloorToInterval(time, TimeSpan.FromHours(1.0));
                                        break;
                                }
                                nextTime = nextTime.AddSeconds(archivePeriodSeconds);
                            }
                            if (everyMinuteRadio.IsChecked == true)
                                nextTime = CeilToInterval(time, TimeSpan.FromMinutes(1.0));
                            if (hourlyRadio.IsChecked == true)
                                nextTime = CeilToInterval(time, TimeSpan.FromHours(1.0));
                            if (dailyRadio.IsChecked == true)
                                nextTime = time.AddDays(1.0).Date + new TimeSpan(gasHour, 0, 0);
                            if (monthlyRadio.IsChecked == true)
                            {
                                time = time.Date + new TimeSpan(gasHour, 0, 0);
                                nextTime = time.AddDays(1.0).AddMonths(1).AddDays(-1.0);
                                if (nextTime.Day > 1)
                                    nextTime = nextTime.AddDays(-(nextTime.Day - 1));
                            }
                            // The target less the offset in seconds; an offset that is no number throws.
                            time = nextTime.AddSeconds(-int.Parse(offsetTextBox.Text));
                            await mainWindow.ExecuteCommandAsync(COMMAND.EL_SET_TIMESTAMP6C, SUB_COMMAND.EC_SET_TIMESTAMP6C__DATA, new object[] { new DATETIMEFabric(time) });
                            counterLabel.Content = TextLookup.Get(-103251443) + (++cycleCount) + TextLookup.Get(-103268089);
                            firstCycle = false;
                        }
                        await ReadTimestampAsync();
                    }
                }
                if (sender == stopButton)
                {
                    startButton.IsEnabled = true;
                    stopButton.IsEnabled = false;
                    cycleTimer.Stop();
                    timerRunning = false;
                    counterLabel.Content = TextLookup.Get(-103251443) + (++cycleCount) + TextLookup.Get(-103268089);
                    cycleCount = 0;
                    archivePanel.IsEnabled = true;
                    optionsPanel.IsEnabled = true;
                }
                if (sender == resetButton)
                {
                    await mainWindow.ExecuteCommandAsync(COMMAND.ELGASII_COMMAND_INTERNAL_FILE_SAVE, SUB_COMMAND.ELGASII_SUB_COMMAND_0, null);
                }
            }
            catch (Exception ex)
            {
                mainWindow.HandleCommError(ex, true);
                RunCommand(stopButton);
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            RunCommand(sender);
        }

        private void CycleTimer_Tick(object sender, EventArgs e)
        {
            RunCommand(startButton);
        }

        /// <summary>
        /// Rounds up to the next multiple of the interval; a boundary stays.
        /// </summary>
        public static DateTime CeilToInterval(DateTime value, TimeSpan interval)
        {
            long ticks = value.Ticks % interval.Ticks;
            long num = (ticks == 0L) ? 0L : (interval.Ticks - ticks);
            return new DateTime(value.Ticks + num, value.Kind);
        }

        public static DateTime FloorToInterval(DateTime value, TimeSpan interval)
        {
            return new DateTime(value.Ticks - value.Ticks % interval.Ticks, value.Kind);
        }

        private async Task ReadTimestampAsync()
        {
            structReadData readData = await mainWindow.ExecuteCommandAsync(COMMAND.EL_READ_TIMESTAMP6C, SUB_COMMAND.EC_READ_TIMESTAMP6C__INFO_ZABEZPECENY, null);
            deviceTime = ((ElgasIIReadTimestamp6CResponse)readData.dataObject).Time.GetDateTime();
            timestampLabel.Content = mainWindow.FormatTime(deviceTime);
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Stops the timer, so no tick runs against a closed window.
            RunCommand(stopButton);
        }
    }
}
