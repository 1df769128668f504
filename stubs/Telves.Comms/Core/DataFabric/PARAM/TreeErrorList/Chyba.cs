// Stand-in for the device-communication library Telves.Comms: PARAM.TreeErrorList.Chyba, one error found in the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public partial class TreeErrorList
        {
            public class Chyba
            {
                public string Message { get; set; }
                public Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION Error { get; set; }
                public SETPOINTDATA Sender { get; set; }
                public OBJEKTDATA velicina { get; set; }
            }
        }
    }
}
