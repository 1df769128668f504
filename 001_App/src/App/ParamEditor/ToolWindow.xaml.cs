using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the shell opens it as a tab from the tools action and ticks one of its three mode options for the tab it belongs to).
    public sealed partial class ToolWindow : Window
    {
        private MainWindow mainWindow;

        public ToolWindow(MainWindow owner)
        {
            InitializeComponent();
            mainWindow = owner;
            mainWindow.ConfigureWindowLayout(this);
        }
    }
}
