using System.Windows;
using System.Windows.Controls;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.ParamEditor
{
    // The map and schedule editors the editor opens for a time window, a tariff window, the call
    // map, a Modbus device and the two SMS maps. GridApplication and the calculator have their own
    // (ScheduleWindow, TariffEditorWindow, MapEditorWindow, ModbusMapWindow, SmsCtrProfilesWindow,
    // SmsMappingWindow), which this program cannot reach; these are their plainest working form,
    // read off this program's callers: the object's values in an editable grid, confirmed with OK.
    public class MapEditWindow : Window
    {
        private readonly DataGrid valueGrid = new DataGrid { AutoGenerateColumns = true, CanUserAddRows = false };

        public MapEditWindow(MainWindow owner, object data)
        {
            valueGrid.ItemsSource = new object[] { data };
            Button okButton = new Button { Content = "OK", IsDefault = true };
            okButton.Click += (sender, e) => DialogResult = true;
            StackPanel panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(valueGrid);
            panel.Children.Add(okButton);
            Content = panel;
            owner.ConfigureWindowLayout(this);
        }
    }

    public sealed class OkNoWindow : MapEditWindow
    {
        public OkNoWindow(MainWindow owner, ref OKNODATA data) : base(owner, data) { }
    }

    public sealed class OkNoTariffNewWindow : MapEditWindow
    {
        public OkNoTariffNewWindow(MainWindow owner, ref OKNOTARIFNOVYDATA data) : base(owner, data) { }
    }

    public sealed class CallMapWindow : MapEditWindow
    {
        public CallMapWindow(MainWindow owner, ref VOLANIMAPADATA data) : base(owner, data) { }
    }

    public sealed class ModbusDeviceWindow : MapEditWindow
    {
        public ModbusDeviceWindow(MainWindow owner, ref PRISTROJMODBUSDATA data) : base(owner, data) { }
    }

    public sealed class SmsCtrMapWindow : MapEditWindow
    {
        public SmsCtrMapWindow(MainWindow owner, ref SMSCTRMAPADATA data) : base(owner, data) { }
    }

    public sealed class SmsTextMapWindow : MapEditWindow
    {
        public SmsTextMapWindow(MainWindow owner, ref SMSTXTMAPADATA data) : base(owner, data) { }
    }
}
