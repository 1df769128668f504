/*
 * Lets the user pick two metrological TYPCITAC objects from the active report window's parameter
 * tree and runs DataFabric.PARAM.VymenZavislostiNaVm between them. The constructor captures that
 * tree once, fills both combos with the same entries, and preselects two different ones. Each
 * From/To pair of items shares one tag object. Selection changes disable Confirm while both combos
 * hold the same tag. Confirm passes both Cislo values to the tree operation, shows success or an
 * error, and closes with DialogResult true either way.
 */
using CommonCore;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telves.Comms.Core;
using DataFabric = Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    public sealed partial class MeterExchangeWindow : Window
    {
        #region Atributy a vlastnosti
        private MainWindow mainWindow;
        /// <summary>
        /// Taken from the report window that is active at construction; later changes of the active
        /// window are not followed.
        /// </summary>
        private DataFabric.PARAM.TreeStructure paramTree;
        #endregion Atributy a vlastnosti

        #region Konstruktory
        public MeterExchangeWindow(MainWindow okno)
        {
            InitializeComponent();
            mainWindow = okno;
            mainWindow.ConfigureWindowLayout(this);
            paramTree = mainWindow.ActiveReportWindow.ParamTree;
            NaplnSeznamy();
        }
        #endregion Konstruktory

        #region Pomocné metody
        private void VymenCitace()
        {
            // The From object's Cislo is passed before the To object's.
            var result = DataFabric.PARAM.VymenZavislostiNaVm((Enums.TYP)Constants.TYPCITAC,
                                                              ((DataFabric.PARAM.OBJEKTCISLODATA)((System.Windows.Controls.ComboBoxItem)FromCombo.SelectedItem).Tag).Cislo,
                                                              ((DataFabric.PARAM.OBJEKTCISLODATA)((System.Windows.Controls.ComboBoxItem)ToCombo.SelectedItem).Tag).Cislo,
                                                              paramTree);

            if (result)
            {
                mainWindow.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
            }
            else
            {
                mainWindow.ShowError(CommonCore.Properties.Resources.sChybaOperace + StringLookup.ws(-787202882) + CommonCore.Properties.Resources.sVymenaCitace + StringLookup.ws(-787203483));
            }
            // The result is true even when the operation failed, so the outcome is visible only in
            // the message shown.
            this.DialogResult = true;
            this.Close();
        }

        #endregion Pomocné metody

        #region Metody
        public void OnHelpCommand(object k, ExecutedRoutedEventArgs q)
        { }

        private void OnCloseCommand(object k, ExecutedRoutedEventArgs q)
        {
            Close();
        }

        private void ConfirmButton_Click(object k, RoutedEventArgs q)
        {
            VymenCitace();
        }

        private void NaplnSeznamy()
        {
            DataFabric.PARAM.OBJEKTCISLODATA potomek = default;
            System.Windows.Controls.ComboBoxItem z = default, na = default;
            bool jePotomekMetrologicky = default, jeTatoSekce = default;
            {foreach (DataFabric.PARAM.OBJEKTCISLODATA vm in this.paramTree.ListOfAll((DataFabric.PARAM.OBJEKTDATA okd) => okd.Typ == (Enums.TYP)Constants.TYPCITAC))
            {
                potomek = vm;
                jePotomekMetrologicky = CommonParam.jeVelicinaMetrologicka(potomek);
                // Non-metrological objects are skipped and never appear in either combo.
                if (!jePotomekMetrologicky)
                {
                    continue;
                }
                // Each combo needs its own item because a WPF item can have only one parent. Both
                // items get the same tag object, which Seznam_SelectionChanged relies on.
                ComboBoxItem cbiZ = new ComboBoxItem();
                z = cbiZ;
                z.Content = CommonParam.dejNazevOznaceni(potomek);
                z.Tag = potomek;
                ComboBoxItem cbiNa = new ComboBoxItem();
                na = cbiNa;
                na.Content = CommonParam.dejNazevOznaceni(potomek);
                na.Tag = potomek;
                FromCombo.Items.Add(z);
                ToCombo.Items.Add(na);
                // Only the entry whose object is the fabric's CitacFirst gets the marker suffix,
                // and it is appended to both labels.
                jeTatoSekce = mainWindow.ActiveReportWindow.Fabric.CitacFirst != null ? (DataFabric.EntityFabric)mainWindow.ActiveReportWindow.Fabric.CitacFirst == (DataFabric.EntityFabric)potomek : false;
                if (!jeTatoSekce)
                {
                    continue;
                }
                z.Content += StringLookup.ws(-787202882) + CommonCore.Properties.Resources.sAktivni.ToUpper() + StringLookup.ws(-787202851) + CommonCore.Properties.Resources.sHlavniCitac + StringLookup.ws(-787203483);
                na.Content += StringLookup.ws(-787202882) + CommonCore.Properties.Resources.sAktivni.ToUpper() + StringLookup.ws(-787202851) + CommonCore.Properties.Resources.sHlavniCitac + StringLookup.ws(-787203483);
            }}
            // These are defaults, refined by the two loops below.
            FromCombo.SelectedIndex = 0;
            ToCombo.SelectedIndex = 1;
            {for (int i = 0; i < FromCombo.Items.Count; i++)
            {
                // The loop does not stop at a match, so if several entries match CitacFirst, the
                // last one is selected.
                if (mainWindow.ActiveReportWindow.Fabric.CitacFirst != null && (DataFabric.EntityFabric)mainWindow.ActiveReportWindow.Fabric.CitacFirst == (DataFabric.EntityFabric)(DataFabric.PARAM.CITACDATA)((System.Windows.Controls.ComboBoxItem)FromCombo.Items[i]).Tag)
                {
                    FromCombo.SelectedIndex = i;
                }
            }}
            {for (int i = 0; i < ToCombo.Items.Count; i++)
            {
                // Ends on the last index that differs from From. For example, with three entries
                // and From at 0, To ends at 2; with From at 2, To ends at 1.
                if (i != FromCombo.SelectedIndex)
                {
                    ToCombo.SelectedIndex = i;
                }
            }}
        }

        private void Seznam_SelectionChanged(object k, SelectionChangedEventArgs q)
        {
            // Enabling first means a null selection on either side leaves Confirm enabled.
            ConfirmButton.IsEnabled = true;
            if (FromCombo.SelectedItem != null && ToCombo.SelectedItem != null)
            {
                // Tag is typed as object, so == compares references. Because an entry's two items
                // share one tag, this is true when both combos point at the same entry.
                if (((ComboBoxItem)FromCombo.SelectedItem).Tag == ((ComboBoxItem)ToCombo.SelectedItem).Tag)
                {
                    ConfirmButton.IsEnabled = false;
                }
            }
        }
        #endregion Metody
    }
}
