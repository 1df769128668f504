// Stand-in for the Spire.DataExport library (Spire.DataExport.XLS.VerticalAlignment): how text stands down a cell.
namespace Spire.DataExport.XLS
{
    public enum VerticalAlignment
    {
        Top,
        Center,
        Bottom,
    }
}
