/*
 * Helpers of the parameter editor window that read the device tree and load one counter into the
 * detail panel. FindEquation, CollectEquations and FindQuantity link quantities to ROVNICE
 * equation nodes through JeVelicinaVRovnici. They search either the quantity's owner tree or the
 * grandchildren of the DeviceTree root. FillCounterList turns those same grandchildren into list
 * rows. ShowMeter, ShowCorrectorCounter and ShowDifferenceCounter each set EditedObject, call
 * ResetEditor and then decode stored values into the shared controls: base digit, packed link
 * address and control bits.
 */
using System;
using System.Collections.Generic;

namespace App.DeviceEditor
{
	public sealed partial class ParameterEditorWindow : System.Windows.Window
	{
		#region Private functions
		/// <summary>
		/// Builds a channel count for one of the seven fixed-format TYP values from the device
		/// properties of tag.Tag.Typ. Pocet is that count, and Vycteno is true only when it is
		/// above zero. Input kinds and the flow kind take their Format from format, and output
		/// kinds take theirs from formatExp. Any other typ falls through to an empty
		/// ChannelLabelInfo with default members.
		/// </summary>
		private ChannelLabelInfo GetPortDescriptor(Telves.Comms.Core.Enums.TYP typ, Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure tag)
		{
			// The listed types are exactly the switch cases below, so every value that passes this
			// test returns from inside the switch.
			if (typ == Telves.Comms.Core.Enums.TYP.VELICINA_VE_FIXNI_FORMATU_IMPULZY_VSTUPNI ||
				typ == Telves.Comms.Core.Enums.TYP.VELICINA_VE_FIXNI_FORMATU_BIN_VSTUPNI ||
				typ == Telves.Comms.Core.Enums.TYP.VELICINA_VE_FIXNI_FORMATU_ANAL_VSTUPNI ||
				typ == Telves.Comms.Core.Enums.TYP.VELICINA_VE_FIXNI_FORMATU_IMPULZY_VYSTUPNI ||
				typ == Telves.Comms.Core.Enums.TYP.VELICINA_VE_FIXNI_FORMATU_BIN_VYSTUPNI ||
				typ == Telves.Comms.Core.Enums.TYP.VELICINA_VE_FIXNI_FORMATU_ANAL_VYSTUPNI ||
				typ == Telves.Comms.Core.Enums.TYP.VELICINA_VE_FIXNI_FORMATU_PRUTOKOVA)
			{
				string format = string.Empty;
				string formatExp = string.Empty;

				switch (typ)
				{
					case Telves.Comms.Core.Enums.TYP.VELICINA_VE_FIXNI_FORMATU_IMPULZY_VSTUPNI: return new ChannelLabelInfo() { Vycteno = Telves.Comms.Core.DataFabric.PARAM.DejVlastnostiZarizeni(tag.Tag.Typ).PocetImpVstup > 0 ? true : false, Pocet = Telves.Comms.Core.DataFabric.PARAM.DejVlastnostiZarizeni(tag.Tag.Typ).PocetImpVstup, Format = format };
					case Telves.Comms.Core.Enums.TYP.VELICINA_VE_FIXNI_FORMATU_BIN_VSTUPNI: return new ChannelLabelInfo() { Vycteno = Telves.Comms.Core.DataFabric.PARAM.DejVlastnostiZarizeni(tag.Tag.Typ).PocetBinVstup > 0 ? true : false, Pocet = Telves.Comms.Core.DataFabric.PARAM.DejVlastnostiZarizeni(tag.Tag.Typ).PocetBinVstup, Format = format };
					case Telves.Comms.Core.Enums.TYP.VELICINA_VE_FIXNI_FORMATU_ANAL_VSTUPNI: return new ChannelLabelInfo() { Vycteno = Telves.Comms.Core.DataFabric.PARAM.DejVlastnostiZarizeni(tag.Tag.Typ).PocetAnalVstup > 0 ? true : false, Pocet = Telves.Comms.Core.DataFabric.PARAM.DejVlastnostiZarizeni(tag.Tag.Typ).PocetAnalVstup, Format = format };
					case Telves.Comms.Core.Enums.TYP.VELICINA_VE_FIXNI_FORMATU_IMPULZY_VYSTUPNI: return new ChannelLabelInfo() { Vycteno = Telves.Comms.Core.DataFabric.PARAM.DejVlastnostiZarizeni(tag.Tag.Typ).PocetImpVystup > 0 ? true : false, Pocet = Telves.Comms.Core.DataFabric.PARAM.DejVlastnostiZarizeni(tag.Tag.Typ).PocetImpVystup, Format = formatExp };
					case Telves.Comms.Core.Enums.TYP.VELICINA_VE_FIXNI_FORMATU_BIN_VYSTUPNI: return new ChannelLabelInfo() { Vycteno = Telves.Comms.Core.DataFabric.PARAM.DejVlastnostiZarizeni(tag.Tag.Typ).PocetBinVystup > 0 ? true : false, Pocet = Telves.Comms.Core.DataFabric.PARAM.DejVlastnostiZarizeni(tag.Tag.Typ).PocetBinVystup, Format = formatExp };
					case Telves.Comms.Core.Enums.TYP.VELICINA_VE_FIXNI_FORMATU_ANAL_VYSTUPNI: return new ChannelLabelInfo() { Vycteno = Telves.Comms.Core.DataFabric.PARAM.DejVlastnostiZarizeni(tag.Tag.Typ).PocetAnalVystup > 0 ? true : false, Pocet = Telves.Comms.Core.DataFabric.PARAM.DejVlastnostiZarizeni(tag.Tag.Typ).PocetAnalVystup, Format = formatExp };
					case Telves.Comms.Core.Enums.TYP.VELICINA_VE_FIXNI_FORMATU_PRUTOKOVA: return new ChannelLabelInfo() { Vycteno = Telves.Comms.Core.DataFabric.PARAM.DejVlastnostiZarizeni(tag.Tag.Typ).PocetPrut > 0 ? true : false, Pocet = Telves.Comms.Core.DataFabric.PARAM.DejVlastnostiZarizeni(tag.Tag.Typ).PocetPrut, Format = format };
				}
			}
			// Reached for every type outside the fixed-format set, so callers get an object and
			// never null.
			return new ChannelLabelInfo() { };
		}

		/// <summary>
		/// Funkce projede velicinu, najde zda v zavislosti na ni existuje rovnice a v pripade ze existuje ji vrati
		/// </summary>
		private Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA FindEquation(Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure cn)
		{
			// Only types flagged MajiOkamzitouHodnotu can appear in an equation; any other
			// quantity returns null without scanning.
			if (Telves.Comms.Core.DataFabric.PARAM.DejVlastnostiTypu(cn.Tag.Typ).MajiOkamzitouHodnotu)
			{
				// Scans the whole owner tree in absolute index order, counting nested nodes as
				// GetNodeCount(true) does. The first matching ROVNICE node wins, so later
				// equations that use the same quantity are ignored here.
				for (int a = 0; a < cn.Tag.OwnerTreeStructure.GetNodeCount(true); a++)
				{
					if (cn.Tag.OwnerTreeStructure.GetTreeNodeAbsoluteIndex(a).Tag.Typ == Telves.Comms.Core.Enums.TYP.ROVNICE)
					{
						// The cast to VELICINADATA assumes that a type with MajiOkamzitouHodnotu
						// is stored as VELICINADATA.
						if (Telves.Comms.Core.DataFabric.PARAM.JeVelicinaVRovnici((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)cn.Tag, (Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA)cn.Tag.OwnerTreeStructure.GetTreeNodeAbsoluteIndex(a).Tag))
						{
							return (Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA)cn.Tag.OwnerTreeStructure.GetTreeNodeAbsoluteIndex(a).Tag;
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Funkce projede velicinu, najde zda v zavislosti na ni existuji rovnice a v pripade ze existuji je vrati v listu
		/// </summary>
		private List<Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA> CollectEquations(Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure cn)
		{
			// The list is returned even when nothing matches, so callers get an empty list rather
			// than null.
			List<Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA> roz = new List<Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA>();

			if (Telves.Comms.Core.DataFabric.PARAM.DejVlastnostiTypu(cn.Tag.Typ).MajiOkamzitouHodnotu)
			{
				// Same scan as FindEquation, but every equation that contains the quantity is
				// added, in tree order.
				for (int a = 0; a < cn.Tag.OwnerTreeStructure.GetNodeCount(true); a++)
				{
					if (cn.Tag.OwnerTreeStructure.GetTreeNodeAbsoluteIndex(a).Tag.Typ == Telves.Comms.Core.Enums.TYP.ROVNICE)
					{
						if (Telves.Comms.Core.DataFabric.PARAM.JeVelicinaVRovnici((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)cn.Tag, (Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA)cn.Tag.OwnerTreeStructure.GetTreeNodeAbsoluteIndex(a).Tag))
						{
							roz.Add((Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA)cn.Tag.OwnerTreeStructure.GetTreeNodeAbsoluteIndex(a).Tag);
						}
					}
				}
			}

			return roz;
		}

		/// <summary>
		/// Funkce najde na vsech odberovych mistech danou velicinu a vrati ji
		/// </summary>
		internal Telves.Comms.Core.DataFabric.PARAM.VELICINADATA FindQuantity(Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure cn)
		{
			// This runs the reverse lookup: cn must be an equation node, and the search returns
			// the first quantity it contains. Only the grandchildren of DeviceTree.Nodes[0] are
			// checked, meaning the items under each top-level group. Deeper nodes are not visited.
			for (int p = 0; p < DeviceTree.Nodes[0].Nodes.Count; p++)
			{
				for (int a = 0; a < DeviceTree.Nodes[0].Nodes[p].Nodes.Count; a++)
				{
					if (Telves.Comms.Core.DataFabric.PARAM.DejVlastnostiTypu(DeviceTree.Nodes[0].Nodes[p].Nodes[a].Tag.Typ).MajiOkamzitouHodnotu)
					{
						// The cast of cn.Tag to ROVNICEDATA is the precondition that cn holds an
						// equation.
						if (Telves.Comms.Core.DataFabric.PARAM.JeVelicinaVRovnici((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)DeviceTree.Nodes[0].Nodes[p].Nodes[a].Tag, (Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA)cn.Tag))
						{
							return (Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)DeviceTree.Nodes[0].Nodes[p].Nodes[a].Tag;
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Funkce naplni prohlizec dat daty ve strome
		/// </summary>
		/// <param name="lv"></param>
		private void FillCounterList(System.Windows.Controls.ListView lv)
		{
			// Clears first, so each call rebuilds the list from scratch instead of appending
			// duplicates.
			lv.Items.Clear();
			for (int p = 0; p < DeviceTree.Nodes[0].Nodes.Count; p++)
			{
				for (int a = 0; a < DeviceTree.Nodes[0].Nodes[p].Nodes.Count; a++)
				{
					ListEntry kk = new ListEntry();
					// The icon file name is the image name for the node's type with "16.png"
					// appended.
					kk.ImageData = LoadImage(GetImageName(GetImageType(DeviceTree.Nodes[0].Nodes[p].Nodes[a].Tag.Typ)) + "16.png");
					kk.Name = Telves.Comms.Core.DataFabric.PARAM.DejNazev(DeviceTree.Nodes[0].Nodes[p].Nodes[a].Tag);
					kk.Mark = Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(DeviceTree.Nodes[0].Nodes[p].Nodes[a].Tag, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.MODULE_JDNA_NIZE, DeviceTree.Nodes[0].Nodes[p].Nodes[a], false);
					// The group node's type, not the item's own type, chooses the device column.
					// Logical and instant register groups get fixed captions, and any other group
					// is treated as a device.
					if (DeviceTree.Nodes[0].Nodes[p].Tag.Typ == Telves.Comms.Core.Enums.TYP.LOGICKAREGISTRA)
					{
						kk.DeviceName = ResourceStrings.LogicalRegisters();
					}
					else if (DeviceTree.Nodes[0].Nodes[p].Tag.Typ == Telves.Comms.Core.Enums.TYP.OKAMZITEREGISTRA)
					{
						kk.DeviceName = ResourceStrings.InstantRegisters();
					}
					else
					{
						// For ordinary groups, the caption comes from the device that is the
						// parent of the item's owner node. That parent's Tag must be ZARIZENIDATA,
						// or the cast throws.
						kk.DeviceName = GetDeviceName((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)DeviceTree.Nodes[0].Nodes[p].Nodes[a].Tag.OwnerTreeNodeStructure.Parent.Tag);
					}
					// Keeps the data object on the row so that a selection can be mapped back to
					// the tree item.
					kk.Tag = DeviceTree.Nodes[0].Nodes[p].Nodes[a].Tag;
					lv.Items.Add(kk);
				}
			}
		}

		/// <summary>
		/// The index must lie within CounterNodes. An empty slot shows the no-counter view instead
		/// of the meter panel.
		/// </summary>
		private void ShowCounterAt(int index)
		{
			if (CounterNodes[index] != null)
			{
				// Panels are hidden before ShowMeter, which then turns on only the ones that suit
				// the counter.
				HidePanels();
				ShowMeter((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)CounterNodes[index].Tag);
			}
			else
			{
				ShowNoCounter();
			}
		}

		/// <summary>
		/// Funkce nastavi prohlizec dat na cidlo v zavislosti na nastaveni vsech pomocnych polozek
		/// </summary>
		private void ShowMeter(Telves.Comms.Core.DataFabric.PARAM.CITACDATA cn)
		{
			// A null counter only hides the panels and leaves EditedObject unchanged.
			if (cn != null)
			{
				EditedObject = cn;
				ResetEditor();
				DetailsGroup.Header = Telves.Comms.Core.DataFabric.PARAM.DejNazev(cn) + " - " + Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(cn, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.MODULE_JDNA_NIZE, cn.OwnerTreeNodeStructure, false);
				NameBox.Text = Telves.Comms.Core.DataFabric.PARAM.DejNazev(cn);
				AddressBox.Text = Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(cn, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.MODULE_JDNA_NIZE, cn.OwnerTreeNodeStructure, false);
				// All four unit captions use the same Jednotky string in the presenter's current
				// language. Only the trailing "*" or "/" differs.
				Label250.Content = "Jednotky z hodnoty: " + Telves.Comms.Core.DataFabric.PARAM.ArrayStringJazykFromTo.getString(((Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA)cn).Jednotky, (int)presenter.LanguageIndex) + " *";
				FlowLabel.Content = "Jednotky do hodnoty: " + Telves.Comms.Core.DataFabric.PARAM.ArrayStringJazykFromTo.getString(((Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA)cn).Jednotky, (int)presenter.LanguageIndex) + " *";
				Label266.Content = "Pomerove jednotky: " + Telves.Comms.Core.DataFabric.PARAM.ArrayStringJazykFromTo.getString(((Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA)cn).Jednotky, (int)presenter.LanguageIndex) + " /";
				Label269.Content = Label266.Content;
				TextBox246.Text = Telves.Comms.Core.DataFabric.PARAM.ArrayStringJazykFromTo.getString(((Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA)cn).Jednotky, (int)presenter.LanguageIndex);
				SerialNumberBox.Text = Telves.Comms.Core.DataFabric.PARAM.ArrayStringJazykFromTo.getString(cn.VyrobniCisloPlynomeruText, (int)presenter.LanguageIndex);
				MaxFlowBox.Text = cn.MaxPrutok.ToString();
				MinFlowBox.Text = cn.MinPrutok.ToString();
				BaseDigitBox.Text = ((Telves.Comms.Core.DataFabric.PARAM.CITACDIGITYDATA)cn).DigitZakladni.ToString();
				// The digit value is the inverse of the base digit. For example, DigitZakladni 10
				// shows 0.1. A zero base digit gives infinity under double division.
				DigitValueBox.Text = (1d / ((Telves.Comms.Core.DataFabric.PARAM.CITACDIGITYDATA)cn).DigitZakladni).ToString();
				ChannelCombo.SelectedIndex = (int)((Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA)cn).Desetiny;
				// The loop resets the selection to -1 on each mismatch and breaks on the first
				// numeric match. So an empty list leaves the selection unchanged, and a list with
				// no match ends at -1. Items are compared as doubles, so "10" and "10.0" both
				// match 10.
				for (int a = 0; a < ComboBox249.Items.Count; a++)
				{
					if (Convert.ToDouble(((System.Windows.Controls.ComboBoxItem)ComboBox249.Items[a]).Content) ==
						Convert.ToDouble(((Telves.Comms.Core.DataFabric.PARAM.CITACDIGITYDATA)cn).DigitZakladni))
					{
						ComboBox249.SelectedIndex = a;
						ComboBox249.SelectedItem = ComboBox249.Items[a];
						break;
					}
					else
					{
						ComboBox249.SelectedIndex = -1;
					}
				}

				// Same matching pattern, but against the inverse value 1/DigitZakladni. With
				// DigitZakladni 100, it looks for an item whose content equals 0.01 exactly as a
				// double.
				for (int a = 0; a < bar.Items.Count; a++)
				{
					if (Convert.ToDouble(((System.Windows.Controls.ComboBoxItem)bar.Items[a]).Content) ==
						Convert.ToDouble(1d / ((Telves.Comms.Core.DataFabric.PARAM.CITACDIGITYDATA)cn).DigitZakladni))
					{
						bar.SelectedIndex = a;
						bar.SelectedItem = bar.Items[a];
						break;
					}
					else
					{
						bar.SelectedIndex = -1;
					}
				}
				// In the alternate layout, the impulse, flow, decimal and digit panels are
				// collapsed, and only the value panels are shown. The input, place-count and limit
				// set-up in the other branch is skipped entirely.
				if (UsesAlternateLayout())
				{
					ImpulsePanel.Visibility = System.Windows.Visibility.Collapsed;
					MaxFlowPanel.Visibility = System.Windows.Visibility.Collapsed;
					StackPanel256.Visibility = System.Windows.Visibility.Collapsed;
					PulsePanel.Visibility = System.Windows.Visibility.Collapsed;
					DecimalPanel.Visibility = System.Windows.Visibility.Collapsed;
					MinFlowPanel.Visibility = System.Windows.Visibility.Collapsed;
					BaseDigitPanel.Visibility = System.Windows.Visibility.Collapsed;
					BaseDigitBox.Visibility = System.Windows.Visibility.Collapsed;
					DigitValueBox.Visibility = System.Windows.Visibility.Collapsed;

					ValueWrapPanel.Visibility = System.Windows.Visibility.Visible;
					ExtraPanel3.Visibility = System.Windows.Visibility.Visible;
				}
				else
				{
					// The handler is detached while the combo is cleared, refilled and given its
					// stored index. WPF raises SelectionChanged for those changes, and the handler
					// must not treat them as edits. It is attached again after the stored input is
					// selected.
					ComboBox244.SelectionChanged -= OnSelectionChanged;
					ComboBox244.Items.Clear();

					// One entry for each impulse input of the parent device's type. Each item's
					// Tag is the zero-based input index, and its caption is the format prefix plus
					// a one-based number. For example, three inputs give captions ending in 1, 2
					// and 3 with Tags 0, 1 and 2.
					for (int a = 0; a < Telves.Comms.Core.DataFabric.PARAM.DejVlastnostiZarizeni(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)cn).OwnerTreeNodeStructure.Parent.Tag).Typ).PocetImpVstup; a++)
					{
						System.Windows.Controls.ComboBoxItem cbi1 = new System.Windows.Controls.ComboBoxItem();
						cbi1.Content = GetPortDescriptor(MapTabIndexToType(1), ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)cn).OwnerTreeNodeStructure).Format + (a + 1).ToString();
						cbi1.Tag = a;
						ComboBox244.Items.Add(cbi1);
					}
					// Vstup is used directly as the position, which relies on items being added in
					// input order starting at zero.
					ComboBox244.SelectedIndex = (int)((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)cn).Vstup;
					ComboBox244.SelectionChanged += OnSelectionChanged;
					infoLabel.Content = GetInputTypeName() + " vstupu na " + GetDeviceName((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)cn).OwnerTreeNodeStructure.Parent.Tag) + ":";
					int di1;
					// Selects the place-count item whose integer Tag equals PocetCelychMist. On no
					// match it falls back to -1, the same way as the digit combos above.
					for (di1 = 0; di1 < ComboBox261.Items.Count; di1++)
					{
						if ((int)((System.Windows.Controls.ComboBoxItem)ComboBox261.Items[di1]).Tag == cn.PocetCelychMist)
						{
							ComboBox261.SelectedIndex = di1;
							break;
						}
						else
						{
							ComboBox261.SelectedIndex = -1;
						}
					}

					// The pulse panel is re-enabled before the pulse and limit views are filled,
					// and UpdateControls runs last so it sees the final values.
					PulsePanel.IsEnabled = true;
					ShowPulseSettings(cn);
					ShowLimits(cn);
					UpdateControls();
					// Service access also shows the service panel with a translated hint.
					if (presenter.CurrentAccessLevel == AccessMode.AccessLevel.Service)
					{
						ValueWrapPanel.Visibility = System.Windows.Visibility.Visible;
						StackPanel708.Visibility = System.Windows.Visibility.Visible;
						StackPanel708.ToolTip = presenter.Translate(ResourceStrings.ServiceHint());
					}
				}
			}
			else
			{
				HidePanels();
			}
		}

		/// <summary>
		/// Funkce nastavi prohlizec dat na kor v zavislosti na nastaveni vsech pomocnych polozek
		/// </summary>
		private void ShowCorrectorCounter(Telves.Comms.Core.DataFabric.PARAM.CITACKORDATA cn)
		{
			EditedObject = cn;
			ResetEditor();
			NameBox.Text = Telves.Comms.Core.DataFabric.PARAM.DejNazev(cn);
			AddressBox.Text = Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(cn, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.MODULE_JDNA_NIZE, cn.OwnerTreeNodeStructure, false);
			DetailsGroup.Header = Telves.Comms.Core.DataFabric.PARAM.DejNazev(cn) + " - " + Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(cn, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.MODULE_JDNA_NIZE, cn.OwnerTreeNodeStructure, false);
			ChannelCombo.SelectedIndex = (int)((Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA)cn).Desetiny;
			BaseValueBox.Text = ((Telves.Comms.Core.DataFabric.PARAM.CITACDIGITYDATA)cn).DigitZakladni.ToString();
			// The selector's Tag is set to CITACKORPOINTER before FillLinkCombo fills the selector
			// for a corrector link.
			AddressSelector.Tag = Telves.Comms.Core.Enums.TYP.CITACKORPOINTER;
			FillLinkCombo(0, cn, AddressSelector);
			for (int a = 0; a < AddressSelector.Items.Count; a++)
			{
				// AdresaDatCitace packs the link target. Its low byte is the target type, and the
				// next byte is the target number. For example, 0x0305 selects the item whose Typ
				// is 5 and whose Cislo is 3. If nothing matches, this loop leaves the selection as
				// FillLinkCombo set it.
				if (((uint)((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((System.Windows.Controls.ComboBoxItem)AddressSelector.Items[a]).Tag).Typ == (cn.AdresaDatCitace & 0x000000FF)) &&
					(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)((System.Windows.Controls.ComboBoxItem)AddressSelector.Items[a]).Tag).Cislo == ((cn.AdresaDatCitace >> 8) & 0x000000FF)))
				{
					AddressSelector.SelectedIndex = a;
					break;
				}
			}
			// Runs after the selection is settled, so the link information reflects the stored
			// target.
			UpdateLinkInfo(AddressSelector);

			TextBox246.Text = Telves.Comms.Core.DataFabric.PARAM.ArrayStringJazykFromTo.getString(((Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA)cn).Jednotky, (int)presenter.LanguageIndex);
		}

		/// <summary>
		/// Funkce nastavi prohlizec dat na rozdil v zavislosti na nastaveni vsech pomocnych polozek 
		/// </summary>
		private void ShowDifferenceCounter(Telves.Comms.Core.DataFabric.PARAM.CITACROZDILDATA cn)
		{
			EditedObject = cn;
			ResetEditor();
			NameBox.Text = Telves.Comms.Core.DataFabric.PARAM.DejNazev(cn);
			AddressBox.Text = Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(cn, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.MODULE_JDNA_NIZE, cn.OwnerTreeNodeStructure, false);
			DetailsGroup.Header = Telves.Comms.Core.DataFabric.PARAM.DejNazev(cn) + " - " + Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(cn, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH.MODULE_JDNA_NIZE, cn.OwnerTreeNodeStructure, false);
			ChannelCombo.SelectedIndex = (int)((Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA)cn).Desetiny;
			// Unlike the corrector view, the selector's Tag here is the counter's own type.
			AddressSelector.Tag = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)cn).Typ;
			FillLinkCombo(0, cn, AddressSelector);
			for (int a = 0; a < AddressSelector.Items.Count; a++)
			{
				if (((uint)((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((System.Windows.Controls.ComboBoxItem)AddressSelector.Items[a]).Tag).Typ == (cn.AdresaDatCitace & 0x000000FF)) &&
					(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)((System.Windows.Controls.ComboBoxItem)AddressSelector.Items[a]).Tag).Cislo == ((cn.AdresaDatCitace >> 8) & 0x000000FF)))
				{
					AddressSelector.SelectedIndex = a;
					break;
				}
			}
			// Updates the link information only after the stored target has been matched.
			UpdateLinkInfo(AddressSelector);

			TextBox246.Text = Telves.Comms.Core.DataFabric.PARAM.ArrayStringJazykFromTo.getString(((Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA)cn).Jednotky, (int)presenter.LanguageIndex);

			// Only the difference view shows the control panel. Its radio buttons are decoded from
			// bits 0x40 and 0x20 of BitControl.
			ControlPanel.Visibility = System.Windows.Visibility.Visible;
			// The first radio is checked when both bits are clear. For example, BitControl 0x40
			// checks only Bit64Radio, and 0x20 checks only Bit32Radio.
			Bit0Radio.IsChecked = (((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)cn).BitControl & 0x60) == 0;
			Bit64Radio.IsChecked = (((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)cn).BitControl & 0x40) == 0x40;
			Bit32Radio.IsChecked = (((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)cn).BitControl & 0x20) == 0x20;
		}
		#endregion

	}
}
