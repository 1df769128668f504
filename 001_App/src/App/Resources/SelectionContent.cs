using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace App.Resources
{
    /// <summary>
    /// The file area of ParamCompareWindow (written from that caller; the Configuration program's
    /// FileDropControl is the same control): files dropped on it replace the list, which it shows
    /// one path a line, and SelectedFiles holds them (null until a drop).
    /// </summary>
    public sealed class SelectionContent : UserControl
    {
        public string[] SelectedFiles;

        private readonly Label fileListLabel = new Label();

        public SelectionContent()
        {
            AllowDrop = true;
            Background = Brushes.AntiqueWhite;
            StackPanel panel = new StackPanel();
            panel.Children.Add(new Label { Content = CommonCore.Properties.Resources.sDragSoubor });
            panel.Children.Add(fileListLabel);
            Content = panel;
            Drop += OnDrop;
        }

        private void OnDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                SelectedFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
                fileListLabel.Content = string.Join("\r\n", SelectedFiles);
            }
        }
    }
}
