/*
 * Fills the editor's detail area for the node currently selected in the parameter tree.
 * ShowNodeDetails runs only for Service access with a selected node. It first hides or collapses
 * the earlier panels, then switches on the node's type code. Each case picks a layout helper and a
 * loader that takes the node's Tag cast to its data class. After the switch, several type tests on
 * the Tag (device, system, quantity, numbered object, tenths data) show more panels on top of what
 * the case set up, whatever the case was. Later steps can overwrite the header and DesignationBox
 * that earlier steps set, so the order of the blocks decides what the user finally sees.
 */
namespace App.Configuration
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

    public sealed partial class ParameterEditorWindow : Window, IComponentConnector
    {
        /// <summary>
        /// Returns nothing and has no else branch: when access is not Service or nothing is
        /// selected, the detail area keeps whatever panels and values the previous call left.
        /// </summary>
        void ShowNodeDetails()
        {
            // Tree is tested before Tree.SelectedNode, so the short-circuiting && stops before the
            // property is read on a null tree.
            bool canShow = hostWindow.CurrentAccess == ViewModes.AccessLevel.Service && Tree != null && Tree.SelectedNode != null;
            if (canShow)
            {
                Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure node = Tree.SelectedNode;
                // These two panels are collapsed explicitly because they are shown again only
                // further down, by the system-data block and the factory-key archive block.
                Panel188.Visibility = Visibility.Collapsed;
                Panel942.Visibility = Visibility.Collapsed;
                // Everything starts collapsed so that only the panels the selected type reveals
                // below end up visible.
                CollapseAllPanels();
                ScrollArea.Visibility = Visibility.Visible;
                ScrollArea.IsEnabled = true;
                // Default header; the DESBYTIM/PERBYTIM case and the quantity-data block below may
                // replace it.
                DetailGroup.Header = node.Text;
                // Each case casts Tag to a concrete data class. If the Tag's class does not match
                // its type code, the cast throws InvalidCastException. Type codes with no case get
                // no type-specific panels, but they still pass through every type test after the
                // switch.
                switch (node.Tag.Typ)
                {
                    case Telves.Comms.Core.Enums.TYP.CITACKSA:
                    case Telves.Comms.Core.Enums.TYP.KOREKCEKSA:
                    case Telves.Comms.Core.Enums.TYP.NUCASAZENEKSA:
                        ShowBasicPanels();
                        // The same cast Tag goes to both the meter loader and the encoder
                        // visibility update, so the loader runs before visibility is decided.
                        LoadMeter((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)node.Tag);
                        UpdateEncoderVisibility((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)node.Tag);
                        break;
                    case Telves.Comms.Core.Enums.TYP.CITACKOR:
                        ApplyLayoutOne();
                        LoadPulseCounter((Telves.Comms.Core.DataFabric.PARAM.CITACKORDATA)node.Tag);
                        break;
                    case Telves.Comms.Core.Enums.TYP.ROZDIL_PORIZCITACE:
                    case Telves.Comms.Core.Enums.TYP.CAS_PORIZCITACE:
                        ApplyLayoutOne();
                        LoadDifferenceCounter((Telves.Comms.Core.DataFabric.PARAM.CITACROZDILDATA)node.Tag);
                        break;
                    case Telves.Comms.Core.Enums.TYP.TARIF_PORIZCITACE:
                    case Telves.Comms.Core.Enums.TYP.CITACTARIF:
                        ApplyLayoutOne();
                        LoadTariffCounter((Telves.Comms.Core.DataFabric.PARAM.CITACTARIFDATA)node.Tag);
                        break;
                    case Telves.Comms.Core.Enums.TYP.VELICINABIN:
                        ShowReferencePanels();
                        LoadBinaryParameter((Telves.Comms.Core.DataFabric.PARAM.BINARDATA)node.Tag);
                        break;
                    case Telves.Comms.Core.Enums.TYP.VELICINAANA:
                        ShowAddressPanels();
                        LoadAnalogParameter((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)node.Tag);
                        break;
                    case Telves.Comms.Core.Enums.TYP.VELICINABINVYSTUP:
                    case Telves.Comms.Core.Enums.TYP.VELICINABINSIGNAL:
                        ShowLinkPanels();
                        LoadBinaryParameter((Telves.Comms.Core.DataFabric.PARAM.BINARDATA)node.Tag);
                        break;
                    case Telves.Comms.Core.Enums.TYP.VELICINAIMPVYSTUP:
                        ShowNotePanels();
                        LoadImpulseParameter((Telves.Comms.Core.DataFabric.PARAM.IMPVYSTUPDATA)node.Tag);
                        break;
                    case Telves.Comms.Core.Enums.TYP.VELICINAANAVSTUP:
                    case Telves.Comms.Core.Enums.TYP.VELICINAANAVYSTUP:
                        ShowHistoryPanels();
                        LoadAnalogParameter((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)node.Tag);
                        break;
                    case Telves.Comms.Core.Enums.TYP.VELICINASETPOINT:
                        ShowTypePanels();
                        LoadSetpoint((Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)node.Tag);
                        break;
                    case Telves.Comms.Core.Enums.TYP.MODEMGSMDATA:
                        Panel607.Visibility = Visibility.Visible;
                        ShowModemData((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)node.Tag);
                        UpdateModemVisibility();
                        break;
                    case Telves.Comms.Core.Enums.TYP.CITAC:
                        ShowStatusPanels();
                        LoadConversionCounter((Telves.Comms.Core.DataFabric.PARAM.CITACPREPDATA)node.Tag);
                        break;
                    case Telves.Comms.Core.Enums.TYP.KOEFPREP:
                        ShowDetailPanels();
                        LoadCoefficientEditor((Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA)node.Tag);
                        break;
                    case Telves.Comms.Core.Enums.TYP.ROVNICE:
                        ShowOwnerPanels();
                        LoadEquation((Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA)node.Tag);
                        break;
                    case Telves.Comms.Core.Enums.TYP.VYPOCETSTAT:
                    case Telves.Comms.Core.Enums.TYP.STAT:
                    case Telves.Comms.Core.Enums.TYP.POCIT:
                        // The three int arguments vary by case: statistics types pass (1,1,0),
                        // heating value passes (0,1,0) and both energy types pass (1,1,1).
                        ShowFlaggedPanels(1, 1, 0);
                        LoadCompressionData((Telves.Comms.Core.DataFabric.PARAM.KOMPRESDATA)node.Tag);
                        break;
                    case Telves.Comms.Core.Enums.TYP.VYPOCETNAHR:
                        ApplyLayoutOne();
                        LoadMeterReadData((Telves.Comms.Core.DataFabric.PARAM.CITACNAHRDATA)node.Tag);
                        break;
                    case Telves.Comms.Core.Enums.TYP.PREPNAHR:
                        ApplyLayoutOne();
                        LoadMeterPrepData((Telves.Comms.Core.DataFabric.PARAM.CITACPREPNAHRDATA)node.Tag);
                        break;
                    case Telves.Comms.Core.Enums.TYP.VYPOCETVYHREVNOSTI:
                        ShowFlaggedPanels(0, 1, 0);
                        LoadHeatingValueData((Telves.Comms.Core.DataFabric.PARAM.VYHREVNOSTDATA)node.Tag);
                        break;
                    case Telves.Comms.Core.Enums.TYP.VYPOCETENERGIE:
                    case Telves.Comms.Core.Enums.TYP.VYPOCETENERGIE_MER:
                        ShowFlaggedPanels(1, 1, 1);
                        LoadEnergyData((Telves.Comms.Core.DataFabric.PARAM.ENERGIEDATA)node.Tag);
                        break;
                    case Telves.Comms.Core.Enums.TYP.PREPPRUTOK:
                        ShowItemPanels();
                        LoadFlowPrepData((Telves.Comms.Core.DataFabric.PARAM.PRUTOKPREPDATA)node.Tag);
                        break;
                    case Telves.Comms.Core.Enums.TYP.PRUTOK:
                        ShowOptionPanels();
                        LoadFlowData((Telves.Comms.Core.DataFabric.PARAM.PRUTOKDATA)node.Tag);
                        break;
                    case Telves.Comms.Core.Enums.TYP.TOVARNI_PREPPRUTOKU:
                        ApplyLayoutOne();
                        LoadFlowPreparation((Telves.Comms.Core.DataFabric.PARAM.PRUTOKPREPDATA)node.Tag);
                        break;
                    case Telves.Comms.Core.Enums.TYP.TMODBUS:
                    case Telves.Comms.Core.Enums.TYP.VMODBUS:
                    case Telves.Comms.Core.Enums.TYP.TDLMS:
                    case Telves.Comms.Core.Enums.TYP.VDLMS:
                    case Telves.Comms.Core.Enums.TYP.TMBUS:
                    case Telves.Comms.Core.Enums.TYP.VMBUS:
                        // The protocol codes only reveal ButtonWrap and Panel902 here and call no
                        // loader. Any device data still reaches the device block after the switch.
                        ButtonWrap.Visibility = Visibility.Visible;
                        Panel902.Visibility = Visibility.Visible;
                        break;
                    case Telves.Comms.Core.Enums.TYP.OKNO:
                        ShowGroupPanels();
                        LoadWindowData((Telves.Comms.Core.DataFabric.PARAM.OKNODATA)node.Tag);
                        break;
                    case Telves.Comms.Core.Enums.TYP.DIAGNOSTIKA:
                        ApplyLayoutTwo();
                        LoadDiagnostics((Telves.Comms.Core.DataFabric.PARAM.DIAGNOSTIKADATA)node.Tag);
                        break;
                    case Telves.Comms.Core.Enums.TYP.FTPKLIENT:
                        // Unlike the other layout helpers, ApplyRowLayout takes the type code. The
                        // FTP, HTTP and Daesung client cases share it this way.
                        ApplyRowLayout(node.Tag.Typ);
                        LoadFtpClient((Telves.Comms.Core.DataFabric.PARAM.FTPKLIENTDATA)node.Tag);
                        break;
                    case Telves.Comms.Core.Enums.TYP.HTTPKLIENT:
                        ApplyRowLayout(node.Tag.Typ);
                        LoadHttpClient((Telves.Comms.Core.DataFabric.PARAM.HTTPKLIENTDATA)node.Tag);
                        break;
                    case Telves.Comms.Core.Enums.TYP.SYNCHRCAS:
                        Panel775.Visibility = Visibility.Visible;
                        LoadSynchronizationTime((Telves.Comms.Core.DataFabric.PARAM.SYNCHRCASUDATA)node.Tag);
                        break;
                    case Telves.Comms.Core.Enums.TYP.TIMERDATA:
                        Panel855.Visibility = Visibility.Visible;
                        LoadTimer((Telves.Comms.Core.DataFabric.PARAM.TIMERDATA)node.Tag);
                        break;
                    case Telves.Comms.Core.Enums.TYP.KSEKVENCE:
                    case Telves.Comms.Core.Enums.TYP.PREPKOM:
                    case Telves.Comms.Core.Enums.TYP.PREPENERGIE:
                    case Telves.Comms.Core.Enums.TYP.NUCASAZENEPVCESKA:
                        ApplyLayoutThree();
                        // These four codes pass the Tag uncast, so LoadObjectData accepts the base
                        // Tag type.
                        LoadObjectData(node.Tag);
                        break;
                    case Telves.Comms.Core.Enums.TYP.POCITADLO:
                    case Telves.Comms.Core.Enums.TYP.ELCOR_ID2:
                        Panel443.Visibility = Visibility.Visible;
                        Panel446.Visibility = Visibility.Visible;
                        Panel449.Visibility = Visibility.Visible;
                        LoadTextProLogs((Telves.Comms.Core.DataFabric.PARAM.VELICINABINDATA)node.Tag);
                        // The duration is written as its ToString text after the loader ran, so
                        // this text box always shows CasTrvani.
                        CodeBox3A.Text = ((Telves.Comms.Core.DataFabric.PARAM.VELICINABINDATA)node.Tag).CasTrvani.ToString();
                        break;
                    // Empty on purpose in the switch: no panels here, but the type tests after the
                    // switch still apply.
                    case Telves.Comms.Core.Enums.TYP.PRIKAZOVACWINDOWS:
                        break;
                    case Telves.Comms.Core.Enums.TYP.POCHODNA:
                        WrapPanel689.Visibility = Visibility.Visible;
                        // Only an information text from resources is shown; nothing is loaded for
                        // this type.
                        InfoText690.Text = CommonCore.Properties.Resources.sTextPocitane;
                        break;
                    case Telves.Comms.Core.Enums.TYP.AGREG:
                        WrapPanel689.Visibility = Visibility.Visible;
                        InfoText690.Text = CommonCore.Properties.Resources.sTextStatisticke;
                        break;
                    case Telves.Comms.Core.Enums.TYP.DESBYTIM:
                    case Telves.Comms.Core.Enums.TYP.PERBYTIM:
                        // The data shown is not the node's own but that of the first child node of
                        // its owner, cast to ANALOGDATA. If the owner has no child nodes, nothing
                        // is shown in this case.
                        if (node.Tag.OwnerTreeNodeStructure.Nodes.Count != 0)
                        {
                            ShowWarningPanels();
                            LoadAnalogParameter((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)node.Tag.OwnerTreeNodeStructure.Nodes[0].Tag);
                            // Collapsed after the layout helper and the loader, so these two stay
                            // hidden for this case whatever those calls set.
                            ButtonWrap.Visibility = Visibility.Collapsed;
                            ModePanel3.Visibility = Visibility.Collapsed;
                            // The header is set again after loading. For PERBYTIM a suffix is
                            // added: node text "A" becomes "A - " plus the lowercased resource
                            // text plus " 1".
                            DetailGroup.Header = node.Text;
                            if (node.Tag.Typ == Telves.Comms.Core.Enums.TYP.PERBYTIM)
                            {
                                DetailGroup.Header = node.Text + " - " + CommonCore.Properties.Resources.sNebo.ToLower() + " 1";
                            }
                        }
                        break;
                    case Telves.Comms.Core.Enums.TYP.PRISTROJMODBUS:
                        ShowSummaryPanels();
                        LoadModbusDevice((Telves.Comms.Core.DataFabric.PARAM.PRISTROJMODBUSDATA)node.Tag);
                        break;
                    case Telves.Comms.Core.Enums.TYP.ELCOR2:
                        ShowEditPanels();
                        LoadElcor2Device((Telves.Comms.Core.DataFabric.PARAM.ELCOR2DATA)node.Tag);
                        break;
                    case Telves.Comms.Core.Enums.TYP.DAESUNGKLIENT:
                        ApplyRowLayout(node.Tag.Typ);
                        LoadDaesungClient((Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA)node.Tag);
                        break;
                    case Telves.Comms.Core.Enums.TYP.DSFGKLIENT:
                        // Collapsed first so that the panel does not keep its state from an
                        // earlier selection. It is then shown only in read-only mode or when the
                        // HASP factory-key flag is set.
                        Panel783.Visibility = Visibility.Collapsed;
                        if (IsReadOnly || AHoHASP.HASP.HaspInfo.jeTovarniKlic)
                            Panel783.Visibility = Visibility.Visible;
                        LoadDsfgClient((Telves.Comms.Core.DataFabric.PARAM.DSFGKLIENTDATA)node.Tag);
                        break;
                    case Telves.Comms.Core.Enums.TYP.DLMSSERVER:
                        Panel818.Visibility = Visibility.Visible;
                        LoadDlmsServer((Telves.Comms.Core.DataFabric.PARAM.DLMSSERVERDATA)node.Tag);
                        break;
                    case Telves.Comms.Core.Enums.TYP.HISTORIETOTAL:
                        // No layout helper is called for this type; only the loader runs.
                        LoadDensity((Telves.Comms.Core.DataFabric.PARAM.HUSTOTADATA)node.Tag);
                        break;
                    // The plan types get no type-specific handling in the switch.
                    case Telves.Comms.Core.Enums.TYP.PLANSTATISTIK:
                    case Telves.Comms.Core.Enums.TYP.PLANENERGIE:
                    case Telves.Comms.Core.Enums.TYP.PLANDLMSSERVER:
                        break;
                }
                // Runs for any Tag that is device data, on top of whatever the switch case did.
                if (node.Tag is Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)
                {
                    // Entered when the device is not flagged as hardware and is not VMODBUS, and
                    // always for ELCOR_ID2. Examples: VMODBUS with the flag false is skipped;
                    // ELCOR_ID2 with the flag true is entered.
                    if ((!node.Tag.Attrib.HardwarePristroje && node.Tag.Typ != Telves.Comms.Core.Enums.TYP.VMODBUS) || node.Tag.Typ == Telves.Comms.Core.Enums.TYP.ELCOR_ID2)
                    {
                        Panel379.Visibility = Visibility.Visible;
                        OptionCheck380.IsChecked = ((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)node.Tag).Bit_Nemerit;
                        if (node.Tag.Typ == Telves.Comms.Core.Enums.TYP.ELCOR_ID2)
                        {
                            // Each pass calls FindInputByType on the tree, and the loop stops at
                            // the first non-null result. When the owner has no child nodes, the
                            // call is never made and no temperature serial is shown.
                            for (int i = 0; i < node.Tag.OwnerTreeNodeStructure.Nodes.Count; i++)
                            {
                                if (hostWindow.FindInputByType(Tree) != null)
                                {
                                    Panel385.Visibility = Visibility.Visible;
                                    InfoText386.Visibility = Visibility.Visible;
                                    // The Tag is cast to HWMELCOR2DATA to read the temperature
                                    // serial number. The two empty strings fill WriteTitleRuns'
                                    // remaining text parts.
                                    WriteTitleRuns(InfoText386, CommonCore.Properties.Resources.sVyrobniC + " " + CommonCore.Properties.Resources.sTemperature, string.Format("{0}", ((Telves.Comms.Core.DataFabric.PARAM.HWMELCOR2DATA)node.Tag).VyrobniCisloTeploty), string.Empty, string.Empty);
                                    break;
                                }
                            }
                        }
                        // This device type has two temperature sensors, so two info lines are
                        // shown, one per serial number (PT1 and PT2).
                        if (node.Tag.Typ == Telves.Comms.Core.Enums.TYP.TEPLOTA_4W)
                        {
                            Panel385.Visibility = Visibility.Visible;
                            InfoText386.Visibility = Visibility.Visible;
                            InfoText387.Visibility = Visibility.Visible;
                            WriteTitleRuns(InfoText386, CommonCore.Properties.Resources.sVyrobniC + " " + CommonCore.Properties.Resources.sTemperature + " 1", string.Format("{0}", ((Telves.Comms.Core.DataFabric.PARAM.TEPLOTA_4WDATA)node.Tag).VyrobniCisloPT1), string.Empty, string.Empty);
                            WriteTitleRuns(InfoText387, CommonCore.Properties.Resources.sVyrobniC + " " + CommonCore.Properties.Resources.sTemperature + " 2", string.Format("{0}", ((Telves.Comms.Core.DataFabric.PARAM.TEPLOTA_4WDATA)node.Tag).VyrobniCisloPT2), string.Empty, string.Empty);
                        }
                        if (node.Tag.Typ == Telves.Comms.Core.Enums.TYP.INDIKUS)
                        {
                            // Only INDIKUS exposes the asynchronous-message and volume-correction
                            // bits as extra check boxes.
                            Panel381.Visibility = Visibility.Visible;
                            OptionCheck382.IsChecked = ((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)node.Tag).Bit_Asynchr_MSG;
                            Panel383.Visibility = Visibility.Visible;
                            OptionCheck384.IsChecked = ((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)node.Tag).Bit_KorekceVm;
                        }
                    }
                    // These three steps run for every device Tag, even when the condition above
                    // was false and its panels stayed hidden.
                    ButtonWrap.Visibility = Visibility.Visible;
                    ApplyDeviceSettings(node.Tag);
                    ConfigureForDevice((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)node.Tag);
                }
                if (node.Tag is Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)
                {
                    // The setup button's click handler and the toggle's checked handler are called
                    // directly with null event args. Panel182 and Panel188 are set after the click
                    // handler, so their visibility here wins over anything that handler set.
                    OnSetupItemClick(ActionButton465, null);
                    Panel182.Visibility = Visibility.Collapsed;
                    Panel188.Visibility = Visibility.Visible;
                    OnModeChecked(ActiveToggle, null);
                }
                // Quantity data is cast to OBJEKTCISLODATA below, so these steps need VELICINADATA
                // to convert to that class.
                if (node.Tag is Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)
                {
                    Panel197.Visibility = Visibility.Visible;
                    CodeBox.Text = ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)node.Tag).IDVDatabazi.ToString();
                    // The header set earlier in the method is replaced by the name-and-designation
                    // text that CommonParam builds.
                    DetailGroup.Header = CommonCore.CommonParam.dejNazevOznaceni((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)node.Tag);
                    FirstValueBox.Text = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)node.Tag).Nazev;
                    DesignationBox.Text = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)node.Tag).Oznaceni;
                    // Runs after FirstValueBox gets the raw name, so SetNameFromObject works with
                    // that text already in the box.
                    SetNameFromObject(FirstValueBox, (Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)node.Tag);
                    Panel200.Visibility = Visibility.Visible;
                    Panel203.Visibility = Visibility.Visible;
                    // Counter data gets its own header treatment after the generic quantity header
                    // was set.
                    if (node.Tag is Telves.Comms.Core.DataFabric.PARAM.CITACDATA)
                    {
                        ApplyMainCounterHeader((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)node.Tag);
                    }
                    // The archive section is shown only with the HASP factory key. Each panel is
                    // visible only if umiArchivovat reports that the object supports that archive
                    // or data category.
                    if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
                    {
                        Panel942.Visibility = Visibility.Visible;
                        Panel943.Visibility = CommonCore.CommonParam.umiArchivovat(CommonCore.CommonParam.TYP_DS.DS_ARCHIV_DATOVY, (Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)node.Tag) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                        Panel945.Visibility = CommonCore.CommonParam.umiArchivovat(CommonCore.CommonParam.TYP_DS.DS_ARCHIV_DENNI, (Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)node.Tag) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                        Panel947.Visibility = CommonCore.CommonParam.umiArchivovat(CommonCore.CommonParam.TYP_DS.DS_ARCHIV_MESICNI, (Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)node.Tag) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                        Panel949.Visibility = CommonCore.CommonParam.umiArchivovat(CommonCore.CommonParam.TYP_DS.DS_ARCHIV_BINARNI, (Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)node.Tag) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                        Panel951.Visibility = CommonCore.CommonParam.umiArchivovat(CommonCore.CommonParam.TYP_DS.DS_ARCHIV_EXTREM, (Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)node.Tag) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                        Panel953.Visibility = CommonCore.CommonParam.umiArchivovat(CommonCore.CommonParam.TYP_DS.DS_ARCHIV_FAKTURACNI, (Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)node.Tag) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                        Panel955.Visibility = CommonCore.CommonParam.umiArchivovat(CommonCore.CommonParam.TYP_DS.DS_ARCHIV_MINUTOVY, (Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)node.Tag) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                        Panel957.Visibility = CommonCore.CommonParam.umiArchivovat(CommonCore.CommonParam.TYP_DS.DS_CATEG_OKAMZITE, (Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)node.Tag) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                        Panel959.Visibility = CommonCore.CommonParam.umiArchivovat(CommonCore.CommonParam.TYP_DS.DS_ARCHIV_EVENT_LOG, (Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)node.Tag) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                        Panel961.Visibility = CommonCore.CommonParam.umiArchivovat(CommonCore.CommonParam.TYP_DS.DS_CATEG_MODBUS, (Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)node.Tag) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                        Panel963.Visibility = CommonCore.CommonParam.umiArchivovat(CommonCore.CommonParam.TYP_DS.DS_CATEG_DLMS, (Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)node.Tag) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                        // Check boxes are filled from the Tag's bits and CommonParam helpers
                        // whether or not their panel was just made visible.
                        OptionCheck944.IsChecked = ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)node.Tag).Bit_ArchivDatovy;
                        OptionCheck946.IsChecked = ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)node.Tag).Bit_ArchivDenni;
                        OptionCheck948.IsChecked = ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)node.Tag).Bit_ArchivMesicni;
                        OptionCheck950.IsChecked = ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)node.Tag).Bit_ArchivBinarni;
                        OptionCheck952.IsChecked = ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)node.Tag).Bit_ArchivExtrem;
                        OptionCheck954.IsChecked = ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)node.Tag).Bit_ArchivFakturacni;
                        OptionCheck956.IsChecked = ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)node.Tag).Bit_Zobrazovat;
                        OptionCheck958.IsChecked = CommonCore.CommonParam.jeVelicinaMetrologicka(node.Tag);
                        OptionCheck960.IsChecked = CommonCore.CommonParam.dejBoolVolat((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)node.Tag);
                        OptionCheck962.IsChecked = CommonCore.CommonParam.dejBoolAlarm((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)node.Tag);
                        OptionCheck964.IsChecked = CommonCore.CommonParam.dejBoolVystup((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)node.Tag);
                    }
                }
                // Numbered object data also sets DesignationBox, so for quantity tags that are
                // numbered objects the value from the quantity block is written again here.
                if (node.Tag is Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)
                {
                    Panel194.Visibility = Visibility.Visible;
                    // Cislo is used directly as the combo index, so the object's number must equal
                    // the zero-based position of its item.
                    ChannelCombo.SelectedIndex = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)node.Tag).Cislo;
                    Panel203.Visibility = Visibility.Visible;
                    DesignationBox.Text = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)node.Tag).Oznaceni;
                    // Diagnostics is a numbered object, but its number selector is hidden again
                    // right after being shown.
                    if (node.Tag.Typ == Telves.Comms.Core.Enums.TYP.DIAGNOSTIKA)
                    {
                        Panel194.Visibility = Visibility.Collapsed;
                    }
                }
                // Tenths and unit-tenths quantities show Panel242, except when their parent is an
                // aggregate, as with the AGREG case above.
                if ((node.Tag is Telves.Comms.Core.DataFabric.PARAM.VELICINADESETINYDATA || node.Tag is Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA) && node.Tag.Parent.Typ != Telves.Comms.Core.Enums.TYP.AGREG)
                {
                    Panel242.Visibility = Visibility.Visible;
                }
                // SelectedObject is stored only after every panel is filled, and before the schema
                // toggle is reset and the default indicators are refreshed.
                SelectedObject = node.Tag;
                ResetSchemaToggle();
                UpdateDefaultIndicators();
            }
        }
    }
}
