using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the shell opens it as a tab, with the selected device when one is chosen).
    public sealed class StationDetailDialog : Window
    {
        private MainWindow mainWindow;

        public StationDetailDialog(MainWindow owner, string device = "")
        {
            mainWindow = owner;
            mainWindow.ConfigureWindowLayout(this);
        }

        /// <summary>
        /// Set by the station window, which opens a station's stored data for viewing only.
        /// </summary>
        internal bool IsReadOnly;

        /// <summary>
        /// The station data file shown; empty until LoadFile.
        /// </summary>
        internal string FilePath = string.Empty;

        internal void LoadFile(string path)
        {
            FilePath = path;
            Title = path;
        }
    }
}
