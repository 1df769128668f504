// Stand-in for the device-communication library Telves.Comms: PARAM.ELCOR2DATA, a quantity object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class ELCOR2DATA : DISPLAYDATA
        {
            public string Heslo { get; set; }
            public int IdHesla { get; set; }
        }
    }
}
