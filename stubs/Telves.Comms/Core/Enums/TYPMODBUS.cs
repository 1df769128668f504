// Stand-in for the device-communication library Telves.Comms: the enum TYPMODBUS (Modbus value kinds). Values are the names the program uses; numbers are those the program casts from literals: a map item's data type not set is UNKNOWN, which ResourcesApp's ModbusDeviceEditor writes as (TYPMODBUS)255 where the calculator's twin writes UNKNOWN, and nicdef, a map row's empty data type (TemplateModbusMapa.Type), which the Modbus map windows' checks compare with 255; BITS_1_OF_10 is the (TYPMODBUS)5 that ModbusDeviceEditor tests where the twin tests BITS_1_OF_10.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum TYPMODBUS
        {
            UNKNOWN = 255,
            BITS_1_OF_10 = 5,
            nicdef = UNKNOWN,
        }
    }
}
