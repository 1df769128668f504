/*
 * Writes the user's drop-down choices from the parameter editor's combo boxes into the device
 * configuration model. There is one event handler. It works only while the sender's drop-down is
 * open, marks the editor dirty, and then tests the sender against each known combo in turn.
 * Settings for the whole device go into the SYSTEMDATA held in the Tag of the tree's first root
 * node. Settings for a single object go into CurrentData, cast to the type each combo expects.
 * Many branches then call helpers to refresh dependent controls, redraw the display format or
 * rebuild tree nodes. Packed settings are written with a mask-and-OR pattern, so bits outside each
 * field keep their values.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Common;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace DeviceConfig
{
	public sealed partial class ParameterEditorWindow : Window
	{
		/// <summary>
		/// Shared SelectionChanged handler for every combo box in the editor. The branches are
		/// independent if statements, not else-ifs, so each one checks the sender again. The values
		/// stored usually come from the selected ComboBoxItem's Tag or from its SelectedIndex.
		/// Where a line uses the index, the order of the items in the list is the encoding.
		/// </summary>
		private void OnComboSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Only acts while the drop-down is open. Selections set from code while the list is
			// closed, such as the inverse syncing below or form loading, change nothing in the
			// model and do not set IsDirty.
			if (((ComboBox)sender).IsDropDownOpen)
			{
				// Set before any branch runs, so every user-driven change marks the editor dirty,
				// even for a combo that no branch handles.
				IsDirty = true;
				if (sender == DigitCombo)
				{
					// Both digit combos need a selection before they can be paired. If either one
					// is empty, the other is left alone, but the digit is still stored below.
					if (DigitCombo.SelectedItem != null && InverseDigitCombo.SelectedItem != null)
						for (int i = 0; i < InverseDigitCombo.Items.Count; i++)
						{
							// Compares each inverse entry with the reciprocal of the chosen digit
							// as a double. For example, a digit of 0.1 pairs with an inverse entry
							// of 10.
							if (Convert.ToDouble(((ComboBoxItem)InverseDigitCombo.Items[i]).Content) == 1.0 / Convert.ToDouble(((ComboBoxItem)DigitCombo.SelectedItem).Content))
							{
								// Detaches the handler while the paired combo is changed from
								// code. It is attached again straight after, so the next user
								// choice still reaches this method.
								InverseDigitCombo.SelectionChanged -= OnComboSelectionChanged;
								InverseDigitCombo.SelectedIndex = i;
								InverseDigitCombo.SelectedItem = InverseDigitCombo.Items[i];
								InverseDigitCombo.SelectionChanged += OnComboSelectionChanged;
								break;
							}
							// Runs for every entry that does not match, before the match is found.
							// If no entry matches, the inverse combo ends with nothing selected.
							InverseDigitCombo.SelectedIndex = -1;
						}

					// DigitZakladni and ApplyDigit always take DigitCombo's value, never the
					// inverse. If the pairing cleared DigitCombo, nothing is written.
					if (DigitCombo.SelectedItem != null)
					{
						((CITACDIGITYDATA)CurrentData).DigitZakladni = Convert.ToDouble(((ComboBoxItem)DigitCombo.SelectedItem).Content);
						ApplyDigit(Convert.ToDouble(((ComboBoxItem)DigitCombo.SelectedItem).Content));
					}
				}
				// Mirror of the digit branch. Picking an inverse selects the digit equal to its
				// reciprocal, and the model is then fed from DigitCombo.
				if (sender == InverseDigitCombo)
				{
					if (DigitCombo.SelectedItem != null && InverseDigitCombo.SelectedItem != null)
						for (int i = 0; i < DigitCombo.Items.Count; i++)
						{
							if (Convert.ToDouble(((ComboBoxItem)DigitCombo.Items[i]).Content) == 1.0 / Convert.ToDouble(((ComboBoxItem)InverseDigitCombo.SelectedItem).Content))
							{
								DigitCombo.SelectionChanged -= OnComboSelectionChanged;
								DigitCombo.SelectedIndex = i;
								DigitCombo.SelectedItem = DigitCombo.Items[i];
								DigitCombo.SelectionChanged += OnComboSelectionChanged;
								break;
							}
							DigitCombo.SelectedIndex = -1;
						}

					// Reads DigitCombo after the sync above, so the model gets the digit that
					// pairs with the chosen inverse. If none paired, the model is left unchanged.
					if (DigitCombo.SelectedItem != null)
					{
						((CITACDIGITYDATA)CurrentData).DigitZakladni = Convert.ToDouble(((ComboBoxItem)DigitCombo.SelectedItem).Content);
						ApplyDigit(Convert.ToDouble(((ComboBoxItem)DigitCombo.SelectedItem).Content));
					}
				}

				if (sender == ModeComboBox)
					OnInputModeChanged(ModeComboBox);

				// Stores the Tag as PocetCelychMist, recomputes the counter digit from it, then
				// pushes the change into derived quantities through the object's tree node.
				if (sender == DeviceTypeCombo && DeviceTypeCombo.SelectedItem != null)
				{
					((CITACDATA)CurrentData).PocetCelychMist = (sbyte)(int)((ComboBoxItem)DeviceTypeCombo.SelectedItem).Tag;
					CurrentData.VypoctiCitacDigit();
					DeviceTree.PrepisDoOdvozeneVeliciny(((OBJEKTDATA)CurrentData).OwnerTreeNodeStructure, true);
				}

				if (sender == ChannelSelector)
					ApplyCompensationSelection(ChannelSelector);

				if (sender == SettingsCombo18)
					ApplyCompensationSelection(SettingsCombo18);

				// Index 1 sets bit 0 of ZpusobVypoctu and index 0 clears it with mask 254. The
				// other bits are kept, and other indexes change nothing.
				if (sender == ModeSelector)
					if (ModeSelector.SelectedItem != null)
					{
						if (ModeSelector.SelectedIndex == 1)
							((KOEFPREPDATA)CurrentData).ZpusobVypoctu |= 1;
						if (ModeSelector.SelectedIndex == 0)
							((KOEFPREPDATA)CurrentData).ZpusobVypoctu &= 254;
					}

				// Calls ApplyRegion only when an item is actually selected.
				if (sender == RegionComboBox && !(RegionComboBox.SelectedIndex == -1))
					ApplyRegion();

				// Both combos write the same PocetCelychMistObjemPrep field, so they edit one
				// shared value. The display format is redrawn whichever combo was used.
				if (sender == BaudRateCombo || sender == BaudRateMirrorCombo)
				{
					if (sender == BaudRateCombo && BaudRateCombo.SelectedItem != null)
						((SYSTEMDATA)DeviceTree.Nodes[0].Tag).PocetCelychMistObjemPrep = (sbyte)(int)((ComboBoxItem)BaudRateCombo.SelectedItem).Tag;
					if (sender == BaudRateMirrorCombo && BaudRateMirrorCombo.SelectedItem != null)
						((SYSTEMDATA)DeviceTree.Nodes[0].Tag).PocetCelychMistObjemPrep = (sbyte)(int)((ComboBoxItem)BaudRateMirrorCombo.SelectedItem).Tag;

					UpdateDisplayFormat();
				}

				// displayState.PortIndex picks which port field receives the speed Tag: 1 for
				// IRHlavice, 2 to 4 for _0 to _2. Any other index writes nothing.
				if (sender == SettingsCombo43)
				{
					if (displayState.PortIndex == 1)
						((SYSTEMDATA)DeviceTree.Nodes[0].Tag).Rychlost_IRHlavice = (byte)(int)((ComboBoxItem)SettingsCombo43.SelectedItem).Tag;
					if (displayState.PortIndex == 2)
						((SYSTEMDATA)DeviceTree.Nodes[0].Tag).Rychlost_0 = (byte)(int)((ComboBoxItem)SettingsCombo43.SelectedItem).Tag;
					if (displayState.PortIndex == 3)
						((SYSTEMDATA)DeviceTree.Nodes[0].Tag).Rychlost_1 = (byte)(int)((ComboBoxItem)SettingsCombo43.SelectedItem).Tag;
					if (displayState.PortIndex == 4)
						((SYSTEMDATA)DeviceTree.Nodes[0].Tag).Rychlost_2 = (byte)(int)((ComboBoxItem)SettingsCombo43.SelectedItem).Tag;
				}

				// Same port mapping as the speed combo above, applied to the protocol fields.
				if (sender == ModemProtocolCombo)
				{
					if (displayState.PortIndex == 1)
						((SYSTEMDATA)DeviceTree.Nodes[0].Tag).Protokol_IRHlavice = (byte)(int)((ComboBoxItem)ModemProtocolCombo.SelectedItem).Tag;
					if (displayState.PortIndex == 2)
						((SYSTEMDATA)DeviceTree.Nodes[0].Tag).Protokol_0 = (byte)(int)((ComboBoxItem)ModemProtocolCombo.SelectedItem).Tag;
					if (displayState.PortIndex == 3)
						((SYSTEMDATA)DeviceTree.Nodes[0].Tag).Protokol_1 = (byte)(int)((ComboBoxItem)ModemProtocolCombo.SelectedItem).Tag;
					if (displayState.PortIndex == 4)
						((SYSTEMDATA)DeviceTree.Nodes[0].Tag).Protokol_2 = (byte)(int)((ComboBoxItem)ModemProtocolCombo.SelectedItem).Tag;
				}


				// Port options are refreshed before the port's bits are rewritten and before the
				// enabled states of the items are changed below.
				if (sender == ParentNodeCombo && ParentNodeCombo.SelectedItem != null)
				{
					RefreshPortOptions();
					byte bits = 0;
					// Maps list values 0 to 3 to 0, 2, 4 and 6, which is the value shifted into
					// bits 1 and 2. For example, 3 becomes binary 110. Any other value leaves bits
					// at 0.
					switch (((ListEntry)((ComboBoxItem)ParentNodeCombo.SelectedItem).Tag).GetValue())
					{
						case 0:
							bits = 0;
							break;
						case 1:
							bits = 2;
							break;
						case 2:
							bits = 4;
							break;
						case 3:
							bits = 6;
							break;
					}
					// Mask 249 (binary 11111001) clears bits 1 and 2 of the chosen port's
					// BitControl, and the OR writes the new two-bit value there. Port 2 uses
					// BitControl_0, port 3 uses BitControl_1, and port 4 uses BitControl_2.
					if (displayState.PortIndex == 2)
					{
						((SYSTEMDATA)DeviceTree.Nodes[0].Tag).BitControl_0 &= 249;
						((SYSTEMDATA)DeviceTree.Nodes[0].Tag).BitControl_0 |= bits;
					}
					if (displayState.PortIndex == 3)
					{
						((SYSTEMDATA)DeviceTree.Nodes[0].Tag).BitControl_1 &= 249;
						((SYSTEMDATA)DeviceTree.Nodes[0].Tag).BitControl_1 |= bits;
					}
					if (displayState.PortIndex == 4)
					{
						((SYSTEMDATA)DeviceTree.Nodes[0].Tag).BitControl_2 &= 249;
						((SYSTEMDATA)DeviceTree.Nodes[0].Tag).BitControl_2 |= bits;
					}
					// For port 3, the enabled items depend on port 2's field in BitControl_0. If
					// it holds 1, item 1 is disabled. If it holds 2, item 2 is disabled. If it
					// holds 0, both are enabled. A value of 3 leaves them unchanged. The Count
					// checks skip items the list does not have.
					if (displayState.PortIndex == 3)
					{
						if ((((SYSTEMDATA)DeviceTree.Nodes[0].Tag).BitControl_0 & 0x06) >> 1 == 0)
						{
							if (ParentNodeCombo.Items.Count > 1)
								((ComboBoxItem)ParentNodeCombo.Items[1]).IsEnabled = true;
							if (ParentNodeCombo.Items.Count > 2)
								((ComboBoxItem)ParentNodeCombo.Items[2]).IsEnabled = true;
						}
						if (1 == (((SYSTEMDATA)DeviceTree.Nodes[0].Tag).BitControl_0 & 0x06) >> 1)
						{
							if (ParentNodeCombo.Items.Count > 1)
								((ComboBoxItem)ParentNodeCombo.Items[1]).IsEnabled = false;
							if (ParentNodeCombo.Items.Count > 2)
								((ComboBoxItem)ParentNodeCombo.Items[2]).IsEnabled = true;
						}
						if (2 == (((SYSTEMDATA)DeviceTree.Nodes[0].Tag).BitControl_0 & 0x06) >> 1)
						{
							if (ParentNodeCombo.Items.Count > 1)
								((ComboBoxItem)ParentNodeCombo.Items[1]).IsEnabled = true;
							if (ParentNodeCombo.Items.Count > 2)
								((ComboBoxItem)ParentNodeCombo.Items[2]).IsEnabled = false;
						}
					}
					// Same rule the other way round: port 2's items depend on port 3's field in
					// BitControl_1.
					if (displayState.PortIndex == 2)
					{
						if ((((SYSTEMDATA)DeviceTree.Nodes[0].Tag).BitControl_1 & 0x06) >> 1 == 0)
						{
							if (ParentNodeCombo.Items.Count > 1)
								((ComboBoxItem)ParentNodeCombo.Items[1]).IsEnabled = true;
							if (ParentNodeCombo.Items.Count > 2)
								((ComboBoxItem)ParentNodeCombo.Items[2]).IsEnabled = true;
						}
						if (1 == (((SYSTEMDATA)DeviceTree.Nodes[0].Tag).BitControl_1 & 0x06) >> 1)
						{
							if (ParentNodeCombo.Items.Count > 1)
								((ComboBoxItem)ParentNodeCombo.Items[1]).IsEnabled = false;
							if (ParentNodeCombo.Items.Count > 2)
								((ComboBoxItem)ParentNodeCombo.Items[2]).IsEnabled = true;
						}
						if (2 == (((SYSTEMDATA)DeviceTree.Nodes[0].Tag).BitControl_1 & 0x06) >> 1)
						{
							if (ParentNodeCombo.Items.Count > 1)
								((ComboBoxItem)ParentNodeCombo.Items[1]).IsEnabled = true;
							if (ParentNodeCombo.Items.Count > 2)
								((ComboBoxItem)ParentNodeCombo.Items[2]).IsEnabled = false;
						}
					}
				}

				// TypModemu is the selected index cast to TYPMODEMU, so the item order must follow
				// that enum. The extra field is cleared first, so only the cases below that set it
				// keep a value.
				if (sender == ModeComboBox2)
				{
					((MODEMDATA)CurrentData).TypModemu = (TYPMODEMU)(byte)ModeComboBox2.SelectedIndex;
					SettingsText72.Text = string.Empty;
					// Extra modem controls are shown for indexes 2 and 4. Indexes 2 and 5 preload
					// the text box with an AT command string. Other indexes leave it empty.
					// ModeChanged runs after the switch.
					switch (ModeComboBox2.SelectedIndex)
					{
						case 0:
							ShowModemExtras(false);
							break;
						case 1:
							ShowModemExtras(false);
							break;
						case 2:
							ShowModemExtras(true);
							SettingsText72.Text = "AT^DOMAIN=\"internet\"";
							break;
						case 3:
							ShowModemExtras(false);
							break;
						case 4:
							ShowModemExtras(true);
							break;
						case 5:
							ShowModemExtras(false);
							SettingsText72.Text = "AT^DOMAIN=\"internet\"";
							break;
					}
					ModeChanged();
				}

				// Stores the index as TYPAUTHENTIC, so the item order encodes the enum value.
				if (sender == AuthenticationCombo)
					((MODEMDATA)CurrentData).ModAutentizace = (TYPAUTHENTIC)(byte)AuthenticationCombo.SelectedIndex;

				// The index itself is the stored period value, and ModeChanged then refreshes the
				// modem view.
				if (sender == DiagnosticPeriodCombo)
				{
					((MODEMDATA)CurrentData).PeriodaPosilaniRegistrDiagn = (byte)DiagnosticPeriodCombo.SelectedIndex;
					ModeChanged();
				}

				// The selected index itself becomes Desetiny, and the display format is then
				// rebuilt from it.
				if (sender == SecondarySelectorCombo)
				{
					((VELICINAJEDNDESETINYDATA)(CITACPREPDATA)CurrentData).Desetiny = System.Convert.ToByte(SecondarySelectorCombo.SelectedIndex);
					UpdateDisplayFormat();
				}

				// Writes the index as Desetiny only when CurrentData derives from one of the two
				// listed classes. For other types the choice is not stored.
				if (sender == DecimalCombo)
				{
					if (CurrentData.GetType().JeTridaZdedena("Telves.Comms.Core.DataFabric.PARAM.VYSTUPPREPOCTUCELKYDATA"))
						((VELICINADESETINYDATA)CurrentData).Desetiny = System.Convert.ToByte(DecimalCombo.SelectedIndex);
					if (CurrentData.GetType().JeTridaZdedena("Telves.Comms.Core.DataFabric.PARAM.CITACPRUTOKUPREPDATA"))
						((VELICINAJEDNDESETINYDATA)CurrentData).Desetiny = System.Convert.ToByte(DecimalCombo.SelectedIndex);
				}

				// Unit conversion needs the previous unit, taken from the item that was just
				// deselected. If there was no earlier selection, nothing is converted.
				if (sender == ScaleSelector)
					if (e.RemovedItems is object[] && ArrayHelper.IsNotEmpty((object[])e.RemovedItems))
					{
						// This unboxing cast needs the Tag to be a boxed byte. The handlers that
						// use (byte)(int) instead need a boxed int.
						previousUnitType = (byte)((ComboBoxItem)e.RemovedItems[0]).Tag;
						// A previous unit of 0 skips the whole conversion. In that case the range,
						// Digit and Offset keep their numbers even though the unit changes.
						if (previousUnitType != 0 && ScaleSelector.Items.Count != 0)
						{
							// Converts each limit with (value - oldOffset) * newDigit / oldDigit +
							// newOffset. For example, with both offsets 0, an old factor of 1 and
							// a new factor of 1000, a limit of 2.5 becomes 2500. These strings
							// come from the old stored values, before the fields are overwritten
							// below.
							string minRange = string.Format("{0:0.######}", (((ANALOGDATA)CurrentData).MinMericiRozsah - KONST.OffsetJednotek[previousUnitType]) * KONST.DigitJednotek[(byte)((ComboBoxItem)ScaleSelector.SelectedItem).Tag] / KONST.DigitJednotek[previousUnitType] + KONST.OffsetJednotek[(byte)((ComboBoxItem)ScaleSelector.SelectedItem).Tag]);
							string maxRange = string.Format("{0:0.######}", (((ANALOGDATA)CurrentData).MaxMericiRozsah - KONST.OffsetJednotek[previousUnitType]) * KONST.DigitJednotek[(byte)((ComboBoxItem)ScaleSelector.SelectedItem).Tag] / KONST.DigitJednotek[previousUnitType] + KONST.OffsetJednotek[(byte)((ComboBoxItem)ScaleSelector.SelectedItem).Tag]);
							MinRangeBox.Text = string.Format("{0}", minRange);
							MaxRangeBox.Text = string.Format("{0}", maxRange);

							((ANALOGDATA)CurrentData).TypJednotky = (UNIT)System.Convert.ToByte(((ComboBoxItem)ScaleSelector.SelectedItem).Tag);
							// The stored values are narrowed to float, while the boxes show at
							// most six decimals. Digit is a step, so it is only scaled, without the
							// unit offsets; Offset, the value at raw 0, converts like the range.
							ArrayStringJazykFromTo.getArray(((VELICINAJEDNDESETINYDATA)(ANALOGDATA)CurrentData).Jednotky, ((ComboBoxItem)ScaleSelector.SelectedItem).Content.ToString(), (int)owner.Language);
							((ANALOGDATA)CurrentData).MinMericiRozsah = System.Convert.ToSingle((((ANALOGDATA)CurrentData).MinMericiRozsah - KONST.OffsetJednotek[previousUnitType]) * KONST.DigitJednotek[(byte)((ComboBoxItem)ScaleSelector.SelectedItem).Tag] / KONST.DigitJednotek[previousUnitType] + KONST.OffsetJednotek[(byte)((ComboBoxItem)ScaleSelector.SelectedItem).Tag]);
							((ANALOGDATA)CurrentData).MaxMericiRozsah = System.Convert.ToSingle((((ANALOGDATA)CurrentData).MaxMericiRozsah - KONST.OffsetJednotek[previousUnitType]) * KONST.DigitJednotek[(byte)((ComboBoxItem)ScaleSelector.SelectedItem).Tag] / KONST.DigitJednotek[previousUnitType] + KONST.OffsetJednotek[(byte)((ComboBoxItem)ScaleSelector.SelectedItem).Tag]);
							((VELICINADIGITFLOATDATA)(ANALOGDATA)CurrentData).Digit = System.Convert.ToSingle(((VELICINADIGITFLOATDATA)(ANALOGDATA)CurrentData).Digit * KONST.DigitJednotek[(byte)((ComboBoxItem)ScaleSelector.SelectedItem).Tag] / KONST.DigitJednotek[previousUnitType]);
							((ANALOGDATA)CurrentData).Offset = System.Convert.ToSingle((((ANALOGDATA)CurrentData).Offset - KONST.OffsetJednotek[previousUnitType]) * KONST.DigitJednotek[(byte)((ComboBoxItem)ScaleSelector.SelectedItem).Tag] / KONST.DigitJednotek[previousUnitType] + KONST.OffsetJednotek[(byte)((ComboBoxItem)ScaleSelector.SelectedItem).Tag]);
						}
					}

				// Stores the unit Tag and writes the item's text into the Jednotky label for the
				// owner's current language.
				if (sender == EnergyUnitCombo)
					if (EnergyUnitCombo.SelectedItem != null && CurrentData.GetType().JeTridaZdedena("Telves.Comms.Core.DataFabric.PARAM.ENERGIEDATA"))
					{
						((ENERGIEDATA)CurrentData).TypJednotky = System.Convert.ToByte(((ComboBoxItem)EnergyUnitCombo.SelectedItem).Tag);
						ArrayStringJazykFromTo.getArray(((VELICINAJEDNDESETINYDATA)CurrentData).Jednotky, ((ComboBoxItem)EnergyUnitCombo.SelectedItem).Content.ToString(), (int)owner.Language);
					}

				// The default-unit combos share one pattern. Each stores the Tag as the unit type,
				// writes the item's text into the matching label array for the current language,
				// and then calls RefreshDefaultUnits.
				if (sender == SettingsCombo26)
					if (SettingsCombo26.SelectedItem != null)
					{
						((SYSTEMDATA)DeviceTree.Nodes[0].Tag).TypTlakDefaultJednotka = System.Convert.ToByte(((ComboBoxItem)SettingsCombo26.SelectedItem).Tag);
						ArrayStringJazykFromTo.getArray(((SYSTEMDATA)DeviceTree.Nodes[0].Tag).TlakDefaultJednotka, ((ComboBoxItem)SettingsCombo26.SelectedItem).Content.ToString(), (int)owner.Language);
						RefreshDefaultUnits();
					}

				if (sender == SettingsCombo27)
					if (SettingsCombo27.SelectedItem != null)
					{
						((SYSTEMDATA)DeviceTree.Nodes[0].Tag).TypTeplotaDefaultJednotka = System.Convert.ToByte(((ComboBoxItem)SettingsCombo27.SelectedItem).Tag);
						ArrayStringJazykFromTo.getArray(((SYSTEMDATA)DeviceTree.Nodes[0].Tag).TeplotaDefaultJednotka, ((ComboBoxItem)SettingsCombo27.SelectedItem).Content.ToString(), (int)owner.Language);
						RefreshDefaultUnits();
					}

				if (sender == SettingsCombo28)
					if (SettingsCombo28.SelectedItem != null)
					{
						((SYSTEMDATA)DeviceTree.Nodes[0].Tag).TypSpalneTeploDefaultJednotka = System.Convert.ToByte(((ComboBoxItem)SettingsCombo28.SelectedItem).Tag);
						ArrayStringJazykFromTo.getArray(((SYSTEMDATA)DeviceTree.Nodes[0].Tag).SpalneTeploDefaultJednotka, ((ComboBoxItem)SettingsCombo28.SelectedItem).Content.ToString(), (int)owner.Language);
						RefreshDefaultUnits();
					}

				if (sender == SettingsCombo29)
					if (SettingsCombo29.SelectedItem != null)
					{
						((SYSTEMDATA)DeviceTree.Nodes[0].Tag).TypHutnotaDefaultJednotka = System.Convert.ToByte(((ComboBoxItem)SettingsCombo29.SelectedItem).Tag);
						ArrayStringJazykFromTo.getArray(((SYSTEMDATA)DeviceTree.Nodes[0].Tag).HutnotaDefaultJednotka, ((ComboBoxItem)SettingsCombo29.SelectedItem).Content.ToString(), (int)owner.Language);
						RefreshDefaultUnits();
					}

				if (sender == SettingsCombo30)
					if (SettingsCombo30.SelectedItem != null)
					{
						((SYSTEMDATA)DeviceTree.Nodes[0].Tag).TypVyskaDefaultJednotka = System.Convert.ToByte(((ComboBoxItem)SettingsCombo30.SelectedItem).Tag);
						ArrayStringJazykFromTo.getArray(((SYSTEMDATA)DeviceTree.Nodes[0].Tag).VyskaDefaultJednotka, ((ComboBoxItem)SettingsCombo30.SelectedItem).Content.ToString(), (int)owner.Language);
						RefreshDefaultUnits();
					}

				// The Tag is unboxed as int and narrowed to byte. This throws if the Tag holds any
				// other boxed type.
				if (sender == GasDayHourCombo)
					((SYSTEMDATA)DeviceTree.Nodes[0].Tag).PlynarenskaHodina = (byte)(int)((ComboBoxItem)GasDayHourCombo.SelectedItem).Tag;

				// Passes the index to the tree, not a stored value, so the period change is
				// handled by DeviceTree for the root node.
				if (sender == FirstPeriodCombo)
					DeviceTree.PeriodMeasureChange(DeviceTree.Nodes[0], FirstPeriodCombo.SelectedIndex);

				// The archive period is stored as ushort, so Tags up to 65535 fit.
				if (sender == SecondPeriodCombo)
					((SYSTEMDATA)DeviceTree.Nodes[0].Tag).PeriodaArchivu = (ushort)(int)((ComboBoxItem)SecondPeriodCombo.SelectedItem).Tag;

				// RefreshFlowInput runs first. Input rules are applied only for counter-type data
				// whose selected item has a Tag, and CITACDATA objects are then reloaded into the
				// form.
				if (sender == FlowInputCombo)
				{
					RefreshFlowInput();
					if (((ComboBoxItem)FlowInputCombo.SelectedItem).Tag != null && (CurrentData.GetType().JeTridaZdedena("Telves.Comms.Core.DataFabric.PARAM.CITACDATA") || CurrentData.GetType().JeTridaZdedena("Telves.Comms.Core.DataFabric.PARAM.CITACPREPDATA")))
					{
						ApplyInputRules();
						if (CurrentData.GetType().JeTridaZdedena("Telves.Comms.Core.DataFabric.PARAM.CITACDATA"))
							LoadCounter((CITACDATA)CurrentData);
					}
				}

				// These branches work only once the selector has loaded, so selection changes
				// fired during its setup are ignored.
				if (FirstCriterionSelector.IsLoaded && sender == FirstCriterionSelector || SecondCriterionSelector.IsLoaded && sender == SecondCriterionSelector)
				{
					if (sender == FirstCriterionSelector)
						if (FirstCriterionSelector.SelectedItem != null)
						{
							RefreshDependencies();
							ApplyCriterionSelection((OBJEKTDATA)CurrentData, FirstCriterionSelector);
							ApplySelectionEdits();
						}
					// The second source address packs the object as Cislo * 256 + Typ. For
					// example, Cislo 3 and Typ 33 give 801.
					if (sender == SecondCriterionSelector)
						if (SecondCriterionSelector.SelectedItem != null)
						{
							((SETPOINTDATA)CurrentData).AdresaDatVeliciny2 = ((OBJEKTCISLODATA)((ComboBoxItem)SecondCriterionSelector.SelectedItem).Tag).Cislo * 256U + (uint)(int)((OBJEKTDATA)((ComboBoxItem)SecondCriterionSelector.SelectedItem).Tag).Typ;
							ApplySelectionEdits();
						}
				}
				// Index 0 clears bit 6 (value 64) of BitControl with mask 191, and index 1 sets
				// it. RefreshDependencies runs first in either case.
				if (sender == SettingsCombo41)
				{
					RefreshDependencies();
					if (SettingsCombo41.SelectedIndex == 0)
						((VELICINADATA)(SETPOINTDATA)CurrentData).BitControl &= 191;
					if (SettingsCombo41.SelectedIndex == 1)
						((VELICINADATA)(SETPOINTDATA)CurrentData).BitControl |= 64;
				}
				// Same bit 6 toggle, applied to whichever of the two data types CurrentData
				// derives from.
				if (sender == ActiveLevelCombo)
				{
					if (CurrentData != null && ((OBJEKTDATA)CurrentData).GetType().JeTridaZdedena("Telves.Comms.Core.DataFabric.PARAM.IMPVYSTUPDATA"))
					{
						if (ActiveLevelCombo.SelectedIndex == 0)
							((VELICINADATA)(IMPVYSTUPDATA)CurrentData).BitControl &= 191;
						if (ActiveLevelCombo.SelectedIndex == 1)
							((VELICINADATA)(IMPVYSTUPDATA)CurrentData).BitControl |= 64;
					}
					if (CurrentData != null && ((OBJEKTDATA)CurrentData).GetType().JeTridaZdedena("Telves.Comms.Core.DataFabric.PARAM.VELICINABINDATA"))
					{
						if (ActiveLevelCombo.SelectedIndex == 0)
							((VELICINADATA)(VELICINABINDATA)CurrentData).BitControl &= 191;
						if (ActiveLevelCombo.SelectedIndex == 1)
							((VELICINADATA)(VELICINABINDATA)CurrentData).BitControl |= 64;
					}
				}

				// Two separate conditions follow, one for the archive-list view and one for the
				// period objects. Both can run for one selection.
				if (sender == SettingsCombo42)
				{
					// Index 0 means no equation. The equation node tied to the item that was
					// deselected is then removed from the tree.
					if (ArchiveListTab.IsChecked == true || owner.ViewMode == (ViewMode)2 && ((OBJEKTDATA)CurrentData).Typ == (TYP)70)
					{
						if (SettingsCombo42.SelectedIndex == 0)
						{
							if (e.RemovedItems.Count > 0)
							{
								ROVNICEDATA equation = FindEquationNode((OBJEKTDATA)((ComboBoxItem)e.RemovedItems[0]).Tag);
								RemoveNode(((OBJEKTDATA)equation).OwnerTreeNodeStructure, false);
							}
						}
						else if (SettingsCombo42.SelectedItem != null && FindEquationNode(((ComboBoxItem)SettingsCombo42.SelectedItem).Tag) == null)
						{
							// Equations are created only when the chosen item holds a
							// VELICINADATA. Other Tags are passed to SaveMatrixValue as they are.
							if (((ComboBoxItem)SettingsCombo42.SelectedItem).Tag.GetType().JeTridaZdedena("Telves.Comms.Core.DataFabric.PARAM.VELICINADATA"))
							{
								// The new channel is added to the tree, with the selected node set
								// to the chosen quantity's node just before. The input number
								// comes from JeVolnyVstup on that node's structure.
								TYP channelType = GetChannelType(5);
								DeviceTree.SelectedNode = ((OBJEKTDATA)((ComboBoxItem)SettingsCombo42.SelectedItem).Tag).OwnerTreeNodeStructure;
								TreeNodeStructure node = AddNode(DeviceTree, channelType, (byte)((OBJEKTDATA)((ComboBoxItem)SettingsCombo42.SelectedItem).Tag).OwnerTreeNodeStructure.JeVolnyVstup(channelType, -1, DeviceTree.VlastnostiParametru));
								ChannelRow row = CreateChannelRow(channelType, node);
								// Adds the 1-based input number to the row designation, so Vstup 0
								// gives a suffix of 1. Designation and title are then written into
								// the node's label arrays.
								row.Designation += (((VELICINADATA)node.Tag).Vstup + 1).ToString();
								ArrayStringJazykFromTo.getArray(((OBJEKTCISLODATA)(VELICINADATA)node.Tag).Oznaceni, row.Designation, (int)owner.Language);
								ArrayStringJazykFromTo.getArray(((OBJEKTCISLODATA)(VELICINADATA)node.Tag).Nazev, row.Title, (int)owner.Language);
								((ComboBoxItem)SettingsCombo42.SelectedItem).Tag = node.Tag;
								((ComboBoxItem)SettingsCombo42.SelectedItem).Content = node.Tag.DejCelouZnackuPromennych((MODDEJCELOUZNACKUPROMENNYCH)2, ((OBJEKTDATA)(object)node.Tag).OwnerTreeNodeStructure, false) + ": " + node.Tag.DejNazev();
							}
							// By this point the item's Tag may have been swapped for the new
							// node's data. SaveMatrixValue then gets the new node rather than the
							// original quantity.
							SaveMatrixValue(((ComboBoxItem)SettingsCombo42.SelectedItem).Tag, (ConfigAction)0);
						}
						RefreshDependencies();
					}
					// Index 0 hides both panels and removes the current object's equation if one
					// exists.
					if (PeriodsTab.IsChecked == true || ((OBJEKTDATA)CurrentData).Typ == (TYP)50 || ((OBJEKTDATA)CurrentData).Typ == (TYP)52)
					{
						if (SettingsCombo42.SelectedIndex == 0)
						{
							SettingsPanel99.Visibility = Visibility.Collapsed;
							SettingsPanel100.Visibility = Visibility.Collapsed;
							if (e.RemovedItems.Count > 0)
							{
								ROVNICEDATA equation = FindEquationNode(CurrentData);
								if (equation != null)
									RemoveNode(((OBJEKTDATA)equation).OwnerTreeNodeStructure, false);
							}
						}
						else
						{
							// The two extra panels are shown only for type 50. Type 52 keeps their
							// current visibility.
							if (((OBJEKTDATA)CurrentData).Typ == (TYP)50)
							{
								SettingsPanel99.Visibility = Visibility.Visible;
								SettingsPanel100.Visibility = Visibility.Visible;
							}
							// Only when the chosen item has no equation yet, the current object's
							// old equation is removed first. A new one is then saved, with the
							// action chosen by the object type.
							if (SettingsCombo42.SelectedItem != null && FindEquationNode(((ComboBoxItem)SettingsCombo42.SelectedItem).Tag) == null)
							{
								ROVNICEDATA oldEquation = FindEquationNode(CurrentData);
								if (oldEquation != null)
									RemoveNode(((OBJEKTDATA)oldEquation).OwnerTreeNodeStructure, false);
								switch (((OBJEKTDATA)CurrentData).Typ)
								{
									case (TYP)50:
										SaveMatrixValue(CurrentData, (ConfigAction)1);
										break;
									case (TYP)52:
										SaveMatrixValue(CurrentData, (ConfigAction)2);
										break;
								}
							}
						}
					}
				}

				// Both condition combos store the selected index, so the list order is the stored
				// value.
				if (sender == DensityConversionCombo)
					((SYSTEMDATA)DeviceTree.Nodes[0].Tag).PodminkyProHutnotu = (byte)DensityConversionCombo.SelectedIndex;

				if (sender == CombustionHeatCombo)
					((SYSTEMDATA)DeviceTree.Nodes[0].Tag).PodminkyProSpalneTeplo = (byte)CombustionHeatCombo.SelectedIndex;

				// Billing-archive day, month and period and the DST region are each unboxed from
				// an int Tag into one byte of SYSTEMDATA.
				if (sender == DayCombo)
					((SYSTEMDATA)DeviceTree.Nodes[0].Tag).ArchivFakturaceDen = (byte)(int)((ComboBoxItem)DayCombo.SelectedItem).Tag;
				if (sender == MonthCombo)
					((SYSTEMDATA)DeviceTree.Nodes[0].Tag).ArchivFakturaceMesic = (byte)(int)((ComboBoxItem)MonthCombo.SelectedItem).Tag;
				if (sender == ArchivePeriodCombo)
					((SYSTEMDATA)DeviceTree.Nodes[0].Tag).ArchivFakturacePerioda = (byte)(int)((ComboBoxItem)ArchivePeriodCombo.SelectedItem).Tag;
				if (sender == DstCombo)
					((SYSTEMDATA)DeviceTree.Nodes[0].Tag).RegionDST = (byte)(int)((ComboBoxItem)DstCombo.SelectedItem).Tag;

				// ObjectTypeCombo.Tag holds the type of the object being edited. It chooses which
				// address field of CurrentData gets the selected source.
				if (sender == ObjectTypeCombo)
					if (ObjectTypeCombo.Tag != null && ObjectTypeCombo.SelectedItem != null)
					{
						// Every case stores the address as Typ + Cislo * 256. Types that are not
						// listed write nothing, but still get the enable update and edit apply
						// below.
						if (ObjectTypeCombo.Tag is TYP)
							switch ((TYP)ObjectTypeCombo.Tag)
							{
								case (TYP)60:
									((ROVNICEDATA)CurrentData).AdresaDatVeliciny = (uint)(int)((OBJEKTDATA)((ComboBoxItem)ObjectTypeCombo.SelectedItem).Tag).Typ + ((OBJEKTCISLODATA)((ComboBoxItem)ObjectTypeCombo.SelectedItem).Tag).Cislo * 256U;
									break;
								case (TYP)33:
									((CITACPREPDATA)CurrentData).AdresaDatCitace = (uint)(int)((OBJEKTDATA)((ComboBoxItem)ObjectTypeCombo.SelectedItem).Tag).Typ + ((OBJEKTCISLODATA)((ComboBoxItem)ObjectTypeCombo.SelectedItem).Tag).Cislo * 256U;
									break;
								case (TYP)74:
									((KOMPRESDATA)CurrentData).AdresaDatPrepoctu = (uint)(int)((OBJEKTDATA)((ComboBoxItem)ObjectTypeCombo.SelectedItem).Tag).Typ + ((OBJEKTCISLODATA)((ComboBoxItem)ObjectTypeCombo.SelectedItem).Tag).Cislo * 256U;
									break;
								case (TYP)54:
									((CITACNAHRDATA)CurrentData).AdresaDatCitace = (uint)(int)((OBJEKTDATA)((ComboBoxItem)ObjectTypeCombo.SelectedItem).Tag).Typ + ((OBJEKTCISLODATA)((ComboBoxItem)ObjectTypeCombo.SelectedItem).Tag).Cislo * 256U;
									break;
								case (TYP)49:
									((CITACKORDATA)CurrentData).AdresaDatCitace = (uint)(int)((OBJEKTDATA)((ComboBoxItem)ObjectTypeCombo.SelectedItem).Tag).Typ + ((OBJEKTCISLODATA)((ComboBoxItem)ObjectTypeCombo.SelectedItem).Tag).Cislo * 256U;
									break;
								case (TYP)46:
									((CITACPREPNAHRDATA)CurrentData).AdresaDatCitace = (uint)(int)((OBJEKTDATA)((ComboBoxItem)ObjectTypeCombo.SelectedItem).Tag).Typ + ((OBJEKTCISLODATA)((ComboBoxItem)ObjectTypeCombo.SelectedItem).Tag).Cislo * 256U;
									break;
								case (TYP)77:
								case (TYP)78:
									((ENERGIEDATA)CurrentData).AdresaDatCitace = (uint)(int)((OBJEKTDATA)((ComboBoxItem)ObjectTypeCombo.SelectedItem).Tag).Typ + ((OBJEKTCISLODATA)((ComboBoxItem)ObjectTypeCombo.SelectedItem).Tag).Cislo * 256U;
									break;
								case (TYP)35:
								case (TYP)87:
									((PRUTOKPREPDATA)CurrentData).AdresaDatPrutoku_CitacePrep = (uint)(int)((OBJEKTDATA)((ComboBoxItem)ObjectTypeCombo.SelectedItem).Tag).Typ + ((OBJEKTCISLODATA)((ComboBoxItem)ObjectTypeCombo.SelectedItem).Tag).Cislo * 256U;
									break;
								case (TYP)59:
									// For type 59, index 0 stands for no source and stores address
									// 0.
									if (ObjectTypeCombo.SelectedIndex == 0)
										((DIAGNOSTIKADATA)CurrentData).AdresaDatVelicinyBin1 = 0U;
									else
										((DIAGNOSTIKADATA)CurrentData).AdresaDatVelicinyBin1 = (uint)(int)((OBJEKTDATA)((ComboBoxItem)ObjectTypeCombo.SelectedItem).Tag).Typ + ((OBJEKTCISLODATA)((ComboBoxItem)ObjectTypeCombo.SelectedItem).Tag).Cislo * 256U;
									break;
								case (TYP)84:
								case (TYP)85:
									((ANALOGTIMESTATDATA)CurrentData).AdresaDatVeliciny = (uint)(int)((OBJEKTDATA)((ComboBoxItem)ObjectTypeCombo.SelectedItem).Tag).Typ + ((OBJEKTCISLODATA)((ComboBoxItem)ObjectTypeCombo.SelectedItem).Tag).Cislo * 256U;
									break;
								case (TYP)82:
								case (TYP)86:
									((CITACSTATDATA)CurrentData).AdresaDatVeliciny = (uint)(int)((OBJEKTDATA)((ComboBoxItem)ObjectTypeCombo.SelectedItem).Tag).Typ + ((OBJEKTCISLODATA)((ComboBoxItem)ObjectTypeCombo.SelectedItem).Tag).Cislo * 256U;
									break;
							}
						UpdateSourceEnabledState(ObjectTypeCombo);
						ApplySelectionEdits();
					}

				// The switch reads ObjectTypeCombo's Tag, not this combo's, so the secondary
				// source depends on the object type set there.
				if (sender == SecondaryAddressCombo)
					if (SecondaryAddressCombo.Tag != null && SecondaryAddressCombo.SelectedItem != null)
					{
						if (ObjectTypeCombo.Tag is TYP)
							switch ((TYP)ObjectTypeCombo.Tag)
							{
								case (TYP)33:
									((CITACPREPDATA)CurrentData).AdresaDatPrepoctu = (uint)(int)((OBJEKTDATA)((ComboBoxItem)SecondaryAddressCombo.SelectedItem).Tag).Typ + ((OBJEKTCISLODATA)((ComboBoxItem)SecondaryAddressCombo.SelectedItem).Tag).Cislo * 256U;
									break;
								case (TYP)35:
									((PRUTOKPREPDATA)CurrentData).AdresaDatPrepoctu = (uint)(int)((OBJEKTDATA)((ComboBoxItem)SecondaryAddressCombo.SelectedItem).Tag).Typ + ((OBJEKTCISLODATA)((ComboBoxItem)SecondaryAddressCombo.SelectedItem).Tag).Cislo * 256U;
									break;
								case (TYP)59:
									// As with the first source, index 0 clears the second bit
									// address to 0.
									if (SecondaryAddressCombo.SelectedIndex == 0)
										((DIAGNOSTIKADATA)CurrentData).AdresaDatVelicinyBin2 = 0U;
									else
										((DIAGNOSTIKADATA)CurrentData).AdresaDatVelicinyBin2 = (uint)(int)((OBJEKTDATA)((ComboBoxItem)SecondaryAddressCombo.SelectedItem).Tag).Typ + ((OBJEKTCISLODATA)((ComboBoxItem)SecondaryAddressCombo.SelectedItem).Tag).Cislo * 256U;
									break;
							}
						UpdateSourceEnabledState(SecondaryAddressCombo);
						ApplySelectionEdits();
					}

				// The action code goes into bits 2 to 5 of BitControl. Mask 195 (binary 11000011)
				// clears those bits before the OR.
				if (sender == ActionCombo)
					if (ActionCombo.SelectedItem != null)
					{
						byte nastaveniAkce = System.Convert.ToByte((int)((ComboBoxItem)ActionCombo.SelectedItem).Tag);
						// Shifting by 2 and masking with 60 keeps codes 0 to 15. For example, code
						// 5 becomes 20, while code 16 becomes 0.
						nastaveniAkce = (byte)(nastaveniAkce << 2 & 60);
						((VELICINADATA)(OKNODATA)CurrentData).BitControl &= 195;
						((VELICINADATA)(OKNODATA)CurrentData).BitControl |= nastaveniAkce;
					}

				// Mask 199 clears bits 3 to 5. The Tag is ORed in without a shift, so it must
				// already sit in those bits.
				if (sender == ActionOnChangeCombo)
					if (ActionOnChangeCombo.SelectedItem != null)
					{
						((VELICINABINDATA)(OKNODATA)CurrentData).AkcePriZmene &= 199;
						((VELICINABINDATA)(OKNODATA)CurrentData).AkcePriZmene |= System.Convert.ToByte(((ComboBoxItem)ActionOnChangeCombo.SelectedItem).Tag);
					}

				// The region is stored as the index. The region items and control states are then
				// updated, and index 2 also gives the owner a new command set.
				if (sender == ProtocolCombo)
					if (ProtocolCombo.SelectedItem != null)
					{
						((SYSTEMDATA)DeviceTree.Nodes[0].Tag).RegionPouziti = System.Convert.ToByte(ProtocolCombo.SelectedIndex);

						UpdateRegionItems();
						if (ProtocolCombo.SelectedIndex == 2)
							owner.ApplyCommandSet(DeviceCommands.CreateRegionCommands());
						UpdateControlStates2();
						// Refills SettingsCombo28 with the unit list for 0x90, selecting the
						// stored default, so that combo follows the new region.
						FillUnitCombo(SettingsCombo28, 0x90, ((SYSTEMDATA)DeviceTree.Nodes[0].Tag).TypSpalneTeploDefaultJednotka);
					}

				if (sender == SettingsCombo48)
					if (SettingsCombo48.SelectedItem != null)
					{
						// Index 0 clears bit 1 of BitControl0 and index 1 sets it. Both reset the
						// input bit address to 0. Any higher index stores the chosen object's
						// address and leaves the bit alone.
						if (SettingsCombo48.SelectedIndex == 0)
						{
							((MODEMDATA)CurrentData).AdresaVstBituOvlModemu = 0;
							((MODEMDATA)CurrentData).BitControl0 &= 253;
						}
						if (SettingsCombo48.SelectedIndex == 1)
						{
							((MODEMDATA)CurrentData).AdresaVstBituOvlModemu = 0;
							((MODEMDATA)CurrentData).BitControl0 |= 2;
						}
						if (SettingsCombo48.SelectedIndex > 1)
							((MODEMDATA)CurrentData).AdresaVstBituOvlModemu = ((OBJEKTCISLODATA)((ComboBoxItem)SettingsCombo48.SelectedItem).Tag).Cislo * 256U + (uint)(int)((OBJEKTDATA)((ComboBoxItem)SettingsCombo48.SelectedItem).Tag).Typ;
					}

				// Index 0 means no output bit and stores 0. Other indexes pack Cislo * 256 + Typ.
				if (sender == SettingsCombo49)
					if (SettingsCombo49.SelectedItem != null)
					{
						if (SettingsCombo49.SelectedIndex == 0)
							((MODEMDATA)CurrentData).AdresaVystBituOvlModemu = 0;
						else
							((MODEMDATA)CurrentData).AdresaVystBituOvlModemu = ((OBJEKTCISLODATA)((ComboBoxItem)SettingsCombo49.SelectedItem).Tag).Cislo * 256U + (uint)(int)((OBJEKTDATA)((ComboBoxItem)SettingsCombo49.SelectedItem).Tag).Typ;
					}

				// Channel-number changes are applied only to objects derived from SETPOINTDATA.
				if (CurrentData != null && ((OBJEKTDATA)CurrentData).GetType().JeTridaZdedena("Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA"))
				{
					if (sender == ChannelNumberBox)
						if (ChannelNumberBox.SelectedItem != null)
						{
							// The old number is kept so ProhodZavislost can swap dependencies from
							// it to the new one. Choosing the same number does nothing.
							byte cislo = ((OBJEKTCISLODATA)CurrentData).Cislo;
							if (cislo != System.Convert.ToByte(((ComboBoxItem)ChannelNumberBox.SelectedItem).Tag))
							{
								((OBJEKTCISLODATA)CurrentData).Cislo = System.Convert.ToByte(((ComboBoxItem)ChannelNumberBox.SelectedItem).Tag);
								RefreshChannelNumber();

								// Which numbers are taken is recomputed only after Cislo changes,
								// so the tree sees the new assignment.
								DeviceTree.VlastnostiParametru.ZjistiObsazeniCisel(DeviceTree);

								CurrentData.ProhodZavislost(cislo, System.Convert.ToByte(((ComboBoxItem)ChannelNumberBox.SelectedItem).Tag));
								ApplySelectionEdits();
							}
						}
				}

				// Mask 231 clears bits 3 and 4 of BitControl before the Tag is ORed in. The cast
				// needs the Tag to be a boxed byte already in those bit positions.
				if (sender == SettingsCombo14)
					if (SettingsCombo14.SelectedItem != null && ((OBJEKTDATA)CurrentData).GetType().JeTridaZdedena("Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA"))
					{
						((ZARIZENIDATA)CurrentData).BitControl &= 231;
						((ZARIZENIDATA)CurrentData).BitControl |= (byte)((ComboBoxItem)SettingsCombo14.SelectedItem).Tag;

						// The device name is rebuilt from the updated data. It is written to the
						// second TextBlock in the selected tree item's header and to the details
						// group header.
						string nazevZarizeni = DeviceTree.SelectedNode.Tag.DejNazevZarizeni(0);
						((TextBlock)((StackPanel)((TreeViewItem)NodeTree.SelectedItem).Header).Children[1]).Text = nazevZarizeni;
						DetailsGroup.Header = nazevZarizeni;
					}

				// Language, main menu time and IR head time each store the Tag converted to a byte
				// in SYSTEMDATA.
				if (sender == LanguageCombo)
					if (LanguageCombo.SelectedItem != null)
						((SYSTEMDATA)DeviceTree.Nodes[0].Tag).JazykPristroje = System.Convert.ToByte(((ComboBoxItem)LanguageCombo.SelectedItem).Tag);

				if (sender == MainMenuTimeoutCombo)
					if (MainMenuTimeoutCombo.SelectedItem != null)
						((SYSTEMDATA)DeviceTree.Nodes[0].Tag).CasHlavnihoMenu = System.Convert.ToByte(((ComboBoxItem)MainMenuTimeoutCombo.SelectedItem).Tag);

				if (sender == SettingsCombo37)
					if (SettingsCombo37.SelectedItem != null)
						((SYSTEMDATA)DeviceTree.Nodes[0].Tag).CasIRHlavice = System.Convert.ToByte(((ComboBoxItem)SettingsCombo37.SelectedItem).Tag);

				// Mask 243 clears bits 2 and 3, and the Tag is shifted into them. For example, Tag
				// 3 sets both, giving 12.
				if (sender == SettingsCombo38)
					if (SettingsCombo38.SelectedItem != null)
					{
						((SYSTEMDATA)DeviceTree.Nodes[0].Tag).BitControl &= 243;
						((SYSTEMDATA)DeviceTree.Nodes[0].Tag).BitControl |= (byte)(System.Convert.ToByte(((ComboBoxItem)SettingsCombo38.SelectedItem).Tag) << 2);
					}

				// Index 0 stores address 0 for no error bit. Other indexes pack the chosen object
				// as Cislo * 256 + Typ.
				if (sender == AuxiliaryCombo)
					if (AuxiliaryCombo.SelectedItem != null)
					{
						if (AuxiliaryCombo.SelectedIndex == 0)
							((SYSTEMDATA)DeviceTree.Nodes[0].Tag).AdresaBituChybaSite = 0;
						else
							((SYSTEMDATA)DeviceTree.Nodes[0].Tag).AdresaBituChybaSite = ((OBJEKTCISLODATA)((ComboBoxItem)AuxiliaryCombo.SelectedItem).Tag).Cislo * 256U + (uint)(int)((OBJEKTDATA)((ComboBoxItem)AuxiliaryCombo.SelectedItem).Tag).Typ;
					}

				// Stores the Tag as the FTP structure format byte.
				if (sender == FormatCombo)
					if (FormatCombo.SelectedItem != null)
						((FTPKLIENTDATA)CurrentData).FormatStruktury = System.Convert.ToByte(((ComboBoxItem)FormatCombo.SelectedItem).Tag);

				// Stores the sync mode, then refreshes control states that depend on it.
				if (sender == ExtraOptionCombo)
					if (ExtraOptionCombo.SelectedItem != null)
					{
						((SYNCHRCASUDATA)CurrentData).Mod = System.Convert.ToByte(((ComboBoxItem)ExtraOptionCombo.SelectedItem).Tag);
						UpdateControlStates2();
					}

				// Stores the Tag as the display address byte on the TLAKELGASDATA object.
				if (sender == AddressSelector)
					if (AddressSelector.SelectedItem != null)
						((DISPLAYDATA)(TLAKELGASDATA)CurrentData).Adresa = System.Convert.ToByte(((ComboBoxItem)AddressSelector.SelectedItem).Tag);
			}
		}
	}
}
