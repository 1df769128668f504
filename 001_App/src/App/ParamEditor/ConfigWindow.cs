using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the shell opens it as a tab with the configuration read from the device, false; the file window with a file's, true). It shows its data as read-only text.
    public sealed class ConfigWindow : Window
    {
        private MainWindow mainWindow;

        public ConfigWindow(MainWindow owner, ContentDT content, bool fromFile)
        {
            mainWindow = owner;
            Content = new TextBox { IsReadOnly = true, AcceptsReturn = true, VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Text = mainWindow.BuildParameterReport(content.treeStructure) };
            mainWindow.ConfigureWindowLayout(this);
        }
    }
}
