using System;
using System.Globalization;
using System.Windows.Controls;

namespace App.Resources
{
    /// <summary>
    /// Date entry of the range and timestamp dialogs, of the tariff editor and of the device-clock
    /// page's chosen time. The text has one of DateFormats' forms in the invariant culture.
    /// </summary>
    public partial class DateRangePicker : UserControl
    {
        internal static readonly string[] DateFormats = { "dd.MM.yyyy HH:mm:ss", "dd.MM.yyyy" };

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
