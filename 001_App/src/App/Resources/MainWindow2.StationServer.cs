/*
 * Runs the server side of the window. A TCP listener accepts device connections on a background
 * task, a station list is built from the database files in the data directory, and received reads
 * are written back into those files. StartUpdate starts StartListening on a task, which loops
 * while EnabledCheck is ticked, queues each accepted socket in pendingSockets and hands it to
 * ConnectSocketAsync through ProcessPendingSockets. Helpers such as GetLocalPort,
 * GetMaxConnections and IsAutoUpdateChecked read controls through Dispatcher.Invoke so the
 * listener task can call them. SaveReceivedData updates or inserts a station row keyed by the
 * device serial number, and SaveItemsTable writes the records grid to an XML file.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Text.RegularExpressions;
using Telves.Comms.Win.Communication;
using Telves.Comms.Win.Channels;
using static Telves.Comms.Core.DataFabric.PARAM;
using System.IO;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core;
using static AHoHASP.HASP;
using Telves.Comms.Core.Logs;
using System.Threading.Tasks;
using Telves.Comms.Core.Drivers;

namespace App.Resources
{
    public sealed partial class MainWindow2 : Window
    {


        /// <summary>
        /// Loads the records table through the controller. When loading fails, the grid and
        /// ExtraSettings are left as they were and no message is shown.
        /// </summary>
        private void OnLoadDataClick(object sender, RoutedEventArgs e)
        {
            var result = controller.LoadTableFromFile(ResourceLookup.jl(1752819935));
            if (result.Success)
            {
                RecordsGrid.ItemsSource = new DataView(result.Table);
                // Setting SelectedIndex can raise SelectionChanged, and OnSelectionChanged may
                // then save the new table through SaveItemsTable before ExtraSettings is pointed
                // at it on the next line.
                RecordsGrid.SelectedIndex = 0;                
                // ExtraSettings and the grid's view share this one table, so rows that
                // OnNavigateClicked removes from ExtraSettings are the rows SaveItemsTable writes.
                controller.ExtraSettings = result.Table;
                controller.ShowStatusMessage(result.Message); 
            }
        }
        public void OnPrintExecuted(object sender, ExecutedRoutedEventArgs e)
        {

        }
        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }
        public void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A set IsRunning flag suppresses exactly one save. The flag is cleared on every
            // selection change, whether or not a save happened.
            if (!controller.IsRunning)
                SaveItemsTable();
            controller.IsRunning = false;
        }
        private void SaveItemsTable()
        {
            // ItemsSource must be a DataView here, since its Table is what gets written. Assigning
            // the grid anything else would make the cast throw.
            exportTable = ((DataView)this.RecordsGrid.ItemsSource).Table;
            exportTable.TableName = ResourceLookup.jl(1752819935) ;
            // The schema is written with the data, so the XML can be read back with its column
            // types intact.
            exportTable.WriteXml(controller.DataFolder2 +    ResourceLookup.jl(1752799612), System.Data.XmlWriteMode.WriteSchema);
            
        }
        private void OnComboKeyDown(object sender, KeyEventArgs e)
        {
            // Any key other than Escape opens the dropdown of the ComboBox that raised the event.
            // Escape leaves the dropdown as it is.
            if ( e.Key != Key.Escape )
                (sender as ComboBox).IsDropDownOpen = true;
        }
        private void StopAllSessions(object sender, RoutedEventArgs e)
        {
            // Every download result whose driver is set is asked to break its operation. Entries
            // without a driver are skipped.
            for (int i = 0; i < downloadResults.Count; i++)
            {
                if (null != downloadResults[i].driver)
                    downloadResults[i].driver.Break_Operation(null);
            }
        }
        internal void SetConnectionStatus(bool enabled)
        {
            // Invoke runs the change synchronously on the UI thread, so the listener task can call
            // this method. The three areas are always enabled or disabled together.
            System.Windows.Application.Current.Dispatcher.Invoke(delegate
            {
                RecordsGrid.IsEnabled = enabled;
                RootGrid.IsEnabled = enabled;
                SortPanel.IsEnabled = enabled;

            });


        }
        private void StartListening()
        {

            // The channel is built from default TcpChannelParams. Binding and listening are done
            // on it directly below, not through the params.
            CommunicationChannelParamsBase channelParams = new TcpChannelParams();
            CommunicationChannelFactory channelFactory = new CommunicationChannelFactory();
            tcpChannel = (TcpCommunicationChannel)channelFactory.Create(channelParams, null);
            System.Net.IPHostEntry hostEntry;
            // Resolving the text of IPAddress.Any gives a host entry, and its first address is the
            // one the listener binds to. With an empty address list, the controls are disabled and
            // no listener starts.
            hostEntry = System.Net.Dns.Resolve(System.Net.IPAddress.Any.ToString());
            if (hostEntry.AddressList.Length < 1)
            {
                SetConnectionStatus(false);
                return;
            }           
            System.Net.IPAddress address;
            address = hostEntry.AddressList[0];
            // The port comes from GetLocalPort. That is either the number typed in epn or, when
            // eol is unticked, the value from GetLicenseLimit.
            var localEndPoint = new System.Net.IPEndPoint(address, GetLocalPort());
                        
            tcpChannel.Bind(localEndPoint);
            this.LogMessage(AppResources.LocalizedString1752772515() + ResourceLookup.jl(1752816712) + localEndPoint.ToString() + ResourceLookup.jl(1752759255) + hostEntry.AddressList[0].ToString() + ResourceLookup.jl(1752759270), string.Empty);
            // The backlog is read from epm on the UI thread. Text that does not parse as an
            // integer throws here and ends this task before Listen is called.
            var backlog = GetMaxConnections();
            tcpChannel.Listen(backlog);
            this.LogMessage(Strings.LocalizedText210() + ResourceLookup.jl(1752816712) + backlog.ToString(), string.Empty);
            // The checkbox is read again before each Accept. Unticking it therefore only ends the
            // loop after the Accept in progress returns. A null from Accept logs a message and
            // leaves the loop at once.
            while (this.IsAutoUpdateChecked(this.EnabledCheck))
            {
                TcpSocket tcpClient;
                tcpClient = (TcpSocket)tcpChannel.Accept();
                if (tcpClient == null)
                {
                    this.LogMessage(AppResources.LocalizedString1752772507() + ResourceLookup.jl(1752815641), string.Empty);
                    break;
                }
                // The enqueue is locked because ProcessPendingSockets dequeues under the same
                // lock.
                lock (this.pendingSockets)
                {
                    this.pendingSockets.Enqueue(tcpClient);
                }
                this.ProcessPendingSockets();
            }
        }

        private void ProcessPendingSockets()
        {
            TcpSocket tcpClient;
            // The queue is drained in full, so each accepted socket is dequeued once and passed to
            // ConnectSocketAsync once, in arrival order.
            while (this.pendingSockets.Count > 0)
            {
                lock (this.pendingSockets)
                {
                    tcpClient = this.pendingSockets.Dequeue();
                }
                this.ConnectSocketAsync(tcpClient);
            }
        }
        private bool IsAutoUpdateChecked(CheckBox checkBox)
        {
            var isChecked = false;
            // A null IsChecked, as in the indeterminate state, counts as unchecked.
            System.Windows.Application.Current.Dispatcher.Invoke(delegate { isChecked = checkBox.IsChecked == true; });
            return isChecked;
        }
        private void OnAutoUpdateChanged(object sender, RoutedEventArgs e)
        {
            // Only EnabledCheck is handled. Whether to start or stop comes from GetFlag, read on
            // the UI thread, not from the sender's own state.
            if (sender == EnabledCheck)
            {
                if (GetFlag())
                {
                    StartUpdate();
                }
                else
                {
                    StopUpdate();
                }
            }
        }

        internal void StartUpdate()
        {
            // The label is changed on the UI thread first. StartListening is then put on a new
            // task, because its Accept loop blocks, and this method returns at once.
            System.Windows.Application.Current.Dispatcher.Invoke(delegate { this.EnabledCheck.Content = Strings.LocalizedText210(); });
            this.LogMessage(Strings.Message024() + ResourceLookup.jl(1752817651) + global::App.Resources.Resources.LocalizedText028.ToUpper(), string.Empty);
            System.Threading.Tasks.Task.Factory.StartNew(delegate { this.StartListening();});
        }
        internal void StopUpdate()
        {
            // The channel exists only after a StartListening run has created it. Closing its
            // communication interface is what stops a running listener, and the field keeps its
            // value afterwards.
            if (null != this.tcpChannel)
            {
                this.tcpChannel.CommunicationInterface.Close();
            }
            System.Windows.Application.Current.Dispatcher.Invoke(delegate { this.EnabledCheck.Content = AppResources.LocalizedString1752772515(); });
            this.LogMessage(Strings.Message024() + ResourceLookup.jl(1752817651) + CommonCore.Properties.Resources.sStop.ToUpper(), string.Empty);
        }
        /// <summary>
        /// The station row of a device serial number, or null when it has none yet (as the
        /// Configuration program's FindRecord): the search runs on the UI thread through the
        /// ConnectionRequest closure, which takes the first row whose stationVC is the number.
        /// </summary>
        internal UserControl1 GetConnectionInfo(uint stationNumber)
        {
            ConnectionRequest request = new ConnectionRequest();
            request.Owner = this;
            request.StationNumber = stationNumber;
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(request.FindStation));
            return request.FoundStation;
        }
        internal void OnModeChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            // The three toggles act as a radio group: all are cleared and the sender is checked
            // again, so exactly one stays checked. The sender must be a ToggleButton.
            this.ModeToggle.IsChecked = false;
            this.SecondToggle.IsChecked = false;
            this.PasswordToggle.IsChecked = false;
            (sender as ToggleButton).IsChecked = true;

            
            // Every mode panel is collapsed and the message panel is cleared before the chosen
            // mode shows its own panels, so nothing from the previous mode stays visible.
            this.GridPanel.Visibility = Visibility.Collapsed;            
            this.OptionsPanel.Visibility = Visibility.Collapsed;
            this.SortPanel.Visibility = Visibility.Collapsed;
            this.LogGrid.Visibility = Visibility.Collapsed;
            this.ChartGrid.Visibility = Visibility.Collapsed;

            this.ButtonPanel.Visibility = Visibility.Collapsed;
            
            this.ListGrid.Visibility = Visibility.Collapsed;
            this.err.Visibility = Visibility.Collapsed;
            
            this.ActionPanel.Visibility = Visibility.Collapsed;

            this.MessagePanel.Children.Clear();

            if (ModeToggle.IsChecked == true)
            {
                // This mode reloads the station list with the license check enabled.
                this.LoadDeviceList(true);
                this.LogGrid.Visibility = Visibility.Visible;
            }
            if (SecondToggle.IsChecked == true)
            {
                this.SortPanel.Visibility = Visibility.Visible;
                this.OptionsPanel.Visibility = Visibility.Visible;

                // This check goes by the position of the item in CommandBox, not by its COMMAND
                // tag.
                if (this.CommandBox.SelectedIndex == 2)
                    this.ButtonPanel.Visibility = Visibility.Visible;


                this.ListGrid.Visibility = Visibility.Visible;
                this.err.Visibility = Visibility.Visible;
                this.ChartGrid.Visibility = Visibility.Visible;
            }
            if (PasswordToggle.IsChecked == true)
            {                
                this.SortPanel.Visibility = Visibility.Visible;
                this.GridPanel.Visibility = Visibility.Visible;
              
                if (this.CommandBox.SelectedIndex == 2)
                    this.ButtonPanel.Visibility = Visibility.Visible;

                this.ListGrid.Visibility = Visibility.Visible;
                this.err.Visibility = Visibility.Visible;
                this.ChartGrid.Visibility = Visibility.Visible;
            }
            // These run last. UpdateVisibility collapses ButtonPanel, SecondCombo and ActionPanel
            // again and reopens them from the selected command's tag, so its result decides those
            // three panels over the checks above.
            this.UpdatePasswordVisibility();
            UpdateVisibility();
        }
        internal void LoadDeviceList(bool checkLimit)
        {
            // The list is cleared first. A missing data directory therefore leaves it fully empty,
            // without even the placeholder.
            FileList.Items.Clear();
            if (!Directory.Exists(settings.DataDirectory))
            {
                return;
            }            
            this.FileList.Items.Add(new PlaceholderControl());
            
            var files = Directory.GetFiles(settings.DataDirectory, ResourceLookup.jl(1752809283));




            // The limit is checked only when the key is not jeTovarniKlic and the caller asks for
            // it. It applies when the file count exceeds NumberOfUse.
            if (!HaspInfo.jeTovarniKlic && checkLimit)
            {
                if (files.Length > this.controller.currentLock.NumberOfUse)
                {
                    var answer = this.controller.PromptUser(archiveFolder + ResourceLookup.jl(1752817403) + global::App.Resources.Resources.GetLocalizedText024() + ResourceLookup.jl(1752817403) + AppResources.LocalizedString1752772332());
                    if (answer == Telves.Comms.Core.DataFabric.PARAM.EventReturn.Yes)
                    { 
                        // Files are ordered oldest first by creation time, and everything after
                        // the first NumberOfUse entries is deleted. With NumberOfUse 5 and 7
                        // files, the two newest files are removed.
                        var sorted = files.OrderBy((fileName) => { return System.IO.File.GetCreationTime(fileName); }).ToArray();
                        var surplus = sorted.Skip(this.controller.currentLock.NumberOfUse);
                        foreach (var path in surplus)
                        {
                            try
                            {
                                // A file that another handle holds open is skipped and left on
                                // disk. Any other failure is shown, and the loop goes on with the
                                // next file.
                                if (this.IsFileLocked(path))
                                    continue;
                                System.IO.File.Delete(path);
                            }
                            catch (Exception e)
                            {
                                this.controller.ShowError(e.ToString());
                            }
                        }
                    }
                    else
                    {
                        // When the user declines, the window is locked: the status message is
                        // shown, the connection controls are disabled if GetFlag is true, and
                        // RootGrid is always disabled.
                        this.controller.ShowStatusMessage(archiveFolder + ResourceLookup.jl(1752817403) + AppResources.GetText23() + ResourceLookup.jl(1752816773) + AppResources.LocalizedString1752769033 + ResourceLookup.jl(1752816798));
                        if (this.GetFlag())
                        {

                            this.SetConnectionStatus(false);
                        }                            
                        this.RootGrid.IsEnabled = false;
                    }
                }
            }

            // The files are listed again because deletions above may have changed the set. The
            // header count reflects what remains.
            files = Directory.GetFiles(settings.DataDirectory, ResourceLookup.jl(1752809283));
            this.HeaderText.Text = CommonCore.Properties.Resources.sNastenka + ResourceLookup.jl(1752816773) + files.Length.ToString() + ResourceLookup.jl(1752816798);
            for (int i = 0; i < files.Length; i++)
            {
                // Each path gets the same lookup prefix that ReadDeviceFile puts before
                // BuildPath's result when it saves, and this prefixed text is the database name
                // used for both tables.
                var file = ResourceLookup.jl(1752800267) + files[i];
                if (settings.RecordExists(file, ResourceLookup.jl(1752815996)))
                {
                    var stationTable = this.settings.QueryTable(file, ResourceLookup.jl(1752815996));
                    try
                    {
                        // Each row becomes one StationPanel, and columns are read by position: 0
                        // is the time, 1 the name, 2 the serial number, 3 the type text and 7 the
                        // action count. Nastenka_ID keeps the row index, which ShowRecordDialog
                        // and BuildValuePanel later use as a row index.
                        for (int row = 0; row < stationTable.Rows.Count; row++)
                        {
                            StationPanel item = new StationPanel(controller, this);
                            item.Time = stationTable.Rows[row].ItemArray[0].ToString();
                            item.Name_station = stationTable.Rows[row].ItemArray[1].ToString();
                            item.Serial_number = stationTable.Rows[row].ItemArray[2].ToString();
                            item.Type_device = this.TranslateCommandName(stationTable.Rows[row].ItemArray[3].ToString());
                            item.PocetAkci = stationTable.Rows[row].ItemArray[7].ToString();
                            item.IkonaObrazek = this.controller.LoadImage(ResourceLookup.jl(1752807279));
                            item.Nastenka_ID = row;
                            item.stanice_CS = file;
                            // Emptiness is tested on column 8 by position, but the text to decode
                            // is found by column name. An empty error text is replaced by an
                            // upper-case label, and one specific error text switches the icon.
                            if (stationTable.Rows[row].ItemArray[8].ToString() != string.Empty)
                            {
                                CommandResult commandResult = new CommandResult();
                                commandResult.Deserialize(new MemoryStream(Convert.FromBase64String((string)stationTable.Rows[row].ItemArray[stationTable.Columns.IndexOf(ResourceLookup.jl(1752759290))])));
                                item.PosledniCommand = commandResult.Command;
                                item.PosledniChyba = commandResult.Error == string.Empty ? Strings.Label157.ToUpper() : commandResult.Error;
                                if (item.PosledniChyba == Telves.Comms.Core.ResourceString.GetString(ResourceLookup.jl(1752759172)))
                                {
                                    item.IkonaObrazek = this.controller.LoadImage(ResourceLookup.jl(1752807102));
                                }
                            }
                            // Column 10 holds serialized download info. Its percentage is shown
                            // with a suffix, and any percentage whose text differs from one fixed
                            // text switches the icon.
                            if (stationTable.Rows[row].ItemArray[10].ToString() != string.Empty)
                            {
                                var downloadInfo = new Telves.Comms.Core.DataFabric.INFORMACEDOWNLOADU();
                                ((EntityFabric)downloadInfo).Deserialize(new MemoryStream(Convert.FromBase64String((string)stationTable.Rows[row].ItemArray[stationTable.Columns.IndexOf(ResourceLookup.jl(1752744362))])));
                                item.ProcentaFW = downloadInfo.Percentage.ToString() + ResourceLookup.jl(1752807593);
                                if (downloadInfo.Percentage.ToString() != ResourceLookup.jl(1752782756))
                                    item.IkonaObrazek = this.controller.LoadImage(ResourceLookup.jl(1752807102));
                            }
                            else
                            {
                                item.ProcentaFW = ResourceLookup.jl(1752759212);
                            }
                            this.FileList.Items.Add(item);
                            // Column widths are refitted after every added item, not once per
                            // file.
                            this.FitColumnWidths(this.FileList);
                        }
                    }
                    catch (Exception e)
                    {
                        // An exception stops the remaining rows of this file, but items already
                        // added stay in the list. The next file is still processed.
                        this.controller.ShowError(ResourceLookup.jl(1752759200) + e.ToString());
                    }
                }
                if (settings.RecordExists(file, ResourceLookup.jl(1752816201)))
                {
                    var logTable = this.settings.QueryTable(file, ResourceLookup.jl(1752816201));
                    try
                    {
                        // The second table of each file is exported to a file in the data
                        // directory, named from ExtractDeviceId. A failure is shown and does not
                        // stop the loop.
                        controller.ExportTableToFile(new System.Collections.Generic.List<string>(), logTable, settings.DataDirectory + ExtractDeviceId(file) + ResourceLookup.jl(1752757453));
                    }
                    catch (Exception e)
                    {
                        controller.ShowError(e.Message);
                    }

                }
            }
        }
        private bool IsFileLocked(string path)
        {
            try
            {
                // Opening with FileShare.None fails with IOException while any other handle has
                // the file open. Other exception types are not caught here and go to the caller.
                using (FileStream stream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    stream.Close();
                }
            }
            catch (IOException)
            {
                return true;
            }
            return false;
        }
        internal string ExtractDeviceId(string file)
        {
            string input = file;
            // The device id is the first capture group of the looked-up pattern. When the pattern
            // does not match, the fixed text Strings.Text158 is returned, so every unmatched file
            // maps to that same name.
            var match = Regex.Match(input, ResourceLookup.jl(1752757460));
            if (match.Success)
            {

                string deviceId = match.Groups[1].Value;
                return deviceId;
            }
            else
                return Strings.Text158;
        }
        internal void FitColumnWidths(ListView listView)
        {
            GridView gv = listView.View as GridView;
            if (gv == null || gv.Columns.Count < 1)
                return;

            // Setting Width to NaN makes a GridView column size itself to its content. A column
            // already at NaN is first set to 1, so the following assignment is a real change and
            // the column is measured again.
            foreach (var column in gv.Columns)
            {
                if (double.IsNaN(column.Width))
                    column.Width = 1;
                column.Width = double.NaN;
            }
        }
        internal int GetLicenseLimit()
        {



            // The checks run in order and the first match wins. jeJochecKlic is tested before
            // RoleKlic, and 0 is returned when nothing matches. GetLocalPort uses the result as
            // the listening port.
            if (HaspInfo.jeJochecKlic)
            {
                return 8127;
            }
            if ((int)HaspInfo.RoleKlic == 1489)
            {
                return 8647;
            }

            if ((int)HaspInfo.RoleKlic == 1131)
            {
                return 8113;
            }
            if ((int)HaspInfo.RoleKlic == 1475)
            {
                return 8110;
            }
            return 0;
        }
        internal int GetLocalPort()
        {
            var port = 0;
            // On the UI thread, a ticked eol takes the port from epn, where Int32.Parse throws on
            // non-numeric text. Otherwise the port comes from GetLicenseLimit.
            System.Windows.Application.Current.Dispatcher.Invoke(delegate {
                if (eol.IsChecked == true)
                    port = Int32.Parse(epn.Text);
                else
                    port = GetLicenseLimit();
                    
            });
            return port;
        }
        internal int GetMaxConnections()
        {

            // The value 20 is always replaced by the parsed text of epm. A parse failure inside
            // Invoke is thrown to the caller.
            var backlog = 20;
            System.Windows.Application.Current.Dispatcher.Invoke(delegate {
                backlog = Int32.Parse(epm.Text);
            });
                
            return backlog ;
        }
        internal int GetProtocolVersion()
        {
            var version = 1;
            System.Windows.Application.Current.Dispatcher.Invoke(delegate {

                // A ticked ProtocolCheck gives -1. Unticked or null gives 1.
                if (ProtocolCheck.IsChecked == true)
                    version = -1;
                else
                    version = 1;
            
            
            
            });

            return version;
        }

        public void SaveReceivedData(string databaseFile, structReadData readData, CommandResult commandResult)
        {
            // The directory is created before anything else, even when nothing is written
            // afterwards.
            Directory.CreateDirectory(settings.DataDirectory);
            // Station rows are written only for a read that has a tree whose ConstParam type is
            // non-zero. Any other read goes to the download record branch below.
            if (null != readData.souborDT && null != readData.souborDT.treeStructure && (int)((OBJEKTDATA)readData.souborDT.treeStructure.ConstParam).Typ != 0)
            {
                var tree = readData.souborDT.treeStructure;
                var connection = settings.CreateConnection(databaseFile);
                connection.Open();
                var createSql = ResourceLookup.jl(1752757501);
                var createCommand = new System.Data.SQLite.SQLiteCommand(createSql, connection);
                // The looked-up create statement runs before any station lookup. When RecordExists
                // then reports no station table, neither the update nor the insert runs.
                createCommand.ExecuteNonQuery();
                if (settings.RecordExists(databaseFile, ResourceLookup.jl(1752815996)))
                {
                    var stationTable = settings.QueryTable(databaseFile, ResourceLookup.jl(1752815996));
                    bool updated = false;
                    if (stationTable.Rows.Count > 0)
                    {
                        for (int i = 0; i < stationTable.Rows.Count; i++)
                        {
                            // The first row whose column 2 equals the device serial number is
                            // updated, and the loop stops there.
                            if (tree.ConstParam.VyrobniCisloPristrojeText == stationTable.Rows[i].ItemArray[2].ToString())
                            {
                                var actionCount = (int)stationTable.Rows[i].ItemArray[7];
                                // The action count grows for every command except EMPinfo. A
                                // stored 4 becomes 5 after READ_DATA but stays 4 after EMPinfo.
                                if (commandResult.Command != Telves.Comms.Core.Drivers.ElgasII.COMMAND.EMPinfo.ToString())
                                    actionCount++;

                                // The values go as parameters, so the looked-up texts lose the quotes around them.
                                var updateSql = ResourceLookup.jl(1752757717).TrimEnd('\'') + "@p0" + ResourceLookup.jl(1752757642).Trim('\'') + "@p1" + ResourceLookup.jl(1752757651).Trim('\'') + "@p2" + ResourceLookup.jl(1752757685).Trim('\'') + "@p3" + ResourceLookup.jl(1752757853).Trim('\'') + "@p4" + ResourceLookup.jl(1752757858).Trim('\'') + "@p5" + ResourceLookup.jl(1752757770).Trim('\'') + "@p6" + ResourceLookup.jl(1752757805).Trim('\'') + "@p7" + ResourceLookup.jl(1752757819).Trim('\'') + "@p8" + ResourceLookup.jl(1752757955).Trim('\'') + "@p9" + ResourceLookup.jl(1752744415).Trim('\'') + "@p10" + ResourceLookup.jl(1752744270).TrimStart('\'');
                                var updateCommand = new System.Data.SQLite.SQLiteCommand(updateSql, connection);
                                updateCommand.Parameters.AddWithValue("@p0", DateTime.Now.ToString());
                                updateCommand.Parameters.AddWithValue("@p1", tree.SystemData.NazevStanice);
                                updateCommand.Parameters.AddWithValue("@p2", tree.ConstParam.VyrobniCisloPristrojeText);
                                updateCommand.Parameters.AddWithValue("@p3", ((byte)((OBJEKTDATA)tree.ConstParam).Typ).ToString());
                                updateCommand.Parameters.AddWithValue("@p4", Convert.ToBase64String(((EntityFabric)tree.ConstParam).Serialize().ToArray()));
                                updateCommand.Parameters.AddWithValue("@p5", Convert.ToBase64String(tree.Serialize().ToArray()));
                                updateCommand.Parameters.AddWithValue("@p6", tree.ConstParam.CRCPARAMETRU.ToString());
                                updateCommand.Parameters.AddWithValue("@p7", actionCount.ToString());
                                updateCommand.Parameters.AddWithValue("@p8", Convert.ToBase64String(commandResult.Serialize().ToArray()));
                                updateCommand.Parameters.AddWithValue("@p9", Convert.ToBase64String(readData.memoryStream.ToArray()));
                                // @p10 repeats the serial number already given as @p2. Here it
                                // picks out the row to update.
                                updateCommand.Parameters.AddWithValue("@p10", tree.ConstParam.VyrobniCisloPristrojeText);
                                updateCommand.ExecuteNonQuery();
                                updated = true;
                                break;
                            }
                        }
                    }
                    // With no matching serial number, a new row is inserted with the action count
                    // set to 1. The insert has no key parameter, so it takes only @p0 to @p9.
                    if (!updated)
                    {
                        var insertSql = ResourceLookup.jl(1752757993).TrimEnd('\'') + "@p0" + ResourceLookup.jl(1752803020).Trim('\'') + "@p1" + ResourceLookup.jl(1752803020).Trim('\'') + "@p2" + ResourceLookup.jl(1752803020).Trim('\'') + "@p3" + ResourceLookup.jl(1752803020).Trim('\'') + "@p4" + ResourceLookup.jl(1752803020).Trim('\'') + "@p5" + ResourceLookup.jl(1752803020).Trim('\'') + "@p6" + ResourceLookup.jl(1752803020).Trim('\'') + "@p7" + ResourceLookup.jl(1752803020).Trim('\'') + "@p8" + ResourceLookup.jl(1752803020).Trim('\'') + "@p9" + ResourceLookup.jl(1752745222).TrimStart('\'');
                        var insertCommand = new System.Data.SQLite.SQLiteCommand(insertSql, connection);
                        insertCommand.Parameters.AddWithValue("@p0", DateTime.Now.ToString());
                        insertCommand.Parameters.AddWithValue("@p1", tree.SystemData.NazevStanice);
                        insertCommand.Parameters.AddWithValue("@p2", tree.ConstParam.VyrobniCisloPristrojeText);
                        insertCommand.Parameters.AddWithValue("@p3", ((byte)((OBJEKTDATA)tree.ConstParam).Typ).ToString());
                        insertCommand.Parameters.AddWithValue("@p4", Convert.ToBase64String(((EntityFabric)tree.ConstParam).Serialize().ToArray()));
                        insertCommand.Parameters.AddWithValue("@p5", Convert.ToBase64String(tree.Serialize().ToArray()));
                        insertCommand.Parameters.AddWithValue("@p6", tree.ConstParam.CRCPARAMETRU.ToString());
                        insertCommand.Parameters.AddWithValue("@p7", 1.ToString());
                        insertCommand.Parameters.AddWithValue("@p8", Convert.ToBase64String(commandResult.Serialize().ToArray()));
                        insertCommand.Parameters.AddWithValue("@p9", Convert.ToBase64String(readData.memoryStream.ToArray()));
                        insertCommand.ExecuteNonQuery();
                    }
                }
                // The connection is closed once per call, after the update or insert, and the same
                // connection carries the create, update and insert statements.
                connection.Close();
            }
            else if (commandResult.StationId != string.Empty)
            {
                // Without a usable tree, only the download record for StationId is updated. An
                // empty StationId means nothing is written at all.
                settings.UpdateDownloadRecord(commandResult, databaseFile, commandResult.StationId);
            }
        }

    }
}
