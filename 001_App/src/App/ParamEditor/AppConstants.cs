using System.Collections.Generic;
using System.Data;

namespace App.ParamEditor
{
    /// <summary>
    /// Konstanty a vycty aplikace: druhy akci, role poli, rezimy zobrazeni a vysledky importu.
    /// </summary>
    public static class AppConstants
    {
        public enum ActionCode
        {
            guid,
            InstantValues,
            ReadValues,
            Execute,
            Refresh,
            DeviceConnection,
            Wizard,
            Parameters,
            Archives,
            Modem,
            FactoryDiagnostics,
            Status,
            Passwords,
            DefaultPasswords,
            EncryptionKeys,
            ModulesE3,
            Time,
            DtFile,
            DbFile,
            Settings,
            DeviceLog,
            None,
            // The pages under the names the dispatcher and the windows open and close them by: the
            // tab OpenTab and GetTabTitle key each by (the same pages in the same order; the tools
            // window is the connection tab, the alarms page the instant values, and every path
            // that opens the editor its parameters tab, whose closing drops it).
            Trend = InstantValues,
            ArchiveViewer = Archives,
            GprsRegistration = Modem,
            Content = FactoryDiagnostics,
            Configuration = Status,
            Tools = DeviceConnection,
            ToolWindow = DeviceConnection,
            Log = DefaultPasswords,
            Module = EncryptionKeys,
            DeviceWizard = Wizard,
            ParameterEditor = Parameters,
            ReportWindow = Parameters,
            Deault = Parameters,
            Gas_Counters = Parameters,
            Gas_Counters_Raw_Values = Parameters,
            osTabTest = Parameters,
            Profile = Time,
            MeasuringPoints = DtFile,
            StationDetail = DbFile,
        }

        public enum ConnectionMode
        {
            Offline,
            Online,
            Lite,
            CO_LTV,
            Amr,
            TLAC_Kryty,
            TLAC_Obecny,
            TLAC_Krty_TV,
            TLAC_MS,
            TLAC_Krty_6,
            TLAC_Klidova,
            BK_Krty,
        }

        public enum ControlHandle
        {
            None,
            All,
            Range,
            SinceLast,
            Interval,
        }

        public enum PortGroup
        {
            All,
            FiB,
            IB_USB,
            IMPULZ,
            VYSTUP,
            PROUD,
        }

        public enum SourceKind
        {
            InstantValues,
            Alarms,
            Expiry,
        }

        public enum SourceKind2
        {
            FromFile,
            FromDevice,
            File,
        }

        public enum ValueKind
        {
            Device,
            Analog,
            ImpulseOutput,
            Plain = Device,
            Linear = Analog,
            Grouped = ImpulseOutput,
        }

        public enum ViewMode
        {
            Main,
            Konfigurace,
            Extended,
            Basic,
            AccessTechnician,
            VYKONEK_SIMULACE,
            Service,
            Wizard,
            Standard,
            printSoftwareData,
            Advanced,
            Parameters,
            Tree,
            Detailed,
            PFM3500,
            Dobrich15Hz,
            PROVOZ,
            Pro,
            Ethernet,
            WKR,
            Cas,
            Offline,
            NEROZBALENA,
            ROZBALENA,
        }

        public enum ConfigStep
        {
            Initial,
            No,
            Cas,
            Trd,
            Vels,
            Que,
            Sys,
            Cit,
            Alm,
            Obc,
            Inf,
            Trend,
            ArchiveViewer,
            GprsRegistration,
            Configuration,
            Tools,
            Passwords,
            Module,
            DeviceWizard,
            ParameterEditor,
            Parameters,
            MeasuringPoints,
            StationDetail,
            Unknown,
        }

        public enum FeatureFlag
        {
            Yes,
            LegacyDevices,
            DeleteRoot,
            GPRS,
            USB,
            SwitchInfo,
            Unrestricted,
            FactorySettings,
            FactoryCalibration,
            FactoryConstants,
            FactorySerialNumber,
            FactoryFirmware,
            Development,
            Testing,
            ZahradniRybnik,
        }

        public enum FieldRole
        {
            Int32,
            Double,
            Float,
            UInt32,
            Byte,
            SByte,
            UInt16,
            Char,
            Int16,
            Hexa_UInt32,
            Hexa_UInt16,
            Hexa_Byte,
            String_Hexa,
            // The names the callers give the roles ValidateTextBox reads, each parsed as the type
            // its callers cast to, as the twin windows parse the same boxes: the connection
            // dialog's timeout and pool boxes as int, the calorific value, density (also the
            // density dialog's boxes) and gas composition as float, the trend's edited value as
            // double, the CRC seed and the lock permission as hex, and the codeword keeps its text.
            Integer = Int32,
            Decimal = Float,
            Real = Float,
            CV = Float,
            Number = Float,
            NumericValue = Double,
            HexUInt16 = Hexa_UInt16,
            HexByte = Hexa_Byte,
            Codeword = String_Hexa,
        }

        public enum InputKind
        {
            Standard,
            NamurVf,
            Encoder,
        }

        public enum PanelKind
        {
            Users,
            Keys,
            Tree,
            Main,
        }

        public enum WIZZARD
        {
            Pripojeni_k_zarizeni,
            Diagnostika,
            Viteje,
            DatumCas_1,
            DatumCas_2,
            DatumCas_3,
            ParametrySystemu,
            ParametryPlynomeru,
            Kompresibilita,
            ConversFactor,
            Komunikace,
            OknoServis,
            OknoVolani,
            UlozitObjemy,
            NulovaniArchivu,
        }

        public enum InputChannel
        {
            First,
            Second,
        }

        public enum ExportKind
        {
            NI,
            ReadValues,
            HTML,
            XML,
        }

        public enum EntryType
        {
            ProductionNumber,
        }

        public enum ParameterId
        {
            HS_Datum_Cas_Prepnuti,
            INFO_HESLO,
            NOVE_HESLO,
        }

        /// <summary>Key mode (1) writes the key file that MainWindow.LoadEncryptedFile reads back.</summary>
        public enum CryptoMode
        {
            Password = 0,
            Key = 1,
        }

        /// <summary>Vysledek nacteni tabulky ze souboru (MainWindow.ImportKeyFile).</summary>
        public sealed class ImportResult
        {
            public bool Success;
            public string TableName;
            public DataTable Table;
            public string FileName;
            public string Comment;
            // The comment ImportKeyFile writes, as the gas-composition and quick-button imports read it.
            public string Message => Comment;
        }

        /// <summary>Nastaveni exportu protokolu (MainWindow.ExportReportToPdf).</summary>
        public sealed class ExportSettings
        {
            public ExportKind Kind;
            public object Source;
            public List<string> Lines;
        }

        /// <summary>Hodnoty vypoctene z koeficientu rovnice (ParameterWindow.ParseFormulaCoefficients).</summary>
        public sealed class CalculationResult
        {
            public double ValueAt4mA;
            public double ValueAt20mA;
            public Telves.Comms.Core.DataFabric.PARAM.VELICINADATA Quantity;
            // The two values as the equation's coefficient boxes read them.
            public double FirstValue => ValueAt4mA;
            public double SecondValue => ValueAt20mA;
        }

        /// <summary>Nastaveni tiskove strany protokolu (zakaznik, plynomer, pristroj).</summary>
        public sealed class PageSetup
        {
            public string CustomerName;
            public string CustomerNumber;
            public string MeterType;
            public string MeterNumber;
            public string DeviceType;
            public string DeviceSerialNumber;
        }

        /// <summary>Cesty a klic editoru, ktere okna predavaji hlavnimu oknu.</summary>
        public sealed class ParamBindingsData
        {
            public string jud;
            public string jue;
            public string juf;
            public string jug;
        }

        /// <summary>Jeden archiv ke cteni: podprikaz, druh archivu a casovy rozsah.</summary>
        public sealed class ArchiveCommandItem
        {
            public Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND subCommand;
            public Telves.Comms.Core.Enums.ARCHIVETYPE archivType;
            public Telves.Comms.Core.Drivers.ElgasII.Cas_Od_Do cas_Od_Do;
        }

        // The key serial numbers that may run the MS edition with a software variant below 4:
        // none are known here, so MainWindow refuses that edition.
        public static readonly uint[] jsc = new uint[0];
        public static readonly uint[] jsd = new uint[0];

        // The values the digit combos offer (FillValueItems): the ranges 0.001 to 1000 that the
        // calculator's meter-unit dialog (CounterUnitDialog.GetRangeFactor) maps its items to.
        public static readonly double[] DigitValues = { 0.001, 0.01, 0.1, 1, 10, 100, 1000 };

        // The OEM names the status page shows by the device's OEM number (the calculator's twin
        // shows Constants.OEM_Description at the same statement).
        public static string[] OemNames => System.Array.ConvertAll((Telves.Comms.Core.Enums.OEM_Version[])System.Enum.GetValues(typeof(Telves.Comms.Core.Enums.OEM_Version)), v => Telves.Comms.Core.Constants.OEM_Description[v]);

        // The model combo's entries: the calculator's twin (ViewModes.kaz) holds none either, so
        // the combo stays empty.
        public static readonly string[] ModelNames = new string[0];

        // The form of the modem's special init string that ParseInitString accepts.
        public static readonly string SpecialInitFormat = "<SetupSoftware COM Settings>...</SetupSoftware>";

        // The tooltip of the GSM page's IP-address edit button, read off its name.
        public static readonly string sEditovatIP = "Editovat IP";

        /// <summary>
        /// The visibility of the norm page's result rows and buttons.
        /// </summary>
        public sealed class ResultRowVisibility
        {
            public System.Windows.Visibility ResidueRow = System.Windows.Visibility.Visible;
            public System.Windows.Visibility LowerRow = System.Windows.Visibility.Visible;
            public System.Windows.Visibility UpperRow = System.Windows.Visibility.Visible;
            public System.Windows.Visibility MidRow = System.Windows.Visibility.Visible;
            public System.Windows.Visibility TailRow = System.Windows.Visibility.Visible;
            public System.Windows.Visibility BaseRow = System.Windows.Visibility.Visible;
            public System.Windows.Visibility ApplyButton = System.Windows.Visibility.Visible;
            public System.Windows.Visibility ResultToggle = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Which result rows a norm mode and standard show in a view state: no piece of any version
        /// holds the table (the calculator's twin, ViewModes.kbi, is defined nowhere either), so
        /// every row and button stays shown, as the view lays them out.
        /// </summary>
        public static ResultRowVisibility GetResultRowVisibility(byte mode, byte normIndex, ViewMode viewMode)
        {
            return new ResultRowVisibility();
        }

        /// <summary>
        /// The column types the tables name by hidden strings (MainWindow.AddColumn), whose stand-in
        /// tokens name no type: each read off its columns' readers (Field&lt;int&gt; of the start
        /// counter, language and port numbers, Field&lt;string&gt; of the version and port names,
        /// Field&lt;bool&gt; of the driver's encryption flag), as GridApplication's twin table does;
        /// and "system", the gas composition's columns, which the editor's import reads as float.
        /// </summary>
        public static readonly Dictionary<string, System.Type> ColumnTypes = new Dictionary<string, System.Type>
        {
            { StringLookup.Get(-787191024), typeof(int) },
            { StringLookup.Get(-787191035), typeof(string) },
            { StringLookup.Get(-787190791), typeof(bool) },
            { "system", typeof(float) },
        };

        // Stand-in values: the names the program checks AppDomain.FriendlyName against (on .NET
        // the assembly name, without ".exe"); only the first is this program, the others never match.
        public static readonly string[] ExecutableNames = { "ParamEditorApp", "", "", "", "", "", "" };

        public static readonly string[] ProductTitles = { "ParamEditorApp", "", "", "", "", "", "" };

        public static readonly string[] InstanceNames = ExecutableNames;

        /// <summary>One single-instance mutex per executable name.</summary>
        public static readonly string[] MutexNames = { "ParamEditorApp.Instance" };

        /// <summary>Devices entered into a new archive-index table: none by default.</summary>
        public static readonly string[,] DefaultDevices = new string[0, 12];

        // Stand-in value: the passphrase that encrypts the key file in ExportFolder (SaveKeyData,
        // Key mode) and decrypts it again (MainWindow.LoadEncryptedFile).
        public const string EncKey32 = "ParamEditorApp.EncKey32";
    }
}
