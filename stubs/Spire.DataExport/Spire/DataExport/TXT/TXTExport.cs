// Stand-in for the Spire.DataExport library (Spire.DataExport.TXT.TXTExport): writes the table to a text file: a header line of column names, then one tab-separated line a row.
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Spire.DataExport.Common;

namespace Spire.DataExport.TXT
{
    public class TXTExport : TextExport
    {
        public override void SaveToFile(string fileName)
        {
            using (StreamWriter writer = new StreamWriter(fileName, false, Encoding.UTF8))
            {
                writer.WriteLine(string.Join("\t", DataTable.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
                foreach (DataRow row in DataTable.Rows)
                    writer.WriteLine(string.Join("\t", row.ItemArray.Select(v => Formatuj(v, null))));
            }
        }
    }
}
