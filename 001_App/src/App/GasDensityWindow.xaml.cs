/*
 * Converts a gas density between the entered value and a converted value, using a factor pair
 * picked in a combo box, and returns the entered value as a string. The constructor fills the
 * combo box, shows the converted value, and puts the given density in the input box. Two buttons
 * then recompute one box from the other with the selected pair, and OK hands the input box text
 * back through Output. Both text boxes share one handler that enables or disables OK through
 * MainWindow.ValidateTextBox.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App {
    /// <summary>Interakční logika GasDensityWindow.xaml</summary>
    public sealed partial class GasDensityWindow : Window {
   
        public sealed class DensityResult {
            public string Value;
        }
        /// <summary>
        /// Read by the caller after the dialog returns true; Value stays null if the dialog closes
        /// any other way.
        /// </summary>
        public  DensityResult Output = new DensityResult();

        private ParameterWindow parameterWindow;
        private Telves.Comms.Core.DataFabric.PARAM.TreeStructure paramTree;
        private MainWindow mainWindow;

        public GasDensityWindow(String density, ParameterWindow paramWindow, MainWindow main) {
            InitializeComponent();

            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            parameterWindow = paramWindow;
            mainWindow = main;

            paramTree = parameterWindow.ParamTree;

            // The hint shows the unit of the tree's default density type, placed between two table
            // strings.
            hintLabel.Content = StringTable.Get(-434670410) + Telves.Comms.Core.ResourceString.GetJednotky(paramTree.SystemData.TypHutnotaDefaultJednotka) + StringTable.Get(-434670774);

            // Each item's Tag holds two doubles taken at the same index: [0] from HustotaVzduchu
            // and [1] from PrepocetHustotyPlynu. The other two arrays must be at least as long as
            // HustotaVzduchu.
            for(int i = 0; i < Telves.Comms.Core.Constants.HustotaVzduchu.Length; i++) {
                conversionComboBox.Items.Add(new ComboBoxItem() { Content = Telves.Comms.Core.ResourceString.GetString(Telves.Comms.Core.Constants.TxtPrepocetHustoty[i]), Tag = new double[] { Telves.Comms.Core.Constants.HustotaVzduchu[i], Telves.Comms.Core.Constants.PrepocetHustotyPlynu[i] } } );
            }

            // Selecting the first item raises the selection handler, which hides the hint. It also
            // gives the SelectedItem casts below an item to read.
            conversionComboBox.SelectedIndex = 0;

            // Single.Parse throws when density is not a number. The first result is density
            // multiplied by Tag[0] and divided by Tag[1] of the first item, as the to-result
            // button converts.
            resultTextBox.Text = String.Format(StringTable.Get(-434680670), Single.Parse(density) * ((double[])((ComboBoxItem)conversionComboBox.SelectedItem).Tag)[0] / ((double[])((ComboBoxItem)conversionComboBox.SelectedItem).Tag)[1]);
            inputTextBox.Text = String.Format(StringTable.Get(-434680670), density);
        }

        public void OnBlankExecuted(object sender, ExecutedRoutedEventArgs e) {
        }

        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e) {
            Close();
        }

        private void Button_Click(object sender, RoutedEventArgs e) {
            if (sender == okButton && !mainWindow.ValidateTextBox(inputTextBox, DisplayMode.FieldIndex.T_Float).HasError) {

                // Returns the input box text, not the result box, formatted with the same table
                // string; an input box that holds no number keeps the window open, as an edit of
                // the result box alone enables OK and the density edit parses the input.
                Output.Value = String.Format(StringTable.Get(-434680670), inputTextBox.Text);
                DialogResult = true;
            }

            if (sender == toInputButton) {
                if (inputTextBox.Text != String.Empty && resultTextBox.Text != String.Empty) {
                    // Converts result to input as result × Tag[1] ÷ Tag[0]; with Tag {1.2, 0.5}, a
                    // result of 4.8 gives 4.8 × 0.5 ÷ 1.2 = 2.
                    if (!mainWindow.ValidateTextBox(resultTextBox, DisplayMode.FieldIndex.T_Float).HasError)
                    {
                        inputTextBox.Text = String.Format(StringTable.Get(-434680670), (float)mainWindow.ValidateTextBox(resultTextBox, DisplayMode.FieldIndex.T_Float).Value * ((double[])((ComboBoxItem)conversionComboBox.SelectedItem).Tag)[1] / ((double[])((ComboBoxItem)conversionComboBox.SelectedItem).Tag)[0]);
                    }
                }
            }

            if (sender == toResultButton) {
                if (inputTextBox.Text != String.Empty && resultTextBox.Text != String.Empty) {
                    // Converts input to result as input ÷ Tag[1] × Tag[0], so 2 ÷ 0.5 × 1.2 = 4.8.
                    // Both buttons need both boxes non-empty and do nothing on text that fails
                    // validation.
                    if (!mainWindow.ValidateTextBox(inputTextBox, DisplayMode.FieldIndex.T_Float).HasError)
                        resultTextBox.Text = String.Format(StringTable.Get(-434680670), (float)mainWindow.ValidateTextBox(inputTextBox, DisplayMode.FieldIndex.T_Float).Value / ((double[])((ComboBoxItem)conversionComboBox.SelectedItem).Tag)[1] * ((double[])((ComboBoxItem)conversionComboBox.SelectedItem).Tag)[0]);
                }
            }
        }

        private void ConversionComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if (sender == conversionComboBox) {
                // Even indices, including 0, hide the hint and odd indices show it.
                if (conversionComboBox.SelectedIndex % 2 == 0 || conversionComboBox.SelectedIndex == 0) {
                    hintLabel.Visibility = Visibility.Hidden;
                } else {
                    hintLabel.Visibility = Visibility.Visible;
                }
            }
        }

        private void ConversionComboBox_PreviewKeyDown(object sender, KeyEventArgs e) {
            // Any key other than Escape opens the list; Escape leaves the drop-down state alone.
            if(e.Key != Key.Escape) {
                ((ComboBox)sender).IsDropDownOpen = true;
            }
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e) {
            // Only edits in the focused box change OK, so text written into the unfocused box by
            // the buttons or the constructor leaves OK as it is. Clearing a box disables OK.
            if (((TextBox)sender).IsFocused) {
                if (((TextBox)sender).Text != string.Empty && !mainWindow.ValidateTextBox((TextBox)sender, DisplayMode.FieldIndex.T_Float).HasError)
                {
                    okButton.IsEnabled = true;
                } else {
                    okButton.IsEnabled = false;
                }
            }
        }
    }
}
