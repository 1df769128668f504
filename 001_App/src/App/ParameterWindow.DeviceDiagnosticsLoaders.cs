/*
 * Loads three kinds of parameter records into the dialog's controls: a device's communication
 * settings, a diagnostics object and an analog or counter statistic object. Combo selections are
 * found by matching each item's Tag, or a position, against the record's value. For binding combos
 * the steps run in order: set the combo's Tag to a quantity type, fill it through
 * host.FillComboBox from the binding list for source 0 or 1, select the stored address, then
 * refresh the unit combo so it follows the final selection.
 */
#pragma warning disable 1591

namespace App
{
    public sealed partial class ParameterWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        private void LoadDeviceData(Telves.Comms.Core.DataFabric.PARAM.ELCOR2DATA data)
        {
            currentObject = data;
            ResetDetails();
            this.AddressTextBox.Text = data.Adresa1.ToString();
            // The display address comes from the record viewed as DISPLAYDATA, apart from Adresa1
            // shown above.
            this.DisplayAddressBox.Text = ((Telves.Comms.Core.DataFabric.PARAM.DISPLAYDATA)data).Adresa.ToString();

            // Selects the first item whose Tag, converted to an integer, equals RychlostRS232; for
            // example a Tag of "9600" or 9600 matches a rate of 9600. Items with a null Tag are
            // skipped, and if nothing matches the selection is left unchanged. Every item must be
            // a ComboBoxItem, or the cast throws.
            for (int i = 0; i < this.deviceBaudRateComboBox.Items.Count; i++)
            {
                if (((System.Windows.Controls.ComboBoxItem)this.deviceBaudRateComboBox.Items[i]).Tag != null && System.Convert.ToInt32(((System.Windows.Controls.ComboBoxItem)this.deviceBaudRateComboBox.Items[i]).Tag) == data.RychlostRS232)
                {
                    this.deviceBaudRateComboBox.SelectedIndex = i;
                    break;
                }
            }

            for (int i = 0; i < this.ProtocolCombo.Items.Count; i++)
            {
                // Unlike the baud rate loop, the Tag is unboxed straight to PROTOCOLS, so it must
                // hold that enum value; any other boxed type throws InvalidCastException.
                if (((System.Windows.Controls.ComboBoxItem)this.ProtocolCombo.Items[i]).Tag != null && (Telves.Comms.Core.Enums.PROTOCOLS)((System.Windows.Controls.ComboBoxItem)this.ProtocolCombo.Items[i]).Tag == data.Protokol)
                {
                    this.ProtocolCombo.SelectedIndex = i;
                    break;
                }
            }

            // IdHesla is used as a position, so the items must be listed in id order; id 0 selects
            // the first item.
            this.PasswordIdCombo.SelectedIndex = (int)data.IdHesla;
            this.PasswordBox.Text = data.Heslo;
        }

        private void LoadDiagnostics(Telves.Comms.Core.DataFabric.PARAM.DIAGNOSTIKADATA diagnostics)
        {
            LoadParameter(diagnostics);
            ShowDiagnostics(false);

            // Both diagnostics sources are tagged as counters, while LoadObject tags its combo
            // with the object's own Typ.
            this.FirstTypeCombo.Tag = Telves.Comms.Core.Enums.TYP.CITAC;
            this.host.FillComboBox(this.FirstTypeCombo, CommonCore.CommonParam.Dict_Vazby(CreateBindingList(0, diagnostics)));
            // Diagnostics use the OrDefault selection, whereas LoadObject uses
            // SelectAddressTypeIfFound.
            this.SelectAddressTypeOrDefault(this.FirstTypeCombo, diagnostics.AdresaDatVelicinyBin1);

            this.SecondSourceCombo.Tag = Telves.Comms.Core.Enums.TYP.CITAC;
            this.host.FillComboBox(this.SecondSourceCombo, CommonCore.CommonParam.Dict_Vazby(CreateBindingList(1, diagnostics)));
            this.SelectAddressTypeOrDefault(this.SecondSourceCombo, diagnostics.AdresaDatVelicinyBin2);

            this.ArchiveOhCheck.IsChecked = diagnostics.Bit_ArchivOH;
            this.ArchiveDiagCheck.IsChecked = diagnostics.Bit_ArchivObeDiagnostiky;

            // Called after both selections so each unit combo reflects the chosen source.
            RefreshUnitComboBox(this.FirstTypeCombo);
            RefreshUnitComboBox(this.SecondSourceCombo);
        }

        private void LoadObject(Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA obj)
        {
            // The object is passed to LoadParameter as OBJEKTCISLODATA.
            LoadParameter((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)obj);

            // Stays a fresh empty address when Typ is none of the four cases below; then neither
            // panel is made visible.
            Telves.Comms.Core.DataFabric.PARAM.ADRESATYPCISLO _adresaTP = new Telves.Comms.Core.DataFabric.PARAM.ADRESATYPCISLO();
            switch (obj.Typ)
            {
                case Telves.Comms.Core.Enums.TYP.OBR:
                case Telves.Comms.Core.Enums.TYP.OHR:
                    this.AnalogPanel.Visibility = System.Windows.Visibility.Visible;
                    _adresaTP = ((Telves.Comms.Core.DataFabric.PARAM.ANALOGTIMESTATDATA)obj).AdresaDatVeliciny;
                    // Analog statistics reuse the two radios as Min and Max: Prirastek checks
                    // DayRadio, MaxHodnota checks DailyRadio, and any other value leaves both
                    // unchecked.
                    this.DayRadio.IsChecked = ((Telves.Comms.Core.DataFabric.PARAM.ANALOGTIMESTATDATA)obj).HodDenSpotreba == Telves.Comms.Core.Enums.HodDenSpotreba.Prirastek;
                    this.DailyRadio.IsChecked = ((Telves.Comms.Core.DataFabric.PARAM.ANALOGTIMESTATDATA)obj).HodDenSpotreba == Telves.Comms.Core.Enums.HodDenSpotreba.MaxHodnota;
                    this.ValueLabel.Text = CommonCore.Properties.Resources.sHodnota;
                    this.DayRadio.Content = CommonCore.Properties.Resources.sMin;
                    this.DailyRadio.Content = CommonCore.Properties.Resources.sMax;
                    break;

                case Telves.Comms.Core.Enums.TYP.CHR:
                case Telves.Comms.Core.Enums.TYP.CBR:
                    this.CounterPanel.Visibility = System.Windows.Visibility.Visible;
                    _adresaTP = ((Telves.Comms.Core.DataFabric.PARAM.CITACSTATDATA)obj).AdresaDatVeliciny;
                    // Counters map Hodinova to DayRadio and Denni to DailyRadio, relabelled as
                    // hourly and daily.
                    this.DayRadio.IsChecked = ((Telves.Comms.Core.DataFabric.PARAM.CITACSTATDATA)obj).HodDenSpotreba == Telves.Comms.Core.Enums.HodDenSpotreba.Hodinova;
                    this.DailyRadio.IsChecked = ((Telves.Comms.Core.DataFabric.PARAM.CITACSTATDATA)obj).HodDenSpotreba == Telves.Comms.Core.Enums.HodDenSpotreba.Denni;
                    this.ValueLabel.Text = CommonCore.Properties.Resources.sSpotreba;
                    this.DayRadio.Content = CommonCore.Properties.Resources.sHodinovaS;
                    this.DailyRadio.Content = CommonCore.Properties.Resources.sDenniS;
                    // Each consumption radio is checked only when Spotreba equals its own value,
                    // so at most one is set.
                    this.ConsumptionRadioSum.IsChecked = ((Telves.Comms.Core.DataFabric.PARAM.CITACSTATDATA)obj).Spotreba == Telves.Comms.Core.Enums.Spotreba.OdberSaldoAbs;
                    this.ConsumptionRadioPeak.IsChecked = ((Telves.Comms.Core.DataFabric.PARAM.CITACSTATDATA)obj).Spotreba == Telves.Comms.Core.Enums.Spotreba.OdberSaldo;
                    this.ConsumptionRadioOff.IsChecked = ((Telves.Comms.Core.DataFabric.PARAM.CITACSTATDATA)obj).Spotreba == Telves.Comms.Core.Enums.Spotreba.OdberVVT;

                    break;
            }

            // The Tag is set before filling, matching the order used for diagnostics.
            this.FirstTypeCombo.Tag = obj.Typ;
            this.host.FillComboBox(this.FirstTypeCombo, CommonCore.CommonParam.Dict_Vazby(CreateBindingList(0, obj)));
            this.SelectAddressTypeIfFound(this.FirstTypeCombo, _adresaTP);

            this.RefreshUnitComboBox(this.FirstTypeCombo);
        }
    }
}
