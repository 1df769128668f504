/*
 * Fills the parameter editor's detail controls from the data object held in a Tree node's Tag, and
 * maps between quantities and the equations that point at them. Most Show methods follow the same
 * path: store the object in CurrentObject, call fill_in_ovach, write name, designation and the
 * header, then set ChannelComboBox.Tag, refill it with FillAddressCombo, select the item matching
 * a packed address and call buneckySended. A packed address holds Typ in bits 0–7 and Cislo in
 * bits 8–15; FindEquation and FindValue use the same encoding. ResolveNodeSelection finds the
 * energy-state node for a bit pattern and offers to create one when none exists.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace ParameterEditor
{
	public sealed partial class ParameterEditorWindow : Window
	{
		/// <summary>
		/// Vyhleda rovnici dle adresy veliciny
		/// </summary>
		/// <param name="adresaVeliciny"></param>
		/// <returns></returns>
		private ROVNICEDATA FindEquation(object adresaVeliciny)
		{
			// Only two levels are searched: the tab nodes under Tree.Nodes[0] and their direct
			// children.
			for (var i = 0; i < Tree.Nodes[0].Nodes.Count; i++)
			{
				if (Tree.Nodes[0].Nodes[i].Tag.Typ != TYP.ZALOZKA_ROVNIC)
					continue;
				for (var j = 0; j < Tree.Nodes[0].Nodes[i].Nodes.Count; j++)
				{
					// An equation matches when the low byte of AdresaDatVeliciny equals the
					// quantity's Typ and the next byte equals its Cislo, so Typ 3 with Cislo 7
					// matches 0x0703. The argument is cast to both OBJEKTDATA and OBJEKTCISLODATA,
					// so it must be a numbered object. The first match wins.
					if (Tree.Nodes[0].Nodes[i].Nodes[j].Tag.Typ == TYP.ROVNICE &&
					    (((ROVNICEDATA) Tree.Nodes[0].Nodes[i].Nodes[j].Tag).AdresaDatVeliciny & 0xFF) == (byte) ((OBJEKTDATA) adresaVeliciny).Typ &&
					    ((((ROVNICEDATA) Tree.Nodes[0].Nodes[i].Nodes[j].Tag).AdresaDatVeliciny >> 8) & 0xFF) == ((OBJEKTCISLODATA) adresaVeliciny).Cislo)
						return (ROVNICEDATA) Tree.Nodes[0].Nodes[i].Nodes[j].Tag;
				}
			}

			// Reached when no equation points at the quantity.
			return null;
		}

		/// <summary>
		/// Works the other way from FindEquation: it takes an equation passed as object and returns
		/// the quantity its AdresaDatVeliciny points to, or null.
		/// </summary>
		internal VELICINADATA FindValue(object adresaVeliciny)
		{
			// Bits 16 and up of the address are ignored.
			var typ = (TYP) (((ROVNICEDATA) adresaVeliciny).AdresaDatVeliciny & 0xFF);
			var cislo = (((ROVNICEDATA) adresaVeliciny).AdresaDatVeliciny >> 8) & 0xFF;

			for (var i = 0; i < Tree.Nodes[0].Nodes.Count; i++)
				for (var j = 0; j < Tree.Nodes[0].Nodes[i].Nodes.Count; j++)
				{
					// Unlike FindEquation, the children of every tab are checked. Because &&
					// short-circuits, the OBJEKTCISLODATA cast runs only after the type matches.
					if (Tree.Nodes[0].Nodes[i].Nodes[j].Tag.Typ == typ &&
					    ((OBJEKTCISLODATA) Tree.Nodes[0].Nodes[i].Nodes[j].Tag).Cislo == cislo)
						return (VELICINADATA) Tree.Nodes[0].Nodes[i].Nodes[j].Tag;
				}

			return null;
		}

		private void ShowEquation(ROVNICEDATA rovnice)
		{
			// Both CurrentObject and currentEquation are set before fill_in_ovach and the control
			// updates below.
			CurrentObject = rovnice;
			currentEquation = rovnice;
			fill_in_ovach();

			DetailsGroup.Header = rovnice.Nazev + Strings.Get(228642830) + rovnice.Oznaceni;
			NameTextBox.Text = rovnice.Nazev;
			DesignationTextBox.Text = rovnice.Oznaceni;
			ExpressionTextBox.Text = rovnice.MatVyraz;
			// The checkbox is inverted: it is checked when bit 0x20 of BitControl is clear, so
			// BitControl 0x25 leaves it unchecked.
			CheckBox21.IsChecked = ((rovnice.BitControl & 0x20) != 0x20);

			// The combo's Tag is set to the wanted type before FillAddressCombo refills the list.
			ChannelComboBox.Tag = TYP.ROVNICE;
			FillAddressCombo(0, rovnice, ChannelComboBox);
			// Selects the item whose Tag has the Typ and Cislo packed in AdresaDatVeliciny. If
			// nothing matches, SelectedIndex stays as the refill left it.
			for (var i = 0; i < ChannelComboBox.Items.Count; i++)
			{
				if (((OBJEKTDATA) ((ComboBoxItem) ChannelComboBox.Items[i]).Tag).Typ == (TYP) (rovnice.AdresaDatVeliciny & 0xFF) &&
				    ((OBJEKTCISLODATA) ((ComboBoxItem) ChannelComboBox.Items[i]).Tag).Cislo == ((rovnice.AdresaDatVeliciny >> 8) & 0xFF))
				{
					ChannelComboBox.SelectedIndex = i;
					break;
				}
			}

			buneckySended(ChannelComboBox);
		}

		/// <summary>
		/// Does nothing for null. k is cast to VELICINABINDATA and VELICINADATA below, so it must
		/// be a binary quantity.
		/// </summary>
		private void ShowOkNode(OKNODATA k)
		{
			if (k != null)
			{
				CurrentObject = k;
				fill_in_ovach();

				DetailsGroup.Header = k.Nazev + Strings.Get(228642830) + k.Oznaceni;

				NameTextBox.Text = k.Nazev;
				DesignationTextBox.Text = k.Oznaceni;

				//seznam urovni

				for (var i = 0; i < BitControlComboBox.Items.Count; i++)
				{
					// SelectedIndex is reset to -1 on each miss and kept only on a hit, so it ends
					// at -1 when no level matches. An empty list leaves it unchanged.
					if ((int) ((ComboBoxItem) BitControlComboBox.Items[i]).Tag == Convert.ToInt32(((VELICINABINDATA) k).bitControlAktivniUroven))
					{
						BitControlComboBox.SelectedIndex = i;
						break;
					}

					BitControlComboBox.SelectedIndex = -1;
				}

				nastavSeznamDat(k);
				DurationBox.Text = ((VELICINABINDATA) k).CasTrvani.ToString();
				//typ trvani
				for (var i = 0; i < ActionComboBox.Items.Count; i++)
				{
					// Bits 2–5 of BitControl are shifted down to 0–15. For example, BitControl
					// 0x14 gives (0x14 & 0x3C) >> 2 = 5.
					var pom = (((VELICINADATA) k).BitControl & (1 << 2 | 1 << 3 | 1 << 4 | 1 << 5)) >> 2;
					if ((int) ((ComboBoxItem) ActionComboBox.Items[i]).Tag == pom)
					{
						ActionComboBox.SelectedIndex = i;
						break;
					}

					ActionComboBox.SelectedIndex = -1;
				}

				// The first action item tagged 5 is disabled only after the selection above, so a
				// stored 5 still shows but cannot be picked from the list.
				for (var i = 0; i < ActionComboBox.Items.Count; i++)
				{
					if ((int) ((ComboBoxItem) ActionComboBox.Items[i]).Tag == 5)
					{
						((ComboBoxItem) ActionComboBox.Items[i]).IsEnabled = false;
						break;
					}
				}

				// Bits 3–5 of AkcePriZmene give a value of 0–7 that is used directly as the index.
				// For example, 0x18 selects item 3.
				ChangeActionComboBox.SelectedIndex = (((VELICINABINDATA) k).AkcePriZmene & (1 << 3 | 1 << 4 | 1 << 5)) >> 3;
			}
		}

		/// <summary>
		/// k is a BitControl pattern masked to bits 2–5 but not shifted (0x14 rather than 5). It is
		/// compared with each energy-state node's masked BitControl.
		/// </summary>
		private void ResolveNodeSelection(byte k)
		{
			OKNODATA energieSkryta = null;

			// The whole tree is scanned by absolute index, not just the first two levels.
			for (var i = 0; i < Tree.GetNodeCount(true); i++)
			{
				if (Tree.GetTreeNodeAbsoluteIndex(i).Tag != null && Tree.GetTreeNodeAbsoluteIndex(i).Tag.Typ == TYP.STAV_ENERGIE)
				{
					if ((((VELICINADATA) (OKNODATA) Tree.GetTreeNodeAbsoluteIndex(i).Tag).BitControl & (1 << 2 | 1 << 3 | 1 << 4 | 1 << 5)) ==
					    k)
					{
						// For a device, a match is final only when bits 3–5 of its AkcePriZmene
						// fit the device number: 0x18 for Cislo 0, or 0x20 for Cislo 1. Otherwise
						// the scan continues, and if nothing fits, the last matching node is kept.
						if (((OBJEKTDATA) CurrentObject).Typ == TYP.ZARIZENI)
						{
							energieSkryta = (OKNODATA) Tree.GetTreeNodeAbsoluteIndex(i).Tag;
							if ((((VELICINABINDATA) energieSkryta).AkcePriZmene & (1 | 1 << 1 | 1 << 2) << 3) == (1 << 3 | 1 << 4) &&
							    ((OBJEKTCISLODATA) CurrentObject).Cislo == 0)
								break;
							if ((((VELICINABINDATA) energieSkryta).AkcePriZmene & (1 | 1 << 1 | 1 << 2) << 3) == (1 << 5) &&
							    ((OBJEKTCISLODATA) CurrentObject).Cislo == 1)
								break;
						}
						else
						{
							// For any other current object, the first matching node is used.
							energieSkryta = (OKNODATA) Tree.GetTreeNodeAbsoluteIndex(i).Tag;
							break;
						}
					}
				}
			}

			if (energieSkryta != null)
				nastavDataEnergieSkryta(energieSkryta);
			else
			{
				// With no matching node, the user is asked whether to create one. Answering no
				// changes nothing.
				if (controller.AskYesNo(DeviceHelper.DeviceName() + Strings.Get(228643481) +
				                        DeviceHelper.EnergyStateText + Strings.Get(228623691)) == MessageBoxResult.Yes)
				{
					var energieMistoSkrtvani = vytvorEnergieSkryta(k);
					// Outside KALKULATOR mode, the new node is found again through a recursive
					// call. In KALKULATOR mode, the object returned by vytvorEnergieSkryta is used
					// directly.
					if (controller.Mode != ObjectTypeChecks.Code.KALKULATOR)
						ResolveNodeSelection(k);
					else
						nastavDataEnergieNove(energieMistoSkrtvani);
				}
			}
		}

		/// <summary>
		/// The linked channel comes from AdresaDatPrepoctu, packed as in FindEquation.
		/// </summary>
		private void ShowCompression(KOMPRESDATA k)
		{
			CurrentObject = k;
			fill_in_ovach();

			NameTextBox.Text = k.Nazev;
			DesignationTextBox.Text = k.Oznaceni;
			DetailsGroup.Header = k.Nazev + Strings.Get(228642830) + k.Oznaceni;
			// Desetiny is used directly as the combo index, so item i stands for i decimals.
			DecimalsComboBox.SelectedIndex = (int) k.Desetiny;
			ChannelComboBox.Tag = TYP.KOMPRESZNAMENKA;
			FillAddressCombo(0, k, ChannelComboBox);
			for (var i = 0; i < ChannelComboBox.Items.Count; i++)
			{
				if (((OBJEKTCISLODATA) ((ComboBoxItem) ChannelComboBox.Items[i]).Tag).Typ == (TYP) (k.AdresaDatPrepoctu & 0xFF) &&
				    ((OBJEKTCISLODATA) ((ComboBoxItem) ChannelComboBox.Items[i]).Tag).Cislo == ((k.AdresaDatPrepoctu >> 8) & 0xFF))
				{
					ChannelComboBox.SelectedIndex = i;
					break;
				}
			}

			buneckySended(ChannelComboBox);
		}

		/// <summary>
		/// Uses the same channel lookup as ShowCompression, keyed on AdresaDatCitace and offering
		/// counters.
		/// </summary>
		private void ShowReplacementCounter(CITACNAHRDATA k)
		{
			CurrentObject = k;
			fill_in_ovach();

			NameTextBox.Text = k.Nazev;
			DesignationTextBox.Text = k.Oznaceni;
			DetailsGroup.Header = k.Nazev + Strings.Get(228642830) + k.Oznaceni;
			ChannelComboBox.Tag = TYP.CITAC;
			FillAddressCombo(0, k, ChannelComboBox);
			for (var i = 0; i < ChannelComboBox.Items.Count; i++)
			{
				if (((OBJEKTCISLODATA) ((ComboBoxItem) ChannelComboBox.Items[i]).Tag).Typ == (TYP) (k.AdresaDatCitace & 0xFF) &&
				    ((OBJEKTCISLODATA) ((ComboBoxItem) ChannelComboBox.Items[i]).Tag).Cislo == ((k.AdresaDatCitace >> 8) & 0xFF))
				{
					ChannelComboBox.SelectedIndex = i;
					break;
				}
			}

			// Only in KALKULATOR mode is Panel32 shown. ComboBox11 takes bits 5–6 of BitControl as
			// index 0–3, so 0x40 gives 2.
			if (controller.Mode == ObjectTypeChecks.Code.KALKULATOR)
			{
				Panel32.Visibility = Visibility.Visible;
				ComboBox11.SelectedIndex = (((VELICINADATA) k).BitControl & (1 << 6 | 1 << 5)) >> 5;
			}

			buneckySended(ChannelComboBox);
		}

		/// <summary>
		/// Takes the same steps as ShowReplacementCounter with CITAC_PREPIS, without the KALKULATOR
		/// panel.
		/// </summary>
		private void ShowCounterReplacement(CITACPREPNAHRDATA k)
		{
			CurrentObject = k;
			fill_in_ovach();

			NameTextBox.Text = k.Nazev;
			DesignationTextBox.Text = k.Oznaceni;
			DetailsGroup.Header = k.Nazev + Strings.Get(228642830) + k.Oznaceni;
			ChannelComboBox.Tag = TYP.CITAC_PREPIS;
			FillAddressCombo(0, k, ChannelComboBox);
			for (var i = 0; i < ChannelComboBox.Items.Count; i++)
			{
				if (((OBJEKTCISLODATA) ((ComboBoxItem) ChannelComboBox.Items[i]).Tag).Typ == (TYP) (k.AdresaDatCitace & 0xFF) &&
				    ((OBJEKTCISLODATA) ((ComboBoxItem) ChannelComboBox.Items[i]).Tag).Cislo == ((k.AdresaDatCitace >> 8) & 0xFF))
				{
					ChannelComboBox.SelectedIndex = i;
					break;
				}
			}

			buneckySended(ChannelComboBox);
		}

		/// <summary>
		/// Heating has no linked channel, so only the common fields and decimals are set.
		/// </summary>
		private void ShowHeating(VYHREVNOSTDATA k)
		{
			CurrentObject = k;
			fill_in_ovach();

			NameTextBox.Text = k.Nazev;
			DesignationTextBox.Text = k.Oznaceni;
			DetailsGroup.Header = k.Nazev + Strings.Get(228642830) + k.Oznaceni;
			DecimalsComboBox.SelectedIndex = (int) k.Desetiny;
		}

		private void ShowEnergy(ENERGIEDATA k)
		{
			CurrentObject = k;
			fill_in_ovach();

			NameTextBox.Text = k.Nazev;
			DesignationTextBox.Text = k.Oznaceni;
			DetailsGroup.Header = k.Nazev + Strings.Get(228642830) + k.Oznaceni;
			DecimalsComboBox.SelectedIndex = (int) k.Desetiny;
			// The combo Tag here is the object's own type rather than a fixed one.
			ChannelComboBox.Tag = k.Typ;
			FillAddressCombo(0, k, ChannelComboBox);
			for (var i = 0; i < ChannelComboBox.Items.Count; i++)
			{
				if (((OBJEKTCISLODATA) ((ComboBoxItem) ChannelComboBox.Items[i]).Tag).Typ == (TYP) (k.AdresaDatCitace & 0xFF) &&
				    ((OBJEKTCISLODATA) ((ComboBoxItem) ChannelComboBox.Items[i]).Tag).Cislo == ((k.AdresaDatCitace >> 8) & 0xFF))
				{
					ChannelComboBox.SelectedIndex = i;
					break;
				}
			}

			buneckySended(ChannelComboBox);
			// The unit combo is set after buneckySended has run.
			nastavCboxCustom(ComboBox54, 176, k.TypJednotky);
		}

		private void ShowFlowPreparation(PRUTOKPREPDATA k)
		{
			CurrentObject = k;
			fill_in_ovach();

			NameTextBox.Text = k.Nazev;
			DesignationTextBox.Text = k.Oznaceni;
			DetailsGroup.Header = k.Nazev + Strings.Get(228642830) + k.Oznaceni;
			DecimalsComboBox.SelectedIndex = (int) k.Desetiny;
			ChannelComboBox.Tag = TYP.PRUTOK;
			FillAddressCombo(0, k, ChannelComboBox);
			for (var i = 0; i < ChannelComboBox.Items.Count; i++)
			{
				if (((OBJEKTCISLODATA) ((ComboBoxItem) ChannelComboBox.Items[i]).Tag).Typ == (TYP) (k.AdresaDatPrutoku_CitacePrep & 0xFF) &&
				    ((OBJEKTCISLODATA) ((ComboBoxItem) ChannelComboBox.Items[i]).Tag).Cislo == ((k.AdresaDatPrutoku_CitacePrep >> 8) & 0xFF))
				{
					ChannelComboBox.SelectedIndex = i;
					break;
				}
			}

			buneckySended(ChannelComboBox);
			// Without the flag, ComboBox03 is filled with index 1 (the channel combo uses 0) and
			// matched on AdresaDatPrepoctu, and TargetTextBox shows DeviceHelper.Normal. With the
			// flag, it shows DeviceHelper.Highlighted.
			if (!HasOverrideFlag(k))
			{
				Panel17.Visibility = Visibility.Visible;
				ComboBox03.Tag = TYP.PRUTOK;
				FillAddressCombo(1, k, ComboBox03);
				for (var i = 0; i < ComboBox03.Items.Count; i++)
				{
					if (((OBJEKTCISLODATA) ((ComboBoxItem) ComboBox03.Items[i]).Tag).Typ ==
					    (TYP) (k.AdresaDatPrepoctu & 0xFF) &&
					    ((OBJEKTCISLODATA) ((ComboBoxItem) ComboBox03.Items[i]).Tag).Cislo == ((k.AdresaDatPrepoctu >> 8) & 0xFF))
					{
						ComboBox03.SelectedIndex = i;
						break;
					}
				}

				buneckySended(ComboBox03);
				TargetTextBox.Text = DeviceHelper.Normal;
			}
			else
			{
				TargetTextBox.Text = DeviceHelper.Highlighted;
			}
		}

		/// <summary>
		/// The parent node's Tag is cast to ZARIZENIDATA, so a flow must sit directly under its
		/// device node.
		/// </summary>
		private void ShowFlow(PRUTOKDATA k)
		{
			CurrentObject = k;
			fill_in_ovach();

			NameTextBox.Text = k.Nazev;
			DesignationTextBox.Text = k.Oznaceni;
			DetailsGroup.Header = k.Nazev + Strings.Get(228642830) + k.Oznaceni;
			DecimalsComboBox.SelectedIndex = (int) k.Desetiny;
			DigitValueTextBox.Text = k.DigitZakladni.ToString();
			// The input list is rebuilt on each call, with one item per flow input of the device
			// type. Each item's text is the channel prefix plus a 1-based number, and its Tag is
			// the 0-based index, so PocetPrut 4 gives prefix1 to prefix4 tagged 0 to 3.
			ComboBox04.Items.Clear();
			for (var i = 0; i < ((ZARIZENIDATA) k.OwnerTreeNodeStructure.Parent.Tag).Typ.DejVlastnostiZarizeni().PocetPrut; i++)
			{
				var cbxi = new ComboBoxItem
				           {
					           Content = GetChannelInfo(k.Typ, k.OwnerTreeNodeStructure).Prefix + (i + 1),
					           Tag = i
				           };

				ComboBox04.Items.Add(cbxi);
			}

			// Vstup is 0-based, so Vstup 2 selects the third input.
			ComboBox04.SelectedIndex = (int) k.Vstup;
			InfoLabel.Content = centrala() + Strings.Get(228643466) +
			                    dejNazev((ZARIZENIDATA) k.OwnerTreeNodeStructure.Parent.Tag) + Strings.Get(228643473);
			UnitsTextBox.Text = k.Jednotky;
		}

		/// <summary>
		/// Works like ShowFlowPreparation but links to a flow counter, adds digit value and units,
		/// and has no second channel.
		/// </summary>
		private void ShowFlowPreparationDigits(PRUTOKPREPDATA k)
		{
			CurrentObject = k;
			fill_in_ovach();

			NameTextBox.Text = k.Nazev;
			DesignationTextBox.Text = k.Oznaceni;
			DetailsGroup.Header = k.Nazev + Strings.Get(228642830) + k.Oznaceni;
			DecimalsComboBox.SelectedIndex = (int) k.Desetiny;
			DigitValueTextBox.Text = k.DigitZakladni.ToString();
			ChannelComboBox.Tag = TYP.CITAC_PRUTOKU;
			FillAddressCombo(0, k, ChannelComboBox);
			for (var i = 0; i < ChannelComboBox.Items.Count; i++)
			{
				if (((OBJEKTCISLODATA) ((ComboBoxItem) ChannelComboBox.Items[i]).Tag).Typ == (TYP) (k.AdresaDatPrutoku_CitacePrep & 0xFF) &&
				    ((OBJEKTCISLODATA) ((ComboBoxItem) ChannelComboBox.Items[i]).Tag).Cislo == ((k.AdresaDatPrutoku_CitacePrep >> 8) & 0xFF))
				{
					ChannelComboBox.SelectedIndex = i;
					break;
				}
			}

			buneckySended(ChannelComboBox);
			UnitsTextBox.Text = k.Jednotky;
		}

		private void ShowFtpClient(FTPKLIENTDATA k)
		{
			CurrentObject = k;
			fill_in_ovach();

			DetailsGroup.Header = k.Nazev + Strings.Get(228642830) + k.Oznaceni;
			NameTextBox.Text = k.Nazev;
			DesignationTextBox.Text = k.Oznaceni;
			var ip = k.IPAdresa;
			// IP address and port are joined into one text with a localized separator.
			AddressTextBox.Text = ip + Strings.Get(228629969) + k.IPPort;
			TextBox95.Text = k.UzivatelskeJmeno;
			PasswordTextBox.Text = k.UzivatelskeHeslo;
			PathTextBox.Text = k.Cesta;
			FileNameTextBox.Text = k.NazevSouboru;
			nastavCheckbox(k.BitControl, 1, CheckBox23);
			Label70.Content = Strings.Get(228634889);
			ComboBox60.SelectedIndex = (int) k.FormatStruktury;
			// Each checkbox reflects one bit of VyberHodnot: masks 1 to 32 map to CheckBox24 to
			// CheckBox29.
			nastavCheckboxHodnot(k.VyberHodnot, 1, CheckBox24);
			nastavCheckboxHodnot(k.VyberHodnot, 2, CheckBox25);
			nastavCheckboxHodnot(k.VyberHodnot, 4, CheckBox26);
			nastavCheckboxHodnot(k.VyberHodnot, 8, CheckBox27);
			nastavCheckboxHodnot(k.VyberHodnot, 16, CheckBox28);
			nastavCheckboxHodnot(k.VyberHodnot, 32, CheckBox29);
			// Runs after every field and checkbox has been set.
			nastavKontrolyFTP();
		}

		/// <summary>
		/// Sets the designation but not NameTextBox.
		/// </summary>
		private void ShowTimeSync(SYNCHRCASUDATA k)
		{
			CurrentObject = k;
			fill_in_ovach();

			DetailsGroup.Header = k.Nazev + Strings.Get(228642830) + k.Oznaceni;
			DesignationTextBox.Text = k.Oznaceni;
			for (var i = 0; i < ComboBox61.Items.Count; i++)
			{
				// Items without a Tag are skipped, since unboxing a null Tag to int would throw.
				// The first item whose Tag equals Mod is selected.
				if (((ComboBoxItem) ComboBox61.Items[i]).Tag != null)
				{
					if ((int) ((ComboBoxItem) ComboBox61.Items[i]).Tag == k.Mod)
					{
						ComboBox61.SelectedIndex = i;
						break;
					}
				}
			}

			Address1TextBox.Text = k.IPAdresa1;
			Address2TextBox.Text = k.IPAdresa2;
			PhoneTextBox.Text = k.TelefonniCislo;
		}
	}
}
