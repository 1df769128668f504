// Stand-in for the device-communication library Telves.Comms: PARAM.MyClassComboItem.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class MyClassComboItem
        {
            public int ValueMember { get; set; }
        }
    }
}
