// Stand-in for the Spire.DataExport library (Spire.DataExport.XLS.CellExport): writes its sheets to an Excel 97-2003 (.xls) file through NPOI.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Spire.DataExport.Common;
using Spire.DataExport.Delegates;
using Spire.DataExport.EventArgs;

namespace Spire.DataExport.XLS
{
    public class CellExport : TextExport
    {
        public CellExport()
        {
            Cells = new CellCollection();
            Sheets = new List<WorkSheet>();
            SheetOptions = new SheetOptions();
        }

        public CellCollection Cells { get; private set; }
        public List<WorkSheet> Sheets { get; private set; }
        public SheetOptions SheetOptions { get; private set; }
        public bool AutoFitColWidth { get; set; }

        public event DataParamsEventHandler GetDataParams;

        public Cell AddString(ushort col, ushort row, string text)
        {
            Cell cell = new Cell(col, row, text);
            Cells.Add(cell);
            return cell;
        }

        /// <summary>Writes each sheet (or, with no sheets, the export's own table): its cells, then a row of column names and the rows.</summary>
        public override void SaveToFile(string fileName)
        {
            HSSFWorkbook sesit = new HSSFWorkbook();
            List<WorkSheet> listy = new List<WorkSheet>(Sheets);
            if (listy.Count == 0)
                listy.Add(new WorkSheet { DataTable = DataTable });
            int cislo = 1;
            foreach (WorkSheet list in listy)
                ZapisList(sesit, sesit.CreateSheet(list.SheetName ?? ("Sheet" + cislo++)), list);
            using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                sesit.Write(fs);
        }

        private void ZapisList(HSSFWorkbook sesit, ISheet sheet, WorkSheet list)
        {
            Dictionary<int, int> delky = new Dictionary<int, int>();
            IFont tucne = sesit.CreateFont();
            tucne.IsBold = true;
            ICellStyle tucnyStyl = sesit.CreateCellStyle();
            tucnyStyl.SetFont(tucne);
            foreach (Cell cell in Cells.Cast<Cell>().Concat(list.Cells.Cast<Cell>()).Distinct())
            {
                ICell c = Bunka(sheet, cell.Row - 1, cell.Col - 1, delky, Convert.ToString(cell.Value));
                // Only Bold is taken from a cell's format in this stub, and font name, size,
                // colour, underline and alignment are dropped, whereas Spire.DataExport writes
                // them to the cell.
                if (cell.Format.Font.Bold)
                    c.CellStyle = tucnyStyl;
            }
            DataTable tabulka = list.DataTable;
            if (tabulka != null)
            {
                int radek = list.HeaderRows;
                string[] formaty = new string[tabulka.Columns.Count];
                for (int j = 0; j < tabulka.Columns.Count; j++)
                {
                    DataParamsEventArgs e = new DataParamsEventArgs(j);
                    if (GetDataParams != null)
                        GetDataParams(this, e);
                    formaty[j] = string.IsNullOrEmpty(e.FormatText) ? null : e.FormatText;
                    Bunka(sheet, radek, list.StartDataCol + j, delky, tabulka.Columns[j].ColumnName).CellStyle = tucnyStyl;
                }
                foreach (DataRow row in tabulka.Rows)
                {
                    radek++;
                    for (int j = 0; j < tabulka.Columns.Count; j++)
                    {
                        object hodnota = row[j];
                        bool cislo = formaty[j] == null && (hodnota is int || hodnota is long || hodnota is short || hodnota is byte
                            || hodnota is uint || hodnota is ushort || hodnota is double || hodnota is float || hodnota is decimal);
                        if (cislo)
                            Bunka(sheet, radek, list.StartDataCol + j, delky, null).SetCellValue(Convert.ToDouble(hodnota));
                        else
                            Bunka(sheet, radek, list.StartDataCol + j, delky, Formatuj(hodnota, formaty[j]));
                    }
                }
            }
            foreach (var d in delky)
            {
                int sirka;
                if (list.SirkySloupcu.TryGetValue(d.Key, out sirka))
                    sheet.SetColumnWidth(d.Key, Math.Min(255, sirka) * 256);
                else if (AutoFitColWidth || list.AutoFitColWidth)
                    sheet.SetColumnWidth(d.Key, Math.Min(255, d.Value + 2) * 256);
            }
        }

        private static ICell Bunka(ISheet sheet, int radek, int sloupec, Dictionary<int, int> delky, string text)
        {
            IRow r = sheet.GetRow(radek) ?? sheet.CreateRow(radek);
            ICell c = r.GetCell(sloupec) ?? r.CreateCell(sloupec);
            if (text != null)
            {
                c.SetCellValue(text);
                int delka;
                delky.TryGetValue(sloupec, out delka);
                delky[sloupec] = Math.Max(delka, text.Length);
            }
            return c;
        }
    }
}
