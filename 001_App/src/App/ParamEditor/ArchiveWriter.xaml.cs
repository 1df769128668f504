using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (with a factory key the shell lets the user pick an archive file from the export folder with it, and reads SelectedPath when it returns true).
    public sealed partial class ArchiveWriter : Window
    {
        private MainWindow mainWindow;

        internal string SelectedPath = string.Empty;

        public ArchiveWriter(MainWindow owner)
        {
            InitializeComponent();
            mainWindow = owner;
            if (Directory.Exists(mainWindow.ExportFolder))
            {
                FileList.ItemsSource = Directory.GetFiles(mainWindow.ExportFolder);
            }
            mainWindow.ConfigureWindowLayout(this);
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            // Without a chosen file the dialog stays open.
            if (FileList.SelectedItem != null)
            {
                SelectedPath = (string)FileList.SelectedItem;
                DialogResult = true;
            }
        }
    }
}
