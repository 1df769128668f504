namespace App.Configuration
{
    using static AHoHASP.HASP;
    using CommonCore;
    using CommonCore.Properties;
    using System;
    using System.Data;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;
    using System.Windows.Threading;
    using Telves.Comms.Core;
    using Telves.Comms.Core.DataFabric;
    using static Telves.Comms.Core.DataFabric.PARAM;
    using static Telves.Comms.Core.Enums;

    public sealed partial class ParameterEditorWindow : Window
    {
        /// <summary>
        /// Fills the device view from this.Tree and hostWindow: it checks access, loads bindings
        /// and combo contents, then sets labels, the norm selection, switch and password status
        /// texts, and the visibility of tabs and buttons. It ends with ApplyFieldLimits. An
        /// exception from the early checks leaves the view partly set up, because the tree has
        /// already been handed to the host by then.
        /// </summary>
        private void LoadDeviceView()
        {
            // The host receives the tree before any check runs, so it holds this tree even when
            // one of the exceptions below is thrown.
            this.hostWindow.SetTreeStructure(this.Tree);
            // SystemData is cast to OBJEKTDATA. Only when Umi_ELCOR3 is false must the device pass
            // the two gates below; when it is true, both gates are skipped.
            if (!((OBJEKTDATA) this.Tree.SystemData).Umi_ELCOR3)
            {
                // Under the CompiledVyroba and VerzePristroje access levels, such a device stops
                // the load with an exception carrying sStarePouzePro, and nothing after this point
                // runs.
                if ((this.hostWindow.CurrentAccess == ViewModes.AccessLevel.CompiledVyroba) || (this.hostWindow.CurrentAccess == ViewModes.AccessLevel.VerzePristroje))
                {
                    throw new Exception(CommonCore.Properties.Resources.sStarePouzePro);
                }
                // At other access levels the feature flag must be enabled; if it is not, the load
                // stops with an exception carrying sNepodporovano.
                if (!this.hostWindow.IsFeatureEnabled(ViewModes.FeatureKind.Eth400396ZHMNE2))
                {
                    throw new Exception(CommonCore.Properties.Resources.sNepodporovano);
                }
            }
            // HeaderPanel and Panel34 are collapsed on every successful load of this view.
            this.HeaderPanel.Visibility = System.Windows.Visibility.Collapsed;
            this.Panel34.Visibility = System.Windows.Visibility.Collapsed;
            // These three calls run before the norm lookup below, which reads ChoiceBox272.Items
            // and expects each of them to be a ComboBoxItem tagged with a PREPOCETPODLENORMY
            // value.
            this.LoadMeasurementBindings();
            this.PopulateComboBoxes();
            this.RefreshUnitLabels();
            this.FieldLabel404.Content = CommonCore.Properties.Resources.sSpalneTeploProTeplotuHoreni;
            // The label gets a bracketed unit suffix only for Percentage, Degree, DegFaren and
            // DegKelvin; any other unit leaves the plain resource text. The four tests compare one
            // value for equality, so at most one suffix is added. For Degree the result is the
            // resource text, a space, then "[" + GetJednotky(Degree) + "]".
            if (this.Tree.SystemData.TypTeplotaDefaultJednotka == UNIT.Percentage)
            {
                this.FieldLabel404.Content = this.FieldLabel404.Content?.ToString() + " [" + Telves.Comms.Core.ResourceString.GetJednotky(this.Tree.SystemData.TypTeplotaDefaultJednotka) + "]";
            }
            if (this.Tree.SystemData.TypTeplotaDefaultJednotka == UNIT.Degree)
            {
                this.FieldLabel404.Content = this.FieldLabel404.Content?.ToString() + " [" + Telves.Comms.Core.ResourceString.GetJednotky(this.Tree.SystemData.TypTeplotaDefaultJednotka) + "]";
            }
            if (this.Tree.SystemData.TypTeplotaDefaultJednotka == UNIT.DegFaren)
            {
                this.FieldLabel404.Content = this.FieldLabel404.Content?.ToString() + " [" + Telves.Comms.Core.ResourceString.GetJednotky(this.Tree.SystemData.TypTeplotaDefaultJednotka) + "]";
            }
            if (this.Tree.SystemData.TypTeplotaDefaultJednotka == UNIT.DegKelvin)
            {
                this.FieldLabel404.Content = this.FieldLabel404.Content?.ToString() + " [" + Telves.Comms.Core.ResourceString.GetJednotky(this.Tree.SystemData.TypTeplotaDefaultJednotka) + "]";
            }
            // Both address fields show the ToString form of the stored values.
            this.Address1Box.Text = this.Tree.SystemData.Adresa1.ToString();
            this.Address2Box.Text = this.Tree.SystemData.Adresa2.ToString();
            // Linear search for the item whose Tag equals PrepocetPodleNormy. On the first match
            // it selects that index and stops. A Tag that is not of type PREPOCETPODLENORMY makes
            // the cast throw.
            int iIndex = 0;
            while (iIndex < this.ChoiceBox272.Items.Count)
            {
                if (((PREPOCETPODLENORMY) ((ComboBoxItem) this.ChoiceBox272.Items[iIndex]).Tag) == this.Tree.SystemData.PrepocetPodleNormy)
                {
                    this.ChoiceBox272.SelectedIndex = iIndex;
                    break;
                }
                // The selection is reset after each miss, so if no tag matches, the combo ends
                // with SelectedIndex -1. With an empty combo the loop body never runs and the
                // selection is left untouched.
                this.ChoiceBox272.SelectedIndex = -1;
                iIndex++;
            }
            // Each item is enabled only when JeMoznaKombinaceRegionNorma accepts the region, that
            // item's norm and the firmware version iVerzeSW. This pass is independent of the
            // search above, so the selected item may end up disabled.
            for (int i = 0; i < this.ChoiceBox272.Items.Count; i++)
            {
                ((ComboBoxItem) this.ChoiceBox272.Items[i]).IsEnabled = this.Tree.SystemData.JeMoznaKombinaceRegionNorma(this.Tree.SystemData.RegionPouziti, (PREPOCETPODLENORMY) ((ComboBoxItem) this.ChoiceBox272.Items[i]).Tag, this.Tree.ConstParam.iVerzeSW);
            }
            this.UpdateVisibility();
            // A display value of 0 gives the compact menu text and 128 gives the scroll menu text;
            // any other value leaves IsCompact and InfoText158 as they were.
            if (this.Tree.ConstParam.display == 0)
            {
                this.IsCompact = true;
                this.InfoText158.Text = CommonCore.Properties.Resources.sUzivatelMenu;
            }
            if (this.Tree.ConstParam.display == 128)
            {
                this.IsCompact = false;
                this.InfoText158.Text = CommonCore.Properties.Resources.sScrollMenu;
                // In scroll-menu mode, items tagged 11 or -11 are disabled in ChoiceBox241 and
                // BytePolynomialCombo. Tags go through Convert.ToInt32, so a tag that cannot be
                // converted throws.
                for (int i = 0; i < this.ChoiceBox241.Items.Count; i++)
                {
                    if ((Convert.ToInt32(((ComboBoxItem) this.ChoiceBox241.Items[i]).Tag) == 11) || (Convert.ToInt32(((ComboBoxItem) this.ChoiceBox241.Items[i]).Tag) == -11L))
                    {
                        ((ComboBoxItem) this.ChoiceBox241.Items[i]).IsEnabled = false;
                    }
                }
                for (int i = 0; i < this.BytePolynomialCombo.Items.Count; i++)
                {
                    if ((Convert.ToInt32(((ComboBoxItem) this.BytePolynomialCombo.Items[i]).Tag) == 11) || (Convert.ToInt32(((ComboBoxItem) this.BytePolynomialCombo.Items[i]).Tag) == -11L))
                    {
                        ((ComboBoxItem) this.BytePolynomialCombo.Items[i]).IsEnabled = false;
                    }
                }
                // ChoiceBox462 gets the same 11/-11 treatment, but only when HasBothFabrics
                // returns true.
                if (this.HasBothFabrics())
                {
                    for (int i = 0; i < this.ChoiceBox462.Items.Count; i++)
                    {
                        if ((Convert.ToInt32(((ComboBoxItem) this.ChoiceBox462.Items[i]).Tag) == 11) || (Convert.ToInt32(((ComboBoxItem) this.ChoiceBox462.Items[i]).Tag) == -11L))
                        {
                            ((ComboBoxItem) this.ChoiceBox462.Items[i]).IsEnabled = false;
                        }
                    }
                }
            }
            // ComponentToggleTwo starts checked. In the offline branch below, ExpandAllToggle is
            // also checked and OnTabChecked is called for ComponentToggleOne.
            this.ComponentToggleTwo.IsChecked = true;
            // editState is reset for this device: the object references are cleared, DataSource is
            // set to DS_ELCOR3, and each listed selection index is set to 0.
            this.editState.Object1 = null;
            this.editState.Object2 = null;
            this.editState.Object3 = null;
            this.editState.DataSource = CommonParam.TYP_DS.DS_ELCOR3;
            this.editState.Object5 = null;
            this.editState.Object7 = null;
            this.editState.SelectedIndex1 = 0;
            this.editState.SelectedIndex2 = 0;
            this.editState.SelectedIndex3 = 0;
            this.editState.SelectedIndex4 = 0;
            this.editState.SelectedIndex5 = 0;
            this.editState.SelectedIndex7 = 0;
            this.editState.SelectedIndex9 = 0;
            this.editState.SelectedIndex10 = 0;
            this.editState.SelectedIndex11 = 0;
            this.editState.SelectedIndex12 = 0;
            this.editState.SelectedIndex13 = 0;
            this.editState.SelectedIndex14 = 0;
            this.editState.SelectedIndex15 = 0;
            this.editState.SelectedIndex16 = 0;
            this.editState.SelectedIndex8 = 0;
            // The two switches can only set IsReadOnly and IsFiltering to true. Nothing here
            // clears them, so a value of true set earlier stays.
            if (this.Tree.ConstParam.PrepinacMetrologicky)
            {
                this.IsReadOnly = true;
            }
            if (this.Tree.ConstParam.PrepinacServisni)
            {
                this.IsFiltering = true;
            }
            // Exactly one of the four branches runs. Each clears InfoText492 and adds four runs:
            // the black labels for the metrological and service switches, each followed by a green
            // sOK or an IndianRed sNe status. The first status follows IsReadOnly and the second
            // follows IsFiltering. For example, IsReadOnly true and IsFiltering false shows a
            // green [OK] and then a red [Ne].
            if (this.IsReadOnly && this.IsFiltering)
            {
                this.InfoText492.Inlines.Clear();
                this.InfoText492.Inlines.Add(new Run(CommonCore.Properties.Resources.sPrepinace + " " + CommonCore.Properties.Resources.sMetrologicky + " ") { Foreground = Brushes.Black });
                this.InfoText492.Inlines.Add(new Run("[" + CommonCore.Properties.Resources.sOK + "] ") { Foreground = Brushes.Green });
                this.InfoText492.Inlines.Add(new Run("      " + CommonCore.Properties.Resources.sPrepinacServisni + " ") { Foreground = Brushes.Black });
                this.InfoText492.Inlines.Add(new Run("[" + CommonCore.Properties.Resources.sOK + "]") { Foreground = Brushes.Green });
            }
            if (this.IsReadOnly && !this.IsFiltering)
            {
                this.InfoText492.Inlines.Clear();
                this.InfoText492.Inlines.Add(new Run(CommonCore.Properties.Resources.sPrepinace + " " + CommonCore.Properties.Resources.sMetrologicky + " ") { Foreground = Brushes.Black });
                this.InfoText492.Inlines.Add(new Run("[" + CommonCore.Properties.Resources.sOK + "] ") { Foreground = Brushes.Green });
                this.InfoText492.Inlines.Add(new Run("      " + CommonCore.Properties.Resources.sPrepinacServisni + " ") { Foreground = Brushes.Black });
                this.InfoText492.Inlines.Add(new Run("[" + CommonCore.Properties.Resources.sNe + "]") { Foreground = Brushes.IndianRed });
            }
            if (!this.IsReadOnly && this.IsFiltering)
            {
                this.InfoText492.Inlines.Clear();
                this.InfoText492.Inlines.Add(new Run(CommonCore.Properties.Resources.sPrepinace + " " + CommonCore.Properties.Resources.sMetrologicky + " ") { Foreground = Brushes.Black });
                this.InfoText492.Inlines.Add(new Run("[" + CommonCore.Properties.Resources.sNe + "] ") { Foreground = Brushes.IndianRed });
                this.InfoText492.Inlines.Add(new Run("      " + CommonCore.Properties.Resources.sPrepinacServisni + " ") { Foreground = Brushes.Black });
                this.InfoText492.Inlines.Add(new Run("[" + CommonCore.Properties.Resources.sOK + "]") { Foreground = Brushes.Green });
            }
            if (!this.IsReadOnly && !this.IsFiltering)
            {
                this.InfoText492.Inlines.Clear();
                this.InfoText492.Inlines.Add(new Run(CommonCore.Properties.Resources.sPrepinace + " " + CommonCore.Properties.Resources.sMetrologicky + " ") { Foreground = Brushes.Black });
                this.InfoText492.Inlines.Add(new Run("[" + CommonCore.Properties.Resources.sNe + "] ") { Foreground = Brushes.IndianRed });
                this.InfoText492.Inlines.Add(new Run("      " + CommonCore.Properties.Resources.sPrepinacServisni + " ") { Foreground = Brushes.Black });
                this.InfoText492.Inlines.Add(new Run("[" + CommonCore.Properties.Resources.sNe + "]") { Foreground = Brushes.IndianRed });
            }
            // With Umi_ELCOR3, a single passwords entry shows OK only when both HesloProZapis and
            // HesloProCteni are set. Otherwise the read and full-access passwords are reported
            // separately.
            if (((OBJEKTDATA) this.Tree.SystemData).Umi_ELCOR3)
            {
                if (this.Tree.ConstParam.HesloProZapis && this.Tree.ConstParam.HesloProCteni)
                {
                    this.InfoText494.Inlines.Clear();
                    this.InfoText494.Inlines.Add(new Run(CommonCore.Properties.Resources.sHesla + " ") { Foreground = Brushes.Black });
                    this.InfoText494.Inlines.Add(new Run("[" + CommonCore.Properties.Resources.sOK + "]") { Foreground = Brushes.Green });
                }
                else
                {
                    this.InfoText494.Inlines.Clear();
                    this.InfoText494.Inlines.Add(new Run(CommonCore.Properties.Resources.sHesla + " ") { Foreground = Brushes.Black });
                    this.InfoText494.Inlines.Add(new Run("[" + CommonCore.Properties.Resources.sNe + "]") { Foreground = Brushes.IndianRed });
                }
            }
            else
            {
                // The text is cleared once and then gets two label/status pairs. The second pair
                // starts with six spaces to separate it from the first.
                this.InfoText494.Inlines.Clear();
                if (this.Tree.ConstParam.HesloProCteni)
                {
                    this.InfoText494.Inlines.Add(new Run(CommonCore.Properties.Resources.sHesloProCteni + " ") { Foreground = Brushes.Black });
                    this.InfoText494.Inlines.Add(new Run("[" + CommonCore.Properties.Resources.sOK + "]") { Foreground = Brushes.Green });
                }
                else
                {
                    this.InfoText494.Inlines.Add(new Run(CommonCore.Properties.Resources.sHesloProCteni + " ") { Foreground = Brushes.Black });
                    this.InfoText494.Inlines.Add(new Run("[" + CommonCore.Properties.Resources.sNe + "]") { Foreground = Brushes.IndianRed });
                }
                if (this.Tree.ConstParam.HesloProZapis)
                {
                    this.InfoText494.Inlines.Add(new Run("      " + CommonCore.Properties.Resources.sHesloUplnyPristup + " ") { Foreground = Brushes.Black });
                    this.InfoText494.Inlines.Add(new Run("[" + CommonCore.Properties.Resources.sOK + "]") { Foreground = Brushes.Green });
                }
                else
                {
                    this.InfoText494.Inlines.Add(new Run("      " + CommonCore.Properties.Resources.sHesloUplnyPristup + " ") { Foreground = Brushes.Black });
                    this.InfoText494.Inlines.Add(new Run("[" + CommonCore.Properties.Resources.sNe + "]") { Foreground = Brushes.IndianRed });
                }
            }
            // Offline mode shows ComponentToggleOne, ArchiveTab, ComponentToggleSeven and Panel188
            // and hides the other toggles and tabs. ConfigPanel stays in whatever state it had,
            // while the online branch collapses it.
            if (this.hostWindow.CurrentAccess == ViewModes.AccessLevel.Offline)
            {
                this.ComponentToggleOne.Visibility = System.Windows.Visibility.Visible;
                this.ComponentToggleTwo.Visibility = System.Windows.Visibility.Collapsed;
                this.ComponentToggleThree.Visibility = System.Windows.Visibility.Collapsed;
                this.ChannelTab.Visibility = System.Windows.Visibility.Collapsed;
                this.ArchiveTab.Visibility = System.Windows.Visibility.Visible;
                this.AlarmTab.Visibility = System.Windows.Visibility.Collapsed;
                this.ComponentToggleSeven.Visibility = System.Windows.Visibility.Visible;
                this.ComponentToggleEight.Visibility = System.Windows.Visibility.Collapsed;
                this.ComponentToggleNine.Visibility = System.Windows.Visibility.Collapsed;
                this.ComponentToggleTen.Visibility = System.Windows.Visibility.Collapsed;
                // Nodes[0] requires the tree to have at least one node; an empty tree throws here.
                this.Tree.SelectedNode = this.Tree.Nodes[0];
                this.Panel188.Visibility = System.Windows.Visibility.Visible;
                this.ExpandAllToggle.IsChecked = true;
                this.ActiveToggle = this.ExpandAllToggle;
                // OnTabChecked is called directly, with ComponentToggleOne as the sender and null
                // event args, after ExpandAllToggle has been stored as ActiveToggle.
                this.OnTabChecked(this.ComponentToggleOne, null);
                this.ScrollArea.Margin = new Thickness(0.0, 0.0, 0.0, 0.0);
                // Reads one int column from the first row of ArchiveTable2. Values 0, 1 and 2
                // check ModeRadio175, 176 and 177; any other value checks none of them. The table
                // needs at least one row, and Field<int> throws on a DBNull value.
                if (System.Data.DataRowExtensions.Field<int>(this.hostWindow.ArchiveTable2.Rows[0], ResourceStrings.jj(-103275626)) == 0)
                {
                    this.ModeRadio175.IsChecked = true;
                }
                if (System.Data.DataRowExtensions.Field<int>(this.hostWindow.ArchiveTable2.Rows[0], ResourceStrings.jj(-103275626)) == 1)
                {
                    this.ModeRadio176.IsChecked = true;
                }
                if (System.Data.DataRowExtensions.Field<int>(this.hostWindow.ArchiveTable2.Rows[0], ResourceStrings.jj(-103275626)) == 2)
                {
                    this.ModeRadio177.IsChecked = true;
                }
            }
            else
            {
                // When online, ConfigPanel and ComponentToggleOne are collapsed.
                this.ConfigPanel.Visibility = System.Windows.Visibility.Collapsed;
                this.ComponentToggleOne.Visibility = System.Windows.Visibility.Collapsed;
            }
            // The archive length label and the firmware details are filled in both the online and
            // offline cases.
            this.FieldLabel126.Content = this.BuildArchiveLengthText();
            this.FieldLabel472.Content = CommonCore.Properties.Resources.sVerze + " " + CommonCore.Properties.Resources.sZarizeni.ToLower();
            this.ShowFirmwareInfo(this.Tree);
            // CompositionPanel is shown only for this OEM version; nothing here collapses it for
            // the others.
            if (this.hostWindow.OemVersion == OEM_Version.Kalorim)
            {
                this.CompositionPanel.Visibility = System.Windows.Visibility.Visible;
            }
            // Both buttons get the same tooltip banner, built from two resource strings.
            this.ActionButton926.ToolTip = this.hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sVymenaKorTabulky + " " + CommonCore.Properties.Resources.sPlynomeru);
            this.ActionButton927.ToolTip = this.hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sVymenaKorTabulky + " " + CommonCore.Properties.Resources.sPlynomeru);
            // The display order grid is loaded before RefreshCheckStatus runs.
            this.LoadDisplayOrderGrid();
            this.RefreshCheckStatus();
            // The filter toggle is hidden for trees that the host reports as type B.
            if (this.hostWindow.IsTypeB(this.Tree))
            {
                this.FilterToggle105.Visibility = System.Windows.Visibility.Collapsed;
            }
            // All three buttons are collapsed first and become visible again only when
            // HaspInfo.jeTovarniKlic holds. Tooltip banners are then set on ActionButton924 and
            // ActionButton976.
            this.ActionButton976.Visibility = System.Windows.Visibility.Collapsed;
            this.ActionButton977.Visibility = System.Windows.Visibility.Collapsed;
            this.ActionButton975.Visibility = System.Windows.Visibility.Collapsed;
            if (HaspInfo.jeTovarniKlic)
            {
                this.ActionButton977.Visibility = System.Windows.Visibility.Visible;
                this.ActionButton924.ToolTip = this.hostWindow.CreateErrorBanner("Test");
                this.ActionButton976.Visibility = System.Windows.Visibility.Visible;
                this.ActionButton976.ToolTip = this.hostWindow.CreateErrorBanner("Hodinovy test se nepocita");
                this.ActionButton975.Visibility = System.Windows.Visibility.Visible;
            }
            // The host's hint text is replaced with the station label built from this tree.
            this.hostWindow.AddHintText.Text = this.hostWindow.BuildStationLabel(this.Tree);
            // When the host has a CurrentStructure, the quantity legend panel is collapsed and
            // BottomPanel gets a tooltip.
            if (this.hostWindow.CurrentStructure != null)
            {
                this.hostWindow.SetPanelVisibility(this, ViewModes.PanelKind.LegendaMnozstvi, Visibility.Collapsed);
                this.BottomPanel.ToolTip = this.hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sZadejteNazevVeliciny);
            }
            // If the station name differs from its path form, only a log message with sSpatneZnaky
            // is shown, and loading continues.
            if (this.Tree.SystemData.NazevStanice != this.Tree.SystemData.NazevStaniceJakoCesta)
            {
                this.hostWindow.ShowLogMessage(CommonCore.Properties.Resources.sSpatneZnaky);
            }
            // The box is cleared first so that it ends up checked exactly when
            // HaspInfo.Je_VYVOJ_CELY is true.
            this.DevelopmentCheck.IsChecked = false;
            if (HaspInfo.Je_VYVOJ_CELY)
            {
                this.DevelopmentCheck.IsChecked = true;
            }
            // Field limits are applied last, after all values, selections and visibilities above
            // have been set.
            this.ApplyFieldLimits();
        }

        /// <summary>
        /// Refreshes the view for SelectedObject, but only while ComponentToggleOne is checked.
        /// </summary>
        internal void ApplySelection()
        {
            // IsChecked is a nullable bool, so the comparison with true makes a null or false
            // state do nothing.
            if (this.ComponentToggleOne.IsChecked == true)
            {
                this.RefreshForObject(this.SelectedObject);
            }
        }
    }
}
