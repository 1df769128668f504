// Stand-in for the device-communication library Telves.Comms: PARAM.DSFGKLIENTDATA, an object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class DSFGKLIENTDATA : OBJEKTCISLODATA
        {
            public int Bit_Rezim { get; set; }
            public int Bit_TypPodpisu { get; set; }
            public ushort CRC_seed { get; set; }
            public string Codeword1 { get; set; }
            public string Codeword2 { get; set; }
            public ushort GPRS_maxPaketSize { get; set; }
            public string busIdentification { get; set; }
            public byte[] Codeword1Raw { get; set; }
            public byte[] Codeword2Raw { get; set; }
            public byte[] busIdentificationRaw { get; set; }
            public byte[][] ZentraleIDRaw { get; set; }
            public byte[][] archGroupNamesRaw { get; set; }
            public string[] ZentraleID { get; set; }
            public string[] archGroupNames { get; set; }
            public char[] instE_addresses { get; set; }
        }
    }
}
