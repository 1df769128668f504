/*
 * Turns recorded status words into a table of named true/false flags, one column per flag and one
 * row per record. Build drives the work: it makes the flag table, prunes columns in that table and
 * in the parameter table, names all three tables, and bundles them into a ReportTables. The input
 * tables are changed in place, not copied.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

internal static class StatusTableBuilder
{
    /// <summary>
    /// Expects parameterTable, statusSource and additionalTable to be non-null. Only parameterTable
    /// and the new status table are pruned; additionalTable is renamed but otherwise left as given.
    /// </summary>
    public static StatusTableBuilder.ReportTables Build(ContentDT content, DataTable parameterTable, DataTable statusSource, DataTable additionalTable)
    {
        StatusTableBuilder.ReportTables reportTables = new StatusTableBuilder.ReportTables();
        // The flag table must be built before it can be pruned on the next lines.
        DataTable statusTable = StatusTableBuilder.CreateStatusBitTable(content, statusSource);
        StatusTableBuilder.RemoveUnusedColumns(parameterTable);
        StatusTableBuilder.RemoveUnusedColumns(statusTable);
        parameterTable.TableName = StringLookup.dje_zR4969SHZ_ejd(-434741746);
        statusTable.TableName = StringLookup.dje_zR4969SHZ_ejd(-434741756);
        additionalTable.TableName = StringLookup.dje_zR4969SHZ_ejd(-434741710);
        reportTables.SetParameterTable(parameterTable);
        reportTables.SetStatusTable(statusTable);
        reportTables.SetAdditionalTable(additionalTable);
        return reportTables;
    }

    /// <summary>
    /// Each source row gets a fresh StatusWord sharing content.constParam. Flag columns are added
    /// the first time a name appears, so a source with no rows yields only the timestamp column.
    /// </summary>
    private static DataTable CreateStatusBitTable(ContentDT content, DataTable source)
    {
        DataTable dataTable = new DataTable();
        dataTable.Columns.Add(StringLookup.dje_zR4969SHZ_ejd(-434668525), typeof(DateTime));
        foreach (object obj in source.Rows)
        {
            DataRow dataRow = (DataRow)obj;
            StatusWord statusWord = new StatusWord(TYPDIAGNOSTIKY.BUHT0)
            {
                ConstParam = content.constParam
            };
            // Column 0 must hold a DateTime, or the cast throws.
            DateTime dateTime = (DateTime)dataRow[0];
            // Column 3 must hold at least two space-separated hex words, or the indexing below
            // throws.
            string[] array = dataRow[3].ToString().Split(new char[]
            {
                ' '
            });
            // The second word goes into w32_0 and the first into w32_1. For "0000000A 00000003",
            // w32_1 becomes 10 and w32_0 becomes 3. Non-hex text throws FormatException, and more
            // than 32 bits throws OverflowException.
            statusWord.w32_0 = Convert.ToUInt32(array[1], 16);
            statusWord.w32_1 = Convert.ToUInt32(array[0], 16);
            foreach (INFORMACEBITUSTATUSU informaceBitusTatusu in statusWord.states)
            {
                string nazevLng = informaceBitusTatusu.NazevLng;
                // The Contains check stops a repeated name from adding a second column. Rows added
                // before a column existed keep DBNull in it.
                bool flag = !dataTable.Columns.Contains(nazevLng);
                if (flag)
                {
                    dataTable.Columns.Add(nazevLng, typeof(bool));
                }
            }
            DataRow dataRow2 = dataTable.NewRow();
            dataRow2[StringLookup.dje_zR4969SHZ_ejd(-434668525)] = dateTime;
            foreach (INFORMACEBITUSTATUSU informaceBitusTatusu2 in statusWord.states)
            {
                // Stav's text must read "True" or "False", or Convert.ToBoolean throws. If two
                // states share a name, the later one wins.
                dataRow2[informaceBitusTatusu2.NazevLng] = Convert.ToBoolean(informaceBitusTatusu2.Stav.ToString());
            }
            dataTable.Rows.Add(dataRow2);
        }
        return dataTable;
    }

    /// <summary>
    /// A column is kept only if at least one row's text equals the looked-up marker string. A
    /// column with the timestamp column's name is always kept. With no rows, every other column
    /// goes.
    /// </summary>
    public static void RemoveUnusedColumns(DataTable table)
    {
        List<DataColumn> list = new List<DataColumn>();
        foreach (object obj in table.Columns)
        {
            DataColumn dataColumn = (DataColumn)obj;
            bool flag = dataColumn.ColumnName == StringLookup.dje_zR4969SHZ_ejd(-434668525);
            if (!flag)
            {
                bool flag2 = false;
                foreach (object obj2 in table.Rows)
                {
                    DataRow dataRow = (DataRow)obj2;
                    // The comparison is on text, so a DBNull cell never matches.
                    bool flag3 = dataRow[dataColumn].ToString() == StringLookup.dje_zR4969SHZ_ejd(-434741720);
                    if (flag3)
                    {
                        flag2 = true;
                        break;
                    }
                }
                bool flag4 = !flag2;
                if (flag4)
                {
                    list.Add(dataColumn);
                }
            }
        }
        // Columns are collected first and removed afterwards, because removing a column while
        // enumerating Columns throws.
        foreach (DataColumn column in list)
        {
            table.Columns.Remove(column);
        }
    }

    public sealed class ReportTables
    {
        private DataTable parameterTable;

        private DataTable statusTable;

        private DataTable additionalTable;

        public DataTable GetParameterTable()
        {
            return this.parameterTable;
        }

        public void SetParameterTable(DataTable value)
        {
            this.parameterTable = value;
        }

        public DataTable GetStatusTable()
        {
            return this.statusTable;
        }

        public void SetStatusTable(DataTable value)
        {
            this.statusTable = value;
        }

        public DataTable GetAdditionalTable()
        {
            return this.additionalTable;
        }

        public void SetAdditionalTable(DataTable value)
        {
            this.additionalTable = value;
        }
    }
}
