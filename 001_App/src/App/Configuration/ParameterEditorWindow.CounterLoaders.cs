/*
 * Fills the parameter editor's detail panels from the selected counter, density, analog or
 * equation object, and builds the channel list and port labels. Each loader follows the same
 * pattern: call ShowObject, copy units and decimals into the shared controls, then show or enable
 * only the panels that fit the object and the current view. A null object goes to ShowNotFound
 * instead of a loader. Loaders that bind data addresses fill a combo first, then select the stored
 * address and refresh its labels. DescribePort and the equation and quantity lookups are shared
 * helpers for the lists and headers.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Documents;
using Telves.Comms.Core.DataFabric;

namespace App.Configuration
{
	/// <summary>
	/// Interakční logika pro ParameterEditorWindow.xaml
	/// </summary>
	public sealed partial class ParameterEditorWindow : Window
	{
		/// <summary>
		/// Returns the input label for a device. The E3 hardware check comes first and wins over
		/// any port value. Ports A1 and B give "P MBus A" or "P MBus B" for the three MBus-style
		/// types, and "P1" for kombiniF868 on both ports. Any unlisted port or type gives the
		/// not-found resource text.
		/// </summary>
		string DescribePort(ZARIZENIDATA device)
		{
			string description;

			if (CommonCore.CommonParam.jeZarizeniTypHW_E3(device))
				description = CommonCore.Properties.Resources.sVstupovaDeska;
			else
			{
				switch (device.Bit_PORT)
				{
					case ZARIZENIPORT.pA1_PocitadloP1:
						switch (device.Typ)
						{
							case TYP.sensus_smartzer:
							case TYP.itronie51:
							case TYP.NAMUR_abstraction:
								description = "P MBus A";
								break;
							case TYP.kombiniF868:
								description = "P1";
								break;
							default:
								description = CommonCore.Properties.Resources.sNenalezeno;
								break;
						}

						break;

					case ZARIZENIPORT.pB_P2:
						switch (device.Typ)
						{
							case TYP.sensus_smartzer:
							case TYP.itronie51:
							case TYP.NAMUR_abstraction:
								description = "P MBus B";
								break;
							case TYP.kombiniF868:
								description = "P1";
								break;
							default:
								description = CommonCore.Properties.Resources.sNenalezeno;
								break;
						}

						break;

					case ZARIZENIPORT.pDI:
						description = "P RS-232";
						break;

					case ZARIZENIPORT.pD3_WMBUS:
						description = "P WMBUS";
						break;

					default:
						description = CommonCore.Properties.Resources.sNenalezeno;
						break;
				}
			}

			return description;
		}

		List<ROVNICEDATA> GetRelatedEquations(TreeNodeStructure node)
		{
			List<ROVNICEDATA> equations = new List<ROVNICEDATA>();

			// Without an instantaneous value the result is an empty list and the tree is not
			// scanned; when it is scanned, node.Tag must be a VELICINADATA or the cast throws.
			if (node.Tag.Attrib.MajiOkamzitouHodnotu)
			{
				foreach (ROVNICEDATA equation in node.Tag.OwnerTreeStructure.ListOfAll(_obj => _obj.Typ == TYP.rovnice_PocitadloOZ))
				{
					if (equation.JeVelicinaVRovnici((VELICINADATA)node.Tag))
						equations.Add(equation);
				}
			}

			return equations;
		}

		/// <summary>
		/// This is the reverse of GetRelatedEquations: node.Tag must be a ROVNICEDATA, and the
		/// result is every quantity in Tree that has an instantaneous value and appears in that
		/// equation.
		/// </summary>
		internal List<VELICINADATA> GetRelatedQuantities(TreeNodeStructure node)
		{
			List<VELICINADATA> quantities = new List<VELICINADATA>();

            foreach (VELICINADATA quantity in Tree.ListOfVeliciny(_obj => _obj is VELICINADATA))
            {
                if (quantity.Attrib.MajiOkamzitouHodnotu && ((ROVNICEDATA)node.Tag).JeVelicinaVRovnici(quantity))
                    quantities.Add(quantity);
            }

            return quantities;
		}

		/// <summary>
		/// Rebuilds the list from scratch, one item per quantity with an instantaneous value.
		/// Parents that are neither shared nor statistical registers are cast to ZARIZENIDATA and
		/// described by port.
		/// </summary>
		void FillChannelList(ListView list)
		{
			list.Items.Clear();

			foreach (OBJEKTCISLODATA quantity in Tree.ListOfVeliciny(_obj => _obj.Attrib.MajiOkamzitouHodnotu))
			{
				ListItemModel item = new ListItemModel();
				FillListItem(ref item, quantity);

				if (quantity.Parent.Typ == TYP.sdilenyReg)
					item.Description = CommonCore.Properties.Resources.sPocitana;
				else if (quantity.Parent.Typ == TYP.stat_reg)
					item.Description = CommonCore.Properties.Resources.sStatisticke;
				else
					item.Description = DescribePort((ZARIZENIDATA)quantity.Parent);

				list.Items.Add(item);
			}
		}

		void LoadMeter(CITACDATA counter)
		{
			if (counter != null)
			{
				// Input occupancy is worked out on the parent device before any control is filled.
				Tree.ZjistiObsazeniVstupu(counter.Parent.OwnerTreeNodeStructure.Tag);
                Panel223.IsEnabled = true;

				ShowObject(counter);
				ApplyMainCounterHeader(counter);

				UnitsBox.Text = counter.Jednotky;
				ChoiceBox243.SelectedIndex = counter.Desetiny;
				BaseDigitLabel.Content = CommonCore.Properties.Resources.sMnozstvi + " [" + counter.Jednotky + "]";
				FieldLabel231.Content = " [" + counter.Jednotky + "]";
				// Reads SelectedObject rather than counter, so SelectedObject must hold a
				// CITACDATA at this point.
				FieldLabel246.Content = CommonCore.Properties.Resources.sStart + " " + GetFlowUnits((CITACDATA)SelectedObject) + "]";
				FieldLabel249.Content = FieldLabel246.Content;

				SetTextWithLimit(MeterSerialBox, counter.VyrobniCisloPlynomeru);

				MaxFlowTextBox.Text = counter.MaxPrutok.ToString();
				MinFlowTextBox.Text = counter.MinPrutok.ToString();
				HelpImage.ToolTip = hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sHelpQMin);

				CodeBox5B.Text = counter.CasRozbehDobeh.ToString();

				BaseDigitBox.Text = counter.DigitZakladni.ToString();
				// Shows the reciprocal of the base digit, so a base digit of 0.01 is shown as 100;
				// the ChoiceBox230 search below matches the same reciprocal.
				InverseDigitBox.Text = (1 / counter.DigitZakladni).ToString();

				FieldLabel252.Content = " [" + CommonCore.Properties.Resources.sVteriny.ToLower() + "]";

				for (int i = 0; i < BaseDigitCombo.Items.Count; i++)
				{
					if (Convert.ToDouble(((ComboBoxItem)BaseDigitCombo.Items[i]).Content) == Convert.ToDouble(counter.DigitZakladni))
					{
						BaseDigitCombo.SelectedIndex = i;
						BaseDigitCombo.SelectedItem = BaseDigitCombo.Items[i];
						break;
					}
					else
						BaseDigitCombo.SelectedIndex = -1;
				}

				for (int i = 0; i < ChoiceBox230.Items.Count; i++)
				{
					if (Convert.ToDouble(((ComboBoxItem)ChoiceBox230.Items[i]).Content) == Convert.ToDouble(1 / counter.DigitZakladni))
					{
						ChoiceBox230.SelectedIndex = i;
						ChoiceBox230.SelectedItem = ChoiceBox230.Items[i];
						break;
					}
					else
						ChoiceBox230.SelectedIndex = -1;
				}

				// Each pass assigns the same value, so the selection is TypPlynomeru whenever the
				// combo has items and is left alone when it is empty.
				for (int i = 0; i < ChoiceBox266.Items.Count; i++)
					ChoiceBox266.SelectedIndex = (int)counter.TypPlynomeru;

				PopulateInputCombo(counter);

				// The basic view hides the detailed digit, flow and conversion panels and shows
				// the simple footer and channel controls instead.
				if (IsBasicView())
				{
					Panel240.Visibility = Visibility.Collapsed;

					DigitsPanel.Visibility = Visibility.Collapsed;
					IntegerPanel.Visibility = Visibility.Collapsed;

					Panel244.Visibility = Visibility.Collapsed;
					MinFlowPanel.Visibility = Visibility.Collapsed;
					Panel250.Visibility = Visibility.Collapsed;

					ConvertPanel.Visibility = Visibility.Collapsed;

					BaseDigitBox.Visibility = Visibility.Collapsed;
					InverseDigitBox.Visibility = Visibility.Collapsed;

					ButtonWrap.Visibility = Visibility.Visible;

					FooterPanel.Visibility = Visibility.Visible;

					ChannelPanel2.Visibility = Visibility.Visible;
					// The check box shows the inverse of Bit_Nepretacet.
					NotCalibratedCheck.IsChecked = !counter.Bit_Nepretacet;

					UpdateEquationButton();
				}
				else
				{
					// Unlike the digit combos, this one matches the item Tag, as an integer,
					// against the whole-digit count.
					for (int i = 0; i < ChoiceBox241.Items.Count; i++)
					{
						if (Convert.ToInt32(((ComboBoxItem)ChoiceBox241.Items[i]).Tag) == counter.PocetCelychMist)
						{
							ChoiceBox241.SelectedIndex = i;
							break;
						}
						else
							ChoiceBox241.SelectedIndex = -1;
					}

					IntegerPanel.IsEnabled = true;

					DigitsPanel.IsEnabled = true;
					ConstantPanel.IsEnabled = true;

					RefreshModeOptions(counter);

					UpdateEnableStates(counter);

					// On non-E3 constants the VF choice comes from Bit_VFVstup (1 when set, else
					// 0), and the digit and constant panels are disabled again right after being
					// enabled above.
					if (!CommonCore.CommonParam.jeKosnt_E3(counter.OwnerTreeStructure.ConstParam))
					{
						if (counter.Bit_VFVstup)
							ChoiceBox235.SelectedIndex = 1;
						else
							ChoiceBox235.SelectedIndex = 0;

						DigitsPanel.IsEnabled = false;
						ConstantPanel.IsEnabled = false;
					}

					UpdateCountLabel();

					// The panel for swapping two operating volumes appears when the counter's
					// grandparent node is one of these two types or E3 hardware.
					if (((OBJEKTDATA)counter).OwnerTreeNodeStructure.Parent.Tag.Typ.In(TYP.udalost_ZALOHA_MEASURABLE, TYP.TarifyDetekceMaleZmeny) || CommonCore.CommonParam.jeZarizeniTypHW_E3(((OBJEKTDATA)counter).OwnerTreeNodeStructure.Parent.Tag))
					{
						ButtonWrap.Visibility = Visibility.Visible;

						Panel915.Visibility = Visibility.Visible;
						Panel915.ToolTip = hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sVymenaDvouProvoznichObjemu);
					}

					ModePanel.IsEnabled = true;
					if (hostWindow.CurrentAccess == ViewModes.AccessLevel.Expert)
						ModePanel.Visibility = Visibility.Visible;

					// Runs after the expert check, so a type D tree disables the mode panel even
					// for experts and hides the same digit and flow panels as the basic view.
					if (hostWindow.IsTypeD(Tree))
					{
						ModePanel.IsEnabled = false;
						Panel240.IsEnabled = false;

						DigitsPanel.Visibility = Visibility.Collapsed;
						IntegerPanel.Visibility = Visibility.Collapsed;

						Panel244.Visibility = Visibility.Collapsed;
						MinFlowPanel.Visibility = Visibility.Collapsed;

						BaseDigitBox.Visibility = Visibility.Collapsed;
						InverseDigitBox.Visibility = Visibility.Collapsed;

						ButtonWrap.Visibility = Visibility.Visible;
					}

					ConfigureUnitPanel(counter.Typ, counter.TypJednotky);

					// The VF choice is enabled only for device types and inputs that allow it. An
					// odd input is excluded when a paired direction counter exists. The input must
					// also be below the NAMUR or Wiegand VF input count, unless the parent is
					// TarifyDetekceMaleZmeny. For example, input 2 on a device with two NAMUR VF
					// inputs stays disabled unless it has more than two Wiegand VF inputs.
					ChoiceBox235.IsEnabled = counter.Parent.Typ != TYP.virtualniZarizeni && counter.Parent.Typ != TYP.datalog_ZALOHA && counter.Parent.Typ != TYP.seriovyPort && !(counter.Parent.Typ == TYP.smartZER && counter.Vstup == 1) && !(counter.Parent.Typ == TYP.RIOLOG && counter.Vstup == 3) && !(PARAM.ExistujeParovyCitacSmerCitac(counter, false) && counter.Vstup % 2 == 1) && (counter.Vstup < counter.Parent.AttribZarizeni.PocetVstupuNamurVF || counter.Vstup < counter.Parent.AttribZarizeni.PocetVstupuWiegandVF || counter.Parent.Typ == TYP.TarifyDetekceMaleZmeny);

					ShowUnitText(counter);
					UpdateFilterVisibility(counter);
				}

				UpdateDefaultIndicators();
			}
			else
				ShowNotFound();
		}

		/// <summary>
		/// Used for every null object: hides all panels and puts the not-found text in the header.
		/// </summary>
		internal void ShowNotFound()
		{
			CollapseAllPanels();
			DetailGroup.Header = CommonCore.Properties.Resources.sNenalezenoNeboSpatne;

			UpdateSummaryVisibility();
		}

		/// <summary>
		/// Has no null check. The absolute-density flag is read through SelectedObject, so
		/// SelectedObject must be a HUSTOTADATA.
		/// </summary>
		void LoadDensity(HUSTOTADATA density)
		{
			ShowObject(density);

			ChoiceBox243.SelectedIndex = density.Desetiny;

			DensityPanel.Visibility = Visibility.Visible;

			AbsoluteDensityCheck.IsChecked = ((HUSTOTADATA)SelectedObject).AbsolutniHustota;

			DensityLabel.Content = CommonCore.Properties.Resources.sHustota + " " + CommonCore.Properties.Resources.sAbs + "?";
		}

		void LoadPulseCounter(CITACKORDATA counter)
		{
			ShowObject(counter);

			UnitsBox.Text = counter.Jednotky;
			ChoiceBox243.SelectedIndex = counter.Desetiny;

			UnitInput.Text = counter.DigitZakladni.ToString();
			// The binding combo is tagged with the fixed citacKor type, whereas the difference and
			// tariff loaders tag it with the counter's own type.
			ChoiceBox208.Tag = TYP.citacKor;
			hostWindow.FillComboBox(ChoiceBox208, CommonCore.CommonParam.Dict_Vazby(CreateComboItems(0, counter)));
			// The address is looked up and the labels refreshed only after the combo has been
			// refilled with the new items.
			FindAddressItem(ChoiceBox208, counter.AdresaDatCitace);
            UpdateSettingLabels(ChoiceBox208);
        }

        void LoadDifferenceCounter(CITACROZDILDATA counter)
		{
			ShowObject(counter);

			UnitsBox.Text = counter.Jednotky;
			ChoiceBox243.SelectedIndex = counter.Desetiny;

			ChoiceBox208.Tag = counter.Typ;
			hostWindow.FillComboBox(ChoiceBox208, CommonCore.CommonParam.Dict_Vazby(CreateComboItems(0, counter)));
			FindAddressItem(ChoiceBox208, counter.AdresaDatCitace);
            UpdateSettingLabels(ChoiceBox208);

            UnitsBox.Text = counter.Jednotky;

			DifferencePanel.Visibility = Visibility.Visible;
			// Each radio matches one Rozdil value; a value outside the three leaves all of them
			// unchecked.
			DiffNoneRadio.IsChecked = counter.Rozdil == Telves.Comms.Core.Enums.Rozdil.x1mx2;
			DiffForwardRadio.IsChecked = counter.Rozdil == Telves.Comms.Core.Enums.Rozdil.x2mx1;
			DiffAbsoluteRadio.IsChecked = counter.Rozdil == Telves.Comms.Core.Enums.Rozdil.abs;
		}

		void LoadTariffCounter(CITACTARIFDATA counter)
		{
			ShowObject(counter);

			ChoiceBox243.SelectedIndex = counter.Desetiny;

			UnitsBox.Text = counter.Jednotky;

			ChoiceBox208.Tag = counter.Typ;
			hostWindow.FillComboBox(ChoiceBox208, CommonCore.CommonParam.Dict_Vazby(CreateComboItems(0, counter)));
			FindAddressItem(ChoiceBox208, counter.AdresaDatCitace);
            UpdateSettingLabels(ChoiceBox208);

            UnitsBox.Text = counter.Jednotky;
			
			Panel703.Visibility = Visibility.Visible;
			TariffCombo.SelectedIndex = counter.Tarif;
		}

		void LoadConversionCounter(CITACPREPDATA counter)
		{
			if (counter != null)
			{
				ShowObject(counter);

				UnitsBox.Text = counter.Jednotky;
				ChoiceBox243.SelectedIndex = counter.Desetiny;

				FillSetpointItems(BytePolynomialCombo);
				FillSetpointItems(ChoiceBox462);

				// The polynomial combo is shown by default and hidden again when the constants
				// support it; in that case the whole-digit count comes from the system data
				// instead.
				BytePolynomialCombo.Visibility = Visibility.Visible;

                if (Tree.ConstParam.UmiBytPlynomer)
                {
                    BytePolynomialCombo.Visibility = Visibility.Collapsed;
					MeterDigitsTextBox.Text = Tree.SystemData.PocetCelychMistObjemPrep.ToString();
                }

				// Only experts see the address bindings: mode 0 fills the counter data address and
				// mode 1 the conversion address, and both combos are tagged as volume.
				if (hostWindow.CurrentAccess == ViewModes.AccessLevel.Expert)
				{
					ChoiceBox208.Tag = TYP.objem;
					hostWindow.FillComboBox(ChoiceBox208, CommonCore.CommonParam.Dict_Vazby(CreateComboItems(0, counter)));
					FindAddressItem(ChoiceBox208, counter.AdresaDatCitace);
                    UpdateSettingLabels(ChoiceBox208);

                    ChoiceBox211.Tag = TYP.objem;
					hostWindow.FillComboBox(ChoiceBox211, CommonCore.CommonParam.Dict_Vazby(CreateComboItems(1, counter)));
					FindAddressItem(ChoiceBox211, counter.AdresaDatPrepoctu);
                    UpdateSettingLabels(ChoiceBox211);
                }

                UpdateCountLabel();

                // A read-only editor keeps the panel enabled; otherwise it is disabled only while
                // the norm lock applies.
                if (IsReadOnly)
					Panel429.IsEnabled = true;
				else
				{
					if (hostWindow.IsNormLocked(Tree))
						Panel429.IsEnabled = false;
					else
						Panel429.IsEnabled = true;
				}

				ConfigureUnitPanel(counter.Typ, counter.TypJednotky);

				UpdateDefaultIndicators();
			}
			else
				ShowNotFound();
		}

		void LoadAnalogInput(ANALOGDATA analog)
		{
			if (analog != null)
			{
				ShowWarningPanels();

				LoadAnalogParameter(analog);

				// The header joins the object's name with its parent device's port label, so the
				// parent node's tag must be a ZARIZENIDATA. The tree then selects the parent's
				// node.
				DetailGroup.Header = CommonCore.CommonParam.dejNazevOznaceni((OBJEKTCISLODATA)SelectedObject) + " - " + DescribePort((ZARIZENIDATA)SelectedObject.OwnerTreeNodeStructure.Parent.Tag) + "?";
				Tree.SelectedNode = SelectedObject.Parent.OwnerTreeNodeStructure;
			}
			else
				ShowNotFound();
		}
	}
}
