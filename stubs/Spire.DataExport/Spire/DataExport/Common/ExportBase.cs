// Stand-in for the Spire.DataExport library (Spire.DataExport.Common.ExportBase): the base of the exports: the table to write and the file it goes to.
using System.Data;

namespace Spire.DataExport.Common
{
    public abstract class ExportBase
    {
        public ExportSource DataSource { get; set; }
        public DataTable DataTable { get; set; }
        public ActionType ActionAfterExport { get; set; }

        public abstract void SaveToFile(string fileName);
    }
}
