/*
 * Adds a gas device to the parameter tree and provides predicates that pick tree items by the
 * addresses held in the current Filter's converters. AddGasDeviceAsync opens a setup dialog, finds
 * a free address on the chosen port, adds the node and refreshes the view. When manual entry is
 * enabled, it then runs two reads in order, and only the second uses the new address. The match
 * methods all cast each item to a concrete data type, so the list they filter must hold items of
 * those types.
 */
using System.Threading.Tasks;
using System.Windows;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Enums;

namespace App.Configuration
{
	public sealed partial class ParameterEditorWindow : Window, System.Windows.Markup.IComponentConnector
	{
		#region Methods
		private bool MatchesPrimaryAddress(OBJEKTCISLODATA item)
		{
			// Matches thermometers whose conversion-data address is the first converter's,
			// compared by reference; the second predicate does the same against the second
			// converter.
			return ((OBJEKTDATA)item).Typ == TYP.TERMOMETR && ((CITACPREPDATA)item).AdresaDatPrepoctu.TypCisloObjekt == this.Filter.CoefficientConverter1;
		}

		private bool MatchesSecondaryAddress(OBJEKTCISLODATA item)
		{
			return ((OBJEKTDATA)item).Typ == TYP.TERMOMETR && ((CITACPREPDATA)item).AdresaDatPrepoctu.TypCisloObjekt == this.Filter.CoefficientConverter2;
		}

		private bool MatchesPressureAddress(OBJEKTCISLODATA item)
		{
			// With no first converter the comparison is against null, so only items whose
			// VolaniOZP is null match.
			return ((OBJEKTDATA)item).Typ == TYP.MANOMETR && ((ANALOGDATA)item).VolaniOZP == (this.Filter.CoefficientConverter1 != null ? this.Filter.CoefficientConverter1.AdresaDatTlaku.TypCisloObjekt : null);
		}

		private bool MatchesTemperatureAddress(OBJEKTCISLODATA item)
		{
			return ((OBJEKTDATA)item).Typ == TYP.MANOMETR && ((ANALOGDATA)item).VolaniOZP == (this.Filter.CoefficientConverter1 != null ? this.Filter.CoefficientConverter1.AdresaDatTeploty.TypCisloObjekt : null);
		}

		private async Task<TLAKELGASDATA> AddGasDeviceAsync(TYP? selectedType)
		{
			CommSetupWindow selectionDialog = new CommSetupWindow(this.hostWindow, selectedType);
			bool cancelled = false;
			TLAKELGASDATA node = null;
			if (selectionDialog.ShowDialog() == true)
			{
				byte address = this.FindFreeDeviceAddress(selectionDialog.Options.PortType);
				// Address 0 means every address on that port is taken; nothing is added.
				if (address == 0)
				{
					this.hostWindow.ShowLogMessage(CommonCore.Properties.Resources.sNedostupne);
					return null;
				}
				node = (TLAKELGASDATA)((OBJEKTDATA)this.Tree.SystemData).OwnerTreeNodeStructure.Add(selectionDialog.Options.ConnectionType, 0);
				((ZARIZENIDATA)node).Bit_PORT = selectionDialog.Options.PortType;
				((DISPLAYDATA)node).Adresa = address;
				// The dialog's first option sets the metrological flag only when the new node's
				// first child is a quantity.
				if (((OBJEKTDATA)node).OwnerTreeNodeStructure.Nodes.Count > 0 && ((OBJEKTDATA)node).OwnerTreeNodeStructure.Nodes[0].Tag is VELICINADATA)
				{
					((VELICINADATA)((OBJEKTDATA)node).OwnerTreeNodeStructure.Nodes[0].Tag).Bit_VelicinaMetrolog = selectionDialog.Options.FirstOptionEnabled;
				}
				this.RefreshAll();
				// Without manual entry the new device is returned at once, with no reads.
				if (!selectionDialog.Options.ManualEntryEnabled)
				{
					return node;
				}
				structReadData readResult = await this.ReadDataAsync(this.ActionButton969);
				if ((TYPEERRORCOMMUNICATION)readResult.dataObject == TYPEERRORCOMMUNICATION.NoError)
				{
					this.Tree.SelectedNode = ((OBJEKTDATA)node).OwnerTreeNodeStructure;
					// The second read is addressed by the new device's address and the number
					// parsed in the dialog.
					this.Items[0] = ((DISPLAYDATA)node).Adresa;
					this.Items[1] = selectionDialog.Options.ParsedNumber;
					structReadData secondResult = await this.ReadDataAsync(this.Items);
					if ((TYPEERRORCOMMUNICATION)secondResult.dataObject == TYPEERRORCOMMUNICATION.NoError)
					{
						if (this.hostWindow.CurrentAccess == ViewModes.AccessLevel.PSEUDOCISTIC)
						{
							this.LoadAnalogItems();
							this.DeviceList.SelectedIndex = this.DeviceList.Items.Count - 1;
						}
						return node;
					}
					cancelled = true;
				}
				else
				{
					cancelled = true;
				}
			}
			// If either read fails, the node already added is passed to TryProcessNode and null is
			// returned. A cancelled dialog adds nothing and reaches here with cancelled still
			// false.
			if (cancelled)
			{
				this.TryProcessNode(((OBJEKTDATA)node).OwnerTreeNodeStructure);
			}
			return null;
		}
		#endregion
	}
}
