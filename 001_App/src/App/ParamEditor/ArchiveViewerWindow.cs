using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the shell opens it as a tab from the archive-viewer action; fromDevice is true from the device, false from a file).
    // As GridApplication's ArchiveWindow does, each archive added becomes a tab with its table in a grid.
    public sealed class ArchiveViewerWindow : Window
    {
        private MainWindow mainWindow;

        private TabControl archiveTabs = new TabControl();

        public ArchiveViewerWindow(MainWindow owner, bool fromDevice)
        {
            mainWindow = owner;
            mainWindow.ConfigureWindowLayout(this);
            Title = CommonCore.Properties.Resources.sArchivy;
            // The export button hands the shown archive to the column-chooser export, as the
            // calculator's archive window does.
            Button exportButton = new Button { Content = CommonCore.Properties.Resources.sExport };
            exportButton.Click += OnExportClick;
            DockPanel panel = new DockPanel();
            DockPanel.SetDock(exportButton, Dock.Top);
            panel.Children.Add(exportButton);
            // From the device the window reads its archives itself, as GridApplication's
            // ArchiveWindow opened from the device does (ReadArchives, its read-all button).
            if (fromDevice)
            {
                Button readButton = new Button { Content = CommonCore.Properties.Resources.sCti };
                readButton.Click += OnReadClick;
                DockPanel.SetDock(readButton, Dock.Top);
                panel.Children.Add(readButton);
            }
            panel.Children.Add(archiveTabs);
            Content = panel;
        }

        private void OnExportClick(object sender, RoutedEventArgs e)
        {
            if (archiveTabs.SelectedItem != null)
            {
                ArchivePage page = GetActiveArchive();
                new ExportWindow(mainWindow, page.Table, page.Name, page.Archive).ShowDialog();
            }
        }

        /// <summary>
        /// An identification read, then every archive of the shell's list over the whole time
        /// span, each shown in its tab; a failed read stops the run and is reported.
        /// </summary>
        private async void OnReadClick(object sender, RoutedEventArgs e)
        {
            try
            {
                structReadData readData = await mainWindow.ExecuteDeviceOperationAsync(COMMAND.IDENTIFICATION, SUB_COMMAND.STANDARD, null);
                Cas_Od_Do casData = new Cas_Od_Do();
                casData.casOd = new DATETIMEFabric(Telves.Comms.Core.Constants.MIN_TIME_VALUE);
                casData.casDo = new DATETIMEFabric(Telves.Comms.Core.Constants.MAX_TIME_VALUE);
                foreach (AppConstants.ArchiveCommandItem item in mainWindow.BuildArchiveCommands())
                {
                    structReadData itemData = mainWindow.ReadOnDispatcher(readData, COMMAND.COMMAND_73_Read_Archives, item.subCommand, casData);
                    AddArchive(itemData.souborDT, item.archivType);
                }
                mainWindow.ShowMessage(CommonCore.Properties.Resources.sArchivyVycteny);
            }
            catch (Exception err)
            {
                mainWindow.HandleNackError(err, true);
            }
        }

        /// <summary>
        /// One archive shown in a tab: its type, the name its tab shows and its table.
        /// </summary>
        public sealed class ArchivePage
        {
            public ARCHIVETYPE Type;
            public string Name;
            public DataTable Table;
            public PARAM.ArchiveStructure Archive;
        }

        /// <summary>
        /// Reads the whole archive of the given type from the content and shows it in a new tab,
        /// which becomes the active one.
        /// </summary>
        internal void AddArchive(ContentDT content, ARCHIVETYPE type)
        {
            ArchivePage page = new ArchivePage();
            page.Type = type;
            page.Name = type.ToString();
            page.Archive = PARAM.CreateArchiveStructureFromDT(content, type, Telves.Comms.Core.Constants.MIN_TIME_VALUE, Telves.Comms.Core.Constants.MAX_TIME_VALUE);
            page.Table = PARAM.SetDataTableFromArchiveStructure(page.Archive);
            AddPage(page);
        }

        /// <summary>
        /// Shows a stored archive table (a station file's, read by the station detail window) in
        /// a new tab, which becomes the active one.
        /// </summary>
        internal void AddTable(string name, DataTable table)
        {
            AddPage(new ArchivePage { Name = name, Table = table });
        }

        private void AddPage(ArchivePage page)
        {
            DataGrid grid = new DataGrid { IsReadOnly = true, ItemsSource = page.Table.DefaultView };
            archiveTabs.Items.Add(new TabItem { Header = page.Name, Content = grid, Tag = page });
            archiveTabs.SelectedIndex = archiveTabs.Items.Count - 1;
        }

        /// <summary>
        /// The individual archives (the communication archive the content holds) are not shown:
        /// as the calculator's saved-file window does with the same two buttons
        /// (SaveBinaryArchive), the archive is written to the export folder and handed to the
        /// shell's archive import; a content without it shows the import's error.
        /// </summary>
        internal void AddIndividualArchives(ContentDT content)
        {
            if (content.IsArchiv(ARCHIVETYPE.ARCHIVE_INDIVIDAL))
            {
                string nazevSouboru = mainWindow.BuildExportName(ElgasII.TYPE_NAME_DT.idStaniceVyrobnit, content.treeStructure);
                string cesta = mainWindow.ExportFolder + Telves.Comms.Core.Constants.fileSeparator + nazevSouboru + MainWindow.ArchiveKomunikaceExtension;
                System.IO.File.WriteAllBytes(cesta, content.Get(ARCHIVETYPE.ARCHIVE_INDIVIDAL).ToArray());
                mainWindow.ProcessSelectedArchive(cesta, nazevSouboru);
            }
            else
            {
                mainWindow.ShowError(CommonCore.Properties.Resources.sChybaOperace + CommonCore.Properties.Resources.sArchivKomunikace);
            }
        }

        internal ArchivePage GetActiveArchive()
        {
            // No tab is shown after the individual archives, which the window only imports.
            return archiveTabs.SelectedItem == null ? new ArchivePage() : (ArchivePage)((TabItem)archiveTabs.SelectedItem).Tag;
        }
    }
}
