// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.DateTimeMeasureUnit): the unit of a date-time axis.
namespace DevExpress.Xpf.Charts
{
    public enum DateTimeMeasureUnit
    {
        Millisecond,
        Second,
        Minute,
        Hour,
        Day,
        Week,
        Month,
        Quarter,
        Year,
    }
}
