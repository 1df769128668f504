// Stand-in for the device-communication library Telves.Comms: the enum MODBUS_RW (Modbus access kinds). Values are the names the program uses; they are the access codes the map windows keep in a row (read bit 1, write bit 2: ModbusRowMapper.ToMapItem, CalibrationTable), UNKNOW the code with neither, which the calculator's map check reads as default(MODBUS_RW), an access not filled in.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum MODBUS_RW
        {
            UNKNOW = 0,
            read = 1,
        }
    }
}
