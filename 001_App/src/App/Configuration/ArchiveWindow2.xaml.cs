/*
 * Lets the user read and set the clock of an ElgasII device, and runs a timed loop that keeps
 * moving that clock to the next archive boundary minus an offset. Every button goes through
 * RunCommand, which picks its branch by comparing the sender with the window's buttons. A
 * DispatcherTimer re-enters the start branch each second until the device time passes the end time
 * or the stop branch runs. The fields nextTime, firstCycle and cycleCount carry the loop's state
 * between ticks, and cycleInProgress stops a tick from starting while the last cycle still waits
 * on the device. ReadTimestampAsync writes the timestamp label, which the loop then parses to get
 * the device time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;
using ElgasII = Telves.Comms.Core.Drivers.ElgasII;

namespace App.Configuration
{
    public sealed partial class ArchiveWindow2 : Window
    {
        /// <summary>
        /// Holds the last timestamp built by the set-time or sync branch.
        /// </summary>
        private DATETIMEFabric dateTimeFabric;

        private MainWindow mainWindow;

        /// <summary>
        /// Set when the start branch first starts cycleTimer, so later ticks neither restart it nor
        /// reset firstCycle; only the stop branch clears it.
        /// </summary>
        private bool timerRunning;

        public ArchiveWindow2.ReadoutState state = 
            new ArchiveWindow2.ReadoutState();

        private DispatcherTimer cycleTimer = new DispatcherTimer();

        /// <summary>
        /// Target clock time of the current cycle. A new target is computed only on the first cycle
        /// or once the device time has passed this one.
        /// </summary>
        private DateTime nextTime;

        /// <summary>
        /// The device time after which the loop stops itself; DateTime.MaxValue when auto-stop is
        /// off.
        /// </summary>
        private DateTime endTime;

        private int cycleCount;

        /// <summary>
        /// Device archive period in seconds, read from the owner's current system data; it decides
        /// archivePeriod and the minute-mode step.
        /// </summary>
        private ushort archivePeriodSeconds;

        /// <summary>
        /// Hour at which the daily and monthly targets fall.
        /// </summary>
        private byte gasHour;

        /// <summary>
        /// Forces the first cycle after a start to align and send a target whatever the device time
        /// is.
        /// </summary>
        private bool firstCycle = true;

        /// <summary>
        /// Set before the first await of a start cycle and cleared at its end, so CycleTimer_Tick
        /// skips ticks that arrive while a cycle waits on the device.
        /// </summary>
        private bool cycleInProgress;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime selectedTime;

        private ViewModes.ArchivePeriod archivePeriod;

        private structReadData readData;

        public ArchiveWindow2(
            MainWindow owner, structReadData data)
        {
            this.InitializeComponent();
            base.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.mainWindow = owner;
            this.readData = data;
            // RunCommand is async void, so this timestamp read starts here and finishes later. It
            // runs before the period fields and the Tick handler are set up below.
            RunCommand(this.readButton);
            this.stopButton.IsEnabled = false;
            string text = string.Empty;
            this.archivePeriodSeconds = this.mainWindow.CurrentStructure.SystemData.PeriodaArchivuSekund;
            this.gasHour = this.mainWindow.CurrentStructure.SystemData.PlynarenskaHodina;
            // Periods up to 60 s count as seconds, and the periodic radio is disabled for them. A
            // period of 900 s falls in the minute band and shows as 15. Any period above 3600 s
            // matches none of the three branches, so archivePeriod keeps its default and the
            // period text stays empty.
            bool flag = this.archivePeriodSeconds <= 60;
            if (flag)
            {
                this.archivePeriod = ViewModes.ArchivePeriod.Second;
                text = this.archivePeriodSeconds + TextLookup.Get(-103251336);
                this.periodMinuteRadio.IsEnabled = false;
            }
            bool flag2 = this.archivePeriodSeconds > 60 && this.archivePeriodSeconds < 3600;
            if (flag2)
            {
                this.archivePeriod = ViewModes.ArchivePeriod.Minute;
                text = this.archivePeriodSeconds / 60 + TextLookup.Get(-103251341);
            }
            bool flag3 = this.archivePeriodSeconds == 3600;
            if (flag3)
            {
                this.archivePeriod = ViewModes.ArchivePeriod.Hour;
                text = this.archivePeriodSeconds / 3600 + TextLookup.Get(-103251380);
            }
            this.periodMinuteRadio.Content = TextLookup.Get(-103251367) + text + TextLookup.Get(-103266764);
            this.dailyRadio.Content = TextLookup.Get(-103251016) + this.gasHour + TextLookup.Get(-103266764);
            this.monthlyRadio.Content = TextLookup.Get(-103251058) + this.gasHour + TextLookup.Get(-103266764);
            this.resetButton.ToolTip = this.mainWindow.CreateErrorBanner(TextLookup.Get(-103267298));
            this.cycleTimer.Tick += this.CycleTimer_Tick;
        }

        public DateTime GetSelectedTime()
        {
            return this.selectedTime;
        }

        public void SetSelectedTime(DateTime value)
        {
            this.selectedTime = value;
        }

        public void OnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void CloseCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }

        private void PeriodMinuteRadio_Checked(object sender, RoutedEventArgs e)
        {
            if (this.periodMinuteRadio.IsChecked == true)
            {
                this.SelectMinuteMode();
            }
        }

        private async void RunCommand(object sender)
        {
            try
            {
                // With no active driver, the data passed to the constructor (or read last) is
                // shown through the owner before the command runs.
                if (this.mainWindow.ActiveDriver == null)
                {
                    this.mainWindow.ShowReadData(this.readData);
                }
                if (sender == this.setTimeButton)
                {
                    object[] datetime = new object[1];
                    this.dateTimeFabric = new DATETIMEFabric(DateTime.Now);
                    datetime[0] = this.dateTimeFabric;
                    // Sets the device clock to the PC's current time, then reads it back so the
                    // label shows what the device took.
                    await this.mainWindow.ExecuteCommandAsync(ElgasII.COMMAND.ELGASII_COMMAND_TIMESTAMP_SET, ElgasII.SUB_COMMAND.ELGASII_SUB_COMMAND_0, datetime).ConfigureAwait(true);
                    await this.ReadTimestampAsync().ConfigureAwait(true);
                }
                if (sender == this.readButton)
                {
                    await this.ReadTimestampAsync().ConfigureAwait(true);
                }
                if (sender == this.syncButton)
                {
                    object[] datetime = new object[1];
                    // The sync branch takes the time typed in the picker instead of the PC time.
                    this.dateTimeFabric = new DATETIMEFabric(this.pickerControl.ParseDateFromText());
                    datetime[0] = this.dateTimeFabric;
                    await this.mainWindow.ExecuteCommandAsync(ElgasII.COMMAND.ELGASII_COMMAND_TIMESTAMP_SET, ElgasII.SUB_COMMAND.ELGASII_SUB_COMMAND_0, datetime).ConfigureAwait(true);
                    await this.ReadTimestampAsync().ConfigureAwait(true);
                }
                // One loop cycle. The first Start click runs it, and each later timer tick runs it
                // again.
                if (sender == this.startButton)
                {
                    this.cycleInProgress = true;
                    this.archivePanel.IsEnabled = false;
                    this.optionsPanel.IsEnabled = false;
                    bool? isChecked = this.autoCheckBox.IsChecked;
                    // Only an explicit check counts; an unchecked or indeterminate box gives no
                    // end time.
                    if (isChecked.GetValueOrDefault() & isChecked != null)
                    {
                        this.endTime = this.pickerControl.ParseDateFromText();
                    }
                    else
                    {
                        this.endTime = DateTime.MaxValue;
                    }
                    bool flag = !this.timerRunning;
                    if (flag)
                    {
                        this.firstCycle = true;
                        this.cycleTimer.Interval = TimeSpan.FromMilliseconds(1000.0);
                        this.cycleTimer.Start();
                        this.timerRunning = true;
                    }
                    this.startButton.IsEnabled = false;
                    this.stopButton.IsEnabled = true;
                    await this.ReadTimestampAsync().ConfigureAwait(true);
                    // The device time is taken back from the label that ReadTimestampAsync just
                    // wrote, so that label's format must stay parseable by DateTime.Parse.
                    DateTime time = DateTime.Parse(this.timestampLabel.Content.ToString());
                    bool flag2 = time > this.endTime;
                    if (flag2)
                    {
                        // The stop branch is not awaited. This cycle still clears cycleInProgress
                        // below, but the timer has already been stopped by then.
                        this.RunCommand(this.stopButton);
                    }
                    else
                    {
                        bool flag3 = this.firstCycle || time > this.nextTime;
                        if (flag3)
                        {
                            isChecked = this.periodMinuteRadio.IsChecked;
                            bool flag4 = !(!isChecked.GetValueOrDefault()) & isChecked != null;
                            if (flag4)
                            {
                                switch (this.archivePeriod)
                                {
                                    case ViewModes.ArchivePeriod.Minute:
                                        {
                                            bool flag5 = time.Minute != 0 || this.firstCycle;
                                            if (flag5)
                                            {
                                                // Aligns down to the archive period. Example: period
                                                // 900 s at 10:07 gives 10:00, and the addition below
                                                // makes it 10:15. When the minute is 0 after the first
                                                // cycle the floor is skipped, so the period is added
                                                // to the previous target.
                                                this.nextTime = ArchiveWindow2.FloorToInterval(time, TimeSpan.FromMinutes((double)(this.archivePeriodSeconds / 60)));
                                            }
                                            break;
                                        }
                                    case ViewModes.ArchivePeriod.Hour:
                                        {
                                            // Period 3600 s: floor to the hour, then the addition
                                            // below adds one hour. At 10:40 the target becomes
                                            // 11:00.
                                            bool flag6 = time.Hour != 0 || this.firstCycle;
                                            if (flag6)
                                            {
                                                this.nextTime = ArchiveWindow2.FloorToInterval(time, TimeSpan.FromHours(1.0));
                                            }
                                            break;
                                        }
                                }
                                // In Second mode no case matches, so the period is simply added to
                                // the previous target.
                                this.nextTime = this.nextTime.AddSeconds(this.archivePeriodSeconds);
                            }
                            isChecked = this.everyMinuteRadio.IsChecked;
                            bool flag7 = !(!isChecked.GetValueOrDefault()) & isChecked != null;
                            if (flag7)
                            {
                                // Rounds up to the next whole minute: 10:07:30 gives 10:08:00,
                                // while exactly 10:08:00 stays as it is. The hourly branch below
                                // does the same for hours.
                                this.nextTime = ArchiveWindow2.CeilToInterval(time, TimeSpan.FromMinutes(1.0));
                            }
                            isChecked = this.hourlyRadio.IsChecked;
                            bool flag8 = !(!isChecked.GetValueOrDefault()) & isChecked != null;
                            if (flag8)
                            {
                                this.nextTime = ArchiveWindow2.CeilToInterval(time, TimeSpan.FromHours(1.0));
                            }
                            isChecked = this.dailyRadio.IsChecked;
                            bool flag9 = !(!isChecked.GetValueOrDefault()) & isChecked != null;
                            // Daily target is the gas hour of the next day. At 14:20 with gas hour
                            // 6 it gives 06:00 the next day, even when the current time is before
                            // 06:00.
                            if (flag9)
                            {
                                TimeSpan timeSpan = new TimeSpan(this.gasHour, 0, 0);
                                this.nextTime = time.AddDays(1.0);
                                this.nextTime = this.nextTime.Date + timeSpan;
                            }
                            isChecked = this.monthlyRadio.IsChecked;
                            bool flag10 = !(!isChecked.GetValueOrDefault()) & isChecked != null;
                            // Monthly target is the gas hour on the first day of the next month.
                            // The day 15 at gas hour 6 gives 06:00 on the 16th, then the 16th of
                            // the next month, then the 15th, and finally the 1st once Day-1 is
                            // subtracted. The last day of a month gives the 1st of the next month,
                            // then the 1st of the month after that, then the last day of the next
                            // month, and again its 1st.
                            if (flag10)
                            {
                                TimeSpan timeSpan = new TimeSpan(this.gasHour, 0, 0);
                                time = time.Date + timeSpan;
                                this.nextTime = time.AddDays(1.0).AddMonths(1).AddDays(-1.0);
                                bool flag11 = this.nextTime.Day > 1;
                                if (flag11)
                                {
                                    this.nextTime = this.nextTime.AddDays((double)(-(double)(this.nextTime.Day - 1)));
                                }
                            }
                            object[] datetime = new object[1];
                            // The clock is set earlier than the target by the offset in seconds,
                            // so the device reaches the target that many seconds later. A target
                            // of 10:15:00 with offset 10 sends 10:14:50. Text that is not an
                            // integer throws here, and the catch block then stops the loop.
                            time = this.nextTime.AddSeconds((double)(-(double)int.Parse(this.offsetTextBox.Text)));
                            datetime[0] = new DATETIMEFabric(time);
                            await this.mainWindow.ExecuteCommandAsync(ElgasII.COMMAND.ELGASII_COMMAND_TIMESTAMP_SET, ElgasII.SUB_COMMAND.ELGASII_SUB_COMMAND_0, datetime).ConfigureAwait(true);
                            this.counterLabel.Content = 
                                TextLookup.Get(-103251443) + (++this.cycleCount) + TextLookup.Get(-103268089);
                            this.firstCycle = false;
                        }
                        // The time is read again after the cycle so the label shows the clock as
                        // it is now.
                        await this.ReadTimestampAsync().ConfigureAwait(true);
                    }
                    this.cycleInProgress = false;
                }
                if (sender == this.stopButton)
                {
                    this.startButton.IsEnabled = true;
                    this.stopButton.IsEnabled = false;
                    this.cycleTimer.Stop();
                    this.timerRunning = false;
                    // The counter shows one more than the finished cycles and is then reset to
                    // zero for the next start.
                    this.counterLabel.Content = 
                        TextLookup.Get(-103251443) + (++this.cycleCount) + TextLookup.Get(-103268089);
                    this.cycleCount = 0;
                    this.archivePanel.IsEnabled = true;
                    this.optionsPanel.IsEnabled = true;
                }
                if (sender == this.resetButton)
                {
                    // Sends the internal-file-save command with no arguments.
                    await this.mainWindow.ExecuteCommandAsync(ElgasII.COMMAND.ELGASII_COMMAND_INTERNAL_FILE_SAVE, 
                        ElgasII.SUB_COMMAND.ELGASII_SUB_COMMAND_0, null).ConfigureAwait(true);
                }
                // Only the start branch keeps the device between ticks; every other branch
                // releases it when done.
                bool flag12 = sender != this.startButton;
                if (flag12)
                {
                    this.mainWindow.ReleaseDevice();
                }
            }
            catch (Exception ex)
            {
                // Clears the cycle guard so later ticks are not blocked. The stop branch that
                // follows then halts the timer anyway.
                if (sender == this.startButton)
                {
                    this.cycleInProgress = false;
                }
                this.mainWindow.HandleNackError(ex, true);
                this.RunCommand(this.stopButton);
                this.mainWindow.ReleaseDevice();
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.RunCommand(sender);
        }

        /// <summary>
        /// Runs on the UI thread. Because cycleInProgress is set before the start cycle's first
        /// await, a tick that arrives during a cycle returns at once.
        /// </summary>
        private void CycleTimer_Tick(object sender, EventArgs e)
        {
            if (this.cycleInProgress)
            {
                return;
            }
            this.RunCommand(this.startButton);
        }

        /// <summary>
        /// Rounds up to a multiple of the interval, counted in ticks from DateTime.MinValue, and
        /// keeps Kind. A zero interval throws DivideByZeroException.
        /// </summary>
        public static DateTime CeilToInterval(DateTime value, TimeSpan interval)
        {
            long ticks = value.Ticks % interval.Ticks;
            long num = (ticks == 0L) ? 0L : (interval.Ticks - ticks);
            return new DateTime(value.Ticks + num, value.Kind);
        }

        /// <summary>
        /// Drops the remainder to give the multiple at or below the value. With a 15-minute
        /// interval, 10:07 becomes 10:00.
        /// </summary>
        public static DateTime FloorToInterval(DateTime value, TimeSpan interval)
        {
            long num = value.Ticks % interval.Ticks;
            return new DateTime(value.Ticks - num, value.Kind);
        }

        /// <summary>
        /// Rounds to the nearest multiple; a remainder of exactly half the interval rounds down.
        /// With a 10-minute interval, 10:05 gives 10:00 and 10:06 gives 10:10.
        /// </summary>
        public DateTime RoundToInterval(DateTime value, TimeSpan interval)
        {
            long num = value.Ticks % interval.Ticks;
            long num2 = (num > interval.Ticks / 2L) ? interval.Ticks : 0L;
            return new DateTime(value.Ticks + num2 - num, value.Kind);
        }

        internal async Task ReadTimestampAsync()
        {
            structReadData structReadData = await this.mainWindow.ExecuteCommandAsync(ElgasII.COMMAND.ELGASII_COMMAND_TIMESTAMP_GET, ElgasII.SUB_COMMAND.ELGASII_SUB_COMMAND_TIMESTAMP_6C, null).ConfigureAwait(true);
            this.readData = structReadData;
            // The response is cast to the 6C timestamp type; any other response type throws
            // InvalidCastException to the caller.
            DateTime time = ((ElgasII.ReadData.ElgasIIReadTimestamp6CResponse)this.readData.dataObject).Time.GetDateTime();
            this.timestampLabel.Content = this.mainWindow.FormatDateShort(time);
        }

        /// <summary>
        /// Periods up to 60 s can't be used in periodic mode, so the user gets a log message and
        /// the selection switches to every-minute mode.
        /// </summary>
        internal void SelectMinuteMode()
        {
            bool flag = this.archivePeriodSeconds <= 60;
            if (flag)
            {
                this.mainWindow.ShowLogMessage(TextLookup.Get(-103250951));
                this.everyMinuteRadio.IsChecked = true;
            }
        }

        private void AutoCheckBox_Changed(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Closing runs the stop branch, which halts the timer and releases the device.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            this.Button_Click(this.stopButton, null);
        }

        public sealed class ReadoutState
        {
            public DateTime Timestamp;

            public bool IsActive;
        }
    }
}
