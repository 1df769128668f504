// Stand-in for the ChartKit library (ChartKit.ChartBookBuilder): gathers the interval, VS and event tables of one
// device file into a book whose three parts a ChartWindow shows.
using System.Data;

namespace ChartKit
{
    public static class ChartBookBuilder
    {
        public sealed class Book
        {
            internal object Content;
            internal DataTable Interval;
            internal DataTable Vs;
            internal DataTable Events;

            public DataTable GetIntervalData()
            {
                return Interval;
            }

            public DataTable GetVsData()
            {
                return Vs;
            }

            public DataTable GetEventData()
            {
                return Events;
            }
        }

        public static Book CreateBook(object content, DataTable interval, DataTable vs, DataTable events)
        {
            return new Book { Content = content, Interval = interval, Vs = vs, Events = events };
        }
    }
}
