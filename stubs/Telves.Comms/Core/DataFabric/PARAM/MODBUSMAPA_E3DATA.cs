// Stand-in for the device-communication library Telves.Comms: PARAM.MODBUSMAPA_E3DATA, an object of the device tree: the Modbus map of an E3 device (DeviceEditor hands it to the Modbus map dialog).

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class MODBUSMAPA_E3DATA : MODBUSMAPADATA
        {
        }
    }
}
