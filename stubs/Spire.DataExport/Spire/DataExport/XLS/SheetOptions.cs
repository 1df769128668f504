// Stand-in for the Spire.DataExport library (Spire.DataExport.XLS.SheetOptions): the formats of the parts of a sheet.
namespace Spire.DataExport.XLS
{
    /// <summary>
    /// This stub's export never reads these, while Spire.DataExport styles sheet parts with them.
    /// </summary>
    public class SheetOptions
    {
        public XlsFont DefaultFont { get; private set; } = new XlsFont();
        public CellFormat AggregateFormat { get; private set; } = new CellFormat();
        public CellFormat CustomDataFormat { get; private set; } = new CellFormat();
        public CellFormat FooterFormat { get; private set; } = new CellFormat();
        public CellFormat HeaderFormat { get; private set; } = new CellFormat();
        public CellFormat HyperlinkFormat { get; private set; } = new CellFormat();
        public CellFormat TitlesFormat { get; private set; } = new CellFormat();
        public CellFormat NoteFormat { get; private set; } = new CellFormat();
    }
}
