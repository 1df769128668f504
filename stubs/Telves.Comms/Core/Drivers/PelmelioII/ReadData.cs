// Stand-in for the device-communication library Telves.Comms: PelmelioII.ReadData, the holder of the PELMELIO II read-response types.
namespace Telves.Comms.Core.Drivers
{
    public static partial class PelmelioII
    {
        public static partial class ReadData
        {
        }
    }
}
