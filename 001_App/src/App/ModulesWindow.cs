using System;
using System.Windows;
using System.Windows.Controls;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the modules view opens it with the tree of a command 2 read). It shows its data as read-only text.
    public sealed class ModulesWindow : Window
    {
        private MainWindow mainWindow;

        public ModulesWindow(MainWindow owner, TreeStructure tree)
        {
            mainWindow = owner;
            Content = new TextBox { IsReadOnly = true, AcceptsReturn = true, VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Text = string.Join(Environment.NewLine, mainWindow.BuildReportHeader(tree)) };
            mainWindow.ConfigureWindow(this);
        }
    }
}
