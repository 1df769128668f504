// Stand-in for the device-communication library Telves.Comms: PARAM.PRUTOKPREPDATA, a quantity object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class PRUTOKPREPDATA : VELICINADIGITYFLOATDATA
        {
            public ADRESATYPCISLO AdresaDatPrutoku_CitacePrep { get; set; } = new ADRESATYPCISLO();
            public bool Bit_PrutokUNI { get; set; }
            public void VypoctiPrutokPrepZakladniDigit()
            {
                PARAM.VypoctiPrutokPrepZakladniDigit(this);
            }
        }
    }
}
