// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.ManualDateTimeScaleOptions): a fixed date-time scale of an axis.
namespace DevExpress.Xpf.Charts
{
    public class ManualDateTimeScaleOptions
    {
        public bool AutoGrid { get; set; }
        public DateTimeGridAlignment GridAlignment { get; set; }
        public DateTimeMeasureUnit MeasureUnit { get; set; }
    }
}
