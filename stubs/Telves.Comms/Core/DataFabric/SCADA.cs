// Stand-in for the device-communication library Telves.Comms: SCADA, a data holder of the device data files.

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public class SCADA
    {
        public SCADA()
        {
        }

        /// <summary>Reads the SCADA block (the stand-in's plain format).</summary>
        public SCADA(System.IO.MemoryStream stream)
        {
            PlainSerializer.Deserialize(this, stream);
        }

        public List<SCADA_item> Items { get; set; } = new List<SCADA_item>();
    }
}
