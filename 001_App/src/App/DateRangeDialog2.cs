using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App
{
    // The period of the consumption diagram (ConfigurationReport): this program's form of the
    // Configuration version's DateRangeDialog, which has no view in the tree, so its two date boxes
    // (DateEntryView, this program's DateTimeInput), caption and OK button are built here; the
    // result keeps the names its caller reads.
    public sealed class DateRangeDialog2 : Window
    {
        private MainWindow mainWindow;

        public sealed class DateRangeResult
        {
            public DateTime StartDate;

            public DateTime EndDate;
        }

        public DateRangeResult Result = new DateRangeResult();

        private readonly DateEntryView startPicker = new DateEntryView();

        private readonly Label captionLabel = new Label();

        private readonly DateEntryView endPicker = new DateEntryView();

        public DateRangeDialog2(MainWindow owner)
        {
            mainWindow = owner;
            Button confirmButton = new Button { Content = "OK", IsDefault = true };
            confirmButton.Click += (sender, e) => Confirm();
            KeyDown += OnKeyDown;
            StackPanel pickerPanel = new StackPanel();
            pickerPanel.Children.Add(startPicker);
            pickerPanel.Children.Add(captionLabel);
            pickerPanel.Children.Add(endPicker);
            pickerPanel.Children.Add(confirmButton);
            Content = pickerPanel;
            SizeToContent = SizeToContent.WidthAndHeight;
            mainWindow.ConfigureWindow(this);
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.Return))
            {
                Confirm();
            }
        }

        internal void Confirm()
        {
            Result.StartDate = startPicker.ReadDate();
            Result.EndDate = endPicker.ReadDate();
            // A box that ReadDate painted red holds no date of the format, so the dialog stays
            // open until it is corrected.
            if (startPicker.DateBox.Background == System.Windows.Media.Brushes.IndianRed || endPicker.DateBox.Background == System.Windows.Media.Brushes.IndianRed)
            {
                return;
            }
            DialogResult = true;
            Close();
        }
    }
}
