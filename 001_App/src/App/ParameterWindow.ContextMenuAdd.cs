/*
 * Handles a context-menu click that either deletes the selected item or adds an object of the
 * clicked type to the parameter tree, then passes the new object to OnModeChanged. Each menu
 * item's Tag carries an AvailableTyp giving the menu kind, object type and number. A nested filter
 * picks PRUTOK items whose setpoint address points at a given analog input.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace App
{
	public sealed partial class ParameterWindow : Window
	{
		private sealed class AnalogDataFilter
		{
			public ANALOGDATA analogData;

			internal bool Matches(OBJEKTCISLODATA item)
			{
				// The cast runs only after the type check passes, because && short-circuits.
				if (item.Typ == TYP.PRUTOK && ((SETPOINTDATA)item).AdresaDatVeliciny.TypCisloObjekt == analogData)
				{
					return true;
				}
				return false;
			}
		}

		private async void AddObjectMenuItem_Click(object sender, RoutedEventArgs routedArgs)
		{
			// These run before the Tag is read, so they also run for deletes.
			BuildContextMenu();
			SetInputsEnabled(true);
			OBJEKTDATA objectData = null;
			MenuItem menuItem = (MenuItem)sender;
			AvailableTyp availableType = (AvailableTyp)menuItem.Tag;

			if (availableType.Menu == MENU.SMAZAT)
			{
				DeleteSelected();
			}

			if (availableType.Menu == MENU.SMAZAT)
			{
				return;
			}

			// A default type adds nothing, leaving objectData null.
			if (availableType.Typ != default(TYP))
			{
				TYP deviceType = availableType.Typ;
				switch (deviceType)
				{
					case TYP.TLAKEL:
					case TYP.TLAKELGAS:
						// With Umi_ELCOR3 set, the device is added through the new-device dialog instead of
						// being added to the selected node.
						if (ParamTree.SystemData.Umi_ELCOR3)
						{
							TLAKELGASDATA gasPressureData = await SetupDefaultGas(availableType.Typ);
							objectData = gasPressureData;
						}
						else
						{
							objectData = ParamTree.SelectedNode.Add(availableType.Typ, (byte)availableType.Cislo);
							ParamTree.RebuildSkryteVazbyParametru();
						}
						break;

					case TYP.MODEM:
						MODEMDATA modemData = BuildModemData();
						if (modemData != null)
						{
							objectData = modemData;
							ParamTree.SelectedNode = modemData.OwnerTreeNodeStructure;
						}
						break;

					default:
						// Without a tree, this object becomes the first node and the view is
						// initialized, so objectData stays null.
						if (ParamTree == null)
						{
							Mouse.OverrideCursor = Cursors.Wait;
							ParamTree = new TreeStructure();
							ParamTree.Add(availableType.Typ, (byte)availableType.Cislo, null);
							ParamTree.Rebuild((SYSTEMDATAKONST)null);
							ParamTree.Serialize(new MemoryStream());
							SetInputsEnabled(true);
							InitializeSetupView();
							Mouse.OverrideCursor = null;
						}
						else
						{
							objectData = ParamTree.SelectedNode.Add(availableType.Typ, (byte)availableType.Cislo);
							ParamTree.RebuildSkryteVazbyParametru();
							if (availableType.Menu == MENU.PRUTOKUNI)
							{
								((PRUTOKPREPDATA)objectData).Bit_PrutokUNI = true;
							}
						}
						break;
				}
			}

			// Reached with null after deletes are excluded, after a null modem result or after a
			// new tree is created, and then the view is not switched.
			if (objectData != null)
			{
				OnModeChanged(objectData);
			}
		}
	}
}
