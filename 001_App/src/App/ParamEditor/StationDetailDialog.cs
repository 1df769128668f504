using System;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    // The station-file browser the shell opens as a tab: the smallest form of its twins, GridApplication's
    // and ResourcesApp's ArchiveWindow2, joined to this program's station store. A station file (the
    // database the station window writes its archives to, each a table named by SubCommandLabel) is
    // chosen, each archive it holds gets a button, and a button shows that table in an archive window.
    public sealed class StationDetailDialog : Window
    {
        private MainWindow mainWindow;

        private SqliteStore Service = new SqliteStore();

        private Label PathLabel = new Label();

        private StackPanel ArchivePanel = new StackPanel();

        public StationDetailDialog(MainWindow owner, string device = "")
        {
            mainWindow = owner;
            mainWindow.ConfigureWindowLayout(this);
            Button browseButton = new Button { Content = CommonCore.Properties.Resources.sDBsoubor };
            browseButton.Click += OnBrowseClick;
            StackPanel panel = new StackPanel();
            panel.Children.Add(browseButton);
            panel.Children.Add(PathLabel);
            panel.Children.Add(ArchivePanel);
            Content = panel;
            if (device != string.Empty)
            {
                LoadFile(device);
            }
        }

        /// <summary>
        /// Set by the station window, which opens a station's stored data for viewing only.
        /// </summary>
        internal bool IsReadOnly;

        /// <summary>
        /// The station data file shown (its connection string); empty until LoadFile.
        /// </summary>
        internal string FilePath = string.Empty;

        private void OnBrowseClick(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            if (dialog.ShowDialog().GetValueOrDefault())
            {
                LoadFile(dialog.FileName);
            }
        }

        /// <summary>
        /// As the twins' LoadFile: the file's archives get their buttons; a file that cannot be
        /// read shows the invalid-file message and no buttons.
        /// </summary>
        internal void LoadFile(string path)
        {
            ArchivePanel.Children.Clear();
            FilePath = StringLookup.Get(-787217738) + path;
            Title = path;
            PathLabel.Content = path;
            try
            {
                foreach (AppConstants.ArchiveCommandItem item in mainWindow.BuildArchiveCommands())
                {
                    string name = mainWindow.SubCommandLabel(item.subCommand);
                    if (Service.RecordExists(FilePath, name))
                    {
                        Button archiveButton = new Button { Content = name, Tag = name };
                        archiveButton.Click += OnArchiveClick;
                        ArchivePanel.Children.Add(archiveButton);
                    }
                }
            }
            catch
            {
                ArchivePanel.Children.Clear();
                mainWindow.ShowMessage(CommonCore.Properties.Resources.sNespravnySoubor);
            }
        }

        private void OnArchiveClick(object sender, RoutedEventArgs e)
        {
            string name = (string)((Button)sender).Tag;
            ArchiveViewerWindow window = new ArchiveViewerWindow(mainWindow, false);
            window.AddTable(name, Service.QueryTable(FilePath, name));
            window.Show();
        }
    }
}
