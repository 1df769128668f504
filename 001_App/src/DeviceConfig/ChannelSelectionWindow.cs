/*
 * A WPF dialog lets the user pick an existing device in the parameter tree and adds one new input
 * or output channel node under it. The constructor stores the tree and a channel kind code from 1
 * to 6, then InitForm fills the combo boxes and lists only devices that support that kind and
 * still report a free input. On Apply, the chosen device becomes Tree.SelectedNode, and
 * CreateChannelNode builds the channel data for the mapped TYP. It fills in defaults for that
 * type, names the node and adds it under the device. The kind code must stay in step across
 * algorithmtype and DeviceHasChannels, because both switch on the same values.
 */
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;

namespace DeviceConfig
{
    public sealed partial class ChannelSelectionWindow : System.Windows.Window
    {
        /// <summary>
        /// Channel kind code from 1 to 6, matched case by case in algorithmtype and
        /// DeviceHasChannels; for example, 3 means EXTERNI_ANALOG and requires PocetAnalVstup &gt;
        /// 0.
        /// </summary>
        public byte ChannelKind;
        /// <summary>
        /// Owning editor, which registers this window as owned and supplies sumBig for name array
        /// sizing in CreateChannelNode.
        /// </summary>
        private EditorHost window1;
        /// <summary>
        /// Parameter tree being edited; devices are read from the children of Nodes[0], and its
        /// SelectedNode tells CreateChannelNode where to attach the new node.
        /// </summary>
        public PARAM.TreeStructure Tree;

        /// <summary>
        /// Registers with the owner before InitForm runs, and InitForm needs Tree and ChannelKind
        /// already set.
        /// </summary>
        public ChannelSelectionWindow(EditorHost owner, PARAM.TreeStructure source, byte t)
        {
            InitializeComponent();
            window1 = owner;
            window1.setMyOwnedWindow(this);
            Tree = source;
            ChannelKind = t;
            InitForm();
        }
        public void HandleHelpExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {

        }
        public void HandleCancelExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            Close();
        }
        private void InitForm()
        {
            // Direction items carry Tags 0 and 1 and source type items carry Tags 0, 1 and 2, so a
            // selection is read by Tag rather than by its localized Content.
            System.Windows.Controls.ComboBoxItem objCombo = new System.Windows.Controls.ComboBoxItem();
            objCombo.Content = UiLabels.FirstDirectionText;
            objCombo.Tag = 0;
            directionBox.Items.Add(objCombo);
            System.Windows.Controls.ComboBoxItem objCombo1 = new System.Windows.Controls.ComboBoxItem();
            objCombo1.Content = UiLabels.SecondDirectionText;
            objCombo1.Tag = 1;
            directionBox.Items.Add(objCombo1);
            System.Windows.Controls.ComboBoxItem objCombo2 = new System.Windows.Controls.ComboBoxItem();
            objCombo2.Content = UiLabels.GetFirstSourceTypeText();
            objCombo2.Tag = 0;
            sourceTypeBox.Items.Add(objCombo2);
            System.Windows.Controls.ComboBoxItem objCombo3 = new System.Windows.Controls.ComboBoxItem();
            objCombo3.Content = UiLabels.GetSecondSourceTypeText();
            objCombo3.Tag = 1;
            sourceTypeBox.Items.Add(objCombo3);
            System.Windows.Controls.ComboBoxItem objCombo4 = new System.Windows.Controls.ComboBoxItem();
            objCombo4.Content = UiLabels.GetThirdSourceTypeText();
            objCombo4.Tag = 2;
            sourceTypeBox.Items.Add(objCombo4);

            // Keeps a device only if its Typ is neither ANALOGOVY_VSTUP nor BINARNI_VSTUP, it has
            // at least one channel of the requested kind, and JeVolnyVstup does not return -1.
            for (int i = 0; i < Tree.Nodes[0].Nodes.Count; i++)
            {
                if (((PARAM.OBJEKTDATA)Tree.Nodes[0].Nodes[i].Tag).Typ != TYP.ANALOGOVY_VSTUP
                    && ((PARAM.OBJEKTDATA)Tree.Nodes[0].Nodes[i].Tag).Typ != TYP.BINARNI_VSTUP)
                {
                    if (DeviceHasChannels(ChannelKind, Tree.Nodes[0].Nodes[i])
                        && PARAM.JeVolnyVstup(Tree.Nodes[0].Nodes[i], algorithmtype(ChannelKind), -1, Tree.VlastnostiParametru) != -1)
                    {
                        System.Windows.Controls.ComboBoxItem objCombo5 = new System.Windows.Controls.ComboBoxItem();
                        objCombo5.Content = ((PARAM.OBJEKTDATA)Tree.Nodes[0].Nodes[i].Tag).OwnerTreeNodeStructure.Text;
                        // The Tag holds the device's OBJEKTDATA, which ApplyClick and
                        // ComboBoxChangedSelection cast back to reach its tree node.
                        objCombo5.Tag = Tree.Nodes[0].Nodes[i].Tag;
                        candidateBox.Items.Add(objCombo5);
                    }
                }
            }

            // When no device qualifies, the source label and list are hidden and only the "no
            // candidates" label is shown.
            if (candidateBox.Items.Count == 0)
            {
                sourceLabel.Visibility = System.Windows.Visibility.Hidden;
                candidateBox.Visibility = System.Windows.Visibility.Hidden;
                noCandidatesLabel.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                sourceLabel.Visibility = System.Windows.Visibility.Visible;
                candidateBox.Visibility = System.Windows.Visibility.Visible;
                noCandidatesLabel.Visibility = System.Windows.Visibility.Hidden;
            }

            directionBox.SelectedIndex = 0;
            sourceTypeBox.SelectedIndex = 0;
            candidateBox.SelectedIndex = 0;
        }
        /// <summary>
        /// Maps the kind code to the channel TYP that is created; any code outside 1 to 6 yields
        /// the TYP whose underlying value is 0.
        /// </summary>
        private TYP algorithmtype(byte input)
        {
            switch (input)
            {
                case 1: return TYP.EXTERNI_IMP_NASOB;
                case 2: return TYP.EXTERNI_BIN;
                case 3: return TYP.EXTERNI_ANALOG;
                case 4: return TYP.IMP_VYSTUP;
                case 5: return TYP.BIN_VYSTUP;
                case 6: return TYP.ANALOG_VYSTUP;
            }
            return 0;
        }
        /// <summary>
        /// Looks up the device type's properties and checks the channel count for the kind, so kind
        /// 4 tests PocetImpVystup &gt; 0; unknown kinds return false.
        /// </summary>
        private bool DeviceHasChannels(byte t, PARAM.TreeNodeStructure objTreeNodeStructure)
        {
            switch (t)
            {
                case 1:
                    return PARAM.DejVlastnostiZarizeni(((PARAM.OBJEKTDATA)objTreeNodeStructure.Tag).Typ).PocetImpVstup > 0;
                case 2:
                    return PARAM.DejVlastnostiZarizeni(((PARAM.OBJEKTDATA)objTreeNodeStructure.Tag).Typ).PocetBinVstup > 0;
                case 3:
                    return PARAM.DejVlastnostiZarizeni(((PARAM.OBJEKTDATA)objTreeNodeStructure.Tag).Typ).PocetAnalVstup > 0;
                case 4:
                    return PARAM.DejVlastnostiZarizeni(((PARAM.OBJEKTDATA)objTreeNodeStructure.Tag).Typ).PocetImpVystup > 0;
                case 5:
                    return PARAM.DejVlastnostiZarizeni(((PARAM.OBJEKTDATA)objTreeNodeStructure.Tag).Typ).PocetBinVystup > 0;
                case 6:
                    return PARAM.DejVlastnostiZarizeni(((PARAM.OBJEKTDATA)objTreeNodeStructure.Tag).Typ).PocetAnalVystup > 0;
            }
            return false;
        }
        /// <summary>
        /// Builds the channel data object for typ and fills type-specific defaults. It labels the
        /// node and appends it to the children of dat.SelectedNode's owner node. input is the
        /// channel number stored in Vstup.
        /// </summary>
        public PARAM.TreeNodeStructure CreateChannelNode(PARAM.TreeStructure dat, TYP typ, byte input)
        {
            PARAM.TreeNodeStructure node;
            PARAM.PARAMETERSPROPERTY property = dat.VlastnostiParametru;
            // Refreshes the record of used numbers before any branch below calls
            // ObsadPrvniVolnePoradoveCislo or reads NejvetsiIDVDatabazi.
            property.ZjistiObsazeniCisel(dat);

            if (dat.SelectedNode != null)
            {
                // With a device selected, the node is built from that node, and the device's data
                // is passed to CreateClassData.
                node = new PARAM.TreeNodeStructure(dat.SelectedNode);
                node.Tag = PARAM.CreateClassData(typ, dat, (object)dat.SelectedNode.Tag);
            }
            else
            {
                node = new PARAM.TreeNodeStructure();
                node.Tag = PARAM.CreateClassData(typ, dat);
                if (dat.SelectedNode != null && dat.SelectedNode.Tag != null)
                {
                    ((PARAM.OBJEKTDATA)node.Tag).OwnerTreeStructure = ((PARAM.OBJEKTDATA)dat.SelectedNode.Tag).OwnerTreeStructure;
                }
            }
            ((PARAM.OBJEKTDATA)node.Tag).OwnerTreeNodeStructure = node;
            // Defaults are applied only when the type's properties say it has archive or instant
            // values, or quantities without values; other types keep what CreateClassData
            // produced.
            if (PARAM.DejVlastnostiTypu(typ).MajiArchivniNeboOkamzitouHodnotu || PARAM.DejVlastnostiTypu(typ).VelicinyBezHodnoty)
            {
                switch (typ)
                {
                    case TYP.EXTERNI_ANALOG:
                    case TYP.ANALOG_VYSTUP:
                    case TYP.EXTERNI_PULS:
                        // Sizes the name array by the owner's sumBig. It takes the next free
                        // sequence number, and the database ID becomes the largest existing ID
                        // plus one, so 41 gives 42, truncated to 16 bits by the cast. It also sets
                        // a 0 to 65535 range and BitControl 0x80.
                        PARAM.ArrayStringJazykFromTo.getArray(((PARAM.ANALOGDATA)node.Tag).Nazev, System.String.Empty, (int)window1.sumBig);
                        property.ObsadPrvniVolnePoradoveCislo((object)node.Tag);
                        ((PARAM.VELICINADATA)node.Tag).IDVDatabazi = (System.UInt16)(property.NejvetsiIDVDatabazi + 1);
                        ((PARAM.VELICINADATA)node.Tag).Vstup = input;
                        ((PARAM.VELICINADIGITFLOATDATA)node.Tag).Digit = 1;
                        ((PARAM.ANALOGDATA)node.Tag).Offset = 0;
                        ((PARAM.ANALOGDATA)node.Tag).MinMericiRozsah = 0;
                        ((PARAM.ANALOGDATA)node.Tag).MaxMericiRozsah = 65535;
                        ((PARAM.VELICINADATA)node.Tag).BitControl = 0x80;
                        // Runs after the explicit values above, so anything DejDataDefault sets
                        // takes precedence.
                        PARAM.DejDataDefault((object)node.Tag, true);
                        break;
                    // Binary channels get the same name, number, ID and Vstup setup as analog
                    // channels, but without digit, offset or range fields.
                    case TYP.EXTERNI_BIN:
                    case TYP.BIN_VYSTUP:
                        PARAM.ArrayStringJazykFromTo.getArray(((PARAM.VELICINADATA)node.Tag).Nazev, System.String.Empty, (int)window1.sumBig);
                        property.ObsadPrvniVolnePoradoveCislo((object)node.Tag);
                        ((PARAM.VELICINADATA)node.Tag).IDVDatabazi = (System.UInt16)(property.NejvetsiIDVDatabazi + 1);
                        ((PARAM.VELICINADATA)node.Tag).Vstup = input;
                        ((PARAM.VELICINADATA)node.Tag).BitControl = 0x80;
                        PARAM.DejDataDefault((object)node.Tag, true);
                        break;
                    // Update-type channels get name, number, ID and Vstup only, and leave
                    // BitControl untouched.
                    case TYP.EXTERNI_AKTUALIZACE:
                        PARAM.ArrayStringJazykFromTo.getArray(((PARAM.VELICINADATA)node.Tag).Nazev, System.String.Empty, (int)window1.sumBig);
                        property.ObsadPrvniVolnePoradoveCislo((object)node.Tag);
                        ((PARAM.VELICINADATA)node.Tag).IDVDatabazi = (System.UInt16)(property.NejvetsiIDVDatabazi + 1);
                        ((PARAM.VELICINADATA)node.Tag).Vstup = input;
                        break;
                    // Counter channels start with BitControl 0x80, digit settings of 1 and a
                    // rollover value of 1000000000. The encoder type then depends on the selected
                    // device's type.
                    case TYP.EXTERNI_IMP:
                    case TYP.EXTERNI_IMP_NASOB:
                        PARAM.ArrayStringJazykFromTo.getArray(((PARAM.VELICINADATA)node.Tag).Nazev, System.String.Empty, (int)window1.sumBig);
                        property.ObsadPrvniVolnePoradoveCislo((object)node.Tag);
                        ((PARAM.VELICINADATA)node.Tag).IDVDatabazi = (System.UInt16)(property.NejvetsiIDVDatabazi + 1);
                        ((PARAM.VELICINADATA)node.Tag).Vstup = input;
                        ((PARAM.VELICINADATA)node.Tag).BitControl = 0x80;
                        ((PARAM.VELICINADIGITDOUBLEDATA)node.Tag).Digit = 1;
                        ((PARAM.CITACDIGITYDATA)node.Tag).DigitZakladni = 1;
                        ((PARAM.CITACDIGITYDATA)node.Tag).DigitZobrazeni = 1;
                        ((PARAM.CITACPRETOCENIDATA)node.Tag).Pretoceni = 1000000000;
                        // Encoder type 1 applies to VODOMER_DIALOGOVY_MOD_1 and VODOMER_IMPULSOVY
                        // devices.
                        if (((PARAM.OBJEKTDATA)dat.SelectedNode.Tag).Typ == TYP.VODOMER_DIALOGOVY_MOD_1 
                            || ((PARAM.OBJEKTDATA)dat.SelectedNode.Tag).Typ == TYP.VODOMER_IMPULSOVY)
                        {
                            ((PARAM.CITACDATA)node.Tag).TypEncoderu = (TYPENKODERU)1;
                        }
                        // Mode 2 devices use encoder type 2 and set MaxPrutok to 3600.
                        if (((PARAM.OBJEKTDATA)dat.SelectedNode.Tag).Typ == TYP.VODOMER_DIALOGOVY_MOD_2)
                        {
                            ((PARAM.CITACDATA)node.Tag).TypEncoderu = (TYPENKODERU)2;
                            ((PARAM.CITACDATA)node.Tag).MaxPrutok = 3600;
                        }
                        // Mode 3 devices use encoder type 3; starting from 0x80, setting bit 0x40
                        // gives 0xC0, and clearing bit 0x20 with the 0xDF mask leaves it at 0xC0.
                        if (((PARAM.OBJEKTDATA)dat.SelectedNode.Tag).Typ == TYP.VODOMER_DIALOGOVY_MOD_3)
                        {
                            ((PARAM.CITACDATA)node.Tag).TypEncoderu = (TYPENKODERU)3;
                            ((PARAM.VELICINADATA)node.Tag).BitControl |= 0x40;
                            ((PARAM.VELICINADATA)node.Tag).BitControl &= 0xDF;
                        }
                        break;
                    // Pulse outputs use the counter defaults plus switch-on and switch-off times
                    // of 1. Their name array is not initialized here.
                    case TYP.IMP_VYSTUP:
                        property.ObsadPrvniVolnePoradoveCislo((object)node.Tag);
                        ((PARAM.VELICINADATA)node.Tag).IDVDatabazi = (System.UInt16)(property.NejvetsiIDVDatabazi + 1);
                        ((PARAM.VELICINADATA)node.Tag).Vstup = input;
                        ((PARAM.VELICINADATA)node.Tag).BitControl = 0x80;
                        ((PARAM.VELICINADIGITDOUBLEDATA)node.Tag).Digit = 1;
                        ((PARAM.CITACDIGITYDATA)node.Tag).DigitZakladni = 1;
                        ((PARAM.CITACDIGITYDATA)node.Tag).DigitZobrazeni = 1;
                        ((PARAM.CITACPRETOCENIDATA)node.Tag).Pretoceni = 1000000000;
                        ((PARAM.IMPVYSTUPDATA)node.Tag).CasSepnuti = 1;
                        ((PARAM.IMPVYSTUPDATA)node.Tag).CasRozepnuti = 1;
                        break;
                    // Calculated instant values get a cleared expression array over its full
                    // length and zero operations, and bit 0x40 is ORed into the existing
                    // BitControl.
                    case TYP.INTERNI_VYPOCETNI_OKAMZITA_HODNOTA:
                        property.ObsadPrvniVolnePoradoveCislo((object)node.Tag);
                        PARAM.memset(((PARAM.ROVNICEDATA)node.Tag).MatVyraz, 0, 0, ((PARAM.ROVNICEDATA)node.Tag).MatVyraz.Length);
                        ((PARAM.ROVNICEDATA)node.Tag).PocetOperaci = 0;
                        ((PARAM.ROVNICEDATA)node.Tag).BitControl |= 0x40;
                        break;
                    default:
                        break;
                }
            }

            // The mark is computed relative to the root of the node's owning tree. The display
            // text joins mark and name, so mark "M" and name "N" give "M: N".
            node.Mark = PARAM.DejCelouZnackuPromennych((object)node.Tag, MODDEJCELOUZNACKUPROMENNYCH.DLE_STROMECKU, ((PARAM.OBJEKTDATA)node.Tag).OwnerTreeStructure.Nodes[0], false);
            node.Name = PARAM.DejNazev((object)node.Tag);
            node.Text = node.Mark + ": " + node.Name;
            // Updates the measuring-period data for the node's parent chain, using the period
            // index read from the parent's data.
            if (dat.SelectedNode != null && ((PARAM.OBJEKTDATA)dat.SelectedNode.Tag).OwnerTreeNodeStructure != null)
            {
                PARAM.PeriodMeasureNodeChange(node, node.Parent, node.Parent.Parent, PARAM.DejItemIndexPeriodyMereniData((object)node.Parent.Tag));
            }

            ((PARAM.OBJEKTDATA)dat.SelectedNode.Tag).OwnerTreeNodeStructure.Nodes.Add(node);

            // The node is returned after it has been added to the tree.
            return node;
        }
        /// <summary>
        /// Selecting a device first makes it Tree.SelectedNode, because CreateChannelNode attaches
        /// there. The channel number is its first free input from JeVolnyVstup, cast to byte. The
        /// dialog closes with DialogResult true even when no device was selected.
        /// </summary>
        private void ApplyClick(object sender, System.Windows.RoutedEventArgs e)
        {
            if (candidateBox.SelectedItem != null)
            {
                Tree.SelectedNode = ((PARAM.OBJEKTDATA)((System.Windows.Controls.ComboBoxItem)candidateBox.SelectedItem).Tag).OwnerTreeNodeStructure;
                CreateChannelNode(Tree, algorithmtype(ChannelKind), (byte)PARAM.JeVolnyVstup(((PARAM.OBJEKTDATA)((System.Windows.Controls.ComboBoxItem)candidateBox.SelectedItem).Tag).OwnerTreeNodeStructure, algorithmtype(ChannelKind), -1, Tree.VlastnostiParametru));
            }
            DialogResult = true;
            Close();
        }
        /// <summary>
        /// Only changes in candidateBox trigger the free-input query for the newly selected device.
        /// </summary>
        private void ComboBoxChangedSelection(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (sender == candidateBox)
            {
                if (candidateBox.SelectedItem != null)
                {
                    PARAM.JeVolnyVstup(((PARAM.OBJEKTDATA)((System.Windows.Controls.ComboBoxItem)candidateBox.SelectedItem).Tag).OwnerTreeNodeStructure, algorithmtype(ChannelKind), -1, Tree.VlastnostiParametru);
                }
            }
        }
        /// <summary>
        /// Any key except Escape opens the focused combo box's drop-down, so typing shows the list
        /// and Escape does not reopen it.
        /// </summary>
        private void PreviewKeyDownClick(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key != System.Windows.Input.Key.Escape)
            {
                ((System.Windows.Controls.ComboBox)sender).IsDropDownOpen = true;
            }
        }
    }
}
