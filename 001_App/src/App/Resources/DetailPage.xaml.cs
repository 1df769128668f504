using a;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.Resources
{
    public sealed partial class DetailPage : Window
    {
        /// <summary>
        /// Shared click handler for the toggle buttons heg through hep. It first collapses every
        /// section panel and shows her. Then the branch whose button is both checked and the sender
        /// sets hcb.jlf, calls iro, rechecks its own button and shows its own panel. That branch
        /// also restores the selection or sub-view stored on hct. Each branch compares against
        /// sender, so at most one branch runs per click, even if other buttons are still checked.
        /// </summary>
        private void ilr(object sender, RoutedEventArgs args)
        {
            ((ToggleButton)sender).IsChecked = new bool?(true);
            // Reset step: all panels are hidden and her is shown, and each branch re-shows only
            // what it needs. hes is not part of this reset, so it keeps whatever state the
            // previous branch left it in unless the current branch sets it.
            het.Visibility = Visibility.Collapsed;
            hfk.Visibility = Visibility.Collapsed;
            hfw.Visibility = Visibility.Collapsed;
            hgs.Visibility = Visibility.Collapsed;
            hgz.Visibility = Visibility.Collapsed;
            hha.Visibility = Visibility.Collapsed;
            hhz.Visibility = Visibility.Collapsed;
            hig.Visibility = Visibility.Collapsed;
            hir.Visibility = Visibility.Collapsed;
            hie.Visibility = Visibility.Collapsed;
            hnp.Visibility = Visibility.Collapsed;
            hnt.Visibility = Visibility.Collapsed;
            her.Visibility = Visibility.Visible;
            hjh.Visibility = Visibility.Collapsed;
            hnw.Visibility = Visibility.Collapsed;
            // Pattern repeated for every section: the button must be checked and must be the
            // object that raised the event.
            bool flag = heg.IsChecked == true && sender == heg;
            if (flag)
            {
                // hnp gets no top margin here, while the LogBooks branch gives it a top margin of
                // 10, so hnp's position depends on which of those two sections was opened last.
                hnp.Margin = new Thickness(0.0, 0.0, 0.0, 0.0);
                hcb.jlf = e.ai.Info;
                // Every branch sets hcb.jlf before calling iro and rechecks its own button after
                // iro, so the clicked button ends up checked whatever iro changes.
                iro();
                heg.IsChecked = new bool?(true);
                isc();
                // hcu is cast to OBJEKTDATA here, so this branch throws InvalidCastException if
                // hcu holds another type.
                isb((OBJEKTDATA)hcu);
                // In this section the her panel shown by the reset is swapped for hjh.
                her.Visibility = Visibility.Collapsed;
                hjh.Visibility = Visibility.Visible;
            }
            bool flag2 = heh.IsChecked == true && sender == heh;
            if (flag2)
            {
                hcb.jlf = e.ai.Report;
                iro();
                heh.IsChecked = new bool?(true);
                het.Visibility = Visibility.Visible;
                hes.Visibility = Visibility.Visible;
                // The Report section replays the handler ilw with the stored hct.jdn as sender,
                // but only when one was stored, and it passes on the current args.
                bool flag3 = hct.jdn != null;
                if (flag3)
                {
                    ilw(hct.jdn, args);
                }
            }
            bool flag4 = hei.IsChecked == true && sender == hei;
            if (flag4)
            {
                hfu.Visibility = Visibility.Visible;
                hfv.Visibility = Visibility.Visible;
                hcb.jlf = e.ai.Systems;
                iro();
                hei.IsChecked = new bool?(true);
                hfk.Visibility = Visibility.Visible;
                imk();
                hes.Visibility = Visibility.Collapsed;
                // hcw is pointed at the active section's list: hfn for Systems, hgf for IONs, hic
                // for Values and hii for Expanders.
                hcw = hfn;
                // A stored index of -1 in hct.jdv means nothing was selected, so hnp stays hidden.
                // Otherwise hnp is shown and enabled.
                bool flag5 = hct.jdv == -1;
                if (flag5)
                {
                    hnp.Visibility = Visibility.Collapsed;
                }
                else
                {
                    hnp.Visibility = Visibility.Visible;
                    hnp.IsEnabled = true;
                }
                hfn.SelectedIndex = hct.jdv;
                bool flag6 = hfn.SelectedIndex != -1;
                if (flag6)
                {
                    // SelectedItem is set again from the restored index so that both properties
                    // point at the same entry.
                    hfn.SelectedItem = hfn.Items[hfn.SelectedIndex];
                }
                iqj();
                iqu();
                // When hfn is empty, the placeholder hfo replaces it and the five action buttons
                // are disabled. This overrides the hnp visibility chosen from hct.jdv above.
                bool flag7 = hfn.Items.Count == 0;
                if (flag7)
                {
                    hnp.Visibility = Visibility.Collapsed;
                    hfo.Visibility = Visibility.Visible;
                    hfn.Visibility = Visibility.Collapsed;
                    hfq.IsEnabled = false;
                    hfr.IsEnabled = false;
                    hfs.IsEnabled = false;
                    hft.IsEnabled = false;
                    hfu.IsEnabled = false;
                }
                else
                {
                    hfo.Visibility = Visibility.Collapsed;
                    hfn.Visibility = Visibility.Visible;
                    hfq.IsEnabled = true;
                    hfr.IsEnabled = true;
                    hfs.IsEnabled = true;
                    hft.IsEnabled = true;
                    hfu.IsEnabled = true;
                }
                // hfv's enabled state comes from iwp regardless of the item count. After that,
                // IsTypeD on hcc can hide hfu and hfv entirely.
                hfv.IsEnabled = iwp();
                bool value = hcb.IsTypeD(hcc);
                if (value)
                {
                    hfu.Visibility = Visibility.Collapsed;
                    hfv.Visibility = Visibility.Collapsed;
                }
                // ipl is called with hfn as sender and null args, after the selection and button
                // states are already set.
                ipl(hfn, null);
            }
            bool flag8 = hej.IsChecked == true && sender == hej;
            if (flag8)
            {
                hcb.jlf = e.ai.IONs;
                iro();
                hej.IsChecked = new bool?(true);
                hfw.Visibility = Visibility.Visible;
                hcw = hgf;
                // hct.jdy picks which sub-filter (hfy, hfz, hga, hgb, hgc or hgd) is replayed
                // through imb, and each has its own stored index (jec through jeh). For example,
                // jdy = 3 calls imb(hga) and restores hgf.SelectedIndex from hct.jee. For a jdy
                // outside 1–6 no block runs and hnp stays collapsed from the reset.
                bool flag9 = hct.jdy == 1;
                if (flag9)
                {
                    imb(hfy, null);
                    hgf.SelectedIndex = hct.jec;
                    bool flag10 = hgf.SelectedIndex != -1;
                    if (flag10)
                    {
                        hgf.SelectedItem = hgf.Items[hgf.SelectedIndex];
                    }
                    bool flag11 = hct.jec == -1;
                    if (flag11)
                    {
                        hnp.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        hnp.Visibility = Visibility.Visible;
                        hnp.IsEnabled = true;
                    }
                }
                bool flag12 = hct.jdy == 2;
                if (flag12)
                {
                    imb(hfz, null);
                    hgf.SelectedIndex = hct.jed;
                    bool flag13 = hgf.SelectedIndex != -1;
                    if (flag13)
                    {
                        hgf.SelectedItem = hgf.Items[hgf.SelectedIndex];
                    }
                    bool flag14 = hct.jed == -1;
                    if (flag14)
                    {
                        hnp.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        hnp.Visibility = Visibility.Visible;
                        hnp.IsEnabled = true;
                    }
                }
                bool flag15 = hct.jdy == 3;
                if (flag15)
                {
                    imb(hga, null);
                    hgf.SelectedIndex = hct.jee;
                    bool flag16 = hgf.SelectedIndex != -1;
                    if (flag16)
                    {
                        hgf.SelectedItem = hgf.Items[hgf.SelectedIndex];
                    }
                    bool flag17 = hct.jee == -1;
                    if (flag17)
                    {
                        hnp.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        hnp.Visibility = Visibility.Visible;
                        hnp.IsEnabled = true;
                    }
                }
                bool flag18 = hct.jdy == 4;
                if (flag18)
                {
                    imb(hgb, null);
                    hgf.SelectedIndex = hct.jef;
                    bool flag19 = hgf.SelectedIndex != -1;
                    if (flag19)
                    {
                        hgf.SelectedItem = hgf.Items[hgf.SelectedIndex];
                    }
                    bool flag20 = hct.jef == -1;
                    if (flag20)
                    {
                        hnp.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        hnp.Visibility = Visibility.Visible;
                        hnp.IsEnabled = true;
                    }
                }
                bool flag21 = hct.jdy == 5;
                if (flag21)
                {
                    imb(hgc, null);
                    hgf.SelectedIndex = hct.jeg;
                    bool flag22 = hgf.SelectedIndex != -1;
                    if (flag22)
                    {
                        hgf.SelectedItem = hgf.Items[hgf.SelectedIndex];
                    }
                    bool flag23 = hct.jeg == -1;
                    if (flag23)
                    {
                        hnp.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        hnp.Visibility = Visibility.Visible;
                        hnp.IsEnabled = true;
                    }
                }
                bool flag24 = hct.jdy == 6;
                if (flag24)
                {
                    imb(hgd, null);
                    hgf.SelectedIndex = hct.jeh;
                    bool flag25 = hgf.SelectedIndex != -1;
                    if (flag25)
                    {
                        hgf.SelectedItem = hgf.Items[hgf.SelectedIndex];
                    }
                    bool flag26 = hct.jeh == -1;
                    if (flag26)
                    {
                        hnp.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        hnp.Visibility = Visibility.Visible;
                        hnp.IsEnabled = true;
                    }
                }
                // ipm runs once for hgf after whichever sub-filter block ran, including when none
                // did.
                ipm(hgf, null);
            }
            bool flag27 = hek.IsChecked == true && sender == hek;
            if (flag27)
            {
                // LogBooks places hnp 10 units lower than the Info section does.
                hnp.Margin = new Thickness(0.0, 10.0, 0.0, 0.0);
                hcb.jlf = e.ai.LogBooks;
                // The stored hct.jdp is replayed through ima before hcb.jru receives this window
                // and before iro runs.
                bool flag28 = hct.jdp != null;
                if (flag28)
                {
                    ima(hct.jdp, null);
                }
                hcb.jru(this);
                iro();
                hek.IsChecked = new bool?(true);
                hgs.Visibility = Visibility.Visible;
                ixy();
            }
            bool flag29 = hel.IsChecked == true && sender == hel;
            if (flag29)
            {
                hcb.jlf = e.ai.DI_DO;
                iro();
                hel.IsChecked = new bool?(true);
                hgz.Visibility = Visibility.Visible;
            }
            bool flag30 = hem.IsChecked == true && sender == hem;
            if (flag30)
            {
                hcb.jlf = e.ai.Value;
                iro();
                hem.IsChecked = new bool?(true);
                hha.Visibility = Visibility.Visible;
                // ivu runs before the stored hct.jdq is replayed through imc.
                ivu();
                bool flag31 = hct.jdq != null;
                if (flag31)
                {
                    imc(hct.jdq, null);
                }
            }
            bool flag32 = hen.IsChecked == true && sender == hen;
            if (flag32)
            {
                hcb.jlf = e.ai.Values;
                iro();
                hen.IsChecked = new bool?(true);
                hhz.Visibility = Visibility.Visible;
                // The Values section always starts on hia: it checks hia and sets hct.jdz to 1
                // just before the test, so imd(hia) runs on each Values click.
                hia.IsChecked = new bool?(true);
                hct.jdz = 1;
                hcw = hic;
                bool flag33 = hct.jdz == 1;
                if (flag33)
                {
                    imd(hia, null);
                }
            }
            bool flag34 = heo.IsChecked == true && sender == heo;
            if (flag34)
            {
                hcb.jlf = e.ai.Expanders;
                iro();
                heo.IsChecked = new bool?(true);
                hig.Visibility = Visibility.Visible;
                // hik is shown, while hnp, hij and hii stay hidden until imt has been given hii
                // and the item count below decides which of hij and hii appears.
                hik.Visibility = Visibility.Visible;
                hnp.Visibility = Visibility.Collapsed;
                hij.Visibility = Visibility.Collapsed;
                hii.Visibility = Visibility.Collapsed;
                hcw = hii;
                imt(hii);
                hes.Visibility = Visibility.Collapsed;
                // The empty case mirrors the Systems section: the placeholder hij is shown and the
                // five action buttons hil through hip are disabled.
                bool flag35 = hii.Items.Count == 0;
                if (flag35)
                {
                    hnp.Visibility = Visibility.Collapsed;
                    hij.Visibility = Visibility.Visible;
                    hii.Visibility = Visibility.Collapsed;
                    hil.IsEnabled = false;
                    him.IsEnabled = false;
                    hin.IsEnabled = false;
                    hio.IsEnabled = false;
                    hip.IsEnabled = false;
                }
                else
                {
                    hnp.Visibility = Visibility.Visible;
                    hij.Visibility = Visibility.Collapsed;
                    hii.Visibility = Visibility.Visible;
                    hil.IsEnabled = true;
                    him.IsEnabled = true;
                    hin.IsEnabled = true;
                    hio.IsEnabled = true;
                    hip.IsEnabled = true;
                }
                // The selection restored from hct.jea is set after visibility is decided, so it
                // applies even when hii is hidden.
                hii.SelectedIndex = hct.jea;
            }
            bool flag36 = hep.IsChecked == true && sender == hep;
            if (flag36)
            {
                hcb.jlf = e.ai.Diagnoza;
                iro();
                hep.IsChecked = new bool?(true);
                hir.Visibility = Visibility.Visible;
                iqj();
                // IsTypeC on hcc hides hjf for this section.
                bool value2 = hcb.IsTypeC(hcc);
                if (value2)
                {
                    hjf.Visibility = Visibility.Collapsed;
                }
                // hct.jdt holds one of the eight sub-buttons (his through hje) and is compared by
                // reference, so at most one of these ime replays runs. Only the hje case also sets
                // hnp from hct.jeb. In the other cases hnp keeps the state left by the reset and
                // by ime.
                bool flag37 = hct.jdt == his;
                if (flag37)
                {
                    ime(his, null);
                }
                bool flag38 = hct.jdt == hit;
                if (flag38)
                {
                    ime(hit, null);
                }
                bool flag39 = hct.jdt == hiu;
                if (flag39)
                {
                    ime(hiu, null);
                }
                bool flag40 = hct.jdt == hiw;
                if (flag40)
                {
                    ime(hiw, null);
                }
                bool flag41 = hct.jdt == hiy;
                if (flag41)
                {
                    ime(hiy, null);
                }
                bool flag42 = hct.jdt == hja;
                if (flag42)
                {
                    ime(hja, null);
                }
                bool flag43 = hct.jdt == hjc;
                if (flag43)
                {
                    ime(hjc, null);
                }
                bool flag44 = hct.jdt == hje;
                if (flag44)
                {
                    ime(hje, null);
                    bool flag45 = hct.jeb == -1;
                    if (flag45)
                    {
                        hnp.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        hnp.Visibility = Visibility.Visible;
                        hnp.IsEnabled = true;
                    }
                }
            }
            // iqh(hii) runs after every click, whichever branch ran, and also when none matched.
            iqh(hii);
        }

        /// <summary>
        /// For each combo box in hcz, selects the item whose integer Tag equals the period held by
        /// the combo's own Tag object. hcz[0] and hcz[1] must carry SYSTEMDATA tags, matched
        /// against NejmensiPerioda and PeriodaArchivu. The rest are matched by tag type. The break
        /// keeps the first match, and when no item matches, SelectedIndex is left as it was. Every
        /// item must be a ComboBoxItem whose Tag is a boxed int; otherwise the as-cast yields null
        /// or the unboxing throws.
        /// </summary>
        private void SelectStoredPeriods()
        {
            for (int i = 0; i < hcz[0].Items.Count; i++)
            {
                bool flag = (int)(hcz[0].Items[i] as ComboBoxItem).Tag == ((SYSTEMDATA)hcz[0].Tag).NejmensiPerioda;
                if (flag)
                {
                    hcz[0].SelectedIndex = i;
                    break;
                }
            }
            for (int j = 0; j < hcz[1].Items.Count; j++)
            {
                bool flag2 = (int)(hcz[1].Items[j] as ComboBoxItem).Tag == ((SYSTEMDATA)hcz[1].Tag).PeriodaArchivu;
                if (flag2)
                {
                    hcz[1].SelectedIndex = j;
                    break;
                }
            }
            for (int k = 0; k < hcz.Count; k++)
            {
                // Combo boxes whose Tag is ZARIZENIDATA are matched against NejmensiPerioda.
                // Entries with a null Tag or another type are skipped.
                bool flag3 = hcz[k].Tag != null && hcz[k].Tag is ZARIZENIDATA;
                if (flag3)
                {
                    for (int l = 0; l < hcz[k].Items.Count; l++)
                    {
                        bool flag4 = (int)(hcz[k].Items[l] as ComboBoxItem).Tag == ((ZARIZENIDATA)hcz[k].Tag).NejmensiPerioda;
                        if (flag4)
                        {
                            hcz[k].SelectedIndex = l;
                            break;
                        }
                    }
                }
            }
            for (int m = 0; m < hcz.Count; m++)
            {
                // Tags that pass the VELICINADATA test are read through CITACDATA as
                // CITACPERIODAMERENIDATA, so such a tag must also be of that type or the cast
                // throws.
                bool flag5 = hcz[m].Tag != null && hcz[m].Tag is VELICINADATA;
                if (flag5)
                {
                    for (int n = 0; n < hcz[m].Items.Count; n++)
                    {
                        bool flag6 = (int)(hcz[m].Items[n] as ComboBoxItem).Tag == ((CITACPERIODAMERENIDATA)((CITACDATA)hcz[m].Tag)).PeriodaMereni;
                        if (flag6)
                        {
                            hcz[m].SelectedIndex = n;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the lowest address from 1 to 10 not yet used by an expander on the given port.
        /// Only direct children of hcc.Nodes[0] whose Tag.Typ is expander1 or expander2 are
        /// scanned. Example: if expanders on this port use addresses 1, 2 and 4, Except leaves 3,
        /// 5, 6, 7, 8, 9, 10 and the method returns 3.
        /// </summary>
        private byte FindFreeExpanderAddress(ZARIZENIPORT port)
        {
            List<int> list = new List<int>();
            for (int i = 0; i < this.hcc.Nodes[0].Nodes.Count; i++)
            {
                // Devices of other types are ignored even if they sit on the same port, so their
                // addresses can still be handed out.
                bool flag = this.hcc.Nodes[0].Nodes[i].Tag.Typ == TYP.expander1 || this.hcc.Nodes[0].Nodes[i].Tag.Typ == TYP.expander2;
                if (flag)
                {
                    bool value = ((ZARIZENIDATA)(object)this.hcc.Nodes[0].Nodes[i].Tag).Bit_PORT == port;
                    if (value)
                    {
                        // The address is read from the node's Tag through TLAKELGASDATA and then
                        // DISPLAYDATA, so an expander's Tag must support both casts.
                        list.Add((int)((DISPLAYDATA)(TLAKELGASDATA)(object)this.hcc.Nodes[0].Nodes[i].Tag).Adresa);
                    }
                }
            }
            // Used addresses outside 1–10 and duplicates have no effect. If all ten are taken,
            // the result is 0.
            byte result = Convert.ToByte(Enumerable.Except<int>(Enumerable.Range(1, 10), list).FirstOrDefault<int>());
            return result;
        }
    }
}
