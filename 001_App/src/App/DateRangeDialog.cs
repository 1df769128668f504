using System;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Drivers.ElgasII;

namespace App
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the archive read shows it as a dialog and reads Output: kind 0 for the whole archive, kind 1 with the range of the two pickers); its two radios are labelled as its twin's, the calculator's
    // TimeRangeDialog (All, Period).
    public sealed class DateRangeDialog : Window
    {
        private MainWindow mainWindow;

        public sealed class RangeResult
        {
            public DisplayMode.ArchiveKind Kind;

            public TimeRange Range = new TimeRange();
        }

        public RangeResult Output = new RangeResult();

        private readonly RadioButton allRadio = new RadioButton { Content = "All", IsChecked = true };

        private readonly RadioButton rangeRadio = new RadioButton { Content = "Period" };

        private readonly DatePicker startPicker = new DatePicker { SelectedDate = DateTime.Today };

        private readonly DatePicker endPicker = new DatePicker { SelectedDate = DateTime.Today };

        public DateRangeDialog(MainWindow owner, bool askAll)
        {
            mainWindow = owner;
            Button okButton = new Button { Content = "OK", IsDefault = true };
            okButton.Click += OnOkClick;
            StackPanel panel = new StackPanel();
            panel.Children.Add(allRadio);
            panel.Children.Add(rangeRadio);
            panel.Children.Add(startPicker);
            panel.Children.Add(endPicker);
            panel.Children.Add(okButton);
            Content = panel;
            mainWindow.ConfigureWindow(this);
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            Output.Kind = rangeRadio.IsChecked == true ? (DisplayMode.ArchiveKind)1 : (DisplayMode.ArchiveKind)0;
            Output.Range.casOd = new DATETIMEFabric(startPicker.SelectedDate ?? DateTime.Today);
            Output.Range.casDo = new DATETIMEFabric(endPicker.SelectedDate ?? DateTime.Today);
            DialogResult = true;
        }
    }
}
