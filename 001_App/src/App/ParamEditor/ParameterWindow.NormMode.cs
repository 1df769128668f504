/*
 * Shows or hides the parameter window's rows according to the composition norm picked in
 * CompositionCombo, and then fills the density and calorific fields from the parameter tree's
 * system data. ApplyNormMode first collapses every optional row and then re-shows the rows that
 * the selected norm needs. It then passes a mode byte to ApplyResultVisibility. The mode depends
 * on which of two device-type values HasValueOfType reports, and
 * AppConstants.GetResultRowVisibility turns it into visibilities for the result rows and buttons.
 * OnNormModeClick only forwards its sender to HandleMenuClick.
 */
namespace App.ParamEditor {
    using System;
    
    
    public sealed partial class ParameterWindow : System.Windows.Window {

        /// <summary>
        /// Device type that HasValueOfType checks when ApplyNormMode picks the result-row mode. The
        /// mode byte depends on whether this type and SecondDeviceType are present.
        /// </summary>
        private const Telves.Comms.Core.Enums.TYP FirstDeviceType = (Telves.Comms.Core.Enums.TYP)77;

        /// <summary>
        /// Second device type checked next to FirstDeviceType; the four presence combinations map
        /// to mode bytes 0 to 3.
        /// </summary>
        private const Telves.Comms.Core.Enums.TYP SecondDeviceType = (Telves.Comms.Core.Enums.TYP)76;

        /// <summary>
        /// Rebuilds row visibility for the currently selected norm, stores that norm in SystemData,
        /// and refreshes the density and calorific fields. It has no parameters and reads the
        /// selection straight from CompositionCombo, so it reflects whatever index the combo holds
        /// when called.
        /// </summary>
        private void ApplyNormMode() {
            this.HumidityRow.Visibility = System.Windows.Visibility.Collapsed;
            bool isFactoryKey;
            // HumidityRow stays collapsed unless HaspInfo.jeTovarniKlic is true.
            isFactoryKey = AHoHASP.HASP.HaspInfo.jeTovarniKlic;
            if (isFactoryKey) {
                this.HumidityRow.Visibility = System.Windows.Visibility.Visible;
            }
            // The combo's SelectedIndex is cast directly to the enum, so the combo items must be
            // in the same order as the PREPOCETPODLENORMY values. An index of -1 becomes an enum
            // value with no named member.
            this.ParamTree.SystemData.PrepocetPodleNormy = ((Telves.Comms.Core.Enums.PREPOCETPODLENORMY)(this.CompositionCombo.SelectedIndex));
            // Every optional row is collapsed here and the switch below only makes rows visible. A
            // row added to the switch must also be collapsed in this list, or it will stay visible
            // after the user picks a norm that does not use it.
            this.HeaderRow.Visibility = System.Windows.Visibility.Collapsed;
            this.MoistureRow.Visibility = System.Windows.Visibility.Collapsed;
            this.AshRow.Visibility = System.Windows.Visibility.Collapsed;
            this.VolatileRow.Visibility = System.Windows.Visibility.Collapsed;
            this.CarbonRow.Visibility = System.Windows.Visibility.Collapsed;
            this.HydrogenRow.Visibility = System.Windows.Visibility.Collapsed;
            this.NitrogenRow.Visibility = System.Windows.Visibility.Collapsed;
            this.SulphurRow.Visibility = System.Windows.Visibility.Collapsed;
            this.OxygenRow.Visibility = System.Windows.Visibility.Collapsed;
            this.ChlorineRow.Visibility = System.Windows.Visibility.Collapsed;
            this.WaterRow.Visibility = System.Windows.Visibility.Collapsed;
            this.ValueRow.Visibility = System.Windows.Visibility.Collapsed;
            this.FactorRow.Visibility = System.Windows.Visibility.Collapsed;
            this.CorrectionRow.Visibility = System.Windows.Visibility.Collapsed;
            this.LimitRow.Visibility = System.Windows.Visibility.Collapsed;
            this.TemperatureRow.Visibility = System.Windows.Visibility.Collapsed;
            this.PressureRow.Visibility = System.Windows.Visibility.Collapsed;
            this.DensityRow.Visibility = System.Windows.Visibility.Collapsed;
            this.RatioRow.Visibility = System.Windows.Visibility.Collapsed;
            this.OffsetRow.Visibility = System.Windows.Visibility.Collapsed;
            this.ScaleRow.Visibility = System.Windows.Visibility.Collapsed;
            // The summary text is set while the summary ends up collapsed. PercentGroup starts
            // disabled and is enabled again only for ISO52593 and AGA8_1985.
            this.CompositionSummary.Visibility = System.Windows.Visibility.Visible;
            this.CompositionSummary.Text = CommonCore.Properties.Resources.sSlozeniPlynuProcenta;
            this.PercentGroup.IsEnabled = false;
            this.CompositionSummary.Visibility = System.Windows.Visibility.Collapsed;
            Telves.Comms.Core.Enums.PREPOCETPODLENORMY norm;
            Telves.Comms.Core.Enums.PREPOCETPODLENORMY selectedNorm;
            selectedNorm = ((Telves.Comms.Core.Enums.PREPOCETPODLENORMY)(this.CompositionCombo.SelectedIndex));
            norm = selectedNorm;
            // GOST2155388 and any value without a case keep every optional row collapsed. Each
            // listed case only adds rows to that collapsed baseline.
            switch (norm) {
                case Telves.Comms.Core.Enums.PREPOCETPODLENORMY.Z1_Z1M:
                    this.ResidueRow.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                case Telves.Comms.Core.Enums.PREPOCETPODLENORMY.GOST2155388:
                    break;
                case Telves.Comms.Core.Enums.PREPOCETPODLENORMY.ISO52593:
                case Telves.Comms.Core.Enums.PREPOCETPODLENORMY.AGA8_1985:
                    this.AshRow.Visibility = System.Windows.Visibility.Visible;
                    this.SulphurRow.Visibility = System.Windows.Visibility.Visible;
                    this.PercentGroup.IsEnabled = true;
                    break;
                case Telves.Comms.Core.Enums.PREPOCETPODLENORMY.ISO62071:
                    this.AshRow.Visibility = System.Windows.Visibility.Visible;
                    this.MoistureRow.Visibility = System.Windows.Visibility.Visible;
                    break;
                case Telves.Comms.Core.Enums.PREPOCETPODLENORMY.ISO62051:
                    this.AshRow.Visibility = System.Windows.Visibility.Visible;
                    break;
                case Telves.Comms.Core.Enums.PREPOCETPODLENORMY.IS17433_:
                    this.AshRow.Visibility = System.Windows.Visibility.Visible;
                    this.MoistureRow.Visibility = System.Windows.Visibility.Visible;
                    break;
                // GIIGUH re-shows all twenty rows collapsed above. IS_MSZ_ shows a subset that
                // leaves out HydrogenRow, NitrogenRow, OxygenRow, ChlorineRow, TemperatureRow,
                // PressureRow, DensityRow, RatioRow and ScaleRow.
                case Telves.Comms.Core.Enums.PREPOCETPODLENORMY.GIIGUH:
                    this.HeaderRow.Visibility = System.Windows.Visibility.Visible;
                    this.MoistureRow.Visibility = System.Windows.Visibility.Visible;
                    this.AshRow.Visibility = System.Windows.Visibility.Visible;
                    this.VolatileRow.Visibility = System.Windows.Visibility.Visible;
                    this.CarbonRow.Visibility = System.Windows.Visibility.Visible;
                    this.HydrogenRow.Visibility = System.Windows.Visibility.Visible;
                    this.NitrogenRow.Visibility = System.Windows.Visibility.Visible;
                    this.SulphurRow.Visibility = System.Windows.Visibility.Visible;
                    this.OxygenRow.Visibility = System.Windows.Visibility.Visible;
                    this.ChlorineRow.Visibility = System.Windows.Visibility.Visible;
                    this.WaterRow.Visibility = System.Windows.Visibility.Visible;
                    this.ValueRow.Visibility = System.Windows.Visibility.Visible;
                    this.FactorRow.Visibility = System.Windows.Visibility.Visible;
                    this.CorrectionRow.Visibility = System.Windows.Visibility.Visible;
                    this.LimitRow.Visibility = System.Windows.Visibility.Visible;
                    this.TemperatureRow.Visibility = System.Windows.Visibility.Visible;
                    this.PressureRow.Visibility = System.Windows.Visibility.Visible;
                    this.DensityRow.Visibility = System.Windows.Visibility.Visible;
                    this.RatioRow.Visibility = System.Windows.Visibility.Visible;
                    this.OffsetRow.Visibility = System.Windows.Visibility.Visible;
                    this.ScaleRow.Visibility = System.Windows.Visibility.Visible;
                    break;
                case Telves.Comms.Core.Enums.PREPOCETPODLENORMY.APGA:
                    this.AshRow.Visibility = System.Windows.Visibility.Visible;
                    this.MoistureRow.Visibility = System.Windows.Visibility.Visible;
                    break;
                case Telves.Comms.Core.Enums.PREPOCETPODLENORMY.IS_MKS_:
                    this.MoistureRow.Visibility = System.Windows.Visibility.Visible;
                    this.AshRow.Visibility = System.Windows.Visibility.Visible;
                    break;
                case Telves.Comms.Core.Enums.PREPOCETPODLENORMY.IS_MSZ_:
                    this.HeaderRow.Visibility = System.Windows.Visibility.Visible;
                    this.MoistureRow.Visibility = System.Windows.Visibility.Visible;
                    this.AshRow.Visibility = System.Windows.Visibility.Visible;
                    this.VolatileRow.Visibility = System.Windows.Visibility.Visible;
                    this.CarbonRow.Visibility = System.Windows.Visibility.Visible;
                    this.SulphurRow.Visibility = System.Windows.Visibility.Visible;
                    this.WaterRow.Visibility = System.Windows.Visibility.Visible;
                    this.ValueRow.Visibility = System.Windows.Visibility.Visible;
                    this.FactorRow.Visibility = System.Windows.Visibility.Visible;
                    this.CorrectionRow.Visibility = System.Windows.Visibility.Visible;
                    this.LimitRow.Visibility = System.Windows.Visibility.Visible;
                    this.OffsetRow.Visibility = System.Windows.Visibility.Visible;
                    break;
            }
            this.UpdateCompositionSummary();
            bool hasBoth;
            // Picks the mode from the two presence checks. Mode 0 means both types are present, 1
            // means only the second, 2 means neither, and 3 covers the remaining case where only
            // the first is present. For example, first present and second absent makes hasBoth,
            // hasSecondOnly and hasNeither all false, so the method reaches mode 3.
            hasBoth = (this.HasValueOfType(FirstDeviceType) && this.HasValueOfType(SecondDeviceType));
            if (hasBoth) {
                this.ApplyResultVisibility(((byte)(0)), ((byte)(this.CompositionCombo.SelectedIndex)));
            }
            else {
                bool hasSecondOnly;
                hasSecondOnly = ((false == this.HasValueOfType(FirstDeviceType)) 
                            && this.HasValueOfType(SecondDeviceType));
                if (hasSecondOnly) {
                    this.ApplyResultVisibility(((byte)(1)), ((byte)(this.CompositionCombo.SelectedIndex)));
                }
                else {
                    bool hasNeither;
                    hasNeither = ((false == this.HasValueOfType(FirstDeviceType)) 
                                && (false == this.HasValueOfType(SecondDeviceType)));
                    if (hasNeither) {
                        this.ApplyResultVisibility(((byte)(2)), ((byte)(this.CompositionCombo.SelectedIndex)));
                    }
                    else {
                        this.ApplyResultVisibility(((byte)(3)), ((byte)(this.CompositionCombo.SelectedIndex)));
                    }
                }
            }
            // The density text box shows SystemData.Hutnota through a format string from
            // StringLookup.ws. The same format is used for the calorific value below.
            this.HutnotaTextBox.Text = string.Format(StringLookup.ws(-787214132), this.ParamTree.SystemData.Hutnota.ToString());
            // The enum value is cast to an int and used as a combo index, so the order of the
            // DensityCombo items must match the PodminkyProHutnotu values.
            this.DensityCombo.SelectedIndex = ((int)(this.ParamTree.SystemData.PodminkyProHutnotu));
            // The stored calorific value is turned into a string, parsed back to a double,
            // multiplied by DigitJednotek and then offset by OffsetJednotek. Both arrays are
            // indexed by the default unit. For example, a stored 10 with factor 2 and offset 0 is
            // displayed as 20.
            this.CalorificTextBox.Text = string.Format(StringLookup.ws(-787214132), (Convert.ToDouble(this.ParamTree.SystemData.SpalneTeplo.ToString()) * Telves.Comms.Core.Constants.DigitJednotek[this.ParamTree.SystemData.TypSpalneTeploDefaultJednotka]) + Telves.Comms.Core.Constants.OffsetJednotek[this.ParamTree.SystemData.TypSpalneTeploDefaultJednotka]);
            // As with DensityCombo, the combo index comes directly from the PodminkyProSpalneTeplo
            // enum value.
            this.CalorificConditionBox.SelectedIndex = ((int)(this.ParamTree.SystemData.PodminkyProSpalneTeplo));
        }

        /// <summary>
        /// Sets the visibility of six result rows, ApplyButton and ResultToggle from the object
        /// returned by AppConstants.GetResultRowVisibility. That object is built from the mode
        /// byte, the norm index and the host window's CurrentViewState. Because this runs after the
        /// norm switch in ApplyNormMode, its ResidueRow value replaces the one set for Z1_Z1M.
        /// </summary>
        private void ApplyResultVisibility(byte mode, byte normIndex) {
            // GetResultRowVisibility is called once per target with identical arguments, and each
            // call reads a single member of the result.
            this.ResidueRow.Visibility = AppConstants.GetResultRowVisibility(mode, normIndex, this.hostWindow.CurrentViewState).ResidueRow;
            this.LowerRow.Visibility = AppConstants.GetResultRowVisibility(mode, normIndex, this.hostWindow.CurrentViewState).LowerRow;
            this.UpperRow.Visibility = AppConstants.GetResultRowVisibility(mode, normIndex, this.hostWindow.CurrentViewState).UpperRow;
            this.MidRow.Visibility = AppConstants.GetResultRowVisibility(mode, normIndex, this.hostWindow.CurrentViewState).MidRow;
            this.TailRow.Visibility = AppConstants.GetResultRowVisibility(mode, normIndex, this.hostWindow.CurrentViewState).TailRow;
            this.BaseRow.Visibility = AppConstants.GetResultRowVisibility(mode, normIndex, this.hostWindow.CurrentViewState).BaseRow;
            this.ApplyButton.Visibility = AppConstants.GetResultRowVisibility(mode, normIndex, this.hostWindow.CurrentViewState).ApplyButton;
            this.ResultToggle.Visibility = AppConstants.GetResultRowVisibility(mode, normIndex, this.hostWindow.CurrentViewState).ResultToggle;
        }
        
        /// <summary>
        /// Mouse handler for the norm-mode element; it passes only the sender to HandleMenuClick
        /// and ignores the event arguments.
        /// </summary>
        private void OnNormModeClick(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            this.HandleMenuClick(sender);
        }
    }
}
