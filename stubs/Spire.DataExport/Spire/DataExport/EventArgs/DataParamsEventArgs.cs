// Stand-in for the Spire.DataExport library (Spire.DataExport.EventArgs.DataParamsEventArgs): asks the caller for the format text of one column.
namespace Spire.DataExport.EventArgs
{
    public class DataParamsEventArgs : System.EventArgs
    {
        public DataParamsEventArgs(int col)
        {
            Col = col;
        }

        public int Col { get; private set; }
        public string FormatText { get; set; }
    }
}
