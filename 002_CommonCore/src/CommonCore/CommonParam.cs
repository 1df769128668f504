/*
 * Supplies the lookup arrays, combo-box dictionaries, grid tables and archive-flag helpers that
 * the parameter editors use to show and edit a device configuration held in a TreeStructure. Most
 * Dict_ methods build a new Dictionary<object, string> from a stored value (boxed int, enum member
 * or the text itself) to display text. A stored value is found only if it has the same boxed type
 * as the key. For archives, umiArchivovat decides whether an item may appear, naplnDS builds
 * DS_ITEM rows with checkboxes read from the matching bits, and nastavBit writes a toggled
 * checkbox back into that bit on the item's Tag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Collections.ObjectModel;
using System.IO;
using static AHoHASP.HASP;
using CommonCore.Properties;
using KeyManager;
using Telves.Comms.Core;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Drivers.ElgasII.ReadData;
using static Telves.Comms.Core.Enums;

namespace CommonCore
{
    public static partial class CommonParam
    {
        /// <summary>
        /// Communication channel selector. RS232_Port1Rychlost and RS232_Port2Rychlost are aliases
        /// with the values of COM1 and COM2, so they compare equal to them and Dict_Rychlosti
        /// treats them exactly like those ports. RS232_CelysystemRychlost has its own value 4 and
        /// takes the non-IR path there.
        /// </summary>
        public enum KOMUNIKACE
        {
            /// <summary>
            /// IR is 0 and is the default channel of Dict_Rychlosti, which gives it the shortest
            /// speed list on devices without Umi_ELCOR3.
            /// </summary>
            IR = 0,
            COM0_MODEM = 1,
            COM1 = 2,
            COM2 = 3,
            // RS232 celeho systemu a jeho porty 1 a 2 (porty jako COM1 a COM2)
            RS232_CelysystemRychlost = 4,
            RS232_Port1Rychlost = COM1,
            RS232_Port2Rychlost = COM2,
        }

        /// <summary>
        /// Archive and data-structure selector. The real values are ZADNY to METROLOGICKE_ON_OFF (0
        /// to 11) and the members given their own numbers. Every other member is an alias of one of
        /// the first twelve, so the switches in umiArchivovat, nastavBit and naplnDS see DS_ULOZ,
        /// CfInstall, MERENI and dSALL all as DATOVY. Enum.ToString on an aliased value may return
        /// any of its names, so names must not be compared as text.
        /// </summary>
        public enum TYP_DS
        {
            ZADNY = 0,
            DATOVY = 1,
            DENNI = 2,
            MESICNI = 3,
            FAKTURACNI = 4,
            BINARNI = 5,
            EXTREMU = 6,
            OKAMZITE_HODNOTY = 7,
            ALARMY = 8,
            VOLAT_DISPECINK = 9,
            VYSTUPNI_SIGNALY = 10,
            METROLOGICKE_ON_OFF = 11,
            // dalsi nazvy, pod kterymi volajici znaji tytez archivy
            None = ZADNY,
            DS_NONE = ZADNY,
            DS_ARCHIV_DATOVY = DATOVY,
            DS_ARCHIV_DENNI = DENNI,
            DEN = DENNI,
            DS_ARCHIV_MESICNI = MESICNI,
            MES = MESICNI,
            /// <summary>
            /// MINUTA refers forward to DS_ELCOR3 and therefore equals 20, not a value of its own.
            /// </summary>
            MINUTA = DS_ELCOR3,
            DS_ARCHIV_FAKTURACNI = FAKTURACNI,
            DS_ARCHIV_BINARNI = BINARNI,
            DS_ARCHIV_EXTREM = EXTREMU,
            DS_CATEG_OKAMZITE = OKAMZITE_HODNOTY,
            // zdroje dat a prepinace, ktere volajici nastavuji pres tentyz typ
            ARCH = BINARNI, // nove casove okno v ParamEditoru (CreateWindowData): binarni archiv, jako DS_ZMEN v kalkulatoru
            CfInstall = DATOVY, // zaskrtavatko datoveho archivu v kalkulatoru (OptionCheck944), ctene pres Bit_ArchivDatovy
            /// <summary>
            /// Members with their own numbers from 14 upward have no case in any switch of this
            /// class. For them umiArchivovat returns false, nastavBit changes nothing and naplnDS
            /// returns an empty collection.
            /// </summary>
            DIAGNOSTIKA = 14,
            DS2 = 15,
            DS_ARCHIV_EVENT_LOG = 16,
            DS_ARCHIV_MINUTOVY = 17,
            DS_CATEG_DLMS = 18,
            DS_CATEG_MODBUS = 19,
            DS_ELCOR3 = 20,
            DS_KALIBRACE = DENNI, // druhy prepinac datove struktury v GridApplication (ParameterWindow.SelectionToggles.cs:181-185)
            DS_MODEL_NASTAVENI = EXTREMU, // sesty prepinac datove struktury v GridApplication (ParameterWindow.SelectionToggles.cs:205-209)
            DS_PAR_CMD = METROLOGICKE_ON_OFF, // jedenacty prepinac datove struktury v GridApplication (ParameterWindow.SelectionToggles.cs:256-267), zamceny za klici
            DS_PAR_ZAPIS = VOLAT_DISPECINK, // devaty prepinac datove struktury v GridApplication (ParameterWindow.SelectionToggles.cs:242-247)
            DS_PAR_ZOBR = VYSTUPNI_SIGNALY, // desaty prepinac datove struktury v GridApplication (ParameterWindow.SelectionToggles.cs:249-253)
            DS_PROMENNE = ALARMY, // osmy prepinac datove struktury v GridApplication (ParameterWindow.SelectionToggles.cs:235-240)
            DS_SERVISNI_NASTAVENI = MESICNI, // treti prepinac datove struktury v GridApplication (ParameterWindow.SelectionToggles.cs:187-191)
            DS_SIS_NASTAVENI = BINARNI, // paty prepinac datove struktury v GridApplication (ParameterWindow.SelectionToggles.cs:199-203)
            DS_STROJ_NASTAVENI = DATOVY, // prvni prepinac datove struktury v GridApplication (ParameterWindow.SelectionToggles.cs:171-179), ukazuje delku datoveho archivu
            DS_STROJ_UPRAVA_PORADI = OKAMZITE_HODNOTY, // sedmy prepinac datove struktury v GridApplication (ParameterWindow.SelectionToggles.cs:211-233), ukazuje poradi zobrazeni
            DS_ULOZ = DATOVY, // merene veliciny modemu (sila signalu, napeti a kapacita baterie) pri pridani modemu v kalkulatoru a ResourcesApp: datovy archiv
            DS_VYROBNI_NASTAVENI = FAKTURACNI, // ctvrty prepinac datove struktury v GridApplication (ParameterWindow.SelectionToggles.cs:193-197)
            DS_ZMEN = BINARNI, // stav napajeni a servisni a volaci okno pri pridani modemu v kalkulatoru a ResourcesApp: binarni archiv
            EXTREM_BIN = 34,
            EXTREM_DEN = 35,
            EXTREM_MES = 36,
            EXTREM_MIN = 37,
            IMAccessSecurity = BINARNI, // zaskrtavatko binarniho archivu v kalkulatoru (OptionCheck950), ctene pres Bit_ArchivBinarni
            IMAssocCont = EXTREMU, // zaskrtavatko archivu extremu v kalkulatoru (OptionCheck952), ctene pres Bit_ArchivExtrem
            IMContract = DENNI, // zaskrtavatko denniho archivu v kalkulatoru (OptionCheck946), ctene pres Bit_ArchivDenni
            IMData_logs = METROLOGICKE_ON_OFF, // zaskrtavatko metrologicke veliciny v kalkulatoru (OptionCheck958), ctene pres jeVelicinaMetrologicka
            IMDisconnect = OKAMZITE_HODNOTY, // zaskrtavatko zobrazeni v kalkulatoru (OptionCheck956), ctene pres Bit_Zobrazovat
            IMIEC_optical = ALARMY, // zaskrtavatko alarmu v kalkulatoru (OptionCheck962), ctene pres dejBoolAlarm
            IMMonitoring = MESICNI, // zaskrtavatko mesicniho archivu v kalkulatoru (OptionCheck948), ctene pres Bit_ArchivMesicni
            IMPush = VOLAT_DISPECINK, // zaskrtavatko volani dispecinku v kalkulatoru (OptionCheck960), ctene pres dejBoolVolat
            IM_Communication = FAKTURACNI, // zaskrtavatko fakturacniho archivu v kalkulatoru (OptionCheck954), ctene pres Bit_ArchivFakturacni
            IM_GSM_GPRS = VYSTUPNI_SIGNALY, // zaskrtavatko vystupu v kalkulatoru (OptionCheck964), ctene pres dejBoolVystup
            MERENI = DATOVY, // merene veliciny modemu pri pridani modemu v GridApplication (ParameterWindow.ModemItems.cs): datovy archiv
            MIN = 49,
            PAM = 50,
            P_GsmSilaSignalu = DATOVY, // merene veliciny modemu pri pridani modemu v ParamEditoru (ParameterWindow.StructureCompletion.cs): datovy archiv, jako DS_ULOZ
            P_NapetiBaterieModemu = 52,
            P_PoruchaPresnostKomp = BINARNI, // stav napajeni a okna modemu pri pridani modemu v ParamEditoru: binarni archiv, jako DS_ZMEN
            SPEC_LOG = 54,
            STAV = 55,
            STAVY = BINARNI, // stav napajeni a okna modemu pri pridani modemu v GridApplication (ParameterWindow.ModemItems.cs): binarni archiv
            TYP_DS_Setup = BINARNI, // nove casove okno v GridApplication (CreateWindowData): binarni archiv, jako DS_ZMEN v kalkulatoru a ARCH v ParamEditoru
            UD = 58,
            dS1 = DENNI, // druhy prepinac datove struktury v kalkulatoru a ResourcesApp (ParameterEditorWindow.DataSourceLists.cs:41-44)
            dS2 = MESICNI, // treti prepinac datove struktury v kalkulatoru a ResourcesApp (ParameterEditorWindow.DataSourceLists.cs:46-49)
            dS3 = FAKTURACNI, // ctvrty prepinac datove struktury v kalkulatoru a ResourcesApp (ParameterEditorWindow.DataSourceLists.cs:51-54)
            dS4 = BINARNI, // paty prepinac datove struktury v kalkulatoru a ResourcesApp (ParameterEditorWindow.DataSourceLists.cs:56-59)
            dS5 = EXTREMU, // sesty prepinac datove struktury v kalkulatoru a ResourcesApp (ParameterEditorWindow.DataSourceLists.cs:61-64)
            dS6 = OKAMZITE_HODNOTY, // sedmy prepinac datove struktury v kalkulatoru a ResourcesApp (ParameterEditorWindow.DataSourceLists.cs:66-83), ukazuje poradi zobrazeni
            dS7 = ALARMY, // osmy prepinac datove struktury v kalkulatoru a ResourcesApp (ParameterEditorWindow.DataSourceLists.cs:85-88)
            dS8 = VOLAT_DISPECINK, // devaty prepinac datove struktury v kalkulatoru a ResourcesApp (ParameterEditorWindow.DataSourceLists.cs:90-93)
            dS9 = VYSTUPNI_SIGNALY, // desaty prepinac datove struktury v kalkulatoru a ResourcesApp (ParameterEditorWindow.DataSourceLists.cs:95-98)
            dS10 = METROLOGICKE_ON_OFF, // jedenacty prepinac datove struktury v kalkulatoru a ResourcesApp (ParameterEditorWindow.DataSourceLists.cs:100-106), zamceny za klici
            dSALL = DATOVY, // prvni prepinac datove struktury v kalkulatoru a ResourcesApp (ParameterEditorWindow.DataSourceLists.cs:33-39), ukazuje delku datoveho archivu
        }

        /// <summary>
        /// Its values 0 and 1 coincide with the indexes of the error text and the warning text in
        /// the list returned by dejStringKontrolaJadro.
        /// </summary>
        public enum LIST_KONTROLA
        {
            ERR = 0,
            WAR = 1,
        }

        // nazvy sloupcu tabulky poradi zobrazeni
        public const string sColValue = "Typ + Cislo * 256";
        /// <summary>
        /// Column names of the display-order table. The sColValue label describes a value combined
        /// as type plus number times 256; for example type 5 with number 2 gives 5 + 2 * 256 = 517.
        /// </summary>
        public const string sColOrder = "Poradi";
        public const string sColDescription = "Oznaceni";

        // class pro jeden item v DataSourcelistbox
        public class DS_ITEM
        {
            /// <summary>
            /// Row of the data-source list box. BoolCheckBox is the checkbox state, and Name and
            /// Mark are the visible texts. IconPath is a .png file name, Tag is the configuration
            /// object whose bit the checkbox mirrors, and VisAddr is the IDVDatabazi number or
            /// null.
            /// </summary>
            private bool _boolCheckBox;
            private string _name;
            private string _mark;
            private string _iconPath;
            /// <summary>
            /// Link back into the configuration tree. naplnDS stores the quantity, device or system
            /// object here, so a toggled checkbox can be passed to nastavBit together with this
            /// same object.
            /// </summary>
            private OBJEKTDATA _tag;
            /// <summary>
            /// Null for items without a value channel. Device and system rows built by naplnDS
            /// never set it, so it stays null for them.
            /// </summary>
            private int? _visAddr;

            public bool BoolCheckBox
            {
                get { return this._boolCheckBox; }
                set { this._boolCheckBox = value; }
            }

            public string Name
            {
                get { return this._name; }
                set { this._name = value; }
            }

            public string Mark
            {
                get { return this._mark; }
                set { this._mark = value; }
            }

            public string IconPath
            {
                get { return this._iconPath; }
                set { this._iconPath = value; }
            }

            /// <summary>
            /// The getter returns the stored reference, so changes made through it act on the tree
            /// object itself.
            /// </summary>
            public OBJEKTDATA Tag
            {
                get { return this._tag; }
                set { this._tag = value; }
            }

            public int? VisAddr
            {
                get { return this._visAddr; }
                set { this._visAddr = value; }
            }
        }


        // struktura pro info o verzich fw v programu Servis
        public struct InfoFW
        {
            // nazvy textboxu
            public string text_A;
            /// <summary>
            /// text_ fields are label captions built by dejInfoFW from resources. There is a single
            /// CRC caption for all three CRC values.
            /// </summary>
            public string text_L;
            public string text_M;
            public string text_CRC;
            // verze
            public string fw_A;
            /// <summary>
            /// fw_ fields hold a version token with its last character removed, and crc_ fields
            /// hold the last token of the same version string, both cut out by dejInfoFW. The
            /// fw_*_key fields stay null unless a factory key was present when dejInfoFW ran.
            /// </summary>
            public string fw_L;
            public string fw_M;
            // crc
            public string crc_A;
            public string crc_L;
            public string crc_M;
            // verze pro klice
            public string fw_A_key;
            public string fw_L_key;
            public string fw_M_key;
        }

        // seznam klicu podle typu HASP klice
        public static Dictionary<object, string> Dict_Klice()
            {
                // pokud je tovarni klic, zobrazi se seznam klicu pro tovarnu
                if (HaspInfo.jeTovarniKlic)
                {
                    // Returns the static dictionary itself, not a copy, so a caller that adds or
                    // removes entries changes the list for every later call. The factory list
                    // differs only by the extra FixedKey entry placed first. The HaspInfo flag is
                    // read on each call, so the choice follows the key present at that moment.
                    return ck_KeyManager_t;
                }
                return ck_KeyManager;
            }

        // klice
        private static Dictionary<object, string> ck_KeyManager = new Dictionary<object, string>()
                {
                    {EnumKey.Tovarni, Resources.s1_Tovavarni},
                    {EnumKey.Docasny, Resources.s1_Docasny},
                    {EnumKey.Admin, Resources.s1_Admin},
                    {EnumKey.Servis, Resources.s1_Servis},
                    {EnumKey.Uzivatel1, Resources.s1_Uziv1},
                    {EnumKey.Uzivatel2, Resources.s1_Uziv2},
                    {EnumKey.Uzivatel3, Resources.s1_Uziv3},
                };

        // klice pro tovarni
        private static Dictionary<object, string> ck_KeyManager_t = new Dictionary<object, string>()
                {
                    {EnumKey.FixedKey, "Docasny - platnost 30 dni"},
                    {EnumKey.Tovarni, Resources.s1_Tovavarni},
                    {EnumKey.Docasny, Resources.s1_Docasny},
                    {EnumKey.Admin, Resources.s1_Admin},
                    {EnumKey.Servis, Resources.s1_Servis},
                    {EnumKey.Uzivatel1, Resources.s1_Uziv1},
                    {EnumKey.Uzivatel2, Resources.s1_Uziv2},
                    {EnumKey.Uzivatel3, Resources.s1_Uziv3},
                };

        // typy oken pro hodiny
        public static TYPOKNA[] TxtPoleTypOknaHodiny_hodnoty =
        {
            TYPOKNA.O_U,
            TYPOKNA.H_U,
            TYPOKNA.U_U,
            TYPOKNA.C_U,
            TYPOKNA.O_C,
            TYPOKNA.H_C,
            TYPOKNA.U_C,
            TYPOKNA.C_C,
            TYPOKNA.O_H,
            TYPOKNA.H_H,
            TYPOKNA.U_H,
            TYPOKNA.C_H
        };

        // string aktualni rychlosti na PC
        public static readonly List<string> SeznamRychlostiProgram = new List<string>()
            {ResourceLookup.ao(1737069694), "4800", "9600", "19200", "38400", "57600", "76800", "115200"};

        // protokoly programu
        public static readonly List<string> SeznamProtokoluProgram = new List<string>()
        {
            ResourceLookup.ao(1737069592), ResourceLookup.ao(1737069588), "Modbus RTU", "Modbus TCP", "IEC-1107 V2",
            "SMOG CORP", "SMOG P3", "ELSTER AM/AK", "unilog SmartSCADA"
        };

        // nazev Pelmelio protokolu podle OEM verze
        public static string dejNazevPelmelioProtokol(OEM_Version oem)
        {
            // Any OEM_Version other than DE_Int and IE_Int, DIE_Int included, falls to the default
            // branch and gets the same resource text as Standard.
            switch (oem)
            {
                case OEM_Version.Standard:
                    return ResourceLookup.ao(1737069592);
                case OEM_Version.DE_Int:
                    return ResourceLookup.ao(1737070164);
                case OEM_Version.IE_Int:
                    return ResourceLookup.ao(1737070113);
                default:
                    return ResourceLookup.ao(1737069592);
            }
        }

        public static List<string> SeznamProtokoluProgram_RenamePelmelio(OEM_Version OEM_verze)
        {
            // Copies the static list so that renaming index 0 does not alter
            // SeznamProtokoluProgram for other callers.
            List<string> seznamProtokoluProgram = new List<string>(SeznamProtokoluProgram);
            // Only the first of the nine names is replaced. The other eight keep their fixed
            // texts, so positions in the result still match positions in SeznamProtokoluProgram.
            seznamProtokoluProgram[0] = dejNazevPelmelioProtokol(OEM_verze);
            return seznamProtokoluProgram;
        }

        public static Dictionary<object, string> Dict_ProtokolProgram(OEM_Version OEM_verze)
        {
            // Keys and values are both the display text, which is the same text that
            // selectProtocolFromString compares. If the OEM name equalled another entry,
            // Dictionary.Add would throw ArgumentException.
            List<string> seznamProtokoluProgram = SeznamProtokoluProgram_RenamePelmelio(OEM_verze);
            Dictionary<object, string> dict_RychlostProtokolu = new Dictionary<object, string>();

            for (int index = 0; index < seznamProtokoluProgram.Count; index++)
            {
                dict_RychlostProtokolu.Add(seznamProtokoluProgram[index], seznamProtokoluProgram[index]);
            }

            return dict_RychlostProtokolu;
        }


        // rychlosti programu pro dict
        public static Dictionary<object, string> Dict_RychlostProgram()
            {
                // Keys are the speed strings themselves, not numbers, so a stored speed must be in
                // the same text form to be found. Index 0 is a resource text rather than a number.
                Dictionary<object, string> dict_RychlostProgram = new Dictionary<object, string>();

                for (int index = 0; index < SeznamRychlostiProgram.Count; index++)
                {
                    dict_RychlostProgram.Add(SeznamRychlostiProgram[index], SeznamRychlostiProgram[index]);
                }

                return dict_RychlostProgram;
            }

        // pocet cislic zakladniho objemu
        public static int[] TxtPolebaseVolume_NumberOfDigit_hodnoty =
            {
                0,
                6,
                7,
                8,
                9,
                10,
                11,
            };

        // zobrazeni pro TxtPolebaseVolume_NumberOfDigit
        public static string[] TxtPolebaseVolume_NumberOfDigit_zobrazeni()
            {
                // Paired by position with TxtPolebaseVolume_NumberOfDigit_hodnoty. Value 0 shows
                // the default-maximum text and every other value n shows n + 1; for example 6
                // shows "7" and 11 shows "12". Both arrays have seven entries and must stay the
                // same length for Dict_Zobrazeni_Hodnoty.
                return new[]
                {
                    Resources.sMaxVychozi,
                    "7",
                    "8",
                    "9",
                    "10",
                    "11",
                    "12",
                };
            }

        // pocet cislic pred
        public static int[] TxtPoleCislaPred_hodnoty =
            {
                0,
                5,
                6,
                7,
                8,
                9,
                10,
                11
            };

        // zobrazeni pro TxtPoleCislaPred
        public static string[] TxtPoleCislaPred_zobrazeni()
            {
                // Paired by position with TxtPoleCislaPred_hodnoty. Value 0 shows the
                // default-maximum text and every other value n shows n + 1; for example 5 shows
                // "6" and 11 shows "12". Both arrays have eight entries.
                return new[]
                {
                    Resources.sMaxVychozi,
                    "6",
                    "7",
                    "8",
                    "9",
                    "10",
                    "11",
                    "12"
                };
            }

        // vystupni objemy hodnoty
        public static int[] TxtPoleObjemyVystup_hodnoty = { 0, 1, 3, 4 };

        // vystupni objemy zobrazeni
        public static string[] TxtPoleObjemyVystup_zobrazeni(TreeStructure treeStructure)
        {
            // pokud je ir - korektor, tak se musi vlozit vf_u s diakritikou
            if (treeStructure.SystemData.Typ == TYP.Korektor_IR)
            {
                // For an IR corrector the second label gets " ú" appended. The four labels pair by
                // position with TxtPoleObjemyVystup_hodnoty {0, 1, 3, 4}. Value 2 therefore has no
                // label, and value 3 shows the encoder text.
                return new[]
                {
                    Resources.sNF, Resources.sVF + " ú", Resources.sEnkoder,
                    Resources.sIndexer2 + ResourceLookup.ao(1737070104) + Resources.sIndexer + ResourceLookup.ao(1737070097)
                };
            }

            // The other system types get the same four labels without the suffix. The fourth label
            // joins two resource texts with two looked-up separators.
            return new[]
            {
                Resources.sNF, Resources.sVF, Resources.sEnkoder,
                Resources.sIndexer2 + ResourceLookup.ao(1737070104) + Resources.sIndexer + ResourceLookup.ao(1737070097)
            };
        }

        // citac filtr
        public static string[] TxtPoleCitacFiltr_zobrazeni =
        {
            ResourceLookup.ao(1737069698), "2s", "4s", "30s", ResourceLookup.ao(1737069920)
        };

        // casovac cinnost
        public static string[] TxtPoleCasovacCinnost()
        {
            // Returns a new array on each call. The position of each label is the value that
            // Dict_Zobrazeni would assign to it.
            return new[] { Resources.sStop, Resources.sOpetovneSpusteni };
        }

        // kompres zobrazeni
        public static string[] TxtPoleKompres_zobrazeni()
        {
            return new[] { Resources.sKonstantniHodnota, Resources.sPocitana };
        }

        // aktivni uroven zobrazeni
        public static string[] TxtPoleAktivniUroven_zobrazeni()
        {
            return new[] { Resources.sZnamenkoMensi, Resources.sZnamenkoVetsi };
        }

        // mod casu
        public static string[] TxtPoleModCas()
        {
            return new[] { Resources.sNeni, ResourceLookup.ao(1737070535), ResourceLookup.ao(1737070557) };
        }

        // parita
        public static string[] TxtPoleParita()
        {
            return new[] { Resources.sNeni, Resources.sSuda, Resources.sLicha };
        }

        // citac
        public static string[] TxtPoleCasovacMod()
        {
            // Only the second label passes through ResourceString.GetString, so the looked-up
            // string is treated as a resource key rather than as final text.
            return new[] { Resources.sCitac, ResourceString.GetString(ResourceLookup.ao(1737070504)) };
        }

        // citac
        public static string[] TxtPoleCasovacSmer()
        {
            return new[] { Resources.sDolu, Resources.sNahoru };
        }

        // citac
        public static string[] TxtPoleCasovac_Citani_i_Nulovani()
        {
            // Four labels whose positions 0 to 3 stand for the counting and reset settings.
            return new[] { Resources.sPasivni, Resources.sAktivni, Resources.sHrana_PA, Resources.sHrana_AP };
        }

        // typ normy
        public static string[] TxtPoleTypyNorem_zobrazeni()
        {
            // Eleven labels. Inserting one in the middle would shift the position, and so the
            // stored value, of every later entry.
            return new[]
            {
                Resources.sKonstantniHodnota,
                ResourceLookup.ao(1737070515),
                ResourceLookup.ao(1737070466),
                ResourceLookup.ao(1737070493),
                "PULZAN - S",
                "PULZAN - S/C",
                "PULZAN - M",
                "PULZAN - C/M",
                "Log - Set alarmu",
                "Log - Čas zápisu",
                "Log - Date a čas zápisu",
            };
        }

        // typ mapy volani modemu
        public static string[] TxtPoleTypMapyVolaniModem()
        {
            // Ten labels whose positions 0 to 9 become VOLANINA values in
            // Dict_TxtPoleTypMapyVolaniModem, so their order must follow that enum. The last five
            // share one prefix and differ only by the profile text.
            return new[]
            {
                Resources.sNeni,
                Resources.sMapaVolani + ResourceLookup.ao(1737068770),
                Resources.sMapaVolani + ResourceLookup.ao(1737068795),
                Resources.sModem + ResourceLookup.ao(1737068770),
                Resources.sModem + ResourceLookup.ao(1737068795),
                ResourceLookup.ao(1737068784) + Resources.sProfil1,
                ResourceLookup.ao(1737068784) + Resources.sProfil2,
                ResourceLookup.ao(1737068784) + Resources.sProfil3,
                ResourceLookup.ao(1737068784) + Resources.sProfil4,
                ResourceLookup.ao(1737068784) + Resources.sProfil5
            };
        }

        //prevede vstupni pole zobrazeni
        public static Dictionary<object, string> Dict_TxtPoleTypMapyVolaniModem(string[] poleZobrazeni)
        {
            // Each key is a VOLANINA member made from the array position, so a lookup with a plain
            // int will not match the boxed enum key.
            Dictionary<object, string> dict_Vyzobrazeni = new Dictionary<object, string>();
            for (int i = 0; i < poleZobrazeni.Length; i++)
            {
                string s = (poleZobrazeni[i]);
                dict_Vyzobrazeni.Add(((VOLANINA)i), s);
            }


            return dict_Vyzobrazeni;
        }

        #region konverze Zobrazeni a hodnot
        //prevede vstupni pole
        public static Dictionary<object, string> Dict_Zobrazeni(string[] poleZobrazeni, bool core = false)
        {
            // Keys are the positions 0 to n-1 as boxed int.
            Dictionary<object, string> dict_Vyzobrazeni = new Dictionary<object, string>();
            for (int i = 0; i < poleZobrazeni.Length; i++)
            {
                // With core set, each entry is taken as a resource key and replaced by its text
                // through ResourceString.GetString. Otherwise the entry is used exactly as given.
                string s = core ? ResourceString.GetString(poleZobrazeni[i]) : poleZobrazeni[i];
                dict_Vyzobrazeni.Add(i, s);
            }


            return dict_Vyzobrazeni;
        }

        //prevede vstupni pole
        public static Dictionary<object, string> Dict_Zobrazeni_Hodnoty(int[] hodnoty, string[] zobrazeni)
        {
            // Pairs hodnoty[i] with zobrazeni[i]. zobrazeni must be at least as long as hodnoty or
            // the loop throws IndexOutOfRangeException, and a repeated value in hodnoty makes Add
            // throw ArgumentException.
            Dictionary<object, string> dict_Vyzobrazeni = new Dictionary<object, string>();
            for (int i = 0; i < hodnoty.Length; i++)
            {
                dict_Vyzobrazeni.Add(hodnoty[i], zobrazeni[i]);
            }

            return dict_Vyzobrazeni;
        }
        //prevede vstupni pole
        public static Dictionary<object, string> Dict_ZobrazeniEnum(TYPOKNA[] typ, string[] poleZobrazeni,
            bool core = false)
        {
            // Keys are the TYPOKNA members themselves, in the order of the typ array.
            Dictionary<object, string> dict_Vyzobrazeni = new Dictionary<object, string>();
            for (int i = 0; i < typ.Length; i++)
            {
                // The text is read at the enum's numeric value, not at the loop position, so
                // poleZobrazeni must be indexed by TYPOKNA number. With
                // TxtPoleTypOknaHodiny_hodnoty, the last key C_H reads
                // poleZobrazeni[(byte)TYPOKNA.C_H], so the array must reach the largest value
                // used.
                string s = core
                    ? ResourceString.GetString(poleZobrazeni[(byte)typ[i]])
                    : poleZobrazeni[(byte)typ[i]];
                dict_Vyzobrazeni.Add(typ[i], s);
            }

            return dict_Vyzobrazeni;
        }

        #endregion
        // rychlost
        public static Dictionary<object, string> Dict_Rychlosti(TreeStructure treeStructure, KOMUNIKACE komunikace = KOMUNIKACE.IR)
        {
            // Keys are indexes into Constants.Rychlosti and values are their text. Index 0 is
            // always left out.
            Dictionary<object, string> rychlosti = new Dictionary<object, string>();
            for (int i = 0; i < Constants.Rychlosti.Length; i++)
            {
                if (i > 0)
                {
                    string s = Constants.Rychlosti[i].ToString();

                    // ELCOR3 na COM1 a COM2 -> vsechny rychlosti
                    if (treeStructure.SystemData.Umi_ELCOR3 &&
                        (komunikace == KOMUNIKACE.COM1 || komunikace == KOMUNIKACE.COM2))
                    {
                        // Umi_ELCOR3 on COM1 or COM2, or on the RS232 port aliases of those ports,
                        // takes every index from 1 upward. This is the only case that offers
                        // indexes 1 and 2.
                        rychlosti.Add(i, s);
                        continue;
                    }

                    // In every other case the list starts at index 3.
                    if (i > 2)
                    {
                        // With Umi_ELCOR3 on IR or on any other channel, every index from 3 to the
                        // end is offered.
                        if (treeStructure.SystemData.Umi_ELCOR3)
                        {
                            rychlosti.Add(i, s);
                        }
                        else
                        {
                            // IR
                            if (komunikace == KOMUNIKACE.IR)
                            {
                                // pro IR jen nizsi rychlosti
                                if (i < 7)
                                {
                                    // Without Umi_ELCOR3 over IR, only indexes 3 to 6 are offered,
                                    // four entries at most.
                                    rychlosti.Add(i, s);
                                }
                            }
                            else
                            {
                                // Without Umi_ELCOR3 on a non-IR channel, indexes 3 to the end are
                                // offered. For example, eight speeds with komunikace COM2 give
                                // keys 3, 4, 5, 6 and 7.
                                rychlosti.Add(i, s);
                            }
                        }
                    }
                }
            }

            return rychlosti;
        }

        // typ modemu
        public static byte[] TxtPoleTypyModemu_poradi =
        {
            (byte)TYPMODEMU.NEMA,
            (byte)TYPMODEMU.CRX_ADSL,
            (byte)TYPMODEMU.GENERICKY,
            (byte)TYPMODEMU.MG500,
            (byte)TYPMODEMU.U_Blox,
            (byte)TYPMODEMU.HERMES_Delta,
            (byte)TYPMODEMU.NBIoT,
        };

        // typy modemu podle poradi
        public static Dictionary<object, string> Dict_TypModemu(TreeStructure treeStructure)
        {
            // Walks TxtPoleTypyModemu_poradi, so the entries appear in the order of that array,
            // not in enum order.
            Dictionary<object, string> dict_TypModemu = new Dictionary<object, string>();
            for (int i = 0; i < TxtPoleTypyModemu_poradi.Length; i++)
            {
                bool pridat = true;
                // The name is looked up at the TYPMODEMU byte value, so Constants.TxtPoleTypModemu
                // must be indexed by that value.
                string nazev = ResourceString.GetString(Constants.TxtPoleTypModemu[TxtPoleTypyModemu_poradi[i]]);
                TYPMODEMU typModemu = (TYPMODEMU)TxtPoleTypyModemu_poradi[i];

                // These checks test the position in the order array, not the type. Position 1
                // (CRX_ADSL) is always dropped, and position 6 (NBIoT) is dropped unless
                // ConstParam.UmiNBIoT is set. Reordering the array changes which types are
                // dropped.
                if (i == 1)
                {
                    pridat = false;
                }

                // NB-IoT jen pokud ho pristroj umi
                if (i == 6 && !treeStructure.ConstParam.UmiNBIoT)
                {
                    pridat = false;
                }

                if (pridat)
                {
                    // Keys are boxed TYPMODEMU members.
                    dict_TypModemu.Add(typModemu, nazev);
                }
            }

            return dict_TypModemu;
        }

        //polozka Modem
        public static Dictionary<object, string> Dict_Modemy(TreeStructure treeStructure, int typPoslednihoPortu)
        {
            Dictionary<object, string> dict_Modemy = new Dictionary<object, string>();
            // Key 0 is the "none" entry. Quantity keys are shifted to Cislo + 1 so that a quantity
            // with Cislo 0 does not collide with it.
            dict_Modemy.Add(0, Resources.sNeni);
            // z databaze velicin
            foreach (OBJEKTCISLODATA cislodata in treeStructure.ListOfVeliciny(x => x.Mod_TxtPole)
                .OrderBy(x => x.Attrib.TxtPoleTyp.PoradiVZobrazeni))
            {
                // Quantities flagged Mod_TxtPole are added sorted by PoradiVZobrazeni. Two
                // quantities with the same Cislo would make Add throw.
                dict_Modemy.Add(cislodata.Cislo + 1, cislodata.Oznaceni);
            }

            // Hardwarove typy pridat
            if (treeStructure.SystemData.Typ == TYP.Elcor3 && (typPoslednihoPortu == 0 || typPoslednihoPortu == 1))
            {
                // For an Elcor3 whose last port type is 0 or 1, key 3 is added with a text that
                // depends on that type. Add throws if a quantity with Cislo 2 has already taken
                // key 3.
                if (typPoslednihoPortu == 0)
                {
                    dict_Modemy.Add(3, ResourceLookup.ao(1737070199));
                }
                else
                {
                    dict_Modemy.Add(3, ResourceLookup.ao(1737070148));
                }
            }

            return dict_Modemy;
        }

        // protokoly string z vstupni hodnoty
        public static Dictionary<object, string> Dict_Protocol(TreeStructure treeStructure, string nazevPelmelioProtocol)
        {
            // Builds one entry per protocol listed in ConstParam.SupportedProtocols, in that
            // list's order.
            Dictionary<object, string> dict_Modemy = new Dictionary<object, string>();
            List<PROTOCOLS> seznamProtokolu = treeStructure.ConstParam.SupportedProtocols;
            for (int i = 0; i < seznamProtokolu.Count; i++)
            {
                string nazevProtokolu;
                // Only the first protocol takes the caller's name, and only when it is not
                // UNILOG_Smart_SCADA. Every other entry takes its text from
                // Constants.TxtPoleProtokolu through ResourceString.GetString.
                if (i == 0 && seznamProtokolu[0] != PROTOCOLS.UNILOG_Smart_SCADA)
                {
                    nazevProtokolu = nazevPelmelioProtocol;
                }
                else
                {
                    nazevProtokolu = ResourceString.GetString(Constants.TxtPoleProtokolu[seznamProtokolu[i]]);
                }

                // Keys are boxed int values, not PROTOCOLS, so a lookup with the enum member
                // itself will not find them.
                dict_Modemy.Add(Convert.ToInt32(seznamProtokolu[i]), nazevProtokolu);
            }

            return dict_Modemy;
        }

        #region konverze listu
        // vazby dej do dict
        public static Dictionary<object, string> Dict_Vazby(ListStructure list)
        {
            // Each list item becomes one entry, in list order.
            Dictionary<object, string> dict_Vazby = new Dictionary<object, string>();
            for (int i = 0; i < list.Items.Count; i++)
            {
                // pokud je to velicina, vloz ji do seznamu, jinak se vlozi jen text
                if (list.Items[i].Tag != null)
                {
                    // Items with a Tag are keyed by that object and shown as name and marking
                    // joined by dejNazevOznaceni. The Tag must be an OBJEKTCISLODATA, or the cast
                    // throws.
                    dict_Vazby.Add(list.Items[i].Tag, dejNazevOznaceni((OBJEKTCISLODATA)list.Items[i].Tag));
                }
                else
                {
                    // A text-only row gets a new object() as key. That key is unique, so such rows
                    // never collide but can be reached only by enumeration, not by lookup.
                    dict_Vazby.Add(new object(), list.Items[i].Text);
                }
            }

            return dict_Vazby;
        }
        // typ volani
        public static Dictionary<object, string> Dict_TypVolani()
        {
            // Five call-type options keyed by TYPOKNA. Each label is resolved through
            // ResourceString.GetString on every call.
            return new Dictionary<object, string>()
            {
                { TYPOKNA.U_U, ResourceString.GetString(ResourceLookup.ao(1737068698)) },
                { TYPOKNA.C_C, ResourceString.GetString(ResourceLookup.ao(1737068900)) },
                { TYPOKNA.O_H, ResourceString.GetString(ResourceLookup.ao(1737068876)) },
                { TYPOKNA.O_D, ResourceString.GetString(ResourceLookup.ao(1737068885)) },
                { TYPOKNA.H_H, ResourceString.GetString(ResourceLookup.ao(1737068850)) }
            };
        }
        #endregion
        // zvoleni protokolu podle stringu z menu
        public static PROTOCOLS selectProtocolFromString(string nazevProtokolu)
        {
            // The tests run in order and the first match wins. The second text tested for
            // SpojovaciRozhrani and for Signalizator is the resource text found at positions 0 and
            // 1 of SeznamProtokoluProgram.
            if (nazevProtokolu == ResourceLookup.ao(1737068738) ||
                nazevProtokolu == ResourceLookup.ao(1737069592))
            {
                return PROTOCOLS.SpojovaciRozhrani;
            }


            if (nazevProtokolu == ResourceLookup.ao(1737068766) || nazevProtokolu == ResourceLookup.ao(1737069588))
            {
                return PROTOCOLS.Signalizator;
            }


            // These two protocols match only their literal names, with no resource alternative.
            if (nazevProtokolu == "Modbus RTU")
            {
                return PROTOCOLS.Modbus_RTU;
            }

            if (nazevProtokolu == "Modbus TCP")
            {
                return PROTOCOLS.Modbus_TCP;
            }


            if (nazevProtokolu == ResourceLookup.ao(1737068715) || nazevProtokolu == "IEC-1107 V2")
            {
                return PROTOCOLS.IEC_1107_V2;
            }

            if (nazevProtokolu == ResourceLookup.ao(1737068731) || nazevProtokolu == "SMOG CORP")
            {
                return PROTOCOLS.SmogCorp;
            }


            if (nazevProtokolu == ResourceLookup.ao(1737068683) || nazevProtokolu == "SMOG P3")
            {
                return PROTOCOLS.Smog_P3;
            }

            if (nazevProtokolu == "ELSTER AM/AK")
            {
                return PROTOCOLS.ELSTER_AM_AK;
            }

            if (nazevProtokolu == "unilog SmartSCADA")
            {
                return PROTOCOLS.unilog;
            }

            // Any name not matched above, null included, ends here at SpojovaciRozhrani. That is
            // the same result as the first test, so an unknown name cannot be told apart from that
            // protocol.
            return PROTOCOLS.SpojovaciRozhrani;
        }

        // rezim
        public static Dictionary<object, string> Dict_TypRezim()
        {
            // Three modes keyed by Rezim. The Normalni label adds Resources.sDefaultOld,
            // lower-cased, between two looked-up separators.
            return new Dictionary<object, string>
            {
                { Rezim.Nekonfigurovany, Resources.sNekonfigurovany },
                { Rezim.Normalni, Resources.sNormalni + ResourceLookup.ao(1737070104) + Resources.sDefaultOld.ToLower() + ResourceLookup.ao(1737070097) },
                { Rezim.Udrzba, Resources.sUdrzba }
            };
        }

        // prevede SUB_COMMAND na ARCHIVETYPE
        public static ARCHIVETYPE preved_SUB_COMMAND_Na_ARCHIVTYPE(SUB_COMMAND sub)
        {
            // Maps each SUB_COMMAND to the ARCHIVETYPE member with the same name.
            switch (sub)
            {
                case SUB_COMMAND.NAKUMULACNI_BINARNI:
                    return ARCHIVETYPE.NAKUMULACNI_BINARNI;
                case SUB_COMMAND.DISPECINK_VOLAT:
                    return ARCHIVETYPE.DISPECINK_VOLAT;
                case SUB_COMMAND.OKAMZITE_HODNOTY_BINARNI:
                    return ARCHIVETYPE.OKAMZITE_HODNOTY_BINARNI;
                case SUB_COMMAND.LOG:
                    return ARCHIVETYPE.LOG;
                case SUB_COMMAND.DENNI:
                    return ARCHIVETYPE.DENNI;
                case SUB_COMMAND.MESICNI:
                    return ARCHIVETYPE.MESICNI;
                case SUB_COMMAND.FAKTURACNI:
                    return ARCHIVETYPE.FAKTURACNI;
                case SUB_COMMAND.ZOBRAZOVANE:
                    return ARCHIVETYPE.ZOBRAZOVANE;
                case SUB_COMMAND.EXTREMY:
                    return ARCHIVETYPE.EXTREMY;
                case SUB_COMMAND.ALARM:
                    return ARCHIVETYPE.ALARM;
                case SUB_COMMAND.CIS_60_0_B:
                    return ARCHIVETYPE.CIS_60_0_B;
                case SUB_COMMAND.CIS_60_0_F:
                    return ARCHIVETYPE.CIS_60_0_F;
                case SUB_COMMAND.CIS_60_0_G:
                    return ARCHIVETYPE.CIS_60_0_G;
                case SUB_COMMAND.ALARMY_TABULKA:
                    return ARCHIVETYPE.ALARMY_TABULKA;
                default:
                    // Unlisted sub-commands return NAKUMULACNI_BINARNI, the same result as the
                    // first case, so an unknown input cannot be told apart from it.
                    return ARCHIVETYPE.NAKUMULACNI_BINARNI;
            }
        }

        // text s informaci o typu zabezpeceneho pristroje
        public static string dejInfo_6C(object data)
        {
            // Returns an empty string unless data is a 6C timestamp response whose device type is
            // set.
            string text = string.Empty;

            // pokud je to datova trida odpovedi 6C
            if (data is ElgasIIReadTimestamp6CResponse)
            {
                // info k zabezpecenemu pristroji
                INFORMACE_ZABEZPECENY_PRISTROJ informaceZabezpeceniPrist =
                    ((ElgasIIReadTimestamp6CResponse)data).InformaceZabezpeceniPristroj;
                if (informaceZabezpeceniPrist.Typ == TYP.Nenastaven)
                {
                    return text;
                }

                try
                {
                    TYP typ = TYP.Nenastaven;
                    // Reverse lookup: finds the key whose conversion array starts with the
                    // reported type. If no array matches, typ stays Nenastaven.
                    foreach (KeyValuePair<TYP, TYP[]> keyValuePair in Constants.TYPHWPrevody)
                    {
                        if (keyValuePair.Value[0] == informaceZabezpeceniPrist.Typ)
                        {
                            typ = keyValuePair.Key;
                            break;
                        }
                    }

                    // Find returns null when no quantity of that type exists for the menu, so
                    // jmeno becomes null.
                    string jmeno =
                        Constants.VelicinyAvailable[MENU.SPOJOVACI_ROZHRANI].Find(x => x.Typ == typ)
                            ?.Nazev;
                    // A null or unknown jmeno makes this indexer throw, and the catch below turns
                    // that into the empty result.
                    string jmenoByOEM = Constants.NameByOEM[jmeno][0];
                // The text is appended in one expression after all lookups succeed, so a failure
                // never returns a half-built string. The result reads " - " + OEM name + separator
                // + serial number.
                text +=
                    " - " +
                    jmenoByOEM + ResourceLookup.ao(1737068819) +
                    informaceZabezpeceniPrist.VyrobniCisloPristroje.ToString();
                }
                catch (Exception)
                {
                    return text;
                }
            }

            return text;
        }

        // typy komunikacniho kanalu
        public static Dictionary<object, string> Dict_TypeChannel()
        {
            // Seven interface types keyed by CommunicationInterfaceType. BluetoothLE reuses the
            // Bluetooth label with a resource suffix.
            return new Dictionary<object, string>()
            {
                { CommunicationInterfaceType.BluetoothLE, Resources.sBT + ResourceLookup.ao(1737069033) },
                { CommunicationInterfaceType.Bluetooth, Resources.sBT },
                { CommunicationInterfaceType.Serial, ResourceLookup.ao(1737069053) },
                { CommunicationInterfaceType.Tcp, ResourceLookup.ao(1737069003) },
                { CommunicationInterfaceType.IR, Resources.sIR_Hlavice },
                { CommunicationInterfaceType.LogFile, Resources.sLogFile },
                { CommunicationInterfaceType.Usb, ResourceLookup.ao(1737068993) }
            };
        }

        #region registrace GPRS modemu
        // tabulka s informaci o registraci GPRS modemu
        public static DataTable SetDataTableFromRegistrGprsData(REGISTRACEGPRSDATA registrGprsData)
        {
            // Builds a two-column param/value table with nine rows in a fixed order.
            DataTable dataTable = new DataTable();

            dataTable.Columns.Add(new DataColumn("param", typeof(string)));
            dataTable.Columns.Add(new DataColumn("value", typeof(string)));

            // jmeno stanice
            dataTable.Rows.Add(dataTable.NewRow());
            // Each block first adds an empty row and then fills the last row by index. The two
            // steps must stay in this order, or the values land in the previous row.
            dataTable.Rows[dataTable.Rows.Count - 1]["param"] = Resources.sIdentifikaceStanice;
            dataTable.Rows[dataTable.Rows.Count - 1]["value"] = registrGprsData.NazevStanice;
            // vyrobni cislo
            dataTable.Rows.Add(dataTable.NewRow());
            dataTable.Rows[dataTable.Rows.Count - 1]["param"] = Resources.sVyrobniCisloPristroje;
            dataTable.Rows[dataTable.Rows.Count - 1]["value"] = registrGprsData.VyrobniCisloPristroje.ToString();
            // verze fw
            dataTable.Rows.Add(dataTable.NewRow());
            dataTable.Rows[dataTable.Rows.Count - 1]["param"] = Resources.sVerzeFW + ResourceLookup.ao(1737070104) + Resources.sModem + ResourceLookup.ao(1737070097);
            dataTable.Rows[dataTable.Rows.Count - 1]["value"] = registrGprsData.VerzeFWModem;
            // local ip
            dataTable.Rows.Add(dataTable.NewRow());
            dataTable.Rows[dataTable.Rows.Count - 1]["param"] = Resources.sLokalniIP + ResourceLookup.ao(1737070104) + Resources.sPraveTed + ResourceLookup.ao(1737070097);
            dataTable.Rows[dataTable.Rows.Count - 1]["value"] = registrGprsData.LocalIP;
            // id sim
            dataTable.Rows.Add(dataTable.NewRow());
            dataTable.Rows[dataTable.Rows.Count - 1]["param"] = Resources.sIdSim;
            dataTable.Rows[dataTable.Rows.Count - 1]["value"] = registrGprsData.ID_SIM;
            // id modem
            dataTable.Rows.Add(dataTable.NewRow());
            dataTable.Rows[dataTable.Rows.Count - 1]["param"] = Resources.sIdModem;
            dataTable.Rows[dataTable.Rows.Count - 1]["value"] = registrGprsData.ID_Modem;
            // last gsm signal
            dataTable.Rows.Add(dataTable.NewRow());
            dataTable.Rows[dataTable.Rows.Count - 1]["param"] = Resources.sLastGSMpower;
            // Numbers use a format pattern made by filling a resource template with 1, or with 2
            // for battery voltage below. A unit suffix from resources follows the number.
            dataTable.Rows[dataTable.Rows.Count - 1]["value"] =
                registrGprsData.SilaSignalu.ToString(string.Format(ResourceLookup.ao(1737070313), 1)) + ResourceLookup.ao(1737070308);
            // modem bat capacity
            dataTable.Rows.Add(dataTable.NewRow());
            dataTable.Rows[dataTable.Rows.Count - 1]["param"] = Resources.sModemBaterieKapacita;
            dataTable.Rows[dataTable.Rows.Count - 1]["value"] =
                registrGprsData.BatCapacityModem.ToString(string.Format(ResourceLookup.ao(1737070313), 1)) + ResourceLookup.ao(1737070308);
            // modem bat voltage 
            dataTable.Rows.Add(dataTable.NewRow());
            dataTable.Rows[dataTable.Rows.Count - 1]["param"] = Resources.sModemBaterieNapeti;
            dataTable.Rows[dataTable.Rows.Count - 1]["value"] =
                registrGprsData.BatVoltageModem.ToString(string.Format(ResourceLookup.ao(1737070313), 2)) + ResourceLookup.ao(1737070333);
            // last error
            dataTable.Rows.Add(dataTable.NewRow());
            dataTable.Rows[dataTable.Rows.Count - 1]["param"] = Resources.sPosledniChyba;
            // With ERR_OK the value stays empty. Otherwise the error name and its time are joined
            // with a looked-up separator.
            if (registrGprsData.LastErr == MODEM_ERROR.ERR_OK)
            {
                dataTable.Rows[dataTable.Rows.Count - 1]["value"] = string.Empty;
            }
            else // jen pokud je posledni chyba, zobrazi se i jeji cas
            {
                dataTable.Rows[dataTable.Rows.Count - 1]["value"] =
                    registrGprsData.LastErr + ResourceLookup.ao(1737070282) + registrGprsData.LastErrTime;
            }

            return dataTable;
        }

        #endregion

        #region kontrola jadra - fce
        // tabulka s informaci o chybach a warningach
        public static DataTable SetDataTableFromStatusStructure(StatusStructure statusStructure, bool errors)
        {
            // Three text columns. The second column's name comes from a resource, and the same
            // lookup is used when writing, so both calls must return the same text.
            DataTable dataTable = new DataTable();

            dataTable.Columns.Add(new DataColumn("param", typeof(string)));
            dataTable.Columns.Add(new DataColumn(ResourceLookup.ao(1737070275), typeof(string)));
            dataTable.Columns.Add(new DataColumn("value SUM", typeof(string)));

            // errors chooses which list fills the table. The other list is not shown at all, so
            // two calls are needed to show both.
            if (errors) // pridej errors
            {
                for (int i = 0; i < statusStructure.Errors.Count; i++)
                {
                    dataTable.Rows.Add(dataTable.NewRow());
                    dataTable.Rows[dataTable.Rows.Count - 1]["param"] = statusStructure.Errors[i].Name;
                    dataTable.Rows[dataTable.Rows.Count - 1][ResourceLookup.ao(1737070275)] = statusStructure.Errors[i].ValueString;
                    dataTable.Rows[dataTable.Rows.Count - 1]["value SUM"] =
                        statusStructure.Errors[i].ValueStringSUM;
                }
            }
            else // warnings
            {
                for (int i = 0; i < statusStructure.Warnings.Count; i++)
                {
                    dataTable.Rows.Add(dataTable.NewRow());
                    dataTable.Rows[dataTable.Rows.Count - 1]["param"] = statusStructure.Warnings[i].Name;
                    dataTable.Rows[dataTable.Rows.Count - 1][ResourceLookup.ao(1737070275)] =
                        statusStructure.Warnings[i].ValueString;
                    dataTable.Rows[dataTable.Rows.Count - 1]["value SUM"] =
                        statusStructure.Warnings[i].ValueStringSUM;
                }
            }

            return dataTable;
        }
        // tabulka s informaci o modulech
        public static DataTable SetDataTableFromModules(TreeStructure treeStructure)
        {
            // nacteni modulu
            List<T_moduleInfo> seznamModulu = treeStructure.ZarizeniHW.KonfiguraceModulu.Moduly;

            // One row per module in the hardware configuration, with seven text columns whose
            // names are also the keys used below.
            DataTable dataTable = new DataTable();

            dataTable.Columns.Add(new DataColumn("Linka:", typeof(string)));
            dataTable.Columns.Add(new DataColumn("Adresa:", typeof(string)));
            dataTable.Columns.Add(new DataColumn("Typ modulu:", typeof(string)));
            dataTable.Columns.Add(new DataColumn("Vyrobni cislo:", typeof(string)));
            dataTable.Columns.Add(new DataColumn("Customer modification:", typeof(string)));
            dataTable.Columns.Add(new DataColumn("PCB version:", typeof(string)));
            dataTable.Columns.Add(new DataColumn("Firmware version:", typeof(string)));

            foreach (T_moduleInfo i in seznamModulu)
            {
                // The line text comes from LinkaStr, which is given KonfiguraceModulu.JePWR2 and
                // ConstParam.Typ. The same module can therefore show a different line on another
                // configuration.
                dataTable.Rows.Add(dataTable.NewRow());
                // linka
                dataTable.Rows[dataTable.Rows.Count - 1][("Linka:")] =
                    i.LinkaStr(treeStructure.ZarizeniHW.KonfiguraceModulu.JePWR2,
                        treeStructure.ConstParam.Typ);
                // adresa
                dataTable.Rows[dataTable.Rows.Count - 1]["Adresa:"] = i.AddressStr();
                // Typ modulu
                dataTable.Rows[dataTable.Rows.Count - 1]["Typ modulu:"] = i.modul.moduleName;
                // Vyrobni cislo
                dataTable.Rows[dataTable.Rows.Count - 1]["Vyrobni cislo:"] =
                    string.Format("{0}", i.modul.serialNo);
                // Customer modification:
                dataTable.Rows[dataTable.Rows.Count - 1]["Customer modification:"] = i.modul.customersMod;
                // PCB version:
                dataTable.Rows[dataTable.Rows.Count - 1]["PCB version:"] = i.modul.PCBver;
                // Firmware version
                dataTable.Rows[dataTable.Rows.Count - 1]["Firmware version:"] = string.Format("v.{0}", i.modul.moduleID);
            }

            return dataTable;
        }
        #endregion

        // nastavi bit podle vstupniho typu
        public static void nastavBit(OBJEKTDATA tag, TYP_DS tlacitko, bool stav)
        {
            // The three type tests are separate ifs, so an object of more than one of these types
            // gets each matching bit set. Any combination of type and archive that is not listed
            // leaves the object unchanged.
            if (tag is SYSTEMDATA)
            {
                // The system object has only the data and binary archive bits. naplnDS offers the
                // system row for exactly these two archives.
                switch (tlacitko)
                {
                    case TYP_DS.DATOVY:
                        ((SYSTEMDATA)tag).Bit_DatovyArchiv = stav;
                        break;
                    case TYP_DS.BINARNI:
                        ((SYSTEMDATA)tag).Bit_BinarniArchiv = stav;
                        break;
                }
            }

            if (tag is ZARIZENIDATA)
            {
                // Devices also have alarm and dispatcher-call bits, covering the same four
                // archives for which naplnDS lists device rows.
                switch (tlacitko)
                {
                    // to same, co u system dat:
                    case TYP_DS.DATOVY:
                        ((ZARIZENIDATA)tag).Bit_DatovyArchiv = stav;
                        break;
                    case TYP_DS.BINARNI:
                        ((ZARIZENIDATA)tag).Bit_BinarniArchiv = stav;
                        break;
                    case TYP_DS.ALARMY:
                        ((ZARIZENIDATA)tag).Bit_Alarm = stav;
                        break;
                    case TYP_DS.VOLAT_DISPECINK:
                        ((ZARIZENIDATA)tag).Bit_Volat = stav;
                        break;
                }
            }

            // Aliased TYP_DS names arrive here by value. For example, IMContract equals DENNI and
            // sets Bit_ArchivDenni.
            if (tag is VELICINADATA)
            {
                switch (tlacitko)
                {
                    case TYP_DS.DATOVY:
                        ((VELICINADATA)tag).Bit_ArchivDatovy = stav;
                        break;
                    case TYP_DS.DENNI:

                        ((VELICINADATA)tag).Bit_ArchivDenni = stav;
                        break;
                    case TYP_DS.MESICNI:

                        ((VELICINADATA)tag).Bit_ArchivMesicni = stav;
                        break;
                    case TYP_DS.FAKTURACNI:
                        ((VELICINADATA)tag).Bit_ArchivFakturacni = stav;
                        break;
                    case TYP_DS.BINARNI:
                        ((VELICINADATA)tag).Bit_ArchivBinarni = stav;
                        break;
                    case TYP_DS.EXTREMU:
                        ((VELICINADATA)tag).Bit_ArchivExtrem = stav;
                        break;
                    case TYP_DS.OKAMZITE_HODNOTY:
                        ((VELICINADATA)tag).Bit_Zobrazovat = stav;
                        break;
                    // The alarm and call bits live on three different subclasses. An object of
                    // none of them is left unchanged, which matches dejBoolAlarm and dejBoolVolat
                    // returning false for it.
                    case TYP_DS.ALARMY:
                        if (tag is VELICINABINDATA)
                        {
                            ((VELICINABINDATA)tag).Bit_Alarm = stav;
                        }

                        if (tag is SETPOINTDATA)
                        {
                            ((SETPOINTDATA)tag).Bit_Alarm = stav;
                        }

                        if (tag is DIAGNOSTIKADATA)
                        {
                            ((DIAGNOSTIKADATA)tag).Bit_Alarm = stav;
                        }

                        break;
                    case TYP_DS.VOLAT_DISPECINK:
                        if (tag is VELICINABINDATA)
                        {
                            ((VELICINABINDATA)tag).Bit_Volat = stav;
                        }

                        if (tag is SETPOINTDATA)
                        {
                            ((SETPOINTDATA)tag).Bit_Volat = stav;
                        }

                        if (tag is DIAGNOSTIKADATA)
                        {
                            ((DIAGNOSTIKADATA)tag).Bit_Volat = stav;
                        }

                        break;
                    // The output bit is chosen by Typ, not by runtime class. An Analogovy_Vystup
                    // object must be an ANALOGDATA, or the cast throws InvalidCastException.
                    case TYP_DS.VYSTUPNI_SIGNALY:
                        // analogovy vystup
                        if (tag.Typ == TYP.Analogovy_Vystup)
                        {
                            ((ANALOGDATA)tag).Bit_VystupPovolen2 = stav;
                        }

                        if (tag.Typ.In(TYP.Puls_Vystup_Objem, TYP.Binarni_Vystup))
                        {
                            ((VELICINADATA)tag).Bit_VystupPovolen = stav;
                        }

                        break;
                    // Metrological flag, read back by jeVelicinaMetrologicka when naplnDS fills
                    // the checkbox.
                    case TYP_DS.METROLOGICKE_ON_OFF:
                        ((VELICINADATA)tag).Bit_VelicinaMetrolog = stav;
                        break;
                }
            }
        }

        // metoda pro naplneni mylistbox - OBJEKTCISLODATA
        public static void nastavMyItem(ref DS_ITEM item, OBJEKTCISLODATA velicina)
        {
            // The icon name comes from the icon kind of the type, with ".png" appended.
            // BoolCheckBox is left for the caller to set.
            item.IconPath = Ikony.DejStringIkony(Ikony.DejTypIcony((byte)velicina.Typ)) + ".png";
            item.Mark = dejOznaceniKoncovka(velicina);
            item.Name = velicina.Nazev;
            // Null for quantities without a value, as decided in dejVisualAdr.
            item.VisAddr = dejVisualAdr(velicina);
            item.Tag = velicina;
        }

        // string pro popisek
        public static string dejNazevOznaceni(OBJEKTCISLODATA velicina)
        {
            // Name and marking joined by one space. Dict_Vazby uses this text as the label.
            return velicina.Nazev + " " + velicina.Oznaceni;
        }

        // string koncovka pole oznaceni
        public static string dejOznaceniKoncovka(OBJEKTCISLODATA velicina)
        {
            // Marking in the ZNACKY.PraveJMeno form, with false passed as the second argument.
            return velicina.DejOznaceni(ZNACKY.PraveJMeno, false);
        }

        // vizualni adresa veliciny
        public static int? dejVisualAdr(OBJEKTDATA velicina)
        {
            // Quantities whose attributes mark them as without value return null. Any other object
            // is cast to VELICINADATA, so it must be one.
            int? prenosovyKanal = null;
            if (!velicina.Attrib.VelicinyBezHodnoty)
            {
                prenosovyKanal = (int)((VELICINADATA)velicina).IDVDatabazi;
            }

            return prenosovyKanal;
        }

        // je velicina metrologicky dulezita
        public static bool jeVelicinaMetrologicka(object tag)
        {
            // Returns false for null and for anything that is not VELICINADATA, because the is
            // test fails.
            bool vrat = false;
            if (tag is VELICINADATA && ((VELICINADATA)tag).Bit_VelicinaMetrolog)
            {
                vrat = true;
            }

            return vrat;
        }

        // enable nazev
        public static bool jeEnableNazevVelicna(OBJEKTDATA tag)
        {
            // neni root a je to o level dole
            if (tag.Parent != null && tag.OwnerTreeNodeStructure.Level == 2)
            {
                // je podsystem nebo je to metrologicky dulezita velicina, ktera neni z vyjimek
                if (tag.Parent.Attrib.JePodsystem ||
                    (jeVelicinaMetrologicka(tag) &&
                     !tag.Typ.In(TYP.Externi_vstup, TYP.Stav_DIN, TYP.Regulator, TYP.Ventil, TYP.Citac, TYP.Vlastni_cas))
                )
                {
                    // bez metrologickeho klice rozhoduje metrologicky prepinac
                    if (!HaspInfo.jeMetrologickyKlic)
                    {
                        // Only items at tree level 2 that have a parent can be editable. If the
                        // parent is a subsystem, or the item is metrological and not one of the
                        // six excluded types, the device's PrepinacMetrologicky switch decides
                        // when no metrological key is present. Example: a metrological item of a
                        // non-excluded type, with no key and the switch off, returns false.
                        return
                            tag.OwnerTreeStructure.ConstParam
                                .PrepinacMetrologicky;
                    }
                }

                // Reached when the metrological key is present, or when neither condition above
                // holds.
                return true;
            }

            // The root, or any item not at level 2.
            return false;
        }

        // typ zarizeni, ktere jsou pro PelmelioIII
        public static bool jeZarizeniTypHW_E3(OBJEKTDATA datovaTrida)
        {
            // Membership test on Typ. naplnDS leaves devices of these types out of its device
            // rows.
            return datovaTrida.Typ.In(TYP.CIS_E3_Modemove_0_2, TYP.Fakturacni_Out_Error_Archiv, TYP.CIS_F165,
                TYP.Sledovani_Vypadku_Napajeni_E3, TYP.Baterie_Voda);
        }

        // typ zarizeni, ktere jsou pro Pelmelio II
        public static bool jeZarizeniTypHW_E2(OBJEKTDATA datovaTrida)
        {
            // Membership test on eleven device types.
            return datovaTrida.Typ.In(TYP.SledovaniVypadkuNapajeni, TYP.ZdrojNapajeni, TYP.ELCOR2_Baterove_napajeni,
                TYP.Nais_2, TYP.Nais_3_1, TYP.Nais_3_2, TYP.Nais_3_3, TYP.Nais_3_4, TYP.Nais_3_5, TYP.Nafto, TYP.Nais_4);
        }

        // typ konstant pro E3
        public static bool jeKosnt_E3(SYSTEMDATAKONST datovaTrida)
        {
            // Membership test on five constant types, done on the constant object directly.
            return datovaTrida.Typ.In(TYP.Nafto_E3, TYP.Prepocetni_Baterie_Voda, TYP.Prepocetni_Cotherm,
                TYP.Prepocetni_Pulzan, TYP.Prepocetni_S);
        }
        
        // archivovani veliciny pro tento archiv povoleno
        public static bool umiArchivovat(TYP_DS archiv, OBJEKTCISLODATA tag)
        {
            // Decides whether tag may be offered in the given archive. Inside each case archiv
            // already equals the case value, so only the attribute and type tests decide the
            // result.
            switch (archiv)
            {
                case TYP_DS.ZADNY:
                    return false;

                case TYP_DS.DATOVY:
                    // Temperature_Ambient and Temperature_Sum qualify only when their Rozdil is
                    // neither Rozdil_2_differens nor Rozdil_1_f_f. The CITACROZDILDATA casts run
                    // only after the Typ test has matched, because && short-circuits.
                    if (archiv == TYP_DS.DATOVY && tag.Attrib.VelicinaProDatovyArchiv) // pokud je to datovy archiv
                    {
                        // bud to neni Temperature_Ambient / Temperature_Sum,
                        // nebo nema rozdil 1 ani 2
                        if (tag.Typ != TYP.Temperature_Ambient ||
                            (tag.Typ == TYP.Temperature_Ambient &&
                             ((CITACROZDILDATA)tag).Rozdil != Rozdil.Rozdil_2_differens &&
                             ((CITACROZDILDATA)tag).Rozdil != Rozdil.Rozdil_1_f_f) &&
                            (tag.Typ != TYP.Temperature_Sum ||
                             (tag.Typ == TYP.Temperature_Sum &&
                              ((CITACROZDILDATA)tag).Rozdil != Rozdil.Rozdil_2_differens &&
                              !(((CITACROZDILDATA)tag).Rozdil == Rozdil.Rozdil_1_f_f)))
                        )
                        {
                            return true;
                        }
                    }

                    break;
                // Together with MESICNI, this splits the two temperature types by Rozdil.
                // Rozdil_2_differens goes to the daily archive, Rozdil_1_f_f to the monthly one,
                // and any other value to the data archive.
                case TYP_DS.DENNI:
                    if (archiv == TYP_DS.DENNI && tag.Attrib.VelicinaProDenniArchiv) // pokud je to denni archiv
                    {
                        // bud to neni Temperature_Ambient, nebo ma rozdil 2
                        if (tag.Typ != TYP.Temperature_Ambient ||
                            (tag.Typ == TYP.Temperature_Ambient &&
                             ((CITACROZDILDATA)tag).Rozdil == Rozdil.Rozdil_2_differens))
                        {
                            // bud to neni Temperature_Sum, nebo ma rozdil 2
                            if (tag.Typ != TYP.Temperature_Sum ||
                                (tag.Typ == TYP.Temperature_Sum &&
                                 ((CITACROZDILDATA)tag).Rozdil == Rozdil.Rozdil_2_differens))
                            {
                                // hodinova/denni spotreba jen pokud to neni posledni hodinova spotreba
                                if (tag.Typ != TYP.HodinovaDenniSpotrebaEtherm &&
                                    tag.Typ != TYP.HodinovaDenniSpotrebaVoda &&
                                    tag.Typ != TYP.HodinovaDenniSpotrebaPlyn ||
                                    !(((CITACSTATDATA)tag).HodDenSpotreba == HodDenSpotreba.HodinovaSpotrebaPosledni))
                                {
                                    // The consumption test parses as (not one of the three
                                    // consumption types) || (mode is not
                                    // HodinovaSpotrebaPosledni), because && binds tighter than ||.
                                    // A consumption item in last-hour mode is refused, and the
                                    // CITACSTATDATA cast runs only for those three types.
                                    return true;
                                }
                            }
                        }
                    }

                    break;
                case TYP_DS.MESICNI:
                    if (archiv == TYP_DS.MESICNI && tag.Attrib.VelicinaProMesicniArchiv)
                    {
                        // The monthly archive accepts the two temperature types only with
                        // Rozdil_1_f_f.
                        if (tag.Typ != TYP.Temperature_Ambient ||
                            (tag.Typ == TYP.Temperature_Ambient &&
                             ((CITACROZDILDATA)tag).Rozdil == Rozdil.Rozdil_1_f_f))
                        {
                            if (tag.Typ != TYP.Temperature_Sum ||
                                (tag.Typ == TYP.Temperature_Sum &&
                                 ((CITACROZDILDATA)tag).Rozdil == Rozdil.Rozdil_1_f_f))
                            {
                                return true;
                            }
                        }
                    }

                    break;
                // The billing archive depends only on the attribute flag.
                case TYP_DS.FAKTURACNI:
                    if (archiv == TYP_DS.FAKTURACNI && tag.Attrib.VelicinaProFakturacniArchiv)
                    {
                        return true;
                    }

                    break;
                case TYP_DS.BINARNI:
                    // velicina ma binarni okamzitou hodnotu nebo je akumulacni binarni
                    if (archiv == TYP_DS.BINARNI && tag.Attrib.MajiBinarniOkamzitouHodnotu ||
                        tag.Typ == TYP.Akumulacni_binarni)
                    {
                        // The condition parses as (archiv == BINARNI &&
                        // MajiBinarniOkamzitouHodnotu) || Akumulacni_binarni. Since archiv is
                        // BINARNI here, either condition admits the item.
                        return true;
                    }

                    break;
                case TYP_DS.EXTREMU:
                    if (archiv == TYP_DS.EXTREMU && tag.Attrib.VelicinaProExtremniArchiv)
                    {
                        return true;
                    }

                    break;
                case TYP_DS.OKAMZITE_HODNOTY:
                    if (archiv == TYP_DS.OKAMZITE_HODNOTY && tag.Attrib.MajiOkamzitouHodnotu)
                    {
                        return true;
                    }
                    break;
                case TYP_DS.ALARMY:
                    if (archiv == TYP_DS.ALARMY)
                    {
                        // Alarms accept items with a binary value, system diagnostics and
                        // communicating devices, except Analogovy_Kopie_Vystup. dejBoolAlarm finds
                        // no bit for communicating devices and reports false for them.
                        if (tag.Attrib.MajiBinarniOkamzitouHodnotu || tag.Typ == TYP.DiagnostikaSystemova ||
                            tag.Attrib.KomunikujiciZarizeni)
                        {
                            if (tag.Typ != TYP.Analogovy_Kopie_Vystup)
                            {
                                return true;
                            }
                        }
                    }

                    break;
                case TYP_DS.VOLAT_DISPECINK:
                    if (archiv == TYP_DS.VOLAT_DISPECINK)
                    {
                        if (tag.Attrib.MajiBinarniOkamzitouHodnotu || tag.Typ == TYP.DiagnostikaSystemova ||
                            tag.Attrib.KomunikujiciZarizeni)
                        {
                            // Dispatcher calls use the same set, but exclude Casovac instead of
                            // Analogovy_Kopie_Vystup.
                            if (tag.Typ != TYP.Casovac)
                            {
                                return true;
                            }
                        }
                    }

                    break;
                case TYP_DS.VYSTUPNI_SIGNALY:
                    if (archiv == TYP_DS.VYSTUPNI_SIGNALY)
                    {
                        // Only the three output types, the same types that nastavBit and
                        // dejBoolVystup handle.
                        if (tag.Typ.In(TYP.Analogovy_Vystup, TYP.Puls_Vystup_Objem, TYP.Binarni_Vystup))
                        {
                            return true;
                        }
                    }

                    break;
                case TYP_DS.METROLOGICKE_ON_OFF:
                    if (archiv == TYP_DS.METROLOGICKE_ON_OFF)
                    {
                        if (tag.Typ.In(TYP.Nefunkcni_Senzor, TYP.Retezce_Alarmu, TYP.tisk_HE, TYP.Korozni_Uodmerka,
                                TYP.Tlak_Min_Max, TYP.Nulovani_komp_Obj, TYP.Mazani_Chyb_Korektoru,
                                TYP.Adresace_Sbernice, TYP.Nulovani_Min_Max, TYP.Nulovani_Min_Max_Max,
                                TYP.Nulovani_Min_Max_Mgr, TYP.Tisk_Binarnich_Funkci, TYP.Temperature_Ambient,
                                TYP.Temperature_Sum, TYP.CIS_E_LOG, TYP.Log_Gas_Hour,
                                TYP.CIS_E_Upravena_K_o, TYP.NAIS_porovnani_kalib_imp, TYP.Log_Standard)
                           )
                        {
                            // A fixed list of types may be switched metrological. Their checkbox
                            // reads Bit_VelicinaMetrolog.
                            return true;
                        }
                    }

                    break;
            }

            // Reached when the attribute or type tests fail, and for any TYP_DS value without a
            // case above.
            return false;
        }

        // naplni seznam polozek pro zvoleny archiv
        public static ObservableCollection<DS_ITEM> naplnDS(TreeStructure treeStructure, TYP_DS archiv)
        {
            // veliciny
            ObservableCollection<DS_ITEM> items = new ObservableCollection<DS_ITEM>();
            // Quantities come in display order from ListOfPoradiZobrazeni. Each is tested only
            // against the requested archive, so at most one of the blocks below adds it.
            foreach (OBJEKTCISLODATA velicina in treeStructure.ListOfPoradiZobrazeni())
            {
                if (archiv == TYP_DS.DATOVY && umiArchivovat(archiv, velicina))
                {
                    DS_ITEM item = new DS_ITEM();
                    nastavMyItem(ref item, velicina);
                    // The VELICINADATA cast requires every item that passes umiArchivovat for this
                    // archive to be a VELICINADATA.
                    item.BoolCheckBox = ((VELICINADATA)velicina).Bit_ArchivDatovy;

                    items.Add(item);
                }

                if (archiv == TYP_DS.EXTREMU && umiArchivovat(archiv, velicina))
                {
                    DS_ITEM item = new DS_ITEM();
                    nastavMyItem(ref item, velicina);
                    item.BoolCheckBox = ((VELICINADATA)velicina).Bit_ArchivExtrem;

                    items.Add(item);
                }

                if (archiv == TYP_DS.FAKTURACNI && umiArchivovat(archiv, velicina))
                {
                    DS_ITEM item = new DS_ITEM();
                    nastavMyItem(ref item, velicina);
                    item.BoolCheckBox = ((VELICINADATA)velicina).Bit_ArchivFakturacni;

                    items.Add(item);
                }

                if (archiv == TYP_DS.BINARNI && umiArchivovat(archiv, velicina))
                {
                    DS_ITEM item = new DS_ITEM();
                    nastavMyItem(ref item, velicina);
                    item.BoolCheckBox = ((VELICINADATA)velicina).Bit_ArchivBinarni;

                    items.Add(item);
                }

                if (archiv == TYP_DS.DENNI && umiArchivovat(archiv, velicina))
                {
                    DS_ITEM item = new DS_ITEM();
                    nastavMyItem(ref item, velicina);
                    item.BoolCheckBox = ((VELICINADATA)velicina).Bit_ArchivDenni;

                    items.Add(item);
                }

                if (archiv == TYP_DS.MESICNI && umiArchivovat(archiv, velicina))
                {
                    DS_ITEM item = new DS_ITEM();
                    nastavMyItem(ref item, velicina);
                    item.BoolCheckBox = ((VELICINADATA)velicina).Bit_ArchivMesicni;

                    items.Add(item);
                }

                if (archiv == TYP_DS.OKAMZITE_HODNOTY && umiArchivovat(archiv, velicina))
                {
                    DS_ITEM item = new DS_ITEM();
                    nastavMyItem(ref item, velicina);
                    item.BoolCheckBox = ((VELICINADATA)velicina).Bit_Zobrazovat;

                    items.Add(item);
                }

                if (archiv == TYP_DS.ALARMY && umiArchivovat(archiv, velicina))
                {
                    DS_ITEM item = new DS_ITEM();
                    nastavMyItem(ref item, velicina);
                    // The alarm, call and output checkboxes go through helpers, because their bit
                    // sits on different subclasses depending on Typ.
                    item.BoolCheckBox = dejBoolAlarm(velicina);

                    items.Add(item);
                }

                if (archiv == TYP_DS.VOLAT_DISPECINK && umiArchivovat(archiv, velicina))
                {
                    DS_ITEM item = new DS_ITEM();
                    nastavMyItem(ref item, velicina);
                    item.BoolCheckBox = dejBoolVolat(velicina);

                    items.Add(item);
                }

                if (archiv == TYP_DS.VYSTUPNI_SIGNALY && umiArchivovat(archiv, velicina))
                {
                    DS_ITEM item = new DS_ITEM();
                    nastavMyItem(ref item, velicina);
                    item.BoolCheckBox = dejBoolVystup(velicina);

                    items.Add(item);
                }

                // The metrological checkbox reads the same flag that jeEnableNazevVelicna uses.
                if (archiv == TYP_DS.METROLOGICKE_ON_OFF && umiArchivovat(archiv, velicina))
                {
                    DS_ITEM item = new DS_ITEM();
                    nastavMyItem(ref item, velicina);
                    item.BoolCheckBox = jeVelicinaMetrologicka(velicina);

                    items.Add(item);
                }
            }

            // zarizeni
            if (treeStructure.Nodes.Count > 0) // pokud existuje system
            {
                // Devices are the direct children of the first root node. Only the data, binary,
                // alarm and call archives list them, the same archives that nastavBit supports for
                // ZARIZENIDATA.
                for (int i = 0; i < treeStructure.Nodes[0].Nodes.Count; i++)
                {
                    // jen pro vybrane archivy
                    switch (archiv)
                    {
                        case TYP_DS.DATOVY:
                        case TYP_DS.BINARNI:
                        case TYP_DS.ALARMY:
                        case TYP_DS.VOLAT_DISPECINK:
                            break;
                        // For every other archive, continue skips to the next child. The switch
                        // sits inside the loop and gives the same answer on each pass.
                        default: continue;
                    }

                    // jen pokud je to komunikujici zarizeni, ktere neni HW typ E3
                    if (treeStructure.Nodes[0].Nodes[i].Tag.Attrib.KomunikujiciZarizeni &&
                        !jeZarizeniTypHW_E3(treeStructure.Nodes[0].Nodes[i].Tag))
                    {
                        // Only communicating devices that are not E3 hardware types are listed.
                        // Their Tag is then cast to ZARIZENIDATA.
                        ZARIZENIDATA zarizeni = (ZARIZENIDATA)treeStructure.Nodes[0].Nodes[i].Tag;
                        DS_ITEM item = new DS_ITEM();

                        // je to datovy archiv
                        if (archiv == TYP_DS.DATOVY)
                        {
                            item.BoolCheckBox = zarizeni.Bit_DatovyArchiv;
                        }

                        // nebo je to binarni archiv
                        if (archiv == TYP_DS.BINARNI)
                        {
                            item.BoolCheckBox = zarizeni.Bit_BinarniArchiv;
                        }

                        // nebo jsou to alarmy
                        if (archiv == TYP_DS.ALARMY)
                        {
                            item.BoolCheckBox = zarizeni.Bit_Alarm;
                        }

                        // nebo je to volani dispecinku
                        if (archiv == TYP_DS.VOLAT_DISPECINK)
                        {
                            item.BoolCheckBox = zarizeni.Bit_Volat;
                        }


                        item.IconPath =
                            Ikony.DejStringIkony(Ikony.DejTypIcony((byte)treeStructure.Nodes[0].Nodes[i].Tag.Typ)) +
                            ".png";
                        // Device and system rows use the same fixed Mark text and leave VisAddr
                        // null.
                        item.Mark = Resources.sPokudChyba;
                        item.Name = ((ZARIZENIDATA)treeStructure.Nodes[0].Nodes[i].Tag).Nazev;
                        item.Tag = treeStructure.Nodes[0].Nodes[i].Tag;

                        items.Add(item);
                    }
                }

                // The system row is appended last, after all quantities and devices, and only for
                // the data and binary archives.
                if (archiv == TYP_DS.DATOVY || archiv == TYP_DS.BINARNI) // system jen pro datovy a binarni archiv
                {
                    DS_ITEM item = new DS_ITEM();

                    // je to datovy archiv
                    if (archiv == TYP_DS.DATOVY)
                    {
                        item.BoolCheckBox = treeStructure.SystemData.Bit_DatovyArchiv;
                    }

                    // nebo je to binarni archiv
                    if (archiv == TYP_DS.BINARNI)
                    {
                        item.BoolCheckBox = treeStructure.SystemData.Bit_BinarniArchiv;
                    }

                    item.IconPath = Ikony.DejStringIkony(Ikony.DejTypIcony((byte)treeStructure.SystemData.Typ)) +
                                    ".png";
                    item.Mark = Resources.sPokudChyba;
                    item.Name = treeStructure.SystemData.Nazev;
                    item.Tag = treeStructure.SystemData;

                    items.Add(item);
                }
            }

            return items;
        }

        // vrati bool alarm pro setpoint, binarni velicinu nebo diagnostiku
        public static bool dejBoolAlarm(OBJEKTCISLODATA tag)
        {
            // Reads the alarm bit from the subclass that Typ implies. Any other Typ gives false,
            // including the communicating devices that naplnDS lists.
            bool vrat = false;

            if (tag.Typ == TYP.SetPoint_uni)
            {
                vrat = ((SETPOINTDATA)tag).Bit_Alarm;
            }
            else if (tag.Typ.In(TYP.Binarni_Vstup, TYP.Binarni_Kopie, TYP.Binarni_Vystup, TYP.Analogovy_Kopie_Vystup, TYP.Casovac, TYP.Logicka_Funkce, TYP.Stav_DIN, TYP.OKNO))
            {
                vrat = ((VELICINABINDATA)tag).Bit_Alarm;
            }
            else if (tag.Typ == TYP.DiagnostikaSystemova)
            {
                vrat = ((DIAGNOSTIKADATA)tag).Bit_Alarm;
            }

            return vrat;
        }

        // vrati bool volat pro setpoint, binarni velicinu nebo diagnostiku
        public static bool dejBoolVolat(OBJEKTCISLODATA tag)
        {
            // Same dispatch as dejBoolAlarm, but for the dispatcher-call bit.
            bool vrat = false;

            if (tag.Typ == TYP.SetPoint_uni)
            {
                vrat = ((SETPOINTDATA)tag).Bit_Volat;
            }
            else if (tag.Typ.In(TYP.Binarni_Vstup, TYP.Binarni_Kopie, TYP.Binarni_Vystup, TYP.Analogovy_Kopie_Vystup, TYP.Casovac, TYP.Logicka_Funkce, TYP.Stav_DIN, TYP.OKNO))
            {
                vrat = ((VELICINABINDATA)tag).Bit_Volat;
            }
            else if (tag.Typ == TYP.DiagnostikaSystemova)
            {
                vrat = ((DIAGNOSTIKADATA)tag).Bit_Volat;
            }

            return vrat;
        }

        // vrati bool vystup pro analogovy, pulzni nebo binarni vystup
        public static bool dejBoolVystup(OBJEKTCISLODATA tag)
        {
            bool vrat = false;

            // Analog outputs keep the flag in Bit_VystupPovolen2, and pulse-volume and binary
            // outputs keep it in Bit_VystupPovolen. nastavBit writes the same two bits.
            if (tag.Typ == TYP.Analogovy_Vystup)
            {
                vrat = ((ANALOGDATA)tag).Bit_VystupPovolen2;
            }
            else if (tag.Typ.In(TYP.Puls_Vystup_Objem, TYP.Binarni_Vystup))
            {
                vrat = ((VELICINADATA)tag).Bit_VystupPovolen;
            }

            return vrat;
        }

        // vrati cestu k souboru na plose
        public static string dejCestaPlocha(string nazevSouboru)
        {
            // Joins the current user's desktop folder with the given file name. The file is not
            // created or checked.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), nazevSouboru);
        }

        // nastaveni masky modemu, z indexu comboboxu
        public static BitControl_Modem dejMaskaModem(int index)
        {
            // The index is the combo-box position. Indexes 0 to 3 map in order, and any other
            // value, negative ones included, gives ZADNY.
            switch (index)
            {
                case 0:
                    return BitControl_Modem.ZADNY;
                case 1:
                    return BitControl_Modem.CRX_ADSL;
                case 2:
                    return BitControl_Modem.U_Blox;
                case 3:
                    return BitControl_Modem.HERMES;
                default:
                    return BitControl_Modem.ZADNY;
            }
        }

        // string kontroly stanice na jadru
        public static List<string> dejStringKontrolaJadro(TreeStructure treeStructure)
        {
            List<string> vyslednyString = new List<string>();

            string stringErr = string.Empty;
            string stringWar = string.Empty;

            // Both lists are emptied before Check(null), so the text built below holds only
            // entries present after this check.
            treeStructure.ListChyb.Clear();
            treeStructure.ListWarning.Clear();

            treeStructure.Check(null);

            int i = 0;

            int j = 0;

            foreach (TreeErrorList.Chyba chyba in treeStructure.ListChyb.Chyby)
            {
                i++;

                // Each message becomes "n) message\n", numbered from 1. For example, two errors A
                // and B give "1) A\n2) B\n", and no messages leave the string empty.
                stringErr += i + ") " + chyba.Message + "\n";
            }

            foreach (TreeErrorList.Chyba chyba in treeStructure.ListWarning.Chyby)
            {
                j++;

                stringWar += j + ") " + chyba.Message + "\n";
            }

            // index 0 -> err
            vyslednyString.Add(stringErr);
            // index 1 -> war
            vyslednyString.Add(stringWar);
            // Index 0 holds the error text and index 1 the warning text, the same order as
            // LIST_KONTROLA.
            return vyslednyString;
        }

        // vrati informace o verzich fw a crc; pri tovarnim klici i verze pro klice
        public static InfoFW dejInfoFW(TreeStructure treeStructure)
        {
            // InfoFW is a struct, so the filled value is returned as a copy.
            InfoFW info = new InfoFW();

            string versionText_A = treeStructure.ConstParam.VerzeAppFW;
            string versionText_L = treeStructure.ConstParam.VerzeLoaderFW;
            string versionText_E3 = treeStructure.ConstParam.VerzeMetrFW_E3;

            // Split() with no arguments splits on whitespace. Each version string needs at least
            // two tokens or the indexes below throw, and trailing whitespace adds an empty last
            // token.
            string[] verzeSplit_A = versionText_A.Split();
            string[] verzeSplit_L = versionText_L.Split();
            string[] verzeSplit_E3 = versionText_E3.Split();

            info.text_A = Resources.sVerze + " " + Resources.sAplikacni;
            info.text_L = Resources.sVerze + " " + Resources.sLoader;
            info.text_M = Resources.sVerze + " " + Resources.sMetrologicky;
            info.text_CRC = Resources.sCRC;

            // The version is the second-to-last token without its last character. For example,
            // tokens ["X", "1.2.3,", "ABCD"] give fw "1.2.3", and a one-character token becomes
            // empty.
            info.fw_A = verzeSplit_A[verzeSplit_A.Length - 2].Remove(verzeSplit_A[verzeSplit_A.Length - 2].Length - 1);
            info.fw_L = verzeSplit_L[verzeSplit_L.Length - 2].Remove(verzeSplit_L[verzeSplit_L.Length - 2].Length - 1);
            info.fw_M = verzeSplit_E3[verzeSplit_E3.Length - 2].Remove(verzeSplit_E3[verzeSplit_E3.Length - 2].Length - 1);

            // The CRC is the last token, "ABCD" in the example above.
            info.crc_A = verzeSplit_A[verzeSplit_A.Length - 1];
            info.crc_L = verzeSplit_L[verzeSplit_L.Length - 1];
            info.crc_M = verzeSplit_E3[verzeSplit_E3.Length - 1];

            // pokud je tovarni klic, pridej verze pro klice
            if (HaspInfo.jeTovarniKlic)
            {
                // With a factory key, the key version joins the first token and the second-to-last
                // token, again without the final character. The example above gives "X 1.2.3".
                info.fw_A_key =
                    (verzeSplit_A[0] + " " + verzeSplit_A[verzeSplit_A.Length - 2]).Remove((verzeSplit_A[0] + " " +
                        verzeSplit_A[verzeSplit_A.Length - 2]).Length - 1);
                info.fw_L_key =
                    (verzeSplit_L[0] + " " + verzeSplit_L[verzeSplit_L.Length - 2]).Remove((verzeSplit_L[0] + " " +
                        verzeSplit_L[verzeSplit_L.Length - 2]).Length - 1);
                info.fw_M_key =
                    (verzeSplit_E3[0] + " " + verzeSplit_E3[verzeSplit_E3.Length - 2]).Remove((verzeSplit_E3[0] + " " +
                        verzeSplit_E3[verzeSplit_E3.Length - 2]).Length - 1);
            }

            return info;
        }

        // je pristroj OEM verze?
        public static bool jePristrojOEM_Galrivan(TreeStructure treeStructure)
        {
            // True only for IE_Int and DIE_Int. Standard, DE_Int and any other value give false.
            if (treeStructure.ConstParam.oem == OEM_Version.IE_Int ||
                treeStructure.ConstParam.oem == OEM_Version.DIE_Int)
            {
                return true;
            }

            return false;
        }

        // metoda, co vrati napovedu pro rovnici
        public static string napovedaRovnice()
        {
            return Resources.sNapriklad + " (x*3)+1";
        }

        // metoda, co vrati jmeno systemu bez adresy
        public static string dejNazevSystemuBezAdresy(TreeStructure treeStructure)
        {
            // Returns empty for a null tree. Otherwise the tree must have at least one node, or
            // Nodes[0] throws.
            string nazev = string.Empty;
            if (treeStructure != null)
            {
                // Keeps the text before the first '(' and trims trailing spaces, so "Station A
                // (12)" becomes "Station A". Text without '(' is kept whole.
                nazev = treeStructure.Nodes[0].Text.Split('(')[0].TrimEnd();
                // A root text that starts with '(' or is blank yields the not-found text instead.
                if (nazev == string.Empty)
                {
                    nazev = Resources.sNenalezeno + ResourceLookup.ao(1737070206) + Resources.sVarianta;
                }
            }

            return nazev;
        }

        // dict pro combobox zobrazeni variant
        public static Dictionary<object, string> Dict_Varianta(string[] poleZobrazeni)
        {
            Dictionary<object, string> dict_Vyzobrazeni = new Dictionary<object, string>();

            for (int i = 0; i < poleZobrazeni.Length; i++)
            {
                // Keeps only positions whose REGIONPOUZITI value is one of five regions. Keys are
                // the original positions, so they are not consecutive.
                if (((REGIONPOUZITI)i).In(REGIONPOUZITI.XMODEM_parametry, REGIONPOUZITI.CONFIGURACNI_BINARKA_LOCK, REGIONPOUZITI.CONFIGURATION_BIN, REGIONPOUZITI.CONFIGURATION_BIN_write, REGIONPOUZITI.CONFIGURATION_BIN_read))
                {
                    string s = poleZobrazeni[i];
                    dict_Vyzobrazeni.Add(i, s);
                }
            }


            return dict_Vyzobrazeni;
        }

        // dict s cisly od - do
        public static Dictionary<object, string> Dict_OD_DO(int min_od, int max_do)
        {
            Dictionary<object, string> dict_Vyzobrazeni = new Dictionary<object, string>();
            // max_do is exclusive: Dict_OD_DO(1, 5) gives keys 1 to 4, and min_od >= max_do gives
            // an empty dictionary.
            for (int i = min_od; i < max_do; i++)
            {
                dict_Vyzobrazeni.Add(i, i.ToString());
            }

            return dict_Vyzobrazeni;
        }

        public static Dictionary<object, string> Dict_Jazyk(int sadaJazyku)
        {
            Dictionary<object, string> dict_Vyzobrazeni = new Dictionary<object, string>();
            for (int i = 0; i < Constants.TxtPoleJazykaPristroje.Length; i++)
            {
                // Bit i of sadaJazyku enables language i. For example, 5 (binary 101) yields keys
                // 0 and 2, and 0 yields an empty dictionary.
                if ((sadaJazyku & (1 << i)) > 0)
                {
                    string s = ResourceString.GetString(Constants.TxtPoleJazykaPristroje[i]);
                    dict_Vyzobrazeni.Add(i, s);
                }
            }

            return dict_Vyzobrazeni;
        }
        //dict pro jednotky
        public static Dictionary<object, string> Dict_Jednotky(UNIT jakaJednotka)
        {
            Dictionary<object, string> dict_Jednotky = new Dictionary<object, string>();
            // Starts at jakaJednotka and steps through the following UNIT values until GetJednotky
            // returns an empty string or the value reaches 255. A starting unit without text gives
            // an empty dictionary. Keys are boxed UNIT members.
            for (var i = jakaJednotka; (int)i < 255; i++)
            {
                // GetJednotky is called twice for each unit, once to test for the empty end marker
                // and once for the stored text.
                if (ResourceString.GetJednotky(i) == string.Empty)
                {
                    break;
                }
                string s = ResourceString.GetJednotky(i);
                dict_Jednotky.Add(i, s);
            }
            return dict_Jednotky;
        }

        // je na PC letni cas
        public static bool isSW_SUMMER_TIME()
        {
            // Uses the PC's local clock and time zone, not the device's.
            return DateTime.Now.IsDaylightSavingTime();
        }

        // vrati cas korigovany o letni cas
        public static DateTime dejUpravenyCas(DATETIMEFabric time, bool uprav)
        {
            // pristroj nema aktivni letni cas, ale PC ano
            if (!time.isActiveDST && isSW_SUMMER_TIME())
            {
                // Only the DST flag of time is used, and the result is based on the PC's current
                // time, not on the device time.
                DateTime dateTime = DateTime.Now;
                // When the device has no active DST, the PC is in DST and uprav is set, one hour
                // is subtracted, so 14:00 on the PC becomes 13:00.
                if (uprav)
                {
                    dateTime = dateTime.AddHours(-1);
                    return dateTime;
                }
            }

            // Reached in every other case. With uprav false the plain current time is returned,
            // even when the DST states differ.
            return DateTime.Now;
        }
    }
}
