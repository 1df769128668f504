// Stand-in for the device-communication library Telves.Comms: PARAM.QUICKBUTTONPRVEKMAPY, one item of a quick-button or SMS text map.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class QUICKBUTTONPRVEKMAPY : PRVEKMAPY
        {
            public QUICKBUTTONPRVEKMAPY()
            {
            }

            public QUICKBUTTONPRVEKMAPY(OBJEKTDATA mapa) : base(mapa)
            {
            }

            public byte Bit_Stranka { get; set; }

            /// <summary>Sets the type of the object the item takes its value from.</summary>
            public void SetTypZdroje(Telves.Comms.Core.Enums.TYP typ)
            {
                AdresaDat.Typ = typ;
            }
        }
    }
}
