// Stand-in for the ChartKit library (ChartKit.ChartWindow): shows each table it is given in its own tab as a grid
// (the stand-in draws no chart); its DataContext is the MainViewModel of the first table.
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace ChartKit
{
    public class ChartWindow : Window
    {
        public ChartWindow(DataTable table) : this(table, false)
        {
        }

        /// <summary>With live set, rows that later reach the view model (RefreshNewTable) appear as they come.</summary>
        public ChartWindow(DataTable table, bool live)
        {
            Show(new DataTable[] { table });
        }

        public ChartWindow(DataTable interval, DataTable vs, DataTable events)
        {
            Show(new DataTable[] { interval, vs, events });
        }

        private void Show(DataTable[] tables)
        {
            DataContext = new MainViewModel(tables[0]);
            TabControl tabs = new TabControl();
            foreach (DataTable table in tables)
            {
                DataGrid grid = new DataGrid { IsReadOnly = true, ItemsSource = table == null ? null : table.DefaultView };
                tabs.Items.Add(new TabItem { Header = table == null ? string.Empty : table.TableName, Content = grid });
            }
            Content = tabs;
            Width = 800;
            Height = 600;
        }
    }
}
