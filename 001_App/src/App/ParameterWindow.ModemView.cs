/*
 * Sets up the modem part of the parameter window: everything is hidden first, then panels are
 * shown from the edited modem's type and the state of the window's check boxes.
 * InitializeModemView drives this. It calls HideAllOptionPanels, then ShowModemOptions with an IP
 * flag and a TCP flag picked per type. After that it applies the Umi_ELCOR3 and
 * special-initialization overrides, so the later steps win over the earlier ones.
 * RefreshUnitComboBox enables value-source items and sets the two value labels from the combo
 * box's TYP tag. GetArchiveLengthText turns free archive memory into a months/days/hours text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App
{
    public sealed partial class ParameterWindow : Window
    {
        #region User defined methods
        /// <summary>
        /// Assumes currentObject is a MODEMDATA, since the cast would throw for any other object.
        /// The order of the steps matters: panels are hidden first, the switch reveals them per
        /// type, and the later blocks collapse or re-show panels regardless of what the switch did.
        /// </summary>
        private void InitializeModemView()
        {
            this.HideAllOptionPanels();

            MODEMDATA modem = (MODEMDATA)(object)this.currentObject;

            // Case 0 shows only panelModem. Case 1 shows a message built from resources and leaves
            // every panel hidden. The other known types map to ShowModemOptions(IP, TCP): 3 gives
            // neither, 4 gives TCP only, 5 and 6 give IP only, 2 gives both. Unknown values keep
            // everything hidden.
            switch (modem.TypModemu)
            {
                case (TYPMODEMU)0: this.panelModem.Visibility = Visibility.Visible; break;
                case (TYPMODEMU)1: this.host.ShowMessage(CommonCore.Properties.Resources.sNepodporovano + StringTable.Get(-434671589) + CommonCore.Properties.Resources.sTyp + StringTable.Get(-434671531) + CommonCore.Properties.Resources.sModem.ToLower() + StringTable.Get(-434671600)); break;
                case (TYPMODEMU)3: ShowModemOptions(false, false); break;
                case (TYPMODEMU)4: ShowModemOptions(false, true); break;
                case (TYPMODEMU)5: ShowModemOptions(true, false); break;
                case (TYPMODEMU)2: ShowModemOptions(true, true); break;
                case (TYPMODEMU)6: ShowModemOptions(true, false); break;
                default: break;
            }

            // Runs after the switch, so for systems without Umi_ELCOR3 it removes the pause, wait
            // and factor panels even when ShowModemOptions made them visible.
            if (!((OBJEKTDATA)this.ParamTree.SystemData).Umi_ELCOR3)
            {
                this.panelPauza.Visibility = Visibility.Collapsed;
                this.panelCekani.Visibility = Visibility.Collapsed;
                this.panelFactor.Visibility = Visibility.Collapsed;
            }

            // Splits SpecialInicializace into head, body and tail through the ParsedInit fields.
            // Only the body is used below, as the edit text when special initialization is off.
            ParseInitString(modem.SpecialInicializace, ref this.ParsedInit.Name, ref this.ParsedInit.Value, ref this.ParsedInit.Unit);

            // IsChecked is a nullable bool, and a null state reaches Convert.ToBoolean as a null
            // object, which gives false, so the indeterminate state takes the else branch.
            if (System.Convert.ToBoolean(this.cbSpecialInicializace.IsChecked))
            {
                this.NameBox.Text = modem.SpecialInicializace;
                // Re-shows the group and the wait panel even if ShowModemOptions or the Umi_ELCOR3
                // check had collapsed them.
                this.gpbSpecialInicializace.Visibility = Visibility.Visible;
                this.panelCekani.Visibility = Visibility.Visible;
                this.lblCekaniModuluNaCinnost.Visibility = Visibility.Visible;
                this.nuCekaniModuluNaCinnost.Visibility = Visibility.Visible;
                // panelUseIP is not touched by HideAllOptionPanels, so it is explicitly collapsed
                // here and shown again only for type 6. In the else branch it keeps whatever state
                // it already had.
                this.panelUseIP.Visibility = Visibility.Collapsed;

                if (modem.TypModemu == (TYPMODEMU)6)
                    this.panelUseIP.Visibility = Visibility.Visible;

                // The NB-IoT keep-alive panels need both type 6 and the Bit_Option_NB_IoT flag.
                // They are hidden here in every other case.
                if (modem.TypModemu == (TYPMODEMU)6 && modem.Bit_Option_NB_IoT)
                {
                    this.panelNBIoTKeepAlive.Visibility = Visibility.Visible;
                    this.panelNBIoTKeepAliveHH.Visibility = Visibility.Visible;
                    this.panelNBIoTKeepAliveMM.Visibility = Visibility.Visible;
                }
                else
                {
                    this.panelNBIoTKeepAlive.Visibility = Visibility.Collapsed;
                    this.panelNBIoTKeepAliveHH.Visibility = Visibility.Collapsed;
                    this.panelNBIoTKeepAliveMM.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                // With special initialization off, only the parsed body is shown for editing, not
                // the full stored string.
                this.NameBox.Text = this.ParsedInit.Value;
                this.gpbSpecialInicializace.Visibility = Visibility.Collapsed;
                this.panelCekani.Visibility = Visibility.Collapsed;
                this.lblCekaniModuluNaCinnost.Visibility = Visibility.Collapsed;
                this.nuCekaniModuluNaCinnost.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Resets every panel that the modem view controls, so each call to InitializeModemView
        /// starts from a fully hidden state.
        /// </summary>
        private void HideAllOptionPanels()
        {
            this.panelModem.Visibility = Visibility.Collapsed;
            this.panelPauza.Visibility = Visibility.Collapsed;
            this.panelCekani.Visibility = Visibility.Collapsed;
            this.panelPIN.Visibility = Visibility.Collapsed;
            this.panelNastaveniIPGPRS.Visibility = Visibility.Collapsed;
            this.panelGPRS_Port.Visibility = Visibility.Collapsed;
            this.panelGPRS_Password.Visibility = Visibility.Collapsed;
            this.panelVypinani.Visibility = Visibility.Collapsed;
            this.panelPrikazNaVypnuti.Visibility = Visibility.Collapsed;
            this.panelPrikazNa48hodin.Visibility = Visibility.Collapsed;
            this.panelGPRS_UDP.Visibility = Visibility.Collapsed;
            this.panelGPRS_AdresaBrany.Visibility = Visibility.Collapsed;
            this.panelGPRS_PointToPoint.Visibility = Visibility.Collapsed;
            this.panelGPRS_RelayOFF.Visibility = Visibility.Collapsed;
            this.panelGPRS_RelayON.Visibility = Visibility.Collapsed;
            this.panelGPRS_DNS.Visibility = Visibility.Collapsed;
            this.panelGPRS_APN.Visibility = Visibility.Collapsed;
            this.panelGPRS_APN2.Visibility = Visibility.Collapsed;
            this.panelCekaniPoOdeslani.Visibility = Visibility.Collapsed;
            this.panelIPAddress.Visibility = Visibility.Collapsed;
            this.panelIpPort.Visibility = Visibility.Collapsed;
            this.panelCekaniNaOff.Visibility = Visibility.Collapsed;
            this.panelGPRS_MaskaSite.Visibility = Visibility.Collapsed;
            this.panelTPORT.Visibility = Visibility.Collapsed;
            this.panelGPRS_UserName.Visibility = Visibility.Collapsed;
            this.panelCekatNaKoncalk.Visibility = Visibility.Collapsed;
            this.gpbSpecialInicializace.Visibility = Visibility.Collapsed;
            this.panelFactor.Visibility = Visibility.Collapsed;
            this.panelNBIoTKeepAlive.Visibility = Visibility.Collapsed;
            this.panelNBIoTKeepAliveHH.Visibility = Visibility.Collapsed;
            this.panelNBIoTKeepAliveMM.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// IP adds the DNS, mask, gateway, point-to-point and credential panels. TCP adds the
        /// switch-off command panels, but only while switching off is allowed. The panels shown in
        /// the first block appear for every type that calls this method.
        /// </summary>
        private void ShowModemOptions(Boolean IP, Boolean TCP)
        {
            this.panelModem.Visibility = Visibility.Visible;
            this.panelNastaveniIPGPRS.Visibility = Visibility.Visible;
            this.panelGPRS_UDP.Visibility = Visibility.Visible;
            this.panelPauza.Visibility = Visibility.Visible;
            this.panelCekani.Visibility = Visibility.Visible;
            this.panelPIN.Visibility = Visibility.Visible;
            this.panelGPRS_RelayON.Visibility = Visibility.Visible;
            this.panelGPRS_RelayOFF.Visibility = Visibility.Visible;
            this.panelTPORT.Visibility = Visibility.Visible;
            this.panelCekatNaKoncalk.Visibility = Visibility.Visible;
            this.panelFactor.Visibility = Visibility.Visible;

            if (IP)
            {
                this.panelGPRS_DNS.Visibility = Visibility.Visible;
                this.panelGPRS_MaskaSite.Visibility = Visibility.Visible;
                this.panelGPRS_AdresaBrany.Visibility = Visibility.Visible;
                this.panelGPRS_PointToPoint.Visibility = Visibility.Visible;
                this.panelGPRS_UserName.Visibility = Visibility.Visible;
                this.panelGPRS_Password.Visibility = Visibility.Visible;

                if (this.cbPovolitVypinani.IsChecked == true)
                {
                    this.panelVypinani.Visibility = Visibility.Visible;
                    this.panelFactor.Visibility = Visibility.Visible;
                }

                // The APN panels are shown only for a selection past index 0. Both no selection
                // (-1) and the first entry keep them hidden.
                if (this.cmbGPRS_APN.SelectedIndex != -1 && this.cmbGPRS_APN.SelectedIndex != 0)
                {
                    this.panelGPRS_APN.Visibility = Visibility.Visible;
                    this.panelGPRS_APN2.Visibility = Visibility.Visible;
                }
            }

            if (TCP && this.cbPovolitVypinani.IsChecked == true)
            {
                this.panelPrikazNaVypnuti.Visibility = Visibility.Visible;

                if (this.cbDovolitPrikazNa48.IsChecked == true)
                    this.panelPrikazNa48hodin.Visibility = Visibility.Visible;
            }

            // The wait-after-send panel depends only on the switch-off check box. The address,
            // port and wait-for-off panels also need cbDovolitPrikazOff.
            if (this.cbPovolitVypinani.IsChecked == true)
            {
                this.panelCekaniPoOdeslani.Visibility = Visibility.Visible;

                if (this.cbDovolitPrikazOff.IsChecked == true)
                {
                    this.panelIPAddress.Visibility = Visibility.Visible;
                    this.panelIpPort.Visibility = Visibility.Visible;
                    this.panelCekaniNaOff.Visibility = Visibility.Visible;
                }
            }

            if (this.cbGPRSInternet.IsChecked == true)
                this.panelNastaveniIPGPRS.Visibility = Visibility.Visible;
            else
            {
                this.panelNastaveniIPGPRS.Visibility = Visibility.Visible;
                this.panelGPRS_Port.Visibility = Visibility.Visible;
            }

            // This sets the special-initialization group by display mode, but InitializeModemView
            // later overrides it from cbSpecialInicializace.
            if (this.host.Device == DisplayMode.Cancel.Expert)
                this.gpbSpecialInicializace.Visibility = Visibility.Visible;
            else
                this.gpbSpecialInicializace.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Resets lblValue1 to the default quantity text. lblValue2 is never reset, so it keeps its
        /// previous content for tag types that do not set it.
        /// </summary>
        private void RefreshUnitComboBox(ComboBox comboBox)
        {
            this.lblValue1.Content = CommonCore.Properties.Resources.sVelicina;

            for (int i = 0; i < comboBox.Items.Count; i++)
            {
                ComboBoxItem item = (ComboBoxItem)comboBox.Items[i];
                // Only items tagged with an OBJEKTDATA are processed. If no item qualifies, the
                // labels are not changed past the default set above.
                if (item.Tag == null || !(item.Tag is OBJEKTDATA))
                    continue;

                // An item stays selectable only while ZdrojHodnoty returns an empty collection for
                // its object.
                item.IsEnabled = this.ParamTree.ZdrojHodnoty((OBJEKTDATA)item.Tag).Count == 0;

                // The labels depend only on comboBox.Tag, so every qualifying item sets them to
                // the same values. The value 33 is checked before 35 and 34, and each if is
                // independent, so the last matching block decides the label text.
                if (comboBox.Tag != null)
                {
                    TYP typ = (TYP)comboBox.Tag;

                    if (typ == (TYP)60)
                        this.lblValue1.Content = CommonCore.Properties.Resources.sVystup;

                    if (typ == (TYP)33 || typ == (TYP)54 || typ == (TYP)46 || typ == (TYP)77 || typ == (TYP)78)
                    {
                        this.lblValue1.Content = CommonCore.Properties.Resources.sHlavniCitac;
                        this.lblValue2.Content = CommonCore.Properties.Resources.sConversionFactor;
                    }

                    if (typ == (TYP)74)
                        this.lblValue1.Content = CommonCore.Properties.Resources.sConversionFactor;

                    if (typ == (TYP)35)
                    {
                        this.lblValue1.Content = CommonCore.Properties.Resources.sVstupniPrutok;
                        this.lblValue2.Content = CommonCore.Properties.Resources.sConversionFactor;
                    }

                    if (typ == (TYP)59)
                    {
                        this.lblValue1.Content = CommonCore.Properties.Resources.sKontaktNaruseni1;
                        this.lblValue2.Content = CommonCore.Properties.Resources.sKontaktNaruseni2;
                    }

                    if (typ == (TYP)34)
                        this.lblValue1.Content = CommonCore.Properties.Resources.sVstupniPrutok;
                }
            }
        }

        /// <summary>
        /// Opens the editor of the edited object (its item-edit button, as the twins wire it);
        /// with no object selected (the plain view shows the button from the start) it does nothing.
        /// </summary>
        private void OnSettingsLoaded(object sender, RoutedEventArgs e)
        {
            if (this.currentObject == null)
                return;
            this.LoadObject2(this.currentObject);
        }

        /// <summary>
        /// Always starts with the archive-length prefix. When the memory size or the record length
        /// sum is zero, the prefix alone is returned.
        /// </summary>
        private string GetArchiveLengthText()
        {
            string res = CommonCore.Properties.Resources.sDelkaDatovehoArchivu + StringTable.Get(-434671496);

            int dajHodnotu = 0;
            Double zbyva = 0;
            // This is called before any size is read, so the figures below are taken after this
            // rebuild.
            this.ParamTree.RebuildDelkyArchivu(null);
            // When TypLOADER is -1, zbyva stays 0, and the text falls through to the resource
            // message in the else branch. Otherwise zbyva is the total memory minus the archive
            // page count times the page length for this loader type.
            if ((int)this.ParamTree.ConstParam.TypLOADER != -1)
                zbyva = this.ParamTree.ConstParam.Pamet - this.ParamTree.ZjistiDelkaArchivniStranky(this.ParamTree.ConstParam) * Constants.DelkaStrankyArchivu[(int)this.ParamTree.ConstParam.TypLOADER];

            if (this.ParamTree.ConstParam.Pamet > 0 && this.ParamTree.SystemData.DelkaZaznamuArchivuDat + this.ParamTree.StrktParametru.OperaceSBinarnimArchivem.DelkaByteBinaruSetpointuVDat + this.ParamTree.StrktParametru.OperaceSBinarnimArchivem.DelkaByteChybVDat > 0)
            {
                if (zbyva > 0)
                {
                    Double pAchivuSec;
                    // Bytes per record: the data record plus the setpoint and error bytes, plus 10
                    // fixed bytes, plus 2 more when archives carry a CRC. For example, 38 + 10 + 2
                    // = 50.
                    Int32 divider = this.ParamTree.SystemData.DelkaZaznamuArchivuDat + this.ParamTree.StrktParametru.OperaceSBinarnimArchivem.DelkaByteBinaruSetpointuVDat + this.ParamTree.StrktParametru.OperaceSBinarnimArchivem.DelkaByteChybVDat + 10 + (this.ParamTree.ConstParam.UmiArchivyCRC ? 2 : 0);

                    // Seconds covered = number of records that fit × archive period. For example,
                    // 100000 / 50 = 2000 records, and 2000 × 3600 s = 7,200,000 s.
                    pAchivuSec = (zbyva / divider) * this.ParamTree.SystemData.PeriodaArchivuSekund;
                    // 2678400 equals the 3600*24*31 subtracted on the next step. For example,
                    // 7,200,000 s gives 2 units, which leaves 7,200,000 − 5,356,800 = 1,843,200 s.
                    if (pAchivuSec >= 2678400d)
                    {
                        res += String.Format(StringTable.Get(-434644649), (UInt32)(pAchivuSec / 2678400d)) + StringTable.Get(-434671531) + CommonCore.Properties.Resources.sDelkaMesicu + StringTable.Get(-434671531);
                        pAchivuSec -= Math.Floor(pAchivuSec / 2678400d) * 3600 * 24 * 31;
                        dajHodnotu++;
                    }
                    // dajHodnotu counts the parts already written. When months were written, days
                    // are formatted as an untruncated double. For example, 1,843,200 s gives 21.33
                    // days, and the remainder is 28,800 s.
                    if (pAchivuSec >= 24 * 3600)
                    {
                        if (dajHodnotu == 0)
                            res += String.Format(StringTable.Get(-434644649), (UInt32)(pAchivuSec / (3600 * 24))) + StringTable.Get(-434671531) + CommonCore.Properties.Resources.sDelkaDni + StringTable.Get(-434671531);
                        else
                            res += String.Format(StringTable.Get(-434644649), pAchivuSec / (3600 * 24)) + StringTable.Get(-434671531) + CommonCore.Properties.Resources.sDelkaDni + StringTable.Get(-434671531);

                        pAchivuSec -= Math.Floor(pAchivuSec / (3600 * 24)) * 3600 * 24;
                        dajHodnotu++;
                    }
                    // Hours are added only when fewer than two parts were written. For example,
                    // with a 60 s period, 120,000 s gives 1 day and then 33,600 / 3600 = 9.33
                    // hours.
                    if (dajHodnotu < 2)
                        res += String.Format(StringTable.Get(-434644649), pAchivuSec / 3600) + StringTable.Get(-434671531) + CommonCore.Properties.Resources.sDelkaHodin + StringTable.Get(-434671531);
                }
                else
                    res += ResourceString.GetString(StringTable.Get(-434644666));
            }

            return res;
        }
        #endregion
    }
}
