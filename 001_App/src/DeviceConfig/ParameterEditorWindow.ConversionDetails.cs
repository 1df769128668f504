/*
 * Fills the editor's detail controls from the object selected in the device tree: meter,
 * preparation, analog, coefficient and binary data, plus the slot check in ValidateSlotSelection.
 * Each Show…At(k) method reads TreeNodes[k], hides its panel when that slot is null, and otherwise
 * shows the panel and calls the matching details method. The details methods assign CurrentData,
 * call UpdateControlStates2, then set the name, alias and header texts. Source combos are matched
 * against a packed address whose low byte is the object type and whose next byte is the object
 * number. ValidateSlotSelection stores device periods in the shared stateFlag fields.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Telves.Comms.Win;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;
using System.Xml.Serialization;
using Common;

namespace DeviceConfig
{
	public sealed partial class ParameterEditorWindow : Window
	{
		#region Přizpůsobení zobrazení podle hodnot

		private void ShowMeterDetails(CITACKORDATA k)
		{
			CurrentData = k;
			UpdateControlStates2();
			NameBox.Text = k.DejNazev();
			AliasText.Text = k.DejCelouZnackuPromennych(MODDEJCELOUZNACKUPROMENNYCH.BezSouradneL, k.OwnerTreeNodeStructure);
			DetailsGroup.Header = k.DejNazev() + " - " + k.DejCelouZnackuPromennych(MODDEJCELOUZNACKUPROMENNYCH.BezSouradneL, k.OwnerTreeNodeStructure);
			// DecimalCombo's item order must follow the Desetiny values, because the value is used
			// directly as the index.
			DecimalCombo.SelectedIndex = (int)k.Desetiny;
			DigitText.Text = ((Double)k.DigitZakladni).ToString();
			// The combo's Tag is set before FillCombo(0, …) fills ObjectTypeCombo.
			ObjectTypeCombo.Tag = TYP.CITACKOR;
			FillCombo(0, k, ObjectTypeCombo);
			// Finds the item whose object matches AdresaDatCitace. For example, 0x0305 gives type
			// 5 (low byte) and number 3 (next byte). If no item matches, the selection stays as
			// FillCombo left it.
			for (int i = 0; i < ObjectTypeCombo.Items.Count; i++)
			{
			    // Each item's Tag is read both as OBJEKTDATA and as OBJEKTCISLODATA, so every item
			    // must carry a non-null object of that kind, or reading Typ throws.
			    if ((uint)((OBJEKTDATA)((ComboBoxItem)ObjectTypeCombo.Items[i]).Tag).Typ == (k.AdresaDatCitace & 255) && ((OBJEKTCISLODATA)((ComboBoxItem)ObjectTypeCombo.Items[i]).Tag).Cislo == (k.AdresaDatCitace >> 8 & 255))
				{
					ObjectTypeCombo.SelectedIndex = i;
					break;
				}
			}
			UpdateSourceEnabledState(ObjectTypeCombo);
			// Units are shown in the current language and cannot be edited here.
			UnitsBox.Text = k.Jednotky.getString((int)AppContext.LanguageIndex);
			UnitsBox.IsEnabled = false;
		}

		private void UpdateChannelAvailability(CITACDATA k)
		{
			// Bit 0x40 of BitControl drives SettingsCheck1.
			if ((k.BitControl & 64) > 0)
			{
				SettingsCheck1.IsChecked = true;
			}
			else
			{
				SettingsCheck1.IsChecked = false;
			}

			// Because && binds tighter than ||, the panel shows in three cases: a supported device
			// or DL280 parent with Vstup 0, a DL280 parent with Vstup 2 to 4, or an FCM2000 parent
			// with Vstup 0.
			if ((IsSupportedDevice((ZARIZENIDATA)k.OwnerTreeNodeStructure.Parent.Tag) || ((OBJEKTDATA)k.OwnerTreeNodeStructure.Parent.Tag).Typ == TYP.DL280) && k.Vstup == 0 || ((OBJEKTDATA)k.OwnerTreeNodeStructure.Parent.Tag).Typ == TYP.DL280 && (k.Vstup == 2 || k.Vstup == 3 || k.Vstup == 4) || ((OBJEKTDATA)k.OwnerTreeNodeStructure.Parent.Tag).Typ == TYP.FCM2000 && k.Vstup == 0)
			{
				SettingsPanel16.Visibility = Visibility.Visible;

				// Derives the input number passed to VstupVyhovuje. FCM2000 and COM_KIEWIT give 1,
				// and FCM21/FCM22 give 3. For DL280, Vstup 0 gives 1 and other inputs give
				// Vstup+3, so Vstup 2 gives 5. Any other parent type leaves 0.
				Byte vstup = 0;

				switch (((OBJEKTDATA)k.Parent).Typ)
				{
					case TYP.FCM2000:
						vstup = 1;
						break;
					case TYP.FCM21:
					case TYP.FCM22:
						vstup += 3;
						break;
					case TYP.DL280:

						if (k.Vstup == 0)
							vstup += Convert.ToByte(k.Vstup + 1);
						else
							vstup += Convert.ToByte(k.Vstup + 3);
						break;
					case TYP.COM_KIEWIT:
						vstup = 1;
						break;
				}

				// A checked SettingsCheck1 enables the panel whatever VstupVyhovuje returns for
				// the input number, object type and parent type.
				if (SettingsCheck1.IsChecked == true || vstup.VstupVyhovuje(((OBJEKTDATA)k).Typ, ((OBJEKTDATA)k.Parent).Typ, DeviceTree.VlastnostiParametru))
				{
					SettingsPanel16.IsEnabled = true;
				}
				else
				{
					SettingsPanel16.IsEnabled = false;
				}
			}
			else
			{
				SettingsPanel16.Visibility = Visibility.Collapsed;
			}
		}

		private void ShowPreparationAt(Int32 k)
		{
			if (TreeNodes[k] != null)
			{
				ShowPreparationPanel();
				ShowPreparationDetails((CITACPREPDATA)TreeNodes[k].Tag);
			}
			else
			{
				HidePreparationPanel();
			}
		}

		private void ShowPreparationDetails(CITACPREPDATA k)
		{
			CurrentData = k;
			UpdateControlStates2();
			NameBox.Text = k.DejNazev();
			AliasText.Text = k.DejCelouZnackuPromennych(MODDEJCELOUZNACKUPROMENNYCH.BezSouradneL, k.OwnerTreeNodeStructure);
			DetailsGroup.Header = k.DejNazev() + " - " + k.DejCelouZnackuPromennych(MODDEJCELOUZNACKUPROMENNYCH.BezSouradneL, k.OwnerTreeNodeStructure);

			// SecondarySelectorCombo is indexed directly by Desetiny.
			SecondarySelectorCombo.SelectedIndex = (int)k.Desetiny;

			// Selects the item whose boxed Int32 Tag equals the system node's
			// PocetCelychMistObjemPrep. Each non-matching item resets the index to -1, so it ends
			// at -1 when nothing matches; a match breaks out right after selecting.
			for (Int32 i = 0; i < BaudRateCombo.Items.Count; i++)
				if ((Int32)((ComboBoxItem)BaudRateCombo.Items[i]).Tag == ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).PocetCelychMistObjemPrep)
				{
					BaudRateCombo.SelectedIndex = i;
					break;
				}
				else
					BaudRateCombo.SelectedIndex = -1;

			// The same system value is selected in the mirror combo by the same loop rule.
			for (Int32 i = 0; i < BaudRateMirrorCombo.Items.Count; i++)
				if ((Int32)((ComboBoxItem)BaudRateMirrorCombo.Items[i]).Tag == ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).PocetCelychMistObjemPrep)
				{
					BaudRateMirrorCombo.SelectedIndex = i;
					break;
				}
				else
					BaudRateMirrorCombo.SelectedIndex = -1;

			// The counter and preparation address combos are filled and matched only in advanced
			// view. FillCombo index 0 serves AdresaDatCitace and index 1 serves AdresaDatPrepoctu,
			// both using the same byte layout.
			if (AppContext.CurrentViewMode == ViewMode.Advanced)
			{
				ObjectTypeCombo.Tag = TYP.CITAC;
				FillCombo(0, k, ObjectTypeCombo);
				for (Int32 i = 0; i < ObjectTypeCombo.Items.Count; i++)
				{
					if ((uint)((OBJEKTDATA)((ComboBoxItem)ObjectTypeCombo.Items[i]).Tag).Typ == (k.AdresaDatCitace & 255) && ((OBJEKTCISLODATA)((ComboBoxItem)ObjectTypeCombo.Items[i]).Tag).Cislo == (k.AdresaDatCitace >> 8 & 255))
					{
						ObjectTypeCombo.SelectedIndex = i;
						break;
					}
				}
				UpdateSourceEnabledState(ObjectTypeCombo);
				SecondaryAddressCombo.Tag = TYP.CITAC;
				FillCombo(1, k, SecondaryAddressCombo);
				for (Int32 i = 0; i < SecondaryAddressCombo.Items.Count; i++)
				{
					if ((uint)((OBJEKTDATA)((ComboBoxItem)SecondaryAddressCombo.Items[i]).Tag).Typ == (k.AdresaDatPrepoctu & 255) && ((OBJEKTCISLODATA)((ComboBoxItem)SecondaryAddressCombo.Items[i]).Tag).Cislo == (k.AdresaDatPrepoctu >> 8 & 255))
					{
						SecondaryAddressCombo.SelectedIndex = i;
						break;
					}
				}
				UpdateSourceEnabledState(SecondaryAddressCombo);
			}
			// RefreshPreparationControls runs after all combo selections are made.
			RefreshPreparationControls();

			// When isLocked is true the panel is enabled even on a read-only device. Otherwise a
			// read-only device disables it.
			if (isLocked == true)
			{
				SettingsPanel62.IsEnabled = true;
			}
			else
			{
				if (AppContext.IsReadOnlyDevice(DeviceTree))
				{
					SettingsPanel62.IsEnabled = false;
				}
				else
				{
					SettingsPanel62.IsEnabled = true;
				}
			}

		}

		private void ShowAnalogAt(Int32 k)
		{
			if (TreeNodes[k] != null)
			{
				ShowAnalogPanel();
				ShowAnalogData((ANALOGDATA)TreeNodes[k].Tag);
				// The caption takes the serial number from the analog object's parent, which must
				// be a TLAKELGASDATA.
				SettingsText38.Text = $"Parametry plynoměru, výrobní číslo: {((TLAKELGASDATA)((ANALOGDATA)TreeNodes[k].Tag).Parent).VyrobniCislo}";
				// This header reads CurrentData, so it describes whatever ShowAnalogData stored
				// there. It replaces any earlier header with one that appends the owning device's
				// caption.
				DetailsGroup.Header = $"{CurrentData.DejNazev()} - {CurrentData.DejCelouZnackuPromennych(MODDEJCELOUZNACKUPROMENNYCH.BezSouradneL, CurrentData.OwnerTreeNodeStructure)} ({GetDeviceCaption((ZARIZENIDATA)CurrentData.OwnerTreeNodeStructure.Parent.Tag)})";
				// Moves the tree selection to the node of the analog object's parent.
				DeviceTree.SelectedNode = ((OBJEKTDATA)CurrentData.Parent).OwnerTreeNodeStructure;
			}
			else
			{
				HideAnalogPanel();
			}
		}

		private void ShowCoefficientAt(Int32 k)
		{
			if (TreeNodes[k] != null)
			{
				ShowCoefficientPanel();
				ShowCoefficientDetails((KOEFPREPDATA)TreeNodes[k].Tag);
			}
			else
			{
				HideCoefficientPanel();
			}
		}

		private void ShowCoefficientDetails(KOEFPREPDATA k)
		{
			CurrentData = k;
			UpdateControlStates2();
			DetailsGroup.Header = k.DejNazev() + " - " + k.DejCelouZnackuPromennych(MODDEJCELOUZNACKUPROMENNYCH.BezSouradneL, k.OwnerTreeNodeStructure);
			NameBox.Text = k.DejNazev();
			AliasText.Text = k.DejCelouZnackuPromennych(MODDEJCELOUZNACKUPROMENNYCH.BezSouradneL, k.OwnerTreeNodeStructure);
			// Substitute pressure, temperature and compressibility are shown as Single values.
			ChannelValueBox.Text = ((Single)k.NahradniTlak).ToString();
			SettingsText44.Text = ((Single)k.NahradniTeplota).ToString();
			ModeValueBox.Text = ((Single)k.NahradniKompresibilita).ToString();
			DecimalCombo.SelectedIndex = (int)k.Desetiny;

			// Both source combos are rebuilt on every call. Index 0 is a "no source" item with a
			// null Tag, which the later matching loops skip.
			SettingsCombo18.Items.Clear();
			ChannelSelector.Items.Clear();

			SettingsPanel61.Visibility = Visibility.Visible;

			System.Windows.Controls.ComboBoxItem defaultItem = new System.Windows.Controls.ComboBoxItem();
			defaultItem.Content = UiLabels.NoSourceText();
			defaultItem.Tag = null;
			ChannelSelector.Items.Add(defaultItem);

			System.Windows.Controls.ComboBoxItem defaultItem2 = new System.Windows.Controls.ComboBoxItem();
			defaultItem2.Content = UiLabels.NoSourceText();
			defaultItem2.Tag = null;
			SettingsCombo18.Items.Add(defaultItem2);

			// Walks every tree node, including nested ones. Each ANALOG or BINAR node contributes
			// the data of its first child, so such nodes must have at least one child. Analog
			// sources go to ChannelSelector and binary sources to SettingsCombo18.
			for (Int32 i = 0; i < DeviceTree.GetNodeCount(true); i++)
			{
				if (DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag != null && (((OBJEKTDATA)DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag).Typ == TYP.ANALOG || ((OBJEKTDATA)DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag).Typ == TYP.BINAR))
				{
					ComboBoxItem item = new ComboBoxItem();
					item.Content = DeviceTree.GetTreeNodeAbsoluteIndex(i).Nodes[0].Tag.DejCelouZnackuPromennych(MODDEJCELOUZNACKUPROMENNYCH.BezSouradneL, DeviceTree.GetTreeNodeAbsoluteIndex(i).Nodes[0]);
					item.Tag = DeviceTree.GetTreeNodeAbsoluteIndex(i).Nodes[0].Tag;

					if (((OBJEKTDATA)DeviceTree.GetTreeNodeAbsoluteIndex(i).Tag).Typ == TYP.ANALOG)
					{
						ChannelSelector.Items.Add(item);
					}
					else
					{
						SettingsCombo18.Items.Add(item);
					}

				}
			}

			// ZpusobVypoctu is a bit set: 1 selects the mode, 8 the temperature source, 4 the
			// pressure source and 16 the barometric option. For example, 13 (1+4+8) gives mode
			// index 1 and looks up both sources.
			if ((k.ZpusobVypoctu & 1) == 0)
			{
				ModeSelector.SelectedIndex = 0;
			}
			else
			{
				ModeSelector.SelectedIndex = 1;
			}

			if ((k.ZpusobVypoctu & 8) == 0)
			{
				SettingsCombo18.SelectedIndex = 0;
			}
			else
			{
				// When no item matches AdresaDatTeploty, nothing is selected, because the combo
				// was just cleared and refilled.
				for (Int32 i = 0; i < SettingsCombo18.Items.Count; i++)
				{
					if (((ComboBoxItem)SettingsCombo18.Items[i]).Tag != null)
					{
						if ((uint)((OBJEKTDATA)((ComboBoxItem)SettingsCombo18.Items[i]).Tag).Typ == (k.AdresaDatTeploty & 255) && ((OBJEKTCISLODATA)((ComboBoxItem)SettingsCombo18.Items[i]).Tag).Cislo == (k.AdresaDatTeploty >> 8 & 255))
						{
							SettingsCombo18.SelectedIndex = i;
							break;
						}
					}
				}
			}

			if ((k.ZpusobVypoctu & 4) == 0)
			{
				ChannelSelector.SelectedIndex = 0;
			}
			else
			{
				// The pressure source is matched against AdresaDatTlaku with the same low-byte
				// type and next-byte number rule.
				for (Int32 i = 0; i < ChannelSelector.Items.Count; i++)
				{
					if (((ComboBoxItem)ChannelSelector.Items[i]).Tag != null)
					{
						if ((uint)((OBJEKTDATA)((ComboBoxItem)ChannelSelector.Items[i]).Tag).Typ == (k.AdresaDatTlaku & 255) && ((OBJEKTCISLODATA)((ComboBoxItem)ChannelSelector.Items[i]).Tag).Cislo == (k.AdresaDatTlaku >> 8 & 255))
						{
							ChannelSelector.SelectedIndex = i;
							break;
						}
					}
				}
			}

			// Runs after both selections are final, once for each combo.
			ApplyCompensationSelection(ChannelSelector);
			ApplyCompensationSelection(SettingsCombo18);

			// Without barometric pressure support, this method leaves SettingsPanel60 and
			// SettingsCheck4 unchanged.
			if (DeviceTree.VlastnostiParametru.JeBarometrickyTlak)
			{
				SettingsPanel60.Visibility = Visibility.Visible;

				if ((k.ZpusobVypoctu & 16) > 0)
				{
					SettingsCheck4.IsChecked = true;
				}
				else
				{
					SettingsCheck4.IsChecked = false;
				}
			}

		}

		private void ValidateSlotSelection(Int32 k)
		{

			// Slot group 1 uses TreeNodes 8, 4 and 6, and group 2 uses 9, 5 and 7. If any slot in
			// the group is null, the panel collapses with the missing-channels header.
			if (k == 1)
			{

				if (TreeNodes[8] == null || TreeNodes[4] == null || TreeNodes[6] == null)
				{
					SettingsPanel64.Visibility = Visibility.Collapsed;
					DetailsGroup.Header = UiLabels.MissingChannelsHeader();
				}
				else
				{
					SettingsPanel64.Visibility = Visibility.Visible;
					// The header text comes from the TextBlock inside the second child of
					// ThirdAddButton's StackPanel, so that layout must stay as it is.
					DetailsGroup.Header = ((TextBlock)((Button)((StackPanel)ThirdAddButton.Content).Children[1]).Content).Text;
					// Stores the NejmensiPerioda of the device owning each slot's object and shows
					// it in the three text fields.
					stateFlag1 = ((ZARIZENIDATA)((OBJEKTDATA)TreeNodes[8].Tag).OwnerTreeNodeStructure.Parent.Tag).NejmensiPerioda;
					stateFlag3 = ((ZARIZENIDATA)((OBJEKTDATA)TreeNodes[4].Tag).OwnerTreeNodeStructure.Parent.Tag).NejmensiPerioda;
					stateFlag5 = ((ZARIZENIDATA)((OBJEKTDATA)TreeNodes[6].Tag).OwnerTreeNodeStructure.Parent.Tag).NejmensiPerioda;
					SettingsText48.Text = stateFlag1.ToString();
					SettingsText46.Text = stateFlag3.ToString();
					SettingsText47.Text = stateFlag5.ToString();
				}
			}
			// Group 2 is checked only when isDualChannel is true.
			if (isDualChannel == true && k == 2)
			{

				if (TreeNodes[9] == null || TreeNodes[5] == null || TreeNodes[7] == null)
				{
					SettingsPanel64.Visibility = Visibility.Collapsed;
					DetailsGroup.Header = UiLabels.MissingChannelsHeader();
				}
				else
				{
					SettingsPanel64.Visibility = Visibility.Visible;
					DetailsGroup.Header = ((TextBlock)((Button)((StackPanel)ThirdAddButton.Content).Children[1]).Content).Text;
					stateFlag2 = ((ZARIZENIDATA)((OBJEKTDATA)TreeNodes[9].Tag).OwnerTreeNodeStructure.Parent.Tag).NejmensiPerioda;
					stateFlag4 = ((ZARIZENIDATA)((OBJEKTDATA)TreeNodes[5].Tag).OwnerTreeNodeStructure.Parent.Tag).NejmensiPerioda;
					stateFlag6 = ((ZARIZENIDATA)((OBJEKTDATA)TreeNodes[7].Tag).OwnerTreeNodeStructure.Parent.Tag).NejmensiPerioda;

					if (k == 2)
					{
						SettingsText48.Text = stateFlag2.ToString();
						SettingsText46.Text = stateFlag4.ToString();
						SettingsText47.Text = stateFlag6.ToString();
					}


				}
			}

			EmptyLabel.Content = UiLabels.EmptySelectionText();
			// In dual-channel mode this final check runs after the group checks. It collapses the
			// panel when slot 8 or 9 is empty, even if group 1 had just shown it.
			if (isDualChannel)
			{
				if (TreeNodes[8] == null || TreeNodes[9] == null)
				{
					SettingsPanel64.Visibility = Visibility.Collapsed;
					DetailsGroup.Header = UiLabels.MissingChannelsHeader();
				}
			}
		}

		private void ShowBinaryDetails(BINARDATA k)
		{
			// A null object leaves every control unchanged.
			if (k != null)
			{
				CurrentData = k;
				UpdateControlStates2();
				DetailsGroup.Header = k.DejNazev() + " - " + k.DejCelouZnackuPromennych(MODDEJCELOUZNACKUPROMENNYCH.BezSouradneL, k.OwnerTreeNodeStructure);
				NameBox.Text = k.DejNazev();
				AliasText.Text = k.DejCelouZnackuPromennych(MODDEJCELOUZNACKUPROMENNYCH.BezSouradneL, k.OwnerTreeNodeStructure);
				FlowInputCombo.Items.Clear();

				// EL_OUT lists PocetBinVstup entries and EL_IN lists PocetBinVystup entries from
				// the owning device's properties.
				if (((OBJEKTDATA)k).Typ == TYP.EL_OUT)
				{
					for (Int32 i = 0; i < ((ZARIZENIDATA)((OBJEKTDATA)k).OwnerTreeNodeStructure.Parent.Tag).Typ.DejVlastnostiZarizeni().PocetBinVstup; i++)
					{
						ComboBoxItem item = new ComboBoxItem();
						// ConfigPanel is collapsed for inputs above 3 on four-input devices and
						// above 4 on five-input devices. Nothing in this method makes it visible
						// again.
						if (AppContext.IsFourInputDevice(DeviceTree) && ((VELICINADATA)k).Vstup > 3)
							ConfigPanel.Visibility = Visibility.Collapsed;
						if (((AppContext.IsFiveInputDevice(DeviceTree) || AppContext.IsFiveInputDeviceAlt(DeviceTree)) && ((VELICINADATA)k).Vstup > 4))
							ConfigPanel.Visibility = Visibility.Collapsed;
						// Labels are numbered from 1, while each Tag holds the zero-based index.
						item.Content = $"{CreateChannelRow(ResolveChannelType(2), ((OBJEKTDATA)k).OwnerTreeNodeStructure).Caption} - {i + 1}";
						item.Tag = i;
						FlowInputCombo.Items.Add(item);
					}
				}

				if (((OBJEKTDATA)k).Typ == TYP.EL_IN)
				{
					for (Int32 i = 0; i < ((ZARIZENIDATA)((OBJEKTDATA)k).OwnerTreeNodeStructure.Parent.Tag).Typ.DejVlastnostiZarizeni().PocetBinVystup; i++)
					{
						ComboBoxItem item = new ComboBoxItem();
						item.Content = $"{CreateChannelRow(ResolveChannelType(5), ((OBJEKTDATA)k).OwnerTreeNodeStructure).Caption} - {i + 1}";
						item.Tag = i;
						FlowInputCombo.Items.Add(item);
					}
				}



				// Vstup is used directly as the index, which relies on item i holding input i.
				FlowInputCombo.SelectedIndex = (int)((VELICINADATA)k).Vstup;

				// Selects the item whose Int32 Tag equals bitControlAktivniUroven. It ends at -1
				// when nothing matches.
				for (Int32 i = 0; i < ActiveLevelCombo.Items.Count; i++)
				{
					if ((Int32)((ComboBoxItem)ActiveLevelCombo.Items[i]).Tag == Convert.ToInt32(((BINARDATA)k).bitControlAktivniUroven))
					{
						ActiveLevelCombo.SelectedIndex = i;
						break;
					}
					else ActiveLevelCombo.SelectedIndex = -1;
				}

				LogOffText.Text = false.DejTextProLog01(k);
				LogOnText.Text = true.DejTextProLog01(k);
				// The limit is one less than the stored text length, so a length of 16 allows 15
				// characters.
				LogOffText.MaxLength = ((BINARDATA)k).TextProLog0.Length - 1;
				LogOnText.MaxLength = ((BINARDATA)k).TextProLog1.Length - 1;
				DurationText.Text = ((BINARDATA)k).CasTrvani.ToString();

			}
		}

		#endregion
	}
}
