/*
 * Fills the parameter window's combo boxes with their choices, where each ComboBoxItem shows a
 * Content and stores in its Tag the value the rest of the window reads back. PopulateCombos builds
 * the fixed lists in one pass. Some lists come from label and code arrays on the window, some from
 * Constants tables, and the rest from dictionaries that CommonParam builds and
 * hostWindow.FillComboBox loads. PopulateObjectCombo rebuilds ModemBitComboBox from objects in
 * ParamTree and adjusts ReadButton2's visibility. Lists built directly here are cleared first, so
 * calling either method again replaces those items instead of appending to them.
 */
namespace App.ParamEditor
{
    using CommonCore;
    using Telves.Comms.Core;
    using static Telves.Comms.Core.DataFabric.PARAM;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

    public sealed partial class ParameterWindow : Window, IComponentConnector
    {
        /// <summary>
        /// Needs ParamTree, hostWindow and the window's label and code arrays to be set beforehand.
        /// Each code array is indexed by the same counter as its label array, so a code array
        /// shorter than its labels throws IndexOutOfRangeException partway through the fill.
        /// </summary>
        private void PopulateCombos()
        {
            this.ModeCombo2.Items.Clear();
            int index = 0;
            while (index < this.ModeLabels.Length)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = this.ModeLabels[index];
                item.Tag = this.ModeCodes[index];
                this.ModeCombo2.Items.Add(item);
                index++;
            }
            this.ModeCombo.Items.Clear();
            int num2 = 0;
            while (num2 < this.Labels.Length)
            {
                ComboBoxItem item2 = new ComboBoxItem();
                item2.Content = this.Labels[num2];
                // Only the item at position 3 gets a composite caption made from sIndexer2, two
                // looked-up strings and the label, unless the label already equals sIndexer2. Its
                // Tag is still OptionCodes[3], like every other item.
                if (num2 == 3)
                {
                    if (CommonCore.Properties.Resources.sIndexer2 == this.Labels[num2])
                    {
                        item2.Content = this.Labels[num2];
                    }
                    else
                    {
                        item2.Content = CommonCore.Properties.Resources.sIndexer2 + StringLookup.Get(-787202882) + this.Labels[num2] + StringLookup.Get(-787203483);
                    }
                }
                item2.Tag = this.OptionCodes[num2];
                this.ModeCombo.Items.Add(item2);
                num2++;
            }
            // These lists are built by CommonParam from the label arrays and loaded through the
            // host window rather than item by item here.
            this.hostWindow.FillComboBox(this.CompositionCombo, CommonParam.Dict_Zobrazeni(this.UnitLabels, false));
            this.hostWindow.FillComboBox(this.ChannelCombo, CommonParam.Dict_Zobrazeni(this.ChannelLabels, false));
            // Both period combos get the same entries, but each needs its own ComboBoxItem
            // instances. A WPF element can have only one logical parent, so adding the same item
            // to a second ComboBox would throw.
            this.PeriodCombo.Items.Clear();
            this.PeriodBackupCombo.Items.Clear();
            int k = 0;
            while (k < this.PeriodLabels.Length)
            {
                ComboBoxItem item3 = new ComboBoxItem {
                    Content = this.PeriodLabels[k],
                    Tag = this.PeriodCodes[k]
                };
                this.PeriodCombo.Items.Add(item3);
                ComboBoxItem item4 = new ComboBoxItem {
                    Content = this.PeriodLabels[k],
                    Tag = this.PeriodCodes[k]
                };
                this.PeriodBackupCombo.Items.Add(item4);
                k++;
            }
            this.FillIntegerItems(this.HourCombo, 0, 24);
            this.DayCombo.Items.Clear();
            // DayCombo reserves Tag 0 for the sPlynHodina entry and shifts the rest by one: Tag 1
            // shows 0 and Tag 24 shows 23, giving 25 items in all.
            ComboBoxItem dayHeader = new ComboBoxItem {
                Content = CommonCore.Properties.Resources.sPlynHodina,
                Tag = 0
            };
            this.DayCombo.Items.Add(dayHeader);
            int num3 = 1;
            while (num3 < 25)
            {
                ComboBoxItem item3 = new ComboBoxItem {
                    Content = num3 - 1,
                    Tag = num3
                };
                this.DayCombo.Items.Add(item3);
                num3++;
            }
            this.FillIntegerItems(this.MinuteCombo, 0, 60);
            this.SpeedCombo.Items.Clear();
            // The counter starts at 1, so Rychlosti[0] is never offered and each Tag equals its
            // position in Rychlosti. For example, the first item shows Rychlosti[1] with Tag 1 and
            // sits at Items index 0.
            int num4 = 1;
            while (num4 < Constants.Rychlosti.Length)
            {
                ComboBoxItem item3 = new ComboBoxItem {
                    Content = Constants.Rychlosti[num4],
                    Tag = num4
                };
                this.SpeedCombo.Items.Add(item3);
                num4++;
            }
            // Same list as SpeedCombo, built again with fresh items for the reason given for the
            // period combos.
            this.SpeedBackupCombo.Items.Clear();
            int num5 = 1;
            while (num5 < Constants.Rychlosti.Length)
            {
                ComboBoxItem item3 = new ComboBoxItem {
                    Content = Constants.Rychlosti[num5],
                    Tag = num5
                };
                this.SpeedBackupCombo.Items.Add(item3);
                num5++;
            }
            this.ProtocolTypeCombo.Items.Clear();
            // The two protocol-type items carry Tags 0 and 3, which are not their positions 0 and
            // 1, so a selection must be matched by Tag, not by index.
            ComboBoxItem ownProtocol = new ComboBoxItem {
                Content = CommonParam.dejNazevPelmelioProtokol(this.hostWindow.OemVersion),
                Tag = 0
            };
            this.ProtocolTypeCombo.Items.Add(ownProtocol);
            ComboBoxItem otherProtocol = new ComboBoxItem {
                Content = ResourceString.GetString(StringLookup.Get(-787173049)),
                Tag = 3
            };
            this.ProtocolTypeCombo.Items.Add(otherProtocol);
            // The same protocol name passed to the ProtocolTypeCombo item is also passed when
            // building the ProtocolCombo dictionary from ParamTree.
            this.hostWindow.FillComboBox(this.ProtocolCombo, CommonParam.Dict_Protocol(this.ParamTree, CommonParam.dejNazevPelmelioProtokol(this.hostWindow.OemVersion)));
            this.hostWindow.FillComboBox(this.ModemTypeCombo, CommonParam.Dict_Zobrazeni(this.ModemTypeLabels, false));
            this.MeterTypeCombo.Items.Clear();
            int num6 = 0;
            // The caption is looked up in TxtPoleTypModemu by the code value, not by loop
            // position, so every entry of MeterTypeCodes must be a valid index into that table.
            // Position 1 is always collapsed, and position 6 is collapsed unless UmiNBIoT is set.
            // Collapsing rather than skipping keeps Items index equal to the MeterTypeCodes index.
            while (num6 < this.MeterTypeCodes.Length)
            {
                ComboBoxItem item3 = new ComboBoxItem {
                    Content = ResourceString.GetString(Constants.TxtPoleTypModemu[this.MeterTypeCodes[num6]]),
                    Tag = this.MeterTypeCodes[num6]
                };
                this.MeterTypeCombo.Items.Add(item3);
                if (num6 == 1)
                {
                    ((ComboBoxItem) this.MeterTypeCombo.Items[num6]).Visibility = Visibility.Collapsed;
                }
                if ((num6 == 6) && !this.ParamTree.ConstParam.UmiNBIoT)
                {
                    ((ComboBoxItem) this.MeterTypeCombo.Items[num6]).Visibility = Visibility.Collapsed;
                }
                num6++;
            }
            this.hostWindow.FillComboBox(this.AuthModeCombo, CommonParam.Dict_Zobrazeni(this.AuthModeLabels, false));
            this.hostWindow.FillComboBox(this.AuthenticationCombo, CommonParam.Dict_Zobrazeni(Constants.TxtPoleModAutentizace, true));
            this.FillIntegerItems(this.DecimalsCombo, 0, 10);
            this.FillIntegerItems(this.ActiveCombo, 0, 2);
            // Both value combos are cleared here before the window's own one-argument FillComboBox
            // loads them.
            this.FirstValueCombo.Items.Clear();
            this.SecondValueCombo.Items.Clear();
            this.FillComboBox(this.FirstValueCombo);
            this.FillComboBox(this.SecondValueCombo);
            this.hostWindow.FillComboBox(this.DensityCombo, CommonParam.Dict_Zobrazeni(Constants.TxtPrepocetHustoty, true));
            this.hostWindow.FillComboBox(this.CalorificConditionBox, CommonParam.Dict_Zobrazeni(Constants.TxtPrepocetSpalnehoTepla, false));
            this.FillIntegerItems(this.ConstantACombo, 0, 32);
            this.FillIntegerItems(this.ConstantCCombo, 0, 32);
            this.FillIntegerItems(this.ConstantBCombo, 0, 13);
            this.FillIntegerItems(this.ConstantDCombo, 0, 13);
            this.FillIntegerItems(this.ConstantECombo, 0, 32);
            this.FillIntegerItems(this.ConstantGCombo, 0, 60);
            this.FillIntegerItems(this.ConstantFCombo, 0, 24);
            this.hostWindow.FillComboBox(this.BillingPeriodCombo, CommonParam.Dict_Zobrazeni(Constants.TxtPolePeriodaFakturacnihoArchivu, true));
            // Every entry is added with Tag equal to its position. Positions 5, 6, 8 and 9 are
            // only hidden, so Items[i] still has Tag i throughout.
            this.DateTimeTypeCombo.Items.Clear();
            int by = 0;
            while (by < Constants.TxtPoleCTR_TypeDateTime.Length)
            {
                ComboBoxItem item3 = new ComboBoxItem {
                    Content = ResourceString.GetString(Constants.TxtPoleCTR_TypeDateTime[by]),
                    Tag = by
                };
                if (Enums.In<int>(by, new int[] { 5, 6, 8, 9 }))
                {
                    item3.Visibility = Visibility.Collapsed;
                }
                this.DateTimeTypeCombo.Items.Add(item3);
                by++;
            }
            // Tag 0 is the sNeaktivni entry, and Tags 1 to 25 show the year Tag + 2009. For
            // example, Tag 1 shows 2010 and Tag 25 shows 2034.
            this.YearCombo.Items.Clear();
            ComboBoxItem inactiveYear = new ComboBoxItem {
                Content = CommonCore.Properties.Resources.sNeaktivni,
                Tag = 0
            };
            this.YearCombo.Items.Add(inactiveYear);
            int num7 = 1;
            while (num7 < 26)
            {
                ComboBoxItem item3 = new ComboBoxItem {
                    Content = num7 + 2009,
                    Tag = num7
                };
                this.YearCombo.Items.Add(item3);
                num7++;
            }
            this.hostWindow.FillComboBox(this.DstCombo, CommonParam.Dict_Zobrazeni(Constants.TxtPoleDST, true));
            this.hostWindow.FillComboBox(this.DateFormatCombo, CommonParam.Dict_Zobrazeni(Constants.TxtDateFormat, false));
            // Captions come from TxtPoleTypOkna but Tags come from WindowTypes at the same
            // position, so WindowTypes must be at least as long as that table.
            this.WindowTypeCombo.Items.Clear();
            int num8 = 0;
            while (num8 < Constants.TxtPoleTypOkna.Length)
            {
                ComboBoxItem item3 = new ComboBoxItem {
                    Content = ResourceString.GetString(Constants.TxtPoleTypOkna[num8]),
                    Tag = this.WindowTypes[num8]
                };
                this.WindowTypeCombo.Items.Add(item3);
                num8++;
            }
            // The Tag is the loop position cast to Enums.VOLANINA, so the order of VolanLabels
            // must follow the enum's numeric values.
            this.CallMapCombo.Items.Clear();
            int num9 = 0;
            while (num9 < this.VolanLabels.Length)
            {
                ComboBoxItem item3 = new ComboBoxItem {
                    Content = this.VolanLabels[num9],
                    Tag = (Enums.VOLANINA) num9
                };
                this.CallMapCombo.Items.Add(item3);
                num9++;
            }
            this.hostWindow.FillComboBox(this.RegionCombo, CommonParam.Dict_Varianta(Constants.TxtREGIONPOUZITI));
            // This gives 255 items with ushort Tags 0 to 254, each shown as Tag + 1, so Tag 0
            // displays 1 and Tag 254 displays 255.
            this.AddressCombo.Items.Clear();
            ushort address = 0;
            while (address < 255)
            {
                ComboBoxItem item3 = new ComboBoxItem {
                    Content = address + 1,
                    Tag = address
                };
                this.AddressCombo.Items.Add(item3);
                address++;
            }
            this.hostWindow.FillComboBox(this.LanguageCombo, CommonParam.Dict_Jazyk((int) this.ParamTree.ConstParam.SadaJazyku));
            this.hostWindow.FillComboBox(this.LogPeriodCombo, CommonParam.Dict_Zobrazeni(Constants.TxtPolePeriodaPosilaniRegistrDiagn, true));
            // Tag 0 is the sNikdy entry, followed by values 60 to 255 shown as themselves, for 197
            // items. Values 1 to 59 are not offered, and Items index i (for i > 0) holds 59 + i.
            this.NeverPeriodCombo.Items.Clear();
            ComboBoxItem neverItem = new ComboBoxItem {
                Content = CommonCore.Properties.Resources.sNikdy,
                Tag = 0
            };
            this.NeverPeriodCombo.Items.Add(neverItem);
            int num10 = 60;
            while (num10 < 256)
            {
                ComboBoxItem item3 = new ComboBoxItem {
                    Content = num10,
                    Tag = num10
                };
                this.NeverPeriodCombo.Items.Add(item3);
                num10++;
            }
            // Tag 0 is displayed as 360, while Tags 1 to 255 display their own value. A stored 0
            // therefore appears to the user as 360.
            this.SecondsCombo.Items.Clear();
            ComboBoxItem defaultSeconds = new ComboBoxItem {
                Content = 360,
                Tag = 0
            };
            this.SecondsCombo.Items.Add(defaultSeconds);
            int num11 = 1;
            while (num11 < 256)
            {
                ComboBoxItem item3 = new ComboBoxItem {
                    Content = num11,
                    Tag = num11
                };
                this.SecondsCombo.Items.Add(item3);
                num11++;
            }
            this.hostWindow.FillComboBox(this.SwitchMeaningCombo, CommonParam.Dict_Zobrazeni(Constants.TxtPoleVyznamPrepinace, true));
            this.hostWindow.FillComboBox(this.ModelCombo, CommonParam.Dict_Zobrazeni(AppConstants.ModelNames, false));
            this.hostWindow.FillComboBox(this.RegionCodeCombo, CommonParam.Dict_Zobrazeni(this.RegionLabels, false));
            // Values 0 to 253 are added with Content equal to Tag. Item 0 is collapsed instead of
            // left out, so Items index still equals Tag.
            this.ThresholdCombo.Items.Clear();
            int num12 = 0;
            while (num12 < 254)
            {
                ComboBoxItem item3 = new ComboBoxItem {
                    Content = num12,
                    Tag = num12
                };
                if (num12 == 0)
                {
                    item3.Visibility = Visibility.Collapsed;
                }
                this.ThresholdCombo.Items.Add(item3);
                num12++;
            }
            // Built the same way as ThresholdCombo, with a hidden 0 that keeps Items index equal
            // to Tag.
            this.IndexCombo.Items.Clear();
            int num13 = 0;
            while (num13 < 254)
            {
                ComboBoxItem item3 = new ComboBoxItem {
                    Content = num13,
                    Tag = num13
                };
                if (num13 == 0)
                {
                    item3.Visibility = Visibility.Collapsed;
                }
                this.IndexCombo.Items.Add(item3);
                num13++;
            }
            // Two items with Tags 0 and 1, shown as 1 and 2.
            this.FactorCombo.Items.Clear();
            int n = 0;
            while (n < 2)
            {
                ComboBoxItem item3 = new ComboBoxItem {
                    Content = n + 1,
                    Tag = n
                };
                this.FactorCombo.Items.Add(item3);
                n++;
            }
            this.hostWindow.FillComboBox(this.StepCombo, CommonParam.Dict_Zobrazeni(this.StepLabels, false));
            // Four items with Tags 0 to 3, shown as 1 to 4.
            this.PhaseCombo.Items.Clear();
            int num14 = 0;
            while (num14 < 4)
            {
                ComboBoxItem item3 = new ComboBoxItem {
                    Content = num14 + 1,
                    Tag = num14
                };
                this.PhaseCombo.Items.Add(item3);
                num14++;
            }
            this.hostWindow.FillComboBox(this.PolynomialCombo, CommonParam.Dict_Zobrazeni(Constants.TxtPoleTypPlynomeru, true));
            this.hostWindow.FillComboBox(this.ModeCombo3, CommonParam.Dict_Zobrazeni(Constants.TxtPoleNastaveniModCitacNahr, true));
            this.hostWindow.FillComboBox(this.DsfgModeCombo, CommonParam.Dict_Zobrazeni(Constants.TxtPoleDSFG_Rezim, true));
            this.hostWindow.FillComboBox(this.DsfgSignatureCombo, CommonParam.Dict_Zobrazeni(Constants.TxtPoleDSFG_TypPodpisu, true));
            // Position 0 shows the sVychoziPristroj resource instead of the table's first entry.
            // Tag is always the table position.
            this.DeviceCombo.Items.Clear();
            int num15 = 0;
            while (num15 < Constants.TxtPoleOptionPristrojModbus.Length)
            {
                ComboBoxItem item3 = new ComboBoxItem();
                if (num15 == 0)
                {
                    item3.Content = CommonCore.Properties.Resources.sVychoziPristroj;
                }
                else
                {
                    item3.Content = Constants.TxtPoleOptionPristrojModbus[num15];
                }
                item3.Tag = num15;
                this.DeviceCombo.Items.Add(item3);
                num15++;
            }
            // This gives 51 items. Tag 0 shows sNeni, and Tag n shows 800 + n, so Tag 1 shows 801
            // and Tag 50 shows 850.
            this.ModbusSlaveCombo.Items.Clear();
            int num16 = 0;
            while (num16 < 51)
            {
                ComboBoxItem item3 = new ComboBoxItem();
                if (num16 == 0)
                {
                    item3.Content = CommonCore.Properties.Resources.sNeni;
                }
                else
                {
                    item3.Content = 800 + num16;
                }
                item3.Tag = num16;
                this.ModbusSlaveCombo.Items.Add(item3);
                num16++;
            }
            this.hostWindow.FillComboBox(this.ChannelOneCombo, CommonParam.Dict_Zobrazeni(this.ConstantLabels, false));
            this.hostWindow.FillComboBox(this.ChannelTwoCombo, CommonParam.Dict_Zobrazeni(this.MultiplierLabels, false));
            this.hostWindow.FillComboBox(this.ChannelThreeCombo, CommonParam.Dict_Zobrazeni(this.TariffLabels, false));
            this.hostWindow.FillComboBox(this.ChannelFourCombo, CommonParam.Dict_Zobrazeni(this.TariffLabels, false));
            this.hostWindow.FillComboBox(this.MapLabelCombo, CommonParam.Dict_Zobrazeni(this.MapLabels, false));
            // All mapping entries are added and stay visible, but only positions 2 and 5 remain
            // enabled and selectable. Keeping the rest in the list keeps Tag equal to Items index.
            this.MappingCombo.Items.Clear();
            int num17 = 0;
            while (num17 < Constants.TxtPoleTypModemuMapaVolani.Length)
            {
                ComboBoxItem item3 = new ComboBoxItem
                {
                    Content = ResourceString.GetString(Constants.TxtPoleTypModemuMapaVolani[num17]),
                    Tag = num17
                };
                this.MappingCombo.Items.Add(item3);
                if (!Enums.In<int>(num17, new int[] { 2, 5 }))
                {
                    item3.IsEnabled = false;
                }
                num17++;
            }
        }

        /// <summary>
        /// Every item's Tag is a DisplayItem holding the chosen object (or null) and an index set
        /// through SetIndex. The first item is always sNeni with index 0 and a null object.
        /// ReadButton2 is changed only when availableAllInstValues is true. TYPEADRESY decides
        /// whether one extra item with index 3 is appended at the end.
        /// </summary>
        private void PopulateObjectCombo(bool availableAllInstValues, int TYPEADRESY)
        {
            this.ModemBitComboBox.Items.Clear();
            ComboBoxItem item = new ComboBoxItem {
                Content = CommonCore.Properties.Resources.sNeni
            };
            DisplayItem value = new DisplayItem();
            value.Tag = null;
            value.SetIndex(0);
            item.Tag = value;
            this.ModemBitComboBox.Items.Add(item);
            if (availableAllInstValues)
            {
                // Objects matching HasType141 are sorted by their byte number. OrderBy is stable,
                // so objects with equal numbers keep ListOfVeliciny's order. The result is
                // materialised because it is both iterated and counted below.
                List<OBJEKTCISLODATA> source = this.ParamTree.ListOfVeliciny(PredicateCache.Instance.HasType141)
                    .OrderBy<OBJEKTCISLODATA, byte>(PredicateCache.Instance.GetNumber)
                    .ToList<OBJEKTCISLODATA>();
                foreach (OBJEKTCISLODATA objekt in source)
                {
                    ComboBoxItem item2 = new ComboBoxItem {
                        Content = objekt.Oznaceni
                    };
                    DisplayItem value2 = new DisplayItem();
                    value2.Tag = objekt;
                    // The index is Cislo + 1, which leaves 0 free for the sNeni entry; an object
                    // with Cislo 0 gets index 1.
                    value2.SetIndex(objekt.Cislo + 1);
                    item2.Tag = value2;
                    this.ModemBitComboBox.Items.Add(item2);
                }
                // With two or more objects the button is collapsed. With exactly one object on a
                // device node it is also collapsed. Otherwise it is shown unless the view state is
                // Offline, where it is left as it was. For example, zero objects while online
                // shows the button.
                if ((source.Count == 0) || (source.Count == 1))
                {
                    if (this.hostWindow.IsDeviceNode(this.ParamTree) && (source.Count > 0))
                    {
                        this.ReadButton2.Visibility = Visibility.Collapsed;
                    }
                    else if (this.hostWindow.CurrentViewState != AppConstants.ViewMode.Offline)
                    {
                        this.ReadButton2.Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    this.ReadButton2.Visibility = Visibility.Collapsed;
                }
            }
            // TYPEADRESY 1 always adds the extra item, and TYPEADRESY 0 adds it only when
            // ParamTree is a group node; any other value adds nothing. The caption is a different
            // looked-up string for each of the two cases, and the DisplayItem carries a null
            // object with index 3.
            if ((this.hostWindow.IsGroupNode(this.ParamTree) && (TYPEADRESY == 0)) || (TYPEADRESY == 1))
            {
                ComboBoxItem item3 = new ComboBoxItem();
                if (TYPEADRESY == 0)
                {
                    item3.Content = StringLookup.Get(-787173063);
                }
                else
                {
                    item3.Content = StringLookup.Get(-787173080);
                }
                DisplayItem value3 = new DisplayItem();
                value3.Tag = null;
                value3.SetIndex(3);
                item3.Tag = value3;
                this.ModemBitComboBox.Items.Add(item3);
            }
        }
    }
}
