// Stand-in for the DevExpress XtraReports.UI library (DevExpress.XtraReports.UI.XRTableRow): a row of a report table; its text is the cells' text.
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.XtraReports.UI
{
    public class XRTableRow : XRControl
    {
        public XRTableRow()
        {
            Cells = new List<XRTableCell>();
        }

        public List<XRTableCell> Cells { get; private set; }

        internal override IEnumerable<string> Radky()
        {
            yield return string.Join("    ", Cells.SelectMany(c => c.Radky()));
        }
    }
}
