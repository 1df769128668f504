// Stand-in for the device-communication library Telves.Comms: SCADA_item, one SCADA export item.

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public class SCADA_item : EntityFabric
    {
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
    }
}
