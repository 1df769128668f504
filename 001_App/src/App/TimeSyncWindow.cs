using System;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.Drivers;

namespace App
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the time sync button shows it modeless with the whole command 2 read result). It shows its data as read-only text.
    public sealed class TimeSyncWindow : Window
    {
        private MainWindow mainWindow;

        public TimeSyncWindow(MainWindow owner, structReadData read)
        {
            mainWindow = owner;
            Content = new TextBox { IsReadOnly = true, AcceptsReturn = true, VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Text = string.Join(Environment.NewLine, mainWindow.BuildReportHeader(read.souborDT.treeStructure)) };
            mainWindow.ConfigureWindow(this);
        }
    }
}
