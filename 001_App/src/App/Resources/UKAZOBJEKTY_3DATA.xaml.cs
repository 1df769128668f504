using System.Windows;

namespace App.Resources
{
    public sealed partial class UKAZOBJEKTY_3DATA : Window
    {
        /// <summary>
        /// The splash window that StartupWindow shows while it loads. Holds only the PreviewImage
        /// from its XAML; StartupWindow sets its source.
        /// </summary>
        public UKAZOBJEKTY_3DATA()
        {
            InitializeComponent();
        }
    }
}
