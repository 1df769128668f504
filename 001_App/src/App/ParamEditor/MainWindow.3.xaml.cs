using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;

using STT = System.Threading.Tasks.Task;

namespace App.ParamEditor
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public sealed partial class StationWindow : Window, System.Windows.Markup.IComponentConnector
    {
        internal string BuildStatusText(ACTUAL_INFORMATION information)
        {
            string text = string.Empty;
            string newLine = "\n";

            text += Controller.FormatShortDate(information.Cas.GetDateTime()) + newLine;

            foreach (string device in information.nocommunicateDevices)
            {
                text += device + ": " + CommonCore.Properties.Resources.sChybaKomunikace + newLine;
            }

            foreach (string device in information.errorDevices)
            {
                text += device + ": " + CommonCore.Properties.Resources.sChyba + newLine;
            }

            foreach (INFORMACEBITUSTATUSU warning in information.OkamzityStatus.warnings)
            {
                text = text + warning.NazevLng + newLine;
            }
            foreach (INFORMACEBITUSTATUSU error in information.OkamzityStatus.errors)
            {
                text = text + error.NazevLng + newLine;
            }

            return text;
        }

        internal bool CanProcessFile(string fileName)
        {
            FileMatcher matcher = new FileMatcher { FileName = fileName };

            string folder = Settings.DataDirectory;
            if (Directory.Exists(folder))
            {
                string[] files = Directory.GetFiles(folder, "*.xls");
                bool found = files.Any(matcher.MatchesFileName);

                if (found)
                {
                    return true;
                }
                else if (files.Length >= Controller.CurrentUserIp.NumberOfUse)
                {
                    Log(destinationPath, matcher.FileName);
                    return false;
                }
            }
            return true;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (initialized)
            {
                return;
            }
            initialized = true;
            System.Uri resourceLocater = new System.Uri("/SetupSoftware;component/dje_qtjdevxbep2rgmpbupbng548l289kfvtwgqxhbndkh88cyzcvxsu2u37jp7dh" +
                    "6d5lka8wgarn73g35_ejd.xaml", System.UriKind.Relative);

            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    this.Closed += new System.EventHandler(this.OnWindowClosed);
                    this.Closing += new System.ComponentModel.CancelEventHandler(this.OnWindowClosing);
                    return;
                case 2:
                    ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.HandleExecuted);
                    return;
                case 3:
                    ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.CloseExecuted);
                    return;
                case 4:
                    this.MainGrid = ((System.Windows.Controls.Grid)(target));
                    return;
                case 5:
                    this.ToolbarPanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 6:
                    this.ModeToggle = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                    this.ModeToggle.Click += new System.Windows.RoutedEventHandler(OnToggleClick);
                    return;
                case 7:
                    this.InfoText = ((System.Windows.Controls.TextBlock)(target));
                    return;
                case 8:
                    this.ToggleDevices = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                    this.ToggleDevices.Click += new System.Windows.RoutedEventHandler(OnToggleClick);
                    return;
                case 9:
                    this.LogToggle = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                    this.LogToggle.Click += new System.Windows.RoutedEventHandler(OnToggleClick);
                    return;
                case 10:
                    this.PortPanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 11:
                    this.BaudPanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 12:
                    this.PortCombo = ((System.Windows.Controls.ComboBox)(target));
                    this.PortCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(OnComboKeyDown);
                    this.PortCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(OnCommandSelectionChanged);
                    return;
                case 13:
                    this.BaudCombo = ((System.Windows.Controls.ComboBox)(target));
                    this.BaudCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(OnComboKeyDown);
                    this.BaudCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(OnCommandSelectionChanged);
                    return;
                case 14:
                    this.EnableCheck = ((System.Windows.Controls.CheckBox)(target));
                    return;
                case 15:
                    this.AutoCheck = ((System.Windows.Controls.CheckBox)(target));
                    this.AutoCheck.Checked += new System.Windows.RoutedEventHandler(OnPeriodicCheckClick);
                    this.AutoCheck.Unchecked += new System.Windows.RoutedEventHandler(OnPeriodicCheckClick);
                    return;
                case 16:
                    this.ParityPanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 17:
                    this.TimeoutPanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 18:
                    this.TimeoutLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 19:
                    this.AddressCombo = ((System.Windows.Controls.ComboBox)(target));
                    this.AddressCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(OnOptionSelectionChanged);
                    this.AddressCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(OnComboKeyDown);
                    return;
                case 20:
                    this.ResultPanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 21:
                    this.HostTextBox = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 22:
                    this.PortTextBox = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 23:
                    this.UserTextBox = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 24:
                    this.PathTextBox = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 25:
                    this.StatusLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 26:
                    this.ShowDetailsCheck = ((System.Windows.Controls.CheckBox)(target));
                    this.ShowDetailsCheck.Checked += new System.Windows.RoutedEventHandler(OnRunToggleClick);
                    this.ShowDetailsCheck.Unchecked += new System.Windows.RoutedEventHandler(OnRunToggleClick);
                    return;
                case 27:
                    this.CallerCountLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 28:
                    this.ConnectButton = ((System.Windows.Controls.Button)(target));
                    this.ConnectButton.Click += new System.Windows.RoutedEventHandler(OnRefreshStatusClick);
                    return;
                case 29:
                    this.StatusBorder = ((System.Windows.Controls.Border)(target));
                    return;
                case 30:
                    this.SecondaryLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 31:
                    this.LogCheck = ((System.Windows.Controls.CheckBox)(target));
                    this.LogCheck.Checked += new System.Windows.RoutedEventHandler(OnRunToggleClick);
                    this.LogCheck.Unchecked += new System.Windows.RoutedEventHandler(OnRunToggleClick);
                    return;
                case 32:
                    this.LogPanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 33:
                    this.LogTextBox = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 34:
                    this.ClearLogButton = ((System.Windows.Controls.Button)(target));
                    this.ClearLogButton.Click += new System.Windows.RoutedEventHandler(OnReloadClick);
                    return;
                case 35:
                    this.ButtonPanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 36:
                    this.ExportButton = ((System.Windows.Controls.Button)(target));
                    this.ExportButton.Click += new System.Windows.RoutedEventHandler(OnBrowseFileClick);
                    return;
                case 37:
                    this.ResultLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 38:
                    this.DetailContent = ((System.Windows.Controls.ContentControl)(target));
                    return;
                case 39:
                    this.GridPanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 40:
                    this.dataGrid = ((System.Windows.Controls.DataGrid)(target));
                    this.dataGrid.KeyDown += new System.Windows.Input.KeyEventHandler(OnKeyDown);
                    this.dataGrid.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler((object sender, System.Windows.Input.MouseButtonEventArgs e) =>
                {
                    DependencyObject source = null;
                    DependencyObject original = e.OriginalSource as DependencyObject;
                    source = original;

                    DataGridRow row = Controller.FindAncestor<DataGridRow>(source);
                    if (row != null)
                    {
                        Controller.EditGridRow(dataGrid, false, true);
                        ExportGridToXml();
                    }
                    else
                    {
                        e.Handled = true;
                    }

                });
                    return;
                case 41:
                    this.SelectColumn = ((System.Windows.Controls.DataGridCheckBoxColumn)(target));
                    return;
                case 42:
                    this.ColumnTime = ((System.Windows.Controls.DataGridTextColumn)(target));
                    return;
                case 43:
                    this.ColumnDevice = ((System.Windows.Controls.DataGridTextColumn)(target));
                    return;
                case 44:
                    this.ColumnCode = ((System.Windows.Controls.DataGridTextColumn)(target));
                    return;
                case 45:
                    this.ColumnDescription = ((System.Windows.Controls.DataGridTextColumn)(target));
                    return;
                case 46:
                    this.ColumnValue = ((System.Windows.Controls.DataGridTextColumn)(target));
                    return;
                case 47:
                    this.ColumnUnit = ((System.Windows.Controls.DataGridTextColumn)(target));
                    return;
                case 48:
                    this.ColumnMin = ((System.Windows.Controls.DataGridTextColumn)(target));
                    return;
                case 49:
                    this.ColumnMax = ((System.Windows.Controls.DataGridTextColumn)(target));
                    return;
                case 50:
                    this.ColumnSerial = ((System.Windows.Controls.DataGridTextColumn)(target));
                    return;
                case 51:
                    this.ColumnState = ((System.Windows.Controls.DataGridTextColumn)(target));
                    return;
                case 52:
                    this.ColumnNote = ((System.Windows.Controls.DataGridTextColumn)(target));
                    return;
                case 53:
                    this.ActionPanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 54:
                    this.FirstActionButton = ((System.Windows.Controls.Button)(target));
                    this.FirstActionButton.Click += new System.Windows.RoutedEventHandler(OnRowNavigationClick);
                    return;
                case 55:
                    this.SecondActionButton = ((System.Windows.Controls.Button)(target));
                    this.SecondActionButton.Click += new System.Windows.RoutedEventHandler(OnRowNavigationClick);
                    return;
                case 56:
                    this.ThirdActionButton = ((System.Windows.Controls.Button)(target));
                    this.ThirdActionButton.Click += new System.Windows.RoutedEventHandler(OnRowNavigationClick);
                    return;
                case 57:
                    this.FourthActionButton = ((System.Windows.Controls.Button)(target));
                    this.FourthActionButton.Click += new System.Windows.RoutedEventHandler(OnRowNavigationClick);
                    return;
                case 58:
                    this.deleteButton = ((System.Windows.Controls.Button)(target));
                    this.deleteButton.Click += new System.Windows.RoutedEventHandler(OnRowNavigationClick);
                    return;
                case 59:
                    this.addButton = ((System.Windows.Controls.Button)(target));
                    this.addButton.Click += new System.Windows.RoutedEventHandler(OnRowNavigationClick);
                    return;
                case 60:
                    this.SeventhActionButton = ((System.Windows.Controls.Button)(target));
                    this.SeventhActionButton.Click += new System.Windows.RoutedEventHandler(OnSecondaryActionClicked);
                    return;
                case 61:
                    this.EighthActionButton = ((System.Windows.Controls.Button)(target));
                    this.EighthActionButton.Click += new System.Windows.RoutedEventHandler(OnSecondaryActionClicked);
                    return;
                case 62:
                    this.NinthActionButton = ((System.Windows.Controls.Button)(target));
                    this.NinthActionButton.Click += new System.Windows.RoutedEventHandler(OnSecondaryActionClicked);
                    return;
                case 63:
                    this.TenthActionButton = ((System.Windows.Controls.Button)(target));
                    this.TenthActionButton.Click += new System.Windows.RoutedEventHandler(BreakAllOperations);
                    return;
                case 64:
                    this.LoadDataButton = ((System.Windows.Controls.Button)(target));
                    this.LoadDataButton.Click += new System.Windows.RoutedEventHandler((object sender, RoutedEventArgs e) =>
                {
                    AppConstants.ImportResult dtSource = Controller.ImportKeyFile("dsWMBUS");
                    if (dtSource.Success)
                    {
                        this.dataGrid.ItemsSource = new DataView(dtSource.Table);
                        this.dataGrid.SelectedIndex = 0;
                        Controller.DevicesTable = dtSource.Table;

                        ExportGridToXml();
                        Controller.ShowMessage(dtSource.Comment);
                    }
                    return;
                });
                    return;
                case 65:
                    this.ExportDataButton = ((System.Windows.Controls.Button)(target));
                    this.ExportDataButton.Click += new System.Windows.RoutedEventHandler((object sender, System.Windows.RoutedEventArgs e) =>
                {
                    DataTable dataTable = new DataTable();
                    dataTable = ((DataView)this.dataGrid.ItemsSource).Table;
                    Controller.ExportTable("dsWMBUS", dataTable, "C" + Controller.FormatLongDate(DateTime.Now));
                    return;
                });
                    return;
                case 66:
                    this.ScanFilesButton = ((System.Windows.Controls.Button)(target));
                    this.ScanFilesButton.Click += new System.Windows.RoutedEventHandler((object sender, System.Windows.RoutedEventArgs e) =>
                {
                    string directory = Controller.GetDesktopPath("live");

                    if (Directory.Exists(directory))
                    {
                        this.FilesList.Items.Add(new PlaceholderControl());

                        string[] files = Directory.GetFiles(directory, "*WMBUS*.csv");

                        for (int index = 0; index <= files.Length; index++)
                        {
                            FileImportJob job = new FileImportJob { Owner = this, Index = index };

                            STT.Run(job.RunFileImport);
                        }
                    }
                });
                    return;
                case 67:
                    this.FilesGrid = ((System.Windows.Controls.Grid)(target));
                    return;
                case 68:
                    this.FilesList = ((System.Windows.Controls.ListView)(target));
                    return;
                case 69:
                    this.SearchGrid = ((System.Windows.Controls.Grid)(target));
                    return;
                case 70:
                    this.SearchTextBox = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 71:
                    this.FooterGrid = ((System.Windows.Controls.Grid)(target));
                    return;
                case 72:
                    this.ListPanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
            }
            this.initialized = true;
        }

        private void SetWaitingLabel()
        {
            this.StatusLabel.Content = CommonCore.Properties.Resources.sCekani;
        }

        private void SetStartLabel()
        {
            this.StatusLabel.Content = CommonCore.Properties.Resources.sStart.ToUpper();
        }

        private void IncrementCallerCount()
        {
            lock (connectionLock)
            {
                callerCount++;
                this.CallerCountLabel.Content = CommonCore.Properties.Resources.sVolajiciStanice + ": " + callerCount.ToString();
            }
        }

        private void DecrementCallerCount()
        {
            lock (connectionLock)
            {
                if (callerCount != 0)
                {
                    callerCount--;
                }
                this.CallerCountLabel.Content = CommonCore.Properties.Resources.sVolajiciStanice + ": " + callerCount.ToString();
            }
        }

        private void ResetCallerCount()
        {
            callerCount = 0;
            this.CallerCountLabel.Content = CommonCore.Properties.Resources.sVolajiciStanice + ": " + callerCount.ToString();
            ListPanel.Children.Clear();
        }

        private void CloseWindow()
        {
            isBusy = true;
            hostWindow.Close();
        }

        private sealed class StateCapture
        {
            public object[] Values;

            public StationWindow.ScreenState Station;

            internal void FillFirstValue()
            {
                Values[0] = Station.Owner.ResultLabel.Content.ToString();
            }

            internal void FillValueIfNotEmpty()
            {
                if (Station.Owner.ResultLabel.Content.ToString() != string.Empty)
                {
                    Values[0] = Station.Owner.ResultLabel.Content.ToString();
                }
            }
        }

        private sealed class AddressSelection
        {
            public int SelectedIndex;
            public StationWindow Owner;

            internal void StoreSelectedIndex()
            {
                SelectedIndex = Owner.AddressCombo.SelectedIndex;
            }
        }

        private sealed class CheckBoxReader
        {
            public System.Windows.Controls.CheckBox Check;

            public bool IsChecked;

            internal void UpdateCheckedState()
            {
                if (Check.IsChecked == true)
                {
                    IsChecked = true;
                }
                else
                {
                    IsChecked = false;
                }
            }
        }

        private sealed class ReadContext
        {
            public StationElement Status;
            public StationWindow.MessageContext Data;

            internal void BuildStationStatus()
            {
                Status.stationAction = CommonCore.Properties.Resources.sDokonceno + ": " +
                    Data.Device.InformaceZabezpeceniPristroj.VyrobniCisloPristroje.ToString("D10") + " !";

                Status.stationPathDT = Data.Device.souborDT.fullNameDT;
                Status.stationStep = 0;
            }
        }

        private sealed class FileImportJob
        {
            public int Index;
            public StationWindow Owner;

            internal void RunFileImport()
            {
                Owner.ReadFromFile(Index.ToString());
            }
        }

        private sealed class ConnectionCheck
        {
            public StationWindow Owner;

            public bool IsDetailed;

            internal void MarkIfChecked()
            {
                if (Owner.ShowDetailsCheck.IsChecked == true)
                {
                    IsDetailed = true;
                }
            }
        }

        private sealed class FileMatcher
        {
            public string FileName;

            internal bool MatchesFileName(string path)
            {
                return path.Contains(FileName);
            }
        }

        private sealed class ActionStatusUpdater
        {
            public StationElement Status;

            public string Prefix;
            public uint Code;
            public uint Step;

            internal void BuildActionMessage()
            {
                Status.stationAction = Prefix + "failed, error: 0x" + Code.ToString() + " !";
                Status.stationStep = Step;
            }
        }
    }
}
