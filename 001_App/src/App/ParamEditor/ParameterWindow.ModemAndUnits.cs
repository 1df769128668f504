/*
 * Drives the parameter editor's modem panel, unit pickers and a few commands and calculations on
 * the loaded parameter tree (ParamTree), the selected object (SelectedObject) and the host window.
 * RefreshModemPanel controls what the modem panel shows: HideAllModemFields collapses the panels,
 * the modem type picks which ones ShowModemFieldsFor reopens, and the custom-settings check box
 * has the last word. Unit combos are filled by walking the UNIT values until
 * ResourceString.GetJednotky gives an empty name, and the wanted unit is then selected. Other
 * methods mirror the error tree's selection into the object list, estimate how long the data
 * archive can run, copy this program's file version into a tree, and convert entered calorific and
 * digit values into stored fields.
 */
using System;
using System.Linq;
using System.Text;
using Telves.Comms.Core;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace App.ParamEditor
{
    public sealed partial class ParameterWindow : Window
    {
        /// <summary>
        /// Shows serialValuePanel only when the selected tree node's type is INA_TUEXPRESS or
        /// INA_TUEXPRESS_ECO, and collapses it for every other type.
        /// </summary>
        internal void SetBypassVisibility()
        {
            if (Enums.In(ParamTree.SelectedNode.Tag.Typ, new TYP[] { TYP.INA_TUEXPRESS, TYP.INA_TUEXPRESS_ECO }))
            {
                serialValuePanel.Visibility = Visibility.Visible;
            }
            else
            {
                serialValuePanel.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Mirrors the error-tree selection into ObjectList by matching item Tags by reference.
        /// Device nodes (SkutecnaZarizeni, NFC_TAG, MR_CUBE_PLUGIN) select the list items of all
        /// their children. Plain nodes that are neither Systemy nor devices select their own item.
        /// System nodes that are not devices, and the first root item, leave the list with nothing
        /// selected.
        /// </summary>
        private void SyncSelectedTreeItems()
        {
            // The selection is cleared first, so a selection that matches nothing leaves the list
            // empty rather than keeping the old items.
            ObjectList.SelectedItems.Clear();

            int i;
            int j;

            bool nachazzizeniv = ErrorTree.SelectedItem != null && ErrorTree.Items[0] != null;
            if (nachazzizeniv)
            {
                // The first root item is skipped; only nodes below it map onto list items.
                bool nejedenzaznamvnode = ErrorTree.SelectedItem != ErrorTree.Items[0];
                if (nejedenzaznamvnode)
                {
                    if (((OBJEKTDATA)((TreeViewItem)ErrorTree.SelectedItem).Tag).Attrib.SkutecnaZarizeni ||
                         ((OBJEKTDATA)((TreeViewItem)ErrorTree.SelectedItem).Tag).Typ == TYP.NFC_TAG ||
                         ((OBJEKTDATA)((TreeViewItem)ErrorTree.SelectedItem).Tag).Typ == TYP.MR_CUBE_PLUGIN)
                    {
                        // Nested scan: each child of the selected node is checked against each
                        // list item, so a child's tag found twice selects both items.
                        for (j = 0; j < ((TreeViewItem)ErrorTree.SelectedItem).Items.Count; j++)
                        {
                            for (i = 0; i < ObjectList.Items.Count; i++)
                            {
                                if (((DisplayItem)ObjectList.Items[i]).Tag == ((TreeViewItem)((TreeViewItem)ErrorTree.SelectedItem).Items[j]).Tag)
                                {
                                    ObjectList.SelectedItems.Add(ObjectList.Items[i]);
                                    // SelectedItem returns the first item of a multi-selection, so
                                    // each call scrolls to the earliest match rather than the one
                                    // just added.
                                    ObjectList.ScrollIntoView(ObjectList.SelectedItem);
                                }
                            }
                        }
                    }

                    // This test excludes the node types the block above handles, so at most one of
                    // the two blocks runs for a node.
                    if (!((OBJEKTDATA)((TreeViewItem)ErrorTree.SelectedItem).Tag).Attrib.Systemy
                         && !((OBJEKTDATA)((TreeViewItem)ErrorTree.SelectedItem).Tag).Attrib.SkutecnaZarizeni
                         && ((OBJEKTDATA)((TreeViewItem)ErrorTree.SelectedItem).Tag).Typ != TYP.NFC_TAG
                         && !(((OBJEKTDATA)((TreeViewItem)ErrorTree.SelectedItem).Tag).Typ == TYP.MR_CUBE_PLUGIN))
                    {
                        for (i = 0; i < ObjectList.Items.Count; i++)
                        {
                            if (((DisplayItem)ObjectList.Items[i]).Tag == ((TreeViewItem)ErrorTree.SelectedItem).Tag)
                            {
                                ObjectList.SelectedItems.Add(ObjectList.Items[i]);
                                ObjectList.ScrollIntoView(ObjectList.SelectedItem);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing when the bound command runs.
        /// </summary>
        public void OnCommandIgnored(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
        }

        public void OnCloseExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// For a counter: sets DigitZakladni on every PRUTOK node in the counter's parent tree
        /// whose Vstup equals the counter's Vstup, then calls PARAM.VypoctiCitacDigit. The
        /// recalculation runs once after the loop, even when no flow matched. SelectedObject is
        /// cast to CITACDATA, so it must be a counter whenever the parent tree contains any PRUTOK
        /// node.
        /// </summary>
        private void ApplyDigitValue(double value)
        {
            if (SelectedObject != null && SelectedObject.Typ != TYP.NONE)
            {
                for (int i = 0; i < SelectedObject.Parent.OwnerTreeNodeStructure.Nodes.Count; i++)
                {
                    if (SelectedObject.Parent.OwnerTreeNodeStructure.Nodes[i].Tag.Typ == TYP.PRUTOK && ((PRUTOKDATA)SelectedObject.Parent.OwnerTreeNodeStructure.Nodes[i].Tag).Vstup == ((CITACDATA)SelectedObject).Vstup)
                    {
                        ((PRUTOKDATA)SelectedObject.Parent.OwnerTreeNodeStructure.Nodes[i].Tag).DigitZakladni = Convert.ToSingle(value);
                    }
                }
                PARAM.VypoctiCitacDigit(SelectedObject);
            }
        }

        /// <summary>
        /// Reads summaryText only after RefreshValidation has run, then shows that text through the
        /// host window.
        /// </summary>
        internal void OnApplyClicked()
        {
            RefreshValidation();
            hostWindow.ShowMessage(summaryText.Text);
        }

        /// <summary>
        /// Copies the running assembly's four file-version parts into the tree's SystemData as four
        /// raw bytes, in major, minor, build, private order. Each cast keeps only the low 8 bits,
        /// so a build part of 300 is stored as 44. The tree's display order is then stored as well.
        /// </summary>
        internal void StampFirmwareVersion(TreeStructure t)
        {
            System.Diagnostics.FileVersionInfo fvi = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string version = fvi.FileVersion;
            byte[] oArray = new byte[4];
            oArray[0] = (byte)fvi.FileMajorPart;
            oArray[1] = (byte)fvi.FileMinorPart;
            oArray[2] = (byte)fvi.FileBuildPart;
            oArray[3] = (byte)fvi.FilePrivatePart;
            t.SystemData.VerzeTelvesuRaw = oArray;
            StoreDisplayOrder(t);
        }

        /// <summary>
        /// Stores the display order only if the tree has a StrktParametru; otherwise the call does
        /// nothing.
        /// </summary>
        internal void StoreDisplayOrder(TreeStructure t)
        {
            if (t.StrktParametru != null)
            {
                t.StrktParametru.PoradiZobrazeni = ReadDisplayOrder();
            }
        }

        /// <summary>
        /// Opens a text dialog seeded with the current calorific value. Only when the dialog
        /// returns true is the text copied back and the stored value recalculated.
        /// </summary>
        private void OnEditFlueTemperatureClicked(object sender, RoutedEventArgs e)
        {
            bool? dr = true;

            TextInputDialog calculateWindow = new TextInputDialog(CalorificTextBox.Text, this, hostWindow);
            if (calculateWindow.ShowDialog() == dr)
            {
                CalorificTextBox.Text = calculateWindow.Result.LastInput;
                // The entered value is converted with the default unit's table entries: (value -
                // Offset) / Digit. For example, 10 with a digit of 2 and an offset of 0 stores 5.
                ParamTree.SystemData.SpalneTeplo = Convert.ToSingle(((float)hostWindow.ValidateTextBox(CalorificTextBox, AppConstants.FieldRole.CV).Value - Constants.OffsetJednotek[ParamTree.SystemData.TypSpalneTeploDefaultJednotka]) / Constants.DigitJednotek[ParamTree.SystemData.TypSpalneTeploDefaultJednotka]);
            }
        }

        private void OnApplyMatchingItemClicked(object sender, RoutedEventArgs e)
        {
            MODEMDATA modem = EnsureModemData();
            // EnsureModemData returns null when both modems exist, and then nothing is selected.
            if (modem == null) return;
            TreeNodeStructure cnvDec = ((OBJEKTDATA)modem).OwnerTreeNodeStructure;
            // The combo is repopulated before searching, with the second argument chosen by
            // whether the current item is CommToggle2.
            if (State.ThirdRef == (object)CommToggle2)
            {
                PopulateObjectCombo(true, 0);
            }
            else
            {
                PopulateObjectCombo(true, 1);
            }

            int i = 0;
            while (i < ModemBitComboBox.Items.Count)
            {
                // Each combo item wraps a DisplayItem in its Tag; items whose inner Tag is null
                // are skipped.
                DisplayItem itemTag = (DisplayItem)((ComboBoxItem)ModemBitComboBox.Items[i]).Tag;
                if (itemTag.Tag != null && (EntityFabric)itemTag.Tag == (EntityFabric)cnvDec.Tag)
                {
                    // The loop does not stop at a match, so when several items match, the last one
                    // stays selected.
                    ModemBitComboBox.SelectedIndex = i;
                }
                i++;
            }

            // ApplyModemBits and the message run even if no item matched, using whatever selection
            // the combo already had.
            ApplyModemBits();
            hostWindow.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
        }

        private void RefreshModemPanel()
        {
            // The modem's own type, which the type combo writes before this runs (as the
            // calculator's twin, ParameterEditorWindow.ObjectEditors.cs:367); the combo has no item for a new modem's.
            TYPMODEMU typ = ((MODEMDATA)SelectedObject).TypModemu;

            HideAllModemFields();

            switch (typ)
            {
                default:
                    break;
                // XX shows just the type panel; GPRS_WAVING and unlisted types leave every modem
                // field hidden.
                case TYPMODEMU.XX:
                    meterTypePanel2.Visibility = Visibility.Visible;
                    break;
                case TYPMODEMU.GPRS_WAVING:
                    break;
                case TYPMODEMU.GPRS_COMAP3:
                    // The two flags choose the extra fields: the first adds log, password,
                    // description and authentication rows, and the second adds the
                    // secure-connection rows. CDMA_SIEMENS and NB_IOT use the same pair.
                    ShowModemFieldsFor(false, false);
                    break;
                case TYPMODEMU.GPRS_TELITE:
                    ShowModemFieldsFor(false, true);
                    break;
                case TYPMODEMU.CDMA_SIEMENS:
                    ShowModemFieldsFor(true, false);
                    break;
                case TYPMODEMU.AWTV095:
                    ShowModemFieldsFor(true, true);
                    break;
                case TYPMODEMU.NB_IOT:
                    ShowModemFieldsFor(true, false);
                    break;
            }

            // Without Umi_ELCOR3 these three panels stay hidden whatever the modem type opened.
            if (!((OBJEKTDATA)ParamTree.SystemData).Umi_ELCOR3)
            {
                specialInitPanel.Visibility = Visibility.Collapsed;
                meterOptionPanel1.Visibility = Visibility.Collapsed;
                portRowPanel.Visibility = Visibility.Collapsed;
            }

            // Splits SpecialInicializace into the three labels of specialInitState by reference.
            // SecondLabel is then the text shown in NameTextBox2 when custom settings are off.
            ParseInitString(((MODEMDATA)SelectedObject).SpecialInicializace, ref specialInitState.FirstLabel, ref specialInitState.SecondLabel, ref specialInitState.ThirdLabel);

            // This block runs last. It overrides the networkSection and meterOptionPanel1
            // visibility set above, including the service-mode setting.
            if (Convert.ToBoolean(chk_mojeNastaveni.IsChecked))
            {
                // With custom settings on, the raw SpecialInicializace string is shown instead of
                // the parsed part.
                NameTextBox2.Text = ((MODEMDATA)SelectedObject).SpecialInicializace;
                networkSection.Visibility = Visibility.Visible;
                meterOptionPanel1.Visibility = Visibility.Visible;
                meterNameImage.Visibility = Visibility.Visible;
                SpecialInitButton.Visibility = Visibility.Visible;
                // The QCID field and the extra connection panels exist only for NB_IOT, and the
                // panels also need Bit_Option_NB_IoT.
                tb_QCID.Visibility = typ == TYPMODEMU.NB_IOT ? Visibility.Visible : Visibility.Collapsed;
                if (typ == TYPMODEMU.NB_IOT && ((MODEMDATA)SelectedObject).Bit_Option_NB_IoT)
                {
                    connectionTextPanel2.Visibility = Visibility.Visible;
                    connectionTextPanel3.Visibility = Visibility.Visible;
                    connectionTextPanel4.Visibility = Visibility.Visible;
                }
                else
                {
                    connectionTextPanel2.Visibility = Visibility.Collapsed;
                    connectionTextPanel3.Visibility = Visibility.Collapsed;
                    connectionTextPanel4.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                NameTextBox2.Text = specialInitState.SecondLabel;
                networkSection.Visibility = Visibility.Collapsed;
                meterOptionPanel1.Visibility = Visibility.Collapsed;
                meterNameImage.Visibility = Visibility.Collapsed;
                SpecialInitButton.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Collapses every panel that ShowModemFieldsFor can show, plus the three NB-IoT connection
        /// panels. meterNameImage, SpecialInitButton and tb_QCID are not reset here.
        /// </summary>
        private void HideAllModemFields()
        {
            meterTypePanel2.Visibility = Visibility.Collapsed;
            specialInitPanel.Visibility = Visibility.Collapsed;
            meterOptionPanel1.Visibility = Visibility.Collapsed;
            meterOptionPanel2.Visibility = Visibility.Collapsed;
            connectionPanel1.Visibility = Visibility.Collapsed;
            connectionPanel2.Visibility = Visibility.Collapsed;
            meterNamePanel.Visibility = Visibility.Collapsed;
            addressRowPanel.Visibility = Visibility.Collapsed;
            secureRowPanel.Visibility = Visibility.Collapsed;
            userRowPanel.Visibility = Visibility.Collapsed;
            pinRowPanel.Visibility = Visibility.Collapsed;
            descriptionRowPanel.Visibility = Visibility.Collapsed;
            passwordRowPanel.Visibility = Visibility.Collapsed;
            itemButtonsWrap.Visibility = Visibility.Collapsed;
            networkPanel.Visibility = Visibility.Collapsed;
            logPeriodPanel.Visibility = Visibility.Collapsed;
            logPeriodLabel.Visibility = Visibility.Collapsed;
            LogPeriodTextBox.Visibility = Visibility.Collapsed;
            logOptionPanel.Visibility = Visibility.Collapsed;
            LogOptionTextBox.Visibility = Visibility.Collapsed;
            logOptionLabel.Visibility = Visibility.Collapsed;
            LogOptionTextBox2.Visibility = Visibility.Collapsed;
            logLimitPanel.Visibility = Visibility.Collapsed;
            connectionSection.Visibility = Visibility.Collapsed;
            authenticationPanel.Visibility = Visibility.Collapsed;
            connectionTextPanel1.Visibility = Visibility.Collapsed;
            networkSection.Visibility = Visibility.Collapsed;
            portRowPanel.Visibility = Visibility.Collapsed;
            connectionTextPanel2.Visibility = Visibility.Collapsed;
            connectionTextPanel3.Visibility = Visibility.Collapsed;
            connectionTextPanel4.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Opens the base field set common to all modem types, then adds fields by the two flags
        /// and the option check boxes. IsChecked is bool?, so an indeterminate (null) box counts as
        /// unchecked. For example, AWTV095 passes (true, true) and gets both the CDMA-style rows
        /// and, with MeterOptionCheck2 checked, the secure row.
        /// </summary>
        private void ShowModemFieldsFor(bool cdma, bool telite)
        {
            meterTypePanel2.Visibility = Visibility.Visible;
            connectionPanel1.Visibility = Visibility.Visible;
            pinRowPanel.Visibility = Visibility.Visible;
            specialInitPanel.Visibility = Visibility.Visible;
            meterOptionPanel1.Visibility = Visibility.Visible;
            meterOptionPanel2.Visibility = Visibility.Visible;
            networkPanel.Visibility = Visibility.Visible;
            itemButtonsWrap.Visibility = Visibility.Visible;
            connectionSection.Visibility = Visibility.Visible;
            connectionTextPanel1.Visibility = Visibility.Visible;
            portRowPanel.Visibility = Visibility.Visible;
            if (cdma)
            {
                logPeriodPanel.Visibility = Visibility.Visible;
                logLimitPanel.Visibility = Visibility.Visible;
                descriptionRowPanel.Visibility = Visibility.Visible;
                passwordRowPanel.Visibility = Visibility.Visible;
                authenticationPanel.Visibility = Visibility.Visible;
                meterNamePanel.Visibility = Visibility.Visible;
                if (MeterOptionCheck2.IsChecked == true)
                {
                    addressRowPanel.Visibility = Visibility.Visible;
                    portRowPanel.Visibility = Visibility.Visible;
                }
                // Index 0 and no selection (-1) both keep the log-period text hidden; any later
                // option shows it.
                if (LogPeriodCombo.SelectedIndex != -1 && LogPeriodCombo.SelectedIndex != 0)
                {
                    logPeriodLabel.Visibility = Visibility.Visible;
                    LogPeriodTextBox.Visibility = Visibility.Visible;
                }
            }

            // The user row needs all three: the second flag, MeterOptionCheck2 and SecureCheck.
            if (telite && MeterOptionCheck2.IsChecked == true)
            {
                secureRowPanel.Visibility = Visibility.Visible;
                if (SecureCheck.IsChecked == true)
                {
                    userRowPanel.Visibility = Visibility.Visible;
                }
            }

            if (MeterOptionCheck2.IsChecked == true)
            {
                logOptionPanel.Visibility = Visibility.Visible;
                if (LogOptionCheck.IsChecked == true)
                {
                    LogOptionTextBox.Visibility = Visibility.Visible;
                    logOptionLabel.Visibility = Visibility.Visible;
                    LogOptionTextBox2.Visibility = Visibility.Visible;
                }
            }

            // connectionPanel1 ends up visible either way; connectionPanel2 appears only when
            // MeterOptionCheck1 is not checked.
            if (MeterOptionCheck1.IsChecked == true)
            {
                connectionPanel1.Visibility = Visibility.Visible;
            }
            else
            {
                connectionPanel1.Visibility = Visibility.Visible;
                connectionPanel2.Visibility = Visibility.Visible;
            }

            // RefreshModemPanel sets networkSection again after this call, so this service-mode
            // result can be overridden there.
            if (hostWindow.CurrentViewState == AppConstants.ViewMode.Service)
            {
                networkSection.Visibility = Visibility.Visible;
            }
            else
            {
                networkSection.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Enables only the combo items whose object has no value sources yet (ZdrojHodnoty count
        /// of zero), and sets sourceLabel and conversionLabel from the object type stored in the
        /// combo's Tag. Items without a Tag are neither enabled nor disabled here.
        /// </summary>
        private void UpdateValueLabels(ComboBox combo)
        {
            sourceLabel.Content = CommonCore.Properties.Resources.sVelicina;
            for (int i = 0; i < combo.Items.Count; i++)
            {
                ComboBoxItem item = (ComboBoxItem)combo.Items[i];
                if (item.Tag != null)
                {
                    // An object that already has a source is disabled, so it cannot be picked
                    // again from this combo.
                    if (ParamTree.ZdrojHodnoty((OBJEKTDATA)item.Tag).Count == 0)
                    {
                        item.IsEnabled = true;
                    }
                    else
                    {
                        item.IsEnabled = false;
                    }

                    // Labels are chosen from combo.Tag. This happens inside the loop, so they
                    // change only if at least one entry has a non-null tag. sourceLabel is reset
                    // above, and conversionLabel keeps its last text unless a branch sets it.
                    if (combo.Tag != null)
                    {
                        TYP typ = (TYP)combo.Tag;
                        if (typ == TYP.VYSTUP)
                        {
                            sourceLabel.Content = CommonCore.Properties.Resources.sVystup;
                        }
                        if (typ == TYP.CITAC || typ == TYP.CITAC_ENERGIE || typ == TYP.CITAC_PREPOCTENY || typ == TYP.CITAC_HMOTNOST || typ == TYP.CITAC_ZAL)
                        {
                            sourceLabel.Content = CommonCore.Properties.Resources.sHlavniCitac;
                            conversionLabel.Content = CommonCore.Properties.Resources.sConversionFactor;
                        }
                        if (typ == TYP.KONVERZNI_FAKTOR)
                        {
                            sourceLabel.Content = CommonCore.Properties.Resources.sConversionFactor;
                        }
                        if (typ == TYP.PRUTOK_PREPOCTENY)
                        {
                            sourceLabel.Content = CommonCore.Properties.Resources.sVstupniPrutok;
                            conversionLabel.Content = CommonCore.Properties.Resources.sConversionFactor;
                        }
                        if (typ == TYP.NARUSENI)
                        {
                            sourceLabel.Content = CommonCore.Properties.Resources.sKontaktNaruseni1;
                            conversionLabel.Content = CommonCore.Properties.Resources.sKontaktNaruseni2;
                        }
                        if (typ == TYP.PRUTOK)
                        {
                            sourceLabel.Content = CommonCore.Properties.Resources.sVstupniPrutok;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Estimates how long the data archive lasts in free memory and appends it to a resource
        /// prefix as months, days and hours. Free memory is Pamet minus the archive page length
        /// times the page size for the loader type. Each record takes the data length plus the
        /// setpoint and error bytes, plus 10, plus 2 when archives carry a CRC. Example: 1000 bytes
        /// free, 10-byte records and a 3600 s period give 360000 s, which is 4 days with 14400 s
        /// left over, so 4 hours follow.
        /// </summary>
        private string BuildArchiveLengthText()
        {
            double seconds;
            string text = CommonCore.Properties.Resources.sDelkaDatovehoArchivu + StringLookup.Get(-787202185);
            int parts = 0;
            double freeMemory = 0d;
            // Rebuilds the archive lengths before they are read below, so the estimate uses the
            // current tree.
            ParamTree.RebuildDelkyArchivu((SYSTEMDATAKONST)null);
            double recordLength;
            // A loader type of -1 leaves freeMemory at 0, which leads to the fallback text below
            // whenever the memory and record length are non-zero.
            if ((int)ParamTree.ConstParam.TypLOADER != -1)
            {
                freeMemory = ParamTree.ConstParam.Pamet - ParamTree.ZjistiDelkaArchivniStranky(ParamTree.ConstParam) * Constants.DelkaStrankyArchivu[(int)ParamTree.ConstParam.TypLOADER];
            }

            // With Pamet of zero, or a total record length of zero, only the prefix is returned.
            if (ParamTree.ConstParam.Pamet != 0)
            {
                if (ParamTree.SystemData.DelkaZaznamuArchivuDat + ParamTree.StrktParametru.OperaceSBinarnimArchivem.DelkaByteBinaruSetpointuVDat + ParamTree.StrktParametru.OperaceSBinarnimArchivem.DelkaByteChybVDat > 0)
                {
                    if (freeMemory > 0d)
                    {
                        recordLength = ParamTree.SystemData.DelkaZaznamuArchivuDat + ParamTree.StrktParametru.OperaceSBinarnimArchivem.DelkaByteBinaruSetpointuVDat + ParamTree.StrktParametru.OperaceSBinarnimArchivem.DelkaByteChybVDat + 10 + (ParamTree.ConstParam.UmiArchivyCRC ? 2 : 0);
                        seconds = freeMemory / recordLength * ParamTree.SystemData.PeriodaArchivuSekund;
                        // A month is taken as 31 days (2678400 s). The whole months are shown and
                        // then subtracted, using the same 31-day length.
                        if (seconds >= 2678400d)
                        {
                            text = text + string.Format(StringLookup.Get(-787171793), (uint)(seconds / 2678400d)) + StringLookup.Get(-787202851) + CommonCore.Properties.Resources.sDelkaMesicu + StringLookup.Get(-787202851);
                            seconds -= Math.Floor(seconds / 2678400d) * 3600d * 24d * 31d;
                            parts++;
                        }
                        if (seconds >= 86400d)
                        {
                            // When months were shown, days are formatted from the unrounded double
                            // rather than cast to a whole number.
                            if (parts == 0)
                            {
                                text = text + string.Format(StringLookup.Get(-787171793), (uint)(seconds / 86400d)) + StringLookup.Get(-787202851) + CommonCore.Properties.Resources.sDelkaDni + StringLookup.Get(-787202851);
                            }
                            else
                            {
                                text = text + string.Format(StringLookup.Get(-787171793), seconds / 86400d) + StringLookup.Get(-787202851) + CommonCore.Properties.Resources.sDelkaDni + StringLookup.Get(-787202851);
                            }
                            seconds -= Math.Floor(seconds / 86400d) * 3600d * 24d;
                            parts++;
                        }
                        // Hours are added only if fewer than two units were written, so months
                        // plus days never get an hours part.
                        if (parts < 2)
                        {
                            text = text + string.Format(StringLookup.Get(-787171793), seconds / 3600d) + StringLookup.Get(-787202851) + CommonCore.Properties.Resources.sDelkaHodin + StringLookup.Get(-787202851);
                        }
                    }
                    else
                    {
                        text += ResourceString.GetString(StringLookup.Get(-787173497));
                    }
                }
            }
            return text;
        }

        /// <summary>
        /// Linear search over all non-null quantities of the tree; it returns true at the first one
        /// of the given type and false when there is none.
        /// </summary>
        private bool HasValueOfType(TYP typ)
        {
            foreach (OBJEKTCISLODATA velicina in ParamTree.ListOfVeliciny(item => item != null))
            {
                if (velicina.Typ == typ)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Fills the combo with units from firstUnit upward and stops at the first unit whose name
        /// is empty. The selected unit is applied only at that stop, so if every name up to 254 is
        /// non-empty, nothing is selected. A unit that is not in the list also leaves nothing
        /// selected.
        /// </summary>
        internal void FillUnitComboWithSelection(ComboBox combo, UNIT firstUnit, UNIT selectedUnit)
        {
            combo.Items.Clear();
            for (UNIT unit = firstUnit; (int)unit < 255; unit++)
            {
                if (ResourceString.GetJednotky(unit) == string.Empty)
                {
                    for (int i = 0; i < combo.Items.Count; i++)
                    {
                        if ((UNIT)((ComboBoxItem)combo.Items[i]).Tag == selectedUnit)
                        {
                            combo.SelectedIndex = i;
                        }
                    }
                    break;
                }
                ComboBoxItem cbi = new ComboBoxItem() { Content = ResourceString.GetJednotky(unit), Tag = unit };
                combo.Items.Add(cbi);
            }

            // On a compatible ELCOR3-capable tree, combos starting at KWH or MJ_M3 keep only their
            // first two items visible; other combos show all their items.
            if (hostWindow.IsCompatible(ParamTree) && ((OBJEKTDATA)ParamTree.SystemData).Umi_ELCOR3)
            {
                for (int i = 0; i < combo.Items.Count; i++)
                {
                    ((ComboBoxItem)combo.Items[i]).Visibility = Visibility.Visible;
                    switch (firstUnit)
                    {
                        case UNIT.KWH:
                            if (i != 0 && i != 1)
                            {
                                ((ComboBoxItem)combo.Items[i]).Visibility = Visibility.Collapsed;
                            }
                            break;
                        case UNIT.MJ_M3:
                            if (i != 0 && i != 1)
                            {
                                ((ComboBoxItem)combo.Items[i]).Visibility = Visibility.Collapsed;
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike FillUnitComboWithSelection, this walks every unit from 0 to 254 and skips empty
        /// names instead of stopping at the first one. The selection is set only when a matching
        /// unit exists; otherwise the cleared combo keeps index -1.
        /// </summary>
        private void PopulateUnitCombo(ComboBox combo, UNIT selectedUnit)
        {
            combo.Items.Clear();
            for (UNIT unit = 0; (int)unit < 255; unit++)
            {
                if (ResourceString.GetJednotky(unit) != string.Empty)
                {
                    ComboBoxItem cbi = new ComboBoxItem() { Content = ResourceString.GetJednotky(unit), Tag = unit };
                    combo.Items.Add(cbi);
                }
            }

            for (int i = 0; i < combo.Items.Count; i++)
            {
                if ((UNIT)((ComboBoxItem)combo.Items[i]).Tag == selectedUnit)
                {
                    combo.SelectedIndex = i;
                }
            }
        }
    }
}
