// Stand-in for the device-communication library Telves.Comms: PARAM.INFORMACEARCHIVU, the description of one archive in a Modbus map (PARAM.MODBUSMAPADATA.InformaceArchiv).

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class INFORMACEARCHIVU
        {
            public int PocetZaznamu { get; set; }
        }
    }
}
