// The outcome of one command sent to a station in the multi-station window: which station, which
// command and the error text (empty when it went through). SqliteStore keeps it serialized in the
// station's download row, and the station list reads it back.
using Telves.Comms.Core.DataFabric;

public class CommandResult : EntityFabric
{
    public string StationId { get; set; } = string.Empty;
    public string Command { get; set; } = string.Empty;
    public string Error { get; set; } = string.Empty;
}
