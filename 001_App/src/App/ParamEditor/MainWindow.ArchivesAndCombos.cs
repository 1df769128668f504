/*
 * Collects helper methods for the parameter-editor window. They turn device sub-commands into
 * display labels and build the default list of archive read commands. They run one device command
 * synchronously through the application dispatcher and export tables as semicolon-separated files
 * or padded text. They select combo box items that match a row field, move the driver's current
 * data file into the export folder, zip a folder tree, and show SCADA items and a GPRS
 * registration record as text. The methods keep no state of their own; they use only the window's
 * Driver, ExportFolder and message helpers, so they can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Devices;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Core.Security;

namespace App.ParamEditor
{
    /// <summary>
    /// Interakční logika pro MainWindow.xaml
    /// </summary>
    public sealed partial class MainWindow : Window
    {
        /// <summary>
        /// Compares the value against each known sub-command in turn and returns the first label
        /// that matches. Values are tested for exact equality, so a value that combines several
        /// flags, or any unlisted value, falls through to the empty string at the end.
        /// </summary>
        internal string SubCommandLabel(ElgasII.SUB_COMMAND sub)
        {
            if (sub == ElgasII.SUB_COMMAND.HOURHISTORY)
                return CommonCore.Properties.Resources.sProvozemIntervaly;
            // The day and month archives share the sCasovac resource and differ only in the digit
            // appended, so a resource text "T" becomes "T3" here and "T5" below.
            if (sub == ElgasII.SUB_COMMAND.DAYHISTORY)
                return CommonCore.Properties.Resources.sCasovac + @"3";
            if (sub == ElgasII.SUB_COMMAND.MONTHHISTORY)
                return CommonCore.Properties.Resources.sCasovac + @"5";
            if (sub == ElgasII.SUB_COMMAND.CURRENT)
                return CommonCore.Properties.Resources.sAktualniHodnotyPrepocteno;
            if (sub == ElgasII.SUB_COMMAND.EVENTHISTORY)
                return CommonCore.Properties.Resources.sHistorie;
            // This case returns a literal file name rather than a resource text, so it stays the
            // same in every UI language.
            if (sub == ElgasII.SUB_COMMAND.READDATE)
                return @"DataStreaming.csv";
            if (sub == ElgasII.SUB_COMMAND.ALARMHISTORY)
                return CommonCore.Properties.Resources.sVice008_2;
            // Raw numeric values without a named enum member are matched as numbers; 2048 and 1024
            // are also assigned by BuildArchiveCommands, so those list entries get labels here.
            if (sub == (ElgasII.SUB_COMMAND)2048)
                return StringLookup.ws(-787203632);
            if (sub == (ElgasII.SUB_COMMAND)1024)
                return StringLookup.ws(-787203688);
            if (sub == (ElgasII.SUB_COMMAND)256)
                return StringLookup.ws(-787203814);
            if (sub == (ElgasII.SUB_COMMAND)16384)
                return StringLookup.ws(-787203680);
            if (sub == (ElgasII.SUB_COMMAND)32768)
                return StringLookup.ws(-787203699);
            if (sub == (ElgasII.SUB_COMMAND)65536)
                return StringLookup.ws(-787203994);

            // Any sub-command not matched above gets an empty label rather than an exception.
            return String.Empty;
        }

        /// <summary>
        /// Writes the given header lines, then a blank line, then a header row of column names,
        /// then one line per data row. Every field, including the last in a row, is followed by
        /// ';', so columns A and B with one row 1, 2 give "A;B;" and "1;2;". DBNull cells become
        /// empty fields. File.WriteAllText creates the file or overwrites an existing one.
        /// </summary>
        internal void WriteTableToFile(List<string> lines, DataTable dt, string path)
        {
            StringBuilder sbOutput = new StringBuilder();

            foreach (var item in lines)
            {
                sbOutput.AppendLine(item);
            }
            // Each header line already ends with a newline, so this extra one leaves an empty line
            // before the table; with no header lines the file starts with that empty line.
            sbOutput.Append(Environment.NewLine);
            foreach (DataColumn col in dt.Columns)
            {
                sbOutput.Append(col.ColumnName + ";");
            }
            sbOutput.Append(Environment.NewLine);
            foreach (DataRow row in dt.Rows)
            {
                foreach (DataColumn col in dt.Columns)
                {
                    sbOutput.Append(row[col].ToString() + ";");
                }
                sbOutput.Append(Environment.NewLine);
            }

            File.WriteAllText(path, sbOutput.ToString());
        }

        /// <summary>
        /// Copies the arguments into a DeviceCommandWorker and runs ExecuteDeviceCommand through
        /// Dispatcher.Invoke. Invoke blocks the caller until the command has finished on the
        /// dispatcher thread, so a background caller gets the finished result synchronously. Called
        /// from the UI thread, Invoke runs the command directly.
        /// </summary>
        internal structReadData ReadOnDispatcher(structReadData cas, ElgasII.COMMAND com, ElgasII.SUB_COMMAND sub, object param)
        {
            DeviceCommandWorker worker = new DeviceCommandWorker();
            worker.Owner = this;
            worker.SourceData = cas;
            worker.Command = com;
            worker.SubCommand = sub;
            worker.Payload = param;
            worker.Channel = null;
            // A fresh result object starts empty, so nothing from a previous call can leak into
            // this one.
            worker.ResultData = new structReadData();
            Application.Current.Dispatcher.Invoke(new Action(worker.ExecuteDeviceCommand));
            // After the command runs, device and constParam are taken from SourceData, whatever
            // the worker may have put in those result fields, so the caller always gets them back
            // with the result.
            worker.ResultData.device = worker.SourceData.device;
            worker.ResultData.constParam = worker.SourceData.constParam;
            return worker.ResultData;
        }

        /// <summary>
        /// Builds the fixed list of nine archive read commands in this order. Each entry pairs a
        /// sub-command with the archive type its data is stored as.
        /// </summary>
        internal List<AppConstants.ArchiveCommandItem> BuildArchiveCommands()
        {
            var result = new List<AppConstants.ArchiveCommandItem>();

            AppConstants.ArchiveCommandItem rp = new AppConstants.ArchiveCommandItem();
            rp.subCommand = ElgasII.SUB_COMMAND.HOURHISTORY;
            rp.archivType = ARCHIVETYPE.CTYRI_SLOZKOVY;
            // The empty initializer leaves the time range at its default values.
            rp.cas_Od_Do = new ElgasII.Cas_Od_Do() { };
            result.Add(rp);

            rp = new AppConstants.ArchiveCommandItem();
            rp.subCommand = ElgasII.SUB_COMMAND.DAYHISTORY;
            rp.archivType = ARCHIVETYPE.DENNI_HODNOTY;
            rp.cas_Od_Do = new ElgasII.Cas_Od_Do() { };
            result.Add(rp);

            rp = new AppConstants.ArchiveCommandItem();
            rp.subCommand = ElgasII.SUB_COMMAND.MONTHHISTORY;
            rp.archivType = ARCHIVETYPE.MESICNI_HODNOTY;
            rp.cas_Od_Do = new ElgasII.Cas_Od_Do() { };
            result.Add(rp);

            rp = new AppConstants.ArchiveCommandItem();
            rp.subCommand = ElgasII.SUB_COMMAND.CURRENT;
            rp.archivType = ARCHIVETYPE.AKTUALNI_HODNOTY;
            rp.cas_Od_Do = new ElgasII.Cas_Od_Do() { };
            result.Add(rp);

            rp = new AppConstants.ArchiveCommandItem();
            rp.subCommand = ElgasII.SUB_COMMAND.EVENTHISTORY;
            rp.archivType = ARCHIVETYPE.HLASENI;
            rp.cas_Od_Do = new ElgasII.Cas_Od_Do() { };
            result.Add(rp);

            rp = new AppConstants.ArchiveCommandItem();
            rp.subCommand = ElgasII.SUB_COMMAND.READDATE;
            // Archive types with no named member are set from their raw numeric value.
            rp.archivType = (ARCHIVETYPE)2;
            rp.cas_Od_Do = new ElgasII.Cas_Od_Do() { };
            result.Add(rp);

            rp = new AppConstants.ArchiveCommandItem();
            rp.subCommand = (ElgasII.SUB_COMMAND)2048;
            rp.archivType = (ARCHIVETYPE)8;
            rp.cas_Od_Do = new ElgasII.Cas_Od_Do() { };
            result.Add(rp);

            rp = new AppConstants.ArchiveCommandItem();
            rp.subCommand = ElgasII.SUB_COMMAND.ALARMHISTORY;
            rp.archivType = ARCHIVETYPE.ALARMOVE_UDALOSTI;
            rp.cas_Od_Do = new ElgasII.Cas_Od_Do() { };
            result.Add(rp);

            rp = new AppConstants.ArchiveCommandItem();
            rp.subCommand = (ElgasII.SUB_COMMAND)1024;
            rp.archivType = (ARCHIVETYPE)5;
            rp.cas_Od_Do = new ElgasII.Cas_Od_Do() { };
            result.Add(rp);

            return result;
        }

        /// <summary>
        /// Trims leading and trailing whitespace from every column name in place and returns the
        /// same table instance, not a copy. If two names become equal after trimming, DataTable
        /// rejects the rename with a DuplicateNameException.
        /// </summary>
        internal DataTable TrimColumnNames(DataTable dt)
        {
            foreach (DataColumn column in dt.Columns)
            {
                column.ColumnName = column.ColumnName.Trim();
            }
            return dt;
        }

        /// <summary>
        /// Selects the first combo item whose ToString text equals a string field of row index,
        /// then stops. If no item matches, or the field is DBNull (Field&lt;string&gt; returns
        /// null), SelectedIndex stays as it was. An index outside the row count throws from
        /// DataRowCollection.
        /// </summary>
        internal void SelectComboItemByRowValue(System.Windows.Controls.ComboBox cmbBox, DataTable myData, int index)
        {
            for (int i = 0; i < cmbBox.Items.Count; i++)
            {
                if (cmbBox.Items[i].ToString() == myData.Rows[index].Field<String>(StringLookup.ws(-787214405)))
                {
                    cmbBox.SelectedIndex = i;
                    break;
                }
            }
        }
        /// <summary>
        /// Uses the same search as SelectComboItemByRowValue but reads a different field of the
        /// row.
        /// </summary>
        internal void SelectComboItemByRowCode(System.Windows.Controls.ComboBox cmbBox, DataTable myData, int index)
        {
            for (int i = 0; i < cmbBox.Items.Count; i++)
            {
                if (cmbBox.Items[i].ToString() == myData.Rows[index].Field<String>(StringLookup.ws(-787214775)))
                {
                    cmbBox.SelectedIndex = i;
                    break;
                }
            }
        }
        /// <summary>
        /// Uses the same search again, on yet another row field; the comparison is exact and
        /// case-sensitive.
        /// </summary>
        internal void SelectComboItemByRowLabel(System.Windows.Controls.ComboBox cmbBox, DataTable myData, int index)
        {
            for (int i = 0; i < cmbBox.Items.Count; i++)
            {
                if (cmbBox.Items[i].ToString() == myData.Rows[index].Field<String>(StringLookup.ws(-787214785)))
                {
                    cmbBox.SelectedIndex = i;
                    break;
                }
            }
        }
        /// <summary>
        /// Compares both sides after ToUpper in the current culture, so "abc" matches an item
        /// "ABC". Unlike the exact-match variants above, a DBNull field here throws a
        /// NullReferenceException instead of leaving the selection alone.
        /// </summary>
        internal void SelectComboItemByRowTextIgnoreCase(System.Windows.Controls.ComboBox cmbBox, DataTable myData, int index)
        {
            for (int i = 0; i < cmbBox.Items.Count; i++)
            {
                if (cmbBox.Items[i].ToString().ToUpper() == myData.Rows[index].Field<String>(StringLookup.ws(-787214805)).ToUpper())
                {
                    cmbBox.SelectedIndex = i;
                    break;
                }
            }
        }


        /// <summary>
        /// Gets the ElgasIIDevice from any of four holder types. The type checks are independent
        /// rather than else-if, so if an object matched more than one, the last check would win.
        /// Null or any other type returns null.
        /// </summary>
        internal ElgasIIDevice FindElgasDevice(object obj)
        {
            ElgasIIDevice device = null;
            if (obj is DeviceCommandExecutor)
                device = ((DeviceCommandExecutor)obj).elgasIIDevice;
            if (obj is ElgasIIDriver)
                device = ((ElgasIIDriver)obj).requestFactory.elgasIIDevice;
            if (obj is ElgasSecurity)
                device = ((ElgasSecurity)obj).elgasIIDevice;
            if (obj is ElgasIIRequestFactory)
                device = ((ElgasIIRequestFactory)obj).elgasIIDevice;

            return device;
        }

        /// <summary>
        /// Moves the driver's current data file into the export folder and renames it to the
        /// original name, "_CHECK_UPDATE_SCADA_", the formatted current time and the original
        /// extension. For example, "C:\in\data.csv" becomes
        /// "&lt;ExportFolder&gt;\SCADA\data_CHECK_UPDATE_SCADA_&lt;time&gt;.csv" when scadaUpdate
        /// is true. The remove flag only decides whether the success message is shown. Exceptions
        /// from File.Move, such as an existing target or a missing source, reach the caller.
        /// </summary>
        internal void ArchiveSourceFile(bool scadaUpdate, bool remove)
        {
            // The cast requires Driver to be an ElgasIIDriver; any other driver type throws
            // InvalidCastException. A loaded file is recognised by a non-empty nameDT, while the
            // move uses fullNameDT.
            bool bd = !String.IsNullOrEmpty(((ElgasIIDriver)(this.Driver)).requestFactory.elgasIIDevice.souborDT.nameDT);
            if (bd)
            {
                string name = ((ElgasIIDriver)(this.Driver)).requestFactory.elgasIIDevice.souborDT.fullNameDT;
                string fileName = System.IO.Path.GetFileNameWithoutExtension(name);
                string extension = System.IO.Path.GetExtension(name);

                string move = string.Empty;
                if (scadaUpdate)
                {
                    // CreateDirectory does nothing if the folder already exists, so repeated
                    // updates reuse it.
                    Directory.CreateDirectory(ExportFolder + @"\SCADA");
                    move = ExportFolder + @"\SCADA\" + fileName + @"_CHECK_UPDATE_SCADA_" + FormatLongDate(DateTime.Now) + extension;
                }
                else
                    move = ExportFolder + fileName + @"_CHECK_UPDATE_SCADA_" + FormatLongDate(DateTime.Now) + extension;

                System.IO.File.Move(name, move);
                if (remove)
                    ShowExportedMessage(move, CommonCore.Properties.Resources.sPrikazProveden);
            }
            else
            {
                // With no file loaded, the user gets a "not found" message and nothing is moved.
                ShowMessage(CommonCore.Properties.Resources.sNenalezeno + @" " + CommonCore.Properties.Resources.sVyrobniC);
            }
        }

        /// <summary>
        /// Builds a pack URI under the application's Resource folder, so name is a path relative to
        /// that folder, such as "img.png" or "sub/img.png".
        /// </summary>
        internal System.Windows.Media.Imaging.BitmapImage LoadBitmap(string name)
        {
            Uri skm = new Uri(@"pack://application:,,,/Resource/" + name);
            BitmapImage logo = new BitmapImage(skm);

            return logo;
        }

        /// <summary>
        /// Creates the zip file, overwriting any existing one, and adds the whole folder tree. A
        /// wait cursor is shown during the work. Both the success path and the catch reset the
        /// cursor before showing a message, so it never stays stuck on Wait. Any exception, from
        /// I/O or zipping, becomes an error message rather than propagating.
        /// </summary>
        private void ExportFolderToZip(string folderName, string zipFileName)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                using (FileStream zipToOpen = System.IO.File.Create(zipFileName))
                {
                    using (ZipArchive archive = new ZipArchive(zipToOpen, ZipArchiveMode.Create))
                    {
                        // Passing folderName as the start string makes every entry path relative
                        // to the root folder.
                        AddDirectoryToZip(folderName, archive, folderName);
                    }
                }
                Mouse.OverrideCursor = null;
                ShowMessage(CommonCore.Properties.Resources.sKomprimovaniUspesne);
            }
            catch (Exception ex)
            {
                Mouse.OverrideCursor = null;
                ShowError(CommonCore.Properties.Resources.sKomprimovaniNeeproveden + "\n" + ex.Message);
            }
        }

        /// <summary>
        /// Adds the files of newDirectory, then recurses into each subfolder with the same
        /// startString. Each entry name is "Data" plus the file's path relative to startString. For
        /// example, with root C:\exp the file C:\exp\a\b.csv becomes entry "Data\a\b.csv". The +1
        /// skips the separator after the root, so startString must not end with one. Empty folders
        /// produce no entries.
        /// </summary>
        private void AddDirectoryToZip(string newDirectory, ZipArchive archive, string startString)
        {
            foreach (var fileName in System.IO.Directory.GetFiles(newDirectory))
            {
                var file = fileName.Substring(startString.Length + 1);
                ZipArchiveEntry readmeEntry = archive.CreateEntry(System.IO.Path.Combine(@"Data", file));
                using (var stream = readmeEntry.Open())
                using (var writer = System.IO.File.OpenRead(fileName))
                    writer.CopyTo(stream);
            }
            foreach (var folder in System.IO.Directory.GetDirectories(newDirectory))
            {
                AddDirectoryToZip(folder, archive, startString);
            }
        }
        /// <summary>
        /// Fills the two text boxes according to the mode value: 1, 4 and 5 give 4.0 and 20.0; 3
        /// and 6 give 0.0 and 20.0; 0 and 2 give 20.0 and 20.0. Any other value leaves both boxes
        /// unchanged. The values are written with a '.' decimal separator whatever the culture.
        /// </summary>
        internal void SetTextBoxesForMode(int val, System.Windows.Controls.TextBox lowBox, System.Windows.Controls.TextBox highBox)
        {
            if (val == 1 || val == 4 || val == 5)
            {
                lowBox.Text = "4.0";
                highBox.Text = "20.0";
            }
            if (val == 3 || val == 6)
            {
                lowBox.Text = "0.0";
                highBox.Text = "20.0";
            }
            if (val == 0 || val == 2)
            {
                lowBox.Text = "20.0";
                highBox.Text = "20.0";
            }
        }

        /// <summary>
        /// Builds one message text for all SCADA items and shows it in a single ShowMessage call.
        /// Each item is headed "ITEM n", numbered from 1. Its dictionary entries follow: string
        /// values as "key = value", and list values as the key followed by each nested dictionary
        /// entry, indented by five spaces.
        /// </summary>
        internal void ShowScadaItems(Telves.Comms.Core.DataFabric.SCADA scadaData)
        {
            String str = String.Empty;
            int count = 0;
            foreach (SCADA_item sd in scadaData.Items)
            {
                var sci = sd;

                count += 1;
                // From the second item on, a newline is added first, so items are separated by a
                // blank line.
                var bool2 = count > 1;
                if (bool2)
                {
                    str += "\n";
                }

                str += @"ITEM " + count.ToString() + "\n";

                foreach (var item in (Dictionary<string, object>)((EntityFabric)sci).ToDictionary())
                {
                    // A null value is not a string, so entries with null values are left out.
                    // Values of other types, apart from lists, are also left out.
                    var bool31 = item.Value is string;
                    if (bool31)
                    {
                        str = str + item.Key + @" = " + item.Value?.ToString() + "\n";
                    }

                    var bool35 = item.Value is List<object>;
                    if (bool35)
                    {
                        str = str + item.Key + @":\n";
                        foreach (var lo in (List<object>)item.Value)
                        {
                            // List elements that are not string-keyed dictionaries are skipped.
                            var toCast = lo as Dictionary<string, object>;
                            if (toCast != null)
                            {
                                foreach (var lk in toCast)
                                {
                                    str = str + @"     " + lk.Key + @" = " + lk.Value.ToString() + "\n";
                                }
                            }
                        }
                        str += "\n";
                    }
                }
            }

            ShowMessage(str);
        }

        /// <summary>
        /// Appends ten items numbered from start through start + 9 after any items already there.
        /// Each shows the number plus suffix and keeps the number as an int in Tag. For example,
        /// start 0 and suffix "h" give "0h" to "9h".
        /// </summary>
        internal void FillHourComboBox(System.Windows.Controls.ComboBox cmbBox, int start, string suffix)
        {
            for (int i = 0; i < 10; i++)
            {
                System.Windows.Controls.ComboBoxItem item = new System.Windows.Controls.ComboBoxItem();
                item.Content = (start + i).ToString() + suffix;
                item.Tag = start + i;
                cmbBox.Items.Add(item);
            }
        }

        /// <summary>
        /// Unrestricted always passes. The five Factory flags need a factory key. Development
        /// passes with the development-software flag or role 1489. Testing passes with the
        /// development or testing flag or role 1312. Any other flag is denied.
        /// </summary>
        internal bool IsFeatureLicensed(AppConstants.FeatureFlag flag)
        {
            switch (flag)
            {
                case AppConstants.FeatureFlag.Unrestricted:
                    return true;
                case AppConstants.FeatureFlag.FactorySettings:
                case AppConstants.FeatureFlag.FactoryCalibration:
                case AppConstants.FeatureFlag.FactoryConstants:
                case AppConstants.FeatureFlag.FactorySerialNumber:
                case AppConstants.FeatureFlag.FactoryFirmware:
                    return AHoHASP.HASP.HaspInfo.jeTovarniKlic;
                case AppConstants.FeatureFlag.Development:
                    return AHoHASP.HASP.HaspInfo.Je_VYVOJ_SW || (int)AHoHASP.HASP.HaspInfo.RoleKlic == 1489;
                case AppConstants.FeatureFlag.Testing:
                    return AHoHASP.HASP.HaspInfo.Je_VYVOJ_SW || AHoHASP.HASP.HaspInfo.Je_TESTOVACI || (int)AHoHASP.HASP.HaspInfo.RoleKlic == 1312;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Renders the table as fixed-width text. Each column's width is the longest of its name
        /// and its cell texts, plus two spaces. For example, a column "Id" with values "7" and
        /// "123" gets width 3, so every cell is padded to 5. A null table or one with no columns
        /// gives an empty string; a table with columns but no rows gives only the header and the
        /// dash line.
        /// </summary>
        public string FormatTableAsText(DataTable dt)
        {
            if (dt == null || dt.Columns.Count == 0)
                return string.Empty;

            int[] widths = new int[dt.Columns.Count];
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                widths[i] = dt.Columns[i].ColumnName.Length;
            }

            foreach (DataRow row in dt.Rows)
            {
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    int length = row[i].ToString().Length;
                    if (length > widths[i])
                        widths[i] = length;
                }
            }

            StringBuilder sbOutput = new StringBuilder();
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                sbOutput.Append(dt.Columns[i].ColumnName.PadRight(widths[i] + 2));
            }
            sbOutput.AppendLine();
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                // The dash line spans the full padded width of each column, so it lines up under
                // the header.
                sbOutput.Append(new string('-', widths[i] + 2));
            }
            sbOutput.AppendLine();
            foreach (DataRow row in dt.Rows)
            {
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    sbOutput.Append(row[i].ToString().PadRight(widths[i] + 2));
                }
                sbOutput.AppendLine();
            }

            return sbOutput.ToString();
        }

        /// <summary>
        /// Builds the GPRS registration report line by line through AppendReportLine. The report is
        /// passed by ref, so the changes that method makes to it carry over from call to call.
        /// Records with Verze above 2 get a wider label column (Start 50 instead of 30) and six
        /// extra battery lines.
        /// </summary>
        public string BuildRegistrationReport(REGISTRACEGPRSDATA data)
        {
            ReportFormatter report = new ReportFormatter();
            report.Buffer = new StringBuilder();
            report.Start = 30;
            report.Length = 50;
            if (data.Verze > 2)
            {
                report.Start = 50;
                report.Length = 50;
            }

            AppendReportLine(CommonCore.Properties.Resources.sIdentifikaceStanice, data.NazevStanice, ref report);
            AppendReportLine(CommonCore.Properties.Resources.sVyrobniCisloPristroje, data.VyrobniCisloPristroje.ToString(), ref report);
            AppendReportLine(string.Concat(CommonCore.Properties.Resources.sVerzeFW, StringLookup.ws(-787202882), CommonCore.Properties.Resources.sModem, StringLookup.ws(-787203483)), data.VerzeFWModem, ref report);
            AppendReportLine(string.Concat(CommonCore.Properties.Resources.sLokalniIP, StringLookup.ws(-787202882), CommonCore.Properties.Resources.sPraveTed, StringLookup.ws(-787203483)), data.LocalIP, ref report);
            AppendReportLine(CommonCore.Properties.Resources.sIdSim, data.ID_SIM, ref report);
            AppendReportLine(CommonCore.Properties.Resources.sIdModem, data.ID_Modem, ref report);

            // Signal strength and battery capacity use one format and unit string, while battery
            // voltage uses another pair.
            string label = CommonCore.Properties.Resources.sLastGSMpower;
            float value = data.SilaSignalu;
            AppendReportLine(label, value.ToString(StringLookup.ws(-787194575)) + StringLookup.ws(-787194568), ref report);

            label = CommonCore.Properties.Resources.sModemBaterieKapacita;
            value = data.BatCapacityModem;
            AppendReportLine(label, value.ToString(StringLookup.ws(-787194575)) + StringLookup.ws(-787194568), ref report);

            label = CommonCore.Properties.Resources.sModemBaterieNapeti;
            value = data.BatVoltageModem;
            AppendReportLine(label, value.ToString(StringLookup.ws(-787194585)) + StringLookup.ws(-787194578), ref report);

            // A zero LastErr prints a fixed text. Any other value is formatted with its byte cast,
            // its full value and its time.
            if (data.LastErr == 0)
            {
                AppendReportLine(CommonCore.Properties.Resources.sPosledniChyba, StringLookup.ws(-787202224), ref report);
            }
            else
            {
                AppendReportLine(CommonCore.Properties.Resources.sPosledniChyba, string.Format(StringLookup.ws(-787194603), (byte)data.LastErr, data.LastErr, data.LastErrTime), ref report);
            }

            // Only records with Verze above 2 carry these battery-hour fields, which matches the
            // wider layout chosen above.
            if (data.Verze > 2)
            {
                AppendReportLine(CommonCore.Properties.Resources.sModemText_1, data.BatCapacityHours.ToString(), ref report);
                AppendReportLine(CommonCore.Properties.Resources.sModemText_2, data.BatHours.ToString(), ref report);
                AppendReportLine(CommonCore.Properties.Resources.sModemText_3, data.BatCapacityInit.ToString(), ref report);
                AppendReportLine(CommonCore.Properties.Resources.sModemText_4, data.BatCapacityHoursModem.ToString(), ref report);
                AppendReportLine(CommonCore.Properties.Resources.sModemText_5, data.BatHoursModem.ToString(), ref report);
                AppendReportLine(CommonCore.Properties.Resources.sModemText_6, data.BatCapacityInitModem.ToString(), ref report);
            }

            return report.Buffer.ToString();
        }
    }
}
