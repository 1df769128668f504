// Stand-in for the device-communication library Telves.Comms: PARAM.PORADIZOBRAZENI.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public partial class PORADIZOBRAZENI
        {
            public Telves.Comms.Core.DataFabric.PARAM.PORADIZOBRAZENI.PORADIZOBRAZENINODE[] PolePoradiZobrazeni { get; set; }
        }
    }
}
