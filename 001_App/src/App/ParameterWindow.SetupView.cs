/*
 * Loads the connected device's parameters into the parameter window and sets up every control on
 * it. After attaching the parameter tree to the host, it stops with an exception if the device
 * type or host mode is not supported. It then fills the labels, addresses and calculation-norm
 * choices, picks the menu mode from the display byte, resets the data selection, and writes the
 * switch and password status as colored runs. Last it sets up the gas-measurement view, the
 * version text and tooltips, and the factory-key tools, and applies the field lengths.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using static Telves.Comms.Core.Enums;
using static CommonCore.CommonParam;
using PARAM = Telves.Comms.Core.DataFabric.PARAM;
using Properties = CommonCore.Properties;

namespace App
{
    public sealed partial class ParameterWindow : Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        private void InitializeSetupView()
        {
            // The tree is attached before anything reads it, so every later step, including the
            // support checks, works on the attached ParamTree and the host's state.
            host.SetParamTree(this.ParamTree);
            {
                {
                    // Only devices without the Umi_ELCOR3 flag go through these checks. The cast
                    // throws if SystemData is not a PARAM.OBJEKTDATA. Either thrown exception ends
                    // the method before any control is changed.
                    if (!((PARAM.OBJEKTDATA)this.ParamTree.SystemData).Umi_ELCOR3)
                    {
                        if (this.host.Device == DisplayMode.Cancel.Legacy || this.host.Device == DisplayMode.Cancel.LegacyBasic)
                            throw new Exception(Properties.Resources.sStarePouzePro);
                        if (!this.host.CheckLicenseFeature(DisplayMode.FeatureFlag.SetupParameters))
                            throw new Exception(Properties.Resources.sNepodporovano);
                    }

                    // Both panels start hidden each time the view is set up. Nothing in this
                    // method shows them again.
                    this.DetailPanel.Visibility = System.Windows.Visibility.Hidden;
                    this.PreviewPanel.Visibility = System.Windows.Visibility.Hidden;
                    this.LoadSlots();
                    this.InitializeComboBoxes();
                    this.UpdateUnitLabels();
                    // The label starts from the plain text. Then at most one of the four unit
                    // checks below adds a prefix, the unit name and a common suffix, because the
                    // unit is compared against four distinct values. Any other unit leaves the
                    // plain text. The null-conditional ToString turns empty content into an empty
                    // prefix rather than an exception.
                    this.CalorificValueLabel.Content = Properties.Resources.sSpalneTeploProTeplotuHoreni;
                    if (ParamTree.SystemData.TypTeplotaDefaultJednotka == UNIT.TEPLOTA_KELVIN)
                        this.CalorificValueLabel.Content = this.CalorificValueLabel.Content?.ToString() + StringTable.Get(-434640286) + Telves.Comms.Core.ResourceString.GetJednotky(ParamTree.SystemData.TypTeplotaDefaultJednotka) + StringTable.Get(-434640356);
                    if (ParamTree.SystemData.TypTeplotaDefaultJednotka == UNIT.TEPLOTA_DEGREE_CENTIGRADE)
                        this.CalorificValueLabel.Content = this.CalorificValueLabel.Content?.ToString() + StringTable.Get(-434640363) + Telves.Comms.Core.ResourceString.GetJednotky(ParamTree.SystemData.TypTeplotaDefaultJednotka) + StringTable.Get(-434640356);
                    if (ParamTree.SystemData.TypTeplotaDefaultJednotka == UNIT.TEPLOTA_FUNKE)
                        this.CalorificValueLabel.Content = this.CalorificValueLabel.Content?.ToString() + StringTable.Get(-434640380) + Telves.Comms.Core.ResourceString.GetJednotky(ParamTree.SystemData.TypTeplotaDefaultJednotka) + StringTable.Get(-434640356);
                    if (ParamTree.SystemData.TypTeplotaDefaultJednotka == UNIT.TEPLOTA_FAHRENHEIT)
                        this.CalorificValueLabel.Content = this.CalorificValueLabel.Content?.ToString() + StringTable.Get(-434640337) + Telves.Comms.Core.ResourceString.GetJednotky(ParamTree.SystemData.TypTeplotaDefaultJednotka) + StringTable.Get(-434640356);



                    this.Address1Box.Text = ParamTree.SystemData.Adresa1.ToString();
                    this.Address2Box.Text = ParamTree.SystemData.Adresa2.ToString();

                    // Selects the norm item whose Tag equals the device's norm. A miss sets -1 and
                    // the loop goes on, so with no match the combo ends unselected. With an empty
                    // combo the selection is left as it was.
                    for (int i = 0; i < NormCombo.Items.Count; i++)
                    {
                        if ((PREPOCETPODLENORMY)((ComboBoxItem)NormCombo.Items[i]).Tag == ParamTree.SystemData.PrepocetPodleNormy)
                        {
                            NormCombo.SelectedIndex = i;
                            break;
                        }
                        else
                            NormCombo.SelectedIndex = -1;
                    }

                    // Enabling runs after selection, so the device's current norm stays selected
                    // even when the check marks its item disabled for the region and software
                    // version.
                    for (int i = 0; i < NormCombo.Items.Count; i++)
                    {
                        ((ComboBoxItem)NormCombo.Items[i]).IsEnabled = ParamTree.SystemData.JeMoznaKombinaceRegionNorma(ParamTree.SystemData.RegionPouziti, (PREPOCETPODLENORMY)((ComboBoxItem)NormCombo.Items[i]).Tag, ParamTree.ConstParam.iVerzeSW);
                    }

                    // Runs after the address boxes and the norm combo have their values.
                    this.RefreshFields();

                    // A display value of 0 means user menu and 128 means scroll menu. Any other
                    // value leaves optionFlag and MenuTypeText as they already were.
                    if (ParamTree.ConstParam.display == 0)
                    {
                        this.optionFlag = true;
                        this.MenuTypeText.Text = Properties.Resources.sUzivatelMenu;
                    }

                    if (ParamTree.ConstParam.display == 128)
                    {
                        this.optionFlag = false;
                        this.MenuTypeText.Text = Properties.Resources.sScrollMenu;

                        // In scroll-menu mode, items tagged 11 or -11 are disabled in each
                        // quantity combo. Convert.ToInt32 turns a null Tag into 0, so untagged
                        // items stay enabled. A Tag that is not a number throws.
                        for (int i = 0; i < this.QuantityCombo.Items.Count; i++)
                        {
                            if (Convert.ToInt32(((ComboBoxItem)this.QuantityCombo.Items[i]).Tag) == 11 || Convert.ToInt32(((ComboBoxItem)this.QuantityCombo.Items[i]).Tag) == -11)
                            {
                                ((ComboBoxItem)this.QuantityCombo.Items[i]).IsEnabled = false;
                            }
                        }

                        for (int i = 0; i < this.GasCombo.Items.Count; i++)
                        {
                            if (Convert.ToInt32(((ComboBoxItem)this.GasCombo.Items[i]).Tag) == 11 || Convert.ToInt32(((ComboBoxItem)this.GasCombo.Items[i]).Tag) == -11)  // na prezentacích zakázat ovlivnění bal. teploty
                            {
                                ((ComboBoxItem)this.GasCombo.Items[i]).IsEnabled = false;
                            }
                        }

                        // The second gas combo is only filtered when the device has both entities.
                        // Otherwise its items are left untouched.
                        if (this.HasBothEntities())
                        {
                            for (int i = 0; i < this.GasSecondCombo.Items.Count; i++)
                            {
                                if (Convert.ToInt32(((ComboBoxItem)this.GasSecondCombo.Items[i]).Tag) == 11 || Convert.ToInt32(((ComboBoxItem)this.GasSecondCombo.Items[i]).Tag) == -11)
                                {
                                    ((ComboBoxItem)this.GasSecondCombo.Items[i]).IsEnabled = false;
                                }
                            }
                        }
                    }

                    // Puts the archive selection back to its start state: minute archive, no
                    // items, no date range, and all indices, offsets, counters and paging at zero.
                    this.ToggleTwo.IsChecked = true;
                    this.selection.SelectedObject = null;
                    this.selection.SelectedParent = null;
                    this.selection.SelectedDevice = null;
                    this.selection.DataSetType = TYP_DS.MINUTA;
                    this.selection.SelectedSetpoint = null;
                    this.selection.SelectedValue = null;
                    this.selection.Index1 = 0;
                    this.selection.Index2 = 0;
                    this.selection.Index3 = 0;
                    this.selection.Index4 = 0;
                    this.selection.Index5 = 0;
                    this.selection.Index7 = 0;
                    this.selection.Index9 = 0;
                    this.selection.Index10 = 0;
                    this.selection.Index11 = 0;
                    this.selection.Index12 = 0;
                    this.selection.Index13 = 0;
                    this.selection.Index14 = 0;
                    this.selection.Index15 = 0;
                    this.selection.Index16 = 0;
                    this.selection.Index8 = 0;

                    // The flags are cleared first and then set from this tree, so nothing from an
                    // earlier tree carries over.
                    this.AllowEdit = false;
                    this.pendingUpdate = false;
                    if (this.ParamTree.ConstParam.PrepinacMetrologicky == true)
                        this.AllowEdit = true;

                    if (this.ParamTree.ConstParam.PrepinacServisni == true)
                        this.pendingUpdate = true;

                    // Each of the four branches rebuilds SwitchesText from scratch. It writes two
                    // label runs in black, and after each label a status run: the green text when
                    // the switch is on and the IndianRed text when it is off. For example, with
                    // AllowEdit true and pendingUpdate false, the result is label, green, label,
                    // red.
                    if (this.AllowEdit && this.pendingUpdate)
                    {
                        this.SwitchesText.Inlines.Clear();
                        this.SwitchesText.Inlines.Add(new Run(Properties.Resources.sPrepinace + StringTable.Get(-434671496) +
                            Properties.Resources.sMetrologicky + StringTable.Get(-434671496)) { Foreground = Brushes.Black });
                        this.SwitchesText.Inlines.Add(new Run((StringTable.Get(-434640167))) { Foreground = Brushes.Green });
                        this.SwitchesText.Inlines.Add(new Run(StringTable.Get(-434669433) + Properties.Resources.sPrepinacServisni + StringTable.Get(-434671496)) { Foreground = Brushes.Black });
                        this.SwitchesText.Inlines.Add(new Run((StringTable.Get(-434640167))) { Foreground = Brushes.Green });
                    }
                    else if (this.AllowEdit && !this.pendingUpdate)
                    {
                        this.SwitchesText.Inlines.Clear();
                        this.SwitchesText.Inlines.Add(new Run(Properties.Resources.sPrepinace + StringTable.Get(-434671496) +
                            Properties.Resources.sMetrologicky + StringTable.Get(-434671496)) { Foreground = Brushes.Black });
                        this.SwitchesText.Inlines.Add(new Run((StringTable.Get(-434640167))) { Foreground = Brushes.Green });
                        this.SwitchesText.Inlines.Add(new Run(StringTable.Get(-434669433) + Properties.Resources.sPrepinacServisni + StringTable.Get(-434671496)) { Foreground = Brushes.Black });
                        this.SwitchesText.Inlines.Add(new Run(StringTable.Get(-434640170)) { Foreground = Brushes.IndianRed });
                    }
                    else if (!this.AllowEdit && this.pendingUpdate)
                    {
                        this.SwitchesText.Inlines.Clear();
                        this.SwitchesText.Inlines.Add(new Run(Properties.Resources.sPrepinace + StringTable.Get(-434671496) +
                            Properties.Resources.sMetrologicky + StringTable.Get(-434671496)) { Foreground = Brushes.Black });
                        this.SwitchesText.Inlines.Add(new Run((StringTable.Get(-434640170))) { Foreground = Brushes.IndianRed });
                        this.SwitchesText.Inlines.Add(new Run(StringTable.Get(-434669433) + Properties.Resources.sPrepinacServisni + StringTable.Get(-434671496)) { Foreground = Brushes.Black });
                        this.SwitchesText.Inlines.Add(new Run(StringTable.Get(-434640167)) { Foreground = Brushes.Green });
                    }
                    else if (!this.AllowEdit && !this.pendingUpdate)
                    {
                        this.SwitchesText.Inlines.Clear();
                        this.SwitchesText.Inlines.Add(new Run(Properties.Resources.sPrepinace + StringTable.Get(-434671496) +
                            Properties.Resources.sMetrologicky + StringTable.Get(-434671496)) { Foreground = Brushes.Black });
                        this.SwitchesText.Inlines.Add(new Run(StringTable.Get(-434640170)) { Foreground = Brushes.IndianRed });
                        this.SwitchesText.Inlines.Add(new Run(StringTable.Get(-434669433) + Properties.Resources.sPrepinacServisni + StringTable.Get(-434671496)) { Foreground = Brushes.Black });
                        this.SwitchesText.Inlines.Add(new Run(StringTable.Get(-434640170)) { Foreground = Brushes.IndianRed });
                    }

                    // Umi_ELCOR3 devices show one combined password line, which is green only when
                    // both the write and the read password are set. Other devices show separate
                    // read and full-access lines, each with its own status color.
                    if (((PARAM.OBJEKTDATA)this.ParamTree.SystemData).Umi_ELCOR3)
                    {
                        if (this.ParamTree.ConstParam.HesloProZapis && this.ParamTree.ConstParam.HesloProCteni)
                        {
                            this.PasswordsText.Inlines.Clear();
                            this.PasswordsText.Inlines.Add(new Run(Properties.Resources.sHesla + StringTable.Get(-434671496)) { Foreground = Brushes.Black });
                            this.PasswordsText.Inlines.Add(new Run(StringTable.Get(-434640167)) { Foreground = Brushes.Green });
                        }
                        else
                        {
                            this.PasswordsText.Inlines.Clear();
                            this.PasswordsText.Inlines.Add(new Run(Properties.Resources.sHesla + StringTable.Get(-434671496)) { Foreground = Brushes.Black });
                            this.PasswordsText.Inlines.Add(new Run(StringTable.Get(-434640170)) { Foreground = Brushes.IndianRed });
                        }
                    }
                    else
                    {
                        // Cleared once up front, because both of the following blocks append to
                        // the same text.
                        this.PasswordsText.Inlines.Clear();

                        if (this.ParamTree.ConstParam.HesloProCteni)
                        {
                            this.PasswordsText.Inlines.Add(new Run(Properties.Resources.sHesloProCteni + StringTable.Get(-434671496)) { Foreground = Brushes.Black });
                            this.PasswordsText.Inlines.Add(new Run(StringTable.Get(-434640167)) { Foreground = Brushes.Green });
                        }
                        else
                        {
                            this.PasswordsText.Inlines.Add(new Run(Properties.Resources.sHesloProCteni + StringTable.Get(-434671496)) { Foreground = Brushes.Black });
                            this.PasswordsText.Inlines.Add(new Run(StringTable.Get(-434640170)) { Foreground = Brushes.IndianRed });
                        }

                        if (this.ParamTree.ConstParam.HesloProZapis)
                        {
                            this.PasswordsText.Inlines.Add(new Run(StringTable.Get(-434669433) + Properties.Resources.sHesloUplnyPristup + StringTable.Get(-434671496)) { Foreground = Brushes.Black });
                            this.PasswordsText.Inlines.Add(new Run(StringTable.Get(-434640167)) { Foreground = Brushes.Green });
                        }
                        else
                        {
                            this.PasswordsText.Inlines.Add(new Run(StringTable.Get(-434669433) + Properties.Resources.sHesloUplnyPristup + StringTable.Get(-434671496)) { Foreground = Brushes.Black });
                            this.PasswordsText.Inlines.Add(new Run(StringTable.Get(-434640170)) { Foreground = Brushes.IndianRed });
                        }
                    }
                    if (this.host.Device == DisplayMode.Cancel.GasMeasurement)//plynova mereni
                    {
                        // In gas-measurement mode, only ApplyToggle, ToggleFive and ToggleSeven
                        // stay visible among the mode toggles, and the first tree node is
                        // selected.
                        this.ApplyToggle.Visibility = System.Windows.Visibility.Visible;

                        this.ToggleTwo.Visibility = System.Windows.Visibility.Hidden;
                        this.ToggleThree.Visibility = System.Windows.Visibility.Hidden;
                        this.ToggleFour.Visibility = System.Windows.Visibility.Hidden;
                        this.ToggleFive.Visibility = System.Windows.Visibility.Visible;
                        this.ToggleSix.Visibility = System.Windows.Visibility.Hidden;
                        this.ToggleSeven.Visibility = System.Windows.Visibility.Visible;
                        this.ToggleEight.Visibility = System.Windows.Visibility.Hidden;
                        this.ToggleNine.Visibility = System.Windows.Visibility.Hidden;
                        this.ToggleTen.Visibility = System.Windows.Visibility.Hidden;

                        this.ParamTree.SelectedNode = this.ParamTree.Nodes[0];
                        this.GasOptionsPanel.Visibility = System.Windows.Visibility.Visible;

                        // selectedItem is stored before OnModeToggleChecked is called directly,
                        // with ApplyToggle as the sender and no event arguments, so the handler
                        // runs without any click.
                        this.ExpandToggle.IsChecked = true;
                        this.selectedItem = this.ExpandToggle;
                        this.OnModeToggleChecked(this.ApplyToggle, null);

                        this.ContentScroller.Margin = new Thickness(0, 0, 0, 0);

                        // The same column of the first DisplayTable row picks the view radio: 0
                        // shows both, 1 the tree only, 2 the list only. Other values leave the
                        // radios as they were. Field<int> throws if the cell is DBNull, and
                        // Rows[0] needs at least one row.
                        if (this.host.SettingsTable.Rows[0].Field<int>(StringTable.Get(-434694140)) == 0)
                            this.showBothRadio.IsChecked = true;

                        if (this.host.SettingsTable.Rows[0].Field<int>(StringTable.Get(-434694140)) == 1)
                            this.showTreeOnlyRadio.IsChecked = true;

                        if (this.host.SettingsTable.Rows[0].Field<int>(StringTable.Get(-434694140)) == 2)
                            this.showListOnlyRadio.IsChecked = true;
                    }
                    else
                    {
                        // Outside gas-measurement mode, the gas panel and ApplyToggle are hidden.
                        // The toggles keep their current visibility.
                        this.GasPanel.Visibility = System.Windows.Visibility.Hidden;
                        this.ApplyToggle.Visibility = System.Windows.Visibility.Hidden;
                    }


                    this.DsTitleLabel.Content = this.GetArchiveLengthText();
                    this.VersionLabel.Content = Properties.Resources.sVerze + StringTable.Get(-434671531) + Properties.Resources.sZarizeni.ToLower();

                    this.ShowFirmwareInfo(this.ParamTree);
                    // The OEM panel is only made visible here. For other OEM versions its
                    // visibility is left as set elsewhere.
                    if (this.host.OemVersion == OEM_Version.BRADETIA)
                        this.OemPanel.Visibility = System.Windows.Visibility.Visible;

                    // The button and the menu item get the same tooltip text.
                    this.CorrectionTableButton.ToolTip = this.host.CreateWarningPanel(Properties.Resources.sVymenaKorTabulky + StringTable.Get(-434671531) + Properties.Resources.sPlynomeru);
                    this.CorrectionTableMenuItem.ToolTip = this.host.CreateWarningPanel(Properties.Resources.sVymenaKorTabulky + StringTable.Get(-434671531) + Properties.Resources.sPlynomeru);
                    // The tooltip is built from two resource strings looked up by key, each
                    // followed by its own separator text.
                    this.ResourceInfoButton.ToolTip = this.host.CreateWarningPanel(
                        Telves.Comms.Core.ResourceString.GetString(StringTable.Get(-434640180)) + StringTable.Get(-434640144) +
                        Telves.Comms.Core.ResourceString.GetString(StringTable.Get(-434640153)) + StringTable.Get(-434640245));

                    this.BuildOrderTable();
                    this.RefreshCheckResults();

                    // Restricted trees hide the whole edit panel after the buttons have been
                    // updated.
                    if (this.host.IsTypeCode128(this.ParamTree))
                        this.EditPanel.Visibility = System.Windows.Visibility.Hidden;

                    // The factory tools are hidden first, so they stay hidden unless the
                    // factory-key flag below is set.
                    KeySerialButton.Visibility = System.Windows.Visibility.Hidden;
                    FactoryPanel.Visibility = System.Windows.Visibility.Hidden;
                    this.ExportOpcButton.Visibility = System.Windows.Visibility.Hidden;


                    // ManufacturerButton and KeyMemoryButton only get tooltips here. Their
                    // visibility is not changed in this method.
                    if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
                    {
                        this.FactoryPanel.Visibility = System.Windows.Visibility.Visible;
                        this.ManufacturerButton.ToolTip = this.host.CreateWarningPanel(StringTable.Get(-434640199));
                        this.KeySerialButton.Visibility = System.Windows.Visibility.Visible;
                        this.KeySerialButton.ToolTip = this.host.CreateWarningPanel(StringTable.Get(-434639950));
                        this.ExportOpcButton.Visibility = System.Windows.Visibility.Visible;
                        this.KeyMemoryButton.ToolTip = this.host.CreateWarningPanel(StringTable.Get(-434639511));
                        // The report and last-file tooltips include the path, so they are set only
                        // when a path is known. Otherwise any earlier tooltips stay.
                        if (this.lastFilePath != null)
                        {

                            this.ReportButton.ToolTip = this.host.CreateWarningPanel(StringTable.Get(-434639368) + this.lastFilePath);
                            this.LastFileButton.ToolTip = this.host.CreateWarningPanel(StringTable.Get(-434639253) + this.lastFilePath);
                        }
                    }
                    this.host.StatusText2.Text = this.host.BuildStationIdentity(this.ParamTree);

                    // This checks the host's ParamTree, not this window's, before collapsing the
                    // search panel and setting the options tooltip.
                    if (this.host.ParamTree != null)
                    {
                        this.host.SetPanelVisibility(this, DisplayMode.PanelKind.Search, System.Windows.Visibility.Collapsed);
                        this.optionsPanel.ToolTip = this.host.CreateWarningPanel(Properties.Resources.sZadejteNazevVeliciny);
                    }

                    // A warning is shown when the station name differs from its path form, which
                    // means the name holds characters that change when used as a path.
                    if (this.ParamTree.SystemData.NazevStanice != this.ParamTree.SystemData.NazevStaniceJakoCesta)
                        this.host.ShowMessage(Properties.Resources.sSpatneZnaky);

                    // Reset to unchecked first, so the box is checked only when the development
                    // flag is set.
                    this.DevelopmentCheckBox.IsChecked = false;
                    if (AHoHASP.HASP.HaspInfo.Je_VYVOJ_CELY) this.DevelopmentCheckBox.IsChecked = true;

                    // Applied last, after every text field has been filled.
                    this.ApplyMaxLengths();
                }
            }
        }

    }
}
