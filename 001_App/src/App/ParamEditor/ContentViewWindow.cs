using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the shell opens it as a tab with the content read from the device). It shows its data as read-only text.
    public sealed class ContentViewWindow : Window
    {
        private MainWindow mainWindow;

        public ContentViewWindow(MainWindow owner, ContentDT content, bool fromFile)
        {
            mainWindow = owner;
            Content = new TextBox { IsReadOnly = true, AcceptsReturn = true, VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Text = mainWindow.BuildParameterReport(content.treeStructure) };
            mainWindow.ConfigureWindowLayout(this);
        }
    }
}
