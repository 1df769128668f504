/*
 * Code-behind helpers for the main window, covering licensing, station configuration paths, data
 * grids and device reads. CheckLicense loads or reuses `currentLock` from LockManager and checks
 * its expiry before ShowLicenseWindow, which puts that lock's expiry date and use count into the
 * window title. HasBasicRole and HasExtendedRole check the key data in `HaspInfo`.
 * SetTreeStructure stores the selected station tree and recomputes the ConfigFile paths derived
 * from its name. CreateArchiveRequests builds archive requests whose sub-commands
 * GetSubCommandName maps to names, and ReadDeviceData runs a driver command on the UI thread
 * through a DriverCommandRunner.
 */
using static AHoHASP.HASP;
using Telves.Comms.Core;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Devices;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Core.Security;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App.Resources
{
    public sealed partial class MainWindow : Window
    {
        /// <summary>
        /// Starts the program at `path` without waiting for it to exit, passing `arg` as one
        /// double-quoted argument.
        /// </summary>
        internal void RunExternalProcess(string path, string arg)
        {
            Process myProcess = new Process();
            myProcess.StartInfo.FileName = path;
            // Embedded quotes are backslash-escaped and null becomes an empty string. For example,
            // `a "b"` is passed as `"a \"b\""`, and null is passed as `""`.
            myProcess.StartInfo.Arguments = "\"" + (arg ?? string.Empty).Replace("\"", "\\\"") + "\"";
            myProcess.Start();
        }

        /// <summary>
        /// Reverse lookup that returns the first resource key whose localized string equals the
        /// text. Returns the text itself when no key matches. The keys are read from the
        /// program's own embedded resources, the ones the ResourceManager looks them up in.
        /// </summary>
        internal string LookupResourceName(string text)
        {
            string res = null;
            // The reader only enumerates the keys of the embedded `.resources` stream named after
            // the ResourceManager base name. Each value is then fetched through the
            // ResourceManager, so the text is compared against the culture that manager resolves.
            using (var reader = new ResourceReader(typeof(global::App.Resources.Resources).Assembly.GetManifestResourceStream(global::App.Resources.Resources.ResourceManager().BaseName + ".resources")))
            {
                var enumerator = reader.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    var name = (string)enumerator.Key;
                    object val = global::App.Resources.Resources.ResourceManager().GetObject(name);
                    // Non-string resources such as images are skipped, and the first key in
                    // enumeration order wins when several keys share the same text.
                    if (val.GetType() == typeof(string) && global::App.Resources.Resources.ResourceManager().GetString(name) == text)
                    {
                        res = name;
                        break;
                    }
                }
            }
            return res ?? text;
        }

        /// <summary>
        /// Returns true once `isLoaded` is set. Before that, it returns the window's IsActive, read
        /// synchronously through the dispatcher because window properties belong to the UI thread.
        /// </summary>
        internal bool CheckLicenseOnUi()
        {
            bool ret;
            if (isLoaded)
            {
                ret = true;
            }
            else
            {
                bool licenseValid = false;
                Application.Current.Dispatcher.Invoke(delegate
                {
                    licenseValid = this.IsActive;
                });

                ret = licenseValid;
            }
            return ret;
        }

        /// <summary>
        /// Only ever makes the button visible. A false argument, or a key failing HasExtendedRole,
        /// leaves the current visibility unchanged.
        /// </summary>
        internal void SetLicenseButtonVisibility(bool visible)
        {
            if (visible && HasExtendedRole())
                licenseButton.Visibility = System.Windows.Visibility.Visible;
        }

        internal bool HasBasicRole()
        {
            // Passes when the `jeJochecKlic` flag is set or RoleKlic equals 1489.
            if (HaspInfo.jeJochecKlic || (int)HaspInfo.RoleKlic == 1489)
                return true;
            return false;
        }

        internal bool HasExtendedRole()
        {
            // Accepts everything HasBasicRole accepts plus RoleKlic 1131, so any key with the
            // basic role also has the extended one.
            if (HaspInfo.jeJochecKlic || (int)HaspInfo.RoleKlic == 1489 || (int)HaspInfo.RoleKlic == 1131)
                return true;
            return false;
        }

        /// <summary>
        /// The tree must be stored first, because the station name is built from
        /// CurrentTreeStructure. For serial "123" and station path name "A", the name is "123_A"
        /// and the settings file becomes the looked-up prefix + ActiveVersion +
        /// "123_A\Setting3.dat". A null tree yields the Strings.Text158 fallback name instead.
        /// </summary>
        internal TreeStructure SetTreeStructure(TreeStructure tree)
        {
            CurrentTreeStructure = tree;

            string writer = BuildStationName(TYPE_NAME_DT.FULL, CurrentTreeStructure);

            ConfigFile.SettingsFile = ResourceLookup.jl(1752800267) + ActiveVersion + writer + "\\Setting3.dat";
            ConfigFile.DevicesDirectory = ResourceLookup.jl(1752800267) + ActiveVersion + writer + "\\SeparateDevices";
            // Unlike the two paths above, the sub path carries neither the looked-up prefix nor
            // ActiveVersion.
            ConfigFile.DevicesSubPath = writer + "\\SeparateDevices";
            return CurrentTreeStructure;
        }

        /// <summary>
        /// Returns the Base64-decoded SetProtocolBar2 value of the first cached row matching the
        /// device serial text and module configuration CRC. Returns null when the ELCOR3 flag is
        /// off, the CRC is 0, or nothing matches.
        /// </summary>
        internal byte[] LoadCachedConfig(SYSTEMDATAKONST systemData)
        {
            // Directory.GetFiles returns each name combined with ActiveVersion, and the looked-up
            // prefix is then prepended to it below.
            var directories = System.IO.Directory.GetFiles(ActiveVersion, "*.dat");
            if (systemData.Umi_ELCOR3 && systemData.CRC_KonfiguraceModulu != 0)
            {
                for (int i = 0; i < directories.Length; i++)
                {
                    string path = ResourceLookup.jl(1752800267) + directories[i];

                    // The settings file shares the .dat extension but holds no cached
                    // configurations, so it is skipped.
                    if (path.Contains("Setting3.dat"))
                        continue;

                    if (!DetailView2.RecordExists(path, "SetProtocolBar2"))
                        continue;

                    DataTable dataT = DetailView2.QueryTable(path, "SetProtocolBar2");

                    for (int j = 0; j < dataT.Rows.Count; j++)
                    {
                        // Column 2 holds the serial text and column 4 the CRC. A CRC cell outside
                        // 0..65535 makes Convert.ToUInt16 throw an OverflowException.
                        if (systemData.VyrobniCisloPristrojeText == dataT.Rows[j].ItemArray[2].ToString() && systemData.CRC_KonfiguraceModulu == Convert.ToUInt16(dataT.Rows[j].ItemArray[4]))
                            return Convert.FromBase64String((string)dataT.Rows[j].ItemArray[dataT.Columns.IndexOf("SetProtocolBar2")]);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// NameDir gives the station path name, NoSN the serial text, and FULL "serial_station". A
        /// null tree or any other enum value falls through to Strings.Text158.
        /// </summary>
        internal string BuildStationName(TYPE_NAME_DT nameType, TreeStructure tri)
        {
            if (tri != null)
                switch (nameType)
                {
                    case TYPE_NAME_DT.NameDir:
                        return tri.SystemData.NazevStaniceJakoCesta;
                    case TYPE_NAME_DT.NoSN:
                        return tri.ConstParam.VyrobniCisloPristrojeText;
                    case TYPE_NAME_DT.FULL:
                        return tri.ConstParam.VyrobniCisloPristrojeText + "_" + tri.SystemData.NazevStaniceJakoCesta;
                }
            return Strings.Text158;
        }

        internal void ScrollToSelectedRow(DataGrid dataGrid)
        {
            if (dataGrid.SelectedItem != null)
            {
                dataGrid.ScrollIntoView(dataGrid.SelectedItem);
                // ScrollIntoView alone may leave the row container ungenerated under
                // virtualization. The layout pass lets ContainerFromItem find it; that call still
                // returns null if the row is not realized.
                dataGrid.UpdateLayout();
                var item = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromItem(dataGrid.SelectedItem);
                if (item != null)
                    item.BringIntoView();
            }
        }

        /// <summary>
        /// Moves the selected row one place by copying its values into a new row of the same table,
        /// removing the original and inserting the copy. SelectedIndex is used as a DataTable row
        /// index, so the grid's view must show rows in table order.
        /// </summary>
        internal void MoveSelectedRow(DataGrid that, bool up) // Up or Down
        {
            if (that.SelectedItem != null)
            {
                int curIndex = that.SelectedIndex;
                DataTable pController = ((DataView)that.ItemsSource).Table;
                DataRow selRow = pController.Rows[curIndex];
                DataRow oldRow = pController.NewRow();
                oldRow.ItemArray = selRow.ItemArray;

                pController.Rows.RemoveAt(curIndex);

                // For 5 rows with index 2 selected, moving up inserts at 1. Moving down inserts at
                // 3 among the 4 remaining rows, so the row ends up one place lower.
                if (up)
                {
                    if (curIndex > 0)
                        curIndex = --curIndex;
                }
                else
                {
                    if (curIndex < that.Items.Count)
                        curIndex = ++curIndex;
                }
                var newIndex = curIndex;
                // An index past the row count goes through Rows.Add. InsertAt with an index equal
                // to the count appends as well.
                if (newIndex > pController.Rows.Count)
                {
                    pController.Rows.Add(oldRow);
                }
                else
                {
                    pController.Rows.InsertAt(oldRow, newIndex);
                }

                // Rebinding to DefaultView, then reselecting, scrolling and focusing keeps the
                // moved row selected, visible and ready for the next keyboard move.
                that.ItemsSource = pController.DefaultView;
                that.SelectedIndex = newIndex;

                ScrollToSelectedRow(that);


                that.Focus();

            }
        }

        /// <summary>
        /// Collects BackupFolder files whose names contain `pattern` (case-sensitive), newest write
        /// time first. If HasValidFile accepts them, the newest full path goes to LogStatus.
        /// </summary>
        internal void OpenLatestFile(string pattern)
        {
            var where = from file in new DirectoryInfo(BackupFolder).EnumerateFiles()
                        where file.Name.Contains(pattern)
                        select file;


            System.IO.FileInfo[] ordered = where.OrderByDescending(x => x.LastWriteTime).ToArray();


            if (HasValidFile(ordered))
            {
                LogStatus(ordered[0].FullName);
            }
        }



        internal void CheckLicense()
        {
            // With the Je_VYVOJ_CELY flag set, the window opens without loading any lock.
            // ShowLicenseWindow also skips the lock-based title in this case.
            if (HaspInfo.Je_VYVOJ_CELY)
            {
                ShowLicenseWindow();
                return;
            }
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                // With the `jeTovarniKlic` flag set, the lock is loaded once and reused on later
                // calls; otherwise it is reloaded on every call.
                if (HaspInfo.jeTovarniKlic)
                {
                    if (currentLock == null)
                        currentLock = new LockManager.ClassLock().Load();
                }
                else
                {
                    currentLock = new LockManager.ClassLock().Load();
                }
                // Every branch clears the wait cursor before showing a message or window,
                // including the catch below, so a failed Load never leaves the cursor stuck.
                if (DateTime.Now > currentLock.ExpireTime)
                {
                    Mouse.OverrideCursor = null;
                    ShowStatusMessage(Telves.Comms.Core.ResourceString.GetString("MessageBoxExpirXters") + "\n\n" + AppResources.GetText03() + "\n" + FormatDate(currentLock.ExpireTime));
                    return;
                }
                else
                {
                    Mouse.OverrideCursor = null;
                    ShowLicenseWindow();
                }

            }
            catch (Exception exce)
            {
                Mouse.OverrideCursor = null;
                ShowStatusMessage(AppResources.LocalizedString1752769033 + ResourceLookup.jl(1752818195) + Telves.Comms.Core.ResourceString.GetString("MessageBoxIdentifyErr") + "\n" + exce.Message);
            }

        }

        /// <summary>
        /// Keeps a single license window. While `licenseWindow` is set, further calls only post a
        /// status message.
        /// </summary>
        internal void ShowLicenseWindow()
        {
            if (licenseWindow == null)
            {
                licenseWindow = new MainWindow2(this);
                if (!HaspInfo.Je_VYVOJ_CELY)
                {
                    // Reads `currentLock`, so outside the Je_VYVOJ_CELY case a lock must already
                    // be loaded, as CheckLicense does before calling here.
                    licenseWindow.Title += ResourceLookup.jl(1752809257) + Strings.Text011 + ResourceLookup.jl(1752816712) + FormatDate(currentLock.ExpireTime) + ResourceLookup.jl(1752816639) + Strings.LocalizedText205 + ResourceLookup.jl(1752816815) + AppResources.LocalizedString1752770728.ToLower() + ResourceLookup.jl(1752816712) + currentLock.NumberOfUse.ToString();
                }

                licenseWindow.Show();
            }
            else
            {
                ShowStatusMessage(Strings.LocalizedText145() + ResourceLookup.jl(1752816773) + AppResources.LocalizedString1752769033 + ResourceLookup.jl(1752816798));
            }
        }

        /// <summary>
        /// Reads the first-row value for one of two lookup keys, chosen by the `jeTovarniKlic`
        /// flag, and reports whether it contains the looked-up marker string.
        /// </summary>
        internal bool HasValidKey()
        {
            string ident = string.Empty;
            if (HaspInfo.jeTovarniKlic)
            {
                ident = ReadFirstRowValue(ResourceLookup.jl(1752813181));
            }
            else
            {
                ident = ReadFirstRowValue(ResourceLookup.jl(1752819183));
            }
            if (ident.Contains(ResourceLookup.jl(1752809250)))
                return true;
            return false;
        }

        /// <summary>
        /// Builds an open-ended range from the last update stored by DetailView2 up to
        /// Constants.MAX_TIME_VALUE. Note that `ctd` is passed before `tc` in that lookup, and `tc`
        /// plus the start time is also written to the console.
        /// </summary>
        internal Cas_Od_Do CreateTimeRange(string tc, string ctd)
        {
            Cas_Od_Do ddoCD = new Cas_Od_Do();
            ddoCD.casOd = new DATETIMEFabric(DetailView2.GetLastUpdate(ctd, tc));
            ddoCD.casDo = new DATETIMEFabric(Constants.MAX_TIME_VALUE);
            Console.WriteLine(tc + ddoCD.casOd.ToString(string.Empty));

            return ddoCD;
        }

        /// <summary>
        /// Returns the name string for each sub-command and an empty string for any other value.
        /// The numeric cases 4096, 128, 2048, 8192 and 1024 are the same values
        /// CreateArchiveRequests casts from hex; 256, 512, 16384, 32768 and 65536 have names but no
        /// request there.
        /// </summary>
        internal string GetSubCommandName(SUB_COMMAND subCommand)
        {
            if (subCommand == SUB_COMMAND.EL2_DATA_KONTROL_READ_ALL)
                return ResourceLookup.jl(1752816201);
            if (subCommand == SUB_COMMAND.EL2_DATA_INTERVALOVA_READ_ALL)
                return ResourceLookup.jl(1752816219);
            if (subCommand == SUB_COMMAND.EL2_DATA_UKTASKOVA_READ_ALL)
                return ResourceLookup.jl(1752816230);
            if ((int)subCommand == 4096)
                return ResourceLookup.jl(1752816243);
            if ((int)subCommand == 128)
                return ResourceLookup.jl(1752816152);
            if (subCommand == SUB_COMMAND.EL2_DATA_UDALOST_READ_ALL)
                return ResourceLookup.jl(1752816323);
            if ((int)subCommand == 8192)
                return ResourceLookup.jl(1752816379);
            if ((int)subCommand == 2048)
                return ResourceLookup.jl(1752816367);
            if ((int)subCommand == 1024)
                return ResourceLookup.jl(1752816295);
            if ((int)subCommand == 256)
                return ResourceLookup.jl(1752816165);
            if ((int)subCommand == 512)
                return ResourceLookup.jl(1752816176);
            if ((int)subCommand == 16384)
                return ResourceLookup.jl(1752816287);
            if ((int)subCommand == 32768)
                return ResourceLookup.jl(1752816306);
            if ((int)subCommand == 65536)
                return ResourceLookup.jl(1752816473);
            return string.Empty;
        }

        /// <summary>
        /// Writes the header lines, one empty line, a row of column names, then one line per data
        /// row. Every field, including the last, is followed by the separator: columns A and B with
        /// ";" give "A;B;". Values are written with ToString as they are, without quoting, and an
        /// existing file is overwritten.
        /// </summary>
        internal void ExportTableToFile(List<string> strInC, DataTable exPort, string pSav)
        {
            string separator = ResourceLookup.jl(1752822661);
            var csv = new StringBuilder();

            foreach (var item in strInC)
            {
                csv.AppendLine(item);
            }

            csv.Append(Environment.NewLine);

            foreach (DataColumn column in exPort.Columns)
            {
                csv.Append(column.ColumnName + separator);
            }
            csv.Append(Environment.NewLine);
            //A new line for every row in the datatable
            foreach (DataRow row in exPort.Rows)
            {
                foreach (DataColumn column in exPort.Columns)
                {
                    csv.Append(row[column].ToString() + separator);
                }
                csv.Append(Environment.NewLine);
            }
            //Save the file
            File.WriteAllText(pSav, csv.ToString());
        }

        internal structReadData ReadDeviceData(structReadData request, COMMAND command, SUB_COMMAND subCommand, object commandData)
        {
            // The command runs on the window's thread through its driver runner (as the
            // Configuration program's ReadDeviceData); the answer keeps the request's device and
            // constParam.
            DriverCommandRunner runner = new DriverCommandRunner { owner = this, request = request, command = command, subCommand = subCommand, commandData = commandData };
            // Dispatcher.Invoke blocks until RunDriverCommand has finished, so `runner.response`
            // is filled by the time it is read on the next line.
            Application.Current.Dispatcher.Invoke(new Action(runner.RunDriverCommand));
            structReadData response = runner.response;
            response.device = request.device;
            response.constParam = request.constParam;

            return response;
        }


        /// <summary>
        /// Returns nine requests in a fixed order, one per archive type, each with a default
        /// Cas_Od_Do range. Every sub-command used here has a matching name in GetSubCommandName.
        /// </summary>
        internal List<ConfigTables.ArchiveRequest> CreateArchiveRequests()
        {
            var itms = new List<ConfigTables.ArchiveRequest>();

            var el2Mit = new ConfigTables.ArchiveRequest();
            el2Mit.SubCommand = SUB_COMMAND.EL2_DATA_KONTROL_READ_ALL;
            el2Mit.ArchiveType = ARCHIVETYPE.CONTROL;
            el2Mit.Range = default(Cas_Od_Do);
            itms.Add(el2Mit);

            el2Mit = new ConfigTables.ArchiveRequest();
            el2Mit.SubCommand = SUB_COMMAND.EL2_DATA_INTERVALOVA_READ_ALL;
            el2Mit.ArchiveType = ARCHIVETYPE.INTERVAL;
            el2Mit.Range = default(Cas_Od_Do);
            itms.Add(el2Mit);

            el2Mit = new ConfigTables.ArchiveRequest();
            el2Mit.SubCommand = SUB_COMMAND.EL2_DATA_UKTASKOVA_READ_ALL;
            el2Mit.ArchiveType = ARCHIVETYPE.UKTASK;
            el2Mit.Range = default(Cas_Od_Do);
            itms.Add(el2Mit);

            el2Mit = new ConfigTables.ArchiveRequest();
            el2Mit.SubCommand = (SUB_COMMAND)0x1000;
            el2Mit.ArchiveType = ARCHIVETYPE.F1;
            el2Mit.Range = default(Cas_Od_Do);
            itms.Add(el2Mit);

            el2Mit = new ConfigTables.ArchiveRequest();
            el2Mit.SubCommand = (SUB_COMMAND)0x0080;
            el2Mit.ArchiveType = ARCHIVETYPE.SPOTR;
            el2Mit.Range = default(Cas_Od_Do);
            itms.Add(el2Mit);

            el2Mit = new ConfigTables.ArchiveRequest();
            el2Mit.SubCommand = SUB_COMMAND.EL2_DATA_UDALOST_READ_ALL;
            el2Mit.ArchiveType = ARCHIVETYPE.UDALOST;
            el2Mit.Range = default(Cas_Od_Do);
            itms.Add(el2Mit);

            el2Mit = new ConfigTables.ArchiveRequest();
            el2Mit.SubCommand = (SUB_COMMAND)0x0800;
            el2Mit.ArchiveType = ARCHIVETYPE.KALIBRACE;
            el2Mit.Range = default(Cas_Od_Do);
            itms.Add(el2Mit);

            el2Mit = new ConfigTables.ArchiveRequest();
            el2Mit.SubCommand = (SUB_COMMAND)0x2000;
            el2Mit.ArchiveType = ARCHIVETYPE.EV;
            el2Mit.Range = default(Cas_Od_Do);
            itms.Add(el2Mit);

            el2Mit = new ConfigTables.ArchiveRequest();
            el2Mit.SubCommand = (SUB_COMMAND)0x0400;
            el2Mit.ArchiveType = ARCHIVETYPE.BUD2;
            el2Mit.Range = default(Cas_Od_Do);
            itms.Add(el2Mit);

            return itms;
        }

        /// <summary>
        /// Renames the columns in place and returns the same table. If two names become equal after
        /// trimming, the rename throws DuplicateNameException.
        /// </summary>
        internal System.Data.DataTable TrimColumnNames(System.Data.DataTable dataT)
        {
            foreach (System.Data.DataColumn column in dataT.Columns)
                column.ColumnName = column.ColumnName.Trim();
            return dataT;
        }


        /// <summary>
        /// Selects the first combo item whose text exactly equals a looked-up column of the given
        /// row; with no match the selection is unchanged. The two methods below differ only in the
        /// column they read.
        /// </summary>
        internal void SelectComboItemByColumnOne(ComboBox cbx, System.Data.DataTable dataT, int row)
        {
            for (int j = 0; j < cbx.Items.Count; j++)
            {
                if (cbx.Items[j].ToString() == dataT.Rows[row].Field<string>(ResourceLookup.jl(1752821702)))
                {
                    cbx.SelectedIndex = j;
                    break;
                }
            }
        }

        internal void SelectComboItemByColumnTwo(ComboBox cbx, System.Data.DataTable dataT, int row)
        {
            for (int j = 0; j < cbx.Items.Count; j++)
            {
                if (cbx.Items[j].ToString() == dataT.Rows[row].Field<string>(ResourceLookup.jl(1752821680)))
                {
                    cbx.SelectedIndex = j;
                    break;
                }
            }
        }

        internal void SelectComboItemByColumnThree(ComboBox cbx, System.Data.DataTable dataT, int row)
        {
            for (int j = 0; j < cbx.Items.Count; j++)
            {
                if (cbx.Items[j].ToString() == dataT.Rows[row].Field<string>(ResourceLookup.jl(1752819778)))
                {
                    cbx.SelectedIndex = j;
                    break;
                }
            }
        }

        /// <summary>
        /// Same selection as above, but case-insensitive through ToUpper on both sides and against
        /// another looked-up column.
        /// </summary>
        internal void SelectComboItemIgnoreCase(ComboBox cbx, System.Data.DataTable dataT, int row)
        {
            for (int j = 0; j < cbx.Items.Count; j++)
            {
                if (cbx.Items[j].ToString().ToUpper() == dataT.Rows[row].Field<string>(ResourceLookup.jl(1752819798)).ToUpper())
                {
                    cbx.SelectedIndex = j;
                    break;
                }
            }
        }
        /// <summary>
        /// Returns the ElgasIIDevice held by any of four object types and null for anything else,
        /// including null. The checks run in sequence, so an object matching several types takes
        /// the device from the last matching check.
        /// </summary>
        internal ElgasIIDevice GetDeviceFromExecutor(object obj)
        {
            ElgasIIDevice devICE = null;
            if (obj is DeviceCommandExecutor)
                devICE = (obj as DeviceCommandExecutor).elgasIIDevice;

            if (obj is ElgasIIDriver)
                devICE = (obj as ElgasIIDriver).requestFactory.elgasIIDevice;

            if (obj is ElgasSecurity)
                devICE = (obj as ElgasSecurity).elgasIIDevice;

            if (obj is ElgasIIRequestFactory)
                devICE = (obj as ElgasIIRequestFactory).elgasIIDevice;
            return devICE;
        }
    }
}
