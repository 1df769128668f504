// Stand-in for the DevExpress XtraPrinting library (DevExpress.XtraPrinting.ImageAlignment): where a picture stands in its box.
namespace DevExpress.XtraPrinting
{
    public enum ImageAlignment
    {
        Default,
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight,
    }
}
