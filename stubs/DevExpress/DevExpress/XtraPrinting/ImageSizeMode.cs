// Stand-in for the DevExpress XtraPrinting library (DevExpress.XtraPrinting.ImageSizeMode): how a picture fills its box.
namespace DevExpress.XtraPrinting
{
    public enum ImageSizeMode
    {
        Normal,
        StretchImage,
        ZoomImage,
        Squeeze,
        AutoSize,
        Tile,
    }
}
