/*
 * Wraps a text box holding a date in the CultureHelper.FormatCasu format, which starts at the
 * current time. Every edit reparses the text, colors the box by whether it parsed, and then
 * forwards the event to handlers registered through the add and remove methods. A right-click
 * replaces the text with the current time, and a tooltip on the host grid shows the format and the
 * reset hint.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace App
{
    public sealed partial class DateEntryView
    {
        /// <summary>
        /// Subscribers for forwarded edits; this is null until the first handler is added.
        /// </summary>
        private TextChangedEventHandler textChanged;

        public DateEntryView()
        {
            this.InitializeComponent();
            this.DateBox.Text = DateTime.Now.ToString(CommonCore.CultureHelper.FormatCasu);
            this.BuildToolTip();
        }

        public void AddTextChangedHandler(TextChangedEventHandler value)
        {
            TextChangedEventHandler action;
            TextChangedEventHandler obj = this.textChanged;
            do
            {
                action = obj;
                TextChangedEventHandler value2 = (TextChangedEventHandler)Delegate.Combine(action, value);
                // If another thread replaced the field between the read and the exchange, the loop
                // retries with the new list so neither change is lost.
                obj = System.Threading.Interlocked.CompareExchange(ref this.textChanged, value2, action);
            }
            while (!ReferenceEquals(obj, action));
        }

        public void RemoveTextChangedHandler(TextChangedEventHandler value)
        {
            TextChangedEventHandler action;
            TextChangedEventHandler obj = this.textChanged;
            do
            {
                action = obj;
                // Uses the same retry loop as adding; removing a handler that isn't in the list
                // leaves the list unchanged.
                TextChangedEventHandler value2 = (TextChangedEventHandler)Delegate.Remove(action, value);
                obj = System.Threading.Interlocked.CompareExchange(ref this.textChanged, value2, action);
            }
            while (!ReferenceEquals(obj, action));
        }

        internal void BuildToolTip()
        {
            StackPanel panel = new StackPanel();
            var converter = new BrushConverter();
            panel.Background = (Brush)converter.ConvertFromString(StringTable.Get(-434693191));
            Label label = new Label();
            label.Content = CommonCore.CultureHelper.FormatCasu + StringTable.Get(-434670637) + CommonCore.Properties.Resources.sCasReset;
            label.FontSize = 16;
            label.Margin = new System.Windows.Thickness(10, 10, 10, 10);
            panel.Children.Add(label);
            this.HostGrid.ToolTip = panel;
        }

        internal DateTime ReadDate()
        {
            DateTime CaSiris;
            // Parses the text exactly in FormatCasu using the current culture. On failure it marks
            // the box IndianRed and returns DateTime.Now, so callers always get a date.
            if (!DateTime.TryParseExact(this.DateBox.Text, CommonCore.CultureHelper.FormatCasu, null, System.Globalization.DateTimeStyles.None, out CaSiris))
            {
                this.DateBox.Background = Brushes.IndianRed;
                return DateTime.Now;
            }
            else
            {
                this.DateBox.Background = Brushes.White;
                return CaSiris;
            }
        }

        private void OnDateBoxPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            this.DateBox.ContextMenu = null;
            this.DateBox.Text = DateTime.Now.ToString(CommonCore.CultureHelper.FormatCasu);
            // This is set after the text because the text change runs the handler, which recolors
            // the box.
            this.DateBox.Background = Brushes.LightGreen;
        }

        private void OnDateBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            var z = this.ReadDate();
            this.textChanged?.Invoke(this, e);
        }
    }
}
