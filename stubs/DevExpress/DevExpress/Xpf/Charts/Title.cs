// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.Title): a title of the chart.
using System.Windows.Controls;

namespace DevExpress.Xpf.Charts
{
    public class Title : ContentControl
    {
    }
}
