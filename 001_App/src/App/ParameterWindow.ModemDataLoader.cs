/*
 * Fills the modem settings page of ParameterWindow from a MODEMDATA record, and relates quantities
 * to equations for the parameter tree. LoadModemData calls LoadParameter first and then copies
 * each modem field into its control. The HASP factory-key flag decides whether the PIN and code
 * appear as plain text or masked. The input and output control bits are chosen in combo boxes
 * filled from binding lists. GetEquationsForTag and GetQuantitiesForTag search the tree in
 * opposite directions with JeVelicinaVRovnici. FillStatisticsList rebuilds a list view from every
 * object in ParamTree, labelling each by its parent's type or by its device's port.
 */
using System.Windows;
using CommonCore;
using static Telves.Comms.Core.DataFabric.PARAM;
using static AHoHASP.HASP;
using Telves.Comms.Core.DataFabric;
using System.Windows.Controls;
using System.Collections.Generic;
using static Telves.Comms.Core.Enums;

namespace App
{
    public sealed partial class ParameterWindow : Window

    {
        private void LoadModemData(MODEMDATA modem)
        {
            LoadParameter(modem);

            DetailsPanel.Visibility = Visibility.Visible;
            ModemPanel.Visibility = Visibility.Visible;
            CommPanel.Visibility = Visibility.Visible;
            AlarmPanel.Visibility = Visibility.Visible;

            host.SelectMatchingItem(ModemTypeComboBox, modem.TypModemu);

            InternalModemCheckBox.IsChecked = modem.Bit_InterniModem;
            SendSmsCheckBox.IsChecked = modem.Bit_SMSPosilat;
            SendAlarmCheckBox.IsChecked = modem.Bit_PoslatAlarm;

            NbIotCheckBox.IsChecked = modem.Bit_Option_NB_IoT;

            // All four PIN and code controls are hidden first, so exactly one pair is visible
            // after the factory-key check below.
            PinBox.Visibility = Visibility.Collapsed;
            CodeBox.Visibility = Visibility.Collapsed;
            PinPasswordBox.Visibility = Visibility.Collapsed;
            CodePasswordBox.Visibility = Visibility.Collapsed;

            SetTruncatedText(PinBox, modem.PIN);
            SetTruncatedText(CodeBox, modem.Heslo);
            // The password boxes copy the already truncated text from the plain boxes, so both
            // views always hold the same shortened value.
            PinPasswordBox.Password = PinBox.Text;
            CodePasswordBox.Password = CodeBox.Text;
            if (HaspInfo.jeTovarniKlic)
            {
                PinBox.Visibility = Visibility.Visible;
                CodeBox.Visibility = Visibility.Visible;
            }
            else
            {
                PinPasswordBox.Visibility = Visibility.Visible;
                CodePasswordBox.Visibility = Visibility.Visible;
            }

            SetTruncatedText(DescriptionBox, modem.UzivatelskeJmeno);

            NameBox.Text = modem.SpecialInicializace;
            // The three ParsedInit fields are filled by reference from the special initialisation
            // string and are kept alongside the raw text shown in NameBox.
            ParseInitString(modem.SpecialInicializace, ref ParsedInit.Name, ref ParsedInit.Value, ref ParsedInit.Unit);
            SmsNumbersBox.Text = modem.CislaSMS;

            AddressBox.Text = modem.IPAdresaAlarm + ":" + modem.SWPortAlarm.ToString();
            ModemInitBox.Text = modem.ModemInicializace;
            ModemDialBox.Text = modem.ModemVytoceni;
            ModemHangupBox.Text = modem.ModemZaveseni;
            ModemCommandModeBox.Text = modem.ModemPrikazovyRezim;
            // The enum value is used directly as an item index, so the combo items must be in the
            // same order as the enum values.
            RegistrationPeriodComboBox.SelectedIndex = (int)modem.PeriodaPosilaniRegistrDiagn;
            RegistrationAddressBox.Text = modem.IPAdresaRegistrace + ":" + modem.SWPortRegistrace.ToString();
            // A timeout of zero leaves alarm repetition unchecked while the timeout box still
            // shows "0".
            RepeatAlarmCheckBox.IsChecked = modem.TimeoutOpakovaniAlarmu > 0;
            AlarmRepeatTimeoutBox.Text = modem.TimeoutOpakovaniAlarmu.ToString();
            AlarmRepeatCountBox.Text = modem.PocetOpakovaniAlarmu.ToString();
            PingPeriodBox.Text = modem.PeriodaPing.ToString();
            PingAddressBox.Text = modem.IPAdresaPing;
            AuthenticationModeComboBox.SelectedIndex = (int)modem.ModAutentizace;
            SetTruncatedText(SimNumberBox, modem.ModemCisloSIM);
            ListeningPortBox.Text = modem.ListeningPort.ToString();

            host.FillComboBox(InputBitComboBox, CommonParam.Dict_Vazby(CreateBindingList(0, modem)));
            // The loop body only runs when the combo has items, so an empty binding list leaves
            // the selection untouched.
            for (var i = 0; i < InputBitComboBox.Items.Count; i++)
            {
                // With no object set on the input-bit address, the selection falls back to
                // Bit_VypinatModem: true picks item 1 and false picks item 0. Choosing item 1
                // needs at least two items in the list.
                if (modem.AdresaVstBituOvlModemu.TypCisloObjekt == null)
                {
                    if (modem.Bit_VypinatModem)
                    {
                        InputBitComboBox.SelectedIndex = 1;
                    }
                    else
                    {
                        InputBitComboBox.SelectedIndex = 0;
                    }

                    break;
                }
                else
                {
                    // When the address does name an object, SelectAddressTypeIfFound looks for the
                    // matching item.
                    SelectAddressTypeIfFound(InputBitComboBox, modem.AdresaVstBituOvlModemu);
                }
            }

            host.FillComboBox(OutputBitComboBox, CommonParam.Dict_Vazby(CreateBindingList(1, modem)));
            for (var i = 0; i < OutputBitComboBox.Items.Count; i++)
            {
                if (modem.AdresaVystBituOvlModemu.TypCisloObjekt == null)
                {
                    OutputBitComboBox.SelectedIndex = 0;
                    break;
                }
                else
                {
                    SelectAddressTypeIfFound(OutputBitComboBox, modem.AdresaVystBituOvlModemu);
                }
            }
            // The unit list is refreshed only after the output bit has been chosen, so it reflects
            // the final selection.
            RefreshUnitComboBox(OutputBitComboBox);

            // Field limits are applied after all text boxes are filled, so they act on the loaded
            // values.
            ApplyFieldLimits(modem);

            AdvancedConfigButton.ToolTip = host.CreateWarningPanel(CommonCore.Properties.Resources.sPokrocilaKonfigurace);
            AccessButton.ToolTip = host.CreateWarningPanel(DisplayMode.ServiceAccessText);

            // The backup switch control stays hidden unless the factory key is present.
            BackupSwitchControl.Visibility = Visibility.Collapsed;
            if (HaspInfo.jeTovarniKlic)
            {
                BackupSwitchControl.Visibility = Visibility.Visible;
                BackupSwitchControl.ToolTip = host.CreateWarningPanel("Aktivní jenom v továrním klíči.\nPro parametry kanálu se použije záložní číslo vypínače");
            }

            PlmnBox.Text = modem.PLMN.ToString();
            EarfcnBox.Text = modem.EARFCN.ToString();
            BandBox.Text = modem.band.ToString();
        }

        /// <summary>
        /// E3 hardware always gets the sVstupovaDeska text, whatever its port. Otherwise the text
        /// depends on both port and type: input boards on ComPort1 give "Com1" and on ComPort2 give
        /// "Com0". vstupDeskaE3 gives "Com2" on either COM port. Other types on ComPort1 give
        /// "Com0" and on ComPort2 give sNenalezeno. Usbtomtb maps to "Com2", USBChipID to "Com3",
        /// and any other port to sNenalezeno.
        /// </summary>
        private string GetDevicePortDescription(ZARIZENIDATA device)
        {
            if (CommonParam.jeZarizeniTypHW_E3(device))
            {
                return CommonCore.Properties.Resources.sVstupovaDeska;
            }
            else
            {
                switch (device.Bit_PORT)
                {
                    case ZARIZENIPORT.ComPort1:
                        switch (device.Typ)
                        {
                            case TYP.vstupniDeska:
                            case TYP.vstupniDesk2:
                            case TYP.vstupnideskWiFi:
                                return "Com" + "1";

                            case TYP.vstupDeskaE3:
                                return "Com" + "2";

                            default:
                                return "Com" + "0";
                        }
                    case ZARIZENIPORT.ComPort2:
                        switch (device.Typ)
                        {
                            case TYP.vstupniDeska:
                            case TYP.vstupniDesk2:
                            case TYP.vstupnideskWiFi:
                                return "Com" + "0";

                            case TYP.vstupDeskaE3:
                                return "Com" + "2";

                            default:
                                return CommonCore.Properties.Resources.sNenalezeno;
                        }
                    case ZARIZENIPORT.Usbtomtb:
                        return "Com" + "2";

                    case ZARIZENIPORT.USBChipID:
                        return "Com" + "3";

                    default:
                        return CommonCore.Properties.Resources.sNenalezeno;
                }
            }
        }

        /// <summary>
        /// Returns every equation (the type this window adds them as) that uses the node's quantity. The
        /// tag must be a VELICINADATA, or the cast throws. The list is empty when the quantity has
        /// no instantaneous value.
        /// </summary>
        private List<ROVNICEDATA> GetEquationsForTag(TreeNodeStructure node)
        {
            List<ROVNICEDATA> vrat = new List<ROVNICEDATA>();

            if (node.Tag.Attrib.MajiOkamzitouHodnotu)
            {
                foreach (ROVNICEDATA itemCislo in node.Tag.OwnerTreeStructure.ListOfAll(x => x.Typ == TYP.dje_zRQUJT_ejd))
                {
                    if (itemCislo.JeVelicinaVRovnici((VELICINADATA)node.Tag))
                    {
                        vrat.Add(itemCislo);
                    }
                }
            }

            return vrat;
        }

        /// <summary>
        /// Works the other way round: the node's tag must be a ROVNICEDATA. The method collects
        /// every tree quantity with an instantaneous value that appears in that equation.
        /// </summary>
        internal List<VELICINADATA> GetQuantitiesForTag(TreeNodeStructure node)
        {
            List<VELICINADATA> vrat = new List<VELICINADATA>();

            foreach (VELICINADATA itemVelicina in ParamTree.ListOfVeliciny(x => x is VELICINADATA))
            {
                if (itemVelicina.Attrib.MajiOkamzitouHodnotu)
                {
                    if (((ROVNICEDATA)node.Tag).JeVelicinaVRovnici(itemVelicina))
                    {
                        vrat.Add(itemVelicina);
                    }
                }
            }

            return vrat;
        }

        /// <summary>
        /// The list view is cleared first, so repeated calls never duplicate rows.
        /// </summary>
        private void FillStatisticsList(System.Windows.Controls.ListView listView)
        {
            listView.Items.Clear();

            DisplayItem itemInventar;
            foreach (OBJEKTCISLODATA objekt in ParamTree.ListOfVeliciny(x => x != null))
            {
                itemInventar = new DisplayItem();
                FillRow(ref itemInventar, objekt);
                // Objects under mj are marked sPocitana and those under statistikaMesicni
                // sStatisticke. Any other parent is cast to ZARIZENIDATA for its port text, so
                // such parents must be devices or the cast throws.
                if (objekt.Parent.Typ == TYP.mj)
                {
                    itemInventar.Description = CommonCore.Properties.Resources.sPocitana;
                }
                else if (objekt.Parent.Typ == TYP.statistikaMesicni)
                {
                    itemInventar.Description = CommonCore.Properties.Resources.sStatisticke;
                }
                else
                {
                    itemInventar.Description = GetDevicePortDescription((ZARIZENIDATA)objekt.Parent);
                }

                listView.Items.Add(itemInventar);
            }
        }
    }
}
