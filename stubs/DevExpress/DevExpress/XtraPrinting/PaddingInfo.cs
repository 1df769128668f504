// Stand-in for the DevExpress XtraPrinting library (DevExpress.XtraPrinting.PaddingInfo): the padding of a report control.
namespace DevExpress.XtraPrinting
{
    public struct PaddingInfo
    {
        public PaddingInfo(int left, int right, int top, int bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
            Dpi = 100f;
        }

        public PaddingInfo(int left, int right, int top, int bottom, float dpi) : this(left, right, top, bottom)
        {
            Dpi = dpi;
        }

        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
        public float Dpi { get; set; }
    }
}
