/*
 * Sets up and guards the period controls from objects attached to each combo box's Tag and from
 * the device nodes under the first root of ParamTree. InitializePeriodCombos turns each stored
 * period in seconds into an index in Constants.PeriodaCas. FindFreeAddress and LoadGasDataAsync
 * both scan the same child nodes of the tree. RefreshControlsState enables or hides controls
 * depending on HasBothEntities and host.Device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace App
{
    /// <summary>
    /// Interakční logika pro ParameterWindow.xaml
    /// </summary>
    public sealed partial class ParameterWindow : Window
    {
        #region Načtení

        void InitializePeriodCombos()
        {
            // The handler is detached so that setting SelectedIndex below does not fire
            // OnPeriodSelectionChanged; it is reattached at the end.
            foreach (var c in unitComboBoxes)
                c.SelectionChanged -= OnPeriodSelectionChanged;

            // The first two boxes must hold SYSTEMDATA tags or the cast throws. Array.IndexOf
            // returns -1 for a value missing from PeriodaCas, which clears the selection.
            unitComboBoxes[0].SelectedIndex = Array.IndexOf(Constants.PeriodaCas, ((SYSTEMDATA) unitComboBoxes[0].Tag).NejmensiPeriodaSekund);
            unitComboBoxes[1].SelectedIndex = Array.IndexOf(Constants.PeriodaCas, ((SYSTEMDATA) unitComboBoxes[1].Tag).PeriodaArchivuSekund);
            // These loops run after the fixed assignments, so a box whose Tag matches a later loop
            // gets its selection overwritten.
            for (int i = 0; i < unitComboBoxes.Count; i++)
                if(unitComboBoxes[i].Tag != null && unitComboBoxes[i].Tag is ZARIZENIDATA)
                    unitComboBoxes[i].SelectedIndex = Array.IndexOf(Constants.PeriodaCas, ((ZARIZENIDATA) unitComboBoxes[i].Tag).NejmensiPeriodaSekund);
            for (int i = 0; i < unitComboBoxes.Count; i++)
                if (unitComboBoxes[i].Tag != null && unitComboBoxes[i].Tag is CITACPERIODAMERENIDATA)
                    unitComboBoxes[i].SelectedIndex = Array.IndexOf(Constants.PeriodaCas, ((CITACPERIODAMERENIDATA) unitComboBoxes[i].Tag).PeriodaMereniSekund);


            foreach (var c in unitComboBoxes)
                c.SelectionChanged += OnPeriodSelectionChanged;
        }
        #endregion

        #region Uložení
        async Task<TLAKELGASDATA> LoadGasDataAsync(TYP? Typ)
        {
            // A null Typ matches any gas node. First throws when nothing matches, and the method
            // returns without awaiting anything.
            return
            ParamTree.Nodes[0].Nodes.Where(n => n.Tag != null && n.Tag is TLAKELGASDATA && (Typ == null || ((TLAKELGASDATA)n.Tag).Typ == ((TYP)Typ)))
                .Select(n => (TLAKELGASDATA)n.Tag).First();
        }
        byte FindFreeAddress(ZARIZENIPORT port)
        {
            var Presne = new List<int>();
            // Collects the addresses of type 37 and 38 nodes on the given port.
            for (int i = 0; i < ParamTree.Nodes[0].Nodes.Count; i++)
                if (ParamTree.Nodes[0].Nodes[i].Tag.Typ.In(
                       (TYP)37,
                       (TYP)38
                    )
                    &&
                 ((ZARIZENIDATA)ParamTree.Nodes[0].Nodes[i].Tag).Bit_PORT == port)
                    Presne.Add(((TLAKELGASDATA)ParamTree.Nodes[0].Nodes[i].Tag).Adresa);
            // Picks the smallest address from 1 to 10 that is not taken. With 1, 2 and 4 in use it
            // returns 3; if all ten are taken, it returns 0.
            return Convert.ToByte(
                Enumerable.Range(1, 10).Except(Presne).FirstOrDefault()
                );
        }
        internal void RefreshControlsState()
        {
            bool Overit = HasBothEntities();

            if (Overit)
            {
                EnableRadio.IsEnabled = true;
                // For any other Device value the panel keeps its current visibility.
                if (host.Device == 0 || host.Device == (DisplayMode.Cancel) 1) PeriodPanel.Visibility = Visibility.Visible;
            }
            else
            {
                EnableRadio.IsEnabled = false;
                PeriodPanel.Visibility = Visibility.Collapsed;
            }
        }
        #endregion
    }
}
