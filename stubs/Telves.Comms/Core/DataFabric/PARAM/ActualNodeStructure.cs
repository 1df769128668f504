// Stand-in for the device-communication library Telves.Comms: PARAM.ActualNodeStructure.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class ActualNodeStructure
        {
            public string Name { get; set; }
            public string ValueString { get; set; }
            public string ValueStringSUM { get; set; }
            public string Mark { get; set; }
            public int TypeEditActualValue(object typ)
            {
                return typ is ActualValueSetup.TYPEVALUE t ? PARAM.TypeEditActualValue(this, t) : 0;
            }
            public string Unit { get; set; }
            public object Value { get; set; }
            public VELICINADATA Velicina { get; set; }
        }
    }
}
