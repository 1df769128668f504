using System;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace App.ParamEditor
{
    // Exists in this program under no name (the calculator's CounterUnitDialog is the same dialog
    // at the same button): its plainest working form. The meter's base digit is the chosen range
    // times the source unit's digit over the target unit's; once all three are chosen the digit,
    // unit and derived quantities of the selected meter are written, and OK is enabled.
    public sealed class MeterDataDialog : Window
    {
        private readonly ParameterWindow editor;
        private readonly ComboBox sourceUnitBox = new ComboBox();
        private readonly ComboBox targetUnitBox = new ComboBox();
        private readonly ComboBox rangeBox = new ComboBox();
        private readonly Label resultLabel = new Label();
        private readonly Button okButton = new Button { Content = "OK", IsDefault = true, IsEnabled = false };

        public MeterDataDialog(ParameterWindow editor)
        {
            this.editor = editor;
            CITACDATA meter = (CITACDATA)editor.SelectedObject;
            editor.FillUnitComboWithSelection(sourceUnitBox, UNIT.MILIKRYT_KG, UNIT.BEZ_JEDNOTKY);
            editor.FillUnitComboWithSelection(targetUnitBox, UNIT.MILIKRYT_KG, meter.TypJednotky);
            editor.FillComboBox(rangeBox);
            sourceUnitBox.SelectionChanged += OnSelectionChanged;
            targetUnitBox.SelectionChanged += OnSelectionChanged;
            rangeBox.SelectionChanged += OnSelectionChanged;
            okButton.Click += (sender, e) => DialogResult = true;
            StackPanel panel = new StackPanel { Margin = new Thickness(10) };
            foreach (UIElement element in new UIElement[] { sourceUnitBox, targetUnitBox, rangeBox, resultLabel, okButton })
                panel.Children.Add(element);
            Content = panel;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sourceUnitBox.SelectedItem == null || targetUnitBox.SelectedItem == null || rangeBox.SelectedItem == null)
                return;
            okButton.IsEnabled = true;
            CITACDATA meter = (CITACDATA)editor.SelectedObject;
            UNIT source = (UNIT)((ComboBoxItem)sourceUnitBox.SelectedItem).Tag;
            UNIT target = (UNIT)((ComboBoxItem)targetUnitBox.SelectedItem).Tag;
            double digit = Convert.ToDouble(((ComboBoxItem)rangeBox.SelectedItem).Content) * Constants.DigitJednotek[source] / Constants.DigitJednotek[target];
            resultLabel.Content = digit.ToString();
            ((CITACDIGITYDATA)meter).DigitZakladni = digit;
            meter.TypJednotky = target;
            ((VELICINAJEDNDESETINYDATA)meter).Jednotky = ((ComboBoxItem)targetUnitBox.SelectedItem).Content.ToString();
            VypoctiCitacDigit(meter);
            VypoctiPrutokZakladniZobrazovaciDigit(meter);
            editor.ParamTree.PrepisDoOdvozeneVeliciny(meter, true);
        }
    }
}
