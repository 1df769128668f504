// Stand-in for the DevExpress XtraPrinting library (DevExpress.XtraPrinting.TextAlignment): where text stands in a report control.
namespace DevExpress.XtraPrinting
{
    public enum TextAlignment
    {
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
