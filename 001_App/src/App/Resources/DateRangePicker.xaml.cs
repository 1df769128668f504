using System;
using System.Globalization;
using System.Windows.Controls;

namespace App.Resources
{
    /// <summary>
    /// Date entry of the range and timestamp dialogs and of the tariff editor. The text has the
    /// form MainWindow.FormatDate (or FormatTimestamp) writes.
    /// </summary>
    public partial class DateRangePicker : UserControl
    {
        private static readonly string[] DateFormats = { "dd.MM.yyyy HH:mm:ss", "dd.MM.yyyy" };

        public DateRangePicker()
        {
            InitializeComponent();
            dateTextBox.Text = DateTime.Today.ToString(DateFormats[1], CultureInfo.InvariantCulture);
        }

        internal DateTime GetDateTime()
        {
            return DateTime.ParseExact(dateTextBox.Text.Trim(), DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None);
        }
    }
}
