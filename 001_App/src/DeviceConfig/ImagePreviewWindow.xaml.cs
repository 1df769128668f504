/*
 * Shows a window containing only its XAML-defined content, with no code-behind logic.
 */
namespace DeviceConfig
{
    public sealed partial class ImagePreviewWindow : System.Windows.Window
    {
        public ImagePreviewWindow()
        {
            this.InitializeComponent();
        }
    }
}
