/*
 * Handles part of the parameter editor window: filling unit combo boxes, choosing input labels for
 * the selected quantity type, estimating how long the data archive lasts, and reacting to
 * measurement and archive period combos. It also loads the gas composition and reference values
 * from Tree.SystemData into the text boxes, and writes gas presets back. Values are kept in
 * Tree.SystemData in stored units. They are shown after applying value * DigitJednotek[unit] +
 * OffsetJednotek[unit], and read back with the inverse of that formula. Period and preset handlers
 * change Tree data first and then refresh the dependent views and labels.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace App.Configuration
{
    public sealed partial class ParameterEditorWindow : Window
    {
        /// <summary>
        /// Sets the two field labels from the TYP kept in p.Tag, and enables only those items whose
        /// OBJEKTDATA has no value source in Tree.ZdrojHodnoty.
        /// </summary>
        private void UpdateSettingLabels(ComboBox p)
        {
            // Reset first, so a TYP without a matching branch shows the default label.
            // FieldLabel210 is not reset and keeps its earlier content in that case.
            FieldLabel207.Content = CommonCore.Properties.Resources.sVelicina;
            for (int Iskany = 0; Iskany < p.Items.Count; Iskany++)
            {
                // Items without an OBJEKTDATA tag are skipped entirely. If no item has one, the
                // labels below are never touched beyond the reset.
                if ((((ComboBoxItem)p.Items[Iskany]).Tag != null) && (((ComboBoxItem)p.Items[Iskany]).Tag is OBJEKTDATA))
                {
                    if (Tree.ZdrojHodnoty((OBJEKTDATA)((ComboBoxItem)p.Items[Iskany]).Tag).Count == 0)
                    {
                        ((ComboBoxItem)p.Items[Iskany]).IsEnabled = true;
                    }
                    else
                    {
                        ((ComboBoxItem)p.Items[Iskany]).IsEnabled = false;
                    }

                    // The label choice depends only on p.Tag, so it repeats with the same result
                    // for every tagged item. It runs only when at least one such item exists.
                    if (p.Tag != null)
                    {
                        if (((TYP)p.Tag) == Telves.Comms.Core.Enums.TYP.VELICINA_SV_VYSTUPNI_VALIDITA)
                        {
                            FieldLabel207.Content = CommonCore.Properties.Resources.sVystup;
                        }
                        // All five main counter variants share the same label pair.
                        if (((TYP)p.Tag == TYP.VELICINA_SV_HLAVNI_CITAC) || ((TYP)p.Tag == TYP.VELICINA_SV_HLAVNI_CITAC_NEKOM) || ((TYP)p.Tag == TYP.VELICINA_SV_HLAVNI_CITAC_TO_BINARY)
                                             || ((TYP)p.Tag == TYP.VELICINA_SV_HLAVNI_CITAC_RVG) || ((TYP)p.Tag == TYP.VELICINA_SV_HLAVNI_CITAC_RVG_VBCORR))
                        {
                            FieldLabel207.Content = CommonCore.Properties.Resources.sHlavniCitac;
                            FieldLabel210.Content = CommonCore.Properties.Resources.sConversionFactor;
                        }
                        if ((TYP)p.Tag == TYP.VELICINA_SV_PERIODA_KOREKCE_OBJEMU)
                        {
                            FieldLabel207.Content = CommonCore.Properties.Resources.sConversionFactor;
                        }
                        if ((TYP)p.Tag == TYP.VELICINA_SV_PRUTOK)
                        {
                            FieldLabel207.Content = CommonCore.Properties.Resources.sVstupniPrutok;
                            FieldLabel210.Content = CommonCore.Properties.Resources.sConversionFactor;
                        }
                        if ((TYP)p.Tag == TYP.VELICINA_SV_KONTAKT_NARUSENI)
                        {
                            FieldLabel207.Content = CommonCore.Properties.Resources.sKontaktNaruseni1;
                            FieldLabel210.Content = CommonCore.Properties.Resources.sKontaktNaruseni2;
                        }
                        if ((TYP)p.Tag == TYP.VELICINA_SV_VSTUPNI_PRUTOK)
                        {
                            FieldLabel207.Content = CommonCore.Properties.Resources.sVstupniPrutok;
                        }
                    }
                }
            } // for
        }

        private void OnConfirmClicked(object sender, RoutedEventArgs e)
        {
            // Passes the current SelectedObject to the shared edit routine.
            EditSelectedObject(SelectedObject);
        }

        /// <summary>
        /// Builds a text giving how long the data archive can record, in months, days and hours. It
        /// returns just the header line when the device memory (Pamet) is zero or when the record
        /// has no payload length.
        /// </summary>
        private string BuildArchiveLengthText()
        {
            double sekundy;
            string Text = CommonCore.Properties.Resources.sDelkaDatovehoArchivu + "\r\n";
            int Zarazeno = 0;
            double DelkaArchivu = 0;
            // zjisteni informaci o archivu
            Tree.RebuildDelkyArchivu(null);
            // With TYP_NULL as the loader type, DelkaArchivu stays 0. That leads to the
            // missing-memory message further down.
            if (Tree.ConstParam.TypLOADER != TYPLOADER.TYP_NULL)
            {
                // Usable archive bytes are the memory size minus the archive page count (from
                // ZjistiDelkaArchivniStranky) times the page size for this loader type.
                DelkaArchivu = Tree.ConstParam.Pamet - (Tree.ZjistiDelkaArchivniStranky(Tree.ConstParam) * Constants.DelkaStrankyArchivu[(int)Tree.ConstParam.TypLOADER]);
            }
            if (Tree.ConstParam.Pamet > 0)
            {
                if ((Tree.SystemData.DelkaZaznamuArchivuDat + Tree.StrktParametru.OperaceSBinarnimArchivem.DelkaByteBinaruSetpointuVDat + Tree.StrktParametru.OperaceSBinarnimArchivem.DelkaByteChybVDat) > 0)
                {
                    if (DelkaArchivu > 0)
                    {
                        //pomocna promena to je delka celeho zaznamu v archivu
                        UInt32 DelkaZaznamu = (uint)(Tree.SystemData.DelkaZaznamuArchivuDat + Tree.StrktParametru.OperaceSBinarnimArchivem.DelkaByteBinaruSetpointuVDat + Tree.StrktParametru.OperaceSBinarnimArchivem.DelkaByteChybVDat + 10 + (Tree.ConstParam.UmiArchivyCRC ? 2 : 0));// 2 = CRC zaznamu

                        // The number of records that fit, times the archive period, gives the
                        // total covered time. For example, 100000 bytes / 50-byte records * 900 s
                        // gives 1,800,000 s.
                        sekundy = (DelkaArchivu / DelkaZaznamu ) * Tree.SystemData.PeriodaArchivuSekund;

                        // 2678400 s is one 31-day month, the same factor subtracted just below.
                        // Months are counted only when at least one full such month fits.
                        if (sekundy >= 2678400)
                        {
                            Text += string.Format("{0:d} ", (uint)(sekundy / 2678400)) + " " + CommonCore.Properties.Resources.sDelkaMesicu + " ";
                            // Only whole months are removed, leaving the remainder for the day and
                            // hour steps.
                            sekundy -= (Math.Floor((sekundy) / 2678400) * (3600 * 24 * 31));
                            Zarazeno += 1;
                        }
                        // Continuing the example: 1,800,000 s gives 20 days (1,728,000 s), leaving
                        // 72,000 s.
                        if (sekundy >= 86400)
                        {
                            if (Zarazeno == 0)
                                Text += string.Format("{0:d} ", (uint)(sekundy / 86400)) + " " + CommonCore.Properties.Resources.sDelkaDni + " ";
                            else
                                Text += string.Format("{0:d} ", (uint)(sekundy / 86400)) + " " + CommonCore.Properties.Resources.sDelkaDni + " ";
                            sekundy -= (Math.Floor((sekundy) / 86400) * (3600 * 24));
                            Zarazeno += 1;
                        }
                        // Hours are appended only when fewer than two larger units were written.
                        // The 72,000 s remainder gives "20 days 20 hours", while a result with
                        // both months and days omits hours.
                        if (Zarazeno < 2)
                        {
                            Text += string.Format("{0:d} ", (uint)(sekundy / 3600)) + " " + CommonCore.Properties.Resources.sDelkaHodin + " ";
                        }
                    }
                    else
                        Text = Text + Telves.Comms.Core.ResourceString.GetString("mcev_HaveNotMemmory");
                }
            }
            return Text;

        }

        /// <summary>
        /// Returns true as soon as any quantity in the tree has the given Typ, and false when none
        /// matches or the list is empty.
        /// </summary>
        private bool HasCounterOfType(TYP typVelicina)
        {
            // The filter passes only items whose cast to OBJEKTCISLODATA is non-null.
            foreach (OBJEKTCISLODATA velicina in Tree.ListOfVeliciny(item => ((OBJEKTCISLODATA)item) != null))
            {
                if (velicina.Typ == typVelicina)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Lists unit names starting at TypObjektu and stops at the first UNIT without a unit text,
        /// so each unit group is a contiguous run of enum values. It then selects TypJednotky
        /// within that run.
        /// </summary>
        internal void FillUnitCombo(ComboBox p, UNIT TypObjektu, UNIT TypJednotky)
        {
            p.Items.Clear();
            // The loop is bounded at 255. If no empty entry appears before then, the break below
            // is never reached and no item gets selected.
            for (UNIT iskany = TypObjektu; (int)iskany < 255; iskany++)
            {
                if (Telves.Comms.Core.ResourceString.GetJednotky(iskany) == string.Empty)
                {
                    for (int Iskany = 0; Iskany < p.Items.Count; Iskany++)
                    {
                        // When several items match, the last one wins. When none matches,
                        // SelectedIndex keeps whatever the cleared combo had.
                        if ((UNIT)((ComboBoxItem)p.Items[Iskany]).Tag == TypJednotky)
                        {
                            p.SelectedIndex = Iskany;
                        }
                    }
                    break; // akceptuje struktury vyuzivajici 255 bytovy rozsah!!!
                }

                ComboBoxItem item = new ComboBoxItem();
                item.Content = Telves.Comms.Core.ResourceString.GetJednotky(iskany);
                item.Tag = iskany;

                p.Items.Add(item);
            }

            // For foreign products that support ELCOR3, every item is first made visible. For the
            // two unit groups below, only the first two entries are then left visible.
            if (hostWindow.IsForeignProduct(Tree) && Tree.SystemData.Umi_ELCOR3)
            {
                for (int Iskany = 0; Iskany < p.Items.Count; Iskany++)
                {
                    ((ComboBoxItem)p.Items[Iskany]).Visibility = Visibility.Visible;
                    switch (TypObjektu)
                    {
                        case UNIT.ENERGIE_NA_KUBIK:
                            if ((Iskany != 0) && (Iskany != 1)) // 2, 3, 4, 5
                            {
                                ((ComboBoxItem)p.Items[Iskany]).Visibility = Visibility.Collapsed;
                            }
                            break;
                        case UNIT.HUTNOTA:
                            if ((Iskany != 0) && (Iskany != 1))
                            {
                                ((ComboBoxItem)p.Items[Iskany]).Visibility = Visibility.Collapsed;
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike FillUnitCombo, scans the whole 0–254 range and skips UNIT values without text
        /// instead of stopping at them. This allows gaps.
        /// </summary>
        private void FillUnitComboAndSelect(ComboBox p, UNIT TypObjektu)
        {
            p.Items.Clear();
            for (UNIT iskany = (UNIT)0; (int)iskany < 255; iskany++)
            {

                if (Telves.Comms.Core.ResourceString.GetJednotky(iskany) != string.Empty)
                {
                    ComboBoxItem item = new ComboBoxItem();
                    item.Content = Telves.Comms.Core.ResourceString.GetJednotky(iskany);
                    item.Tag = iskany;

                    p.Items.Add(item);

                }
            }

            for (int Iskany = 0; Iskany < p.Items.Count; Iskany++)
            {
                // Selects the item whose tag equals TypObjektu. It is left unselected when that
                // unit has no text.
                if ((UNIT)((ComboBoxItem)p.Items[Iskany]).Tag == TypObjektu)
                {
                    p.SelectedIndex = Iskany;
                }
            }
        }
        /// <summary>
        /// Switches between three layouts. Radio 175 shows both panes stacked, 176 shows only the
        /// tree over both rows and hides the bottom panel, and 177 shows only the detail list over
        /// both rows.
        /// </summary>
        private void OnDisplayModeChanged(object sender, RoutedEventArgs e)
        {
            // Shown by default, so leaving mode 176 brings the bottom panel back.
            BottomPanel.Visibility = Visibility.Visible;

            if (sender == ModeRadio175)
            {
                ObjectTree.Visibility = Visibility.Visible;
                DetailList.Visibility = Visibility.Visible;
                Grid.SetRowSpan(ObjectTree, 1);
                Grid.SetRowSpan(DetailList, 1);
                Grid.SetRow(ObjectTree, 0);
                Grid.SetRow(DetailList, 1);
            }
            if (sender == ModeRadio176)
            {
                ObjectTree.Visibility = Visibility.Visible;
                DetailList.Visibility = Visibility.Collapsed;
                Grid.SetRowSpan(ObjectTree, 2);
                Grid.SetRowSpan(DetailList, 1);
                Grid.SetRow(ObjectTree, 0);
                BottomPanel.Visibility = Visibility.Collapsed;
            }
            if (sender == ModeRadio177)
            {
                ObjectTree.Visibility = Visibility.Collapsed;
                DetailList.Visibility = Visibility.Visible;
                Grid.SetRowSpan(ObjectTree, 1);
                Grid.SetRowSpan(DetailList, 2);
                Grid.SetRow(DetailList, 0);
            }
            // Runs after every call, whichever sender triggered it.
            SaveArchiveSettings();
        }

        /// <summary>
        /// Copies each stored gas component into its text box with the default ToString, so the
        /// current culture sets the number format.
        /// </summary>
        internal void LoadGasComposition()
        {
            MethaneBox.Text = Tree.SystemData.C1H4.ToString();
            NitrogenBox.Text = Tree.SystemData.N2_H2.ToString();
            CarbonDioxideBox.Text = Tree.SystemData.CO2.ToString();
            EthaneBox.Text = Tree.SystemData.C2H6.ToString();
            PropaneBox.Text = Tree.SystemData.C3H8.ToString();
            ValueBox15L.Text = Tree.SystemData.H2O.ToString();
            HydrogenSulfideBox.Text = Tree.SystemData.H2S.ToString();
            HydrogenBox.Text = Tree.SystemData.H2.ToString();
            CarbonMonoxideBox.Text = Tree.SystemData.CO.ToString();
            OxygenBox.Text = Tree.SystemData.O2.ToString();
            IsobutaneBox.Text = Tree.SystemData.iC4H10.ToString();
            ButaneBox.Text = Tree.SystemData.nC4H10.ToString();
            IsopentaneBox.Text = Tree.SystemData.iC5H12.ToString();
            PentaneBox.Text = Tree.SystemData.nC5H12.ToString();
            HexaneBox.Text = Tree.SystemData.C6H14.ToString();
            HeptaneBox.Text = Tree.SystemData.C7H16.ToString();
            OctaneBox.Text = Tree.SystemData.C8H18.ToString();
            NonaneBox.Text = Tree.SystemData.C9H20.ToString();
            DecaneBox.Text = Tree.SystemData.C10H22.ToString();
            HeliumBox.Text = Tree.SystemData.He.ToString();
            ArgonBox.Text = Tree.SystemData.Ar.ToString();
        }

        /// <summary>
        /// Gas composition is loaded first. Then the unit suffixes and the reference pressure and
        /// temperature values are shown, converted into the default display units.
        /// </summary>
        internal void LoadReferenceValues()
        {
            LoadGasComposition();

            FieldLabel276.Content = " [" + Telves.Comms.Core.ResourceString.GetJednotky(Tree.SystemData.TypTlakDefaultJednotka) + "]";

            FieldLabel280.Content = " [" + Telves.Comms.Core.ResourceString.GetJednotky(Tree.SystemData.TypTeplotaDefaultJednotka) + "]";

            // Display value = stored * DigitJednotek[unit] + OffsetJednotek[unit]. For example,
            // with a factor of 2 and an offset of 10, a stored 5 shows as 20. The stored value is
            // turned into a string and back into a double before scaling.
            ReferencePressureBox.Text = (Convert.ToDouble(Tree.SystemData.VztaznyTlak.ToString()) * Telves.Comms.Core.Constants.DigitJednotek[Tree.SystemData.TypTlakDefaultJednotka] + Telves.Comms.Core.Constants.OffsetJednotek[Tree.SystemData.TypTlakDefaultJednotka]).ToString();

            ReferenceTempBox.Text = (Convert.ToDouble(Tree.SystemData.VztaznaTeplota.ToString()) * Telves.Comms.Core.Constants.DigitJednotek[Tree.SystemData.TypTeplotaDefaultJednotka] + Telves.Comms.Core.Constants.OffsetJednotek[Tree.SystemData.TypTeplotaDefaultJednotka]).ToString();
            MinTempBox.Text = (Convert.ToDouble(Tree.SystemData.MinMezTeploty.ToString()) * Telves.Comms.Core.Constants.DigitJednotek[Tree.SystemData.TypTeplotaDefaultJednotka] + Telves.Comms.Core.Constants.OffsetJednotek[Tree.SystemData.TypTeplotaDefaultJednotka]).ToString();
        }

        /// <summary>
        /// Maps the selected index through Constants.PeriodaCas to a period in seconds. The change
        /// is applied only when it differs from the current value.
        /// </summary>
        private void OnPeriodSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null selection, for example while the items are being cleared, is ignored.
            if (((ComboBox)sender).SelectedItem != null)
            {
                if ((sender == ChoiceBox706) || (sender == ArchivePeriodCombo) || (sender == ChoiceBox713) || (sender == ChoiceBox716))
                {
                    if (sender == ChoiceBox706)
                    {
                        // The device-wide measuring period is changed through PeriodMeasureChange
                        // on the root node's data, not by a direct assignment.
                        if (Tree.SystemData.NejmensiPeriodaSekund != Telves.Comms.Core.Constants.PeriodaCas[ChoiceBox706.SelectedIndex])
                        {
                            Telves.Comms.Core.DataFabric.PARAM.PeriodMeasureChange(Tree.Nodes[0].Tag, Telves.Comms.Core.Constants.PeriodaCas[ChoiceBox706.SelectedIndex]); //Zmena vsech period vstupu/citacu
                        }
                    }
                    if (sender == ArchivePeriodCombo)
                    {
                        if (Tree.SystemData.PeriodaArchivuSekund != Telves.Comms.Core.Constants.PeriodaCas[ArchivePeriodCombo.SelectedIndex])
                        {
                            // The archive period is assigned directly. The archive lengths are
                            // then rebuilt because they depend on it.
                            Tree.SystemData.PeriodaArchivuSekund = Telves.Comms.Core.Constants.PeriodaCas[ArchivePeriodCombo.SelectedIndex];
                            Tree.RebuildDelkyArchivu(null);
                        }
                    }

                    if (sender == ChoiceBox713)
                    {
                        // For these two combos the Tag holds the counter, cast to its
                        // period-measuring type to read the current period.
                        if (((CITACPERIODAMERENIDATA)((CITACDATA)((ComboBox)sender).Tag)).PeriodaMereniSekund != Telves.Comms.Core.Constants.PeriodaCas[ChoiceBox713.SelectedIndex])
                        {
                            Telves.Comms.Core.DataFabric.PARAM.PeriodMeasureChange(((CITACDATA)((ComboBox)sender).Tag), (Telves.Comms.Core.Constants.PeriodaCas[((ComboBox)sender).SelectedIndex])); //Zmena vsech period vstupu/citacu
                        }
                    }
                    if (sender == ChoiceBox716)
                    {
                        if (((CITACPERIODAMERENIDATA)((CITACDATA)((ComboBox)sender).Tag)).PeriodaMereniSekund != Telves.Comms.Core.Constants.PeriodaCas[ChoiceBox716.SelectedIndex])
                        {
                            Telves.Comms.Core.DataFabric.PARAM.PeriodMeasureChange(((CITACDATA)((ComboBox)sender).Tag), (Telves.Comms.Core.Constants.PeriodaCas[((ComboBox)sender).SelectedIndex])); //Zmena vsech period vstupu/citacu
                        }
                    }
                }
                else
                {
                    // Every other combo routed here must carry a ZARIZENIDATA in its Tag,
                    // otherwise the cast throws.
                    if (((ZARIZENIDATA)((ComboBox)sender).Tag).NejmensiPeriodaSekund != Telves.Comms.Core.Constants.PeriodaCas[((ComboBox)sender).SelectedIndex])
                    {
                        Telves.Comms.Core.DataFabric.PARAM.PeriodMeasureChange(((ZARIZENIDATA)((ComboBox)sender).Tag), (Telves.Comms.Core.Constants.PeriodaCas[((ComboBox)sender).SelectedIndex])); //Zmena vsech period vstupu/citacu
                    }
                }

                // Refreshes run after any non-null selection, even when no period actually
                // changed.
                RefreshPeriodComboBoxes();
                RefreshObjectView();
            }

        }

        /// <summary>
        /// Colours each choice box green when its index differs from the saved one, and black
        /// otherwise. It iterates over SavedSelections, so ChoiceBoxes must have at least as many
        /// entries.
        /// </summary>
        private void HighlightChangedSelections(object sender, EventArgs e)
        {
            for (int iskany = 0; iskany < SavedSelections.Count; iskany++)
            {
                if (SavedSelections[iskany] != ChoiceBoxes[iskany].SelectedIndex)
                {
                    ChoiceBoxes[iskany].Foreground = Brushes.Green;
                }
                else
                {
                    ChoiceBoxes[iskany].Foreground = Brushes.Black;
                }
            }
        }

        /// <summary>
        /// Stores the current index of every choice box by position. SavedSelections must already
        /// have at least ChoiceBoxes.Count entries, because indexer assignment does not add items.
        /// </summary>
        private void SaveSelectionIndexes(object sender, EventArgs e)
        {
            for (int iskany = 0; iskany < ChoiceBoxes.Count; iskany++)
            {
                SavedSelections[iskany] = ChoiceBoxes[iskany].SelectedIndex;
            }
        }

        /// <summary>
        /// Applies a gas preset. It sets ChoiceBox272 to index 2 and zeroes CO2 and H2 both in the
        /// boxes and in SystemData, with values parsed back from the boxes. It then resets the
        /// calorific and density unit combos and writes preset calorific heat and SpalneTeplo
        /// values for the clicked button.
        /// </summary>
        private void OnApplyGasPreset(object sender, RoutedEventArgs e)
        {
            ChoiceBox272.SelectedIndex = 2;
            UpdateVisibility();
            CarbonDioxideBox.Text = 0.ToString();
            Tree.SystemData.CO2 = (float)hostWindow.ParseField(CarbonDioxideBox, ViewModes.FieldKind.Decimal).Value;
            HydrogenBox.Text = 0.ToString();
            Tree.SystemData.H2 = (float)hostWindow.ParseField(HydrogenBox, ViewModes.FieldKind.Decimal).Value;
            FillUnitCombo(CalorificUnitCombo, UNIT.ENERGIE_NA_KUBIK, Tree.SystemData.TypSpalneTeploDefaultJednotka);
            FillUnitCombo(DensityUnitCombo, UNIT.HMOTNOST_NA_KUBIK, Tree.SystemData.TypHutnotaDefaultJednotka);
            // Fixed indexes are chosen after refilling, so they refer to positions within each
            // unit group. UpdateDefaultUnits runs only after both selections are set.
            CalorificUnitCombo.SelectedIndex = 1;
            DensityUnitCombo.SelectedIndex = 0;
            UpdateDefaultUnits();

            // Stays 0, and CalorificHeatBox keeps its text, when the sender is neither preset
            // button.
            float SpalneTeplo = 0;
            if (sender == ActionButton285)
            {
                CalorificHeatBox.Text = 10.ToString();
                SpalneTeplo = 0.7865f;
            }
            if (sender == ActionButton286)
            {
                CalorificHeatBox.Text = 11.5.ToString();
                SpalneTeplo = 0.7740f;
            }

            // The displayed value is SpalneTeplo scaled by the ratio of index 1 of
            // PrepocetHustotyPlynu to index 1 of HustotaVzduchu, rounded to three decimals.
            CalorificValueBox.Text = string.Format("{0:0.000}", SpalneTeplo * (Telves.Comms.Core.Constants.PrepocetHustotyPlynu[1] / Telves.Comms.Core.Constants.HustotaVzduchu[1]));

            // Inverse of the display conversion: stored = (shown - offset) / factor. It uses the
            // calorific unit as it stands after UpdateDefaultUnits.
            Tree.SystemData.SpalneTeplo = (Convert.ToSingle(((float)hostWindow.ParseField(CalorificHeatBox, ViewModes.FieldKind.Decimal).Value - Telves.Comms.Core.Constants.OffsetJednotek[Tree.SystemData.TypSpalneTeploDefaultJednotka]) / Telves.Comms.Core.Constants.DigitJednotek[Tree.SystemData.TypSpalneTeploDefaultJednotka]));

            // Stored as parsed, with no unit conversion.
            Tree.SystemData.Hutnota = Convert.ToSingle((float)hostWindow.ParseField(CalorificValueBox, ViewModes.FieldKind.Decimal).Value);

            RefreshUnitLabels();
            hostWindow.ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);

        }

        /// <summary>
        /// Rewrites the bracketed unit suffixes for pressure, height and calorific value from the
        /// current default units in SystemData.
        /// </summary>
        internal void RefreshUnitLabels()
        {
            FieldLabel390.Content = " [" + Telves.Comms.Core.ResourceString.GetJednotky(Tree.SystemData.TypTlakDefaultJednotka) + "]";
            FieldLabel393.Content = " [" + Telves.Comms.Core.ResourceString.GetJednotky(Tree.SystemData.TypVyskaDefaultJednotka) + "]";
            CalorificUnitLabel.Content = " [" + Telves.Comms.Core.ResourceString.GetJednotky(Tree.SystemData.TypSpalneTeploDefaultJednotka) + "]";
        }
    }
}
