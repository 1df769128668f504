// Stand-in for the Xceed WPF Toolkit (Xceed.Wpf.Toolkit.Magnifier): a round lens that shows the element under the mouse enlarged.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Xceed.Wpf.Toolkit
{
    public class Magnifier : Control
    {
        public static readonly DependencyProperty RadiusProperty = DependencyProperty.Register("Radius", typeof(double), typeof(Magnifier),
            new FrameworkPropertyMetadata(100.0, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty ZoomFactorProperty = DependencyProperty.Register("ZoomFactor", typeof(double), typeof(Magnifier),
            new FrameworkPropertyMetadata(0.5, FrameworkPropertyMetadataOptions.AffectsRender));

        public Magnifier()
        {
            IsHitTestVisible = false;
        }

        public double Radius { get { return (double)GetValue(RadiusProperty); } set { SetValue(RadiusProperty, value); } }

        /// <summary>The part of the lens width that the shown area takes: 0.5 shows half the width, so twice enlarged.</summary>
        public double ZoomFactor { get { return (double)GetValue(ZoomFactorProperty); } set { SetValue(ZoomFactorProperty, value); } }

        /// <summary>The element the lens enlarges; set by MagnifierManager.</summary>
        internal UIElement Target { get; set; }

        protected override Size MeasureOverride(Size constraint)
        {
            return new Size(2 * Radius, 2 * Radius);
        }

        protected override void OnRender(DrawingContext dc)
        {
            if (Target == null || Visibility != Visibility.Visible)
                return;
            Point mys = Mouse.GetPosition(Target);
            double vidi = 2 * Radius * ZoomFactor;
            VisualBrush stetec = new VisualBrush(Target)
            {
                ViewboxUnits = BrushMappingMode.Absolute,
                Viewbox = new Rect(mys.X - vidi / 2, mys.Y - vidi / 2, vidi, vidi)
            };
            Point stred = new Point(Radius, Radius);
            dc.DrawEllipse(stetec, new Pen(Brushes.Gray, 2), stred, Radius, Radius);
        }
    }
}
