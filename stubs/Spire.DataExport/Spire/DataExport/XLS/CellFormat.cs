// Stand-in for the Spire.DataExport library (Spire.DataExport.XLS.CellFormat): the font and alignment of a cell.
namespace Spire.DataExport.XLS
{
    public class CellFormat
    {
        public XlsFont Font { get; private set; } = new XlsFont();
        public CellAlignment Alignment { get; private set; } = new CellAlignment();
    }
}
