// Stand-in for the device-communication library Telves.Comms: PARAM.PORADIZOBRAZENI.PORADIZOBRAZENINODE, one entry of the display order: a value type, as the editors write the fields of a new array's elements (CalculatorApp ParameterEditorWindow.DisplayOrder.cs:61-71, GridApplication ParameterWindow.DescriptionAndOrder.cs:319-330).

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public partial class PORADIZOBRAZENI
        {
            public struct PORADIZOBRAZENINODE
            {
                public int Cislo { get; set; }
                public string Oznaceni { get; set; }
                public byte Poradi { get; set; }
                public Telves.Comms.Core.Enums.TYP Typ { get; set; }
                public ushort TypCIslo { get; set; }
            }
        }
    }
}
