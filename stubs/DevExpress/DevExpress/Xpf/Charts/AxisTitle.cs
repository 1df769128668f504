// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.AxisTitle): the title of an axis.
using System.Windows.Controls;

namespace DevExpress.Xpf.Charts
{
    public class AxisTitle : ContentControl
    {
    }
}
