// Stand-in for the device-communication library Telves.Comms: Constants, the constant tables of the device data model (text ids, speeds, type maps).

using System;
using System.Collections.Generic;
using static Telves.Comms.Core.Enums;

namespace Telves.Comms.Core
{
    public static class Constants
    {
        /// <summary>Serial speeds in Bd; the index is the speed code that the device stores.</summary>
        public static readonly int[] Rychlosti = { 0, 300, 600, 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200 };
        /// <summary>Text keys (for ResourceString.GetString) of the modem kinds, indexed by TYPMODEMU.</summary>
        public static readonly string[] TxtPoleTypModemu = Tokens("TxtPoleTypModemu", (int)System.Linq.Enumerable.Max(Enum.GetValues<TYPMODEMU>()) + 1);
        /// <summary>Text keys of the device display languages, indexed by the language bit.</summary>
        public static readonly string[] TxtPoleJazykaPristroje = Tokens("TxtPoleJazykaPristroje", 8);
        /// <summary>Text ids of the protocols.</summary>
        public static readonly Dictionary<PROTOCOLS, int> TxtPoleProtokolu = TextIdsOf<PROTOCOLS>(300);
        /// <summary>For each type, the hardware types it stands for.</summary>
        public static readonly Dictionary<TYP, TYP[]> TYPHWPrevody = new Dictionary<TYP, TYP[]>();
        /// <summary>The object types the user can add, per menu.</summary>
        public static readonly Dictionary<MENU, List<AvailableTyp>> VelicinyAvailable = System.Linq.Enumerable.ToDictionary(System.Linq.Enumerable.Distinct(Enum.GetValues<MENU>()), m => m, m => new List<AvailableTyp>());
        /// <summary>Factor of each unit to its base unit; the stand-in knows no conversions, so each factor is 1.</summary>
        public static readonly Telves.Comms.Core.DataFabric.PARAM.TABULKAJEDNOTEK DigitJednotek = new Telves.Comms.Core.DataFabric.PARAM.TABULKAJEDNOTEK(1);
        /// <summary>Offset of each unit to its base unit; 0 for each unit in the stand-in.</summary>
        public static readonly Telves.Comms.Core.DataFabric.PARAM.TABULKAJEDNOTEK OffsetJednotek = new Telves.Comms.Core.DataFabric.PARAM.TABULKAJEDNOTEK(0);
        /// <summary>Per device name, the names it carries under each OEM.</summary>
        public static readonly OemNameTable NameByOEM = new OemNameTable();

        private static string[] Tokens(string name, int count)
        {
            string[] t = new string[count];
            for (int i = 0; i < count; i++) t[i] = name + "_" + i;
            return t;
        }

        private static Dictionary<OEM_Version, string> DescribeOem()
        {
            Dictionary<OEM_Version, string> list = new Dictionary<OEM_Version, string>();
            foreach (OEM_Version v in Enum.GetValues(typeof(OEM_Version))) list[v] = v.ToString();
            return list;
        }

        private static Dictionary<T, string> KeysOf<T>(string name) where T : struct, Enum
        {
            Dictionary<T, string> keys = new Dictionary<T, string>();
            foreach (T v in Enum.GetValues(typeof(T))) keys[v] = name + "_" + v;
            return keys;
        }

        private static int[] TextIds(int first, int count)
        {
            int[] ids = new int[count];
            for (int i = 0; i < count; i++) ids[i] = first + i;
            return ids;
        }

        private static Dictionary<T, int> TextIdsOf<T>(int first) where T : struct, Enum
        {
            Dictionary<T, int> ids = new Dictionary<T, int>();
            foreach (T v in Enum.GetValues(typeof(T))) ids[v] = first + Convert.ToInt32(v);
            return ids;
        }
        public static DateTime MIN_TIME_VALUE { get; set; } = new DateTime(2000, 1, 1);
        /// <summary>Resource keys of the names of the ELCOR3 diagnostic modes.</summary>
        public static Dictionary<DIAGNOSTIC_MODE_E3, string> TxtPoleDiagnosticsE3Pom { get; set; } = KeysOf<DIAGNOSTIC_MODE_E3>("TxtPoleDiagnosticsE3Pom");
        public static string[] TxtPoleModbusCasVeliciny { get; set; } = Tokens("TxtPoleModbusCasVeliciny", 64);
        public static string[] TxtPoleModbusGroup { get; set; } = Tokens("TxtPoleModbusGroup", 64);
        public static string[] TxtPoleModbusIdParamSystem { get; set; } = Tokens("TxtPoleModbusIdParamSystem", 64);
        public static string[] TxtPoleModbusIdParamVeliciny { get; set; } = Tokens("TxtPoleModbusIdParamVeliciny", 64);
        public static string[] TxtPoleModbusIdVeliciny { get; set; } = Tokens("TxtPoleModbusIdVeliciny", 64);
        public static string[] TxtPoleModbusSysVeliciny { get; set; } = Tokens("TxtPoleModbusSysVeliciny", 64);
        public static string COLATT { get; set; } = "COLATT";
        public static string COLFRQ { get; set; } = "COLFRQ";
        public static string COLOBJID { get; set; } = "COLOBJID";
        public static string COLRODE { get; set; } = "COLRODE";
        public static string COLTYPE { get; set; } = "COLTYPE";
        public static int[] DelkaStrankyArchivu { get; set; } = new int[64];
        public static string HEJPle { get; set; } = "HEJPle";
        public static string HusHH { get; set; } = "HusHH";
        public static double[] HustotaVzduchu { get; set; } = new double[16];
        public static string IMPORTSQLName { get; set; } = "IMPORTSQLName";
        /// <summary>The types, each once (a number under several names is one type).</summary>
        public static TYP[] IdPoleModbusVeliciny { get; set; } = new List<TYP>(new SortedSet<TYP>((TYP[])Enum.GetValues(typeof(TYP)))).ToArray();
        public static string MAPSMSPROFIL0 { get; set; } = "MAPSMSPROFIL0";
        public static string MAPSMSPROFIL1 { get; set; } = "MAPSMSPROFIL1";
        public static string MAPSMSPROFIL2 { get; set; } = "MAPSMSPROFIL2";
        public static string MAPSMSPROFIL3 { get; set; } = "MAPSMSPROFIL3";
        public static string MAPSMSPROFIL4 { get; set; } = "MAPSMSPROFIL4";
        public static string MAPSMSPROFIL5 { get; set; } = "MAPSMSPROFIL5";
        public static DateTime MAX_TIME_VALUE { get; set; } = new DateTime(2099, 12, 31);
        public static int[] MaxVerzeSW { get; set; } = new int[64];
        public static int[] MinVerzeSW { get; set; } = new int[64];
        /// <summary>Whether a conversion standard may be used in a region (region, standard): the table PARAM.KONST holds.</summary>
        public static bool[,] MoznaKombinaceRegionNormaElcor3 { get { return Telves.Comms.Core.DataFabric.PARAM.KONST.MoznaKombinaceRegionNormaElcor3; } }
        /// <summary>Whether the program may work with a device of the OEM variant: any variant the library knows.</summary>
        public static bool OEMKombinaceProgramPristroj(OEM_Version oem)
        {
            return Enum.IsDefined(typeof(OEM_Version), oem);
        }
        public static Dictionary<OEM_Version, string> OEM_Description { get; set; } = DescribeOem();
        /// <summary>The measuring periods offered, in seconds; the sixth (index 5) is 30 s, the period three editors raise a port's period to while naming the label of index 5 (CalculatorApp ParameterEditorWindow.CheckBoxes.cs:274-275, GridApplication ParameterWindow.OptionChecks.cs:358-361, ParamEditor ParameterWindow.OptionCheckBoxes.cs:331-332).</summary>
        public static ushort[] PeriodaCas { get; set; } = { 1, 2, 5, 10, 15, 30, 60, 120, 300, 600, 900, 1800, 3600 };
        public static double[] PrepocetHustotyPlynu { get; set; } = new double[16];
        public static string RamecNadpisu { get; set; } = "{0}";
        public static string STR_BUSC1 { get; set; } = "BusC1";
        public static string STR_BUSC2 { get; set; } = "BusC2";
        public static string STR_COM1 { get; set; } = "COM1";
        public static string STR_COM2 { get; set; } = "COM2";
        public static string Space { get; set; } = " ";
        public static string[] TXTPoleSStatusDIO8 { get; set; } = Tokens("TXTPoleSStatusDIO8", 16);
        public static string[] TXTPoleSStatusEDT { get; set; } = Tokens("TXTPoleSStatusEDT", 16);
        public static string[] TXTPoleSStatusEDT129 { get; set; } = Tokens("TXTPoleSStatusEDT129", 16);
        public static string[] TXTPoleSStatusEncoderHF { get; set; } = Tokens("TXTPoleSStatusEncoderHF", 16);
        public static string[] TXTPoleSStatusHWElcor2 { get; set; } = Tokens("TXTPoleSStatusHWElcor2", 16);
        public static string[] TXTPoleSStatusPT4W { get; set; } = Tokens("TXTPoleSStatusPT4W", 16);
        public static TYP TYPCITAC { get; set; } = TYP.CITAC;
        public static string[] TxtDateFormat { get; set; } = Tokens("TxtDateFormat", 16);
        public static string TxtNoObj { get; set; } = ResourceString.GetString("TxtNoObj");
        public static string[] TxtPoleCTR_TypeDateTime { get; set; } = Tokens("TxtPoleCTR_TypeDateTime", 64);
        public static string[] TxtPoleDSFG_Rezim { get; set; } = Tokens("TxtPoleDSFG_Rezim", 16);
        public static string[] TxtPoleDSFG_TypPodpisu { get; set; } = Tokens("TxtPoleDSFG_TypPodpisu", 16);
        public static string[] TxtPoleDST { get; set; } = Tokens("TxtPoleDST", 16);
        public static string[] TxtPoleDatabazeExtremu { get; set; } = Tokens("TxtPoleDatabazeExtremu", 64);
        public static string[] TxtPoleDatabazeNastaveni { get; set; } = Tokens("TxtPoleDatabazeNastaveni", 64);
        public static string[] TxtPoleDatabazeNastaveni2 { get; set; } = Tokens("TxtPoleDatabazeNastaveni2", 64);
        public static string TxtPoleExportnoMape { get; set; } = "TxtPoleExportnoMape";
        public static string[] TxtPoleFrekvence { get; set; } = Tokens("TxtPoleFrekvence", 64);
        public static string[] TxtPoleModAutentizace { get; set; } = Tokens("TxtPoleModAutentizace", 16);
        public static string[] TxtPoleModbusMapa { get; set; } = Tokens("TxtPoleModbusMapa", 64);
        public static string[] TxtPoleModbusRW { get; set; } = Tokens("TxtPoleModbusRW", 64);
        public static string[] TxtPoleModbusTyp { get; set; } = Tokens("TxtPoleModbusTyp", 64);
        public static string[] TxtPoleModbusVarianta { get; set; } = Tokens("TxtPoleModbusVarianta", 64);
        public static string[] TxtPoleModbusVeliciny { get; set; } = Tokens("TxtPoleModbusVeliciny", 64);
        public static string[] TxtPoleNastaveniModCitacNahr { get; set; } = Tokens("TxtPoleNastaveniModCitacNahr", 16);
        public static string TxtPoleOfe { get; set; } = ResourceString.GetString("TxtPoleOfe");
        public static string[] TxtPoleOptionPristrojModbus { get; set; } = Tokens("TxtPoleOptionPristrojModbus", 64);
        /// <summary>Text keys of the periods, index by index with PeriodaCas (the period boxes list these and write PeriodaCas at the chosen index).</summary>
        public static string[] TxtPolePeriodaArchivu { get; set; } = Tokens("TxtPolePeriodaArchivu", PeriodaCas.Length);
        public static string[] TxtPolePeriodaFakturacnihoArchivu { get; set; } = Tokens("TxtPolePeriodaFakturacnihoArchivu", 16);
        public static string[] TxtPolePeriodaPosilaniRegistrDiagn { get; set; } = Tokens("TxtPolePeriodaPosilaniRegistrDiagn", 16);
        public static string[] TxtPoleTypModemuMapaVolani { get; set; } = Tokens("TxtPoleTypModemuMapaVolani", 64);
        public static string[] TxtPoleTypOkna { get; set; } = Tokens("TxtPoleTypOkna", (int)System.Linq.Enumerable.Max(Enum.GetValues<TYPOKNA>()) + 1);
        public static string[] TxtPoleTypPlynomeru { get; set; } = Tokens("TxtPoleTypPlynomeru", 16);
        public static string[] TxtPoleVyznamPrepinace { get; set; } = Tokens("TxtPoleVyznamPrepinace", 16);
        public static string[] TxtPovolenyModbusAdrRozsah { get; set; } = Tokens("TxtPovolenyModbusAdrRozsah", 64);
        public static string[] TxtPrepocetHustoty { get; set; } = Tokens("TxtPrepocetHustoty", 16);
        public static string[] TxtPrepocetSpalnehoTepla { get; set; } = Tokens("TxtPrepocetSpalnehoTepla", 16);
        /// <summary>The factor of each calorific-value conversion of TxtPrepocetSpalnehoTepla: the stand-in knows no reference conditions, so each keeps the value (1).</summary>
        public static double[] PrepocetSpalnehoTepla { get; set; } = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Repeat(1.0, 16));
        public static string[] TxtREGIONPOUZITI { get; set; } = Tokens("TxtREGIONPOUZITI", 16);
        public static string VEJPle { get; set; } = "VEJPle";
        public static string Ws { get; set; } = " ";
        public static string endLine { get; set; } = "\r\n";
        public static string fileSeparator { get; set; } = System.IO.Path.DirectorySeparatorChar.ToString();
        public static int[] sTYPOPERACE { get; set; } = TextIds(2600, 64);
        public const string LineBreak = "\r\n";
        public const string SpaceBreak = " ";
        /// <summary>Format strings of the library.</summary>
        public const string MscFH = "{0:0.###}";
        public const string APOBJCODE = "X2";
        public const string TXTNumber = "{0}";
        public const string TxtBuilder5 = "D5";
        public static int TxtPoleModbusIdNastaveniNap { get; set; } = 2700;
        public static int TxtPoleModbusIdParamGlobalni { get; set; } = 2800;
        public static int TxtPoleModbusIdParamTerminalu { get; set; } = 2900;
        public static Telves.Comms.Core.DataFabric.PARAM.VLASTNOSTITYPU DejVlastnostiTypu(TYP typ) => Telves.Comms.Core.DataFabric.PARAM.DejVlastnostiTypu(typ);
    }
}
