/*
 * Shows a file-picker window that lists files from a working directory and returns the chosen
 * file's full path in SelectedFilePath. RefreshFileList reads the option radios and the subfolder
 * checkbox, then calls LoadFiles with a matching name fragment. It then scans the listed items to
 * find the newest file, and builds the status text from it. The reload button runs LoadStructure,
 * which asks the owner window for the device's tree structure. BuildSelectionState turns that
 * structure's version string into a DeviceSetting, which sets the radios and picks the subfolder
 * that becomes currentDirectory. The browse, select-latest and confirm buttons set DialogResult to
 * true before closing, and selecting a list item fills SelectedFilePath.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Data;
using Telves.Comms.Core;
using Telves.Comms.Core.Drivers;

namespace App.Resources
{
    /// <summary>
    /// Interaction logic for FileSelectionWindow.xaml
    /// </summary>
    public sealed partial class FileSelectionWindow : Window
    {
        /// <summary>
        /// Owner window, used here for window setup, date formatting, status messages, device
        /// operations and communication error handling.
        /// </summary>
        MainWindow mainWindow;

        /// <summary>
        /// Sort state kept between header clicks, so a repeated click on the same header can flip
        /// the direction.
        /// </summary>
        GridViewColumnHeader lastSortedHeader = null;
        ListSortDirection lastSortDirection = ListSortDirection.Ascending;
        /// <summary>
        /// Holds the full result of the last GetFiles call, before the name filter; the list view
        /// shows only the filtered subset.
        /// </summary>
        FileInfo[] files;
        /// <summary>
        /// Set only by the newest-file scan in RefreshFileList, and read by the select-latest
        /// button.
        /// </summary>
        FileInfo latestFile;
        /// <summary>
        /// Empty whenever no list item is selected; otherwise the full path of the selected or
        /// browsed file.
        /// </summary>
        public string SelectedFilePath = string.Empty;
        /// <summary>
        /// Both fields start from the same lookup value. LoadStructure replaces currentDirectory,
        /// while defaultDirectory stays fixed as the browse dialog's fallback.
        /// </summary>
        private string defaultDirectory = ResourceLookup.jl(1752809922);
        private string currentDirectory = ResourceLookup.jl(1752809922);

        public FileSelectionWindow(MainWindow owner)
        {
            InitializeComponent();

            this.mainWindow = owner;
            this.mainWindow.ConfigureWindow(this);

            // The option panels start disabled, and the date filter and subfolder options start
            // hidden.
            this.primaryOptionsPanel.IsEnabled = false;
            this.filterOptionsPanel.IsEnabled = false;
            this.sortOptionsPanel.IsEnabled = false;
            this.dateFilterRadio.Visibility = Visibility.Hidden;
            this.subfolderCheckBox.Visibility = Visibility.Hidden;

            this.pathLabel.Content = ResourceLookup.jl(1752809865);

            // The starting directory is listed at once, but the results panel stays hidden until
            // LoadStructure finds at least one file.
            this.RefreshFileList();
            this.confirmButton.IsEnabled = false;
            this.resultsPanel.Visibility = Visibility.Hidden;

        }

        public void OnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e) // vypnuti okna
        {
            this.Close();
        }

        /// <summary>
        /// Any option change reads the directory from disk again through RefreshFileList, rather
        /// than filtering the current list in memory.
        /// </summary>
        private void OnSubfolderCheckChanged(object sender, RoutedEventArgs e)
        {
            this.RefreshFileList();
        }

        private void OnOptionChecked(object sender, RoutedEventArgs e)
        {
            RefreshFileList();
        }

        /// <summary>
        /// Clears the list, reads currentDirectory with a fixed search pattern and adds each file
        /// whose Name contains namePart. String.Contains is ordinal and case-sensitive, and an
        /// empty namePart adds every file. GetFiles throws DirectoryNotFoundException when
        /// currentDirectory does not exist.
        /// </summary>
        private void LoadFiles(string namePart)
        {
            fileListView.Items.Clear();

            DirectoryInfo directory = new DirectoryInfo(currentDirectory);
            files = directory.GetFiles(ResourceLookup.jl(1752810080));

            for (int i = 0; i < files.Length; i++)
            {
                if (namePart == string.Empty)
                {
                    fileListView.Items.Add(files[i]);
                }
                else
                {
                    if (files[i].Name.Contains(namePart))
                    {
                        fileListView.Items.Add(files[i]);
                    }
                }
            }

            // Re-applies a fixed descending sort after each load, replacing any sort the user
            // chose by clicking a column header.
            SortList(ResourceLookup.jl(1752810101), System.ComponentModel.ListSortDirection.Descending, fileListView);

        }
        /// <summary>
        /// Each checked radio triggers its own LoadFiles call, with a fragment chosen by the
        /// subfolder checkbox, and may set prefix. The date branch leaves prefix empty and disables
        /// the select-latest button.
        /// </summary>
        private void RefreshFileList()
        {
            selectLatestButton.IsEnabled = true;

            string prefix = string.Empty;
            if (this.dateFilterRadio.IsChecked == true)
            {
                if (this.subfolderCheckBox.IsChecked == true)
                {
                    LoadFiles(ResourceLookup.jl(1752809985));

                }
                else
                {
                    LoadFiles(string.Empty);

                }
                prefix = string.Empty;
                selectLatestButton.IsEnabled = false;
            }

            if (this.filterRadio.IsChecked == true)
            {

                if (this.subfolderCheckBox.IsChecked == true)
                {
                    LoadFiles(ResourceLookup.jl(1752810005));
                }
                else
                {
                    LoadFiles(ResourceLookup.jl(1752810027));
                }

                prefix = ResourceLookup.jl(1752810045);
            }

            if (this.noFilterRadio.IsChecked == true)
            {

                if (this.subfolderCheckBox.IsChecked == true)
                {
                    LoadFiles(ResourceLookup.jl(1752810190));
                }
                else
                {
                    LoadFiles(ResourceLookup.jl(1752810204));
                }

                prefix = ResourceLookup.jl(1752810198);
            }

            // Worked example: items written at 10:00, 12:00 and 11:00 give latestTime 12:00 and
            // latestFile the second item. Because the test is strict, a tie keeps the first item
            // met in the loop. With no items, latestTime stays DateTime.MinValue.
            DateTime latestTime = DateTime.MinValue;

            for (int i = 0; i < fileListView.Items.Count; i++) // zjistovani nejnovejsiho
            {
                if (((FileInfo)fileListView.Items[i]).LastWriteTime > latestTime)
                {
                    latestTime = ((FileInfo)fileListView.Items[i]).LastWriteTime;
                    this.latestFile = (FileInfo)fileListView.Items[i];
                }
            }

            // An empty prefix means the date branch ran or no radio was checked, so a fixed text
            // is shown; otherwise the text includes the formatted latestTime.
            if (prefix == string.Empty)
            {
                this.statusLabel.Content = ResourceLookup.jl(1752810213);
            }
            else
            {
                this.statusLabel.Content = ResourceLookup.jl(1752810112) + prefix + ResourceLookup.jl(1752810156) +
                                   this.mainWindow.FormatDate(latestTime);
            }
        }

        /// <summary>
        /// The confirm button is enabled only while an item is selected. Clearing the list while an
        /// item is selected also lands here and resets SelectedFilePath to empty.
        /// </summary>
        private void OnFileSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (((ListView)sender).Items.Count > 0 && ((ListView)sender).SelectedItem != null)
            {
                this.SelectedFilePath = ((FileInfo)(((ListView)sender).SelectedItem)).FullName;
                this.confirmButton.IsEnabled = true;
            }
            else
            {
                this.SelectedFilePath = string.Empty;
                this.confirmButton.IsEnabled = false;
            }
        
        }

        /// <summary>
        /// An empty propertyName does nothing. Existing sort descriptions are cleared first, so
        /// only one sort key is active at a time. The list argument must be a ListView, or the cast
        /// throws InvalidCastException.
        /// </summary>
        private void SortList(string propertyName, ListSortDirection direction, object list)
        {
            if (propertyName != string.Empty)
            {
                ICollectionView view = CollectionViewSource.GetDefaultView(((ListView)list).Items);
                view.SortDescriptions.Clear();
                SortDescription description = new SortDescription(propertyName, direction);
                view.SortDescriptions.Add(description);
                view.Refresh();
            }
        
        }

        /// <summary>
        /// Ignores clicks on the padding header, the empty area after the last column. Worked
        /// example: clicking Name sorts ascending, clicking Name again sorts descending, and then
        /// clicking another column starts it ascending.
        /// </summary>
        private void OnColumnHeaderClick(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader header = e.OriginalSource as GridViewColumnHeader;
            ListSortDirection direction;


            if (header != null && header.Role != GridViewColumnHeaderRole.Padding)
            {
                if (header != this.lastSortedHeader)
                    direction = ListSortDirection.Ascending;
                else
                {
                    if (this.lastSortDirection == ListSortDirection.Ascending)
                        direction = ListSortDirection.Descending;
                    else
                        direction = ListSortDirection.Ascending;
                }

                // Each sortable column needs a DisplayMemberBinding that is a Binding, because its
                // Path gives the property name to sort by.
                string propertyPath = ((((GridViewColumnHeader)e.OriginalSource).Column.DisplayMemberBinding) as Binding).Path.Path;

                // The sender must be the ListView that raised the header click, since SortList
                // casts it to ListView.
                SortList(propertyPath, direction, sender);


                this.lastSortedHeader = header;
                this.lastSortDirection = direction;

            }
        }

        /// <summary>
        /// One handler serves three buttons, and each is identified by reference comparison with
        /// sender.
        /// </summary>
        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            bool accepted = true;
            if (sender == this.browseButton)
            {
                string initialDirectory = string.Empty;

                if (System.IO.Directory.Exists(this.pathLabel.Content.ToString())) // pokud je existujici adresar
                {
                    initialDirectory = this.pathLabel.Content.ToString();
                }
                else
                {
                    initialDirectory = this.defaultDirectory;
                }

                var dialog = new Microsoft.Win32.OpenFileDialog();

                dialog.InitialDirectory = initialDirectory;
                dialog.Filter = ResourceLookup.jl(1752810144);
                bool? result = dialog.ShowDialog();
                // Compares the nullable dialog result with true, so both Cancel (false) and null
                // leave this window open.
                if (result == accepted)
                {

                    // GetFullPath normalizes the chosen file name before the window closes with a
                    // positive result.
                    this.SelectedFilePath = System.IO.Path.GetFullPath(dialog.FileName);
                    this.DialogResult = true;
                    this.Close();
                }
            }

            if (sender == this.selectLatestButton)
            {
                // Uses latestFile from the most recent refresh; this button is disabled after the
                // date branch in RefreshFileList.
                this.SelectedFilePath = this.latestFile.FullName;
                this.DialogResult = true;
                this.Close();
            }

            if (sender == this.confirmButton)
            {
                // SelectedFilePath is already set here, because confirmButton becomes enabled only
                // when OnFileSelectionChanged has stored a selection.
                this.DialogResult = true;
                this.Close();
            }
        }

        /// <summary>
        /// Builds the help text from format strings that each take three arguments, joined by two
        /// kinds of separator. The text is shown through the owner's status message rather than a
        /// separate window.
        /// </summary>
        private void OnHelpClick(object sender, RoutedEventArgs e)
        {
            string lineBreak = ResourceLookup.jl(1752815692);
            string groupBreak = ResourceLookup.jl(1752817403);

            string help =
                string.Format(ResourceLookup.jl(1752810313), ResourceLookup.jl(1752810350), ResourceLookup.jl(1752810261), ResourceLookup.jl(1752810276)) + groupBreak +
                string.Format(ResourceLookup.jl(1752810289), ResourceLookup.jl(1752810454), ResourceLookup.jl(1752810485), ResourceLookup.jl(1752810368)) + lineBreak +
                string.Format(ResourceLookup.jl(1752810389), ResourceLookup.jl(1752810426), ResourceLookup.jl(1752824921), ResourceLookup.jl(1752810368)) + lineBreak +
                string.Format(ResourceLookup.jl(1752824932), ResourceLookup.jl(1752810454), ResourceLookup.jl(1752824841), ResourceLookup.jl(1752824855)) + lineBreak +
                string.Format(ResourceLookup.jl(1752824868), ResourceLookup.jl(1752810426), ResourceLookup.jl(1752825033), ResourceLookup.jl(1752824855)) + groupBreak +
                string.Format(ResourceLookup.jl(1752825047), ResourceLookup.jl(1752825076), ResourceLookup.jl(1752824987), ResourceLookup.jl(1752824855)) + lineBreak +
                string.Format(ResourceLookup.jl(1752824993), ResourceLookup.jl(1752825158), ResourceLookup.jl(1752825189), ResourceLookup.jl(1752824855)) + lineBreak +
                string.Format(ResourceLookup.jl(1752825203), ResourceLookup.jl(1752825076), ResourceLookup.jl(1752825104), ResourceLookup.jl(1752810368)) + lineBreak +
                string.Format(ResourceLookup.jl(1752825123), ResourceLookup.jl(1752825158), ResourceLookup.jl(1752825280), ResourceLookup.jl(1752810368)) + groupBreak +
                string.Format(ResourceLookup.jl(1752825299), ResourceLookup.jl(1752825328), ResourceLookup.jl(1752825239), ResourceLookup.jl(1752810368)) + lineBreak +
                string.Format(ResourceLookup.jl(1752825299), ResourceLookup.jl(1752825328), ResourceLookup.jl(1752825250), ResourceLookup.jl(1752810368)) +
                ResourceLookup.jl(1752825421);

            this.mainWindow.ShowStatusMessage(help);
        }

        /// <summary>
        /// The method is async void, so all its exceptions are caught here and passed to the
        /// owner's error handler; they cannot reach the click handler. Only a sender equal to
        /// reloadButton does any work.
        /// </summary>
        private async void LoadStructure(object sender)
        {
            try
            {
                if (sender == this.reloadButton)
                {
                    // Base folder, which stays the result unless the loop below finds a matching
                    // subfolder.
                    string directory = ResourceLookup.jl(1752809535);

                    // Waits for the owner window to run the device command; passes null as the
                    // third argument.
                    structReadData readData = await this.mainWindow.ExecuteOperationAsync(ElgasII.COMMAND.METROLOGY, ElgasII.SUB_COMMAND.LOAD_SD, null);

                    Telves.Comms.Core.DataFabric.PARAM.TreeStructure structure = readData.souborDT.treeStructure;
                    ConfigTables.DeviceSetting setting = this.BuildSelectionState(structure);

                    // Exactly one mode radio is checked for each of the three Selection values
                    // that BuildSelectionState can assign.
                    this.modeRadioFirst.IsChecked = setting.Selection == ConfigTables.SelectionMode2.First;
                    this.modeRadioSecond.IsChecked = setting.Selection == ConfigTables.SelectionMode2.Second;
                    this.modeRadioThird.IsChecked = setting.Selection == ConfigTables.SelectionMode2.Third;

                    this.noFilterRadio.IsChecked = !setting.FirstFlag;
                    this.filterRadio.IsChecked = setting.FirstFlag;

                    this.sortAscendingRadio.IsChecked = !setting.ThirdFlag;
                    this.sortDescendingRadio.IsChecked = setting.ThirdFlag;

                    // The device's SecondFlag flag disagrees with FirstFlag, so the user gets a status warning,
                    // but loading still continues.
                    if (setting.SecondFlag != setting.FirstFlag)
                    {
                        this.mainWindow.ShowStatusMessage(ResourceLookup.jl(1752809695));
                    }

                    // When no version marker matched, Default and Value keep their default null,
                    // so no subfolder qualifies.
                    string[] directories = Directory.GetDirectories(directory);
                    for (int i = 0; i < directories.Length; i++)
                    {
                        // The first folder, in GetDirectories order, whose path contains Default, Value
                        // and the marker picked by FirstFlag. If none matches, directory stays the base
                        // folder.
                        if (setting.Default != null && setting.Value != null && directories[i].Contains(setting.Default) && directories[i].Contains(setting.Value))
                        {
                            if (setting.FirstFlag)
                            {
                                if (directories[i].Contains(ResourceLookup.jl(1752809600)))
                                {
                                    directory = directories[i];
                                    break;
                                }
                            }
                            else
                            {
                                if (directories[i].Contains(ResourceLookup.jl(1752809626)))
                                {
                                    directory = directories[i];
                                    break;
                                }
                            }
                        }
                    }

                    // A fixed suffix is appended whether or not a subfolder was found.
                    directory = directory + ResourceLookup.jl(1752809644);

                    // currentDirectory must be set before loading, because LoadFiles reads it.
                    this.currentDirectory = directory;
                    this.pathLabel.Content = this.currentDirectory;

                    this.LoadFiles(string.Empty);
                    this.RefreshFileList();

                    // The count is taken after RefreshFileList has applied the active filter. An
                    // empty result shows a status message instead of revealing the list.
                    if (this.fileListView.Items.Count > 0)
                        this.resultsPanel.Visibility = Visibility.Visible;
                    else
                        this.mainWindow.ShowStatusMessage(ResourceLookup.jl(1752809657));
                }
            }
            catch (Exception ex)
            {
                this.mainWindow.HandleCommunicationError(ex, true);
            }
        }

        /// <summary>
        /// Starts from a default setting and sets SecondFlag from the display field. It then tests
        /// the seven version markers in order with Contains, and each match overwrites Name, Value,
        /// Selection, Default and ThirdFlag. The last matching marker therefore wins. Worked
        /// example: a version string containing both versionA and versionD ends with versionD's
        /// values, ThirdFlag true and Selection Second. FirstFlag stays false unless its own marker
        /// is present.
        /// </summary>
        internal ConfigTables.DeviceSetting BuildSelectionState(Telves.Comms.Core.DataFabric.PARAM.TreeStructure structure)
        {
            ConfigTables.DeviceSetting setting = default(ConfigTables.DeviceSetting);

            // A display value of 0 gives false, and any other value gives true.
            if (structure.ConstParam.display == 0)
                setting.SecondFlag = false;
            else
                setting.SecondFlag = true;

            string appVersion = structure.ConstParam.VerzeAppFW;

            string versionA = ResourceLookup.jl(1752825495);
            string versionB = ResourceLookup.jl(1752825508);
            string versionC = ResourceLookup.jl(1752825529);
            string versionD = ResourceLookup.jl(1752825678);
            string versionE = ResourceLookup.jl(1752825667);
            string versionF = ResourceLookup.jl(1752825687);
            string versionG = ResourceLookup.jl(1752825707);

            // These checks are not else-if branches, so the order of the seven blocks decides the
            // result when markers overlap.
            if (appVersion.Contains(versionA))
            {
                setting.ThirdFlag = false;
                setting.Name = versionA;
                setting.Value = ResourceLookup.jl(1752825727);
                setting.Selection = ConfigTables.SelectionMode2.First;
                setting.Default = ResourceLookup.jl(1752825715);
            }

            if (appVersion.Contains(versionB))
            {
                setting.ThirdFlag = false;
                setting.Name = versionB;
                setting.Value = ResourceLookup.jl(1752825727);
                setting.Selection = ConfigTables.SelectionMode2.First;
                setting.Default = ResourceLookup.jl(1752825715);
            }

            if (appVersion.Contains(versionC))
            {
                setting.ThirdFlag = true;
                setting.Name = versionC;
                setting.Value = ResourceLookup.jl(1752825605);
                setting.Selection = ConfigTables.SelectionMode2.First;
                setting.Default = ResourceLookup.jl(1752825715);
            }

            if (appVersion.Contains(versionD))
            {
                setting.ThirdFlag = true;
                setting.Name = versionD;
                setting.Value = ResourceLookup.jl(1752825605);
                setting.Selection = ConfigTables.SelectionMode2.Second;
                setting.Default = ResourceLookup.jl(1752825620);
            }

            if (appVersion.Contains(versionE))
            {
                setting.ThirdFlag = false;
                setting.Name = versionE;
                setting.Value = ResourceLookup.jl(1752825646);
                setting.Selection = ConfigTables.SelectionMode2.Second;
                setting.Default = ResourceLookup.jl(1752825620);
            }

            if (appVersion.Contains(versionF))
            {
                setting.ThirdFlag = false;
                setting.Name = versionF;
                setting.Value = ResourceLookup.jl(1752825634);
                setting.Selection = ConfigTables.SelectionMode2.Third;
                setting.Default = ResourceLookup.jl(1752825654);
            }

            if (appVersion.Contains(versionG))
            {
                setting.ThirdFlag = true;
                setting.Name = versionG;
                setting.Value = ResourceLookup.jl(1752825605);
                setting.Selection = ConfigTables.SelectionMode2.Third;
                setting.Default = ResourceLookup.jl(1752825654);
            }

            // The FirstFlag flag is set by its own marker, apart from the version match, and only ever
            // turns it on.
            if (appVersion.Contains(ResourceLookup.jl(1752825800)))
            {
                setting.FirstFlag = true;
            }

            return setting;
        }

        private void OnReloadClick(object sender, RoutedEventArgs e)
        {
            this.LoadStructure(sender);
        }
    }
}
