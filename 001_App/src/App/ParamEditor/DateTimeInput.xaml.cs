using System;
using System.Windows.Controls;
using System.Windows.Media;

namespace App.ParamEditor
{
    /// <summary>
    /// A date and time typed as text in the program's short date format (the one FormatShortDate
    /// writes). Written from its callers (DateRangeWindow, ConfirmWindow, TimerControl and the
    /// editor, which subscribes to its text changes); the calculator program's control of this
    /// kind is App.Configuration.DateTimeInput.
    /// </summary>
    public sealed partial class DateTimeInput : UserControl
    {
        private event TextChangedEventHandler textChangedHandlers;

        public DateTimeInput()
        {
            InitializeComponent();
            DateText.Text = DateTime.Now.ToString(MainApplication.GetConfigValueA());
        }

        /// <summary>
        /// The entered time; text that does not match the format paints the box red and gives the
        /// current time.
        /// </summary>
        internal DateTime GetDateTime()
        {
            DateTime parsed;
            if (!DateTime.TryParseExact(DateText.Text, MainApplication.GetConfigValueA(), null,
                System.Globalization.DateTimeStyles.None, out parsed))
            {
                DateText.Background = Brushes.IndianRed;
                return DateTime.Now;
            }
            DateText.Background = Brushes.White;
            return parsed;
        }

        internal void AddTextChanged(TextChangedEventHandler handler)
        {
            textChangedHandlers += handler;
        }

        internal void RemoveTextChanged(TextChangedEventHandler handler)
        {
            textChangedHandlers -= handler;
        }

        private void OnDateTextChanged(object sender, TextChangedEventArgs e)
        {
            GetDateTime();
            TextChangedEventHandler handlers = textChangedHandlers;
            if (handlers != null)
                handlers(this, e);
        }
    }
}
