// Stand-in for the device-communication library Telves.Comms: PARAM.PRUTOKPREPDATA, a quantity object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class PRUTOKPREPDATA : VELICINADIGITYFLOATDATA
        {
            public Telves.Comms.Core.DataFabric.PARAM.ADRESATYPCISLO AdresaDatPrutoku_CitacePrep { get; set; }
            public bool Bit_PrutokUNI { get; set; }
            public void VypoctiPrutokPrepZakladniDigit()
            {
                PARAM.VypoctiPrutokPrepZakladniDigit(this);
            }
        }
    }
}
