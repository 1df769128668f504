/*
 * A WPF control that repeatedly triggers work on the owning MainWindow, either a refresh of the
 * alarms page or a reading in the expiry window depending on SourceKind, at a user-chosen
 * interval. Two modes share the interval combo: the primary radio starts at once and runs until
 * stopped, while the secondary radio waits for the From time and stops itself after the To time.
 * Each run resets the timer's interval to the selected combo Tag, restarts a one-second countdown
 * and bumps RunCount. Settings stay disabled from start until StopRun re-enables them, so the mode
 * radios cannot change while a timer runs.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace App.ParamEditor
{
    public sealed partial class TimerControl : UserControl
    {
        /// <summary>
        /// Number of runs since the last start, shown in RunCountLabel; StopRun resets it to zero.
        /// </summary>
        public int RunCount;
        /// <summary>
        /// Drives the primary, unbounded mode; its first tick comes after one second, then it uses
        /// the selected interval.
        /// </summary>
        public DispatcherTimer PrimaryTimer;
        /// <summary>
        /// Drives the secondary, time-window mode; it polls every second until the From time
        /// passes.
        /// </summary>
        public DispatcherTimer SecondaryTimer;
        private MainWindow parentWindow;
        /// <summary>
        /// Set to true only when the start button is pressed and to false on every start or stop
        /// click.
        /// </summary>
        public bool IsRunning;
        /// <summary>
        /// Time left until the next run; decremented by CountdownTimer and reset to the interval
        /// after each run.
        /// </summary>
        public TimeSpan Remaining;
        public DispatcherTimer CountdownTimer;
        /// <summary>
        /// Chooses which target on the owner each tick acts on: AlarmsPage for Alarms,
        /// ExpiryWindowInstance for Expiry.
        /// </summary>
        public AppConstants.SourceKind SourceKind;
        /// <summary>
        /// When false, ticks of both run timers do nothing, but the timers keep running and keep
        /// their intervals.
        /// </summary>
        public bool IsActive = true;

        public TimerControl(MainWindow owner, AppConstants.SourceKind sourceKind)
        {
            this.InitializeComponent();
            this.parentWindow = owner;
            this.SourceKind = sourceKind;
            // Each combo item shows the text and carries the TimeSpan in Tag; the tick handlers
            // later cast Tag back to TimeSpan.
            foreach (KeyValuePair<TimeSpan, string> interval in this.BuildIntervalMap())
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = interval.Value;
                item.Tag = interval.Key;
                this.IntervalCombo.Items.Add(item);
            }

            this.IntervalCombo.SelectedIndex = 0;
            this.PrimaryRadio.IsChecked = new bool?(true);
            this.StartButton.Content = CommonCore.Properties.Resources.sStart.ToUpper();
            this.StopButton.Content = CommonCore.Properties.Resources.sStop.ToUpper();
            this.StartPanel.ToolTip = this.parentWindow.BuildErrorPanel(CommonCore.Properties.Resources.sStartStop);
            this.SecondaryTimer = new DispatcherTimer();
            this.SecondaryTimer.Tick += new EventHandler((object sender, EventArgs e) =>
            {
                if (this.IsActive)
                {
                    this.StopButton.Content = CommonCore.Properties.Resources.sStop.ToUpper();
                    // Before the From time each one-second tick only updates the stop button text,
                    // so a run waits here.
                    if (DateTime.Now > this.FromPicker.GetDateTime())
                    {
                        if (this.SecondaryRadio.IsChecked == true)
                        {
                            if (this.parentWindow.AlarmsPage != null && this.SourceKind == AppConstants.SourceKind.Alarms)
                            {
                                this.parentWindow.AlarmsPage.RunRefreshAsync(this.parentWindow.AlarmsPage.refreshButton, AppConstants.ActionCode.Refresh, false, true);
                                // After the first run the one-second polling interval is replaced
                                // by the chosen one, for example 00:05:00 plus one millisecond for
                                // five minutes.
                                this.SecondaryTimer.Interval = (TimeSpan)((ComboBoxItem)this.IntervalCombo.SelectedItem).Tag;
                                this.StartCountdown();
                                this.Remaining = this.SecondaryTimer.Interval;
                            }
                            if (this.parentWindow.ExpiryWindowInstance != null && this.SourceKind == AppConstants.SourceKind.Expiry)
                            {
                                this.parentWindow.ExpiryWindowInstance.StartReading(this.parentWindow.ExpiryWindowInstance.NinthActionButton);
                                this.SecondaryTimer.Interval = (TimeSpan)((ComboBoxItem)this.IntervalCombo.SelectedItem).Tag;
                                this.StartCountdown();
                                this.Remaining = this.SecondaryTimer.Interval;
                            }

                            // Counts the tick even when neither target matched, as long as the
                            // From time has passed.
                            this.IncrementRunCount();
                            // This check comes after the run, so a tick that first finds the To
                            // time passed still performs one run before stopping.
                            if (DateTime.Now > this.ToPicker.GetDateTime())
                            {
                                this.StopRun(true);
                            }
                        }
                    }
                }
            });
            this.PrimaryTimer = new DispatcherTimer();
            this.PrimaryTimer.Tick += new EventHandler(this.OnPrimaryTick);
            this.CountdownTimer = new DispatcherTimer();
            this.CountdownTimer.Interval = TimeSpan.FromSeconds(1.0);
            this.CountdownTimer.Tick += new EventHandler(this.OnCountdownTick);
            // The estimate panel is made visible and its label is set once; nothing else here
            // changes it.
            this.EstimatePanel.Visibility = Visibility.Visible;
            this.EstimateLabel.Content = CommonCore.Properties.Resources.sOdhadovanyCas + StringLookup.Get(-787202185);
        }

        internal void StartCountdown()
        {
            // Shows Remaining before it is reset to the new interval by the callers.
            this.UpdateCountdownLabel();
            this.CountdownTimer.Start();
        }

        /// <summary>
        /// Keys run from one second to twenty-four hours; every entry from one minute up has one
        /// extra millisecond added, and all keys are distinct, so Add never throws.
        /// </summary>
        internal Dictionary<TimeSpan, string> BuildIntervalMap()
        {
            Dictionary<TimeSpan, string> intervals = new Dictionary<TimeSpan, string>();
            intervals.Add(TimeSpan.FromSeconds(1.0), StringLookup.Get(-787167373));
            intervals.Add(TimeSpan.FromSeconds(2.0), StringLookup.Get(-787167361));
            intervals.Add(TimeSpan.FromSeconds(5.0), StringLookup.Get(-787167381));
            intervals.Add(TimeSpan.FromSeconds(10.0), StringLookup.Get(-787167401));
            intervals.Add(TimeSpan.FromSeconds(15.0), StringLookup.Get(-787167422));
            intervals.Add(TimeSpan.FromSeconds(30.0), StringLookup.Get(-787167411));
            intervals.Add(TimeSpan.FromMinutes(1.0).Add(TimeSpan.FromMilliseconds(1.0)), StringLookup.Get(-787167432));
            intervals.Add(TimeSpan.FromMinutes(2.0).Add(TimeSpan.FromMilliseconds(1.0)), StringLookup.Get(-787167452));
            intervals.Add(TimeSpan.FromMinutes(5.0).Add(TimeSpan.FromMilliseconds(1.0)), StringLookup.Get(-787167472));
            intervals.Add(TimeSpan.FromMinutes(10.0).Add(TimeSpan.FromMilliseconds(1.0)), StringLookup.Get(-787167460));
            intervals.Add(TimeSpan.FromMinutes(15.0).Add(TimeSpan.FromMilliseconds(1.0)), StringLookup.Get(-787167473));
            intervals.Add(TimeSpan.FromMinutes(30.0).Add(TimeSpan.FromMilliseconds(1.0)), StringLookup.Get(-787167238));
            intervals.Add(TimeSpan.FromHours(1.0).Add(TimeSpan.FromMilliseconds(1.0)), StringLookup.Get(-787167259));
            intervals.Add(TimeSpan.FromHours(2.0).Add(TimeSpan.FromMilliseconds(1.0)), StringLookup.Get(-787167277));
            intervals.Add(TimeSpan.FromHours(3.0).Add(TimeSpan.FromMilliseconds(1.0)), StringLookup.Get(-787167271));
            intervals.Add(TimeSpan.FromHours(6.0).Add(TimeSpan.FromMilliseconds(1.0)), StringLookup.Get(-787167289));
            intervals.Add(TimeSpan.FromHours(12.0).Add(TimeSpan.FromMilliseconds(1.0)), StringLookup.Get(-787167283));
            intervals.Add(TimeSpan.FromHours(24.0).Add(TimeSpan.FromMilliseconds(1.0)), StringLookup.Get(-787167302));
            return intervals;
        }

        /// <summary>
        /// Stops only the timer of the currently checked mode; the radios cannot change during a
        /// run because settings are disabled.
        /// </summary>
        internal void StopRun(bool notifyOwner)
        {
            if (this.PrimaryRadio.IsChecked == true)
            {
                this.PrimaryTimer.Stop();
            }
            if (this.SecondaryRadio.IsChecked == true)
            {
                this.SecondaryTimer.Stop();
            }
            this.CountdownTimer.Stop();
            // The countdown text is replaced by a fixed lookup string rather than left at the last
            // value.
            this.CountdownLabel.Content = StringLookup.Get(-787207409);
            this.SetSettingsEnabled(true);
            this.StartButton.Visibility = Visibility.Visible;
            this.StopButton.Visibility = Visibility.Collapsed;
            // Passing false skips calling the owner's OnBreakClicked, which is given the owner's
            // CancelButton as sender.
            if (notifyOwner)
            {
                this.parentWindow.OnBreakClicked(this.parentWindow.CancelButton, null);
            }
            // RunCount is zeroed here, but RunCountLabel keeps the last shown number until the
            // next run.
            this.RunCount = 0;
            this.StartButton.Content = CommonCore.Properties.Resources.sStart.ToUpper();
        }

        internal void OnStartStopClick(object sender, RoutedEventArgs e)
        {
            // Both buttons are hidden first; each path shows the right one again, PrepareRun for
            // the stop button, and StopRun or a failed CheckTimeRange for the start button.
            this.IsRunning = false;
            this.StartButton.Visibility = Visibility.Collapsed;
            this.StopButton.Visibility = Visibility.Collapsed;
            if (sender == this.StartButton)
            {
                this.IsRunning = true;
                this.PrepareRun();
                if (this.PrimaryRadio.IsChecked == true)
                {
                    this.ArmPrimaryTimer();
                }
                if (this.SecondaryRadio.IsChecked == true)
                {
                    this.CheckTimeRange();
                }
            }
            if (sender == this.StopButton)
            {
                this.StopRun(true);
            }
        }

        /// <summary>
        /// Unlike the secondary tick, the alarms path clears the page's series before refreshing.
        /// </summary>
        private void OnPrimaryTick(object sender, EventArgs e)
        {
            if (this.IsActive)
            {
                this.StopButton.Content = CommonCore.Properties.Resources.sStop.ToUpper();
                if (this.parentWindow.AlarmsPage != null && this.SourceKind == AppConstants.SourceKind.Alarms)
                {
                    this.parentWindow.AlarmsPage.ClearSeries();
                    this.parentWindow.AlarmsPage.RunRefreshAsync(this.parentWindow.AlarmsPage.refreshButton, AppConstants.ActionCode.Refresh, false, true);
                    // The first tick fires after one second from ArmPrimaryTimer; from then on the
                    // interval follows the selected combo item, so changing the selection takes
                    // effect on the next run.
                    this.PrimaryTimer.Interval = (TimeSpan)((ComboBoxItem)this.IntervalCombo.SelectedItem).Tag;
                    this.StartCountdown();
                    this.Remaining = this.PrimaryTimer.Interval;
                }
                if (this.parentWindow.ExpiryWindowInstance != null && this.SourceKind == AppConstants.SourceKind.Expiry)
                {
                    this.parentWindow.ExpiryWindowInstance.StartReading(this.parentWindow.ExpiryWindowInstance.NinthActionButton);
                    this.PrimaryTimer.Interval = (TimeSpan)((ComboBoxItem)this.IntervalCombo.SelectedItem).Tag;
                    this.StartCountdown();
                    this.Remaining = this.PrimaryTimer.Interval;
                }

                this.IncrementRunCount();
            }
        }

        /// <summary>
        /// Validates the secondary-mode window before starting its polling timer.
        /// </summary>
        internal void CheckTimeRange()
        {
            DateTime from = this.FromPicker.GetDateTime();
            DateTime to = this.ToPicker.GetDateTime();
            // Rejects a From time already in the past or later than To; for example From 10:00 and
            // To 09:00 restores the start button, re-enables settings and shows a message without
            // starting anything.
            if (from < DateTime.Now || from > to)
            {
                this.StartButton.Visibility = Visibility.Visible;
                this.StopButton.Visibility = Visibility.Collapsed;
                this.SetSettingsEnabled(true);
                this.parentWindow.ShowMessage(CommonCore.Properties.Resources.sNeplatnyCas + StringLookup.Get(-787203266));
            }
            else
            {
                this.StopButton.Content = CommonCore.Properties.Resources.sCekani + StringLookup.Get(-787185176);
                // Polls once a second so the tick handler can detect when the From time passes.
                this.SecondaryTimer.Interval = new TimeSpan(0, 0, 1);
                this.SecondaryTimer.Start();
            }
        }

        internal void ArmPrimaryTimer()
        {
            this.PrimaryTimer.Interval = new TimeSpan(0, 0, 1);
            this.PrimaryTimer.Start();
        }

        /// <summary>
        /// The From and To pickers are shown only in the secondary mode and hidden otherwise.
        /// </summary>
        private void OnModeChecked(object sender, RoutedEventArgs e)
        {
            this.FromPicker.Visibility = Visibility.Collapsed;
            this.ToPicker.Visibility = Visibility.Collapsed;
            if (this.SecondaryRadio.IsChecked == true)
            {
                this.FromPicker.Visibility = Visibility.Visible;
                this.ToPicker.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Shows the stop button and locks the settings; callers then arm the timer for the chosen
        /// mode.
        /// </summary>
        internal void PrepareRun()
        {
            this.StopButton.Visibility = Visibility.Visible;
            this.SetSettingsEnabled(false);
        }

        internal void IncrementRunCount()
        {
            this.RunCount++;
            this.RunCountLabel.Content = this.RunCount.ToString();
        }

        internal void SetSettingsEnabled(bool enabled)
        {
            this.SettingsPanel.IsEnabled = enabled;
            this.TimePanel.IsEnabled = enabled;
        }

        private void OnCountdownTick(object sender, EventArgs e)
        {
            // Runs every second while the countdown timer is running; with a ten-second interval
            // the label goes from ten seconds to nine, eight and so on until the next run resets
            // Remaining.
            this.Remaining = this.Remaining.Subtract(TimeSpan.FromSeconds(1.0));
            this.UpdateCountdownLabel();
        }

        private void UpdateCountdownLabel()
        {
            // Formats Remaining with a format string taken from the lookup table.
            this.CountdownLabel.Content = this.Remaining.ToString(StringLookup.Get(-787167321));
        }

        private void OnIntervalComboPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Any key except Escape opens the drop-down, so keyboard input goes to the open list.
            if (e.Key != Key.Escape)
            {
                ((ComboBox)sender).IsDropDownOpen = true;
            }
        }
    }
}
