using System.Windows;
using System.Windows.Controls;

namespace App.ParamEditor
{
    // Exists nowhere in this program under any name: its plainest working form, read off its only caller
    // (the export window's preview choice shows the table it has just rebuilt; the calculator's twin at
    // that place is its ArchiveChartWindow). It shows that table in a read-only grid.
    public sealed class PreviewWindow : Window
    {
        public PreviewWindow(MainWindow owner, ExportWindow exportWindow)
        {
            Title = exportWindow.Title;
            Content = new DataGrid { IsReadOnly = true, ItemsSource = exportWindow.exportTable.DefaultView };
            owner.ConfigureWindowLayout(this);
        }
    }
}
