/*
 * Fills the measured-quantity selector and refreshes which parameter and unit panels the window
 * shows. FillLevelItems rebuilds ModelBox with a leading "none" entry, the quantities read from
 * ParamTree and sometimes one fixed extra entry, each wrapped in an DisplayItem that carries its setup
 * source. RefreshFields writes the chosen standard into ParamTree.SystemData and collapses every
 * parameter panel. It then reopens the panels that standard uses and picks a unit-rule index from
 * which object types exist. It passes that index to ApplyFormulaRows and finally loads the density
 * and heating-value settings into the form. ApplyFormulaRows runs after the switch, so its panel
 * visibilities win over any the switch set.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace App
{
    public sealed partial class ParameterWindow : Window
    {
        /// <summary>
        /// Naplni obsah comboboxu objem433
        /// </summary>
        private void FillLevelItems(bool obj, int typVeliciny)
        {
            // Clearing first and always adding the "none" entry with a null Tag and source 0 keeps
            // index 0 meaning "no quantity" on every rebuild, even when obj is false and nothing
            // else is added.
            ModelBox.Items.Clear();
            ComboBoxItem cmbxi = new ComboBoxItem();
            cmbxi.Content = CommonCore.Properties.Resources.sNeni;
            DisplayItem veliciny = new DisplayItem();
            veliciny.Tag = null;
            veliciny.SetOrder(0);
            cmbxi.Tag = veliciny;
            ModelBox.Items.Add(cmbxi);

            if (obj)
            {
                // Only quantities not flagged JenSystemova are offered, sorted by Cislo so the
                // list order does not depend on how ParamTree stores them.
                List<OBJEKTCISLODATA> items = ParamTree.ListOfVeliciny(v => !v.JenSystemova).OrderBy(v => v.Cislo).ToList();
                foreach (OBJEKTCISLODATA velicina in items)
                {
                    cmbxi = new ComboBoxItem();
                    cmbxi.Content = velicina.Oznaceni;
                    veliciny = new DisplayItem();
                    veliciny.Tag = velicina;
                    // Source is Cislo plus one because 0 is already taken by the "none" entry; for
                    // example, a quantity with Cislo 0 gets source 1 and one with Cislo 4 gets
                    // source 5.
                    veliciny.SetOrder(velicina.Cislo + 1);
                    cmbxi.Tag = veliciny;
                    ModelBox.Items.Add(cmbxi);
                }

                // With zero or one quantity the type selector may be shown; with two or more it is
                // always collapsed. When obj is false its visibility is left as it was.
                if (items.Count == 0 || items.Count == 1)
                {
                    // A DV module with exactly one quantity hides the selector. Otherwise it is
                    // made visible unless SetupModul equals DisplayMode.Cancel.Second, in which
                    // case its visibility is not changed.
                    if (host.IsTypeCode137(ParamTree) && items.Count > 0)
                        cmbxObjTypeSetup.Visibility = Visibility.Collapsed;
                    else if (host.Device != DisplayMode.Cancel.Second)
                        cmbxObjTypeSetup.Visibility = Visibility.Visible;
                }
                else
                    cmbxObjTypeSetup.Visibility = Visibility.Collapsed;
            }
            // Because && binds tighter than ||, the extra entry is added for type 0 only under a
            // PSC module, but for type 1 under any module.
            if (host.IsTypeCode131(ParamTree) && typVeliciny == 0 || typVeliciny == 1)
            {
                cmbxi = new ComboBoxItem();
                // Type 0 and type 1 get different string-table captions, but both entries carry a
                // null Tag and the fixed source 3.
                if (typVeliciny == 0)
                    cmbxi.Content = StringTable.GetValue(StringTable.ID.He4He100);
                else
                    cmbxi.Content = StringTable.GetValue(StringTable.ID.He3He100);
                veliciny = new DisplayItem();
                veliciny.Tag = null;
                veliciny.SetOrder(3);
                cmbxi.Tag = veliciny;
                ModelBox.Items.Add(cmbxi);
            }
        }

        private void RefreshFields()
        {
            // The PS editor label is shown only when the HASP info reports jeTovarniKlic.
            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
                lblPSEditor.Visibility = Visibility.Visible;
            else
                lblPSEditor.Visibility = Visibility.Collapsed;

            // The combo index is cast straight to PREPOCETPODLENORMY, so the combo items must stay
            // in the enum's order. The chosen standard is stored on every refresh, before any
            // panel changes.
            ParamTree.SystemData.PrepocetPodleNormy = (PREPOCETPODLENORMY)cmbxPrepocetPodleNormy.SelectedIndex;
            // Every optional panel is collapsed first, so the switch below only turns on what the
            // current standard needs. Without this reset, panels from a previously chosen standard
            // would stay visible.
            grInitialTime.Visibility = Visibility.Collapsed;
            grArgonCount.Visibility = Visibility.Collapsed;
            grKTerm.Visibility = Visibility.Collapsed;
            grPurificationLevel.Visibility = Visibility.Collapsed;
            grChiuChuangHuan.Visibility = Visibility.Collapsed;
            grGERG2004.Visibility = Visibility.Collapsed;
            grOK.Visibility = Visibility.Collapsed;
            grConsultedPaper.Visibility = Visibility.Collapsed;
            grDVNParameters.Visibility = Visibility.Collapsed;
            grCH4Content.Visibility = Visibility.Collapsed;
            grCO2Content.Visibility = Visibility.Collapsed;
            grH2Content.Visibility = Visibility.Collapsed;
            grO2Content.Visibility = Visibility.Collapsed;
            grINContent.Visibility = Visibility.Collapsed;
            grARContent.Visibility = Visibility.Collapsed;
            grKRContent.Visibility = Visibility.Collapsed;
            grXEContent.Visibility = Visibility.Collapsed;
            grTCContent.Visibility = Visibility.Collapsed;
            grCOContent.Visibility = Visibility.Collapsed;
            grSO2Content.Visibility = Visibility.Collapsed;
            grH2SContent.Visibility = Visibility.Collapsed;

            CompositionText.Visibility = Visibility.Visible;
            CompositionText.Text = CommonCore.Properties.Resources.sSlozeniPlynuProcenta;
            lblVypPodleProcentNebodensity.IsEnabled = false;
            CompositionText.Visibility = Visibility.Collapsed;
            // Standards not listed, and ISO6796, leave all parameter panels collapsed.
            switch ((PREPOCETPODLENORMY)cmbxPrepocetPodleNormy.SelectedIndex)
            { 
                case PREPOCETPODLENORMY.STANDARD:
                    // This collapse is overwritten when ApplyFormulaRows sets the same panel
                    // further down.
                    spFireWobbeUnitSetup.Visibility = Visibility.Collapsed;
                    break;
                case PREPOCETPODLENORMY.ISO6796:
                    break;
                case PREPOCETPODLENORMY.GOST:
                case PREPOCETPODLENORMY.GOST8_661:
                    grKTerm.Visibility = Visibility.Visible;
                    grConsultedPaper.Visibility = Visibility.Visible;
                    // Only the two GOST standards enable the choice between percentage and
                    // density.
                    lblVypPodleProcentNebodensity.IsEnabled = true;
                    break;
                case PREPOCETPODLENORMY.NEL_US:
                    grKTerm.Visibility = Visibility.Visible;
                    grArgonCount.Visibility = Visibility.Visible;
                    break;
                case PREPOCETPODLENORMY.ISO15112_ISO12213:
                    grKTerm.Visibility = Visibility.Visible;
                    break;
                case PREPOCETPODLENORMY.BSMANUAL:
                    grKTerm.Visibility = Visibility.Visible;
                    grArgonCount.Visibility = Visibility.Visible;
                    break;
                // This standard opens every composition panel. AGA8 below opens a smaller set and
                // leaves out the CH4, KR, XE, TC, CO and H2S panels as well as GERG2004, OK and
                // DVN.
                case PREPOCETPODLENORMY.ISOATR13443_11570_6976_6570:
                    grInitialTime.Visibility = Visibility.Visible;
                    grArgonCount.Visibility = Visibility.Visible;
                    grKTerm.Visibility = Visibility.Visible;
                    grPurificationLevel.Visibility = Visibility.Visible;
                    grChiuChuangHuan.Visibility = Visibility.Visible;
                    grGERG2004.Visibility = Visibility.Visible;
                    grOK.Visibility = Visibility.Visible;
                    grConsultedPaper.Visibility = Visibility.Visible;
                    grDVNParameters.Visibility = Visibility.Visible;
                    grCH4Content.Visibility = Visibility.Visible;
                    grCO2Content.Visibility = Visibility.Visible;
                    grH2Content.Visibility = Visibility.Visible;
                    grO2Content.Visibility = Visibility.Visible;
                    grINContent.Visibility = Visibility.Visible;
                    grARContent.Visibility = Visibility.Visible;
                    grKRContent.Visibility = Visibility.Visible;
                    grXEContent.Visibility = Visibility.Visible;
                    grTCContent.Visibility = Visibility.Visible;
                    grCOContent.Visibility = Visibility.Visible;
                    grSO2Content.Visibility = Visibility.Visible;
                    grH2SContent.Visibility = Visibility.Visible;
                    break;
                case PREPOCETPODLENORMY.BSMANUAL2:
                    grKTerm.Visibility = Visibility.Visible;
                    grArgonCount.Visibility = Visibility.Visible;
                    break;
                case PREPOCETPODLENORMY.GERG2004:
                    grArgonCount.Visibility = Visibility.Visible;
                    grKTerm.Visibility = Visibility.Visible;
                    break;
                case PREPOCETPODLENORMY.AGA8:
                    grInitialTime.Visibility = Visibility.Visible;
                    grArgonCount.Visibility = Visibility.Visible;
                    grKTerm.Visibility = Visibility.Visible;
                    grPurificationLevel.Visibility = Visibility.Visible;
                    grChiuChuangHuan.Visibility = Visibility.Visible;
                    grConsultedPaper.Visibility = Visibility.Visible;
                    grCO2Content.Visibility = Visibility.Visible;
                    grH2Content.Visibility = Visibility.Visible;
                    grO2Content.Visibility = Visibility.Visible;
                    grINContent.Visibility = Visibility.Visible;
                    grARContent.Visibility = Visibility.Visible;
                    grSO2Content.Visibility = Visibility.Visible;
                    break;
                default:
                    break;
            }
            UpdateCompositionText();
            // The unit-rule index comes from which object types are present. Both 434 and 433 give
            // 0, only 433 gives 1, neither gives 2, and the remaining case, only 434, gives 3.
            if (HasObjectOfType(TYP._434) && HasObjectOfType(TYP._433))
                ApplyFormulaRows(0, (byte)cmbxPrepocetPodleNormy.SelectedIndex);
            else if (!HasObjectOfType(TYP._434) && HasObjectOfType(TYP._433))
                ApplyFormulaRows(1, (byte)cmbxPrepocetPodleNormy.SelectedIndex);
            else if (!HasObjectOfType(TYP._434) && !HasObjectOfType(TYP._433))
                ApplyFormulaRows(2, (byte)cmbxPrepocetPodleNormy.SelectedIndex);
            else
                ApplyFormulaRows(3, (byte)cmbxPrepocetPodleNormy.SelectedIndex);

            // The density value is inserted into a localized format string, so the unit text comes
            // from the string table and not from the code.
            DensityText.Text = string.Format(StringTable.GetValue(StringTable.ID.txtHutnotaJednotka), ParamTree.SystemData.Hutnota.ToString());
            // Both combo indexes come from enum casts, so the combo items must match the enum
            // order of PodminkyProHutnotu and PodminkyProSpalneTeplo.
            cmbxHutnota.SelectedIndex = (int)ParamTree.SystemData.PodminkyProHutnotu;
            // The heating value is converted together with its default unit type into the app's
            // display format, not shown with its raw ToString.
            HeatingValueText.Text = host.FormatValue(ParamTree.SystemData.SpalneTeplo, ParamTree.SystemData.TypSpalneTeploDefaultJednotka);
            lblVypocetHustoty.SelectedIndex = (int)ParamTree.SystemData.PodminkyProSpalneTeplo;
        }

        /// <summary>
        /// Zobrazí první okno výběru jednotek dle zadané souhrnné jednotky
        /// </summary>
        /// <param name="index"></param>
        /// <param name="jednotkaIndex"></param>
        private void ApplyFormulaRows(byte index, byte jednotkaIndex)
        {
            // UnitRule is called once per panel with the same three arguments, and each call reads
            // one visibility property. Together the calls set the visibility of all eight unit
            // panels from one rule, whatever the switch in RefreshFields set.
            spFireWobbeUnitSetup.Visibility = DisplayMode.UnitRule(index, jednotkaIndex, host.Device).FireWobbePanel;
            spHeatingValueUnitSetup.Visibility = DisplayMode.UnitRule(index, jednotkaIndex, host.Device).HeatingValuePanel;
            spDensityUnitSetup.Visibility = DisplayMode.UnitRule(index, jednotkaIndex, host.Device).DensityPanel;
            spVirialCoefUnitSetup.Visibility = DisplayMode.UnitRule(index, jednotkaIndex, host.Device).VirialCoefPanel;
            spSlopeToWobbeUnitSetup.Visibility = DisplayMode.UnitRule(index, jednotkaIndex, host.Device).SlopeToWobbePanel;
            spWobbeleptakonstUnitSetup.Visibility = DisplayMode.UnitRule(index, jednotkaIndex, host.Device).WobbeConstPanel;
            spMolarWeightUnitSetup.Visibility = DisplayMode.UnitRule(index, jednotkaIndex, host.Device).MolarWeightPanel;
            ThirdToggle.Visibility = DisplayMode.UnitRule(index, jednotkaIndex, host.Device).ThirdTogglePanel;
        }

        private void OnHeaderMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The header's mouse-down only passes its sender on to RouteComboSelection, which
            // picks what to select.
            RouteComboSelection(sender);
        }
    }
}
