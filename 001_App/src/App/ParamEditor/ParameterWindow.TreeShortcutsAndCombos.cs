/*
 * Handles the parameter tree's developer mouse shortcuts and fills, selects, shows or hides the
 * parameter window's editing controls for the selected object. Tree actions read
 * ParamTree.SelectedNode and its Tag and exchange objects through hostWindow.ObjectData. Paste and
 * reset then call RefreshForObject so the editor shows the changed data. The combo helpers build
 * ComboBoxItems whose Tag holds the value that later selection code compares against. Visibility
 * helpers such as LoadInputOptions and UpdateInfoTooltip choose the panels to show from the
 * object's type, its parent's type and the constant parameters. Messages and confirmations go
 * through hostWindow.
 */
namespace App.ParamEditor
{
    using CommonCore;
    using Properties = CommonCore.Properties;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System;
    using Telves.Comms.Core;
    using static Telves.Comms.Core.DataFabric.PARAM;
    using static Telves.Comms.Core.Enums;
    using static AHoHASP.HASP;
    using Telves.Comms.Win;
    using System.Windows.Input;
    using System.Collections.Generic;

    public sealed partial class ParameterWindow : Window
    {
        #region Mouse Events

        /// <summary>
        /// Developer-only middle-click actions, active only when HaspInfo.Je_VYVOJ_CELY is true.
        /// The four blocks are separate ifs, not an else chain. The plain branch needs no
        /// modifiers, but holding left Ctrl and left Alt together runs both the copy-out and the
        /// paste in one click. Only the left-hand modifier keys are tested.
        /// </summary>
        private void OnTreeMouseButton(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (HaspInfo.Je_VYVOJ_CELY)
            {
                if ((e.ChangedButton == MouseButton.Middle) && (Keyboard.Modifiers == ModifierKeys.None))
                {
                    if (ParamTree.SelectedNode != null)
                    {
                        string xml = String.Empty;
                        // A system node first exports and shows the constant parameters. The
                        // node's own export below then overwrites the clipboard, so it ends up
                        // holding the node XML.
                        bool isSystem = ParamTree.SelectedNode.Tag is SYSTEMDATA;
                        if (isSystem)
                        {
                            xml = this.ParamTree.ConstParam.XMLExport();
                            Clipboard.SetText(xml);
                            hostWindow.ShowMessage("x e m l : " + xml);
                        }
                        xml = ParamTree.SelectedNode.Tag.XMLExport();
                        Clipboard.SetText(xml);
                        hostWindow.ShowMessage("a d r : " + ParamTree.SelectedNode.Tag.XMLExport());
                    }
                }

                // Ctrl: kopirovani instance do SetupSoftware

                if ((e.ChangedButton == MouseButton.Middle) && Keyboard.IsKeyDown(Key.LeftCtrl) && (ParamTree.SelectedNode != null))
                {
                    // Only objects whose tree node is at level 2 may be copied out; any other
                    // level just shows a message.
                    if (this.ParamTree.SelectedNode.Tag.OwnerTreeNodeStructure.Level == 2)
                    {
                        if (hostWindow.AskUserConfirmation("Kopirovat \n'" + BuildNodeLabel(ParamTree.SelectedNode.Tag) + "' \n do SetupSofware?") == EventReturn.ANO)
                        {
                            // VazbyNejsouAdresy is forced true only while ObjectData is assigned
                            // and is then restored. Whatever the assignment does sees the flag
                            // set, and the tree keeps its own setting afterwards.
                            bool previous = (bool)ParamTree.StrktParametru.Hlavicka.VazbyNejsouAdresy;
                            ParamTree.StrktParametru.Hlavicka.VazbyNejsouAdresy = true;
                            hostWindow.ObjectData = ParamTree.SelectedNode.Tag;
                            ParamTree.StrktParametru.Hlavicka.VazbyNejsouAdresy = previous;
                        }
                    }
                    else
                    {
                        hostWindow.ShowMessage("Jen level 2 je nutne pro prenos do Setup Software  !");
                    }
                }

                // Alt: kopirovani instance ze SetupSoftware

                if ((e.ChangedButton == MouseButton.Middle) && Keyboard.IsKeyDown(Key.LeftAlt))
                {
                    // Paste needs an object already stored in hostWindow.ObjectData; with none
                    // stored the click does nothing.
                    if (this.hostWindow.ObjectData != null)
                    {
                        if (hostWindow.AskUserConfirmation("Kopirovat SetupSofware objekt \n'" + BuildNodeLabel(hostWindow.ObjectData) + "' \n do\n" + BuildNodeLabel(ParamTree.SelectedNode.Tag) + "?") == EventReturn.ANO)
                        {
                            // The stored object and the target must match both in their own Typ
                            // and in their parent's Typ. A mismatch at either level only shows a
                            // message and leaves the target untouched.
                            if (hostWindow.ObjectData.Typ == ParamTree.SelectedNode.Tag.Typ)
                            {
                                if (hostWindow.ObjectData.Parent.Typ == ParamTree.SelectedNode.Tag.Parent.Typ)
                                {
                                    // A VELICINADATA keeps its own input and number across the
                                    // paste. They are saved here and written back after the copied
                                    // data is loaded, so the target stays bound to its original
                                    // input slot.
                                    byte input = default(byte);
                                    byte number = default(byte);
                                    if (ParamTree.SelectedNode.Tag is VELICINADATA)
                                    {
                                        input = ((VELICINADATA)this.ParamTree.SelectedNode.Tag).Vstup;
                                        number = ((VELICINADATA)this.ParamTree.SelectedNode.Tag).Cislo;
                                    }
                                    // The stored object is serialized and deserialized into the
                                    // target, replacing its data, and TypCisloDoOBJEKTDATA runs
                                    // straight after that load.
                                    ParamTree.SelectedNode.Tag.Deserialize(this.hostWindow.ObjectData.Serialize());
                                    ParamTree.SelectedNode.Tag.TypCisloDoOBJEKTDATA();

                                    if (ParamTree.SelectedNode.Tag is VELICINADATA)
                                    {
                                        ((VELICINADATA)this.ParamTree.SelectedNode.Tag).Vstup = input;
                                        ((VELICINADATA)this.ParamTree.SelectedNode.Tag).Cislo = number;
                                    }
                                }
                                else
                                {
                                    hostWindow.ShowMessage("Hodit velicinu si muzete jen k velicine! Sem " + hostWindow.ObjectData.Parent.Typ.ToString() + " nepasuje, spravny rodic je " + ParamTree.SelectedNode.Tag.Parent.Typ.ToString() + "");
                                }
                            }
                            else
                            {
                                hostWindow.ShowMessage("Naistaluj '" + hostWindow.ObjectData.Typ.ToString() + "' svuj sem nau nejde, ale '" + ParamTree.SelectedNode.Tag.Typ.ToString() + "'!");
                            }
                            // The refresh runs after a successful paste and after either mismatch
                            // message.
                            RefreshForObject(this.SelectedObject);
                        }
                    }
                }

                // Shift: reset objektu na implicitni parametry

                if ((e.ChangedButton == MouseButton.Middle) && Keyboard.IsKeyDown(Key.LeftShift))
                {
                    // After confirmation the selected object is reset to defaults and the editor
                    // is refreshed.
                    if (hostWindow.AskUserConfirmation("Reset objektu na implicitni nastaveni?") == EventReturn.ANO)
                    {
                        ParamTree.SelectedNode.Tag.ToDefault(255);
                        RefreshForObject(this.SelectedObject);
                    }
                }
            }
        }

        /// <summary>
        /// Builds confirmation text as the node's tree name and mark joined by one space.
        /// </summary>
        internal string BuildNodeLabel(OBJEKTDATA obj) { string label = obj.OwnerTreeNodeStructure.Name + " " + obj.OwnerTreeNodeStructure.Mark; return label; }

        #endregion

        /// <summary>
        /// Hides the filter panel unless the OEM version matches and the counter's parent is a
        /// SETPOINTDATA. The combo index is Filtr minus one: Filtr 1 selects the first item, and
        /// Filtr 0 gives index -1, which leaves nothing selected.
        /// </summary>
        internal void UpdateFilterVisibility(CITACDATA counter)
        {
            FilterPanel.Visibility = System.Windows.Visibility.Collapsed;
            if (ParamTree.ConstParam.oem == OEM_Version.NEMERA && ((OBJEKTDATA)counter).Parent.Typ == TYP.SETPOINTDATA)
            {
                FilterPanel.Visibility = System.Windows.Visibility.Visible;
                AuthModeCombo.SelectedIndex = (int)counter.Filtr - 1;
            }
        }

        /// <summary>
        /// Refills the combo with the integers 0 through maximalni_pocet - 1, each item's Content
        /// and Tag holding the same number. With 4 the items are 0, 1, 2, 3; with 0 or less the
        /// combo is empty.
        /// </summary>
        internal void FillIntegerItems(ComboBox combo, int value, int maximalni_pocet)
        {
            combo.Items.Clear();
            for (value = 0; value < maximalni_pocet; value++)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = value;
                item.Tag = value;
                combo.Items.Add(item);
            }
        }

        /// <summary>
        /// Each item shows an array value but is tagged with its array index, so a selection maps
        /// back to a position in values, not to the number shown. An empty array leaves the combo
        /// empty.
        /// </summary>
        internal void FillValueItems(ComboBox combo, double[] values)
        {
            combo.Items.Clear();
            for (int index = 0; index < values.Length; index++)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = values[index];
                item.Tag = index;
                combo.Items.Add(item);
            }
        }

        /// <summary>
        /// Selects the item whose Tag equals the address's TypCisloObjekt and stops there. Any
        /// null-Tag item seen before a match resets the selection to index 0, so an untagged
        /// leading entry is the fallback when nothing matches. Non-null Tags must be
        /// OBJEKTCISLODATA or the cast throws.
        /// </summary>
        internal void SelectAddressTypeOrDefault(ComboBox combo, ADRESATYPCISLO address)
        {
            for (int index = 0; index < combo.Items.Count; index++)
            {
                if (((ComboBoxItem)combo.Items[index]).Tag != null)
                {
                    if ((OBJEKTCISLODATA)((ComboBoxItem)combo.Items[index]).Tag == address.TypCisloObjekt)
                    {
                        combo.SelectedIndex = index;
                        break;
                    }
                }
                else
                {
                    combo.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// The same search without a fallback: if no tagged item matches, the combo keeps whatever
        /// selection it already had.
        /// </summary>
        internal void SelectMatchingAddressType(ComboBox combo, ADRESATYPCISLO address)
        {
            for (int index = 0; index < combo.Items.Count; index++)
            {
                if (((ComboBoxItem)combo.Items[index]).Tag != null)
                {
                    if ((OBJEKTCISLODATA)((ComboBoxItem)combo.Items[index]).Tag == address.TypCisloObjekt)
                    {
                        combo.SelectedIndex = index;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Expects ChannelThreeCombo to hold at least four items. Control mode 0 enables only items
        /// 2 and 3; any other mode enables only items 0 and 1, so the two pairs are never enabled
        /// together.
        /// </summary>
        internal void UpdateTimerItems(TIMERDATA timer)
        {
            if (Convert.ToInt32(timer.timerControlMod) == 0)
            {
                ((ComboBoxItem)this.ChannelThreeCombo.Items[0]).IsEnabled = false;
                ((ComboBoxItem)this.ChannelThreeCombo.Items[1]).IsEnabled = false;
                ((ComboBoxItem)this.ChannelThreeCombo.Items[2]).IsEnabled = true;
                ((ComboBoxItem)this.ChannelThreeCombo.Items[3]).IsEnabled = true;
            }
            else
            {
                ((ComboBoxItem)this.ChannelThreeCombo.Items[0]).IsEnabled = true;
                ((ComboBoxItem)this.ChannelThreeCombo.Items[1]).IsEnabled = true;
                ((ComboBoxItem)this.ChannelThreeCombo.Items[2]).IsEnabled = false;
                ((ComboBoxItem)this.ChannelThreeCombo.Items[3]).IsEnabled = false;
            }
        }

        /// <summary>
        /// ShowDialog is modal, so this handler returns only after the log dialog is closed.
        /// </summary>
        private void OnOpenDialogClick(object sender, RoutedEventArgs e)
        {
            LogDialog logDialog = new LogDialog(hostWindow);
            logDialog.ShowDialog();
        }

        /// <summary>
        /// First clears all four length limits and tooltips; MaxLength 0 means no limit in WPF.
        /// Fixed limits come back only for the matching OEM version, with a MODEMDATA selected and
        /// at least one MODEMTELEFONCISLODATA in the tree. A null hostWindow leaves the boxes
        /// untouched, and the return value is false on every path.
        /// </summary>
        internal Boolean ApplyModemLengthLimits(object sender)
        {
            bool result = false;
            if (this.hostWindow != null)
            {
                if (this.hostWindow.OemVersion == OEM_Version.NEMERA)
                {
                    NameTextBox2.MaxLength = 0;
                    IdTextBox.MaxLength = 0;
                    DescriptionTextBox.MaxLength = 0;
                    AddressTextBox.MaxLength = 0;
                    NameTextBox2.ToolTip = null;
                    IdTextBox.ToolTip = null;
                    DescriptionTextBox.ToolTip = null;
                    AddressTextBox.ToolTip = null;

                    if (SelectedObject is MODEMDATA)
                    {
                        if (ParamTree.ListOfVeliciny((Func<OBJEKTCISLODATA, Boolean>)(item => item.Typ == TYP.MODEMTELEFONCISLODATA)).Count > 0)
                        {
                            NameTextBox2.MaxLength = 60;
                            IdTextBox.MaxLength = 16;
                            DescriptionTextBox.MaxLength = 38;
                            AddressTextBox.MaxLength = 21;
                            NameTextBox2.ToolTip = hostWindow.BuildErrorPanel(CommonCore.Properties.Resources.sMaxZnaku + " 51");
                            IdTextBox.ToolTip = hostWindow.BuildErrorPanel(CommonCore.Properties.Resources.sMaxZnaku + " 15");
                            DescriptionTextBox.ToolTip = hostWindow.BuildErrorPanel(CommonCore.Properties.Resources.sMaxZnaku + " 37");
                            AddressTextBox.ToolTip = hostWindow.BuildErrorPanel(CommonCore.Properties.Resources.sMaxZnaku + " " + CommonCore.Properties.Resources.sIPport + " Priklad plně funkční integrované mobilní IPv4 adresy: 203.0.113.123:5555 => 21zn");
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Takes the text before the first colon as the host and reports whether it is longer than
        /// 15 characters. With no colon the whole string is the host, and an empty string gives
        /// false.
        /// </summary>
        public static Boolean IsLongHostName(string address)
        {
            string[] parts = address.Split(new Char[] { ':' });
            String host = parts[0];
            return (host.Length > 15);
        }

        /// <summary>
        /// Returns the text between the last two occurrences of the sCITZNAKV resource string. If
        /// either occurrence is missing or sits at index 0, the whole text comes back. If a search
        /// throws, the catch also returns the whole text.
        /// </summary>
        internal string ExtractBetweenDelimiters(string text)
        {
            int lastIndex, previousIndex;
            string result;

            try
            {
                lastIndex = text.LastIndexOf(Properties.Resources.sCITZNAKV);
                previousIndex = text.LastIndexOf(Properties.Resources.sCITZNAKV, lastIndex - 1);
                if (lastIndex > 0 && previousIndex > 0)
                {
                    // The +1 steps one character past the earlier occurrence, and the length runs
                    // up to but not including the later one. Occurrences at 3 and 8 give start 4
                    // and length 4.
                    int start = previousIndex + 1;
                    int length = lastIndex - start;
                    result = text.Substring(start, length);
                }
                else
                {
                    result = text;
                }
            }
            catch
            {
                result = text;
            }

            return result;
        }

        /// <summary>
        /// Runs only with the factory key. Scans every quantity in the tree and collects each label
        /// with leading or trailing whitespace, followed by the matching resource suffix. A label
        /// with both is listed twice, and nothing is shown when no label qualifies.
        /// </summary>
        internal void ReportWhitespaceNames()
        {
            if (HaspInfo.jeTovarniKlic == true)
            {
                string vstup = string.Empty;
                foreach (OBJEKTCISLODATA item in this.ParamTree.ListOfVeliciny(null))
                {
                    string label = item.Oznaceni;
                    bool odMezery = (label != label.TrimStart());
                    bool zaMezery = (label != label.TrimEnd());
                    if (odMezery == true)
                    {
                        vstup = vstup + item.Oznaceni + PMG6Resource.mezeryPred;
                    }
                    if (zaMezery == true)
                    {
                        vstup = vstup + item.Oznaceni + PMG6Resource.mezeryZa;
                    }
                }

                if (vstup != String.Empty)
                {
                    hostWindow.ShowMessage(PMG6Resource.nalezenyMezery + vstup);
                }
            }
        }

        internal string BuildVersionPrefix()
        {
            string vysledek = string.Empty;
            if (HaspInfo.jeTovarniKlic == true)
            {
                string[] parts = this.ParamTree.SystemData.VerzeTelvesu.Split(new char[] { '.' });
                if (Convert.ToInt32(parts[0]) == 1)
                {
                    if (Convert.ToInt32(parts[3]) < 70)
                    {
                        vysledek += "Current Versions - Validation! " + Environment.NewLine + Environment.NewLine;
                    }
                }
                vysledek += this.GetVersionText();
            }
            return vysledek;
        }

        /// <summary>
        /// The device description is added to the title only when jeKosnt_E3 holds for the device
        /// tree's constant parameters; otherwise the plain title is used.
        /// </summary>
        internal void UpdateDeviceLabel(ZARIZENIDATA device)
        {
            if (CommonParam.jeKosnt_E3(device.OwnerTreeStructure.ConstParam) == true)
            {
                TitleLabel.Content = this.BuildTitleText() + "  " + this.GetDeviceDescription(device) + "]";
            }
            else
            {
                TitleLabel.Content = this.BuildTitleText();
            }
        }

        /// <summary>
        /// Rebuilds the input combo for the quantity's input range. Items show the 1-based number
        /// and are tagged with the 0-based index: VstupOd 2 and VstupPocet 3 give items 3, 4, 5
        /// tagged 2, 3, 4, and Vstup 3 selects index 1. SelectionChanged is detached while filling
        /// and selecting so these changes don't reach OnSelectionChanged, then reattached.
        /// </summary>
        internal void LoadInputOptions(VELICINADATA quantity)
        {
            this.InputCombo.SelectionChanged -= this.OnSelectionChanged;
            this.InputCombo.Items.Clear();

            int index, first;
            int count = quantity.VstupPocet;
            first = quantity.VstupOd;

            for (index = first; index < first + count; index++)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = index + 1;
                item.Tag = index;
                this.InputCombo.Items.Add(item);
            }

            this.InputCombo.SelectedIndex = quantity.Vstup - first;
            this.InputCombo.SelectionChanged += this.OnSelectionChanged;

            if (((OBJEKTDATA)quantity).Parent is ZARIZENIDATA)
            {
                this.UpdateDeviceLabel((((OBJEKTDATA)quantity).Parent as ZARIZENIDATA));
            }

            if (this.IsOptionsPanelHidden() == true)
            {
                this.OptionsPanel.Visibility = Visibility.Collapsed;
            }
            else
            {
                // When allowed, the panel is shown and then collapsed again for certain parent and
                // input combinations, but only outside the NEROZBALENA view, where it stays
                // visible. UpdateInfoTooltip runs only on this branch.
                this.OptionsPanel.Visibility = Visibility.Visible;
                if (this.hostWindow.CurrentViewState != AppConstants.ViewMode.NEROZBALENA)
                {
                    switch (((OBJEKTDATA)quantity).Typ)
                    {
                        case TYP.ANALOGDATA:
                            // An ANALOGDATA hides the options above input 3 under a register,
                            // above 4 under either setpoint parent and above 2 under product
                            // properties. Under a port it hides them for every input. Input 4
                            // under a register hides them; input 4 under a setpoint does not.
                            if (((OBJEKTDATA)quantity).Parent.Typ == TYP.REGISTERDATA && quantity.Vstup > 3)
                            {
                                this.OptionsPanel.Visibility = Visibility.Collapsed;
                            }
                            if ((((OBJEKTDATA)quantity).Parent.Typ == TYP.SETPOINTDATA || ((OBJEKTDATA)quantity).Parent.Typ == TYP.SETPOINTZAVDATA) && (quantity.Vstup > 4))
                            {
                                this.OptionsPanel.Visibility = Visibility.Collapsed;
                            }
                            if ((((OBJEKTDATA)quantity).Parent.Typ == TYP.PORTDATA))
                            {
                                this.OptionsPanel.Visibility = Visibility.Collapsed;
                            }
                            if ((((OBJEKTDATA)quantity).Parent.Typ == TYP.PRODUCTPROPERTIESDATA) && (quantity.Vstup > 2))
                            {
                                this.OptionsPanel.Visibility = Visibility.Collapsed;
                            }
                            break;
                        // The hardware test uses the parent of the quantity's own tree node. A
                        // descriptive parameter under a node that jeZarizeniTypHW_E3 accepts loses
                        // the panel, and so does one under product properties.
                        case TYP.POPISNYPARAMDATA:
                            // odstranime stupnici pro hw modul
                            if (CommonParam.jeZarizeniTypHW_E3(((OBJEKTDATA)quantity).OwnerTreeNodeStructure.Parent.Tag) == true)
                            {
                                this.OptionsPanel.Visibility = Visibility.Collapsed;
                            }
                            if (((OBJEKTDATA)quantity).Parent.Typ == TYP.PRODUCTPROPERTIESDATA)
                            {
                                this.OptionsPanel.Visibility = Visibility.Collapsed;
                            }
                            break;
                    }
                }
                this.UpdateInfoTooltip();
            }
        }

        /// <summary>
        /// Shown only when jeKosnt_E3 holds for the constant parameters. The type description and
        /// the source text for SelectedObject.Typ are joined with " z " only when both exist: "A"
        /// and "B" give "A z B", "A" alone gives "A". If both are empty the icon is collapsed.
        /// </summary>
        internal void UpdateInfoTooltip()
        {
            if (CommonParam.jeKosnt_E3(this.ParamTree.ConstParam) == true)
            {
                string text = string.Empty;
                string typeText = this.BuildTypeDescription();
                string sourceText = GetTypeInfoText(this.SelectedObject.Typ);
                if (typeText != string.Empty)
                {
                    text = text + typeText;
                }
                if (typeText != string.Empty && sourceText != string.Empty)
                {
                    text = text + " z ";
                }
                if (sourceText != string.Empty)
                {
                    text = text + sourceText;
                }
                if (text != string.Empty)
                {
                    this.InfoImage.ToolTip = hostWindow.BuildErrorPanel(text);
                    this.InfoImage.Visibility = Visibility.Visible;
                }
                else
                {
                    this.InfoImage.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                this.InfoImage.Visibility = Visibility.Collapsed;
            }
        }

        #region Data Events

        /// <summary>
        /// Splits an initialization string that contains the opening marker and ends with the
        /// closing marker. On success nmoddo gets everything up to and including the opening marker
        /// and t gets the text between the markers; t stays unchanged if nothing lies between them,
        /// and the name box returns to normal. Otherwise t gets the bad-format resource text and
        /// the box turns red with a format tooltip. zacatek gets the closing marker in both cases.
        /// </summary>
        internal void ParseInitString(string vsetupStr, ref string nmoddo, ref string t, ref string zacatek)
        {
            string noddo = "<SetupSoftware COM Settings>";
            string endOf = "</SetupSoftware>";
            if (vsetupStr.Contains(noddo) && vsetupStr.EndsWith(endOf))
            {
                int od = vsetupStr.IndexOf(noddo) + noddo.Length;
                int lastIndexOfEnd = vsetupStr.LastIndexOf(endOf);
                if (od >= 0 && lastIndexOfEnd > od)
                {
                    t = vsetupStr.Substring(od, lastIndexOfEnd - od);
                }
                nmoddo = vsetupStr.Substring(0, od);
                zacatek = endOf;
                NameTextBox2.Background = System.Windows.Media.Brushes.White;
                NameTextBox2.ToolTip = null;
            }
            else
            {
                t = CommonCore.Properties.Resources.sSpatnyFormat;
                zacatek = endOf;
                NameTextBox2.Background = System.Windows.Media.Brushes.IndianRed;
                NameTextBox2.ToolTip = hostWindow.BuildErrorPanel(CommonCore.Properties.Resources.sSpatnyFormat + Environment.NewLine + AppConstants.SpecialInitFormat);
            }
        }

        /// <summary>
        /// Assumes SelectedObject is a MODEMDATA, or the cast throws. Writes a template chosen by
        /// modem type, stores it on the modem before parsing, and passes the three specialInitState
        /// fields by ref so the parse results land in them. The doubled backslashes put literal
        /// backslash-x text into the string, not control characters.
        /// </summary>
        private void OnSpecialInitChanged(object sender, RoutedEventArgs e)
        {
            if (((MODEMDATA)this.SelectedObject).TypModemu == TYPMODEMU.GPRS)
            {
                this.NameTextBox2.Text = Environment.NewLine + Environment.NewLine + "@setup_soft#" + Environment.NewLine + "ATS0=1" + Environment.NewLine + "@setup_soft_end";
            }
            else
            {
                this.NameTextBox2.Text = Environment.NewLine + Environment.NewLine + "\\x0D\\x0AATS0=1\\x0D\\x0A####</SetupSoftware>";
            }
            ((MODEMDATA)this.SelectedObject).SpecialInicializace = this.NameTextBox2.Text;
            this.ParseInitString((string)((MODEMDATA)this.SelectedObject).SpecialInicializace, ref this.specialInitState.FirstLabel, ref this.specialInitState.SecondLabel, ref this.specialInitState.ThirdLabel);
        }

        /// <summary>
        /// Finds the two setpoints bound to the current analog value and opens one of them. A
        /// selection that isn't an ANALOGDATA uses the first child node's Tag, which must be one.
        /// Only the first two matches are read: a Bit_Aktivni setpoint becomes the minimum, any
        /// other the maximum. Unless exactly one of the two is active, one side stays null and the
        /// not-found message appears, as it does with fewer than two matches. AddButton2 opens the
        /// maximum and EditButton the minimum.
        /// </summary>
        private void OnSetpointAssignClick(object sender, RoutedEventArgs e)
        {
            AnalogAddressFilter cVars = new AnalogAddressFilter();
            cVars.AnalogData = null;
            if (this.SelectedObject is ANALOGDATA)
            {
                cVars.AnalogData = (ANALOGDATA)this.SelectedObject;
            }
            else
            {
                cVars.AnalogData = (ANALOGDATA)this.SelectedObject.OwnerTreeNodeStructure.Nodes[0].Tag;
            }

            List<OBJEKTCISLODATA> setpointy = this.ParamTree.ListOfVeliciny((Func<OBJEKTCISLODATA, Boolean>)(cVars.MatchesAnalogAddress));
            SETPOINTDATA setpointMax = null;
            SETPOINTDATA setpointMin = null;

            if (setpointy.Count > 1)
            {
                if (((VELICINADATA)((SETPOINTDATA)setpointy[0])).Bit_Aktivni)
                {
                    setpointMin = (SETPOINTDATA)setpointy[0];
                }
                else
                {
                    setpointMax = (SETPOINTDATA)setpointy[0];
                }

                if (((VELICINADATA)((SETPOINTDATA)setpointy[1])).Bit_Aktivni)
                {
                    setpointMin = (SETPOINTDATA)setpointy[1];
                }
                else
                {
                    setpointMax = (SETPOINTDATA)setpointy[1];
                }
            }

            if (setpointMax != null && setpointMin != null)
            {
                this.HideAllPanels();
                this.ShowBmjPanels();
                if (sender == AddButton2)
                {
                    if (setpointMax != null)
                    {
                        this.SelectSetpoint(setpointMax);
                    }
                }
                if (sender == EditButton)
                {
                    if (setpointMin != null)
                    {
                        this.SelectSetpoint(setpointMin);
                    }
                }
            }
            else
            {
                hostWindow.ShowMessage(CommonCore.Properties.Resources.sNenalezenoNeboSpatne);
            }
        }

        /// <summary>
        /// Shows the setpoint in the current view. In ROZBALENA it calls OnTabChecked through
        /// ExpandToggle, loads the setpoint and selects the CalibrationList entry whose Tag is that
        /// same setpoint. In NEROZBALENA it selects the tree item and node, applies it and loads
        /// the setpoint.
        /// </summary>
        internal void SelectSetpoint(SETPOINTDATA setpoint)
        {
            if (hostWindow.CurrentViewState == AppConstants.ViewMode.ROZBALENA)
            {
                this.OnTabChecked(this.ExpandToggle, null);
                this.LoadSetpoint(setpoint);
                for (int i = 0; i < this.CalibrationList.Items.Count; i++)
                {
                    if (setpoint == (SETPOINTDATA)((DisplayItem)this.CalibrationList.Items[i]).Tag)
                    {
                        this.CalibrationList.SelectedIndex = i;
                        break;
                    }
                }
            }
            if (hostWindow.CurrentViewState == AppConstants.ViewMode.NEROZBALENA)
            {
                this.SelectTreeItem(setpoint);
                this.ParamTree.SelectedNode = ((OBJEKTDATA)setpoint).OwnerTreeNodeStructure;
                this.ApplySelectedNode();
                this.LoadSetpoint(setpoint);
            }
        }

        #endregion

        #region CheckBox interval

        private void OnDetailsChecked(object sender, RoutedEventArgs e)
        {
            this.UpdateDetailsVisibility();
        }

        /// <summary>
        /// IsChecked is a nullable bool, and only true shows the panel, so an unchecked or
        /// indeterminate box collapses it.
        /// </summary>
        internal void UpdateDetailsVisibility()
        {
            if (this.DetailsCheck.IsChecked == true)
            {
                this.DetailsPanel.Visibility = Visibility.Visible;
            }
            else
            {
                this.DetailsPanel.Visibility = Visibility.Collapsed;
            }
        }
        #endregion
    }
}
