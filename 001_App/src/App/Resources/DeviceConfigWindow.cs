using System.Windows;
using System.Windows.Controls;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.Resources
{
    /// <summary>
    /// A device's modules (from the device, an archive or a copy file), opened after the owner's
    /// Layout is set to them; written from its callers and its twin at the same places, the
    /// calculator's ModuleInfoWindow: the tree's modules (line, address, name, serial number and
    /// versions), as GridApplication's ModulesWindow.
    /// </summary>
    public sealed class DeviceConfigWindow : Window
    {
        private MainWindow mainWindow;

        internal TreeStructure Tree;

        public DeviceConfigWindow(MainWindow owner, TreeStructure tree)
        {
            mainWindow = owner;
            Tree = tree;
            Title = owner.Title;
            Content = new DataGrid { IsReadOnly = true, ItemsSource = new System.Data.DataView(CommonCore.CommonParam.SetDataTableFromModules(tree)) };
        }
    }
}
