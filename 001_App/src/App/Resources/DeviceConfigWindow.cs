using System.Windows;
using System.Windows.Controls;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.Resources
{
    /// <summary>
    /// A device's modules (from the device, an archive or a copy file), opened after the owner's
    /// Layout is set to them; written from its callers and its twin at the same places, the
    /// calculator's ModuleInfoWindow: the tree's modules (line, address, name, serial number and
    /// versions), as GridApplication's ModulesWindow, the names of the modules of the owner's
    /// Layout, as the twin's module buttons, and the report of the controllers whose address
    /// differs between the tree and the Layout, shown in the owner's status line as the twin's.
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
            StackPanel panel = new StackPanel();
            panel.Children.Add(new DataGrid { IsReadOnly = true, ItemsSource = new System.Data.DataView(CommonCore.CommonParam.SetDataTableFromModules(tree)) });
            ListBox modules = new ListBox();
            foreach (ModuleEntry module in mainWindow.Layout.Entries)
            {
                if (module.ModuleName != null)
                    modules.Items.Add(module.ModuleName);
            }
            panel.Children.Add(modules);
            Content = panel;
            string message = mainWindow.BuildMismatchReport(tree, mainWindow.Layout.Entries);
            if (message != string.Empty)
                mainWindow.ShowStatusMessage(message);
        }
    }
}
