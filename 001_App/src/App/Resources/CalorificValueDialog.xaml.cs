/*
 * Dialog that converts a calorific value between a chosen unit, scaled by a chosen preset factor,
 * and the system's default unit, in either direction. The constructor puts the caller's value into
 * both text boxes, fills UnitCombo with unit names starting at FirstUnit, and fills PresetCombo
 * with the preset captions. Convert and Reverse compute one box from the other using the preset
 * factor and each unit's offset and digit from shared tables, which are indexed by combo
 * positions. OK copies the result text into Result and sets DialogResult. Editing a focused text
 * box re-checks whether OK is enabled.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.Constants;

namespace App.Resources
{
    // The calorific value converted from another unit and preset (the Configuration program's
    // dialog of the same name; this program holds none).
    public sealed partial class CalorificValueDialog : Window
    {
        /// <summary>
        /// Only unit enum values from FirstUnit up to, but not including, UnitLimit are offered.
        /// Combo position p stands for unit FirstUnit + p, and both conversions rely on that
        /// mapping.
        /// </summary>
        private const int FirstUnit = 144;
        private const int UnitLimit = 255;

        private DetailPage parameterEditor;
        private TreeStructure parametry;
        private MainWindow mainWindow;

        public sealed class ResultData
        {
            public string Value;
        };

        public ResultData Result = new ResultData();

        public CalorificValueDialog(string mainValue, DetailPage editor, MainWindow win)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            // Both boxes start with the caller's value, so either Convert or Reverse can be used
            // at once.
            ResultTextBox.Text = string.Format("{0}", mainValue);
            SourceTextBox.Text = string.Format("{0}", mainValue);

            parameterEditor = editor;
            mainWindow = win;

            parametry = parameterEditor.hcc;
            ParentValueLabel.Content = parameterEditor.hvl.Content;
            // The label shows the default unit, which Convert converts into and Reverse converts
            // out of.
            ResultUnitLabel.Content = "[" + ResourceString.GetJednotky(parametry.SystemData.TypSpalneTeploDefaultJednotka) + "]";

            // Names are added in enum order, and the loop stops at the first unit without a name.
            // This keeps combo positions contiguous with enum values, and the first unit is
            // selected when that gap is reached.
            UNIT j = (UNIT)FirstUnit;
            while ((int)j < UnitLimit)
            {
                ComboBoxItem itemJednotka = new ComboBoxItem();
                itemJednotka.Content = ResourceString.GetJednotky(j);
                if ((string)itemJednotka.Content != string.Empty)
                {
                    UnitCombo.Items.Add(itemJednotka);
                }
                else
                {
                    UnitCombo.SelectedIndex = 0;
                    break;
                };
                j += 1;
            }

            // Captions and factors come from parallel arrays, so PresetCombo.SelectedIndex indexes
            // PrepocetSpalnehoTepla directly in both conversions. Tag also keeps the factor on
            // each item.
            for (int powerIndex = 0; powerIndex < TxtPrepocetSpalnehoTepla.Length; powerIndex++)
            {
                ComboBoxItem itemPower = new ComboBoxItem();
                itemPower.Content = TxtPrepocetSpalnehoTepla[powerIndex];
                itemPower.Tag = PrepocetSpalnehoTepla[powerIndex];
                PresetCombo.Items.Add(itemPower);
            }
            // The first preset is preselected so the conversions have a factor to index.
            PresetCombo.SelectedIndex = 0;
        }

        /// <summary>
        /// Closes the window without setting Result.
        /// </summary>
        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the window when it was opened with ShowDialog. A result
            // box that holds no number keeps the window open, as its caller parses that text.
            if (sender == OkButton && !mainWindow.ValidateInput(ResultTextBox, ConfigTables.ColumnType.Double).isSuccess)
            {
                // Result holds the text exactly as typed, not a parsed number.
                Result.Value = string.Format("{0}", ResultTextBox.Text);
                DialogResult = true;
            }

            // The source is multiplied by the preset factor, then mapped out of the selected unit
            // and into the default unit. For example, source 10, factor 1, selected offset 0 and
            // digit 2 give 5. A default digit of 3 and offset 1 then give 16. Reverse undoes these
            // steps in the opposite order, so 16 gives back 10.
            if (sender == ConvertButton)
            {
                if (SourceTextBox.Text != string.Empty && !mainWindow.ValidateInput(SourceTextBox, ConfigTables.ColumnType.Double).isSuccess)
                {
                    // Nothing changes when the source box is empty or fails the same check that OK
                    // uses. The selected unit's offset and digit are found by shifting the combo
                    // position by FirstUnit.
                    ResultTextBox.Text = string.Format("{0}",
                        ((((double)mainWindow.ValidateInput(SourceTextBox, ConfigTables.ColumnType.Double).payload)
                            *
                        PrepocetSpalnehoTepla[PresetCombo.SelectedIndex]
                            -
                        OffsetJednotek[(UNIT)(UnitCombo.SelectedIndex + FirstUnit)])
                            /
                        DigitJednotek[(UNIT)(UnitCombo.SelectedIndex + FirstUnit)])
                            *
                        DigitJednotek[parametry.SystemData.TypSpalneTeploDefaultJednotka]
                            +
                        OffsetJednotek[parametry.SystemData.TypSpalneTeploDefaultJednotka]
                        );
                }
            }

            if (sender == ReverseButton)
            {
                if (ResultTextBox.Text != string.Empty && !mainWindow.ValidateInput(ResultTextBox, ConfigTables.ColumnType.Double).isSuccess)
                {
                    // The inverse formula removes the default unit's offset and digit first, then
                    // applies the selected unit, and finally divides by the preset factor.
                    SourceTextBox.Text = string.Format("{0}",
                        (
                         (
                            ((double)mainWindow.ValidateInput(ResultTextBox, ConfigTables.ColumnType.Double).payload)
                            -
                            OffsetJednotek[parametry.SystemData.TypSpalneTeploDefaultJednotka]
                         )
                            /
                        DigitJednotek[parametry.SystemData.TypSpalneTeploDefaultJednotka]
                            *
                        DigitJednotek[(UNIT)(UnitCombo.SelectedIndex + FirstUnit)]
                            +
                        OffsetJednotek[(UNIT)(UnitCombo.SelectedIndex + FirstUnit)]
                        )
                            /
                        PrepocetSpalnehoTepla[PresetCombo.SelectedIndex]
                        );
                }
            }
        }

        private void ComboBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Any key except Escape opens the drop-down list, so typing or arrow keys show the
            // choices.
            if (e.Key != Key.Escape)
            {
                ((ComboBox)sender).IsDropDownOpen = true;
            }
        }

        /// <summary>
        /// Only the focused box changes OK. Text set by a conversion button leaves it alone;
        /// clearing the box disables OK.
        /// </summary>
        private void TextBoxControler_OK(object sender, TextChangedEventArgs e)
        {
            if (((TextBox)sender).IsFocused)
            {
                // This is the same ValidateInput test that OK's handler uses, applied to whichever
                // box is being edited.
                if ((((TextBox)sender).Text != string.Empty) && mainWindow.ValidateInput((TextBox)sender, ConfigTables.ColumnType.Double).isSuccess != true)
                {
                    OkButton.IsEnabled = true;
                }
                else
                {
                    OkButton.IsEnabled = false;
                };
            }
        }
    }
}
