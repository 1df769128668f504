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
    }
}
