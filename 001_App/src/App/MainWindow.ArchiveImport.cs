/*
 * Builds text output and handles user actions for the main window. dataTableToPlainText lays out
 * any DataTable as fixed-width columns, and BuildDeviceReport feeds label and value pairs for one
 * modem registration record through AppendReportLine into a shared ReportFormat. ImportArchive
 * parses a chosen communication archive, moves the produced file to a time-stamped name under
 * ArchiveFolder, and then opens that file, the original, or a text log. GetIntField reads the
 * first row of SettingsTable, and HasDlmsMode and FormatDlmsStatus build on it, so SettingsTable
 * must have a row whenever a requested column exists. ValidateMemberNames checks every type and
 * member name of the running assembly with IsFlaggedName.
 */
using GPRSNorm;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace App
{
    /// Interaction logic for MainWindow.xaml
    public sealed partial class MainWindow : Window
    {
        /// <summary>
        /// Each column is as wide as its longest header or cell text plus two spaces, so every row
        /// lines up under its header. Example: a column named Id holding 7 and 12345 gets width 5 +
        /// 2 = 7.
        /// </summary>
        public string dataTableToPlainText(DataTable tableIn)
        {
            StringBuilder sb;
            int[] maxLengths;
            int i, j, k, l;
            string returnVal;
            int valueLength;

            // A null table, or one with no columns, gives an empty string. A table with columns
            // but no rows still yields the header and underline lines.
            bool emptyTable = tableIn == null || tableIn.Columns.Count == 0;
            if (emptyTable)
                returnVal = string.Empty;
            else    // Table has columns
            {
                // Find max column widths
                maxLengths = new int[tableIn.Columns.Count];
                // Widths start at the header lengths, so a header is never cut when all of its
                // values are shorter.
                for (i = 0; i < tableIn.Columns.Count; i++)
                    maxLengths[i] = tableIn.Columns[i].ColumnName.Length;
                foreach (DataRow row in tableIn.Rows)
                {
                    for (j = 0; j < tableIn.Columns.Count; j++)
                    {
                        // Cells are measured through ToString, so a DBNull cell counts as empty
                        // text. Writing uses the same conversion, which keeps the widths and the
                        // output in step.
                        valueLength = row[j].ToString().Length;
                        if (valueLength > maxLengths[j])
                            maxLengths[j] = valueLength;
                    }
                }

                sb = new StringBuilder();

                // Write column name
                for (k = 0; k < tableIn.Columns.Count; ++k)
                    sb.Append(tableIn.Columns[k].ColumnName.PadRight(maxLengths[k] + 2));

                // Every line ends with a line break, including the last data row.
                sb.AppendLine();

                // Write underline
                for (l = 0; l < tableIn.Columns.Count; ++l)
                    sb.Append(new string('-', maxLengths[l] + 2));

                sb.AppendLine();

                // Insert value and padd each value in column with whitespaces
                foreach (DataRow rrow in tableIn.Rows)
                {
                    // Every cell is padded, including the last one in a row, so each line carries
                    // trailing spaces.
                    for (i = 0; i < tableIn.Columns.Count; ++i)
                        sb.Append(rrow[i].ToString().PadRight(maxLengths[i] + 2));

                    sb.AppendLine();
                }

                returnVal = sb.ToString();
            }

            return returnVal;
        }
        /// <summary>
        /// Passes each label and value to AppendReportLine with the same ReportFormat by ref, so
        /// every line goes into one builder with one layout. Start and Length are 30 and 50 when
        /// Verze is 2 or less. For a later Verze, Start becomes 50 and six battery lines are added
        /// at the end.
        /// </summary>
        public string BuildDeviceReport(REGISTRACEGPRSDATA reg)
        {
            float ftemp;
            bool boolBool;
            string sTemp;
            // ReportFormat starts from default, and its builder must be set before the first
            // AppendReportLine call. Passing it by ref keeps whatever that method changes between
            // calls.
            ReportFormat _structgetReg = default(ReportFormat);
            _structgetReg.Builder = new StringBuilder();
            _structgetReg.Start = 30;
            _structgetReg.Length = 50;
            // The same Verze > 2 test appears again near the end. Both tests must agree so that
            // the wider layout and the extra lines always go together.
            boolBool = reg.Verze > 2;
            if (boolBool)
            {
                _structgetReg.Start = 50;
                _structgetReg.Length = 50;
            }

            AppendReportLine(CommonCore.Properties.Resources.sIdentifikaceStanice, reg.NazevStanice, ref _structgetReg);
            AppendReportLine(CommonCore.Properties.Resources.sVyrobniCisloPristroje, reg.VyrobniCisloPristroje.ToString(), ref _structgetReg);
            AppendReportLine(CommonCore.Properties.Resources.sVerzeFW + StringLookup.Get(-434671589) + CommonCore.Properties.Resources.sModem + StringLookup.Get(-434671600), reg.VerzeFWModem, ref _structgetReg);
            AppendReportLine(CommonCore.Properties.Resources.sLokalniIP + StringLookup.Get(-434671589) + CommonCore.Properties.Resources.sPraveTed + StringLookup.Get(-434671600), reg.LocalIP, ref _structgetReg);
            AppendReportLine(CommonCore.Properties.Resources.sIdSim, reg.ID_SIM, ref _structgetReg);
            AppendReportLine(CommonCore.Properties.Resources.sIdModem, reg.ID_Modem, ref _structgetReg);
            string text = CommonCore.Properties.Resources.sLastGSMpower;
            // ftemp is reused for signal strength and the two battery values. Each is formatted
            // with a looked-up format string and followed by a suffix, and voltage uses a
            // different format and suffix from the other two.
            ftemp = reg.SilaSignalu;
            AppendReportLine(text, ftemp.ToString(StringLookup.Get(-434698826)) + StringLookup.Get(-434698833), ref _structgetReg);
            string text2 = CommonCore.Properties.Resources.sModemBaterieKapacita;
            ftemp = reg.BatCapacityModem;
            AppendReportLine(text2, ftemp.ToString(StringLookup.Get(-434698826)) + StringLookup.Get(-434698833), ref _structgetReg);
            string text3 = CommonCore.Properties.Resources.sModemBaterieNapeti;
            ftemp = reg.BatVoltageModem;
            AppendReportLine(text3, ftemp.ToString(StringLookup.Get(-434698844)) + StringLookup.Get(-434698659), ref _structgetReg);
            // A LastErr equal to the enum's default value is shown as a fixed text. Any other
            // value is formatted with its byte code, its enum name and LastErrTime.
            boolBool = reg.LastErr == default(MODEM_ERROR);
            if (boolBool)
                AppendReportLine(CommonCore.Properties.Resources.sPosledniChyba, StringLookup.Get(-434671608), ref _structgetReg);
            else
                AppendReportLine(CommonCore.Properties.Resources.sPosledniChyba, string.Format(StringLookup.Get(-434698678), (byte)reg.LastErr, reg.LastErr, reg.LastErrTime), ref _structgetReg);
            boolBool = reg.Verze > 2;
            if (boolBool)
            {
                // These counters use plain ToString, with no format or unit suffix.
                AppendReportLine(CommonCore.Properties.Resources.sModemText_1, reg.BatCapacityHours.ToString(), ref _structgetReg);
                AppendReportLine(CommonCore.Properties.Resources.sModemText_2, reg.BatHours.ToString(), ref _structgetReg);
                AppendReportLine(CommonCore.Properties.Resources.sModemText_3, reg.BatCapacityInit.ToString(), ref _structgetReg);
                AppendReportLine(CommonCore.Properties.Resources.sModemText_4, reg.BatCapacityHoursModem.ToString(), ref _structgetReg);
                AppendReportLine(CommonCore.Properties.Resources.sModemText_5, reg.BatHoursModem.ToString(), ref _structgetReg);
                AppendReportLine(CommonCore.Properties.Resources.sModemText_6, reg.BatCapacityInitModem.ToString(), ref _structgetReg);
            }

            sTemp = _structgetReg.Builder.ToString();
            return sTemp;
        }
        /// <summary>
        /// Returns true after showing the hit count k and the collected names, or false with no
        /// message when nothing matched. The binding flags cover instance and static, public and
        /// non-public members. Each hit adds one to k and appends the owning type's name, whether
        /// the hit is the type itself or one of its members.
        /// </summary>
        private bool ValidateMemberNames()
        {
            string sTypes;
            bool true_;
            Assembly myAssembly;
            Type[] types;
            MemberInfo[] myMembers;
            int k;

            myAssembly = Assembly.GetExecutingAssembly();
            // GetTypes throws ReflectionTypeLoadException when any type in the assembly cannot be
            // loaded.
            types = myAssembly.GetTypes();
            k = 0;
            sTypes = string.Empty;
            foreach (Type t in types)
            {
                if (this.IsFlaggedName(t.Name))
                {
                    ++k;
                    sTypes = sTypes + t.Name + StringLookup.Get(-434670351);
                }
                myMembers = t.GetMembers(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                foreach (MemberInfo mi in myMembers)
                {
                    if (this.IsFlaggedName(mi.Name))
                    {
                        ++k;
                        sTypes = sTypes + t.Name + StringLookup.Get(-434670351);
                    }
                }
            }

            if (k == 0)
                true_ = false;
            else
            {
                this.ShowMessage(StringLookup.Get(-434698625) + k.ToString() + StringLookup.Get(-434670637) + sTypes);
                true_ = true;
            }
            return true_;
        }
        /// <summary>
        /// True when the name starts with any of three looked-up prefixes. StartsWith without a
        /// comparison argument compares using the current culture.
        /// </summary>
        private bool IsFlaggedName(string t)
        {
            bool tempBool;
            tempBool = t.StartsWith(StringLookup.Get(-434698746)) || t.StartsWith(StringLookup.Get(-434698692)) || t.StartsWith(StringLookup.Get(-434698710));
            return tempBool;
        }
        /// <summary>
        /// Shows one of two closing messages. When names were found, the scan's own message is
        /// shown first.
        /// </summary>
        private void OnValidateClick(object sender, RoutedEventArgs e)
        {
            bool boolCheck = this.ValidateMemberNames();
            if (boolCheck)
                this.ShowMessage(StringLookup.Get(-434698714));
            else
                this.ShowMessage(StringLookup.Get(-434698613));
        }
        /// <summary>
        /// The dialog opens in the folder remembered for this window. The folder is recorded only
        /// when a file is chosen, and that file is imported with an empty output suffix.
        /// </summary>
        private void OnBrowseArchiveClick(object sender, RoutedEventArgs e)
        {
            OpenFileDialog _openFileDialog = new OpenFileDialog();
            _openFileDialog.Filter = StringLookup.Get(-434698384);
            DialogDirectoryCache.SetInitialDirectory(DialogDirectoryCache.DialogKind.mainWindowModemArchive, _openFileDialog, this.GetUnitLabel(DialogDirectoryCache.DialogKind.mainWindowModemArchive));
            // A null dialog result counts as no selection.
            bool selected = _openFileDialog.ShowDialog().GetValueOrDefault();
            if (selected)
            {
                DialogDirectoryCache.RememberDirectory(DialogDirectoryCache.DialogKind.mainWindowModemArchive, _openFileDialog);
                string famPath = Path.GetFullPath(_openFileDialog.FileName);
                this.ImportArchive(famPath, string.Empty);
            }
        }
        /// <summary>
        /// Only a parse result equal to the default State counts as success. On success, the output
        /// is looked for under two prefixed names in ArchiveFolder and moved to one name built from
        /// outExtension and the current time stamp.
        /// </summary>
        internal void ImportArchive(string pathFile, string outExtension)
        {
            Norm _archiv = new Norm();
            Norm.State parsedFirst2 = _archiv.ParseCommunicationArchive(800u, true, -1, pathFile, true, true);
            bool b = parsedFirst2 == default(Norm.State);
            if (b)
            {
                string path1 = this.ArchiveFolder + StringLookup.Get(-434698466) + Path.GetFileName(pathFile);
                string path2 = this.ArchiveFolder + StringLookup.Get(-434671296) + Path.GetFileName(pathFile);
                string path3_ = this.ArchiveFolder + StringLookup.Get(-434698473) + outExtension + StringLookup.Get(-434671296) + FormatFileTime(DateTime.Now) + StringLookup.Get(-434669888);
                // File.Move throws IOException when the target already exists.
                bool b2 = File.Exists(path1);
                if (b2)
                    File.Move(path1, path3_);

                bool b3 = File.Exists(path2);
                if (b3)
                    File.Move(path2, path3_);

                // If neither candidate file existed, nothing was moved, and the missing target is
                // reported as an error.
                bool fileNotExist = !File.Exists(path3_);
                if (fileNotExist)
                {
                    this.ShowError(CommonCore.Properties.Resources.sChybaOperace + CommonCore.Properties.Resources.sArchivKomunikace + StringLookup.Get(-434671531) + CommonCore.Properties.Resources.sArchiv.ToLower() + StringLookup.Get(-434698447));
                }
                else
                {
                    // When the jeTovarniKlic flag is set, the user is asked about a text log.
                    // Answer 1 saves the parsed archive beside path3_ with a changed extension and
                    // opens path3_; any other answer opens the original pathFile. Without the
                    // flag, path3_ is opened directly.
                    bool b4 = AHoHASP.HASP.HaspInfo.jeTovarniKlic;
                    if (b4)
                    {
                        bool save2txt = this.AskUser(StringLookup.Get(-434698459)) == (EventReturn)1;
                        bool value = save2txt;
                        if (value)
                        {
                            _archiv.SaveAsLog(Path.ChangeExtension(path3_, StringLookup.Get(-434698032)), _archiv.Parse(path3_));
                            this.OpenFileSafely(path3_);
                        }
                        else
                        {
                            this.OpenFileSafely(pathFile);
                        }
                    }
                    else
                    {
                        this.OpenFileSafely(path3_);
                    }
                }
            }
            else
            {
                // Reached when parsing returns any non-default State. No file is moved in that
                // case.
                this.ShowError(CommonCore.Properties.Resources.sChybaOperace + CommonCore.Properties.Resources.sArchivKomunikace + StringLookup.Get(-434671531) + CommonCore.Properties.Resources.sArchiv.ToLower() + StringLookup.Get(-434698034));
            }
        }
        /// <summary>
        /// Reads idData as an int from the first row, or returns 0 when no such column exists.
        /// Rows[0] throws when the table has no rows, and Field&lt;int&gt; throws when the cell is
        /// DBNull or holds a value that is not an int.
        /// </summary>
        internal int GetIntField(string idData)
        {
            int _return_val;
            bool exists = this.SettingsTable.Columns.Contains(idData);
            if (exists)
                _return_val = this.SettingsTable.Rows[0].Field<int>(idData);
            else
                _return_val = 0;
            return _return_val;
        }
        /// <summary>
        /// The status is wrapped in fixed fragments only when HasDlmsMode is true. Otherwise the
        /// result is an empty string, so it can be appended either way.
        /// </summary>
        internal string FormatDlmsStatus(ACTUAL_INFORMATION ms)
        {
            bool isRRF;
            string returnVal;
            isRRF = this.HasDlmsMode();
            if (isRRF)
                returnVal = StringLookup.Get(-434697987) + string.Format(StringLookup.Get(-434680885), ms.OkamzityStatus.statusDLMS) + StringLookup.Get(-434671600);
            else
                returnVal = string.Empty;
            return returnVal;
        }
        /// <summary>
        /// True when the looked-up settings field holds 1 or 2. A missing column reads as 0 and
        /// gives false, and the field is read once for each comparison.
        /// </summary>
        internal bool HasDlmsMode()
        {
            bool rrf;
            rrf = this.GetIntField(StringLookup.Get(-434670389)) == 1 || this.GetIntField(StringLookup.Get(-434670389)) == 2;
            bool value;
            if (rrf)
                value = true;
            else
                value = false;
            return value;
        }
        /// <summary>
        /// First removes every occurrence of one looked-up text from the whole string, then splits
        /// on commas. Only items exactly 10 characters long are kept; any other item shows a
        /// message and is skipped. Example: when the removed text does not occur, 1234567890,12
        /// gives one ID plus a message for 12. Empty input gives one empty item and so one message.
        /// Convert.ToUInt64 throws on a 10-character item that is not a number.
        /// </summary>
        internal List<ulong> ParseIdList(string lst_)
        {
            List<ulong> next_oa = new List<ulong>();
            string lst__ = lst_;
            lst__ = lst__.Replace(StringLookup.Get(-434671531), string.Empty);
            string[] list = lst__.Split(new char[] { ',' });
            int j = 0;
            while (j < list.Length)
            {
                bool b = list[j].Length != 10;
                if (b)
                    this.ShowMessage(StringLookup.Get(-434698004) + list[j] + StringLookup.Get(-434698081));
                else
                    next_oa.Add(Convert.ToUInt64(list[j]));
                ++j;
            }
            return next_oa;
        }
        /// <summary>
        /// Builds a vertical StackPanel holding a TextBlock with SetVal_ and a 150 by 40 button,
        /// styled from window resources. FindResource throws when a key is missing. The button
        /// factory is kept on a GridClickBinder, and its AttachClickHandler runs through the
        /// application dispatcher before the template is set on the grid.
        /// </summary>
        internal void AddRowDetailsTemplate(DataGrid _dataGrid_, string SetVal_)
        {
            GridClickBinder binder = new GridClickBinder();
            binder.DataGrid = _dataGrid_;
            DataTemplate template = new DataTemplate();
            FrameworkElementFactory facMain_ = new FrameworkElementFactory(typeof(StackPanel));
            facMain_.SetValue(StackPanel.OrientationProperty, Orientation.Vertical);

            FrameworkElementFactory facBtnContent = new FrameworkElementFactory(typeof(TextBlock));
            facBtnContent.SetValue(TextBlock.TextProperty, SetVal_);
            facBtnContent.SetValue(FrameworkElement.StyleProperty, (Style)this.FindResource(StringLookup.Get(-434698105)));
            facBtnContent.SetValue(FrameworkElement.MarginProperty, new Thickness(5.0));
            facMain_.AppendChild(facBtnContent);

            binder.ButtonFactory = new FrameworkElementFactory(typeof(Button));
            binder.ButtonFactory.SetValue(FrameworkElement.StyleProperty, (Style)this.FindResource(StringLookup.Get(-434698069)));
            binder.ButtonFactory.SetValue(ContentControl.ContentProperty, Telves.Comms.Core.ResourceString.GetString(StringLookup.Get(-434697894)));
            binder.ButtonFactory.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Left);
            binder.ButtonFactory.SetValue(FrameworkElement.MarginProperty, new Thickness(5.0));
            binder.ButtonFactory.SetValue(FrameworkElement.WidthProperty, 150.0);
            binder.ButtonFactory.SetValue(FrameworkElement.HeightProperty, 40.0);
            Application.Current.Dispatcher.Invoke(new Action(binder.AttachClickHandler));
            facMain_.AppendChild(binder.ButtonFactory);
            template.VisualTree = facMain_;
            binder.DataGrid.RowDetailsTemplate = template;
        }
        internal string getAppVersion(bool bFile)
        {
            string sVersion;
            string sVersionPart;
            int index;
            sVersion = GetAssemblyVersion();
            index = sVersion.LastIndexOf('.');

            bool b = index >= 0 && index < sVersion.Length - 1;
            if (b)
            {
                sVersionPart = sVersion.Substring(index + 1);
                bool isFormat = bFile;
                if (isFormat)
                    return sVersionPart;
                else
                    return StringLookup.Get(-434697898) + sVersionPart + StringLookup.Get(-434671600);
            }
            return string.Empty;
        }
    }
}
