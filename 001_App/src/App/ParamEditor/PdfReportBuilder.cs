using System.Collections.Generic;
using System.Data;
using DevExpress.XtraReports.UI;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name (the other programs' reports, DeviceReport and
    // ConfigurationReport, are bound to their own MainWindow): its plainest working form, read off
    // its caller ExportReportToPdf. The report prints the settings' lines, else the table's rows,
    // one line each; with neither it is not valid and writes nothing.
    public sealed class PdfReportBuilder : XtraReport
    {
        internal bool IsValid;

        public PdfReportBuilder(MainWindow owner, DataTable table, AppConstants.ExportSettings settings)
        {
            List<string> lines = new List<string>();
            if (settings != null && settings.Lines != null)
            {
                lines.AddRange(settings.Lines);
            }
            else if (table != null)
            {
                foreach (DataRow row in table.Rows)
                {
                    lines.Add(string.Join("\t", row.ItemArray));
                }
            }
            DetailBand detail = new DetailBand();
            foreach (string line in lines)
            {
                detail.Controls.Add(new XRLabel { Text = line });
            }
            Bands.Add(detail);
            IsValid = lines.Count > 0;
        }
    }
}
