// Stand-in for the device-communication library Telves.Comms: PARAM.TreeStructureXML.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class TreeStructureXML
        {
            public string ParamAsXML(Telves.Comms.Core.DataFabric.PARAM.TreeStructure p1) { return default; }
        }
    }
}
