// Stand-in for the device-communication library Telves.Comms: conversions the ELGAS II devices use (port from an address text, hex digits, byte order).

using System;
using System.Globalization;

namespace Telves.Comms.Core
{
    public static class ElgasConvert
    {
        // The port after the last ':' of an "address:port" text; 0 when there is none.
        public static ushort ParsePort(string text)
        {
            ushort port;
            if (string.IsNullOrEmpty(text))
                return 0;
            int index = text.LastIndexOf(':');
            return index >= 0 && ushort.TryParse(text.Substring(index + 1).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out port) ? port : (ushort)0;
        }

        public static byte HexToByte(char high, char low)
        {
            return byte.Parse(new string(new[] { high, low }), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        }

        // Reverses the byte order of a 32-bit value.
        public static uint ProhodLong(uint value)
        {
            return (value >> 24) | ((value >> 8) & 0xFF00) | ((value << 8) & 0xFF0000) | (value << 24);
        }
    }
}
