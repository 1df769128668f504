// Stand-in for the Xceed WPF Toolkit: the adorner that holds a magnifier over its element, centred on the mouse.
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Xceed.Wpf.Toolkit
{
    internal class MagnifierAdorner : Adorner
    {
        private readonly Magnifier magnifier;
        private Point pozice;

        public MagnifierAdorner(UIElement element, Magnifier magnifier) : base(element)
        {
            this.magnifier = magnifier;
            IsHitTestVisible = false;
            AddVisualChild(magnifier);
        }

        internal void Posun(Point bod)
        {
            pozice = bod;
            InvalidateArrange();
            magnifier.InvalidateVisual();
        }

        protected override int VisualChildrenCount { get { return 1; } }

        protected override Visual GetVisualChild(int index)
        {
            return magnifier;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            magnifier.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            magnifier.Arrange(new Rect(pozice.X - magnifier.Radius, pozice.Y - magnifier.Radius, 2 * magnifier.Radius, 2 * magnifier.Radius));
            return finalSize;
        }
    }
}
