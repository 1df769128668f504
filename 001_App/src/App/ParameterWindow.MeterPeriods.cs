/*
 * Builds and saves the device settings window. ShowMeterPeriods rebuilds the archive period panel:
 * one row per device under the first tree root, plus extra rows for S0 pulse inputs of encoder
 * devices. It keeps the period combos in unitComboBoxes and a zero per combo in
 * savedSelectedIndices, in matching order. FillPeriodItems and BuildChannelLabel supply the items
 * and the channel text for each row. SaveRowFlags writes the chosen display mode to XML,
 * AddMapEntry asks before adding a missing map, and SetSmsEnabled keeps the modem flag and its
 * checkbox in step.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using CommonCore;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;

namespace App
{
	public sealed partial class ParameterWindow : Window, IComponentConnector, IStyleConnector
	{
		private void ShowMeterPeriods()
		{
			// Slots load before the panel is shown, and all panels collapse before the period
			// panel becomes visible, so only this view stays on screen.
			this.LoadSlots();
			this.selection.SelectedValue = this.ExtraToggle;
			this.ExtraToggle.IsChecked = new bool?(true);
			this.CollapseAllPanels();
			this.periodsPanel.Visibility = Visibility.Visible;
			this.ObjectGroup.Header = CommonCore.Properties.Resources.sMericiPeriody;
			this.ContentScroller.Visibility = Visibility.Visible;
			this.ContentScroller.IsEnabled = true;
			this.periodsGroup.Visibility = Visibility.Visible;
			// Both encoder rows and the encoder panel start hidden; the encoder scan below makes
			// them visible only when it finds a matching S0 input.
			this.meterPeriodRow.Visibility = Visibility.Collapsed;
			this.secondaryMeterPeriodRow.Visibility = Visibility.Collapsed;
			this.encoderPanel.Visibility = Visibility.Collapsed;
			// Clearing the rows and making new lists means a repeated call rebuilds the view
			// instead of adding to the previous one.
			this.devicePeriodPanel.Children.Clear();
			this.savedSelectedIndices = new List<int>();
			this.unitComboBoxes = new List<ComboBox>();
			// The two fixed combos take positions 0 and 1. Their Tag is the system data, so the
			// encoder scan below also checks the system node.
			this.unitComboBoxes.Add(this.devicePeriodComboBox);
			this.unitComboBoxes.Add(this.archivePeriodComboBox);
			this.unitComboBoxes[0].Tag = this.host.DetailView.ParamTree.SystemData;
			this.unitComboBoxes[1].Tag = this.host.DetailView.ParamTree.SystemData;
			this.unitComboBoxes[0].Foreground = Brushes.Black;
			this.unitComboBoxes[1].Foreground = Brushes.Black;
			this.devicePeriodComboBox.Tag = this.unitComboBoxes[0].Tag;
			this.archivePeriodComboBox.Tag = this.unitComboBoxes[1].Tag;
			this.devicePeriodComboBox.Items.Clear();
			this.archivePeriodComboBox.Items.Clear();
			// The fixed combos were just cleared, so each ends up with exactly one full set of
			// period items.
			foreach (var combo in this.unitComboBoxes)
			{
				FillPeriodItems(combo);
			}
			List<object> list = new List<object>();
			// Only direct children of the first root node are scanned, and nodes of the two
			// BD_PKURYHM types are left out.
			for (int i = 0; i < this.host.DetailView.ParamTree.Nodes[0].Nodes.Count; i++)
			{
				if (this.host.DetailView.ParamTree.Nodes[0].Nodes[i].Tag.Typ != TYP.BD_PKURYHM_E3 && this.host.DetailView.ParamTree.Nodes[0].Nodes[i].Tag.Typ != TYP.BD_PKURYHM_E3xMWR)
				{
					list.Add(this.host.DetailView.ParamTree.Nodes[0].Nodes[i].Tag);
				}
			}
			for (int j = 0; j < list.Count; j++)
			{
				Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA objektdata = (Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)list[j];
				// Communication nodes get no period row.
				if (objektdata.Typ != TYP.BD_KOMUNIKACE_E3 && objektdata.Typ != TYP.BD_KOMUNIKACE)
				{
					StackPanel stackPanel = new StackPanel();
					stackPanel.Orientation = Orientation.Horizontal;
					Label label = new Label();
					label.Content = objektdata.OwnerTreeNodeStructure.Text;
					// For E3 hardware devices the node text is replaced by the input board
					// caption.
					if (CommonParam.jeZarizeniTypHW_E3(objektdata))
					{
						label.Content = CommonCore.Properties.Resources.sVstupovaDeska + StringTable.Get(-434671589) + Telves.Comms.Core.ResourceString.GetString(StringTable.Get(-434644526)) + StringTable.Get(-434671600);
					}
					label.MinWidth = 200.0;
					ComboBox comboBox = new ComboBox();
					// The Tag holds the device data, so the handlers and the encoder scan can
					// reach the device from its combo.
					comboBox.Tag = list[j];
					this.unitComboBoxes.Add(comboBox);
					comboBox.SelectionChanged += this.OnPeriodSelectionChanged;
					comboBox.DropDownClosed += this.UpdateComboBoxColors;
					comboBox.DropDownOpened += this.SaveSelectedIndices;
					comboBox.PreviewKeyDown += this.OnComboKeyDown;
					this.FillPeriodItems(comboBox);
					Label label2 = null;
					// Each pass overwrites label2, so the row keeps the label built from the last
					// combo in the list, which is the one added for this row.
					for (int k = 0; k < this.unitComboBoxes.Count; k++)
					{
						label2 = new Label();
						label2.Margin = new Thickness(20.0, 0.0, 0.0, 0.0);
						label2.Content = this.BuildChannelLabel((EntityFabric)this.unitComboBoxes[k].Tag);
					}
					stackPanel.Children.Add(label);
					stackPanel.Children.Add(comboBox);
					stackPanel.Children.Add(label2);
					this.devicePeriodPanel.Children.Add(stackPanel);
				}
			}
			// This scan covers the two fixed combos and every device row, but not the two meter
			// combos, because those are added after it.
			for (int l = 0; l < this.unitComboBoxes.Count; l++)
			{
				if (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)this.unitComboBoxes[l].Tag).Typ == TYP.BD_KPC_E3_Enkoder)
				{
					for (int m = 0; m < ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)this.unitComboBoxes[l].Tag).OwnerTreeNodeStructure.Nodes.Count; m++)
					{
						// Only counter children whose encoder type is IMPULSY_S0 produce a row;
						// any such child makes the encoder panel visible.
						if (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)this.unitComboBoxes[l].Tag).OwnerTreeNodeStructure.Nodes[m].Tag is Telves.Comms.Core.DataFabric.PARAM.CITACDATA && ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)this.unitComboBoxes[l].Tag).OwnerTreeNodeStructure.Nodes[m].Tag).TypEncoderu == TYPENKODERU.IMPULSY_S0)
						{
							this.encoderPanel.Visibility = Visibility.Visible;
							// Vstup is turned into a 1-based input number. Vstup 0 gives 1 and
							// fills the first meter row, Vstup 1 gives 2 and fills the second.
							// Higher inputs show the encoder panel but no row.
							int num = ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)this.unitComboBoxes[l].Tag).OwnerTreeNodeStructure.Nodes[m].Tag)).Vstup + 1;
							if (num == 1)
							{
								this.meterPeriodRow.Visibility = Visibility.Visible;
								this.meterPeriodComboBox.Tag = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)this.unitComboBoxes[l].Tag).OwnerTreeNodeStructure.Nodes[m].Tag;
								this.meterPeriodLabel.Content = CommonCore.Properties.Resources.sEnkoder + StringTable.Get(-434671589) + CommonCore.Properties.Resources.sVstup + StringTable.Get(-434671496) + num.ToString() + StringTable.Get(-434671600);
							}
							if (num == 2)
							{
								this.secondaryMeterPeriodRow.Visibility = Visibility.Visible;
								this.secondaryMeterPeriodComboBox.Tag = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)this.unitComboBoxes[l].Tag).OwnerTreeNodeStructure.Nodes[m].Tag;
								this.secondaryMeterPeriodLabel.Content = CommonCore.Properties.Resources.sEnkoder + StringTable.Get(-434671589) + CommonCore.Properties.Resources.sVstup + StringTable.Get(-434671496) + num.ToString() + StringTable.Get(-434671600);
							}
						}
					}
				}
			}
			// The meter combos go to the end of the list. They are tracked even when their rows
			// stay hidden.
			this.unitComboBoxes.Add(this.meterPeriodComboBox);
			this.unitComboBoxes.Add(this.secondaryMeterPeriodComboBox);
			this.meterPeriodComboBox.Items.Clear();
			this.secondaryMeterPeriodComboBox.Items.Clear();
			this.FillPeriodItems(this.meterPeriodComboBox);
			this.FillPeriodItems(this.secondaryMeterPeriodComboBox);
			// One saved index per combo, so savedSelectedIndices[i] always belongs to
			// unitComboBoxes[i].
			for (int n = 0; n < this.unitComboBoxes.Count; n++)
			{
				this.savedSelectedIndices.Add(0);
			}
			this.InitializePeriodCombos();
		}

		/// <summary>
		/// Adds one item per entry of TxtPolePeriodaArchivu without clearing first, so an item's
		/// index equals its position in that array. Callers clear reused combos beforehand.
		/// </summary>
		internal void FillPeriodItems(ComboBox comboBox)
		{
			for (int i = 0; i < Telves.Comms.Core.Constants.TxtPolePeriodaArchivu.Length; i++)
			{
				ComboBoxItem comboBoxItem = new ComboBoxItem();
				comboBoxItem.Content = Telves.Comms.Core.ResourceString.GetString(Telves.Comms.Core.Constants.TxtPolePeriodaArchivu[i]);
				comboBox.Items.Add(comboBoxItem);
			}
		}

		/// <summary>
		/// Compares the entity with the parent of each model channel, in this order: AnalogFirst,
		/// AnalogThird, CitacFirst, AnalogSecond, AnalogFourth, CitacSecond. The first match wins,
		/// and no match returns an empty string.
		/// </summary>
		private string BuildChannelLabel(EntityFabric entity)
		{
			bool flag = Model.AnalogFirst != null && entity == ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)Model.AnalogFirst).Parent;
			string result;
			if (flag)
			{
				result = CommonCore.Properties.Resources.sPrvniKanal + StringTable.Get(-434671589) + CommonCore.Properties.Resources.sPressure + StringTable.Get(-434671600);
			}
			else
			{
				bool flag2 = Model.AnalogThird != null && entity == ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)Model.AnalogThird).Parent;
				if (flag2)
				{
					result = CommonCore.Properties.Resources.sPrvniKanal + StringTable.Get(-434671589) + CommonCore.Properties.Resources.sTemperature + StringTable.Get(-434671600);
				}
				else
				{
					bool flag3 = Model.CitacFirst != null && entity == ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)Model.CitacFirst).Parent;
					if (flag3)
					{
						// When both counters share one parent, the label names both channels with
						// a volumes caption. Otherwise it names only the first channel.
						bool flag4 = Model.CitacSecond != null && ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)Model.CitacFirst).Parent == ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)Model.CitacSecond).Parent;
						if (flag4)
						{
							result = CommonCore.Properties.Resources.sPrvniKanal + StringTable.Get(-434669433) + CommonCore.Properties.Resources.sDruhyKanal + StringTable.Get(-434671589) + CommonCore.Properties.Resources.sVolumes + StringTable.Get(-434671600);
						}
						else
						{
							result = CommonCore.Properties.Resources.sPrvniKanal + StringTable.Get(-434671589) + CommonCore.Properties.Resources.sObjem + StringTable.Get(-434671600);
						}
					}
					else
					{
						bool flag5 = Model.AnalogSecond != null && entity == ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)Model.AnalogSecond).Parent;
						if (flag5)
						{
							result = CommonCore.Properties.Resources.sDruhyKanal + StringTable.Get(-434671589) + CommonCore.Properties.Resources.sPressure + StringTable.Get(-434671600);
						}
						else
						{
							bool flag6 = Model.AnalogFourth != null && entity == ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)Model.AnalogFourth).Parent;
							if (flag6)
							{
								result = CommonCore.Properties.Resources.sDruhyKanal + StringTable.Get(-434671589) + CommonCore.Properties.Resources.sTemperature + StringTable.Get(-434671600);
							}
							else
							{
								bool flag7 = Model.CitacSecond != null && entity == ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)Model.CitacSecond).Parent;
								if (flag7)
								{
									result = CommonCore.Properties.Resources.sDruhyKanal + StringTable.Get(-434671589) + CommonCore.Properties.Resources.sObjem + StringTable.Get(-434671600);
								}
								else
								{
									result = string.Empty;
								}
							}
						}
					}
				}
			}
			return result;
		}

		private void SaveRowFlags()
		{
			// Every row gets the same value from the radio buttons: 0 for both views, 1 for tree
			// only, 2 for list only. If no radio is checked the field is left as it was.
			foreach (object obj in this.host.SettingsTable.Rows)
			{
				DataRow dataRow = (DataRow)obj;
				bool? flag = this.showBothRadio.IsChecked;
				if (flag.GetValueOrDefault())
				{
					dataRow.SetField(StringTable.Get(-434694140), new int?(0));
				}
				flag = this.showTreeOnlyRadio.IsChecked;
				if (flag.GetValueOrDefault())
				{
					dataRow.SetField(StringTable.Get(-434694140), new int?(1));
				}
				flag = this.showListOnlyRadio.IsChecked;
				if (flag.GetValueOrDefault())
				{
					dataRow.SetField(StringTable.Get(-434694140), new int?(2));
				}
			}
			// The table name is set before writing, and the schema is written with the data, so
			// the file carries its table name and column types.
			this.host.SettingsTable.TableName = StringTable.Get(-434680944);
			this.host.SettingsTable.WriteXml(this.host.SettingsFolder + StringTable.Get(-434680955), XmlWriteMode.WriteSchema);
		}

		private void AddMapEntry(object sender)
		{
			// The sender picks the map type and its caption. A sender that matches no toggle
			// leaves id as NOTDEFINED.
			TYP id = TYP.NOTDEFINED;
			string text = string.Empty;
			if (sender == this.SetpointToggle)
			{
				id = TYP.BD_RY_MAPY;
				text = CommonCore.Properties.Resources.sRychlaMapa;
			}
			if (sender == this.ObjectToggle)
			{
				// Devices whose system data has Umi_ELCOR3 set get the E3 periodic Modbus map
				// type; other devices get BD_MMAPY.
				id = (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)this.ParamTree.SystemData).Umi_ELCOR3 ? TYP.BD_MODBUS_MAP_PERIODA_E3 : TYP.BD_MMAPY);
				text = CommonCore.Properties.Resources.sModbusMapa;
			}
			if (sender == this.DataToggle)
			{
				id = TYP.BD_MAPYv;
				text = CommonCore.Properties.Resources.sMapaVolani;
			}
			if (sender == this.SmsCtrToggle)
			{
				id = TYP.BD_MAPYSMSCTR;
				text = CommonCore.Properties.Resources.sMapaSmsCTR;
			}
			if (sender == this.SmsTextToggle)
			{
				id = TYP.BD_MAPYSMSTXT;
				text = CommonCore.Properties.Resources.sMapaSmsTxt;
			}
			// Nothing is added unless the user answers Yes.
			if (this.host.Confirm(CommonCore.Properties.Resources.sNenalezeno + StringTable.Get(-434671496) + text + StringTable.Get(-434671393) + CommonCore.Properties.Resources.sPridat + StringTable.Get(-434681758)) == Telves.Comms.Core.DataFabric.PARAM.EventReturn.Yes)
			{
				((Telves.Comms.Core.DataFabric.PARAM.UPSDATA)this.ParamTree.Vypocty).Add(id, 0);
				// After the entry is added, the model is refreshed and the toggle's checked
				// handler runs again with the same sender.
				this.RefreshModel();
				this.OnSourceChecked(sender, null);
			}
		}

		/// <summary>
		/// Writes the modem's SMS send bit and the checkbox together, so the saved flag and the
		/// screen always match.
		/// </summary>
		internal void SetSmsEnabled(bool enabled)
		{
			if (enabled)
			{
				((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)this.currentObject).Bit_SMSPosilat = true;
				this.smsSendCheckBox.IsChecked = new bool?(true);
				return;
			}
			((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)this.currentObject).Bit_SMSPosilat = false;
			this.smsSendCheckBox.IsChecked = new bool?(false);
		}
	}
}
