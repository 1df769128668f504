// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.CrosshairElement): the crosshair entry of one series point.
namespace DevExpress.Xpf.Charts
{
    public class CrosshairElement
    {
        public CrosshairElement(Series series, SeriesPoint seriesPoint)
        {
            Series = series;
            SeriesPoint = seriesPoint;
            LabelElement = new CrosshairLabelElement();
        }

        public Series Series { get; private set; }
        public SeriesPoint SeriesPoint { get; private set; }
        public CrosshairLabelElement LabelElement { get; private set; }
    }
}
