using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using static AHoHASP.HASP;
using CommonCore.Properties;
using KeyManager;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;


namespace CommonCore
{
    /// <summary>
    /// Třída pro sdílené položky (sdělené z více tříd)
    /// </summary>
    public static class CommonParam
    {
        #region STRUCT
        /// <summary>
        /// Pole firmware
        /// </summary>
        public struct InfoFW
        {
            public string text_A;
            public string text_L;
            public string text_M;
            public string text_CRC;

            public string fw_A;
            public string fw_L;
            public string fw_M;

            public string crc_A;
            public string crc_L;
            public string crc_M;

            public string fw_A_key;
            public string fw_L_key;
            public string fw_M_key;
        }


        #endregion


        #region METODY
        /// <summary>
        /// Výpis Firmware
        /// </summary>
        /// <param name="treeStructure"></param>
        /// <returns></returns>
        public static InfoFW dejInfoFW(TreeStructure treeStructure)
        {
            InfoFW info;
            info = new InfoFW();

            // All three version strings have to follow the layout "first token ...
            // version+separator CRC". The indexing below relies on that and throws IndexOutOfRange
            // or ArgumentOutOfRange when it does not hold.
            string[] stringAplikacni = treeStructure.ConstParam.VerzeAppFW.Split();
            string[] stringLoader = treeStructure.ConstParam.VerzeLoaderFW.Split();
            string[] stringMetrologicka = treeStructure.ConstParam.VerzeMetrFW_E3.Split();

            info.text_A = Resources.sVerze + " " + Resources.sAplikacni;
            info.text_L = Resources.sVerze + " " + Resources.sLoader;
            info.text_M = Resources.sVerze + " " + Resources.sMetrologicky;
            info.text_CRC = Resources.sCRC;

            // Takes the second-to-last whitespace token and drops its last character, so a version
            // like "A ... 1.23, ABCD" gives "1.23". Fewer than two tokens throws, and so does an
            // empty token, whose Remove gets -1.
            info.fw_A = stringAplikacni[stringAplikacni.Length - 2].Remove(stringAplikacni[stringAplikacni.Length - 2].Length - 1);
            info.fw_L = stringLoader[stringLoader.Length - 2].Remove(stringLoader[stringLoader.Length - 2].Length - 1);
            info.fw_M = stringMetrologicka[stringMetrologicka.Length - 2].Remove(stringMetrologicka[stringMetrologicka.Length - 2].Length - 1);

            // The CRC is the last whitespace token, taken as it stands. Split() with no arguments
            // splits on any whitespace, so two spaces in a row leave an empty token and shift
            // these indexes.
            info.crc_A = stringAplikacni[stringAplikacni.Length - 1];
            info.crc_L = stringLoader[stringLoader.Length - 1];
            info.crc_M = stringMetrologicka[stringMetrologicka.Length - 1];

            if (HaspInfo.jeTovarniKlic)
            {
                // Only a factory key gets this field. It is the first token, a space, and the
                // version token with its last character cut, so it is never just fw_A. With any
                // other key the three *_key fields stay null.
                info.fw_A_key = (stringAplikacni[0] + " " +  stringAplikacni[stringAplikacni.Length - 2]).Remove((stringAplikacni[0] + " " + stringAplikacni[stringAplikacni.Length - 2]).Length - 1);
                info.fw_L_key = (stringLoader[0]    + " " +  stringLoader[stringLoader.Length - 2]).Remove((stringLoader[0] + " " + stringLoader[stringLoader.Length - 2]).Length - 1);
                info.fw_M_key = (stringMetrologicka[0]  + " " + stringMetrologicka[stringMetrologicka.Length - 2]).Remove((stringMetrologicka[0] + " " + stringMetrologicka[stringMetrologicka.Length - 2]).Length - 1);
            }

            return info;
        }

        /// <summary>
        /// Je firmware Galrivan
        /// </summary>
        /// <param name="treeStructure"></param>
        /// <returns></returns>
        public static bool jeGalrivanFW(TreeStructure treeStructure)
        {
            // Both the application firmware and the metrology firmware must contain "ELC3". The
            // match is ordinal and case-sensitive. A loader version with "ELC3" in it has no
            // effect here.
            if (treeStructure.ConstParam.VerzeAppFW.Contains("ELC3") && treeStructure.ConstParam.VerzeMetrFW_E3.Contains("ELC3"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Nápověda funkce rovnice
        /// </summary>
        /// <returns></returns>
        public static string napovedaRovnice()
        {
            // This is a fixed example text for the equation help. The formulas are shown as they
            // are and are not parsed here, so changing them changes only what the user sees.
            string nazevRovnice = Resources.sNapriklad + ": \n\n" + "!B6\n({BC} < 10) || ({BV} < 2.9)\n({Q} * 16 + 4000) / 1000 \nB8 ^ !B11 \n{P1_ABS} - {P_BAR}\n{P2_ABS} - {P_BAR}\nA1 > A8 && A1 < A9\nV2 + (dVb1 + dVbs1)B4\nV3 + dV1B4\nV4 + (dVb1 + dVbs1)!B4\nV5 + dV1!B4\nd{ST}\nST\n{p} - {p bar}\nif (B6 == 1) 1 else B9";
            return nazevRovnice;
        }

        /// <summary>
        /// Z nadpisu zřízení vyjme adresu uzlu tal, že nadpis je: Název(05.02)
        /// </summary>
        /// <param name="treeStructure"></param>
        /// <returns></returns>
        public static string dejNazevSystemuBezAdresy(TreeStructure treeStructure)
        {
            // A null treeStructure gives an empty string, not the "not found" text.
            string sys = "";
            if (treeStructure != null)
            {
                // The text before the first '(' is kept, with trailing blanks trimmed, so "Name
                // (05.02)" gives "Name". A title with no '(' is returned whole. This assumes Nodes
                // has at least one entry whenever treeStructure is not null.
                sys = treeStructure.Nodes[0].Text.Split('(')[0].TrimEnd();
                // An empty title, or one that starts with '(', gives a "not found" text in place
                // of an empty name.
                if (sys == "")
                {
                    sys = Resources.sNenalezeno + ": " + Resources.sVarianta;
                }
            }


            return sys;
        }

        /// <summary>
        /// Both dictionaries are static and shared, and Dict_Klice returns them without copying. A
        /// caller that changes the result changes it for every later caller.
        /// </summary>
        private static Dictionary<object, string> typyKryptKlicu_user = new Dictionary<object, string>()
                                                                           {
                                                                               {EnumKey.e_TovKlic, Resources.s1_Tovavarni},
                                                                               {EnumKey.e_DocKlic, Resources.s1_Docasny},                                                                               
                                                                               {EnumKey.e_AdminKlic, Resources.s1_Admin},                                                                                
                                                                               {EnumKey.e_ServisKlic , Resources.s1_Servis},
                                                                               {EnumKey.e_UzivKlic1, Resources.s1_Uziv1},
                                                                               {EnumKey.e_UzivKlic2 , Resources.s1_Uziv2},
                                                                               {EnumKey.e_UzivKlic3, Resources.s1_Uziv3}                                      

                                                                           };

        /// <summary>
        /// The factory list is the user list with e_Auth1Key added at the front.
        /// </summary>
        private static Dictionary<object, string> typyKryptKlicu_factory = new Dictionary<object, string>()                                                                          
                                                                           {
                                                                               {EnumKey.e_Auth1Key, "0 - PELMELIO"},
                                                                               {EnumKey.e_TovKlic, Resources.s1_Tovavarni},
                                                                               {EnumKey.e_DocKlic, Resources.s1_Docasny},                                                                               
                                                                               {EnumKey.e_AdminKlic, Resources.s1_Admin},                                                                                
                                                                               {EnumKey.e_ServisKlic , Resources.s1_Servis},
                                                                               {EnumKey.e_UzivKlic1, Resources.s1_Uziv1},
                                                                               {EnumKey.e_UzivKlic2 , Resources.s1_Uziv2},
                                                                               {EnumKey.e_UzivKlic3, Resources.s1_Uziv3}                                      

                                                                           };
        /// <summary>
        /// Zaplní dictionary typů klíčů tak aby byl rozdíl mezi tovární/neoriginální
        /// </summary>
        /// <returns></returns>
        public static Dictionary<object, string> Dict_Klice()
        {
            // The key type is read on every call, so the list follows the HASP key that is
            // currently recognised.
            if (HaspInfo.jeTovarniKlic)
            {
                return typyKryptKlicu_factory;
            }
            else
            {
                return typyKryptKlicu_user;
            }
        }

        /// <summary>
        /// Zaplní Dictionary s typy rychlostí pro konfiguraci
        /// </summary>
        /// <returns></returns>
        public static Dictionary<object, string> Dict_Rychlosti(TreeStructure treeStructure, bool jeIR)
        {
            Dictionary<object, string> dict = new Dictionary<object, string>();
            for (int i = 0; i < Constants.Rychlosti.Length; i++)
            {
                string value = Constants.Rychlosti[i].ToString();

                // Indexes 0-2 of Constants.Rychlosti are never offered. The dictionary key is the
                // array index, not the speed, so the stored setting is that index.
                if (i > 2)
                {
                    // This cast is to SYSTEMDATA, so SystemData must be one. If it is some other
                    // type, 'as' gives null and reading Umi_ELCOR3 throws.
                    if ((treeStructure.SystemData as SYSTEMDATA).Umi_ELCOR3)
                    {
                        dict.Add(i, value);
                    }
                    else
                    {
                        if (jeIR)
                        {   // Přidá jenom zvolené rychlosti
                            // On an IR line, a device without ELCOR3 support gets only indexes
                            // 3-6.
                            if (i < 7) { dict.Add(i, value); }
                        }
                        else
                        {
                            dict.Add(i, value);
                        }
                    }
                }
            }

            return dict;
        }

        /// <summary>
        /// Zaplní Dictionary s typy podporovaných protokolů pro konfiguraci
        /// </summary>
        /// <returns></returns>
        public static Dictionary<object, string> Dict_Protocol(TreeStructure treeStructure, string nazevPelmelioProtocol)
        {
            Dictionary<object, string> dict = new Dictionary<object, string>();
            List<PROTOCOLS> Protokoly = treeStructure.ConstParam.SupportedProtocols;

            for (int i = 0; i < Protokoly.Count; i++)
            {
                string value;
                // The first supported protocol is always shown under the OEM-specific name passed
                // in, whatever its enum value. The rest use their resource text. A protocol listed
                // twice makes Add throw ArgumentException.
                if (i == 0) { value = nazevPelmelioProtocol; }
                else { value = ResourceString.GetString(Constants.TxtPoleProtokolu[Protokoly[i]]); }
                dict.Add(Convert.ToInt32(Protokoly[i]), value);
            }

            return dict;
        }

        /// <summary>
        /// Zaplní Dictionary s typy podporovaných jazyků pro konfiguraci
        /// </summary>
        /// <returns></returns>
        public static Dictionary<object, string> Dict_Jazyk(int sadaJazyku)
        {
            Dictionary<object, string> dict = new Dictionary<object, string>();

            for (int i = 0; i < Constants.TxtPoleJazykaPristroje.Length; i++)
            {
                // Bit i of sadaJazyku turns on language i. For example 0b101 offers languages 0
                // and 2. Indexes past 30 cannot be selected this way, because 1 << 31 is negative
                // and fails the > 0 test.
                if ((sadaJazyku & (1 << i)) > 0)
                {
                    string value = ResourceString.GetString(Constants.TxtPoleJazykaPristroje[i]);
                    dict.Add(i, value);
                }

            }

            return dict;
        }

        /// <summary>
        /// Zaplní Dictionary s typy variant pro konfiguraci
        /// </summary>
        /// <returns></returns>
        public static Dictionary<object, string> Dict_Varianta(string[] poleZobrazeni)
        {
            Dictionary<object, string> dict = new Dictionary<object, string>();
            for (int i = 0; i < poleZobrazeni.Length; i++)
            {
                // The array index is cast to REGIONPOUZITI, so poleZobrazeni must be in enum
                // order. Only the five listed regions become variants, and each keeps its index as
                // its key.
                if (((REGIONPOUZITI)i).In(REGIONPOUZITI.Metrologicka, REGIONPOUZITI.PreSmeszZeTec, REGIONPOUZITI.UzivatelA,
                                                     REGIONPOUZITI.UzivatelB, REGIONPOUZITI.UzivatelC))
                {
                    string value = poleZobrazeni[i];
                    dict.Add(i, value);
                }

            }

            return dict;
        }
        /// <summary>
        /// Zaplní Dictionary s typy pouizití regionu pro konfiguraci
        /// </summary>
        /// <returns></returns>
        public static Dictionary<object, string> Dict_Zobrazeni(string[] poleZobrazeni, bool core = false)
        {
            Dictionary<object, string> dict = new Dictionary<object, string>();
            for (int i = 0; i < poleZobrazeni.Length; i++)
            {
                string value;
                // When core is true, every entry is a resource key that gets looked up. When it is
                // false, the entries are the display texts themselves.
                value = (core) ? ResourceString.GetString(poleZobrazeni[i]) : poleZobrazeni[i];
                dict.Add(i, value);
            }

            return dict;
        }

        /// <summary>
        /// Získejání identifikace Oem a vrací string
        /// </summary>
        /// <param name="oem"></param>
        /// <returns></returns>
        public static string dejNazevPelmelioProtokol(OEM_Version oem)
        {
            switch (oem)
            {
                case OEM_Version.Pelmelio:
                    return "PELMELIO";
                case OEM_Version.Econ:
                    return "ECConf";
                case OEM_Version.IFlag:
                    return "IFLAG Evo";
                default:
                    // Any OEM value not listed falls back to the PELMELIO name.
                    return "PELMELIO";
            }
        }

        /// <summary>
        /// Set DataTable to DataGridView for GPRS registration
        /// </summary>
        /// <param name="registrGprsData"></param>
        /// <returns>DataTable</returns>
        public static DataTable SetDataTableFromRegistrGprsData(REGISTRACEGPRSDATA registrGprsData)
        {
            DataTable dataTableFromRegistrGprsData = new DataTable();

            dataTableFromRegistrGprsData.Columns.Add(new DataColumn("Name", typeof(string)));
            dataTableFromRegistrGprsData.Columns.Add(new DataColumn("Value", typeof(string)));

            //ID STANICE
            dataTableFromRegistrGprsData.Rows.Add(dataTableFromRegistrGprsData.NewRow());
            dataTableFromRegistrGprsData.Rows[dataTableFromRegistrGprsData.Rows.Count - 1]["Name"] = Resources.sIdentifikaceStanice;
            dataTableFromRegistrGprsData.Rows[dataTableFromRegistrGprsData.Rows.Count - 1]["Value"] = registrGprsData.NazevStanice;

            //VYROBNI CISLO          
            dataTableFromRegistrGprsData.Rows.Add(dataTableFromRegistrGprsData.NewRow());
            dataTableFromRegistrGprsData.Rows[dataTableFromRegistrGprsData.Rows.Count - 1]["Name"] = Resources.sVyrobniCisloPristroje;
            dataTableFromRegistrGprsData.Rows[dataTableFromRegistrGprsData.Rows.Count - 1]["Value"] = registrGprsData.VyrobniCisloPristroje.ToString();

            // VERZE FW MODEM
            dataTableFromRegistrGprsData.Rows.Add(dataTableFromRegistrGprsData.NewRow());
            dataTableFromRegistrGprsData.Rows[dataTableFromRegistrGprsData.Rows.Count - 1]["Name"] = Resources.sVerzeFW + " (" + Resources.sModem + ")";
            dataTableFromRegistrGprsData.Rows[dataTableFromRegistrGprsData.Rows.Count - 1]["Value"] = registrGprsData.VerzeFWModem;

            //LOCAL IP
            dataTableFromRegistrGprsData.Rows.Add(dataTableFromRegistrGprsData.NewRow());
            dataTableFromRegistrGprsData.Rows[dataTableFromRegistrGprsData.Rows.Count - 1]["Name"] = Resources.sLokalniIP + " (" + Resources.sPraveTed + ")";
            dataTableFromRegistrGprsData.Rows[dataTableFromRegistrGprsData.Rows.Count - 1]["Value"] = registrGprsData.LocalIP;

            // ID_SIM
            dataTableFromRegistrGprsData.Rows.Add(dataTableFromRegistrGprsData.NewRow());
            dataTableFromRegistrGprsData.Rows[dataTableFromRegistrGprsData.Rows.Count - 1]["Name"] = Resources.sIdSim;
            dataTableFromRegistrGprsData.Rows[dataTableFromRegistrGprsData.Rows.Count - 1]["Value"] = registrGprsData.ID_SIM;

            // ID_Modem
            dataTableFromRegistrGprsData.Rows.Add(dataTableFromRegistrGprsData.NewRow());
            dataTableFromRegistrGprsData.Rows[dataTableFromRegistrGprsData.Rows.Count - 1]["Name"] = Resources.sIdModem;
            dataTableFromRegistrGprsData.Rows[dataTableFromRegistrGprsData.Rows.Count - 1]["Value"] = registrGprsData.ID_Modem;

            // GSM power
            dataTableFromRegistrGprsData.Rows.Add(dataTableFromRegistrGprsData.NewRow());
            dataTableFromRegistrGprsData.Rows[dataTableFromRegistrGprsData.Rows.Count - 1]["Name"] = Resources.sLastGSMpower;
            // "F1" formats with one decimal place, so 57.25 shows as "57.3 %". The current culture
            // decides the decimal separator.
            dataTableFromRegistrGprsData.Rows[dataTableFromRegistrGprsData.Rows.Count - 1]["Value"] = registrGprsData.SilaSignalu.ToString($"F{1}") + " %";

            // Modem Battery capacity
            dataTableFromRegistrGprsData.Rows.Add(dataTableFromRegistrGprsData.NewRow());
            dataTableFromRegistrGprsData.Rows[dataTableFromRegistrGprsData.Rows.Count - 1]["Name"] = Resources.sModemBaterieKapacita;
            dataTableFromRegistrGprsData.Rows[dataTableFromRegistrGprsData.Rows.Count - 1]["Value"] = registrGprsData.BatCapacityModem.ToString($"F{1}") + " %";

            // Modem Battery voltage
            dataTableFromRegistrGprsData.Rows.Add(dataTableFromRegistrGprsData.NewRow());
            dataTableFromRegistrGprsData.Rows[dataTableFromRegistrGprsData.Rows.Count - 1]["Name"] = Resources.sModemBaterieNapeti;
            // The voltage gets two decimal places, for example 3.6 shows as "3.60 V".
            dataTableFromRegistrGprsData.Rows[dataTableFromRegistrGprsData.Rows.Count - 1]["Value"] = registrGprsData.BatVoltageModem.ToString($"F{2}") + " V";

            //posledni modem chyba
            dataTableFromRegistrGprsData.Rows.Add(dataTableFromRegistrGprsData.NewRow());
            dataTableFromRegistrGprsData.Rows[dataTableFromRegistrGprsData.Rows.Count - 1]["Name"] = Resources.sPosledniChyba;
            // With no error the value cell is empty. Otherwise it holds the enum name, two spaces,
            // and the error time, or nothing after the spaces when the time is null.
            if (registrGprsData.LastErr == MODEM_ERROR.MODEM_ERR_NONE)
            {
                dataTableFromRegistrGprsData.Rows[dataTableFromRegistrGprsData.Rows.Count - 1]["Value"] = "";
            }
            else
            {
                dataTableFromRegistrGprsData.Rows[dataTableFromRegistrGprsData.Rows.Count - 1]["Value"] = registrGprsData.LastErr.ToString() + "  " + registrGprsData.LastErrTime?.ToString();
            }

            return dataTableFromRegistrGprsData;
        }
        /// <summary>
        /// Set DataTable to DataGridView for status errors or warnings
        /// </summary>
        /// <param name="statusStructure"></param>
        /// <param name="errors"></param>
        /// <returns>DataTable</returns>
        public static DataTable SetDataTableFromStatusStructure(StatusStructure statusStructure, bool errors)
        {
            DataTable dataTableFromStatus = new DataTable();

            dataTableFromStatus.Columns.Add(new DataColumn("Name", typeof(string)));
            dataTableFromStatus.Columns.Add(new DataColumn("State", typeof(string)));
            dataTableFromStatus.Columns.Add(new DataColumn("Summarystate", typeof(string)));

            // Only one list ends up in the table: errors when true, warnings when false. An empty
            // list gives a table with columns and no rows.
            if (errors)
            {
                for (int i = 0; i < statusStructure.Errors.Count; i++)
                {
                    dataTableFromStatus.Rows.Add(dataTableFromStatus.NewRow());
                    dataTableFromStatus.Rows[dataTableFromStatus.Rows.Count - 1]["Name"] = statusStructure.Errors[i].Name;
                    dataTableFromStatus.Rows[dataTableFromStatus.Rows.Count - 1]["State"] = statusStructure.Errors[i].ValueString;
                    dataTableFromStatus.Rows[dataTableFromStatus.Rows.Count - 1]["Summarystate"] = statusStructure.Errors[i].ValueStringSUM;
                }
            }
            else
            {
                for (int i = 0; i < statusStructure.Warnings.Count; i++)
                {
                    dataTableFromStatus.Rows.Add(dataTableFromStatus.NewRow());
                    dataTableFromStatus.Rows[dataTableFromStatus.Rows.Count - 1]["Name"] = statusStructure.Warnings[i].Name;
                    dataTableFromStatus.Rows[dataTableFromStatus.Rows.Count - 1]["State"] = statusStructure.Warnings[i].ValueString;
                    dataTableFromStatus.Rows[dataTableFromStatus.Rows.Count - 1]["Summarystate"] = statusStructure.Warnings[i].ValueStringSUM;
                }

            }
            return dataTableFromStatus;
        }

        /// <summary>
        /// Set DataTable to DataGridView for hardware modules
        /// </summary>
        /// <param name="treeStructure"></param>
        /// <returns>DataTable</returns>
        public static DataTable SetDataTableFromModules(TreeStructure treeStructure)
        {
            List<T_moduleInfo> moduly = treeStructure.ZarizeniHW.KonfiguraceModulu.Moduly;

            DataTable dataTableFromModules = new DataTable();
            dataTableFromModules.Columns.Add(new DataColumn("LinkaStr", typeof(string)));
            dataTableFromModules.Columns.Add(new DataColumn("AddressStr", typeof(string)));
            dataTableFromModules.Columns.Add(new DataColumn("ModuleName", typeof(string)));
            dataTableFromModules.Columns.Add(new DataColumn("SerialNo", typeof(string)));
            dataTableFromModules.Columns.Add(new DataColumn("CustomersMod", typeof(string)));
            dataTableFromModules.Columns.Add(new DataColumn("PCBver", typeof(string)));
            dataTableFromModules.Columns.Add(new DataColumn("ModuleID", typeof(string)));

            foreach (T_moduleInfo modul in moduly)
            {
                dataTableFromModules.Rows.Add(dataTableFromModules.NewRow());
                // The line label depends on whether the module configuration is PWR2 and on the
                // device type. Both are read from the tree for each module.
                dataTableFromModules.Rows[dataTableFromModules.Rows.Count - 1]["LinkaStr"] = modul.LinkaStr(treeStructure.ZarizeniHW.KonfiguraceModulu.JePWR2, treeStructure.ConstParam.Typ);
                dataTableFromModules.Rows[dataTableFromModules.Rows.Count - 1]["AddressStr"] = modul.AddressStr();
                dataTableFromModules.Rows[dataTableFromModules.Rows.Count - 1]["ModuleName"] = modul.modul.moduleName;
                // The serial number is padded with zeros to 10 digits, so 1234 becomes
                // "0000001234".
                dataTableFromModules.Rows[dataTableFromModules.Rows.Count - 1]["SerialNo"] = $"{modul.modul.serialNo:D10}";
                dataTableFromModules.Rows[dataTableFromModules.Rows.Count - 1]["CustomersMod"] = modul.modul.customersMod;
                dataTableFromModules.Rows[dataTableFromModules.Rows.Count - 1]["PCBver"] = modul.modul.PCBver;
                // The module ID is shown as four uppercase hex digits, so 26 becomes "001A".
                dataTableFromModules.Rows[dataTableFromModules.Rows.Count - 1]["ModuleID"] = $"{modul.modul.moduleID:X4}";
            }

            return dataTableFromModules;
        }

        /// <summary>
        /// Nastaví bit pro daný typ tlačítka
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="tlacitko"></param>
        /// <param name="stav"></param>
        public static void nastavBit(OBJEKTDATA tag, TYP_DS tlacitko, bool stav)
        {
            #region SYSTEMDATA
            // The type checks are separate ifs and not else-ifs. An object of a type that inherits
            // from more than one checked type gets every matching branch. A TYP_DS value that a
            // type does not handle leaves that object unchanged.
            if (tag is SYSTEMDATA)
            {
                switch (tlacitko)
                {
                    case TYP_DS.DATOVY:
                        (tag as SYSTEMDATA).Bit_DatovyArchiv = stav;
                        break;

                    case TYP_DS.BINARNI:
                        (tag as SYSTEMDATA).Bit_BinarniArchiv = stav;
                        break;
                }
            }
            #endregion
            #region ZARIZENIDATA
            if (tag is ZARIZENIDATA)
            {
                switch (tlacitko)
                {
                    case TYP_DS.DATOVY:
                        (tag as ZARIZENIDATA).Bit_DatovyArchiv = stav;
                        break;

                    case TYP_DS.BINARNI:
                        (tag as ZARIZENIDATA).Bit_BinarniArchiv = stav;
                        break;

                    case TYP_DS.ALARMY:
                        (tag as ZARIZENIDATA).Bit_Alarm = stav;
                        break;

                    case TYP_DS.VOLAT_DISPECINK:
                        (tag as ZARIZENIDATA).Bit_Volat = stav;
                        break;
                }
            }
            #endregion
            #region VELICINADATA
            if (tag is VELICINADATA)
            {
                switch (tlacitko)
                {
                    case TYP_DS.DATOVY:
                        (tag as VELICINADATA).Bit_ArchivDatovy = stav;
                        break;

                    case TYP_DS.DENNI:
                        (tag as VELICINADATA).Bit_ArchivDenni = stav;
                        break;

                    case TYP_DS.MESICNI:
                        (tag as VELICINADATA).Bit_ArchivMesicni = stav;
                        break;

                    case TYP_DS.FAKTURACNI:
                        (tag as VELICINADATA).Bit_ArchivFakturacni = stav;
                        break;

                    case TYP_DS.BINARNI:
                        (tag as VELICINADATA).Bit_ArchivBinarni = stav;
                        break;

                    case TYP_DS.EXTREMU:
                        (tag as VELICINADATA).Bit_ArchivExtrem = stav;
                        break;

                    case TYP_DS.OKAMZITE_HODNOTY:
                        (tag as VELICINADATA).Bit_Zobrazovat = stav;
                        break;

                    // The alarm bit exists only on the binary, setpoint and diagnostic subtypes.
                    // On any other VELICINADATA this case does nothing.
                    case TYP_DS.ALARMY:
                        if (tag is VELICINABINDATA)
                        {
                            (tag as VELICINABINDATA).Bit_Alarm = stav;
                        }
                        if (tag is SETPOINTDATA)
                        {
                            (tag as SETPOINTDATA).Bit_Alarm = stav;
                        }
                        if (tag is DIAGNOSTIKADATA)
                        {
                            (tag as DIAGNOSTIKADATA).Bit_Alarm = stav;
                        }
                        break;

                    case TYP_DS.VOLAT_DISPECINK:
                        if (tag is VELICINABINDATA)
                        {
                            (tag as VELICINABINDATA).Bit_Volat = stav;
                        }
                        if (tag is SETPOINTDATA)
                        {
                            (tag as SETPOINTDATA).Bit_Volat = stav;
                        }
                        if (tag is DIAGNOSTIKADATA)
                        {
                            (tag as DIAGNOSTIKADATA).Bit_Volat = stav;
                        }
                        break;

                    case TYP_DS.VYSTUPNI_SIGNALY:
                        // The cast uses the Typ code and not a type check. An ANALOG2 tag that is
                        // not ANALOGDATA gets null from 'as' and throws.
                        if (tag.Typ == TYP.ANALOG2)
                        {
                            (tag as ANALOGDATA).Bit_VystupPovolen2 = stav;
                        }
                        // Only 3-pin discrete quantities and counters use the general
                        // output-enable bit. Other types are left as they are.
                        if (tag.Typ.In(TYP.DISKRET3PIN, TYP.CITAC))
                        {
                            (tag as VELICINADATA).Bit_VystupPovolen = stav;
                        }
                        break;

                    case TYP_DS.METROLOGICKE_ON_OFF:
                        (tag as VELICINADATA).Bit_VelicinaMetrolog = stav;
                        break;
                }
                #endregion
            }
        }



        /// <summary>
        /// The item is passed by ref, yet DS_ITEM is a class, so the fields are set on the object
        /// the caller passed in.
        /// </summary>
        public static void nastavMyItem(ref DS_ITEM item, OBJEKTCISLODATA velicina)
        {
            // The icon file name is the icon type string for this quantity's type code plus
            // ".ico".
            item.IconPath = Ikony.DejStringIkony(Ikony.DejTypIcony((byte)velicina.Typ)) + ".ico";
            item.Mark = dejOznaceniKoncovka(velicina);
            item.Name = velicina.Nazev;
            // The visual address is null for quantities that have no value.
            item.VisAddr = dejVisualAdr(velicina);
            item.Tag = velicina;
        }


        public class DS_ITEM
        {
            public bool BoolCheckBox
            {
                get;
                set;
            }
            public string Name
            {
                get;
                set;
            }
            public string Mark
            {
                get;
                set;
            }
            public string IconPath
            {
                get;
                set;
            }

            public OBJEKTDATA Tag
            {
                get;
                set;
            }

            public int? VisAddr
            {
                get;
                set;
            }
        }



        /// <summary>
        /// The numbering starts at ZADNY = 0, and each following member counts up by one from it.
        /// </summary>
        public enum TYP_DS
        {
            ZADNY = 0,
            DATOVY,
            DENNI,
            MESICNI,
            FAKTURACNI,
            BINARNI,
            EXTREMU,
            OKAMZITE_HODNOTY,
            ALARMY,
            VOLAT_DISPECINK,
            VYSTUPNI_SIGNALY,
            METROLOGICKE_ON_OFF
        }






        public static string dejNazevOznaceni(OBJEKTCISLODATA velicina)
        {
            return velicina.Nazev + " " + velicina.Oznaceni;
        }


        public static string dejOznaceniKoncovka(OBJEKTCISLODATA velicina)
        {
            return velicina.DejOznaceni(ZNACKY.KONCOVKA);
        }


        public static int? dejVisualAdr(OBJEKTDATA velicina)
        {

            int? visAdr = null;
            // Only quantities that have a value get an address. The tag must then be VELICINADATA,
            // or the 'as' cast gives null and reading IDVDatabazi throws.
            if (velicina.Attrib.VelicinyBezHodnoty == false)
            {
                visAdr = (velicina as VELICINADATA).IDVDatabazi;
            }

            return visAdr;
        }



        /// <summary>
        /// Jestli se jedná o proměnnou zaplombovanou.
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        public static bool jeVelicinaMetrologicka(object tag)
        {
            // Anything that is not VELICINADATA, null included, counts as not metrological.
            if (tag is VELICINADATA && (tag as VELICINADATA).Bit_VelicinaMetrolog)
            { return true; }
            return false;

        }

        /// <summary>
        /// Vrací true, pokud je název proměnné editovatelný, v podsystémách zablokovaný.
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        public static bool jeEnableNazevVelicna(OBJEKTDATA tag)
        {

            // Names can be edited only at tree level 2. Any other level, or a tag with no parent,
            // gives false.
            if (tag.Parent != null && tag.OwnerTreeNodeStructure.Level == 2)
            {
                // The name is locked for subsystems and for metrological quantities outside the
                // listed pressure and switch types. The lock applies only when there is no
                // metrological key and the metrological switch is off. Either of those unlocks it.
                if ((tag.Parent.Attrib.JePodsystem ||
                        (jeVelicinaMetrologicka(tag) && !tag.Typ.In(TYP.DIAG_PREPINANI_S,
                                                      TYP.P_ABSOLUTNI,
                                                      TYP.P_POMOCNY,
                                                      TYP.P_VSTUP_POMOCNY,
                                                      TYP.P_VYSTUP_POMOCNY,
                                                      TYP.ROZDIL_TLAKU))) &&
                                                      !HaspInfo.jeMetrologickyKlic &&
                                                      !tag.OwnerTreeStructure.ConstParam.PrepinacMetrologicky)


                {
                    return false;
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Je zaøízení typu HW
        /// </summary>
        /// <param name="Typ"></param>
        /// <returns></returns>
        public static bool jeZarizeniTypHW_E3(OBJEKTDATA datovaTrida)
        {
            // E3 hardware devices are the four listed device types, and every other type gives
            // false.
            if (!datovaTrida.Typ.In(TYP.ZARIZENI_ECORPO, TYP.ZARIZENI_ICON, TYP.ZARIZENI_ELC, TYP.ZARIZENI_IRIS))
            {
                return false;
            }
            return true;
        }

        public static bool jeZarizeniTypHW_E2(OBJEKTDATA datovaTrida)
        {
            // The E2 hardware set is this fixed list. A new E2 type has to be added here to be
            // recognised.
            if (!datovaTrida.Typ.In(TYP.ZARIZENI_RICH, TYP.LOGIC, TYP.B308B, TYP.ECORVOL, TYP.ECORTC, TYP.ECORVOLC, TYP.ECORTCC, TYP.ECORVOLTC, TYP.ECORVOLTCC, TYP.ECORTCT,TYP.ZARIZENI_GE))
            {
                return false;
            }
            return true;
        }

        public static bool jeKosnt_E3(SYSTEMDATAKONST datovaTrida)
        {
            // Only these four code constants are treated as E3 constants.
            if (!datovaTrida.Typ.In(TYP.POCKOD_KOST, TYP.SERVCODE_KONST, TYP.UZIV1CODE_KONST, TYP.UZIV2CODE_KONST))
            {
                return false;
            }
            return true;
        }


        #endregion
    }
}
