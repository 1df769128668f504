// Stand-in for the device-communication library Telves.Comms: PARAM.IMAGEINFO, the firmware image of a download (INFORMACEDOWNLOADU.image).

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class IMAGEINFO
        {
            public Telves.Comms.Core.TYPSW TypFW { get; set; }
        }
    }
}
