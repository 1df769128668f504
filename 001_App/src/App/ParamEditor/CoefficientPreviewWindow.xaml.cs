/*
 * Code-behind for a window that only loads its XAML-defined layout.
 */
using System.Windows;

namespace App.ParamEditor
{
    public sealed partial class CoefficientPreviewWindow : Window
    {
        public CoefficientPreviewWindow()
        {
            InitializeComponent();
        }
    }
}
