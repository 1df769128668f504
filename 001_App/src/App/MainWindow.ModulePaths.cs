/*
 * Helper members of the main window derive per-module archive paths from a parameter tree, find a
 * stored configuration table matching a device's serial number and configuration CRC, and move
 * rows in data grids. SetParamTree must run before Paths is used, because it fills the module
 * paths from the name built by GetExportName, while GetConfigTable needs ArchiveFolder and
 * ConfigReader set beforehand. CheckLicense loads UserLock before ShowExpiryWindow reads its
 * expiry and use count for the window title. Export helpers open the newest matching file in
 * ExportFolder or write a table as semicolon-separated text, and ReadDataOnUiThread runs a driver
 * session on the dispatcher thread and copies the request's device fields onto the reply.
 */
namespace App
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Ribbon;
    using System.Windows.Input;
    using AHoHASP;
    using CommonCore;
    using LockManager;
    using Telves.Comms.Core;
    using Telves.Comms.Core.Communication;
    using Telves.Comms.Core.DataFabric;
    using static Telves.Comms.Core.DataFabric.PARAM;
    using Telves.Comms.Core.Drivers;
    using static Telves.Comms.Core.Drivers.ElgasII;

    /// <summary>
    /// Interakční logika pro Main.xaml.
    /// </summary>
    public sealed partial class MainWindow : Window
    {








        #region progressWidow

        /// <summary>
        /// Stores the tree and rebuilds all three module paths from the access_destination name, so
        /// the paths always follow the last tree passed in; with a null tree the name is the
        /// generic sExport resource.
        /// </summary>
        internal TreeStructure SetParamTree(TreeStructure ts)
        {
            this.ParamTree = ts;

            string moduleSerialNo = this.GetExportName(TYPE_NAME_DT.access_destination, this.ParamTree);

            this.Paths.ModuleLocation = StringLookup.Get(-434692032) + this.ArchiveFolder + moduleSerialNo + CommonCore.Properties.Resources.sPartAdress;

            this.Paths.ModuleConfigurationBackupPath = StringLookup.Get(-434692032) + this.ArchiveFolder + moduleSerialNo + CommonCore.Properties.Resources.sPartKonfigurace;

            // Unlike the two paths above, this one is relative: it has neither the lookup prefix
            // nor ArchiveFolder in front.
            this.Paths.ModuleConfigurationPath = moduleSerialNo + CommonCore.Properties.Resources.sPartKonfigurace;

            return this.ParamTree;
        }

        /// <summary>
        /// Scans every file in ArchiveFolder matching the sDB3ExpReg pattern and returns the
        /// decoded bytes from the first row whose column 2 equals the device serial text and whose
        /// column 4 equals the configuration CRC; returns null when nothing matches.
        /// </summary>
        internal byte[] GetConfigTable(SYSTEMDATAKONST constParam)
        {
            string[] directoryFileNames = Directory.GetFiles(this.ArchiveFolder, CommonCore.Properties.Resources.sDB3ExpReg);

            // A zero CRC, or a device without Umi_ELCOR3, skips the search entirely and yields
            // null.
            if (constParam.Umi_ELCOR3 && constParam.CRC_KonfiguraceModulu != 0)
            {
                foreach (string directoryFileName in directoryFileNames)
                {
                    // Directory.GetFiles already returns paths that include ArchiveFolder; only
                    // the lookup prefix is put in front.
                    string fullFileName = StringLookup.Get(-434692032) + directoryFileName;

                    // The test runs on the whole path, so the text appearing anywhere in it skips
                    // the file.
                    if (!fullFileName.Contains(@"backup")) //// Tabulky nastavení digimexu se ukládají do složky backup 
                    {
                        if (this.ConfigReader.RecordExists(fullFileName, @"ELCOR3ERegTableノ"))
                        {
                            DataTable dataTable = this.ConfigReader.QueryTable(fullFileName, @"ELCOR3ERegTableノ");

                            for (int i = 0; i < dataTable.Rows.Count;)
                            {
                                // Convert.ToUInt16 throws when column 4 cannot be converted or
                                // lies outside 0 to 65535; the first matching row ends the search,
                                // so later rows and files are not checked.
                                if (constParam.VyrobniCisloPristrojeText == dataTable.Rows[i].ItemArray[2].ToString() && constParam.CRC_KonfiguraceModulu == Convert.ToUInt16(dataTable.Rows[i].ItemArray[4]))
                                {
                                    // The payload is Base64 text in the column named like the
                                    // table; malformed text makes FromBase64String throw a
                                    // FormatException.
                                    return Convert.FromBase64String((string)dataTable.Rows[i].ItemArray[dataTable.Columns.IndexOf(@"ELCOR3ERegTableノ")]);
                                }

                                i++;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Builds a name of the requested kind from the tree; a null tree or any other kind returns
        /// the sExport resource. Example: access_destination with serial 1234 and station name
        /// Plant gives 1234_Plant.
        /// </summary>
        internal string GetExportName(TYPE_NAME_DT serialNoType, TreeStructure ts)
        {
            if (ts != null)
            {
                switch (serialNoType)
                {
                    case TYPE_NAME_DT.module_data:
                    {
                        return ts.SystemData.NazevStaniceJakoCesta;
                    }
                    
                    case TYPE_NAME_DT.device_data:
                    {
                        return ts.ConstParam.VyrobniCisloPristrojeText;
                    }
                    
                    case TYPE_NAME_DT.access_destination:
                    {
                        return ts.ConstParam.VyrobniCisloPristrojeText + "_" + ts.SystemData.NazevStaniceJakoCesta;
                    }
                }
            }

            return CommonCore.Properties.Resources.sExport;
        }

        #endregion

        #region pokus o setřízení

        internal void ScrollToSelectedRow(DataGrid grid)
        {
            if (grid.SelectedItem != null)
            {
                grid.ScrollIntoView(grid.SelectedItem);
                // Forces the row containers to be generated after scrolling, since
                // ContainerFromItem can return null for a row that was off-screen under
                // virtualization.
                grid.UpdateLayout(); 
                DataGridRow row = (DataGridRow)grid.ItemContainerGenerator.ContainerFromItem(grid.SelectedItem);

                // If the container is still not generated, only the ScrollIntoView call has taken
                // effect.
                if (row != null)
                {
                    row.BringIntoView(); 
                }                
            }
        }

        /// <summary>
        /// Moves the selected row one place up when upDownOrDown is true and down otherwise, by
        /// copying its values into a new row, removing the original and inserting the copy.
        /// SelectedIndex is used as a table index, so ItemsSource must be a DataView whose order
        /// matches the table's row order.
        /// </summary>
        internal void DataGridSortRow(DataGrid grid, bool upDownOrDown)
        {
            if (grid.SelectedItem != null)
            {
                int selectedIndex = grid.SelectedIndex;

                DataTable table = ((DataView)grid.ItemsSource).Table;

                DataRow copyDataRow = table.Rows[selectedIndex];

                DataRow newDataRow = table.NewRow();

                // The values are copied before RemoveAt, because the source row leaves the table
                // right after.
                newDataRow.ItemArray = copyDataRow.ItemArray;

                table.Rows.RemoveAt(selectedIndex);

                // Example: with five rows and row 2 selected, moving up inserts the copy at 1 and
                // moving down inserts it at 3; at index 0 moving up keeps index 0, so the row
                // returns to its place.
                if (upDownOrDown)
                {
                    if (selectedIndex > 0)
                        selectedIndex = selectedIndex -= 1;
                }
                else
                {
                    if (selectedIndex < grid.Items.Count)
                        selectedIndex = selectedIndex += 1;
                }

                int moveToIndex = selectedIndex;

                if (moveToIndex > table.Rows.Count)
                {
                    table.Rows.Add(newDataRow);
                }
                else
                {
                    table.Rows.InsertAt(newDataRow, moveToIndex);
                }

                // The grid is rebound before reselecting, and the moved row is then scrolled to
                // and focused so the next key press acts on it.
                grid.ItemsSource = table.DefaultView;

                grid.SelectedIndex = moveToIndex;

                this.ScrollToSelectedRow(grid);

                grid.Focus();
            }
        }

        #endregion

        /// <summary>
        /// The argument is used as a file name prefix; files[0] is the newest match because of the
        /// descending LastWriteTime order, and HasContent decides whether anything is opened.
        /// </summary>
        internal void OpenNewestFile(string path)
        {
            var dir = new DirectoryInfo(this.ExportFolder);

            var files = dir.EnumerateFiles()
                .Where(f => f.Name.StartsWith(path))
                .OrderByDescending(f => f.LastWriteTime)
                .ToArray();

            bool LoadFile = this.HasContent(files);

            if (LoadFile)
                this.OpenFolderSafely(files[0].FullName);
        }

        /// <summary>
        /// With Je_VYVOJ_CELY the window opens without any licence check. Otherwise the lock is
        /// loaded and its expiry compared with the local clock: past expiry shows a message with
        /// the expiry time, and before it the window opens. With jeTovarniKlic an already loaded
        /// lock is reused; otherwise it is reloaded on every call.
        /// </summary>
        internal void CheckLicense()
        {
            if (AHoHASP.HASP.HaspInfo.Je_VYVOJ_CELY)
            {
                this.ShowExpiryWindow();
            }
            else
            {
                try
                {
                    // The wait cursor is cleared on every branch, the catch included, before a
                    // message or window appears.
                    Mouse.OverrideCursor = Cursors.Wait;

                    if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
                    {
                        if (this.UserLock == null)
                            this.UserLock = new ClassLock().Load();
                    }
                    else
                    {
                        this.UserLock = new ClassLock().Load();
                    }

                    if (DateTime.Now > this.UserLock.ExpireTime)
                    {
                        Mouse.OverrideCursor = null;

                        this.ShowMessage(ResourceString.GetString(StringLookup.Get(-434699167)) + StringLookup.Get(-434699256) + CommonCore.Properties.Resources.sVyprselo + StringLookup.Get(-434671496) + this.FormatTime(this.UserLock.ExpireTime));
                    }
                    else
                    {
                        Mouse.OverrideCursor = null;

                        this.ShowExpiryWindow();
                    }
                }
                catch (Exception ex)
                {
                    // Any exception in the block, including one from loading the lock, is reported
                    // with its message and the window is not opened.
                    Mouse.OverrideCursor = null;

                    this.ShowMessage(CommonCore.Properties.Resources.sSM_AMR + StringLookup.Get(-434684294) + ResourceString.GetString(StringLookup.Get(-434699257)) + StringLookup.Get(-434670637) + ex.Message);
                }
            }
        }

        /// <summary>
        /// Creates and shows the window only once; calls made while ExpiryWindow is set show the
        /// already-open message. The title extension reads UserLock, so it relies on CheckLicense
        /// having loaded it.
        /// </summary>
        internal void ShowExpiryWindow()
        {
            if (this.ExpiryWindow == null)
            {
                this.ExpiryWindow = new MainWindow2(this);

                if (!AHoHASP.HASP.HaspInfo.Je_VYVOJ_CELY)
                {
                    this.ExpiryWindow.Title = this.ExpiryWindow.Title + StringLookup.Get(-434699217) + CommonCore.Properties.Resources.sCasovaPlatnost + StringLookup.Get(-434671496) + this.FormatTime(this.UserLock.ExpireTime) + StringLookup.Get(-434669433) + CommonCore.Properties.Resources.sMax + StringLookup.Get(-434671393) + CommonCore.Properties.Resources.sPovoleno.ToLower() + StringLookup.Get(-434671496) + this.UserLock.NumberOfUse.ToString();
                }

                this.ExpiryWindow.Show();
            }
            else
            {
                this.ShowMessage(CommonCore.Properties.Resources.sJizOtevreno + StringLookup.Get(-434671589) + CommonCore.Properties.Resources.sSM_AMR + StringLookup.Get(-434671600));
            }
        }

        /// <summary>
        /// Reads the key field chosen by key kind and returns only whether it contains the sHaspKey
        /// resource text.
        /// </summary>
        internal bool CheckTimeValidity()
        {
            string path = string.Empty;

            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
                path = this.ReadKeyField(StringLookup.Get(-434686045));
            else
                path = this.ReadKeyField(StringLookup.Get(-434686019));

            bool returnValue = path.Contains(CommonCore.Properties.Resources.sHaspKey);

            return returnValue;
        }

        /// <summary>
        /// The range starts at the last update stored for timeVariable in the given configuration
        /// and ends at MAX_TIME_VALUE.
        /// </summary>
        internal TimeRange GetReadingDates(string setPathToConfiguration, string timeVariable)
        {
            TimeRange cas_od_do = new TimeRange
            {
                casOd = new DATETIMEFabric(this.ConfigReader.GetLastUpdate(timeVariable, setPathToConfiguration)),
                casDo = new DATETIMEFabric(Constants.MAX_TIME_VALUE)
            };

            Console.WriteLine(setPathToConfiguration + cas_od_do.casOd.ToString(string.Empty));

            return cas_od_do;
        }

        /// <summary>
        /// Maps a sub-command to its display text; any sub-command not listed here returns an empty
        /// string.
        /// </summary>
        internal string GetSubCommandName(SUB_COMMAND subCommandName)
        {
            if (subCommandName == SUB_COMMAND.GetPinCodeInfo)
            {
                return CommonCore.Properties.Resources.sPIN;
            }
            else if (subCommandName == SUB_COMMAND.GetActualValue)
            {
                return CommonCore.Properties.Resources.sEndMeasurement;
            }
            else if (subCommandName == SUB_COMMAND.GetAllProfiles)
            {
                return CommonCore.Properties.Resources.sGetAllProfiles;
            }
            else if (subCommandName == SUB_COMMAND.GetStationConstParams)
            {
                return CommonCore.Properties.Resources.SGetStationParam;
            }
            else if (subCommandName == SUB_COMMAND.GetStationProfile30)
            {
                return CommonCore.Properties.Resources.sGetProfiles;
            }
            else if (subCommandName == SUB_COMMAND.GetDailyArchive)
            {
                return CommonCore.Properties.Resources.sGetDailyArchive;
            }
            else if (subCommandName == SUB_COMMAND.GetMonthlyArchive)
            {
                return CommonCore.Properties.Resources.sGetMonthlyArchive;
            }
            else if (subCommandName == SUB_COMMAND.GetEventList)
            {
                return CommonCore.Properties.Resources.sGetEventList;
            }
            else if (subCommandName == SUB_COMMAND.GetTransparentData)
            {
                return CommonCore.Properties.Resources.sGetTransparentData;
            }
            else if (subCommandName == SUB_COMMAND.GetMBusList)
            {
                return CommonCore.Properties.Resources.sGetVZ;
            }
            else if (subCommandName == SUB_COMMAND.GetDeviceBasicInformation)
            {
                return CommonCore.Properties.Resources.sGetBasicInfo;
            }
            else if (subCommandName == SUB_COMMAND.GetEDC_Profiles)
            {
                return CommonCore.Properties.Resources.GetEDC_Values;
            }
            else if (subCommandName == SUB_COMMAND.GetDailyProfiles)
            {
                return CommonCore.Properties.Resources.GetDailyValues;
            }

            return string.Empty;
        }

        /// <summary>
        /// Writes the header lines, one blank line, the column names and then one line per row,
        /// with a semicolon after every field, so each line ends with a separator. Example: columns
        /// A and B with one row 1, 2 give A;B; and 1;2;. Values go through ToString with no
        /// quoting, and File.WriteAllText replaces any existing file.
        /// </summary>
        internal void WriteTableToFile(List<string> lines, DataTable listDataTable, string file)
        {
            char oddelovac = ';';

            StringBuilder columnBuilder;

            columnBuilder = new StringBuilder();

            foreach (string line in lines)
                columnBuilder.AppendLine(line);

            // Following the last AppendLine this leaves one empty line before the column names;
            // with no header lines the file starts with that empty line.
            columnBuilder.Append(Environment.NewLine);

            foreach (DataColumn column in listDataTable.Columns)
            {
                columnBuilder.Append(column.ColumnName + oddelovac);
            }

            columnBuilder.Append(Environment.NewLine);

            foreach (DataRow row in listDataTable.Rows)
            {
                foreach (DataColumn column in listDataTable.Columns)
                {
                    columnBuilder.Append(row[column].ToString() + oddelovac);
                }

                columnBuilder.Append(Environment.NewLine);
            }

            File.WriteAllText(file, columnBuilder.ToString());
        }

        internal structReadData ReadDataOnUiThread(structReadData ret, COMMAND lastCommand, SUB_COMMAND lastSubCommand, object parameter)
        {
            DriverSessionClosure session = new DriverSessionClosure();

            session.owner = this;
            session.request = ret;
            session.command = lastCommand;
            session.subCommand = lastSubCommand;
            session.parameter = parameter;
            session.channel = null;
            session.response = default(structReadData);

            // Dispatcher.Invoke blocks until ExecuteSession has finished on the UI thread, so the
            // response is complete when read below.
            Application.Current.Dispatcher.Invoke(new Action(session.ExecuteSession));

            // device and constParam are copied from the request, overwriting whatever the session
            // stored in those response fields.
            session.response.device = session.request.device;

            session.response.constParam = session.request.constParam;

            return session.response;
        }
    }
}
