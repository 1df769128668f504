// Stand-in for the device-communication library Telves.Comms: the enum ZARIZENIPORT (the ports of a device). Values are the names the program uses; numbers avoid those the program casts from literals.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum ZARIZENIPORT
        {
            COM1 = 1,
            COM2 = 2,
            TG_IB0 = 3,
            BusC1 = 4,
            BusC2 = 5,
            TG_IB0_XBEE = 6,
            TG_IB1 = 7,
            TG_IB1_XBEE = 8,
            USB = 9,
            USBSERVER = 10,
            SERIAL_PORT1 = 11,
            SERIAL_PORT2 = 12,
            COM1_U = 13,
            COM2_U = 14,
            COM3_U = 15,
            COM4_U = 16,
            ComPort1 = 17,
            ComPort2 = 18,
            DeviceDefailt = 19,
            DeviceModem = 20,
            ELSTAT_PORT = 21,
            HLAS0 = 22,
            HLAS1 = 23,
            SOCKET_PORT = 24,
            USBChipID = 25,
            USB_PORT = 26,
            Usbtomtb = 27,
            pA1_PocitadloP1 = 28,
            pB_P2 = 29,
            pD3_WMBUS = 30,
            pDI = 31,
        }
    }
}
