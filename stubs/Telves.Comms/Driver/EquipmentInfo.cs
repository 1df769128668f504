// Stand-in for the device-communication library Telves.Comms: the identity of a device: serial number, program number and hardware version (in hundredths).

namespace Telves.Comms.Driver
{
    public class EquipmentInfo
    {
        public string SerialNumber { get; set; }

        public string ProgramNumber { get; set; }

        public int HardwareVersion { get; set; }
    }
}
