// Stand-in for the device-communication library Telves.Comms: the table behind Constants.NameByOEM (per device name, the name it carries under each OEM, indexed by the OEM_Version number). The stand-in holds no names: a name it does not hold reads as empty under every OEM, as the callers' "no name" case.

using System;
using System.Collections.Generic;
using System.Linq;
using static Telves.Comms.Core.Enums;

namespace Telves.Comms.Core
{
    public sealed class OemNameTable : Dictionary<string, string[]>
    {
        public new string[] this[string name]
        {
            get
            {
                string[] names;
                if (name != null && TryGetValue(name, out names))
                {
                    return names;
                }
                return Enumerable.Repeat(string.Empty, Enum.GetValues(typeof(OEM_Version)).Cast<int>().Max() + 1).ToArray();
            }
            set { base[name] = value; }
        }
    }
}
