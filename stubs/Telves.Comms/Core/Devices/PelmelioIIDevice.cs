// Stand-in for the device-communication library Telves.Comms: the settings of one PELMELIO II device that a driver talks to.

using System;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace Telves.Comms.Core.Devices
{
    public class PelmelioIIDevice : ICloneable
    {
        public ContentDT souborDT { get; set; }

        public SYSTEMDATAKONST ConstParameters { get; set; }

        public string nameDTfile { get; set; }

        public INFORMACE_ZABEZPECENY_PRISTROJ InformaceZabezpeceniPristroj { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
