using System.Windows;
using System.Windows.Controls;
using static Telves.Comms.Core.Enums;

namespace App.ParamEditor
{
    // Exists in this program under no name (the calculator's CommSetupWindow is the same dialog):
    // its plainest working form, read off its caller (the editor adds the chosen sensor kind on the
    // chosen port and, when a serial number was entered, writes the sensor's address by it).
    public sealed class AddDeviceDialog : Window
    {
        public sealed class DeviceSelection
        {
            public TYP DeviceType = TYP.POCIT;
            public ZARIZENIPORT Port = ZARIZENIPORT.HLAS0;
            public bool MetrologQuantity;
            public bool ReadAfterAdd;
            public uint ReadArgument;
        }

        public DeviceSelection Selection = new DeviceSelection();

        private readonly MainWindow mainWindow;
        private readonly RadioButton temperatureRadio = new RadioButton { Content = TYP.POCIT.ToString(), GroupName = "Type", IsChecked = true };
        private readonly RadioButton pressureRadio = new RadioButton { Content = TYP.TLAK.ToString(), GroupName = "Type" };
        private readonly RadioButton firstPortRadio = new RadioButton { Content = ZARIZENIPORT.HLAS0.ToString(), GroupName = "Port", IsChecked = true };
        private readonly RadioButton secondPortRadio = new RadioButton { Content = ZARIZENIPORT.HLAS1.ToString(), GroupName = "Port" };
        private readonly CheckBox metrologCheck = new CheckBox { Content = CommonCore.Properties.Resources.sMetrologicky };
        private readonly TextBox serialBox = new TextBox { MaxLength = 10 };

        public AddDeviceDialog(MainWindow owner, TYP? typeFilter)
        {
            mainWindow = owner;
            if (typeFilter == TYP.TLAK)
                pressureRadio.IsChecked = true;
            // Port one is taken once two sensors sit on it.
            if (mainWindow.ActiveReportWindow != null && mainWindow.ActiveReportWindow.ParamTree.PocetCidelIB0 >= 2)
            {
                secondPortRadio.IsChecked = true;
                firstPortRadio.IsEnabled = false;
            }
            Button okButton = new Button { Content = "OK", IsDefault = true };
            okButton.Click += OnOkClick;
            StackPanel panel = new StackPanel { Margin = new Thickness(10) };
            foreach (UIElement element in new UIElement[] { temperatureRadio, pressureRadio, firstPortRadio, secondPortRadio, metrologCheck, new Label { Content = CommonCore.Properties.Resources.sVyrobniC }, serialBox, okButton })
                panel.Children.Add(element);
            Content = panel;
            SizeToContent = SizeToContent.WidthAndHeight;
            mainWindow.ConfigureWindowLayout(this);
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            Selection.DeviceType = pressureRadio.IsChecked == true ? TYP.TLAK : TYP.POCIT;
            Selection.Port = secondPortRadio.IsChecked == true ? ZARIZENIPORT.HLAS1 : ZARIZENIPORT.HLAS0;
            Selection.MetrologQuantity = metrologCheck.IsChecked == true;
            Selection.ReadAfterAdd = serialBox.Text != string.Empty;
            if (Selection.ReadAfterAdd)
            {
                // A serial number has ten digits; digits three to five give the sensor kind, and
                // 840 to 849 mean pressure, which must match the chosen kind.
                var serial = mainWindow.ValidateTextBox(serialBox, AppConstants.FieldRole.UInt32);
                if (serial.IsInvalid || serialBox.Text.Length != 10)
                    return;
                int typeCode = int.Parse(serialBox.Text.Substring(2, 3));
                bool isPressure = typeCode >= 840 && typeCode <= 849;
                if (isPressure != (Selection.DeviceType == TYP.TLAK))
                {
                    mainWindow.ShowMessage(isPressure ? CommonCore.Properties.Resources.sMateTlakDavateTeplotu : CommonCore.Properties.Resources.sMateTeplotuDavateTlak);
                    return;
                }
                Selection.ReadArgument = (uint)serial.Value;
            }
            DialogResult = true;
        }
    }
}
