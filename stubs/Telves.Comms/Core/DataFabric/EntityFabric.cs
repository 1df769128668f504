// Stand-in for the device-communication library Telves.Comms: EntityFabric, a data holder of the device data files.

namespace Telves.Comms.Core.DataFabric
{
    public class EntityFabric
    {
        /// <summary>The object in the stand-in's plain format.</summary>
        public System.IO.MemoryStream Serialize()
        {
            return PlainSerializer.Serialize(this);
        }

        /// <summary>Reads back what Serialize wrote.</summary>
        public void Deserialize(System.IO.MemoryStream stream)
        {
            PlainSerializer.Deserialize(this, stream);
        }
    }
}
