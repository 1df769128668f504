// Stand-in for the device-communication library Telves.Comms: PARAM.PARAM_EXT1.

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class PARAM_EXT1 : EntityFabric
        {
            public double AdresaModulu { get; set; }
            public uint CRC_APP_Ulozene { get; set; }
            public uint CRC_APP_Vypoctene { get; set; }
            public uint CRC_LDR_Ulozene { get; set; }
            public uint CRC_LDR_Vypoctene { get; set; }
            public ulong Status { get; set; }
            public string VerzeHW { get; set; }
            public string VerzeSW { get; set; }
            public uint VyrobniCislo { get; set; }
            public double iVerzeSW { get; set; }
            /// <summary>The simple properties of the object by name.</summary>
            public Dictionary<string, object> ToDictionary()
            {
                Dictionary<string, object> d = new Dictionary<string, object>();
                foreach (System.Reflection.PropertyInfo p in GetType().GetProperties())
                {
                    if (p.GetIndexParameters().Length == 0 && (p.PropertyType.IsPrimitive || p.PropertyType.IsEnum || p.PropertyType == typeof(string))) d[p.Name] = p.GetValue(this);
                }
                return d;
            }
            public string[] StatusList { get; set; }
        }
    }
}
