// Stand-in for the device-communication library Telves.Comms: PARAM.PORADIZOBRAZENI.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public partial class PORADIZOBRAZENI
        {
            public PORADIZOBRAZENI.PORADIZOBRAZENINODE[] PolePoradiZobrazeni { get; set; }
        }
    }
}
