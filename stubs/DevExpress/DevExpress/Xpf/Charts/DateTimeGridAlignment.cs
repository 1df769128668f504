// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.DateTimeGridAlignment): the grid step of a date-time axis.
namespace DevExpress.Xpf.Charts
{
    public enum DateTimeGridAlignment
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
