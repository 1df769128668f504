/*
 * Builds two four-column text reports of the quantities configured in Tree and shows each in a
 * modal ExportDialog, alongside small helpers that set controls and panel visibility in the editor
 * window. BuildReport visits tree nodes with a null Tag and keeps quantities whose parent is
 * ZARIZENIDATA, sorted by Vstup. It turns each into a four-string row through CollectRow and
 * writes the rows in input and output sections. BuildValueReport groups every quantity in Tree by
 * TYP and passes each group, with a title string, to BuildValueRows. Both reports append to
 * Column1Text through Column4Text in step and call ResetColumns after each section's rows.
 * UpdateSetpointVisibility and UpdateRefreshVisibility collapse their element first and show it
 * only when their condition holds, while UpdateSystemName shows its panel first and collapses it
 * when the name was not found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace App.Configuration {
    /// <summary>
    /// Interaction logic for ParameterEditorWindow.xaml
    /// </summary>
    public sealed partial class ParameterEditorWindow : Window  {
        /// <summary>
        /// Rows are collected into four lists before anything is written, so each section comes out
        /// whole and in a fixed order: analog inputs, analog outputs, binary inputs, then binary
        /// outputs. A new dialog is created on every call, so no text carries over from an earlier
        /// report.
        /// </summary>
        internal void BuildReport() {
            var dialog = new ExportDialog(hostWindow);
            List<List<string>> analogInputs = new List<List<string>>();
            List<List<string>> analogOutputs = new List<List<string>>();
            List<List<string>> binaryInputs = new List<List<string>>();
            List<List<string>> binaryOutputs = new List<List<string>>();
            // Only nodes whose Tag is null are visited, in the order ListOfNodes returns them.
            foreach (TreeNodeStructure node in Tree.ListOfNodes((TreeNodeStructure tn) => tn.Tag == null)) {
                // Only VELICINADATA items whose parent is ZARIZENIDATA are kept. OrderBy(Vstup)
                // sorts within the current node only, so rows are ordered by Vstup inside each
                // node, but nodes are not interleaved.
                foreach (VELICINADATA quantity in node.ListOfVeliciny((OBJEKTCISLODATA k) => k is VELICINADATA && k.Parent is ZARIZENIDATA).OrderBy(p => p.Vstup)) {
                    // The four type tests never overlap, so a quantity lands in at most one list.
                    // A type named in none of them, such as CI or PI, appears in no section of
                    // this report. Inputs get the sVstup prefix and outputs the sVystup prefix.
                    if (quantity.Typ == TYP.AI) { 
                        analogInputs.Add(CollectRow(quantity, CommonCore.Properties.Resources.sVstup + " "));
                    }
                    if (quantity.Typ == TYP.AO) {
                        analogOutputs.Add(CollectRow(quantity, CommonCore.Properties.Resources.sVystup + " "));
                    }
                    // CRC and BoolTC are grouped with BI and DI, so they print with the input
                    // prefix and their one-based Vstup number.
                    if (Enums.In(quantity.Typ, new TYP[] { TYP.BI, TYP.DI, TYP.BoolTC, TYP.CRC })) {
                        binaryInputs.Add(CollectRow(quantity, CommonCore.Properties.Resources.sVstup + " "));
                    }
                    if (Enums.In(quantity.Typ, new TYP[] { TYP.BO, TYP.DO })) {
                        binaryOutputs.Add(CollectRow(quantity, CommonCore.Properties.Resources.sVystup + " "));
                    }
                }
            }

            //analoga in
            dialog.Column1Text.Text += CommonCore.Properties.Resources.sIn_AI.ToUpper() + ResourceStrings.jj(-103268337);
            dialog.Column2Text.Text += ResourceStrings.jj(-103268337);
            dialog.Column3Text.Text += ResourceStrings.jj(-103268337);
            dialog.Column4Text.Text += ResourceStrings.jj(-103268337);
            foreach (var row in analogInputs) {
                // Every row adds exactly one segment to each column, reading row[0] to row[3] in
                // the order CollectRow builds them. Writing to only some columns here would leave
                // the columns with different numbers of entries.
                dialog.Column1Text.Text += row[0] + ResourceStrings.jj(-103268015);
                dialog.Column2Text.Text += row[1] + ResourceStrings.jj(-103268015);
                dialog.Column3Text.Text += row[2] + ResourceStrings.jj(-103268015);
                dialog.Column4Text.Text += row[3] + ResourceStrings.jj(-103268015);
            }
            dialog.ResetColumns();

            //analoga out
            dialog.Column1Text.Text += CommonCore.Properties.Resources.sOut_AO.ToUpper() + ResourceStrings.jj(-103268337);
            dialog.Column2Text.Text += ResourceStrings.jj(-103268337);
            dialog.Column3Text.Text += ResourceStrings.jj(-103268337);
            dialog.Column4Text.Text += ResourceStrings.jj(-103268337);
            foreach (var row in analogOutputs) {
                dialog.Column1Text.Text += row[0] + ResourceStrings.jj(-103268015);
                dialog.Column2Text.Text += row[1] + ResourceStrings.jj(-103268015);
                dialog.Column3Text.Text += row[2] + ResourceStrings.jj(-103268015);
                dialog.Column4Text.Text += row[3] + ResourceStrings.jj(-103268015);
            }
            dialog.ResetColumns();

            //binary in count
            dialog.Column1Text.Text += CommonCore.Properties.Resources.sIn_BI.ToUpper() + "   " + CommonCore.Properties.Resources.sIn_CI.ToUpper() + ResourceStrings.jj(-103268337);
            dialog.Column2Text.Text += ResourceStrings.jj(-103268337);
            dialog.Column3Text.Text += ResourceStrings.jj(-103268337);
            dialog.Column4Text.Text += ResourceStrings.jj(-103268337);
            foreach (var row in binaryInputs) {
                dialog.Column1Text.Text += row[0] + ResourceStrings.jj(-103268015);
                dialog.Column2Text.Text += row[1] + ResourceStrings.jj(-103268015);
                dialog.Column3Text.Text += row[2] + ResourceStrings.jj(-103268015);
                dialog.Column4Text.Text += row[3] + ResourceStrings.jj(-103268015);
            }
            dialog.ResetColumns();

            //binary out count
            dialog.Column1Text.Text += CommonCore.Properties.Resources.sOut_BO.ToUpper() + "   " + CommonCore.Properties.Resources.sOut_CO.ToUpper() + ResourceStrings.jj(-103268337);
            dialog.Column2Text.Text += ResourceStrings.jj(-103268337);
            dialog.Column3Text.Text += ResourceStrings.jj(-103268337);
            dialog.Column4Text.Text += ResourceStrings.jj(-103268337);
            foreach (var row in binaryOutputs) {
                dialog.Column1Text.Text += row[0] + ResourceStrings.jj(-103268015);
                dialog.Column2Text.Text += row[1] + ResourceStrings.jj(-103268015);
                dialog.Column3Text.Text += row[2] + ResourceStrings.jj(-103268015);
                dialog.Column4Text.Text += row[3] + ResourceStrings.jj(-103268015);
            }
            // ShowDialog is modal, so BuildReport returns only after the user closes the dialog.
            // Binary outputs are the last section written before it.
            dialog.ShowDialog();

        }
        /// <summary>
        /// Returns the four cells in the order BuildReport reads them: the parent's tree node text,
        /// Nazev, Oznaceni, and the prefix followed by Vstup + 1. Vstup is shown one-based, so a
        /// quantity with Vstup 0 and prefix sVstup + " " ends in " 1". Parent and its
        /// OwnerTreeNodeStructure must be non-null.
        /// </summary>
        internal List<string> CollectRow(VELICINADATA quantity, string prefix) {
            return new List<string>() { quantity.Parent.OwnerTreeNodeStructure.Text, quantity.Nazev, quantity.Oznaceni, prefix + (quantity.Vstup + 1).ToString() };
        }

        /// <summary>
        /// Scans the items from index 0, selects the first one whose Tag converts to the given
        /// value, and then stops. With no match, SelectedIndex is left as it was. Every item must
        /// be a ComboBoxItem, or the cast throws InvalidCastException. Convert.ToInt32 turns a null
        /// Tag into 0, so such an item matches tag 0. A string Tag such as "5" is parsed and
        /// matches 5, while a non-numeric string throws FormatException.
        /// </summary>
        internal void SelectComboItemByTag(ComboBox comboBox, byte tag) {
            for(int index = 0; index < comboBox.Items.Count; index++) {
                if(Convert.ToInt32(((ComboBoxItem)comboBox.Items[index]).Tag) == tag) { comboBox.SelectedIndex = index;break; }
            }
        }

        internal void UpdateSetpointVisibility(SETPOINTDATA setpoint) {
            // The panel is collapsed first on every call, so it is visible only while both the
            // TELROREL access level and MuzeBytStatusBitQmaxQmin hold. A visible state from an
            // earlier setpoint never lingers.
            Panel570.Visibility = Visibility.Collapsed;
            // Because && short-circuits, setpoint is dereferenced and MuzeBytStatusBitQmaxQmin is
            // called only when the access level is TELROREL.
            if (hostWindow.CurrentAccess == ViewModes.AccessLevel.TELROREL && setpoint.MuzeBytStatusBitQmaxQmin()) { Panel570.Visibility = Visibility.Visible; }
        }

        internal void UpdateRefreshVisibility() {
            // Collapsing first means ActionButton106 is visible after this call only when
            // Tree.SystemData.Umi_ELCOR3 is true, whatever its earlier state was.
            ActionButton106.Visibility = Visibility.Collapsed;
            // InfoText107 is written only in the true branch, so when the flag is false it keeps
            // whatever text it held before.
            if (Tree.SystemData.Umi_ELCOR3) { ActionButton106.Visibility = Visibility.Visible;InfoText107.Text = CommonCore.Properties.Resources.sPridat + " " + CommonCore.Properties.Resources.sRefresh + "..."; }
        }
        internal void UpdateSystemName() {
            // The panel is made visible up front and collapsed only when the computed name
            // contains the sNenalezeno resource text. SystemNameBox is filled in either case.
            Panel471.Visibility = Visibility.Visible;
            SystemNameBox.Text = CommonCore.CommonParam.dejNazevSystemuBezAdresy(Tree);
            if (SystemNameBox.Text.Contains(CommonCore.Properties.Resources.sNenalezeno)) {Panel471.Visibility = Visibility.Collapsed; }
            // The suffix is appended after the visibility check, so it never affects whether
            // Panel471 shows. It applies only when HaspInfo.jeTovarniKlic is set and
            // ConstParam.Typ is KRYC: UmiUltraLite adds " (UL)", and otherwise " (L)" is added.
            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic) {
                if (Tree.ConstParam.Typ == TYP.KRYC) {
                        if (Tree.ConstParam.UmiUltraLite) {
                            SystemNameBox.Text += " (UL)";
                        }
                        else {
                            SystemNameBox.Text += " (L)" ;
                        }
  
                }
            }
        }
        /// <summary>
        /// Unlike BuildReport, this takes every VELICINADATA in Tree regardless of node or parent,
        /// and does not sort them. Each group keeps the order in which ListOfVeliciny returns its
        /// items.
        /// </summary>
        internal void BuildValueReport() {
            var dialog = new ExportDialog(hostWindow);
            List<VELICINADATA> analogs = new List<VELICINADATA>();
            List<VELICINADATA> binaries = new List<VELICINADATA>();
            List<VELICINADATA> operators = new List<VELICINADATA>();
            List<VELICINADATA> outputs = new List<VELICINADATA>();
            List<VELICINADATA> counters = new List<VELICINADATA>();
            List<VELICINADATA> pulseInputs = new List<VELICINADATA>();
            List<VELICINADATA> pulseOutputs = new List<VELICINADATA>();
            List<VELICINADATA> setpoints = new List<VELICINADATA>();
            List<VELICINADATA> calculations = new List<VELICINADATA>();
            List<VELICINADATA> nodes = new List<VELICINADATA>();
            List<VELICINADATA> others = new List<VELICINADATA>();
            List<VELICINADATA> points = new List<VELICINADATA>();
            foreach (VELICINADATA quantity in Tree.ListOfVeliciny((OBJEKTCISLODATA k) => k is VELICINADATA)) {
                // Each listed type maps to exactly one group. The switch has no default, so a
                // quantity whose type appears in no case is left out of the report entirely.
                switch (quantity.Typ) {
                    // AO is grouped with AI, and BO with BI, so this report does not split by
                    // direction the way BuildReport does. DO, by contrast, goes to outputs.
                    case TYP.AI:
                    case TYP.AO:
                    case TYP.CLIMO:
                    case TYP.DIAG:{
                        analogs.Add(quantity);
                        break;
                    }
                    case TYP.BI:
                    case TYP.BO:
                    case TYP.CI:
                    case TYP.CS:
                    case TYP.CLIMC:
                    case TYP.AX:
                    case TYP.DI:{
                        binaries.Add(quantity);
                        break;
                    }

                    case TYP.OP:{
                        operators.Add(quantity);
                        break;
                    }
                    // AS, CRC, BoolTC and DO form the outputs group. CRC and BoolTC are therefore
                    // listed as outputs here, although BuildReport prints them among the binary
                    // inputs.
                    case TYP.AS:
                    case TYP.CRC:
                    case TYP.BoolTC:
                    case TYP.DO: {
                        outputs.Add(quantity);
                        break;
                    }
                    case TYP.PI:
                        pulseInputs.Add(quantity);
                        break;
                    case TYP.PO:
                        pulseOutputs.Add(quantity);
                        break;
                    case TYP.CNT:
                        counters.Add(quantity);
                        break;
                    // POINT and POINTO share one group, which is printed under a single title
                    // further down.
                    case TYP.POINT:
                    case TYP.POINTO:{
                        points.Add(quantity);
                        break;
                    }
                    case TYP.SC:
                        setpoints.Add(quantity);
                        break;
                    case TYP.CCL:
                        calculations.Add(quantity);
                        break;
                    case TYP.ND:
                        nodes.Add(quantity);
                        break;
                    // This long run of types all falls into others, which prints as the last
                    // section. A TYP value has to be added to some case before it can appear
                    // anywhere in this report.
                    case TYP.A1:
                    case TYP.A2:
                    case TYP.A3:
                    case TYP.A4:
                    case TYP.A5:
                    case TYP.AN:
                    case TYP.C7:
                    case TYP.CCO2:
                    case TYP.DD:
                    case TYP.DD1:
                    case TYP.DD2:
                    case TYP.DEC:
                    case TYP.DIFP:
                    case TYP.DV:
                    case TYP.DV1:
                    case TYP.EC:
                    case TYP.GEN:
                    case TYP.GP:
                    case TYP.HC:
                    case TYP.HH:
                    case TYP.HR:
                    case TYP.HUM:
                    case TYP.INHIB:
                    case TYP.IND:
                    case TYP.IPV:
                    case TYP.KD:
                    case TYP.KEYBOARD:
                    case TYP.KVS:
                    case TYP.LED:
                    case TYP.LL:
                    case TYP.LOGIN:
                    case TYP.MD:
                    case TYP.MOCH:
                    case TYP.O1:
                    case TYP.O2:
                    case TYP.O3:
                    case TYP.O4:
                        others.Add(quantity);
                        break;

                }
            }
            // Sections print in this fixed order, which is not the order of the list declarations:
            // pulse inputs, pulse outputs and points follow nodes, and others come last. Each row
            // from BuildValueRows is read at indices 0 to 3, so it must hold at least four entries.
            foreach (var row in BuildValueRows(analogs, ResourceStrings.jj(-103225425))) {
                // No title is appended to the columns in this method. The string passed to
                // BuildValueRows is the only per-section text given, and each row still adds one
                // segment to all four columns.
                dialog.Column1Text.Text += row[0] + ResourceStrings.jj(-103268015);
                dialog.Column2Text.Text += row[1] + ResourceStrings.jj(-103268015);
                dialog.Column3Text.Text += row[2] + ResourceStrings.jj(-103268015);
                dialog.Column4Text.Text += row[3] + ResourceStrings.jj(-103268015);
            }
            dialog.ResetColumns();

            foreach (var row in BuildValueRows(binaries, ResourceStrings.jj(-103225450))) {
                dialog.Column1Text.Text += row[0] + ResourceStrings.jj(-103268015);
                dialog.Column2Text.Text += row[1] + ResourceStrings.jj(-103268015);
                dialog.Column3Text.Text += row[2] + ResourceStrings.jj(-103268015);
                dialog.Column4Text.Text += row[3] + ResourceStrings.jj(-103268015);
            }
            dialog.ResetColumns();

            foreach (var row in BuildValueRows(operators, ResourceStrings.jj(-103225377))) {
                dialog.Column1Text.Text += row[0] + ResourceStrings.jj(-103268015);
                dialog.Column2Text.Text += row[1] + ResourceStrings.jj(-103268015);
                dialog.Column3Text.Text += row[2] + ResourceStrings.jj(-103268015);
                dialog.Column4Text.Text += row[3] + ResourceStrings.jj(-103268015);
            }
            dialog.ResetColumns();

            foreach (var row in BuildValueRows(outputs, ResourceStrings.jj(-103225574))) {
                dialog.Column1Text.Text += row[0] + ResourceStrings.jj(-103268015);
                dialog.Column2Text.Text += row[1] + ResourceStrings.jj(-103268015);
                dialog.Column3Text.Text += row[2] + ResourceStrings.jj(-103268015);
                dialog.Column4Text.Text += row[3] + ResourceStrings.jj(-103268015);
            }
            dialog.ResetColumns();

            foreach (var row in BuildValueRows(counters, ResourceStrings.jj(-103225533))) {
                dialog.Column1Text.Text += row[0] + ResourceStrings.jj(-103268015);
                dialog.Column2Text.Text += row[1] + ResourceStrings.jj(-103268015);
                dialog.Column3Text.Text += row[2] + ResourceStrings.jj(-103268015);
                dialog.Column4Text.Text += row[3] + ResourceStrings.jj(-103268015);
            }
            dialog.ResetColumns();

            foreach (var row in BuildValueRows(setpoints, ResourceStrings.jj(-103226236))) {
                dialog.Column1Text.Text += row[0] + ResourceStrings.jj(-103268015);
                dialog.Column2Text.Text += row[1] + ResourceStrings.jj(-103268015);
                dialog.Column3Text.Text += row[2] + ResourceStrings.jj(-103268015);
                dialog.Column4Text.Text += row[3] + ResourceStrings.jj(-103268015);
            }
            dialog.ResetColumns();

            foreach (var row in BuildValueRows(calculations, ResourceStrings.jj(-103226155))) {
                dialog.Column1Text.Text += row[0] + ResourceStrings.jj(-103268015);
                dialog.Column2Text.Text += row[1] + ResourceStrings.jj(-103268015);
                dialog.Column3Text.Text += row[2] + ResourceStrings.jj(-103268015);
                dialog.Column4Text.Text += row[3] + ResourceStrings.jj(-103268015);
            }
            dialog.ResetColumns();

            foreach (var row in BuildValueRows(nodes, ResourceStrings.jj(-103226264))) {
                dialog.Column1Text.Text += row[0] + ResourceStrings.jj(-103268015);
                dialog.Column2Text.Text += row[1] + ResourceStrings.jj(-103268015);
                dialog.Column3Text.Text += row[2] + ResourceStrings.jj(-103268015);
                dialog.Column4Text.Text += row[3] + ResourceStrings.jj(-103268015);
            }
            dialog.ResetColumns();

            foreach (var row in BuildValueRows(pulseInputs, ResourceStrings.jj(-103225925))) {
                dialog.Column1Text.Text += row[0] + ResourceStrings.jj(-103268015);
                dialog.Column2Text.Text += row[1] + ResourceStrings.jj(-103268015);
                dialog.Column3Text.Text += row[2] + ResourceStrings.jj(-103268015);
                dialog.Column4Text.Text += row[3] + ResourceStrings.jj(-103268015);
            }
            dialog.ResetColumns();

            foreach (var row in BuildValueRows(pulseOutputs, ResourceStrings.jj(-103225886))) {
                dialog.Column1Text.Text += row[0] + ResourceStrings.jj(-103268015);
                dialog.Column2Text.Text += row[1] + ResourceStrings.jj(-103268015);
                dialog.Column3Text.Text += row[2] + ResourceStrings.jj(-103268015);
                dialog.Column4Text.Text += row[3] + ResourceStrings.jj(-103268015);
            }
            dialog.ResetColumns();

            // This section's title is the enum name from TYP.POINT.ToString(), which is "POINT",
            // rather than a jj string, even though the group also holds POINTO quantities.
            foreach (var row in BuildValueRows(points, TYP.POINT.ToString())) {
                dialog.Column1Text.Text += row[0] + ResourceStrings.jj(-103268015);
                dialog.Column2Text.Text += row[1] + ResourceStrings.jj(-103268015);
                dialog.Column3Text.Text += row[2] + ResourceStrings.jj(-103268015);
                dialog.Column4Text.Text += row[3] + ResourceStrings.jj(-103268015);
            }
            dialog.ResetColumns();

            foreach (var row in BuildValueRows(others, ResourceStrings.jj(-103226055))) {
                dialog.Column1Text.Text += row[0] + ResourceStrings.jj(-103268015);
                dialog.Column2Text.Text += row[1] + ResourceStrings.jj(-103268015);
                dialog.Column3Text.Text += row[2] + ResourceStrings.jj(-103268015);
                dialog.Column4Text.Text += row[3] + ResourceStrings.jj(-103268015);
            }
            dialog.ResetColumns();

            // ShowDialog blocks until the dialog is closed. ResetColumns has already run after the
            // final section, others.
            dialog.ShowDialog();
        }

    }
}
