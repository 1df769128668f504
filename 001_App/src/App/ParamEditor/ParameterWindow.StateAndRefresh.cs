/*
 * Handles clicks from the meter, calibration and sensor buttons of the parameter window by moving
 * the meter list selection or by adding and removing nodes in the parameter tree. After a change,
 * most branches call OnTabChecked on a tab toggle so that tab's lists are rebuilt. Removals first
 * set the related IndexState fields to -1. ReadGasTankAsync places a new device under the system
 * data node with a free address on the chosen port and can check it with two reads in a row.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using static CommonCore.CommonParam;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Enums;

namespace App.ParamEditor
{

	public sealed partial class ParameterWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector
	{
		public delegate void TreeSelectionHandler(TreeView p0, TreeViewItem p1, TreeViewItem p2);
		/// <summary>
		/// Holds the window's remembered positions; OnRefreshClick writes -1 into some fields to
		/// clear them before a tab is rebuilt.
		/// </summary>
		public struct IndexState
		{
			public object FirstRef;
			public object SecondRef;
			public object ThirdRef;
			public TYP_DS DataSourceType;
			public object FourthRef;
			public object FifthRef;
			public object SixthRef;
			public object SeventhRef;
			public int IndexI;
			public int IndexJ;
			public int IndexK;
			public int IndexL;
			public int IndexM;
			public int IndexN;
			public int CategoryIndex;
			public int IndexP;
			public int IndexQ;
			public int IndexR;
			public int IndexS;
			public int IndexT;
			public int IndexU;
			public int IndexV;
			public int IndexW;
			public int IndexX;
			public int IndexY;
		}
		internal struct LabelSet
		{
			public string FirstLabel;
			public string SecondLabel;
			public string ThirdLabel;
		}
		public struct ChannelTable
		{
			public KOEFPREPDATA CoefficientPrepFirst;
			public KOEFPREPDATA CoefficientPrepSecond;
			public CITACPREPDATA CitacPrepFirst;
			public CITACPREPDATA CitacPrepSecond;
			public ANALOGDATA AnalogFirst;
			public ANALOGDATA AnalogSecond;
			public ANALOGDATA AnalogThird;
			public ANALOGDATA AnalogFourth;
			public CITACDATA CitacFirst;
			public CITACDATA CitacSecond;
		}

		/// <summary>
		/// One handler serves many buttons: sender is compared with each button in turn, so only
		/// the branches for the clicked button run.
		/// </summary>
		private async void OnRefreshClick(object sender, RoutedEventArgs e)
		{
			if (sender == MeterNewButton)
			{
				MeterList.SelectedIndex = 0;
			}
			// Moves the selection up one row; the > 0 check stops it at the first row (index 3
			// becomes 2, index 0 stays 0).
			if (sender == MeterEditButton && MeterList.SelectedIndex > 0)
			{
				MeterList.SelectedIndex = MeterList.SelectedIndex - 1;
			}
			// Moves the selection down one row unless it is already on the last row; with 3 items
			// and no selection, -1 becomes 0.
			if (sender == MeterCopyButton && MeterList.SelectedIndex != MeterList.Items.Count - 1)
			{
				MeterList.SelectedIndex = MeterList.SelectedIndex + 1;
			}
			if (sender == MeterRemoveButton)
			{
				MeterList.SelectedIndex = MeterList.Items.Count - 1;
			}
			// The stored positions are cleared and the tab rebuilt only when TryRemoveNode2
			// reports that the selected meter's tree node was removed.
			if (sender == MeterExportButton && MeterList.SelectedItem != null
				&& TryRemoveNode2(((OBJEKTDATA)((DisplayItem)MeterList.SelectedItem).Tag).OwnerTreeNodeStructure))
			{
				State.IndexQ = -1;
				State.IndexR = -1;
				State.IndexS = -1;
				State.IndexT = -1;
				State.IndexU = -1;
				State.IndexV = -1;
				OnTabChecked(GasToggle4, null);
			}
			if (sender == MeterImportButton)
			{
				// Clears the meter selection, shows ItemsList and refills it.
				MeterList.SelectedIndex = -1;
				ItemsList.Visibility = Visibility.Visible;
				RefreshItemsList();
			}
			if (sender == CalibrationRefreshButton)
			{
				if (CalibrationList.SelectedItem != null
					&& TryRemoveNode(((OBJEKTDATA)((DisplayItem)CalibrationList.SelectedItem).Tag).OwnerTreeNodeStructure))
				{
					State.CategoryIndex = -1;
					OnTabChecked(ExpandToggle, null);
				}
				// Runs even when nothing was removed; an empty list hides the scroller and the
				// list and shows the empty-list text instead.
				if (CalibrationList.Items.Count == 0)
				{
					ContentScroller.Visibility = Visibility.Collapsed;
					CalibrationEmptyText.Visibility = Visibility.Visible;
					CalibrationList.Visibility = Visibility.Collapsed;
				}
			}
			if (sender == CalibrationAddButton)
			{
				((UPSDATA)ParamTree.Vypocty).Add((TYP)70, (byte)0);
				RefreshValidation();
				FillType70Items(CalibrationList);
				CalibrationList.SelectedIndex = CalibrationList.Items.Count - 1;
				OnTabChecked(ExpandToggle, null);
			}
			if (sender == SensorExportButton && SensorList.SelectedItem != null
				&& TryRemoveNode2(((OBJEKTDATA)((DisplayItem)SensorList.SelectedItem).Tag).Parent.OwnerTreeNodeStructure))
			{
				State.IndexJ = -1;
				OnTabChecked(GasToggle3, null);
			}
			if (sender == SensorImportButton)
			{
				// The returned node is ignored; the tab is rebuilt whether the dialog added a
				// device or not.
				await ReadGasTankAsync(null);
				OnTabChecked(GasToggle3, null);
			}
		}

		/// <summary>
		/// Shows the add-device dialog and returns the new node, or null when the dialog is
		/// cancelled, the port has no free address or a read fails. A node that fails to read is
		/// removed again.
		/// </summary>
		private async Task<TLAKELGASDATA> ReadGasTankAsync(TYP? typeFilter)
		{
			AddDeviceDialog dialog = new AddDeviceDialog(hostWindow, typeFilter);
			bool hadError = false;
			TLAKELGASDATA node = null;
			if (dialog.ShowDialog() == true)
			{
				byte address = FindFreePort(dialog.Selection.Port);
				// Address 0 means every address on that port is taken; nothing is added.
				if (address == 0)
				{
					hostWindow.ShowMessage(CommonCore.Properties.Resources.sNedostupne);
					return null;
				}
				// The new device is added to the system data node's tree node with a 0 byte
				// argument, then given the dialog's port and the free address.
				node = (TLAKELGASDATA)(object)((OBJEKTDATA)ParamTree.SystemData).OwnerTreeNodeStructure.Add(dialog.Selection.DeviceType, (byte)0);
				((ZARIZENIDATA)node).Bit_PORT = dialog.Selection.Port;
				((DISPLAYDATA)node).Adresa = address;
				// The metrological quantity is set only when the first child node exists and holds
				// VELICINADATA.
				if (((OBJEKTDATA)node).OwnerTreeNodeStructure.Nodes.Count > 0
					&& ((OBJEKTDATA)node).OwnerTreeNodeStructure.Nodes[0].Tag is VELICINADATA)
				{
					((VELICINADATA)((OBJEKTDATA)node).OwnerTreeNodeStructure.Nodes[0].Tag).Bit_VelicinaMetrolog = dialog.Selection.MetrologQuantity;
				}
				RefreshValidation();
				if (!dialog.Selection.ReadAfterAdd)
				{
					return node;
				}
				structReadData readValue = await ReadDataAsync(initialReadRequest);
				// An error code of 0 means the read succeeded; any other value leads to hadError.
				if ((TYPEERRORCOMMUNICATION)(object)readValue.dataObject == (TYPEERRORCOMMUNICATION)0)
				{
					ParamTree.SelectedNode = ((OBJEKTDATA)node).OwnerTreeNodeStructure;
					// The first two slots of savedValues are overwritten with the new address and
					// the dialog's read argument before the second read.
					savedValues[0] = ((DISPLAYDATA)node).Adresa;
					savedValues[1] = dialog.Selection.ReadArgument;
					structReadData secondReadValue = await ReadDataAsync(savedValues);
					if ((TYPEERRORCOMMUNICATION)(object)secondReadValue.dataObject == (TYPEERRORCOMMUNICATION)0)
					{
						// The sensor list is reloaded and its last row selected only in tree view.
						if (hostWindow.CurrentViewState == AppConstants.ViewMode.Tree)
						{
							LoadDeviceTree();
							SensorList.SelectedIndex = SensorList.Items.Count - 1;
						}
						return node;
					}
				}
				hadError = true;
			}
			if (hadError)
			{
				// hadError is set only after the node was created, so node is not null here.
				TryRemoveNode(((OBJEKTDATA)node).OwnerTreeNodeStructure);
			}
			return null;
		}
	}
}
