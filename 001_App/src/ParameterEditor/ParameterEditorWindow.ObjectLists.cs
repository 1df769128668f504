/*
 * Fills the window's list controls with entries built from the parameter tree. Each loader first
 * clears its target list, then either walks every node by absolute index or asks GetNodeStructure
 * for the 0th, 1st, 2nd… node of one type until none is returned. Matching nodes become ListEntry
 * items carrying the tag's Nazev as Name, Oznaceni as Mark and the tag object itself. The first
 * five loaders all write into ChannelList, so each call replaces what the previous one put there.
 * LoadAnalogSignals writes into ListPeriods, and the Fill methods write into the list passed in.
 * Most loaders end with a pass that sets each entry's appearance and highlight from
 * ObjectTypeChecks.IsModelTask.
 */
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;

namespace ParameterEditor
{
    public sealed partial class ParameterEditorWindow : Window
    {
        /// <summary>
        /// Lists every tree node tagged CITAC or CITACPRE in ChannelList, in absolute index order
        /// from 0 to GetNodeCount(true) - 1.
        /// </summary>
        private void LoadCounters()
        {
            // Clearing first means repeated calls rebuild the list instead of appending
            // duplicates.
            ChannelList.Items.Clear();
            for (int i = 0; i < Tree.GetNodeCount(true); i++)
            {
                // The null test comes first and && short-circuits it, so nodes without a tag are
                // skipped before Typ is read.
                if (Tree.GetTreeNodeAbsoluteIndex(i).Tag != null && (Tree.GetTreeNodeAbsoluteIndex(i).Tag.Typ == TYP.CITAC || Tree.GetTreeNodeAbsoluteIndex(i).Tag.Typ == TYP.CITACPRE))
                {
                    ListEntry lb = new ListEntry();
                    // Both accepted types are cast to CITACDATA, so a tag of either type that is
                    // not a CITACDATA throws InvalidCastException here.
                    lb.Name = ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)Tree.GetTreeNodeAbsoluteIndex(i).Tag).Nazev;
                    lb.Mark = ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)Tree.GetTreeNodeAbsoluteIndex(i).Tag).Oznaceni;
                    // The entry keeps the tag object itself, so code reading the selection later
                    // works on the same object the tree holds.
                    lb.Tag = Tree.GetTreeNodeAbsoluteIndex(i).Tag;
                    ChannelList.Items.Add(lb);
                }
            }
        }

        /// <summary>
        /// Same walk as LoadCounters, but only SERVISCITAC tags are taken, and they are read as
        /// CITACPREPDATA.
        /// </summary>
        private void LoadPrepaymentCounters()
        {
            ChannelList.Items.Clear();
            for (int i = 0; i < Tree.GetNodeCount(true); i++)
            {
                if (Tree.GetTreeNodeAbsoluteIndex(i).Tag != null && Tree.GetTreeNodeAbsoluteIndex(i).Tag.Typ == TYP.SERVISCITAC)
                {
                    ListEntry lb = new ListEntry();
                    // A SERVISCITAC tag that is not a CITACPREPDATA makes this cast throw.
                    lb.Name = ((Telves.Comms.Core.DataFabric.PARAM.CITACPREPDATA)Tree.GetTreeNodeAbsoluteIndex(i).Tag).Nazev;
                    lb.Mark = ((Telves.Comms.Core.DataFabric.PARAM.CITACPREPDATA)Tree.GetTreeNodeAbsoluteIndex(i).Tag).Oznaceni;
                    lb.Tag = Tree.GetTreeNodeAbsoluteIndex(i).Tag;
                    ChannelList.Items.Add(lb);
                }
            }
        }

        /// <summary>
        /// Same walk again, taking ANALOG tags as ANALOGDATA into ChannelList.
        /// </summary>
        private void LoadAnalogPrepayments()
        {
            ChannelList.Items.Clear();
            for (int i = 0; i < Tree.GetNodeCount(true); i++)
            {
                if (Tree.GetTreeNodeAbsoluteIndex(i).Tag != null && Tree.GetTreeNodeAbsoluteIndex(i).Tag.Typ == TYP.ANALOG)
                {
                    ListEntry lb = new ListEntry();
                    lb.Name = ((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)Tree.GetTreeNodeAbsoluteIndex(i).Tag).Nazev;
                    lb.Mark = ((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)Tree.GetTreeNodeAbsoluteIndex(i).Tag).Oznaceni;
                    lb.Tag = Tree.GetTreeNodeAbsoluteIndex(i).Tag;
                    ChannelList.Items.Add(lb);
                }
            }
        }

        /// <summary>
        /// Lists KOEFPRE nodes by asking GetNodeStructure for index 0, 1, 2… in turn rather than
        /// walking the whole tree.
        /// </summary>
        private void LoadCoefficients()
        {
            ChannelList.Items.Clear();
            // i counts the nodes found so far and is also the index of the next lookup.
            int i = 0;
            Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure clKType;
            do
            {
                var tType = TYP.KOEFPRE;

                // The index is passed as a byte. The loop ends at the first index for which no
                // node structure is returned, so numbering must be contiguous from 0. For example,
                // if indices 0, 1 and 3 exist, only 0 and 1 are listed.
                clKType = Telves.Comms.Core.DataFabric.PARAM.GetNodeStructure(Tree.Nodes, tType, (byte)i);

                if (clKType != null)
                {
                    ListEntry lb = new ListEntry();
                    lb.Name = ((Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA)clKType.Tag).Nazev;
                    lb.Mark = ((Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA)clKType.Tag).Oznaceni;
                    lb.Tag = clKType.Tag;
                    ChannelList.Items.Add(lb);
                    // i advances only after a hit. A miss leaves clKType null, and the while test
                    // ends the loop.
                    i++;
                }
            } while (clKType != null);
        }

        /// <summary>
        /// Same indexed lookup as LoadCoefficients, for MODEM nodes read as MODEMDATA.
        /// </summary>
        private void LoadModems()
        {
            ChannelList.Items.Clear();
            int i = 0;
            Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure clKType = null;
            do
            {
                var tType = TYP.MODEM;

                // Each pass searches Tree.Nodes again for the i-th MODEM structure. A null result
                // ends the do-while after this iteration.
                clKType = Telves.Comms.Core.DataFabric.PARAM.GetNodeStructure(Tree.Nodes, tType, (byte)i);

                if (clKType != null)
                {
                    ListEntry lb = new ListEntry();
                    lb.Name = ((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)clKType.Tag).Nazev;
                    lb.Mark = ((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)clKType.Tag).Oznaceni;
                    lb.Tag = clKType.Tag;
                    ChannelList.Items.Add(lb);
                    i++;
                }
            } while (clKType != null);
        }

        /// <summary>
        /// Builds ListPeriods from the analog object belonging to each TLACITKO, ENCODER or
        /// SIMULATOR node. It logs non-simulator nodes that have no such object, then highlights
        /// model-task entries.
        /// </summary>
        private void LoadAnalogSignals()
        {
            ListPeriods.Items.Clear();
            for (int i = 0; i < Tree.GetNodeCount(true); i++)
            {
                // Reset for every node so a previous node's analog object can never be listed
                // twice by accident.
                Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA clAnalog = null;
                if (Tree.GetTreeNodeAbsoluteIndex(i).Tag != null && (Tree.GetTreeNodeAbsoluteIndex(i).Tag.Typ == TYP.TLACITKO || Tree.GetTreeNodeAbsoluteIndex(i).Tag.Typ == TYP.ENCODER || Tree.GetTreeNodeAbsoluteIndex(i).Tag.Typ == TYP.SIMULATOR))
                {
                    // The owner structure gives the child count checked below and the Text used in
                    // the log message.
                    var cls = Tree.GetTreeNodeAbsoluteIndex(i).Tag.OwnerTreeNodeStructure;

                    clAnalog = null;
                    // A simulator node does not supply its own analog. The controller searches the
                    // whole tree for it, so every simulator node yields whatever that search
                    // returns.
                    if (Tree.GetTreeNodeAbsoluteIndex(i).Tag.Typ == TYP.SIMULATOR)
                    {
                        if (controller.FindSimulatorAnalog(Tree) != null)
                        {
                            // The search is repeated for the cast instead of reusing the first
                            // result.
                            clAnalog = (Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)controller.FindSimulatorAnalog(Tree);
                        }
                    }
                    else
                    {

                        // The child count is read from the owner structure, while the analog is
                        // taken from the first child of the tree node itself.
                        if (cls.Nodes.Count > 0)
                        {
                            clAnalog = (Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)Tree.GetTreeNodeAbsoluteIndex(i).Nodes[0].Tag;
                        }
                    }

                    // Nodes with no analog object add no entry, so ListPeriods can hold fewer
                    // entries than there are matching nodes.
                    if (clAnalog != null)
                    {
                        ListEntry lb = new ListEntry();
                        lb.Name = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)clAnalog).Nazev;
                        lb.Mark = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)clAnalog).Oznaceni;
                        lb.Tag = clAnalog;
                        ListPeriods.Items.Add(lb);
                    }
                    else
                    {
                        // A simulator whose analog is not found is skipped silently. Only button
                        // and encoder nodes are reported.
                        if (Tree.GetTreeNodeAbsoluteIndex(i).Tag.Typ != TYP.SIMULATOR)
                        {
                            // The message joins the owner text, the device name and the device
                            // address with two texts fetched by numeric id from Strings.
                            controller.WriteLog(cls.Text + "_" + DeviceHelper.DeviceName + Strings.Get(228642830) + DeviceHelper.GetDeviceAddress() + Strings.Get(228643473));
                        }
                    }
                }
            }


            // This second pass runs after all entries exist, so every entry gets either the
            // highlighted or the normal appearance.
            for (int i = 0; i < ListPeriods.Items.Count; i++)
            {
                if (ObjectTypeChecks.IsModelTask(((ListEntry)ListPeriods.Items[i]).Tag))
                {
                    ((ListEntry)ListPeriods.Items[i]).Appearance = DeviceHelper.Highlighted;
                    ((ListEntry)ListPeriods.Items[i]).SetHighlighted(true);
                }
                else
                {
                    ((ListEntry)ListPeriods.Items[i]).Appearance = DeviceHelper.Normal;
                    ((ListEntry)ListPeriods.Items[i]).SetHighlighted(false);
                }
            }
        }


        /// <summary>
        /// Fills the given list with CITAC and CITACPRE nodes read as VELICINADATA, then sets
        /// highlight from the model-task check.
        /// </summary>
        private void FillQuantities(ListView list)
        {
            list.Items.Clear();
            for (int i = 0; i < Tree.GetNodeCount(true); i++)
            {

                // The filter matches LoadCounters, but the cast below is to VELICINADATA, not
                // CITACDATA.
                if (Tree.GetTreeNodeAbsoluteIndex(i).Tag != null && (Tree.GetTreeNodeAbsoluteIndex(i).Tag.Typ == TYP.CITAC || Tree.GetTreeNodeAbsoluteIndex(i).Tag.Typ == TYP.CITACPRE))
                {
                    ListEntry lb = new ListEntry();
                    lb.Name = ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)Tree.GetTreeNodeAbsoluteIndex(i).Tag).Nazev;
                    lb.Mark = ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)Tree.GetTreeNodeAbsoluteIndex(i).Tag).Oznaceni;
                    lb.Tag = Tree.GetTreeNodeAbsoluteIndex(i).Tag;
                    list.Items.Add(lb);
                }
            }

            // Appearance and the highlight flag are set together so the two cannot disagree.
            for (int i = 0; i < list.Items.Count; i++)
            {
                if (ObjectTypeChecks.IsModelTask(((ListEntry)list.Items[i]).Tag))
                {
                    ((ListEntry)list.Items[i]).Appearance = DeviceHelper.Highlighted;
                    ((ListEntry)list.Items[i]).SetHighlighted(true);
                }
                else
                {
                    ((ListEntry)list.Items[i]).Appearance = DeviceHelper.Normal;
                    ((ListEntry)list.Items[i]).SetHighlighted(false);
                }
            }

        }

        /// <summary>
        /// Fills the given list with VSTUP nodes, keeping only the low input numbers when the input
        /// sits under a button group, a simulator group or a simulator.
        /// </summary>
        private void FillInputs(ListView list)
        {
            list.Items.Clear();
            for (int i = 0; i < Tree.GetNodeCount(true); i++)
            {
                if (Tree.GetTreeNodeAbsoluteIndex(i).Tag != null && Tree.GetTreeNodeAbsoluteIndex(i).Tag.Typ == TYP.VSTUP)
                {
                    // Tag.Parent is dereferenced without a check, so each VSTUP tag is expected to
                    // have a parent.
                    if (Tree.GetTreeNodeAbsoluteIndex(i).Tag.Parent.Typ == TYP.TLACITKO_GROUP || Tree.GetTreeNodeAbsoluteIndex(i).Tag.Parent.Typ == TYP.SIMULATOR_GROUP || Tree.GetTreeNodeAbsoluteIndex(i).Tag.Parent.Typ == TYP.SIMULATOR)
                    {
                        // Under TLACITKO_GROUP or SIMULATOR, Vstup 0 to 3 pass. Vstup 4 is
                        // dropped.
                        if ((Tree.GetTreeNodeAbsoluteIndex(i).Tag.Parent.Typ == TYP.TLACITKO_GROUP || Tree.GetTreeNodeAbsoluteIndex(i).Tag.Parent.Typ == TYP.SIMULATOR) && ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)Tree.GetTreeNodeAbsoluteIndex(i).Tag).Vstup < 4)
                        {
                            ListEntry lb = new ListEntry();
                            lb.Name = ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)Tree.GetTreeNodeAbsoluteIndex(i).Tag).Nazev;
                            lb.Mark = ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)Tree.GetTreeNodeAbsoluteIndex(i).Tag).Oznaceni;
                            lb.Tag = Tree.GetTreeNodeAbsoluteIndex(i).Tag;
                            list.Items.Add(lb);
                        }
                        // Under SIMULATOR_GROUP the limit is lower: Vstup 0 to 2 pass. For
                        // example, Vstup 3 is listed under a button group but not under a
                        // simulator group. The parent types of the two tests never overlap, so a
                        // node is added at most once.
                        if ((Tree.GetTreeNodeAbsoluteIndex(i).Tag.Parent.Typ == TYP.SIMULATOR_GROUP) && ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)Tree.GetTreeNodeAbsoluteIndex(i).Tag).Vstup < 3)
                        {
                            ListEntry lb = new ListEntry();
                            lb.Name = ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)Tree.GetTreeNodeAbsoluteIndex(i).Tag).Nazev;
                            lb.Mark = ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)Tree.GetTreeNodeAbsoluteIndex(i).Tag).Oznaceni;
                            lb.Tag = Tree.GetTreeNodeAbsoluteIndex(i).Tag;
                            list.Items.Add(lb);
                        }
                    }
                    else
                    {
                        // Inputs under any other parent are all listed, whatever their Vstup.
                        ListEntry lb = new ListEntry();
                        lb.Name = ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)Tree.GetTreeNodeAbsoluteIndex(i).Tag).Nazev;
                        lb.Mark = ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)Tree.GetTreeNodeAbsoluteIndex(i).Tag).Oznaceni;
                        lb.Tag = Tree.GetTreeNodeAbsoluteIndex(i).Tag;
                        list.Items.Add(lb);
                    }
                }
            }

            // Highlighting runs over the finished list, the same way as in the other Fill methods.
            for (int i = 0; i < list.Items.Count; i++)
            {
                if (ObjectTypeChecks.IsModelTask(((ListEntry)list.Items[i]).Tag))
                {
                    ((ListEntry)list.Items[i]).Appearance = DeviceHelper.Highlighted;
                    ((ListEntry)list.Items[i]).SetHighlighted(true);
                }
                else
                {
                    ((ListEntry)list.Items[i]).Appearance = DeviceHelper.Normal;
                    ((ListEntry)list.Items[i]).SetHighlighted(false);
                }
            }

        }

        /// <summary>
        /// Fills the given list with ANALOG nodes that belong to neither buttons, encoders, button
        /// groups, simulator groups nor simulators.
        /// </summary>
        private void FillAnalogInputs(ListView list)
        {
            list.Items.Clear();
            for (int i = 0; i < Tree.GetNodeCount(true); i++)
            {

                if (Tree.GetTreeNodeAbsoluteIndex(i).Tag != null && (Tree.GetTreeNodeAbsoluteIndex(i).Tag.Typ == TYP.ANALOG))
                {
                    // This test looks at the tree node's parent and its tag. That parent must
                    // exist and carry a tag, or this line throws.
                    if ((Tree.GetTreeNodeAbsoluteIndex(i).Parent.Tag.Typ != TYP.TLACITKO && Tree.GetTreeNodeAbsoluteIndex(i).Parent.Tag.Typ != TYP.ENCODER))
                    {
                        // This second test looks at the data parent (Tag.Parent). That is a
                        // different relation from the tree parent above, so both are checked.
                        if (Tree.GetTreeNodeAbsoluteIndex(i).Tag.Parent.Typ != TYP.TLACITKO_GROUP && Tree.GetTreeNodeAbsoluteIndex(i).Tag.Parent.Typ != TYP.SIMULATOR_GROUP && Tree.GetTreeNodeAbsoluteIndex(i).Tag.Parent.Typ != TYP.SIMULATOR)
                        {
                            ListEntry lb = new ListEntry();
                            lb.Name = ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)Tree.GetTreeNodeAbsoluteIndex(i).Tag).Nazev;
                            lb.Mark = ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)Tree.GetTreeNodeAbsoluteIndex(i).Tag).Oznaceni;
                            lb.Tag = Tree.GetTreeNodeAbsoluteIndex(i).Tag;
                            list.Items.Add(lb);
                        }
                    }
                }
            }

            for (int i = 0; i < list.Items.Count; i++)
            {
                if (ObjectTypeChecks.IsModelTask(((ListEntry)list.Items[i]).Tag))
                {
                    ((ListEntry)list.Items[i]).Appearance = DeviceHelper.Highlighted;
                    ((ListEntry)list.Items[i]).SetHighlighted(true);
                }
                else
                {
                    ((ListEntry)list.Items[i]).Appearance = DeviceHelper.Normal;
                    ((ListEntry)list.Items[i]).SetHighlighted(false);
                }
            }
        }

        /// <summary>
        /// Fills the given list with VELICINA nodes, setting each entry's highlight before it is
        /// added instead of in a second pass.
        /// </summary>
        private void FillOutputs(ListView list)
        {
            list.Items.Clear();
            for (int i = 0; i < Tree.GetNodeCount(true); i++)
            {
                if (Tree.GetTreeNodeAbsoluteIndex(i).Tag != null && (Tree.GetTreeNodeAbsoluteIndex(i).Tag.Typ == TYP.VELICINA))
                {
                    ListEntry lb = new ListEntry();
                    lb.Name = ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)Tree.GetTreeNodeAbsoluteIndex(i).Tag).Nazev;
                    lb.Mark = ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)Tree.GetTreeNodeAbsoluteIndex(i).Tag).Oznaceni;
                    lb.Tag = Tree.GetTreeNodeAbsoluteIndex(i).Tag;
                    // The check is made on lb.Tag, which is the node's tag assigned just above.
                    if (ObjectTypeChecks.IsModelTask(lb.Tag))
                    {
                        lb.Appearance = DeviceHelper.Highlighted;
                        lb.SetHighlighted(true);
                    }
                    else
                    {
                        lb.Appearance = DeviceHelper.Normal;
                        lb.SetHighlighted(false);
                    }
                    list.Items.Add(lb);
                }
            }
        }

        /// <summary>
        /// Fills the given list with DIGITAL nodes read as VELICINADATA, then sets highlight from
        /// the model-task check.
        /// </summary>
        private void FillStatuses(ListView list)
        {
            list.Items.Clear();
            for (int i = 0; i < Tree.GetNodeCount(true); i++)
            {
                if (Tree.GetTreeNodeAbsoluteIndex(i).Tag != null && (Tree.GetTreeNodeAbsoluteIndex(i).Tag.Typ == TYP.DIGITAL))
                {
                    ListEntry lb = new ListEntry();
                    lb.Name = ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)Tree.GetTreeNodeAbsoluteIndex(i).Tag).Nazev;
                    lb.Mark = ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)Tree.GetTreeNodeAbsoluteIndex(i).Tag).Oznaceni;
                    lb.Tag = Tree.GetTreeNodeAbsoluteIndex(i).Tag;
                    list.Items.Add(lb);
                }
            }

            for (int i = 0; i < list.Items.Count; i++)
            {
                if (ObjectTypeChecks.IsModelTask(((ListEntry)list.Items[i]).Tag))
                {
                    ((ListEntry)list.Items[i]).Appearance = DeviceHelper.Highlighted;
                    ((ListEntry)list.Items[i]).SetHighlighted(true);
                }
                else
                {
                    ((ListEntry)list.Items[i]).Appearance = DeviceHelper.Normal;
                    ((ListEntry)list.Items[i]).SetHighlighted(false);
                }
            }
        }

        /// <summary>
        /// Fills the given list with ANALOGHODNOTA nodes read as ANALOGDATA, then sets highlight
        /// the same way.
        /// </summary>
        private void FillAnalogValues(ListView list)
        {
            list.Items.Clear();
            for (int i = 0; i < Tree.GetNodeCount(true); i++)
            {
                if (Tree.GetTreeNodeAbsoluteIndex(i).Tag != null && (Tree.GetTreeNodeAbsoluteIndex(i).Tag.Typ == TYP.ANALOGHODNOTA))
                {
                    ListEntry lb = new ListEntry();
                    // An ANALOGHODNOTA tag that is not an ANALOGDATA makes this cast throw.
                    lb.Name = ((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)Tree.GetTreeNodeAbsoluteIndex(i).Tag).Nazev;
                    lb.Mark = ((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)Tree.GetTreeNodeAbsoluteIndex(i).Tag).Oznaceni;
                    lb.Tag = Tree.GetTreeNodeAbsoluteIndex(i).Tag;
                    list.Items.Add(lb);
                }
            }

            for (int i = 0; i < list.Items.Count; i++)
            {
                if (ObjectTypeChecks.IsModelTask(((ListEntry)list.Items[i]).Tag))
                {
                    ((ListEntry)list.Items[i]).Appearance = DeviceHelper.Highlighted;
                    ((ListEntry)list.Items[i]).SetHighlighted(true);
                }
                else
                {
                    ((ListEntry)list.Items[i]).Appearance = DeviceHelper.Normal;
                    ((ListEntry)list.Items[i]).SetHighlighted(false);
                }
            }
        }


    }

}
