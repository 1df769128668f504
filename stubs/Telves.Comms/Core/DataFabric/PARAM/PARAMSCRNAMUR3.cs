// Stand-in for the device-communication library Telves.Comms: PARAM.PARAMSCRNAMUR3, a data holder of the device parameters.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class PARAMSCRNAMUR3 : PARAM_EXT1
        {
            public double AdresaModulu { get; set; }
            public uint CRC_APP_Ulozene { get; set; }
            public uint CRC_APP_Vypoctene { get; set; }
            public uint CRC_LDR_Ulozene { get; set; }
            public uint CRC_LDR_Vypoctene { get; set; }
            public ulong Status { get; set; }
            public string VerzeHW { get; set; }
            public string VerzeSW { get; set; }
            public uint VyrobniCislo { get; set; }
            public string[] StatusList { get; set; }
        }
    }
}
