// Stand-in for the Spire.DataExport library (Spire.DataExport.XLS.XlsFont): a cell font.
namespace Spire.DataExport.XLS
{
    public class XlsFont
    {
        public string Name { get; set; } = "Arial";
        public float Size { get; set; } = 10;
        public bool Bold { get; set; }
        public CellColor Color { get; set; }
        public XlsFontUnderline Underline { get; set; }
    }
}
