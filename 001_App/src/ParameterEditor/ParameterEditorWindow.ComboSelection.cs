/*
 * Handles SelectionChanged for the window's combo boxes by testing the sender in a chain of
 * separate if blocks. Every test runs, but in practice only the block for the sender acts. Each
 * block reads the chosen item's Tag or Content, or the box's SelectedIndex. It writes that value
 * into the record being edited, cast from CurrentObject to the type that box edits, or into the
 * system record held in Tree.Nodes[0].Tag. Many blocks then call refresh helpers so derived
 * values, tree entries and panels follow the new value. Shared state is CurrentObject, Tree,
 * dataModified, selectionState, previousUnitType and readParameters, and where the code changes a
 * selection itself it first detaches this handler from that box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace ParameterEditor
{
    public sealed partial class ParameterEditorWindow : Window
    {
        /// <summary>
        /// The method is async void so it can await the device read in the ComboBox14 branch.
        /// Everything before that await runs on the UI thread, and the caller gets control back at
        /// the await. The sender is cast to ComboBox, so this handler may only be attached to
        /// ComboBox instances.
        /// </summary>
        private async void OnRecordSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //Zpracovává se jen výběr provedený uživatelem v otevřeném seznamu
            if (!((ComboBox)sender).IsDropDownOpen)
            {
                // Selections set from code, such as assigning SelectedIndex, raise this event with
                // the list closed and stop here. They neither mark the data as modified nor write
                // anything back into the records.
                return;
            }
            // This is set before any branch, so every user pick counts as a change even when the
            // branch below ends up writing nothing.
            dataModified = true;
            //Kontrola na obsazenost konstant u prepocetniho koeficientu
            if (sender == DigitBaseComboBox)
            {
                // The two digit boxes are kept reciprocal. Picking base 10 searches the reciprocal
                // box for an item whose Content converts to 1 / 10 = 0.1 and selects it. The test
                // is exact double equality, so the item text must parse to the same double that
                // the division gives.
                if (DigitBaseComboBox.SelectedItem != null && DigitReciprocalComboBox.SelectedItem != null)
                {
                    // A non-matching item clears the reciprocal selection before the next item is
                    // tried. A later match sets it again and ends the loop, so if no item matches,
                    // the box is left with no selection.
                    for (int i = 0; i < DigitReciprocalComboBox.Items.Count; i++)
                    {
                        if (Convert.ToDouble(((ComboBoxItem)DigitReciprocalComboBox.Items[i]).Content) == 1 / Convert.ToDouble(((ComboBoxItem)DigitBaseComboBox.SelectedItem).Content))
                        {
                            // The handler is detached while the index is set, so the change made
                            // here does not run this method again for the reciprocal box. It is
                            // attached again right after.
                            DigitReciprocalComboBox.SelectionChanged -= OnRecordSelectionChanged;
                            DigitReciprocalComboBox.SelectedIndex = i;
                            DigitReciprocalComboBox.SelectedItem = DigitReciprocalComboBox.Items[i];
                            DigitReciprocalComboBox.SelectionChanged += OnRecordSelectionChanged;
                            break;
                        }
                        DigitReciprocalComboBox.SelectedIndex = -1;
                    }
                }
                // The record's DigitZakladni always comes from the base box. The reciprocal value
                // itself is not written to the record.
                if (DigitBaseComboBox.SelectedItem != null)
                {
                    ((CITACDIGITYDATA)CurrentObject).DigitZakladni = Convert.ToDouble(((ComboBoxItem)DigitBaseComboBox.SelectedItem).Content);

                    // Order matters here. The record gets DigitZakladni first, ApplyDigitBase then
                    // works from the same value, and PrepisDoOdvozeneVeliciny is last called on
                    // this record's tree node with true.
                    ApplyDigitBase(Convert.ToDouble(((ComboBoxItem)DigitBaseComboBox.SelectedItem).Content));
                    PrepisDoOdvozeneVeliciny(Tree, ((OBJEKTDATA)CurrentObject).OwnerTreeNodeStructure, true);
                }
            }
            // This mirrors the base branch: choosing a reciprocal of 0.1 looks for a base item
            // equal to 1 / 0.1.
            if (sender == DigitReciprocalComboBox)
            {
                if (DigitBaseComboBox.SelectedItem != null && DigitReciprocalComboBox.SelectedItem != null)
                {
                    for (int i = 0; i < DigitBaseComboBox.Items.Count; i++)
                    {
                        if (Convert.ToDouble(((ComboBoxItem)DigitBaseComboBox.Items[i]).Content) == 1 / Convert.ToDouble(((ComboBoxItem)DigitReciprocalComboBox.SelectedItem).Content))
                        {
                            DigitBaseComboBox.SelectionChanged -= OnRecordSelectionChanged;
                            DigitBaseComboBox.SelectedIndex = i;
                            DigitBaseComboBox.SelectedItem = DigitBaseComboBox.Items[i];
                            DigitBaseComboBox.SelectionChanged += OnRecordSelectionChanged;
                            break;
                        }
                        DigitBaseComboBox.SelectedIndex = -1;
                    }
                }
                // Even when the reciprocal box was the sender, the record is updated from whatever
                // base item is now selected. If no base item matched, SelectedItem is null and
                // nothing is written.
                if (DigitBaseComboBox.SelectedItem != null)
                {
                    ((CITACDIGITYDATA)CurrentObject).DigitZakladni = Convert.ToDouble(((ComboBoxItem)DigitBaseComboBox.SelectedItem).Content);
                    ApplyDigitBase(Convert.ToDouble(((ComboBoxItem)DigitBaseComboBox.SelectedItem).Content));
                    PrepisDoOdvozeneVeliciny(Tree, ((OBJEKTDATA)CurrentObject).OwnerTreeNodeStructure, true);
                }
            }
            if (sender == CategoryComboBox)
            {
                ApplyCategory(CategoryComboBox);
            }
            // The Tag is unboxed as int before it is narrowed to sbyte, so these items must carry
            // a boxed int. A byte or string Tag would throw InvalidCastException at the unboxing.
            // The same holds for every (int) Tag cast in this method.
            if (sender == ComboBox08 && ComboBox08.SelectedItem != null)
            {
                ((CITACDATA)CurrentObject).PocetCelychMist = (sbyte)(int)((ComboBoxItem)ComboBox08.SelectedItem).Tag;
                // The new digit count is stored first, so that VypoctiCitacDigit works on the
                // updated record. Dependent objects and the detail text are refreshed after it.
                VypoctiCitacDigit((CITACDATA)CurrentObject);
                PrepisDoOdvozeneVeliciny(Tree, ((OBJEKTDATA)CurrentObject).OwnerTreeNodeStructure, true);
                UpdateDetailText();
            }
            if (sender == ComboBox18)
            {
                ApplyComboSelection(ComboBox18);
            }
            if (sender == ComboBox19)
            {
                ApplyComboSelection(ComboBox19);
            }
            if (sender == ComboBox20)
            {
                if (ComboBox20.SelectedItem != null)
                {
                    // SelectedIndex 1 sets bit 0 of ZpusobVypoctu (|= 1), and index 0 clears it
                    // (&= 254, 1111 1110). The other bits are kept, so 6 becomes 7 and then back
                    // to 6. Any other index leaves the value unchanged.
                    if (ComboBox20.SelectedIndex == 1)
                    {
                        ((KOEFPREPDATA)CurrentObject).ZpusobVypoctu |= 1;
                    }
                    if (ComboBox20.SelectedIndex == 0)
                    {
                        ((KOEFPREPDATA)CurrentObject).ZpusobVypoctu &= 254;
                    }
                }
            }
            if (sender == ComboBox12)
            {
                // An index of -1 means the selection was cleared, so the factor is refreshed only
                // for a real choice.
                if (ComboBox12.SelectedIndex != -1)
                {
                    RefreshConversionFactor();
                }
            }
            // Both boxes write the same system field, PocetCelychMistObjemPrep, from their int Tag
            // narrowed to sbyte. The detail text is refreshed even when neither box has a selected
            // item.
            if (sender == ComboBox21 || sender == VolumeDigitsComboBox)
            {
                if (sender == ComboBox21)
                {
                    if (ComboBox21.SelectedItem != null)
                    {
                        ((SYSTEMDATA)Tree.Nodes[0].Tag).PocetCelychMistObjemPrep = (sbyte)(int)((ComboBoxItem)ComboBox21.SelectedItem).Tag;

                    }
                }
                if (sender == VolumeDigitsComboBox)
                {
                    if (VolumeDigitsComboBox.SelectedItem != null)
                    {
                        ((SYSTEMDATA)Tree.Nodes[0].Tag).PocetCelychMistObjemPrep = (sbyte)(int)((ComboBoxItem)VolumeDigitsComboBox.SelectedItem).Tag;
                    }
                }
                UpdateDetailText();
            }
            //Komunikace
            if (sender == ComboBox44)
            {
                // PortIndex picks which port's speed field gets the item's Tag. Value 1 writes
                // Rychlost_IRHlavice, values 2 to 4 write Rychlost_0 to Rychlost_2, and any other
                // value writes nothing. Unlike most blocks, there is no null check here, so a
                // selected item is required.
                if (selectionState.PortIndex == 1)
                {
                    ((SYSTEMDATA)Tree.Nodes[0].Tag).Rychlost_IRHlavice = (byte)(int)((ComboBoxItem)ComboBox44.SelectedItem).Tag;
                }
                if (selectionState.PortIndex == 2)
                {
                    ((SYSTEMDATA)Tree.Nodes[0].Tag).Rychlost_0 = (byte)(int)((ComboBoxItem)ComboBox44.SelectedItem).Tag;
                }
                if (selectionState.PortIndex == 3)
                {
                    ((SYSTEMDATA)Tree.Nodes[0].Tag).Rychlost_1 = (byte)(int)((ComboBoxItem)ComboBox44.SelectedItem).Tag;
                }
                if (selectionState.PortIndex == 4)
                {
                    ((SYSTEMDATA)Tree.Nodes[0].Tag).Rychlost_2 = (byte)(int)((ComboBoxItem)ComboBox44.SelectedItem).Tag;
                }
            }
            if (sender == ComboBox45)
            {
                // This uses the same port mapping as the speed box. The int Tag is narrowed to
                // byte and then cast to PROTOCOLS, so the Tag values are the enum's numbers.
                if (selectionState.PortIndex == 1)
                {
                    ((SYSTEMDATA)Tree.Nodes[0].Tag).Protokol_IRHlavice = (PROTOCOLS)(byte)(int)((ComboBoxItem)ComboBox45.SelectedItem).Tag;
                }
                if (selectionState.PortIndex == 2)
                {
                    ((SYSTEMDATA)Tree.Nodes[0].Tag).Protokol_0 = (PROTOCOLS)(byte)(int)((ComboBoxItem)ComboBox45.SelectedItem).Tag;
                }
                if (selectionState.PortIndex == 3)
                {
                    ((SYSTEMDATA)Tree.Nodes[0].Tag).Protokol_1 = (PROTOCOLS)(byte)(int)((ComboBoxItem)ComboBox45.SelectedItem).Tag;
                }
                if (selectionState.PortIndex == 4)
                {
                    ((SYSTEMDATA)Tree.Nodes[0].Tag).Protokol_2 = (PROTOCOLS)(byte)(int)((ComboBoxItem)ComboBox45.SelectedItem).Tag;
                }
            }
            //Odečet
            if (sender == ComboBox46)
            {
                if (ComboBox46.SelectedItem != null)
                {
                    RefreshReadingOptions();
                }
            }
            //Modem
            if (sender == ComboBox47)
            {
                ((MODEMDATA)CurrentObject).TypModemu = (TYPMODEMU)ComboBox47.SelectedIndex;
                // TypModemu is taken straight from SelectedIndex, so the item order must follow
                // the TYPMODEMU numbering. TextBox79 is cleared first and refilled only for
                // EMx73_QC and MONITOR.
                TextBox79.Text = String.Empty;
                // Modem options are enabled only for EMx73_QC and RADIO450. An index with no case,
                // such as -1, leaves the enabled state as it was, while RefreshModemPanel still
                // runs.
                switch (ComboBox47.SelectedIndex)
                {
                    case (int)TYPMODEMU.GSM:
                        SetModemOptionsEnabled(false);
                        break;
                    case (int)TYPMODEMU.GPRS:
                        SetModemOptionsEnabled(false);
                        break;
                    case (int)TYPMODEMU.EMx73_QC:
                        SetModemOptionsEnabled(true);
                        TextBox79.Text = StringTable.Get(228625494);
                        break;
                    case (int)TYPMODEMU.RADIO:
                        SetModemOptionsEnabled(false);
                        break;
                    case (int)TYPMODEMU.RADIO450:
                        SetModemOptionsEnabled(true);
                        break;
                    case (int)TYPMODEMU.MONITOR:
                        SetModemOptionsEnabled(false);
                        TextBox79.Text = StringTable.Get(228625494);
                        break;
                }
                RefreshModemPanel();
            }
            if (sender == AuthModeCombo)
            {
                ((MODEMDATA)CurrentObject).ModAutentizace = (TYPAUTHENTIC)AuthModeCombo.SelectedIndex;
            }
            // SelectedIndex is stored directly as the period byte, so list position is the stored
            // code. A cleared selection (-1) becomes 255 through C#'s default unchecked
            // conversion.
            if (sender == ComboBox48)
            {
                ((MODEMDATA)CurrentObject).PeriodaPosilaniRegistrDiagn = (byte)ComboBox48.SelectedIndex;

                RefreshModemPanel();
            }
            //Expert
            if (sender == DecimalsComboBox)
            {
                // Each inheritance check is made on its own, and the index is written through that
                // check's cast. Only when the second check matches is the detail text refreshed.
                if (JeTridaZdedena(CurrentObject.GetType(), StringTable.Get(228625447)))
                {
                    ((VELICINADESETINYDATA)CurrentObject).Desetiny = Convert.ToByte(DecimalsComboBox.SelectedIndex);
                }
                if (JeTridaZdedena(CurrentObject.GetType(), StringTable.Get(228645393)))
                {
                    ((VELICINAJEDNDESETINYDATA)CurrentObject).Desetiny = Convert.ToByte(DecimalsComboBox.SelectedIndex);
                    UpdateDetailText();
                }
            }
            //Panel Display
            if (sender == ComboBox13)
            {
                if (e.RemovedItems is object[] && ((object[])e.RemovedItems).Length != 0)//Pokud je předchozí item platný a není to "BEZ TYPU!" provedi prepsání jednotky
                {
                    //Zapamatování si předchozí jednotky
                    previousUnitType = (byte)((ComboBoxItem)e.RemovedItems[0]).Tag;
                    // previousUnitType keeps the last replaced unit code in a window field. The
                    // Tag is unboxed as byte here, so this list must carry byte Tags, not the int
                    // Tags used by most boxes.
                    if (previousUnitType != 0)
                    {
                        // An empty list has no selection to store. The new unit's code goes to
                        // TypJednotky and its text to Jednotky before LoadAnalogInput is called
                        // with the same record.
                        if (ComboBox13.Items.Count != 0)
                        {
                            ((ANALOGDATA)CurrentObject).TypJednotky = Convert.ToByte(((ComboBoxItem)ComboBox13.SelectedItem).Tag);
                            ((VELICINAJEDNDESETINYDATA)(ANALOGDATA)CurrentObject).Jednotky = ((ComboBoxItem)ComboBox13.SelectedItem).Content.ToString();
                            LoadAnalogInput((ANALOGDATA)CurrentObject);
                        }
                    }



                }
            }
            //Energie
            if (sender == ComboBox54)
            {
                if (ComboBox54.SelectedItem != null)
                {
                    // Only a record passing this inheritance check gets the unit. After its code
                    // and text are stored, PrepisDoOdvozeneVeliciny is called on this record's
                    // tree node with true.
                    if (JeTridaZdedena(CurrentObject.GetType(), StringTable.Get(228625468)))
                    {
                        ((ENERGIEDATA)CurrentObject).TypJednotky = Convert.ToByte(((ComboBoxItem)ComboBox54.SelectedItem).Tag);
                        ((VELICINAJEDNDESETINYDATA)CurrentObject).Jednotky = ((ComboBoxItem)ComboBox54.SelectedItem).Content.ToString();
                        PrepisDoOdvozeneVeliciny(Tree, ((OBJEKTDATA)CurrentObject).OwnerTreeNodeStructure, true);
                    }
                }
            }
            // NASTAVENI -> TAB DEFAULT
            if (sender == ComboBox27)
            {
                // For the system default units, the Tag becomes the UNIT code and the Content
                // becomes the stored unit text, and then RefreshDefaultUnits runs. ComboBox28 and
                // ComboBox31 follow the same steps for their own fields.
                if (ComboBox27.SelectedItem != null)
                {
                    ((SYSTEMDATA)Tree.Nodes[0].Tag).TypTlakDefaultJednotka = (UNIT)Convert.ToByte(((ComboBoxItem)ComboBox27.SelectedItem).Tag);
                    ((SYSTEMDATA)Tree.Nodes[0].Tag).TlakDefaultJednotka = ((ComboBoxItem)ComboBox27.SelectedItem).Content.ToString();
                    RefreshDefaultUnits();
                }
            }
            if (sender == ComboBox28)
            {
                if (ComboBox28.SelectedItem != null)
                {
                    ((SYSTEMDATA)Tree.Nodes[0].Tag).TypTeplotaDefaultJednotka = (UNIT)Convert.ToByte(((ComboBoxItem)ComboBox28.SelectedItem).Tag);
                    ((SYSTEMDATA)Tree.Nodes[0].Tag).TeplotaDefaultJednotka = ((ComboBoxItem)ComboBox28.SelectedItem).Content.ToString();
                    RefreshDefaultUnits();
                }
            }
            // ComboBox29 and ComboBox30 write nothing in this method; both only call
            // RefreshCalorificUnits.
            if (sender == ComboBox29)
            {
                RefreshCalorificUnits();
            }
            if (sender == ComboBox30)
            {
                RefreshCalorificUnits();
            }
            if (sender == ComboBox31)
            {
                if (ComboBox31.SelectedItem != null)
                {
                    ((SYSTEMDATA)Tree.Nodes[0].Tag).TypVyskaDefaultJednotka = (UNIT)Convert.ToByte(((ComboBoxItem)ComboBox31.SelectedItem).Tag);
                    ((SYSTEMDATA)Tree.Nodes[0].Tag).VyskaDefaultJednotka = ((ComboBoxItem)ComboBox31.SelectedItem).Content.ToString();
                    RefreshDefaultUnits();
                }
            }
            // There is no null check here, so a selected item with a boxed int Tag is required.
            // The same applies to ComboBox57, ComboBox32, ComboBox33, ArchivePeriodCombo and
            // ComboBox35 below.
            if (sender == ComboBox25)
            {
                ((SYSTEMDATA)Tree.Nodes[0].Tag).PlynarenskaHodina = (byte)(int)((ComboBoxItem)ComboBox25.SelectedItem).Tag;
            }
            // NASTAVENI -> TAB PARAMS
            if (sender == ComboBox56)
            {
                // The raw SelectedIndex, including -1 for a cleared box, is passed on together
                // with the tree and its root node.
                PeriodMeasureChange(Tree, Tree.Nodes[0], ComboBox56.SelectedIndex);
            }
            // The int Tag is narrowed to ushort, so archive periods above 255 fit in the field.
            if (sender == ComboBox57)
            {
                ((SYSTEMDATA)Tree.Nodes[0].Tag).PeriodaArchivu = (ushort)(int)((ComboBoxItem)ComboBox57.SelectedItem).Tag;
            }
            // NASTAVENI -> TYP OBJEKTU
            if (sender == ComboBox04)
            {
                // RefreshInputOptions runs first. The selected item is cast without a null check.
                // A null Tag skips NormalizeControlBits and ShowMeterDetails, while
                // RefreshObjectView and the panel tooltip are updated for any choice.
                RefreshInputOptions();
                if (((ComboBoxItem)ComboBox04.SelectedItem).Tag != null && (JeTridaZdedena(CurrentObject.GetType(), StringTable.Get(228625418)) || JeTridaZdedena(CurrentObject.GetType(), StringTable.Get(228625434))))//Nyní výběr "BEZ TYPU!" deaktivuje kartu
                {
                    NormalizeControlBits();
                    if (JeTridaZdedena(CurrentObject.GetType(), StringTable.Get(228625418)))
                    {
                        ShowMeterDetails((CITACDATA)CurrentObject);
                    }
                }
                RefreshObjectView();
                IntegerPanel.ToolTip = controller.GetTypeDescription(GetCurrentTypeKey());
            }
            // The IsLoaded checks keep these two boxes from acting before they are loaded into the
            // visual tree. UpdateResultText runs once at the end for either box.
            if ((ComboBox40.IsLoaded && sender == ComboBox40) || (ComboBox41.IsLoaded && sender == ComboBox41))
            {
                if (sender == ComboBox40 && ComboBox40.SelectedItem != null)
                {
                    ApplySetpointAddress((OBJEKTDATA)CurrentObject, ComboBox40);
                    RefreshObjectView();
                }
                // For a Cislo of 3 and a Typ of 7, AdresaDatVeliciny2 = 3 * 256 + 7 = 775. For Typ
                // values below 256, the number sits above the low byte and the type fills the low
                // byte. Every address written in this method uses this same packing.
                if (sender == ComboBox41 && ComboBox41.SelectedItem != null)
                {
                    ((SETPOINTDATA)CurrentObject).AdresaDatVeliciny2 = ((OBJEKTCISLODATA)((ComboBoxItem)ComboBox41.SelectedItem).Tag).Cislo * 256u + (uint)((OBJEKTDATA)((ComboBoxItem)ComboBox41.SelectedItem).Tag).Typ;
                    RefreshObjectView();
                }
                UpdateResultText();
            }
            if (sender == AddressCombo)
            {
                UpdateResultText();
                // UpdateResultText runs before the bit is changed. Indexes other than 0 and 1
                // leave BitControl unchanged.
                if (AddressCombo.SelectedIndex == 0)
                {
                    ((SETPOINTDATA)CurrentObject).BitControl &= 191;//191 = 1011 1111 = Potlačení Bitu 6
                }
                if (AddressCombo.SelectedIndex == 1)
                {
                    ((SETPOINTDATA)CurrentObject).BitControl |= 64;//64 = 0100 0000 = Nastavení Bitu 6
                }
            }
            if (sender == BitControlComboBox)
            {
                // BitControlComboBox serves both IMPVYSTUPDATA and VELICINABINDATA records. The
                // record kind is found by two separate inheritance checks, and each one flips bit
                // 6 through its own cast.
                if (CurrentObject != null && JeTridaZdedena(((OBJEKTDATA)CurrentObject).GetType(), StringTable.Get(228625641)))
                {
                    if (BitControlComboBox.SelectedIndex == 0)//Bit je nulovy
                    {
                        ((IMPVYSTUPDATA)CurrentObject).BitControl &= 191;//191 = 1011 1111 = Potlačení Bitu 6
                    }
                    if (BitControlComboBox.SelectedIndex == 1)//Bit je jedničkový
                    {
                        ((IMPVYSTUPDATA)CurrentObject).BitControl |= 64;//64 = 0100 0000 = Nastavení Bitu 6
                    }
                }
                if (CurrentObject != null && JeTridaZdedena(((OBJEKTDATA)CurrentObject).GetType(), StringTable.Get(228643061)))
                {
                    if (BitControlComboBox.SelectedIndex == 0)//Bit je nulovy
                    {
                        ((VELICINABINDATA)CurrentObject).BitControl &= 191;//191 = 1011 1111 = Potlačení Bitu 6
                    }
                    if (BitControlComboBox.SelectedIndex == 1)//Bit je jedničkový
                    {
                        ((VELICINABINDATA)CurrentObject).BitControl |= 64;//64 = 0100 0000 = Nastavení Bitu 6
                    }
                }
            }
            // The handler stays detached from ComboBox43 for the whole block, so the SelectedIndex
            // = -1 reset below does not re-enter it. It is attached again at the end of the block.
            if (sender == ComboBox43)
            {
                ((ComboBox)sender).SelectionChanged -= OnRecordSelectionChanged;
                // && binds tighter than ||, so this reads as GasToggle9 checked, or (ANALOGBINARY
                // mode and Typ ANALYZABINARNICH). The second test below is checked independently,
                // so both parts can run for one selection.
                if (GasToggle9.IsChecked == true || controller.Mode == Devices.ConnectionMode.ANALOGBINARY && ((OBJEKTDATA)CurrentObject).Typ == TYP.ANALYZABINARNICH)
                {
                    if (ComboBox43.SelectedIndex == 0)//0 tzn odstranění
                    {
                        if (e.RemovedItems.Count > 0)//Obsah seznamu se obnovuje i jinde, proto se odstraňuje jen při skutečné změně výběru
                        {
                            // The equation to delete is looked up from the Tag of the item just
                            // deselected, not from CurrentObject as in the analog branch below.
                            var removedEquation = FindEquation((OBJEKTDATA)((ComboBoxItem)e.RemovedItems[0]).Tag);
                            RemoveTreeNode(((OBJEKTDATA)removedEquation).OwnerTreeNodeStructure, false);//Odebrání současně vybraného
                            removedEquation = null;
                        }
                    }
                    else
                    {
                        // A new link is made only when the chosen item's object has no equation
                        // yet.
                        if (ComboBox43.SelectedItem != null && FindEquation(((ComboBoxItem)ComboBox43.SelectedItem).Tag) == null)
                        {
                            // For a Tag passing this inheritance check, FindFreeAnalogInput(5)
                            // supplies an input, and the item's node becomes the selected tree
                            // node. AddInputNode then creates a node using the number from
                            // JeVolnyVstup. The combo item takes the new node's object as its Tag
                            // and its Oznaceni and Nazev as its Content, so UpdateInputList below
                            // works with the new object.
                            if (JeTridaZdedena(((ComboBoxItem)ComboBox43.SelectedItem).Tag.GetType(), StringTable.Get(228630210)))
                            {
                                var freeAnalogInput = FindFreeAnalogInput(5);
                                Tree.SelectedNode = ((OBJEKTDATA)((ComboBoxItem)ComboBox43.SelectedItem).Tag).OwnerTreeNodeStructure;
                                var newInputNode = AddInputNode(Tree, freeAnalogInput,
                                  (byte)JeVolnyVstup(((OBJEKTDATA)((ComboBoxItem)ComboBox43.SelectedItem).Tag).OwnerTreeNodeStructure,
                              freeAnalogInput, -1, Tree.VlastnostiParametru));
                                ((ComboBoxItem)ComboBox43.SelectedItem).Tag = newInputNode.Tag;
                                ((ComboBoxItem)ComboBox43.SelectedItem).Content = ((OBJEKTCISLODATA)newInputNode.Tag).Oznaceni + StringTable.Get(228642830) + ((OBJEKTCISLODATA)newInputNode.Tag).Nazev;
                                newInputNode = null;
                            }
                            // UpdateInputList runs with BINARNI for any chosen object that had no
                            // equation, whether or not a new input node was just made.
                            UpdateInputList(((ComboBoxItem)ComboBox43.SelectedItem).Tag, Devices.ListAction.BINARNI);
                        }
                    }
                    // These two calls run whenever this branch's condition holds, including after
                    // a removal or when nothing was changed.
                    UpdateResultText();
                    ShowObjectData((OBJEKTDATA)CurrentObject);
                }
                // This branch is entered when GasToggle4 is checked or the current object is of
                // either analog input type. A null selection skips all of it.
                if (GasToggle4.IsChecked == true || ((OBJEKTDATA)CurrentObject).Typ == TYP.ANALOGOVYDIGITALNI_VSTUP || ((OBJEKTDATA)CurrentObject).Typ == TYP.ANALOGOVYPRIMARNI_VSTUP)
                {
                    if (ComboBox43.SelectedItem != null)
                    {
                        // Picking index 0 hides both panels. The current object's equation is
                        // removed only on a real change and only if one exists.
                        if (ComboBox43.SelectedIndex == 0)//0 tzn odstranění
                        {
                            Panel119.Visibility = Visibility.Collapsed;
                            Panel120.Visibility = Visibility.Collapsed;
                            if (e.RemovedItems.Count > 0)//Obsah seznamu se obnovuje i jinde, proto se odstraňuje jen při skutečné změně výběru
                            {
                                var removedEquation = FindEquation(CurrentObject);
                                if (removedEquation != null)
                                    RemoveTreeNode(((OBJEKTDATA)removedEquation).OwnerTreeNodeStructure, false);//Odebrání současně vybraného
                                removedEquation = null;
                            }
                        }
                        else
                        {
                            {
                                // For the digital analog input type, the two text boxes are
                                // emptied and both panels shown before the equation checks.
                                if (((OBJEKTDATA)CurrentObject).Typ == TYP.ANALOGOVYDIGITALNI_VSTUP)
                                {
                                    TextBox74.Text = String.Empty;
                                    TextBox75.Text = String.Empty;
                                    Panel119.Visibility = Visibility.Visible;
                                    Panel120.Visibility = Visibility.Visible;
                                }
                                // If the chosen item's object has no equation, the current
                                // object's existing equation is removed first. UpdateInputList is
                                // then called with the action matching the object's Typ; other
                                // types get no call.
                                if (FindEquation(((ComboBoxItem)ComboBox43.SelectedItem).Tag) == null)
                                {
                                    var fabObjInt = FindEquation(CurrentObject);
                                    if (fabObjInt != null)
                                    {
                                        RemoveTreeNode(((OBJEKTDATA)fabObjInt).OwnerTreeNodeStructure, false);
                                    }
                                    switch (((OBJEKTDATA)CurrentObject).Typ)
                                    {
                                        case TYP.ANALOGOVYDIGITALNI_VSTUP:
                                            UpdateInputList(CurrentObject, Devices.ListAction.ANALOGOVYDIG);
                                            break;
                                        case TYP.ANALOGOVYPRIMARNI_VSTUP:
                                            UpdateInputList(CurrentObject, Devices.ListAction.ANALOGOVYPRIM);
                                            break;
                                    }
                                    fabObjInt = null;
                                }
                                else
                                {
                                    // Here the chosen item already has an equation. The panels are
                                    // hidden, a message built from the item text is shown, and the
                                    // selection is cleared, which runs nothing here because the
                                    // handler is detached.
                                    Panel119.Visibility = Visibility.Collapsed;
                                    Panel120.Visibility = Visibility.Collapsed;
                                    String fff = ((ComboBoxItem)ComboBox43.SelectedItem).Content.ToString();
                                    controller.ShowMessage(MessageTexts.ItemLabel + StringTable.Get(228643517) + fff + StringTable.Get(228642830) + MessageTexts.AlreadyExistsText());
                                    ComboBox43.SelectedIndex = -1;
                                }
                            }
                        }
                        ShowObjectData((OBJEKTDATA)CurrentObject);
                    }
                }
                ((ComboBox)sender).SelectionChanged += OnRecordSelectionChanged;
            }
            // Both condition boxes, this one and ComboBox17, store SelectedIndex directly, so list
            // order is the stored code.
            if (sender == DensityConditionsComboBox)
            {
                ((SYSTEMDATA)Tree.Nodes[0].Tag).PodminkyProHutnotu = (byte)DensityConditionsComboBox.SelectedIndex;
            }
            if (sender == ComboBox17)
            {
                ((SYSTEMDATA)Tree.Nodes[0].Tag).PodminkyProSpalneTeplo = (byte)ComboBox17.SelectedIndex;
            }
            if (sender == ComboBox32)
            {
                ((SYSTEMDATA)Tree.Nodes[0].Tag).ArchivFakturaceDen = (byte)(int)((ComboBoxItem)ComboBox32.SelectedItem).Tag;
            }
            if (sender == ComboBox33)
            {
                ((SYSTEMDATA)Tree.Nodes[0].Tag).ArchivFakturaceMesic = (byte)(int)((ComboBoxItem)ComboBox33.SelectedItem).Tag;
            }
            if (sender == ArchivePeriodCombo)
            {
                ((SYSTEMDATA)Tree.Nodes[0].Tag).ArchivFakturacePerioda = (byte)(int)((ComboBoxItem)ArchivePeriodCombo.SelectedItem).Tag;
            }
            // The int Tag is cast to REGIONDST, so the Tag values are the enum's numbers.
            if (sender == ComboBox35)
            {
                ((SYSTEMDATA)Tree.Nodes[0].Tag).RegionDST = (REGIONDST)(int)((ComboBoxItem)ComboBox35.SelectedItem).Tag;
            }
            // ChannelComboBox.Tag carries the TYP of the edited object and decides which address
            // field takes the chosen item. A Tag that is not a TYP, or a TYP with no case, writes
            // nothing, yet the refresh calls below still run.
            if (sender == ChannelComboBox)
            {
                if (ChannelComboBox.Tag != null && ChannelComboBox.SelectedItem != null)
                {
                    if (ChannelComboBox.Tag is TYP)
                    {
                        var selectedItem = (ComboBoxItem)ChannelComboBox.SelectedItem;
                        switch ((TYP)ChannelComboBox.Tag)
                        {
                            case TYP.ROVNICE:
                                ((ROVNICEDATA)CurrentObject).AdresaDatVeliciny =
                                   (uint)((OBJEKTDATA)selectedItem.Tag).Typ +
                                   ((OBJEKTCISLODATA)selectedItem.Tag).Cislo * 256u;
                                break;
                            case TYP.CITACPREP:
                                ((CITACPREPDATA)CurrentObject).AdresaDatCitace =
                                   (uint)((OBJEKTDATA)selectedItem.Tag).Typ +
                                   ((OBJEKTCISLODATA)selectedItem.Tag).Cislo * 256u;
                                break;
                            case TYP.KOMPRES:
                                ((KOMPRESDATA)CurrentObject).AdresaDatPrepoctu =
                                   (uint)((OBJEKTDATA)selectedItem.Tag).Typ +
                                   ((OBJEKTCISLODATA)selectedItem.Tag).Cislo * 256u;
                                break;
                            case TYP.CITACNAHR:
                                ((CITACNAHRDATA)CurrentObject).AdresaDatCitace =
                                   (uint)((OBJEKTDATA)selectedItem.Tag).Typ +
                                   ((OBJEKTCISLODATA)selectedItem.Tag).Cislo * 256u;
                                break;
                            case TYP.CITACKOR:
                                ((CITACKORDATA)CurrentObject).AdresaDatCitace =
                                   (uint)((OBJEKTDATA)selectedItem.Tag).Typ +
                                   ((OBJEKTCISLODATA)selectedItem.Tag).Cislo * 256u;
                                break;
                            case TYP.CITACPREPNAHR:
                                ((CITACPREPNAHRDATA)CurrentObject).AdresaDatCitace =
                                   (uint)((OBJEKTDATA)selectedItem.Tag).Typ +
                                   ((OBJEKTCISLODATA)selectedItem.Tag).Cislo * 256u;
                                break;
                            case TYP.ENERGIE:
                            case TYP.ENERGIE2:
                                ((ENERGIEDATA)CurrentObject).AdresaDatCitace =
                                   (uint)((OBJEKTDATA)selectedItem.Tag).Typ +
                                   ((OBJEKTCISLODATA)selectedItem.Tag).Cislo * 256u;
                                break;
                            case TYP.PRUTOKPREP:
                            case TYP.PRUTOKPREP2:
                                ((PRUTOKPREPDATA)CurrentObject).AdresaDatPrutoku_CitacePrep =
                                   (uint)((OBJEKTDATA)selectedItem.Tag).Typ +
                                   ((OBJEKTCISLODATA)selectedItem.Tag).Cislo * 256u;
                                break;
                            case TYP.DIAGNOSTIKA:
                                // For DIAGNOSTIKA, index 0 stores 0 instead of packing the first
                                // item's Tag. Other items are packed like the rest.
                                if (ChannelComboBox.SelectedIndex == 0)
                                {
                                    ((DIAGNOSTIKADATA)CurrentObject).AdresaDatVelicinyBin1 = 0;
                                }
                                else
                                {
                                    ((DIAGNOSTIKADATA)CurrentObject).AdresaDatVelicinyBin1 =
                                   (uint)((OBJEKTDATA)selectedItem.Tag).Typ +
                                   ((OBJEKTCISLODATA)selectedItem.Tag).Cislo * 256u;
                                }
                                break;
                            case TYP.ANALOGTIMESTAT:
                            case TYP.ANALOGTIMESTAT2:
                                ((ANALOGTIMESTATDATA)CurrentObject).AdresaDatVeliciny =
                                   (uint)((OBJEKTDATA)selectedItem.Tag).Typ +
                                   ((OBJEKTCISLODATA)selectedItem.Tag).Cislo * 256u;
                                break;
                            case TYP.CITACSTAT:
                            case TYP.CITACSTAT2:
                                ((CITACSTATDATA)CurrentObject).AdresaDatVeliciny =
                                   (uint)((OBJEKTDATA)selectedItem.Tag).Typ +
                                   ((OBJEKTCISLODATA)selectedItem.Tag).Cislo * 256u;
                                break;
                            case TYP.CITACROZDIL:
                            case TYP.CITACROZDIL2:
                                ((CITACROZDILDATA)CurrentObject).AdresaDatCitace =
                                   (uint)((OBJEKTDATA)selectedItem.Tag).Typ +
                                   ((OBJEKTCISLODATA)selectedItem.Tag).Cislo * 256u;
                                break;
                            case TYP.CITACTARIF:
                            case TYP.CITACTARIF2:
                                ((CITACTARIFDATA)CurrentObject).AdresaDatCitace =
                                   (uint)((OBJEKTDATA)selectedItem.Tag).Typ +
                                   ((OBJEKTCISLODATA)selectedItem.Tag).Cislo * 256u;
                                break;
                        }
                    }
                    // After the address is written, PrepisDoOdvozeneVeliciny is called with false,
                    // where the digit branches pass true. Counts are then recomputed over the
                    // tree, and the box's items and the object view are refreshed.
                    PrepisDoOdvozeneVeliciny(Tree, ((OBJEKTDATA)CurrentObject).OwnerTreeNodeStructure, false);
                    Tree.VlastnostiParametru.ZjistiPoctyVelicin(Tree);
                    RefreshChannelItems(ChannelComboBox);
                    RefreshObjectView();
                }
            }
            if (sender == ComboBox03)
            {
                if (ComboBox03.Tag != null && ComboBox03.SelectedItem != null)
                {
                    // The object type is read from ChannelComboBox.Tag, while ComboBox03's own Tag
                    // is only tested for null. Only CITACPREP, PRUTOKPREP and DIAGNOSTIKA write a
                    // second address here.
                    object objectType = ChannelComboBox.Tag;
                    if (objectType is TYP)
                    {
                        switch ((TYP)objectType)
                        {
                            case TYP.CITACPREP:
                                ((CITACPREPDATA)CurrentObject).AdresaDatPrepoctu =
                                   (uint)((OBJEKTDATA)((ComboBoxItem)ComboBox03.SelectedItem).Tag).Typ +
                                   ((OBJEKTCISLODATA)((ComboBoxItem)ComboBox03.SelectedItem).Tag).Cislo * 256u;
                                break;
                            case TYP.PRUTOKPREP:
                                ((PRUTOKPREPDATA)CurrentObject).AdresaDatPrepoctu =
                                   (uint)((OBJEKTDATA)((ComboBoxItem)ComboBox03.SelectedItem).Tag).Typ +
                                   ((OBJEKTCISLODATA)((ComboBoxItem)ComboBox03.SelectedItem).Tag).Cislo * 256u;
                                break;
                            case TYP.DIAGNOSTIKA:
                                // Index 0 stores 0 for the second binary address, as
                                // ChannelComboBox does for the first.
                                if (ComboBox03.SelectedIndex == 0)
                                {
                                    ((DIAGNOSTIKADATA)CurrentObject).AdresaDatVelicinyBin2 = 0;
                                }
                                else
                                {
                                    ((DIAGNOSTIKADATA)CurrentObject).AdresaDatVelicinyBin2 =
                                   (uint)((OBJEKTDATA)((ComboBoxItem)ComboBox03.SelectedItem).Tag).Typ +
                                   ((OBJEKTCISLODATA)((ComboBoxItem)ComboBox03.SelectedItem).Tag).Cislo * 256u;
                                }
                                break;
                        }
                    }
                    // Only ComboBox03's items and the view are refreshed here. Unlike the
                    // ChannelComboBox branch, no dependent rewrite or count update runs.
                    RefreshChannelItems(ComboBox03);
                    RefreshObjectView();
                }
            }
            if (sender == ActionComboBox)
            {
                if (ActionComboBox.SelectedItem != null)
                {
                    // A Tag of 5 becomes 5 << 2 = 20 (0001 0100), and & 60 (0011 1100) keeps bits
                    // 2 to 5, so a Tag above 15 is cut: 17 gives 68 & 60 = 4. BitControl &= 195
                    // (1100 0011) clears those bits before the new value is ORed in, which keeps
                    // bits 0, 1, 6 and 7.
                    byte action = Convert.ToByte((int)((ComboBoxItem)ActionComboBox.SelectedItem).Tag);
                    action = (byte)(action << 2 & 60);
                    ((OKNODATA)CurrentObject).BitControl &= 195;
                    ((OKNODATA)CurrentObject).BitControl |= action;
                }
            }
            if (sender == ChangeActionComboBox)
            {
                // The mask &= 199 (1100 0111) clears bits 3 to 5 of AkcePriZmene. The Tag is ORed
                // in unshifted, so its bits land at their own positions.
                if (ChangeActionComboBox.SelectedItem != null)
                {
                    ((OKNODATA)CurrentObject).AkcePriZmene &= 199;
                    ((OKNODATA)CurrentObject).AkcePriZmene |= Convert.ToByte(((ComboBoxItem)ChangeActionComboBox.SelectedItem).Tag);
                }
            }
            if (sender == ComboBox24)
            {
                // RegionPouziti comes from SelectedIndex, so item order follows REGIONPOUZITI.
                // Index 2 also shows a notice. UpdateSyncOptions then runs, and ComboBox29 is
                // refilled from the stored TypSpalneTeploDefaultJednotka.
                if (ComboBox24.SelectedItem != null)
                {
                    ((SYSTEMDATA)Tree.Nodes[0].Tag).RegionPouziti = (REGIONPOUZITI)ComboBox24.SelectedIndex;
                    UpdateRegionItemVisibility();
                    if (ComboBox24.SelectedIndex == 2)
                    {
                        controller.ShowMessage(MessageTexts.RegionNoticeText());
                    }
                    UpdateSyncOptions();
                    FillUnitComboBox(ComboBox29, 144, ((SYSTEMDATA)Tree.Nodes[0].Tag).TypSpalneTeploDefaultJednotka);
                    UpdateFlagVisibility();
                }
            }
            if (sender == ComboBox49)
            {
                if (ComboBox49.SelectedItem != null)
                {
                    // Indexes 0 and 1 both clear the input address and differ only in bit 1 of
                    // BitControl0: 0 clears it (&= 253, 1111 1101) and 1 sets it (|= 2). From
                    // index 2 on, the item's object is packed into the address and the bit is left
                    // as it was.
                    if (ComboBox49.SelectedIndex == 0)
                    {
                        ((MODEMDATA)CurrentObject).AdresaVstBituOvlModemu = 0;
                        ((MODEMDATA)CurrentObject).BitControl0 &= 253;
                    }
                    if (ComboBox49.SelectedIndex == 1)
                    {
                        ((MODEMDATA)CurrentObject).AdresaVstBituOvlModemu = 0;
                        ((MODEMDATA)CurrentObject).BitControl0 |= 2;
                    }
                    if (ComboBox49.SelectedIndex > 1)
                    {
                        ((MODEMDATA)CurrentObject).AdresaVstBituOvlModemu = ((OBJEKTCISLODATA)((ComboBoxItem)ComboBox49.SelectedItem).Tag).Cislo * 256u + (uint)((OBJEKTDATA)((ComboBoxItem)ComboBox49.SelectedItem).Tag).Typ;
                    }
                }
            }
            // Index 0 stores 0. Any other item's object is packed as Cislo * 256 + Typ.
            if (sender == ComboBox50)
            {
                if (ComboBox50.SelectedItem != null)
                {
                    if (ComboBox50.SelectedIndex == 0)
                    {
                        ((MODEMDATA)CurrentObject).AdresaVystBituOvlModemu = 0;
                    }
                    else
                    {
                        ((MODEMDATA)CurrentObject).AdresaVystBituOvlModemu = ((OBJEKTCISLODATA)((ComboBoxItem)ComboBox50.SelectedItem).Tag).Cislo * 256u + (uint)((OBJEKTDATA)((ComboBoxItem)ComboBox50.SelectedItem).Tag).Typ;
                    }
                }
            }
            // This inheritance check guards only the ComboBox01 block.
            if (CurrentObject != null && JeTridaZdedena(((OBJEKTDATA)CurrentObject).GetType(), StringTable.Get(228645416)))
            {
                if (sender == ComboBox01)
                {
                    if (ComboBox01.SelectedItem != null)
                    {
                        // The old number is kept so it can be passed to ProhodZavislost together
                        // with the new one, and picking the same number does nothing. After the
                        // store, the number list and the tree-wide number occupancy are refreshed
                        // before ProhodZavislost runs.
                        var previousNumber = ((OBJEKTCISLODATA)CurrentObject).Cislo;
                        if (previousNumber != Convert.ToByte(((ComboBoxItem)ComboBox01.SelectedItem).Tag))
                        {
                            ((OBJEKTCISLODATA)CurrentObject).Cislo = Convert.ToByte(((ComboBoxItem)ComboBox01.SelectedItem).Tag);
                            RefreshNumberItems();
                            Tree.VlastnostiParametru.ZjistiObsazeniCisel(Tree);
                            ProhodZavislost((OBJEKTDATA)CurrentObject, previousNumber, Convert.ToByte(((ComboBoxItem)ComboBox01.SelectedItem).Tag));
                            RefreshObjectView();
                        }
                    }
                }
            }
            if (sender == ComboBox15)
            {
                // BitControl &= 231 (1110 0111) clears bits 3 and 4, and then the Tag, unboxed as
                // byte, is ORed in, so a Tag of 8 sets bit 3.
                if (ComboBox15.SelectedItem != null && JeTridaZdedena(((OBJEKTDATA)CurrentObject).GetType(), StringTable.Get(228630210)))
                {
                    ((ZARIZENIDATA)CurrentObject).BitControl &= 231;
                    ((ZARIZENIDATA)CurrentObject).BitControl |= (byte)((ComboBoxItem)ComboBox15.SelectedItem).Tag;
                    // The new device name is shown in two places: the selected tree item's header,
                    // whose second child must be a TextBlock, and the details group header.
                    string deviceName = DejNazevZarizeni(Tree.SelectedNode.Tag, 0);
                    ((TextBlock)((StackPanel)((TreeViewItem)TreeView01.SelectedItem).Header).Children[1]).Text = deviceName;
                    DetailsGroup.Header = deviceName;
                    Tree.VlastnostiParametru.ZjistiPoctyVelicin(Tree);
                    // The handler is detached while LoadDeviceData reloads the record, so any
                    // selection it sets on ComboBox15 does not run this branch again.
                    ComboBox15.SelectionChanged -= OnRecordSelectionChanged;
                    LoadDeviceData((ZARIZENIDATA)CurrentObject);
                    ComboBox15.SelectionChanged += OnRecordSelectionChanged;
                }
            }
            // Convert.ToByte accepts a Tag of any convertible type, unlike the (byte)(int)
            // unboxing used elsewhere. The same goes for ComboBox37, ChannelCombo and the later
            // Convert.ToByte blocks.
            if (sender == ComboBox26)
            {
                if (ComboBox26.SelectedItem != null)
                {
                    ((SYSTEMDATA)Tree.Nodes[0].Tag).JazykPristroje = Convert.ToByte(((ComboBoxItem)ComboBox26.SelectedItem).Tag);
                }
            }
            if (sender == ComboBox37)
            {
                if (ComboBox37.SelectedItem != null)
                {
                    ((SYSTEMDATA)Tree.Nodes[0].Tag).CasHlavnihoMenu = Convert.ToByte(((ComboBoxItem)ComboBox37.SelectedItem).Tag);
                }
            }
            if (sender == ChannelCombo)
            {
                if (ChannelCombo.SelectedItem != null)
                {
                    ((SYSTEMDATA)Tree.Nodes[0].Tag).CasIRHlavice = Convert.ToByte(((ComboBoxItem)ChannelCombo.SelectedItem).Tag);
                }
            }
            if (sender == ComboBox39)
            {
                // The mask &= 243 (1111 0011) clears bits 2 and 3, and Tag << 2 moves the value
                // there, so a Tag of 2 gives 8 and sets bit 3.
                if (ComboBox39.SelectedItem != null)
                {
                    ((SYSTEMDATA)Tree.Nodes[0].Tag).BitControl &= 243;
                    ((SYSTEMDATA)Tree.Nodes[0].Tag).BitControl |= (byte)(Convert.ToByte(((ComboBoxItem)ComboBox39.SelectedItem).Tag) << 2);
                }
            }
            if (sender == ComboBox36)
            {
                if (ComboBox36.SelectedItem != null)
                {
                    // Index 0 stores 0. Any other item's object is packed as Cislo * 256 + Typ.
                    if (ComboBox36.SelectedIndex == 0)
                    {
                        ((SYSTEMDATA)Tree.Nodes[0].Tag).AdresaBituChybaSite = 0;
                    }
                    else
                    {
                        ((SYSTEMDATA)Tree.Nodes[0].Tag).AdresaBituChybaSite = ((OBJEKTCISLODATA)((ComboBoxItem)ComboBox36.SelectedItem).Tag).Cislo * 256u + (uint)((OBJEKTDATA)((ComboBoxItem)ComboBox36.SelectedItem).Tag).Typ;
                    }
                }
            }
            if (sender == ComboBox55)
            {
                if (ComboBox55.SelectedItem != null)
                {
                    ((CITACTARIFDATA)CurrentObject).Tarif = Convert.ToByte(((ComboBoxItem)ComboBox55.SelectedItem).Tag);
                }
            }
            if (sender == ComboBox10)
            {
                if (ComboBox10.SelectedItem != null)
                {
                    ((CITACDATA)CurrentObject).TypPlynomeru = Convert.ToByte(((ComboBoxItem)ComboBox10.SelectedItem).Tag);
                }
            }
            if (sender == ComboBox11)
            {
                // The mask & 159 (1001 1111) clears bits 5 and 6, and then Tag << 5 places the
                // value there, so a Tag of 3 gives 96 and sets both bits.
                if (ComboBox11.SelectedItem != null)
                {
                    ((CITACNAHRDATA)CurrentObject).BitControl = (byte)(((CITACNAHRDATA)CurrentObject).BitControl & 159);
                    ((CITACNAHRDATA)CurrentObject).BitControl = Convert.ToByte(((CITACNAHRDATA)CurrentObject).BitControl | (Convert.ToByte(((ComboBoxItem)ComboBox11.SelectedItem).Tag) << 5));
                }
            }

            if (sender == ComboBox60)
            {
                if (ComboBox60.SelectedItem != null)
                {
                    ((FTPKLIENTDATA)CurrentObject).FormatStruktury = Convert.ToByte(((ComboBoxItem)ComboBox60.SelectedItem).Tag);
                }
            }
            if (sender == ComboBox61)
            {
                if (ComboBox61.SelectedItem != null)
                {
                    ((SYNCHRCASUDATA)CurrentObject).Mod = Convert.ToByte(((ComboBoxItem)ComboBox61.SelectedItem).Tag);
                    // UpdateSyncOptions runs after the mode is stored, as it also does after a
                    // region change.
                    UpdateSyncOptions();
                }
            }
            if (sender == ComboBox14)
            {
                if (ComboBox14.SelectedItem != null)// adresa nesmí být větší než 10
                {
                    // Above 10 a message is shown, but the flow still goes on to the confirmation
                    // question.
                    if (Convert.ToByte(((ComboBoxItem)ComboBox14.SelectedItem).Tag) > 10)
                    {
                        controller.ShowMessage(MessageTexts.AddressTooHighText() + MessageTexts.AddressLimitText() + StringTable.Get(228643394));
                    }

                    // On Yes, the chosen address and the record's VyrobniCislo go into
                    // readParameters[0] and [1] for ReadDataAsync, and the address is not stored
                    // into the record here. On No, the address is written into the record and the
                    // record is redisplayed.
                    if (controller.AskQuestion(MessageTexts.ConfirmAddressChangeText()) == MessageBoxResult.Yes)
                    {
                        readParameters[0] = Convert.ToByte(((ComboBoxItem)ComboBox14.SelectedItem).Tag);
                        readParameters[1] = ((TLAKELGASDATA)CurrentObject).VyrobniCislo;

                        // At this await, control returns to the UI dispatcher. The record is
                        // redisplayed after the read only if dataObject is SUCCESS.
                        structReadData readResult = await ReadDataAsync(readParameters);
                        if ((TYPEERRORCOMMUNICATION)readResult.dataObject == TYPEERRORCOMMUNICATION.SUCCESS)
                        {
                            //Vpise adresu z pristroje
                            ShowObjectData((OBJEKTDATA)CurrentObject);
                        }
                    }
                    else
                    {
                        ((DISPLAYDATA)(TLAKELGASDATA)CurrentObject).Adresa = Convert.ToByte(((ComboBoxItem)ComboBox14.SelectedItem).Tag);
                        ShowObjectData((OBJEKTDATA)CurrentObject);//Vypise adresu z ComboBox Control
                    }

                }

            }

            // ComboBox62, BaudRateComboBox, ComboBox64 and ComboBox65 store their item's Tag
            // through Convert.ToByte into the Modbus device record, each after a null check.
            if (sender == ComboBox62)
            {
                if (ComboBox62.SelectedItem != null)
                {
                    ((DISPLAYDATA)(PRISTROJMODBUSDATA)CurrentObject).Adresa = Convert.ToByte(((ComboBoxItem)ComboBox62.SelectedItem).Tag);
                }
            }
            if (sender == BaudRateComboBox)
            {
                if (BaudRateComboBox.SelectedItem != null)
                {
                    ((PRISTROJMODBUSDATA)CurrentObject).RychlostRS232 = Convert.ToByte(((ComboBoxItem)BaudRateComboBox.SelectedItem).Tag);
                }
            }
            if (sender == ComboBox64)
            {
                if (ComboBox64.SelectedItem != null)
                {
                    ((PRISTROJMODBUSDATA)CurrentObject).StopBits = Convert.ToByte(((ComboBoxItem)ComboBox64.SelectedItem).Tag);
                }
            }
            if (sender == ComboBox65)
            {
                if (ComboBox65.SelectedItem != null)
                {
                    ((PRISTROJMODBUSDATA)CurrentObject).Parity = Convert.ToByte(((ComboBoxItem)ComboBox65.SelectedItem).Tag);
                }
            }

        }

    }
}
