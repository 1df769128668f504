// Stand-in for the device-communication library Telves.Comms: PARAM.TLAKELGASDATA, a quantity object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class TLAKELGASDATA : DISPLAYDATA
        {
            public uint VyrobniCislo { get; set; }
        }
    }
}
