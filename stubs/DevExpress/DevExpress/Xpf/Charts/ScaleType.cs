// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.ScaleType): how series arguments are scaled.
namespace DevExpress.Xpf.Charts
{
    public enum ScaleType
    {
        Auto,
        Qualitative,
        Numerical,
        DateTime,
    }
}
