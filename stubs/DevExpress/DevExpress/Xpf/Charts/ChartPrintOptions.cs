// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.ChartPrintOptions): how the chart is printed.
namespace DevExpress.Xpf.Charts
{
    public class ChartPrintOptions
    {
        public PrintSizeMode SizeMode { get; set; }
    }
}
