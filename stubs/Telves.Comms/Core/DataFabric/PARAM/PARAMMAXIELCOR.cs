// Stand-in for the device-communication library Telves.Comms: PARAM.PARAMMAXIELCOR, a data holder of the device parameters.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class PARAMMAXIELCOR : PARAMDIO8
        {
            public uint CRCProgramu { get; set; }
        }
    }
}
