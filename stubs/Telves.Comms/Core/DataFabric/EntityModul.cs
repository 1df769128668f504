// Stand-in for the device-communication library Telves.Comms: the measuring module an analog input of the device belongs to, with the scaling (digit, offset) it applies.

using static Telves.Comms.Core.DataFabric.PARAM;

namespace Telves.Comms.Core.DataFabric
{
    public class EntityModul : EntityFabric
    {
        public EntityModul(ANALOGDATA analog)
        {
            Analog = analog;
        }

        public ANALOGDATA Analog { get; private set; }

        // The stand-in module applies no scaling of its own: one digit is one unit, with no offset.
        public void GetDigitOffset(VELICINADATA velicina, ref float digit, ref float offset)
        {
            digit = 1f;
            offset = 0f;
        }
    }
}
