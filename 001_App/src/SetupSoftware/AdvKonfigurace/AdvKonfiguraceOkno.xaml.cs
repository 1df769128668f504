/*
 * Copies what the user types into this dialog's text boxes into the data object being edited
 * (aktualniData), into the shared system settings (strom.SystemData) or into the computed quantity
 * (vypoctenaVelicina). The single handler compares the sender with each known box and runs the
 * matching branch. Numeric text is checked with pomocnik.TextNaHodnotu before storing, and some
 * values are converted by the unit offset and digit tables in PARAM.KONST. After storing, some
 * branches call follow-up methods such as PrepocitejSlozeni, ObnovZobrazeni, ObnovStrom,
 * AktualizujCitac and AktualizujAdresu. Most branches run only for the focused box, so text the
 * program writes into other boxes is not written back.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace SetupSoftware.AdvKonfigurace
{
	/// <summary>
	/// AdvKonfiguraceOkno.xaml - logika pro jednotlivá dialogová okna nastavení parametrů
	/// </summary>
	public sealed partial class AdvKonfiguraceOkno : Window
	{

		#region funkce které zapisují textbox napsaný v popředí

		/// <summary>
		/// Událost, která při editaci editačního boxu uloží nově zadané hodnoty do patřičných datových položek
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        internal void EditacniBox_TextChanged(System.Object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
			// Every branch runs inside this try, so an exception from a cast, a parse or a
			// follow-up call goes to the catch below and is shown to the user instead of leaving
			// the event handler.
			try
			{
				//inicializace pro nekonzistentni hodnotu textboxu odvozene veliciny - test zda doslo ke zmene z programu nebo uzivatelem
				if (((TextBox)sender).IsFocused)
				{
					//je zdroj od uzivatele
					zmenaUzivatelem=true;
				
					//corektur je delsi protoze text editovat z textboxu muzou uzivatel i program
					if (sender == txtJednotky)
					{
						if ((((OBJEKTDATA)aktualniData)is CITACDATA) && (txtJednotky.Text!=string.Empty))
						{
							((CITACDATA)aktualniData).Jednotky = txtJednotky.Text;
							//pak se da dohledat odvozena veliciny a upravi se
							PARAM.PrepisDoOdvozeneVeliciny(strom, ((OBJEKTDATA)aktualniData).OwnerTreeNodeStructure, true);

							// Unit-dependent labels are rebuilt from the typed text. For example,
							// units "m3" give the label "Výstup pulzní  [ m3 / puls ]".
							lblVystupPulzni.Content = @"Výstup pulzní  [ " + txtJednotky.Text + @" / puls ]";
							lblVystupOpakovaci.Content = @"Výstup opakovací [ " + txtJednotky.Text + @" / opakování ]";
							// The volume unit comes from JednotkyObjemu for the counter data, not
							// from the typed text. The digit label then reuses the same content.
							lblObjem.Content = @"Objem [" + JednotkyObjemu((CITACDATA)aktualniData) + @"]";
							lblObjemDigit.Content = lblObjem.Content;

							// The counter display is refreshed only after the units and labels are
							// set, so it reflects the new units.
							AktualizujCitac((CITACDATA)aktualniData);
						}

						// Pulse outputs store units and update the derived quantity, but no labels
						// are changed here.
						if ((((OBJEKTDATA)aktualniData)is IMPVYSTUPDATA) && (txtJednotky.Text!=string.Empty))
						{
							((IMPVYSTUPDATA)aktualniData).Jednotky = txtJednotky.Text;

							//pak se da dohledat odvozena veliciny a upravi se
							PARAM.PrepisDoOdvozeneVeliciny(strom, ((OBJEKTDATA)aktualniData).OwnerTreeNodeStructure, true);
						}

						if ((((OBJEKTDATA)aktualniData) is PRUTOKDATA) && (txtJednotky.Text!=string.Empty))
						{
							((PRUTOKDATA)aktualniData).Jednotky = txtJednotky.Text;

							//pak se da dohledat odvozena veliciny a upravi se
							PARAM.PrepisDoOdvozeneVeliciny(strom, ((OBJEKTDATA)aktualniData).OwnerTreeNodeStructure, true);
						}
					}



				// The digit and its reciprocal are kept as a pair. Typing 4 here stores
				// DigitZakladni = 4 and writes 0.25 into txtDigitPrevraceny. Because that box is
				// not focused, its own TextChanged stores nothing.
				if (sender == txtDigit)
				{
					// TextNaHodnotu is called again for each use, so the box text is parsed afresh
					// each time rather than kept in a local value.
					if ((txtDigit.Text != string.Empty)
					//korektni obsah
					&& (!pomocnik.TextNaHodnotu(txtDigit, StringToValue.datovytyp.asiDouble).HasError))
					{
						((CITACDATA)aktualniData).DigitZakladni = (double)pomocnik.TextNaHodnotu(txtDigit, StringToValue.datovytyp.asiDouble).Value;
						// With double arithmetic, a zero entry gives an infinite reciprocal rather
						// than an exception.
						txtDigitPrevraceny.Text = (1 / (double)pomocnik.TextNaHodnotu(txtDigit, StringToValue.datovytyp.asiDouble).Value).ToString();
						ZobrazDigit((double)pomocnik.TextNaHodnotu(txtDigit, StringToValue.datovytyp.asiDouble).Value);
					}
				}

				// This is the reverse direction of the pair. Typing 0.25 stores DigitZakladni = 1
				// / 0.25 = 4 and writes 4 into txtDigit.
				if (sender == txtDigitPrevraceny)
				{
					if ((txtDigitPrevraceny.Text != string.Empty)
					//korektni obsah
					&& (!pomocnik.TextNaHodnotu(txtDigitPrevraceny, StringToValue.datovytyp.asiDouble).HasError))
					{
						((CITACDATA)aktualniData).DigitZakladni = 1 / (double)pomocnik.TextNaHodnotu(txtDigitPrevraceny, StringToValue.datovytyp.asiDouble).Value;
						txtDigit.Text = (1 / (double)pomocnik.TextNaHodnotu(txtDigitPrevraceny, StringToValue.datovytyp.asiDouble).Value).ToString();
						// This reads txtDigit after the previous line has rewritten it, so
						// ZobrazDigit gets the base digit (4 in the example) and not the typed
						// reciprocal.
						ZobrazDigit((double)pomocnik.TextNaHodnotu(txtDigit, StringToValue.datovytyp.asiDouble).Value);
					}
				}

				// The float parse is tested before the empty-text test. A value is stored only
				// when the current object is flow data.
				if (sender == txtDigitPrutok && !pomocnik.TextNaHodnotu(txtDigitPrutok, StringToValue.datovytyp.asiFloat).HasError)
				{
					if (txtDigitPrutok.Text != string.Empty)
					{
						if (aktualniData is PRUTOKDATA)
						{
							((PRUTOKDATA)aktualniData).DigitZakladni = (float)pomocnik.TextNaHodnotu(txtDigitPrutok, StringToValue.datovytyp.asiFloat).Value;
						}
					}
				}

				// An empty serial number is never stored, so clearing the box keeps the previous
				// value.
				if (sender == txtVyrobniCislo)
				{
					if (txtVyrobniCislo.Text != string.Empty)
					{
						((CITACDATA)aktualniData).VyrobniCisloPlynomeru = txtVyrobniCislo.Text;
					}
				}

				if (sender == txtMaxPrutok)
				{
					if ((txtMaxPrutok.Text != string.Empty)
						//korektni obsah
						&& (!pomocnik.TextNaHodnotu(txtMaxPrutok, StringToValue.datovytyp.asiFloat).HasError))
					{
						((CITACDATA)aktualniData).MaxPrutok = (float)pomocnik.TextNaHodnotu(txtMaxPrutok, StringToValue.datovytyp.asiFloat).Value;
					}
				}

				if (sender == txtMinPrutok)
				{
					if ((txtMinPrutok.Text != string.Empty)
						//korektni obsah
						&& (!pomocnik.TextNaHodnotu(txtMinPrutok, StringToValue.datovytyp.asiFloat).HasError))
					{
						((CITACDATA)aktualniData).MinPrutok = (float)pomocnik.TextNaHodnotu(txtMinPrutok, StringToValue.datovytyp.asiFloat).Value;
					}
				}

				// Text is parsed as an unsigned 16-bit value, so only entries TextNaHodnotu
				// accepts for that type reach CasRozbehDobeh.
				if (sender == txtCasRozbehDobeh)
				{
					if ((txtCasRozbehDobeh.Text != string.Empty)
						//korektni obsah
						&& (!pomocnik.TextNaHodnotu(txtCasRozbehDobeh, StringToValue.datovytyp.asiUshort).HasError))
					{
						((CITACDATA)aktualniData).CasRozbehDobeh = (ushort)pomocnik.TextNaHodnotu(txtCasRozbehDobeh, StringToValue.datovytyp.asiUshort).Value;
					}
				}

				#region kofigurace - nastavení koeficientu přepočtu

				// The replacement pressure is stored in protocol units. The unit index comes from
				// the analog input attached to the selected combo item, or from the system default
				// pressure unit when that item's Tag is null. Example: with an offset of 2 and a
				// digit of 0.5 for that unit, typing 10 stores (10 - 2) / 0.5 = 16.
				if (sender == txtNahradniTlak)
				{
					if ((txtNahradniTlak.Text != string.Empty)
					  //korektni obsah
					  && (!pomocnik.TextNaHodnotu(txtNahradniTlak, StringToValue.datovytyp.asiDouble).HasError))
					{
						//na ucel skriptu analyzuj jednotky od zapojeneho analogu
						byte jed = 0;
						ANALOGDATA analog = null;
						// The Tag of a combo item holds the attached ANALOGDATA. A null Tag means
						// no analog input is wired, and null is then passed to
						// AdresaDatTlaku.Update.
						if (((ComboBoxItem)cmbAdresaTlaku.SelectedItem).Tag != null)
						{
							jed = ((ANALOGDATA)((ComboBoxItem)cmbAdresaTlaku.SelectedItem).Tag).TypJednotky;
							analog = (ANALOGDATA)((ComboBoxItem)cmbAdresaTlaku.SelectedItem).Tag;
						}
						else
						{
							jed = strom.SystemData.TypTlakDefaultJednotka;
							analog = null;
						}

						 //zobrazime ciselne hodnoty (a tedy prevadime) na hodnoty protokolu tj. float
						double cislo = ((double)pomocnik.TextNaHodnotu(txtNahradniTlak, StringToValue.datovytyp.asiDouble).Value - PARAM.KONST.OffsetJednotek[jed]) / PARAM.KONST.DigitJednotek[jed];
						// The double is formatted as text and parsed back by Convert.ToSingle,
						// both with the current culture.
						string text = cislo.ToString();

						//a ulozime je
						((KOEFPREPDATA)aktualniData).AdresaDatTlaku.Update(analog);
						((KOEFPREPDATA)aktualniData).NahradniTlak = Convert.ToSingle(text);
					}
				}

				// This branch is the temperature counterpart of the pressure branch, using
				// cmbAdresaTeploty and the system default temperature unit.
				if (sender == txtNahradniTeplota)
				{
					if ((txtNahradniTeplota.Text != string.Empty)
					  //korektni obsah
					  && (!pomocnik.TextNaHodnotu(txtNahradniTeplota, StringToValue.datovytyp.asiDouble).HasError))
					{
						//na ucel skriptu analyzuj jednotky od zapojeneho analogu
						byte jed = 0;
						ANALOGDATA analog = null;
						if (((ComboBoxItem)cmbAdresaTeploty.SelectedItem).Tag != null)
						{
							jed = ((ANALOGDATA)((ComboBoxItem)cmbAdresaTeploty.SelectedItem).Tag).TypJednotky;
							analog = (ANALOGDATA)((ComboBoxItem)cmbAdresaTeploty.SelectedItem).Tag;
						}
						else
						{
							jed = strom.SystemData.TypTeplotaDefaultJednotka;
							analog = null;
						}

						//zobrazime ciselne hodnoty (a tedy prevadime) na hodnoty protokolu tj. float
						double cislo = ((double)pomocnik.TextNaHodnotu(txtNahradniTeplota, StringToValue.datovytyp.asiDouble).Value - PARAM.KONST.OffsetJednotek[jed]) / PARAM.KONST.DigitJednotek[jed];
						string text = cislo.ToString();

						((KOEFPREPDATA)aktualniData).AdresaDatTeploty.Update(analog);
						((KOEFPREPDATA)aktualniData).NahradniTeplota = Convert.ToSingle(text);
					}
				}

				// Compressibility is stored as typed, with no unit conversion.
				if (sender == txtNahradniKompresibilita)
				{
					if ((txtNahradniKompresibilita.Text != string.Empty)
						//korektni obsah
						&& (!pomocnik.TextNaHodnotu(txtNahradniKompresibilita, StringToValue.datovytyp.asiFloat).HasError))
					{
						((KOEFPREPDATA)aktualniData).NahradniKompresibilita = (float)pomocnik.TextNaHodnotu(txtNahradniKompresibilita, StringToValue.datovytyp.asiFloat).Value;
					}
				}

				// The modem strings below are stored with no empty-text test, so clearing a box
				// stores an empty string.
				if (sender == txtPIN)
				{
					((MODEMDATA)aktualniData).PIN = txtPIN.Text;
				}

				if (sender == txtHeslo)
				{
					((MODEMDATA)aktualniData).Heslo = txtHeslo.Text;
				}

				if (sender == txtUzivatelskeJmeno)
				{
					((MODEMDATA)aktualniData).UzivatelskeJmeno = txtUzivatelskeJmeno.Text;
				}

				// The stored value is whatever UpravSpecialInicializaci returns for the text. The
				// box itself keeps the raw text.
				if (sender == txtSpecialInicializace)
				{
					((MODEMDATA)aktualniData).SpecialInicializace = UpravSpecialInicializaci(txtSpecialInicializace.Text);
				}

				if (sender == txtModemInicializace)
				{
					((MODEMDATA)aktualniData).ModemInicializace = txtModemInicializace.Text;
				}

				// Likewise, the dial string is passed through UpravVytoceni before it is stored.
				if (sender == txtModemVytoceni)
				{
					((MODEMDATA)aktualniData).ModemVytoceni = UpravVytoceni(txtModemVytoceni.Text);
				}

				if (sender == txtModemZaveseni)
				{
					((MODEMDATA)aktualniData).ModemZaveseni = txtModemZaveseni.Text;
				}

				if (sender == txtPrikazovyRezim)
				{
					((MODEMDATA)aktualniData).ModemPrikazovyRezim = txtPrikazovyRezim.Text;
				}

				if (sender == txtCisloSIM)
				{
					((MODEMDATA)aktualniData).ModemCisloSIM = txtCisloSIM.Text;
				}

				if (sender == txtCislaSMS)
				{
					((MODEMDATA)aktualniData).CislaSMS = txtCislaSMS.Text;
				}

				// One box feeds two fields: the whole text becomes the alarm address, and
				// TextNaPORT takes the port from that same text.
				if (sender == txtIPAdresaAlarm)
				{
					((MODEMDATA)aktualniData).IPAdresaAlarm = txtIPAdresaAlarm.Text;
					((MODEMDATA)aktualniData).SWPortAlarm= TextNaPORT(txtIPAdresaAlarm.Text);
				}

				if (sender == txtIPAdresaRegistrace)
				{
					((MODEMDATA)aktualniData).IPAdresaRegistrace = txtIPAdresaRegistrace.Text;
					((MODEMDATA)aktualniData).SWPortRegistrace = TextNaPORT(txtIPAdresaRegistrace.Text);
				}

				// The QDT, BS and LWM2M endpoints of the client data each take their address and
				// port from a single box, in the same way.
				if (sender == txtIPAdresaQDT)
				{
					((DAESUNGKLIENTDATA)aktualniData).IPAdresaQDT = txtIPAdresaQDT.Text;
					((DAESUNGKLIENTDATA)aktualniData).IPPortQDT = TextNaPORT(txtIPAdresaQDT.Text);
				}

				if (sender == txtIPAdresaBS)
				{
					((DAESUNGKLIENTDATA)aktualniData).IPAdresaBS = txtIPAdresaBS.Text;
					((DAESUNGKLIENTDATA)aktualniData).IPPortBS = TextNaPORT(txtIPAdresaBS.Text);
				}

				if (sender == txtIPAdresaLWM2M)
				{
					((DAESUNGKLIENTDATA)aktualniData).IPAdresaLWM2M = txtIPAdresaLWM2M.Text;
					((DAESUNGKLIENTDATA)aktualniData).IPPortLWM2M = TextNaPORT(txtIPAdresaLWM2M.Text);
				}

				if (sender == txtIPAdresaPing)
				{
					((MODEMDATA)aktualniData).IPAdresaPing = txtIPAdresaPing.Text;
				}

				// No empty-text test is made here. An entry is stored only when it parses as an
				// unsigned 16-bit value.
				if (sender == txtListeningPort)
				{
					if ((!pomocnik.TextNaHodnotu(txtListeningPort, StringToValue.datovytyp.asiUshort).HasError))
					{
						((MODEMDATA)aktualniData).ListeningPort = (ushort)pomocnik.TextNaHodnotu(txtListeningPort, StringToValue.datovytyp.asiUshort).Value;
					}
				}

				// Barometric pressure, height and calorific value are converted into protocol
				// units through the system default unit of each quantity, using the same
				// offset-and-digit formula as the replacement pressure.
				if (sender == txtBarometrickyTlak)
				{
					if (!pomocnik.TextNaHodnotu(txtBarometrickyTlak, StringToValue.datovytyp.asiFloat).HasError)
					{
						strom.SystemData.BarometrickyTlak = Convert.ToSingle(((float)pomocnik.TextNaHodnotu(txtBarometrickyTlak, StringToValue.datovytyp.asiFloat).Value - PARAM.KONST.OffsetJednotek[strom.SystemData.TypTlakDefaultJednotka]) / PARAM.KONST.DigitJednotek[strom.SystemData.TypTlakDefaultJednotka]);
					}
				}

				if (sender == txtVyska)
				{
					if (!pomocnik.TextNaHodnotu(txtVyska, StringToValue.datovytyp.asiFloat).HasError)
					{
						strom.SystemData.Vyska = Convert.ToSingle(((float)pomocnik.TextNaHodnotu(txtVyska, StringToValue.datovytyp.asiFloat).Value - PARAM.KONST.OffsetJednotek[strom.SystemData.TypVyskaDefaultJednotka]) / PARAM.KONST.DigitJednotek[strom.SystemData.TypVyskaDefaultJednotka]);
					}
				}

				if (sender == txtSpalneTeplo)
				{
					if (!pomocnik.TextNaHodnotu(txtSpalneTeplo, StringToValue.datovytyp.asiFloat).HasError)
					{
						strom.SystemData.SpalneTeplo = Convert.ToSingle(((float)pomocnik.TextNaHodnotu(txtSpalneTeplo, StringToValue.datovytyp.asiFloat).Value - PARAM.KONST.OffsetJednotek[strom.SystemData.TypSpalneTeploDefaultJednotka]) / PARAM.KONST.DigitJednotek[strom.SystemData.TypSpalneTeploDefaultJednotka]);
					}
				}

				// Density is stored as typed, with no unit table involved.
				if (sender == txtHustota)
				{
					if (!pomocnik.TextNaHodnotu(txtHustota, StringToValue.datovytyp.asiFloat).HasError)
					{
						strom.SystemData.Hutnota = Convert.ToSingle(((float)pomocnik.TextNaHodnotu(txtHustota, StringToValue.datovytyp.asiFloat).Value));
					}
				}

				// Each gas component below is stored in system data and then PrepocitejSlozeni is
				// called, so the composition is recalculated after every accepted keystroke in any
				// component box.
				if (sender == txtC1H4)
				{
					if (!pomocnik.TextNaHodnotu(txtC1H4, StringToValue.datovytyp.asiFloat).HasError)
					{
						strom.SystemData.C1H4 = (float)pomocnik.TextNaHodnotu(txtC1H4, StringToValue.datovytyp.asiFloat).Value;
						PrepocitejSlozeni();
					}
				}

				if (sender == txtN2H2)
				{
					if (!pomocnik.TextNaHodnotu(txtN2H2, StringToValue.datovytyp.asiFloat).HasError)
					{
						strom.SystemData.N2_H2 = (float)pomocnik.TextNaHodnotu(txtN2H2, StringToValue.datovytyp.asiFloat).Value;
						PrepocitejSlozeni();
					}
				}

				if (sender == txtCO2)
				{
					if (!pomocnik.TextNaHodnotu(txtCO2, StringToValue.datovytyp.asiFloat).HasError)
					{
						strom.SystemData.CO2 = (float)pomocnik.TextNaHodnotu(txtCO2, StringToValue.datovytyp.asiFloat).Value;
						PrepocitejSlozeni();
					}
				}

				if (sender == txtC2H6)
				{
					if (!pomocnik.TextNaHodnotu(txtC2H6, StringToValue.datovytyp.asiFloat).HasError)
					{
						strom.SystemData.C2H6 = (float)pomocnik.TextNaHodnotu(txtC2H6, StringToValue.datovytyp.asiFloat).Value;
						PrepocitejSlozeni();
					}
				}

				if (sender == txtC3H8)
				{
					if (!pomocnik.TextNaHodnotu(txtC3H8, StringToValue.datovytyp.asiFloat).HasError)
					{
						strom.SystemData.C3H8 = (float)pomocnik.TextNaHodnotu(txtC3H8, StringToValue.datovytyp.asiFloat).Value;
						PrepocitejSlozeni();
					}
				}

				if (sender == txtH2O)
				{
					if (!pomocnik.TextNaHodnotu(txtH2O, StringToValue.datovytyp.asiFloat).HasError)
					{
						strom.SystemData.H2O = (float)pomocnik.TextNaHodnotu(txtH2O, StringToValue.datovytyp.asiFloat).Value;
						PrepocitejSlozeni();
					}
				}

				if (sender == txtH2S)
				{
					if (!pomocnik.TextNaHodnotu(txtH2S, StringToValue.datovytyp.asiFloat).HasError)
					{
						strom.SystemData.H2S = (float)pomocnik.TextNaHodnotu(txtH2S, StringToValue.datovytyp.asiFloat).Value;
						PrepocitejSlozeni();
					}
				}

				if (sender == txtH2)
				{
					if (!pomocnik.TextNaHodnotu(txtH2, StringToValue.datovytyp.asiFloat).HasError)
					{
						strom.SystemData.H2 = (float)pomocnik.TextNaHodnotu(txtH2, StringToValue.datovytyp.asiFloat).Value;
						PrepocitejSlozeni();
					}
				}

				if (sender == txtCO)
				{
					if (!pomocnik.TextNaHodnotu(txtCO, StringToValue.datovytyp.asiFloat).HasError)
					{
						strom.SystemData.CO = (float)pomocnik.TextNaHodnotu(txtCO, StringToValue.datovytyp.asiFloat).Value;
						PrepocitejSlozeni();
					}
				}

				if (sender == txtO2)
				{
					if (!pomocnik.TextNaHodnotu(txtO2, StringToValue.datovytyp.asiFloat).HasError)
					{
						strom.SystemData.O2 = (float)pomocnik.TextNaHodnotu(txtO2, StringToValue.datovytyp.asiFloat).Value;
						PrepocitejSlozeni();
					}
				}

				if (sender == txtIC4H10)
				{
					if (!pomocnik.TextNaHodnotu(txtIC4H10, StringToValue.datovytyp.asiFloat).HasError)
					{
						strom.SystemData.iC4H10 = (float)pomocnik.TextNaHodnotu(txtIC4H10, StringToValue.datovytyp.asiFloat).Value;
						PrepocitejSlozeni();
					}
				}

				if (sender == txtNC4H10)
				{
					if (!pomocnik.TextNaHodnotu(txtNC4H10, StringToValue.datovytyp.asiFloat).HasError)
					{
						strom.SystemData.nC4H10 = (float)pomocnik.TextNaHodnotu(txtNC4H10, StringToValue.datovytyp.asiFloat).Value;
						PrepocitejSlozeni();
					}
				}

				if (sender == txtIC5H12)
				{
					if (!pomocnik.TextNaHodnotu(txtIC5H12, StringToValue.datovytyp.asiFloat).HasError)
					{
						strom.SystemData.iC5H12 = (float)pomocnik.TextNaHodnotu(txtIC5H12, StringToValue.datovytyp.asiFloat).Value;
						PrepocitejSlozeni();
					}
				}

				if (sender == txtNC5H12)
				{
					if (!pomocnik.TextNaHodnotu(txtNC5H12, StringToValue.datovytyp.asiFloat).HasError)
					{
						strom.SystemData.nC5H12 = (float)pomocnik.TextNaHodnotu(txtNC5H12, StringToValue.datovytyp.asiFloat).Value;
						PrepocitejSlozeni();
					}
				}

				if (sender == txtC6H14)
				{
					if (!pomocnik.TextNaHodnotu(txtC6H14, StringToValue.datovytyp.asiFloat).HasError)
					{
						strom.SystemData.C6H14 = (float)pomocnik.TextNaHodnotu(txtC6H14, StringToValue.datovytyp.asiFloat).Value;
						PrepocitejSlozeni();
					}
				}

				if (sender == txtC7H16)
				{
					if (!pomocnik.TextNaHodnotu(txtC7H16, StringToValue.datovytyp.asiFloat).HasError)
					{
						strom.SystemData.C7H16 = (float)pomocnik.TextNaHodnotu(txtC7H16, StringToValue.datovytyp.asiFloat).Value;
						PrepocitejSlozeni();
					}
				}

				if (sender == txtC8H18)
				{
					if (!pomocnik.TextNaHodnotu(txtC8H18, StringToValue.datovytyp.asiFloat).HasError)
					{
						strom.SystemData.C8H18 = (float)pomocnik.TextNaHodnotu(txtC8H18, StringToValue.datovytyp.asiFloat).Value;
						PrepocitejSlozeni();
					}
				}

				if (sender == txtC9H20)
				{
					if (!pomocnik.TextNaHodnotu(txtC9H20, StringToValue.datovytyp.asiFloat).HasError)
					{
						strom.SystemData.C9H20 = (float)pomocnik.TextNaHodnotu(txtC9H20, StringToValue.datovytyp.asiFloat).Value;
						PrepocitejSlozeni();
					}
				}

				if (sender == txtC10H22)
				{
					if (!pomocnik.TextNaHodnotu(txtC10H22, StringToValue.datovytyp.asiFloat).HasError)
					{
						strom.SystemData.C10H22 = (float)pomocnik.TextNaHodnotu(txtC10H22, StringToValue.datovytyp.asiFloat).Value;
						PrepocitejSlozeni();
					}
				}

				if (sender == txtHe)
				{
					if (!pomocnik.TextNaHodnotu(txtHe, StringToValue.datovytyp.asiFloat).HasError)
					{
						strom.SystemData.He = (float)pomocnik.TextNaHodnotu(txtHe, StringToValue.datovytyp.asiFloat).Value;
						PrepocitejSlozeni();
					}
				}

				if (sender == txtAr)
				{
					if (!pomocnik.TextNaHodnotu(txtAr, StringToValue.datovytyp.asiFloat).HasError)
					{
						strom.SystemData.Ar = (float)pomocnik.TextNaHodnotu(txtAr, StringToValue.datovytyp.asiFloat).Value;
						PrepocitejSlozeni();
					}
				}

				// The typed name is stored first, and then replaced by NazevStaniceJakoCesta,
				// which is derived from it. The result is written back so the box shows the stored
				// form.
				if (sender == txtNazevStanice)
				{
					if (txtNazevStanice.Text != string.Empty)
					{

						strom.SystemData.NazevStanice  = txtNazevStanice.Text;

						strom.SystemData.NazevStanice = strom.SystemData.NazevStaniceJakoCesta;
						txtNazevStanice.Text = strom.SystemData.NazevStanice;
					}
				}


				// PripravSetpoint is called before Hodnota is assigned.
				if (sender == txtSetpointHodnota)
				{
					if ((txtSetpointHodnota.Text != string.Empty)
						//korektni obsah
						&& (!pomocnik.TextNaHodnotu(txtSetpointHodnota, StringToValue.datovytyp.asiFloat).HasError))
					{
						PripravSetpoint();
						((SETPOINTDATA)aktualniData).Hodnota = (float)pomocnik.TextNaHodnotu(txtSetpointHodnota, StringToValue.datovytyp.asiFloat).Value;
					}

				}

				// Convert.ToByte on the parsed float rounds half to even, so 2.5 gives 2 and 3.5
				// gives 4. Values outside 0 to 255 throw and end in the catch.
				if (sender == txtSetpointCasTrvani)
				{
					if ((txtSetpointCasTrvani.Text != string.Empty)
						//korektni obsah
						&& (!pomocnik.TextNaHodnotu(txtSetpointCasTrvani, StringToValue.datovytyp.asiFloat).HasError))
					{
						((SETPOINTDATA)aktualniData).CasTrvani = Convert.ToByte((float)pomocnik.TextNaHodnotu(txtSetpointCasTrvani, StringToValue.datovytyp.asiFloat).Value);
					}

				}

				// An edit to either hour or minute sets the time. The hour text must be non-empty
				// and parse, and both parsed values must be non-null before NastavCas gets the
				// pair.
				if (sender == txtHodina || sender == txtMinuta)
				{
					if ((txtHodina.Text != string.Empty)
					&& (!pomocnik.TextNaHodnotu(txtHodina, StringToValue.datovytyp.asiDouble).HasError))
					{
						if ((pomocnik.TextNaHodnotu(txtHodina, StringToValue.datovytyp.asiDouble).Value != null) && (pomocnik.TextNaHodnotu(txtMinuta, StringToValue.datovytyp.asiDouble).Value != null))
						{
							NastavCas((double)pomocnik.TextNaHodnotu(txtHodina, StringToValue.datovytyp.asiDouble).Value, (double)pomocnik.TextNaHodnotu(txtMinuta, StringToValue.datovytyp.asiDouble).Value);
						}
					}
				}

				// A minute edit also passes the previous block, so NastavCas can run twice with
				// the same hour and minute.
				if (sender == txtMinuta)
				{
					if ((txtMinuta.Text != string.Empty)
					&& (!pomocnik.TextNaHodnotu(txtMinuta, StringToValue.datovytyp.asiDouble).HasError))
					{
						if ((pomocnik.TextNaHodnotu(txtHodina, StringToValue.datovytyp.asiDouble).Value != null) && (pomocnik.TextNaHodnotu(txtMinuta, StringToValue.datovytyp.asiDouble).Value != null))
						{
							NastavCas((double)pomocnik.TextNaHodnotu(txtHodina, StringToValue.datovytyp.asiDouble).Value, (double)pomocnik.TextNaHodnotu(txtMinuta, StringToValue.datovytyp.asiDouble).Value);
						}
					}
				}

				// The GMT offset is parsed as a signed byte, so only values TextNaHodnotu accepts
				// for that type are stored.
				if (sender == txtPosunGMT)
				{
					if ((txtPosunGMT.Text != string.Empty)
					//korektni obsah
					&& (!pomocnik.TextNaHodnotu(txtPosunGMT, StringToValue.datovytyp.asiSbyte).HasError))
					{
						strom.SystemData.PosunGMT = (sbyte)pomocnik.TextNaHodnotu(txtPosunGMT, StringToValue.datovytyp.asiSbyte).Value;
					}
				}

				// The reference pressure uses the default pressure unit. The reference temperature
				// and the minimum temperature limit below use the default temperature unit, all
				// with the offset-and-digit formula.
				if (sender == txtVztaznyTlak)
				{
					if ((txtVztaznyTlak.Text != string.Empty)
					//korektni obsah
					&& (!pomocnik.TextNaHodnotu(txtVztaznyTlak, StringToValue.datovytyp.asiFloat).HasError))
					{
						strom.SystemData.VztaznyTlak= Convert.ToSingle(((float)pomocnik.TextNaHodnotu(txtVztaznyTlak, StringToValue.datovytyp.asiFloat).Value - PARAM.KONST.OffsetJednotek[strom.SystemData.TypTlakDefaultJednotka]) / PARAM.KONST.DigitJednotek[strom.SystemData.TypTlakDefaultJednotka]);
					}
				}

				if (sender == txtVztaznaTeplota)
				{
					if ((txtVztaznaTeplota.Text != string.Empty)
					//korektni obsah
					&& (!pomocnik.TextNaHodnotu(txtVztaznaTeplota, StringToValue.datovytyp.asiFloat).HasError))
					{
						strom.SystemData.VztaznaTeplota = Convert.ToSingle(((float)pomocnik.TextNaHodnotu(txtVztaznaTeplota, StringToValue.datovytyp.asiFloat).Value - PARAM.KONST.OffsetJednotek[strom.SystemData.TypTeplotaDefaultJednotka]) / PARAM.KONST.DigitJednotek[strom.SystemData.TypTeplotaDefaultJednotka]);
					}
				}

				if (sender == txtMinMezTeploty)
				{
					if ((txtMinMezTeploty.Text != string.Empty)
					//korektni obsah
					&& (!pomocnik.TextNaHodnotu(txtMinMezTeploty, StringToValue.datovytyp.asiFloat).HasError))
					{
						strom.SystemData.MinMezTeploty = Convert.ToSingle(((float)pomocnik.TextNaHodnotu(txtMinMezTeploty, StringToValue.datovytyp.asiFloat).Value - PARAM.KONST.OffsetJednotek[strom.SystemData.TypTeplotaDefaultJednotka]) / PARAM.KONST.DigitJednotek[strom.SystemData.TypTeplotaDefaultJednotka]);
					}
				}

				// When the output is flagged for short pulses, the typed value is capped at 100
				// and doubled before storing. Without that flag it is stored as typed. Example:
				// with the flag, 30 stores 60, while 150 shows a warning, resets the box to 100
				// and stores 200; without the flag, 150 stores 150.
				if (sender == txtCasSepnuti)
				{
					if ((txtCasSepnuti.Text != string.Empty)
					//korektni obsah
					&& (!pomocnik.TextNaHodnotu(txtCasSepnuti, StringToValue.datovytyp.asiByte).HasError))
					{
						if (((IMPVYSTUPDATA)aktualniData).Bit_KratkyPuls)
						{
							if ((byte)pomocnik.TextNaHodnotu(txtCasSepnuti, StringToValue.datovytyp.asiByte).Value > 100)
							{
								// The four strings are joined into one text, which is passed to
								// ZobrazUpozorneni.
								pomocnik.ZobrazUpozorneni(string.Concat(Texty.UpozorneniKratkyPuls, "Dlouhý puls není povolen pro čítky s kratším pulsem než 50 ms!", Texty.UpozorneniNadpis, "Delší puls není povolen"));
								// The box is still focused, so setting its text re-enters this
								// handler with 100. When control returns, the next line reads the
								// box again and also stores 100 doubled.
								txtCasSepnuti.Text = "100";
							}
							((IMPVYSTUPDATA)aktualniData).CasSepnuti = Convert.ToByte((byte)pomocnik.TextNaHodnotu(txtCasSepnuti, StringToValue.datovytyp.asiByte).Value * 2);
						}
						else
						{
							((IMPVYSTUPDATA)aktualniData).CasSepnuti = (byte)pomocnik.TextNaHodnotu(txtCasSepnuti, StringToValue.datovytyp.asiByte).Value;
						}
					}
				}

				// The release time is stored unscaled, unlike the closing time above.
				if (sender == txtCasRozepnuti)
				{
					if ((txtCasRozepnuti.Text != string.Empty)
					//korektni obsah
					&& (!pomocnik.TextNaHodnotu(txtCasRozepnuti, StringToValue.datovytyp.asiByte).HasError))
					{
						((IMPVYSTUPDATA)aktualniData).CasRozepnuti = (byte)pomocnik.TextNaHodnotu(txtCasRozepnuti, StringToValue.datovytyp.asiByte).Value;
					}
				}

				// After the database ID changes, ObnovZobrazeni refreshes the display.
				if (sender == txtIDVDatabazi)
				{
					if ((txtIDVDatabazi.Text != string.Empty)
					//korektni obsah
					&& (!pomocnik.TextNaHodnotu(txtIDVDatabazi, StringToValue.datovytyp.asiUshort).HasError))
					{
						((VELICINADATA)aktualniData).IDVDatabazi = (ushort)pomocnik.TextNaHodnotu(txtIDVDatabazi, StringToValue.datovytyp.asiUshort).Value;

						ObnovZobrazeni();
					}
				}

				// Both address parts are stored in the shared system data and not in the current
				// object. AktualizujAdresu is then run for the object being edited.
				if (sender == txtAdresa1)
				{
					if ((txtAdresa1.Text != string.Empty)
					//korektni obsah
					&& (!pomocnik.TextNaHodnotu(txtAdresa1, StringToValue.datovytyp.asiUshort).HasError))
					{
						strom.SystemData.Adresa1 = (ushort)pomocnik.TextNaHodnotu(txtAdresa1, StringToValue.datovytyp.asiUshort).Value;
						AktualizujAdresu((OBJEKTDATA)aktualniData);
					}
				}

				if (sender == txtAdresa2)
				{
					if ((txtAdresa2.Text != string.Empty)
					//korektni obsah
					&& (!pomocnik.TextNaHodnotu(txtAdresa2, StringToValue.datovytyp.asiByte).HasError))
					{
						strom.SystemData.Adresa2 = (byte)pomocnik.TextNaHodnotu(txtAdresa2, StringToValue.datovytyp.asiByte).Value;
					    AktualizujAdresu((OBJEKTDATA)aktualniData);
					}
				}

                // This address belongs to the Elcor object itself, not to the system data.
                if (sender == txtElcorAdresa1)
                {
                    if ((txtElcorAdresa1.Text != string.Empty)
                    //korektni obsah
                    && (!pomocnik.TextNaHodnotu(txtElcorAdresa1, StringToValue.datovytyp.asiUshort).HasError))
                    {
                        ((ELCOR2DATA)aktualniData).Adresa1 = (ushort)pomocnik.TextNaHodnotu(txtElcorAdresa1, StringToValue.datovytyp.asiUshort).Value;
                    }
                }

                if (sender == txtDisplayAdresa)
                {
                    if ((txtDisplayAdresa.Text != string.Empty)
                    //korektni obsah
                    && (!pomocnik.TextNaHodnotu(txtDisplayAdresa, StringToValue.datovytyp.asiByte).HasError))
                    {
                        ((DISPLAYDATA)aktualniData).Adresa = (byte)pomocnik.TextNaHodnotu(txtDisplayAdresa, StringToValue.datovytyp.asiByte).Value;
                    }
                }

                // The expression is stored on vypoctenaVelicina, a separate field from
                // aktualniData, and the display is refreshed.
                if (sender == txtMatVyraz)
				{
					if (txtMatVyraz.Text != string.Empty)
					{
						vypoctenaVelicina.MatVyraz = txtMatVyraz.Text;
						ObnovZobrazeni();
					}
				}

                // Binary quantity duration, alarm repeat timeout, repeat count and ping period are
                // each stored only when the text is non-empty and parses for the stated type.
                if (sender == txtCasTrvaniBin)
                {
                    if ((txtCasTrvaniBin.Text != string.Empty)
                    && (!pomocnik.TextNaHodnotu(txtCasTrvaniBin, StringToValue.datovytyp.asiByte).HasError))
                    {
                        ((VELICINABINDATA)aktualniData).CasTrvani = (byte)pomocnik.TextNaHodnotu(txtCasTrvaniBin, StringToValue.datovytyp.asiByte).Value;
                    }
                }

				if (sender == txtTimeoutOpakovaniAlarmu)
				{
					if ((txtTimeoutOpakovaniAlarmu.Text != string.Empty)
					//korektni obsah
					&& (!pomocnik.TextNaHodnotu(txtTimeoutOpakovaniAlarmu, StringToValue.datovytyp.asiUshort).HasError))
					{
						((MODEMDATA)aktualniData).TimeoutOpakovaniAlarmu = (ushort)pomocnik.TextNaHodnotu(txtTimeoutOpakovaniAlarmu, StringToValue.datovytyp.asiUshort).Value;
					}
				}

				if (sender == txtPocetOpakovaniAlarmu)
				{
					if ((txtPocetOpakovaniAlarmu.Text != string.Empty)
					//korektni obsah
					&& (!pomocnik.TextNaHodnotu(txtPocetOpakovaniAlarmu, StringToValue.datovytyp.asiByte).HasError))
					{
						((MODEMDATA)aktualniData).PocetOpakovaniAlarmu = (byte)pomocnik.TextNaHodnotu(txtPocetOpakovaniAlarmu, StringToValue.datovytyp.asiByte).Value;
					}
				}

				if (sender == txtPeriodaPing)
				{
					if ((txtPeriodaPing.Text != string.Empty)
					//korektni obsah
					&& (!pomocnik.TextNaHodnotu(txtPeriodaPing, StringToValue.datovytyp.asiUshort).HasError))
					{
						((MODEMDATA)aktualniData).PeriodaPing = (ushort)pomocnik.TextNaHodnotu(txtPeriodaPing, StringToValue.datovytyp.asiUshort).Value;
					}
				}

				// The measuring range limits are stored as typed. No test compares the minimum
				// with the maximum.
				if (sender == txtMinMericiRozsah)
				{
					if ((txtMinMericiRozsah.Text != string.Empty)
					  //korektni obsah
					  && (!pomocnik.TextNaHodnotu(txtMinMericiRozsah, StringToValue.datovytyp.asiFloat).HasError))
					{
						((ANALOGDATA)aktualniData).MinMericiRozsah = (float)pomocnik.TextNaHodnotu(txtMinMericiRozsah, StringToValue.datovytyp.asiFloat).Value;
					}
				}

				if (sender == txtMaxMericiRozsah)
				{
					if ((txtMaxMericiRozsah.Text != string.Empty)
				  //korektni obsah
				  && (!pomocnik.TextNaHodnotu(txtMaxMericiRozsah, StringToValue.datovytyp.asiFloat).HasError))
					{
						((ANALOGDATA)aktualniData).MaxMericiRozsah = (float)pomocnik.TextNaHodnotu(txtMaxMericiRozsah, StringToValue.datovytyp.asiFloat).Value;
					}
				}

				// One address box serves FTP, HTTP and Daesung client objects. Each type is tested
				// on its own, and both address and port come from the same text. There is no
				// empty-text test, so clearing the box stores an empty address.
				if (sender == txtIPAdresa)
				{
					if (aktualniData is FTPKLIENTDATA)
					{
						((FTPKLIENTDATA)aktualniData).IPAdresa = txtIPAdresa.Text;
						((FTPKLIENTDATA)aktualniData).IPPort = TextNaPORT(txtIPAdresa.Text);
					}

					if (aktualniData is HTTPKLIENTDATA)
					{
						((HTTPKLIENTDATA)aktualniData).IPAdresa = txtIPAdresa.Text;
						((HTTPKLIENTDATA)aktualniData).IPPort = TextNaPORT(txtIPAdresa.Text);
					}

					if (aktualniData is DAESUNGKLIENTDATA)
					{
						((DAESUNGKLIENTDATA)aktualniData).IPAdresa = txtIPAdresa.Text;
						((DAESUNGKLIENTDATA)aktualniData).IPPort = TextNaPORT(txtIPAdresa.Text);
					}
				}
				// User name and password are stored only for FTP and HTTP clients, and only when
				// non-empty.
				if (sender == txtKlientJmeno)
				{
					if (txtKlientJmeno.Text != string.Empty)
					{
						if (aktualniData is FTPKLIENTDATA)
						{
							((FTPKLIENTDATA)aktualniData).UzivatelskeJmeno = txtKlientJmeno.Text;
						}

						if (aktualniData is HTTPKLIENTDATA)
						{
							((HTTPKLIENTDATA)aktualniData).UzivatelskeJmeno = txtKlientJmeno.Text;
						}
					}
				}

				if (sender == txtKlientHeslo)
				{
					if (txtKlientHeslo.Text != string.Empty)
					{
						if (aktualniData is FTPKLIENTDATA)
						{
							((FTPKLIENTDATA)aktualniData).UzivatelskeHeslo = txtKlientHeslo.Text;
						}

						if (aktualniData is HTTPKLIENTDATA)
						{
							((HTTPKLIENTDATA)aktualniData).UzivatelskeHeslo = txtKlientHeslo.Text;
						}
					}
				}

				// For FTP the box holds the path, and for HTTP it holds UzivatelskaAplikace. The
				// path preview is refreshed whether or not the text was empty.
				if (sender == txtCesta)
				{
					if (txtCesta.Text != string.Empty)
					{
						if (aktualniData is FTPKLIENTDATA)
						{
							((FTPKLIENTDATA)aktualniData).Cesta = txtCesta.Text;
						}

						if (aktualniData is HTTPKLIENTDATA)
						{
							((HTTPKLIENTDATA)aktualniData).UzivatelskaAplikace = txtCesta.Text;
						}
					}

					AktualizujNahledCesty();
				}

				// The file name, LGU serial, telephone number and the two synchronisation
				// addresses are stored only when non-empty, so clearing these boxes keeps the
				// previous values.
				if (sender == txtNazevSouboru)
				{
					if (txtNazevSouboru.Text != string.Empty)
					{
						((FTPKLIENTDATA)aktualniData).NazevSouboru = txtNazevSouboru.Text;
					}
				}

				if (sender == txtLGUSerial)
				{
					if (txtLGUSerial.Text != string.Empty)
					{
						((DAESUNGKLIENTDATA)aktualniData).LGUSerial = txtLGUSerial.Text;
					}
				}

				if (sender == txtTelefonniCislo)
				{
					if (txtTelefonniCislo.Text != string.Empty)
					{
						((SYNCHRCASUDATA)aktualniData).TelefonniCislo = txtTelefonniCislo.Text;
					}
				}

				if (sender == txtSynchrIPAdresa1)
				{
					if (txtSynchrIPAdresa1.Text != string.Empty)
					{
						((SYNCHRCASUDATA)aktualniData).IPAdresa1 = txtSynchrIPAdresa1.Text;
					}
				}

				if (sender == txtSynchrIPAdresa2)
				{
					if (txtSynchrIPAdresa2.Text != string.Empty)
					{
						((SYNCHRCASUDATA)aktualniData).IPAdresa2 = txtSynchrIPAdresa2.Text;
					}
				}

				// The Modbus timeout is parsed as a byte before it is stored.
				if (sender == txtTimeoutModbus)
				{
					if ((txtTimeoutModbus.Text != string.Empty)
					//korektni obsah
					&& (!pomocnik.TextNaHodnotu(txtTimeoutModbus, StringToValue.datovytyp.asiByte).HasError))
					{
						((PRISTROJMODBUSDATA)aktualniData).Timeout = (byte)pomocnik.TextNaHodnotu(txtTimeoutModbus, StringToValue.datovytyp.asiByte).Value;
					}
				}

				// The codeword is parsed as hexadecimal, and the stored string is the parsed
				// value's ToString text, not the raw box text. An empty box clears the codeword,
				// and text that fails to parse leaves it unchanged.
				if (sender == txtCodeword1)
				{
					if (txtCodeword1.Text != string.Empty)
					{
						if (!pomocnik.TextNaHodnotu(txtCodeword1, StringToValue.datovytyp.asiUshortHex).HasError)
						{
							((DSFGKLIENTDATA)aktualniData).Codeword1 = pomocnik.TextNaHodnotu(txtCodeword1, StringToValue.datovytyp.asiUshortHex).Value.ToString();
						}
					}
					else
					{
						((DSFGKLIENTDATA)aktualniData).Codeword1 = string.Empty;
					}
				}

				if (sender == txtCodeword2)
				{
					if (txtCodeword2.Text != string.Empty)
					{
						if (!pomocnik.TextNaHodnotu(txtCodeword2, StringToValue.datovytyp.asiUshortHex).HasError)
						{
							((DSFGKLIENTDATA)aktualniData).Codeword2 = pomocnik.TextNaHodnotu(txtCodeword2, StringToValue.datovytyp.asiUshortHex).Value.ToString();
						}
					}
					else
					{
						((DSFGKLIENTDATA)aktualniData).Codeword2 = string.Empty;
					}
				}

				#endregion kofigurace - nastavení koeficientu přepočtu
				}

				#region sablony pro textovy logitiky a texty komp. automatizace

				// Names, labels and binary log texts are handled in a separate focused-box block,
				// because storing them also refreshes the display and the tree.
				if (((TextBox)sender).IsFocused)
				{
					if ((sender == txtOznaceni) | (sender == txtNazev) | (sender == txtTextProLog0) | (sender == txtTextProLog1))
					{
						//odstranim event model
						txtOznaceni.TextChanged -= EditacniBox_TextChanged;
						txtNazev.TextChanged -= EditacniBox_TextChanged;
						txtTextProLog0.TextChanged -= EditacniBox_TextChanged;
						txtTextProLog1.TextChanged -= EditacniBox_TextChanged;

						if (sender == txtOznaceni)
						{
							((OBJEKTCISLODATA)aktualniData).Oznaceni = txtOznaceni.Text;
						}

						if (sender == txtNazev)
						{
							((OBJEKTCISLODATA)aktualniData).Nazev = txtNazev.Text;
						}

						if (sender == txtTextProLog0)
						{
							((VELICINABINDATA)aktualniData).TextProLog0 = txtTextProLog0.Text;
						}

						if (sender == txtTextProLog1)
						{
							((VELICINABINDATA)aktualniData).TextProLog1 = txtTextProLog1.Text;
						}

						// The display and tree are refreshed while the handler is still detached.
						// Only after that is the handler attached again.
						ObnovZobrazeni();
						ObnovStrom();
						//vratim event model
						txtOznaceni.TextChanged += EditacniBox_TextChanged;
						txtNazev.TextChanged += EditacniBox_TextChanged;
						txtTextProLog0.TextChanged += EditacniBox_TextChanged;
						txtTextProLog1.TextChanged += EditacniBox_TextChanged;
					}


				}
				#endregion sablony pro textovy logitiky a texty komp. automatizace
			}
			catch (Exception ex)
			{
				// Only the exception message is shown. Whatever was stored before the exception
				// stays in the data.
				pomocnik.ZobrazChybu(ex.Message);
			}

			// This refresh is outside the focus test and the try, so any change to txtCesta
			// updates the preview, including text set by the program. When the user types in the
			// box, the preview is refreshed twice, once inside the branch above and once here.
			if (sender == txtCesta)
            {
				AktualizujNahledCesty();
			}    
		}
        #endregion funkce které zapisují textbox napsaný v popředí
        
	}
}
