namespace App.Configuration
{
    using Telves.Comms.Core.DataFabric;
    using Telves.Comms.Core;
    using static Telves.Comms.Core.Enums;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public sealed partial class AnalogDataDialog : Window
    {
        private PARAM.ANALOGDATA vypAnalogRootData;
        private PARAM.ANALOGDATA tmpAnalog;

        internal MainWindow Validator;

        public AnalogDataDialog(MainWindow owner, PARAM.ANALOGDATA data)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.vypAnalogRootData = data;
            this.tmpAnalog = (PARAM.ANALOGDATA)data.Clone();
            this.Validator = owner;

            this.MinValueBox.Text = vypAnalogRootData.MinMericiRozsah.ToString();
            this.MaxValueBox.Text = vypAnalogRootData.MaxMericiRozsah.ToString();

            var skokNahoru = CorrectLevel(this.tmpAnalog);
            if (skokNahoru)
            {
                this.tmpAnalog.ToDefault(this.tmpAnalog.Vstup);

            }

            this.RawMinBox.Text = tmpAnalog.MinMericiRozsah.ToString();
            this.RawMaxBox.Text = tmpAnalog.MaxMericiRozsah.ToString();

            this.UnitsBox.Text = this.tmpAnalog.Jednotky;

            this.UnitsBox.Visibility = Visibility.Visible;
           
            if( this.tmpAnalog.Typ == TYP.E4AI)
            {
                this.UnitsBox.Visibility = Visibility.Collapsed;
            }

            FillUnits(vypAnalogRootData, this.UnitComboBox);
            this.UnitComboBox.SelectionChanged += (dd, se) =>
             {
                 var newSelection = ResourceString.GetIdJednotky(((ComboBoxItem)se.AddedItems[0]).Content.ToString());

                 var oldSelection = this.tmpAnalog.TypJednotky;
                 if (IsRangeLocked(this.tmpAnalog))
                 {
                     if (oldSelection != newSelection)
                     {
                         this.MinValueBox.Text = (((double.Parse(this.RawMinBox.Text) - Constants.OffsetJednotek[oldSelection]) * Constants.DigitJednotek[newSelection]) / Constants.DigitJednotek[oldSelection]) + Constants.OffsetJednotek[newSelection] + "";
                         this.MaxValueBox.Text = (((double.Parse(this.RawMaxBox.Text) - Constants.OffsetJednotek[oldSelection]) * Constants.DigitJednotek[newSelection]) / Constants.DigitJednotek[oldSelection]) + Constants.OffsetJednotek[newSelection] + "";
                     }
                     else
                     {
                         this.MinValueBox.Text = double.Parse(this.RawMinBox.Text)  + "";
                         this.MaxValueBox.Text = double.Parse(this.RawMaxBox.Text)  + "";

                     }
                 }
             };
        }
    
        public void OnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {

        }

        /// <summary>
        /// The inputs CorrectLevel keeps at their live scaling (the device's own transducers): their
        /// range is fixed, only its unit can change.
        /// </summary>
        private bool IsRangeLocked(PARAM.ANALOGDATA analogFileData)
        {
            return !CorrectLevel(analogFileData);
        }

        private bool CorrectLevel(PARAM.ANALOGDATA analogFileData)
        {
            if (analogFileData.Typ == TYP.DATAANALOG)
            {
                switch (analogFileData.Parent.Typ)
                {
                    case TYP.SECTIONGENERAL:
                    case TYP.SECTIONGENERALPLUS:
                    case TYP.SECTIONSEMIOPER:
                    case TYP.SECTIONSEMIOPERREJ:
                        return false;
                    case TYP.SECTIONOPER:
                        if (((PARAM.VELICINADATA)analogFileData).Vstup == 0) 
                        {
                            return false;
                        }
                        if (((PARAM.VELICINADATA)analogFileData).Vstup == 1) 
                        {
                            return false;
                        }
                        break;

                    case TYP.VSTUPNIVYSTUPANALOG:
                        if (((PARAM.VELICINADATA)analogFileData).Vstup == 3) 
                        {
                            return false;
                        }
                        if (((PARAM.VELICINADATA)analogFileData).Vstup == 7) 
                        {
                            return false;
                        }
                        break;
                    case TYP.IOCARD:
                    case TYP.IOCARDEXT:
                    case TYP.IOCARDANALOG:
                        if (((PARAM.VELICINADATA)analogFileData).Vstup == 3) 
                        {
                            return false;
                        }
                        break;

                }
            }
            return true;
        }

        private void Analog_Save_Click(object sender, EventArgs e)
        {
            double min = (double.Parse(this.RawMinBox.Text) - this.tmpAnalog.Offset) / ((double)((PARAM.VELICINADIGITFLOATDATA)this.tmpAnalog).Digit);
            double max = (double.Parse(this.RawMaxBox.Text) - this.tmpAnalog.Offset) / ((double)((PARAM.VELICINADIGITFLOATDATA)this.tmpAnalog).Digit);
            ((PARAM.VELICINADIGITFLOATDATA)this.vypAnalogRootData).Digit = (float)((double.Parse(this.MaxValueBox.Text) - double.Parse(this.MinValueBox.Text)) / (max - min));
            this.vypAnalogRootData.Offset = (float)(double.Parse(this.MinValueBox.Text) - ((PARAM.VELICINADIGITFLOATDATA)this.vypAnalogRootData).Digit * min);
            this.vypAnalogRootData.MinMericiRozsah = float.Parse(this.MinValueBox.Text);
            this.vypAnalogRootData.MaxMericiRozsah = float.Parse(this.MaxValueBox.Text);
            if (Math.Abs(this.vypAnalogRootData.Offset) < 0.0000000001)
            {
                this.vypAnalogRootData.Offset = 0;
            }
            if (Math.Abs(this.vypAnalogRootData.Offset) < (((PARAM.VELICINADIGITFLOATDATA)this.vypAnalogRootData).Digit / 3.0))
            {
                this.vypAnalogRootData.Offset = 0;
            }
            UNIT newUnit = default(UNIT);

            if (this.UnitComboBox.SelectedItem != null 
                && ((ComboBoxItem)this.UnitComboBox.SelectedItem).Content != null)
            {
                newUnit = ResourceString.GetIdJednotky(((ComboBoxItem)this.UnitComboBox.SelectedItem).Content.ToString());
            }
            this.vypAnalogRootData.TypJednotky = newUnit;
            ((PARAM.VELICINAJEDNDESETINYDATA)this.vypAnalogRootData).Jednotky = ResourceString.GetJednotky(newUnit);
            ((PARAM.VELICINAJEDNDESETINYDATA)this.vypAnalogRootData).Desetiny = this.vypAnalogRootData.MinPocetDesetiny(0);

            this.DialogResult = true;
        }

        private void FillUnits(PARAM.ANALOGDATA analogFileData, ComboBox comboBox)
        {
            int indexSelectedCoBox = -1;

            comboBox.Items.Clear();

            if (IsRangeLocked(analogFileData))
            {
                this.RawMinBox.IsEnabled = false;
                this.RawMaxBox.IsEnabled = false;
                this.MinValueBox.IsEnabled = false;
                this.MaxValueBox.IsEnabled = false;

                for (var jedn = FindFirstUnit(analogFileData.TypJednotky); jedn < UNIT.LAST; jedn++)
                {
                    if (ResourceString.GetJednotky(jedn) != string.Empty)
                    {
                        var cbItem = new ComboBoxItem();
                        cbItem.Content = ResourceString.GetJednotky(jedn);
                        cbItem.Tag = jedn;
                        this.UnitComboBox.Items.Add(cbItem);

                        if (ResourceString.GetJednotky(jedn) == ResourceString.GetJednotky(analogFileData.TypJednotky))
                        {
                            indexSelectedCoBox = comboBox.Items.Count - 1;
                        }
                        if (jedn == UNIT.PcHUMIDITY)
                        {
                            break;
                        }
                    }
                    else if (comboBox.Items.Count > 0)
                    {
                        break;
                    }
                }
            }
            else
            {
                this.RawMinBox.IsEnabled = analogFileData.Parent.Typ != TYP.BINPROPOJ;
                this.RawMaxBox.IsEnabled = analogFileData.Parent.Typ != TYP.BINPROPOJ;
                this.MinValueBox.IsEnabled = true;
                this.MaxValueBox.IsEnabled = true;

                for (var jedn = default(UNIT); jedn < UNIT.LAST; jedn++)
                {

                    if (ResourceString.GetJednotky(jedn) != string.Empty)
                    {
                        var cbItem = new ComboBoxItem();
                        cbItem.Content = ResourceString.GetJednotky(jedn);
                        cbItem.Tag = jedn;
                        this.UnitComboBox.Items.Add(cbItem);

                        if (ResourceString.GetJednotky(jedn) == ResourceString.GetJednotky(analogFileData.TypJednotky))
                        {
                            indexSelectedCoBox = this.UnitComboBox.Items.Count - 1;
                        }
                    }
                }
            }

            if (!analogFileData.OwnerTreeStructure.ConstParam.UmiUpravyUS_JednoTlacitko)
                if (analogFileData.Parent.Typ == TYP.SECTIONGENERAL)
                    for (int i = 0; i < this.UnitComboBox.Items.Count; i++)
                    {
                        if ((UNIT)((ComboBoxItem)this.UnitComboBox.Items[i]).Tag == (UNIT.Celsius) ||
                            (UNIT)((ComboBoxItem)this.UnitComboBox.Items[i]).Tag == (UNIT.Fahrenheit))
                        {
                            ((ComboBoxItem)this.UnitComboBox.Items[i]).Visibility = Visibility.Collapsed;
                        }
                    }

            UnitComboBox.SelectedIndex = indexSelectedCoBox;
        }

        /// <summary>
        /// Return first unit
        /// </summary>
        internal UNIT FindFirstUnit(UNIT vypAnalogTypJednotky)
        {
            while (true)
            {
                if (ResourceString.GetJednotky(vypAnalogTypJednotky - 1) == string.Empty)
                    break;

                vypAnalogTypJednotky--;

                if (ResourceString.GetJednotky(vypAnalogTypJednotky) == string.Empty)
                    break;
            }
            return vypAnalogTypJednotky;
        }

        private void PreviewAnalog_Min_Max_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (((TextBox)sender).IsFocused)
            {
                var check = ((TextBox)sender).Text != string.Empty && 
                    !this.Validator.ParseField((TextBox)sender, ViewModes.FieldKind.NEREZERV).HasError &&
                    double.TryParse(this.RawMinBox.Text, out _) && double.TryParse(this.RawMaxBox.Text, out _) &&
                    double.TryParse(this.MinValueBox.Text, out _) && double.TryParse(this.MaxValueBox.Text, out _);

                if (check == true)
                {
                    OkButton.IsEnabled = true;
                }
                else
                {
                    OkButton.IsEnabled = false;
                }
            }
        }

        private void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void OnUnitComboPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Escape) ((ComboBox)sender).IsDropDownOpen = true;
        }
    }
}
