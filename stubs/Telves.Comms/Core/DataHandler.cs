// Stand-in for the device-communication library Telves.Comms: DataHandler, the direct data
// correction the parameter editor sends to a bus sensor (its new address, picked by serial number).

using System.Threading.Tasks;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Devices;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Drivers.ElgasII;

namespace Telves.Comms.Core
{
    public static class DataHandler
    {
        /// <summary>
        /// Gives the sensors of the tree (the device's own when none is given) whose serial number
        /// matches (in its low 16 bits, as the caller sends it) the new address and writes the
        /// tree through the driver.
        /// </summary>
        public static Task<structReadData> DataCorrection(IDeviceDriver driver, TreeStructure tree, ElgasIIDevice device, ushort serialNumber, byte address, Password_ID password)
        {
            tree = tree ?? device.souborDT.treeStructure;
            foreach (OBJEKTDATA item in tree.ListOfAll(o => o is TLAKELGASDATA))
            {
                if ((ushort)((TLAKELGASDATA)item).VyrobniCislo == serialNumber)
                    ((DISPLAYDATA)item).Adresa = address;
            }
            return Task.Run(() => driver.ExecuteOperation(COMMAND.WRITE_OBJEKT, SUB_COMMAND.READ_DATA, new object[] { tree, password }));
        }
    }
}
