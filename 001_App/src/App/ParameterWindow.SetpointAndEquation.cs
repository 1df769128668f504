/*
 * Fills the setpoint editor from a SETPOINTDATA and the equation editor from a ROVNICEDATA.
 * RegistrujObjekt first loads the common parameters, then fills the binding combos according to
 * Kriterium and copies the value, duration and flags into controls. It then rebuilds the output
 * list from three sources: a "none" entry, every eligible quantity, and one entry per free device
 * output bit under each child of the first tree node. Finally it looks up the equations that write
 * to the setpoint's tree node and preselects the output when exactly one exists. Equations are
 * matched against their targets by AdresaDatVeliciny.TypCisloObjekt, compared as EntityFabric.
 * ShowEquation stores its equation in the same field that RegistrujObjekt sets, so the two editors
 * share it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Core.DataFabric;


namespace App
{
    public sealed partial class ParameterWindow : Window
    {

        #region registrace objektu

        /// <summary>
        /// Does nothing when aSetpointData is null; every control update below assumes a non-null
        /// setpoint.
        /// </summary>
        private void RegistrujObjekt(SETPOINTDATA aSetpointData)
        {
            if (aSetpointData != null)
            {
                LoadParameter(aSetpointData);
                // A Kriterium of zero shows only the primary combo, filled with binding list 0,
                // and the manual panel. Any other value fills both combos with binding list 1 and
                // shows the confirm panel instead.
                if (aSetpointData.Kriterium == 0)
                {
                    LinkedCheckBox.IsChecked = false;
                    host.FillComboBox(PrimaryCombo, CommonCore.CommonParam.Dict_Vazby(CreateBindingList(0, aSetpointData)));
                    SelectAddressTypeForCombo(PrimaryCombo);
                    ConfirmPanel.Visibility = Visibility.Collapsed;
                    ManualPanel.Visibility = Visibility.Visible;
                }
                else
                {
                    LinkedCheckBox.IsChecked = true;
                    host.FillComboBox(PrimaryCombo, CommonCore.CommonParam.Dict_Vazby(CreateBindingList(1, aSetpointData)));
                    host.FillComboBox(SecondaryCombo, CommonCore.CommonParam.Dict_Vazby(CreateBindingList(1, aSetpointData)));
                    SelectAddressTypeForCombo(PrimaryCombo);
                    SelectAddressTypeForCombo(SecondaryCombo);
                    ConfirmPanel.Visibility = Visibility.Visible;
                    ManualPanel.Visibility = Visibility.Collapsed;
                }

                CommentTextBox.Text = aSetpointData.Hodnota.ToString();
                // Index 1 means Bit_Aktivni is set and index 0 means it is clear, so the combo's
                // item order must match this mapping.
                ActiveCombo.SelectedIndex = ((VELICINADATA)aSetpointData).Bit_Aktivni ? 1 : 0;

                DurationBox.Text = aSetpointData.CasTrvani.ToString();
                SetpointPanel.ToolTip = host.CreateWarningPanel(CommonCore.Properties.Resources.sFunkujeKdyz + StringTable.dje_zR4969SHZ_ejd(-434671589) + CommonCore.Properties.Resources.sPoradoveC + StringTable.dje_zR4969SHZ_ejd(-434646091));
                ArchivedCheckBox.IsChecked = ((VELICINADATA)aSetpointData).Bit_ArchivStatus;

                OutputLabel.Content = CommonCore.Properties.Resources.sVystup;
                // Clearing first keeps repeated calls from piling up items. The leading "none"
                // entry has a null Tag, which the matching loops below skip.
                cmb_VstupSpinac.Items.Clear();
                ComboBoxItem item1 = new ComboBoxItem();
                item1.Content = CommonCore.Properties.Resources.sNeni;
                item1.Tag = null;
                cmb_VstupSpinac.Items.Add(item1);
                // Quantities only, as each item's Tag is one (the tree's list also holds its system
                // object and devices); macro and alarm definitions and the three listed types are left
                // out. A quantity stays selectable only when no equation already targets it.
                foreach (OBJEKTCISLODATA oddItem in ParamTree.ListOfVeliciny(x => x is VELICINADATA && !(x.IsMacroDefinition || x.IsAlarmDefinition || x.Typ == TYP.LOGICKEVSTUPY || x.Typ == TYP.PSEUDOVELICINY || x.Typ == TYP.PSEUDOAKUMULATORY)))
                {
                    ComboBoxItem item = new ComboBoxItem();
                    item.Content = oddItem.Oznaceni + StringTable.dje_zR4969SHZ_ejd(-434671531) + oddItem.Nazev;
                    item.Tag = (VELICINADATA)oddItem;
                    if (FindEquation(oddItem) == null)
                    {
                        item.IsEnabled = true;
                    }
                    else
                    { item.IsEnabled = false; }
                    cmb_VstupSpinac.Items.Add(item);
                }
                TYP itemType = ResolveItemType(5);
                // Each child of the first tree node adds one item per free bit that
                // SeznamVolnychVstupu returns. All of these items carry the node's Tag and never
                // the bit number, so several items can share one Tag.
                for (int i = 0; i < ParamTree.Nodes[0].Nodes.Count; i++)
                {
                    List<byte> arrayByte = ParamTree.SeznamVolnychVstupu(ParamTree.Nodes[0].Nodes[i].Tag, itemType);
                    foreach (byte bitNum in arrayByte)
                    {
                        ComboBoxItem item = new ComboBoxItem();
                        item.Content = StringTable.dje_zR4969SHZ_ejd(-434645889) + CommonCore.Properties.Resources.sPridatDoZarizeni + StringTable.dje_zR4969SHZ_ejd(-434671531) + CommonCore.Properties.Resources.sOut_BO + StringTable.dje_zR4969SHZ_ejd(-434671589) + ParamTree.Nodes[0].Nodes[i].Tag.OwnerTreeNodeStructure.Text + StringTable.dje_zR4969SHZ_ejd(-434671600);
                        item.Tag = ParamTree.Nodes[0].Nodes[i].Tag;
                        cmb_VstupSpinac.Items.Add(item);
                    }
                }
                // Equations are matched to the setpoint's tree node. Zero matches leave the output
                // unselected, one match drives the preselection, and more than one match shows a
                // warning.
                List<ROVNICEDATA> list = GetEquationsForTag(((OBJEKTDATA)aSetpointData).OwnerTreeNodeStructure);
                if (list.Count == 1)
                {
                    this.equationData = list[0];
                    if ((Telves.Comms.Core.DataFabric.EntityFabric)this.equationData != (Telves.Comms.Core.DataFabric.EntityFabric)null)
                    {
                        VELICINADATA velDataByRovnice = FindVariable(this.equationData);
                        // On QUATERO, QuantityBinData is reset first, so it stays null unless a
                        // list item matches the quantity the equation writes to.
                        if (host.Device == DisplayMode.Cancel.QUATERO)
                        {
                            this.QuantityBinData = (VELICINABINDATA)null;
                            for (int index = 0; index < this.cmb_VstupSpinac.Items.Count; ++index)
                            {
                                // Both sides are cast to EntityFabric before comparing, so
                                // equality follows that type's == operator. Items with a null Tag
                                // are skipped.
                                if ((OBJEKTDATA)((ComboBoxItem)this.cmb_VstupSpinac.Items[index]).Tag != null && (Telves.Comms.Core.DataFabric.EntityFabric)(OBJEKTDATA)((ComboBoxItem)this.cmb_VstupSpinac.Items[index]).Tag == (Telves.Comms.Core.DataFabric.EntityFabric)velDataByRovnice)
                                {
                                    this.cmb_VstupSpinac.SelectedIndex = index;
                                    this.BinaryPanel.Visibility = Visibility.Visible;
                                    this.BindingDetailsPanel.Visibility = Visibility.Visible;
                                    // The matched item's Tag is cast to VELICINABINDATA and
                                    // becomes the data the log texts load from.
                                    this.QuantityBinData = (VELICINABINDATA)((ComboBoxItem)this.cmb_VstupSpinac.Items[index]).Tag;
                                    this.LoadTextProLogs(this.QuantityBinData);
                                    break;
                                }
                            }
                        }
                        else if (velDataByRovnice?.Typ == (TYP)51)
                        {
                            for (int i = 0; i < this.cmb_VstupSpinac.Items.Count; i++)
                            {
                                if ((OBJEKTDATA)((ComboBoxItem)this.cmb_VstupSpinac.Items[i]).Tag != null && (Telves.Comms.Core.DataFabric.EntityFabric)(OBJEKTDATA)((ComboBoxItem)this.cmb_VstupSpinac.Items[i]).Tag == (Telves.Comms.Core.DataFabric.EntityFabric)velDataByRovnice)
                                {
                                    this.cmb_VstupSpinac.SelectedIndex = i;
                                    break;
                                }
                            }
                        }
                        else
                        { SetStatus(false, Visibility.Visible, CommonCore.Properties.Resources.sPlnaVerze); }
                    }
                }
                else if (list.Count > 1)
                {
                    // With several equations on one node, other devices get the sPlnaVerze status.
                    // QUATERO instead shows a message built from the group header saying the
                    // output cannot be determined.
                    if (host.Device != DisplayMode.Cancel.QUATERO)
                    {
                        SetStatus(false, Visibility.Visible, CommonCore.Properties.Resources.sPlnaVerze);
                    }
                    else
                    {
                        host.ShowMessage(ObjectGroup.Header?.ToString() + StringTable.dje_zR4969SHZ_ejd(-434671531) + CommonCore.Properties.Resources.sNelzeUrcitVystup + StringTable.dje_zR4969SHZ_ejd(-434671531) + CommonCore.Properties.Resources.sVystup.ToLower() + StringTable.dje_zR4969SHZ_ejd(-434669380));
                    }

                }

                // Runs after all controls are filled, whether or not an equation was found, so the
                // summary and visibility reflect the final selection.
                this.UpdateSummary();
                this.UpdateSetpointVisibility(aSetpointData);
            }
        }

        /// <summary>
        /// Scans equations in ListOfVeliciny order and returns the first one whose target equals
        /// aAdresaDatVel. Returns null when no equation targets it.
        /// </summary>
        private ROVNICEDATA FindEquation(OBJEKTCISLODATA aAdresaDatVel)
        {
            foreach (ROVNICEDATA item in ParamTree.ListOfVeliciny(PredicateCache.Shared.IsListedTypeCode60))
                if ((Telves.Comms.Core.DataFabric.EntityFabric)item.AdresaDatVeliciny.TypCisloObjekt == (Telves.Comms.Core.DataFabric.EntityFabric)aAdresaDatVel)
                    return item;
            return (ROVNICEDATA)null;
        }

        /// <summary>
        /// Uses the same match as FindEquation but collects every hit in scan order. Returns an
        /// empty list when nothing matches.
        /// </summary>
        private List<ROVNICEDATA> ListRovniceByAdrDatVel(OBJEKTCISLODATA aOddObject)
        {
            List<ROVNICEDATA> listOfRovnice = new List<ROVNICEDATA>();
            foreach (ROVNICEDATA oddItem in ParamTree.ListOfVeliciny(PredicateCache.Shared.IsListedTypeCode60))
            {
                if ((Telves.Comms.Core.DataFabric.EntityFabric)oddItem.AdresaDatVeliciny.TypCisloObjekt == (Telves.Comms.Core.DataFabric.EntityFabric)aOddObject)
                {
                    listOfRovnice.Add(oddItem);
                }
            }
            return (listOfRovnice);
        }

        /// <summary>
        /// Works the opposite way to FindEquation: it returns the quantity that the given equation
        /// writes to, or null if none matches. aObj is cast to ROVNICEDATA, so passing any other
        /// type throws InvalidCastException.
        /// </summary>
        internal VELICINADATA FindVariable(Object aObj)
        {
            foreach (VELICINADATA item in ParamTree.ListOfVeliciny(PredicateCache.Shared.IsQuantityValue))
                if ((Telves.Comms.Core.DataFabric.EntityFabric)item == (Telves.Comms.Core.DataFabric.EntityFabric)((ROVNICEDATA)aObj).AdresaDatVeliciny.TypCisloObjekt)
                    return item;
            return (VELICINADATA)null;
        }
        #endregion registrace objektu


        #region Editace rovnice
        private void ShowEquation(ROVNICEDATA aRovniceData)
        {
            // Overwrites the equation field shared with RegistrujObjekt, so later code sees this
            // equation.
            equationData = aRovniceData;
            LoadParameter(aRovniceData);
            ExpressionBox.Text = aRovniceData.MatVyraz;
            HelpImage.ToolTip = host.CreateWarningPanel(CommonCore.CommonParam.napovedaRovnice());
            // The checkbox is the inverse of Bit_Nepocitat: it is checked when the flag is clear.
            ComputeCheckBox.IsChecked = !aRovniceData.Bit_Nepocitat;
            FirstTypeCombo.Tag = (TYP)60;
            host.FillComboBox(FirstTypeCombo, CommonCore.CommonParam.Dict_Vazby(CreateBindingList(0, aRovniceData)));
            // The address type is selected after the combo is filled, so the selection can find
            // its item. RefreshUnitComboBox then runs on the combo with that selection already
            // made.
            SelectAddressTypeIfFound(FirstTypeCombo, aRovniceData.AdresaDatVeliciny);
            RefreshUnitComboBox(FirstTypeCombo);
        }
        #endregion Editace rovnice
    }
}
