// Stand-in for the device-communication library Telves.Comms: INFORMACE_ZABEZPECENY_PRISTROJ, a data holder of the device data files.

namespace Telves.Comms.Core.DataFabric
{
    public class INFORMACE_ZABEZPECENY_PRISTROJ
    {
        public Telves.Comms.Core.Enums.TYP Typ { get; set; }
        public uint VyrobniCisloPristroje { get; set; }
    }
}
