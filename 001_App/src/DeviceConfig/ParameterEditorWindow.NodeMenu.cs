/*
 * Handles the editor's tree-node context menu. One item removes the selected node after a
 * confirmation and reselects its parent; most other items add a child node whose type comes from
 * the item's Tag. ZET and E2T types instead go through a dialog, a free-address search and two
 * device reads, and the new node is rolled back if a step fails. Helpers also send an addressing
 * command and ask whether pending changes should be handled before disconnecting.
 */
using Common;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;

namespace DeviceConfig
{
	public sealed partial class ParameterEditorWindow : Window
	{
		/// <summary>
		/// The sender identifies the clicked item: NodeMenuItem13 removes, the seven items excluded
		/// below do nothing here, and any other item adds a node.
		/// </summary>
		private async void NodeMenuItem_Click(object sender, RoutedEventArgs e)
		{
			this.dfa();
			if (sender == this.NodeMenuItem13)
			{
				if (this.owner.bgm(UiLabels.dje_qJJ2DPY6KZSK3ZBQ8WRNFHD8KPZ_ejd + Localizer.lt(857960165) + ((OBJEKTDATA)this.DeviceTree.SelectedNode.Tag).OwnerTreeNodeStructure.Text + Localizer.lt(857940744)) == MessageBoxResult.Yes)
				{
					TreeNodeStructure targetNode = null;
					int foundIndex = -1;
					// A node without a Parent is the tree's root; it is refused with a message
					// instead of being removed.
					if (((OBJEKTDATA)this.DeviceTree.SelectedNode.Tag).Parent != null)
					{
						// The parent is captured before the tree is changed, so it can be found
						// again afterwards.
						targetNode = ((OBJEKTDATA)((OBJEKTDATA)this.DeviceTree.SelectedNode.Tag).Parent).OwnerTreeNodeStructure;
						this.ddh(this.DeviceTree);
						this.ddb(((OBJEKTDATA)this.DeviceTree.SelectedNode.Tag).OwnerTreeNodeStructure, false);
						this.dfd();
						// Tags are compared by reference across every nested node
						// (GetNodeCount(true)) to get the parent's absolute index.
						for (int searchIndex = 0; searchIndex < this.DeviceTree.GetNodeCount(true); searchIndex++)
						{
							if (this.DeviceTree.GetTreeNodeAbsoluteIndex(searchIndex).Tag == targetNode.Tag)
							{
								foundIndex = searchIndex;
								break;
							}
						}
						this.DeviceTree.SelectedNode = this.DeviceTree.GetTreeNodeAbsoluteIndex(foundIndex);
						this.dfc(this.DeviceTree.SelectedNode.Tag);
					}
					else
					{
						this.owner.bgj(UiLabels.eue() + Localizer.lt(857959962));
					}
				}
			}
			else if (sender != this.NodeMenuItem01 && sender != this.NodeMenuItem14 && sender != this.NodeMenuItem19 && sender != this.NodeMenuItem25 && sender != this.NodeMenuItem30 && sender != this.NodeMenuItem57 && sender != this.NodeMenuItem62)
			{
				if (((MenuItem)sender).Tag != null)
				{
					TreeNodeStructure addedNode = null;
					// The Tag is converted to a byte and cast to TYP, so a Tag of "5" yields
					// (TYP)5.
					TYP deviceType = (TYP)Convert.ToByte(((MenuItem)sender).Tag);
					switch (deviceType)
					{
					case TYP.ZET:
					case TYP.E2T:
						// This path returns null when the dialog is cancelled, no address is free
						// or a read fails.
						addedNode = await this.GetSelectedNodeAsync();
						break;
					default:
						addedNode = this.AddChildNode((TYP)Convert.ToByte(((MenuItem)sender).Tag), this.DeviceTree.SelectedNode.Tag, -1);
						break;
					}
					this.dfd();
					// dfc runs only when a node was actually added.
					if (addedNode != null)
					{
						this.dfc(addedNode.Tag);
					}
				}
				else
				{
					// Items without a Tag carry no type, so a message is shown instead.
					this.owner.bgj(UiLabels.eun() + Localizer.lt(857959962));
				}
			}
		}

		private async Task ApplyModeAsync(uint address, byte channel)
		{
			// The address, channel and tree are passed to bgz in that order.
			object[] args = new object[3];
			args[0] = address;
			args[1] = channel;
			args[2] = this.DeviceTree;
			await this.owner.bgz(COMMAND.ADRESACAS, SUB_COMMAND.ADRESACAS_CINDEX, args);
			this.DeviceTree.SelectedNode.Text = DejNazevZarizeni(this.DeviceTree.SelectedNode.Tag, 0);
		}

		private async Task<TreeNodeStructure> GetSelectedNodeAsync()
		{
			TreeNodeStructure newNode = null;
			dje_q9X5EDFLR39629DLBQE69G26FWHTG6AZ9RWZAHDN95GGF863R9GCA_ejd dialog = new dje_q9X5EDFLR39629DLBQE69G26FWHTG6AZ9RWZAHDN95GGF863R9GCA_ejd(this.owner);
			bool cancelled = false;
			if (dialog.ShowDialog() == true)
			{
				byte address = this.FindFreeAddress(dialog.asc.asx);
				// Address 0 means every address of that group is taken; nothing is added.
				if (address == 0)
				{
					this.owner.ShowMessage(CommonCore.Properties.Resources.sNedostupne);
					return null;
				}
				// The root is selected first, so the device node is created from the root.
				this.DeviceTree.SelectedNode = ((OBJEKTDATA)this.DeviceTree.Nodes[0].Tag).OwnerTreeNodeStructure;
				newNode = this.dcx(this.DeviceTree, dialog.asc.asw, 0);
				((ZARIZENIDATA)(TLAKELGASDATA)newNode.Tag).BitControl &= 231;
				((ZARIZENIDATA)(TLAKELGASDATA)newNode.Tag).BitControl |= dialog.asc.asx;
				((DISPLAYDATA)(TLAKELGASDATA)newNode.Tag).Adresa = address;
				newNode.Text = DejNazevZarizeni(newNode.Tag, 0);
				TreeNodeStructure parentNode = this.dcx(this.DeviceTree, TYP.E2T, 0);
				this.owner.bfz(this.DeviceTree, parentNode);
				structReadData readResult = await this.ReadDataAsync(this.HostButton2);
				// Only KOMUNIKACE counts as success; any other result marks the addition for
				// rollback.
				if ((TYPEERRORCOMMUNICATION)readResult.dataObject == TYPEERRORCOMMUNICATION.KOMUNIKACE)
				{
					this.DeviceTree.SelectedNode = newNode;
					// The second read uses the new node's address and the dialog's asv value.
					this.pendingArgs[0] = ((DISPLAYDATA)(TLAKELGASDATA)newNode.Tag).Adresa;
					this.pendingArgs[1] = dialog.asc.asv;
					structReadData secondResult = await this.ReadDataAsync(this.pendingArgs);
					if ((TYPEERRORCOMMUNICATION)secondResult.dataObject == TYPEERRORCOMMUNICATION.KOMUNIKACE)
					{
						// In PDA view the child list is refilled, and its last entry, the new
						// device, is selected.
						if (this.owner.ayp == ViewMode.PDA)
						{
							this.FillChildListWithStates();
							this.ChildList.SelectedIndex = this.ChildList.Items.Count - 1;
						}
						return newNode;
					}
					cancelled = true;
				}
				else
				{
					cancelled = true;
				}
			}
			// A cancelled dialog leaves this flag false, so nothing is removed and null is
			// returned.
			if (cancelled)
			{
				this.ddb(newNode, false);
				this.DeviceTree.SelectedNode = this.DeviceTree.Nodes[0];
			}
			return null;
		}

		private async Task<bool> ConfirmDisconnectAsync()
		{
			// Reads via HostButton2 only when the window is dirty and the user answers Yes. In
			// every case the owner's dirty flag is cleared, and only that path returns true.
			if (this.IsDirty && this.owner.bgm(this.Title + Localizer.lt(857960165) + UiLabels.dje_qA9KJQ2UHUH38DYMFMDL7UQUFLX_ejd + Localizer.lt(857942202)) == MessageBoxResult.Yes)
			{
				await this.ReadDataAsync(this.HostButton2);
				this.owner.awc.IsDirty = false;
				return true;
			}
			this.owner.awc.IsDirty = false;
			return false;
		}
	}
}
