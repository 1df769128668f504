/*
 * Opens the settings section that belongs to the pressed button. Every press first collapses all
 * panels, makes the content scroller and footer usable again and refreshes the control state. It
 * then tests the sender against each step button and the select button, so each branch runs
 * independently of the others. A step branch records its number and button in the shared selection
 * object, then fills its panels from the first or second channel's model data, chosen by
 * rbNascist. The system branch reads ParamTree to fill the billing archive, modem, time, language,
 * unit and menu controls, and it also fills the device information rows when the factory key is
 * present outside simulation.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;
using CommonCore;
using static AHoHASP.HASP;


namespace App
{
	public sealed partial class ParameterWindow : Window
	{
		public void SectionButton_Click(object sender, RoutedEventArgs e)
		{
			// Reset runs before any branch, so only the controls the matching branch turns on stay
			// visible; a sender that matches no button leaves the window with every panel
			// collapsed.
			CollapseAllPanels();
			ContentScroller.Visibility = Visibility.Visible;
			ContentScroller.IsEnabled = true;
			FooterPanel.IsEnabled = true;
			RefreshControlsState();
			if (sender == StepOneButton)
			{
				// Index1 and SelectedObject are written in every branch, which keeps selection
				// in step with the section that is currently open.
				selection.Index1 = 1;
				selection.SelectedObject = StepOneButton;
				ShowMainPanels();
				// IsChecked is a nullable bool, so comparing it with true sends both unchecked and
				// indeterminate states to the second channel.
				switch (rbNascist.IsChecked == true)
				{
					case true:
						ShowMeterDetails(Model.CitacFirst);
						break;
					case false:
						ShowMeterDetails(Model.CitacSecond);
						break;
				}
			}

			if (sender == StepTwoButton)
			{
				selection.Index1 = 2;
				selection.SelectedObject = StepTwoButton;
				ShowDefaultPanels();
				switch (rbNascist.IsChecked == true)
				{
					case true:
						ShowCounterConversion(Model.CitacPrepFirst);
						break;
					case false:
						ShowCounterConversion(Model.CitacPrepSecond);
						break;
				}
			}

			if (sender == StepFiveButton)
			{
				selection.Index1 = 5;
				selection.SelectedObject = StepFiveButton;
				// The header text is taken from the button's visual content, which must be a
				// StackPanel whose second child is a Button holding a TextBlock; any other layout
				// makes these direct casts throw InvalidCastException.
				ObjectGroup.Header = ((TextBlock)((Button)((StackPanel)((Button)sender).Content).Children[1]).Content).Text;
				UpdateTemperatureDisplay();
			}

			if (sender == StepSevenButton)
			{
				selection.Index1 = 7;
				selection.SelectedObject = StepSevenButton;
				ObjectGroup.Header = ((TextBlock)((Button)((StackPanel)((Button)sender).Content).Children[1]).Content).Text;
				UpdateCalorificValueDisplay();
			}

			if (sender == StepSixButton)
			{
				selection.Index1 = 6;
				selection.SelectedObject = StepSixButton;
				// Here the TextBlock sits inside a Viewbox within the inner button, so this cast
				// chain differs from the one used for steps five and seven.
				ObjectGroup.Header = ((TextBlock)((Viewbox)((Button)((StackPanel)((Button)sender).Content).Children[1]).Content).Child).Text;
				UpdateBarometerDisplay();
			}

			if (sender == StepThreeButton)
			{
				selection.Index1 = 3;
				selection.SelectedObject = StepThreeButton;
				switch (rbNascist.IsChecked == true)
				{
					case true:
						ShowAnalogData(Model.AnalogFirst);
						break;
					case false:
						ShowAnalogData(Model.AnalogSecond);
						break;
				}
			}

			if (sender == StepFourButton)
			{
				selection.Index1 = 4;
				selection.SelectedObject = StepFourButton;
				// When jeVolKanal is true for ParamTree, step four always shows AnalogThird and
				// hides cbBot, whatever the radio button says; otherwise the radio button picks
				// AnalogThird or AnalogFourth.
				if (host.jeVolKanal(ParamTree))
				{
					ShowAnalogData(Model.AnalogThird);
					cbBot.Visibility = Visibility.Collapsed;
				}
				else
				{
					switch (rbNascist.IsChecked == true)
					{
						case true:
							ShowAnalogData(Model.AnalogThird);
							break;
						case false:
							ShowAnalogData(Model.AnalogFourth);
							break;
					}
				}
			}

			if (sender == StepEightButton)
			{
				selection.Index1 = 8;
				selection.SelectedObject = StepEightButton;
				DetailPanel.Visibility = Visibility.Visible;
				ObjectGroup.Header = ((TextBlock)((Viewbox)((Button)((StackPanel)((Button)sender).Content).Children[1]).Content).Child).Text;
				ShowTopPanels();
				switch (rbNascist.IsChecked == true)
				{
					case true:
						ShowCoefficientPrep(Model.KoefPrepFirst);
						break;
					case false:
						ShowCoefficientPrep(Model.KoefPrepSecond);
						break;
				}
			}

			if (sender == SelectButton)
			{
				ConstSystem = ParamTree.SystemData;
				// The description label is replaced only when JeNemcina is true; otherwise it
				// keeps the text it already had.
				if(CommonCore.CultureHelper.JeNemcina)
					lblPopisSystem.Text = CommonCore.Properties.Resources.sPopisSystem;
				ShowMainPanels();
				InfoArchivace.Visibility = Visibility.Visible;
				chkPouzitJednuAdresuProVsechnyArchivy.Visibility = Visibility.Visible;
				chkPouzitArchvAdrZCC.Visibility = Visibility.Visible;
				PeriodPanel.Visibility = Visibility.Collapsed;
				// The archive switching rows are shown only in Online mode, and grdArcFa also
				// needs IsRestrictedDevice to be false; outside Online mode these lines leave
				// their visibility as it was.
				if (host.Device == DisplayMode.Cancel.Online)
                {
					if (!host.IsTypeCode128(ParamTree))
						grdArcFa.Visibility = Visibility.Visible;
                    lblModemArchReg.Visibility = Visibility.Visible;
                    grdPricinaPrepnutiFa.Visibility = Visibility.Visible;
                    grdCasPrepnutiFa.Visibility = Visibility.Visible;
			    }

                tbNazevMereni.Text = ParamTree.SystemData.NazevStanice;
				lblVyrCisloPristr.Text = String.Format(CommonCore.Properties.Resources.sVyrobniC, ParamTree.ConstParam.VyrobniCisloPristroje);
				// The header joins the station name, the serial-number resource text, the
				// formatted serial label and a trailing resource part, with a single space before
				// that last part.
				ObjectGroup.Header = tbNazevMereni.Text + CommonCore.Properties.Resources.sVyrobniC + lblVyrCisloPristr.Text + " " + CommonCore.Properties.Resources.sElcorCast2;
				tBoxDen.ToolTip = host.CreateWarningPanel(CommonCore.Properties.Resources.sDny + CommonCore.Properties.Resources.sVyrobniC);
				cBoxDen.ToolTip = host.CreateWarningPanel(CommonCore.Properties.Resources.sDny + CommonCore.Properties.Resources.sVyrobniC);
				// The billing day, month and period, then the switch-over minute, hour, day, month
				// and year, are each matched into their combo; the switch-over cause is cast to
				// byte first.
				SelectComboItemByTag(cbDen, ParamTree.SystemData.ArchivFakturaceDen);
				SelectComboItemByTag(cbMesic, ParamTree.SystemData.ArchivFakturaceMesic);
				SelectComboItemByTag(cbPerioda, ParamTree.SystemData.ArchivFakturacePerioda);
				SelectComboItemByTag(cbMin, ParamTree.SystemData._CasPrepnutiFakturaceMin);
				SelectComboItemByTag(cbHod, ParamTree.SystemData._CasPrepnutiFakturaceHod);
				SelectComboItemByTag(cbDenPrep, ParamTree.SystemData._CasPrepnutiFakturaceDen);
				SelectComboItemByTag(cbMes, ParamTree.SystemData._CasPrepnutiFakturaceMes);
				SelectComboItemByTag(cbRok, ParamTree.SystemData._CasPrepnutiFakturaceRok);
				SelectComboItemByTag(pricinaPrepnutiFa, (byte)ParamTree.SystemData.PricinaPrepnutiFakturace);

				// Modem index 0 drives chkPosilatArchivFa and index 1 drives chkPosilatArchivFaR.
				// A direct cast lets a null result through, and a null result disables the
				// checkbox without changing its checked state.
				Telves.Comms.Core.DataFabric.PARAM.MODEMDATA dataModem = (Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)FindObject(ParamTree,
					Telves.Comms.Core.Enums.TYP.TYP_PRISTROJ_MODEM, 0);
				Telves.Comms.Core.DataFabric.PARAM.MODEMDATA dataRegModem = (Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)FindObject(ParamTree,
				   Telves.Comms.Core.Enums.TYP.TYP_PRISTROJ_MODEM, 1);
				if(dataModem != null)
					chkPosilatArchivFa.IsChecked = dataModem.Bit_PosilatFaktArchiv;
				else
					chkPosilatArchivFa.IsEnabled = false;
				if(dataRegModem != null)
					chkPosilatArchivFaR.IsChecked = dataRegModem.Bit_PosilatFaktArchiv;
				else
					chkPosilatArchivFaR.IsEnabled = false;

				UpdateDetailsVisibility();

				host.SelectMatchingItem(cBoxCasStavu, ParamTree.SystemData.PlynarenskaHodina);
				lblCasStavu.ToolTip = host.CreateWarningPanel(CommonCore.Properties.Resources.sHelpPlynHodina);
				host.SelectMatchingItem(cBoxCasInit, (int)ParamTree.SystemData.RegionDST);
				// Both US date-format controls are collapsed first, so they appear only when
				// UmiUpravyUS_JednoTlacitko is true.
				viewboxUSDateFormat.Visibility = Visibility.Collapsed;
				grdUSUprava.Visibility = Visibility.Collapsed;

				if (ParamTree.ConstParam.UmiUpravyUS_JednoTlacitko)
				{
					viewboxUSDateFormat.Visibility = Visibility.Visible;
					grdUSUprava.Visibility = Visibility.Visible;
					host.SelectMatchingItem(cboxUSFormat, (int)ParamTree.SystemData.DateFormat);
				}

				textBlockPosun.Text = ParamTree.SystemData.PosunGMT.ToString();
				// The label text is the shift-format resource followed by the literal "(0,25 " and
				// the gas-hour resource in lower case.
				lblDataPosunCasu.Text = CommonCore.Properties.Resources.sPosunCasuFormat + "(0,25 " + CommonCore.Properties.Resources.sPlynHodina.ToLower();
				host.SelectMatchingItem(cBoxJazyk, (object)ParamTree.SystemData.JazykPristroje);
				host.SelectMatchingItem(cboxJazykPouziti, (int)ParamTree.SystemData.RegionPouziti);
				FillUnitComboBoxFrom(cboxTlak1, UNIT.PRESSURE_bar, ParamTree.SystemData.TypTlakDefaultJednotka);
				FillUnitComboBoxFrom(cboxTepl1, UNIT.TEMPERATURE_C, ParamTree.SystemData.TypTeplotaDefaultJednotka);
				FillUnitComboBoxFrom(FlueUnitCombo, UNIT.CALORIC_KCAL, ParamTree.SystemData.TypSpalneTeploDefaultJednotka);
				FillUnitComboBoxFrom(DensityUnitCombo, UNIT.DENSITY_kgm3, ParamTree.SystemData.TypHutnotaDefaultJednotka);
				FillUnitComboBoxFrom(cboxVyska1, UNIT.DISTANCE_m, ParamTree.SystemData.TypVyskaDefaultJednotka);
				ShowStatusText(lblMenuBaterie, CommonCore.Properties.Resources.sEnergieBaterie, String.Format(CommonCore.Properties.Resources.sEnergieBaterieMsg, ParamTree.ConstParam.ZbyvaKapacitaBaterie), string.Empty, string.Empty);
				ShowStatusText(lblMenuPocetZaznamu, CommonCore.Properties.Resources.sPocetZaznamuDenni, (ParamTree.SystemData.PocetZaznamuArchivuDen).ToString(), string.Empty, string.Empty);

				// The factory information rows are refreshed only when jeTovarniKlic is true and
				// the mode is not Simulation; otherwise only lblMenuAlarmy is collapsed and those
				// rows keep their earlier content.
				if (HaspInfo.jeTovarniKlic == true && host.Device != DisplayMode.Cancel.Simulation)
				{
					lblMenuAlarmy.Visibility = Visibility.Visible;
					// The three build stamps are converted to DateTime once here and later shown
					// through the sDatumHeader format string.
					DateTime buildLoader = ParamTree.ConstParam.BuildLOADER.GetDateTime();
					DateTime buildSW = ParamTree.ConstParam.BuildSW.GetDateTime();
					DateTime buildMetrolog = ParamTree.ConstParam.BuildMetrolog.GetDateTime();
					ShowStatusText(lblMenuVerzeModu, CommonCore.Properties.Resources.sVerzeModuZobrazeni, GetTelvesuVersionName(), string.Empty, string.Empty);
					// The oem value is compared with the number of OEM_Version names. If the enum
					// had 4 names, an oem of 5 would show the invalid-data text, while an oem of 3
					// would be looked up in OEM_Description.
					if (Convert.ToInt32(ParamTree.ConstParam.oem) > (Enum.GetNames(typeof(OEM_Version)).Length))
						ShowStatusText(lblMenuOemVersion, CommonCore.Properties.Resources.sOemVerze, CommonCore.Properties.Resources.sNeplatnyData, string.Empty, string.Empty);
					else
						ShowStatusText(lblMenuOemVersion, CommonCore.Properties.Resources.sOemVerze, Constants.OEM_Description[ParamTree.ConstParam.oem], string.Empty, string.Empty);
					ShowStatusText(lblMenuDesky, CommonCore.Properties.Resources.sVyrobniCisloDesky, String.Format(CommonCore.Properties.Resources.sVyrobniC, ParamTree.ConstParam.VyrobniCisloDesky), CommonCore.Properties.Resources.sVerzeHW, ParamTree.ConstParam.VerzeHW.ToString());
					ShowStatusText(lblMenuModularity, CommonCore.Properties.Resources.sModularita, String.Format(CommonCore.Properties.Resources.sPeriferie, ParamTree.ConstParam.Periferie), CommonCore.Properties.Resources.sModifikace, ParamTree.ConstParam.Modifikace.ToString());
					ShowStatusText(lblMenuTypBaterie, CommonCore.Properties.Resources.sTypBaterie, String.Format(CommonCore.Properties.Resources.sVyrobniC, ParamTree.ConstParam.VyrobniCisloBaterie), CommonCore.Properties.Resources.sTypModemuBaterie, String.Format(CommonCore.Properties.Resources.sTyp, ParamTree.ConstParam.TypBaterie));
					ShowStatusText(lblMenuTypBaterieModemu, CommonCore.Properties.Resources.sTypBaterieModemu, String.Format(CommonCore.Properties.Resources.sVyrobniC, ParamTree.ConstParam.VyrobniCisloBaterieModemu), CommonCore.Properties.Resources.sTypModemuBaterieModemu, String.Format(CommonCore.Properties.Resources.sTyp, ParamTree.ConstParam.TypBaterieModemu));
					ShowStatusText(lblMenuVarianta, CommonCore.Properties.Resources.sVarianta, ParamTree.ConstParam.VariantaPristroje.ToString(), string.Empty, string.Empty);
					ShowStatusText(lblMenuDisplej, CommonCore.Properties.Resources.sDisplej, ParamTree.ConstParam.display.ToString(), string.Empty, string.Empty);
					ShowStatusText(lblMenuDatumVyroby, CommonCore.Properties.Resources.sDatumVyroby, String.Format(CommonCore.Properties.Resources.sDatumHeader, buildLoader), string.Empty, string.Empty);
					ShowStatusText(lblMenuVerzeSW, CommonCore.Properties.Resources.sVerzeSW, String.Format(CommonCore.Properties.Resources.sDatumHeader, buildSW), string.Empty, string.Empty);
					ShowStatusText(lblMenuMetrolStamp, CommonCore.Properties.Resources.sMetrologStamp, String.Format(CommonCore.Properties.Resources.sDatumHeader, buildMetrolog), string.Empty, string.Empty);
					// Two CRCs are shown through the sHexCislo format: the CRC of StrktParametru
					// and the CRCPARAMETRU value kept in ConstParam.
					ShowStatusText(lblMenuCRC, CommonCore.Properties.Resources.sCRCParametr, String.Format(CommonCore.Properties.Resources.sHexCislo, ParamTree.StrktParametru.CRC), string.Empty, string.Empty);
					ShowStatusText(lblMenuCRCCelku, CommonCore.Properties.Resources.sCRCcelku, String.Format(CommonCore.Properties.Resources.sHexCislo, ParamTree.ConstParam.CRCPARAMETRU), string.Empty, string.Empty);
				}
				else
                {
					lblMenuAlarmy.Visibility = Visibility.Collapsed;
				}

				// When jePristrojOEM_Galrivan returns true, the menu password grid is hidden and its
				// checkbox is left unset.
				if (CommonCore.CommonParam.jePristrojOEM_Galrivan(ParamTree))
				{
					grdMenuHeslo.Visibility = Visibility.Collapsed;
				}
				else
				{
					cb_menuHeslo.ToolTip = host.CreateWarningPanel(CommonCore.Properties.Resources.sHelpMenuHeslo);
					grdMenuHeslo.Visibility = Visibility.Visible;
					chboxChranitMenuHeslem.IsChecked = ParamTree.SystemData.Bit_ChranitMenuHeslem;
				}

				// The gas-hour tariff controls appear when the device reports UmiSpinPlynTarif or
				// is of type TYP_PRISTROJ_PLYNOVODM.
				if (ParamTree.ConstParam.UmiSpinPlynTarif == true || ParamTree.ConstParam.Typ == TYP.TYP_PRISTROJ_PLYNOVODM)
				{
					grdPlynarSPINTarif.Visibility = Visibility.Visible;
					chboxPlynarenskaHodZobrBezLC.Visibility = Visibility.Visible;
					chboxPlynarenskaHodZobrBezLC.IsChecked = ParamTree.SystemData.Bit_PlynarenskaHodinaBezLC;
				}
				else
				{
					grdPlynarSPINTarif.Visibility = Visibility.Collapsed;
					chboxPlynarenskaHodZobrBezLC.Visibility = Visibility.Collapsed;
				}

				// Linear scan that selects the first item whose Tag converts to an int equal to
				// the stored value; for example, a Tag of "30" matches CasHlavnihoMenu 30. If
				// nothing matches, the previous selection stays.
				for (int i = 0; i < cboxHlavniRoletka.Items.Count; i++)
				{
					if (Convert.ToInt32(((ComboBoxItem)cboxHlavniRoletka.Items[i]).Tag) == ParamTree.SystemData.CasHlavnihoMenu)
					{
						cboxHlavniRoletka.SelectedIndex = i;
						break;
					}
				}
				for (int i = 0; i < cboxIRCas.Items.Count; i++)
				{
					if (Convert.ToInt32(((ComboBoxItem)cboxIRCas.Items[i]).Tag) == ParamTree.SystemData.CasIRHlavice)
					{
						cboxIRCas.SelectedIndex = i;
						break;
					}
				}
				for (int i = 0; i < cbPrepinac.Items.Count; i++)
				{
					// Each item's Tag must be a boxed PREPINAC value, because unboxing any other
					// type throws.
					if ((PREPINAC)((ComboBoxItem)cbPrepinac.Items[i]).Tag == ParamTree.SystemData.Bit_VyznamPrepinace)
					{
						cbPrepinac.SelectedIndex = i;
						break;
					}
				}
				// The status-binding combo is refilled from the bindings that CreateBindingList
				// builds with argument 0 for SystemData, before a selection is made.
				host.FillComboBox(cbVazbyStatusu, CommonParam.Dict_Vazby(CreateBindingList(0, ParamTree.SystemData)));
				// With Umi_RolovatDisplay, the first pass picks index 1 or 0 from
				// Bit_RolovatDisplay and leaves the loop; without it, SelectAddressTypeIfFound
				// runs once per item with the same arguments. An empty combo runs neither.
				for (int i = 0; i < cbVazbyStatusu.Items.Count; i++)
				{
					if (ParamTree.SystemData.Umi_RolovatDisplay)
					{
						cbVazbyStatusu.SelectedIndex = ParamTree.SystemData.Bit_RolovatDisplay ? 1 : 0;
						break;
					}
					else
						SelectAddressTypeIfFound(cbVazbyStatusu, ParamTree.SystemData.AdresaBituChybaSite);
				}
				UpdateSchemaSection();
				grdRozsireneZobr.Visibility = Visibility.Collapsed;
				// Extended display needs both jeVerzePcKlient_17_0 and a firmware iVerzeSW of at
				// least 1.16; for example, 1.15 keeps the grid collapsed.
				if (jeVerzePcKlient_17_0 == true && ParamTree.ConstParam.iVerzeSW >= 1.16)
				{
					cboxRozsireneZobrazeni.ToolTip = host.CreateWarningPanel(CommonCore.Properties.Resources.sNapovedaRozsireneZobrazeni);
					grdRozsireneZobr.Visibility = Visibility.Visible;
					ccBoxRozsireneZobrazeni.IsChecked = ParamTree.SystemData.Bit1_RozsireneHlavniZobrazeni;
				}

				// grdUSUprava is collapsed again and shown under the same capability, and this
				// time ccBoxUSUprava is also filled and its editability is taken from
				// IsSingleButtonEditable.
				grdUSUprava.Visibility = Visibility.Collapsed;
				if (ParamTree.ConstParam.UmiUpravyUS_JednoTlacitko)
				{
					grdUSUprava.Visibility = Visibility.Visible;
					ccBoxUSUprava.IsChecked = ParamTree.SystemData.Bit1_OvladaniJednimTlacitkem;
					ccBoxUSUprava.IsEnabled = IsSingleButtonEditable();
				}

				// Umi_ELCOR3 controls the power-supply grid in both directions, but
				// grdInterniModem below is only ever made visible by this method.
				if(ParamTree.SystemData.Umi_ELCOR3)
					grdPlNapajeni.Visibility = Visibility.Visible;
				else
					grdPlNapajeni.Visibility = Visibility.Collapsed;
                UpdateInfoText();
				if (ParamTree.SystemData.Umi_ELCOR3)
				{
                    grdInterniModem.Visibility = Visibility.Visible;
                }
			}
		}
	}
}
