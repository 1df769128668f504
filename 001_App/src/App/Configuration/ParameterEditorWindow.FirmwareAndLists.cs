/*
 * Gives the parameter editor window helpers that move data between the shared Tree, Filter and
 * SelectedObject state and its controls. A setpoint's archive flag is mirrored into pairs of
 * diagnostic bits, chosen by which analog or flow object the setpoint reads. Combo boxes get lists
 * built from Tree, narrowed by region and preselected from system data. A gas composition in
 * Tree.SystemData is exported to, or imported from, a one-row table through hostWindow, and
 * firmware checks and texts come from Tree's constant and system data.
 */
namespace App.Configuration {
    public sealed partial class ParameterEditorWindow : System.Windows.Window {

        /// <summary>
        /// Copies setpoint.Bit_ArchivStatus into two diagnostic bits, with status kind 0, for each
        /// known object that the setpoint's data address points at. For example, if the source has
        /// type 30 and equals Filter.Analog2, bits 50 and 51 get the flag and no other bits change.
        /// </summary>
        internal void UpdateDiagnosticStatus(Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA setpoint) {
            Telves.Comms.Core.DataFabric.PARAM.DIAGNOSTIKADATA diagnostics = (Telves.Comms.Core.DataFabric.PARAM.DIAGNOSTIKADATA)(Tree.FindObjectTypCislo(Telves.Comms.Core.Enums.TYP.DIAGNOSTIKADATA, (byte)0));
            // A null address object makes source?.Typ null, which matches no case, so nothing is
            // written.
            Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA source = setpoint.AdresaDatVeliciny.TypCisloObjekt;
            Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA channel1 = Filter.Analog1;
            Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA channel2 = Filter.Analog2;
            Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA channel3 = Filter.Analog3;
            Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA channel4 = Filter.Analog4;
            // Both flow objects are looked up once, before the switch, so that case 34 and case 35
            // can share one body.
            Telves.Comms.Core.DataFabric.PARAM.PRUTOKDATA flow = (Telves.Comms.Core.DataFabric.PARAM.PRUTOKDATA)(Tree.FindObjectTypCislo((Telves.Comms.Core.Enums.TYP)34, (byte)0));
            Telves.Comms.Core.DataFabric.PARAM.PRUTOKPREPDATA correctedFlow = (Telves.Comms.Core.DataFabric.PARAM.PRUTOKPREPDATA)(Tree.FindObjectTypCislo((Telves.Comms.Core.Enums.TYP)35, (byte)0));
            // Inside a case, every channel is tested on its own rather than through else-if. If
            // more than one configured channel equals the source, each matching pair of bits is
            // written.
            switch (source?.Typ) {
                case (Telves.Comms.Core.Enums.TYP)(30): 
                    // The null test keeps an unconfigured channel from matching; equality uses the
                    // type's == operator.
                    if (channel1 != null && channel1 == source) {
                        diagnostics.SetStav((Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS)0, 34, setpoint.Bit_ArchivStatus);
                        diagnostics.SetStav((Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS)0, 35, setpoint.Bit_ArchivStatus);
                    }
                    if (channel2 != null && channel2 == source) {
                        diagnostics.SetStav((Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS)0, 50, setpoint.Bit_ArchivStatus);
                        diagnostics.SetStav((Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS)0, 51, setpoint.Bit_ArchivStatus);
                    }
                    if (channel3 != null && channel3 == source) {
                        diagnostics.SetStav((Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS)0, 39, setpoint.Bit_ArchivStatus);
                        diagnostics.SetStav((Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS)0, 40, setpoint.Bit_ArchivStatus);
                    }
                    if (channel4 != null && channel4 == source) {
                        diagnostics.SetStav((Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS)0, 55, setpoint.Bit_ArchivStatus);
                        diagnostics.SetStav((Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS)0, 56, setpoint.Bit_ArchivStatus);
                    }
                    break;
                // Types 34 and 35 share one body, so a source of either type is tested against
                // both flow and correctedFlow.
                case (Telves.Comms.Core.Enums.TYP)(34): 
                case (Telves.Comms.Core.Enums.TYP)(35): 
                    if (flow != null && flow == source) {
                        diagnostics.SetStav((Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS)0, 42, setpoint.Bit_ArchivStatus);
                        diagnostics.SetStav((Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS)0, 43, setpoint.Bit_ArchivStatus);
                    }
                    if (correctedFlow != null && correctedFlow == source) {
                        diagnostics.SetStav((Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS)0, 44, setpoint.Bit_ArchivStatus);
                        diagnostics.SetStav((Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS)0, 45, setpoint.Bit_ArchivStatus);
                    }
                    break;
            }
        }

        /// <summary>
        /// Shared click handler for four clear buttons. The sender picks the box, and the box is
        /// emptied before ApplyTextEdit runs, so the edit applies the empty text. Passing true is
        /// the same for all four buttons.
        /// </summary>
        private void OnClearButtonClick(object sender, System.Windows.RoutedEventArgs e) {
            if (sender == ActionButton202) {
                this.FirstValueBox.Text = string.Empty;
                ApplyTextEdit(FirstValueBox, true);
            }
            if (sender == ActionButton205) {
                this.DesignationBox.Text = string.Empty;
                ApplyTextEdit(DesignationBox, true);
            }
            if (sender == ActionButton445) {
                this.Log0TextBox.Text = string.Empty;
                ApplyTextEdit(Log0TextBox, true);
            }
            if (sender == ActionButton448) {
                this.FourthValueBox.Text = string.Empty;
                ApplyTextEdit(FourthValueBox, true);
            }
        }

        /// <summary>
        /// The main-counter caption is appended to DetailGroup.Header, not written over it. Each
        /// matching call therefore adds it again unless the header was reset in between.
        /// </summary>
        internal void ApplyMainCounterHeader(Telves.Comms.Core.DataFabric.PARAM.CITACDATA counter) {
            if (Filter.Counter1 != null && Filter.Counter1 == counter) DetailGroup.Header += $" ({CommonCore.Properties.Resources.sHlavniCitac})";
        }

        /// <summary>
        /// Runs two passes over ComboBoxItems whose Tag holds an integer. Convert.ToInt32 gives 0
        /// for a null Tag and throws on text that isn't a number.
        /// </summary>
        internal void FillSetpointItems(System.Windows.Controls.ComboBox combo) {
            for (int i = 0; i < combo.Items.Count; i++) {
                // Every item is first made Visible again, so items collapsed by an earlier call
                // come back before the region test runs.
                int VstupKanalu = System.Convert.ToInt32(((System.Windows.Controls.ComboBoxItem)combo.Items[i]).Tag);
                ((System.Windows.Controls.ComboBoxItem)combo.Items[i]).Visibility = System.Windows.Visibility.Visible;
                // Items tagged 6 or 7 stay visible only when Tree.SystemData.RegionPouziti
                // includes region value 4. Otherwise they are collapsed.
                if (VstupKanalu == 6 ||
                    VstupKanalu == 7) {
                    if (Telves.Comms.Core.Enums.In(Tree.SystemData.RegionPouziti, (Telves.Comms.Core.Enums.REGIONPOUZITI)4)) {
                        ((System.Windows.Controls.ComboBoxItem)combo.Items[i]).Visibility = System.Windows.Visibility.Visible;
                    }
                    else {
                        ((System.Windows.Controls.ComboBoxItem)combo.Items[i]).Visibility = System.Windows.Visibility.Collapsed;
                    }
                }
            }
            // Selects the first item whose tag equals Tree.SystemData.PocetCelychMistObjemPrep,
            // whether or not that item is visible. For tags 5, 6 and 7 and a value of 6, index 1
            // is selected.
            for (int i = 0; i < combo.Items.Count; i++) {
                int VstupKanalu = System.Convert.ToInt32(((System.Windows.Controls.ComboBoxItem)combo.Items[i]).Tag);
                if (VstupKanalu == Tree.SystemData.PocetCelychMistObjemPrep) {
                    combo.SelectedIndex = i;
                    break;
                }
                else {
                    // Each item that doesn't match clears the selection, so with no match the
                    // combo ends at -1. An empty combo keeps its old selection because the loop
                    // body never runs.
                    combo.SelectedIndex = -1;
                }
            }
        }

        /// <summary>
        /// Handles both lab data buttons. XK is the kind key passed to both import and export.
        /// </summary>
        private void OnLabDataButtonClick(object sender, System.Windows.RoutedEventArgs e) {
            string XK = "P";
            if (sender == ActionButton352) {
                // The import and export lists hold the same 21 column names in the same order. A
                // column added to one list must be added to the other, or the import will not find
                // it.
                var Rek = hostWindow.ImportDataFile(XK);
                if (Rek.Success) {
                    System.Data.DataTable rekDt = Rek.Table;
                    // Only the first row is read, so an empty table throws here. The cells hold
                    // the texts the export below writes, which Convert.ToSingle parses in the
                    // current culture. Any one failure leaves the earlier fields already assigned.
                    Tree.SystemData.C1H4 = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<object>(rekDt.Rows[0], "C1H4"));
                    Tree.SystemData.N2_H2 = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<object>(rekDt.Rows[0], "N2_H2"));
                    Tree.SystemData.CO2 = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<object>(rekDt.Rows[0], "CO2"));
                    Tree.SystemData.C2H6 = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<object>(rekDt.Rows[0], "C2H6"));
                    Tree.SystemData.C3H8 = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<object>(rekDt.Rows[0], "C3H8"));
                    Tree.SystemData.H2O = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<object>(rekDt.Rows[0], "H2O"));
                    Tree.SystemData.H2S = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<object>(rekDt.Rows[0], "H2S"));
                    Tree.SystemData.H2 = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<object>(rekDt.Rows[0], "H2"));
                    Tree.SystemData.CO = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<object>(rekDt.Rows[0], "CO"));
                    Tree.SystemData.O2 = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<object>(rekDt.Rows[0], "O2"));
                    Tree.SystemData.iC4H10 = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<object>(rekDt.Rows[0], "iC4H10"));
                    Tree.SystemData.nC4H10 = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<object>(rekDt.Rows[0], "nC4H10"));
                    Tree.SystemData.iC5H12 = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<object>(rekDt.Rows[0], "iC5H12"));
                    Tree.SystemData.nC5H12 = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<object>(rekDt.Rows[0], "nC5H12"));
                    Tree.SystemData.C6H14 = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<object>(rekDt.Rows[0], "C6H14"));
                    Tree.SystemData.C7H16 = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<object>(rekDt.Rows[0], "C7H16"));
                    Tree.SystemData.C8H18 = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<object>(rekDt.Rows[0], "C8H18"));
                    Tree.SystemData.C9H20 = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<object>(rekDt.Rows[0], "C9H20"));
                    Tree.SystemData.C10H22 = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<object>(rekDt.Rows[0], "C10H22"));
                    Tree.SystemData.He = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<object>(rekDt.Rows[0], "He"));
                    Tree.SystemData.Ar = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<object>(rekDt.Rows[0], "Ar"));
                    // Refreshing only after all 21 fields are set means the views see one whole
                    // composition, not a partly updated one.
                    LoadGasComposition();
                    UpdateSummary();
                    RefreshAll();
                    // The log message is shown only on success. A failed import returns without
                    // changing any field or message.
                    hostWindow.ShowLogMessage(Rek.Message);
                }
            }
            else if (sender == ActionButton353) {
                // Builds a one-row table that has one column per composition field, each column
                // created by AddTypedColumn with the "VOM" argument.
                System.Data.DataTable dtColumnz = new System.Data.DataTable();
                hostWindow.AddTypedColumn(dtColumnz, "C1H4", "VOM");
                hostWindow.AddTypedColumn(dtColumnz, "N2_H2", "VOM");
                hostWindow.AddTypedColumn(dtColumnz, "CO2", "VOM");
                hostWindow.AddTypedColumn(dtColumnz, "C2H6", "VOM");
                hostWindow.AddTypedColumn(dtColumnz, "C3H8", "VOM");
                hostWindow.AddTypedColumn(dtColumnz, "H2O", "VOM");
                hostWindow.AddTypedColumn(dtColumnz, "H2S", "VOM");
                hostWindow.AddTypedColumn(dtColumnz, "H2", "VOM");
                hostWindow.AddTypedColumn(dtColumnz, "CO", "VOM");
                hostWindow.AddTypedColumn(dtColumnz, "O2", "VOM");
                hostWindow.AddTypedColumn(dtColumnz, "iC4H10", "VOM");
                hostWindow.AddTypedColumn(dtColumnz, "nC4H10", "VOM");
                hostWindow.AddTypedColumn(dtColumnz, "iC5H12", "VOM");
                hostWindow.AddTypedColumn(dtColumnz, "nC5H12", "VOM");
                hostWindow.AddTypedColumn(dtColumnz, "C6H14", "VOM");
                hostWindow.AddTypedColumn(dtColumnz, "C7H16", "VOM");
                hostWindow.AddTypedColumn(dtColumnz, "C8H18", "VOM");
                hostWindow.AddTypedColumn(dtColumnz, "C9H20", "VOM");
                hostWindow.AddTypedColumn(dtColumnz, "C10H22", "VOM");
                hostWindow.AddTypedColumn(dtColumnz, "He", "VOM");
                hostWindow.AddTypedColumn(dtColumnz, "Ar", "VOM");
                System.Data.DataRow Row1 = dtColumnz.NewRow();
                // Values are stored as ToString text in the current culture, which is what the
                // import parses back with Convert.ToSingle.
                Row1["C1H4"] = Tree.SystemData.C1H4.ToString();
                Row1["N2_H2"] = Tree.SystemData.N2_H2.ToString();
                Row1["CO2"] = Tree.SystemData.CO2.ToString();
                Row1["C2H6"] = Tree.SystemData.C2H6.ToString();
                Row1["C3H8"] = Tree.SystemData.C3H8.ToString();
                Row1["H2O"] = Tree.SystemData.H2O.ToString();
                Row1["H2S"] = Tree.SystemData.H2S.ToString();
                Row1["H2"] = Tree.SystemData.H2.ToString();
                Row1["CO"] = Tree.SystemData.CO.ToString();
                Row1["O2"] = Tree.SystemData.O2.ToString();
                Row1["iC4H10"] = Tree.SystemData.iC4H10.ToString();
                Row1["nC4H10"] = Tree.SystemData.nC4H10.ToString();
                Row1["iC5H12"] = Tree.SystemData.iC5H12.ToString();
                Row1["nC5H12"] = Tree.SystemData.nC5H12.ToString();
                Row1["C6H14"] = Tree.SystemData.C6H14.ToString();
                Row1["C7H16"] = Tree.SystemData.C7H16.ToString();
                Row1["C8H18"] = Tree.SystemData.C8H18.ToString();
                Row1["C9H20"] = Tree.SystemData.C9H20.ToString();
                Row1["C10H22"] = Tree.SystemData.C10H22.ToString();
                Row1["He"] = Tree.SystemData.He.ToString();
                Row1["Ar"] = Tree.SystemData.Ar.ToString();
                dtColumnz.Rows.Add(Row1);
                // The export title joins XK, " VOM: " and the current time as formatted by
                // hostWindow.FormatDateLong.
                hostWindow.ExportTable(XK, dtColumnz, XK + " VOM: " + hostWindow.FormatDateLong(System.DateTime.Now));
            }
        }

        /// <summary>
        /// Writes to the modem object on every password change event, so the stored PIN or Heslo
        /// always holds the box's current text. SelectedObject must be MODEMDATA, or the cast
        /// throws.
        /// </summary>
        private void OnPasswordChanged(object sender, System.Windows.RoutedEventArgs e) {
            if (sender == PinPasswordBox) ((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)(SelectedObject)).PIN = PinPasswordBox.Password;
            if (sender == ModemPasswordBox) ((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)(SelectedObject)).Heslo = ModemPasswordBox.Password;
        }

        /// <summary>
        /// True for iVerzeSW in [1.22, 1.99] or [2.22, 2.99], both ends included. For example, 1.21
        /// and 2.995 give false, and 2.5 gives true.
        /// </summary>
        internal bool IsFirmwareVersionRangeA(Telves.Comms.Core.DataFabric.PARAM.TreeStructure tree) {
            double fw = tree.ConstParam.iVerzeSW;
            if (fw >= 1.22 && fw <= 1.99 || fw >= 2.22 && fw <= 2.99) return true; else return false;
        }

        /// <summary>
        /// Like the check above, but the ranges start at 1.2 and 2.2. Every version in range A is
        /// also in range B; 1.21, for example, passes B but fails A.
        /// </summary>
        internal bool IsFirmwareVersionRangeB(Telves.Comms.Core.DataFabric.PARAM.TreeStructure tree) {
            double fw = tree.ConstParam.iVerzeSW;
            if (fw >= 1.2 && fw <= 1.99 || fw >= 2.2 && fw <= 2.99) return true; else return false;
        }

        /// <summary>
        /// Fills the text, CRC and key fields for firmware A, L and M from one
        /// CommonParam.dejInfoFW result, so all nine fields come from the same call.
        /// </summary>
        internal void ShowFirmwareInfo(Telves.Comms.Core.DataFabric.PARAM.TreeStructure tree) {
            var InfoFW = CommonCore.CommonParam.dejInfoFW(tree);
            FieldLabel474.Content = InfoFW.text_A;
            FieldLabel477.Content = InfoFW.text_L;
            FieldLabel481.Content = InfoFW.text_M;
            FirmwareACrcBox.Text = InfoFW.crc_A;
            FirmwareLCrcBox.Text = InfoFW.crc_L;
            FirmwareMCrcBox.Text = InfoFW.crc_M;
            // pokud je TovarniKlic=true, pak je jenom TovarniKlic
            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic) {
                // Shows the factory key values when the HASP info reports jeTovarniKlic.
                FirmwareAKeyBox.Text = InfoFW.fw_A_key;
                FirmwareLKeyBox.Text = InfoFW.fw_L_key;
                FirmwareMKeyBox.Text = InfoFW.fw_M_key;
            }
            else {
                FirmwareAKeyBox.Text = InfoFW.fw_A;
                FirmwareLKeyBox.Text = InfoFW.fw_L;
                FirmwareMKeyBox.Text = InfoFW.fw_M;
            }
        }

        /// <summary>
        /// Builds a prefix from the first byte of Tree.SystemData.VerzeTelvesuRaw, then adds a
        /// space and VerzeTelvesu. For example, byte 3 gives "Telveska v1 " followed by the
        /// version. A byte outside 1 to 5 leaves the prefix empty, so the result starts with a
        /// space.
        /// </summary>
        public string GetTelvesVersionText() {
            string VerzeModulu = string.Empty;
            // The raw array must have at least one element, or indexing it throws.
            switch (Tree.SystemData.VerzeTelvesuRaw[0]) {
                case 1:
                    VerzeModulu = "Telveska no pinout";
                    break;
                case 2:
                    VerzeModulu = "Telveska v0";
                    break;
                case 3:
                    VerzeModulu = "Telveska v1";
                    break;
                case 4:
                    VerzeModulu = "Telveska v2";
                    break;
                case 5:
                    VerzeModulu = "Telveska v3";
                    break;
                default:
                    break;
            }
            return VerzeModulu + " " + Tree.SystemData.VerzeTelvesu;
        }

        /// <summary>
        /// Each call returns a new ListStructure, filled by NaplnNastavComboVazby with kind, objekt
        /// and false. Callers therefore never share one list.
        /// </summary>
        internal Telves.Comms.Core.DataFabric.PARAM.ListStructure CreateComboItems(int kind, Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA objekt) {
            Telves.Comms.Core.DataFabric.PARAM.ListStructure items = new Telves.Comms.Core.DataFabric.PARAM.ListStructure();
            Telves.Comms.Core.DataFabric.PARAM.NaplnNastavComboVazby(items, kind, objekt, false);
            return items;
        }

        internal Telves.Comms.Core.DataFabric.PARAM.ListStructure GetValueListItems() {
            Telves.Comms.Core.DataFabric.PARAM.ListStructure items = new Telves.Comms.Core.DataFabric.PARAM.ListStructure();
            // Keeps only VELICINADATA objects whose type is not DIAGNOSTIKADATA, OBJEMPREPDATA or
            // VSTUPSNAPSHOT_CNT. Items that pass keep the order Tree returns them in.
            System.Collections.Generic.List<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA> values = Tree.ListOfVeliciny(null);
            foreach (Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA value in values) {
                if (value is Telves.Comms.Core.DataFabric.PARAM.VELICINADATA && !Telves.Comms.Core.Enums.In(value.Typ, Telves.Comms.Core.Enums.TYP.DIAGNOSTIKADATA, Telves.Comms.Core.Enums.TYP.OBJEMPREPDATA, Telves.Comms.Core.Enums.TYP.VSTUPSNAPSHOT_CNT)) {
                    Telves.Comms.Core.DataFabric.PARAM.ListNodeStructure node = new Telves.Comms.Core.DataFabric.PARAM.ListNodeStructure();
                    node.Text = CommonCore.CommonParam.dejNazevOznaceni(value);
                    // The Tag holds the data object itself, so a selected node leads straight back
                    // to the object it shows.
                    node.Tag = value;
                    items.Items.Add(node);
                }
            }
            return items;
        }

        internal Telves.Comms.Core.DataFabric.PARAM.ListStructure GetFilteredValueItems() {
            Telves.Comms.Core.DataFabric.PARAM.ListStructure items = new Telves.Comms.Core.DataFabric.PARAM.ListStructure();
            // The predicate keeps items of type 51, and foreach casts each one to VELICINADATA.
            // Any item of another class would throw InvalidCastException.
            foreach (Telves.Comms.Core.DataFabric.PARAM.VELICINADATA value in Tree.ListOfVeliciny(item => Telves.Comms.Core.Enums.In(item.Typ, (Telves.Comms.Core.Enums.TYP)51))) {
                Telves.Comms.Core.DataFabric.PARAM.ListNodeStructure node = new Telves.Comms.Core.DataFabric.PARAM.ListNodeStructure();
                node.Text = CommonCore.CommonParam.dejNazevOznaceni(value);
                node.Tag = value;
                items.Items.Add(node);
            }
            return items;
        }

        /// <summary>
        /// Only ChoiceBox573 and ChoiceBox575 are handled; any other combo is left unchanged.
        /// SelectedObject must be SETPOINTDATA for either of them.
        /// </summary>
        internal void UpdateAddressCombo(System.Windows.Controls.ComboBox combo) {
            if (combo == ChoiceBox573 || combo == ChoiceBox575) {
                Telves.Comms.Core.DataFabric.PARAM.ADRESATYPCISLO adr3 = new Telves.Comms.Core.DataFabric.PARAM.ADRESATYPCISLO();
                if (combo == ChoiceBox573) {
                    // ChoiceBox573 shows the first data address and ChoiceBox575 the second. The
                    // new ADRESATYPCISLO created above is replaced in both branches.
                    adr3 = ((Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)(SelectedObject)).AdresaDatVeliciny;
                }
                else {
                    adr3 = ((Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)(SelectedObject)).AdresaDatVeliciny2;
                }
                // FindAddressItem is given the combo together with the address picked from the
                // setpoint above.
                FindAddressItem(combo, adr3);
            }
        }
    }
}
