// Stand-in for the device-communication library Telves.Comms: DATETIMEFabric, a data holder of the device data files.

using System;

namespace Telves.Comms.Core.DataFabric
{
    public class DATETIMEFabric
    {
        public DATETIMEFabric()
        {
        }

        public DATETIMEFabric(DateTime t)
        {
            Year = t.Year; Month = t.Month; Day = t.Day; Hour = t.Hour; Minute = t.Minute; Second = t.Second;
        }

        /// <summary>Reads the time from a data block (the stand-in's plain format).</summary>
        public DATETIMEFabric(System.IO.MemoryStream stream)
        {
            PlainSerializer.Deserialize(this, stream);
        }

        /// <summary>The time held, in the given DateTime format.</summary>
        public string ToString(string format)
        {
            return GetDateTime().ToString(format);
        }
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
