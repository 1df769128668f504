// Stand-in for the Spire.DataExport library (Spire.DataExport.XLS.HorizontalAlignment): how text stands across a cell.
namespace Spire.DataExport.XLS
{
    public enum HorizontalAlignment
    {
        General,
        Left,
        Center,
        Right,
    }
}
