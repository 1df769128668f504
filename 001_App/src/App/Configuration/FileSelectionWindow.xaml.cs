/*
 * Implements a file-picking dialog that returns its choice through SelectedPath with DialogResult
 * set to true. UpdateFileList drives the listing: it picks a filter from the checked radios and
 * the extended check, calls LoadFiles to fill FileList from currentDirectory, then records the
 * newest listed file for SelectButton and writes the status text. LoadTreeAsync runs a command
 * through the owner window, turns the returned tree into options with BuildTreeOptions, sets the
 * radios from them, moves currentDirectory to a matching subdirectory and relists. A path can also
 * come from a standard open-file dialog or from a selected list row, and clicking column headers
 * re-sorts the list.
 */
#pragma warning disable CS1591

namespace App.Configuration
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using Microsoft.Win32;

    /// <summary>
    /// Interakční logika pro FileSelectionWindow.xaml
    /// </summary>
    public sealed partial class FileSelectionWindow : Window
    {
        #region Fields

        /// <summary>
        /// Owner window, used to style the dialog, run the command, format dates and show messages.
        /// </summary>
        private readonly MainWindow mainWindow;
        /// <summary>
        /// Sort state from the last header click, so a repeated click on one header can flip the
        /// direction.
        /// </summary>
        private ListSortDirection lastDirection = ListSortDirection.Ascending;
        private GridViewColumnHeader lastHeaderClicked;
        /// <summary>
        /// Result of the last GetFiles call; LoadFiles replaces it on every call.
        /// </summary>
        private FileInfo[] files;
        /// <summary>
        /// Listed item with the latest LastWriteTime, recomputed by UpdateFileList; null when
        /// nothing is listed, and SelectButton is then disabled.
        /// </summary>
        private FileInfo newestFile;
        /// <summary>
        /// Read by the caller after the dialog closes with true; set by browse, by SelectButton or
        /// by list selection, and emptied when the selection is cleared.
        /// </summary>
        public string SelectedPath = string.Empty;
        /// <summary>
        /// Used only as the browse dialog's starting folder when PathLabel does not hold an
        /// existing directory.
        /// </summary>
        private string defaultDirectory = TextLookup.jj(-103259930);
        /// <summary>
        /// Directory scanned by LoadFiles; starts equal to defaultDirectory and is replaced by
        /// LoadTreeAsync.
        /// </summary>
        private string currentDirectory = TextLookup.jj(-103259930);

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Fills the list straight away from the starting directory. Confirm stays disabled until a
        /// row is selected, and the result panel stays hidden until LoadTreeAsync lists at least
        /// one file.
        /// </summary>
        public FileSelectionWindow(MainWindow owner)
        {
            InitializeComponent();
            mainWindow = owner;
            mainWindow.ConfigureDialogWindow(this);
            FolderTypePanel.IsEnabled = false;
            OptionsPanel.IsEnabled = false;
            ExtraPanel.IsEnabled = false;
            FilterFirstRadio.Visibility = Visibility.Collapsed;
            ExtendedCheck.Visibility = Visibility.Collapsed;
            // BrowseButton later uses this label text as the starting folder, but only if it names
            // an existing directory.
            PathLabel.Content = TextLookup.jj(-103260128);

            UpdateFileList();
            ConfirmButton.IsEnabled = false;
            ResultPanel.Visibility = Visibility.Collapsed;
        }

        #endregion Constructors

        #region Methods

        public void OnPlaceholderExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Any change to the option radios reruns UpdateFileList, so the list, newest file and
        /// status text follow the current choice.
        /// </summary>
        private void OnOptionChecked(object sender, RoutedEventArgs e)
        {
            UpdateFileList();
        }

        private void OnExtendedCheckChanged(object sender, RoutedEventArgs e)
        {
            UpdateFileList();
        }

        /// <summary>
        /// Clears the list, reads the files in currentDirectory that match the search pattern,
        /// keeps those whose Name contains filter, then sorts the view. GetFiles throws if the
        /// directory does not exist.
        /// </summary>
        private void LoadFiles(string filter)
        {
            FileList.Items.Clear();
            var directory = new DirectoryInfo(currentDirectory);
            files = directory.GetFiles(TextLookup.jj(-103260071));
            for (int i = 0; i < files.Length; i++)
            {
                // An empty filter keeps every file. Otherwise string.Contains does a
                // case-sensitive ordinal match: filter "ab" keeps "xabc.txt" but not "XABC.txt".
                if (filter == string.Empty)
                {
                    FileList.Items.Add(files[i]);
                }
                else if (files[i].Name.Contains(filter))
                {
                    FileList.Items.Add(files[i]);
                }
            }

            // Sorting changes only the view. The newest-file scan in UpdateFileList does not
            // depend on this order.
            SortList(TextLookup.jj(-103260076), ListSortDirection.Descending, FileList);
        }

        /// <summary>
        /// The three radio blocks are independent if statements. If several radios are checked, the
        /// last one's LoadFiles and description win. If none is checked, the list keeps its
        /// previous contents. SelectButton is re-enabled here and may be disabled again below.
        /// </summary>
        private void UpdateFileList()
        {
            SelectButton.IsEnabled = true;
            string description = string.Empty;
            // In this branch the description stays empty and SelectButton is disabled even if
            // files are listed, so only browse or a manual row selection can give a path.
            if (FilterFirstRadio.IsChecked == true)
            {
                if (ExtendedCheck.IsChecked == true)
                {
                    LoadFiles(TextLookup.jj(-103259720));
                }
                else
                {
                    LoadFiles(string.Empty);
                }

                description = string.Empty;
                SelectButton.IsEnabled = false;
            }

            if (FlagOnRadio.IsChecked == true)
            {
                if (ExtendedCheck.IsChecked == true)
                {
                    LoadFiles(TextLookup.jj(-103259724));
                }
                else
                {
                    LoadFiles(TextLookup.jj(-103259774));
                }

                description = TextLookup.jj(-103259748);
            }

            if (FlagOffRadio.IsChecked == true)
            {
                if (ExtendedCheck.IsChecked == true)
                {
                    LoadFiles(TextLookup.jj(-103259665));
                }
                else
                {
                    LoadFiles(TextLookup.jj(-103259651));
                }

                description = TextLookup.jj(-103259657);
            }

            // Strict greater-than means the first of several equal times wins: for 10:00, 12:00
            // and 12:00 the first 12:00 item is kept. An empty list leaves newestTime at MinValue
            // and newestFile null.
            DateTime newestTime = DateTime.MinValue;
            newestFile = null;
            for (var i = 0; i < FileList.Items.Count; i++)
            {
                if (((FileInfo)FileList.Items[i]).LastWriteTime > newestTime)
                {
                    newestTime = ((FileInfo)FileList.Items[i]).LastWriteTime;
                    newestFile = (FileInfo)FileList.Items[i];
                }
            }

            // Keeps OnButtonClick from reading FullName of a null newestFile.
            if (newestFile == null)
            {
                SelectButton.IsEnabled = false;
            }

            // An empty description gives a fixed status text. Otherwise the description is joined
            // with newestTime as formatted by the owner, which is MinValue when no file was
            // listed.
            if (description == string.Empty)
            {
                StatusLabel.Content = TextLookup.jj(-103259708);
            }
            else
            {
                StatusLabel.Content = TextLookup.jj(-103259847) +
                             description +
                             TextLookup.jj(-103259891) +
                             mainWindow
                                .FormatDateShort(newestTime);
            }
        }

        /// <summary>
        /// An empty propertyName does nothing. Otherwise any earlier sort is replaced by this
        /// single key. list must be a ListView, or the cast throws.
        /// </summary>
        private void SortList(string propertyName, ListSortDirection direction, object list)
        {
            if (propertyName != string.Empty)
            {
                ICollectionView view = CollectionViewSource.GetDefaultView(((ListView)list).Items);
                view.SortDescriptions.Clear();
                var description = new SortDescription(propertyName, direction);
                view.SortDescriptions.Add(description);
                view.Refresh();
            }
        }

        /// <summary>
        /// One handler serves three buttons, telling them apart by comparing sender with each
        /// button.
        /// </summary>
        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            if (sender == BrowseButton)
            {
                string initialDirectory = string.Empty;
                // After LoadTreeAsync the label holds currentDirectory, so the browse dialog opens
                // there when that directory exists.
                if (Directory.Exists(PathLabel.Content.ToString()))
                {
                    initialDirectory = PathLabel.Content.ToString();
                }
                else
                {
                    initialDirectory = defaultDirectory;
                }

                var dialog = new OpenFileDialog();
                dialog.InitialDirectory = initialDirectory;
                dialog.Filter = TextLookup.jj(-103259879);
                if (dialog.ShowDialog() == true)
                {
                    // Cancelling the dialog leaves this window open and SelectedPath unchanged.
                    SelectedPath = Path.GetFullPath(dialog.FileName);
                    DialogResult = true;
                    Close();
                }
            }

            if (sender == SelectButton)
            {
                // Relies on SelectButton being disabled whenever UpdateFileList found no newest
                // file.
                SelectedPath = newestFile.FullName;
                DialogResult = true;
                Close();
            }

            if (sender == ConfirmButton)
            {
                // SelectedPath was already set by OnFileListSelectionChanged, and Confirm is
                // enabled only while a row is selected.
                DialogResult = true;
                Close();
            }
        }

        /// <summary>
        /// An async void method with a catch-all: any exception from the command, the options or
        /// the directory access goes to the owner's HandleNackError instead of escaping to the
        /// dispatcher.
        /// </summary>
        private async void LoadTreeAsync(object sender)
        {
            try
            {
                if (sender == LoadButton)
                {
                    // Base directory to search. If no subdirectory matches below, the suffix is
                    // appended to this base instead.
                    string directory = TextLookup.jj(-103259240);
                    Telves.Comms.Core.Drivers.structReadData readData =
                        await mainWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.CTOZ_ENCAPSULATED, 0, null);
                    Telves.Comms.Core.DataFabric.PARAM.TreeStructure tree = readData.souborDT.treeStructure;
                    ViewModes.TreeOptions options = BuildTreeOptions(tree);
                    ModeOneRadio.IsChecked = options.kbm == ViewModes.TreeMode.kbt;
                    ModeTwoRadio.IsChecked = options.kbm == ViewModes.TreeMode.kbs;
                    ModeThreeRadio.IsChecked = options.kbm == ViewModes.TreeMode.kbu;
                    FlagOffRadio.IsChecked = !options.kbn;
                    FlagOnRadio.IsChecked = options.kbn;
                    ExtraNoRadio.IsChecked = !options.kbp;
                    ExtraYesRadio.IsChecked = options.kbp;
                    // kbo comes from the display value and kbn from the version text. A mismatch
                    // only logs a message, and loading continues.
                    if (options.kbo != options.kbn)
                    {
                        mainWindow.ShowLogMessage(TextLookup.jj(-103259139));
                    }

                    string[] directories = Directory.GetDirectories(directory);
                    for (int i = 0; i < directories.Length; i++)
                    {
                        // A subdirectory is chosen only if it contains both kbl and kbk plus a
                        // marker that depends on kbn. The first match in GetDirectories order
                        // wins. The null checks matter because BuildTreeOptions leaves kbl and kbk
                        // null when no version text matched, and then no subdirectory is chosen.
                        if (options.kbl != null && options.kbk != null && directories[i].Contains(options.kbl) && directories[i].Contains(options.kbk))
                        {
                            if (options.kbn && directories[i].Contains(TextLookup.jj(-103259356)))
                            {
                                directory = directories[i];
                                break;
                            }

                            if (!options.kbn && directories[i].Contains(TextLookup.jj(-103259330)))
                            {
                                directory = directories[i];
                                break;
                            }
                        }
                    }

                    // Plain concatenation, so any separator must already be part of the appended
                    // text.
                    directory = directory + TextLookup.jj(-103259384);
                    currentDirectory = directory;
                    PathLabel.Content = currentDirectory;
                    LoadFiles(string.Empty);
                    // UpdateFileList reapplies the filter of whichever flag radio was just checked
                    // and recomputes newestFile and the status text.
                    UpdateFileList();
                    // Counts the list after filtering, so an existing but unmatched directory
                    // still hides the result panel and logs a message.
                    if (FileList.Items.Count > 0)
                    {
                        ResultPanel.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        mainWindow.ShowLogMessage(TextLookup.jj(-103259361));
                    }
                }
            }
            catch (Exception ex)
            {
                mainWindow.HandleNackError(ex, true);
            }
        }

        internal ViewModes.TreeOptions BuildTreeOptions(Telves.Comms.Core.DataFabric.PARAM.TreeStructure tree)
        {
            // default leaves every bool false and kbj, kbk and kbl null when no version text
            // matches.
            var options = default(ViewModes.TreeOptions);
            // Any nonzero display value counts as true.
            options.kbo = tree.ConstParam.display != 0;

            string appVersion = tree.ConstParam.VerzeAppFW;
            string versionA = TextLookup.jj(-103258875);
            string versionB = TextLookup.jj(-103258864);
            string versionC = TextLookup.jj(-103258769);
            string versionD = TextLookup.jj(-103258758);
            string versionE = TextLookup.jj(-103258807);
            string versionF = TextLookup.jj(-103258811);
            string versionG = TextLookup.jj(-103258799);

            // These are separate if statements, not else-if, so when appVersion contains several
            // of the texts the last matching block sets the fields. A null appVersion throws, and
            // LoadTreeAsync catches it.
            if (appVersion.Contains(versionA))
            {
                options.kbp = false;
                options.kbj = versionA;
                options.kbk = TextLookup.jj(-103257427);
                options.kbm = ViewModes.TreeMode.kbt;
                options.kbl = TextLookup.jj(-103257415);
            }

            if (appVersion.Contains(versionB))
            {
                options.kbp = false;
                options.kbj = versionB;
                options.kbk = TextLookup.jj(-103257427);
                options.kbm = ViewModes.TreeMode.kbt;
                options.kbl = TextLookup.jj(-103257415);
            }

            if (appVersion.Contains(versionC))
            {
                options.kbp = true;
                options.kbj = versionC;
                options.kbk = TextLookup.jj(-103257421);
                options.kbm = ViewModes.TreeMode.kbt;
                options.kbl = TextLookup.jj(-103257415);
            }

            if (appVersion.Contains(versionD))
            {
                options.kbp = true;
                options.kbj = versionD;
                options.kbk = TextLookup.jj(-103257421);
                options.kbm = ViewModes.TreeMode.kbs;
                options.kbl = TextLookup.jj(-103257472);
            }

            if (appVersion.Contains(versionE))
            {
                options.kbp = false;
                options.kbj = versionE;
                options.kbk = TextLookup.jj(-103257446);
                options.kbm = ViewModes.TreeMode.kbs;
                options.kbl = TextLookup.jj(-103257472);
            }

            if (appVersion.Contains(versionF))
            {
                options.kbp = false;
                options.kbj = versionF;
                options.kbk = TextLookup.jj(-103257450);
                options.kbm = ViewModes.TreeMode.kbu;
                options.kbl = TextLookup.jj(-103257374);
            }

            if (appVersion.Contains(versionG))
            {
                options.kbp = true;
                options.kbj = versionG;
                options.kbk = TextLookup.jj(-103257421);
                options.kbm = ViewModes.TreeMode.kbu;
                options.kbl = TextLookup.jj(-103257374);
            }

            // kbn is set independently of the version blocks above and stays false unless this
            // text is found.
            if (appVersion.Contains(TextLookup.jj(-103257348)))
            {
                options.kbn = true;
            }

            return options;
        }

        /// <summary>
        /// Not awaited; LoadTreeAsync handles its own exceptions.
        /// </summary>
        private void OnLoadClick(object sender, RoutedEventArgs e)
        {
            LoadTreeAsync(sender);
        }

        private void OnFileListSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var list = (ListView)sender;
            // Clearing the items in LoadFiles clears the selection, which takes the else branch,
            // empties SelectedPath and disables Confirm again.
            if (list.Items.Count > 0 && list.SelectedItem != null)
            {
                SelectedPath = ((FileInfo)list.SelectedItem).FullName;
                ConfirmButton.IsEnabled = true;
            }
            else
            {
                SelectedPath = string.Empty;
                ConfirmButton.IsEnabled = false;
            }
        }

        private void OnColumnHeaderClick(object sender, RoutedEventArgs e)
        {
            // Clicks on the Padding header, the empty area past the last column, are ignored.
            var header = e.OriginalSource as GridViewColumnHeader;
            if (header != null && header.Role != GridViewColumnHeaderRole.Padding)
            {
                ListSortDirection direction;
                // Example: clicking Name sorts ascending, clicking it again sorts descending, then
                // ascending. Clicking another column starts again at ascending.
                if (header != lastHeaderClicked)
                {
                    direction = ListSortDirection.Ascending;
                }
                else
                {
                    if (lastDirection == ListSortDirection.Ascending)
                    {
                        direction = ListSortDirection.Descending;
                    }
                    else
                    {
                        direction = ListSortDirection.Ascending;
                    }
                }

                // Assumes every sortable column uses a Binding as its DisplayMemberBinding, since
                // its path becomes the sort property name.
                string propertyName = ((Binding)((GridViewColumnHeader)e.OriginalSource).Column
                    .DisplayMemberBinding).Path.Path;
                SortList(propertyName, direction, sender);
                lastHeaderClicked = header;
                lastDirection = direction;
            }
        }

        /// <summary>
        /// Builds the help text from eleven string.Format results, each taking three arguments,
        /// joined by separator strings, and shows it in one owner message.
        /// </summary>
        private void OnHelpClick(object sender, RoutedEventArgs e)
        {
            mainWindow.ShowLogMessage(
                string.Format(TextLookup.jj(-103259784), TextLookup.jj(-103259833), TextLookup.jj(-103258484), TextLookup.jj(-103258467)) + TextLookup.jj(-103268337) +
                string.Format(TextLookup.jj(-103258400), TextLookup.jj(-103258417), TextLookup.jj(-103258580), TextLookup.jj(-103258575)) + TextLookup.jj(-103268015) +
                string.Format(TextLookup.jj(-103258612), TextLookup.jj(-103258517), TextLookup.jj(-103258552), TextLookup.jj(-103258575)) + TextLookup.jj(-103268015) +
                string.Format(TextLookup.jj(-103258531), TextLookup.jj(-103258417), TextLookup.jj(-103258184), TextLookup.jj(-103258226)) + TextLookup.jj(-103268015) +
                string.Format(TextLookup.jj(-103258211), TextLookup.jj(-103258517), TextLookup.jj(-103258120), TextLookup.jj(-103258226)) + TextLookup.jj(-103268337) +
                string.Format(TextLookup.jj(-103258162), TextLookup.jj(-103258323), TextLookup.jj(-103258358), TextLookup.jj(-103258226)) + TextLookup.jj(-103268015) +
                string.Format(TextLookup.jj(-103258352), TextLookup.jj(-103258241), TextLookup.jj(-103258276), TextLookup.jj(-103258226)) + TextLookup.jj(-103268015) +
                string.Format(TextLookup.jj(-103258974), TextLookup.jj(-103258323), TextLookup.jj(-103259007), TextLookup.jj(-103258575)) + TextLookup.jj(-103268015) +
                string.Format(TextLookup.jj(-103258990), TextLookup.jj(-103258241), TextLookup.jj(-103258895), TextLookup.jj(-103258575)) + TextLookup.jj(-103268337) +
                string.Format(TextLookup.jj(-103258942), TextLookup.jj(-103259103), TextLookup.jj(-103259122), TextLookup.jj(-103258575)) + TextLookup.jj(-103268015) +
                string.Format(TextLookup.jj(-103258942), TextLookup.jj(-103259103), TextLookup.jj(-103259117), TextLookup.jj(-103258575)) + TextLookup.jj(-103259036));
        }

        #endregion Methods
    }
}

#pragma warning restore CS1591
