/*
 * Adjusts the parameter editor's controls to the selected configuration object and writes some of
 * their choices back into the model. It shows or hides digit fields and highlights a missing
 * description. It copies radio, modem and unit selections into the selected object or into the
 * shared Tree.SystemData, and builds combo contents and a data-source description text. Every
 * method works on state held by the rest of the window: SelectedObject, Tree, editState,
 * hostWindow and the named controls. Some steps depend on order. BuildDescription calls
 * ConfigureForDevice first so that ChoiceBox378 holds the owning device's port options before its
 * selection is read.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using CommonCore;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.Configuration
{
    /// <summary>
    /// Interaction logic for ParameterEditorWindow.xaml
    /// </summary>
    public sealed partial class ParameterEditorWindow : Window
    {
        /// <summary>
        /// Zobrazeni dodatecnych textu pokud je to nekde treba a timto zplusenim.
        /// </summary>
        /// <param name="objekt">TYP objektu</param>
        internal void UpdateFieldVisibility(Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA objekt)
        {
            // All six digit-related controls start collapsed so that each call begins from the
            // same state and only the branches below re-show what applies; without this, fields
            // shown for a previously selected object would stay visible.
            BaseDigitBox.Visibility = System.Windows.Visibility.Collapsed;
            InverseDigitBox.Visibility = System.Windows.Visibility.Collapsed;
            BaseDigitCombo.Visibility = System.Windows.Visibility.Collapsed;
            ChoiceBox230.Visibility = System.Windows.Visibility.Collapsed;
            BaseDigitLabel.Visibility = System.Windows.Visibility.Collapsed;
            FieldLabel231.Visibility = System.Windows.Visibility.Collapsed;

            // For counters both labels are always shown. If the tree-wide single-button flag is
            // set, the two digit boxes appear. Otherwise ChoiceBox235 decides: index 0 shows the
            // combo with ChoiceBox230, and any other index shows the two digit boxes.
            if ((objekt as CITACDATA) != null)
            {// Citac
                BaseDigitLabel.Visibility = System.Windows.Visibility.Visible;
                FieldLabel231.Visibility = System.Windows.Visibility.Visible;
                if (Tree.ConstParam.UmiUpravyUS_JednoTlacitko)
                {
                    BaseDigitBox.Visibility = System.Windows.Visibility.Visible;
                    InverseDigitBox.Visibility = System.Windows.Visibility.Visible;
                }
                else
                    if (ChoiceBox235.SelectedIndex == 0)
                    {
                        BaseDigitCombo.Visibility = System.Windows.Visibility.Visible;
                        ChoiceBox230.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        BaseDigitBox.Visibility = System.Windows.Visibility.Visible;
                        InverseDigitBox.Visibility = System.Windows.Visibility.Visible;
                    }
            }

            // This check is independent of the counter block and only makes controls visible,
            // never hides them. ImpulsePanel is shown here but this method does not collapse it
            // again for other objects.
            if ((objekt as IMPVYSTUPDATA) != null && Tree.SystemData.Umi_ELCOR3)
            {// Vystup Hartman Braun
                ImpulsePanel.Visibility = System.Windows.Visibility.Visible;
                BaseDigitBox.Visibility = System.Windows.Visibility.Visible;
                InverseDigitBox.Visibility = System.Windows.Visibility.Visible;
                BaseDigitLabel.Visibility = System.Windows.Visibility.Visible;
                FieldLabel231.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Uprava zvyrazneni pokud objekt nema popis a nebo se rovna textu co tam byl defaultne prohozen.
        /// </summary>
        internal void ValidateNameField()
        {
            // Jeste zvyraznim popis
            if (FtpPathBox.Text == string.Empty || FtpPathBox.Text == CommonCore.Properties.Resources.sDoMerice)
            {
                // The description counts as missing both when empty and when it still equals the
                // default resource text sDoMerice; the box is then painted red and gets an error
                // banner from hostWindow as tooltip.
                FtpPathBox.Background = System.Windows.Media.Brushes.IndianRed;
                FtpPathBox.ToolTip = hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sNeniVyplnene);
            }
            else
            {
                // Resetting background and tooltip here means calling this again after the user
                // types a description removes an earlier error mark.
                FtpPathBox.Background = System.Windows.Media.Brushes.White;
                FtpPathBox.ToolTip = null;
            }
        }

        /// <summary>
        /// Zmena casoveho chareteru
        /// </summary>
        private void OnModeRadioChecked(object sender, RoutedEventArgs e)
        {
            // aby to nevypinalo checkbox, pokud jsem na nem nijak neklikl
            if ((sender as RadioButton).IsFocused)
                switch (SelectedObject.Typ)
                {
                    // Because of the IsFocused guard, only checks the user makes on a focused
                    // radio reach the object; programmatic IsChecked changes while loading write
                    // nothing. For both analog time types the object is cast to
                    // ANALOGTIMESTATDATA, so the cast throws if it is another class.
                    case TYP.ANALOG_TIME_STAT:
                    case TYP.ANALOG_TIME_CALC:
                        if (sender == FirstModeRadio || sender == ModeRadio869)
                        {
                            // Convert.ToBoolean on a boxed nullable bool turns null into false, so
                            // a radio with no state writes nothing. FirstModeRadio selects hourly
                            // consumption and ModeRadio869 selects daily.
                            if (System.Convert.ToBoolean(FirstModeRadio.IsChecked))
                                ((ANALOGTIMESTATDATA)SelectedObject).HodDenSpotreba = HodDenSpotreba.HodinovaSpotreba;
                            if (System.Convert.ToBoolean(ModeRadio869.IsChecked))
                                ((ANALOGTIMESTATDATA)SelectedObject).HodDenSpotreba = HodDenSpotreba.Denni;
                        }
                        break;
                    // For counter types the same two radios choose block-detection mode or
                    // Nenastaveno, and choosing Nenastaveno also clears the daily archive bit on
                    // the CITACSTATDATA object.
                    case TYP.CLIC:
                    case TYP.IMP_PULSE:
                        if (sender == FirstModeRadio || sender == ModeRadio869)
                        {
                            if (System.Convert.ToBoolean(FirstModeRadio.IsChecked))
                                ((CITACSTATDATA)SelectedObject).HodDenSpotreba = HodDenSpotreba.ProDetekciBloku;
                            if (System.Convert.ToBoolean(ModeRadio869.IsChecked))
                            {
                                ((CITACSTATDATA)SelectedObject).HodDenSpotreba = HodDenSpotreba.Nenastaveno;
                                ((CITACSTATDATA)SelectedObject).Bit_ArchivDenni = false;
                            }
                        }
                        // spotreba
                        if (sender == ModeRadio871 || sender == FourthModeRadio || sender == FifthModeRadio)
                        {
                            // Each of the three consumption radios is tested separately and writes
                            // Rozlouhani, Zkraceni or Bez; if more than one were checked, the last
                            // assignment would win.
                            if (System.Convert.ToBoolean(ModeRadio871.IsChecked))
                                ((CITACSTATDATA)SelectedObject).Spotreba = Spotreba.Rozlouhani;
                            if (System.Convert.ToBoolean(FourthModeRadio.IsChecked))
                                ((CITACSTATDATA)SelectedObject).Spotreba = Spotreba.Zkraceni;
                            if (System.Convert.ToBoolean(FifthModeRadio.IsChecked))
                                ((CITACSTATDATA)SelectedObject).Spotreba = Spotreba.Bez;
                        }
                        break;
                }
        }

        /// <summary>
        /// Editace skupinovych a hlavnich parametru
        /// </summary>
        private void OnEditDataClick(object sender, RoutedEventArgs e)
        {
            // The dialog edits the selected object, cast to ANALOGDATA, modally; nothing below
            // runs unless ShowDialog returns true.
            AnalogDataDialog si = new AnalogDataDialog(hostWindow, (ANALOGDATA)SelectedObject);
            if (si.ShowDialog() == true)
            {
                // In the All view with the advanced expander open, the item is reloaded through
                // OnSetupItemClick with editState.Object1 and the method returns early, so the
                // derived-quantity rewrite and panel switching below are skipped in that case.
                if (hostWindow.CurrentViewMode == ViewModes.ViewMode.All && AdvancedExpander.IsExpanded)
                {
                    OnSetupItemClick(editState.Object1, e);
                    return; 
                }

                // The edited object is passed to the tree's derived-quantity rewrite before the
                // panels change and before LoadAnalogParameter refreshes the fields.
                Tree.PrepisDoOdvozeneVeliciny(SelectedObject, false);

                // The two dynamic analog time types get the address panels; every other type gets
                // the history panels.
                if (Telves.Comms.Core.Enums.In(SelectedObject.Typ, TYP.ANALOG_TIME_DYNAMIC, TYP.ANALOG_TIME_DYNAMIC_FCE))
                    ShowAddressPanels();
                else
                    ShowHistoryPanels();
                LoadAnalogParameter((ANALOGDATA)SelectedObject);
            }
        }

        /// <summary>
        /// Nastaveni voleb portu podle typu zarizeni
        /// </summary>
        /// <param name="objekt"></param>
        internal void ConfigureForDevice(ZARIZENIDATA objekt)
        {
            // Maps the device type to LoadPortOptions arguments, for example H3 gives (true,
            // Secondary) and ELS gives (false, Secondary); device types not listed leave the
            // current port options untouched.
            switch (objekt.Typ)
            {
                case TYP.IMP:
                case TYP.CTECKA_IMP:
                    LoadPortOptions(true, ViewModes.PortGroup.Primary, objekt);
                    // Items[1] is indexed directly, so LoadPortOptions must have left at least two
                    // entries in ChoiceBox378 for this disabling of the second option to work.
                    if (hostWindow.IsTypeC(Tree))
                        ((ComboBoxItem)ChoiceBox378.Items[1]).IsEnabled = false;
                    break;
                case TYP.CE3:
                    LoadPortOptions(true, ViewModes.PortGroup.Primary, objekt);
                    break;
                case TYP.H3:
                case TYP.E3_COR3:
                    LoadPortOptions(true, ViewModes.PortGroup.Secondary, objekt);
                    break;
                case TYP.HM5:
                case TYP.TI_S02:
                case TYP.TI_IMP_EXT:
                case TYP.ELS:
                    LoadPortOptions(false, ViewModes.PortGroup.Secondary, objekt);
                    break;
                case TYP.FAF3:
                    if (objekt.Typ == TYP.FAF3)
                        LoadPortOptions(false, ViewModes.PortGroup.Secondary, objekt);
                    // The NotCounted checkbox is set to the inverse of Bit_Nepocitat: a false bit
                    // checks the box and a true bit clears it. UpdateCorrectionOptions then
                    // refreshes the options that depend on it.
                    if (!objekt.Bit_Nepocitat)
                        NotCountedCheckBox.IsChecked = true;
                    else
                        NotCountedCheckBox.IsChecked = false;

                    UpdateCorrectionOptions();
                    break;
                case TYP.HM5KA:
                case TYP.HDO3:
                case TYP.TI_IMP_RS:
                    LoadPortOptions(true, ViewModes.PortGroup.Tertiary, objekt);
                    break;
            }
        }

        /// <summary>
        /// Vyplneni obsahu CBOX z LISTU
        /// </summary>
        /// <param name="comboBox"></param>
        /// <param name="list"></param>
        internal void FillComboBox(ComboBox comboBox, ListStructure list)
        {
            // Clearing first makes repeated calls replace the items instead of appending, and
            // combo index i then matches list index i.
            comboBox.Items.Clear();
            for (int i = 0; i < list.Items.Count; i++)
            {
                ComboBoxItem cbi = new ComboBoxItem();
                if (list.Items[i].Tag != null)
                {
                    // A tagged item is shown by its display name and keeps its tag; the tag is
                    // cast to OBJEKTCISLODATA, so any other tag type throws here. Untagged items
                    // show their Text and get a null tag.
                    cbi.Content = CommonCore.CommonParam.dejNazevOznaceni((OBJEKTCISLODATA)list.Items[i].Tag);
                    cbi.Tag = list.Items[i].Tag;
                }
                else
                {
                    cbi.Content = list.Items[i].Text;
                    cbi.Tag = null;
                }
                comboBox.Items.Add(cbi);
            }
        }

        /// <summary>
        /// Enabled or disabled Hartmann Elcor-3 if other counter in the same Terminal : Impuls-RS
        /// </summary>
        /// <param name="citac"></param>
        /// <returns>Always false</returns>
        internal bool UpdateEnableStates(CITACDATA citac)
        {
            // The hint label is cleared on every call and only the IMP_RS branch sets it again. In
            // every branch a checkbox that is already checked stays enabled so it can still be
            // unchecked.
            FieldLabel256.Content = string.Empty;
            switch (citac.Parent.Typ)
            {
                case TYP.IMP_RS:
                    // Otherwise enabling needs the paired input (Vstup+2) to suit this counter,
                    // and Vstup must be below 2 and below the device's PocetImpSmer. For example,
                    // Vstup 1 checks input 3, while Vstup 2 always fails. Convert.ToByte throws
                    // OverflowException if the sum exceeds 255.
                    if (EnableCheckBox.IsChecked.Value || (Tree.VstupVyhovuje(System.Convert.ToByte(citac.Vstup + 2), citac.Typ, citac.Parent.Typ) && citac.Vstup < 2 && citac.Vstup < citac.Parent.AttribZarizeni.PocetImpSmer))
                        EnableCheckBox.IsEnabled = true;
                    else
                        EnableCheckBox.IsEnabled = false;
                    FieldLabel256.Content = CommonCore.Properties.Resources.sDoOknaDetailuZarizeni;
                    break;
                case TYP.PSION:
                case TYP.PSION_DSFG:
                    // PSION devices check input Vstup+3, and the Vstup < 1 condition leaves input
                    // 0 as the only one that can be enabled.
                    if (EnableCheckBox.IsChecked.Value || (Tree.VstupVyhovuje(System.Convert.ToByte(citac.Vstup + 3), citac.Typ, citac.Parent.Typ)
                        && citac.Vstup < 1 && citac.Vstup < citac.Parent.AttribZarizeni.PocetImpSmer))
                        EnableCheckBox.IsEnabled = true;
                    else
                        EnableCheckBox.IsEnabled = false;
                    break;
                case TYP.ELS:
                    // ELS inputs from 2 up check input Vstup+3 and need Vstup below 5, so Vstup 4
                    // checks input 7. Inputs 0 and 1 check Vstup+1 and must be even, which leaves
                    // only input 0, paired with input 1.
                    if (citac.Vstup >= 2)
                    {
                        if (EnableCheckBox.IsChecked.Value || (Tree.VstupVyhovuje(System.Convert.ToByte(citac.Vstup + 3), citac.Typ, citac.Parent.Typ)
                            && citac.Vstup < 5 && citac.Vstup < citac.Parent.AttribZarizeni.PocetImpSmer))
                            EnableCheckBox.IsEnabled = true;
                        else
                            EnableCheckBox.IsEnabled = false;
                    }
                    else
                    {
                        if (EnableCheckBox.IsChecked.Value || (Tree.VstupVyhovuje(System.Convert.ToByte(citac.Vstup + 1), citac.Typ, citac.Parent.Typ)
                            && citac.Vstup % 2 == 0 && citac.Vstup < citac.Parent.AttribZarizeni.PocetImpSmer))
                            EnableCheckBox.IsEnabled = true;
                        else
                            EnableCheckBox.IsEnabled = false;
                    }
                    break;
                default:
                    // The default rule accepts a partner input Vstup+1 that either suits the
                    // counter or is already occupied by a counter or flow in Tree.Obsazeni. Vstup
                    // must be even and below twice PocetImpSmer: with PocetImpSmer 2, inputs 0 and
                    // 2 qualify. Index Vstup+1 must lie inside both occupancy arrays.
                    if (EnableCheckBox.IsChecked.Value || ((Tree.VstupVyhovuje(System.Convert.ToByte(citac.Vstup + 1), citac.Typ, citac.Parent.Typ)
                        || Tree.Obsazeni.VstupuCITAC[citac.Vstup + 1] > 0 || Tree.Obsazeni.VstupuPRUTOK[citac.Vstup + 1] > 0)
                        && citac.Vstup % 2 == 0 && citac.Vstup < citac.Parent.AttribZarizeni.PocetImpSmer * 2))
                        EnableCheckBox.IsEnabled = true;
                    else
                        EnableCheckBox.IsEnabled = false;
                    break;
            }
            return false;
        }

        /// <summary>
        /// Returns a multi-line data-source description for a VELICINADATA selection; any other
        /// object yields an empty string.
        /// </summary>
        internal string BuildDescription()
        {
            string td = string.Empty;
            if (SelectedObject is VELICINADATA)
            {
                // The owning device is the Tag of the parent tree node and is cast to
                // ZARIZENIDATA. Calling ConfigureForDevice reloads ChoiceBox378 for that device,
                // so the port read next matches it.
                ZARIZENIDATA z = (ZARIZENIDATA)SelectedObject.OwnerTreeNodeStructure.Parent.Tag;
                ConfigureForDevice(z);
                Panel377.Visibility = System.Windows.Visibility.Collapsed;
                // The selected port's text becomes the first line. The null-conditional operator
                // keeps a missing Content from throwing.
                if (ChoiceBox378.SelectedItem != null)
                    td = td + ((ComboBoxItem)ChoiceBox378.SelectedItem).Content?.ToString() + "\n";
                // For E3-hardware devices the port line is discarded. Only the two counter
                // families produce text, with input number Vstup+1, so Vstup 0 reads as 1; any
                // other type returns empty.
                if (CommonCore.CommonParam.jeZarizeniTypHW_E3(z))
                {
                    td = string.Empty;
                    if (Telves.Comms.Core.Enums.In(SelectedObject.Typ, TYP.CITAC_FAF3, TYP.CITAC_FAF3KA_LINKA))
                    {
                        td = string.Empty;
                        td += CommonCore.Properties.Resources.sOdecetBaterii;
                        td = td + (((VELICINADATA)SelectedObject).Vstup + 1) + CommonCore.Properties.Resources.sChyby;
                    }
                    if (Telves.Comms.Core.Enums.In(SelectedObject.Typ, TYP.CITAC_HM5, TYP.CITAC_HM5KA_LINKA, TYP.CITAC_HM5_CQ))
                    {
                        td = string.Empty;
                        td += CommonCore.Properties.Resources.sOdecetProudu;
                        td = td + (((VELICINADATA)SelectedObject).Vstup + 1) + CommonCore.Properties.Resources.sChyby;
                    }
                }
                else
                {
                    // For other devices the data-source heading follows the port line. Each device
                    // type then adds terminal and channel lines, and types not listed keep only
                    // the port line and heading.
                    td += CommonCore.Properties.Resources.sZdrojDat;
                    switch (z.Typ)
                    {
                        case TYP.IMP:
                        case TYP.CTECKA_IMP:
                        case TYP.TI_IMP_RS:
                            // The terminal and hardkey lines are appended only if the text does
                            // not already contain the sTerminal resource, for example through the
                            // port name.
                            if (td.Contains(CommonCore.Properties.Resources.sTerminal))
                                td += "";
                            else
                            {
                                td += CommonCore.Properties.Resources.sTerminal + "\n";
                                td += CommonCore.Properties.Resources.sHardkey1;
                            }
                            break;
                        case TYP.HM5:
                            td += CommonCore.Properties.Resources.sTerminal + "\n";
                            td += CommonCore.Properties.Resources.sHardkey1 + "\n" + CommonCore.Properties.Resources.sKanal1;
                            break;
                        case TYP.CE3:
                            td += CommonCore.Properties.Resources.sHeslovaciObouhelnik;
                            break;
                        case TYP.ELS:
                            // For dynamic analog time objects on ELS the text is restarted, which
                            // drops the port line. Only input 0 gets an extra note after the
                            // channel text.
                            if (SelectedObject.Typ == TYP.ANALOG_TIME_DYNAMIC)
                            {
                                td = CommonCore.Properties.Resources.sZdrojDat;
                                td += "\n\t - Termin√°l";
                                td = td + "\n\t   - " + CommonCore.Properties.Resources.sKanal1 + ((((VELICINADATA)SelectedObject).Vstup == 0) ? " - zpět na S0 rozhraní" : "");
                            }
                            else
                            {
                                // Inputs 0 and 1 keep the port line and add the set-modem note for
                                // 0 or the not-set note for 1. Inputs 2 to 7 restart the text and
                                // name the channel Vstup+1, so Vstup 5 shows channel 6. Other
                                // inputs add nothing.
                                switch (((VELICINADATA)SelectedObject).Vstup)
                                {
                                    case 0:
                                    case 1:
                                        td = td + CommonCore.Properties.Resources.sTerminal + "\n";
                                        td += ((((VELICINADATA)SelectedObject).Vstup == 0) ? "\n\t   - " + CommonCore.Properties.Resources.sNastavenyModem : "\n\t   - " + CommonCore.Properties.Resources.sNenastavenyModem);
                                        break;
                                    case 2:
                                    case 3:
                                    case 4:
                                    case 5:
                                    case 6:
                                    case 7:
                                        td = CommonCore.Properties.Resources.sZdrojDat;
                                        td += CommonCore.Properties.Resources.sTerminal + "\n";
                                        td += "\n\t   - " + CommonCore.Properties.Resources.sKanal1 + " " + (((VELICINADATA)SelectedObject).Vstup + 1);
                                        break;
                                }
                            }
                            td = td ?? string.Empty;

                            break;
                        case TYP.TI_IMP_EXT:
                            td = td + CommonCore.Properties.Resources.sTerminal + "\n";
                            td += CommonCore.Properties.Resources.sHardkey1;
                            break;
                        case TYP.TI_S02:
                            td = td + CommonCore.Properties.Resources.sTerminal + "\n";
                            td += CommonCore.Properties.Resources.sKanal1;
                            break;
                        // Input 0 is described as the physical channel and every other input as
                        // sKanal1.
                        case TYP.FAF3:
                            td = td + CommonCore.Properties.Resources.sTerminal + "\n";
                            td += ((((VELICINADATA)SelectedObject).Vstup == 0) ? "\n\t   - " + CommonCore.Properties.Resources.sFyzickyKanal : "\n\t   - " + CommonCore.Properties.Resources.sKanal1);
                            break;
                        case TYP.H3:
                            // Slot wording replaces channel wording when the host's parameter set
                            // contains the SlotLabels module. Inputs 0 to 3 pick system,
                            // short-term event, event start and reset texts, and other inputs add
                            // nothing.
                            bool viz = false;
                            if (hostWindow.ParameterSet != null && hostWindow.ParameterSet.ContainsModuleId(ModuleList.ModuleId.SlotLabels))
                                viz = true;
                            switch (((VELICINADATA)SelectedObject).Vstup)
                            {
                                case 0:
                                    td = td + CommonCore.Properties.Resources.sTerminal + "\n" + (viz ? "\n\t   - " + CommonCore.Properties.Resources.sSystemovySlot : "\n\t   - " + CommonCore.Properties.Resources.sSystemovyKanal);
                                    break;
                                case 1:
                                    td = td + CommonCore.Properties.Resources.sTerminal + "\n" + (viz ? "\n\t   - " + CommonCore.Properties.Resources.sKratkodobyUdalostSlot : "\n\t   - " + CommonCore.Properties.Resources.sKratkodobyUdalostKanal);
                                    break;
                                case 2:
                                    td = td + CommonCore.Properties.Resources.sTerminal + CommonCore.Properties.Resources.sVystupyNaInternejStartUdalosti;
                                    break;
                                case 3:
                                    td = td + CommonCore.Properties.Resources.sTerminal + CommonCore.Properties.Resources.sVystupyNaInternejReset;
                                    break;
                            }
                            break;
                        // Input 0 is described as the fixed channel and every other input as the
                        // free channel.
                        case TYP.E3_COR3:
                            td = td + CommonCore.Properties.Resources.sTerminal + "\n";
                            td += ((((VELICINADATA)SelectedObject).Vstup == 0) ? "\n\t   - " + CommonCore.Properties.Resources.sPevnyKanal : "\n\t   - " + CommonCore.Properties.Resources.sVolnyKanal);
                            break;
                    }
                }
            }
            return td;
        }

        /// <summary>
        /// Zmena modemu
        /// </summary>
        internal void UpdateModemOptions()
        {
            // Without a modem selection nothing changes. ApplySelectedModem runs first, then the
            // selected item's tag order is turned into a modem mask. editState.SelectedIndex3
            // values 2, 3 and 4 store the mask into Bit_0, Bit_1 and Bit_2, and other values store
            // nothing.
            if (ChoiceBox599.SelectedItem != null)
            {
                ApplySelectedModem();
                BitControl_Modem q = CommonCore.CommonParam.dejMaskaModem(((ListItemModel)((ComboBoxItem)ChoiceBox599.SelectedItem).Tag).GetOrder());
                // nastaveni
                if (editState.SelectedIndex3 == 2)
                    Tree.SystemData.Bit_0_Modem = q;
                if (editState.SelectedIndex3 == 3)
                    Tree.SystemData.Bit_1_Modem = q;
                if (editState.SelectedIndex3 == 4)
                    Tree.SystemData.Bit_2_Modem = q;

                // For index 3 the combo entries are set from Bit_0_Modem: 0 enables entries 1 and
                // 2, Modem1 disables entry 1, Modem2 disables entry 2. For example, Modem2 leaves
                // entry 1 enabled and entry 2 disabled. Other mask values leave the entries as
                // they were.
                if (editState.SelectedIndex3 == 3)
                {
                    if (Tree.SystemData.Bit_0_Modem == 0)
                    {
                        if (ChoiceBox599.Items.Count > 1)
                            ((ComboBoxItem)ChoiceBox599.Items[1]).IsEnabled = true;
                        if (ChoiceBox599.Items.Count > 2)
                            ((ComboBoxItem)ChoiceBox599.Items[2]).IsEnabled = true;
                    }
                    if (Tree.SystemData.Bit_0_Modem == BitControl_Modem.Modem1)
                    {
                        if (ChoiceBox599.Items.Count > 1)
                            ((ComboBoxItem)ChoiceBox599.Items[1]).IsEnabled = false;
                        if (ChoiceBox599.Items.Count > 2)
                            ((ComboBoxItem)ChoiceBox599.Items[2]).IsEnabled = true;
                    }
                    if (Tree.SystemData.Bit_0_Modem == BitControl_Modem.Modem2)
                    {
                        if (ChoiceBox599.Items.Count > 1)
                            ((ComboBoxItem)ChoiceBox599.Items[1]).IsEnabled = true;
                        if (ChoiceBox599.Items.Count > 2)
                            ((ComboBoxItem)ChoiceBox599.Items[2]).IsEnabled = false;
                    }
                }
                // Index 2 applies the same rule from Bit_1_Modem; index 4 does not adjust any
                // entries. The Count checks avoid indexing past short lists.
                if (editState.SelectedIndex3 == 2)
                {
                    if (Tree.SystemData.Bit_1_Modem == 0)
                    {
                        if (ChoiceBox599.Items.Count > 1)
                            ((ComboBoxItem)ChoiceBox599.Items[1]).IsEnabled = true;
                        if (ChoiceBox599.Items.Count > 2)
                            ((ComboBoxItem)ChoiceBox599.Items[2]).IsEnabled = true;
                    }
                    if (Tree.SystemData.Bit_1_Modem == BitControl_Modem.Modem1)
                    {
                        if (ChoiceBox599.Items.Count > 1)
                            ((ComboBoxItem)ChoiceBox599.Items[1]).IsEnabled = false;
                        if (ChoiceBox599.Items.Count > 2)
                            ((ComboBoxItem)ChoiceBox599.Items[2]).IsEnabled = true;
                    }
                    if (Tree.SystemData.Bit_1_Modem == BitControl_Modem.Modem2)
                    {
                        if (ChoiceBox599.Items.Count > 1)
                            ((ComboBoxItem)ChoiceBox599.Items[1]).IsEnabled = true;
                        if (ChoiceBox599.Items.Count > 2)
                            ((ComboBoxItem)ChoiceBox599.Items[2]).IsEnabled = false;
                    }
                }
             }
        }

        /// <summary>
        /// Zmena jednotek v jednotkach dole
        /// </summary>
        internal void UpdateDefaultUnits()
        {
            // The two unit combos are handled independently. The item's Tag is converted by
            // Convert_Type, cast through int to UNIT, and stored with the item's text as the
            // default unit name. Labels are refreshed after each store, so twice when both combos
            // have a selection.
            if (CalorificUnitCombo.SelectedItem != null)
            {
                Tree.SystemData.TypSpalneTeploDefaultJednotka = (Telves.Comms.Core.Enums.UNIT)(int)Telves.Comms.Core.LocalResources.Convert_Type(((ComboBoxItem)CalorificUnitCombo.SelectedItem).Tag);
                Tree.SystemData.SpalneTeploDefaultJednotka = ((ComboBoxItem)CalorificUnitCombo.SelectedItem).Content.ToString();
                RefreshUnitLabels();
            }
            if (DensityUnitCombo.SelectedItem != null)
            {
                Tree.SystemData.TypHutnotaDefaultJednotka = (Telves.Comms.Core.Enums.UNIT)(int)Telves.Comms.Core.LocalResources.Convert_Type(((ComboBoxItem)DensityUnitCombo.SelectedItem).Tag);
                Tree.SystemData.HutnotaDefaultJednotka = ((ComboBoxItem)DensityUnitCombo.SelectedItem).Content.ToString();
                RefreshUnitLabels();
            }
        }
    }
}
