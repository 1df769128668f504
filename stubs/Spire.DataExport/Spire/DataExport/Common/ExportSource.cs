// Stand-in for the Spire.DataExport library (Spire.DataExport.Common.ExportSource): where the exported rows come from.
namespace Spire.DataExport.Common
{
    public enum ExportSource
    {
        DataTable,
        SqlCommand,
        ListView,
    }
}
