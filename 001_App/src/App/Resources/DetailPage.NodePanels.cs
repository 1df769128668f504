/*
 * Fills the detail area for the node selected in the tree hcc, but only while hcb.jma equals
 * e.z.Konfigurace. The single method isn first calls hcb.jxp and iqj and shows hnp. It then
 * switches on the Typ of the node's Tag: most cases call a layout method and a loader that gets
 * the Tag cast to the data class matching that Typ. After the switch, separate checks on the Tag's
 * class (ZARIZENIDATA, SYSTEMDATA, VELICINADATA, OBJEKTCISLODATA) show further fields, and a Tag
 * that passes several checks gets all of them. Finally the Tag is stored in hcu before iva and iwn
 * run.
 */
using a;
using System;
using System.Windows;
using System.Windows.Controls;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.Resources
{
    public sealed partial class DetailPage : Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        /// <summary>
        /// Runs in full or not at all: when the guard fails, no control changes and hcu keeps its
        /// previous value.
        /// </summary>
        void isn() {
            // The && operators are evaluated left to right, so hcc is checked for null before
            // SelectedNode is read, and SelectedNode before its Tag is used anywhere below.
            if (((((hcb.jma==e.z.Konfigurace)&&((hcc!=null)))&&((hcc.SelectedNode!=null))))) {
                // hcb.jxp receives the tree itself, and it runs before any control in this method
                // changes.
                hcb.jxp(hcc);
                // hnw is hidden for every node type here and shown again only in the SYSTEMDATA
                // block further down.
                hnw.Visibility = Visibility.Collapsed;
                iqj();
                hnp.Visibility = Visibility.Visible;
                hnp.IsEnabled = true;
                // This is the default header, and later steps can replace it: the
                // MENICHYB/TLAKELGAS case and the VELICINADATA block overwrite it.
                hnu.Header = hcc.SelectedNode.Text;
                // A Typ with no case here falls through without action, and the class-based blocks
                // after the switch still run for it.
                switch (hcc.SelectedNode.Tag.Typ) {
                    // For both types the same Tag is passed to two loaders, ine and then iye.
                    case TYP.CITAC:
                    case TYP.VLAKNOCIDLA:
                    iqn();
                    ine(((CITACDATA)(object)hcc.SelectedNode.Tag));
                    iye(((CITACDATA)(object)hcc.SelectedNode.Tag));
                    break;
                    // irg is the shared layout call for CITACKOR, CITACROZDIL(_PN),
                    // CITACTARIF(_PN), CITACNAHR, CITACPREPNAHR and PRUTOKPREPBEZ, and each of
                    // them has its own loader.
                    case TYP.CITACKOR:
                    irg();
                    inf(((CITACKORDATA)(object)hcc.SelectedNode.Tag));
                    break;
                    case TYP.CITACROZDIL:
                    case TYP.CITACROZDIL_PN:
                    irg();
                    ing(((CITACROZDILDATA)(object)hcc.SelectedNode.Tag));
                    break;
                    case TYP.CITACTARIF:
                    case TYP.CITACTARIF_PN:
                    irg();
                    inh(((CITACTARIFDATA)(object)hcc.SelectedNode.Tag));
                    break;
                    // BINAR and the MIMOPERIODABINAR types both load through inp with BINARDATA
                    // and differ only in their layout call, iqv versus iqx.
                    case TYP.BINAR:
                    iqv();
                    inp(((BINARDATA)(object)hcc.SelectedNode.Tag));
                    break;
                    // The same pattern holds for analog data: ANALOG uses iqw and the
                    // MIMOPERIODAANALOG types use iqz, and both go through inq.
                    case TYP.ANALOG:
                    iqw();
                    inq(((ANALOGDATA)(object)hcc.SelectedNode.Tag));
                    break;
                    case TYP.MIMOPERIODABINAR:
                    case TYP.MIMOPERIODABINAR_PN:
                    iqx();
                    inp(((BINARDATA)(object)hcc.SelectedNode.Tag));
                    break;
                    case TYP.IMPVYSTUP:
                    iqy();
                    ins(((IMPVYSTUPDATA)(object)hcc.SelectedNode.Tag));
                    break;
                    case TYP.MIMOPERIODAANALOG:
                    case TYP.MIMOPERIODAANALOG_PN:
                    iqz();
                    inq(((ANALOGDATA)(object)hcc.SelectedNode.Tag));
                    break;
                    case TYP.SETPOINT:
                    ira();
                    inu(((SETPOINTDATA)(object)hcc.SelectedNode.Tag));
                    break;
                    // For HWMODEM, icc is made visible directly, and iti runs only after imv has
                    // loaded the modem data.
                    case TYP.HWMODEM:
                    icc.Visibility = Visibility.Visible;
                    imv(((MODEMDATA)(object)hcc.SelectedNode.Tag));
                    iti();
                    break;
                    case TYP.CITACPREP:
                    iqo();
                    ink(((CITACPREPDATA)(object)hcc.SelectedNode.Tag));
                    break;
                    case TYP.KOEFPREP:
                    iqp();
                    inn(((KOEFPREPDATA)(object)hcc.SelectedNode.Tag));
                    break;
                    case TYP.ROVNICEPRO_VYPOCTU:
                    irb();
                    iny(((ROVNICEDATA)(object)hcc.SelectedNode.Tag));
                    break;
                    // ird takes three integer flags, and each type group passes its own set:
                    // KOMPRES types pass 1,1,0, VYHREVNOST passes 0,1,0 and ENERGIE types pass
                    // 1,1,1.
                    case TYP.KOMPRES:
                    case TYP.KOMPRES_PN:
                    case TYP.KOMPRES_VT:
                    ird(1, 1, 0);
                    iob(((KOMPRESDATA)(object)hcc.SelectedNode.Tag));
                    break;
                    case TYP.CITACNAHR:
                    irg();
                    ioc(((CITACNAHRDATA)(object)hcc.SelectedNode.Tag));
                    break;
                    case TYP.CITACPREPNAHR:
                    irg();
                    iod(((CITACPREPNAHRDATA)(object)hcc.SelectedNode.Tag));
                    break;
                    case TYP.VYHREVNOST:
                    ird(0, 1, 0);
                    ioe(((VYHREVNOSTDATA)(object)hcc.SelectedNode.Tag));
                    break;
                    case TYP.ENERGIE:
                    case TYP.ENERGIE_VT:
                    ird(1, 1, 1);
                    iof(((ENERGIEDATA)(object)hcc.SelectedNode.Tag));
                    break;
                    case TYP.PRUTOKPREP:
                    ire();
                    iog(((PRUTOKPREPDATA)(object)hcc.SelectedNode.Tag));
                    break;
                    case TYP.PRUTOK:
                    irf();
                    ioh(((PRUTOKDATA)(object)hcc.SelectedNode.Tag));
                    break;
                    // PRUTOKPREPBEZ uses the same data class as PRUTOKPREP, but it gets the irg
                    // layout and the ioi loader instead of ire and iog.
                    case TYP.PRUTOKPREPBEZ:
                    irg();
                    ioi(((PRUTOKPREPDATA)(object)hcc.SelectedNode.Tag));
                    break;
                    // These types only reveal ijh and iju, and no loader runs for them.
                    case TYP.NADRAZENATV:
                    case TYP.BINARFLAG:
                    case TYP.MIMOPERIODAČÍSLO:
                    case TYP.MIMOPERIODATEXT:
                    case TYP.MIMOPERIODAINT:
                    case TYP.MIMOPERIODAREAL:
                    case TYP.MIMOPERIODADATUM:
                    ijh.Visibility = Visibility.Visible;
                    iju.Visibility = Visibility.Visible;
                    break;
                    case TYP.OKNO:
                    irc();
                    inz(((OKNODATA)(object)hcc.SelectedNode.Tag));
                    break;
                    case TYP.DIAGNOSTIKA:
                    irh();
                    ioq(((DIAGNOSTIKADATA)(object)hcc.SelectedNode.Tag));
                    break;
                    // ixd receives the Typ itself, so one layout call serves the FTP, HTTP and
                    // DAESUNG client cases.
                    case TYP.FTPKLIENT:
                    ixd(hcc.SelectedNode.Tag.Typ);
                    ioj(((FTPKLIENTDATA)(object)hcc.SelectedNode.Tag));
                    break;
                    case TYP.HTTPKLIENT:
                    ixd(hcc.SelectedNode.Tag.Typ);
                    iok(((HTTPKLIENTDATA)(object)hcc.SelectedNode.Tag));
                    break;
                    case TYP.DAESUNGKLIENT:
                    ixd(hcc.SelectedNode.Tag.Typ);
                    iol(((DAESUNGKLIENTDATA)(object)hcc.SelectedNode.Tag));
                    break;
                    case TYP.DSFGKLIENT:
                    // The net effect is that iie stays visible only when hcx is true.
                    iie.Visibility = Visibility.Visible;
                    if ((!hcx)) {
                        iie.Visibility = Visibility.Collapsed;
                    }
                    ion(((DSFGKLIENTDATA)(object)hcc.SelectedNode.Tag));
                    break;
                    case TYP.NASTAVENICASU:
                    ihw.Visibility = Visibility.Visible;
                    iom(((SYNCHRCASUDATA)(object)hcc.SelectedNode.Tag));
                    break;
                    case TYP.VCAD_FIREYANEXIT:
                    case TYP.VCEL_FIREYANEXIT:
                    case TYP.ZCAD_FIREYANEXIT:
                    case TYP.ZCEL_FIREYANEXIT:
                    iri();
                    // ior receives the Tag uncast, because four different Typ values share this
                    // case.
                    ior(hcc.SelectedNode.Tag);
                    break;
                    case TYP.TIMEOUTPRUCHODCOMM:
                    case TYP.INTERVALMINUSZDEJ:
                    // Three controls are revealed for both types, and hwv then gets the text form
                    // of CasTrvani.
                    hwq.Visibility = Visibility.Visible;
                    hws.Visibility = Visibility.Visible;
                    hwu.Visibility = Visibility.Visible;
                    iwq(((VELICINABINDATA)(object)hcc.SelectedNode.Tag));
                    hwv.Text = ((VELICINABINDATA)(object)hcc.SelectedNode.Tag).CasTrvani.ToString();
                    break;
                    // PAGEPARAMETRY and PAGESTAV share the iep panel, and only the text placed in
                    // ieq differs: brz for one, bsa for the other.
                    case TYP.PAGEPARAMETRY:
                    iep.Visibility = Visibility.Visible;
                    ieq.Text = dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.brz();
                    break;
                    case TYP.PAGESTAV:
                    iep.Visibility = Visibility.Visible;
                    ieq.Text = dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.bsa();
                    break;
                    case TYP.MENICHYB:
                    case TYP.TLAKELGAS:
                    // This case runs only when the owner tree node has children; with zero
                    // children nothing at all is shown for it.
                    if ((hcc.SelectedNode.Tag.OwnerTreeNodeStructure.Nodes.Count!=0)) {
                        iqu();
                        // The values come from the first child node, and that child's Tag is
                        // loaded as ANALOGDATA.
                        inq(((ANALOGDATA)(object)hcc.SelectedNode.Tag.OwnerTreeNodeStructure.Nodes[0].Tag));
                        hos.Visibility = Visibility.Collapsed;
                        // The cast to TLAKELGASDATA is applied for both MENICHYB and TLAKELGAS.
                        // For example, a VyrobniCislo of 1234 produces "Menič chyby č.1234".
                        hun.Text = string.Format("Menič chyby č.{0}", ((TLAKELGASDATA)(object)hcc.SelectedNode.Tag).VyrobniCislo);
                        ijh.Visibility = Visibility.Collapsed;
                        ikj.Visibility = Visibility.Collapsed;
                        // The header is reset to the node text here. For TLAKELGAS it is then
                        // extended, so text "X" becomes "X (" plus the lowercased resource string
                        // plus " laminary)".
                        hnu.Header = hcc.SelectedNode.Text;
                        if ((hcc.SelectedNode.Tag.Typ==TYP.TLAKELGAS)) {
                            hnu.Header = string.Concat(new string[] {
                                        hcc.SelectedNode.Text,
                                        " (",
                                        dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.dje_qVGSR4GSEBMW87HGMVVWABAFKRQ_ejd.ToLower(),
                                        " laminary)"});
                        }
                    }
                    break;
                    case TYP.PRISTROJMODBUS:
                    iqs();
                    ioo(((PRISTROJMODBUSDATA)(object)hcc.SelectedNode.Tag));
                    break;
                    case TYP.KOROPARAMETRY:
                    iqt();
                    iop(((ELCOR2DATA)(object)hcc.SelectedNode.Tag));
                    break;
                }
                // This block runs after the switch for every Tag that is a ZARIZENIDATA, whichever
                // case handled it above.
                if ((hcc.SelectedNode.Tag is ZARIZENIDATA)) {
                    // huq and hur are shown when the type's properties say it is not hardware, and
                    // HWMELCOR2 is always included even though it is.
                    if (((((Telves.Comms.Core.DataFabric.PARAM.DejVlastnostiTypu(hcc.SelectedNode.Tag.Typ).HardwarePristroje==false)) 
                                || (hcc.SelectedNode.Tag.Typ==TYP.HWMELCOR2)))) {
                        huq.Visibility = Visibility.Visible;
                        hur.IsChecked = ((ZARIZENIDATA)(object)hcc.SelectedNode.Tag).Bit_Nemerit;
                        if ((hcc.SelectedNode.Tag.Typ==TYP.HWMELCOR2)) {
                            // For HWMELCOR2, hus and hut are filled only if the owner node has at
                            // least one child and hcb.FindInputByType(hcc) returns non-null, and
                            // the break ends the search after the first success.
                            for (int q = 0; (q<((OBJEKTDATA)(ZARIZENIDATA)(object)hcc.SelectedNode.Tag).OwnerTreeNodeStructure.Nodes.Count); q = (q + 1)) {
                                if ((hcb.FindInputByType(hcc)!=null)) {
                                    hus.Visibility = Visibility.Visible;
                                    hut.Visibility = Visibility.Visible;
                                    ius(hut, (dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.dje_qN7MYY5PYZ7S2XRF7X6S46NGS5X_ejd + "/" 
                                                    + dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.dje_q56QMLZXDW5MLQ8QG57T55VTNPW_ejd),
                                                        string.Format("Menič chyby č.{0}", ((HWMELCOR2DATA)(object)hcc.SelectedNode.Tag).VyrobniCisloTeploty), string.Empty, string.Empty);
                                    break;
                                }
                            }
                        }
                        // A TEPLOTA_4W device fills two rows, hut and huu, labelled PT1 and PT2,
                        // and each row uses its own serial number.
                        if ((hcc.SelectedNode.Tag.Typ==TYP.TEPLOTA_4W)) {
                            hus.Visibility = Visibility.Visible;
                            hut.Visibility = Visibility.Visible;
                            huu.Visibility = Visibility.Visible;
                            ius(hut, (dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.dje_qN7MYY5PYZ7S2XRF7X6S46NGS5X_ejd + "/" 
                                            + dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.dje_q56QMLZXDW5MLQ8QG57T55VTNPW_ejd + " (PT1)"),
                                                string.Format("Menič chyby č.{0}", ((TEPLOTA_4WDATA)(object)hcc.SelectedNode.Tag).VyrobniCisloPT1), string.Empty, string.Empty);
                            ius(huu, (dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.dje_qN7MYY5PYZ7S2XRF7X6S46NGS5X_ejd + "/" 
                                            + dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.dje_q56QMLZXDW5MLQ8QG57T55VTNPW_ejd + " (PT2)"),
                                                string.Format("Menič chyby č.{0}", ((TEPLOTA_4WDATA)(object)hcc.SelectedNode.Tag).VyrobniCisloPT2), string.Empty, string.Empty);
                        }
                    }
                    // ijh, isr and ivx run for every ZARIZENIDATA, whether or not the huq block
                    // above applied.
                    ijh.Visibility = Visibility.Visible;
                    isr();
                    ivx(((ZARIZENIDATA)(object)hcc.SelectedNode.Tag));
                }
                // For SYSTEMDATA the handlers ilw and iud are called directly with a null second
                // argument. This block also reverses the earlier hiding of hnw and hides hnq.
                if ((hcc.SelectedNode.Tag is SYSTEMDATA)) {
                    ilw(hxj, null);
                    hnq.Visibility = Visibility.Collapsed;
                    hnw.Visibility = Visibility.Visible;
                    iud(hdb, null);
                }
                if ((hcc.SelectedNode.Tag is VELICINADATA)) {
                    // The parent's Tag is read without a null check, so the selected node must
                    // have a parent with a Tag.
                    if (((hcc.SelectedNode.Tag.OwnerTreeNodeStructure.Parent.Tag.Typ!=TYP.PAGEPARAMETRY) 
                                && ((hcc.SelectedNode.Tag.OwnerTreeNodeStructure.Parent.Tag.Typ!=TYP.PAGESTAV)))) {
                        if (((hcc.SelectedNode.Tag.Typ!=TYP.PRUTOKPREPBEZ) 
                                    && ((hcc.SelectedNode.Tag.Typ!=TYP.CITACKOR)))) {
                            // The text is iwb() followed by imx of the parent device in
                            // parentheses. The parent Tag is cast to ZARIZENIDATA, so it must be
                            // one for these node types.
                            hot.Content = (iwb() + (" (" 
                                            + (imx(((ZARIZENIDATA)(object)hcc.SelectedNode.Tag.OwnerTreeNodeStructure.Parent.Tag)) + ")")));
                            hos.ToolTip = hcb.CreateMessagePanel(iwa());
                            hos.Visibility = Visibility.Visible;
                        }
                    }
                    hof.Visibility = Visibility.Visible;
                    // hoh shows IDVDatabazi, and its MaxLength of 5 limits typing to five
                    // characters. The limit applies only to user input and does not cut text set
                    // in code.
                    hoh.Text = ((VELICINADATA)(object)hcc.SelectedNode.Tag).IDVDatabazi.ToString();
                    hoh.MaxLength = 5;
                    // This replaces the earlier header with Nazev/Oznaceni; for example, Nazev
                    // "Tlak" and Oznaceni "P1" give "Tlak/P1".
                    hnu.Header = (((OBJEKTCISLODATA)(VELICINADATA)(object)hcc.SelectedNode.Tag).Nazev + ("/" 
                                + ((OBJEKTCISLODATA)(VELICINADATA)(object)hcc.SelectedNode.Tag).Oznaceni));
                    hoj.Text = ((OBJEKTCISLODATA)(VELICINADATA)(object)hcc.SelectedNode.Tag).Nazev;
                    hol.Text = ((OBJEKTCISLODATA)(VELICINADATA)(object)hcc.SelectedNode.Tag).Oznaceni;
                    hoi.Visibility = Visibility.Visible;
                    hok.Visibility = Visibility.Visible;
                }
                if ((hcc.SelectedNode.Tag is OBJEKTCISLODATA)) {
                    hoc.Visibility = Visibility.Visible;
                    // Cislo is used as a zero-based index, so a Cislo of 3 selects the fourth
                    // entry of hoe.
                    hoe.SelectedIndex = ((int)(((OBJEKTCISLODATA)(object)hcc.SelectedNode.Tag).Cislo));
                    hok.Visibility = Visibility.Visible;
                    hol.Text = ((OBJEKTCISLODATA)(object)hcc.SelectedNode.Tag).Oznaceni;
                    // DIAGNOSTIKA keeps hok but hides hoc again right after it was shown.
                    if ((hcc.SelectedNode.Tag.Typ==TYP.DIAGNOSTIKA)) {
                        hoc.Visibility = Visibility.Collapsed;
                    }
                }
                // hcu is assigned only after every panel has been filled, and it is set before iva
                // and iwn are called.
                hcu = hcc.SelectedNode.Tag;
                iva();
                iwn();
            }
        }
    }
}
