// Stand-in for the Spire.DataExport library (Spire.DataExport.XLS.CellAlignment): the alignment of a cell.
namespace Spire.DataExport.XLS
{
    public class CellAlignment
    {
        public HorizontalAlignment Horizontal { get; set; }
        public VerticalAlignment Vertical { get; set; }
    }
}
