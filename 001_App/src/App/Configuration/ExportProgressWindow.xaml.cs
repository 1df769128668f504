namespace App.Configuration
{
    /// <summary>
    /// Interakční logika pro ExportProgressWindow.xaml
    /// </summary>
    public sealed partial class ExportProgressWindow 
    {
        /// <summary>
        /// Borderless window holding only previewImage; no image is set here.
        /// </summary>
        public ExportProgressWindow()
        {
            InitializeComponent();
        }
    }
}
