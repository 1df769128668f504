// Stand-in for the device-communication library Telves.Comms: PARAM.DSFGKLIENTDATA, an object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class DSFGKLIENTDATA : OBJEKTCISLODATA
        {
            public Telves.Comms.Core.Enums.DSFG_Rezim Bit_Rezim { get; set; }
            public Telves.Comms.Core.Enums.DSFG_TypPodpisu Bit_TypPodpisu { get; set; }
            public ushort CRC_seed { get; set; }
            public string Codeword1 { get; set; }
            public string Codeword2 { get; set; }
            public ushort GPRS_maxPaketSize { get; set; }
            public string busIdentification { get; set; }
            public byte[] Codeword1Raw => Surovy(Codeword1);
            public byte[] Codeword2Raw => Surovy(Codeword2);
            public byte[] busIdentificationRaw => Surovy(busIdentification);
            public byte[][] ZentraleIDRaw { get; set; } = { new byte[16], new byte[16], new byte[16], new byte[16] };
            public byte[][] archGroupNamesRaw { get; set; } = { new byte[16], new byte[16] };
            public string[] ZentraleID { get; set; }
            public string[] archGroupNames { get; set; }
            public char[] instE_addresses { get; set; }
        }
    }
}
