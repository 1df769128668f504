/*
 * Shows a device's diagnostic error and warning bits as checkbox lists and formats two-part status
 * lines. It also clears counter and flow input settings that the parent device node cannot
 * support. ShowDiagnostics picks one severity dictionary and uses FillBitList to build the rows,
 * then RefreshBitStates to set their checks, texts and enabled state. Each checkbox finds its bit
 * index through its ListViewItem's DisplayItem. NormalizeInputFlags resets unsupported encoder and
 * input bits, then calls RecalculateDerived except when the parent is TSAU.
 */
using Telves.Comms.Core;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;
using System.Windows.Threading;
using System.Runtime.CompilerServices;
using CommonCore;

namespace App {
    /// <summary>
    /// Interaction logic for ParameterWindow.xaml
    /// </summary>
    public sealed partial class ParameterWindow : Window {
        /// <summary>
        /// Rebuilds the text as a black label with a string table separator, followed by the value
        /// in green. The second pair is appended only when both secondLabel and secondValue differ
        /// from string.Empty.
        /// </summary>
        internal void ShowStatusText(TextBlock textBlock, string label, string value,
          string secondLabel, string secondValue) {
            textBlock.Inlines.Clear();
            textBlock.Inlines.Add(new Run(label + StringTable.Get(-434671496)) { Foreground = Brushes.Black });
            textBlock.Inlines.Add(new Run(value) { Foreground = Brushes.Green });
            if(secondLabel != string.Empty && secondValue != string.Empty) {
                textBlock.Inlines.Add(new Run(StringTable.Get(-434671608) + secondLabel + StringTable.Get(-434671496)) { Foreground = Brushes.Black });
                textBlock.Inlines.Add(new Run(secondValue) { Foreground = Brushes.Green });
            }
            textBlock.Margin = new Thickness(5, 0, 0, 0);
        }
        /// <summary>
        /// Acts only when the radio button has focus, so a change made from code to an unfocused
        /// button does not rebuild the lists.
        /// </summary>
        private void OnStatusRadioChecked(object sender, RoutedEventArgs e) {
            if(((RadioButton)sender).IsFocused) {
                this.ShowDiagnostics(false);
            }
        }
        /// <summary>
        /// The focus check keeps RefreshBitStates from calling ToggleStatusBit when it sets
        /// IsChecked on an unfocused box. The index is found by following CheckBox.Tag to the
        /// ListViewItem, then its DisplayItem, then that tag's Tag (PoradiBitu).
        /// </summary>
        private void OnBitCheckChanged(object sender, RoutedEventArgs e) {
            if(((CheckBox)sender).IsFocused) {
                Int32 bitIndex = (Int32)((DisplayItem)(((ListViewItem)(((CheckBox)sender)).Tag)).Tag).Tag;
                this.ToggleStatusBit((CheckBox)sender, bitIndex);
            }
        }
        /// <summary>
        /// Clears the list and adds one row per dictionary entry, in enumeration order, each with a
        /// checkbox and an empty label. The label text and check state are set later by
        /// RefreshBitStates.
        /// </summary>
        internal void FillBitList(ListView listView, Dictionary<int, INFORMACEBITUSTATUSU> bits) {
            CheckBox checkBox;
            listView.Items.Clear();
            foreach(var bit in bits) {
                var panel = new StackPanel() { Orientation = Orientation.Horizontal };
                checkBox = new CheckBox();
                checkBox.Margin = new Thickness(0, 0, 10, 0);
                checkBox.Checked += OnBitCheckChanged;
                checkBox.Unchecked += OnBitCheckChanged;
                var label = new Label();
                label.Margin = new Thickness(0, 0, 0, 0);
                panel.Children.Add(checkBox);
                panel.Children.Add(label);
                var listItem = new ListViewItem();
                listItem.Content = panel;
                var bitTag = new DisplayItem();
                bitTag.Name = bit.Value.NazevLng;
                // RefreshBitStates looks the bit up by this value, so each dictionary key must
                // equal its PoradiBitu or the lookup throws.
                bitTag.Tag = bit.Value.PoradiBitu;
                listItem.Tag = bitTag;
                listView.Items.Add(listItem);
                // The back link from box to row is what OnBitCheckChanged follows to get the bit
                // index.
                checkBox.Tag = listItem;
            }
        }
        private void RefreshBitStates(ListView listView, Dictionary<int, INFORMACEBITUSTATUSU> bits) {
            // Copies Stav, NazevLng and Enable for each row. It relies on the rows having been
            // built from a dictionary with the same keys.
            for(Int32 index = 0; index < listView.Items.Count; index++) {
                var key = (Int32)((DisplayItem)(((ListViewItem)(listView.Items[index])).Tag)).Tag;
                ((CheckBox)((StackPanel)(((ListViewItem)(listView.Items[index])).Content)).Children[0]).IsChecked = bits[key].Stav;
                ((Label)((StackPanel)(((ListViewItem)(listView.Items[index])).Content)).Children[1]).Content = bits[key].NazevLng;
                ((ListViewItem)(listView.Items[index])).IsEnabled = bits[key].Enable;
            }
        }
        /// <summary>
        /// Does nothing when no TYP_DIAGNOSTIKA object with number 0 is found. When refreshOnly is
        /// true, the existing rows are updated in place, which assumes they were built for the same
        /// severity.
        /// </summary>
        internal void ShowDiagnostics(bool refreshOnly) {
            DIAGNOSTIC_STATUS status;
            var diagnostics = (DIAGNOSTIKADATA)ParamTree.FindObjectTypCislo(TYP.TYP_DIAGNOSTIKA, 0);
            if(diagnostics != null) {
                // SMRT is the default when no radio is checked. The checks run in sequence, so a
                // later checked radio overrides an earlier one: CautionStatusRadio selects
                // POZOR and WarningStatusRadio selects CHYBA.
                status = DIAGNOSTIC_STATUS.SMRT;
                if(OkStatusRadio.IsChecked == true) {
                    status = DIAGNOSTIC_STATUS.SMRT;
                } if(CautionStatusRadio.IsChecked == true) {
                    status = DIAGNOSTIC_STATUS.POZOR;
                } if(WarningStatusRadio.IsChecked == true) {
                    status = DIAGNOSTIC_STATUS.CHYBA;
                }
                if(!refreshOnly) {
                    FillBitList(ErrorsList, diagnostics.Errors[status]);
                    FillBitList(WarningsList, diagnostics.Warnings[status]);
                }
                RefreshBitStates(ErrorsList, diagnostics.Errors[status]);
                RefreshBitStates(WarningsList, diagnostics.Warnings[status]);
            }
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, each block's condition is three alternatives.
        /// First, an encoder type other than both BEZ_ENCODERU kinds with Vstup &gt;= PocetEnkoder.
        /// Second, BEZ_ENCODERU with VF on and no Wiegand direction, with Vstup &gt;=
        /// PocetVstupuNamurVF. Third, the same with Wiegand direction, checked against
        /// PocetVstupuWiegandVF. For example, PocetEnkoder 2 with Vstup 2 matches the first case.
        /// </summary>
        internal void NormalizeInputFlags() {
            var quantity = (VELICINADATA)currentObject;
            if((currentObject.Typ == TYP.TYP_CITAC && ((currentObject as CITACDATA).TypEncoderu != TYPENKODERU.BEZ_ENCODERU)
                 && (currentObject as CITACDATA).TypEncoderu != TYPENKODERU.BEZ_ENCODERU_PLUS_ENCODEROVA_LISTA && quantity.Vstup >= quantity.OwnerTreeNodeStructure.Parent.Tag.AttribZarizeni.PocetEnkoder
                 || currentObject.Typ == TYP.TYP_CITAC && (currentObject as CITACDATA).TypEncoderu == TYPENKODERU.BEZ_ENCODERU && quantity.Bit_VFVstup
                  && !quantity.Bit_SmerWiegand && quantity.Vstup >= quantity.OwnerTreeNodeStructure.Parent.Tag.AttribZarizeni.PocetVstupuNamurVF
                 || currentObject.Typ == TYP.TYP_CITAC && (currentObject as CITACDATA).TypEncoderu == TYPENKODERU.BEZ_ENCODERU && quantity.Bit_VFVstup
                  && quantity.Bit_SmerWiegand && quantity.Vstup >= quantity.OwnerTreeNodeStructure.Parent.Tag.AttribZarizeni.PocetVstupuWiegandVF)) {
                // Any matching case resets the input to plain: VF and Wiegand direction off,
                // encoder set to BEZ_ENCODERU.
                quantity.Bit_VFVstup = false;
                quantity.Bit_SmerWiegand = false;
                (currentObject as CITACDATA).TypEncoderu = TYPENKODERU.BEZ_ENCODERU;
            } if((currentObject.Typ == TYP.TYP_PRUTOK && ((currentObject as PRUTOKDATA).TypEncoderu != TYPENKODERU.BEZ_ENCODERU)
                 && (currentObject as PRUTOKDATA).TypEncoderu != TYPENKODERU.BEZ_ENCODERU_PLUS_ENCODEROVA_LISTA && quantity.Vstup >= quantity.OwnerTreeNodeStructure.Parent.Tag.AttribZarizeni.PocetEnkoder
                 || currentObject.Typ == TYP.TYP_PRUTOK && (currentObject as PRUTOKDATA).TypEncoderu == TYPENKODERU.BEZ_ENCODERU && quantity.Bit_VFVstup
                  && !quantity.Bit_SmerWiegand && quantity.Vstup >= quantity.OwnerTreeNodeStructure.Parent.Tag.AttribZarizeni.PocetVstupuNamurVF
                 || currentObject.Typ == TYP.TYP_PRUTOK && (currentObject as PRUTOKDATA).TypEncoderu == TYPENKODERU.BEZ_ENCODERU && quantity.Bit_VFVstup
                  && quantity.Bit_SmerWiegand && quantity.Vstup >= quantity.OwnerTreeNodeStructure.Parent.Tag.AttribZarizeni.PocetVstupuWiegandVF)) {
                // Same reset as the counter block, applied to a PRUTOKDATA quantity.
                quantity.Bit_VFVstup = false;
                quantity.Bit_SmerWiegand = false;
                (currentObject as PRUTOKDATA).TypEncoderu = TYPENKODERU.BEZ_ENCODERU;
            } if(quantity.OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.TYP_TSAU) {
                // Under a TSAU parent, input 2 loses Wiegand direction. This branch never calls
                // RecalculateDerived.
                if(quantity.Vstup == 2) {
                    quantity.Bit_SmerWiegand = false;
                }
            }
            else {
                // DIL and VM3K parents clear Wiegand direction on input 3.
                if(Telves.Comms.Core.Enums.In(quantity.OwnerTreeNodeStructure.Parent.Tag.Typ, TYP.TYP_DIL, TYP.TYP_VM3K)) {
                    if(quantity.Vstup == 3) {
                        quantity.Bit_SmerWiegand = false;
                    }
                }

                else if(quantity.OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.TYP_PPIS) {
                    // For PPIS parents, inputs 1 and 5 to 7 lose Wiegand direction, and inputs 0
                    // and 1 always get VF on. Input 1 therefore ends with VF on and direction off.
                    if(quantity.Vstup == 1 || quantity.Vstup >= 5 && quantity.Vstup <= 7) {
                        quantity.Bit_SmerWiegand = false;
                    } if(quantity.Vstup == 0 || quantity.Vstup == 1) {
                        quantity.Bit_VFVstup = true;
                    }
                }
                else if(currentObject.Typ == TYP.TYP_CITAC && (currentObject as CITACDATA).TypEncoderu == TYPENKODERU.BEZ_ENCODERU_PLUS_ENCODEROVA_LISTA) {
                    (currentObject as CITACDATA).Bit_VFVstup = false;
                }
                else {
                    // For other parents, odd inputs lose Wiegand direction, so input 3 is cleared
                    // while input 2 keeps it.
                    if(quantity.Vstup % 2 == 1) {
                        quantity.Bit_SmerWiegand = false;
                    }
                } this.RecalculateDerived(currentObject);
            }
        }
        /// <summary>
        /// The direct cast to VELICINADATA throws for other item types, while the as casts pass
        /// null for items that are not VELICINADATA or CITACDATA. The derived-quantity rewrite runs
        /// last, after the digit and pairing calls.
        /// </summary>
        internal void RecalculateDerived(OBJEKTDATA item) {
            PARAM.VypoctiPrutokZakladniZobrazovaciDigit((VELICINADATA)item);
            PARAM.VypoctiCitacDigit(item);
            PARAM.ExistujeParovyCitacSmerPrutok(item as VELICINADATA, true);
            PARAM.ExistujeParovyCitacSmerCitac(item as CITACDATA, true);
            PARAM.ExistujeParovyCitacKorCitacPrutok(item as VELICINADATA, true);
            ParamTree.PrepisDoOdvozeneVeliciny(item, true);
        }
    }
}
