/*
 * Adds screens to the main window as tabs and turns instrument data from a TreeStructure into
 * report text, table column headings and mail drafts. The header lines from BuildReportHeader and
 * the unit-labelled columns from AddUnitsToColumns feed exports such as ExportToXls. The newest
 * .txt report in ExportFolder is checked by HasContent and cut into sections by FindSectionText
 * before being opened as a mailto draft. The licence checks all branch on the same jeTovarniKlic
 * flag: CheckFactoryFlag picks which SettingsTable column to read, and OnFactoryKeyCheck decides
 * whether the licence window opens.
 */
using CommonCore;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using System.IO;
using Spire.DataExport.XLS;
using Spire.DataExport.Common;
using System.Windows.Media;
using CommonCore.Properties;
using Microsoft.Win32;

namespace App
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public sealed partial class MainWindow : Window
    {
        #region Instance functions

        /// <summary>
        /// Renames columns of the given table in place and returns that same instance. Every column
        /// is compared with every object in tree.ListOfAll(), so the cost grows with columns times
        /// objects. For each object the unit starts as sKližte. An ANALOGDATA unit type replaces it
        /// unless that type is 0xFF. A non-empty VELICINAJEDNDESETINYDATA Jednotky replaces it too.
        /// Example: a column "P1" and a heading "P1" with unit "bar" become "P1 [bar]".
        /// </summary>
        internal DataTable AddUnitsToColumns(DataTable table, TreeStructure tree)
        {
            OBJEKTDATA prm = null;
            string headingji2 = string.Empty, jednji2 = string.Empty;
            for (int i = 0; i < table.Columns.Count; i++)
            {
                foreach (OBJEKTDATA jji2 in tree.ListOfAll())
                {
                    prm = jji2;
                    headingji2 = string.Empty;
                    jednji2 = CommonCore.Properties.Resources.sKližte;
                    if (prm is OBJEKTCISLODATA)
                        headingji2 = CommonCore.CommonParam.dejNazevOznaceni((OBJEKTCISLODATA)prm);

                    if (prm is ANALOGDATA)
                    {
                        // unchecked (byte)-1 is 255 here.
                        if ((byte)((ANALOGDATA)prm).TypJednotky != unchecked ((byte)-1))
                            jednji2 = ResourceString.GetJednotky(((ANALOGDATA)prm).TypJednotky);
                    }

                    if (prm is VELICINAJEDNDESETINYDATA)
                    {
                        jednji2 = ((VELICINAJEDNDESETINYDATA)prm).Jednotky;
                        if (jednji2 == string.Empty)
                            jednji2 = CommonCore.Properties.Resources.sKližte;

                    }

                    // Only OBJEKTCISLODATA objects get a heading, so other objects never rename a
                    // column.
                    if (headingji2 != string.Empty)
                    {
                        // An exact match, or the sJednotky-prefixed form, renames any object's
                        // column. The looser substring match applies only to analog objects.
                        if ((table.Columns[i].ColumnName == headingji2 || table.Columns[i].ColumnName == CommonCore.Properties.Resources.sJednotky + headingji2))
                            table.Columns[i].ColumnName += " [" + jednji2 + "]";
                        else if (headingji2.Contains(table.Columns[i].ColumnName) && prm is ANALOGDATA)
                            table.Columns[i].ColumnName += " [" + jednji2 + "]";
                    }
                }
            }
            return table;
        }
        /// <summary>
        /// Returns an empty list when tree is null. Otherwise the system lines are framed by two
        /// blank lines before and after.
        /// </summary>
        internal List<string> BuildReportHeader(TreeStructure tree)
        {
            List<string> lines = new List<string>();
            if (tree != null)
            {
                lines.Add(string.Empty);
                lines.Add(string.Empty);
                lines.Add(CommonCore.Properties.Resources.sSystem);
                lines.Add(CommonCore.Properties.Resources.sIdentifikaceStanice + Localization.Separator + tree.SystemData.NazevStanice);
                lines.Add(CommonCore.Properties.Resources.sVyrobniC + Localization.Separator + tree.ConstParam.VyrobniCisloPristrojeText);
                lines.Add(CommonCore.Properties.Resources.sZarizeni + Localization.Separator + CommonCore.CommonParam.dejNazevSystemuBezAdresy(tree));
                lines.Add(CommonCore.Properties.Resources.sCas + Localization.Separator + CommonCore.Properties.Resources.sExport + Localization.Separator + FormatTime(DateTime.Now));
                string hh = string.Empty;
                try
                {
                    // Substring(0, 2) throws when the serial text is shorter than two characters,
                    // for example "7". The catch then puts sNenalezeno in its place.
                    hh = tree.ConstParam.VyrobniCisloPristrojeText.Substring(0, 2);
                }
                catch
                {
                    hh = CommonCore.Properties.Resources.sNenalezeno;
                }
                lines.Add(CommonCore.Properties.Resources.sRokVyroby + Localization.SeparatorHorizontal + hh);

                lines.Add(string.Empty);
                lines.Add(string.Empty);
            }
            return lines;
        }
        /// <summary>
        /// True when every byte is 0 or 255. All returns true for an empty array.
        /// </summary>
        internal bool CheckBytesPrimary(byte[] data) => data.All(b => b == 255 || b == 0);

        /// <summary>
        /// True when no byte is below 0x20. An empty array also passes.
        /// </summary>
        internal bool CheckBytesSecondary(byte[] data) => data.All(b => b >= 0x20);

        /// <summary>
        /// Collects the transducers whose serial number appears both in the module list and in the
        /// tree but whose addresses differ. Only modules whose ModuleName contains sVigilantPMT
        /// are checked, and a null ModuleName is skipped. Returns the heading plus all entries, or
        /// an empty string when no mismatch is found.
        /// </summary>
        internal string BuildTransducerErrorMessage(TreeStructure tree, ModuleEntry[] modules)
        {
            string transducery = string.Empty;
            string hlavicka = CommonCore.Properties.Resources.sTransducers + Localization.Separator + CommonCore.Properties.Resources.sChyba + Localization.Separator + CommonCore.Properties.Resources.sAdresa + Localization.SeparatorHorizontal;
            for (int i = 0; i < modules.Length; i++)
            {
                if (modules[i].ModuleName != null && modules[i].ModuleName.Contains(CommonCore.Properties.Resources.sVigilantPMT))
                {
                    // Only the direct children of tree.Nodes[0] are searched, so that node must
                    // exist.
                    for (int j = 0; j < tree.Nodes[0].Nodes.Count; j++)
                    {
                        if (Enums.In(tree.Nodes[0].Nodes[j].Tag.Typ, new Enums.TYP[] { Enums.TYP.TlakElgPlyn, Enums.TYP.TlakElg }))
                        {
                            TLAKELGASDATA tlak = (TLAKELGASDATA)tree.Nodes[0].Nodes[j].Tag;
                            if (tlak.VyrobniCislo == modules[i].SerialNo && ((DISPLAYDATA)tlak).Adresa != modules[i].Address)
                            {
                                transducery += Localization.SeparatorHorizontal + CommonCore.Properties.Resources.sVyrobniC + Localization.Separator + tlak.VyrobniCislo;
                                transducery += Localization.SeparatorHorizontal + CommonCore.Properties.Resources.sAdresa + Localization.Separator + CommonCore.Properties.Resources.sParametry + Localization.Separator + ((DISPLAYDATA)tlak).Adresa;
                                transducery += Localization.SeparatorHorizontal + CommonCore.Properties.Resources.sAdresa + Localization.Separator + CommonCore.Properties.Resources.sTransducer + Localization.Separator + modules[i].Address + Localization.SeparatorHorizontal;
                                // Stops after the first mismatching tree node for this module, so
                                // one module yields at most one three-line entry.
                                break;
                            }
                        }
                    }
                }
            }
            if (transducery != string.Empty)
                return hlavicka + transducery;
            return string.Empty;
        }

        /// <summary>
        /// The style and header-template keys are the application name plus a suffix. FindResource
        /// throws when a key is missing, and the as casts give null when the resource has another
        /// type. The tab keeps the window in Tag and shows its Content.
        /// </summary>
        internal void AddTab(string header, string name, Window window)
        {
            TabItem tab = new TabItem();
            tab.Header = header;
            tab.Name = name;
            tab.Style = (FindResource(Localization.GetApplicationName() + "_" + "mainTabItem") as Style);
            tab.HeaderTemplate = MainTabControl.FindResource(Localization.GetApplicationName() + "_" + "ikonaSekce") as DataTemplate;
            tabItems.Add(tab);
            MainTabControl.Items.Add(tab);
            tab.Tag = window;
            tab.Content = window.Content;
            // Selects the tab at the index given by OpenedTabCount.
            MainTabControl.SelectedIndex = OpenedTabCount;
        }

        /// <summary>
        /// typeName has to be a name Type.GetType can resolve, such as "System.Int32", or a
        /// hidden-string type name of DisplayMode.ColumnTypes (any other gives object).
        /// </summary>
        internal void AddColumn(DataTable table, string columnName, string typeName)
        {
            DataColumn column = new DataColumn();
            Type hiddenType;
            column.DataType = Type.GetType(typeName) ?? (DisplayMode.ColumnTypes.TryGetValue(typeName, out hiddenType) ? hiddenType : typeof(object));
            column.ColumnName = columnName;
            table.Columns.Add(column);
        }

        #endregion
        /// <summary>
        /// Only .txt files are considered, newest by CreationTime first, and only files[0] is read.
        /// The serial-number section is used unless the device section is non-empty and shorter.
        /// Text over 6000 characters falls back to the alarm section after a warning.
        /// </summary>
        private void OpenLatestReport(object sender, RoutedEventArgs e)
        {
            IEnumerable<FileInfo> dir = (new DirectoryInfo(this.ExportFolder)).EnumerateFiles().Where(p => p.Extension == ".txt");
            var files = dir.OrderByDescending(f => f.CreationTime).ToArray();
            if (this.HasContent(files))
            {
                string vysl = string.Empty, vysledkiZaznamu = string.Empty;
                string[] lines1 = File.ReadAllLines(files[0].FullName);
                vysl = this.FindSectionText(lines1, CommonCore.Properties.Resources.sVyrobniC);
                vysledkiZaznamu = this.FindSectionText(lines1, CommonCore.Properties.Resources.sZarizeni);
                if (vysledkiZaznamu.Length > 0 && vysledkiZaznamu.Length < vysl.Length)
                {
                    vysl = vysledkiZaznamu;
                }

                if (vysl.Length > 6000)
                {
                    this.ShowMessage("Vyskytla se neobvykle vysoka chyba v hodnotách.\n\nData jsou pravděpodobně neuplná a analýza v Interpretu bude nutné ověřit!");
                    vysl = this.FindSectionText(lines1, CommonCore.Properties.Resources.sReportExeAlarm);
                }

                // The section text is appended to the sMailTo prefix and started as a process,
                // which opens the default handler for the link.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(CommonCore.Properties.Resources.sMailTo + vysl) { UseShellExecute = true });
            }
        }

        /// <summary>
        /// Finds the last line containing key and, from that line to the end of the file, takes the
        /// text two characters past the first separator on every line that has a separator. Each
        /// piece gets "%0d%0a", a URL-encoded line break for the mail body. Returns an empty string
        /// when key is absent. Every occurrence of sCas is removed from the result.
        /// </summary>
        private string FindSectionText(string[] lines, string key)
        {
            int ind = -1;
            string vysl = string.Empty;
            for (int i = lines.Length - 1; i >= 0; i--)
            {
                if (lines[i].Contains(key))
                {
                    ind = i;
                    break;
                }
            }
            if (ind >= 0)
            {
                for (int i = ind; i < lines.Length; i++)
                {
                    if (lines[i].Contains(Localization.Separator))
                    {
                        vysl += lines[i].Substring(lines[i].IndexOf(Localization.Separator) + 2) + "%0d%0a";
                    }
                }
            }
            vysl = vysl.Replace(CommonCore.Properties.Resources.sCas, string.Empty);
            return vysl;
        }

        /// <summary>
        /// Shows sNeobsahujeData and returns false for an empty list or a zero-length first file.
        /// Files after the first are not examined.
        /// </summary>
        internal bool HasContent(FileInfo[] files)
        {
            if (files.Length == 0)
            {
                this.ShowMessage(CommonCore.Properties.Resources.sNeobsahujeData);
            }
            else
            {
                if (new FileInfo(files[0].FullName).Length == 0)
                {
                    this.ShowMessage(CommonCore.Properties.Resources.sNeobsahujeData);
                }
                else
                {
                    return true;
                }

            }
            return false;
        }


        /// <summary>
        /// Reads row 0 of SettingsTable through GetIntField, so a missing column reads 0. The column is
        /// sSABSetup when jeTovarniKlic is set and sSetup otherwise. Any non-zero value means true.
        /// </summary>
        internal bool CheckFactoryFlag()
        {
            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
            {
                if (GetIntField(CommonCore.Properties.Resources.sSABSetup) != 0)
                    return true;
            }
            else
            {
                if (GetIntField(CommonCore.Properties.Resources.sSetup) != 0)
                    return true;
            }
            return false;
        }

        private void OnFactoryKeyCheck(object sender, RoutedEventArgs e)
        {
            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
                this.ShowLicenseWindow();
            else
                this.ShowMessage(CommonCore.Properties.Resources.sDodejteKlic);
        }

        /// <summary>
        /// The invariant culture is active while the workbook is built and saved, and passing null
        /// afterwards resets it. The font settings are assigned after ConfigureExport, so they
        /// override any of the same properties it sets.
        /// </summary>
        internal void ExportToXls(DataTable table, string fileName)
        {
            CultureHelper.nastavCulture(CultureInfo.InvariantCulture);
            WorkSheet wsZaznam = new WorkSheet();
            wsZaznam.DataTable = table;
            wsZaznam.DataSource = ExportSource.DataTable;
            wsZaznam.StartDataCol = 0;
            wsZaznam.AutoFitColWidth = true;
            CellExport exp = new CellExport();
            exp.AutoFitColWidth = true;
            this.ConfigureExport(exp);
            exp.SheetOptions.AggregateFormat.Font.Name = CommonCore.Properties.Resources.sTusExtra17b;
            exp.SheetOptions.CustomDataFormat.Font.Name = CommonCore.Properties.Resources.sTusExtra17b;
            exp.SheetOptions.DefaultFont.Name = CommonCore.Properties.Resources.sTusExtra17b;
            exp.SheetOptions.FooterFormat.Font.Name = CommonCore.Properties.Resources.sTusExtra17b;
            exp.SheetOptions.HeaderFormat.Font.Name = CommonCore.Properties.Resources.sTusExtra17b;
            exp.SheetOptions.HyperlinkFormat.Font.Color = CellColor.Blue;
            exp.SheetOptions.HyperlinkFormat.Font.Name = CommonCore.Properties.Resources.sTusExtra17b;
            exp.SheetOptions.HyperlinkFormat.Font.Underline = XlsFontUnderline.Single;
            exp.SheetOptions.NoteFormat.Alignment.Horizontal = Spire.DataExport.XLS.HorizontalAlignment.Center;
            exp.SheetOptions.NoteFormat.Alignment.Vertical = Spire.DataExport.XLS.VerticalAlignment.Top;
            exp.SheetOptions.NoteFormat.Font.Bold = true;
            exp.SheetOptions.NoteFormat.Font.Name = CommonCore.Properties.Resources.sTušExtra17b;
            exp.SheetOptions.NoteFormat.Font.Size = 8f;
            exp.SheetOptions.TitlesFormat.Font.Bold = true;
            exp.SheetOptions.TitlesFormat.Font.Name = CommonCore.Properties.Resources.sTusExtra17b;
            // With ActionType.None the file is only written and nothing is done with it
            // afterwards.
            exp.ActionAfterExport = ActionType.None;

            exp.Sheets.Add(wsZaznam);
            // The culture is reset even when saving throws, for example on a locked file.
            try
            {
                exp.SaveToFile(fileName);
            }
            finally
            {
                CultureHelper.nastavCulture(null);
            }
        }
    }
}
