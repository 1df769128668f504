/*
 * Serves a window for editing device parameters: it picks the setpoint tied to an analog value,
 * shows or hides the detail and pressure panels, runs the parameter check and reports the result,
 * and appends timestamped lines to a log file. LoadParameter stores the chosen object in
 * currentObject, and HandleAnalogLoaded later reads that field to find the analog entry.
 * SelectSetpointItem brings the chosen setpoint into view differently for the list and tree
 * display modes. RefreshCheckResults resets errorIndex and warningIndex to zero, and the border
 * hover handlers read those indices to build their tooltips.
 */
namespace App
{
    public sealed partial class ParameterWindow
        : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        void HandleAnalogLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            AnalogDataFilter taThisQ = new AnalogDataFilter();

            // The analog entry comes either from currentObject itself or, when currentObject is
            // some other object, from the Tag of the first node under its owning tree node.
            taThisQ.analogData = null;

            if ((object)currentObject is Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)
            {
                taThisQ.analogData = (Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)(object)
                    currentObject;
            }
            else
            {
                taThisQ.analogData = (Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)(object)
                    currentObject.OwnerTreeNodeStructure.Nodes[0].Tag;
            }

            // analogData is assigned before Matches is passed, and the list this returns supplies
            // the setpoint candidates.
            System.Collections.Generic.List<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA> taListQ = ParamTree.ListOfVeliciny(taThisQ.Matches);

            Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA inactiveSetpoint = null;
            Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA activeSetpoint = null;

            // Only the first two entries are examined, and any entries after index 1 are ignored.
            // When both have the same Bit_Aktivni value, the second one overwrites the slot the
            // first one filled. For example, if both are active, activeSetpoint ends up as entry
            // 1, inactiveSetpoint stays null, and the message in the else branch is shown.
            if (taListQ.Count > 1)
            {
                if (((Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)taListQ[0]).Bit_Aktivni)
                {
                    activeSetpoint = (Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)taListQ[0];
                }
                else
                {
                    inactiveSetpoint = (Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)taListQ[0];
                }
                if (((Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)taListQ[1]).Bit_Aktivni)
                {
                    activeSetpoint = (Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)taListQ[1];
                }
                else
                {
                    inactiveSetpoint = (Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)taListQ[1];
                }
            }

            if (inactiveSetpoint != null && activeSetpoint != null)
            {
                // Panels are collapsed before the footer panels are shown, so the footers stay
                // visible after the reset.
                CollapseAllPanels();

                ShowFooterPanels();

                // The button that raised the event decides which setpoint of the pair is selected.
                // Any other sender changes the panels but selects nothing.
                if (sender == InactiveSetpointButton)
                {
                    if (inactiveSetpoint != null)
                    {
                        SelectSetpointItem(inactiveSetpoint);
                    }
                }
                if (sender == ActiveSetpointButton)
                {
                    if (activeSetpoint != null)
                    {
                        SelectSetpointItem(activeSetpoint);
                    }
                }
            }
            else
            {
                host.ShowMessage(CommonCore.Properties.Resources.sNenalezenoNeboSpatne);
            }
        }

        internal void SelectSetpointItem(Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA setpoint)
        {
            // The host's display mode decides how the setpoint is located: list mode searches
            // SetpointList, and tree mode selects the node in ParamTree.
            if (host.Device == DisplayMode.Cancel.List)
            {
                // The toggle handler is called directly with ToggleNine as the sender and null
                // event arguments, in the same way the UI would raise it.
                OnModeToggleChecked(ToggleNine, null);

                RegistrujObjekt(setpoint);

                // The search compares each item's Tag by reference, and the first match becomes
                // the selection. If nothing matches, the current selection is left unchanged.
                for (int i = 0; i < SetpointList.Items.Count; i++)
                {
                    if (setpoint == (Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)((DisplayItem)SetpointList.Items[i]).Tag)
                    {
                        SetpointList.SelectedIndex = i;
                        break;
                    }
                }
            }

            if (host.Device == DisplayMode.Cancel.Tree)
            {
                SelectNodeByTag(setpoint);

                ParamTree.SelectedNode = setpoint.OwnerTreeNodeStructure;

                // RegistrujObjekt runs after UpdateDetailsForSelectedNode, so it is the last
                // call to fill the details for this setpoint.
                UpdateDetailsForSelectedNode();

                RegistrujObjekt(setpoint);
            }
        }

        void OnVisibilityToggleClick(object sender, System.Windows.RoutedEventArgs e)
        {
            UpdateDetailsVisibility();
        }

        internal void UpdateDetailsVisibility()
        {
            // IsChecked is nullable, and GetValueOrDefault treats the indeterminate state (null)
            // as unchecked, which collapses the panel.
            if (DetailsToggle.IsChecked.GetValueOrDefault())
            {
                DetailsPanel.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                DetailsPanel.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        internal void ShowUnitSettings(Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA analog)
        {
            // The panel is hidden first, so any parent Typ not listed below leaves it hidden.
            PressurePanel.Visibility = System.Windows.Visibility.Collapsed;

            // The analog is cast to OBJEKTDATA to reach its Parent, and the numeric value of that
            // parent's Typ picks the case.
            switch ((int)((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)analog).Parent.Typ)
            {
                case 4:
                case 6:
                case 16:
                case 26:
                case 27:
                case 29:
                case 37:
                case 39:
                case 40:
                case 41:
                case 101:
                case 104:
                case 107:
                case 109:
                case 113:
                case 118:
                case 121:
                case 123:
                case 129:
                case 132:
                case 135:
                case 138:
                case 140:
                case 143:
                case 147:
                case 148:
                case 149:
                case 154:
                case 155:
                case 159:
                    PressureLabel.Content = Telves.Comms.Core.ResourceString.GetString(StringTable.Get(-434646025));

                    // The label is set for every listed Typ, but the panel appears only when
                    // TypJednotky is between 2 and 13 inclusive. For example, TypJednotky 14
                    // leaves the label updated and the panel collapsed.
                    if ((int)analog.TypJednotky >= 2 &&
                        (int)analog.TypJednotky <= 13)
                    {
                        AbsolutePressureCheck.IsChecked = analog.Bit_TlakABS;
                        PressurePanel.Visibility = System.Windows.Visibility.Visible;
                    }
                    break;
            }
        }

        internal void AppendLogLine(string line)
        {
            // The path is built by plain string concatenation, so any directory separator has to
            // come from one of the two parts.
            string taSoubor1Q = host.ArchiveFolder + StringTable.Get(-434649297);
            // With append set to true, the file is created if it is missing and extended
            // otherwise. The using block flushes and closes the file after every line, and any I/O
            // exception reaches the caller.
            using (System.IO.StreamWriter taStreamQ = new System.IO.StreamWriter(taSoubor1Q, true))
            {
                taStreamQ.WriteLine(System.DateTime.Now.ToString(StringTable.Get(-434649135)) + StringTable.Get(-434649101) + line + StringTable.Get(-434669380));
            }
        }

        internal void RefreshCheckResults()
        {
            string taRetezecQ = string.Empty;

            // Both indices go back to zero, so the hover tooltips start again at the first error
            // and the first warning.
            errorIndex = 0;
            warningIndex = 0;

            OkPanel.Visibility = System.Windows.Visibility.Collapsed;
            ErrorPanel.Visibility = System.Windows.Visibility.Collapsed;
            ProblemPanel.Visibility = System.Windows.Visibility.Collapsed;
            WarningPanel.Visibility = System.Windows.Visibility.Collapsed;
            ProblemIndicator1.Visibility = System.Windows.Visibility.Collapsed;
            ProblemIndicator2.Visibility = System.Windows.Visibility.Collapsed;

            StatusText.Text = string.Empty;

            // When Je_VYVOJ_CELY is set, the timestamp uses a millisecond format. Otherwise the
            // host formats the time.
            if (AHoHASP.HASP.HaspInfo.Je_VYVOJ_CELY)
            {
                taRetezecQ += System.DateTime.Now.ToString(CommonCore.CultureHelper.FormatCasu_Mili) + StringTable.Get(-434670637);
            }
            else
            {
                taRetezecQ += host.FormatTime(System.DateTime.Now) + StringTable.Get(-434670637);
            }

            // selectedNames is read before ValidateTreeItems runs. Index 0 is used for the error
            // section and index 1 for the warning section.
            selectedNames = CommonCore.CommonParam.dejStringKontrolaJadro(ParamTree);

            ValidateTreeItems();

            if (ParamTree.ListChyb.Chyby.Count > 0)
            {
                taRetezecQ += CommonCore.Properties.Resources.sChyby.ToUpper() + StringTable.Get(-434693251);

                taRetezecQ += selectedNames[0];

                taRetezecQ += StringTable.Get(-434670351) + CommonCore.Properties.Resources.sCelkem + StringTable.Get(-434671531) + CommonCore.Properties.Resources.sChyby.ToLower() + StringTable.Get(-434671496) + ParamTree.ListChyb.Chyby.Count;

                ErrorPanel.Visibility = System.Windows.Visibility.Visible;
            }

            // The separator is added only when both an error section and a warning section are
            // written.
            if (ParamTree.ListChyb.Chyby.Count > 0 && ParamTree.ListWarning.Chyby.Count > 0)
            {
                taRetezecQ += StringTable.Get(-434670637);
            }

            if (ParamTree.ListWarning.Chyby.Count > 0)
            {
                taRetezecQ += CommonCore.Properties.Resources.sUpozorneni.ToUpper() + StringTable.Get(-434693251);

                taRetezecQ += selectedNames[1];

                taRetezecQ += StringTable.Get(-434670351) + CommonCore.Properties.Resources.sCelkem + StringTable.Get(-434671531) + CommonCore.Properties.Resources.sUpozorneni.ToLower() + StringTable.Get(-434671496) + ParamTree.ListWarning.Chyby.Count;

                WarningPanel.Visibility = System.Windows.Visibility.Visible;
            }

            // The OK panel and the problem panels exclude each other: the OK panel shows only when
            // both lists are empty.
            if (ParamTree.ListChyb.Chyby.Count == 0 && ParamTree.ListWarning.Chyby.Count == 0)
            {
                taRetezecQ += CommonCore.Properties.Resources.sKontrolaParametry + StringTable.Get(-434671496) + CommonCore.Properties.Resources.sOK + StringTable.Get(-434669380);
                OkPanel.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                ProblemPanel.Visibility = System.Windows.Visibility.Visible;
                ProblemIndicator1.Visibility = System.Windows.Visibility.Visible;
                ProblemIndicator2.Visibility = System.Windows.Visibility.Visible;
            }

            string taPom2Q = GetVersionInfo();

            // The version text is appended only when it is not empty, which avoids a trailing
            // separator.
            if (taPom2Q != string.Empty)
            {
                taRetezecQ += StringTable.Get(-434670637) + taPom2Q;
            }
            // StatusText is assigned once, with the complete text, and the same string becomes the
            // SummaryButton tooltip.
            StatusText.Text = taRetezecQ;

            RefreshButton.ToolTip = host.CreateWarningPanel(CommonCore.Properties.Resources.sRefresh.ToUpper() + StringTable.Get(-434671496) + CommonCore.Properties.Resources.sKontrolaParametry);
            // When jeTovarniKlic is set, this tooltip replaces the refresh tooltip assigned on the
            // line above.
            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
            {
                RefreshButton.ToolTip = host.CreateWarningPanel(StringTable.Get(-434649116));
            }
            OkButton.ToolTip = host.CreateWarningPanel(CommonCore.Properties.Resources.sKontrolaParametry + StringTable.Get(-434671496) + CommonCore.Properties.Resources.sOK + StringTable.Get(-434669380));

            RepairButton.ToolTip = host.CreateWarningPanel(CommonCore.Properties.Resources.sOpravitPAR);
            NextErrorBorder.ToolTip = host.CreateWarningPanel(CommonCore.Properties.Resources.sDalsiErr);
            NextWarningBorder.ToolTip = host.CreateWarningPanel(CommonCore.Properties.Resources.sDalsiWar);
            SummaryButton.ToolTip = host.CreateWarningPanel(taRetezecQ);
            InfoButton.ToolTip = host.CreateWarningPanel(StringTable.Get(-434648930));
        }

        void OnBorderMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // The border highlight and the tooltips are updated only after ParamTree exists,
            // because the tooltips read its error and warning lists.
            if (ParamTree != null)
            {
                System.Windows.Controls.Border taThisQ = (System.Windows.Controls.Border)sender;

                // The highlight colour is parsed from a string on every mouse enter.
                taThisQ.BorderBrush = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(StringTable.Get(-434648951)));

                taThisQ.BorderThickness = new System.Windows.Thickness(2);

                if (sender == NextErrorBorder && ParamTree.ListChyb.Chyby.Count > 0)
                {
                    // The tooltip shows a 1-based position, so errorIndex 0 is shown as 1,
                    // followed by that entry's message.
                    NextErrorBorder.ToolTip = host.CreateWarningPanel(CommonCore.Properties.Resources.sDalsiErr + StringTable.Get(-434670637) + (errorIndex + 1).ToString() + StringTable.Get(-434695048) + ParamTree.ListChyb.Chyby[errorIndex].Message);
                }
                if (sender == NextWarningBorder && ParamTree.ListWarning.Chyby.Count > 0)
                {
                    NextWarningBorder.ToolTip = host.CreateWarningPanel(CommonCore.Properties.Resources.sDalsiWar + StringTable.Get(-434670637) + (warningIndex + 1).ToString() + StringTable.Get(-434695048) +
                        ParamTree.ListWarning.Chyby[warningIndex].Message);
                }
            }
        }

        void OnBorderMouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // The border goes back to transparent with zero thickness. This handler does not use
            // ParamTree, so it needs no guard.
            System.Windows.Controls.Border taThisQ = (System.Windows.Controls.Border)sender;

            taThisQ.BorderBrush = System.Windows.Media.Brushes.Transparent;

            taThisQ.BorderThickness = new System.Windows.Thickness(0);
        }

        internal void LoadParameter(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA parameter)
        {
            // currentObject is set before anything else because ResetDetails and the later
            // HandleAnalogLoaded calls work from it.
            currentObject = parameter;

            ResetDetails();

            // The group header text comes from CommonParam.dejNazevOznaceni, while the two text
            // fields show Nazev and Oznaceni directly.
            ObjectGroup.Header = CommonCore.CommonParam.dejNazevOznaceni(parameter);

            NameText.Text = parameter.Nazev;

            LabelText.Text = parameter.Oznaceni;
        }

        internal void RefreshView3()
        {
            // The refresh is handed on to RefreshModel unchanged.
            RefreshModel();
        }
    }
}
