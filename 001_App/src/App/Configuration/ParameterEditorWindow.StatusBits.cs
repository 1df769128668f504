/*
 * Fills and refreshes parts of the parameter editor from the configuration tree, builds channel
 * titles, writes the archive mode to XML and keeps counter and flow input settings consistent with
 * the owning device. The diagnostic bit lists work in two steps: FillBitList builds the rows, and
 * RefreshBitList writes each row's check state, label text and enabled flag from the same
 * dictionary. RefreshDiagnostics picks which dictionaries to use from the status radio buttons.
 * The checkbox and radio handlers act only when their control has focus, so IsChecked changes made
 * by RefreshBitList or SetSmsSendBit are not passed back into the model. ValidateCounterInputs
 * resets settings the device cannot support, then usually calls RecalculateDerivedValues.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Media;
using System.Windows.Input.StylusPlugIns;
using System.Data;
using Telves.Comms.Core;
using CommonCore;
using static Telves.Comms.Core.Constants;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Core.DataFabric;
using CommonCore.Properties;
using System.Windows.Documents;
using static Telves.Comms.Core.DataFabric.PARAM;
using System.Windows.Threading;
using System.Runtime.CompilerServices;

namespace App.Configuration
{
    public sealed partial class ParameterEditorWindow : Window
    {
        /// <summary>
        /// Adds one item per entry of TxtPolePeriodaArchivu, in order, so an item's index equals
        /// its array index; existing items are not cleared first.
        /// </summary>
        internal void FillArchivePeriodCombo(ComboBox combo)
        {
            for (int i = 0; i < TxtPolePeriodaArchivu.Length; i++)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = ResourceString.GetString(TxtPolePeriodaArchivu[i]);
                combo.Items.Add(item);
            }
        }

        /// <summary>
        /// The checks run in order and the first matching parent wins; a filter slot that is null
        /// is skipped, and an entity matching no slot gets an empty title.
        /// </summary>
        private string BuildChannelTitle(EntityFabric entity)
        {
            string title = "";

            if (Filter.Analog1 != null && entity == Filter.Analog1.Parent)
                title = CommonCore.Properties.Resources.sPrvniKanal + @" -> " + CommonCore.Properties.Resources.sPressure + @" [bar]";
            else if (Filter.Analog3 != null && entity == Filter.Analog3.Parent)
                title = CommonCore.Properties.Resources.sPrvniKanal + @" -> " + CommonCore.Properties.Resources.sTemperature + @" [°C]";
            else if (Filter.Counter1 != null && entity == Filter.Counter1.Parent)
            {
                // If both counters share one parent, that entity gets a combined title naming both
                // channels with volumes; otherwise only the first channel's volume is named.
                if (Filter.Counter2 != null && Filter.Counter1.Parent == Filter.Counter2.Parent)
                    title = CommonCore.Properties.Resources.sPrvniKanal + @" -> " + CommonCore.Properties.Resources.sDruhyKanal + " -> " + CommonCore.Properties.Resources.sVolumes + @" [l]";
                else
                    title = CommonCore.Properties.Resources.sPrvniKanal + @" -> " + CommonCore.Properties.Resources.sObjem + @" [l]";
            }
            else if (Filter.Analog2 != null && entity == Filter.Analog2.Parent)
                title = CommonCore.Properties.Resources.sDruhyKanal + @" -> " + CommonCore.Properties.Resources.sPressure + @" [bar]";
            else if (Filter.Analog4 != null && entity == Filter.Analog4.Parent)
                title = CommonCore.Properties.Resources.sDruhyKanal + @" -> " + CommonCore.Properties.Resources.sTemperature + @" [°C]";
            else if (Filter.Counter2 != null && entity == Filter.Counter2.Parent)
                title = CommonCore.Properties.Resources.sDruhyKanal + @" -> " + CommonCore.Properties.Resources.sObjem + @" [l]";
            else
                title = string.Empty;

            return title;
        }

        /// <summary>
        /// Writes the archive mode into every row: 0, 1 or 2 for ModeRadio175, 176 or 177; if none
        /// is checked, the field keeps its old value. The table is then saved with its schema.
        /// </summary>
        private void SaveArchiveSettings()
        {
            DataRow dataRow;
            foreach (DataRow myRow in hostWindow.ArchiveTable2.Rows)
            {
                dataRow = myRow;
                if (hostWindow.ArchiveTable2.Rows.Count > 0 && ModeRadio175.IsChecked == true)
                {
                    dataRow.SetField(ResourceStrings.jj(-103275626), 0);
                }
                if (hostWindow.ArchiveTable2.Rows.Count > 0 && ModeRadio176.IsChecked == true)
                {
                    dataRow.SetField(ResourceStrings.jj(-103275626), 1);
                }
                if (hostWindow.ArchiveTable2.Rows.Count > 0 && ModeRadio177.IsChecked == true)
                {
                    dataRow.SetField(ResourceStrings.jj(-103275626), 2);
                }
            }
            // The table is named before WriteXml because DataTable.WriteXml refuses to serialize a
            // table without a name.
            hostWindow.ArchiveTable2.TableName = ResourceStrings.jj(-103254619);
            // The path is plain string concatenation, so no separator is added between
            // ConfigFolder and the file name.
            hostWindow.ArchiveTable2.WriteXml(hostWindow.ConfigFolder + ResourceStrings.jj(-103254648), XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// Maps the clicked filter option to a map type and display name; a sender matching no
        /// option leaves type 0 and an empty name. After a Yes, an entry with number 0 is added to
        /// Tree.Vypocty, the view is rebuilt, and the same option's type handler runs again for the
        /// new entry.
        /// </summary>
        private void AddMapEntry(object sender)
        {
            TYP mapType = 0;
            string mapName = string.Empty;
            if (sender == FilterOptionThree)
            {
                mapType = TYP.PARAM_MAPA_RYCHLA;
                mapName = CommonCore.Properties.Resources.sRychlaMapa;
            }
            if (sender == FilterOptionFour)
            {
                // The Umi_ELCOR3 flag in the system data picks between the two map type variants.
                mapType = Tree.SystemData.Umi_ELCOR3 ?
                    TYP.PARAM_MAPA_VYP_HW_ELCOR3 :
                    TYP.PARAM_MAPA_VYP_HW_ELCOR;
                mapName = CommonCore.Properties.Resources.sModbusMapa;
            }
            if (sender == FilterOptionFive)
            {
                mapType = TYP.PARAM_MAPA_VOLANI;
                mapName = CommonCore.Properties.Resources.sMapaVolani;
            }
            if (sender == FilterOptionSix)
            {
                mapType = TYP.PARAM_MAPA_SMS_CTR;
                mapName = CommonCore.Properties.Resources.sMapaSmsCTR;
            }
            if (sender == FilterOptionSeven)
            {
                mapType = TYP.PARAM_MAPA_SMS_TXT;
                mapName = CommonCore.Properties.Resources.sMapaSmsTxt;
            }
            if (hostWindow.ShowConfirmDialog(CommonCore.Properties.Resources.sNenalezeno + @" " + mapName + @" " + CommonCore.Properties.Resources.sPridat + @"?") == EventReturn.Yes)
            {
                Tree.Vypocty.Add(mapType, 0);
                RefreshAll();
                OnObjectTypeChecked(sender, null);
            }
        }

        /// <summary>
        /// Sets the model bit and the checkbox to the same value; SelectedObject must be a
        /// MODEMDATA or the cast throws.
        /// </summary>
        internal void SetSmsSendBit(bool enabled)
        {
            if (enabled)
            {
                ((MODEMDATA)SelectedObject).Bit_SMSPosilat = true;
                OptionCheck628.IsChecked = true;
            }
            else
            {
                ((MODEMDATA)SelectedObject).Bit_SMSPosilat = false;
                OptionCheck628.IsChecked = false;
            }
        }

        /// <summary>
        /// Replaces the text block's content with a black label and a green value. The second pair
        /// is added only when both its strings are non-empty, joined by ";". For example,
        /// ("A","1","B","2") shows "A 1;B 2", and ("A","1","","2") shows "A 1".
        /// </summary>
        internal void WriteTitleRuns(TextBlock textBlock, string firstLabel, string firstValue, string secondLabel
            , string secondValue)
        {
            textBlock.Inlines.Clear();

            textBlock.Inlines.Add(new Run(firstLabel + @" ") { Foreground = Brushes.Black });
            textBlock.Inlines.Add(new Run(firstValue) { Foreground = Brushes.Green });
            if (secondLabel != string.Empty && secondValue != string.Empty)
            {
                textBlock.Inlines.Add(new Run(@";" + secondLabel + @" ") { Foreground = Brushes.Black });
                textBlock.Inlines.Add(new Run(secondValue) { Foreground = Brushes.Green });
            }
            textBlock.Margin = new Thickness(5, 0, 0, 0);

        }

        /// <summary>
        /// A focused radio means the user chose a status, so the bit lists are rebuilt (false) and
        /// not only refreshed.
        /// </summary>
        private void OnRadioFocused(object sender, RoutedEventArgs e)
        {
            RadioButton radio = (RadioButton)sender;
            if (radio.IsFocused)
                RefreshDiagnostics(false);
        }

        /// <summary>
        /// The focus test skips the Checked and Unchecked events raised when RefreshBitList sets
        /// IsChecked from the model.
        /// </summary>
        private void OnBitCheckChanged2(object sender, RoutedEventArgs e)
        {
            if (((CheckBox)sender).IsFocused)
            {
                // Tag chain set up by FillBitList: CheckBox.Tag is the ListViewItem, its Tag is a
                // ListItemModel, and that Tag holds the boxed int bit number.
                int bitIndex = (int)((ListItemModel)((ListViewItem)((CheckBox)sender).Tag).Tag).Tag;
                SetStatusBit((CheckBox)sender, bitIndex);
            }
        }

        /// <summary>
        /// Builds one row per dictionary entry: a horizontal panel holding a checkbox at index 0
        /// and a label at index 1. RefreshBitList depends on that child order. The label stays
        /// empty here and the checkbox unset; RefreshBitList fills both.
        /// </summary>
        internal void FillBitList(ListView listView, Dictionary<int, INFORMACEBITUSTATUSU> bits)
        {
            listView.Items.Clear();
            CheckBox checkBox;
            foreach (var bit in bits)
            {
                checkBox = new CheckBox();
                checkBox.Margin = new Thickness(0, 0, 10, 0);
                checkBox.Checked += OnBitCheckChanged2;
                checkBox.Unchecked += OnBitCheckChanged2;
                Label label = new Label();
                label.Margin = new Thickness(0, 0, 0, 0);
                StackPanel blok = new StackPanel();
                blok.Orientation = System.Windows.Controls.Orientation.Horizontal;
                blok.Children.Add(checkBox);
                blok.Children.Add(label);
                ListViewItem item = new ListViewItem();
                item.Content = blok;
                ListItemModel data = new ListItemModel();
                data.Name = bit.Value.NazevLng;
                // The bit number becomes the lookup key in RefreshBitList, so it must also be a
                // key of the dictionary passed there.
                data.Tag = bit.Value.PoradiBitu;
                item.Tag = data;
                listView.Items.Add(item);
                checkBox.Tag = item;
            }
        }

        /// <summary>
        /// Expects rows built by FillBitList. Each row's stored bit number indexes the dictionary,
        /// and a missing key throws KeyNotFoundException.
        /// </summary>
        private void RefreshBitList(ListView listView, Dictionary<int, INFORMACEBITUSTATUSU> bits)
        {
            for (int i = 0; i < listView.Items.Count; i++)
            {
                int bitIndex = (int)((ListItemModel)((ListViewItem)listView.Items[i]).Tag).Tag;
                ((CheckBox)((StackPanel)((ListViewItem)listView.Items[i]).Content).Children[0]).IsChecked = bits[bitIndex].Stav;
                ((Label)((StackPanel)((ListViewItem)listView.Items[i]).Content).Children[1]).Content = bits[bitIndex].NazevLng;
                ((ListViewItem)listView.Items[i]).IsEnabled = bits[bitIndex].Enable;
            }
        }

        /// <summary>
        /// Picks the status from the three radios; if more than one is checked the last wins, and
        /// if none is, status stays 0. With refreshOnly false the lists are rebuilt first, and both
        /// paths then refresh them. If the tree has no diagnostics root, nothing happens.
        /// </summary>
        internal void RefreshDiagnostics(bool refreshOnly)
        {
            DIAGNOSTIC_STATUS status;
            DIAGNOSTIKADATA diagnostics = (DIAGNOSTIKADATA)Tree.FindObjectTypCislo(TYP.ROOT_DIAGNOSTIKA, 0);
            if (diagnostics != null)
            {
                status = 0;
                if (ModeRadio720.IsChecked == true)
                    status = DIAGNOSTIC_STATUS.POHOTOVOST;
                if (ModeRadio721.IsChecked == true)
                    status = DIAGNOSTIC_STATUS.UZAVERKA;
                if (ModeRadio722.IsChecked == true)
                    status = DIAGNOSTIC_STATUS.ARCHIV;

                if (refreshOnly == false)
                {
                    FillBitList(ItemList723, diagnostics.Errors[status]);
                    FillBitList(ItemList724, diagnostics.Warnings[status]);
                }
                RefreshBitList(ItemList723, diagnostics.Errors[status]);
                RefreshBitList(ItemList724, diagnostics.Warnings[status]);
            }
        }

        /// <summary>
        /// Clears encoder and input flags when the input index Vstup reaches the device's count for
        /// that input kind. Example: PocetEnkoder 2, Vstup 2 and a non-Wiegand encoder, so the
        /// encoder type returns to NENI and both flags go false. Device-specific rules on the same
        /// flags come next.
        /// </summary>
        internal void ValidateCounterInputs()
        {
            VELICINADATA quantity = (VELICINADATA)SelectedObject;
            // Thanks to && short-circuiting, the CITACDATA cast happens only when Typ is CITAC.
            // SelectedObject itself must be a VELICINADATA.
            if (quantity.Typ == TYP.CITAC && (((CITACDATA)SelectedObject).TypEncoderu > TYPENKODERU.NENI &&
                 ((CITACDATA)SelectedObject).TypEncoderu != TYPENKODERU.WIEGAND && quantity.Vstup >= quantity.OwnerTreeNodeStructure.Parent.Tag.AttribZarizeni.PocetEnkoder ||
                ((CITACDATA)SelectedObject).TypEncoderu == TYPENKODERU.NENI && quantity.Bit_VFVstup == true && quantity.Bit_SmerWiegand == false && quantity.Vstup >= quantity.OwnerTreeNodeStructure.Parent.Tag.AttribZarizeni.PocetVstupuNamurVF ||
                ((CITACDATA)SelectedObject).TypEncoderu == TYPENKODERU.NENI && quantity.Bit_VFVstup == true && quantity.Bit_SmerWiegand == true && quantity.Vstup >= quantity.OwnerTreeNodeStructure.Parent.Tag.AttribZarizeni.PocetVstupuWiegandVF))
            {
                quantity.Bit_VFVstup = false;
                quantity.Bit_SmerWiegand = false;
                ((CITACDATA)SelectedObject).TypEncoderu = TYPENKODERU.NENI;
            }
            // Applies the same limit check to flow quantities, using the PRUTOKDATA encoder type.
            if (quantity.Typ == TYP.PRUTOK && (((PRUTOKDATA)SelectedObject).TypEncoderu > TYPENKODERU.NENI &&
                 ((PRUTOKDATA)SelectedObject).TypEncoderu != TYPENKODERU.WIEGAND && quantity.Vstup >= quantity.OwnerTreeNodeStructure.Parent.Tag.AttribZarizeni.PocetEnkoder ||
                ((PRUTOKDATA)SelectedObject).TypEncoderu == TYPENKODERU.NENI && quantity.Bit_VFVstup == true && quantity.Bit_SmerWiegand == false && quantity.Vstup >= quantity.OwnerTreeNodeStructure.Parent.Tag.AttribZarizeni.PocetVstupuNamurVF ||
                ((PRUTOKDATA)SelectedObject).TypEncoderu == TYPENKODERU.NENI && quantity.Bit_VFVstup == true && quantity.Bit_SmerWiegand == true && quantity.Vstup >= quantity.OwnerTreeNodeStructure.Parent.Tag.AttribZarizeni.PocetVstupuWiegandVF))
            {
                quantity.Bit_VFVstup = false;
                quantity.Bit_SmerWiegand = false;
                ((PRUTOKDATA)SelectedObject).TypEncoderu = TYPENKODERU.NENI;
            }
            // Under a SYSTEM_BANNER parent only input 2 is adjusted, and RecalculateDerivedValues
            // is not called on this branch.
            if (quantity.OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.SYSTEM_BANNER)
            {
                if (quantity.Vstup == 2)
                {
                    quantity.Bit_SmerWiegand = false;
                }
            }
            else
            {
                if (quantity.OwnerTreeNodeStructure.Parent.Tag.Typ.In(TYP.SYSTEM_VYSIELACKA_W, TYP.SYSTEM_VYSIELACKA_EX))
                {
                    if (quantity.Vstup == 3)
                    {
                        quantity.Bit_SmerWiegand = false;
                    }
                }
                else if (quantity.OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.SYSTEM_SENSUS_PREP)
                {
                    // Inputs 1, 5, 6 and 7 lose Bit_SmerWiegand, and inputs 0 and 1 get
                    // Bit_VFVstup set, so input 1 gets both changes.
                    if (quantity.Vstup == 1 || quantity.Vstup >= 5 && quantity.Vstup <= 7)
                    {
                        quantity.Bit_SmerWiegand = false;
                    }
                    if (quantity.Vstup == 0 || quantity.Vstup == 1)
                    {
                        quantity.Bit_VFVstup = true;
                    }
                }
                else if (SelectedObject.Typ == TYP.CITAC && ((CITACDATA)SelectedObject).TypEncoderu == TYPENKODERU.WIEGAND)
                {
                    ((CITACDATA)SelectedObject).Bit_VFVstup = false;
                }
                else if (quantity.Vstup % 2 == 1)
                {
                    quantity.Bit_SmerWiegand = false;
                }
                // Runs after every branch except SYSTEM_BANNER, so derived values reflect the
                // adjusted flags.
                RecalculateDerivedValues(SelectedObject);
            }
        }

        /// <summary>
        /// The direct cast in the first call means item must be a VELICINADATA. Digit values are
        /// computed first, then the paired counter and flow checks run with the 'as' casts, and
        /// finally the tree's derived quantities are rewritten.
        /// </summary>
        internal void RecalculateDerivedValues(OBJEKTDATA item)
        {
            VypoctiPrutokZakladniZobrazovaciDigit((VELICINADATA)item);
            VypoctiCitacDigit(item);

            ExistujeParovyCitacSmerPrutok(item as VELICINADATA, true);
            ExistujeParovyCitacSmerCitac(item as CITACDATA, true);
            ExistujeParovyCitacKorCitacPrutok(item as VELICINADATA, true);
            Tree.PrepisDoOdvozeneVeliciny(item, true);
        }

    }
}
