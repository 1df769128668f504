/*
 * A WPF user control for typing a date and time in the format from CalculatorApp.GetSettingOne().
 * Every edit is parsed and the box colored red when invalid or white when valid. The edit is then
 * forwarded to subscribers added through AddTextChanged. A right-click resets the text to the
 * current time, and the tooltip describes the format and this reset.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Globalization;

namespace App.Configuration
{
    public sealed partial class DateTimeInput : UserControl
    {
        /// <summary>
        /// Kept private, so outside code can only subscribe and unsubscribe through the two methods
        /// below.
        /// </summary>
        private event TextChangedEventHandler textChangedHandlers;

        public DateTimeInput()
        {
            InitializeComponent();
            // Starts with the current time in the same format the parser expects, so the text is
            // initially valid.
            DateTextBox.Text = DateTime.Now.ToString(CalculatorApp.GetSettingOne());
            ShowResetTooltip();
        }

        public
            void AddTextChanged(TextChangedEventHandler handler)
        {
            textChangedHandlers += handler;
        }

        public
            void RemoveTextChanged(TextChangedEventHandler handler)
        {
            textChangedHandlers -= handler;
        }

       internal void
            ShowResetTooltip()
        {
            var panel=new StackPanel();
            var converter=new BrushConverter();
            panel.Background = (Brush)converter.ConvertFromString("#FFFFF9C5");
            var label =new Label();
            label.Content = CalculatorApp.GetSettingOne() + @" >> " + CommonCore.Properties.Resources.sCasReset;
            label.FontSize = 16;
            label.Margin = new Thickness(10, 10, 10, 10);
            panel.Children.Add(label);
            RootGrid.ToolTip = panel;
        }

       internal DateTime
            ParseDateFromText()
        {
            DateTime parsed;
            // Requires an exact match with the configured format. The null provider means the
            // current culture.
            if ((!DateTime.TryParseExact(DateTextBox.Text,
                CalculatorApp.GetSettingOne(), null,
                System.Globalization.DateTimeStyles.None, out parsed)))
            {
                DateTextBox.Background = Brushes.IndianRed;
                // Invalid text yields the current time rather than an exception. Callers tell
                // it from a valid "now" by this red background.
                return DateTime.Now;
            }
            else
            {
                DateTextBox.Background = Brushes.White;
                return parsed;
            }
        }

        private void DateTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            ParseDateFromText();
            // Validation runs first, so subscribers see the background already updated. The
            // delegate is copied to a local before the null check.
            var handlers = textChangedHandlers;
            if (handlers != null)
                handlers(this, e);
        }

        private void DateTextBox_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the event handled stops the right-click from opening a context menu.
            e.Handled = true;
            DateTextBox.ContextMenu = null;
            DateTextBox.Text = DateTime.Now.ToString(CalculatorApp.GetSettingOne());
            // Setting Text raises TextChanged, which re-validates and turns the box white. The
            // green must therefore be applied afterwards to remain visible.
            DateTextBox.Background = Brushes.LightGreen;
        }
    }
}
