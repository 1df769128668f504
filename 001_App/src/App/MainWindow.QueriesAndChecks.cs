/*
 * Provides the main window's helper routines for the parameter grids, the SQL Server lookups,
 * address checks, opening files and folders, and feature gating by hardware key. Grid rows are
 * filled from a row-edit dialog. Every database lookup goes through RunQuery, which opens its own
 * connection, and the calling methods reshape the returned table into a list, a single value or a
 * text dump. HaspInfo key flags, the OEM_Version and the first row of SettingsTable decide which
 * controls appear and whether a downloaded configuration is written to the local configuration
 * database. Window placement and confirmation checks are marshalled onto the UI thread through the
 * application dispatcher.
 */
namespace App
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.IO;
    using System.IO.Ports;
    using System.IO.IsolatedStorage;
    using System.Linq;
    using System.Net.Sockets;
    using System.Resources;
    using System.Reflection.Emit;
    using System.Runtime.CompilerServices;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Security;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Threading;
    using System.Xml.Serialization;
    using static Telves.Comms.Core.DataFabric.PARAM;
    using static Telves.Comms.Core.Enums;
    using Microsoft.Win32;
    using System.Windows.Media.Animation;
    using CommonCore;
    using LockManager;
    using static AHoHASP.HASP;

    public sealed partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Scans the groups under the tree's first root node and returns the Nazev of the first
        /// VELICINADATA whose IDVDatabazi equals databaseId. If no node matches, it returns a fixed
        /// looked-up string, so callers always get text and never null.
        /// </summary>
        internal string GetQuantityName(TreeStructure tree, ushort databaseId)
        {
            for (int groupIndex = 0, groupCount = tree.Nodes[0].Nodes.Count; groupIndex < groupCount; groupIndex++)
            {
                // The inner loop bound comes from the group's Tag.OwnerTreeNodeStructure, but
                // nodes are read from the group's own Nodes list, so both lists must have the same
                // count.
                for (int nodeIndex = 0, nodeCount = tree.Nodes[0].Nodes[groupIndex].Tag.OwnerTreeNodeStructure.Nodes.Count; nodeIndex < nodeCount; nodeIndex++)
                {
                    bool isQuantity = tree.Nodes[0].Nodes[groupIndex].Nodes[nodeIndex].Tag is VELICINADATA;
                    if (isQuantity)
                    {
                        var idMatches = databaseId == ((VELICINADATA)tree.Nodes[0].Nodes[groupIndex].Nodes[nodeIndex].Tag).IDVDatabazi;
                        if (idMatches)
                        {
                            return ((OBJEKTCISLODATA)((VELICINADATA)tree.Nodes[0].Nodes[groupIndex].Nodes[nodeIndex].Tag)).Nazev;
                        }
                    }
                }
            }

            return StringLookup.GetString(-434671404);
        }

        /// <summary>
        /// Has an empty body, so any event wired to it has no effect.
        /// </summary>
        private void IgnoreEvent(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        /// <summary>
        /// The dialog opens modally only when AboutWindow reports isDataLoaded; otherwise the call
        /// returns without showing anything or giving any message.
        /// </summary>
        internal void OpenSettingsDialog()
        {
            var aboutWindow = new AboutWindow(this);
            if (aboutWindow.isDataLoaded)
            {
                aboutWindow.ShowDialog();
            }
        }

        /// <summary>
        /// The grid must be bound to a DataView, and for an edit its SelectedItem must be a
        /// DataRowView. If the dialog is cancelled, nothing in the table changes.
        /// </summary>
        internal void EditRow(System.Windows.Controls.DataGrid grid, bool isNewRow, bool showOptionalPanel)
        {
            var editDialog = new RowEditDialog(this,grid);
			if (showOptionalPanel)
				editDialog.OptionalPanel.Visibility = System.Windows.Visibility.Visible;
			else 
				editDialog.OptionalPanel.Visibility = System.Windows.Visibility.Collapsed;
			
			// ShowDialog returns a nullable bool, so both false and null count as a cancel.
			if (editDialog.ShowDialog() == true)
            {
                DataRow row = null;
                if (isNewRow)
                {
                    row = ((DataView)grid.ItemsSource).Table.NewRow();
                }
                else
                {
                    row = ((DataRowView)grid.SelectedItem).Row;
                }

                // Copies twelve dialog fields into twelve columns looked up by name; each of those
                // columns must exist in the bound table.
                row[StringLookup.GetString(-434694066)] = editDialog.Record.Field1;
                row[StringLookup.GetString(-434680311)] = editDialog.Record.Field2;
                row[StringLookup.GetString(-434680257)] = editDialog.Record.Field3;
                row[StringLookup.GetString(-434680245)] = editDialog.Record.Field4;
                row[StringLookup.GetString(-434680251)] = editDialog.Record.Field5;
                row[StringLookup.GetString(-434680273)] = editDialog.Record.Field6;
                row[StringLookup.GetString(-434680202)] = editDialog.Record.Field7;
                row[StringLookup.GetString(-434680231)] = editDialog.Record.Field8;
                row[StringLookup.GetString(-434680099)] = editDialog.Record.Field9;
                row[StringLookup.GetString(-434680209)] = editDialog.Record.Field10;
                row[StringLookup.GetString(-434680290)] = editDialog.Record.Field11;
                row[StringLookup.GetString(-434680119)] = editDialog.Record.Field12;

                // A new row joins the table only after all twelve columns are set, so the grid
                // never shows a half-filled row.
                if (isNewRow)
                {
                    ((DataView)grid.ItemsSource).Table.Rows.Add(row);
                }
            }
        }

        /// <summary>
        /// Walks up the visual tree one parent at a time, recursively, and starts above child, so
        /// child itself is never returned. For example, a cell element inside a DataGrid climbs
        /// through its row and presenters until the DataGrid matches. Returns null when the root is
        /// reached without a match.
        /// </summary>
        internal T FindAncestor<T>(System.Windows.DependencyObject child) where T : System.Windows.DependencyObject
        {
            DependencyObject parent = VisualTreeHelper.GetParent(child);
            if (parent == null)
                return null;
            T ancestor = parent as T;
            if (ancestor != null)
                return ancestor;
            return FindAncestor<T>(parent);
        }

        /// <summary>
        /// Builds the query from two fixed parts around the escaped station key and returns one
        /// ulong per result row, in row order. A DBNull value in the id column makes
        /// Convert.ToUInt64 throw.
        /// </summary>
        internal List<ulong> LoadIdentifiers(string stationKey)
        {
            var query = StringLookup.GetString(-434700187) + EscapeSqlLiteral(stationKey) + StringLookup.GetString(-434700149);
            var table = RunQuery(query);
            var identifiers = new List<ulong>(table.Rows.Count);
            foreach (DataRow dataRow in table.Rows)
            {
                identifiers.Add(Convert.ToUInt64(dataRow[StringLookup.GetString(-434700105)]));
            }

            return identifiers;
        }
        
        /// <summary>
        /// Returns the looked-up column of the first result row as text. When the query returns no
        /// rows, it returns a fixed looked-up string instead.
        /// </summary>
        internal string GetFirstValue(string key)
        {
            var query = StringLookup.GetString(-434700125) + EscapeSqlLiteral(key) + StringLookup.GetString(-434700149);
            var table = RunQuery(query);
            foreach (DataRow dataRow in table.Rows)
            {
                return dataRow[StringLookup.GetString(-434699812)].ToString();
            }

            return StringLookup.GetString(-434668446);
        }

        /// <summary>
        /// Appends column name, a separator, the value and a terminator for every column of every
        /// row. For example, two rows of three columns give six entries. An empty result gives
        /// string.Empty.
        /// </summary>
        internal string DumpRows(string key)
        {
            var query = StringLookup.GetString(-434699827) + EscapeSqlLiteral(key) + StringLookup.GetString(-434699605);
            var table = RunQuery(query);
            var result = string.Empty;
            foreach (DataRow dataRow in table.Rows)
            {
                foreach (System.Data.DataColumn col in table.Columns)
                {
                    result += col.ColumnName + StringLookup.GetString(-434671496) + dataRow[col].ToString() + StringLookup.GetString(-434670351);
                }
            }

            return result;
        }

        /// <summary>
        /// Doubles each single quote so that the value stays inside one quoted SQL literal; for
        /// example, ab'c becomes ab''c. A null value returns null.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// The connection string comes from KeyManager for a looked-up key. Each call opens its own
        /// connection, fills a new DataTable, and closes the connection once the fill completes.
        /// </summary>
        internal DataTable RunQuery(string query)
        {
            string connectionString = KeyManager.ClassKeyManager.GetInitString(StringLookup.GetString(-434685254));
            DataTable table = new DataTable();
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                SqlDataAdapter adapter = new SqlDataAdapter();
                adapter.SelectCommand = new SqlCommand(query, connection);

                // Gives long queries 120 seconds before the command times out, instead of the ADO.NET
                // default of 30.
                adapter.SelectCommand.CommandTimeout = 120;
                adapter.Fill(table);

                connection.Close();
            }
            return table;
        }
 
        /// <summary>
        /// True when every character passes IsPrintableAscii, so an empty string returns true; a
        /// null value throws from LINQ's All.
        /// </summary>
        public static bool IsAlphanumericText(string value)
        {
            return value.All<char>(PredicateCache.Instance.IsPrintableAscii);
        }
        
        public static bool IsIpv4Address(string address)
        {
            if (string.IsNullOrWhiteSpace(address))
            {
                return false;
            }

            var parts = address.Split('.');
            if (parts.Length != 4)
            {
                return false;
            }

            foreach (var part in parts)
            {
                if (!byte.TryParse(part, out byte octet))
                {
                    return false;
                }
            }

            return true;
        }

        public static bool IsEndpointAddress(string address)
        {
            if (string.IsNullOrWhiteSpace(address))
            {
                return false;
            }

            var parts = address.Split(':');
            if (parts.Length != 2)
            {
                return false;
            }

            var host = parts[0];
            string portText = parts[1];

            if (IsIpv4Address(host))
            {
                var isPortValid = ushort.TryParse(portText, out ushort port);

                if (isPortValid)
                {
                    return true;
                }
            }

            return false;
        }

        private void UpdateServiceButton()
        {
            // For any other OEM version the control keeps whatever visibility it already has.
            if (this.OemVersion == OEM_Version._3KK73820)
            {
                if (IsServiceAllowed(OemVersion))
                {
                    passwordsButton.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    passwordsButton.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
        }

        internal bool IsServiceAllowed(OEM_Version oemVersion)
        {
            // Returns true for every OEM version other than _3KK73820 and for any factory key
            // (jeTovarniKlic). Otherwise it comes down to the looked-up int in SettingsTable row 0
            // being 0, so that row must exist.
            if (oemVersion != OEM_Version._3KK73820 || HaspInfo.jeTovarniKlic || !HaspInfo.jeTovarniKlic && oemVersion == OEM_Version._3KK73820 && this.SettingsTable.Rows[0].Field<int>(StringLookup.GetString(-434686019)) == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Any failure to launch is reported with a fixed message, and the exception details are
        /// dropped.
        /// </summary>
        internal void OpenFileSafely(string name)
        {
            try
            {
                this.StartProcess(StringLookup.GetString(-434699498), name);
            }
            catch (System.Exception ex)
            {
                this.ShowMessage(StringLookup.GetString(-434699462));
            }
        }

        /// <summary>
        /// If the first program fails to start, it retries with a second one; an exception from the
        /// retry reaches the caller.
        /// </summary>
        internal void OpenFolderSafely(string name)
        {
            try
            {
                this.StartProcess(StringLookup.GetString(-434699265), name);
            }
            catch (System.Exception ex)
            {
                this.StartProcess(StringLookup.GetString(-434699293), name);
            }
        }

        internal void ShowLicenseWindow()
        {
            // The window is shown without blocking, and SelectLastRecord runs only after Show has
            // returned.
            var exportWindow = new ExportWindow(this);
            exportWindow.Show();
            exportWindow.SelectLastRecord();
        }

        /// <summary>
        /// Runs synchronously on the UI dispatcher. It saves the other window's restore position
        /// into the settings offsets, then centres this window over that window. For example, Left
        /// 100 and Width 800 with ActualWidth 400 give 300. Negative results are clamped to 0, so
        /// Left 50, Width 300 and ActualWidth 500 give 0. A null window does nothing.
        /// </summary>
        internal void ShowWindowOnUiThread(System.Windows.Window window)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() => 
            {

                if (window != null)
                {
                    TelvesSettings.Instance.Current.TrvSettings.Offset_X = window.RestoreBounds.Left;
                    TelvesSettings.Instance.Current.TrvSettings.Offset_Y = window.RestoreBounds.Top;

                    var left = window.RestoreBounds.Left + (window.RestoreBounds.Width - this.ActualWidth) / 2;
                    var top = window.RestoreBounds.Top + (window.RestoreBounds.Height - this.ActualHeight) / 2;

                    if (left < 0)
                        this.Left = 0;
                    else
                        this.Left = left;

                    if (top < 0)
                        this.Top = 0;
                    else
                        this.Top = top;
                }

            }));
        }

        internal string BuildStationIdentity(TreeStructure tree)
        {
            // Joins the station-name label and name with the serial-number label and text, using
            // looked-up separators.
            return (CommonCore.Properties.Resources.sIdentifikaceStanice + StringLookup.GetString(-434671496) + tree.SystemData.NazevStanice + StringLookup.GetString(-434669433) + CommonCore.Properties.Resources.sVyrobniC + StringLookup.GetString(-434671496) + tree.ConstParam.VyrobniCisloPristrojeText);
        }


        public void SaveDownload(string fileName, System.IO.MemoryStream data)
        {
            try
            {
                // Saves only with a factory key and when the looked-up settings value is not 2; in
                // any other case the download is dropped silently.
                if (HaspInfo.jeTovarniKlic && (this.SettingsTable.Rows[0].Field<int>(StringLookup.GetString(-434680132)) != 2))
                {
                    string databasePath = this.ConfigReader.DefaultName;

                    if (File.Exists(databasePath))
                    {
                        // The connection string is a fixed looked-up prefix followed by the
                        // database file path. A null data stream skips the save without any
                        // message.
                        var connectionString = StringLookup.GetString(-434692032) + databasePath;

                        if (data != null)
                        {
                            this.ConfigReader.SaveDownloadRecord(connectionString, fileName, data, this.KeyOwner);
                        }
                    }
                    else if (HaspInfo.jeQualariaKlic)
                    {
                        this.ShowMessage(StringLookup.GetString(-434699375) + databasePath);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors and a missing database file are shown only when HaspInfo reports the
                // other key flag; otherwise the failure is swallowed.
                if (HaspInfo.jeQualariaKlic)
                {
                    this.ShowMessage(ex.ToString());
                }
            }
        }

        internal System.Text.Encoding GetTextEncoding()
        {
            // Falls back to Encoding.GetEncoding(0), the system default ANSI code page on .NET
            // Framework, when no parameter tree is loaded.
            return ParamTree != null ? ParamTree.SystemData.GetEncoding() : Encoding.GetEncoding(0);
        }

        /// <summary>
        /// Strips double quotes from name and wraps it in the same looked-up string on both sides.
        /// A null name leaves only the two wrappers. Process.Start throws on failure, and the
        /// callers catch that.
        /// </summary>
        internal void StartProcess(string fileName, string name)
        {
            using (Process process = new Process())
            {
                process.StartInfo.FileName = fileName;
                process.StartInfo.Arguments = StringLookup.GetString(-434670785) + name?.Replace("\"", string.Empty) + StringLookup.GetString(-434670785);
                process.Start();
            }
        }

        /// <summary>
        /// Reverse lookup: reads the entry names from a resx file and returns the first name whose
        /// compiled string resource equals text exactly. When none matches, text itself is returned
        /// unchanged.
        /// </summary>
        internal string FindResourceKey(string text)
        {
            string resourceKey = null;
            using (System.Resources.ResXResourceReader resourceReader = new System.Resources.ResXResourceReader(StringLookup.GetString(-434699330)))
            {
                // With UseResXDataNodes set, each value comes back as a ResXDataNode, which is
                // where the entry name is read.
                resourceReader.UseResXDataNodes = true;
                System.Collections.IDictionaryEnumerator en = resourceReader.GetEnumerator();
                while (en.MoveNext())
                {
                    resourceKey = ((ResXDataNode)en.Value).Name;

                    object resource = CommonCore.Properties.Resources.ResourceManager.GetObject(resourceKey);
                    if (resource.GetType() == typeof(string))
                    {
                        if (CommonCore.Properties.Resources.ResourceManager.GetString(resourceKey) == text)
                        {
                            return resourceKey;
                        }
                    }
                }
            }

            return text;
        }

        
        internal bool ConfirmOnUiThread()
        {
            var confirmState = new CheckedFlagClosure();
            confirmState.owner = this;
            confirmState.isChecked = false;

            // Once the window is initialized it returns true without dispatching; otherwise the
            // result is whatever UpdateCheckedFlag sets, starting from false.
            if (IsInitialized)
            {
                return true;
            }
            
            // Invoke blocks until the closure has run on the UI thread, so isChecked is final when
            // it is read.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(confirmState.UpdateCheckedFlag));

            return confirmState.isChecked;
        }

        internal void UpdateAddButton(bool isVisible)
        {
            // Only ever makes the control visible. Passing false, or failing CanAddStations,
            // leaves its current visibility unchanged.
            if (isVisible && CanAddStations())
                calibrationButton.Visibility = System.Windows.Visibility.Visible;
        }

        internal bool HasExtendedAccess()
        {
            if (HaspInfo.jeQualariaKlic || (OEM_Version)HaspInfo.RoleKlic == OEM_Version._3565)
            {
                return true;
            }

            return false;
        }

        internal bool CanAddStations()
        {
            // Grants the same access as HasExtendedAccess and also allows the _3NR66650 key role.
            if (HaspInfo.jeQualariaKlic || (OEM_Version)HaspInfo.RoleKlic == OEM_Version._3565 || (OEM_Version)HaspInfo.RoleKlic == OEM_Version._3NR66650)
            {
                return true;
            }

            return false;
        }
    }
}
