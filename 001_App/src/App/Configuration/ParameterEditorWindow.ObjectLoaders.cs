/*
 * Loads a selected configuration object into the editor's controls, with one loader per object
 * kind. Each loader first attaches the object, either through ShowObject or by setting
 * SelectedObject and calling RefreshObjectView, and then copies its fields into text boxes, check
 * boxes and combo boxes. Combo selections come from stored numbers in one of three ways: a value
 * used directly as SelectedIndex, a search for an item whose Tag matches, or an address list
 * filled through hostWindow.FillComboBox and CommonParam.Dict_Vazby. For each address list, the
 * combo's Tag is set first, then the list is filled, then the stored address is selected. The
 * loaders share hostWindow, SelectedObject and authLevel.
 */
using CommonCore;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace App.Configuration {
	/// <summary>
	/// Interaction logic for ParameterEditorWindow.xaml
	/// </summary>
	public sealed partial class ParameterEditorWindow : Window
	{
		#region OBJEKT
		/// <summary>
		/// Sets SelectedObject and refreshes the view before any control is filled. The three
		/// address combos are filled from CreateComboItems with indices 0, 1 and 2, and each then
		/// selects the matching stored address.
		/// </summary>
		private void LoadTimer(TIMERDATA k)
		{
			this.SelectedObject = k;
			this.RefreshObjectView();
			this.ChoiceBox859.Tag = TYP.BinarniStatTimer;
			this.hostWindow.FillComboBox(this.ChoiceBox859, (CommonParam.Dict_Vazby(CreateComboItems(0, k))));
			this.FindAddressItem(this.ChoiceBox859, (k.AdresaBituCitani));
			this.ChoiceBox862.Tag = TYP.BinarniStatTimer;
			this.hostWindow.FillComboBox(this.ChoiceBox862, (CommonParam.Dict_Vazby(CreateComboItems(1, k))));
			this.SelectAddressItem(this.ChoiceBox862, (k.AdresaBituNastaveni));
			this.ChoiceBox863.Tag = TYP.BinarniStatTimer;
			this.hostWindow.FillComboBox(this.ChoiceBox863, (CommonParam.Dict_Vazby(CreateComboItems(2, k))));
			this.SelectAddressItem(this.ChoiceBox863, (k.AdresaVystupu));
			// Mode, direction, counting, reset and self-start values become SelectedIndex
			// directly, so each combo's item order must follow the numeric values. For example, a
			// timerControlCitani of 2 selects the third item.
			this.ChoiceBox856.SelectedIndex = Convert.ToInt32(k.timerControlMod);
			this.ChoiceBox857.SelectedIndex = Convert.ToInt32(k.timerControlNahoruDolu);
			this.ChoiceBox858.SelectedIndex = (int)k.timerControlCitani;
			this.ValueBox860.Text = k.Preteceni.ToString();
			this.ChoiceBox861.SelectedIndex = (int)k.timerControlNulovani;
			this.ChoiceBox864.SelectedIndex = Convert.ToInt32(k.timerControlStopSamospusteni);
			// Runs after every mode combo is set. It casts SelectedObject back to TIMERDATA, which
			// is k because of the assignment at the top.
			this.UpdateTimerModeItems((TIMERDATA)this.SelectedObject);
		}

		/// <summary>
		/// Casts k to both VELICINAJEDNDESETINYDATA and VELICINADIGITYFLOATDATA. The object must
		/// derive from both types, or the cast throws InvalidCastException.
		/// </summary>
		private void LoadFlowPreparation(PRUTOKPREPDATA k)
		{
			this.ShowObject(k);
			// The stored number of decimals is used as an index, so a Desetiny of 2 selects the
			// third entry.
			this.ChoiceBox243.SelectedIndex = ((VELICINAJEDNDESETINYDATA)k).Desetiny;
			this.UnitsBox.Text = ((VELICINAJEDNDESETINYDATA)k).Jednotky;
			this.UnitInput.Text = ((VELICINADIGITYFLOATDATA)k).DigitZakladni.ToString();
			this.ChoiceBox208.Tag = TYP.PlynovyPrutokomer;
			this.hostWindow.FillComboBox(this.ChoiceBox208, (CommonParam.Dict_Vazby(CreateComboItems(0, k))));
			this.FindAddressItem(this.ChoiceBox208, (k.AdresaDatPrutoku_CitacePrep));
			// Runs only after the stored flow address has been located in the freshly filled list.
			this.UpdateSettingLabels(this.ChoiceBox208);
			// Writes Jednotky again after the combo steps, so the box ends with the object's units
			// whatever the earlier calls left in it.
			this.UnitsBox.Text = ((VELICINAJEDNDESETINYDATA)k).Jednotky;
		}

		/// <summary>
		/// Fills the controls that the FTP, HTTP and Daesung loaders share.
		/// </summary>
		private void LoadFtpClient(FTPKLIENTDATA k)
		{
			this.ShowObject(k);
			//Spolecne hodnoty
			this.Field21CBox.Text = k.IPAdresa + ":" + k.IPPort.ToString();
			this.SetTextWithLimit(this.FtpUserBox, k.UzivatelskeJmeno);
			this.FtpPasswordBox.Text = k.UzivatelskeHeslo;
			this.FtpPathBox.Text = k.Cesta;
			this.FtpFileBox.Text = k.NazevSouboru;
			this.OptionCheck739.IsChecked = k.Bit_CasVeJmene;
			// The same path box holds the target path here and the URL in the HTTP loader, so only
			// this label tells them apart.
			this.FieldLabel741.Content = "Cil:";
			this.ChoiceBox737.SelectedIndex = k.FormatStruktury;
			this.OptionCheck757.IsChecked = k.Bit_OkamziteHodnoty;
			this.OptionCheck759.IsChecked = k.Bit_DatovyArchiv;
			this.OptionCheck761.IsChecked = k.Bit_DenniArchiv;
			this.OptionCheck763.IsChecked = k.Bit_MesicniArchiv;
			this.OptionCheck765.IsChecked = k.Bit_FakturacniArchiv;
			this.OptionCheck767.IsChecked = k.Bit_BinarniArchiv;
			// The archive depth combos select the item whose Tag matches the stored day, hour and
			// minute depth. They are not set by index.
			this.SelectComboItemByTag(this.ChoiceBox752, k.Depth_Day);
			this.SelectComboItemByTag(this.ChoiceBox753, k.Depth_Hour);
			this.SelectComboItemByTag(this.ChoiceBox754, k.Depth_Minute);
			// Among these client loaders, only the FTP one validates the name field after loading.
			this.ValidateNameField();
		}

		/// <summary>
		/// Reuses the FTP controls. FtpPathBox holds UzivatelskaAplikace instead of a path, and
		/// this loader sets no file name, structure format or depth combos.
		/// </summary>
		private void LoadHttpClient(HTTPKLIENTDATA k)
		{
			this.ShowObject(k);
			//Spolecne hodnoty
			this.Field21CBox.Text = k.IPAdresa + ":" + k.IPPort.ToString();
			this.SetTextWithLimit(this.FtpUserBox, k.UzivatelskeJmeno);
			this.FtpPasswordBox.Text = k.UzivatelskeHeslo;
			this.FtpPathBox.Text = k.UzivatelskaAplikace;
			this.FieldLabel741.Content = "URL:";
			this.OptionCheck757.IsChecked = k.Bit_OkamziteHodnoty;
			this.OptionCheck759.IsChecked = k.Bit_DatovyArchiv;
			this.OptionCheck761.IsChecked = k.Bit_DenniArchiv;
			this.OptionCheck769.IsChecked = k.Bit_LogOperaci;
			this.OptionCheck771.IsChecked = k.Bit_CasSynchronizace;
			this.OptionCheck773.IsChecked = k.Bit_Prikazy;
		}

		/// <summary>
		/// Shows four endpoints, each as "address:port". Three of them get labels built from a
		/// fixed prefix and the sIPport resource; the fourth box's label is not set here.
		/// </summary>
		private void LoadDaesungClient(DAESUNGKLIENTDATA k)
		{
			this.ShowObject(k);
			this.OptionCheck750.IsChecked = k.Bit_ProtokolCityGAS;
			//Spolecne hodnoty
			this.Field21CBox.Text = k.IPAdresa + ":" + k.IPPort.ToString();
			this.FieldLabel743.Content = "HES " + CommonCore.Properties.Resources.sIPport;
			this.Field21DBox.Text = k.IPAdresaQDT + ":" + k.IPPortQDT.ToString();
			this.FieldLabel745.Content = "QDT " + CommonCore.Properties.Resources.sIPport;
			this.Field21EBox.Text = k.IPAdresaBS + ":" + k.IPPortBS.ToString();
			this.FieldLabel747.Content = "BackUP " + CommonCore.Properties.Resources.sIPport;
			this.Field21FBox.Text = k.IPAdresaLWM2M + ":" + k.IPPortLWM2M.ToString();
			this.LguSerialBox.Text = k.LGUSerial;
			this.OptionCheck757.IsChecked = k.Bit_OkamziteHodnoty;
			this.OptionCheck759.IsChecked = k.Bit_DatovyArchiv;
			this.OptionCheck761.IsChecked = k.Bit_DenniArchiv;
			this.OptionCheck769.IsChecked = k.Bit_LogOperaci;
			this.OptionCheck771.IsChecked = k.Bit_CasSynchronizace;
			this.OptionCheck773.IsChecked = k.Bit_Prikazy;
			this.SelectComboItemByTag(this.ChoiceBox752, k.Depth_Day);
			this.SelectComboItemByTag(this.ChoiceBox753, k.Depth_Hour);
			this.SelectComboItemByTag(this.ChoiceBox754, k.Depth_Minute);
		}

		private void LoadDsfgClient(DSFGKLIENTDATA k)
		{
			this.ShowObject(k);
			this.StatusIcon814.ToolTip = (hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sAdresaInstanceE));
			this.StatusIcon817.ToolTip = (hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sAdresaDlouheInstanceE));
			this.Codeword1Box.Text = k.Codeword1;
			this.Codeword2Box.Text = k.Codeword2;
			this.ChoiceBox808.SelectedIndex = (int)k.Bit_Rezim;
			this.ChoiceBox810.SelectedIndex = (int)k.Bit_TypPodpisu;
			// Every flag box background is reset to white, so colouring left over from an earlier
			// object does not carry over.
			this.FlagBox1.Background = Brushes.White;
			this.FlagBox2.Background = Brushes.White;
			this.FlagBox3.Background = Brushes.White;
			this.FlagBox4.Background = Brushes.White;
			// The boxes read instE_addresses in the order 1, 0, 2, 3, so the first box shows the
			// second element. The array needs at least four elements, or an
			// IndexOutOfRangeException is thrown. Trim('\0') removes NUL padding from each value's
			// text.
			this.FlagBox1.Text = k.instE_addresses[1].ToString().Trim('\0');
			this.FlagBox2.Text = k.instE_addresses[0].ToString().Trim('\0');
			this.FlagBox3.Text = k.instE_addresses[2].ToString().Trim('\0');
			this.FlagBox4.Text = k.instE_addresses[3].ToString().Trim('\0');
			// ZentraleID uses the same crossed order, 1, 0, 2, 3, as the instance addresses above.
			this.CentralIdBox.Text = k.ZentraleID[1];
			this.CentralId2Box.Text = k.ZentraleID[0];
			this.CentralId3Box.Text = k.ZentraleID[2];
			this.CentralId4Box.Text = k.ZentraleID[3];
			this.BusIdBox.Text = k.busIdentification;
			this.ArchGroupNameBox.Text = k.archGroupNames[0];
			this.ArchGroupName2Box.Text = k.archGroupNames[1];
			// CRC_seed is formatted as uppercase hex with at least two digits and placed into the
			// sCRCseed format. For example, 26 becomes "1A".
			this.Code4Box1.Text = string.Format(CommonCore.Properties.Resources.sCRCseed, k.CRC_seed.ToString("X2"));
			this.Code4Box2.Text = k.GPRS_maxPaketSize.ToString();

			//Popisky
			this.FlagBox1.ToolTip = (hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sTavazADinstanceE));
			this.FlagBox2.ToolTip = (hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sTavazAMEinstance));
			this.FlagBox3.ToolTip = (hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sTavazZCinstance));
			this.FlagBox4.ToolTip = (hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sTavazZDinstance));
			this.CentralIdBox.ToolTip = (hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sZentraleID0));
			this.CentralId2Box.ToolTip = (hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sZentraleID1));
			this.CentralId3Box.ToolTip = (hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sZentraleID2));
			this.CentralId4Box.ToolTip = (hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sZentraleID3));
			this.Codeword1Box.ToolTip = (hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sCodeword1));
			this.Codeword2Box.ToolTip = (hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sCodeword2));
			this.BusIdBox.ToolTip = (hostWindow.CreateErrorBanner(""));
			this.ArchGroupNameBox.ToolTip = (hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sArchGroup));
			this.ArchGroupName2Box.ToolTip = (hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sReportGroup));
			this.ChoiceBox808.ToolTip = (hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sRezimDSFG));
			this.ChoiceBox810.ToolTip = (hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sTypPodpisuDSFG));
			// string.Format fills the help resource with one fixed hex value and a list of text
			// lines, each preceded by a newline.
			this.Code4Box1.ToolTip = (hostWindow.CreateErrorBanner(string.Format(CommonCore.Properties.Resources.sCRCseedHelp, "0x18B0",
				Environment.NewLine + "N-IoT / LiNB-IoT - SM6320N --> 0xF02B" + Environment.NewLine + "N-IoT / LiNB-IoT - MI.NETIQ --> 0x8260" + Environment.NewLine + "N-IoT / LiNB-IoT - AL --> 0x64CE"
				+ Environment.NewLine + "N-IoT / LiNB-IoT - MI.LORA --> 0x722A" + Environment.NewLine + "N-IoT / LiNB-IoT - MI.SIGFOX 1 --> 0x62BC" + Environment.NewLine + "N-IoT / LiNB-IoT - MI.SIGFOX 2 --> 0x6EDA"
				+ Environment.NewLine + "N-IoT / LiNB-IoT - SM6320NS --> 0x1556" + Environment.NewLine + "N-IoT / LiNB-IoT - MI.LTE --> 0x3826")));

			this.Code4Box2.ToolTip = (hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sMaxSizePkt));
		}

		/// <summary>
		/// Unhooks OnDateTimeChanged before filling and re-hooks it at the end, so writing the date
		/// text does not run that handler. If anything in between throws, the handler stays
		/// unhooked.
		/// </summary>
		private void LoadDlmsServer(DLMSSERVERDATA k)
		{
			//Popisky
			this.DateTimeBox.RemoveTextChanged(this.OnDateTimeChanged);
			this.StatusIcon825.ToolTip = (hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sMapaVolani));
			this.StatusIcon827.ToolTip = (hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sMapaVolani));
			this.StatusIcon845.ToolTip = (hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sMapaVolani + " - " + CommonCore.Properties.Resources.sPUSH + " 5.3"));
			this.StatusIcon854.ToolTip = (hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sDeviationHelp1 + Environment.NewLine + CommonCore.Properties.Resources.sDeviationHelp2));
			this.ShowObject(k);
			this.Auth0Radio.Content = (CommonCore.Properties.Resources.sPush + " 1");
			this.Auth1Radio.Content = (CommonCore.Properties.Resources.sPush + " 2");
			this.Auth2Radio.Content = (CommonCore.Properties.Resources.sPush + " 3");
			this.Auth3Radio.Content = (CommonCore.Properties.Resources.sPush + " 4");
			// Defaults to channel 0 and an empty contact. These remain when no call-map entry has
			// a profile equal to authLevel.
			this.ChoiceBox824.SelectedIndex = 0;
			this.Field21IBox.Text = string.Empty;
			// Walks every VolaciMapa object in the current structure. The break leaves only the
			// inner loop, so a match in a later map overwrites an earlier one, and the last
			// matching map wins.
			foreach (OBJEKTCISLODATA item in this.hostWindow.CurrentStructure.ListOfVeliciny((OBJEKTCISLODATA o) => Enums.In(o.Typ, new TYP[] { TYP.VolaciMapa })))
			{
				VOLANIMAPADATA callMap = (VOLANIMAPADATA)item;
				for (int i = 0; i < callMap.MapaHodnot.Count; i++)
				{
					if (callMap.MapaHodnot[i].Bit_Profil == this.authLevel)
					{
						this.ChoiceBox824.SelectedIndex = Convert.ToInt32(callMap.MapaHodnot[i].Bit_Kanal);
						this.Field21IBox.Text = callMap.MapaHodnot[i].KomunikacniKontakt;
						break;
					}
				}
			}
			// pushSetupData is indexed by authLevel, so authLevel must be a valid index into it.
			// The same value selects the call-map profile above.
			this.CodeBox5G.Text = k.pushSetupData[this.authLevel].startDelay.ToString();
			this.CodeBox5H.Text = k.pushSetupData[this.authLevel].repetitionDelay.ToString();
			this.CodeBox3G.Text = k.pushSetupData[this.authLevel].numberOfRetries.ToString();
			this.OptionCheck832.IsChecked = k.pushSetupData[this.authLevel].Bit_CF51;
			this.OptionCheck834.IsChecked = k.pushSetupData[this.authLevel].Bit_CF61;
			this.OptionCheck836.IsChecked = k.pushSetupData[this.authLevel].Bit_CF62;
			this.OptionCheck838.IsChecked = k.pushSetupData[this.authLevel].Bit_CF63;
			this.OptionCheck840.IsChecked = k.pushSetupData[this.authLevel].Bit_CF64;
			this.OptionCheck843.IsChecked = k.pushSetupData[this.authLevel].Bit_CF65;
			// IsTypeD on the tree chooses between the two label sets. For a tree that is not type
			// D, the extra Panel841 is also collapsed.
			if (!hostWindow.IsTypeD(this.Tree))
			{
				this.FieldLabel833.Content = (CommonCore.Properties.Resources.sNereportovat);
				this.FieldLabel835.Content = (CommonCore.Properties.Resources.sReportovatOH);
				this.FieldLabel837.Content = (CommonCore.Properties.Resources.sReportovatDH);
				this.FieldLabel839.Content = (CommonCore.Properties.Resources.sOpakovatMinut);
				this.Panel841.Visibility = Visibility.Collapsed;
			}
			else
			{
				this.FieldLabel833.Content = (CommonCore.Properties.Resources.sZasobnik1);
				this.FieldLabel835.Content = (CommonCore.Properties.Resources.sZasobnik4);
				this.FieldLabel837.Content = (CommonCore.Properties.Resources.sZasobnik2);
				this.FieldLabel839.Content = (CommonCore.Properties.Resources.sZasobnik5);
				this.Panel841.Visibility = Visibility.Visible;
			}
			// A nonzero nonDLMS_deviation checks the box and zero clears it.
			this.OptionCheck853.IsChecked = new bool?(Convert.ToBoolean(k.nonDLMS_deviation));
			this.Code2Box.Text = k.IM_assocLockSetup.permission.ToString("X2");
			// The box is checked when the raw scheduled time is 0.
			this.OptionCheck846.IsChecked = (k.IM_assocLockSetup.scheduled_timeRaw == 0);
			this.Panel847.IsEnabled = true;
			bool? isChecked = this.OptionCheck846.IsChecked;
			var checkedValue = true;
			// noSchedule is true only when IsChecked is true. Here IsChecked was just set from a
			// bool, so it is never null.
			bool noSchedule = (isChecked.GetValueOrDefault() == checkedValue) & (isChecked != null);
			if (noSchedule)
			{
				this.Panel847.IsEnabled = false;
			}
			// The scheduled date is converted and shown even when the raw time is 0 and the panel
			// is disabled.
			DateTime temp = k.IM_assocLockSetup.scheduled_time.GetDateTime();
			this.DateTimeBox.DateTextBox.Text = hostWindow.FormatDateShort(temp);
			this.CodeBox10B.Text = k.IM_assocLockSetup.preset_duration_s.ToString();
			this.CodeBox5I.Text = k.orphanedThreshold.ToString();
			this.CodeBox10C.Text = k.frameCounterThresholds.high_threshold.ToString();
			this.CodeBox3H.Text = k.frameCounterThresholds.low_threshold.ToString();
			this.DateTimeBox.AddTextChanged(this.OnDateTimeChanged);
		}

		/// <summary>
		/// tempa starts as a new ADRESATYPCISLO. For any type other than the four listed cases,
		/// that default address is what gets searched for in the list.
		/// </summary>
		private void LoadObjectData(OBJEKTDATA k)
		{
			this.ShowObject((OBJEKTCISLODATA)k);
			ADRESATYPCISLO tempa = new ADRESATYPCISLO();
			switch (k.Typ)
			{
				// Both analog statistic types show Panel866. Value Hodnota1 checks the radio
				// labelled Min and Hodnota2 checks the one labelled Max. Any other value leaves
				// both radios unchecked.
				case TYP.AnalogStatistikaMaxMin:
				case TYP.AnalogStatistikaDenMesic:

					this.Panel866.Visibility = Visibility.Visible;
					tempa = ((ANALOGTIMESTATDATA)k).AdresaDatVeliciny;
					this.FirstModeRadio.IsChecked = ((ANALOGTIMESTATDATA)k).HodDenSpotreba == HodDenSpotreba.Hodnota1;
					this.ModeRadio869.IsChecked = ((ANALOGTIMESTATDATA)k).HodDenSpotreba == HodDenSpotreba.Hodnota2;
					this.InfoText867.Text = CommonCore.Properties.Resources.sHodnota;
					this.FirstModeRadio.Content = CommonCore.Properties.Resources.sMin;
					this.ModeRadio869.Content = CommonCore.Properties.Resources.sMax;
					break;
				// Both counter statistic types reuse the first two radios, relabelled for hourly
				// and daily consumption and driven by Hodnota3 and Hodnota4.
				case TYP.CitacStatistikaDenMesic:
				case TYP.CitacStatistikaDenMesic3:
					this.Panel870.Visibility = Visibility.Visible;
					tempa = ((CITACSTATDATA)k).AdresaDatVeliciny;
					this.FirstModeRadio.IsChecked = ((CITACSTATDATA)k).HodDenSpotreba == HodDenSpotreba.Hodnota3;
					this.ModeRadio869.IsChecked = ((CITACSTATDATA)k).HodDenSpotreba == HodDenSpotreba.Hodnota4;
					this.InfoText867.Text = CommonCore.Properties.Resources.sSpotreba;
					this.FirstModeRadio.Content = CommonCore.Properties.Resources.sHodinovaS;
					this.ModeRadio869.Content = CommonCore.Properties.Resources.sDenniS;

					// Spotreba maps Hodnota3, Hodnota2 and Hodnota1 onto the third, fourth and
					// fifth radios, so a stored value of Hodnota1 checks FifthModeRadio.
					this.ModeRadio871.IsChecked = ((CITACSTATDATA)k).Spotreba == Spotreba.Hodnota3;
					this.FourthModeRadio.IsChecked = ((CITACSTATDATA)k).Spotreba == Spotreba.Hodnota2;
					this.FifthModeRadio.IsChecked = ((CITACSTATDATA)k).Spotreba == Spotreba.Hodnota1;
					break;
			}

			// The combo's Tag is the object's own type, unlike the fixed types the other loaders
			// use.
			this.ChoiceBox208.Tag = (k.Typ);
			this.hostWindow.FillComboBox(this.ChoiceBox208, (CommonParam.Dict_Vazby(this.CreateComboItems(0, k))));
			this.FindAddressItem(this.ChoiceBox208, (tempa));
		}
		#endregion

		#region Sobory

		private void LoadElcor2Device(ELCOR2DATA k)
		{
			this.SelectedObject = k;
			this.RefreshObjectView();
			this.CodeBox5J.Text = k.Adresa1.ToString();
			this.CodeBox3J.Text = k.Adresa.ToString();
			//Porty
			int j = 0;
			// j counts every item, including items with no Tag, so it always equals the item's
			// position in Items. When no Tag equals RychlostRS232, the selection is left as it
			// was.
			foreach (object obj in this.ChoiceBox885.Items)
			{
				if (((ComboBoxItem)obj).Tag != null)
					if (Convert.ToInt32(((ComboBoxItem)obj).Tag) == k.RychlostRS232)
					{
						this.ChoiceBox885.SelectedIndex = j;
						break;
					}
				j++;
			}
			j = 0;
			// Each non-null Tag is cast directly to PROTOCOLS, so the protocol items must carry
			// PROTOCOLS values or the cast throws.
			foreach (object obj in this.ChoiceBox886.Items)
			{
				if (((ComboBoxItem)obj).Tag != null)
					if ((PROTOCOLS)((ComboBoxItem)obj).Tag == k.Protokol)
					{
						this.ChoiceBox886.SelectedIndex = j;
						break;
					}
				j++;
			}
			this.ChoiceBox887.SelectedIndex = k.IdHesla;
			this.PasswordBox.Text = k.Heslo;
		}
		#endregion

		private void LoadDiagnostics(DIAGNOSTIKADATA k)
		{
			this.ShowObject(k);
			// Diagnostics are refreshed with false before the address lists are filled.
			this.RefreshDiagnostics(false);
			this.ChoiceBox208.Tag = TYP.Diagnostika;
			this.hostWindow.FillComboBox(this.ChoiceBox208, (CommonParam.Dict_Vazby(this.CreateComboItems(0, k))));
			this.SelectAddressItem(this.ChoiceBox208, (k.AdresaDatVelicinyBin1));
			this.ChoiceBox211.Tag = TYP.Diagnostika;
			this.hostWindow.FillComboBox(this.ChoiceBox211, (CommonParam.Dict_Vazby(this.CreateComboItems(1, k))));
			this.SelectAddressItem(this.ChoiceBox211, (k.AdresaDatVelicinyBin2));
			this.OptionCheck718.IsChecked = k.Bit_ArchivOH;
			// Labels are updated only after both binary address combos hold their stored
			// selections.
			this.UpdateSettingLabels(this.ChoiceBox208);
			this.UpdateSettingLabels(this.ChoiceBox211);
		}

		/// <summary>
		/// The only internal loader here, so other classes in the assembly can call it directly.
		/// </summary>
		internal void LoadSynchronizationTime(SYNCHRCASUDATA k)
		{
			this.ShowObject(k);
			for (int i = 0; i < this.ChoiceBox776.Items.Count; i++)
			{
				if(((ComboBoxItem)this.ChoiceBox776.Items[i]).Tag!=null)
				if (Convert.ToByte(((ComboBoxItem)this.ChoiceBox776.Items[i]).Tag) == k.Mod)
				{
					this.ChoiceBox776.SelectedIndex = i;
					break;
				}
			}
			this.Field21GBox.Text = k.IPAdresa1;
			this.Field21HBox.Text = k.IPAdresa2;
			this.PhoneNumberBox.Text = k.TelefonniCislo;
		}

		private void LoadModbusDevice(PRISTROJMODBUSDATA k)
		{
			this.SelectedObject = k;
			this.RefreshObjectView();
			//Adresa
			this.ChoiceBox875.SelectedIndex = (int)((DISPLAYDATA)k).Adresa;
			//RychlostRS232
			int j = 0;
			// Uses the same Tag search as the Elcor2 loader. j tracks the item position, and the
			// selection is unchanged when no item matches the stored rate.
			foreach (object obj in this.BaudRateCombo.Items)
			{
				if (((ComboBoxItem)obj).Tag != null)
					if (Convert.ToInt32(((ComboBoxItem)obj).Tag) == k.RychlostRS232)
					{
						this.BaudRateCombo.SelectedIndex = j;
						break;
					}
				j++;
			}
			// Stop bits and parity become indices, so the combos' item order must follow the enum
			// values.
			this.ChoiceBox877.SelectedIndex = (int)k.StopBits;
			this.ChoiceBox878.SelectedIndex = (int)k.Parity;
			this.ChoiceBox881.SelectedIndex = k.Option;
			this.FieldLabel879.Content = CommonCore.Properties.Resources.sTimeOut + ":";
			this.CodeBox3I.Text = k.Timeout.ToString();
		}
	}
}
