using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the shell opens it as the settings tab; its first option asks that a reset also resets the device, the second is read by the admin menu, and its label shows the running operation).
    public sealed partial class ConfigView : Window
    {
        private MainWindow mainWindow;

        public ConfigView(MainWindow owner)
        {
            InitializeComponent();
            mainWindow = owner;
            mainWindow.ConfigureWindowLayout(this);
        }
    }
}
