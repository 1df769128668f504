// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.CrosshairContentShowMode): where the crosshair shows its content.
namespace DevExpress.Xpf.Charts
{
    public enum CrosshairContentShowMode
    {
        Default,
        Label,
        Legend,
    }
}
