using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    // Exists nowhere in this program under any name: its plainest working form, read off its only caller
    // (the quick-button page map adds a row for the item made here; the calculator's twin at that place
    // is its ValueEditorWindow, whose Helper is the map item chosen). It lists the quantities of the edited
    // tree that the page map keeps; OK makes the map's item for the selected one on the page it was opened
    // for, as the page map's save makes a quantity's item (PageMappingWindow.OnEditClick), which the row
    // filler reads.
    public sealed class QuickButtonDialog : Window
    {
        private ListBox objectList = new ListBox();

        private int page;

        private PARAM.QUICKBUTTONMAPADATA map;

        internal PARAM.OBJEKTDATA SelectedItem;

        public QuickButtonDialog(MainWindow owner, int page, PARAM.QUICKBUTTONMAPADATA map)
        {
            this.page = page;
            this.map = map;
            // The quantities the page map's OK keeps an item for: those two levels under the system
            // object with an archive or instant value (PageMappingWindow.OnEditClick).
            foreach (PARAM.TreeNodeStructure node in owner.ActiveReportWindow.ParamTree.Nodes[0].Nodes)
            {
                foreach (PARAM.TreeNodeStructure quantity in node.Nodes)
                {
                    if (quantity.Tag.Attrib.MajiArchivniNeboOkamzitouHodnotu)
                        objectList.Items.Add(new ListBoxItem { Content = ((PARAM.OBJEKTCISLODATA)quantity.Tag).Nazev, Tag = quantity.Tag });
                }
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
                PARAM.OBJEKTCISLODATA quantity = (PARAM.OBJEKTCISLODATA)((ListBoxItem)objectList.SelectedItem).Tag;
                PARAM.QUICKBUTTONPRVEKMAPY item = new PARAM.QUICKBUTTONPRVEKMAPY(map);
                // The kind the calculator's value picker gives a quantity of the tree (scope VELICINA,
                // ValueEditorWindow.FormatHelper.ToDataType), which OK reads as Historie.
                item.Bit_Velicina = Telves.Comms.Core.Enums.TypDat.Konfigurovatelny;
                item.Bit_Stranka = (byte)page;
                item.AdresaDat.Update(quantity);
                item.SetTypZdroje(quantity.Typ);
                SelectedItem = item;
                DialogResult = true;
            }
        }
    }
}
