/*
 * Builds, saves and reloads the window's DataTable-backed settings and handles its tab, timer,
 * button and keyboard events. Four Create methods define columns with AddTypedColumn, add default
 * rows through AddPortRow, AddConnectionRow or FillDefaultsRows, name the table and write it as
 * XML with its schema; the Load methods clear a table and read such a file back. ArchiveTable2,
 * built by CreateStatusTable, is read later by OnTabSelectionChanged to choose a radio button.
 * OnConnectClick records ActiveButton, and the repeat timer re-raises Click on that button every
 * ten seconds until the checkbox is cleared.
 */
namespace App.Configuration
{
    using AHoHASP;
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Markup;

    public sealed partial class MainWindow : Window, IComponentConnector
    {
        /// <summary>
        /// Reloads ImportedTable from an XML file in ConfigFolder. No Create method here writes
        /// that file key, so the file must already exist or ReadXml throws.
        /// </summary>
        internal void LoadImportedTable()
        {
            // Clear drops the rows but keeps the columns, so the file's rows replace the old ones
            // instead of being appended to them.
            this.ImportedTable.Clear();
            this.ImportedTable.ReadXml(this.ConfigFolder + ResourceStrings.jj(-103275920));
        }

        /// <summary>
        /// Reloads CalibrationTable from the file key that CreateDefaultsTable writes, so the pair
        /// round-trips the defaults.
        /// </summary>
        internal void LoadDefaultsTable()
        {
            this.CalibrationTable.Clear();
            this.CalibrationTable.ReadXml(this.ConfigFolder + ResourceStrings.jj(-103253120));
        }

        /// <summary>
        /// Builds ConnectionTable with the same twelve column keys and types as CreatePortTable and
        /// CreateDefaultsTable, adds one default row and saves it. AddConnectionRow sets a value in
        /// every one of these columns, so the column keys here and there must stay in step.
        /// </summary>
        private void CreateConnectionTable()
        {
            // These two type keys are reused by every Create method in this class, so all of the
            // tables share one pair of column types.
            string intType = ResourceStrings.jj(-103275606);
            string textType = ResourceStrings.jj(-103275585);
            // A new table replaces whatever ConnectionTable held before; the old rows are not
            // copied over.
            this.ConnectionTable = new DataTable();
            this.AddTypedColumn(this.ConnectionTable, ResourceStrings.jj(-103275940), intType);
            this.AddTypedColumn(this.ConnectionTable, ResourceStrings.jj(-103253190), textType);
            this.AddTypedColumn(this.ConnectionTable, ResourceStrings.jj(-103253236), intType);
            this.AddTypedColumn(this.ConnectionTable, ResourceStrings.jj(-103253000), intType);
            this.AddTypedColumn(this.ConnectionTable, ResourceStrings.jj(-103253002), intType);
            this.AddTypedColumn(this.ConnectionTable, ResourceStrings.jj(-103253220), textType);
            this.AddTypedColumn(this.ConnectionTable, ResourceStrings.jj(-103253051), textType);
            this.AddTypedColumn(this.ConnectionTable, ResourceStrings.jj(-103253014), textType);
            this.AddTypedColumn(this.ConnectionTable, ResourceStrings.jj(-103253138), textType);
            this.AddTypedColumn(this.ConnectionTable, ResourceStrings.jj(-103253028), intType);
            this.AddTypedColumn(this.ConnectionTable, ResourceStrings.jj(-103253203), intType);
            this.AddTypedColumn(this.ConnectionTable, ResourceStrings.jj(-103253126), textType);
            // The row can only be added after all twelve columns exist, because setting a value
            // for a column key the table lacks throws ArgumentException.
            this.AddConnectionRow();
            // DataTable.WriteXml refuses to serialize a table whose TableName is empty, so the
            // name is set before the write.
            this.ConnectionTable.TableName = ResourceStrings.jj(-103252337);
            // WriteSchema stores the column definitions with the data, which lets ReadXml rebuild
            // the typed columns from the file alone.
            this.ConnectionTable.WriteXml(this.ConfigFolder + ResourceStrings.jj(-103252241), XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// Builds ArchiveTable2 with twenty-two columns and a single default row, then saves it.
        /// OnTabSelectionChanged later reads row 0 of this table, so the table needs at least this
        /// one row before that tab is selected.
        /// </summary>
        internal void CreateStatusTable()
        {
            string intType = ResourceStrings.jj(-103275606);
            string textType = ResourceStrings.jj(-103275585);
            this.ArchiveTable2 = new DataTable();
            this.AddTypedColumn(this.ArchiveTable2, ResourceStrings.jj(-103253063), intType);
            this.AddTypedColumn(this.ArchiveTable2, ResourceStrings.jj(-103284035), intType);
            // This one column uses a third type key; the row below stores false in it.
            this.AddTypedColumn(this.ArchiveTable2, ResourceStrings.jj(-103284221), ResourceStrings.jj(-103275645));
            this.AddTypedColumn(this.ArchiveTable2, ResourceStrings.jj(-103280970), intType);
            this.AddTypedColumn(this.ArchiveTable2, ResourceStrings.jj(-103280979), intType);
            this.AddTypedColumn(this.ArchiveTable2, ResourceStrings.jj(-103253873), intType);
            this.AddTypedColumn(this.ArchiveTable2, ResourceStrings.jj(-103266804), intType);
            this.AddTypedColumn(this.ArchiveTable2, ResourceStrings.jj(-103277129), intType);
            this.AddTypedColumn(this.ArchiveTable2, ResourceStrings.jj(-103275626), intType);
            this.AddTypedColumn(this.ArchiveTable2, ResourceStrings.jj(-103254954), intType);
            this.AddTypedColumn(this.ArchiveTable2, ResourceStrings.jj(-103275983), textType);
            this.AddTypedColumn(this.ArchiveTable2, ResourceStrings.jj(-103284147), intType);
            this.AddTypedColumn(this.ArchiveTable2, ResourceStrings.jj(-103283817), textType);
            this.AddTypedColumn(this.ArchiveTable2, ResourceStrings.jj(-103283738), textType);
            this.AddTypedColumn(this.ArchiveTable2, ResourceStrings.jj(-103283763), textType);
            this.AddTypedColumn(this.ArchiveTable2, ResourceStrings.jj(-103284129), intType);
            this.AddTypedColumn(this.ArchiveTable2, ResourceStrings.jj(-103283760), textType);
            this.AddTypedColumn(this.ArchiveTable2, ResourceStrings.jj(-103283933), textType);
            this.AddTypedColumn(this.ArchiveTable2, ResourceStrings.jj(-103283914), textType);
            this.AddTypedColumn(this.ArchiveTable2, ResourceStrings.jj(-103275923), textType);
            this.AddTypedColumn(this.ArchiveTable2, ResourceStrings.jj(-103275545), intType);
            this.AddTypedColumn(this.ArchiveTable2, ResourceStrings.jj(-103275530), intType);

            // Every column gets a value in this row; the values are assigned in a different order
            // from the column definitions, which is harmless because each one is addressed by its
            // key.
            DataRow row = this.ArchiveTable2.NewRow();
            row[ResourceStrings.jj(-103253063)] = 0;
            row[ResourceStrings.jj(-103284035)] = 1;
            row[ResourceStrings.jj(-103284221)] = false;
            row[ResourceStrings.jj(-103280970)] = 1;
            row[ResourceStrings.jj(-103280979)] = 0;
            // This column's 0 is the mode that OnTabSelectionChanged reads: with the default 0 the
            // first radio button of the settings page is checked.
            row[ResourceStrings.jj(-103253873)] = 0;
            row[ResourceStrings.jj(-103266804)] = 1;
            row[ResourceStrings.jj(-103277129)] = 1;
            row[ResourceStrings.jj(-103275626)] = 0;
            row[ResourceStrings.jj(-103254954)] = 0;
            // Gets 1 only when AppDomainName equals ApplicationNames[2], otherwise 0.
            bool isSpecialDomain = this.AppDomainName == ViewModes.ApplicationNames[2];
            // For example, when AppDomainName matches ApplicationNames[2] the column stores 1; for
            // any other name it stores 0.
            row[ResourceStrings.jj(-103284147)] = isSpecialDomain ? 1 : 0;
            row[ResourceStrings.jj(-103283817)] = string.Empty;
            row[ResourceStrings.jj(-103283738)] = string.Empty;
            row[ResourceStrings.jj(-103283763)] = string.Empty;
            row[ResourceStrings.jj(-103284129)] = 0;
            row[ResourceStrings.jj(-103283760)] = string.Empty;
            row[ResourceStrings.jj(-103283933)] = string.Empty;
            row[ResourceStrings.jj(-103283914)] = string.Empty;
            // The text column receives whatever GetAppVersion returns at the moment the table is
            // created, not a fixed value.
            row[ResourceStrings.jj(-103275983)] = GetAppVersion();
            row[ResourceStrings.jj(-103275923)] = string.Empty;
            row[ResourceStrings.jj(-103275545)] = 0;
            row[ResourceStrings.jj(-103275530)] = 0;
            // Rows.Add attaches the row. Until then NewRow only produced a detached row with the
            // table's schema.
            this.ArchiveTable2.Rows.Add(row);

            this.ArchiveTable2.TableName = ResourceStrings.jj(-103254619);
            // TableName is set first because WriteXml needs it, and WriteSchema keeps the
            // twenty-two column types in the file.
            this.ArchiveTable2.WriteXml(this.ConfigFolder + ResourceStrings.jj(-103254648), XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// Builds ArchiveTable with the same twelve columns as ConnectionTable, adds one default
        /// row through AddPortRow and writes it to its own file key.
        /// </summary>
        private void CreatePortTable()
        {
            string intType = ResourceStrings.jj(-103275606);
            string textType = ResourceStrings.jj(-103275585);
            this.ArchiveTable = new DataTable();
            this.AddTypedColumn(this.ArchiveTable, ResourceStrings.jj(-103275940), intType);
            this.AddTypedColumn(this.ArchiveTable, ResourceStrings.jj(-103253190), textType);
            this.AddTypedColumn(this.ArchiveTable, ResourceStrings.jj(-103253236), intType);
            this.AddTypedColumn(this.ArchiveTable, ResourceStrings.jj(-103253000), intType);
            this.AddTypedColumn(this.ArchiveTable, ResourceStrings.jj(-103253002), intType);
            this.AddTypedColumn(this.ArchiveTable, ResourceStrings.jj(-103253220), textType);
            this.AddTypedColumn(this.ArchiveTable, ResourceStrings.jj(-103253051), textType);
            this.AddTypedColumn(this.ArchiveTable, ResourceStrings.jj(-103253014), textType);
            this.AddTypedColumn(this.ArchiveTable, ResourceStrings.jj(-103253138), textType);
            this.AddTypedColumn(this.ArchiveTable, ResourceStrings.jj(-103253028), intType);
            this.AddTypedColumn(this.ArchiveTable, ResourceStrings.jj(-103253203), intType);
            this.AddTypedColumn(this.ArchiveTable, ResourceStrings.jj(-103253126), textType);
            // AddPortRow writes into ArchiveTable, so it must run after the new table has all its
            // columns.
            this.AddPortRow();
            this.ArchiveTable.TableName = ResourceStrings.jj(-103253635);
            this.ArchiveTable.WriteXml(this.ConfigFolder + ResourceStrings.jj(-103252320), XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// Same steps as CreatePortTable, with the same table name, but the XML goes to a different
        /// file key. Calling both methods leaves ArchiveTable holding whichever table was built
        /// last.
        /// </summary>
        private void CreatePortTableBackup()
        {
            string intType = ResourceStrings.jj(-103275606);
            string textType = ResourceStrings.jj(-103275585);
            this.ArchiveTable = new DataTable();
            this.AddTypedColumn(this.ArchiveTable, ResourceStrings.jj(-103275940), intType);
            this.AddTypedColumn(this.ArchiveTable, ResourceStrings.jj(-103253190), textType);
            this.AddTypedColumn(this.ArchiveTable, ResourceStrings.jj(-103253236), intType);
            this.AddTypedColumn(this.ArchiveTable, ResourceStrings.jj(-103253000), intType);
            this.AddTypedColumn(this.ArchiveTable, ResourceStrings.jj(-103253002), intType);
            this.AddTypedColumn(this.ArchiveTable, ResourceStrings.jj(-103253220), textType);
            this.AddTypedColumn(this.ArchiveTable, ResourceStrings.jj(-103253051), textType);
            this.AddTypedColumn(this.ArchiveTable, ResourceStrings.jj(-103253014), textType);
            this.AddTypedColumn(this.ArchiveTable, ResourceStrings.jj(-103253138), textType);
            this.AddTypedColumn(this.ArchiveTable, ResourceStrings.jj(-103253028), intType);
            this.AddTypedColumn(this.ArchiveTable, ResourceStrings.jj(-103253203), intType);
            this.AddTypedColumn(this.ArchiveTable, ResourceStrings.jj(-103253126), textType);
            this.AddPortRow();
            this.ArchiveTable.TableName = ResourceStrings.jj(-103253635);
            this.ArchiveTable.WriteXml(this.ConfigFolder + ResourceStrings.jj(-103281484), XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// Builds CalibrationTable with the shared twelve columns and fills it with one row per
        /// entry of ViewModes.kay before saving it to the file that LoadDefaultsTable reads.
        /// </summary>
        private void CreateDefaultsTable()
        {
            string intType = ResourceStrings.jj(-103275606);
            string textType = ResourceStrings.jj(-103275585);
            this.CalibrationTable = new DataTable();
            this.AddTypedColumn(this.CalibrationTable, ResourceStrings.jj(-103275940), intType);
            this.AddTypedColumn(this.CalibrationTable, ResourceStrings.jj(-103253190), textType);
            this.AddTypedColumn(this.CalibrationTable, ResourceStrings.jj(-103253236), intType);
            this.AddTypedColumn(this.CalibrationTable, ResourceStrings.jj(-103253000), intType);
            this.AddTypedColumn(this.CalibrationTable, ResourceStrings.jj(-103253002), intType);
            this.AddTypedColumn(this.CalibrationTable, ResourceStrings.jj(-103253220), textType);
            this.AddTypedColumn(this.CalibrationTable, ResourceStrings.jj(-103253051), textType);
            this.AddTypedColumn(this.CalibrationTable, ResourceStrings.jj(-103253014), textType);
            this.AddTypedColumn(this.CalibrationTable, ResourceStrings.jj(-103253138), textType);
            this.AddTypedColumn(this.CalibrationTable, ResourceStrings.jj(-103253028), intType);
            this.AddTypedColumn(this.CalibrationTable, ResourceStrings.jj(-103253203), intType);
            this.AddTypedColumn(this.CalibrationTable, ResourceStrings.jj(-103253126), textType);
            // The number of rows written equals the first dimension of ViewModes.kay, so an empty
            // array saves a table with columns and no rows.
            this.FillDefaultsRows();
            this.CalibrationTable.TableName = ResourceStrings.jj(-103275578);
            this.CalibrationTable.WriteXml(this.ConfigFolder + ResourceStrings.jj(-103253120), XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// Returns a new, unsaved two-column table with seven rows numbered 1 to 7 in the first
        /// column; every row gets the same text in the second column.
        /// </summary>
        internal DataTable BuildNumberTable()
        {
            DataTable table = new DataTable();
            this.AddTypedColumn(table, ResourceStrings.jj(-103266588), ResourceStrings.jj(-103275606));
            this.AddTypedColumn(table, ResourceStrings.jj(-103284064), ResourceStrings.jj(-103275585));
            // The bound 7 is fixed here, independent of BuildItemTable's array, although both
            // produce seven rows.
            for (int num = 0; num < 7; num++)
            {
                DataRow row = table.NewRow();
                row[ResourceStrings.jj(-103266588)] = num + 1;
                row[ResourceStrings.jj(-103284064)] = ResourceStrings.jj(-103256458);
                table.Rows.Add(row);
            }
            return table;
        }

        /// <summary>
        /// Returns a two-column table like BuildNumberTable, but the second column takes a
        /// different text from the array for each row.
        /// </summary>
        internal DataTable BuildItemTable()
        {
            DataTable table = new DataTable();
            this.AddTypedColumn(table, ResourceStrings.jj(-103266588), ResourceStrings.jj(-103275606));
            this.AddTypedColumn(table, ResourceStrings.jj(-103284064), ResourceStrings.jj(-103275585));
            string[] items = new string[]
            {
                ResourceStrings.jj(-103275730),
                ResourceStrings.jj(-103275769),
                ResourceStrings.jj(-103275652),
                ResourceStrings.jj(-103275691),
                ResourceStrings.jj(-103276406),
                ResourceStrings.jj(-103276317),
                ResourceStrings.jj(-103276328)
            };
            // Row ids are one-based: array index 0 becomes id 1, and index 6 becomes id 7.
            for (int num = 0; num < items.Length; num++)
            {
                DataRow row = table.NewRow();
                row[ResourceStrings.jj(-103266588)] = num + 1;
                row[ResourceStrings.jj(-103284064)] = items[num];
                table.Rows.Add(row);
            }
            return table;
        }

        /// <summary>
        /// Appends one default row to ArchiveTable with exactly the values AddConnectionRow uses
        /// for ConnectionTable. ArchiveTable must already have the twelve shared columns, or the
        /// first assignment throws.
        /// </summary>
        internal void AddPortRow()
        {
            DataRow row = this.ArchiveTable.NewRow();
            row[ResourceStrings.jj(-103275940)] = 1;
            // This column's value is the same key that names the column.
            row[ResourceStrings.jj(-103253190)] = ResourceStrings.jj(-103253190);
            row[ResourceStrings.jj(-103253236)] = 1024;
            row[ResourceStrings.jj(-103253000)] = 5000;
            row[ResourceStrings.jj(-103253002)] = 3;
            row[ResourceStrings.jj(-103253220)] = ResourceStrings.jj(-103261790);
            row[ResourceStrings.jj(-103253051)] = string.Empty;
            row[ResourceStrings.jj(-103253014)] = ResourceStrings.jj(-103276495);
            // This value is stored as the text "38400", matching the text type the Create methods
            // give this column.
            row[ResourceStrings.jj(-103253138)] = "38400";
            row[ResourceStrings.jj(-103253028)] = 0;
            row[ResourceStrings.jj(-103253203)] = 0;
            row[ResourceStrings.jj(-103253126)] = ResourceStrings.jj(-103262122);
            this.ArchiveTable.Rows.Add(row);
        }

        /// <summary>
        /// Appends to ConnectionTable the same twelve values AddPortRow writes to ArchiveTable, so
        /// a change to one default has to be made in both methods to keep them equal.
        /// </summary>
        internal void AddConnectionRow()
        {
            DataRow row = this.ConnectionTable.NewRow();
            row[ResourceStrings.jj(-103275940)] = 1;
            row[ResourceStrings.jj(-103253190)] = ResourceStrings.jj(-103253190);
            row[ResourceStrings.jj(-103253236)] = 1024;
            row[ResourceStrings.jj(-103253000)] = 5000;
            row[ResourceStrings.jj(-103253002)] = 3;
            row[ResourceStrings.jj(-103253220)] = ResourceStrings.jj(-103261790);
            row[ResourceStrings.jj(-103253051)] = string.Empty;
            row[ResourceStrings.jj(-103253014)] = ResourceStrings.jj(-103276495);
            row[ResourceStrings.jj(-103253138)] = "38400";
            row[ResourceStrings.jj(-103253028)] = 0;
            row[ResourceStrings.jj(-103253203)] = 0;
            row[ResourceStrings.jj(-103253126)] = ResourceStrings.jj(-103262122);
            this.ConnectionTable.Rows.Add(row);
        }

        /// <summary>
        /// Copies ViewModes.kay into CalibrationTable row by row: for each index in the first
        /// dimension, elements 0 to 11 fill the twelve shared columns in definition order.
        /// </summary>
        internal void FillDefaultsRows()
        {
            for (int num = 0; num < ViewModes.kay.GetLength(0); num++)
            {
                DataRow row = this.CalibrationTable.NewRow();
                // Each cast unboxes or converts the array element; an element of another type
                // throws InvalidCastException and stops the fill partway, leaving the rows added
                // so far.
                row[ResourceStrings.jj(-103275940)] = (int) ViewModes.kay[num, 0];
                row[ResourceStrings.jj(-103253190)] = (string) ViewModes.kay[num, 1];
                row[ResourceStrings.jj(-103253236)] = (int) ViewModes.kay[num, 2];
                row[ResourceStrings.jj(-103253000)] = (int) ViewModes.kay[num, 3];
                row[ResourceStrings.jj(-103253002)] = (int) ViewModes.kay[num, 4];
                row[ResourceStrings.jj(-103253220)] = (string) ViewModes.kay[num, 5];
                row[ResourceStrings.jj(-103253051)] = (string) ViewModes.kay[num, 6];
                row[ResourceStrings.jj(-103253014)] = (string) ViewModes.kay[num, 7];
                row[ResourceStrings.jj(-103253138)] = (int) ViewModes.kay[num, 8];
                row[ResourceStrings.jj(-103253028)] = (int) ViewModes.kay[num, 9];
                row[ResourceStrings.jj(-103253203)] = (int) ViewModes.kay[num, 10];
                row[ResourceStrings.jj(-103253126)] = (string) ViewModes.kay[num, 11];
                this.CalibrationTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// Highlights the selected tab and syncs page state. Every header first gets the normal
        /// template and then only the selected tab gets the other one, so the previous selection
        /// loses its highlight; swapping these steps would undo the highlight.
        /// </summary>
        private void OnTabSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            for (int num = 0; num < this.MainTabs.Items.Count; num++)
            {
                ((TabItem) this.MainTabs.Items[num]).HeaderTemplate = this.MainTabs.FindResource(ResourceStrings.jj(-103276534)) as DataTemplate;
            }
            // SelectedItem can be null, for example once the last tab is removed, so both uses
            // below are guarded.
            TabItem selectedTab = this.MainTabs.SelectedItem as TabItem;
            if (selectedTab != null)
            {
                selectedTab.HeaderTemplate = this.MainTabs.FindResource(ResourceStrings.jj(-103276518)) as DataTemplate;
            }
            if (this.MainTabs.SelectedItem != null)
            {
                TabItem item = (TabItem) this.MainTabs.SelectedItem;
                // For the settings tab, the radio button follows the mode stored in row 0 of
                // ArchiveTable2: 0 checks the first, 1 the second, 2 the third, and any other
                // value leaves all three unchanged.
                if (item.Name == ResourceStrings.jj(-103277210))
                {
                    // Field<int> throws if the column holds DBNull, and Rows[0] throws if
                    // ArchiveTable2 has no rows.
                    int mode = this.ArchiveTable2.Rows[0].Field<int>(ResourceStrings.jj(-103253873));
                    // The page object is kept in the tab's Tag; a null Tag skips the radio update,
                    // while a Tag of another type makes this cast throw.
                    SettingsWindow settings = (SettingsWindow) item.Tag;
                    if ((mode == 0) && (settings != null))
                    {
                        settings.optionOneRadio.IsChecked = true;
                    }
                    if ((mode == 1) && (settings != null))
                    {
                        settings.optionTwoRadio.IsChecked = true;
                    }
                    if ((mode == 2) && (settings != null))
                    {
                        settings.optionThreeRadio.IsChecked = true;
                    }
                }
                // The hint text is shown only while this one tab is selected, and it is collapsed
                // for all other tabs.
                if (item.Name == ResourceStrings.jj(-103275796))
                {
                    this.AddHintText.Visibility = Visibility.Visible;
                }
                else
                {
                    this.AddHintText.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Starts or stops the ten-second repeat of the last connect click. Clearing the checkbox
        /// also clears ActiveButton, so a tick that was already queued finds no button and does
        /// nothing.
        /// </summary>
        private void OnRepeatToggled(object sender, RoutedEventArgs e)
        {
            if (this.TimerCheckBox.IsChecked == true)
            {
                // Removing the handler before adding it keeps exactly one subscription, so
                // checking the box several times does not make each tick click more than once.
                this.RepeatTimer.Tick -= this.OnRepeatTimerTick;
                this.RepeatTimer.Tick += this.OnRepeatTimerTick;
                this.RepeatTimer.Interval = new TimeSpan(0, 0, 10);
                this.RepeatTimer.Start();
            }
            else
            {
                this.RepeatTimer.Stop();
                this.ActiveButton = null;
            }
        }

        /// <summary>
        /// Each tick with an ActiveButton set raises that button's Click event as if the user
        /// clicked it, and shows the running tick count as the checkbox text.
        /// </summary>
        private void OnRepeatTimerTick(object sender, EventArgs e)
        {
            if (this.ActiveButton != null)
            {
                // clickCount is never reset here, so the number on the checkbox keeps rising
                // across stop and start.
                this.clickCount++;
                this.TimerCheckBox.Content = this.clickCount.ToString();
                this.ActiveButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
            }
        }

        /// <summary>
        /// Mirrors the checkbox into IsAutoRepeatEnabled; an unchecked or indeterminate box gives
        /// false.
        /// </summary>
        private void OnAutoRepeatToggled(object sender, RoutedEventArgs e)
        {
            this.IsAutoRepeatEnabled = this.AutoRepeatCheckBox.IsChecked == true;
        }

        /// <summary>
        /// Handles a connect button: it records the button as both ClickedSender and ActiveButton,
        /// which makes it the target the repeat timer clicks again, and then opens the connect page
        /// for it.
        /// </summary>
        internal void OnConnectClick(object sender, RoutedEventArgs e)
        {
            this.CheckForUpdateAsync();
            this.ClickedSender = sender;
            this.HideOptionalPanels();
            this.ActiveButton = (Button) sender;
            // The call is not awaited, so this handler returns before the page has opened.
            this.OpenPageAsync(sender, ViewModes.ButtonAction.Connect, false);
        }

        /// <summary>
        /// Opens the connect page like OnConnectClick, but does not store the sender, so this
        /// button never becomes the repeat timer's target.
        /// </summary>
        internal void OnReconnectClick(object sender, RoutedEventArgs e)
        {
            this.CheckForUpdateAsync();
            this.HideOptionalPanels();
            this.OpenPageAsync(sender, ViewModes.ButtonAction.Connect, false);
        }

        /// <summary>
        /// Requests a stop of the running device operation and gives the controls back to the user.
        /// </summary>
        internal void OnBreakClick(object sender, RoutedEventArgs e)
        {
            // The flag is set even when DeviceDriver is null; the restore steps run only when a
            // driver exists.
            this.breakRequested = true;
            if (this.DeviceDriver != null)
            {
                this.DeviceDriver.Break_Operation(null);
                this.RestoreControls();
                this.FocusTarget.Focus();
            }
        }

        /// <summary>
        /// Re-enables the device panel's controls after an operation ends. Dispatcher.Invoke runs
        /// the UI changes on the UI thread and waits for them, so this can be called from a worker
        /// thread and RefreshDataOnUi runs only after the controls are enabled again.
        /// </summary>
        internal void RestoreControls()
        {
            if (this.DevicePanel != null)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    this.DevicePanel.ValuesGrid.IsEnabled = true;
                    this.DevicePanel.ExportButtonsPanel.IsEnabled = true;
                    this.DevicePanel.OptionsBorder.IsEnabled = true;
                    this.DevicePanel.ChartPanelGrid.IsEnabled = true;
                    ((IntervalTimerControl) this.DevicePanel.OptionsHost.Content).StopScheduling(false);
                });
                this.RefreshDataOnUi();
            }
        }

        /// <summary>
        /// Closes the tab whose Name equals the close button's CommandParameter and drops the
        /// matching page reference, so that page is not reused once its tab is gone.
        /// </summary>
        private void OnTabCloseClick(object sender, RoutedEventArgs e)
        {
            // If the sender is not a Button the chain yields null, no tab name equals it, and no
            // tab is removed.
            string tabName = (sender as Button)?.CommandParameter.ToString();
            foreach (TabItem item in this.MainTabs.Items)
            {
                if (!item.Name.Equals(tabName))
                {
                    continue;
                }
                // A tab name can match several of these titles; each title that matches clears its
                // own field.
                if (this.GetPageTitle(ViewModes.ButtonAction.Settings) == tabName)
                {
                    this.ModePanel = null;
                }
                if (this.GetPageTitle(ViewModes.ButtonAction.Wizard) == tabName)
                {
                    this.TertiaryDetail = null;
                }
                if (this.GetPageTitle(ViewModes.ButtonAction.Parameters) == tabName)
                {
                    this.MainDetail = null;
                }
                // Breaking right after Remove stops the foreach before it moves on over the
                // collection it has just changed, and it means only the first tab with that name
                // is closed.
                this.MainTabs.Items.Remove(item);
                break;
            }
            this.openTabCount--;
            // When the count of open tabs reaches zero the background image is shown again in
            // place of the tabs.
            if (this.openTabCount == 0)
            {
                this.BackgroundImage.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Keyboard shortcuts depend on the access level. At Basic access, only the wizard arrow
        /// keys can act and the function keys are ignored; at any other access level, F1 to F3 and
        /// F5 to F8 are handled.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (this.CurrentAccess == ViewModes.AccessLevel.Basic)
            {
                // The arrow keys act only when jeTovarniKlic is set and a wizard page is open.
                if (HASP.HaspInfo.jeTovarniKlic && (this.TertiaryDetail != null))
                {
                    // Keyboard.IsKeyDown reads the current key state rather than e.Key, so an
                    // arrow held down during another key press also counts.
                    if (Keyboard.IsKeyDown(Key.Right))
                    {
                        // flag stays true only if none of the three step checks below matched. For
                        // example, on a middle step that is neither of the two named steps nor the
                        // last, the wizard just advances with GoNext.
                        bool flag = true;
                        if (this.TertiaryDetail.CurrentStep == ViewModes.WIZZARD.Pripojeni_k_zarizeni)
                        {
                            this.TertiaryDetail.OnConnectClick(this.TertiaryDetail.ConnectButton, null);
                            flag = false;
                        }
                        if (this.TertiaryDetail.CurrentStep == ViewModes.WIZZARD.Diagnostika)
                        {
                            this.TertiaryDetail.OnDiagnosticsClick(this.TertiaryDetail.DiagnosticsButton, null);
                            flag = false;
                        }
                        // The checks are independent, so a step that is also the last step runs
                        // both of its handlers.
                        if (this.TertiaryDetail.IsLastStep())
                        {
                            this.TertiaryDetail.OnRunCommandClick(this.TertiaryDetail.FinishButton, null);
                            flag = false;
                        }
                        if (flag)
                        {
                            this.TertiaryDetail.GoNext();
                        }
                    }
                    if (Keyboard.IsKeyDown(Key.Left))
                    {
                        this.TertiaryDetail.GoBack();
                    }
                }
            }
            else if (e.Key == Key.F1)
            {
                // Each F1 press opens a new help window; earlier ones are not closed.
                new HelpWindow(this).Show();
            }
            else if (e.Key == Key.F2)
            {
                this.Magnifier.Visibility = Visibility.Visible;
            }
            else if (e.Key == Key.F3)
            {
                this.OpenHelp();
            }
            else if ((e.Key == Key.F5) || (e.Key == Key.F6) || (e.Key == Key.F7) || (e.Key == Key.F8))
            {
                // Each of F5 to F8 opens the connect page for its own button, as a click on that
                // button would, but without the repeat-timer bookkeeping in OnConnectClick.
                if (e.Key == Key.F5)
                {
                    this.OpenPageAsync(this.F5Button, ViewModes.ButtonAction.Connect, false);
                }
                if (e.Key == Key.F6)
                {
                    this.OpenPageAsync(this.F6Button, ViewModes.ButtonAction.Connect, false);
                }
                if (e.Key == Key.F7)
                {
                    this.OpenPageAsync(this.F7Button, ViewModes.ButtonAction.Connect, false);
                }
                if (e.Key == Key.F8)
                {
                    this.OpenPageAsync(this.F8Button, ViewModes.ButtonAction.Connect, false);
                }
            }
        }

        /// <summary>
        /// Starts an external process with DataFolder as its argument; any exception from
        /// Process.Start, such as a missing file, is shown as a message instead of being thrown on.
        /// </summary>
        internal void OpenHelp()
        {
            try
            {
                Process.Start(ResourceStrings.jj(-103276435), this.DataFolder);
            }
            catch (Exception exception)
            {
                this.ShowErrorMessage(exception.Message);
            }
        }
    }
}
