/*
 * Fills the window's list views with entries taken from DeviceTree nodes, picking each node by the
 * TYP of the OBJEKTDATA held in its Tag. Most methods walk every node by absolute index.
 * ListType36Nodes and ListType141Nodes instead ask PARAM.GetNodeStructure for consecutive numbered
 * nodes of one type until none comes back. Each match becomes a ListEntry whose Name comes from
 * PARAM.DejNazev, whose Mark comes from PARAM.DejCelouZnackuPromennych and whose Tag holds the
 * node's data object, so a selected entry leads back to that object. HostList and ChildList are
 * shared fields of the window, while the other methods fill whichever ListView the caller passes
 * in. Several methods then style each entry by Common.IsFree.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace DeviceConfig
{
    public sealed partial class ParameterEditorWindow : Window
    {
        //------------------------------------------------------------------------------
        private void ListType33Items()
        {
            // Rebuilds HostList from scratch so that repeated calls do not pile up duplicate
            // entries; it lists every DISCRETE_INPUT node and applies no free/used styling.
            HostList.Items.Clear();
            // GetNodeCount(true) is read again on each pass, and GetTreeNodeAbsoluteIndex(I) walks
            // the whole tree in one flat order, so nested nodes are reached without recursion.
            for (int I = 0; I < DeviceTree.GetNodeCount(true); I++)
            {
                // The null check must come first: && short-circuits, so nodes without data are
                // skipped before the cast to OBJEKTDATA runs, and a non-null Tag of any other type
                // would throw here.
                if ((DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag != null) && (((OBJEKTDATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag).Typ == TYP.DISCRETE_INPUT))
                {
                    var lstbxDiV = new ListEntry();
                    lstbxDiV.Name = PARAM.DejNazev((CITACPREPDATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag);
                    // The Tag and the tree node itself are both passed, with the fixed mode
                    // CELADATOVA and false, so every list in this file builds its Mark the same
                    // way.
                    lstbxDiV.Mark = PARAM.DejCelouZnackuPromennych(DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag, MODDEJCELOUZNACKUPROMENNYCH.CELADATOVA, DeviceTree.GetTreeNodeAbsoluteIndex(I), false);
                    lstbxDiV.Tag = DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag;
                    HostList.Items.Add(lstbxDiV);
                }
            }
        }
        //------------------------------------------------------------------------------
        private void ListType30Items()
        {
            // Same pattern as ListType33Items but for ANALOG nodes, and again with no IsFree
            // styling; HostList is cleared first.
            HostList.Items.Clear();
            for (int I = 0; I < DeviceTree.GetNodeCount(true); I++)
            {
                // Only the TYP of the data object decides membership, so ANALOG nodes anywhere in
                // the tree are listed, whatever their parent.
                if ((DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag != null) && (((OBJEKTDATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag).Typ == TYP.ANALOG))
                {
                    var lstbxAiV = new ListEntry();
                    lstbxAiV.Name = PARAM.DejNazev((ANALOGDATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag);
                    lstbxAiV.Mark = PARAM.DejCelouZnackuPromennych(DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag, MODDEJCELOUZNACKUPROMENNYCH.CELADATOVA, DeviceTree.GetTreeNodeAbsoluteIndex(I), false);
                    lstbxAiV.Tag = DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag;
                    HostList.Items.Add(lstbxAiV);
                }
            }
        }
        //------------------------------------------------------------------------------
        internal void ListFilteredAnalogs(Int32 Ind)
        {

            // HostList is not cleared here, so the matches are appended after whatever HostList
            // already holds. The Ind parameter is not read in this body.
            for (int I = 0; I < DeviceTree.GetNodeCount(true); I++)
            {
                // A node qualifies only when it is ANALOG, its Cislo (read through
                // OBJEKTCISLODATA) is 0, 1, 2 or 3, and Common.IsFree holds for it. For example,
                // Cislo 2 and free is listed, Cislo 2 and not free is skipped, and Cislo 4 is
                // skipped whatever IsFree returns. Each disjunct repeats the same IsFree call, so
                // the test amounts to Cislo in 0..3 and free.
                if ((DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag != null) && (((OBJEKTDATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag).Typ == TYP.ANALOG)
                  && ((((OBJEKTCISLODATA)((ANALOGDATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag)).Cislo == 0 && Common.IsFree(DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag))
                  || (((OBJEKTCISLODATA)((ANALOGDATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag)).Cislo == 1 && Common.IsFree(DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag))
                  || (((OBJEKTCISLODATA)((ANALOGDATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag)).Cislo == 2 && Common.IsFree(DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag))
                  || (((OBJEKTCISLODATA)((ANALOGDATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag)).Cislo == 3 && Common.IsFree(DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag))))
                {
                    // Free-ness is already enforced by the filter, so no background or SetName
                    // styling follows.
                    var lstbxAi = new ListEntry();
                    lstbxAi.Name = PARAM.DejNazev((ANALOGDATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag);
                    lstbxAi.Mark = PARAM.DejCelouZnackuPromennych(DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag, MODDEJCELOUZNACKUPROMENNYCH.CELADATOVA, DeviceTree.GetTreeNodeAbsoluteIndex(I), false);
                    lstbxAi.Tag = DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag;
                    HostList.Items.Add(lstbxAi);
                }
            }
        }
        //------------------------------------------------------------------------------
        private void FillChildListWithStates()
        {
            // Refills ChildList in two passes: first collect the entries, then style each one by
            // free status.
            ChildList.Items.Clear();
            for (int I = 0; I < DeviceTree.GetNodeCount(true); I++)
            {
                // MASURING_CHANEL and IR_VELICINA nodes are matched, but the entry describes each
                // node's first child rather than the node itself.
                if ((DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag != null) && ((((OBJEKTDATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag).Typ == TYP.MASURING_CHANEL) || ((OBJEKTDATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag).Typ == TYP.IR_VELICINA))
                {
                    var lstbxMiV = new ListEntry();
                    // Nodes[0] assumes every matched node has at least one child, and that child's
                    // Tag is cast to ANALOGDATA for the name. The Mark and Tag below use the child
                    // too.
                    lstbxMiV.Name = PARAM.DejNazev((ANALOGDATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Nodes[0].Tag);
                    lstbxMiV.Mark = PARAM.DejCelouZnackuPromennych(DeviceTree.GetTreeNodeAbsoluteIndex(I).Nodes[0].Tag, MODDEJCELOUZNACKUPROMENNYCH.CELADATOVA, DeviceTree.GetTreeNodeAbsoluteIndex(I).Nodes[0], false);
                    lstbxMiV.Tag = DeviceTree.GetTreeNodeAbsoluteIndex(I).Nodes[0].Tag;
                    ChildList.Items.Add(lstbxMiV);
                }
            }
            // The second pass runs over the finished list, so its styling covers every entry added
            // above.
            for (int I = 0; I < ChildList.Items.Count; I++)
            {
                // Free objects get the LST_FON background and SetName(true). All others get
                // LST_SEDY and SetName(false).
                if (Common.IsFree(((ListEntry)ChildList.Items[I]).Tag))
                {
                    ((ListEntry)ChildList.Items[I]).Background = UiLabels.LST_FON;
                    ((ListEntry)ChildList.Items[I]).SetName(true);
                }
                else
                {
                    ((ListEntry)ChildList.Items[I]).Background = UiLabels.LST_SEDY;
                    ((ListEntry)ChildList.Items[I]).SetName(false);
                }
            }
        }
        //------------------------------------------------------------------------------
        private void ListType32Or53Items(ListView LstbxCiV)
        {
            // Fills the list the caller passes in, not HostList, so the same code can serve any
            // ListView; the list is cleared first.
            LstbxCiV.Items.Clear();
            for (int I = 0; I < DeviceTree.GetNodeCount(true); I++)
            {
                // CONTROL_VALUE and RELE_VALUE nodes are merged into one list in tree order, not
                // grouped by type.
                if ((DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag != null) && ((((OBJEKTDATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag).Typ == TYP.CONTROL_VALUE) || ((OBJEKTDATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag).Typ == TYP.RELE_VALUE))
                {
                    var lstbxCiV = new ListEntry();
                    // The Tag is cast to VELICINADATA for the name, so every node of either
                    // matched TYP must hold that type.
                    lstbxCiV.Name = PARAM.DejNazev((VELICINADATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag);
                    lstbxCiV.Mark = PARAM.DejCelouZnackuPromennych(DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag, MODDEJCELOUZNACKUPROMENNYCH.CELADATOVA, DeviceTree.GetTreeNodeAbsoluteIndex(I), false);
                    lstbxCiV.Tag = DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag;
                    LstbxCiV.Items.Add(lstbxCiV);
                }
            }
            // Same free/used styling as FillChildListWithStates, applied after all entries are
            // added.
            for (int I = 0; I < LstbxCiV.Items.Count; I++)
            {
                if (Common.IsFree(((ListEntry)LstbxCiV.Items[I]).Tag))
                {
                    ((ListEntry)LstbxCiV.Items[I]).Background = UiLabels.LST_FON;
                    ((ListEntry)LstbxCiV.Items[I]).SetName(true);
                }
                else
                {
                    ((ListEntry)LstbxCiV.Items[I]).Background = UiLabels.LST_SEDY;
                    ((ListEntry)LstbxCiV.Items[I]).SetName(false);
                }
            }
        }
        //------------------------------------------------------------------------------
        private void ListType50Items(ListView LstbxAi)
        {
            // Lists ANALOG_OUTPUT nodes into the given ListView, after clearing it.
            LstbxAi.Items.Clear();
            for (int I = 0; I < DeviceTree.GetNodeCount(true); I++)
            {
                // Only ANALOG_OUTPUT matches here; plain ANALOG nodes are left to ListType30Items
                // and the other ANALOG lists.
                if ((DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag != null) && (((OBJEKTDATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag).Typ == TYP.ANALOG_OUTPUT))
                {
                    var lstbxAi = new ListEntry();
                    lstbxAi.Name = PARAM.DejNazev((ANALOGDATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag);
                    lstbxAi.Mark = PARAM.DejCelouZnackuPromennych(DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag, MODDEJCELOUZNACKUPROMENNYCH.CELADATOVA, DeviceTree.GetTreeNodeAbsoluteIndex(I), false);
                    lstbxAi.Tag = DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag;
                    LstbxAi.Items.Add(lstbxAi);
                }
            }
            // Free entries get LST_FON and SetName(true), used ones LST_SEDY and SetName(false).
            for (int I = 0; I < LstbxAi.Items.Count; I++)
            {
                if (Common.IsFree(((ListEntry)LstbxAi.Items[I]).Tag))
                {
                    ((ListEntry)LstbxAi.Items[I]).Background = UiLabels.LST_FON;
                    ((ListEntry)LstbxAi.Items[I]).SetName(true);
                }
                else
                {
                    ((ListEntry)LstbxAi.Items[I]).Background = UiLabels.LST_SEDY;
                    ((ListEntry)LstbxAi.Items[I]).SetName(false);
                }
            }
        }
        //------------------------------------------------------------------------------
        private void ListType51Items(ListView LstbxAoV)
        {
            // Lists ANALOG_VALUE nodes into the given ListView, clearing it first.
            LstbxAoV.Items.Clear();
            for (int I = 0; I < DeviceTree.GetNodeCount(true); I++)
            {
                // The Tag is read as VELICINADATA for the name below, unlike the ANALOGDATA cast
                // used for ANALOG and ANALOG_OUTPUT nodes.
                if ((DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag != null) && (((OBJEKTDATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag).Typ == TYP.ANALOG_VALUE))
                {
                    var lstbxAoV = new ListEntry();
                    lstbxAoV.Name = PARAM.DejNazev((VELICINADATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag);
                    lstbxAoV.Mark = PARAM.DejCelouZnackuPromennych(DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag, MODDEJCELOUZNACKUPROMENNYCH.CELADATOVA, DeviceTree.GetTreeNodeAbsoluteIndex(I), false);
                    lstbxAoV.Tag = DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag;
                    LstbxAoV.Items.Add(lstbxAoV);
                }
            }
            for (int I = 0; I < LstbxAoV.Items.Count; I++)
            {
                if (Common.IsFree(((ListEntry)LstbxAoV.Items[I]).Tag))
                {
                    ((ListEntry)LstbxAoV.Items[I]).Background = UiLabels.LST_FON;
                    ((ListEntry)LstbxAoV.Items[I]).SetName(true);
                }
                else
                {
                    ((ListEntry)LstbxAoV.Items[I]).Background = UiLabels.LST_SEDY;
                    ((ListEntry)LstbxAoV.Items[I]).SetName(false);
                }
            }
        }
        //------------------------------------------------------------------------------
        private void ListType52Items(ListView LstbxKoeVV)
        {
            // Lists DISCRETE_VALUE nodes. Each entry is styled as it is built rather than in a
            // second pass, and the result is the same as in the two-pass methods.
            LstbxKoeVV.Items.Clear();
            for (int I = 0; I < DeviceTree.GetNodeCount(true); I++)
            {
                if ((DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag != null) && (((OBJEKTDATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag).Typ == TYP.DISCRETE_VALUE))
                {
                    var lstbxKoeVV = new ListEntry();
                    lstbxKoeVV.Name = PARAM.DejNazev((VELICINADATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag);
                    lstbxKoeVV.Mark = PARAM.DejCelouZnackuPromennych(DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag, MODDEJCELOUZNACKUPROMENNYCH.CELADATOVA, DeviceTree.GetTreeNodeAbsoluteIndex(I), false);
                    lstbxKoeVV.Tag = DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag;
                    // Styling happens before Items.Add, so each entry already has its background
                    // and name state when it enters the list.
                    if (Common.IsFree(lstbxKoeVV.Tag))
                    {
                        lstbxKoeVV.Background = UiLabels.LST_FON;
                        lstbxKoeVV.SetName(true);
                    }
                    else
                    {
                        lstbxKoeVV.Background = UiLabels.LST_SEDY;
                        lstbxKoeVV.SetName(false);
                    }
                    LstbxKoeVV.Items.Add(lstbxKoeVV);
                }
            }
        }
        //------------------------------------------------------------------------------
        private void ListType36Nodes()
        {
            // Fetches DISCRETE_OUTPUT_STAT nodes by number, starting at 0, instead of scanning the
            // whole tree.
            HostList.Items.Clear();
            TreeNodeStructure StmpN = null;
            Int32 N = 0;
            // The loop stops at the first number for which GetNodeStructure returns null. If
            // numbers 0, 1 and 3 exist, only 0 and 1 are listed, because the lookup for 2 ends the
            // loop.
            do
            {
                // N is narrowed to a byte for the lookup.
                StmpN = PARAM.GetNodeStructure(DeviceTree.Nodes, TYP.DISCRETE_OUTPUT_STAT, (byte)N);
                if (StmpN != null)
                {
                    var lstbxKoe = new ListEntry();
                    lstbxKoe.Name = PARAM.DejNazev((KOEFPREPDATA)StmpN.Tag);
                    lstbxKoe.Mark = PARAM.DejCelouZnackuPromennych(StmpN.Tag, MODDEJCELOUZNACKUPROMENNYCH.CELADATOVA, StmpN, false);
                    lstbxKoe.Tag = StmpN.Tag;
                    HostList.Items.Add(lstbxKoe);
                    // N only advances after a hit. A miss leaves StmpN null, and that ends the
                    // do/while.
                    N++;
                }
            } while (StmpN != null);
        }
        //------------------------------------------------------------------------------
        private void ListType141Nodes()
        {
            // Same numbered lookup as ListType36Nodes, but for DEVICE nodes, whose Tag is read as
            // MODEMDATA for the name.
            HostList.Items.Clear();
            TreeNodeStructure StmpN = null;
            Int32 N = 0;
            do
            {
                // Listing stops at the first gap in the numbering, exactly as in ListType36Nodes.
                StmpN = PARAM.GetNodeStructure(DeviceTree.Nodes, TYP.DEVICE, (byte)N);
                if (StmpN != null)
                {
                    var lstbxModem = new ListEntry();
                    lstbxModem.Name = PARAM.DejNazev((MODEMDATA)StmpN.Tag);
                    lstbxModem.Mark = PARAM.DejCelouZnackuPromennych(StmpN.Tag, MODDEJCELOUZNACKUPROMENNYCH.CELADATOVA, StmpN, false);
                    lstbxModem.Tag = StmpN.Tag;
                    HostList.Items.Add(lstbxModem);
                    N++;
                }
            } while (StmpN != null);
        }
        //------------------------------------------------------------------------------
        private void ListInputItems(ListView LstbxOs)
        {
            // Lists ANALOG_INPUT_VALUE nodes, filtered by their Vstup index against the TYP of the
            // owning object, then styles every entry by free status.
            LstbxOs.Items.Clear();
            Int32 I = 0;
            for (I = 0; I < DeviceTree.GetNodeCount(true); I++)
            {
                // Only the data object's own TYP is tested here; the owner check that follows uses
                // OBJEKTDATA.Parent, not the tree node's parent.
                if ((DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag != null) && (((OBJEKTDATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag).Typ == TYP.ANALOG_INPUT_VALUE))
                {
                    // Owners of type ANALOG_INPUT, ANALOG_INPUT_PIO or VELICINA_RIDICI get a Vstup
                    // limit. An entry under any other owner is listed with no limit.
                    if (((OBJEKTDATA)((OBJEKTDATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag).Parent).Typ == TYP.ANALOG_INPUT || ((OBJEKTDATA)((OBJEKTDATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag).Parent).Typ == TYP.ANALOG_INPUT_PIO || ((OBJEKTDATA)((OBJEKTDATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag).Parent).Typ == TYP.VELICINA_RIDICI)
                    {
                        // Under ANALOG_INPUT or VELICINA_RIDICI, Vstup must be below 4. For
                        // example, Vstup 3 is listed and Vstup 4 is dropped.
                        if ((((OBJEKTDATA)((OBJEKTDATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag).Parent).Typ == TYP.ANALOG_INPUT || ((OBJEKTDATA)((OBJEKTDATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag).Parent).Typ == TYP.VELICINA_RIDICI) && ((VELICINADATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag).Vstup < 4)
                        {
                            var lstbxOsC = new ListEntry();
                            lstbxOsC.Name = PARAM.DejNazev((VELICINADATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag);
                            lstbxOsC.Mark = PARAM.DejCelouZnackuPromennych(DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag, MODDEJCELOUZNACKUPROMENNYCH.CELADATOVA, DeviceTree.GetTreeNodeAbsoluteIndex(I), false);
                            lstbxOsC.Tag = DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag;
                            LstbxOs.Items.Add(lstbxOsC);
                        }
                        else if ((((OBJEKTDATA)((OBJEKTDATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag).Parent).Typ == TYP.ANALOG_INPUT_PIO) && ((VELICINADATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag).Vstup < 3)
                        {
                            // Under ANALOG_INPUT_PIO the limit is tighter: Vstup must be below 3,
                            // so Vstup 3 is dropped here even though it would pass under
                            // ANALOG_INPUT. An entry under one of the three owner types that fails
                            // its limit is not listed at all.
                            var lstbxOs = new ListEntry();
                            lstbxOs.Name = PARAM.DejNazev((VELICINADATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag);
                            lstbxOs.Mark = PARAM.DejCelouZnackuPromennych(DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag, MODDEJCELOUZNACKUPROMENNYCH.CELADATOVA, DeviceTree.GetTreeNodeAbsoluteIndex(I), false);
                            lstbxOs.Tag = DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag;
                            LstbxOs.Items.Add(lstbxOs);
                        }
                    }
                    else
                    {
                        // The owner is none of the three limited types, so the entry is listed
                        // whatever its Vstup.
                        var lstbxOs = new ListEntry();
                        lstbxOs.Name = PARAM.DejNazev((VELICINADATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag);
                        lstbxOs.Mark = PARAM.DejCelouZnackuPromennych(DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag, MODDEJCELOUZNACKUPROMENNYCH.CELADATOVA, DeviceTree.GetTreeNodeAbsoluteIndex(I), false);
                        lstbxOs.Tag = DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag;
                        LstbxOs.Items.Add(lstbxOs);
                    }
                }
            }
            for (I = 0; I < LstbxOs.Items.Count; I++)
            {
                if (Common.IsFree(((ListEntry)LstbxOs.Items[I]).Tag))
                {
                    ((ListEntry)LstbxOs.Items[I]).Background = UiLabels.LST_FON;
                    ((ListEntry)LstbxOs.Items[I]).SetName(true);
                }
                else
                {
                    ((ListEntry)LstbxOs.Items[I]).Background = UiLabels.LST_SEDY;
                    ((ListEntry)LstbxOs.Items[I]).SetName(false);
                }
            }
        }
        //------------------------------------------------------------------------------
        private void ListUnassignedAnalogs(ListView LstbxKoeVV)
        {
            // Lists ANALOG nodes that sit outside two kinds of owner, then styles each entry by
            // Common.IsFree.
            LstbxKoeVV.Items.Clear();
            Int32 I = 0;
            for (I = 0; I < DeviceTree.GetNodeCount(true); I++)
            {
                if ((DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag != null) && (((OBJEKTDATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag).Typ == TYP.ANALOG))
                {
                    // The first test uses the tree: a node whose parent tree node holds
                    // MASURING_CHANEL or IR_VELICINA data is skipped. This reads Parent.Tag, so
                    // each ANALOG node needs a parent node whose Tag is an OBJEKTDATA.
                    if (((OBJEKTDATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Parent.Tag).Typ != TYP.MASURING_CHANEL && !(((OBJEKTDATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Parent.Tag).Typ == TYP.IR_VELICINA))
                    {
                        // The second test uses the data object's Parent: owners of type
                        // ANALOG_INPUT, ANALOG_INPUT_PIO or VELICINA_RIDICI are excluded too, so
                        // only ANALOGs that pass both parent checks are listed.
                        if (((OBJEKTDATA)((OBJEKTDATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag).Parent).Typ != TYP.ANALOG_INPUT && ((OBJEKTDATA)((OBJEKTDATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag).Parent).Typ != TYP.ANALOG_INPUT_PIO && !(((OBJEKTDATA)((OBJEKTDATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag).Parent).Typ == TYP.VELICINA_RIDICI))
                        {
                            var lstbxKoeVV = new ListEntry();
                            // Unlike ListType30Items, which reads ANALOG Tags as ANALOGDATA, this
                            // cast reads them as VELICINADATA for the name.
                            lstbxKoeVV.Name = PARAM.DejNazev((VELICINADATA)DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag);
                            lstbxKoeVV.Mark = PARAM.DejCelouZnackuPromennych(DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag, MODDEJCELOUZNACKUPROMENNYCH.CELADATOVA, DeviceTree.GetTreeNodeAbsoluteIndex(I), false);
                            lstbxKoeVV.Tag = DeviceTree.GetTreeNodeAbsoluteIndex(I).Tag;
                            LstbxKoeVV.Items.Add(lstbxKoeVV);
                        }
                    }
                }
            }
            // Same free/used styling pass as the other lists: LST_FON and SetName(true) when free,
            // LST_SEDY and SetName(false) otherwise.
            for (I = 0; I < LstbxKoeVV.Items.Count; I++)
            {
                if (Common.IsFree(((ListEntry)LstbxKoeVV.Items[I]).Tag))
                {
                    ((ListEntry)LstbxKoeVV.Items[I]).Background = UiLabels.LST_FON;
                    ((ListEntry)LstbxKoeVV.Items[I]).SetName(true);
                }
                else
                {
                    ((ListEntry)LstbxKoeVV.Items[I]).Background = UiLabels.LST_SEDY;
                    ((ListEntry)LstbxKoeVV.Items[I]).SetName(false);
                }
            }
        }
    }
}
