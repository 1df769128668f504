// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.XYDiagram2D): a diagram with an X axis, a Y axis and secondary Y axes.
using System.Collections.ObjectModel;

namespace DevExpress.Xpf.Charts
{
    public class XYDiagram2D : Diagram
    {
        public XYDiagram2D()
        {
            AxisX = new AxisX2D();
            AxisY = new AxisY2D();
            SecondaryAxesY = new ObservableCollection<SecondaryAxisY2D>();
        }

        public AxisX2D AxisX { get; set; }
        public AxisY2D AxisY { get; set; }
        public AxisX2D ActualAxisX { get { return AxisX; } }
        public AxisY2D ActualAxisY { get { return AxisY; } }
        public ObservableCollection<SecondaryAxisY2D> SecondaryAxesY { get; private set; }
        public bool EnableAxisXNavigation { get; set; }
        public bool EnableAxisYNavigation { get; set; }
    }
}
