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
        /// <summary>Text ids (for ResourceString.GetString) of the modem kinds, indexed by TYPMODEMU.</summary>
        public static readonly int[] TxtPoleTypModemu = TextIds(100, Enum.GetValues(typeof(TYPMODEMU)).Length + 1);
        /// <summary>Text ids of the device display languages, indexed by the language bit.</summary>
        public static readonly int[] TxtPoleJazykaPristroje = TextIds(200, 8);
        /// <summary>Text ids of the protocols.</summary>
        public static readonly Dictionary<PROTOCOLS, int> TxtPoleProtokolu = TextIdsOf<PROTOCOLS>(300);
        /// <summary>For each type, the hardware types it stands for.</summary>
        public static readonly Dictionary<TYP, TYP[]> TYPHWPrevody = new Dictionary<TYP, TYP[]>();
        /// <summary>The object types the user can add, per menu.</summary>
        public static readonly Dictionary<MENU, List<AvailableTyp>> VelicinyAvailable = new Dictionary<MENU, List<AvailableTyp>>();
        /// <summary>Factor of each unit to its base unit; the stand-in knows no conversions, so each factor is 1.</summary>
        public static readonly Dictionary<UNIT, double> DigitJednotek = PerUnit(1);
        /// <summary>Offset of each unit to its base unit; 0 for each unit in the stand-in.</summary>
        public static readonly Dictionary<UNIT, double> OffsetJednotek = PerUnit(0);
        /// <summary>Per device name, the names it carries under each OEM.</summary>
        public static readonly Dictionary<string, string[]> NameByOEM = new Dictionary<string, string[]>();

        private static Dictionary<UNIT, double> PerUnit(double value)
        {
            Dictionary<UNIT, double> d = new Dictionary<UNIT, double>();
            foreach (UNIT u in Enum.GetValues(typeof(UNIT))) d[u] = value;
            return d;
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
        public static DateTime MIN_TIME_VALUE { get; set; }
        public static int[] TxtPoleDiagnosticsE3Pom { get; set; }
        public static int[] TxtPoleModbusCasVeliciny { get; set; }
        public static int[] TxtPoleModbusGroup { get; set; }
        public static int[] TxtPoleModbusIdParamSystem { get; set; }
        public static int[] TxtPoleModbusIdParamVeliciny { get; set; }
        public static int[] TxtPoleModbusIdVeliciny { get; set; }
        public static int[] TxtPoleModbusSysVeliciny { get; set; }
        public static string COLATT { get; set; }
        public static string COLFRQ { get; set; }
        public static string COLOBJID { get; set; }
        public static string COLRODE { get; set; }
        public static string COLTYPE { get; set; }
        public static int[] DelkaStrankyArchivu { get; set; }
        public static string HEJPle { get; set; }
        public static string HusHH { get; set; }
        public static int[] HustotaVzduchu { get; set; }
        public static string IMPORTSQLName { get; set; }
        public static int[] IdPoleModbusVeliciny { get; set; }
        public static string MAPSMSPROFIL0 { get; set; }
        public static string MAPSMSPROFIL1 { get; set; }
        public static string MAPSMSPROFIL2 { get; set; }
        public static string MAPSMSPROFIL3 { get; set; }
        public static string MAPSMSPROFIL4 { get; set; }
        public static string MAPSMSPROFIL5 { get; set; }
        public static double MAX_TIME_VALUE { get; set; }
        public static int[] MaxVerzeSW { get; set; }
        public static int[] MinVerzeSW { get; set; }
        public static int[] MoznaKombinaceRegionNormaElcor3 { get; set; }
        public static bool OEMKombinaceProgramPristroj(Telves.Comms.Core.Enums.OEM_Version p1) { return default; }
        public static List<KeyValuePair<Telves.Comms.Core.Enums.OEM_Version, string>> OEM_Description { get; set; }
        public static ushort[] PeriodaCas { get; set; }
        public static int[] PrepocetHustotyPlynu { get; set; }
        public static string RamecNadpisu { get; set; }
        public static string STR_BUSC1 { get; set; }
        public static string STR_BUSC2 { get; set; }
        public static string STR_COM1 { get; set; }
        public static string STR_COM2 { get; set; }
        public static string Space { get; set; }
        public static string[] TXTPoleSStatusDIO8 { get; set; }
        public static string[] TXTPoleSStatusEDT { get; set; }
        public static string[] TXTPoleSStatusEDT129 { get; set; }
        public static string[] TXTPoleSStatusEncoderHF { get; set; }
        public static string[] TXTPoleSStatusHWElcor2 { get; set; }
        public static string[] TXTPoleSStatusPT4W { get; set; }
        public static Telves.Comms.Core.Enums.TYP TYPCITAC { get; set; }
        public static string[] TxtDateFormat { get; set; }
        public static double TxtNoObj { get; set; }
        public static int[] TxtPoleCTR_TypeDateTime { get; set; }
        public static string[] TxtPoleDSFG_Rezim { get; set; }
        public static string[] TxtPoleDSFG_TypPodpisu { get; set; }
        public static string[] TxtPoleDST { get; set; }
        public static int[] TxtPoleDatabazeExtremu { get; set; }
        public static int[] TxtPoleDatabazeNastaveni { get; set; }
        public static int[] TxtPoleDatabazeNastaveni2 { get; set; }
        public static string TxtPoleExportnoMape { get; set; }
        public static int[] TxtPoleFrekvence { get; set; }
        public static string[] TxtPoleModAutentizace { get; set; }
        public static int[] TxtPoleModbusMapa { get; set; }
        public static int[] TxtPoleModbusRW { get; set; }
        public static int[] TxtPoleModbusTyp { get; set; }
        public static int[] TxtPoleModbusVarianta { get; set; }
        public static int[] TxtPoleModbusVeliciny { get; set; }
        public static string[] TxtPoleNastaveniModCitacNahr { get; set; }
        public static double TxtPoleOfe { get; set; }
        public static int[] TxtPoleOptionPristrojModbus { get; set; }
        public static int[] TxtPolePeriodaArchivu { get; set; }
        public static string[] TxtPolePeriodaFakturacnihoArchivu { get; set; }
        public static string[] TxtPolePeriodaPosilaniRegistrDiagn { get; set; }
        public static int[] TxtPoleTypModemuMapaVolani { get; set; }
        public static string[] TxtPoleTypOkna { get; set; }
        public static string[] TxtPoleTypPlynomeru { get; set; }
        public static string[] TxtPoleVyznamPrepinace { get; set; }
        public static int[] TxtPovolenyModbusAdrRozsah { get; set; }
        public static string[] TxtPrepocetHustoty { get; set; }
        public static string[] TxtPrepocetSpalnehoTepla { get; set; }
        public static string[] TxtREGIONPOUZITI { get; set; }
        public static string VEJPle { get; set; }
        public static string Ws { get; set; }
        public static string endLine { get; set; }
        public static string fileSeparator { get; set; }
        public static int[] sTYPOPERACE { get; set; }
        public const string LineBreak = "\r\n";
        public const string SpaceBreak = " ";
        /// <summary>Format strings of the library.</summary>
        public const string MscFH = "0.###";
        public const string APOBJCODE = "X2";
        public const string TXTNumber = "{0}";
        public const string TxtBuilder5 = "D5";
        public static int[] TxtPoleModbusIdNastaveniNap { get; set; }
        public static int[] TxtPoleModbusIdParamGlobalni { get; set; }
        public static int[] TxtPoleModbusIdParamTerminalu { get; set; }
    }
}
