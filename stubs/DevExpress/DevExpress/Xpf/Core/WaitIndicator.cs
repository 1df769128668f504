// Stand-in for the DevExpress Xpf.Core library (DevExpress.Xpf.Core.WaitIndicator): a plain WPF control that shows its content (or a wait text) while visible.
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Core
{
    public class WaitIndicator : ContentControl
    {
        public static readonly DependencyProperty DeferedVisibilityProperty = DependencyProperty.Register("DeferedVisibility", typeof(bool), typeof(WaitIndicator),
            new PropertyMetadata(false, (d, e) => ((WaitIndicator)d).Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed));

        public WaitIndicator()
        {
            HorizontalAlignment = HorizontalAlignment.Center;
            VerticalAlignment = VerticalAlignment.Center;
            Content = "...";
            Visibility = Visibility.Collapsed;
        }

        /// <summary>Shows the indicator while true.</summary>
        public bool DeferedVisibility { get { return (bool)GetValue(DeferedVisibilityProperty); } set { SetValue(DeferedVisibilityProperty, value); } }
    }
}
