/*
 * Lets the user pick two counters from the main window's tree and hands both to
 * PARAM.VymenZavislostiNaVm. Counter-type objects that pass CommonParam.jeVelicinaMetrologicka
 * fill two parallel combo boxes, with the filter's Counter1 labelled and preselected. The
 * selection handler enables the exchange button only when two different counters are chosen.
 * Clicking it runs the call, reports the result through the main window and closes the dialog.
 */
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.Configuration
{
    /// <summary>
    /// Interakční logika pro CounterExchangeDialog.xaml
    /// </summary>
    public sealed partial class CounterExchangeDialog
    {
        MainWindow mainWindow;
        TreeStructure tree;
        public CounterExchangeDialog(MainWindow owner)
        {
            InitializeComponent();
            mainWindow = owner;
            mainWindow.ConfigureDialogWindow(this);
            tree = mainWindow.MainDetail.Tree;
            // The tree must be cached before this call, because FillCounters reads it.
            FillCounters();

        }
        public void OnNoOpExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {

        }
        public void OnCancelExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // DialogResult is left unset, so ShowDialog returns false for the caller.
            Close();
        }

        private void OnExchangeClick(object sender, System.Windows.RoutedEventArgs e)
        {
            ExchangeCounters();
        }
        private void ExchangeCounters()
        {
            // The casts assume both boxes have a selection, which the selection handler guarantees
            // by enabling the button only then. Only each counter's Cislo is passed, together with
            // the cached tree.
            var exchanged = Telves.Comms.Core.DataFabric.PARAM.VymenZavislostiNaVm(Telves.Comms.Core.Enums.TYP.eTypCitac, ((OBJEKTCISLODATA)((System.Windows.Controls.ComboBoxItem)oldCounterComboBox.SelectedItem).Tag).Cislo, ((OBJEKTCISLODATA)((System.Windows.Controls.ComboBoxItem)newCounterComboBox.SelectedItem).Tag).Cislo, tree);
            if (exchanged)
                mainWindow.ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);
            else
                mainWindow.ShowErrorMessage(CommonCore.Properties.Resources.sChybaOperace + " " + CommonCore.Properties.Resources.sVymenaCitace + ")");

            // This is set even when the exchange failed, so a true result means only that an
            // exchange was attempted.
            DialogResult = true;
            Close();
        }

        void FillCounters()
        {
            foreach (OBJEKTCISLODATA counter in tree.ListOfAll(k => k.Typ == Telves.Comms.Core.Enums.TYP.eTypCitac))
            {
                bool isMetrological = CommonCore.CommonParam.jeVelicinaMetrologicka(counter);

                if (isMetrological)
                {
                    // Each counter needs its own item per box because a ComboBoxItem can sit in
                    // only one ItemsControl. Both items share the same counter object as their
                    // Tag.
                    System.Windows.Controls.ComboBoxItem oldItem = new System.Windows.Controls.ComboBoxItem();
                    System.Windows.Controls.ComboBoxItem newItem = new System.Windows.Controls.ComboBoxItem();
                    oldItem.Content = CommonCore.CommonParam.dejNazevOznaceni(counter);
                    oldItem.Tag = counter;
                    newItem.Content = CommonCore.CommonParam.dejNazevOznaceni(counter);
                    newItem.Tag = counter;
                    oldCounterComboBox.Items.Add(oldItem);
                    newCounterComboBox.Items.Add(newItem);

                    bool isMainCounter = mainWindow.MainDetail.Filter.Counter1 != null && mainWindow.MainDetail.Filter.Counter1 == counter;


                    if (isMainCounter)
                    {
                        // Both labels get the same suffix so the main counter reads identically in
                        // either list.
                        oldItem.Content += " " + CommonCore.Properties.Resources.sAktivni.ToUpper() + ResourceStrings.jj(-103268089) + CommonCore.Properties.Resources.sHlavniCitac + ")";
                        newItem.Content += " " + CommonCore.Properties.Resources.sAktivni.ToUpper() + ResourceStrings.jj(-103268089) + CommonCore.Properties.Resources.sHlavniCitac + ")";
                    }
                }
            }

            oldCounterComboBox.SelectedIndex = 0;
            newCounterComboBox.SelectedIndex = 1;

            // Moves the old-counter selection to the item whose Tag is Counter1. If several items
            // match, the last one wins.
            for (int index = 0; index < oldCounterComboBox.Items.Count; index++)
            {
                var isMain = mainWindow.MainDetail.Filter.Counter1 != null && mainWindow.MainDetail.Filter.Counter1 == (CITACDATA)((System.Windows.Controls.ComboBoxItem)oldCounterComboBox.Items[index]).Tag;
                if (isMain)
                    oldCounterComboBox.SelectedIndex = index;
            }

            // Leaves the new-counter selection on the last index that differs from the old one.
            // With three items and the old selection at 2, it ends at 1. With the old selection at
            // 0, it ends at 2.
            for (int index = 0; index < newCounterComboBox.Items.Count; index++)
            {
                bool isOther = index != oldCounterComboBox.SelectedIndex;
                if (isOther)
                    newCounterComboBox.SelectedIndex = index;
            }

        }

        void OnCounterSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Both boxes are checked whatever the sender, so one handler serves either box.
            var bothSelected = oldCounterComboBox.SelectedItem != null && newCounterComboBox.SelectedItem != null;
            exchangeButton.IsEnabled = bothSelected;
            if (bothSelected) 
            {
                // Tags are compared by reference. This works because both lists carry the same
                // counter instances from the tree.
                var sameCounter = ((System.Windows.Controls.ComboBoxItem)oldCounterComboBox.SelectedItem).Tag == ((System.Windows.Controls.ComboBoxItem)newCounterComboBox.SelectedItem).Tag;
                if (sameCounter)
                    exchangeButton.IsEnabled = false;
            }
        }
    }
}
