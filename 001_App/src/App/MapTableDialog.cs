using System.Collections;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App
{
    // The four map editors the parameter window's LoadObject2 opens for a call map, a quick-button
    // map, an SMS control map and a Modbus device exist nowhere in this program under any name (the
    // calculator's and Resources' twins at that switch are their own map windows): their plainest
    // working form, read off that caller. Each lists the map's elements in a grid whose cells edit
    // the elements in place; OK confirms, as the caller counts a true result as a change.
    public class MapTableDialog : Window
    {
        public MapTableDialog(MainWindow owner, IEnumerable rows)
        {
            DataGrid grid = new DataGrid { ItemsSource = rows, AutoGenerateColumns = true, CanUserAddRows = false, CanUserDeleteRows = false };
            Button okButton = new Button { Content = "OK", IsDefault = true };
            okButton.Click += OnOkClick;
            DockPanel panel = new DockPanel();
            DockPanel.SetDock(okButton, Dock.Bottom);
            panel.Children.Add(okButton);
            panel.Children.Add(grid);
            Content = panel;
            owner.ConfigureWindow(this);
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }

    public sealed class CallMapDialog : MapTableDialog
    {
        public CallMapDialog(MainWindow owner, ref PARAM.VOLANIMAPADATA map) : base(owner, map.MapaHodnot) { }
    }

    public sealed class QuickButtonDialog : MapTableDialog
    {
        public QuickButtonDialog(MainWindow owner, ref PARAM.QUICKBUTTONMAPADATA map) : base(owner, map.MapaHodnot) { }
    }

    public sealed class SmsControlDialog : MapTableDialog
    {
        public SmsControlDialog(MainWindow owner, ref PARAM.SMSCTRMAPADATA map) : base(owner, map.Profil) { }
    }

    public sealed class ModbusDeviceDialog : MapTableDialog
    {
        public ModbusDeviceDialog(MainWindow owner, ref PARAM.PRISTROJMODBUSDATA device) : base(owner, device.MapaDotazu) { }
    }
}
