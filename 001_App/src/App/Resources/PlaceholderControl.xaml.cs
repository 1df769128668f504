using System.Windows;
using System.Windows.Controls;

namespace App.Resources
{
    /// <summary>
    /// tato trida je prazdna
    /// </summary>
    public sealed partial class PlaceholderControl : UserControl
    {
        /// <summary>
        /// The XAML is an empty Grid, so this control renders nothing.
        /// </summary>
        public PlaceholderControl()
        {
            InitializeComponent();
        }
    }
}
