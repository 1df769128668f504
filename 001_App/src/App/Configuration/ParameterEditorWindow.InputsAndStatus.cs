/*
 * Drives the parameter editor's input selector, info tooltip, modem init string, setpoint
 * navigation, unit panel, check-status summary and DLMS server fields, all through shared window
 * state. SelectedObject and Tree are the common data source: most methods read from them and then
 * update panels, tooltips and lists. The check-status area works as a pair: RefreshCheckStatus
 * rebuilds the summary and resets the error and warning cursors (columnCount, sortColumnIndex).
 * The border hover and click handlers then use those cursors to show or step through one entry at
 * a time. The combo and date handlers detach themselves while they change their own control, so
 * the change does not run them again.
 */
namespace App.Configuration {
    public sealed partial class ParameterEditorWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        /// <summary>
        /// Builds one combo item per input in the range that starts at VstupOd and holds VstupPocet
        /// inputs, then selects the item for Vstup. For example, VstupOd=2, VstupPocet=3 and
        /// Vstup=3 give items "3","4","5" with tags 2,3,4 and select index 1.
        /// </summary>
        internal void PopulateInputCombo(Telves.Comms.Core.DataFabric.PARAM.VELICINADATA quantity) {
            // The handler is detached while items are cleared and refilled and the selection is
            // set, so these steps do not run OnSelectionChanged; it is attached again afterwards.
            InputCombo.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(OnSelectionChanged);
            InputCombo.Items.Clear();
            for (var input = quantity.VstupOd; input < quantity.VstupOd + quantity.VstupPocet; input++) {
                System.Windows.Controls.ComboBoxItem item = new System.Windows.Controls.ComboBoxItem();
                // Content shows the input as 1-based for the user, while Tag keeps the 0-based
                // value used by the data.
                item.Content = input + 1;
                item.Tag = input;
                InputCombo.Items.Add(item);
            }
            // Converts the absolute input number into a position in the list by subtracting the
            // first input of the range.
            InputCombo.SelectedIndex = quantity.Vstup - quantity.VstupOd;
            InputCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(OnSelectionChanged);
            if (quantity.Parent is Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)
                UpdateInfoLabel((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA) quantity.Parent);
            if (IsInputSelectionHidden())
                Panel212.Visibility = System.Windows.Visibility.Collapsed;
            else {
                Panel212.Visibility = System.Windows.Visibility.Visible;
                // The type-specific hiding rules below apply only outside Service access, so a
                // Service user always sees the panel once IsInputSelectionHidden has let it show.
                if (hostWindow.CurrentAccess != ViewModes.AccessLevel.Service) {
                    switch (quantity.Typ) {
                        case Telves.Comms.Core.Enums.TYP.TVELICINA:
                        {
                            // Each rule can only collapse the panel and none makes it visible
                            // again, so if any rule matches, the panel ends up hidden.
                            if (quantity.Parent.Typ == Telves.Comms.Core.Enums.TYP.TAII && quantity.Vstup > 3)
                                Panel212.Visibility = System.Windows.Visibility.Collapsed;
                            if (Telves.Comms.Core.Enums.In<Telves.Comms.Core.Enums.TYP>(quantity.Parent.Typ,
                                    Telves.Comms.Core.Enums.TYP.TGSMAII, Telves.Comms.Core.Enums.TYP.TGSMAIA) && quantity.Vstup > 4)
                                Panel212.Visibility = System.Windows.Visibility.Collapsed;
                            if (quantity.Parent.Typ == Telves.Comms.Core.Enums.TYP.TOSAII)
                                Panel212.Visibility = System.Windows.Visibility.Collapsed;
                            if (quantity.Parent.Typ == Telves.Comms.Core.Enums.TYP.TNZAII && quantity.Vstup > 2)
                                Panel212.Visibility = System.Windows.Visibility.Collapsed;
                            break;
                        }
                        case Telves.Comms.Core.Enums.TYP.TANALOG:
                        {
                            if (CommonCore.CommonParam.jeZarizeniTypHW_E3(quantity.OwnerTreeNodeStructure.Parent.Tag))
                                Panel212.Visibility = System.Windows.Visibility.Collapsed;
                            if (quantity.Parent.Typ == Telves.Comms.Core.Enums.TYP.TNZAII)
                                Panel212.Visibility = System.Windows.Visibility.Collapsed;
                            break;
                        }
                    }
                }

                // Runs even when a rule above has just collapsed the panel, so the info icon
                // always matches the current SelectedObject.
                UpdateInfoTooltip();
            }
        }

        /// <summary>
        /// Shows the info icon only when jeKosnt_E3 accepts the tree's constant parameters and at
        /// least one of the description or the type hint is non-empty. When both are present they
        /// are joined with " : ", and when only one is present it is used alone.
        /// </summary>
        internal void UpdateInfoTooltip() {
            if (CommonCore.CommonParam.jeKosnt_E3(Tree.ConstParam)) {
                string text = string.Empty;
                string description = BuildDescription();
                string typeHint = GetTypeHint(SelectedObject.Typ);
                if (description != string.Empty)
                    text += description;
                if (description != string.Empty && typeHint != string.Empty)
                    text += " : ";
                if (typeHint != string.Empty)
                    text += typeHint;
                if (text != string.Empty) {
                    InfoImage.ToolTip = hostWindow.CreateErrorBanner(text);
                    InfoImage.Visibility = System.Windows.Visibility.Visible;
                } else {
                    InfoImage.Visibility = System.Windows.Visibility.Collapsed;
                }
            } else {
                InfoImage.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Splits an init string into prefix, command and suffix. For "GET:&lt;ATS0=1E1&gt;", start
        /// is 4 and end is 13, which gives the prefix "GET:", the command "&lt;ATS0=1E1" and the
        /// suffix "&gt;", and joining the three gives back the input. The text box background and
        /// tooltip show whether the format was accepted.
        /// </summary>
        internal void ParseInitString(string init, ref string prefix, ref string command, ref string suffix) {
            string zGET = "GET:";
            string zEND_GET = ">";
            if (init.Contains(zGET) && init.EndsWith(zEND_GET)) {
                int start = init.IndexOf(zGET) + zGET.Length;
                int end = init.LastIndexOf(zEND_GET);
                // The command is set only if the last ">" lies after the "GET:" marker. Otherwise
                // it keeps the value the caller passed in, while the prefix is still updated.
                if (start >= 0 && end > start)
                    command = init.Substring(start, end - start);
                prefix = init.Substring(0, start);
                InitTextBox.Background = System.Windows.Media.Brushes.White;
                InitTextBox.ToolTip = null;
            } else {
                // On a bad format the command becomes the error text and the prefix is left as
                // passed in, but the suffix below is still set.
                command = CommonCore.Properties.Resources.sSpatnyFormat;
                InitTextBox.Background = System.Windows.Media.Brushes.IndianRed;
                InitTextBox.ToolTip = hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sSpatnyFormat + " zadej textovy retezec ve formatu:" + ViewModes.InitFormatHint);
            }

            suffix = zEND_GET;
        }

        /// <summary>
        /// Puts back the default init text for the modem type (one value for GSM, another for every
        /// other type), stores it on the modem and splits it again into InitParts. The method casts
        /// SelectedObject to MODEMDATA, so it needs a modem to be selected.
        /// </summary>
        private void ResetInitText(object sender, System.Windows.RoutedEventArgs e) {
            if (((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA) SelectedObject).TypModemu == Telves.Comms.Core.Enums.TYPMODEMU.TGSM)
                InitTextBox.Text = "GET:<ATS0=1E1>";
            else
                InitTextBox.Text = "GET:<IFWAN?>";
            ((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA) SelectedObject).SpecialInicializace = InitTextBox.Text;
            // Parsing the default text again keeps InitParts and the text box colour in step with
            // the stored value.
            ParseInitString(((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA) SelectedObject).SpecialInicializace, ref InitParts.Prefix, ref InitParts.Command, ref InitParts.Suffix);
        }

        /// <summary>
        /// Looks for the two setpoints tied to the same analog value and opens either the inactive
        /// one (ActionButton929) or the active one (ActionButton930).
        /// </summary>
        private void OnSetpointButtonClick(object sender, System.Windows.RoutedEventArgs e) {
            ParameterEditorWindow.AddressMatchFilter filter = new ParameterEditorWindow.AddressMatchFilter();
            filter.AnalogData = null;
            if (SelectedObject is Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA) {
                filter.AnalogData = (Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA) SelectedObject;
            } else {
                // When the selection is not an analog itself, the analog is taken from the Tag of
                // the first child of its tree node.
                filter.AnalogData = (Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA) SelectedObject.OwnerTreeNodeStructure.Nodes[ 0].Tag;
            }

            // Only the first two matches are checked, and they are cast to SETPOINTDATA. Any
            // further matches are ignored.
            System.Collections.Generic.List<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA> lstScope = Tree.ListOfVeliciny(filter.MatchesAnalogAddress);
            Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA sp_from_analog_group_enable = null;
            Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA sp_from_analog_group_disable = null;
            if (lstScope.Count > 1) {
                // Each setpoint is sorted by its Bit_Aktivni flag. If both have the same flag, the
                // second one overwrites the first and the other variable stays null.
                if (((Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA) lstScope[0]).Bit_Aktivni)
                    sp_from_analog_group_enable = (Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA) lstScope[0];
                else
                    sp_from_analog_group_disable = (Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA) lstScope[0];
                if (((Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA) lstScope[1]).Bit_Aktivni)
                    sp_from_analog_group_enable = (Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA) lstScope[1];
                else
                    sp_from_analog_group_disable = (Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA) lstScope[1];
            }

            // Navigation happens only when one active and one inactive setpoint were found. Fewer
            // than two matches, or two with the same flag, lead to the log message instead.
            if (sp_from_analog_group_disable != null && sp_from_analog_group_enable != null) {
                CollapseAllPanels();
                ShowTypePanels();
                if (sender == ActionButton929) {
                    if (sp_from_analog_group_disable != null)
                        SelectSetpoint(sp_from_analog_group_disable);
                }

                if (sender == ActionButton930) {
                    if (sp_from_analog_group_enable != null)
                        SelectSetpoint(sp_from_analog_group_enable);
                }
            } else {
                hostWindow.ShowLogMessage(CommonCore.Properties.Resources.sNenalezenoNeboSpatne);
            }
        }

        /// <summary>
        /// Navigation depends on access level. Standard switches to the setpoint tab and selects
        /// the matching list row by reference. Service selects the item and its tree node and shows
        /// the details before loading. Any other level does nothing.
        /// </summary>
        internal void SelectSetpoint(Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA setpoint) {
            if (hostWindow.CurrentAccess == ViewModes.AccessLevel.Standard) {
                OnTabChecked(ComponentToggleNine, null);
                LoadSetpoint(setpoint);
                for (int index = 0; index < ItemList.Items.Count; index++) {
                    if (setpoint == (Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA) ((ListItemModel) ItemList.Items[index]).Tag) {
                        ItemList.SelectedIndex = index;
                        break;
                    }
                }
            }

            if (hostWindow.CurrentAccess == ViewModes.AccessLevel.Service) {
                SelectItemByTag(setpoint);
                Tree.SelectedNode = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA) setpoint).OwnerTreeNodeStructure;
                ShowNodeDetails();
                LoadSetpoint(setpoint);
            }
        }

        private void OnAdvancedCheckChanged(object sender, System.Windows.RoutedEventArgs e) {
            UpdateAdvancedPanel();
        }

        internal void UpdateAdvancedPanel() {
            if (AdvancedCheck.IsChecked == true)
                AdvancedPanel.Visibility = System.Windows.Visibility.Visible;
            else
                AdvancedPanel.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// The panel is collapsed first, so it shows only when the parent type is one of the listed
        /// cases and TypJednotky is between 2 and 13 inclusive. Every other type or unit leaves it
        /// hidden.
        /// </summary>
        internal void UpdateUnitPanel(Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA analog) {
            Panel362.Visibility = System.Windows.Visibility.Collapsed;
            switch (analog.Parent.Typ) {
                case (Telves.Comms.Core.Enums.TYP) 4:
                case (Telves.Comms.Core.Enums.TYP) 6:
                case (Telves.Comms.Core.Enums.TYP) 16:
                case (Telves.Comms.Core.Enums.TYP) 26:
                case (Telves.Comms.Core.Enums.TYP) 27:
                case (Telves.Comms.Core.Enums.TYP) 29:
                case (Telves.Comms.Core.Enums.TYP) 37:
                case (Telves.Comms.Core.Enums.TYP) 39:
                case (Telves.Comms.Core.Enums.TYP) 40:
                case (Telves.Comms.Core.Enums.TYP) 41:
                case (Telves.Comms.Core.Enums.TYP) 101:
                case (Telves.Comms.Core.Enums.TYP) 104:
                case (Telves.Comms.Core.Enums.TYP) 107:
                case (Telves.Comms.Core.Enums.TYP) 109:
                case (Telves.Comms.Core.Enums.TYP) 113:
                case Telves.Comms.Core.Enums.TYP.TAII:
                case (Telves.Comms.Core.Enums.TYP) 121:
                case (Telves.Comms.Core.Enums.TYP) 123:
                case (Telves.Comms.Core.Enums.TYP) 129:
                case Telves.Comms.Core.Enums.TYP.TGSMAII:
                case Telves.Comms.Core.Enums.TYP.TGSMAIA:
                case Telves.Comms.Core.Enums.TYP.TOSAII:
                case (Telves.Comms.Core.Enums.TYP) 140:
                case (Telves.Comms.Core.Enums.TYP) 143:
                case (Telves.Comms.Core.Enums.TYP) 147:
                case (Telves.Comms.Core.Enums.TYP) 148:
                case Telves.Comms.Core.Enums.TYP.TNZAII:
                case (Telves.Comms.Core.Enums.TYP) 154:
                case (Telves.Comms.Core.Enums.TYP) 155: {
                    FieldLabel363.Content = Telves.Comms.Core.ResourceString.GetString("Zobrazit absolutní tlak");
                    if ((int) analog.TypJednotky >= 2 &&
                        (int) analog.TypJednotky <= 13) {
                        OptionCheck364.IsChecked = analog.Bit_TlakABS;
                        Panel362.Visibility = System.Windows.Visibility.Visible;
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Appends to a file named after DataFolder plus ".log". Each entry starts with a time of
        /// day to the millisecond, and because an extra newline is added to WriteLine, a blank line
        /// follows each entry.
        /// </summary>
        internal void WriteLog(string message) {
            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(hostWindow.DataFolder + ".log", true)) {
                sw.WriteLine(System.DateTime.Now.ToString("HH:mm:ss.fff") + " <<< " + message + System.Environment.NewLine);
            }
        }

        /// <summary>
        /// Rebuilds the check summary from scratch: the cursors go back to the first error and
        /// warning, all status grids are hidden, and only the grids that match the current error
        /// and warning counts are shown again.
        /// </summary>
        internal void RefreshCheckStatus() {
            string status = string.Empty;
            columnCount = 0;
            sortColumnIndex = 0;
            LayoutGrid39.Visibility = System.Windows.Visibility.Collapsed;
            ErrorGrid.Visibility = System.Windows.Visibility.Collapsed;
            LayoutGrid37.Visibility = System.Windows.Visibility.Collapsed;
            LayoutGrid43.Visibility = System.Windows.Visibility.Collapsed;
            ActionGrid.Visibility = System.Windows.Visibility.Collapsed;
            HelpGrid.Visibility = System.Windows.Visibility.Collapsed;
            InfoText966.Text = string.Empty;
            // The flag on the license key info decides whether the time stamp uses the format from
            // CalculatorApp or the host window's short date format.
            if (AHoHASP.HASP.HaspInfo.Je_VYVOJ_CELY) {
                status = status + System.DateTime.Now.ToString(CalculatorApp.GetSettingTwo()) + System.Environment.NewLine;
            } else {
                status = status + hostWindow.FormatDateShort(System.DateTime.Now) + System.Environment.NewLine;
            }

            // The check results are computed again before the error lists are read. Index 0 holds
            // the error text and index 1 the warning text.
            CheckResults = CommonCore.CommonParam.dejStringKontrolaJadro(Tree);
            RefreshTreeErrors();
            if (Tree.ListChyb.Chyby.Count > 0) {
                status = status + CommonCore.Properties.Resources.sChyby.ToUpper() + " : ";
                status += CheckResults[0];
                status += System.Environment.NewLine + CommonCore.Properties.Resources.sCelkem + " " + CommonCore.Properties.Resources.sChyby.ToLower() + " : " +
                       Tree.ListChyb.Chyby.Count;
                ErrorGrid.Visibility = System.Windows.Visibility.Visible;
            }

            // A line break separates the error and warning sections only when both are present.
            if (Tree.ListChyb.Chyby.Count > 0 && Tree.ListWarning.Chyby.Count > 0)
                status = status + System.Environment.NewLine;
            if (Tree.ListWarning.Chyby.Count > 0) {
                status = status + CommonCore.Properties.Resources.sUpozorneni.ToUpper() + " : ";
                status += CheckResults[1];
                status += System.Environment.NewLine + CommonCore.Properties.Resources.sCelkem + " " + CommonCore.Properties.Resources.sUpozorneni.ToLower() + " : " +
                       Tree.ListWarning.Chyby.Count;
                LayoutGrid43.Visibility = System.Windows.Visibility.Visible;
            }

            // With no errors and no warnings, only the OK grid shows. Otherwise the fix, action
            // and help grids are shown together.
            if (Tree.ListChyb.Chyby.Count == 0 && Tree.ListWarning.Chyby.Count == 0) {
                status = status + CommonCore.Properties.Resources.sKontrolaParametry + " " + CommonCore.Properties.Resources.sOK + System.Environment.NewLine;
                LayoutGrid39.Visibility = System.Windows.Visibility.Visible;
            } else {
                LayoutGrid37.Visibility = System.Windows.Visibility.Visible;
                ActionGrid.Visibility = System.Windows.Visibility.Visible;
                HelpGrid.Visibility = System.Windows.Visibility.Visible;
            }

            string versionTag = GetVersionTag();
            if (versionTag != string.Empty) {
                status = status + System.Environment.NewLine + versionTag;
            }

            InfoText966.Text = status;
            LayoutBorder36.ToolTip = hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sRefresh.ToUpper() + " " + CommonCore.Properties.Resources.sKontrolaParametry);
            // When the factory-key flag is set, the refresh tooltip set just above is replaced.
            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic) {
                LayoutBorder36.ToolTip = hostWindow.CreateErrorBanner("Uz mate na klici 2018+Reset");
            }

            LayoutBorder40.ToolTip = hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sKontrolaParametry + " " + CommonCore.Properties.Resources.sOK + System.Environment.NewLine);
            FixBorder.ToolTip = hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sOpravitPAR);
            LayoutBorder42.ToolTip = hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sDalsiErr);
            LayoutBorder44.ToolTip = hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sDalsiWar);
            // The full summary text is also put into this border's tooltip, so it can be read even
            // when the text block is cut short.
            LayoutBorder46.ToolTip = hostWindow.CreateErrorBanner(status);
            HelpBorder.ToolTip = hostWindow.CreateErrorBanner("Reset nebere parametry setovani seriovych cisel, toto se dela samostatne v informacich o firmwaru");
        }

        /// <summary>
        /// Hover highlights any border. For the error and warning borders it also sets the tooltip
        /// to the current entry at its cursor, shown 1-based, so cursor 0 appears as entry 1.
        /// </summary>
        private void OnBorderMouseEnter(object sender, System.Windows.Input.MouseEventArgs e) {
            // Without a loaded tree, hover does nothing, and the error lists are not touched.
            if (Tree != null) {
                System.Windows.Controls.Border border = (System.Windows.Controls.Border) sender;
                border.BorderBrush = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color) System.Windows.Media.ColorConverter.ConvertFromString("#FFB3E7FF"));
                border.BorderThickness = new System.Windows.Thickness(2);
                if (sender == LayoutBorder42 && Tree.ListChyb.Chyby.Count > 0) {
                    LayoutBorder42.ToolTip = hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sDalsiErr + " " + (columnCount + 1) + ": " + Tree.ListChyb.Chyby[columnCount].Message);
                }

                if (sender == LayoutBorder44 && Tree.ListWarning.Chyby.Count > 0) {
                    LayoutBorder44.ToolTip = hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sDalsiWar + " " + (sortColumnIndex + 1) + ": " + Tree.ListWarning.Chyby[sortColumnIndex].Message);
                }
            }
        }

        private void OnBorderMouseLeave(object sender, System.Windows.Input.MouseEventArgs e) {
            System.Windows.Controls.Border border = (System.Windows.Controls.Border) sender;
            border.BorderBrush = System.Windows.Media.Brushes.Transparent;
            border.BorderThickness = new System.Windows.Thickness(0);
        }

        /// <summary>
        /// Clicking the error border tries to repair the structure. Clicking the text opens
        /// constant selection, and clicking the warning border moves to the next warning and shows
        /// its object.
        /// </summary>
        private async void OnBorderClick(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            bool repaired = false;
            if (sender == LayoutBorder42) {
                if (Tree.ListChyb.Chyby.Count > 0) {
                    // A license error opens the license window before the repair starts.
                    if (Tree.ListChyb.Chyby[columnCount].Error == Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.TKLIC_NENI_OK) {
                        new LicenseWindow(hostWindow).Show();
                        System.Threading.Thread.Sleep(100);
                    }

                    int errorCount = Tree.ListChyb.Chyby.Count;
                    // The key state is saved before the repair. If it is lower afterwards, the
                    // process exits at once and nothing further in the click is done.
                    var keyState = AHoHASP.HASP.HaspInfo.KlicOK;
                    await Tree.OpravitChybyvStrukture(hostWindow.RepairContext);
                    if (AHoHASP.HASP.HaspInfo.KlicOK < keyState) {
                        System.Environment.Exit(0);
                    }
                    // The repair counts as done only if the error count went down. Only then are
                    // the parameters saved and the view refreshed.
                    if (errorCount - Tree.ListChyb.Chyby.Count > 0)
                        repaired = true;
                }

                if (repaired) {
                    Tree.Ulozparametry();
                    RefreshCheckStatus();
                    Tree.SelectedNode = SelectedObject.OwnerTreeNodeStructure;
                    ShowNodeDetails();
                }
                else {
                    hostWindow.ShowStatusMessage(CommonCore.Properties.Resources.sOKOpravitChyby + " (" + columnCount + "/" + Tree.ListChyb.Chyby.Count + ")", CommonCore.Dictionaries.EnumKniha.HAL);
                }
            } else if (sender == InfoText966) {
                hostWindow.mainW.SelectConstant(null);
            } else if (sender == LayoutBorder44) {
                // The warning cursor moves forward and wraps around. With 3 warnings, cursor 2
                // goes back to 0.
                if ((sortColumnIndex + 1) < (Tree.ListWarning.Chyby.Count))
                    sortColumnIndex++;
                else
                    sortColumnIndex = 0;
                // RefreshCheckStatus resets the cursor to 0, so the new position is saved and then
                // put back, but only if it is still inside the refreshed warning list.
                int warningIndex = sortColumnIndex;
                RefreshCheckStatus();
                if (warningIndex < Tree.ListWarning.Chyby.Count)
                    sortColumnIndex = warningIndex;
                if (Tree.ListWarning.Chyby.Count > 0) {
                    Tree.SelectedNode = Tree.ListWarning.Chyby[sortColumnIndex].Sender.OwnerTreeNodeStructure;
                    ShowNodeDetails();
                    // The warning's Sender is cast to SETPOINTDATA, so this step needs every
                    // warning reached here to come from a setpoint.
                    SelectItemByTag((Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA) Tree.ListWarning.Chyby[sortColumnIndex].Sender);
                }
            }
        }

        /// <summary>
        /// Sets SelectedObject before resetting the view, so the reset and the header text both use
        /// the new object.
        /// </summary>
        internal void ShowObject(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA obj) {
            SelectedObject = obj;
            ResetObjectView();
            DetailGroup.Header = CommonCore.CommonParam.dejNazevOznaceni(obj);
            FirstValueBox.Text = obj.Nazev;
            DesignationBox.Text = obj.Oznaceni;
        }

        internal void RefreshObjectView() {
            RefreshAll();
        }

        /// <summary>
        /// Goes through the errors and handles only the first one that is either a core-size error
        /// or an ID error: it logs a message, runs the matching renumbering step and stops, so any
        /// later matching errors are left for another run.
        /// </summary>
        internal void CheckCommunicationErrors() {
            CheckResults = CommonCore.CommonParam.dejStringKontrolaJadro(Tree);
            if (Tree.ListChyb.Chyby.Count > 0) {
                foreach (Telves.Comms.Core.DataFabric.PARAM.TreeErrorList.Chyba chyba in Tree.ListChyb.Chyby) {
                    if (chyba.Error == Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.TMALA_VELIKOST) {
                        hostWindow.ShowLogMessage("Projekt obsahuje hardware s méně zalokovaným jádrem než je posílaný program a je to blokováno. Překlopte nejdříve jádra ve vyhledávací stromu");
                        Tree.PrecislujCislo(Telves.Comms.Core.Enums.TYP.TNEDEFINOVANO);
                        break;
                    }

                    if (chyba.Error == Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.TMALA_JEDINECNA_CISLA) {
                        hostWindow.ShowLogMessage("Projekt obsahuje hardware, jejichž identifikační jedinečná čísla se nachází ve své databázi pod více různými výrobními čísly, nebo na nich neodpovídá ani výrobní číslo, ani název. Opravte ve vyhledávacím stromu.");
                        Tree.PrecislujIDVDatabazi(true);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Maps the checked radio button to an auth level from 0 to 3 and reloads the DLMS server
        /// view. The checks run in order, so if more than one were checked the highest level would
        /// win.
        /// </summary>
        private void OnAuthLevelChanged(object sender, System.Windows.RoutedEventArgs e) {
            if (SelectedObject is Telves.Comms.Core.DataFabric.PARAM.DLMSSERVERDATA) {
                if (Auth0Radio.IsChecked == true) {
                    authLevel = 0;
                }

                if (Auth1Radio.IsChecked == true) {
                    authLevel = 1;
                }

                if (Auth2Radio.IsChecked == true) {
                    authLevel = 2;
                }

                if (Auth3Radio.IsChecked == true) {
                    authLevel = 3;
                }

                LoadDlmsServer((Telves.Comms.Core.DataFabric.PARAM.DLMSSERVERDATA) SelectedObject);
            }
        }

        /// <summary>
        /// Stores the entered date as the scheduled time only when its year is strictly inside the
        /// two bounds. On a bound or outside, the method logs an error and sets the text back to
        /// the current time, and the stored value stays as it was.
        /// </summary>
        private void OnDateTimeChanged(object sender, System.Windows.Controls.TextChangedEventArgs e) {
            if (SelectedObject is Telves.Comms.Core.DataFabric.PARAM.DLMSSERVERDATA) {
                // The handler is detached, so resetting the text below does not run this method
                // again from inside itself. It is attached again at the end.
                DateTimeBox.DateTextBox.TextChanged -= new System.Windows.Controls.TextChangedEventHandler(OnDateTimeChanged);
                Telves.Comms.Core.DataFabric.DATETIMEFabric dPlan = new Telves.Comms.Core.DataFabric.DATETIMEFabric(DateTimeBox.ParseDateFromText());
                bool jeOK = true;
                string strErrscheduled_time = CommonCore.Properties.Resources.sChyba + " " + Telves.Comms.Core.ResourceString.GetString("Čas dokončení:") + " - " + CommonCore.Properties.Resources.sRok + " " +
                                              CommonCore.Properties.Resources.sMin +
                                              " " + CommonCore.Properties.Resources.sMax + ")";
                if (dPlan.Year <= 2000) {
                    hostWindow.ShowLogMessage(strErrscheduled_time);
                    jeOK = false;
                    DateTimeBox.DateTextBox.Text = System.DateTime.Now.ToString(CalculatorApp.GetSettingOne());
                }

                if (dPlan.Year >= 2100) {
                    hostWindow.ShowLogMessage(strErrscheduled_time);
                    jeOK = false;
                    DateTimeBox.DateTextBox.Text = System.DateTime.Now.ToString(CalculatorApp.GetSettingOne());
                }

                if (jeOK) {
                    ((Telves.Comms.Core.DataFabric.PARAM.DLMSSERVERDATA) SelectedObject).IM_assocLockSetup.scheduled_time = dPlan;
                }

                DateTimeBox.DateTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(OnDateTimeChanged);
            }
        }
    }
}
