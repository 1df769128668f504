using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the shell shows or hides its delete button with the key rights).
    public sealed partial class KeyListWindow : Window
    {
        private MainWindow mainWindow;

        public KeyListWindow(MainWindow owner)
        {
            InitializeComponent();
            mainWindow = owner;
            mainWindow.ConfigureWindowLayout(this);
        }
    }
}
