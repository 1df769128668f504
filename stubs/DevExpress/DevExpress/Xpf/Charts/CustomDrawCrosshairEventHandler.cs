// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.CustomDrawCrosshairEventHandler): the handler of CustomDrawCrosshair.
namespace DevExpress.Xpf.Charts
{
    public delegate void CustomDrawCrosshairEventHandler(object sender, CustomDrawCrosshairEventArgs e);
}
