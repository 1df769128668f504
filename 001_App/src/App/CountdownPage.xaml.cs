/*
 * Runs a test cycle again and again at an interval picked from a combo box, in wet mode through
 * the main window's active session or in dry mode through its expiry window. Start either begins a
 * period timer at once or, after checking the start and end dates, a window timer that waits for
 * the start time and stops itself after the end time. Each cycle resets a one-second countdown
 * timer that shows the time left to the next cycle, and bumps a visible counter. StopAll is the
 * shared way out: it stops the timers, restores the buttons and unlocks the settings.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

#pragma warning disable 1591

namespace App
{
    public sealed partial class CountdownPage : UserControl
    {
        /// <summary>
        /// TickCount backs the counter label; Remaining is the countdown value the one-second timer
        /// lowers; IsTickEnabled gates both cycle timers, which keep running but do nothing while
        /// it is false.
        /// </summary>
        public int TickCount;public DispatcherTimer PeriodTimer;public DispatcherTimer WindowTimer;private MainWindow mainWindow;public bool IsActive;public TimeSpan Remaining;public DispatcherTimer CountdownTimer;public DisplayMode.TestTypes Mode;public bool IsTickEnabled = true;

        public CountdownPage(MainWindow mainWindow, DisplayMode.TestTypes mode)
        {
            InitializeComponent();
            this.mainWindow = mainWindow;
            Mode = mode;

            // Each item shows the localized label and keeps its interval TimeSpan in Tag; the tick
            // handlers cast Tag back to TimeSpan, so every item must carry one.
            foreach (var item in BuildIntervalOptions())
            {
                var itm = new ComboBoxItem();
                itm.Content = item.Value;
                itm.Tag = item.Key;

                IntervalBox.Items.Add(itm);
            }

            IntervalBox.SelectedIndex = 0;
            // Setting this fires Mode_Checked, which hides the date pickers, so the page opens in
            // period mode.
            PeriodRadio.IsChecked = true;
            StartButton.Content = CommonCore.Properties.Resources.sStart.ToUpper();
            StopButton.Content = CommonCore.Properties.Resources.sStop.ToUpper();
            ControlPanel.ToolTip = mainWindow.CreateWarningPanel(CommonCore.Properties.Resources.sStartStop);

            // Neither cycle timer gets an interval here; StartPeriodTimer and CheckTimeWindow set
            // one just before starting them.
            WindowTimer = new DispatcherTimer();
            WindowTimer.Tick += WindowTimer_Tick;

            PeriodTimer = new DispatcherTimer();
            PeriodTimer.Tick += PeriodTimer_Tick;

            CountdownTimer = new DispatcherTimer();
            CountdownTimer.Interval = TimeSpan.FromSeconds(1);
            CountdownTimer.Tick += CountdownTimer_Tick;

            EstimatePanel.Visibility = Visibility.Visible;
            elapsedTime.Content = CommonCore.Properties.Resources.sOdhadovanyCas + "--:--";
        }

        /// <summary>
        /// Only shows the current Remaining and starts the countdown; callers set Remaining to the
        /// new interval.
        /// </summary>
        internal void StartCountdown()
        {
            UpdateRemainingLabel();
            CountdownTimer.Start();
        }

        internal Dictionary<TimeSpan, string> BuildIntervalOptions()
        {
            return new Dictionary<TimeSpan, string>
            {
                { TimeSpan.FromSeconds(1), CommonCore.Properties.Resources.s1_s },
                { TimeSpan.FromSeconds(2), CommonCore.Properties.Resources.s2_s },
                { TimeSpan.FromSeconds(5), CommonCore.Properties.Resources.s5_s },
                { TimeSpan.FromSeconds(10), CommonCore.Properties.Resources.s10_s },
                { TimeSpan.FromSeconds(15), CommonCore.Properties.Resources.s15_s },
                { TimeSpan.FromSeconds(30), CommonCore.Properties.Resources.s30_s },
                { TimeSpan.FromMinutes(1).Add(TimeSpan.FromMilliseconds(1)), CommonCore.Properties.Resources.s1m_s },
                { TimeSpan.FromMinutes(2).Add(TimeSpan.FromMilliseconds(1)), CommonCore.Properties.Resources.s2m_s },
                { TimeSpan.FromMinutes(5).Add(TimeSpan.FromMilliseconds(1)), CommonCore.Properties.Resources.s5m_s },
                { TimeSpan.FromMinutes(10).Add(TimeSpan.FromMilliseconds(1)), CommonCore.Properties.Resources.s10m_s },
                { TimeSpan.FromMinutes(15).Add(TimeSpan.FromMilliseconds(1)), CommonCore.Properties.Resources.s15m_s },
                { TimeSpan.FromMinutes(30).Add(TimeSpan.FromMilliseconds(1)), CommonCore.Properties.Resources.s30m_s },
                { TimeSpan.FromHours(1).Add(TimeSpan.FromMilliseconds(1)), CommonCore.Properties.Resources.s1h_s },
                { TimeSpan.FromHours(2).Add(TimeSpan.FromMilliseconds(1)), CommonCore.Properties.Resources.s2h_s },
                { TimeSpan.FromHours(3).Add(TimeSpan.FromMilliseconds(1)), CommonCore.Properties.Resources.s3h_s },
                { TimeSpan.FromHours(6).Add(TimeSpan.FromMilliseconds(1)), CommonCore.Properties.Resources.s6h_s },
                { TimeSpan.FromHours(12).Add(TimeSpan.FromMilliseconds(1)), CommonCore.Properties.Resources.s12h_s },
                { TimeSpan.FromHours(24).Add(TimeSpan.FromMilliseconds(1)), CommonCore.Properties.Resources.s24h_s },
            };
        }


        /// <summary>
        /// Stops only the timer of the checked mode. The mode can't change while a run is going
        /// because ShowStopButton disables SettingsPanel, which holds the radio buttons.
        /// </summary>
        internal void StopAll(bool showMessage)
        {
            if (PeriodRadio.IsChecked.GetValueOrDefault())
                PeriodTimer.Stop();

            if (RangeRadio.IsChecked.GetValueOrDefault())
                WindowTimer.Stop();
            CountdownTimer.Stop();
            RemainingLabel.Content = TimeSpan.FromMilliseconds(0).ToString("hh\\:mm\\:ss");

            SetInputsEnabled(true);
            StartButton.Visibility = Visibility.Visible;
            StopButton.Visibility = Visibility.Collapsed;

            // With showMessage true, this calls the main window's break handler as if its cancel
            // button had been clicked.
            if (showMessage)
                mainWindow.OnBreakClicked(mainWindow.cancelButton, null);
            TickCount = 0; StartButton.Content = CommonCore.Properties.Resources.sStart.ToUpper();
        }

        /// <summary>
        /// Both buttons share this handler. It hides both first, and the chosen branch decides
        /// which one shows again.
        /// </summary>
        internal void OnButtonClick(object sender, RoutedEventArgs e)
        {
            IsActive = false;
            StartButton.Visibility = System.Windows.Visibility.Collapsed;
            StopButton.Visibility = System.Windows.Visibility.Collapsed;

            if (sender == StartButton)
            {
                // In wet mode, the session's chart is emptied before a new run begins.
                if (mainWindow.ActiveSession != null && Mode == DisplayMode.TestTypes.Wet)
                {
                    mainWindow.ActiveSession.ClearSeriesPoints();
                }
                IsActive = true;
                ShowStopButton();

                // Exactly one radio is checked, so only one of the two timers starts.
                if (PeriodRadio.IsChecked.GetValueOrDefault())
                    StartPeriodTimer();
                if (RangeRadio.IsChecked.GetValueOrDefault())
                    CheckTimeWindow();
            }

            if (sender == StopButton)
                StopAll(true);
        }

        /// <summary>
        /// The first tick comes one second after Start. It runs a cycle and then switches the
        /// interval to the selected value. For example, with 10 s chosen, cycles run at 1 s, 11 s,
        /// 21 s and so on.
        /// </summary>
        private void PeriodTimer_Tick(object sender, EventArgs e)
        {
            if (IsTickEnabled)
            {
                StopButton.Content = CommonCore.Properties.Resources.sStop.ToUpper();

                if (mainWindow.ActiveSession != null && Mode == DisplayMode.TestTypes.Wet)
                {
                    // In wet mode the cycle uses the session's recipe with the always-new-recipe
                    // config mode. The returned value is not used, so the tick does not wait for
                    // the cycle to finish.
                    mainWindow.ActiveSession.RunActionAsync(mainWindow.ActiveSession.RefreshButton, DisplayMode.ConfigMode.VzdyNovaReceptura, false, true);
                    PeriodTimer.Interval = (TimeSpan)((ComboBoxItem)IntervalBox.SelectedItem).Tag;
                    StartCountdown();
                    Remaining = PeriodTimer.Interval;
                }
                if (mainWindow.ExpiryWindow != null && Mode == DisplayMode.TestTypes.Dry)
                {
                    mainWindow.ExpiryWindow.ProcessAsync(mainWindow.ExpiryWindow.Parameters);
                    PeriodTimer.Interval = (TimeSpan)((ComboBoxItem)IntervalBox.SelectedItem).Tag;
                    StartCountdown();
                    Remaining = PeriodTimer.Interval;
                }

                // This runs on every enabled tick, even when neither the session nor the expiry
                // window exists. The counter therefore counts ticks, not cycles that really
                // started.
                IncrementCount();
            }
        }

        /// <summary>
        /// Polls once a second until the start time has passed. From then on, each tick runs a
        /// cycle at the selected interval.
        /// </summary>
        private void WindowTimer_Tick(object sender, EventArgs e)
        {
            if (IsTickEnabled)
            {
                StopButton.Content = CommonCore.Properties.Resources.sStop.ToUpper();
                if (System.DateTime.Now > StartPicker.ReadDate())
                {
                    if (RangeRadio.IsChecked.GetValueOrDefault())
                    {
                        if (mainWindow.ActiveSession != null && Mode == DisplayMode.TestTypes.Wet)
                        {
                            mainWindow.ActiveSession.RunActionAsync(mainWindow.ActiveSession.RefreshButton, DisplayMode.ConfigMode.VzdyNovaReceptura, false, true);
                            WindowTimer.Interval = (TimeSpan)((ComboBoxItem)IntervalBox.SelectedItem).Tag;
                            StartCountdown();
                            Remaining = WindowTimer.Interval;
                        }
                        if (mainWindow.ExpiryWindow != null && Mode == DisplayMode.TestTypes.Dry)
                        {
                            mainWindow.ExpiryWindow.ProcessAsync(mainWindow.ExpiryWindow.Parameters);
                            WindowTimer.Interval = (TimeSpan)((ComboBoxItem)IntervalBox.SelectedItem).Tag;
                            StartCountdown();
                            Remaining = WindowTimer.Interval;
                        }

                        IncrementCount();

                        // The end time is checked only after a cycle has run, so the last cycle is
                        // the first one whose tick falls after the end time.
                        if (System.DateTime.Now > EndPicker.ReadDate())
                        {
                            IsActive = false;
                            StopAll(true);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The start time must still be in the future and not later than the end time. If not, the
        /// buttons and inputs are put back as they were before Start, and a message is shown.
        /// </summary>
        internal void CheckTimeWindow()
        {
            DateTime FirstStartTime = StartPicker.ReadDate();
            DateTime SecondStartTime = EndPicker.ReadDate();

            if ((FirstStartTime < System.DateTime.Now) || (FirstStartTime > SecondStartTime))
            {
                StartButton.Visibility = System.Windows.Visibility.Visible;
                StopButton.Visibility = System.Windows.Visibility.Collapsed;
                SetInputsEnabled(true);
                mainWindow.ShowMessage(CommonCore.Properties.Resources.sNeplatnyCas + "");
            }
            else
            {
                StopButton.Content = CommonCore.Properties.Resources.sCekani + "0:00:00";
                // A one-second poll lets WindowTimer_Tick notice the start time within about a
                // second.
                WindowTimer.Interval = new TimeSpan(0, 0, 1);
                WindowTimer.Start();
            }
        }
        /// <summary>
        /// The first interval is one second. PeriodTimer_Tick then replaces it with the selected
        /// one.
        /// </summary>
        internal void StartPeriodTimer()
        {
            PeriodTimer.Interval = new TimeSpan(0, 0, 1);
            PeriodTimer.Start();
        }
        /// <summary>
        /// Both radios share this handler. The pickers are hidden first and shown again only for
        /// range mode.
        /// </summary>
        private void Mode_Checked(object sender, RoutedEventArgs e)
        {
            StartPicker.Visibility = Visibility.Collapsed;
            EndPicker.Visibility = Visibility.Collapsed;

            if (RangeRadio.IsChecked.GetValueOrDefault())
            {
                StartPicker.Visibility = Visibility.Visible;
                EndPicker.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// Any key but Escape opens the drop-down, so the keyboard picks from the list.
        /// </summary>
        private void IntervalBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Escape)
            {
                ((ComboBox)sender).IsDropDownOpen = true;
            }
        }
        /// <summary>
        /// Disables the settings and counter panels, which locks the interval and mode for the
        /// whole run.
        /// </summary>
        internal void ShowStopButton()
        {
            StopButton.Visibility = Visibility.Visible;
            SetInputsEnabled(false);
        }
        internal void IncrementCount()
        {
            TickCount++;
            CounterLabel.Content = TickCount.ToString();
        }
        internal void SetInputsEnabled(bool activeCaption)
        {
            SettingsPanel.IsEnabled = activeCaption;
            InputPanel.IsEnabled = activeCaption;
        }
        /// <summary>
        /// Counts down one second per tick from the Remaining value set by the last cycle. For
        /// example, 5 s shows 00:00:05, then 00:00:04, and so on.
        /// </summary>
        private void CountdownTimer_Tick(object sender, EventArgs e)
        {
            Remaining = Remaining.Subtract(TimeSpan.FromSeconds(1));
            UpdateRemainingLabel();
        }
        private void UpdateRemainingLabel()
        {
            // The custom format shows only the hours, minutes and seconds components.
            RemainingLabel.Content = Remaining.ToString("hh\\:mm\\:ss");
        }
    }
}
