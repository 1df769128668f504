using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the admin menu marks one row of its list and names it in its label).
    public sealed partial class PrinterView : Window
    {
        private MainWindow mainWindow;

        public PrinterView(MainWindow owner)
        {
            InitializeComponent();
            mainWindow = owner;
            mainWindow.ConfigureWindowLayout(this);
        }
    }
}
