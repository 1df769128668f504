// Stand-in for the device-communication library Telves.Comms: PARAM.CITACDATA, a quantity object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class CITACDATA : VELICINADATA
        {
            public string DigitZakladni { get; set; }
            public string MaxPrutok { get; set; }
            public string VyrobniCisloPlynomeru { get; set; }
        }
    }
}
