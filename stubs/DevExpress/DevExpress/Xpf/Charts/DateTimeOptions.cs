// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.DateTimeOptions): how date-time values are shown on an axis.
namespace DevExpress.Xpf.Charts
{
    public class DateTimeOptions
    {
        public DateTimeFormat Format { get; set; }
        public string FormatString { get; set; }
    }
}
