// Stand-in for the device-communication library Telves.Comms: PARAM.CITACROZDILDATA, a quantity object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class CITACROZDILDATA : CITACDATA
        {
            public Telves.Comms.Core.Enums.Rozdil Rozdil { get; set; }
        }
    }
}
