using a;
/*
 * Handles clicks from the tree's context-menu items in one async handler that tells commands apart
 * by comparing the sender with named menu-item fields. The delete item asks for confirmation and
 * removes the selected node, then reselects its parent. When the node is the root, it instead
 * clears the whole tree if HaspInfo.jeTovarniKlic is set. Other items carry a TYP code in their
 * Tag: measured-quantity items pass a device-specific property to ipk, system items either build a
 * new TreeStructure or add to the existing one, and the rest go through ipk or ilu. Every add path
 * ends by passing the new node's data to iwl, or by calling isc when nothing was created.
 */
namespace App.Resources
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using static Telves.Comms.Core.DataFabric.PARAM;

    public sealed partial class DetailPage : Window, IComponentConnector, IStyleConnector
    {
        /// <summary>
        /// The method is async void, so it hands control back to WPF at its only await (the TYP
        /// 37/38 branch). The rest of that branch resumes later on the UI thread through the
        /// dispatcher's synchronization context.
        /// </summary>
        private async void TreeMenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.irz();
            this.ixj(true);

            // The delete command needs an existing tree and a selected node. Without them, only
            // the message from bis() is shown.
            if (sender == (object)this.hkj)
            {
                if ((object)this.hcc != null && this.hcc.SelectedNode != null)
                {
                    // Deletion goes ahead only when hcb.jun returns (EventReturn)1. The prompt
                    // text is built from the selected node's Text between two fixed strings.
                    if (this.hcb.PromptUser(string.Concat(dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.dje_q4TD6CTEEU3WSFM2NMSH6MUNT6W_ejd, am.la(-1429787385), this.hcc.SelectedNode.Tag.OwnerTreeNodeStructure.Text, am.la(-1429768825))) == (EventReturn)1)
                    {
                        // This stays null when the selected node has no parent, which routes to
                        // the root-deletion branch below.
                        TreeNodeStructure parentNode = null;
                        if (this.hcc.SelectedNode.Tag.Parent != null)
                        {
                            // The parent is captured while SelectedNode still points at the node
                            // being deleted, because the calls that follow work from that
                            // selection.
                            parentNode = this.hcc.SelectedNode.Tag.Parent.OwnerTreeNodeStructure;
                            this.iqi(this.hcc);
                            this.iqg(this.hcc.SelectedNode.Tag.OwnerTreeNodeStructure);
                            this.isc();
                            // The parent is found again by reference equality on its data object.
                            // For example, if the deleted node sat under a device, the first item
                            // whose reference equals that device's data becomes the selection. If
                            // no item matches, SelectedNode is left as the calls above set it.
                            foreach (OBJEKTDATA item in this.hcc.ListOfAll(null))
                            {
                                if (item == parentNode.Tag)
                                {
                                    this.hcc.SelectedNode = item.OwnerTreeNodeStructure;
                                    break;
                                }
                            }

                            // Whichever node ended up selected has its data passed to iwl.
                            this.iwl(this.hcc.SelectedNode.Tag);
                        }
                        else
                        {
                            // Deleting the root discards the tree itself: hcc becomes null and
                            // both item lists are emptied. Without jeTovarniKlic, the root is kept
                            // and a message is shown instead.
                            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
                            {
                                this.hcc = null;
                                this.hji.Items.Clear();
                                this.hng.Items.Clear();
                                this.iqj();
                                this.ixj(false);
                            }
                            else
                            {
                                this.hcb.ShowStatusMessage(string.Concat(dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.bfu(), am.la(-1429794010)));
                            }
                        }
                    }
                }
                else
                {
                    this.hcb.ShowStatusMessage(dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.bis());
                }
            }
            else if (sender != this.hjk && sender != this.hkk && sender != this.hld && sender != this.hlj && sender != this.hlo && sender != this.hmp && sender != this.hmu)
            {
                // A menu item with no Tag cannot name a TYP, so a message is shown instead.
                if (((MenuItem)sender).Tag != null)
                {
                    TreeNodeStructure newNode = null;
                    // The Tag is turned into a byte before the enum cast. A Tag of "131" gives TYP
                    // 131 and reaches the system-creation case. A Tag that is not a number, or is
                    // above 255, makes Convert.ToByte throw.
                    Telves.Comms.Core.Enums.TYP type = (Telves.Comms.Core.Enums.TYP)System.Convert.ToByte(((MenuItem)sender).Tag);

                    // Every branch except new-system creation reads hcc.SelectedNode, so these
                    // commands require an existing tree with a selected node.
                    if (sender == this.hkp || sender == this.hkq || sender == this.hkr || sender == this.hks || sender == this.hkt || sender == this.hku || sender == this.hkv || sender == this.hkv || sender == this.hkw || sender == this.hkx || sender == this.hky || sender == this.hkz || sender == this.hla || sender == this.hlb || sender == this.hlc || sender == this.hnf || sender == this.hmb)
                    {
                        // Each measured-quantity item passes the same TYP and parent to ipk. Only
                        // the third argument changes: the matching property of
                        // DejVlastnostiZarizeni for the selected node's Typ. The default branch
                        // passes -1 there instead.
                        if (sender == this.hkp)
                        {
                            newNode = this.ipk(type, this.hcc.SelectedNode.Tag, DejVlastnostiZarizeni(this.hcc.SelectedNode.Tag.Typ).Tlak);
                        }

                        if (sender == this.hkq)
                        {
                            newNode = this.ipk(type, this.hcc.SelectedNode.Tag, DejVlastnostiZarizeni(this.hcc.SelectedNode.Tag.Typ).Teplota);
                        }

                        if (sender == this.hkr)
                        {
                            newNode = this.ipk(type, this.hcc.SelectedNode.Tag, DejVlastnostiZarizeni(this.hcc.SelectedNode.Tag.Typ).BarTlak);
                        }

                        if (sender == this.hks)
                        {
                            newNode = this.ipk(type, this.hcc.SelectedNode.Tag, DejVlastnostiZarizeni(this.hcc.SelectedNode.Tag.Typ).InterniTeplota);
                        }

                        if (sender == this.hkt)
                        {
                            newNode = this.ipk(type, this.hcc.SelectedNode.Tag, DejVlastnostiZarizeni(this.hcc.SelectedNode.Tag.Typ).NapetiBaterie);
                        }

                        if (sender == this.hku)
                        {
                            newNode = this.ipk(type, this.hcc.SelectedNode.Tag, DejVlastnostiZarizeni(this.hcc.SelectedNode.Tag.Typ).KapacitaBaterie);
                        }

                        if (sender == this.hkv)
                        {
                            newNode = this.ipk(type, this.hcc.SelectedNode.Tag, DejVlastnostiZarizeni(this.hcc.SelectedNode.Tag.Typ).GsmSilaSignalu);
                        }

                        if (sender == this.hkw)
                        {
                            newNode = this.ipk(type, this.hcc.SelectedNode.Tag, DejVlastnostiZarizeni(this.hcc.SelectedNode.Tag.Typ).NapetiBaterieModemu);
                        }

                        if (sender == this.hkx)
                        {
                            newNode = this.ipk(type, this.hcc.SelectedNode.Tag, DejVlastnostiZarizeni(this.hcc.SelectedNode.Tag.Typ).KapacitaBaterieModemu);
                        }

                        if (sender == this.hky)
                        {
                            newNode = this.ipk(type, this.hcc.SelectedNode.Tag, DejVlastnostiZarizeni(this.hcc.SelectedNode.Tag.Typ).ExterniNapajeni);
                        }

                        if (sender == this.hkz)
                        {
                            newNode = this.ipk(type, this.hcc.SelectedNode.Tag, DejVlastnostiZarizeni(this.hcc.SelectedNode.Tag.Typ).NapajeniModemu);
                        }

                        if (sender == this.hla)
                        {
                            newNode = this.ipk(type, this.hcc.SelectedNode.Tag, DejVlastnostiZarizeni(this.hcc.SelectedNode.Tag.Typ).ExterniNapajeniModemu);
                        }

                        if (sender == this.hlb)
                        {
                            newNode = this.ipk(type, this.hcc.SelectedNode.Tag, DejVlastnostiZarizeni(this.hcc.SelectedNode.Tag.Typ).OtevreniVika);
                        }

                        if (sender == this.hlc)
                        {
                            newNode = this.ipk(type, this.hcc.SelectedNode.Tag, DejVlastnostiZarizeni(this.hcc.SelectedNode.Tag.Typ).HlavicePrilozena);
                        }

                        // The modem path uses iwt rather than ipk. When iwt returns null, newNode
                        // stays null and the handler ends with isc instead of iwl.
                        if (sender == this.hnf)
                        {
                            MODEMDATA modem = this.iwt();
                            if (modem != null)
                            {
                                newNode = ((OBJEKTDATA)modem).OwnerTreeNodeStructure;
                                this.hcc.SelectedNode = ((OBJEKTDATA)modem).OwnerTreeNodeStructure;
                            }
                        }

                        if (sender == this.hmb)
                        {
                            // This item builds its node through iqa with a fixed TYP 35, whatever
                            // its own Tag says.
                            newNode = this.iqa(this.hcc, (Telves.Comms.Core.Enums.TYP)35, true);
                        }
                    }
                    else
                    {
                        switch (type)
                        {
                            // The four system TYP codes share one path, and systemVariant tells
                            // the menu items apart.
                            case (Telves.Comms.Core.Enums.TYP)128:
                            case (Telves.Comms.Core.Enums.TYP)131:
                            case (Telves.Comms.Core.Enums.TYP)134:
                            case (Telves.Comms.Core.Enums.TYP)137:
                                // Items hjl to hjo give variant 0. Items hjt, hjr and hjp give 1,
                                // and hjs gives 2. Any other sender keeps the starting value of 0.
                                byte systemVariant = 0;
                                if (sender == this.hjl || sender == this.hjm || sender == this.hjn || sender == this.hjo)
                                {
                                    systemVariant = 0;
                                }

                                if (sender == this.hjt || sender == this.hjr || sender == this.hjp)
                                {
                                    systemVariant = 1;
                                }

                                if (sender == this.hjs)
                                {
                                    systemVariant = 2;
                                }

                                // With no tree loaded, a system item creates the whole
                                // TreeStructure and shows the wait cursor for the duration. With a
                                // tree already loaded, it is added under the selection like any
                                // other node.
                                if ((object)this.hcc == null)
                                {
                                    System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                                    this.hcc = new TreeStructure();
                                    this.hcc.CreateSystemData(type, systemVariant);
                                    this.hcc.Serialize(new System.IO.MemoryStream());
                                    this.iqi(this.hcc);
                                    // NejmensiPerioda is set to 15 on the system data and on every
                                    // ZARIZENIDATA directly under the first root node. Deeper
                                    // descendants are not visited.
                                    this.hcc.SystemData.NejmensiPerioda = 15;
                                    for (int i = 0; i < this.hcc.Nodes[0].Nodes.Count; i++)
                                    {
                                        if ((object)this.hcc.Nodes[0].Nodes[i].Tag is ZARIZENIDATA)
                                        {
                                            ((ZARIZENIDATA)(object)this.hcc.Nodes[0].Nodes[i].Tag).NejmensiPerioda = 15;
                                        }
                                    }

                                    this.ixj(true);
                                    this.ilo();
                                    // The new tree is also stored in hcb.jjh, so hcb refers to the
                                    // same TreeStructure as hcc.
                                    this.hcb.CurrentTreeStructure = this.hcc;
                                }
                                else
                                {
                                    newNode = this.ipk(type, this.hcc.SelectedNode.Tag, -1);
                                }

                                break;
                            case (Telves.Comms.Core.Enums.TYP)37:
                            case (Telves.Comms.Core.Enums.TYP)38:
                                // TYP 37 and 38 are the only types created asynchronously. The
                                // node comes from awaiting ilu, not from ipk.
                                newNode = await this.ilu(type);
                                break;
                            default:
                                newNode = this.ipk(type, this.hcc.SelectedNode.Tag, -1);
                                // For TYP 154, the Tag must be a TLAKELGASDATA, or the cast
                                // throws. The device gets port 0 and two TYP 30 inputs with
                                // indices 0 and 1.
                                if (newNode.Tag.Typ == (Telves.Comms.Core.Enums.TYP)154)
                                {
                                    ((ZARIZENIDATA)(TLAKELGASDATA)(object)newNode.Tag).Bit_PORT = (Telves.Comms.Core.Enums.ZARIZENIPORT)0;
                                    // SelectedNode is set to the new device before each iqc call,
                                    // so the second input starts from the same selection even if
                                    // iqc or juc moved it.
                                    this.hcc.SelectedNode = newNode;
                                    TreeNodeStructure firstInput = this.iqc(this.hcc, (Telves.Comms.Core.Enums.TYP)30, 0);
                                    this.hcb.juc(firstInput);
                                    ((VELICINADATA)(ANALOGDATA)(object)firstInput.Tag).Bit_VelicinaMetrolog = false;
                                    this.hcc.SelectedNode = newNode;
                                    TreeNodeStructure secondInput = this.iqc(this.hcc, (Telves.Comms.Core.Enums.TYP)30, 1);
                                    this.hcb.juc(secondInput);
                                    ((VELICINADATA)(ANALOGDATA)(object)secondInput.Tag).Bit_VelicinaMetrolog = false;
                                }

                                break;
                        }
                    }

                    // When something was created, its data is passed to iwl; otherwise isc is
                    // called. This also covers a new system, because that branch leaves newNode
                    // null.
                    if ((object)newNode != null)
                    {
                        this.iwl(newNode.Tag);
                    }
                    else
                    {
                        this.isc();
                    }
                }
                else
                {
                    this.hcb.ShowStatusMessage(string.Concat(dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.bgf(), am.la(-1429794010)));
                }

                // Any wait cursor set by the system-creation branch is cleared on every add path,
                // including the missing-Tag path.
                System.Windows.Input.Mouse.OverrideCursor = null;
            }
        }
    }
}
