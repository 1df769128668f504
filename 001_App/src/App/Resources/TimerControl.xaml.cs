using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace App.Resources
{
    /// <summary>
    /// Repeats the live-values read of the connection page (ParameterChartWindow): at once and
    /// then every chosen interval (ActionRadio), or only between two times (WindowRadio). Each
    /// tick presses the page's refresh button, which pauses the ticks (IsActive) while it reads.
    /// </summary>
    public sealed partial class TimerControl : UserControl
    {
        private readonly MainWindow mainWindow;

        private readonly DispatcherTimer timer = new DispatcherTimer();

        private int count;

        // Which page the ticks read; 0 is the connection page.
        internal int Source;

        // False while a read runs: ticks then do nothing.
        internal bool IsActive = true;

        // True from Start until Stop or the end of the window.
        internal bool IsStarting;

        public TimerControl(MainWindow owner, int source)
        {
            InitializeComponent();
            mainWindow = owner;
            Source = source;
            foreach (int seconds in new int[] { 1, 2, 5, 10, 15, 30, 60, 120, 300, 600, 900, 1800, 3600 })
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = seconds < 60 ? seconds + " s" : (seconds / 60) + " min";
                item.Tag = TimeSpan.FromSeconds(seconds);
                IntervalBox.Items.Add(item);
            }
            IntervalBox.SelectedIndex = 0;
            ActionRadio.IsChecked = true;
            StartButton.Content = CommonCore.Properties.Resources.sStart.ToUpper();
            StopButton.Content = CommonCore.Properties.Resources.sStop.ToUpper();
            timer.Tick += OnTick;
        }

        // Stops the repeats and shows Start again; with notify the main window also breaks the
        // operation that runs.
        internal void Reset(bool notify)
        {
            timer.Stop();
            IsStarting = false;
            ControlsPanel.IsEnabled = true;
            StartButton.Visibility = Visibility.Visible;
            StopButton.Visibility = Visibility.Collapsed;
            count = 0;
            CountLabel.Content = count.ToString();
            if (notify)
            {
                mainWindow.OnBreakClick(this, null);
            }
        }

        private void OnStartStopClick(object sender, RoutedEventArgs e)
        {
            if (sender == StopButton)
            {
                Reset(true);
                return;
            }
            // A window that starts in the past or ends before it starts is refused.
            if (WindowRadio.IsChecked == true && (WindowStart.GetDateTime() < DateTime.Now || WindowStart.GetDateTime() > WindowEnd.GetDateTime()))
            {
                mainWindow.ShowStatusMessage(CommonCore.Properties.Resources.sNeplatnyCas);
                return;
            }
            IsStarting = true;
            ControlsPanel.IsEnabled = false;
            StartButton.Visibility = Visibility.Collapsed;
            StopButton.Visibility = Visibility.Visible;
            // The first tick comes after one second; each tick then sets the chosen interval.
            timer.Interval = TimeSpan.FromSeconds(1);
            timer.Start();
        }

        private void OnTick(object sender, EventArgs e)
        {
            if (!IsActive)
                return;
            if (WindowRadio.IsChecked == true)
            {
                if (DateTime.Now < WindowStart.GetDateTime())
                    return;
                if (DateTime.Now > WindowEnd.GetDateTime())
                {
                    Reset(true);
                    return;
                }
            }
            timer.Interval = (TimeSpan)((ComboBoxItem)IntervalBox.SelectedItem).Tag;
            count++;
            CountLabel.Content = count.ToString();
            if (Source == 0 && mainWindow.ConnectionWindowInstance != null)
            {
                mainWindow.ConnectionWindowInstance.RefreshButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
            }
        }

        private void OnRadioChecked(object sender, RoutedEventArgs e)
        {
            Visibility window = WindowRadio.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
            WindowStart.Visibility = window;
            WindowEnd.Visibility = window;
        }
    }
}
