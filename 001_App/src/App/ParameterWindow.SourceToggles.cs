/*
 * The window switches which settings view is visible and fills list views with a device's
 * quantities, its input quantities and its output quantities. OnSourceChecked makes the toggles
 * act as a radio group: it clears every toggle and hides the content area, then checks only the
 * sender, shows its view and stores the sender in selection.SelectedValue. Each Load method clears
 * its list, adds one DisplayItem per matching quantity through AddQuantityItem, and ends with
 * RefreshMetrologicalFlags, which only walks items already in the list and so must run after the
 * list is filled. All of them read ParamTree and share selection, currentObject and deviceList.
 */
using CommonCore;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;

namespace App
{
	public sealed partial class ParameterWindow
	{
		/// <summary>
		/// One handler serves every view toggle. Each toggle is unchecked first, so only the branch
		/// that matches the sender re-checks a toggle, and a sender that matches no branch leaves
		/// all toggles off and the content area hidden.
		/// </summary>
		private void OnSourceChecked(object sender, System.Windows.RoutedEventArgs e)
		{
			this.SelectionToggle.IsChecked = false;
			this.ExtraToggle.IsChecked = false;
			this.SetpointToggle.IsChecked = false;
			this.ObjectToggle.IsChecked = false;
			this.DataToggle.IsChecked = false;
			this.SmsCtrToggle.IsChecked = false;
			this.SmsTextToggle.IsChecked = false;
			this.StatisticsToggle.IsChecked = false;
			this.EncoderToggle.IsChecked = false;
			this.ContentScroller.Visibility = System.Windows.Visibility.Hidden;
			this.ContentScroller.IsEnabled = false;
			this.CollapseAllPanels();
			// The selection view loads its content through OnSelectClick, called with the select
			// button as the sender and no event arguments.
			if (sender == this.SelectionToggle)
			{
				this.selection.SelectedValue = this.SelectionToggle;
				this.SelectionToggle.IsChecked = true;
				this.SectionButton_Click(this.SelectButton, null);
			}
			if (sender == this.ExtraToggle)
			{
				this.ShowMeterPeriods();
			}
			// These five toggles share one path. GetObjectType maps the toggle to an object type
			// and FindObjectTypCislo is called with it and 0. If an object comes back, it becomes
			// currentObject and the view is refreshed before LoadObject2 runs. Otherwise
			// AddMapEntry receives the toggle.
			bool flag = sender == this.SetpointToggle || sender == this.ObjectToggle || sender == this.DataToggle || sender == this.SmsCtrToggle || sender == this.SmsTextToggle;
			if (flag)
			{
				this.selection.SelectedValue = sender;
				((System.Windows.Controls.Primitives.ToggleButton)sender).IsChecked = true;
				PARAM.OBJEKTCISLODATA objectData = this.ParamTree.FindObjectTypCislo(this.GetTypeForSender(sender), 0);
				bool flag2 = objectData != null;
				if (flag2)
				{
					this.currentObject = objectData;
					this.RefreshObjectView();
					this.LoadObject2(this.currentObject);
				}
				else
				{
					this.AddMapEntry(sender);
				}
			}
			if (sender == this.StatisticsToggle)
			{
				this.StatisticsList.Visibility = System.Windows.Visibility.Visible;
				this.selection.SelectedValue = this.StatisticsToggle;
				this.StatisticsToggle.IsChecked = true;
				// deviceList is pointed at the statistics list before that list is filled.
				this.deviceList = this.StatisticsList;
				this.FillStatisticsList(this.StatisticsList);
				// The stored StatisticsIndex is restored. When it is -1, currentObject keeps its
				// earlier value, but RefreshObjectView still runs.
				this.StatisticsList.SelectedIndex = this.selection.Index8;
				bool flag3 = this.StatisticsList.SelectedIndex != -1;
				if (flag3)
				{
					this.currentObject = (PARAM.OBJEKTDATA)((DisplayItem)this.StatisticsList.Items[this.StatisticsList.SelectedIndex]).Tag;
				}
				this.RefreshObjectView();
			}
			if (sender == this.EncoderToggle)
			{
				this.ContentScroller.Visibility = System.Windows.Visibility.Visible;
				this.ContentScroller.IsEnabled = true;
				this.selection.SelectedValue = this.EncoderToggle;
				this.EncoderToggle.IsChecked = true;
				// The panels start hidden under the not-found header. Only the direct children of
				// the first root node are scanned, and any encoder unit among them shows the
				// panels with the encoder-replacement header. Several matches just repeat the same
				// assignments.
				this.ToolbarPanel.Visibility = System.Windows.Visibility.Hidden;
				this.EncoderPanel.Visibility = System.Windows.Visibility.Hidden;
				this.ObjectGroup.Header = CommonCore.Properties.Resources.sNenalezenoNeboSpatne;
				for (int i = 0; i < this.ParamTree.Nodes[0].Nodes.Count; i++)
				{
					bool flag4 = Enums.In<Enums.TYP>(this.ParamTree.Nodes[0].Nodes[i].Tag.Typ, Enums.TYP.EncoderUnit, Enums.TYP.EncoderUnitDual);
					if (flag4)
					{
						this.EncoderHeaderPanel.Visibility = System.Windows.Visibility.Visible;
						this.ToolbarPanel.Visibility = System.Windows.Visibility.Visible;
						this.EncoderPanel.Visibility = System.Windows.Visibility.Visible;
						this.ObjectGroup.Header = CommonCore.Properties.Resources.sVymenaEnkoderu;
					}
					// Only a sensor-type encoder unit also shows SensorPanel.
					bool flag5 = this.ParamTree.Nodes[0].Nodes[i].Tag.Typ == Enums.TYP.EncoderSensorUnit;
					if (flag5)
					{
						this.EncoderHeaderPanel.Visibility = System.Windows.Visibility.Visible;
						this.SensorPanel.Visibility = System.Windows.Visibility.Visible;
						this.ToolbarPanel.Visibility = System.Windows.Visibility.Visible;
						this.EncoderPanel.Visibility = System.Windows.Visibility.Visible;
						this.ObjectGroup.Header = CommonCore.Properties.Resources.sVymenaEnkoderu;
					}
				}
			}
		}

		/// <summary>
		/// Description is left unset here because RefreshMetrologicalFlags fills it in. Tag keeps
		/// the quantity object itself, which other code later casts back.
		/// </summary>
		internal void AddQuantityItem(System.Windows.Controls.ListView listView, PARAM.OBJEKTCISLODATA quantity)
		{
			DisplayItem item = new DisplayItem();
			item.Name = quantity.Nazev;
			item.Mark = quantity.Oznaceni;
			item.Tag = quantity;
			listView.Items.Add(item);
		}

		/// <summary>
		/// Every item is rewritten from its Tag: the yes text and a true flag when the quantity is
		/// metrological, the no text and a false flag otherwise. Calling this again after the list
		/// changes simply rewrites all items.
		/// </summary>
		internal void RefreshMetrologicalFlags(System.Windows.Controls.ListView listView)
		{
			for (int i = 0; i < listView.Items.Count; i++)
			{
				bool flag = CommonParam.jeVelicinaMetrologicka(((DisplayItem)listView.Items[i]).Tag);
				if (flag)
				{
					((DisplayItem)listView.Items[i]).Description = CommonCore.Properties.Resources.sAno;
					((DisplayItem)listView.Items[i]).SetMetrological(true);
				}
				else
				{
					((DisplayItem)listView.Items[i]).Description = CommonCore.Properties.Resources.sNe_nesouhlas;
					((DisplayItem)listView.Items[i]).SetMetrological(false);
				}
			}
		}

		private void LoadDeviceQuantities()
		{
			this.GridLineList.Items.Clear();
			foreach (PARAM.ZARIZENIDATA device in this.ParamTree.ListOfAll(PredicateCache.Shared.IsListedDevice))
			{
				PARAM.TreeNodeStructure treeNodeStructure = device.OwnerTreeNodeStructure;
				PARAM.ANALOGDATA analog;
				// A transmitter uses the Tag of its first child node as its analog data. A
				// transmitter with no children keeps analog as null.
				bool flag = Enums.In<Enums.TYP>(device.Typ, Enums.TYP.AnalogTransmitter, Enums.TYP.AnalogTransmitterDual);
				if (flag)
				{
					analog = null;
					if (treeNodeStructure.Nodes.Count > 0)
					{
						analog = (PARAM.ANALOGDATA)device.OwnerTreeNodeStructure.Nodes[0].Tag;
					}
				}
				else
				{
					analog = null;
				}
				// The analog data of an analog module comes from a lookup across the whole
				// ParamTree, not from this device's own node.
				bool flag2 = device.Typ == Enums.TYP.AnalogModule;
				if (flag2)
				{
					bool flag3 = this.host.FindHardwareAnalogInput(this.ParamTree) != null;
					if (flag3)
					{
						analog = (PARAM.ANALOGDATA)this.host.FindHardwareAnalogInput(this.ParamTree);
					}
				}
				// A dual module adds its first and second inputs directly. analog stays null for
				// it, so it is neither added again below nor logged.
				bool flag4 = device.Typ == Enums.TYP.DualAnalogModule;
				if (flag4)
				{
					bool flag5 = this.host.FindAnalogInputByType(this.ParamTree, DisplayMode.AnalogInputKind.First) != null;
					if (flag5)
					{
						PARAM.ANALOGDATA firstAnalog = (PARAM.ANALOGDATA)this.host.FindAnalogInputByType(this.ParamTree, DisplayMode.AnalogInputKind.First);
						this.AddQuantityItem(this.GridLineList, firstAnalog);
					}
					bool flag6 = this.host.FindAnalogInputByType(this.ParamTree, DisplayMode.AnalogInputKind.Second) != null;
					if (flag6)
					{
						PARAM.ANALOGDATA secondAnalog = (PARAM.ANALOGDATA)this.host.FindAnalogInputByType(this.ParamTree, DisplayMode.AnalogInputKind.Second);
						this.AddQuantityItem(this.GridLineList, secondAnalog);
					}
				}
				bool flag7 = analog != null;
				if (flag7)
				{
					this.AddQuantityItem(this.GridLineList, analog);
				}
				else
				{
					// A missing analog is logged only for devices that are not modules, so an
					// analog module without data is skipped silently.
					bool flag8 = device.Typ != Enums.TYP.AnalogModule && device.Typ != Enums.TYP.DualAnalogModule;
					if (flag8)
					{
						this.host.ShowMessage(treeNodeStructure.Text + StringTable.Get(-434646713) + Telves.Comms.Core.ResourceString.GetString(StringTable.Get(-434646670)) + StringTable.Get(-434671531) + CommonCore.Properties.Resources.sNeexistuje + StringTable.Get(-434671600));
					}
				}
			}
			this.RefreshMetrologicalFlags(this.GridLineList);
		}

		private void LoadQuantities(System.Windows.Controls.ListView listView)
		{
			listView.Items.Clear();
			// Every quantity the predicate returns is added, with no check on its parent.
			foreach (PARAM.VELICINADATA quantity in this.ParamTree.ListOfVeliciny(PredicateCache.Shared.IsTypeIn32Or53))
			{
				this.AddQuantityItem(listView, quantity);
			}
			this.RefreshMetrologicalFlags(listView);
		}

		private void LoadInputQuantities(System.Windows.Controls.ListView listView)
		{
			listView.Items.Clear();
			foreach (PARAM.VELICINADATA quantity in this.ParamTree.ListOfVeliciny(PredicateCache.Shared.IsTypeIn31))
			{
				// For these parent types a quantity is kept only below an input limit: inputs 0–3
				// for InputModule and AnalogModule, and inputs 0–2 for InputModuleSmall. For
				// example, Vstup 3 is kept under InputModule but dropped under InputModuleSmall.
				// Expansion-module quantities match neither inner check and are never added.
				// Quantities with any other parent are always added.
				bool flag = Enums.In<Enums.TYP>(quantity.Parent.Typ, Enums.TYP.InputModule, Enums.TYP.InputModuleSmall, Enums.TYP.AnalogModule, Enums.TYP.ExpansionModule, Enums.TYP.ExpansionModuleDual);
				if (flag)
				{
					bool flag2 = Enums.In<Enums.TYP>(quantity.Parent.Typ, Enums.TYP.InputModule, Enums.TYP.AnalogModule) && quantity.Vstup < 4;
					if (flag2)
					{
						this.AddQuantityItem(listView, quantity);
					}
					bool flag3 = quantity.Parent.Typ == Enums.TYP.InputModuleSmall && quantity.Vstup < 3;
					if (flag3)
					{
						this.AddQuantityItem(listView, quantity);
					}
				}
				else
				{
					this.AddQuantityItem(listView, quantity);
				}
			}
			this.RefreshMetrologicalFlags(listView);
		}

		private void LoadOutputQuantities(System.Windows.Controls.ListView listView)
		{
			listView.Items.Clear();
			foreach (PARAM.VELICINADATA quantity in this.ParamTree.ListOfVeliciny(PredicateCache.Shared.IsTypeIn30))
			{
				// Output quantities are skipped when their parent is any transmitter or module
				// type in this list. All others are added.
				bool flag = !Enums.In<Enums.TYP>(quantity.Parent.Typ, Enums.TYP.AnalogTransmitter, Enums.TYP.AnalogTransmitterDual, Enums.TYP.InputModule, Enums.TYP.InputModuleSmall, Enums.TYP.AnalogModule, Enums.TYP.ExpansionModule, Enums.TYP.ExpansionModuleDual, Enums.TYP.DualAnalogModule);
				if (flag)
				{
					this.AddQuantityItem(listView, quantity);
				}
			}
			this.RefreshMetrologicalFlags(listView);
		}
	}
}
