using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;

namespace App
{
    // Exists nowhere in this program under any name: its plainest working form, read off its only
    // caller (the counter exchange button, which counts the metrological counters first; the
    // calculator's and ParamEditor's twins open their counter exchange dialog there). The counter
    // picked first hands its dependencies to the one picked second.
    public sealed class MeterReplacementDialog : Window
    {
        private MainWindow mainWindow;

        private PARAM.TreeStructure paramTree;

        private readonly ComboBox fromCombo = new ComboBox();

        private readonly ComboBox toCombo = new ComboBox();

        public MeterReplacementDialog(MainWindow owner)
        {
            mainWindow = owner;
            paramTree = owner.DetailView.ParamTree;
            // The counters the caller counts: metrological ones.
            foreach (PARAM.OBJEKTCISLODATA counter in paramTree.ListOfAll(o => o.Typ == Enums.TYP.HraniPrvek))
            {
                if (!CommonCore.CommonParam.jeVelicinaMetrologicka(counter))
                    continue;
                fromCombo.Items.Add(new ComboBoxItem { Content = CommonCore.CommonParam.dejNazevOznaceni(counter), Tag = counter });
                toCombo.Items.Add(new ComboBoxItem { Content = CommonCore.CommonParam.dejNazevOznaceni(counter), Tag = counter });
            }
            fromCombo.SelectedIndex = 0;
            toCombo.SelectedIndex = 1;
            Button okButton = new Button { Content = "OK", IsDefault = true };
            okButton.Click += OnOkClick;
            StackPanel panel = new StackPanel();
            panel.Children.Add(fromCombo);
            panel.Children.Add(toCombo);
            panel.Children.Add(okButton);
            Content = panel;
            mainWindow.ConfigureWindow(this);
        }

        /// <summary>
        /// One counter picked in both lists leaves the dialog open; the result of the exchange is
        /// reported by message.
        /// </summary>
        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            PARAM.OBJEKTCISLODATA from = (PARAM.OBJEKTCISLODATA)((ComboBoxItem)fromCombo.SelectedItem).Tag;
            PARAM.OBJEKTCISLODATA to = (PARAM.OBJEKTCISLODATA)((ComboBoxItem)toCombo.SelectedItem).Tag;
            if (from == to)
                return;
            if (PARAM.VymenZavislostiNaVm(Enums.TYP.HraniPrvek, from.Cislo, to.Cislo, paramTree))
                mainWindow.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
            else
                mainWindow.ShowError(CommonCore.Properties.Resources.sChybaOperace + CommonCore.Properties.Resources.sVymenaCitace);
            DialogResult = true;
        }
    }
}
