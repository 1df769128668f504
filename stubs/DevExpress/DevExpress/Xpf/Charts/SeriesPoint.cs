// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.SeriesPoint): one point of a series: argument and value.
using System;

namespace DevExpress.Xpf.Charts
{
    public class SeriesPoint
    {
        public SeriesPoint()
        {
        }

        public SeriesPoint(object argument, double value)
        {
            Argument = argument;
            Value = value;
        }

        public SeriesPoint(DateTime argument, double value) : this((object)argument, value)
        {
        }

        public SeriesPoint(double argument, double value) : this((object)argument, value)
        {
        }

        public SeriesPoint(string argument, double value) : this((object)argument, value)
        {
        }

        public object Argument { get; set; }
        public double Value { get; set; }
        public object Tag { get; set; }

        /// <summary>The series the point was added to.</summary>
        public Series Series { get; internal set; }
    }
}
