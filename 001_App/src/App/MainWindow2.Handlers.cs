/*
 * Supports a WPF window for metering-device setup. UI handlers edit the rows of the host's
 * schedule table and save them to XML after each change, switch panels on or off as the command or
 * mode changes, and stop the window from closing while work is running. The internal Get methods
 * read control values through the dispatcher, so code off the UI thread gets the current command,
 * sub-command, protocol, port and address. Station archive data is read from a Base64 cell in a
 * settings table and shown either in a read-only dialog or as labelled rows in a panel.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Win32;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Drivers.ElgasII;

namespace App
{
    public sealed partial class MainWindow2 : Window
    {
        /// <summary>
        /// Shows the stored record only if it exists: the row is picked by station.Nastenka_ID, the
        /// column by its looked-up name, and the cell is Base64-decoded into a stream. The dialog
        /// opens only when LoadContent accepts that stream and closes once its parameters are
        /// opened; a missing record shows a message instead.
        /// </summary>
        internal void OpenRecordDialog(StationPanel station)
        {
            if (Settings.RecordExists(station.stanice_CS, StringLookup.Get(-434670080)))
            {
                DataTable table = Settings.QueryTable(station.stanice_CS, StringLookup.Get(-434670080));
                ArchiveWindow3 window = new ArchiveWindow3(host);
                window.contentStream = new MemoryStream(Convert.FromBase64String((string)table.Rows[station.Nastenka_ID].ItemArray[table.Columns.IndexOf(StringLookup.Get(-434660046))]));

                if (window.LoadContent(window.contentStream))
                {
                    window.stayOpen = false;
                    window.ShowDialog();
                }
            }
            else
                host.ShowMessage(CommonCore.Properties.Resources.sNeobsahujeData);
        }

        /// <summary>
        /// Uses the same existence check as OpenRecordDialog but loads the editor from
        /// station.stanice_CS through LoadFile rather than from the decoded cell, then shows it;
        /// it closes once its parameters are opened.
        /// </summary>
        internal void OpenRecordEditor(StationPanel station)
        {
            if (Settings.RecordExists(station.stanice_CS, StringLookup.Get(-434670080)))
            {
                Settings.QueryTable(station.stanice_CS, StringLookup.Get(-434670080));
                ArchiveWindow2 window = new ArchiveWindow2(host);
                window.LoadFile(station.stanice_CS);
                window.closeAfterOpen = true;
                window.ShowDialog();
            }
            else
                host.ShowMessage(CommonCore.Properties.Resources.sNeobsahujeData);
        }

        /// <summary>
        /// Builds a panel that opens with a title only when the archive's start time has a year
        /// after 1900, followed by one row per node of the decoded record.
        /// </summary>
        internal StackPanel BuildDataPanel(StationPanel station)
        {
            StackPanel panel = new StackPanel();
            BrushConverter converter = new BrushConverter();
            panel.Background = (Brush)converter.ConvertFromString(StringLookup.Get(-434693191));

            // The archive path is built from the serial number, so stations with equal serial
            // numbers read the same file.
            string path = BuildFilePath(station.Serial_number);
            TimeRange range = host.GetReadingDates(host.GetSubCommandName(SUB_COMMAND.ReadDataArchive), path);

            if (range.casOd.Year > 1900)
            {
                Label title = new Label();
                title.FontSize = 20;
                title.FontWeight = FontWeights.Bold;
                title.Content = CommonCore.Properties.Resources.sArchivDatovy + StringLookup.Get(-434671531) + range.casOd.ToString(string.Empty);
                panel.Children.Add(title);
            }

            // An exception anywhere in decoding or building rows is caught and ignored, so the
            // panel is returned with the title and whatever rows were already added.
            try
            {
                if (Settings.RecordExists(station.stanice_CS, StringLookup.Get(-434670080)))
                {
                    DataTable table = Settings.QueryTable(station.stanice_CS, StringLookup.Get(-434670080));
                    MemoryStream stream = new MemoryStream(Convert.FromBase64String((string)table.Rows[station.Nastenka_ID].ItemArray[table.Columns.IndexOf(StringLookup.Get(-434660046))]));
                    ContentDT content = new ContentDT(stream, true);
                    _ = content.treeStructure;
                    PARAM.ActualStructure structure = PARAM.CreateActualStructureFromContentDT(content, false);

                    foreach (PARAM.ActualNodeStructure node in structure.Nodes)
                    {
                        StackPanel row = new StackPanel();
                        row.Orientation = Orientation.Horizontal;

                        // Only Analog and Counter nodes get mark, value and unit labels; other
                        // nodes still add an empty horizontal row to the panel.
                        if (Enums.In<Enums.TYP>(((PARAM.OBJEKTDATA)node.Velicina).Typ, new Enums.TYP[] { Enums.TYP.Analog, Enums.TYP.Counter }))
                        {
                            Label mark = new Label();
                            mark.Content = node.Mark;
                            mark.FontSize = 14;
                            mark.Margin = new Thickness(10, 10, 10, 10);
                            mark.Width = 80;

                            Label value = new Label();
                            value.Content = node.ValueString;
                            value.FontSize = 14;
                            value.Margin = new Thickness(10, 10, 10, 10);
                            value.Width = 120;

                            Label unit = new Label();
                            unit.Content = node.Unit;
                            unit.FontSize = 14;
                            unit.Margin = new Thickness(10, 10, 10, 10);
                            unit.Width = 80;

                            row.Children.Add(mark);
                            row.Children.Add(value);
                            row.Children.Add(unit);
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

        /// <summary>
        /// One handler serves every navigation button and tells them apart by comparing the sender.
        /// </summary>
        private void OnNavigationClick(object sender, RoutedEventArgs e)
        {
            if (sender == FirstButton)
                MainDataGrid.SelectedIndex = 0;

            // Moving back stops at the first row and moving forward stops at the last, so the
            // index never steps past either end.
            if (sender == SecondButton && MainDataGrid.SelectedIndex > 0)
                MainDataGrid.SelectedIndex -= 1;

            if (sender == NextButton2 && MainDataGrid.SelectedIndex != MainDataGrid.Items.Count - 1)
                MainDataGrid.SelectedIndex += 1;

            if (sender == ClearButton)
                MainDataGrid.SelectedIndex = MainDataGrid.Items.Count - 1;

            if (sender == DeleteButton)
            {
                // At least one row always stays in the table; deleting the only row shows a
                // warning instead.
                if (MainDataGrid.Items.Count > 1)
                {
                    // The index is kept before removal because rebuilding ItemsSource with a new
                    // DataView resets the selection. Example: deleting row 3 selects row 2;
                    // deleting row 0 selects the new row 0.
                    int Q = MainDataGrid.SelectedIndex;
                    if (Q < 0)
                        return;

                    host.ProtocolTable.Rows.Remove(((DataRowView)MainDataGrid.SelectedItem).Row);

                    MainDataGrid.ItemsSource = new DataView(host.ProtocolTable);

                    SaveTableToXml();

                    if (Q == 0)
                        MainDataGrid.SelectedIndex = Q;
                    else
                        MainDataGrid.SelectedIndex = Q - 1;
                }
                else
                    host.ShowError(CommonCore.Properties.Resources.sNelzeSRadek);
            }

            // After the new row is edited in, the selection moves to the last row and the table is
            // saved.
            if (sender == LastButton)
            {
                host.EditRow(MainDataGrid, true, true);

                MainDataGrid.SelectedIndex = MainDataGrid.Items.Count - 1;

                SaveTableToXml();
            }
        }

        private void OnWindowClosed(object sender, EventArgs e)
        {
            // Drops the host's reference to this window once it has closed.
            host.ExpiryWindow = null;
        }

        /// <summary>
        /// Dispatcher.Invoke runs synchronously, so the selection is read on the UI thread before
        /// returning. ReadCurrentValues is returned when nothing is selected or the Tag is not a
        /// COMMAND.
        /// </summary>
        internal COMMAND GetCommand()
        {
            COMMAND cmd = COMMAND.ReadCurrentValues;
            Application.Current.Dispatcher.Invoke(() =>
            {
                ComboBoxItem item = CommandBox.SelectedItem as ComboBoxItem;
                if (item != null && item.Tag is COMMAND)
                    cmd = (COMMAND)item.Tag;
            });

            return cmd;
        }

        /// <summary>
        /// Works like GetCommand but reads ArchiveCombo and falls back to MbusSend.
        /// </summary>
        internal SUB_COMMAND GetSubCommand()
        {
            SUB_COMMAND cmd = SUB_COMMAND.MbusSend;
            Application.Current.Dispatcher.Invoke(() =>
            {
                ComboBoxItem item = ArchiveCombo.SelectedItem as ComboBoxItem;
                if (item != null && item.Tag is SUB_COMMAND)
                    cmd = (SUB_COMMAND)item.Tag;
            });

            return cmd;
        }

        private void OnIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            // The null check covers the case where the handler runs before the mode combo field
            // has been assigned.
            if (sender == PortTypeComboBox)
            {
                if (PortTypeComboBox != null)
                    host.SetTextBoxesForMode(PortTypeComboBox.SelectedIndex, AddressTextBox, PortTextBox);
            }
        }

        /// <summary>
        /// A checked AutoRefreshCheckBox forces WMBUS whatever mode is selected. Otherwise the
        /// index maps in list order, so index 6 gives ELGASII_C, and any unlisted index such as -1
        /// gives MEPAS.
        /// </summary>
        internal Enums.PROTOCOLS GetProtocol()
        {
            int Mode = 0;

            Application.Current.Dispatcher.Invoke(() =>
            {
                Mode = PortTypeComboBox.SelectedIndex;
            });

            if (IsCheckBoxChecked(AutoRefreshCheckBox))
                return Enums.PROTOCOLS.WMBUS;
            else if (Mode == 0)
                return Enums.PROTOCOLS.MEPAS;
            else if (Mode == 1)
                return Enums.PROTOCOLS.WMBUS_S2T;
            else if (Mode == 2)
                return Enums.PROTOCOLS.WMBUS_T1Tm;
            else if (Mode == 3)
                return Enums.PROTOCOLS.WMBUS_T2Tm;
            else if (Mode == 4)
                return Enums.PROTOCOLS.WMBUS_MEPAS;
            else if (Mode == 5)
                return Enums.PROTOCOLS.WMBUS_KZTTE;
            else if (Mode == 6)
                return Enums.PROTOCOLS.ELGASII_C;
            else if (Mode == 7)
                return Enums.PROTOCOLS.KMAKOM;
            else if (Mode == 8)
                return Enums.PROTOCOLS.WMBUS;
            else
                return Enums.PROTOCOLS.MEPAS;
        }

        /// <summary>
        /// TryParse leaves 0 on failure, so empty text or a value out of the 0 to 65535 range such
        /// as 70000 returns 0.
        /// </summary>
        internal ushort GetUShortValue()
        {
            ushort value = 0;

            Application.Current.Dispatcher.Invoke(() =>
            {
                ushort.TryParse(PortTextBox.Text, out value);
            });

            return value;
        }

        /// <summary>
        /// The address must be in the 0 to 255 range; text like 300 fails to parse and gives 0.
        /// </summary>
        internal byte GetByteValue()
        {
            byte value = 0;

            Application.Current.Dispatcher.Invoke(() =>
            {
                byte.TryParse(AddressTextBox.Text, out value);
            });

            return value;
        }

        private void OnBrowseClick(object sender, RoutedEventArgs e)
        {
            // Create OpenFileDialog 
            OpenFileDialog dlg = new OpenFileDialog();

            // Set filter for file extension and default file extension 
            dlg.Filter = StringLookup.Get(-434677593);

            // Starts in the directory cached for this dialog type and only stores a new one after
            // the user confirms a file.
            DialogDirectoryCache.SetInitialDirectory(DialogDirectoryCache.DialogKind.FileOpenButton, dlg, host.GetUnitLabel(DialogDirectoryCache.DialogKind.FileOpenButton));

            // Display OpenFileDialog by calling ShowDialog method 
            if (dlg.ShowDialog() == true)
            {
                DialogDirectoryCache.RememberDirectory(DialogDirectoryCache.DialogKind.FileOpenButton, dlg);

                String I = Path.GetFullPath(dlg.FileName);

                // The label shows the full path, and its tooltip carries a panel built from the
                // same path.
                FilePathLabel.Content = I;
                FilePathLabel.ToolTip = host.CreateWarningPanel(I);
            }
        }

        private void OnCommandChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateVisibility();
        }

        /// <summary>
        /// All three optional panels are collapsed first, so only the panel matching the current
        /// command stays visible. The casts rely on every item being a ComboBoxItem whose Tag is a
        /// COMMAND.
        /// </summary>
        internal void UpdateVisibility()
        {
            DateRangePanel.Visibility = Visibility.Collapsed;
            ArchiveCombo.Visibility = Visibility.Collapsed;
            ButtonPanel.Visibility = Visibility.Collapsed;

            if (CommandBox.SelectedItem != null)
            {
                if ((COMMAND)((ComboBoxItem)CommandBox.SelectedItem).Tag == COMMAND.CurrentVersion_Mepas)
                {
                    DateRangePanel.Visibility = Visibility.Visible;
                }

                if ((COMMAND)((ComboBoxItem)CommandBox.SelectedItem).Tag == COMMAND.KMAKOM)
                {
                    ArchiveCombo.Visibility = Visibility.Visible;
                }

                // This command shows no panel; it only reports a message when CheckConfigFile
                // returns false.
                if ((COMMAND)((ComboBoxItem)CommandBox.SelectedItem).Tag == COMMAND.SdapMessageTimeoutSet)
                {
                    if (!CheckConfigFile())
                        host.ShowMessage(StringLookup.Get(-434660062));
                }

                if ((COMMAND)((ComboBoxItem)CommandBox.SelectedItem).Tag == COMMAND.SendMessageToDevice)
                {
                    ButtonPanel.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Both checks run, and either one cancels the close. The second check casts
        /// ContentHost.Content to CountdownPage whenever it is set.
        /// </summary>
        private void OnWindowClosing(object sender, CancelEventArgs e)
        {
            if (QueryStatusFlag())
            {
                host.ShowMessage(CommonCore.Properties.Resources.sServerBezi);
                e.Cancel = true;
            }

            if (ContentHost.Content != null && ((CountdownPage)ContentHost.Content).IsActive)
            {
                host.ShowMessage(CommonCore.Properties.Resources.sPeriodickeCteniBezi);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Maps four looked-up codes to their paired strings and every other value, null included,
        /// to a single fallback.
        /// </summary>
        internal string TranslateCode(string value)
        {
            if (value == StringLookup.Get(-434659961))
                return StringLookup.Get(-434659907);
            else if (value == StringLookup.Get(-434659927))
                return StringLookup.Get(-434663316);
            else if (value == StringLookup.Get(-434659929))
                return StringLookup.Get(-434668478);
            else if (value == StringLookup.Get(-434659747))
                return StringLookup.Get(-434659765);
            else
                return StringLookup.Get(-434659720);
        }

        private void OnRefreshClick(object sender, RoutedEventArgs e)
        {
            UpdatePeriodicVisibility();
        }

        /// <summary>
        /// Joins the parts without a separator, so Settings.DataDirectory has to end with one for
        /// the path to be valid.
        /// </summary>
        internal string BuildFilePath(string Serial_number)
        {
            return Settings.DataDirectory + Serial_number + StringLookup.Get(-434659729);
        }

        /// <summary>
        /// The log checkbox is visible only while ScheduleToggle is checked, and ContentHost only
        /// when both are checked. Example: ScheduleToggle unchecked hides both, whatever
        /// LogCheckBox says.
        /// </summary>
        internal void UpdatePeriodicVisibility()
        {
            LogCheckBox.Visibility = Visibility.Collapsed;
            ContentHost.Visibility = Visibility.Collapsed;

            if (ScheduleToggle.IsChecked == true)
            {
                LogCheckBox.Visibility = Visibility.Visible;

                if (LogCheckBox.IsChecked == true)
                    ContentHost.Visibility = Visibility.Visible;
            }
        }
    }
}
