/*
 * Turns the node selected in the parameter tree into the matching set of visible editor panels and
 * loads the node's data into them. It also opens modal editors for the map and window items, and
 * marks which address numbers are already used in the address combo. ApplySelectedNode works in
 * three stages. It first hides everything, then a switch on the node's TYP value picks panels and
 * a loader, and then checks on the runtime class of the tag add the panels shared by whole
 * families of objects. These parts share window state such as SelectedObject, isDataChanged and
 * the panel visibilities.
 */
namespace App.ParamEditor
{
    using static AHoHASP.HASP;
    using CommonCore;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using static Telves.Comms.Core.DataFabric.PARAM;
    using static Telves.Comms.Core.Enums;
    using CoreResources = CommonCore.Properties.Resources;

    public sealed partial class ParameterWindow : Window, IComponentConnector
    {
        /// <summary>
        /// Gives readable names to the numeric TYP codes this window reacts to. Each is a const, so
        /// it can serve as a case label in the switches of ApplySelectedNode and OpenItemEditor. A
        /// value here must equal the Typ stored on tree node tags, or that node type falls through
        /// every case.
        /// </summary>
        private static class NodeTypes
        {
            public const TYP StatisticDecimals = (TYP)28;
            public const TYP ComputedDecimals = (TYP)29;
            public const TYP AnalogInput = (TYP)30;
            public const TYP BinaryInput = (TYP)31;
            public const TYP Meter = (TYP)32;
            public const TYP PrepMeter = (TYP)33;
            public const TYP Flow = (TYP)34;
            public const TYP PrepFlow = (TYP)35;
            public const TYP PrepCoefficient = (TYP)36;
            public const TYP AnalogChannel = (TYP)37;
            public const TYP HartChannel = (TYP)38;
            public const TYP SubstitutePrepMeter = (TYP)46;
            public const TYP Compression = (TYP)47;
            public const TYP TimeWindow = (TYP)48;
            public const TYP CorrectedMeter = (TYP)49;
            public const TYP AnalogOutput = (TYP)50;
            public const TYP BinaryOutput = (TYP)51;
            public const TYP PulseOutput = (TYP)52;
            public const TYP MeterB = (TYP)53;
            public const TYP SubstituteMeter = (TYP)54;
            public const TYP BinaryOutputB = (TYP)55;
            public const TYP AnalogOutputB = (TYP)56;
            public const TYP MeterC = (TYP)57;
            public const TYP Diagnostics = (TYP)59;
            public const TYP Equation = (TYP)60;
            public const TYP BinaryQuantity = (TYP)62;
            public const TYP TimerItem = (TYP)65;
            public const TYP BinaryQuantityB = (TYP)66;
            public const TYP TariffWindow = (TYP)67;
            public const TYP TariffMeter = (TYP)69;
            public const TYP Setpoint = (TYP)70;
            public const TYP DifferenceMeter = (TYP)72;
            public const TYP DifferenceMeterB = (TYP)73;
            public const TYP CompressionB = (TYP)74;
            public const TYP CompressionC = (TYP)75;
            public const TYP CalorificValue = (TYP)76;
            public const TYP Energy = (TYP)77;
            public const TYP EnergyB = (TYP)78;
            public const TYP TariffMeterB = (TYP)79;
            public const TYP ObjectA = (TYP)82;
            public const TYP ObjectB = (TYP)84;
            public const TYP ObjectC = (TYP)85;
            public const TYP ObjectD = (TYP)86;
            public const TYP PrepFlowTariff = (TYP)87;
            public const TYP FtpClient = (TYP)88;
            public const TYP CallMap = (TYP)89;
            public const TYP ModbusMap = (TYP)90;
            public const TYP ModbusDevice = (TYP)91;
            public const TYP ExcludedDevice = (TYP)94;
            public const TYP QuickButtonMap = (TYP)95;
            public const TYP AsyncCorrector = (TYP)99;
            public const TYP Elcor2 = (TYP)116;
            public const TYP HttpClient = (TYP)124;
            public const TYP SmsCommandMap = (TYP)125;
            public const TYP SmsTextMap = (TYP)126;
            public const TYP TimeSync = (TYP)127;
            public const TYP Melcor2 = (TYP)135;
            public const TYP Modem = (TYP)141;
            public const TYP DaesungClient = (TYP)146;
            public const TYP FourWireTemperature = (TYP)150;
            public const TYP ModbusMapB = (TYP)151;
            public const TYP DsfgClient = (TYP)153;
            public const TYP DlmsServer = (TYP)156;
        }

        /// <summary>
        /// Rebuilds the right-hand editor for the current tree selection. Panels are first reset,
        /// then chosen per TYP, then extended per tag class. Last, the tag becomes SelectedObject
        /// and the selection and default indicators are refreshed.
        /// </summary>
        private void ApplySelectedNode()
        {
            // Does nothing unless the host is in parameter view and a node is selected, so callers
            // may invoke it freely on any view or tree change.
            bool canApply = this.hostWindow.CurrentViewState == AppConstants.ViewMode.Parameters && this.ParamTree != null && this.ParamTree.SelectedNode != null;
            if (!canApply)
            {
                return;
            }
            TreeNodeStructure node = this.ParamTree.SelectedNode;
            // Every panel is collapsed before the switch, so each selection starts from a blank
            // layout. Without this, panels from the previously selected node type would stay
            // visible.
            this.DetailPanel.Visibility = Visibility.Collapsed;
            this.HideAllPanels();
            this.ContentScroller.Visibility = Visibility.Visible;
            this.ContentScroller.IsEnabled = true;
            // Default header; later branches (HART channel, quantity objects) may overwrite it,
            // and the last assignment wins.
            this.OutputGroup.Header = node.Text;
            // Each case casts node.Tag to the data class its loader expects. A tag whose Typ and
            // class disagree throws InvalidCastException here. Types with no case get only the
            // generic blocks after the switch.
            switch (node.Tag.Typ)
            {
                case NodeTypes.Meter:
                case NodeTypes.MeterB:
                case NodeTypes.MeterC:
                    this.ShowBaseAndAzcPanels();
                    this.LoadMeterSettings((CITACDATA) node.Tag);
                    // Runs after LoadMeterSettings, so encoder visibility is decided on the
                    // freshly loaded meter data.
                    this.UpdateEncoderVisibility((CITACDATA) node.Tag);
                    break;

                case NodeTypes.CorrectedMeter:
                    this.ShowAzcPanels();
                    this.LoadPulseMeterSettings((CITACKORDATA) node.Tag);
                    break;

                case NodeTypes.DifferenceMeter:
                case NodeTypes.DifferenceMeterB:
                    this.ShowAzcPanels();
                    this.LoadDifferenceMeterSettings((CITACROZDILDATA) node.Tag);
                    break;

                case NodeTypes.TariffMeter:
                case NodeTypes.TariffMeterB:
                    this.ShowAzcPanels();
                    this.LoadTariffMeterSettings((CITACTARIFDATA) node.Tag);
                    break;

                case NodeTypes.BinaryInput:
                    this.ShowHeaderPanels();
                    this.LoadBinaryData((BINARDATA) node.Tag);
                    break;

                case NodeTypes.AnalogInput:
                    this.ShowDetailPanels();
                    this.LoadAnalogDetails((ANALOGDATA) node.Tag);
                    break;

                case NodeTypes.BinaryOutput:
                case NodeTypes.BinaryOutputB:
                    this.ShowSummaryPanels();
                    this.LoadBinaryData((BINARDATA) node.Tag);
                    break;

                case NodeTypes.PulseOutput:
                    this.ShowGridPanels();
                    this.LoadImpulseOutputData((IMPVYSTUPDATA) node.Tag);
                    break;

                case NodeTypes.AnalogOutput:
                case NodeTypes.AnalogOutputB:
                    this.ShowExtendedPanels();
                    this.LoadAnalogDetails((ANALOGDATA) node.Tag);
                    break;

                case NodeTypes.Setpoint:
                    this.ShowBmjPanels();
                    this.LoadSetpoint((SETPOINTDATA) node.Tag);
                    break;

                case NodeTypes.Modem:
                    this.mobilePanel.Visibility = Visibility.Visible;
                    this.LoadModemSettings((MODEMDATA) node.Tag);
                    this.RefreshModemPanel();
                    break;

                case NodeTypes.PrepMeter:
                    this.ShowResultPanels();
                    this.LoadPrepCalculator((CITACPREPDATA) node.Tag);
                    break;

                case NodeTypes.PrepCoefficient:
                    this.ShowStatusPanels();
                    this.LoadCoefficientData((KOEFPREPDATA) node.Tag);
                    break;

                case NodeTypes.Equation:
                    this.ShowBqxPanels();
                    this.ShowEquation((ROVNICEDATA) node.Tag);
                    break;

                case NodeTypes.Compression:
                case NodeTypes.CompressionB:
                case NodeTypes.CompressionC:
                    // The three flag arguments select panel groups: compression uses (1,1,0),
                    // calorific value (0,1,0) and energy (1,1,1), so all three share the middle
                    // group.
                    this.ShowPanelsByFlags(1, 1, 0);
                    this.ShowCompressionSettings((KOMPRESDATA) node.Tag);
                    break;

                case NodeTypes.SubstituteMeter:
                    this.ShowAzcPanels();
                    this.ShowCounterSettings((CITACNAHRDATA) node.Tag);
                    break;

                case NodeTypes.SubstitutePrepMeter:
                    this.ShowAzcPanels();
                    this.ShowCounterPrepSettings((CITACPREPNAHRDATA) node.Tag);
                    break;

                case NodeTypes.CalorificValue:
                    this.ShowPanelsByFlags(0, 1, 0);
                    this.ShowReserveSettings((VYHREVNOSTDATA) node.Tag);
                    break;

                case NodeTypes.Energy:
                case NodeTypes.EnergyB:
                    this.ShowPanelsByFlags(1, 1, 1);
                    this.ShowEnergySettings((ENERGIEDATA) node.Tag);
                    break;

                case NodeTypes.PrepFlow:
                    this.ShowAyoPanels();
                    this.ShowFlowPrepSettings((PRUTOKPREPDATA) node.Tag);
                    break;

                case NodeTypes.Flow:
                    this.ShowAzoPanels();
                    this.LoadFlowValues((PRUTOKDATA) node.Tag);
                    break;

                case NodeTypes.PrepFlowTariff:
                    this.ShowAzcPanels();
                    this.LoadFlowPreparation((PRUTOKPREPDATA) node.Tag);
                    break;

                // Map-like items only get their options and map panel here, with no data load.
                // Their contents are edited through OpenItemEditor, which has cases for these same
                // types.
                case NodeTypes.TariffWindow:
                case NodeTypes.CallMap:
                case NodeTypes.ModbusMap:
                case NodeTypes.QuickButtonMap:
                case NodeTypes.SmsCommandMap:
                case NodeTypes.SmsTextMap:
                case NodeTypes.ModbusMapB:
                    this.optionsWrap.Visibility = Visibility.Visible;
                    this.mapSettingsPanel.Visibility = Visibility.Visible;
                    break;

                case NodeTypes.TimeWindow:
                    this.ShowBhmPanels();
                    this.ShowWindowSettings((OKNODATA) node.Tag);
                    break;

                case NodeTypes.Diagnostics:
                    this.ShowAyoAyrPanels();
                    this.LoadDiagnosticsSettings((DIAGNOSTIKADATA) node.Tag);
                    break;

                case NodeTypes.FtpClient:
                    // ApplyTypeLayout receives the node's own Typ, so the FTP, HTTP and Daesung
                    // clients share one layout routine before their type-specific load.
                    this.ApplyTypeLayout(node.Tag.Typ);
                    this.LoadFtpClientSettings((FTPKLIENTDATA) node.Tag);
                    break;

                case NodeTypes.HttpClient:
                    this.ApplyTypeLayout(node.Tag.Typ);
                    this.LoadHttpClientSettings((HTTPKLIENTDATA) node.Tag);
                    break;

                case NodeTypes.DaesungClient:
                    this.ApplyTypeLayout(node.Tag.Typ);
                    this.LoadDaesClientSettings((DAESUNGKLIENTDATA) node.Tag);
                    break;

                case NodeTypes.TimeSync:
                    this.timeSyncPanel.Visibility = Visibility.Visible;
                    this.LoadTimeSyncSettings((SYNCHRCASUDATA) node.Tag);
                    break;

                case NodeTypes.TimerItem:
                    this.timerPanel.Visibility = Visibility.Visible;
                    this.LoadTimerSettings((TIMERDATA) node.Tag);
                    break;

                case NodeTypes.ObjectA:
                case NodeTypes.ObjectB:
                case NodeTypes.ObjectC:
                case NodeTypes.ObjectD:
                    this.ShowAllPanels();
                    this.LoadObjectSettings(node.Tag);
                    break;

                case NodeTypes.BinaryQuantity:
                case NodeTypes.BinaryQuantityB:
                    this.ValuePanel2.Visibility = Visibility.Visible;
                    this.TimePanel.Visibility = Visibility.Visible;
                    this.durationLabel.Visibility = Visibility.Visible;
                    this.ShowTextProLogs((VELICINABINDATA) node.Tag);
                    // Duration is shown through ToString of CasTrvani, with no formatting applied.
                    this.DurationText.Text = ((VELICINABINDATA) node.Tag).CasTrvani.ToString();
                    break;

                case NodeTypes.ComputedDecimals:
                    this.decimalsModePanel.Visibility = Visibility.Visible;
                    this.decimalsModeText.Text = CoreResources.sTextPocitane;
                    break;

                case NodeTypes.StatisticDecimals:
                    this.decimalsModePanel.Visibility = Visibility.Visible;
                    this.decimalsModeText.Text = CoreResources.sTextStatisticke;
                    break;

                // Channel nodes have no data of their own. Their editor shows the tag of the first
                // child of the owning tree node, read as ANALOGDATA. With zero children the branch
                // is skipped and the cleared layout stays.
                case NodeTypes.AnalogChannel:
                case NodeTypes.HartChannel:
                    if (node.Tag.OwnerTreeNodeStructure.Nodes.Count != 0)
                    {
                        this.ApplyModeVisibility();
                        this.LoadAnalogDetails((ANALOGDATA) node.Tag.OwnerTreeNodeStructure.Nodes[0].Tag);
                        // These assignments come after ApplyModeVisibility and LoadAnalogDetails.
                        // Whatever those calls set for optionsWrap, limitsPanel and the header,
                        // channel nodes end with the two panels collapsed and the node's own text
                        // as header.
                        this.optionsWrap.Visibility = Visibility.Collapsed;
                        this.limitsPanel.Visibility = Visibility.Collapsed;
                        this.OutputGroup.Header = node.Text;
                        if (node.Tag.Typ == NodeTypes.HartChannel)
                        {
                            // HART channels get a longer header, built from two lookup strings
                            // around the lower-cased sNebo resource.
                            this.OutputGroup.Header = node.Text + StringLookup.Get(-787202882) + CoreResources.sNebo.ToLower() + StringLookup.Get(-787173457);
                        }
                    }
                    break;

                case NodeTypes.ModbusDevice:
                    this.ShowBfaAndBxxPanels();
                    this.LoadModbusDeviceSettings((PRISTROJMODBUSDATA) node.Tag);
                    break;

                case NodeTypes.Elcor2:
                    this.ShowBfaAndByfPanels();
                    this.LoadElcor2Settings((ELCOR2DATA) node.Tag);
                    break;

                case NodeTypes.DsfgClient:
                    // Collapsed first so the panel stays hidden unless the window is locked or
                    // HaspInfo.jeTovarniKlic is set.
                    this.factoryOptionsPanel.Visibility = Visibility.Collapsed;
                    if (this.isLocked || HaspInfo.jeTovarniKlic)
                    {
                        this.factoryOptionsPanel.Visibility = Visibility.Visible;
                    }
                    this.LoadDsfgClientSettings((DSFGKLIENTDATA) node.Tag);
                    break;

                case NodeTypes.DlmsServer:
                    this.dlmsServerPanel.Visibility = Visibility.Visible;
                    this.LoadDlmsServerSettings((DLMSSERVERDATA) node.Tag);
                    break;
            }

            // From here on, checks use the tag's runtime class, not Typ. One tag can match several
            // blocks below, and they run in this order, so later blocks can override header and
            // panels set earlier.
            if (node.Tag is ZARIZENIDATA)
            {
                // The measurement option is shown for devices not flagged HardwarePristroje,
                // except ExcludedDevice. Melcor2 always shows it. For example, a Melcor2 with
                // HardwarePristroje true still shows it, while an ExcludedDevice never does.
                if ((!node.Tag.Attrib.HardwarePristroje && node.Tag.Typ != NodeTypes.ExcludedDevice) || node.Tag.Typ == NodeTypes.Melcor2)
                {
                    this.measurementPanel.Visibility = Visibility.Visible;
                    this.OptionCheckA.IsChecked = new bool?(((ZARIZENIDATA) node.Tag).Bit_Nemerit);
                    if (node.Tag.Typ == NodeTypes.Melcor2)
                    {
                        // Shows the temperature serial number once the host finds an input through
                        // FindInputWithVstup7. The break stops after the first hit, so the text is
                        // written at most once.
                        for (int i = 0; i < node.Tag.OwnerTreeNodeStructure.Nodes.Count; i++)
                        {
                            if (this.hostWindow.FindInputWithVstup7(this.ParamTree) != null)
                            {
                                this.serialNumbersPanel.Visibility = Visibility.Visible;
                                this.infoText1.Visibility = Visibility.Visible;
                                this.WriteStatusInlines(this.infoText1, CoreResources.sVyrobniC + StringLookup.Get(-787202851) + CoreResources.sTemperature, string.Format(StringLookup.Get(-787171211), ((HWMELCOR2DATA) node.Tag).VyrobniCisloTeploty), string.Empty, string.Empty);
                                break;
                            }
                        }
                    }
                    if (node.Tag.Typ == NodeTypes.FourWireTemperature)
                    {
                        this.serialNumbersPanel.Visibility = Visibility.Visible;
                        this.infoText1.Visibility = Visibility.Visible;
                        this.infoText2.Visibility = Visibility.Visible;
                        // Four-wire temperature devices show two serial numbers, PT1 and PT2. Each
                        // goes in its own info line, with the label formatted the same way except
                        // for a suffix.
                        this.WriteStatusInlines(this.infoText1, CoreResources.sVyrobniC + StringLookup.Get(-787202851) + CoreResources.sTemperature + StringLookup.Get(-787196236), string.Format(StringLookup.Get(-787171211), ((TEPLOTA_4WDATA) node.Tag).VyrobniCisloPT1), string.Empty, string.Empty);
                        this.WriteStatusInlines(this.infoText2, CoreResources.sVyrobniC + StringLookup.Get(-787202851) + CoreResources.sTemperature + StringLookup.Get(-787196253), string.Format(StringLookup.Get(-787171211), ((TEPLOTA_4WDATA) node.Tag).VyrobniCisloPT2), string.Empty, string.Empty);
                    }
                    if (node.Tag.Typ == NodeTypes.AsyncCorrector)
                    {
                        // Only AsyncCorrector exposes the asynchronous message and volume
                        // correction bits, each bound to its own checkbox.
                        this.asyncMessagePanel.Visibility = Visibility.Visible;
                        this.OptionCheckB.IsChecked = new bool?(((ZARIZENIDATA) node.Tag).Bit_Asynchr_MSG);
                        this.volumeCorrectionPanel.Visibility = Visibility.Visible;
                        this.OptionCheckC.IsChecked = new bool?(((ZARIZENIDATA) node.Tag).Bit_KorekceVm);
                    }
                }
                // Shown for every device tag, including those that failed the measurement
                // condition above.
                this.optionsWrap.Visibility = Visibility.Visible;
                this.ApplyDeviceOptions(node.Tag);
                this.ConfigureInputs((ZARIZENIDATA) node.Tag);
            }
            if (node.Tag is SYSTEMDATA)
            {
                // Replays the key-button view and the last mode radio handler, using the stored
                // sender. The detail panel collapsed at the top is made visible again for system
                // tags.
                this.LoadSelectedView(this.KeyButton, null);
                this.StatusPanel.Visibility = Visibility.Collapsed;
                this.DetailPanel.Visibility = Visibility.Visible;
                // activeModeSender holds whichever radio last fired; passing it again reapplies
                // that mode to the new system node.
                this.OnModeRadioChecked(this.activeModeSender, null);
            }
            if (node.Tag is VELICINADATA)
            {
                this.quantitySettingsPanel.Visibility = Visibility.Visible;
                this.IdentifierTextBox.Text = ((VELICINADATA) node.Tag).IDVDatabazi.ToString();
                // The database identifier box accepts at most five characters.
                this.IdentifierTextBox.MaxLength = 5;
                // Overrides the header set before the switch with the name-and-designation text
                // from CommonParam.dejNazevOznaceni.
                this.OutputGroup.Header = CommonParam.dejNazevOznaceni((OBJEKTCISLODATA) ((VELICINADATA) node.Tag));
                this.NameTextBox.Text = ((OBJEKTCISLODATA) ((VELICINADATA) node.Tag)).Nazev;
                this.DesignationTextBox.Text = ((OBJEKTCISLODATA) ((VELICINADATA) node.Tag)).Oznaceni;
                this.FirstPanel.Visibility = Visibility.Visible;
                this.SecondPanel.Visibility = Visibility.Visible;
                if (node.Tag is CITACDATA)
                {
                    this.MarkMainMeter((CITACDATA) node.Tag);
                }
            }
            if (node.Tag is OBJEKTCISLODATA)
            {
                this.numberPanel.Visibility = Visibility.Visible;
                // Cislo is used directly as the combo index, so object number 3 selects the fourth
                // item. The value must lie within the combo's item range or the assignment fails.
                this.AddressCombo.SelectedIndex = (int) ((OBJEKTCISLODATA) node.Tag).Cislo;
                this.SecondPanel.Visibility = Visibility.Visible;
                this.DesignationTextBox.Text = ((OBJEKTCISLODATA) node.Tag).Oznaceni;
                if (node.Tag.Typ == NodeTypes.Diagnostics)
                {
                    // Diagnostics objects keep their designation field but hide the number
                    // selector that was just shown.
                    this.numberPanel.Visibility = Visibility.Collapsed;
                }
            }
            // Decimal settings are offered for both decimal quantity classes, except when the
            // parent's Typ is StatisticDecimals. This reads Parent, so these tags are expected to
            // have one.
            if (((node.Tag is VELICINADESETINYDATA) || (node.Tag is VELICINAJEDNDESETINYDATA)) && !(node.Tag.Parent.Typ == NodeTypes.StatisticDecimals))
            {
                this.DecimalsPanel.Visibility = Visibility.Visible;
            }
            // Set last, after all panels are populated, so RefreshSelectionState and
            // UpdateDefaultIndicators see the final layout and the new object.
            this.SelectedObject = node.Tag;
            this.RefreshSelectionState();
            this.UpdateDefaultIndicators();
        }

        /// <summary>
        /// Opens the modal editor for map and window items, chosen by Typ. isDataChanged records
        /// whether the dialog returned true, and a reminder message is shown only in that case.
        /// Types without a case do nothing and show no message.
        /// </summary>
        internal void OpenItemEditor(OBJEKTDATA item)
        {
            this.isDataChanged = false;
            switch (item.Typ)
            {
                case NodeTypes.TimeWindow:
                {
                    OKNODATA windowData = (OKNODATA) item;
                    // The dialog receives the data by ref through a local copy of the cast item.
                    // Only a true DialogResult counts as a change; cancel or close leaves
                    // isDataChanged false.
                    OkNoWindow editor = new OkNoWindow(this.hostWindow, ref windowData);
                    if (editor.ShowDialog() == true)
                    {
                        this.isDataChanged = true;
                    }
                    break;
                }
                case NodeTypes.TariffWindow:
                {
                    // Older tariff-window data (OKNOTARIFDATA) only gets an unsupported message.
                    // Any other tag is cast to OKNOTARIFNOVYDATA, which throws if the item is
                    // neither class.
                    if (item is OKNOTARIFDATA)
                    {
                        this.hostWindow.ShowMessage(CoreResources.sNepodporovano + StringLookup.Get(-787202882) + CoreResources.sVychoziTarif + StringLookup.Get(-787203483));
                    }
                    else
                    {
                        OKNOTARIFNOVYDATA tariffData = (OKNOTARIFNOVYDATA) item;
                        OkNoTariffNewWindow editor = new OkNoTariffNewWindow(this.hostWindow, ref tariffData);
                        if (editor.ShowDialog() == true)
                        {
                            this.isDataChanged = true;
                        }
                    }
                    break;
                }
                case NodeTypes.CallMap:
                {
                    VOLANIMAPADATA callMap = (VOLANIMAPADATA) item;
                    CallMapWindow editor = new CallMapWindow(this.hostWindow, ref callMap);
                    if (editor.ShowDialog() == true)
                    {
                        this.isDataChanged = true;
                    }
                    // The slot toggle is cleared whether or not the dialog was accepted. Each map
                    // type resets its own AddressSlot button in the same way.
                    this.AddressSlot5.IsChecked = new bool?(false);
                    break;
                }
                case NodeTypes.ModbusMap:
                case NodeTypes.ModbusMapB:
                {
                    MODBUSMAPADATA modbusMap = (MODBUSMAPADATA) item;
                    CalibrationTable editor = new CalibrationTable(this.hostWindow, ref modbusMap);
                    // As the shell does before showing it (MainWindow.ActionDispatch.cs), editable here.
                    editor.Initialize(true);
                    if (editor.ShowDialog() == true)
                    {
                        this.isDataChanged = true;
                    }
                    this.AddressSlot4.IsChecked = new bool?(false);
                    break;
                }
                case NodeTypes.ModbusDevice:
                {
                    // The Modbus device editor opens only when HaspInfo.jeTovarniKlic is set. Its
                    // dialog result is ignored, so this case never sets isDataChanged or triggers
                    // the reminder.
                    if (HaspInfo.jeTovarniKlic)
                    {
                        PRISTROJMODBUSDATA modbusDevice = (PRISTROJMODBUSDATA) item;
                        ModbusDeviceWindow editor = new ModbusDeviceWindow(this.hostWindow, ref modbusDevice);
                        editor.ShowDialog();
                    }
                    else
                    {
                        this.hostWindow.ShowMessage(CoreResources.sNepodporovano);
                    }
                    break;
                }
                case NodeTypes.QuickButtonMap:
                {
                    QUICKBUTTONMAPADATA buttonMap = (QUICKBUTTONMAPADATA) item;
                    PageMappingWindow editor = new PageMappingWindow(this.hostWindow, ref buttonMap);
                    if (editor.ShowDialog() == true)
                    {
                        this.isDataChanged = true;
                    }
                    this.AddressSlot3.IsChecked = new bool?(false);
                    break;
                }
                case NodeTypes.SmsCommandMap:
                {
                    SMSCTRMAPADATA commandMap = (SMSCTRMAPADATA) item;
                    SmsCtrMapWindow editor = new SmsCtrMapWindow(this.hostWindow, ref commandMap);
                    if (editor.ShowDialog() == true)
                    {
                        this.isDataChanged = true;
                    }
                    this.AddressSlot6.IsChecked = new bool?(false);
                    break;
                }
                case NodeTypes.SmsTextMap:
                {
                    SMSTXTMAPADATA textMap = (SMSTXTMAPADATA) item;
                    SmsTextMapWindow editor = new SmsTextMapWindow(this.hostWindow, ref textMap);
                    if (editor.ShowDialog() == true)
                    {
                        this.isDataChanged = true;
                    }
                    this.AddressSlot7.IsChecked = new bool?(false);
                    break;
                }
            }
            // Reached once per call; isDataChanged was reset at the top, so the message reflects
            // only this editing session.
            if (this.isDataChanged)
            {
                this.hostWindow.ShowMessage(CoreResources.sOK + StringLookup.Get(-787201720) + CoreResources.sJesteDoPristroje + StringLookup.Get(-787173480));
            }
        }

        /// <summary>
        /// Disables combo items whose numbers are already used by objects of the selected node's
        /// type. ZjistiObsazeniCisel runs first to refresh ObsazeniCisel, which is indexed by type
        /// and then by number. A selected node must exist, and the combo needs at least 255 items.
        /// </summary>
        private void UpdateComboAvailability()
        {
            this.ParamTree.ZjistiObsazeniCisel();
            // A byte counter with < 255 covers indexes 0 through 254 and ends. With <= 255 the
            // byte would wrap from 255 to 0 and the loop would never finish.
            for (byte index = 0; index < 255; index++)
            {
                // A nonzero entry means the number is taken. For example, if ObsazeniCisel[typ][3]
                // is 1, item 3 cannot be clicked, though it stays visible.
                bool isFree = this.ParamTree.ObsazeniCisel[this.ParamTree.SelectedNode.Tag.Typ][index] == 0;
                ((ComboBoxItem) this.AddressCombo.Items[index]).IsHitTestVisible = isFree;
            }
        }
    }
}
