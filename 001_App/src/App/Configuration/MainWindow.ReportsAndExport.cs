/*
 * Gathers the main window's report and export helpers: reading a user-area byte block from the
 * first detected device, exporting a chart to PDF and a table to an Excel file, adding units to
 * table column names from a parameter tree, and building text lines and messages from that tree.
 * OpenLatestReport picks the newest archived report file, checks it with HasReportData, condenses
 * one section with ExtractReportSection and opens a mailto link with it. InitializeOnDispatcher
 * runs LoadReportData on the application dispatcher, and ReportBytes is filled only while it is
 * still null. Three query helpers turn QueryTable rows into a list of ids, one value or one
 * concatenated string.
 */
using AHoHASP;
using CommonCore;
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Printing;
using Spire.DataExport.Common;
using Spire.DataExport.XLS;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;
using Cursors = System.Windows.Input.Cursors;
using Style = System.Windows.Style;

namespace App.Configuration
{
    public sealed partial class MainWindow : Window
    {
        /// <summary>
        /// Does nothing unless Je_OEM_Pakistan(OemVersion) holds. Dispatcher.Invoke is synchronous,
        /// so the caller waits until the progress update and LoadReportData have finished.
        /// </summary>
        internal void InitializeOnDispatcher()
        {
            if (PARAM.Je_OEM_Pakistan(OemVersion))
            {
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    RefreshStatusOnUi();
                    LoadProgress.Dispatcher.Invoke(new ActionCallback(() =>
                    {
                        // A Value of 50 against a Maximum of 100 shows the bar half full while the
                        // device is read.
                        LoadProgress.Value = 50;
                        LoadProgress.Maximum = 100.0;
                        StatusLabel.Content = CommonCore.Properties.Resources.sHledam + " " + CommonCore.Properties.Resources.sIR_Hlavice;
                    }), DispatcherPriority.Background);
                    LoadReportData();
                    // Clears the wait cursor after LoadReportData returns. This also covers the
                    // case where no device was found, because LoadReportData leaves the wait
                    // cursor set then.
                    Mouse.OverrideCursor = null;
                });
            }
        }

        /// <summary>
        /// Repeats the Je_OEM_Pakistan check, so a direct call outside InitializeOnDispatcher is
        /// also a no-op for other variants.
        /// </summary>
        internal void LoadReportData()
        {
            if (!PARAM.Je_OEM_Pakistan(OemVersion)) return;
            try
            {
                var cursorDownload = Cursors.Wait;
                Mouse.OverrideCursor = cursorDownload;
                // The device is read only while ReportBytes is null. If no device is listed, it
                // stays null and the next call tries again.
                if (ReportBytes == null)
                {
                    var download = new MainWindow2(this);
                    download.RefreshDevices(true);
                    if (download.DeviceList.Items.Count > 0)
                    {
                        // Only the first listed device is read, whatever the number of devices
                        // found.
                        var serialnumber = ((DeviceInfo3)download.DeviceList.Items[0]).Serial;
                        ReportBytes = download.ReadUserArea(serialnumber);
                        Mouse.OverrideCursor = null;
                    }
                }
            }
            catch (Exception ex)
            {
                Mouse.OverrideCursor = null;
                // Callers receive a plain Exception that carries only the message. The original
                // exception type and stack trace are not passed on.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Prints the chart as one landscape A4 page with 10-unit margins and writes it to
        /// filename.
        /// </summary>
        internal void ExportChartToPdf(string filename, ChartControl control)
        {
            var print = new PrintableControlLink(control)
            {
                Landscape = true,
                Margins = new System.Drawing.Printing.Margins(10, 10, 10, 10),
                PaperKind = System.Drawing.Printing.PaperKind.A4
            };
            // The print options are set before ExportToPdf so that the stretch size mode applies
            // to the written file.
            control.PrintOptions = new ChartPrintOptions
            {
                SizeMode = PrintSizeMode.Stretch
            };

            print.ExportToPdf(filename);

            // The success notice is reached only when ExportToPdf returns normally. An exception
            // skips it.
            NotifyExportResult(filename, CommonCore.Properties.Resources.sPrikazProveden);
        }


        /// <summary>
        /// Any sender other than CollapseButton takes the second branch. That branch lifts the
        /// panel 120 units with a negative top margin and swaps which of the two buttons is
        /// visible.
        /// </summary>
        private void ToggleSidePanel(object sender, RoutedEventArgs e)
        {
            var open = sender == CollapseButton;
            if (open)
            {
                SidePanel.Margin = new Thickness(160, 0, 0, 0);
                CollapseButton.Visibility = Visibility.Collapsed;
                ExpandButton.Visibility = Visibility.Visible;
            }
            else
            {
                SidePanel.Margin = new Thickness(160, -120, 0, 0);
                CollapseButton.Visibility = Visibility.Visible;
                ExpandButton.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// FindResource throws when boxStyle or style names no resource, and that happens before
        /// the title, OEM version and preview fields are set. GetVariantName runs before OemVersion
        /// is assigned, so anything it reads from OemVersion sees the previous value.
        /// </summary>
        internal void ApplyDeviceInfo(string logoImage, string secondaryLogoImage, string backgroundImage, double opacity, string boxStyle,
            string style,
            OEM_Version version, ViewModes.DeviceKind deviceKind, string caption, string previewImage, string previewBitmap)
        {
            Logo.Source = LoadBitmap(logoImage);
            SecondaryLogo.Source = LoadBitmap(secondaryLogoImage);
            BackgroundImage.Source = LoadBitmap(backgroundImage);
            BackgroundImage.Opacity = opacity;
            // The box style is replaced in the application resources, so it changes that key for
            // every window, not just this one.
            Application.Current.Resources[ResourceString.boxHlavni] = (Style)FindResource(boxStyle);
            Style = (Style)FindResource(style);
            BaseTitle = GetVariantName();
            Title = BaseTitle;
            OemVersion = version;
            DateTimeSource2 = deviceKind;
            Caption = caption;
            PreviewImage.Source = LoadBitmap(previewImage);
            PreviewBitmap = LoadBitmap(previewBitmap);
        }

        /// <summary>
        /// Renames the table's columns in place and returns the same instance. Every object in the
        /// tree is checked against every column, and ListOfAll is called again for each column.
        /// Example: a column "P1", an OBJEKTCISLODATA header "P1" and a unit "kPa" give "P1 [kPa]".
        /// A renamed column no longer equals the header, so later objects do not append a second
        /// unit.
        /// </summary>
        internal DataTable AppendUnitsToColumns(DataTable table, PARAM.TreeStructure anchorTree)
        {
            for (var i = 0; i < table.Columns.Count; i++)
            {
                foreach (var objekt in anchorTree.ListOfAll(null))
                {
                    var carrier = objekt;
                    var header = "";
                    var unit = "-";
                    // Only OBJEKTCISLODATA objects get a header. Other objects keep "", and the
                    // check below skips them.
                    var isCislo = carrier is OBJEKTCISLODATA;
                    if (isCislo)
                        header = CommonParam.dejNazevOznaceni((OBJEKTCISLODATA) carrier);
                    var isAnalog = carrier is ANALOGDATA;
                    // An ANALOGDATA whose TypJednotky is 0xff keeps the "-" unit.
                    if (isAnalog && (int)((ANALOGDATA) carrier).TypJednotky != 0xff)
                    {
                        unit = ResourceString.GetJednotky(((ANALOGDATA) carrier).TypJednotky);
                    }

                    // This check runs after the analog one, so an object matching both types takes
                    // its unit from Jednotky. An empty Jednotky becomes "-".
                    var velicina = carrier is VELICINAJEDNDESETINYDATA;
                    if (velicina)
                    {
                        unit = ((VELICINAJEDNDESETINYDATA) carrier).Jednotky;
                        if (unit == string.Empty)
                        {
                            unit = "-";
                        }
                    }

                    if (header != string.Empty)
                    {
                        // Matches either the bare header or the header prefixed with "Název".
                        if (table.Columns[i].ColumnName == header
                            || table.Columns[i].ColumnName == "Název" + header)
                        {
                            table.Columns[i].ColumnName = table.Columns[i].ColumnName + " [" + unit + "]";
                        }
                        else if (
                            header.Contains(table.Columns[i].ColumnName)
                            &&
                            carrier is ANALOGDATA)
                        {
                            // Partial match applies only to analog objects. Example: header "P1
                            // inlet" contains column "P1", which becomes "P1 [unit]".
                            table.Columns[i].ColumnName = table.Columns[i].ColumnName + " [" + unit + "]";
                        }
                    }
                }
            }

            return table;
        }

        /// <summary>
        /// Returns an empty list for a null tree. Otherwise it returns ten lines: two blank lines,
        /// a title, four labelled values, the production year and two trailing blank lines.
        /// </summary>
        internal List<string> BuildDeviceInfoLines(PARAM.TreeStructure a_tree)
        {
            var exportPath = new List<string>();
            if (a_tree != null)
            {
                exportPath.Add(string.Empty);
                exportPath.Add(string.Empty);
                exportPath.Add(CommonCore.Properties.Resources.sSystem);
                exportPath.Add(CommonCore.Properties.Resources.sIdentifikaceStanice + ": " + a_tree.SystemData.NazevStanice);
                exportPath.Add(CommonCore.Properties.Resources.sVyrobniC + ": " + a_tree.ConstParam.VyrobniCisloPristrojeText);
                exportPath.Add(CommonCore.Properties.Resources.sZarizeni + ": " + CommonParam.dejNazevSystemuBezAdresy(a_tree));
                exportPath.Add(CommonCore.Properties.Resources.sCas + " " + CommonCore.Properties.Resources.sExport + ": " + FormatDateShort(DateTime.Now));
                string year;
                try
                {
                    // The year comes from the first two characters of the serial text. Example:
                    // "21..." gives "2021". A text shorter than two characters, or a null one,
                    // throws here and falls back to sNenalezeno.
                    year = a_tree.ConstParam.VyrobniCisloPristrojeText.Substring(0, 2);
                }
                catch
                {
                    year = CommonCore.Properties.Resources.sNenalezeno;
                }

                // The " 20" prefix is also written before the fallback text.
                exportPath.Add(CommonCore.Properties.Resources.sRokVyroby + " 20" + year);
                exportPath.Add(string.Empty);
                exportPath.Add(string.Empty);
            }

            return exportPath;
        }

        /// <summary>
        /// All returns true for an empty array, so an empty array counts as all zero here and as
        /// all 0xff in AreAllBytesFull. A null array throws ArgumentNullException.
        /// </summary>
        internal bool AreAllBytesZero(byte[] data)
        {
            return data.All(z => z == 0x0);
        }

        internal bool AreAllBytesFull(byte[] data)
        {
            return data.All(z => z == 0xff);
        }

        /// <summary>
        /// Looks at each bus entry whose Name contains the marker text. For each, it scans the
        /// first-level child nodes of tree node 0 for a _179_TPI or _160_UMO node with the same
        /// serial number but a different address. The first such node adds one segment, and then
        /// the scan moves to the next bus entry. The result is empty when nothing matched, or
        /// otherwise the header followed by all segments.
        /// </summary>
        internal string BuildAddressConflictMessage(PARAM.TreeStructure aTree, global::DeviceInfo2[] bus)
        {
            var result = string.Empty;
            var header = CommonCore.Properties.Resources.sTransducers + ": " + CommonCore.Properties.Resources.sChyba + " - " + CommonCore.Properties.Resources.sAdresa + "="; 
            for (var i = 0; i < bus.Length; i++)
            {
                var isErrorValue = bus[i].Name != null && bus[i].Name.Contains("0xBE");
                if (isErrorValue)
                {
                    for (var j = 0; j < aTree.Nodes[0].Nodes.Count; j++)
                    {
                        var isTransducerType = Enums.In(aTree.Nodes[0].Nodes[j].Tag.Typ, TYP._179_TPI, TYP._160_UMO);
                        if (isTransducerType)
                        {
                            // Nodes of these two types are cast to TLAKELGASDATA, and a tag of any
                            // other class throws InvalidCastException.
                            var handmade = ((TLAKELGASDATA)aTree.Nodes[0].Nodes[j].Tag).VyrobniCislo == bus[i].Serial &&
                            !(((TLAKELGASDATA)aTree.Nodes[0].Nodes[j].Tag).Adresa == bus[i].Channel);
                            if (handmade)
                            {
                                result += " | " + CommonCore.Properties.Resources.sVyrobniC + ": " + ((TLAKELGASDATA)aTree.Nodes[0].Nodes[j].Tag).VyrobniCislo + 
                                    " | " + CommonCore.Properties.Resources.sAdresa + " - " + CommonCore.Properties.Resources.sParametry + " " + ((TLAKELGASDATA)aTree.Nodes[0].Nodes[j].Tag).Adresa + 
                                    " | " + CommonCore.Properties.Resources.sAdresa + " - " + CommonCore.Properties.Resources.sTransducer + " " + bus[i].Channel + " | ";
                                break;
                                    
                            }
                        }
                    }
                }
            }
            var finalResult = result != string.Empty ? header + result : string.Empty;

            return finalResult;
        }

        /// <summary>
        /// Moves the window's Content into a new tab and keeps the window itself in tab.Tag. The
        /// tab is added both to tabItems and to MainTabs.
        /// </summary>
        internal void AddReportTab(string nameTab, string code, Window newTab)
        {
            var tab = new TabItem();
            tab.Header = nameTab;
            tab.Name = code;
            tab.Style = FindResource(ResourceString.TabItem) as Style;
            tab.HeaderTemplate = MainTabs.FindResource("TabItemHeader") as DataTemplate;
            tabItems.Add(tab);
            MainTabs.Items.Add(tab);
            tab.Tag = newTab;
            tab.Content = newTab.Content;
            // This method does not change openTabCount, so the caller must keep it equal to the
            // new tab's index for this tab to be selected.
            MainTabs.SelectedIndex = openTabCount;
        }

        internal void AddTypedColumn(DataTable table, string name, string type)
        {
            var column = new DataColumn();
            // Type.GetType resolves names such as "System.Int32". Types outside the core library
            // need an assembly-qualified name; a name it cannot resolve (the hidden-string
            // stand-in's token) gives a column that holds any value.
            column.DataType = Type.GetType(type) ?? typeof(object);
            column.ColumnName = name;
            // Columns.Add throws DuplicateNameException when the table already has a column with
            // this name.
            table.Columns.Add(column);
        }

        private void OpenLatestReport(object sender, RoutedEventArgs e)
        {
            // Only files whose name contains "SystemConfigReport" are used, newest CreationTime
            // first. A missing ArchiveFolder throws DirectoryNotFoundException.
            var files = new DirectoryInfo(ArchiveFolder)
                .EnumerateFiles().Where(get => get.Name.Contains("SystemConfigReport"))
                .OrderByDescending(get => get.CreationTime)
                .ToArray();



            if (HasReportData(files))
            {
                var data = File.ReadAllLines(files[0].FullName);
                var systemInfo = ExtractReportSection(data, CommonCore.Properties.Resources.sSystem);
                var userInfo = ExtractReportSection(data, CommonCore.Properties.Resources.sUzivatel);
                // The user section replaces the system section only when it is non-empty and
                // shorter, whatever the variable name says.
                var isUserInfoLongerAsSystemInfo = userInfo.Length > 0 && userInfo.Length < systemInfo.Length;
                if (isUserInfoLongerAsSystemInfo)
                {
                    systemInfo = userInfo;
                }

                // Above 6000 characters, the text is replaced with the section found by searching
                // for the sNeobsahujeData text. When no line contains that text, the section is
                // empty and the link carries only the prefix.
                var isCountOfCharactersIsHigher = systemInfo.Length > 6000;
                if (isCountOfCharactersIsHigher)
                {
                    ShowLogMessage(CommonCore.Properties.Resources.sNeobsahujeData);
                    systemInfo = ExtractReportSection(data, CommonCore.Properties.Resources.sNeobsahujeData);
                }

                // The condensed text is appended unencoded after the mailto prefix and handed to
                // the shell to open.
                Process.Start(ResourceString.mailto + systemInfo);
            }
        }

        /// <summary>
        /// Finds the last line containing propertyName and reads from that line to the end of the
        /// file. Each line with ": " adds the text after its first ": " followed by ": ". All
        /// spaces are then removed. Example: "Name: A B" and "Serial: 12" give "A B: 12: " and then
        /// "AB:12:". No match gives "".
        /// </summary>
        private string ExtractReportSection(string[] data, string propertyName)
        {
            var index = -1;
            var result = string.Empty;
            for (var i = data.Length - 1; i >= 0; i--)
            {
                if (data[i].Contains(propertyName))
                {
                    index = i;
                    break;
                }
            }

            if (index >= 0)
            {
                while (index < data.Length)
                {
                    var containsLabel1 = data[index].Contains(": ");
                    if (containsLabel1)
                    {
                        result = result + data[index].Substring(data[index].IndexOf(": ") + 2) + ": ";
                    }

                    index++;
                }
            }

            result = result.Replace(" ", string.Empty);
            return result;
        }

        /// <summary>
        /// Checks only files[0], so the array must already be sorted with the wanted file first. An
        /// empty array and a zero-length first file show the same message and return false.
        /// </summary>
        internal bool HasReportData(FileInfo[] files)
        {
            if (files.Length == 0)
            {
                ShowLogMessage(CommonCore.Properties.Resources.sNeobsahujeData);
                return false;
            }

            // A new FileInfo reads the file's current size instead of the one captured when the
            // directory was enumerated.
            if (new FileInfo(files[0].FullName).Length == 0)
            {
                ShowLogMessage(CommonCore.Properties.Resources.sNeobsahujeData);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads row 0 of ArchiveTable2, so the table must have at least one row. A factory key
        /// checks the factory key source column and any other key the user one. Field&lt;int&gt;
        /// throws on a null value.
        /// </summary>
        internal bool HasEnabledFeature()
        {
            if (HASP.HaspInfo.jeTovarniKlic)
            {
                if (ArchiveTable2.Rows[0].Field<int>(ResourceStrings.jj(-103284129)) != 0)
                {
                    return true;
                }
            }
            else
            {
                if (ArchiveTable2.Rows[0].Field<int>(ResourceStrings.jj(-103284147)) != 0)
                {
                    return true;
                }
            }

            return false;
        }

        internal void ExportToExcel(DataTable table, string filePath)
        {
            var sheet = new WorkSheet();
            sheet.DataTable = table;
            sheet.DataSource = ExportSource.DataTable;
            sheet.StartDataCol = 0;
            sheet.AutoFitColWidth = true;
            // Dates and times use the fixed patterns below under the UI culture's name.
            // ActionType.None only saves the file and does not open it after export.
            var exporter = new CellExport
            {
                AutoFitColWidth = true,
                DataFormats =
                {
                    CultureName = CalculatorApp.GetUiCulture().Name,
                    Currency = "0.00",
                    DateTime = "dd/MM/yyyy hh:mm:ss",
                    Float = "0.00",
                    Integer = "0",
                    Time = "hh:mm:ss"
                },
                SheetOptions =
                {
                    AggregateFormat = {Font = {Name = "Arial"}},
                    CustomDataFormat = {Font = {Name = "Arial"}},
                    DefaultFont = {Name = "Arial"},
                    FooterFormat = {Font = {Name = "Arial"}},
                    HeaderFormat = {Font = {Name = "Arial"}},
                    HyperlinkFormat =
                    {
                        Font = {Color = CellColor.Blue, Name = "Arial", Underline = XlsFontUnderline.Single}
                    },
                    NoteFormat =
                    {
                        Alignment =
                        {
                            Horizontal = Spire.DataExport.XLS.HorizontalAlignment.Left,
                            Vertical = Spire.DataExport.XLS.VerticalAlignment.Top
                        },
                        Font = {Bold = true, Name = "Verdana", Size = 8f}
                    },
                    TitlesFormat =
                    {
                        Font =
                        {
                            Bold = true,
                            Name = "Arial"
                        }
                    }
                },
                ActionAfterExport = ActionType.None
            };
            exporter.Sheets.Add(sheet);
            exporter.SaveToFile(filePath);
        }



        /// <summary>
        /// Returns the Nazev of the first VELICINADATA below a first-level node of tree node 0
        /// whose IDVDatabazi equals idvalias. When none matches, it returns "-".
        /// </summary>
        internal string FindVariableName(PARAM.TreeStructure docasnyStrom, ushort idvalias)
        {
            for (var i = 0; i < docasnyStrom.Nodes[0].Nodes.Count; i++)
            {
                // The inner bound comes from the node tag's OwnerTreeNodeStructure, while the
                // elements are read from Nodes[i].Nodes[j].
                for (var j = 0; j < docasnyStrom.Nodes[0].Nodes[i].Tag.OwnerTreeNodeStructure.Nodes.Count; j++)
                {
                    var isVelicinaData = docasnyStrom.Nodes[0].Nodes[i].Nodes[j].Tag is VELICINADATA;
                    if (isVelicinaData)
                    {
                        var isAliasId = idvalias == ((VELICINADATA)docasnyStrom.Nodes[0].Nodes[i].Nodes[j].Tag).IDVDatabazi;
                        if (isAliasId)
                        {
                            return ((VELICINADATA)docasnyStrom.Nodes[0].Nodes[i].Nodes[j].Tag).Nazev;
                        }
                    }
                }
            }

            return "-";
        }

        /// <summary>
        /// The dialog is built in any case but is shown modally only when its IsDataValid is true.
        /// </summary>
        internal void ShowOptionsDialog()
        {
            var dialog = new AboutWindow(this);
            var isConnected = dialog.IsDataValid;
            if (isConnected)
            {
                dialog.ShowDialog();
            }
        }

        /// <summary>
        /// For forNew, a detached row is created from the grid's backing table and is added only
        /// after all fields are set. Otherwise the selected row is edited in place, and the cast
        /// fails when nothing is selected. Cancelling the dialog leaves both cases untouched.
        /// </summary>
        internal void EditDataRow(DataGrid selectedDataGrid, bool forNew, bool isBillingDemo)
        {
            var isAdd = true;
            var dialogSetGrid = new LicenseDialog(this, selectedDataGrid);
            if (isBillingDemo)
            {
                dialogSetGrid.TopPanel.Visibility = Visibility.Visible;
            }
            else
            {
                dialogSetGrid.TopPanel.Visibility = Visibility.Collapsed;
            }

            // ShowDialog returns bool?, so only an explicit true is accepted. False and null both
            // skip the update.
            if (dialogSetGrid.ShowDialog() == isAdd)
            {
                DataRow addedRow=null;
                if (forNew)
                {
                    addedRow = ((DataView)selectedDataGrid.ItemsSource).Table.NewRow();
                }
                else
                {
                    addedRow = ((DataRowView)selectedDataGrid.SelectedItem).Row;
                }

                addedRow[ResourceStrings.jj(-103275940)] = dialogSetGrid.Result.code;
                addedRow[ResourceStrings.jj(-103253190)] = dialogSetGrid.Result.name;
                addedRow[ResourceStrings.jj(-103253236)] = dialogSetGrid.Result.control;
                addedRow[ResourceStrings.jj(-103253000)] = dialogSetGrid.Result.basicLocked;
                addedRow[ResourceStrings.jj(-103253002)] = dialogSetGrid.Result.basicHidden;
                addedRow[ResourceStrings.jj(-103253220)] = dialogSetGrid.Result.basicText;
                addedRow[ResourceStrings.jj(-103253051)] = dialogSetGrid.Result.servisLocked;
                addedRow[ResourceStrings.jj(-103253014)] = dialogSetGrid.Result.servisHidden;
                addedRow[ResourceStrings.jj(-103253138)] = dialogSetGrid.Result.servisText;
                addedRow[ResourceStrings.jj(-103253028)] = dialogSetGrid.Result.userLocked;
                addedRow[ResourceStrings.jj(-103253203)] = dialogSetGrid.Result.userHidden;
                addedRow[ResourceStrings.jj(-103253126)] = dialogSetGrid.Result.userText;
                if (forNew)
                {
                    ((DataView) selectedDataGrid.ItemsSource).Table.Rows.Add(addedRow);
                }
            }
        }

        /// <summary>
        /// Starts at the parent, so child itself is never returned. Returns null once the visual
        /// root is passed. VisualTreeHelper.GetParent throws InvalidOperationException for an
        /// object that is not a Visual or Visual3D.
        /// </summary>
        internal T FindVisualAncestor<T>(DependencyObject child) where T : DependencyObject
        {
            var parentObject = VisualTreeHelper.GetParent(child);

            if (parentObject == null)
            {
                return null;
            }

            var parent = parentObject as T;
            return parent ?? FindVisualAncestor<T>(parentObject);
        }

        internal List<ulong> LoadIdList(string name)
        {
            // Single quotes are doubled so the value stays inside the SQL literal. Example: a'b
            // becomes 'a''b'. A null name is treated as "".
            var sql = "Select * From Prices where Type = '" + (name ?? string.Empty).Replace("'", "''") + "' ";

            var result = QueryTable(sql);
            var data = new List<ulong>(result.Rows.Count);
            foreach (DataRow row in result.Rows)
            {
                // Convert.ToUInt64 throws InvalidCastException on a DBNull Price and
                // OverflowException on a negative one.
                data.Add(Convert.ToUInt64(row["Price"]));
            }

            return data;
        }

        /// <summary>
        /// Reads only the first matching row. Returns "" when no row matches or when TollFree is
        /// DBNull.
        /// </summary>
        internal string LoadFirstValue(string typeOfTollFree)
        {
            var result = string.Empty;
            var sql = "Select TollFree From Prices where Type = '" + (typeOfTollFree ?? string.Empty).Replace("'", "''") + "' ";

            var resultData = QueryTable(sql);
            foreach (DataRow row in resultData.Rows)
            {
                result = row["TollFree"].ToString();
                break;
            }

            return result;
        }

        internal string ConcatenateRowValues(string name)
        {
            var result = string.Empty;
            // name is inserted into the statement unchanged as the table name. rowid is selected
            // first, so it leads each row's entries.
            var sql = "Select rowid, * From " + name + " ";

            var resultData = QueryTable(sql);
            foreach (DataRow row in resultData.Rows)
            {
                foreach (DataColumn column in resultData.Columns)
                {
                    // Every value of every row goes into one flat string. Example: rowid 1 with
                    // column A = x gives "rowid: 1 | A: x | ".
                    result = result + column.ColumnName + ": " + row[column].ToString() + " | ";
                }
            }

            return result;
        }
    }
}
