/*
 * Moves a 21-component gas composition between the shared parameter tree and a one-row table,
 * using the host window to import, export and report. It also copies modem PIN and password
 * entries into the selected object, sorts the firmware version number into ranges, and shows
 * firmware titles, CRCs and version strings. It builds a version label from a raw code byte and
 * registers this window as the host's active report window when it is activated. The handlers use
 * hostWindow, ParamTree and SelectedObject without null checks, so these must be set before any
 * handler runs.
 */
#pragma warning disable 1591

namespace App.ParamEditor {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;

    public sealed partial class ParameterWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        
        /// <summary>
        /// Host that provides the import, export, column and message helpers, and that records
        /// which report window is active.
        /// </summary>
        private MainWindow hostWindow;

        /// <summary>
        /// Shared parameter tree: SystemData holds the gas fractions and version fields, and
        /// ConstParam holds the firmware version number.
        /// </summary>
        public Telves.Comms.Core.DataFabric.PARAM.TreeStructure ParamTree;

        /// <summary>
        /// OnPasswordChanged casts this directly to MODEMDATA, so it must be a modem object while
        /// either password box can change.
        /// </summary>
        public Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA SelectedObject;
        
        /// <summary>
        /// One handler serves both buttons and tells them apart by sender reference; a sender can
        /// match only one of the two checks.
        /// </summary>
        private void OnActionClick(object sender, System.Windows.RoutedEventArgs e) {
            if ((sender == this.ReadButton)) {
                // If the import does not succeed, nothing in the tree changes and this method
                // shows no message.
                AppConstants.ImportResult importResult = this.hostWindow.ImportKeyFile("comms");
                if ((importResult.Success == true)) {
                    // Only the first row is read, so an empty table throws on Rows[0].
                    // Field<float> unboxes the stored value, so each named column must exist and
                    // hold a float.
                    System.Data.DataTable table = importResult.Table;
                    this.ParamTree.SystemData.C1H4 = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<float>(table.Rows[0], "C1H4"));
                    // The table's N2 column fills the N2_H2 property, and export writes N2_H2 back
                    // under N2, so an exported file imports to the same value.
                    this.ParamTree.SystemData.N2_H2 = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<float>(table.Rows[0], "N2"));
                    this.ParamTree.SystemData.CO2 = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<float>(table.Rows[0], "CO2"));
                    this.ParamTree.SystemData.C2H6 = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<float>(table.Rows[0], "C2H6"));
                    this.ParamTree.SystemData.C3H8 = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<float>(table.Rows[0], "C3H8"));
                    this.ParamTree.SystemData.H2O = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<float>(table.Rows[0], "H2O"));
                    this.ParamTree.SystemData.H2S = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<float>(table.Rows[0], "H2S"));
                    this.ParamTree.SystemData.H2 = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<float>(table.Rows[0], "H2"));
                    this.ParamTree.SystemData.CO = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<float>(table.Rows[0], "CO"));
                    this.ParamTree.SystemData.O2 = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<float>(table.Rows[0], "O2"));
                    this.ParamTree.SystemData.iC4H10 = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<float>(table.Rows[0], "iC4H10"));
                    this.ParamTree.SystemData.nC4H10 = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<float>(table.Rows[0], "nC4H10"));
                    this.ParamTree.SystemData.iC5H12 = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<float>(table.Rows[0], "iC5H12"));
                    this.ParamTree.SystemData.nC5H12 = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<float>(table.Rows[0], "nC5H12"));
                    this.ParamTree.SystemData.C6H14 = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<float>(table.Rows[0], "C6H14"));
                    this.ParamTree.SystemData.C7H16 = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<float>(table.Rows[0], "C7H16"));
                    this.ParamTree.SystemData.C8H18 = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<float>(table.Rows[0], "C8H18"));
                    this.ParamTree.SystemData.C9H20 = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<float>(table.Rows[0], "C9H20"));
                    this.ParamTree.SystemData.C10H22 = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<float>(table.Rows[0], "C10H22"));
                    this.ParamTree.SystemData.He = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<float>(table.Rows[0], "He"));
                    this.ParamTree.SystemData.Ar = System.Convert.ToSingle(System.Data.DataRowExtensions.Field<float>(table.Rows[0], "Ar"));
                    // The views are refreshed only after all 21 values are assigned, so the
                    // fraction display, summary and validation all see the complete new
                    // composition.
                    this.ShowGasFractions();
                    this.UpdateCompositionSummary();
                    this.RefreshValidation();
                    this.hostWindow.ShowMessage(importResult.Message);
                }
            }
            // Export builds a table with the same 21 column names that import reads, so an
            // exported file can be imported again.
            if ((sender == this.ExportButton)) {
                System.Data.DataTable exportTable = new System.Data.DataTable();
                this.hostWindow.AddColumn(exportTable, "C1H4", "system");
                this.hostWindow.AddColumn(exportTable, "N2", "system");
                this.hostWindow.AddColumn(exportTable, "CO2", "system");
                this.hostWindow.AddColumn(exportTable, "C2H6", "system");
                this.hostWindow.AddColumn(exportTable, "C3H8", "system");
                this.hostWindow.AddColumn(exportTable, "H2O", "system");
                this.hostWindow.AddColumn(exportTable, "H2S", "system");
                this.hostWindow.AddColumn(exportTable, "H2", "system");
                this.hostWindow.AddColumn(exportTable, "CO", "system");
                this.hostWindow.AddColumn(exportTable, "O2", "system");
                this.hostWindow.AddColumn(exportTable, "iC4H10", "system");
                this.hostWindow.AddColumn(exportTable, "nC4H10", "system");
                this.hostWindow.AddColumn(exportTable, "iC5H12", "system");
                this.hostWindow.AddColumn(exportTable, "nC5H12", "system");
                this.hostWindow.AddColumn(exportTable, "C6H14", "system");
                this.hostWindow.AddColumn(exportTable, "C7H16", "system");
                this.hostWindow.AddColumn(exportTable, "C8H18", "system");
                this.hostWindow.AddColumn(exportTable, "C9H20", "system");
                this.hostWindow.AddColumn(exportTable, "C10H22", "system");
                this.hostWindow.AddColumn(exportTable, "He", "system");
                this.hostWindow.AddColumn(exportTable, "Ar", "system");
                // The row is created after every column is added, so it carries all 21 columns.
                System.Data.DataRow row = exportTable.NewRow();
                // Values are stored as text using the current culture, so 0.5f may be written as
                // "0.5" or "0,5" depending on regional settings.
                row["C1H4"] = this.ParamTree.SystemData.C1H4.ToString();
                row["N2"] = this.ParamTree.SystemData.N2_H2.ToString();
                row["CO2"] = this.ParamTree.SystemData.CO2.ToString();
                row["C2H6"] = this.ParamTree.SystemData.C2H6.ToString();
                row["C3H8"] = this.ParamTree.SystemData.C3H8.ToString();
                row["H2O"] = this.ParamTree.SystemData.H2O.ToString();
                row["H2S"] = this.ParamTree.SystemData.H2S.ToString();
                row["H2"] = this.ParamTree.SystemData.H2.ToString();
                row["CO"] = this.ParamTree.SystemData.CO.ToString();
                row["O2"] = this.ParamTree.SystemData.O2.ToString();
                row["iC4H10"] = this.ParamTree.SystemData.iC4H10.ToString();
                row["nC4H10"] = this.ParamTree.SystemData.nC4H10.ToString();
                row["iC5H12"] = this.ParamTree.SystemData.iC5H12.ToString();
                row["nC5H12"] = this.ParamTree.SystemData.nC5H12.ToString();
                row["C6H14"] = this.ParamTree.SystemData.C6H14.ToString();
                row["C7H16"] = this.ParamTree.SystemData.C7H16.ToString();
                row["C8H18"] = this.ParamTree.SystemData.C8H18.ToString();
                row["C9H20"] = this.ParamTree.SystemData.C9H20.ToString();
                row["C10H22"] = this.ParamTree.SystemData.C10H22.ToString();
                row["He"] = this.ParamTree.SystemData.He.ToString();
                row["Ar"] = this.ParamTree.SystemData.Ar.ToString();
                exportTable.Rows.Add(row);
                // The suggested name is "comms-" followed by the host's formatting of the current
                // local time.
                this.hostWindow.ExportTable("comms", exportTable, ("comms" + ("-" + this.hostWindow.FormatLongDate(System.DateTime.Now))));
            }
        }
        
        /// <summary>
        /// Each change in a password box is copied at once as plain text into the modem object's
        /// PIN or Heslo.
        /// </summary>
        private void OnPasswordChanged(object sender, System.Windows.RoutedEventArgs e) {
            if ((sender == this.PinBox)) {
                ((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)(this.SelectedObject)).PIN = this.PinBox.Password;
            }
            if ((sender == this.PasswordBox)) {
                ((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)(this.SelectedObject)).Heslo = this.PasswordBox.Password;
            }
        }
        
        /// <summary>
        /// The version is true inside [1.22, 1.99] or [2.22, 2.99]. For example, 1.25 gives true,
        /// while 1.21, 2.0 and 3.0 give false.
        /// </summary>
        internal bool IsExtendedVersion(Telves.Comms.Core.DataFabric.PARAM.TreeStructure tree) {
            double version = tree.ConstParam.iVerzeSW;
            if ((((version >= 1.22) 
                        && (version <= 1.99)) 
                        || ((version >= 2.22) 
                        && (version <= 2.99)))) {
                return true;
            }
            else {
                return false;
            }
        }
        
        /// <summary>
        /// The lower bounds are 1.2 and 2.2, so every version that IsExtendedVersion accepts is
        /// accepted here too. A version such as 1.21 passes here but fails IsExtendedVersion.
        /// </summary>
        internal bool IsStandardVersion(Telves.Comms.Core.DataFabric.PARAM.TreeStructure tree) {
            double version = tree.ConstParam.iVerzeSW;
            if ((((version >= 1.2) 
                        && (version <= 1.99)) 
                        || ((version >= 2.2) 
                        && (version <= 2.99)))) {
                return true;
            }
            else {
                return false;
            }
        }
        
        /// <summary>
        /// The info record supplies three parallel sets, A, L and M, each with a title, CRC and
        /// firmware string, and each set is copied into its own controls.
        /// </summary>
        internal void ShowFirmwareInfo(Telves.Comms.Core.DataFabric.PARAM.TreeStructure tree) {
            CommonCore.CommonParam.InfoFW info = CommonCore.CommonParam.dejInfoFW(tree);
            this.TitleA.Content = info.text_A;
            this.TitleL.Content = info.text_L;
            this.TitleM.Content = info.text_M;
            this.CrcA.Text = info.crc_A;
            this.CrcL.Text = info.crc_L;
            this.CrcM.Text = info.crc_M;
            // When AHoHASP.HASP.HaspInfo.jeTovarniKlic is true, the fw_*_key strings are shown
            // instead of fw_*. Titles and CRCs are the same either way.
            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic) {
                this.FirmwareA.Text = info.fw_A_key;
                this.FirmwareL.Text = info.fw_L_key;
                this.FirmwareM.Text = info.fw_M_key;
            }
            else {
                this.FirmwareA.Text = info.fw_A;
                this.FirmwareL.Text = info.fw_L;
                this.FirmwareM.Text = info.fw_M;
            }
        }
        
        /// <summary>
        /// The first byte of VerzeTelvesuRaw selects the label: 1, 2, 4 and 5 have labels, and any
        /// other value leaves the label empty. An empty raw array throws on index 0.
        /// </summary>
        public string GetVersionText() {
            string text = string.Empty;
            byte versionKind = this.ParamTree.SystemData.VerzeTelvesuRaw[0];
            if ((versionKind == ((byte)(1)))) {
                text = "Standardní";
            }
            else {
                if ((versionKind == ((byte)(2)))) {
                    text = "CO2 Plus";
                }
                else {
                    if ((versionKind == ((byte)(4)))) {
                        text = "Standardní minutová";
                    }
                    else {
                        if ((versionKind == ((byte)(5)))) {
                            text = "Speciální verze";
                        }
                    }
                }
            }
            // A space always precedes VerzeTelvesu. For example, code 2 with VerzeTelvesu "X"
            // gives "CO2 Plus X", and code 3 gives " X" with a leading space.
            return (text + (" " + this.ParamTree.SystemData.VerzeTelvesu));
        }
        
        /// <summary>
        /// The sender must be a window and currently active; a non-window sender or an inactive
        /// window leaves the host's active report window unchanged.
        /// </summary>
        private void OnWindowActivated(object sender, System.EventArgs e) {
            System.Windows.Window window = sender as System.Windows.Window;
            bool isActive = ((window != null) 
                        && window.IsActive);
            if ((isActive == true)) {
                // The direct cast throws if this handler is attached to a window that is not a
                // ParameterWindow.
                this.hostWindow.ActiveReportWindow = ((ParameterWindow)(window));
            }
        }
        
        /// <summary>
        /// Binds the named instance method of this window to the requested delegate type.
        /// CreateDelegate throws if no method with that name and a matching signature exists.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        internal System.Delegate CreateHandler(System.Type delegateType, string handler) {
            System.Delegate result = System.Delegate.CreateDelegate(delegateType, this, handler);
            return result;
        }
    }
}
