/*
 * Handles part of the parameter window: it opens the meter replacement dialog only when enough
 * qualifying counters exist, decides which input modes in inputModeCombo can be chosen and which
 * one is selected for a counter, and then shows or hides the counter's adjustment, manual and
 * state controls. UpdateInputOptions detaches the combo's SelectionChanged handler while it
 * rewrites the items. It calls UpdatePanelVisibility only after the final selection is set,
 * because that method reads SelectedIndex. The key handlers move the detail list selection or act
 * on the selected tree node, and ValidateRequiredField colours the path box when it is empty.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App
{
    public sealed partial class ParameterWindow : Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        /// <summary>
        /// Hides all six editor panels. Hidden, unlike Collapsed, keeps their layout space, so the
        /// window does not reflow.
        /// </summary>
        internal void HideEditPanels()
        {
            this.editorPanel1.Visibility = Visibility.Hidden;
            this.editorPanel2.Visibility = Visibility.Hidden;
            this.editorPanel3.Visibility = Visibility.Hidden;
            this.editorPanel4.Visibility = Visibility.Hidden;
            this.editorPanel5.Visibility = Visibility.Hidden;
            this.editorPanel6.Visibility = Visibility.Hidden;
        }

        private void OnConfirmClick(object sender, RoutedEventArgs e)
        {
            // Counts HraniPrvek elements that pass jeVelicinaMetrologicka and whose parent is
            // Pulzni_dvojity or Modulation, or passes jeZarizeniTypHW_E3. Any other parent type is
            // not counted.
            OBJEKTDATA objektdata = null;
            int num = 0;
            using (List<OBJEKTDATA>.Enumerator enumerator = this.ParamTree.ListOfAll((OBJEKTDATA u) => u.Typ == Enums.TYP.HraniPrvek).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    objektdata = enumerator.Current;
                    bool flag = CommonCore.CommonParam.jeVelicinaMetrologicka(objektdata) && (Enums.In(objektdata.Parent.Typ, new Enums.TYP[]
                    {
                        Enums.TYP.Pulzni_dvojity,
                        Enums.TYP.Modulation
                    }) || CommonCore.CommonParam.jeZarizeniTypHW_E3(objektdata.Parent));
                    if (flag)
                    {
                        num++;
                    }
                }
            }

            // Replacement needs at least two such counters. With a count of 0 or 1, only the
            // conditions message is shown and no dialog opens.
            bool flag2 = num < 2;
            if (flag2)
            {
                this.host.ShowMessage(CommonCore.Properties.Resources.sPodminkyVymenaCitacu);
            }
            else
            {
                MeterReplacementDialog meterReplacementDialog = new MeterReplacementDialog(this.host);
                // ShowDialog returns bool?, and GetValueOrDefault turns both null and false into
                // false. So the reload steps below run only when the dialog closes with a true
                // result.
                bool? flag3 = meterReplacementDialog.ShowDialog();
                bool flag4 = flag3.GetValueOrDefault();
                if (flag4)
                {
                    // In the upgrade mode, the slots are reloaded before the wizard moves on, so
                    // the next page sees the replaced counters.
                    bool flag5 = this.host.Device == DisplayMode.Cancel.S3_upgrade_plynomer;
                    if (flag5)
                    {
                        this.LoadSlots();
                        this.host.SecondarySlot.Navigate(DisplayMode.WIZZARD.ParametryPlynomeru);
                    }

                    // flag6 is true only in the S4 pair mode with ToggleTwo checked. A null check
                    // state counts as unchecked, and in every other mode flag6 is false.
                    bool flag6;
                    if (this.host.Device == DisplayMode.Cancel.S4_pair_UpgradeUS)
                    {
                        flag3 = this.ToggleTwo.IsChecked;
                        flag6 = flag3.GetValueOrDefault();
                    }
                    else
                    {
                        flag6 = false;
                    }

                    bool flag7 = flag6;
                    if (flag7)
                    {
                        // LoadSlots runs first, so SectionButton_Click acts on the reloaded data.
                        // SectionButton_Click gets actionButton as its sender and null event args.
                        this.LoadSlots();
                        this.SectionButton_Click(this.actionButton, null);
                    }

                    // OnModeChanged refreshes the editor for currentObject, but only while a tree
                    // node is selected. With no selection, the editor is not refreshed.
                    bool flag8 = this.ParamTree.SelectedNode != null;
                    if (flag8)
                    {
                        this.OnModeChanged(this.currentObject);
                    }
                }
            }
        }

        private void OnListKeyDown(object sender, KeyEventArgs e)
        {
            // With nothing selected (index -1), the key only selects index 0, so a first Down
            // lands on the first row.
            bool flag = this.detailList.SelectedIndex == -1;
            if (flag)
            {
                this.detailList.SelectedIndex = 0;
                return;
            }

            // The key is read from the live keyboard state, not from e.Key. Up stops at index 0,
            // so pressing Up on the first row leaves it selected.
            bool flag2 = Keyboard.IsKeyDown(Key.Up) && this.detailList.SelectedIndex != 0;
            if (flag2)
            {
                ListView list = this.detailList;
                list.SelectedIndex--;
            }

            bool flag3 = Keyboard.IsKeyDown(Key.Down);
            if (flag3)
            {
                ListView list = this.detailList;
                list.SelectedIndex++;
            }
        }

        private void OnTreeKeyDown(object sender, KeyEventArgs e)
        {
            // Without a selected tree node, both keys are ignored.
            bool flag = this.ParamTree.SelectedNode != null;
            if (flag)
            {
                // Insert opens the context menu only when the event comes from NavigationTree.
                // Delete below works for any tree that routes here.
                bool flag2 = sender == this.NavigationTree && Keyboard.IsKeyDown(Key.Insert);
                if (flag2)
                {
                    this.ShowContextMenu();
                }

                bool flag3 = Keyboard.IsKeyDown(Key.Delete);
                if (flag3)
                {
                    this.DeleteSelected();
                }
            }
        }

        internal void UpdateInputOptions(CITACDATA counter)
        {
            // The handler is detached so that the SelectedIndex assignments below do not fire
            // OnNormSelectionChanged. It is re-attached as the last step.
            this.inputModeCombo.SelectionChanged -= this.OnNormSelectionChanged;
            // typ is the type of the node that owns the counter in the tree (the Tag of the parent
            // node), not the counter's own type.
            Enums.TYP typ = ((OBJEKTDATA)counter).OwnerTreeNodeStructure.Parent.Tag.Typ;
            // Every mode item is disabled first, so each branch below enables only the items that
            // fit its device type.
            int i = 0;
            while (i < this.inputModeCombo.Items.Count)
            {
                ((ComboBoxItem)this.inputModeCombo.Items[i]).IsEnabled = false;
                i++;
            }

            // All five panels start enabled; the branches below disable the ones that do not
            // apply.
            this.inputPanel.IsEnabled = true;
            this.FooterPanel.IsEnabled = true;
            this.outputPanel.IsEnabled = true;
            this.limitsPanel.IsEnabled = true;
            this.DetailPanel.IsEnabled = true;
            // The checks below are separate ifs, not else-ifs, so a later match overrides an
            // earlier selection. For example, a Pulzni counter whose parent also passes
            // jeZarizeniTypHW_E3 ends with index 0 selected. For Pulzni, items 1 and 2 are
            // enabled: an SNEC encoder selects 2 and disables the input panel, otherwise
            // Bit_VFVstup picks 1 or 0.
            bool flag = typ == Enums.TYP.Pulzni;
            if (flag)
            {
                ((ComboBoxItem)this.inputModeCombo.Items[1]).IsEnabled = true;
                ((ComboBoxItem)this.inputModeCombo.Items[2]).IsEnabled = true;
                this.FooterPanel.IsEnabled = false;
                this.outputPanel.IsEnabled = false;
                this.limitsPanel.IsEnabled = false;
                this.DetailPanel.IsEnabled = false;
                bool flag2 = counter.TypEncoderu == Enums.TYPENKODERU.SNEC;
                if (flag2)
                {
                    this.inputModeCombo.SelectedIndex = 2;
                    this.inputPanel.IsEnabled = false;
                }
                else
                {
                    bool bit_VFVstup = counter.Bit_VFVstup;
                    if (bit_VFVstup)
                    {
                        this.inputModeCombo.SelectedIndex = 1;
                    }
                    else
                    {
                        this.inputModeCombo.SelectedIndex = 0;
                    }
                }
            }

            // For Modulation, only item 2 is enabled, and all five panels are disabled whatever
            // the encoder. The selection still follows the encoder type and Bit_VFVstup.
            bool flag3 = typ == Enums.TYP.Modulation;
            if (flag3)
            {
                ((ComboBoxItem)this.inputModeCombo.Items[2]).IsEnabled = true;
                this.FooterPanel.IsEnabled = false;
                this.outputPanel.IsEnabled = false;
                this.inputPanel.IsEnabled = false;
                this.limitsPanel.IsEnabled = false;
                this.DetailPanel.IsEnabled = false;
                bool flag4 = counter.TypEncoderu == Enums.TYPENKODERU.SNEC;
                if (flag4)
                {
                    this.inputModeCombo.SelectedIndex = 2;
                }
                else
                {
                    bool bit_VFVstup2 = counter.Bit_VFVstup;
                    if (bit_VFVstup2)
                    {
                        this.inputModeCombo.SelectedIndex = 1;
                    }
                    else
                    {
                        this.inputModeCombo.SelectedIndex = 0;
                    }
                }
            }

            // For these two types, item 3 is enabled but selected only for MODBUS or KMP301
            // encoders. With any other encoder, the combo keeps whatever index it already had.
            bool flag5 = typ == Enums.TYP.AS300PT1000 || typ == Enums.TYP.LSLevel;
            if (flag5)
            {
                ((ComboBoxItem)this.inputModeCombo.Items[3]).IsEnabled = true;
                bool flag6 = counter.TypEncoderu == Enums.TYPENKODERU.MODBUS || counter.TypEncoderu == Enums.TYPENKODERU.KMP301;
                if (flag6)
                {
                    this.inputModeCombo.SelectedIndex = 3;
                }
            }

            // For this hardware check, item 0 is enabled and selected. For one specific system
            // data type, item 1 is enabled as well. If Bit_VFVstup is set, item 1 is selected, and
            // when JeKorekcniCitac1 is true item 0 is disabled again, so the user cannot pick it.
            bool flag7 = CommonCore.CommonParam.jeZarizeniTypHW_E3(((OBJEKTDATA)counter).OwnerTreeNodeStructure.Parent.Tag);
            if (flag7)
            {
                ((ComboBoxItem)this.inputModeCombo.Items[0]).IsEnabled = true;
                this.inputModeCombo.SelectedIndex = 0;
                bool flag8 = ((OBJEKTDATA)this.ParamTree.SystemData).Typ == Enums.TYP.E3_Encoder_2021;
                if (flag8)
                {
                    ((ComboBoxItem)this.inputModeCombo.Items[1]).IsEnabled = true;
                    bool bit_VFVstup3 = counter.Bit_VFVstup;
                    if (bit_VFVstup3)
                    {
                        this.inputModeCombo.SelectedIndex = 1;
                        bool jeKorekcniCitac = this.ParamTree.JeKorekcniCitac1;
                        if (jeKorekcniCitac)
                        {
                            ((ComboBoxItem)this.inputModeCombo.Items[0]).IsEnabled = false;
                        }
                    }
                    else
                    {
                        this.inputModeCombo.SelectedIndex = 0;
                    }
                }
            }

            bool flag9 = typ == Enums.TYP.Pulzni_dvojity;
            if (flag9)
            {
                // Only HraniPrvek counters on input 0 or 1 get modes 1 and 2. An SNEC encoder
                // there selects 2 and disables all five panels. Any other counter under this
                // parent gets only item 0.
                bool flag10 = ((OBJEKTDATA)counter).Typ == Enums.TYP.HraniPrvek && (((VELICINADATA)counter).Vstup == 0 || ((VELICINADATA)counter).Vstup == 1);
                if (flag10)
                {
                    ((ComboBoxItem)this.inputModeCombo.Items[1]).IsEnabled = true;
                    ((ComboBoxItem)this.inputModeCombo.Items[2]).IsEnabled = true;
                    bool flag11 = counter.TypEncoderu == Enums.TYPENKODERU.SNEC;
                    if (flag11)
                    {
                        this.inputModeCombo.SelectedIndex = 2;
                        this.FooterPanel.IsEnabled = false;
                        this.outputPanel.IsEnabled = false;
                        this.inputPanel.IsEnabled = false;
                        this.limitsPanel.IsEnabled = false;
                        this.DetailPanel.IsEnabled = false;
                    }
                    else
                    {
                        bool bit_VFVstup4 = counter.Bit_VFVstup;
                        if (bit_VFVstup4)
                        {
                            this.inputModeCombo.SelectedIndex = 1;
                        }
                        else
                        {
                            this.inputModeCombo.SelectedIndex = 0;
                        }
                    }
                }
                else
                {
                    ((ComboBoxItem)this.inputModeCombo.Items[0]).IsEnabled = true;
                    this.inputModeCombo.SelectedIndex = 0;
                }
            }

            // For Pulztel, items 0 and 1 are enabled and Bit_VFVstup chooses between them. The
            // panels stay enabled.
            bool flag12 = typ == Enums.TYP.Pulztel;
            if (flag12)
            {
                ((ComboBoxItem)this.inputModeCombo.Items[0]).IsEnabled = true;
                ((ComboBoxItem)this.inputModeCombo.Items[1]).IsEnabled = true;
                bool bit_VFVstup5 = counter.Bit_VFVstup;
                if (bit_VFVstup5)
                {
                    this.inputModeCombo.SelectedIndex = 1;
                }
                else
                {
                    this.inputModeCombo.SelectedIndex = 0;
                }
            }

            // An SNEC encoder together with Bit_VFVstup clears the selection to -1, whatever the
            // branches above chose.
            bool flag13 = counter.TypEncoderu == Enums.TYPENKODERU.SNEC && ((VELICINADATA)counter).Bit_VFVstup;
            if (flag13)
            {
                this.inputModeCombo.SelectedIndex = -1;
            }

            // This must come after the selection is final, because the method shows the manual or
            // adjust controls based on SelectedIndex.
            this.UpdatePanelVisibility(counter);
            // For the three pulse types, item 0 is enabled and labelled sNeaktivni. The exception
            // is a Pulzni_dvojity HraniPrvek on an input other than 0 or 1, where item 0 is
            // disabled and labelled sNF. All other types get the sNF label, and item 0 keeps the
            // enabled state set above.
            bool flag14 = typ == Enums.TYP.Pulzni_dvojity || typ == Enums.TYP.Modulation || typ == Enums.TYP.Pulzni;
            if (flag14)
            {
                ((ComboBoxItem)this.inputModeCombo.Items[0]).IsEnabled = true;
                ((ComboBoxItem)this.inputModeCombo.Items[0]).Content = CommonCore.Properties.Resources.sNeaktivni;
                bool flag15 = typ == Enums.TYP.Pulzni_dvojity;
                if (flag15)
                {
                    bool flag16 = ((OBJEKTDATA)counter).Typ == Enums.TYP.HraniPrvek && ((VELICINADATA)counter).Vstup != 0 && ((VELICINADATA)counter).Vstup != 1;
                    if (flag16)
                    {
                        ((ComboBoxItem)this.inputModeCombo.Items[0]).IsEnabled = false;
                        ((ComboBoxItem)this.inputModeCombo.Items[0]).Content = CommonCore.Properties.Resources.sNF;
                    }
                }
            }
            else
            {
                ((ComboBoxItem)this.inputModeCombo.Items[0]).Content = CommonCore.Properties.Resources.sNF;
            }

            // The hint panel is shown only when Bit_VFVstup is set and the tree's OEM version
            // matches one specific value; otherwise it is hidden.
            bool flag17 = ((VELICINADATA)counter).Bit_VFVstup && this.ParamTree.ConstParam.oem == Enums.OEM_Version.Seldemex;
            if (flag17)
            {
                this.oemHintPanel.Visibility = Visibility.Visible;
            }
            else
            {
                this.oemHintPanel.Visibility = Visibility.Hidden;
            }

            this.inputModeCombo.SelectionChanged += this.OnNormSelectionChanged;
        }

        /// <summary>
        /// All six controls are hidden first, so each call starts from a known state. Only the
        /// matching data type turns controls back on.
        /// </summary>
        internal void UpdatePanelVisibility(OBJEKTDATA data)
        {
            this.adjustLabel.Visibility = Visibility.Hidden;
            this.adjustControl.Visibility = Visibility.Hidden;
            this.manualLabel.Visibility = Visibility.Hidden;
            this.manualControl.Visibility = Visibility.Hidden;
            this.counterStateLabel.Visibility = Visibility.Hidden;
            this.counterStateControl.Visibility = Visibility.Hidden;
            bool flag = data is CITACDATA;
            if (flag)
            {
                this.counterStateLabel.Visibility = Visibility.Visible;
                this.counterStateControl.Visibility = Visibility.Visible;
                // If UmiUpravyUS_JednoTlacitko is set, the adjust controls are shown whatever mode
                // is selected. Otherwise index 0 shows the manual controls, and any other index,
                // including -1, shows the adjust controls.
                bool umiUpravyUS_JednoTlacitko = this.ParamTree.ConstParam.UmiUpravyUS_JednoTlacitko;
                if (umiUpravyUS_JednoTlacitko)
                {
                    this.adjustLabel.Visibility = Visibility.Visible;
                    this.adjustControl.Visibility = Visibility.Visible;
                }
                else
                {
                    bool flag2 = this.inputModeCombo.SelectedIndex == 0;
                    if (flag2)
                    {
                        this.manualLabel.Visibility = Visibility.Visible;
                        this.manualControl.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        this.adjustLabel.Visibility = Visibility.Visible;
                        this.adjustControl.Visibility = Visibility.Visible;
                    }
                }
            }

            // Output data gets the output panel plus the adjust and state controls, but only when
            // the system data's Umi_ELCOR3 flag is set.
            bool flag3 = data is IMPVYSTUPDATA && ((OBJEKTDATA)this.ParamTree.SystemData).Umi_ELCOR3;
            if (flag3)
            {
                this.outputPanel.Visibility = Visibility.Visible;
                this.adjustLabel.Visibility = Visibility.Visible;
                this.adjustControl.Visibility = Visibility.Visible;
                this.counterStateLabel.Visibility = Visibility.Visible;
                this.counterStateControl.Visibility = Visibility.Visible;
            }
        }

        internal void ValidateRequiredField()
        {
            // The field counts as unfilled when it is empty or equals the fixed string from
            // StringTable. Either case gives a red background and a tooltip built by host. Any
            // other text restores a white background and removes the tooltip.
            bool flag = this.pathTextBox.Text == string.Empty || this.pathTextBox.Text == StringTable.Get(-434671531);
            if (flag)
            {
                this.pathTextBox.Background = Brushes.IndianRed;
                this.pathTextBox.ToolTip = this.host.CreateWarningPanel(CommonCore.Properties.Resources.sNeniVyplnene);
            }
            else
            {
                this.pathTextBox.Background = Brushes.White;
                this.pathTextBox.ToolTip = null;
            }
        }
    }
}
