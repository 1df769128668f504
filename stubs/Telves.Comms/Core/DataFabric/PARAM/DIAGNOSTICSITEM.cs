// Stand-in for the device-communication library Telves.Comms: PARAM.DIAGNOSTICSITEM, one diagnostic of PARAM.DiagnosticsStructure.

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class DIAGNOSTICSITEM
        {
            public string Name { get; set; }
            public bool State { get; set; }
            public string TimeString { get; set; }
            public string Value { get; set; }
            public List<DIAGNOSTICSHISTORYITEM> DiagnosticsHistory { get; set; } = new List<DIAGNOSTICSHISTORYITEM>();
        }
    }
}
