using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the shell opens it as a tab from the archive-viewer action; fromDevice is true from the device, false from a file).
    public sealed class ArchiveViewerWindow : Window
    {
        private MainWindow mainWindow;

        public ArchiveViewerWindow(MainWindow owner, bool fromDevice)
        {
            mainWindow = owner;
            mainWindow.ConfigureWindowLayout(this);
            Title = CommonCore.Properties.Resources.sArchivy;
        }
    }
}
