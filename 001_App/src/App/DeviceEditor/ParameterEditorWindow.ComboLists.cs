/*
 * Fills the parameter editor's combo boxes with their choice lists, and rebuilds a selection list
 * made of a leading entry, optional modem entries and a closing entry. FillComboBoxes draws on
 * parallel name and code arrays, library constant tables, fixed numeric ranges and the root device
 * node's settings. For each choice it appends one ComboBoxItem, with the display text in Content
 * and the value to store in Tag. FillSelectionList clears ComboBox537 first and, when asked, calls
 * FillModemNodes before reading ListView728, so that list view is filled by the time its items are
 * copied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Telves.Comms.Win;
namespace App.DeviceEditor
{
    public sealed partial class ParameterEditorWindow : Window, IComponentConnector, IStyleConnector
    {
        /// <summary>
        /// This method only appends and never clears, so a second call would double every list; it
        /// must run once per window. It needs the name and code arrays already set, and DeviceTree
        /// must have a root node whose Tag holds the device data. Most loops pair Names[num] with
        /// Codes[num], so each code array needs at least as many entries as its name array, or an
        /// IndexOutOfRangeException stops the fill part way through.
        /// </summary>
        private void FillComboBoxes()
        {
            for (int num = 0; num < this.ProfileNames.Length; num++)
            {
                ComboBoxItem comboBoxItem = new ComboBoxItem();
                comboBoxItem.Content = this.ProfileNames[num];
                comboBoxItem.Tag = this.ProfileCodes[num];
                this.ComboBox261.Items.Add(comboBoxItem);
            }
            for (int num = 0; num < this.ModelNames.Length; num++)
            {
                ComboBoxItem value;
                // Only the fourth model (index 3) can be relabelled. When its name differs from
                // the text returned by gnh, the item shows that text followed by the model name
                // between two looked-up strings; otherwise the plain name is shown. In both cases
                // the Tag is ModelCodes[num].
                if (num == 3 && ResourceStrings.gnh() != this.ModelNames[num])
                {
                    value = new ComboBoxItem { Content = ResourceStrings.gnh() + StringLookup.Lookup(-1721610911) + this.ModelNames[num] + StringLookup.Lookup(-1721610886) };
                }
                else
                {
                    value = new ComboBoxItem { Content = this.ModelNames[num] };
                }
                value.Tag = this.ModelCodes[num];
                this.ComboBox257.Items.Add(value);
            }
            for (int num = 0; num < this.ReadingModeNames.Length; num++)
            {
                this.CalculationNormCombo.Items.Add(new ComboBoxItem
                {
                    Content = this.ReadingModeNames[num],
                    Tag = this.ReadingModeCodes[num]
                });
            }
            for (int num = 0; num < this.UnitNames.Length; num++)
            {
                this.ComboBox407.Items.Add(new ComboBoxItem
                {
                    Content = this.UnitNames[num],
                    Tag = this.UnitCodes[num]
                });
            }
            for (int num = 0; num < this.ChannelNames.Length; num++)
            {
                this.ComboBox410.Items.Add(new ComboBoxItem
                {
                    Content = this.ChannelNames[num],
                    Tag = this.ChannelCodes[num]
                });
                // Each combo gets its own ComboBoxItem, because a WPF element can have only one
                // logical parent and cannot sit in two ItemsControls at once.
                this.ComboBox438.Items.Add(new ComboBoxItem
                {
                    Content = this.ChannelNames[num],
                    Tag = this.ChannelCodes[num]
                });
            }
            // Items 0 through 23, with Tag equal to the displayed number.
            for (int num = 0; num < 24; num++)
            {
                this.ComboBox456.Items.Add(new ComboBoxItem
                {
                    Content = num,
                    Tag = num
                });
            }
            // The loop starts at index 3, so the first three entries of Rychlosti are left out.
            // The Tag comes from ColumnWidths at the same index, so ColumnWidths must be at least
            // as long as Rychlosti. Example: with ten entries, indices 3 to 9 give seven items.
            for (int num = 3; num < Telves.Comms.Core.DataFabric.PARAM.KONST.Rychlosti.Length; num++)
            {
                this.ComboBox531.Items.Add(new ComboBoxItem
                {
                    Content = Telves.Comms.Core.DataFabric.PARAM.KONST.Rychlosti[num],
                    Tag = ColumnWidths[num]
                });
            }
            // Builds the same labels and tags as ComboBox531, as new items for the second combo.
            for (int num = 3; num < Telves.Comms.Core.DataFabric.PARAM.KONST.Rychlosti.Length; num++)
            {
                this.BaudRateCombo.Items.Add(new ComboBoxItem
                {
                    Content = Telves.Comms.Core.DataFabric.PARAM.KONST.Rychlosti[num],
                    Tag = ColumnWidths[num]
                });
            }
            // The root tree node's Tag is cast to SYSTEMDATA and then to OBJEKTDATA; a root
            // without such a Tag raises InvalidCastException. The device type and the tree's
            // constant parameters decide which protocol codes are offered.
            List<byte> protocols = Telves.Comms.Core.DataFabric.PARAM.GetProtocols(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)this.DeviceTree.Nodes[0].Tag).Typ, this.DeviceTree.KonstParametry);
            for (int i = 0; i < protocols.Count; i++)
            {
                ComboBoxItem comboBoxItem2 = new ComboBoxItem();
                // The first protocol is labelled with the presenter's dtt text instead of a
                // resource string. Every later one uses its code as an index into
                // TxtPoleProtokolu, so a code past the end of that table throws. Tag holds the
                // code widened to int.
                if (i == 0)
                {
                    comboBoxItem2.Content = this.presenter.dtt;
                }
                else
                {
                    comboBoxItem2.Content = Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString(Telves.Comms.Core.DataFabric.PARAM.KONST.TxtPoleProtokolu[(int)protocols[i]]);
                }
                comboBoxItem2.Tag = Convert.ToInt32(protocols[i]);
                this.ComboBox533.Items.Add(comboBoxItem2);
            }
            for (int num = 0; num < this.ParityNames.Length; num++)
            {
                this.ComboBox515.Items.Add(new ComboBoxItem
                {
                    Content = this.ParityNames[num],
                    Tag = this.ParityCodes[num]
                });
            }
            // Modem types come from the resource table. The entry at index 1 is still added but
            // collapsed, so it keeps its position and tag while staying hidden in the drop-down.
            for (int num = 0; num < Telves.Comms.Core.DataFabric.PARAM.KONST.TxtPoleTypModemu.Length; num++)
            {
                ComboBoxItem comboBoxItem3 = new ComboBoxItem();
                comboBoxItem3.Content = Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString(Telves.Comms.Core.DataFabric.PARAM.KONST.TxtPoleTypModemu[num]);
                comboBoxItem3.Tag = this.ModemTypeCodes[num];
                this.ComboBox545.Items.Add(comboBoxItem3);
                if (num == 1)
                {
                    ((ComboBoxItem)this.ComboBox545.Items[num]).Visibility = Visibility.Collapsed;
                }
            }
            for (int num = 0; num < Telves.Comms.Core.DataFabric.PARAM.KONST.TxtPoleModAutentizace.Length; num++)
            {
                this.AuthModeCombo.Items.Add(new ComboBoxItem
                {
                    Content = Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString(Telves.Comms.Core.DataFabric.PARAM.KONST.TxtPoleModAutentizace[num]),
                    Tag = this.AuthCodes[num]
                });
            }
            // Each channel id serves as both the label and the Tag.
            for (int num = 0; num < this.ChannelIds.Length; num++)
            {
                this.ChannelCombo.Items.Add(new ComboBoxItem
                {
                    Content = this.ChannelIds[num],
                    Tag = this.ChannelIds[num]
                });
            }
            // Two items, 0 and 1, with Tag matching Content.
            for (int num = 0; num < 2; num++)
            {
                this.BooleanCombo.Items.Add(new ComboBoxItem
                {
                    Content = num,
                    Tag = num
                });
            }
            // Seven scale factors from 0.001 to 1000, where the Tag is the power of ten plus
            // three: Tag 4 means 10 and Tag 0 means 0.001.
            this.ComboBox249.Items.Add(new ComboBoxItem
            {
                Content = 0.001,
                Tag = 0
            });
            this.ComboBox249.Items.Add(new ComboBoxItem
            {
                Content = 0.01,
                Tag = 1
            });
            this.ComboBox249.Items.Add(new ComboBoxItem
            {
                Content = 0.1,
                Tag = 2
            });
            this.ComboBox249.Items.Add(new ComboBoxItem
            {
                Content = 1,
                Tag = 3
            });
            this.ComboBox249.Items.Add(new ComboBoxItem
            {
                Content = 10,
                Tag = 4
            });
            this.ComboBox249.Items.Add(new ComboBoxItem
            {
                Content = 100,
                Tag = 5
            });
            this.ComboBox249.Items.Add(new ComboBoxItem
            {
                Content = 1000,
                Tag = 6
            });
            // Adds the same seven factors and tags as ComboBox249, built as new items.
            this.bar.Items.Add(new ComboBoxItem
            {
                Content = 0.001,
                Tag = 0
            });
            this.bar.Items.Add(new ComboBoxItem
            {
                Content = 0.01,
                Tag = 1
            });
            this.bar.Items.Add(new ComboBoxItem
            {
                Content = 0.1,
                Tag = 2
            });
            this.bar.Items.Add(new ComboBoxItem
            {
                Content = 1,
                Tag = 3
            });
            this.bar.Items.Add(new ComboBoxItem
            {
                Content = 10,
                Tag = 4
            });
            this.bar.Items.Add(new ComboBoxItem
            {
                Content = 100,
                Tag = 5
            });
            this.bar.Items.Add(new ComboBoxItem
            {
                Content = 1000,
                Tag = 6
            });
            // These items get no Tag, so code reading this combo can only go by its SelectedIndex.
            for (int num = 0; num < Telves.Comms.Core.DataFabric.PARAM.KONST.TxtPrepocetHustoty.Length; num++)
            {
                this.ComboBox388.Items.Add(new ComboBoxItem
                {
                    Content = Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString(Telves.Comms.Core.DataFabric.PARAM.KONST.TxtPrepocetHustoty[num])
                });
            }
            // Unlike the neighbouring tables, these entries are shown as they are, without a
            // resourceManager lookup, and they carry no Tag.
            for (int num = 0; num < Telves.Comms.Core.DataFabric.PARAM.KONST.TxtPrepocetSpalnehoTepla.Length; num++)
            {
                this.ComboBox397.Items.Add(new ComboBoxItem
                {
                    Content = Telves.Comms.Core.DataFabric.PARAM.KONST.TxtPrepocetSpalnehoTepla[num]
                });
            }
            // Values 1 to 31, with Tag equal to Content.
            for (int num = 1; num < 32; num++)
            {
                this.ComboBox476.Items.Add(new ComboBoxItem
                {
                    Content = num,
                    Tag = num
                });
            }
            // Values 1 to 12, with Tag equal to Content.
            for (int num = 1; num < 13; num++)
            {
                this.ComboBox477.Items.Add(new ComboBoxItem
                {
                    Content = num,
                    Tag = num
                });
            }
            // Here the Tag is the index into the text table, not a separate code.
            for (int num = 0; num < Telves.Comms.Core.DataFabric.PARAM.KONST.TxtPolePeriodaFakturacnihoArchivu.Length; num++)
            {
                this.ArchivePeriodCombo.Items.Add(new ComboBoxItem
                {
                    Content = Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString(Telves.Comms.Core.DataFabric.PARAM.KONST.TxtPolePeriodaFakturacnihoArchivu[num]),
                    Tag = num
                });
            }
            for (int num = 0; num < Telves.Comms.Core.DataFabric.PARAM.KONST.TxtPoleDST.Length; num++)
            {
                this.ComboBox479.Items.Add(new ComboBoxItem
                {
                    Content = Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString(Telves.Comms.Core.DataFabric.PARAM.KONST.TxtPoleDST[num]),
                    Tag = num
                });
            }
            // Tags come from WindowTypeCodes at the same index, so that array must be at least as
            // long as TxtPoleTypOkna.
            for (int num = 0; num < Telves.Comms.Core.DataFabric.PARAM.KONST.TxtPoleTypOkna.Length; num++)
            {
                this.ComboBox607.Items.Add(new ComboBoxItem
                {
                    Content = Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString(Telves.Comms.Core.DataFabric.PARAM.KONST.TxtPoleTypOkna[num]),
                    Tag = this.WindowTypeCodes[num]
                });
            }
            for (int num = 0; num < this.RangeNames.Length; num++)
            {
                this.ComboBox609.Items.Add(new ComboBoxItem
                {
                    Content = this.RangeNames[num],
                    Tag = this.RangeCodes[num]
                });
            }
            for (int num = 0; num < this.LevelNames.Length; num++)
            {
                this.ComboBox455.Items.Add(new ComboBoxItem
                {
                    Content = this.LevelNames[num],
                    Tag = num
                });
            }
            // Adds 255 items. The shown number runs from 1 to 255 while the Tag runs from 0 to
            // 254, one lower, so a stored 0 displays as 1. Because i is a ushort, the Tag is a
            // boxed ushort rather than an int, and unboxing it straight to int would throw.
            for (ushort i = 0; i < 255; i++)
            {
                ComboBoxItem addressItem = new ComboBoxItem();
                addressItem.Content = i + 1;
                addressItem.Tag = i;
                AddressCombo.Items.Add(addressItem);
            }
            // Because & binds more loosely than <<, the test is SadaJazyku & (1 << num), so a
            // language is offered only when its bit is set. With SadaJazyku = 5 (bits 0 and 2),
            // only indices 0 and 2 are added. The Tag keeps the table index, so it can differ from
            // the item's position: here position 1 holds Tag 2.
            for (int num = 0; num < Telves.Comms.Core.DataFabric.PARAM.KONST.TxtPoleJazykaPristroje.Length; num++)
            {
                if ((((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)this.DeviceTree.Nodes[0].Tag).OwnerTreeStructure.KonstParametry.SadaJazyku & 1 << num) > 0)
                {
                    this.LanguageCombo.Items.Add(new ComboBoxItem
                    {
                        Content = Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString(Telves.Comms.Core.DataFabric.PARAM.KONST.TxtPoleJazykaPristroje[num]),
                        Tag = num
                    });
                }
            }
            for (int num = 0; num < Telves.Comms.Core.DataFabric.PARAM.KONST.TxtPolePeriodaPosilaniRegistrDiagn.Length; num++)
            {
                this.ComboBox580.Items.Add(new ComboBoxItem
                {
                    Content = Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString(Telves.Comms.Core.DataFabric.PARAM.KONST.TxtPolePeriodaPosilaniRegistrDiagn[num]),
                    Tag = num
                });
            }
            // Tag 0 shows the gwk text instead of a number, while tags 1 to 255 show their own
            // value.
            this.ComboBox486.Items.Add(new ComboBoxItem
            {
                Content = ResourceStrings.gwk(),
                Tag = 0
            });
            for (int i = 1; i < 256; i++)
            {
                this.ComboBox486.Items.Add(new ComboBoxItem
                {
                    Content = i,
                    Tag = i
                });
            }
            // Tag 0 is displayed as 360, while 1 to 255 show their own value, so a stored 0
            // appears as 360 in this combo.
            this.ComboBox484.Items.Add(new ComboBoxItem
            {
                Content = 360,
                Tag = 0
            });
            for (int i = 1; i < 256; i++)
            {
                this.ComboBox484.Items.Add(new ComboBoxItem
                {
                    Content = i,
                    Tag = i
                });
            }
            for (int num = 0; num < Telves.Comms.Core.DataFabric.PARAM.KONST.TxtPoleVyznamPrepinace.Length; num++)
            {
                this.ComboBox488.Items.Add(new ComboBoxItem
                {
                    Content = Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString(Telves.Comms.Core.DataFabric.PARAM.KONST.TxtPoleVyznamPrepinace[num]),
                    Tag = num
                });
            }
            for (int num = 0; num < AccessMode.gf.Length; num++)
            {
                this.ComboBox648.Items.Add(new ComboBoxItem
                {
                    Content = AccessMode.gf[num],
                    Tag = num
                });
            }
            for (int num = 0; num < this.ReadoutNames.Length; num++)
            {
                this.ComboBox661.Items.Add(new ComboBoxItem
                {
                    Content = this.ReadoutNames[num],
                    Tag = num
                });
            }
            // Adds 254 items, 0 to 253, with Tag equal to Content; ComboBox678 below gets the same
            // range.
            for (int i = 0; i < 254; i++)
            {
                this.ComboBox363.Items.Add(new ComboBoxItem
                {
                    Content = i,
                    Tag = i
                });
            }
            for (int i = 0; i < 254; i++)
            {
                this.ComboBox678.Items.Add(new ComboBoxItem
                {
                    Content = i,
                    Tag = i
                });
            }
            // Displays 1 and 2 while the Tag holds 0 and 1, one lower than shown.
            for (int num = 0; num < 2; num++)
            {
                this.ChannelCountCombo.Items.Add(new ComboBoxItem
                {
                    Content = num + 1,
                    Tag = num
                });
            }
            for (int num = 0; num < this.ExtraModeNames.Length; num++)
            {
                this.ComboBox681.Items.Add(new ComboBoxItem
                {
                    Content = this.ExtraModeNames[num],
                    Tag = num
                });
            }
            // Displays 1 to 4 with Tags 0 to 3.
            for (int num = 0; num < 4; num++)
            {
                this.ComboBox617.Items.Add(new ComboBoxItem
                {
                    Content = num + 1,
                    Tag = num
                });
            }
        }

        /// <summary>
        /// Rebuilds ComboBox537 from scratch, so repeated calls do not pile up items. Each item's
        /// Tag is a new ListEntry, and its lh call receives 0 for the leading entry, 1 upward for
        /// modems in ListView728 order, and 3 for the closing entry. Example: loadModems true with
        /// two modems gives 0, 1, 2, 3; loadModems false gives 0 and 3.
        /// </summary>
        private void FillSelectionList(bool loadModems, int mode)
        {
            this.ComboBox537.Items.Clear();
            ComboBoxItem comboBoxItem = new ComboBoxItem();
            comboBoxItem.Content = ResourceStrings.gvr();
            ListEntry entry = new ListEntry();
            // The leading entry's ListEntry has a null Tag, unlike the modem entries, which carry
            // the list view item's Tag.
            entry.Tag = null;
            entry.lh(0);
            comboBoxItem.Tag = entry;
            this.ComboBox537.Items.Add(comboBoxItem);
            if (loadModems)
            {
                // FillModemNodes runs first because the loop below reads the ListView728 items and
                // casts each to ListEntry; an item of any other type there throws
                // InvalidCastException.
                this.FillModemNodes();
                for (int num = 0; num < this.ListView728.Items.Count; num++)
                {
                    ComboBoxItem comboBoxItem2 = new ComboBoxItem();
                    comboBoxItem2.Content = ((ListEntry)this.ListView728.Items[num]).Mark;
                    ListEntry entry2 = new ListEntry();
                    // A new ListEntry is made for each modem and copies only the Tag, so the
                    // number passed to lh goes to the copy, not to the list view's own entry.
                    entry2.Tag = ((ListEntry)this.ListView728.Items[num]).Tag;
                    entry2.lh(num + 1);
                    comboBoxItem2.Tag = entry2;
                    this.ComboBox537.Items.Add(comboBoxItem2);
                }
                // AddButton shows only when there are zero or one modem entries and collapses for
                // two or more. When loadModems is false, the button keeps whatever visibility it
                // already had.
                if (this.ListView728.Items.Count == 0 || this.ListView728.Items.Count == 1)
                {
                    this.AddButton.Visibility = Visibility.Visible;
                }
                else
                {
                    this.AddButton.Visibility = Visibility.Collapsed;
                }
            }
            ComboBoxItem comboBoxItem3 = new ComboBoxItem();
            // A mode of 0 picks one label for the closing entry, and any other value picks the
            // second. Either way the closing entry passes 3 to lh, whatever the modem count.
            if (mode == 0)
            {
                comboBoxItem3.Content = StringLookup.Lookup(-1721625248);
            }
            else
            {
                comboBoxItem3.Content = StringLookup.Lookup(-1721625231);
            }
            ListEntry entry3 = new ListEntry();
            entry3.Tag = null;
            entry3.lh(3);
            comboBoxItem3.Tag = entry3;
            this.ComboBox537.Items.Add(comboBoxItem3);
        }
    }
}
