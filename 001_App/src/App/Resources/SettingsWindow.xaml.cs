/*
 * Presents the main window's ConfigTable as a settings dialog and writes changes straight back to
 * it. The constructor loads row 0 into the controls and only then attaches the change handlers.
 * After that, every checkbox, combo or path edit calls SaveSettings, which copies all control
 * values into the table, refreshes mainWindow.ActiveVersion and writes the table with its schema
 * to an XML file under DataFolder2. Other buttons run SQL against the SQLite settings file, delete
 * files from the main window's folders after a confirmation prompt, or pick a folder for the path
 * box. All persistent state lives on MainWindow; this class keeps only control state and the
 * database helpers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.Windows.Input;
using System.Data.SQLite;
using System.IO;
using System.Data.SqlClient;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.Resources
{
    public sealed partial class SettingsWindow : Window
    {
        /// <summary>
        /// Chooses which provider ExecuteCommand and GetRecordCount use: SQLite goes through
        /// DbFactory on mainWindow.ConfigFile.SettingsFile, and SqlServer uses the connectionString
        /// field.
        /// </summary>
        public enum DatabaseKind
        {
            Sqlite,
            SqlServer
        }

        MainWindow mainWindow;

        /// <summary>
        /// Created in the constructor and used for every SQLite connection in this class.
        /// </summary>
        public SqliteStore DbFactory;
        public DataTable[] Tables = new DataTable[10];
        /// <summary>
        /// Only slots 0 to 2 are filled, in the constructor.
        /// </summary>
        private TabItem[] tabItems = new TabItem[10];
        private string connectionString = string.Empty;

        public SettingsWindow(MainWindow main)
        {
            InitializeComponent();

            mainWindow = main;
            mainWindow.ConfigureWindow(this);

            tabItems[0] = GeneralTab;

            tabItems[1] = SecondTab;
            tabItems[2] = ThirdTab;

            PasswordText.Visibility = Visibility.Hidden;

            // The handlers are detached here and attached again only after the controls hold their
            // stored values. Without this, setting IsChecked, Text or SelectedIndex below would
            // raise events and call SaveSettings while the window is only half loaded.
            PathBox.TextChanged -= new System.Windows.Controls.TextChangedEventHandler(OnPathTextChanged);
            FirstOptionCheck.Checked -= new System.Windows.RoutedEventHandler(OnOptionChanged);
            SecondOptionCheck.Checked -= new System.Windows.RoutedEventHandler(OnOptionChanged);
            KeepCheck.Checked -= new System.Windows.RoutedEventHandler(OnOptionChanged);
            ModeCombo.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(OnModeSelectionChanged);



            // Only the values 0 and 1 change the checkbox; any other stored value leaves it at its
            // markup default. The same applies to the second option below.
            if (mainWindow.ConfigTable.Rows[0].Field<int>(ResourceLookup.GetString(1752815954)) == 0)
            {
                FirstOptionCheck.IsChecked = false;
            }

            if (mainWindow.ConfigTable.Rows[0].Field<int>(ResourceLookup.GetString(1752815954)) == 1)
            {
                FirstOptionCheck.IsChecked = true;
            }


            if (mainWindow.ConfigTable.Rows[0].Field<int>(ResourceLookup.GetString(1752796956)) == 0)
            {
                SecondOptionCheck.IsChecked = false;
            }

            if (mainWindow.ConfigTable.Rows[0].Field<int>(ResourceLookup.GetString(1752796956)) == 1)
            {
                SecondOptionCheck.IsChecked = true;
            }

            DbFactory = new SqliteStore();


            // The tools panel stays collapsed unless the flag tested next is true.
            ToolsPanel.Visibility = Visibility.Collapsed;

            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
            {
                ToolsPanel.Visibility = Visibility.Visible;
                ExtraPanel.ToolTip = mainWindow.CreateMessagePanel(ResourceLookup.GetString(1752804245));
            }

            string field1 = ResourceLookup.GetString(1752795647);
            // The path is read only if that column exists, so an older table without it leaves
            // PathBox at its default.
            if (mainWindow.ConfigTable.Columns.Contains(field1))
            {
                PathBox.Text = mainWindow.ConfigTable.Rows[0].Field<string>(field1);
            }

            // Builds the three mode entries in a fixed order. Each item's Tag equals its index 0,
            // 1 or 2, and SaveSettings stores SelectedIndex, so reordering the items would change
            // the meaning of the saved values.
            for (int i = 0; i < 3; i++)
            {
                ComboBoxItem cb = new ComboBoxItem();

                if (i == 0)
                {
                    cb.Content = global::App.Resources.Resources.GetLocalizedText175();
                }
                if (i == 1)
                {
                    cb.Content = ResourceLookup.GetString(1752802641);
                }
                if (i == 2)
                {
                    cb.Content = ResourceLookup.GetString(1752802681);
                }

                cb.Tag = i;

                ModeCombo.Items.Add(cb);
            }

            // SelectedIndex, the keep checkbox and PathBox are set while the handlers are still
            // detached, so loading them does not write the file back.
            ModeCombo.SelectedIndex = mainWindow.GetStatusCode();
            KeepCheck.IsChecked = Convert.ToBoolean(mainWindow.GetStatusFlag());
            StatusText.Text = ResourceLookup.GetString(1752802561) + Strings.Label068;

            PathBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(OnPathTextChanged);
            FirstOptionCheck.Checked += new System.Windows.RoutedEventHandler(OnOptionChanged);
            SecondOptionCheck.Checked += new System.Windows.RoutedEventHandler(OnOptionChanged);
            KeepCheck.Checked += new System.Windows.RoutedEventHandler(OnOptionChanged);
            ModeCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(OnModeSelectionChanged);

            VersionLabel.Content = Strings.Text143 + ResourceLookup.GetString(1752817651) + Strings.VersionText.ToLower();
        }



        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void OnCancelExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// SelectionChanged is a routed event, so it also arrives from lists inside the tabs. The
        /// test is on the tab control's current item, not on the event source. The licence
        /// window is rebuilt on every visit, and its content is moved into this tab.
        /// </summary>
        private void OnTabSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SettingsTabs.SelectedItem == SecondTab)
            {
                mainWindow.diagnosticsTab = new LicenseKeyWindow(mainWindow);
                SecondTab.Content = mainWindow.diagnosticsTab.Content;
            }

        }

        /// <summary>
        /// Each call opens its own connection, runs one non-query statement and closes the
        /// connection, so no connection outlives a call. If the statement throws, the exception
        /// reaches the caller; OnRunClicked catches it.
        /// </summary>
        private void ExecuteCommand(string sql, DatabaseKind kind)
        {
            if (kind == DatabaseKind.Sqlite)
            {
                SQLiteConnection connection = DbFactory.CreateConnection(mainWindow.ConfigFile.SettingsFile);
                connection.Open();
                SQLiteCommand command = new SQLiteCommand(sql, connection);
                command.ExecuteNonQuery();
                connection.Close();
            }
            else if (kind == DatabaseKind.SqlServer)
            {
                SqlConnection connection = new SqlConnection(connectionString);
                connection.Open();
                SqlCommand command = new SqlCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = sql;
                command.Connection = connection;
                command.ExecuteNonQuery();
                connection.Close();
            }
        }

        /// <summary>
        /// Returns the scalar from the stored count query converted to int. The value -1 is
        /// returned only if kind matches neither enum member.
        /// </summary>
        private int GetRecordCount(DatabaseKind kind)
        {
            int count = -1;

            if (kind == DatabaseKind.Sqlite)
            {
                SQLiteConnection connection = DbFactory.CreateConnection(mainWindow.ConfigFile.SettingsFile);
                connection.Open();
                SQLiteCommand command = new SQLiteCommand(ResourceLookup.GetString(1752802957), connection);
                count = Convert.ToInt32(command.ExecuteScalar());
                connection.Close();
            }
            else if (kind == DatabaseKind.SqlServer)
            {
                SqlConnection connection = new SqlConnection(connectionString);
                connection.Open();
                SqlCommand command = new SqlCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = ResourceLookup.GetString(1752802957);
                command.Connection = connection;
                count = Convert.ToInt32(command.ExecuteScalar());
                connection.Close();
            }

            return count;
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal; for example "it's"
        /// becomes "it''s". A null value becomes an empty string.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// Runs one fixed statement, then reads the record count. When it is 0 another fixed
        /// statement runs; otherwise a statement is built from the current time and the server,
        /// database, user and password texts. Each value is escaped and joined by the same
        /// separator string.
        /// </summary>
        private void OnRunClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                ExecuteCommand(ResourceLookup.GetString(1752802581), DatabaseKind.Sqlite);

                if (GetRecordCount(DatabaseKind.Sqlite) == 0)
                {
                    ExecuteCommand(ResourceLookup.GetString(1752802744), DatabaseKind.Sqlite);
                }
                else
                {
                    ExecuteCommand(ResourceLookup.GetString(1752802898) + DateTime.Now.ToString()
                        + ResourceLookup.GetString(1752803020) + EscapeSqlValue(ServerBox.Text)
                        + ResourceLookup.GetString(1752803020) + EscapeSqlValue(DatabaseBox.Text)
                        + ResourceLookup.GetString(1752803020) + EscapeSqlValue(UserBox.Text)
                        + ResourceLookup.GetString(1752803020) + EscapeSqlValue(PasswordText.Visibility == Visibility.Visible ? PasswordText.Text : PasswordInput.Password)
                        + ResourceLookup.GetString(1752803014), DatabaseKind.Sqlite);
                }
            }
            catch (Exception ex)
            {
                // Any failure in the three steps above is passed to the main window's error
                // handler with true instead of reaching WPF.
                mainWindow.HandleCommunicationError(ex, true);
            }
        }

        /// <summary>
        /// Copies the masked password into the plain box so the visible text matches what
        /// OnRunClicked will read.
        /// </summary>
        private void OnShowPasswordChecked(object sender, RoutedEventArgs e)
        {
            PasswordInput.Visibility = Visibility.Hidden;
            PasswordText.Visibility = Visibility.Visible;
            PasswordText.Text = PasswordInput.Password;
        }

        private void OnShowPasswordUnchecked(object sender, RoutedEventArgs e)
        {
            PasswordInput.Visibility = Visibility.Visible;
            PasswordText.Visibility = Visibility.Hidden;
            // OnRunClicked reads whichever box is shown; this copy keeps PasswordInput in step.
            PasswordInput.Password = PasswordText.Text;
        }

        private void OnResetScanClicked(object sender, RoutedEventArgs e)
        {
            mainWindow.ResetScanSettings();
            mainWindow.ShowStatusMessage(AppResources.LocalizedString1752771303());
        }

        private void OnOptionChanged(object sender, RoutedEventArgs e)
        {

            SaveSettings(sender);
           
        }


        private void OnClearClicked(object sender, RoutedEventArgs e)
        {
            // Nothing is deleted unless the prompt returns EventReturn.Action_1. The sender then
            // decides which folder is cleared, and the same status message follows for every
            // button.
            if (mainWindow.PromptUser(AppResources.LocalizedString1752770894() + ResourceLookup.GetString(1752803460) + global::App.Resources.Resources.LocalizedText001 + ResourceLookup.GetString(1752797564) + AppResources.LocalizedString1752772332()) == EventReturn.Action_1)
            {
                if (sender == ClearCacheButton)
                {
                    DeleteAllFiles(mainWindow.ActiveVersion);
                }
                if (sender == ClearLogsButton)
                {
                    DeleteAllFiles(mainWindow.DataFolder2);
                }
                if (sender == ClearBackupsButton)
                {
                    DeleteAllFiles(mainWindow.BackupFolder);
                }
                if (sender == ClearAllButton)
                {
                    // This button removes only files that match three patterns in ActiveVersion,
                    // not the whole folder.
                    DeleteFiles(mainWindow.ActiveVersion, ResourceLookup.GetString(1752802985));
                    DeleteFiles(mainWindow.ActiveVersion, ResourceLookup.GetString(1752803000));
                    DeleteFiles(mainWindow.ActiveVersion, ResourceLookup.GetString(1752803150));
                }

                mainWindow.ShowStatusMessage(AppResources.LocalizedString1752771303());
            }
        }

        /// <summary>
        /// Directory.GetFiles without a search option looks only at the top level, so files in
        /// subfolders are kept. Here only files matching the pattern are removed.
        /// </summary>
        internal void DeleteFiles(string folder, string pattern)
        {
            string[] directoryFiles = Directory.GetFiles(folder, pattern);
            foreach (string filePath in directoryFiles)
            {
                File.Delete(filePath);
            }
        }

        /// <summary>
        /// Removes every file directly in the folder, with no pattern; subfolders and their
        /// contents stay.
        /// </summary>
        internal void DeleteAllFiles(string folder)
        {
            string[] directoryFiles = Directory.GetFiles(folder);
            foreach (string filePath in directoryFiles)
            {
                File.Delete(filePath);
            }
        }

        private void OnPathTextChanged(object sender, TextChangedEventArgs e)
        {

            SaveSettings(sender);


           
        }

        /// <summary>
        /// Writes the current control values into every row of ConfigTable. Before each row is
        /// edited, a copy of the whole table is taken so the previous values are still available if
        /// the write fails.
        /// </summary>
        private void SaveSettings(object sender)
        {
            DataRow row = null;
            bool? checkResult;
            DataTable clone = null;

            foreach (DataRow current in mainWindow.ConfigTable.Rows)
            {
                row = current;
                // The copy is taken again on each pass, so it holds the table as it was before
                // this row was changed.
                clone = mainWindow.ConfigTable.Copy();

                try
                {
                    row.SetField(ResourceLookup.GetString(1752795647), PathBox.Text);
                    // An empty selection (-1) is stored as 0, the first mode.
                    row.SetField(ResourceLookup.GetString(1752795771), ModeCombo.SelectedIndex == -1 ? 0 : ModeCombo.SelectedIndex);
                    checkResult = KeepCheck.IsChecked;
                    // The nullable IsChecked is read through .Value and stored as 1 for true and 0
                    // for false.
                    row.SetField(ResourceLookup.GetString(1752795652), (checkResult.Value == true ? 1 : 0));
                    checkResult = FirstOptionCheck.IsChecked;
                    row.SetField(ResourceLookup.GetString(1752815954), (checkResult.Value == true ? 1 : 0));
                    checkResult = SecondOptionCheck.IsChecked;
                    row.SetField(ResourceLookup.GetString(1752796956), (checkResult.Value == true ? 1 : 0));
                }
                catch
                {
                    // If any SetField above throws, for example because a named column is absent,
                    // CreateDeviceRecords and LoadDeviceRecords run first. The saved copy's row 0
                    // is then written back by column index and the control values are applied
                    // again. The index copy assumes row 0 keeps the same column order and has at
                    // least as many columns as the copy.
                    mainWindow.CreateDeviceRecords();

                    mainWindow.LoadDeviceRecords();

                    for (int i = 0; i < clone.Rows[0].ItemArray.Length; i++)
                    {
                        mainWindow.ConfigTable.Rows[0].SetField(i, clone.Rows[0].ItemArray[i]);
                    }

                    mainWindow.ConfigTable.Rows[0].SetField(ResourceLookup.GetString(1752795647), PathBox.Text);
                    mainWindow.ConfigTable.Rows[0].SetField(ResourceLookup.GetString(1752795771), ModeCombo.SelectedIndex == -1 ? 0 : ModeCombo.SelectedIndex);
                    
                    checkResult = KeepCheck.IsChecked;
                    mainWindow.ConfigTable.Rows[0].SetField(ResourceLookup.GetString(1752795652), (checkResult.Value == true ? 1 : 0));

                    checkResult = FirstOptionCheck.IsChecked;
                    mainWindow.ConfigTable.Rows[0].SetField(ResourceLookup.GetString(1752815954), (checkResult.Value == true ? 1 : 0));

                    checkResult = SecondOptionCheck.IsChecked;
                    mainWindow.ConfigTable.Rows[0].SetField(ResourceLookup.GetString(1752796956), (checkResult.Value == true ? 1 : 0));
                }
            }

            // ActiveVersion always follows the stored path, so the clear buttons and any other
            // code reading ActiveVersion see the new folder right after an edit.
            mainWindow.ActiveVersion = mainWindow.ConfigTable.Rows[0].Field<string>(ResourceLookup.GetString(1752795647));


            // An empty path falls back to a folder under DataFolder. The reset button leads here.
            if (mainWindow.ActiveVersion == string.Empty)
            {
                mainWindow.ActiveVersion = mainWindow.DataFolder + ResourceLookup.GetString(1752800663);
            }

            // The table is named before WriteXml, and WriteSchema stores the column types with the
            // data.
            mainWindow.ConfigTable.TableName = ResourceLookup.GetString(1752821023);
            mainWindow.ConfigTable.WriteXml(mainWindow.DataFolder2 + ResourceLookup.GetString(1752821028), XmlWriteMode.WriteSchema);
        }

        private void OnPathButtonClicked(object sender, RoutedEventArgs e)
        {
            // Only a non-empty result from the dialog changes PathBox. Changing its text raises
            // OnPathTextChanged, so the new path is saved at once.
            if (sender == BrowseButton)
            {
                string path = BrowseForFolder();
                if (path != string.Empty)
                {
                    PathBox.Text = path;
                    PathBox.ToolTip = mainWindow.CreateMessagePanel(PathBox.Text);
                }
            }
            if (sender == ResetPathButton)
            {
                // Clearing the text also saves, and SaveSettings then points ActiveVersion at the
                // fallback folder.
                PathBox.Text = string.Empty;
                PathBox.ToolTip = null;
            }
            mainWindow.UpdateToolTips();
        }

        /// <summary>
        /// Uses a save-file dialog to pick a location. Two stored substrings are removed from the
        /// chosen file name, the folder is created if it does not exist, and a stored suffix is
        /// appended to the result.
        /// </summary>
        private string BrowseForFolder()
        {
            bool accepted = true;

            string path;

            Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog();

            dialog.Title = ResourceLookup.GetString(1752803138);
            dialog.Filter = ResourceLookup.GetString(1752803179);
            dialog.FileName = ResourceLookup.GetString(1752803076);

            // ShowDialog returns bool?, so a cancelled dialog (false) and a null result both
            // return an empty string, which the caller treats as no choice.
            if (dialog.ShowDialog() == accepted)
            {
                path = dialog.FileName;

                path = path.Replace(ResourceLookup.GetString(1752803097), String.Empty);
                path = path.Replace(ResourceLookup.GetString(1752803134), String.Empty);

                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                return path + ResourceLookup.GetString(1752800651);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// A mode change saves at once, like the checkbox and path handlers.
        /// </summary>
        private void OnModeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SaveSettings(sender);
        }
    }
}
