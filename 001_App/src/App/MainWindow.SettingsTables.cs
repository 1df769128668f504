/*
 * Builds ADO.NET DataTables for settings and selection lists, and saves the settings tables as
 * XML. The three save methods each create a new table with the same twelve columns, fill it, name
 * it and write it with its schema under SettingsFolder. The two port methods fill their table through
 * AddDefaultPortRow, and the channel method fills its table through LoadChannelRows.
 * AddDefaultPortRow writes into the table it is handed, so it depends on the caller having just
 * replaced and shaped that table. The two Build methods return new two-column tables with seven
 * rows numbered 1 to 7 and store nothing.
 */
using System.Data;
using System.Windows;

namespace App
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public sealed partial class MainWindow : Window
    {
        /// <summary>
        /// Replaces ParameterTable with a new table, so any table it held before is dropped; the twelve
        /// columns use the same keys as in the other two save methods, and the row written in
        /// AddDefaultPortRow fills every one of them.
        /// </summary>
        private void SavePortSettings()
        {
            ParameterTable = new DataTable();
            AddColumn(ParameterTable, StringTable.Get(-434694066), StringTable.Get(-434694024));
            AddColumn(ParameterTable, StringTable.Get(-434680311), StringTable.Get(-434694033));
            AddColumn(ParameterTable, StringTable.Get(-434680257), StringTable.Get(-434694024));
            AddColumn(ParameterTable, StringTable.Get(-434680245), StringTable.Get(-434694024));
            AddColumn(ParameterTable, StringTable.Get(-434680251), StringTable.Get(-434694024));
            AddColumn(ParameterTable, StringTable.Get(-434680273), StringTable.Get(-434694033));
            AddColumn(ParameterTable, StringTable.Get(-434680202), StringTable.Get(-434694033));
            AddColumn(ParameterTable, StringTable.Get(-434680231), StringTable.Get(-434694033));
            AddColumn(ParameterTable, StringTable.Get(-434680099), StringTable.Get(-434694033));
            AddColumn(ParameterTable, StringTable.Get(-434680209), StringTable.Get(-434694024));
            AddColumn(ParameterTable, StringTable.Get(-434680290), StringTable.Get(-434694024));
            AddColumn(ParameterTable, StringTable.Get(-434680119), StringTable.Get(-434694033));

            // Must come after the column calls: the row setter looks columns up by name and throws
            // ArgumentException for a name not yet added, and it targets ParameterTable, so the row
            // lands in the table just assigned.
            AddDefaultPortRow(ParameterTable);

            // WriteXml with a schema throws InvalidOperationException when the table has no name,
            // so the name is set before writing.
            ParameterTable.TableName = StringTable.Get(-434687858);

            // The path is plain string concatenation, so any folder separator has to be part of
            // SettingsFolder or the file name; WriteSchema puts the column definitions in the file so a
            // reader can rebuild the typed table, and an existing file is overwritten.
            ParameterTable.WriteXml(SettingsFolder + StringTable.Get(-434687661), XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// Same as SavePortSettings, with the same single default row and table name, except for
        /// the file written at the end and the table it fills, ProtocolTable.
        /// </summary>
        private void SaveSecondaryPortSettings()
        {
            ProtocolTable = new DataTable();
            AddColumn(ProtocolTable, StringTable.Get(-434694066), StringTable.Get(-434694024));
            AddColumn(ProtocolTable, StringTable.Get(-434680311), StringTable.Get(-434694033));
            AddColumn(ProtocolTable, StringTable.Get(-434680257), StringTable.Get(-434694024));
            AddColumn(ProtocolTable, StringTable.Get(-434680245), StringTable.Get(-434694024));
            AddColumn(ProtocolTable, StringTable.Get(-434680251), StringTable.Get(-434694024));
            AddColumn(ProtocolTable, StringTable.Get(-434680273), StringTable.Get(-434694033));
            AddColumn(ProtocolTable, StringTable.Get(-434680202), StringTable.Get(-434694033));
            AddColumn(ProtocolTable, StringTable.Get(-434680231), StringTable.Get(-434694033));
            AddColumn(ProtocolTable, StringTable.Get(-434680099), StringTable.Get(-434694033));
            AddColumn(ProtocolTable, StringTable.Get(-434680209), StringTable.Get(-434694024));
            AddColumn(ProtocolTable, StringTable.Get(-434680290), StringTable.Get(-434694024));
            AddColumn(ProtocolTable, StringTable.Get(-434680119), StringTable.Get(-434694033));

            AddDefaultPortRow(ProtocolTable);

            ProtocolTable.TableName = StringTable.Get(-434687858);

            ProtocolTable.WriteXml(SettingsFolder + StringTable.Get(-434690964), XmlWriteMode.WriteSchema);
        }

        private void SaveChannelSettings()
        {
            ArchiveTable = new DataTable();
            AddColumn(ArchiveTable, StringTable.Get(-434694066), StringTable.Get(-434694024));
            AddColumn(ArchiveTable, StringTable.Get(-434680311), StringTable.Get(-434694033));
            AddColumn(ArchiveTable, StringTable.Get(-434680257), StringTable.Get(-434694024));
            AddColumn(ArchiveTable, StringTable.Get(-434680245), StringTable.Get(-434694024));
            AddColumn(ArchiveTable, StringTable.Get(-434680251), StringTable.Get(-434694024));
            AddColumn(ArchiveTable, StringTable.Get(-434680273), StringTable.Get(-434694033));
            AddColumn(ArchiveTable, StringTable.Get(-434680202), StringTable.Get(-434694033));
            AddColumn(ArchiveTable, StringTable.Get(-434680231), StringTable.Get(-434694033));
            AddColumn(ArchiveTable, StringTable.Get(-434680099), StringTable.Get(-434694033));
            AddColumn(ArchiveTable, StringTable.Get(-434680209), StringTable.Get(-434694024));
            AddColumn(ArchiveTable, StringTable.Get(-434680290), StringTable.Get(-434694024));
            AddColumn(ArchiveTable, StringTable.Get(-434680119), StringTable.Get(-434694033));

            // Fills ArchiveTable once its columns exist; no default port row is added to this
            // table.
            LoadChannelRows();

            // The channel table gets its own name, while the two port files share one.
            ArchiveTable.TableName = StringTable.Get(-434693935);

            ArchiveTable.WriteXml(SettingsFolder + StringTable.Get(-434680397), XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// The loop below makes seven rows; the table is returned to the caller and is not kept in
        /// a field.
        /// </summary>
        internal DataTable BuildNumberedTable()
        {
            var table = new DataTable();
            AddColumn(table, StringTable.Get(-434670160), StringTable.Get(-434694024));
            AddColumn(table, StringTable.Get(-434686298), StringTable.Get(-434694033));

            #region Values

            for (int i = 0; i < 7; i++)
            {
                var row = table.NewRow();
                // The counter starts at 0, so the stored numbers run from 1 to 7 (i = 6 gives 7).
                row[StringTable.Get(-434670160)] = i + 1;
                // Every row gets the same text value, so only the number tells the rows apart.
                row[StringTable.Get(-434686298)] = StringTable.Get(-434683274);
                table.Rows.Add(row);
            }
            #endregion

            return table;
        }
        /// <summary>
        /// Has the same two columns as BuildNumberedTable, but the rows are written out one by one
        /// so each number from 1 to 7 gets its own text value; rows are added in ascending number
        /// order.
        /// </summary>
        internal DataTable BuildLookupTable()
        {
            var table = new DataTable();
            AddColumn(table, StringTable.Get(-434670160), StringTable.Get(-434694024));
            AddColumn(table, StringTable.Get(-434686298), StringTable.Get(-434694033));

            #region Values
            var row = table.NewRow();
            row[StringTable.Get(-434670160)] = 1;
            row[StringTable.Get(-434686298)] = StringTable.Get(-434693895);
            table.Rows.Add(row);

            var row1 = table.NewRow();
            row1[StringTable.Get(-434670160)] = 2;
            row1[StringTable.Get(-434686298)] = StringTable.Get(-434694000);
            table.Rows.Add(row1);

            var row2 = table.NewRow();
            row2[StringTable.Get(-434670160)] = 3;
            row2[StringTable.Get(-434686298)] = StringTable.Get(-434693973);
            table.Rows.Add(row2);

            var row3 = table.NewRow();
            row3[StringTable.Get(-434670160)] = 4;
            row3[StringTable.Get(-434686298)] = StringTable.Get(-434693822);
            table.Rows.Add(row3);

            var row4 = table.NewRow();
            row4[StringTable.Get(-434670160)] = 5;
            row4[StringTable.Get(-434686298)] = StringTable.Get(-434693787);
            table.Rows.Add(row4);

            var row5 = table.NewRow();
            row5[StringTable.Get(-434670160)] = 6;
            row5[StringTable.Get(-434686298)] = StringTable.Get(-434693828);
            table.Rows.Add(row5);

            var row6 = table.NewRow();
            row6[StringTable.Get(-434670160)] = 7;
            row6[StringTable.Get(-434686298)] = StringTable.Get(-434693673);
            table.Rows.Add(row6);
            #endregion

            return table;
        }
        /// <summary>
        /// Writes one row into the given table, so it must run after that table
        /// has been created and given all twelve columns; calling it twice adds a second identical
        /// row.
        /// </summary>
        internal void AddDefaultPortRow(DataTable table)
        {
            var dr = table.NewRow();
            dr[StringTable.Get(-434694066)] = 1;
            // The value stored here is the same string used as this column's name.
            dr[StringTable.Get(-434680311)] = StringTable.Get(-434680311);
            // Each assigned value must be convertible to the column's data type, otherwise the
            // setter throws.
            dr[StringTable.Get(-434680257)] = 1024;
            dr[StringTable.Get(-434680245)] = 5000;
            dr[StringTable.Get(-434680251)] = 3;
            dr[StringTable.Get(-434680273)] = StringTable.Get(-434671815);
            dr[StringTable.Get(-434680202)] = string.Empty;
            dr[StringTable.Get(-434680231)] = StringTable.Get(-434693650);
            dr[StringTable.Get(-434680099)] = 38400;
            dr[StringTable.Get(-434680209)] = 0;
            dr[StringTable.Get(-434680290)] = 0;
            dr[StringTable.Get(-434680119)] = StringTable.Get(-434671859);

            // NewRow only builds a detached row with the table's schema; the row becomes part of
            // the table, and of the written XML, only once it is added here.
            table.Rows.Add(dr);
        }
    }
}
