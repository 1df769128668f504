/*
 * Converts a value with a chosen pair of coefficients and returns the edited value as text to the
 * caller. The constructor adds one combo item per entry of Constants.HustotaVzduchu, tags each
 * item with its {air, gas} pair, and fills both boxes from the value passed in. The two arrow
 * buttons recompute one box from the other using the selected pair. Typing in a focused box turns
 * OK on or off. Only a successful OK fills Result and sets DialogResult, so callers should read
 * Result.ResultText only after a true result.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telves.Comms.Core;
using DataFabric = Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    public sealed partial class DensityConversionWindow : Window
    {
        #region Atributy a vlastnosti
        private ParameterWindow reportWindow;
        /// <summary>
        /// Supplies the default unit that the constructor puts into the hint label.
        /// </summary>
        private DataFabric.PARAM.TreeStructure paramTree;
        private MainWindow mainWindow;
        /// <summary>
        /// Read by the caller after the window closes; ResultText stays null unless OK succeeded.
        /// </summary>
        public DialogResultData Result = new DialogResultData();
        #endregion Atributy a vlastnosti

        #region Konstruktory
        public DensityConversionWindow(string hodnota, ParameterWindow report, MainWindow okno)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            reportWindow = report;
            mainWindow = okno;
            paramTree = reportWindow.ParamTree;
            HintLabel.Content = StringLookup.ws(-787203213) + ResourceString.GetJednotky(paramTree.SystemData.TypHutnotaDefaultJednotka) + StringLookup.ws(-787202739);
            // The loop bound comes from HustotaVzduchu, so TxtPrepocetHustoty and
            // PrepocetHustotyPlynu must be at least as long. Each Tag is {air, gas} in that order,
            // which every conversion reads as [0] and [1].
            for (int i = 0; i < Constants.HustotaVzduchu.Length; i++)
            {
                ComboBoxItem polozka = new ComboBoxItem();
                polozka.Content = ResourceString.GetString(Constants.TxtPrepocetHustoty[i]);
                polozka.Tag = new double[] { Constants.HustotaVzduchu[i], Constants.PrepocetHustotyPlynu[i] };
                ConversionCombo.Items.Add(polozka);
            }
            ConversionCombo.SelectedIndex = 0;
            // Reads the preselected first item's pair so the starting values match the combo.
            // hodnota must parse as a float under the current culture, or float.Parse throws.
            double[] koeficienty = (double[])((ComboBoxItem)ConversionCombo.SelectedItem).Tag;
            // ValueBox starts as input / gas × air, e.g. 0.25 / 0.5 × 1.2 = 0.6. ResultBox keeps
            // the input unchanged.
            ValueBox.Text = string.Format(StringLookup.ws(-787214132), float.Parse(hodnota) / koeficienty[1] * koeficienty[0]);
            ResultBox.Text = string.Format(StringLookup.ws(-787214132), hodnota);
        }
        #endregion Konstruktory

        #region Metody
        public void OnHelpCommand(object k, ExecutedRoutedEventArgs q)
        { }

        public void OnCloseCommand(object k, ExecutedRoutedEventArgs q)
        {
            Close();
        }

        /// <summary>
        /// All three buttons share this handler, which dispatches on the sender. Each arrow needs
        /// both boxes non-empty and converts only when ius is false. OK needs a number in the
        /// result box, which the caller parses.
        /// </summary>
        private void Tlacitko_Click(object k, RoutedEventArgs q)
        {
            // This branch does not return, but the arrow checks below cannot match the OK sender.
            // Setting DialogResult closes a window opened with ShowDialog.
            if (k == OkButton && !mainWindow.ValidateTextBox(ResultBox, AppConstants.FieldRole.Real).IsInvalid)
            {
                Result.ResultText = string.Format(StringLookup.ws(-787214132), ResultBox.Text);
                DialogResult = true;
            }
            if (k == ApplyToFirstButton)
            {
                if (ResultBox.Text != string.Empty && ValueBox.Text != string.Empty)
                {
                    if (!mainWindow.ValidateTextBox(ValueBox, AppConstants.FieldRole.Decimal).IsInvalid)
                    {
                        double[] koeficienty = (double[])((ComboBoxItem)ConversionCombo.SelectedItem).Tag;
                        // This inverts the constructor's formula as value × gas ÷ air, e.g. 0.6 ×
                        // 0.5 ÷ 1.2 = 0.25. The validated value is narrowed to float first.
                        ResultBox.Text = string.Format(StringLookup.ws(-787214132), (float)mainWindow.ValidateTextBox(ValueBox, AppConstants.FieldRole.Decimal).Value * koeficienty[1] / koeficienty[0]);
                    }
                }
            }
            if (k == ApplyToSecondButton)
            {
                if (ResultBox.Text != string.Empty && ValueBox.Text != string.Empty)
                {
                    if (!mainWindow.ValidateTextBox(ResultBox, AppConstants.FieldRole.Decimal).IsInvalid)
                    {
                        double[] koeficienty = (double[])((ComboBoxItem)ConversionCombo.SelectedItem).Tag;
                        // Computes result ÷ gas × air, e.g. 0.25 ÷ 0.5 × 1.2 = 0.6, so pressing
                        // both arrows in turn returns the original value up to float precision.
                        ValueBox.Text = string.Format(StringLookup.ws(-787214132), (float)mainWindow.ValidateTextBox(ResultBox, AppConstants.FieldRole.Decimal).Value / koeficienty[1] * koeficienty[0]);
                    }
                }
            }
        }

        private void ConversionCombo_SelectionChanged(object k, SelectionChangedEventArgs q)
        {
            if (k == ConversionCombo)
            {
                // Even indices hide the hint and odd ones show it. With no selection the index is
                // -1, and -1 % 2 is -1 in C#, so the hint is shown.
                if (ConversionCombo.SelectedIndex % 2 == 0 || ConversionCombo.SelectedIndex == 0)
                {
                    HintLabel.Visibility = Visibility.Collapsed;
                }
                else
                {
                    HintLabel.Visibility = Visibility.Visible;
                }
            }
        }

        private void ConversionCombo_PreviewKeyDown(object k, KeyEventArgs q)
        {
            // Escape is the only key that does not open the drop-down.
            if (q.Key != Key.Escape)
            {
                ((ComboBox)k).IsDropDownOpen = true;
            }
        }

        private void Hodnota_TextChanged(object k, TextChangedEventArgs q)
        {
            TextBox pole = (TextBox)k;
            // Only edits in the focused box count, so text written by the constructor or the arrow
            // buttons leaves OK unchanged.
            if (pole.IsFocused)
            {
                // This uses the Number role, while OK rechecks ResultBox with the Real role, so an
                // enabled OK can still refuse the value.
                if (pole.Text != string.Empty && !mainWindow.ValidateTextBox(pole, AppConstants.FieldRole.Number).IsInvalid)
                {
                    OkButton.IsEnabled = true;
                }
                else
                {
                    OkButton.IsEnabled = false;
                }
            }
        }
        #endregion Metody

        #region Třídy
        public sealed class DialogResultData
        {
            public string ResultText;
        }
        #endregion Třídy
    }
}
