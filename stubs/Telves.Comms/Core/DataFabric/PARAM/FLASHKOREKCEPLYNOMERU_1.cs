// Stand-in for the device-communication library Telves.Comms: PARAM.FLASHKOREKCEPLYNOMERU_1.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class FLASHKOREKCEPLYNOMERU_1 : FLASHKOREKCEPLYNOMERU
        {
            public FLASHKOREKCEPLYNOMERU_1()
            {
            }

            public FLASHKOREKCEPLYNOMERU_1(string soubor, object zarizeni, int index) : base(soubor, zarizeni, index)
            {
            }
        }
    }
}
