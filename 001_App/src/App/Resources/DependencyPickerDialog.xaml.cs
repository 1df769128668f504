/*
 * Lets the user choose a source and a different target among the TYP.CITAC objects of the tree
 * held by the main window's detail view, then passes both object numbers to
 * PARAM.VymenZavislostiNaVm. The constructor fills both combo boxes through HledejTypDat.
 * Selection changes keep the confirm button off while both boxes show the same object. Confirming
 * reports the outcome through the main window and closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace App.Resources
{
    public sealed partial class DependencyPickerDialog : Window
    {
        private MainWindow m;
        private TreeStructure zm;
        public DependencyPickerDialog(MainWindow mw)//prida vm zavislost
        {
            InitializeComponent();
            m = mw;
            m.ConfigureWindow(this);
            // zm must be set before HledejTypDat, which enumerates it.
            zm = m.DetailView.has;
            HledejTypDat();
        }
        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }

        public void OnNoOpExecuted(object sender, ExecutedRoutedEventArgs e)
        {

        }

        private void pridejPamet_b_Click(object sender, RoutedEventArgs e)
        {
            pridejKeKaterii();
        }

        private void pridejKeKaterii()
        {

            if (PARAM.VymenZavislostiNaVm(TYP.CITAC, ((OBJEKTCISLODATA)((ComboBoxItem)SourceComboBox.SelectedItem).Tag).Cislo,
                   ((OBJEKTCISLODATA)((ComboBoxItem)TargetComboBox.SelectedItem).Tag).Cislo, zm)) //vymeni zavislost vm
            {
                m.ShowStatusMessage(AppResources.LocalizedString1752771303());
            }
            else
            {
                m.ShowError(Strings.Message036() +
                    StringTable.jl(1752816773) + global::App.Resources.Resources.GetLocalizedText183() +
                    StringTable.jl(1752816798));
            }

            // DialogResult is true whether the call succeeded or not; only the status or error
            // message tells the two outcomes apart.
            this.DialogResult = true;
            this.Close();
        }


        private void HledejTypDat()
        {
            foreach (OBJEKTCISLODATA typ in zm.ListOfAll(typOb => typOb.Typ == TYP.CITAC))
            {
                if (ConfigTables.IsMetrologVolume(typ))
                {
                    // Each object gets two items because a WPF ComboBoxItem can belong to only one
                    // list; both share the same Tag object, which the selection check compares.
                    ComboBoxItem pc = new ComboBoxItem();
                    ComboBoxItem pc1 = new ComboBoxItem();
                    pc.Content = m.FormatObjectName(typ);
                    pc.Tag = typ;
                    pc1.Content = m.FormatObjectName(typ);
                    pc1.Tag = typ;

                    SourceComboBox.Items.Add(pc);
                    TargetComboBox.Items.Add(pc1);

                    // pc2 and pc3 are the same items already added, so the appended marker shows
                    // in both lists.
                    if (m.DetailView.haz.jkh != null && m.DetailView.haz.jkh == typ)
                    {
                        ComboBoxItem pc2 = pc;
                        pc2.Content = pc2.Content + StringTable.jl(1752816773) + AppResources.Text25.ToUpper() + StringTable.jl(1752817651) + Strings.LocalizedText89() + StringTable.jl(1752816798);
                        ComboBoxItem pc3 = pc1;
                        pc3.Content = pc3.Content + StringTable.jl(1752816773) + AppResources.Text25.ToUpper() + StringTable.jl(1752817651) + Strings.LocalizedText89() + StringTable.jl(1752816798);
                    }
                }
            }
            SourceComboBox.SelectedIndex  = 0;
            TargetComboBox.SelectedIndex = 1;


            // Moves the source off index 0 to the item whose object equals m.DetailView.haz.jkh,
            // if it is listed.
            for (int i = 0; i < SourceComboBox.Items.Count; i++)
            {
                if (m.DetailView.haz.jkh != null && m.DetailView.haz.jkh == (CITACDATA)((ComboBoxItem)SourceComboBox.Items[i]).Tag)
                {
                    SourceComboBox.SelectedIndex = i;
                }
            }
            // The target ends on the last index unequal to the source: with three items and source
            // 2 it ends at 1, and with source 0 it ends at 2.
            for (int i = 0; i < TargetComboBox.Items.Count; i++)
            {
                if (i == SourceComboBox.SelectedIndex) continue;
                TargetComboBox.SelectedIndex = i;
            }
        }

        private void vmistepamet_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The button stays enabled unless both boxes hold items with the same Tag, that is the
            // same object twice; an empty box leaves it enabled.
            ConfirmButton.IsEnabled = true;
            if (SourceComboBox.SelectedItem != null && TargetComboBox.SelectedItem != null)
            {
                if (((ComboBoxItem)SourceComboBox.SelectedItem).Tag == ((ComboBoxItem)TargetComboBox.SelectedItem).Tag)
                {
                    ConfirmButton.IsEnabled = false;
                }
            }
        }
    }
}
