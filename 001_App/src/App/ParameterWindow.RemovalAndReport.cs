/*
 * Manages a parameter tree window: it marks tree entries, confirms and performs removals, maps
 * toggle controls to item types and fills a four-column report of inputs and outputs.
 * ConfirmRemoval relies on BuildDependencyWarning returning an empty string when nothing depends
 * on the node, and otherwise asks the user before removing it through ParamTree. From the
 * report button (OnLoaded), PopulateReport groups quantities from every device node by type
 * and opens the report modally.
 * Only after that window closes do the remaining show calls run. Other helpers show or hide the
 * setpoint panel and the add button from host and system data flags.
 */
using CommonCore.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace App
{
    public sealed partial class ParameterWindow : Window
    {
        /// <summary>
        /// Expects the header to be a StackPanel whose second child is a TextBlock; any other
        /// layout makes the casts throw. Background and tooltip are set on that same TextBlock.
        /// </summary>
        void SetNodeHighlight(TreeViewItem item, Brush brush, string tooltip)
        {
            ((TextBlock)((StackPanel)item.Header).Children[1]).Background = brush;
            // A null tooltip clears any earlier warning, so passing null also removes a stale
            // tooltip.
            if (tooltip != null)
                ((TextBlock)((StackPanel)item.Header).Children[1]).ToolTip = host.CreateWarningPanel(tooltip);
            else
                ((TextBlock)((StackPanel)item.Header).Children[1]).ToolTip = null;
        }
        string BuildDependencyWarning(TreeNodeStructure node)
        {
            // Each entry found here becomes one line of the warning, so the message grows with the
            // number of dependent entries.
            var mistaKalib = ParamTree.ZavislostiAdresaDat(node.Tag);
            if (mistaKalib.Count > 0)
            {
                string hlaska = CommonCore.Properties.Resources.sZmenaOvlivni + StringTable.Get(-434682193);
                for (int i = 0; i < mistaKalib.Count; i++)
                {
                    // Entries owned by system data are named by their tree text alone; all others
                    // are named by name and mark.
                    if (mistaKalib[i].Parent is SYSTEMDATA)
                        hlaska += mistaKalib[i].OwnerTreeNodeStructure.Text + StringTable.Get(-434670351);
                    else
                        hlaska += mistaKalib[i].OwnerTreeNodeStructure.Name + StringTable.Get(-434671531) + mistaKalib[i].OwnerTreeNodeStructure.Mark + "'.\r\n";
                }
                hlaska += StringTable.Get(-434670351) + CommonCore.Properties.Resources.sPokracovat;
                return hlaska;
            }
            else
            {
                // ConfirmRemoval treats the empty string as "no dependencies", so this value must
                // stay empty and must not be null.
                return string.Empty;
            }
        }
        /// <summary>
        /// Returns true only when the node was actually removed from ParamTree, which lets callers
        /// decide whether to refresh the tree.
        /// </summary>
        bool ConfirmRemoval(TreeNodeStructure node)
        {
            string hlaska = BuildDependencyWarning(node);
            if (hlaska != string.Empty)
            {
                // Cancelling the prompt leaves the tree untouched and returns false.
                if (host.AskUser(hlaska) == EventReturn.OK)
                {
                    ParamTree.Remove(node.Tag);
                    return true;
                }
                else
                    return false;
            }
            else
            {
                // With no dependents, removal happens at once and the user is never asked.
                ParamTree.Remove(node.Tag);
                return true;
            }
        }
        /// <summary>
        /// Returns TYP.NONE for any sender not matched below, so callers must handle that value.
        /// </summary>
        TYP GetTypeForSender(object sender)
        {
            if (sender == SetpointToggle)
                return TYP.QUICKBUTTONMAPA;
            // The same toggle yields OBJECT_EXT or OBJECT depending on the Umi_ELCOR3 flag of the
            // system data.
            if (sender == ObjectToggle)
                return ((OBJEKTDATA)ParamTree.SystemData).Umi_ELCOR3 ? TYP.OBJECT_EXT : TYP.OBJECT;
            if (sender == DataToggle)
                return TYP.VOLANIMAPA;
            if (sender == SmsCtrToggle)
                return TYP.LIST_VALUE;
            if (sender == SmsTextToggle)
                return TYP.LIST_OBJECT;
            return TYP.NONE;
        }
        void PopulateReport()
        {
            var nastrojeText = new ReportWindow(host);
            var vstupyAI = new List<List<string>>();
            var vystupyAO = new List<List<string>>();
            var vstupyBI_CI = new List<List<string>>();
            var vystupyBO_CO = new List<List<string>>();
            // The four lists are filled across all device nodes. Within each node, rows follow the
            // order given by GetInput.
            foreach (var stranka in ParamTree.ListOfNodes(PredicateCache.Shared.IsDeviceNode))
            {
                foreach (VELICINADATA velicina in stranka.ListOfVeliciny(PredicateCache.Shared.IsQuantityUnderDevice).OrderBy(PredicateCache.Shared.GetInput))
                {
                    // The checks are separate ifs, not else-ifs. A type listed in none of them
                    // adds no row.
                    if (velicina.Typ == TYP.WARNING)
                        vstupyAI.Add(BuildRow(velicina, CommonCore.Properties.Resources.sVstup + StringTable.Get(-434671496)));
                    if (velicina.Typ == TYP.FAULT)
                        vystupyAO.Add(BuildRow(velicina, CommonCore.Properties.Resources.sVystup + StringTable.Get(-434671496)));
                    if (Enums.In(velicina.Typ, TYP.EVENT, TYP.RESTART, TYP.ALARM, TYP.PIVOT))
                        vstupyBI_CI.Add(BuildRow(velicina, CommonCore.Properties.Resources.sVstup + StringTable.Get(-434671496)));
                    if (Enums.In(velicina.Typ, TYP.SETTING, TYP.TIMING))
                        vystupyBO_CO.Add(BuildRow(velicina, CommonCore.Properties.Resources.sVystup + StringTable.Get(-434671496)));
                }
            }
            // Each section adds its heading to the first column only, and the same terminator to
            // all four columns, which keeps the four text blocks in step line by line.
            nastrojeText.firstLineText.Text += CommonCore.Properties.Resources.sIn_AI.ToUpper() + StringTable.Get(-434670637);
            nastrojeText.secondLineText.Text += StringTable.Get(-434670637);
            nastrojeText.thirdLineText.Text += StringTable.Get(-434670637);
            nastrojeText.fourthLineText.Text += StringTable.Get(-434670637);
            // Row element i goes to column i. BuildRow always returns four elements, so indexes 0
            // to 3 are valid.
            foreach (var popis in vstupyAI)
            {
                nastrojeText.firstLineText.Text += popis[0] + StringTable.Get(-434670351);
                nastrojeText.secondLineText.Text += popis[1] + StringTable.Get(-434670351);
                nastrojeText.thirdLineText.Text += popis[2] + StringTable.Get(-434670351);
                nastrojeText.fourthLineText.Text += popis[3] + StringTable.Get(-434670351);
            }
            // Called after every section except the last one, before the next heading is added.
            nastrojeText.AppendLabelTexts();
            nastrojeText.firstLineText.Text += CommonCore.Properties.Resources.sOut_AO.ToUpper() + StringTable.Get(-434670637);
            nastrojeText.secondLineText.Text += StringTable.Get(-434670637);
            nastrojeText.thirdLineText.Text += StringTable.Get(-434670637);
            nastrojeText.fourthLineText.Text += StringTable.Get(-434670637);
            foreach (var popis in vystupyAO)
            {
                nastrojeText.firstLineText.Text += popis[0] + StringTable.Get(-434670351);
                nastrojeText.secondLineText.Text += popis[1] + StringTable.Get(-434670351);
                nastrojeText.thirdLineText.Text += popis[2] + StringTable.Get(-434670351);
                nastrojeText.fourthLineText.Text += popis[3] + StringTable.Get(-434670351);
            }
            nastrojeText.AppendLabelTexts();
            nastrojeText.firstLineText.Text += CommonCore.Properties.Resources.sIn_BI.ToUpper() + StringTable.Get(-434646133) + CommonCore.Properties.Resources.sIn_CI.ToUpper() + StringTable.Get(-434670637);
            nastrojeText.secondLineText.Text += StringTable.Get(-434670637);
            nastrojeText.thirdLineText.Text += StringTable.Get(-434670637);
            nastrojeText.fourthLineText.Text += StringTable.Get(-434670637);
            foreach (var popis in vstupyBI_CI)
            {
                nastrojeText.firstLineText.Text += popis[0] + StringTable.Get(-434670351);
                nastrojeText.secondLineText.Text += popis[1] + StringTable.Get(-434670351);
                nastrojeText.thirdLineText.Text += popis[2] + StringTable.Get(-434670351);
                nastrojeText.fourthLineText.Text += popis[3] + StringTable.Get(-434670351);
            }
            nastrojeText.AppendLabelTexts();
            nastrojeText.firstLineText.Text += CommonCore.Properties.Resources.sOut_BO.ToUpper() + StringTable.Get(-434646133) + CommonCore.Properties.Resources.sOut_CO.ToUpper() + StringTable.Get(-434670637);
            nastrojeText.secondLineText.Text += StringTable.Get(-434670637);
            nastrojeText.thirdLineText.Text += StringTable.Get(-434670637);
            nastrojeText.fourthLineText.Text += StringTable.Get(-434670637);
            foreach (var popis in vystupyBO_CO)
            {
                nastrojeText.firstLineText.Text += popis[0] + StringTable.Get(-434670351);
                nastrojeText.secondLineText.Text += popis[1] + StringTable.Get(-434670351);
                nastrojeText.thirdLineText.Text += popis[2] + StringTable.Get(-434670351);
                nastrojeText.fourthLineText.Text += popis[3] + StringTable.Get(-434670351);
            }
            // ShowDialog blocks until the report closes, so OnLoaded continues only after the user
            // dismisses it.
            nastrojeText.ShowDialog();
        }
        /// <summary>
        /// Builds one report row: owner node text, name, marking, then the prefix with a 1-based
        /// input number.
        /// </summary>
        List<string> BuildRow(VELICINADATA velicina, string prefix)
        {
            var text = new List<string>();
            text.Add(velicina.Parent.OwnerTreeNodeStructure.Text);
            text.Add(velicina.Nazev);
            text.Add(velicina.Oznaceni);
            // The input number is shifted by one, so Vstup 0 is shown as prefix plus 1 and Vstup 3
            // as prefix plus 4.
            text.Add(prefix + (velicina.Vstup + 1));
            return text;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Because the report is modal, the following show calls wait until the report window
            // has been closed.
            PopulateReport();
            ShowReport();
            ShowValueList();
            ShowObjectList();
        }
        /// <summary>
        /// Selects the first item whose Tag converts to the given number. If nothing matches, the
        /// current selection stays as it is. Every item must be a ComboBoxItem, or the cast throws.
        /// </summary>
        void SelectComboItemByTag(ComboBox comboBox, byte tag)
        {
            for (int i = 0; i < comboBox.Items.Count; i++)
            {
                if (Convert.ToInt32(((ComboBoxItem)comboBox.Items[i]).Tag) == tag)
                { comboBox.SelectedIndex = i; break; }
            }
        }
        void UpdateSetpointVisibility(SETPOINTDATA setpoint)
        {
            // Collapsing first resets the panel on every call, so it is visible only while both
            // conditions hold.
            SetpointPanel.Visibility = Visibility.Collapsed;
            if (host.Device == DisplayMode.Cancel.Ethernet && setpoint.MuzeBytStatusBitQmaxQmin())
                SetpointPanel.Visibility = Visibility.Visible;
        }
        void UpdateAddButton()
        {
            // The button starts collapsed each time. The hint text is written only when the button
            // is shown, and otherwise keeps its earlier value.
            AddButton.Visibility = Visibility.Collapsed;
            if (((OBJEKTDATA)ParamTree.SystemData).Umi_ELCOR3)
            {
                AddButton.Visibility = Visibility.Visible;
                HintText.Text = CommonCore.Properties.Resources.sPridat + StringTable.Get(-434671589) + CommonCore.Properties.Resources.sRefresh + StringTable.Get(-434671600);
            }
        }
    }
}
