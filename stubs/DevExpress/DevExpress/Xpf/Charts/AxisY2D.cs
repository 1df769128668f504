// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.AxisY2D): the Y axis of a 2D diagram.
using System.Windows;

namespace DevExpress.Xpf.Charts
{
    public class AxisY2D : Axis
    {
        public static readonly DependencyProperty AlwaysShowZeroLevelProperty = DependencyProperty.RegisterAttached("AlwaysShowZeroLevel", typeof(bool), typeof(AxisY2D), new PropertyMetadata(true));

        public static void SetAlwaysShowZeroLevel(Range range, bool value)
        {
            range.SetValue(AlwaysShowZeroLevelProperty, value);
        }

        public static bool GetAlwaysShowZeroLevel(Range range)
        {
            return (bool)range.GetValue(AlwaysShowZeroLevelProperty);
        }
    }
}
