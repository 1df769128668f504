using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    // Exists nowhere in this program under any name: its plainest working form, read off its only caller
    // (the quick-button page map adds a row for the item made here; the calculator's twin at that place
    // is its ValueEditorWindow, whose Helper is the map item chosen). It lists the quantities of the edited
    // tree; OK makes the map's item for the selected one on the page it was opened for, as the page map's
    // save makes a quantity's item (PageMappingWindow.OnEditClick), which the row filler reads.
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
                PARAM.OBJEKTCISLODATA quantity = (PARAM.OBJEKTCISLODATA)((ListBoxItem)objectList.SelectedItem).Tag;
                PARAM.QUICKBUTTONPRVEKMAPY item = new PARAM.QUICKBUTTONPRVEKMAPY(map);
                item.Bit_Velicina = Telves.Comms.Core.Enums.TypDat.Binar;
                item.Bit_Stranka = (byte)page;
                item.AdresaDat.Update(quantity);
                item.SetTypZdroje(quantity.Typ);
                SelectedItem = item;
                DialogResult = true;
            }
        }
    }
}
