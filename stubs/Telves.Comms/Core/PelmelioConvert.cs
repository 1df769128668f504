// Stand-in for the device-communication library Telves.Comms: conversions the PELMELIO II devices use; the same rules as ElgasConvert.

namespace Telves.Comms.Core
{
    public static class PelmelioConvert
    {
        public static ushort ParsePort(string text)
        {
            return ElgasConvert.ParsePort(text);
        }

        public static byte HexToByte(char high, char low)
        {
            return ElgasConvert.HexToByte(high, low);
        }
    }
}
