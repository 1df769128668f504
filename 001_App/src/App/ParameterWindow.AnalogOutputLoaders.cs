/*
 * Fills a parameter window from either one analog input record or one pulse output record.
 * LoadAnalogData and LoadOutputData both begin with LoadParameter and BindObjektData, then set
 * fields and panel visibility from the record, the connection mode and the type of the parent of
 * the record's owning tree node. RefreshLinkedCombo rebuilds the input selector through
 * FillInputCombo and selects the quantity used by the record's single equation. The unit selector
 * is filled from a unit group taken either from the parent device type or from the record's own
 * unit code.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using CommonCore;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace App
{
	public sealed partial class ParameterWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
	{
		void LoadAnalogData(ANALOGDATA inAnaDat)
		{
			// A null record leaves the form untouched.
			if (inAnaDat != null)
			{
				LoadParameter(inAnaDat);

				DecimalsCombo.SelectedIndex = inAnaDat.Desetiny;

				FillInputCombo(inAnaDat);

				// These start hidden on every load and are shown again below only for specific
				// connection modes or parent device types.
				grid_Filtrace.Visibility = Visibility.Collapsed;
				sl_Setpoint_2Min.Visibility = Visibility.Collapsed;
				sl_Setpoint_2Max.Visibility = Visibility.Collapsed;

				// The setpoint sliders and the block text appear only while connected and only for
				// the four analog inputs held by Model.
				if (host.ConnectionState == DisplayMode.ConnectionMode.Connected && (inAnaDat == Model.AnalogFirst || inAnaDat == Model.AnalogSecond || inAnaDat == Model.AnalogThird || inAnaDat == Model.AnalogFourth))
				{
					TB_VybenteniBlok.Visibility = Visibility.Visible;
					sl_Setpoint_2Min.Visibility = Visibility.Visible;
					sl_Setpoint_2Max.Visibility = Visibility.Visible;

					sl_Setpoint_2Min.ToolTip = host.CreateWarningPanel(CommonCore.Properties.Resources.sSetPoint_2Min);
					sl_Setpoint_2Max.ToolTip = host.CreateWarningPanel(CommonCore.Properties.Resources.sSetPoint_2Max);
				}

				if (inAnaDat.Typ == TYP.cRegulator || inAnaDat.Typ == TYP.cKanal)
				{
					stpnl_Sberna.Visibility = Visibility.Visible;
					ToolbarPanel.Visibility = Visibility.Visible;
				}

				// Only cCTR records refresh the linked input selector and show their output state
				// here.
				if (inAnaDat.Typ == TYP.cCTR)
				{
					RefreshLinkedCombo();
					ShowOutputState(inAnaDat);
				}

				FillEquationList();

				tb_MinMeritkoSpodniChyby.Text = string.Format(StringTable.Get(-434680670), inAnaDat.MinMericiRozsah);
				tb_MaxMeritkoHorniChyby.Text = string.Format(StringTable.Get(-434680670), inAnaDat.MaxMericiRozsah);

				cmb_Jednotky.Items.Clear();

				// NONE marks the unit group as not yet chosen: the two known parent device types
				// set a fixed group, and otherwise the group is derived from the record's unit
				// code further down.
				UNIT dej_typJednotky_nadrizeny = UNIT.NONE;

				if (inAnaDat.OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.ZARIZENI_DIGITALNI2D2V4M)
				{
					dej_typJednotky_nadrizeny = UNIT.PROCENTA;

					DI_adr.SelectedIndex = ((ZARIZENIDATA)inAnaDat.OwnerTreeNodeStructure.Parent.Tag).Adresa;
					DI_adrPanel.IsEnabled = true;

					grid_Filtrace.Visibility = Visibility.Visible;

					// The text shows absolute or relative pressure according to Bit_TlakABS.
					rbTlakAbsolutni.Text = inAnaDat.Bit_TlakABS ? CommonCore.Properties.Resources.sAbs : CommonCore.Properties.Resources.sRel;
				}
				else if (inAnaDat.OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.ZARIZENI_DIGITALNICeljon_T7)
				{
					dej_typJednotky_nadrizeny = UNIT.POMOCNJEDNOTKY;
					DI_adr.SelectedIndex = ((ZARIZENIDATA)inAnaDat.OwnerTreeNodeStructure.Parent.Tag).Adresa;
					DI_adrPanel.IsEnabled = true;
				}
				else
					DI_adrPanel.IsEnabled = false;

				tb_DesetinnaMistaMeritka.Text = inAnaDat.Digit.ToString();
				tb_Posunuti.Text = inAnaDat.Offset.ToString();

				if (dej_typJednotky_nadrizeny == UNIT.NONE)
				{
					// Dividing by 0x10 and multiplying back clears the low four bits, which gives
					// the group of the unit code. For example, code 0x37 (55) gives 55 / 16 = 3
					// and 3 * 16 = 48 (0x30). Convert.ToByte throws for codes outside 0–255.
					dej_typJednotky_nadrizeny = (UNIT)(Convert.ToByte((int)inAnaDat.TypJednotky) / 0x10 * 0x10);

					// Any group that sorts below POMOCNJEDNOTKY falls back to PROCENTA.
					if ((int)dej_typJednotky_nadrizeny < (int)UNIT.POMOCNJEDNOTKY)
						dej_typJednotky_nadrizeny = UNIT.PROCENTA;
				}

				if (inAnaDat.OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.cKomunikace || inAnaDat.OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.ZARIZENI_DIGITALNICeljon_T7 || inAnaDat.OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.ZARIZENI_DIGITALNI2D2V4M)
				{
					// A unit code of 255 leaves the selector empty, because it was cleared above.
					if ((int)inAnaDat.TypJednotky != 255)
						FillUnitComboBoxFrom(cmb_Jednotky, dej_typJednotky_nadrizeny, inAnaDat.TypJednotky);
				}
				else
				{
					// Other parents fill the units from the record's unit code alone, without a
					// group.
					FillAllUnitsComboBox(cmb_Jednotky, inAnaDat.TypJednotky);
				}


				if (RecznePrumerovani())
				{
					lb_precteny_DigPrumerovaniSirka.Visibility = Visibility.Collapsed;
					tab_control.Visibility = Visibility.Visible;
					chk_DigPrumerovaniSirkaPrumerBezNuly.IsChecked = inAnaDat.Bit_PrumerBezNul;
				}

				if (inAnaDat.Parent.Typ == TYP.ZARIZENI_DIGITALNICeljon_T7 || inAnaDat.Parent.Typ == TYP.ZARIZENI_DIGITALNI2D2V4M)
				{
					// For these two parent types, Parent is cast to TLAKELGASDATA to show its
					// VyrobniCislo.
					MtaceTlak.Text = string.Format(StringTable.Get(-434639222), ((TLAKELGASDATA)inAnaDat.Parent).VyrobniCislo);
				}
				else
				{
					spnl_Regulator.Visibility = Visibility.Collapsed;
					DetailPanel2.Visibility = Visibility.Collapsed;
				}

				// Link status is shown only when the record is the one host picks from ParamTree.
				if (host.FindHardwareAnalogInput(ParamTree) == inAnaDat)
				{
					ShowLinkStatus(inAnaDat);
				}

				ShowUnitSettings(inAnaDat);
			}
		}

		/// <summary>
		/// The selector always starts with a "none" entry whose Tag is null, followed by one entry
		/// per object returned by dejayCentra for the port type. A cAnalogData object is labelled
		/// with the name of the counter it references plus its own name, and it is left out when
		/// that reference is null. Every other object is listed under its own name.
		/// </summary>
		internal void FillInputCombo(TYP in_PortType, Label lb_2, ComboBox cb_2)
		{
			List<OBJEKTCISLODATA> dejcen = null;

			switch (in_PortType)
			{
				case TYP.cCTR:
					dejcen = dejayCentra(TYP.cCTR);
					break;
				case TYP.cPrevodnik:
					dejcen = dejayCentra(TYP.cPrevodnik);
					break;
			}

			lb_2.Content = CommonCore.Properties.Resources.sVstup;

			ComboBoxItem cbi;

			cb_2.Items.Clear();

			cbi = new ComboBoxItem();
			cbi.Content = CommonCore.Properties.Resources.sNeni;
			cbi.Tag = null;
			cb_2.Items.Add(cbi); // Varianta Není

			for (int i = 0; i < dejcen.Count; i++)
			{
				if (dejcen[i].Typ == TYP.cAnalogData)
				{
					CITACPREPDATA citprep = null;
					citprep = (CITACPREPDATA)((CITACPREPNAHRDATA)dejcen[i]).AdresaDatCitace.TypCisloObjekt;

					if (citprep != null)
					{
						cbi = new ComboBoxItem();
						cbi.Content = CommonParam.dejNazevOznaceni(citprep) + StringTable.Get(-434646133) + CommonParam.dejNazevOznaceni(dejcen[i]);
						cbi.Tag = dejcen[i];

						cb_2.Items.Add(cbi);
					}
				}
				else
				{
					cbi = new ComboBoxItem();
					cbi.Content = CommonParam.dejNazevOznaceni(dejcen[i]);
					cbi.Tag = dejcen[i];

					cb_2.Items.Add(cbi);
				}
			}
		}



		void RefreshLinkedCombo()
		{
			// The handler is detached so that the Clear and the SelectedIndex changes below do not
			// run OnNormSelectionChanged. It is attached again at the end.
			cmb_VstupSpinac.SelectionChanged -= OnNormSelectionChanged;

			FillInputCombo(currentObject.Typ, OutputLabel, cmb_VstupSpinac);

			List<ROVNICEDATA> rovnLi = ListRovniceByAdrDatVel((OBJEKTCISLODATA)currentObject);

			ROVNICEDATA oneRovnice = null;

			// zobrazí jméno vstupu na časti kde je zpracováván
			if (rovnLi.Count == 1)
			{
				// Only a record with exactly one equation drives the selection, and
				// equationData is set only in this case.
				oneRovnice = rovnLi[0];
				equationData = oneRovnice;

				List<VELICINADATA> vel_Li = GetQuantitiesForTag(((OBJEKTDATA)oneRovnice).OwnerTreeNodeStructure);

				if (vel_Li.Count > 0)
				{
					for (int i = 0; i < cmb_VstupSpinac.Items.Count; i++)
					{
						if (((ComboBoxItem)cmb_VstupSpinac.Items[i]).Tag is OBJEKTDATA)
						{
							// With one quantity, the first matching item is selected and the loop
							// stops. With two quantities, the item matching the second quantity is
							// selected and the loop goes on, so the last match wins.
							if (vel_Li.Count == 1 && vel_Li[0] == (OBJEKTDATA)((ComboBoxItem)cmb_VstupSpinac.Items[i]).Tag)
							{
								cmb_VstupSpinac.SelectedIndex = i;

								// For cCTR records, the coefficient fields are filled from the
								// parsed equation.
								if (currentObject.Typ == TYP.cCTR)
								{
									label281.Visibility = Visibility.Visible;
									TB_TestCisloDigit.Visibility = Visibility.Visible;

									tb_KoefDigit.Text = ParseCoefficients(equationData).At4mA.ToString();
									tb_KoefReal.Text = ParseCoefficients(equationData).At20mA.ToString();
								}


								break;
							}
							else if (vel_Li.Count == 2 && vel_Li[1] == (OBJEKTDATA)((ComboBoxItem)cmb_VstupSpinac.Items[i]).Tag)
							{
								cmb_VstupSpinac.SelectedIndex = i;
							}
						}

					}
				}
			}



			// With several equations, or with one whose expression contains either of the two
			// fixed tokens, the single-value test fields are hidden and the equation outputs are
			// listed instead.
			if (rovnLi.Count > 1 || (rovnLi.Count == 1 && (rovnLi[0].MatVyraz.Contains("v68:1") || rovnLi[0].MatVyraz.Contains("v68:2"))))
			{
				label281.Visibility = Visibility.Collapsed;
				TB_TestCisloDigit.Visibility = Visibility.Collapsed;
				lb_precteny_DigPrumerovaniSirka.Visibility = Visibility.Collapsed;
				TB_TestCisloReal.Visibility = Visibility.Collapsed;

				ShowEquationOutputs(rovnLi, false);
			}

			cmb_VstupSpinac.SelectionChanged += OnNormSelectionChanged;
		}

		/// <summary>
		/// A null record leaves the form untouched. Otherwise the pulse output settings are shown
		/// both as pulses per unit and as units per pulse.
		/// </summary>
		void LoadOutputData(IMPVYSTUPDATA inVystup)
		{
			if (inVystup != null)
			{
				LoadParameter(inVystup);
				FillInputCombo(inVystup);

				UnitText.Text = inVystup.Jednotky;
				DecimalsCombo.SelectedIndex = inVystup.Desetiny;

				double pulsuNaJednotku = inVystup.DigitZakladni;
				tb_PulsuNaJednotku.Text = pulsuNaJednotku.ToString();

				// This is the reciprocal of pulses per unit. For example, DigitZakladni 4 gives
				// 0.25 units per pulse.
				double jednotekNaPuls = 1d / inVystup.DigitZakladni;
				tb_JednotekNaPuls.Text = jednotekNaPuls.ToString();

				lb_PulsuNaJednotku.Content = StringTable.Get(-434646069) + inVystup.Jednotky + StringTable.Get(-434670774);
				lb_JednotekNaPuls.Content = StringTable.Get(-434670766) + inVystup.Jednotky + StringTable.Get(-434646075);

				host.SelectMatchingItem(cmb_AktivniUroven, Convert.ToInt32(inVystup.Bit_AktivniUroven));

				if (inVystup.Bit_KratkyPuls)
				{
					lb_CasSepnuti.Content = CommonCore.Properties.Resources.sAktivniCas2;
					chk_KratkyPuls.IsChecked = true;
					// With short pulses the stored switch time is shown halved, using integer
					// division. For example, a stored 10 shows 5 and a stored 7 shows 3.
					tb_CasSepnuti.Text = (Convert.ToInt32(inVystup.CasSepnuti) / 2).ToString();
				}
				else
				{
					lb_CasSepnuti.Content = CommonCore.Properties.Resources.sAktivniCas;
					chk_KratkyPuls.IsChecked = false;
					tb_CasSepnuti.Text = inVystup.CasSepnuti.ToString();
				}

				// A release time of zero means no release phase: the box is ticked and the release
				// panel is hidden.
				if (inVystup.CasRozepnuti == 0)
				{
					chk_BezRozepnuti.IsChecked = true;
					spnl_CasRozepnuti.Visibility = Visibility.Collapsed;
					tb_CasRozepnuti.Text = string.Empty;
				}
				else
				{
					chk_BezRozepnuti.IsChecked = false;
					spnl_CasRozepnuti.Visibility = Visibility.Visible;
					tb_CasRozepnuti.Text = inVystup.CasRozepnuti.ToString();
				}

				// The panel visibility is set before the linked selector, output state and
				// equation list are refreshed.
				UpdatePanelVisibility(inVystup);
				RefreshLinkedCombo();
				ShowOutputState(inVystup);
				FillEquationList();
			}
		}
	}
}
