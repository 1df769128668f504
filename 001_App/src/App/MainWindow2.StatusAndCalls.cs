/*
 * Wires the window's controls to their handlers, updates the serial and status labels, and keeps a
 * count of calling stations under a lock so that concurrent increments and decrements do not
 * interleave. After every change, the status text is rebuilt from a resource string, the string
 * from StringLookup.Get and the number. PageContext holds a reference back to the window plus one
 * read result. Its ShowReadingsWindow replaces the window's structure and readings window with
 * ones built from that result, which a later CloseWindow then closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CommonCore;
using Telves.Comms.Core.Drivers;

namespace App
{
    public sealed partial class MainWindow2 : Window
    {
        #region GUI actions

        /// <summary>
        /// Several controls share one handler, for example four toggles use OnModeChecked and six
        /// buttons use OnNavigationClick, so those handlers must tell senders apart; each extra
        /// call would subscribe everything again and make handlers fire twice.
        /// </summary>
        private void AttachEventHandlers()
        {
            this.Closed += OnWindowClosed;
            this.Closing += OnWindowClosing;
            ExpandToggle.Click += OnModeChecked;
            SortToggle.Click += OnModeChecked;
            FilterToggle.Click += OnModeChecked;
            ScheduleToggle.Click += OnModeChecked;
            CommandBox.PreviewKeyDown += OnComboBoxKeyDown;
            CommandBox.SelectionChanged += OnCommandChanged;
            ArchiveCombo.PreviewKeyDown += OnComboBoxKeyDown;
            ArchiveCombo.SelectionChanged += OnCommandChanged;
            // Both checking and unchecking run the refresh, so any change to the box reloads.
            LogCheckBox.Checked += OnRefreshClick;
            LogCheckBox.Unchecked += OnRefreshClick;
            PortTypeComboBox.SelectionChanged += OnIndexChanged;
            PortTypeComboBox.PreviewKeyDown += OnComboBoxKeyDown;
            EnableCheckBox.Checked += OnStartStopClick;
            EnableCheckBox.Unchecked += OnStartStopClick;
            ConnectButton.Click += OnConnectClick;
            AdvancedCheck.Checked += OnStartStopClick;
            AdvancedCheck.Unchecked += OnStartStopClick;
            SaveButton.Click += OnReloadClicked;
            CancelButton.Click += OnBrowseClick;
            MainDataGrid.KeyDown += OnPreviewKeyDownNoOp;
            MainDataGrid.MouseDoubleClick += OnGridMouseDown;
            FirstButton.Click += OnNavigationClick;
            SecondButton.Click += OnNavigationClick;
            NextButton2.Click += OnNavigationClick;
            ClearButton.Click += OnNavigationClick;
            DeleteButton.Click += OnNavigationClick;
            LastButton.Click += OnNavigationClick;
            ResetButton.Click += OnConnectClick;
            ReadSelectedButton.Click += OnConnectClick;
            StartButton.Click += OnConnectClick;
            StopButton.Click += StopAllDrivers;
            NextButton.Click += OnLoadArchiveClick;
            PreviousButton.Click += OnExportTableClick;
            HelpButton.Click += LoadFolderFiles;
        }

        #endregion

        #region zachani funkci

        private void ShowWaitingStatus()
        {
            SerialLabel.Content = CommonCore.Properties.Resources.sCekani;
        }

        private void RefreshStatus()
        {
            StartListening();
        }

        private void ShowStartStatus()
        {
            SerialLabel.Content = CommonCore.Properties.Resources.sStart.ToUpper();
        }

        private void IncrementCallCount()
        {
            lock (errorKey)
            {
                instanceCounter += 1;
                StatusLabel.Content = CommonCore.Properties.Resources.sVolajiciStanice + StringLookup.Get(- 434671496) + instanceCounter;
            }
        }

        private void DecrementCallCount()
        {
            lock (errorKey)
            {
                // This method never takes the count below zero, so a decrement at 0 leaves 0 and
                // the label still shows 0.
                if (instanceCounter > 0)
                {
                    instanceCounter -= 1;
                }
                StatusLabel.Content = CommonCore.Properties.Resources.sVolajiciStanice + StringLookup.Get(- 434671496) + instanceCounter;
            }
        }

        private void ResetCallCount()
        {
            // Sets the count straight to 0 without taking errorKey, then empties FooterPanel.
            instanceCounter = 0;
            StatusLabel.Content = CommonCore.Properties.Resources.sVolajiciStanice + StringLookup.Get(- 434671496) + instanceCounter;
            FooterPanel.Children.Clear();
        }

        #endregion

        /// <summary>Stops the periodic reading and closes its readings window (CloseWindow).</summary>
        private void OnReloadClicked(object sender, RoutedEventArgs e)
        {
            Application.Current.Dispatcher.Invoke(new Action(CloseWindow));
        }

        /// <summary>
        /// A double click on a row edits that row of the connection table and saves the table; a
        /// click outside the rows is swallowed.
        /// </summary>
        private void OnGridMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            DataGridRow row = host.FindAncestor<DataGridRow>(e.OriginalSource as DependencyObject);
            if (row != null)
            {
                host.EditRow(MainDataGrid, false, true);
                SaveTableToXml();
                return;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Reads the stored communication files of the data folder's ProtocolsBase folder, one
        /// FileLoadTask (ReadDevice) a file, started without waiting (the Resources version's
        /// OnLoadFilesRequested, wired to the same button).
        /// </summary>
        private void LoadFolderFiles(object sender, RoutedEventArgs e)
        {
            string folder = Settings.DataDirectory + "ProtocolsBase";
            if (System.IO.Directory.Exists(folder))
            {
                string[] files = System.IO.Directory.GetFiles(folder, "*.PACKG");
                for (int i = 0; i < files.Length; i++)
                {
                    FileLoadTask task = new FileLoadTask();
                    task.OwnerWindow = this;
                    task.Address = i;
                    System.Threading.Tasks.Task.Run(task.Apply);
                }
            }
        }

        /// <summary>
        /// Runs the command chosen in the window against the stored communication file
        /// ProtocolsBase\number.ADLT through the host's file driver, as against a station, and
        /// saves the result with the station data (the Resources version's ReadDeviceFile).
        /// </summary>
        internal void ReadDevice(string number)
        {
            CommandCapture capture = new CommandCapture();
            capture.OwnerWindow = this;
            Application.Current.Dispatcher.Invoke(new Action(capture.ReadCommand));
            Telves.Comms.Driver.DriverConnection connection = default(Telves.Comms.Driver.DriverConnection);
            Telves.Comms.Core.Communication.ICommunicationChannel channel;
            connection.DeviceDriver = host.CreateFileDriver(out channel, Settings.DataDirectory + "ProtocolsBase" + System.IO.Path.DirectorySeparatorChar + number + ".ADLT");
            connection.Channel = channel;
            ExecuteCommand(capture.Command, GetSubCommand(), null, connection);
        }

        #region decivecontrol////////////////////////////////////
        void CloseWindow()
        {
            // isBusy is set before the close, so it is already true while connectionState closes.
            isBusy = true;
            connectionState.Close();
        }
        #endregion

        #region comdev-linclink
        /// <summary>
        /// readData must be filled in before ShowReadingsWindow is called, since every step there
        /// reads it.
        /// </summary>
        private sealed class PageContext
        {
            public MainWindow2 owner;
            public Telves.Comms.Core.Drivers.structReadData readData;

            internal void ShowReadingsWindow()
            {
                // The read file's tree structure becomes the host's current structure, and the
                // window keeps the same reference.
                owner.host.ParamTree = readData.souborDT.treeStructure;
                owner.treeStructureFilter = owner.host.ParamTree;

                // The new ReadingsWindow overwrites connectionState; any window referenced before
                // is not closed here.
                owner.connectionState = new ReadingsWindow(owner.host, Telves.Comms.Core.DataFabric.PARAM.CreateActualStructureFromContentDT(readData.souborDT, false));

                // valueTable refers to the new window's SourceTable rather than a separate table.
                owner.valueTable = owner.connectionState.SourceTable;

                owner.connectionState.ResizeMode = System.Windows.ResizeMode.CanResize;
                owner.connectionState.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                // Sized to 80% of the primary screen, for example 1080 by 1920 gives 864 by 1536.
                owner.connectionState.Height = System.Windows.SystemParameters.PrimaryScreenHeight * 0.8;
                owner.connectionState.Width = System.Windows.SystemParameters.PrimaryScreenWidth * 0.8;

                owner.connectionState.ExportGrid.Visibility = System.Windows.Visibility.Collapsed;
                owner.connectionState.ExportColumn.Visibility = System.Windows.Visibility.Collapsed;
                // As a layout transform, the scale also enlarges the space the grid takes, for
                // example a 20 px row takes 26 px.
                double ggg = 1.3;
                owner.connectionState.ValuesGrid.LayoutTransform = new System.Windows.Media.ScaleTransform(ggg, ggg);
                owner.connectionState.Show();
                owner.connectionState.Activate();
            }

            /// <summary>
            /// Assumes ContentHost currently shows a CountdownPage; other content makes the cast
            /// throw, and null content fails on the property set.
            /// </summary>
            internal void MarkContentChecked()
            {
                ((CountdownPage)owner.ContentHost.Content).IsTickEnabled = true;
            }

            internal void ResetBusy()
            {
                // Only calls LoadStations with false; no busy flag is changed here.
                owner.LoadStations(false);
            }
        }
        #endregion
    }
}
