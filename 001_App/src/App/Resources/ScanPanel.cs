using System.Windows;
using System.Windows.Controls;

namespace App.Resources
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its caller
    // (the main window opens it with the whole data it has just read and made its tree, as the
    // ParamEditor program's ArchiveEntry). It shows the tree's report (BuildTreeReport, which
    // nothing else calls) as read-only text.
    public sealed class ScanPanel : Window
    {
        private MainWindow mainWindow;

        public ScanPanel(MainWindow owner, Telves.Comms.Core.Drivers.structReadData data)
        {
            mainWindow = owner;
            Content = new TextBox { IsReadOnly = true, AcceptsReturn = true, VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Text = mainWindow.BuildTreeReport(data.souborDT.treeStructure) };
            mainWindow.ConfigureWindow(this);
        }
    }
}
