// Stand-in for the Spire.DataExport library (Spire.DataExport.Common.DataFormats): the formats and culture that values are written with.
namespace Spire.DataExport.Common
{
    public class DataFormats
    {
        public string CultureName { get; set; }
        public string DateTime { get; set; } = "g";
        public string Date { get; set; } = "d";
        public string Time { get; set; } = "T";
        public string Float { get; set; } = "G";
        public string Currency { get; set; } = "G";
        public string Integer { get; set; } = "D";
    }
}
