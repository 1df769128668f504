// Stand-in for the ChartKit library (ChartKit.MainViewModel): the table a ChartWindow shows; new readings are
// appended to it.
using System.Data;

namespace ChartKit
{
    public class MainViewModel
    {
        public MainViewModel(DataTable table)
        {
            Table = table;
        }

        public DataTable Table { get; private set; }

        /// <summary>Appends the rows of newTable whose columns the shown table has; a first table is taken as it is.</summary>
        public void RefreshNewTable(DataTable newTable)
        {
            if (Table == null)
            {
                Table = newTable;
                return;
            }
            Table.Merge(newTable, true, MissingSchemaAction.Ignore);
        }
    }
}
