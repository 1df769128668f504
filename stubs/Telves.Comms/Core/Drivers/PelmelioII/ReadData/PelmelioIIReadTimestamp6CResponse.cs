// Stand-in for the device-communication library Telves.Comms: PelmelioII.ReadData.PelmelioIIReadTimestamp6CResponse, the answer of a PELMELIO II device to the timestamp read: its time, its security information and whether the loader runs.

using Telves.Comms.Core.DataFabric;

namespace Telves.Comms.Core.Drivers
{
    public static partial class PelmelioII
    {
        public static partial class ReadData
        {
            public class PelmelioIIReadTimestamp6CResponse
            {
                public DATETIMEFabric Time { get; set; }

                public INFORMACE_ZABEZPECENY_PRISTROJ InformaceZabezpeceniPristroj { get; set; }

                public bool jeLoader { get; set; }
            }
        }
    }
}
