using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using System;
using System.Windows;
using System.Windows.Controls;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;
#if AplKalkulacky
using KalkulackyFabric.Properties;
#else
using SetupSoftware.Properties;
#endif

namespace SetupSoftware.Konfiguraceux
{
    /// <summary>
    /// Interaction logic for WindowParSTR.xaml
    /// </summary>
    public sealed partial class WindowParSTR : Window
    {
        #region Načtení DataObjektu
        private void NactiObjektKoef1(KOEFPREPDATA Prepdata)
        {
            hcu = Prepdata;
            NactiJednotky();

            // Generické data jakéhokoliv parametru
            hnu.Header = Prepdata.Nazev + Properties.Settings.Default.Mezera2 + Prepdata.Oznaceni;

            hoj.Text = Prepdata.Nazev;
            hol.Text = Prepdata.Oznaceni;

            // KOEFPREP
            hvw.Text = Prepdata.NahradniTlak.ToString();
            hvz.Text = Prepdata.NahradniTeplota.ToString();
            hwc.Text = Prepdata.NahradniKompresibilita.ToString();
            hpu.SelectedIndex = (int)Prepdata.Desetiny;
            hvy.Items.Clear();
            hvv.Items.Clear();
            hvu.Visibility = Visibility.Visible;
            if (hcb.DruhPripojeni == DRUHPRIPOJENI.Sxx)
            {
                hch.Items.Clear();
                NaplnNastavComboVazby(hch, 0, (OBJEKTDATA)Prepdata, false);
                ListBoxFillFsFzWithoutKomb(hvv);
                ListBoxFillFsFzWithoutKomb(hvy);
            }
            else
            {
                ComboBoxItem n2 = new ComboBoxItem();
                n2.Content = Properties.Settings.Default.VypoctyZpusobyOzn1;
                n2.Tag = null;
                hvv.Items.Add(n2);

                ComboBoxItem n3 = new ComboBoxItem();
                n3.Content = Properties.Settings.Default.VypoctyZpusobyOzn1;
                n3.Tag = null;
                hvy.Items.Add(n3);

                foreach (OBJEKTDATA Param in hcc.ListOfAll(x => (x.Typ == TYP.ULTRAZPETN || x.Typ == TYP.ULTRAHLAVA)))
                {
                    ComboBoxItem Polozka = new ComboBoxItem();
                    Polozka.Content = ((OBJEKTCISLODATA)Param.OwnerTreeNodeStructure.Nodes[0].Tag).Oznaceni;
                    Polozka.Tag = Param.OwnerTreeNodeStructure.Nodes[0].Tag;
                    if (Param.Typ == TYP.ULTRAZPETN)
                    {
                        hvv.Items.Add(Polozka);
                    }
                    else
                    {
                        hvy.Items.Add(Polozka);
                    }
                }
                if (hcb.vyberVlaStrKomport(hcc) != null)
                {
                    OBJEKTCISLODATA Obj_f = (OBJEKTCISLODATA)hcb.vyberVlaStrKomport(hcc);
                    ComboBoxItem Polozka = new ComboBoxItem();
                    Polozka.Content = Obj_f.Oznaceni;
                    Polozka.Tag = Obj_f;
                    hvy.Items.Add(Polozka);
                }

                if (hcb.SelectCD(hcc, DRUHCD.Tlak) != null)
                {
                    OBJEKTCISLODATA Obj_f = (OBJEKTCISLODATA)hcb.SelectCD(hcc, DRUHCD.Tlak);
                    ComboBoxItem Polozka = new ComboBoxItem();
                    Polozka.Content = Obj_f.Oznaceni;
                    Polozka.Tag = Obj_f;
                    hvv.Items.Add(Polozka);
                }

                if (hcb.SelectCD(hcc, DRUHCD.Teplota) != null)
                {
                    OBJEKTCISLODATA Obj_f = (OBJEKTCISLODATA)hcb.SelectCD(hcc, DRUHCD.Teplota);
                    ComboBoxItem Polozka = new ComboBoxItem();
                    Polozka.Content = Obj_f.Oznaceni;
                    Polozka.Tag = Obj_f;
                    hvy.Items.Add(Polozka);
                }
            }
            if (!Prepdata.ModVypoctuKompres) hwb.SelectedIndex = 0;
            else hwb.SelectedIndex = 1;
            if (!Prepdata.ModVypoctuTeploty) hvy.SelectedIndex = 0;
            else
            {
                for (int i = 0; i < hvy.Items.Count; i++)
                {
                    if (((ComboBoxItem)hvy.Items[i]).Tag != null &&
                        ((OBJEKTDATA)(OBJEKTCISLODATA)((ComboBoxItem)hvy.Items[i]).Tag).Typ == Prepdata.AdresaDatTeploty.Typ &&
                        (((OBJEKTCISLODATA)((ComboBoxItem)hvy.Items[i]).Tag).Cislo == Prepdata.AdresaDatTeploty.Cislo))
                    {
                        hvy.SelectedIndex = i;
                        break;
                    }
                }
            }
            if (!Prepdata.ModVypoctuTlaku) hvv.SelectedIndex = 0;
            else
            {
                for (int i = 0; i < hvv.Items.Count; i++)
                {
                    if (((ComboBoxItem)hvv.Items[i]).Tag != null &&
                        ((OBJEKTDATA)(OBJEKTCISLODATA)((ComboBoxItem)hvv.Items[i]).Tag).Typ == Prepdata.AdresaDatTlaku.Typ &&
                        (((OBJEKTCISLODATA)((ComboBoxItem)hvv.Items[i]).Tag).Cislo == Prepdata.AdresaDatTlaku.Cislo))
                    {
                        hvv.SelectedIndex = i;
                        break;
                    }
                }
            }
            AktualizujVyberKoeficientu(hvv);
            AktualizujVyberKoeficientu(hvy);
            if (hcc.VlastnostiParametru.JeBarometrickyTlak)
            {
                hvs.Visibility = Visibility.Visible;
                if (Prepdata.ModPouzitiBarRef) hvt.IsChecked = true;
                else hvt.IsChecked = false;
            }
            NactiKoefPouziteObjekty();
        }

        void NactiObjektTimer(int kanal)
        {
            if (kanal == 1)
            {
                if (hcj[8] == null || hcj[4] == null || hcj[6] == null)
                {
                    hwh.Visibility = Visibility.Collapsed;
                    hnu.Header = Properties.Settings.Default.NenalezlZarizeni;
                }
                else
                {
                    hwh.Visibility = Visibility.Visible;
                    hnu.Header = ((TextBlock)((Button)((StackPanel)hfh.Content).Children[1]).Content).Text;
                    hcl = ((ZARIZENIDATA)hcj[8].Tag.OwnerTreeNodeStructure.Parent.Tag).NejmensiPerioda;
                    hcn = ((ZARIZENIDATA)hcj[4].Tag.OwnerTreeNodeStructure.Parent.Tag).NejmensiPerioda;
                    hcp = ((ZARIZENIDATA)hcj[6].Tag.OwnerTreeNodeStructure.Parent.Tag).NejmensiPerioda;

                    hwn.Text = hcl.ToString();
                    hwj.Text = hcn.ToString();
                    hwl.Text = hcp.ToString();
                }

            }
            if (hcg && kanal == 2)
            {
                if (hcj[9] == null || hcj[5] == null || hcj[7] == null)
                {
                    hwh.Visibility = Visibility.Collapsed;
                    hnu.Header = Properties.Settings.Default.NenalezlZarizeni;
                }
                else
                {
                    hwh.Visibility = Visibility.Visible;
                    hnu.Header = ((TextBlock)((Button)((StackPanel)hfh.Content).Children[1]).Content).Text;
                    hcm = ((ZARIZENIDATA)hcj[9].Tag.OwnerTreeNodeStructure.Parent.Tag).NejmensiPerioda;
                    hco = ((ZARIZENIDATA)hcj[5].Tag.OwnerTreeNodeStructure.Parent.Tag).NejmensiPerioda;
                    hcq = ((ZARIZENIDATA)hcj[7].Tag.OwnerTreeNodeStructure.Parent.Tag).NejmensiPerioda;

                    hwn.Text = hcm.ToString();
                    hwj.Text = hco.ToString();
                    hwl.Text = hcq.ToString();
                }
            }

            hnt.Content = Properties.Settings.Default.Sys;
            if (hcg && (hcj[8] == null || hcj[9] == null))
            {
                hwh.Visibility = Visibility.Collapsed;
                hnu.Header = Properties.Settings.Default.NenalezlZarizeni;
            }
        }

        void NactiObjektBINAR(BINARDATA Bindata)
        {
            if ((EntityFabric)Bindata != null)
            {
                hcu = Bindata;
                NactiJednotky();
                // Generické data jakéhokoliv parametru
                hnu.Header = ((OBJEKTCISLODATA)Bindata).Nazev + Properties.Settings.Default.Mezera2 + ((OBJEKTCISLODATA)Bindata).Oznaceni;
                hoj.Text = ((OBJEKTCISLODATA)Bindata).Nazev;
                hol.Text = ((OBJEKTCISLODATA)Bindata).Oznaceni;
                hou.Items.Clear();
                if (((OBJEKTDATA)Bindata).Typ == TYP.BINAR1)
                {
                    for (int i = 0; i < DejVlastnostiZarizeni(((OBJEKTDATA)Bindata).OwnerTreeNodeStructure.Parent.Tag.Typ).PocetBinVstup; i++)
                    {
                        ComboBoxItem n = new ComboBoxItem();
                        if (hcb.jsmeVKmenuParamPO2(hcc) && ((VELICINADATA)Bindata).Vstup > 3)
                        {
                            hos.Visibility = Visibility.Collapsed;
                        }
                        if ((hcb.jsmeVKmenuParamPO1(hcc) || hcb.jsmeVKmenuParamPO3(hcc)) && ((VELICINADATA)Bindata).Vstup > 4)
                        {
                            hos.Visibility = Visibility.Collapsed;
                        }
                        if (hcb.jsmeVKmenuParamPO0(hcc))
                        {
                            hos.Visibility = Visibility.Collapsed;
                            n.Content = DejPopisVstupu(DejDruhVstupu(2), ((OBJEKTDATA)Bindata).OwnerTreeNodeStructure).Predpona + (i + 2);
                            n.Tag = i + 1;
                        }

                        else
                        {
                            n.Content = DejPopisVstupu(DejDruhVstupu(2), ((OBJEKTDATA)Bindata).OwnerTreeNodeStructure).Predpona + (i + 1);
                            n.Tag = i;
                        }

                        hou.Items.Add(n);
                    }
                }
                if (((OBJEKTDATA)Bindata).Typ == TYP.BINAR2)
                {
                    for (int i = 0; i < DejVlastnostiZarizeni(((OBJEKTDATA)Bindata).OwnerTreeNodeStructure.Parent.Tag.Typ).PocetBinVystup; i++)
                    {
                        ComboBoxItem n = new ComboBoxItem();
                        n.Content = DejPopisVstupu(DejDruhVstupu(5), ((OBJEKTDATA)Bindata).OwnerTreeNodeStructure).Predpona + (i + 1);
                        n.Tag = i;
                        hou.Items.Add(n);
                    }

                    NaplnBinVystup(Bindata);
                    NastavComboBin();
                }

                hou.SelectedIndex = ((VELICINADATA)Bindata).Vstup;

                // výjimka pro Kontrola Digin
                if (((OBJEKTDATA)Bindata).Typ == TYP.BINAR1 && hcb.jsmeVKmenuParamPO0(hcc))
                {
                    hou.SelectedIndex = ((VELICINADATA)Bindata).Vstup - 1;
                }

                for (int i = 0; i < hwp.Items.Count; i++)
                {
                    // Převod hodnoty Bit_Aktivni na vhodný index
                    if ((Int32)((ComboBoxItem)hwp.Items[i]).Tag == Convert.ToInt32(((VELICINADATA)Bindata).Bit_Aktivni))
                    {
                        hwp.SelectedIndex = i;
                        break;
                    }
                    else hwp.SelectedIndex = -1;
                }

                // Určení aktivní hodnoty
                NaplnBinAktivHodnotou(Bindata);

                hwv.Text = ((VELICINABINDATA)Bindata).CasTrvani.ToString();
                if (JeCisloZarizeni3CH())
                {
                    hos.Visibility = Visibility.Collapsed;
                }
            }
        }

        void NactiObjektFLOAT(ANALOGDATA Analogdata)
        {
            if ((EntityFabric)Analogdata != null)
            {
                hcu = Analogdata;
                NactiJednotky();
                hnu.Header = ((OBJEKTCISLODATA)Analogdata).Nazev + Properties.Settings.Default.Mezera2 + ((OBJEKTCISLODATA)Analogdata).Oznaceni;
                hoj.Text = ((OBJEKTCISLODATA)Analogdata).Nazev;
                hol.Text = ((OBJEKTCISLODATA)Analogdata).Oznaceni;
                hpu.SelectedIndex = (int)((VELICINAJEDNDESETINYDATA)Analogdata).Desetiny;

                // Nastavení vstupních dat.
                hou.Items.Clear();
                if (((OBJEKTDATA)Analogdata).Typ == TYP.FLOAT1 || ((OBJEKTDATA)Analogdata).Typ == TYP.FLOAT14)
                {
                    ikj.Visibility = Visibility.Visible;
                    ijh.Visibility = Visibility.Visible;
                    for (int i = 0; i < DejVlastnostiZarizeni(((OBJEKTDATA)Analogdata).OwnerTreeNodeStructure.Parent.Tag.Typ).PocetAnalVstup; i++)
                    {
                        ComboBoxItem n = new ComboBoxItem();
                        if (hcb.JeZarizeniTypuMin((ZARIZENIDATA)((OBJEKTDATA)Analogdata).OwnerTreeNodeStructure.Parent.Tag))
                        {
                            n.Content = (i + 1);
                            hos.Visibility = Visibility.Collapsed;
                            hdi = true;
                        }
                        else
                        {
                            n.Content = DejPopisVstupu(DejDruhVstupu(3), ((OBJEKTDATA)Analogdata).OwnerTreeNodeStructure).Predpona + (i + 1);
                            hos.Visibility = Visibility.Visible;
                            hdi = false;
                        }
                        n.Tag = i;
                        hou.Items.Add(n);
                    }
                }
                if (((OBJEKTDATA)Analogdata).Typ == TYP.ANALOG2)
                {
                    for (int i = 0; i < DejVlastnostiZarizeni(((OBJEKTDATA)Analogdata).OwnerTreeNodeStructure.Parent.Tag.Typ).PocetAnalVystup; i++)
                    {
                        ComboBoxItem n = new ComboBoxItem();
                        n.Content = DejPopisVstupu(DejDruhVstupu(6), ((OBJEKTDATA)Analogdata).OwnerTreeNodeStructure).Predpona + (i + 1);
                        hos.Visibility = Visibility.Visible;
                        n.Tag = i;
                        hou.Items.Add(n);
                    }
                    PripravAnalogVystup();
                    NaplnBinVystup(Analogdata);
                    NastavComboBin();
                }
                hou.SelectedIndex = ((VELICINADATA)Analogdata).Vstup;

                // Nastavit limity a rozsahy
                htx.Text = String.Format("{0:0.##}", Analogdata.MinMericiRozsah);
                hty.Text = String.Format("{0:0.##}", Analogdata.MaxMericiRozsah);

                // Nastavit jednotky
                htv.Items.Clear();
                Byte typJednotky = 0;
                if (((OBJEKTDATA)Analogdata).OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.ULTRAZPETN)
                {
                    typJednotky = 2;
                    hul.SelectedIndex = (int)((DISPLAYDATA)((OBJEKTDATA)Analogdata).OwnerTreeNodeStructure.Parent.Tag).Adresa;
                    htu.IsEnabled = true;
                    hue.Visibility = Visibility.Visible;
                    huf.Text = Analogdata.Bit_TlakABS ? Properties.Settings.Default.OznaceniAbsTlak : Properties.Settings.Default.OznaceniTlakPretlakem;
                }
                if (((OBJEKTDATA)Analogdata).OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.ULTRAHLAVA)
                {
                    typJednotky = 32;
                    hul.SelectedIndex = (int)((DISPLAYDATA)((OBJEKTDATA)Analogdata).OwnerTreeNodeStructure.Parent.Tag).Adresa;
                    htu.IsEnabled = true;
                }
                htu.IsEnabled = typJednotky != 0;
                hua.Text = ((VELICINADIGITFLOATDATA)Analogdata).Digit.ToString();
                hub.Text = Analogdata.Offset.ToString();
                if (typJednotky == 0)
                {
                    typJednotky = (Byte)((byte)Analogdata.TypJednotky / 16 * 16);
                    if (typJednotky < 32)
                    {
                        typJednotky = 2;
                    }
                }
                if (((OBJEKTDATA)Analogdata).OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.Komunikacni_kanal
                    || ((OBJEKTDATA)Analogdata).OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.ULTRAHLAVA
                    || ((OBJEKTDATA)Analogdata).OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.ULTRAZPETN)
                {
                    if ((byte)Analogdata.TypJednotky != 255)
                    {
                        NodeIndex_Format_Pres_Typjed(htv, typJednotky, Analogdata.TypJednotky);
                    }
                }
                else
                {
                    NodeIndex_Format_Pres(htv, Analogdata.TypJednotky);
                }

                if (JeCisloZarizeni3CH())
                {
                    hos.Visibility = Visibility.Collapsed;
                    ibf.Visibility = Visibility.Collapsed;
                    hug.Visibility = Visibility.Visible;
                    huh.IsChecked = Analogdata.Bit_PrumerBezNul;
                }
                if ((((OBJEKTDATA)Analogdata).Parent.Typ == TYP.ULTRAHLAVA) || (((OBJEKTDATA)Analogdata).Parent.Typ == TYP.ULTRAZPETN))
                {
                    hun.Text = String.Format(Properties.Settings.Default.TlakElGasVyrobniCislo, ((TLAKELGASDATA)((OBJEKTDATA)Analogdata).Parent).VyrobniCislo);
                }
                else
                {
                    iji.Visibility = Visibility.Collapsed;
                    ijk.Visibility = Visibility.Collapsed;
                }

                // Speciální stav pokud se jedná o kanál, který determinuje vstup posledního bloku.
                if ((EntityFabric)(OBJEKTDATA)hcb.DejPosledniBlok(hcc) == (EntityFabric)Analogdata)
                {
                    NactiPosledniBlok(Analogdata);
                }
            }
        }
        #endregion

    }
}
