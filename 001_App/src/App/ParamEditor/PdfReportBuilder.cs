using System.Collections.Generic;
using System.Data;
using DevExpress.XtraReports.UI;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name (the other programs' reports, DeviceReport and
    // ConfigurationReport, are bound to their own MainWindow): its plainest working form, read off
    // its caller ExportReportToPdf. The report prints the settings' lines, else the table's rows,
    // one line each, else the tree's report (BuildParameterReport, as the shell's report windows
    // show it); with none of them it is not valid and writes nothing.
    public sealed class PdfReportBuilder : XtraReport
    {
        internal bool IsValid;

        public PdfReportBuilder(MainWindow owner, DataTable table, AppConstants.ExportSettings settings, TreeStructure tree)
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
            else if (tree != null)
            {
                // An editor opened from a file has no module list read from a device: the tree's
                // own module configuration stands for it in this report, without becoming the
                // shell's module list; a tree with no hardware object has no modules.
                lines.Add(owner.BuildParameterReport(tree, owner.ParameterTable ?? new ModuleList(tree.ZarizeniHW?.KonfiguraceModulu ?? new MODULYINFO())));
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
