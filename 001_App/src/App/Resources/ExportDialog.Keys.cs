using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace App.Resources
{
    /// <summary>
    /// The key export choices KeyImportWindow opens this dialog with (the Configuration program's
    /// DeviceSearchWindow is the same dialog): the key type of the first device, the serial range,
    /// the expiry, and instead of the range either the devices of the range that hold keys
    /// (SelectedDevicesCheckBox) or a typed list of serials (NewDevicesCheckBox). No version of
    /// this class holds these members; they are written from that caller.
    /// </summary>
    public sealed partial class ExportDialog
    {
        internal struct KeyRange
        {
            internal uint SerialFrom;
            internal uint SerialTo;
            internal DateTime ValidTo;
        }

        internal ComboBox KeyTypeBox = new ComboBox();

        internal CheckBox SelectedDevicesCheckBox = new CheckBox();

        internal CheckBox NewDevicesCheckBox = new CheckBox();

        internal List<ulong> SelectedSerials = new List<ulong>();

        internal KeyRange Range;

        private readonly TextBox serialFromBox = new TextBox();

        private readonly TextBox serialToBox = new TextBox();

        private readonly TextBox validToBox = new TextBox();

        private readonly TextBox serialListBox = new TextBox { AcceptsReturn = true, Height = 60 };

        public ExportDialog(MainWindow owner, List<ulong> serials)
        {
            mainWindow = owner;
            mainWindow.ConfigureWindow(this);
            Title = owner.Title;
            SizeToContent = SizeToContent.WidthAndHeight;
            // As FillEnumCombo in the Configuration program: the key types of the first serial,
            // the last one selected.
            foreach (string name in KeyManager.ClassKeyManager.GetListEnumKey(serials[0]))
            {
                KeyTypeBox.Items.Add(new ComboBoxItem { Content = name, Tag = KeyManager.ClassKeyManager.GetEnumKey(name) });
            }
            KeyTypeBox.SelectedIndex = KeyTypeBox.Items.Count - 1;
            serialFromBox.Text = serials[0].ToString();
            serialToBox.Text = serials[serials.Count - 1].ToString();
            validToBox.Text = mainWindow.FormatDate(DateTime.MaxValue);
            SelectedDevicesCheckBox.Content = CommonCore.Properties.Resources.sZarizeni;
            NewDevicesCheckBox.Content = CommonCore.Properties.Resources.sNove;
            StackPanel panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(KeyTypeBox);
            panel.Children.Add(serialFromBox);
            panel.Children.Add(serialToBox);
            panel.Children.Add(validToBox);
            panel.Children.Add(SelectedDevicesCheckBox);
            panel.Children.Add(NewDevicesCheckBox);
            panel.Children.Add(serialListBox);
            Button ok = new Button { Content = CommonCore.Properties.Resources.sOK, IsDefault = true, Width = 80, HorizontalAlignment = HorizontalAlignment.Right };
            ok.Click += OnExportOkClick;
            panel.Children.Add(ok);
            Content = panel;
        }

        // As DeviceSearchWindow's OK: the range and expiry are read, then the serials the chosen
        // mode names (the range's devices with keys, or the typed list).
        private void OnExportOkClick(object sender, RoutedEventArgs e)
        {
            Range.SerialFrom = uint.Parse(serialFromBox.Text);
            Range.SerialTo = uint.Parse(serialToBox.Text);
            Range.ValidTo = DateTime.Parse(validToBox.Text, mainWindow.Culture);
            SelectedSerials = new List<ulong>();
            if (SelectedDevicesCheckBox.IsChecked == true)
            {
                SelectedSerials = KeyManager.ClassKeyManager.ListAllDeviceAvailable(Range.SerialFrom, Range.SerialTo);
            }
            if (NewDevicesCheckBox.IsChecked == true)
            {
                SelectedSerials = mainWindow.ParseIdList(serialListBox.Text);
            }
            DialogResult = true;
        }
    }
}
