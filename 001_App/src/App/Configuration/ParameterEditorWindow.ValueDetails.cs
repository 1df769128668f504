/*
 * Builds detail listings and adjusts the editor's controls to the selected object and the
 * configuration. The listing methods read objects from Tree, sort them, and write them as
 * newline-separated text into the four columns of a modal ExportDialog; the columns line up only
 * because every column gets exactly one line per listed object. The other methods set visibility,
 * enabled state, length limits and selection of named controls from the OEM version, the HASP key
 * flags and the object's type. OnTreeMouseButton adds middle-click gestures that copy, store,
 * paste and reset tree nodes, with the stored object kept in hostWindow.ObjectData between the
 * store and paste gestures.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Resources;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Data.Common;

using Telves.Comms.Core;

using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;


using TimerData = Telves.Comms.Core.DataFabric.PARAM.TIMERDATA;
using CommonCore;
using static AHoHASP.HASP;

namespace App.Configuration
{
    /// <summary>
    /// Interaction logic for ParameterEditorWindow.xaml
    /// </summary>
    public sealed partial class ParameterEditorWindow : Window
    {
        #region Functions
        /// <summary>
        /// Returns one row of four strings per quantity: the given name, the one-based number,
        /// Nazev and Oznaceni. The caller's list is sorted in place, so its order changes too. An
        /// empty input gives an empty list.
        /// </summary>
        internal List<List<string>> BuildValueRows(List<VELICINADATA> celkovyPocetVeliciny, string name)
        {
             List<List<string>> jpInputCals = new List<List<string>>();

            // List.Sort is not stable, so quantities with equal Cislo may come out in any order.
            celkovyPocetVeliciny.Sort(delegate(VELICINADATA cpv1, VELICINADATA cpv2)
            {
                return cpv1.Cislo.CompareTo(cpv2.Cislo);
            });
            
            foreach (var velicina in celkovyPocetVeliciny)
            {
                var info = new List<string>();
                info.Add(name);
                // Cislo is zero-based and shown one-based. The addition is done in int, so Cislo 0
                // shows as "1" and 255 shows as "256" without wrapping.
                info.Add((velicina.Cislo + 1).ToString());
                info.Add(velicina.Nazev);
                info.Add(velicina.Oznaceni);
                jpInputCals.Add(info);
            }

            return celkovyPocetVeliciny.Count > 0 ? jpInputCals : jpInputCals;
        }

        /// <summary>
        /// Lists every VELICINADATA in the tree, ordered by its database ID, in a modal dialog.
        /// </summary>
        internal void ShowValueDetails()
        {
            List<VELICINADATA> listof = new List<VELICINADATA>();

            TreeStructure s = this.Tree;
            foreach (VELICINADATA item in s.ListOfVeliciny(i => i is VELICINADATA))
            {
                listof.Add(item);
            }
            // Sorts by IDVDatabazi, not by Cislo as BuildValueRows does, so the order can differ
            // from that listing.
            listof.Sort((k, q) => k.IDVDatabazi.CompareTo(q.IDVDatabazi));

            ExportDialog r = new ExportDialog(this.hostWindow);

            foreach (VELICINADATA item in listof)
            {
                // Column 1 gets only a newline so its line count keeps matching the other three
                // columns.
                r.Column1Text.Text += "\n";

                r.Column2Text.Text += item.IDVDatabazi.ToString() + "\n";
                r.Column3Text.Text += item.Nazev + "\n";
                r.Column4Text.Text += item.Oznaceni + "\n";
            }

            // ShowDialog is modal and returns only when the user closes the dialog.
            r.ShowDialog();
        }
        /// <summary>
        /// Lists name and unit details for analog, counter, flow and energy objects. Other
        /// OBJEKTCISLODATA kinds keep an empty label list and get no row.
        /// </summary>
        internal void ShowObjectDetails()
        {
            OBJEKTDATA k = null;
            var l = new List<string>();
            bool res = false;
            ExportDialog Window = new ExportDialog(this.hostWindow);

            foreach (var item in this.Tree.ListOfAll(i => true))
            {
                k = item;
                res = k is OBJEKTCISLODATA;
                // Objects that are not OBJEKTCISLODATA have no name or unit and are skipped before
                // any cast.
                if (!res) continue;

                // The list is reset for each object so a previous object's units never carry over.
                l = new List<string>();
                var name = CommonParam.dejNazevOznaceni((OBJEKTCISLODATA)k);
                // The checks are independent ifs, so an object matching more than one of these
                // types keeps the labels from the last matching check.
                if (k is ANALOGDATA)
                    l = GetUnitLabels(((ANALOGDATA)k).TypJednotky);
                if (k is CITACDATA)
                    l = GetUnitLabels(((CITACDATA)k).TypJednotky);
                if (k is CITACPREPDATA)
                    l = GetUnitLabels(((CITACPREPDATA)k).TypJednotky);
                if (k is PRUTOKDATA)
                    l = GetUnitLabels(((PRUTOKDATA)k).TypJednotky);
                if (k is PRUTOKPREPDATA)
                    l = GetUnitLabels(((PRUTOKPREPDATA)k).TypJednotky);
                if (k is ENERGIEDATA)
                    l = GetUnitLabels(((ENERGIEDATA)k).TypJednotky);
                // GetUnitLabels always returns three entries, so a non-empty list makes the
                // indexes 0 to 2 valid.
                if (l.Count > 0)
                {
                    Window.Column1Text.Text += name + "\n";
                    Window.Column2Text.Text += l[0] + "\n";
                    Window.Column3Text.Text += l[1] + "\n";
                    Window.Column4Text.Text += l[2] + "\n";

                }
            }

            Window.ShowDialog();
            return;
        }


        /// <summary>
        /// Returns exactly three strings: the unit text (a single space when the unit is Prazdne or
        /// NEDEFINOVANO), the numeric index, and the enum name.
        /// </summary>
        internal List<string> GetUnitLabels(Telves.Comms.Core.Enums.UNIT j)
        {
            List<string> List = new List<string>();

            if (j != Telves.Comms.Core.Enums.UNIT.Prazdne && j != Telves.Comms.Core.Enums.UNIT.NEDEFINOVANO)
                List.Add(ResourceString.GetJednotky(j));
            else
                List.Add(" ");


            // Convert.ToByte converts the enum through its numeric value and throws
            // OverflowException if that value does not fit in a byte.
            List.Add("Index = " + Convert.ToByte(j).ToString("0"));
            // The "F" format gives the enum member name, or a comma-separated list of names when
            // the value combines flags.
            List.Add("Automaticaly hold: " + j.ToString("F"));
            return List;
        }

        /// <summary>
        /// Hides DirectionPanel first, then shows it again only for input 0 of type VSTUP on the
        /// Je_OEM_Pakistan configuration.
        /// </summary>
        internal void UpdateEncoderVisibility(VELICINADATA j)
        {
            DirectionPanel.Visibility = Visibility.Collapsed;
            DirectionPanel.IsEnabled = true;
            // oem is cast to a nullable OEM_Version so the Je_OEM_Pakistan check can be called on
            // it.
            bool jeOEM_Pakistan = ((OEM_Version?)Tree.ConstParam.oem).Je_OEM_Pakistan();

            if (jeOEM_Pakistan)
            {
                // Branch order matters. The WIEGAND case must be tested first, because the second
                // branch has the same conditions without the encoder type. When this branch is
                // reached, j must also be a CITACDATA or the cast throws InvalidCastException.
                if (j.Vstup == 0 && ((OBJEKTDATA)j).Typ == TYP.VSTUP  &&
                    j.Bit_SmerWiegand == false && ((CITACDATA)j).TypEncoderu == TYPENKODERU.WIEGAND)
                {
                    EncoderCheckBox.IsChecked = true;
                    DirectionPanel.Visibility = Visibility.Visible;
                    ConstantPanel.Visibility = Visibility.Collapsed;
                }
                else if (j.Vstup == 0 && ((OBJEKTDATA)j).Typ == TYP.VSTUP && j.Bit_SmerWiegand == false )
                {
                    EncoderCheckBox.IsChecked = false;
                    DirectionPanel.Visibility = Visibility.Visible;
                    ConstantPanel.Visibility = Visibility.Visible;
                }
                else if (j.Vstup == 0 &&   ((OBJEKTDATA)j).Typ == TYP.VSTUP && ( j.Bit_SmerWiegand == true) )        
                {
                    // DirectionPanel is already collapsed at this point, so this branch leaves the
                    // panels as they were set above.
                    DirectionPanel.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Enables or disables the scroll area and shows FieldLabel185 with the given text.
        /// </summary>
        public void SetDetailState(bool jeEnabled, Visibility value,string textLabel)
        {
            this.ScrollArea.IsEnabled = jeEnabled;
            this.FieldLabel185.Visibility = value;
            FieldLabel185.Content = textLabel;
        }

        private void OnTreeMouseButton(object sender, MouseButtonEventArgs e)
        {
            #region Debug mode poziomy
            // All gestures below run only when HaspInfo.Je_VYVOJ_CELY is set, and each needs the
            // middle button. The ifs are independent, but the first one requires no modifiers, so
            // it never runs together with the Ctrl, Alt or Shift gestures.
            if (HaspInfo.Je_VYVOJ_CELY)
            {
                if (e.ChangedButton == MouseButton.Middle && Keyboard.Modifiers == ModifierKeys.None)
                {
                    if (this.Tree.SelectedNode != null)
                    {
                        string xml = string.Empty;
                        // For a SYSTEMDATA node the constant parameters go to the clipboard and
                        // the log first. The node export then replaces them on the clipboard, so
                        // only the log keeps both.
                        if (this.Tree.SelectedNode.Tag is SYSTEMDATA)
                        {
                            xml = this.Tree.ConstParam.XMLExport();
                            this.hostWindow.CopyToClipboard(xml);
                            this.hostWindow.ShowLogMessage("Copy STRUCT to clipboard. \n" + xml);
                        }

                        xml = this.Tree.SelectedNode.Tag.XMLExport();
                        this.hostWindow.CopyToClipboard(xml);
                        this.hostWindow.ShowLogMessage("Copy to clipboard \n" + this.Tree.SelectedNode.Tag.XMLExport());
                    }
                }
                // Only the left Ctrl key is checked; right Ctrl does not trigger this gesture.
                if (e.ChangedButton == MouseButton.Middle && Keyboard.IsKeyDown(Key.LeftCtrl) && this.Tree.SelectedNode != null)
                {
                    // Only level-2 nodes can be stored for a later paste.
                    if (this.Tree.SelectedNode.Tag.OwnerTreeNodeStructure.Level == 2)
                    {
                        if (this.hostWindow.ShowConfirmDialog("Anything will be overwrited by object" + this.GetNodeKey(this.Tree.SelectedNode.Tag) + ". Do you want deserialize it?") == Telves.Comms.Core.DataFabric.PARAM.EventReturn.OK)
                        {
                            // VazbyNejsouAdresy is set to true only while the node is assigned to
                            // ObjectData, and its previous value is restored right after, so the
                            // header setting is unchanged afterwards.
                            bool nastaveniVazbaVypnuta = this.Tree.StrktParametru.Hlavicka.VazbyNejsouAdresy;
                            this.Tree.StrktParametru.Hlavicka.VazbyNejsouAdresy = true;
                            this.hostWindow.ObjectData = this.Tree.SelectedNode.Tag;
                            this.Tree.StrktParametru.Hlavicka.VazbyNejsouAdresy = nastaveniVazbaVypnuta;
                        }
                    }
                    else
                    {
                        this.hostWindow.ShowLogMessage("Ctrl is blocked at the structure node, sry for that.");
                    }
                }
                if (e.ChangedButton == MouseButton.Middle && Keyboard.IsKeyDown(Key.LeftAlt) && this.Tree.SelectedNode != null)
                {
                    // Paste needs a node stored earlier with Ctrl+middle click.
                    if (this.hostWindow.ObjectData != null)
                    {
                        if (this.hostWindow.ShowConfirmDialog("Are you sure you want to paste \n VELICINA\n" + this.GetNodeKey(this.hostWindow.ObjectData) + "\n\t\tover\n" + this.GetNodeKey(this.Tree.SelectedNode.Tag) + ". Do you want deserialize it?") == (Telves.Comms.Core.DataFabric.PARAM.EventReturn.OK))
                        {
                            // The source and target must match in their own type and in their
                            // parent's type; otherwise only a log message is written.
                            if (this.hostWindow.ObjectData.Typ == this.Tree.SelectedNode.Tag.Typ)
                            {
                                if (this.hostWindow.ObjectData.Parent.Typ == this.Tree.SelectedNode.Tag.Parent.Typ)
                                {
                                    // The target's Vstup and Cislo are saved before the copy and
                                    // restored after it, so the pasted quantity keeps its own
                                    // input and position in place of the source's.
                                    byte Vstup = 0;
                                    byte pos = 0;
                                    if (this.Tree.SelectedNode.Tag is VELICINADATA)
                                    {
                                        Vstup = ((VELICINADATA)this.Tree.SelectedNode.Tag).Vstup;
                                        pos = ((VELICINADATA)this.Tree.SelectedNode.Tag).Cislo;
                                    }
                                    // The copy is done by serializing the stored object and
                                    // deserializing into the target. TypCisloDoOBJEKTDATA runs
                                    // after the copy.
                                    this.Tree.SelectedNode.Tag.Deserialize(this.hostWindow.ObjectData.Serialize());
                                    this.Tree.SelectedNode.Tag.TypCisloDoOBJEKTDATA();
                                    if (this.Tree.SelectedNode.Tag is VELICINADATA)
                                    {
                                        ((VELICINADATA)this.Tree.SelectedNode.Tag).Vstup = Vstup;
                                        ((VELICINADATA)this.Tree.SelectedNode.Tag).Cislo = pos;
                                    }
                                }
                                else
                                {
                                    this.hostWindow.ShowLogMessage("Object and other objects need to be in the same struct" + this.hostWindow.ObjectData.Parent.Typ.ToString() + " \nto type = " + this.Tree.SelectedNode.Tag.Parent.Typ.ToString() + ResourceStrings.Get(-103266764));
                                }
                            }
                            else
                            {
                                this.hostWindow.ShowLogMessage("This action is not allowed! Type copy from = " + this.hostWindow.ObjectData.Typ.ToString() + " \nto type = " + this.Tree.SelectedNode.Tag.Typ.ToString() + ResourceStrings.Get(-103266764));
                            }
                            // Runs whenever the paste is confirmed, even when the type checks
                            // refused the copy.
                            this.RefreshForObject(this.SelectedObject);
                        }
                    }
                }
                if (e.ChangedButton == MouseButton.Middle && Keyboard.IsKeyDown(Key.LeftShift) && this.Tree.SelectedNode != null)
                {
                    if (this.hostWindow.ShowConfirmDialog("Shift was pressed, clear selected node and child nodes") == Telves.Comms.Core.DataFabric.PARAM.EventReturn.OK)
                    {
                        // Resets the selected node through ToDefault and redraws the editor for
                        // the selected object.
                        this.Tree.SelectedNode.Tag.ToDefault(255);
                        this.RefreshForObject(this.SelectedObject);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Decodes the name of the object.
        /// </summary>
        /// <param name="obj">The object.</param>
        internal string GetNodeKey(OBJEKTDATA obj)
        {
            // Joins the node's Name and Mark with "..", so Name "Tank" and Mark "T1" give
            // "Tank..T1".
            string debug;
            debug = obj.OwnerTreeNodeStructure.Name + ".." + obj.OwnerTreeNodeStructure.Mark;
            return debug;
        }

        internal void UpdateFilterVisibility(CITACDATA td)
        {
            // Collapsed by default. Shown only for RENLAREX_SG when the counter's parent is the
            // TIMERS node.
            this.FilterPanel2.Visibility = Visibility.Collapsed;
            if (Tree.ConstParam.oem == OEM_Version.RENLAREX_SG && ((OBJEKTDATA)td).Parent.Typ == TYP.TIMERS)
            {
                this.FilterPanel2.Visibility = Visibility.Visible;
                // Filtr is one-based while the combo index is zero-based, so Filtr 1 selects the
                // first item.
                this.ChoiceBox237.SelectedIndex = td.Filtr - 1;
            }

        }

        /// <summary>
        /// Clears the combo box and adds one item per value. Content shows the number and Tag holds
        /// its zero-based position, so a selected item maps back to values by its Tag.
        /// </summary>
        internal void FillComboBox(ComboBox comboBox, double[] values)
        {
            int index = 0;
            comboBox.Items.Clear();
            while (index < values.Length)
            {
                ComboBoxItem cbi = new ComboBoxItem();
                cbi.Content = values[index];
                cbi.Tag = index;
                comboBox.Items.Add(cbi);
                index += 1;
            }
        }

        
        /// <summary>
        /// Selects the first item whose Tag, an OBJEKTCISLODATA, equals AT.TypCisloObjekt under ==.
        /// The loop stops at the first match.
        /// </summary>
        internal void SelectAddressItem(ComboBox comboUrl, ADRESATYPCISLO AT)
        {
            bool objWers = false;
            for (int i = 0; i < comboUrl.Items.Count; i++)
            {
                objWers = ((comboUrl.Items[i] as ComboBoxItem).Tag != null) && ((comboUrl.Items[i] as ComboBoxItem).Tag is OBJEKTCISLODATA);
                if (objWers)
                {
                    if ((OBJEKTCISLODATA)((comboUrl.Items[i] as ComboBoxItem).Tag) == AT.TypCisloObjekt)
                    {
                        comboUrl.SelectedIndex = i;
                        break;
                    }
                }
                else
                    comboUrl.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Same search as SelectAddressItem, but it leaves the current selection alone when no item
        /// matches.
        /// </summary>
        internal void FindAddressItem(ComboBox comboUrl, ADRESATYPCISLO AT)
        {
            bool objWers = false;
            for (int i = 0; i < comboUrl.Items.Count; i++)
            {
                // Every item is cast with as ComboBoxItem. An item of another type gives null, and
                // reading its Tag throws.
                objWers = ((comboUrl.Items[i] as ComboBoxItem).Tag is OBJEKTCISLODATA);
                {
                    if (objWers)
                    {
                        if ((OBJEKTCISLODATA)((comboUrl.Items[i] as ComboBoxItem).Tag) == AT.TypCisloObjekt)
                        {
                            comboUrl.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ChoiceBox858 must hold at least four ComboBoxItems. Mode 0 enables only items 2 and 3,
        /// and any other mode enables only items 0 and 1.
        /// </summary>
        internal void UpdateTimerModeItems(TimerData td)
        {
            if (Convert.ToInt32(td.timerControlMod) == 0)
            {
                (this.ChoiceBox858.Items[0] as ComboBoxItem).IsEnabled = false;
                (this.ChoiceBox858.Items[1] as ComboBoxItem).IsEnabled = false;
                (this.ChoiceBox858.Items[2] as ComboBoxItem).IsEnabled = true;
                (this.ChoiceBox858.Items[3] as ComboBoxItem).IsEnabled = true;
            }
            else
            {
                (this.ChoiceBox858.Items[0] as ComboBoxItem).IsEnabled = true;
                (this.ChoiceBox858.Items[1] as ComboBoxItem).IsEnabled = true;
                (this.ChoiceBox858.Items[2] as ComboBoxItem).IsEnabled = false;
                (this.ChoiceBox858.Items[3] as ComboBoxItem).IsEnabled = false;

            }
        }

        /// <summary>
        /// Applies only when the host's OEM version is GPRS. Other versions leave limits and
        /// tooltips as they are.
        /// </summary>
        internal void ApplyOemLimits(object sender)
        {
            if (this.hostWindow != null && this.hostWindow.OemVersion == OEM_Version.GPRS)
            {
                // A MaxLength of 0 means no limit for a WPF TextBox. The limits are cleared first
                // and set again below only when they apply.
                InitTextBox.MaxLength = 0;
                CodeTextBox.MaxLength = 0;
                LabelTextBox.MaxLength = 0;
                Field21ABox.MaxLength = 0;
                InitTextBox.ToolTip = null;
                CodeTextBox.ToolTip = null;
                LabelTextBox.ToolTip = null;
                Field21ABox.ToolTip = null;

                if (this.SelectedObject is MODEMDATA)
                {
                    // Limits apply only to a MODEMDATA when at least one quantity in the tree
                    // passes IsTypeOneFiftyThree. The tooltip texts come from the resource
                    // strings.
                    if (this.Tree.ListOfVeliciny(FilterCache.Default.IsTypeOneFiftyThree).Count > 0)
                    {
                        InitTextBox.MaxLength = 60;
                        CodeTextBox.MaxLength = 16;
                        LabelTextBox.MaxLength = 38;
                        Field21ABox.MaxLength = 21;
                        InitTextBox.ToolTip = this.hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sMaxZnaku + ResourceStrings.Get(-103225298));
                        CodeTextBox.ToolTip = this.hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sMaxZnaku + ResourceStrings.Get(-103225285));
                        LabelTextBox.ToolTip = this.hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sMaxZnaku + ResourceStrings.Get(-103225292));
                        Field21ABox.ToolTip = this.hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sMaxZnaku + ".." + CommonCore.Properties.Resources.sIPport + ResourceStrings.Get(-103225343));
                    }
                }
            }
        }

        /// <summary>
        /// Runs only when HaspInfo.jeTovarniKlic is set. It collects every quantity label with
        /// leading or trailing whitespace into one log message.
        /// </summary>
        internal void WarnPaddedLabels()
        {
            if (HaspInfo.jeTovarniKlic)
            {
                string padded = string.Empty;
                foreach (OBJEKTCISLODATA item in this.Tree.ListOfVeliciny(null))
                {
                    string label = item.Oznaceni;
                    // Comparing against the trimmed label detects padding. A label padded on both
                    // sides is listed twice, once for each side.
                    bool paddedStart = label != label.TrimStart();
                    bool paddedEnd = label != label.TrimEnd();
                    if (paddedStart)
                        padded = padded + item.Oznaceni + ResourceStrings.Get(-103225327);
                    if (paddedEnd)
                        padded = padded + item.Oznaceni + ResourceStrings.Get(-103225254);
                }

                // Nothing is logged when no label is padded.
                if (padded != string.Empty)
                    this.hostWindow.ShowLogMessage(ResourceStrings.Get(-103224901) + padded);
            }
        }

        /// <summary>
        /// Returns an empty string unless HaspInfo.jeTovarniKlic is set.
        /// </summary>
        internal string GetVersionTag()
        {
            string tag = string.Empty;
            if (HaspInfo.jeTovarniKlic)
            {
                // VerzeTelvesu needs at least four dot-separated numeric parts, or the indexing or
                // conversion throws.
                string[] parts = this.Tree.SystemData.VerzeTelvesu.Split('.');
                if (Convert.ToInt32(parts[0]) == 1 && Convert.ToInt32(parts[3]) < 70)
                    tag += ResourceStrings.Get(-103224858);
                tag += GetTelvesVersionText();
            }
            return tag;
        }

        internal void UpdateInfoLabel(ZARIZENIDATA device)
        {
            // Adds the port description only when jeKosnt_E3 holds for the device's constant
            // parameters; otherwise only the device header is shown.
            if (CommonParam.jeKosnt_E3(((OBJEKTDATA)device).OwnerTreeStructure.ConstParam))
                FieldLabel213.Content = GetDeviceHeader() + ResourceStrings.Get(-103267996) + DescribePort(device) + ResourceStrings.Get(-103266764);
            else
                FieldLabel213.Content = GetDeviceHeader();
        }
        #endregion
    }
}
