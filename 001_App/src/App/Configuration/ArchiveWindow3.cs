/*
 * Shows a device's archives in a tabbed WPF window, with one tab and one grid per archive kind,
 * and lets the user read, delete, export and report on them. Archives arrive either from the
 * device, through ReadArchives, OnContentReceived, ProcessArchiveContent and ShowArchive, or from
 * the database through ShowTableInTab; IsFromDevice records which path filled the window last. The
 * arrays grids, Tables and tabs share one index per archive kind, and SelectTabForArchive,
 * BuildArchiveRequest, GetArchiveTableName and the delete switch use the same index, so the tab
 * order and these arrays must stay aligned. Nearly all device, database and message work goes
 * through the owning MainWindow.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using static AHoHASP.HASP;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;

namespace App.Configuration
{
    /// <summary>
    /// Interakční logika pro ArchiveWindow3.xaml
    /// </summary>
    public sealed partial class ArchiveWindow3 : Window
    {
        /// <summary>
        /// Compared with (int)HaspInfo.RoleKlic in two places: in ProcessArchiveContent a match
        /// forces 6 decimals on the decimal quantities, and in OnApplyConfigClick any other role
        /// gets an extra log message before the report runs.
        /// </summary>
        private const int FactoryRoleId = 1475;

        /// <summary>
        /// The owner passed to the two-argument constructor. It stays null when only the
        /// parameterless constructor runs, yet most handlers dereference it without a check; only
        /// ShowTable and the Nastaveni sync in ShowArchive test it for null first.
        /// </summary>
        private MainWindow mainWindow;

        /// <summary>
        /// The structure last passed to ShowArchive. FillGrid tags each grid with it, and the
        /// export window, the report, GetModuleKindText and RefreshModuleInfo read it;
        /// ShowTableInTab leaves it unchanged.
        /// </summary>
        private ArchiveStructure currentArchive;

        /// <summary>
        /// Set to EVERYTHING by the parameterless constructor; the class itself does not read it
        /// afterwards.
        /// </summary>
        public ViewModes.ButtonAction CurrentView;

        /// <summary>
        /// Time window for the single read on ReadButton, and the window every request gets on Read
        /// All with the OnlyNew or Custom range. ReadArchives overwrites it on each call.
        /// </summary>
        private Cas_Od_Do timeRange;
        /// <summary>
        /// Rebuilt each time OnGridSelectionChanged decodes a status cell, so it holds the last
        /// status word that was turned into text.
        /// </summary>
        public ACTUAL_INFORMATION ActualInfo;

        /// <summary>
        /// One table per archive kind. Each starts empty, and ShowArchive replaces the field with a
        /// new table built from the archive structure, also storing it in Tables at the kind's
        /// index so both stay in step.
        /// </summary>
        private DataTable measuredTable = new DataTable();
        private DataTable dailyTable = new DataTable();
        private DataTable monthlyTable = new DataTable();
        private DataTable billingTable = new DataTable();
        private DataTable extremeTable = new DataTable();
        private DataTable fastTable1 = new DataTable();
        private DataTable fastTable2 = new DataTable();
        private DataTable binaryTable = new DataTable();
        private DataTable statusTable = new DataTable();
        private DataTable gasCompositionTable = new DataTable();
        private DataTable diagnosticsTable = new DataTable();
        private DataTable settingsTable = new DataTable();
        private DataTable exceptionsTable = new DataTable();
        /// <summary>
        /// Kept at index 13 of Tables. ShowArchive has no case that replaces it, because a Vse read
        /// is written to a file by SaveBinaryArchive rather than shown.
        /// </summary>
        private DataTable communicationTable = new DataTable();
        private DataTable dlmsBasicTable = new DataTable();
        private DataTable dlmsMetrologyTable = new DataTable();
        /// <summary>
        /// Detail rows of the settings archive, held outside Tables. ShowArchive builds it from the
        /// setup part of the structure, ShowTableInTab takes it from its caller, and
        /// OnSettingsSelectionChanged filters it by the selected settings row.
        /// </summary>
        private DataTable settingsDetailTable = new DataTable();

        /// <summary>
        /// Indexed like tabs and Tables. Slot 13 is a DataGrid created in code and not placed in
        /// the window, so visibility changes made through index 13 have no effect on screen.
        /// </summary>
        DataGrid[] grids;
        /// <summary>
        /// Public and indexed like grids and tabs. ShowArchive writes new tables into it, while
        /// UpdateButtonStates, OnExportClick, OnApplyConfigClick and the apply branch of
        /// DeleteArchives read the entry at the selected index.
        /// </summary>
        public DataTable[] Tables;

        /// <summary>
        /// Tab items in the same order as grids; ShowArchive uses it to reveal the selected tab,
        /// and the delete log reads the header Tag from it.
        /// </summary>
        private TabItem[] tabs;

        /// <summary>
        /// Defaults to true and is set by the two-argument constructor. It decides whether tables
        /// are synced to the database, whether empty or missing archives are reported, and which
        /// buttons UpdateButtonStates enables; ShowTab reveals tabs only when it is false.
        /// </summary>
        public bool IsEditable = true;

        /// <summary>
        /// Set by UpdateButtonStates while the communication tab is selected; OnTabHeaderMouseDown
        /// allows a double-click read on that tab only while it is true.
        /// </summary>
        public bool IsSupervisor;

        /// <summary>
        /// Database access for syncing tables, saving device parameters and the tree structure, and
        /// reading station settings. It is created once in the parameterless constructor.
        /// </summary>
        public DatabaseStore Archiver;

        /// <summary>
        /// True after ProcessArchiveContent or ShowArchive and false after ShowTableInTab;
        /// OnArchiveTabsSelectionChanged shows the binary detail panel only while it is true.
        /// </summary>
        public bool IsFromDevice;
        /// <summary>
        /// Collects notes about empty or missing archives and sync results during one read.
        /// ReadArchives sets it to empty at the start and logs it once at the end when anything was
        /// added.
        /// </summary>
        private string pendingMessage;

        /// <summary>
        /// Chains to the parameterless constructor, so the controls and the index arrays exist
        /// before the owner and the editable flag are set.
        /// </summary>
        public ArchiveWindow3(MainWindow owner, bool editable)
            : this()
        {
            mainWindow = owner;
            IsEditable = editable;

            // Runs after mainWindow is assigned, since the editable branch of UpdateButtonStates
            // builds tooltips and checks features through it.
            UpdateButtonStates();
            if (!editable)
            {
                // A read-only window starts with every tab collapsed; ShowTableInTab reveals each
                // tab it fills through ShowTab.
                HideUnusedTabs();
            }
            else
            {
                if (HaspInfo.jeTovarniKlic)
                {
                    // With HaspInfo.jeTovarniKlic set, each of the 16 tabs gets the same banner
                    // tooltip, built by mainWindow from the sCti and sHELP_44 resources around a
                    // TextLookup.jj value.
                    foreach (TabItem tab in tabs)
                    {
                        tab.ToolTip = mainWindow.CreateErrorBanner(CommonCore.Properties.Resources.sCti + TextLookup.jj(-103267667) + CommonCore.Properties.Resources.sHELP_44);
                    }
                }
            }

            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }
        /// <summary>
        /// Used on its own it leaves mainWindow null; the two-argument constructor chains here
        /// first.
        /// </summary>
        public ArchiveWindow3()
        {
            // Must run before the arrays below are built, because the named grids and tabs are
            // created by it.
            this.InitializeComponent();

            // Order: 0 measured, 1 daily, 2 monthly, 3 billing, 4 extreme, 5 and 6 fast, 7 binary,
            // 8 status, 9 gas composition, 10 diagnostics, 11 settings, 12 exceptions, 13 a grid
            // made here for the communication slot, 14 DLMS basic, 15 DLMS metrology.
            grids = new DataGrid[16] { DataGrid, DailyGrid, MonthlyGrid, BillingGrid, ExtremeGrid, FastGrid1, FastGrid2, BinaryGrid, StatusGrid, GasCompositionGrid, DiagnosticsGrid, SettingsGrid, ExceptionsGrid, new DataGrid(), DlmsBasicGrid, DlmsMetrologyGrid };
            // The array holds the field references as they are at this moment; ShowArchive later
            // writes each replaced table into this array as well as into its field.
            Tables = new DataTable[16] { measuredTable, dailyTable, monthlyTable, billingTable, extremeTable, fastTable1, fastTable2, binaryTable, statusTable, gasCompositionTable, diagnosticsTable, settingsTable, exceptionsTable, communicationTable, dlmsBasicTable, dlmsMetrologyTable };

            // Same order as grids, with CommunicationTab at index 13, so one index selects the
            // matching tab, grid and table.
            tabs = new TabItem[16] { DataTab, DailyTab, MonthlyTab, BillingTab, ExtremeTab, FastTab1, FastTab2, BinaryTab, StatusTab, GasCompositionTab, DiagnosticsTab, SettingsTab, ExceptionsTab, CommunicationTab, DlmsBasicTab, DlmsMetrologyTab };

            CurrentView = ViewModes.ButtonAction.EVERYTHING;
            // Hidden until binary data is shown; FillBinaryDetails and
            // OnArchiveTabsSelectionChanged make it visible again.
            this.DetailPanel.Visibility = Visibility.Collapsed;

            Archiver = new DatabaseStore();

        }

        /// <summary>
        /// Builds a detail text for the selected row and hands it to ShowResult; what is built
        /// depends on the grid. Any exception, such as a cell that fails to convert, ends the
        /// handler through the empty catch without a message.
        /// </summary>
        private void OnGridSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {

                if (((DataGrid)sender).SelectedItem != null)
                {
                    // For these status-bearing grids every cell of the selected row is examined,
                    // and each cell shaped like a status word is decoded on its own.
                    if (sender == DataGrid || sender == DailyGrid || sender == MonthlyGrid || sender == BillingGrid ||
                        sender == StatusGrid || sender == DiagnosticsGrid || sender == DlmsBasicGrid || sender == DlmsMetrologyGrid)
                    {
                        for (int i = 0; i < ((DataRowView)((DataGrid)sender).SelectedItem).Row.ItemArray.Length; i++)
                        {
                            string value = ((DataRowView)((DataGrid)sender).SelectedItem).Row.ItemArray[i].ToString();

                            // Column 2 is read as the summer time flag for every cell; if it does
                            // not convert to Boolean the handler stops at the first cell.
                            Boolean Dst = Convert.ToBoolean(((DataRowView)((DataGrid)sender).SelectedItem).Row.ItemArray[2]);

                            DateTime DT;

                            // A candidate cell has exactly 17 characters, its character at
                            // position 8 equals the TextLookup.jj(-103268089) value, and it is not
                            // column 1; the 8 characters on each side are then parsed as hex.
                            Boolean primaPozice = (value.Length == 17 && value[8].ToString() == TextLookup.jj(-103268089) && i != 1);

                            // A cell that parses as a date is skipped even when it has this shape.
                            if (!DateTime.TryParse(value, out DT) && primaPozice)
                            {
                                SYSTEMDATAKONST Konst = mainWindow.CurrentStructure.ConstParam;
                                // The status type is taken from mainWindow.ReadPrimaryIntValue,
                                // cast to TYPDLMSDIAG and set on the ConstParam before the status
                                // word is built from it.
                                Konst.StatusType = (TYPDLMSDIAG)mainWindow.ReadPrimaryIntValue();

                                value = value.Replace(TextLookup.jj(-103268089), string.Empty);
                                // Removing the separator leaves 16 hex digits, which HexToBytes
                                // turns into 8 bytes in reversed order.
                                byte[] hexByte = HexToBytes(value);

                                ActualInfo = new ACTUAL_INFORMATION();
                                // BillingGrid cells are decoded as Diagnostic and all other grids
                                // as CurrentStatus. The words come from bytes 0-3 and 4-7 of the
                                // reversed array; for example 11223344, separator, 55667788 gives
                                // bytes 88 77 66 55 44 33 22 11, so on a little-endian machine
                                // w32_0 is 0x55667788 and w32_1 is 0x11223344.
                                ActualInfo.OkamzityStatus = new StatusWord(sender == BillingGrid ? TYPDIAGNOSTIKY.Diagnostic : TYPDIAGNOSTIKY.CurrentStatus)
                                { ConstParam = mainWindow.CurrentStructure.ConstParam, isSommerDST = Dst, w32_0 = BitConverter.ToUInt32(hexByte, 0), w32_1 = BitConverter.ToUInt32(hexByte, 4) };
                                string s = mainWindow.BuildStatusText(ActualInfo);
                                // Called once for every decoded cell, so a row with several status
                                // cells passes several texts in turn.
                                ShowResult(s, (DataGrid)sender);
                            }
                        }
                    }


                    // For each archive column whose Tag is VELICINABINDATA, appends the parameter
                    // name and TextProLog0 when the cell converts to 0, otherwise TextProLog1. The
                    // archive's column index is used as the row's item index, so both must keep
                    // the same column order.
                    if (sender == BinaryGrid)
                    {
                        string s = string.Empty;

                        // The grid's Tag is the ArchiveStructure set by FillGrid; a grid filled by
                        // ShowTableInTab may carry none, and then nothing is shown.
                        if (((DataGrid)sender).Tag is ArchiveStructure)
                        {
                            for (int i = 0; i < ((ArchiveStructure)((DataGrid)sender).Tag).Columns.Count; i++)
                            {
                                if (((ArchiveStructure)((DataGrid)sender).Tag).Columns[i].Tag is VELICINABINDATA)
                                {
                                    string deleni = string.Empty;
                                    string sepsani = string.Empty;
                                    VELICINABINDATA Param = (VELICINABINDATA)((ArchiveStructure)((DataGrid)sender).Tag).Columns[i].Tag;
                                    deleni = ((OBJEKTCISLODATA)Param).Nazev;

                                    if (System.Convert.ToInt32(((DataRowView)((DataGrid)sender).SelectedItem).Row.ItemArray[i]) == 0)
                                    {
                                        sepsani = Param.TextProLog0;
                                    }
                                    else
                                    {
                                        sepsani = Param.TextProLog1;
                                    }

                                    s += deleni + TextLookup.jj(-103268065) + sepsani + TextLookup.jj(-103267987);
                                    // Called after each appended column with the text built so
                                    // far, so the last call carries the text for all binary
                                    // columns.
                                    ShowResult(s, (DataGrid)sender);
                                }
                            }
                        }
                    }

                    // Builds a header from the first SYSTEMDATA column only, counted by i2, and
                    // then one line per VELICINAJEDNDESETINYDATA column with its label and units.
                    if (sender == GasCompositionGrid)
                    {
                        string s = string.Empty;

                        int i2 = 0;


                        if (((DataGrid)sender).Tag is ArchiveStructure)
                        {
                            for (int i = 0; i < ((ArchiveStructure)((DataGrid)sender).Tag).Columns.Count; i++)
                            {


                                if (((ArchiveStructure)((DataGrid)sender).Tag).Columns[i].Tag is SYSTEMDATA)
                                {
                                    i2++;
                                    if (i2 == 1)
                                    {
                                        SYSTEMDATA Param = (SYSTEMDATA)((ArchiveStructure)((DataGrid)sender).Tag).Columns[i].Tag;

                                        // Bit 0 of PodminkyProHutnotu chooses between the relative
                                        // and absolute density texts, and only the absolute text
                                        // adds units; for example a value of 3 has bit 0 set and
                                        // takes the sAbs form.
                                        if ((Param.PodminkyProHutnotu & 1) == 0)
                                        {
                                            s += CommonCore.Properties.Resources.sHustota + TextLookup.jj(-103267996) + CommonCore.Properties.Resources.sRel.ToUpper() + TextLookup.jj(-103267969);
                                        }
                                        else
                                        {
                                            s += CommonCore.Properties.Resources.sHustota + TextLookup.jj(-103267996) + CommonCore.Properties.Resources.sAbs.ToUpper() + TextLookup.jj(-103268019) + Telves.Comms.Core.ResourceString.GetJednotky(Param.TypHutnotaDefaultJednotka) + TextLookup.jj(-103268026);
                                        }

                                        s += CommonCore.Properties.Resources.sPodminkyHustota + TextLookup.jj(-103268015);
                                        // PodminkyProHutnotu also indexes TxtPrepocetHustoty
                                        // directly, so its value must lie within that array or the
                                        // handler ends without a text.
                                        s += ResourceString.GetString(Constants.TxtPrepocetHustoty[Param.PodminkyProHutnotu]) + TextLookup.jj(-103268015);
                                        s += TextLookup.jj(-103268015);

                                        s += CommonCore.Properties.Resources.sCalorificValue + TextLookup.jj(-103266647) + ResourceString.GetJednotky(Param.TypSpalneTeploDefaultJednotka) + TextLookup.jj(-103268026);
                                        s += CommonCore.Properties.Resources.sPodminkySpalTeplo + TextLookup.jj(-103268015);
                                        // PodminkyProSpalneTeplo indexes TxtPrepocetSpalnehoTepla,
                                        // whose entry is appended as it is, without the
                                        // ResourceString.GetString call used for the density
                                        // conditions.
                                        s += Constants.TxtPrepocetSpalnehoTepla[Param.PodminkyProSpalneTeplo] + TextLookup.jj(-103268015);
                                        s += TextLookup.jj(-103268015);
                                    }

                                }


                                if (((ArchiveStructure)((DataGrid)sender).Tag).Columns[i].Tag is VELICINAJEDNDESETINYDATA)
                                {
                                    VELICINAJEDNDESETINYDATA Param = (VELICINAJEDNDESETINYDATA)((ArchiveStructure)((DataGrid)sender).Tag).Columns[i].Tag;
                                    s += CommonCore.CommonParam.dejNazevOznaceni(Param) + TextLookup.jj(-103266647) + Param.Jednotky + TextLookup.jj(-103268026);

                                }
                            }
                        }

                        // Unlike the binary branch, the text is shown once after all columns; a
                        // grid without an ArchiveStructure tag shows an empty text.
                        ShowResult(s, (DataGrid)sender);
                    }
                }

            }
            catch { }

        }

        private void OnSaveClick(object sender, RoutedEventArgs e)
        {
            // The stored table is dropped before the save, so each click replaces what was saved
            // earlier rather than adding to it.
            Archiver.DropTable(mainWindow.ConnectionInfo.kbw, TextLookup.jj(-103266656));
            // Saves the four info texts with the station path, the system name and the serial
            // number of mainWindow.CurrentStructure, then logs sUlozeno.
            Archiver.SaveDeviceParameters(mainWindow.ConnectionInfo.kbw, InfoText1.Text, InfoText2.Text, InfoText3.Text, InfoText4.Text, mainWindow.CurrentStructure.SystemData.NazevStaniceJakoCesta, CommonCore.CommonParam.dejNazevSystemuBezAdresy(mainWindow.CurrentStructure), mainWindow.CurrentStructure.ConstParam.VyrobniCisloPristrojeText);
            mainWindow.ShowLogMessage(CommonCore.Properties.Resources.sUlozeno);
        }

        private void OnAutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            var propertyName = e.PropertyName;
            Binding b = new Binding();

            // A property name containing the TextLookup.jj(-103266678) value is bound as it is;
            // any other name is placed between two TextLookup.jj values to form the path.
            if (propertyName.Contains(TextLookup.jj(-103266678)))
            {
                b.Path = new PropertyPath(propertyName);
            }
            else
            {
                b.Path = new PropertyPath(TextLookup.jj(-103268193) + propertyName + TextLookup.jj(-103268201));
            }

            if (e.Column is System.Windows.Controls.DataGridCheckBoxColumn)
            {
                e.Column = new DataGridCheckBoxColumn()
                {
                    Header = propertyName,
                    Binding = b
                };
            }
            else
            {
                e.Column = new DataGridTextColumn()
                {
                    Header = propertyName,
                    Binding = b
                };
            }


            // The headers to match come from fixed positions of the Constants arrays: positions 2
            // and 4 of TxtPoleDatabazeExtremu, 0, 1 and 2 of TxtPoleDatabazeNastaveni, and 1 of
            // TxtPoleDatabazeNastaveni2.
            string datetime1 = Constants.TxtPoleDatabazeExtremu[2];
            string datetime2 = Constants.TxtPoleDatabazeExtremu[4];
            string nastaveni1 = Constants.TxtPoleDatabazeNastaveni[0];
            string nastaveni1b = Constants.TxtPoleDatabazeNastaveni[1];
            string nastaveni2 = Constants.TxtPoleDatabazeNastaveni[2];
            string nastaveni3 = Constants.TxtPoleDatabazeNastaveni2[1];


            // Date columns in the two fast grids take the format from CalculatorApp.GetSettingTwo,
            // those in every other grid from GetSettingOne; a column matched here must be a text
            // column for the cast to work.
            if ((e.Column.Header.ToString() == nastaveni1b || e.Column.Header.ToString() == datetime1 || e.Column.Header.ToString() == datetime2))
            {
                if (sender == FastGrid1 || sender == FastGrid2)
                {
                    (e.Column as DataGridTextColumn).Binding.StringFormat = CalculatorApp.GetSettingTwo();
                }
                else
                {
                    (e.Column as DataGridTextColumn).Binding.StringFormat = CalculatorApp.GetSettingOne();
                }
            }

            // This column is cast to a checkbox column and hidden unless the access level is
            // DalkovaSprava.
            if (e.Column.Header.ToString() == nastaveni2 && mainWindow.CurrentAccess != ViewModes.AccessLevel.DalkovaSprava)
            {
                (e.Column as DataGridCheckBoxColumn).Visibility = Visibility.Collapsed;
            }

            // The settings detail grid hides two columns, nastaveni1 and nastaveni3, while the
            // settings grid below hides only nastaveni1.
            if (sender == SettingsDetailGrid)
            {
                if (e.Column.Header.ToString() == nastaveni1 || e.Column.Header.ToString() == nastaveni3)
                {
                    (e.Column as DataGridTextColumn).Visibility = Visibility.Collapsed;
                }
            }

            if (sender == SettingsGrid)
            {
                if (e.Column.Header.ToString() == nastaveni1)
                {
                    (e.Column as DataGridTextColumn).Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Opens the export dialog modally with the table, the database table name for the selected
        /// tab, the editable flag and the current archive; this window waits until it closes.
        /// </summary>
        private void ShowExportWindow(DataTable DTable)
        {
            ExportWindow exportWindow = new ExportWindow(mainWindow, DTable, GetArchiveTableName(), IsEditable, currentArchive);
            exportWindow.ShowDialog();
        }

        internal void OnExportClick(object sender, RoutedEventArgs e)
        {
            // On the settings tab, index 11, the detail table is first written to a CSV file under
            // mainWindow.DataFolder with an empty header list; the normal export of the settings
            // table still follows.
            if (GetSelectedArchiveIndex() == 11)
            {
                mainWindow.ExportToCsv(new List<string>(), settingsDetailTable, mainWindow.DataFolder + TextLookup.jj(-103266686));
            }

            // The table is named after the selected tab title, which includes the row count
            // whenever FillGrid or ShowTableInTab added one.
            Tables[GetSelectedArchiveIndex()].TableName = GetSelectedTabTitle();
            ShowExportWindow(Tables[GetSelectedArchiveIndex()]);
        }

        internal void OnToggleFilterClick(object sender, RoutedEventArgs e)
        {
            // The panel opens only over an archive read from the device: its module texts read
            // currentArchive, which a window filled from the database or not yet read has not.
            if (FilterPanel.Visibility == Visibility.Collapsed && currentArchive != null)
            {
                FilterPanel.Visibility = Visibility.Visible;
                // Setting index 0 raises OnModuleFilterChanged whenever the index actually
                // changes, which shows the value input and fills the module texts.
                ModuleFilterCombo.SelectedIndex = 0;
            }
            else
            {
                FilterPanel.Visibility = Visibility.Collapsed;
            }
        }


        /// <summary>
        /// A double-click on a tab header reads that archive as if ReadButton were clicked, but
        /// only while ReadButton is enabled and, on the communication tab, only when IsSupervisor
        /// is set.
        /// </summary>
        private void OnTabHeaderMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (ArchiveTabs.SelectedItem != CommunicationTab || IsSupervisor)
            {
                if (ReadButton.IsEnabled && e.ClickCount == 2)
                {
                    // The sender is replaced because ReadArchives acts only when its sender is
                    // ReadButton or ReadAllButton.
                    sender = ReadButton;
                    StartRead(sender);
                }
            }
        }

        /// <summary>
        /// Shows only the detail rows of the selected settings row. ShowArchive and ShowTableInTab
        /// also call it directly with a null event after selecting row 0.
        /// </summary>
        private void OnSettingsSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SettingsGrid.SelectedItem != null)
            {
                DataRowView dr = (DataRowView)SettingsGrid.SelectedItem;
                string td = dr.Row[TextLookup.jj(-103266588)].ToString();


                DataTable ndt = settingsDetailTable.Clone();
                // The filter passed to DataTable.Select is the TextLookup.jj(-103266561) value
                // followed by the key read from the selected row's column.
                DataRow[] Jsou = settingsDetailTable.Select(TextLookup.jj(-103266561) + td);

                int i;

                // Clone copies only the schema and ImportRow copies each matching row, so editing
                // the detail grid leaves settingsDetailTable untouched.
                for (i = 0; i < Jsou.Length; i++)
                {
                    ndt.ImportRow(Jsou[i]);
                }

                SettingsDetailGrid.ItemsSource = new DataView(ndt);

                mainWindow.ScrollGridToEnd(SettingsDetailGrid, 1);
            }
        }

        private void OnReadClick(object sender, RoutedEventArgs e)
        {
            // StartRead passes the sender on, and ReadArchives acts only when it is ReadButton or
            // ReadAllButton.
            StartRead(sender);
        }
        private void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            // DeleteArchives branches on the sender, comparing it with DeleteButton,
            // DeleteAllButton, ResetButton and ApplyButton, so this handler serves whichever of
            // them raised it.
            DeleteArchives(sender);
        }

        public void OnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void OnWindowKeyDown(object sender, KeyEventArgs e)
        {
            // Pressing F2 shows ZoomLens; OnKeyUp hides it again when F2 is released.
            if (e.Key == Key.F2)
            {
                ZoomLens.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Recomputes the buttons for the new tab, hides the binary detail panel unless binary data
        /// from the device is showing, and relabels the read and delete buttons with the selected
        /// archive's name.
        /// </summary>
        private void OnArchiveTabsSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateButtonStates();
            DetailPanel.Visibility = Visibility.Collapsed;

            if (IsFromDevice && ArchiveTabs.SelectedItem == BinaryTab)
            {
                DetailPanel.Visibility = Visibility.Visible;
            }

            // BuildArchiveRequest reads ArchiveTabs.SelectedIndex, so both labels take kcs of the
            // newly selected tab; it is called once for each label.
            ReadButton.Content = CommonCore.Properties.Resources.sCti + TextLookup.jj(-103267667) + BuildArchiveRequest().kcs;
            DeleteButton.Content = CommonCore.Properties.Resources.sSmazat + TextLookup.jj(-103267667) + BuildArchiveRequest().kcs;
        }

        private void OnExtraSettingsClick(object sender, RoutedEventArgs e)
        {
            // Each click replaces mainWindow.NotificationPanel with a new window; while one is
            // set, ShowResult writes row details into its messageTextBox instead of the grid.
            mainWindow.NotificationPanel = new NotificationWindow(mainWindow);
            mainWindow.NotificationPanel.Show();
        }

        private void OnModuleFilterChanged(object sender, SelectionChangedEventArgs e)
        {
            ValueInputPanel.Visibility = Visibility.Collapsed;
            ApplyConfigButton.IsEnabled = true;

            // Filter indexes 0 and 1 need an entered value, so the input panel is shown and
            // prefilled by RefreshModuleInfo; any other index leaves it hidden with the apply
            // button enabled.
            if (ModuleFilterCombo.SelectedIndex < 2)
            {
                ValueInputPanel.Visibility = Visibility.Visible;
                RefreshModuleInfo();
            }
        }

        private void OnValueTextChanged(object sender, TextChangedEventArgs e)
        {
            // Called for its effect on ApplyConfigButton, which it enables when the text parses
            // and disables otherwise; the returned value is discarded here.
            GetEnteredValue();
        }

        /// <summary>
        /// Turns content read from the device into a shown archive: optionally asks for a time
        /// window, may force the decimals of all decimal quantities when HaspInfo.jeTovarniKlic is
        /// set, stores the tree in mainWindow, builds the archive structure and hands it to
        /// ShowArchive. Errors are shown through ShowErrorMessage rather than thrown.
        /// </summary>
        public void ProcessArchiveContent(ContentDT cdt, ARCHIVETYPE Type)
        {
            IsFromDevice = true;

            // The default window runs from MIN_TIME_VALUE to MAX_TIME_VALUE; it is replaced only
            // when ExtraCheck is checked and the dialog returns a Custom range.
            Cas_Od_Do bodacasu = new Cas_Od_Do();
            bodacasu.casOd = new DATETIMEFabric(Constants.MIN_TIME_VALUE);
            bodacasu.casDo = new DATETIMEFabric(Constants.MAX_TIME_VALUE);

            // The null-conditional makes a missing MaintenancePanel count as unchecked here and in
            // the option checks below.
            if (mainWindow.MaintenancePanel?.ExtraCheck.IsChecked == true)
            {
                TimeRangeDialog interval = new TimeRangeDialog(mainWindow, false);
                if (interval.ShowDialog() == true && interval.Selection.Mode == ViewModes.ArchiveRange.Custom)
                {
                    bodacasu = interval.Selection.Range;
                }
            }


            try
            {
                if (HaspInfo.jeTovarniKlic)
                {
                    if (mainWindow.MaintenancePanel?.OptionTwoCheck.IsChecked == true || mainWindow.MaintenancePanel?.OptionThreeCheck.IsChecked == true || (int)HaspInfo.RoleKlic == FactoryRoleId)
                    {
                        // Entered when either option is checked or the role matches FactoryRoleId.
                        // The checks run in order, so OptionTwo gives 6, OptionThree overrides it
                        // with 4, and the factory role overrides both with 6; for example both
                        // options checked with another role ends at 4, and 2 is never kept.
                        byte b = 2;


                        if (mainWindow.MaintenancePanel?.OptionTwoCheck.IsChecked == true)
                        {
                            b = 6;
                        }
                        if (mainWindow.MaintenancePanel?.OptionThreeCheck.IsChecked == true)
                        {
                            b = 4;
                        }
                        if ((int)HaspInfo.RoleKlic == FactoryRoleId)
                        {
                            b = 6;
                        }

                        // Every VELICINADESETINYDATA and every VELICINAJEDNDESETINYDATA in the
                        // tree gets the same Desetiny before the archive structure is built from
                        // it.
                        foreach (OBJEKTCISLODATA Param in cdt.treeStructure.ListOfVeliciny(varik => varik is VELICINADESETINYDATA))
                        {
                            VELICINADESETINYDATA ndata = (VELICINADESETINYDATA)Param;
                            ndata.Desetiny = b;
                        }

                        foreach (VELICINAJEDNDESETINYDATA Param in cdt.treeStructure.ListOfVeliciny(varik => varik is VELICINAJEDNDESETINYDATA))
                        {
                            Param.Desetiny = b;
                        }

                    }
                }


                // The tree is stored in mainWindow before the structure is built; on the
                // OnContentReceived path this runs a second time with the same tree.
                mainWindow.SetTreeStructure(cdt.treeStructure);

                ArchiveStructure dts = null;
                // The ExportEletronka OEM version passes three extra flags, false, true and false;
                // other versions call the overload without them.
                if (mainWindow.OemVersion == OEM_Version.ExportEletronka)
                {
                    dts = ArchiveStructure.CreateArchiveStructureFromDT(cdt, Type, bodacasu.casOd.GetDateTime(), bodacasu.casDo.GetDateTime(), false, true, false);
                }
                else
                {
                    dts = ArchiveStructure.CreateArchiveStructureFromDT(cdt, Type, bodacasu.casOd.GetDateTime(), bodacasu.casDo.GetDateTime());
                }

                ShowArchive(dts, Type);

                // These are set only after ShowArchive returns; RefreshModuleInfo reads
                // ContentSource, so the module texts follow the last content processed.
                mainWindow.ParameterTreeSource = cdt.treeStructure;
                mainWindow.ContentSource = cdt;
            }
            catch (Exception e)
            {
                mainWindow.ShowErrorMessage(CommonCore.Properties.Resources.sChybaOperace + e.Message);
            }
        }

        /// <summary>
        /// Shows one archive structure in the tab for Type: selects the tab, builds its DataTable,
        /// stores it in the field and in Tables, syncs it through ShowTable and fills the grid. In
        /// an editable window empty and missing archives are noted in pendingMessage. It also sets
        /// currentArchive, which later handlers read.
        /// </summary>
        public void ShowArchive(ArchiveStructure dts, ARCHIVETYPE Type)
        {
            IsFromDevice = true;

            currentArchive = dts;

            // Decides whether ShowTable syncs to the database. With a non-null archive it ends
            // equal to IsEditable whatever the row count; a null archive never reaches ShowTable.
            bool pridatSloupecVName = true;

            try
            {
                if (currentArchive != null)
                {
                    if (currentArchive.Rows.Count != 0)
                    {
                        pridatSloupecVName = false;
                    }
                    else
                    {
                        pridatSloupecVName = false;
                    }


                    if (IsEditable)
                    {
                        pridatSloupecVName = true;
                    }

                    // Selected first, as in the null branch below: ShowTable names the database
                    // table after the selected tab, and Read All shows several archives in turn.
                    SelectTabForArchive(Type);

                    switch (Type)
                    {
                        case ARCHIVETYPE.Datovy:
                            // Each case replaces the field with a new table, stores it at the
                            // kind's index in Tables so exports and button states see it, and
                            // shows it in that kind's grid and tab.
                            measuredTable = ArchiveStructure.SetDataTableFromArchiveStructure(currentArchive);
                            Tables[0] = measuredTable;
                            ShowTable(measuredTable, DataGrid, DataTab, pridatSloupecVName);
                            break;

                        case ARCHIVETYPE.Denni:
                            dailyTable = ArchiveStructure.SetDataTableFromArchiveStructure(currentArchive);
                            Tables[1] = dailyTable;
                            ShowTable(dailyTable, DailyGrid, DailyTab, pridatSloupecVName);
                            break;

                        case ARCHIVETYPE.Mesicni:
                            monthlyTable = ArchiveStructure.SetDataTableFromArchiveStructure(currentArchive);
                            Tables[2] = monthlyTable;
                            ShowTable(monthlyTable, MonthlyGrid, MonthlyTab, pridatSloupecVName);
                            break;

                        case ARCHIVETYPE.FakturacniMesicni:
                            billingTable = ArchiveStructure.SetDataTableFromArchiveStructure(currentArchive);
                            Tables[3] = billingTable;
                            ShowTable(billingTable, BillingGrid, BillingTab, pridatSloupecVName);
                            break;


                        case ARCHIVETYPE.HodinoveExtrema:
                            extremeTable = ArchiveStructure.SetDataTableFromArchiveStructure(currentArchive);
                            Tables[4] = extremeTable;
                            ShowTable(extremeTable, ExtremeGrid, ExtremeTab, pridatSloupecVName);
                            break;

                        case ARCHIVETYPE.Rychly:
                            fastTable1 = ArchiveStructure.SetDataTableFromArchiveStructure(currentArchive);
                            Tables[5] = fastTable1;
                            ShowTable(fastTable1, FastGrid1, FastTab1, pridatSloupecVName);
                            break;

                        case ARCHIVETYPE.RychlyRaw:
                            fastTable2 = ArchiveStructure.SetDataTableFromArchiveStructure(currentArchive);
                            Tables[6] = fastTable2;
                            ShowTable(fastTable2, FastGrid2, FastTab2, pridatSloupecVName);
                            break;

                        case ARCHIVETYPE.Binarni:
                            binaryTable = ArchiveStructure.SetDataTableFromArchiveStructure(currentArchive);
                            Tables[7] = binaryTable;
                            ShowTable(binaryTable, BinaryGrid, BinaryTab, pridatSloupecVName);

                            // Runs after binaryTable is replaced above, because FillBinaryDetails
                            // copies its rows into the detail grid.
                            FillBinaryDetails(currentArchive);

                            break;

                        case ARCHIVETYPE.ZmenyStavu:
                            statusTable = ArchiveStructure.SetDataTableFromArchiveStructure(currentArchive);
                            Tables[8] = statusTable;
                            ShowTable(statusTable, StatusGrid, StatusTab, pridatSloupecVName);
                            break;

                        case ARCHIVETYPE.Komunikace:
                            // Komunikace is shown in the gas composition grid at index 9, the same
                            // index BuildArchiveRequest maps to Komunikace.
                            gasCompositionTable = ArchiveStructure.SetDataTableFromArchiveStructure(currentArchive);
                            Tables[9] = gasCompositionTable;
                            ShowTable(gasCompositionTable, GasCompositionGrid, GasCompositionTab, pridatSloupecVName);
                            break;

                        case ARCHIVETYPE.Diagnostiky:
                            diagnosticsTable = ArchiveStructure.SetDataTableFromArchiveStructure(currentArchive);
                            Tables[10] = diagnosticsTable;
                            ShowTable(diagnosticsTable, DiagnosticsGrid, DiagnosticsTab, pridatSloupecVName);
                            break;

                        case ARCHIVETYPE.Nastaveni:
                        case ARCHIVETYPE.NastaveniPal:

                            // Nastaveni and NastaveniPal both fill the settings table and build
                            // the separate detail table from the setup part of the same structure.
                            settingsTable = ArchiveStructure.SetDataTableFromArchiveStructure(currentArchive);
                            Tables[11] = settingsTable;

                            settingsDetailTable = ArchiveStructure.SetDataTableFromArchiveStructure_SetupArchive_part(currentArchive);

                            if (Type == ARCHIVETYPE.Nastaveni)
                            {
                                // Only Nastaveni goes through ShowTable and can sync the main
                                // settings table; NastaveniPal fills the grid directly without a
                                // sync.
                                ShowTable(settingsTable, SettingsGrid, SettingsTab, pridatSloupecVName);
                            }

                            if (Type == ARCHIVETYPE.NastaveniPal)
                            {
                                ((TextBlock)SettingsTab.Header).Tag = TextLookup.jj(-103266614);
                                // The header Tag is the base text that FillGrid and ResetTabHeader
                                // put before the count, so the new Tag set above changes the tab's
                                // name for NastaveniPal.
                                FillGrid(settingsTable, SettingsGrid, SettingsTab);
                            }


                            // The detail grid first receives the whole detail table;
                            // OnSettingsSelectionChanged, called below, narrows it to the selected
                            // row.
                            SettingsDetailGrid.ItemsSource = new DataView(settingsDetailTable);

                            SettingsDetailGrid.Visibility = Visibility.Visible;
                            SettingsGrid.SelectedIndex = 0;

                            if (Type == ARCHIVETYPE.Nastaveni && mainWindow != null)
                            {
                                // The detail table is synced on its own, only for Nastaveni and
                                // only when mainWindow is set, with the same sync flag as the main
                                // table.
                                Archiver.SyncTable(mainWindow.ConnectionInfo.kbw, TextLookup.jj(-103266603), settingsDetailTable, pridatSloupecVName);
                            }
                            // Calling it directly filters the detail grid even when SelectedIndex
                            // was already 0 and no selection event fires.
                            OnSettingsSelectionChanged(SettingsGrid, null);
                            break;

                        case ARCHIVETYPE.Udalosti:
                            exceptionsTable = ArchiveStructure.SetDataTableFromArchiveStructure(currentArchive);
                            Tables[12] = exceptionsTable;
                            ShowTable(exceptionsTable, ExceptionsGrid, ExceptionsTab, pridatSloupecVName);
                            break;

                        case ARCHIVETYPE.DLMS:
                            dlmsBasicTable = ArchiveStructure.SetDataTableFromArchiveStructure(currentArchive);
                            Tables[14] = dlmsBasicTable;
                            ShowTable(dlmsBasicTable, DlmsBasicGrid, DlmsBasicTab, pridatSloupecVName);
                            break;

                        case ARCHIVETYPE.DLMSMetrolog:
                            dlmsMetrologyTable = ArchiveStructure.SetDataTableFromArchiveStructure(currentArchive);
                            Tables[15] = dlmsMetrologyTable;
                            ShowTable(dlmsMetrologyTable, DlmsMetrologyGrid, DlmsMetrologyTab, pridatSloupecVName);
                            break;
                    }

                    try
                    {
                        // An exception here is ignored, so the empty-archive handling and the grid
                        // visibility below still run.
                        UpdateButtonStates();
                    }
                    catch { }

                    // For an empty archive in an editable window, the count is cut from the
                    // selected tab title at the first '(', its grid is hidden, and a no-data note
                    // is queued. The selected tab is the tab for Type, selected above.
                    if (currentArchive.Rows.Count == 0 && IsEditable)
                    {
                        ((TextBlock)((TabItem)ArchiveTabs.SelectedItem).Header).Text = GetSelectedTabTitle().Split('(')[0].TrimEnd();
                        grids[ArchiveTabs.SelectedIndex].Visibility = Visibility.Collapsed;

                        // Hidden for any empty archive in an editable window, not only for the
                        // settings tab.
                        SettingsDetailGrid.Visibility = Visibility.Collapsed;

                        // Uses the title after the count was cut off above, followed by sArchiv in
                        // lower case and sNemaData.
                        pendingMessage += GetSelectedTabTitle() + TextLookup.jj(-103268089) + CommonCore.Properties.Resources.sArchiv.ToLower() + CommonCore.Properties.Resources.sNemaData + TextLookup.jj(-103266755);
                    }
                    else
                    {
                        // Reached for an archive with rows, or for an empty one in a read-only
                        // window; only the first case reveals the tab.
                        if (currentArchive.Rows.Count > 0)
                        {
                            tabs[ArchiveTabs.SelectedIndex].Visibility = Visibility.Visible;
                        }
                    }

                    // Any archive with rows shows its grid, undoing a collapse left by an earlier
                    // empty read or delete.
                    if (currentArchive.Rows.Count > 0)
                    {
                        grids[ArchiveTabs.SelectedIndex].Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    // A null archive is reported only in an editable window, which then returns
                    // before ShowModuleInfo; in a read-only window it changes nothing but the
                    // fields set at the start.
                    if (IsEditable)
                    {
                        SelectTabForArchive(Type);
                        pendingMessage += GetSelectedTabTitle() + TextLookup.jj(-103268089) + CommonCore.Properties.Resources.sArchiv.ToLower() + CommonCore.Properties.Resources.sNeexistuje + TextLookup.jj(-103266755);
                        return;
                    }
                }
            }
            catch (Exception E)
            {
                mainWindow.ShowErrorMessage(CommonCore.Properties.Resources.sChybaOperace + E.Message);
            }


            if (IsEditable)
            {

                // An editable window reloads the station settings for
                // mainWindow.ConnectionInfo.kcb with the preview enabled; ShowTableInTab does the
                // same with it disabled.
                ShowModuleInfo(mainWindow.ConnectionInfo.kcb, true);
            }

        }

        /// <summary>
        /// Shows a table loaded from the database in the tab for Type, with no sync and no archive
        /// structure; currentArchive stays as it was. Each case fills the grid, rewrites the count
        /// into the header, selects the tab and, in a read-only window, reveals it through ShowTab.
        /// </summary>
        public void ShowTableInTab(DataTable DTzdroj, ARCHIVETYPE Type, DataTable NASTdt)
        {
            // Column names are trimmed by mainWindow before the table is bound to any grid.
            DTzdroj = mainWindow.TrimColumnNames(DTzdroj);

            IsFromDevice = false;

            // The settings detail table is replaced for every Type, not only for Nastaveni.
            settingsDetailTable = NASTdt;

            switch (Type)
            {
                case ARCHIVETYPE.HodinoveExtrema:
                    ExtremeGrid.ItemsSource = new DataView(DTzdroj);

                    ExtremeGrid.Visibility = Visibility.Visible;
                    // The header keeps the text before its first '(' and appends the row count
                    // between two TextLookup.jj values; for example a header of Name (3) keeps
                    // Name and its trailing space, then takes the new count.
                    if (ExtremeGrid.Items.Count > 0)
                    {
                        ((TextBlock)ExtremeTab.Header).Text = ((TextBlock)ExtremeTab.Header).Text.Split('(')[0] + TextLookup.jj(-103267996) + ExtremeGrid.Items.Count.ToString() + TextLookup.jj(-103266764);
                    }

                    // The index is set here directly rather than through SelectTabForArchive; both
                    // use the same index per kind.
                    ArchiveTabs.SelectedIndex = 4;
                    ShowTab(ExtremeTab);

                    break;


                case ARCHIVETYPE.Datovy:
                    DataGrid.ItemsSource = new DataView(DTzdroj);

                    DataGrid.Visibility = Visibility.Visible;
                    if (DataGrid.Items.Count > 0)
                    {

                        ((TextBlock)DataTab.Header).Text = ((TextBlock)DataTab.Header).Text.Split('(')[0] + TextLookup.jj(-103267996) + DataGrid.Items.Count.ToString() + TextLookup.jj(-103266764);
                    }

                    ArchiveTabs.SelectedIndex = 0;
                    ShowTab(DataTab);

                    break;

                case ARCHIVETYPE.Binarni:
                    BinaryGrid.ItemsSource = new DataView(DTzdroj);

                    BinaryGrid.Visibility = Visibility.Visible;
                    if (BinaryGrid.Items.Count > 0)
                    {
                        ((TextBlock)BinaryTab.Header).Text = ((TextBlock)BinaryTab.Header).Text.Split('(')[0] + TextLookup.jj(-103267996) + BinaryGrid.Items.Count.ToString() + TextLookup.jj(-103266764);
                    }
                    ArchiveTabs.SelectedIndex = 7;
                    ShowTab(BinaryTab);
                    break;

                case ARCHIVETYPE.Denni:
                    DailyGrid.ItemsSource = new DataView(DTzdroj);

                    DailyGrid.Visibility = Visibility.Visible;
                    if (DailyGrid.Items.Count > 0)
                    {

                        ((TextBlock)DailyTab.Header).Text = ((TextBlock)DailyTab.Header).Text.Split('(')[0] + TextLookup.jj(-103267996) + DailyGrid.Items.Count.ToString() + TextLookup.jj(-103266764);
                    }
                    ArchiveTabs.SelectedIndex = 1;

                    ShowTab(DailyTab);

                    break;

                case ARCHIVETYPE.Mesicni:
                    MonthlyGrid.ItemsSource = new DataView(DTzdroj);

                    MonthlyGrid.Visibility = Visibility.Visible;
                    if (MonthlyGrid.Items.Count > 0)
                    {

                        ((TextBlock)MonthlyTab.Header).Text = ((TextBlock)MonthlyTab.Header).Text.Split('(')[0] + TextLookup.jj(-103267996) + MonthlyGrid.Items.Count.ToString() + TextLookup.jj(-103266764);
                    }

                    ArchiveTabs.SelectedIndex = 2;
                    ShowTab(MonthlyTab);
                    break;

                case ARCHIVETYPE.Nastaveni:
                    SettingsGrid.ItemsSource = new DataView(DTzdroj);
                    // Both settings grids are filled: the main one from DTzdroj and the detail one
                    // from NASTdt, both as given.
                    SettingsDetailGrid.ItemsSource = new DataView(NASTdt);

                    SettingsGrid.Visibility = Visibility.Visible;
                    SettingsDetailGrid.Visibility = Visibility.Visible;
                    if (SettingsGrid.Items.Count > 0)
                    {
                        ((TextBlock)SettingsTab.Header).Text = ((TextBlock)SettingsTab.Header).Text.Split('(')[0] + TextLookup.jj(-103267996) + SettingsGrid.Items.Count.ToString() + TextLookup.jj(-103266764);
                    }

                    ArchiveTabs.SelectedIndex = 11;

                    SettingsGrid.SelectedIndex = 0;

                    ShowTab(SettingsTab);
                    // With row 0 selected above, this direct call narrows the detail grid to that
                    // row even when no selection event fired.
                    OnSettingsSelectionChanged(SettingsGrid, null);
                    break;

                case ARCHIVETYPE.Rychly:
                    FastGrid1.ItemsSource = new DataView(DTzdroj);

                    FastGrid1.Visibility = Visibility.Visible;
                    if (FastGrid1.Items.Count > 0)
                    {

                        ((TextBlock)FastTab1.Header).Text = ((TextBlock)FastTab1.Header).Text.Split('(')[0] + TextLookup.jj(-103267996) + FastGrid1.Items.Count.ToString() + TextLookup.jj(-103266764);
                    }

                    ArchiveTabs.SelectedIndex = 5;

                    ShowTab(FastTab1);
                    break;

                case ARCHIVETYPE.RychlyRaw:
                    FastGrid2.ItemsSource = new DataView(DTzdroj);

                    FastGrid2.Visibility = Visibility.Visible;
                    if (FastGrid2.Items.Count > 0)
                    {

                        ((TextBlock)FastTab2.Header).Text = ((TextBlock)FastTab2.Header).Text.Split('(')[0] + TextLookup.jj(-103267996) + FastGrid2.Items.Count.ToString() + TextLookup.jj(-103266764);
                    }

                    ArchiveTabs.SelectedIndex = 6;

                    ShowTab(FastTab2);
                    break;

                case ARCHIVETYPE.ZmenyStavu:
                    StatusGrid.ItemsSource = new DataView(DTzdroj);

                    StatusGrid.Visibility = Visibility.Visible;
                    if (StatusGrid.Items.Count > 0)
                    {

                        ((TextBlock)StatusTab.Header).Text = ((TextBlock)StatusTab.Header).Text.Split('(')[0] + TextLookup.jj(-103267996) + StatusGrid.Items.Count.ToString() + TextLookup.jj(-103266764);
                    }

                    ArchiveTabs.SelectedIndex = 8;
                    ShowTab(StatusTab);
                    break;

                case ARCHIVETYPE.FakturacniMesicni:
                    BillingGrid.ItemsSource = new DataView(DTzdroj);

                    BillingGrid.Visibility = Visibility.Visible;
                    if (BillingGrid.Items.Count > 0)
                    {

                        ((TextBlock)BillingTab.Header).Text = ((TextBlock)BillingTab.Header).Text.Split('(')[0] + TextLookup.jj(-103267996) + BillingGrid.Items.Count.ToString() + TextLookup.jj(-103266764);
                    }

                    ArchiveTabs.SelectedIndex = 3;

                    ShowTab(BillingTab);
                    break;

                case ARCHIVETYPE.Komunikace:
                    GasCompositionGrid.ItemsSource = new DataView(DTzdroj);

                    GasCompositionGrid.Visibility = Visibility.Visible;
                    if (GasCompositionGrid.Items.Count > 0)
                    {
                        ((TextBlock)GasCompositionTab.Header).Text = ((TextBlock)GasCompositionTab.Header).Text.Split('(')[0] + TextLookup.jj(-103267996) + GasCompositionGrid.Items.Count.ToString() + TextLookup.jj(-103266764);
                    }

                    ArchiveTabs.SelectedIndex = 9;

                    ShowTab(GasCompositionTab);
                    break;

                case ARCHIVETYPE.Diagnostiky:
                    DiagnosticsGrid.ItemsSource = new DataView(DTzdroj);

                    DiagnosticsGrid.Visibility = Visibility.Visible;
                    if (DiagnosticsGrid.Items.Count > 0)
                    {
                        ((TextBlock)DiagnosticsTab.Header).Text = ((TextBlock)DiagnosticsTab.Header).Text.Split('(')[0] + TextLookup.jj(-103267996) + DiagnosticsGrid.Items.Count.ToString() + TextLookup.jj(-103266764);
                    }

                    ArchiveTabs.SelectedIndex = 10;

                    ShowTab(DiagnosticsTab);
                    break;

                case ARCHIVETYPE.Udalosti:
                    ExceptionsGrid.ItemsSource = new DataView(DTzdroj);

                    ExceptionsGrid.Visibility = Visibility.Visible;
                    if (ExceptionsGrid.Items.Count > 0)
                    {
                        ((TextBlock)ExceptionsTab.Header).Text = ((TextBlock)ExceptionsTab.Header).Text.Split('(')[0] + TextLookup.jj(-103267996) + ExceptionsGrid.Items.Count.ToString() + TextLookup.jj(-103266764);
                    }

                    ArchiveTabs.SelectedIndex = 12;

                    ShowTab(ExceptionsTab);
                    break;

                case ARCHIVETYPE.DLMS:
                    DlmsBasicGrid.ItemsSource = new DataView(DTzdroj);

                    DlmsBasicGrid.Visibility = Visibility.Visible;
                    if (DlmsBasicGrid.Items.Count > 0)
                    {
                        ((TextBlock)DlmsBasicTab.Header).Text = ((TextBlock)DlmsBasicTab.Header).Text.Split('(')[0] + TextLookup.jj(-103267996) + DlmsBasicGrid.Items.Count.ToString() + TextLookup.jj(-103266764);
                    }
                    ArchiveTabs.SelectedIndex = 14;
                    ShowTab(DlmsBasicTab);

                    break;

                case ARCHIVETYPE.DLMSMetrolog:
                    DlmsMetrologyGrid.ItemsSource = new DataView(DTzdroj);

                    DlmsMetrologyGrid.Visibility = Visibility.Visible;
                    if (DlmsMetrologyGrid.Items.Count > 0)
                    {
                        ((TextBlock)DlmsMetrologyTab.Header).Text = ((TextBlock)DlmsMetrologyTab.Header).Text.Split('(')[0] + TextLookup.jj(-103267996) + DlmsMetrologyGrid.Items.Count.ToString() + TextLookup.jj(-103266764);
                    }
                    ArchiveTabs.SelectedIndex = 15;
                    ShowTab(DlmsMetrologyTab);

                    break;
            }

            // Reloads the station settings for mainWindow.ConnectionInfo.kcb with the preview
            // panel disabled.
            ShowModuleInfo(mainWindow.ConnectionInfo.kcb, false);
        }

        /// <summary>
        /// Loads station settings for the path Cesta into mainWindow.ToolbarStateValue and shows
        /// the preview; the six info boxes are filled only when its kch flag is set. A null path
        /// changes nothing.
        /// </summary>
        internal void ShowModuleInfo(string Cesta, bool enabled)
        {
            if (Cesta != null)
            {
                mainWindow.ToolbarStateValue = Archiver.ReadStationSettings(Cesta);

                PreviewScroller.Visibility = Visibility.Visible;

                PreviewScroller.IsEnabled = enabled;

                if (mainWindow.ToolbarStateValue.kch)
                {
                    InfoText1.Text = mainWindow.ToolbarStateValue.kci;
                    InfoText2.Text = mainWindow.ToolbarStateValue.kcj;
                    InfoText3.Text = mainWindow.ToolbarStateValue.kck;
                    InfoText4.Text = mainWindow.ToolbarStateValue.kcl;
                    InfoText5.Text = mainWindow.ToolbarStateValue.kcm;
                    InfoText6.Text = mainWindow.ToolbarStateValue.kcn;
                }

            }
        }




        /// <summary>
        /// Syncs the table to the database when asked, except on the two DLMS tabs, then fills the
        /// grid. A sync result message is added to pendingMessage when row 0 of
        /// mainWindow.ArchiveTable2 holds 1 in the checked column.
        /// </summary>
        private void ShowTable(DataTable DTzdroj, DataGrid Tabulka, TabItem Stranka, bool pridatSloupecVName)
        {
            if (mainWindow != null && pridatSloupecVName)
            {
                if (Stranka != DlmsBasicTab && Stranka != DlmsMetrologyTab)
                {
                    // GetArchiveTableName reads the selected tab, so ShowArchive selects the tab
                    // for the archive before calling here.
                    Archiver.SyncTable(mainWindow.ConnectionInfo.kbw, GetArchiveTableName(), DTzdroj, pridatSloupecVName);

                    // Reads row 0 without a count check, so ArchiveTable2 must hold at least one
                    // row whose cell boxes an Int32 for the cast.
                    if (((Int32)mainWindow.ArchiveTable2.Rows[0][TextLookup.jj(-103266804)]) == 1)
                    {
                        ViewModes.ArchiveResult elu = Archiver.BuildSyncResult(GetArchiveTableName(), DTzdroj, settingsDetailTable, mainWindow.ConnectionInfo.kbw, mainWindow.ConnectionInfo.kbx, mainWindow.DataFolder, mainWindow.ConnectionInfo.kby);
                        pendingMessage += elu.Message + TextLookup.jj(-103268015);
                    }
                }
            }

            FillGrid(DTzdroj, Tabulka, Stranka);
        }

        /// <summary>
        /// Tags the grid with currentArchive and the tab with its grid; OnGridSelectionChanged and
        /// OnApplyConfigClick read the grid tag back. With rows, the header becomes its Tag text
        /// plus the count; an empty table leaves the header text as it was.
        /// </summary>
        internal void FillGrid(DataTable DTzdroj, DataGrid Tabulka, TabItem Stranka)
        {
            Tabulka.Tag = currentArchive;
            Stranka.Tag = Tabulka;

            // Binding goes to a view over the trimmed table from mainWindow.TrimColumnNames.
            DataView dataView = new DataView(mainWindow.TrimColumnNames(DTzdroj));

            Tabulka.ItemsSource = dataView;

            if (Tabulka.Items.Count > 0)
            {
                ((TextBlock)Stranka.Header).Text = ((TextBlock)Stranka.Header).Tag?.ToString() + TextLookup.jj(-103267996) + Tabulka.Items.Count.ToString() + TextLookup.jj(-103266764);
            }

            Tabulka.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Only a read-only window reveals tabs one by one, since HideUnusedTabs collapsed them all
        /// at construction; an editable window leaves tab visibility to UpdateButtonStates and
        /// ShowArchive.
        /// </summary>
        private void ShowTab(TabItem tab)
        {
            if (IsEditable == false)
            {
                tab.Visibility = Visibility.Visible;
            }
        }




        /// <summary>
        /// Stores the tree in mainWindow, replaces the saved tree structure in the database by
        /// dropping the table and saving again, then shows the content. During Read All this runs
        /// once per archive.
        /// </summary>
        internal void OnContentReceived(ContentDT content, ARCHIVETYPE archiveType)
        {
            mainWindow.SetTreeStructure(content.treeStructure);
            Archiver.DropTable(mainWindow.ConnectionInfo.kbw, TextLookup.jj(-103266786));
            Archiver.SaveTreeStructure(mainWindow.ConnectionInfo.kbw, mainWindow.CurrentStructure);
            ProcessArchiveContent(content, archiveType);
        }

        /// <summary>
        /// Exceptions are caught here and passed to HandleNackError, since an async void method has
        /// no task for its callers to await. The order is: build the request or requests, read the
        /// device status, work out the time windows, then read and show or save each archive.
        /// </summary>
        private async void ReadArchives(object sender, ViewModes.ArchiveRange cutA, Cas_Od_Do casyA)
        {
            try
            {
                if (sender == ReadButton || sender == ReadAllButton)
                {
                    ViewModes.ArchiveRequest novArchiv = new ViewModes.ArchiveRequest();
                    List<ViewModes.ArchiveRequest> multiArchiv = new List<ViewModes.ArchiveRequest>();

                    // Cleared for each read, so the notes that ShowArchive and ShowTable add cover
                    // only this run.
                    pendingMessage = string.Empty;

                    if (sender == ReadButton)
                    {
                        novArchiv = BuildArchiveRequest();
                    }

                    if (sender == ReadAllButton)
                    {
                        multiArchiv = mainWindow.BuildArchiveRequests();
                    }


                    // The status read comes first: its ConstParam and tree give the target folder
                    // below, and it is passed to every ReadDeviceData call.
                    structReadData statusData = await mainWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.ReadDT_Status, 0, null).ConfigureAwait(true);



                    // The folder is DataFolder, the device serial number text, a TextLookup.jj
                    // value, the station path and another TextLookup.jj value, in that order.
                    string cilAdresar = mainWindow.DataFolder + statusData.constParam.VyrobniCisloPristrojeText + TextLookup.jj(-103267745) + statusData.souborDT.treeStructure.SystemData.NazevStaniceJakoCesta + TextLookup.jj(-103268294);

                    ViewModes.ArchiveRange kut = cutA;

                    // OnlyNew spans MIN_TIME_VALUE to MAX_TIME_VALUE, or MIN to MIN when the
                    // single request is Vse; Custom copies the dialog's range; All takes the
                    // window from mainWindow.CreateTimeRange for the request's subcommand and the
                    // folder.
                    switch (kut)
                    {
                        case ViewModes.ArchiveRange.OnlyNew:
                            timeRange.casOd = new DATETIMEFabric(Constants.MIN_TIME_VALUE);
                            timeRange.casDo = new DATETIMEFabric(Constants.MAX_TIME_VALUE);

                            // On Read All novArchiv is a fresh request never filled by
                            // BuildArchiveRequest, so this test and the All case use its default
                            // values.
                            if (novArchiv.kcp == ARCHIVETYPE.Vse)
                            {
                                if (kut == ViewModes.ArchiveRange.OnlyNew)
                                {
                                    timeRange.casOd = new DATETIMEFabric(Constants.MIN_TIME_VALUE);
                                    timeRange.casDo = new DATETIMEFabric(Constants.MIN_TIME_VALUE);
                                }
                            }
                            break;

                        case ViewModes.ArchiveRange.Custom:
                            timeRange.casOd = casyA.casOd;
                            timeRange.casDo = casyA.casDo;
                            break;

                        case ViewModes.ArchiveRange.All:
                            timeRange = mainWindow.CreateTimeRange(mainWindow.GetSubCommandName(novArchiv.kcq), cilAdresar);
                            break;
                    }


                    if (sender == ReadAllButton)
                    {
                        // On Read All, OnlyNew and Custom give every request the same timeRange,
                        // while All computes a separate window per request from its own
                        // subcommand.
                        for (int i = 0; i < multiArchiv.Count; i++)
                        {
                            switch (cutA)
                            {
                                case ViewModes.ArchiveRange.OnlyNew:
                                case ViewModes.ArchiveRange.Custom:
                                    multiArchiv[i].kcr = timeRange;
                                    break;
                                case ViewModes.ArchiveRange.All:
                                    multiArchiv[i].kcr = mainWindow.CreateTimeRange(mainWindow.GetSubCommandName(multiArchiv[i].kcq), cilAdresar);
                                    break;
                            }
                        }
                    }

                    // A single read saves the content and shows it; a Vse request is written as a
                    // binary file through SaveBinaryArchive instead of being shown.
                    if (sender == ReadButton)
                    {
                        structReadData archiveData = mainWindow.ReadDeviceData(statusData, COMMAND.OdesliVarikDny, novArchiv.kcq, timeRange);
                        archiveData.souborDT.Save();

                        if (novArchiv.kcp != ARCHIVETYPE.Vse)
                        {
                            OnContentReceived(archiveData.souborDT, novArchiv.kcp);
                        }
                        else
                        {
                            sender = CommunicationTab;
                            SaveBinaryArchive(archiveData.souborDT);
                        }

                        if (novArchiv.kcp == ARCHIVETYPE.Nastaveni)
                        {
                            // The first settings row is selected again after a settings read.
                            SettingsGrid.SelectedIndex = 0;
                        }
                    }

                    if (sender == ReadAllButton)
                    {
                        for (int i = 0; i < multiArchiv.Count; i++)
                        {
                            // ReadDeviceData is called without await, so the archives are read one
                            // after another on this thread, each saved before it is shown.
                            structReadData archiveData = mainWindow.ReadDeviceData(statusData, COMMAND.OdesliVarikDny, multiArchiv[i].kcq, multiArchiv[i].kcr);
                            archiveData.souborDT.Save();

                            OnContentReceived(archiveData.souborDT, multiArchiv[i].kcp);

                            if (multiArchiv[i].kcp == ARCHIVETYPE.Nastaveni)
                            {
                                SettingsGrid.SelectedIndex = 0;
                            }
                        }

                        mainWindow.ShowLogMessage(CommonCore.Properties.Resources.sArchivyVycteny);
                    }

                    // Notes collected from ShowArchive and ShowTable during all reads are logged
                    // together once.
                    if (pendingMessage != string.Empty)
                    {
                        mainWindow.ShowLogMessage(pendingMessage);
                    }
                }

            }
            catch (Exception E)
            {
                mainWindow.HandleNackError(E, true);
            }
        }

        /// <summary>
        /// Handles four buttons by sender: DeleteButton clears the selected archive,
        /// DeleteAllButton clears eight archives, ResetButton runs SpecialReset when
        /// HaspInfo.jeTovarniKlic is set, and ApplyButton builds a sync result and reports its
        /// file. Each device command is awaited before headers and grids change, so a failing
        /// command leaves the view as it was and goes to HandleNackError.
        /// </summary>
        private async void DeleteArchives(object sender)
        {
            try
            {
                if (sender == DeleteButton)
                {
                    EventReturn potvrzeni = mainWindow.ShowConfirmDialog(CommonCore.Properties.Resources.sOpravduSmazatArchiv);
                    if (potvrzeni == EventReturn.Yes)
                    {



                        // The switch index is ArchiveTabs.SelectedIndex, the same index
                        // BuildArchiveRequest uses, and each case sends BassicResetMemory with
                        // that archive's subcommand.
                        switch (ArchiveTabs.SelectedIndex)
                        {
                            case 0:
                                await mainWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.BassicResetMemory, SUB_COMMAND.DataArchiv, null).ConfigureAwait(true);
                                ResetTabHeader(DataTab);
                                break;

                            case 1:
                                await mainWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.BassicResetMemory, SUB_COMMAND.DenniArchiv, null).ConfigureAwait(true);
                                ResetTabHeader(DailyTab);
                                break;

                            case 2:
                                await mainWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.BassicResetMemory, SUB_COMMAND.MesicniArchiv, null).ConfigureAwait(true);
                                ResetTabHeader(MonthlyTab);
                                break;

                            case 3:
                                await mainWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.BassicResetMemory, SUB_COMMAND.FakturacniArchiv, null).ConfigureAwait(true);
                                ResetTabHeader(BillingTab);
                                break;

                            case 4:
                                await mainWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.BassicResetMemory, SUB_COMMAND.ExtremeArchiv, null).ConfigureAwait(true);
                                ResetTabHeader(ExtremeTab);
                                break;

                            case 5:
                                await mainWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.BassicResetMemory, SUB_COMMAND.RychlyArchiv1, null).ConfigureAwait(true);
                                ResetTabHeader(FastTab1);
                                break;

                            case 6:
                                await mainWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.BassicResetMemory, SUB_COMMAND.RychlyArchiv2, null).ConfigureAwait(true);
                                ResetTabHeader(FastTab2);
                                break;

                            case 7:
                                await mainWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.BassicResetMemory, SUB_COMMAND.BinarniArchiv, null).ConfigureAwait(true);
                                ResetTabHeader(BinaryTab);
                                break;

                            case 8:
                                await mainWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.BassicResetMemory, SUB_COMMAND.ZmenyStavuArchiv, null).ConfigureAwait(true);
                                ResetTabHeader(StatusTab);
                                break;

                            case 9:
                                await mainWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.BassicResetMemory, SUB_COMMAND.KomunikacniArchiv, null).ConfigureAwait(true);
                                ResetTabHeader(GasCompositionTab);
                                break;

                            case 10:
                                await mainWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.BassicResetMemory, SUB_COMMAND.DiagnostikaArchiv, null).ConfigureAwait(true);
                                ResetTabHeader(DiagnosticsTab);
                                break;

                            case 11:
                                await mainWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.BassicResetMemory, SUB_COMMAND.NastaveniArchiv, null).ConfigureAwait(true);
                                // After the settings archive is cleared, the first settings row is
                                // selected again.
                                ResetTabHeader(SettingsTab); SettingsGrid.SelectedIndex = 0;
                                break;

                            case 12:
                                await mainWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.BassicResetMemory, SUB_COMMAND.UdalostiArchiv, null).ConfigureAwait(true);
                                ResetTabHeader(ExceptionsTab);
                                break;

                            case 13:
                                // Index 13 sends VseArchiv and resets the communication tab
                                // header.
                                await mainWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.BassicResetMemory, SUB_COMMAND.VseArchiv, null).ConfigureAwait(true);
                                ResetTabHeader(CommunicationTab);
                                break;

                            // Tabs 14 and 15 share one DLMS subcommand, so deleting either clears
                            // both. This needs a second confirmation, and both headers are reset;
                            // a no there deletes nothing and ends the click without a message.
                            case 14:
                            case 15:
                                potvrzeni = mainWindow.ShowConfirmDialog(CommonCore.Properties.Resources.sMazaniDLMSArchivy + TextLookup.jj(-103268337) + CommonCore.Properties.Resources.sPokracovat);

                                if (potvrzeni == EventReturn.Yes)
                                {
                                    await mainWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.BassicResetMemory, SUB_COMMAND.DLMSArchiv, null).ConfigureAwait(true);
                                    ResetTabHeader(DlmsBasicTab);
                                    ResetTabHeader(DlmsMetrologyTab);
                                }
                                else
                                    return;
                                break;
                        }

                        // The log names the archive from the selected tab header's Tag in lower
                        // case, and that tab's grid is hidden; for 14 or 15 only the selected DLMS
                        // grid is hidden although both headers were reset. Index 13 logs
                        // sArchivKomunikace and hides nothing.
                        if (ArchiveTabs.SelectedIndex != 13)
                        {
                            mainWindow.ShowLogMessage(CommonCore.Properties.Resources.sArchiv + ((string)((TextBlock)tabs[ArchiveTabs.SelectedIndex].Header).Tag).ToLower() + CommonCore.Properties.Resources.sSmazan);
                            grids[ArchiveTabs.SelectedIndex].Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            mainWindow.ShowLogMessage(CommonCore.Properties.Resources.sArchiv + CommonCore.Properties.Resources.sArchivKomunikace.ToLower() + CommonCore.Properties.Resources.sSmazan);
                        }
                    }

                }

                if (sender == DeleteAllButton)
                {
                    EventReturn potvrzeni = mainWindow.ShowConfirmDialog(CommonCore.Properties.Resources.sOpravduSmazatArchivy);
                    if (potvrzeni == EventReturn.Yes)
                    {

                        // One BassicResetMemory command carries the eight subcommands ORed
                        // together; only those eight tabs and grids are reset afterwards, and the
                        // status, settings, exception and DLMS tabs are left as they are.
                        await mainWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.BassicResetMemory,
                            SUB_COMMAND.DataArchiv | SUB_COMMAND.DenniArchiv | SUB_COMMAND.MesicniArchiv | SUB_COMMAND.FakturacniArchiv |
                            SUB_COMMAND.ExtremeArchiv | SUB_COMMAND.RychlyArchiv1 | SUB_COMMAND.RychlyArchiv2 | SUB_COMMAND.BinarniArchiv, null).ConfigureAwait(true);

                        ResetTabHeader(DataTab);
                        ResetTabHeader(DailyTab);
                        ResetTabHeader(MonthlyTab);
                        ResetTabHeader(BillingTab);
                        ResetTabHeader(ExtremeTab);
                        ResetTabHeader(FastTab1);
                        ResetTabHeader(FastTab2);
                        ResetTabHeader(BinaryTab);

                        // HideGrid indexes grids by the GridKind value, so GridKind must keep the
                        // same order as grids.
                        HideGrid(ViewModes.GridKind.Measured);
                        HideGrid(ViewModes.GridKind.Daily);
                        HideGrid(ViewModes.GridKind.Monthly);
                        HideGrid(ViewModes.GridKind.Billing);
                        HideGrid(ViewModes.GridKind.Extreme);
                        HideGrid(ViewModes.GridKind.Fast);
                        HideGrid(ViewModes.GridKind.FastRaw);
                        HideGrid(ViewModes.GridKind.Binar);
                    }

                }

                if (sender == ResetButton)
                {
                    // Offered only when HaspInfo.jeTovarniKlic is set; after confirmation,
                    // SpecialReset is awaited, then all 16 headers are reset and each listed grid
                    // kind is hidden.
                    if (HaspInfo.jeTovarniKlic)
                    {

                        EventReturn potvrzeni = mainWindow.ShowConfirmDialog(TextLookup.jj(-103268346));
                        if (potvrzeni == EventReturn.Yes)
                        {
                            await mainWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.SpecialReset, 0, null).ConfigureAwait(true);

                            ResetTabHeader(DataTab);
                            ResetTabHeader(DailyTab);
                            ResetTabHeader(MonthlyTab);
                            ResetTabHeader(BillingTab);
                            ResetTabHeader(ExtremeTab);
                            ResetTabHeader(FastTab1);
                            ResetTabHeader(FastTab2);
                            ResetTabHeader(BinaryTab);
                            ResetTabHeader(StatusTab);
                            ResetTabHeader(GasCompositionTab);
                            ResetTabHeader(DiagnosticsTab);
                            ResetTabHeader(SettingsTab);
                            ResetTabHeader(ExceptionsTab);
                            ResetTabHeader(CommunicationTab);
                            ResetTabHeader(DlmsBasicTab);
                            ResetTabHeader(DlmsMetrologyTab);

                            HideGrid(ViewModes.GridKind.Measured);
                            HideGrid(ViewModes.GridKind.Daily);
                            HideGrid(ViewModes.GridKind.Monthly);
                            HideGrid(ViewModes.GridKind.Billing);
                            HideGrid(ViewModes.GridKind.Extreme);
                            HideGrid(ViewModes.GridKind.Fast);
                            HideGrid(ViewModes.GridKind.FastRaw);
                            HideGrid(ViewModes.GridKind.Binar);

                            HideGrid(ViewModes.GridKind.State);
                            HideGrid(ViewModes.GridKind.Comm);
                            HideGrid(ViewModes.GridKind.Diag);
                            HideGrid(ViewModes.GridKind.Settings);
                            HideGrid(ViewModes.GridKind.Event);
                            HideGrid(ViewModes.GridKind.DLMS);
                            HideGrid(ViewModes.GridKind.DLMSMetrolog);




                            mainWindow.ShowLogMessage(CommonCore.Properties.Resources.sArchivySmazany);
                        }

                    }
                }

                if (sender == ApplyButton)
                {
                    // Builds a sync result for the selected tab's table together with the settings
                    // details and reports its file path and message; nothing is sent to the
                    // device.
                    ViewModes.ArchiveResult novSablona = Archiver.BuildSyncResult(GetArchiveTableName(), Tables[GetSelectedArchiveIndex()], settingsDetailTable, mainWindow.ConnectionInfo.kbw, mainWindow.ConnectionInfo.kbx, mainWindow.DataFolder, mainWindow.ConnectionInfo.kby);
                    mainWindow.NotifyExportResult(novSablona.FilePath, novSablona.Message);
                }
            }
            catch (Exception E)
            {
                mainWindow.HandleNackError(E, true);
            }
        }

        /// <summary>
        /// Rebuilds the header from its Tag text followed by the TextLookup.jj(-103266695) value,
        /// dropping any row count; a header without a Tag keeps only that value.
        /// </summary>
        private void ResetTabHeader(TabItem tab)
        {
            ((TextBlock)tab.Header).Text = ((TextBlock)tab.Header).Tag?.ToString() + TextLookup.jj(-103266695);
        }

        /// <summary>
        /// Writes the Vse part of the content to a file and imports it through mainWindow; content
        /// without a Vse archive only logs a message.
        /// </summary>
        public void SaveBinaryArchive(ContentDT content)
        {
            if (content.IsArchiv(ARCHIVETYPE.Vse))
            {
                string nazevSouboru = mainWindow.BuildFileName(TYPE_NAME_DT.Vse, content.treeStructure);
                // The path is DataFolder, a TextLookup.jj value, the file name built from the tree
                // structure, another value, the current time from FormatDateLong and a final
                // value.
                string cesta = mainWindow.DataFolder + TextLookup.jj(-103266702) + nazevSouboru + TextLookup.jj(-103267745) + mainWindow.FormatDateLong(DateTime.Now) + TextLookup.jj(-103266722);
                // File.WriteAllBytes creates the file or overwrites one of the same name.
                File.WriteAllBytes(cesta, content.Get(ARCHIVETYPE.Vse).ToArray());
                mainWindow.ImportArchiveFile(cesta, nazevSouboru);
            }
            else
            {
                mainWindow.ShowLogMessage(TextLookup.jj(-103266390));
            }
        }

        /// <summary>
        /// Maps the selected archive index to the database table name for that archive. Indexes 0
        /// to 13 have a name; any other index, including the DLMS tabs 14 and 15, returns an empty
        /// string, and ShowTable never syncs those two tabs.
        /// </summary>
        private string GetArchiveTableName()
        {
            string nazev = string.Empty;

            switch (GetSelectedArchiveIndex())
            {
                case 0:
                    nazev = TextLookup.jj(-103266523);
                    break;
                case 1:
                    nazev = TextLookup.jj(-103266505);
                    break;
                case 2:
                    nazev = TextLookup.jj(-103266536);
                    break;
                case 3:
                    nazev = TextLookup.jj(-103266449);
                    break;
                case 4:
                    nazev = TextLookup.jj(-103266446);
                    break;
                case 5:
                    nazev = TextLookup.jj(-103266471);
                    break;
                case 6:
                    nazev = TextLookup.jj(-103267158);
                    break;
                case 7:
                    nazev = TextLookup.jj(-103267137);
                    break;
                case 8:
                    nazev = TextLookup.jj(-103267197);
                    break;
                case 9:
                    nazev = TextLookup.jj(-103267177);
                    break;
                case 10:
                    nazev = TextLookup.jj(-103267085);
                    break;
                case 11:
                    nazev = TextLookup.jj(-103267109);
                    break;
                case 12:
                    nazev = TextLookup.jj(-103267284);
                    break;
                case 13:
                    nazev = TextLookup.jj(-103267275);
                    break;
            }

            return nazev;
        }

        public int GetSelectedArchiveIndex()
        {
            // Goes through mainWindow.GetSelectedTabIndex rather than ArchiveTabs.SelectedIndex;
            // callers use the result to index Tables and grids, so it must stay within their 16
            // entries.
            return mainWindow.GetSelectedTabIndex(ArchiveTabs);
        }

        /// <summary>
        /// Every tab but the extreme one asks for a range first and reads only when the dialog is
        /// confirmed; the extreme tab reads OnlyNew at once with a default range, which the OnlyNew
        /// case ignores.
        /// </summary>
        private void StartRead(object sender)
        {
            if (ArchiveTabs.SelectedItem != ExtremeTab)
            {
                TimeRangeDialog interval = new TimeRangeDialog(mainWindow, false);
                if (interval.ShowDialog() == true)
                {
                    ReadArchives(sender, interval.Selection.Mode, interval.Selection.Range);
                }
            }
            else
            {
                ReadArchives(sender, ViewModes.ArchiveRange.OnlyNew, default(Cas_Od_Do));
            }
        }

        /// <summary>
        /// Parses pairs of hex digits and reverses the byte order; for example 0A0B0C gives 0A 0B
        /// 0C and returns 0C 0B 0A. An odd length throws at the last Substring, which asks for two
        /// characters where one remains, and a non-hex digit throws from Convert.ToByte.
        /// </summary>
        public static byte[] HexToBytes(string hex)
        {
            int delka = hex.Length;
            byte[] bytes = new byte[delka / 2];

            for (int i = 0; i < delka; i += 2)
            {
                bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
            }

            Array.Reverse(bytes, 0, bytes.Length);
            return bytes;
        }

        /// <summary>
        /// Recomputes the buttons from scratch: hides the factory-only buttons, disables read,
        /// delete, apply and export, then enables what the editable flag, HaspInfo.jeTovarniKlic,
        /// the selected tab and its row count allow.
        /// </summary>
        internal void UpdateButtonStates()
        {
            ResetButton.Visibility = Visibility.Collapsed;
            SettingsButton.Visibility = Visibility.Collapsed;
            ExtraSettingsButton.Visibility = Visibility.Collapsed;

            DisableReadButtons();

            // An editable window with HaspInfo.jeTovarniKlic set also shows the diagnostics,
            // exceptions and both fast tabs, and the reset button with its banner tooltip.
            if (IsEditable && HaspInfo.jeTovarniKlic)
            {
                DiagnosticsTab.Visibility = Visibility.Visible;
                ExceptionsTab.Visibility = Visibility.Visible;
                FastTab1.Visibility = Visibility.Visible;
                FastTab2.Visibility = Visibility.Visible;
                ResetButton.Visibility = Visibility.Visible;
                ResetButton.ToolTip = mainWindow.CreateErrorBanner(TextLookup.jj(-103267298));
            }

            if (HaspInfo.jeTovarniKlic)
            {
                SettingsButton.Visibility = Visibility.Visible;
                ExtraSettingsButton.Visibility = Visibility.Visible;
            }

            if (IsEditable)
            {
                DeleteAllButton.ToolTip = mainWindow.CreateErrorBanner(CommonCore.Properties.Resources.sSmaze.ToUpper() + TextLookup.jj(-103268015) + CommonCore.Properties.Resources.sArchivDatovy + TextLookup.jj(-103266925) + CommonCore.Properties.Resources.sArchivDenni + TextLookup.jj(-103266925) + CommonCore.Properties.Resources.sArchivMesicni + TextLookup.jj(-103266925) + CommonCore.Properties.Resources.sArchivFakturacni + TextLookup.jj(-103266925) + CommonCore.Properties.Resources.sArchivExtremu + TextLookup.jj(-103266925) + CommonCore.Properties.Resources.sArchivBinarni);
                ReadAllButton.ToolTip = mainWindow.CreateErrorBanner(CommonCore.Properties.Resources.sCti.ToUpper() + TextLookup.jj(-103266838) + CommonCore.Properties.Resources.sArchivDatovy + TextLookup.jj(-103266925) + CommonCore.Properties.Resources.sArchivDenni + TextLookup.jj(-103266925) + CommonCore.Properties.Resources.sArchivMesicni + TextLookup.jj(-103266925) + CommonCore.Properties.Resources.sArchivFakturacni + TextLookup.jj(-103266925) + CommonCore.Properties.Resources.sArchivExtremu + TextLookup.jj(-103266925) + CommonCore.Properties.Resources.sArchivBinarni + TextLookup.jj(-103266925) + CommonCore.Properties.Resources.sArchivStatus + TextLookup.jj(-103266925) + CommonCore.Properties.Resources.sArchivSlozeniPlynu + TextLookup.jj(-103266925) + CommonCore.Properties.Resources.sArchivNastaveni);

                ReadButton.IsEnabled = true;
                ReadAllButton.IsEnabled = true;
                DeleteButton.IsEnabled = true;
                DeleteAllButton.IsEnabled = true;

                // On the settings tab delete is off unless the Pakistan OEM runs with a Pakistan
                // device source, or another OEM has HaspInfo.jeMetrologickyKlic set.
                if (ArchiveTabs.SelectedItem != CommunicationTab)
                {
                    if (ArchiveTabs.SelectedItem == SettingsTab)
                    {
                        DeleteButton.IsEnabled = false;

                        if (ArchiveStructure.Je_OEM_Pakistan(mainWindow.OemVersion) && mainWindow.DateTimeSource2 == ViewModes.DeviceKind.Pakistan)
                        {
                            DeleteButton.IsEnabled = true;
                        }

                        if (!ArchiveStructure.Je_OEM_Pakistan(mainWindow.OemVersion) && HaspInfo.jeMetrologickyKlic)
                        {
                            DeleteButton.IsEnabled = true;
                        }
                    }

                    int index = GetSelectedArchiveIndex();
                    // Export and apply are enabled only when the selected table exists and has
                    // rows.
                    if (Tables[index] != null && Tables[index].Rows.Count != 0)
                    {
                        ExportButton.IsEnabled = true;
                        ApplyButton.IsEnabled = true;
                    }
                }
                else
                {
                    // On the communication tab delete is always allowed, while read and
                    // IsSupervisor follow HaspInfo.jeTovarniKlic or the CommunicationArchive
                    // feature.
                    DeleteButton.IsEnabled = true;

                    if (HaspInfo.jeTovarniKlic || mainWindow.IsFeatureEnabled(ViewModes.FeatureKind.CommunicationArchive))
                    {
                        ReadButton.IsEnabled = true;
                        IsSupervisor = true;
                    }
                    else
                    {
                        ReadButton.IsEnabled = false;
                        IsSupervisor = false;
                    }
                }
            }
            else
            {
                // A read-only window keeps every read, delete and apply button off and allows only
                // export.
                DisableReadButtons();
                ExportButton.IsEnabled = true;
            }
        }

        internal void DisableReadButtons()
        {
            ReadButton.IsEnabled = false;
            DeleteButton.IsEnabled = false;
            ReadAllButton.IsEnabled = false;
            DeleteAllButton.IsEnabled = false;
            ApplyButton.IsEnabled = false;
            ExportButton.IsEnabled = false;
        }

        /// <summary>
        /// Collapses all 16 tabs; used for a read-only window, whose tabs ShowTab reveals as tables
        /// arrive.
        /// </summary>
        internal void HideUnusedTabs()
        {
            DataTab.Visibility = Visibility.Collapsed;
            DailyTab.Visibility = Visibility.Collapsed;
            MonthlyTab.Visibility = Visibility.Collapsed;
            BillingTab.Visibility = Visibility.Collapsed;
            ExtremeTab.Visibility = Visibility.Collapsed;
            FastTab1.Visibility = Visibility.Collapsed;
            FastTab2.Visibility = Visibility.Collapsed;
            BinaryTab.Visibility = Visibility.Collapsed;
            StatusTab.Visibility = Visibility.Collapsed;
            GasCompositionTab.Visibility = Visibility.Collapsed;
            DiagnosticsTab.Visibility = Visibility.Collapsed;
            SettingsTab.Visibility = Visibility.Collapsed;
            ExceptionsTab.Visibility = Visibility.Collapsed;
            DlmsBasicTab.Visibility = Visibility.Collapsed;
            DlmsMetrologyTab.Visibility = Visibility.Collapsed;
            CommunicationTab.Visibility = Visibility.Collapsed;
        }

        internal void HideGrid(ViewModes.GridKind HC)
        {
            // Indexes grids by the GridKind value, so for index 13 it hides the grid that is not
            // in the window.
            grids[(int)HC].Visibility = Visibility.Collapsed;
        }

        internal string GetSelectedTabTitle()
        {
            // Returns the header text of the selected tab, including any row count that FillGrid
            // or ShowTableInTab appended.
            return ((TextBlock)((TabItem)ArchiveTabs.Items[ArchiveTabs.SelectedIndex]).Header).Text;
        }

        /// <summary>
        /// Same kind-to-index mapping as BuildArchiveRequest, with NastaveniPal also mapping to 11;
        /// a change of index raises OnArchiveTabsSelectionChanged.
        /// </summary>
        internal void SelectTabForArchive(ARCHIVETYPE archiveType)
        {
            switch (archiveType)
            {
                case ARCHIVETYPE.Datovy:
                    ArchiveTabs.SelectedIndex = 0;
                    break;
                case ARCHIVETYPE.Denni:
                    ArchiveTabs.SelectedIndex = 1;
                    break;
                case ARCHIVETYPE.Mesicni:
                    ArchiveTabs.SelectedIndex = 2;
                    break;
                case ARCHIVETYPE.FakturacniMesicni:
                    ArchiveTabs.SelectedIndex = 3;
                    break;
                case ARCHIVETYPE.HodinoveExtrema:
                    ArchiveTabs.SelectedIndex = 4;
                    break;
                case ARCHIVETYPE.Rychly:
                    ArchiveTabs.SelectedIndex = 5;
                    break;
                case ARCHIVETYPE.RychlyRaw:
                    ArchiveTabs.SelectedIndex = 6;
                    break;
                case ARCHIVETYPE.Binarni:
                    ArchiveTabs.SelectedIndex = 7;
                    break;
                case ARCHIVETYPE.ZmenyStavu:
                    ArchiveTabs.SelectedIndex = 8;
                    break;
                case ARCHIVETYPE.Komunikace:
                    ArchiveTabs.SelectedIndex = 9;
                    break;
                case ARCHIVETYPE.Diagnostiky:
                    ArchiveTabs.SelectedIndex = 10;
                    break;
                case ARCHIVETYPE.Nastaveni:
                case ARCHIVETYPE.NastaveniPal:
                    ArchiveTabs.SelectedIndex = 11;
                    break;
                case ARCHIVETYPE.Udalosti:
                    ArchiveTabs.SelectedIndex = 12;
                    break;
                case ARCHIVETYPE.Vse:
                    ArchiveTabs.SelectedIndex = 13;
                    break;
                case ARCHIVETYPE.DLMS:
                    ArchiveTabs.SelectedIndex = 14;
                    break;
                case ARCHIVETYPE.DLMSMetrolog:
                    ArchiveTabs.SelectedIndex = 15;
                    break;
            }
        }


        private void OnBinaryViewChanged(object sender, RoutedEventArgs e)
        {
            // Both grids are collapsed first, so with neither radio checked no binary grid is
            // shown.
            BinaryGrid.Visibility = Visibility.Collapsed;
            BinaryDetailGrid.Visibility = Visibility.Collapsed;

            if (ShowMainRadio.IsChecked == true)
            {
                BinaryGrid.Visibility = Visibility.Visible;
            }

            if (ShowDetailRadio.IsChecked == true)
            {
                BinaryDetailGrid.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Builds a text copy of binaryTable for BinaryDetailGrid, with 0 and 1 values replaced by
        /// words. Rows and columns of the structure are matched by position with the table, so both
        /// must hold the same rows and columns in the same order.
        /// </summary>
        internal void FillBinaryDetails(ArchiveStructure novArchiv)
        {
            DetailPanel.Visibility = Visibility.Visible;
            ShowMainRadio.IsChecked = true;

            if (binaryTable.Rows.Count > 0)
            {
                DataTable ndt = binaryTable.Clone();
                // Clone copies the schema without rows, so the types of columns 3 onward can still
                // become string before any row is imported; columns 0 to 2 keep their types.
                for (int k = 0; k < ndt.Columns.Count; k++)
                {
                    if (k > 2)
                    {
                        ndt.Columns[k].DataType = typeof(string);
                    }
                }

                foreach (DataRow r in binaryTable.Rows)
                {
                    ndt.ImportRow(r);
                }

                for (int j = 0; j < novArchiv.Rows.Count; j++)
                {
                    for (int i = 0; i < novArchiv.Columns.Count; i++)
                    {
                        if (novArchiv.Columns[i].Tag is VELICINABINDATA)
                        {
                            VELICINABINDATA Param = (VELICINABINDATA)novArchiv.Columns[i].Tag;

                            // Each value is found by position in the row's Values with ElementAt,
                            // so the row is walked from its start for every column.
                            if (System.Convert.ToInt32((from obj in novArchiv.Rows[j].Values select obj).ElementAt(i)) == 0)
                            {
                                // A VELICINABINDATA column takes TextProLog0 when the value
                                // converts to 0 and TextProLog1 otherwise, the same rule
                                // OnGridSelectionChanged uses.
                                ndt.Rows[j][i] = Param.TextProLog0;
                            }
                            else
                            {
                                ndt.Rows[j][i] = Param.TextProLog1;
                            }
                        }
                        else
                        {
                            // Any other column after index 2 takes sNe_nesouhlas for 0 and sAno
                            // for any other value, so a value of 5 becomes sAno; columns 0 to 2
                            // keep their imported values.
                            if (i > 2)
                            {
                                if (System.Convert.ToInt32((from obj in novArchiv.Rows[j].Values select obj).ElementAt(i)) == 0)
                                {
                                    ndt.Rows[j][i] = CommonCore.Properties.Resources.sNe_nesouhlas;
                                }
                                else
                                {
                                    ndt.Rows[j][i] = CommonCore.Properties.Resources.sAno;
                                }
                            }
                        }
                    }
                }

                BinaryDetailGrid.ItemsSource = new DataView(ndt);
            }
        }

        /// <summary>
        /// Maps the selected tab index to a request, setting kcp to an ARCHIVETYPE, kcq to a
        /// SUB_COMMAND and kcs to a resource text. An index outside 0 to 15, such as -1 with no tab
        /// selected, returns the request with none of these set here.
        /// </summary>
        internal ViewModes.ArchiveRequest BuildArchiveRequest()
        {
            ViewModes.ArchiveRequest novArchiv = new ViewModes.ArchiveRequest();

            switch (ArchiveTabs.SelectedIndex)
            {
                case 0:
                    novArchiv.kcp = ARCHIVETYPE.Datovy;
                    novArchiv.kcq = SUB_COMMAND.DataArchiv;
                    novArchiv.kcs = CommonCore.Properties.Resources.sArchivDatovy;
                    break;

                case 1:
                    novArchiv.kcp = ARCHIVETYPE.Denni;
                    novArchiv.kcq = SUB_COMMAND.DenniArchiv;
                    novArchiv.kcs = CommonCore.Properties.Resources.sArchivDenni;
                    break;

                case 2:
                    novArchiv.kcp = ARCHIVETYPE.Mesicni;
                    novArchiv.kcq = SUB_COMMAND.MesicniArchiv;
                    novArchiv.kcs = CommonCore.Properties.Resources.sArchivMesicni;
                    break;

                case 3:
                    novArchiv.kcp = ARCHIVETYPE.FakturacniMesicni;
                    novArchiv.kcq = SUB_COMMAND.FakturacniArchiv;
                    novArchiv.kcs = CommonCore.Properties.Resources.sArchivFakturacni;
                    break;

                case 4:
                    novArchiv.kcp = ARCHIVETYPE.HodinoveExtrema;
                    novArchiv.kcq = SUB_COMMAND.ExtremeArchiv;
                    novArchiv.kcs = CommonCore.Properties.Resources.sArchivExtremu;
                    break;

                case 5:
                    novArchiv.kcp = ARCHIVETYPE.Rychly;
                    novArchiv.kcq = SUB_COMMAND.RychlyArchiv1;
                    novArchiv.kcs = CommonCore.Properties.Resources.sArchivRychly1;
                    break;

                case 6:
                    novArchiv.kcp = ARCHIVETYPE.RychlyRaw;
                    novArchiv.kcq = SUB_COMMAND.RychlyArchiv2;
                    novArchiv.kcs = CommonCore.Properties.Resources.sArchivRychly2;
                    break;

                case 7:
                    novArchiv.kcp = ARCHIVETYPE.Binarni;
                    novArchiv.kcq = SUB_COMMAND.BinarniArchiv;
                    novArchiv.kcs = CommonCore.Properties.Resources.sArchivBinarni;
                    break;

                case 8:
                    novArchiv.kcp = ARCHIVETYPE.ZmenyStavu;
                    novArchiv.kcq = SUB_COMMAND.ZmenyStavuArchiv;
                    novArchiv.kcs = CommonCore.Properties.Resources.sArchivStatus;
                    break;

                case 9:
                    novArchiv.kcp = ARCHIVETYPE.Komunikace;
                    novArchiv.kcq = SUB_COMMAND.KomunikacniArchiv;
                    novArchiv.kcs = CommonCore.Properties.Resources.sArchivSlozeniPlynu;
                    break;

                case 10:
                    novArchiv.kcp = ARCHIVETYPE.Diagnostiky;
                    novArchiv.kcq = SUB_COMMAND.DiagnostikaArchiv;
                    novArchiv.kcs = CommonCore.Properties.Resources.sArchivDiagnostiky;
                    break;

                case 11:
                    novArchiv.kcp = ARCHIVETYPE.Nastaveni;
                    novArchiv.kcq = SUB_COMMAND.NastaveniArchiv;
                    novArchiv.kcs = CommonCore.Properties.Resources.sArchivNastaveni;
                    break;

                case 12:
                    novArchiv.kcp = ARCHIVETYPE.Udalosti;
                    novArchiv.kcq = SUB_COMMAND.UdalostiArchiv;
                    novArchiv.kcs = CommonCore.Properties.Resources.sArchivVyjimek;
                    break;

                case 13:
                    novArchiv.kcp = ARCHIVETYPE.Vse;
                    novArchiv.kcq = SUB_COMMAND.VseArchiv;
                    novArchiv.kcs = CommonCore.Properties.Resources.sArchivKomunikace;
                    break;

                case 14:
                    novArchiv.kcp = ARCHIVETYPE.DLMS;
                    novArchiv.kcq = SUB_COMMAND.DLMSArchiv;
                    novArchiv.kcs = CommonCore.Properties.Resources.sDLMS_zakladni;
                    break;

                case 15:
                    novArchiv.kcp = ARCHIVETYPE.DLMSMetrolog;
                    novArchiv.kcq = SUB_COMMAND.DLMSMetrologArchiv;
                    novArchiv.kcs = CommonCore.Properties.Resources.sDLMS_metrolog;
                    break;
            }

            return novArchiv;
        }

        private void OnKeyUp(object sender, KeyEventArgs e)
        {
            // Releasing F2 hides ZoomLens, which OnWindowKeyDown showed.
            if (e.Key == Key.F2)
            {
                ZoomLens.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Runs the chosen report on the selected table: index 4 only logs OK, filter 0 or 1
        /// computes consumption with the entered value, and filter 2 warns about old data. An empty
        /// table logs a message instead.
        /// </summary>
        private void OnApplyConfigClick(object sender, RoutedEventArgs e)
        {
            if (Tables[GetSelectedArchiveIndex()].Rows.Count > 0)
            {
                if (GetSelectedArchiveIndex() == 4)
                {
                    mainWindow.ShowLogMessage(CommonCore.Properties.Resources.sOK.ToUpper() + TextLookup.jj(-103266843));
                }
                else
                {
                    ArchiveReportBuilder report = new ArchiveReportBuilder(mainWindow);
                    // Intervals are shown only for a Diagnostiky archive; currentArchive is
                    // dereferenced here, so this path needs an archive shown from the device.
                    report.ShowIntervals = currentArchive.typArchive == ARCHIVETYPE.Diagnostiky;

                    if (ModuleFilterCombo.SelectedIndex < 2)
                    {

                        // A role other than FactoryRoleId only gets a log message; the report
                        // still runs.
                        if ((int)HaspInfo.RoleKlic != FactoryRoleId)
                        {
                            mainWindow.ShowLogMessage(TextLookup.jj(-103266819));
                        }

                        // Filter 0 turns UseModem off and filter 1 turns it on.
                        if (ModuleFilterCombo.SelectedIndex == 0)
                        {
                            report.UseModem = false;
                        }

                        if (ModuleFilterCombo.SelectedIndex == 1)
                        {
                            report.UseModem = true;
                        }

                        report.TariffPercent = GetEnteredValue();

                        // GetEnteredValue returns 0 for an empty or unparsable text, so such
                        // input, like a typed 0, skips the report without a message.
                        if (report.TariffPercent != 0)
                        {
                            // A column index of 0 is reported as a message; otherwise a
                            // Diagnostiky archive is exported first and the consumption dialog
                            // always follows.
                            int cas = report.FindInputColumnIndex(currentArchive, Tables[GetSelectedArchiveIndex()]);

                            if (cas == 0)
                            {
                                mainWindow.ShowLogMessage(TextLookup.jj(-103265577));
                            }
                            else
                            {
                                if (report.ShowIntervals)
                                {
                                    // The structure comes from the grid's Tag set by FillGrid
                                    // rather than from currentArchive.
                                    report.ExportArchive((ArchiveStructure)grids[GetSelectedArchiveIndex()].Tag, Tables[GetSelectedArchiveIndex()].Rows, cas);
                                }

                                report.ShowConsumptionDialog((ArchiveStructure)grids[GetSelectedArchiveIndex()].Tag, Tables[GetSelectedArchiveIndex()].Rows, cas);
                            }
                        }
                    }

                    if (ModuleFilterCombo.SelectedIndex == 2)
                    {
                        report.ShowOldDataWarning(Tables[GetSelectedArchiveIndex()]);
                    }
                }
            }
            else
            {
                mainWindow.ShowLogMessage(TextLookup.jj(-103265776));
            }
        }

        /// <summary>
        /// The label joins a TextLookup.jj value, the module ID formatted with a TextLookup.jj
        /// format value, the module name and customersMod, with TextLookup.jj values between them.
        /// </summary>
        internal void ShowModuleIdentity(T_moduleInfo_ID Modul)
        {
            var modID = (int)Modul.moduleID;
            ModuleNameLabel.Content = TextLookup.jj(-103265711) + modID.ToString(TextLookup.jj(-103265364)) + TextLookup.jj(-103265369) + Modul.moduleName + TextLookup.jj(-103265353) + Modul.customersMod;
        }

        /// <summary>
        /// Fills the type label and the value box from the device's module list for filter 0 or 1.
        /// The value box is reset first, and each matching module overwrites it in list order, so
        /// the last matching module decides the value.
        /// </summary>
        internal void RefreshModuleInfo()
        {
            ModuleTypeLabel.Content = GetModuleKindText();
            ModuleNameLabel.Content = TextLookup.jj(-103265403);
            ValueTextBox.Text = TextLookup.jj(-103265300);

            if (mainWindow.ContentSource != null)
            {
                // Content without KonfiguraceModulu logs a message; with no ContentSource at all
                // only the reset texts remain.
                if (mainWindow.ContentSource.treeStructure.ZarizeniHW.KonfiguraceModulu != null)
                {
                    foreach (T_moduleInfo Modul in mainWindow.ContentSource.treeStructure.ZarizeniHW.KonfiguraceModulu.Moduly)
                    {
                        T_moduleInfo_ID modul = Modul.modul;

                        // Filter 0 skips the listed IDs and sets a value for the others it
                        // handles; an ID handled by neither list leaves the value as it was.
                        if (ModuleFilterCombo.SelectedIndex == 0)
                        {
                            switch ((int)modul.moduleID)
                            {
                                case 32768:
                                case 32769:
                                case 32771:
                                case 32772:
                                case 32775:
                                case 32776:
                                case 32778:
                                case 32779:
                                    break;
                                case 32770:
                                    ValueTextBox.Text = TextLookup.jj(-103265326);
                                    ShowModuleIdentity(modul);
                                    break;
                                case 32773:
                                    ValueTextBox.Text = TextLookup.jj(-103265488);
                                    ShowModuleIdentity(modul);
                                    break;
                                case 32774:
                                    // Picks one of two texts by customersMod, then a type C
                                    // structure overrides it with a third.
                                    ValueTextBox.Text = modul.customersMod.Contains(TextLookup.jj(-103265343)) ? TextLookup.jj(-103265479) : TextLookup.jj(-103265488);

                                    var isTypeC = mainWindow.IsTypeC(currentArchive.treeStructure);
                                    if (isTypeC)
                                    {
                                        ValueTextBox.Text = TextLookup.jj(-103265281);
                                    }

                                    ShowModuleIdentity(modul);
                                    break;
                                case 32777:
                                    ValueTextBox.Text = modul.customersMod.Contains(TextLookup.jj(-103265343)) ? TextLookup.jj(-103265411) : TextLookup.jj(-103265437);
                                    ShowModuleIdentity(modul);
                                    break;
                                case 32780:
                                    ValueTextBox.Text = TextLookup.jj(-103265431);

                                    if (modul.customersMod.Contains(TextLookup.jj(-103265417)))
                                    {
                                        ValueTextBox.Text = TextLookup.jj(-103265531);
                                    } ShowModuleIdentity(modul);
                                    break;
                                case 32781:
                                case 32782:
                                case 32783:
                                    // The three name tests run in order, so a later match
                                    // overrides an earlier one; with no match the value stays as
                                    // earlier modules left it.
                                    if (modul.moduleName.Contains(TextLookup.jj(-103265479)))
                                    {
                                        ValueTextBox.Text = modul.customersMod.Contains(TextLookup.jj(-103265343)) ? TextLookup.jj(-103265479) : TextLookup.jj(-103265488);
                                    } if (modul.moduleName.Contains(TextLookup.jj(-103265525)))
                                    {
                                        ValueTextBox.Text = TextLookup.jj(-103265531);
                                    } if (modul.moduleName.Contains(TextLookup.jj(-103265505)))
                                    {
                                        ValueTextBox.Text = TextLookup.jj(-103265431);
                                    }

                                    ShowModuleIdentity(modul);
                                    break;

                                case 32784:
                                case 65286:
                                    ValueTextBox.Text = modul.customersMod.Contains(TextLookup.jj(-103265343)) ? TextLookup.jj(-103265411) : TextLookup.jj(-103265437);
                                    ShowModuleIdentity(modul);
                                    break;

                                case 32785:
                                    ValueTextBox.Text = TextLookup.jj(-103265431);

                                    // Sets a default text, replaced for a type D structure by one
                                    // of two texts chosen by customersMod.
                                    var isTypeD = mainWindow.IsTypeD(currentArchive.treeStructure);
                                    if (isTypeD)
                                    {
                                        ValueTextBox.Text = modul.customersMod.Contains(TextLookup.jj(-103265343)) ? TextLookup.jj(-103265281) : TextLookup.jj(-103265317);
                                    }

                                    ShowModuleIdentity(modul);
                                    break;
                            }
                        }

                        // Filter 1 differs from filter 0: 32768 and 32769 set values, 32774 has no
                        // type C override, and 32785 is left unhandled.
                        if (ModuleFilterCombo.SelectedIndex == 1)
                        {
                            switch ((int)modul.moduleID)
                            {
                                case 32771:
                                case 32772:
                                case 32775:
                                case 32776:
                                case 32778:
                                case 32779:
                                    break;
                                case 32768:
                                    ValueTextBox.Text = TextLookup.jj(-103265326);
                                    ShowModuleIdentity(modul);
                                    break;
                                case 32769:
                                    ValueTextBox.Text = TextLookup.jj(-103265492);
                                    ShowModuleIdentity(modul);
                                    break;
                                case 32770:
                                    ValueTextBox.Text = TextLookup.jj(-103265326);
                                    ShowModuleIdentity(modul);
                                    break;
                                case 32773:
                                    ValueTextBox.Text = TextLookup.jj(-103265488);
                                    ShowModuleIdentity(modul);
                                    break;
                                case 32774:
                                    ValueTextBox.Text = modul.customersMod.Contains(TextLookup.jj(-103265343)) ? TextLookup.jj(-103265479) : TextLookup.jj(-103265488);
                                    ShowModuleIdentity(modul);
                                    break;
                                case 32777:
                                    ValueTextBox.Text = modul.customersMod.Contains(TextLookup.jj(-103265343)) ? TextLookup.jj(-103265411) : TextLookup.jj(-103265437);
                                    ShowModuleIdentity(modul);
                                    break;
                                case 32780:
                                    ValueTextBox.Text = TextLookup.jj(-103265431);

                                    if (modul.customersMod.Contains(TextLookup.jj(-103265417)))
                                    {
                                        ValueTextBox.Text = TextLookup.jj(-103265531);
                                    } ShowModuleIdentity(modul);
                                    break;

                                case 32781:
                                case 32782:
                                case 32783:
                                    if (modul.moduleName.Contains(TextLookup.jj(-103265479)))
                                    {
                                        ValueTextBox.Text = modul.customersMod.Contains(TextLookup.jj(-103265343)) ? TextLookup.jj(-103265479) : TextLookup.jj(-103265488);
                                    } if (modul.moduleName.Contains(TextLookup.jj(-103265525)))
                                    {
                                        ValueTextBox.Text = TextLookup.jj(-103265531);
                                    }

                                    if (modul.moduleName.Contains(TextLookup.jj(-103265505)))
                                    {
                                        ValueTextBox.Text = TextLookup.jj(-103265431);
                                    }

                                    ShowModuleIdentity(modul);
                                    break;

                                case 32784:
                                case 65286:
                                    ValueTextBox.Text = modul.customersMod.Contains(TextLookup.jj(-103265343)) ? TextLookup.jj(-103265411) : TextLookup.jj(-103265437);
                                    ShowModuleIdentity(modul);
                                    break;
                            }
                        }
                    }

                    if (CommonCore.CultureHelper.JeENG_US || CommonCore.CultureHelper.JeENG_GB)
                    {
                        // For English US or GB culture every comma in the value becomes a point,
                        // so 1,5 becomes 1.5.
                        if (ValueTextBox.Text.Contains(','))
                        {
                            ValueTextBox.Text = ValueTextBox.Text.Replace(',', '.');
                        }
                    }
                }
                else
                {
                    mainWindow.ShowLogMessage(TextLookup.jj(-103265470));

                }
            }
        }

        /// <summary>
        /// Parses the value box as a D0 field through mainWindow.ParseField, parsing it twice on
        /// success. It enables ApplyConfigButton and returns the value only on success; otherwise
        /// the button stays disabled and 0 is returned.
        /// </summary>
        internal double GetEnteredValue()
        {
            ApplyConfigButton.IsEnabled = false;

            if (ValueTextBox.Text != string.Empty && !mainWindow.ParseField(ValueTextBox, ViewModes.FieldKind.D0).HasError)
            {
                ApplyConfigButton.IsEnabled = true;
                return (double)mainWindow.ParseField(ValueTextBox, ViewModes.FieldKind.D0).Value;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Checks B or A first, then C, then D, with a fourth text otherwise; it reads
        /// currentArchive.treeStructure, so it needs an archive shown from the device.
        /// </summary>
        public string GetModuleKindText()
        {
            if (mainWindow.IsTypeB(currentArchive.treeStructure) || mainWindow.IsTypeA(currentArchive.treeStructure))
            {
                return TextLookup.jj(-103266111);
            }
            else
            {
                if (mainWindow.IsTypeC(currentArchive.treeStructure))
                {
                    return TextLookup.jj(-103266089);
                }
                else
                {
                    if (mainWindow.IsTypeD(currentArchive.treeStructure))
                    {
                        return TextLookup.jj(-103266265);
                    }
                    else
                    {
                        return TextLookup.jj(-103266249);
                    }
                }
            }
        }

        private void OnModuleSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A change of module selection refreshes the module texts and the value box.
            RefreshModuleInfo();
        }

        /// <summary>
        /// Sends a detail text to the open NotificationPanel when one exists, replacing its text;
        /// otherwise it goes to the grid's row details through mainWindow.AddRowDetailsTemplate.
        /// </summary>
        internal void ShowResult(string s, DataGrid grid)
        {
            if (mainWindow.NotificationPanel != null)
            {
                mainWindow.NotificationPanel.messageTextBox.Text = s;
            }
            else
            {
                mainWindow.AddRowDetailsTemplate(grid, s);
            }
        }
    }
}
