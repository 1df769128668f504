// Stand-in for the device-communication library Telves.Comms: DATETIMEFabric, a data holder of the device data files.

using System;

namespace Telves.Comms.Core.DataFabric
{
    public class DATETIMEFabric
    {
        public bool isActiveDST { get; set; }
        public int Day { get; set; }
        public DateTime GetDateTime() { return default; }
        public int Hour { get; set; }
        public int Minute { get; set; }
        public int Month { get; set; }
        public int Second { get; set; }
        public int Year { get; set; }
        public bool isSummerDST { get; set; }
    }
}
