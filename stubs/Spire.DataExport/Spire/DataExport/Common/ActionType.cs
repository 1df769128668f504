// Stand-in for the Spire.DataExport library (Spire.DataExport.Common.ActionType): what happens after the file is written; the stand-in opens nothing.
namespace Spire.DataExport.Common
{
    public enum ActionType
    {
        None,
        OpenView,
        Print,
    }
}
