// Stand-in for the device-communication library Telves.Comms: DATETIMEFabric, a data holder of the device data files.

using System;

namespace Telves.Comms.Core.DataFabric
{
    public class DATETIMEFabric
    {
        public bool isActiveDST { get; set; }
        public int Day { get; set; }
        /// <summary>The date and time held (DateTime.MinValue when it is not a valid date).</summary>
        public DateTime GetDateTime()
        {
            try { return new DateTime(Year, Month, Day, Hour, Minute, Second); }
            catch (ArgumentOutOfRangeException) { return DateTime.MinValue; }
        }
        public int Hour { get; set; }
        public int Minute { get; set; }
        public int Month { get; set; }
        public int Second { get; set; }
        public int Year { get; set; }
        public bool isSummerDST { get; set; }

        public static implicit operator DATETIMEFabric(DateTime t)
        {
            return new DATETIMEFabric { Year = t.Year, Month = t.Month, Day = t.Day, Hour = t.Hour, Minute = t.Minute, Second = t.Second };
        }
    }
}
