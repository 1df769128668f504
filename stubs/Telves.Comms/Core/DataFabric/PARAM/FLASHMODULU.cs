// Stand-in for the device-communication library Telves.Comms: PARAM.FLASHMODULU, a module memory block read from a device (Data with its checks).

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class FLASHMODULU
        {
            public ADRESATYPCISLO AdresaOkamzitychHodnot { get; set; } = new ADRESATYPCISLO();
            public bool CRC_OK { get; set; }
            public int DigitDostaveni { get; set; }
            public int OfsetDostaveni { get; set; }
            public bool SignFactory_OK { get; set; }
            public bool SignService_OK { get; set; }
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
            public byte[] Data { get; set; }
        }
    }
}
