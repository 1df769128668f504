/*
 * Works out which parameter panels the editor window shows for the standard chosen in
 * ChoiceBox272, then fills the calorific-value fields from Tree.SystemData. UpdateVisibility first
 * collapses every panel that depends on the standard and then shows again the ones a given
 * standard needs. It then calls UpdateSummary and hands a further set of rows to
 * ApplyRowVisibility, picking a counter mode from which of two counter types are present.
 * HandleMouseDown passes the clicked element on to RefreshControl.
 */
namespace App.Configuration {
    public sealed partial class ParameterEditorWindow : System.Windows.Window {
        private void UpdateVisibility() {
            // LicensedPanel is hidden first and shown only when isFactoryKey is true. That flag is
            // read from the static jeTovarniKlic on every call.
            LicensedPanel.Visibility = System.Windows.Visibility.Collapsed;
            bool isFactoryKey = AHoHASP.HASP.HaspInfo.jeTovarniKlic;
            if (isFactoryKey) {
                LicensedPanel.Visibility = System.Windows.Visibility.Visible;
            }
            // The selected index is stored into Tree.SystemData before any panel is touched, so
            // the stored standard follows the combo box on every call.
            Tree.SystemData.PrepocetPodleNormy = (Telves.Comms.Core.Enums.PREPOCETPODLENORMY)ChoiceBox272.SelectedIndex;
            // All 21 panels that depend on the standard are collapsed here. The switch below then
            // only lists the panels to show, and a panel left out of a case stays hidden.
            HeatPanel.Visibility = System.Windows.Visibility.Collapsed;
            CalorificPanel.Visibility = System.Windows.Visibility.Collapsed;
            ConditionPanel.Visibility = System.Windows.Visibility.Collapsed;
            HumidityPanel.Visibility = System.Windows.Visibility.Collapsed;
            MoisturePanel.Visibility = System.Windows.Visibility.Collapsed;
            AshPanel.Visibility = System.Windows.Visibility.Collapsed;
            Panel306.Visibility = System.Windows.Visibility.Collapsed;
            CarbonPanel.Visibility = System.Windows.Visibility.Collapsed;
            HydrogenPanel.Visibility = System.Windows.Visibility.Collapsed;
            OxygenPanel.Visibility = System.Windows.Visibility.Collapsed;
            NitrogenPanel.Visibility = System.Windows.Visibility.Collapsed;
            ChlorinePanel.Visibility = System.Windows.Visibility.Collapsed;
            FluorinePanel.Visibility = System.Windows.Visibility.Collapsed;
            DensityPanel2.Visibility = System.Windows.Visibility.Collapsed;
            Panel330.Visibility = System.Windows.Visibility.Collapsed;
            Panel333.Visibility = System.Windows.Visibility.Collapsed;
            Panel336.Visibility = System.Windows.Visibility.Collapsed;
            FlowPanel.Visibility = System.Windows.Visibility.Collapsed;
            LevelPanel.Visibility = System.Windows.Visibility.Collapsed;
            Panel345.Visibility = System.Windows.Visibility.Collapsed;
            FactorPanel.Visibility = System.Windows.Visibility.Collapsed;
            CompositionText.Visibility = System.Windows.Visibility.Visible;
            CompositionText.Text = CommonCore.Properties.Resources.sSlozeniPlynuProcenta;
            // CompositionPanel starts disabled for every standard, and only cases 2 and 10 enable
            // it.
            CompositionPanel.IsEnabled = false;
            CompositionText.Visibility = System.Windows.Visibility.Collapsed;
            Telves.Comms.Core.Enums.PREPOCETPODLENORMY standard = (Telves.Comms.Core.Enums.PREPOCETPODLENORMY)ChoiceBox272.SelectedIndex;
            // Case 1, and any value with no case of its own (such as -1 when nothing is selected),
            // leaves every reset panel hidden.
            switch (standard) {
            default:
                break;
            case (Telves.Comms.Core.Enums.PREPOCETPODLENORMY)0:
                // ExtraPanel is set again by ApplyRowVisibility near the end of this method, which
                // runs for every standard.
                ExtraPanel.Visibility = System.Windows.Visibility.Collapsed;
                break;
            case (Telves.Comms.Core.Enums.PREPOCETPODLENORMY)1:
                break;
            case (Telves.Comms.Core.Enums.PREPOCETPODLENORMY)2:
            case (Telves.Comms.Core.Enums.PREPOCETPODLENORMY)10:
                ConditionPanel.Visibility = System.Windows.Visibility.Visible;
                CarbonPanel.Visibility = System.Windows.Visibility.Visible;
                CompositionPanel.IsEnabled = true;
                break;
            // Standards 3, 5, 7 and 8 all show the same pair, Condition and Calorific, while
            // standard 4 shows Condition alone.
            case (Telves.Comms.Core.Enums.PREPOCETPODLENORMY)3:
                ConditionPanel.Visibility = System.Windows.Visibility.Visible;
                CalorificPanel.Visibility = System.Windows.Visibility.Visible;
                break;
            case (Telves.Comms.Core.Enums.PREPOCETPODLENORMY)4:
                ConditionPanel.Visibility = System.Windows.Visibility.Visible;
                break;
            case (Telves.Comms.Core.Enums.PREPOCETPODLENORMY)5:
                ConditionPanel.Visibility = System.Windows.Visibility.Visible;
                CalorificPanel.Visibility = System.Windows.Visibility.Visible;
                break;
            // Standard 6 shows every one of the 21 panels that were collapsed above.
            case (Telves.Comms.Core.Enums.PREPOCETPODLENORMY)6:
                HeatPanel.Visibility = System.Windows.Visibility.Visible;
                CalorificPanel.Visibility = System.Windows.Visibility.Visible;
                ConditionPanel.Visibility = System.Windows.Visibility.Visible;
                HumidityPanel.Visibility = System.Windows.Visibility.Visible;
                MoisturePanel.Visibility = System.Windows.Visibility.Visible;
                AshPanel.Visibility = System.Windows.Visibility.Visible;
                Panel306.Visibility = System.Windows.Visibility.Visible;
                CarbonPanel.Visibility = System.Windows.Visibility.Visible;
                HydrogenPanel.Visibility = System.Windows.Visibility.Visible;
                OxygenPanel.Visibility = System.Windows.Visibility.Visible;
                NitrogenPanel.Visibility = System.Windows.Visibility.Visible;
                ChlorinePanel.Visibility = System.Windows.Visibility.Visible;
                FluorinePanel.Visibility = System.Windows.Visibility.Visible;
                DensityPanel2.Visibility = System.Windows.Visibility.Visible;
                Panel330.Visibility = System.Windows.Visibility.Visible;
                Panel333.Visibility = System.Windows.Visibility.Visible;
                Panel336.Visibility = System.Windows.Visibility.Visible;
                FlowPanel.Visibility = System.Windows.Visibility.Visible;
                LevelPanel.Visibility = System.Windows.Visibility.Visible;
                Panel345.Visibility = System.Windows.Visibility.Visible;
                FactorPanel.Visibility = System.Windows.Visibility.Visible;
                break;
            case (Telves.Comms.Core.Enums.PREPOCETPODLENORMY)7:
                ConditionPanel.Visibility = System.Windows.Visibility.Visible;
                CalorificPanel.Visibility = System.Windows.Visibility.Visible;
                break;
            case (Telves.Comms.Core.Enums.PREPOCETPODLENORMY)8:
                CalorificPanel.Visibility = System.Windows.Visibility.Visible;
                ConditionPanel.Visibility = System.Windows.Visibility.Visible;
                break;
            // Standard 9 shows 12 of those panels. It leaves Ash, Panel306, Hydrogen, Oxygen,
            // Panel333, Panel336, Flow, Level and Factor hidden.
            case (Telves.Comms.Core.Enums.PREPOCETPODLENORMY)9:
                HeatPanel.Visibility = System.Windows.Visibility.Visible;
                CalorificPanel.Visibility = System.Windows.Visibility.Visible;
                ConditionPanel.Visibility = System.Windows.Visibility.Visible;
                HumidityPanel.Visibility = System.Windows.Visibility.Visible;
                MoisturePanel.Visibility = System.Windows.Visibility.Visible;
                CarbonPanel.Visibility = System.Windows.Visibility.Visible;
                NitrogenPanel.Visibility = System.Windows.Visibility.Visible;
                ChlorinePanel.Visibility = System.Windows.Visibility.Visible;
                FluorinePanel.Visibility = System.Windows.Visibility.Visible;
                DensityPanel2.Visibility = System.Windows.Visibility.Visible;
                Panel330.Visibility = System.Windows.Visibility.Visible;
                Panel345.Visibility = System.Windows.Visibility.Visible;
                break;
            }
            UpdateSummary();
            // The counter mode depends on whether counters of type 77 and 76 exist: both gives 0,
            // 76 without 77 gives 1, neither gives 2, and the only case left, 77 without 76, gives
            // 3. For example, with only a type-76 counter the first test fails, the second
            // succeeds and mode 1 is used.
            bool hasBoth = HasCounterOfType((Telves.Comms.Core.Enums.TYP)77) && HasCounterOfType((Telves.Comms.Core.Enums.TYP)76);
            if (hasBoth) {
                // In the default unchecked context, casting SelectedIndex to byte turns -1 (no
                // selection) into 255.
                ApplyRowVisibility(0, (byte)ChoiceBox272.SelectedIndex);
            } else {
                bool hasSecondOnly = !HasCounterOfType((Telves.Comms.Core.Enums.TYP)77) && HasCounterOfType((Telves.Comms.Core.Enums.TYP)76);
                if (hasSecondOnly) {
                    ApplyRowVisibility(1, (byte)ChoiceBox272.SelectedIndex);
                } else {
                    bool hasNone = !HasCounterOfType((Telves.Comms.Core.Enums.TYP)77) && !HasCounterOfType((Telves.Comms.Core.Enums.TYP)76);
                    if (hasNone) {
                        ApplyRowVisibility(2, (byte)ChoiceBox272.SelectedIndex);
                    } else {
                        ApplyRowVisibility(3, (byte)ChoiceBox272.SelectedIndex);
                    }
                }
            }
            // The calorific fields are filled after the layout is set, and both text boxes use the
            // same format string from ResourceStrings.jj(-103253357).
            CalorificValueBox.Text = string.Format(ResourceStrings.jj(-103253357), (object)Tree.SystemData.Hutnota.ToString());
            // The combo index is the stored enum value cast to int, so the order of the combo
            // items must match the order of the enum.
            CalorificConditionCombo.SelectedIndex = (int)Tree.SystemData.PodminkyProHutnotu;
            CalorificHeatBox.Text = string.Format(ResourceStrings.jj(-103253357), (object)(System.Convert.ToDouble(Tree.SystemData.SpalneTeplo.ToString()) * Telves.Comms.Core.Constants.DigitJednotek[Tree.SystemData.TypSpalneTeploDefaultJednotka] + Telves.Comms.Core.Constants.OffsetJednotek[Tree.SystemData.TypSpalneTeploDefaultJednotka]));
            CalorificConversionCombo.SelectedIndex = (int)Tree.SystemData.PodminkyProSpalneTeplo;
        }
        /// <summary>
        /// Sets eight controls from ViewModes.kbi, passing the counter mode worked out in
        /// UpdateVisibility, the standard index and hostWindow.CurrentAccess. kbi is called once
        /// per control with the same arguments, and each line takes a different member of the
        /// result.
        /// </summary>
        private void ApplyRowVisibility(byte counterMode, byte standardIndex) {
            ExtraPanel.Visibility = ViewModes.kbi(counterMode, standardIndex, hostWindow.CurrentAccess).kda;
            Panel395.Visibility = ViewModes.kbi(counterMode, standardIndex, hostWindow.CurrentAccess).kdc;
            Panel399.Visibility = ViewModes.kbi(counterMode, standardIndex, hostWindow.CurrentAccess).kcy;
            NotePanel.Visibility = ViewModes.kbi(counterMode, standardIndex, hostWindow.CurrentAccess).kdb;
            Panel403.Visibility = ViewModes.kbi(counterMode, standardIndex, hostWindow.CurrentAccess).kdd;
            DetailPanel.Visibility = ViewModes.kbi(counterMode, standardIndex, hostWindow.CurrentAccess).kcz;
            ActionButton.Visibility = ViewModes.kbi(counterMode, standardIndex, hostWindow.CurrentAccess).kde;
            ExpandToggle.Visibility = ViewModes.kbi(counterMode, standardIndex, hostWindow.CurrentAccess).kdf;
        }
        /// <summary>
        /// Passes the element that got the mouse press on to RefreshControl. The event arguments
        /// are not used, and the event is not marked as handled.
        /// </summary>
        private void HandleMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            RefreshControl(sender);
        }
    }
}
