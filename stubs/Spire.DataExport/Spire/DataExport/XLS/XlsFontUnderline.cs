// Stand-in for the Spire.DataExport library (Spire.DataExport.XLS.XlsFontUnderline): how a cell font is underlined.
namespace Spire.DataExport.XLS
{
    public enum XlsFontUnderline
    {
        None,
        Single,
        Double,
    }
}
