// The hidden namespace e of the parameter page's build (DetailPage): the enums of the Configuration
// version's ViewModes (App.Configuration.ViewModes) that the page's members use, under this build's
// names where its code names them (ai: the page's section, z: the access level).
using System.Windows;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace e
{
    public enum ai
    {
        Info,
        Report,
        Systems,
        IONs,
        Value,
        Values,
        DI_DO,
        Diagnoza,
        Expanders,
        LogBooks,
    }

    public enum z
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
        Konfigurace,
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

    public static partial class ViewModes
    {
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

        public enum ViewMode
        {
            All,
            GS,
            GC,
            Mírné,
        }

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

        public struct CalibrationResult
        {
            public double Min;
            public double Max;
            public VELICINADATA Quantity;
        }

        /// <summary>
        /// Which rows of the counter's mode panel show for a counter mode, a standard and an access
        /// level. No version holds the rule, so every row shows.
        /// </summary>
        public struct RowVisibility
        {
            public Visibility kcy;
            public Visibility kcz;
            public Visibility kda;
            public Visibility kdb;
            public Visibility kdc;
            public Visibility kdd;
            public Visibility kde;
            public Visibility kdf;
        }

        public static RowVisibility kbi(byte counterMode, byte standardIndex, z access)
        {
            return new RowVisibility();
        }

        // The display names of the values list (no version holds them).
        public static string[] kaz = new string[0];

        // The values of the scale list (no version holds them).
        public static double[] kbg = new double[0];

        public static string kbd = "Skbd";

        public static string InitFormatHint = "SInitFormatHint";
            // The filters of the Modbus map check (as the Configuration program's ViewModes).
        public enum FilterKind
        {
            Vse,
            Chyby,
            Duplicity,
        }

        // One row of the Modbus map check list; the list binds to these names.
        public sealed class MapRow : System.ICloneable
        {
            public string Typ { get; set; }
            public string Oznaceni { get; set; }
            public string Nazev { get; set; }
            public string Adresa { get; set; }
            public string Delka { get; set; }
            public string dje_q8EL962L8TVFRATMXQVDZJBWS4Z_ejd { get; set; }
            public string dje_qYHE5XHDLYX7N9ELHQVC98UZM6Q_ejd { get; set; }

            public object Clone()
            {
                return MemberwiseClone();
            }
        }
    }
}
