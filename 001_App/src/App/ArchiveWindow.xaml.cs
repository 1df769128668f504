/*
 * Code-behind for a WPF archive window. The constructor lines up sixteen archive slots across
 * three parallel arrays: grids, data tables and tabs. Each index names one archive in all three
 * arrays. The second constructor runs that setup first, keeps the calling MainWindow and
 * AutoRefresh, and applies the licence state. It then either hides the archive tabs or, when
 * HaspInfo.jeTovarniKlic is set, gives every tab a warning-panel tooltip built by the MainWindow.
 */
using static AHoHASP.HASP;
using CommonCore;
using System.Data;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Drivers.ElgasII;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace App {
    public sealed partial class ArchiveWindow : Window {
        /// <summary>
        /// The MainWindow passed to the second constructor; only that constructor sets it, so after
        /// the parameterless constructor alone it stays null.
        /// </summary>
        private MainWindow archiveModel;
        private ArchiveStructure archive;
        /// <summary>
        /// Set to DisplayMode.ConfigMode.Archive by the parameterless constructor, so every
        /// instance starts in that mode.
        /// </summary>
        public DisplayMode.ConfigMode CurrentMode;
        public ACTUAL_INFORMATION ActualInformation;
        public bool IsModified;
        public SqliteStore Publisher;
        public bool IsContentLoaded;
        /// <summary>
        /// Whether the export tab may open a read: set with PrimaryButton's state in
        /// ApplyLicenseState, read by a tab header double click.
        /// </summary>
        internal bool AllowExportOpen;
        private string filePath;

        private bool isInitialized;
        /// <summary>
        /// Starts as the default TimeRange value.
        /// </summary>
        private TimeRange casData = default;
        /// <summary>
        /// Every table is created empty at field initialisation, which runs before the constructor
        /// body, so every Tables slot gets a non-null table. The slot order lives in the
        /// constructor, not in this list, so dataTable14 and archiveType14Table are separate tables
        /// in slots 13 and 14.
        /// </summary>
        private DataTable archiveType1Table = new DataTable(),
                          archiveType3Table = new DataTable(), archiveType4Table = new DataTable(),
                          archiveType9Table = new DataTable(), archiveType0Table = new DataTable(),
                          archiveType6Table = new DataTable(), archiveType7Table = new DataTable(), archiveType2Table = new DataTable(),
                          archiveType8Table = new DataTable(), archiveType10Table = new DataTable(), archiveTable = new DataTable(),
                          archiveType5Table = new DataTable(), archiveType13Table = new DataTable(), dataTable14 = new DataTable(), archiveType14Table = new DataTable(), archiveType15Table = new DataTable(), combinedTable = new DataTable();
        /// <summary>
        /// The three arrays run in parallel: dataGrids[i], Tables[i] and TabItems[i] belong to the
        /// same archive. Reordering one array without the other two pairs a tab with the wrong grid
        /// or table. Example: slot 10 is ArchiveGrid, archiveTable and ArchiveTab.
        /// </summary>
        private DataGrid[] dataGrids = new DataGrid[16];
        public DataTable[] Tables = new DataTable[16];
        private TabItem[] TabItems = new TabItem[16];
        /// <summary>
        /// Defaults to true; the second constructor overwrites it with its autoRefresh argument.
        /// </summary>
        public bool AutoRefresh = true;
        public ArchiveWindow() {
            // Must run first, because the array assignments below read the element fields it
            // fills.
            InitializeComponent();
            this.dataGrids[0] = this.ArchiveType1Grid;
            this.dataGrids[1] = this.ArchiveType3Grid;
            this.dataGrids[2] = this.AlarmsGrid;
            this.dataGrids[3] = this.ArchiveType9Grid;
            this.dataGrids[4] = this.ArchiveType0Grid;
            this.dataGrids[5] = this.ArchiveType6Grid;
            this.dataGrids[6] = this.ArchiveType7Grid;
            this.dataGrids[7] = this.ArchiveType2Grid;
            this.dataGrids[8] = this.ArchiveType8Grid;
            this.dataGrids[9] = this.ArchiveType10Grid;
            this.dataGrids[10] = this.ArchiveGrid;
            this.dataGrids[11] = this.ConfigGrid;
            this.dataGrids[12] = this.ArchiveType13Grid;
            // Slot 13 gets a DataGrid made here rather than one of the window's named grids, while
            // its tab is ExportTab and its table is dataTable14.
            this.dataGrids[13] = new DataGrid();
            this.dataGrids[14] = this.ArchiveType14Grid;
            this.dataGrids[15] = this.AboutGrid;
            this.Tables[0] = this.archiveType1Table;
            this.Tables[1] = this.archiveType3Table;
            this.Tables[2] = this.archiveType4Table;
            this.Tables[3] = this.archiveType9Table;
            this.Tables[4] = this.archiveType0Table;
            this.Tables[5] = this.archiveType6Table;
            this.Tables[6] = this.archiveType7Table;
            this.Tables[7] = this.archiveType2Table;
            this.Tables[8] = this.archiveType8Table;
            this.Tables[9] = this.archiveType10Table;
            this.Tables[10] = this.archiveTable;
            this.Tables[11] = this.archiveType5Table;
            this.Tables[12] = this.archiveType13Table;
            this.Tables[13] = this.dataTable14;
            this.Tables[14] = this.archiveType14Table;
            this.Tables[15] = this.archiveType15Table;
            this.TabItems[0] = this.ArchiveType1Tab;
            this.TabItems[1] = this.ArchiveType3Tab;
            this.TabItems[2] = this.AlarmsTab;
            this.TabItems[3] = this.ArchiveType9Tab;
            this.TabItems[4] = this.ArchiveType0Tab;
            this.TabItems[5] = this.ArchiveType6Tab;
            this.TabItems[6] = this.ArchiveType7Tab;
            this.TabItems[7] = this.ArchiveType2Tab;
            this.TabItems[8] = this.ArchiveType8Tab;
            this.TabItems[9] = this.ArchiveType10Tab;
            this.TabItems[10] = this.ArchiveTab;
            this.TabItems[11] = this.ArchiveType5Tab;
            this.TabItems[12] = this.ArchiveType13Tab;
            this.TabItems[13] = this.ExportTab;
            this.TabItems[14] = this.ArchiveType14Tab;
            this.TabItems[15] = this.ArchiveType15Tab;
            this.CurrentMode = DisplayMode.ConfigMode.Archive;
            // ActionPanel starts collapsed in every instance.
            this.ActionPanel.Visibility = Visibility.Collapsed;
            // Each window gets its own SqliteStore instance.
            this.Publisher = new SqliteStore();
            // The button caption joins two resource strings with two StringTable entries, in that
            // fixed order.
            GraphButton.Content = CommonCore.Properties.Resources.sGraf + StringTable.Get(-434671589) + CommonCore.Properties.Resources.sPro + StringTable.Get(-434671600);
        }
        /// <summary>
        /// Chains to the parameterless constructor, so the element fields and all three arrays are
        /// filled before the licence and tab steps below use the window.
        /// </summary>
        public ArchiveWindow(MainWindow mainWindow, bool autoRefresh) : this() {
            this.archiveModel = mainWindow;
            this.AutoRefresh = autoRefresh;
            // Runs after archiveModel and AutoRefresh are assigned, so both already hold the
            // caller's values.
            this.ApplyLicenseState();
            // With autoRefresh false the archive tabs are hidden and no tooltips are added.
            // Tooltips are only assigned when autoRefresh is true and HaspInfo.jeTovarniKlic is
            // set.
            if (!autoRefresh) {
                this.HideArchiveTabs();
            } else {
                if (AHoHASP.HASP.HaspInfo.jeTovarniKlic) {
                    // Covers all sixteen TabItems entries, including ExportTab and ArchiveType15Tab.
                    // Because it calls archiveModel, it depends on the mainWindow argument not
                    // being null.
                    foreach (TabItem i in this.TabItems) {
                        // CreateWarningPanel is called once per tab. Its text joins the sCti
                        // resource, a StringTable entry and the sHELP_44 resource.
                        i.ToolTip = this.archiveModel.CreateWarningPanel(CommonCore.Properties.Resources.sCti + StringTable.Get(-434671496) + CommonCore.Properties.Resources.sHELP_44);
                    }
                }
            }
            // Centres the window on the screen when it is shown.
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }
    }
}
