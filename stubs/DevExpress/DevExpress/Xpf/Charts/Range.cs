// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.Range): the range of an axis; holds attached settings such as AlwaysShowZeroLevel.
using System.Windows;

namespace DevExpress.Xpf.Charts
{
    public class Range : DependencyObject
    {
        public object MinValue { get; set; }
        public object MaxValue { get; set; }
    }
}
