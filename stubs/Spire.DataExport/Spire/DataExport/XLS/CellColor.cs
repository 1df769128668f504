// Stand-in for the Spire.DataExport library (Spire.DataExport.XLS.CellColor): the colours of cell fonts.
namespace Spire.DataExport.XLS
{
    public enum CellColor
    {
        Black,
        Blue,
        Red,
        Green,
    }
}
