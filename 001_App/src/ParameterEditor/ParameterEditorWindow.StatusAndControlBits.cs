/*
 * Builds and refreshes the status-bit checkbox lists of the parameter editor window, and keeps an
 * object's control bits consistent with its input and encoder settings. PopulateBitLists rebuilds
 * ErrorList and ListView10 from the EntityFabric.BityStatusu table when called with false. In both
 * cases it then reads the mask pair chosen by Radio09, AlarmRadio or Radio11 from the selected
 * tree node and passes it to UpdateItemStates, which ticks, labels and enables each row.
 * NormalizeControlBits works on CurrentObject: it clears the 32 and 64 bits of BitControl when
 * IsEncoderSetupInvalid reports a mismatch, applies rules based on the parent type, and finishes
 * with RefreshObjectRelations. BuildBindingState, IsSpecialOem and CanEditObject are small
 * predicates over object types, the OEM value and lock flags.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace ParameterEditor
{
	public sealed partial class ParameterEditorWindow : Window
	{
		internal void PopulateBitLists(bool bEnable)
		{
            int iSlot, iColor;
            // maska0 carries bits 0 to 31 and maska1 carries bits 32 and up, matching the split
            // UpdateItemStates uses. Both stay zero when none of the three radio buttons is
            // checked, which leaves every box unticked.
            ulong maska0 = 0;
            ulong maska1 = 0;
            // iColor picks the row of the two-dimensional BityStatusu table; each column (slot) in
            // that row is one candidate status bit or null.
            iColor = EntityFabric.VerzeProMaticiBityStatusu(Tree.KonstParametry);

            // Both metrology masks stay zero unless the root node's type has MetrologickyPristroj
            // set, and the low mask also needs Umi_ELCOR3 for that type. Their non-zero bits later
            // give rows state 1 when Radio09 is checked.
            ulong MaskaMetrologChybELCOR3 = 0;
            ulong MaskaMetrologChybELCOR31 = 0;
            if (EntityFabric.DejVlastnostiTypu(Tree.Nodes[0].Tag.Typ).MetrologickyPristroj)
            {
                if (EntityFabric.Umi_ELCOR3(((OBJEKTDATA)Tree.Nodes[0].Tag).Typ))
                {
                    MaskaMetrologChybELCOR3 = KONST.t_MASKA_METROLOG_ELCOR3;
                }
                MaskaMetrologChybELCOR31 = KONST.t_MASKA1_METROLOG_ELCOR3;
            }


            // Rows are rebuilt only when bEnable is false; with true the existing rows are kept
            // and only their ticks, labels and enabled state are refreshed below.
            if (!bEnable)
            {
                // Both lists are emptied before rebuilding, so repeated calls do not stack
                // duplicate rows.
                ErrorList.Items.Clear();
                ListView10.Items.Clear();

                for (iSlot = 0; iSlot < EntityFabric.BityStatusu.GetLength(1); iSlot++)
                {
                    // Outside loading, bits with order 48 or higher are hidden for types without
                    // Umi_ELCOR3, while Umi_ELCOR3 types hide only 48 to 57. The null check comes
                    // first, so the PoradiBitu reads never touch an empty slot. During loading
                    // this filter is skipped.
                    if (!isLoading && (EntityFabric.BityStatusu[iColor, iSlot] != null) &&
                        ((!EntityFabric.Umi_ELCOR3(((OBJEKTDATA)Tree.Nodes[0].Tag).Typ) && EntityFabric.BityStatusu[iColor, iSlot].PoradiBitu >= 48) ||
                        ((EntityFabric.Umi_ELCOR3(((OBJEKTDATA)Tree.Nodes[0].Tag).Typ)) && (EntityFabric.BityStatusu[iColor, iSlot].PoradiBitu >= 48) && (EntityFabric.BityStatusu[iColor, iSlot].PoradiBitu <= 57))))
                    {
                        continue;
                    }
                    // Empty slots, and bits that ExistenceStavovehoBituPristroje marks as absent
                    // for this device, get no row.
                    if ((EntityFabric.BityStatusu[iColor, iSlot] == null) || (!EntityFabric.ExistenceStavovehoBituPristroje[EntityFabric.PoradiPristrojeExistenceBitu(Tree.KonstParametry), EntityFabric.BityStatusu[iColor, iSlot].PoradiBitu]))
                    {
                        continue;
                    }
                    CheckBox chckbox = new System.Windows.Controls.CheckBox();          // kontajner pro label a chceckbox
                    chckbox.Margin = new System.Windows.Thickness(0, 0, 10, 0);

                    chckbox.Checked += new RoutedEventHandler(BitCheckedChanged);
                    chckbox.Unchecked += new RoutedEventHandler(BitCheckedChanged);

                    Label lblstavbit = new System.Windows.Controls.Label();
                    lblstavbit.Margin = new System.Windows.Thickness(0, 0, 0, 0);


                    StackPanel sp = new StackPanel();
                    sp.Orientation = Orientation.Horizontal;
                    // The checkbox must be child 0 and the label child 1, because UpdateItemStates
                    // reads them back by these indexes and casts accordingly.
                    sp.Children.Add(chckbox);
                    sp.Children.Add(lblstavbit);

                    ListViewItem ITEM = new ListViewItem();
                    ITEM.Content = sp;
                    // The checkbox's Tag holds its own row item, and the row's Tag later holds the
                    // ListEntry.
                    chckbox.Tag = ITEM;

                    ListEntry vm2 = new ListEntry();
                    // Bits flagged StavovyBitJeChyba go to ErrorList, and all others go to
                    // ListView10.
                    if ((EntityFabric.BityStatusu[iColor, iSlot].StavovyBitJeChyba))
                    {
                        ErrorList.Items.Add(ITEM);
                    }
                    else
                    {
                        ListView10.Items.Add(ITEM);
                    }

                    // METROLOGICKA CHYBA VDOLNI PANELU jestli neni chyba a je povolena tak zaskrtni
                    if (Radio09.IsChecked == true &&
                        ((EntityFabric.BityStatusu[iColor, iSlot].PoradiBitu < 32 && (ulong)((Int64)MaskaMetrologChybELCOR3 & (1 << (Int32)EntityFabric.BityStatusu[iColor, iSlot].PoradiBitu)) > 0) ||
                        (EntityFabric.BityStatusu[iColor, iSlot].PoradiBitu >= 32 && (((Int64)MaskaMetrologChybELCOR31 & (1 << (Int32)EntityFabric.BityStatusu[iColor, iSlot].PoradiBitu - 32))) != 0)))
                    {
                        // State 1 marks a row that UpdateItemStates will disable. Bits below 32
                        // test the low metrology mask, and the rest test the high one shifted down
                        // by 32; for example, bit 35 tests bit 3 of MaskaMetrologChybELCOR31.
                        vm2.nastavStav(1);
                    }
                    else
                    {
                        vm2.nastavStav(0);
                    }


                    // The label text is looked up by NazevTextu here but is only written into the
                    // Label by UpdateItemStates. Tag keeps the bit order that selects the mask
                    // bit.
                    vm2.Name = EntityFabric.resourceManager.GetString(EntityFabric.BityStatusu[iColor, iSlot].NazevTextu);
                    vm2.Tag = EntityFabric.BityStatusu[iColor, iSlot].PoradiBitu;
                    ITEM.Tag = vm2;
                }
            }


            // These checks are independent, so if more than one were checked the later one would
            // win. The selected node's Tag must be DIAGNOSTIKADATA or the cast throws.
            if (Radio09.IsChecked == true)
            {
                maska0 = ((DIAGNOSTIKADATA)Tree.SelectedNode.Tag).MaskaStatusu0;
                maska1 = ((DIAGNOSTIKADATA)Tree.SelectedNode.Tag).MaskaStatusu1;
            }

            if (AlarmRadio.IsChecked == true)
            {
                maska0 = ((DIAGNOSTIKADATA)Tree.SelectedNode.Tag).MaskaAlarm0;
                maska1 = ((DIAGNOSTIKADATA)Tree.SelectedNode.Tag).MaskaAlarm1;
            }
            if (Radio11.IsChecked == true)
            {
                maska0 = ((DIAGNOSTIKADATA)Tree.SelectedNode.Tag).MaskaVolat0;
                maska1 = ((DIAGNOSTIKADATA)Tree.SelectedNode.Tag).MaskaVolat1;
            }

            UpdateItemStates(ErrorList, maska0, maska1);
            UpdateItemStates(ListView10, maska0, maska1);
        }

        /// <summary> nastavi  oznaceni checkboxu v listview podele bitove masky</summary>
        private void UpdateItemStates(ListView a_lw_lst, ulong a_ulong_maska0, ulong a_ulong_maska1)
        {
            // Works only on rows built by PopulateBitLists, whose Tag is a ListEntry holding the
            // bit order and whose Content is the checkbox-label StackPanel. For itag 5 the tick is
            // bit 5 of maska0; for itag 40 it is bit 8 of maska1.
            for (int iindex = 0; iindex < a_lw_lst.Items.Count; iindex++)
            {
                //nastaveni priznaku Checkboxu na zaklade aktualni bitove masky
                int itag = (Int32)((ListEntry)((ListViewItem)a_lw_lst.Items[iindex]).Tag).Tag;
                ((CheckBox)((StackPanel)((ListViewItem)a_lw_lst.Items[iindex]).Content).Children[0]).IsChecked = (itag < 32 ? ((a_ulong_maska0 >> itag) & 1) : ((a_ulong_maska1 >> (itag - 32)) & 1)) != 0;
                ((Label)((StackPanel)((ListViewItem)a_lw_lst.Items[iindex]).Content).Children[1]).Content = ((ListEntry)((ListViewItem)a_lw_lst.Items[iindex]).Tag).Name;
                // Rows with state 0 stay editable. Any other state, such as the 1 set for
                // metrology bits, disables the row while still showing its tick.
                if (((ListEntry)((ListViewItem)a_lw_lst.Items[iindex]).Tag).stav() == 0)
                {
                    ((ListViewItem)a_lw_lst.Items[iindex]).IsEnabled = true;
                }
                else
                {
                    ((ListViewItem)a_lw_lst.Items[iindex]).IsEnabled = false;
                }
            }
        }

        private BindingState BuildBindingState(object source)
        {
            // Starting from default means that, unless source passes the JeTridaZdedena check and
            // has a Parent, every field keeps its default and IsReadOnly is false.
            BindingState state = default(BindingState);
            if (EntityFabric.JeTridaZdedena(source.GetType(), Strings.Get(228636949)) && ((OBJEKTDATA)source).Parent != null)
            {
                OBJEKTDATA obj = (OBJEKTDATA)source;
                state.ParentType = obj.Parent.OwnerTreeNodeStructure.Tag.Typ;
                state.ParentIsSubsystem = EntityFabric.DejVlastnostiTypu(state.ParentType).JePodsystem;
                state.ParentIsDevice = EntityFabric.DejVlastnostiTypu(state.ParentType).JePristroj;
                // IsReadOnly is computed only for nodes at tree level 2 and stays false elsewhere.
                // At that level, the lock or read-only mode forces it true regardless of type.
                if (obj.OwnerTreeNodeStructure.Level == 2)
                {
                    // Under a non-subsystem parent, an object that is not a special type is
                    // read-only, while a special one is read-only only if its type is one of the
                    // six listed.
                    state.IsReadOnly = (!state.ParentIsSubsystem &&
                        (!ObjectTypeChecks.IsSpecialType(source) ||
                         obj.Typ == (TYP)60 || obj.Typ == (TYP)48 || obj.Typ == (TYP)67 ||
                         obj.Typ == (TYP)34 || obj.Typ == (TYP)35 || obj.Typ == (TYP)141))
                        || controller.IsLocked || isReadOnlyMode;
                }
            }
            return state;
        }

        private bool IsSpecialOem()
        {
            // True only for OEM values 6 and 7.
            return Tree.KonstParametry.oem == (OEM_Version)6 || Tree.KonstParametry.oem == (OEM_Version)7;
        }

        private bool CanEditObject(OBJEKTDATA obj, bool isSubsystem, bool isDevice)
        {
            // Editable only when the parent is neither subsystem nor device, the object is not a
            // special type, and its type is none of 60, 63, 87 and 35. The two parent flags come
            // from the caller.
            return !isSubsystem && !isDevice &&
                   !ObjectTypeChecks.IsSpecialType(obj) &&
                   obj.Typ != (TYP)60 && obj.Typ != (TYP)63 && obj.Typ != (TYP)87 && obj.Typ != (TYP)35;
        }

        internal void NormalizeControlBits()
        {
            // Nothing is normalized while no category is selected.
            if (CategoryComboBox.SelectedItem == null)
            {
                return;
            }

            // CurrentObject must be both OBJEKTDATA and VELICINADATA or these casts throw. Types
            // 53 and 34 are further cast to CITACDATA and PRUTOKDATA.
            OBJEKTDATA obj = (OBJEKTDATA)CurrentObject;
            VELICINADATA quantity = (VELICINADATA)CurrentObject;

            bool resetCounter = false;
            if (obj.Typ == (TYP)53)
            {
                CITACDATA counter = (CITACDATA)CurrentObject;
                resetCounter = IsEncoderSetupInvalid(counter.TypEncoderu, quantity);
            }
            if (resetCounter)
            {
                // 223 clears the 32 bit and 191 clears the 64 bit, the two bits
                // IsEncoderSetupInvalid tests. TypEncoderu is reset to 0 with them; for example,
                // BitControl 96 becomes 0.
                quantity.BitControl &= 223;
                quantity.BitControl &= 191;
                ((CITACDATA)CurrentObject).TypEncoderu = 0;
            }

            bool resetFlow = false;
            if (obj.Typ == (TYP)34)
            {
                PRUTOKDATA flow = (PRUTOKDATA)CurrentObject;
                resetFlow = IsEncoderSetupInvalid(flow.TypEncoderu, quantity);
            }
            if (resetFlow)
            {
                quantity.BitControl &= 223;
                quantity.BitControl &= 191;
                ((PRUTOKDATA)CurrentObject).TypEncoderu = 0;
            }

            // The remaining rules depend on the parent tree node's type and on the input index
            // Vstup.
            TYP parentType = ((OBJEKTDATA)quantity).OwnerTreeNodeStructure.Parent.Tag.Typ;
            if (parentType == (TYP)129)
            {
                if (quantity.Vstup == 2)
                {
                    quantity.BitControl &= 191;
                }
            }
            else if (parentType == (TYP)132 || parentType == (TYP)135)
            {
                if (quantity.Vstup == 3)
                {
                    quantity.BitControl &= 191;
                }
            }
            else if (parentType == (TYP)140)
            {
                // For parent type 140, inputs 1 and 5 to 7 lose the 64 bit and inputs 0 and 1 gain
                // the 32 bit, so input 1 ends with 32 set and 64 cleared.
                if (quantity.Vstup == 1 || (quantity.Vstup >= 5 && quantity.Vstup <= 7))
                {
                    quantity.BitControl &= 191;
                }
                if (quantity.Vstup == 0 || quantity.Vstup == 1)
                {
                    quantity.BitControl |= 32;
                }
            }
            else
            {
                // Any other parent type clears the 64 bit on odd inputs; for example, Vstup 3 with
                // BitControl 96 leaves 32.
                if (quantity.Vstup % 2 == 1)
                {
                    quantity.BitControl &= 191;
                }
            }

            // Called last so the routines it runs see the adjusted BitControl and TypEncoderu.
            RefreshObjectRelations((OBJEKTDATA)CurrentObject);
        }

        /// <summary>
        /// Returns true when Vstup reaches the parent device's limit for the current mode. That
        /// limit is PocetEnkoder with an encoder set, PocetVstupuNamurVF with no encoder and only
        /// the 32 bit set, and PocetVstupuWiegandVF with no encoder and both bits set. With no
        /// encoder and the 32 bit clear, it returns false for any Vstup.
        /// </summary>
        private static bool IsEncoderSetupInvalid(TYPENKODERU encoderType, VELICINADATA quantity)
        {
            OBJEKTDATA obj = quantity;
            // For example, a parent with PocetEnkoder 2 allows Vstup 0 and 1, so Vstup 2 with an
            // encoder set is invalid.
            if (encoderType > 0 && quantity.Vstup >= EntityFabric.DejVlastnostiZarizeni(obj.OwnerTreeNodeStructure.Parent.Tag.Typ).PocetEnkoder)
            {
                return true;
            }
            if (encoderType == 0 && (quantity.BitControl & 32) == 32 && (quantity.BitControl & 64) != 64 &&
                quantity.Vstup >= EntityFabric.DejVlastnostiZarizeni(obj.OwnerTreeNodeStructure.Parent.Tag.Typ).PocetVstupuNamurVF)
            {
                return true;
            }
            return encoderType == 0 && (quantity.BitControl & 32) == 32 && (quantity.BitControl & 64) == 64 &&
                   quantity.Vstup >= EntityFabric.DejVlastnostiZarizeni(obj.OwnerTreeNodeStructure.Parent.Tag.Typ).PocetVstupuWiegandVF;
        }

        internal void RefreshObjectRelations(OBJEKTDATA obj)
        {
            // Runs these EntityFabric routines in a fixed order on the object and its tree node,
            // passing true to the last four; the last one also receives the whole Tree.
            EntityFabric.VypoctiCitacDigit(obj);
            EntityFabric.ExistujeParovyCitacSmerPrutok(obj.OwnerTreeNodeStructure, true);
            EntityFabric.ExistujeParovyCitacSmerCitac(obj.OwnerTreeNodeStructure, true);
            EntityFabric.ExistujeParovyCitacKorCitacPrutok(obj.OwnerTreeNodeStructure, true);
            EntityFabric.PrepisDoOdvozeneVeliciny(Tree, obj.OwnerTreeNodeStructure, true);
        }
	}
}
