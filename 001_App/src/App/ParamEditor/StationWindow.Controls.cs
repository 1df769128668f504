using System;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Win32;
using Telves.Comms.Core;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;

namespace App.ParamEditor
{
    /// <summary>
    /// The station window's members that its pieces call and that no piece holds, written after
    /// the same window of the other programs (App.Resources.MainWindow2, App.MainWindow2 and
    /// App.Configuration.CommunicationWindow), whose controls stand in the same order in their
    /// Connect.
    /// </summary>
    public sealed partial class StationWindow : Window
    {
        /// <summary>
        /// The device address typed in HostTextBox, read on the UI thread. Text that is not a
        /// number from 0 to 65535 throws to the caller.
        /// </summary>
        internal ushort GetAddressValue()
        {
            ushort address = 0;
            Application.Current.Dispatcher.Invoke(() =>
            {
                address = Convert.ToUInt16(this.HostTextBox.Text);
            });
            return address;
        }

        internal byte GetPortValue()
        {
            ByteParser parser = new ByteParser();
            parser.Owner = this;
            Application.Current.Dispatcher.Invoke(new Action(parser.ParseByteValue));
            return parser.Value;
        }

        /// <summary>
        /// The index of AddressCombo maps by position to the protocols; any other index, -1
        /// included, gives ICM_Simple.
        /// </summary>
        internal PROTOCOLS GetProtocolType()
        {
            AddressSelection selection = new AddressSelection();
            selection.Owner = this;
            Application.Current.Dispatcher.Invoke(new Action(selection.StoreSelectedIndex));
            switch (selection.SelectedIndex)
            {
                case 1: return PROTOCOLS.ICON;
                case 2: return PROTOCOLS.IMPACT_SIMPLE;
                case 3: return PROTOCOLS.EG_SIMPLE;
                case 4: return PROTOCOLS.EC_SIMPLE;
                case 5: return PROTOCOLS.ECOSIMPLE;
                case 6: return PROTOCOLS.UNIMOD;
                case 7: return PROTOCOLS.EL11;
                case 8: return PROTOCOLS.IM_SIMPLE;
                default: return PROTOCOLS.ICM_Simple;
            }
        }

        internal COMMAND GetCommand()
        {
            CommandRequest request = new CommandRequest();
            request.Owner = this;
            Application.Current.Dispatcher.Invoke(new Action(request.ReadSelectedCommand));
            return request.SelectedCommand;
        }

        internal SUB_COMMAND GetSubCommand()
        {
            SubCommandRequest request = new SubCommandRequest();
            request.Owner = this;
            Application.Current.Dispatcher.Invoke(new Action(request.ReadSelectedSubCommand));
            return request.SelectedSubCommand;
        }

        /// <summary>
        /// True while ShowDetailsCheck, the listening switch, is checked.
        /// </summary>
        internal bool IsBusy()
        {
            ConnectionCheck check = new ConnectionCheck();
            check.Owner = this;
            check.IsDetailed = false;
            Application.Current.Dispatcher.Invoke(new Action(check.MarkIfChecked));
            return check.IsDetailed;
        }

        /// <summary>
        /// Counts one more calling station on the label.
        /// </summary>
        internal void RefreshView()
        {
            Application.Current.Dispatcher.Invoke(new Action(this.IncrementCallerCount));
        }

        /// <summary>
        /// Counts one calling station less on the label.
        /// </summary>
        internal void ReloadData()
        {
            Application.Current.Dispatcher.Invoke(new Action(this.DecrementCallerCount));
        }

        /// <summary>
        /// The station's data file: the station folder named by the serial number in the data
        /// directory, as LoadStations finds it (*\TABLE_PARAM.dat) and ExtractStationId reads it.
        /// </summary>
        internal string BuildFilePath(string serial)
        {
            return this.Settings.DataDirectory + serial + "\\TABLE_PARAM.dat";
        }

        /// <summary>
        /// The server-files command needs the configuration file; a missing one is logged.
        /// </summary>
        internal bool EnsureFileExists()
        {
            if (!File.Exists(this.configFilePath))
            {
                this.Log(CommonCore.Properties.Resources.sSouborNeexistuje + " " + this.configFilePath, string.Empty);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The first object of the tree whose type matches, or null when none does.
        /// </summary>
        internal PARAM.OBJEKTDATA FindFirstObject(TreeStructure tree, TYP type)
        {
            foreach (PARAM.OBJEKTDATA item in tree.ListOfAll(o => o != null && o.Typ == type))
            {
                return item;
            }
            return null;
        }

        /// <summary>
        /// Rows are compared by position. A new row past the end of the old table counts as
        /// changed; rows only in the old table are never reported.
        /// </summary>
        private void MarkChangedRows(DataTable oldTable, DataTable newTable)
        {
            this.changedRows.Clear();
            for (int i = 0; i < newTable.Rows.Count; i++)
            {
                if (oldTable == null || i >= oldTable.Rows.Count || !this.RowsEqual(oldTable.Rows[i], newTable.Rows[i]))
                {
                    this.changedRows.Add(i);
                }
            }
        }

        private bool RowsEqual(DataRow first, DataRow second)
        {
            foreach (DataColumn column in first.Table.Columns)
            {
                if (!object.Equals(first[column.ColumnName], second[column.ColumnName]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Changed rows of the online values are shown green, the others white.
        /// </summary>
        private void ColorizeRow(object sender, DataGridRowEventArgs e)
        {
            if (this.changedRows.Contains(e.Row.GetIndex()))
            {
                e.Row.Background = new SolidColorBrush(Colors.LightGreen);
            }
            else
            {
                e.Row.Background = new SolidColorBrush(Colors.White);
            }
        }

        /// <summary>
        /// Writes the step of an archive read on the station's tile, when the station has one.
        /// </summary>
        internal void AddRow(uint serialNumber, string text, uint step)
        {
            ActionStatusUpdater updater = new ActionStatusUpdater();
            updater.Status = this.LoadStation(serialNumber);
            updater.Prefix = text;
            updater.Code = serialNumber;
            updater.Step = step;
            if (updater.Status != null)
            {
                Application.Current.Dispatcher.Invoke(new Action(updater.BuildActionMessage));
            }
        }

        /// <summary>
        /// The device type stored with a station (the number of its TYP) as the type's name; text
        /// that is no number is shown as it is.
        /// </summary>
        internal string GetCommandName(string type)
        {
            int number;
            if (int.TryParse(type, out number))
            {
                return ((TYP)number).ToString();
            }
            return type;
        }

        /// <summary>
        /// The hover panel of a station tile: the values of its last stored reading, a line of mark,
        /// value and unit for each analog quantity and counter.
        /// </summary>
        internal StackPanel CreateDataPanel(DeviceSelection station)
        {
            StackPanel panel = new StackPanel();
            panel.Background = new SolidColorBrush(Colors.White);
            // A reading that cannot be decoded leaves the panel as far as it was filled.
            try
            {
                if (this.Settings.RecordExists(station.stanice_CS, "NASTAVENISTANICE"))
                {
                    DataTable table = this.Settings.QueryTable(station.stanice_CS, "NASTAVENISTANICE");
                    MemoryStream stream = new MemoryStream(Convert.FromBase64String((string)table.Rows[station.Nastenka_ID].ItemArray[table.Columns.IndexOf("VYROBNIANALYZA")]));
                    ContentDT content = new ContentDT(stream, true);
                    ActualStructure structure = PARAM.CreateActualStructureFromContentDT(content, false);
                    foreach (ActualNodeStructure node in structure.Nodes)
                    {
                        StackPanel row = new StackPanel();
                        row.Orientation = Orientation.Horizontal;
                        if (Enums.In<TYP>(((PARAM.OBJEKTDATA)node.Velicina).Typ, new TYP[] { TYP.Analog, TYP.Counter }))
                        {
                            row.Children.Add(this.CreatePanelLabel(node.Mark, 80));
                            row.Children.Add(this.CreatePanelLabel(node.ValueString, 120));
                            row.Children.Add(this.CreatePanelLabel(node.Unit, 80));
                        }
                        panel.Children.Add(row);
                    }
                }
            }
            catch
            {
            }
            return panel;
        }

        private Label CreatePanelLabel(string text, double width)
        {
            Label label = new Label();
            label.Content = text;
            label.FontSize = 14;
            label.Margin = new Thickness(10, 10, 10, 10);
            label.Width = width;
            return label;
        }

        /// <summary>
        /// The periodic-read switch shows only in the third mode, and the timer only while the
        /// switch is checked.
        /// </summary>
        internal void UpdateContentVisibility()
        {
            this.AutoCheck.Visibility = Visibility.Collapsed;
            this.DetailContent.Visibility = Visibility.Collapsed;
            if (this.LogToggle.IsChecked == true)
            {
                this.AutoCheck.Visibility = Visibility.Visible;
                if (this.AutoCheck.IsChecked == true)
                {
                    this.DetailContent.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Shows only the panel of the chosen command: the file panel for the firmware, the archive
        /// list for the archives, the stop button for the instantaneous parameters.
        /// </summary>
        internal void UpdateCommandPanels()
        {
            this.ButtonPanel.Visibility = Visibility.Collapsed;
            this.BaudCombo.Visibility = Visibility.Collapsed;
            this.LogPanel.Visibility = Visibility.Collapsed;
            if (this.PortCombo.SelectedItem != null)
            {
                COMMAND command = (COMMAND)((ComboBoxItem)this.PortCombo.SelectedItem).Tag;
                if (command == COMMAND.Firmware)
                {
                    this.ButtonPanel.Visibility = Visibility.Visible;
                    if (!this.EnsureFileExists())
                    {
                        this.Controller.ShowMessage(CommonCore.Properties.Resources.sSouborNeexistuje);
                    }
                }
                if (command == COMMAND.Archives)
                {
                    this.BaudCombo.Visibility = Visibility.Visible;
                }
                if (command == COMMAND.InstantaneousParameters)
                {
                    this.LogPanel.Visibility = Visibility.Visible;
                }
            }
        }

        private void OnCommandSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.UpdateCommandPanels();
        }

        private void OnPeriodicCheckClick(object sender, RoutedEventArgs e)
        {
            this.UpdateContentVisibility();
        }

        private void OnOptionSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender == this.AddressCombo && this.AddressCombo != null)
            {
                this.Controller.SetTextBoxesForMode(this.AddressCombo.SelectedIndex, this.HostTextBox, this.PortTextBox);
            }
        }

        private void OnRefreshStatusClick(object sender, RoutedEventArgs e)
        {
            Application.Current.Dispatcher.Invoke(new Action(this.ResetCallerCount));
        }

        /// <summary>
        /// Ends the online reading: its loop stops and its window closes.
        /// </summary>
        private void OnReloadClick(object sender, RoutedEventArgs e)
        {
            Application.Current.Dispatcher.Invoke(new Action(this.CloseWindow));
        }

        private void OnBrowseFileClick(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.InitialDirectory = this.Controller.ExportFolder;
            if (dialog.ShowDialog() == true)
            {
                string path = Path.GetFullPath(dialog.FileName);
                this.ResultLabel.Content = path;
                this.ResultLabel.ToolTip = this.Controller.BuildErrorPanel(path);
            }
        }

        /// <summary>
        /// One handler for the row buttons of the devices grid: first, previous, next, last,
        /// delete (the last row stays) and add. Each change is saved to the XML file.
        /// </summary>
        private void OnRowNavigationClick(object sender, RoutedEventArgs e)
        {
            if (sender == this.FirstActionButton)
            {
                this.dataGrid.SelectedIndex = 0;
            }
            if (sender == this.SecondActionButton && this.dataGrid.SelectedIndex > 0)
            {
                this.dataGrid.SelectedIndex -= 1;
            }
            if (sender == this.ThirdActionButton && this.dataGrid.SelectedIndex != this.dataGrid.Items.Count - 1)
            {
                this.dataGrid.SelectedIndex += 1;
            }
            if (sender == this.FourthActionButton)
            {
                this.dataGrid.SelectedIndex = this.dataGrid.Items.Count - 1;
            }
            if (sender == this.deleteButton)
            {
                if (this.dataGrid.Items.Count > 1)
                {
                    int index = this.dataGrid.SelectedIndex;
                    if (index < 0)
                    {
                        return;
                    }
                    this.Controller.DevicesTable.Rows.Remove(((DataRowView)this.dataGrid.SelectedItem).Row);
                    this.dataGrid.ItemsSource = new DataView(this.Controller.DevicesTable);
                    this.ExportGridToXml();
                    this.dataGrid.SelectedIndex = index == 0 ? index : index - 1;
                }
                else
                {
                    this.Controller.ShowError(CommonCore.Properties.Resources.sNelzeSRadek);
                }
            }
            if (sender == this.addButton)
            {
                this.Controller.EditGridRow(this.dataGrid, true, true);
                this.dataGrid.SelectedIndex = this.dataGrid.Items.Count - 1;
                this.ExportGridToXml();
            }
        }

        private void OnWindowClosed(object sender, EventArgs e)
        {
            this.Controller.ExpiryWindowInstance = null;
        }

        /// <summary>
        /// The window stays open while the server listens or the periodic read runs.
        /// </summary>
        private void OnWindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.IsBusy())
            {
                this.Controller.ShowMessage(CommonCore.Properties.Resources.sServerBezi);
                e.Cancel = true;
            }
            if (this.DetailContent.Content != null && ((TimerControl)this.DetailContent.Content).IsRunning)
            {
                this.Controller.ShowMessage(CommonCore.Properties.Resources.sPeriodickeCteniBezi);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Plays a recorded device file of the scanned folder back through a file channel, runs the
        /// chosen command on it and stores the reading like one from a station.
        /// </summary>
        internal void ReadFromFile(string name)
        {
            CommandRequest request = new CommandRequest();
            request.Owner = this;
            string path = this.Controller.GetDesktopPath("live") + Path.DirectorySeparatorChar + name;
            ICommunicationChannel channel = null;
            IDeviceDriver driver = this.Controller.CreateDriverFromPath(out channel, path);
            Application.Current.Dispatcher.Invoke(new Action(request.ReadSelectedCommand));
            structReadData data = driver.ExecuteOperation(request.SelectedCommand, this.GetSubCommand(), null);
            CommandResult result = new CommandResult();
            result.Command = request.SelectedCommand.ToString();
            if (data.error != null)
            {
                result.Error = data.error.Message;
            }
            this.Controller.DisconnectChannel(channel);
            this.SaveReading(StringLookup.Get(-787217738) + this.BuildFilePath(name), data, result);
        }

        private sealed class PortReader
        {
            public StationWindow Owner;

            public int Value;

            /// <summary>
            /// A port typed in UserTextBox wins; without one the port of the licence role is used.
            /// </summary>
            internal void CaptureValue()
            {
                if (Owner.UserTextBox.Text != string.Empty)
                {
                    Value = Convert.ToInt32(Owner.UserTextBox.Text);
                }
                else
                {
                    Value = Owner.GetLicenseLimit();
                }
            }
        }

        private sealed class BacklogReader
        {
            public StationWindow Owner;

            public int Length;

            internal void CaptureLength()
            {
                if (Owner.PathTextBox.Text != string.Empty)
                {
                    Length = Convert.ToInt32(Owner.PathTextBox.Text);
                }
            }
        }

        private sealed class ModeReader
        {
            public StationWindow Owner;

            public int Offset;

            /// <summary>
            /// The seconds between two online reads: the interval chosen in the window's timer.
            /// </summary>
            internal void CaptureOffset()
            {
                TimerControl timer = Owner.DetailContent.Content as TimerControl;
                if (timer != null && timer.IntervalCombo.SelectedItem != null)
                {
                    Offset = (int)((TimeSpan)((ComboBoxItem)timer.IntervalCombo.SelectedItem).Tag).TotalSeconds;
                }
            }
        }

        private sealed class CommandExecutor
        {
            public StationWindow Owner;

            public COMMAND Command;

            public SUB_COMMAND SubCommand;

            public object[] Arguments;

            public DeviceConnection Connection;

            internal structReadData ReadData()
            {
                return Owner.RunCommand(Command, SubCommand, Arguments, Connection);
            }
        }

        private sealed class DownloadContext
        {
            public DeviceRequest Holder;

            public StationElement Status;

            /// <summary>
            /// The step and the action text of the progress event on the station's tile.
            /// </summary>
            internal void UpdateProgress()
            {
                ProgressInfo progress = (ProgressInfo)Holder.Owner.Holder.Args.DataObject;
                Status.stationStep = progress.ActualStep;
                Status.stationAction = progress.Action + Constants.Ws + progress.Detail;
            }
        }

        private sealed class GridRefresher
        {
            public ScreenState Owner;

            public ActualStructure Structure;

            public DateTime Timestamp;

            public DataTable Table;

            /// <summary>
            /// Shows the new values in the online window: the status as its title, the changed rows
            /// coloured and the values added to its chart.
            /// </summary>
            internal void ApplyData()
            {
                TrendWindow window = Owner.Owner.hostWindow;
                window.Title = Owner.Owner.BuildStatusText(Structure.ActualInformation);
                window.valuesGrid.ItemsSource = Table.DefaultView;
                window.valuesGrid.LoadingRow -= Owner.Owner.ColorizeRow;
                window.valuesGrid.LoadingRow += Owner.Owner.ColorizeRow;
                window.AppendChartPoints(Structure, Timestamp);
            }
        }

        private sealed class FileLogger
        {
            public StationWindow Owner;

            public string Key;

            public string Message;

            /// <summary>
            /// Appends a line to the log file once per key: a key already in the file is not
            /// written again. Write failures are ignored.
            /// </summary>
            internal void WriteLogLine()
            {
                try
                {
                    if (!File.Exists(Owner.logFilePath))
                    {
                        using (FileStream stream = File.Create(Owner.logFilePath))
                        {
                        }
                    }
                    if (!File.ReadAllText(Owner.logFilePath).Contains(Key))
                    {
                        string line = DateTime.Now.ToString(MainApplication.GetConfigValueB()) + StringLookup.ws(-787171816) + Key + StringLookup.ws(-787183479) + Message;
                        lock (StationWindow.archiveLock)
                        {
                            File.AppendAllText(Owner.logFilePath, line + Environment.NewLine);
                        }
                    }
                }
                catch
                {
                }
            }
        }

        private sealed class CheckBoxUpdater
        {
            public StationWindow Owner;

            public bool Flag;

            internal void ApplyFlag()
            {
                Owner.dataGrid.IsEnabled = Flag;
                Owner.MainGrid.IsEnabled = Flag;
                Owner.BaudPanel.IsEnabled = Flag;
            }
        }
    }
}
