/*
 * Builds read-only text reports about the parameter tree's values and units, and toggles a few
 * panels of the parameter window. Each report method pulls objects from ParamTree, fills the four
 * text columns of a new ReportWindow (placeT, floreT, wideT, feltT), and then opens it with
 * ShowDialog. Every column gets exactly one "\r\n"-terminated line per row, so line n of each
 * column belongs to the same entry. ShowGroupedValues relies on BuildRows, and ShowUnitInfo relies
 * on GetUnitTexts. UpdateEncoderVisibility and SetStatus change controls of this window directly
 * and share no state with the reports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonCore;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using System.Windows;
using System.Windows.Controls;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.ParamEditor
{
    /// <summary>
    /// Interaction logic for ParameterWindow.xaml
    /// </summary>
    public sealed partial class ParameterWindow : Window
    {
        /// <summary>
        /// Sorts every non-deleted VELICINADATA into one bucket per type family, then prints the
        /// buckets in a fixed order: analog, pulse, flow inputs, outputs, flow, energy, PPM,
        /// expansion, converted flow, counter, converted counter, others. The switch has no
        /// default, so a value whose Typ is not listed is left out of every bucket and never
        /// appears in the report.
        /// </summary>
        internal void ShowGroupedValues()
        {
            List<VELICINADATA> AnalogInputs = new List<VELICINADATA>();//30,50,56,58
            List<VELICINADATA> PulseInputs = new List<VELICINADATA>();//31,48,51,55,61,62,66
            List<VELICINADATA> PrutokInputs = new List<VELICINADATA>();//70
            List<VELICINADATA> Outputs = new List<VELICINADATA>();//32,52,53,57
            List<VELICINADATA> Prutok = new List<VELICINADATA>();//33
            List<VELICINADATA> PrutokPrep = new List<VELICINADATA>();//34
            List<VELICINADATA> Citac = new List<VELICINADATA>();//35
            List<VELICINADATA> CitacPrep = new List<VELICINADATA>();//68,79
            List<VELICINADATA> Energie = new List<VELICINADATA>();//69
            List<VELICINADATA> PpmModules = new List<VELICINADATA>();//72
            List<VELICINADATA> ExpandModules = new List<VELICINADATA>();//73
            List<VELICINADATA> Others = new List<VELICINADATA>();
            // ToList takes a snapshot of the query before iterating, so the buckets are filled
            // from a fixed set of values.
            foreach (VELICINADATA k in ParamTree.ListOfVeliciny(x => x is VELICINADATA && !x.Zakazano_AsDeleted).ToList())
            {
                TYP typ = k.Typ;
                switch (typ)
                {
                    case TYP.Analog:
                    case TYP.Frequency:
                    case TYP.Analog_MEXICO:
                    case TYP.Analog_EmbeddedExpand_v2:
                        AnalogInputs.Add(k);
                        break;
                    case TYP.Impulse:
                    case TYP.Pulse_IN_Feed:
                    case TYP.Serial_COMPort:
                    case TYP.Serial_Modbus:
                    case TYP.Pulse_IN_AutoFeed:
                    case TYP.Serial_Modbus_SIM4:
                    case TYP.ModbusSimulator_ComPort:
                        PulseInputs.Add(k);
                        break;
                    case TYP.Prutok_INPUT:
                        PrutokInputs.Add(k);
                        break;
                    case TYP.Output_Pulse_2:
                    case TYP.Output_Pulse_088:
                    case TYP.Output_RS485:
                    case TYP.Output_Pulse:
                        Outputs.Add(k);
                        break;
                    case TYP.PrutokPrepocet:
                        PrutokPrep.Add(k);
                        break;
                    case TYP.Citac:
                        Citac.Add(k);
                        break;
                    case TYP.Prutok:
                        Prutok.Add(k);
                        break;
                    case TYP.CitacPrepocet:
                    case TYP.CitacPrepocet_Presetovany:
                        CitacPrep.Add(k);
                        break;
                    case TYP.Energie:
                        Energie.Add(k);
                        break;
                    case TYP.Impulse_PPM_PLKTR: //72
                        PpmModules.Add(k);
                        break;
                    case TYP.Analog_Expand_v2:
                        ExpandModules.Add(k);
                        break;
                    case TYP.Ro_vniCerp:
                    case TYP.VachCerp1:
                    case TYP.VachCerp2:
                    case TYP.Time:
                    case TYP.Impulse_IN_Sort:
                    case TYP.Temperature_Input: //54
                    case TYP.Serial_Sensor:
                    case TYP.Stroming_Sensor:
                    case TYP.UPM_Sensor:
                    case TYP.Serial_Sensoric:
                    case TYP.Serial_Sensoric2:
                    case TYP.Analog_Sensoric:
                    case TYP.TEMPERATURE:
                    case TYP.Pressure:
                    case TYP.DnFlow:
                    case TYP.PressureA:
                    case TYP.DIGITAL_Hall_Sensor:
                    case TYP.DigInput_11_16:
                    case TYP.Obraceci_Klapka:
                    case TYP.BarGraph:
                    case TYP.Math_Module:
                    case TYP.Datum:
                    case TYP.Serial_Sensoric3:
                    case TYP.Counter_UINT_FROM_16bits:
                    case TYP.Compensator:
                    case TYP.Den:
                    case TYP.ProudeniKanalemVHodine:
                    case TYP.Rs485_Direction:
                    case TYP.Preset:
                    case TYP.Stav_Pripojeni:
                    case TYP.Cas_Vypoctu:
                    case TYP.Tag:
                    case TYP.Merici_Objem:
                    case TYP.Ulozeni_Eer:
                    case TYP.Vypln_Obsahu:
                    case TYP.Controler:
                    case TYP.Timer:
                        Others.Add(k);
                        break;
                }
            }


            // hostWindow is passed to the report window so the dialog can be tied to the main
            // window.
            ReportWindow vP = new ReportWindow(hostWindow);
            // BuildRows always returns four strings per row, so indexes 0 to 3 are in range. An
            // empty bucket adds no rows, but pridejKonecRadku is still called after it.
            foreach (List<string> k in BuildRows(AnalogInputs, "ANALOG"))
            {
                vP.placeT.Text += k[0] + "\r\n";
                vP.floreT.Text += k[1] + "\r\n";
                vP.wideT.Text += k[2] + "\r\n";
                vP.feltT.Text += k[3] + "\r\n";
            }
            // pridejKonecRadku is called once after each group, so the groups stay separated in
            // the same way in all four columns.
            vP.pridejKonecRadku();
            foreach (List<string> k in BuildRows(PulseInputs, "PULZY"))
            {
                vP.placeT.Text += k[0] + "\r\n";
                vP.floreT.Text += k[1] + "\r\n";
                vP.wideT.Text += k[2] + "\r\n";
                vP.feltT.Text += k[3] + "\r\n";
            }
            vP.pridejKonecRadku();
            foreach (List<string> k in BuildRows(PrutokInputs, "PRUTOKINPUTS"))
            {
                vP.placeT.Text += k[0] + "\r\n";
                vP.floreT.Text += k[1] + "\r\n";
                vP.wideT.Text += k[2] + "\r\n";
                vP.feltT.Text += k[3] + "\r\n";
            }
            vP.pridejKonecRadku();
            foreach (List<string> k in BuildRows(Outputs, "VYSTUPY"))
            {
                vP.placeT.Text += k[0] + "\r\n";
                vP.floreT.Text += k[1] + "\r\n";
                vP.wideT.Text += k[2] + "\r\n";
                vP.feltT.Text += k[3] + "\r\n";
            }
            vP.pridejKonecRadku();
            foreach (List<string> k in BuildRows(Prutok, "PRUTOK"))
            {
                vP.placeT.Text += k[0] + "\r\n";
                vP.floreT.Text += k[1] + "\r\n";
                vP.wideT.Text += k[2] + "\r\n";
                vP.feltT.Text += k[3] + "\r\n";
            }
            vP.pridejKonecRadku();
            foreach (List<string> k in BuildRows(Energie, "ENERGIE"))
            {
                vP.placeT.Text += k[0] + "\r\n";
                vP.floreT.Text += k[1] + "\r\n";
                vP.wideT.Text += k[2] + "\r\n";
                vP.feltT.Text += k[3] + "\r\n";
            }
            vP.pridejKonecRadku();
            foreach (List<string> k in BuildRows(PpmModules, "PPM"))
            {
                vP.placeT.Text += k[0] + "\r\n";
                vP.floreT.Text += k[1] + "\r\n";
                vP.wideT.Text += k[2] + "\r\n";
                vP.feltT.Text += k[3] + "\r\n";
            }
            vP.pridejKonecRadku();
            foreach (List<string> k in BuildRows(ExpandModules, "EXPANZNI PANELY"))
            {
                vP.placeT.Text += k[0] + "\r\n";
                vP.floreT.Text += k[1] + "\r\n";
                vP.wideT.Text += k[2] + "\r\n";
                vP.feltT.Text += k[3] + "\r\n";
            }
            vP.pridejKonecRadku();
            foreach (List<string> k in BuildRows(PrutokPrep, "PRUTOKPREP"))
            {
                vP.placeT.Text += k[0] + "\r\n";
                vP.floreT.Text += k[1] + "\r\n";
                vP.wideT.Text += k[2] + "\r\n";
                vP.feltT.Text += k[3] + "\r\n";
            }
            vP.pridejKonecRadku();
            foreach (List<string> k in BuildRows(Citac, "CITAC"))
            {
                vP.placeT.Text += k[0] + "\r\n";
                vP.floreT.Text += k[1] + "\r\n";
                vP.wideT.Text += k[2] + "\r\n";
                vP.feltT.Text += k[3] + "\r\n";
            }
            vP.pridejKonecRadku();
            foreach (List<string> k in BuildRows(CitacPrep, "CITACPREP"))
            {
                vP.placeT.Text += k[0] + "\r\n";
                vP.floreT.Text += k[1] + "\r\n";
                vP.wideT.Text += k[2] + "\r\n";
                vP.feltT.Text += k[3] + "\r\n";
            }
            vP.pridejKonecRadku();
            foreach (List<string> k in BuildRows(Others, "Others"))
            {
                vP.placeT.Text += k[0] + "\r\n";
                vP.floreT.Text += k[1] + "\r\n";
                vP.wideT.Text += k[2] + "\r\n";
                vP.feltT.Text += k[3] + "\r\n";
            }

            vP.pridejKonecRadku();

            vP.ShowDialog();

        }
        /// <summary>
        /// Turns one bucket into report rows of [group name, 1-based number, Nazev, Oznaceni], in
        /// ascending Cislo order. An empty list gives an empty result.
        /// </summary>
        internal List<List<string>> BuildRows(List<VELICINADATA> list, string nameList)
        {
            List<string> l;
            List<List<string>> output = new List<List<string>>();
            // newList is the same object as list, not a copy, so the Sort below reorders the
            // caller's bucket in place. That is why the loop over list already sees the sorted
            // order.
            List<VELICINADATA> newList = list;
            newList.Sort((x, y) => x.Cislo.CompareTo(y.Cislo));
            foreach (VELICINADATA k in list)
            {

                l = new List<string>();
                l.Add(nameList);
                // Cislo is shown shifted by one, so a value with Cislo 0 is listed as "1" and
                // Cislo 9 as "10".
                l.Add((k.Cislo + 1).ToString());
                l.Add(k.Nazev);
                l.Add(k.Oznaceni);
                output.Add(l);
            }
            return output;

        }
        /// <summary>
        /// Lists every non-deleted value in ascending Cislo order, showing its database id, Nazev
        /// and Oznaceni. Unlike ShowGroupedValues, it applies no type filter and adds no group
        /// separators.
        /// </summary>
        internal void ShowValuesSorted()
        {
            ReportWindow vP = new ReportWindow(hostWindow);
            List<VELICINADATA> Others = new List<VELICINADATA>();
            foreach (VELICINADATA k in ParamTree.ListOfVeliciny(x => x is VELICINADATA && !x.Zakazano_AsDeleted).ToList())
                Others.Add(k);
            
            Others.Sort((x, y) => x.Cislo.CompareTo(y.Cislo));
            foreach (VELICINADATA k in Others)
            {
                // The first column gets only a line break, which keeps its line count equal to the
                // other three columns so the rows stay aligned.
                vP.placeT.Text += "\r\n";
                vP.floreT.Text += k.IDVDatabazi.ToString() + "\r\n";
                vP.wideT.Text += k.Nazev + "\r\n";
                vP.feltT.Text += k.Oznaceni + "\r\n";
            }
            vP.ShowDialog();

        }
        /// <summary>
        /// Shows, for each numbered object that carries a unit, its name/label text and three forms
        /// of the unit: readable text, one-byte hex and enum hex. Objects that are not
        /// OBJEKTCISLODATA, or that match none of the unit-bearing types, keep an empty wU and are
        /// skipped.
        /// </summary>
        internal void ShowUnitInfo()
        {
            ReportWindow vP = new ReportWindow(hostWindow);
            foreach (OBJEKTDATA k in ParamTree.ListOfAll(null))
            {
                if(k is OBJEKTCISLODATA)
                {
                    List<string> wU = new List<string>();

                    string sOvald = CommonParam.dejNazevOznaceni(k as OBJEKTCISLODATA);

                    // The checks are independent ifs, not else-ifs. If an object matches more than
                    // one of them, the last matching check decides which TypJednotky is shown.
                    if (k is ANALOGDATA)
                    {
                        wU = GetUnitTexts((k as ANALOGDATA).TypJednotky);
                    }
                    if (k is CITACDATA)
                    {
                        wU = GetUnitTexts((k as CITACDATA).TypJednotky);
                    }
                    if (k is CITACPREPDATA)
                    {
                        wU =GetUnitTexts((k as CITACPREPDATA).TypJednotky);
                    }
                    if (k is PRUTOKDATA)
                    {
                        wU=GetUnitTexts((k as PRUTOKDATA).TypJednotky);
                    }
                    if(k is PRUTOKPREPDATA)
                    {
                        wU=GetUnitTexts((k as PRUTOKPREPDATA).TypJednotky);
                    }
                    if(k is ENERGIEDATA)
                    {
                        wU=GetUnitTexts((k as ENERGIEDATA).TypJednotky);
                    }

                    // GetUnitTexts always returns three entries, so once wU is non-empty, indexes
                    // 0 to 2 are safe.
                    if(wU.Count>0)
                    {
                        vP.placeT.Text += sOvald + "\r\n";
                        vP.floreT.Text += wU[0] + "\r\n";
                        vP.wideT.Text += wU[1] + "\r\n";
                        vP.feltT.Text += wU[2] + "\r\n";
                    }
                    
                }
            }
            vP.ShowDialog();

        }
        /// <summary>
        /// Returns exactly three strings for a unit. The first is the resource text from
        /// ResourceString.GetJednotky, or "Not Specified" when the unit is None or has the raw
        /// value 255. The second is the value as a two-digit lowercase hex byte. The third is the
        /// enum's own uppercase hex formatting.
        /// </summary>
        internal List<string> GetUnitTexts(UNIT unit)
        {
            byte btUnit;
            List<string> result=new List<string>();
            if (unit != UNIT.None && (int)unit != 255)
            {
                result.Add(ResourceString.GetJednotky(unit));
            }
            else result.Add("Not Specified");

            // Convert.ToByte throws OverflowException for an underlying value outside 0 to 255, so
            // this line assumes every UNIT value fits in a byte.
            btUnit = Convert.ToByte(unit);
            // Format "x2" pads to two lowercase digits. For example, a raw value of 10 gives
            // "0x0a" and 255 gives "0xff".
            result.Add( "0x" + btUnit.ToString("x2"));
            // Enum format "X" prints the underlying value in uppercase hex, padded to the width of
            // the enum's underlying type. For a byte-sized value of 10 it gives "0A", and for an
            // int-sized one "0000000A".
            result.Add("0x" + ((UNIT)unit).ToString("X"));
            return result;
        }
        /// <summary>
        /// Shows the encoder panel only when the OEM check passes, Vstup is 0, Typ is Output_RS485
        /// and Bit_SmerWiegand is false. On every other path the panel stays collapsed.
        /// </summary>
        internal void UpdateEncoderVisibility(VELICINADATA velicina)
        {
            // Resets the panel at the start so a previously selected value cannot leave it
            // visible. EncoderCheckBox and DetailPanel2 are not reset here, so on the collapsed
            // paths they keep whatever state they had before.
            EncoderPanel.Visibility = Visibility.Collapsed;
            EncoderPanel.IsEnabled = true;
            if (PARAM.Je_OEM_Pakistan(ParamTree.ConstParam.oem))
            {
                if (velicina.Vstup == 0)
                {
                    if (velicina.Typ == TYP.Output_RS485)
                    {
                        if (velicina.Bit_SmerWiegand)
                        {
                            EncoderPanel.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            EncoderPanel.Visibility = Visibility.Visible;
                            // The cast throws InvalidCastException unless the value is a
                            // CITACDATA, so any Output_RS485 value that reaches this line must be
                            // of that class.
                            if (((CITACDATA)velicina).TypEncoderu == TYPENKODERU.Wiegand)
                            {
                                // With a Wiegand encoder, the checkbox is ticked and DetailPanel2
                                // is hidden. Any other encoder type clears the checkbox and shows
                                // DetailPanel2 instead.
                                EncoderCheckBox.IsChecked = true;
                                EncoderPanel.Visibility = Visibility.Visible;
                                DetailPanel2.Visibility = Visibility.Collapsed;
                            }
                            else
                            {
                                EncoderCheckBox.IsChecked = false;
                                EncoderPanel.Visibility = Visibility.Visible;
                                DetailPanel2.Visibility = Visibility.Visible;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Enables or disables the scrollable editor area, and sets the visibility and text of the
        /// no-selection label in one call. The caller chooses the combination, for example disabled
        /// content together with a visible explanatory label.
        /// </summary>
        public void SetStatus(bool enabled, Visibility labelVisibility, string labelText)
        {
            ContentScroller.IsEnabled = enabled;
            NoSelectionLabel.Visibility = labelVisibility;
            NoSelectionLabel.Content = labelText;
        }

    }
}
