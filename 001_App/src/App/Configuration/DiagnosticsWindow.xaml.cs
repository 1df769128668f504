/*
 * Shows a device's diagnostics in one grid and, for one archive type, each diagnostic's history in
 * a second grid. The constructor hides the history grid, disables the execute button when readOnly
 * is set and calls LoadDiagnostics. LoadDiagnostics fills the two shared DataTable fields through
 * FillDiagnosticTables, binds views to both grids and selects the first diagnostic. The selection
 * handler then narrows the history grid to that diagnostic's rows. The execute button sends two
 * commands to the device in turn and reloads the window from each reply.
 */
namespace App.Configuration {
    
    
    public sealed partial class DiagnosticsWindow : System.Windows.Window {
        private MainWindow mainWindow;
        
        public ViewModes.ButtonAction viewMode;
        
        /// <summary>
        /// The same table is reused on every reload; FillDiagnosticTables clears its rows and
        /// rebuilds its columns each time.
        /// </summary>
        private global::System.Data.DataTable diagnosticsTable = new global::System.Data.DataTable();
        
        /// <summary>
        /// Keeps the history rows of every diagnostic, and the history grid only ever shows a
        /// filtered copy. It is filled only for the archive type checked in LoadDiagnostics.
        /// </summary>
        private global::System.Data.DataTable historyTable = new global::System.Data.DataTable();
        
        public DiagnosticsWindow(MainWindow mainWindow, global::Telves.Comms.Core.DataFabric.ContentDT content, bool readOnly) {
            this.InitializeComponent();
            this.mainWindow = mainWindow;
            this.mainWindow.ConfigureDialogWindow(this);
            this.historyTitle.Visibility = global::System.Windows.Visibility.Hidden;
            this.historyGrid.Visibility = global::System.Windows.Visibility.Hidden;
            this.viewMode = ViewModes.ButtonAction.Diagnostics;
            if (readOnly) {
                this.executeButton.IsEnabled = false;
            }
            this.LoadDiagnostics(content);
        }
        
        public void LoadDiagnostics(global::Telves.Comms.Core.DataFabric.ContentDT content) {
            // The handler is detached while the grids are rebound and attached again only inside
            // the branch. When content.constParam is null, the grids keep their old data and the
            // handler stays detached.
            this.diagnosticsGrid.SelectionChanged -= new global::System.Windows.Controls.SelectionChangedEventHandler(this.OnDiagnosticsSelectionChanged);
            if (content.constParam != null) {
                global::Telves.Comms.Core.DataFabric.PARAM.DiagnosticsStructure diagnostics = new global::Telves.Comms.Core.DataFabric.PARAM.DiagnosticsStructure(content);
                this.summaryLabel.Content = global::CommonCore.Properties.Resources.sCasNulovaniDiag + ResourceStrings.jj(-103267667) + diagnostics.TimeClearingString;
                // Only this archive type gets history rows. The other branch passes null and
                // clears the history grid's ItemsSource, and OnDiagnosticsSelectionChanged reads
                // that null as "no history".
                if (content.IsArchiv((global::Telves.Comms.Core.Enums.ARCHIVETYPE)252)) {
                    FillDiagnosticTables(diagnostics, this.diagnosticsTable, this.historyTable);
                    this.historyTitle.Visibility = global::System.Windows.Visibility.Visible;
                    this.historyGrid.Visibility = global::System.Windows.Visibility.Visible;
                    this.historyGrid.ItemsSource = new global::System.Data.DataView(this.historyTable);
                } else {
                    FillDiagnosticTables(diagnostics, this.diagnosticsTable, null);
                    this.historyTitle.Visibility = global::System.Windows.Visibility.Hidden;
                    this.historyGrid.Visibility = global::System.Windows.Visibility.Hidden;
                    this.historyGrid.ItemsSource = null;
                }
                this.diagnosticsGrid.ItemsSource = new global::System.Data.DataView(this.diagnosticsTable);
                this.diagnosticsGrid.SelectionChanged += new global::System.Windows.Controls.SelectionChangedEventHandler(this.OnDiagnosticsSelectionChanged);
                // This runs after the handler is attached, so selecting the first row can filter
                // the history grid to that diagnostic.
                this.diagnosticsGrid.SelectedIndex = 0;
            }
        }
        
        /// <summary>
        /// Static and independent of the window. A null table makes it do nothing, and a null
        /// history skips every history column and row.
        /// </summary>
        public static void FillDiagnosticTables(global::Telves.Comms.Core.DataFabric.PARAM.DiagnosticsStructure diagnostics, global::System.Data.DataTable table, global::System.Data.DataTable history) {
            if (table == null) {
                return;
            }
            string idColumnName = ResourceStrings.jj(-103266588);
            string nameColumnName = ResourceStrings.jj(-103267344);
            string valueColumnName = ResourceStrings.jj(-103267594);
            string timeColumnName = ResourceStrings.jj(-103259646);
            string stateColumnName = ResourceStrings.jj(-103267826);
            string parentColumnName = ResourceStrings.jj(-103247120);
            string numberColumnName = ResourceStrings.jj(-103241209);
            
            // Rows are cleared before columns so the columns can be rebuilt for a fresh load.
            // Because the id column is recreated, its AutoIncrement numbering starts again on each
            // call.
            table.Rows.Clear();
            table.Columns.Clear();
            table.Columns.Add(new global::System.Data.DataColumn(idColumnName, typeof(int)));
            table.Columns.Add(new global::System.Data.DataColumn(nameColumnName, typeof(string)));
            table.Columns.Add(new global::System.Data.DataColumn(valueColumnName, typeof(string)));
            table.Columns.Add(new global::System.Data.DataColumn(timeColumnName, typeof(string)));
            table.Columns.Add(new global::System.Data.DataColumn(stateColumnName, typeof(string)));
            table.Columns[idColumnName].AutoIncrement = true;
            if (history != null) {
                history.Rows.Clear();
                history.Columns.Clear();
                history.Columns.Add(new global::System.Data.DataColumn(idColumnName, typeof(int)));
                history.Columns.Add(new global::System.Data.DataColumn(parentColumnName, typeof(int)));
                history.Columns.Add(new global::System.Data.DataColumn(numberColumnName, typeof(string)));
                history.Columns.Add(new global::System.Data.DataColumn(valueColumnName, typeof(string)));
                history.Columns.Add(new global::System.Data.DataColumn(timeColumnName, typeof(string)));
                history.Columns[idColumnName].AutoIncrement = true;
            }
            for (int i = 0; i < diagnostics.Diagnostics.Count; i++) {
                var item = diagnostics.Diagnostics[i];
                global::System.Data.DataRow row = table.NewRow();
                table.Rows.Add(row);
                row[nameColumnName] = item.Name;
                row[valueColumnName] = item.Value;
                row[timeColumnName] = item.TimeString;
                // When item.State is false, the state cell stays DBNull and shows empty.
                if (item.State) {
                    row[stateColumnName] = ResourceStrings.jj(-103241199);
                }
                if (history != null) {
                    // Numbering starts at 1 within each diagnostic. For example, a diagnostic with
                    // three history entries gives three rows numbered 1, 2 and 3, all with that
                    // diagnostic's id as parent. Each number is stored in a string column.
                    for (int j = 0; j < item.DiagnosticsHistory.Count; j++) {
                        global::System.Data.DataRow historyRow = history.NewRow();
                        history.Rows.Add(historyRow);
                        historyRow[parentColumnName] = row[idColumnName];
                        historyRow[numberColumnName] = j + 1;
                        historyRow[valueColumnName] = item.DiagnosticsHistory[j].ValueString;
                        historyRow[timeColumnName] = item.DiagnosticsHistory[j].TimeString;
                    }
                }
            }
        }
        
        public void OnCloseExecuted(object sender, global::System.Windows.Input.ExecutedRoutedEventArgs e) {
            this.Close();
        }
        
        private void OnDiagnosticsSelectionChanged(object sender, global::System.Windows.Controls.SelectionChangedEventArgs e) {
            // Once filtering has run, ItemsSource holds a filtered view, so it stays non-null for
            // later selections. historyTable itself is never reduced.
            if (this.historyGrid.ItemsSource != null) {
                global::System.Data.DataRowView selected = this.diagnosticsGrid.SelectedItem as global::System.Data.DataRowView;
                if (selected == null) {
                    return;
                }
                string id = selected.Row[ResourceStrings.jj(-103266588)].ToString();
                string name = selected.Row[ResourceStrings.jj(-103267344)].ToString();
                // Clone copies only the schema. The rows chosen by the filter expression, made
                // from a fixed prefix and the selected id, are then imported into it.
                global::System.Data.DataTable filtered = this.historyTable.Clone();
                global::System.Data.DataRow[] rows = this.historyTable.Select(ResourceStrings.jj(-103266561) + id);
                foreach (global::System.Data.DataRow historyRow in rows) {
                    filtered.ImportRow(historyRow);
                }
                this.historyTitle.Content = ResourceStrings.jj(-103241105) + name;
                this.historyGrid.ItemsSource = new global::System.Data.DataView(filtered);
            }
        }
        
        /// <summary>
        /// This is async void, so the try/catch is the only place its failures are handled. The two
        /// commands run one after the other, and the window is reloaded after each reply, so the
        /// second reply's data is what stays shown. If the second command throws, the first reload
        /// remains on screen, the success message is skipped and the error goes to HandleNackError.
        /// </summary>
        private async void ExecuteCommand(object sender) {
            try {
                if (sender == this.executeButton) {
                    global::Telves.Comms.Core.Drivers.structReadData result = await this.mainWindow.ExecuteCommandAsync((global::Telves.Comms.Core.Drivers.ElgasII.COMMAND)26, (global::Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND)0, null);
                    this.LoadDiagnostics(new global::Telves.Comms.Core.DataFabric.ContentDT(result.memoryStream, true));
                    global::Telves.Comms.Core.Drivers.structReadData refreshed = await this.mainWindow.ExecuteCommandAsync((global::Telves.Comms.Core.Drivers.ElgasII.COMMAND)25, (global::Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND)0, null);
                    this.LoadDiagnostics(new global::Telves.Comms.Core.DataFabric.ContentDT(refreshed.memoryStream, true));
                    this.mainWindow.ShowLogMessage(global::CommonCore.Properties.Resources.sPrikazProveden);
                }
            } catch (global::System.Exception ex) {
                this.mainWindow.HandleNackError(ex, true);
            }
        }
        
        private void OnExecuteButtonClick(object sender, global::System.Windows.RoutedEventArgs e) {
            this.ExecuteCommand(sender);
        }
        
        private void OnWindowKeyDown(object sender, global::System.Windows.Input.KeyEventArgs e) {
        }
    }
}
