// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.CrosshairElementGroup): the crosshair entries shown together.
using System.Collections.Generic;

namespace DevExpress.Xpf.Charts
{
    public class CrosshairElementGroup
    {
        public CrosshairElementGroup()
        {
            CrosshairElements = new List<CrosshairElement>();
        }

        public List<CrosshairElement> CrosshairElements { get; private set; }
    }
}
