using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.Resources
{
    public sealed partial class MainWindow2 : System.Windows.Window, System.Windows.Markup.IComponentConnector
    {
        private void OnResetClick(object sender, RoutedEventArgs e)
        {
            // Click handlers already run on the UI thread, so Invoke runs ResetCounter
            // synchronously before returning.
            Application.Current.Dispatcher.Invoke(new Action(ResetCounter));
        }

        /// <summary>
        /// File.Exists also returns false for a null or empty path or an unreadable location, so
        /// those cases log and return false as well.
        /// </summary>
        internal bool CheckFileExists()
        {
            if (!System.IO.File.Exists(this.backupPath))
            {
                LogMessage("在EXEgpr.exe同级目录下读取 DeviceSpecify.xml文件失败,请确认该文件是否存在", string.Empty);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns 0 when the file is missing, when reading throws, or when the file is empty.
        /// Failures go only to the console, so callers cannot tell them apart from an empty file. A
        /// trailing newline adds no line: "a\nb\n" counts 2.
        /// </summary>
        internal int ReadLineCount()
        {
            int count = 0;

            if (System.IO.File.Exists(this.hostAddress))
            {
                try
                {
                    string[] lines = System.IO.File.ReadAllLines(this.hostAddress);
                    count = lines.Length;
                }
                catch (Exception e)
                {
                    Console.WriteLine("读取证书口令失败： " + e.Message);
                }
            }
            else
            {
                Console.WriteLine("证书口令文件不存在");
            }

            return count;
        }

        /// <summary>
        /// Rows are matched by position, not by key. Clearing first drops indexes from an earlier
        /// comparison. Any new row past the end of oldTable counts as changed, while rows only in
        /// oldTable are never reported. Example: old has 3 rows, new has 5, and row 1 differs,
        /// which gives {1, 3, 4}.
        /// </summary>
        private void CompareTables(DataTable oldTable, DataTable newTable)
        {
            changedRows.Clear();

            for (int i = 0; i < newTable.Rows.Count; i++)
            {
                if (i >= oldTable.Rows.Count || !RowsEqual(oldTable.Rows[i], newTable.Rows[i]))
                {
                    changedRows.Add(i);
                }
            }
        }

        /// <summary>
        /// Walks the columns of first's table only, so second must have a column with each of those
        /// names or the indexer throws. object.Equals compares boxed values by type as well, so an
        /// int 1 and a long 1 differ, while two DBNull values match.
        /// </summary>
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
        /// Indexes in changedRows are table positions. They line up with GetIndex only while the
        /// grid shows rows in table order.
        /// </summary>
        private void ColorizeRow(object sender, DataGridRowEventArgs e)
        {
            if (changedRows.Contains(e.Row.GetIndex()))
            {
                // Both branches set the brush so a row container reused for another index does not
                // keep an earlier color.
                e.Row.Background = new SolidColorBrush(Colors.LightGreen);
            }
            else
            {
                e.Row.Background = new SolidColorBrush(Colors.White);
            }
        }

        private void OnRefreshClick(object sender, RoutedEventArgs e)
        {
            // Runs CloseWindow synchronously on the UI thread.
            Application.Current.Dispatcher.Invoke(new Action(CloseWindow));
        }
        
        /// <summary>
        /// Output order is timestamp, no-communication devices, error devices, warnings, then
        /// errors. Every entry ends with "!", including the last one. Example: one no-communication
        /// device "A" gives "&lt;date&gt;!A：&lt;Message034&gt;!". With all lists empty, only the
        /// date and one "!" remain.
        /// </summary>
        internal string BuildReport(ACTUAL_INFORMATION information)
        {
            string report = string.Empty;
            string separator = "!";
            report = report + controller.FormatDate(information.Cas.GetDateTime()) + separator;
            foreach (string device in information.nocommunicateDevices)
            {
                report = report + device + "：" + Strings.Message034() + separator;
            }

            foreach (string device in information.errorDevices)
            {
                report = report + device + "：" + Strings.Message032() + separator;
            }

            foreach (INFORMACEBITUSTATUSU status in information.OkamzityStatus.warnings)
            {
                report = report + status.NazevLng + separator;
            }

            foreach (INFORMACEBITUSTATUSU status in information.OkamzityStatus.errors)
            {
                report = report + status.NazevLng + separator;
            }

            return report;
        }
        
        /// <summary>
        /// Returns true when the folder is missing. It also returns true when an existing .txt file
        /// matches Pattern through Contains2, because reusing that name does not add a file.
        /// Otherwise it refuses once the top-level .txt count reaches NumberOfUse. Example:
        /// NumberOfUse 5 with 5 files refuses a new name but accepts a matching one. NumberOfUse 0
        /// refuses every new name, even in an empty folder.
        /// </summary>
        internal bool CanSaveFile(string fileName)
        {
            ContainsFilter filter = new ContainsFilter();
            filter.Pattern = fileName;
            string path = settings.DataDirectory;

            if (Directory.Exists(path))
            {
                string[] files = Directory.GetFiles(path, "*.txt");

                if (files.Any(filter.Contains2))
                {
                    return true;
                }
                else
                {
                    // The comparison is ">=", so the file being saved is counted ahead of time. A
                    // limit of N allows N files in total.
                    if (files.Length >= this.controller.currentLock.NumberOfUse)
                    {
                        this.LogMessage(archiveFolder, filter.Pattern);
                        return false;
                    }
                }
            }

            return true;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (isClosing)
            {
            }
            else
            {
                isClosing = true;
                System.Uri resourceLocater = new System.Uri("/SetupSoftware;component/softwarewindow.xaml", System.UriKind.Relative);
                System.Windows.Application.LoadComponent(this, resourceLocater);
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            // Each id must match the order of the named elements in the XAML. Reassigning ids
            // without regenerating would wire handlers to the wrong controls or throw on the
            // casts.
            switch (connectionId)
            {
                case 1:
                    ((MainWindow2)(target)).Closed += new System.EventHandler((sender, e) =>
                    {
                        // Once the window is closed, the controller's licenseWindow reference is
                        // cleared.
                        this.controller.licenseWindow = null;
                    });
                    ((MainWindow2)(target)).Closing += new System.ComponentModel.CancelEventHandler((sender, e) =>
                    {
                        // Both checks run independently. When both hold, both status messages are
                        // shown and the close stays cancelled.
                        if (GetFlag())
                        {
                            this.controller.ShowStatusMessage(AppResources.LocalizedString1752770461());
                            e.Cancel = true;
                        }

                        // Content, when not null, must be a TimerControl, otherwise this cast
                        // throws while closing.
                        if (this.ContentHost.Content != null && ((TimerControl)this.ContentHost.Content).IsStarting)
                        {
                            this.controller.ShowStatusMessage(AppResources.LocalizedString1752771803());
                            e.Cancel = true;
                        }
                    });
                    return;
                    
                case 2:
                    ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.OnPrintExecuted);
                    return;
                case 3:
                    ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.OnCloseExecuted);
                    return;
                case 4:
                    this.RootGrid = ((System.Windows.Controls.Grid)(target));
                    return;
                case 5:
                    this.ToolbarPanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 6:
                    this.ModeToggle = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                    this.ModeToggle.Click += new System.Windows.RoutedEventHandler(this.OnModeChanged);
                    return;
                case 7:
                    this.HeaderText = ((System.Windows.Controls.TextBlock)(target));
                    return;
                case 8:
                    this.SecondToggle = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                    this.SecondToggle.Click += new System.Windows.RoutedEventHandler(this.OnModeChanged);
                    return;
                case 9:
                    this.PasswordToggle = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                    this.PasswordToggle.Click += new System.Windows.RoutedEventHandler(this.OnModeChanged);
                    return;
                case 10:
                    this.FilterPanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 11:
                    this.SortPanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 12:
                    this.CommandBox = ((System.Windows.Controls.ComboBox)(target));
                    this.CommandBox.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
                    this.CommandBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSourceSelectionChanged);
                    return;
                case 13:
                    this.SecondCombo = ((System.Windows.Controls.ComboBox)(target));
                    this.SecondCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
                    this.SecondCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSourceSelectionChanged);
                    return;
                case 14:
                    this.FirstCheck = ((System.Windows.Controls.CheckBox)(target));
                    return;
                case 15:
                    this.SecondCheck = ((System.Windows.Controls.CheckBox)(target));
                    this.SecondCheck.Checked += new System.Windows.RoutedEventHandler(this.OnPasswordToggleClicked);
                    this.SecondCheck.Unchecked += new System.Windows.RoutedEventHandler(this.OnPasswordToggleClicked);
                    return;
                case 16:
                    this.OptionsPanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 17:
                    this.DetailsPanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 18:
                    this.DetailsLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 19:
                    this.DetailCombo = ((System.Windows.Controls.ComboBox)(target));
                    this.DetailCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler((sender, e) =>
                    {
                        // Only the combo's own SelectionChanged updates the labels. Events
                        // bubbling from elsewhere do not.
                        if (sender == this.DetailCombo)
                        {
                            if (this.DetailCombo != null)
                            {
                                this.controller.SetModeLabels(this.DetailCombo.SelectedIndex, this.NameBox, this.ValueBox);
                            }
                        }
                    });
                    this.DetailCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnComboKeyDown);
                    return;
                case 20:
                    this.EditPanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 21:
                    this.NameBox = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 22:
                    this.ValueBox = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 23:
                    this.MinBox = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 24:
                    this.MaxBox = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 25:
                    this.StatusLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 26:
                    this.EnabledCheck = ((System.Windows.Controls.CheckBox)(target));
                    this.EnabledCheck.Checked += new System.Windows.RoutedEventHandler(this.OnAutoUpdateChanged);
                    this.EnabledCheck.Unchecked += new System.Windows.RoutedEventHandler(this.OnAutoUpdateChanged);
                    return;
                case 27:
                    this.CounterLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 28:
                    this.ResetButton = ((System.Windows.Controls.Button)(target));
                    this.ResetButton.Click += new System.Windows.RoutedEventHandler(this.OnResetClick);
                    return;
                case 29:
                    this.ContentBorder = ((System.Windows.Controls.Border)(target));
                    return;
                case 30:
                    this.CommandLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 31:
                    this.ActiveCheck = ((System.Windows.Controls.CheckBox)(target));
                    this.ActiveCheck.Checked += new System.Windows.RoutedEventHandler(this.OnAutoUpdateChanged);
                    this.ActiveCheck.Unchecked += new System.Windows.RoutedEventHandler(this.OnAutoUpdateChanged);
                    return;
                case 32:
                    this.ActionPanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 33:
                    this.SearchBox = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 34:
                    this.RefreshButton = ((System.Windows.Controls.Button)(target));
                    this.RefreshButton.Click += new System.Windows.RoutedEventHandler(this.OnRefreshClick);
                    return;
                case 35:
                    this.ButtonPanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 36:
                    this.CloseButton = ((System.Windows.Controls.Button)(target));
                    this.CloseButton.Click += new System.Windows.RoutedEventHandler(this.OnBrowseClicked);
                    return;
                case 37:
                    this.FilePathLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 38:
                    this.ContentHost = ((System.Windows.Controls.ContentControl)(target));
                    return;
                case 39:
                    this.GridPanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 40:
                    this.RecordsGrid = ((System.Windows.Controls.DataGrid)(target));
                    this.RecordsGrid.KeyDown += new System.Windows.Input.KeyEventHandler((sender, e) =>
                    {
                    });
                    this.RecordsGrid.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
                    this.RecordsGrid.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(this.OnGridMouseDown);
                    return;
                case 41:
                    this.SelectColumn = ((System.Windows.Controls.DataGridCheckBoxColumn)(target));
                    return;
                case 42:
                    this.TextColumn1 = ((System.Windows.Controls.DataGridTextColumn)(target));
                    return;
                case 43:
                    this.TextColumn2 = ((System.Windows.Controls.DataGridTextColumn)(target));
                    return;
                case 44:
                    this.TextColumn3 = ((System.Windows.Controls.DataGridTextColumn)(target));
                    return;
                case 45:
                    this.TextColumn4 = ((System.Windows.Controls.DataGridTextColumn)(target));
                    return;
                case 46:
                    this.TextColumn5 = ((System.Windows.Controls.DataGridTextColumn)(target));
                    return;
                case 47:
                    this.TextColumn6 = ((System.Windows.Controls.DataGridTextColumn)(target));
                    return;
                case 48:
                    this.TextColumn7 = ((System.Windows.Controls.DataGridTextColumn)(target));
                    return;
                case 49:
                    this.TextColumn8 = ((System.Windows.Controls.DataGridTextColumn)(target));
                    return;
                case 50:
                    this.TextColumn9 = ((System.Windows.Controls.DataGridTextColumn)(target));
                    return;
                case 51:
                    this.TextColumn10 = ((System.Windows.Controls.DataGridTextColumn)(target));
                    return;
                case 52:
                    this.TextColumn11 = ((System.Windows.Controls.DataGridTextColumn)(target));
                    return;
                case 53:
                    this.FooterPanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 54:
                    this.FirstButton = ((System.Windows.Controls.Button)(target));
                    this.FirstButton.Click += new System.Windows.RoutedEventHandler(this.OnNavigateClicked);
                    return;
                case 55:
                    this.PreviousButton = ((System.Windows.Controls.Button)(target));
                    this.PreviousButton.Click += new System.Windows.RoutedEventHandler(this.OnNavigateClicked);
                    return;
                case 56:
                    this.NextButton = ((System.Windows.Controls.Button)(target));
                    this.NextButton.Click += new System.Windows.RoutedEventHandler(this.OnNavigateClicked);
                    return;
                case 57:
                    this.LastButton = ((System.Windows.Controls.Button)(target));
                    this.LastButton.Click += new System.Windows.RoutedEventHandler(this.OnNavigateClicked);
                    return;
                case 58:
                    this.DeleteButton = ((System.Windows.Controls.Button)(target));
                    this.DeleteButton.Click += new System.Windows.RoutedEventHandler(this.OnNavigateClicked);
                    return;
                case 59:
                    this.AddButton = ((System.Windows.Controls.Button)(target));
                    this.AddButton.Click += new System.Windows.RoutedEventHandler(this.OnNavigateClicked);
                    return;
                case 60:
                    this.NavButton1 = ((System.Windows.Controls.Button)(target));
                    this.NavButton1.Click += new System.Windows.RoutedEventHandler(this.OnExecuteClick);
                    return;
                case 61:
                    this.NavButton2 = ((System.Windows.Controls.Button)(target));
                    this.NavButton2.Click += new System.Windows.RoutedEventHandler(this.OnExecuteClick);
                    return;
                case 62:
                    this.NavButton3 = ((System.Windows.Controls.Button)(target));
                    this.NavButton3.Click += new System.Windows.RoutedEventHandler(this.OnExecuteClick);
                    return;
                case 63:
                    this.StartButton = ((System.Windows.Controls.Button)(target));
                    this.StartButton.Click += new System.Windows.RoutedEventHandler(this.StopAllSessions);
                    return;
                case 64:
                    this.StopButton = ((System.Windows.Controls.Button)(target));
                    this.StopButton.Click += new System.Windows.RoutedEventHandler(this.OnLoadDataClick);
                    return;
                case 65:
                    this.ExportDataButton = ((System.Windows.Controls.Button)(target));
                    this.ExportDataButton.Click += new System.Windows.RoutedEventHandler((sender, e) =>
                    {
                        DataTable table = new DataTable();
                        // ItemsSource must be a DataView or the cast throws. DataView.Table is the
                        // whole underlying table, so rows hidden by the view's filter are exported
                        // too.
                        table = ((DataView)this.RecordsGrid.ItemsSource).Table;
                        this.controller.SaveTableToFile(string.Empty, table, string.Empty + this.controller.FormatTimestamp(DateTime.Now));
                    });
                    return;
                case 66:
                    this.ClearButton = ((System.Windows.Controls.Button)(target));
                    this.ClearButton.Click += new System.Windows.RoutedEventHandler(this.OnLoadFilesRequested);
                    return;
                case 67:
                    this.LogGrid = ((System.Windows.Controls.Grid)(target));
                    return;
                case 68:
                    this.FileList = ((System.Windows.Controls.ListView)(target));
                    return;
                case 69:
                    this.ChartGrid = ((System.Windows.Controls.Grid)(target));
                    return;
                case 70:
                    this.err = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 71:
                    this.ListGrid = ((System.Windows.Controls.Grid)(target));
                    return;
                case 72:
                    this.MessagePanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
            }
            // Every case returns, so this runs only for an id not listed above.
            this.isClosing = true;
        }

        private void SetDefaultStatus()
        {
            this.StatusLabel.Content = Strings.Message024();
        }

        private void Refresh2()
        {
            StartListening();
        }

        private void SetUpperStatus()
        {
            this.StatusLabel.Content = global::App.Resources.Resources.LocalizedText028.ToUpper();
        }

        /// <summary>
        /// Counter updates take sessionLock. The label is a WPF element and still has to be touched
        /// on the UI thread, which the lock does not provide.
        /// </summary>
        private void IncrementCounter()
        {
            lock (sessionLock)
            {
                ++activeCount;
                // Example: after the third increment from zero, the label reads
                // GetLocalizedText148() + "队列个数: 3".
                CounterLabel.Content = global::App.Resources.Resources.GetLocalizedText148() + "队列个数: " + activeCount.ToString();
            }
        }

        private void DecrementCounter()
        {
            lock (sessionLock)
            {
                // The counter never goes below zero, so extra decrements leave it at 0.
                if (activeCount != 0)
                {
                    --activeCount;
                }

                CounterLabel.Content = global::App.Resources.Resources.GetLocalizedText148() + "队列个数: " + activeCount.ToString();
            }
        }

        /// <summary>
        /// This runs through the dispatcher from OnResetClick. It also clears every message in
        /// MessagePanel, not only the count.
        /// </summary>
        private void ResetCounter()
        {
            activeCount = 0;
            CounterLabel.Content = global::App.Resources.Resources.GetLocalizedText148() + "队列个数: " + activeCount.ToString();
            MessagePanel.Children.Clear();
        }

        private void CloseWindow()
        {
            // The flag is set before Close, so it stays set even if Close throws.
            cancelRequested = true;
            archiveMerger.Close();
        }
    }
}
