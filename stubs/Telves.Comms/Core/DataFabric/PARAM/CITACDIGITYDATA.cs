// Stand-in for the device-communication library Telves.Comms: PARAM.CITACDIGITYDATA, a quantity object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class CITACDIGITYDATA : CITACDATA
        {
            public new double DigitZobrazeni { get; set; }
        }
    }
}
