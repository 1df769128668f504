using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the shell opens it from its select button with the tree it has just read). It shows its data as read-only text.
    public sealed class ArchiveEntry : Window
    {
        private MainWindow mainWindow;

        public ArchiveEntry(MainWindow owner, Telves.Comms.Core.Drivers.structReadData data)
        {
            mainWindow = owner;
            Content = new TextBox { IsReadOnly = true, AcceptsReturn = true, VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Text = mainWindow.BuildParameterReport(data.souborDT.treeStructure) };
            mainWindow.ConfigureWindowLayout(this);
        }
    }
}
