/*
 * Edits the scale of the analog input object passed in, changing it in place only when OK is
 * pressed. A clone of that object keeps the baseline scaling, run through ToDefault when
 * HasDefaultScale holds. Its Digit and Offset turn the working values back into raw counts, and
 * its unit is the starting point for unit conversion. FillUnits fills the unit list and decides
 * which boxes can be edited. Selection changes rewrite the range boxes when HasFixedRange holds.
 * OnOkClick solves a new Digit and Offset so that the working raw span maps onto the entered
 * range.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;
using App;

namespace App
{
    public sealed partial class AnalogRangeDialog : Window
    {
        /// <summary>
        /// The caller's own object; OnOkClick writes the new scale, unit and decimals straight into
        /// it.
        /// </summary>
        ANALOGDATA analogData;
        /// <summary>
        /// The baseline clone; it is never written by OnOkClick, so every OK calculation starts
        /// from the same working scale.
        /// </summary>
        ANALOGDATA defaultData;
        internal MainWindow owner;
        public AnalogRangeDialog(MainWindow mainWindow, ANALOGDATA data)
        {
            InitializeComponent();

            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;            
            this.analogData = data;
            this.defaultData = (ANALOGDATA)data.Clone();

            owner = mainWindow;

            // The range boxes start from the live values and the working boxes from the clone, so
            // the two pairs can differ once ToDefault has been applied.
            this.rangeMinBox.Text = this.analogData.MinMericiRozsah.ToString();
            this.rangeMaxBox.Text = this.analogData.MaxMericiRozsah.ToString();          

            // For the inputs excluded by HasDefaultScale, the clone keeps the live scaling, so the
            // working range starts equal to the current range.
            if (HasDefaultScale(this.defaultData))
            {
                this.defaultData.ToDefault(defaultData.Vstup);
            }
            this.workingMinBox.Text = this.defaultData.MinMericiRozsah.ToString();
            this.workingMaxBox.Text = this.defaultData.MaxMericiRozsah.ToString();            
            this.unitsBox.Text = this.defaultData.Jednotky;
            this.unitsBox.Visibility = Visibility.Visible;
            if (this.defaultData.Typ == TYP.S1000_M_ANALOGU_VSTUP)
                this.unitsBox.Visibility = Visibility.Hidden;
                        
            FillUnits(this.analogData, unitsCombo);
            // The handler is attached only after FillUnits sets the initial selection, so opening
            // the dialog does not run a unit conversion over the loaded range.
            unitsCombo.SelectionChanged += OnUnitSelectionChanged;
        }

        /// <summary>
        /// ApplicationCommands.Close is handled here with no effect; the Cancel button closes
        /// through ApplicationCommands.Stop instead.
        /// </summary>
        public void OnNoOpExecuted(object sender, ExecutedRoutedEventArgs e)
        {

        }

        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }
                
        /// <summary>
        /// Any key but Escape opens the drop-down, which leaves Escape free to close it.
        /// </summary>
        private void OnUnitsComboPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Escape)
                ((System.Windows.Controls.ComboBox)sender).IsDropDownOpen = true;
        }
                
        /// <summary>
        /// Returns false only for the VSTUP_KURZ cases listed below; for example, an SRG input 0 or
        /// 1 gives false, while SRG input 2 falls through to true.
        /// </summary>
        private bool HasDefaultScale(ANALOGDATA data)
        {
            if (data.Typ == TYP.VSTUP_KURZ)
            {
                switch (data.Parent.Typ)
                {
                    case TYP.MRTK:
                    case TYP.MRTK_ARCH:
                        return false;
                    
                    case TYP.MFTK:
                    case TYP.MFTK_ULTRAZVUK:
                    case TYP.MFTK_VDO:
                        return false;

                    case TYP.S1300:
                    case TYP.S1500:
                         if (data.Vstup == 3)
                            return false;                   
                        break;

                    case TYP.SRG:
                        if (data.Vstup == 0)
                            return false;

                        if (data.Vstup == 1)
                            return false;

                        break;

                    case TYP.GAP:
                         if (data.Vstup == 3)
                            return false;
                        if (data.Vstup == 7)
                            return false;
                        break;
                }
            }

            return true;
        }
        /// <summary>
        /// The inputs HasDefaultScale keeps at their live scaling: their range is fixed, only its
        /// unit can change (the Configuration version's IsRangeLocked).
        /// </summary>
        private bool HasFixedRange(ANALOGDATA data)
        {
            return !HasDefaultScale(data);
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            // Maps working values back to raw counts through the clone's scale: with Digit 0.01
            // and Offset 0, a working range of 0..100 gives raw 0..10000.
            double rawMin = (double.Parse(this.workingMinBox.Text) - this.defaultData.Offset) / this.defaultData.Digit;
            double rawMax = (double.Parse(this.workingMaxBox.Text) - this.defaultData.Offset) / this.defaultData.Digit;
            if (rawMax == rawMin)
                return;

            // Continuing the example, a range of -50..150 gives Digit 200/10000 = 0.02, and then
            // Offset = -50 - 0.02*0 = -50.
            analogData.Digit = (float)((double.Parse(this.rangeMaxBox.Text) - double.Parse(this.rangeMinBox.Text)) / (rawMax - rawMin));
            analogData.Offset = (float)(double.Parse(this.rangeMinBox.Text) - ((double)analogData.Digit * rawMin));
            analogData.MinMericiRozsah = float.Parse(this.rangeMinBox.Text);
            analogData.MaxMericiRozsah = float.Parse(this.rangeMaxBox.Text);

            // Offsets smaller than a third of one raw step are snapped to zero, so with Digit 0.3
            // an Offset of 0.05 becomes 0 but -50 is kept.
            if (Math.Abs(analogData.Offset) < 0.0000000001)
                analogData.Offset = 0;            
            if (Math.Abs(analogData.Offset) < analogData.Digit / 3.0)
                analogData.Offset = 0;

            // When nothing is selected, the unit falls back to CISLO.
            UNIT unit = UNIT.CISLO;
            if (this.unitsCombo.SelectedItem != null && ((System.Windows.Controls.ComboBoxItem)this.unitsCombo.SelectedItem).Content != null)
                unit = ResourceString.GetIdJednotky(((System.Windows.Controls.ComboBoxItem)this.unitsCombo.SelectedItem).Content.ToString());
            analogData.TypJednotky = unit;
            analogData.Jednotky = ResourceString.GetJednotky(unit);
            // The number of decimals is worked out from the new scale, so it is set last.
            analogData.Desetiny = analogData.MinPocetDesetiny();
                        
            this.DialogResult = true;
        }

        private void FillUnits(ANALOGDATA data, System.Windows.Controls.ComboBox combo)
        {
            int selectedIndex = -1;

            combo.Items.Clear();
            if (HasFixedRange(data))
            {
                this.workingMinBox.IsEnabled = false;
                this.workingMaxBox.IsEnabled = false;
                this.rangeMinBox.IsEnabled = false;
                this.rangeMaxBox.IsEnabled = false;

                // With fixed ranges only the block of named units around the current one is
                // offered: the list starts at the first unit of that block and stops at the next
                // unnamed unit or after PERCENT.
                UNIT unit = FindNearestNamedUnit(data.TypJednotky);

                while ((int)unit < (int)UNIT.ENUM_UNIT)
                {
                    if (ResourceString.GetJednotky(unit) != string.Empty)
                    {
                        System.Windows.Controls.ComboBoxItem item = new System.Windows.Controls.ComboBoxItem();
                        item.Content = ResourceString.GetJednotky(unit);
                        item.Tag = unit;
                        combo.Items.Add(item);

                        if (ResourceString.GetJednotky(unit) == ResourceString.GetJednotky(data.TypJednotky))
                            selectedIndex = combo.Items.Count - 1;

                        if (unit == UNIT.PERCENT)
                            break;
                    }
                    else
                    {
                        // Unnamed units before the first listed item are skipped; once items
                        // exist, an unnamed unit ends the block.
                        if (combo.Items.Count > 0)
                            break;
                    }
                    unit++;
                }
            }
            else
            {
                // S2000_KE parents lock the working range and leave only the measured range
                // editable.
                this.workingMinBox.IsEnabled = data.Parent.Typ != TYP.S2000_KE;
                this.workingMaxBox.IsEnabled = data.Parent.Typ != TYP.S2000_KE;
                this.rangeMinBox.IsEnabled = true;
                this.rangeMaxBox.IsEnabled = true;

                for (UNIT unit = UNIT.CISLO; unit < UNIT.ENUM_UNIT; unit++)
                {
                    if (ResourceString.GetJednotky(unit) != string.Empty)
                    {
                        System.Windows.Controls.ComboBoxItem item = new System.Windows.Controls.ComboBoxItem();
                        item.Content = ResourceString.GetJednotky(unit);
                        item.Tag = unit;
                        combo.Items.Add(item);

                        // The selection is matched by display name rather than by enum value, so
                        // the last unit sharing the current unit's name is the one selected.
                        if (ResourceString.GetJednotky(unit) == ResourceString.GetJednotky(data.TypJednotky))
                            selectedIndex = combo.Items.Count - 1;
                    }
                }
            }

            // BALYK and ROLA are hidden, not removed, so their indices and tags stay in the list.
            if (!data.OwnerTreeStructure.ConstParam.UmiUpravyUS_JednoTlacitko && data.Parent.Typ == TYP.S1000_M)
            {
                for (int i = 0; i < unitsCombo.Items.Count; i++)
                {
                    if ((UNIT)((ComboBoxItem)unitsCombo.Items[i]).Tag == UNIT.BALYK || (UNIT)((ComboBoxItem)unitsCombo.Items[i]).Tag == UNIT.ROLA)
                        ((ComboBoxItem)unitsCombo.Items[i]).Visibility = Visibility.Hidden;
                }
            }

            // If no name matched, selectedIndex is still -1 and the combo shows no selection.
            unitsCombo.SelectedIndex = selectedIndex;
        }
                
        private void OnUnitSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UNIT newUnit = ResourceString.GetIdJednotky(((System.Windows.Controls.ComboBoxItem)e.AddedItems[0]).Content.ToString());
            UNIT oldUnit = this.defaultData.TypJednotky;

            if (HasFixedRange(this.defaultData))
            {
                if (oldUnit != newUnit)
                {
                    // Converts each working value v to (v - OffsetJednotek[old]) *
                    // DigitJednotek[new] / DigitJednotek[old] + OffsetJednotek[new]; with digits 1
                    // and 10 and zero offsets, 0..5 becomes 0..50.
                    this.rangeMinBox.Text = (((double.Parse(workingMinBox.Text) - Constants.OffsetJednotek[oldUnit]) * Constants.DigitJednotek[newUnit] / Constants.DigitJednotek[oldUnit]) + Constants.OffsetJednotek[newUnit]).ToString();
                    this.rangeMaxBox.Text = (((double.Parse(workingMaxBox.Text) - Constants.OffsetJednotek[oldUnit]) * Constants.DigitJednotek[newUnit] / Constants.DigitJednotek[oldUnit]) + Constants.OffsetJednotek[newUnit]).ToString();
                }
                else
                {
                    // Going back to the original unit copies the working values as parsed numbers,
                    // which gives the same text format as the converted branch.
                    this.rangeMinBox.Text = double.Parse(workingMinBox.Text).ToString();
                    this.rangeMaxBox.Text = double.Parse(workingMaxBox.Text).ToString();
                }
            }
        }

        /// <summary>
        /// Steps down while the previous unit has a name and returns the lowest unit of that
        /// unbroken run.
        /// </summary>
        internal UNIT FindNearestNamedUnit(UNIT unit)
        {
            while (ResourceString.GetJednotky(unit - 1) != string.Empty)
                unit--;

            return unit;
        }
        private void OnRangeTextChanged(object sender, TextChangedEventArgs e)
        {
            // Only a focused box's edit changes the OK button, so text set by code leaves it
            // as it is; OK is enabled only while all four range boxes hold a number.
            if (((System.Windows.Controls.TextBox)(sender)).IsFocused)
            {
                if (((System.Windows.Controls.TextBox)(sender)).Text != string.Empty && !owner.ValidateTextBox((System.Windows.Controls.TextBox)(sender), DisplayMode.FieldIndex.Number).HasError &&
                    double.TryParse(this.workingMinBox.Text, out _) && double.TryParse(this.workingMaxBox.Text, out _) &&
                    double.TryParse(this.rangeMinBox.Text, out _) && double.TryParse(this.rangeMaxBox.Text, out _))
                    okButton.IsEnabled = true;
                else
                    okButton.IsEnabled = false;
            }
        }
    }
}
