/*
 * Shows a device's diagnostic records in two linked grids and lets the user send commands that
 * clear and reread them. The constructor and every command reply pass a ContentDT to
 * LoadDiagnostics, which builds a DiagnosticsStructure and has FillTables rebuild the two tables
 * the window owns. History rows are filled only for archived diagnostics. Each history row carries
 * its diagnostic's auto-numbered str0 in str5, and the selection handler uses that key to show
 * only the selected diagnostic's history. ReadDiagnosticsAsync awaits the two commands in turn,
 * reloading after each reply, and sends any failure to the main window.
 */
using CommonCore;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telves.Comms.Core.DataFabric;
using ElgasII = Telves.Comms.Core.Drivers.ElgasII;

namespace App
{
    /// <summary>
    /// Interaction logic for DiagnosticsWindow.xaml
    /// </summary>
    public sealed partial class DiagnosticsWindow : Window
    {
        private MainWindow mainWindow;
        public DisplayMode.ConfigMode Mode;
        /// <summary>
        /// Both tables live as long as the window and are reused on every reload, since FillTables
        /// clears their rows and columns before refilling them.
        /// </summary>
        private System.Data.DataTable diagnosticsTable = new System.Data.DataTable();
        private System.Data.DataTable historyTable = new System.Data.DataTable();
        public DiagnosticsWindow(MainWindow owner, ContentDT content, bool readOnly)
        {
            InitializeComponent();
            mainWindow = owner;
            mainWindow.ConfigureWindow(this);
            HistoryTitleLabel.Visibility = System.Windows.Visibility.Hidden;
            // The history grid stays hidden unless a load finds archived diagnostics.
            HistoryGrid.Visibility = System.Windows.Visibility.Hidden;
            Mode = DisplayMode.ConfigMode.Diagnostics;
            // A read-only window can still show data but cannot send the commands.
            if (readOnly)
                ReadButton.IsEnabled = false;
            LoadDiagnostics(content);
        }
        /*LoadContent*/
        public void LoadDiagnostics(ContentDT content)
        {
            // Detaching first stops the handler from running while the grids are rebound to
            // half-filled tables. Pairing this with the later reattach keeps at most one
            // subscription across repeated loads. When constParam is null, nothing is redrawn and
            // the handler stays detached until a later load has data.
            DiagnosticsGrid.SelectionChanged -= DiagnosticsGridSelectionChanged;
            if (content.constParam != null)
            {
                Telves.Comms.Core.DataFabric.PARAM.DiagnosticsStructure structure = new Telves.Comms.Core.DataFabric.PARAM.DiagnosticsStructure(content);
                DetailsLabel.Content = CommonCore.Properties.Resources.sCasNulovaniDiag + "str9" + structure.TimeClearingString;
                // Only archived diagnostics get a history table. Otherwise history is null,
                // HistoryGrid.ItemsSource is cleared and the grid hidden, and the
                // selection handler does nothing.
                if (content.IsArchiv(Telves.Comms.Core.Enums.ARCHIVETYPE.ZAZNAM_DIAGNOSTIKA))
                {
                    FillTables(structure, diagnosticsTable, historyTable);
                    HistoryTitleLabel.Visibility = System.Windows.Visibility.Visible;
                    HistoryGrid.Visibility = System.Windows.Visibility.Visible;
                    HistoryGrid.ItemsSource = new System.Data.DataView(historyTable);
                }
                else
                {
                    FillTables(structure, diagnosticsTable, null);
                    HistoryTitleLabel.Visibility = System.Windows.Visibility.Hidden;
                    HistoryGrid.Visibility = System.Windows.Visibility.Hidden;
                    HistoryGrid.ItemsSource = null;
                }
                DiagnosticsGrid.ItemsSource = new System.Data.DataView(diagnosticsTable);
                DiagnosticsGrid.SelectionChanged += DiagnosticsGridSelectionChanged;
                // Selecting the first row after reattaching runs the handler, so the history grid
                // starts filtered to that diagnostic.
                DiagnosticsGrid.SelectedIndex = 0;
            }
        }
        /*FillDataTable*/
        public static void FillTables(Telves.Comms.Core.DataFabric.PARAM.DiagnosticsStructure structure, System.Data.DataTable diagnostics, System.Data.DataTable history)
        {
            if (diagnostics != null)
            {
                diagnostics.Rows.Clear();
                diagnostics.Columns.Clear();
                diagnostics.Columns.Add(new System.Data.DataColumn("str0", typeof(int)));
                diagnostics.Columns.Add(new System.Data.DataColumn("str1", typeof(string)));
                diagnostics.Columns.Add(new System.Data.DataColumn("str2", typeof(string)));
                diagnostics.Columns.Add(new System.Data.DataColumn("str3", typeof(string)));
                diagnostics.Columns.Add(new System.Data.DataColumn("str4", typeof(string)));
                diagnostics.Columns[0].AutoIncrement = true;
                if (history != null)
                {
                    history.Rows.Clear();
                    history.Columns.Clear();
                    history.Columns.Add(new System.Data.DataColumn("str0", typeof(int)));
                    history.Columns.Add(new System.Data.DataColumn("str5", typeof(int)));
                    history.Columns.Add(new System.Data.DataColumn("str6", typeof(string)));
                    history.Columns.Add(new System.Data.DataColumn("str2", typeof(string)));
                    history.Columns.Add(new System.Data.DataColumn("str3", typeof(string)));
                    history.Columns[0].AutoIncrement = true;
                }
                for (int q = 0; q < structure.Diagnostics.Count; q++)
                {
                    diagnostics.Rows.Add(diagnostics.NewRow());
                    diagnostics.Rows[diagnostics.Rows.Count - 1]["str1"] = structure.Diagnostics[q].Name;
                    diagnostics.Rows[diagnostics.Rows.Count - 1]["str2"] = structure.Diagnostics[q].Value;
                    diagnostics.Rows[diagnostics.Rows.Count - 1]["str3"] = structure.Diagnostics[q].TimeString;
                    // str4 is set only when State is true and otherwise stays DBNull.
                    if (structure.Diagnostics[q].State)
                        diagnostics.Rows[diagnostics.Rows.Count - 1]["str4"] = "str7";
                    if (history != null)
                    {
                        for (int r = 0; r < structure.Diagnostics[q].DiagnosticsHistory.Count; r++)
                        {
                            history.Rows.Add(history.NewRow());
                            // Links the history row to its parent by copying the parent's
                            // auto-numbered str0 into str5. str6 holds the history index starting
                            // at 1. For example, a diagnostic with two history entries gives two
                            // rows that share its str0 in str5, with str6 values 1 and 2.
                            history.Rows[history.Rows.Count - 1]["str5"] = diagnostics.Rows[diagnostics.Rows.Count - 1]["str0"];
                            history.Rows[history.Rows.Count - 1]["str6"] = r + 1;
                            history.Rows[history.Rows.Count - 1]["str2"] = structure.Diagnostics[q].DiagnosticsHistory[r].ValueString;
                            history.Rows[history.Rows.Count - 1]["str3"] = structure.Diagnostics[q].DiagnosticsHistory[r].TimeString;
                        }
                    }
                }
            }
        }
        public void HandleNoOpCommand(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
        }
        public void CloseCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            Close();
        }
        private void DiagnosticsGridSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // A null ItemsSource means no history table was bound, because it is set only in
            // LoadDiagnostics' archive branch.
            if (HistoryGrid.ItemsSource != null && DiagnosticsGrid.SelectedItem is System.Data.DataRowView)
            {
                System.Data.DataRowView DRV = (System.Data.DataRowView)DiagnosticsGrid.SelectedItem;
                string DN = DRV.Row["str0"].ToString();
                string DNa = DRV.Row["str1"].ToString();
                // Clone copies only the schema, and the matching rows are imported into it. That
                // way historyTable keeps every row for later selections while the grid shows one
                // diagnostic's rows. For example, a selected str0 of 2 gives the filter "str5=2".
                System.Data.DataTable DT = historyTable.Clone();
                System.Data.DataRow[] DROW = historyTable.Select("str5=" + DN);
                for (int q = 0; q < DROW.Length; q++)
                    DT.ImportRow(DROW[q]);
                HistoryTitleLabel.Content = "str8" + DNa;
                HistoryGrid.ItemsSource = new System.Data.DataView(DT);
            }
        }
        private void ReadButtonClick(object sender, RoutedEventArgs e)
        {
            ReadDiagnosticsAsync(sender);
        }
        private void WindowKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }
        /// <summary>
        /// Because the method is async void, every await stays inside the try so that failures
        /// reach HandleCommError instead of going unhandled. The steps run in order, so if the
        /// first command fails, the second is never sent and no success message appears.
        /// </summary>
        private async void ReadDiagnosticsAsync(object sender)
        {
            try
            {
                // Only a call from ReadButton sends anything.
                if (sender == ReadButton)
                {
                    Telves.Comms.Core.Drivers.structReadData clearData = await mainWindow.ExecuteCommandAsync(ElgasII.COMMAND.NULOVANI_DIAGNOSTIKY, ElgasII.SUB_COMMAND.ZAPIS, null);
                    // The list is redrawn from the first reply before the second command is sent.
                    LoadDiagnostics(new ContentDT(clearData.memoryStream, true));
                    Telves.Comms.Core.Drivers.structReadData readData = await mainWindow.ExecuteCommandAsync(ElgasII.COMMAND.DIAGNOSTIKA, ElgasII.SUB_COMMAND.ZAPIS, null);
                    LoadDiagnostics(new ContentDT(readData.memoryStream, true));
                    mainWindow.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                }
            }
            catch (Exception ex)
            {
                mainWindow.HandleCommError(ex, true);
            }
        }
    }
}
