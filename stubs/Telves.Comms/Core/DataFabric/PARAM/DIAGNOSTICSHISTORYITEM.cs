// Stand-in for the device-communication library Telves.Comms: PARAM.DIAGNOSTICSHISTORYITEM, one history entry of a diagnostic (PARAM.DIAGNOSTICSITEM.DiagnosticsHistory).

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class DIAGNOSTICSHISTORYITEM
        {
            public string TimeString { get; set; }
            public string ValueString { get; set; }
        }
    }
}
