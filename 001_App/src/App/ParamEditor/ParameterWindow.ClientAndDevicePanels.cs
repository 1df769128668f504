/*
 * Copies fields from typed settings objects into the parameter window's controls, with one loader
 * per data type. Most loaders call LoadObject early, while LoadTimerSettings,
 * LoadModbusDeviceSettings and LoadElcor2Settings instead assign SelectedObject and call
 * RefreshObjectView. Address-binding combos follow one sequence: set the combo's Tag to a TYP,
 * call PopulateComboBox with a slot index, select the stored address, and sometimes refresh labels
 * with UpdateValueLabels. PopulateComboBox clears and refills the shared paramList on every call,
 * so paramList only holds the entries from the latest call. Many controls, such as SourceCombo,
 * AddressTextBox and the FlagCheck boxes, are reused across different data types.
 */
using System;
using System.Windows;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace App.ParamEditor
{
	public sealed partial class ParameterWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector
	{
		// 
		// nazev_funkce: LoadFlowValues
		// Description: Metoda pro parsovani dat z objektu PRUTOKDATA.
		// Parameters:
		//	<param name="data">Vstupni parametr je objekt PRUTOKDATA.</param>
		// 
		private void LoadFlowValues(PRUTOKDATA data)
		{
			// The same object is read through several base types (VELICINAJEDNDESETINYDATA,
			// VELICINADIGITYFLOATDATA, OBJEKTDATA), so data must derive from all of them or a cast
			// throws InvalidCastException.
			LoadObject(data);
			UnitsTextBox.Text = ((VELICINAJEDNDESETINYDATA)data).Jednotky;
			DecimalsCombo.SelectedIndex = (int)((VELICINAJEDNDESETINYDATA)data).Desetiny;
			// The digits box shows DigitZobrazeni when the tree's constant
			// UmiUpravyUS_JednoTlacitko is set, otherwise DigitZakladni. float.ToString uses the
			// current culture, so 2.5 may appear as "2,5".
			if (ParamTree.ConstParam.UmiUpravyUS_JednoTlacitko)
			{
				System.Windows.Controls.TextBox result = DigitsTextBox;
				float num = ((VELICINADIGITYFLOATDATA)data).DigitZobrazeni;
				result.Text = num.ToString();
			}
			else
			{
				System.Windows.Controls.TextBox result2 = DigitsTextBox;
				float num = ((VELICINADIGITYFLOATDATA)data).DigitZakladni;
				result2.Text = num.ToString();
			}
			LoadInputOptions(data);
			// Unit buttons come last, after LoadInputOptions, and are keyed by both the object's
			// Typ and its TypJednotky.
			SetUnitButtons(((OBJEKTDATA)data).Typ, data.TypJednotky);
		}

		// 
		// nazev_funkce: LoadFlowPreparation
		// Description: Metoda pro parsovani dat z objektu PRUTOKPREPDATA.
		// Parameters:
		//	<param name="data">Vstupni parametr je objekt PRUTOKPREPDATA.</param>
		// 
		private void LoadFlowPreparation(PRUTOKPREPDATA data)
		{
			LoadObject(data);
			DecimalsCombo.SelectedIndex = (int)((VELICINAJEDNDESETINYDATA)data).Desetiny;
			UnitsTextBox.Text = ((VELICINAJEDNDESETINYDATA)data).Jednotky;
			System.Windows.Controls.TextBox result = DigitsTextBox;
			float num = ((VELICINADIGITYFLOATDATA)data).DigitZakladni;
			result.Text = num.ToString();
			// The Tag is set before PopulateComboBox, so SourceCombo already carries its TYP when
			// it is filled and when its address is selected.
			SourceCombo.Tag = TYP.PRUTOK_PREP_POP;
			PopulateComboBox(0, data, SourceCombo);
			SelectMatchingAddressType(SourceCombo, data.AdresaDatPrutoku_CitacePrep);
			UpdateValueLabels(SourceCombo);
			// This repeats the assignment made a few lines above. It ensures the box holds
			// Jednotky whatever the combo and label calls between did to it.
			UnitsTextBox.Text = ((VELICINAJEDNDESETINYDATA)data).Jednotky;
		}

		// 
		// nazev_funkce: LoadFtpClientSettings
		// Description: Metoda pro parsovani dat z objektu FTPKLIENTDATA.
		// Parameters:
		//	<param name="data">Vstupni parametr je objekt FTPKLIENTDATA.</param>
		// 
		private void LoadFtpClientSettings(FTPKLIENTDATA data)
		{
			LoadObject(data);
			System.Windows.Controls.TextBox textBox = AddressTextBox;
			string iPAdresa = data.IPAdresa;
			string text = StringLookup.ws(-787205610);
			int iPPort = data.IPPort;
			textBox.Text = iPAdresa + text + iPPort;
			UserNameTextBox.Text = data.UzivatelskeJmeno;
			NameTextBoxB.Text = data.UzivatelskeHeslo;
			NameTextBox3.Text = data.Cesta;
			NameTextBoxD.Text = data.NazevSouboru;
			ModelOptionCheck.IsChecked = data.Bit_CasVeJmene;
			ClientLabel.Content = StringLookup.ws(-787172594);
			// FormatStruktury is cast directly to a combo index, so the combo's item order must
			// match the enum's numeric values.
			ModelCombo.SelectedIndex = (int)data.FormatStruktury;
			FlagCheck1.IsChecked = data.Bit_OkamziteHodnoty;
			FlagCheck2.IsChecked = data.Bit_DatovyArchiv;
			FlagCheck3.IsChecked = data.Bit_DenniArchiv;
			FlagCheck4.IsChecked = data.Bit_MesicniArchiv;
			FlagCheck5.IsChecked = data.Bit_FakturacniArchiv;
			FlagCheck6.IsChecked = data.Bit_BinarniArchiv;
			// The three depth combos are selected by matching item Tags against Depth_Day,
			// Depth_Hour and Depth_Minute, not by index.
			SelectComboItemByTag(ConstantECombo, data.Depth_Day);
			SelectComboItemByTag(ConstantFCombo, data.Depth_Hour);
			SelectComboItemByTag(ConstantGCombo, data.Depth_Minute);
			// Name validation runs only after every field has been written, so it sees the loaded
			// values.
			ValidateName();
		}

		// 
		// nazev_funkce: LoadHttpClientSettings
		// Description: Metoda pro parsovani dat z objektu HTTPKLIENTDATA.
		// Parameters:
		//	<param name="data">Vstupni parametr je objekt HTTPKLIENTDATA.</param>
		// 
		private void LoadHttpClientSettings(HTTPKLIENTDATA data)
		{
			LoadObject(data);
			System.Windows.Controls.TextBox textBox = AddressTextBox;
			string iPAdresa = data.IPAdresa;
			string text = StringLookup.ws(-787205610);
			int iPPort = data.IPPort;
			textBox.Text = iPAdresa + text + iPPort;
			UserNameTextBox.Text = data.UzivatelskeJmeno;
			NameTextBoxB.Text = data.UzivatelskeHeslo;
			NameTextBox3.Text = data.UzivatelskaAplikace;
			// ClientLabel and AddressTextBox are shared with the FTP loader; only the label text
			// and the set of flag boxes differ here.
			ClientLabel.Content = StringLookup.ws(-787172358);
			FlagCheck1.IsChecked = data.Bit_OkamziteHodnoty;
			FlagCheck2.IsChecked = data.Bit_DatovyArchiv;
			FlagCheck3.IsChecked = data.Bit_DenniArchiv;
			FlagCheck7.IsChecked = data.Bit_LogOperaci;
			FlagCheck8.IsChecked = data.Bit_CasSynchronizace;
			FlagCheck9.IsChecked = data.Bit_Prikazy;
		}

		// 
		// nazev_funkce: LoadDaesClientSettings
		// Description: Metoda pro parsovani dat z objektu DAESUNGKLIENTDATA.
		// Parameters:
		//	<param name="data">Vstupni parametr je objekt DAESUNGKLIENTDATA.</param>
		// 
		private void LoadDaesClientSettings(DAESUNGKLIENTDATA data)
		{
			LoadObject(data);
			RangeCheck.IsChecked = data.Bit_ProtokolCityGAS;
			System.Windows.Controls.TextBox textBox = AddressTextBox;
			string iPAdresa = data.IPAdresa;
			string text = StringLookup.ws(-787205610);
			int iPPort = data.IPPort;
			textBox.Text = iPAdresa + text + iPPort;
			// Each extra endpoint (QDT, BS, LWM2M) gets a label made of a looked-up prefix plus
			// the shared IP/port resource text, followed by its own "address + separator + port"
			// box.
			QdtAddressLabel.Content = StringLookup.ws(-787172378) + CommonCore.Properties.Resources.sIPport;
			System.Windows.Controls.TextBox textBox2 = QdtAddressTextBox;
			string iPAdresaQDT = data.IPAdresaQDT;
			string text2 = StringLookup.ws(-787205610);
			int iPPortQDT = data.IPPortQDT;
			textBox2.Text = iPAdresaQDT + text2 + iPPortQDT;
			BsAddressLabel.Content = StringLookup.ws(-787172397) + CommonCore.Properties.Resources.sIPport;
			System.Windows.Controls.TextBox textBox3 = BsAddressTextBox;
			string iPAdresaBS = data.IPAdresaBS;
			string text3 = StringLookup.ws(-787205610);
			int iPPortBS = data.IPPortBS;
			textBox3.Text = iPAdresaBS + text3 + iPPortBS;
			Lwm2mAddressLabel.Content = StringLookup.ws(-787172391) + CommonCore.Properties.Resources.sIPport;
			System.Windows.Controls.TextBox textBox4 = Lwm2mAddressTextBox;
			string iPAdresaLWM2M = data.IPAdresaLWM2M;
			string text4 = StringLookup.ws(-787205610);
			int num = data.IPPortLWM2M;
			textBox4.Text = iPAdresaLWM2M + text4 + num;
			RangeTextBoxD.Text = data.LGUSerial;
			FlagCheck1.IsChecked = data.Bit_OkamziteHodnoty;
			FlagCheck2.IsChecked = data.Bit_DatovyArchiv;
			FlagCheck3.IsChecked = data.Bit_DenniArchiv;
			FlagCheck7.IsChecked = data.Bit_LogOperaci;
			FlagCheck8.IsChecked = data.Bit_CasSynchronizace;
			FlagCheck9.IsChecked = data.Bit_Prikazy;
			SelectComboItemByTag(ConstantECombo, data.Depth_Day);
			SelectComboItemByTag(ConstantFCombo, data.Depth_Hour);
			SelectComboItemByTag(ConstantGCombo, data.Depth_Minute);
		}

		// 
		// nazev_funkce: LoadTimeSyncSettings
		// Description: Metoda pro parsovani dat z objektu SYNCHRCASUDATA.
		// Parameters:
		//	<param name="data">Vstupni parametr je objekt SYNCHRCASUDATA.</param>
		// 
		internal void LoadTimeSyncSettings(SYNCHRCASUDATA data)
		{
			LoadObject(data);
			// The first item with a non-null Tag whose byte value equals data.Mod is selected. If
			// nothing matches, SelectedIndex keeps its previous value. Convert.ToByte parses
			// string tags, so a Tag "3" matches Mod 3. A tag that is not numeric or is above 255
			// throws.
			for (int i = 0; i < RegionCodeCombo.Items.Count; i++)
			{
				if (((System.Windows.Controls.ComboBoxItem)RegionCodeCombo.Items[i]).Tag != null && Convert.ToByte(((System.Windows.Controls.ComboBoxItem)RegionCodeCombo.Items[i]).Tag) == data.Mod)
				{
					RegionCodeCombo.SelectedIndex = i;
					break;
				}
			}
			RegionTextBox1.Text = data.IPAdresa1;
			RegionTextBox2.Text = data.IPAdresa2;
			RegionTextBox3.Text = data.TelefonniCislo;
		}

		// 
		// nazev_funkce: LoadTimerSettings
		// Description: Metoda pro parsovani dat z objektu TIMERDATA.
		// Parameters:
		//	<param name="data">Vstupni parametr je objekt TIMERDATA.</param>
		// 
		private void LoadTimerSettings(TIMERDATA data)
		{
			// This loader sets SelectedObject and refreshes the view directly instead of calling
			// LoadObject.
			SelectedObject = data;
			RefreshObjectView();
			ChannelExtraCombo.Tag = TYP.TIMER;
			// Three combos are bound to the same object with slot indexes 0, 1 and 2. Only the
			// first uses SelectMatchingAddressType; the other two use SelectAddressTypeOrDefault.
			PopulateComboBox(0, data, ChannelExtraCombo);
			SelectMatchingAddressType(ChannelExtraCombo, data.AdresaBituCitani);
			ChannelFiveCombo.Tag = TYP.TIMER;
			PopulateComboBox(1, data, ChannelFiveCombo);
			SelectAddressTypeOrDefault(ChannelFiveCombo, data.AdresaBituNastaveni);
			ChannelSixCombo.Tag = TYP.TIMER;
			PopulateComboBox(2, data, ChannelSixCombo);
			SelectAddressTypeOrDefault(ChannelSixCombo, data.AdresaVystupu);
			// Boolean mode flags become indexes through Convert.ToInt32, so false selects item 0
			// and true selects item 1.
			ChannelOneCombo.SelectedIndex = Convert.ToInt32(data.timerControlMod);
			ChannelTwoCombo.SelectedIndex = Convert.ToInt32(data.timerControlNahoruDolu);
			ChannelThreeCombo.SelectedIndex = (int)data.timerControlCitani;
			ChannelTextBox.Text = data.Preteceni.ToString();
			ChannelFourCombo.SelectedIndex = (int)data.timerControlNulovani;
			MapLabelCombo.SelectedIndex = Convert.ToInt32(data.timerControlStopSamospusteni);
			// UpdateTimerItems runs after every timer control has been set and receives the object
			// back from SelectedObject.
			UpdateTimerItems((TIMERDATA)SelectedObject);
		}

		// 
		// nazev_funkce: LoadDsfgClientSettings
		// Description: Metoda pro parsovani dat z objektu DSFGKLIENTDATA.
		// Parameters:
		//	<param name="data">Vstupni parametr je objekt DSFGKLIENTDATA.</param>
		// 
		private void LoadDsfgClientSettings(DSFGKLIENTDATA data)
		{
			LoadObject(data);
			DsfgTextBox9.Text = data.Codeword1;
			DsfgTextBox10.Text = data.Codeword2;
			DsfgModeCombo.SelectedIndex = (int)data.Bit_Rezim;
			DsfgSignatureCombo.SelectedIndex = (int)data.Bit_TypPodpisu;
			// The four single-character boxes are reset to a white background before they are
			// refilled, which clears any highlight left from a previous object.
			DsfgTextBox1.Background = System.Windows.Media.Brushes.White;
			DsfgTextBox3.Background = System.Windows.Media.Brushes.White;
			DsfgTextBox5.Background = System.Windows.Media.Brushes.White;
			DsfgTextBox7.Background = System.Windows.Media.Brushes.White;
			// Array indexes are not in box order: boxes 1 and 2 take index 1, boxes 3 and 4 take
			// index 0, and boxes 5–8 take indexes 2 and 3. Trim('\0') strips NUL characters from
			// both ends of the text.
			DsfgTextBox1.Text = data.instE_addresses[1].ToString().Trim('\0');
			DsfgTextBox3.Text = data.instE_addresses[0].ToString().Trim('\0');
			DsfgTextBox5.Text = data.instE_addresses[2].ToString().Trim('\0');
			DsfgTextBox7.Text = data.instE_addresses[3].ToString().Trim('\0');
			DsfgTextBox2.Text = data.ZentraleID[1];
			DsfgTextBox4.Text = data.ZentraleID[0];
			DsfgTextBox6.Text = data.ZentraleID[2];
			DsfgTextBox8.Text = data.ZentraleID[3];
			DsfgTextBox11.Text = data.busIdentification;
			DsfgTextBox12.Text = data.archGroupNames[0];
			DsfgTextBox13.Text = data.archGroupNames[1];
			// The CRC seed is formatted with one looked-up format string inside another looked-up
			// template before being shown.
			CrcSeedTextBox.Text = string.Format(StringLookup.ws(-787172412), data.CRC_seed.ToString(StringLookup.ws(-787204492)));
			DsfgKeyTextBoxB.Text = data.GPRS_maxPaketSize.ToString();
			DsfgTextBox1.ToolTip = hostWindow.BuildErrorPanel(StringLookup.ws(-787172427));
			DsfgTextBox3.ToolTip = hostWindow.BuildErrorPanel(StringLookup.ws(-787172446));
			DsfgTextBox5.ToolTip = hostWindow.BuildErrorPanel(StringLookup.ws(-787172433));
			DsfgTextBox7.ToolTip = hostWindow.BuildErrorPanel(StringLookup.ws(-787172460));
			DsfgTextBox2.ToolTip = hostWindow.BuildErrorPanel(StringLookup.ws(-787172479));
			DsfgTextBox4.ToolTip = hostWindow.BuildErrorPanel(StringLookup.ws(-787172466));
			DsfgTextBox6.ToolTip = hostWindow.BuildErrorPanel(StringLookup.ws(-787172741));
			DsfgTextBox8.ToolTip = hostWindow.BuildErrorPanel(StringLookup.ws(-787172768));
			DsfgTextBox9.ToolTip = hostWindow.BuildErrorPanel(StringLookup.ws(-787172755));
			DsfgTextBox10.ToolTip = hostWindow.BuildErrorPanel(StringLookup.ws(-787172773));
			// Box 11 is the only one whose tooltip panel is built from an empty string.
			DsfgTextBox11.ToolTip = hostWindow.BuildErrorPanel(string.Empty);
			DsfgTextBox12.ToolTip = hostWindow.BuildErrorPanel(StringLookup.ws(-787172799));
			DsfgTextBox13.ToolTip = hostWindow.BuildErrorPanel(StringLookup.ws(-787172786));
			DsfgModeCombo.ToolTip = hostWindow.BuildErrorPanel(StringLookup.ws(-787172805));
			DsfgSignatureCombo.ToolTip = hostWindow.BuildErrorPanel(StringLookup.ws(-787172832));
			CrcSeedTextBox.ToolTip = hostWindow.BuildErrorPanel(StringLookup.ws(-787172819));
			DsfgKeyTextBoxB.ToolTip = hostWindow.BuildErrorPanel(StringLookup.ws(-787172643));
			// WPF's MaxLength limits only what the user types. Because it is set after the text,
			// values loaded above are not truncated even if they are longer.
			DsfgTextBox1.MaxLength = 1;
			DsfgTextBox3.MaxLength = 1;
			DsfgTextBox5.MaxLength = 1;
			DsfgTextBox7.MaxLength = 1;
			DsfgTextBox2.MaxLength = 16;
			DsfgTextBox4.MaxLength = 16;
			DsfgTextBox6.MaxLength = 16;
			DsfgTextBox8.MaxLength = 16;
			DsfgTextBox9.MaxLength = 41;
			DsfgTextBox10.MaxLength = 41;
			DsfgTextBox11.MaxLength = 12;
			DsfgTextBox12.MaxLength = 40;
			DsfgTextBox13.MaxLength = 40;
			CrcSeedTextBox.MaxLength = 4;
			DsfgKeyTextBoxB.MaxLength = 4;
		}

		// 
		// nazev_funkce: LoadDlmsServerSettings
		// Description: Metoda pro parsovani dat z objektu DLMSSERVERDATA.
		// Parameters:
		//	<param name="data">Vstupni parametr je objekt DLMSSERVERDATA.</param>
		// 
		private void LoadDlmsServerSettings(DLMSSERVERDATA data)
		{
			// RemoveTextChanged is called with OnScheduledTimeChanged before any control is filled, and AddTextChanged with
			// the same handler after the last one. Keep every assignment between these two calls.
			dateTimeEditor.RemoveTextChanged(OnScheduledTimeChanged);
			// Both tooltips are set before LoadObject and use the same resource text.
			MappingLabel.ToolTip = hostWindow.BuildErrorPanel(CommonCore.Properties.Resources.sMapaVolani);
			ContactLabel.ToolTip = hostWindow.BuildErrorPanel(CommonCore.Properties.Resources.sMapaVolani);
			LoadObject(data);
			channel0Radio.Content = CommonCore.Properties.Resources.sPush + StringLookup.ws(-787196236);
			channel1Radio.Content = CommonCore.Properties.Resources.sPush + StringLookup.ws(-787196253);
			channel2Radio.Content = CommonCore.Properties.Resources.sPush + StringLookup.ws(-787172662);
			channel3Radio.Content = CommonCore.Properties.Resources.sPush + StringLookup.ws(-787172687);
			MappingCombo.SelectedIndex = 0;
			MappingTextBox.Text = string.Empty;
			// The mapping combo and text are reset first and keep those defaults if no entry
			// matches. break leaves only the inner loop, so each item stops at its first entry
			// whose Bit_Profil equals selectedChannel, and a match in a later item overwrites an
			// earlier one.
			foreach (VOLANIMAPADATA item in hostWindow.CurrentNode.ListOfVeliciny(PredicateCache.Instance.IsTypeSet89))
			{
				for (int i = 0; i < item.MapaHodnot.Count; i++)
				{
					bool flag = item.MapaHodnot[i].Bit_Profil == selectedChannel;
					if (flag)
					{
						MappingCombo.SelectedIndex = Convert.ToInt32(item.MapaHodnot[i].Bit_Kanal);
						MappingTextBox.Text = item.MapaHodnot[i].KomunikacniKontakt;
						break;
					}
				}
			}
			// selectedChannel also indexes pushSetupData, so it must be a valid index into that
			// collection or this line throws.
			MappingTextBox2.Text = data.pushSetupData[selectedChannel].startDelay.ToString();
			MappingTextBox3.Text = data.pushSetupData[selectedChannel].repetitionDelay.ToString();
			MappingTextBox4.Text = data.pushSetupData[selectedChannel].numberOfRetries.ToString();
			MappingOptionCheck1.IsChecked = data.pushSetupData[selectedChannel].Bit_CF51;
			MappingOptionCheck2.IsChecked = data.pushSetupData[selectedChannel].Bit_CF61;
			MappingOptionCheck3.IsChecked = data.pushSetupData[selectedChannel].Bit_CF62;
			MappingOptionCheck4.IsChecked = data.pushSetupData[selectedChannel].Bit_CF63;
			MappingOptionCheck5.IsChecked = data.pushSetupData[selectedChannel].Bit_CF64;
			MappingExtraCheck.IsChecked = data.pushSetupData[selectedChannel].Bit_CF65;
			// Non-device nodes get one set of CF labels and have the CF64 panel collapsed. Device
			// nodes get a different label set with the panel visible.
			if (!hostWindow.IsDeviceNode(ParamTree))
			{
				Cf51Label.Content = StringLookup.ws(-787172680);
				Cf61Label.Content = StringLookup.ws(-787172699);
				Cf62Label.Content = StringLookup.ws(-787172718);
				Cf63Label.Content = StringLookup.ws(-787172705);
				Cf64Panel.Visibility = Visibility.Collapsed;
			}
			else
			{
				Cf51Label.Content = StringLookup.ws(-787172732);
				Cf61Label.Content = StringLookup.ws(-787173007);
				Cf62Label.Content = StringLookup.ws(-787172994);
				Cf63Label.Content = StringLookup.ws(-787173013);
				Cf64Panel.Visibility = Visibility.Visible;
			}
			AssocEnabledCheckBox.IsChecked = Convert.ToBoolean(data.IM_assocEnabled);
			MappingExtraTextBox.Text = data.IM_assocLockSetup.permission.ToString(StringLookup.ws(-787204217));
			// A raw scheduled time of 0 ticks this box. For example, scheduled_timeRaw 0 gives a
			// checked box, and the check below then disables ScheduleBox. Any other value leaves
			// the box unchecked and ScheduleBox enabled.
			MappingExtraCheck3.IsChecked = data.IM_assocLockSetup.scheduled_timeRaw == 0u;
			ScheduleBox.IsEnabled = true;
			bool? isChecked = MappingExtraCheck3.IsChecked;
			// This holds only when IsChecked is exactly true; null or false leaves ScheduleBox
			// enabled.
			if (isChecked.GetValueOrDefault() == true && isChecked.HasValue)
			{
				ScheduleBox.IsEnabled = false;
			}
			// The scheduled time is converted to DateTime and shown as a short date through the
			// host window's formatter.
			DateTime dateTime = data.IM_assocLockSetup.scheduled_time.GetDateTime();
			dateTimeEditor.DateText.Text = hostWindow.FormatShortDate(dateTime);
			DateTimeTextBox1.Text = data.IM_assocLockSetup.preset_duration_s.ToString();
			DateTimeTextBox2.Text = data.orphanedThreshold.ToString();
			DateTimeTextBox3.Text = data.frameCounterThresholds.high_threshold.ToString();
			DateTimeTextBox4.Text = data.frameCounterThresholds.low_threshold.ToString();
			dateTimeEditor.AddTextChanged(OnScheduledTimeChanged);
		}

		// 
		// nazev_funkce: LoadModbusDeviceSettings
		// Description: Metoda pro parsovani dat z objektu PRISTROJMODBUSDATA.
		// Parameters:
		//	<param name="data">Vstupni parametr je objekt PRISTROJMODBUSDATA.</param>
		// 
		private void LoadModbusDeviceSettings(PRISTROJMODBUSDATA data)
		{
			SelectedObject = data;
			RefreshObjectView();
			// The address value becomes the combo index directly, so item n stands for address n.
			IndexCombo.SelectedIndex = (int)((DISPLAYDATA)data).Adresa;
			// The speed item is matched by converting each non-null Tag to Int32 and comparing it
			// with RychlostRS232. Without a match the selection stays unchanged.
			for (int i = 0; i < SpeedCombo.Items.Count; i++)
			{
				if (((System.Windows.Controls.ComboBoxItem)SpeedCombo.Items[i]).Tag != null && Convert.ToInt32(((System.Windows.Controls.ComboBoxItem)SpeedCombo.Items[i]).Tag) == data.RychlostRS232)
				{
					SpeedCombo.SelectedIndex = i;
					break;
				}
			}
			// StopBits and Parity are narrowed to byte before becoming indexes, so the combos'
			// item order must follow those byte values.
			FactorCombo.SelectedIndex = (int)(byte)data.StopBits;
			StepCombo.SelectedIndex = (int)(byte)data.Parity;
			DeviceCombo.SelectedIndex = (int)data.Option;
			// The label is built from the timeout resource text plus a looked-up suffix.
			deviceLabel.Content = CommonCore.Properties.Resources.sTimeOut + StringLookup.ws(-787173040);
			DeviceTextBox.Text = data.Timeout.ToString();
		}

		// 
		// nazev_funkce: LoadElcor2Settings
		// Description: Metoda pro parsovani dat z objektu ELCOR2DATA.
		// Parameters:
		//	<param name="data">Vstupni parametr je objekt ELCOR2DATA.</param>
		// 
		private void LoadElcor2Settings(ELCOR2DATA data)
		{
			SelectedObject = data;
			RefreshObjectView();
			BackupTextBox1.Text = data.Adresa1.ToString();
			BackupTextBox2.Text = ((DISPLAYDATA)data).Adresa.ToString();
			for (int i = 0; i < SpeedBackupCombo.Items.Count; i++)
			{
				if (((System.Windows.Controls.ComboBoxItem)SpeedBackupCombo.Items[i]).Tag != null && Convert.ToInt32(((System.Windows.Controls.ComboBoxItem)SpeedBackupCombo.Items[i]).Tag) == data.RychlostRS232)
				{
					SpeedBackupCombo.SelectedIndex = i;
					break;
				}
			}
			for (int j = 0; j < ProtocolTypeCombo.Items.Count; j++)
			{
				// Unlike the speed loop, which converts its Tag, this loop unboxes it as PROTOCOLS
				// directly, so each non-null Tag must hold a boxed protocol value rather than
				// text.
				if (((System.Windows.Controls.ComboBoxItem)ProtocolTypeCombo.Items[j]).Tag != null && (PROTOCOLS)((System.Windows.Controls.ComboBoxItem)ProtocolTypeCombo.Items[j]).Tag == data.Protokol)
				{
					ProtocolTypeCombo.SelectedIndex = j;
					break;
				}
			}
			ModbusSlaveCombo.SelectedIndex = (int)data.IdHesla;
			ElcorPasswordTextBox.Text = data.Heslo;
		}

		// 
		// nazev_funkce: LoadDiagnosticsSettings
		// Description: Metoda pro parsovani dat z objektu DIAGNOSTIKADATA.
		// Parameters:
		//	<param name="data">Vstupni parametr je objekt DIAGNOSTIKADATA.</param>
		// 
		private void LoadDiagnosticsSettings(DIAGNOSTIKADATA data)
		{
			LoadObject(data);
			// UpdateDiagnostics(false) runs before either combo is populated.
			UpdateDiagnostics(false);
			SourceCombo.Tag = TYP.DIAGNOSTIKA;
			PopulateComboBox(0, data, SourceCombo);
			SelectAddressTypeOrDefault(SourceCombo, data.AdresaDatVelicinyBin1);
			ConversionCombo.Tag = TYP.DIAGNOSTIKA;
			PopulateComboBox(1, data, ConversionCombo);
			SelectAddressTypeOrDefault(ConversionCombo, data.AdresaDatVelicinyBin2);
			PortOptionCheck.IsChecked = data.Bit_ArchivOH;
			// Labels are refreshed only after both combos have been populated and had their
			// addresses selected.
			UpdateValueLabels(SourceCombo);
			UpdateValueLabels(ConversionCombo);
		}

		// 
		// nazev_funkce: LoadObjectSettings
		// Description: Metoda pro parsovani dat z objektu OBJEKTDATA.
		// Parameters:
		//	<param name="data">Vstupni parametr je objekt OBJEKTDATA.</param>
		// 
		private void LoadObjectSettings(OBJEKTDATA data)
		{
			// The cast requires data to be an OBJEKTCISLODATA instance.
			LoadObject((OBJEKTCISLODATA)data);
			// The address stays default for a Typ outside the four handled cases, and SourceCombo
			// is then selected with that default address.
			ADRESATYPCISLO address = default(ADRESATYPCISLO);
			switch (data.Typ)
			{
			case TYP.ANALOG_TIME_STAT:
			case TYP.CASOVY_ANALOG_STAT:
				SixthPanel.Visibility = Visibility.Visible;
				address = ((ANALOGTIMESTATDATA)data).AdresaDatVeliciny;
				// For analog statistics, the two radios mean min/max state. A HodDenSpotreba
				// outside those two values leaves both radios unchecked.
				PeakRadio.IsChecked = (((ANALOGTIMESTATDATA)data).HodDenSpotreba == Enums.HodDenSpotreba.MinStav);
				OffPeakRadio.IsChecked = (((ANALOGTIMESTATDATA)data).HodDenSpotreba == Enums.HodDenSpotreba.MaxStav);
				tariffText.Text = CommonCore.Properties.Resources.sHodnota;
				PeakRadio.Content = CommonCore.Properties.Resources.sMin;
				OffPeakRadio.Content = CommonCore.Properties.Resources.sMax;
				break;
			case TYP.PULZNI_VSTUP_STAT:
			// Counter statistics reuse the same radios with hourly/daily labels and also set the
			// three consumption radios from Spotreba.
			case TYP.CAS_CITAC_STAV_STAT:
				CounterPanel.Visibility = Visibility.Visible;
				address = ((CITACSTATDATA)data).AdresaDatVeliciny;
				PeakRadio.IsChecked = (((CITACSTATDATA)data).HodDenSpotreba == Enums.HodDenSpotreba.Hodinova);
				OffPeakRadio.IsChecked = (((CITACSTATDATA)data).HodDenSpotreba == Enums.HodDenSpotreba.Denni);
				tariffText.Text = CommonCore.Properties.Resources.sSpotreba;
				PeakRadio.Content = CommonCore.Properties.Resources.sHodinovaS;
				OffPeakRadio.Content = CommonCore.Properties.Resources.sDenniS;
				ConsumptionHighRadio.IsChecked = (((CITACSTATDATA)data).Spotreba == Enums.Spotreba.NekladnaBin);
				ConsumptionMidRadio.IsChecked = (((CITACSTATDATA)data).Spotreba == Enums.Spotreba.ZakladniBin);
				ConsumptionLowRadio.IsChecked = (((CITACSTATDATA)data).Spotreba == Enums.Spotreba.PrestupBin);
				break;
			}
			// Here the combo Tag is the object's own Typ rather than a fixed TYP.
			SourceCombo.Tag = data.Typ;
			PopulateComboBox(0, data, SourceCombo);
			SelectMatchingAddressType(SourceCombo, address);
		}

		// 
		// nazev_funkce: PopulateComboBox
		// Description: Metoda pro naplneni listboxu na zaklade objektu.
		// Parameters:
		//	<param name="index">Vstupni parametr je cislo indexu.</param>
		//	<param name="source">Vstupni parametr je objekt generickeho typu.</param>
		//	<param name="comboBox">Vstupni parametr je objekt ComboBox.</param>
		// 
		private void PopulateComboBox(int index, object source, System.Windows.Controls.ComboBox comboBox)
		{
			// Both lists are cleared first, so each call fully replaces the previous contents.
			// NaplnNastavComboVazby then fills paramList for slot index from source, which must be
			// an OBJEKTDATA.
			paramList.Items.Clear();
			comboBox.Items.Clear();
			NaplnNastavComboVazby(paramList, index, (OBJEKTDATA)source, false);
			// For these eight combos the filling is delegated to FillCombo. Any combo not named
			// here or in the next check ends up empty.
			if (comboBox == SourceCombo || comboBox == ConversionCombo || comboBox == AuxCombo1 || comboBox == AuxCombo2 || comboBox == AuxCombo3 || comboBox == ChannelExtraCombo || comboBox == ChannelFiveCombo || comboBox == ChannelSixCombo)
			{
				FillCombo(comboBox);
			}
			if (comboBox == PrimaryCombo || comboBox == ModeCombo4)
			{
				for (int i = 0; i < paramList.Items.Count; i++)
				{
					// Each entry from paramList is copied as a new ComboBoxItem, with display text
					// from dejNazevOznaceni and the same Tag.
					comboBox.Items.Add(new System.Windows.Controls.ComboBoxItem
					{
						Content = CommonCore.CommonParam.dejNazevOznaceni((OBJEKTCISLODATA)paramList.Items[i].Tag),
						Tag = paramList.Items[i].Tag
					});
				}
				// PrimaryCombo binds to AdresaDatVeliciny and ModeCombo4 to AdresaDatVeliciny2, so
				// source must be a SETPOINTDATA for these two combos or the cast throws.
				ADRESATYPCISLO adresa;
				if (comboBox == PrimaryCombo)
				{
					adresa = ((SETPOINTDATA)source).AdresaDatVeliciny;
				}
				else
				{
					adresa = ((SETPOINTDATA)source).AdresaDatVeliciny2;
				}
				for (int j = 0; j < comboBox.Items.Count; j++)
				{
					SelectMatchingAddressType(comboBox, adresa);
				}
			}
		}
	}
}
