// Stand-in for the Xceed WPF Toolkit (Xceed.Wpf.Toolkit.MagnifierManager): attaches a magnifier to an element and moves it with the mouse.
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;

namespace Xceed.Wpf.Toolkit
{
    public static class MagnifierManager
    {
        public static readonly DependencyProperty MagnifierProperty = DependencyProperty.RegisterAttached("Magnifier", typeof(Magnifier), typeof(MagnifierManager),
            new PropertyMetadata(null, OnMagnifierChanged));

        public static void SetMagnifier(UIElement element, Magnifier value)
        {
            element.SetValue(MagnifierProperty, value);
        }

        public static Magnifier GetMagnifier(UIElement element)
        {
            return (Magnifier)element.GetValue(MagnifierProperty);
        }

        private static void OnMagnifierChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UIElement element = (UIElement)d;
            Magnifier magnifier = (Magnifier)e.NewValue;
            if (magnifier == null)
                return;
            magnifier.Target = element;
            MagnifierAdorner adorner = null;
            // In this stub, the adorner is added on the first mouse move and is never removed;
            // Xceed's manager also hides the lens when the mouse leaves the element.
            element.MouseMove += (s, a) =>
            {
                if (adorner == null)
                {
                    AdornerLayer vrstva = AdornerLayer.GetAdornerLayer(element);
                    if (vrstva == null)
                        return;
                    adorner = new MagnifierAdorner(element, magnifier);
                    vrstva.Add(adorner);
                }
                adorner.Posun(a.GetPosition(element));
            };
        }
    }
}
