/*
 * Completes the device's parameter tree and drives the visibility and content of this window's
 * panels based on the selected object and the host window's state. EnsureModemData checks the tree
 * through FindObject for each expected object. These are five quantities whose input numbers come
 * from the device's hardware attributes, plus two windows, one diagnostics block and the modem.
 * With the user's consent it adds the missing quantities, windows and diagnostics, and then calls
 * RefreshValidation. The remaining methods read ParamTree, SelectedObject and hostWindow to show,
 * hide, fill or label controls, and do not change the tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;

namespace App.ParamEditor
{
    /// <summary>
    /// Interakční logika pro ParameterWindow.xaml
    /// </summary>
    public sealed partial class ParameterWindow : Window
    {
        /// <summary>
        /// Doplnění chybějících veličin, oken, diagnostiky a modemu do datové struktury
        /// </summary>
        internal MODEMDATA EnsureModemData()
        {
            // An attribute value of -1 means the quantity is not used. The checks below skip such
            // inputs, so nothing is created for them.
            int GsmSilaSignalu = ((OBJEKTDATA)ParamTree.ZarizeniHW).AttribZarizeni.GsmSilaSignalu;
            int NapetiBaterieModemu = ((OBJEKTDATA)ParamTree.ZarizeniHW).AttribZarizeni.NapetiBaterieModemu;
            int KapacitaBaterieModemu = ((OBJEKTDATA)ParamTree.ZarizeniHW).AttribZarizeni.KapacitaBaterieModemu;
            int NapajeniModemu = ((OBJEKTDATA)ParamTree.ZarizeniHW).AttribZarizeni.NapajeniModemu;
            int ExterniNapajeniModemu = ((OBJEKTDATA)ParamTree.ZarizeniHW).AttribZarizeni.ExterniNapajeniModemu;
            // A quantity is missing only when its input number is set and FindObject finds no
            // quantity of that type on that input. The five checks use two types: analog for
            // signal strength, battery voltage and capacity, and state for the two power-supply
            // quantities.
            bool ChybiGsmSilaSignalu = GsmSilaSignalu != -1 && FindObject(ParamTree, TYP.VelicinaAnalog, GsmSilaSignalu) == null;
            bool ChybiNapetiBaterieModemu = NapetiBaterieModemu != -1 && FindObject(ParamTree, TYP.VelicinaAnalog, NapetiBaterieModemu) == null;
            bool ChybiKapacitaBaterieModemu = KapacitaBaterieModemu != -1 && FindObject(ParamTree, TYP.VelicinaAnalog, KapacitaBaterieModemu) == null;
            bool ChybiNapajeniModemu = NapajeniModemu != -1 && FindObject(ParamTree, TYP.VelicinaStav, NapajeniModemu) == null;
            bool ChybiExterniNapajeniModemu = ExterniNapajeniModemu != -1 && FindObject(ParamTree, TYP.VelicinaStav, ExterniNapajeniModemu) == null;
            // Windows are looked up by the numeric value of their TypOkna, not by their number.
            // Diagnostics are looked up by number 0.
            bool ChybiServisniOkno = FindObject(ParamTree, TYP.Okno, 2) == null;
            bool ChybiVolaciOkno = FindObject(ParamTree, TYP.Okno, 4) == null;
            bool ChybiDiagnostika = FindObject(ParamTree, TYP.Diagnostika, 0) == null;
            MODEMDATA NEW_MODEM = null;
            bool VytvoritNovou = false;
            bool ZmenilJsemKonfiguraci = false;
            if (ChybiGsmSilaSignalu || ChybiNapetiBaterieModemu || ChybiKapacitaBaterieModemu ||
                ChybiNapajeniModemu || ChybiExterniNapajeniModemu ||
                ChybiServisniOkno || ChybiVolaciOkno || ChybiDiagnostika)
            {
                // Nothing is added unless the user confirms the first question. The second
                // question only decides whether the new objects get their archive bits set through
                // SetBitIfRequested.
                if (hostWindow.AskUserConfirmation(
                    CommonCore.Properties.Resources.sOstatniVelicinyModem) == EventReturn.Yes)
                {
                    VytvoritNovou = true;

                    if (VytvoritNovou && hostWindow.AskUserConfirmation(
                        CommonCore.Properties.Resources.sArchivovatNovouVelicinu) == EventReturn.Yes)
                        ZmenilJsemKonfiguraci = true;
                }
            }
            if (VytvoritNovou)
            {
                // Each missing quantity is added to the hardware node on its input number.
                // Convert.ToByte throws OverflowException for an attribute outside 0–255, for
                // example 300.
                if (ChybiGsmSilaSignalu)
                {
                    VELICINADATA NovaVelicina = (VELICINADATA)((UPSDATA)ParamTree.ZarizeniHW).Add(TYP.VelicinaAnalog, System.Convert.ToByte(GsmSilaSignalu));
                    SetBitIfRequested(NovaVelicina, CommonCore.CommonParam.TYP_DS.P_GsmSilaSignalu, ZmenilJsemKonfiguraci);
                    // The database ID is set only when no object already uses it, which keeps IDs
                    // unique. Otherwise the new quantity keeps whatever ID Add gave it.
                    if (!HasValueWithId(26))
                        NovaVelicina.IDVDatabazi = (ushort)26;
                }
                if (ChybiNapetiBaterieModemu)
                {
                    VELICINADATA NovaVelicina = (VELICINADATA)((UPSDATA)ParamTree.ZarizeniHW).Add(TYP.VelicinaAnalog, System.Convert.ToByte(NapetiBaterieModemu));
                    SetBitIfRequested(NovaVelicina, CommonCore.CommonParam.TYP_DS.P_GsmSilaSignalu, ZmenilJsemKonfiguraci);
                    SetBitIfRequested(NovaVelicina, CommonCore.CommonParam.TYP_DS.P_NapetiBaterieModemu, ZmenilJsemKonfiguraci);
                    if (!HasValueWithId(24))
                        NovaVelicina.IDVDatabazi = (ushort)24;
                }
                if (ChybiKapacitaBaterieModemu)
                {
                    VELICINADATA NovaVelicina = (VELICINADATA)((UPSDATA)ParamTree.ZarizeniHW).Add(TYP.VelicinaAnalog, System.Convert.ToByte(KapacitaBaterieModemu));
                    SetBitIfRequested(NovaVelicina, CommonCore.CommonParam.TYP_DS.P_GsmSilaSignalu, ZmenilJsemKonfiguraci);
                    if (!HasValueWithId(25))
                        NovaVelicina.IDVDatabazi = (ushort)25;
                }
                if (ChybiNapajeniModemu)
                {
                    VELICINADATA NovaVelicina = (VELICINADATA)((UPSDATA)ParamTree.ZarizeniHW).Add(TYP.VelicinaStav, System.Convert.ToByte(NapajeniModemu));
                    SetBitIfRequested(NovaVelicina, CommonCore.CommonParam.TYP_DS.P_PoruchaPresnostKomp, ZmenilJsemKonfiguraci);
                    if (!HasValueWithId(28))
                        NovaVelicina.IDVDatabazi = (ushort)28;
                }
                if (ChybiExterniNapajeniModemu)
                {
                    VELICINADATA NovaVelicina = (VELICINADATA)((UPSDATA)ParamTree.ZarizeniHW).Add(TYP.VelicinaStav, System.Convert.ToByte(ExterniNapajeniModemu));
                    SetBitIfRequested(NovaVelicina, CommonCore.CommonParam.TYP_DS.P_PoruchaPresnostKomp, ZmenilJsemKonfiguraci);
                    if (!HasValueWithId(49))
                        NovaVelicina.IDVDatabazi = (ushort)49;
                }
            }
            // The modem is handled whether or not the user agreed to add the missing objects.
            bool ModemExistuje = false;
            if (FindObject(ParamTree, TYP.Modem, 0) != null)
            {
                ModemExistuje = true;
            }
            else
            {
                // When modem 0 is missing, it is added under the computations node and the system
                // data is flagged as using a modem. Modem 1 is not checked in that case.
                MODEMDATA NOV_MODEM = (MODEMDATA)((UPSDATA)ParamTree.Vypocty).Add(TYP.Modem, (byte)0);

                ParamTree.SystemData.Bit_0_Modem = BitControl_Modem.Pouziva;
                NEW_MODEM = NOV_MODEM;
            }
            if (ModemExistuje)
            {
                // When modem 0 already exists, modem 1 is added only if it is missing. NEW_MODEM
                // stays null when both modems exist, so callers get null if no modem was created.
                if (FindObject(ParamTree, TYP.Modem, 1) == null)
                {
                    MODEMDATA NOV_MODEM = (MODEMDATA)((UPSDATA)ParamTree.Vypocty).Add(TYP.Modem, (byte)1);
                    NEW_MODEM = NOV_MODEM;
                }
            }
            if (VytvoritNovou)
            {
                if (ChybiServisniOkno)
                {
                    // The window's number is the value returned by JeVolnyVstup for the window
                    // type, cast to byte. The window type and localized name are set right after
                    // Add.
                    OKNODATA NovyServisniKanal = (OKNODATA)((UPSDATA)ParamTree.Vypocty).Add(TYP.Okno, (byte)((OBJEKTDATA)ParamTree.Vypocty).OwnerTreeNodeStructure.JeVolnyVstup(TYP.Okno, -1));
                    NovyServisniKanal.TypOkna = TYPOKNA.Servisni;
                    ((OBJEKTCISLODATA)NovyServisniKanal).Nazev = CommonCore.Properties.Resources.sServisniOkno;
                    SetBitIfRequested(NovyServisniKanal, CommonCore.CommonParam.TYP_DS.P_PoruchaPresnostKomp, ZmenilJsemKonfiguraci);
                    if (!HasValueWithId(31))
                        NovyServisniKanal.IDVDatabazi = (ushort)31;
                }
                if (ChybiVolaciOkno)
                {
                    OKNODATA NovyVolaciKanal = (OKNODATA)((UPSDATA)ParamTree.Vypocty).Add(TYP.Okno, (byte)((OBJEKTDATA)ParamTree.Vypocty).OwnerTreeNodeStructure.JeVolnyVstup(TYP.Okno, -1));
                    NovyVolaciKanal.TypOkna = TYPOKNA.Volaci;
                    ((OBJEKTCISLODATA)NovyVolaciKanal).Nazev = CommonCore.Properties.Resources.sVolaciOkno;
                    SetBitIfRequested(NovyVolaciKanal, CommonCore.CommonParam.TYP_DS.P_PoruchaPresnostKomp, ZmenilJsemKonfiguraci);
                    if (!HasValueWithId(30))
                        NovyVolaciKanal.IDVDatabazi = (ushort)30;
                }
                // Diagnostics block 0 is created on the computations node. Its result is cast to
                // VELICINADATA only to set the database ID.
                if (ChybiDiagnostika)
                {
                    OBJEKTDATA OBlok = ((UPSDATA)ParamTree.Vypocty).Add(TYP.Diagnostika, (byte)0);
                    if (!HasValueWithId(39))
                        ((VELICINADATA)OBlok).IDVDatabazi = (ushort)39;
                }
            }
            // Validation is refreshed on every call, including calls where nothing was added.
            RefreshValidation();
            return NEW_MODEM;
        }

        /// <summary>
        /// Scans every object returned by ListOfVeliciny with the IsNotNullCislo predicate and
        /// returns the first match, or null if none matches. The foreach casts each item to
        /// OBJEKTCISLODATA and throws InvalidCastException for any other item. The meaning of
        /// _Cislo depends on the kind of object. For quantities it is the input number (Vstup)
        /// together with the exact type. For windows it is the TypOkna value. For modems and
        /// diagnostics it is the object number.
        /// </summary>
        internal OBJEKTDATA FindObject(TreeStructure _Strom, TYP _Typ, int _Cislo)
        {
            foreach (OBJEKTCISLODATA item in _Strom.ListOfVeliciny(PredicateCache.Instance.IsNotNullCislo))
            {
                if (item is VELICINADATA && item.Typ == _Typ && ((VELICINADATA)item).Vstup == _Cislo)
                    return item;
                if (item is OKNODATA && _Typ == TYP.Okno && (int)((OKNODATA)item).TypOkna == _Cislo)
                    return item;
                if (item is MODEMDATA && _Typ == TYP.Modem && item.Cislo == _Cislo)
                    return item;
                if (item is DIAGNOSTIKADATA && _Typ == TYP.Diagnostika && item.Cislo == _Cislo)
                    return item;
            }
            return null;
        }

        internal void UpdateSchemaButtons()
        {
            // The schema option is offered only when the system data has the Umi_ELCOR3 flag and
            // the region is EU. In that case the checkbox mirrors Bit1_NoveSchemaVs.
            if (((OBJEKTDATA)ParamTree.SystemData).Umi_ELCOR3 && ParamTree.SystemData.RegionPouziti == REGIONPOUZITI.Eu)
            {
                inputOptionImage2.ToolTip = hostWindow.BuildErrorPanel(CommonCore.Properties.Resources.sNapovedaSchema);
                inputOptionPanel2.Visibility = Visibility.Visible;
                InputOptionCheck2.IsChecked = ParamTree.SystemData.Bit1_NoveSchemaVs;

                // The option is hidden again for a Lite connection in the Basic view, overriding
                // the Visible set above.
                if (hostWindow.DeviceConnection == AppConstants.ConnectionMode.Lite && hostWindow.CurrentViewState == AppConstants.ViewMode.Basic)
                    inputOptionPanel2.Visibility = Visibility.Collapsed;
            }
            else
            {
                inputOptionPanel2.Visibility = Visibility.Collapsed;
            }
        }

        internal bool IsPrutokUni(PRUTOKPREPDATA _ObjektPodKontrolou)
        {
            // Reads the flow object's Bit_PrutokUNI flag directly.
            return (_ObjektPodKontrolou.Bit_PrutokUNI);
        }

        internal void ShowOutputStatus(VELICINADATA _ObjektPodKontrolou)
        {
            // Only three flow types have an output-enable bit. Any other type keeps false and is
            // shown as disabled in red.
            bool PovoleniVystupu = false;
            switch (_ObjektPodKontrolou.Typ)
            {
                case TYP.VelicinaPrutoku:
                    // VelicinaPrutoku keeps its flag in the second bit on ANALOGDATA, so the
                    // object is cast before reading it.
                    PovoleniVystupu = ((ANALOGDATA)_ObjektPodKontrolou).Bit_VystupPovolen2;
                    break;
                case TYP.VelicinaPrutok:
                case TYP.VelicinaPrutokNettoMereni:
                    PovoleniVystupu = _ObjektPodKontrolou.Bit_VystupPovolen;
                    break;
            }

            valueConstantPanel.Visibility = Visibility.Visible;
            valueConstantLabel.Content = CommonCore.Properties.Resources.sStav;
            ValueConstantTextBox.Text = PovoleniVystupu ? CommonCore.Properties.Resources.sPovoleno : CommonCore.Properties.Resources.sZakazano;
            // The tooltip is built from localized resources joined with lookup separators.
            valueConstantImage.ToolTip = hostWindow.BuildErrorPanel(
                CommonCore.Properties.Resources.sEditovatV + StringLookup.ws(-787202185) +
                CommonCore.Properties.Resources.sDatovaStruktura + StringLookup.ws(-787211959) +
                CommonCore.Properties.Resources.sVystupniSignaly);
            ValueConstantTextBox.Foreground = PovoleniVystupu ? System.Windows.Media.Brushes.Green : System.Windows.Media.Brushes.Red;
            // The text box only displays the state. It is disabled so the status cannot be edited
            // here.
            ValueConstantTextBox.IsEnabled = false;
        }

        internal void UpdateNameVisibility()
        {
            // The clear-names panel is shown when either the label (Oznaceni) or the name (Nazev)
            // differs from its default. It is hidden only when both are default. SelectedObject
            // must be an OBJEKTCISLODATA, or the cast throws.
            if (!((OBJEKTCISLODATA)SelectedObject).OznaceniJeDefault || !((OBJEKTCISLODATA)SelectedObject).NazevJeDefault)
                clearNamesPanel.Visibility = Visibility.Visible;
            else
                clearNamesPanel.Visibility = Visibility.Collapsed;
        }

        internal void SetUnitButtons(TYP _Typ, UNIT _UNITtlakLab)
        {
            // These two controls are reset first, so a previous call for another type does not
            // leave the impulse panel visible or the digits box disabled.
            impulseTypePanel.Visibility = Visibility.Collapsed;
            DigitsTextBox.IsEnabled = true;

            // Devices without the single-button ultrasonic option only show the plain value panel,
            // and the unit combo is left as it is.
            if (ParamTree.ConstParam.UmiUpravyUS_JednoTlacitko)
            {
                ValuePanel.Visibility = Visibility.Collapsed;
                impulseTypePanel.Visibility = Visibility.Visible;

                if (_Typ == TYP.Ultrazvukovy || _Typ == TYP.UltrazvukSonar)
                {
                    // Only the Ultrazvukovy type also reveals the options wrap and meter-data
                    // panels. This method never collapses them.
                    if (_Typ == TYP.Ultrazvukovy)
                    {
                        optionsWrap.Visibility = Visibility.Visible;
                        meterDataPanel.Visibility = Visibility.Visible;
                    }

                    // Ultrasonic types offer pressure units, with _UNITtlakLab preselected.
                    FillUnitComboWithSelection(CB_TextLabelTlakUS, UNIT.Tlak, _UNITtlakLab);
                }
                else
                {
                    // For every other type the digits box is locked, and the combo is filled with
                    // UNIT.Nenastaveno as its unit kind.
                    DigitsTextBox.IsEnabled = false;
                    FillUnitComboWithSelection(CB_TextLabelTlakUS, UNIT.Nenastaveno, _UNITtlakLab);
                }
            }
            else
            {
                ValuePanel.Visibility = Visibility.Visible;
            }
        }

        internal void FillComboBox(ComboBox _Combo)
        {
            // Fills the combo with the fixed digit choices from AppConstants.DigitValues.
            FillValueItems(_Combo, AppConstants.DigitValues);
        }

        private void CopyOnClick(object sender, MouseButtonEventArgs e)
        {
            // Senders are compared by reference. A click on copyKeyImage copies the text of
            // KeyValueTextBox.
            if (sender == copyKeyImage)
            {
                Clipboard.SetText(KeyValueTextBox.Text);
                keyStateImage.Visibility = Visibility.Visible;
            }
            if (sender == copyInfoImage)
            {
                // Copies the board's serial number (VyrobniCisloDesky) as text and makes
                // infoImage2 visible.
                Clipboard.SetText(ParamTree.ConstParam.VyrobniCisloDesky.ToString());
                infoImage2.Visibility = Visibility.Visible;
            }
        }

        internal void ApplyTypeLayout(TYP _Typ)
        {
            // Every optional panel is collapsed and the label width restored to 160 before the
            // switch. Each call therefore starts from the same layout.
            nameSectionLabel.Width = 160d;
            nameSection.Visibility = Visibility.Visible;
            FlagsReadButton.Visibility = Visibility.Collapsed;
            namePanelA.Visibility = Visibility.Collapsed;
            namePanelB.Visibility = Visibility.Collapsed;
            namePanelC.Visibility = Visibility.Collapsed;
            namePanelD.Visibility = Visibility.Collapsed;
            modelPanel.Visibility = Visibility.Collapsed;
            modelOptionPanel.Visibility = Visibility.Collapsed;
            modelInfoPanel.Visibility = Visibility.Collapsed;
            rangeSection.Visibility = Visibility.Collapsed;
            flagPanel4.Visibility = Visibility.Collapsed;
            flagPanel5.Visibility = Visibility.Collapsed;
            flagPanel6.Visibility = Visibility.Collapsed;
            flagPanel7.Visibility = Visibility.Collapsed;
            flagPanel8.Visibility = Visibility.Collapsed;
            flagPanel9.Visibility = Visibility.Collapsed;
            constantsPanel.Visibility = Visibility.Collapsed;

            // Types not listed here keep only the name section visible. For example, PrutokPrep
            // widens the label to 180 and shows the range section, flag panels 7–9 and the
            // constants panel.
            switch (_Typ)
            {
                case TYP.Prepocitavac:
                    FlagsReadButton.Visibility = Visibility.Visible;
                    namePanelA.Visibility = Visibility.Visible;
                    namePanelB.Visibility = Visibility.Visible;
                    namePanelC.Visibility = Visibility.Visible;
                    namePanelD.Visibility = Visibility.Visible;
                    modelPanel.Visibility = Visibility.Visible;
                    modelOptionPanel.Visibility = Visibility.Visible;
                    modelInfoPanel.Visibility = Visibility.Visible;
                    flagPanel4.Visibility = Visibility.Visible;
                    flagPanel5.Visibility = Visibility.Visible;
                    flagPanel6.Visibility = Visibility.Visible;
                    constantsPanel.Visibility = Visibility.Visible;
                    break;
                case TYP.Citac:
                    namePanelA.Visibility = Visibility.Visible;
                    namePanelB.Visibility = Visibility.Visible;
                    namePanelC.Visibility = Visibility.Visible;
                    modelInfoPanel.Visibility = Visibility.Visible;
                    flagPanel7.Visibility = Visibility.Visible;
                    flagPanel8.Visibility = Visibility.Visible;
                    flagPanel9.Visibility = Visibility.Visible;
                    break;
                case TYP.PrutokPrep:
                    nameSectionLabel.Width = 180d;
                    rangeSection.Visibility = Visibility.Visible;
                    flagPanel7.Visibility = Visibility.Visible;
                    flagPanel8.Visibility = Visibility.Visible;
                    flagPanel9.Visibility = Visibility.Visible;
                    constantsPanel.Visibility = Visibility.Visible;
                    break;
            }
        }

        internal void ResetEquationSelection()
        {
            if (hostWindow.CurrentViewState == AppConstants.ViewMode.Advanced && GasToggle4.IsChecked == true)
            {
                // The handler is detached while OnTabChecked runs, so selection changes it causes
                // in InputCombo do not reach OnSelectionChanged. Removing a newly built delegate
                // works because delegates compare equal by target and method.
                InputCombo.SelectionChanged -= new SelectionChangedEventHandler(OnSelectionChanged);

                // Re-applies the GasToggle4 tab. This runs only in the Advanced view while that
                // toggle is checked.
                OnTabChecked(GasToggle4, null);

                InputCombo.SelectionChanged += new SelectionChangedEventHandler(OnSelectionChanged);
            }
        }

        internal void ShowUnitInfo(CITACDATA _SELECTED)
        {
            // Old inlines are always cleared, so the block stays empty unless the condition below
            // holds.
            setBoolCB.Inlines.Clear();

            // A red units warning is added only when hostWindow.iix accepts the tree and the
            // counter's units differ from the lookup string. The counter must be a
            // VELICINAJEDNDESETINYDATA for the cast to succeed.
            if (hostWindow.iix(ParamTree) && ((VELICINAJEDNDESETINYDATA)_SELECTED).Jednotky != StringLookup.ws(-787175302))
                setBoolCB.Inlines.Add(new System.Windows.Documents.Run(CommonCore.Properties.Resources.sJednotka + StringLookup.ws(-787175327)) { Foreground = System.Windows.Media.Brushes.IndianRed });
        }

        internal void UpdateEquationLabel()
        {
            ROVNICEDATA ROVNICE;
            // The plain caption stays when no equation targets the selected object.
            InputEditButton.Content = CommonCore.Properties.Resources.sRovnice;
            // Every equation whose target object equals SelectedObject under == is checked.
            // Equations flagged Bit_Nepocitat are skipped. If several computed equations match,
            // the last one in list order sets the caption.
            foreach (ROVNICEDATA item in ParamTree.ListOfVeliciny(e => e.Typ == (TYP.Rovnice)))
            {
                if (item.AdresaDatVeliciny.TypCisloObjekt == SelectedObject)
                {
                    ROVNICE = item;
                    if (item.Bit_Nepocitat == false)
                        InputEditButton.Content = ROVNICE.Oznaceni + StringLookup.ws(-787202185) + ROVNICE.MatVyraz;
                }
            }
        }

        internal void BuildEquationInputs(ROVNICEDATA _ROVNICE)
        {
            string ROVNICE_VstNazev;
            List<ADRESATYPCISLO> ROVNICE_ADR;
            // Equations flagged as not computed leave the button unchanged.
            if (_ROVNICE.Bit_Nepocitat == false)
            {
                ROVNICE_ADR = new List<ADRESATYPCISLO>();
                // Collects data addresses from every operation of the expression and drops
                // addresses with no target object.
                foreach (var operace in _ROVNICE.VyjadreniVyrazu)
                    ROVNICE_ADR.AddRange(operace.AdresaDatList().Where(md => md.TypCisloObjekt != null));
                ROVNICE_VstNazev = string.Empty;
                // The input's name is shown only when exactly one input address remains. With two
                // or more inputs, or none, the name part is empty, but the caption with the input
                // label is still built.
                if (ROVNICE_ADR.Count == 1)
                    ROVNICE_VstNazev = CommonCore.CommonParam.dejNazevOznaceni(ROVNICE_ADR[0].TypCisloObjekt);
                InputEditButton.Content = CommonCore.Properties.Resources.sRovnice + StringLookup.ws(-787202882) + CommonCore.Properties.Resources.sVstup + StringLookup.ws(-787202185) + ROVNICE_VstNazev + StringLookup.ws(-787203483);
            }
        }

        internal string GetFlowUnits(CITACDATA _SELECTED)
        {
            _ = _SELECTED.AdresaDatPrutoku;
            string retValue;
            // The cast throws InvalidCastException if the flow address points to an object that is
            // not PRUTOKDATA.
            if ((PRUTOKDATA)_SELECTED.AdresaDatPrutoku.TypCisloObjekt != null)
                retValue = ((PRUTOKDATA)_SELECTED.AdresaDatPrutoku.TypCisloObjekt).Jednotky;
            else
                retValue = StringLookup.ws(-787202224);
            return retValue;
        }
    }
}
