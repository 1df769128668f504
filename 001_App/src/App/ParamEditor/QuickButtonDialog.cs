using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    // Exists nowhere in this program under any name: its plainest working form, read off its only caller
    // (the quick-button page map adds a row for the object picked here; the calculator's twin at that place
    // is its ValueEditorWindow). It lists the quantities of the edited tree; OK takes the selected one.
    public sealed class QuickButtonDialog : Window
    {
        private ListBox objectList = new ListBox();

        internal PARAM.OBJEKTDATA SelectedItem;

        public QuickButtonDialog(MainWindow owner, int page, PARAM.QUICKBUTTONMAPADATA map)
        {
            foreach (PARAM.OBJEKTCISLODATA quantity in owner.ActiveReportWindow.ParamTree.ListOfVeliciny(x => x is PARAM.VELICINADATA))
            {
                objectList.Items.Add(new ListBoxItem { Content = quantity.Nazev, Tag = quantity });
            }
            Button okButton = new Button { Content = "OK", IsDefault = true };
            okButton.Click += OnOkClick;
            DockPanel panel = new DockPanel();
            DockPanel.SetDock(okButton, Dock.Bottom);
            panel.Children.Add(okButton);
            panel.Children.Add(objectList);
            Content = panel;
            owner.ConfigureWindowLayout(this);
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            if (objectList.SelectedItem != null)
            {
                SelectedItem = (PARAM.OBJEKTDATA)((ListBoxItem)objectList.SelectedItem).Tag;
                DialogResult = true;
            }
        }
    }
}
