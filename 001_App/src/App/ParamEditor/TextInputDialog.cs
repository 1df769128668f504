using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core;
using static Telves.Comms.Core.Constants;
using static Telves.Comms.Core.Enums;

namespace App.ParamEditor
{
    // Exists in this program under no name (the calculator's CalorificValueDialog is the same
    // dialog at the same button): its plainest working form. The editor's calorific value starts in
    // both boxes; Convert turns the source, given in the chosen unit and gas preset, into the
    // system's default calorific unit, and OK hands the result back as LastInput (a result that is
    // no number keeps the dialog open, as the editor parses it).
    public sealed class TextInputDialog : Window
    {
        public sealed class InputResult
        {
            public string LastInput;
        }

        public InputResult Result = new InputResult();

        // The units are listed from this one up to the first without a name.
        private const UNIT FirstUnit = (UNIT)144;

        private readonly ParameterWindow editor;
        private readonly MainWindow mainWindow;
        private readonly TextBox sourceBox = new TextBox();
        private readonly TextBox resultBox = new TextBox();
        private readonly ComboBox unitCombo = new ComboBox();
        private readonly ComboBox presetCombo = new ComboBox();

        public TextInputDialog(string value, ParameterWindow editor, MainWindow owner)
        {
            this.editor = editor;
            mainWindow = owner;
            sourceBox.Text = value;
            resultBox.Text = value;
            editor.FillUnitComboWithSelection(unitCombo, FirstUnit, editor.ParamTree.SystemData.TypSpalneTeploDefaultJednotka);
            for (int i = 0; i < TxtPrepocetSpalnehoTepla.Length; i++)
                presetCombo.Items.Add(new ComboBoxItem { Content = ResourceString.GetString(TxtPrepocetSpalnehoTepla[i]) });
            presetCombo.SelectedIndex = 0;
            Button convertButton = new Button { Content = "=" };
            convertButton.Click += OnConvertClick;
            Button okButton = new Button { Content = "OK", IsDefault = true };
            okButton.Click += (sender, e) => { if (mainWindow.ValidateTextBox(resultBox, AppConstants.FieldRole.CV).IsInvalid) return; Result.LastInput = resultBox.Text; DialogResult = true; };
            StackPanel panel = new StackPanel { Margin = new Thickness(10) };
            foreach (UIElement element in new UIElement[] { sourceBox, unitCombo, presetCombo, convertButton, resultBox, okButton })
                panel.Children.Add(element);
            Content = panel;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }

        private void OnConvertClick(object sender, RoutedEventArgs e)
        {
            var source = mainWindow.ValidateTextBox(sourceBox, AppConstants.FieldRole.Double);
            if (source.IsInvalid || unitCombo.SelectedItem == null)
                return;
            UNIT unit = (UNIT)((ComboBoxItem)unitCombo.SelectedItem).Tag;
            UNIT target = editor.ParamTree.SystemData.TypSpalneTeploDefaultJednotka;
            resultBox.Text = string.Format("{0}", (((double)source.Value * PrepocetSpalnehoTepla[presetCombo.SelectedIndex] - OffsetJednotek[unit]) / DigitJednotek[unit]) * DigitJednotek[target] + OffsetJednotek[target]);
        }
    }
}
