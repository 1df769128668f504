/*
 * Shows diagnostics decoded from a ContentDT in one grid and, for SIWAREX archive content, each
 * diagnostic's history in a second grid. FillTables rebuilds two DataTables that the dialog keeps
 * for its whole life, and it links each history row to its diagnostic through the auto-increment
 * Id. ShowContent binds those tables to the grids. It detaches the selection handler while it
 * rebuilds and re-attaches it afterwards. The global diagnostics button sends two requests through
 * the main window and shows each result in turn.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Data;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace App.Resources
{
    /// <summary>
    /// Interaktionslogik für DiagnosticsDialog.xaml
    /// </summary>
    public sealed partial class DiagnosticsDialog : Window
    {
        /// <summary>
        /// Backs DiagnosticsGrid, while the history table always holds every diagnostic's history
        /// and the grid is given filtered copies of it.
        /// </summary>
        DataTable resultDataTable = new DataTable();
        DataTable resultDataTableHistory = new DataTable();

        MainWindow _ComPortCommand;

        /// <summary>
        /// The constructor sets this to isGettingDiags, and nothing in this class changes it
        /// afterwards.
        /// </summary>
        public ConfigTables.ButtonId Mode;

        public DiagnosticsDialog(MainWindow ComPortCommand, ContentDT contentDT, bool isAdmin)
        {
            InitializeComponent();
            _ComPortCommand = ComPortCommand;
            _ComPortCommand.ConfigureWindow(this);

            ArchiveLabel.Visibility = Visibility.Hidden;
            ArchiveGrid.Visibility = Visibility.Hidden;
            Mode = ConfigTables.ButtonId.isGettingDiags;
            if (isAdmin)
                butGlobalDiagnostics.IsEnabled = false;

            this.ShowContent(contentDT);
        }

        public void ShowContent(ContentDT contentDT)
        {
            // Detaching first keeps the handler from running while the tables are cleared and
            // rebound. It is re-attached only when the content has constParam; otherwise it stays
            // detached and the grids keep their old sources.
            DiagnosticsGrid.SelectionChanged -= butDataGridRowSelectionChanged;
            if (contentDT.constParam != null)
            {
                DiagnosticsStructure dS = new DiagnosticsStructure(contentDT);
                HeaderLabel.Content = CommonCore.Properties.Resources.sCasNulovaniDiag + ": " + dS.TimeClearingString;
                // Only SIWAREX archive content fills and shows the history table.
                if (contentDT.IsArchiv(Telves.Comms.Core.Enums.ARCHIVETYPE.SIWAREX))
                {
                    FillTables(dS, resultDataTable, resultDataTableHistory);
                    ArchiveLabel.Visibility = Visibility.Visible;
                    ArchiveGrid.Visibility = Visibility.Visible;
                    ArchiveGrid.ItemsSource = new DataView(resultDataTableHistory);
                }
                else
                {
                    FillTables(dS, resultDataTable, null);
                    ArchiveLabel.Visibility = Visibility.Hidden;
                    ArchiveGrid.Visibility = Visibility.Hidden;
                    // A null ItemsSource here also tells the selection handler to skip history
                    // filtering.
                    ArchiveGrid.ItemsSource = null;
                }
                DiagnosticsGrid.ItemsSource = new DataView(resultDataTable);
                DiagnosticsGrid.SelectionChanged += butDataGridRowSelectionChanged;
                // The handler is already attached, so selecting the first row (when there is one)
                // fills the history grid with that row's history straight away.
                DiagnosticsGrid.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Replaces both the schema and the rows on every call. A null resultTable makes it do
        /// nothing, and a null resultTableHistory skips the history.
        /// </summary>
        public static void FillTables(DiagnosticsStructure dS, DataTable resultTable, DataTable resultTableHistory)
        {
            if (resultTable != null)
            {
                resultTable.Rows.Clear();
                resultTable.Columns.Clear();
                resultTable.Columns.Add(new DataColumn("Id", typeof(int)));
                resultTable.Columns.Add(new DataColumn("Diagnose", typeof(string)));
                resultTable.Columns.Add(new DataColumn("Value", typeof(string)));
                resultTable.Columns.Add(new DataColumn("DateTime", typeof(string)));
                resultTable.Columns.Add(new DataColumn("Bits", typeof(string)));
                // The column is recreated on each call, so Ids restart at the default seed of 0
                // and step by 1 for every fill.
                resultTable.Columns["Id"].AutoIncrement = true;

                {
                    if (resultTableHistory != null)
                    {
                        resultTableHistory.Rows.Clear();
                        resultTableHistory.Columns.Clear();
                        resultTableHistory.Columns.Add(new DataColumn("Id", typeof(int)));
                        resultTableHistory.Columns.Add(new DataColumn("HistoryId", typeof(int)));
                        resultTableHistory.Columns.Add(new DataColumn("Nr", typeof(string)));
                        resultTableHistory.Columns.Add(new DataColumn("Value", typeof(string)));
                        resultTableHistory.Columns.Add(new DataColumn("DateTime", typeof(string)));
                        resultTableHistory.Columns["Id"].AutoIncrement = true;
                    }
                }


                for (int i = 0; i < dS.Diagnostics.Count; i++)
                {
                    resultTable.Rows.Add(resultTable.NewRow());
                    resultTable.Rows[resultTable.Rows.Count - 1]["Diagnose"] = dS.Diagnostics[i].Name;
                    resultTable.Rows[resultTable.Rows.Count - 1]["Value"] = dS.Diagnostics[i].Value;
                    resultTable.Rows[resultTable.Rows.Count - 1]["DateTime"] = dS.Diagnostics[i].TimeString;
                    // Bits is set only for diagnostics whose State is true; the others keep a null
                    // value.
                    if (dS.Diagnostics[i].State)
                        resultTable.Rows[resultTable.Rows.Count - 1]["Bits"] = "(Bit)";

                    if (resultTableHistory != null)
                    {
                        for (int ii = 0; ii < dS.Diagnostics[i].DiagnosticsHistory.Count; ii++)
                        {
                            resultTableHistory.Rows.Add(resultTableHistory.NewRow());
                            // For example, a third diagnostic with Id 2 and three history entries
                            // adds three rows with HistoryId 2 and Nr 1, 2 and 3.
                            resultTableHistory.Rows[resultTableHistory.Rows.Count - 1]["HistoryId"] = resultTable.Rows[resultTable.Rows.Count - 1]["Id"];
                            resultTableHistory.Rows[resultTableHistory.Rows.Count - 1]["Nr"] = ii + 1;
                            resultTableHistory.Rows[resultTableHistory.Rows.Count - 1]["Value"] = dS.Diagnostics[i].DiagnosticsHistory[ii].ValueString;
                            resultTableHistory.Rows[resultTableHistory.Rows.Count - 1]["DateTime"] = dS.Diagnostics[i].DiagnosticsHistory[ii].TimeString;
                        }
                    }
                }
            }
        }

        private void butDataGridRowSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Runs only while the history grid is bound, which happens for SIWAREX content, and a
            // row is selected.
            if (ArchiveGrid.ItemsSource != null && DiagnosticsGrid.SelectedItem != null)
            {
                DataRowView drv = (DataRowView)DiagnosticsGrid.SelectedItem;
                string diagnoseId = drv.Row["Id"].ToString();
                string diagnoseName = drv.Row["Diagnose"].ToString();

                // Clone copies only the schema, and ImportRow copies the matching rows, so the
                // full history table is never changed by filtering.
                DataTable lDT = resultDataTableHistory.Clone();
                // Id comes from an integer column, so the filter reads like "HistoryId = 2".
                DataRow[] dr = resultDataTableHistory.Select("HistoryId = " + diagnoseId);
                for (int i = 0; i < dr.Length; i++)
                {
                    lDT.ImportRow(dr[i]);
                }

                ArchiveLabel.Content = "Historie von " + diagnoseName;
                ArchiveGrid.ItemsSource = new DataView(lDT);
            }
        }

        /// <summary>
        /// async void, so every exception has to be caught here. It only acts when the sender is
        /// the global diagnostics button.
        /// </summary>
        private async void Diagnose(object sender)
        {
            try
            {
                if (sender == butGlobalDiagnostics)
                {
                    structReadData readData = await _ComPortCommand.ExecuteOperationAsync(COMMAND.GET_STATUS_DIAGNOSE_TERMINAL_VALUES, SUB_COMMAND.NONE, null);

                    ShowContent(new ContentDT(readData.memoryStream, true));

                    structReadData readData2 = await _ComPortCommand.ExecuteOperationAsync(COMMAND.GET_LOG_DIAG, SUB_COMMAND.NONE, null);

                    // This rebuilds the same tables, so the terminal values stay on screen only
                    // until the log data arrives, unless that content has no constParam.
                    ShowContent(new ContentDT(readData2.memoryStream, true));

                    // Reached only after both requests and both displays succeed.
                    _ComPortCommand.ShowStatusMessage(AppResources.LocalizedString1752771303());
                }
            }
            catch (Exception ExpI)
            {
                // A failure in either request or in showing its data ends the sequence here.
                _ComPortCommand.HandleCommunicationError(ExpI, true);
            }
        }
        
        #region General Commands
        
        private void cli2_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void cli3_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }

        #endregion
        
        private void butGlobalDiagnostics_Click(object sender, RoutedEventArgs e)
        {
            // Passes the button on, because Diagnose acts by comparing its sender.
            Diagnose(sender);
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
        }
    }
}
