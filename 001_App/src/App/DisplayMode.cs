// The program's own container of small kinds, records and fixed values that the windows of namespace App
// name as DisplayMode.X; each member holds only what its callers use.
using System;
using System.Windows;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;

namespace App
{
    public static partial class DisplayMode
    {
        public enum AnalogInputKind
        {
            First,
            Second,
            TLAK,
            DIFTLAK
        }

        public enum ArchiveKind
        {
            // The archive window hides the grid at this value's position among its tabs
            // (HideArchiveGrid), so each value is that tab's index: the order in which the
            // window's erase handler lists them, tab 13 (communication) having no grid.
            Type1 = 0,
            Type3 = 1,
            Alarms = 2,
            Type4 = 3,
            Type0 = 4,
            Type6 = 5,
            Type7 = 6,
            Type2 = 7,
            Type8 = 8,
            Type10 = 9,
            Archive = 10,
            Type5 = 11,
            Type13 = 12,
            Type14 = 14,
            Type15 = 15,
            // The date range dialog's choice (DateRangeDialog.Output.Kind), which its readers name
            // variously: 0 the whole archive, 1 the range of its pickers, 2 what the stored
            // reading info gives (MainWindow's import reads 0 and 1 by number).
            Ok = 1,
            Full = 0,
            Interval = 1,
            Incremental = 2,
            Ostatni = 3,
            OD_DO_COMMUNICATION_INTERVAL_NONE = 0,
            OD_DO_COMMUNICATION_INTERVAL_USER = 1,
            OD_DO_COMMUNICATION_INTERVAL_ALL_CURRENT = 2
        }

        public enum Cancel
        {
            Ethernet,
            dje_zGK6PY2CKM7FG8YT6ZLT2H,
            PED,
            MDL_,
            Tree,
            Service,
            READERSETUP,
            Expert,
            AKTUALIZACE,
            Legacy,
            LegacyBasic,
            GasMeasurement,
            QUATERO,
            PT_DTP,
            PT_RNZ,
            Limited,
            Standard,
            Professional,
            Parametrization,
            Online,
            Offline,
            S3_upgrade_plynomer,
            S4_pair_UpgradeUS,
            CONFY3,
            Partial,
            UKRAJINA,
            Comtrade,
            Second,
            Simulation,
            Open,
            Existing,
            New,
            List,
            MODE_VELIKOST_PRUTOKU_VSTUP_GAS
        }

        public enum ConfigMode
        {
            Status,
            Archive,
            GPRS,
            Diagnostics,
            Info,
            Connection,
            Password,
            Parameters,
            Keys,
            WizardButton,
            E3Modules,
            Stability,
            Time,
            DBfile,
            DTfile,
            Setting,
            SettingFactory,
            POPUP_PRIJEM_KANALU,
            POPUP_INFO,
            BRB_SET,
            EMC_SET,
            IAC_SET,
            SPA_SET,
            Data,
            ParameterEditor,
            VzdyNovaReceptura,
            CLASSIC,
            ATM,
            SouborPristroj,
            Okamzite,
            wMONITORING_ZTRATA_KOMUNIKACE,
            wMONITORING_DC_POPLACH,
            wMONITORING_AC_POPLACH,
            wMONITORING_PRICITAT,
            wMONITORING_DC_ODECIST,
            wMONITORING_WAIT,
            wMONITORING_AKTIVITA,
            OPET_PRICITAVANI,
            wMONITORING_RAM_MEM,
            wMONITORING_RELE_OFF,
            wMONITORING_RELE_ON,
            wMONITORING_KONTROLA_HM,
            wMONITORING_TEPLEJ_VYPNI,
            wMONITORING_POP_NA_ODPOR,
            wMONITORING_AC_ODECIST,
            wMONITORING_OPSALA,
            eAlarms,
            eScada,
            neznamaVerze
        }

        public enum ConnectionMode
        {
            _AnsyncCopyAndInit,
            FiremniZalozec,
            Světový,
            Servis,
            Remote,
            Connected,
            HigVgCM,
            OrigoMovar,
            ActiveClear,
            DRASATIX,
            TrIoMatic,
            TrIoFerro,
            OrigoNastavitelnyClear
        }

        public enum Create2
        {
            INFO_HESLO,
            NOVE_HESLO,
            D4_Zadat_Hodnotu_WobbeCislo,
            D1_Zadat_VyrobniCislo,
            D2_Zadat_Adresu,
            D3_Zadat_WobbeKonstantu
        }

        // One list under two sets of names (AddEquation's modes, cast from 0-2 in ParameterWindow.ComboSelection,
        // and GetDisplayLabel's parts; Configuration's NameFormat N_0-N_3 at the same calls).
        public enum EquationPart
        {
            Current,
            Operand1,
            Operand2,
            Operand3,
            add_1 = Current,
            edit_2 = Operand1,
            copy_3 = Operand2,
            MOTOR = Operand3
        }

        // Callers combine members with |, so each is its own bit.
        public enum FeatureFlag
        {
            SetupParameters = 1 << 0,
            CryptKeysFabricSaveLoad = 1 << 1,
            MP_SW = 1 << 2,
            MP_MC = 1 << 3,
            Security = 1 << 4,
            Administrace = 1 << 5,
            Configuration = 1 << 6,
            Basic = 1 << 7,
            Standard = 1 << 8,
            FactorySettings = 1 << 9,
            FactoryCalibration = 1 << 10,
            FactoryFirmware = 1 << 11,
            FactoryService = 1 << 12,
            Development = 1 << 13,
            DevelopmentRole = 1 << 14,
            Partner = 1 << 15,
            FactoryHasp = 1 << 16,
            JE_HLAVNI_KOM = 1 << 17,
            Kalendare = 1 << 18,
            programming_mode = 1 << 19,
            PlnyBunker30DT = 1 << 20,
            OneLineView = 1 << 21,
            Table = 1 << 22
        }

        public enum FieldIndex
        {
            // First, so value 0 (the tariff window's number boxes pass (FieldIndex)0 and read the
            // value back as int) parses as int.
            Int,
            Double,
            Float,
            IpAddressWithPort,
            IpAddress,
            Byte,
            SByte,
            Char,
            SN_2_297_Hex,
            INT,
            T_UInt32,
            T_Float,
            Decimal,
            RecordCount,
            T_Int32,
            UnsignedNumber,
            Short,
            UInt,
            UShort,
            HexByte,
            HexUShort,
            HexUInt,
            Alphanumeric,
            Endpoint,
            // The names the callers give the kinds ValidateTextBox reads, each parsed as the type
            // its callers cast to, as the twin windows parse the same boxes: the serial numbers,
            // PLMN and DLMS times as UInt32, the timeout, status and password boxes as int, the
            // port, address and time boxes as UInt16, the archive battery rate, the analog range
            // and the readings' edited value as double, the tap change as byte, the CRC seed and
            // the lock permission as hex (the twins show them so), and the codeword keeps its text.
            SerialNumber = UInt,
            UInt32 = UInt,
            Integer = Int,
            None = Int,
            UInt16 = UShort,
            Nastaveni = Double,
            Number = Double,
            AplikacniParametry = Double,
            zadanaZmena = Byte,
            Hex16 = HexUShort,
            BinaryByte = HexByte,
            Codeword = Alphanumeric
        }

        public enum FileOperation
        {
            Apply,
            Reset,
            ANCHORED_FROM_FILE_UNANCHORED_FROM_DEVICE
        }

        public enum FormatKind
        {
            Excel,
            Report
        }

        public enum InputMode
        {
            nikde,
            NAMUR_VF,
            Wng_Encoder
        }

        public enum MarketKind
        {
            ENRON,
            NATURGAS,
            ITCFRANCE,
            SPANELSKO_GASNATURAL,
            ZADNE
        }

        public enum PanelKind
        {
            Search,
            formDRZENI
        }

        /// <summary>
        /// Where the parameter window's tree came from; the edit button's dispatcher names the same
        /// three values read (device content), write (file) and embedded test (binary data).
        /// </summary>
        public enum SourceKind
        {
            Content,
            File,
            Binary
        }

        public enum StartMode
        {
            MapInc,
            MapCubing,
            MapGridLine,
            MapCompVal,
            MapRDG,
            MapSat,
            MapCompCast,
            MapCompGeoLok,
            MapCompImpUDal,
            MapArchive,
            nastavenEditBloku
        }

        public enum TYPYPRIPOJENI_MODEM
        {
            RS232RS485,
            XBEE,
            RS232RS485_XBEE
        }

        public enum TestTypes
        {
            Wet,
            Dry
        }

        public enum WIZZARD
        {
            ParametryPlynomeru,
            Viteje,
            Pripojeni_k_zarizeni,
            DatumCas_1,
            DatumCas_2,
            DatumCas_3,
            ParametrySystemu,
            Kompresibilita,
            ConversFactor,
            Komunikace,
            OknoServis,
            OknoVolani,
            UlozitObjemy,
            NulovaniArchivu,
            Diagnostika
        }

        /// <summary>
        /// The port list's connection type as the device views pass it; RefreshPortList reads the
        /// same three values as TYPYPRIPOJENI_MODEM.
        /// </summary>
        public enum ConnectionType
        {
            PRUTOK,
            IMPULZY,
            GEO
        }

        /// <summary>
        /// The visibility of the eight unit panels of the gas-composition page.
        /// </summary>
        public struct UnitPanels
        {
            public System.Windows.Visibility FireWobbePanel;
            public System.Windows.Visibility HeatingValuePanel;
            public System.Windows.Visibility DensityPanel;
            public System.Windows.Visibility VirialCoefPanel;
            public System.Windows.Visibility SlopeToWobbePanel;
            public System.Windows.Visibility WobbeConstPanel;
            public System.Windows.Visibility MolarWeightPanel;
            public System.Windows.Visibility ThirdTogglePanel;
        }

        /// <summary>
        /// Which unit panels a norm shows for the objects present and the device mode. No version
        /// holds the rule: every panel stays shown.
        /// </summary>
        public static UnitPanels UnitRule(byte index, byte normIndex, Cancel device)
        {
            UnitPanels panels = new UnitPanels();
            panels.FireWobbePanel = System.Windows.Visibility.Visible;
            panels.HeatingValuePanel = System.Windows.Visibility.Visible;
            panels.DensityPanel = System.Windows.Visibility.Visible;
            panels.VirialCoefPanel = System.Windows.Visibility.Visible;
            panels.SlopeToWobbePanel = System.Windows.Visibility.Visible;
            panels.WobbeConstPanel = System.Windows.Visibility.Visible;
            panels.MolarWeightPanel = System.Windows.Visibility.Visible;
            panels.ThirdTogglePanel = System.Windows.Visibility.Visible;
            return panels;
        }
    }
}
