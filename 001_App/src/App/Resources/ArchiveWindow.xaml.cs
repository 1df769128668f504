/*
 * Shows a device's archives in a WPF window with sixteen tabs. The constructor ties each tab to
 * one grid and one DataTable through three index-aligned arrays, so slot n in cDataGrid,
 * ArchiveTables and arrayTabItem refers to the same archive. Data arrives by one of two paths:
 * read from the device (RequestRead → ReadArchive → SaveAndLoad → LoadContent → LoadArchive →
 * writeDataTable → BindGrid), or as ready tables for viewing through ShowDataTable. Loading
 * selects the tab for the archive type first, because the store key and table index used when
 * saving are read from the selected tab. Button handlers delete archives on the device, merge
 * labels, export tables and enable controls from IsEditable and the flags in
 * AHoHASP.HASP.HaspInfo.
 */
using System;
using System.IO;
using System.Data;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.Resources
{
    /// <summary>
    /// Interaction logic for ArchiveWindow
    /// </summary>
    public sealed partial class ArchiveWindow : Window
    {
        public delegate bool ArchiveProgressHandler(object sender, MyProgressChangedEventArgs e);

        /// <summary>
        /// An archive type value outside the named ARCHIVETYPE members. LoadArchive handles it in
        /// the same branch as ALARMHISTORY: it fills the same history and setup tables but binds
        /// without saving. SelectTab maps it to the same tab index 11.
        /// </summary>
        private const ARCHIVETYPE AlarmSetupArchive = (ARCHIVETYPE)251;
        /// <summary>
        /// Compared with the integer value of HaspInfo.RoleKlic in LoadContent. When they are
        /// equal, the decimals of every decimal quantity in the loaded tree are forced to 6, which
        /// overrides both import checkboxes.
        /// </summary>
        private const int ServiceRoleKey = 1475;

        /// <summary>
        /// Reference to the parent window and the state of the shown archive
        /// </summary>
        #region
        private MainWindow gui;
        /// <summary>
        /// The archive structure most recently passed to LoadArchive. BindGrid copies it into each
        /// bound grid's Tag, where the CSV export and the selection details read it;
        /// ShowExportWindow passes this field directly.
        /// </summary>
        ArchiveStructure Archiv;
        /// <summary>
        /// Set to Serial in the constructor; nothing else in this class assigns it.
        /// </summary>
        public ConfigTables.ButtonId CurrentMode;
        /// <summary>
        /// Replaced every time a status cell is selected in one of the time-stamped grids. It holds
        /// the decoded status word that gui.BuildStatusReport turns into row detail text.
        /// </summary>
        public ACTUAL_INFORMATION CurrentInfo;
        /// <summary>
        /// Set only by UpdateButtonStates while the support tab is selected in editable mode.
        /// TabHeader_MouseDown allows a double-click read of the support tab only while this is
        /// true.
        /// </summary>
        public bool HasExtendedAccess;
        /// <summary>
        /// Created once in the constructor and used for every save, merge, drop and read against
        /// the files named in gui.ConfigFile.
        /// </summary>
        public SqliteStore Store;
        /// <summary>
        /// True after LoadContent or LoadArchive and false after ShowDataTable.
        /// tabControl_SelectionChanged shows the status detail panel only when it is true, so ready
        /// tables shown read-only never open that panel.
        /// </summary>
        public bool IsArchiveLoaded;
        #endregion

        /// <summary>
        /// The time range computed by the last ReadArchive call. Because it is a field, its value
        /// survives between reads, and in All or Interval mode the same value is handed to every
        /// export request.
        /// </summary>
        private Cas_Od_Do readRange = default(Cas_Od_Do);

        /// <summary>
        /// Local data vartiables for the specific archives.
        /// Are refreshed everytime, when the archive is changed
        /// </summary>
        #region
        DataTable ctmpTabDaily = new DataTable();
        /// <summary>
        /// Each of these tables is replaced, not cleared, when its archive loads. LoadArchive
        /// therefore also reassigns the matching ArchiveTables slot, so the array keeps pointing at
        /// the current table.
        /// </summary>
        DataTable ctmpTabHourly = new DataTable();
        DataTable ctmpTabConfig = new DataTable();
        DataTable ctmpTabUnit = new DataTable();
        DataTable ctmpTabAlarm5min = new DataTable();
        DataTable ctmpTabValueNow = new DataTable();
        DataTable ctmpTabControl = new DataTable();
        DataTable ctmpTabStatus = new DataTable();
        DataTable ctmpTabDispatch = new DataTable();
        DataTable ctmpTabSystem = new DataTable();
        DataTable ctmpTabAlarmEvent = new DataTable();
        DataTable ctmpTabAlarmHistory = new DataTable();
        DataTable ctmpTabMainSettings = new DataTable();
        DataTable ctmpTabSupportData = new DataTable();
        DataTable ctmpTabPipeFlange = new DataTable();
        DataTable ctmpTabModbusProtocol = new DataTable();
        /// <summary>
        /// The setup part of the alarm history archive. It has no slot in ArchiveTables and feeds
        /// only RecordDetailGrid, the store merges in writeDataTable and ExecuteAction, and the
        /// file export on the history tab.
        /// </summary>
        DataTable ctmpTabAlarmSetup = new DataTable();
        // This array simplify work with DataGrids
        DataGrid[] cDataGrid = new DataGrid[16];
        // This array simplify work with DataTables
        public DataTable[] ArchiveTables = new DataTable[16];
        // This array simplify work with TabItems
        TabItem[] arrayTabItem = new TabItem[16];
        #endregion

        /// <summary>
        /// Property informing, that the window is opened according to the customer demand
        /// </summary>
        public bool IsEditable = true;

        /// <summary>
        /// Initializes the controls and the lookup arrays
        /// </summary>
        public ArchiveWindow()
        {
            // Must run first. It creates the named grids and tabs that the arrays below capture;
            // before it runs they are null and the arrays would hold nulls.
            InitializeComponent();

            // Slot n of each array belongs to tab n+1. Slot 7 takes DetailGridOne because the
            // status archive is bound there rather than to a grid of its own name.
            cDataGrid[0] = ArchiveGrid01;
            cDataGrid[1] = ArchiveGrid02;
            cDataGrid[2] = ArchiveGrid03;
            cDataGrid[3] = ArchiveGrid04;
            cDataGrid[4] = ArchiveGrid05;
            cDataGrid[5] = ArchiveGrid06;
            cDataGrid[6] = ArchiveGrid07;
            cDataGrid[7] = DetailGridOne;
            cDataGrid[8] = ArchiveGrid09;
            cDataGrid[9] = ArchiveGrid10;
            cDataGrid[10] = ArchiveGrid11;
            cDataGrid[11] = ArchiveGrid12;
            cDataGrid[12] = ArchiveGrid13;
            // No grid of the support tab is stored here, so a fresh DataGrid fills slot 13. This
            // keeps lookups such as HideGrid and cDataGrid[SelectedIndex] from reading null on
            // that index.
            cDataGrid[13] = new DataGrid();
            cDataGrid[14] = ArchiveGrid15;
            cDataGrid[15] = ArchiveGrid16;

            // These slots start on the empty tables created with the fields, and LoadArchive later
            // swaps in the filled ones. Slot 13 keeps its empty table because the support archive
            // is never converted to a table in this class.
            ArchiveTables[0] = ctmpTabDaily;
            ArchiveTables[1] = ctmpTabHourly;
            ArchiveTables[2] = ctmpTabConfig;
            ArchiveTables[3] = ctmpTabUnit;
            ArchiveTables[4] = ctmpTabAlarm5min;
            ArchiveTables[5] = ctmpTabValueNow;
            ArchiveTables[6] = ctmpTabControl;
            ArchiveTables[7] = ctmpTabStatus;
            ArchiveTables[8] = ctmpTabDispatch;
            ArchiveTables[9] = ctmpTabSystem;
            ArchiveTables[10] = ctmpTabAlarmEvent;
            ArchiveTables[11] = ctmpTabAlarmHistory;
            ArchiveTables[12] = ctmpTabMainSettings;
            ArchiveTables[13] = ctmpTabSupportData;
            ArchiveTables[14] = ctmpTabPipeFlange;
            ArchiveTables[15] = ctmpTabModbusProtocol;

            // Tab order here must match the indexes used in SelectTab, BuildTabRequest,
            // GetSelectedArchiveKey and ExecuteAction, since all of them switch on the same
            // positions.
            arrayTabItem[0] = ArchiveTab01;
            arrayTabItem[1] = ArchiveTab02;
            arrayTabItem[2] = ArchiveTab03;
            arrayTabItem[3] = ArchiveTab04;
            arrayTabItem[4] = ArchiveTab05;
            arrayTabItem[5] = ArchiveTab06;
            arrayTabItem[6] = ArchiveTab07;
            arrayTabItem[7] = ArchiveTab08;
            arrayTabItem[8] = ArchiveTab09;
            arrayTabItem[9] = ArchiveTab10;
            arrayTabItem[10] = ArchiveTab11;
            arrayTabItem[11] = ArchiveTab12;
            arrayTabItem[12] = ArchiveTab13;
            arrayTabItem[13] = ArchiveTab14;
            arrayTabItem[14] = ArchiveTab15;
            arrayTabItem[15] = ArchiveTab16;

            // The detail panel stays hidden until a status archive has been loaded and its tab is
            // selected.
            CurrentMode = ConfigTables.ButtonId.Serial;
            DetailPanel.Visibility = Visibility.Collapsed;
            Store = new SqliteStore();
        }

        /// <summary>
        /// Constructor for opening the Form in the mode according to the demand
        /// </summary>
        public ArchiveWindow(MainWindow k, bool q)
            : this()
        {
            // gui must be assigned before UpdateButtonStates, which builds tooltips through it.
            gui = k;
            IsEditable = q;

            // Button states depend on IsEditable, so they are computed only after the mode flag q
            // has been stored.
            UpdateButtonStates();

            // In read-only mode every tab starts collapsed. ShowTab, and LoadArchive for non-empty
            // archives, make visible only the tabs that receive data.
            if (q == false)
            {
                HideTabs();
            }
            else
            {
                // With the factory key in editable mode, every tab gets the same tooltip, built
                // from three text parts.
                if (AHoHASP.HASP.HaspInfo.jeTovarniKlic == true)
                {
                    // Its only and only for the Factory customer
                    foreach (TabItem T in this.arrayTabItem)
                    {
                        T.ToolTip = gui.CreateMessagePanel(Strings.Text062 + StringTable.Get(1752816712) + Strings.LocalizedText59());
                    }
                }
            }

            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }

        /// <summary>
        /// For the data selection above the DataGrids
        /// </summary>
        private void dataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Any exception in the decoding below is caught and discarded, for example a column 2
            // that does not convert to bool or hex that does not parse. The selection then simply
            // shows no new details.
            try
            {
                DataGrid grid = (DataGrid)sender;
                if (grid.SelectedItem != null)
                {
                    // Only these grids are searched for status cells. ArchiveGrid04 decodes them
                    // as UNIT diagnostics; all the others decode them as ARCHIVE diagnostics.
                    bool timeGrid = sender == ArchiveGrid01 || sender == ArchiveGrid02 || sender == ArchiveGrid03 ||
                        sender == ArchiveGrid04 || sender == ArchiveGrid09 || sender == ArchiveGrid11 ||
                        sender == ArchiveGrid15 || sender == ArchiveGrid16;
                    if (timeGrid)
                    {
                        DataRow row = ((DataRowView)grid.SelectedItem).Row;
                        int i = 0;
                        // Every cell of the selected row is tested. A status cell is one that does
                        // not parse as a date, is exactly 17 characters long, has the separator
                        // string at position 8 and is not in column 1.
                        while (i < row.ItemArray.Length)
                        {
                            string value = row.ItemArray[i].ToString();
                            // Column 2 is read as the daylight-saving flag for every cell, so in
                            // these grids it must hold a value that converts to bool.
                            bool summerTime = Convert.ToBoolean(row.ItemArray[2]);
                            DateTime parsed;
                            bool notDate = !DateTime.TryParse(value, out parsed);
                            if (notDate)
                            {
                                bool isStatus = value.Length == 17 && value[8].ToString() == StringTable.Get(1752817651) && i != 1;
                                if (isStatus)
                                {
                                    SYSTEMDATAKONST constParam = gui.CurrentTreeStructure.ConstParam;
                                    constParam.StatusType = (TYPDLMSDIAG)gui.GetStatusCode();
                                    // With the separator removed, 16 hex digits remain. HexToBytes
                                    // turns them into 8 bytes in reversed order, so for
                                    // 0000000100000002 on a little-endian machine w32_0 becomes 2
                                    // and w32_1 becomes 1. The last eight digits therefore form
                                    // the first word.
                                    value = value.Replace(StringTable.Get(1752817651), string.Empty);
                                    byte[] bytes = HexToBytes(value);
                                    // CurrentInfo is rebuilt for each status cell, so when a row
                                    // has several status cells it ends up holding the last one
                                    // decoded.
                                    CurrentInfo = new ACTUAL_INFORMATION();
                                    TYPDIAGNOSTIKY kind = sender == ArchiveGrid04 ? TYPDIAGNOSTIKY.UNIT : TYPDIAGNOSTIKY.ARCHIVE;
                                    CurrentInfo.OkamzityStatus = new StatusWord(kind)
                                    {
                                        ConstParam = gui.CurrentTreeStructure.ConstParam,
                                        isSommerDST = summerTime,
                                        w32_0 = BitConverter.ToUInt32(bytes, 0),
                                        w32_1 = BitConverter.ToUInt32(bytes, 4)
                                    };
                                    // gui turns the decoded status into text and attaches it as
                                    // the row detail of this grid.
                                    gui.AddRowDetailsTemplate(grid, gui.BuildStatusReport(CurrentInfo));
                                }
                            }
                            i++;
                        }
                    }

                    // Status detail grid. The grid's Tag structure supplies the columns, and
                    // column i of the structure is taken to match cell i of the selected row. For
                    // each binary column, its name and the text for the cell's logic state are
                    // appended.
                    if (sender == DetailGridOne)
                    {
                        string text = string.Empty;
                        if (grid.Tag is ArchiveStructure)
                        {
                            ArchiveStructure structure = (ArchiveStructure)grid.Tag;
                            int i = 0;
                            while (i < structure.Columns.Count)
                            {
                                if (structure.Columns[i].Tag is VELICINABINDATA)
                                {
                                    string name = string.Empty;
                                    string state = string.Empty;
                                    VELICINABINDATA binary = (VELICINABINDATA)structure.Columns[i].Tag;
                                    name = ((OBJEKTCISLODATA)binary).Nazev;
                                    // Zero picks TextProLog0 and any other integer picks
                                    // TextProLog1. A cell that does not convert to an integer
                                    // throws into the outer catch.
                                    if (Convert.ToInt32(((DataRowView)grid.SelectedItem).Row.ItemArray[i]) == 0)
                                    {
                                        state = binary.TextProLog0;
                                    }
                                    else
                                    {
                                        state = binary.TextProLog1;
                                    }
                                    // The detail template is set again after each binary column
                                    // with the text gathered so far, so the last call carries the
                                    // full list.
                                    text = text + name + StringTable.Get(1752817547) + state + StringTable.Get(1752817561);
                                    gui.AddRowDetailsTemplate(grid, text);
                                }
                                i++;
                            }
                        }
                    }

                    // System data grid. The report is built from the column metadata in the grid's
                    // Tag structure alone, not from the selected row's values. Selecting any row
                    // of this grid therefore shows the same text.
                    if (sender == ArchiveGrid10)
                    {
                        string report = string.Empty;
                        int count = 0;
                        if (grid.Tag is ArchiveStructure)
                        {
                            ArchiveStructure structure = (ArchiveStructure)grid.Tag;
                            int i = 0;
                            while (i < structure.Columns.Count)
                            {
                                if (structure.Columns[i].Tag is SYSTEMDATA)
                                {
                                    count++;
                                    // Only the first SYSTEMDATA column is reported; later ones
                                    // only raise the counter.
                                    if (count == 1)
                                    {
                                        SYSTEMDATA system = (SYSTEMDATA)structure.Columns[i].Tag;
                                        // Bit 0 of PodminkyProHutnotu chooses the headline. When
                                        // it is clear, a plain text is used; when it is set, the
                                        // default unit from TypHutnotaDefaultJednotka is added.
                                        if ((system.PodminkyProHutnotu & 1) == 0)
                                        {
                                            report = report + Strings.LocalizedText1022 + StringTable.Get(1752816773) + AppResources.LocalizedString1752769825().ToUpper() + StringTable.Get(1752817554);
                                        }
                                        else
                                        {
                                            report = report + Strings.LocalizedText1022 + StringTable.Get(1752816773) + Strings.CalculationRequirements.ToUpper() + StringTable.Get(1752817568) + ResourceString.GetJednotky(system.TypHutnotaDefaultJednotka) + StringTable.Get(1752817595);
                                        }
                                        report = report + AppResources.LocalizedString1752772027 + StringTable.Get(1752815692);
                                        // PodminkyProHutnotu and PodminkyProSpalneTeplo are used
                                        // whole as indexes into the two text tables. A value
                                        // outside those arrays throws, and the catch then drops
                                        // the whole report.
                                        report = report + ResourceString.GetString(Constants.TxtPrepocetHustoty[system.PodminkyProHutnotu]) + StringTable.Get(1752815692);
                                        report += StringTable.Get(1752815692);
                                        report = report + AppResources.Text66 + StringTable.Get(1752815684) + ResourceString.GetJednotky(system.TypSpalneTeploDefaultJednotka) + StringTable.Get(1752817595);
                                        report = report + AppResources.LocalizedString1752772162 + StringTable.Get(1752815692);
                                        report = report + Constants.TxtPrepocetSpalnehoTepla[system.PodminkyProSpalneTeplo] + StringTable.Get(1752815692);
                                        report += StringTable.Get(1752815692);
                                    }
                                }
                                if (structure.Columns[i].Tag is VELICINAJEDNDESETINYDATA)
                                {
                                    VELICINAJEDNDESETINYDATA quantity = (VELICINAJEDNDESETINYDATA)structure.Columns[i].Tag;
                                    // Every VELICINAJEDNDESETINYDATA column adds one line with its
                                    // formatted name and its unit.
                                    report = report + gui.FormatObjectName(quantity) + StringTable.Get(1752815684) + quantity.Jednotky + StringTable.Get(1752817595);
                                }
                                i++;
                            }
                        }
                        // Called even when no matching column exists, in which case the detail
                        // text is empty.
                        gui.AddRowDetailsTemplate(grid, report);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Formatting the Columns in the DataGrids
        /// </summary>
        private void dataGrid_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            // Every generated column is replaced by a new column bound through an explicit path.
            // It is then formatted or hidden according to its header name and to the grid that
            // raised the event.
            string columnname = e.PropertyName;
            System.Windows.Data.Binding binding = new System.Windows.Data.Binding();

            // Header names that get special treatment, read by index from the shared field-name
            // tables.
            string minimumColumn = Constants.TxtPoleDatabazeExtremu[2];
            string maximumColumn = Constants.TxtPoleDatabazeExtremu[4];
            string firstSettingColumn = Constants.TxtPoleDatabazeNastaveni[0];
            string generalColumn = Constants.TxtPoleDatabazeNastaveni[1];
            string reductionColumn = Constants.TxtPoleDatabazeNastaveni[2];
            string portColumn = Constants.TxtPoleDatabazeNastaveni2[1];

            // Names containing this marker are used unchanged as the binding path. All other names
            // are wrapped between two fixed strings before being parsed as a property path.
            bool isPlainPath = columnname.Contains(StringTable.Get(1752815719));
            if (isPlainPath)
            {
                binding.Path = new System.Windows.PropertyPath(columnname);
            }
            else
            {
                binding.Path = new System.Windows.PropertyPath(StringTable.Get(1752817163) + columnname + StringTable.Get(1752817155));
            }
            // The replacement keeps the kind of column WPF generated. Check box columns stay check
            // boxes, everything else becomes a text column, and the raw property name becomes the
            // header.
            bool isCheckBox = e.Column is DataGridCheckBoxColumn;
            if (isCheckBox)
            {
                e.Column = new DataGridCheckBoxColumn { Header = columnname, Binding = binding };
            }
            else
            {
                e.Column = new DataGridTextColumn { Header = columnname, Binding = binding };
            }
            // Value, minimum and maximum columns get a number format. ArchiveGrid06 and
            // ArchiveGrid07 use the secondary format and every other grid uses the primary one.
            bool isValueColumn = e.Column.Header.ToString() == generalColumn || e.Column.Header.ToString() == minimumColumn ||
                               e.Column.Header.ToString() == maximumColumn;
            if (isValueColumn)
            {
                bool useSecondary = (sender == ArchiveGrid06 || sender == ArchiveGrid07);
                if (useSecondary)
                {
                    (e.Column as DataGridTextColumn).Binding.StringFormat = MainApplication.GetSecondaryValue();
                }
                else
                {
                    (e.Column as DataGridTextColumn).Binding.StringFormat = MainApplication.GetPrimaryValue();
                }
            }
            // The reduction column is hidden unless gui is in the Setup layout. The cast expects
            // this column to have been generated as a check box column.
            bool hideReduction = e.Column.Header.ToString() == reductionColumn && !(gui.CurrentView == ConfigTables.LayoutMode.Setup);
            if (hideReduction)
            {
                (e.Column as DataGridCheckBoxColumn).Visibility = Visibility.Collapsed;
            }

            // In the record detail grid the first setting column and the port column are hidden.
            // In the alarm history grid only the first setting column is hidden.
            bool isRecordDetail = (sender == RecordDetailGrid);
            if (isRecordDetail)
            {
                bool hide = (e.Column.Header.ToString() == firstSettingColumn) || (e.Column.Header.ToString() == portColumn);
                if (hide)
                {
                    (e.Column as DataGridTextColumn).Visibility = Visibility.Collapsed;
                }
            }

            bool isHistory = (sender == ArchiveGrid12);
            if (isHistory)
            {
                bool hide = e.Column.Header.ToString() == firstSettingColumn;
                if (hide)
                {
                    (e.Column as DataGridTextColumn).Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Opens the export window for the given table
        /// </summary>
        private void ShowExportWindow(DataTable k)
        {
            // Modal. The export window receives the selected tab's store key, which is empty for
            // tabs 15 and 16, together with the edit mode and the last loaded archive structure.
            ExportWindow exportWindow = new ExportWindow(gui, k, GetSelectedArchiveKey(), IsEditable, Archiv);
            exportWindow.ShowDialog();
        }

        /// <summary>
        /// For local Export od actual selected DataTable in the DataGrid to the .CSV file
        /// </summary>
        private void expCSV(object sender, RoutedEventArgs e)
        {
            // Nothing is exported when the selected table has no rows; a status message is shown
            // instead.
            bool hasRows = ArchiveTables[GetSelectedTabIndex()].Rows.Count > 0;
            if (hasRows)
            {
                // Index 4, the ALARM5MIN tab, is refused with a message even when it has rows.
                bool notAllowed = GetSelectedTabIndex() == 4;
                if (notAllowed)
                {
                    gui.ShowStatusMessage(Strings.Label157.ToUpper() + StringTable.Get(1752815641));
                }
                else
                {
                    // The exporter counts the columns it will write from the archive structure and
                    // the table. A count of zero stops with a message.
                    ArchiveImporter exporter = new ArchiveImporter(gui);
                    exporter.SetTable(ArchiveTables[GetSelectedTabIndex()]);
                    int columns = exporter.GetColumnCount(Archiv, ArchiveTables[GetSelectedTabIndex()]);
                    bool noColumns = columns == 0;
                    if (noColumns)
                    {
                        gui.ShowStatusMessage(StringTable.Get(1752815633));
                    }
                    else
                    {
                        // Header and rows are written using the structure that BindGrid stored in
                        // the grid's Tag, so this tab must have been bound through BindGrid before
                        // exporting.
                        exporter.WriteHeader((ArchiveStructure)cDataGrid[GetSelectedTabIndex()].Tag, ArchiveTables[GetSelectedTabIndex()].Rows, columns);
                        exporter.WriteRows((ArchiveStructure)cDataGrid[GetSelectedTabIndex()].Tag, ArchiveTables[GetSelectedTabIndex()].Rows, columns);
                    }
                }
            }
            else
            {
                gui.ShowStatusMessage(StringTable.Get(1752815828));
            }
        }

        /// <summary>
        /// Double click on the tab header reads the archive
        /// </summary>
        private void TabHeader_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The support tab (ArchiveTab14) can be read by double-click only while
            // HasExtendedAccess is set; every other tab can always be read this way.
            bool canRead = ArchiveTabs.SelectedItem != ArchiveTab14 || HasExtendedAccess;
            if (canRead)
            {
                // A double-click counts only while EditButton is enabled. The sender is then
                // replaced by EditButton, because ReadArchive acts only for EditButton or
                // ExportButton and uses the sender to choose the single-tab read.
                bool doubleClick = EditButton.IsEnabled && e.ClickCount == 2;
                if (doubleClick)
                {
                    sender = EditButton;
                    RequestRead(sender);
                }
            }
        }

        /// <summary>
        /// Shows in RecordDetailGrid only the setup rows that belong to the selected history row.
        /// LoadArchive and ShowDataTable also call it directly with null event arguments, which it
        /// never reads.
        /// </summary>
        private void gridAlarmHistory_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ArchiveGrid12.SelectedItem != null)
            {
                DataRowView k = (DataRowView)ArchiveGrid12.SelectedItem;
                // The key of the selected history row is appended to a fixed filter prefix to form
                // the expression for DataTable.Select.
                string key = k.Row[StringTable.Get(1752815771)].ToString();
                // Matching rows are copied into a clone of the setup table, so the grid keeps the
                // setup columns even when no row matches.
                DataTable filteredTable = ctmpTabAlarmSetup.Clone();
                // Filter the rows in the second DataTable based on the column name
                DataRow[] filteredRows = ctmpTabAlarmSetup.Select(StringTable.Get(1752815788) + key);
                for (int i = 0; i < filteredRows.Length; i++)
                {
                    filteredTable.ImportRow(filteredRows[i]);
                }
                RecordDetailGrid.ItemsSource = new DataView(filteredTable);
                // The grid is scrolled only after its new source is bound.
                gui.ScrollGridToEdge(RecordDetailGrid, 1);
            }
        }

        private void ReadButton_Click(object sender, RoutedEventArgs e)
        {
            // The clicked button is passed on as sender; ReadArchive starts a read only when it is
            // EditButton or ExportButton.
            RequestRead(sender);
        }

        private void ActionButton_Click(object sender, RoutedEventArgs e)
        {
            // ExecuteAction chooses the action by comparing the sender with ReloadButton,
            // ReadAllButton, ReadLabelButton and ReadBlockButton. Any other sender does nothing.
            ExecuteAction(sender);
        }

        private void tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Button states depend on the selected tab, so they are recomputed on every tab
            // change.
            UpdateButtonStates();
            DetailPanel.Visibility = Visibility.Collapsed;
            // The status detail panel is shown only on the status tab, and only after a device or
            // content load has set IsArchiveLoaded.
            bool showDetail = IsArchiveLoaded && ArchiveTabs.SelectedItem == ArchiveTab08;
            if (showDetail)
            {
                DetailPanel.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// The help command does nothing in this window.
        /// </summary>
        public void OnHelpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Prepares the archive from the content and displays it
        /// </summary>
        public void LoadContent(ContentDT k, ARCHIVETYPE q)
        {
            // The range defaults to MIN_TIME_VALUE..MAX_TIME_VALUE. The range dialog appears only
            // when importTab exists and ExtraCheckFive is checked.
            IsArchiveLoaded = true;
            Cas_Od_Do range = default(Cas_Od_Do);
            range.casOd = new DATETIMEFabric(Constants.MIN_TIME_VALUE);
            range.casDo = new DATETIMEFabric(Constants.MAX_TIME_VALUE);

            bool askRange = gui.importTab != null && gui.importTab.ExtraCheckFive.IsChecked == true;
            if (askRange)
            {
                DateRangeDialog dialog = new DateRangeDialog(gui, false);
                // Only a confirmed Interval choice narrows the range. Cancelling, or any other
                // mode, keeps the full range.
                bool useRange = dialog.ShowDialog() == true && dialog.state.rangeMode == ConfigTables.DateRangeMode.Interval;
                if (useRange)
                {
                    range = dialog.state.selectedRange;
                }
            }
            // The dialog runs outside the try. Failures in the tree and archive building below are
            // reported through ShowError instead of propagating.
            try
            {
                bool factoryKey = AHoHASP.HASP.HaspInfo.jeTovarniKlic;
                if (factoryKey)
                {
                    // Decimal places are rewritten only with the factory key, and only when
                    // ExtraCheckTwo, ExtraCheckThree or the service role applies.
                    bool changeDecimals = (gui.importTab != null && gui.importTab.ExtraCheckTwo.IsChecked == true)
                        || (gui.importTab != null && gui.importTab.ExtraCheckThree.IsChecked == true)
                        || (int)AHoHASP.HASP.HaspInfo.RoleKlic == ServiceRoleKey;
                    if (changeDecimals)
                    {
                        // Later checks override earlier ones: 2 by default, 6 for ExtraCheckTwo, 4
                        // for ExtraCheckThree, then 6 for the service role. With both checkboxes
                        // ticked and no service role the result is 4; with the service role it is
                        // always 6.
                        byte decimals = 2;
                        bool six = gui.importTab != null && gui.importTab.ExtraCheckTwo.IsChecked == true;
                        if (six)
                        {
                            decimals = 6;
                        }
                        bool four = gui.importTab != null && gui.importTab.ExtraCheckThree.IsChecked == true;
                        if (four)
                        {
                            decimals = 4;
                        }
                        bool serviceRole = (int)AHoHASP.HASP.HaspInfo.RoleKlic == ServiceRoleKey;
                        if (serviceRole)
                        {
                            decimals = 6;
                        }
                        // Both quantity kinds are changed on k.treeStructure itself. These changes
                        // are made before SetTreeStructure and CreateArchiveStructureFromDT
                        // receive the tree.
                        foreach (OBJEKTCISLODATA item in k.treeStructure.ListOfVeliciny(p => p is VELICINADESETINYDATA))
                        {
                            VELICINADESETINYDATA quantity = (VELICINADESETINYDATA)item;
                            quantity.Desetiny = decimals;
                        }
                        foreach (VELICINAJEDNDESETINYDATA quantity in k.treeStructure.ListOfVeliciny(p => p is VELICINAJEDNDESETINYDATA))
                        {
                            quantity.Desetiny = decimals;
                        }
                    }
                }
                gui.SetTreeStructure(k.treeStructure);
                ArchiveStructure archive = null;
                // Extended devices use the overload with three extra flags; all others use the
                // shorter call. Both receive the range limits converted to DateTime.
                bool extendedVersion = gui.DeviceVersion == OEM_Version.Extended;
                if (extendedVersion)
                {
                    archive = PARAM.CreateArchiveStructureFromDT(k, q, range.casOd.GetDateTime(), range.casDo.GetDateTime(), false, true, false);
                }
                else
                {
                    archive = PARAM.CreateArchiveStructureFromDT(k, q, range.casOd.GetDateTime(), range.casDo.GetDateTime());
                }
                // LoadArchive selects the tab and fills the grid. activeTree is assigned only if
                // LoadArchive returns without throwing.
                LoadArchive(archive, q);
                gui.activeTree = k.treeStructure;
            }
            catch (Exception ex)
            {
                gui.ShowError(Strings.Message036() + ex.Message);
            }
        }

        /// <summary>
        /// Fills the tab of the demanded archive from the archive structure
        /// </summary>
        public void LoadArchive(ArchiveStructure k, ARCHIVETYPE q)
        {
            // IsArchiveLoaded is set and Archiv replaced before anything can fail, so a later
            // exception still leaves the new structure in place.
            IsArchiveLoaded = true;
            Archiv = k;
            // e_cgs decides whether writeDataTable saves to the store. It becomes true only for a
            // non-empty archive in editable mode; its initial value matters only when Archiv is
            // null, where nothing reads it.
            bool e_cgs = true;
            try
            {
                bool hasArchive = Archiv != null;
                if (hasArchive)
                {
                    bool isEmpty = Archiv.Rows.Count == 0;
                    if (isEmpty)
                    {
                        e_cgs = false;
                    }
                    else if (IsEditable)
                    {
                        e_cgs = true;
                    }
                    else
                    {
                        e_cgs = false;
                    }
                    // The tab must be selected before writeDataTable runs, because the store key
                    // and table index it uses are read from the selected tab, not from q.
                    SelectTab(q);
                    bool hasRows = Archiv.Rows.Count > 0;
                    if (hasRows)
                    {
                        // Each case rebuilds the DataTable from the structure, stores it in its
                        // field and in its ArchiveTables slot, and binds it to the matching grid
                        // and tab.
                        switch (q)
                        {
                            case ARCHIVETYPE.DAILYDATA:
                                ctmpTabDaily = PARAM.SetDataTableFromArchiveStructure(Archiv);
                                this.ArchiveTables[0] = ctmpTabDaily;
                                writeDataTable(ctmpTabDaily, ArchiveGrid01, ArchiveTab01, e_cgs);
                                break;
                            case ARCHIVETYPE.HOURLYDATA:
                                ctmpTabHourly = PARAM.SetDataTableFromArchiveStructure(Archiv);
                                this.ArchiveTables[1] = ctmpTabHourly;
                                writeDataTable(ctmpTabHourly, ArchiveGrid02, ArchiveTab02, e_cgs);
                                break;
                            case ARCHIVETYPE.CONFIGDATA:
                                ctmpTabConfig = PARAM.SetDataTableFromArchiveStructure(Archiv);
                                this.ArchiveTables[2] = ctmpTabConfig;
                                writeDataTable(ctmpTabConfig, ArchiveGrid03, ArchiveTab03, e_cgs);
                                break;
                            case ARCHIVETYPE.UNITEDATA:
                                ctmpTabUnit = PARAM.SetDataTableFromArchiveStructure(Archiv);
                                this.ArchiveTables[3] = ctmpTabUnit;
                                writeDataTable(ctmpTabUnit, ArchiveGrid04, ArchiveTab04, e_cgs);
                                break;
                            case ARCHIVETYPE.ALARM5MIN:
                                ctmpTabAlarm5min = PARAM.SetDataTableFromArchiveStructure(Archiv);
                                this.ArchiveTables[4] = ctmpTabAlarm5min;
                                writeDataTable(ctmpTabAlarm5min, ArchiveGrid05, ArchiveTab05, e_cgs);
                                break;
                            case ARCHIVETYPE.VALUENOW:
                                ctmpTabValueNow = PARAM.SetDataTableFromArchiveStructure(Archiv);
                                this.ArchiveTables[5] = ctmpTabValueNow;
                                writeDataTable(ctmpTabValueNow, ArchiveGrid06, ArchiveTab06, e_cgs);
                                break;
                            case ARCHIVETYPE.CONTROL:
                                ctmpTabControl = PARAM.SetDataTableFromArchiveStructure(Archiv);
                                this.ArchiveTables[6] = ctmpTabControl;
                                writeDataTable(ctmpTabControl, ArchiveGrid07, ArchiveTab07, e_cgs);
                                break;
                            case ARCHIVETYPE.STATUS:
                                ctmpTabStatus = PARAM.SetDataTableFromArchiveStructure(Archiv);
                                this.ArchiveTables[7] = ctmpTabStatus;
                                writeDataTable(ctmpTabStatus, DetailGridOne, ArchiveTab08, e_cgs);
                                // The status archive also fills DetailGridTwo through
                                // FillDetailGrid, which reads the ctmpTabStatus assigned just
                                // above.
                                FillDetailGrid(Archiv);
                                break;
                            case ARCHIVETYPE.DISPATCH:
                                ctmpTabDispatch = PARAM.SetDataTableFromArchiveStructure(Archiv);
                                this.ArchiveTables[8] = ctmpTabDispatch;
                                writeDataTable(ctmpTabDispatch, ArchiveGrid09, ArchiveTab09, e_cgs);
                                break;
                            case ARCHIVETYPE.SYSTEMDATA:
                                ctmpTabSystem = PARAM.SetDataTableFromArchiveStructure(Archiv);
                                this.ArchiveTables[9] = ctmpTabSystem;
                                writeDataTable(ctmpTabSystem, ArchiveGrid10, ArchiveTab10, e_cgs);
                                break;
                            case ARCHIVETYPE.ALARMEVENT:
                                ctmpTabAlarmEvent = PARAM.SetDataTableFromArchiveStructure(Archiv);
                                this.ArchiveTables[10] = ctmpTabAlarmEvent;
                                writeDataTable(ctmpTabAlarmEvent, ArchiveGrid11, ArchiveTab11, e_cgs);
                                break;
                            case ARCHIVETYPE.ALARMHISTORY:
                            // The history type and the setup type share this branch, and both
                            // rebuild the history table and the setup part.
                            case AlarmSetupArchive:
                                ctmpTabAlarmHistory = PARAM.SetDataTableFromArchiveStructure(Archiv);
                                this.ArchiveTables[11] = ctmpTabAlarmHistory;
                                ctmpTabAlarmSetup = PARAM.SetDataTableFromArchiveStructure_SetupArchive_part(Archiv);
                                // Only ALARMHISTORY goes through writeDataTable, so only it can be
                                // saved. The setup type first writes the header title into Tag,
                                // which BindGrid reads, and then binds without saving.
                                bool isHistory = q == ARCHIVETYPE.ALARMHISTORY;
                                if (isHistory)
                                {
                                    writeDataTable(ctmpTabAlarmHistory, ArchiveGrid12, ArchiveTab12, e_cgs);
                                }
                                bool isSetup = q == AlarmSetupArchive;
                                if (isSetup)
                                {
                                    ((TextBlock)ArchiveTab12.Header).Tag = StringTable.Get(1752815777);
                                    BindGrid(ctmpTabAlarmHistory, ArchiveGrid12, ArchiveTab12);
                                }
                                // The full setup table is bound first. Selecting history row 0 and
                                // then calling the filter handler directly narrows it to that
                                // row's entries.
                                RecordDetailGrid.ItemsSource = new DataView(ctmpTabAlarmSetup);
                                RecordDetailGrid.Visibility = Visibility.Visible;
                                ArchiveGrid12.SelectedIndex = 0;
                                // The setup part is saved under its own fixed key, only for
                                // ALARMHISTORY and only when gui exists; the save flag is passed
                                // through.
                                bool saveSetup = q == ARCHIVETYPE.ALARMHISTORY && gui != null;
                                if (saveSetup)
                                {
                                    Store.SaveTable(gui.ConfigFile.SettingsFile, StringTable.Get(1752815946), ctmpTabAlarmSetup, e_cgs);
                                }
                                gridAlarmHistory_SelectionChanged(ArchiveGrid12, null);
                                break;
                            // The support content gets no table here. ReadArchive writes it to a
                            // file through ExportArchive instead.
                            case ARCHIVETYPE.SUPPORT:
                                break;
                            case ARCHIVETYPE.MainSettings:
                                ctmpTabMainSettings = PARAM.SetDataTableFromArchiveStructure(Archiv);
                                this.ArchiveTables[12] = ctmpTabMainSettings;
                                writeDataTable(ctmpTabMainSettings, ArchiveGrid13, ArchiveTab13, e_cgs);
                                break;
                            case ARCHIVETYPE.PIPEFLANGE:
                                ctmpTabPipeFlange = PARAM.SetDataTableFromArchiveStructure(Archiv);
                                this.ArchiveTables[14] = ctmpTabPipeFlange;
                                writeDataTable(ctmpTabPipeFlange, ArchiveGrid15, ArchiveTab15, e_cgs);
                                break;
                            case ARCHIVETYPE.MODBUSProtocol:
                                ctmpTabModbusProtocol = PARAM.SetDataTableFromArchiveStructure(Archiv);
                                this.ArchiveTables[15] = ctmpTabModbusProtocol;
                                writeDataTable(ctmpTabModbusProtocol, ArchiveGrid16, ArchiveTab16, e_cgs);
                                break;
                            default:
                                break;
                        }
                    }

                    // Buttons are refreshed after the table slot is replaced, because the table
                    // buttons are enabled from the row count of the selected table.
                    UpdateButtonStates();
                    // Turn off TabItem in case that result is 0 OR show it, when its not zero
                    bool noRecords = Archiv.Rows.Count == 0 && IsEditable;
                    if (noRecords)
                    {
                        ((TextBlock)(((TabItem)this.ArchiveTabs.SelectedItem).Header)).Text = GetSelectedTabTitle().Split(new char[] { '(' })[0].TrimEnd();
                        cDataGrid[this.ArchiveTabs.SelectedIndex].Visibility = Visibility.Collapsed;
                        gui.ShowStatusMessage(GetSelectedTabTitle() + StringTable.Get(1752817651) + AppResources.Text31.ToLower() + Strings.FetchLabel105() + StringTable.Get(1752815641));
                    }
                    else
                    {
                        // A non-empty archive makes its tab visible, which matters in read-only
                        // mode, where HideTabs collapsed every tab.
                        bool showTab = Archiv.Rows.Count > 0;
                        if (showTab)
                        {
                            arrayTabItem[this.ArchiveTabs.SelectedIndex].Visibility = Visibility.Visible;
                        }
                    }
                    // The lookups use ArchiveTabs.SelectedIndex, which SelectTab set above, so the
                    // grid shown is the one for type q.
                    bool showGrid = Archiv.Rows.Count > 0;
                    if (showGrid)
                    {
                        cDataGrid[this.ArchiveTabs.SelectedIndex].Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    // A null structure produces only a message, and only in editable mode.
                    if (IsEditable)
                    {
                        SelectTab(q);
                        gui.ShowStatusMessage(GetSelectedTabTitle() + StringTable.Get(1752817651) + AppResources.Text31.ToLower() + Strings.FetchLabel092() + StringTable.Get(1752815641));
                    }
                }
            }
            catch (Exception ex)
            {
                gui.ShowError(Strings.Message036() + ex.Message);
            }
            // Runs even after a caught exception. The station notes come from the settings file
            // and stay editable.
            if (IsEditable)
            {
                ShowInfo(gui.ConfigFile.SettingsFile, true);
            }
        }

        /// <summary>
        /// According to the source table (k), sets the fill on the demanded bloc
        /// </summary>
        public void ShowDataTable(DataTable k, ARCHIVETYPE q, DataTable data)
        {
            // Shows ready tables without touching the device or the store. k goes to the grid for
            // q, while data becomes the setup table for every type, not only for alarm history.
            int i = 0;
            k = gui.TrimColumnNames(k);
            // Clearing the flag keeps the status detail panel hidden for tables shown this way.
            IsArchiveLoaded = false;
            ctmpTabAlarmSetup = data;
            switch (q)
            {
                case ARCHIVETYPE.ALARM5MIN:
                    ArchiveGrid05.ItemsSource = new DataView(k);
                    ArchiveGrid05.Visibility = Visibility.Visible;
                    // The header keeps the text before its first '(' and appends the row count
                    // between two fixed strings. A header "X (5)" with 7 rows becomes "X "
                    // followed by the separator, 7 and the suffix. An empty table leaves the old
                    // count in the header.
                    if (ArchiveGrid05.Items.Count > 0)
                    {
                        i = ArchiveGrid05.Items.Count;
                        ((TextBlock)ArchiveTab05.Header).Text = ((TextBlock)ArchiveTab05.Header).Text.Split(new char[] { '(' })[0] + StringTable.Get(1752816773) + i.ToString() + StringTable.Get(1752816798);
                    }
                    // The tab is selected here; ShowTab makes it visible in read-only mode and
                    // changes nothing in editable mode.
                    ArchiveTabs.SelectedIndex = 4;
                    ShowTab(ArchiveTab05);
                    break;
                case ARCHIVETYPE.DAILYDATA:
                    ArchiveGrid01.ItemsSource = new DataView(k);
                    ArchiveGrid01.Visibility = Visibility.Visible;
                    if (ArchiveGrid01.Items.Count > 0)
                    {
                        i = ArchiveGrid01.Items.Count;
                        ((TextBlock)ArchiveTab01.Header).Text = ((TextBlock)ArchiveTab01.Header).Text.Split(new char[] { '(' })[0] + StringTable.Get(1752816773) + i.ToString() + StringTable.Get(1752816798);
                    }
                    ArchiveTabs.SelectedIndex = 0;
                    ShowTab(ArchiveTab01);
                    break;
                case ARCHIVETYPE.STATUS:
                    DetailGridOne.ItemsSource = new DataView(k);
                    DetailGridOne.Visibility = Visibility.Visible;
                    if (DetailGridOne.Items.Count > 0)
                    {
                        i = DetailGridOne.Items.Count;
                        ((TextBlock)ArchiveTab08.Header).Text = ((TextBlock)ArchiveTab08.Header).Text.Split(new char[] { '(' })[0] + StringTable.Get(1752816773) + i.ToString() + StringTable.Get(1752816798);
                    }
                    ArchiveTabs.SelectedIndex = 7;
                    ShowTab(ArchiveTab08);
                    break;
                case ARCHIVETYPE.HOURLYDATA:
                    ArchiveGrid02.ItemsSource = new DataView(k);
                    ArchiveGrid02.Visibility = Visibility.Visible;
                    if (ArchiveGrid02.Items.Count > 0)
                    {
                        i = ArchiveGrid02.Items.Count;
                        ((TextBlock)ArchiveTab02.Header).Text = ((TextBlock)ArchiveTab02.Header).Text.Split(new char[] { '(' })[0] + StringTable.Get(1752816773) + i.ToString() + StringTable.Get(1752816798);
                    }
                    ArchiveTabs.SelectedIndex = 1;
                    ShowTab(ArchiveTab02);
                    break;
                case ARCHIVETYPE.CONFIGDATA:
                    ArchiveGrid03.ItemsSource = new DataView(k);
                    ArchiveGrid03.Visibility = Visibility.Visible;
                    if (ArchiveGrid03.Items.Count > 0)
                    {
                        i = ArchiveGrid03.Items.Count;
                        ((TextBlock)ArchiveTab03.Header).Text = ((TextBlock)ArchiveTab03.Header).Text.Split(new char[] { '(' })[0] + StringTable.Get(1752816773) + i.ToString() + StringTable.Get(1752816798);
                    }
                    ArchiveTabs.SelectedIndex = 2;
                    ShowTab(ArchiveTab03);
                    break;
                case ARCHIVETYPE.ALARMHISTORY:
                    ArchiveGrid12.ItemsSource = new DataView(k);
                    // The history case also binds the setup table to RecordDetailGrid and then
                    // filters it for row 0 directly.
                    RecordDetailGrid.ItemsSource = new DataView(data);
                    ArchiveGrid12.Visibility = Visibility.Visible;
                    RecordDetailGrid.Visibility = Visibility.Visible;
                    if (ArchiveGrid12.Items.Count > 0)
                    {
                        i = ArchiveGrid12.Items.Count;
                        ((TextBlock)ArchiveTab12.Header).Text = ((TextBlock)ArchiveTab12.Header).Text.Split(new char[] { '(' })[0] + StringTable.Get(1752816773) + i.ToString() + StringTable.Get(1752816798);
                    }
                    ArchiveTabs.SelectedIndex = 11;
                    ArchiveGrid12.SelectedIndex = 0;
                    ShowTab(ArchiveTab12);
                    gridAlarmHistory_SelectionChanged(ArchiveGrid12, null);
                    break;
                case ARCHIVETYPE.VALUENOW:
                    ArchiveGrid06.ItemsSource = new DataView(k);
                    ArchiveGrid06.Visibility = Visibility.Visible;
                    if (ArchiveGrid06.Items.Count > 0)
                    {
                        i = ArchiveGrid06.Items.Count;
                        ((TextBlock)ArchiveTab06.Header).Text = ((TextBlock)ArchiveTab06.Header).Text.Split(new char[] { '(' })[0] + StringTable.Get(1752816773) + i.ToString() + StringTable.Get(1752816798);
                    }
                    ArchiveTabs.SelectedIndex = 5;
                    ShowTab(ArchiveTab06);
                    break;
                case ARCHIVETYPE.CONTROL:
                    ArchiveGrid07.ItemsSource = new DataView(k);
                    ArchiveGrid07.Visibility = Visibility.Visible;
                    if (ArchiveGrid07.Items.Count > 0)
                    {
                        i = ArchiveGrid07.Items.Count;
                        ((TextBlock)ArchiveTab07.Header).Text = ((TextBlock)ArchiveTab07.Header).Text.Split(new char[] { '(' })[0] + StringTable.Get(1752816773) + i.ToString() + StringTable.Get(1752816798);
                    }
                    ArchiveTabs.SelectedIndex = 6;
                    ShowTab(ArchiveTab07);
                    break;
                case ARCHIVETYPE.DISPATCH:
                    ArchiveGrid09.ItemsSource = new DataView(k);
                    ArchiveGrid09.Visibility = Visibility.Visible;
                    if (ArchiveGrid09.Items.Count > 0)
                    {
                        i = ArchiveGrid09.Items.Count;
                        ((TextBlock)ArchiveTab09.Header).Text = ((TextBlock)ArchiveTab09.Header).Text.Split(new char[] { '(' })[0] + StringTable.Get(1752816773) + i.ToString() + StringTable.Get(1752816798);
                    }
                    ArchiveTabs.SelectedIndex = 8;
                    ShowTab(ArchiveTab09);
                    break;
                case ARCHIVETYPE.UNITEDATA:
                    ArchiveGrid04.ItemsSource = new DataView(k);
                    ArchiveGrid04.Visibility = Visibility.Visible;
                    if (ArchiveGrid04.Items.Count > 0)
                    {
                        i = ArchiveGrid04.Items.Count;
                        ((TextBlock)ArchiveTab04.Header).Text = ((TextBlock)ArchiveTab04.Header).Text.Split(new char[] { '(' })[0] + StringTable.Get(1752816773) + i.ToString() + StringTable.Get(1752816798);
                    }
                    ArchiveTabs.SelectedIndex = 3;
                    ShowTab(ArchiveTab04);
                    break;
                case ARCHIVETYPE.SYSTEMDATA:
                    ArchiveGrid10.ItemsSource = new DataView(k);
                    ArchiveGrid10.Visibility = Visibility.Visible;
                    if (ArchiveGrid10.Items.Count > 0)
                    {
                        i = ArchiveGrid10.Items.Count;
                        ((TextBlock)ArchiveTab10.Header).Text = ((TextBlock)ArchiveTab10.Header).Text.Split(new char[] { '(' })[0] + StringTable.Get(1752816773) + i.ToString() + StringTable.Get(1752816798);
                    }
                    ArchiveTabs.SelectedIndex = 9;
                    ShowTab(ArchiveTab10);
                    break;
                case ARCHIVETYPE.ALARMEVENT:
                    ArchiveGrid11.ItemsSource = new DataView(k);
                    ArchiveGrid11.Visibility = Visibility.Visible;
                    if (ArchiveGrid11.Items.Count > 0)
                    {
                        i = ArchiveGrid11.Items.Count;
                        ((TextBlock)ArchiveTab11.Header).Text = ((TextBlock)ArchiveTab11.Header).Text.Split(new char[] { '(' })[0] + StringTable.Get(1752816773) + i.ToString() + StringTable.Get(1752816798);
                    }
                    ArchiveTabs.SelectedIndex = 10;
                    ShowTab(ArchiveTab11);
                    break;
                case ARCHIVETYPE.MainSettings:
                    ArchiveGrid13.ItemsSource = new DataView(k);
                    ArchiveGrid13.Visibility = Visibility.Visible;
                    if (ArchiveGrid13.Items.Count > 0)
                    {
                        i = ArchiveGrid13.Items.Count;
                        ((TextBlock)ArchiveTab13.Header).Text = ((TextBlock)ArchiveTab13.Header).Text.Split(new char[] { '(' })[0] + StringTable.Get(1752816773) + i.ToString() + StringTable.Get(1752816798);
                    }
                    ArchiveTabs.SelectedIndex = 12;
                    ShowTab(ArchiveTab13);
                    break;
                // SUPPORT and unknown types leave every grid unchanged, but ShowInfo below still
                // runs.
                case ARCHIVETYPE.SUPPORT:
                    break;
                case ARCHIVETYPE.PIPEFLANGE:
                    ArchiveGrid15.ItemsSource = new DataView(k);
                    ArchiveGrid15.Visibility = Visibility.Visible;
                    if (ArchiveGrid15.Items.Count > 0)
                    {
                        i = ArchiveGrid15.Items.Count;
                        ((TextBlock)ArchiveTab15.Header).Text = ((TextBlock)ArchiveTab15.Header).Text.Split(new char[] { '(' })[0] + StringTable.Get(1752816773) + i.ToString() + StringTable.Get(1752816798);
                    }
                    ArchiveTabs.SelectedIndex = 14;
                    ShowTab(ArchiveTab15);
                    break;
                case ARCHIVETYPE.MODBUSProtocol:
                    ArchiveGrid16.ItemsSource = new DataView(k);
                    ArchiveGrid16.Visibility = Visibility.Visible;
                    if (ArchiveGrid16.Items.Count > 0)
                    {
                        i = ArchiveGrid16.Items.Count;
                        ((TextBlock)ArchiveTab16.Header).Text = ((TextBlock)ArchiveTab16.Header).Text.Split(new char[] { '(' })[0] + StringTable.Get(1752816773) + i.ToString() + StringTable.Get(1752816798);
                    }
                    ArchiveTabs.SelectedIndex = 15;
                    ShowTab(ArchiveTab16);
                    break;
                default:
                    break;
            }

            // Notes are read from the data source rather than the settings file, and are shown
            // read-only.
            ShowInfo(gui.ConfigFile.DataSource, false);
        }

        /// <summary>
        /// Loads the station notes stored for the given database
        /// </summary>
        internal void ShowInfo(string path, bool editable)
        {
            // A null path leaves the info panel as it was.
            bool hasPath = path != null;
            if (hasPath)
            {
                // The record read from the store replaces gui.ViewSettingsState, and the panel is
                // shown and enabled according to editable.
                gui.ViewSettingsState = Store.ReadDeviceRecord(path);
                InfoScroller.Visibility = Visibility.Visible;
                InfoScroller.IsEnabled = editable;
                // The six text boxes are filled only when the record was found; a missing record
                // keeps the previous texts.
                bool hasInfo = gui.ViewSettingsState.Nalezen;
                if (hasInfo)
                {
                    InfoTextOne.Text = gui.ViewSettingsState.dbAnlage1_4;
                    InfoTextTwo.Text = gui.ViewSettingsState.dbAnlage5_6;
                    InfoTextThree.Text = gui.ViewSettingsState.MaximalniPocetKruhu;
                    InfoTextFour.Text = gui.ViewSettingsState.ProvozniTlak;
                    InfoTextFive.Text = gui.ViewSettingsState.DatumPrvniZkoušky;
                    InfoTextSix.Text = gui.ViewSettingsState.VyrobniCislo;
                }
            }
        }

        /// <summary>
        /// With: k -> Source DataTable
        ///       q -> Destination DataGrid
        ///       tbt -> Destination Tabitem
        /// </summary>
        private void writeDataTable(DataTable k, DataGrid q, TabItem tbt, bool save)
        {
            // Saving needs both gui and the save flag.
            bool canSave = gui != null & save;
            if (canSave)
            {
                // ArchiveTab15 and ArchiveTab16 are never saved; GetSelectedArchiveKey has no key
                // for them either.
                bool storedTab = tbt != ArchiveTab15 && !(tbt == ArchiveTab16);
                if (storedTab)
                {
                    // The key and the merged table are taken from the selected tab, not from k.
                    // This is why LoadArchive selects the tab before calling here.
                    Store.SaveTable(gui.ConfigFile.SettingsFile, GetSelectedArchiveKey(), k, save);
                    // When the flag column of the first ConfigTable row equals 1, the tables are
                    // also merged into the devices directory. ConfigTable must therefore have at
                    // least one row.
                    bool isStation = gui.ConfigTable.Rows[0].Field<int>(StringTable.Get(1752815954)) == 1;
                    if (isStation)
                    {
                        AccessKind.PendingRequest labels = Store.MergeTables(GetSelectedArchiveKey(), ArchiveTables[GetSelectedTabIndex()], ctmpTabAlarmSetup, gui.ConfigFile.SettingsFile, gui.ConfigFile.DevicesDirectory, gui.ActiveVersion, gui.ConfigFile.DevicesSubPath);
                        // gui reports the merge's return code and message.
                        gui.NotifyFileSaved(labels.ReturnCode, labels.Message);
                    }
                }
            }
            // Binding happens whether or not anything was saved.
            BindGrid(k, q, tbt);
        }

        internal void BindGrid(DataTable k, DataGrid q, TabItem tbt)
        {
            // The grid's Tag carries the archive structure that the CSV export and the selection
            // details read, and the tab's Tag carries the grid.
            q.Tag = Archiv;
            tbt.Tag = q;
            q.ItemsSource = new DataView(gui.TrimColumnNames(k));
            // The header is rebuilt from the base title kept in its Tag plus the row count. With
            // no rows the header stays as it was, but the grid is still made visible.
            bool hasRows = q.Items.Count > 0;
            if (hasRows)
            {
                int i = q.Items.Count;
                ((TextBlock)tbt.Header).Text = ((TextBlock)tbt.Header).Tag?.ToString() + StringTable.Get(1752816773) + i.ToString() + StringTable.Get(1752816798);
            }
            q.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Shows the TabItem, when the window is opened in the readonly mode
        /// </summary>
        private void ShowTab(TabItem k)
        {
            // In editable mode tab visibility is left to UpdateButtonStates and LoadArchive.
            bool readOnly = !IsEditable;
            if (readOnly)
            {
                k.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Stores the read content and shows the demanded archive
        /// </summary>
        internal void SaveAndLoad(ContentDT k, ARCHIVETYPE q)
        {
            // The tree is handed to gui first. A fixed table is then dropped before
            // CurrentTreeStructure's parameters are written, and only after that is the content
            // loaded.
            gui.SetTreeStructure(k.treeStructure);
            Store.DropTable(gui.ConfigFile.SettingsFile, StringTable.Get(1752815996));
            Store.SaveDeviceParameters(gui.ConfigFile.SettingsFile, gui.CurrentTreeStructure);
            LoadContent(k, q);
        }

        /// <summary>
        /// Reads the selected archive or all archives from the device
        /// </summary>
        private async void ReadArchive(object sender, ConfigTables.DateRangeMode mode, Cas_Od_Do requestedRange)
        {
            // async void: nothing awaits this method. Every failure, including those after an
            // await, ends in HandleCommunicationError here.
            try
            {
                // Only EditButton and ExportButton start a read; any other sender does nothing.
                // EditButton reads the selected tab, and ExportButton reads every request gui
                // builds.
                bool isRead = sender == EditButton || sender == ExportButton;
                if (isRead)
                {
                    ConfigTables.ArchiveRequest request = new ConfigTables.ArchiveRequest();
                    List<ConfigTables.ArchiveRequest> requests = new List<ConfigTables.ArchiveRequest>();
                    if (sender == EditButton)
                    {
                        request = BuildTabRequest();
                    }
                    if (sender == ExportButton)
                    {
                        requests = gui.CreateArchiveRequests();
                    }

                    // The identification is read first and passed to every archive read.
                    structReadData identification = await gui.ExecuteOperationAsync(COMMAND.READ_IDENTIFICATION, SUB_COMMAND.NONE, null);
                    // The file name joins ActiveVersion, the serial number text and the station
                    // path name with two fixed strings. SinceLastRead mode uses it to look up the
                    // range.
                    string fileName = gui.ActiveVersion + identification.constParam.VyrobniCisloPristrojeText + StringTable.Get(1752816977) + identification.souborDT.treeStructure.SystemData.NazevStaniceJakoCesta + StringTable.Get(1752817384);

                    // The range is computed once. All gives MIN..MAX, except MIN..MIN for the
                    // support archive. Interval copies the dialog range. SinceLastRead asks gui
                    // for a range from the subcommand name and the file name. Any other mode keeps
                    // the previous read's range.
                    switch (mode)
                    {
                        case ConfigTables.DateRangeMode.All:
                            readRange.casOd = new DATETIMEFabric(Constants.MIN_TIME_VALUE);
                            readRange.casDo = new DATETIMEFabric(Constants.MAX_TIME_VALUE);
                            if (request.ArchiveType == ARCHIVETYPE.SUPPORT)
                            {
                                if (mode == ConfigTables.DateRangeMode.All)
                                {
                                    readRange.casOd = new DATETIMEFabric(Constants.MIN_TIME_VALUE);
                                    readRange.casDo = new DATETIMEFabric(Constants.MIN_TIME_VALUE);
                                }
                            }
                            break;
                        case ConfigTables.DateRangeMode.Interval:
                            readRange.casOd = requestedRange.casOd;
                            readRange.casDo = requestedRange.casDo;
                            break;
                        case ConfigTables.DateRangeMode.SinceLastRead:
                            readRange = gui.CreateTimeRange(gui.GetSubCommandName(request.SubCommand), fileName);
                            break;
                    }

                    // For ExportButton, All and Interval give every request the same range, while
                    // SinceLastRead computes one range per request from that request's own
                    // subcommand.
                    if (sender == ExportButton)
                    {
                        for (int i = 0; i < requests.Count; i++)
                        {
                            if (mode == ConfigTables.DateRangeMode.All || mode == ConfigTables.DateRangeMode.Interval)
                            {
                                requests[i].Range = readRange;
                            }
                            else if (mode == ConfigTables.DateRangeMode.SinceLastRead)
                            {
                                requests[i].Range = gui.CreateTimeRange(gui.GetSubCommandName(requests[i].SubCommand), fileName);
                            }
                        }
                    }

                    if (sender == EditButton)
                    {
                        // Single-tab read. The content is saved to its file first and then loaded
                        // into its tab. The support archive is instead written out and imported
                        // through ExportArchive.
                        structReadData data = gui.ReadDeviceData(identification, COMMAND.READ_ARCHIVE, request.SubCommand, readRange);
                        data.souborDT.Save();
                        if (!(request.ArchiveType == ARCHIVETYPE.SUPPORT))
                        {
                            SaveAndLoad(data.souborDT, request.ArchiveType);
                        }
                        else
                        {
                            sender = ArchiveTab14;
                            ExportArchive(data.souborDT);
                        }
                        // After loading the history archive, its first row is selected.
                        if (request.ArchiveType == ARCHIVETYPE.ALARMHISTORY)
                        {
                            ArchiveGrid12.SelectedIndex = 0;
                        }
                    }

                    if (sender == ExportButton)
                    {
                        for (int i = 0; i < requests.Count; i++)
                        {
                            // Each request is read, saved and loaded in turn. LoadArchive selects
                            // each loaded archive's tab as it goes.
                            structReadData data = gui.ReadDeviceData(identification, COMMAND.READ_ARCHIVE, requests[i].SubCommand, requests[i].Range);
                            data.souborDT.Save();
                            SaveAndLoad(data.souborDT, requests[i].ArchiveType);
                            if (requests[i].ArchiveType == ARCHIVETYPE.ALARMHISTORY)
                            {
                                ArchiveGrid12.SelectedIndex = 0;
                            }
                        }
                        // A single completion message is shown after the whole loop.
                        gui.ShowStatusMessage(AppResources.LoadText20());
                    }
                }
            }
            catch (Exception ex)
            {
                gui.HandleCommunicationError(ex, true);
            }
        }

        /// <summary>
        /// Deletes archives in the device or saves the labels, according to the clicked button
        /// </summary>
        private async void ExecuteAction(object sender)
        {
            // async void with one catch for every branch. Each branch checks the sender against a
            // different button, and the device is changed only after the user answers Yes.
            try
            {
                bool deleteSelected = sender == ReloadButton;
                if (deleteSelected)
                {
                    EventReturn answer = gui.PromptUser(Strings.FetchLabel170());
                    if (answer == EventReturn.Yes)
                    {
                        // The tab index picks the device subcommand. The header is reset to its
                        // base title after the delete returns.
                        int index = ArchiveTabs.SelectedIndex;
                        switch (index)
                        {
                            case 0:
                                await gui.ExecuteOperationAsync(COMMAND.DELETE_ARCHIVE, SUB_COMMAND.DAILY, null);
                                ClearTabHeader(ArchiveTab01);
                                break;
                            case 1:
                                await gui.ExecuteOperationAsync(COMMAND.DELETE_ARCHIVE, SUB_COMMAND.HOURLY, null);
                                ClearTabHeader(ArchiveTab02);
                                break;
                            case 2:
                                await gui.ExecuteOperationAsync(COMMAND.DELETE_ARCHIVE, SUB_COMMAND.CONFIG, null);
                                ClearTabHeader(ArchiveTab03);
                                break;
                            case 3:
                                await gui.ExecuteOperationAsync(COMMAND.DELETE_ARCHIVE, SUB_COMMAND.UNIT, null);
                                ClearTabHeader(ArchiveTab04);
                                break;
                            case 4:
                                await gui.ExecuteOperationAsync(COMMAND.DELETE_ARCHIVE, SUB_COMMAND.ALARM5MIN, null);
                                ClearTabHeader(ArchiveTab05);
                                break;
                            case 5:
                                await gui.ExecuteOperationAsync(COMMAND.DELETE_ARCHIVE, SUB_COMMAND.VALUENOW, null);
                                ClearTabHeader(ArchiveTab06);
                                break;
                            case 6:
                                await gui.ExecuteOperationAsync(COMMAND.DELETE_ARCHIVE, SUB_COMMAND.CONTROL, null);
                                ClearTabHeader(ArchiveTab07);
                                break;
                            case 7:
                                await gui.ExecuteOperationAsync(COMMAND.DELETE_ARCHIVE, SUB_COMMAND.STATUS, null);
                                ClearTabHeader(ArchiveTab08);
                                break;
                            case 8:
                                await gui.ExecuteOperationAsync(COMMAND.DELETE_ARCHIVE, SUB_COMMAND.DISPATCH, null);
                                ClearTabHeader(ArchiveTab09);
                                break;
                            case 9:
                                await gui.ExecuteOperationAsync(COMMAND.DELETE_ARCHIVE, SUB_COMMAND.SYSTEM, null);
                                ClearTabHeader(ArchiveTab10);
                                break;
                            case 10:
                                await gui.ExecuteOperationAsync(COMMAND.DELETE_ARCHIVE, SUB_COMMAND.ALARMEVENT, null);
                                ClearTabHeader(ArchiveTab11);
                                break;
                            case 11:
                                await gui.ExecuteOperationAsync(COMMAND.DELETE_ARCHIVE, SUB_COMMAND.ALARMHISTORY, null);
                                ClearTabHeader(ArchiveTab12);
                                ArchiveGrid12.SelectedIndex = 0;
                                break;
                            case 12:
                                await gui.ExecuteOperationAsync(COMMAND.DELETE_ARCHIVE, SUB_COMMAND.MAINSETTINGS, null);
                                ClearTabHeader(ArchiveTab13);
                                break;
                            case 13:
                                await gui.ExecuteOperationAsync(COMMAND.DELETE_ARCHIVE, SUB_COMMAND.SUPPORT, null);
                                ClearTabHeader(ArchiveTab14);
                                break;
                            // Tabs 15 and 16 share one delete command, so both headers are
                            // cleared, but only after a second confirmation. Answering No returns
                            // before the status message and the grid hiding below.
                            case 14:
                            case 15:
                                EventReturn confirm = gui.PromptUser(Strings.FetchLabel007() + StringTable.Get(1752817403) + AppResources.LocalizedString1752772332());
                                if (confirm == EventReturn.Yes)
                                {
                                    await gui.ExecuteOperationAsync(COMMAND.DELETE_ARCHIVE, SUB_COMMAND.PIPEFLANGE, null);
                                    ClearTabHeader(ArchiveTab15);
                                    ClearTabHeader(ArchiveTab16);
                                }
                                else
                                {
                                    return;
                                }
                                break;
                            default:
                                break;
                        }

                        // For every tab except support, the message names the tab from its header
                        // Tag and the tab's grid is collapsed. The support tab uses a fixed text
                        // instead.
                        bool notSupport = !(ArchiveTabs.SelectedIndex == 13);
                        if (notSupport)
                        {
                            gui.ShowStatusMessage(AppResources.Text31 + ((string)((TextBlock)arrayTabItem[ArchiveTabs.SelectedIndex].Header).Tag).ToLower() + AppResources.LocalizedString1752769055());
                            cDataGrid[ArchiveTabs.SelectedIndex].Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            gui.ShowStatusMessage(AppResources.Text31 + AppResources.Text38.ToLower() + AppResources.LocalizedString1752769055());
                        }
                    }
                }

                bool deleteBasic = sender == ReadAllButton;
                if (deleteBasic)
                {
                    EventReturn answer = gui.PromptUser(Strings.FetchLabel171());
                    if (answer == EventReturn.Yes)
                    {
                        // The archives of tabs 01–08 are deleted with one command by OR-ing their
                        // subcommand flags. Those headers are then reset and their grids hidden,
                        // with no status message.
                        await gui.ExecuteOperationAsync(COMMAND.DELETE_ARCHIVE,
                            SUB_COMMAND.DAILY | SUB_COMMAND.HOURLY | SUB_COMMAND.CONFIG | SUB_COMMAND.STATUS |
                            SUB_COMMAND.ALARM5MIN | SUB_COMMAND.VALUENOW | SUB_COMMAND.CONTROL | SUB_COMMAND.UNIT, null);
                        ClearTabHeader(ArchiveTab01);
                        ClearTabHeader(ArchiveTab02);
                        ClearTabHeader(ArchiveTab03);
                        ClearTabHeader(ArchiveTab04);
                        ClearTabHeader(ArchiveTab05);
                        ClearTabHeader(ArchiveTab06);
                        ClearTabHeader(ArchiveTab07);
                        ClearTabHeader(ArchiveTab08);
                        HideGrid(ConfigTables.GridIndex.Daily);
                        HideGrid(ConfigTables.GridIndex.Hourly);
                        HideGrid(ConfigTables.GridIndex.Config);
                        HideGrid(ConfigTables.GridIndex.Unit);
                        HideGrid(ConfigTables.GridIndex.Alarm5Min);
                        HideGrid(ConfigTables.GridIndex.ValueNow);
                        HideGrid(ConfigTables.GridIndex.Control);
                        HideGrid(ConfigTables.GridIndex.Status);
                    }
                }

                bool deleteDevice = sender == ReadLabelButton;
                if (deleteDevice)
                {
                    // Deleting everything is allowed only with the factory key. It resets all
                    // sixteen headers and hides every grid except the support one.
                    bool factoryKey = AHoHASP.HASP.HaspInfo.jeTovarniKlic;
                    if (factoryKey)
                    {
                        EventReturn answer = gui.PromptUser(StringTable.Get(1752817292));
                        if (answer == EventReturn.Yes)
                        {
                            await gui.ExecuteOperationAsync(COMMAND.DELETE_ALL, SUB_COMMAND.NONE, null);
                            ClearTabHeader(ArchiveTab01);
                            ClearTabHeader(ArchiveTab02);
                            ClearTabHeader(ArchiveTab03);
                            ClearTabHeader(ArchiveTab04);
                            ClearTabHeader(ArchiveTab05);
                            ClearTabHeader(ArchiveTab06);
                            ClearTabHeader(ArchiveTab07);
                            ClearTabHeader(ArchiveTab08);
                            ClearTabHeader(ArchiveTab09);
                            ClearTabHeader(ArchiveTab10);
                            ClearTabHeader(ArchiveTab11);
                            ClearTabHeader(ArchiveTab12);
                            ClearTabHeader(ArchiveTab13);
                            ClearTabHeader(ArchiveTab14);
                            ClearTabHeader(ArchiveTab15);
                            ClearTabHeader(ArchiveTab16);
                            HideGrid(ConfigTables.GridIndex.Daily);
                            HideGrid(ConfigTables.GridIndex.Hourly);
                            HideGrid(ConfigTables.GridIndex.Config);
                            HideGrid(ConfigTables.GridIndex.Unit);
                            HideGrid(ConfigTables.GridIndex.Alarm5Min);
                            HideGrid(ConfigTables.GridIndex.ValueNow);
                            HideGrid(ConfigTables.GridIndex.Control);
                            HideGrid(ConfigTables.GridIndex.Status);
                            HideGrid(ConfigTables.GridIndex.Dispatch);
                            HideGrid(ConfigTables.GridIndex.System);
                            HideGrid(ConfigTables.GridIndex.AlarmEvent);
                            HideGrid(ConfigTables.GridIndex.AlarmHistory);
                            HideGrid(ConfigTables.GridIndex.MainSettings);
                            HideGrid(ConfigTables.GridIndex.PipeFlange);
                            HideGrid(ConfigTables.GridIndex.Modbus);
                            gui.ShowStatusMessage(AppResources.LoadText19());
                        }
                    }
                }

                // Merges the selected tab's table and the setup table into the device files and
                // reports the result, without asking for confirmation.
                bool saveLabels = sender == ReadBlockButton;
                if (saveLabels)
                {
                    AccessKind.PendingRequest labels = Store.MergeTables(GetSelectedArchiveKey(), ArchiveTables[GetSelectedTabIndex()], ctmpTabAlarmSetup, gui.ConfigFile.SettingsFile, gui.ConfigFile.DevicesDirectory, gui.ActiveVersion, gui.ConfigFile.DevicesSubPath);
                    gui.NotifyFileSaved(labels.ReturnCode, labels.Message);
                }
            }
            catch (Exception ex)
            {
                gui.HandleCommunicationError(ex, true);
            }
        }

        /// <summary>
        /// Resets the header of the tab after its archive was deleted
        /// </summary>
        private void ClearTabHeader(TabItem k)
        {
            TextBlock header = (TextBlock)k.Header;
            // The result is the base title from the header Tag plus a fixed suffix; a null Tag
            // leaves only the suffix.
            header.Text = ((TextBlock)k.Header).Tag?.ToString() + StringTable.Get(1752815877);
        }

        /// <summary>
        /// Writes the binary support archive to a file and imports it
        /// </summary>
        public void ExportArchive(ContentDT k)
        {
            // Content without a support archive only produces a status message.
            bool hasSupport = k.IsArchiv(ARCHIVETYPE.SUPPORT);
            if (hasSupport)
            {
                // The path joins ActiveVersion, a fixed string, the formatted current time and a
                // fixed ending. The bytes are written before gui imports that same file.
                string path = gui.ActiveVersion + StringTable.Get(1752815896) + gui.FormatTimestamp(DateTime.Now) + StringTable.Get(1752815932);
                File.WriteAllBytes(path, k.Get(ARCHIVETYPE.SUPPORT).ToArray());
                gui.ImportArchive(path);
            }
            else
            {
                gui.ShowStatusMessage(StringTable.Get(1752815920));
            }
        }

        /// <summary>
        /// Maps the selected tab index to its store table key. Indexes 14 and 15, and any other
        /// index, give an empty string.
        /// </summary>
        private string GetSelectedArchiveKey()
        {
            string k = string.Empty;
            switch (GetSelectedTabIndex())
            {
                case 0:
                    k = StringTable.Get(1752816201);
                    break;
                case 1:
                    k = StringTable.Get(1752816219);
                    break;
                case 2:
                    k = StringTable.Get(1752816230);
                    break;
                case 3:
                    k = StringTable.Get(1752816243);
                    break;
                case 4:
                    k = StringTable.Get(1752816152);
                    break;
                case 5:
                    k = StringTable.Get(1752816165);
                    break;
                case 6:
                    k = StringTable.Get(1752816176);
                    break;
                case 7:
                    k = StringTable.Get(1752816323);
                    break;
                case 8:
                    k = StringTable.Get(1752816367);
                    break;
                case 9:
                    k = StringTable.Get(1752816379);
                    break;
                case 10:
                    k = StringTable.Get(1752816287);
                    break;
                case 11:
                    k = StringTable.Get(1752816295);
                    break;
                case 12:
                    k = StringTable.Get(1752816306);
                    break;
                case 13:
                    k = StringTable.Get(1752816473);
                    break;
                default:
                    break;
            }
            return k;
        }

        public int GetSelectedTabIndex()
        {
            // The index comes from gui rather than straight from ArchiveTabs.SelectedIndex, and
            // callers use it to index the 16-slot arrays.
            return gui.GetSelectedTabIndex(ArchiveTabs);
        }

        /// <summary>
        /// Asks for the time range and reads the archive
        /// </summary>
        private void RequestRead(object k)
        {
            // The ALARM5MIN tab is always read in full with no dialog. Every other tab asks for a
            // range first.
            bool askRange = !(ArchiveTabs.SelectedItem == ArchiveTab05);
            if (askRange)
            {
                DateRangeDialog dialog = new DateRangeDialog(gui, false);
                bool confirmed = dialog.ShowDialog() == true;
                if (confirmed)
                {
                    // Cancelling the dialog reads nothing. ReadArchive is started without being
                    // awaited, so this method returns before the read ends.
                    ReadArchive(k, dialog.state.rangeMode, dialog.state.selectedRange);
                }
            }
            else
            {
                ReadArchive(k, ConfigTables.DateRangeMode.All, default(Cas_Od_Do));
            }
        }

        /// <summary>
        /// Tranfsormating string bit to byte array binar data
        /// </summary>
        /// <param name="Hex"></param>
        /// <returns></returns>
        public static byte[] HexToBytes(string Hex)
        {
            // Each pair of hex digits becomes one byte, and the whole array is then reversed so
            // the last pair becomes byte 0. For "A1B2" the bytes are A1, B2 before the reversal
            // and B2, A1 after. An odd length makes the final Substring run past the end and
            // throw.
            int NumberChars = Hex.Length;
            byte[] bytes = new byte[NumberChars / 2];
            for (int i = 0; i < NumberChars; i += 2)
            {
                bytes[i / 2] = Convert.ToByte(Hex.Substring(i, 2), 16);
            }
            Array.Reverse(bytes, 0, bytes.Length);
            return bytes;
        }

        /// <summary>
        /// For the actual ARCHIVE to the Setting GUI in buttons menu
        /// </summary>
        internal void UpdateButtonStates()
        {
            // The two optional buttons and all six action buttons are reset first, so their state
            // depends only on the mode, the key flags and the selected tab.
            ReadLabelButton.Visibility = Visibility.Collapsed;
            ShowDiagButton.Visibility = Visibility.Collapsed;
            DisableAllButtons();

            // Editable mode with the factory key shows four extra tabs and ReadLabelButton, which
            // ExecuteAction uses to delete everything on the device.
            bool factoryEditable = IsEditable && AHoHASP.HASP.HaspInfo.jeTovarniKlic;
            if (factoryEditable)
            {
                ArchiveTab11.Visibility = Visibility.Visible;
                ArchiveTab13.Visibility = Visibility.Visible;
                ArchiveTab06.Visibility = Visibility.Visible;
                ArchiveTab07.Visibility = Visibility.Visible;
                ReadLabelButton.Visibility = Visibility.Visible;
                ReadLabelButton.ToolTip = gui.CreateMessagePanel(StringTable.Get(1752816508));
            }
            bool factoryKey = AHoHASP.HASP.HaspInfo.jeTovarniKlic;
            if (factoryKey)
            {
                ShowDiagButton.Visibility = Visibility.Visible;
            }
            // In editable mode the read, export, delete-selected and delete-basic buttons start
            // enabled.
            if (IsEditable)
            {
                ReadAllButton.ToolTip = gui.CreateMessagePanel(global::App.Resources.Resources.GetLocalizedText003().ToUpper() + StringTable.Get(1752815692) + AppResources.Text33 + StringTable.Get(1752816639) + AppResources.Text34 + StringTable.Get(1752816639) + AppResources.Text35 + StringTable.Get(1752816639) + AppResources.Text37 + StringTable.Get(1752816639) + AppResources.Text36 + StringTable.Get(1752816639) + AppResources.Text322);
                ExportButton.ToolTip = gui.CreateMessagePanel(Strings.Text062.ToUpper() + StringTable.Get(1752816624) + AppResources.Text33 + StringTable.Get(1752816639) + AppResources.Text34 + StringTable.Get(1752816639) + AppResources.Text35 + StringTable.Get(1752816639) + AppResources.Text37 + StringTable.Get(1752816639) + AppResources.Text36 + StringTable.Get(1752816639) + AppResources.Text322 + StringTable.Get(1752816639) + AppResources.Text44 + StringTable.Get(1752816639) + AppResources.Text43 + StringTable.Get(1752816639) + AppResources.Text40);
                EditButton.IsEnabled = true;
                ExportButton.IsEnabled = true;
                ReloadButton.IsEnabled = true;
                ReadAllButton.IsEnabled = true;
                bool notSupportTab = !(ArchiveTabs.SelectedItem == ArchiveTab14);
                if (notSupportTab)
                {
                    // On the alarm history tab, deleting is disabled unless one of two conditions
                    // holds. Either the Je_OEM_Pakistan check passes with a Full device kind, or
                    // that check fails while the metrology key flag is set.
                    bool historyTab = ArchiveTabs.SelectedItem == ArchiveTab12;
                    if (historyTab)
                    {
                        ReloadButton.IsEnabled = false;
                        bool oemAllowed = PARAM.Je_OEM_Pakistan(gui.DeviceVersion) && gui.DeviceKindValue == ConfigTables.DeviceKind.Full;
                        if (oemAllowed)
                        {
                            ReloadButton.IsEnabled = true;
                        }
                        bool metrologyKey = !PARAM.Je_OEM_Pakistan(gui.DeviceVersion) && AHoHASP.HASP.HaspInfo.jeMetrologickyKlic;
                        if (metrologyKey)
                        {
                            ReloadButton.IsEnabled = true;
                        }
                    }
                    // The table and label buttons need rows in the selected table.
                    int k = GetSelectedTabIndex();
                    bool hasData = ArchiveTables[k] != null && ArchiveTables[k].Rows.Count != 0;
                    if (hasData)
                    {
                        ShowTableButton.IsEnabled = true;
                        ReadBlockButton.IsEnabled = true;
                    }
                }
                else
                {
                    // On the support tab deleting stays enabled. Reading and HasExtendedAccess
                    // both follow the factory key or the Je_USA_spoluprace flag.
                    ReloadButton.IsEnabled = true;
                    bool extendedKey = AHoHASP.HASP.HaspInfo.jeTovarniKlic || AHoHASP.HASP.HaspInfo.Je_USA_spoluprace;
                    if (extendedKey)
                    {
                        EditButton.IsEnabled = true;
                        HasExtendedAccess = true;
                    }
                    else
                    {
                        EditButton.IsEnabled = false;
                        HasExtendedAccess = false;
                    }
                }
            }
            else
            {
                // Read-only mode leaves only the table export button enabled.
                DisableAllButtons();
                ShowTableButton.IsEnabled = true;
            }
        }

        /// <summary>
        /// Leaves ReadLabelButton and ShowDiagButton untouched; UpdateButtonStates collapses those
        /// two separately.
        /// </summary>
        internal void DisableAllButtons()
        {
            EditButton.IsEnabled = false;
            ReloadButton.IsEnabled = false;
            ExportButton.IsEnabled = false;
            ReadAllButton.IsEnabled = false;
            ReadBlockButton.IsEnabled = false;
            ShowTableButton.IsEnabled = false;
        }

        internal void HideTabs()
        {
            // Used for read-only mode. Tabs come back one at a time through ShowTab or a non-empty
            // archive load.
            ArchiveTab01.Visibility = Visibility.Collapsed;
            ArchiveTab02.Visibility = Visibility.Collapsed;
            ArchiveTab03.Visibility = Visibility.Collapsed;
            ArchiveTab04.Visibility = Visibility.Collapsed;
            ArchiveTab05.Visibility = Visibility.Collapsed;
            ArchiveTab06.Visibility = Visibility.Collapsed;
            ArchiveTab07.Visibility = Visibility.Collapsed;
            ArchiveTab08.Visibility = Visibility.Collapsed;
            ArchiveTab09.Visibility = Visibility.Collapsed;
            ArchiveTab10.Visibility = Visibility.Collapsed;
            ArchiveTab11.Visibility = Visibility.Collapsed;
            ArchiveTab12.Visibility = Visibility.Collapsed;
            ArchiveTab13.Visibility = Visibility.Collapsed;
            ArchiveTab15.Visibility = Visibility.Collapsed;
            ArchiveTab16.Visibility = Visibility.Collapsed;
            ArchiveTab14.Visibility = Visibility.Collapsed;
        }

        internal void HideGrid(ConfigTables.GridIndex k)
        {
            // The enum value is used directly as the cDataGrid slot, so GridIndex values must
            // follow the slot order set in the constructor.
            cDataGrid[(int)k].Visibility = Visibility.Collapsed;
        }

        internal string GetSelectedTabTitle()
        {
            // Returns the header text as shown, including any count suffix, so callers that need
            // the base title split it at '('. Index -1, meaning no tab is selected, throws.
            return ((TextBlock)((TabItem)ArchiveTabs.Items[ArchiveTabs.SelectedIndex]).Header).Text;
        }

        /// <summary>
        /// Selects the tab of the demanded Archive
        /// </summary>
        internal void SelectTab(ARCHIVETYPE k)
        {
            // Keeps the type-to-tab mapping in step with the array slots. The setup archive type
            // shares index 11 with ALARMHISTORY, and unknown types leave the selection unchanged.
            switch (k)
            {
                case ARCHIVETYPE.DAILYDATA:
                    ArchiveTabs.SelectedIndex = 0;
                    break;
                case ARCHIVETYPE.HOURLYDATA:
                    ArchiveTabs.SelectedIndex = 1;
                    break;
                case ARCHIVETYPE.CONFIGDATA:
                    ArchiveTabs.SelectedIndex = 2;
                    break;
                case ARCHIVETYPE.UNITEDATA:
                    ArchiveTabs.SelectedIndex = 3;
                    break;
                case ARCHIVETYPE.ALARM5MIN:
                    ArchiveTabs.SelectedIndex = 4;
                    break;
                case ARCHIVETYPE.VALUENOW:
                    ArchiveTabs.SelectedIndex = 5;
                    break;
                case ARCHIVETYPE.CONTROL:
                    ArchiveTabs.SelectedIndex = 6;
                    break;
                case ARCHIVETYPE.STATUS:
                    ArchiveTabs.SelectedIndex = 7;
                    break;
                case ARCHIVETYPE.DISPATCH:
                    ArchiveTabs.SelectedIndex = 8;
                    break;
                case ARCHIVETYPE.SYSTEMDATA:
                    ArchiveTabs.SelectedIndex = 9;
                    break;
                case ARCHIVETYPE.ALARMEVENT:
                    ArchiveTabs.SelectedIndex = 10;
                    break;
                case ARCHIVETYPE.ALARMHISTORY:
                    ArchiveTabs.SelectedIndex = 11;
                    break;
                case ARCHIVETYPE.MainSettings:
                    ArchiveTabs.SelectedIndex = 12;
                    break;
                case ARCHIVETYPE.SUPPORT:
                    ArchiveTabs.SelectedIndex = 13;
                    break;
                case ARCHIVETYPE.PIPEFLANGE:
                    ArchiveTabs.SelectedIndex = 14;
                    break;
                case ARCHIVETYPE.MODBUSProtocol:
                    ArchiveTabs.SelectedIndex = 15;
                    break;
                case AlarmSetupArchive:
                    ArchiveTabs.SelectedIndex = 11;
                    break;
                default:
                    break;
            }
        }

        private void DetailRadio_Checked(object sender, RoutedEventArgs e)
        {
            // Both detail grids are collapsed first, so if neither radio is checked neither grid
            // is shown.
            DetailGridOne.Visibility = Visibility.Collapsed;
            DetailGridTwo.Visibility = Visibility.Collapsed;
            bool showFirst = ShowFirstRadio.IsChecked == true;
            if (showFirst)
            {
                DetailGridOne.Visibility = Visibility.Visible;
            }
            bool showSecond = ShowSecondRadio.IsChecked == true;
            if (showSecond)
            {
                DetailGridTwo.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Fills the second detail grid with the texts of the binary values
        /// </summary>
        internal void FillDetailGrid(ArchiveStructure k)
        {
            // Checking the first radio shows DetailGridOne with the raw values. DetailGridTwo
            // receives the text version built below.
            DetailPanel.Visibility = Visibility.Visible;
            ShowFirstRadio.IsChecked = true;
            bool hasRows = ctmpTabStatus.Rows.Count > 0;
            if (hasRows)
            {
                // Clone copies the columns without rows. This allows every column after the first
                // three to be changed to string before the rows are imported.
                DataTable vtw = ctmpTabStatus.Clone();
                for (int i = 0; i < vtw.Columns.Count; i++)
                {
                    if (i > 2) vtw.Columns[i].DataType = typeof(string);
                }
                foreach (DataRow item in ctmpTabStatus.Rows)
                {
                    vtw.ImportRow(item);
                }
                // Row i and column j of the structure are taken to match row i and column j of
                // ctmpTabStatus; in LoadArchive both come from the same structure.
                for (int i = 0; i < k.Rows.Count; i++)
                {
                    for (int j = 0; j < k.Columns.Count; j++)
                    {
                        // Binary columns get their texts for logic 0 and 1.
                        if (k.Columns[j].Tag is VELICINABINDATA)
                        {
                            VELICINABINDATA binary = (VELICINABINDATA)k.Columns[j].Tag;
                            if (Convert.ToInt32(((List<object>)k.Rows[i].Values)[j]) == 0)
                            {
                                vtw.Rows[i][j] = binary.TextProLog0;
                            }
                            else
                            {
                                vtw.Rows[i][j] = binary.TextProLog1;
                            }
                        }
                        else
                        {
                            // Other columns after the third get Text29 for zero and Text30 for any
                            // other value, so 0 gives Text29 and 5 gives Text30. The first three
                            // columns keep their imported values.
                            if (j > 2) vtw.Rows[i][j] = Convert.ToInt32(((List<object>)k.Rows[i].Values)[j]) == 0 ? AppResources.Text29 : AppResources.Text30;
                        }
                    }
                }
                DetailGridTwo.ItemsSource = new DataView(vtw);
            }
        }

        /// <summary>
        /// Builds the read request for the selected tab
        /// </summary>
        internal ConfigTables.ArchiveRequest BuildTabRequest()
        {
            // The tab index decides both the archive type and the device subcommand. An unmatched
            // index returns the request with its default values.
            ConfigTables.ArchiveRequest k = new ConfigTables.ArchiveRequest();
            switch (ArchiveTabs.SelectedIndex)
            {
                case 0:
                    k.ArchiveType = ARCHIVETYPE.DAILYDATA;
                    k.SubCommand = SUB_COMMAND.DAILY;
                    break;
                case 1:
                    k.ArchiveType = ARCHIVETYPE.HOURLYDATA;
                    k.SubCommand = SUB_COMMAND.HOURLY;
                    break;
                case 2:
                    k.ArchiveType = ARCHIVETYPE.CONFIGDATA;
                    k.SubCommand = SUB_COMMAND.CONFIG;
                    break;
                case 3:
                    k.ArchiveType = ARCHIVETYPE.UNITEDATA;
                    k.SubCommand = SUB_COMMAND.UNIT;
                    break;
                case 4:
                    k.ArchiveType = ARCHIVETYPE.ALARM5MIN;
                    k.SubCommand = SUB_COMMAND.ALARM5MIN;
                    break;
                case 5:
                    k.ArchiveType = ARCHIVETYPE.VALUENOW;
                    k.SubCommand = SUB_COMMAND.VALUENOW;
                    break;
                case 6:
                    k.ArchiveType = ARCHIVETYPE.CONTROL;
                    k.SubCommand = SUB_COMMAND.CONTROL;
                    break;
                case 7:
                    k.ArchiveType = ARCHIVETYPE.STATUS;
                    k.SubCommand = SUB_COMMAND.STATUS;
                    break;
                case 8:
                    k.ArchiveType = ARCHIVETYPE.DISPATCH;
                    k.SubCommand = SUB_COMMAND.DISPATCH;
                    break;
                case 9:
                    k.ArchiveType = ARCHIVETYPE.SYSTEMDATA;
                    k.SubCommand = SUB_COMMAND.SYSTEM;
                    break;
                case 10:
                    k.ArchiveType = ARCHIVETYPE.ALARMEVENT;
                    k.SubCommand = SUB_COMMAND.ALARMEVENT;
                    break;
                case 11:
                    k.ArchiveType = ARCHIVETYPE.ALARMHISTORY;
                    k.SubCommand = SUB_COMMAND.ALARMHISTORY;
                    break;
                case 12:
                    k.ArchiveType = ARCHIVETYPE.MainSettings;
                    k.SubCommand = SUB_COMMAND.MAINSETTINGS;
                    break;
                case 13:
                    k.ArchiveType = ARCHIVETYPE.SUPPORT;
                    k.SubCommand = SUB_COMMAND.SUPPORT;
                    break;
                case 14:
                    k.ArchiveType = ARCHIVETYPE.PIPEFLANGE;
                    k.SubCommand = SUB_COMMAND.PIPEFLANGE;
                    break;
                case 15:
                    k.ArchiveType = ARCHIVETYPE.MODBUSProtocol;
                    k.SubCommand = SUB_COMMAND.MODBUS;
                    break;
                default:
                    break;
            }
            return k;
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // The magnifier shows only while F2 is held: KeyDown shows it and KeyUp hides it
            // again.
            if (e.Key == Key.F2)
            {
                ZoomMagnifier.Visibility = Visibility.Visible;
            }
        }

        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2)
            {
                ZoomMagnifier.Visibility = Visibility.Collapsed;
            }
        }

        private void SaveInfoButton_Click(object sender, RoutedEventArgs e)
        {
            // The notes table is dropped and a new record inserted, which replaces whatever that
            // table held.
            Store.DropTable(gui.ConfigFile.SettingsFile, StringTable.Get(1752815709));
            // The first four info boxes are written together with the station path name, node name
            // and serial number text from the current tree. The fifth and sixth boxes are filled
            // by ShowInfo but not written here.
            Store.InsertDeviceRecord(gui.ConfigFile.SettingsFile, InfoTextOne.Text, InfoTextTwo.Text, InfoTextThree.Text, InfoTextFour.Text, gui.CurrentTreeStructure.SystemData.NazevStaniceJakoCesta, gui.GetNodeName(gui.CurrentTreeStructure), gui.CurrentTreeStructure.ConstParam.VyrobniCisloPristrojeText);
            gui.ShowStatusMessage(global::App.Resources.Resources.GetLocalizedText099());
        }

        private void ShowTableButton_Click(object sender, RoutedEventArgs e)
        {
            // On the alarm history tab, the setup table is first exported to a file with a fixed
            // name.
            bool isHistory = GetSelectedTabIndex() == 11;
            if (isHistory)
            {
                gui.ExportTableToFile(new List<string>(), ctmpTabAlarmSetup, gui.ActiveVersion + StringTable.Get(1752815743));
            }
            // The selected table is named after its tab header, count suffix included, before it
            // is opened in the export window.
            ArchiveTables[GetSelectedTabIndex()].TableName = GetSelectedTabTitle();
            ShowExportWindow(ArchiveTables[GetSelectedTabIndex()]);
        }
    }
}
