// Stand-in for the Spire.DataExport library (Spire.DataExport.Common.TextExport): an export to a plain text file.
namespace Spire.DataExport.Common
{
    public abstract class TextExport : FormatTextExport
    {
    }
}
