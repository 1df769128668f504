using System.Windows;
using System.Windows.Controls;

namespace App.Resources
{
    // The window the main window opens with the whole data it has just read and made its tree.
    // The Configuration program opens its date and time window (ArchiveWindow2 of SetDateTime)
    // at the same place with the same read; that window is built on its own main window
    // (CurrentStructure, ExecuteCommandAsync), so this program has its plainest working form,
    // read off its caller: it shows the tree's report (BuildTreeReport) as read-only text.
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
