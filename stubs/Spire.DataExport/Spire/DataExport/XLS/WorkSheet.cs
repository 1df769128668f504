// Stand-in for the Spire.DataExport library (Spire.DataExport.XLS.WorkSheet): one sheet: single cells, then the table below the header rows.
using System.Collections.Generic;
using System.Data;
using Spire.DataExport.Common;

namespace Spire.DataExport.XLS
{
    public class WorkSheet
    {
        internal readonly Dictionary<int, int> SirkySloupcu = new Dictionary<int, int>();

        public WorkSheet()
        {
            Cells = new CellCollection();
        }

        public CellCollection Cells { get; private set; }
        public DataTable DataTable { get; set; }
        public ExportSource DataSource { get; set; }
        public int StartDataCol { get; set; }
        public int HeaderRows { get; set; }
        public bool AutoFitColWidth { get; set; }
        public string SheetName { get; set; }

        /// <summary>Sets the width of a column (from 0) in characters.</summary>
        public void SetColumnWidth(ushort col, int width)
        {
            SirkySloupcu[col] = width;
        }
    }
}
