/*
 * Provides two WPF code-behinds: a login dialog and a control that repeats a capture or refresh at
 * a chosen interval. In the dialog, the password can be switched between a masked box and a plain
 * text box. OK joins the entered fields into one string in Result. In the control, Start runs one
 * of two timers, chosen by radio button. RepeatTimer fires right away and then at the selected
 * interval, while WindowTimer polls each second until a start time and repeats until an end time.
 * SecondTimer counts Remaining down for display, and StopScheduling stops everything and restores
 * the controls.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
namespace App.Configuration {
	public sealed partial class LoginDialog2 : Window {
		/// <summary>
		/// Filled only by Click_OK, as the quoted password followed by the server, domain and user
		/// name, each separated by a space. For example, password abc, server s1, domain d and user
		/// u give "abc" s1 d u, with the quotes.
		/// </summary>
		public string Result;
		public LoginDialog2() {
			InitializeComponent();
			WindowStartupLocation = WindowStartupLocation.CenterScreen;
			// The dialog starts in masked mode, so only PasswordInput is visible.
			PlainPasswordBox.Visibility = Visibility.Collapsed;
			UserNameBox.Focus();
		}
		public void OnCommandExecuted(object k, ExecutedRoutedEventArgs q) {
		}
		public void OnCloseExecuted(object k, ExecutedRoutedEventArgs q) {
			Close();
		}
		void Window_KeyDown(object k, KeyEventArgs q) {
			// Holding Enter fires repeat key-downs; ignoring them keeps the dialog from submitting
			// more than once.
			if (q.Key == Key.Return && !q.IsRepeat) {
				Click_OK(k, q);
			}
		}
		void Click_ShowPsw(object k, RoutedEventArgs q) {
			PasswordInput.Visibility = Visibility.Collapsed;
			PlainPasswordBox.Visibility = Visibility.Visible;
			// The typed password is copied across, so the text is kept when switching views.
			PlainPasswordBox.Text = PasswordInput.Password;
		}
		void Click_HidePsw(object k, RoutedEventArgs q) {
			PasswordInput.Visibility = Visibility.Visible;
			PlainPasswordBox.Visibility = Visibility.Collapsed;
			PasswordInput.Password = PlainPasswordBox.Text;
		}
		void Click_OK(object k, RoutedEventArgs q) {
			// In plain mode, the edits live only in PlainPasswordBox, so they are copied back
			// before PasswordInput is read.
			if (PlainPasswordBox.Visibility == Visibility.Visible) {
				PasswordInput.Password = PlainPasswordBox.Text;
			}
			Result = "\"";
			Result += PasswordInput.Password;
			Result += "\"";
			Result += " " + ServerBox.Text;
			Result += " " + DomainBox.Text;
			Result += " " + UserNameBox.Text;
			DialogResult = true;
			Close();
		}
	}
	public sealed partial class IntervalTimerControl : UserControl {
		/// <summary>
		/// Counts the runs in the current session, shows in CountLabel and is reset to 0 by
		/// StopScheduling.
		/// </summary>
		public int ElapsedCount = 0;
		public DispatcherTimer RepeatTimer;
		public DispatcherTimer WindowTimer;
		private MainWindow Main;
		public bool IsRunning;
		public bool IsTickEnabled = true;
		/// <summary>
		/// Time left until the next run, lowered by one second on each SecondTimer tick.
		/// </summary>
		public TimeSpan Remaining;
		public DispatcherTimer SecondTimer;
		public ViewModes.ReadSource Mode;
		public IntervalTimerControl(MainWindow main, ViewModes.ReadSource mode) {
			InitializeComponent();
			Main = main;
			Mode = mode;
			// Each item keeps its TimeSpan in Tag, and the tick handlers cast it back as the next
			// interval.
			foreach (KeyValuePair<TimeSpan, string> timeKVP in GetIntervalOptions()) {
				ComboBoxItem item = new ComboBoxItem();
				item.Content = timeKVP.Value;
				item.Tag = timeKVP.Key;
				IntervalBox.Items.Add(item);
			}
			IntervalBox.SelectedIndex = 0;
			ImmediateRadio.IsChecked = true;
			StartButton.Content = CommonCore.Properties.Resources.sStart.ToUpper();
			StopButton.Content = CommonCore.Properties.Resources.sStop.ToUpper();
			StartStopPanel.ToolTip = Main.CreateErrorBanner(CommonCore.Properties.Resources.sStartStop);
			WindowTimer = new DispatcherTimer();
			WindowTimer.Tick += (m, d) => {
				if (IsTickEnabled) {
					// Until the parsed start time has passed, each tick does nothing, so the timer
					// just polls once a second.
					if (DateTime.Now > WindowStart.ParseDateFromText()) {
						StopButton.Content = CommonCore.Properties.Resources.sStop.ToUpper();
						if (ScheduledRadio.IsChecked == true) {
							if (Main.DevicePanel != null && Mode == ViewModes.ReadSource.Oscilloscope) {
								Main.DevicePanel.StartRead(Main.DevicePanel.ReadButton, ViewModes.ButtonAction.Capture, false, true);
								// After the first run, the poll interval is replaced by the chosen
								// interval for the ticks that follow.
								WindowTimer.Interval = (TimeSpan)((ComboBoxItem)IntervalBox.SelectedItem).Tag;
								RestartTimer();
								Remaining = WindowTimer.Interval;
							}
							if (Main.LicenseWindowInstance != null && Mode == ViewModes.ReadSource.RealTimeGraph) {
								Main.LicenseWindowInstance.OnWindowLoaded(Main.LicenseWindowInstance.upButton);
								WindowTimer.Interval = (TimeSpan)((ComboBoxItem)IntervalBox.SelectedItem).Tag;
								RestartTimer();
								Remaining = WindowTimer.Interval;
							}
							IncrementCounter();
							// The end check runs after the capture, so the first tick past
							// WindowEnd still captures and counts before scheduling stops.
							if (DateTime.Now > WindowEnd.ParseDateFromText()) {
								IsRunning = false;
								// Passing true also triggers the main window's break handler.
								StopScheduling(true);
							}
						}
					}
				}
			};
			RepeatTimer = new DispatcherTimer();
			RepeatTimer.Tick += RepeatTimer_Tick;
			SecondTimer = new DispatcherTimer();
			SecondTimer.Interval = TimeSpan.FromSeconds(1);
			SecondTimer.Tick += TimeCounter_Tick;
			StatusPanel.Visibility = Visibility.Visible;
			EstimateLabel.Content = CommonCore.Properties.Resources.sOdhadovanyCas + " (s)";
		}
		internal void RestartTimer() {
			CountDisplaySettings();
			SecondTimer.Start();
		}
		internal Dictionary<TimeSpan, string> GetIntervalOptions() {
			// Keys must be distinct, because a duplicate key in this initializer throws
			// ArgumentException when the dictionary is built.
			Dictionary<TimeSpan, string> time = new Dictionary<TimeSpan, string>(){
				{TimeSpan.FromSeconds(1), "1 s" },
				{TimeSpan.FromSeconds(2), "2 s" },
				{TimeSpan.FromSeconds(5), "5 s" },
				{TimeSpan.FromSeconds(10), "10 s" },
				{TimeSpan.FromSeconds(15), "15 s" },
				{TimeSpan.FromSeconds(30), "30 s" },
				{TimeSpan.FromMinutes(1).Add(TimeSpan.FromMilliseconds(1)), "1 min" },
				{TimeSpan.FromMinutes(2).Add(TimeSpan.FromMilliseconds(1)), "2 min" },
				{TimeSpan.FromMinutes(5).Add(TimeSpan.FromMilliseconds(1)), "5 min" },
				{TimeSpan.FromMinutes(10).Add(TimeSpan.FromMilliseconds(1)), "10 min" },
				{TimeSpan.FromMinutes(15).Add(TimeSpan.FromMilliseconds(1)), "15 min" },
				{TimeSpan.FromMinutes(30).Add(TimeSpan.FromMilliseconds(1)), "30 min" },
				{TimeSpan.FromHours(1).Add(TimeSpan.FromMilliseconds(1)), "1 h" },
				{TimeSpan.FromHours(2).Add(TimeSpan.FromMilliseconds(1)), "2 h" },
				{TimeSpan.FromHours(3).Add(TimeSpan.FromMilliseconds(1)), "3 h" },
				{TimeSpan.FromHours(6).Add(TimeSpan.FromMilliseconds(1)), "6 h" },
				{TimeSpan.FromHours(12).Add(TimeSpan.FromMilliseconds(1)), "12 h" },
				{TimeSpan.FromHours(24).Add(TimeSpan.FromMilliseconds(1)), "24 h" }
			};
			return time;
		}
		/// <summary>
		/// Only the timer for the selected mode is stopped, and SecondTimer is always stopped. When
		/// k is true, the stop is also passed on to Main.OnBreakClick.
		/// </summary>
		internal void StopScheduling(bool k) {
			if (ImmediateRadio.IsChecked == true) {
				RepeatTimer.Stop();
			}
			if (ScheduledRadio.IsChecked == true) {
				WindowTimer.Stop();
			}
			SecondTimer.Stop();
			RemainingLabel.Content = "Čas čekání";
			SetControlsEnabled(true);
			StartButton.Visibility = Visibility.Visible;
			StopButton.Visibility = Visibility.Collapsed;
			if (k) {
				Main.OnBreakClick(Main.BreakButton, null);
			}
			ElapsedCount = 0;
			StartButton.Content = CommonCore.Properties.Resources.sStart.ToUpper();
		}
		internal void OnStartStopClick(object k, RoutedEventArgs q) {
			IsRunning = false;
			// Both buttons are hidden first. The start path shows StopButton again through
			// PrepareStart, and CheckWindow shows StartButton again if the window is rejected.
			StartButton.Visibility = Visibility.Collapsed;
			StopButton.Visibility = Visibility.Collapsed;
			// The sender tells a start from a stop, so a sender that is neither button just hides
			// both.
			if (k == StartButton) {
				if (Main.DevicePanel != null && Mode == ViewModes.ReadSource.Oscilloscope) {
					Main.DevicePanel.chart.Clear();
				}
				IsRunning = true;
				PrepareStart();
				if (ImmediateRadio.IsChecked == true) {
					StartRepeatTimer();
				}
				if (ScheduledRadio.IsChecked == true) {
					CheckWindow();
				}
			}
			if (k == StopButton) {
				StopScheduling(true);
			}
		}
		void RepeatTimer_Tick(object k, EventArgs q) {
			if (IsTickEnabled) {
				StopButton.Content = CommonCore.Properties.Resources.sStop.ToUpper();
				if (Main.DevicePanel != null && Mode == ViewModes.ReadSource.Oscilloscope) {
					Main.DevicePanel.StartRead(Main.DevicePanel.ReadButton, ViewModes.ButtonAction.Capture, false, true);
					// The first tick comes after one second, as set by StartRepeatTimer. From then
					// on, the interval is the selected option, so 10 s gives runs at 1 s, 11 s, 21
					// s and so on.
					RepeatTimer.Interval = (TimeSpan)((ComboBoxItem)IntervalBox.SelectedItem).Tag;
					RestartTimer();
					Remaining = RepeatTimer.Interval;
				}
				if (Main.LicenseWindowInstance != null && Mode == ViewModes.ReadSource.RealTimeGraph) {
					Main.LicenseWindowInstance.OnWindowLoaded(Main.LicenseWindowInstance.upButton);
					RepeatTimer.Interval = (TimeSpan)((ComboBoxItem)IntervalBox.SelectedItem).Tag;
					RestartTimer();
					Remaining = RepeatTimer.Interval;
				}
				IncrementCounter();
			}
		}
		internal void CheckWindow() {
			DateTime start = WindowStart.ParseDateFromText();
			DateTime end = WindowEnd.ParseDateFromText();
			// A window is rejected if its start has already passed or comes after its end. For
			// example, a start of 10:00 checked at 10:05 shows the error and turns the controls
			// back on.
			if (start < DateTime.Now || start > end) {
				StartButton.Visibility = Visibility.Visible;
				StopButton.Visibility = Visibility.Collapsed;
				SetControlsEnabled(true);
				Main.ShowLogMessage(CommonCore.Properties.Resources.sNeplatnyCas + " (DateTime)");
				return;
			}
			StopButton.Content = CommonCore.Properties.Resources.sCekani + " (DateTime)";
			// One-second polling lets the WindowTimer handler notice the start time within about a
			// second.
			WindowTimer.Interval = new TimeSpan(0, 0, 1);
			WindowTimer.Start();
		}
		internal void StartRepeatTimer() {
			RepeatTimer.Interval = new TimeSpan(0, 0, 1);
			RepeatTimer.Start();
		}
		private void Radio_Click(object k, RoutedEventArgs q) {
			WindowStart.Visibility = Visibility.Collapsed;
			WindowEnd.Visibility = Visibility.Collapsed;
			// The start and end fields are shown only for the scheduled mode, because only
			// CheckWindow and the WindowTimer handler read them.
			if (ScheduledRadio.IsChecked == true) {
				WindowStart.Visibility = Visibility.Visible;
				WindowEnd.Visibility = Visibility.Visible;
			}
		}
		private void StartStopCombo_KeyDown(object k, KeyEventArgs q) {
			// Any key but Escape opens the drop-down.
			if (q.Key != Key.Escape) {
				((ComboBox)k).IsDropDownOpen = true;
			}
		}
		internal void PrepareStart() {
			StopButton.Visibility = Visibility.Visible;
			// Disables both panels so the settings can't change while a session runs, until
			// StopScheduling or a rejected window turns them back on.
			SetControlsEnabled(false);
		}
		internal void IncrementCounter() {
			++ElapsedCount;
			CountLabel.Content = ElapsedCount.ToString();
		}
		internal void SetControlsEnabled(bool k) {
			ControlsPanel.IsEnabled = k;
			ActionPanel.IsEnabled = k;
		}
		void TimeCounter_Tick(object k, EventArgs q) {
			Remaining = Remaining.Subtract(TimeSpan.FromSeconds(1));
			CountDisplaySettings();
		}
		void CountDisplaySettings() {
			// The "ss" custom format shows only the seconds part of Remaining, as two digits.
			RemainingLabel.Content = Remaining.ToString("ss");
		}
	}
}
