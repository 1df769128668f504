// Stand-in for the device-communication library Telves.Comms: PARAM.DiagnosticsStructure.

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class DiagnosticsStructure
        {
            public string TimeClearingString { get; set; }
            public List<DIAGNOSTICSITEM> Diagnostics { get; set; }
        }
    }
}
