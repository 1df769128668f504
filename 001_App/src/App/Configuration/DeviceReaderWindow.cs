/*
 * Lets the user look up devices stored in a database and shows their stored settings in a grid and
 * a details panel. A lookup is either one serial typed as a hexadecimal field or a text containing
 * '/' that is passed to LoadIdList. One shared connector loads device content. SearchDevices and
 * the list selection handlers call RefreshDeviceGrid, which fills the grid and then does more
 * depending on the checked mode radio: it shows key and password reports, counts related ids, or
 * fills the details panel. Key export and parameter export run on the thread pool and reach the UI
 * through the dispatcher. Several methods detach handlers around programmatic list or text changes
 * so those changes do not re-enter selection or validation logic.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Data;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Enums;
using Microsoft.Win32;
using KeyManager;

namespace App.Configuration
{
    public sealed partial class DeviceReaderWindow : Window
    {
        /// <summary>
        /// Owner window; almost every parse, log, report, file-name and clipboard operation here is
        /// delegated to it.
        /// </summary>
        private MainWindow mainWindow;
        /// <summary>
        /// Connector shared by all handlers; its TableName is the current table context, cleared by
        /// SearchDevices and set by ListSelectionChanged whenever a table is selected.
        /// </summary>
        private SQLAHOConnector connector;
        /// <summary>
        /// Ids returned by LoadIdList for a '/' search; RefreshListViewItems reads it only while
        /// the serial text still contains '/'.
        /// </summary>
        private List<ulong> foundSerials;
        /// <summary>
        /// Accumulated "key : value" lines for the current device, rebuilt by ShowDeviceDetails,
        /// appended to by the parameter export loop and shown by the copy-info button.
        /// </summary>
        private string deviceInfo = string.Empty;

        /// <summary>
        /// Sets the initial mode and disables search and actions until valid input exists. The file
        /// radio is enabled only when one of the three HaspInfo flags is set. When the key role
        /// equals 1131, a fixed serial is prefilled and searched right away.
        /// </summary>
        public DeviceReaderWindow( MainWindow owner )
        {
            InitializeComponent();
            mainWindow = owner;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            serialRadio.IsChecked = true;
            fileRadio.IsEnabled = false;

            if ( AHoHASP.HASP.HaspInfo.Je_VYVOJ_SW || AHoHASP.HASP.HaspInfo.Je_OBCHODNI || AHoHASP.HASP.HaspInfo.Je_TESTOVACI )
            {
                fileRadio.IsEnabled = true;
                fileRadio.ToolTip = mainWindow.CreateErrorBanner( "Získat zařízení pro kontrolu, vrácení" );
            }

            actionPanel.IsEnabled = false;
            searchButton.IsEnabled = false;

            // Created with id 0 and an empty table name; later calls set TableName before loading.
            connector = new SQLAHOConnector( 0, string.Empty );
            tablesAllRadio.IsChecked = true;

            if ( 1131 == (int) AHoHASP.HASP.HaspInfo.RoleKlic )
            {
                serialTextBox.Text = "120748535";
                // Called directly with no event args; SearchDevices ignores both parameters.
                SearchDevices( searchButton, null );
            }

            photoPanel.ToolTip = mainWindow.CreateErrorBanner( "Zkopírovat ID do schránky" );
            documentPanel.ToolTip = mainWindow.CreateErrorBanner( "Zkopírovat ID do schránky" );
            warrantyPanel.ToolTip = mainWindow.CreateErrorBanner( "Zkopírovat ID do schránky" );
        }

        public void HandleBlankCommand(
            object sender, ExecutedRoutedEventArgs e )
        {
        }
        
        public void HandleCloseCommand(
            object sender, ExecutedRoutedEventArgs e )
        {
            // Closing the window ends all use of this instance's connector and state.
            Close();
        }

        /// <summary>
        /// A '/' in the serial box switches every caller from single-serial handling to id-list
        /// handling through LoadIdList.
        /// </summary>
        internal bool HasPathSeparator()
        { return serialTextBox.Text.Contains( '/' ); }

        /// <summary>
        /// Runs a search in one of two ways. With a '/' the text goes to LoadIdList and the last
        /// returned id drives the table and item selection and the grid. Otherwise the typed serial
        /// refreshes the grid and its table is looked up.
        /// </summary>
        internal void SearchDevices( 
            object sender, RoutedEventArgs e )
        {
            // Cleared first so that a stale table from an earlier selection does not restrict the
            // lookup.
            connector.TableName = string.Empty;

            if( HasPathSeparator() ) //pokud se jedna o vyrobni cislo se perlickou
            {
                foundSerials = new List<ulong>();
                Mouse.OverrideCursor = Cursors.Wait;
                // The list replaces the empty one allocated just above; a wait cursor covers the
                // database call.
                foundSerials = mainWindow.LoadIdList( serialTextBox.Text );
                Mouse.OverrideCursor = null;

                if( foundSerials.Count > 0 )
                {
                    string enteredText = serialTextBox.Text;
                    mainWindow.ShowLogMessage( "Nalezeno " + foundSerials.Count.ToString() );
                    ulong lastSerial = foundSerials.Last();
                    // The last id decides which table is searched, so for a list like 5/7 only the
                    // table containing the last id is selected.
                    connector.TableName = connector.HledejVTabulkach( lastSerial );

                    // Selecting the table fires ListSelectionChanged, which empties the serial
                    // box, so the entered text is restored next.
                    SelectItemsByKey( connector.TableName , lastSerial.ToString()  );

                    // RefreshListViewItems tests HasPathSeparator, so the '/' text must be back in
                    // the box before the item list is rebuilt from foundSerials.
                    serialTextBox.Text = enteredText;
                    RefreshListViewItems();

                    // GetSerialNumber reads the box, so the last id is placed there only for the
                    // duration of RefreshDeviceGrid and then swapped back.
                    serialTextBox.Text = lastSerial.ToString();
                    RefreshDeviceGrid( true );
                    serialTextBox.Text = enteredText;

                    // Re-enabled here because every text assignment above runs SerialTextChanged,
                    // which disables the action panel.
                    actionPanel.IsEnabled = true;
                }
                else
                {
                    mainWindow.ShowLogMessage( "Pro zadané číslo nebyl v databázi nalezen žádný záznam" );
                }
            }
            else
            {
                RefreshDeviceGrid( true );
            }
        }

        /// <summary>
        /// Loads the devices for the current serial and rebuilds the grid. With searchTables true
        /// the table is found from the serial; otherwise connector.TableName is used. The extra
        /// work afterwards depends on which mode radio is checked.
        /// </summary>
        internal void RefreshDeviceGrid( bool searchTables )
        {
            //načti si obsah kontroleru
            uint serialNumber = GetSerialNumber();

            // The final argument false gives the light load; the key branch and the save button
            // reload with true before they use full device content.
            connector.LoadContent( serialNumber, connector.TableName, false );

            if( connector.Devices.Count > 0 )
            {
                //vybrani tabulek a uvnitr tabulek vyrobni cisla
                if( searchTables )
                {
                    // The table is looked up from the serial itself, which matters when the caller
                    // has no table context yet.
                    SelectItemsByKey( connector.HledejVTabulkach( serialNumber ), serialNumber.ToString() );
                }
                else
                {
                    SelectItemsByKey( connector.TableName, serialNumber.ToString() );
                }
                
                // Columns come only from the last device's settings keys. A key that only other
                // devices have is dropped, and a column missing on a device stays empty in that
                // row.
                DataTable table = new DataTable();

                foreach( KeyValuePair<string, object> setting in connector.Devices[connector.Devices.Count - 1].nastaveni )
                    mainWindow.AddTypedColumn( 
                        table, setting.Key, ResourceStrings.jj( -103275585 ) );

                for( int deviceIndex = 0; deviceIndex < connector.Devices.Count; deviceIndex++ )
                {
                    DataRow row = table.NewRow();
                    // For every column all settings of the device are scanned, so the cost is
                    // columns times settings per row; values are stored as strings with null
                    // turned into an empty string.
                    for( int columnIndex = 0; columnIndex < table.Columns.Count; columnIndex++ )
                    {
                        foreach( KeyValuePair<string, object> setting in connector.Devices[deviceIndex].nastaveni )
                        {
                            if( setting.Key == table.Columns[columnIndex].ColumnName )
                            {
                                row[table.Columns[columnIndex].ColumnName] = setting.Value != null ?
                                    setting.Value.ToString() :
                                    string.Empty;
                            }
                        }
                    }
                    table.Rows.Add( row );
                }

                //plneni datoveho objektu obsahem ze zarizeni
                devicesGrid.ItemsSource = new DataView( table );

                //selectuj posledni zarizeni
                devicesGrid.SelectedIndex = GetSelectedDeviceIndex();

                // In key mode the device is reloaded with full content, and keys and passwords for
                // the serial are read from the keystore.pgp storage unless the last device's oem
                // equals OEM_Version 16.
                if( tableRadio.IsChecked == true )
                {
                    connector.LoadContent( serialNumber, connector.TableName, true );
                    //kontrola verze
                    if( connector.Devices[connector.Devices.Count - 1].constParam.oem != (OEM_Version) 16 )
                    {
                        Mouse.OverrideCursor = Cursors.Wait;
                        // Nothing is loaded or reported when PGPSetPelmelioKey returns false, but
                        // the wait cursor is still reset afterwards.
                        if( ClassKeyManager.PGPSetPelmelioKey() )
                        {
                            keyInfoTextBox.Clear();

                            byte[][] cryptKeys = null;
                            string[] passwords = null;
                            ClassKeyManager.SetStorage( "keystore.pgp", string.Empty );
                            // Both arrays start as null and are filled by reference; if both are
                            // still null afterwards, the no-keys message is shown instead of
                            // reports.
                            ClassKeyManager.Load( default( KeyManager.EnumKey ), serialNumber, ref cryptKeys, ref passwords );

                            CryptKeysFabric keysFabric = new CryptKeysFabric( cryptKeys );
                            PasswordsFabric passwordsFabric = new PasswordsFabric( passwords );

                            // Saves storage settings through the dispatcher, the same call the
                            // thread-pool export uses.
                            RefreshUi();

                            if( passwords == null && cryptKeys == null )
                                keyInfoTextBox.Text = "Zařízení nemá uloženy žádné hesla ani klíče!";
                            else { 
                                // Reports are appended to the box that was cleared earlier,
                                // passwords first, then crypt keys.
                                keyInfoTextBox.Text += mainWindow.BuildPasswordReport( passwordsFabric );
                                keyInfoTextBox.Text += mainWindow.BuildCryptKeyReport( keysFabric );
                            }
                        }
                        Mouse.OverrideCursor = null;
                    }
                    else
                    {
                        keyInfoTextBox.Text = "Protokol pro stahování protokolů není obsažen pro toto zařízení!";
                    }
                }
                            
                if( fileRadio.IsChecked == true )
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                    
                    // Takes the related serial stored in the last device's settings and puts it in
                    // the table box, where it is also the input for the load and export buttons.
                    tableTextBox.Text = connector.Devices[connector.Devices.Count - 1].nastaveni[ "Výrobní číslo přípojky:" ].ToString();
                            
                    if( tableTextBox.Text != string.Empty )
                    {
                        List< ulong > similarSerials = new List<ulong>();
                        similarSerials = mainWindow.LoadIdList( tableTextBox.Text );
                        if( similarSerials.Count > 0 )
                        {
                            // The count label changes only when at least one id is found;
                            // otherwise it keeps its previous text.
                            tableLabel.Content = "Nalezeno " + similarSerials.Count.ToString() + " záznamy";
                        }
                    }

                    Mouse.OverrideCursor = null;
                }

                // In serial mode the details panel shows the selected device, or the last one when
                // nothing is selected.
                if( serialRadio.IsChecked == true )
                {
                    ShowDeviceDetails( GetSelectedDeviceIndex() );
                }
            }
            else
            {
                mainWindow.ShowLogMessage( "Nenalezen žádný záznam pro toto shodné číslo přípojky!" );
            }
        }

        /// <summary>
        /// Validates the serial box on every change and disables actions until a new search
        /// succeeds. Text with '/' always enables search. Any other text must parse as a
        /// hexadecimal field without error and be exactly 10 characters long.
        /// </summary>
        private void SerialTextChanged( 
            object sender, TextChangedEventArgs e )
        {
            actionPanel.IsEnabled = false;

            if( HasPathSeparator() )
            {
                serialTextBox.Background = Brushes.White;
                serialTextBox.ToolTip = null;
                searchButton.IsEnabled = true;
            }
            else
            {
                if ( mainWindow.ParseField( serialTextBox, ViewModes.FieldKind.bri_Hexadecimalni ).HasError == false &&
                    serialTextBox.Text.Length == 10 )
                {
                    searchButton.IsEnabled = true;
                }
                else
                {
                    searchButton.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Switches between serial, table and file modes. TextChanged is detached while the box is
        /// cleared, so validation does not run, and reattached at the end. Every panel is hidden
        /// first, the serial panel is shown again, and then the panels for the checked mode are
        /// shown.
        /// </summary>
        private void ModeChecked(
            object sender, RoutedEventArgs e )
        {
            serialTextBox.TextChanged -= new TextChangedEventHandler( SerialTextChanged );

            serialTextBox.Text = string.Empty;

            searchButton.Content = "Načíst z databáze";
            fileScrollViewer.Visibility = Visibility.Collapsed;
            serialPanel.Visibility = Visibility.Collapsed;
            tablePanel.Visibility = Visibility.Collapsed;
            actionPanel.Visibility = Visibility.Collapsed;
            contentGrid.Visibility = Visibility.Collapsed;
            detailsPanel.Visibility = Visibility.Collapsed;

            serialPanel.Visibility = Visibility.Visible;
           
            if( sender == serialRadio ) //pokud je cteni parametru zaskrtlo
            { 
                actionPanel.Visibility = Visibility.Visible;
                contentGrid.Visibility = Visibility.Visible;
                detailsPanel.Visibility = Visibility.Visible;
                if( itemsListView.SelectedItem != null )
                {
                    // Returning to serial mode restores the serial of the item still selected in
                    // the list; this assignment happens while validation is detached, so the
                    // search button state is not recalculated.
                    serialTextBox.Text = ( (ListItemModel)itemsListView.SelectedItem ).Name;
                }
            }
            if( sender == tableRadio ) //pokud je zaskrtle cteni kanbidatu
            {
                fileScrollViewer.Visibility = Visibility.Visible;
            }
            if( sender == fileRadio ) //pokud je vyrovnani kandidatu zaskrtle
            {
                tablePanel.Visibility = Visibility.Visible;
                searchButton.Content = "Vyhledat podobná zařízení";
            }

            serialTextBox.TextChanged += new TextChangedEventHandler( SerialTextChanged );
        }

        private void SerialTextBox_KeyDown(
            object sender, KeyEventArgs e )
        {
            // Keyboard.IsKeyDown queries the live key state rather than e.Key; search runs only if
            // validation has already enabled the button.
            if ( searchButton.IsEnabled && Keyboard.IsKeyDown( Key.Return ) ) { SearchDevices( searchButton, null ); }
        }

        private void TableTextBox_KeyDown( 
            object sender, KeyEventArgs e )
        {
            if( e.Key == Key.Return )
            {
                // Enter in the table box acts like the load button, not the export button.
                TableButton_Click( tableLoadButton, null );
            }
        }

        /// <summary>
        /// Both buttons go through DownloadKeysAsync and pass the sender along; LoadKeysFromSerials
        /// tells them apart by reference. Exceptions from the background task come back through
        /// await into the catch, which resets the cursor and shows the message.
        /// </summary>
        private async void TableButton_Click( 
            object sender, RoutedEventArgs e )
        {
            try
            {
                if( sender == tableLoadButton )
                {
                    // Awaited: the job runs on the thread pool while the click handler yields.
                    await DownloadKeysAsync( tableTextBox.Text, sender );
                }

                if( sender == tableExportButton )
                {
                    await DownloadKeysAsync( tableTextBox.Text, sender );
                }
            }
            catch( Exception ex )
            {
                Mouse.OverrideCursor = null;
                mainWindow.ShowErrorMessage( ex.Message );
            }
        }

        /// <summary>
        /// Thin awaitable wrapper; the bool it returns is not read by the click handler.
        /// </summary>
        internal async Task<bool> DownloadKeysAsync( string serialText, object button )
        {
            return await RunKeyLoad( serialText, button );
        }

        /// <summary>
        /// Moves LoadKeysFromSerials onto the thread pool so the UI stays responsive during
        /// database and file work.
        /// </summary>
        private Task<bool> RunKeyLoad(
            string serialText, object button )
        {
            return Task< bool >.Run( ( ) =>
            { 
                bool result = LoadKeysFromSerials( serialText, button ); 
                return result;
            } );
        }

        /// <summary>
        /// Runs on a worker thread, so cursor changes go through Dispatcher.Invoke. The text is
        /// resolved to ids, and the first id creates a connector that fixes the table for the whole
        /// batch. The load button exports keys to CSV and the export button writes a parameter CSV.
        /// The method always returns true.
        /// </summary>
        internal bool LoadKeysFromSerials(
            string serialText, object button )
        {
            Application.Current.Dispatcher.Invoke(() => { Mouse.OverrideCursor = Cursors.Wait; });

            List< ulong > serialIds = new List<ulong>();
            SQLAHOConnector loader = null;
            List< ulong > exportedIds = new List<ulong>();

            serialIds = mainWindow.LoadIdList( serialText );

            if( serialIds.Count > 0 )
            {
                // A separate connector is used so the window's shared connector and its table
                // context are not changed by the background job.
                loader = new SQLAHOConnector( serialIds[0], string.Empty );
                loader.LoadContent( serialIds[0], loader.TableName, true );

                if( button == tableLoadButton )
                {
                    if( loader.Devices[loader.Devices.Count - 1].constParam.oem != (OEM_Version)16 )
                    {
                        ClassKeyManager.PGPSetPelmelioKey();
                        // DJKEYS.pgp is tried first; if it exports nothing, keystore.pgp is tried
                        // with the same ids and file name.
                        ClassKeyManager.SetStorage( "DJKEYS.pgp", string.Empty );

                        // '/' is replaced because it cannot appear in a file name; for example 5/7
                        // gives keys_5_7_Stazeno_ followed by the formatted date and .csv.
                        serialText = serialText.Replace( '/', '_' );
                        string fileName = @"keys_" + serialText + @"_Stazeno_" + mainWindow.FormatDateLong( DateTime.Now ) + ".csv";
                        
                        // Any exception during export is reported as an error. exportedIds is then
                        // set to null, so neither message below is shown.
                        try
                        {
                            exportedIds = ClassKeyManager.Export( KeyManager.EnumKey.All, serialIds, mainWindow.DataFolder + fileName );
                            if( exportedIds.Count == 0 )
                            {
                                ClassKeyManager.SetStorage( "keystore.pgp", string.Empty );
                                exportedIds = ClassKeyManager.Export( KeyManager.EnumKey.All, serialIds, mainWindow.DataFolder + fileName );
                            }
                        }
                        catch( Exception ex )
                        {
                            Application.Current.Dispatcher.Invoke(() => { mainWindow.ShowErrorMessage( ex.Message ); });
                            exportedIds = null;
                        }
                        Application.Current.Dispatcher.Invoke(() => { Mouse.OverrideCursor = null; });

                        // A zero count after both stores produces only the log message, and no CSV
                        // post-processing runs.
                        if( exportedIds != null && exportedIds.Count == 0 )
                        {
                            mainWindow.ShowLogMessage( "Nebylo stáhnuto žádné heslo, protože zařízení nemá výrobní číslo přípojky" );
                        }

                        if( exportedIds != null && exportedIds.Count > 0 )
                        {
                            // The exported file is reshaped in place with ',' as the input
                            // separator before the result is reported.
                            ProcessCsvFile( mainWindow.DataFolder + fileName, ',' );
                            mainWindow.NotifyExportResult( mainWindow.DataFolder + fileName, ResourceStrings.jj( -103200313 ) + exportedIds.Count.ToString() + ResourceStrings.jj( -103200464 ) );
                        }
                    }
                    else
                    {
                        Application.Current.Dispatcher.Invoke(() => { Mouse.OverrideCursor = null; });
                        mainWindow.ShowLogMessage( "Pro toto neexitu" );
                    }
                }

                if( button == tableExportButton )
                {
                    // Builds a semicolon-separated parameter table: a fixed 15-name header, then
                    // one row per id with the device reloaded for each.
                    List< List< string > > rows = new List< List< string > >();
                    List< string > header = new List< string >();

                    header.Add( "Port.:" );
                    header.Add( "PortTyp.:" );
                    header.Add( "VC_CNTV:" );
                    header.Add( "Výrobní číslo přípojky:" );
                    header.Add( "Výrobní číslo zařízení:" );
                    header.Add( "OEM_ID:" );
                    header.Add( "MobilVersion:" );
                    header.Add( "Mobil in USB Mode" );
                    header.Add( "Baudrate" );
                    header.Add( "Zahajení_T0:" );
                    header.Add( "Zahajení_DT:" );
                    header.Add( "Výrobní číslo přípojky UART:" );
                    header.Add( "Bypass UART reset:" );
                    header.Add( "Radiomodul:" );
                    header.Add( "Nový kód UART:" );
                    rows.Add( header );

                    for( int index = 0; index < serialIds.Count; index++ )
                    {
                        List< string > values = new List< string >();
                        loader.LoadContent( serialIds[index], loader.TableName, true );

                        // Values are added in the order the settings are enumerated, not in header
                        // order. A key that is missing or null adds no cell, so later cells in
                        // that row move one place left.
                        foreach( KeyValuePair< string, object > setting in loader.Devices[loader.Devices.Count - 1].nastaveni )
                        {
                            if( setting.Value != null && setting.Value.ToString() != string.Empty && ( setting.Key != "Port:" && setting.Key != "PortTyp:" ) )
                            {
                                // deviceInfo is not reset here, so lines for every exported device
                                // are appended after whatever ShowDeviceDetails left there.
                                deviceInfo = deviceInfo + setting.Key + " : "  + setting.Value?.ToString() + Environment.NewLine;
                            }

                            if( setting.Value != null )
                            {
                                if( setting.Key == ResourceStrings.jj( -103266588 ) )
                                {
                                    values.Add( setting.Value.ToString() );
                                }

                                if( setting.Key == ResourceStrings.jj( -103199742 ) )
                                {
                                    values.Add( setting.Value.ToString() );
                                }

                                if( setting.Key == ResourceStrings.jj( -103199727 ) )
                                {
                                    values.Add( setting.Value.ToString() );
                                }

                                if( setting.Key == "Výrobní číslo přípojky:" )
                                {
                                    values.Add( setting.Value.ToString() );
                                }

                                if( setting.Key == "Můj kód čtyřmístný:" )
                                {
                                    values.Add( setting.Value.ToString() );
                                }

                                if( setting.Key == "Výrobní číslo zařízení:" )
                                {
                                    values.Add( setting.Value.ToString() );
                                }

                                if( setting.Key == "OEM_ID:" )
                                {
                                    values.Add( setting.Value.ToString() );
                                }

                                if( setting.Key == "Mobil in USB Mode" )
                                {
                                    values.Add( setting.Value.ToString() );
                                }

                                if( setting.Key == "Baudrate" )
                                {
                                    values.Add( setting.Value.ToString() );
                                }

                                if( setting.Key == "drive_start" )
                                {
                                    values.Add( setting.Value.ToString() );
                                }

                                if( setting.Key == "Načítat DT data hned po závěrce" )
                                {
                                    values.Add( setting.Value.ToString() );
                                }

                                if( setting.Key == "Výrobní číslo přípojky UART:" )
                                {
                                    values.Add( setting.Value.ToString() );
                                }

                                if( setting.Key == "Bypass UART reset:" )
                                {
                                    values.Add( setting.Value.ToString() );
                                }

                                if( setting.Key == "HodnoceniUARTMobilu" )
                                {
                                    values.Add( setting.Value.ToString() );
                                }

                                if( setting.Key == "Nový kód UART" )
                                {
                                    values.Add( setting.Value.ToString() );
                                }
                            }
                        }

                        rows.Add( values );
                    }

                    // Starts with a backslash, so DataFolder is expected to have no trailing
                    // separator.
                    string csvPath = mainWindow.DataFolder + @"\Parametry_Stazeno_" + mainWindow.FormatDateLong( DateTime.Now ) + ".csv";
                    File.WriteAllLines( csvPath, rows.Select( row => string.Join( ";", row ) ) );

                    Application.Current.Dispatcher.Invoke(() => { Mouse.OverrideCursor = null; });
                    mainWindow.NotifyExportResult( csvPath, "Stažení parametrů proběhlo úspěšně!" );
                }
            }
            else
            {
                Application.Current.Dispatcher.Invoke(() => { Mouse.OverrideCursor = null; });
                mainWindow.ShowLogMessage( "Nemám se co stahovat, protože nebylo nalezena přípojka." );
            }

            // Runs on both the success and the empty-list paths, but not when an exception escapes
            // to the click handler.
            RefreshUi();
            return true;
        }
        
        /// <summary>
        /// Marshals SaveSettings onto the UI thread, because it creates a window and callers may be
        /// on the thread pool.
        /// </summary>
        internal void RefreshUi() 
        {
            Application.Current.Dispatcher.Invoke( new Action( SaveSettings ) );
        }

        /// <summary>
        /// Dispatches three buttons, each working on the device selected in the grid, or the last
        /// device when nothing is selected.
        /// </summary>
        private void ActionButton_Click(
            object sender, RoutedEventArgs e )
        {
            if( sender == saveDataButton ) //cte parametry
            {
                ArchiveWindow archive = new ArchiveWindow( mainWindow );
                // The archive window gets the DT stream of the chosen device and is shown only
                // when TryLoadContent accepts it.
                archive.contentStream = connector.Devices[GetSelectedDeviceIndex()].contentDT.streamDtFile;
                archive.isStopped = true;

                if( archive.TryLoadContent( archive.contentStream ) == true )
                    archive.ShowDialog();
            }

            if( sender == saveFileButton )
            {
                SaveFileDialog saveDialog = new SaveFileDialog();
                saveDialog.InitialDirectory = mainWindow.DataFolder;

                // Reloads with full content, so the DT tree and stream used for the file name and
                // the bytes are present.
                connector.LoadContent( GetSerialNumber(), connector.TableName, true );

                string fileName = mainWindow.BuildFileName( ElgasII.TYPE_NAME_DT.ZAHLAVI_AGS, connector.Devices[GetSelectedDeviceIndex()].contentDT.treeStructure ) + string.Empty;
                saveDialog.FileName = fileName;
                saveDialog.ValidateNames = true;
                saveDialog.Filter = "Data DT (*.DT)|*.DT|Všechny soubory (*.*)|*.*";

                if( saveDialog.ShowDialog() == true )
                    if( fileName != null && fileName.Length > 0 && connector.Devices[GetSelectedDeviceIndex()].contentDT.streamDtFile != null )
                    {
                        File.WriteAllBytes( saveDialog.FileName, connector.Devices[GetSelectedDeviceIndex()].contentDT.streamDtFile.ToArray() );
                        mainWindow.NotifyExportResult( saveDialog.FileName, CommonCore.Properties.Resources.sPrikazProveden );
                    }
            }

            if( sender == copyInfoButton )
            {
                // deviceInfo is empty until ShowDeviceDetails or an export has filled it.
                if( deviceInfo != string.Empty )
                {
                    mainWindow.ShowLogMessage( deviceInfo );
                }
                else
                {
                    mainWindow.ShowLogMessage( "\nNemám k poskytnutí žádné informace, bohužel." );
                }
            }
        }

        /// <summary>
        /// Rebuilds the serial list from foundSerials for a '/' search, or otherwise from the
        /// serials of the selected table's Tag, which needs a table to be selected. The selection
        /// handler is detached while the list is filled and reattached just before the last item is
        /// selected, so only that final selection loads a device.
        /// </summary>
        internal void RefreshListViewItems()
        {
            Mouse.OverrideCursor = Cursors.Wait;

            itemsListView.SelectionChanged -= new SelectionChangedEventHandler( ListSelectionChanged );
            itemsListView.Items.Clear();
            List< long > serials = new List<long>();

            if( HasPathSeparator() == true ) //pokud je zadane vyrobni cislo doplni se nactene tabulky
            {
                serials = foundSerials.Select( id => (long)id ).ToList();
            }
            else
            { 
                serials = connector.GetListVyrC( ( tablesListView.SelectedItem as ListItemModel ).Tag.ToString() );
            }

            for( int index = 0; index < serials.Count; index++ )
            {
                ListItemModel item = new ListItemModel();
                item.Name = serials[index].ToString();
                itemsListView.Items.Add( item );
            }
            // The count shown is the number of list items; with 4 serials it reads 4 and index 3
            // is selected.
            itemsCountText.Text = "Počet přípojek: " + itemsListView.Items.Count.ToString();
            itemsListView.SelectionChanged += new SelectionChangedEventHandler( ListSelectionChanged );
            // For an empty list this sets -1, which clears the selection.
            itemsListView.SelectedIndex = serials.Count - 1;
            itemsListView.ScrollIntoView( itemsListView.SelectedItem );

            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Shared by both lists. Whenever a table is selected it clears the serial box and makes
        /// that table's Tag the connector's table. A table change rebuilds the serial list, and a
        /// serial change loads that serial into the grid without a table lookup.
        /// </summary>
        private void ListSelectionChanged( 
            object sender, SelectionChangedEventArgs e )
        {
            if( tablesListView.SelectedItem != null )
            {
                serialTextBox.Text = string.Empty;
                connector.TableName = ( tablesListView.SelectedItem as ListItemModel ).Tag.ToString();
            }

            if( sender == tablesListView ) // zmenilo se tabulka
            {
                RefreshListViewItems();
            }

            if( sender == itemsListView )// zmenilo se vyrobni cislo 
            {
                Mouse.OverrideCursor = Cursors.Wait;
                // The selected name becomes the serial box text, so GetSerialNumber parses it as a
                // hexadecimal field inside RefreshDeviceGrid.
                serialTextBox.Text = ( itemsListView.SelectedItem as ListItemModel ).Name;
                RefreshDeviceGrid( false );
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Fills the table list from the connector's name and tag pairs, detaching the selection
        /// handler for the whole operation. The last table is selected and its serials are loaded
        /// once by the direct RefreshListViewItems call.
        /// </summary>
        internal void LoadTables( 
            bool filterOld )
        {
            tablesListView.SelectionChanged -= new SelectionChangedEventHandler( ListSelectionChanged );
            tablesListView.Items.Clear();

            List< Tuple< string, string > > tables = connector.GetListTable();

            for( int index = 0; index < tables.Count; index++ )
            {
                if( filterOld )
                {
                    // Keeps indices above 17 except 21; with 25 tables, indices 18 to 24 minus 21
                    // leave 6 entries.
                    if( index > 17 && index != 21 ) 
                    {
                        ListItemModel item = new ListItemModel();
                        item.Name = tables[index].Item1;
                        item.Tag = tables[index].Item2;
                        tablesListView.Items.Add( item );
                    }
                }
                else
                {
                    ListItemModel item = new ListItemModel();
                    item.Name = tables[index].Item1;
                    item.Tag = tables[index].Item2;
                    tablesListView.Items.Add( item );
                }
            }

            tablesListView.SelectedIndex = tablesListView.Items.Count - 1;
            tablesListView.ScrollIntoView( tablesListView.SelectedItem );

            tablesCountText.Text = "Počet tabulek: " + tablesListView.Items.Count.ToString();

            RefreshListViewItems();

            tablesListView.SelectionChanged += new SelectionChangedEventHandler( ListSelectionChanged );
        }
        
        /// <summary>
        /// Each radio reloads the table list with or without the index filter.
        /// </summary>
        private void TableFilterChecked( 
            object sender, RoutedEventArgs e )
        {
            if( sender == tablesAllRadio ) //ukazuji se i minule nactene tabulky
            {
                LoadTables( false );
            }

            if( sender == tablesFilteredRadio ) //ukazuji se i pouze tabulky novejsi jak 2017-02
            {
                LoadTables( true );
            }
        }
        
        /// <summary>
        /// Replaces the block's content with a black label and green value. A second label and
        /// value pair is added only when both are non-empty.
        /// </summary>
        internal void AppendInfoRun( 
            TextBlock target, string label, string value, string secondLabel, string secondValue )
        {
            target.Inlines.Clear();

            target.Inlines.Add( new Run( label + " : " ) { Foreground = Brushes.Black } );
            target.Inlines.Add( new Run( value ) { Foreground = Brushes.Green } );

            if( secondLabel != string.Empty && secondValue != string.Empty )
            {
                target.Inlines.Add( new Run( " / " + secondLabel + " : " ) { Foreground = Brushes.Black } );
                target.Inlines.Add( new Run( secondValue ) { Foreground = Brushes.Green } );
            }

            target.Margin = new Thickness( 5, 0, 0, 0 );
        }
               
        /// <summary>
        /// Rebuilds deviceInfo from the device's non-empty settings, except the two port keys, and
        /// shows only those detail blocks whose key is present with a non-null value. Any
        /// exception, including an index of -1 from an empty grid, shows the unavailable message
        /// and leaves the action panel as it was.
        /// </summary>
        internal void ShowDeviceDetails( int deviceIndex )
        {
            try
            {
                deviceInfo = string.Empty;
                ArchiveWindow archive = new ArchiveWindow( mainWindow );
                archive.contentStream = connector.Devices[deviceIndex].contentDT.streamDtFile;

                // All blocks are hidden first so none keeps a value from the previous device.
                deviceNameText.Visibility = Visibility.Collapsed;
                deviceTypeText.Visibility = Visibility.Collapsed;
                deviceVersionText.Visibility = Visibility.Collapsed;
                photoLabelText.Visibility = Visibility.Collapsed;
                documentLabelText.Visibility = Visibility.Collapsed;
                productCodeText.Visibility = Visibility.Collapsed;
                manufactureDateText.Visibility = Visibility.Collapsed;
                firmwareText.Visibility = Visibility.Collapsed;
                hardwareText.Visibility = Visibility.Collapsed;
                customerText.Visibility = Visibility.Collapsed;
                licenceText.Visibility = Visibility.Collapsed;
                calibrationText.Visibility = Visibility.Collapsed;
                serviceText.Visibility = Visibility.Collapsed;
                warrantyText.Visibility = Visibility.Collapsed;
                notesText.Visibility = Visibility.Collapsed;

                foreach( KeyValuePair< string, object > setting in connector.Devices[deviceIndex].nastaveni )
                {
                    if( setting.Value != null && setting.Value.ToString() != string.Empty && setting.Key != "Port:" && setting.Key != "PortTyp:" )
                    {
                        deviceInfo = deviceInfo + setting.Key + " : " + setting.Value?.ToString() + Environment.NewLine;
                    }

                    // Null values are kept out of both deviceInfo and the blocks; empty strings
                    // still reach a block.
                    if( setting.Value == null )
                        continue;

                    if( setting.Key == ResourceStrings.jj( -103266588 ) )
                    {
                        AppendInfoRun( deviceNameText, "Port.:", setting.Value.ToString(), string.Empty, string.Empty );
                        deviceNameText.Visibility = Visibility.Visible;
                    }
                    if( setting.Key == ResourceStrings.jj( -103199742 ) )
                    {
                        AppendInfoRun( deviceTypeText, ResourceStrings.jj( -103266043 ), setting.Value.ToString(), string.Empty, string.Empty );
                        deviceTypeText.Visibility = Visibility.Visible;
                    }
                    if( setting.Key == ResourceStrings.jj( -103199727 ) )
                    {
                        AppendInfoRun( deviceVersionText, "Výrobní číslo přípojky", setting.Value.ToString(), string.Empty, string.Empty );
                        deviceVersionText.Visibility = Visibility.Visible;
                    }
                    if( setting.Key == "Výrobní číslo přípojky:" )
                    {
                        AppendInfoRun( photoLabelText, "Výrobní číslo zařízení", setting.Value.ToString(), string.Empty, string.Empty );
                        photoLabelText.Visibility = Visibility.Visible;
                    }
                    if( setting.Key == "Můj kód čtyřmístný:" )
                    {
                        AppendInfoRun( documentLabelText, ResourceStrings.jj( -103198054 ), setting.Value.ToString(), string.Empty, string.Empty );
                        documentLabelText.Visibility = Visibility.Visible;
                    }
                    if( setting.Key == "Výrobní číslo zařízení:" )
                    {
                        AppendInfoRun( productCodeText, "OEM_ID:", setting.Value.ToString(), string.Empty, string.Empty );
                        productCodeText.Visibility = Visibility.Visible;
                    }
                    if( setting.Key == "OEM_ID:" )
                    {
                        AppendInfoRun( manufactureDateText, "MobilVersion:", setting.Value.ToString(), string.Empty, string.Empty );
                        manufactureDateText.Visibility = Visibility.Visible;
                    }
                    if( setting.Key == "Mobil in USB Mode" )
                    {
                        AppendInfoRun( firmwareText, "Mobil in USB Mode", setting.Value.ToString(), string.Empty, string.Empty );
                        firmwareText.Visibility = Visibility.Visible;
                    }
                    if( setting.Key == "Baudrate" )
                    {
                        AppendInfoRun( hardwareText, "Baudrate", setting.Value.ToString(), string.Empty, string.Empty );
                        hardwareText.Visibility = Visibility.Visible;
                    }
                    if( setting.Key == "drive_start" )
                    {
                        // The value is shown as ANO only for the exact string True; anything else
                        // shows NE.
                        AppendInfoRun( customerText, "Zahajení_T0:", setting.Value.ToString() == "True" ? "ANO" : "NE", string.Empty, string.Empty );
                        customerText.Visibility = Visibility.Visible;
                    }
                    if( setting.Key == "Načítat DT data hned po závěrce" )
                    {
                        AppendInfoRun( licenceText, "Zahajení_DT:", setting.Value.ToString(), string.Empty, string.Empty );
                        licenceText.Visibility = Visibility.Visible;
                    }
                    if( setting.Key == "Výrobní číslo přípojky UART:" )
                    {
                        AppendInfoRun( calibrationText, "Výrobní číslo přípojky UART:", setting.Value.ToString(), string.Empty, string.Empty );
                        calibrationText.Visibility = Visibility.Visible;
                    }
                    if( setting.Key == "Bypass UART reset:" )
                    {
                        AppendInfoRun( serviceText, "Bypass UART reset:", setting.Value.ToString(), string.Empty, string.Empty );
                        serviceText.Visibility = Visibility.Visible;
                    }
                    if( setting.Key == "HodnoceniUARTMobilu" )
                    {
                        AppendInfoRun( warrantyText, "Verze mobilu", setting.Value.ToString(), string.Empty, string.Empty );
                        warrantyText.Visibility = Visibility.Visible;
                    }
                    if( setting.Key == "Nový kód UART" )
                    {
                        AppendInfoRun( notesText, "Nový kód UART:", setting.Value.ToString(), string.Empty, string.Empty );
                        notesText.Visibility = Visibility.Visible;
                    }
                }

                // Enabled only after the loop finishes without an exception.
                actionPanel.IsEnabled = true;
            }
            catch
            {
                mainWindow.ShowErrorMessage( "\nInformace o zařízení nejsou dostupné." );
            }
        }

        /// <summary>
        /// Returns the grid's selected row, the last row when nothing is selected, or -1 for an
        /// empty grid; with 3 rows and no selection it returns 2.
        /// </summary>
        internal int GetSelectedDeviceIndex()
        {
            if( devicesGrid.SelectedIndex != -1 )
                return devicesGrid.SelectedIndex;
            else
            {   
                if( devicesGrid.Items.Count > 0 )
                    return devicesGrid.Items.Count - 1;
                else
                    return -1;
            }
        }
        
        /// <summary>
        /// Selects the first table whose Tag matches and the first serial item whose Name matches;
        /// with no match, that list's selection is left unchanged. The table is selected before the
        /// items are searched, and each selection fires ListSelectionChanged.
        /// </summary>
        internal void SelectItemsByKey( 
            string tableName, string serialNumber )
        {
            foreach( ListItemModel item in tablesListView.Items )
            {
                if( item.Tag.ToString() == tableName )
                {
                    tablesListView.SelectedItem = item;
                    tablesListView.ScrollIntoView( tablesListView.SelectedItem );
                    break;
                }
            }

            foreach( ListItemModel item in itemsListView.Items )
            {
                if( item.Name == serialNumber )
                {
                    itemsListView.SelectedItem = item;
                    itemsListView.ScrollIntoView( itemsListView.SelectedItem );
                    break;
                }
            }
        }

        internal void ClearDeviceSelection()
        {
            // Clearing first makes the next assignment count as a change even when the last row
            // was already selected.
            devicesGrid.SelectedIndex = -1;
            devicesGrid.SelectedIndex = devicesGrid.Items.Count - 1;
        }

        /// <summary>
        /// Parses the serial box as a hexadecimal field and narrows the value to uint.
        /// </summary>
        internal uint GetSerialNumber()
        {
            uint serialNumber = (uint)mainWindow.ParseField( serialTextBox, ViewModes.FieldKind.bri_Hexadecimalni ).Value;
            return serialNumber;
        }

        /// <summary>
        /// Rewrites the file in place. A 58-name header is built from one fixed name, RD_1 to RD_7
        /// and 801 to 850. Each line is split on the separator, six fields are removed, and the
        /// rest is joined with ';'. Every line needs at least 14 fields, or RemoveAt throws.
        /// </summary>
        internal void ProcessCsvFile( 
            string path, char separator )
        {
            List< List< string > > rows = new List<List<string>>();

            List< string > lines = new List<string>( File.ReadAllLines( path ) );

            List< string > columns;
            List< string > header;

            header = new List<string>();
            header.Add( "VC_Čísel_nám." );
            
            for( int index = 1; index < 8; index++ )
            {
                header.Add( "RD_" + index.ToString() );
            }

            for( int index = 801; index < 851; index++ )
            { header.Add( index.ToString() ); }

            rows.Add( header );

            for( int lineIndex = 0; lineIndex < lines.Count; lineIndex++ )
            {
                columns = new List<string>( lines[lineIndex].Split( separator ) );

                // Removed from the highest index down, so earlier indices do not shift: 16 fields
                // become 10.
                columns.RemoveAt( 13 );
                columns.RemoveAt( 5 );
                columns.RemoveAt( 4 );
                columns.RemoveAt( 3 );
                columns.RemoveAt( 1 );
                columns.RemoveAt( 0 );

                rows.Add( columns );
            }

            File.WriteAllLines( path, rows.Select( row => string.Join( ";", row ) ) );
        }
        
        /// <summary>
        /// Sends an identify command to the connected device, puts its reported serial into the
        /// serial box and starts a search. async void, so errors must be handled in its own catch,
        /// which passes them to HandleNackError.
        /// </summary>
        private async void ReadFromDevice(
            object sender )
        {
            try
            {
                if( sender == readButton )
                {
                    structReadData readData = await mainWindow.ExecuteCommandAsync( ElgasII.COMMAND.IDENTIFIKUJ_cti, (ElgasII.SUB_COMMAND)524288, null );

                    // Setting the text runs validation first, but SearchDevices is called directly
                    // and does not depend on the search button state.
                    serialTextBox.Text = readData.constParam.VyrobniCisloPristroje.ToString();
                    SearchDevices( searchButton, null );
                }
            }
            catch( Exception ex )
            {
                mainWindow.HandleNackError( ex, true );
            }
        }

        private void ReadButton_Click(
            object sender, RoutedEventArgs e )
        {
            ReadFromDevice( sender );
        }
      
        /// <summary>
        /// Returns the trimmed text after the first " : ", or empty when it is absent or nothing
        /// follows. For "ID : 42" the match is at 2, the substring from 4 is " 42", and the result
        /// is 42.
        /// </summary>
        public string ParseValueAfterSeparator( string text )
        {
            int separatorIndex = text.IndexOf( " : " );

            if( separatorIndex != -1 && separatorIndex + 2 < text.Length )
            {
                return text.Substring( separatorIndex + 2 ).Trim();
            }
            else
            { return string.Empty; }
        }
        
        /// <summary>
        /// Copies the value part of the photo, document or warranty block text to the clipboard.
        /// </summary>
        private void CopyLinkClicked(
            object sender, MouseButtonEventArgs e )
        {
            if( sender == photoLinkImage )
            {
                mainWindow.CopyToClipboard( ParseValueAfterSeparator( photoLabelText.Text ) );
            }

            if( sender == documentLinkImage )
            {
                mainWindow.CopyToClipboard( ParseValueAfterSeparator( documentLabelText.Text ) );
            }

            if( sender == warrantyLinkImage )
            {
                mainWindow.CopyToClipboard( ParseValueAfterSeparator( warrantyText.Text ) );
            }
        }

        /// <summary>
        /// Also fires when RefreshDeviceGrid replaces the data source or sets the selection, so the
        /// details panel follows every grid change.
        /// </summary>
        private void DevicesGrid_SelectionChanged(
            object sender, SelectionChangedEventArgs e )
        {
            ShowDeviceDetails( GetSelectedDeviceIndex() );
        }

        /// <summary>
        /// Creates a KeyStorageWindow only to call SaveStorageSettings; it is never shown.
        /// </summary>
        private void SaveSettings()
        { 
            KeyStorageWindow settings = new KeyStorageWindow( mainWindow );
            settings.SaveStorageSettings();
        }
    }
}
