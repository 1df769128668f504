/*
 * Loads one measured quantity's settings into the parameter window's controls, with one loader per
 * data class: binary, compression, counters, calorific value, energy and flow variants. Each
 * loader first calls LoadParameter for the shared binding and address combos, then sets the
 * decimals and units. It tags FirstTypeCombo with an address kind, fills it with binding choices,
 * selects the stored address and refreshes the unit combo from that choice. EnsureWindowEntry
 * finds a window entry of a given type in the parameter tree and loads it; if none exists, it asks
 * the user and creates one.
 */
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using CommonCore;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace App
{
    /// <summary>
    /// GUI pro editaci atributů vstupní velčiny - okno se liší podle typu vst. veličiny
    /// </summary>
    public sealed partial class ParameterWindow : Window
    {
        //--- staré okno desettiny ------------------------
        void LoadBinaryWindow(OKNODATA window)
        {
            // A null window leaves every control untouched.
            if (window != null)
            {
                LoadParameter(window); //combo vazby a adresa
                //bin
                //Aktivni
                host.SelectMatchingItem(activeLevelComboBox, Convert.ToInt32(((VELICINADATA)window).Bit_Aktivni));
                //Cas aktivity
                LoadTextProLogs(window);
                // The window is cast to VELICINABINDATA without a check, so callers must pass a
                // binary quantity or the cast throws InvalidCastException.
                DurationText.Text = ((VELICINABINDATA)window).CasTrvani.ToString();
                //Typ okna
                host.SelectMatchingItem(WindowTypeCombo, window.TypOkna);
                // After the stored window type is selected, the first item tagged
                // MUZE_BYT_NA_SVETLICE is disabled so it can't be picked for a binary quantity;
                // break stops after that one item.
                for (int I = 0; I < WindowTypeCombo.Items.Count; I++)
                {
                    if (Convert.ToInt32(((ComboBoxItem)WindowTypeCombo.Items[I]).Tag) == Convert.ToInt32(TYPOKNA.MUZE_BYT_NA_SVETLICE))
                    {
                        ((ComboBoxItem)WindowTypeCombo.Items[I]).IsEnabled = false;  // nelze tuto volbu
                        break;
                    }
                }
                //Volani
                host.SelectMatchingItem(CallMapCombo, window.VolaniMapa);
                // Bit_Volat drives both the upper-cased active or inactive text and its colour:
                // green when set, IndianRed otherwise.
                StatusLabel.Content = ((VELICINABINDATA)window).Bit_Volat ? CommonCore.Properties.Resources.sAktivni.ToUpper() : CommonCore.Properties.Resources.sNeaktivni.ToUpper();
                if (((VELICINABINDATA)window).Bit_Volat) { StatusLabel.Foreground = Brushes.Green; }
                else { StatusLabel.Foreground = Brushes.IndianRed; }
            }
        }
        /// <summary>
        /// Najde okenní objekt daného typu v TreeStructure a načte ho do okna.
        /// Pokud není okenní objekt nalezen nabídne uživateli jeho vytvoření
        /// </summary>
        /// <param name="windowType"></param>
        void EnsureWindowEntry(TYPOKNA windowType)
        {
            // Stays null when no entry of windowType qualifies, which leads to the create prompt
            // below.
            OKNODATA found = null;
            // Only entries accepted by IsTypeIn48 are scanned, in list order; for ordinary objects
            // the first entry of windowType wins.
            foreach (OKNODATA item in ParamTree.ListOfVeliciny(PredicateCache.Shared.IsTypeIn48))
            {
                if (item.TypOkna != windowType) continue;
                // For MODBUS_MBUS_MODUL objects each module number has its own entry: number 0
                // takes MODBUS_MBUS_MODUL_1 and number 1 takes MODBUS_MBUS_MODUL_2. The other
                // module's entry is skipped; an entry of neither module (a new one) is kept.
                // Example: entries A (MODUL_1) then B (MODUL_2) with Cislo 1 skip A, then found =
                // B and break. If only A exists, found stays null and the create prompt follows.
                if (currentObject.Typ == TYP.MODBUS_MBUS_MODUL)
                {
                    if ((item.VolaniMapa == VOLANINA.MODBUS_MBUS_MODUL_1 && ((OBJEKTCISLODATA)currentObject).Cislo != 0) || (item.VolaniMapa == VOLANINA.MODBUS_MBUS_MODUL_2 && ((OBJEKTCISLODATA)currentObject).Cislo != 1)) continue;
                    found = item;          
                    // pro MBUS moduly je to jinak
                    if (found.VolaniMapa == VOLANINA.MODBUS_MBUS_MODUL_1 && ((OBJEKTCISLODATA)currentObject).Cislo == 0) { break; }
                    if (found.VolaniMapa == VOLANINA.MODBUS_MBUS_MODUL_2 && ((OBJEKTCISLODATA)currentObject).Cislo == 1) { break; }
                } else
                {
                    found = item;
                    break;
                }
            }

            if (found != null)
            {
                LoadObject2(found);

            }
            else
            {
                // The prompt joins the "not found" and "add" resource strings with two StringTable
                // strings; only a Yes answer creates an entry.
                if (host.AskUser(CommonCore.Properties.Resources.sNenalezeno + StringTable.dje_zR4969SHZ_ejd(-434671393) + CommonCore.Properties.Resources.sPridat + StringTable.dje_zR4969SHZ_ejd(-434681758)) == EventReturn.Yes)
                {
                    // Outside READERSETUP mode the search runs again, so the new entry is found
                    // and loaded through LoadObject2. In READERSETUP mode the created object goes
                    // straight to OnModeChanged.
                    OKNODATA created = CreateWindowData(windowType);        // přidáme Nový settings
                    if (host.Device != DisplayMode.Cancel.READERSETUP) { EnsureWindowEntry(windowType); }  // prozatímní warkagroudn seznazmx nadw
                    else OnModeChanged(created);
                }
            }
        }

        //--- desetiny tlakove kompenzace snímače  ---
        void LoadCompression(KOMPRESDATA compress)
        {
            LoadParameter(compress); //combo vazby a adresa
            // The stored decimal count is used directly as the item index, so DecimalsCombo items
            // must be ordered 0, 1, 2 and so on.
            DecimalsCombo.SelectedIndex = compress.Desetiny;
            DetailPanel.IsEnabled = true;// jednotky
            // The tag is set before the combo is filled and the unit combo refreshed, in the same
            // order as the other loaders.
            FirstTypeCombo.Tag = TYP.ADR_DRUHY;
            host.FillComboBox(FirstTypeCombo, CommonParam.Dict_Vazby(CreateBindingList(0, compress)));
            SelectAddressTypeIfFound(FirstTypeCombo, compress.AdresaDatPrepoctu);
            RefreshUnitComboBox(FirstTypeCombo);
            // The compression panel starts hidden. It is shown, with the checkbox mirroring
            // Bit_SupeKompres, only when UmiUpravyUS_JednoTlacitko is set.
            CompressPanel.Visibility = Visibility.Hidden;
            if (ParamTree.ConstParam.UmiUpravyUS_JednoTlacitko) // možnost přepínat velikost paměťů
            {
                CompressPanel.Visibility = Visibility.Visible;
                if (compress.Bit_SupeKompres) CompressCheckBox.IsChecked = true; else CompressCheckBox.IsChecked = false;
            }

        }


        //--- desetiny ---
        void LoadCitationData(CITACNAHRDATA counter)
        {
            LoadParameter(counter); //combo vazby a adresa        

            DecimalsCombo.SelectedIndex = counter.Desetiny;// jednotky
            UnitText.Text = counter.Jednotky;
            // Counter addresses use binding list 0 under the ADR_PRUTOKU_PREP tag; the stored
            // counter address is selected if present.
            FirstTypeCombo.Tag = TYP.ADR_PRUTOKU_PREP;
            host.FillComboBox(FirstTypeCombo, CommonParam.Dict_Vazby(CreateBindingList(0, counter)));// nutné dát token
            SelectAddressTypeIfFound(FirstTypeCombo, counter.AdresaDatCitace);
            // The counter mode panel is made visible only in READERSETUP mode and is not hidden
            // here in other modes.
            if (host.Device == DisplayMode.Cancel.READERSETUP)                                       // pouze pro čtečky
            {
                ModPanel.Visibility = Visibility.Visible;
                ModCombo.SelectedIndex = counter.ModCitacNahr;
            }
            // The unit refresh runs last, based on whatever address ended up selected.
            RefreshUnitComboBox(FirstTypeCombo);
        }

        //--- desetiny ---
        void LoadCitationPrepData(CITACPREPNAHRDATA counter)
        {
            LoadParameter(counter); //combo vazby a adresa        

            DecimalsCombo.SelectedIndex = counter.Desetiny;// jednotky
            UnitText.Text = counter.Jednotky;
            // Same steps as LoadCitationData, but with the ADR_VODIVOST tag and no mode panel.
            FirstTypeCombo.Tag = TYP.ADR_VODIVOST;
            host.FillComboBox(FirstTypeCombo, CommonParam.Dict_Vazby(CreateBindingList(0, counter)));// nutné dát token
            SelectAddressTypeIfFound(FirstTypeCombo, counter.AdresaDatCitace);
            RefreshUnitComboBox(FirstTypeCombo);
        }

        //--- desetiny více-veličiny vyhřevn ---
        void LoadCalorificValue(VYHREVNOSTDATA calorific)
        {
            // Calorific value loads only the shared bindings and decimals, with no address or unit
            // combos.
            LoadParameter(calorific); //combo vazby a adresa
            DecimalsCombo.SelectedIndex = calorific.Desetiny;
        }

        //--- desetiny více-veličiny energie ---
        void LoadEnergy(ENERGIEDATA energy)
        {
            LoadParameter(energy); //combo vazby a adresa
            DecimalsCombo.SelectedIndex = energy.Desetiny;
            // The tag takes the energy object's own Typ instead of a fixed address kind.
            FirstTypeCombo.Tag = energy.Typ;
            host.FillComboBox(FirstTypeCombo, CommonParam.Dict_Vazby(CreateBindingList(0, energy)));// nutné dát token
            SelectAddressTypeIfFound(FirstTypeCombo, energy.AdresaDatCitace);
            RefreshUnitComboBox(FirstTypeCombo);
            // UnitCombo is then filled through FillUnitComboBoxFrom with METRY_KRYCHLE and the
            // stored TypJednotky.
            FillUnitComboBoxFrom(UnitCombo, UNIT.METRY_KRYCHLE, energy.TypJednotky); // sjednotňování jednotek
        }

        /// <summary>
        /// Desetiny průtoku převořáolu
        /// </summary>
        void LoadFlowPrep(PRUTOKPREPDATA flow)
        {
            LoadParameter(flow); //combo vazby a adresa
            //jednotky  
            UnitText.Text = flow.Jednotky;
            //desetiny
            DecimalsCombo.SelectedIndex = flow.Desetiny;

            // When the flag is set, the display digit count is shown; otherwise the base digit
            // count is shown.
            if (ParamTree.ConstParam.UmiUpravyUS_JednoTlacitko)  // možnost přepínat velikost paměťů
            {
                DigitsTextBox.Text = flow.DigitZobrazeni.ToString();
            }
            else
            {
                DigitsTextBox.Text = flow.DigitZakladni.ToString();
            }
            //adresa veličina
            FirstTypeCombo.Tag = TYP.CTENI_ADRESY_DATA_PRUTOKU;
            host.FillComboBox(FirstTypeCombo, CommonParam.Dict_Vazby(CreateBindingList(0, flow)));// nutné dát token
            SelectAddressTypeIfFound(FirstTypeCombo, flow.AdresaDatPrutoku_CitacePrep);
            RefreshUnitComboBox(FirstTypeCombo);  //combo vyvolaní
            // When IsFlowUni is false, a second source combo is shown, built from binding list 1
            // and set to the stored correction address, and the answer box reads no. Otherwise the
            // answer box reads yes and the extra panel is left as it is.
            if (!IsFlowUni(flow))//jedná se o senzor s kompesací (RS, vir...) , ale response neodpovídá
            {
                ExtraPanel.Visibility = Visibility.Visible;
                SecondSourceCombo.Tag = TYP.CTENI_ADRESY_DATA_PRUTOKU;
                host.FillComboBox(SecondSourceCombo, CommonParam.Dict_Vazby(CreateBindingList(1, flow)));
                SelectAddressTypeIfFound(SecondSourceCombo, flow.AdresaDatPrepoctu);
                RefreshUnitComboBox(SecondSourceCombo); // combobox volání
                AnswerTextBox.Text = CommonCore.Properties.Resources.sNe_nesouhlas;
            }
            else
            {
                AnswerTextBox.Text = CommonCore.Properties.Resources.sAno; // čtení komprese je v pořádku
            }
            // Edit controls are chosen last, from the flow's type and unit type.
            ShowEditControls(flow.Typ, flow.TypJednotky);
        }


        /// <summary>
        /// Desetiny prutok PLM
        /// </summary>
        void LoadFlow(PRUTOKDATA flow)
        {
            LoadParameter(flow);
            UnitText.Text = flow.Jednotky;
            DecimalsCombo.SelectedIndex = flow.Desetiny;

            if (ParamTree.ConstParam.UmiUpravyUS_JednoTlacitko)  // možnost přepínat velikost paměťů
            {
                DigitsTextBox.Text = flow.DigitZobrazeni.ToString();
            }
            else
            {
                DigitsTextBox.Text = flow.DigitZakladni.ToString();
            }
            // The input combo is filled after the digits are set, in place of the inline binding
            // steps the other flow loaders use.
            FillInputCombo(flow); //combo vazby a adresa
            ShowEditControls(flow.Typ, flow.TypJednotky);
        }


        /// <summary>
        /// Desetiny průtoku převořáolu
        /// </summary>
        void LoadFlowPrepBasic(PRUTOKPREPDATA flow)
        {
            LoadParameter(flow); //combo vazby a adresa
            DecimalsCombo.SelectedIndex = flow.Desetiny;
            //jednotky  
            UnitText.Text = flow.Jednotky;
            // This basic variant always shows the base digits, whatever the flag. It uses the
            // CTENI_ADRESY_DATA_PRUTOKU_PREP tag and has no second source and no edit-control
            // step.
            DigitsTextBox.Text = flow.DigitZakladni.ToString();
            FirstTypeCombo.Tag = TYP.CTENI_ADRESY_DATA_PRUTOKU_PREP;
            host.FillComboBox(FirstTypeCombo, CommonParam.Dict_Vazby(CreateBindingList(0, flow)));// nutné dát token
            SelectAddressTypeIfFound(FirstTypeCombo, flow.AdresaDatPrutoku_CitacePrep);
            RefreshUnitComboBox(FirstTypeCombo);
            UnitText.Text = flow.Jednotky;
            return;
        }
    }
}
