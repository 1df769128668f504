using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its only caller
    // (the module write buttons send the position picked in moduleComboBox and show factoryPanel
    // only to a factory key on an Elcor3 system). It lists the real devices of the edited tree;
    // the factory panel carries the factory label and nothing the caller reads.
    public sealed class ModuleSelectionDialog : Window
    {
        internal ComboBox moduleComboBox = new ComboBox();

        internal StackPanel factoryPanel = new StackPanel();

        public ModuleSelectionDialog(MainWindow owner)
        {
            foreach (PARAM.OBJEKTDATA device in owner.DetailView.ParamTree.ListOfAll(o => o is PARAM.ZARIZENIDATA && o.Attrib.SkutecnaZarizeni))
            {
                moduleComboBox.Items.Add(new ComboBoxItem { Content = ((PARAM.ZARIZENIDATA)device).Nazev, Tag = device });
            }
            moduleComboBox.SelectedIndex = moduleComboBox.Items.Count > 0 ? 0 : -1;
            factoryPanel.Children.Add(new Label { Content = CommonCore.Properties.Resources.sTovarni });
            Button okButton = new Button { Content = "OK", IsDefault = true };
            okButton.Click += OnOkClick;
            StackPanel panel = new StackPanel();
            panel.Children.Add(moduleComboBox);
            panel.Children.Add(factoryPanel);
            panel.Children.Add(okButton);
            Content = panel;
            owner.ConfigureWindow(this);
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            if (moduleComboBox.SelectedIndex != -1)
                DialogResult = true;
        }
    }
}
