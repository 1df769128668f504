/*
 * Lets the user pick a spreadsheet file and returns its full path through SelectedPath, with
 * DialogResult set to true. The filter radios and checkbox run ApplyFilter. ApplyFilter calls
 * LoadFiles with a name fragment, which refills the list from the working folder sorted newest
 * first. It then scans the listed items for the latest write time, which drives the status label.
 * The path can come from a row picked in the list, the latest listed file, or a browse dialog, and
 * OnButtonClick closes the window once one is set.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
namespace App.ParamEditor
{
    public sealed partial class ArchiveWriter : Window
    {
        /// <summary>
        /// Header and direction of the last column sort, so a second click on the same header
        /// reverses the order and a click on another header starts ascending again.
        /// </summary>
        private GridViewColumnHeader lastSortedHeader = null;
        private ListSortDirection lastSortDirection = ListSortDirection.Ascending;
        private MainWindow mainWindow;
        private FileInfo[] files;
        private FileInfo latestFile;
        /// <summary>
        /// Read by the owner after the dialog closes with DialogResult true; it holds whichever
        /// path was set last by list selection, browsing or the latest-file button.
        /// </summary>
        public string SelectedPath = string.Empty;
        /// <summary>
        /// While empty, LoadFiles scans the process's current directory instead.
        /// </summary>
        private string folderPath = "";
        public ArchiveWriter(MainWindow owner)
        {
            InitializeComponent();
            mainWindow = owner;
            mainWindow.ConfigureWindowLayout(this);
            // The third radio is the starting filter, and ApplyFilter then fills the list for it.
            this.thirdFilterRadio.IsChecked = true;
            ApplyFilter();
            // Confirm stays off until a row is selected, so the list cannot return an empty
            // SelectedPath through it.
            confirmButton.IsEnabled = false;
        }

        public void OnNoOpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void OnFilterChecked(object sender, RoutedEventArgs e)
        {
            ApplyFilter();
        }

        private void OnFilterUnchecked(object sender, RoutedEventArgs e)
        {
            ApplyFilter();
        }

        /// <summary>
        /// Matching is a plain case-sensitive substring test on the file name, and an empty filter
        /// keeps every file the pattern returned.
        /// </summary>
        private void LoadFiles(string nameFilter)
        {
            fileList.Items.Clear();
            DirectoryInfo directory = new DirectoryInfo(folderPath == string.Empty ? Directory.GetCurrentDirectory() : folderPath);
            files = directory.GetFiles("*.XLS*");
            for (int i = 0; i < files.Length; i++)
            {
                if (nameFilter == string.Empty)
                {
                    this.fileList.Items.Add(files[i]);
                }
                else if (files[i].Name.Contains(nameFilter))
                {
                    this.fileList.Items.Add(files[i]);
                }
            }

            // Newest first, replacing any sort picked earlier from a column header.
            SortList("LastWriteTime", ListSortDirection.Descending, fileList);
        }

        /// <summary>
        /// Each radio and checkbox pairing picks one name fragment and one document label; the
        /// select button is disabled only for the first radio.
        /// </summary>
        private void ApplyFilter()
        {
            this.selectButton.IsEnabled = true;
            string documentType = string.Empty;
            // The first radio leaves the label empty, so the status shows the not-found text even
            // when files are listed.
            if (firstFilterRadio.IsChecked == true && filterCheckBox.IsChecked == true)
            {
                LoadFiles("DXXD");
                documentType = "";
                selectButton.IsEnabled = false;
            }

            if (secondFilterRadio.IsChecked == true && filterCheckBox.IsChecked == true)
            {
                LoadFiles("GXXD");
                documentType = "入库单";
            }

            if (thirdFilterRadio.IsChecked == true && filterCheckBox.IsChecked == true)
            {
                LoadFiles("XXD");
                documentType = "下线单";
            }

            if (firstFilterRadio.IsChecked == true && filterCheckBox.IsChecked == false)
            {
                LoadFiles(string.Empty);
                selectButton.IsEnabled = false;
            }

            if (secondFilterRadio.IsChecked == true && filterCheckBox.IsChecked == false)
            {
                LoadFiles("BXXD");
                documentType = "入库单";
            }

            if (thirdFilterRadio.IsChecked == true && filterCheckBox.IsChecked == false)
            {
                LoadFiles("FXD");
                documentType = "下线单";
            }

            // Strict greater-than keeps the first item seen on ties; for example, times 9:00,
            // 10:00 and 10:00 give the first 10:00 file. An empty list leaves latestFile null.
            DateTime latestTime = DateTime.MinValue;
            latestFile = null;
            for (int i = 0; i < fileList.Items.Count; i++)
            {
                if (((FileInfo)fileList.Items[i]).LastWriteTime > latestTime)
                {
                    latestTime = ((FileInfo)fileList.Items[i]).LastWriteTime;
                    latestFile = (FileInfo)fileList.Items[i];
                }
            }

            // An empty label and an empty list both lead to the not-found text.
            if (documentType == string.Empty || latestFile == null)
            {
                statusLabel.Content = "未找到文件";
            }
            else
            {
                statusLabel.Content = "最新" + documentType + "时间 " + mainWindow.FormatShortDate(latestTime);
            }
        }

        private void OnFileSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FileInfo selectedFile = ((ListView)sender).SelectedItem as FileInfo;
            // Null when the selection is cleared, for instance when LoadFiles empties the list;
            // SelectedPath and the confirm button then keep their earlier state.
            if (selectedFile == null)
            {
                return;
            }

            SelectedPath = selectedFile.FullName;
            confirmButton.IsEnabled = true;
        }

        private void SortList(string propertyName, ListSortDirection direction, object list)
        {
            if (propertyName != string.Empty)
            {
                // Sorting the default view changes only the display order, not which FileInfo
                // objects the list holds.
                ICollectionView view = CollectionViewSource.GetDefaultView(((ListView)list).Items);
                view.SortDescriptions.Clear();
                SortDescription sortDescription = new SortDescription(propertyName, direction);
                view.SortDescriptions.Add(sortDescription);
                view.Refresh();
            }
        }

        private void OnColumnHeaderClick(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader header = e.OriginalSource as GridViewColumnHeader;
            // The padding header is the filler after the last column, not a real column, so clicks
            // on it are ignored.
            if (header != null && header.Role != GridViewColumnHeaderRole.Padding)
            {
                ListSortDirection direction;
                if (header != lastSortedHeader)
                {
                    direction = ListSortDirection.Ascending;
                }
                else
                {
                    if (lastSortDirection == ListSortDirection.Ascending)
                    {
                        direction = ListSortDirection.Descending;
                    }
                    else
                    {
                        direction = ListSortDirection.Ascending;
                    }
                }

                // The column's binding path names the FileInfo property to sort by, such as Name
                // or LastWriteTime.
                string propertyName = ((Binding)((GridViewColumnHeader)e.OriginalSource).Column.DisplayMemberBinding).Path.Path;
                SortList(propertyName, direction, sender);
                lastSortedHeader = header;
                lastSortDirection = direction;
            }
        }

        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            // Cancelling the browse dialog returns without closing, so the window stays open.
            if (sender == this.browseButton)
            {
                Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
                dialog.Filter = "Excel表格XLS|*.xls|Excel表格XLSX|*.xlsx";
                bool? result = dialog.ShowDialog();
                if (result == true)
                {
                    SelectedPath = Path.GetFullPath(dialog.FileName);
                }
                else
                {
                    return;
                }
            }

            if (sender == this.selectButton)
            {
                // Null when the current filter listed no files, so the button then does nothing.
                if (latestFile == null)
                {
                    return;
                }

                SelectedPath = latestFile.FullName;
            }

            // Any other sender, such as the confirm button, reaches here with the SelectedPath
            // already set by the list selection.
            DialogResult = true;
            Close();
        }
    }
}
