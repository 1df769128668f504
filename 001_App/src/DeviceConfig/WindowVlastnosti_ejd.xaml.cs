/*
 * Fills the parameter editor's detail area for the node selected in DeviceTree and keeps related
 * tree-wide bookkeeping current. ShowSelectedNode is the main path: it works only in edit mode
 * with a node selected. It refreshes input usage, hides every detail panel, then shows and loads
 * the panels that match the node's TYP. After that it runs several independent class checks
 * (JeTridaZdedena), so one node can get several extra panel groups, and it stores the node's data
 * in CurrentData. OpenMapEditor opens a modal dialog for map-like types and sends a message
 * through owner.bgj when the dialog is accepted. The remaining helpers recompute input and number
 * occupancy and check whether a database ID is already in use.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;
using Common;

namespace DeviceConfig {
    public sealed partial class ParameterEditorWindow : Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        /// <summary>
        /// Rebuilds the detail view from scratch on each call. Panels are collapsed first, so
        /// anything made visible comes only from this call's branches. CurrentData is assigned
        /// last, after every panel for the node has been filled.
        /// </summary>
        private void ShowSelectedNode() {
            // Nothing is shown or changed unless the owner is in ViewMode.Edit and a node is
            // selected, so the SelectedNode dereferences below are safe to reach.
            bool @as = owner.ayp == ViewMode.Edit && DeviceTree.SelectedNode != null;
            if (@as) {
                // Runs before the panels are filled, so loaders can use the input occupancy
                // recomputed for this node.
                RefreshInputUsage(DeviceTree.SelectedNode);
                FormatRowPanel.Visibility = Visibility.Collapsed;
                // Clears the panels left over from the previous selection before the type switch
                // shows the right ones.
                HideDetailPanels();
                ContentScroller.Visibility = Visibility.Visible;
                ContentScroller.IsEnabled = true;
                DetailsGroup.Header = DeviceTree.SelectedNode.Text;
                // The Tag of every selected node is treated as OBJEKTDATA, and each case casts it
                // to the concrete data class for that TYP.
                TYP by = ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ;
                switch (by) {
                case TYP.WdZ_Citac:
                    ShowCounterPanels();
                    LoadCounter((CITACDATA)DeviceTree.SelectedNode.Tag);
                    break;
                case TYP.WdZ_CitacKorekcni:
                    ShowCorrectionCounterPanels();
                    ShowMeterDetails((CITACKORDATA)DeviceTree.SelectedNode.Tag);
                    break;
                case TYP.WdZ_BinarIN:
                    ShowBinaryInputPanels();
                    ShowBinaryDetails((BINARDATA)DeviceTree.SelectedNode.Tag);
                    break;
                case TYP.WdZ_AnalogIN:
                    ShowAnalogInputPanels();
                    ShowAnalogData((ANALOGDATA)DeviceTree.SelectedNode.Tag);
                    break;
                case TYP.WdZ_BinarOUT:
                    ShowBinaryOutputPanels();
                    ShowBinaryDetails((BINARDATA)DeviceTree.SelectedNode.Tag);
                    break;
                case TYP.WdZ_ImpulsOUT:
                    ShowImpulseOutputPanels();
                    ShowImpulseOutput((IMPVYSTUPDATA)DeviceTree.SelectedNode.Tag);
                    break;
                case TYP.WdZ_AnalogOUT:
                    ShowAnalogOutputPanels();
                    ShowAnalogData((ANALOGDATA)DeviceTree.SelectedNode.Tag);
                    break;
                case TYP.WdZ_StavenyBod_Com2:
                    ShowSetpointPanels();
                    ShowSetpoint((SETPOINTDATA)DeviceTree.SelectedNode.Tag);
                    break;
                case TYP.WdZ_CitacPrepocet:
                    ShowConvertedCounterPanels();
                    ShowPreparationDetails((CITACPREPDATA)DeviceTree.SelectedNode.Tag);
                    break;
                case TYP.WdZ_KoefPrepocet:
                    ShowCoefficientPanels();
                    ShowCoefficientDetails((KOEFPREPDATA)DeviceTree.SelectedNode.Tag);
                    break;
                case TYP.WdZ_Rovnice:
                    ShowEquationPanels();
                    LoadEquationData((ROVNICEDATA)DeviceTree.SelectedNode.Tag);
                    break;
                case TYP.WdZ_Kompres_Cteni:
                case TYP.WdZ_Kompres_ImpUloz:
                case TYP.WdZ_Kompres_ExtUloz:
                    // The three arguments to ShowArrayPanels differ by array kind, and types that
                    // share a layout share a case.
                    ShowArrayPanels(1, 1, 0);
                    LoadCompressionData((KOMPRESDATA)DeviceTree.SelectedNode.Tag);
                    break;
                case TYP.WdZ_CitacNaHranici_Okruhy:
                    ShowArrayPanels(1, 0, 0);
                    LoadMeterLoadData((CITACNAHRDATA)DeviceTree.SelectedNode.Tag);
                    break;
                case TYP.WdZ_CitacPrepoctuNaHranici_Okruhy:
                    ShowArrayPanels(1, 0, 0);
                    LoadMeterTransferData((CITACPREPNAHRDATA)DeviceTree.SelectedNode.Tag);
                    break;
                case TYP.WdZ_VyhrevnostArrayData:
                    ShowArrayPanels(0, 1, 0);
                    LoadHeatValueData((VYHREVNOSTDATA)DeviceTree.SelectedNode.Tag);
                    break;
                case TYP.WdZ_EnergieArrayData:
                case TYP.WdZ_TlakArrayData:
                    ShowArrayPanels(1, 1, 1);
                    LoadEnergyData((ENERGIEDATA)DeviceTree.SelectedNode.Tag);
                    break;
                case TYP.WdZ_PruPrepSumArrayData:
                    ShowFlowTransferPanels();
                    LoadFlowTransferData((PRUTOKPREPDATA)DeviceTree.SelectedNode.Tag);
                    break;
                case TYP.WdZ_PruSumArrayData:
                    ShowFlowPanels();
                    LoadFlowData((PRUTOKDATA)DeviceTree.SelectedNode.Tag);
                    break;
                case TYP.PohledCiselnikuArrayData:
                    // This type reuses the correction-counter panels but loads its data as
                    // PRUTOKPREPDATA through LoadFlowTransferDigits.
                    ShowCorrectionCounterPanels();
                    LoadFlowTransferDigits((PRUTOKPREPDATA)DeviceTree.SelectedNode.Tag);
                    break;
                case TYP.WdZ_OknoSer:
                    ShowWindowPanels();
                    LoadWindowData((OKNODATA)DeviceTree.SelectedNode.Tag);
                    break;
                case TYP.WdZ_Diagnostika_Baterie:
                    ShowDiagnosticsPanels();
                    ShowDiagnostics((DIAGNOSTIKADATA)DeviceTree.SelectedNode.Tag);
                    break;
                case TYP.FTPKLIENT_FTP:
                    // For this type no detail panel is shown. Only a message built by
                    // DeviceCommands.euu is passed to the owner.
                    owner.bgj(DeviceCommands.euu());
                    break;
                case TYP.FTPKLIENT_SMS:
                    SettingsPanel146.Visibility = Visibility.Visible;
                    LoadFtpClientData((FTPKLIENTDATA)DeviceTree.SelectedNode.Tag);
                    break;
                case TYP.SMSBRANDOU_KartaTextovychZprav:
                case TYP.SMSBRANDOU_SMSCentra:
                case TYP.SMSBRANDOU_SMSUzivatelu:
                case TYP.SMSBRANDOU_Diagnostika:
                    ShowObjectPanels();
                    ShowObjectData((OBJEKTDATA)DeviceTree.SelectedNode.Tag);
                    break;
                case TYP.WDZ_Parametry_Moduly:
                case TYP.WDZ_Autokonfigurace:
                case TYP.WDZ_Parametry_kmitoctu:
                case TYP.Licence:
                    owner.bgj(DeviceCommands.euu());
                    break;
                case TYP.ExterniCitac:
                    SettingsWrapPanel3.Visibility = Visibility.Visible;
                    SettingsTextBlock16.Text = DeviceCommands.fdy();
                    break;
                case TYP.ExterniCitac_Generic:
                    SettingsWrapPanel3.Visibility = Visibility.Visible;
                    SettingsTextBlock16.Text = DeviceCommands.fdz();
                    break;
                case TYP.WdZ_CteciStanice:
                case TYP.WdZ_RemotelyControlledStation:
                    // Station nodes show the data of their first child node, cast to ANALOGDATA.
                    // The child check keeps Nodes[0] from being read when the station has no
                    // children, in which case the panels stay hidden.
                    if (((OBJEKTDATA)DeviceTree.SelectedNode.Tag).OwnerTreeNodeStructure.Nodes.Count != 0) {
                        ShowStationPanels();
                        ShowAnalogData((ANALOGDATA)((OBJEKTDATA)DeviceTree.SelectedNode.Tag).OwnerTreeNodeStructure.Nodes[0].Tag);
                        // Sets the header back to the selected station's text after the child's
                        // data has been loaded.
                        DetailsGroup.Header = DeviceTree.SelectedNode.Text;
                    }
                    break;
                case TYP.WdZ_SynchronizaceCasu:
                    SettingsPanel150.Visibility = Visibility.Visible;
                    ShowSyncData((SYNCHRCASUDATA)DeviceTree.SelectedNode.Tag);
                    break;
                case TYP.WdZ_OknoTarifNovy:
                case TYP.VolaniMapa:
                case TYP.QuickButtonMapa:
                case TYP.SmsCtrMapa:
                case TYP.SmsTxtMapa:
                case TYP.ModbusMapa_E3:
                    ButtonsPanel.Visibility = Visibility.Visible;
                    SettingsPanel163.Visibility = Visibility.Visible;
                    break;
                case TYP.WdZ_Modem:
                    SettingsPanel108.Visibility = Visibility.Visible;
                    LoadModemData((MODEMDATA)DeviceTree.SelectedNode.Tag);
                    // Called after LoadModemData so the mode-dependent controls follow the values
                    // just loaded.
                    ModeChanged();
                    break;
            }
                // The following checks are independent ifs, not else-ifs, so a node can pass
                // several and get each matching panel group. Each check gates a cast to a specific
                // data class inside its block.
                bool @if = JeTridaZdedena(DeviceTree.SelectedNode.Tag.GetType(), Localizer.lt(857940283));
                if (@if) {
                    // Panel 50 appears when DejVlastnostiTypu reports HardwarePristroje as false
                    // for the type, or when the type is WdZ_Zdroj_pulzu, which is let through even
                    // as hardware.
                    bool @in = !DejVlastnostiTypu(((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ).HardwarePristroje || ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.WdZ_Zdroj_pulzu;
                    if (@in) {
                        SettingsPanel50.Visibility = Visibility.Visible;
                        // Tests bit 0 of AkcePriZmene. For example, 3 & 1 = 1 checks the box,
                        // while 2 & 1 = 0 clears it.
                        bool @is = (((ZARIZENIDATA)DeviceTree.SelectedNode.Tag).AkcePriZmene & 1) == 1;
                        if (@is) {
                            SettingsCheck2.IsChecked = true;
                        } else {
                            SettingsCheck2.IsChecked = false;
                        }
                    }
                    ButtonsPanel.Visibility = Visibility.Visible;
                    ShowDevicePanels();
                    TYP on = ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ;
                    switch (on) {
                    case TYP.WdZ_CteciStanice:
                    case TYP.WdZ_RemotelyControlledStation:
                        // Within this block, station types are cast to TLAKELGASDATA to show the
                        // production number in the localized format string.
                        SettingsText38.Text = string.Format(Localizer.lt(857940307), ((TLAKELGASDATA)DeviceTree.SelectedNode.Tag).VyrobniCislo);
                        SetDeviceActions(true, DeviceActionSet.Standard);
                        break;
                    case TYP.Version:
                        SetDeviceActions(true, DeviceActionSet.Standard);
                        break;
                    case TYP.TeploView_LicenceFile:
                    case TYP.TeploView_AktDatPar:
                        SetDeviceActions(true, DeviceActionSet.Extended);
                        break;
                    case TYP.WdZ_Modul_IO:
                    case TYP.WdZ_Modul_Komunikace:
                    case TYP.WdZ_Modul_Displej:
                    case TYP.WdZ_Modul_Rozsireni:
                        SetDeviceActions(false, DeviceActionSet.Extended);
                        break;
                    case TYP.WdZ_Zdroj_pulzu:
                    case TYP.WdZ_GSM_Modem:
                        // Only the GSM modem sets extended device actions. A pulse source skips
                        // that and goes straight to the shared bit test and option loading.
                        bool @or = ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.WdZ_GSM_Modem;
                        if (@or) {
                            SetDeviceActions(false, DeviceActionSet.Extended);
                        }
                        // Tests bit 5 (mask 32) of BitControl. For example, 40 & 32 = 32 checks
                        // the box, while 8 & 32 = 0 clears it.
                        bool @add = (((ZARIZENIDATA)DeviceTree.SelectedNode.Tag).BitControl & 32) == 32;
                        if (@add) {
                            SettingsCheck3.IsChecked = true;
                        } else {
                            SettingsCheck3.IsChecked = false;
                        }
                        LoadDeviceOptions(DeviceTree.SelectedNode.Tag);
                        break;
                    case TYP.HostRemoteAccess:
                        SetDeviceActions(true, DeviceActionSet.Remote);
                        break;
                    }
                }
                bool @and = JeTridaZdedena(DeviceTree.SelectedNode.Tag.GetType(), Localizer.lt(857948010));
                if (@and) {
                    // Runs the button's click handler and the selection-changed handler directly
                    // with null event args. Only after that does FormatRowPanel become visible and
                    // FormatPanel collapse.
                    SettingsButton5_Click(SettingsButton5, null);
                    FormatPanel.Visibility = Visibility.Collapsed;
                    FormatRowPanel.Visibility = Visibility.Visible;
                    OnSelectedItemChanged(SelectedItem, null);
                }
                bool @for = JeTridaZdedena(DeviceTree.SelectedNode.Tag.GetType(), Localizer.lt(857962400));
                if (@for) {
                    // Reads the type of the parent tree node's data, so a node that passes this
                    // check is expected to have a parent. Nodes under ExterniCitac or
                    // ExterniCitac_Generic skip the device-name panel.
                    bool @get = ((OBJEKTDATA)((OBJEKTDATA)DeviceTree.SelectedNode.Tag).OwnerTreeNodeStructure.Parent.Tag).Typ != TYP.ExterniCitac && !(((OBJEKTDATA)((OBJEKTDATA)DeviceTree.SelectedNode.Tag).OwnerTreeNodeStructure.Parent.Tag).Typ == TYP.ExterniCitac_Generic);
                    if (@get) {
                        // Even outside external counters, number-view and correction-counter nodes
                        // do not show the owning device's name.
                        bool iax = ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ != TYP.PohledCiselnikuArrayData && !(((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.WdZ_CitacKorekcni);
                        if (iax) {
                            DeviceLabel.Content = GetDeviceName((ZARIZENIDATA)((OBJEKTDATA)DeviceTree.SelectedNode.Tag).OwnerTreeNodeStructure.Parent.Tag);
                            ConfigPanel.Visibility = Visibility.Visible;
                        }
                    }
                    MapTooltipPanel.Visibility = Visibility.Visible;
                    // Shows the database ID as text, limited to five characters. That is enough
                    // for any ushort value, up to 65535, which is the type IsDatabaseIdFree
                    // compares against.
                    SettingsText1.Text = ((VELICINADATA)DeviceTree.SelectedNode.Tag).IDVDatabazi.ToString();
                    SettingsText1.MaxLength = 5;
                }
                bool iay = JeTridaZdedena(DeviceTree.SelectedNode.Tag.GetType(), Localizer.lt(857952728));
                if (iay) {
                    PrimaryValuePanel.Visibility = Visibility.Visible;
                    // Cislo is used directly as the combo index, so it must be within the combo's
                    // item range.
                    ChannelNumberBox.SelectedIndex = ((OBJEKTCISLODATA)DeviceTree.SelectedNode.Tag).Cislo;
                    ScaleDetailPanel.Visibility = Visibility.Visible;
                    // Builds the full dotted name of the variable from the node's data and its
                    // tree node.
                    AliasText.Text = DejCelouZnackuPromennych(DeviceTree.SelectedNode.Tag, MODDEJCELOUZNACKUPROMENNYCH.MDCZ_TECKA_NAZEV, ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).OwnerTreeNodeStructure, false);
                }
                CurrentData = DeviceTree.SelectedNode.Tag;
                // Runs after CurrentData is set, so control states reflect the newly selected
                // node.
                UpdateControlStates2();
            }
        }
        /// <summary>
        /// Opens the editing dialog that matches k's type and sets bwx to true only when the dialog
        /// returns true. Types without a dialog here leave bwx false.
        /// </summary>
        internal void OpenMapEditor(OBJEKTDATA k) {
            // Reset on each call, so a message can only come from a dialog accepted during this
            // call.
            bwx = false;
            bool q;
            bool? by;
            switch (k.Typ) {
            case TYP.WdZ_OknoSer:
                OKNODATA oknoData = (OKNODATA)k;
                OknoDialog oknoDialog = new OknoDialog(owner, ref oknoData);
                by = oknoDialog.ShowDialog();
                q = true;
                // Is true only when ShowDialog returned true. A null or false result leaves bwx
                // unchanged.
                bool iba = by.GetValueOrDefault() == q & by.HasValue;
                if (iba) {
                    bwx = true;
                }
                break;
            case TYP.WdZ_OknoTarifNovy:
                OKNOTARIFNOVYDATA oknoTarifData = (OKNOTARIFNOVYDATA)k;
                OknoTarifDialog oknoTarifDialog = new OknoTarifDialog(owner, ref oknoTarifData);
                by = oknoTarifDialog.ShowDialog();
                q = true;
                bool ibb = by.GetValueOrDefault() == q & by.HasValue;
                if (ibb) {
                    bwx = true;
                }
                break;
            case TYP.VolaniMapa:
                VOLANIMAPADATA volaniMapaData = (VOLANIMAPADATA)k;
                VolaniMapDialog volaniMapDialog = new VolaniMapDialog(owner, ref volaniMapaData);
                by = volaniMapDialog.ShowDialog();
                q = true;
                bool iax = by.GetValueOrDefault() == q & by.HasValue;
                if (iax) {
                    bwx = true;
                }
                break;
            case TYP.WDZ_Parametry_Moduly:
                // These two types open no dialog. They only pass DeviceCommands.euu's message to
                // the owner, and bwx stays false.
                owner.bgj(DeviceCommands.euu());
                break;
            case TYP.FTPKLIENT_FTP:
                owner.bgj(DeviceCommands.euu());
                break;
            case TYP.QuickButtonMapa:
                QUICKBUTTONMAPADATA quickButtonMapaData = (QUICKBUTTONMAPADATA)k;
                QuickButtonMapDialog quickButtonMapDialog = new QuickButtonMapDialog(owner, ref quickButtonMapaData);
                by = quickButtonMapDialog.ShowDialog();
                q = true;
                bool @get = by.GetValueOrDefault() == q & by.HasValue;
                if (@get) {
                    bwx = true;
                }
                // The toggle is cleared after the dialog closes, whatever the dialog's result.
                OptionsToggle3.IsChecked = false;
                break;
            case TYP.ModbusMapa_E3:
                MODBUSMAPA_E3DATA modbusMapaData = (MODBUSMAPA_E3DATA)k;
                ModbusMapE3Dialog modbusMapDialog = new ModbusMapE3Dialog(owner, ref modbusMapaData);
                by = modbusMapDialog.ShowDialog();
                q = true;
                bool @for = by.GetValueOrDefault() == q & by.HasValue;
                if (@for) {
                    bwx = true;
                }
                // As with the quick-button map, the toggle is cleared whether or not the dialog
                // was accepted.
                OptionsToggle4.IsChecked = false;
                break;
            case TYP.SmsCtrMapa:
                SMSCTRMAPADATA smsCtrMapaData = (SMSCTRMAPADATA)k;
                SmsControlMapDialog smsControlMapDialog = new SmsControlMapDialog(owner, ref smsCtrMapaData);
                by = smsControlMapDialog.ShowDialog();
                q = true;
                bool iay = by.GetValueOrDefault() == q & by.HasValue;
                if (iay) {
                    bwx = true;
                }
                break;
            case TYP.SmsTxtMapa:
                SMSTXTMAPADATA smsTxtMapaData = (SMSTXTMAPADATA)k;
                SmsTextMapDialog smsTextMapDialog = new SmsTextMapDialog(owner, ref smsTxtMapaData);
                by = smsTextMapDialog.ShowDialog();
                q = true;
                bool iaz = by.GetValueOrDefault() == q & by.HasValue;
                if (iaz) {
                    bwx = true;
                }
                break;
            }
            // A single combined message is sent after any accepted dialog. It is built from
            // DeviceCommands parts and two localized strings.
            bool iax2 = bwx;
            if (iax2) {
                owner.bgj(DeviceCommands.dje_q4DG8DN96C4A4DUEC99KQ86ZN42_ejd + Localizer.lt(857940754) + DeviceCommands.emz() + Localizer.lt(857945091));
            }
        }
        /// <summary>
        /// Recomputes input occupancy around the selected node. The parameter k is not read; the
        /// method uses DeviceTree.SelectedNode throughout.
        /// </summary>
        private void RefreshInputUsage(TreeNodeStructure k) {
            bool q = DeviceTree.SelectedNode != null;
            if (q) {
                // For nodes that pass this class check, occupancy is recomputed on the tree node
                // of the data's Parent, not on the selected node.
                bool @as = JeTridaZdedena(DeviceTree.SelectedNode.Tag.GetType(), Localizer.lt(857962400));
                if (@as) {
                    DeviceTree.VlastnostiParametru.ZjistiObsazeniVstupu(DeviceTree, ((OBJEKTDATA)((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Parent).OwnerTreeNodeStructure);
                }
                // For nodes that pass this other class check, occupancy is recomputed on the
                // selected node itself. A node passing both checks gets both recomputations.
                bool by = JeTridaZdedena(DeviceTree.SelectedNode.Tag.GetType(), Localizer.lt(857940283));
                if (by) {
                    DeviceTree.VlastnostiParametru.ZjistiObsazeniVstupu(DeviceTree, DeviceTree.SelectedNode);
                }
            }
        }
        /// <summary>
        /// Recomputes number occupancy for the whole tree, then enables or disables each channel
        /// number in ChannelNumberBox for the selected node's type. It needs a selected node and at
        /// least 255 combo items.
        /// </summary>
        private void RefreshNumberAvailability() {
            DeviceTree.VlastnostiParametru.ZjistiObsazeniCisel(DeviceTree);
            // Covers indices 0 to 254. The byte counter stops before 255, so it never wraps.
            for (byte b = 0; b < 255; b += 1) {
                // A zero in ObsazeniCisel[type, number] means the number is free. For example, a
                // value of 2 at [type, 3] makes item 3 not hit-testable, so it cannot be picked.
                bool @as = DeviceTree.VlastnostiParametru.ObsazeniCisel[(int)((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ, (int)b] == 0;
                if (@as) {
                    ((ComboBoxItem)ChannelNumberBox.Items[(int)b]).IsHitTestVisible = true;
                } else {
                    ((ComboBoxItem)ChannelNumberBox.Items[(int)b]).IsHitTestVisible = false;
                }
            }
        }
        /// <summary>
        /// Returns false as soon as any checked node already holds ID k, and true otherwise. It
        /// only searches the grandchildren of the first root node, DeviceTree.Nodes[0].
        /// </summary>
        private bool IsDatabaseIdFree(ushort k) {
            for (int q = 0; q < DeviceTree.Nodes[0].Nodes.Count; q++) {
                for (int @as = 0; @as < DeviceTree.Nodes[0].Nodes[q].Nodes.Count; @as += 1) {
                    // Only nodes that pass this class check carry an IDVDatabazi and are compared.
                    // Other nodes at this depth are skipped.
                    bool by = JeTridaZdedena(DeviceTree.Nodes[0].Nodes[q].Nodes[@as].Tag.GetType(), Localizer.lt(857962400));
                    if (by) {
                        bool @do = ((VELICINADATA)DeviceTree.Nodes[0].Nodes[q].Nodes[@as].Tag).IDVDatabazi == k;
                        if (@do) {
                            return false;
                        }
                    }
                }
            }
            // Reached only when no examined node's ID equals k. This includes a first root with no
            // children or no grandchildren.
            return true;
        }
    }
}
