/*
 * Shows a maintenance and settings window over the owner `MainWindow`, whose first `ArchiveTable2`
 * row holds the persisted settings. The constructor loads the check boxes, path box and sort combo
 * from that row with their change handlers detached, then reattaches them. From then on every user
 * change goes through `SaveSettings`, which writes the controls back into the table and serialises
 * it to XML in the config folder. The Run button sends commands to the SQLite database through
 * `ExecuteCommand`, picking between two commands by the scalar from `QueryStatus`. The Clear
 * buttons delete files from the owner's folders after a confirmation.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Data.SqlClient;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using AHoHASP;
using Microsoft.Win32;

namespace App.Configuration {
    /// <summary>
    /// Maintenance and settings window
    /// </summary>
    public sealed partial class MaintenanceWindow : Window {
        /// <summary>
        /// Target database of a query
        /// </summary>
        enum DatabaseKind {
            /// <summary>
            /// `ExecuteCommand` and `QueryStatus` switch on these values: Hlavni goes to SQLite
            /// through `DbFactory`, and Zaznamy goes to SqlClient with `sqlConnectionString`.
            /// </summary>
            Hlavni = 0,
            Zaznamy = 1
        }
        /// <summary>
        /// Owner window, set once in the constructor; it supplies the settings table, the folders,
        /// the connection info and the dialogs used below.
        /// </summary>
        MainWindow mainWindow;
        /// <summary>
        /// Created in the constructor and used to obtain a fresh SQLite connection on each Hlavni
        /// call.
        /// </summary>
        public DatabaseStore DbFactory;
        public DataTable[]                             Tables = new DataTable[ 10 ];
        /// <summary>
        /// Only the first three slots are filled in the constructor; the rest stay null.
        /// </summary>
        TabItem[]                tabItems       = new TabItem[ 10 ];

        /// <summary>
        /// Connection string for the Zaznamy branches; it starts empty.
        /// </summary>
        string                   sqlConnectionString       = string.Empty;
        /// <summary>
        /// Standard class constructor
        /// </summary>
        /// <param name="owner">Main window</param>
        public MaintenanceWindow( MainWindow owner ) {
            // Must run first, because the named controls used below are null until the XAML is
            // loaded.
            InitializeComponent( );
            mainWindow           = owner;
            mainWindow.ConfigureDialogWindow( this );
            tabItems[ 0 ]      = GeneralTab;
            tabItems[ 1 ]      = ExtensionTab;
            tabItems[ 2 ]      = LogTab;
            // Only the masked box shows at start; the show-password handlers swap the two boxes.
            VisiblePasswordText.Visibility = Visibility.Hidden;
            // Handlers are detached while values are loaded, so setting controls in code does not
            // call `SaveSettings`. That would write the table back while only some controls hold
            // loaded values. Removing a handler that is not attached does nothing.
            PathTextBox.TextChanged         -= OnPathTextChanged;
            DailyCheck.Checked -= OnSettingCheckChanged;
            WeeklyCheck.Checked -= OnSettingCheckChanged;
            ExportCheck.Checked -= OnSettingCheckChanged;
            SortCombo.SelectionChanged    -= OnSortSelectionChanged;
            // Only 0 and 1 change the check box; any other value leaves the XAML default.
            // `Rows[0]` requires at least one row in `ArchiveTable2`.
            if (mainWindow.ArchiveTable2.Rows[0].Field<int>(TextLookup.Get(-103266804)) == 0) { DailyCheck.IsChecked = false; }
            if (mainWindow.ArchiveTable2.Rows[0].Field<int>(TextLookup.Get(-103266804)) == 1) { DailyCheck.IsChecked = true; }

            // Same 0/1 rule as for `DailyCheck`, applied to `WeeklyCheck`.
            if (mainWindow.ArchiveTable2.Rows[0].Field<int>(TextLookup.Get(-103277129)) == 0) { WeeklyCheck.IsChecked = false; }
            if (mainWindow.ArchiveTable2.Rows[0].Field<int>(TextLookup.Get(-103277129)) == 1) { WeeklyCheck.IsChecked = true; }
            DbFactory = new DatabaseStore( );
            // Settings of security key
            ProtectionPanel.Visibility  = Visibility.Collapsed;
            // The protection panel stays collapsed unless `jeTovarniKlic` is true; only then does
            // `LicensePanel` get a banner tooltip.
            if( HASP.HaspInfo.jeTovarniKlic ) {
                ProtectionPanel.Visibility = Visibility.Visible;
                LicensePanel.ToolTip = mainWindow.CreateErrorBanner( TextLookup.Get(-103233772) );
            }
            // The path is read only if its column exists, but `SaveSettings` later writes that
            // column unconditionally.
            string columnName  = TextLookup.Get(-103275923);
            if( mainWindow.ArchiveTable2.Columns.Contains( columnName ) ) {
                PathTextBox.Text = mainWindow.ArchiveTable2.Rows[ 0 ].Field< string >( columnName );
            }
            // Each item's Tag equals its index 0 to 2, so the stored `SelectedIndex` and the Tag
            // agree.
            for( int i = 0; i < 3; i++ ) {
                ComboBoxItem item = new ComboBoxItem( );
                if( i == 0 ) { item.Content = CommonCore.Properties.Resources.sVychozi; }
                if( i == 1 ) { item.Content = TextLookup.Get(-103234136); }
                if( i == 2 ) { item.Content = TextLookup.Get(-103234128); }
                item.Tag = i;
                SortCombo.Items.Add( item );
            }
            // A -1 from the owner means no selection; `SaveSettings` stores it as 0.
            SortCombo.SelectedIndex = mainWindow.ReadPrimaryIntValue( );
            // Any non-zero int becomes true; for example, 2 checks the box and 0 clears it.
            ExportCheck.IsChecked     = Convert.ToBoolean( mainWindow.ReadSecondaryIntValue( ) );

            HeaderText.Text                = TextLookup.Get(-103234152) + CommonCore.Properties.Resources.sNastaveni;
            // Reattached only after every control holds its loaded value, so each later user edit
            // saves.
            PathTextBox.TextChanged         += OnPathTextChanged;
            DailyCheck.Checked += OnSettingCheckChanged;
            WeeklyCheck.Checked += OnSettingCheckChanged;
            ExportCheck.Checked += OnSettingCheckChanged;
            SortCombo.SelectionChanged    += OnSortSelectionChanged;
            StatusLabel.Content             = CommonCore.Properties.Resources.sDTsoubor + TextLookup.Get(-103268089) + CommonCore.Properties.Resources.sOdCasu.ToLower( );
        }
        /// <summary>
        /// Executed handler with an empty body; a command routed here has no effect.
        /// </summary>
        public void OnExecutedNoOp( object sender, System.Windows.Input.ExecutedRoutedEventArgs e ) {
        }
        public void OnCloseExecuted( object sender, System.Windows.Input.ExecutedRoutedEventArgs e ) {
            Close( );
        }
        /// <summary>
        /// Opens the license view when its tab is selected
        /// </summary>
        /// <param name="sender">Tab control</param>
        /// <param name="e">Event data</param>
        private void OnMainTabsSelectionChanged( object sender, SelectionChangedEventArgs e ) {
            // Every selection of this tab builds a new `LicenseWindow`. It replaces
            // `mainWindow.LicensePanel` and moves its content into the tab, so reselecting the tab
            // starts from a fresh instance.
            if( MainTabs.SelectedItem == ExtensionTab ) {
                mainWindow.LicensePanel = new LicenseWindow( mainWindow );
                ExtensionTab.Content   = mainWindow.LicensePanel.Content;
            }
        }
        /// <summary>
        /// Copies the masked password into the plain box before showing it, so both hold the same
        /// text.
        /// </summary>
        private void OnShowPasswordChecked( object sender, RoutedEventArgs e ) {
            PasswordInput.Visibility       = Visibility.Hidden;
            VisiblePasswordText.Visibility = Visibility.Visible;
            VisiblePasswordText.Text       = PasswordInput.Password;
        }
        /// <summary>
        /// Copies back on hide, so an edit made in the plain box survives the toggle.
        /// </summary>
        private void OnShowPasswordUnchecked( object sender, RoutedEventArgs e ) {
            PasswordInput.Visibility       = Visibility.Visible;
            VisiblePasswordText.Visibility = Visibility.Hidden;
            PasswordInput.Password         = VisiblePasswordText.Text;
        }
        /// <summary>
        /// Run button click event
        /// </summary>
        /// <param name="sender">Button</param>
        /// <param name="e">Event data</param>
        void OnRunClick( object sender, RoutedEventArgs e ) {
            try {
                // The first command always runs. A status of 0 then selects the fixed command; any
                // other value selects the parameterised one. Its five values bind in order to
                // @p0…@p4: current time, server, user, database and password. An exception from
                // any step goes to `HandleNackError`.
                ExecuteCommand( TextLookup.Get(-103234156), DatabaseKind.Hlavni );
                if( QueryStatus( DatabaseKind.Hlavni ) == 0 ) {
                    ExecuteCommand( TextLookup.Get(-103234191), DatabaseKind.Hlavni );
                } else {
                    // The values go as parameters, so the looked-up texts lose the quotes around them.
                    // The password is read from whichever box is shown, so an edit in the visible box counts.
                    ExecuteCommand( TextLookup.Get(-103232853).TrimEnd( '\'' ) + "@p0" + TextLookup.Get(-103232819).Trim( '\'' ) + "@p1" + TextLookup.Get(-103232819).Trim( '\'' ) + "@p2" + TextLookup.Get(-103232819).Trim( '\'' ) + "@p3" + TextLookup.Get(-103232819).Trim( '\'' ) + "@p4" + TextLookup.Get(-103232825).TrimStart( '\'' ), DatabaseKind.Hlavni, DateTime.Now.ToString( ), ServerTextBox.Text, UserTextBox.Text, DatabaseTextBox.Text, VisiblePasswordText.Visibility == Visibility.Visible ? VisiblePasswordText.Text : PasswordInput.Password );
                }
            } catch( Exception ex ) {
                mainWindow.HandleNackError( ex, true );
            }
        }
        /// <summary>
        /// Perform a query to the database
        /// </summary>
        /// <param name="sql">SQL command</param>
        /// <param name="target">Select the target database</param>
        /// <param name="values">Values of the parameters @p0, @p1, ... of a command on the main database</param>
        void ExecuteCommand( string sql, DatabaseKind target, params object[] values ) {
            // For Hlavni, each `values[i]` binds to `"@p" + i`, so the argument order must match
            // the placeholders; for example, the third value binds to @p2. The Zaznamy branch
            // ignores `values`. A connection is opened and closed per call, and nothing is kept
            // between calls.
            switch( target ) {
            case DatabaseKind.Hlavni:
                SQLiteConnection sqliteConnection = DbFactory.OpenConnection( mainWindow.ConnectionInfo.kbw );
                sqliteConnection.Open( );
                SQLiteCommand sqliteCommand = new SQLiteCommand( sql, sqliteConnection );
                for( int i = 0; i < values.Length; i++ ) {
                    sqliteCommand.Parameters.AddWithValue( "@p" + i, values[ i ] );
                }
                sqliteCommand.ExecuteNonQuery( );
                sqliteConnection.Close( );
                break;
            case DatabaseKind.Zaznamy:
                SqlConnection sqlConnection = new SqlConnection( sqlConnectionString );
                sqlConnection.Open( );
                SqlCommand sqlCommand = new SqlCommand( );
                sqlCommand.CommandType = CommandType.Text;
                sqlCommand.CommandText = sql;
                sqlCommand.Connection = sqlConnection;
                sqlCommand.ExecuteNonQuery( );
                sqlConnection.Close( );
                break;
            }
        }
        /// <summary>
        /// We perform the query on the database status
        /// </summary>
        /// <param name="target">Select the target database</param>
        /// <returns>Query result, or -1 for an unknown target</returns>
        int QueryStatus( DatabaseKind target ) {
            // Stays -1 only when the target matches neither case.
            int result = -1;
            SqlCommand command = null;
            switch( target ) {
            case DatabaseKind.Hlavni:
                SQLiteConnection sqliteConnection = DbFactory.OpenConnection( mainWindow.ConnectionInfo.kbw );
                sqliteConnection.Open( );
                // The same looked-up query text serves both databases. A null scalar (no rows)
                // converts to 0, which makes `OnRunClick` take its first branch.
                SQLiteCommand sqliteCommand = new SQLiteCommand( TextLookup.Get(-103233012), sqliteConnection );
                result = Convert.ToInt32( sqliteCommand.ExecuteScalar( ) );
                sqliteConnection.Close( );
                break;
            case DatabaseKind.Zaznamy:
                SqlConnection sqlConnection = new SqlConnection( sqlConnectionString );
                sqlConnection.Open( );
                command = new SqlCommand( );
                command.CommandType = CommandType.Text;
                command.CommandText = TextLookup.Get(-103233012);
                command.Connection = sqlConnection;
                result = Convert.ToInt32( command.ExecuteScalar( ) );
                sqlConnection.Close( );
                break;
            }
            return result;
        }
        /// <summary>
        /// Only the Checked events are wired here in code, and any of the three boxes triggers a
        /// full save.
        /// </summary>
        private void OnSettingCheckChanged( object sender, RoutedEventArgs e ) {
            SaveSettings( sender );
        }

        /// <summary>
        /// Resets the owner's settings, then confirms with the standard done message.
        /// </summary>
        private void OnResetDefaultsClick( object sender, RoutedEventArgs e ) {
            mainWindow.ResetSettingsDefaults( );
            mainWindow.ShowLogMessage( CommonCore.Properties.Resources.sPrikazProveden );
        }
        private void OnClearClick( object sender, RoutedEventArgs e ) {
            // Nothing happens unless the user answers Yes. Main, Log and Temp empty `DataFolder`,
            // `ConfigFolder` and `ArchiveFolder`. All removes only three file patterns from
            // `DataFolder`. The done message follows even if the sender matched no button.
            if( mainWindow.ShowConfirmDialog( CommonCore.Properties.Resources.sPozor + TextLookup.Get(-103234702) + CommonCore.Properties.Resources.sSmazatSlozky + TextLookup.Get(-103279167) + CommonCore.Properties.Resources.sPokracovat ) == Telves.Comms.Core.DataFabric.PARAM.EventReturn.Yes ) {
                if( sender == ClearMainButton ) {
                    DeleteAllFiles( mainWindow.DataFolder );
                }
                if( sender == ClearLogButton ) {
                    DeleteAllFiles( mainWindow.ConfigFolder );
                }
                if( sender == ClearTempButton ) {
                    DeleteAllFiles( mainWindow.ArchiveFolder );
                }
                if( sender == ClearAllButton ) {
                    DeleteFilesMatching( mainWindow.DataFolder, TextLookup.Get(-103232928) );
                    DeleteFilesMatching( mainWindow.DataFolder, TextLookup.Get(-103232911) );
                    DeleteFilesMatching( mainWindow.DataFolder, TextLookup.Get(-103232945) );
                }
                mainWindow.ShowLogMessage( CommonCore.Properties.Resources.sPrikazProveden );
            }
        }
        /// <summary>
        /// Only files directly in `folder` are matched by `pattern`, and subfolders are untouched.
        /// If a delete throws, the files already deleted stay deleted.
        /// </summary>
        internal void DeleteFilesMatching( string folder, string pattern ) {
            string[ ] files = Directory.GetFiles( folder, pattern );
            foreach( string file in files ) {
                File.Delete( file );
            }
        }
        /// <summary>
        /// Deletes every top-level file in `folder`; subfolders and their files stay.
        /// </summary>
        internal void DeleteAllFiles( string folder ) {
            string[ ] files = Directory.GetFiles( folder );
            foreach( string file in files ) {
                File.Delete( file );
            }
        }
        private void OnPathTextChanged( object sender, TextChangedEventArgs e ) {
            SaveSettings( sender );
        }
        /// <summary>
        /// `sender` is not used. Each row gets the five control values, with a copy of the whole
        /// table taken first. If a `SetField` fails, the owner rebuilds the table, the copy's
        /// first-row values go back by column position, then the five fields are rewritten. That
        /// copy assumes the rebuilt table has the same column order. `IsChecked.Value` requires the
        /// boxes not to be in the indeterminate state.
        /// </summary>
        private void SaveSettings( object sender ) {
            foreach( DataRow row in mainWindow.ArchiveTable2.Rows ) {
                DataTable backup = mainWindow.ArchiveTable2.Copy( );
                try {
                    row.SetField( TextLookup.Get(-103275923), PathTextBox.Text );
                    // No selection (-1) is stored as 0, the default sort item.
                    row.SetField( TextLookup.Get(-103275545), SortCombo.SelectedIndex == -1 ? 0 : SortCombo.SelectedIndex );
                    row.SetField( TextLookup.Get(-103275530), ExportCheck.IsChecked.Value ? 1 : 0 );
                    row.SetField( TextLookup.Get(-103266804), DailyCheck.IsChecked.Value ? 1 : 0 );
                    row.SetField( TextLookup.Get(-103277129), WeeklyCheck.IsChecked.Value ? 1 : 0 );
                }
                catch {
                    mainWindow.CreateStatusTable();
                    mainWindow.LoadParamTable();
                    // Copies by position, so column i of the old row lands in column i of the
                    // rebuilt row.
                    for (int i = 0; i < backup.Rows[0].ItemArray.Length; i++) {
                        mainWindow.ArchiveTable2.Rows[0].SetField(i, backup.Rows[0].ItemArray[i]);
                    }
                    mainWindow.ArchiveTable2.Rows[ 0 ].SetField( TextLookup.Get(-103275923), PathTextBox.Text );
                    mainWindow.ArchiveTable2.Rows[ 0 ].SetField( TextLookup.Get(-103275545), SortCombo.SelectedIndex == -1 ? 0 : SortCombo.SelectedIndex );
                    mainWindow.ArchiveTable2.Rows[ 0 ].SetField( TextLookup.Get(-103275530), ExportCheck.IsChecked.Value ? 1 : 0 );
                    mainWindow.ArchiveTable2.Rows[ 0 ].SetField( TextLookup.Get(-103266804), DailyCheck.IsChecked.Value ? 1 : 0 );
                    mainWindow.ArchiveTable2.Rows[ 0 ].SetField( TextLookup.Get(-103277129), WeeklyCheck.IsChecked.Value ? 1 : 0 );
                }
            }
            // After the loop, the data folder follows the saved path. Only an empty string falls
            // back to the user folder plus a fixed suffix.
            mainWindow.DataFolder  = mainWindow.ArchiveTable2.Rows[ 0 ].Field< string >( TextLookup.Get(-103275923) );
            if( mainWindow.DataFolder == string.Empty ) {
                mainWindow.DataFolder = mainWindow.UserFolder + TextLookup.Get(-103282412);
            }
            // `WriteXml` needs a non-empty table name. `WriteSchema` stores the column types, so
            // the table reads back with the same types.
            mainWindow.ArchiveTable2.TableName = TextLookup.Get(-103254619);
            mainWindow.ArchiveTable2.WriteXml( mainWindow.ConfigFolder + TextLookup.Get(-103254648), XmlWriteMode.WriteSchema );
        }
        /// <summary>
        /// Setting `PathTextBox.Text` fires `OnPathTextChanged`, so both Browse and Clear save at
        /// once. Clear stores an empty path, so `DataFolder` falls back to the user folder. A
        /// cancelled browse returns an empty string and leaves the text unchanged.
        /// </summary>
        private void OnPathButtonClick( object sender, RoutedEventArgs e ) {
            if( sender == BrowseButton ) {
                string path                 = ChooseFolder( );
                if( path != string.Empty ) {
                    PathTextBox.Text        = path;
                    PathTextBox.ToolTip     = mainWindow.CreateErrorBanner( PathTextBox.Text );
                }
            }
            if( sender == ClearPathButton ) {
                PathTextBox.Text            = string.Empty;
                PathTextBox.ToolTip         = null;
            }
            mainWindow.UpdateToolTips( );
        }
        /// <summary>
        /// Operation with Microsoft.Win32.SaveFileDialog
        /// </summary>
        /// <returns>Chosen folder, or an empty string</returns>
        private string ChooseFolder( ) {
            // Uses a save dialog with a preset file name as a folder picker. After OK, two
            // looked-up substrings are removed from the chosen name to leave a folder path. The
            // folder is created if it is missing, and a fixed suffix is appended. Cancel returns
            // an empty string.
            string path;
            SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog( );
            dialog.Title                      = TextLookup.Get(-103232933);
            dialog.Filter                     = TextLookup.Get(-103232606);
            dialog.FileName                   = TextLookup.Get(-103232635);
            if( dialog.ShowDialog( ) == true ) {
                path = dialog.FileName;
                path = path.Replace( TextLookup.Get(-103232624), string.Empty );
                path = path.Replace( TextLookup.Get(-103232513), string.Empty );
                if( !Directory.Exists( path ) ) {
                    Directory.CreateDirectory( path );
                }
                path            += TextLookup.Get(-103282432);
            }
            else {
                path                        = string.Empty;
            }
            return path;
        }
        /// <summary>
        /// Sort selection changed
        /// </summary>
        /// <param name="sender">Combo box</param>
        /// <param name="e">Event data</param>
        private void OnSortSelectionChanged( object sender, SelectionChangedEventArgs e ) {
            // Any sort change, including the initial one after handlers are attached, saves the
            // full settings.
            SaveSettings( sender );
        }
    }
}
