/*
 * Adds the modem's missing items to the parameter tree and finds tree items by type and number. It
 * also shows the schema option, the output-signal state and the editing controls for the selected
 * item. BuildModemData reads the modem input numbers from the hardware attributes and uses
 * FindObject to see which items are missing. It asks the user before adding any of them, then adds
 * a modem record and refreshes the model. The other methods only set control visibility, text and
 * enabled state from ParamTree, host and the selected item.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;
using CommonCore;
using Telves.Comms.Core.DataFabric;

namespace App
{
    public sealed partial class ParameterWindow : Window
    {
        #region Setup

        /// <summary>
        /// Zobrazí nastavení schématu uživatelů
        /// </summary>
        internal void UpdateSchemaSection()
        {
            #region TYP ElCor III Schémat uživatelů
            /* preklad elementu */
            if (((OBJEKTDATA)ParamTree.SystemData).Umi_ELCOR3 && ParamTree.SystemData.RegionPouziti == REGIONPOUZITI.ELCOR3_PP)
            {
                SchemaHelpImage.ToolTip = host.CreateWarningPanel(CommonCore.Properties.Resources.sNapovedaSchema);
            }
            
            /* viditelnost */
            if (((OBJEKTDATA)ParamTree.SystemData).Umi_ELCOR3 && ParamTree.SystemData.RegionPouziti == REGIONPOUZITI.ELCOR3_PP)
            {
                schemaHelpPanel.Visibility = Visibility.Visible;
                newSchemaCheckBox.IsChecked = ParamTree.SystemData.Bit1_NoveSchemaVs;

                // Even when the region qualifies, a service connection whose host.Device is
                // DisplayMode.Cancel.Partial hides the panel again; the checkbox has still been
                // loaded from Bit1_NoveSchemaVs.
                if (host.ConnectionState == DisplayMode.ConnectionMode.Servis && host.Device == DisplayMode.Cancel.Partial)
                {
                    schemaHelpPanel.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                schemaHelpPanel.Visibility = Visibility.Collapsed;
            }
            #endregion
        }

        /// <summary>
        /// Po potvrzení doplní veličiny modemu, servisní a volací okno a diagnostiku, dále data modemu
        /// </summary>
        /// <returns>nově přidaná data modemu, jinak null</returns>
        internal MODEMDATA BuildModemData()
        {
            int gsmSignal = ((OBJEKTDATA)ParamTree.ZarizeniHW).AttribZarizeni.GsmSilaSignalu;
            int napetiBaterie = ((OBJEKTDATA)ParamTree.ZarizeniHW).AttribZarizeni.NapetiBaterieModemu;
            int kapacitaBaterie = ((OBJEKTDATA)ParamTree.ZarizeniHW).AttribZarizeni.KapacitaBaterieModemu;
            int napajeni = ((OBJEKTDATA)ParamTree.ZarizeniHW).AttribZarizeni.NapajeniModemu;
            int externiNapajeni = ((OBJEKTDATA)ParamTree.ZarizeniHW).AttribZarizeni.ExterniNapajeniModemu;

            // An attribute value of -1 means the device has no such input, so that item never
            // counts as missing. Otherwise it is missing when no analog or binary input with that
            // input number exists.
            bool chybiSignal = gsmSignal != -1 && FindObject(ParamTree, TYP.ANALOG_IN, gsmSignal) == null;
            bool chybiNapeti = napetiBaterie != -1 && FindObject(ParamTree, TYP.ANALOG_IN, napetiBaterie) == null;
            bool chybiKapacita = kapacitaBaterie != -1 && FindObject(ParamTree, TYP.ANALOG_IN, kapacitaBaterie) == null;
            bool chybiNapajeni = napajeni != -1 && FindObject(ParamTree, TYP.BINARY_IN, napajeni) == null;
            bool chybiExterniNapajeni = externiNapajeni != -1 && FindObject(ParamTree, TYP.BINARY_IN, externiNapajeni) == null;
            // Windows are looked up by window type cast to int, not by item number (see
            // FindObject), so 2 and 4 are type values here.
            bool chybiServisniOkno = FindObject(ParamTree, TYP.OKNO, 2) == null;
            bool chybiVolaciOkno = FindObject(ParamTree, TYP.OKNO, 4) == null;
            bool chybiDiagnostika = FindObject(ParamTree, TYP.DIAGNOSTIKA, 0) == null;

            MODEMDATA modem = null;
            bool pridat = false;
            bool archivovat = false;

            // Both questions are asked only if at least one item is missing. A No to the first
            // leaves pridat false, so no measured value, window or diagnostics is added, though
            // the modem record below still is.
            if (chybiSignal || chybiNapeti || chybiKapacita || chybiNapajeni || chybiExterniNapajeni ||
                chybiServisniOkno || chybiVolaciOkno || chybiDiagnostika)
            {
                if (host.AskUser(CommonCore.Properties.Resources.sOstatniVelicinyModem) == EventReturn.Yes)
                {
                    pridat = true;
                    if (host.AskUser(CommonCore.Properties.Resources.sArchivovatNovouVelicinu) == EventReturn.Yes)
                    {
                        archivovat = true;
                    }
                }
            }

            /* veličiny modemu */
            if (pridat)
            {
                if (chybiSignal)
                {
                    // Convert.ToByte throws OverflowException for an input number above 255; -1
                    // never reaches here because of the checks above.
                    VELICINADATA velicina = (VELICINADATA)((UPSDATA)ParamTree.ZarizeniHW).Add(TYP.ANALOG_IN, Convert.ToByte(gsmSignal));
                    AddToDataStructure(velicina, CommonCore.CommonParam.TYP_DS.MERENI, archivovat);
                    // The database ID is set only when ContainsVariableId(26) returns false;
                    // otherwise the new value keeps the ID that Add gave it.
                    if (!ContainsVariableId(26))
                        velicina.IDVDatabazi = 26;
                }
                if (chybiNapeti)
                {
                    VELICINADATA velicina = (VELICINADATA)((UPSDATA)ParamTree.ZarizeniHW).Add(TYP.ANALOG_IN, Convert.ToByte(napetiBaterie));
                    AddToDataStructure(velicina, CommonCore.CommonParam.TYP_DS.MERENI, archivovat);
                    // Battery voltage goes into both the measurement and the diagnostics data
                    // structure, unlike the other values.
                    AddToDataStructure(velicina, CommonCore.CommonParam.TYP_DS.DIAGNOSTIKA, archivovat);
                    if (!ContainsVariableId(24))
                        velicina.IDVDatabazi = 24;
                }
                if (chybiKapacita)
                {
                    VELICINADATA velicina = (VELICINADATA)((UPSDATA)ParamTree.ZarizeniHW).Add(TYP.ANALOG_IN, Convert.ToByte(kapacitaBaterie));
                    AddToDataStructure(velicina, CommonCore.CommonParam.TYP_DS.MERENI, archivovat);
                    if (!ContainsVariableId(25))
                        velicina.IDVDatabazi = 25;
                }
                if (chybiNapajeni)
                {
                    VELICINADATA velicina = (VELICINADATA)((UPSDATA)ParamTree.ZarizeniHW).Add(TYP.BINARY_IN, Convert.ToByte(napajeni));
                    AddToDataStructure(velicina, CommonCore.CommonParam.TYP_DS.STAVY, archivovat);
                    if (!ContainsVariableId(28))
                        velicina.IDVDatabazi = 28;
                }
                if (chybiExterniNapajeni)
                {
                    VELICINADATA velicina = (VELICINADATA)((UPSDATA)ParamTree.ZarizeniHW).Add(TYP.BINARY_IN, Convert.ToByte(externiNapajeni));
                    AddToDataStructure(velicina, CommonCore.CommonParam.TYP_DS.STAVY, archivovat);
                    if (!ContainsVariableId(49))
                        velicina.IDVDatabazi = 49;
                }
            }

            /* data modemu */
            bool modemExistuje = false;
            // The first modem (number 0) is created when absent, and the modem bit in system data
            // is switched on with it. If modem 0 already exists, a second one with number 1 is
            // added instead. When both exist, nothing is added and null is returned.
            if (FindObject(ParamTree, TYP.MODEM, 0) != null)
            {
                modemExistuje = true;
            }
            else
            {
                MODEMDATA novyModem = (MODEMDATA)((UPSDATA)ParamTree.Vypocty).Add(TYP.MODEM, 0);
                ParamTree.SystemData.Bit_0_Modem = BitControl_Modem.Enabled;
                modem = novyModem;
            }
            if (modemExistuje && FindObject(ParamTree, TYP.MODEM, 1) == null)
            {
                modem = (MODEMDATA)((UPSDATA)ParamTree.Vypocty).Add(TYP.MODEM, 1);
            }

            /* okna a diagnostika */
            if (pridat)
            {
                if (chybiServisniOkno)
                {
                    // The window's number is whatever JeVolnyVstup returns for TYP.OKNO, cast to
                    // byte, so each new window takes the next number that method offers.
                    OKNODATA okno = (OKNODATA)((UPSDATA)ParamTree.Vypocty).Add(TYP.OKNO, (byte)((OBJEKTDATA)ParamTree.Vypocty).OwnerTreeNodeStructure.JeVolnyVstup(TYP.OKNO, -1));
                    okno.TypOkna = TYPOKNA.SERVISNI;
                    ((OBJEKTCISLODATA)okno).Nazev = CommonCore.Properties.Resources.sServisniOkno;
                    AddToDataStructure(okno, CommonCore.CommonParam.TYP_DS.STAVY, archivovat);
                    if (!ContainsVariableId(31))
                        ((VELICINADATA)okno).IDVDatabazi = 31;
                }
                if (chybiVolaciOkno)
                {
                    OKNODATA okno = (OKNODATA)((UPSDATA)ParamTree.Vypocty).Add(TYP.OKNO, (byte)((OBJEKTDATA)ParamTree.Vypocty).OwnerTreeNodeStructure.JeVolnyVstup(TYP.OKNO, -1));
                    okno.TypOkna = TYPOKNA.VOLACI;
                    ((OBJEKTCISLODATA)okno).Nazev = CommonCore.Properties.Resources.sVolaciOkno;
                    AddToDataStructure(okno, CommonCore.CommonParam.TYP_DS.STAVY, archivovat);
                    if (!ContainsVariableId(30))
                        ((VELICINADATA)okno).IDVDatabazi = 30;
                }
                if (chybiDiagnostika)
                {
                    OBJEKTDATA diagnostika = ((UPSDATA)ParamTree.Vypocty).Add(TYP.DIAGNOSTIKA, 0);
                    if (!ContainsVariableId(39))
                        ((VELICINADATA)diagnostika).IDVDatabazi = 39;
                }
            }

            // The model is refreshed once, after all additions, so the view shows every new item
            // together.
            RefreshModel();
            return modem;
        }
        /// <summary>
        /// Vyhledá ve stromu veličinu, okno, modem nebo diagnostiku podle typu a čísla
        /// </summary>
        /// <param name="tree">strom parametrů</param>
        /// <param name="typ">typ položky</param>
        /// <param name="cislo">vstup, typ okna nebo číslo položky</param>
        /// <returns>nalezená položka nebo null</returns>
        internal OBJEKTDATA FindObject(TreeStructure tree, TYP typ, int cislo)
        {
            // The filter delegate is created once and cached in PredicateCache.NumberFilter22, so
            // later calls reuse it.
            Func<OBJEKTCISLODATA, bool> filtr = PredicateCache.NumberFilter22 ?? (PredicateCache.NumberFilter22 = PredicateCache.Shared.FilterVeliciny);

            // Returns the first item that matches in the order ListOfVeliciny yields them. Each
            // branch checks both the runtime class and the requested type, so an item never
            // matches a different kind.
            foreach (OBJEKTCISLODATA polozka in tree.ListOfVeliciny(filtr))
            {
                OBJEKTDATA objekt = polozka;

                // Measured values match on Typ and input number. Modems and diagnostics match on
                // their item number (Cislo).
                if (objekt is VELICINADATA && objekt.Typ == typ && ((VELICINADATA)objekt).Vstup == cislo)
                    return objekt;

                if (objekt is OKNODATA && typ == TYP.OKNO && (int)((OKNODATA)objekt).TypOkna == cislo)
                    return objekt;

                if (objekt is MODEMDATA && typ == TYP.MODEM && ((OBJEKTCISLODATA)objekt).Cislo == cislo)
                    return objekt;

                if (objekt is DIAGNOSTIKADATA && typ == TYP.DIAGNOSTIKA && ((OBJEKTCISLODATA)objekt).Cislo == cislo)
                    return objekt;
            }
            return null;
        }
        /// <summary>
        /// Zjistí, zda je průtokoměr UNI
        /// </summary>
        /// <param name="_prutokper">průtokoměr</param>
        /// <returns>true pokud jde o UNI</returns>
        internal bool IsFlowUni(PRUTOKPREPDATA _prutokper)
        {
            return _prutokper.Bit_PrutokUNI;
        }
        /// <summary>
        /// nastaví se pole pro stav výstupu a zakáže se jeho editace
        /// </summary>
        /// <param name="_velicina">položka</param>
        internal void ShowOutputState(VELICINADATA _velicina)
        {
            // For any type other than cCTR, CALCULATION or OKNOMERICE, bit0 stays false, so the
            // field shows the disabled text in red.
            bool bit0 = false;
            switch (_velicina.Typ)
            {
                case TYP.cCTR:
                    // Analog items read Bit_VystupPovolen2 rather than the shared
                    // Bit_VystupPovolen.
                    bit0 = ((ANALOGDATA)_velicina).Bit_VystupPovolen2;
                    break;
                case TYP.CALCULATION:
                case TYP.OKNOMERICE:
                    bit0 = _velicina.Bit_VystupPovolen;
                    break;
            }
            statusPanel.Visibility = Visibility.Visible;
            statusLabel.Content = CommonCore.Properties.Resources.sStav;
            statusTextBox.Text = (bit0 == true) ? CommonCore.Properties.Resources.sPovoleno : CommonCore.Properties.Resources.sZakazano;
            editImage.ToolTip = host.CreateWarningPanel(CommonCore.Properties.Resources.sEditovatV +
                                                        StringTable.Get(-434671496) +
                                                        CommonCore.Properties.Resources.sDatovaStruktura +
                                                        StringTable.Get(-434683131) +
                                                        CommonCore.Properties.Resources.sVystupniSignaly);
            statusTextBox.Foreground = (bit0 == true) ? Brushes.Green : Brushes.Red;
            // The state is read-only here; the tooltip on editImage tells the user where the
            // output can be changed.
            statusTextBox.IsEnabled = false;
        }
        /// <summary>
        /// pokud nema velicina zadny popisek ani Nazev nebude pole s Prirazenim ani s Nazvem vubec viditelne
        /// </summary>
        internal void UpdateDefaultNameVisibility()
        {
            // The panel stays visible if either the marking or the name has been changed from its
            // default. It collapses only when both are default.
            if (!((OBJEKTCISLODATA)currentObject).OznaceniJeDefault || !((OBJEKTCISLODATA)currentObject).NazevJeDefault)
            {
                defaultNamePanel.Visibility = Visibility.Visible;
            }
            else
            {
                defaultNamePanel.Visibility = Visibility.Collapsed;
            }
        }
        internal void ShowEditControls(TYP value, UNIT UnitForTb)
        {
            // Resets the edit panel and digits box first, so settings made for a previously shown
            // type do not carry over.
            editPanel.Visibility = Visibility.Collapsed;
            DigitsTextBox.IsEnabled = true;
            // With the single-button flag off, only the footer is shown and the unit combo box is
            // left as it is.
            if (ParamTree.ConstParam.UmiUpravyUS_JednoTlacitko == true)
            {
                FooterPanel.Visibility = Visibility.Collapsed;
                editPanel.Visibility = Visibility.Visible;
                // EXT_MODUL also shows the toolbar and extra buttons. Both EXT_MODUL and
                // ANALOG_OUT fill units from the UNIT.ANALOG_OUT set.
                if (value == TYP.EXT_MODUL || value == TYP.ANALOG_OUT)
                {
                    if (value == TYP.EXT_MODUL)
                    {
                        ToolbarPanel.Visibility = Visibility.Visible;
                        extraButtonsPanel.Visibility = Visibility.Visible;
                    }
                    FillUnitComboBoxFrom(unitComboBox, UNIT.ANALOG_OUT, UnitForTb);
                }
                else
                {
                    // Every other type gets a read-only digits box and the UNIT.EXT_MODUL unit
                    // set.
                    DigitsTextBox.IsEnabled = false;
                    FillUnitComboBoxFrom(unitComboBox, UNIT.EXT_MODUL, UnitForTb);
                }
            }
            else
            {
                FooterPanel.Visibility = Visibility.Visible;
            }
        }

        #endregion

        private void OnEditClicked(object sender, RoutedEventArgs e)
        {
            // The dialog reads the selected counter as it opens: the plain view shows this button
            // for every object, so without a counter selected the click does nothing.
            if (!(currentObject is CITACDATA))
                return;
            EditDialog frm = new EditDialog(this);
            // ShowDialog returns a nullable bool; GetValueOrDefault treats null as false, so the
            // meter details are reloaded only after the dialog closes with true.
            if (frm.ShowDialog().GetValueOrDefault())
                ShowMeterDetails((CITACDATA)currentObject);
        }

        /// <summary>
        /// Puts a new quantity into a data structure only when archiving was asked for; a false
        /// flag never clears a bit that is already set (ParamEditor's SetBitIfRequested).
        /// </summary>
        internal void AddToDataStructure(VELICINADATA velicina, CommonCore.CommonParam.TYP_DS structure, bool archivovat)
        {
            if (archivovat)
                CommonCore.CommonParam.nastavBit(velicina, structure, archivovat);
        }

        internal void FillDigitsComboBox(ComboBox comboBox)
        {
            // Fills the combo box with the decimal-place choices from DisplayMode.DecimalValues.
            FillComboBox(comboBox, DisplayMode.DecimalValues);
        }
    }
}
