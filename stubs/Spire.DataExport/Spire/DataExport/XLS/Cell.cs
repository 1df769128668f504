// Stand-in for the Spire.DataExport library (Spire.DataExport.XLS.Cell): a cell written at a column and row (both from 1).
namespace Spire.DataExport.XLS
{
    public class Cell
    {
        public Cell(ushort col, ushort row, object value)
        {
            Col = col;
            Row = row;
            Value = value;
        }

        public ushort Col { get; private set; }
        public ushort Row { get; private set; }
        public object Value { get; set; }
        public CellFormat Format { get; private set; } = new CellFormat();
    }
}
