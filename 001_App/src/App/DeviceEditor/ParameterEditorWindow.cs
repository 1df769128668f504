/*
 * Builds the entries of the parameter editor's list views from the nodes of DeviceTree, selecting
 * nodes by the Typ of the data object in their Tag. Most methods walk every node of the flattened
 * tree by absolute index; the coefficient and modem fillers instead ask PARAM.GetNodeStructure for
 * numbered nodes of one type until none is returned. Each entry is an ArchiveItem whose Name and
 * Mark come from the PARAM helpers and whose Tag keeps the node's data object. The Fill methods
 * write into ListView728, LoadGroupedItems into DeviceList, and the Load…Into methods into the
 * list they are given. The Load methods, unlike the Fill methods, also style each entry as active
 * or inactive according to NodeSelection.
 */
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.DeviceEditor
{
    public partial class ParameterEditorWindow : Window
{
	/// <summary>
	/// Lists nodes whose Tag has Typ 32 or 53. It matches the filter of LoadMeasurementInto but
	/// casts the Tag to CITACDATA for the name and sets no active state.
	/// </summary>
	private void FillMeasurementNodes()
	{
		ListView728.Items.Clear();
		// The flat view counts every node of the tree, so nested nodes are reached by absolute
		// index as well as top-level ones; the count is read again on every pass.
		for (int i = 0; i < DeviceTree.GetNodeCount(flatViev: true); i++)
		{
			// The null check must come first, because nodes without a Tag carry no Typ to compare.
			if (DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag != null && (DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag.Typ == (TYP)32 || DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag.Typ == (TYP)53))
			{
				ArchiveItem item = new ArchiveItem();
				item.Name = PARAM.DejNazev((CITACDATA)DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag);
				item.Mark = PARAM.DejCelouZnackuPromennych(DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag, MODDEJCELOUZNACKUPROMENNYCH.OBJEKTTYP, DeviceTree.GetTreeNodeAbsoluteIndex(i));
				// The Tag keeps the data object itself, so later code can reach the parameter from
				// the selected entry.
				item.Tag = DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag;
				ListView728.Items.Add(item);
			}
		}
	}

	/// <summary>
	/// Same walk as FillMeasurementNodes, but it takes only Typ 33 and names the entry through a
	/// CITACPREPDATA cast.
	/// </summary>
	private void FillPreparedDataNodes()
	{
		ListView728.Items.Clear();
		for (int i = 0; i < DeviceTree.GetNodeCount(flatViev: true); i++)
		{
			if (DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag != null && DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag.Typ == (TYP)33)
			{
				ArchiveItem item = new ArchiveItem();
				item.Name = PARAM.DejNazev((CITACPREPDATA)DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag);
				item.Mark = PARAM.DejCelouZnackuPromennych(DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag, MODDEJCELOUZNACKUPROMENNYCH.OBJEKTTYP, DeviceTree.GetTreeNodeAbsoluteIndex(i));
				item.Tag = DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag;
				ListView728.Items.Add(item);
			}
		}
	}

	/// <summary>
	/// Same walk, restricted to Typ 30, with the name read through an ANALOGDATA cast.
	/// </summary>
	private void FillAnalogNodes()
	{
		ListView728.Items.Clear();
		for (int i = 0; i < DeviceTree.GetNodeCount(flatViev: true); i++)
		{
			if (DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag != null && DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag.Typ == (TYP)30)
			{
				ArchiveItem item = new ArchiveItem();
				item.Name = PARAM.DejNazev((ANALOGDATA)DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag);
				item.Mark = PARAM.DejCelouZnackuPromennych(DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag, MODDEJCELOUZNACKUPROMENNYCH.OBJEKTTYP, DeviceTree.GetTreeNodeAbsoluteIndex(i));
				item.Tag = DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag;
				ListView728.Items.Add(item);
			}
		}
	}

	/// <summary>
	/// Rather than walking the tree, it requests Typ 36 nodes by consecutive index from
	/// PARAM.GetNodeStructure and stops at the first index that returns null.
	/// </summary>
	private void FillCoefficientNodes()
	{
		ListView728.Items.Clear();
		int index = 0;
		while (true)
		{
			// The index is cast to byte for the lookup.
			PARAM.TreeNodeStructure nodeStructure = PARAM.GetNodeStructure(DeviceTree.Nodes, (TYP)36, (byte)index);
			if (nodeStructure != null)
			{
				ArchiveItem item = new ArchiveItem();
				item.Name = PARAM.DejNazev((KOEFPREPDATA)nodeStructure.Tag);
				item.Mark = PARAM.DejCelouZnackuPromennych(nodeStructure.Tag, MODDEJCELOUZNACKUPROMENNYCH.OBJEKTTYP, nodeStructure);
				item.Tag = nodeStructure.Tag;
				ListView728.Items.Add(item);
				// The index advances only after a hit. For example, if indexes 0, 1 and 2 return
				// nodes and 3 returns null, three entries are added and the loop ends.
				index++;
			}
			// This null test is the only exit from the while loop, so the loop needs
			// GetNodeStructure to return null at some index.
			if (nodeStructure == null)
			{
				break;
			}
		}
	}

	/// <summary>
	/// Same indexed lookup as FillCoefficientNodes, here for Typ 141 nodes named through a
	/// MODEMDATA cast.
	/// </summary>
	private void FillModemNodes()
	{
		ListView728.Items.Clear();
		int index = 0;
		while (true)
		{
			PARAM.TreeNodeStructure nodeStructure = PARAM.GetNodeStructure(DeviceTree.Nodes, (TYP)141, (byte)index);
			if (nodeStructure != null)
			{
				ArchiveItem item = new ArchiveItem();
				item.Name = PARAM.DejNazev((MODEMDATA)nodeStructure.Tag);
				item.Mark = PARAM.DejCelouZnackuPromennych(nodeStructure.Tag, MODDEJCELOUZNACKUPROMENNYCH.OBJEKTTYP, nodeStructure);
				item.Tag = nodeStructure.Tag;
				ListView728.Items.Add(item);
				index++;
			}
			if (nodeStructure == null)
			{
				break;
			}
		}
	}

	/// <summary>
	/// Unlike the other Fill methods, it does not clear ListView728 first, so its entries are
	/// appended to whatever the list already holds.
	/// </summary>
	internal void FillFilteredAnalogNodes(int channel)
	{
		for (int i = 0; i < DeviceTree.GetNodeCount(flatViev: true); i++)
		{
			// For a Typ 30 node, the four ORed branches together mean that Cislo is 0, 1, 2 or 3
			// and NodeSelection.IsActive accepts the Tag. A node with Cislo 4 is skipped even if
			// it is active, and an inactive node with Cislo 2 is skipped too.
			if (DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag != null && DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag.Typ == (TYP)30 && (((OBJEKTCISLODATA)(ANALOGDATA)DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag).Cislo == 0 && NodeSelection.IsActive(DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag) || ((OBJEKTCISLODATA)(ANALOGDATA)DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag).Cislo == 1 && NodeSelection.IsActive(DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag) || ((OBJEKTCISLODATA)(ANALOGDATA)DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag).Cislo == 2 && NodeSelection.IsActive(DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag) || ((OBJEKTCISLODATA)(ANALOGDATA)DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag).Cislo == 3 && NodeSelection.IsActive(DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag)))
			{
				ArchiveItem item = new ArchiveItem();
				item.Name = PARAM.DejNazev((ANALOGDATA)DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag);
				item.Mark = PARAM.DejCelouZnackuPromennych(DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag, MODDEJCELOUZNACKUPROMENNYCH.OBJEKTTYP, DeviceTree.GetTreeNodeAbsoluteIndex(i));
				item.Tag = DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag;
				ListView728.Items.Add(item);
			}
		}
	}

	/// <summary>
	/// Fills DeviceList from Typ 37 and 38 nodes, but each entry describes that node's first child
	/// rather than the node itself.
	/// </summary>
	private void LoadGroupedItems()
	{
		DeviceList.Items.Clear();
		for (int i = 0; i < DeviceTree.GetNodeCount(flatViev: true); i++)
		{
			if (DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag != null && (DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag.Typ == (TYP)37 || DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag.Typ == (TYP)38))
			{
				ArchiveItem item = new ArchiveItem();
				// Nodes[0] requires every Typ 37 or 38 node to have at least one child; the
				// child's Tag is cast to ANALOGDATA.
				item.Name = PARAM.DejNazev((ANALOGDATA)DeviceTree.GetTreeNodeAbsoluteIndex(i).Nodes[0].Tag);
				item.Mark = PARAM.DejCelouZnackuPromennych(DeviceTree.GetTreeNodeAbsoluteIndex(i).Nodes[0].Tag, MODDEJCELOUZNACKUPROMENNYCH.OBJEKTTYP, DeviceTree.GetTreeNodeAbsoluteIndex(i).Nodes[0]);
				item.Tag = DeviceTree.GetTreeNodeAbsoluteIndex(i).Nodes[0].Tag;
				DeviceList.Items.Add(item);
			}
		}
		// A second pass over the finished list sets Appearance and the active flag together, so
		// that the two always agree for every entry.
		for (int i = 0; i < DeviceList.Items.Count; i++)
		{
			if (NodeSelection.IsActive(((ArchiveItem)DeviceList.Items[i]).Tag))
			{
				((ArchiveItem)DeviceList.Items[i]).Appearance = ItemStyles.Active;
				((ArchiveItem)DeviceList.Items[i]).SetActive(true);
			}
			else
			{
				((ArchiveItem)DeviceList.Items[i]).Appearance = ItemStyles.Inactive;
				((ArchiveItem)DeviceList.Items[i]).SetActive(false);
			}
		}
	}

	/// <summary>
	/// Takes the same Typ 32 and 53 nodes as FillMeasurementNodes, names them through a
	/// VELICINADATA cast, and then marks their selection state.
	/// </summary>
	private void LoadMeasurementInto(ListView listView)
	{
		listView.Items.Clear();
		for (int i = 0; i < DeviceTree.GetNodeCount(flatViev: true); i++)
		{
			if (DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag != null && (DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag.Typ == (TYP)32 || DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag.Typ == (TYP)53))
			{
				ArchiveItem item = new ArchiveItem();
				item.Name = PARAM.DejNazev((VELICINADATA)DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag);
				item.Mark = PARAM.DejCelouZnackuPromennych(DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag, MODDEJCELOUZNACKUPROMENNYCH.OBJEKTTYP, DeviceTree.GetTreeNodeAbsoluteIndex(i));
				item.Tag = DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag;
				listView.Items.Add(item);
			}
		}
		for (int i = 0; i < listView.Items.Count; i++)
		{
			if (NodeSelection.IsActive(((ArchiveItem)listView.Items[i]).Tag))
			{
				((ArchiveItem)listView.Items[i]).Appearance = ItemStyles.Active;
				((ArchiveItem)listView.Items[i]).SetActive(true);
			}
			else
			{
				((ArchiveItem)listView.Items[i]).Appearance = ItemStyles.Inactive;
				((ArchiveItem)listView.Items[i]).SetActive(false);
			}
		}
	}

	/// <summary>
	/// Takes Typ 31 nodes and filters them by the Typ of the data object's Parent and by the Vstup
	/// value.
	/// </summary>
	private void LoadVariableInto(ListView listView)
	{
		listView.Items.Clear();
		for (int i = 0; i < DeviceTree.GetNodeCount(flatViev: true); i++)
		{
			if (DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag != null && DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag.Typ == (TYP)31)
			{
				// Only these three parent types limit Vstup; a Typ 31 node under any other parent
				// falls to the else branch and is always listed.
				if (DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag.Parent.Typ == (TYP)132 || DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag.Parent.Typ == (TYP)129 || DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag.Parent.Typ == (TYP)135)
				{
					// Under a parent of Typ 132 or 135 the node is kept when Vstup is below 4. For
					// example, Vstup 3 is kept and Vstup 4 is dropped.
					if ((DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag.Parent.Typ == (TYP)132 || DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag.Parent.Typ == (TYP)135) && ((VELICINADATA)(object)DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag).Vstup < 4)
					{
						ArchiveItem item = new ArchiveItem();
						item.Name = PARAM.DejNazev((VELICINADATA)DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag);
						item.Mark = PARAM.DejCelouZnackuPromennych(DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag, MODDEJCELOUZNACKUPROMENNYCH.OBJEKTTYP, DeviceTree.GetTreeNodeAbsoluteIndex(i));
						item.Tag = DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag;
						listView.Items.Add(item);
					}
					// Under a parent of Typ 129 the bound is lower: Vstup 3 is dropped here, while
					// Vstup 2 is kept.
					if (DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag.Parent.Typ == (TYP)129 && ((VELICINADATA)(object)DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag).Vstup < 3)
					{
						ArchiveItem item = new ArchiveItem();
						item.Name = PARAM.DejNazev((VELICINADATA)DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag);
						item.Mark = PARAM.DejCelouZnackuPromennych(DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag, MODDEJCELOUZNACKUPROMENNYCH.OBJEKTTYP, DeviceTree.GetTreeNodeAbsoluteIndex(i));
						item.Tag = DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag;
						listView.Items.Add(item);
					}
				}
				else
				{
					ArchiveItem item = new ArchiveItem();
					item.Name = PARAM.DejNazev((VELICINADATA)DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag);
					item.Mark = PARAM.DejCelouZnackuPromennych(DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag, MODDEJCELOUZNACKUPROMENNYCH.OBJEKTTYP, DeviceTree.GetTreeNodeAbsoluteIndex(i));
					item.Tag = DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag;
					listView.Items.Add(item);
				}
			}
		}
		// Marks each listed entry active or inactive from NodeSelection, the same way as the other
		// Load methods.
		for (int i = 0; i < listView.Items.Count; i++)
		{
			if (NodeSelection.IsActive(((ArchiveItem)listView.Items[i]).Tag))
			{
				((ArchiveItem)listView.Items[i]).Appearance = ItemStyles.Active;
				((ArchiveItem)listView.Items[i]).SetActive(true);
			}
			else
			{
				((ArchiveItem)listView.Items[i]).Appearance = ItemStyles.Inactive;
				((ArchiveItem)listView.Items[i]).SetActive(false);
			}
		}
	}

	/// <summary>
	/// Lists Typ 30 nodes that do not belong to the groups or parents handled by LoadGroupedItems
	/// and LoadVariableInto.
	/// </summary>
	private void LoadFilteredAnalogInto(ListView listView)
	{
		listView.Items.Clear();
		for (int i = 0; i < DeviceTree.GetNodeCount(flatViev: true); i++)
		{
			// The && chain reads Parent.Tag only after the node has passed the Typ 30 test, so
			// every Typ 30 node needs a tree parent with a non-null Tag. The tree parent's Typ
			// excludes 37 and 38, and the data object's Parent excludes 132, 129 and 135.
			if (DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag != null && DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag.Typ == (TYP)30 && DeviceTree.GetTreeNodeAbsoluteIndex(i).Parent.Tag.Typ != (TYP)37 && DeviceTree.GetTreeNodeAbsoluteIndex(i).Parent.Tag.Typ != (TYP)38 && DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag.Parent.Typ != (TYP)132 && DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag.Parent.Typ != (TYP)129 && DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag.Parent.Typ != (TYP)135)
			{
				ArchiveItem item = new ArchiveItem();
				item.Name = PARAM.DejNazev((VELICINADATA)DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag);
				item.Mark = PARAM.DejCelouZnackuPromennych(DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag, MODDEJCELOUZNACKUPROMENNYCH.OBJEKTTYP, DeviceTree.GetTreeNodeAbsoluteIndex(i));
				item.Tag = DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag;
				listView.Items.Add(item);
			}
		}
		for (int i = 0; i < listView.Items.Count; i++)
		{
			if (NodeSelection.IsActive(((ArchiveItem)listView.Items[i]).Tag))
			{
				((ArchiveItem)listView.Items[i]).Appearance = ItemStyles.Active;
				((ArchiveItem)listView.Items[i]).SetActive(true);
			}
			else
			{
				((ArchiveItem)listView.Items[i]).Appearance = ItemStyles.Inactive;
				((ArchiveItem)listView.Items[i]).SetActive(false);
			}
		}
	}

	/// <summary>
	/// Lists Typ 52 nodes. It sets each entry's selection state before adding it, in one pass,
	/// which gives the same result as the second loop the other Load methods use.
	/// </summary>
	private void LoadType52Into(ListView listView)
	{
		listView.Items.Clear();
		for (int i = 0; i < DeviceTree.GetNodeCount(flatViev: true); i++)
		{
			if (DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag != null && DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag.Typ == (TYP)52)
			{
				ArchiveItem item = new ArchiveItem();
				item.Name = PARAM.DejNazev((VELICINADATA)DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag);
				item.Mark = PARAM.DejCelouZnackuPromennych(DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag, MODDEJCELOUZNACKUPROMENNYCH.OBJEKTTYP, DeviceTree.GetTreeNodeAbsoluteIndex(i));
				item.Tag = DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag;
				if (NodeSelection.IsActive(item.Tag))
				{
					item.Appearance = ItemStyles.Active;
					item.SetActive(true);
				}
				else
				{
					item.Appearance = ItemStyles.Inactive;
					item.SetActive(false);
				}
				listView.Items.Add(item);
			}
		}
	}

	/// <summary>
	/// Lists Typ 51 nodes, named through a VELICINADATA cast, and marks their selection state after
	/// the list is built.
	/// </summary>
	private void LoadType51Into(ListView listView)
	{
		listView.Items.Clear();
		for (int i = 0; i < DeviceTree.GetNodeCount(flatViev: true); i++)
		{
			if (DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag != null && DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag.Typ == (TYP)51)
			{
				ArchiveItem item = new ArchiveItem();
				item.Name = PARAM.DejNazev((VELICINADATA)DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag);
				item.Mark = PARAM.DejCelouZnackuPromennych(DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag, MODDEJCELOUZNACKUPROMENNYCH.OBJEKTTYP, DeviceTree.GetTreeNodeAbsoluteIndex(i));
				item.Tag = DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag;
				listView.Items.Add(item);
			}
		}
		for (int i = 0; i < listView.Items.Count; i++)
		{
			if (NodeSelection.IsActive(((ArchiveItem)listView.Items[i]).Tag))
			{
				((ArchiveItem)listView.Items[i]).Appearance = ItemStyles.Active;
				((ArchiveItem)listView.Items[i]).SetActive(true);
			}
			else
			{
				((ArchiveItem)listView.Items[i]).Appearance = ItemStyles.Inactive;
				((ArchiveItem)listView.Items[i]).SetActive(false);
			}
		}
	}

	/// <summary>
	/// Lists Typ 50 nodes, named through an ANALOGDATA cast rather than VELICINADATA, and then
	/// marks each one active or inactive.
	/// </summary>
	private void LoadType50Into(ListView listView)
	{
		listView.Items.Clear();
		for (int i = 0; i < DeviceTree.GetNodeCount(flatViev: true); i++)
		{
			if (DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag != null && DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag.Typ == (TYP)50)
			{
				ArchiveItem item = new ArchiveItem();
				item.Name = PARAM.DejNazev((ANALOGDATA)DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag);
				item.Mark = PARAM.DejCelouZnackuPromennych(DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag, MODDEJCELOUZNACKUPROMENNYCH.OBJEKTTYP, DeviceTree.GetTreeNodeAbsoluteIndex(i));
				item.Tag = DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag;
				listView.Items.Add(item);
			}
		}
		for (int i = 0; i < listView.Items.Count; i++)
		{
			if (NodeSelection.IsActive(((ArchiveItem)listView.Items[i]).Tag))
			{
				((ArchiveItem)listView.Items[i]).Appearance = ItemStyles.Active;
				((ArchiveItem)listView.Items[i]).SetActive(true);
			}
			else
			{
				((ArchiveItem)listView.Items[i]).Appearance = ItemStyles.Inactive;
				((ArchiveItem)listView.Items[i]).SetActive(false);
			}
		}
	}
}
}
