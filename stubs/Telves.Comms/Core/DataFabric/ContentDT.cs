// Stand-in for the device-communication library Telves.Comms: ContentDT, a data holder of the device data files.

namespace Telves.Comms.Core.DataFabric
{
    public class ContentDT
    {
        public Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT typeNameDT { get; set; }
        public Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATAKONST constParam { get; set; }
    }
}
