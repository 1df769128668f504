/*
 * Fills the editor's detail controls for three kinds of selected parameter object: sync settings,
 * diagnostics, and analog/time or counter statistics. It also rebuilds the link combo boxes used
 * to pick each object's source. Each Show method stores the object in CurrentData, refreshes
 * control states, puts the name and composite tag into the header, then decodes packed fields back
 * into controls. A source address packs the object type in its low byte and the object number in
 * the next byte. FillCombo must run before any loop that matches a combo's items, because it
 * clears and rebuilds them.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace DeviceConfig
{
	public sealed partial class ParameterEditorWindow
	{
		/// <summary>
		/// Selects the ExtraOptionCombo entry whose integer Tag equals data.Mod. If no entry
		/// matches, the previous selection is kept.
		/// </summary>
		void ShowSyncData(Telves.Comms.Core.DataFabric.PARAM.SYNCHRCASUDATA data)
		{
			CurrentData = data;

			UpdateControlStates2();

			DetailsGroup.Header = Telves.Comms.Core.DataFabric.PARAM.DejNazev(data) + " - " + Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(data, MODDEJCELOUZNACKUPROMENNYCH.KZNMPSUDOPLNENIM, data.OwnerTreeNodeStructure);
			AliasText.Text = Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(data, MODDEJCELOUZNACKUPROMENNYCH.KZNMPSUDOPLNENIM, data.OwnerTreeNodeStructure);

			for (int i = 0; i < ExtraOptionCombo.Items.Count; i++)
			{
				// Items with a null Tag are skipped before the unboxing cast, which would throw on
				// null.
				if (((ComboBoxItem)ExtraOptionCombo.Items[i]).Tag != null)
					if ((int)((ComboBoxItem)ExtraOptionCombo.Items[i]).Tag == data.Mod)
					{
						ExtraOptionCombo.SelectedIndex = i;
						break;
					}
			}

			Address1Box.Text = data.IPAdresa1;
			Address2Box.Text = data.IPAdresa2;
			// The phone number is read in the language given by the owner's Language setting.
			PhoneBox.Text = Telves.Comms.Core.DataFabric.PARAM.ArrayStringJazykFromTo.getString(data.TelefonniCislo, (int)owner.Language);
		}

		/// <summary>
		/// The combo filling and matching read DeviceTree.SelectedNode.Tag, not the data parameter,
		/// so the selected node's Tag must cast to DIAGNOSTIKADATA.
		/// </summary>
		void ShowDiagnostics(Telves.Comms.Core.DataFabric.PARAM.DIAGNOSTIKADATA data)
		{
			CurrentData = data;

			UpdateControlStates2();

			NameBox.Text = Telves.Comms.Core.DataFabric.PARAM.DejNazev(data);
			AliasText.Text = Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(data, MODDEJCELOUZNACKUPROMENNYCH.KZNMPSUDOPLNENIM, data.OwnerTreeNodeStructure);
			DetailsGroup.Header = Telves.Comms.Core.DataFabric.PARAM.DejNazev(data) + " - " + Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(data, MODDEJCELOUZNACKUPROMENNYCH.KZNMPSUDOPLNENIM, data.OwnerTreeNodeStructure);
			SetEditMode(false);

			ObjectTypeCombo.Tag = Telves.Comms.Core.Enums.TYP.DATA;
			// Index 0 and index 1 ask NaplnNastavComboVazby for two different link lists, one for
			// each of the two combos.
			FillCombo(0, (Telves.Comms.Core.DataFabric.PARAM.DIAGNOSTIKADATA)DeviceTree.SelectedNode.Tag, ObjectTypeCombo);
			SecondaryAddressCombo.Tag = Telves.Comms.Core.Enums.TYP.DATA;
			FillCombo(1, (Telves.Comms.Core.DataFabric.PARAM.DIAGNOSTIKADATA)DeviceTree.SelectedNode.Tag, SecondaryAddressCombo);

			// Finds the item whose object matches AdresaDatVelicinyBin1. For example, 0x0305 gives
			// type 5 (low byte) and number 3 (next byte). A null-tagged item met before a match
			// selects index 0. If there is no match and no null item, the combo stays unselected
			// after FillCombo cleared it.
			for (int i = 0; i < ObjectTypeCombo.Items.Count; i++)
			{
				if (((ComboBoxItem)ObjectTypeCombo.Items[i]).Tag != null)
				{
					// The same Tag is cast to both OBJEKTDATA and OBJEKTCISLODATA, so every
					// non-null Tag must support both casts.
					if ((uint)((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((ComboBoxItem)ObjectTypeCombo.Items[i]).Tag).Typ == (((Telves.Comms.Core.DataFabric.PARAM.DIAGNOSTIKADATA)DeviceTree.SelectedNode.Tag).AdresaDatVelicinyBin1 & 0xFF)
						&& ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)((ComboBoxItem)ObjectTypeCombo.Items[i]).Tag).Cislo == (((Telves.Comms.Core.DataFabric.PARAM.DIAGNOSTIKADATA)DeviceTree.SelectedNode.Tag).AdresaDatVelicinyBin1 >> 8 & 0xFF))
					{
						ObjectTypeCombo.SelectedIndex = i;
						break;
					}
				}
				else
					ObjectTypeCombo.SelectedIndex = 0;
			}
			// Works the same way for the secondary address, using AdresaDatVelicinyBin2.
			for (int i = 0; i < SecondaryAddressCombo.Items.Count; i++)
			{
				if (((ComboBoxItem)SecondaryAddressCombo.Items[i]).Tag != null)
				{
					if ((uint)((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((ComboBoxItem)SecondaryAddressCombo.Items[i]).Tag).Typ == (((Telves.Comms.Core.DataFabric.PARAM.DIAGNOSTIKADATA)DeviceTree.SelectedNode.Tag).AdresaDatVelicinyBin2 & 0xFF)
						&& ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)((ComboBoxItem)SecondaryAddressCombo.Items[i]).Tag).Cislo == (((Telves.Comms.Core.DataFabric.PARAM.DIAGNOSTIKADATA)DeviceTree.SelectedNode.Tag).AdresaDatVelicinyBin2 >> 8 & 0xFF))
					{
						SecondaryAddressCombo.SelectedIndex = i;
						break;
					}
				}
				else
					SecondaryAddressCombo.SelectedIndex = 0;
			}
			// Bit 64 (0x40) of AkcePriZmene drives the checkbox. For example, 0x41 gives checked
			// and 0x01 gives unchecked.
			ChangeFlagCheck.IsChecked = (((Telves.Comms.Core.DataFabric.PARAM.DIAGNOSTIKADATA)DeviceTree.SelectedNode.Tag).AkcePriZmene & 64) > 0;

			// Runs after both selections so that it sees their final SelectedIndex values.
			UpdateSourceEnabledState(ObjectTypeCombo);
			UpdateSourceEnabledState(SecondaryAddressCombo);
		}

		/// <summary>
		/// For the four statistic types, shows the matching panel, decodes TypStatistiky into the
		/// radios and checkboxes, and takes the source address. Other types show no panel.
		/// </summary>
		void ShowObjectData(Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA data)
		{
			CurrentData = data;

			UpdateControlStates2();

			NameBox.Text = Telves.Comms.Core.DataFabric.PARAM.DejNazev(data);
			AliasText.Text = Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(data, MODDEJCELOUZNACKUPROMENNYCH.KZNMPSUDOPLNENIM, data.OwnerTreeNodeStructure);
			DetailsGroup.Header = Telves.Comms.Core.DataFabric.PARAM.DejNazev(data) + " - " + Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(data, MODDEJCELOUZNACKUPROMENNYCH.KZNMPSUDOPLNENIM, data.OwnerTreeNodeStructure);

			// Types outside the switch keep address 0, which is matched as type 0, number 0.
			UInt32 address = 0;

			switch (data.Typ)
			{
				case Telves.Comms.Core.Enums.TYP.ANALOGSTAT:
				case Telves.Comms.Core.Enums.TYP.TIMESTAT:
					AnalogStatPanel.Visibility = Visibility.Visible;
					address = ((Telves.Comms.Core.DataFabric.PARAM.ANALOGTIMESTATDATA)data).AdresaDatVeliciny;
					// The low three bits hold the statistic kind, and analog/time statistics use 1
					// and 2. For example, 0x0A & 7 = 2 checks the second radio. Any other value
					// leaves both radios unchecked.
					FirstModeRadio.IsChecked = (((Telves.Comms.Core.DataFabric.PARAM.ANALOGTIMESTATDATA)data).TypStatistiky & 7) == 1;
					SecondModeRadio.IsChecked = (((Telves.Comms.Core.DataFabric.PARAM.ANALOGTIMESTATDATA)data).TypStatistiky & 7) == 2;

					SettingsTextBlock19.Text = DeviceCommands.AnalogStatTypeLabel;

					FirstModeRadio.Content = DeviceCommands.AnalogFirstModeLabel;
					SecondModeRadio.Content = DeviceCommands.AnalogSecondModeLabel;
					break;
				case Telves.Comms.Core.Enums.TYP.CITACSTAT:
				case Telves.Comms.Core.Enums.TYP.GASMERSTAT:
					CounterStatPanel.Visibility = Visibility.Visible;
					address = ((Telves.Comms.Core.DataFabric.PARAM.CITACSTATDATA)data).AdresaDatVeliciny;
					// Counter statistics use kinds 3 and 4 in the same three bits.
					FirstModeRadio.IsChecked = (((Telves.Comms.Core.DataFabric.PARAM.CITACSTATDATA)data).TypStatistiky & 7) == 3;
					SecondModeRadio.IsChecked = (((Telves.Comms.Core.DataFabric.PARAM.CITACSTATDATA)data).TypStatistiky & 7) == 4;
					SettingsTextBlock19.Text = DeviceCommands.CounterStatTypeLabel();
					FirstModeRadio.Content = DeviceCommands.CounterFirstModeLabel();
					SecondModeRadio.Content = DeviceCommands.CounterSecondModeLabel();
					// Bits 3 and 4 (mask 24) choose the counter option: 16 is option one, 8 is
					// two, 0 is three, and 24 checks none. For example, 19 gives kind 3 (first
					// radio) and option one.
					CounterOptionOne.IsChecked = (((Telves.Comms.Core.DataFabric.PARAM.CITACSTATDATA)data).TypStatistiky & 24) == 16;
					CounterOptionTwo.IsChecked = (((Telves.Comms.Core.DataFabric.PARAM.CITACSTATDATA)data).TypStatistiky & 24) == 8;
					CounterOptionThree.IsChecked = (((Telves.Comms.Core.DataFabric.PARAM.CITACSTATDATA)data).TypStatistiky & 24) == 0;
					break;

			}

			ObjectTypeCombo.Tag = data.Typ;
			FillCombo(0, data, ObjectTypeCombo);

			// Unlike the diagnostics loops, this one has no null-Tag check, so every item in
			// ObjectTypeCombo must carry an object in its Tag.
			for (int minIdx = 0; minIdx < ObjectTypeCombo.Items.Count; minIdx++)
			{
				if ((uint)((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((ComboBoxItem)ObjectTypeCombo.Items[minIdx]).Tag).Typ == (address & 0xFF)
					&& ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)((ComboBoxItem)ObjectTypeCombo.Items[minIdx]).Tag).Cislo == (address >> 8 & 0xFF))
				{
					ObjectTypeCombo.SelectedIndex = minIdx;
					break;
				}
			}
		}

		/// <summary>
		/// Uses ItemList as a scratch list. Both lists are cleared, NaplnNastavComboVazby fills
		/// ItemList, and the items are copied into the combo by one of two rules depending on which
		/// combo it is. A combo outside both groups is left empty. The criterion selectors then
		/// also get a selection here.
		/// </summary>
		void FillCombo(int index, object source, ComboBox combo)
		{
			ItemList.Items.Clear();
			combo.Items.Clear();

			Telves.Comms.Core.DataFabric.PARAM.NaplnNastavComboVazby(ItemList, index, source, false);

			// An item with a Tag is shown as "name - full tag". An item without one keeps its
			// ItemList text and a null Tag, which the Show loops treat as the entry that selects
			// index 0.
			if (combo == ObjectTypeCombo || combo == SecondaryAddressCombo || combo == SettingsCombo48 || combo == SettingsCombo49 || combo == AuxiliaryCombo)
				for (int i = 0; i < ItemList.Items.Count; i++)
				{
					ComboBoxItem item = new ComboBoxItem();
					if (ItemList.Items[i].Tag != null)
					{
						item.Content = Telves.Comms.Core.DataFabric.PARAM.DejNazev(ItemList.Items[i].Tag) + " - " + Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(ItemList.Items[i].Tag, MODDEJCELOUZNACKUPROMENNYCH.KZNMPSUDOPLNENIM, ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)ItemList.Items[i].Tag).OwnerTreeNodeStructure);
						item.Tag = ItemList.Items[i].Tag;
					}
					else
					{
						item.Content = ItemList.Items[i].Text;
						item.Tag = null;
					}
					combo.Items.Add(item);
				}

			// Each Tag is cast to OBJEKTDATA for the caption, so every item here must carry an
			// object.
			if (combo == FirstCriterionSelector || combo == SecondCriterionSelector)
				for (int i = 0; i < ItemList.Items.Count; i++)
				{
					ComboBoxItem item = new ComboBoxItem();
					item.Content = Telves.Comms.Core.DataFabric.PARAM.DejNazev(ItemList.Items[i].Tag) + " - " + Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(ItemList.Items[i].Tag, MODDEJCELOUZNACKUPROMENNYCH.KZNMPSUDOPLNENIM, ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)ItemList.Items[i].Tag).OwnerTreeNodeStructure);
					item.Tag = ItemList.Items[i].Tag;

					// For index 0 outside PRIVATE mode, an item is only offered if its parent is
					// ALARM or HALARM, or its own type is INVERSALOGDI, STAV, ALARMSTAV or
					// HALARMSTAV, or it is ANALOGDATA with Vstup 2 or 6. Other indices, and
					// PRIVATE mode, add every item.
					if (index == 0)
					{
						if (owner.Mode == Common.ViewMode.PRIVATE)
							combo.Items.Add(item);
						else if
							(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item.Tag).Parent).Typ == Telves.Comms.Core.Enums.TYP.ALARM ||
							((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item.Tag).Parent).Typ == Telves.Comms.Core.Enums.TYP.HALARM ||
							((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item.Tag).Typ == Telves.Comms.Core.Enums.TYP.INVERSALOGDI ||
							((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item.Tag).Typ == Telves.Comms.Core.Enums.TYP.STAV ||
							((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item.Tag).Typ == Telves.Comms.Core.Enums.TYP.ALARMSTAV ||
							((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item.Tag).Typ == Telves.Comms.Core.Enums.TYP.HALARMSTAV ||
							(
								((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item.Tag).Typ == Telves.Comms.Core.Enums.TYP.ANALOGDATA
								&& ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)(Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)item.Tag).Vstup == 2
								|| ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item.Tag).Typ == Telves.Comms.Core.Enums.TYP.ANALOGDATA
								&& ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)(Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)item.Tag).Vstup == 6))
							combo.Items.Add(item);
					}
					else
						combo.Items.Add(item);
				}


			// The source must be a SETPOINTDATA. All checks run inside the loop, so an empty combo
			// skips both the default and the matching, and falls straight into the not-found
			// branch.
			if (combo == FirstCriterionSelector)
			{
				bool found = false;
				for (int minIdx = 0; minIdx < combo.Items.Count; minIdx++)
				{
					// A zero AdresaDatVeliciny hands the selection to SelectDefaultSource on the
					// first pass, without matching any item.
					if (((Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)source).AdresaDatVeliciny == 0 && ((Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)source).AdresaDatVeliciny == 0)
					{
						found = true;
						SelectDefaultSource((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)source, FirstCriterionSelector);
						break;
					}
					else if ((uint)((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((ComboBoxItem)combo.Items[minIdx]).Tag).Typ == (((Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)source).AdresaDatVeliciny & 0xFF)
						 && ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)((ComboBoxItem)combo.Items[minIdx]).Tag).Cislo == (((Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)source).AdresaDatVeliciny >> 8 & 0xFF))
					{
						combo.SelectedIndex = minIdx;
						found = true;
						break;
					}
				}
				// When nothing matched, the selection is cleared, ContentScroller is disabled and
				// EmptyLabel shows the not-found message. Nothing in this method turns them back.
				if (!found)
				{
					combo.SelectedIndex = -1;
					ContentScroller.IsEnabled = false;
					EmptyLabel.Visibility = Visibility.Visible;
					EmptyLabel.Content = DeviceCommands.SourceNotFoundMessage();
				}
			}
			// Matches AdresaDatVeliciny2 the same way but has no default or not-found handling.
			// With no match, the combo stays at -1 after being cleared.
			if (combo == SecondCriterionSelector)
				for (int minIdx = 0; minIdx < combo.Items.Count; minIdx++)
				{
					if ((uint)((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((ComboBoxItem)combo.Items[minIdx]).Tag).Typ == (((Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)source).AdresaDatVeliciny2 & 0xFF)
						&& ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)((ComboBoxItem)combo.Items[minIdx]).Tag).Cislo == (((Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)source).AdresaDatVeliciny2 >> 8 & 0xFF))
					{
						combo.SelectedIndex = minIdx;
						break;
					}
				}
		}

	}
}
