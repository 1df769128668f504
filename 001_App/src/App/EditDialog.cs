using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;

namespace App
{
    // Exists nowhere in this program under any name: its plainest working form, read off its only
    // caller (the counter page's edit button reloads the counter after OK; the calculator's twin
    // opens its counter unit dialog there). The counter's value in the source unit times the
    // picked range becomes its base digit in the target unit, which it then counts in.
    public sealed class EditDialog : Window
    {
        private readonly ParameterWindow editor;

        private readonly ComboBox sourceUnitBox = new ComboBox();

        private readonly ComboBox targetUnitBox = new ComboBox();

        private readonly ComboBox rangeBox = new ComboBox();

        public EditDialog(ParameterWindow editor)
        {
            this.editor = editor;
            PARAM.CITACDATA counter = (PARAM.CITACDATA)editor.currentObject;
            editor.FillUnitComboBoxFrom(sourceUnitBox, Enums.UNIT.MILIKRYT_KG, Enums.UNIT.BEZ_JEDNOTKY);
            editor.FillUnitComboBoxFrom(targetUnitBox, Enums.UNIT.MILIKRYT_KG, counter.TypJednotky);
            editor.FillDigitsComboBox(rangeBox);
            rangeBox.SelectedIndex = 3;
            Button okButton = new Button { Content = "OK", IsDefault = true };
            okButton.Click += OnOkClick;
            StackPanel panel = new StackPanel();
            panel.Children.Add(sourceUnitBox);
            panel.Children.Add(rangeBox);
            panel.Children.Add(targetUnitBox);
            panel.Children.Add(okButton);
            Content = panel;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            if (sourceUnitBox.SelectedItem == null || targetUnitBox.SelectedItem == null)
                return;
            Enums.UNIT source = (Enums.UNIT)((ComboBoxItem)sourceUnitBox.SelectedItem).Tag;
            Enums.UNIT target = (Enums.UNIT)((ComboBoxItem)targetUnitBox.SelectedItem).Tag;
            PARAM.CITACDATA counter = (PARAM.CITACDATA)editor.currentObject;
            ((PARAM.CITACDIGITYDATA)counter).DigitZakladni = DisplayMode.DecimalValues[rangeBox.SelectedIndex] * Constants.DigitJednotek[source] / Constants.DigitJednotek[target];
            counter.TypJednotky = target;
            ((PARAM.VELICINAJEDNDESETINYDATA)counter).Jednotky = ((ComboBoxItem)targetUnitBox.SelectedItem).Content.ToString();
            PARAM.VypoctiCitacDigit(counter);
            PARAM.VypoctiPrutokZakladniZobrazovaciDigit(counter);
            editor.ParamTree.PrepisDoOdvozeneVeliciny(counter, true);
            DialogResult = true;
        }
    }
}
