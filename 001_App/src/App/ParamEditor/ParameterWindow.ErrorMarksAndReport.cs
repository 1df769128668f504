/*
 * Drives the parameter window's editing controls, tree highlighting, node removal and input/output
 * report. RefreshErrorMarks walks the error tree and passes each item through ApplyItemErrorState,
 * which colours its header and sets its tooltip through SetItemHighlight using the error and
 * warning lists held by ParamTree. TryRemoveNode2 builds a dependency text with
 * BuildDependencyMessage and removes the node either directly or only after the user confirms.
 * ShowReport groups quantities into four lists of rows from BuildReportRow and writes them into
 * the four text columns of a modal ReportWindow. ParamTree and hostWindow are the shared state
 * read by almost every method.
 */
using CommonCore;

using static AHoHASP.HASP;

using static Telves.Comms.Core.DataFabric.PARAM;

using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using static Telves.Comms.Core.Enums;

namespace App.ParamEditor
{
    public sealed partial class ParameterWindow
    {
        #region Metody
        /// <summary>
        ///  Povoli controly.
        /// </summary>
        /// <param name="k">Ne/povoluje.</param>
        internal void SetButtonsEnabled(bool k) 
        {
            // The same flag goes to each listed control, so a control not listed here keeps its
            // own enabled state while the rest are locked or unlocked.
            ReadAllButton.IsEnabled = k;
            ExportButton3.IsEnabled = k;
            ImportButton2.IsEnabled = k;
            CopyButton.IsEnabled = k;
            DeleteButton.IsEnabled = k;
            MoveButton.IsEnabled = k;
            GasToggle1.IsEnabled = k;
            GasToggle5.IsEnabled = k;
            GasToggle7.IsEnabled = k;
            ContentScroller.IsEnabled = k;
        }

        /// <summary>
        ///  Test, zda existuje velicina s danym IDVDatabazi.
        /// </summary>
        /// <param name="k">Hledane IDVDatabazi.</param>
        /// <returns>True, pokud existuje.</returns>
        internal bool HasValueWithId(ushort k)
        {
            // Only VELICINADATA entries are compared, and Any stops at the first match, so the
            // result is false for a tree with no such quantities.
            return ParamTree.ListOfVeliciny(q => q is VELICINADATA).Cast<VELICINADATA>().Any(q => q.IDVDatabazi == k);
        }

        /// <summary>
        ///  Upozorni na souslednost rovnici.
        /// </summary>
        /// <param name="k">Sekvence rovnic.</param>
        /// <param name="q">Pokud true, upozorni.</param>
        internal void ShowEquationWarning(List<ROVNICEDATA> k, bool q)
        {
            // Nothing is shown unless the caller asks for it and the HaspInfo.jeJochecKlic flag is
            // also set.
            if (q && HaspInfo.jeJochecKlic)
            {
                // Each equation name ends with CRLF, so an empty list still shows the header
                // followed by an empty line.
                string jmenYY = string.Empty;
                foreach (var zz in k)
                    jmenYY += zz.Nazev + "\r\n";

                hostWindow.ShowMessage(CommonCore.Properties.Resources.sHlaskaRovniceVystupy + "\r\n" + jmenYY);
            }
        }

        /// <summary>
        ///  Zvyrazni polozky stromu s chybami a varovanimi.
        /// </summary>
        internal void RefreshErrorMarks()
        {
            // Runs only in the Ethernet view. It visits exactly three levels of the tree, so items
            // nested deeper keep their old highlight, and each item is cast directly to
            // TreeViewItem.
            if (ErrorTree.Items.Count > 0 && hostWindow.CurrentViewState == AppConstants.ViewMode.Ethernet)
                for (int item = 0; item < ErrorTree.Items.Count; item++)
                {
                    var treeItem = (TreeViewItem)ErrorTree.Items[item];
                    ApplyItemErrorState(treeItem);

                    for (int itemObjekt1 = 0; itemObjekt1 < treeItem.Items.Count; itemObjekt1++)
                    {
                        var treeItemObjekt1 = (TreeViewItem)treeItem.Items[itemObjekt1];
                        ApplyItemErrorState(treeItemObjekt1);

                        for (int itemObjekt2 = 0; itemObjekt2 < treeItemObjekt1.Items.Count; itemObjekt2++)
                        {
                            var treeItemObjekt2 = (TreeViewItem)treeItemObjekt1.Items[itemObjekt2];
                            ApplyItemErrorState(treeItemObjekt2);
                        }
                    }
                }
        }

        /// <summary>
        ///  Nastavi zvyrazneni polozky podle chyb a varovani.
        /// </summary>
        /// <param name="k">TreeViewItem</param>
        internal void ApplyItemErrorState(TreeViewItem k)
        {
            // Clearing first removes a highlight left from an earlier refresh once the item drops
            // out of both lists.
            SetItemHighlight(k, Brushes.Transparent, null);
            foreach (TreeErrorList.Chyba ch in ParamTree.ListChyb.Chyby)
                if ((OBJEKTDATA)k.Tag == ch.velicina)
                    SetItemHighlight(k, Brushes.IndianRed, ch.Message);

            // Warnings are applied after errors and each match overwrites the last. An item with
            // both an error and a warning ends Khaki and shows the warning message.
            foreach (TreeErrorList.Chyba ch in ParamTree.ListWarning.Chyby)
                if ((OBJEKTDATA)k.Tag == ch.velicina)
                    SetItemHighlight(k, Brushes.Khaki    , ch.Message);
        }

        /// <summary>
        /// Expects the header to be a StackPanel whose second child is a TextBlock. A null message
        /// clears the tooltip instead of building an error panel.
        /// </summary>
        internal void SetItemHighlight(TreeViewItem k, Brush q, string s)
        {
            ((TextBlock)((StackPanel)k.Header).Children[1]).Background = q;
            if (s != null)
                ((TextBlock)((StackPanel)k.Header).Children[1]).ToolTip = hostWindow.BuildErrorPanel(s);
            else
                ((TextBlock)((StackPanel)k.Header).Children[1]).ToolTip = null;
        }

        /// <summary>
        /// Sestavi hlaseni o zavislostech uzlu.
        /// </summary>
        /// <param name="k"></param>
        /// <returns>Text hlaseni, nebo prazdny retezec.</returns>
        internal string BuildDependencyMessage(TreeNodeStructure k)
        {
            // Each dependent becomes one line. Dependents whose parent is SYSTEMDATA are listed by
            // Text, and the rest by Name and Mark.
            var listy = ParamTree.ZavislostiAdresaDat(k.Tag);
            if (listy.Count > 0)
            {
                var zmenaOvlivniRadky = "";
                for (int i = 0; i < listy.Count; i++)
                {
                    if (listy[i].Parent is SYSTEMDATA)
                        zmenaOvlivniRadky += listy[i].OwnerTreeNodeStructure.Text + "\r\n";
                    else
                        zmenaOvlivniRadky += listy[i].OwnerTreeNodeStructure.Name + " " + listy[i].OwnerTreeNodeStructure.Mark + "\r\n";
                }
                // The text is the header, the list, a blank line and the continue prompt. An empty
                // return means no dependents, which TryRemoveNode2 relies on to skip the question.
                zmenaOvlivniRadky = CommonCore.Properties.Resources.sZmenaOvlivni + "\r\n" + zmenaOvlivniRadky + "\r\n" + CommonCore.Properties.Resources.sPokracovat;
                return zmenaOvlivniRadky;
            }
            return string.Empty;
        }

        /// <summary>
        ///  Odebere uzel, pripadne po potvrzeni uzivatelem.
        /// </summary>
        /// <param name="k"></param>
        /// <returns>Vraci true, pokud byl uzel odebran.</returns>
        internal bool TryRemoveNode2(TreeNodeStructure k)
        {
            string zmenaOvlivniRadky = BuildDependencyMessage(k);

            // With dependents, the node is removed only when the user answers Yes. Any other
            // answer falls through to return false, because the message is not empty.
            if (zmenaOvlivniRadky != string.Empty && hostWindow.AskUserConfirmation(zmenaOvlivniRadky) == EventReturn.Yes)
            {
                ParamTree.Remove(k.Tag);
                return true;
            }
            // Without dependents, the node is removed without asking.
            if (zmenaOvlivniRadky == string.Empty)
            {
                ParamTree.Remove(k.Tag);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Vraci TYP podle tlacitka.
        /// </summary>
        /// <param name="k">sender</param>
        /// <returns>Vraci TYP podle tlacitka.</returns>
        internal Telves.Comms.Core.Enums.TYP GetTypeForToggle(object k)
        {
            // The sender is compared by reference with the slot controls. Slot 4 returns the C3
            // object type when the system reports Umi_ELCOR3, and any other sender gives
            // UNREGISTERED.
            if (k == AddressSlot3)
                return TYP.EDIT_SYSTEM;
            if (k == AddressSlot4)
                return ParamTree.SystemData.Umi_ELCOR3 ? TYP.EDIT_OBJECT_C3 : TYP.EDIT_OBJECT;
            if (k == AddressSlot5)
                return TYP.EDIT_IEC_OUT;
            if (k == AddressSlot6)
                return TYP.EDIT_ALARM_TABLE;
            if (k == AddressSlot7)
                return TYP.EDIT_STATUS_TABLE;
            return TYP.UNREGISTERED;
        }

        /// <summary>
        ///  Zobrazi prehled vstupu a vystupu.
        /// </summary>
        internal void ShowReport()
        {
            TreeNodeStructure confBlockItem = null;
            ReportWindow firstDialog = new ReportWindow(hostWindow);

            var outInAI = new List<List<string>>();
            var outInAO = new List<List<string>>();

            var outInBI = new List<List<string>>();
            var outInBO = new List<List<string>>();

            // Nodes come in tree order, and within each ADRESNIMAPADATA node the quantities are
            // sorted by PoradoveCislo before grouping.
            foreach (TreeNodeStructure item in ParamTree.ListOfNodes(tNS => tNS.Tag is ADRESNIMAPADATA))
            {
                confBlockItem = item;

                foreach (VELICINADATA j in confBlockItem.ListOfVeliciny(q => q is VELICINADATA).OrderBy(tt => { return tt.PoradoveCislo; }))
                {
                    // The four type sets do not overlap, so a quantity lands in at most one list.
                    // Types outside all four do not appear in the report.
                    if (j.Typ == TYP.VELICINA_VSTUP)
                        outInAI.Add(BuildReportRow(j, CommonCore.Properties.Resources.sVstup + " "));

                    if (j.Typ == TYP.VELICINA_VYSTUP)
                        outInAO.Add(BuildReportRow(j, CommonCore.Properties.Resources.sVystup + " "));

                    if (j.Typ.In(TYP.VELICINA_VYSTUP_OPTO1, TYP.VELICINA_VYSTUP_ELKO))
                        outInBO.Add(BuildReportRow(j, CommonCore.Properties.Resources.sVystup + " "));

                    if (j.Typ.In(TYP.VELICINA_VSTUP_TERMO, TYP.VELICINA_VSTUP_PULZNI, TYP.VELICINA_REJSTRIK_VSTUP, TYP.VELICINA_BINSER_VSTUP))
                        outInBI.Add(BuildReportRow(j, CommonCore.Properties.Resources.sVstup + " "));
                }
            }

            // The heading goes only into the first column, while the other three get an empty line
            // so all four columns stay aligned row for row.
            firstDialog.placeT.Text += CommonCore.Properties.Resources.sIn_AI.ToUpper() + "\r\n";
            firstDialog.floreT.Text += "\r\n";
            firstDialog.wideT.Text += "\r\n";
            firstDialog.feltT.Text += "\r\n";
            foreach (var item in outInAI)
            {
                firstDialog.placeT.Text += item[0] + "\r\n";
                firstDialog.floreT.Text += item[1] + "\r\n";
                firstDialog.wideT.Text += item[2] + "\r\n";
                firstDialog.feltT.Text += item[3] + "\r\n";
            }
            // A separator between sections is added after each of the first three sections, not
            // after the last.
            firstDialog.pridejKonecRadku();

            firstDialog.placeT.Text += CommonCore.Properties.Resources.sOut_AO.ToUpper() + "\r\n";
            firstDialog.floreT.Text += "\r\n";
            firstDialog.wideT.Text += "\r\n";
            firstDialog.feltT.Text += "\r\n";
            foreach (var item in outInAO)
            {
                firstDialog.placeT.Text += item[0] + "\r\n";
                firstDialog.floreT.Text += item[1] + "\r\n";
                firstDialog.wideT.Text += item[2] + "\r\n";
                firstDialog.feltT.Text += item[3] + "\r\n";
            }
            firstDialog.pridejKonecRadku();

            // This heading joins two resource headings with a literal " a ".
            firstDialog.placeT.Text += CommonCore.Properties.Resources.sIn_BI.ToUpper() + " a " + CommonCore.Properties.Resources.sIn_CI.ToUpper() + "\r\n";
            firstDialog.floreT.Text += "\r\n";
            firstDialog.wideT.Text += "\r\n";
            firstDialog.feltT.Text += "\r\n";
            foreach (var item in outInBI)
            {
                firstDialog.placeT.Text += item[0] + "\r\n";
                firstDialog.floreT.Text += item[1] + "\r\n";
                firstDialog.wideT.Text += item[2] + "\r\n";
                firstDialog.feltT.Text += item[3] + "\r\n";
            }
            firstDialog.pridejKonecRadku();

            firstDialog.placeT.Text += CommonCore.Properties.Resources.sOut_BO.ToUpper() + " a " + CommonCore.Properties.Resources.sOut_CO.ToUpper() + "\r\n";
            firstDialog.floreT.Text += "\r\n";
            firstDialog.wideT.Text += "\r\n";
            firstDialog.feltT.Text += "\r\n";
            foreach (var item in outInBO)
            {
                firstDialog.placeT.Text += item[0] + "\r\n";
                firstDialog.floreT.Text += item[1] + "\r\n";
                firstDialog.wideT.Text += item[2] + "\r\n";
                firstDialog.feltT.Text += item[3] + "\r\n";
            }
            // The window is modal, so the call returns only when the report is closed.
            firstDialog.ShowDialog();
        }

        /// <summary>
        /// Returns four strings in the order of the columns placeT, floreT, wideT and feltT: the
        /// parent node text, Nazev, Oznaceni, and the prefix with the one-based Vstup. For example,
        /// Vstup 0 with the prefix "X " gives "X 1".
        /// </summary>
        internal List<string> BuildReportRow(VELICINADATA k, string q)
        {
            List<string> outInBOsamostatny = new List<string>();

            outInBOsamostatny.Add(k.Parent.OwnerTreeNodeStructure.Text);

            outInBOsamostatny.Add(k.Nazev);

            outInBOsamostatny.Add(k.Oznaceni);

            outInBOsamostatny.Add(q + (k.Vstup + 1).ToString());

            return outInBOsamostatny;
        }

        /// <summary>
        /// Vybere polozku comboboxu podle tagu.
        /// </summary>
        /// <param name="k"></param>
        /// <param name="q"></param>
        internal void SelectComboItemByTag(ComboBox k, byte q)
        {
            // Tags are converted with Convert.ToInt32, so a null tag counts as 0. The first match
            // is selected, and with no match the current selection stays.
            for (int i = 0; i < k.Items.Count; i++)
                if (System.Convert.ToInt32(((ComboBoxItem)k.Items[i]).Tag) == q)
                {
                    k.SelectedIndex = i;
                    break;
                }
        }

        /// <summary>
        /// Zobrazi panel podle SETPOINT.
        /// </summary>
        internal void UpdateSetpointPanel(SETPOINTDATA k)
        {
             // The panel is collapsed first, so it shows only while the Ethernet view is active
             // and MuzeBytStatusBitQmaxQmin returns true.
             OutputPanel.Visibility = Visibility.Collapsed;

            if (hostWindow.CurrentViewState == AppConstants.ViewMode.Ethernet && k.MuzeBytStatusBitQmaxQmin())
                OutputPanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Nastavi viditelnost a text tlacitka pridat.
        /// </summary>
        internal void UpdateAddButton()
        {
            // The button stays hidden unless Umi_ELCOR3 is set. When shown, its label is two
            // lines.
            AddButton.Visibility = Visibility.Collapsed;
            if (ParamTree.SystemData.Umi_ELCOR3)
            {
                AddButton.Visibility = Visibility.Visible;
                AddButtonLabel.Text = CommonCore.Properties.Resources.sPridat + "\r\n" + CommonCore.Properties.Resources.sRefresh + "_ejd.";
            }
        }

        /// <summary>
        /// Zobrazi nazev systemu, pokud byl nalezen.
        /// </summary>
        internal void UpdateSystemNameVisibility()
        {
            // The panel is hidden again when the returned name contains the sNenalezeno resource
            // text.
            SystemNamePanel.Visibility = Visibility.Visible;
            SystemNameBox.Text = CommonCore.CommonParam.dejNazevSystemuBezAdresy(ParamTree);
            if (SystemNameBox.Text.Contains(CommonCore.Properties.Resources.sNenalezeno))
                SystemNamePanel.Visibility = Visibility.Collapsed;
        }
        #endregion
    }
}
