/*
 * Fills a list view with error history rows read from a semicolon-separated log file, and lets the
 * user sort the rows by clicking column headers. SetupListView builds four columns and parses each
 * line into a FileEntry. It then shows the line count in SortLabel and reapplies the remembered
 * sort. OnColumnHeaderClick keeps the last sorted column in retryCount and the direction in
 * SortDirection, flipping the direction on repeated clicks, and passes both to SortItems.
 * SortItems replaces ItemsSource with a newly ordered list, so it acts only when the source is a
 * List<FileEntry>.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace App
{
    public sealed partial class MainWindow2 : Window
    {
        #region Methods

        private void SortItems(int columnIndex, ListSortDirection direction)
        {
            var items = HistoryListView.ItemsSource as List<FileEntry>;
            if (items == null)
                return;

            IEnumerable<FileEntry> sorted;
            // Column positions map to entry properties: 0 is CreatedDate, 1 is FileName, 2 is
            // FullPath and 3 is StatusText. Any other index leaves the list unchanged.
            switch (columnIndex)
            {
                case 0:
                    sorted = direction == ListSortDirection.Ascending
                        ? items.OrderBy(x => x.GetCreatedDate())
                        : items.OrderByDescending(x => x.GetCreatedDate());
                    break;
                case 1:
                    sorted = direction == ListSortDirection.Ascending
                        ? items.OrderBy(x => x.GetFileName())
                        : items.OrderByDescending(x => x.GetFileName());
                    break;
                case 2:
                    sorted = direction == ListSortDirection.Ascending
                        ? items.OrderBy(x => x.GetFullPath())
                        : items.OrderByDescending(x => x.GetFullPath());
                    break;
                case 3:
                    sorted = direction == ListSortDirection.Ascending
                        ? items.OrderBy(x => x.GetStatusText())
                        : items.OrderByDescending(x => x.GetStatusText());
                    break;
                default:
                    return;
            }

            // A new list is assigned instead of sorting in place, so the view rebinds and the next
            // call sorts the result of this one.
            HistoryListView.ItemsSource = sorted.ToList();
        }

        private void OnColumnHeaderClick(object sender, RoutedEventArgs e)
        {
            var header = e.OriginalSource as GridViewColumnHeader;
            if (header == null || header.Column == null)
                return;

            int index = ((GridView)HistoryListView.View).Columns.IndexOf(header.Column);
            if (index < 0)
                return;

            // For example, clicking column 2, then column 2 again, then column 0 gives Ascending,
            // then Descending, then Ascending on column 0.
            if (retryCount == index)
            {
                SortDirection = SortDirection == ListSortDirection.Ascending
                    ? ListSortDirection.Descending
                    : ListSortDirection.Ascending;
            }
            else
            {
                SortDirection = ListSortDirection.Ascending;
                retryCount = index;
            }

            SortItems(index, SortDirection);
        }

        /// <summary>
        /// Method Name SetupListView
        /// Parameters listView
        /// Description Načte data z bufferu chyb Log_30_Chyby.txt a naplní ListView
        /// </summary>
        public void SetupListView(ListView listView)
        {
            var columnFactory = new ColumnFactory();
            // The archive path is built by appending a relative segment to Settings.DataDirectory
            // with plain string concatenation.
            string filePath = Settings.DataDirectory + @"..\..\..\Archiv_Logu\Log_30_Chyby.txt";
            columnFactory.HeaderStyle = null;
            try
            {
                // FindResource throws when the key is missing, and the empty catch then leaves
                // HeaderStyle null.
                columnFactory.HeaderStyle = (Style)FindResource(StringTable.Get(-434659406));
            }
            catch
            {
            }

            var gridView = new GridView();
            Func<string, double, string, GridViewColumn> createColumn = columnFactory.CreateColumn;
            gridView.Columns.Add(createColumn(CommonCore.Properties.Resources.sCas, 150d, StringTable.Get(-434668530)));
            gridView.Columns.Add(createColumn(CommonCore.Properties.Resources.sVyrobniC, 120d, StringTable.Get(-434667431)));
            gridView.Columns.Add(createColumn(CommonCore.Properties.Resources.sPosledniAkce, 250d, StringTable.Get(-434667444)));
            gridView.Columns.Add(createColumn(CommonCore.Properties.Resources.sPosledniChyba, double.NaN, StringTable.Get(-434673571)));
            listView.View = gridView;

            // A missing file still leaves the columns in place with an empty list, but SortLabel
            // is not updated on this path.
            if (!File.Exists(filePath))
            {
                listView.ItemsSource = new List<FileEntry>(); // Nastavení prázdného seznamu, pokud soubor neexistuje
                return;
            }

            var entries = new List<FileEntry>();
            int pocetStanic = 0;

            try
            {
                string[] lines = File.ReadAllLines(filePath);

                // Counts every line of the file, including the blank and malformed lines that are
                // skipped below.
                pocetStanic = lines.Length; // kvůli evidenci stanic
                foreach (string line in lines)
                {
                    if (string.IsNullOrWhiteSpace(line)) continue;

                    string[] parts = line.Split(';');
                    // A line needs at least the date, serial and action fields, and the fourth
                    // field, the error text, is optional.
                    if (parts.Length < 3) continue;

                    DateTime dt;
                    // If parsing fails, dt becomes DateTime.MinValue, so the row still appears and
                    // shows 0001-01-01 00:00:00.
                    DateTime.TryParse(parts[0].Trim(), out dt);
                    string errorDesc = parts.Length > 3 ? parts[3].Trim() : string.Empty;
                    bool hasError = !string.IsNullOrEmpty(errorDesc);
                    string statusText = hasError ? errorDesc : StringTable.Get(-434667394);

                    var entry = new FileEntry();
                    entry.SetCreatedDate(dt);
                    entry.SetDisplayName(dt.ToString("yyyy-MM-dd HH:mm:ss"));
                    entry.SetFileName(parts[1].Trim());
                    entry.SetFullPath(parts[2].Trim());
                    entry.SetStatusText(statusText);
                    // IsActive is true only when the fourth field holds non-empty error text.
                    entry.IsActive = hasError;
                    entries.Add(entry);
                }
            }
            catch (Exception ex)
            {
                // Rows parsed before a failure are kept, because entries is assigned below in
                // every case.
                Console.WriteLine("Chyba při načítání dat: " + ex.Message);
                host.ShowError(ex.Message);
            }

            listView.ItemsSource = entries;
            // Reapplies the last chosen column and direction, so a reload keeps the user's
            // ordering.
            SortItems(retryCount, SortDirection);
            SortLabel.Text = CommonCore.Properties.Resources.sVolajiciStanice +
                             Environment.NewLine +
                             pocetStanic.ToString() +
                             StringTable.Get(-434671600);
        }

        #endregion
    }
}
