using System.Windows;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;
namespace ParameterEditor
{
    /// <summary>
    /// Interakční logika pro VstupZarizeni.xaml
    /// </summary>
    public sealed partial class ParameterSelectWindow : Window
    {
        private readonly MainWindow _rc; //jazyky
        public TreeStructure tree;

        /// <summary>
        /// Expected to be 1–6, see TentoTypParametruNaCoDejVstup.
        /// </summary>
        public byte portKind;

        public ParameterSelectWindow(MainWindow rc, TreeStructure strukUprava, byte typParametru)
        {
            InitializeComponent();
            _rc = rc;
            _rc.PreLoadLabel(this);
            tree = strukUprava;
            portKind = typParametru;
            Nahrat();
        }

        //načtení
        private void Nahrat()
        {
            primaryCombo.Items.Add(new System.Windows.Controls.ComboBoxItem { Content = MessageTexts.dje_qTEJVY5FZTZS8FMY8P23UMLZYAS_ejd, Tag = 0 }); //Ano / Ne
            primaryCombo.Items.Add(new System.Windows.Controls.ComboBoxItem { Content = MessageTexts.dje_qUQXCEE4XY3SH5ZYVXRD66ZGZD3_ejd, Tag = 1 });

            //Dostupné importy
            secondaryCombo.Items.Add(new System.Windows.Controls.ComboBoxItem { Content = MessageTexts.hko(), Tag = 0 });
            secondaryCombo.Items.Add(new System.Windows.Controls.ComboBoxItem { Content = MessageTexts.hlv(), Tag = 1 });
            secondaryCombo.Items.Add(new System.Windows.Controls.ComboBoxItem { Content = MessageTexts.hnn(), Tag = 2 });

            // Only the direct children of the first root node are scanned, and vector nodes are
            // skipped. A device is listed only if its kind has at least one port of the requested
            // kind and JeVolnyVstup does not return -1.
            for (int i = 0; i < tree.Nodes[0].Nodes.Count; i++)
                if (tree.Nodes[0].Nodes[i].Tag.Typ != TYP._29_DIGITALNI_VEKTOR && tree.Nodes[0].Nodes[i].Tag.Typ != TYP._28_ANALOGOVY_VEKTOR)
                    if (JeAktualniZarizeniVhodnePro(portKind, tree.Nodes[0].Nodes[i]) && PARAMETERS.JeVolnyVstup(tree.Nodes[0].Nodes[i], TentoTypParametruNaCoDejVstup(portKind), -1, tree.VlastnostiParametru) != -1)
                        candidateCombo.Items.Add(new System.Windows.Controls.ComboBoxItem { Content = tree.Nodes[0].Nodes[i].Tag.OwnerTreeNodeStructure.Text, Tag = tree.Nodes[0].Nodes[i].Tag });

            //velicina je k ničemu
            if (candidateCombo.Items.Count == 0)
            {
                candidateLabel.Visibility = Visibility.Collapsed;
                candidateCombo.Visibility = Visibility.Collapsed;

                emptyLabel.Visibility = Visibility.Visible;
            }
            else
            {
                candidateLabel.Visibility = Visibility.Visible;
                candidateCombo.Visibility = Visibility.Visible;

                emptyLabel.Visibility = Visibility.Collapsed;
            }

            primaryCombo.SelectedIndex = 0;
            secondaryCombo.SelectedIndex = 0;
            // When the lists have items, setting these raises SelectionChanged, so VstupyZmena
            // runs for the first candidate.
            candidateCombo.SelectedIndex = 0;

        }

        //převod typu parametru na to, na co se může 
        private TYP TentoTypParametruNaCoDejVstup(byte typParametru)
        {
            // Values 1–3 are inputs and 4–6 are outputs, in the same order: pulse, binary, analog.
            // This must stay in step with JeAktualniZarizeniVhodnePro. Any other value gives
            // _0_NEVIM, and then no device is listed.
            switch (typParametru)
            {
                case 1:
                    return TYP._53_I;
                case 2:
                    return TYP._31_BIN_VELICINA;
                case 3:
                    return TYP._30_ANAL_VELICINA;
                case 4:
                    return TYP._52_I;
                case 5:
                    return TYP._51_BIN_VELICINA;
                case 6:
                    return TYP._50_ANAL_VELICINA;
                default:
                    return TYP._0_NEVIM;
            }
        }

        //jestli aktualní zařízení může daný parametr nabízet, nebo ne 
        private bool JeAktualniZarizeniVhodnePro(byte typParametru, TreeNodeStructure zarizeni)
        {
            switch (typParametru)
            {
                case 1:
                    return VlastnostiZarizeni.DejVlastnostiZarizeni(zarizeni.Tag.Typ).PocetImpVstup > 0;
                case 2:
                    return VlastnostiZarizeni.DejVlastnostiZarizeni(zarizeni.Tag.Typ).PocetBinVstup > 0;
                case 3:
                    return VlastnostiZarizeni.DejVlastnostiZarizeni(zarizeni.Tag.Typ).PocetAnalVstup > 0;
                case 4:
                    return VlastnostiZarizeni.DejVlastnostiZarizeni(zarizeni.Tag.Typ).PocetImpVystup > 0;
                case 5:
                    return VlastnostiZarizeni.DejVlastnostiZarizeni(zarizeni.Tag.Typ).PocetBinVystup > 0;
                case 6:
                    return VlastnostiZarizeni.DejVlastnostiZarizeni(zarizeni.Tag.Typ).PocetAnalVystup > 0;
                default:
                    return false;
            }
        }

        //vloží parametr
        /// <summary>
        /// Vloží parametr
        /// </summary>
        public TreeNodeStructure CreateParameterNode(TreeStructure strukVypis, TYP Typ, byte vstup)
        {
            var prop = strukVypis.VlastnostiParametru;

            // This runs before any case reads prop, so the first free order number and
            // NejvetsiIDVDatabazi come from strukVypis as it stands now.
            prop.ZjistiObsazeniCisel(strukVypis);

            TreeNodeStructure newNode;

            if (strukVypis.SelectedNode != null)
            {
                newNode = new TreeNodeStructure(strukVypis.SelectedNode);

                newNode.Tag = PARAMETERS.CreateClassData(Typ, strukVypis, strukVypis.SelectedNode.Tag);
            }
            else
            {
                newNode = new TreeNodeStructure();
                newNode.Tag = PARAMETERS.CreateClassData(Typ, strukVypis);

                if (strukVypis.SelectedNode != null && strukVypis.SelectedNode.Tag != null)
                    newNode.Tag.OwnerTreeStructure = strukVypis.SelectedNode.Tag.OwnerTreeStructure;
            }

            // This back-link is what the combo items and Potvrdit use to get from the data to its
            // tree node.
            newNode.Tag.OwnerTreeNodeStructure = newNode;

            // Defaults are filled in only for types whose properties have an archive or instant
            // value, or that have no value. For any other type the node gets only the mark, the
            // text and the parent link below.
            bool rucne = VlastnostiTypuParametru.DejVlastnostiTypu(Typ).MajiArchivniNeboOkamzitouHodnotu || VlastnostiTypuParametru.DejVlastnostiTypu(Typ).VelicinyBezHodnoty;
            // This loop runs at most once, because the break after the switch always leaves it. It
            // acts as an if, so the cases can still use break.
            while (rucne)
            {
                switch (Typ)
                {
                    // Each case takes the first free order number before it sets any field. The
                    // database number is one past the largest in use, so a largest of 41 gives 42.
                    // It is cast to ushort, so a largest of 65535 wraps to 0.
                    case TYP._50_ANAL_VELICINA:
                    case TYP._56_ANALOG_MATH:
                    case TYP._30_ANAL_VELICINA:
                        //chytrý analog
                        //pokud pokračuji, tak najdu první volné pořadové číslo, je to tady jen kvuli přechodu
                        prop.ObsadPrvniVolnePoradoveCislo(newNode.Tag);

                        ((ANALOGDATA)newNode.Tag).Nazev = string.Empty;
                        ((ANALOGDATA)newNode.Tag).IDVDatabazi = (ushort)(prop.NejvetsiIDVDatabazi + 1);
                        ((ANALOGDATA)newNode.Tag).Vstup = vstup;
                        ((ANALOGDATA)newNode.Tag).Digit = 1;
                        ((ANALOGDATA)newNode.Tag).Offset = 0;
                        ((ANALOGDATA)newNode.Tag).MinMericiRozsah = 0;
                        ((ANALOGDATA)newNode.Tag).MaxMericiRozsah = 65535;
                        ((VELICINADATA)newNode.Tag).BitControl = 0x80;

                        newNode.Tag.DejDataDefault(true); //doplnuje detaily - typicky spocitá věci jako idvdatabazi

                        break;
                    case TYP._31_BIN_VELICINA:
                    case TYP._51_BIN_VELICINA:
                        //chytrý Bin

                        //pokud pokračuji, tak najdu první volné pořadové číslo, je to tady jen kvuli přechodu
                        prop.ObsadPrvniVolnePoradoveCislo(newNode.Tag);

                        ((VELICINADATA)newNode.Tag).Nazev = string.Empty;
                        ((VELICINADATA)newNode.Tag).IDVDatabazi = (ushort)(prop.NejvetsiIDVDatabazi + 1);
                        ((VELICINADATA)newNode.Tag).Vstup = vstup;
                        ((VELICINADATA)newNode.Tag).BitControl = 0x80;

                        newNode.Tag.DejDataDefault(true);//doplnuje detaily - typicky spocitá věci jako idvdatabazi

                        break;
                    // Binary math gets a name, a database number and a port, but BitControl is
                    // left as CreateClassData made it.
                    case TYP._55_BIN_MATH:

                        //pokud pokračuji, tak najdu první volné pořadové číslo, je to tady jen kvuli přechodu
                        prop.ObsadPrvniVolnePoradoveCislo(newNode.Tag);

                        ((VELICINADATA)newNode.Tag).Nazev = string.Empty;
                        ((VELICINADATA)newNode.Tag).IDVDatabazi = (ushort)(prop.NejvetsiIDVDatabazi + 1);
                        ((VELICINADATA)newNode.Tag).Vstup = vstup;

                        break;
                    case TYP._53_I:
                    case TYP._32_I:
                        //chytrý I
                        //pokud pokračuji, tak najdu první volné pořadové číslo, je to tady jen kvuli přechodu
                        prop.ObsadPrvniVolnePoradoveCislo(newNode.Tag);

                        ((VELICINADATA)newNode.Tag).Nazev = string.Empty;
                        ((VELICINADATA)newNode.Tag).IDVDatabazi = (ushort)(prop.NejvetsiIDVDatabazi + 1);
                        ((VELICINADATA)newNode.Tag).Vstup = vstup;
                        ((VELICINADATA)newNode.Tag).BitControl = 0x80;
                        ((VELICINADIGITDOUBLEDATA)newNode.Tag).Digit = 1;
                        ((CITACDIGITYDATA)newNode.Tag).DigitZakladni = 1;
                        ((CITACDIGITYDATA)newNode.Tag).DigitZobrazeni = 1;
                        ((CITACPRETOCENIDATA)newNode.Tag).Pretoceni = 1000000000;

                        // SelectedNode is the device picked in the dialog, which Potvrdit sets
                        // just before this call. Its kind chooses the encoder type. Any other
                        // device kind keeps whatever TypEncoderu the data came with.
                        if (strukVypis.SelectedNode.Tag.Typ == TYP._99_CITAC_M3_ENCODER || strukVypis.SelectedNode.Tag.Typ == TYP._98_CITAC_L_ENCODER)
                            ((CITACDATA)newNode.Tag).TypEncoderu = TYPENKODERU.M;
                        if (strukVypis.SelectedNode.Tag.Typ == TYP._96_CITAC_M3_S0) //M3
                        {
                            ((CITACDATA)newNode.Tag).TypEncoderu = TYPENKODERU.L;
                            ((CITACDATA)newNode.Tag).MaxPrutok = 3600;
                        }
                        // BitControl was set to 0x80 above. Setting 0x40 and clearing 0x20 gives
                        // 0xC0 here.
                        if (strukVypis.SelectedNode.Tag.Typ == TYP._97_CITAC_E_S0)
                        {
                            ((CITACDATA)newNode.Tag).TypEncoderu = TYPENKODERU.E;
                            ((CITACDATA)newNode.Tag).BitControl |= 0x40; //citac je kvuli S0 hned aktivovany
                            ((CITACDATA)newNode.Tag).BitControl &= unchecked((byte)~0x20);
                        }

                        break;
                    // Output counters get the same digit and rollover defaults as input counters,
                    // plus a switch-on and switch-off time of 1. Nazev and the encoder are not
                    // set.
                    case TYP._52_I:
                        //chytrý I_VYSTUP
                        //pokud pokračuji, tak najdu první volné pořadové číslo, je to tady jen kvuli přechodu
                        prop.ObsadPrvniVolnePoradoveCislo(newNode.Tag);

                        ((VELICINADATA)newNode.Tag).IDVDatabazi = (ushort)(prop.NejvetsiIDVDatabazi + 1);
                        ((VELICINADATA)newNode.Tag).Vstup = vstup;
                        ((VELICINADATA)newNode.Tag).BitControl = 0x80;
                        ((VELICINADIGITDOUBLEDATA)newNode.Tag).Digit = 1;
                        ((CITACDIGITYDATA)newNode.Tag).DigitZakladni = 1;
                        ((CITACDIGITYDATA)newNode.Tag).DigitZobrazeni = 1;
                        ((CITACPRETOCENIDATA)newNode.Tag).Pretoceni = 1000000000;
                        ((IMPVYSTUPDATA)newNode.Tag).CasSepnuti = 1;
                        ((IMPVYSTUPDATA)newNode.Tag).CasRozepnuti = 1;

                        break;
                    // Only the expression is reset here, and 0x40 is ORed into BitControl, so the
                    // other bits are kept. No database number or port is assigned.
                    case TYP._60_BIN_VYSTUPNI_MATH:

                        //pokud pokračuji, tak najdu první volné pořadové číslo, je to tady jen kvuli přechodu
                        prop.ObsadPrvniVolnePoradoveCislo(newNode.Tag);

                        ((ROVNICEDATA)newNode.Tag).MatVyraz = string.Empty;
                        ((ROVNICEDATA)newNode.Tag).PocetOperaci = 0;
                        ((ROVNICEDATA)newNode.Tag).BitControl |= 0x40; //matematiku generovat hned, aby se vypočítala

                        break;
                }

                break;
            }

            //nejprve upravím označení aby se po sobě nepraly
            newNode.Mark = ((OBJEKTCISLODATA)newNode.Tag).DejOznaceni(MODDEJCELOUZNACKUPROMENNYCH.VRATNAZVYIDVDATABAZI, false, false); //automaticky udelani tagu z udaju kde to je
            newNode.Name = ((OBJEKTCISLODATA)newNode.Tag).Nazev;

            // The mark and the name are separated by a tab.
            newNode.Text = newNode.Mark + "\t" + newNode.Name; //hned dat text

            if (strukVypis.SelectedNode != null && strukVypis.SelectedNode.Tag.OwnerTreeNodeStructure != null) PARAMETERS.PeriodMeasureNodeChange(newNode, newNode.Parent, newNode.Parent.Parent, PARAMETERS.DejItemIndexPeriodyMereniData(newNode.Parent.Tag));

            // The new node is appended as the last child of the selected device's own tree node.
            strukVypis.SelectedNode.Tag.OwnerTreeNodeStructure.Nodes.Add(newNode);

            return newNode;
        }

        private void Potvrdit(object sender, RoutedEventArgs e)
        {
    
            // If no device qualified, nothing is added, but the dialog still closes with
            // DialogResult true.
            if (candidateCombo.SelectedItem != null)
            {
                tree.SelectedNode = ((OBJEKTDATA)((System.Windows.Controls.ComboBoxItem)candidateCombo.SelectedItem).Tag).OwnerTreeNodeStructure;


                // The free port is looked up again at confirmation instead of being kept from the
                // time the list was filled.
                CreateParameterNode(tree, TentoTypParametruNaCoDejVstup(portKind), (byte)PARAMETERS.JeVolnyVstup(((OBJEKTDATA)((System.Windows.Controls.ComboBoxItem)candidateCombo.SelectedItem).Tag).OwnerTreeNodeStructure, TentoTypParametruNaCoDejVstup(portKind), -1, tree.VlastnostiParametru));
            }

            DialogResult = true;
            Close();
        }

        //při změně
        private void VstupyZmena(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (sender == candidateCombo)
                if (candidateCombo.SelectedItem != null)
                    PARAMETERS.JeVolnyVstup(((OBJEKTDATA)((System.Windows.Controls.ComboBoxItem)candidateCombo.SelectedItem).Tag).OwnerTreeNodeStructure, TentoTypParametruNaCoDejVstup(portKind), -1, tree.VlastnostiParametru);

        }

        /// <summary>
        /// Při jiné klávese než escape otevře nabídku
        /// </summary>
        private void KlavesaDoluVMenuEscapeNezavirat(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Escape is left alone so that the window's Escape binding closes the dialog instead
            // of opening the list.
            if(e.Key != System.Windows.Input.Key.Escape)
                ((System.Windows.Controls.ComboBox) sender).IsDropDownOpen = true;
        }

        /// <summary>
        /// Help is bound to an empty handler, so the command is handled here and does nothing.
        /// </summary>
        private void PrikazBezAkce(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
        }

        private void ZavritOkno(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            Close();
        }
    }
}
