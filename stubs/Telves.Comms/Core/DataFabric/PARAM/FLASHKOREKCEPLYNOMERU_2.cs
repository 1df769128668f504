// Stand-in for the device-communication library Telves.Comms: PARAM.FLASHKOREKCEPLYNOMERU_2.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class FLASHKOREKCEPLYNOMERU_2 : FLASHKOREKCEPLYNOMERU
        {
            public double KorekceDigit { get; set; }
            public double Digit { get; set; }
            public byte TypPlynomeru { get; set; }
            public FLASHKOREKCEPLYNOMERU_2()
            {
            }

            public FLASHKOREKCEPLYNOMERU_2(string soubor, object zarizeni, int index) : base(soubor, zarizeni, index)
            {
            }
        }
    }
}
