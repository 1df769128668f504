// Stand-in for the device-communication library Telves.Comms: PARAM.MyClassComboItem.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class MyClassComboItem
        {
            public MyClassComboItem()
            {
            }

            public MyClassComboItem(string image, string displayMember, int valueMember)
            {
                Image = image;
                DisplayMember = displayMember;
                ValueMember = valueMember;
            }

            public string Image { get; set; }
            public string DisplayMember { get; set; }
            public int ValueMember { get; set; }

            public override string ToString()
            {
                return DisplayMember;
            }
        }
    }
}
