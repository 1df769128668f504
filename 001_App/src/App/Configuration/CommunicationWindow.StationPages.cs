/*
 * The CommunicationWindow part saves device read results into an SQLite table, shows stored
 * station pages and value panels, runs the page grid's navigation buttons, and reads the window's
 * input controls for code running on other threads. SaveReadData updates the row whose serial
 * number matches and raises its count, or inserts a new row with count 1. A read without a usable
 * tree structure goes to Client.SaveDownloadState instead. OpenStoredPage and BuildValuePanel
 * decode a Base64 column from the same looked-up table, using the station's Nastenka_ID as the row
 * index. The Get* helpers and IsDeviceReady preset a field on a small holder object, run the
 * holder's method through Application.Current.Dispatcher.Invoke, and return that field.
 */
namespace App.Configuration
{
    using Microsoft.Win32;
    using System;
    using System.Data;
    using System.Data.SQLite;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;
    using Telves.Comms.Core;
    using Telves.Comms.Core.Devices;
    using Telves.Comms.Core.Drivers;
    using static Telves.Comms.Core.Drivers.ElgasII;
    using static Telves.Comms.Core.Enums;
    using Telves.Comms.Core.DataFabric;
    using static Telves.Comms.Core.DataFabric.PARAM;
    using Telves.Comms.Driver;
    using KeyManager;
    using System.Collections.Generic;
    using System.Text;

    public sealed partial class CommunicationWindow : Window
    {
        public void SaveReadData(string dataPath, structReadData readData, RecordEntity record)
        {
            // CreateDirectory does nothing when the folder already exists, so this line is
            // harmless on repeated saves.
            System.IO.Directory.CreateDirectory(Client.DirectoryPath);
            // Only reads that carry a tree structure with a nonzero Typ are written to the table;
            // every other read falls through to the else branch further down.
            if (readData.souborDT != null && readData.souborDT.treeStructure != null && readData.souborDT.treeStructure.ConstParam.Typ != 0)
            {
                TreeStructure treeStructure = readData.souborDT.treeStructure;
                // The connection is opened here and closed at the end of this branch, after either
                // the update or the insert has run.
                SQLiteConnection con = this.Client.OpenConnection(dataPath);
                con.Open();
                // This statement runs on every structured save, before the table check below; its
                // text comes from TextLookup.
                string cmdText = TextLookup.GetString(-103245556);
                SQLiteCommand query = new SQLiteCommand(cmdText, con);
                query.ExecuteNonQuery();
                // If the table does not exist, nothing is written and the branch goes straight to
                // closing the connection.
                if (Client.TableExists(dataPath, TextLookup.GetString(-103266786)))
                {
                    System.Data.DataTable db = this.Client.ReadTable(dataPath, TextLookup.GetString(-103266786));
                    bool flag = false;
                    if (db.Rows.Count > 0)
                    {
                        // Rows are matched by comparing column 2 with the device serial number
                        // text; only the first matching row is updated, because of the break.
                        for (int row_i = 0; row_i < db.Rows.Count; row_i++)
                        {
                            if (treeStructure.ConstParam.VyrobniCisloPristrojeText == db.Rows[row_i].ItemArray[2].ToString())
                            {
                                // Column 7 holds the stored count and is cast straight to int.
                                int COUNT = (int)db.Rows[row_i].ItemArray[7];
                                // RSTAT reads keep the stored count and every other read adds one:
                                // a stored 3 stays 3 for RSTAT and becomes 4 otherwise.
                                if (record.FirstText != COMMAND.RSTAT.ToString())
                                {
                                    COUNT++;
                                }
                                // The values go as parameters, so the looked-up texts lose the quotes around them.
                                string text2 = TextLookup.GetString(-103244252).TrimEnd('\'') + "@p0" + TextLookup.GetString(-103244269).Trim('\'') + "@p1" + TextLookup.GetString(-103244166).Trim('\'') + "@p2" + TextLookup.GetString(-103244220).Trim('\'') + "@p3" + TextLookup.GetString(-103243860).Trim('\'') + "@p4" + TextLookup.GetString(-103243893).Trim('\'') + "@p5" + TextLookup.GetString(-103243885).Trim('\'') + "@p6" + TextLookup.GetString(-103243780).Trim('\'') + "@p7" + TextLookup.GetString(-103243838).Trim('\'') + "@p8" + TextLookup.GetString(-103243990).Trim('\'') + "@p9" + TextLookup.GetString(-103248769).Trim('\'') + "@p10" + TextLookup.GetString(-103248660).TrimStart('\'');
                                // The command carries eleven parameters; @p10 repeats the serial
                                // number after the ten value parameters.
                                query = new SQLiteCommand(text2, con);
                                query.Parameters.AddWithValue("@p0", System.DateTime.Now.ToString());
                                query.Parameters.AddWithValue("@p1", treeStructure.SystemData.NazevStanice);
                                query.Parameters.AddWithValue("@p2", treeStructure.ConstParam.VyrobniCisloPristrojeText);
                                query.Parameters.AddWithValue("@p3", ((byte)treeStructure.ConstParam.Typ).ToString());
                                // The constant parameters, the whole tree, the record and the file
                                // stream are each serialized and stored as Base64 text.
                                query.Parameters.AddWithValue("@p4", System.Convert.ToBase64String(treeStructure.ConstParam.Serialize().ToArray()));
                                query.Parameters.AddWithValue("@p5", System.Convert.ToBase64String(treeStructure.Serialize().ToArray()));
                                query.Parameters.AddWithValue("@p6", treeStructure.ConstParam.CRCPARAMETRU.ToString());
                                query.Parameters.AddWithValue("@p7", COUNT.ToString());
                                query.Parameters.AddWithValue("@p8", System.Convert.ToBase64String(record.Serialize().ToArray()));
                                // The update stores souborDT.streamDtFile in @p9, while the insert
                                // further down stores readData.memoryStream there.
                                query.Parameters.AddWithValue("@p9", System.Convert.ToBase64String(readData.souborDT.streamDtFile.ToArray()));
                                query.Parameters.AddWithValue("@p10", treeStructure.ConstParam.VyrobniCisloPristrojeText);
                                query.ExecuteNonQuery();
                                flag = true;
                                break;
                            }
                        }
                    }
                    // Reached when the table is empty or no row had the serial number, so a new
                    // row is inserted.
                    if (!flag)
                    {
                        // The same looked-up separator sits between every pair of placeholders,
                        // and the leading and trailing pieces lose their quote on one side only,
                        // as in the update text.
                        string values = TextLookup.GetString(-103243984).TrimEnd('\'') + "@p0" + TextLookup.GetString(-103232819).Trim('\'') + "@p1" + TextLookup.GetString(-103232819).Trim('\'') + "@p2" + TextLookup.GetString(-103232819).Trim('\'') + "@p3" + TextLookup.GetString(-103232819).Trim('\'') + "@p4" + TextLookup.GetString(-103232819).Trim('\'') + "@p5" + TextLookup.GetString(-103232819).Trim('\'') + "@p6" + TextLookup.GetString(-103232819).Trim('\'') + "@p7" + TextLookup.GetString(-103232819).Trim('\'') + "@p8" + TextLookup.GetString(-103232819).Trim('\'') + "@p9" + TextLookup.GetString(-103249884).TrimStart('\'');
                        // The values part is wrapped by two more looked-up texts to form the whole
                        // insert statement.
                        string text = TextLookup.GetString(-103244544) + values + TextLookup.GetString(-103244537);
                        query = new SQLiteCommand(text, con);
                        query.Parameters.AddWithValue("@p0", System.DateTime.Now.ToString());
                        query.Parameters.AddWithValue("@p1", treeStructure.SystemData.NazevStanice);
                        query.Parameters.AddWithValue("@p2", treeStructure.ConstParam.VyrobniCisloPristrojeText);
                        query.Parameters.AddWithValue("@p3", ((byte)treeStructure.ConstParam.Typ).ToString());
                        query.Parameters.AddWithValue("@p4", System.Convert.ToBase64String(treeStructure.ConstParam.Serialize().ToArray()));
                        query.Parameters.AddWithValue("@p5", System.Convert.ToBase64String(treeStructure.Serialize().ToArray()));
                        query.Parameters.AddWithValue("@p6", treeStructure.ConstParam.CRCPARAMETRU.ToString());
                        // A new row always starts its count at 1, whether or not the command was
                        // RSTAT.
                        query.Parameters.AddWithValue("@p7", 1.ToString());
                        query.Parameters.AddWithValue("@p8", System.Convert.ToBase64String(record.Serialize().ToArray()));
                        query.Parameters.AddWithValue("@p9", System.Convert.ToBase64String(readData.memoryStream.ToArray()));
                        query.ExecuteNonQuery();
                    }
                }
                con.Close();
            }
            else if (record.FifthText != string.Empty)
            {
                // Reached when souborDT or its tree is null or Typ is 0; if FifthText is empty,
                // nothing is saved at all.
                Client.SaveDownloadState(record, dataPath, record.FifthText);
            }
        }

        /// <summary>
        /// stanice_CS serves as the database path; if the looked-up table is missing, only a log
        /// message is shown.
        /// </summary>
        internal void OpenStoredPage(StationTile station)
        {
            if (Client.TableExists(station.stanice_CS, TextLookup.GetString(-103266786)))
            {
                System.Data.DataTable db = Client.ReadTable(station.stanice_CS, TextLookup.GetString(-103266786));
                ArchiveWindow archiveWindow = new ArchiveWindow(this.AppState);
                // Nastenka_ID is used as a row position, not a key, and the column is found by its
                // looked-up name through Columns.IndexOf.
                archiveWindow.contentStream = new MemoryStream(System.Convert.FromBase64String((string)db.Rows[station.Nastenka_ID].ItemArray[db.Columns.IndexOf(TextLookup.GetString(-103244575))]));
                // The archive window is shown only when its content loads; otherwise the method
                // returns without any message.
                if (archiveWindow.TryLoadContent(archiveWindow.contentStream))
                {
                    // isStopped is set before ShowDialog, which blocks until the user closes the
                    // archive window.
                    archiveWindow.isStopped = true;
                    archiveWindow.ShowDialog();
                }
                return;
            }
            this.AppState.ShowLogMessage(CommonCore.Properties.Resources.sNeobsahujeData);
        }

        internal void OpenPageEditor(StationTile station)
        {
            if (Client.TableExists(station.stanice_CS, TextLookup.GetString(-103266786)))
            {
                Client.ReadTable(station.stanice_CS, TextLookup.GetString(-103266786));
                // The file selector is pointed at the station's archive path and shown modally; it
                // opens only when the table exists.
                FileSelectWindow fileSelectWindow = new FileSelectWindow(this.AppState);
                fileSelectWindow.SetArchivePath(station.stanice_CS);
                fileSelectWindow.CloseAfterOpen = true;
                fileSelectWindow.ShowDialog();
                return;
            }
            this.AppState.ShowLogMessage(CommonCore.Properties.Resources.sNeobsahujeData);
        }

        /// <summary>
        /// The panel always comes back, even when the table is missing or decoding fails, holding
        /// whatever was added before that point.
        /// </summary>
        internal StackPanel BuildValuePanel(StationTile station)
        {
            StackPanel stackPanel = new StackPanel();
            BrushConverter brushConverter = new BrushConverter();
            // The background brush is parsed from a looked-up color string by BrushConverter.
            stackPanel.Background = (Brush)brushConverter.ConvertFromString(TextLookup.GetString(-103274623));
            string text = this.BuildDataPath(station.Serial_number);
            // The time range is built from the RCAS subcommand name and the station's data path
            // built from its serial number.
            Cas_Od_Do cas_Od_Do = this.AppState.CreateTimeRange(this.AppState.GetSubCommandName(SUB_COMMAND.RCAS), text);
            // A year of 1900 or earlier counts as no date, so a default DateTime, whose year is 1,
            // adds no heading label.
            if (cas_Od_Do.casOd.Year > 1900)
            {
                Label label = new Label();
                label.FontSize = 20.0;
                label.FontWeight = FontWeights.Bold;
                label.Content = CommonCore.Properties.Resources.sArchivDatovy + TextLookup.GetString(-103268089) + cas_Od_Do.casOd.ToString(string.Empty);
                stackPanel.Children.Add(label);
            }
            // The empty catch means a missing column, a bad Base64 string or a failed decode ends
            // the value list quietly instead of raising.
            try
            {
                if (this.Client.TableExists(station.stanice_CS, TextLookup.GetString(-103266786)))
                {
                    System.Data.DataTable db = this.Client.ReadTable(station.stanice_CS, TextLookup.GetString(-103266786));
                    MemoryStream input = new MemoryStream(System.Convert.FromBase64String((string)db.Rows[station.Nastenka_ID].ItemArray[db.Columns.IndexOf(TextLookup.GetString(-103244575))]));
                    ContentDT contentDT = new ContentDT(input, true);
                    _ = contentDT.treeStructure;
                    // The displayed values come from an ActualStructure made from the decoded
                    // content, not from the raw tree.
                    ActualStructure treeStructure = ActualStructure.CreateActualStructureFromContentDT(contentDT, false);
                    foreach (ActualNodeStructure node_ in treeStructure.Nodes)
                    {
                        StackPanel stackPanel2 = new StackPanel();
                        stackPanel2.Orientation = System.Windows.Controls.Orientation.Horizontal;
                        // Only T35 and Z21 nodes get a mark, value and unit label, with widths 80,
                        // 120 and 80.
                        if (Enums.In<TYP>(node_.Velicina.Typ, new TYP[]
                        {
                        TYP.T35,
                        TYP.Z21
                        }))
                        {
                            Label label2 = new Label();
                            label2.Content = node_.Mark;
                            label2.FontSize = 14.0;
                            label2.Margin = new Thickness(10.0, 10.0, 10.0, 10.0);
                            label2.Width = 80.0;
                            Label label3 = new Label();
                            label3.Content = node_.ValueString;
                            label3.FontSize = 14.0;
                            label3.Margin = new Thickness(10.0, 10.0, 10.0, 10.0);
                            label3.Width = 120.0;
                            Label label4 = new Label();
                            label4.Content = node_.Unit;
                            label4.FontSize = 14.0;
                            label4.Margin = new Thickness(10.0, 10.0, 10.0, 10.0);
                            label4.Width = 80.0;
                            stackPanel2.Children.Add(label2);
                            stackPanel2.Children.Add(label3);
                            stackPanel2.Children.Add(label4);
                        }
                        // Every node adds its row panel, so nodes of other types leave empty
                        // horizontal panels in the list.
                        stackPanel.Children.Add(stackPanel2);
                    }
                }
            }
            catch
            {
            }
            return stackPanel;
        }

        /// <summary>
        /// One handler serves all navigation buttons and tells them apart by sender; Prev stops at
        /// the first row and Next stops at the last.
        /// </summary>
        private void OnPageNavigate(object sender, System.Windows.RoutedEventArgs e)
        {
            if (sender == this.FirstButton)
            {
                this.PageGrid.SelectedIndex = 0;
            }
            if (sender == this.PrevButton && this.PageGrid.SelectedIndex > 0)
            {
                this.PageGrid.SelectedIndex--;
            }
            if (sender == this.NextButton && this.PageGrid.SelectedIndex != this.PageGrid.Items.Count - 1)
            {
                this.PageGrid.SelectedIndex++;
            }
            if (sender == this.LastButton)
            {
                // With an empty grid this sets -1, which in WPF means no selection.
                this.PageGrid.SelectedIndex = this.PageGrid.Items.Count - 1;
            }
            if (sender == this.DeleteButton)
            {
                // The grid must keep at least one row, so deleting the last one shows an error
                // instead.
                if (this.PageGrid.Items.Count > 1)
                {
                    int selectedIndex = this.PageGrid.SelectedIndex;
                    if (selectedIndex < 0)
                    {
                        return;
                    }
                    this.AppState.ParameterTable.Rows.Remove(((DataRowView)this.PageGrid.SelectedItem).Row);
                    // The grid is rebound to a new DataView over the changed table, and the table
                    // is saved before the selection is restored.
                    this.PageGrid.ItemsSource = new DataView(this.AppState.ParameterTable);
                    this.SaveTableXml();
                    // The selection moves to the previous row, or stays at 0 when the first row
                    // was deleted: removing row 3 selects row 2, and removing row 0 selects the
                    // new row 0.
                    if (selectedIndex == 0)
                    {
                        this.PageGrid.SelectedIndex = selectedIndex;
                    }
                    else
                    {
                        this.PageGrid.SelectedIndex = selectedIndex - 1;
                    }
                }
                else
                {
                    this.AppState.ShowErrorMessage(CommonCore.Properties.Resources.sNelzeSRadek);
                }
            }
            if (sender == this.AddButton)
            {
                // After the row editor returns, the last grid item is selected and the table is
                // saved.
                this.AppState.EditDataRow(this.PageGrid, true, true);
                this.PageGrid.SelectedIndex = this.PageGrid.Items.Count - 1;
                this.SaveTableXml();
            }
        }
        private void OnDialogClosed(object sender, System.EventArgs e)
        {
            // Clearing the reference when the dialog closes lets the app see that no license
            // window is open.
            this.AppState.LicenseWindowInstance = null;
        }
        /// <summary>
        /// Dispatcher.Invoke runs the holder's method on the UI thread and waits for it, so
        /// SelectedCommand is final when it is returned; RM_ZAKLAD is the preset value.
        /// </summary>
        internal COMMAND GetCommand()
        {
            CommandSelector selection = new CommandSelector();
            selection.OwnerWindow = this;
            selection.SelectedCommand = COMMAND.RM_ZAKLAD;
            Application.Current.Dispatcher.Invoke(new Action(selection.ReadSelectedCommand));
            return selection.SelectedCommand;
        }

        /// <summary>
        /// Works like GetCommand, with RPAR as the preset subcommand.
        /// </summary>
        internal SUB_COMMAND GetSubCommand()
        {
            SubCommandReader reader = new SubCommandReader();
            reader.owner = this;
            reader.subCommand = SUB_COMMAND.RPAR;
            Application.Current.Dispatcher.Invoke(new Action(reader.ReadSubCommand));
            return reader.subCommand;
        }

        /// <summary>
        /// Indices 0 to 8 map, in order, to nine PROTOCOLS members; any other index, including -1
        /// for no selection, gives the same result as index 0.
        /// </summary>
        internal PROTOCOLS GetProtocol()
        {
            SelectedIndexCapture capture = new SelectedIndexCapture();
            capture.owner = this;
            capture.selectedIndex = 0;
            Application.Current.Dispatcher.Invoke(new Action(capture.CaptureSelection));
            if (capture.selectedIndex == 0)
            {
                return PROTOCOLS.ELGAS;
            }
            if (capture.selectedIndex == 1)
            {
                return PROTOCOLS.ELGAS_SCOM;
            }
            if (capture.selectedIndex == 2)
            {
                return PROTOCOLS.ELGAS_II;
            }
            if (capture.selectedIndex == 3)
            {
                return PROTOCOLS.ELGAS_SCHT;
            }
            if (capture.selectedIndex == 4)
            {
                return PROTOCOLS.ELGAS_SCHT_GPRS_NORM;
            }
            if (capture.selectedIndex == 5)
            {
                return PROTOCOLS.ELSER_PCOM;
            }
            if (capture.selectedIndex == 6)
            {
                return PROTOCOLS.ELSER_PCOM_GPRS_NORM;
            }
            if (capture.selectedIndex == 7)
            {
                return PROTOCOLS.GAMA;
            }
            if (capture.selectedIndex == 8)
            {
                return PROTOCOLS.ELSTER;
            }
            return PROTOCOLS.ELGAS;
        }

        /// <summary>
        /// Returns the value the parser leaves behind, 0 when it sets nothing.
        /// </summary>
        internal ushort GetNodeAddress()
        {
            UShortInputParser parser = new UShortInputParser();
            parser.owner = this;
            parser.value = 0;
            Application.Current.Dispatcher.Invoke(new Action(parser.ParseValue));
            return parser.value;
        }

        /// <summary>
        /// Works like GetNodeAddress but yields a byte, with 0 as the preset value.
        /// </summary>
        internal byte GetDeviceId()
        {
            ByteInputParser parser = new ByteInputParser();
            parser.owner = this;
            parser.value = 0;
            Application.Current.Dispatcher.Invoke(new Action(parser.ParseByte));
            return parser.value;
        }

        /// <summary>
        /// The dialog opens in the app's data folder with a looked-up filter; on confirm the full
        /// path is shown and its tooltip comes from CreateErrorBanner.
        /// </summary>
        private void OnBrowseFile(object sender, System.Windows.RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = AppState.DataFolder;
            openFileDialog.Filter = TextLookup.GetString(-103259879);
            bool? flag = openFileDialog.ShowDialog();
            if (flag.GetValueOrDefault() && flag != null)
            {
                string fullPath = System.IO.Path.GetFullPath(openFileDialog.FileName);
                this.FilePathLabel.Content = fullPath;
                this.FilePathLabel.ToolTip = this.AppState.CreateErrorBanner(fullPath);
            }
        }

        private void OnCommandSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.UpdateFieldVisibility();
        }

        /// <summary>
        /// Every optional field is collapsed first and then revealed for the selected command, so a
        /// command with no extra field leaves all three hidden.
        /// </summary>
        internal void UpdateFieldVisibility()
        {
            this.FilePanel.Visibility = Visibility.Collapsed;
            this.ArgumentCombo.Visibility = Visibility.Collapsed;
            this.DateRangePanel.Visibility = Visibility.Collapsed;
            if (this.CommandCombo.SelectedItem != null)
            {
                // Each combo item's Tag holds its COMMAND value.
                if ((COMMAND)((ComboBoxItem)this.CommandCombo.SelectedItem).Tag == COMMAND.NORMFL)
                {
                    this.FilePanel.Visibility = Visibility.Visible;
                }
                if ((COMMAND)((ComboBoxItem)this.CommandCombo.SelectedItem).Tag == COMMAND.RSTAT)
                {
                    this.ArgumentCombo.Visibility = Visibility.Visible;
                }
                // When the config file is missing, HasConfigFile logs one message and this line
                // shows a second one.
                if ((COMMAND)((ComboBoxItem)this.CommandCombo.SelectedItem).Tag == COMMAND.UPLOAD_WM18_NS && !this.HasConfigFile())
                {
                    this.AppState.ShowLogMessage(TextLookup.GetString(-103244559));
                }
                if ((COMMAND)((ComboBoxItem)this.CommandCombo.SelectedItem).Tag == COMMAND.INSTALL_WM18_NS)
                {
                    this.DateRangePanel.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Four looked-up names each map to their own display text; any other name, including null,
        /// gets one default text.
        /// </summary>
        internal string GetDisplayName(string name)
        {
            if (name == TextLookup.GetString(-103244780))
            {
                return TextLookup.GetString(-103244690);
            }
            if (name == TextLookup.GetString(-103244678))
            {
                return TextLookup.GetString(-103247293);
            }
            if (name == TextLookup.GetString(-103244684))
            {
                return TextLookup.GetString(-103266089);
            }
            if (name == TextLookup.GetString(-103244722))
            {
                return TextLookup.GetString(-103244712);
            }
            return TextLookup.GetString(-103244373);
        }

        private void OnArchiveChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            this.UpdateArchiveVisibility();
        }
        internal string BuildDataPath(string serialNumber)
        {
            // No separator is inserted, so the join depends on DirectoryPath ending with one; the
            // looked-up suffix follows the serial number.
            return this.Client.DirectoryPath + serialNumber + TextLookup.GetString(-103244356);
        }

        /// <summary>
        /// The archive check box shows only while the toggle is on, and the content shows only when
        /// both are checked; a null IsChecked counts as unchecked.
        /// </summary>
        internal void UpdateArchiveVisibility()
        {
            this.ArchiveCheck.Visibility = Visibility.Collapsed;
            this.ArchiveContent.Visibility = Visibility.Collapsed;
            if (this.ArchiveToggle.IsChecked == true)
            {
                this.ArchiveCheck.Visibility = Visibility.Visible;
                if (this.ArchiveCheck.IsChecked == true)
                {
                    this.ArchiveContent.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// The step update reaches the UI only when FindRecord finds the station, and Invoke waits
        /// for it to finish.
        /// </summary>
        internal void NotifyValueChanged(uint stationId, string stationName, uint step)
        {
            StationStepUpdate update = new StationStepUpdate();
            update.StationName = stationName;
            update.StationId = stationId;
            update.Step = step;
            update.Station = this.FindRecord(update.StationId);
            if (update.Station != null)
            {
                Application.Current.Dispatcher.Invoke(new Action(update.UpdateStationStep));
            }
        }

        internal void ExecuteDeviceCommand(string serialNumber)
        {
            CommandSelector selector = new CommandSelector();
            selector.OwnerWindow = this;
            // The working path is built from the serial number between two looked-up texts and
            // resolved through dejCestaPlocha.
            string text = CommonCore.CommonParam.dejCestaPlocha(TextLookup.GetString(-103244307) + serialNumber + TextLookup.GetString(-103244302));
            // The driver settings use looked-up keys with fixed values: address 0, id 0, the ELGAS
            // protocol, key settings and the user request callback.
            Dictionary<string, object> config = new Dictionary<string, object>
            {
                {
                TextLookup.GetString(-103276702),
                (ushort)0
            },
            {
                TextLookup.GetString(-103276688),
                (byte)0
            },
            {
                TextLookup.GetString(-103253126),
                PROTOCOLS.ELGAS
            },
            {
                TextLookup.GetString(-103277389),
                EnumKey.ECCE_910_C0F23F9A
            },
            {
                TextLookup.GetString(-103277367),
                EnumSourcePasswordsKeys.KeyModel
            },
            {
                TextLookup.GetString(-103277353),
                EnumSourcePasswordsKeys.KeyModel
            },
            {
                TextLookup.GetString(-103253220),
                TextLookup.GetString(-103283029)
            },
            {
                TextLookup.GetString(-103277085),
                text
            },
            {
                TextLookup.GetString(-103277147),
                new UserRequest(OnUserRequest)
            }
        };
            // The cast throws InvalidCastException if Create returns a driver of another type.
            ElgasIIDriver be_dri = (ElgasIIDriver)new DriverBase().Create(config);
            selector.SelectedCommand = COMMAND.RM_ZAKLAD;
            structReadData sr = default(structReadData);
            Application.Current.Dispatcher.Invoke(new Action(selector.ReadSelectedCommand));
            // Only NORMFL and RPAR run an operation; for any other command sr stays default, so
            // SaveReadData finds no souborDT and skips the table.
            if (selector.SelectedCommand == COMMAND.NORMFL)
            {
                // NORMFL gets the working path plus a looked-up suffix as its single argument.
                sr = be_dri.ExecuteOperation(selector.SelectedCommand, SUB_COMMAND.RPAR, new object[]
                {
                text + TextLookup.GetString(-103244337)
                });
            }
            if (selector.SelectedCommand == COMMAND.RPAR)
            {
                sr = be_dri.ExecuteOperation(selector.SelectedCommand, SUB_COMMAND.RPAR, null);
            }
            // Only FirstText is set, so SaveReadData can tell RSTAT reads apart when it updates
            // the count.
            RecordEntity LogAPIParameters = new RecordEntity();
            LogAPIParameters.FirstText = selector.SelectedCommand.ToString();
            // The save path is a looked-up prefix followed by the station's data path.
            this.SaveReadData(TextLookup.GetString(-103282520) + this.BuildDataPath(serialNumber), sr, LogAPIParameters);
        }

        private void OnGridMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The visual tree is walked up from the clicked element, so a click on any cell inside
            // a row finds that row.
            DependencyObject parent = e.OriginalSource as DependencyObject;
            DataGridRow dataGridRow = this.AppState.FindVisualAncestor<DataGridRow>(parent);
            if (dataGridRow != null)
            {
                this.AppState.EditDataRow(this.PageGrid, false, true);
                this.SaveTableXml();
                return;
            }
            // Clicks outside a row are marked handled so they go no further.
            e.Handled = true;
        }
        /// <summary>
        /// Returns the first element that TypeFilter.Matches accepts for the given type, or null
        /// when nothing matches.
        /// </summary>
        internal OBJEKTDATA FindObjectData(TreeStructure structure, TYP type)
        {
            TypeFilter filter = new TypeFilter();
            filter.typeToMatch = type;
            foreach (ZARIZENIDATA zarizenidata in structure.ListOfAll(filter.Matches))
            {
                return zarizenidata;
            }
            return null;
        }

        /// <summary>
        /// The handler's Confirmed flag is preset to false and read after the synchronous
        /// dispatcher call returns.
        /// </summary>
        internal bool IsDeviceReady()
        {
            CheckConfirmationHandler handler = new CheckConfirmationHandler();
            handler.OwnerWindow = this;
            handler.Confirmed = false;
            Application.Current.Dispatcher.Invoke(new Action(handler.CheckConfirmation));
            return handler.Confirmed;
        }

        public void RefreshUi()
        {
            // IncrementCallers runs on the UI thread, and the call waits until it has finished.
            Application.Current.Dispatcher.Invoke(new Action(this.IncrementCallers));
        }

        public void ClearUi()
        {
            // The counterpart of RefreshUi: it runs DecrementCallers on the UI thread and waits.
            Application.Current.Dispatcher.Invoke(new Action(this.DecrementCallers));
        }


        internal bool HasConfigFile()
        {
            // When the file is missing, a looked-up message is appended to the log with an empty
            // second argument before returning false.
            if (!System.IO.File.Exists(this.configPath))
            {
                this.AppendLog(TextLookup.GetString(-103244523), string.Empty);
                return false;
            }
            return true;
        }
    }
}
