using System.Data;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its only caller
    // (the file window's report hands it the file, the monthly and event archives and the event presence
    // table built from the short archive). Each table is shown in a grid of its own tab.
    public sealed class ComparisonWindow : Window
    {
        public ComparisonWindow(ContentDT content, DataTable monthArchive, DataTable eventArchive, DataTable eventPresence)
        {
            Title = CommonCore.Properties.Resources.sArchiv + " - " + content.treeStructure.SystemData.NazevStanice;
            TabControl tabs = new TabControl();
            foreach (DataTable table in new DataTable[] { monthArchive, eventArchive, eventPresence })
            {
                tabs.Items.Add(new TabItem { Header = table.TableName, Content = new DataGrid { IsReadOnly = true, ItemsSource = table.DefaultView } });
            }
            Content = tabs;
        }
    }
}
