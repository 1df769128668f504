// Stand-in for the device-communication library Telves.Comms: reads a firmware file in Motorola S-record form.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Telves.Comms.Core.Drivers
{
    public class SrecFile
    {
        // The bytes of the data records (S1, S2, S3) of the file, in file order.
        public byte[] Data { get; private set; }

        public byte[] NactiSouborFW(object informace, object path)
        {
            List<byte> data = new List<byte>();
            foreach (string raw in File.ReadAllLines(Convert.ToString(path, CultureInfo.InvariantCulture)))
            {
                string line = raw.Trim();
                if (line.Length < 4 || line[0] != 'S' || line[1] < '1' || line[1] > '3')
                    continue;
                int count = int.Parse(line.Substring(2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                int addressLength = line[1] - '0' + 1;
                for (int i = addressLength; i < count - 1; i++)
                    data.Add(byte.Parse(line.Substring(4 + i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
            }
            Data = data.ToArray();
            return Data;
        }
    }
}
