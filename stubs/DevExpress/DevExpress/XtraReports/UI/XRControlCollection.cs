// Stand-in for the DevExpress XtraReports.UI library (DevExpress.XtraReports.UI.XRControlCollection): the child controls of a report control.
using System.Collections.Generic;

namespace DevExpress.XtraReports.UI
{
    public class XRControlCollection : List<XRControl>
    {
    }
}
