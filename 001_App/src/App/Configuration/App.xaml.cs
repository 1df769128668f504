/*
 * Sets up the application at startup and handles the column headers of any DataGrid whose
 * ItemsSource is a DataView. OnStartup stores the arguments and sets tooltip defaults. When
 * jeTovarniKlic is false, it also takes one named mutex per entry of ViewModes.kas and shuts down
 * if any of them already exists. It then shows the language window unless that window reports a
 * file argument. In the header handlers, a left click toggles a single-column sort, typing in a
 * header box sets a LIKE RowFilter, and a right click undoes both. While a sort or filter is
 * active, rows are disabled and the headers get a tooltip.
 */
using System;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace App.Configuration
{
    public partial class CalculatorApp : Application
    {
        /// <summary>
        /// Holds e.Args once OnStartup has run and is null before then.
        /// </summary>
        public static string[] CommandLineArgs = null;
        /// <summary>
        /// OnStartup replaces this seven-slot array with one sized to ViewModes.kas when the mutex
        /// check runs; otherwise it stays seven null entries.
        /// </summary>
        public Mutex[] instanceMutexes = new Mutex[7];
        /// <summary>
        /// Created in OnStartup and later used by SetHeaderToolTips through its shell, so the
        /// header handlers depend on OnStartup having run first.
        /// </summary>
        private LanguageSelectionWindow languageWindow = null;
        /// <summary>
        /// These four static values have no checks; each getter returns null until its setter is
        /// first called.
        /// </summary>
        private static string settingOne;
        private static string settingTwo;
        private static string settingThree;
        private static CultureInfo uiCulture;

        /// <summary>
        /// The settings table (MainWindow.ArchiveTable2) as MainWindow saves it: its file in
        /// ConfigFolder, its table name and its language column.
        /// </summary>
        public static readonly string SettingsFileName = ResourceStrings.jj(-103254648);
        public static readonly string SettingsTableName = ResourceStrings.jj(-103254619);
        public static readonly string LanguageColumn = ResourceStrings.jj(-103280970);

        public static string GetSettingOne()
        {
            return settingOne;
        }

        public static void SetSettingOne(string s)
        {
            settingOne = s;
        }

        public static string GetSettingTwo()
        {
            return settingTwo;
        }

        public static void SetSettingTwo(string s)
        {
            settingTwo = s;
        }

        public static string GetSettingThree()
        {
            return settingThree;
        }

        public static void SetSettingThree(string s)
        {
            settingThree = s;
        }

        public static CultureInfo GetUiCulture()
        {
            return uiCulture;
        }

        public static void SetUiCulture(CultureInfo c)
        {
            uiCulture = c;
        }

        /// <summary>
        /// CommandLineArgs is assigned before base.OnStartup raises the Startup event, so Startup
        /// handlers can already read it.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            CommandLineArgs = e.Args;
            base.OnStartup(e);

            // OverrideMetadata throws if it is called twice for the same type and property, so
            // this block must run only once per process.
            ToolTipService.ShowOnDisabledProperty.OverrideMetadata(typeof(StackPanel), new FrameworkPropertyMetadata(true));
            ToolTipService.ShowOnDisabledProperty.OverrideMetadata(typeof(TextBox), new FrameworkPropertyMetadata(true));
            ToolTipService.ShowOnDisabledProperty.OverrideMetadata(typeof(RadioButton), new FrameworkPropertyMetadata(true));

            // Sets the show duration to 10000 ms, which is 10 seconds.
            ToolTipService.ShowDurationProperty.OverrideMetadata(typeof(DependencyObject), new FrameworkPropertyMetadata(10000));

            // The window is built before the mutex check because its hasFileArgument flag is read
            // afterwards; it is created even when startup then shuts down.
            languageWindow = new LanguageSelectionWindow(false);

            if (!AHoHASP.HASP.HaspInfo.jeTovarniKlic)
            {
                // Each name gets its own mutex, requested with initial ownership. If any name
                // already exists, startup shows the message, shuts down and returns, skipping the
                // language window. For example, if the second name exists, the first mutex was
                // already taken.
                instanceMutexes = new Mutex[ViewModes.kas.Length];
                for (int i = 0; i < ViewModes.kas.Length; i++)
                {
                    string sMutex = ViewModes.kas[i];
                    bool mutexWasCreated;
                    instanceMutexes[i] = new Mutex(true, sMutex, out mutexWasCreated);
                    if (!mutexWasCreated)
                    {
                        MessageBox.Show("Aplikace je již spuštěna.", "Chyba");
                        Application.Current.Shutdown();
                        return;
                    }
                }
            }

            // With a file argument, nothing here shows the window. Clearing OverrideCursor
            // restores the normal cursor.
            if (!languageWindow.hasFileArgument)
            {
                languageWindow.Show();
                Mouse.OverrideCursor = null;
                // Selects the third option as if its border had been clicked, passing null event
                // args.
                if (AHoHASP.HASP.HaspInfo.Je_VYVOJ_CELY) { languageWindow.OnOptionBorderMouseDown(languageWindow.ThirdOptionBorder, null); }
            }


        }

        /// <summary>
        /// Walks up the visual tree from the click source and acts only when it reaches a Label
        /// named "Text". A click elsewhere in the header, such as in the filter box, climbs to null
        /// and does nothing.
        /// </summary>
        private void OnColumnHeaderLeftButtonDown(object sender, RoutedEventArgs e)
        {
            DependencyObject dependencyObject = e.OriginalSource as DependencyObject;
            while (dependencyObject != null)
            {
                if (dependencyObject is Label lab && lab.Name == "Text")
                {
                    if (sender is System.Windows.Controls.Primitives.DataGridColumnHeader header && header != null)
                    {
                        System.Windows.Controls.DataGridColumn column = header.Column;
                        System.Windows.Controls.DataGrid dataGrid = FindParent<System.Windows.Controls.DataGrid>(header);

                        SetHeaderToolTips(dataGrid);
                        SetRowsEnabled(dataGrid, false);

                        // The cast assumes ItemsSource is a DataView over a DataTable.
                        // GetPropertyName turns a path like "[Name]" into "Name" so it can be
                        // matched against the table's columns.
                        System.Data.DataTable dt = ((System.Data.DataTable)((System.Data.DataView)dataGrid.ItemsSource).Table);
                        string sortPropertyName = GetPropertyName(column.SortMemberPath);
                        if (dt.Columns.Contains(sortPropertyName))
                        { 
                            if (dataGrid != null)
                            {
                                // The Tag stores the last direction, and null counts as
                                // "Ascending", so the first click sorts descending. For example,
                                // "Ascending" gives Descending, the Tag becomes "Descending", and
                                // the next click sorts ascending.
                                string tag = (header.Tag as string) ?? "Ascending";
                                System.ComponentModel.ListSortDirection sortDirection = (tag == "Ascending"
                                    ? System.ComponentModel.ListSortDirection.Descending
                                    : System.ComponentModel.ListSortDirection.Ascending);

                                header.Tag = sortDirection == System.ComponentModel.ListSortDirection.Ascending ? "Ascending" : "Descending";

                                // Clearing first keeps the sort to one column; the Tag of the
                                // previously sorted header keeps its old value.
                                dataGrid.Items.SortDescriptions.Clear();
                                dataGrid.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription(sortPropertyName, sortDirection));

                                ChangeSortGlyph(header);
                            }
                        }
                    }
                    break;
                }
                else
                    dependencyObject = System.Windows.Media.VisualTreeHelper.GetParent(dependencyObject);
            }
        }

        /// <summary>
        /// Acts only when the grid's ItemsSource is a DataView. It clears the sort and the filter,
        /// selects row 0, resets every generated header and re-enables the rows.
        /// </summary>
        private void OnColumnHeaderRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            System.Data.DataView dataView = null;
            System.Windows.Controls.DataGrid dataGrid = FindParent<System.Windows.Controls.DataGrid>(sender as System.Windows.Controls.Primitives.DataGridColumnHeader);
            if (dataGrid != null && dataGrid.ItemsSource as System.Data.DataView is System.Data.DataView view) { dataView = view; }
            if (dataView != null)
            {
                dataGrid.Items.SortDescriptions.Clear();
                dataView.RowFilter = string.Empty;
                dataGrid.SelectedIndex = 0;
                ResetColumnHeaders(dataGrid);
                SetRowsEnabled(dataGrid, true);
            }
        }

        /// <summary>
        /// Shows the Tag word itself as the label's content; a null Tag shows "Ascending".
        /// </summary>
        private void ChangeSortGlyph(System.Windows.Controls.Primitives.DataGridColumnHeader header)
        {
            if (header.Template.FindName("Text", header) is Label text)
            {
                string tag = header.Tag as string;
                if (tag == null) { tag = "Ascending"; }
                text.Content = tag;
            }
        }

        /// <summary>
        /// Tests obj itself first, then each visual parent, and returns null if no ancestor is a T.
        /// </summary>
        private T FindParent<T>(DependencyObject obj) where T : DependencyObject
        {
            while (obj != null)
            {
                T ret = obj as T;
                if (ret != null)
                    return ret;
                obj = VisualTreeHelper.GetParent(obj);
            }
            return default(T);
        }

        /// <summary>
        /// The filter text is lowercased; whether LIKE then matches case-sensitively depends on the
        /// table's CaseSensitive setting. Each box replaces the whole RowFilter, so typing in one
        /// column's box drops any filter from another column. Empty text removes the filter and
        /// re-enables the rows.
        /// </summary>
        private void Text_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tb = null;
            if (sender is TextBox txt) { tb = txt; }
            if (tb != null)
            {
                string filter = tb.Text.ToLower();
                System.Windows.Controls.Primitives.DataGridColumnHeader header =
                    this.FindParent<System.Windows.Controls.Primitives.DataGridColumnHeader>(tb);
                if (header != null)
                {
                    System.Windows.Controls.DataGridColumn column = header.Column;

                    System.Windows.Controls.DataGrid dataGrid = FindParent<System.Windows.Controls.DataGrid>(header);
                    SetHeaderToolTips(dataGrid);
                    if (dataGrid != null)
                    {
                        if (dataGrid.ItemsSource as System.Data.DataView is System.Data.DataView dataView)
                        {
                            if (!string.IsNullOrEmpty(filter))
                            {
                                System.Data.DataTable dt = dataView.Table;

                                string sortPropertyName = GetPropertyName(column.SortMemberPath);

                                string rowFilter = BuildRowFilter(dt, sortPropertyName, filter);

                                dataView.RowFilter = rowFilter;
                                SetRowsEnabled(dataGrid, false);
                            }
                            else
                            {
                                dataView.RowFilter = string.Empty;
                                SetRowsEnabled(dataGrid, true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns an empty filter, meaning no filtering, when the table lacks the column. For
        /// example, column "Name" with filter "a'b" gives "[Name] like '%a''b%'".
        /// </summary>
        private string BuildRowFilter(System.Data.DataTable dt, string propertyName, string filter)
        {
            var f = dt.Columns[propertyName];
            if (f == null) { return string.Empty; }
            else
                return "[" + propertyName + "] like '%" + EscapeLikeValue(filter) + "%'";
        }

        /// <summary>
        /// In DataColumn expressions, * and % are wildcards and brackets escape them, so wrapping
        /// these characters makes them literal, and a quote is doubled. For example, "50%" becomes
        /// "50[%]".
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '*' || c == '%' || c == '[' || c == ']')
                    sb.Append('[').Append(c).Append(']');
                else if (c == '\'')
                    sb.Append("''");
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        private void Label_MouseEnter(object sender, MouseEventArgs e)
        {
            Label label = sender as Label;
            if (label != null)
                label.Foreground = Brushes.Lime;
        }

        private void Label_MouseLeave(object sender, MouseEventArgs e)
        {
            Label label = sender as Label;
            if (label != null)
                label.Foreground = Brushes.White;
        }

        /// <summary>
        /// "[Price]" becomes "Price"; a path without both brackets is returned unchanged.
        /// </summary>
        private string GetPropertyName(string sortMemberPath)
        {
            if (sortMemberPath.StartsWith("[") && sortMemberPath.EndsWith("]"))
            {
                return sortMemberPath.Substring(1, sortMemberPath.Length - 2);
            }
            else { return sortMemberPath; }
        }

        /// <summary>
        /// Resets every generated header to "Ascending", both the Tag and the label, and empties
        /// its PART_textboxy box. Headers with no generated container are skipped.
        /// </summary>
        private void ResetColumnHeaders(System.Windows.Controls.DataGrid dataGrid)
        {
            System.Windows.Controls.Primitives.DataGridColumnHeadersPresenter header =
                    this.FindChild<System.Windows.Controls.Primitives.DataGridColumnHeadersPresenter>(dataGrid);
            if (header != null)
            {
                for (int i = 0; i < dataGrid.Columns.Count; i++)
                {
                    System.Windows.Controls.Primitives.DataGridColumnHeader c =
                        header.ItemContainerGenerator.ContainerFromIndex(i) as System.Windows.Controls.Primitives.DataGridColumnHeader;
                    if (c != null)
                    {
                        c.Tag = "Ascending";
                        Label label = c.Template.FindName("Text", c) as Label;
                        if (label != null)
                        {
                            label.Content = "Ascending";
                        }

                        TextBox filterTextBox = c.Template.FindName("PART_textboxy", c) as TextBox;
                        if (filterTextBox != null)
                        {
                            filterTextBox.Text = string.Empty;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Searches depth-first in child order and returns the first match. The parent itself is
        /// not tested, and the result is null when nothing matches.
        /// </summary>
        private T FindChild<T>(DependencyObject parent) where T : DependencyObject
        {
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);

                if (child is T result)
                {
                    return result;
                }

                T foundChild = FindChild<T>(child);
                if (foundChild != null)
                {
                    return foundChild;
                }
            }

            return default(T);
        }

        /// <summary>
        /// Gives every generated header's HeaderPresenter the same tooltip, built from sCasReset.
        /// It is rebuilt on each sort click and each filter keystroke.
        /// </summary>
        private void SetHeaderToolTips(System.Windows.Controls.DataGrid dataGrid)
        {
            System.Windows.Controls.Primitives.DataGridColumnHeadersPresenter header =
                    this.FindChild<System.Windows.Controls.Primitives.DataGridColumnHeadersPresenter>(dataGrid);
            if (header != null)
            {
                for (int i = 0; i < dataGrid.Columns.Count; i++)
                {
                    System.Windows.Controls.Primitives.DataGridColumnHeader c =
                        header.ItemContainerGenerator.ContainerFromIndex(i) as System.Windows.Controls.Primitives.DataGridColumnHeader;
                    if (c != null)
                    {
                        ContentPresenter contentPresenter = c.Template.FindName("HeaderPresenter", c) as System.Windows.Controls.ContentPresenter;
                        if (contentPresenter != null) { contentPresenter.ToolTip = languageWindow.shell.CreateErrorBanner(CommonCore.Properties.Resources.sCasReset); }
                    }
                }
            }
        }

        private void SetRowsEnabled(System.Windows.Controls.DataGrid dataGrid, bool isEnabled)
        {
            // Posted at Background priority so it runs after the grid has regenerated rows for the
            // new sort or filter. Items without a row container are skipped, and the method
            // returns before any row changes.
            dataGrid.Dispatcher.BeginInvoke((Action)(() =>
            {
                System.Windows.Controls.DataGridRow row;
                foreach (var item in dataGrid.Items)
                {
                    System.Windows.Controls.DataGridRow dataGridRow = dataGrid.ItemContainerGenerator.ContainerFromItem(item) as System.Windows.Controls.DataGridRow;
                    if (dataGridRow != null) { row = dataGridRow; }
                    else
                    { continue; }
                    row.IsEnabled = isEnabled;
                }
            }), System.Windows.Threading.DispatcherPriority.Background);
        }
    }
}
