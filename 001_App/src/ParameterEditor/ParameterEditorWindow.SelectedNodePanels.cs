/*
 * Fills the detail area of the parameter editor for the selected tree node, and only while the
 * controller is in parameter connection mode. It has the controller load the node, hides and
 * resets the panels, then chooses a panel set and a loader from the node's type tag, casting the
 * tag to the data class for that type. After the type switch, four checks on which class the tag
 * inherits from add panels that several types share, so one node can get panels from both stages.
 * At the end it stores the tag as the current object and refreshes the GPRS settings and reports.
 */
using System.Windows;
using System.Windows.Controls;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;

#region "ParameterEditorWindow"
namespace ParameterEditor
{
    public sealed partial class ParameterEditorWindow : Window
    {
        private void ApplyNodeDetails()
        {
            // Both conditions are required, because every later step reads Tree.SelectedNode and
            // its Tag without a null check.
            bool jdl = controller.Mode == Devices.ConnectionMode.Param && (Tree.SelectedNode != null);
            if (!jdl)
            {
                return;
            }

            // The controller loads the node before any panel is shown or filled.
            controller.LoadNode(Tree);

            // Panel11 stays collapsed unless the second inheritance check further down makes it
            // visible again.
            Panel11.Visibility = Visibility.Collapsed;
            ResetPanels();
            DetailScroll.Visibility = Visibility.Visible;
            DetailScroll.IsEnabled = true;
            // The header is set from the node text first; the third inheritance check replaces it
            // with the name and designation.
            DetailsGroup.Header = Tree.SelectedNode.Text;
            // Several types share one case. A type that is not listed shows nothing beyond the
            // reset, but it can still get panels from the inheritance checks after the switch.
            switch (Tree.SelectedNode.Tag.Typ)
            {
                case TYP.CITAC:
                case TYP.DERIVACECITAC:
                    ShowMeterPanels();
                    // Each cast assumes the tag's runtime class matches its Typ; a mismatch throws
                    // InvalidCastException.
                    ShowMeterDetails((CITACDATA)Tree.SelectedNode.Tag);
                    break;
                case TYP.CITACKOR:
                    ShowCounterPanels();
                    ShowCounterOrder((CITACKORDATA)Tree.SelectedNode.Tag);
                    break;
                case TYP.CITACROZDIL:
                case TYP.DERIVACECITACROZDIL:
                    ShowCounterPanels();
                    ShowDifferenceCounter((CITACROZDILDATA)Tree.SelectedNode.Tag);
                    break;
                case TYP.CITACTARIF:
                case TYP.DERIVACECITACTARIF:
                    ShowCounterPanels();
                    ShowTariffCounter((CITACTARIFDATA)Tree.SelectedNode.Tag);
                    break;
                case TYP.LOGICKYVSTUP:
                    ShowLogicInputPanels();
                    ShowBinaryDetails((BINARDATA)Tree.SelectedNode.Tag);
                    break;
                case TYP.ANALOGOVYVSTUP:
                    ShowAnalogInputPanels();
                    LoadAnalogInput((ANALOGDATA)Tree.SelectedNode.Tag);
                    break;
                case TYP.LOGICKYVYSTUP:
                case TYP.RELEOUT:
                    ShowLogicOutputPanels();
                    ShowBinaryDetails((BINARDATA)Tree.SelectedNode.Tag);
                    break;
                case TYP.IMPULZNIVYSTUP:
                    ShowImpulseOutputPanels();
                    LoadImpulseOutput((IMPVYSTUPDATA)Tree.SelectedNode.Tag);
                    break;
                case TYP.ANALOGOVYVYSTUP:
                case TYP.TEPLOTA:
                    ShowAnalogOutputPanels();
                    // Analog outputs and TEPLOTA show the output panel set but use the same loader
                    // as analog inputs.
                    LoadAnalogInput((ANALOGDATA)Tree.SelectedNode.Tag);
                    break;
                case TYP.SETPOINT:
                    ShowSetpointPanels();
                    LoadSetpoint((SETPOINTDATA)Tree.SelectedNode.Tag);
                    break;
                case TYP.MODEM:
                    ModemPanel.Visibility = Visibility.Visible;
                    ShowModem((MODEMDATA)Tree.SelectedNode.Tag);
                    ShowGprsSettings();
                    break;
                case TYP.CITACPREPOCET:
                    ShowConvertedCounterPanels();
                    ShowConvertedCounter((CITACPREPDATA)Tree.SelectedNode.Tag);
                    break;
                case TYP.KOEFPREPOCET:
                    ShowCoefficientPanels();
                    ShowCoefficient((KOEFPREPDATA)Tree.SelectedNode.Tag);
                    break;
                case TYP.ROVNICEZOBRAZENIVELICINY:
                    ShowEquationPanels();
                    ShowEquation((ROVNICEDATA)Tree.SelectedNode.Tag);
                    break;
                case TYP.KOMPRES:
                case TYP.KOMPPREP:
                case TYP.KOMPPREPKOREKT:
                    // The three arguments vary by calculation type, for example 1,1,0 here, 1,0,0
                    // for the NAHR counters, 0,1,0 for AKTROZDIL and 1,1,1 for the energy types.
                    ShowCalculationPanels(1, 1, 0);
                    ShowCompression((KOMPRESDATA)Tree.SelectedNode.Tag);
                    break;
                case TYP.DERIVACECITACNAHR:
                    ShowCalculationPanels(1, 0, 0);
                    ShowReplacementCounter((CITACNAHRDATA)Tree.SelectedNode.Tag);
                    break;
                case TYP.DERIVACECITACNAHRPREP:
                    ShowCalculationPanels(1, 0, 0);
                    ShowCounterReplacement((CITACPREPNAHRDATA)Tree.SelectedNode.Tag);
                    break;
                case TYP.AKTROZDIL:
                    ShowCalculationPanels(0, 1, 0);
                    ShowHeating((VYHREVNOSTDATA)Tree.SelectedNode.Tag);
                    break;
                case TYP.MERENIENERGIE:
                case TYP.SPECENERGIEKOMP:
                    ShowCalculationPanels(1, 1, 1);
                    ShowEnergy((ENERGIEDATA)Tree.SelectedNode.Tag);
                    break;
                case TYP.PRUTOKPREP:
                    ShowFlowPreparationPanels();
                    ShowFlowPreparation((PRUTOKPREPDATA)Tree.SelectedNode.Tag);
                    break;
                case TYP.PRUTOK:
                    ShowFlowPanels();
                    ShowFlow((PRUTOKDATA)Tree.SelectedNode.Tag);
                    break;
                case TYP.PRUTPREPZMENAP:
                    ShowCounterPanels();
                    // This type shows counter panels but reads flow-preparation data, and the
                    // third inheritance check also leaves it out of the position label.
                    ShowFlowPreparationDigits((PRUTOKPREPDATA)Tree.SelectedNode.Tag);
                    break;
                case TYP.BINARINPORTPROSPA:
                case TYP.PORTPROSPA:
                case TYP.STPPROSPA:
                case TYP.PORTIOT:
                case TYP.NOISE:
                case TYP.PORTIOTEXT:
                    // These port and noise types have no loader; they only make the channel and
                    // extra panels visible.
                    ChannelWrapPanel.Visibility = Visibility.Visible;
                    ExtraPanel.Visibility = Visibility.Visible;
                    break;
                case TYP.OK:
                    ShowOkNodePanels();
                    ShowOkNode((OKNODATA)Tree.SelectedNode.Tag);
                    break;
                case TYP.DIAGNOSTIKA:
                    ShowDiagnosticPanels();
                    ShowDiagnostic((DIAGNOSTIKADATA)Tree.SelectedNode.Tag);
                    break;
                case TYP.FTPKLIENT:
                    FtpPanel.Visibility = Visibility.Visible;
                    ShowFtpClient((FTPKLIENTDATA)Tree.SelectedNode.Tag);
                    break;
                case TYP.SYNCHRONIZACECASU:
                    Panel173.Visibility = Visibility.Visible;
                    ShowTimeSync((SYNCHRCASUDATA)Tree.SelectedNode.Tag);
                    break;
                case TYP.REGKOMUNIKACNI:
                case TYP.REGTEPLOTA:
                case TYP.REGPRUTOK:
                case TYP.REGPRUTOKO:
                    ShowRegisterPanels();
                    ShowObject(Tree.SelectedNode.Tag);
                    break;
                case TYP.ANALOVBIN:
                case TYP.UCET:
                    Panel85.Visibility = Visibility.Visible;
                    Panel86.Visibility = Visibility.Visible;
                    DurationPanel.Visibility = Visibility.Visible;
                    ShowBinaryQuantity((VELICINABINDATA)Tree.SelectedNode.Tag);
                    // CasTrvani is shown with ToString, so the text follows the current culture.
                    DurationBox.Text = ((VELICINABINDATA)Tree.SelectedNode.Tag).CasTrvani.ToString();
                    break;
                // These four types show nothing in the switch by design; any panels they get come
                // from the inheritance checks.
                case TYP.SIL:
                case TYP.PAR:
                case TYP.IN:
                case TYP.OUT:
                    break;
                case TYP.TEPLOMERSKSYSTEM42:
                    InfoPanel2.Visibility = Visibility.Visible;
                    InfoText.Text = MessageTexts.SystemSensorInfo();
                    break;
                case TYP.TEPLOMERSK421ZRRGTMELCOR1:
                    InfoPanel2.Visibility = Visibility.Visible;
                    InfoText.Text = MessageTexts.CombinedSensorInfo();
                    break;
                case TYP.FYZAISVSTUP:
                case TYP.FYZAIRVSTUP:
                    {
                        // Panels are shown only when the owner structure has child nodes; with
                        // none, this case shows nothing.
                        bool @do = Tree.SelectedNode.Tag.OwnerTreeNodeStructure.Nodes.Count != 0;
                        if (@do)
                        {
                            ShowSensorPanels();
                            // The analog values come from the first child's tag, while the serial
                            // number below comes from the selected node's own tag cast to
                            // TLAKELGASDATA.
                            LoadAnalogInput((ANALOGDATA)Tree.SelectedNode.Tag.OwnerTreeNodeStructure.Nodes[0].Tag);
                            IntegerPanel.Visibility = Visibility.Collapsed;
                            NoteBox.Text = string.Format(StringTable.Get(228635144), ((TLAKELGASDATA)Tree.SelectedNode.Tag).VyrobniCislo);
                            ChannelWrapPanel.Visibility = Visibility.Collapsed;
                            HiddenPanel.Visibility = Visibility.Collapsed;
                            DetailsGroup.Header = Tree.SelectedNode.Text;
                        }
                        break;
                    }
                case TYP.PRISTROJMODBUS:
                    ShowModbusDevicePanels();
                    ShowModbusDevice((PRISTROJMODBUSDATA)Tree.SelectedNode.Tag);
                    break;
            }
            // The class name used for the inheritance check comes from the string table; a tag
            // that passes is treated as ZARIZENIDATA for the rest of this block.
            if (Zaklad.JeTridaZdedena((Tree.SelectedNode.Tag).GetType(), StringTable.Get(228630210)))
            {
                // The change panel appears for types whose type properties do not set
                // HardwarePristroje, and also for TEPLOMERARI even though that flag is set.
                bool i_Con = !Zaklad.DejVlastnostiTypu(Tree.SelectedNode.Tag.Typ).HardwarePristroje || Tree.SelectedNode.Tag.Typ == TYP.TEPLOMERARI;
                if (i_Con)
                {
                    ChangePanel.Visibility = Visibility.Visible;
                    // Only bit 0 of AkcePriZmene drives the checkbox; for example, 3 & 1 = 1
                    // checks it and 2 & 1 = 0 clears it.
                    bool j_Con = (((ZARIZENIDATA)Tree.SelectedNode.Tag).AkcePriZmene & 1) == 1;
                    if (j_Con)
                    {
                        CheckBox05.IsChecked = true;
                    }
                    else
                    {
                        CheckBox05.IsChecked = false;
                    }
                    bool c_Con = Tree.SelectedNode.Tag.Typ == TYP.TEPLOMERARI;
                    if (c_Con)
                    {
                        // The loop runs at most once per child node and stops at the first
                        // non-null result from FindNode; with no children, the temperature panel
                        // stays hidden.
                        for (int i = 0; i < ((ZARIZENIDATA)Tree.SelectedNode.Tag).OwnerTreeNodeStructure.Nodes.Count; i++)
                        {
                            bool found = controller.FindNode(Tree) != null;
                            if (found)
                            {
                                Panel70.Visibility = Visibility.Visible;
                                TemperatureText1.Visibility = Visibility.Visible;
                                // The caption is built from the temperature caption, a
                                // string-table separator and the serial caption, and the value is
                                // the HWMELCOR2DATA temperature serial number formatted through a
                                // string-table format.
                                SetTemperatureText(TemperatureText1, MessageTexts.TemperatureCaption + StringTable.Get(228642830) + MessageTexts.SerialCaption, string.Format(StringTable.Get(228635144), ((HWMELCOR2DATA)Tree.SelectedNode.Tag).VyrobniCisloTeploty), string.Empty, string.Empty);
                                break;
                            }
                        }
                    }
                    bool k_Con = Tree.SelectedNode.Tag.Typ == TYP.PRETLACZINOVYPREHRIV;
                    if (k_Con)
                    {
                        Panel70.Visibility = Visibility.Visible;
                        TemperatureText1.Visibility = Visibility.Visible;
                        TemperatureText2.Visibility = Visibility.Visible;
                        // Two temperature lines are filled, for PT1 and PT2. Their captions differ
                        // only in the string-table suffix appended to each.
                        SetTemperatureText(TemperatureText1, MessageTexts.TemperatureCaption + StringTable.Get(228642830) + MessageTexts.SerialCaption + StringTable.Get(228629955), string.Format(StringTable.Get(228635144), ((TEPLOTA_4WDATA)Tree.SelectedNode.Tag).VyrobniCisloPT1), string.Empty, string.Empty);
                        SetTemperatureText(TemperatureText2, MessageTexts.TemperatureCaption + StringTable.Get(228642830) + MessageTexts.SerialCaption + StringTable.Get(228629962), string.Format(StringTable.Get(228635144), ((TEPLOTA_4WDATA)Tree.SelectedNode.Tag).VyrobniCisloPT2), string.Empty, string.Empty);
                    }
                }

                // The channel panel is shown for every tag of this class, whether or not the
                // change-panel branch ran. The device buttons are initialized before the device
                // list is filled.
                ChannelWrapPanel.Visibility = Visibility.Visible;
                InitDeviceButtons();
                FillDeviceList((ZARIZENIDATA)Tree.SelectedNode.Tag);
            }
            // For this class the Button36 click handler and the channel selection handler are
            // called directly with null event args, so both handlers must cope with a null
            // argument.
            bool uf = Zaklad.JeTridaZdedena((Tree.SelectedNode.Tag).GetType(), StringTable.Get(228634850));
            if (uf)
            {
                Button36_Click(Button36, null);
                ActionsPanel.Visibility = Visibility.Collapsed;
                Panel11.Visibility = Visibility.Visible;
                // Panel11 is made visible before the channel selection handler runs, reversing the
                // collapse done at the start.
                ChannelSelectionChanged(SelectedItem, null);
            }
            // This branch reads the owner structure's Parent tag, so a tag of this class needs a
            // parent node, or a null reference is thrown.
            bool dq = Zaklad.JeTridaZdedena((Tree.SelectedNode.Tag).GetType(), StringTable.Get(228642280));
            if (dq)
            {
                // The position label is left out when the parent is one of the two sensor-system
                // types, and also for PRUTPREPZMENAP and CITACKOR nodes.
                bool i_Con = Tree.SelectedNode.Tag.OwnerTreeNodeStructure.Parent.Tag.Typ != TYP.TEPLOMERSKSYSTEM42 && !(Tree.SelectedNode.Tag.OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.TEPLOMERSK421ZRRGTMELCOR1);
                if (i_Con)
                {
                    bool j_Con = Tree.SelectedNode.Tag.Typ != TYP.PRUTPREPZMENAP && !(Tree.SelectedNode.Tag.Typ == TYP.CITACKOR);
                    if (j_Con)
                    {
                        // The label joins the position header, the parent device name and two
                        // string-table fragments, and the tooltip is built by the controller from
                        // the position object.
                        InfoLabel.Content = GetPositionHeader() + StringTable.Get(228643466) + GetDeviceName((ZARIZENIDATA)Tree.SelectedNode.Tag.OwnerTreeNodeStructure.Parent.Tag) + StringTable.Get(228643473);
                        IntegerPanel.ToolTip = controller.CreateToolTip(GetPositionObject());
                        IntegerPanel.Visibility = Visibility.Visible;
                    }
                }
                Panel13.Visibility = Visibility.Visible;
                TextBox02.Text = ((VELICINADATA)Tree.SelectedNode.Tag).IDVDatabazi.ToString();
                // MaxLength limits user typing to five characters; it does not shorten the text
                // that was just set from IDVDatabazi.
                TextBox02.MaxLength = 5;
                // This replaces the header set earlier with the name, a string-table separator and
                // the designation.
                DetailsGroup.Header = ((VELICINADATA)Tree.SelectedNode.Tag).Nazev + StringTable.Get(228642830) + ((VELICINADATA)Tree.SelectedNode.Tag).Oznaceni;
                NameTextBox.Text = ((VELICINADATA)Tree.SelectedNode.Tag).Nazev;
                DesignationTextBox.Text = ((VELICINADATA)Tree.SelectedNode.Tag).Oznaceni;
                NamePanel.Visibility = Visibility.Visible;
                LabelPanel.Visibility = Visibility.Visible;
            }
            // A fourth inheritance check, again by a class name from the string table, shows the
            // index panel for OBJEKTCISLODATA tags.
            bool pl = Zaklad.JeTridaZdedena((Tree.SelectedNode.Tag).GetType(), StringTable.Get(228645416));
            if (pl)
            {
                IndexPanel.Visibility = Visibility.Visible;
                // Cislo is cast to int and used directly as the combo box index, so each number
                // maps to the item at that position.
                ComboBox01.SelectedIndex = (int)((OBJEKTCISLODATA)Tree.SelectedNode.Tag).Cislo;
                LabelPanel.Visibility = Visibility.Visible;
                DesignationTextBox.Text = ((OBJEKTCISLODATA)Tree.SelectedNode.Tag).Oznaceni;
            }
            // The current object is stored only after every panel has been filled, and the GPRS
            // settings and reports refresh for each node that gets past the mode guard.
            CurrentObject = Tree.SelectedNode.Tag;
            LoadGprsSettings();
            FillReports();
        }
    }
}
#endregion
