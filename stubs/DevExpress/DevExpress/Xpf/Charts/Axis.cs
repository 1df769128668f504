// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.Axis): the base of the chart axes: title, label, range and date-time options.
namespace DevExpress.Xpf.Charts
{
    public abstract class Axis
    {
        public AxisTitle Title { get; set; }
        public AxisLabel Label { get; set; }
        public Range WholeRange { get; set; }
        public Range VisualRange { get; set; }
        public DateTimeOptions DateTimeOptions { get; set; }
        public ManualDateTimeScaleOptions DateTimeScaleOptions { get; set; }
    }
}
