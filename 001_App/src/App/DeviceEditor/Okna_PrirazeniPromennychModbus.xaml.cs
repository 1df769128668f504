/*
 * Fills WPF ListViews with ArchiveItem entries built from DeviceTree, walking every node by index
 * and choosing nodes by the Typ of each node's tag. RebuildNodeItems splits tags between an input
 * list and an output list using type, parent type, input number and the device model reported by
 * presenter. It then sets each item's highlight and selected state from NodeSelection.
 * RebuildTypedItems and RebuildCategoryItems pick tags from fixed type sets and set no selection
 * state. Each method clears its list first, so calling it again replaces the contents rather than
 * appending, and every item gets its name from PARAM.DejNazev, its mark from
 * PARAM.DejCelouZnackuPromennych in mode 2, and the tag itself.
 */
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;

namespace App.DeviceEditor
{
	/// <summary>
	/// Interakční logika pro Okna_PrirazeniPromennychModbus.xaml
	/// </summary>
	public sealed partial class ParameterEditorWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
	{
		/// <summary>
		/// Metoda slouží k doplnění objektů ve zdrojový ListView podle filtru
		/// </summary>
		/// <param name="outputs">Přepíná se podle toho, zda je filtr na výstup/vstup, jestli False => na vstup, jestli True => na výstup</param>
		/// <param name="list">Zdrojový ListView</param>
		private void RebuildNodeItems(bool outputs, ListView list)
		{
			list.Items.Clear();
			for (int i = 0; i < DeviceTree.GetNodeCount(true); i++)
			{
				var node = DeviceTree.GetTreeNodeAbsoluteIndex(i);
				var tag = node.Tag;
				// Nodes without a tag are skipped before any Typ is read, since every later check
				// dereferences the tag.
				if ((EntityFabric)tag == (EntityFabric)null)
				{
					continue;
				}
				// Only tag types 30, 31, 32 and 53 can reach either list.
				if (tag.Typ != (TYP)30 && tag.Typ != (TYP)31 && tag.Typ != (TYP)32 && tag.Typ != (TYP)53)
				{
					continue;
				}
				// This reads the type of the tag's Parent entity, which must be 132, 129 or 135;
				// the tree node's parent is a separate object, checked below only for type 30.
				var parentTyp = ((PARAM.OBJEKTDATA)(PARAM.ZARIZENIDATA)(object)tag.Parent).Typ;
				if (parentTyp != (TYP)132 && parentTyp != (TYP)129 && parentTyp != (TYP)135)
				{
					continue;
				}
				if (outputs)
				{
					// Type 30 goes only to the output list, and only when the tree parent node's
					// tag type is neither 37 nor 38.
					if (tag.Typ == (TYP)30 && node.Parent.Tag.Typ != (TYP)37 && node.Parent.Tag.Typ != (TYP)38)
					{
						object analog = (PARAM.ANALOGDATA)(object)tag;
						ArchiveItem item = new ArchiveItem();
						item.Name = PARAM.DejNazev(analog);
						item.Mark = PARAM.DejCelouZnackuPromennych((object)tag, (MODDEJCELOUZNACKUPROMENNYCH)2, node, false);
						item.Tag = tag;
						list.Items.Add(item);
					}
					// Input numbers split the list by device model. On a two-input device, inputs
					// 0 to 2 go to the input list and input 3 and above to the output list.
					if (tag.Typ == (TYP)31 && presenter.IsTwoInputDevice(DeviceTree) && ((PARAM.VELICINADATA)(object)tag).Vstup > 2)
					{
						object quantity = (PARAM.VELICINADATA)(object)tag;
						ArchiveItem item = new ArchiveItem();
						item.Name = PARAM.DejNazev(quantity);
						item.Mark = PARAM.DejCelouZnackuPromennych((object)tag, (MODDEJCELOUZNACKUPROMENNYCH)2, node, false);
						item.Tag = tag;
						list.Items.Add(item);
					}
					// On three-input devices inputs 0 to 3 go to the input list and input 4 and
					// above to the output list.
					if (tag.Typ == (TYP)31 && (presenter.IsThreeInputDevice(DeviceTree) || presenter.IsExtendedThreeInputDevice(DeviceTree)) && ((PARAM.VELICINADATA)(object)tag).Vstup > 3)
					{
						object quantity = (PARAM.VELICINADATA)(object)tag;
						ArchiveItem item = new ArchiveItem();
						item.Name = PARAM.DejNazev(quantity);
						item.Mark = PARAM.DejCelouZnackuPromennych((object)tag, (MODDEJCELOUZNACKUPROMENNYCH)2, node, false);
						item.Tag = tag;
						list.Items.Add(item);
					}
				}
				else
				{
					// These conditions are the exact complements of the output-side ones: on a
					// two-input device, Vstup 2 lands here and Vstup 3 in the output list. A type
					// 31 tag on a device matching neither model appears in neither list.
					if (tag.Typ == (TYP)31 && presenter.IsTwoInputDevice(DeviceTree) && ((PARAM.VELICINADATA)(object)tag).Vstup < 3)
					{
						object quantity = (PARAM.VELICINADATA)(object)tag;
						ArchiveItem item = new ArchiveItem();
						item.Name = PARAM.DejNazev(quantity);
						item.Mark = PARAM.DejCelouZnackuPromennych((object)tag, (MODDEJCELOUZNACKUPROMENNYCH)2, node, false);
						item.Tag = tag;
						list.Items.Add(item);
					}
					if (tag.Typ == (TYP)31 && (presenter.IsThreeInputDevice(DeviceTree) || presenter.IsExtendedThreeInputDevice(DeviceTree)) && ((PARAM.VELICINADATA)(object)tag).Vstup < 4)
					{
						object quantity = (PARAM.VELICINADATA)(object)tag;
						ArchiveItem item = new ArchiveItem();
						item.Name = PARAM.DejNazev(quantity);
						item.Mark = PARAM.DejCelouZnackuPromennych((object)tag, (MODDEJCELOUZNACKUPROMENNYCH)2, node, false);
						item.Tag = tag;
						list.Items.Add(item);
					}
				}
				// Types 32 and 53 go only to the input list, whatever the device model.
				if (!outputs && (tag.Typ == (TYP)32 || tag.Typ == (TYP)53))
				{
					object quantity = (PARAM.VELICINADATA)(object)tag;
					ArchiveItem item = new ArchiveItem();
					item.Name = PARAM.DejNazev(quantity);
					item.Mark = PARAM.DejCelouZnackuPromennych((object)tag, (MODDEJCELOUZNACKUPROMENNYCH)2, node, false);
					item.Tag = tag;
					list.Items.Add(item);
				}
			}
			// The items above are newly created, so each one gets its highlight and selected flag
			// here, looked up by its tag in NodeSelection.
			for (int i = 0; i < list.Items.Count; i++)
			{
				ArchiveItem item = (ArchiveItem)list.Items[i];
				if (NodeSelection.IsSelected(item.Tag))
				{
					item.Highlight = ItemStyles.Selected;
					item.SetSelected(true);
				}
				else
				{
					item.Highlight = ItemStyles.Normal;
					item.SetSelected(false);
				}
			}
		}
		/// <summary>
		/// Metoda slouží k doplnění objektů ve zdrojový ListView podle filtru
		/// </summary>
		/// <param name="type">Řídící typy z DB</param>
		private void RebuildTypedItems(ListView list, TYP type)
		{
			list.Items.Clear();
			for (int i = 0; i < DeviceTree.GetNodeCount(true); i++)
			{
				var node = DeviceTree.GetTreeNodeAbsoluteIndex(i);
				var tag = node.Tag;
				if ((EntityFabric)tag == (EntityFabric)null)
				{
					continue;
				}
				var typ = tag.Typ;
				// Only a requested type of 50 or 52 produces items; any other value leaves the
				// list empty. Unlike RebuildNodeItems, there is no parent-type filter and no
				// selection pass.
				if (type == (TYP)50 && (typ == (TYP)30 || typ == (TYP)56 || typ == (TYP)58 || typ == (TYP)50 || typ == (TYP)36 || typ == (TYP)47
					|| typ == (TYP)74 || typ == (TYP)75 || typ == (TYP)76 || typ == (TYP)32 || typ == (TYP)53 || typ == (TYP)49
					|| typ == (TYP)45 || typ == (TYP)54 || typ == (TYP)57 || typ == (TYP)52 || typ == (TYP)33 || typ == (TYP)46
					|| typ == (TYP)72 || typ == (TYP)73 || typ == (TYP)68 || typ == (TYP)79 || typ == (TYP)69 || typ == (TYP)34
					|| typ == (TYP)87 || typ == (TYP)35 || typ == (TYP)77 || typ == (TYP)78))
				{
					ArchiveItem item = new ArchiveItem();
					item.Name = PARAM.DejNazev((object)tag);
					item.Mark = PARAM.DejCelouZnackuPromennych((object)tag, (MODDEJCELOUZNACKUPROMENNYCH)2, node, false);
					item.Tag = tag;
					list.Items.Add(item);
				}
				// Types 53 and 33 are also in the type 50 set, but type holds one value per call,
				// so at most one branch adds a given node.
				if (type == (TYP)52 && (typ == (TYP)53 || typ == (TYP)33))
				{
					ArchiveItem item = new ArchiveItem();
					item.Name = PARAM.DejNazev((object)tag);
					item.Mark = PARAM.DejCelouZnackuPromennych((object)tag, (MODDEJCELOUZNACKUPROMENNYCH)2, node, false);
					item.Tag = tag;
					list.Items.Add(item);
				}
			}
		}
		/// <summary>
		/// Metoda slouží k doplnění objektů ve zdrojový ListView podle filtru
		/// </summary>
		private void RebuildCategoryItems(ListView list)
		{
			list.Items.Clear();
			for (int i = 0; i < DeviceTree.GetNodeCount(true); i++)
			{
				var node = DeviceTree.GetTreeNodeAbsoluteIndex(i);
				var tag = node.Tag;
				// Only type 70 tags are listed, and they are cast to VELICINADATA before naming.
				if ((EntityFabric)tag != (EntityFabric)null && tag.Typ == (TYP)70)
				{
					object quantity = (PARAM.VELICINADATA)(object)tag;
					ArchiveItem item = new ArchiveItem();
					item.Name = PARAM.DejNazev(quantity);
					item.Mark = PARAM.DejCelouZnackuPromennych((object)tag, (MODDEJCELOUZNACKUPROMENNYCH)2, node, false);
					item.Tag = tag;
					list.Items.Add(item);
				}
			}
		}
	}
}
