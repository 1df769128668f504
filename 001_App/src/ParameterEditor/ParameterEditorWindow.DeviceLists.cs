/*
 * Fills WPF ListView controls with entries built from nodes of the window's Tree. Each method
 * clears its list and walks every node by absolute index up to GetNodeCount(true). It tests each
 * node's Tag type against the NodeTypes constants and adds a ListEntry carrying the tag's Nazev,
 * Oznaceni and the tag itself. PopulateDeviceList splits device quantities into two lists, chosen
 * by the k flag and by the device variant that controller reports, then marks in-use entries as
 * highlighted. PopulateByTypeFilter and PopulateTypedItems select by type only and set no display
 * state.
 */
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;
namespace ParameterEditor
{
    public sealed partial class ParameterEditorWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        /// <summary>
        /// Names for the TYP values that this partial class compares node tags against. The
        /// ListedType constants carry only their number and serve just as members of the type set
        /// in PopulateByTypeFilter.
        /// </summary>
        private static class NodeTypes
        {
            public const TYP Analog = (TYP)30;
            public const TYP Quantity = (TYP)31;
            public const TYP DerivedQuantity = (TYP)32;
            public const TYP CounterQuantity = (TYP)53;
            public const TYP DeviceA = (TYP)132;
            public const TYP DeviceB = (TYP)129;
            public const TYP DeviceC = (TYP)135;
            public const TYP ParentGroupA = (TYP)37;
            public const TYP ParentGroupB = (TYP)38;
            public const TYP ObjectList = (TYP)50;
            public const TYP CounterList = (TYP)52;
            public const TYP TypedQuantity = (TYP)70;
            public const TYP ListedType33 = (TYP)33;
            public const TYP ListedType34 = (TYP)34;
            public const TYP ListedType35 = (TYP)35;
            public const TYP ListedType36 = (TYP)36;
            public const TYP ListedType45 = (TYP)45;
            public const TYP ListedType46 = (TYP)46;
            public const TYP ListedType47 = (TYP)47;
            public const TYP ListedType49 = (TYP)49;
            public const TYP ListedType54 = (TYP)54;
            public const TYP ListedType56 = (TYP)56;
            public const TYP ListedType57 = (TYP)57;
            public const TYP ListedType58 = (TYP)58;
            public const TYP ListedType68 = (TYP)68;
            public const TYP ListedType69 = (TYP)69;
            public const TYP ListedType72 = (TYP)72;
            public const TYP ListedType73 = (TYP)73;
            public const TYP ListedType74 = (TYP)74;
            public const TYP ListedType75 = (TYP)75;
            public const TYP ListedType76 = (TYP)76;
            public const TYP ListedType77 = (TYP)77;
            public const TYP ListedType78 = (TYP)78;
            public const TYP ListedType79 = (TYP)79;
            public const TYP ListedType87 = (TYP)87;
        }
		
		/// <summary>
		/// Builds one of two complementary lists of device data. With k true it takes Analog nodes
		/// outside the two parent groups plus the higher-numbered Quantity inputs. With k false it
		/// takes the lower Quantity inputs plus DerivedQuantity and CounterQuantity. Only nodes
		/// whose tag Parent has type DeviceA, DeviceB or DeviceC are considered.
		/// </summary>
		private void PopulateDeviceList(bool k, System.Windows.Controls.ListView q)
        {
            // Clearing first means a repeat call rebuilds the list instead of appending
            // duplicates.
            q.Items.Clear();
            // GetNodeCount(true) is evaluated again on every pass, and each node is fetched by its
            // absolute index, so entries are added in that index order.
            for(int j = 0; j < Tree.GetNodeCount(true); j++)
            {
                // The null check guards every later Typ read, so untagged nodes are skipped.
                if(Tree.GetTreeNodeAbsoluteIndex(j).Tag != null && ((Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.Analog)|| (Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.Quantity) || (Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.DerivedQuantity) || (Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.CounterQuantity)))
                {
                    // Precondition: a node of the four quantity types must have a tag Parent that
                    // can be cast to ZARIZENIDATA, because the explicit cast throws
                    // InvalidCastException otherwise.
                    if (((ZARIZENIDATA)Tree.GetTreeNodeAbsoluteIndex(j).Tag.Parent).Typ == NodeTypes.DeviceA|| ((ZARIZENIDATA)Tree.GetTreeNodeAbsoluteIndex(j).Tag.Parent).Typ == NodeTypes.DeviceB || ((ZARIZENIDATA)Tree.GetTreeNodeAbsoluteIndex(j).Tag.Parent).Typ == NodeTypes.DeviceC)
                    {
                        if (k)
                        {
                            // Reading Parent.Tag.Typ assumes that an Analog node has a tree parent
                            // with a non-null tag. Analog nodes directly under ParentGroupA or
                            // ParentGroupB are left out.
                            if (Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.Analog && (Tree.GetTreeNodeAbsoluteIndex(j).Parent.Tag.Typ != NodeTypes.ParentGroupA && Tree.GetTreeNodeAbsoluteIndex(j).Parent.Tag.Typ != NodeTypes.ParentGroupB))
                            {
                                if (k)
                                {
                                    // The entry keeps a reference to the node's tag object
                                    // alongside the copied Nazev and Oznaceni.
                                    ListEntry ns = new ListEntry();
                                    ns.Name = ((ANALOGDATA)Tree.GetTreeNodeAbsoluteIndex(j).Tag).Nazev;
                                    ns.Mark = ((ANALOGDATA)Tree.GetTreeNodeAbsoluteIndex(j).Tag).Oznaceni;
                                    ns.Tag = Tree.GetTreeNodeAbsoluteIndex(j).Tag;
                                    q.Items.Add(ns);
                                }
                            }
                            // The limit depends on the device variant: above 2 for variant A,
                            // above 3 for variants B and C. The false branch takes the rest, up
                            // to 2 (A) or 3 (B/C), so each Quantity appears in one list.
                            if (Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.Quantity && controller.IsDeviceVariantA(Tree) && ((VELICINADATA)Tree.GetTreeNodeAbsoluteIndex(j).Tag).Vstup > 2)
                            {
                                ListEntry ls = new ListEntry();
                                ls.Name = ((VELICINADATA)Tree.GetTreeNodeAbsoluteIndex(j).Tag).Nazev;
                                ls.Mark = ((VELICINADATA)Tree.GetTreeNodeAbsoluteIndex(j).Tag).Oznaceni;
                                ls.Tag = Tree.GetTreeNodeAbsoluteIndex(j).Tag;
                                q.Items.Add(ls);
                            }
                            if (Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.Quantity && (controller.IsDeviceVariantB(Tree) || controller.IsDeviceVariantC(Tree)) && ((VELICINADATA)Tree.GetTreeNodeAbsoluteIndex(j).Tag).Vstup > 3)
                            {
                                ListEntry lt = new ListEntry();
                                lt.Name = ((VELICINADATA)Tree.GetTreeNodeAbsoluteIndex(j).Tag).Nazev;
                                lt.Mark = ((VELICINADATA)Tree.GetTreeNodeAbsoluteIndex(j).Tag).Oznaceni;
                                lt.Tag = Tree.GetTreeNodeAbsoluteIndex(j).Tag;
                                q.Items.Add(lt);
                            }
                        }
                        else
                        {
                            // Worked case: for variant A, a Quantity with Vstup 2 lands here and
                            // not in the k-true list, while Vstup 3 goes only to the k-true list.
                            if (Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.Quantity && controller.IsDeviceVariantA(Tree) && ((VELICINADATA)Tree.GetTreeNodeAbsoluteIndex(j).Tag).Vstup < 3)
                            {
                                ListEntry lu = new ListEntry();
                                lu.Name = ((VELICINADATA)Tree.GetTreeNodeAbsoluteIndex(j).Tag).Nazev;
                                lu.Mark = ((VELICINADATA)Tree.GetTreeNodeAbsoluteIndex(j).Tag).Oznaceni;
                                lu.Tag = Tree.GetTreeNodeAbsoluteIndex(j).Tag;
                                q.Items.Add(lu);
                            }
                            // For variants B and C, a Quantity with Vstup 3 is listed here, while
                            // Vstup 4 appears only in the k-true list.
                            if (Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.Quantity && (controller.IsDeviceVariantB(Tree) || controller.IsDeviceVariantC(Tree)) && ((VELICINADATA)Tree.GetTreeNodeAbsoluteIndex(j).Tag).Vstup < 4)
                            {
                                ListEntry lv = new ListEntry();
                                lv.Name = ((VELICINADATA)Tree.GetTreeNodeAbsoluteIndex(j).Tag).Nazev;
                                lv.Mark = ((VELICINADATA)Tree.GetTreeNodeAbsoluteIndex(j).Tag).Oznaceni;
                                lv.Tag = Tree.GetTreeNodeAbsoluteIndex(j).Tag;
                                q.Items.Add(lv);
                            }
                        }
                        // DerivedQuantity and CounterQuantity nodes are read through VELICINADATA
                        // and appear only in the k-false list, whatever the variant or Vstup.
                        if (!k && (Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.DerivedQuantity || Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.CounterQuantity))
                        {
                            ListEntry ly = new ListEntry();
                            ly.Name = ((VELICINADATA)Tree.GetTreeNodeAbsoluteIndex(j).Tag).Nazev;
                            ly.Mark = ((VELICINADATA)Tree.GetTreeNodeAbsoluteIndex(j).Tag).Oznaceni;
                            ly.Tag = Tree.GetTreeNodeAbsoluteIndex(j).Tag;
                            q.Items.Add(ly);
                        }
                    }
                }
            }
            // A second pass over the entries just added. Each entry whose tag
            // ObjectTypeChecks.IsInUse reports as in use gets DeviceHelper.Highlighted and every
            // other entry gets DeviceHelper.Normal. SetHighlighted is kept in step with
            // DisplayState.
            for (int j = 0; j < q.Items.Count; j++)
            {
                if (ObjectTypeChecks.IsInUse(((ListEntry)q.Items[j]).Tag))
                {
                    ((ListEntry)q.Items[j]).DisplayState = DeviceHelper.Highlighted;
                    ((ListEntry)q.Items[j]).SetHighlighted(true);
                }
                else
                {
                    ((ListEntry)q.Items[j]).DisplayState = DeviceHelper.Normal;
                    ((ListEntry)q.Items[j]).SetHighlighted(false);
                }
            }          
        }
        
        /// <summary>
        /// Fills k with the nodes whose types belong to the set tied to filter q. Only ObjectList
        /// and CounterList select anything, so any other q leaves k empty after the clear. The
        /// CounterList set (CounterQuantity and ListedType33) is contained in the ObjectList set,
        /// so those nodes show up under either filter.
        /// </summary>
        private void PopulateByTypeFilter(System.Windows.Controls.ListView k, Telves.Comms.Core.Enums.TYP q)
        {
            k.Items.Clear();
            for (int j = 0; j < Tree.GetNodeCount(true); j++)
            {
                // q stays fixed for the whole call, so at most one of the two blocks below can
                // fire for a node. The ObjectList set also includes nodes whose own type is
                // ObjectList or CounterList.
                if (Tree.GetTreeNodeAbsoluteIndex(j).Tag != null && (q == NodeTypes.ObjectList))
                {
                    if (Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.Analog || Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.ListedType56 || Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.ListedType58 || Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.ObjectList || Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.ListedType36 || Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.ListedType47 || Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.ListedType74 || Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.ListedType75 || Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.ListedType76 || Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.DerivedQuantity || Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.CounterQuantity || Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.ListedType49 || Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.ListedType45 || Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.ListedType54 || Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.ListedType57 || Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.CounterList || Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.ListedType33 || Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.ListedType46 || Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.ListedType72 || Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.ListedType73 || Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.ListedType68 || Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.ListedType79 || Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.ListedType69 || Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.ListedType34 || Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.ListedType87 || Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.ListedType35 || Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.ListedType77 || Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.ListedType78)
                    {
                        ListEntry ly = new ListEntry();
                        // Every matched tag is read through OBJEKTCISLODATA, so each type in the
                        // set must be castable to it or the cast throws.
                        ly.Name = ((OBJEKTCISLODATA)Tree.GetTreeNodeAbsoluteIndex(j).Tag).Nazev;
                        ly.Mark = ((OBJEKTCISLODATA)Tree.GetTreeNodeAbsoluteIndex(j).Tag).Oznaceni;
                        ly.Tag = Tree.GetTreeNodeAbsoluteIndex(j).Tag;
                        k.Items.Add(ly);
                    }                    
                }
                if (Tree.GetTreeNodeAbsoluteIndex(j).Tag != null && (q == NodeTypes.CounterList))
                {
                    // This narrower test applies only when q is CounterList, and each match is
                    // read through OBJEKTCISLODATA as in the ObjectList block.
                    if (Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.CounterQuantity || Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.ListedType33)
                    {
                        ListEntry ns = new ListEntry();
                        ns.Name = ((OBJEKTCISLODATA)Tree.GetTreeNodeAbsoluteIndex(j).Tag).Nazev;
                        ns.Mark = ((OBJEKTCISLODATA)Tree.GetTreeNodeAbsoluteIndex(j).Tag).Oznaceni;
                        ns.Tag = Tree.GetTreeNodeAbsoluteIndex(j).Tag;
                        k.Items.Add(ns);
                    }
                }
            }
        }

        /// <summary>
        /// Lists every TypedQuantity node, read through VELICINADATA. Unlike PopulateDeviceList, it
        /// applies no parent, variant or in-use check.
        /// </summary>
        private void PopulateTypedItems(System.Windows.Controls.ListView k)
        {
            k.Items.Clear();
            for (int j = 0; j < Tree.GetNodeCount(true); j++)
            {
                // The null check comes first, so untagged nodes never reach the Typ comparison or
                // the cast.
                if (Tree.GetTreeNodeAbsoluteIndex(j).Tag != null && Tree.GetTreeNodeAbsoluteIndex(j).Tag.Typ == NodeTypes.TypedQuantity)
                {
                    ListEntry ly = new ListEntry();
                    ly.Name = ((VELICINADATA)Tree.GetTreeNodeAbsoluteIndex(j).Tag).Nazev;
                    ly.Mark = ((VELICINADATA)Tree.GetTreeNodeAbsoluteIndex(j).Tag).Oznaceni;
                    ly.Tag = Tree.GetTreeNodeAbsoluteIndex(j).Tag;
                    k.Items.Add(ly);
                }
            }
        }
    }
}
