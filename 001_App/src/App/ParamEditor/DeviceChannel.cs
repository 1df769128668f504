using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the shell and the file window open it with the parameter tree of the device or file). It shows its data as read-only text.
    public sealed class DeviceChannel : Window
    {
        private MainWindow mainWindow;

        public DeviceChannel(MainWindow owner, PARAM.TreeStructure tree)
        {
            mainWindow = owner;
            Content = new TextBox { IsReadOnly = true, AcceptsReturn = true, VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Text = mainWindow.BuildParameterReport(tree) };
            mainWindow.ConfigureWindowLayout(this);
        }
    }
}
