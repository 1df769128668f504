// Stand-in for the device-communication library Telves.Comms: PARAM.JAZYKFROMTO, the language text tables reached through PARAM.ArrayStringJazykFromTo.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class JAZYKFROMTO
        {
            public void getArray(string p1, string p2, int p3) { }
            public string getString(string p1, int p2) { return default; }
        }
    }
}
