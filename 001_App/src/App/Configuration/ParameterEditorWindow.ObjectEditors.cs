/*
 * Partial WPF window class for a configuration parameter editor. It opens a type-specific modal
 * editor for a configuration object and marks the window dirty when that editor returns true. It
 * keeps the detail list selection matching the tree selection, stores the program's version bytes
 * and display order into the tree data, and writes values from conversion dialogs back into
 * Tree.SystemData. For a modem object it first collapses every modem panel and then shows the
 * subset that fits the modem type, the check boxes and the access level. The members share
 * SelectedObject, Tree, hostWindow and IsDirty.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace App.Configuration
{
    public sealed partial class ParameterEditorWindow : Window
    {
        #region Metody

        #region UI
        /// <summary>
        /// Each case casts item to the data class of its Typ, so a mismatched runtime type throws
        /// InvalidCastException. The dialog gets a ref to the local variable, so a reassignment
        /// made through it changes only that local and not item.
        /// </summary>
        internal void EditSelectedObject(OBJEKTDATA item)
        {
            // Resetting first means the closing success message reflects only the dialog opened by
            // this call.
            IsDirty = false;
            bool? result;

            switch (item.Typ)
            {
                case TYP.OKNO:
                    OKNODATA ph = (OKNODATA)item;
                    ScheduleWindow phey = new ScheduleWindow(hostWindow, ref ph);
                    result = phey.ShowDialog();
                    if (result == true)
                    {
                        IsDirty = true;
                    }
                    break;
                case TYP.OKNOTARIF:
                    // The OKNOTARIF type can hold either OKNOTARIFDATA or OKNOTARIFNOVYDATA. Only
                    // the latter is edited; the former just logs a not-supported message and
                    // leaves IsDirty false.
                    bool isOldTariff = item is OKNOTARIFDATA;
                    if (isOldTariff)
                    {
                        hostWindow.ShowLogMessage(CommonCore.Properties.Resources.sNepodporovano + " " + CommonCore.Properties.Resources.sVychoziTarif + ".");
                    }
                    else
                    {
                        OKNOTARIFNOVYDATA pi = (OKNOTARIFNOVYDATA)item;
                        TariffScheduleWindow phez = new TariffScheduleWindow(hostWindow, ref pi);
                        result = phez.ShowDialog();
                        if (result == true)
                        {
                            IsDirty = true;
                        }
                    }
                    break;
                case TYP.VOLANIACC:
                    VOLANIMAPADATA pg = (VOLANIMAPADATA)item;
                    MapEditorWindow pabwse = new MapEditorWindow(hostWindow, ref pg);
                    result = pabwse.ShowDialog();
                    if (result == true)
                    {
                        IsDirty = true;
                    }
                    // The filter option is unchecked after the editor closes, whatever the dialog
                    // returned.
                    FilterOptionFive.IsChecked = false;
                    break;
                case TYP.MODBUSACC:
                // Both Modbus map types are edited by the same window and cast to MODBUSMAPADATA.
                case TYP.MODBUSACCNOVY:
                    MODBUSMAPADATA pc = (MODBUSMAPADATA)item;
                    ModbusMapWindow pabw = new ModbusMapWindow(hostWindow, ref pc);
                    result = pabw.ShowDialog();
                    if (result == true)
                    {
                        IsDirty = true;
                    }
                    FilterOptionFour.IsChecked = false;
                    break;
                case TYP.MODBUSTCP:
                    // This editor opens only when the HASP info flag jeTovarniKlic is set. Its
                    // ShowDialog result is ignored, so IsDirty stays false and no success message
                    // is shown after it.
                    if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
                    {
                        PRISTROJMODBUSDATA pl = (PRISTROJMODBUSDATA)item;
                        ModbusMappingEditor pakw = new ModbusMappingEditor(hostWindow, ref pl);
                        pakw.ShowDialog();
                    }
                    else
                    {
                        hostWindow.ShowLogMessage(CommonCore.Properties.Resources.sNepodporovano);
                    }
                    break;
                case TYP.QUICKBUTTONACC:
                    QUICKBUTTONMAPADATA pd = (QUICKBUTTONMAPADATA)item;
                    PageMapWindow pabws = new PageMapWindow(hostWindow, ref pd);
                    result = pabws.ShowDialog();
                    if (result == true)
                    {
                        IsDirty = true;
                    }
                    FilterOptionThree.IsChecked = false;
                    break;
                case TYP.SMSCTRACC:
                    SMSCTRMAPADATA pe = (SMSCTRMAPADATA)item;
                    SmsCtrProfilesWindow phem = new SmsCtrProfilesWindow(hostWindow, ref pe);
                    result = phem.ShowDialog();
                    if (result == true)
                    {
                        IsDirty = true;
                    }
                    FilterOptionSix.IsChecked = false;
                    break;
                case TYP.SMSTXTACC:
                    SMSTXTMAPADATA pf = (SMSTXTMAPADATA)item;
                    SmsMappingWindow phew = new SmsMappingWindow(hostWindow, ref pf);
                    result = phew.ShowDialog();
                    if (result == true)
                    {
                        IsDirty = true;
                    }
                    FilterOptionSeven.IsChecked = false;
                    break;
                // Any other type opens nothing, so IsDirty stays false and no message is logged.
                default:
                    break;
            }

            // Only a dialog that returned true leads to this message.
            if (IsDirty == true)
            {
                hostWindow.ShowLogMessage(CommonCore.Properties.Resources.sOK + " " + CommonCore.Properties.Resources.sJesteDoPristroje + ResourceStrings.Get(-103228196));
            }
        }

        /// <summary>
        /// Recomputes occupancy through Tree.ZjistiObsazeniCisel and then makes each free number
        /// (occupancy 0) clickable in ChannelCombo. Occupied numbers stay in the list but stop
        /// receiving mouse hits. ChannelCombo needs at least 255 items, or the indexer throws.
        /// </summary>
        private void UpdateAvailableNumbers()
        {
            Tree.ZjistiObsazeniCisel();

            // The bound is 255 rather than 256 because a byte counter can never exceed 255.
            // Writing <= 255 would make number++ wrap to 0 and loop forever, so item 255 is never
            // touched.
            for (byte number = 0; number < 255; number++)
            {
                if (Tree.ObsazeniCisel[Tree.SelectedNode.Tag.Typ][number] == 0)
                {
                    ((ComboBoxItem)ChannelCombo.Items[number]).IsHitTestVisible = true;
                }
                else
                {
                    ((ComboBoxItem)ChannelCombo.Items[number]).IsHitTestVisible = false;
                }
            }
        }

        internal void UpdateNodeVisibility()
        {
            // The panel is shown only for TEPLOTA and TLAK nodes and collapsed for every other
            // type.
            bool show = Tree.SelectedNode.Tag.Typ.In(new TYP[] { TYP.TEPLOTA, TYP.TLAK });
            if (show)
            {
                Panel892.Visibility = Visibility.Visible;
            }
            else
            {
                Panel892.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Clears the detail list selection and then selects the rows that correspond to the
        /// selected tree node. The first tree item is read before any other check, so the tree
        /// needs at least one item.
        /// </summary>
        private void SyncTreeSelection()
        {
            DetailList.SelectedItems.Clear();

            if (ObjectTree.SelectedItem != null && ObjectTree.Items[0] != null)
            {
                // The first tree item acts as the root and selects nothing.
                if (ObjectTree.SelectedItem != ObjectTree.Items[0])
                {
                    TreeViewItem selectedItem = (TreeViewItem)ObjectTree.SelectedItem;
                    OBJEKTDATA selected = (OBJEKTDATA)selectedItem.Tag;

                    // For a real device or a group, the rows matching each child node are selected
                    // instead of a row for the node itself. Every child is compared against every
                    // row.
                    if (selected.Attrib.SkutecnaZarizeni || selected.Typ == TYP.SKUPINAZARIZENI || selected.Typ == TYP.SKUPINA)
                    {
                        for (int child = 0; child < selectedItem.Items.Count; child++)
                        {
                            for (int row = 0; row < DetailList.Items.Count; row++)
                            {
                                if (((ListItemModel)DetailList.Items[row]).Tag == ((TreeViewItem)selectedItem.Items[child]).Tag)
                                {
                                    DetailList.SelectedItems.Add(DetailList.Items[row]);
                                    // ListBox SelectedItem is the first item in the selection, so
                                    // the view scrolls to the first selected row, not the one just
                                    // added.
                                    DetailList.ScrollIntoView(DetailList.SelectedItem);
                                }
                            }
                        }
                    }

                    // Only a leaf that is neither a system nor a device or group selects its own
                    // row. A system node that isn't a device or group selects nothing.
                    if (!selected.Attrib.Systemy && !selected.Attrib.SkutecnaZarizeni && selected.Typ != TYP.SKUPINAZARIZENI && selected.Typ != TYP.SKUPINA)
                    {
                        for (int row = 0; row < DetailList.Items.Count; row++)
                        {
                            if (((ListItemModel)DetailList.Items[row]).Tag == selectedItem.Tag)
                            {
                                DetailList.SelectedItems.Add(DetailList.Items[row]);
                                DetailList.ScrollIntoView(DetailList.SelectedItem);
                            }
                        }
                    }
                }
            }
        }

        public void HandleNoOpCommand(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void CloseCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// SelectedObject must be a VELICINADATA. Both label fields are emptied on the object and
        /// copied back to the text boxes. The detail refresh and the default indicator and warning
        /// updates then run in that order.
        /// </summary>
        private void ClearLabelFields(object sender, RoutedEventArgs e)
        {
            ((VELICINADATA)SelectedObject).Oznaceni = string.Empty;
            ((VELICINADATA)SelectedObject).Nazev = string.Empty;
            DesignationBox.Text = ((VELICINADATA)SelectedObject).Oznaceni;
            FirstValueBox.Text = ((VELICINADATA)SelectedObject).Nazev;
            RefreshSelectedDetails();
            UpdateDefaultIndicators();
            UpdateDefaultWarning();
        }

        /// <summary>
        /// Copies digitBase, as a float, into DigitZakladni of every PRUTOK node under the selected
        /// object's parent that reads the same Vstup, then recomputes the counter digit. Nothing
        /// happens for CITACENERGIE or a null selection. SelectedObject must be a CITACDATA.
        /// </summary>
        private void ApplyDigitBaseToSiblings(double digitBase)
        {
            if (SelectedObject != null && SelectedObject.Typ != TYP.CITACENERGIE)
            {
                for (int i = 0; i < SelectedObject.Parent.OwnerTreeNodeStructure.Nodes.Count; i++)
                {
                    var sibling = SelectedObject.Parent.OwnerTreeNodeStructure.Nodes[i].Tag;
                    // The && short-circuits, so the sibling is cast to PRUTOKDATA only after its
                    // Typ is confirmed as PRUTOK.
                    bool sameInput = sibling.Typ == TYP.PRUTOK && ((PRUTOKDATA)sibling).Vstup == ((CITACDATA)SelectedObject).Vstup;
                    if (sameInput)
                    {
                        ((PRUTOKDATA)sibling).DigitZakladni = Convert.ToSingle(digitBase);
                    }
                }
                SelectedObject.VypoctiCitacDigit();
            }
        }

        /// <summary>
        /// Refreshes everything first, so the logged text in InfoText966 is read after the refresh.
        /// </summary>
        internal void SaveAndNotify()
        {
            RefreshAll();
            hostWindow.ShowLogMessage(InfoText966.Text);
        }

        /// <summary>
        /// Reads the four file version parts of the running assembly into a 4-byte array in the
        /// order major, minor, build, private, then updates the display order. In the default
        /// unchecked context each part is truncated to its low 8 bits, so a build of 300 is stored
        /// as 44.
        /// </summary>
        internal void WriteVersionInfo(TreeStructure tree)
        {
            FileVersionInfo version = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            byte[] raw = new byte[4];
            raw[0] = (byte)version.FileMajorPart;
            raw[1] = (byte)version.FileMinorPart;
            raw[2] = (byte)version.FileBuildPart;
            raw[3] = (byte)version.FilePrivatePart;
            tree.SystemData.VerzeTelvesuRaw = raw;
            SetDisplayOrder(tree);
        }

        /// <summary>
        /// When StrktParametru is null, no display order is built or stored.
        /// </summary>
        internal void SetDisplayOrder(TreeStructure tree)
        {
            if (tree.StrktParametru != null)
            {
                tree.StrktParametru.PoradiZobrazeni = BuildDisplayOrder();
            }
        }

        /// <summary>
        /// The stored value is parsed back from the text box after the dialog's result is written
        /// into it. What is saved is therefore what the field reads as a decimal, converted from
        /// the default unit.
        /// </summary>
        private void EditFlueTemperature(object sender, RoutedEventArgs e)
        {
            CalorificValueDialog dialog = new CalorificValueDialog(CalorificHeatBox.Text, this, hostWindow);
            bool? result = dialog.ShowDialog();
            if (result == true)
            {
                CalorificHeatBox.Text = dialog.Result.Value;
                // The entered value is changed from the default unit into the stored unit as (value
                // - offset) / digit. For example, 36 with digit 3.6 and offset 0 is stored as 10.
                Tree.SystemData.SpalneTeplo = Convert.ToSingle(((float)hostWindow.ParseField(CalorificHeatBox, ViewModes.FieldKind.Decimal).Value - Constants.OffsetJednotek[Tree.SystemData.TypSpalneTeploDefaultJednotka]) / Constants.DigitJednotek[Tree.SystemData.TypSpalneTeploDefaultJednotka]);
            }
        }

        /// <summary>
        /// Unlike SpalneTeplo, Hutnota is stored exactly as parsed from the text, with no offset or
        /// digit conversion.
        /// </summary>
        private void EditSecondaryValue(object sender, RoutedEventArgs e)
        {
            DensityConversionWindow dialog = new DensityConversionWindow(CalorificValueBox.Text, this, hostWindow);
            bool? result = dialog.ShowDialog();
            if (result == true)
            {
                CalorificValueBox.Text = dialog.Result.ResultText;
                Tree.SystemData.Hutnota = Convert.ToSingle((float)hostWindow.ParseField(CalorificValueBox, ViewModes.FieldKind.Decimal).Value);
            }
        }

        /// <summary>
        /// Gets the modem through EnsureModemData and refills the object list in mode 0 or 1. It
        /// then selects the combo entry whose tag matches the modem's owner node tag. Entries with
        /// a null tag are skipped, and the loop doesn't stop at a match, so the last match wins.
        /// </summary>
        private void SelectMatchingComboItem(object sender, RoutedEventArgs e)
        {
            MODEMDATA modem = EnsureModemData();
            // EnsureModemData returns null when both modems exist, and then nothing is selected.
            if (modem == null) return;
            TreeNodeStructure owner = modem.OwnerTreeNodeStructure;

            // The cast to object makes this a reference comparison. Mode 0 is used only when
            // editState.Object3 is FilterToggle103 itself.
            bool by = editState.Object3 == (object)FilterToggle103;
            if (by)
            {
                FillObjectList(true, 0);
            }
            else
            {
                FillObjectList(true, 1);
            }

            for (int i = 0; i < ChoiceBox599.Items.Count; i++)
            {
                ListItemModel itemTag = (ListItemModel)((ComboBoxItem)ChoiceBox599.Items[i]).Tag;
                if (itemTag.Tag != null && (EntityFabric)itemTag.Tag == (EntityFabric)owner.Tag)
                {
                    ChoiceBox599.SelectedIndex = i;
                }
            }

            UpdateModemOptions();
            hostWindow.ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);
        }
        #endregion UI

        #region REGIONTELVESE5
        /// <summary>
        /// Starts from all panels collapsed and reveals them per modem type. NEMA shows only
        /// Panel608, and NEUROCCI shows nothing and logs a not-supported message. GSM passes
        /// (false, false), GSM_GPRS (false, true), PSTN and LANIP (true, false), and PSTN_GSM
        /// (true, true).
        /// </summary>
        private void UpdateModemVisibility()
        {
            HideAllModemPanels();

            switch (((MODEMDATA)SelectedObject).TypModemu)
            {
                case TYPMODEMU.NEMA:
                    Panel608.Visibility = Visibility.Visible;
                    break;
                case TYPMODEMU.NEUROCCI:
                    hostWindow.ShowLogMessage(CommonCore.Properties.Resources.sNepodporovano + " " + CommonCore.Properties.Resources.sTyp + " " + CommonCore.Properties.Resources.sModem.ToLower() + ".");
                    break;
                case TYPMODEMU.GSM:
                    ShowModemPanels(false, false);
                    break;
                case TYPMODEMU.GSM_GPRS:
                    ShowModemPanels(false, true);
                    break;
                case TYPMODEMU.PSTN:
                    ShowModemPanels(true, false);
                    break;
                case TYPMODEMU.PSTN_GSM:
                    ShowModemPanels(true, true);
                    break;
                case TYPMODEMU.LANIP:
                    ShowModemPanels(true, false);
                    break;
                default:
                    break;
            }
            // This runs after the type switch, so it hides panels that ShowModemPanels just made
            // visible. The raw-init branch below can show Panel618 again.
            if (Tree.SystemData.Umi_ELCOR3 == false)
            {
                Panel611.Visibility = Visibility.Collapsed;
                Panel618.Visibility = Visibility.Collapsed;
                Panel624.Visibility = Visibility.Collapsed;
            }
            // Splits SpecialInicializace into the prefix, command and suffix fields of InitParts.
            // Outside raw mode only the command part is shown for editing.
            ParseInitString(((MODEMDATA)SelectedObject).SpecialInicializace, ref InitParts.Prefix, ref InitParts.Command, ref InitParts.Suffix);
            // Both branches set Panel645, so its final state comes from the raw-init check box and
            // overrides the access-level choice made in ShowModemPanels.
            if (Convert.ToBoolean(RawInitCheckBox.IsChecked))
            {
                InitTextBox.Text = ((MODEMDATA)SelectedObject).SpecialInicializace;
                Panel645.Visibility = Visibility.Visible;
                Panel618.Visibility = Visibility.Visible;
                StatusIcon616.Visibility = Visibility.Visible;
                ActionButton617.Visibility = Visibility.Visible;
                Panel676.Visibility = Visibility.Collapsed;
                // Panel676 is visible only in raw mode and only for LANIP.
                if (((MODEMDATA)SelectedObject).TypModemu == TYPMODEMU.LANIP)
                {
                    Panel676.Visibility = Visibility.Visible;
                }
                // The three NB-IoT panels need raw mode, LANIP and Bit_Option_NB_IoT together.
                bool exdd = ((MODEMDATA)SelectedObject).TypModemu == TYPMODEMU.LANIP && ((MODEMDATA)SelectedObject).Bit_Option_NB_IoT;
                if (exdd)
                {
                    Panel678.Visibility = Visibility.Visible;
                    Panel680.Visibility = Visibility.Visible;
                    Panel682.Visibility = Visibility.Visible;
                }
                else
                {
                    Panel678.Visibility = Visibility.Collapsed;
                    Panel680.Visibility = Visibility.Collapsed;
                    Panel682.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                InitTextBox.Text = InitParts.Command;
                Panel645.Visibility = Visibility.Collapsed;
                Panel618.Visibility = Visibility.Collapsed;
                StatusIcon616.Visibility = Visibility.Collapsed;
                ActionButton617.Visibility = Visibility.Collapsed;
                Panel676.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Collapses the modem panels so that panels from a previous modem type don't remain
        /// visible. UpdateModemVisibility must call it before any show step.
        /// </summary>
        private void HideAllModemPanels()
        {
            Panel608.Visibility = Visibility.Collapsed;
            Panel611.Visibility = Visibility.Collapsed;
            Panel618.Visibility = Visibility.Collapsed;
            Panel620.Visibility = Visibility.Collapsed;
            Panel668.Visibility = Visibility.Collapsed;
            Panel670.Visibility = Visibility.Collapsed;
            Panel614.Visibility = Visibility.Collapsed;
            Panel622.Visibility = Visibility.Collapsed;
            Panel626.Visibility = Visibility.Collapsed;
            Panel629.Visibility = Visibility.Collapsed;
            Panel632.Visibility = Visibility.Collapsed;
            Panel635.Visibility = Visibility.Collapsed;
            Panel637.Visibility = Visibility.Collapsed;
            WrapPanel640.Visibility = Visibility.Collapsed;
            Panel646.Visibility = Visibility.Collapsed;
            Panel655.Visibility = Visibility.Collapsed;
            FieldLabel657.Visibility = Visibility.Collapsed;
            ValueBox658.Visibility = Visibility.Collapsed;
            Panel659.Visibility = Visibility.Collapsed;
            CodeBox5D.Visibility = Visibility.Collapsed;
            FieldLabel662.Visibility = Visibility.Collapsed;
            CodeBox3E.Visibility = Visibility.Collapsed;
            Panel664.Visibility = Visibility.Collapsed;
            Panel667.Visibility = Visibility.Collapsed;
            Panel672.Visibility = Visibility.Collapsed;
            Panel674.Visibility = Visibility.Collapsed;
            Panel645.Visibility = Visibility.Collapsed;
            Panel624.Visibility = Visibility.Collapsed;
            Panel678.Visibility = Visibility.Collapsed;
            Panel680.Visibility = Visibility.Collapsed;
            Panel682.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Shows the panels common to every modem passed here, then adds panels for a line modem
        /// (hasLine) and a data modem (hasData). Most optional panels also depend on
        /// OptionCheck621. Panel645 is shown only at the Service access level.
        /// </summary>
        private void ShowModemPanels(bool hasLine, bool hasData)
        {
            Panel608.Visibility = Visibility.Visible;
            Panel668.Visibility = Visibility.Visible;
            Panel632.Visibility = Visibility.Visible;
            Panel611.Visibility = Visibility.Visible;
            Panel618.Visibility = Visibility.Visible;
            Panel620.Visibility = Visibility.Visible;
            Panel646.Visibility = Visibility.Visible;
            WrapPanel640.Visibility = Visibility.Visible;
            Panel667.Visibility = Visibility.Visible;
            Panel674.Visibility = Visibility.Visible;
            Panel624.Visibility = Visibility.Visible;

            if (hasLine)
            {
                Panel655.Visibility = Visibility.Visible;
                Panel664.Visibility = Visibility.Visible;
                Panel635.Visibility = Visibility.Visible;
                Panel637.Visibility = Visibility.Visible;
                Panel672.Visibility = Visibility.Visible;
                Panel614.Visibility = Visibility.Visible;
                if (OptionCheck621.IsChecked == true)
                {
                    Panel622.Visibility = Visibility.Visible;
                    Panel624.Visibility = Visibility.Visible;
                }
                // Index -1 (nothing selected) and index 0 both keep the extra label and value box
                // hidden.
                if (ChoiceBox656.SelectedIndex != -1 && ChoiceBox656.SelectedIndex != 0)
                {
                    FieldLabel657.Visibility = Visibility.Visible;
                    ValueBox658.Visibility = Visibility.Visible;
                }
            }

            // The hasData panels need OptionCheck621 as well. Panel629 additionally needs
            // OptionCheck628.
            if (hasData && OptionCheck621.IsChecked == true)
            {
                Panel626.Visibility = Visibility.Visible;
                if (OptionCheck628.IsChecked == true)
                {
                    Panel629.Visibility = Visibility.Visible;
                }
            }

            if (OptionCheck621.IsChecked == true)
            {
                Panel659.Visibility = Visibility.Visible;
                if (OptionCheck660.IsChecked == true)
                {
                    CodeBox5D.Visibility = Visibility.Visible;
                    FieldLabel662.Visibility = Visibility.Visible;
                    CodeBox3E.Visibility = Visibility.Visible;
                }
            }

            // Panel668 is visible in both branches. Only an unchecked OptionCheck619 adds
            // Panel670.
            if (OptionCheck619.IsChecked == true)
            {
                Panel668.Visibility = Visibility.Visible;
            }
            else
            {
                Panel668.Visibility = Visibility.Visible;
                Panel670.Visibility = Visibility.Visible;
            }

            if (hostWindow.CurrentAccess == ViewModes.AccessLevel.Service)
            {
                Panel645.Visibility = Visibility.Visible;
            }
            else
            {
                Panel645.Visibility = Visibility.Collapsed;
            }
        }
        #endregion
        #endregion Metody
    }
}
