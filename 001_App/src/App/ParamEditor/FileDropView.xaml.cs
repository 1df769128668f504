/*
 * A WPF drop area that highlights while something is dragged over it. On a file drop it stores the
 * dropped paths in DroppedFiles, lists them in FileListLabel, and restores the idle look.
 */
namespace App.ParamEditor
{
    /// <summary>
    /// Interakční logika pro FileDropView.xaml
    /// </summary>
    public sealed partial class FileDropView : System.Windows.Controls.UserControl
    {
        public FileDropView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Paths from the most recent file drop; null until the first one.
        /// </summary>
        public string[] DroppedFiles;

        private void DropZone_DragEnter(object sender, System.Windows.DragEventArgs e)
        {
            DropZone.Background = System.Windows.Media.Brushes.LightGreen;

            StatusLabel.Content = CommonCore.Properties.Resources.sDropFile;
        }

        private void DropZone_DragLeave(object sender, System.Windows.DragEventArgs e)
        {
            DropZone.Background = System.Windows.Media.Brushes.AntiqueWhite;

            StatusLabel.Content = CommonCore.Properties.Resources.sDragSoubor;
        }

        private void DropZone_Drop(object sender, System.Windows.DragEventArgs e)
        {
            // Drops without file paths return here, so the reset at the end is skipped for them.
            if (!e.Data.GetDataPresent(System.Windows.DataFormats.FileDrop))
                return;

            // Cleared first so each drop replaces the previous list instead of adding to it.
            FileListLabel.Content = string.Empty;
            DroppedFiles = (string[])e.Data.GetData(System.Windows.DataFormats.FileDrop);

            for (int i = 0; i < DroppedFiles.Length; i++)
            {
                // Each path is followed by the text StringTable.ws returns; ?. covers Content
                // being null.
                FileListLabel.Content = FileListLabel.Content?.ToString() + DroppedFiles[i] + StringTable.ws(-787202933);
            }

            // Same idle look and prompt that DragLeave sets.
            DropZone.Background = System.Windows.Media.Brushes.AntiqueWhite;
            StatusLabel.Content = CommonCore.Properties.Resources.sDragSoubor;
        }

        private void ActionButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
        }
    }
}
