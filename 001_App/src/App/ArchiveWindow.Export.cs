/*
 * Turns the chosen archive table into a smaller export table and writes it as a text file in the
 * archive folder. The export click maps the format selector to a layout flag. Export passes that
 * flag to BuildExportTable, which picks and renames source columns, and then to WriteCsv, which
 * writes the result. The layout list sets both the column definitions and the row copy, so output
 * positions always follow the list order. Write failures go to the archive model's status messages
 * and are not thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;

namespace App
{
    public sealed partial class ArchiveWindow : Window
    {

        #region EventAndMethods

        /// <summary>
        /// Copies chosen columns of source into a new table, keyed by source index and renamed per
        /// layout. An index past the source's column count still gets an output column, filled with
        /// DBNull.
        /// </summary>
        private DataTable BuildExportTable(DataTable source, bool exportAsCSV)
        {
            List<KeyValuePair<int, string>> cols = new List<KeyValuePair<int, string>>();


            // The flagged layout takes fourteen columns up to index 31. The other takes seven up
            // to index 29, using different indexes for the amount and cashier columns.
            if (exportAsCSV)
            {
                cols = new List<KeyValuePair<int, string>>()
                {
                    {new KeyValuePair<int, string>(0, "PayOutID")},
                    {new KeyValuePair<int, string>(1, "PayOutDateTime")},
                    {new KeyValuePair<int, string>(7, "AmountPaidOut") },
                    {new KeyValuePair<int, string>(8, "IssueValidationKey") },
                    {new KeyValuePair<int, string>(14, "CashierNumber") },
                    {new KeyValuePair<int, string>(16, "CashierName") },
                    {new KeyValuePair<int, string>(24, "MachineID") },
                    {new KeyValuePair<int, string>(25, "MachineName") },
                    {new KeyValuePair<int, string>(26, "BarcodeNumber") },
                    {new KeyValuePair<int, string>(27, "BarcodeValidationKey") },
                    {new KeyValuePair<int, string>(28, "BarcodeSupplierCode") },
                    {new KeyValuePair<int, string>(29, "BarcodeSupplierName") },
                    {new KeyValuePair<int, string>(30, "BarcodeTerminalCode") },
                    {new KeyValuePair<int, string>(31, "BarcodeTerminalLocation") },
                };
            }
            else
            {
                cols= new List<KeyValuePair<int, string>>()
                {
                    { new KeyValuePair<int, string>(0, "PayOutID") },
                    { new KeyValuePair<int, string>(1, "PayOutDateTime") },
                    { new KeyValuePair<int, string>(6, "AmountPaidOut") },
                    { new KeyValuePair<int, string>(21, "CashierNumber") },
                    { new KeyValuePair<int, string>(24, "MachineID") },
                    { new KeyValuePair<int, string>(28, "BarcodeNumber") },
                    { new KeyValuePair<int, string>(29, "BarcodeValidationKey") },
                };
            }

            string columnName;
            Type dataType;

            DataTable dtn = new DataTable();

            foreach (KeyValuePair<int, string> pair in cols)
            {
                int id = pair.Key;
                columnName = pair.Value;

                // Column 1 is always typed string because its values are rewritten as formatted
                // text; any other column the source lacks falls back to object.
                dataType = id == 1 ? typeof(string) : typeof(object);

                // Keeps the source column's type so copied values are not converted. For example,
                // a 26-column source gives object-typed output columns for indexes 26 to 31 in the
                // flagged layout.
                if (id < source.Columns.Count && id != 1)
                    dataType = source.Columns[id].DataType;

                dtn.Columns.Add(columnName, dataType);
            }

            foreach (DataRow row in source.Rows)
            {
                DataRow newRow = dtn.NewRow();

                // colIndex tracks the output position, which follows the list order, not the
                // source index.
                int colIndex = 0;
                foreach (KeyValuePair<int, string> pair in cols)
                {
                    int id = pair.Key;
                    if (id < source.Columns.Count)
                    {
                        if (id == 1)
                        {
                            object value = row[id];
                            if (value != null && value != DBNull.Value)
                            {
                                DateTime hold;
                                // Parsing uses the current culture. A parsed value is rewritten in
                                // a sortable year-month-day form with a T before the 24-hour time,
                                // and unparseable text is copied unchanged.
                                if (DateTime.TryParse(value.ToString(), out hold))
                                {
                                    newRow[colIndex] = hold.ToString("yyyy-MM-ddTHH:mm:ss");
                                }
                                else
                                {
                                    newRow[colIndex] = value.ToString();
                                }
                            }
                            else
                            {
                                // Null or DBNull dates become an empty string rather than DBNull.
                                newRow[colIndex] = String.Empty;
                            }
                        }
                        else
                        {
                            newRow[colIndex] = row[id];
                        }
                    }
                    else
                    {
                        newRow[colIndex] = DBNull.Value;
                    }
                    colIndex++;
                }

                dtn.Rows.Add(newRow);
            }

            return dtn;
        }

        internal void WriteCsv(DataTable dtHold, bool exportAsCSV)
        {
            StringBuilder sb = new StringBuilder();

            // Semicolon for the flagged layout, comma otherwise; header and row fields are joined
            // with columnSeperator in both cases.
            string headerSeperator = exportAsCSV ? ";" : ",";

            string columnSeperator = headerSeperator;

            //add header line.
            string headerLine = String.Join(columnSeperator, dtHold.Columns.Cast<DataColumn>().Select(x => x.ColumnName));
            sb.AppendLine(headerLine);

            //add the rows
            foreach (DataRow row in dtHold.Rows)
            {
                // Every value is wrapped in double quotes through ToString, so DBNull fields come
                // out as an empty quoted pair.
                var fields = row.ItemArray.Select(x => String.Concat("\"", x.ToString().Replace("\"", "\"\""), "\""));
                sb.AppendLine(String.Join(columnSeperator, fields));
            }

            //write the file.
            string destination = Path.Combine(archiveModel.ArchiveFolder, "Export " + archiveModel.FormatFileTime(DateTime.Now) + ".csv");

            // Any exception from writing is caught and sent to the status messages, so the method
            // returns normally. The saved message shows only after the write completes.
            try
            {
                File.WriteAllText(destination, sb.ToString(), Encoding.UTF8);

                archiveModel.ShowFileMessage(destination, "Export " + headerSeperator + " saved");
            }
            catch (Exception ex)
            {
                archiveModel.AppendStatus("Error copying CSV file " + ex.Message);
            }

        }

        public void Export(DataTable source, bool exportAsCSV)
        {
            // The table is built first because WriteCsv writes exactly the columns and rows it is
            // given.
            DataTable exportTable = BuildExportTable(source, exportAsCSV);
            WriteCsv(exportTable, exportAsCSV);
        }


        internal void OnExportClick(object sender, RoutedEventArgs e)
        {
            // Only index 1 sets the flag. Index 0, or any other index such as -1 when nothing is
            // selected, gives the unflagged layout.
            bool exportAsCSV = false;

            if (FormatSelector.SelectedIndex == 0)
            {
                exportAsCSV = false;
            }
            if (FormatSelector.SelectedIndex == 1)
            {
                exportAsCSV = true;
            }

            // Exports the table at the currently selected position in Tables.
            Export(Tables[GetSelectedIndex()], exportAsCSV);
        }

        #endregion
    }
}
