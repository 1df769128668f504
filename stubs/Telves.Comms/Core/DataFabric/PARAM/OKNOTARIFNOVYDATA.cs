// Stand-in for the device-communication library Telves.Comms: PARAM.OKNOTARIFNOVYDATA, an object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class OKNOTARIFNOVYDATA : OBJEKTCISLODATA
        {
            public void Align() { }
            public Telves.Comms.Core.DataFabric.PARAM.RADKYOKENTARIF[] RadkyOkenTarif { get; set; }
        }
    }
}
