// Stand-in for the device-communication library Telves.Comms: PARAM.HLAVICKAPARAMETRU, the header of the parameter structure (PARAM.STRKTPARAMETRU.Hlavicka).

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class HLAVICKAPARAMETRU
        {
            public int InformaceProTelves { get; set; }
            /// <summary>Whether the display order is the user's: bit 0x02 of InformaceProTelves, which the editors' tabs read (the other version's editor sets the bit itself, DeviceEditor ParameterEditorWindow.CalculationNormAndOptions.cs:554-565).</summary>
            public bool PoradiZobrazeniVelicinUzivatelske
            {
                get { return (InformaceProTelves & 0x02) != 0; }
                set { InformaceProTelves = value ? InformaceProTelves | 0x02 : InformaceProTelves & ~0x02; }
            }
            public bool VazbyNejsouAdresy { get; set; }
        }
    }
}
