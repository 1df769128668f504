// Stand-in for the DevExpress XtraReports.UI library (DevExpress.XtraReports.UI.XRControl): the base of the report controls: text, layout and style values, and child controls.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.XtraReports.UI
{
    public class XRControl : IDisposable
    {
        public XRControl()
        {
            Controls = new XRControlCollection();
            StylePriority = new StylePriority();
        }

        public string Name { get; set; }
        public virtual string Text { get; set; }
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public DevExpress.XtraPrinting.BorderSide Borders { get; set; }
        public DevExpress.XtraPrinting.PaddingInfo Padding { get; set; }
        public DevExpress.XtraPrinting.TextAlignment TextAlignment { get; set; }
        public DevExpress.Utils.PointFloat LocationFloat { get; set; }
        public SizeF SizeF { get; set; }
        public float WidthF { get { return SizeF.Width; } set { SizeF = new SizeF(value, SizeF.Height); } }
        public float HeightF { get { return SizeF.Height; } set { SizeF = new SizeF(SizeF.Width, value); } }
        public bool CanGrow { get; set; }
        public bool CanShrink { get; set; }
        public bool Multiline { get; set; }
        public double Weight { get; set; }
        public string StyleName { get; set; }
        public StylePriority StylePriority { get; private set; }
        public XRControlCollection Controls { get; private set; }

        /// <summary>The lines of text this control gives to a printed page, children included.</summary>
        internal virtual IEnumerable<string> Radky()
        {
            if (!string.IsNullOrEmpty(Text))
                yield return Text;
            foreach (XRControl c in Controls)
                foreach (string r in c.Radky())
                    yield return r;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
