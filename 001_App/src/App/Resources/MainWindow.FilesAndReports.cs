/*
 * Helpers for the main window that move and archive files, turn device and table data into text
 * reports, import IPI archives and restart the program, plus small UI builders for labels, combo
 * boxes, tooltips and grid row details. ActiveVersion is the shared base folder: the moved data
 * file, TMP copies, imported archives and the restart config all live under it, and it is joined
 * by plain concatenation, so it is expected to end with a path separator. Results reach the user
 * through ShowStatusMessage or ShowError, and most fixed texts and separators come from
 * ResourceLookup.jl or the localized string classes.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Text;
using System.Windows;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Diagnostics;
using static Telves.Comms.Core.DataFabric.PARAM;
using System.IO.Compression;
using static AHoHASP.HASP;
using System.Data;
using System.Reflection;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using Path = System.IO.Path;

namespace App.Resources
{
    public sealed partial class MainWindow : Window
    {
        /// <summary>
        /// Renames the driver's current data file with a timestamp, into ActiveVersion or its TMP
        /// subfolder, and optionally announces it. File.Move throws if the target already exists or
        /// the source is gone, and nothing here catches it, so the caller receives the exception.
        /// When nameDT is empty no file is touched and only a status message is shown.
        /// </summary>
        internal void MoveSourceFile(bool Статус_Обслуживания, bool Отправка)
        {
            if (((ElgasIIDriver)Driver).requestFactory.elgasIIDevice.souborDT.nameDT != string.Empty)
            {
                var file = ((ElgasIIDriver)Driver).requestFactory.elgasIIDevice.souborDT.fullNameDT;
                var fileName = System.IO.Path.GetFileNameWithoutExtension(file);
                var fileExt = System.IO.Path.GetExtension(file);
                string newFileName = string.Empty;

                if (Статус_Обслуживания)
                {
                    // CreateDirectory does nothing if TMP already exists, so calling this on every
                    // service-status move is harmless.
                    System.IO.Directory.CreateDirectory(ActiveVersion + @"TMP");
                    // For example a source "C:\dev\A12.dat" becomes ActiveVersion + "TMP\A12
                    // <timestamp>.dat"; only the name and extension of the source survive.
                    newFileName = ActiveVersion + @"TMP\"+fileName +" "+ this.FormatTimestamp(DateTime.Now) + fileExt;
                    
                }
                else
                {
                    newFileName = ActiveVersion + fileName + " " + this.FormatTimestamp(DateTime.Now) + fileExt;
                }
                File.Move(file, newFileName);

                // Notification is separate from the move: with Отправка false the file is still
                // moved, just without the saved-file message.
                if (Отправка)
                {
                    NotifyFileSaved(newFileName, AppResources.LocalizedString1752771303());
                }
            }
            else
            {
                ShowStatusMessage(Strings.Label107 + " : " + AppResources.Text04);
            } 
        }
        /// <summary>
        /// Загрузка изображения на кнопку
        /// </summary>
        /// <param name="path">Путь к файлу с изображением</param>
        /// <returns></returns>
        internal BitmapImage LoadImage(string path)
        {
            // path is relative to the images folder of this program's resources and may include
            // subfolders.
            BitmapImage bimage2 = new BitmapImage(new Uri(@"pack://application:,,,/images/" + path));
            return bimage2;
        }

        /// <summary>
        /// Архивация папки в файл типа .ZIP
        /// </summary>
        /// <param name="sourcePath">Путь к папке.</param>
        /// <param name="destPatch">Путь к архиву.</param>
        private void CreateZipArchive(string sourcePath, string destPatch)
        {
            // The wait cursor is reset in both the success and the catch path, because
            // OverrideCursor would otherwise stay on for the whole application.
            try
            {
                System.Windows.Input.Cursor cor = System.Windows.Input.Cursors.Wait;
                System.Windows.Input.Mouse.OverrideCursor = cor;
              
                // File.Create overwrites an existing archive at destPatch; the using blocks close
                // the ZipArchive before the stream, which is what writes the central directory and
                // makes the zip valid.
                using (FileStream fs = File.Create(destPatch))
                using (ZipArchive archive = new ZipArchive(fs, ZipArchiveMode.Create))
                {
                    // The same sourcePath is passed as both start and base so that every entry
                    // name is relative to the top folder.
                    AddDirectoryToArchive(sourcePath, archive, sourcePath);
                }
                System.Windows.Input.Mouse.OverrideCursor = null;
                ShowStatusMessage(ResourceLookup.jl(1752809357));
            }
            catch(Exception ex)
            {
                System.Windows.Input.Mouse.OverrideCursor = null;
                ShowError("Ошибка: "+ex.Message);
            }           
        }

        /// <summary>
        /// Добавление файлов из папки в архив типа .ZIP
        /// </summary>
        /// <param name="sourcePath"></param>
        /// <param name="zip"></param>
        /// <param name="baseDirPath"></param>
        private void AddDirectoryToArchive(string sourcePath, ZipArchive zip, string baseDirPath)
        {
            // Walks one folder level, then recurses into subfolders, so the whole tree ends up in
            // one archive. Only files create entries; an empty folder leaves no trace in the zip.
            string[] files = Directory.GetFiles(sourcePath);
            foreach (string file in files)
            {
                // Cuts the base folder plus one separator off the front. For base "C:\Data" and
                // file "C:\Data\sub\a.txt" this gives "sub\a.txt", stored as entry
                // "ARCHIVE\sub\a.txt".
                string tmpName = file.Substring(baseDirPath.Length + 1);
                var entry = zip.CreateEntry(System.IO.Path.Combine("ARCHIVE", tmpName));
                using (Stream outStream = entry.Open())
                {

                    using (FileStream binFile = File.OpenRead(file))
                    {
                        binFile.CopyTo(outStream);
                    }
                }
            }

            string[] dirs = Directory.GetDirectories(sourcePath);

            foreach (string dir in dirs)
            {
                AddDirectoryToArchive(dir, zip, baseDirPath);
            }
        }

        /// <summary>
        /// Sets the two text boxes from the mode: 1, 4 and 5 share one pair, 3 and 6 another, 0 and
        /// 2 a third. The tests are disjoint, so order does not matter, and any other mode leaves
        /// both boxes unchanged.
        /// </summary>
        internal void SetModeLabels(int mode, TextBox first, TextBox second)
        {
            if (mode == 1 || mode == 4 || mode == 5)
            {
                first.Text = ResourceLookup.jl(1752807481);
                second.Text = ResourceLookup.jl(1752807475);
            }
            if (mode == 3 || mode == 6)
            {
                first.Text = ResourceLookup.jl(1752807627);
                second.Text = ResourceLookup.jl(1752807475);
            }
            if (mode == 0 || mode == 2)
            {
                first.Text = ResourceLookup.jl(1752807475);
                second.Text = ResourceLookup.jl(1752807475);
            }
        }

        /// <summary>
        /// Builds one text block from all SCADA items, numbering them from 1 and putting a
        /// separator before every item after the first. Only string values and list values of an
        /// item's dictionary are printed; values of any other type are skipped silently.
        /// </summary>
        internal void BuildScadaReport(SCADA scada)
        {
            string text = string.Empty;
            int index = 0;
            foreach (SCADA_item item in scada.Items)
            {
                index++;
                if (index > 1)
                {
                    text += ResourceLookup.jl(1752815692);
                }
                text = text + ResourceLookup.jl(1752807647) + index.ToString() + ResourceLookup.jl(1752807664);
                foreach (KeyValuePair<string, object> pair in (Dictionary<string, object>)item.ToDictionary())
                {
                    if (pair.Value is string)
                    {
                        text = text + pair.Key + ResourceLookup.jl(1752816712) + pair.Value?.ToString() + ResourceLookup.jl(1752815692);
                    }
                    if (pair.Value is List<object>)
                    {
                        text = text + pair.Key + ResourceLookup.jl(1752794405);
                        // Inside a list only dictionary entries are expanded, each key/value pair
                        // on its own prefixed line; other list elements are ignored.
                        foreach (object entry in (List<object>)pair.Value)
                        {
                            if (entry is Dictionary<string, object> values)
                            {
                                foreach (KeyValuePair<string, object> value in values)
                                {
                                    text = text + ResourceLookup.jl(1752812586) + value.Key + ResourceLookup.jl(1752816712) + value.Value.ToString() + ResourceLookup.jl(1752815692);
                                }
                            }
                        }
                        text += ResourceLookup.jl(1752815692);
                    }
                }
            }
            // The whole report goes out in one status message, so an item set with no items shows
            // an empty message.
            ShowStatusMessage(text);
        }

        internal string FormatObjectName(OBJEKTCISLODATA data)
        {
            return data.Nazev + ResourceLookup.jl(1752817651) + data.Oznaceni;
        }

        internal string GetObjectMarking(OBJEKTCISLODATA data)
        {
            // The marking is requested in variant 3 of ZNACKY with the flag false; other variants
            // would give a different marking form.
            return data.DejOznaceni((ZNACKY)3, false);
        }

        /// <summary>
        /// Appends ten items whose numbers run from start to start + 9, keeping anything already in
        /// the box. With start 5 and suffix " h" the texts are "5 h" to "14 h", and Tag holds the
        /// bare int so selection code need not parse the text.
        /// </summary>
        internal void FillComboBox(ComboBox box, int start, string suffix)
        {
            for (int i = 0; i < 10; i++)
            {
                ComboBoxItem item = new ComboBoxItem();
                int value = start + i;
                item.Content = value.ToString() + suffix;
                item.Tag = start + i;
                box.Items.Add(item);
            }
        }

        /// <summary>
        /// State 0 is always valid; states 1 to 5 are valid only when HaspInfo.jeTovarniKlic is
        /// true; every other value, negative ones included, is invalid.
        /// </summary>
        internal bool IsLicenseValid(ConfigTables.LicenseState state)
        {
            int value = (int)state;
            if (value == 0)
            {
                return true;
            }
            if (value >= 1 && value <= 5)
            {
                return HaspInfo.jeTovarniKlic;
            }
            return false;
        }

        /// <summary>
        /// Lays out a DataTable as fixed-width text: a header row, a dash row and one row per
        /// record. A null table or one with no columns gives an empty string.
        /// </summary>
        public string FormatTableAsText(DataTable table)
        {
            if (table == null || table.Columns.Count == 0)
            {
                return string.Empty;
            }

            // Each width is the longest of the column name and every cell text in that column,
            // found in a first pass before anything is written.
            int[] widths = new int[table.Columns.Count];
            for (int i = 0; i < table.Columns.Count; i++)
            {
                widths[i] = table.Columns[i].ColumnName.Length;
            }
            foreach (DataRow row in table.Rows)
            {
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    int length = row[i].ToString().Length;
                    if (length > widths[i])
                    {
                        widths[i] = length;
                    }
                }
            }

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < table.Columns.Count; i++)
            {
                // Every column is padded to its width plus two spaces. For a column "Id" with
                // cells "7" and "123" the width is 3, so each cell takes 5 characters and the dash
                // row has 5 dashes.
                sb.Append(table.Columns[i].ColumnName.PadRight(widths[i] + 2));
            }
            sb.AppendLine();
            for (int i = 0; i < table.Columns.Count; i++)
            {
                sb.Append(new string('-', widths[i] + 2));
            }
            sb.AppendLine();
            foreach (DataRow row in table.Rows)
            {
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    // DBNull cells turn into an empty string via ToString and are padded like any
                    // other value.
                    sb.Append(row[i].ToString().PadRight(widths[i] + 2));
                }
                sb.AppendLine();
            }
            return sb.ToString();
        }

        /// <summary>
        /// Writes the GPRS registration values as aligned label/value lines into the writer's
        /// buffer. The writer is passed by ref to every AppendPaddedLine call so each call works on
        /// the same buffer and settings.
        /// </summary>
        public string BuildGprsReport(REGISTRACEGPRSDATA data)
        {
            ReportWriter writer = new ReportWriter();
            writer.buffer = new StringBuilder();
            // The startIndex and length settings must be set before the first line; for data
            // versions above 2 the start moves from 30 to 50, in step with the longer battery
            // section added at the end.
            writer.startIndex = 30;
            writer.length = 50;
            if (data.Verze > 2)
            {
                writer.startIndex = 50;
                writer.length = 50;
            }
            AppendPaddedLine(Strings.LocalizedText1102, data.NazevStanice, ref writer);
            AppendPaddedLine(AppResources.Text06, data.VyrobniCisloPristroje.ToString(), ref writer);
            AppendPaddedLine(global::App.Resources.Resources.LocalizedText1352 + ResourceLookup.jl(1752816773) + Strings.Label028 + ResourceLookup.jl(1752816798), data.VerzeFWModem, ref writer);
            AppendPaddedLine(Strings.LocalizedText195() + ResourceLookup.jl(1752816773) + AppResources.LocalizedString1752770860() + ResourceLookup.jl(1752816798), data.LocalIP, ref writer);
            AppendPaddedLine(Strings.LocalizedText114(), data.ID_SIM, ref writer);
            AppendPaddedLine(Strings.LocalizedText113(), data.ID_Modem, ref writer);
            AppendPaddedLine(Strings.LocalizedText182(), data.SilaSignalu.ToString(ResourceLookup.jl(1752807568)) + ResourceLookup.jl(1752807593), ref writer);
            AppendPaddedLine(Strings.FetchLabel029(), data.BatCapacityModem.ToString(ResourceLookup.jl(1752807568)) + ResourceLookup.jl(1752807593), ref writer);
            AppendPaddedLine(Strings.FetchLabel030(), data.BatVoltageModem.ToString(ResourceLookup.jl(1752807586)) + ResourceLookup.jl(1752807611), ref writer);
            if (data.LastErr == 0)
            {
                AppendPaddedLine(AppResources.LocalizedString1752772577, ResourceLookup.jl(1752816851), ref writer);
            }
            else
            {
                // The cast to byte passes only the low byte of LastErr next to its full value and
                // time, so the format string can show both forms of the code.
                AppendPaddedLine(AppResources.LocalizedString1752772577, string.Format(ResourceLookup.jl(1752807756), (byte)data.LastErr, data.LastErr, data.LastErrTime), ref writer);
            }
            // These six battery lines are only written for version 3 and above, matching the wider
            // layout chosen at the top.
            if (data.Verze > 2)
            {
                AppendPaddedLine(Strings.FetchLabel033(), data.BatCapacityHours.ToString(), ref writer);
                AppendPaddedLine(Strings.FetchLabel034(), data.BatHours.ToString(), ref writer);
                AppendPaddedLine(Strings.FetchLabel035(), data.BatCapacityInit.ToString(), ref writer);
                AppendPaddedLine(Strings.FetchLabel036(), data.BatCapacityHoursModem.ToString(), ref writer);
                AppendPaddedLine(Strings.FetchLabel037(), data.BatHoursModem.ToString(), ref writer);
                AppendPaddedLine(Strings.FetchLabel038(), data.BatCapacityInitModem.ToString(), ref writer);
            }
            return writer.buffer.ToString();
        }

        /// <summary>
        /// Uses reflection to look through every type of the running assembly, and every instance,
        /// static, public and non-public member of each type, for names that start with one of the
        /// reserved prefixes. Returns false with no message when none match; otherwise it shows the
        /// count and collected names and returns true.
        /// </summary>
        private bool ScanAssemblyMembers()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            Type[] types = assembly.GetTypes();
            int count = 0;
            string names = string.Empty;
            foreach (Type type in types)
            {
                if (HasReservedPrefix(type.Name))
                {
                    count++;
                    names = names + type.Name + ResourceLookup.jl(1752815692);
                }
                MemberInfo[] members = type.GetMembers(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                foreach (MemberInfo member in members)
                {
                    if (HasReservedPrefix(member.Name))
                    {
                        count++;
                        names = names + type.Name + ResourceLookup.jl(1752815692);
                    }
                }
            }
            if (count == 0)
            {
                return false;
            }
            ShowStatusMessage(ResourceLookup.jl(1752807769) + count.ToString() + ResourceLookup.jl(1752817403) + names);
            return true;
        }

        private bool HasReservedPrefix(string name)
        {
            // Three prefixes are checked with the culture-sensitive StartsWith overload; a name
            // matching any of them counts once.
            return name.StartsWith(ResourceLookup.jl(1752807680)) || name.StartsWith(ResourceLookup.jl(1752807706)) || name.StartsWith(ResourceLookup.jl(1752807724));
        }

        private void BrowseArchiveFile(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory= ActiveVersion;
            openFileDialog.Filter = "ipi file(*.IPI)|*.IPI";
            // ShowDialog returns a nullable bool, so comparing with true treats both cancel and
            // closing the dialog as no selection.
            if (openFileDialog.ShowDialog() == true)
            {
                string ipiFileName = Path.GetFullPath(openFileDialog.FileName);
                ImportArchive(ipiFileName);
            }
        }

        internal void ImportArchive(string ipiFileName)
        {
            GPRSNorm.Norm norm1 = new GPRSNorm.Norm();
            var answer = norm1.ParseCommunicationArchive(800u, true, -1, ipiFileName, true, true);
            // Only a zero result together with the archive present in ActiveVersion counts as
            // success; any other result, or a missing file, goes to the error branch.
            if (answer == 0 && System.IO.File.Exists(ActiveVersion + @"/" + Path.GetFileName(ipiFileName)))
            {
                string FileD = ActiveVersion + @"ОК " + this.FormatTimestamp(DateTime.Now) + @".PROJ";
                // The move uses just the file name of the picked archive, so the archive is
                // looked for inside ActiveVersion wherever it was chosen from (not there: the
                // error below). On success it is
                // renamed to an "ОК <stamp>.PROJ" file and opened.
                System.IO.File.Move(ActiveVersion + @"/" + Path.GetFileName(ipiFileName)
                                      , FileD);
                // The external reader is started on the renamed .PROJ file, not on the original
                // IPI path.
                RunExternalProcess("Чтение Ipi", FileD);

            }
            else
            {
                ShowError(Strings.Message036() + AppResources.Text38 + ResourceLookup.jl(1752817651) + AppResources.Text31.ToLower());
            }
        }

        internal int GetStatusCode()
        {
            // Reads the status from the first row of ConfigTable when the column exists, and falls
            // back to 0 when it does not. With the column present but no rows, Rows[0] throws, and
            // Field<int> needs an int value in that cell.
            return ConfigTable.Columns.Contains(ResourceLookup.jl(1752795771)) ? ConfigTable.Rows[0].Field<int>(ResourceLookup.jl(1752795771)) : 0;
        }
        internal int GetStatusFlag()
        {
            return ConfigTable.Columns.Contains(ResourceLookup.jl(1752795652)) ? ConfigTable.Rows[0].Field<int>(ResourceLookup.jl(1752795652)) : 0;
        }

        internal string FormatDlmsStatus(ACTUAL_INFORMATION actual_information)
        {
            // Gives an empty string unless the modem counts as active; otherwise a prefix plus the
            // formatted DLMS status, ending in CRLF so it can be joined with further lines.
            return IsModemActive()?ResourceLookup.jl(1752807978) + string.Format(ResourceLookup.jl(1752821078), actual_information.OkamzityStatus.statusDLMS)+"\r\n":string.Empty;
        }

        internal bool IsModemActive()
        {
            // Active means status code 1 or 2; GetStatusCode is called up to twice, reading
            // ConfigTable each time.
            return GetStatusCode() == 1 || GetStatusCode() == 2 ? true : false;
        }
        /// <summary>
        /// Разбор списка веток и преобразование в список. Пример ветки 5201010100
        /// </summary>
        /// <param name="branches"></param>
        internal List<ulong> ParseIdList(string branches)
        {
            // Returns only the ten-character entries; every other entry is reported in a status
            // message and left out, so a bad item does not stop the rest.
            List<ulong> list = new List<ulong>();
            string str = branches;
            // The en dash plus space is removed before splitting; spaces after commas are kept, so
            // "5201010100, 5201010200" reports the second entry because its length is 11.
            str = str.Replace("– ","");
            var temp = str.Split(',');
            for (int i = 0; i < temp.Length; i++)
            {
                if (temp[i].Length != 10)
                {
                    ShowStatusMessage(ResourceLookup.jl(1752807993) + temp[i] + ResourceLookup.jl(1752808136));
                }
                else
                {
                    // Exactly ten characters is the only check here; a ten-character entry with a
                    // non-digit makes Convert.ToUInt64 throw FormatException. An empty input
                    // splits into one empty entry, which is reported.
                    list.Add(Convert.ToUInt64(temp[i]));
                }
            }
           
            return list;
        }
        /// <summary>
        /// Генерация кнопок в развернутых элементах таблицы
        /// </summary>
        /// <param name="_grid"></param>
        /// <param name="text"></param>
        internal void AddRowDetailsTemplate(DataGrid _grid, string text)
        {
            // Builds a row details template holding a text block and a button; the handler keeps
            // the grid and the button factory so its click handler can act on that grid.
            GridRowDetailsHandler handler = new GridRowDetailsHandler();
            handler.dataGrid = _grid;
            DataTemplate dataTemplate = new DataTemplate();

            FrameworkElementFactory spFactory = new FrameworkElementFactory(typeof(StackPanel));
            spFactory.SetValue(StackPanel.OrientationProperty, Orientation.Vertical);
            FrameworkElementFactory tbFactory = new FrameworkElementFactory(typeof(TextBlock));
            // The text is set as a fixed value, not a binding, so every expanded row shows the
            // same text.
            tbFactory.SetValue(TextBlock.TextProperty, text);
            tbFactory.SetValue(FrameworkElement.StyleProperty, (System.Windows.Style)this.FindResource("COMMON_STYLE_TEXT_BLOCK"));
            tbFactory.SetValue(FrameworkElement.MarginProperty, new System.Windows.Thickness(5));

            spFactory.AppendChild(tbFactory);

            handler.rowDetailsFactory = new FrameworkElementFactory(typeof(System.Windows.Controls.Button));
            handler.rowDetailsFactory.SetValue(FrameworkElement.StyleProperty, (System.Windows.Style)this.FindResource("FontBut"));
            handler.rowDetailsFactory.SetValue(ContentControl.ContentProperty, ResourceString.GetString("ElgasII_Форма_ДополнительныеПараметрыКорректора"));
            handler.rowDetailsFactory.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Left);
            handler.rowDetailsFactory.SetValue(FrameworkElement.MarginProperty, new System.Windows.Thickness(5));
            handler.rowDetailsFactory.SetValue(FrameworkElement.WidthProperty, 150d);
            handler.rowDetailsFactory.SetValue(FrameworkElement.HeightProperty, 40d);
            // Invoke runs synchronously on the UI thread, so the handler's click wiring is in
            // place on the button factory before the factory is added to the panel and the
            // template is used.
            Application.Current.Dispatcher.Invoke(new Action(handler.AttachDetailsClickHandler));

            spFactory.AppendChild(handler.rowDetailsFactory);
            dataTemplate.VisualTree = spFactory;

            // Assigning the template last means the grid only sees the finished visual tree.
            handler.dataGrid.RowDetailsTemplate = dataTemplate;
        }
        /// <summary>
        /// Последний сегмент номера версии
        /// </summary>
        /// <param name="HideErrorCode">вернуть сегмент без оформления</param>
        /// <returns></returns>
        internal string GetTypeShortName(bool HideErrorCode)
        {
            var ver = GetVersion();
            int startIndex = ver.LastIndexOf('.');
            string result;
            if (startIndex >= 0 && startIndex < ver.Length - 1)
            {
                result = ver.Substring(startIndex + 1);
                result = HideErrorCode ? result : ResourceLookup.jl(1752808071) + result + ResourceLookup.jl(1752816798);
            }
            else
            {
                result = string.Empty;
            }                
            return result;
        }

        internal void SetButtonTooltip(string normalText)
        {
            Button button = StatusButton;
            // The tooltip joins the given text, a separator and a fixed localized line into one
            // message panel, and the button is made visible at the same time.
            button.ToolTip = this.CreateMessagePanel(normalText + ResourceLookup.jl(1752817403) + Strings.LocalizedText159());
            StatusButton.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Извлечение первой группы совпадения
        /// </summary>
        /// <param name="utekInput"></param>
        public static string ExtractFirstGroup(string utekInput)
        {
            // Returns the first run of digits anywhere in the input: "abc123def45" gives "123". A
            // string with no digits gives an empty string; a null input makes Regex.Match throw
            // ArgumentNullException.
            System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(utekInput, ("([1234567890]+)"));
            if (m.Success)
            {
                return m.Groups[1].Value;
            }
            else
            {
                return string.Empty;
            }
        }

        private void OnActionClick(object sender, RoutedEventArgs e)
        {
            // With an export ready the program restarts; otherwise the looked-up target is opened
            // through the shell.
            if (exportReady)
            {
                RestartApplication();
            }
            else
            {
                Process.Start(new ProcessStartInfo(ResourceLookup.jl(1752800313)) { UseShellExecute = true });
            }
        }

        private void RestartApplication()
        {
            try
            {
                // The config file is written first so the started process finds it;
                // EnsureConfigFile catches its own errors, so the restart goes ahead even if that
                // write failed.
                EnsureConfigFile(ActiveVersion);
                string fileName = ActiveVersion + ResourceLookup.jl(1752808097);
                string directory = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                ProcessStartInfo info = new ProcessStartInfo
                {
                    FileName = fileName,
                    Arguments = ResourceLookup.jl(1752813875) + directory + ResourceLookup.jl(1752813875),
                    UseShellExecute = true
                };
                Process.Start(info);
                // Shutdown is reached only after Process.Start returns; if starting fails the
                // catch shows an error and this instance keeps running.
                Application.Current.Shutdown();
            }
            catch (Exception)
            {
                ShowError(ResourceLookup.jl(1752808265));
            }
        }

        public void EnsureConfigFile(string directory)
        {
            try
            {
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                // Path.Combine here and the plain concatenation in RestartApplication name the
                // same file when directory ends with a separator.
                string path = Path.Combine(directory, ResourceLookup.jl(1752808097));
                // WriteAllText overwrites any existing file, so the content is reset to the fixed
                // text on every call.
                File.WriteAllText(path, ResourceLookup.jl(1752808220));
                Console.WriteLine(ResourceLookup.jl(1752806426) + path);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ResourceLookup.jl(1752806605) + ex.Message);
            }
        }

        private void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Any mouse button pressed over the element opens the documentation, as the preview
            // event fires before child controls handle it.
            OpenDocumentation();
        }
    }
}
