using System.Windows;

namespace App.Resources
{
    public sealed partial class UKAZOBJEKTY_3DATA : Window
    {
        /// <summary>
        /// Holds only the PreviewImage from its XAML; this class sets no source.
        /// </summary>
        public UKAZOBJEKTY_3DATA()
        {
            InitializeComponent();
        }
    }
}
