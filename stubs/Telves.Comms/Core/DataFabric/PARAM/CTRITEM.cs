// Stand-in for the device-communication library Telves.Comms: PARAM.CTRITEM, one entry of the table PARAM.CTR_List (an id and its name).

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class CTRITEM
        {
            public ushort _ID { get; set; }
            public string _Name { get; set; }
            public int _id { get; set; }
            public uint TypHodnot { get; set; }
            public string _Label { get; set; }
        }
    }
}
