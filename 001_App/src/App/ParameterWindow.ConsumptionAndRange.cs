/*
 * Handles part of ParameterWindow. It writes the period and consumption radio choices into the
 * current object held in currentObject, runs the analog range dialog and
 * then refreshes the panels, picks the port list mode for each device type, fills combo boxes and
 * decides when the checkbox WiegandDirectionCheck may be enabled. Every method reads that same
 * current object or ParamTree. Results are written onto controls as side effects, not returned.
 */
using CommonCore;
using static Telves.Comms.Core.Enums;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using static Telves.Comms.Core.DataFabric.PARAM;


namespace App
{
	/// <summary>
	/// Okno pro nastavení Citaču
	/// </summary>
	public sealed partial class ParameterWindow : Window
	{
		/// <summary>
		/// Uloží změnu volby období a spotřeby podle zaškrtnutého přepínače
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnConsumptionRadioChecked(object sender, RoutedEventArgs e)
		{
			// Only a radio that holds focus writes back, so IsChecked changes made while it is
			// unfocused leave the data untouched.
			if (((RadioButton) sender).IsFocused)
			{
				// Types not listed here are ignored, and each case casts the current object to the
				// data class that type uses, so the two groups set different enum members.
				switch (currentObject.Typ)
				{
					case TYP.TYP_STAT_PRUTOK:
					case TYP.TYP_STAT_IMPULZY:
					{
						// uložit změny

						if (sender == DayRadio || sender == DailyRadio)
						{
							// Convert.ToBoolean turns a null IsChecked into false, so an
							// indeterminate radio writes nothing.
							if (Convert.ToBoolean(DayRadio.IsChecked))
								((ANALOGTIMESTATDATA) currentObject).HodDenSpotreba = HodDenSpotreba.DEN;
							if (Convert.ToBoolean(DailyRadio.IsChecked))
								((ANALOGTIMESTATDATA) currentObject).HodDenSpotreba = HodDenSpotreba.HODINA;
						}

						break;
					}
					case TYP.TYP_STAT_TEPLOTA:
					case TYP.TYP_STAT_POLOHA:
					{
						if (sender == DayRadio || sender == DailyRadio)
						{
							if (Convert.ToBoolean(DayRadio.IsChecked))
								((CITACSTATDATA) currentObject).HodDenSpotreba = HodDenSpotreba.DEN_STAT_ROVNA;
							// Choosing this radio also clears Bit_ArchivDenni.
							if (Convert.ToBoolean(DailyRadio.IsChecked))
							{
								((CITACSTATDATA) currentObject).HodDenSpotreba = HodDenSpotreba.HODNOTA;
								((CITACSTATDATA) currentObject).Bit_ArchivDenni = false;
							}
						}

						// The consumption group is handled separately from the period group, so a
						// click in one never rewrites the other's field.
						if (sender == ConsumptionRadioSum || sender == ConsumptionRadioPeak || sender == ConsumptionRadioOff)
						{
							if (Convert.ToBoolean(ConsumptionRadioSum.IsChecked))
								((CITACSTATDATA) currentObject).Spotreba = Spotreba.HODINOVA;
							if (Convert.ToBoolean(ConsumptionRadioPeak.IsChecked))
								((CITACSTATDATA) currentObject).Spotreba = Spotreba.DENNI;
							if (Convert.ToBoolean(ConsumptionRadioOff.IsChecked))
								((CITACSTATDATA) currentObject).Spotreba = Spotreba.AKTUALNI;
						}

						break;
					}
				}
			}
		}

		/// <summary>
		/// Otevře dialog pro nastavení rozsahu analogového vstupu
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnAnalogRangeClick(object sender, RoutedEventArgs e)
		{
			// The dialog gets the current object cast to ANALOGDATA, which throws
			// InvalidCastException for another class (and the dialog fails on none): the plain view
			// shows this button for every object, so without an analog one the click does nothing.
			if (!(currentObject is ANALOGDATA))
				return;
			AnalogRangeDialog dialog = new AnalogRangeDialog(host, (ANALOGDATA) currentObject);

			// ShowDialog returns a nullable bool, so both false and null skip the refresh.
			if (dialog.ShowDialog() == true)
			{
				// když se změnil typ zařízení a otevřeli jsme dialogové okno pro Geo čidlo
				if (host.Device == DisplayMode.Cancel.AKTUALIZACE && DetailsExpander.IsExpanded)
				{
					SectionButton_Click(selection.SelectedObject, e);
				}
				else
				{
					// zpracování do určovaný veličin
					ParamTree.PrepisDoOdvozeneVeliciny(currentObject, false);
					
					// Derived quantities are rewritten first, so the panel choice and
					// LoadAnalogData both work on the updated object.
					if (Telves.Comms.Core.Enums.In<TYP>(currentObject.Typ, TYP.TYP_CITAC_PRUTOK, TYP.TYP_VYP_PRUTOK))
						ShowAdvancedPanels();
					else
						ShowSummaryPanels();

					LoadAnalogData((ANALOGDATA) currentObject);
				}
			}
		}

		/// <summary>
		///  Načte data do oknaCitač
		/// </summary>
		/// <param name="device"></param>
		internal void RefreshControlStates(ZARIZENIDATA device)
		{
			// Device types with no case leave the port list and controls unchanged.
			switch (device.Typ)
			{
				case TYP.TYP_CITAC_IMPULZY:
				case TYP.TYP_SERIOVY_IMPULZY:
				{
					// The first argument passed to RefreshPortList differs between cases, for
					// example true here and false for TYP_VYP_IMPULZY, while the mode picks
					// PRUTOK, IMPULZY or GEO.
					RefreshPortList(true, DisplayMode.ConnectionType.PRUTOK, device);

					// pokud je analogový citač typu Průtok pak se počítá i geo 
					if (host.IsTypeCode134(ParamTree))
						((ComboBoxItem) ModeComboBox.Items[1]).IsEnabled = false;
					break;
				}
				case TYP.TYP_VYP_IMPULZY:
				case TYP.TYP_SERIOVY_NEZNA:
				case TYP.TYP_VIN_DROJE:
				case TYP.TYP_BATOS2_N_GALCOM:
				{
					RefreshPortList(false, DisplayMode.ConnectionType.IMPULZY, device);
					break;
				}
				case TYP.TYP_CITAC_TEPLOTA:case TYP.TYP_CITAC_POLOHA:case TYP.TYP_SERIOVY_PRUTOK:
				{
					RefreshPortList(true, DisplayMode.ConnectionType.GEO, device);
					break;
				}
				// The counted checkbox shows the inverse of Bit_Nepocitat: a false bit checks it.
				case TYP.TYP_VSTUP_KOMBI:
				{
					// pokud to je Vstup Kombi
					if (device.Typ == TYP.TYP_VSTUP_KOMBI)
					{
						RefreshPortList(false, DisplayMode.ConnectionType.IMPULZY, device);
					}

					// Nepočítat 
					if (!device.Bit_Nepocitat)
						CountedCheck.IsChecked = true;
					else
						CountedCheck.IsChecked = false;
					
					OnWiegandSmeruChanged();
					break;
				}
				case TYP.TYP_CITAC_TLAK:case TYP.TYP_PULZ_LORA:
				{
					RefreshPortList(true, DisplayMode.ConnectionType.IMPULZY, device);
					break;
				}
				case TYP.TYP_PULZ_NB:
				{
					RefreshPortList(true, DisplayMode.ConnectionType.PRUTOK, device);
					break;
				}
			}
		}

		/// <summary>
		/// Naplní combobox položkami seznamu
		/// </summary>
		/// <param name="comboBox"></param>
		/// <param name="list"></param>
		internal void FillComboBox(ComboBox comboBox, ListStructure list)
		{
			// Existing items are dropped first, so an empty list leaves an empty combo box.
			comboBox.Items.Clear();

			for (int index = 0; index < list.Items.Count; index++)
			{
				ComboBoxItem item = new ComboBoxItem();

				// A non-null Tag must be an OBJEKTCISLODATA, or the cast throws; its display name
				// becomes the content and the Tag is kept. Entries without a Tag show their Text
				// and get a null Tag.
				if (list.Items[index].Tag != null)
				{
					item.Content = CommonParam.dejNazevOznaceni((OBJEKTCISLODATA) list.Items[index].Tag);
					item.Tag = list.Items[index].Tag;
				}
				else
				{
					item.Content = list.Items[index].Text;
					item.Tag = null;
				}

				comboBox.Items.Add(item);
			}
		}

		/// <summary>
		/// Metoda upraví nastavení zda lze zaškrknout checkbox na základě obsazení vstupu dodatečným polem pole "nepočítat"
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
		internal bool UpdateCounterUnits(CITACDATA input)
		{
			bool isChecked;

			// The label is cleared first, so only the TYP_BATERIE and GPS/modem cases leave a
			// message in it.
			StatusLabel2.Content = string.Empty;

			// In every case a checkbox that is already checked stays enabled, because isChecked is
			// ORed ahead of the conditions, and && binds tighter than ||.
			switch (((OBJEKTDATA) input).Parent.Typ)
			{
				case TYP.TYP_BATOS2_N_GALCOM:
				{
					isChecked = WiegandDirectionCheck.IsChecked == true;

					// From input 2 upward the partner is input Vstup + 3 and Vstup must be below
					// 5. For example, input 2 checks input 5 and also needs PocetImpSmer above 2.
					if (((VELICINADATA) input).Vstup >= 2)
					{
						WiegandDirectionCheck.IsEnabled = isChecked || ParamTree.VstupVyhovuje((byte) (((VELICINADATA) input).Vstup + 3), ((OBJEKTDATA) input).Typ,
																																														   ((ZARIZENIDATA) ((OBJEKTDATA) input).Parent).Typ) &&
																							 ((VELICINADATA) input).Vstup < 5 && ((VELICINADATA) input).Vstup < ((ZARIZENIDATA) ((OBJEKTDATA) input).Parent).AttribZarizeni.PocetImpSmer;
					}
					else
					{
						// Below input 2 only even inputs qualify, with the next input as partner:
						// input 0 checks input 1, and input 1 stays disabled unless already
						// checked.
						WiegandDirectionCheck.IsEnabled = isChecked || ParamTree.VstupVyhovuje((byte) (((VELICINADATA) input).Vstup + 1), ((OBJEKTDATA) input).Typ,
																																														   ((ZARIZENIDATA) ((OBJEKTDATA) input).Parent).Typ) &&
																							 ((VELICINADATA) input).Vstup % 2 == 0 && ((VELICINADATA) input).Vstup < ((ZARIZENIDATA) ((OBJEKTDATA) input).Parent).AttribZarizeni.PocetImpSmer;
					}
					break;
				}
					 
				case TYP.TYP_BATERIE:
				{
					isChecked = WiegandDirectionCheck.IsChecked == true;

					// The partner is input Vstup + 2, and only inputs 0 and 1 below PocetImpSmer
					// qualify, so input 1 checks input 3.
					WiegandDirectionCheck.IsEnabled = isChecked || (ParamTree.VstupVyhovuje((byte) (((VELICINADATA) input).Vstup + 2), ((OBJEKTDATA) input).Typ,
																																													 ((ZARIZENIDATA) ((OBJEKTDATA) input).Parent).Typ) && ((CITACDATA) input).Vstup < 2 &&
																						 ((CITACDATA) input).Vstup < ((ZARIZENIDATA) ((OBJEKTDATA) input).Parent).AttribZarizeni.PocetImpSmer);

					StatusLabel2.Content = StringTable.dje_zR4969SHZ_ejd(-434644286);
					break;
				}
				case TYP.TYP_POLOHA_GPS:
				case TYP.TYP_POLOHA_MODEM:
				{

					isChecked = WiegandDirectionCheck.IsChecked == true;

					// Only input 0 qualifies, paired with input 3, and PocetImpSmer must be at
					// least 1.
					WiegandDirectionCheck.IsEnabled = isChecked || ParamTree.VstupVyhovuje((byte) (((CITACDATA) input).Vstup + 3), ((OBJEKTDATA) input).Typ,
																																													 ((ZARIZENIDATA) ((OBJEKTDATA) input).Parent).Typ) && ((CITACDATA) input).Vstup < 1 &&
																						 ((CITACDATA) input).Vstup < ((ZARIZENIDATA) ((OBJEKTDATA) input).Parent).AttribZarizeni.PocetImpSmer;

					StatusLabel2.Content = StringTable.dje_zR4969SHZ_ejd(-434644226);
					break;
				}
				default:
				{
					isChecked = WiegandDirectionCheck.IsChecked == true;
					// The next input counts as a partner when VstupVyhovuje accepts it or when its
					// CITAC or PRUTOK occupancy is above zero. The input must also be even and
					// below twice PocetImpSmer: with PocetImpSmer 2, input 2 checks input 3 and 2
					// < 4 holds.
					WiegandDirectionCheck.IsEnabled = isChecked || (ParamTree.VstupVyhovuje((byte) (((VELICINADATA) input).Vstup + 1), ((OBJEKTDATA) input).Typ,
																																													 ((ZARIZENIDATA) ((OBJEKTDATA) input).Parent).Typ) || ParamTree.Obsazeni.VstupuCITAC[((VELICINADATA) input).Vstup + 1] > 0  ||  ParamTree.Obsazeni.VstupuPRUTOK[((VELICINADATA) input).Vstup + 1] > 0) &&
																						 ((CITACDATA) input).Vstup % 2 == 0 &&
																						 ((CITACDATA) input).Vstup < ((ZARIZENIDATA) ((OBJEKTDATA) input).Parent).AttribZarizeni.PocetImpSmer * 2;
					break;
				}
			}
			
			// The return value is false in every case; the outcome is left on the checkbox's
			// IsEnabled.
			return false;
		}
	}
}
