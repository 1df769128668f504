using static AHoHASP.HASP;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;
namespace App.Resources
{
    public sealed partial class MainApplication : Application
    {
        public static string[] StartupArgs;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static string primaryValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static string secondaryValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static string tertiaryValue;

        public Mutex[] instanceMutexes = new Mutex[7];

        private StartupWindow startupWindow = null;

        public static string GetPrimaryValue()
        {
            return primaryValue;
        }

        public static void SetPrimaryValue(string value)
        {
            primaryValue = value;
        }

        public static string GetSecondaryValue()
        {
            return secondaryValue;
        }

        public static void SetSecondaryValue(string value)
        {
            secondaryValue = value;
        }

        public static string GetTertiaryValue()
        {
            return tertiaryValue;
        }

        public static void SetTertiaryValue(string value)
        {
            tertiaryValue = value;
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            StartupArgs = e.Args;
            base.OnStartup(e);
            ToolTipService.ShowOnDisabledProperty.OverrideMetadata(typeof(StackPanel), new FrameworkPropertyMetadata(true));
            ToolTipService.ShowOnDisabledProperty.OverrideMetadata(typeof(TextBox), new FrameworkPropertyMetadata(true));
            ToolTipService.ShowOnDisabledProperty.OverrideMetadata(typeof(RadioButton), new FrameworkPropertyMetadata(true));
            ToolTipService.ShowDurationProperty.OverrideMetadata(typeof(DependencyObject), new FrameworkPropertyMetadata(10000));
            startupWindow = new StartupWindow(false);
            bool jeTovarniKlic = HaspInfo.jeTovarniKlic;
            if (!jeTovarniKlic)
            {
                instanceMutexes = new Mutex[ConfigTables.SecondaryLabels.Length];
                for (int i = 0; i < ConfigTables.SecondaryLabels.Length; i++)
                {
                    string text = ConfigTables.SecondaryLabels[i];
                    bool flag;
                    instanceMutexes[i] = new Mutex(true, text, out flag);
                    bool flag2 = !flag;
                    if (flag2)
                    {
                        MessageBox.Show("Aplikace already opened.", "Error");
                        Application.Current.Shutdown();
                        return;
                    }
                }
            }
            bool flag3 = !startupWindow.OpenedFromFile;
            if (flag3)
            {
                startupWindow.Show();
                Mouse.OverrideCursor = null;
                bool je_VYVOJ_CELY = HaspInfo.Je_VYVOJ_CELY;
                if (je_VYVOJ_CELY)
                {
                    startupWindow.OnModeBorderMouseDown(startupWindow.ModeBorderC, null);
                }
            }
        }

        private void OnColumnHeaderClick(object sender, RoutedEventArgs e)
        {
            DependencyObject current = e.OriginalSource as DependencyObject;
            while (current != null)
            {
                Label label = current as Label;
                bool flag = label != null && label.Name == "TextHeader";
                if (flag)
                {
                    DataGridColumnHeader dataGridColumnHeader = sender as DataGridColumnHeader;
                    bool flag2 = dataGridColumnHeader != null;
                    if (flag2)
                    {
                        DataGridColumn column = dataGridColumnHeader.Column;
                        DataGrid dataGrid = FindParent<DataGrid>(dataGridColumnHeader);
                        UpdateHeaderToolTips(dataGrid);
                        SetRowsEnabled(dataGrid, false);
                        DataTable table = ((DataView)dataGrid.ItemsSource).Table;
                        string text = TrimBrackets(column.SortMemberPath);
                        bool flag3 = table.Columns.Contains(text);
                        if (flag3)
                        {
                            bool flag4 = dataGrid != null;
                            if (flag4)
                            {
                                string text2 = dataGridColumnHeader.Tag as string ?? "desc";
                                ListSortDirection direction = (text2 == "desc") ? ListSortDirection.Descending : ListSortDirection.Ascending;
                                dataGridColumnHeader.Tag = ((direction == ListSortDirection.Ascending) ? "desc" : "asc");
                                dataGrid.Items.SortDescriptions.Clear();
                                dataGrid.Items.SortDescriptions.Add(new SortDescription(text, direction));
                                UpdateSortLabel(dataGridColumnHeader);
                            }
                        }
                    }
                    break;
                }
                current = VisualTreeHelper.GetParent(current);
            }
        }

        private void OnColumnHeaderRightClick(object sender, MouseButtonEventArgs e)
        {
            DataGrid dataGrid = FindParent<DataGrid>(sender as DataGridColumnHeader);
            DataView dataView = (dataGrid != null) ? dataGrid.ItemsSource as DataView : null;
            bool flag2 = dataView != null;
            if (flag2)
            {
                dataGrid.Items.SortDescriptions.Clear();
                dataView.RowFilter = string.Empty;
                dataGrid.SelectedIndex = 0;
                ResetHeaders(dataGrid);
                SetRowsEnabled(dataGrid, true);
            }
        }

        private void UpdateSortLabel(DataGridColumnHeader header)
        {
            Label label = header.Template.FindName("TextHeader", header) as Label;
            bool flag = label != null;
            if (flag)
            {
                string text = header.Tag as string ?? "desc";
                label.Content = text;
            }
        }

        private T FindParent<T>(DependencyObject element) where T : DependencyObject
        {
            while (element != null)
            {
                T t = element as T;
                bool flag = t != null;
                if (flag)
                {
                    return t;
                }
                element = VisualTreeHelper.GetParent(element);
            }
            return default(T);
        }

        private void OnFilterTextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            bool flag = textBox != null;
            if (flag)
            {
                string lower = textBox.Text.ToLower();
                DataGridColumnHeader dataGridColumnHeader = this.FindParent<DataGridColumnHeader>(textBox);
                bool flag3 = dataGridColumnHeader != null;
                if (flag3)
                {
                    DataGridColumn column = dataGridColumnHeader.Column;
                    DataGrid dataGrid = this.FindParent<DataGrid>(dataGridColumnHeader);
                    UpdateHeaderToolTips(dataGrid);
                    DataView dataView = null;
                    bool flag4;
                    if (dataGrid != null)
                    {
                        dataView = (dataGrid.ItemsSource as DataView);
                        flag4 = (dataView != null);
                    }
                    else
                    {
                        flag4 = false;
                    }
                    bool flag5 = flag4;
                    if (flag5)
                    {
                        bool flag6 = !string.IsNullOrEmpty(lower);
                        if (flag6)
                        {
                            string text = BuildFilterExpression(dataView.Table, TrimBrackets(column.SortMemberPath), lower);
                            dataView.RowFilter = text;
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

        private string BuildFilterExpression(DataTable table, string columnName, string value)
        {
            DataColumn dataColumn = table.Columns[columnName];
            bool flag = dataColumn == null;
            string result;
            if (flag)
            {
                result = string.Empty;
            }
            else
            {
                result = "[" + columnName + "] LIKE '%" + EscapeLikeValue(value) + "%'";
            }
            return result;
        }

        private string EscapeLikeValue(string value)
        {
            StringBuilder builder = new StringBuilder(value.Length);
            foreach (char ch in value)
            {
                if (ch == '[' || ch == ']' || ch == '*' || ch == '%')
                {
                    builder.Append('[').Append(ch).Append(']');
                }
                else if (ch == '\'')
                {
                    builder.Append("''");
                }
                else
                {
                    builder.Append(ch);
                }
            }
            return builder.ToString();
        }

        private void OnHeaderLabelMouseEnter(object sender, MouseEventArgs e)
        {
            Label label = sender as Label;
            bool flag = label != null;
            if (flag)
            {
                label.Foreground = Brushes.Lime;
            }
        }

        private void OnHeaderLabelMouseLeave(object sender, MouseEventArgs e)
        {
            Label label = sender as Label;
            bool flag = label != null;
            if (flag)
            {
                label.Foreground = Brushes.White;
            }
        }

        private string TrimBrackets(string path)
        {
            bool flag = path.StartsWith("[") && path.EndsWith("]");
            string result;
            if (flag)
            {
                result = path.Substring(1, path.Length - 2);
            }
            else
            {
                result = path;
            }
            return result;
        }

        private void ResetHeaders(DataGrid dataGrid)
        {
            DataGridColumnHeadersPresenter dataGridColumnHeadersPresenter = this.FindChild<DataGridColumnHeadersPresenter>(dataGrid);
            bool flag = dataGridColumnHeadersPresenter != null;
            if (flag)
            {
                for (int i = 0; i < dataGrid.Columns.Count; i++)
                {
                    DataGridColumnHeader dataGridColumnHeader = dataGridColumnHeadersPresenter.ItemContainerGenerator.ContainerFromIndex(i) as DataGridColumnHeader;
                    bool flag2 = dataGridColumnHeader != null;
                    if (flag2)
                    {
                        Label label = dataGridColumnHeader.Template.FindName("TextHeader", dataGridColumnHeader) as Label;
                        bool flag3 = label != null;
                        if (flag3)
                        {
                            label.Content = "desc";
                        }
                        TextBox textBox = dataGridColumnHeader.Template.FindName("filterTextBox", dataGridColumnHeader) as TextBox;
                        bool flag4 = textBox != null;
                        if (flag4)
                        {
                            textBox.Text = string.Empty;
                        }
                    }
                }
            }
        }

        private T FindChild<T>(DependencyObject parent) where T : DependencyObject
        {
            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childrenCount; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                T t = child as T;
                bool flag = t != null;
                if (flag)
                {
                    return t;
                }
                T t2 = this.FindChild<T>(child);
                bool flag2 = t2 != null;
                if (flag2)
                {
                    return t2;
                }
            }
            return default(T);
        }

        private void UpdateHeaderToolTips(DataGrid dataGrid)
        {
            DataGridColumnHeadersPresenter dataGridColumnHeadersPresenter = this.FindChild<DataGridColumnHeadersPresenter>(dataGrid);
            bool flag = dataGridColumnHeadersPresenter != null;
            if (flag)
            {
                for (int i = 0; i < dataGrid.Columns.Count; i++)
                {
                    DataGridColumnHeader dataGridColumnHeader = dataGridColumnHeadersPresenter.ItemContainerGenerator.ContainerFromIndex(i) as DataGridColumnHeader;
                    bool flag2 = dataGridColumnHeader != null;
                    if (flag2)
                    {
                        ContentPresenter contentPresenter = dataGridColumnHeader.Template.FindName("MyContent", dataGridColumnHeader) as ContentPresenter;
                        bool flag3 = contentPresenter != null;
                        if (flag3)
                        {
                            contentPresenter.ToolTip = startupWindow.Context.Translate(Strings.Message015());
                        }
                    }
                }
            }
        }

        private void SetRowsEnabled(DataGrid dataGrid, bool enabled)
        {
            dataGrid.Dispatcher.BeginInvoke(new Action(delegate ()
            {
                foreach (object item in dataGrid.Items)
                {
                    DataGridRow dataGridRow = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromItem(item);
                    bool flag2 = dataGridRow != null;
                    if (flag2)
                    {
                        dataGridRow.IsEnabled = enabled;
                    }
                }
            }), DispatcherPriority.Background, new object[0]);
        }
    }
}
