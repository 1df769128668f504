/*
 * Sets the enabled state and visibility of the parameter editor's panels, buttons and fields from
 * the device tree and the selected object. UpdateControlStates2 first applies rules based on the
 * root node's SYSTEMDATA type. If the selected object has a parent, it then branches on the
 * object's tree level (1 or 2) and its TYP. Finally it scans the tree's value maps for references
 * to the selected value. IsOemVariantActive and IsEditableObject are helpers used only in the
 * level 2 rules. All of this reads shared state from DeviceTree, CurrentData, owner.axg and
 * isLocked.
 */
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;


namespace DeviceConfig
{
    /// <summary>
    /// Interaction logic for ParameterEditorWindow.xaml
    /// </summary>    
    public sealed partial class ParameterEditorWindow : Window
    {
        /// <summary>
        /// Returns the flag computed by the matching level 1 or level 2 case, or true when no case
        /// assigns it. In most cases that flag is true when TagFlags.hv(CurrentData) is false,
        /// owner.axg is set or isLocked is set. DeviceTree.Nodes[0] must exist and its Tag must be
        /// a SYSTEMDATA, because the as-cast result is dereferenced directly.
        /// </summary>
        bool UpdateControlStates2()
        {
            bool ret = true;
            // Reset on every call so that a disabled state left by an earlier level 1 selection
            // does not carry over. Only the level 1 counter/flow and pulse-device cases can clear
            // it again.
            ApplyPanel.IsEnabled = true;

            // mereni
            if (PARAM.DejVlastnostiTypu((DeviceTree.Nodes[0].Tag as SYSTEMDATA).Typ).MetrologickyPristroj)
            {
                // This block is entered only when MetrologickyPristroj is true, so the negated
                // last term is false here. MeterPanel is therefore enabled exactly when owner.axg
                // or isLocked is set.
                MeterPanel.IsEnabled = owner.axg || isLocked || !PARAM.DejVlastnostiTypu((DeviceTree.Nodes[0].Tag as SYSTEMDATA).Typ).MetrologickyPristroj;
                // Because && binds tighter than ||, this reads as: (owner.axg or isLocked) with
                // RegionPouziti 0, 2, 3 or 6; or RegionPouziti 1, 4 or 7; or the type test. For
                // example, RegionPouziti 4 enables the panel with neither flag set, while
                // RegionPouziti 5 leaves both region groups false.
                RegionPanel.IsEnabled = (owner.axg || isLocked) && (((DeviceTree.Nodes[0].Tag as SYSTEMDATA).RegionPouziti == 0) || ((DeviceTree.Nodes[0].Tag as SYSTEMDATA).RegionPouziti == 2) || ((DeviceTree.Nodes[0].Tag as SYSTEMDATA).RegionPouziti == 6) || ((DeviceTree.Nodes[0].Tag as SYSTEMDATA).RegionPouziti == 3)) || (((DeviceTree.Nodes[0].Tag as SYSTEMDATA).RegionPouziti == 1) || ((DeviceTree.Nodes[0].Tag as SYSTEMDATA).RegionPouziti == 4) || ((DeviceTree.Nodes[0].Tag as SYSTEMDATA).RegionPouziti == 7)) || !PARAM.DejVlastnostiTypu((DeviceTree.Nodes[0].Tag as OBJEKTDATA).Typ).MetrologickyPristroj;
                RegionDetailPanel.IsEnabled = RegionPanel.IsEnabled;
                // For metrological root types these panels are always switched on; nothing in this
                // method switches them off.
                DisplayPanel.IsEnabled = true;
                SettingsPanel26.IsEnabled = true;
                ConnectionPanel.IsEnabled = true;
                RatePanel.IsEnabled = true;
                PulsePanel.IsEnabled = true;
                OffsetPanel.IsEnabled = true;
            }

            // The parent-dependent rules run only when something is selected and it has a parent;
            // otherwise ret stays true. CurrentData must be an OBJEKTDATA here, because the
            // as-cast result is dereferenced.
            bool workWithParent = CurrentData != null && (CurrentData as OBJEKTDATA).Parent != null;
            if (workWithParent)
            {
                // The byte taken from dhz(CurrentData).dny is used below both as a lookup key for
                // dhz and for comparisons against TYP values.
                byte parentType = (byte)dhz(CurrentData).dny;

                // parentReadOnly and parentSealed are passed to IsEditableObject and gate
                // EnablePanel, ResetPanel, AddressPanel2 and SettingsPanel65 on level 2.
                bool parentReadOnly = dhz(parentType).dnw;

                bool parentSealed = dhz(parentType).dnx;

                if ((CurrentData as OBJEKTDATA).OwnerTreeNodeStructure.Level == 1) //level 1
                {
                    switch ((CurrentData as OBJEKTDATA).Typ)
                    {
                        case TYP.VELICINA_CITAC_HPA:
                        case TYP.VELICINA_PRUTOK_HPA:
                        case TYP.VELICINA_CITAC_KDATA:
                            // (AkcePriZmene & 16) <= 0 is true when bit 16 is clear. For example,
                            // AkcePriZmene 18 has the bit set, so ApplyPanel is disabled unless
                            // owner.axg or isLocked is set.
                            ApplyPanel.IsEnabled = (((CurrentData as HWELCOR2DATA).AkcePriZmene & 16) <= 0) || owner.axg || isLocked;
                            // These buttons are shown or collapsed, unlike the modular cases
                            // below, which keep them visible and only toggle IsEnabled.
                            FirstCorrectionButton.Visibility = (DeviceTree.VlastnostiParametru.JeKorekcniCitac1 || DeviceTree.VlastnostiParametru.JeKorekcniPrutok1 || DeviceTree.VlastnostiParametru.JeCitacPlynomeru1) ? Visibility.Visible : Visibility.Collapsed;
                            SecondCorrectionButton.Visibility = (DeviceTree.VlastnostiParametru.JeKorekcniCitac2 || DeviceTree.VlastnostiParametru.JeKorekcniPrutok2 || DeviceTree.VlastnostiParametru.JeCitacPlynomeru2) ? Visibility.Visible : Visibility.Collapsed;
                            // In this case the result ignores the AkcePriZmene bit and depends
                            // only on owner.axg or isLocked.
                            ret = (owner.axg || isLocked);
                            break;

                        case TYP.ZARIZENI_PULZNI_1:
                        case TYP.ZARIZENI_PULZNI_2:
                        case TYP.VELICINA_CITAC_PULZE_4DIG1:
                            ApplyPanel.IsEnabled = (((CurrentData as ZARIZENIDATA).AkcePriZmene & 16) <= 0) || owner.axg || isLocked;
                            ret = (((CurrentData as ZARIZENIDATA).AkcePriZmene & 16) <= 0 || owner.axg || isLocked);
                            break;

                        case TYP.ZARIZENI_MODULARNI_1:
                        case TYP.ZARIZENI_MODULARNI_2:
                        case TYP.ZARIZENI_MODULARNI_3:
                        case TYP.ZARIZENI_MODULARNI_4:
                        case TYP.VELICINA_CITAC_KDATA_ANALOGOVY_VYSTUP:
                        case TYP.HLAVADATA_MODUL1:
                        case TYP.HLAVADATA_MODUL2:
                        case TYP.HLAVADATA_MODUL3:
                            // In this case ApplyPanel keeps the enabled state set at the top even
                            // when bit 16 is set. Only ret follows the bit.
                            FirstCorrectionButton.IsEnabled = (DeviceTree.VlastnostiParametru.JeKorekcniCitacModulu1 || DeviceTree.VlastnostiParametru.JeKorekcniPrutokModulu1 || DeviceTree.VlastnostiParametru.JeCitacPlynomeru1);
                            SecondCorrectionButton.IsEnabled = (DeviceTree.VlastnostiParametru.JeKorekcniCitacModulu2 || DeviceTree.VlastnostiParametru.JeKorekcniPrutokModulu2 || DeviceTree.VlastnostiParametru.JeCitacPlynomeru2);
                            ret = (((CurrentData as ZARIZENIDATA).AkcePriZmene & 16) <= 0 || owner.axg || isLocked);
                            break;
                    }
                }

                //level 2
                if ((CurrentData as OBJEKTDATA).OwnerTreeNodeStructure.Level == 2)
                {
                    // Enabled when the object passes IsEditableObject for its parent's flags, or
                    // when owner.axg or isLocked overrides that.
                    ConfigPanel.IsEnabled = (IsEditableObject(CurrentData as OBJEKTDATA, parentReadOnly, parentSealed) || (owner.axg || isLocked));
                    // When TagFlags.hv(CurrentData) is true, the panel still stays enabled for the
                    // listed types and when owner.axg or isLocked is set.
                    PrimaryValuePanel.IsEnabled = (!TagFlags.hv(CurrentData) || (CurrentData as OBJEKTDATA).Typ == TYP.MODUL_ANALOGOVY_CITAC_MASTER || (CurrentData as OBJEKTDATA).Typ == TYP.MODUL_V2_2 || (CurrentData as OBJEKTDATA).Typ == TYP.MODUL_RTC_TIME || (CurrentData as OBJEKTDATA).Typ == TYP.VELICINA_PRUTOK || (CurrentData as OBJEKTDATA).Typ == TYP.VELICINA_PRUTOK_PREP || (CurrentData as OBJEKTDATA).Typ == TYP.DERIVE_MODULE_V2_ANALOG || (owner.axg || isLocked));
                    // ScaleDetailPanel mirrors ScalePanel, so the two always share the same state.
                    ScalePanel.IsEnabled = dhz(CurrentData).dnz;
                    ScaleDetailPanel.IsEnabled = ScalePanel.IsEnabled;
                    ReadingPanel.IsEnabled = (!TagFlags.hv(CurrentData) || (owner.axg || isLocked));
                    // Disabled only for a MODUL_V2_ENCODER whose parent is read-only.
                    SettingsPanel65.IsEnabled = !(((CurrentData as OBJEKTDATA).Typ == TYP.MODUL_V2_ENCODER) && parentReadOnly);

                    switch ((CurrentData as OBJEKTDATA).Typ)
                    {
                        case TYP.VELICINA_ANALOG_1:
                        case TYP.VELICINA_ANALOG_2:
                        case TYP.VELICINA_ANALOG_3:
                        case TYP.VELICINA_ANALOG_4:
                            // All four conditions must hold: IsOemVariantActive, TagFlags.hv true,
                            // Vstup 0 or 1, and a parent of one of the three pulse types. For
                            // example, Vstup 2 under ZARIZENI_PULZNI_1 leaves the panel disabled.
                            CounterPanel.IsEnabled = IsOemVariantActive() && TagFlags.hv(CurrentData)
                                && ((CurrentData as ANALOGDATA).Vstup == 0 || (CurrentData as ANALOGDATA).Vstup == 1)
                                && (parentType == (byte)TYP.ZARIZENI_PULZNI_1 || parentType == (byte)TYP.ZARIZENI_PULZNI_2 || parentType == (byte)TYP.VELICINA_CITAC_PULZE_4DIG1);
                            ResetPanel.IsEnabled = false;
                            ret = (!TagFlags.hv(CurrentData) || (owner.axg || isLocked));
                            break;

                        case TYP.VELICINA_CITAC:
                        case TYP.VELICINA_PRUTOK:
                        case TYP.VELICINA_CITAC_3:
                        case TYP.VELICINA_CITAC_2:
                        case TYP.VELICINA_PRUTOK_2:
                            // Enabled when the parent is read-only or sealed, or when the type is
                            // neither VELICINA_CITAC nor VELICINA_CITAC_2, or when TypEncoderu is
                            // not 1 and capability 23 is absent. Short-circuiting means the
                            // CITACDATA cast is evaluated only for those two types. Example: a
                            // VELICINA_CITAC with TypEncoderu 1 under an editable parent is
                            // disabled.
                            EnablePanel.IsEnabled = parentReadOnly || parentSealed || (((CurrentData as OBJEKTDATA).Typ != TYP.VELICINA_CITAC && (CurrentData as OBJEKTDATA).Typ != TYP.VELICINA_CITAC_2) || (int)(CurrentData as CITACDATA).TypEncoderu != 1 && !PARAM.Umi_Vlastnost(DeviceTree.KonstParametry, 23));
                            // Requires an editable parent plus the same counter condition as
                            // EnablePanel. A VELICINA_PRUTOK is additionally excluded when its
                            // TypEncoderu is 1; its PRUTOKDATA cast is reached only for that type.
                            ResetPanel.IsEnabled = !parentReadOnly && !parentSealed && ((((CurrentData as OBJEKTDATA).Typ != TYP.VELICINA_CITAC && (CurrentData as OBJEKTDATA).Typ != TYP.VELICINA_CITAC_2) || (int)(CurrentData as CITACDATA).TypEncoderu != 1 && !PARAM.Umi_Vlastnost(DeviceTree.KonstParametry, 23)) && ((CurrentData as OBJEKTDATA).Typ != TYP.VELICINA_PRUTOK || (int)(CurrentData as PRUTOKDATA).TypEncoderu != 1));
                            // Beyond the ResetPanel-like encoder checks (without capability 23), a
                            // VELICINA_PRUTOK is also blocked when its parent is not
                            // ZARIZENI_JEDNODUCHE and ExistujeParovyCitacKorCitacPrutok reports a
                            // paired counter.
                            AddressPanel2.IsEnabled = !parentReadOnly && !parentSealed
                                && (((CurrentData as OBJEKTDATA).Typ != TYP.VELICINA_CITAC && (CurrentData as OBJEKTDATA).Typ != TYP.VELICINA_CITAC_2) || (int)(CurrentData as CITACDATA).TypEncoderu != 1)
                                && ((CurrentData as OBJEKTDATA).Typ != TYP.VELICINA_PRUTOK || (int)(CurrentData as PRUTOKDATA).TypEncoderu != 1)
                                && ((CurrentData as OBJEKTDATA).Typ != TYP.VELICINA_PRUTOK || parentType == (byte)TYP.ZARIZENI_JEDNODUCHE || !PARAM.ExistujeParovyCitacKorCitacPrutok((CurrentData as OBJEKTDATA).OwnerTreeNodeStructure, false));
                            // VELICINA_PRUTOK always yields true, whatever the tag flags and lock
                            // state.
                            ret = (!TagFlags.hv(CurrentData) || (CurrentData as OBJEKTDATA).Typ == TYP.VELICINA_PRUTOK || (owner.axg || isLocked));
                            break;

                        case TYP.VELICINA_CITAC_NAHR:
                        case TYP.VELICINA_CITAC_PREP_NAHR:
                        case TYP.VELICINA_CITAC_NAHR_SOUCET:
                        case TYP.VELICINA_CITAC_NAHR_2:
                            // For VELICINA_CITAC_NAHR and VELICINA_CITAC_NAHR_2, EnablePanel
                            // depends only on AdresaDatCitace being 0, read through a
                            // CITACNAHRDATA cast.
                            if ((CurrentData as OBJEKTDATA).Typ == TYP.VELICINA_CITAC_NAHR || (CurrentData as OBJEKTDATA).Typ == TYP.VELICINA_CITAC_NAHR_2)
                            {
                                EnablePanel.IsEnabled = (CurrentData as CITACNAHRDATA).AdresaDatCitace == 0 || (CurrentData as OBJEKTDATA).Typ == TYP.VELICINA_CITAC_NAHR_SOUCET;
                            }
                            else
                            {
                                // For PREP_NAHR, EnablePanel needs AdresaDatCitace 0. NAHR_SOUCET
                                // is always enabled.
                                EnablePanel.IsEnabled = (CurrentData as OBJEKTDATA).Typ == TYP.VELICINA_CITAC_PREP_NAHR && (CurrentData as CITACPREPNAHRDATA).AdresaDatCitace == 0 || (CurrentData as OBJEKTDATA).Typ == TYP.VELICINA_CITAC_NAHR_SOUCET;
                            }
                            ResetPanel.IsEnabled = false;
                            // Copies the just-cleared ResetPanel state, so AddressPanel2 is
                            // disabled for these types as well.
                            AddressPanel2.IsEnabled = ResetPanel.IsEnabled;
                            ret = (!TagFlags.hv(CurrentData) || (owner.axg || isLocked));
                            break;

                        case TYP.VELICINA_CITAC_ROZDIL_1:
                        case TYP.VELICINA_CITAC_ROZDIL_2:
                            // The panel is enabled only while AdresaDatCitace is 0.
                            EnablePanel.IsEnabled = (CurrentData as CITACROZDILDATA).AdresaDatCitace == 0;
                            ResetPanel.IsEnabled = false;
                            ret = (!TagFlags.hv(CurrentData) || (owner.axg || isLocked));
                            break;

                        case TYP.VELICINA_CITAC_TARIF_1:
                        case TYP.VELICINA_CITAC_TARIF_2:
                        case TYP.VELICINA_CITAC_TARIF_3:
                            EnablePanel.IsEnabled = (CurrentData as CITACTARIFDATA).AdresaDatCitace == 0;
                            ResetPanel.IsEnabled = false;
                            ret = (!TagFlags.hv(CurrentData) || (owner.axg || isLocked));
                            break;

                        case TYP.VELICINA_STAV:
                        case TYP.VELICINA_PRUTOK_PREP:
                        case TYP.VELICINA_STAV_2:
                            EnablePanel.IsEnabled = true;
                            // Enabled only for VELICINA_PRUTOK_PREP with bit 16 of BitControl set.
                            // For example, BitControl 17 enables the panel and 15 does not.
                            ResetPanel.IsEnabled = (CurrentData as OBJEKTDATA).Typ == TYP.VELICINA_PRUTOK_PREP && ((CurrentData as PRUTOKPREPDATA).BitControl & 16) > 0;
                            AddressPanel2.IsEnabled = false;
                            ret = (!TagFlags.hv(CurrentData) || (CurrentData as OBJEKTDATA).Typ == TYP.VELICINA_PRUTOK_PREP || (owner.axg || isLocked));
                            break;

                        case TYP.VELICINA_KANAL:
                            // Only the selector and SettingsCombo18 follow the tag/lock rule; the
                            // mode and value fields below are always enabled.
                            ChannelSelector.IsEnabled = (!TagFlags.hv(CurrentData) || (owner.axg || isLocked));
                            SettingsCombo18.IsEnabled = (!TagFlags.hv(CurrentData) || (owner.axg || isLocked));
                            ModeSelector.IsEnabled = true;
                            ChannelValueBox.IsEnabled = true;
                            SettingsText44.IsEnabled = true;
                            ModeValueBox.IsEnabled = true;
                            ret = (!TagFlags.hv(CurrentData) || (owner.axg || isLocked));
                            break;

                        case TYP.VELICINA_VYPOCET_1:
                        case TYP.VELICINA_VYPOCET_2:
                        case TYP.VELICINA_VYPOCET_3:
                            ret = (!TagFlags.hv(CurrentData) || (owner.axg || isLocked));
                            break;

                        case TYP.SYNCHRONIZACE_CASU:
                            // All three panels are hidden first, so that only the ones for the
                            // current Mod appear. Mod 1 shows both action panels, Mod 2 shows
                            // SettingsPanel153, and any other Mod leaves all three collapsed.
                            PrimaryActionPanel.Visibility = Visibility.Collapsed;
                            SecondaryActionPanel.Visibility = Visibility.Collapsed;
                            SettingsPanel153.Visibility = Visibility.Collapsed;

                            switch ((CurrentData as SYNCHRCASUDATA).Mod)
                            {
                                case 1:
                                    PrimaryActionPanel.Visibility = Visibility.Visible;
                                    SecondaryActionPanel.Visibility = Visibility.Visible;
                                    break;
                                case 2:
                                    SettingsPanel153.Visibility = Visibility.Visible;
                                    break;
                            }
                            break;
                    }
                }

                bool inModbusMap = false;

                bool inQuickMap = false;
                // Cleared so that a tooltip set for an earlier selection disappears when the
                // current value is found in no map.
                SettingsText1.ToolTip = null; // refresh tooltip

                // The map scan runs only while MapTooltipPanel is visible; otherwise its IsEnabled
                // is left unchanged.
                if (MapTooltipPanel.Visibility == Visibility.Visible)
                {
                    // Walks every node by absolute index. Each Tag is cast to OBJEKTDATA and
                    // CurrentData to VELICINADATA when an entry is compared.
                    for (int i = 0; i < DeviceTree.GetNodeCount(true); i++)
                    {
                        if ((DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag as OBJEKTDATA).Typ == TYP.MODBUS_MAPA_DAT_E3)
                        {
                            PRVEKMAPY[] vschd = (DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag as MODBUSMAPA_E3DATA).MapaHodnot;
                            // The loop is bounded by PocetPrvkuMapy, not by the array length, so
                            // only that many leading entries are examined.
                            ushort Limit = (DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag as MODBUSMAPA_E3DATA).PocetPrvkuMapy;

                            for (int j = 0; j < Limit; j++)
                            {
                                // An entry matches when the low four bits of TypDat are 1 or 3 and
                                // AdresaDat equals the selected value's IDVDatabazi. For example,
                                // TypDat 0x13 has low bits 3 and can match; 0x12 has 2 and cannot.
                                if (
                                    (
                                        ((vschd[j].TypDat & 15) == 1) || ((vschd[j].TypDat & 15) == 3)) && ((CurrentData as VELICINADATA).IDVDatabazi == vschd[j].AdresaDat)
                                    )
                                {
                                    inModbusMap = true;
                                    // The tooltip is assembled from localized fragments. If
                                    // matches occur in both kinds of map, the node found later in
                                    // tree order sets the final tooltip.
                                    SettingsText1.ToolTip = owner.bhn(DeviceCommands.eua() + Localizer.lt(857960139) + DeviceCommands.eyp() + Localizer.lt(857959509) + DeviceCommands.dje_qDHYWUS4C49DKCYY9PEDBUN5YWX_ejd + Localizer.lt(857959962));
                                }
                            }
                        }

                        if ((DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag as OBJEKTDATA).Typ == TYP.VELICINA_QUICKMAPA || (DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag as OBJEKTDATA).Typ == TYP.ODESILANI_ALARM_PALCE)
                        {
                            // QUICKMAPA and ALARM_PALCE nodes both hold QUICKBUTTONPRVEKMAPY
                            // lists, so one loop serves both; the list and its count are chosen by
                            // the node type.
                            System.Collections.Generic.List<QUICKBUTTONPRVEKMAPY> vschd = (DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag as OBJEKTDATA).Typ == TYP.VELICINA_QUICKMAPA ? (DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag as QUICKBUTTONMAPADATA).MapaHodnot : (DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag as SMSTXTMAPADATA).MapaHodnot;
                            ushort Limit = (DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag as OBJEKTDATA).Typ == TYP.VELICINA_QUICKMAPA ? (DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag as QUICKBUTTONMAPADATA).PocetPrvkuMapy : (DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag as SMSTXTMAPADATA).PocetPrvkuMapy;

                            for (int j = 0; j < Limit; j++)
                            {
                                if (
                                    (
                                        ((vschd[j].TypDat & 15) == 1) || ((vschd[j].TypDat & 15) == 3)) && ((CurrentData as VELICINADATA).IDVDatabazi == vschd[j].AdresaDat)
                                    )
                                {
                                    inQuickMap = true;
                                    SettingsText1.ToolTip = owner.bhn(DeviceCommands.eua() + Localizer.lt(857960139) + DeviceCommands.eyp() + Localizer.lt(857959509) + DeviceCommands.dje_q58PEYKDLTLJAQ72ELTATB4HJPX_ejd + Localizer.lt(857959509) + DeviceCommands.dje_qYQHWLUDRGY46AT9SXTVB2HYTQ3_ejd + Localizer.lt(857959509) + DeviceCommands.eom() + Localizer.lt(857959962));
                                }
                            }
                        }
                    }
                    // The panel is disabled as soon as the value appears in at least one map of
                    // either kind.
                    MapTooltipPanel.IsEnabled = !inModbusMap && !inQuickMap;
                }
            }
            return ret;
        }

        private bool IsOemVariantActive()
        {
            // oem + 1 equal to 7 or 8 means oem itself is 6 or 7; every other value gives false.
            bool isOemVariant = (DeviceTree.KonstParametry.oem + 1 == 7) || (DeviceTree.KonstParametry.oem + 1 == 8);
            bool res;

            if (isOemVariant)
            {
                res = true;
            }
            else
            {
                res = false;
            }

            return res;
        }

        /// <summary>
        /// An object is editable only when its parent is neither read-only nor sealed,
        /// TagFlags.hv(item) is false, and its type is not one of four listed exceptions.
        /// </summary>
        bool IsEditableObject(OBJEKTDATA item, bool parentReadOnly, bool parentSealed)
        {
            bool res;
            bool workWithParent = item.Parent != null;

            if (workWithParent)
            {
                res = !parentReadOnly && !parentSealed && (!TagFlags.hv(item) && item.Typ != TYP.MODUL_ANALOGOVY_CITAC_MASTER && item.Typ != TYP.FREKVENCNI_MODUL && item.Typ != TYP.VELICINA_STAV_2 && item.Typ != TYP.VELICINA_PRUTOK_PREP);
            }
            else
            {
                res = !parentReadOnly && !parentSealed && (!TagFlags.hv(item) && item.Typ != TYP.MODUL_ANALOGOVY_CITAC_MASTER && item.Typ != TYP.FREKVENCNI_MODUL && item.Typ != TYP.VELICINA_STAV_2 && item.Typ != TYP.VELICINA_PRUTOK_PREP);
            }

            return res;
        }
    }
}
