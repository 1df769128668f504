/*
 * Fills the window's combo boxes with ComboBoxItem entries whose Content is the shown text or
 * number and whose Tag carries the value code for that choice, and rebuilds the parent-node menu.
 * PopulateComboBoxes draws on parallel name and code arrays, on PARAM.KONST key arrays turned into
 * text through PARAM.resourceManager, and on the root node of DeviceTree. It only appends and
 * never clears, so it expects the combo boxes to start empty. RebuildNodeMenu does clear
 * ParentNodeCombo, then refills it with a leading entry, optional entries copied from HostList,
 * and a trailing entry, each tagged with a ListEntry.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using PARAM = Telves.Comms.Core.DataFabric.PARAM;

namespace DeviceConfig
{
    public sealed partial class ParameterEditorWindow : Window
    {
        /// <summary>
        /// Most loops pair index i of a label array with index i of a code array, so each code
        /// array must be at least as long as its label array, or the lookup throws
        /// IndexOutOfRangeException.
        /// </summary>
        private void PopulateComboBoxes()
        {
            for (int i = 0; i < DeviceTypeNames.Length; i++)
            {
                // Content is the label the user sees and Tag is the code at the same index.
                var RadekKomb = new ComboBoxItem() { Content = DeviceTypeNames[i], Tag = DeviceTypeCodes[i] };
                DeviceTypeCombo.Items.Add(RadekKomb);
            }

            for (int i = 0; i < UnitNames.Length; i++)
            {
                var RadekKomb = new ComboBoxItem() { Content = UnitNames[i], Tag = UnitCodes[i] };
                ModeComboBox.Items.Add(RadekKomb);
            }

            for (int i = 0; i < RegisterNames.Length; i++)
            {
                var RadekKomb = new ComboBoxItem() { Content = RegisterNames[i], Tag = RegisterCodes[i] };
                RegionComboBox.Items.Add(RadekKomb);
            }

            for (int i = 0; i < ParityNames.Length; i++)
            {
                var RadekKomb = new ComboBoxItem() { Content = ParityNames[i], Tag = ParityCodes[i] };
                ModeSelector.Items.Add(RadekKomb);
            }

            for (int i = 0; i < BaudRateLabels.Length; i++)
            {
                var RadekKomb = new ComboBoxItem() { Content = BaudRateLabels[i], Tag = BaudRateValues[i] };
                BaudRateCombo.Items.Add(RadekKomb);
                // A ComboBoxItem is a UI element that can have only one parent, so the mirror
                // combo gets its own item built from the same label and value.
                var RadekKombMirror = new ComboBoxItem() { Content = BaudRateLabels[i], Tag = BaudRateValues[i] };
                BaudRateMirrorCombo.Items.Add(RadekKombMirror);
            }

            // Entries 0 to 23, with the same number as label and tag.
            for (int i = 0; i < 24; i++)
            {
                var RadekKomb = new ComboBoxItem() { Content = i, Tag = i };
                cos.Items.Add(RadekKomb);
            }

            // Starts at index 3, so the first three Rychlosti entries are left out. BaudRateCodes
            // is read at the same index and must line up with Rychlosti; for example, the first
            // item shows Rychlosti[3] tagged with BaudRateCodes[3].
            for (int i = 3; i < PARAM.KONST.Rychlosti.Length; i++)
            {
                var RadekKomb = new ComboBoxItem() { Content = PARAM.KONST.Rychlosti[i], Tag = BaudRateCodes[i] };
                SettingsCombo43.Items.Add(RadekKomb);
            }

            // The protocol list comes from the type and KonstParametry of the root tree node.
            // Nodes[0].Tag must hold a PARAM.SYSTEMDATA that converts to OBJEKTDATA, otherwise the
            // cast throws before any protocol is added.
            List<byte> Protokoly = PARAM.GetProtocols(((PARAM.OBJEKTDATA)(PARAM.SYSTEMDATA)DeviceTree.Nodes[0].Tag).Typ, DeviceTree.KonstParametry);
            for (int i = 0; i < Protokoly.Count; i++)
            {
                ComboBoxItem RadekKomb = new ComboBoxItem();
                // The first protocol is labelled with owner.ayq instead of a resource string.
                // Every other protocol code is used as an index into TxtPoleProtokolu to find its
                // resource key.
                if (i == 0)
                {
                    RadekKomb.Content = owner.ayq;
                }
                else
                {
                    RadekKomb.Content = PARAM.resourceManager.GetString(PARAM.KONST.TxtPoleProtokolu[Protokoly[i]]);
                }
                // The tag is the protocol byte widened to int, not the position in the list.
                RadekKomb.Tag = Convert.ToInt32(Protokoly[i]);
                ModemProtocolCombo.Items.Add(RadekKomb);
            }

            for (int i = 0; i < StopBitsNames.Length; i++)
            {
                var RadekKomb = new ComboBoxItem() { Content = StopBitsNames[i], Tag = StopBitsCodes[i] };
                SettingsCombo41.Items.Add(RadekKomb);
            }

            for (int i = 0; i < PARAM.KONST.TxtPoleTypModemu.Length; i++)
            {
                var RadekKomb = new ComboBoxItem() { Content = PARAM.resourceManager.GetString(PARAM.KONST.TxtPoleTypModemu[i]), Tag = ModemTypeCodes[i] };
                ModeComboBox2.Items.Add(RadekKomb);
                // The item at index 1 stays in Items but is collapsed, so positions still match
                // ModemTypeCodes while the user cannot pick it from the drop-down.
                if (i == 1) { ((ComboBoxItem)ModeComboBox2.Items[i]).Visibility = System.Windows.Visibility.Collapsed; }
            }

            for (int i = 0; i < PARAM.KONST.TxtPoleModAutentizace.Length; i++) //Texty z resources programu
            {
                var RadekKomb = new ComboBoxItem() { Content = PARAM.resourceManager.GetString(PARAM.KONST.TxtPoleModAutentizace[i]), Tag = AuthenticationCodes[i], };
                AuthenticationCombo.Items.Add(RadekKomb);
            }

            // SelectorValues serves as both label and tag, so the selected tag equals the shown
            // value.
            for (int i = 0; i < SelectorValues.Length; i++)
            {
                var RadekKomb = new ComboBoxItem() { Content = SelectorValues[i], Tag = SelectorValues[i] };
                DecimalCombo.Items.Add(RadekKomb);
            }

            for (int i = 0; i < SelectorValues.Length; i++)
            {
                var RadekKomb = new ComboBoxItem() { Content = SelectorValues[i], Tag = SelectorValues[i] };
                SecondarySelectorCombo.Items.Add(RadekKomb);
            }

            // Only the values 0 and 1 are offered.
            for (int i = 0; i < 2; i++)
            {
                var RadekKomb = new ComboBoxItem() { Content = i, Tag = i };
                ActiveLevelCombo.Items.Add(RadekKomb);
            }

            // The label is a multiplier and the tag is its position 0 to 6, so the label equals
            // ten to the power of (tag minus 3). For example, tag 0 shows 0.001 and tag 3 shows 1.
            var TypNasobiceObjemu0 = new ComboBoxItem() { Content = 0.001, Tag = 0, };
            DigitCombo.Items.Add(TypNasobiceObjemu0);
            var TypNasobiceObjemu1 = new ComboBoxItem() { Content = 0.01, Tag = 1, };
            DigitCombo.Items.Add(TypNasobiceObjemu1);
            var TypNasobiceObjemu2 = new ComboBoxItem() { Content = 0.1, Tag = 2, };
            DigitCombo.Items.Add(TypNasobiceObjemu2);
            var TypNasobiceObjemu3 = new ComboBoxItem() { Content = 1, Tag = 3, };
            DigitCombo.Items.Add(TypNasobiceObjemu3);
            var TypNasobiceObjemu4 = new ComboBoxItem() { Content = 10, Tag = 4, };
            DigitCombo.Items.Add(TypNasobiceObjemu4);
            var TypNasobiceObjemu5 = new ComboBoxItem() { Content = 100, Tag = 5, };
            DigitCombo.Items.Add(TypNasobiceObjemu5);
            var TypNasobiceObjemu6 = new ComboBoxItem() { Content = 1000, Tag = 6, };
            DigitCombo.Items.Add(TypNasobiceObjemu6);

            // Same seven multipliers and tags as DigitCombo, in separate item instances.
            var TypNasobiceObjemuCuv0 = new ComboBoxItem() { Content = 0.001, Tag = 0, };
            InverseDigitCombo.Items.Add(TypNasobiceObjemuCuv0);
            var TypNasobiceObjemuCuv1 = new ComboBoxItem() { Content = 0.01, Tag = 1, };
            InverseDigitCombo.Items.Add(TypNasobiceObjemuCuv1);
            var TypNasobiceObjemuCuv2 = new ComboBoxItem() { Content = 0.1, Tag = 2, };
            InverseDigitCombo.Items.Add(TypNasobiceObjemuCuv2);
            var TypNasobiceObjemuCuv3 = new ComboBoxItem() { Content = 1, Tag = 3, };
            InverseDigitCombo.Items.Add(TypNasobiceObjemuCuv3);
            var TypNasobiceObjemuCuv4 = new ComboBoxItem() { Content = 10, Tag = 4, };
            InverseDigitCombo.Items.Add(TypNasobiceObjemuCuv4);
            var TypNasobiceObjemuCuv5 = new ComboBoxItem() { Content = 100, Tag = 5, };
            InverseDigitCombo.Items.Add(TypNasobiceObjemuCuv5);
            var TypNasobiceObjemuCuv6 = new ComboBoxItem() { Content = 1000, Tag = 6, };
            InverseDigitCombo.Items.Add(TypNasobiceObjemuCuv6);

            // No Tag is set here, so an item is told apart only by its position in the list.
            for (int i = 0; i < PARAM.KONST.TxtPrepocetHustoty.Length; i++)
            {
                ComboBoxItem RadekKomb = new ComboBoxItem();
                RadekKomb.Content = PARAM.resourceManager.GetString(PARAM.KONST.TxtPrepocetHustoty[i]);
                DensityConversionCombo.Items.Add(RadekKomb);
            }

            for (int i = 0; i < PARAM.KONST.TxtPrepocetSpalnehoTepla.Length; i++)
            {
                ComboBoxItem RadekKomb = new ComboBoxItem();
                // These entries are used as labels directly, without a resource lookup.
                RadekKomb.Content = PARAM.KONST.TxtPrepocetSpalnehoTepla[i];
                CombustionHeatCombo.Items.Add(RadekKomb);
            }
            // Days 1 to 31, and months 1 to 12 below, each with the tag equal to the label.
            for (int i = 1; i < 32; i++)
            {
                ComboBoxItem RadekKomb = new ComboBoxItem();
                RadekKomb.Content = i;
                RadekKomb.Tag = i;
                DayCombo.Items.Add(RadekKomb);
            }

            for (int i = 1; i < 13; i++)
            {
                ComboBoxItem RadekKomb = new ComboBoxItem();
                RadekKomb.Content = i;
                RadekKomb.Tag = i;
                MonthCombo.Items.Add(RadekKomb);
            }

            // Here and in several loops below, the tag is the array index, so a selection maps
            // back to its position in the PARAM.KONST array.
            for (int i = 0; i < PARAM.KONST.TxtPolePeriodaFakturacnihoArchivu.Length; i++)
            {
                ComboBoxItem RadekKomb = new ComboBoxItem();
                RadekKomb.Content = PARAM.resourceManager.GetString(PARAM.KONST.TxtPolePeriodaFakturacnihoArchivu[i]);
                RadekKomb.Tag = i;
                ArchivePeriodCombo.Items.Add(RadekKomb);
            }


            for (int i = 0; i < PARAM.KONST.TxtPoleDST.Length; i++)
            {
                ComboBoxItem RadekKomb = new ComboBoxItem();
                RadekKomb.Content = PARAM.resourceManager.GetString(PARAM.KONST.TxtPoleDST[i]);
                RadekKomb.Tag = i;
                DstCombo.Items.Add(RadekKomb);
            }

            for (int i = 0; i < PARAM.KONST.TxtPoleTypOkna.Length; i++)
            {
                ComboBoxItem RadekKomb = new ComboBoxItem();
                RadekKomb.Content = PARAM.resourceManager.GetString(PARAM.KONST.TxtPoleTypOkna[i]);
                RadekKomb.Tag = WindowTypeCodes[i];
                ActionCombo.Items.Add(RadekKomb);
            }

            for (int i = 0; i < WindowOptionNames.Length; i++)
            {
                ComboBoxItem RadekKomb = new ComboBoxItem();
                RadekKomb.Content = WindowOptionNames[i];
                RadekKomb.Tag = WindowOptionCodes[i];
                ActionOnChangeCombo.Items.Add(RadekKomb);
            }

            for (int i = 0; i < ProtocolNames.Length; i++)
            {
                ComboBoxItem RadekKomb = new ComboBoxItem();
                RadekKomb.Content = ProtocolNames[i];
                RadekKomb.Tag = i;
                ProtocolCombo.Items.Add(RadekKomb);
            }

            // The counter runs from 0 to 254 while the label is one higher, so tag 0 shows 1 and
            // tag 254 shows 255.
            for (ushort i = 0; i < 255; i++)
            {
                ComboBoxItem RadekKomb = new ComboBoxItem();
                RadekKomb.Content = i + 1;
                RadekKomb.Tag = i;
                ChannelNumberBox.Items.Add(RadekKomb);
            }


            // A language is added only if bit i of SadaJazyku is set; the shift binds tighter than
            // the AND. For example, SadaJazyku 5 (binary 101) adds languages 0 and 2. Tags keep
            // the original index, so they can have gaps.
            for (int i = 0; i < PARAM.KONST.TxtPoleJazykaPristroje.Length; i++)
            {
                if ((((PARAM.OBJEKTDATA)(PARAM.SYSTEMDATA)DeviceTree.Nodes[0].Tag).OwnerTreeStructure.KonstParametry.SadaJazyku & 1 << i) > 0)
                {
                    ComboBoxItem RadekKomb = new ComboBoxItem();
                    RadekKomb.Content = PARAM.resourceManager.GetString(PARAM.KONST.TxtPoleJazykaPristroje[i]);
                    RadekKomb.Tag = i;
                    LanguageCombo.Items.Add(RadekKomb);
                }
            }

            for (int i = 0; i < PARAM.KONST.TxtPolePeriodaPosilaniRegistrDiagn.Length; i++)
            {
                ComboBoxItem RadekKomb = new ComboBoxItem();
                RadekKomb.Content = PARAM.resourceManager.GetString(PARAM.KONST.TxtPolePeriodaPosilaniRegistrDiagn[i]);
                RadekKomb.Tag = i;
                DiagnosticPeriodCombo.Items.Add(RadekKomb);
            }

            // Position 0 shows the label from UiLabels.evd() with tag 0, and then come 1 to 255
            // with the tag equal to the label.
            ComboBoxItem RadekKombPerKompel = new ComboBoxItem();
            RadekKombPerKompel.Content = UiLabels.evd();
            RadekKombPerKompel.Tag = 0;
            SettingsCombo37.Items.Add(RadekKombPerKompel);
            for (int i = 1; i < 256; i++)
            {
                ComboBoxItem RadekKomb = new ComboBoxItem();
                RadekKomb.Content = i;
                RadekKomb.Tag = i;
                SettingsCombo37.Items.Add(RadekKomb);
            }

            // Tag 0 is shown as 360 here, followed by 1 to 255 with the tag equal to the label.
            ComboBoxItem RadekKombPerOcet = new ComboBoxItem();
            RadekKombPerOcet.Content = 360;
            RadekKombPerOcet.Tag = 0;
            cpu.Items.Add(RadekKombPerOcet);
            for (int i = 1; i < 256; i++)
            {
                ComboBoxItem RadekKomb = new ComboBoxItem();
                RadekKomb.Content = i;
                RadekKomb.Tag = i;
                cpu.Items.Add(RadekKomb);
            }

            for (int i = 0; i < PARAM.KONST.TxtPoleVyznamPrepinace.Length; i++)
            {
                ComboBoxItem RadekKomb = new ComboBoxItem();
                RadekKomb.Content = PARAM.resourceManager.GetString(PARAM.KONST.TxtPoleVyznamPrepinace[i]);
                RadekKomb.Tag = i;
                SettingsCombo38.Items.Add(RadekKomb);
            }

            // Each tag is the index into Common.hs.
            for (int i = 0; i < Common.hs.Length; i++)
            {
                ComboBoxItem RadekKomb = new ComboBoxItem();
                RadekKomb.Content = Common.hs[i];
                RadekKomb.Tag = i;
                FormatCombo.Items.Add(RadekKomb);
            }

            for (int i = 0; i < ExtraOptionNames.Length; i++)
            {
                ComboBoxItem RadekKomb = new ComboBoxItem();
                RadekKomb.Content = ExtraOptionNames[i];
                RadekKomb.Tag = i;
                ExtraOptionCombo.Items.Add(RadekKomb);
            }

            // Addresses 0 to 253, with the label equal to the tag.
            for (int i = 0; i < 254; i++)
            {
                ComboBoxItem RadekKomb = new ComboBoxItem();
                RadekKomb.Content = i;
                RadekKomb.Tag = i;
                AddressSelector.Items.Add(RadekKomb);
            }
        }

        /// <summary>
        /// fVycistit decides whether host rows are rebuilt from HostList and the add button is
        /// reshown or hidden. fTab picks the label of the trailing entry: 0 gives one label, any
        /// other value gives the other.
        /// </summary>
        private void RebuildNodeMenu(bool fVycistit, int fTab)
        {
            // Clearing first lets the method be called again without piling up entries.
            ParentNodeCombo.Items.Clear();
            ComboBoxItem RadekKomb1 = new ComboBoxItem();
            RadekKomb1.Content = UiLabels.euk();
            var ParamOkna = new ListEntry();
            // The leading entry's ListEntry has no Tag and is given gv(0); host rows get gv(i + 1)
            // and the trailing entry gv(3).
            ParamOkna.Tag = null;
            ParamOkna.gv(0);
            RadekKomb1.Tag = ParamOkna;
            ParentNodeCombo.Items.Add(RadekKomb1);
            if (fVycistit == true)
            {
                // The loop reads HostList right after this call, so the rows reflect whatever
                // HostList holds once it returns.
                ListType141Nodes();
                for (int i = 0; i < HostList.Items.Count; i++)
                {
                    ComboBoxItem RadekKomb = new ComboBoxItem();
                    RadekKomb.Content = ((ListEntry)HostList.Items[i]).Mark;
                    var ParamOknaRadek = new ListEntry();
                    // Each row copies the host entry's Tag into a new ListEntry, so the combo does
                    // not hold the HostList objects themselves.
                    ParamOknaRadek.Tag = ((ListEntry)HostList.Items[i]).Tag;
                    ParamOknaRadek.gv(i + 1);
                    RadekKomb.Tag = ParamOknaRadek;
                    ParentNodeCombo.Items.Add(RadekKomb);
                }

                // The add button shows only while HostList has zero or one entry. With two or more
                // it is collapsed. When fVycistit is false, its visibility is not changed.
                if (HostList.Items.Count == 0 || HostList.Items.Count == 1)
                {
                    AddNodeButton.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    AddNodeButton.Visibility = System.Windows.Visibility.Collapsed;
                }
            }

            ComboBoxItem RadekKomb0 = new ComboBoxItem();
            // The trailing entry is always added last, after any host rows.
            if (fTab == 0) { RadekKomb0.Content = Localizer.lt(857947220); }
            else { RadekKomb0.Content = Localizer.lt(857947203); }

            var ParamOkna0 = new ListEntry();
            ParamOkna0.Tag = null;
            ParamOkna0.gv(3);
            RadekKomb0.Tag = ParamOkna0;
            ParentNodeCombo.Items.Add(RadekKomb0);
        }
    }
}
