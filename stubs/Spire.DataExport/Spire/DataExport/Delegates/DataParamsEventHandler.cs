// Stand-in for the Spire.DataExport library (Spire.DataExport.Delegates.DataParamsEventHandler): the handler of CellExport.GetDataParams.
namespace Spire.DataExport.Delegates
{
    public delegate void DataParamsEventHandler(object sender, Spire.DataExport.EventArgs.DataParamsEventArgs e);
}
