// Stand-in for the device-communication library Telves.Comms: INFORMACE_ZABEZPECENY_PRISTROJ, a data holder of the device data files.

using System;

namespace Telves.Comms.Core.DataFabric
{
    public class INFORMACE_ZABEZPECENY_PRISTROJ : EntityFabric
    {
        public Telves.Comms.Core.Enums.TYP Typ { get; set; }
        public uint VyrobniCisloPristroje { get; set; }
        public uint CRC { get; set; }
        public double PristupNaData { get; set; }
        public DateTime TimeStamp { get; set; }
        public Telves.Comms.Core.Enums.UROVEN_BEZPECNOSTI UrovenBezpecosti { get; set; }
        public double VariantaPristroje { get; set; }
        public double oem { get; set; }
        public uint VyrobniCisloDesky { get; set; }
    }
}
