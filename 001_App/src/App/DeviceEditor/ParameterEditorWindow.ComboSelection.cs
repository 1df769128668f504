/*
 * Handles combo-box selection changes in the parameter editor by writing the chosen value into the
 * edited object, or into the SYSTEMDATA held in the device tree's root node Tag. The handler does
 * work only while the sending combo's drop-down is open. It then sets isDirty2 and runs every
 * branch whose sender test matches; the branches are separate if blocks, not an else-if chain.
 * Most branches read the selected ComboBoxItem's Tag (a code, a number or a linked object) or its
 * index, store it, and call a refresh helper. A few keep two combos in step, add or remove linked
 * tree nodes, or renumber objects, and they detach the handler around their own programmatic
 * selection changes.
 */
namespace App.DeviceEditor {
    
    public sealed partial class ParameterEditorWindow : System.Windows.Window {
        /// <summary>
        /// Shared SelectionChanged handler. It finds the source by comparing the sender reference
        /// with each named combo field, so a combo that matches no branch only marks the window
        /// dirty. The casts on EditedObject assume it has the type that belongs to the visible
        /// combo. Only the branches that call JeTridaZdedena check that type before casting.
        /// </summary>
        private void OnSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs args) {
            // Only changes made while the sender's drop-down list is open get past this test. A
            // selection set from code while the list is closed falls through without touching any
            // data, and that is what lets the refresh helpers repopulate combos without writing
            // back.
            if (((System.Windows.Controls.ComboBox)(sender)).IsDropDownOpen) {
                // Set before any branch runs, so the window counts as modified even when the
                // sender matches no branch, or a branch's null guard skips the write.
                this.isDirty2 = true;
                // ComboBox249 and ReciprocalDigitCombo are kept reciprocal. Picking a value in one
                // selects the item in the other whose numeric content equals one divided by it.
                // For example, choosing 4 here selects an item showing 0.25 in
                // ReciprocalDigitCombo.
                if ((sender == this.ComboBox249)) {
                    if (((this.ComboBox249.SelectedItem != null) 
                                && (this.ReciprocalDigitCombo.SelectedItem != null))) {
                        for (int i = 0; (i < this.ReciprocalDigitCombo.Items.Count); i = (i + 1)) {
                            if ((System.Convert.ToDouble(((System.Windows.Controls.ComboBoxItem)(this.ReciprocalDigitCombo.Items[i])).Content) 
                                        == (1 
                                        / System.Convert.ToDouble(((System.Windows.Controls.ComboBoxItem)(this.ComboBox249.SelectedItem)).Content)))) {
                                // The handler is detached while the matched index is set and
                                // reattached right after. This programmatic selection therefore
                                // does not call OnSelectionChanged again for ReciprocalDigitCombo.
                                // SelectedIndex and SelectedItem are both assigned the same item.
                                this.ReciprocalDigitCombo.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
                                this.ReciprocalDigitCombo.SelectedIndex = i;
                                this.ReciprocalDigitCombo.SelectedItem = this.ReciprocalDigitCombo.Items[i];
                                this.ReciprocalDigitCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
                                // The first match ends the scan; later items are not examined even
                                // if they would also match.
                                break;
                            }
                            else {
                                // Each non-matching item visited before a match clears the
                                // selection to -1. A later match overwrites that. If no item
                                // matches at all, the reciprocal combo ends with no selection.
                                this.ReciprocalDigitCombo.SelectedIndex = -1;
                            }
                        }
                    }
                    // The base digit always comes from ComboBox249's own content. The field write
                    // and ApplyBaseDigit run after the sync above, and only when ComboBox249 has
                    // an item selected.
                    if ((this.ComboBox249.SelectedItem != null)) {
                        ((Telves.Comms.Core.DataFabric.PARAM.CITACDIGITYDATA)(this.EditedObject)).DigitZakladni = System.Convert.ToDouble(((System.Windows.Controls.ComboBoxItem)(this.ComboBox249.SelectedItem)).Content);
                        this.ApplyBaseDigit(System.Convert.ToDouble(((System.Windows.Controls.ComboBoxItem)(this.ComboBox249.SelectedItem)).Content));
                    }
                }
                // Mirror of the branch above. A value chosen in ReciprocalDigitCombo selects the
                // ComboBox249 item equal to its reciprocal; for example, choosing 0.5 selects an
                // item showing 2. The same detach, clear-on-mismatch and first-match rules apply.
                if ((sender == this.ReciprocalDigitCombo)) {
                    if (((this.ComboBox249.SelectedItem != null) 
                                && (this.ReciprocalDigitCombo.SelectedItem != null))) {
                        for (int i = 0; (i < this.ComboBox249.Items.Count); i = (i + 1)) {
                            if ((System.Convert.ToDouble(((System.Windows.Controls.ComboBoxItem)(this.ComboBox249.Items[i])).Content) 
                                        == (1 
                                        / System.Convert.ToDouble(((System.Windows.Controls.ComboBoxItem)(this.ReciprocalDigitCombo.SelectedItem)).Content)))) {
                                // The detach keeps the programmatic selection of ComboBox249 from
                                // running its own branch, which would otherwise scan back into
                                // ReciprocalDigitCombo.
                                this.ComboBox249.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
                                this.ComboBox249.SelectedIndex = i;
                                this.ComboBox249.SelectedItem = this.ComboBox249.Items[i];
                                this.ComboBox249.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
                                break;
                            }
                            else {
                                this.ComboBox249.SelectedIndex = -1;
                            }
                        }
                    }
                    // DigitZakladni is still taken from ComboBox249, which now holds the item
                    // found by the scan. If nothing matched, ComboBox249 was cleared to index -1,
                    // its SelectedItem is null, and neither the field nor ApplyBaseDigit changes.
                    if (((System.Windows.Controls.ComboBoxItem)(this.ComboBox249.SelectedItem) != null)) {
                        ((Telves.Comms.Core.DataFabric.PARAM.CITACDIGITYDATA)(this.EditedObject)).DigitZakladni = System.Convert.ToDouble(((System.Windows.Controls.ComboBoxItem)(this.ComboBox249.SelectedItem)).Content);
                        this.ApplyBaseDigit(System.Convert.ToDouble(((System.Windows.Controls.ComboBoxItem)(this.ComboBox249.SelectedItem)).Content));
                    }
                }
                // ComboBox257 hands all its work to ApplyComboSelection, passing the combo itself.
                if ((sender == this.ComboBox257)) {
                    this.ApplyComboSelection(this.ComboBox257);
                }
                // Each item's Tag holds a boxed int. It is unboxed with (int), which requires
                // exactly a boxed int, and then narrowed to sbyte for PocetCelychMist. After that,
                // VypoctiCitacDigit is called on the updated CITACDATA, PrepisDoOdvozeneVeliciny
                // is called for the object's own tree node, and RefreshDerivedValues updates the
                // display. Writing the field first means all three calls see the new value.
                if (((sender == this.ComboBox261) 
                            && (this.ComboBox261.SelectedItem != null))) {
                    ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)(this.EditedObject)).PocetCelychMist = ((sbyte)((int)(((System.Windows.Controls.ComboBoxItem)(this.ComboBox261.SelectedItem)).Tag)));
                    Telves.Comms.Core.DataFabric.PARAM.VypoctiCitacDigit(((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)(this.EditedObject)));
                    Telves.Comms.Core.DataFabric.PARAM.PrepisDoOdvozeneVeliciny(this.DeviceTree, ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)(this.EditedObject)).OwnerTreeNodeStructure, true);
                    this.RefreshDerivedValues();
                }
                // ComboBox401 and ComboBox404 share ApplyConversionSelection, which receives
                // whichever combo raised the event.
                if ((sender == this.ComboBox401)) {
                    this.ApplyConversionSelection(this.ComboBox401);
                }
                if ((sender == this.ComboBox404)) {
                    this.ApplyConversionSelection(this.ComboBox404);
                }
                // Only bit 0 of ZpusobVypoctu is driven here. Index 1 sets it, so 6 becomes 7.
                // Index 0 clears it with mask 254, so 7 becomes 6. The other bits are kept, and
                // any other index leaves the byte unchanged.
                if ((sender == this.ComboBox407)) {
                    if ((this.ComboBox407.SelectedItem != null)) {
                        if ((this.ComboBox407.SelectedIndex == 1)) {
                            ((Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA)(this.EditedObject)).ZpusobVypoctu = ((byte)((((Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA)(this.EditedObject)).ZpusobVypoctu | 1)));
                        }
                        if ((this.ComboBox407.SelectedIndex == 0)) {
                            ((Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA)(this.EditedObject)).ZpusobVypoctu = ((byte)((((Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA)(this.EditedObject)).ZpusobVypoctu & 254)));
                        }
                    }
                }
                // RefreshFromSettings runs only while the norm combo holds a selection; a change
                // to index -1 is skipped.
                if (((sender == this.CalculationNormCombo) 
                            && (this.CalculationNormCombo.SelectedIndex != -1))) {
                    this.RefreshFromSettings();
                }
                // ComboBox410 and ComboBox438 both write the same PocetCelychMistObjemPrep field
                // of the root SYSTEMDATA, so the one changed last decides the stored value.
                // RefreshDerivedValues runs for either sender, even when its SelectedItem is null
                // and nothing was written.
                if (((sender == this.ComboBox410) 
                            || (sender == this.ComboBox438))) {
                    if (((sender == this.ComboBox410) 
                                && (this.ComboBox410.SelectedItem != null))) {
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(((object)(this.DeviceTree.Nodes[0].Tag)))).PocetCelychMistObjemPrep = ((sbyte)((int)(((System.Windows.Controls.ComboBoxItem)(this.ComboBox410.SelectedItem)).Tag)));
                    }
                    if (((sender == this.ComboBox438) 
                                && (this.ComboBox438.SelectedItem != null))) {
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(((object)(this.DeviceTree.Nodes[0].Tag)))).PocetCelychMistObjemPrep = ((sbyte)((int)(((System.Windows.Controls.ComboBoxItem)(this.ComboBox438.SelectedItem)).Tag)));
                    }
                    this.RefreshDerivedValues();
                }
                // displayContext.PortIndex chooses the port-specific field. 1 writes
                // Rychlost_IRHlavice, 2 to 4 write Rychlost_0 to Rychlost_2, and any other index
                // writes nothing. The item Tag is unboxed as int and narrowed to byte.
                if ((sender == this.ComboBox531)) {
                    if ((this.displayContext.PortIndex == 1)) {
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(((object)(this.DeviceTree.Nodes[0].Tag)))).Rychlost_IRHlavice = ((byte)((int)(((System.Windows.Controls.ComboBoxItem)(this.ComboBox531.SelectedItem)).Tag)));
                    }
                    if ((this.displayContext.PortIndex == 2)) {
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(((object)(this.DeviceTree.Nodes[0].Tag)))).Rychlost_0 = ((byte)((int)(((System.Windows.Controls.ComboBoxItem)(this.ComboBox531.SelectedItem)).Tag)));
                    }
                    if ((this.displayContext.PortIndex == 3)) {
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(((object)(this.DeviceTree.Nodes[0].Tag)))).Rychlost_1 = ((byte)((int)(((System.Windows.Controls.ComboBoxItem)(this.ComboBox531.SelectedItem)).Tag)));
                    }
                    if ((this.displayContext.PortIndex == 4)) {
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(((object)(this.DeviceTree.Nodes[0].Tag)))).Rychlost_2 = ((byte)((int)(((System.Windows.Controls.ComboBoxItem)(this.ComboBox531.SelectedItem)).Tag)));
                    }
                }
                // Same PortIndex dispatch as the speed combo above. It stores the item's Tag as a
                // PROTOCOLS value in Protokol_IRHlavice or in Protokol_0 to Protokol_2, narrowing
                // the int to byte before the enum cast.
                if ((sender == this.ComboBox533)) {
                    if ((this.displayContext.PortIndex == 1)) {
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(((object)(this.DeviceTree.Nodes[0].Tag)))).Protokol_IRHlavice = (Telves.Comms.Core.Enums.PROTOCOLS)((byte)((int)(((System.Windows.Controls.ComboBoxItem)(this.ComboBox533.SelectedItem)).Tag)));
                    }
                    if ((this.displayContext.PortIndex == 2)) {
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(((object)(this.DeviceTree.Nodes[0].Tag)))).Protokol_0 = (Telves.Comms.Core.Enums.PROTOCOLS)((byte)((int)(((System.Windows.Controls.ComboBoxItem)(this.ComboBox533.SelectedItem)).Tag)));
                    }
                    if ((this.displayContext.PortIndex == 3)) {
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(((object)(this.DeviceTree.Nodes[0].Tag)))).Protokol_1 = (Telves.Comms.Core.Enums.PROTOCOLS)((byte)((int)(((System.Windows.Controls.ComboBoxItem)(this.ComboBox533.SelectedItem)).Tag)));
                    }
                    if ((this.displayContext.PortIndex == 4)) {
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(((object)(this.DeviceTree.Nodes[0].Tag)))).Protokol_2 = (Telves.Comms.Core.Enums.PROTOCOLS)((byte)((int)(((System.Windows.Controls.ComboBoxItem)(this.ComboBox533.SelectedItem)).Tag)));
                    }
                }
                // ApplyControlMode is called only when ComboBox537 has a selected item.
                if (((sender == this.ComboBox537) 
                            && (this.ComboBox537.SelectedItem != null))) {
                    this.ApplyControlMode();
                }
                // TypModemu stores the raw SelectedIndex, so the item order in ComboBox545 defines
                // the stored codes. TextBox555 is emptied first and only indices 2 and 5 refill it
                // with a looked-up text. The modem fields are enabled for indices 2 and 4 and
                // disabled for 0, 1, 3 and 5. Any other index leaves the enabled state as it was.
                if ((sender == this.ComboBox545)) {
                    ((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)(this.EditedObject)).TypModemu = ((byte)(this.ComboBox545.SelectedIndex));
                    this.TextBox555.Text = string.Empty;
                    switch (this.ComboBox545.SelectedIndex) {
                        case 0:
                            this.SetModemFieldsEnabled(false);
                            break;
                        case 1:
                            this.SetModemFieldsEnabled(false);
                            break;
                        case 2:
                            this.SetModemFieldsEnabled(true);
                            this.TextBox555.Text = StringLookup.Lookup(-1721625471);
                            break;
                        case 3:
                            this.SetModemFieldsEnabled(false);
                            break;
                        case 4:
                            this.SetModemFieldsEnabled(true);
                            break;
                        case 5:
                            this.SetModemFieldsEnabled(false);
                            this.TextBox555.Text = StringLookup.Lookup(-1721625471);
                            break;
                    }
                    // RefreshModemInfo runs after the switch for every index, including those the
                    // switch does not list.
                    this.RefreshModemInfo();
                }
                // ModAutentizace takes the combo's index directly, with no refresh afterwards.
                if ((sender == this.AuthModeCombo)) {
                    ((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)(this.EditedObject)).ModAutentizace = ((byte)(this.AuthModeCombo.SelectedIndex));
                }
                // PeriodaPosilaniRegistrDiagn is likewise the raw index, followed by
                // RefreshModemInfo.
                if ((sender == this.ComboBox580)) {
                    ((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)(this.EditedObject)).PeriodaPosilaniRegistrDiagn = ((byte)(this.ComboBox580.SelectedIndex));
                    this.RefreshModemInfo();
                }
                // Two separate JeTridaZdedena checks decide which class's Desetiny field receives
                // the index. If the edited object passes both, both casts run and the same value
                // is written twice. Convert.ToByte checks its range, so an index of -1 raises
                // OverflowException instead of being stored. Only the second case refreshes
                // derived values.
                if ((sender == this.ChannelCombo)) {
                    if (Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(this.EditedObject.GetType(), StringLookup.Lookup(-1721625456))) {
                        ((Telves.Comms.Core.DataFabric.PARAM.VELICINADESETINYDATA)(this.EditedObject)).Desetiny = System.Convert.ToByte(this.ChannelCombo.SelectedIndex);
                    }
                    if (Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(this.EditedObject.GetType(), StringLookup.Lookup(-1721613051))) {
                        ((Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA)(this.EditedObject)).Desetiny = System.Convert.ToByte(this.ChannelCombo.SelectedIndex);
                        this.RefreshDerivedValues();
                    }
                }
                // The previous selection is read from args.RemovedItems, and only when that is an
                // object array with at least one element. The first removed item's Tag is unboxed
                // as byte into previousUnitType, so these Tags must be boxed bytes, not ints.
                if ((sender == this.ComboBox355)) {
                    if ((args.RemovedItems is object[])) {
                        if (CollectionHelper.HasAny(((object[])(args.RemovedItems)))) {
                            this.previousUnitType = ((byte)(((System.Windows.Controls.ComboBoxItem)(args.RemovedItems[0])).Tag));
                            // Nothing is written when the replaced item had unit type 0 or the
                            // combo is empty, so a change away from a type-0 item leaves
                            // TypJednotky and Jednotky as they were. Otherwise the new type is
                            // stored, and Jednotky is filled from the selected item's text for the
                            // presenter's current language index. ShowAnalogData is then called
                            // with the updated object.
                            if (((this.previousUnitType != 0) 
                                        && (this.ComboBox355.Items.Count != 0))) {
                                ((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)(this.EditedObject)).TypJednotky = System.Convert.ToByte(((System.Windows.Controls.ComboBoxItem)(this.ComboBox355.SelectedItem)).Tag);
                                Telves.Comms.Core.DataFabric.PARAM.ArrayStringJazykFromTo.getArray(((Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA)(this.EditedObject)).Jednotky, ((System.Windows.Controls.ComboBoxItem)(this.ComboBox355.SelectedItem)).Content.ToString(), ((int)(this.presenter.LanguageIndex)));
                                this.ShowAnalogData(((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)(this.EditedObject)));
                            }
                        }
                    }
                }
                // For ComboBox611 the edited object must pass a JeTridaZdedena check before its
                // unit type and unit text are written. No refresh call follows.
                if ((sender == this.ComboBox611)) {
                    if ((this.ComboBox611.SelectedItem != null)) {
                        if (Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(this.EditedObject.GetType(), StringLookup.Lookup(-1721625413))) {
                            ((Telves.Comms.Core.DataFabric.PARAM.ENERGIEDATA)(this.EditedObject)).TypJednotky = System.Convert.ToByte(((System.Windows.Controls.ComboBoxItem)(this.ComboBox611.SelectedItem)).Tag);
                            Telves.Comms.Core.DataFabric.PARAM.ArrayStringJazykFromTo.getArray(((Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA)(this.EditedObject)).Jednotky, ((System.Windows.Controls.ComboBoxItem)(this.ComboBox611.SelectedItem)).Content.ToString(), ((int)(this.presenter.LanguageIndex)));
                        }
                    }
                }
                // The default-unit combos for SYSTEMDATA store the UNIT code from the item's Tag,
                // together with the item's text for the current language, and then call
                // RefreshUnitLabels. Convert.ToByte accepts any numeric boxed Tag from 0 to 255.
                // ComboBox469 and ComboBox475 follow the same pattern for their own pairs of
                // fields.
                if ((sender == this.ComboBox467)) {
                    if ((this.ComboBox467.SelectedItem != null)) {
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(((object)(this.DeviceTree.Nodes[0].Tag)))).TypTlakDefaultJednotka = (Telves.Comms.Core.Enums.UNIT)System.Convert.ToByte(((System.Windows.Controls.ComboBoxItem)(this.ComboBox467.SelectedItem)).Tag);
                        Telves.Comms.Core.DataFabric.PARAM.ArrayStringJazykFromTo.getArray(((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(((object)(this.DeviceTree.Nodes[0].Tag)))).TlakDefaultJednotka, ((System.Windows.Controls.ComboBoxItem)(this.ComboBox467.SelectedItem)).Content.ToString(), ((int)(this.presenter.LanguageIndex)));
                        this.RefreshUnitLabels();
                    }
                }
                if ((sender == this.ComboBox469)) {
                    if ((this.ComboBox469.SelectedItem != null)) {
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(((object)(this.DeviceTree.Nodes[0].Tag)))).TypTeplotaDefaultJednotka = (Telves.Comms.Core.Enums.UNIT)System.Convert.ToByte(((System.Windows.Controls.ComboBoxItem)(this.ComboBox469.SelectedItem)).Tag);
                        Telves.Comms.Core.DataFabric.PARAM.ArrayStringJazykFromTo.getArray(((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(((object)(this.DeviceTree.Nodes[0].Tag)))).TeplotaDefaultJednotka, ((System.Windows.Controls.ComboBoxItem)(this.ComboBox469.SelectedItem)).Content.ToString(), ((int)(this.presenter.LanguageIndex)));
                        this.RefreshUnitLabels();
                    }
                }
                // ComboBox471 and ComboBox473 both delegate to ApplyUnitSelections, which takes no
                // argument.
                if ((sender == this.ComboBox471)) {
                    this.ApplyUnitSelections();
                }
                if ((sender == this.ComboBox473)) {
                    this.ApplyUnitSelections();
                }
                if ((sender == this.ComboBox475)) {
                    if ((this.ComboBox475.SelectedItem != null)) {
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(((object)(this.DeviceTree.Nodes[0].Tag)))).TypVyskaDefaultJednotka = (Telves.Comms.Core.Enums.UNIT)System.Convert.ToByte(((System.Windows.Controls.ComboBoxItem)(this.ComboBox475.SelectedItem)).Tag);
                        Telves.Comms.Core.DataFabric.PARAM.ArrayStringJazykFromTo.getArray(((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(((object)(this.DeviceTree.Nodes[0].Tag)))).VyskaDefaultJednotka, ((System.Windows.Controls.ComboBoxItem)(this.ComboBox475.SelectedItem)).Content.ToString(), ((int)(this.presenter.LanguageIndex)));
                        this.RefreshUnitLabels();
                    }
                }
                // PlynarenskaHodina is taken from the item's Tag, unboxed as int and narrowed to
                // byte.
                if ((sender == this.ComboBox456)) {
                    ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(((object)(this.DeviceTree.Nodes[0].Tag)))).PlynarenskaHodina = ((byte)((int)(((System.Windows.Controls.ComboBoxItem)(this.ComboBox456.SelectedItem)).Tag)));
                }
                // PeriodMeasureChange receives the tree, its root node and the raw SelectedIndex.
                // Here the index itself is the value passed, unlike the archive period below,
                // which uses the item's Tag.
                if ((sender == this.ComboBox619)) {
                    Telves.Comms.Core.DataFabric.PARAM.PeriodMeasureChange(this.DeviceTree, this.DeviceTree.Nodes[0], this.ComboBox619.SelectedIndex);
                }
                // PeriodaArchivu is a ushort, so the Tag's int is narrowed to 16 bits.
                if ((sender == this.ComboBox620)) {
                    ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(((object)(this.DeviceTree.Nodes[0].Tag)))).PeriodaArchivu = ((ushort)((int)(((System.Windows.Controls.ComboBoxItem)(this.ComboBox620.SelectedItem)).Tag)));
                }
                // RefreshImpulseSettings runs first on every change. Counter settings are
                // refreshed only when the item has a Tag and the edited object passes either of
                // two JeTridaZdedena checks. ShowMeter is called only for the first of those
                // checks, with the object cast to CITACDATA. The details and the impulse panel
                // tooltip are rebuilt last, from GetImpulseDescription, whether or not a Tag was
                // present.
                if ((sender == this.ComboBox244)) {
                    this.RefreshImpulseSettings();
                    if (((((System.Windows.Controls.ComboBoxItem)(this.ComboBox244.SelectedItem)).Tag != null) 
                                && (Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(this.EditedObject.GetType(), StringLookup.Lookup(-1721625403)) 
                                || Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(this.EditedObject.GetType(), StringLookup.Lookup(-1721625387))))) {
                        this.RefreshCounterSettings();
                        if (Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(this.EditedObject.GetType(), StringLookup.Lookup(-1721625403))) {
                            this.ShowMeter(((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)(this.EditedObject)));
                        }
                    }
                    this.UpdateSelectedItemDetails();
                    this.ImpulsePanel.ToolTip = this.presenter.BuildToolTip(this.GetImpulseDescription());
                }
                // Each of ComboBox511 and ComboBox513 is handled only after it has loaded. The
                // outer test matches either sender; the inner tests then pick which one acts.
                if (((this.ComboBox511.IsLoaded 
                            && (sender == this.ComboBox511)) 
                            || (this.ComboBox513.IsLoaded 
                            && (sender == this.ComboBox513)))) {
                    // For ComboBox511, UpdateDependencies runs before ApplySetpointSource is given
                    // the edited object and the combo, and the detail view is updated after both.
                    if (((sender == this.ComboBox511) 
                                && (this.ComboBox511.SelectedItem != null))) {
                        this.UpdateDependencies();
                        this.ApplySetpointSource(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(this.EditedObject)), this.ComboBox511);
                        this.UpdateSelectedItemDetails();
                    }
                    // The second setpoint address packs the chosen object's number and type into
                    // one uint: Cislo times 256 plus the numeric Typ. For example, Cislo 3 with a
                    // Typ value of 17 gives 3 * 256 + 17 = 785. The same Tag object is cast both
                    // to OBJEKTCISLODATA for Cislo and to OBJEKTDATA for Typ, so it has to be
                    // usable as both.
                    if (((sender == this.ComboBox513) 
                                && (this.ComboBox513.SelectedItem != null))) {
                        ((Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)(this.EditedObject)).AdresaDatVeliciny2 = ((((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(((System.Windows.Controls.ComboBoxItem)(this.ComboBox513.SelectedItem)).Tag)).Cislo * 256u) 
                                    + ((uint)((int)(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(((System.Windows.Controls.ComboBoxItem)(this.ComboBox513.SelectedItem)).Tag)).Typ))));
                        this.UpdateSelectedItemDetails();
                    }
                }
                // UpdateDependencies runs before the bit change. Index 0 clears bit 6 of
                // BitControl with mask 191, so 197 becomes 133. Index 1 sets it with 64. All other
                // bits are kept.
                if ((sender == this.ComboBox515)) {
                    this.UpdateDependencies();
                    if ((this.ComboBox515.SelectedIndex == 0)) {
                        ((Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)(this.EditedObject)).BitControl = ((byte)((((Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)(this.EditedObject)).BitControl & 191)));
                    }
                    if ((this.ComboBox515.SelectedIndex == 1)) {
                        ((Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)(this.EditedObject)).BitControl = ((byte)((((Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)(this.EditedObject)).BitControl | 64)));
                    }
                }
                // BooleanCombo drives the same bit 6 of BitControl, on whichever of the two
                // classes the edited object passes the JeTridaZdedena check for. An object passing
                // neither check is left unchanged, and a null edited object skips both.
                if ((sender == this.BooleanCombo)) {
                    if (((this.EditedObject != null) 
                                && Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(this.EditedObject)).GetType(), StringLookup.Lookup(-1721625370)))) {
                        if ((this.BooleanCombo.SelectedIndex == 0)) {
                            ((Telves.Comms.Core.DataFabric.PARAM.IMPVYSTUPDATA)(this.EditedObject)).BitControl = ((byte)((((Telves.Comms.Core.DataFabric.PARAM.IMPVYSTUPDATA)(this.EditedObject)).BitControl & 191)));
                        }
                        if ((this.BooleanCombo.SelectedIndex == 1)) {
                            ((Telves.Comms.Core.DataFabric.PARAM.IMPVYSTUPDATA)(this.EditedObject)).BitControl = ((byte)((((Telves.Comms.Core.DataFabric.PARAM.IMPVYSTUPDATA)(this.EditedObject)).BitControl | 64)));
                        }
                    }
                    if (((this.EditedObject != null) 
                                && Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(this.EditedObject)).GetType(), StringLookup.Lookup(-1721610466)))) {
                        if ((this.BooleanCombo.SelectedIndex == 0)) {
                            ((Telves.Comms.Core.DataFabric.PARAM.VELICINABINDATA)(this.EditedObject)).BitControl = ((byte)((((Telves.Comms.Core.DataFabric.PARAM.VELICINABINDATA)(this.EditedObject)).BitControl & 191)));
                        }
                        if ((this.BooleanCombo.SelectedIndex == 1)) {
                            ((Telves.Comms.Core.DataFabric.PARAM.VELICINABINDATA)(this.EditedObject)).BitControl = ((byte)((((Telves.Comms.Core.DataFabric.PARAM.VELICINABINDATA)(this.EditedObject)).BitControl | 64)));
                        }
                    }
                }
                // ComboBox522 has two separate blocks, and one change can run both. The first
                // applies when LogToggle is checked, or when the access level is Trid and the
                // edited object's Typ is LOGIKA. It manages the ROVNICEDATA that
                // FindLinkedEquation finds for the object chosen in the combo. The second block
                // manages the one found for the edited object itself.
                if ((sender == this.ComboBox522)) {
                    if ((((this.LogToggle.IsChecked.GetValueOrDefault() == true) 
                                    && this.LogToggle.IsChecked.HasValue) 
                                || ((this.presenter.CurrentAccessLevel == AccessLevel.Trid) 
                                && (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(this.EditedObject)).Typ == Telves.Comms.Core.Enums.TYP.LOGIKA)))) {
                        // Index 0 removes the ROVNICEDATA linked to the object selected before,
                        // found through the Tag of the first removed item. When nothing was
                        // removed there is no previous object, and nothing is deleted.
                        if ((this.ComboBox522.SelectedIndex == 0)) {
                            if ((args.RemovedItems.Count > 0)) {
                                Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA linkedEquation = this.FindLinkedEquation(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(((System.Windows.Controls.ComboBoxItem)(args.RemovedItems[0])).Tag)));
                                this.RemoveNode(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(linkedEquation)).OwnerTreeNodeStructure, false);
                            }
                        }
                        else {
                            // For any other index, work is done only if the chosen object has no
                            // linked ROVNICEDATA yet. Otherwise this block only calls
                            // UpdateDependencies.
                            if (((this.ComboBox522.SelectedItem != null) 
                                        && (((Telves.Comms.Core.DataFabric.EntityFabric)(this.FindLinkedEquation(((System.Windows.Controls.ComboBoxItem)(this.ComboBox522.SelectedItem)).Tag))) == ((Telves.Comms.Core.DataFabric.EntityFabric)(null))))) {
                                // When the chosen object's Tag type passes this JeTridaZdedena
                                // check, a new node is created. First the tree's selection is
                                // moved to the chosen object's own node. Then AddNode is called
                                // with the tree, the type returned by MapTabIndexToType(5), and
                                // the number JeVolnyVstup returns for that node and type.
                                if (Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(((System.Windows.Controls.ComboBoxItem)(this.ComboBox522.SelectedItem)).Tag.GetType(), StringLookup.Lookup(-1721624449))) {
                                    Telves.Comms.Core.Enums.TYP nodeType = this.MapTabIndexToType(5);
                                    this.DeviceTree.SelectedNode = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(((System.Windows.Controls.ComboBoxItem)(this.ComboBox522.SelectedItem)).Tag)).OwnerTreeNodeStructure;
                                    // After AddNode returns, the combo item is rewired to the new
                                    // node. Its Tag becomes the new node's object, and its Content
                                    // becomes that object's label and name joined by a looked-up
                                    // separator.
                                    Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure newNode = this.AddNode(this.DeviceTree, nodeType, ((byte)(Telves.Comms.Core.DataFabric.PARAM.JeVolnyVstup(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(((System.Windows.Controls.ComboBoxItem)(this.ComboBox522.SelectedItem)).Tag)).OwnerTreeNodeStructure, nodeType, -1, this.DeviceTree.VlastnostiParametru))));
                                    ((System.Windows.Controls.ComboBoxItem)(this.ComboBox522.SelectedItem)).Tag = newNode.Tag;
                                    ((System.Windows.Controls.ComboBoxItem)(this.ComboBox522.SelectedItem)).Content = (Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(newNode.Tag, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.KELAPSIIROKY, newNode.Tag.OwnerTreeNodeStructure, false) 
                                                + (StringLookup.Lookup(-1721610267) 
                                                + Telves.Comms.Core.DataFabric.PARAM.DejNazev(newNode.Tag)));
                                }
                                // ApplyValueChange receives the newly added node's object when one
                                // was created, and the originally chosen object otherwise.
                                this.ApplyValueChange(((System.Windows.Controls.ComboBoxItem)(this.ComboBox522.SelectedItem)).Tag, ChangeKind.Device);
                            }
                        }
                        // UpdateDependencies runs at the end of the first block for every index,
                        // including after a removal.
                        this.UpdateDependencies();
                    }
                    // The second block applies when ExpertModeToggle is checked, or when the
                    // edited object's Typ is DIGITALNIVSTUP or DIGITALNIVYSTUP.
                    if ((((this.ExpertModeToggle.IsChecked.GetValueOrDefault() == true) 
                                    && this.ExpertModeToggle.IsChecked.HasValue) 
                                || ((((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(this.EditedObject)).Typ == Telves.Comms.Core.Enums.TYP.DIGITALNIVSTUP) 
                                || (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(this.EditedObject)).Typ == Telves.Comms.Core.Enums.TYP.DIGITALNIVYSTUP)))) {
                        // Index 0 hides both extra panels. If something was deselected, it removes
                        // the ROVNICEDATA linked to the edited object, when one exists.
                        if ((this.ComboBox522.SelectedIndex == 0)) {
                            this.StackPanel523.Visibility = System.Windows.Visibility.Collapsed;
                            this.StackPanel525.Visibility = System.Windows.Visibility.Collapsed;
                            if ((args.RemovedItems.Count > 0)) {
                                Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA linkedEquation = this.FindLinkedEquation(this.EditedObject);
                                if ((((Telves.Comms.Core.DataFabric.EntityFabric)(linkedEquation)) != ((Telves.Comms.Core.DataFabric.EntityFabric)(null)))) {
                                    this.RemoveNode(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(linkedEquation)).OwnerTreeNodeStructure, false);
                                }
                            }
                        }
                        else {
                            // Only a digital input shows the two extra panels, with both text
                            // boxes emptied. For a digital output the panels keep their visibility
                            // unless the conflict path below collapses them.
                            if ((((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(this.EditedObject)).Typ == Telves.Comms.Core.Enums.TYP.DIGITALNIVSTUP)) {
                                this.TextBox524.Text = string.Empty;
                                this.TextBox526.Text = string.Empty;
                                this.StackPanel523.Visibility = System.Windows.Visibility.Visible;
                                this.StackPanel525.Visibility = System.Windows.Visibility.Visible;
                            }
                            // When the chosen item's object has no ROVNICEDATA of its own, any
                            // ROVNICEDATA already linked to the edited object is removed first.
                            // ApplyValueChange then runs with the change kind matching the edited
                            // object's Typ. Any Typ other than digital input or output gets no
                            // ApplyValueChange call.
                            if (((this.ComboBox522.SelectedItem != null) 
                                        && (((Telves.Comms.Core.DataFabric.EntityFabric)(this.FindLinkedEquation(((System.Windows.Controls.ComboBoxItem)(this.ComboBox522.SelectedItem)).Tag))) == ((Telves.Comms.Core.DataFabric.EntityFabric)(null))))) {
                                Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA linkedEquation = this.FindLinkedEquation(this.EditedObject);
                                if ((((Telves.Comms.Core.DataFabric.EntityFabric)(linkedEquation)) != ((Telves.Comms.Core.DataFabric.EntityFabric)(null)))) {
                                    this.RemoveNode(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(linkedEquation)).OwnerTreeNodeStructure, false);
                                }
                                Telves.Comms.Core.Enums.TYP objectType = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(this.EditedObject)).Typ;
                                switch (objectType) {
                                    case Telves.Comms.Core.Enums.TYP.DIGITALNIVSTUP:
                                        this.ApplyValueChange(this.EditedObject, ChangeKind.DigitalInput);
                                        break;
                                    case Telves.Comms.Core.Enums.TYP.DIGITALNIVYSTUP:
                                        this.ApplyValueChange(this.EditedObject, ChangeKind.DigitalOutput);
                                        break;
                                }
                            }
                            else {
                                // The chosen item already has a linked ROVNICEDATA. The panels
                                // collapse, the presenter shows a message naming the item's text,
                                // and the selection is reset to -1.
                                this.StackPanel523.Visibility = System.Windows.Visibility.Collapsed;
                                this.StackPanel525.Visibility = System.Windows.Visibility.Collapsed;
                                string itemText = ((System.Windows.Controls.ComboBoxItem)(this.ComboBox522.SelectedItem)).Content.ToString();
                                this.presenter.ShowMessage(ResourceStrings.EquationAlreadyAssigned 
                                                + (StringLookup.Lookup(-1721610922) 
                                                + (itemText 
                                                + (StringLookup.Lookup(-1721610267) + ResourceStrings.GetAlreadyUsedSuffix()))));
                                // The handler is detached during the reset, so clearing the
                                // selection does not run either ComboBox522 block again.
                                this.ComboBox522.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
                                this.ComboBox522.SelectedIndex = -1;
                                this.ComboBox522.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
                            }
                        }
                    }
                }
                // The two condition combos store their raw index in SYSTEMDATA, so the item order
                // defines the stored value.
                if ((sender == this.ComboBox388)) {
                    ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(((object)(this.DeviceTree.Nodes[0].Tag)))).PodminkyProHutnotu = ((byte)(this.ComboBox388.SelectedIndex));
                }
                if ((sender == this.ComboBox397)) {
                    ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(((object)(this.DeviceTree.Nodes[0].Tag)))).PodminkyProSpalneTeplo = ((byte)(this.ComboBox397.SelectedIndex));
                }
                // Billing archive day, month and period, and the DST region, take the item's Tag
                // unboxed as int and narrowed to byte; the region is then cast to REGIONDST.
                if ((sender == this.ComboBox476)) {
                    ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(((object)(this.DeviceTree.Nodes[0].Tag)))).ArchivFakturaceDen = ((byte)((int)(((System.Windows.Controls.ComboBoxItem)(this.ComboBox476.SelectedItem)).Tag)));
                }
                if ((sender == this.ComboBox477)) {
                    ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(((object)(this.DeviceTree.Nodes[0].Tag)))).ArchivFakturaceMesic = ((byte)((int)(((System.Windows.Controls.ComboBoxItem)(this.ComboBox477.SelectedItem)).Tag)));
                }
                if ((sender == this.ArchivePeriodCombo)) {
                    ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(((object)(this.DeviceTree.Nodes[0].Tag)))).ArchivFakturacePerioda = ((byte)((int)(((System.Windows.Controls.ComboBoxItem)(this.ArchivePeriodCombo.SelectedItem)).Tag)));
                }
                if ((sender == this.ComboBox479)) {
                    ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(((object)(this.DeviceTree.Nodes[0].Tag)))).RegionDST = (Telves.Comms.Core.Enums.REGIONDST)((byte)((int)(((System.Windows.Controls.ComboBoxItem)(this.ComboBox479.SelectedItem)).Tag)));
                }
                // AddressSelector's own Tag carries a TYP value for the kind of object being
                // edited, and the switch uses it to pick which address field receives the chosen
                // source. Every case stores Typ plus Cislo times 256, the same packing as the
                // setpoint address. For example, Cislo 2 with a Typ value of 9 gives 521.
                if ((sender == this.AddressSelector)) {
                    if (((this.AddressSelector.Tag != null) 
                                && (this.AddressSelector.SelectedItem != null))) {
                        object selectorTag = this.AddressSelector.Tag;
                        // A Tag that is not a TYP, or a TYP with no case below, writes nothing.
                        // The selection refresh and the details update after the switch still run.
                        if ((selectorTag is Telves.Comms.Core.Enums.TYP)) {
                            Telves.Comms.Core.Enums.TYP selectorType = ((Telves.Comms.Core.Enums.TYP)(selectorTag));
                            switch (selectorType) {
                                case Telves.Comms.Core.Enums.TYP.ROVNICE:
                                    ((Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA)(this.EditedObject)).AdresaDatVeliciny = (((uint)((int)(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(((System.Windows.Controls.ComboBoxItem)(this.AddressSelector.SelectedItem)).Tag)).Typ))) 
                                                + (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(((System.Windows.Controls.ComboBoxItem)(this.AddressSelector.SelectedItem)).Tag)).Cislo * 256u));
                                    break;
                                case Telves.Comms.Core.Enums.TYP.CITACPREPOCTU:
                                    ((Telves.Comms.Core.DataFabric.PARAM.CITACPREPDATA)(this.EditedObject)).AdresaDatCitace = (((uint)((int)(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(((System.Windows.Controls.ComboBoxItem)(this.AddressSelector.SelectedItem)).Tag)).Typ))) 
                                                + (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(((System.Windows.Controls.ComboBoxItem)(this.AddressSelector.SelectedItem)).Tag)).Cislo * 256u));
                                    break;
                                case Telves.Comms.Core.Enums.TYP.KOMPENZACEROZDILU:
                                    ((Telves.Comms.Core.DataFabric.PARAM.KOMPRESDATA)(this.EditedObject)).AdresaDatPrepoctu = (((uint)((int)(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(((System.Windows.Controls.ComboBoxItem)(this.AddressSelector.SelectedItem)).Tag)).Typ))) 
                                                + (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(((System.Windows.Controls.ComboBoxItem)(this.AddressSelector.SelectedItem)).Tag)).Cislo * 256u));
                                    break;
                                case Telves.Comms.Core.Enums.TYP.CITACNAHRADNIHOTOPENIPREPOCTU:
                                    ((Telves.Comms.Core.DataFabric.PARAM.CITACNAHRDATA)(this.EditedObject)).AdresaDatCitace = (((uint)((int)(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(((System.Windows.Controls.ComboBoxItem)(this.AddressSelector.SelectedItem)).Tag)).Typ))) 
                                                + (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(((System.Windows.Controls.ComboBoxItem)(this.AddressSelector.SelectedItem)).Tag)).Cislo * 256u));
                                    break;
                                case Telves.Comms.Core.Enums.TYP.CITACKORSPRESNOSTI:
                                    ((Telves.Comms.Core.DataFabric.PARAM.CITACKORDATA)(this.EditedObject)).AdresaDatCitace = (((uint)((int)(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(((System.Windows.Controls.ComboBoxItem)(this.AddressSelector.SelectedItem)).Tag)).Typ))) 
                                                + (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(((System.Windows.Controls.ComboBoxItem)(this.AddressSelector.SelectedItem)).Tag)).Cislo * 256u));
                                    break;
                                case Telves.Comms.Core.Enums.TYP.CITACPREPOCTUNAHRADNI:
                                    ((Telves.Comms.Core.DataFabric.PARAM.CITACPREPNAHRDATA)(this.EditedObject)).AdresaDatCitace = (((uint)((int)(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(((System.Windows.Controls.ComboBoxItem)(this.AddressSelector.SelectedItem)).Tag)).Typ))) 
                                                + (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(((System.Windows.Controls.ComboBoxItem)(this.AddressSelector.SelectedItem)).Tag)).Cislo * 256u));
                                    break;
                                // Both energy types share ENERGIEDATA.AdresaDatCitace. In the same
                                // way, the two flow types, both statistics-analog types, both
                                // difference-counter types and both tariff types each share one
                                // field.
                                case Telves.Comms.Core.Enums.TYP.ENERGIE:
                                case Telves.Comms.Core.Enums.TYP.ENERGIEBEZDATALOG:
                                    ((Telves.Comms.Core.DataFabric.PARAM.ENERGIEDATA)(this.EditedObject)).AdresaDatCitace = (((uint)((int)(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(((System.Windows.Controls.ComboBoxItem)(this.AddressSelector.SelectedItem)).Tag)).Typ))) 
                                                + (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(((System.Windows.Controls.ComboBoxItem)(this.AddressSelector.SelectedItem)).Tag)).Cislo * 256u));
                                    break;
                                case Telves.Comms.Core.Enums.TYP.PRUTOKPREPOCTU:
                                case Telves.Comms.Core.Enums.TYP.PRUTOKPREPOCTUQP:
                                    ((Telves.Comms.Core.DataFabric.PARAM.PRUTOKPREPDATA)(this.EditedObject)).AdresaDatPrutoku_CitacePrep = (((uint)((int)(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(((System.Windows.Controls.ComboBoxItem)(this.AddressSelector.SelectedItem)).Tag)).Typ))) 
                                                + (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(((System.Windows.Controls.ComboBoxItem)(this.AddressSelector.SelectedItem)).Tag)).Cislo * 256u));
                                    break;
                                // For DIAGNOSTIKA, index 0 stores 0 in AdresaDatVelicinyBin1
                                // instead of packing the first item's Tag; any other index stores
                                // the packed address.
                                case Telves.Comms.Core.Enums.TYP.DIAGNOSTIKA:
                                    if ((this.AddressSelector.SelectedIndex == 0)) {
                                        ((Telves.Comms.Core.DataFabric.PARAM.DIAGNOSTIKADATA)(this.EditedObject)).AdresaDatVelicinyBin1 = 0;
                                    }
                                    else {
                                        ((Telves.Comms.Core.DataFabric.PARAM.DIAGNOSTIKADATA)(this.EditedObject)).AdresaDatVelicinyBin1 = (((uint)((int)(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(((System.Windows.Controls.ComboBoxItem)(this.AddressSelector.SelectedItem)).Tag)).Typ))) 
                                                    + (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(((System.Windows.Controls.ComboBoxItem)(this.AddressSelector.SelectedItem)).Tag)).Cislo * 256u));
                                    }
                                    break;
                                case Telves.Comms.Core.Enums.TYP.VSTUPANALOGCASOVAREGISTRACE:
                                case Telves.Comms.Core.Enums.TYP.VSTUPANALOGCASOVYSTAT:
                                    ((Telves.Comms.Core.DataFabric.PARAM.ANALOGTIMESTATDATA)(this.EditedObject)).AdresaDatVeliciny = (((uint)((int)(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(((System.Windows.Controls.ComboBoxItem)(this.AddressSelector.SelectedItem)).Tag)).Typ))) 
                                                + (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(((System.Windows.Controls.ComboBoxItem)(this.AddressSelector.SelectedItem)).Tag)).Cislo * 256u));
                                    break;
                                case Telves.Comms.Core.Enums.TYP.CITACCASOVEROZDILYSTAT:
                                case Telves.Comms.Core.Enums.TYP.CITACCASOVYCHROZDILU:
                                    ((Telves.Comms.Core.DataFabric.PARAM.CITACSTATDATA)(this.EditedObject)).AdresaDatVeliciny = (((uint)((int)(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(((System.Windows.Controls.ComboBoxItem)(this.AddressSelector.SelectedItem)).Tag)).Typ))) 
                                                + (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(((System.Windows.Controls.ComboBoxItem)(this.AddressSelector.SelectedItem)).Tag)).Cislo * 256u));
                                    break;
                                case Telves.Comms.Core.Enums.TYP.CITACROZDILU:
                                case Telves.Comms.Core.Enums.TYP.CITACROZDILUQP:
                                    ((Telves.Comms.Core.DataFabric.PARAM.CITACROZDILDATA)(this.EditedObject)).AdresaDatCitace = (((uint)((int)(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(((System.Windows.Controls.ComboBoxItem)(this.AddressSelector.SelectedItem)).Tag)).Typ))) 
                                                + (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(((System.Windows.Controls.ComboBoxItem)(this.AddressSelector.SelectedItem)).Tag)).Cislo * 256u));
                                    break;
                                case Telves.Comms.Core.Enums.TYP.CITACTARIFU:
                                case Telves.Comms.Core.Enums.TYP.CITACTARIFUDALKY:
                                    ((Telves.Comms.Core.DataFabric.PARAM.CITACTARIFDATA)(this.EditedObject)).AdresaDatCitace = (((uint)((int)(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(((System.Windows.Controls.ComboBoxItem)(this.AddressSelector.SelectedItem)).Tag)).Typ))) 
                                                + (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(((System.Windows.Controls.ComboBoxItem)(this.AddressSelector.SelectedItem)).Tag)).Cislo * 256u));
                                    break;
                            }
                        }
                        // RefreshAddressSelection receives the selector just used, and
                        // UpdateSelectedItemDetails then updates the detail view.
                        this.RefreshAddressSelection(this.AddressSelector);
                        this.UpdateSelectedItemDetails();
                    }
                }
                // ComboBox241 is a second address selector, handled only when it has a Tag and a
                // selection. It writes AdresaDatPrepoctu for CITACPREPOCTU and PRUTOKPREPOCTU, or
                // AdresaDatVelicinyBin2 for DIAGNOSTIKA. It uses the same packing, and for
                // diagnostics the same rule that index 0 stores 0.
                if ((sender == this.ComboBox241)) {
                    if (((this.ComboBox241.Tag != null) 
                                && (this.ComboBox241.SelectedItem != null))) {
                        object selectorTag = this.AddressSelector.Tag;
                        if ((selectorTag is Telves.Comms.Core.Enums.TYP)) {
                            Telves.Comms.Core.Enums.TYP selectorType = ((Telves.Comms.Core.Enums.TYP)(selectorTag));
                            switch (selectorType) {
                                case Telves.Comms.Core.Enums.TYP.CITACPREPOCTU:
                                    ((Telves.Comms.Core.DataFabric.PARAM.CITACPREPDATA)(this.EditedObject)).AdresaDatPrepoctu = (((uint)((int)(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(((System.Windows.Controls.ComboBoxItem)(this.ComboBox241.SelectedItem)).Tag)).Typ))) 
                                                + (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(((System.Windows.Controls.ComboBoxItem)(this.ComboBox241.SelectedItem)).Tag)).Cislo * 256u));
                                    break;
                                case Telves.Comms.Core.Enums.TYP.PRUTOKPREPOCTU:
                                    ((Telves.Comms.Core.DataFabric.PARAM.PRUTOKPREPDATA)(this.EditedObject)).AdresaDatPrepoctu = (((uint)((int)(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(((System.Windows.Controls.ComboBoxItem)(this.ComboBox241.SelectedItem)).Tag)).Typ))) 
                                                + (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(((System.Windows.Controls.ComboBoxItem)(this.ComboBox241.SelectedItem)).Tag)).Cislo * 256u));
                                    break;
                                case Telves.Comms.Core.Enums.TYP.DIAGNOSTIKA:
                                    if ((this.ComboBox241.SelectedIndex == 0)) {
                                        ((Telves.Comms.Core.DataFabric.PARAM.DIAGNOSTIKADATA)(this.EditedObject)).AdresaDatVelicinyBin2 = 0;
                                    }
                                    else {
                                        ((Telves.Comms.Core.DataFabric.PARAM.DIAGNOSTIKADATA)(this.EditedObject)).AdresaDatVelicinyBin2 = (((uint)((int)(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(((System.Windows.Controls.ComboBoxItem)(this.ComboBox241.SelectedItem)).Tag)).Typ))) 
                                                    + (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(((System.Windows.Controls.ComboBoxItem)(this.ComboBox241.SelectedItem)).Tag)).Cislo * 256u));
                                    }
                                    break;
                            }
                        }
                        this.RefreshAddressSelection(this.ComboBox241);
                        this.UpdateSelectedItemDetails();
                    }
                }
                // ComboBox607 places a value in bits 2 to 5 of OKNODATA.BitControl. The Tag is
                // shifted left by 2 and masked with 60; mask 195 then clears those four bits
                // before the new ones are ORed in. For example, a Tag of 5 becomes 20 and sets
                // bits 2 and 4, while a Tag of 16 shifts to 64 and the mask leaves 0.
                if ((sender == this.ComboBox607)) {
                    if ((this.ComboBox607.SelectedItem != null)) {
                        byte controlBits = System.Convert.ToByte(((int)(((System.Windows.Controls.ComboBoxItem)(this.ComboBox607.SelectedItem)).Tag)));
                        controlBits = ((byte)(((controlBits << 2) 
                                        & 60)));
                        ((Telves.Comms.Core.DataFabric.PARAM.OKNODATA)(this.EditedObject)).BitControl = ((byte)((((Telves.Comms.Core.DataFabric.PARAM.OKNODATA)(this.EditedObject)).BitControl & 195)));
                        ((Telves.Comms.Core.DataFabric.PARAM.OKNODATA)(this.EditedObject)).BitControl = ((byte)((((Telves.Comms.Core.DataFabric.PARAM.OKNODATA)(this.EditedObject)).BitControl | controlBits)));
                    }
                }
                // ComboBox609 clears bits 3 to 5 of AkcePriZmene with mask 199 and then ORs in the
                // Tag unshifted. The Tag's value must therefore already sit in those bit
                // positions: a Tag of 8 sets bit 3 and 24 sets bits 3 and 4.
                if ((sender == this.ComboBox609)) {
                    if ((this.ComboBox609.SelectedItem != null)) {
                        ((Telves.Comms.Core.DataFabric.PARAM.OKNODATA)(this.EditedObject)).AkcePriZmene = ((byte)((((Telves.Comms.Core.DataFabric.PARAM.OKNODATA)(this.EditedObject)).AkcePriZmene & 199)));
                        ((Telves.Comms.Core.DataFabric.PARAM.OKNODATA)(this.EditedObject)).AkcePriZmene = ((byte)((((Telves.Comms.Core.DataFabric.PARAM.OKNODATA)(this.EditedObject)).AkcePriZmene | System.Convert.ToByte(((System.Windows.Controls.ComboBoxItem)(this.ComboBox609.SelectedItem)).Tag))));
                    }
                }
                // RegionPouziti takes the raw index. The calls then run in order: region item
                // visibility, a presenter warning for index 2 only, the general visibility
                // refresh, and finally FillUnitCombo for ComboBox471 with 144 and the current
                // TypSpalneTeploDefaultJednotka.
                if ((sender == this.ComboBox455)) {
                    if ((this.ComboBox455.SelectedItem != null)) {
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(((object)(this.DeviceTree.Nodes[0].Tag)))).RegionPouziti = (Telves.Comms.Core.Enums.REGIONPOUZITI)System.Convert.ToByte(this.ComboBox455.SelectedIndex);
                        this.UpdateRegionItemVisibility();
                        if ((this.ComboBox455.SelectedIndex == 2)) {
                            this.presenter.ShowMessage(ResourceStrings.GetRegionWarning());
                        }
                        this.RefreshVisibility();
                        this.FillUnitCombo(this.ComboBox471, 144, ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(((object)(this.DeviceTree.Nodes[0].Tag)))).TypSpalneTeploDefaultJednotka);
                    }
                }
                // ComboBox593 sets the modem-control input. Index 0 stores address 0 and clears
                // bit 1 of BitControl0 with mask 253. Index 1 stores address 0 and sets bit 1. Any
                // higher index stores the chosen object's packed address and leaves BitControl0 as
                // it was.
                if ((sender == this.ComboBox593)) {
                    if ((this.ComboBox593.SelectedItem != null)) {
                        if ((this.ComboBox593.SelectedIndex == 0)) {
                            ((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)(this.EditedObject)).AdresaVstBituOvlModemu = 0;
                            ((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)(this.EditedObject)).BitControl0 = ((byte)((((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)(this.EditedObject)).BitControl0 & 253)));
                        }
                        if ((this.ComboBox593.SelectedIndex == 1)) {
                            ((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)(this.EditedObject)).AdresaVstBituOvlModemu = 0;
                            ((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)(this.EditedObject)).BitControl0 = ((byte)((((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)(this.EditedObject)).BitControl0 | 2)));
                        }
                        if ((this.ComboBox593.SelectedIndex > 1)) {
                            ((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)(this.EditedObject)).AdresaVstBituOvlModemu = ((((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(((System.Windows.Controls.ComboBoxItem)(this.ComboBox593.SelectedItem)).Tag)).Cislo * 256u) 
                                        + ((uint)((int)(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(((System.Windows.Controls.ComboBoxItem)(this.ComboBox593.SelectedItem)).Tag)).Typ))));
                        }
                    }
                }
                // ComboBox595 has no flag. Index 0 stores address 0, and every other index packs
                // the chosen object's number and type; for example, Cislo 1 with a Typ value of 4
                // gives 260.
                if ((sender == this.ComboBox595)) {
                    if ((this.ComboBox595.SelectedItem != null)) {
                        if ((this.ComboBox595.SelectedIndex == 0)) {
                            ((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)(this.EditedObject)).AdresaVystBituOvlModemu = 0;
                        }
                        else {
                            ((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)(this.EditedObject)).AdresaVystBituOvlModemu = ((((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(((System.Windows.Controls.ComboBoxItem)(this.ComboBox595.SelectedItem)).Tag)).Cislo * 256u) 
                                        + ((uint)((int)(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(((System.Windows.Controls.ComboBoxItem)(this.ComboBox595.SelectedItem)).Tag)).Typ))));
                        }
                    }
                }
                // Renumbering applies only to objects that pass this JeTridaZdedena check, and
                // only when the chosen Tag differs from the current Cislo, so reselecting the same
                // number does nothing. For a change from 2 to 5: Cislo becomes 5, RefreshNumbering
                // runs, ZjistiObsazeniCisel is called for the tree, and ProhodZavislost gets 2 and
                // 5 before the details update.
                if ((this.EditedObject != null) 
                            && Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(this.EditedObject)).GetType(), StringLookup.Lookup(-1721612818))) {
                    if ((sender == this.AddressCombo)) {
                        if ((this.AddressCombo.SelectedItem != null)) {
                            // The old number is captured before the assignment because
                            // ProhodZavislost is passed both the old and the new value.
                            byte previousNumber = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(this.EditedObject)).Cislo;
                            if ((previousNumber != System.Convert.ToByte(((System.Windows.Controls.ComboBoxItem)(this.AddressCombo.SelectedItem)).Tag))) {
                                ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(this.EditedObject)).Cislo = System.Convert.ToByte(((System.Windows.Controls.ComboBoxItem)(this.AddressCombo.SelectedItem)).Tag);
                                this.RefreshNumbering();
                                this.DeviceTree.VlastnostiParametru.ZjistiObsazeniCisel(this.DeviceTree);
                                Telves.Comms.Core.DataFabric.PARAM.ProhodZavislost(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(this.EditedObject)), previousNumber, System.Convert.ToByte(((System.Windows.Controls.ComboBoxItem)(this.AddressCombo.SelectedItem)).Tag));
                                this.UpdateSelectedItemDetails();
                            }
                        }
                    }
                }
                // For ComboBox367, bits 3 and 4 of BitControl are cleared with mask 231, and the
                // selection Tag, unboxed as byte, is ORed in. For example, BitControl 31 becomes
                // 7, and a Tag of 16 then makes it 23.
                if ((sender == this.ComboBox367)) {
                    if ((((this.ComboBox367.SelectedItem != null) 
                                && Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(this.EditedObject)).GetType(), StringLookup.Lookup(-1721624449))) 
                                && (this.ComboBox367.SelectedItem != null))) {
                        ((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)(this.EditedObject)).BitControl = ((byte)((((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)(this.EditedObject)).BitControl & 231)));
                        ((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)(this.EditedObject)).BitControl = ((byte)((((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)(this.EditedObject)).BitControl | ((byte)(((System.Windows.Controls.ComboBoxItem)(this.ComboBox367.SelectedItem)).Tag)))));
                        // The device's new name is written to the second child TextBlock of the
                        // selected TreeView127 item's StackPanel header, and to the details group
                        // header. The tree item header must keep that layout for these casts to
                        // work. ZjistiPoctyVelicin is then called for the tree.
                        string deviceName = Telves.Comms.Core.DataFabric.PARAM.DejNazevZarizeni(this.DeviceTree.SelectedNode.Tag, 0);
                        ((System.Windows.Controls.TextBlock)(((System.Windows.Controls.StackPanel)(((System.Windows.Controls.TreeViewItem)(this.TreeView127.SelectedItem)).Header)).Children[1])).Text = deviceName;
                        this.DetailsGroup.Header = deviceName;
                        this.DeviceTree.VlastnostiParametru.ZjistiPoctyVelicin(this.DeviceTree);
                        // The handler is detached during RefreshDeviceDetails, so any selection
                        // change on ComboBox367 made during that call does not re-enter this
                        // branch.
                        this.ComboBox367.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
                        this.RefreshDeviceDetails(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(this.EditedObject)));
                        this.ComboBox367.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
                    }
                }
                // Language, main menu time and IR head time take their Tag through Convert.ToByte,
                // which accepts any numeric boxed type in range.
                if (((sender == this.LanguageCombo) 
                            && (this.LanguageCombo.SelectedItem != null))) {
                    ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(((object)(this.DeviceTree.Nodes[0].Tag)))).JazykPristroje = System.Convert.ToByte(((System.Windows.Controls.ComboBoxItem)(this.LanguageCombo.SelectedItem)).Tag);
                }
                if (((sender == this.ComboBox484) 
                            && (this.ComboBox484.SelectedItem != null))) {
                    ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(((object)(this.DeviceTree.Nodes[0].Tag)))).CasHlavnihoMenu = System.Convert.ToByte(((System.Windows.Controls.ComboBoxItem)(this.ComboBox484.SelectedItem)).Tag);
                }
                if (((sender == this.ComboBox486) 
                            && (this.ComboBox486.SelectedItem != null))) {
                    ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(((object)(this.DeviceTree.Nodes[0].Tag)))).CasIRHlavice = System.Convert.ToByte(((System.Windows.Controls.ComboBoxItem)(this.ComboBox486.SelectedItem)).Tag);
                }
                // ComboBox488 writes a two-bit value into bits 2 and 3 of SYSTEMDATA.BitControl.
                // Mask 243 clears them, then the Tag shifted left by 2 is ORed in. A Tag of 3 sets
                // both bits (adding 12), and a Tag of 1 sets only bit 2.
                if (((sender == this.ComboBox488) 
                            && (this.ComboBox488.SelectedItem != null))) {
                    ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(((object)(this.DeviceTree.Nodes[0].Tag)))).BitControl = ((byte)((((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(((object)(this.DeviceTree.Nodes[0].Tag)))).BitControl & 243)));
                    ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(((object)(this.DeviceTree.Nodes[0].Tag)))).BitControl = ((byte)((((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(((object)(this.DeviceTree.Nodes[0].Tag)))).BitControl | ((byte)((System.Convert.ToByte(((System.Windows.Controls.ComboBoxItem)(this.ComboBox488.SelectedItem)).Tag) << 2))))));
                }
                // Index 0 stores 0 in AdresaBituChybaSite; any other choice stores the packed
                // address, Cislo times 256 plus Typ.
                if (((sender == this.ComboBox482) 
                            && (this.ComboBox482.SelectedItem != null))) {
                    if ((this.ComboBox482.SelectedIndex == 0)) {
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(((object)(this.DeviceTree.Nodes[0].Tag)))).AdresaBituChybaSite = 0;
                    }
                    else {
                        ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)(((object)(this.DeviceTree.Nodes[0].Tag)))).AdresaBituChybaSite = ((((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(((System.Windows.Controls.ComboBoxItem)(this.ComboBox482.SelectedItem)).Tag)).Cislo * 256u) 
                                    + ((uint)((int)(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(((System.Windows.Controls.ComboBoxItem)(this.ComboBox482.SelectedItem)).Tag)).Typ))));
                    }
                }
                // From here on, most branches copy the selected item's Tag, converted with
                // Convert.ToByte, straight into one field each. Only the ComboBox661 mode change
                // is followed by RefreshVisibility.
                if (((sender == this.ComboBox648) 
                            && (this.ComboBox648.SelectedItem != null))) {
                    ((Telves.Comms.Core.DataFabric.PARAM.FTPKLIENTDATA)(this.EditedObject)).FormatStruktury = System.Convert.ToByte(((System.Windows.Controls.ComboBoxItem)(this.ComboBox648.SelectedItem)).Tag);
                }
                if (((sender == this.ComboBox661) 
                            && (this.ComboBox661.SelectedItem != null))) {
                    ((Telves.Comms.Core.DataFabric.PARAM.SYNCHRCASUDATA)(this.EditedObject)).Mod = System.Convert.ToByte(((System.Windows.Controls.ComboBoxItem)(this.ComboBox661.SelectedItem)).Tag);
                    this.RefreshVisibility();
                }
                // The edited object is cast to TLAKELGASDATA and then to DISPLAYDATA before its
                // Adresa is set. ComboBox678 does the same through PRISTROJMODBUSDATA.
                if (((sender == this.ComboBox363) 
                            && (this.ComboBox363.SelectedItem != null))) {
                    ((Telves.Comms.Core.DataFabric.PARAM.DISPLAYDATA)(((Telves.Comms.Core.DataFabric.PARAM.TLAKELGASDATA)(this.EditedObject)))).Adresa = System.Convert.ToByte(((System.Windows.Controls.ComboBoxItem)(this.ComboBox363.SelectedItem)).Tag);
                }
                if (((sender == this.ComboBox678) 
                            && (this.ComboBox678.SelectedItem != null))) {
                    ((Telves.Comms.Core.DataFabric.PARAM.DISPLAYDATA)(((Telves.Comms.Core.DataFabric.PARAM.PRISTROJMODBUSDATA)(this.EditedObject)))).Adresa = System.Convert.ToByte(((System.Windows.Controls.ComboBoxItem)(this.ComboBox678.SelectedItem)).Tag);
                }
                if (((sender == this.BaudRateCombo) 
                            && (this.BaudRateCombo.SelectedItem != null))) {
                    ((Telves.Comms.Core.DataFabric.PARAM.PRISTROJMODBUSDATA)(this.EditedObject)).RychlostRS232 = System.Convert.ToByte(((System.Windows.Controls.ComboBoxItem)(this.BaudRateCombo.SelectedItem)).Tag);
                }
                // ChannelCountCombo writes StopBits of the PRISTROJMODBUSDATA object, next to the
                // baud-rate and parity fields.
                if (((sender == this.ChannelCountCombo) 
                            && (this.ChannelCountCombo.SelectedItem != null))) {
                    ((Telves.Comms.Core.DataFabric.PARAM.PRISTROJMODBUSDATA)(this.EditedObject)).StopBits = System.Convert.ToByte(((System.Windows.Controls.ComboBoxItem)(this.ChannelCountCombo.SelectedItem)).Tag);
                }
                if (((sender == this.ComboBox681) 
                            && (this.ComboBox681.SelectedItem != null))) {
                    ((Telves.Comms.Core.DataFabric.PARAM.PRISTROJMODBUSDATA)(this.EditedObject)).Parity = System.Convert.ToByte(((System.Windows.Controls.ComboBoxItem)(this.ComboBox681.SelectedItem)).Tag);
                }
                // Tarif is written only when a selection exists; no refresh follows.
                if ((sender == this.ComboBox617)) {
                    if ((this.ComboBox617.SelectedItem != null)) {
                        ((Telves.Comms.Core.DataFabric.PARAM.CITACTARIFDATA)(this.EditedObject)).Tarif = System.Convert.ToByte(((System.Windows.Controls.ComboBoxItem)(this.ComboBox617.SelectedItem)).Tag);
                    }
                }
            }
        }
    }
}
