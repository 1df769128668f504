using System;
using System.Data;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.Resources
{
    /// <summary>
    /// The battery-consumption list of an archive table that ArchiveWindow's CSV button shows
    /// (written from that caller; the Configuration program's ArchiveReportBuilder is the same
    /// report, called at the same place in the same order: FindInputColumnIndex, then the header
    /// and the rows of its ShowConsumptionDialog). GetColumnCount finds the column of the battery
    /// input, WriteHeader opens the four-column ExportDialog with its captions, WriteRows adds a
    /// line for each change of the battery level (the time, the level and the consumption since
    /// the previous change) and shows the dialog. Only E3 devices are reported.
    /// </summary>
    internal sealed class ArchiveImporter
    {
        // Scales the consumption; the Configuration program's report uses the same default.
        internal double TariffPercent = 14d;

        private readonly MainWindow mainWindow;

        private DataTable table;

        private ExportDialog dialog;

        internal ArchiveImporter(MainWindow owner)
        {
            mainWindow = owner;
        }

        internal void SetTable(DataTable source)
        {
            table = source;
        }

        /// <summary>
        /// The first column named after the analog input that holds the battery capacity, or
        /// named as the diagnostic battery column; 0 when none matches.
        /// </summary>
        internal int GetColumnCount(ArchiveStructure archive, DataTable source)
        {
            int input = ((OBJEKTDATA)archive.treeStructure.ZarizeniHW).AttribZarizeni.KapacitaBaterie;
            string inputName = string.Empty;
            foreach (TreeNodeStructure node in ((OBJEKTDATA)archive.treeStructure.ZarizeniHW).OwnerTreeNodeStructure.Nodes)
            {
                if (node.Tag is ANALOGDATA && ((ANALOGDATA)node.Tag).Vstup == input)
                {
                    inputName = ((OBJEKTCISLODATA)node.Tag).Nazev;
                    break;
                }
            }
            string diagnosticName = Telves.Comms.Core.ResourceString.GetString(Telves.Comms.Core.Constants.TxtPoleDiagnosticsE3Pom[Telves.Comms.Core.Enums.DIAGNOSTIC_MODE_E3.DEFAULT_MODE]);
            for (int c = 0; c < source.Columns.Count; c++)
            {
                if ((inputName.Length > 0 && source.Columns[c].ColumnName.Contains(inputName)) || source.Columns[c].ColumnName == diagnosticName)
                {
                    return c;
                }
            }
            return 0;
        }

        internal void WriteHeader(ArchiveStructure archive, DataRowCollection rows, int valueColumn)
        {
            dialog = null;
            if (CommonCore.CommonParam.jeKosnt_E3(archive.treeStructure.ConstParam))
            {
                dialog = new ExportDialog(mainWindow);
                dialog.HeaderLabel.Content = CommonCore.Properties.Resources.sSpotreba + " (" + TariffPercent.ToString() + ")";
                dialog.FirstColumnText.Text += CommonCore.Properties.Resources.sDatumCas + "\r\n";
                dialog.SecondColumnText.Text += CommonCore.Properties.Resources.sHodnota + "\r\n";
                dialog.ThirdColumnText.Text += CommonCore.Properties.Resources.sSpotreba + "\r\n";
            }
        }

        internal void WriteRows(ArchiveStructure archive, DataRowCollection rows, int valueColumn)
        {
            if (dialog == null)
            {
                return;
            }
            if (rows.Count <= 1)
            {
                mainWindow.ShowStatusMessage(CommonCore.Properties.Resources.sNenalezeno);
            }
            DateTime lastChange = default(DateTime);
            for (int i = 1; i < rows.Count; i++)
            {
                double previous = Convert.ToDouble(rows[i - 1][valueColumn]);
                double current = Convert.ToDouble(rows[i][valueColumn]);
                DateTime time = (DateTime)rows[i][1];
                // Rows with an unchanged level are skipped.
                if (Math.Abs(previous - current) > double.Epsilon)
                {
                    double consumption = Math.Round((previous - current) / 100d * TariffPercent * 1000d, 3);
                    lastChange = time;
                    dialog.FirstColumnText.Text += mainWindow.FormatDate(lastChange) + "\r\n";
                    dialog.SecondColumnText.Text += current.ToString() + "\r\n";
                    dialog.ThirdColumnText.Text += consumption.ToString() + "\r\n";
                }
            }
            dialog.ShowDialog();
        }
    }
}
