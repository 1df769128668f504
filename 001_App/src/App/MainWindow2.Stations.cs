/*
 * Rebuilds the station list from the data files in Settings.DataDirectory and saves read results
 * to an SQLite table. LoadStations can first enforce the licensed file count: when jeTovarniKlic
 * is not set, it asks the user to delete the newest files above NumberOfUse, or disables the
 * window if the user declines. It then adds one StationPanel for each row of each file's table.
 * SaveStationData updates the row whose serial text matches, or inserts a new row, and then logs
 * the command. The Get helpers run small reader objects synchronously on the UI dispatcher and
 * return either the value read or a preset default.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Text.RegularExpressions;
using Telves.Comms.Core.DataFabric;
using System.Linq;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Devices;
using static AHoHASP.HASP;
using System.Windows.Controls;
using Telves.Comms.Core.Common;
using System.Resources;
using CommonCore;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using System.Windows.Interop;
using static CommonCore.Properties.Resources;
namespace App
{
    public sealed partial class MainWindow2 : Window
    {
        /// <summary>
        /// checkLimit only turns the licence-count check on or off; the list is cleared and rebuilt
        /// either way, and it stays empty if the directory does not exist.
        /// </summary>
        internal void LoadStations(bool checkLimit)
        {

            EventListView.Items.Clear();
            if (System.IO.Directory.Exists(Settings.DataDirectory))
            {
                // EmptyView is added before any station, so it always heads the list whenever the
                // directory exists.
                EventListView.Items.Add(new EmptyView());

                string[] files = System.IO.Directory.GetFiles(Settings.DataDirectory, StringLookup.Get(-434699195));
                // The non-short-circuit & evaluates both operands; the limit applies only when
                // there is no jeTovarniKlic and checkLimit is true.
                if (!HaspInfo.jeTovarniKlic & checkLimit)
                {
                    int numberOfUse = host.UserLock.NumberOfUse;
                    // For example, 7 files with NumberOfUse 5 bring up the prompt, while exactly 5
                    // files do not.
                    if (files.Length > numberOfUse)
                    {
                        PARAM.EventReturn vysledek = (host.AskUser(archiveFolder + StringLookup.Get(-434670637) + CommonCore.Properties.Resources.sStaniceMazani + StringLookup.Get(-434670637) + CommonCore.Properties.Resources.sPokracovat));

                        if (vysledek == PARAM.EventReturn.Ok)
                        {
                            // Sorting by creation time runs oldest first, so Skip keeps the oldest
                            // numberOfUse files and deletes the rest; with 7 files and a limit of
                            // 5, the two most recently created files are removed.
                            string[] sorted = files.OrderBy(s => System.IO.File.GetCreationTime(s)).ToArray();
                            IEnumerable<string> differenceQuery = sorted.Skip(numberOfUse);

                            foreach (string filePath in differenceQuery)
                            {
                                try
                                {
                                    // A file that another process holds open is skipped and kept,
                                    // so the count can still exceed the limit after this loop.
                                    if (IsFileLocked(filePath))
                                        continue;
                                    System.IO.File.Delete(filePath);

                                }
                                catch (Exception e)
                                {
                                    // A failed delete is reported and the loop goes on with the
                                    // next file.
                                    this.host.ShowError(e.ToString());
                                }
                            }
                        }
                        else
                        {
                            host.ShowMessage(archiveFolder + StringLookup.Get(-434670637) + CommonCore.Properties.Resources.sZavreteOkno + StringLookup.Get(-434671589) + CommonCore.Properties.Resources.sSM_AMR + StringLookup.Get(-434671600));
                            // Declining stops listening only when QueryStatusFlag returns true,
                            // then disables RootGrid; the list below is still loaded.
                            if (QueryStatusFlag())
                                SetListening(false);
                            this.RootGrid.IsEnabled = false;
                        }

                    }
                }
                // The directory is listed again so the count and rows reflect any deletions made
                // above.
                files = System.IO.Directory.GetFiles(Settings.DataDirectory, StringLookup.Get(-434699195));

                ExpandText.Text = CommonCore.Properties.Resources.sNastenka + StringLookup.Get(-434671589) + files.Length.ToString() + StringLookup.Get(-434671600);

                for (int fileIndex = 0; fileIndex < files.Length; fileIndex++)
                {
                    // temp1 serves as the key for the existence check and the query, and it is
                    // also stored on each item as stanice_CS.
                    string temp1 = StringLookup.Get(-434692032) + files[fileIndex];
                    if (Settings.RecordExists(temp1, StringLookup.Get(-434670080)))
                    {
                        DataTable dw = Settings.QueryTable(temp1, StringLookup.Get(-434670080));
                        try
                        {
                            // Columns are read by position (0 to 3, 7, 8 and 10), so the table
                            // must keep that layout; Nastenka_ID is the row index inside this one
                            // file, so the same value repeats across files.
                            for (int row = 0; row < dw.Rows.Count; row++)
                            {
                                StationPanel item = new StationPanel(this.host, this);
                                item.Time = dw.Rows[row].ItemArray[0].ToString();
                                item.Name_station = dw.Rows[row].ItemArray[1].ToString();
                                item.Serial_number = dw.Rows[row].ItemArray[2].ToString();
                                item.Type_device = TranslateCode(dw.Rows[row].ItemArray[3].ToString());
                                item.PocetAkci = dw.Rows[row].ItemArray[7].ToString();
                                item.IkonaObrazek = host.LoadIconImage(StringLookup.Get(-434638423));
                                item.Nastenka_ID = row;
                                item.stanice_CS = temp1;

                                // Column 8 decides whether a command is present, but the data is
                                // read from the column found by name; an empty Error shows the
                                // upper-cased OK text and keeps the normal icon.
                                if (dw.Rows[row].ItemArray[8].ToString() != string.Empty)
                                {
                                    CommandResult command = new CommandResult();
                                    // Invalid base64 makes FromBase64String throw FormatException,
                                    // which jumps to the catch below; the rows of this file that
                                    // were already added stay, and the file's remaining rows are
                                    // skipped.
                                    command.Deserialize(new System.IO.MemoryStream(System.Convert.FromBase64String((string)dw.Rows[row].ItemArray[dw.Columns.IndexOf(StringLookup.Get(-434660939))])));
                                    item.PosledniCommand = command.Command;
                                    item.PosledniChyba = (command.Error == string.Empty ? CommonCore.Properties.Resources.sOK.ToUpper() : command.Error);
                                    if (command.Error != string.Empty)
                                    {
                                        item.IkonaObrazek = host.LoadIconImage(StringLookup.Get(-434638440));
                                    }
                                }

                                if (dw.Rows[row].ItemArray[10].ToString() != string.Empty)
                                {
                                    Telves.Comms.Core.DataFabric.INFORMACEDOWNLOADU downloadInfo = new Telves.Comms.Core.DataFabric.INFORMACEDOWNLOADU();
                                    downloadInfo.Deserialize(new System.IO.MemoryStream(System.Convert.FromBase64String((string)dw.Rows[row].ItemArray[dw.Columns.IndexOf(StringLookup.Get(-434655697))])));
                                    double percentage = downloadInfo.Percentage;
                                    item.ProcentaFW = percentage.ToString() + StringLookup.Get(-434698833);
                                    // The percentage is compared as text, using the default
                                    // ToString formatting, with a lookup string, and any other
                                    // text swaps in the second icon.
                                    if (percentage.ToString() != StringLookup.Get(-434645165))
                                    {
                                        item.IkonaObrazek = host.LoadIconImage(StringLookup.Get(-434638440));
                                    }

                                }
                                else
                                {
                                    item.ProcentaFW = StringLookup.Get(-434660773);
                                }
                                EventListView.Items.Add(item);
                                // Column widths are recalculated after each added item, so they
                                // always fit the rows shown so far.
                                AutoSizeColumns(EventListView);
                            }
                        }
                        catch (Exception tS)
                        {
                            // This catch covers the whole row loop of one file, so a single bad
                            // row ends that file's rows, and the next file is still processed.
                            host.ShowError(StringLookup.Get(-434660777) + tS.ToString());
                        }
                    }
                    Settings.RecordExists(temp1, StringLookup.Get(-434669707));

                }
            }
        }

        /// <summary>
        /// The file counts as free only if it can be opened with FileShare.None; any IOException,
        /// including FileNotFoundException, returns true, while other exceptions, such as
        /// UnauthorizedAccessException, reach the caller.
        /// </summary>
        private bool IsFileLocked(string filePath)
        {
            try
            {
                using (System.IO.FileStream stream = System.IO.File.Open(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.None))
                {
                    stream.Close();
                }
            }
            catch (System.IO.IOException)
            {
                return true;
            }
            return false;
        }

        internal string ExtractName(string path)
        {
            // Returns capture group 1 of the lookup pattern, or the sExport resource text when the
            // path does not match.
            Match match = Regex.Match(path, StringLookup.Get(-434660616));
            if (match.Success)
            {
                return match.Groups[1].Value;
            }
            else
            {
                return CommonCore.Properties.Resources.sExport;
            }
        }
        internal void AutoSizeColumns(ListView listView)
        {
            var gridView = listView.View as GridView;
            // A list without a GridView, or with no columns, is left unchanged.
            if (gridView == null || gridView.Columns.Count < 1) return;
            foreach (var column in gridView.Columns)
            {
                // A column already at NaN is first set to 1 so that setting NaN again is a real
                // change and the auto width is recalculated from the current content.
                if (double.IsNaN(column.Width))
                {
                    column.Width = 1;
                }
                column.Width = double.NaN;
            }
        }
        internal int GetLicenseLevel()
        {

            // The checks run in order, so jeJochecKlic wins over any role, and a role not listed
            // here gives 0.
            if (HaspInfo.jeJochecKlic)
                return 8127;
            else if (HaspInfo.RoleKlic == HaspRoleType.Programovani)
                return 8647;
            else if (HaspInfo.RoleKlic == HaspRoleType.Nastenka)
                return 4061;
            else if (HaspInfo.RoleKlic == HaspRoleType.Telemetrie)
                return 8110;

            return 0;
        }

        internal int GetUsageCount()
        {
            ReadFlagClosure reader = new ReadFlagClosure();
            reader.Owner = this;
            // Dispatcher.Invoke blocks until ComputeValue has run on the UI thread, so Timeout is
            // read only after that call finishes.
            Application.Current.Dispatcher.Invoke(new Action(reader.ComputeValue));
            return reader.Timeout;
        }
        internal int GetPageSize()
        {
            LimitReader reader = new LimitReader();
            reader.Owner = this;
            // LimitReader overwrites Status only when the serial box validates as an integer, so
            // 20 is what callers get otherwise.
            reader.Status = 20;
            Application.Current.Dispatcher.Invoke(new Action(reader.ReadLimit));
            return reader.Status;
        }
        internal int GetStatusCode()
        {
            FlagReader reader = new FlagReader();
            reader.owner = this;
            // 1 is the starting value, and it is returned unless ReadStatus assigns another.
            reader.statusCode = 1;
            Application.Current.Dispatcher.Invoke(new Action(reader.ReadStatus));
            return reader.statusCode;
        }
        public void SaveStationData(string databasePath, structReadData readData, CommandResult command)
        {
            // CreateDirectory does nothing when the folder already exists, so the database file
            // always has a folder to go in.
            System.IO.Directory.CreateDirectory(this.Settings.DataDirectory);

            //Končí čtení souboru, uloží se tedy data "nastenky" do tabulky SQLite
            DateTime dt1 = DateTime.Now;
            // Reads with no tree, or with Typ 0, skip the table and go to UpdateDownloadRecord,
            // but only when StationId is not empty; otherwise nothing is stored here.
            if (readData.souborDT != null && readData.souborDT.treeStructure != null && (int)readData.souborDT.treeStructure.ConstParam.Typ != 0)
            {
                Telves.Comms.Core.DataFabric.PARAM.TreeStructure tree = readData.souborDT.treeStructure;

                System.Data.SQLite.SQLiteConnection connection = this.Settings.CreateConnection(databasePath);
                try
                {
                // The finally block below closes and disposes the connection even when Open or a
                // statement throws.
                connection.Open();

                string sql = StringLookup.Get(-434660639);
                System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(sql, connection);
                // This lookup statement runs before the table check, on the same connection as the
                // update or insert that follow.
                cmd.ExecuteNonQuery();

                if (this.Settings.RecordExists(databasePath, StringLookup.Get(-434670080)))
                {


                    DataTable dw = this.Settings.QueryTable(databasePath, StringLookup.Get(-434670080));
                    bool updated = false;
                    if (dw.Rows.Count > 0)
                    {
                        for (int row = 0; row < dw.Rows.Count; row++)
                        {
                            // Rows are matched by the serial text in column 2; only the first
                            // match is updated, after which the loop stops, and later duplicates
                            // stay unchanged.
                            if (tree.ConstParam.VyrobniCisloPristrojeText == dw.Rows[row].ItemArray[2].ToString())
                            {
                                // The unboxing cast needs column 7 to hold an Int32 and throws
                                // InvalidCastException otherwise; for example, a stored 3 becomes
                                // 4 for a command other than RD and stays 3 for RD.
                                int actionCount = (int)dw.Rows[row].ItemArray[7]; //INT 32
                                //nepocitat akci RD, RD[kpf]
                                if (command.Command != COMMAND.RD.ToString())
                                {
                                    actionCount++;
                                }

                                // Replace doubles each single quote in the name and serial text,
                                // and a null name or serial adds nothing to the string.
                                sql = StringLookup.Get(-434660359)
                                                + dt1.ToString()
                                                + StringLookup.Get(-434660470)
                                                + tree.SystemData.NazevStanice?.Replace("'", "''")
                                                + StringLookup.Get(-434660429)
                                                + tree.ConstParam.VyrobniCisloPristrojeText?.Replace("'", "''")
                                                + StringLookup.Get(-434660263)
                                                + (int)tree.ConstParam.Typ
                                                + StringLookup.Get(-434660287)
                                                + System.Convert.ToBase64String(tree.ConstParam.Serialize().ToArray())
                                                + StringLookup.Get(-434660254)
                                                + System.Convert.ToBase64String(tree.Serialize().ToArray())
                                                + StringLookup.Get(-434660342)
                                                + tree.ConstParam.CRCPARAMETRU
                                                + StringLookup.Get(-434660303)
                                                + actionCount
                                                + StringLookup.Get(-434660133)
                                                + System.Convert.ToBase64String(command.Serialize().ToArray())
                                                + StringLookup.Get(-434660157)
                                                + System.Convert.ToBase64String(readData.souborDT.streamDtFile.ToArray())
                                                + StringLookup.Get(-434655624)
                                                + tree.ConstParam.VyrobniCisloPristrojeText?.Replace("'", "''")
                                                + StringLookup.Get(-434655797);
                                System.Data.SQLite.SQLiteCommand updateCmd = new System.Data.SQLite.SQLiteCommand(sql, connection);
                                updateCmd.ExecuteNonQuery();
                                updated = true;
                                break;
                            }
                        }
                    }

                    // An empty table, or one without the serial, gets a new row with action count
                    // 1; the insert stores readData.memoryStream, whereas the update stores
                    // readData.souborDT.streamDtFile.
                    if (!updated)
                    {
                        sql = StringLookup.Get(-434660107)
                                    + dt1
                                    + StringLookup.Get(-434642333)
                                    + tree.SystemData.NazevStanice?.Replace("'", "''")
                                    + StringLookup.Get(-434642333)
                                    + tree.ConstParam.VyrobniCisloPristrojeText?.Replace("'", "''")
                                    + StringLookup.Get(-434642333)
                                    + (int)tree.ConstParam.Typ
                                    + StringLookup.Get(-434642333)
                                    + System.Convert.ToBase64String(tree.ConstParam.Serialize().ToArray())
                                    + StringLookup.Get(-434642333)
                                    + System.Convert.ToBase64String(tree.Serialize().ToArray())
                                    + StringLookup.Get(-434642333)
                                    + tree.ConstParam.CRCPARAMETRU
                                    + StringLookup.Get(-434642333)
                                    + 1
                                    + StringLookup.Get(-434642333)
                                    + System.Convert.ToBase64String(command.Serialize().ToArray())
                                    + StringLookup.Get(-434642333)
                                    + System.Convert.ToBase64String(readData.memoryStream.ToArray())
                                    + StringLookup.Get(-434656893);
                        cmd = new System.Data.SQLite.SQLiteCommand(sql, connection);
                        cmd.ExecuteNonQuery();
                    }
                }
                }
                finally
                {
                    connection.Close();
                    connection.Dispose();
                }

            }
            else if (command.StationId != string.Empty)
            {
                this.Settings.UpdateDownloadRecord(command, databasePath, command.StationId);
            }


            // The log line is written only for a non-empty StationId, whichever storage path ran,
            // and the Regex.Replace call throws ArgumentNullException if Error is null.
            if ((command.StationId != string.Empty))
                this.AppendLog(dt1.ToString() + StringLookup.Get(-434667984) + command.StationId + StringLookup.Get(-434667984) + command.Command + StringLookup.Get(-434667984) + System.Text.RegularExpressions.Regex.Replace(command.Error, StringLookup.Get(-434660092), StringLookup.Get(-434671531)), string.Empty);

        }


    }

}
