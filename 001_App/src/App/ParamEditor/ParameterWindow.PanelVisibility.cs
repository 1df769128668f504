/*
 * Switches the parameter window's panels between Collapsed and Visible so that only one chosen
 * group of fields takes up layout space. HideAllPanels resets the whole window and hands the
 * option, serial, input, source, counter, limit and set-point rows to CollapseSecondaryPanels.
 * Each Show or Apply method then turns on one fixed group. Those methods mostly set panels to
 * Visible and leave the rest alone, so a group appears by itself only when the reset runs first.
 * Several groups read hostWindow.CurrentViewState and add or swap panels when it equals
 * printSoftwareData, and ShowResultPanels also branches on HasFabricLinks.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Shell;

namespace App.ParamEditor
{
    public sealed partial class ParameterWindow : Window, IComponentConnector
    {
        /// <summary>
        /// Sets Collapsed on each panel, row and label that a Show method in this window can turn
        /// on, except sensorButtonsPanel. Collapsed hides an element and frees the space it used in
        /// the layout. Any panel added to a Show method also has to be added here, or it stays
        /// visible after the window switches to a group that does not use it.
        /// </summary>
        private void HideAllPanels()
        {
			StatusPanel.Visibility = Visibility.Collapsed;
            OptionsPanel.Visibility = Visibility.Collapsed;
            ValuePanel.Visibility = Visibility.Collapsed;
            ValuePanel.Visibility = Visibility.Collapsed;
            ImpulsePanel.Visibility = Visibility.Collapsed;
            digitsPanel.Visibility = Visibility.Collapsed;
            modePanel1.Visibility = Visibility.Collapsed;
            DirectionPanel.Visibility = Visibility.Collapsed;
            ScalePanel.Visibility = Visibility.Collapsed;
            DecimalsPanel.Visibility = Visibility.Collapsed;
            limitPanel1.Visibility = Visibility.Collapsed;
            limitPanel2.Visibility = Visibility.Collapsed;
            DecimalsPanel.Visibility = Visibility.Collapsed;
            compositionPanel.Visibility = Visibility.Collapsed;
            correctionPanel.Visibility = Visibility.Collapsed;
            unitPanel.Visibility = Visibility.Collapsed;
            rangePanel.Visibility = Visibility.Collapsed;
            serialNumberPanel.Visibility = Visibility.Collapsed;
            valuePanelA.Visibility = Visibility.Collapsed;
            valuePanelB.Visibility = Visibility.Collapsed;
            MidRow.Visibility = Visibility.Collapsed;
            ResidueRow.Visibility = Visibility.Collapsed;
            constantPanel.Visibility = Visibility.Collapsed;
            calcPanel.Visibility = Visibility.Collapsed;
            resultPanel.Visibility = Visibility.Collapsed;
            coefficientPanel.Visibility = Visibility.Collapsed;
            activePanel.Visibility = Visibility.Collapsed;
            ValuePanel2.Visibility = Visibility.Collapsed;
            TimePanel.Visibility = Visibility.Collapsed;
            durationPanel.Visibility = Visibility.Collapsed;
            shortPulsePanel.Visibility = Visibility.Collapsed;
            activeTimePanel.Visibility = Visibility.Collapsed;
            noReleaseTimePanel.Visibility = Visibility.Collapsed;
            releaseTimePanel.Visibility = Visibility.Collapsed;
            keyPanel.Visibility = Visibility.Collapsed;
            invertedPanel.Visibility = Visibility.Collapsed;
            primaryPanel.Visibility = Visibility.Collapsed;
            ModePanel2.Visibility = Visibility.Collapsed;
            valueTextPanel.Visibility = Visibility.Collapsed;
            SecondaryPanel.Visibility = Visibility.Collapsed;
            timeTextPanel.Visibility = Visibility.Collapsed;
            outputPanel.Visibility = Visibility.Collapsed;
            firstValuePanel.Visibility = Visibility.Collapsed;
            secondValuePanel.Visibility = Visibility.Collapsed;
            SecondPanel.Visibility = Visibility.Collapsed;
            FirstPanel.Visibility = Visibility.Collapsed;
            FirstPanel.Visibility = Visibility.Collapsed;
            DescriptionPanel.Visibility = Visibility.Collapsed;
            periodBackupPanel.Visibility = Visibility.Collapsed;
            // QuantityList and NoSelectionLabel are reset here too, although none of the Show
            // methods here makes them visible again.
            QuantityList.Visibility = Visibility.Collapsed;
            NoSelectionLabel.Visibility = Visibility.Collapsed;
            protocolSection.Visibility = Visibility.Collapsed;
            meterSection.Visibility = Visibility.Collapsed;
            ThirdPanel.Visibility = Visibility.Collapsed;
            ConversionPanel.Visibility = Visibility.Collapsed;
            calculatedPanel.Visibility = Visibility.Collapsed;
            expressionPanel.Visibility = Visibility.Collapsed;
            thresholdPanel.Visibility = Visibility.Collapsed;
            expressionWrap.Visibility = Visibility.Collapsed;
            windowTypePanel.Visibility = Visibility.Collapsed;
            callMapPanel.Visibility = Visibility.Collapsed;
            // The secondary rows are collapsed through this call in the middle of the reset, so
            // they follow the same rule as the panels around it: a row stays hidden until a Show
            // method names it.
            CollapseSecondaryPanels();
            addressPanel.Visibility = Visibility.Collapsed;
            idPanel.Visibility = Visibility.Collapsed;
            portPanel.Visibility = Visibility.Collapsed;
            SourceTypePanel.Visibility = Visibility.Collapsed;
            DetailPanel2.Visibility = Visibility.Collapsed;
            portOptionPanel.Visibility = Visibility.Collapsed;
            optionPanelA.Visibility = Visibility.Collapsed;
            optionPanelB.Visibility = Visibility.Collapsed;
            optionPanelC.Visibility = Visibility.Collapsed;
            counterSettingsPanel.Visibility = Visibility.Collapsed;
            agreementPanel.Visibility = Visibility.Collapsed;
            barometricPanel.Visibility = Visibility.Collapsed;
            nameSection.Visibility = Visibility.Collapsed;
            CalibrationPanel.Visibility = Visibility.Collapsed;
            pressureUnitPanel.Visibility = Visibility.Collapsed;
            FifthPanel.Visibility = Visibility.Collapsed;
            SixthPanel.Visibility = Visibility.Collapsed;
            consumptionPanel.Visibility = Visibility.Collapsed;
            digitPanel.Visibility = Visibility.Collapsed;
            absPressurePanel.Visibility = Visibility.Collapsed;
            commSection.Visibility = Visibility.Collapsed;
            infoPanel.Visibility = Visibility.Collapsed;
            infoText1.Visibility = Visibility.Collapsed;
            infoText2.Visibility = Visibility.Collapsed;
            sectionPanel.Visibility = Visibility.Collapsed;
            phasePanel.Visibility = Visibility.Collapsed;
            polynomialPanel.Visibility = Visibility.Collapsed;
            ModePanel.Visibility = Visibility.Collapsed;
            OutputPanel.Visibility = Visibility.Collapsed;
            averageNoZeroPanel.Visibility = Visibility.Collapsed;
            averageExtraPanel.Visibility = Visibility.Collapsed;
            absRelPanel.Visibility = Visibility.Collapsed;
            AnswerPanel.Visibility = Visibility.Collapsed;
            valueConstantPanel.Visibility = Visibility.Collapsed;
            impulseTypePanel.Visibility = Visibility.Collapsed;
            SingleButtonPanel.Visibility = Visibility.Collapsed;
            dsfgSection.Visibility = Visibility.Collapsed;
            channelSection.Visibility = Visibility.Collapsed;
            ExtraPanel.Visibility = Visibility.Collapsed;
            firmwareMPanel.Visibility = Visibility.Collapsed;
            SystemNamePanel.Visibility = Visibility.Collapsed;
            EncoderPanel.Visibility = Visibility.Collapsed;
            backupPanel.Visibility = Visibility.Collapsed;
            FilterPanel.Visibility = Visibility.Collapsed;
			ChannelPanel.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Every method here that makes one of these rows visible also makes optionsWrap visible in
        /// the same call, for example ShowSummaryPanels with inputRowPanel and ShowBhmPanels with
        /// sourceRowPanel. The counter, limit and set-point panels are only ever reset by this
        /// method, and no Show method here turns them on.
        /// </summary>
        private void CollapseSecondaryPanels()
        {
            this.optionsWrap.Visibility = Visibility.Collapsed;
            this.serialLabelPanel.Visibility = Visibility.Collapsed;
			this.serialValuePanel.Visibility = Visibility.Collapsed;
            this.serialExtraPanel1.Visibility = Visibility.Collapsed;
            this.serialExtraPanel2.Visibility = Visibility.Collapsed;
            this.inputRowPanel.Visibility = Visibility.Collapsed;
            this.inputRowPanel2.Visibility = Visibility.Collapsed;
            this.inputRowPanel3.Visibility = Visibility.Collapsed;
            this.inputRowPanel4.Visibility = Visibility.Collapsed;
            this.sourceRowPanel.Visibility = Visibility.Collapsed;
            this.optionRow1.Visibility = Visibility.Collapsed;
            this.optionRow2.Visibility = Visibility.Collapsed;
            this.optionRow3.Visibility = Visibility.Collapsed;
            this.optionRow4.Visibility = Visibility.Collapsed;
            this.optionRow5.Visibility = Visibility.Collapsed;
            this.counterModePanel.Visibility = Visibility.Collapsed;
            this.counterResetPanel.Visibility = Visibility.Collapsed;
            this.counterOptionsPanel.Visibility = Visibility.Collapsed;
            this.limitsPanel.Visibility = Visibility.Collapsed;
            this.lowLimitPanel.Visibility = Visibility.Collapsed;
            this.highLimitPanel.Visibility = Visibility.Collapsed;
            this.limitModePanel.Visibility = Visibility.Collapsed;
            this.limitDelayPanel.Visibility = Visibility.Collapsed;
            this.setPointModePanel.Visibility = Visibility.Collapsed;
            this.setPointPanel.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Shows a fixed set of eleven panels and checks no view state, so the result is the same
        /// in print mode and in every other mode. Compared with ShowAzcPanels it adds the impulse,
        /// mode, direction, scale, limit and result panels but leaves ThirdPanel hidden.
        /// </summary>
        private void ShowBaseAndAzcPanels()
        {
            this.FirstPanel.Visibility = Visibility.Visible;
            this.SecondPanel.Visibility = Visibility.Visible;
            this.ValuePanel.Visibility = Visibility.Visible;
            this.ImpulsePanel.Visibility = Visibility.Visible;
            this.modePanel1.Visibility = Visibility.Visible;
            this.DirectionPanel.Visibility = Visibility.Visible;
            this.ScalePanel.Visibility = Visibility.Visible;
            this.DecimalsPanel.Visibility = Visibility.Visible;
            this.limitPanel1.Visibility = Visibility.Visible;
            this.limitPanel2.Visibility = Visibility.Visible;
            this.resultPanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// FirstPanel, SecondPanel, DecimalsPanel and resultPanel always show. The remaining groups
        /// depend on fabric links and on the current mode.
        /// </summary>
        private void ShowResultPanels()
        {
            this.FirstPanel.Visibility = Visibility.Visible;
            this.SecondPanel.Visibility = Visibility.Visible;
            this.DecimalsPanel.Visibility = Visibility.Visible;
            this.resultPanel.Visibility = Visibility.Visible;
            // periodBackupPanel and calcPanel never show together. When fabric links are present the
            // link group takes the place of the calculation group, and calcPanel appears only when
            // there are none.
            bool flag = HasFabricLinks();
            if (flag)
            {
                this.periodBackupPanel.Visibility = Visibility.Visible;
            }
            else
            {
                this.calcPanel.Visibility = Visibility.Visible;
            }
            // In print mode ThirdPanel and ConversionPanel are added on top of whichever of
            // periodBackupPanel or calcPanel was chosen. For example, a print view with no fabric
            // links shows FirstPanel, SecondPanel, DecimalsPanel, resultPanel, calcPanel,
            // ThirdPanel and ConversionPanel.
            bool flag2 = hostWindow.CurrentViewState == AppConstants.ViewMode.printSoftwareData;
            if (flag2)
            {
                this.ThirdPanel.Visibility = Visibility.Visible;
                this.ConversionPanel.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// constantPanel is made visible by no other method here, so this group is the only one
        /// that shows it.
        /// </summary>
        private void ShowStatusPanels()
        {
            this.FirstPanel.Visibility = Visibility.Visible;
            this.SecondPanel.Visibility = Visibility.Visible;
            this.constantPanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Unlike most groups, this one leaves FirstPanel and SecondPanel hidden after a reset. It
        /// shares SourceTypePanel with ShowBfaAndByfPanels and adds commSection, together with
        /// optionsWrap and sourceRowPanel from the secondary group.
        /// </summary>
        private void ShowBfaAndBxxPanels()
        {
            this.SourceTypePanel.Visibility = Visibility.Visible;
            this.optionsWrap.Visibility = Visibility.Visible;
            this.sourceRowPanel.Visibility = Visibility.Visible;
            this.commSection.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Shows only SourceTypePanel and backupPanel. It leaves commSection and every row of the
        /// secondary group hidden, which is where it differs from ShowBfaAndBxxPanels.
        /// </summary>
        private void ShowBfaAndByfPanels()
        {
            this.SourceTypePanel.Visibility = Visibility.Visible;
            this.backupPanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Turns on the serial rows, serialNumberPanel, optionsWrap and sensorButtonsPanel, then
        /// picks the unit panels by view state. sensorButtonsPanel is not part of the HideAllPanels
        /// reset, so once it is set Visible here, nothing here collapses it again when the window
        /// switches to another group.
        /// </summary>
        private void ApplyModeVisibility()
        {
            this.serialLabelPanel.Visibility = Visibility.Visible;
            this.serialValuePanel.Visibility = Visibility.Visible;
            this.serialNumberPanel.Visibility = Visibility.Visible;
            this.optionsWrap.Visibility = Visibility.Visible;
            this.sensorButtonsPanel.Visibility = Visibility.Visible;
			// In print mode rangePanel stays hidden only because of the earlier reset, since
			// it is set only in the else branch.
			bool flag = hostWindow.CurrentViewState == AppConstants.ViewMode.printSoftwareData;
            if (flag)
            {
                // Setting unitPanel and DecimalsPanel to Collapsed explicitly means print mode
                // hides them even if a group run earlier in the same pass had shown them. In print
                // mode the visible set is the serial rows, optionsWrap, sensorButtonsPanel,
                // pressureUnitPanel and digitPanel. In any other mode, pressureUnitPanel and
                // digitPanel are replaced by unitPanel, DecimalsPanel and rangePanel.
                this.unitPanel.Visibility = Visibility.Collapsed;
                this.DecimalsPanel.Visibility = Visibility.Collapsed;
                this.pressureUnitPanel.Visibility = Visibility.Visible;
                this.digitPanel.Visibility = Visibility.Visible;
            }
            else
            {
                this.unitPanel.Visibility = Visibility.Visible;
                this.DecimalsPanel.Visibility = Visibility.Visible;
                this.rangePanel.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// ShowHeaderPanels, ShowSummaryPanels and ShowBhmPanels start with the same five panels.
        /// Only the handling of durationPanel and the panels added after it tell them apart.
        /// </summary>
        private void ShowHeaderPanels()
        {
            this.FirstPanel.Visibility = Visibility.Visible;
            this.SecondPanel.Visibility = Visibility.Visible;
            this.activePanel.Visibility = Visibility.Visible;
            this.ValuePanel2.Visibility = Visibility.Visible;
            this.TimePanel.Visibility = Visibility.Visible;
			// durationPanel is added only in print mode, and in every other mode it keeps the
			// Collapsed state from the reset.
			bool flag = hostWindow.CurrentViewState == AppConstants.ViewMode.printSoftwareData;
            if (flag)
            {
                this.durationPanel.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// ShowExtendedPanels shows this same set, including digitPanel in print mode, and adds
        /// outputPanel, optionsWrap and inputRowPanel.
        /// </summary>
        private void ShowDetailPanels()
        {
            this.FirstPanel.Visibility = Visibility.Visible;
            this.SecondPanel.Visibility = Visibility.Visible;
            this.unitPanel.Visibility = Visibility.Visible;
            this.rangePanel.Visibility = Visibility.Visible;
            this.DecimalsPanel.Visibility = Visibility.Visible;
			// In print mode digitPanel is added. Unlike in ApplyModeVisibility, unitPanel and
			// DecimalsPanel stay visible here.
			bool flag = hostWindow.CurrentViewState == AppConstants.ViewMode.printSoftwareData;
            if (flag)
            {
                this.digitPanel.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Uses the same panels and the same print-mode rule for durationPanel as ShowHeaderPanels.
        /// optionsWrap and inputRowPanel come after the if block, so these two are shown in every
        /// mode.
        /// </summary>
        private void ShowSummaryPanels()
        {
            this.FirstPanel.Visibility = Visibility.Visible;
            this.SecondPanel.Visibility = Visibility.Visible;
            this.activePanel.Visibility = Visibility.Visible;
            this.ValuePanel2.Visibility = Visibility.Visible;
            this.TimePanel.Visibility = Visibility.Visible;
			bool flag = hostWindow.CurrentViewState == AppConstants.ViewMode.printSoftwareData;
            if (flag)
            {
                this.durationPanel.Visibility = Visibility.Visible;
            }
            this.optionsWrap.Visibility = Visibility.Visible;
            this.inputRowPanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Shows the pulse and time panels with ValuePanel, outputPanel, optionsWrap and
        /// inputRowPanel. It reads no view state, so print mode gives the same set.
        /// </summary>
        private void ShowGridPanels()
        {
            this.FirstPanel.Visibility = Visibility.Visible;
            this.SecondPanel.Visibility = Visibility.Visible;
            this.ValuePanel.Visibility = Visibility.Visible;
            this.shortPulsePanel.Visibility = Visibility.Visible;
            this.activeTimePanel.Visibility = Visibility.Visible;
            this.noReleaseTimePanel.Visibility = Visibility.Visible;
            this.releaseTimePanel.Visibility = Visibility.Visible;
            this.outputPanel.Visibility = Visibility.Visible;
            this.optionsWrap.Visibility = Visibility.Visible;
            this.inputRowPanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The view state is read only after the fixed panels are set, so digitPanel is the only
        /// panel that differs in print mode.
        /// </summary>
        private void ShowExtendedPanels()
        {
            this.FirstPanel.Visibility = Visibility.Visible;
            this.SecondPanel.Visibility = Visibility.Visible;
            this.unitPanel.Visibility = Visibility.Visible;
            this.rangePanel.Visibility = Visibility.Visible;
            this.DecimalsPanel.Visibility = Visibility.Visible;
            this.outputPanel.Visibility = Visibility.Visible;
            this.optionsWrap.Visibility = Visibility.Visible;
            this.inputRowPanel.Visibility = Visibility.Visible;
			bool flag = hostWindow.CurrentViewState == AppConstants.ViewMode.printSoftwareData;
            if (flag)
            {
                this.digitPanel.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Shows a fixed set of ten panels in every mode. DescriptionPanel, invertedPanel,
        /// primaryPanel, ModePanel2, valueTextPanel, SecondaryPanel and timeTextPanel are made
        /// visible by no other method here.
        /// </summary>
        private void ShowBmjPanels()
        {
            this.FirstPanel.Visibility = Visibility.Visible;
            this.SecondPanel.Visibility = Visibility.Visible;
            this.invertedPanel.Visibility = Visibility.Visible;
            this.primaryPanel.Visibility = Visibility.Visible;
            this.ModePanel2.Visibility = Visibility.Visible;
            this.valueTextPanel.Visibility = Visibility.Visible;
            this.SecondaryPanel.Visibility = Visibility.Visible;
            this.timeTextPanel.Visibility = Visibility.Visible;
            this.outputPanel.Visibility = Visibility.Visible;
            this.DescriptionPanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// expressionPanel and calculatedPanel appear only in this group, while ShowBhmPanels uses
        /// the separate expressionWrap. There is no view-state check, so ThirdPanel shows in every
        /// mode here, whereas ShowResultPanels needs print mode to show it.
        /// </summary>
        private void ShowBqxPanels()
        {
            this.FirstPanel.Visibility = Visibility.Visible;
            this.SecondPanel.Visibility = Visibility.Visible;
            this.expressionPanel.Visibility = Visibility.Visible;
            this.calculatedPanel.Visibility = Visibility.Visible;
            this.ThirdPanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// durationPanel is shown here in every mode, while ShowHeaderPanels and ShowSummaryPanels
        /// show it only in print mode.
        /// </summary>
        private void ShowBhmPanels()
        {
            this.FirstPanel.Visibility = Visibility.Visible;
            this.SecondPanel.Visibility = Visibility.Visible;
            this.activePanel.Visibility = Visibility.Visible;
            this.ValuePanel2.Visibility = Visibility.Visible;
            this.TimePanel.Visibility = Visibility.Visible;
            this.durationPanel.Visibility = Visibility.Visible;
            // After the five header panels and durationPanel, this adds expressionWrap and
            // windowTypePanel. It also adds optionsWrap with sourceRowPanel, the same pairing that
            // ShowBfaAndBxxPanels uses.
            this.expressionWrap.Visibility = Visibility.Visible;
            this.windowTypePanel.Visibility = Visibility.Visible;
            this.optionsWrap.Visibility = Visibility.Visible;
            this.sourceRowPanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Each flag is compared with exactly 1, so 0, 2, a negative number or any other value
        /// leaves its group hidden. The three flags are independent: (1, 0, 1) shows ThirdPanel and
        /// callMapPanel but not DecimalsPanel.
        /// </summary>
        private void ShowPanelsByFlags(int flag, int flag2, int flag3)
        {
            // FirstPanel and SecondPanel are set before any flag is read, so a call with (0, 0, 0)
            // still shows these two panels and nothing else.
            this.FirstPanel.Visibility = Visibility.Visible;
            this.SecondPanel.Visibility = Visibility.Visible;
            bool flag4 = flag == 1;
            if (flag4)
            {
                this.ThirdPanel.Visibility = Visibility.Visible;
            }
            bool flag5 = flag2 == 1;
            if (flag5)
            {
                this.DecimalsPanel.Visibility = Visibility.Visible;
            }
            bool flag6 = flag3 == 1;
            if (flag6)
            {
                this.callMapPanel.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Differs from ShowAzcPanels by showing agreementPanel and digitsPanel in place of ValuePanel.
        /// </summary>
        private void ShowAyoPanels()
        {
            this.FirstPanel.Visibility = Visibility.Visible;
            this.SecondPanel.Visibility = Visibility.Visible;
            this.DecimalsPanel.Visibility = Visibility.Visible;
            this.ThirdPanel.Visibility = Visibility.Visible;
            this.agreementPanel.Visibility = Visibility.Visible;
            this.digitsPanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Differs from ShowAzcPanels only by showing digitsPanel in place of ThirdPanel.
        /// </summary>
        private void ShowAzoPanels()
        {
            this.FirstPanel.Visibility = Visibility.Visible;
            this.SecondPanel.Visibility = Visibility.Visible;
            this.DecimalsPanel.Visibility = Visibility.Visible;
            this.digitsPanel.Visibility = Visibility.Visible;
            this.ValuePanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// ShowAyoPanels and ShowAzoPanels each swap panels against this set. All three show
        /// FirstPanel, SecondPanel and DecimalsPanel without checking the view state.
        /// </summary>
        private void ShowAzcPanels()
        {
            this.FirstPanel.Visibility = Visibility.Visible;
            this.SecondPanel.Visibility = Visibility.Visible;
            this.DecimalsPanel.Visibility = Visibility.Visible;
            this.ThirdPanel.Visibility = Visibility.Visible;
            this.ValuePanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Here ThirdPanel and ConversionPanel appear together in every mode, while
        /// ShowResultPanels shows that pair only in print mode. portOptionPanel is made visible by
        /// no other method here.
        /// </summary>
        private void ShowAyoAyrPanels()
        {
            this.FirstPanel.Visibility = Visibility.Visible;
            this.SecondPanel.Visibility = Visibility.Visible;
            this.ThirdPanel.Visibility = Visibility.Visible;
            this.ConversionPanel.Visibility = Visibility.Visible;
            this.portOptionPanel.Visibility = Visibility.Visible;
        }
    }
}
