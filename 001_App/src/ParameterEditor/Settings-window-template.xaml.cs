/*
 * Fills the parameter editor window's combo boxes with display text and tag values, rebuilds the
 * record list combo, and reacts when a record is picked there. PopulateComboBoxes builds its lists
 * from parallel label and id arrays, KONST text tables looked up through resourceManager, and
 * fixed numeric ranges. The device type and constant parameters come from the OBJEKTDATA tag of
 * the first tree node. RefreshRecordList rebuilds ComboBox46 as a leading entry, optional entries
 * mirrored from ChannelList, and a trailing entry. OnRecordSelectionChanged replaces the
 * controller, awaits its two async steps, and may switch tabs afterwards.
 */
namespace ParameterEditor
{
    using Telves.Comms.Core.DataFabric;
    using static Telves.Comms.Core.DataFabric.PARAM;
    using System.Windows.Controls;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Interakční logika pro Settings_window_template.xaml
    /// </summary>
    public partial class ParameterEditorWindow
    {
        #region Initialization Comboboxu
            /// <summary>
            /// Appends items to every selection combo box and clears none of them first, so a
            /// second call would append each list again. Most items carry the raw parameter value
            /// in Tag, so code that reads a selection should use Tag rather than the displayed
            /// Content or the item's index.
            /// </summary>
            void PopulateComboBoxes()
        {
            ComboBoxItem unitItem;
            // ValueUnitLabels and ValueUnitIds are read with the same index, so the id array must
            // be at least as long as the label array or this loop throws IndexOutOfRangeException.
            // The same pairing rule holds for each later label/id loop.
            for (int i = 0; i < ValueUnitLabels.Length; i++)
            {
                unitItem = new ComboBoxItem();
                unitItem.Content = ValueUnitLabels[i];
                unitItem.Tag = ValueUnitIds[i];
                ComboBox08.Items.Add(unitItem);
            }

            for (int i = 0; i < TitleTexts.Length; i++)
            {
                var titleItem = new ComboBoxItem();
                titleItem.Content = TitleTexts[i];
                // Only the item at index 3 is handled specially. Its text is used alone when it
                // equals DeviceHelper.hva(). Otherwise it is wrapped between that value and two
                // Strings.mv pieces.
                if (i == 3)
                    if (DeviceHelper.hva() == TitleTexts[i])
                        titleItem.Content = TitleTexts[i];
                    else
                        titleItem.Content = DeviceHelper.hva() + Strings.mv(228643466) + TitleTexts[i] + Strings.mv(228643473);
                titleItem.Tag = TitleIds[i];
                CategoryComboBox.Items.Add(titleItem);
            }

            for (int i = 0; i < ModeLabels.Length; i++)
            {
                var tPrev = new ComboBoxItem();
                tPrev.Content = ModeLabels[i];
                tPrev.Tag = ModeIds[i];
                ComboBox12.Items.Add(tPrev);
            }

            for (int i = 0; i < RateLabels.Length; i++)
            {
                var tPrev = new ComboBoxItem();
                tPrev.Content = RateLabels[i];
                tPrev.Tag = RateValues[i];
                ComboBox20.Items.Add(tPrev);
            }

            // Each port entry is added twice, as separate ComboBoxItem instances. A WPF element
            // can have only one parent, so one item cannot be shared between ComboBox21 and
            // ComboBox23.
            for (int i = 0; i < PortLabels.Length; i++)
            {
                var tPrev = new ComboBoxItem();
                tPrev.Content = PortLabels[i];
                tPrev.Tag = PortIds[i];
                ComboBox21.Items.Add(tPrev);
                var obj1_PouzeById = new ComboBoxItem();
                obj1_PouzeById.Content = PortLabels[i];
                obj1_PouzeById.Tag = PortIds[i];
                ComboBox23.Items.Add(obj1_PouzeById);
            }

            // Values 0 to 23, with Content and Tag equal.
            for (int i = 0; i < 24;)
            {
                var TeplotaPlnehoPrutoku = new ComboBoxItem();
                TeplotaPlnehoPrutoku.Content = i;
                TeplotaPlnehoPrutoku.Tag = i;
                ComboBox25.Items.Add(TeplotaPlnehoPrutoku);
                i++;
            }

            // Starts at index 1, so entry 0 of KONST.Rychlosti is never offered. The tag comes
            // from ColumnWidths at the same index, which must therefore be at least as long as
            // KONST.Rychlosti.
            for (int i = 1; i < KONST.Rychlosti.Length; i++)
            {
                var TeplotaPlnehoPrutoku = new ComboBoxItem();
                TeplotaPlnehoPrutoku.Content = KONST.Rychlosti[i];
                TeplotaPlnehoPrutoku.Tag = ColumnWidths[i];
                ComboBox44.Items.Add(TeplotaPlnehoPrutoku);
            }

            // Builds the same list as the loop above, with new item objects for ComboBox63.
            for (int i = 1; i < KONST.Rychlosti.Length; i++)
            {
                var TeplotaPlnehoPrutoku = new ComboBoxItem();
                TeplotaPlnehoPrutoku.Content = KONST.Rychlosti[i];
                TeplotaPlnehoPrutoku.Tag = ColumnWidths[i];
                ComboBox63.Items.Add(TeplotaPlnehoPrutoku);
            }

            // Needs Tree.Nodes[0].Tag to be an OBJEKTDATA. A null tag ends in a
            // NullReferenceException, and a tag of any other type ends in an InvalidCastException.
            List<byte> protocols = PARAM.GetProtocols(((OBJEKTDATA)Tree.Nodes[0].Tag).Typ, Tree.KonstParametry);

            for (int i = 0; i < protocols.Count; i++)
            {
                var SysNeplati = new ComboBoxItem();

                // Only the first protocol gets its text from controller.ddn. Every other one looks
                // up KONST.TxtPoleProtokolu, indexed by the protocol byte itself rather than by i.
                // Each such byte must therefore be a valid index into that table.
                if (i == 0)
                    SysNeplati.Content = controller.ddn;
                else
                    SysNeplati.Content = resourceManager.GetString(KONST.TxtPoleProtokolu[protocols[i]]);
                // The tag is the protocol byte widened to int, so the selection maps back to the
                // protocol code, not to the list position.
                SysNeplati.Tag = Convert.ToInt32(protocols[i]);
                ComboBox45.Items.Add(SysNeplati);
            }

            for (int i = 0; i < AddressLabels.Length; i++)
            {
                var TeplotaPlnehoPrutoku = new ComboBoxItem();
                TeplotaPlnehoPrutoku.Content = AddressLabels[i];
                TeplotaPlnehoPrutoku.Tag = AddressIds[i];
                AddressCombo.Items.Add(TeplotaPlnehoPrutoku);
            }

            for (int i = 0; i < KONST.TxtPoleTypModemu.Length; i++)
            {
                var TeplotaPlnehoPrutoku = new ComboBoxItem();
                TeplotaPlnehoPrutoku.Content = resourceManager.GetString(KONST.TxtPoleTypModemu[i]);
                TeplotaPlnehoPrutoku.Tag = ModemTypeIds[i];
                ComboBox47.Items.Add(TeplotaPlnehoPrutoku);
                // Item 1 is collapsed rather than skipped, so it stays in Items. List indices keep
                // matching KONST.TxtPoleTypModemu and ModemTypeIds, but the user cannot pick it.
                if (i == 1)
                    (ComboBox47.Items[i] as ComboBoxItem).Visibility = System.Windows.Visibility.Collapsed;
            }

            for (int i = 0; i < KONST.TxtPoleModAutentizace.Length; i++)
            {
                var TeplotaPlnehoPrutoku = new ComboBoxItem();
                TeplotaPlnehoPrutoku.Content = resourceManager.GetString(KONST.TxtPoleModAutentizace[i]);
                TeplotaPlnehoPrutoku.Tag = AuthModeIds[i];
                AuthModeCombo.Items.Add(TeplotaPlnehoPrutoku);
            }

            // Each data-bit value is used both as the shown text and as the tag.
            for (int i = 0; i < DataBitValues.Length; i++)
            {
                var item = new ComboBoxItem();
                item.Content = DataBitValues[i];
                item.Tag = DataBitValues[i];
                DecimalsComboBox.Items.Add(item);
            }

            for (int i = 0; i < 2;)
            {
                var item = new ComboBoxItem();
                item.Content = i;
                item.Tag = i;
                BitControlComboBox.Items.Add(item);
                i++;
            }

            // ComboBox05 gets seven fixed entries whose tag is an exponent index. Tag n shows
            // 10^(n-3); for example, tag 0 shows 0.001, tag 3 shows 1, and tag 6 shows 1000.
            var obj1_MeziHodn1g = new ComboBoxItem();
            obj1_MeziHodn1g.Content = 0.001;
            obj1_MeziHodn1g.Tag = (int)0;
            ComboBox05.Items.Add(obj1_MeziHodn1g);
            var obj2_MeziHodn2g = new ComboBoxItem();
            obj2_MeziHodn2g.Content = 0.01;
            obj2_MeziHodn2g.Tag = (int)1;
            ComboBox05.Items.Add(obj2_MeziHodn2g);
            var obj3_MeziHodn3g = new ComboBoxItem();
            obj3_MeziHodn3g.Content = 0.1;
            obj3_MeziHodn3g.Tag = (int)2;
            ComboBox05.Items.Add(obj3_MeziHodn3g);
            var obj4_MeziHodn4g = new ComboBoxItem();
            obj4_MeziHodn4g.Content = 1;
            obj4_MeziHodn4g.Tag = (int)3;
            ComboBox05.Items.Add(obj4_MeziHodn4g);
            var obj5_MeziHoddyg5 = new ComboBoxItem();
            obj5_MeziHoddyg5.Content = 10;
            obj5_MeziHoddyg5.Tag = (int)4;
            ComboBox05.Items.Add(obj5_MeziHoddyg5);
            var obj6_MeziHodnota6g = new ComboBoxItem();
            obj6_MeziHodnota6g.Content = 100;
            obj6_MeziHodnota6g.Tag = (int)5;
            ComboBox05.Items.Add(obj6_MeziHodnota6g);
            var obj7_MeziHodnoty7g = new ComboBoxItem();
            obj7_MeziHodnoty7g.Content = 1000;
            obj7_MeziHodnoty7g.Tag = (int)6;
            ComboBox05.Items.Add(obj7_MeziHodnoty7g);
            // ComboBox06 gets the same seven tag-to-factor pairs as ComboBox05, in the same order.
            var MeziHodntl = new ComboBoxItem();
            MeziHodntl.Content = 0.001;
            MeziHodntl.Tag = (int)0;
            ComboBox06.Items.Add(MeziHodntl);
            var MeziHodntg2 = new ComboBoxItem();
            MeziHodntg2.Content = 0.01;
            MeziHodntg2.Tag = (int)1;
            ComboBox06.Items.Add(MeziHodntg2);
            var MeziHodntg3 = new ComboBoxItem();
            MeziHodntg3.Content = 0.1;
            MeziHodntg3.Tag = (int)2;
            ComboBox06.Items.Add(MeziHodntg3);
            var PoMeziHodntg4le4 = new ComboBoxItem();
            PoMeziHodntg4le4.Content = 1;
            PoMeziHodntg4le4.Tag = (int)3;
            ComboBox06.Items.Add(PoMeziHodntg4le4);
            var PomocneMeziHodntah5 = new ComboBoxItem();
            PomocneMeziHodntah5.Content = 10;
            PomocneMeziHodntah5.Tag = (int)4;
            ComboBox06.Items.Add(PomocneMeziHodntah5);
            var PomoceMeziHodntgy6 = new ComboBoxItem();
            PomoceMeziHodntgy6.Content = 100;
            PomoceMeziHodntgy6.Tag = (int)5;
            ComboBox06.Items.Add(PomoceMeziHodntgy6);
            var Hodnopomccnehomccnehkmoty7 = new ComboBoxItem();
            Hodnopomccnehomccnehkmoty7.Content = 1000;
            Hodnopomccnehomccnehkmoty7.Tag = (int)6;
            ComboBox06.Items.Add(Hodnopomccnehomccnehkmoty7);

            // These items have no Tag, so a selection here can only be mapped back by its index in
            // KONST.TxtPrepocetHustoty.
            for (int i = 0; i < KONST.TxtPrepocetHustoty.Length;)
            {
                var item = new ComboBoxItem();
                item.Content = resourceManager.GetString(KONST.TxtPrepocetHustoty[i]);
                DensityConversionComboBox.Items.Add(item);
                i++;
            }
            // Also untagged. Unlike most lists, the text is taken directly from
            // KONST.TxtPrepocetSpalnehoTepla with no resourceManager lookup.
            for (int i = 0; i < KONST.TxtPrepocetSpalnehoTepla.Length;)
            {
                var  item= new ComboBoxItem();
                item.Content = KONST.TxtPrepocetSpalnehoTepla[i];
                ComboBox17.Items.Add(item);
                i++;
            }

            // Values 1 to 31, with Content and Tag equal.
            for (int i = 1; i < 32;)
            {
                var item = new ComboBoxItem();
                item.Content = i;
                item.Tag = i;
                ComboBox32.Items.Add(item);
                i++;
            }
            // Values 1 to 12, with Content and Tag equal.
            for (int i = 1; i < 13;)
            {
                var item = new ComboBoxItem();
                item.Content = i;
                item.Tag = i;
                ComboBox33.Items.Add(item);
                i++;
            }

            // The tag is the index into the text table, so reordering
            // KONST.TxtPolePeriodaFakturacnihoArchivu changes the value each entry stands for.
            for (int i = 0; i < KONST.TxtPolePeriodaFakturacnihoArchivu.Length;)
            {
                var item = new ComboBoxItem();
                item.Content = resourceManager.GetString(KONST.TxtPolePeriodaFakturacnihoArchivu[i]);
                item.Tag = i;
                ArchivePeriodCombo.Items.Add(item);
                i++;
            }

            for (int i = 0; i < KONST.TxtPoleDST.Length;)
            {
                var item = new ComboBoxItem();
                item.Content = resourceManager.GetString(KONST.TxtPoleDST[i]);
                item.Tag = i;
                ComboBox35.Items.Add(item);
                i++;
            }

            // The text comes from KONST.TxtPoleTypOkna, while the tag comes from WindowTypeIds at
            // the same index. The two arrays must stay aligned.
            for (int i = 0; i < KONST.TxtPoleTypOkna.Length;)
            {
                var item = new ComboBoxItem();
                item.Content = resourceManager.GetString(KONST.TxtPoleTypOkna[i]);
                item.Tag = WindowTypeIds[i];
                ActionComboBox.Items.Add(item);
                i++;
            }

            for (int i = 0; i < WindowLabels.Length;)
            {
                var item = new ComboBoxItem();
                item.Content = WindowLabels[i];
                item.Tag = WindowIds[i];
                ChangeActionComboBox.Items.Add(item);
                i++;
            }

            for (int i = 0; i < TariffLabels.Length;)
            {
                var item = new ComboBoxItem();
                item.Content = TariffLabels[i];
                item.Tag = i;
                ComboBox24.Items.Add(item);
                i++;
            }

            // Tags run from 0 to 254 and the shown numbers from 1 to 255, so the stored value is
            // always one less than what the user sees. The loop counter is a ushort, but i + 1 is
            // int arithmetic and cannot wrap.
            for (ushort i = 0; i < 255;)
            {
                var PoleNejvetPoetSoubor = new ComboBoxItem();
                PoleNejvetPoetSoubor.Content = i + 1;
                PoleNejvetPoetSoubor.Tag = i;
                ComboBox01.Items.Add(PoleNejvetPoetSoubor);
                i++;
            }

            // The shift binds tighter than &, so this tests bit i of SadaJazyku. For example, a
            // SadaJazyku of 5 (binary 101) adds only languages 0 and 2. The tag keeps i, so tags
            // can differ from item positions when bits are skipped.
            for (int i = 0; i < KONST.TxtPoleJazykaPristroje.Length;)
            {
                if ((((OBJEKTDATA)Tree.Nodes[0].Tag).OwnerTreeStructure.KonstParametry.SadaJazyku & 1 << i) > 0)
                {
                    var PoleJazykaPristroje = new ComboBoxItem();
                    PoleJazykaPristroje.Content = resourceManager.GetString(KONST.TxtPoleJazykaPristroje[i]);
                    PoleJazykaPristroje.Tag = i;
                    ComboBox26.Items.Add(PoleJazykaPristroje);
                }
                i++;
            }

            for (int i = 0; i < KONST.TxtPolePeriodaPosilaniRegistrDiagn.Length;)
            {
                var item = new ComboBoxItem();
                item.Content = resourceManager.GetString(KONST.TxtPolePeriodaPosilaniRegistrDiagn[i]);
                item.Tag = i;
                ComboBox48.Items.Add(item);
                i++;
            }
            // Index 0 shows DeviceHelper.iek() with tag 0. Values 1 to 255 follow, so all 256
            // items have a tag equal to their index.
            var GPRSToff = new ComboBoxItem();
            GPRSToff.Content = DeviceHelper.iek();
            GPRSToff.Tag = 0;
            ChannelCombo.Items.Add(GPRSToff);
            for (int i = 1; i < 256;)
            {
                var item = new ComboBoxItem();
                item.Content = i;
                item.Tag = i;
                ChannelCombo.Items.Add(item);
                i++;
            }
            // Tag 0 is shown as 360 rather than 0. Tags 1 to 255 show their own value.
            var GPRSAwake = new ComboBoxItem();
            GPRSAwake.Content = 360;
            GPRSAwake.Tag = 0;
            ComboBox37.Items.Add(GPRSAwake);
            for (int i = 1; i < 256;)
            {
                var item = new ComboBoxItem();
                item.Content = i;
                item.Tag = i;
                ComboBox37.Items.Add(item);
                i++;
            }

            for (int i = 0; i < KONST.TxtPoleVyznamPrepinace.Length;)
            {
                var item = new ComboBoxItem();
                item.Content = resourceManager.GetString(KONST.TxtPoleVyznamPrepinace[i]);
                item.Tag = i;
                ComboBox39.Items.Add(item);
                i++;
            }

            for (int i = 0; i < ObjectTypeChecks.kt.Length;)
            {
                var item = new ComboBoxItem();
                item.Content = ObjectTypeChecks.kt[i];
                item.Tag = i;
                ComboBox60.Items.Add(item);
                i++;
            }
            for (int i = 0; i < LabelTexts.Length;)
            {
                var item = new ComboBoxItem();
                item.Content = LabelTexts[i];
                item.Tag = i;
                ComboBox61.Items.Add(item);
                i++;
            }

            // Values 0 to 253 are added, but 0 is collapsed. It stays in the list so that each
            // item's index still equals its tag, yet it cannot be chosen.
            for (int i = 0; i < 254;)
            {
                var item = new ComboBoxItem();
                item.Content = i;
                item.Tag = i;
                if (i == 0)
                    item.Visibility = System.Windows.Visibility.Collapsed;
                ComboBox14.Items.Add(item);
                i++;
            }
            for (int i = 0; i < 254;)
            {
                var item = new ComboBoxItem();
                item.Content = i;
                item.Tag = i;
                if (i == 0)
                    item.Visibility = System.Windows.Visibility.Collapsed;
                ComboBox62.Items.Add(item);
                i++;
            }
            // Shows 1 and 2, stored as tags 0 and 1.
            for (int i = 0; i < 2;)
            {
                var item = new ComboBoxItem();
                item.Content = i + 1;
                item.Tag = i;
                ComboBox64.Items.Add(item);
                i++;
            }

            for (int i = 0; i < SourceLabels.Length;)
            {
                var item = new ComboBoxItem();
                item.Content = SourceLabels[i];
                item.Tag = i;
                ComboBox65.Items.Add(item);
                i++;
            }

            // Shows 1 to 4, stored as tags 0 to 3.
            for (int i = 0; i < 4;)
            {
                var item = new ComboBoxItem();
                item.Content = i + 1;
                item.Tag = i;
                ComboBox55.Items.Add(item);
                i++;
            }

            for (int i = 0; i < KONST.TxtPoleTypPlynomeru.Length;)
            {
                var item = new ComboBoxItem();
                item.Content = resourceManager.GetString(KONST.TxtPoleTypPlynomeru[i]);
                item.Tag = i;
                ComboBox10.Items.Add(item);
                i++;
            }

            for (int i = 0; i < KONST.TxtPoleNastaveniModCitacNahr.Length;)
            {
                var item = new ComboBoxItem();
                item.Content = resourceManager.GetString(KONST.TxtPoleNastaveniModCitacNahr[i]);
                item.Tag = i;
                ComboBox11.Items.Add(item);
                i++;
            }
        }

        /// <summary>
        /// Rebuilds ComboBox46 from scratch. It starts with a leading item, adds one item per
        /// ChannelList entry when loadModems is true, and ends with an item whose text depends on
        /// mode. Each item's Tag is a ListEntry rather than a plain value. For example, with two
        /// channels the list holds four items, and kd receives 0, 1, 2 and 3 in turn.
        /// </summary>
        void RefreshRecordList(bool loadModems, int mode)
        {
            // Clearing first keeps repeated refreshes from stacking duplicate items.
            ComboBox46.Items.Clear();
            var item = new ComboBoxItem();
            item.Content = DeviceHelper.idr();
            // The leading entry has no underlying tag object and passes 0 to kd.
            var firstEntry = new ListEntry();
            firstEntry.Tag = null;
            firstEntry.kd(0);
            item.Tag = firstEntry;
            ComboBox46.Items.Add(item);

            // ChannelList is read right after LoadModems, so that call has to fill ChannelList
            // before the loop runs.
            if (loadModems)
            {
                LoadModems();
                for (int i = 0; i < ChannelList.Items.Count; i++)
                {
                    var entry = new ListEntry();
                    // A new ListEntry takes the channel's tag and is given position i + 1, leaving
                    // 0 for the leading item.
                    entry.Tag = ((ListEntry)ChannelList.Items[i]).Tag;
                    entry.kd(i + 1);
                    ComboBox46.Items.Add(new ComboBoxItem { Content = ((ListEntry)ChannelList.Items[i]).Mark, Tag = entry });
                }
                // Button37 is shown only when ChannelList has zero or one entry, and hidden for
                // two or more. Its visibility is untouched when loadModems is false.
                if (ChannelList.Items.Count == 0 || ChannelList.Items.Count == 1)
                    Button37.Visibility = System.Windows.Visibility.Visible;
                else
                    Button37.Visibility = System.Windows.Visibility.Collapsed;
            }

            // Mode 0 selects one label, and any other value selects the other.
            item = new ComboBoxItem();
            if (mode == 0)
                item.Content = Strings.mv(228635116);
            else
                item.Content = Strings.mv(228635131);
            var lastEntry = new ListEntry();
            lastEntry.Tag = null;
            // The trailing entry always passes 3 to kd, whatever number of channel entries precede
            // it.
            lastEntry.kd(3);
            item.Tag = lastEntry;
            ComboBox46.Items.Add(item);
        }
        #endregion
        #region Event
        /// <summary>
        /// async void, so awaits here let other UI events run in between, and an exception thrown
        /// after an await goes to the dispatcher rather than to the caller.
        /// </summary>
        async void OnRecordSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Any selection change is ignored while xl.xm is true.
            if (xl.xm) return;
            // IsLoaded is false until the window's Loaded event, so selection changes raised while
            // the window is still being built do nothing here.
            if (IsLoaded)
            {
                // Every accepted selection change replaces the controller field with a new
                // MainWindow built from this window and its controls, including ComboBox46 itself.
                // Other members that use controller afterwards see this new instance.
                controller = new MainWindow(this, AnchorsGroup, aus, aur,
                    ComboBox46, avh, (DevExpress.Xpf.Editors.ToggleSwitch)userLocale, avg, (DevExpress.Xpf.Editors.ToggleSwitch)auu);
                // When hw() returns false, neither async step runs and the tab logic below is
                // skipped.
                if (!controller.hw()) return;
                await controller.jcd();
                // SettingsTreeStructureChanged is true only while jcf is awaited and is reset
                // right after. Code that reads it during that await sees true. If jcf throws, the
                // reset is skipped and the flag stays true.
                controller.MainForm.SettingsTreeStructureChanged = true;

                await controller.jcf();
                controller.MainForm.SettingsTreeStructureChanged = false;

                // The tab switch below applies only when the selected tree item is a
                // Nastaveni_Zaokrouhleni, zf accepts its Nc() value, and tab index 3 is showing.
                Nastaveni_Zaokrouhleni saveBin = controller.TreeStructure.SelectedItem as Nastaveni_Zaokrouhleni;
                if (saveBin != null && saveBin.zf(saveBin.Nc()))
                    if (tabCtrl.SelectedIndex == 3)
                    {
                        controller.bei();
                        saveBin.Is_Calc = false;
                        tabCtrl.SelectedItem = NastaveniTabItem;
                        // The tab handler is called directly with null sender and arguments, so it
                        // has to accept nulls for both.
                        mainTabControl_SelectionChanged(null, null);
                    }
            }
        }
        #endregion
    }
}
