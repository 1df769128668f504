using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the shell opens it as a tab from the log action). It shows the communication log that the
    // device driver writes to the archive folder when logging is set.
    public sealed class LogView : Window
    {
        private MainWindow mainWindow;

        public LogView(MainWindow owner)
        {
            mainWindow = owner;
            string logPath = mainWindow.ArchiveFolder + "/log.txt";
            Content = new TextBox { IsReadOnly = true, AcceptsReturn = true, VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Text = System.IO.File.Exists(logPath) ? System.IO.File.ReadAllText(logPath) : string.Empty };
            mainWindow.ConfigureWindowLayout(this);
        }
    }
}
