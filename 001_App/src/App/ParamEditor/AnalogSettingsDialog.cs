using System;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace App.ParamEditor
{
    // Exists in this program under no name (the calculator's AnalogDataDialog is the same dialog at
    // the same button): its plainest working form. The input's raw range and the range it is to
    // show are entered; OK turns them into the input's digit and offset (an offset below a third
    // of the digit is dropped) and stores the range and the chosen unit.
    public sealed class AnalogSettingsDialog : Window
    {
        private readonly ANALOGDATA analog;
        private readonly TextBox rawMinBox = new TextBox();
        private readonly TextBox rawMaxBox = new TextBox();
        private readonly TextBox minValueBox = new TextBox();
        private readonly TextBox maxValueBox = new TextBox();
        private readonly ComboBox unitCombo = new ComboBox();

        public AnalogSettingsDialog(MainWindow owner, ANALOGDATA data)
        {
            analog = data;
            rawMinBox.Text = data.MinMericiRozsah.ToString();
            rawMaxBox.Text = data.MaxMericiRozsah.ToString();
            minValueBox.Text = data.MinMericiRozsah.ToString();
            maxValueBox.Text = data.MaxMericiRozsah.ToString();
            for (UNIT unit = 0; (int)unit < 255; unit++)
            {
                if (ResourceString.GetJednotky(unit) == string.Empty)
                    continue;
                unitCombo.Items.Add(new ComboBoxItem { Content = ResourceString.GetJednotky(unit), Tag = unit });
                if (unit == data.TypJednotky)
                    unitCombo.SelectedIndex = unitCombo.Items.Count - 1;
            }
            Button okButton = new Button { Content = "OK", IsDefault = true };
            okButton.Click += OnOkClick;
            StackPanel panel = new StackPanel { Margin = new Thickness(10) };
            foreach (UIElement element in new UIElement[] { rawMinBox, rawMaxBox, minValueBox, maxValueBox, unitCombo, okButton })
                panel.Children.Add(element);
            Content = panel;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            // OK keeps the dialog open while any of the four range boxes holds no number.
            if (!double.TryParse(rawMinBox.Text, out _) || !double.TryParse(rawMaxBox.Text, out _) || !double.TryParse(minValueBox.Text, out _) || !double.TryParse(maxValueBox.Text, out _))
                return;
            double digit = ((VELICINADIGITFLOATDATA)analog).Digit;
            double min = (double.Parse(rawMinBox.Text) - analog.Offset) / digit;
            double max = (double.Parse(rawMaxBox.Text) - analog.Offset) / digit;
            ((VELICINADIGITFLOATDATA)analog).Digit = (float)((double.Parse(maxValueBox.Text) - double.Parse(minValueBox.Text)) / (max - min));
            analog.Offset = (float)(double.Parse(minValueBox.Text) - ((VELICINADIGITFLOATDATA)analog).Digit * min);
            analog.MinMericiRozsah = float.Parse(minValueBox.Text);
            analog.MaxMericiRozsah = float.Parse(maxValueBox.Text);
            if (Math.Abs(analog.Offset) < ((VELICINADIGITFLOATDATA)analog).Digit / 3.0)
                analog.Offset = 0;
            if (unitCombo.SelectedItem != null)
            {
                analog.TypJednotky = (UNIT)((ComboBoxItem)unitCombo.SelectedItem).Tag;
                ((VELICINAJEDNDESETINYDATA)analog).Jednotky = ResourceString.GetJednotky(analog.TypJednotky);
                ((VELICINAJEDNDESETINYDATA)analog).Desetiny = analog.MinPocetDesetiny(0);
            }
            DialogResult = true;
        }
    }
}
