using System;
using System.Collections.Generic;
using System.IO;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.Drivers.ElgasII;

namespace App.Configuration
{
    /// <summary>
    /// The modes, kinds and small records that the windows of this program pass to each other
    /// (the callers also name it CalibrationModels; they are pointed here). Members as the callers
    /// use them.
    /// </summary>
    public static partial class ViewModes
    {
        public enum AccessLevel
        {
            Basic,
            Standard,
            Expert,
            Service,
            Full,
            Administrator,
            Manager,
            Pro,
            Setup,
            Wizard,
            Blackbox,
            CpcSigner,
            CompiledVyroba,
            DalkovaSprava,
            Konf,
            Novy,
            Offline,
            Pripojit,
            Soubor,
            Automaticky,
            AddCom6,
            EditCom6,
            PSEUDOCISTIC,
            RESET_NASTAVENI,
            RenamePelmelio,
            TELROREL,
            VerzePristroje,
        }

        public enum AccessRight
        {
            jFD,
            jFR,
        }

        public enum AnalogChannel
        {
            jiF,
            jiP,
            LevaHranaReg,
            PravaHranaReg,
        }

        public enum AnalogMode
        {
            Primary,
            Secondary,
        }

        public enum ArchivePeriod
        {
            Second,
            Minute,
            Hour,
        }

        public enum ArchiveRange
        {
            None,
            All,
            OnlyNew,
            Period,
            Fixed,
            User,
            // The range dialog's dated choice (Period) is read as Interval and Custom.
            Interval = Period,
            Custom = Period,
        }

        public enum ButtonAction
        {
            DEFAULT,
            Connect,
            Connection,
            Parameter,
            AutoExport,
            Capture,
            DataTree,
            ImportedFile,
            ImportModel,
            ReadAll,
            ReadOnly,
            Status,
            OLD,
            EVERYTHING,
            LP_KONCIT,
            WRITEGRF,
            // The pages, under the names AddPageTab and GetPageTitle key their tabs by; OpenPageAsync
            // and the windows open and close the same pages, in the same order, under the names
            // below (Export is the default-passwords page, DEFAULT).
            OKAMZITE_HODNOTY,
            ARCHIVY,
            MODEM,
            TOVARNI_DIAGNOSTIKA,
            STAV,
            LP_PRIPOJENI_K_ZARIZENI,
            HESLA,
            LP_KRYPTOVACI_KLICE,
            TLACITKO_WIZARD,
            PARAMETRY,
            MODULY_E3,
            CAS,
            DT_SOUBOR,
            DB_SOUBOR,
            NASTAVENI,
            Readings = OKAMZITE_HODNOTY,
            OSA = OKAMZITE_HODNOTY,
            Archive = ARCHIVY,
            Gprs = MODEM,
            Diagnostics = TOVARNI_DIAGNOSTIKA,
            LogFile = STAV,
            Settings = LP_PRIPOJENI_K_ZARIZENI,
            Nastaveni = LP_PRIPOJENI_K_ZARIZENI,
            Passwords = HESLA,
            Export = DEFAULT,
            Events = LP_KRYPTOVACI_KLICE,
            Wizard = TLACITKO_WIZARD,
            Parameters = PARAMETRY,
            ParameterEditor = PARAMETRY,
            ConverterTool = PARAMETRY,
            ModuleInfo = MODULY_E3,
            DeviceTime = CAS,
            ArchiveView = DT_SOUBOR,
            FileSelect = DB_SOUBOR,
            Maintenance = NASTAVENI,
        }

        /// <summary>
        /// The two saves of MainWindow.SaveKeyData, each under more names: MS writes the stored file
        /// LoadConfigFile2 reads back (its Save, the key window's "Uložit" EnableAll); SPP the file the
        /// user names, under the typed password (the key window's "Uložit jako" DisableAll).
        /// </summary>
        public enum ConfigOperation
        {
            Save,
            MS = Save,
            SPP,
            EnableAll = Save,
            DisableAll = SPP,
        }

        public enum DeviceKind
        {
            Off,
            Basic,
            Standard,
            Primary,
            Secondary,
            Amr,
            Jednotka,
            Pakistan,
        }

        /// <summary>
        /// The page shown; -1 is none (MainWindow starts there).
        /// </summary>
        public enum DisplayMode
        {
            Parameters,
            Readings,
            Archive,
            ArchiveView,
            Settings,
            Passwords,
            Wizard,
            Events,
            Alarms,
            Limits,
            Gprs,
            ModuleInfo,
            FileSelect,
            LogFile,
            MainSettings,
            NewForm,
            PeriodaMereni,
            ElektroEm,
            Settings_ComBus,
            Settings_Cooling,
            Settings_Heat,
            Settings_Signals_Out,
            ZservisniData,
        }

        public enum FeatureKind
        {
            Developer,
            TEST,
            JeProdejce,
            WritingConstants,
            PasswordStorage,
            FullReport,
            GprsModem,
            CommunicationArchive,
            DeleteRootItem,
            Eth400396ZHMNE2,
        }

        /// <summary>
        /// How MainWindow.ParseField reads a text box; the default (Integer) gives an int.
        /// </summary>
        public enum FieldKind
        {
            Integer,
            Byte,
            Char,
            Int16,
            UInt16,
            UInt32,
            Decimal,
            DOUBLE,
            Float24,
            fractional3,
            Hex32,
            bri_Hexadecimalni,
            SerialNumber,
            Number,
            SByte,
            Float,
            Double,
            HexByte,
            HexUInt16,
            Codeword,
            IpAddress,
            IpEndpoint,
            CELE,
            D0,
            Delitko,
            NEREZERV,
        }

        public enum FilterKind
        {
            Vse,
            Chyby,
            Duplicity,
        }

        public enum GridKind
        {
            Measured,
            Daily,
            Monthly,
            Billing,
            Extreme,
            Fast,
            FastRaw,
            Binar,
            State,
            Comm,
            Diag,
            Settings,
            Event,
            DLMS,
            DLMSMetrolog,
        }

        public enum LoadMode
        {
            NORMAL,
            File,
            Binary,
        }

        public enum MapType
        {
            ZADNE,
            ENRON,
            ITCFRANCE,
            NATURGAS,
            SPANELSKO_GASNATURAL,
        }

        public enum Mode
        {
            LowFrequency,
            HighFrequency,
        }

        public enum NameFormat
        {
            Default,
            First,
            Second,
            Object,
            // the names the formula writer (ApplyFormulaToRow) and GetValueLabel test for the same formats
            N_0 = Default,
            N_1 = First,
            N_2 = Second,
            N_3 = Object,
        }

        public enum PanelKind
        {
            N,
            S,
            LegendaMnozstvi,
        }

        public enum PortGroup
        {
            All,
            Primary,
            Secondary,
            Tertiary,
            Serial,
            Bus,
        }

        /// <summary>
        /// The kind of report a PdfReportRequest asks for (DeviceReport names it ReportKind).
        /// </summary>
        public enum ReadDialogKind
        {
            Excel,
            RawData,
            Calibration,
            MERIDLA,
            Archive,
            Consumption,
            Parameters,
        }

        public enum ReadSource
        {
            RealTimeGraph,
            Oscilloscope,
            PENCIL,
        }

        public enum TreeMode
        {
            kbs,
            kbt,
            kbu,
        }

        public enum ViewMode
        {
            All,
            GS,
            GC,
            Mírné,
        }

        public enum WindowMode
        {
            Default,
            SN,
            Adres,
            Kalibrace,
            Obecny,
            BoardSerial,
        }

        /// <summary>
        /// The guided-setup steps in the order WizardWindow walks them.
        /// </summary>
        public enum WIZZARD
        {
            Viteje,
            Pripojeni_k_zarizeni,
            DateTimeSourceCheck,
            DateTimeSettings,
            DateTimeConfirm,
            ParametrySystemu,
            ParametryPlynomeru,
            Kompresibilita,
            ConversFactor,
            Komunikace,
            OknoServis,
            OknoVolani,
            UlozitObjemy,
            NulovaniArchivu,
            Diagnostika,
        }

        /// <summary>
        /// One archive to read: its type, the device sub-command, the time range and its name.
        /// A class, so a request in a list can be changed in place.
        /// </summary>
        public sealed class ArchiveRequest
        {
            public ARCHIVETYPE kcp;
            public SUB_COMMAND kcq;
            public Cas_Od_Do kcr;
            public string kcs;
        }

        /// <summary>
        /// The answer of ImportDataFile: the table read from the chosen file.
        /// </summary>
        /// <summary>
        /// The archive columns ArchiveReportBuilder's consumption report writes per column (with
        /// and without a modem); no file names any, so none is written.
        /// </summary>
        public enum SLOUPCE_DIAG
        {
        }

        public enum SLOUPCE_DIAG_MODEM
        {
        }

        public struct LookupResult
        {
            public bool Success;
            public string TableName;
            public System.Data.DataTable Table;
            public string kcf;
            public string Message;
        }

        /// <summary>
        /// What DatabaseStore.BuildSyncResult reports: the database file and the message.
        /// </summary>
        public struct ArchiveResult
        {
            public string FilePath;
            public string Message;
        }

        /// <summary>
        /// The station header stored with an archive database (customer, meter and device).
        /// kch tells whether it was found.
        /// </summary>
        public struct ToolbarState
        {
            public bool kch;
            public string kci;
            public string kcj;
            public string kck;
            public string kcl;
            public string kcm;
            public string kcn;
            public string kco;
        }

        /// <summary>
        /// A report to export: its kind, the analog sensor and the calibration lines.
        /// </summary>
        public struct PdfReportRequest
        {
            public ReadDialogKind Kind;
            public object AnalogInput;
            public List<string> LabelLines;
        }

        /// <summary>
        /// The database files of the open device: kbw the connection string of its SQLite
        /// database (also the navigation key), kbx and kby its second file as path and name, kbz
        /// the default database, kcb the path whose module info is shown.
        /// </summary>
        public struct ConnectionSettings
        {
            public string kbw;
            public string kbx;
            public string kby;
            public string kbz;
            public string kcb;
        }

        public struct TreeOptions
        {
            public string kbj;
            public string kbk;
            public string kbl;
            public TreeMode kbm;
            public bool kbn;
            public bool kbo;
            public bool kbp;
        }

        /// <summary>
        /// The calibration coefficients ComputeCalibration reads from an equation, and the one
        /// quantity it relates to.
        /// </summary>
        public struct CalibrationResult
        {
            public double Min;
            public double Max;
            public VELICINADATA Quantity;
        }

        public struct ConfigData
        {
            public MemoryStream Content;
            public string Footer;
        }

        public sealed class KeyRecord
        {
            public string Kind;
            public string FileName;
            public string FirstSerial;
            public string LastSerial;
            public string FriendlyName;
            public string Comment;
        }

        /// <summary>
        /// One row of the Modbus map check list; the list binds to these names.
        /// </summary>
        public sealed class MapRow : ICloneable
        {
            public string Typ { get; set; }
            public string Oznaceni { get; set; }
            public string Nazev { get; set; }
            public string Adresa { get; set; }
            public string Delka { get; set; }
            public string Stav { get; set; }
            public string Sekce { get; set; }

            public object Clone()
            {
                return MemberwiseClone();
            }
        }

        /// <summary>
        /// Names of the single-instance mutexes CalculatorApp.OnStartup takes; one name, the program's own.
        /// </summary>
        public static readonly string[] kas = { "CalculatorApp" };

        /// <summary>
        /// The process names of the seven variants, matched against AppDomain.FriendlyName (the executable's
        /// name). Only the first, this program's own name, is known; the other variants match no name.
        /// </summary>
        public static readonly string[] ApplicationNames = { "CalculatorApp", "", "", "", "", "", "" };

        /// <summary>
        /// The window titles of the seven variants, by the index of ApplicationNames.
        /// </summary>
        public static readonly string[] VariantTitles = { "CalculatorApp", "", "", "", "", "", "" };

        /// <summary>
        /// Rows of the defaults table (12 cells each); none are known, so the table is written with its
        /// columns only.
        /// </summary>
        public static readonly object[,] kay = new object[0, 12];

        /// <summary>
        /// Key serials allowed to run OEM version 7 below variant 4; none are known, so that check refuses.
        /// </summary>
        public static readonly uint[] kbb = new uint[0];
        public static readonly uint[] kbc = new uint[0];

        /// <summary>
        /// Password of the stored key file DATA.MPDX; not known, so it stays unset.
        /// </summary>
        public static readonly string CryptKey;

        /// <summary>
        /// Partner-key serials allowed the FCC_COOPERATION device data; none are known, so that check refuses.
        /// </summary>
        public static readonly uint[] kba = new uint[0];

        /// <summary>
        /// The command numbers CommandDialog offers and their descriptions, by the same index; none are known.
        /// </summary>
        public static readonly string[] kbe = new string[0];
        public static readonly string[] kbf = new string[0];

        /// <summary>
        /// The factory choices SettingsWindow lists for a factory key; none are known.
        /// </summary>
        public static readonly Dictionary<object, string> FactoryOptions = new Dictionary<object, string>();

        /// <summary>
        /// The display formats the setup page offers; no file names them, so the list is empty.
        /// </summary>
        public static readonly string[] kaz = new string[0];

        /// <summary>
        /// The tooltip of the modem page's second status icon; no file holds its text.
        /// </summary>
        public static readonly string kbd = string.Empty;

        /// <summary>
        /// The digit multipliers of the counter range combos (tag t is 10^(t-3)), as the other
        /// version of the editor lists them.
        /// </summary>
        public static readonly double[] kbg = { 0.001, 0.01, 0.1, 1, 10, 100, 1000 };

        /// <summary>
        /// The form ParseInitString accepts for a modem init string.
        /// </summary>
        public static readonly string InitFormatHint = "GET:...>";

        /// <summary>
        /// The documentation the variant tooltip of DeviceSettingsWindow names.
        /// </summary>
        public enum DocumentKind
        {
            QuickDocu,
        }

        /// <summary>
        /// The visibility of the eight unit rows of the calorific page for a counter mode, a
        /// conversion standard and an access level.
        /// </summary>
        public struct UnitRows
        {
            public System.Windows.Visibility kcy;
            public System.Windows.Visibility kcz;
            public System.Windows.Visibility kda;
            public System.Windows.Visibility kdb;
            public System.Windows.Visibility kdc;
            public System.Windows.Visibility kdd;
            public System.Windows.Visibility kde;
            public System.Windows.Visibility kdf;
        }

        /// <summary>
        /// No file holds the rule that hides rows for a mode, standard or access level, so every
        /// row is shown.
        /// </summary>
        public static UnitRows kbi(byte counterMode, byte standardIndex, AccessLevel access)
        {
            System.Windows.Visibility shown = System.Windows.Visibility.Visible;
            return new UnitRows { kcy = shown, kcz = shown, kda = shown, kdb = shown, kdc = shown, kdd = shown, kde = shown, kdf = shown };
        }
    }
}
