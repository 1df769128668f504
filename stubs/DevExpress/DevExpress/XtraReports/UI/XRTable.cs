// Stand-in for the DevExpress XtraReports.UI library (DevExpress.XtraReports.UI.XRTable): a table of a report.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DevExpress.XtraReports.UI
{
    public class XRTable : XRControl, ISupportInitialize
    {
        public XRTable()
        {
            Rows = new List<XRTableRow>();
        }

        public List<XRTableRow> Rows { get; private set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal override IEnumerable<string> Radky()
        {
            return Rows.SelectMany(r => r.Radky());
        }
    }
}
