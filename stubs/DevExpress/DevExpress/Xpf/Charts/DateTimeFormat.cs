// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.DateTimeFormat): how date-time labels are formatted.
namespace DevExpress.Xpf.Charts
{
    public enum DateTimeFormat
    {
        General,
        ShortDate,
        LongDate,
        ShortTime,
        LongTime,
        Custom,
    }
}
