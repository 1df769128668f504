/*
 * Fills the parameter editor's detail panels from a selected data object, with one loader per
 * object kind: prep calculator, analog header and details, coefficient, binary and impulse output.
 * Each loader passes the object to LoadObject and then copies its fields into text boxes and
 * combos. It also rebuilds option lists and shows or hides panels according to the object's type,
 * the host window's view mode and connection mode, and flags on ParamTree. Several loaders finish
 * with shared helpers such as LoadInputOptions, ShowOutputStatus, UpdateEquationLabel or
 * UpdateDefaultIndicators. On a null object the prep-calculator, analog-header and coefficient
 * loaders call ShowNotFound, and the other loaders do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using static Telves.Comms.Core.DataFabric.PARAM;
using CommonCore;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using System.Windows.Threading;

namespace App.ParamEditor
{
    public sealed partial class ParameterWindow : Window
    {
        #region Hlavní parametry

        /// <summary>
        /// Loads a CITACPREPDATA into the calculator panel: units, decimals, filtered period
        /// combos, source and conversion links in advanced mode, and whether the panel can be
        /// edited.
        /// </summary>
        private void LoadPrepCalculator(CITACPREPDATA k)
        {
            if (k != null)
            {
                LoadObject(k);

                this.UnitsTextBox.Text = k.Jednotky;
                // The combo index is taken directly from Desetiny, so item i of DecimalsCombo must
                // stand for a Desetiny value of i.
                this.DecimalsCombo.SelectedIndex = (Int32)k.Desetiny;
                FilterComboItems(this.PeriodCombo);
                FilterComboItems(this.PeriodBackupCombo);

                // PeriodCombo is made visible first and hidden again only when UmiBytPlynomer is
                // set. A previous object's collapsed state therefore never carries over.
                this.PeriodCombo.Visibility = Visibility.Visible;
                if (ParamTree.ConstParam.UmiBytPlynomer)
                {
                    this.PeriodCombo.Visibility = Visibility.Collapsed;
                    this.polynomialCountTextBox.Text = ParamTree.SystemData.PocetCelychMistObjemPrep.ToString();
                }

                // The link combos are only filled in advanced mode. Each one gets its Tag set
                // before PopulateComboBox and is then preselected by matching the stored address
                // (AdresaDatCitace for index 0, AdresaDatPrepoctu for index 1).
                if (hostWindow.CurrentViewState == AppConstants.ViewMode.Advanced)
                {
                    this.SourceCombo.Tag = (Telves.Comms.Core.Enums.TYP)33;
                    PopulateComboBox(0, k, this.SourceCombo);
                    SelectMatchingAddressType(this.SourceCombo, k.AdresaDatCitace);
                    UpdateValueLabels(this.SourceCombo);

                    this.ConversionCombo.Tag = (Telves.Comms.Core.Enums.TYP)33;
                    PopulateComboBox(1, k, this.ConversionCombo);
                    SelectMatchingAddressType(this.ConversionCombo, k.AdresaDatPrepoctu);
                    UpdateValueLabels(this.ConversionCombo);
                }

                UpdateCounterLabel();

                // When isLocked is set the panel stays enabled even if hostWindow reports the tree
                // as locked. Only an unset isLocked together with a locked tree disables it.
                if (this.isLocked)
                    this.calcPanel.IsEnabled = true;
                else if (hostWindow.IsTreeLocked(ParamTree))
                    this.calcPanel.IsEnabled = false;
                else
                    this.calcPanel.IsEnabled = true;

                SetUnitButtons(k.Typ, k.TypJednotky);

                UpdateDefaultIndicators();
            }
            else
            {
                ShowNotFound();
            }
        }
        /// <summary>
        /// Makes the mode-dependent controls visible or hidden, loads the analog fields, and then
        /// titles the output group. It also moves the tree selection to the parent node.
        /// </summary>
        private void LoadAnalogHeader(ANALOGDATA k)
        {
            if (k != null)
            {
                ApplyModeVisibility();

                LoadAnalogDetails(k);
                // The header reads as the object's name followed by the owning device's
                // description in parentheses. The description comes from the tag of the parent
                // tree node, cast to ZARIZENIDATA.
                this.OutputGroup.Header = CommonCore.CommonParam.dejNazevOznaceni((OBJEKTCISLODATA)this.SelectedObject) + @" (" + GetDeviceDescription((ZARIZENIDATA)this.SelectedObject.OwnerTreeNodeStructure.Parent.Tag) + @")";
                ParamTree.SelectedNode = this.SelectedObject.Parent.OwnerTreeNodeStructure;
            }
            else
            {
                ShowNotFound();
            }
        }
        /// <summary>
        /// Loads a KOEFPREPDATA: replacement pressure, temperature and compressibility values, then
        /// the pressure and temperature source combos, and then selections taken from the object's
        /// mode flags.
        /// </summary>
        private void LoadCoefficientData(KOEFPREPDATA k)
        {
            if (k != null)
            {
                LoadObject(k);

                this.replacementPressureTextBox.Text = k.NahradniTlak.ToString();
                this.replacementTemperatureTextBox.Text = k.NahradniTeplota.ToString();
                this.replacementCompressibilityTextBox.Text = k.NahradniKompresibilita.ToString();
                this.DecimalsCombo.SelectedIndex = (Int32)k.Desetiny;
                // Both source combos are cleared here before either branch refills them, so
                // repeated loads do not stack entries.
                this.temperatureSourceCombo.Items.Clear();
                this.pressureSourceCombo.Items.Clear();
                this.constantPanel.Visibility = Visibility.Visible;

                if (this.hostWindow.CurrentViewState == AppConstants.ViewMode.Advanced)
                {
                    // In advanced mode the combos are filled by the shared helpers. The simple
                    // branch below builds the lists by hand.
                    this.paramList.Items.Clear();
                    Telves.Comms.Core.DataFabric.PARAM.NaplnNastavComboVazby(this.paramList, (Telves.Comms.Core.Enums.TYP)0, k, false);
                    this.FillCombo(this.pressureSourceCombo);
                    this.FillCombo(this.temperatureSourceCombo);
                }
                else
                {
                    // The first entry of each source combo has a null Tag and means a constant
                    // value. Selecting index 0 later depends on this entry staying first.
                    var jebida = new ComboBoxItem();
                    jebida.Content = CommonCore.Properties.Resources.sKonstantniHodnota;
                    jebida.Tag = null;
                    this.pressureSourceCombo.Items.Add(jebida);
                    var jedypica = new ComboBoxItem();
                    jedypica.Content = CommonCore.Properties.Resources.sKonstantniHodnota;
                    jedypica.Tag = null;
                    this.temperatureSourceCombo.Items.Add(jedypica);

                    // For every object of type 37 or 38, the first child node's tag is listed.
                    // Type 37 goes to the pressure list and every other match goes to the
                    // temperature list, with the child's Oznaceni as the label.
                    foreach (OBJEKTDATA n in ParamTree.ListOfAll(m => m.Typ == (Telves.Comms.Core.Enums.TYP)37 || m.Typ == (Telves.Comms.Core.Enums.TYP)38))
                    {
                        var jebida99 = new ComboBoxItem();
                        jebida99.Content = ((OBJEKTCISLODATA)n.OwnerTreeNodeStructure.Nodes[(Int32)0].Tag).Oznaceni;
                        jebida99.Tag = n.OwnerTreeNodeStructure.Nodes[(Int32)0].Tag;

                        if (n.Typ == (Telves.Comms.Core.Enums.TYP)37)
                            this.pressureSourceCombo.Items.Add(jebida99);
                        else
                            this.temperatureSourceCombo.Items.Add(jebida99);
                    }

                    // Up to three more inputs found by hostWindow are appended, each only when the
                    // lookup returns a non-null object. The Vstup7 input and the second channel go
                    // to temperature, and the first channel goes to pressure.
                    if (hostWindow.FindInputWithVstup7(ParamTree) != null)
                    {
                        var c = (OBJEKTCISLODATA)hostWindow.FindInputWithVstup7(ParamTree);
                        var jebida99 = new ComboBoxItem();
                        jebida99.Content = c.Oznaceni;
                        jebida99.Tag = c;
                        this.temperatureSourceCombo.Items.Add(jebida99);
                    }

                    if (hostWindow.FindInputByChannel(ParamTree, AppConstants.InputChannel.First) != null)
                    {
                        var c = (OBJEKTCISLODATA)hostWindow.FindInputByChannel(ParamTree, AppConstants.InputChannel.First);
                        var jebida99 = new ComboBoxItem();
                        jebida99.Content = c.Oznaceni;
                        jebida99.Tag = c;
                        this.pressureSourceCombo.Items.Add(jebida99);
                    }

                    if (hostWindow.FindInputByChannel(ParamTree, AppConstants.InputChannel.Second) != null)
                    {
                        var c = (OBJEKTCISLODATA)hostWindow.FindInputByChannel(ParamTree, AppConstants.InputChannel.Second);
                        var jebida99 = new ComboBoxItem();
                        jebida99.Content = c.Oznaceni;
                        jebida99.Tag = c;
                        this.temperatureSourceCombo.Items.Add(jebida99);
                    }
                }

                // ChannelCombo index 0 is used when ModVypoctuKompres is false and index 1 when it
                // is true.
                if (!k.ModVypoctuKompres)
                    this.ChannelCombo.SelectedIndex = 0;
                else
                    this.ChannelCombo.SelectedIndex = 1;

                // When a calculation mode flag is off, index 0 is selected, which in the simple
                // mode is the constant-value entry. When it is on, the entry matching the stored
                // address is selected.
                if (!k.ModVypoctuTeploty)
                    this.temperatureSourceCombo.SelectedIndex = 0;
                else
                    SelectMatchingAddressType(this.temperatureSourceCombo, k.AdresaDatTeploty);

                if (!k.ModVypoctuTlaku)
                    this.pressureSourceCombo.SelectedIndex = 0;
                else
                    SelectMatchingAddressType(this.pressureSourceCombo, k.AdresaDatTlaku);

                // Unit displays are refreshed only after both selections are set, so they reflect
                // the chosen sources.
                UpdateUnitDisplays(this.pressureSourceCombo);
                UpdateUnitDisplays(this.temperatureSourceCombo);

                this.infoImage.ToolTip = hostWindow.BuildErrorPanel(Telves.Comms.Core.ResourceString.GetString("sInfoKoefPrep"));

                // The barometric panel is only made visible here. The checkbox mirrors
                // ModPouzitiBarRef.
                if (ParamTree.JeBarometrickyTlak)
                {
                    this.barometricPanel.Visibility = Visibility.Visible;
                    if (k.ModPouzitiBarRef)
                        this.barometricRefCheck.IsChecked = true;
                    else
                        this.barometricRefCheck.IsChecked = false;
                }
                UpdateDefaultIndicators();
            }
            else
            {
                ShowNotFound();
            }
        }
        /// <summary>
        /// Loads a BINARDATA: input options, output status for type 51, the active-level combo and
        /// the duration.
        /// </summary>
        private void LoadBinaryData(BINARDATA k)
        {
            if (k != null)
            {
                LoadObject(k);

                LoadInputOptions(k);
                if (k.Typ == (Telves.Comms.Core.Enums.TYP)51)
                    ShowOutputStatus(k);
                UpdateEquationLabel();

                // The loop selects the first item whose Tag converts to the same integer as
                // Bit_Aktivni and then stops. Each mismatch sets the index to -1, so no match
                // leaves the combo unselected. An empty combo skips the loop and keeps its old
                // selection.
                for (Int32 i = 0; i < this.ActiveCombo.Items.Count; ++i)
                {
                    if (Convert.ToInt32(((ComboBoxItem)this.ActiveCombo.Items[i]).Tag) == Convert.ToInt32(k.Bit_Aktivni))
                    {
                        this.ActiveCombo.SelectedIndex = i;
                        break;
                    }
                    else
                    {
                        this.ActiveCombo.SelectedIndex = -1;
                    }
                }
                ShowTextProLogs(k);

                this.DurationText.Text = k.CasTrvani.ToString();
            }
        }
        /// <summary>
        /// Loads the detailed analog fields: range, units, limits, set-point buttons, averaging
        /// option, serial number and pressure option, with most of the branching based on the
        /// parent node's type.
        /// </summary>
        private void LoadAnalogDetails(ANALOGDATA k)
        {
            if (k != null)
            {
                LoadObject(k);

                this.DecimalsCombo.SelectedIndex = (Int32)k.Desetiny;
                LoadInputOptions(k);

                // These controls are hidden first. They are shown again below only for an
                // online connection and one of the four Fabric analog inputs, so a previous
                // object's state does not carry over.
                this.absRelPanel.Visibility = Visibility.Collapsed;
                this.setPointPanel.Visibility = Visibility.Collapsed;
                this.AddButton2.Visibility = Visibility.Collapsed;
                this.EditButton.Visibility = Visibility.Collapsed;

                if (hostWindow.DeviceConnection ==
                    AppConstants.ConnectionMode.Online &&
                    (k == Fabric.AnalogFirst || k == Fabric.AnalogSecond || k == Fabric.AnalogThird || k == Fabric.AnalogFourth))
                {
                    this.setPointPanel.Visibility = Visibility.Visible;
                    this.AddButton2.Visibility = Visibility.Visible;
                    this.EditButton.Visibility = Visibility.Visible;

                    this.AddButton2.ToolTip = hostWindow.BuildErrorPanel(CommonCore.Properties.Resources.sSetPoint_2Min);
                    this.EditButton.ToolTip = hostWindow.BuildErrorPanel(CommonCore.Properties.Resources.sSetPoint_2Max);
                }

                // Limits and options are shown when Enums.In matches k.Typ against 30 or 56.
                // Nothing in this method hides them for other types.
                if (Telves.Comms.Core.Enums.In<Telves.Comms.Core.Enums.TYP>(k.Typ, (Telves.Comms.Core.Enums.TYP)30, (Telves.Comms.Core.Enums.TYP)56))
                {
                    this.limitsPanel.Visibility = Visibility.Visible;
                    this.optionsWrap.Visibility = Visibility.Visible;
                }

                // Type 50 also rebuilds the input list through the parameterless LoadInputOptions
                // before showing output status.
                if (k.Typ == (Telves.Comms.Core.Enums.TYP)50)
                {
                    LoadInputOptions();
                    ShowOutputStatus(k);
                }
                UpdateEquationLabel();

                // The format keeps up to four decimals and drops trailing zeros: 12.345678 becomes
                // "12.3457" and 5 becomes "5".
                this.minRangeTextBox.Text = string.Format(@"{0:0.####}", k.MinMericiRozsah);
                this.maxRangeTextBox.Text = string.Format(@"{0:0.####}", k.MaxMericiRozsah);
                this.unitCombo.Items.Clear();

                // A unit of 0 means none has been chosen yet. The parent-type branches below may
                // set it, and otherwise it is derived from TypJednotky further down.
                Telves.Comms.Core.Enums.UNIT jednotka = 0;

                // For a parent of type 37, the threshold index comes from the parent's Adresa and
                // the abs/rel text from Bit_TlakABS. Type 38 sets the unit and threshold but not
                // abs/rel. Any other parent disables the unit panel.
                if (k.OwnerTreeNodeStructure.Parent.Tag.Typ == (Telves.Comms.Core.Enums.TYP)37)
                {
                    jednotka = (Telves.Comms.Core.Enums.UNIT)2;
                    this.ThresholdCombo.SelectedIndex = (Int32)((DISPLAYDATA)(ZARIZENIDATA)k.OwnerTreeNodeStructure.Parent.Tag).Adresa;
                    this.unitPanel.IsEnabled = true;
                    this.absRelPanel.Visibility = Visibility.Visible;
                    this.absRelTextBox.Text = k.Bit_TlakABS ? CommonCore.Properties.Resources.sAbs : CommonCore.Properties.Resources.sRel;
                }
                else if (k.OwnerTreeNodeStructure.Parent.Tag.Typ == (Telves.Comms.Core.Enums.TYP)38)
                {
                    jednotka = (Telves.Comms.Core.Enums.UNIT)32;
                    this.ThresholdCombo.SelectedIndex = (Int32)((DISPLAYDATA)(ZARIZENIDATA)k.OwnerTreeNodeStructure.Parent.Tag).Adresa;
                    this.unitPanel.IsEnabled = true;
                }
                else
                {
                    this.unitPanel.IsEnabled = false;
                }
                this.digitTextBox.Text = ((VELICINADIGITFLOATDATA)k).Digit.ToString();
                this.offsetTextBox.Text = k.Offset.ToString();

                if (jednotka == (Telves.Comms.Core.Enums.UNIT)0)
                {
                    // Integer division followed by multiplication rounds TypJednotky down to a
                    // multiple of 16. For example 53 becomes 48, and 20 becomes 16, which is below
                    // 32 and so falls back to unit 2.
                    jednotka = (Telves.Comms.Core.Enums.UNIT)(Convert.ToByte(k.TypJednotky) / 16 * 16);
                    if ((Int32)jednotka < 32)
                        jednotka = (Telves.Comms.Core.Enums.UNIT)2;
                }

                if (Telves.Comms.Core.Enums.In<Telves.Comms.Core.Enums.TYP>(k.OwnerTreeNodeStructure.Parent.Tag.Typ, (Telves.Comms.Core.Enums.TYP)148, (Telves.Comms.Core.Enums.TYP)38, (Telves.Comms.Core.Enums.TYP)37))
                {
                    // For these parent types a TypJednotky of 255 leaves unitCombo empty, because
                    // it was cleared above and is not refilled.
                    if (k.TypJednotky != (Telves.Comms.Core.Enums.UNIT)255)
                        FillUnitComboWithSelection(this.unitCombo, jednotka, k.TypJednotky);
                }
                else
                {
                    PopulateUnitCombo(this.unitCombo, k.TypJednotky);
                }

                // When averaging without zeros is supported, its checkbox replaces the output
                // panel and shows Bit_PrumerBezNul.
                if (SupportsAverageWithoutZeros())
                {
                    this.outputPanel.Visibility = Visibility.Collapsed;
                    this.averageNoZeroPanel.Visibility = Visibility.Visible;
                    this.averageNoZeroCheck.IsChecked = k.Bit_PrumerBezNul;
                }

                // The serial number is shown only when the parent is of type 38 or 37 and is read
                // through a TLAKELGASDATA cast. Otherwise both serial panels are hidden.
                if (Telves.Comms.Core.Enums.In<Telves.Comms.Core.Enums.TYP>(k.Parent.Typ, (Telves.Comms.Core.Enums.TYP)38, (Telves.Comms.Core.Enums.TYP)37))
                {
                    this.serialNumberTextBox.Text = string.Format(CommonCore.Properties.Resources.sVyrobniCislo, ((TLAKELGASDATA)k.Parent).VyrobniCislo);
                }
                else
                {
                    this.serialLabelPanel.Visibility = Visibility.Collapsed;
                    this.serialValuePanel.Visibility = Visibility.Collapsed;
                }

                // The answer panel is updated only when this object is the one hostWindow finds as
                // the Vstup3 input.
                if ((OBJEKTDATA)hostWindow.FindInputWithVstup3(ParamTree) == k)
                    this.UpdateAnswerPanel(k);

                ShowPressureOption(k);
            }
        }
        /// <summary>
        /// Rebuilds NameCombo with the inputs related to the selected object (types 50 and 52) and
        /// preselects the input linked by its equation. Equation setups it cannot edit collapse the
        /// value panels and show a warning.
        /// </summary>
        private void LoadInputOptions()
        {
            // The handler is detached while items are cleared and selected so these programmatic
            // changes do not run OnSelectionChanged. It is attached again at the end.
            this.NameCombo.SelectionChanged -= this.OnSelectionChanged;

            List<OBJEKTCISLODATA> vstup = null;
            switch (SelectedObject.Typ)
            {
                case (Telves.Comms.Core.Enums.TYP)50:
                    vstup = this.CollectRelatedObjects((Telves.Comms.Core.Enums.TYP)50);
                    break;
                case (Telves.Comms.Core.Enums.TYP)52:
                    vstup = this.CollectRelatedObjects((Telves.Comms.Core.Enums.TYP)52);
                    break;
            }

            this.OutputLabel.Content = CommonCore.Properties.Resources.sVstup;
            this.NameCombo.Items.Clear();

            // Index 0 is a "none" entry with a null Tag. The matching loop below skips it by
            // checking for a null Tag.
            var jebida = new ComboBoxItem();
            jebida.Content = CommonCore.Properties.Resources.sNeni;
            jebida.Tag = null;
            this.NameCombo.Items.Add(jebida);

            for (Int32 i = 0; i < vstup.Count; ++i)
            {
                // Type 46 entries are labelled as their counter's name, "»", and then their own
                // name, and are omitted when the counter address resolves to null. All other
                // entries use their own name.
                if (vstup[i].Typ == (Telves.Comms.Core.Enums.TYP)46)
                {
                    var d = (CITACPREPDATA)((CITACPREPNAHRDATA)vstup[i]).AdresaDatCitace.TypCisloObjekt;
                    if (d != null)
                    {
                        var x = new ComboBoxItem();
                        x.Content = CommonParam.dejNazevOznaceni(d) +
                            @" » " + CommonParam.dejNazevOznaceni(vstup[i]);
                        x.Tag = vstup[i];
                        this.NameCombo.Items.Add(x);
                    }
                }
                else
                {
                    var x = new ComboBoxItem();
                    x.Content = CommonParam.dejNazevOznaceni(vstup[i]);
                    x.Tag = vstup[i];
                    this.NameCombo.Items.Add(x);
                }
            }

            var prop = this.GetEquationsForObject((OBJEKTCISLODATA)SelectedObject);

            // currentEquation is reset so a previous object's equation is not kept when this
            // object has zero or several equations.
            currentEquation = null;
            if (prop.Count == 1)
            {
                this.currentEquation = prop[(Int32)0];
                var dp = this.GetLinkedQuantities(this.currentEquation.OwnerTreeNodeStructure);
                if (dp.Count > 0)
                {
                    for (Int32 i = 0; i < this.NameCombo.Items.Count; ++i)
                    {
                        if (((ComboBoxItem)this.NameCombo.Items[i]).Tag != null)
                        {
                            // With one linked quantity, the matching item is selected and the loop
                            // stops. For type 50 the first and second values parsed from the
                            // equation are also shown. With two linked quantities, the item
                            // matching the second one is selected and the loop goes on.
                            if (dp.Count == 1 && dp[(Int32)0] == (OBJEKTDATA)((ComboBoxItem)this.NameCombo.Items[i]).Tag)
                            {
                                this.NameCombo.SelectedIndex = i;
                                if (SelectedObject.Typ == (Telves.Comms.Core.Enums.TYP)50)
                                {
                                    this.firstValuePanel.Visibility = Visibility.Visible;
                                    this.secondValuePanel.Visibility = Visibility.Visible;
                                    this.firstValueTextBox.Text = this.ParseFormulaCoefficients(this.currentEquation).FirstValue.ToString();
                                    this.secondValueTextBox.Text = this.ParseFormulaCoefficients(this.currentEquation).SecondValue.ToString();
                                }
                                break;
                            }
                            if (dp.Count == 2)
                            {
                                if (dp[(Int32)1] == (OBJEKTDATA)((ComboBoxItem)this.NameCombo.Items[i]).Tag)
                                {
                                    this.NameCombo.SelectedIndex = i;
                                }
                            }
                        }
                    }
                }
            }

            // Several equations, or a single one whose MatVyraz contains "QD" or "Qd", hide the
            // value and input rows. ShowEquationWarning then gets the whole list.
            if (prop.Count > 1 ||
                (prop.Count == 1 &&
                (prop[(Int32)0].MatVyraz.Contains(@"QD") ||
                prop[(Int32)0].MatVyraz.Contains(@"Qd"))))
            {
                this.firstValuePanel.Visibility = Visibility.Collapsed;
                this.secondValuePanel.Visibility = Visibility.Collapsed;
                this.outputPanel.Visibility = Visibility.Collapsed;
                this.inputRowPanel.Visibility = Visibility.Collapsed;

                this.ShowEquationWarning(prop, false);
            }

            this.NameCombo.SelectionChanged += this.OnSelectionChanged;
        }
        /// <summary>
        /// Loads an IMPVYSTUPDATA: units, pulse digit and its reciprocal, active level, switch-on
        /// and release times, then rebuilds the input list and output status.
        /// </summary>
        private void LoadImpulseOutputData(IMPVYSTUPDATA k)
        {
            if (k != null)
            {
                LoadObject(k);
                
                LoadInputOptions(k);

                this.UnitsTextBox.Text = k.Jednotky;
                this.DecimalsCombo.SelectedIndex = (Int32)k.Desetiny;

                this.PrimaryTextBox.Text = k.DigitZakladni.ToString();
                // The secondary box shows the reciprocal of DigitZakladni: a digit of 0.01
                // displays 100.
                this.SecondaryTextBox.Text = (1d / k.DigitZakladni).ToString();

                this.PrimaryLabel.Content = @"1 " + k.Jednotky + @"(m³) = ";
                this.SecondaryLabel.Content = @"1 ks » " + k.Jednotky + @"(m³)";

                // Works the same way as the binary loader: the first Tag matching
                // Bit_AktivniUroven is selected, otherwise the index is left at -1.
                for (Int32 i = 0; i < this.ActiveCombo.Items.Count; ++i)
                {
                    if (Convert.ToInt32(((ComboBoxItem)this.ActiveCombo.Items[i]).Tag) == Convert.ToInt32(k.Bit_AktivniUroven))
                    {
                        this.ActiveCombo.SelectedIndex = i;
                        break;
                    }
                    else
                    {
                        this.ActiveCombo.SelectedIndex = -1;
                    }
                }

                // With short pulses the label changes and half of CasSepnuti is shown, using
                // integer division, so 10 shows as 5 and 7 as 3.
                if (k.Bit_KratkyPuls)
                {
                    this.activeTimeLabel.Content = CommonCore.Properties.Resources.sAktivniCas2;
                    this.shortPulseCheck.IsChecked = true;
                    this.activeTimeTextBox.Text = (Convert.ToInt32(k.CasSepnuti) / 2).ToString();
                }
                else
                {
                    this.activeTimeLabel.Content = CommonCore.Properties.Resources.sAktivniCas;
                    this.shortPulseCheck.IsChecked = false;
                    this.activeTimeTextBox.Text = k.CasSepnuti.ToString();
                }

                // A CasRozepnuti of 0 is shown as the "no release time" box being checked, with
                // the release panel hidden and its text emptied.
                if (k.CasRozepnuti == 0)
                {
                    this.noReleaseTimeCheck.IsChecked = true;
                    this.releaseTimePanel.Visibility = Visibility.Collapsed;
                    this.releaseTimeTextBox.Text = string.Empty;
                }
                else
                {
                    this.noReleaseTimeCheck.IsChecked = false;
                    this.releaseTimePanel.Visibility = Visibility.Visible;
                    this.releaseTimeTextBox.Text = k.CasRozepnuti.ToString();
                }

                UpdateFieldVisibility(k);

                // The parameterless LoadInputOptions runs after LoadInputOptions(k) and the field
                // setup, and it reads SelectedObject rather than k.
                LoadInputOptions();
                ShowOutputStatus(k);
                UpdateEquationLabel();
            }
        }

        #endregion
    }
}
