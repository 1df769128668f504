/*
 * Loads one communication channel's settings from the device's parameter tree into a single shared
 * set of controls, and shows the temperature, calorific value and barometer sections.
 * OnConnectionTypeChecked handles all six channel buttons. It resets panels and buttons, then uses
 * the sender to pick one channel, records that channel's number and button in the shared
 * selection, and fills the baud-rate list, protocol and flag check boxes from that channel's own
 * fields. Every path ends in UpdateProtocolVisibility, which decides whether the IEC options
 * appear. The three Update*Display methods read SystemData and format values through the host with
 * each quantity's default unit type.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using Telves.Comms.Core.DataFabric;
using CommonCore;
using PARAM = Telves.Comms.Core.DataFabric.PARAM;

namespace App
{
    /// <summary>
    /// Interakční logika pro PageSystemSetup.xaml
    /// </summary>
    public sealed partial class ParameterWindow : Window
    {
        #region Init

        /// <summary>
        /// The reference temperature sub-panel is filled only when the tree contains a
        /// DLMSSERVERDATA object; otherwise its text boxes are not touched and keep whatever they
        /// held. After that it hides the period panel and refreshes the settings view, the region
        /// items and the fields, in that order.
        /// </summary>
        private void UpdateTemperatureDisplay()
        {
            this.TemperaturePanel.Visibility = Visibility.Visible;
            if (this.ParamTree.FindObjectTypCislo(Telves.Comms.Core.Enums.TYP.DLMSSERVERDATA) != null)
            {
                this.ReferenceTemperaturePanel.Visibility = Visibility.Visible;
                // The label joins a resource string and a string-table entry.
                this.ReferenceTemperatureLabel.Text = CommonCore.Properties.Resources.sTemperature + App.StringTable.Get(-434646709);
                this.ReferenceTemperature1Text.Text = this.ParamTree.SystemData.VztaznaTeplota1.ToString();
                this.ReferenceTemperature2Text.Text = this.ParamTree.SystemData.VztaznaTeplota2.ToString();
            }
            this.PeriodPanel.Visibility = Visibility.Collapsed;
            RefreshSettingsView();
            UpdateRegionItems();
            RefreshFields();
        }

        private void UpdateCalorificValueDisplay()
        {
            this.PeriodPanel.Visibility = Visibility.Visible;
            this.CalorificValuePanel.Visibility = Visibility.Visible;
            this.HeatingValueText.Text = this.host.FormatValue(this.ParamTree.SystemData.SpalneTeplo, this.ParamTree.SystemData.TypSpalneTeploDefaultJednotka);
            // The index is the PodminkyProSpalneTeplo enum cast to int, so the combo items must
            // follow that enum's numeric order; a value of 2 selects the third item.
            this.CalorificConditionsBox.SelectedIndex = (int)this.ParamTree.SystemData.PodminkyProSpalneTeplo;
        }

        private void UpdateBarometerDisplay()
        {
            this.PressurePanel.Visibility = Visibility.Visible;
            this.AltitudePanel.Visibility = Visibility.Visible;
            this.PeriodPanel.Visibility = Visibility.Collapsed;
            // Pressure and altitude are each formatted with their own default unit type, not a
            // shared one.
            this.PressureText.Text = this.host.FormatValue(this.ParamTree.SystemData.BarometrickyTlak, this.ParamTree.SystemData.TypTlakDefaultJednotka);
            this.AltitudeText.Text = this.host.FormatValue(this.ParamTree.SystemData.Vyska, this.ParamTree.SystemData.TypVyskaDefaultJednotka);
            // The host computes the link status from the tree and ShowLinkStatus displays it.
            this.ShowLinkStatus(this.host.FindHardwareAnalogInput(this.ParamTree));
        }

        /// <summary>
        /// One handler serves the IR head, whole-RS232, port 1, port 2, modem A and modem B
        /// buttons; the sender decides which branch loads its data into the shared controls.
        /// </summary>
        public void OnConnectionTypeChecked(object sender, RoutedEventArgs e)
        {
            // Nastavení viditelnosti uživatelských balíčků a funkcí
            CollapseAllPanels();

            // Viditelnost pro přístup k portům je povolena v každém případě
            this.ContentScroller.Visibility = Visibility.Visible;
            // The scroller is enabled here because the port-master branches below may call
            // CollapseAllPanels again.
            this.ContentScroller.IsEnabled = true;

            // Nastavení viditelnosti položek stránky
            
            this.PortSettingsPanel.Visibility = Visibility.Visible;

            // All six buttons are cleared first, so only the branch for the sender checks one
            // again, and the set acts as a radio group.
            this.IrHeadButton.IsChecked = false;
            this.ToggleDefault.IsChecked = false;
            this.Port1Button.IsChecked = false;
            this.Port2Button.IsChecked = false;
            this.ModemAButton.IsChecked = false;
            this.ModemBButton.IsChecked = false;

            this.ModemSelectionPanel.Visibility = Visibility.Visible;

            this.RoutingPanel.Visibility = Visibility.Collapsed;

            // SystemData must be an OBJEKTDATA here or the cast throws; the same cast is repeated
            // in the IR and RS232 branches.
            if (((PARAM.OBJEKTDATA)this.ParamTree.SystemData).Umi_ELCOR3)
                this.Elcor3Panel.Visibility = Visibility.Visible;
            else
                this.Elcor3Panel.Visibility = Visibility.Collapsed;

            // These panels start hidden for every channel; a branch shows one again only where it
            // applies, such as routing for GPRS modems.
            this.AdvancedPanel.Visibility = Visibility.Collapsed;
            this.ServicePanel.Visibility = Visibility.Collapsed;
            this.ModemOptionsPanel.Visibility = Visibility.Collapsed;
            this.ValuePanel.Visibility = Visibility.Collapsed;
            // The restriction panel is shown by default; only the whole-RS232 branch can hide it
            // again.
            this.RestrictionPanel.Visibility = Visibility.Visible;
            this.RestrictionLabel.Visibility = Visibility.Visible;

            // Optobani IR hlavice
            if (sender == this.IrHeadButton)
            {
                // Schovat tabulku na forwardování IR
                this.IrForwardingPanel.Visibility = Visibility.Collapsed;

                // Each channel gets its own number from 1 to 6 (IR 1, whole RS232 2, port 1 3,
                // port 2 4, modem A 5, modem B 6), stored in the selection together with its
                // button.
                this.selection.Index3 = 1;
                this.selection.SelectedDevice = this.IrHeadButton;
                this.IrHeadButton.IsChecked = true;

                this.ModemSelectionPanel.Visibility = Visibility.Collapsed;

                // The IR baud list is built without a KOMUNIKACE selector, unlike every other
                // channel.
                this.host.FillComboBox(this.BaudRateBox, CommonParam.Dict_Rychlosti(this.ParamTree));
                this.host.SelectMatchingItem(this.BaudRateBox, this.ParamTree.SystemData.Rychlost_IRHlavice);

                // Devices with the ELCOR3 capability keep a separate IR protocol; all other
                // devices show the general Protokol value.
                if (((PARAM.OBJEKTDATA)this.ParamTree.SystemData).Umi_ELCOR3)
                    this.host.SelectMatchingItem(this.ProtocolBox, (int)this.ParamTree.SystemData.Protokol_IRHlavice);
                else
                    this.host.SelectMatchingItem(this.ProtocolBox, (int)this.ParamTree.SystemData.Protokol);

                this.EncryptCheck.IsChecked = this.ParamTree.SystemData.BitIR_Kryptovat;
                this.LogCheck.IsChecked = this.ParamTree.SystemData.BitIR_Logovat;
                this.IgnoreAddressCheck.IsChecked = this.ParamTree.SystemData.BitIR_Nerozoznavat_Adresu;

                this.ObjectGroup.Header = CommonCore.Properties.Resources.sNastaveni;
            }

            // Optobani RS232 (celkova rychlost)
            if (sender == this.ToggleDefault)
            {
                this.FillLevelItems(true, 1);
                this.selection.Index3 = 2;
                this.selection.SelectedDevice = this.ToggleDefault;
                this.ToggleDefault.IsChecked = true;

                this.host.FillComboBox(this.BaudRateBox, CommonParam.Dict_Rychlosti(this.ParamTree, CommonParam.KOMUNIKACE.RS232_CelysystemRychlost));
                this.host.SelectMatchingItem(this.BaudRateBox, this.ParamTree.SystemData.Rychlost_0);
                this.host.SelectMatchingItem(this.ProtocolBox, (int)this.ParamTree.SystemData.Protokol_0);

                this.EncryptCheck.IsChecked = this.ParamTree.SystemData.Bit_0_Kryptovat;
                this.LogCheck.IsChecked = this.ParamTree.SystemData.Bit_0_Logovat;
                this.IgnoreAddressCheck.IsChecked = this.ParamTree.SystemData.Bit_0_Nerozoznavat_Adresu;

                // The modem combo index comes from FindPortIndex on the channel's modem field, and
                // RefreshSelectedModel then updates the view for that choice.
                this.ModelBox.SelectedIndex = this.FindPortIndex(this.ParamTree.SystemData.Bit_0_Modem);
                this.RefreshSelectedModel();

                // The restriction summary is built only for ELCOR3 devices; for all others both
                // the panel and its label are hidden.
                if (((PARAM.OBJEKTDATA)this.ParamTree.SystemData).Umi_ELCOR3)
                    this.BuildRestrictionSummary();
                else
                {
                    this.RestrictionPanel.Visibility = Visibility.Collapsed;
                    this.RestrictionLabel.Visibility = Visibility.Collapsed;
                }

                this.ObjectGroup.Header = CommonCore.Properties.Resources.sNastaveni;
            }

            if (sender == Port1Button)
            {
                this.Port1Button.IsChecked = true;

                // When a device sits on COM1, the header reports that the port is master and every
                // panel collapses. The selection is left pointing at the previously chosen
                // channel, but the button itself stays checked.
                if (this.ParamTree.JeZarizeniNaCOM1)
                {
                    this.ObjectGroup.Header = CommonCore.Properties.Resources.sPortJeMaster;
                    this.CollapseAllPanels();
                }
                else
                {
                    // Port 1 passes true and port 2 passes false as the first FillLevelItems
                    // argument, and both pass 1 as the second.
                    this.FillLevelItems(true, 1);
                    this.selection.Index3 = 3;
                    this.selection.SelectedDevice = this.Port1Button;

                    this.host.FillComboBox(this.BaudRateBox, CommonParam.Dict_Rychlosti(this.ParamTree, CommonParam.KOMUNIKACE.RS232_Port1Rychlost));
                    this.host.SelectMatchingItem(this.BaudRateBox, this.ParamTree.SystemData.Rychlost_1);
                    this.host.SelectMatchingItem(this.ProtocolBox, (int)this.ParamTree.SystemData.Protokol_1);

                    this.EncryptCheck.IsChecked = this.ParamTree.SystemData.Bit_1_Kryptovat;
                    this.LogCheck.IsChecked = this.ParamTree.SystemData.Bit_1_Logovat;
                    this.IgnoreAddressCheck.IsChecked = this.ParamTree.SystemData.Bit_1_Nerozoznavat_Adresu;

                    this.ModelBox.SelectedIndex = this.FindPortIndex(this.ParamTree.SystemData.Bit_1_Modem);
                    this.RefreshSelectedModel();

                    this.ObjectGroup.Header = CommonCore.Properties.Resources.sNastaveni;
                }
            }

            if (sender == this.Port2Button)
            {
                this.Port2Button.IsChecked = true;

                // Same master check as for port 1, using COM2.
                if (this.ParamTree.JeZarizeniNaCOM2)
                {
                    this.ObjectGroup.Header = CommonCore.Properties.Resources.sPortJeMaster;
                    this.CollapseAllPanels();
                }
                else
                {
                    this.FillLevelItems(false, 1);
                    this.selection.Index3 = 4;
                    this.selection.SelectedDevice = this.Port2Button;

                    this.IrForwardingPanel.Visibility = Visibility.Collapsed;

                    this.host.FillComboBox(this.BaudRateBox, CommonParam.Dict_Rychlosti(this.ParamTree, CommonParam.KOMUNIKACE.RS232_Port2Rychlost));
                    this.host.SelectMatchingItem(this.BaudRateBox, this.ParamTree.SystemData.Rychlost_2);
                    this.host.SelectMatchingItem(this.ProtocolBox, (int)this.ParamTree.SystemData.Protokol_2);

                    this.EncryptCheck.IsChecked = this.ParamTree.SystemData.Bit_2_Kryptovat;
                    this.LogCheck.IsChecked = this.ParamTree.SystemData.Bit_2_Logovat;
                    this.IgnoreAddressCheck.IsChecked = this.ParamTree.SystemData.Bit_2_Nerozoznavat_Adresu;

                    // Like the other RS232 branches, this one sets the modem index and then
                    // calls RefreshSelectedModel.
                    this.ModelBox.SelectedIndex = this.FindPortIndex(this.ParamTree.SystemData.Bit_2_Modem);
                    this.RefreshSelectedModel();

                    this.ObjectGroup.Header = CommonCore.Properties.Resources.sNastaveni;
                }
            }
            
            // Optobani GSM modemu A
            if (sender == this.ModemAButton)
            {
                this.ModemAButton.IsChecked = true;

                this.selection.Index3 = 5;
                this.selection.SelectedDevice = this.ModemAButton;

                this.ModemSelectionPanel.Visibility = Visibility.Collapsed;
                this.IrForwardingPanel.Visibility = Visibility.Collapsed;

                // The first MODEMDATA object (index 0) belongs to modem A. Its fields are read
                // without a null check, so that object must exist in the tree.
                var modemA = (PARAM.MODEMDATA)FindObject(this.ParamTree, Telves.Comms.Core.Enums.TYP.MODEMDATA, 0);

                // Both modems reuse the whole-system RS232 baud list.
                this.host.FillComboBox(this.BaudRateBox, CommonParam.Dict_Rychlosti(this.ParamTree, CommonParam.KOMUNIKACE.RS232_CelysystemRychlost));
                this.host.SelectMatchingItem(this.BaudRateBox, modemA.RychlostRS232);
                this.host.SelectMatchingItem(this.ProtocolBox, (int)modemA.Protokol);

                this.EncryptCheck.IsChecked = modemA.Bit_Kryptovat;

                // The routing option appears only for the GPRS modem-manager protocol; its check
                // state is SmerovatNaPort passed through Convert.ToBoolean, so for a numeric field
                // any non-zero value checks it.
                if(modemA.Protokol == Telves.Comms.Core.Enums.PROTOCOLS.SPRAVCE_MODEMU_GPRS)
                {
                    this.RoutingPanel.Visibility = Visibility.Visible;
                    this.RouteToPortCheck.IsChecked = Convert.ToBoolean(modemA.SmerovatNaPort);
                }

                // The group header shows the modem's own designation instead of the generic
                // settings title.
                this.ObjectGroup.Header = CommonCore.CommonParam.dejNazevOznaceni(modemA);
            }

            // Optobani GSM modemu B
            if (sender == this.ModemBButton)
            {
                this.ModemBButton.IsChecked = true;

                this.selection.Index3 = 6;
                this.selection.SelectedDevice = this.ModemBButton;

                this.ModemSelectionPanel.Visibility = Visibility.Collapsed;
                this.IrForwardingPanel.Visibility = Visibility.Collapsed;

                // Modem B is the second MODEMDATA object (index 1); the steps otherwise mirror
                // modem A.
                var modemB = (PARAM.MODEMDATA)FindObject(this.ParamTree, Telves.Comms.Core.Enums.TYP.MODEMDATA, 1);

                this.host.FillComboBox(this.BaudRateBox, CommonParam.Dict_Rychlosti(this.ParamTree, CommonParam.KOMUNIKACE.RS232_CelysystemRychlost));
                this.host.SelectMatchingItem(this.BaudRateBox, modemB.RychlostRS232);
                this.host.SelectMatchingItem(this.ProtocolBox, (int)modemB.Protokol);

                this.EncryptCheck.IsChecked = modemB.Bit_Kryptovat;
                if (modemB.Protokol == Telves.Comms.Core.Enums.PROTOCOLS.SPRAVCE_MODEMU_GPRS)
                {
                    this.RoutingPanel.Visibility = Visibility.Visible;
                    this.RouteToPortCheck.IsChecked = Convert.ToBoolean(modemB.SmerovatNaPort);
                }
                this.ObjectGroup.Header = CommonCore.CommonParam.dejNazevOznaceni(modemB);
            }

            // This runs after every branch, including the port-master case, so the IEC panel
            // always matches the protocol combo's current selection.
            this.UpdateProtocolVisibility();
        }

        /// <summary>
        /// The IEC panel is hidden first and shown only when the selected protocol item's Tag is
        /// IEC. The GSMSYSTEMDATA check comes last, so for that system type it overrides and keeps
        /// the panel hidden whatever protocol is chosen.
        /// </summary>
        internal void UpdateProtocolVisibility()
        {
            this.IecOptionsPanel.Visibility = Visibility.Collapsed;
            // The null check covers an empty combo. The casts expect ComboBoxItem entries whose
            // Tag holds a PROTOCOLS value.
            if (this.ProtocolBox.SelectedItem != null && Telves.Comms.Core.Enums.PROTOCOLS.IEC == (Telves.Comms.Core.Enums.PROTOCOLS)((System.Windows.Controls.ComboBoxItem)this.ProtocolBox.SelectedItem).Tag)
            {
                this.IecOptionsPanel.Visibility = Visibility.Visible;
            }

            if(this.ParamTree.SystemData.Typ == Telves.Comms.Core.Enums.TYP.GSMSYSTEMDATA)
            {
                this.IecOptionsPanel.Visibility = Visibility.Collapsed;
            }
        }
        #endregion
    }
}
