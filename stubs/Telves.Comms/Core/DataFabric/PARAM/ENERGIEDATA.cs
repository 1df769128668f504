// Stand-in for the device-communication library Telves.Comms: PARAM.ENERGIEDATA, a quantity object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class ENERGIEDATA : VELICINADIGITDOUBLEDATA
        {
            public void VypoctiEnergieDigit()
            {
                PARAM.VypoctiEnergieDigit(this);
            }
        }
    }
}
