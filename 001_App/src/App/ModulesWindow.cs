using System.Windows;
using System.Windows.Controls;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the modules view, the archive file and the data file windows open it with a tree, each after
    // setting the owner's CurrentTest to that device's modules) and its twin at the same places, the
    // calculator's ModuleInfoWindow: the tree's modules (line, address, name, serial number and
    // versions), and the transducers whose address differs between the tree and the modules.
    public sealed class ModulesWindow : Window
    {
        private MainWindow mainWindow;

        public ModulesWindow(MainWindow owner, TreeStructure tree)
        {
            mainWindow = owner;
            Content = new DataGrid { IsReadOnly = true, ItemsSource = new System.Data.DataView(CommonCore.CommonParam.SetDataTableFromModules(tree)) };
            mainWindow.ConfigureWindow(this);
            string message = mainWindow.BuildTransducerErrorMessage(tree, mainWindow.CurrentTest.Entries);
            if (message != string.Empty)
                mainWindow.ShowMessage(message);
        }
    }
}
