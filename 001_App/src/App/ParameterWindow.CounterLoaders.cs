/*
 * Fills the parameter window's controls from the selected channel object, with one entry point per
 * object kind: counter, density, correction counter and difference counter. Each one first calls
 * LoadParameter, then copies the object's values into text boxes, combo boxes and labels. The
 * counter view branches on UseNewRanges: it either hides the legacy range and digit controls, or
 * fills them and enables or collapses them by meter constancy, device type, display mode and input
 * index. A null counter switches the window to the not-found state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CommonCore;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace App
{
    public sealed partial class ParameterWindow : Window
    {
        /// <summary>
        /// Loads a counter into the editor, or calls ShowNotFound when the argument is null;
        /// RefreshDefaultMarks runs at the end of both the new-ranges and the legacy branch.
        /// </summary>
        private void ShowMeterDetails(CITACDATA pSelectedData)
        {
            if (pSelectedData != null)
            {
                ParamTree.ZjistiObsazeniVstupu(pSelectedData.Parent.OwnerTreeNodeStructure.Tag);

                editPanel.IsEnabled = true;
                LoadParameter(pSelectedData);
                UpdateMainReaderHeader(pSelectedData);

                UnitText.Text = pSelectedData.Jednotky;
                // Desetiny is used directly as the combo index, so the item order must match the
                // decimal count.
                DecimalsCombo.SelectedIndex = pSelectedData.Desetiny;

                TBOJednotkyNadpis.Content = CommonCore.Properties.Resources.sPrutok + pSelectedData.Jednotky + CommonCore.Properties.Resources.sZaHodinu;
                TBOJednotkyNadpis2.Content = CommonCore.Properties.Resources.sCelkovyPrutok + pSelectedData.Jednotky + CommonCore.Properties.Resources.sZaCelouDobuMereni;
                TBOJednotky3.Content = CommonCore.Properties.Resources.sProvoznihoObjemu + GetFlowUnit((CITACDATA)(object)currentObject) + CommonCore.Properties.Resources.sZaCelouDobuMereni;
                TBOJednotky3B.Content = TBOJednotky3.Content;

                SetTruncatedText(TBVyrobniCislo, pSelectedData.VyrobniCisloPlynomeru);

                TBMaxPrutok.Text = pSelectedData.MaxPrutok.ToString();
                TBMinPrutok.Text = pSelectedData.MinPrutok.ToString();

                LbQMin.ToolTip = host.CreateWarningPanel(CommonCore.Properties.Resources.sHelpQMin);

                TBCasRozbehu.Text = pSelectedData.CasRozbehDobeh.ToString();

                TBDigitZakladni.Text = pSelectedData.DigitZakladni.ToString();
                // The second digit box shows the reciprocal of the base digit, so a base digit of
                // 0.1 is shown as 10 here.
                TBDigitZakladni2.Text = (1 / pSelectedData.DigitZakladni).ToString();

                TBOJednotky2.Content = CommonCore.Properties.Resources.sProvoznihoObjemu + CommonCore.Properties.Resources.sVteriny.ToLower() + CommonCore.Properties.Resources.sZaHodinu;

                for (int i = 0; i < CBDigitZakladniTyp.Items.Count; i++)
                {
                    if (Convert.ToDouble(((ComboBoxItem)(CBDigitZakladniTyp.Items[i])).Content) == Convert.ToDouble(pSelectedData.DigitZakladni))
                    {
                        CBDigitZakladniTyp.SelectedIndex = i;
                        CBDigitZakladniTyp.SelectedItem = CBDigitZakladniTyp.Items[i];
                        break;
                    }
                    else
                    {
                        CBDigitZakladniTyp.SelectedIndex = -1;
                    }
                }
                // Same match as above, but against the reciprocal of the base digit, so this combo
                // agrees with TBDigitZakladni2.
                for (int i = 0; i < CBDigitZakladni2Typ.Items.Count; i++)
                {
                    if (Convert.ToDouble(((ComboBoxItem)(CBDigitZakladni2Typ.Items[i])).Content) == Convert.ToDouble(1 / pSelectedData.DigitZakladni))
                    {
                        CBDigitZakladni2Typ.SelectedIndex = i;
                        CBDigitZakladni2Typ.SelectedItem = CBDigitZakladni2Typ.Items[i];
                        break;
                    }
                    else
                    {
                        CBDigitZakladni2Typ.SelectedIndex = -1;
                    }
                }

                for (int i = 0; i < CBTlak.Items.Count; i++)
                {
                    // The meter-type value is used as the combo index, so the enum order must
                    // follow the item order; with no items nothing is selected.
                    CBTlak.SelectedIndex = (int)pSelectedData.TypPlynomeru;
                }

                FillInputCombo(pSelectedData);
                bool newRanges = UseNewRanges();
                if (newRanges)
                {
                    PocetMistZaDesetinou.Visibility = Visibility.Collapsed;
                    StackPanelRozsahy.Visibility = Visibility.Collapsed;
                    StackPanelPocetMist.Visibility = Visibility.Collapsed;
                    MaxPrutok.Visibility = Visibility.Collapsed;
                    MinPrutok.Visibility = Visibility.Collapsed;
                    CasRozbehDobeh.Visibility = Visibility.Collapsed;
                    DigitZakladni.Visibility = Visibility.Collapsed;
                    TBDigitZakladni.Visibility = Visibility.Collapsed;
                    TBDigitZakladni2.Visibility = Visibility.Collapsed;

                    ToolbarPanel.Visibility = Visibility.Visible;
                    StackPanProtokol.Visibility = Visibility.Visible;
                    InstalacniPozadavky.Visibility = Visibility.Visible;
                    // The checkbox shows the inverse of Bit_Nepretacet, and the explicit cast
                    // throws if the counter is not a VELICINADATA.
                    Dulezite.IsChecked = !((VELICINADATA)pSelectedData).Bit_Nepretacet;
                    FillEquationList();
                }
                else
                {

                    for (int i = 0; i < CBPocetCelychMist.Items.Count; i++)
                    {
                        // Items are matched by their integer Tag, not their displayed text; no
                        // match leaves the selection at -1.
                        if (Convert.ToInt32(((ComboBoxItem)(CBPocetCelychMist.Items[i])).Tag) == pSelectedData.PocetCelychMist)
                        {
                            CBPocetCelychMist.SelectedIndex = i;
                            break;
                        }
                        else
                        {
                            CBPocetCelychMist.SelectedIndex = -1;
                        }
                    }

                    // These panels are enabled first, so the non-constant-meter branch below can
                    // disable them again.
                    StackPanelPocetMist.IsEnabled = true;
                    StackPanelRozsahy.IsEnabled = true;
                    EncoderPanel.IsEnabled = true;
                    UpdateInputOptions(pSelectedData);

                    UpdateCounterUnits(pSelectedData);

                    //Pokud není konstantní plynoměr tak je možné nastavit provozní objem
                    if (!CommonParam.jeKosnt_E3(pSelectedData.OwnerTreeStructure.ConstParam))
                    {
                        // A VF input selects item 1 and any other input selects item 0.
                        if (((VELICINADATA)pSelectedData).Bit_VFVstup)
                        {
                            CBStejnosm.SelectedIndex = 1;
                        }
                        else
                        {
                            CBStejnosm.SelectedIndex = 0;
                        }

                        // For a meter that is not constant, the range and encoder panels stay
                        // disabled even though they were just enabled.
                        StackPanelRozsahy.IsEnabled = false;
                        EncoderPanel.IsEnabled = false;
                    }

                    UpdateResultLabel();

                    // The flow-and-temperature panel is shown only under PRIKON or ZAZNAMOVE
                    // parents or hardware-type devices.
                    if (Enums.In(pSelectedData.OwnerTreeNodeStructure.Parent.Tag.Typ, TYP.PRIKON, TYP.ZAZNAMOVE) || CommonParam.jeZarizeniTypHW_E3(pSelectedData.OwnerTreeNodeStructure.Parent.Tag))
                    {
                        ToolbarPanel.Visibility = Visibility.Visible;
                        StackPanelPrutokTeploty.Visibility = Visibility.Visible;
                        StackPanelPrutokTeploty.ToolTip = host.CreateWarningPanel(CommonCore.Properties.Resources.sVymenaDvouProvoznichObjemu);
                    }

                    // The order matters: QMin is enabled, shown in expert mode, and then disabled
                    // again for an IsTypeCode137 tree, which also collapses the range and digit
                    // controls.
                    TBQMin.IsEnabled = true;
                    if (host.Device == DisplayMode.Cancel.Expert)
                    {
                        TBQMin.Visibility = Visibility.Visible;
                    }
                    if (host.IsTypeCode137(ParamTree))
                    {
                        TBQMin.IsEnabled = false;
                        PocetMistZaDesetinou.IsEnabled = false;
                        StackPanelRozsahy.Visibility = Visibility.Collapsed;
                        StackPanelPocetMist.Visibility = Visibility.Collapsed;
                        MaxPrutok.Visibility = Visibility.Collapsed;
                        MinPrutok.Visibility = Visibility.Collapsed;
                        TBDigitZakladni.Visibility = Visibility.Collapsed;
                        TBDigitZakladni2.Visibility = Visibility.Collapsed;
                        ToolbarPanel.Visibility = Visibility.Visible;
                    }

                    ShowEditControls(pSelectedData.Typ, pSelectedData.TypJednotky);

                    // Every listed condition must hold. For example, a REGE1 counter on input 1 is
                    // locked, while input 2 on a device with four VF measuring inputs stays
                    // editable unless another exclusion applies. An odd input with a paired
                    // direction counter is also locked, and any input at or beyond both VF counts
                    // is locked unless the parent is ZAZNAMOVE.
                    CBStejnosm.IsEnabled = pSelectedData.Parent.Typ != TYP.GPRS_NORM
                        && pSelectedData.Parent.Typ != TYP.PREVODNIK
                        && pSelectedData.Parent.Typ != TYP.DATALOGGER
                        && !(pSelectedData.Parent.Typ == TYP.REGE1 && pSelectedData.Vstup == 1)
                        && !(pSelectedData.Parent.Typ == TYP.SIRIUSNG && pSelectedData.Vstup == 3)
                        && !(Telves.Comms.Core.DataFabric.PARAM.ExistujeParovyCitacSmerCitac(pSelectedData, false) && pSelectedData.Vstup % 2 == 1)
                        && (pSelectedData.Vstup < pSelectedData.Parent.AttribZarizeni.PocetVstupuNamurVF
                            || pSelectedData.Vstup < pSelectedData.Parent.AttribZarizeni.PocetVstupuWiegandVF
                            || pSelectedData.Parent.Typ == TYP.ZAZNAMOVE);

                    ShowUnitInfo(pSelectedData);
                    UpdateFilterSelection(pSelectedData);
                }
                RefreshDefaultMarks();
            }
            else
            {
                ShowNotFound();
            }

        }
        /// <summary>
        /// Collapses every panel, shows the not-found header, and then refreshes control states so
        /// the collapsed layout takes effect.
        /// </summary>
        internal void ShowNotFound()
        {
            CollapseAllPanels();
            ObjectGroup.Header = CommonCore.Properties.Resources.sNenalezenoNeboSpatne;
            RefreshControlsState();
        }

        /// <summary>
        /// Loads a density object. The absolute-density checkbox reads the window's currentObject
        /// rather than the argument, and the label joins the density text, the whole-digit unit and
        /// the absolute-unit suffix.
        /// </summary>
        void ShowDensityData(HUSTOTADATA pSOUCET)
        {

            LoadParameter(pSOUCET);
            DecimalsCombo.SelectedIndex = pSOUCET.Desetiny;
            PanelVyrobnimCislem.Visibility = Visibility.Visible;
            chxHustotaVypocetAbs.IsChecked = ((HUSTOTADATA)(object)currentObject).AbsolutniHustota;
            LbHustotaJednotky.Content = CommonCore.Properties.Resources.sHustota + " " + CommonCore.Properties.Resources.sAbs + "?";
        }

        /// <summary>
        /// Loads a correction counter. The combo Tag is always CITAC_KOREKCE here, unlike the
        /// difference counter, which uses its own Typ.
        /// </summary>
        private void ShowCordData(CITACKORDATA TEPLOTA1)
        {
            LoadParameter(TEPLOTA1);
            UnitText.Text = TEPLOTA1.Jednotky;
            DecimalsCombo.SelectedIndex = TEPLOTA1.Desetiny;

            DigitsTextBox.Text = TEPLOTA1.DigitZakladni.ToString();
            FirstTypeCombo.Tag = TYP.CITAC_KOREKCE;
            // The combo is filled from the bindings of input 0. The stored address is then
            // selected only if present, and the unit combo is refreshed last, after both steps.
            host.FillComboBox(FirstTypeCombo, CommonParam.Dict_Vazby(CreateBindingList(0, TEPLOTA1)));
            SelectAddressTypeIfFound(FirstTypeCombo, TEPLOTA1.AdresaDatCitace);
            RefreshUnitComboBox(FirstTypeCombo);
        }
        /// <summary>
        /// Loads a difference counter with the same combo fill, address selection and unit refresh
        /// as the correction counter, and then shows the zero-setting panel.
        /// </summary>
        private void NastavKorekciTeploty2(CITACROZDILDATA TEPLOTA2)
        {
            LoadParameter(TEPLOTA2);
            UnitText.Text = TEPLOTA2.Jednotky;
            DecimalsCombo.SelectedIndex = TEPLOTA2.Desetiny;

            FirstTypeCombo.Tag = TEPLOTA2.Typ;
            host.FillComboBox(FirstTypeCombo, CommonParam.Dict_Vazby(CreateBindingList(0, TEPLOTA2)));
            SelectAddressTypeIfFound(FirstTypeCombo, TEPLOTA2.AdresaDatCitace);
            RefreshUnitComboBox(FirstTypeCombo);

            UnitText.Text = TEPLOTA2.Jednotky;

            StackPanelNastaveniNuly.Visibility = Visibility.Visible;
            // At most one radio ends up checked; a Rozdil value other than temperature, pressure
            // or flow leaves all three unchecked.
            SplitNoneRadio.IsChecked = TEPLOTA2.Rozdil == Rozdil.Teplota;
            SplitTwoRadio.IsChecked = TEPLOTA2.Rozdil == Rozdil.Tlak;
            SplitOneRadio.IsChecked = TEPLOTA2.Rozdil == Rozdil.Prutok;
        }
    }
}
