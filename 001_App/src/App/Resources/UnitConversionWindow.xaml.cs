/*
 * Dialog that converts a value between two text boxes using a pair of numbers chosen in a combo.
 * The constructor fills the combo from parallel constant arrays, keeping each pair in the item's
 * Tag, selects the first entry and seeds both boxes from the passed value. The forward and back
 * buttons rescale one box into the other with the selected pair, and OK copies the right box's
 * text into result and sets DialogResult to true. The main window's ValidateInput does the parsing
 * for every check.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telves.Comms.Core;

namespace App.Resources
{
    public sealed partial class UnitConversionWindow : Window
    {
        public sealed class ResultData
        {
            public string Value;
        }

        /// <summary>
        /// Value stays null until the OK branch sets it.
        /// </summary>
        public ResultData result = new ResultData();
        private DetailPage detailPage;
        private Telves.Comms.Core.DataFabric.PARAM.TreeStructure treeStructure;
        private MainWindow mainWindow;
        public UnitConversionWindow(string value, DetailPage page, MainWindow window)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            detailPage = page;
            mainWindow = window;
            // The page's has field supplies the SystemData whose default unit sets the label text.
            treeStructure = detailPage.has;
            unitsLabel.Content = Constants.Ws + Telves.Comms.Core.ResourceString.GetJednotky(treeStructure.SystemData.TypHutnotaDefaultJednotka) + Constants.HusHH;
            // The loop runs to HustotaVzduchu's length, so TxtPrepocetHustoty and
            // PrepocetHustotyPlynu need at least as many entries or indexing throws.
            for (int i = 0; i < Constants.HustotaVzduchu.Length; i++)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = Telves.Comms.Core.ResourceString.GetString(Constants.TxtPrepocetHustoty[i]);
                // Tag element 0 is the HustotaVzduchu value and element 1 the PrepocetHustotyPlynu
                // value; every conversion reads this pair from the selected item.
                item.Tag = new double[] { Constants.HustotaVzduchu[i], Constants.PrepocetHustotyPlynu[i] };
                densityComboBox.Items.Add(item);
            }
            // Must precede the next statement, which casts SelectedItem and would fail if nothing
            // were selected.
            densityComboBox.SelectedIndex = 0;
            // Left box holds value × air density ÷ gas factor, as the back button converts. For
            // example, 2 with factors 1.5 and 0.5 gives 6. Right box holds value unchanged.
            leftTextBox.Text = string.Format(Constants.MscFH, float.Parse(value) * (((double[])((ComboBoxItem)densityComboBox.SelectedItem).Tag)[0]) / (((double[])((ComboBoxItem)densityComboBox.SelectedItem).Tag)[1]));
            // The right box gets the passed text as given; float.Parse above already throws if it
            // is not a number.
            rightTextBox.Text = string.Format(Constants.MscFH, value);
        }

        public void HandleCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void CloseCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void DensityComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender == densityComboBox)
            {
                // Even indexes, 0 included, hide the label and odd ones show it; index 3, for
                // example, shows it.
                if (densityComboBox.SelectedIndex % 2 == 0 || densityComboBox.SelectedIndex == 0)
                {
                    unitsLabel.Visibility = Visibility.Collapsed;
                }
                else
                {
                    unitsLabel.Visibility = Visibility.Visible;
                }
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // A right box that holds no number keeps the window open, as its caller reads that
            // text as a float.
            if (sender == okButton && !mainWindow.ValidateInput(rightTextBox, ConfigTables.ColumnType.Float).isSuccess)
            {
                result.Value = string.Format(Constants.MscFH, rightTextBox.Text);
                DialogResult = true;
            }
            if (sender == convertForwardButton)
            {
                if (rightTextBox.Text != string.Empty && leftTextBox.Text != string.Empty)
                {
                    if (!mainWindow.ValidateInput(leftTextBox, ConfigTables.ColumnType.Float).isSuccess)
                    {
                        // Forward multiplies left by element 1 and divides by element 0: left 16
                        // with 2 and 0.5 gives 4. ValidateInput runs again here to get the
                        // payload, cast to float.
                        rightTextBox.Text = string.Format(Constants.MscFH, (float)mainWindow.ValidateInput(leftTextBox, ConfigTables.ColumnType.Float).payload * ((double[])((ComboBoxItem)densityComboBox.SelectedItem).Tag)[1] / ((double[])((ComboBoxItem)densityComboBox.SelectedItem).Tag)[0]);
                    }
                }
            }
            if (sender == convertBackButton)
            {
                if (rightTextBox.Text != string.Empty && leftTextBox.Text != string.Empty)
                {
                    if (!mainWindow.ValidateInput(rightTextBox, ConfigTables.ColumnType.Float).isSuccess)
                    {
                        // Back divides right by element 1 and multiplies by element 0: right 4
                        // with 2 and 0.5 gives 16, undoing the forward step.
                        leftTextBox.Text = string.Format(Constants.MscFH, (float)mainWindow.ValidateInput(rightTextBox, ConfigTables.ColumnType.Float).payload / ((double[])((ComboBoxItem)densityComboBox.SelectedItem).Tag)[1] * ((double[])((ComboBoxItem)densityComboBox.SelectedItem).Tag)[0]);
                    }
                }
            }
        }

        private void ComboBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Any key but Escape opens the drop-down, so Escape leaves its open state unchanged.
            if (e.Key != Key.Escape)
            {
                ((ComboBox)sender).IsDropDownOpen = true;
            }
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only typing in the focused box changes OK. Text set by code or conversions leaves it
            // as it was; empty text disables it.
            if (((TextBox)sender).IsFocused)
            {
                // This check uses the Uint column type, unlike the Float checks in the button
                // handler.
                if (((TextBox)sender).Text != string.Empty && !mainWindow.ValidateInput((TextBox)sender, ConfigTables.ColumnType.Uint).isSuccess)
                {
                    okButton.IsEnabled = true;
                }
                else
                {
                    okButton.IsEnabled = false;
                }
            }
        }
    }
}
