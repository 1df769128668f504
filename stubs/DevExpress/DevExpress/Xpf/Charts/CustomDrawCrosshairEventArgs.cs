// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.CustomDrawCrosshairEventArgs): the crosshair entries handed to CustomDrawCrosshair.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Xpf.Charts
{
    public class CustomDrawCrosshairEventArgs : EventArgs
    {
        public CustomDrawCrosshairEventArgs()
        {
            CrosshairElementGroups = new List<CrosshairElementGroup>();
        }

        public List<CrosshairElementGroup> CrosshairElementGroups { get; private set; }

        public List<CrosshairElement> CrosshairElements
        {
            get { return CrosshairElementGroups.SelectMany(g => g.CrosshairElements).ToList(); }
        }
    }
}
