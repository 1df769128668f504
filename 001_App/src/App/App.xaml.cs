/*
 * Startup and shared column-header behaviour for the data grids. OnStartup sets tooltip defaults
 * and builds the LanguageWindow. Unless HaspInfo.jeTovarniKlic is set, it takes a set of named
 * mutexes to find another running copy. It then shows the window on a page picked from HaspInfo or
 * the InitialTab setting. The header handlers wired in App.xaml work only on grids whose
 * ItemsSource is a DataView: left-click on the header label sorts, typing in the header text box
 * sets the view's RowFilter, and right-click clears both. While a sort or filter is active,
 * realized rows are disabled.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.ComponentModel;
using CommonCore;
using static AHoHASP.HASP;
using System.Data;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Input;
using System.Threading;
using System.Windows.Threading;

namespace App
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public sealed partial class GridApplication : Application
    {
        /// <summary>
        /// Command-line arguments kept in a static field so code without access to the startup
        /// event can read them.
        /// </summary>
        public static string[] StartupArgs;
        /// <summary>
        /// A column header's Tag: the direction its next click sorts in (as the Configuration
        /// version's header sort keeps it).
        /// </summary>
        private const string strSortAscending = "Ascending";
        private const string strSortDescending = "Descending";
        /// <summary>
        /// Mutexes stay referenced here for the life of the process, so the names stay held; the
        /// array is replaced with one sized to DisplayMode.mMutexNames when the check runs.
        /// </summary>
        public Mutex[] instanceMutexes = new Mutex[7];
        /// <summary>
        /// Set in OnStartup; the header handlers read dialog.ViewModel, so they rely on OnStartup
        /// having run first.
        /// </summary>
        private LanguageWindow dialog = null;

        protected override void OnStartup(StartupEventArgs e)
        {
            StartupArgs = e.Args;

            base.OnStartup(e);
            // Lets tooltips appear on disabled StackPanel, TextBox and RadioButton elements, and
            // keeps any tooltip open for 10000 ms.
            ToolTipService.ShowOnDisabledProperty.OverrideMetadata(typeof(StackPanel), new FrameworkPropertyMetadata(true));
            ToolTipService.ShowOnDisabledProperty.OverrideMetadata(typeof(TextBox), new FrameworkPropertyMetadata(true));
            ToolTipService.ShowOnDisabledProperty.OverrideMetadata(typeof(RadioButton), new FrameworkPropertyMetadata(true));
            ToolTipService.ShowDurationProperty.OverrideMetadata(typeof(DependencyObject), new FrameworkPropertyMetadata(10000));
            // The window is built before the instance check, and its openedFromFile flag later
            // decides whether it is shown.
            dialog = new LanguageWindow(false);
            //Kontrola multiinstance aplikace
            if (!HaspInfo.jeTovarniKlic)
            {
                string appName = System.AppDomain.CurrentDomain.FriendlyName;
                instanceMutexes = new Mutex[DisplayMode.mMutexNames.Length];
                for (int i = 0; i < DisplayMode.mMutexNames.Length; i++)
                {
                    string sMutexName = DisplayMode.mMutexNames[i];
                    bool onlyInstance;
                    // With initiallyOwned true, onlyInstance comes back false when a mutex of that
                    // name already exists; in that case this thread does not own it.
                    instanceMutexes[i] = new System.Threading.Mutex(true, sMutexName, out onlyInstance);
                    if (!onlyInstance)
                    {
                        MessageBox.Show("Spuštění souběžně více než jedné instance aplikace není povoleno.", "Upozornění!");
                        System.Windows.Application.Current.Shutdown();
                        // The start stops at the first name already taken; mutexes created before
                        // it stay in the array.
                        return;
                    }
                }
            }

            if (!dialog.openedFromFile)
            {
                // Spustim okno
                dialog.Show();
                // Clears any cursor forced over the whole application, so the normal pointer shows
                // once the window is up.
                Mouse.OverrideCursor = null;
                if (HaspInfo.Je_VYVOJ_CELY == true)
                {
                    //Zobrazim pouze zakladni kartu
                    dialog.OnOptionBorderMouseDown(dialog.OpenFileBorder, null);
                }
                else
                {
                    //Zobrazim kartu podle nastaveni
                    // (the start page the settings window's four-item combo stores: 0 none, 1-3 the three option borders)
                    switch (dialog.ViewModel.GetIntField(StringTable.Get(-434670909)))
                    {
                        case 0:
                            break;
                        case 1:
                            dialog.OnOptionBorderMouseDown(dialog.NewFileBorder, null);
                            break;
                        case 2:
                            dialog.OnOptionBorderMouseDown(dialog.ExistingFileBorder, null);
                            break;
                        case 3:
                            //Zobrazim pouze zakladni kartu
                            dialog.OnOptionBorderMouseDown(dialog.OpenFileBorder, null);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Only a click inside the header's fieldNameTextBlock label sorts; a click in the filter
        /// text box or elsewhere in the header finds no such label and does nothing.
        /// </summary>
        void label_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DependencyObject obj = e.OriginalSource as DependencyObject;
            while (obj != null)
            {
                Label label = obj as Label;
                if (label != null && label.Name == "fieldNameTextBlock")
                    break;
                obj = VisualTreeHelper.GetParent(obj);
            }

            if (obj != null)
            {
                DataGridColumnHeader columnHeader = sender as DataGridColumnHeader;

                if (columnHeader != null)
                {
                    DataGridColumn column = columnHeader.Column;
                    DataGrid dataGrid = FindParent<DataGrid>(columnHeader);
                    IsAscendingSortEnabled(dataGrid);

                    ShowUnfilteredRows(dataGrid, false);

                    // Assumes the grid's source is a DataView; the sort is applied only when the
                    // bracket-stripped SortMemberPath names a column of its table.
                    DataTable table = ((DataView)dataGrid.ItemsSource).Table;
                    string columnName = GetColumnNameFromBinding(column.SortMemberPath);

                    if (table.Columns.Contains(columnName))
                    {
                        if (dataGrid != null)
                        {
                            // Tag holds the direction the next click applies. A null Tag means
                            // descending, so the first click sorts descending and stores
                            // strSortAscending; the second sorts ascending and stores
                            // strSortDescending.
                            var nextSortTag = columnHeader.Tag as string ?? strSortDescending;
                            ListSortDirection nextSortDirection = nextSortTag == strSortDescending ? ListSortDirection.Descending : ListSortDirection.Ascending;

                            columnHeader.Tag = nextSortDirection == ListSortDirection.Ascending ? strSortDescending : strSortAscending;

                            // Clearing first keeps only one sort column at a time.
                            dataGrid.Items.SortDescriptions.Clear();
                            dataGrid.Items.SortDescriptions.Add(new SortDescription(columnName, nextSortDirection));
                            ColumnHeaders_setSortedLabelValue(columnHeader);
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Right-click removes sort and filter, selects the first row, resets all headers and
        /// re-enables the rows. Header Tags are left as they were, so each header's next click
        /// continues its own alternation.
        /// </summary>
        void label_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            DataGrid dataGrid = FindParent<DataGrid>(sender as DataGridColumnHeader);
            if (dataGrid != null && dataGrid.ItemsSource is DataView)
            {
                DataView view=dataGrid.ItemsSource as DataView;
                dataGrid.Items.SortDescriptions.Clear();
                view.RowFilter = string.Empty;
                dataGrid.SelectedIndex = 0;                
                ColumnHeaders_borderReset(dataGrid);
                ShowUnfilteredRows(dataGrid, true);
            }
        }
        /// <summary>
        /// The label shows the Tag, which is the direction the next click will sort.
        /// </summary>
        void ColumnHeaders_setSortedLabelValue(DataGridColumnHeader columnHeader)
        {
            Label sortedLabel = columnHeader.Template.FindName("fieldNameTextBlock", columnHeader) as Label;

            if (sortedLabel != null)
            {
                string sortDirection = columnHeader.Tag as string ?? strSortDescending;
                sortedLabel.Content = sortDirection;
            }
        }
        /// <summary>
        /// Walks up the visual tree starting at the element itself; returns null when nothing of
        /// type T is found or the start is null.
        /// </summary>
        private T FindParent<T>(DependencyObject dependencyObject) where T : DependencyObject
        {
            T parent = null;
            while (dependencyObject != null)
            {
                T temp = dependencyObject as T;
                if (temp != null)
                {
                    parent = temp;
                    break;
                }
                dependencyObject = VisualTreeHelper.GetParent(dependencyObject);
            }
            return parent;
        }
        void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Find which column header the text box is located in
            TextBox filterTextBox = sender as TextBox;
            string filterText = "";
            DataGridColumnHeader columnHeader = null;

            if (filterTextBox != null)
            {
                // Lowercased before building the filter.
                filterText = filterTextBox.Text.ToLower();

                columnHeader = FindParent<DataGridColumnHeader>(filterTextBox);

                if (columnHeader != null)
                {
                    DataGridColumn column = columnHeader.Column;
                    // Find the associated DataGrid

                    DataGrid dataGrid = FindParent<DataGrid>(columnHeader);

                    IsAscendingSortEnabled(dataGrid);

                    if (dataGrid != null)
                    {
                        // If the DataGrid has a DataView source, apply the filter
                        if (dataGrid.ItemsSource is DataView dataView)
                        {

                            if (!string.IsNullOrEmpty(filterText))
                            {
                                // Setting RowFilter replaces any filter typed into another
                                // column's header, though that header's text box keeps its text.
                                string filterString = FilterString(dataView.Table, GetColumnNameFromBinding(column.SortMemberPath), filterText);
                                dataView.RowFilter = filterString;
                                ShowUnfilteredRows(dataGrid, false);
                            }
                            else
                            {//Pokud neni filtr
                                dataView.RowFilter = string.Empty;
                                ShowUnfilteredRows(dataGrid, true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns an empty filter when the table has no such column. Otherwise it converts the
        /// value to a string so numbers and dates also match by substring. Example: typing a'b in
        /// column Name gives Convert([Name], 'System.String') LIKE '%a''b%'.
        /// </summary>
        private string FilterString(DataTable dT, string strField, string strFilter)
        {
            DataColumn column = dT.Columns[strField];

            if (column == null)
            {
                return string.Empty;
            }

            return $"Convert([{strField}], 'System.String') LIKE '%{EscapeLikeValue(strFilter)}%'";  
        }

        /// <summary>
        /// DataView LIKE treats * and % as wildcards and [ ] as brackets, so each is wrapped in
        /// brackets to match literally, and a single quote is doubled to stay inside the literal.
        /// Example: 50% becomes 50[%]. Null or empty input is returned unchanged.
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            StringBuilder escaped = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '*' || c == '%' || c == '[' || c == ']')
                    escaped.Append('[').Append(c).Append(']');
                else if (c == '\'')
                    escaped.Append("''");
                else
                    escaped.Append(c);
            }
            return escaped.ToString();
        }
        /// <summary>
        /// Hover highlight on the header label; MouseLeave restores the template's white.
        /// </summary>
        void label_MouseEnter(object sender, MouseEventArgs e)
        {
            Label senderL = sender as Label;
            if (senderL != null)
            {
                senderL.Foreground = Brushes.Lime;
            }
        }
        void label_MouseLeave(object sender, MouseEventArgs e)
        {
            Label senderL = sender as Label;
            if (senderL != null)
            {
                senderL.Foreground = Brushes.White;
            }
        }
        #region BINDING, SORT, FILTER
        /// <summary>
        /// Binding paths to DataRowView columns may be in indexer form: [Name] becomes Name, and
        /// any other path is returned as is.
        /// </summary>
        private string GetColumnNameFromBinding(string sortProperty)
        {
            string propertyName = sortProperty;
            if (propertyName.StartsWith("[") && propertyName.EndsWith("]"))
                propertyName = sortProperty.Substring(1, sortProperty.Length - 2);
            return propertyName;
        }

        /// <summary>
        /// Only headers whose containers exist are reset. Clearing each filter box raises
        /// TextChanged, which runs the filter handler with empty text and so also clears RowFilter
        /// and re-enables rows.
        /// </summary>
        void ColumnHeaders_borderReset(DataGrid dataGrid)
        {
            DataGridColumnHeader columnHeader;

            var columnHeadersPresenter = FindVisualChild<DataGridColumnHeadersPresenter>(dataGrid);

            if (columnHeadersPresenter != null)
            {
                for (int i = 0; i < dataGrid.Columns.Count; ++i)
                {
                    columnHeader = columnHeadersPresenter.ItemContainerGenerator.ContainerFromIndex(i) as DataGridColumnHeader;

                    if (columnHeader != null)
                    {
                        Label sortedLabel = columnHeader.Template.FindName("fieldNameTextBlock", columnHeader) as Label;
                        if (sortedLabel != null)
                        {
                            sortedLabel.Content = strSortDescending;
                        }

                        TextBox filterTextBox = columnHeader.Template.FindName("filterTextBox", columnHeader) as TextBox;
                        if (filterTextBox != null)
                        {
                            filterTextBox.Text = string.Empty;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first search in child order; returns the first match, or null.
        /// </summary>
        private T FindVisualChild<T>(DependencyObject parent) where T : DependencyObject
        {
            int itemCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < itemCount; ++i)
            {
                var child = VisualTreeHelper.GetChild(parent, i);

                var foundChild = child as T;

                if (foundChild != null)
                    return foundChild;

                var innerFoundChild = FindVisualChild<T>(child);

                if (innerFoundChild != null)
                    return innerFoundChild;
            }
            return null;
        }


        /// <summary>
        /// Sets the tooltip of each realized header's SortIcon presenter to the text
        /// dialog.ViewModel.ziskejZdroj returns for sCasReset.
        /// </summary>
        void IsAscendingSortEnabled(DataGrid dataGrid)
        {
            DataGridColumnHeader columnHeader;

            var columnHeadersPresenter = FindVisualChild<DataGridColumnHeadersPresenter>(dataGrid);

            if (columnHeadersPresenter != null)
            {
                for (int i = 0; i < dataGrid.Columns.Count; ++i)
                {
                    columnHeader = columnHeadersPresenter.ItemContainerGenerator.ContainerFromIndex(i) as DataGridColumnHeader;

                    if (columnHeader != null)
                    {
                        ContentPresenter sortedLabel = columnHeader.Template.FindName("SortIcon", columnHeader) as ContentPresenter;
                        if (sortedLabel != null)
                        {
                            sortedLabel.ToolTip = dialog.ViewModel.CreateWarningPanel(CommonCore.Properties.Resources.sCasReset);
                        }
                    }
                }
            }
        }
        private void ShowUnfilteredRows(DataGrid dataGrid, bool setEnabled)
        {
            // Queued at Background priority so it runs after the sort or filter has regenerated
            // the rows. Rows without a container, such as virtualized ones, return null and are
            // skipped.
            dataGrid.Dispatcher.BeginInvoke(new Action(() =>
            {
                foreach (var item in dataGrid.Items)
                {
                    var row = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromItem(item);
                    if (row != null)
                    {
                        row.IsEnabled = setEnabled;
                    }
                }
            }), DispatcherPriority.Background);
        }
        #endregion
    }
}
