/*
 * A WPF user control whose constructor only loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace App.Configuration
{
    public sealed partial class BlankControl : UserControl
    {
        public BlankControl()
        {
            InitializeComponent();
        }
    }
}
