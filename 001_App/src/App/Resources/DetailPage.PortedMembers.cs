using a;
using AHoHASP;
using CommonCore;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;
using static AHoHASP.HASP;
using static CommonCore.CommonParam;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.Drivers.ElgasII;
using E = Telves.Comms.Core.Enums;
using TYP = Telves.Comms.Core.Enums.TYP;
using TimerData = Telves.Comms.Core.DataFabric.PARAM.TIMERDATA;

namespace App.Resources
{
    /// <summary>
    /// The members of the parameter page that its pieces, its view and its callers use and no piece
    /// holds: each is the same member of the Configuration version of this page
    /// (App.Configuration.ParameterEditorWindow), whose view lines up with this page's Connect control
    /// by control, with the controls, handlers and helpers under this page's names.
    /// </summary>
    public sealed partial class DetailPage : Window
    {
		private void LoadTimer(TIMERDATA k)
		{
			this.hcu = k;
			this.RefreshObjectView();
			this.ChoiceBox859.Tag = TYP.BinarniStatTimer;
			this.hcb.FillComboBox(this.ChoiceBox859, (CommonParam.Dict_Vazby(CreateComboItems(0, k))));
			this.FindAddressItem(this.ChoiceBox859, (k.AdresaBituCitani));
			this.ChoiceBox862.Tag = TYP.BinarniStatTimer;
			this.hcb.FillComboBox(this.ChoiceBox862, (CommonParam.Dict_Vazby(CreateComboItems(1, k))));
			this.SelectAddressItem(this.ChoiceBox862, (k.AdresaBituNastaveni));
			this.ChoiceBox863.Tag = TYP.BinarniStatTimer;
			this.hcb.FillComboBox(this.ChoiceBox863, (CommonParam.Dict_Vazby(CreateComboItems(2, k))));
			this.SelectAddressItem(this.ChoiceBox863, (k.AdresaVystupu));
			this.iii.SelectedIndex = Convert.ToInt32(k.timerControlMod);
			this.iij.SelectedIndex = Convert.ToInt32(k.timerControlNahoruDolu);
			this.ChoiceBox858.SelectedIndex = (int)k.timerControlCitani;
			this.ValueBox860.Text = k.Preteceni.ToString();
			this.ChoiceBox861.SelectedIndex = (int)k.timerControlNulovani;
			this.ChoiceBox864.SelectedIndex = Convert.ToInt32(k.timerControlStopSamospusteni);
			this.UpdateTimerModeItems((TIMERDATA)this.hcu);
		}

		private void ioi(PRUTOKPREPDATA k)
		{
			this.ShowObject(k);
			this.hpu.SelectedIndex = ((VELICINAJEDNDESETINYDATA)k).Desetiny;
			this.hpa.Text = ((VELICINAJEDNDESETINYDATA)k).Jednotky;
			this.hpm.Text = ((VELICINADIGITYFLOATDATA)k).DigitZakladni.ToString();
			this.hoo.Tag = TYP.PlynovyPrutokomer;
			this.hcb.FillComboBox(this.hoo, (CommonParam.Dict_Vazby(CreateComboItems(0, k))));
			this.FindAddressItem(this.hoo, (k.AdresaDatPrutoku_CitacePrep));
			this.UpdateSettingLabels(this.hoo);

			this.hpa.Text = ((VELICINAJEDNDESETINYDATA)k).Jednotky;
		}

		private void ioj(FTPKLIENTDATA k)
		{
			this.ShowObject(k);

			this.ify.Text = k.IPAdresa + ":" + k.IPPort.ToString();
			this.SetTextWithLimit(this.iga, k.UzivatelskeJmeno);
			this.igc.Text = k.UzivatelskeHeslo;
			this.ige.Text = k.Cesta;
			this.igg.Text = k.NazevSouboru;
			this.igk.IsChecked = k.Bit_CasVeJmene;
			this.igm.Content = "Cil:";
			this.igi.SelectedIndex = k.FormatStruktury;
			this.ihe.IsChecked = k.Bit_OkamziteHodnoty;
			this.ihg.IsChecked = k.Bit_DatovyArchiv;
			this.ihi.IsChecked = k.Bit_DenniArchiv;
			this.ihk.IsChecked = k.Bit_MesicniArchiv;
			this.ihm.IsChecked = k.Bit_FakturacniArchiv;
			this.iho.IsChecked = k.Bit_BinarniArchiv;
			this.SelectComboItemByTag(this.igz, k.Depth_Day);
			this.SelectComboItemByTag(this.iha, k.Depth_Hour);
			this.SelectComboItemByTag(this.ihb, k.Depth_Minute);
			this.ValidateNameField();
		}

		private void iok(HTTPKLIENTDATA k)
		{
			this.ShowObject(k);

			this.ify.Text = k.IPAdresa + ":" + k.IPPort.ToString();
			this.SetTextWithLimit(this.iga, k.UzivatelskeJmeno);
			this.igc.Text = k.UzivatelskeHeslo;

			this.ige.Text = k.UzivatelskaAplikace;
			this.igm.Content = "URL:";
			this.ihe.IsChecked = k.Bit_OkamziteHodnoty;
			this.ihg.IsChecked = k.Bit_DatovyArchiv;
			this.ihi.IsChecked = k.Bit_DenniArchiv;
			this.ihq.IsChecked = k.Bit_LogOperaci;
			this.ihs.IsChecked = k.Bit_CasSynchronizace;
			this.ihu.IsChecked = k.Bit_Prikazy;
		}

		private void iol(DAESUNGKLIENTDATA k)
		{
			this.ShowObject(k);
			this.igx.IsChecked = k.Bit_ProtokolCityGAS;

			this.ify.Text = k.IPAdresa + ":" + k.IPPort.ToString();
			this.igo.Content = "HES " + CommonCore.Properties.Resources.sIPport;
			this.igp.Text = k.IPAdresaQDT + ":" + k.IPPortQDT.ToString();
			this.igq.Content = "QDT " + CommonCore.Properties.Resources.sIPport;
			this.igr.Text = k.IPAdresaBS + ":" + k.IPPortBS.ToString();
			this.igs.Content = "BackUP " + CommonCore.Properties.Resources.sIPport;
			this.igt.Text = k.IPAdresaLWM2M + ":" + k.IPPortLWM2M.ToString();
			this.igv.Text = k.LGUSerial;
			this.ihe.IsChecked = k.Bit_OkamziteHodnoty;
			this.ihg.IsChecked = k.Bit_DatovyArchiv;
			this.ihi.IsChecked = k.Bit_DenniArchiv;
			this.ihq.IsChecked = k.Bit_LogOperaci;
			this.ihs.IsChecked = k.Bit_CasSynchronizace;
			this.ihu.IsChecked = k.Bit_Prikazy;
			this.SelectComboItemByTag(this.igz, k.Depth_Day);
			this.SelectComboItemByTag(this.iha, k.Depth_Hour);
			this.SelectComboItemByTag(this.ihb, k.Depth_Minute);
		}

		private void ion(DSFGKLIENTDATA k)
		{
			this.ShowObject(k);
			this.StatusIcon814.ToolTip = (hcb.CreateMessagePanel(CommonCore.Properties.Resources.sAdresaInstanceE));
			this.StatusIcon817.ToolTip = (hcb.CreateMessagePanel(CommonCore.Properties.Resources.sAdresaDlouheInstanceE));
			this.Codeword1Box.Text = k.Codeword1;
			this.Codeword2Box.Text = k.Codeword2;
			this.ChoiceBox808.SelectedIndex = (int)k.Bit_Rezim;
			this.ChoiceBox810.SelectedIndex = (int)k.Bit_TypPodpisu;
			this.iif.Background = Brushes.White;
			this.FlagBox2.Background = Brushes.White;
			this.FlagBox3.Background = Brushes.White;
			this.FlagBox4.Background = Brushes.White;

			this.iif.Text = k.instE_addresses[1].ToString().Trim('\0');
			this.FlagBox2.Text = k.instE_addresses[0].ToString().Trim('\0');
			this.FlagBox3.Text = k.instE_addresses[2].ToString().Trim('\0');
			this.FlagBox4.Text = k.instE_addresses[3].ToString().Trim('\0');

			this.iig.Text = k.ZentraleID[1];
			this.CentralId2Box.Text = k.ZentraleID[0];
			this.CentralId3Box.Text = k.ZentraleID[2];
			this.CentralId4Box.Text = k.ZentraleID[3];
			this.BusIdBox.Text = k.busIdentification;
			this.ArchGroupNameBox.Text = k.archGroupNames[0];
			this.ArchGroupName2Box.Text = k.archGroupNames[1];

			this.Code4Box1.Text = string.Format(CommonCore.Properties.Resources.sCRCseed, k.CRC_seed.ToString("X2"));
			this.Code4Box2.Text = k.GPRS_maxPaketSize.ToString();

			this.iif.ToolTip = (hcb.CreateMessagePanel(CommonCore.Properties.Resources.sTavazADinstanceE));
			this.FlagBox2.ToolTip = (hcb.CreateMessagePanel(CommonCore.Properties.Resources.sTavazAMEinstance));
			this.FlagBox3.ToolTip = (hcb.CreateMessagePanel(CommonCore.Properties.Resources.sTavazZCinstance));
			this.FlagBox4.ToolTip = (hcb.CreateMessagePanel(CommonCore.Properties.Resources.sTavazZDinstance));
			this.iig.ToolTip = (hcb.CreateMessagePanel(CommonCore.Properties.Resources.sZentraleID0));
			this.CentralId2Box.ToolTip = (hcb.CreateMessagePanel(CommonCore.Properties.Resources.sZentraleID1));
			this.CentralId3Box.ToolTip = (hcb.CreateMessagePanel(CommonCore.Properties.Resources.sZentraleID2));
			this.CentralId4Box.ToolTip = (hcb.CreateMessagePanel(CommonCore.Properties.Resources.sZentraleID3));
			this.Codeword1Box.ToolTip = (hcb.CreateMessagePanel(CommonCore.Properties.Resources.sCodeword1));
			this.Codeword2Box.ToolTip = (hcb.CreateMessagePanel(CommonCore.Properties.Resources.sCodeword2));
			this.BusIdBox.ToolTip = (hcb.CreateMessagePanel(""));
			this.ArchGroupNameBox.ToolTip = (hcb.CreateMessagePanel(CommonCore.Properties.Resources.sArchGroup));
			this.ArchGroupName2Box.ToolTip = (hcb.CreateMessagePanel(CommonCore.Properties.Resources.sReportGroup));
			this.ChoiceBox808.ToolTip = (hcb.CreateMessagePanel(CommonCore.Properties.Resources.sRezimDSFG));
			this.ChoiceBox810.ToolTip = (hcb.CreateMessagePanel(CommonCore.Properties.Resources.sTypPodpisuDSFG));
			this.Code4Box1.ToolTip = (hcb.CreateMessagePanel(string.Format(CommonCore.Properties.Resources.sCRCseedHelp, "0x18B0",
				Environment.NewLine + "N-IoT / LiNB-IoT - SM6320N --> 0xF02B" + Environment.NewLine + "N-IoT / LiNB-IoT - MI.NETIQ --> 0x8260" + Environment.NewLine + "N-IoT / LiNB-IoT - AL --> 0x64CE"
				+ Environment.NewLine + "N-IoT / LiNB-IoT - MI.LORA --> 0x722A" + Environment.NewLine + "N-IoT / LiNB-IoT - MI.SIGFOX 1 --> 0x62BC" + Environment.NewLine + "N-IoT / LiNB-IoT - MI.SIGFOX 2 --> 0x6EDA"
				+ Environment.NewLine + "N-IoT / LiNB-IoT - SM6320NS --> 0x1556" + Environment.NewLine + "N-IoT / LiNB-IoT - MI.LTE --> 0x3826")));

			this.Code4Box2.ToolTip = (hcb.CreateMessagePanel(CommonCore.Properties.Resources.sMaxSizePkt));
		}

		private void iop(ELCOR2DATA k)
		{
			this.hcu = k;
			this.RefreshObjectView();
			this.ijd.Text = k.Adresa1.ToString();
			this.ije.Text = k.Adresa.ToString();

			int j = 0;
			foreach (object obj in this.ijf.Items)
			{

				if (((ComboBoxItem)obj).Tag != null)
					if (Convert.ToInt32(((ComboBoxItem)obj).Tag) == k.RychlostRS232)
					{
						this.ijf.SelectedIndex = j;
						break;
					}
				j++;
			}
			j = 0;
			foreach (object obj in this.ijg.Items)
			{
				if (((ComboBoxItem)obj).Tag != null)
					if ((PROTOCOLS)((ComboBoxItem)obj).Tag == k.Protokol)
					{
						this.ijg.SelectedIndex = j;
						break;
					}
				j++;
			}

			this.ChoiceBox887.SelectedIndex = k.IdHesla;
			this.PasswordBox.Text = k.Heslo;
		}

		private void ioq(DIAGNOSTIKADATA k)
		{
			this.ShowObject(k);

			this.RefreshDiagnostics(false);
			this.hoo.Tag = TYP.Diagnostika;
			this.hcb.FillComboBox(this.hoo, (CommonParam.Dict_Vazby(this.CreateComboItems(0, k))));
			this.SelectAddressItem(this.hoo, (k.AdresaDatVelicinyBin1));
			this.hor.Tag = TYP.Diagnostika;
			this.hcb.FillComboBox(this.hor, (CommonParam.Dict_Vazby(this.CreateComboItems(1, k))));
			this.SelectAddressItem(this.hor, (k.AdresaDatVelicinyBin2));
			this.ifq.IsChecked = k.Bit_ArchivOH;
			this.UpdateSettingLabels(this.hoo);
			this.UpdateSettingLabels(this.hor);
		}

		internal void iom(SYNCHRCASUDATA k)
		{
			this.ShowObject(k);
			for (int i = 0; i < this.ihx.Items.Count; i++)
			{
				if(((ComboBoxItem)this.ihx.Items[i]).Tag!=null)
				if (Convert.ToByte(((ComboBoxItem)this.ihx.Items[i]).Tag) == k.Mod)
				{
					this.ihx.SelectedIndex = i;
					break;
				}
			}
			this.ihz.Text = k.IPAdresa1;
			this.iib.Text = k.IPAdresa2;
			this.iid.Text = k.TelefonniCislo;
		}

		private void ioo(PRISTROJMODBUSDATA k)
		{
			this.hcu = k;
			this.RefreshObjectView();

			this.iiw.SelectedIndex = (int)((DISPLAYDATA)k).Adresa;

			int j = 0;
			foreach (object obj in this.iix.Items)
			{
				if (((ComboBoxItem)obj).Tag != null)
					if (Convert.ToInt32(((ComboBoxItem)obj).Tag) == k.RychlostRS232)
					{
						this.iix.SelectedIndex = j;
						break;
					}
				j++;
			}

			this.iiy.SelectedIndex = (int)k.StopBits;
			this.iiz.SelectedIndex = (int)k.Parity;
			this.ChoiceBox881.SelectedIndex = k.Option;
			this.ija.Content = CommonCore.Properties.Resources.sTimeOut + ":";
			this.ijb.Text = k.Timeout.ToString();
		}

        internal struct InitStringParts
        {
            public string Prefix;

            public string Command;

            public string Suffix;
        }

        public struct ChannelBindings
        {
            public KOEFPREPDATA CoefficientConverter1;

            public KOEFPREPDATA CoefficientConverter2;

            public CITACPREPDATA CounterConverter1;

            public CITACPREPDATA CounterConverter2;

            public ANALOGDATA Analog1;

            public ANALOGDATA Analog2;

            public ANALOGDATA Analog3;

            public ANALOGDATA Analog4;

            public CITACDATA jkh;

            public CITACDATA jki;
        }

        public struct ViewState
        {
            public object jdn;

            public object jdo;

            public object jdp;

            public TYP_DS DataSource;

            public object jdq;

            public object jdr;

            public object jds;

            public object jdt;

            public int jdu;

            public int jdv;

            public int jdw;

            public int jdx;

            public int jdy;

            public int jdz;

            public int jea;

            public int jeb;

            public int jec;

            public int jed;

            public int jee;

            public int jef;

            public int jeg;

            public int jeh;

            public int SelectedIndex15;

            public int SelectedIndex16;

            public int SelectedIndex17;
        }

        private async void AddObjectMenuItem_Click(object sender, RoutedEventArgs e)
        {
            irz();
            ixj(true);
            OBJEKTDATA entity = null;
            MenuItem menuItem = (MenuItem)sender;
            AvailableTyp availableType = (AvailableTyp)menuItem.Tag;

            if (availableType.Menu == MENU.EXTENDED_NASTAVENI)
            {
                DeleteSelectedObject();
            }

            if (availableType.Menu != MENU.EXTENDED_NASTAVENI)
            {
                if (availableType.Typ != TYP.NONE)
                {
                    switch (availableType.Typ)
                    {
                        case TYP.TLAKDATA:
                        case TYP.TLAKELGASDATA:
                            {

                                if (((OBJEKTDATA)hcc.SystemData).Umi_ELCOR3)
                                {
                                    TLAKELGASDATA tlakeGasData = await AddGasDeviceAsync(availableType.Typ);
                                    entity = tlakeGasData;
                                }
                                else
                                {
                                    entity = hcc.SelectedNode.Add(availableType.Typ, (byte)availableType.Cislo);
                                    hcc.RebuildSkryteVazbyParametru();
                                }

                                break;
                            }

                        case TYP.MODEMDATA:
                            {
                                MODEMDATA modemData = iwt();

                                if (modemData != null)
                                {
                                    entity = modemData;
                                    hcc.SelectedNode = ((OBJEKTDATA)modemData).OwnerTreeNodeStructure;
                                }

                                break;
                            }

                        default:
                            {

                                if (hcc == null)
                                {
                                    Mouse.OverrideCursor = Cursors.Wait;
                                    hcc = new TreeStructure();
                                    hcc.Add(availableType.Typ, (byte)availableType.Cislo, null);
                                    hcc.Rebuild(null);

                                    hcc.Serialize(new MemoryStream());
                                    ixj(true);
                                    ilo();
                                    Mouse.OverrideCursor = null;
                                }
                                else
                                {
                                    entity = hcc.SelectedNode.Add(availableType.Typ, (byte)availableType.Cislo);
                                    hcc.RebuildSkryteVazbyParametru();

                                    if (availableType.Menu == MENU.EXT_NAST)
                                    {
                                        ((PRUTOKPREPDATA)(object)entity).Bit_PrutokUNI = true;
                                    }
                                }

                                break;
                            }
                    }
                }

                if (entity != null)
                {
                    iwl(entity);
                }
            }
        }

        private async void ilt(object sender, RoutedEventArgs e)
        {
            if (sender == hgi)
            {
                hgf.SelectedIndex = 0;
            }

            if (sender == hgj && hgf.SelectedIndex > 0)
            {
                hgf.SelectedIndex = hgf.SelectedIndex - 1;
            }

            if (sender == hgk && hgf.SelectedIndex != hgf.Items.Count - 1)
            {
                hgf.SelectedIndex = hgf.SelectedIndex + 1;
            }

            if (sender == hgl)
            {

                hgf.SelectedIndex = hgf.Items.Count - 1;
            }

            if (sender == hgm && hgf.SelectedItem != null)
            {
                if (TryRemoveNode(((OBJEKTDATA)((ListItemModel)hgf.SelectedItem).Tag).OwnerTreeNodeStructure))
                {

                    hct.jec = -1;
                    hct.jed = -1;
                    hct.jee = -1;
                    hct.jef = -1;
                    hct.jeg = -1;
                    hct.jeh = -1;
                    ilr(hej, null);
                }
            }

            if (sender == hgn)
            {

                hgf.SelectedIndex = -1;
                hgp.Visibility = Visibility.Visible;
                PopulateItemsList();
            }

            if (sender == hip)
            {
                if (hii.SelectedItem != null)
                {
                    if (iqg(((OBJEKTDATA)((ListItemModel)hii.SelectedItem).Tag).OwnerTreeNodeStructure))
                    {
                        hct.jea = -1;
                        ilr(heo, null);
                    }
                }

                if (hii.Items.Count == 0)
                {
                    hnp.Visibility = Visibility.Collapsed;
                    hij.Visibility = Visibility.Visible;
                    hii.Visibility = Visibility.Collapsed;
                }
            }

            if (sender == hiq)
            {
                ((UPSDATA)hcc.Vypocty).Add(TYP.UPSDATA, 0);
                RefreshAll();
                imt(hii);

                hii.SelectedIndex = hii.Items.Count - 1;
                ilr(heo, null);
            }

            if (sender == hfu)
            {
                if (hfn.SelectedItem != null)
                {

                    if (TryRemoveNode(((OBJEKTDATA)((ListItemModel)hfn.SelectedItem).Tag).Parent.OwnerTreeNodeStructure))
                    {
                        hct.jdv = -1;
                        ilr(hei, null);
                    }
                }
            }

            if (sender == hfv)
            {
                await AddGasDeviceAsync(null);
                ilr(hei, null);
            }
        }

		private void FillValueList(ListView listView)
		{
			listView.Items.Clear();
			foreach (OBJEKTCISLODATA item in hcc.ListOfVeliciny(x => x.Typ == (TYP)50))
			{
				VELICINADATA value = (VELICINADATA)item;
				AddListItem(listView, value);
			}

			UpdateListMarks(listView);
		}

		private List<OBJEKTCISLODATA> CollectRelatedObjects(TYP type)
		{
			List<OBJEKTCISLODATA> related = new List<OBJEKTCISLODATA>();
			foreach (OBJEKTCISLODATA current in hcc.ListOfVeliciny(null))
			{
				if (current != null && type == (TYP)50)
				{
					if (Enums.In<TYP>(current.Typ, new TYP[] {
						(TYP)30, (TYP)56, (TYP)58, (TYP)50, (TYP)36, (TYP)47, (TYP)74, (TYP)75, (TYP)76, (TYP)32,
						(TYP)53, (TYP)49, (TYP)45, (TYP)54, (TYP)57, (TYP)52, (TYP)33, (TYP)46, (TYP)72, (TYP)73,
						(TYP)68, (TYP)79, (TYP)69, (TYP)34, (TYP)87, (TYP)35, (TYP)77, (TYP)78 }))
						related.Add(current);
				}
				if (current != null && type == (TYP)52)
				{
					if (Enums.In<TYP>(current.Typ, new TYP[] { (TYP)53, (TYP)33, (TYP)46 }))
					{
						if (Enums.In<TYP>(current.Typ, new TYP[] { (TYP)53, (TYP)33 }))
							related.Add(current);
						if (current.Typ == (TYP)46)
						{
							CITACPREPNAHRDATA replacement = (CITACPREPNAHRDATA)hcc.FindObjectTypCislo((TYP)46, current.Cislo);
							if (replacement != null) related.Add(replacement);
						}
					}
				}
			}
			return related;
		}

		private void imt(ListView listView)
		{
			listView.Items.Clear();
			foreach (OBJEKTCISLODATA item in hcc.ListOfVeliciny(x => Enums.In<TYP>(x.Typ, new TYP[] { (TYP)70 })))
			{
				VELICINADATA value = (VELICINADATA)item;
				AddListItem(listView, value);
			}
		}

		private void LoadMeasurementBindings()
		{
			haz.CoefficientConverter1 = (KOEFPREPDATA)hcc.FindObjectTypCislo((TYP)36, 0);
			haz.CoefficientConverter2 = (KOEFPREPDATA)hcc.FindObjectTypCislo((TYP)36, 1);

			var primary = hcc.ListOfVeliciny(MatchesPrimaryAddress);
			if (primary.Count > 0) haz.CounterConverter1 = (CITACPREPDATA)primary[0];
			var secondary = hcc.ListOfVeliciny(MatchesSecondaryAddress);
			if (secondary.Count > 0) haz.CounterConverter2 = (CITACPREPDATA)secondary[0];
			var pressure = hcc.ListOfVeliciny(MatchesPressureAddress);
			if (pressure.Count > 0) haz.Analog1 = (ANALOGDATA)pressure[0];

			var pressureSource = hcc.ListOfVeliciny(x => x.Typ == (TYP)30 && (ANALOGDATA)x == haz.CoefficientConverter2?.AdresaDatTlaku.TypCisloObjekt);
			if (pressureSource.Count > 0) haz.Analog2 = (ANALOGDATA)pressureSource[0];
			var temperature = hcc.ListOfVeliciny(MatchesTemperatureAddress);
			if (temperature.Count > 0) haz.Analog3 = (ANALOGDATA)temperature[0];
			var temperatureSource = hcc.ListOfVeliciny(x => x.Typ == (TYP)30 && (ANALOGDATA)x == haz.CoefficientConverter2?.AdresaDatTeploty.TypCisloObjekt);
			if (temperatureSource.Count > 0) haz.Analog4 = (ANALOGDATA)temperatureSource[0];
			var primaryCounter = hcc.ListOfVeliciny(x => x.Typ == (TYP)53 && (CITACDATA)x == haz.CounterConverter1?.AdresaDatCitace.TypCisloObjekt);
			if (primaryCounter.Count > 0) haz.jkh = (CITACDATA)primaryCounter[0];
			var secondaryCounter = hcc.ListOfVeliciny(x => x.Typ == (TYP)53 && (CITACDATA)x == haz.CounterConverter2?.AdresaDatCitace.TypCisloObjekt);
			if (secondaryCounter.Count > 0) haz.jki = (CITACDATA)secondaryCounter[0];
		}

		private void imv(MODEMDATA modem)
		{
			ShowObject(modem);
			icc.Visibility = Visibility.Visible;
			idd.Visibility = Visibility.Visible;
			ide.Visibility = Visibility.Visible;
			idg.Visibility = Visibility.Visible;
			hcb.SelectMatchingItem(ice, modem.TypModemu);
			icg.IsChecked = modem.Bit_InterniModem;
			ict.IsChecked = modem.Bit_SMSPosilat;
			ick.IsChecked = modem.Bit_PoslatAlarm;

			icy.Visibility = Visibility.Collapsed;
			idc.Visibility = Visibility.Collapsed;
			PinPasswordBox.Visibility = Visibility.Collapsed;
			ModemPasswordBox.Visibility = Visibility.Collapsed;
			SetTextWithLimit(icy, modem.PIN);
			SetTextWithLimit(idc, modem.Heslo);

			PinPasswordBox.Password = icy.Text;
			ModemPasswordBox.Password = idc.Text;
			if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
			{
				icy.Visibility = Visibility.Visible;
				idc.Visibility = Visibility.Visible;
			}
			else
			{
				PinPasswordBox.Visibility = Visibility.Visible;
				ModemPasswordBox.Visibility = Visibility.Visible;
			}
			SetTextWithLimit(ida, modem.UzivatelskeJmeno);
			InitTextBox.Text = modem.SpecialInicializace;
			ParseInitString(modem.SpecialInicializace, ref InitParts.Prefix, ref InitParts.Command, ref InitParts.Suffix);
			icw.Text = modem.CislaSMS;
			ico.Text = modem.IPAdresaAlarm + App.Configuration.ResourceStrings.jj(-103263505) + modem.SWPortAlarm.ToString();
			ModemInitBox.Text = modem.ModemInicializace;
			idp.Text = modem.ModemVytoceni;
			idl.Text = modem.ModemZaveseni;
			idn.Text = modem.ModemPrikazovyRezim;
			idr.SelectedIndex = modem.PeriodaPosilaniRegistrDiagn;
			idt.Text = modem.IPAdresaRegistrace + App.Configuration.ResourceStrings.jj(-103263505) + modem.SWPortRegistrace.ToString();
			idv.IsChecked = (modem.TimeoutOpakovaniAlarmu > 0);
			idw.Text = modem.TimeoutOpakovaniAlarmu.ToString();
			idy.Text = modem.PocetOpakovaniAlarmu.ToString();
			iea.Text = modem.PeriodaPing.ToString();
			ieb.Text = modem.IPAdresaPing;
			iei.SelectedIndex = (byte)modem.ModAutentizace;
			SetTextWithLimit(iek, modem.ModemCisloSIM);
			icq.Text = modem.ListeningPort.ToString();

			hcb.FillComboBox(iee, CommonParam.Dict_Vazby(CreateComboItems(0, modem)));

			for (int i = 0; i < iee.Items.Count; i++)
			{

				if (modem.AdresaVstBituOvlModemu.TypCisloObjekt == null)
				{
					if (modem.Bit_VypinatModem == true) iee.SelectedIndex = 1;
					else iee.SelectedIndex = 0;
					break;
				}
				FindAddressItem(iee, modem.AdresaVstBituOvlModemu);
			}
			hcb.FillComboBox(ieg, CommonParam.Dict_Vazby(CreateComboItems(1, modem)));
			for (int i = 0; i < ieg.Items.Count; i++)
			{

				if (modem.AdresaVystBituOvlModemu.TypCisloObjekt == null) { ieg.SelectedIndex = 0; break; }
				FindAddressItem(ieg, modem.AdresaVystBituOvlModemu);
			}
			UpdateSettingLabels(ieg);
			ApplyOemLimits(modem);
			StatusIcon613.ToolTip = hcb.CreateMessagePanel(CommonCore.Properties.Resources.sPokrocilaKonfigurace);
			StatusIcon616.ToolTip = hcb.CreateMessagePanel(global::e.ViewModes.kbd);
			StatusIcon610.Visibility = Visibility.Collapsed;

			if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
			{
				StatusIcon610.Visibility = Visibility.Visible;
				StatusIcon610.ToolTip = hcb.CreateMessagePanel(App.Configuration.ResourceStrings.jj(-103229994));
			}
			ieo.Text = modem.PLMN.ToString();
			CodeBox5F.Text = modem.EARFCN.ToString();
			CodeBox3F.Text = modem.band.ToString();
		}

        private void PopulateComboBoxes() {
            hcb.FillComboBox(hps, CommonParam.Dict_Zobrazeni_Hodnoty(CommonParam.TxtPoleCislaPred_hodnoty,
                CommonParam.TxtPoleCislaPred_zobrazeni()));
            hcb.FillComboBox(hpo, CommonParam.Dict_Zobrazeni_Hodnoty(CommonParam.TxtPoleObjemyVystup_hodnoty,
                CommonParam.TxtPoleObjemyVystup_zobrazeni(hcc)));
            hcb.FillComboBox(hqt, CommonParam.Dict_Zobrazeni(CommonParam.TxtPoleTypyNorem_zobrazeni(), false));
            hcb.FillComboBox(hwb, CommonParam.Dict_Zobrazeni(CommonParam.TxtPoleKompres_zobrazeni(), false));
            hcb.FillComboBox(hwe, CommonParam.Dict_Zobrazeni_Hodnoty(CommonParam.TxtPolebaseVolume_NumberOfDigit_hodnoty,
                CommonParam.TxtPolebaseVolume_NumberOfDigit_zobrazeni()));
            hcb.FillComboBox(hxh, CommonParam.Dict_Zobrazeni_Hodnoty(CommonParam.TxtPolebaseVolume_NumberOfDigit_hodnoty,
                CommonParam.TxtPolebaseVolume_NumberOfDigit_zobrazeni()));

            hcb.FillComboBox(ChoiceBox512, CommonParam.Dict_OD_DO(0, 24));

            hzc.Items.Clear();

            hzc.Items.Add(new System.Windows.Controls.ComboBoxItem() { Content = CommonCore.Properties.Resources.sPlynHodina, Tag = 0 });

            for (var k = 1; k < 25; k++)
            {

                hzc.Items.Add(new System.Windows.Controls.ComboBoxItem() { Content = k - 1, Tag = k });
            }

            hcb.FillComboBox(hzb, CommonParam.Dict_OD_DO(0, 60));

            iix.Items.Clear();

            for (var q = 1; q < Telves.Comms.Core.Constants.Rychlosti.Length; q++)
            {
                iix.Items.Add(new System.Windows.Controls.ComboBoxItem() { Content = Telves.Comms.Core.Constants.Rychlosti[q], Tag = q });
            }

            ijf.Items.Clear();

            for (var i = 1; i < Telves.Comms.Core.Constants.Rychlosti.Length; i++)
            {
                ijf.Items.Add(new System.Windows.Controls.ComboBoxItem() { Content = Telves.Comms.Core.Constants.Rychlosti[i], Tag = i });
            }

            ijg.Items.Clear();

            ijg.Items.Add(new System.Windows.Controls.ComboBoxItem() { Content = CommonParam.dejNazevPelmelioProtokol(hcb.OemVersion), Tag = (int)Telves.Comms.Core.Enums.PROTOCOLS.PELMELIO_PROTOCOL });
            ijg.Items.Add(new System.Windows.Controls.ComboBoxItem() { Content = Telves.Comms.Core.ResourceString.GetString(App.Configuration.ResourceStrings.jj(-103229161)), Tag = (int)Telves.Comms.Core.Enums.PROTOCOLS.MODBUS_RTU });

            hcb.FillComboBox(ibs, CommonParam.Dict_Protocol(hcc, CommonParam.dejNazevPelmelioProtokol(hcb.OemVersion)));
            hcb.FillComboBox(iba, CommonParam.Dict_Zobrazeni(CommonParam.TxtPoleAktivniUroven_zobrazeni(), false));
            hcb.FillComboBox(ice, CommonParam.Dict_TypModemu(hcc));
            hcb.FillComboBox(ChoiceBox237, CommonParam.Dict_Zobrazeni(CommonParam.TxtPoleCitacFiltr_zobrazeni, false));
            hcb.FillComboBox(iei, CommonParam.Dict_Zobrazeni(Telves.Comms.Core.Constants.TxtPoleModAutentizace, true));
            hcb.FillComboBox(hpu, CommonParam.Dict_OD_DO(0, 10));
            hcb.FillComboBox(hwp, CommonParam.Dict_OD_DO(0, 2));

            hpg.Items.Clear();
            hpj.Items.Clear();

            FillUnitCombo(hpg);
            FillUnitCombo(hpj);

            hcb.FillComboBox(hvi, CommonParam.Dict_Zobrazeni(Telves.Comms.Core.Constants.TxtPrepocetHustoty, true));
            hcb.FillComboBox(hvr, CommonParam.Dict_Zobrazeni(Telves.Comms.Core.Constants.TxtPrepocetSpalnehoTepla, false));
            hcb.FillComboBox(hyy, CommonParam.Dict_OD_DO(0, 32));
            hcb.FillComboBox(hzd, CommonParam.Dict_OD_DO(0, 32));
            hcb.FillComboBox(hyz, CommonParam.Dict_OD_DO(0, 13));
            hcb.FillComboBox(hze, CommonParam.Dict_OD_DO(0, 13));
            hcb.FillComboBox(igz, CommonParam.Dict_OD_DO(0, 32));
            hcb.FillComboBox(ihb, CommonParam.Dict_OD_DO(0, 60));
            hcb.FillComboBox(iha, CommonParam.Dict_OD_DO(0, 24));
            hcb.FillComboBox(hza, CommonParam.Dict_Zobrazeni(Telves.Comms.Core.Constants.TxtPolePeriodaFakturacnihoArchivu, true));

            hzg.Items.Clear();

            for (var k = 0; k < Telves.Comms.Core.Constants.TxtPoleCTR_TypeDateTime.Length; k++)
            {
                var item = new ComboBoxItem() { Content = Telves.Comms.Core.ResourceString.GetString(Telves.Comms.Core.Constants.TxtPoleCTR_TypeDateTime[k]), Tag = k };

                if (Telves.Comms.Core.Enums.In(k, 5, 6, 8, 9)) item.Visibility = Visibility.Collapsed;

                hzg.Items.Add(item);
            }

            hzf.Items.Clear();

            hzf.Items.Add(new System.Windows.Controls.ComboBoxItem() { Content = CommonCore.Properties.Resources.sNeaktivni, Tag = 0 });

            for (var q = 1; q < 26; q++)
            {

                hzf.Items.Add(new System.Windows.Controls.ComboBoxItem() { Content = q + 2009, Tag = q });
            }

            hcb.FillComboBox(ChoiceBox508, CommonParam.Dict_Zobrazeni(Telves.Comms.Core.Constants.TxtPoleDST, true));
            hcb.FillComboBox(ChoiceBox511, CommonParam.Dict_Zobrazeni(Telves.Comms.Core.Constants.TxtDateFormat, false));
            hcb.FillComboBox(ies, CommonParam.Dict_ZobrazeniEnum(CommonParam.TxtPoleTypOknaHodiny_hodnoty, Telves.Comms.Core.Constants.TxtPoleTypOkna, true));
            hcb.FillComboBox(ieu, CommonParam.Dict_TxtPoleTypMapyVolaniModem(CommonParam.TxtPoleTypMapyVolaniModem()));
            hcb.FillComboBox(hyc, CommonParam.Dict_Varianta(Telves.Comms.Core.Constants.TxtREGIONPOUZITI));

            hoe.Items.Clear();

            for (ushort q = 0; q < 255; q++)
            {

                hoe.Items.Add(new System.Windows.Controls.ComboBoxItem() { Content = q + 1, Tag = q });
            }

            hcb.FillComboBox(hyf, CommonParam.Dict_Jazyk((int)hcc.ConstParam.SadaJazyku));
            hcb.FillComboBox(idr, CommonParam.Dict_Zobrazeni(Telves.Comms.Core.Constants.TxtPolePeriodaPosilaniRegistrDiagn, true));

            hzs.Items.Clear();

            hzs.Items.Add(new System.Windows.Controls.ComboBoxItem() { Content = CommonCore.Properties.Resources.sNikdy, Tag = 0 });

            for (var k = 60; k < 256; k++)
            {
                hzs.Items.Add(new System.Windows.Controls.ComboBoxItem() { Content = k, Tag = k });
            }

            hzq.Items.Clear();

            hzq.Items.Add(new System.Windows.Controls.ComboBoxItem() { Content = 360, Tag = 0 });

            for (var k = 1; k < 256; k++)
            {
                hzq.Items.Add(new System.Windows.Controls.ComboBoxItem() { Content = k, Tag = k });
            }

            hcb.FillComboBox(hzu, CommonParam.Dict_Zobrazeni(Telves.Comms.Core.Constants.TxtPoleVyznamPrepinace, true));
            hcb.FillComboBox(igi, CommonParam.Dict_Zobrazeni(global::e.ViewModes.kaz, false));
            hcb.FillComboBox(ihx, CommonParam.Dict_Zobrazeni(CommonParam.TxtPoleModCas(), false));

            hul.Items.Clear();

            for (var k = 0; k < 254; k++)
            {
                var item = new ComboBoxItem() { Content = k, Tag = k };

                if (k == 0) item.Visibility = Visibility.Collapsed;

                hul.Items.Add(item);
            }

            iiw.Items.Clear();

            for (var k = 0; k < 254; k++)
            {
                var item = new ComboBoxItem() { Content = k, Tag = k };

                if (k == 0) item.Visibility = Visibility.Collapsed;

                iiw.Items.Add(item);
            }

            iiy.Items.Clear();

            for (var k = 0; k < 2; k++)
            {

                iiy.Items.Add(new System.Windows.Controls.ComboBoxItem() { Content = k + 1, Tag = k });
            }

            hcb.FillComboBox(iiz, CommonParam.Dict_Zobrazeni(CommonParam.TxtPoleParita(), false));

            ifc.Items.Clear();

            for (var k = 0; k < 4; k++)
            {
                ifc.Items.Add(new System.Windows.Controls.ComboBoxItem() { Content = k + 1, Tag = k });
            }
            hcb.FillComboBox(hqn, CommonParam.Dict_Zobrazeni(Telves.Comms.Core.Constants.TxtPoleTypPlynomeru, true));
            hcb.FillComboBox(hqr, CommonParam.Dict_Zobrazeni(Telves.Comms.Core.Constants.TxtPoleNastaveniModCitacNahr, true));
            hcb.FillComboBox(ChoiceBox808, CommonParam.Dict_Zobrazeni(Telves.Comms.Core.Constants.TxtPoleDSFG_Rezim, true));
            hcb.FillComboBox(ChoiceBox810, CommonParam.Dict_Zobrazeni(Telves.Comms.Core.Constants.TxtPoleDSFG_TypPodpisu, true));

            ChoiceBox881.Items.Clear();

            for (var k = 0; k < Telves.Comms.Core.Constants.TxtPoleOptionPristrojModbus.Length; k++)
            {

                var item = new ComboBoxItem() { Content = (k == 0 ? CommonCore.Properties.Resources.sVychoziPristroj : Telves.Comms.Core.Constants.TxtPoleOptionPristrojModbus[k]), Tag = k };
                ChoiceBox881.Items.Add(item);
            }

            ChoiceBox887.Items.Clear();

            for (var k = 0; k < 51; k++)
            {

                var item = new ComboBoxItem() { Content = (k == 0 ? CommonCore.Properties.Resources.sNeni : (object)(800 + k)), Tag = k };
                ChoiceBox887.Items.Add(item);
            }

            hcb.FillComboBox(iii, CommonParam.Dict_Zobrazeni(CommonParam.TxtPoleCasovacMod(), false));
            hcb.FillComboBox(iij, CommonParam.Dict_Zobrazeni(CommonParam.TxtPoleCasovacSmer(), false));
            hcb.FillComboBox(ChoiceBox858, CommonParam.Dict_Zobrazeni(CommonParam.TxtPoleCasovac_Citani_i_Nulovani(), false));
            hcb.FillComboBox(ChoiceBox861, CommonParam.Dict_Zobrazeni(CommonParam.TxtPoleCasovac_Citani_i_Nulovani(), false));
            hcb.FillComboBox(ChoiceBox864, CommonParam.Dict_Zobrazeni(CommonParam.TxtPoleCasovacCinnost(), false));

            ChoiceBox824.Items.Clear();

            for (var k = 0; k < Telves.Comms.Core.Constants.TxtPoleTypModemuMapaVolani.Length; k++)
            {
                var item = new ComboBoxItem() { Content = Telves.Comms.Core.ResourceString.GetString(Telves.Comms.Core.Constants.TxtPoleTypModemuMapaVolani[k]), Tag = k };

                if (!Telves.Comms.Core.Enums.In(k, 2, 5))
                    item.IsEnabled = false;

                ChoiceBox824.Items.Add(item);
            }
        }

        private void FillObjectList(bool withObjects, int settingsVariant)
        {
            ibw.Items.Clear();

            var emptyTag = new ListItemModel();
            emptyTag.Tag = null;
            emptyTag.SetOrder(0);

            var itemEmpty = new ComboBoxItem() { Content = CommonCore.Properties.Resources.sNeni, Tag = emptyTag };

            ibw.Items.Add(itemEmpty);

            if (withObjects)
            {

                var objects = hcc.ListOfVeliciny(FilterCache.Default.IsTypeOneFortyOne).
                        OrderBy(dx => dx.Cislo).ToList();

                foreach (Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA obj in objects)
                {
                    var objectTag = new ListItemModel();
                    objectTag.Tag = obj;

                    objectTag.SetOrder(obj.Cislo + 1);

                    var item = new ComboBoxItem() { Content = obj.Oznaceni, Tag = objectTag };
                    ibw.Items.Add(item);
                }

                if (objects.Count == 0 || objects.Count == 1)
                {
                    if (hcb.IsTypeD(hcc) && objects.Count > 0)
                        icb.Visibility = Visibility.Collapsed;
                    else if (hcb.jma != global::e.z.RESET_NASTAVENI)
                        icb.Visibility = Visibility.Visible;
                }
                else
                    icb.Visibility = Visibility.Collapsed;
            }

            if (hcb.IsTypeA(hcc) && settingsVariant == 0 || settingsVariant == 1)
            {
                var settingsTag = new ListItemModel();
                settingsTag.Tag = null;
                settingsTag.SetOrder(3);

                var itemSettings = new ComboBoxItem() { Content = settingsVariant == 0 ? App.Configuration.ResourceStrings.jj(-103229059) : App.Configuration.ResourceStrings.jj(-103229108), Tag = settingsTag };
                ibw.Items.Add(itemSettings);
            }
        }

        private void UpdateSettingLabels(ComboBox p)
        {

            hon.Content = CommonCore.Properties.Resources.sVelicina;
            for (int Iskany = 0; Iskany < p.Items.Count; Iskany++)
            {
                if ((((ComboBoxItem)p.Items[Iskany]).Tag != null) && (((ComboBoxItem)p.Items[Iskany]).Tag is OBJEKTDATA))
                {

                    if (hcc.ZdrojHodnoty((OBJEKTDATA)((ComboBoxItem)p.Items[Iskany]).Tag).Count == 0)
                    {
                        ((ComboBoxItem)p.Items[Iskany]).IsEnabled = true;
                    }
                    else
                    {
                        ((ComboBoxItem)p.Items[Iskany]).IsEnabled = false;
                    }

                    if (p.Tag != null)
                    {
                        if (((TYP)p.Tag) == Telves.Comms.Core.Enums.TYP.VELICINA_SV_VYSTUPNI_VALIDITA)
                        {
                            hon.Content = CommonCore.Properties.Resources.sVystup;
                        }
                        if (((TYP)p.Tag == TYP.VELICINA_SV_HLAVNI_CITAC) || ((TYP)p.Tag == TYP.VELICINA_SV_HLAVNI_CITAC_NEKOM) || ((TYP)p.Tag == TYP.VELICINA_SV_HLAVNI_CITAC_TO_BINARY)
                                             || ((TYP)p.Tag == TYP.VELICINA_SV_HLAVNI_CITAC_RVG) || ((TYP)p.Tag == TYP.VELICINA_SV_HLAVNI_CITAC_RVG_VBCORR))
                        {
                            hon.Content = CommonCore.Properties.Resources.sHlavniCitac;
                            hoq.Content = CommonCore.Properties.Resources.sConversionFactor;
                        }
                        if ((TYP)p.Tag == TYP.VELICINA_SV_PERIODA_KOREKCE_OBJEMU)
                        {
                            hon.Content = CommonCore.Properties.Resources.sConversionFactor;
                        }
                        if ((TYP)p.Tag == TYP.VELICINA_SV_PRUTOK)
                        {
                            hon.Content = CommonCore.Properties.Resources.sVstupniPrutok;
                            hoq.Content = CommonCore.Properties.Resources.sConversionFactor;
                        }
                        if ((TYP)p.Tag == TYP.VELICINA_SV_KONTAKT_NARUSENI)
                        {
                            hon.Content = CommonCore.Properties.Resources.sKontaktNaruseni1;
                            hoq.Content = CommonCore.Properties.Resources.sKontaktNaruseni2;
                        }
                        if ((TYP)p.Tag == TYP.VELICINA_SV_VSTUPNI_PRUTOK)
                        {
                            hon.Content = CommonCore.Properties.Resources.sVstupniPrutok;
                        }
                    }
                }
            }
        }

        private string BuildArchiveLengthText()
        {
            double sekundy;
            string Text = CommonCore.Properties.Resources.sDelkaDatovehoArchivu + "\r\n";
            int Zarazeno = 0;
            double DelkaArchivu = 0;

            hcc.RebuildDelkyArchivu(null);
            if (hcc.ConstParam.TypLOADER != TYPLOADER.TYP_NULL)
            {

                DelkaArchivu = hcc.ConstParam.Pamet - (hcc.ZjistiDelkaArchivniStranky(hcc.ConstParam) * Constants.DelkaStrankyArchivu[(int)hcc.ConstParam.TypLOADER]);
            }

            if (hcc.ConstParam.Pamet > 0)
            {
                if ((hcc.SystemData.DelkaZaznamuArchivuDat + hcc.StrktParametru.OperaceSBinarnimArchivem.DelkaByteBinaruSetpointuVDat + hcc.StrktParametru.OperaceSBinarnimArchivem.DelkaByteChybVDat) > 0)
                {
                    if (DelkaArchivu > 0)
                    {

                        UInt32 DelkaZaznamu = (uint)(hcc.SystemData.DelkaZaznamuArchivuDat + hcc.StrktParametru.OperaceSBinarnimArchivem.DelkaByteBinaruSetpointuVDat + hcc.StrktParametru.OperaceSBinarnimArchivem.DelkaByteChybVDat + 10 + (hcc.ConstParam.UmiArchivyCRC ? 2 : 0));

                        sekundy = (DelkaArchivu / DelkaZaznamu ) * hcc.SystemData.PeriodaArchivuSekund;

                        if (sekundy >= 2678400)
                        {
                            Text += string.Format("{0:d} ", (uint)(sekundy / 2678400)) + " " + CommonCore.Properties.Resources.sDelkaMesicu + " ";
                            sekundy -= (Math.Floor((sekundy) / 2678400) * (3600 * 24 * 31));
                            Zarazeno += 1;
                        }
                        if (sekundy >= 86400)
                        {
                            if (Zarazeno == 0)
                                Text += string.Format("{0:d} ", (uint)(sekundy / 86400)) + " " + CommonCore.Properties.Resources.sDelkaDni + " ";
                            else
                                Text += string.Format("{0:d} ", (uint)(sekundy / 86400)) + " " + CommonCore.Properties.Resources.sDelkaDni + " ";
                            sekundy -= (Math.Floor((sekundy) / 86400) * (3600 * 24));
                            Zarazeno += 1;
                        }

                        if (Zarazeno < 2)
                        {
                            Text += string.Format("{0:d} ", (uint)(sekundy / 3600)) + " " + CommonCore.Properties.Resources.sDelkaHodin + " ";
                        }
                    }
                    else
                        Text = Text + Telves.Comms.Core.ResourceString.GetString("mcev_HaveNotMemmory");
                }
            }
            return Text;

        }

        private bool HasCounterOfType(TYP typVelicina)
        {
            foreach (OBJEKTCISLODATA velicina in hcc.ListOfVeliciny(item => ((OBJEKTCISLODATA)item) != null))
            {
                if (velicina.Typ == typVelicina)
                {
                    return true;
                }
            }
            return false;
        }

        internal void FillUnitCombo(ComboBox p, UNIT TypObjektu, UNIT TypJednotky)
        {
            p.Items.Clear();

            for (UNIT iskany = TypObjektu; (int)iskany < 255; iskany++)
            {
                if (Telves.Comms.Core.ResourceString.GetJednotky(iskany) == string.Empty)
                {
                    for (int Iskany = 0; Iskany < p.Items.Count; Iskany++)
                    {
                        if ((UNIT)((ComboBoxItem)p.Items[Iskany]).Tag == TypJednotky)
                        {
                            p.SelectedIndex = Iskany;
                        }
                    }
                    break;
                }

                ComboBoxItem item = new ComboBoxItem();
                item.Content = Telves.Comms.Core.ResourceString.GetJednotky(iskany);
                item.Tag = iskany;

                p.Items.Add(item);
            }

            if (hcb.IsForeignProduct(hcc) && hcc.SystemData.Umi_ELCOR3)
            {
                for (int Iskany = 0; Iskany < p.Items.Count; Iskany++)
                {
                    ((ComboBoxItem)p.Items[Iskany]).Visibility = Visibility.Visible;
                    switch (TypObjektu)
                    {
                        case UNIT.ENERGIE_NA_KUBIK:
                            if ((Iskany != 0) && (Iskany != 1))
                            {
                                ((ComboBoxItem)p.Items[Iskany]).Visibility = Visibility.Collapsed;
                            }
                            break;
                        case UNIT.HUTNOTA:
                            if ((Iskany != 0) && (Iskany != 1))
                            {
                                ((ComboBoxItem)p.Items[Iskany]).Visibility = Visibility.Collapsed;
                            }
                            break;
                    }
                }
            }
        }

        private void FillUnitComboAndSelect(ComboBox p, UNIT TypObjektu)
        {
            p.Items.Clear();
            for (UNIT iskany = (UNIT)0; (int)iskany < 255; iskany++)
            {

                if (Telves.Comms.Core.ResourceString.GetJednotky(iskany) != string.Empty)
                {
                    ComboBoxItem item = new ComboBoxItem();
                    item.Content = Telves.Comms.Core.ResourceString.GetJednotky(iskany);
                    item.Tag = iskany;

                    p.Items.Add(item);

                }
            }

            for (int Iskany = 0; Iskany < p.Items.Count; Iskany++)
            {
                if ((UNIT)((ComboBoxItem)p.Items[Iskany]).Tag == TypObjektu)
                {
                    p.SelectedIndex = Iskany;
                }
            }
        }

        private void itr(object sender, RoutedEventArgs e)
        {
            hnm.Visibility = Visibility.Visible;

            if (sender == hnj)
            {
                hji.Visibility = Visibility.Visible;
                hng.Visibility = Visibility.Visible;

                Grid.SetRowSpan(hji, 1);
                Grid.SetRowSpan(hng, 1);
                Grid.SetRow(hji, 0);
                Grid.SetRow(hng, 1);
            }
            if (sender == hnk)
            {
                hji.Visibility = Visibility.Visible;
                hng.Visibility = Visibility.Collapsed;
                Grid.SetRowSpan(hji, 2);
                Grid.SetRowSpan(hng, 1);
                Grid.SetRow(hji, 0);

                hnm.Visibility = Visibility.Collapsed;
            }
            if (sender == hnl)
            {
                hji.Visibility = Visibility.Collapsed;
                hng.Visibility = Visibility.Visible;
                Grid.SetRowSpan(hji, 1);
                Grid.SetRowSpan(hng, 2);
                Grid.SetRow(hng, 0);
            }

            SaveArchiveSettings();
        }

        internal void LoadGasComposition()
        {
            hrl.Text = hcc.SystemData.C1H4.ToString();
            hro.Text = hcc.SystemData.N2_H2.ToString();
            hrr.Text = hcc.SystemData.CO2.ToString();
            hru.Text = hcc.SystemData.C2H6.ToString();
            hrx.Text = hcc.SystemData.C3H8.ToString();
            hsa.Text = hcc.SystemData.H2O.ToString();
            hsd.Text = hcc.SystemData.H2S.ToString();
            hsg.Text = hcc.SystemData.H2.ToString();
            hsj.Text = hcc.SystemData.CO.ToString();
            hsm.Text = hcc.SystemData.O2.ToString();
            hsp.Text = hcc.SystemData.iC4H10.ToString();
            hss.Text = hcc.SystemData.nC4H10.ToString();
            hsv.Text = hcc.SystemData.iC5H12.ToString();
            hsy.Text = hcc.SystemData.nC5H12.ToString();
            htb.Text = hcc.SystemData.C6H14.ToString();
            hte.Text = hcc.SystemData.C7H16.ToString();
            hth.Text = hcc.SystemData.C8H18.ToString();
            htk.Text = hcc.SystemData.C9H20.ToString();
            htn.Text = hcc.SystemData.C10H22.ToString();
            htq.Text = hcc.SystemData.He.ToString();
            htt.Text = hcc.SystemData.Ar.ToString();
        }

        internal void LoadReferenceValues()
        {
            LoadGasComposition();

            hqx.Content = " [" + Telves.Comms.Core.ResourceString.GetJednotky(hcc.SystemData.TypTlakDefaultJednotka) + "]";

            hrb.Content = " [" + Telves.Comms.Core.ResourceString.GetJednotky(hcc.SystemData.TypTeplotaDefaultJednotka) + "]";

            hqw.Text = (Convert.ToDouble(hcc.SystemData.VztaznyTlak.ToString()) * Telves.Comms.Core.Constants.DigitJednotek[hcc.SystemData.TypTlakDefaultJednotka] + Telves.Comms.Core.Constants.OffsetJednotek[hcc.SystemData.TypTlakDefaultJednotka]).ToString();

            hra.Text = (Convert.ToDouble(hcc.SystemData.VztaznaTeplota.ToString()) * Telves.Comms.Core.Constants.DigitJednotek[hcc.SystemData.TypTeplotaDefaultJednotka] + Telves.Comms.Core.Constants.OffsetJednotek[hcc.SystemData.TypTeplotaDefaultJednotka]).ToString();
            hre.Text = (Convert.ToDouble(hcc.SystemData.MinMezTeploty.ToString()) * Telves.Comms.Core.Constants.DigitJednotek[hcc.SystemData.TypTeplotaDefaultJednotka] + Telves.Comms.Core.Constants.OffsetJednotek[hcc.SystemData.TypTeplotaDefaultJednotka]).ToString();
        }

        private void itu(object sender, SelectionChangedEventArgs e)
        {

            if (((ComboBox)sender).SelectedItem != null)
            {
                if ((sender == ife) || (sender == iff) || (sender == ifl) || (sender == ifo))
                {
                    if (sender == ife)
                    {

                        if (hcc.SystemData.NejmensiPeriodaSekund != Telves.Comms.Core.Constants.PeriodaCas[ife.SelectedIndex])
                        {

                            Telves.Comms.Core.DataFabric.PARAM.PeriodMeasureChange(hcc.Nodes[0].Tag, Telves.Comms.Core.Constants.PeriodaCas[ife.SelectedIndex]);
                        }
                    }
                    if (sender == iff)
                    {
                        if (hcc.SystemData.PeriodaArchivuSekund != Telves.Comms.Core.Constants.PeriodaCas[iff.SelectedIndex])
                        {

                            hcc.SystemData.PeriodaArchivuSekund = Telves.Comms.Core.Constants.PeriodaCas[iff.SelectedIndex];
                            hcc.RebuildDelkyArchivu(null);
                        }
                    }

                    if (sender == ifl)
                    {

                        if (((CITACPERIODAMERENIDATA)((CITACDATA)((ComboBox)sender).Tag)).PeriodaMereniSekund != Telves.Comms.Core.Constants.PeriodaCas[ifl.SelectedIndex])
                        {
                            Telves.Comms.Core.DataFabric.PARAM.PeriodMeasureChange(((CITACDATA)((ComboBox)sender).Tag), (Telves.Comms.Core.Constants.PeriodaCas[((ComboBox)sender).SelectedIndex]));
                        }
                    }
                    if (sender == ifo)
                    {
                        if (((CITACPERIODAMERENIDATA)((CITACDATA)((ComboBox)sender).Tag)).PeriodaMereniSekund != Telves.Comms.Core.Constants.PeriodaCas[ifo.SelectedIndex])
                        {
                            Telves.Comms.Core.DataFabric.PARAM.PeriodMeasureChange(((CITACDATA)((ComboBox)sender).Tag), (Telves.Comms.Core.Constants.PeriodaCas[((ComboBox)sender).SelectedIndex]));
                        }
                    }
                }
                else
                {

                    if (((ZARIZENIDATA)((ComboBox)sender).Tag).NejmensiPeriodaSekund != Telves.Comms.Core.Constants.PeriodaCas[((ComboBox)sender).SelectedIndex])
                    {
                        Telves.Comms.Core.DataFabric.PARAM.PeriodMeasureChange(((ZARIZENIDATA)((ComboBox)sender).Tag), (Telves.Comms.Core.Constants.PeriodaCas[((ComboBox)sender).SelectedIndex]));
                    }
                }

                SelectStoredPeriods();
                RefreshObjectView();
            }

        }

        private void itv(object sender, EventArgs e)
        {

            for (int iskany = 0; iskany < SavedSelections.Count; iskany++)
            {
                if (SavedSelections[iskany] != hcz[iskany].SelectedIndex)
                {

                    hcz[iskany].Foreground = Brushes.Green;
                }
                else
                {
                    hcz[iskany].Foreground = Brushes.Black;
                }
            }
        }

        private void itw(object sender, EventArgs e)
        {
            for (int iskany = 0; iskany < hcz.Count; iskany++)
            {

                SavedSelections[iskany] = hcz[iskany].SelectedIndex;
            }
        }

        private void itx(object sender, RoutedEventArgs e)
        {
            hqt.SelectedIndex = 2;
            UpdateVisibility();
            hrr.Text = 0.ToString();

            hcc.SystemData.CO2 = (float)hcb.ValidateInput(hrr, ConfigTables.ColumnType.Float).payload;
            hsg.Text = 0.ToString();
            hcc.SystemData.H2 = (float)hcb.ValidateInput(hsg, ConfigTables.ColumnType.Float).payload;
            FillUnitCombo(hys, UNIT.ENERGIE_NA_KUBIK, hcc.SystemData.TypSpalneTeploDefaultJednotka);
            FillUnitCombo(hyu, UNIT.HMOTNOST_NA_KUBIK, hcc.SystemData.TypHutnotaDefaultJednotka);
            hys.SelectedIndex = 1;
            hyu.SelectedIndex = 0;
            UpdateDefaultUnits();

            float SpalneTeplo = 0;

            if (sender == hrg)
            {
                hvm.Text = 10.ToString();
                SpalneTeplo = 0.7865f;
            }
            if (sender == hrh)
            {
                hvm.Text = 11.5.ToString();
                SpalneTeplo = 0.7740f;
            }

            hve.Text = string.Format("{0:0.000}", SpalneTeplo * (Telves.Comms.Core.Constants.PrepocetHustotyPlynu[1] / Telves.Comms.Core.Constants.HustotaVzduchu[1]));

            hcc.SystemData.SpalneTeplo = (Convert.ToSingle(((float)hcb.ValidateInput(hvm, ConfigTables.ColumnType.Float).payload - Telves.Comms.Core.Constants.OffsetJednotek[hcc.SystemData.TypSpalneTeploDefaultJednotka]) / Telves.Comms.Core.Constants.DigitJednotek[hcc.SystemData.TypSpalneTeploDefaultJednotka]));

            hcc.SystemData.Hutnota = Convert.ToSingle((float)hcb.ValidateInput(hve, ConfigTables.ColumnType.Float).payload);

            RefreshUnitLabels();
            hcb.ShowStatusMessage(CommonCore.Properties.Resources.sPrikazProveden);

        }

        internal void RefreshUnitLabels()
        {
            hux.Content = " [" + Telves.Comms.Core.ResourceString.GetJednotky(hcc.SystemData.TypTlakDefaultJednotka) + "]";
            hva.Content = " [" + Telves.Comms.Core.ResourceString.GetJednotky(hcc.SystemData.TypVyskaDefaultJednotka) + "]";
            hvn.Content = " [" + Telves.Comms.Core.ResourceString.GetJednotky(hcc.SystemData.TypSpalneTeploDefaultJednotka) + "]";
        }

        internal void iso(OBJEKTDATA item)
        {

            hde = false;
            bool? result;

            switch (item.Typ)
            {
                case TYP.OKNO:
                    OKNODATA ph = (OKNODATA)item;
                    RulesWindow phey = new RulesWindow(hcb, ref ph);
                    result = phey.ShowDialog();

                    if (result == true)
                    {
                        hde = true;
                    }
                    break;
                case TYP.OKNOTARIF:

                    bool isOldTariff = item is OKNOTARIFDATA;
                    if (isOldTariff)
                    {
                        hcb.ShowStatusMessage(CommonCore.Properties.Resources.sNepodporovano + " " + CommonCore.Properties.Resources.sVychoziTarif + ".");
                    }
                    else
                    {
                        OKNOTARIFNOVYDATA pi = (OKNOTARIFNOVYDATA)item;
                        TariffEditorWindow phez = new TariffEditorWindow(hcb, ref pi);
                        result = phez.ShowDialog();
                        if (result == true)
                        {
                            hde = true;
                        }
                    }
                    break;
                case TYP.VOLANIACC:
                    VOLANIMAPADATA pg = (VOLANIMAPADATA)item;
                    MARModemMapaVOLANISW pabwse = new MARModemMapaVOLANISW(hcb, ref pg);
                    result = pabwse.ShowDialog();
                    if (result == true)
                    {
                        hde = true;
                    }

                    hiy.IsChecked = false;
                    break;
                case TYP.MODBUSACC:
                case TYP.MODBUSACCNOVY:
                    MODBUSMAPADATA pc = (MODBUSMAPADATA)item;
                    ModbusMapDialog pabw = new ModbusMapDialog(hcb, ref pc);
                    result = pabw.ShowDialog();
                    if (result == true)
                    {
                        hde = true;
                    }
                    hiw.IsChecked = false;
                    break;

                case TYP.MODBUSTCP:
                    if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
                    {
                        PRISTROJMODBUSDATA pl = (PRISTROJMODBUSDATA)item;
                        ModbusDeviceEditor pakw = new ModbusDeviceEditor(hcb, ref pl);
                        pakw.ShowDialog();
                    }
                    else
                    {
                        hcb.ShowStatusMessage(CommonCore.Properties.Resources.sNepodporovano);
                    }
                    break;
                // The quick-button map has no editor window in this program (the Configuration
                // program's PageMapWindow), so its object opens nothing here.
                case TYP.SMSCTRACC:
                    SMSCTRMAPADATA pe = (SMSCTRMAPADATA)item;
                    ProfileEditorWindow phem = new ProfileEditorWindow(hcb, ref pe);
                    result = phem.ShowDialog();
                    if (result == true)
                    {
                        hde = true;
                    }
                    hja.IsChecked = false;
                    break;
                case TYP.SMSTXTACC:
                    SMSTXTMAPADATA pf = (SMSTXTMAPADATA)item;
                    MappingWindow phew = new MappingWindow(hcb, ref pf);
                    result = phew.ShowDialog();
                    if (result == true)
                    {
                        hde = true;
                    }
                    hjc.IsChecked = false;
                    break;
                default:
                    break;
            }

            if (hde == true)
            {
                hcb.ShowStatusMessage(CommonCore.Properties.Resources.sOK + " " + CommonCore.Properties.Resources.sJesteDoPristroje + App.Configuration.ResourceStrings.Get(-103228196));
            }
        }

        private void UpdateAvailableNumbers()
        {

            hcc.ZjistiObsazeniCisel();

            for (byte number = 0; number < 255; number++)
            {

                if (hcc.ObsazeniCisel[hcc.SelectedNode.Tag.Typ][number] == 0)
                {
                    ((ComboBoxItem)hoe.Items[number]).IsHitTestVisible = true;
                }
                else
                {
                    ((ComboBoxItem)hoe.Items[number]).IsHitTestVisible = false;
                }
            }
        }

        internal void UpdateNodeVisibility()
        {

            bool show = hcc.SelectedNode.Tag.Typ.In(new TYP[] { TYP.TEPLOTA, TYP.TLAK });
            if (show)
            {
                ijk.Visibility = Visibility.Visible;
            }
            else
            {
                ijk.Visibility = Visibility.Collapsed;
            }
        }

        private void SyncTreeSelection()
        {

            hng.SelectedItems.Clear();

            if (hji.SelectedItem != null && hji.Items[0] != null)
            {
                if (hji.SelectedItem != hji.Items[0])
                {
                    TreeViewItem selectedItem = (TreeViewItem)hji.SelectedItem;
                    OBJEKTDATA selected = (OBJEKTDATA)selectedItem.Tag;

                    if (selected.Attrib.SkutecnaZarizeni || selected.Typ == TYP.SKUPINAZARIZENI || selected.Typ == TYP.SKUPINA)
                    {
                        for (int child = 0; child < selectedItem.Items.Count; child++)
                        {
                            for (int row = 0; row < hng.Items.Count; row++)
                            {

                                if (((ListItemModel)hng.Items[row]).Tag == ((TreeViewItem)selectedItem.Items[child]).Tag)
                                {
                                    hng.SelectedItems.Add(hng.Items[row]);

                                    hng.ScrollIntoView(hng.SelectedItem);
                                }
                            }
                        }
                    }

                    if (!selected.Attrib.Systemy && !selected.Attrib.SkutecnaZarizeni && selected.Typ != TYP.SKUPINAZARIZENI && selected.Typ != TYP.SKUPINA)
                    {
                        for (int row = 0; row < hng.Items.Count; row++)
                        {
                            if (((ListItemModel)hng.Items[row]).Tag == selectedItem.Tag)
                            {
                                hng.SelectedItems.Add(hng.Items[row]);
                                hng.ScrollIntoView(hng.SelectedItem);
                            }
                        }
                    }
                }
            }
        }

        public void isu(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void isv(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void ita(object sender, RoutedEventArgs e)
        {
            ((VELICINADATA)hcu).Oznaceni = string.Empty;
            ((VELICINADATA)hcu).Nazev = string.Empty;

            hol.Text = ((VELICINADATA)hcu).Oznaceni;
            hoj.Text = ((VELICINADATA)hcu).Nazev;
            RefreshSelectedDetails();
            iwn();
            UpdateDefaultWarning();
        }

        private void ApplyDigitBaseToSiblings(double digitBase)
        {

            if (hcu != null && hcu.Typ != TYP.CITACENERGIE)
            {
                for (int i = 0; i < hcu.Parent.OwnerTreeNodeStructure.Nodes.Count; i++)
                {
                    var sibling = hcu.Parent.OwnerTreeNodeStructure.Nodes[i].Tag;

                    bool sameInput = sibling.Typ == TYP.PRUTOK && ((PRUTOKDATA)sibling).Vstup == ((CITACDATA)hcu).Vstup;
                    if (sameInput)
                    {
                        ((PRUTOKDATA)sibling).DigitZakladni = Convert.ToSingle(digitBase);
                    }
                }

                hcu.VypoctiCitacDigit();
            }
        }

        internal void SaveAndNotify()
        {
            RefreshAll();
            hcb.ShowStatusMessage(InfoText966.Text);
        }

        internal void itc(TreeStructure tree)
        {
            FileVersionInfo version = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);

            byte[] raw = new byte[4];
            raw[0] = (byte)version.FileMajorPart;
            raw[1] = (byte)version.FileMinorPart;
            raw[2] = (byte)version.FileBuildPart;
            raw[3] = (byte)version.FilePrivatePart;
            tree.SystemData.VerzeTelvesuRaw = raw;

            SetDisplayOrder(tree);
        }

        internal void SetDisplayOrder(TreeStructure tree)
        {

            if (tree.StrktParametru != null)
            {
                tree.StrktParametru.PoradiZobrazeni = BuildDisplayOrder();
            }
        }

        private void itf(object sender, RoutedEventArgs e)
        {
            CalorificValueDialog dialog = new CalorificValueDialog(hvm.Text, this, hcb);
            bool? result = dialog.ShowDialog();
            if (result == true)
            {
                hvm.Text = dialog.Result.Value;

                hcc.SystemData.SpalneTeplo = Convert.ToSingle(((float)hcb.ValidateInput(hvm, ConfigTables.ColumnType.Float).payload - Constants.OffsetJednotek[hcc.SystemData.TypSpalneTeploDefaultJednotka]) / Constants.DigitJednotek[hcc.SystemData.TypSpalneTeploDefaultJednotka]);
            }
        }

        private void ith(object sender, RoutedEventArgs e)
        {

            MODEMDATA modem = iwt();
            // iwt returns null when both modems exist, and then nothing is added or selected.
            if (modem == null) return;
            TreeNodeStructure owner = modem.OwnerTreeNodeStructure;

            bool by = hct.jdp == (object)hgu;
            if (by)
            {
                FillObjectList(true, 0);
            }
            else
            {
                FillObjectList(true, 1);
            }

            for (int i = 0; i < ibw.Items.Count; i++)
            {
                ListItemModel itemTag = (ListItemModel)((ComboBoxItem)ibw.Items[i]).Tag;

                if (itemTag.Tag != null && (EntityFabric)itemTag.Tag == (EntityFabric)owner.Tag)
                {
                    ibw.SelectedIndex = i;
                }
            }

            UpdateModemOptions();
            hcb.ShowStatusMessage(CommonCore.Properties.Resources.sPrikazProveden);
        }

        private void iti()
        {

            HideAllModemPanels();

            switch (((MODEMDATA)hcu).TypModemu)
            {
                case TYPMODEMU.NEMA:
                    icd.Visibility = Visibility.Visible;
                    break;

                case TYPMODEMU.NEUROCCI:
                    hcb.ShowStatusMessage(CommonCore.Properties.Resources.sNepodporovano + " " + CommonCore.Properties.Resources.sTyp + " " + CommonCore.Properties.Resources.sModem.ToLower() + ".");
                    break;
                case TYPMODEMU.GSM:
                    ShowModemPanels(false, false);
                    break;
                case TYPMODEMU.GSM_GPRS:
                    ShowModemPanels(false, true);
                    break;
                case TYPMODEMU.PSTN:
                    ShowModemPanels(true, false);
                    break;
                case TYPMODEMU.PSTN_GSM:
                    ShowModemPanels(true, true);
                    break;

                case TYPMODEMU.LANIP:
                    ShowModemPanels(true, false);
                    break;
                default:
                    break;
            }

            if (hcc.SystemData.Umi_ELCOR3 == false)
            {
                Panel611.Visibility = Visibility.Collapsed;
                icf.Visibility = Visibility.Collapsed;
                icp.Visibility = Visibility.Collapsed;
            }

            ParseInitString(((MODEMDATA)hcu).SpecialInicializace, ref InitParts.Prefix, ref InitParts.Command, ref InitParts.Suffix);
            if (Convert.ToBoolean(RawInitCheckBox.IsChecked))
            {
                InitTextBox.Text = ((MODEMDATA)hcu).SpecialInicializace;
                idi.Visibility = Visibility.Visible;
                icf.Visibility = Visibility.Visible;
                StatusIcon616.Visibility = Visibility.Visible;
                ActionButton617.Visibility = Visibility.Visible;
                iel.Visibility = Visibility.Collapsed;
                if (((MODEMDATA)hcu).TypModemu == TYPMODEMU.LANIP)
                {
                    iel.Visibility = Visibility.Visible;
                }

                bool exdd = ((MODEMDATA)hcu).TypModemu == TYPMODEMU.LANIP && ((MODEMDATA)hcu).Bit_Option_NB_IoT;
                if (exdd)
                {
                    ien.Visibility = Visibility.Visible;
                    Panel680.Visibility = Visibility.Visible;
                    Panel682.Visibility = Visibility.Visible;
                }
                else
                {
                    ien.Visibility = Visibility.Collapsed;
                    Panel680.Visibility = Visibility.Collapsed;
                    Panel682.Visibility = Visibility.Collapsed;
                }
            }
            else
            {

                InitTextBox.Text = InitParts.Command;
                idi.Visibility = Visibility.Collapsed;
                icf.Visibility = Visibility.Collapsed;
                StatusIcon616.Visibility = Visibility.Collapsed;
                ActionButton617.Visibility = Visibility.Collapsed;
            }
        }

        private void HideAllModemPanels()
        {
            icd.Visibility = Visibility.Collapsed;
            Panel611.Visibility = Visibility.Collapsed;
            icf.Visibility = Visibility.Collapsed;
            ich.Visibility = Visibility.Collapsed;
            ied.Visibility = Visibility.Collapsed;
            ief.Visibility = Visibility.Collapsed;
            Panel614.Visibility = Visibility.Collapsed;
            icn.Visibility = Visibility.Collapsed;
            icr.Visibility = Visibility.Collapsed;
            icu.Visibility = Visibility.Collapsed;
            icx.Visibility = Visibility.Collapsed;
            icz.Visibility = Visibility.Collapsed;
            idb.Visibility = Visibility.Collapsed;
            idd.Visibility = Visibility.Collapsed;
            idj.Visibility = Visibility.Collapsed;
            idq.Visibility = Visibility.Collapsed;
            ids.Visibility = Visibility.Collapsed;
            idt.Visibility = Visibility.Collapsed;
            idu.Visibility = Visibility.Collapsed;
            idw.Visibility = Visibility.Collapsed;
            idx.Visibility = Visibility.Collapsed;
            idy.Visibility = Visibility.Collapsed;
            idz.Visibility = Visibility.Collapsed;
            iec.Visibility = Visibility.Collapsed;
            ieh.Visibility = Visibility.Collapsed;
            iej.Visibility = Visibility.Collapsed;
            idi.Visibility = Visibility.Collapsed;
            icp.Visibility = Visibility.Collapsed;
            ien.Visibility = Visibility.Collapsed;
            Panel680.Visibility = Visibility.Collapsed;
            Panel682.Visibility = Visibility.Collapsed;
        }

        private void ShowModemPanels(bool hasLine, bool hasData)
        {
            icd.Visibility = Visibility.Visible;
            ied.Visibility = Visibility.Visible;
            icx.Visibility = Visibility.Visible;
            Panel611.Visibility = Visibility.Visible;
            icf.Visibility = Visibility.Visible;
            ich.Visibility = Visibility.Visible;
            idj.Visibility = Visibility.Visible;
            idd.Visibility = Visibility.Visible;
            iec.Visibility = Visibility.Visible;
            iej.Visibility = Visibility.Visible;
            icp.Visibility = Visibility.Visible;

            if (hasLine)
            {
                idq.Visibility = Visibility.Visible;
                idz.Visibility = Visibility.Visible;
                icz.Visibility = Visibility.Visible;
                idb.Visibility = Visibility.Visible;
                ieh.Visibility = Visibility.Visible;
                Panel614.Visibility = Visibility.Visible;
                if (ick.IsChecked == true)
                {
                    icn.Visibility = Visibility.Visible;
                    icp.Visibility = Visibility.Visible;
                }

                if (idr.SelectedIndex != -1 && idr.SelectedIndex != 0)
                {
                    ids.Visibility = Visibility.Visible;
                    idt.Visibility = Visibility.Visible;
                }
            }

            if (hasData && ick.IsChecked == true)
            {
                icr.Visibility = Visibility.Visible;
                if (ict.IsChecked == true)
                {
                    icu.Visibility = Visibility.Visible;
                }
            }

            if (ick.IsChecked == true)
            {
                idu.Visibility = Visibility.Visible;
                if (idv.IsChecked == true)
                {
                    idw.Visibility = Visibility.Visible;
                    idx.Visibility = Visibility.Visible;
                    idy.Visibility = Visibility.Visible;
                }
            }

            if (icg.IsChecked == true)
            {
                ied.Visibility = Visibility.Visible;
            }
            else
            {
                ied.Visibility = Visibility.Visible;
                ief.Visibility = Visibility.Visible;
            }

            if (hcb.jma == global::e.z.Service)
            {
                idi.Visibility = Visibility.Visible;
            }
            else
            {
                idi.Visibility = Visibility.Collapsed;
            }
        }

        internal void iqh(ListView list)
        {
            if (list == hii)
            {
                if (list.SelectedIndex == -1)
                {
                    hip.IsEnabled = false;
                }
                else
                {
                    hip.IsEnabled = true;
                }
            }

            if (list == hfn)
            {

                if (list.SelectedIndex == -1 || list.SelectedItem != null && ((ListItemModel)list.SelectedItem).GetActive())
                {
                    hfu.IsEnabled = false;
                }
                else
                {

                    if (list.SelectedItem != null && hcc.ZavislostiAdresaDat(((OBJEKTDATA)((ListItemModel)list.SelectedItem).Tag)).Count > 0)
                    {
                        hfu.IsEnabled = false;
                    }
                    else
                    {
                        hfu.IsEnabled = true;
                    }

                    if (hcb.IsEditRestricted(hcc) && !(((OBJEKTDATA)((ListItemModel)list.SelectedItem).Tag).OwnerTreeNodeStructure.Parent.Tag.Typ == Telves.Comms.Core.Enums.TYP.NK_SystemNode))
                    {
                        hfu.IsEnabled = false;
                    }
                }
            }

            if (list == hgf)
            {
                if (list.SelectedIndex == -1)
                {
                    hgm.IsEnabled = false;
                }
                else
                {

                    hgm.IsEnabled = true;

                    if (list.SelectedItem != null && ((ListItemModel)list.SelectedItem).GetActive() || ((OBJEKTDATA)((ListItemModel)list.SelectedItem).Tag).Typ == Telves.Comms.Core.Enums.TYP.DATA_NKS)
                    {

                        if (list.SelectedItem != null && hcc.ZavislostiAdresaDat(((OBJEKTDATA)((ListItemModel)list.SelectedItem).Tag)).Count > 0)
                        {
                            hgm.IsEnabled = false;
                        }
                        else
                        {
                            hgm.IsEnabled = true;
                        }
                    }
                }
            }
        }

        internal void RefreshAll()
        {

            if ((object)hcc != null)
            {

                hcc.ListChyb.Clear();
                hcc.ListWarning.Clear();

                hcc.Check((SYSTEMDATAKONST)null);

                hcc.RebuildZpetneOdkazy();
                hcc.RebuildPoradiZobrazeni();

                LoadDisplayOrderGrid();
                RefreshCheckStatus();
            }
        }

        private void iqj()
        {
            hnq.Visibility = Visibility.Collapsed;
            hos.Visibility = Visibility.Collapsed;

            hoz.Visibility = Visibility.Collapsed;
            hoz.Visibility = Visibility.Collapsed;
            hpe.Visibility = Visibility.Collapsed;

            hpl.Visibility = Visibility.Collapsed;
            hpn.Visibility = Visibility.Collapsed;
            IntegerPanel.Visibility = Visibility.Collapsed;

            hpr.Visibility = Visibility.Collapsed;
            hpt.Visibility = Visibility.Collapsed;

            hpv.Visibility = Visibility.Collapsed;
            hpy.Visibility = Visibility.Collapsed;
            hpt.Visibility = Visibility.Collapsed;
            hqs.Visibility = Visibility.Collapsed;
            hvs.Visibility = Visibility.Collapsed;
            AddressPanel.Visibility = Visibility.Collapsed;
            htw.Visibility = Visibility.Collapsed;
            hum.Visibility = Visibility.Collapsed;
            huv.Visibility = Visibility.Collapsed;

            huy.Visibility = Visibility.Collapsed;
            hvj.Visibility = Visibility.Collapsed;
            hvb.Visibility = Visibility.Collapsed;
            hvu.Visibility = Visibility.Collapsed;
            hwd.Visibility = Visibility.Collapsed;
            hwf.Visibility = Visibility.Collapsed;
            hwh.Visibility = Visibility.Collapsed;
            hwo.Visibility = Visibility.Collapsed;
            hwq.Visibility = Visibility.Collapsed;
            hws.Visibility = Visibility.Collapsed;
            hwu.Visibility = Visibility.Collapsed;
            hwx.Visibility = Visibility.Collapsed;
            hwz.Visibility = Visibility.Collapsed;
            hxc.Visibility = Visibility.Collapsed;
            hxe.Visibility = Visibility.Collapsed;
            hxi.Visibility = Visibility.Collapsed;
            iar.Visibility = Visibility.Collapsed;
            iav.Visibility = Visibility.Collapsed;
            iax.Visibility = Visibility.Collapsed;
            ibb.Visibility = Visibility.Collapsed;
            iaz.Visibility = Visibility.Collapsed;
            ibd.Visibility = Visibility.Collapsed;
            ibf.Visibility = Visibility.Collapsed;
            ibi.Visibility = Visibility.Collapsed;
            ibk.Visibility = Visibility.Collapsed;
            hok.Visibility = Visibility.Collapsed;
            hoi.Visibility = Visibility.Collapsed;
            hoi.Visibility = Visibility.Collapsed;
            ibm.Visibility = Visibility.Collapsed;
            hxg.Visibility = Visibility.Collapsed;

            hjg.Visibility = Visibility.Collapsed;
            hnt.Visibility = Visibility.Collapsed;
            ibo.Visibility = Visibility.Collapsed;
            icc.Visibility = Visibility.Collapsed;
            hom.Visibility = Visibility.Collapsed;
            hop.Visibility = Visibility.Collapsed;

            Panel684.Visibility = Visibility.Collapsed;
            Panel686.Visibility = Visibility.Collapsed;
            iep.Visibility = Visibility.Collapsed;
            ier.Visibility = Visibility.Collapsed;
            iet.Visibility = Visibility.Collapsed;
            Panel695.Visibility = Visibility.Collapsed;
            iev.Visibility = Visibility.Collapsed;

            CollapseSecondaryPanels();

            hoc.Visibility = Visibility.Collapsed;
            hof.Visibility = Visibility.Collapsed;
            ifd.Visibility = Visibility.Collapsed;
            huo.Visibility = Visibility.Collapsed;
            hqe.Visibility = Visibility.Collapsed;
            ifp.Visibility = Visibility.Collapsed;
            Panel379.Visibility = Visibility.Collapsed;
            Panel381.Visibility = Visibility.Collapsed;
            huq.Visibility = Visibility.Collapsed;
            ikv.Visibility = Visibility.Collapsed;
            hqo.Visibility = Visibility.Collapsed;
            BarometricPanel.Visibility = Visibility.Collapsed;
            ifx.Visibility = Visibility.Collapsed;
            ihw.Visibility = Visibility.Collapsed;
            huk.Visibility = Visibility.Collapsed;
            iim.Visibility = Visibility.Collapsed;
            iin.Visibility = Visibility.Collapsed;
            iir.Visibility = Visibility.Collapsed;
            htz.Visibility = Visibility.Collapsed;
            Panel362.Visibility = Visibility.Collapsed;
            iiv.Visibility = Visibility.Collapsed;
            hus.Visibility = Visibility.Collapsed;
            hut.Visibility = Visibility.Collapsed;
            huu.Visibility = Visibility.Collapsed;
            iex.Visibility = Visibility.Collapsed;
            ifb.Visibility = Visibility.Collapsed;
            hqm.Visibility = Visibility.Collapsed;
            hqq.Visibility = Visibility.Collapsed;
            iat.Visibility = Visibility.Collapsed;
            hug.Visibility = Visibility.Collapsed;
            hui.Visibility = Visibility.Collapsed;
            hue.Visibility = Visibility.Collapsed;
            huc.Visibility = Visibility.Collapsed;
            hov.Visibility = Visibility.Collapsed;
            hpc.Visibility = Visibility.Collapsed;

            hqk.Visibility = Visibility.Collapsed;
            DensityPanel.Visibility = Visibility.Collapsed;
            iie.Visibility = Visibility.Collapsed;
            Panel818.Visibility = Visibility.Collapsed;
            hqb.Visibility = Visibility.Collapsed;
            hxx.Visibility = Visibility.Collapsed;
            hxo.Visibility = Visibility.Collapsed;
            hqh.Visibility = Visibility.Collapsed;
            ijc.Visibility = Visibility.Collapsed;
            hpp.Visibility = Visibility.Collapsed;

            Panel855.Visibility = Visibility.Collapsed;
        }

        private void CollapseSecondaryPanels()
        {
            ijh.Visibility = Visibility.Collapsed;
            iji.Visibility = Visibility.Collapsed;
            ijk.Visibility = Visibility.Collapsed;
            ikr.Visibility = Visibility.Collapsed;
            Panel931.Visibility = Visibility.Collapsed;
            ikh.Visibility = Visibility.Collapsed;
            ikj.Visibility = Visibility.Collapsed;
            ikl.Visibility = Visibility.Collapsed;
            ikn.Visibility = Visibility.Collapsed;
            ilb.Visibility = Visibility.Collapsed;
            ikp.Visibility = Visibility.Collapsed;
            iky.Visibility = Visibility.Collapsed;
            iku.Visibility = Visibility.Collapsed;
            Panel940.Visibility = Visibility.Collapsed;
            ide.Visibility = Visibility.Collapsed;
            idg.Visibility = Visibility.Collapsed;
            ijm.Visibility = Visibility.Collapsed;
            ijo.Visibility = Visibility.Collapsed;
            ijq.Visibility = Visibility.Collapsed;
            ijs.Visibility = Visibility.Collapsed;
            iju.Visibility = Visibility.Collapsed;
            ijw.Visibility = Visibility.Collapsed;
            ijy.Visibility = Visibility.Collapsed;
            ika.Visibility = Visibility.Collapsed;
            ikc.Visibility = Visibility.Collapsed;
            ike.Visibility = Visibility.Collapsed;
        }

        private void iqn()
        {
            hoi.Visibility = Visibility.Visible;
            hok.Visibility = Visibility.Visible;
            hoz.Visibility = Visibility.Visible;
            hpe.Visibility = Visibility.Visible;
            hpn.Visibility = Visibility.Visible;
            IntegerPanel.Visibility = Visibility.Visible;
            hpr.Visibility = Visibility.Visible;
            hpt.Visibility = Visibility.Visible;
            hpv.Visibility = Visibility.Visible;
            hpy.Visibility = Visibility.Visible;
            hwf.Visibility = Visibility.Visible;
        }

        private void iqo()
        {
            hoi.Visibility = Visibility.Visible;
            hok.Visibility = Visibility.Visible;
            hpt.Visibility = Visibility.Visible;
            hwf.Visibility = Visibility.Visible;

            if (HasBothFabrics())
            {
                hxg.Visibility = Visibility.Visible;
            }
            else
            {
                hwd.Visibility = Visibility.Visible;
            }

            if (hcb.CurrentViewMode == global::e.ViewModes.ViewMode.Mírné)
            {
                hom.Visibility = Visibility.Visible;
                hop.Visibility = Visibility.Visible;
            }
        }

        private void iqp()
        {
            hoi.Visibility = Visibility.Visible;
            hok.Visibility = Visibility.Visible;
            hvu.Visibility = Visibility.Visible;
        }

        private void iqs()
        {
            huo.Visibility = Visibility.Visible;
            ijh.Visibility = Visibility.Visible;
            iju.Visibility = Visibility.Visible;
            iiv.Visibility = Visibility.Visible;
        }

        private void iqt()
        {
            huo.Visibility = Visibility.Visible;
            ijc.Visibility = Visibility.Visible;
        }

        private void iqu()
        {
            iji.Visibility = Visibility.Visible;
            ijk.Visibility = Visibility.Visible;
            hum.Visibility = Visibility.Visible;
            ijh.Visibility = Visibility.Visible;
            hfp.Visibility = Visibility.Visible;

            if (hcb.CurrentViewMode == global::e.ViewModes.ViewMode.Mírné)
            {
                AddressPanel.Visibility = Visibility.Collapsed;
                hpt.Visibility = Visibility.Collapsed;
                huk.Visibility = Visibility.Visible;
                htz.Visibility = Visibility.Visible;
            }
            else
            {
                AddressPanel.Visibility = Visibility.Visible;
                hpt.Visibility = Visibility.Visible;
                htw.Visibility = Visibility.Visible;
            }
        }

        private void iqv()
        {
            hoi.Visibility = Visibility.Visible;
            hok.Visibility = Visibility.Visible;
            hwo.Visibility = Visibility.Visible;
            hwq.Visibility = Visibility.Visible;
            hws.Visibility = Visibility.Visible;
            if (hcb.CurrentViewMode == global::e.ViewModes.ViewMode.Mírné)
            {
                hwu.Visibility = Visibility.Visible;
            }
        }

        private void iqw()
        {
            hoi.Visibility = Visibility.Visible;
            hok.Visibility = Visibility.Visible;
            AddressPanel.Visibility = Visibility.Visible;
            htw.Visibility = Visibility.Visible;
            hpt.Visibility = Visibility.Visible;
            if (hcb.CurrentViewMode == global::e.ViewModes.ViewMode.Mírné)
            {
                htz.Visibility = Visibility.Visible;
            }
        }

        private void iqx()
        {
            hoi.Visibility = Visibility.Visible;
            hok.Visibility = Visibility.Visible;
            hwo.Visibility = Visibility.Visible;
            hwq.Visibility = Visibility.Visible;
            hws.Visibility = Visibility.Visible;
            if (hcb.CurrentViewMode == global::e.ViewModes.ViewMode.Mírné)
            {
                hwu.Visibility = Visibility.Visible;
            }

            ijh.Visibility = Visibility.Visible;
            ijm.Visibility = Visibility.Visible;
        }

        private void iqy()
        {
            hoi.Visibility = Visibility.Visible;
            hok.Visibility = Visibility.Visible;
            hoz.Visibility = Visibility.Visible;

            if (hcb.CurrentViewMode == global::e.ViewModes.ViewMode.Mírné)
            {
                hwo.Visibility = Visibility.Visible;
                hpt.Visibility = Visibility.Visible;
            }

            hwx.Visibility = Visibility.Visible;
            hwz.Visibility = Visibility.Visible;
            hxc.Visibility = Visibility.Visible;
            hxe.Visibility = Visibility.Visible;
            ibf.Visibility = Visibility.Visible;
            ijh.Visibility = Visibility.Visible;
            ijm.Visibility = Visibility.Visible;
        }

        private void iqz()
        {
            hoi.Visibility = Visibility.Visible;
            hok.Visibility = Visibility.Visible;
            AddressPanel.Visibility = Visibility.Visible;
            htw.Visibility = Visibility.Visible;
            hpt.Visibility = Visibility.Visible;
            if (hcb.CurrentViewMode == global::e.ViewModes.ViewMode.Mírné)
            {
                htz.Visibility = Visibility.Visible;
            }
            ibf.Visibility = Visibility.Visible;
            ijh.Visibility = Visibility.Visible;
            ijm.Visibility = Visibility.Visible;
        }

        private void ira()
        {
            hoi.Visibility = Visibility.Visible;
            hok.Visibility = Visibility.Visible;
            iar.Visibility = Visibility.Visible;
            iav.Visibility = Visibility.Visible;
            iax.Visibility = Visibility.Visible;
            ibb.Visibility = Visibility.Visible;
            iaz.Visibility = Visibility.Visible;
            ibd.Visibility = Visibility.Visible;
            ibf.Visibility = Visibility.Visible;
            ibm.Visibility = Visibility.Visible;
        }

        private void irb()
        {
            hoi.Visibility = Visibility.Visible;
            hok.Visibility = Visibility.Visible;
            Panel686.Visibility = Visibility.Visible;
            Panel684.Visibility = Visibility.Visible;
            hom.Visibility = Visibility.Visible;

            if (hcb.CurrentViewMode == global::e.ViewModes.ViewMode.Mírné)
            {
                ijh.Visibility = Visibility.Visible;
                Panel940.Visibility = Visibility.Visible;
            }
        }

        private void irc()
        {
            hoi.Visibility = Visibility.Visible;
            hok.Visibility = Visibility.Visible;
            hwo.Visibility = Visibility.Visible;
            hwq.Visibility = Visibility.Visible;
            hws.Visibility = Visibility.Visible;

            hwu.Visibility = Visibility.Visible;
            ier.Visibility = Visibility.Visible;
            iet.Visibility = Visibility.Visible;
            Panel695.Visibility = Visibility.Visible;
            ijh.Visibility = Visibility.Visible;
            iju.Visibility = Visibility.Visible;
        }

        private void ird(int showPanel206, int showPanel242, int showPanel697)
        {
            hoi.Visibility = Visibility.Visible;
            hok.Visibility = Visibility.Visible;
            if (showPanel206 == 1)
            {
                hom.Visibility = Visibility.Visible;
            }
            if (showPanel242 == 1)
            {
                hpt.Visibility = Visibility.Visible;
            }
            if (showPanel697 == 1)
            {
                iev.Visibility = Visibility.Visible;
            }
        }

        private void ire()
        {
            hoi.Visibility = Visibility.Visible;
            hok.Visibility = Visibility.Visible;
            hpt.Visibility = Visibility.Visible;
            hom.Visibility = Visibility.Visible;
            hqo.Visibility = Visibility.Visible;
            hpl.Visibility = Visibility.Visible;
        }

        private void irf()
        {
            hoi.Visibility = Visibility.Visible;
            hok.Visibility = Visibility.Visible;
            hpt.Visibility = Visibility.Visible;
            hpl.Visibility = Visibility.Visible;
            hoz.Visibility = Visibility.Visible;
        }

        private void irg()
        {

            hoi.Visibility = Visibility.Visible;
            hok.Visibility = Visibility.Visible;
            hpt.Visibility = Visibility.Visible;
            hom.Visibility = Visibility.Visible;
            hoz.Visibility = Visibility.Visible;
        }

        private void irh()
        {

            hoi.Visibility = Visibility.Visible;
            hok.Visibility = Visibility.Visible;
            hom.Visibility = Visibility.Visible;
            hop.Visibility = Visibility.Visible;
            ifp.Visibility = Visibility.Visible;
        }

        private bool HasBothFabrics()
        {

            var jeNaplneno = haz.CoefficientConverter1 != null
                && haz.CoefficientConverter2 != null;

            return jeNaplneno ? true : false;
        }

        private void UpdateInputSelection()
        {
            var velicinaData = hcu as Telves.Comms.Core.DataFabric.PARAM.VELICINADATA;
            if (velicinaData == null)
            {
                return;
            }

            if (velicinaData.OwnerTreeNodeStructure != null)
            {

                if (hou.IsLoaded && hou.SelectedItem != null)
                {

                    velicinaData.Vstup = Convert.ToByte(((ComboBoxItem)hou.SelectedItem).Tag);
                    var volneVtupy = hcc.SeznamVolnychVstupu(velicinaData.Parent, velicinaData.Typ);

                    foreach (var polozkaVstupu in hou.Items)
                    {
                        var polozka = (ComboBoxItem)polozkaVstupu;
                        polozka.IsEnabled = volneVtupy.Contains(Convert.ToByte(polozka.Tag));
                    }
                }
            }
        }

        private void iro()
        {

            heg.IsChecked = false;
            heh.IsChecked = false;
            hei.IsChecked = false;
            hej.IsChecked = false;
            hek.IsChecked = false;
            hel.IsChecked = false;
            hem.IsChecked = false;
            hen.IsChecked = false;
            hit.IsChecked = false;
            hep.IsChecked = false;
            heo.IsChecked = false;
        }

        private void UpdateSummary()
        {

            hri.Style = FindResource(@"LabelAdvancedWarning") as Style;
            hri.Visibility = Visibility.Visible;

            if (hqt.SelectedIndex == 6 || hqt.SelectedIndex == 9)
            {
                string celkemSlozeni = string.Empty;

                if (hqt.SelectedIndex == 6)
                {

                    celkemSlozeni = (hcc.SystemData.C1H4 + hcc.SystemData.N2_H2 + hcc.SystemData.CO2 + hcc.SystemData.C2H6 + hcc.SystemData.C3H8 + hcc.SystemData.H2O + hcc.SystemData.H2S + hcc.SystemData.H2 + hcc.SystemData.CO + hcc.SystemData.O2 + hcc.SystemData.iC4H10 + hcc.SystemData.nC4H10 + hcc.SystemData.iC5H12 + hcc.SystemData.nC5H12 + hcc.SystemData.C6H14 + hcc.SystemData.C7H16 + hcc.SystemData.C8H18 + hcc.SystemData.C9H20 + hcc.SystemData.C10H22 + hcc.SystemData.He + hcc.SystemData.Ar).ToString("F2");
                    hri.Text = CommonCore.Properties.Resources.sArchivSlozeniPlynu + "\n" + CommonCore.Properties.Resources.sSoucet + "\n" + celkemSlozeni + @"%";
                }

                if (hqt.SelectedIndex == 9)
                {
                    celkemSlozeni = (hcc.SystemData.C1H4 + hcc.SystemData.N2_H2 + hcc.SystemData.CO2 + hcc.SystemData.C2H6 + hcc.SystemData.C3H8 + hcc.SystemData.H2 + hcc.SystemData.iC4H10 + hcc.SystemData.nC4H10 + hcc.SystemData.iC5H12 + hcc.SystemData.nC5H12 + hcc.SystemData.C6H14 + hcc.SystemData.He).ToString("F2");
                    hri.Text = CommonCore.Properties.Resources.sArchivSlozeniPlynu + "\n" + CommonCore.Properties.Resources.sSoucet + "\n" + celkemSlozeni + @"%";
                }

                if (Convert.ToDouble(celkemSlozeni) < 99.99 || Convert.ToDouble(celkemSlozeni) > 100.01)
                {
                    hri.Style = FindResource(@"LabelError") as Style;
                }
            }
            else
            {
                hri.Text = CommonCore.Properties.Resources.sSlozeniPlynuProcenta;
            }
        }

        private void UpdateCountLabel()
        {
            if (this.hcu != null && Telves.Comms.Core.Enums.In(this.hcu.Typ, Telves.Comms.Core.Enums.TYP.VEL_VOLUME_FLOW_F, Telves.Comms.Core.Enums.TYP.VEL_ENERGY_FLOW_F))
            {
                var celkemMist = 0;
                var celkemMistVcetneMezery = 0;
                if (this.IsCompact)
                {
                    celkemMist = 11;
                    celkemMistVcetneMezery = 15;
                }
                else
                {
                    celkemMist = 10;
                    celkemMistVcetneMezery = 14;
                }

                var celkemCelychMist = 0;
                if (this.hcu.Typ == Telves.Comms.Core.Enums.TYP.VEL_VOLUME_FLOW_F)
                {
                    if (this.hcc.SystemData.PocetCelychMistObjemPrep == 0)
                    {
                        celkemCelychMist = celkemMist;
                    }
                    else
                    {
                        celkemCelychMist = this.hcc.SystemData.PocetCelychMistObjemPrep;
                    }
                }

                if (this.hcu.Typ == Telves.Comms.Core.Enums.TYP.VEL_ENERGY_FLOW_F)
                {
                    if (((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)this.hcu).PocetCelychMist == 0)
                    {
                        celkemCelychMist = celkemMist;
                    }
                    else
                    {
                        celkemCelychMist = ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)this.hcu).PocetCelychMist;
                    }
                }

                var znakPopisku = string.Empty;

                for (int i = 0; i < celkemCelychMist; i++)
                {

                    znakPopisku += 0;
                }
                znakPopisku += ".";

                try
                {

                    if (((Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA)this.hcu).Desetiny < (celkemMistVcetneMezery - 1) - celkemCelychMist)
                    {
                        for (int i = 0; i < ((Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA)this.hcu).Desetiny; i++)
                        {
                            znakPopisku += 0;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < (celkemMistVcetneMezery - 1) - celkemCelychMist; i++)
                        {
                            znakPopisku += 0;
                        }
                    }
                }
                catch (Exception ex)
                {
                    hcb.ShowError(ex.Message);
                }

                hwg.Content = znakPopisku;
            }

        }

        private void UpdatePreview()
        {
            string sReakcni = string.Empty;

            if (iaw.SelectedItem == null)
            {
                ibm.Visibility = Visibility.Collapsed;
            }

            if (end.SelectedItem != null)
            {
                sReakcni = ((ComboBoxItem)end.SelectedItem).Content.ToString();
            }
            else
            {
                sReakcni = CommonCore.Properties.Resources.sNeni;
            }

            if (iaw.SelectedItem != null && iba.SelectedItem != null)
            {
                string zprava = string.Empty;

                if (iax.Visibility == Visibility.Visible && iay.SelectedItem != null)
                {
                    zprava = @"S" + sReakcni + @"cislo " + ((ComboBoxItem)iaw.SelectedItem).Content.ToString() + @"a " + ((ComboBoxItem)iay.SelectedItem).Content.ToString() + @" " + ibc.Text;
                }
                else
                {
                    zprava = @"S" + sReakcni + @"cislo " + ((ComboBoxItem)iaw.SelectedItem).Content.ToString() + @" je " + ((ComboBoxItem)iba.SelectedItem).Content.ToString() + "\n" + ibc.Text;
                }

                ibn.Content = zprava;
                ibm.Visibility = Visibility.Visible;
            }
        }

        private void PopulateItemsList()
        {
            hgp.Items.Clear();

            Telves.Comms.Core.Enums.TYP typUtvar;

            typUtvar = GetTypeForTabIndex(Convert.ToByte(hct.jdy));

            for (int i = 0; i < hcc.Nodes[0].Nodes.Count; i++)
            {

                var volneVstupy = hcc.SeznamVolnychVstupu(hcc.Nodes[0].Nodes[i].Tag, typUtvar);

                foreach (var volnyVstup in volneVstupy)
                {

                    var tvPoloze = new ListItemModel();

                    tvPoloze.Name = hcc.Nodes[0].Nodes[i].Tag.OwnerTreeNodeStructure.Text;

                    tvPoloze.InputNumber = (volnyVstup + 1).ToString();
                    tvPoloze.SetRank(volnyVstup);

                    tvPoloze.Mark = imx((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)hcc.Nodes[0].Nodes[i].Tag);
                    tvPoloze.Tag = hcc.Nodes[0].Nodes[i].Tag;

                    var bPovinnyPrechod = typUtvar == Telves.Comms.Core.Enums.TYP.VEL_ENERGY_FLOW_F;
                    if (bPovinnyPrechod)
                    {

                        var bTextCestySPrechodem = Telves.Comms.Core.Enums.In(hcc.Nodes[0].Nodes[i].Tag.Typ, Telves.Comms.Core.Enums.TYP.ARCH_VALUES_HEAT_F, Telves.Comms.Core.Enums.TYP.ARCH_VALUES_HEAT_R);

                        if (bTextCestySPrechodem)
                        {
                            tvPoloze.InputNumber += @" + " + CommonCore.Properties.Resources.sTeplota;
                        }
                        if (hcc.Nodes[0].Nodes[i].Tag.Typ == Telves.Comms.Core.Enums.TYP.ARCB_CRITICAL_ENG)
                        {
                            tvPoloze.InputNumber += @" + " + CommonCore.Properties.Resources.sVykon;
                        }

                        if (CommonCore.CommonParam.jeZarizeniTypHW_E3(hcc.Nodes[0].Nodes[i].Tag))
                        {
                            tvPoloze.InputNumber = tvPoloze.InputNumber + @" (" + CommonCore.Properties.Resources.sNF + @")";
                        }

                        if (hcc.Nodes[0].Nodes[i].Tag.Typ == Telves.Comms.Core.Enums.TYP.TUV)
                        {

                            bool jdeO_STD = volnyVstup == 0 || volnyVstup == 1;
                            if (jdeO_STD)
                            {
                                tvPoloze.InputNumber = tvPoloze.InputNumber + @" (" + CommonCore.Properties.Resources.sVF + @" ≡ " + CommonCore.Properties.Resources.sNF + @")";
                            }
                            else
                            {
                                tvPoloze.InputNumber = tvPoloze.InputNumber + @" (" + CommonCore.Properties.Resources.sNF + @")";
                            }

                        }
                    }

                    bool jdeOCidloKeDvouBitum = Telves.Comms.Core.Enums.In(hcc.Nodes[0].Nodes[i].Tag.Typ, Telves.Comms.Core.Enums.TYP.I2CITAC_RS485, Telves.Comms.Core.Enums.TYP.I2CITAC, Telves.Comms.Core.Enums.TYP.CITAC_I2C);
                    if (jdeOCidloKeDvouBitum)
                    {
                        var bPouzitOdpovidajiciXunit = !(typUtvar == Telves.Comms.Core.Enums.TYP.VEL_TEMPERATURE_GAS);
                        if (bPouzitOdpovidajiciXunit)
                        {
                            var isxOdpovidajiciXunit = typUtvar == Telves.Comms.Core.Enums.TYP.VEL_PRESSURE;
                            if (isxOdpovidajiciXunit)
                            {

                                var jeToUrcityTypPro1_4 = Telves.Comms.Core.Enums.In(hcc.Nodes[0].Nodes[i].Tag.Typ, Telves.Comms.Core.Enums.TYP.I2CITAC_RS485, Telves.Comms.Core.Enums.TYP.CITAC_I2C) && volnyVstup < 4;

                                if (jeToUrcityTypPro1_4)
                                {
                                    hgp.Items.Add(tvPoloze);
                                }
                                if (hcc.Nodes[0].Nodes[i].Tag.Typ == Telves.Comms.Core.Enums.TYP.I2CITAC && volnyVstup < 3)
                                {
                                    hgp.Items.Add(tvPoloze);
                                }
                            }
                            else
                            {
                                hgp.Items.Add(tvPoloze);
                            }
                        }

                    }
                    else
                    {
                        hgp.Items.Add(tvPoloze);
                    }
                }
            }

            if (hgp.Items.Count == 0)
            {
                hgo.Visibility = Visibility.Collapsed;
                hgp.Visibility = Visibility.Collapsed;
                hgr.Visibility = Visibility.Visible;
            }
            else
            {
                hcb.AnimateFade(hgo, true, false, 2.5);
                hgo.Visibility = Visibility.Visible;
                hgp.Visibility = Visibility.Visible;
                hgr.Visibility = Visibility.Collapsed;
            }
        }

        private void UpdateMixtureTypeVisibility()
        {
            try
            {
                for (int i = 0; i < hqt.Items.Count; i++)
                {

                    if (Telves.Comms.Core.Constants.MoznaKombinaceRegionNormaElcor3[(byte)hcc.SystemData.RegionPouziti,i] == true)
                    {
                        ((ComboBoxItem)hqt.Items[i]).Visibility = Visibility.Visible;
                    }
                    else
                    {
                        ((ComboBoxItem)hqt.Items[i]).Visibility = Visibility.Collapsed;
                    }
                }
            }
            catch { }
        }

        public void BuildObjectTree(Telves.Comms.Core.DataFabric.PARAM.TreeStructure lTreeStruct, TreeView tvMenu)
        {
            if (tvMenu == null)
            {
                return;
            }

            tvMenu.Items.Clear();
            tvMenu.Tag = lTreeStruct;

            var tviRoot = new TreeViewItem();

            tviRoot.Tag = lTreeStruct.SystemData;

            var spHeader = new StackPanel();
            spHeader.Orientation = Orientation.Horizontal;

            var img = new System.Windows.Controls.Image();
            img.Source = GetTypeIcon(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)tviRoot.Tag).Typ);
            img.Height = 16;
            img.Width = 16;

            var tbxTextOfHeader = new TextBlock();
            tbxTextOfHeader.Text = lTreeStruct.Nodes[0].Text;
            tbxTextOfHeader.Margin = new Thickness(5, 0, 0, 0);
            ConfigureNodeText(tbxTextOfHeader, lTreeStruct.Nodes[0]);

            spHeader.Children.Add(img);
            spHeader.Children.Add(tbxTextOfHeader);

            tviRoot.Header = spHeader;
            tviRoot.DataContext = lTreeStruct.Nodes[0].Text;

            if (lTreeStruct != null && lTreeStruct.Nodes.Count > 0 && tvMenu != null)
            {

                for (int i = 0; i < lTreeStruct.Nodes[0].Nodes.Count; i++)
                {
                    var tviParent = new TreeViewItem();
                    tviParent.Tag = lTreeStruct.Nodes[0].Nodes[i].Tag;

                    var spParentHeader = new StackPanel();
                    spParentHeader.Orientation = Orientation.Horizontal;

                    var img2 = new System.Windows.Controls.Image();
                    img2.Source = GetTypeIcon(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)tviParent.Tag).Typ);
                    img2.Height = 16;
                    img2.Width = 16;

                    var tbxTextOfParentHeader = new TextBlock();
                    tbxTextOfParentHeader.Text = lTreeStruct.Nodes[0].Nodes[i].Text;
                    tbxTextOfParentHeader.Margin = new Thickness(5, 0, 0, 0);
                    ConfigureNodeText(tbxTextOfParentHeader, lTreeStruct.Nodes[0].Nodes[i]);

                    spParentHeader.Children.Add(img2);
                    spParentHeader.Children.Add(tbxTextOfParentHeader);

                    tviParent.Header = spParentHeader;
                    tviParent.DataContext = lTreeStruct.Nodes[0].Nodes[i].Text;

                    for (int k = 0; k < lTreeStruct.Nodes[0].Nodes[i].Nodes.Count; k++)
                    {
                        var tviChild = new TreeViewItem();
                        tviChild.Tag = lTreeStruct.Nodes[0].Nodes[i].Nodes[k].Tag;

                        var spChildHeader = new StackPanel();
                        spChildHeader.Orientation = Orientation.Horizontal;

                        var img3 = new System.Windows.Controls.Image();
                        img3.Source = GetTypeIcon(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)tviChild.Tag).Typ);
                        img3.Height = 16;
                        img3.Width = 16;

                        var tbxTextOfChildHeader = new TextBlock();
                        tbxTextOfChildHeader.Text = lTreeStruct.Nodes[0].Nodes[i].Nodes[k].Text;
                        tbxTextOfChildHeader.Margin = new Thickness(5, 0, 0, 0);
                        ConfigureNodeText(tbxTextOfChildHeader, lTreeStruct.Nodes[0].Nodes[i].Nodes[k]);

                        spChildHeader.Children.Add(img3);
                        spChildHeader.Children.Add(tbxTextOfChildHeader);

                        tviChild.Header = spChildHeader;
                        tviChild.DataContext = lTreeStruct.Nodes[0].Nodes[i].Nodes[k].Text;

                        tviParent.Items.Add(tviChild);
                    }

                    tviRoot.Items.Add(tviParent);
                }

                AddTreeItem(tvMenu, null, tviRoot);
            }

        }

        internal void ConfigureNodeText(TextBlock tbl, Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure oTreeNodeStrurcutre)
        {
        }

        internal void OpenContextMenu()
        {

            irz();

            if (hji.ContextMenu != null)
            {
                hji.ContextMenu.IsOpen = true;
            }
        }

        private object CreateMenuItem(AvailableTyp avTyp)
        {

            System.Windows.Controls.Image img = new System.Windows.Controls.Image();

            img.Source = LoadEmbeddedImage(GetTypeName(avTyp));
            img.Height = 16;
            img.Width = 16;

            MenuItem mn = new MenuItem();
            mn.Header = avTyp.Nazev;
            mn.Tag = avTyp;
            mn.IsEnabled = avTyp.Enable;
            mn.FontSize = 14;
            mn.FontWeight = FontWeights.Bold;
            mn.Icon = img;

           // This program has no maintenance view (the Configuration version hides disabled
           // entries only while its extra option is checked), so they stay visible and greyed.

            mn.Click += new System.Windows.RoutedEventHandler(AddObjectMenuItem_Click);

            if (avTyp.Menu == MENU.UNDEFINED)
                return new Separator();
            else
                return mn;
        }

        private void irz()
        {
            System.Windows.Controls.ContextMenu cm = new System.Windows.Controls.ContextMenu();

            if (hcc == null)
            {
                List<AvailableTyp> ls = new TreeStructure().ListAvailableSystem(OEM_Version.TELVES);
                foreach (var ls1 in ls)
                    cm.Items.Add(CreateMenuItem(ls1));
            }
            else if (hcc.SelectedNode != null)
            {

                List<AvailableTyp> ls = hcc.SelectedNode.ListAvailableVelicina(MENU.ADD_SYSTEM);
                foreach (var ls1 in ls)
                    cm.Items.Add(CreateMenuItem(ls1));

                for (int i = 0; i < cm.Items.Count; i++)
                {
                    if (cm.Items[i] is MenuItem)
                    {
                        MENU mn = ((AvailableTyp)((MenuItem)cm.Items[i]).Tag).Menu;
                        List<AvailableTyp> ls2 = hcc.SelectedNode.ListAvailableVelicina(mn);
                        foreach (var ls1 in ls2)
                            ((MenuItem)cm.Items[i]).Items.Add(CreateMenuItem(ls1));
                    }
                }
            }
            hji.ContextMenu = cm;
        }

        internal void DeleteSelectedObject()
        {
            OBJEKTDATA oPar = null;
            if (hcb.PromptUser(CommonCore.Properties.Resources.sSmazat + "\n" + hcc.SelectedNode.Tag.OwnerTreeNodeStructure.Text + " ?") == EventReturn.YES)
            {

                if (hcc.SelectedNode.Tag.Parent != null)
                {

                    oPar = hcc.SelectedNode.Tag.Parent as OBJEKTDATA;
                    iqg(hcc.SelectedNode.Tag.OwnerTreeNodeStructure);

                    foreach (OBJEKTDATA veL in hcc.ListOfAll(null))
                    {

                        if (veL == oPar)
                        {
                            hcc.SelectedNode = veL.OwnerTreeNodeStructure;
                            break;
                        }
                    }
                }
                else if (hcb.IsFeatureEnabled(global::e.ViewModes.FeatureKind.DeleteRootItem))
                {

                    hcc = null;
                    hji.Items.Clear();
                    hng.Items.Clear();
                    iqj();
                    ixj(false);
                }
                else
                    hcb.ShowStatusMessage(CommonCore.Properties.Resources.sNelzeSmazat + " aplikace musi obsahovat nejméně 1 element.");
            }

            if (oPar != null)
                iwl(oPar);
        }

        internal void isb(object itemTag)
        {

            if (hcb.jma == global::e.z.Administrator)
            {
                if (((TreeViewItem)hji.Items[0]).Tag == itemTag)
                {
                    ((TreeViewItem)hji.Items[0]).IsExpanded = true;
                    ((TreeViewItem)hji.Items[0]).IsSelected = true;
                    ((TreeViewItem)hji.Items[0]).BringIntoView();

                    iud(this.hnx, null);
                    return;
                }

                bool b = false;
                for (int i = 0; i < ((TreeViewItem)hji.Items[0]).Items.Count; i++)
                {
                    if (((TreeViewItem)((TreeViewItem)hji.Items[0]).Items[i]).Tag == itemTag)
                    {
                        ((TreeViewItem)((TreeViewItem)hji.Items[0]).Items[i]).IsExpanded = true;
                        ((TreeViewItem)((TreeViewItem)hji.Items[0]).Items[i]).BringIntoView();
                        ((TreeViewItem)((TreeViewItem)hji.Items[0]).Items[i]).IsSelected = true;
                        b = true;
                    }
                    else
                        for (int j = 0; j < ((TreeViewItem)((TreeViewItem)hji.Items[0]).Items[i]).Items.Count; j++)
                        {
                            if (((TreeViewItem)(((TreeViewItem)((TreeViewItem)hji.Items[0]).Items[i]).Items[j])).Tag == itemTag)
                            {
                                ((TreeViewItem)((TreeViewItem)hji.Items[0]).Items[i]).IsExpanded = true;
                                ((TreeViewItem)((TreeViewItem)((TreeViewItem)hji.Items[0]).Items[i]).Items[j]).BringIntoView();
                                ((TreeViewItem)((TreeViewItem)((TreeViewItem)hji.Items[0]).Items[i]).Items[j]).IsSelected = true;
                                b = true;
                                break;
                            }
                            else if (b) break;
                        }

                    if (b) break;
                }
            }
        }

        internal void isc()
        {

            if (hcc != null && hcb.jma == global::e.z.Administrator)
            {

                this.hji.SelectedItemChanged -= isl;
                this.hng.SelectionChanged -= ism;
                this.hcc.listView = hng;
                BuildObjectTree(hcc, hji);
                FillListView(hcc, hng);

                string fieldName = ((System.Windows.Data.Binding)hnh.DisplayMemberBinding).Path.Path;
                SortListView(fieldName, ListSortDirection.Ascending, hng);
                SortTreeItems(hji);
                UpdateNodeVisibility();
                isn();
                this.hng.SelectionChanged += ism;
                this.hji.SelectedItemChanged += isl;
                RefreshAll();
            }
        }

        public void AddTreeItem(TreeView treeViewControl, TreeViewItem parent, TreeViewItem item)
        {

            if (parent == null)
            {

                treeViewControl.Items.Add(item);
                foreach (TreeViewItem ti in treeViewControl.Items)
                {
                    if (ti == null)
                        continue;
                    ExpandItem(ti, false);
                    ti.IsExpanded = true;
                }
            }
            else
                parent.Items.Add(item);
        }

        internal void FillListView(TreeStructure treeStructure, System.Windows.Controls.ListView listView)
        {
            if (listView != null)
            {
                try
                {

                    listView.Items.Clear();

                    foreach (OBJEKTCISLODATA v in treeStructure.ListOfVeliciny(data => data != null))
                    {
                        ListItemModel mItem = new ListItemModel();
                        FillListItem(ref mItem, v);
                        listView.Items.Add(mItem);
                    }
                }
                catch (Exception ex)
                {

                    hcb.ShowError(CommonCore.Properties.Resources.sChybaOperace + ex.Message);
                }
            }
        }

        internal void FillListItem(ref ListItemModel xP, OBJEKTCISLODATA param)
        {
            xP.ImageData = GetTypeIcon(param.Typ);
            xP.Mark = CommonParam.dejOznaceniKoncovka(param);
            xP.Name = param.Nazev;
            xP.VisAddr = CommonParam.dejVisualAdr(param);

            xP.Tag = param;
        }

        private BitmapImage GetTypeIcon(TYP enTyp)
        {
            string resPath = CommonCore.Ikony.DejStringIkony(CommonCore.Ikony.DejTypIcony((Byte)enTyp)) + ".png";
            BitmapImage bi1 = LoadEmbeddedImage(resPath);
            return bi1;
        }

        internal BitmapImage LoadEmbeddedImage(string resPath)
        {
            Assembly asm = typeof(CommonCore.Properties.Resources).Assembly;
            string qualified = "CommonCore.Ikony.Release." + resPath;

            using (Stream stream = asm.GetManifestResourceStream(qualified))
            {
                if (stream == null)
                    throw new IOException("Embedded resource '" + qualified + "' is missing.");
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.StreamSource = stream;

                image.CacheOption = BitmapCacheOption.OnLoad;
                image.EndInit();
                return image;
            }
        }

        public void ExpandItem(TreeViewItem tvi, bool isSelected)
        {

            TreeViewItem tmpItem;
            if (isSelected)
            {
                foreach (object subItem in tvi.Items)
                    if ((tmpItem = (subItem as TreeViewItem)) != null)
                    {
                        ExpandItem(tmpItem, isSelected);
                        tmpItem.IsExpanded = true;
                    }
            }
            tvi.IsExpanded = true;
            tvi.IsSelected = true;
        }

        private void isl(object sender, RoutedPropertyChangedEventArgs<object> e)
        {

            hng.SelectionChanged -= ism;
            SyncTreeSelection();

            if ((TreeViewItem)(((TreeView)sender).SelectedItem) != null)
            {
                hcc.SelectedNode = ((OBJEKTDATA)((TreeViewItem)(((TreeView)sender).SelectedItem)).Tag).OwnerTreeNodeStructure;
                hcu = (OBJEKTDATA)((TreeViewItem)(((TreeView)sender).SelectedItem)).Tag;
            }
            hng.SelectionChanged += ism;
            isn();
        }

        private void ism(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {

            if (hng.SelectedItem != null)
            {

                this.hji.SelectedItemChanged -= isl;
                hcc.SelectedNode = ((OBJEKTDATA)((ListItemModel)hng.SelectedItem).Tag).OwnerTreeNodeStructure;
                hcu = (OBJEKTDATA)((ListItemModel)hng.SelectedItem).Tag;

                isb(((ListItemModel)hng.SelectedItem).Tag);
                isn();
                this.hji.SelectedItemChanged += isl;
            }
        }

        internal global::e.ViewModes.CalibrationResult ComputeCalibration(Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA equation)
        {
            double[] coefficients, numbers;
            List<Telves.Comms.Core.DataFabric.PARAM.VELICINADATA> quantities;
            global::e.ViewModes.CalibrationResult result;
            result = default(global::e.ViewModes.CalibrationResult);
            _ = equation.AdresaDatVeliciny;

            bool isEquation = equation.AdresaDatVeliciny.Typ == Telves.Comms.Core.Enums.TYP.ROVNICE;
            if (isEquation)
            {
                ValueBox687.Text = equation.MatVyraz;
                coefficients = new double[3];

                bool usesDecimalComma = System.Globalization.CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator == ",";
                if (usesDecimalComma)
                {
                    numbers = Regex.Matches(ValueBox687.Text, @"(\d+\,\d+)|(\d+)").OfType<Match>().Select(match => double.Parse(match.Value.Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                }
                else
                {
                    numbers = (Regex.Matches(ValueBox687.Text, @"(\d+\.\d+)|(\d+)").OfType<Match>().Select(match => double.Parse(match.Value))).ToArray();
                }

                bool hasCoefficients = numbers.Length > 2;
                if (hasCoefficients)
                {

                    Array.Copy(numbers, numbers.Length - 3, coefficients, 0, 3);
                    bool hasThree = coefficients.Length == 3;
                    if (hasThree)
                    {

                        result.Min = (4 * coefficients[2] - coefficients[1]) / coefficients[0];

                        result.Max = (20 * coefficients[2] - coefficients[1]) / coefficients[0];
                    }
                }
            }
            quantities = GetRelatedQuantities(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)equation).OwnerTreeNodeStructure);

            bool hasSingleQuantity = quantities.Count == 1;
            if (hasSingleQuantity)
            {
                result.Quantity = quantities[0];
            }
            return result;
        }

        internal void AddPortItem(string text, Telves.Comms.Core.Enums.ZARIZENIPORT port)
        {
            System.Windows.Controls.ComboBoxItem item = new System.Windows.Controls.ComboBoxItem();
            item.Content = text;
            item.Tag = port;
            hup.Items.Add(item);
        }

        internal void LoadPortOptions(bool enabled, global::e.ViewModes.PortGroup group, Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA device)
        {
            hup.Items.Clear();
            huo.Visibility = System.Windows.Visibility.Visible;
            huo.IsEnabled = enabled;

            bool notConstant = !CommonCore.CommonParam.jeKosnt_E3(device.GetSYSTEMDATAKONST());
            if (notConstant)
            {
                huo.Visibility = System.Windows.Visibility.Collapsed;
            }
            if (enabled)
            {
                switch (group)
                {
                    case global::e.ViewModes.PortGroup.Serial: { AddPortItem(Telves.Comms.Core.Constants.STR_COM1, Telves.Comms.Core.Enums.ZARIZENIPORT.COM1); AddPortItem(Telves.Comms.Core.Constants.STR_COM2, Telves.Comms.Core.Enums.ZARIZENIPORT.COM2); break; }
                    case global::e.ViewModes.PortGroup.Bus: { AddPortItem(Telves.Comms.Core.Constants.STR_BUSC1, Telves.Comms.Core.Enums.ZARIZENIPORT.BusC1); AddPortItem(Telves.Comms.Core.Constants.STR_BUSC2, Telves.Comms.Core.Enums.ZARIZENIPORT.BusC2); break; }
                    case global::e.ViewModes.PortGroup.All: { AddPortItem(Telves.Comms.Core.Constants.STR_COM1, Telves.Comms.Core.Enums.ZARIZENIPORT.COM1); AddPortItem(Telves.Comms.Core.Constants.STR_COM2, Telves.Comms.Core.Enums.ZARIZENIPORT.COM2); AddPortItem(Telves.Comms.Core.Constants.STR_BUSC1, Telves.Comms.Core.Enums.ZARIZENIPORT.BusC1); AddPortItem(Telves.Comms.Core.Constants.STR_BUSC2, Telves.Comms.Core.Enums.ZARIZENIPORT.BusC2); break; }
                }
            }
            else
            {

                AddPortItem(CommonCore.Properties.Resources.sZadny, Telves.Comms.Core.Enums.ZARIZENIPORT.COM1);
            }

            for (int index = 0; index < hup.Items.Count; index++)
            {
                bool isCurrentPort = (Telves.Comms.Core.Enums.ZARIZENIPORT)((System.Windows.Controls.ComboBoxItem)hup.Items[index]).Tag == ((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)device).Bit_PORT;
                if (isCurrentPort)
                {
                    hup.SelectedIndex = index;
                }
                Telves.Comms.Core.Enums.ZARIZENIPORT port = (Telves.Comms.Core.Enums.ZARIZENIPORT)((System.Windows.Controls.ComboBoxItem)hup.Items[index]).Tag;
                switch (port)
                {
                    case Telves.Comms.Core.Enums.ZARIZENIPORT.COM1:

                        bool hasRoomOnCom1 = hcc.PocetCidelIB0 < 2;
                        if (hasRoomOnCom1)
                        {
                            ((System.Windows.Controls.ComboBoxItem)hup.Items[index]).IsEnabled = true;
                        }
                        else
                        {
                            ((System.Windows.Controls.ComboBoxItem)hup.Items[index]).IsEnabled = false;
                        }

                        bool isConverterOnCom1 = device.Typ == Telves.Comms.Core.Enums.TYP.IP_KONVERTOR;
                        if (isConverterOnCom1)
                        {
                            ((System.Windows.Controls.ComboBoxItem)hup.Items[index]).IsEnabled = true;
                        }
                        break;
                    case Telves.Comms.Core.Enums.ZARIZENIPORT.COM2:

                        bool hasRoomOnCom2 = hcc.PocetCidelIB1 < 6;
                        if (hasRoomOnCom2)
                        {
                            ((System.Windows.Controls.ComboBoxItem)hup.Items[index]).IsEnabled = true;
                        }
                        else
                        {
                            ((System.Windows.Controls.ComboBoxItem)hup.Items[index]).IsEnabled = false;
                        }
                        bool isConverterOnCom2 = device.Typ == Telves.Comms.Core.Enums.TYP.IP_KONVERTOR;
                        if (isConverterOnCom2)
                        {
                            ((System.Windows.Controls.ComboBoxItem)hup.Items[index]).IsEnabled = true;
                        }
                        break;
                    case Telves.Comms.Core.Enums.ZARIZENIPORT.BusC1:
                        ((System.Windows.Controls.ComboBoxItem)hup.Items[index]).IsEnabled = !hcc.JeZarizeniNaCOM1;
                        break;
                    case Telves.Comms.Core.Enums.ZARIZENIPORT.BusC2:
                        ((System.Windows.Controls.ComboBoxItem)hup.Items[index]).IsEnabled = !hcc.JeZarizeniNaCOM2;
                        break;
                }
            }
        }

        internal int FindModemIndex(Telves.Comms.Core.Enums.BitControl_Modem modem)
        {
            for (int index = 0; index < ibw.Items.Count; index++)
            {

                bool isMatch = ((ListItemModel)((System.Windows.Controls.ComboBoxItem)ibw.Items[index]).Tag).GetOrder() == (int)modem;
                if (isMatch)
                {
                    return index;
                }
            }

            return 0;
        }

        private void iud(object sender, System.Windows.RoutedEventArgs e)
        {

            hdb = sender;
            iqj();
            hnx.IsChecked = false;
            hny.IsChecked = false;
            hnz.IsChecked = false;
            hoa.IsChecked = false;
            hob.IsChecked = false;
            bool isSetup = sender == hnx;
            if (isSetup)
            {
                hnx.IsChecked = true;
                ilw(hxj, null);
            }
            bool isTemperature = sender == hny;
            if (isTemperature)
            {
                hny.IsChecked = true;
                ShowTemperatureSettings();
            }
            bool isCalorific = sender == hnz;
            if (isCalorific)
            {
                hnz.IsChecked = true;
                ShowCalorificSettings();
            }
            bool isPressure = sender == hoa;
            if (isPressure)
            {
                hoa.IsChecked = true;
                ShowPressureSettings();
            }
            bool isInputs = sender == hob;
            if (isInputs)
            {
                hob.IsChecked = true;
                BuildInputEditors();
            }
        }

        private void iue(object sender, System.Windows.Input.KeyEventArgs e)
        {

            bool isNotEscape = !(e.Key == System.Windows.Input.Key.Escape);
            if (isNotEscape)
            {
                RefreshControl(sender);
                ((System.Windows.Controls.ComboBox)sender).IsDropDownOpen = true;
            }
        }

        internal void RefreshControl(object control)
        {

            bool isInputCombo = control == hou;
            if (isInputCombo)
            {
                UpdateInputSelection();
            }
            bool isChannelCombo = control == hoe;
            if (isChannelCombo)
            {
                UpdateAvailableNumbers();
            }
            bool isModemCombo = control == ibw;
            if (isModemCombo)
            {
                UpdateModemOptions();
            }
        }

        private void iug(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.Controls.Expander expander = (System.Windows.Controls.Expander)sender;

            expander.Expanded -= new System.Windows.RoutedEventHandler(iug);

            this.heu.IsExpanded = false;
            this.hey.IsExpanded = false;
            this.hfd.IsExpanded = false;
            this.hfi.IsExpanded = false;
            (sender as System.Windows.Controls.Expander).IsExpanded = true;
            (sender as System.Windows.Controls.Expander).Expanded += new System.Windows.RoutedEventHandler(iug);
        }

        private void iuh(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            CollectionView view = (CollectionView)CollectionViewSource.GetDefaultView(hng.Items);

            view.Filter = new Predicate<object>(item =>
            {
                bool noFilter = string.IsNullOrEmpty(hno.Text);
                bool matches;
                if (noFilter)
                {
                    matches = true;
                }
                else
                {

                    matches = (item as ListItemModel)?.Name.IndexOf(hno.Text, StringComparison.OrdinalIgnoreCase) >= 0;
                }
                return matches;
            });
            CollectionViewSource.GetDefaultView(hng.Items).Refresh();
        }

        private void ApplySelectedModem()
        {

            bool hasModem = ibw.SelectedItem != null && ((ListItemModel)((System.Windows.Controls.ComboBoxItem)ibw.SelectedItem).Tag).Tag != null;
            if (hasModem)
            {
                imv((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)((ListItemModel)((System.Windows.Controls.ComboBoxItem)ibw.SelectedItem).Tag).Tag);
                iti();
            }
            else
            {
                icc.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        private void UpdateCompensationFields(System.Windows.Controls.ComboBox comboBox)
        {
            bool isPressureBox = (object)comboBox == hvv && hvv.SelectedItem != null;
            if (isPressureBox)
            {

                Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA coefficients = (Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA)hcu;

                bool usesSubstitute = hvv.SelectedIndex == 0;
                if (usesSubstitute)
                {
                    coefficients.ModVypoctuTlaku = false;

                    coefficients.AdresaDatTlaku.Update((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)null);
                    hvw.Text = string.Format("{0}", Convert.ToDouble(coefficients.NahradniTlak) * Telves.Comms.Core.Constants.DigitJednotek[hcc.SystemData.TypTlakDefaultJednotka] + Telves.Comms.Core.Constants.OffsetJednotek[hcc.SystemData.TypTlakDefaultJednotka]);
                    hvx.Content = "[" + Telves.Comms.Core.ResourceString.GetJednotky(hcc.SystemData.TypTlakDefaultJednotka) + "]";
                }
                else
                {

                    coefficients.ModVypoctuTlaku = true;
                    coefficients.AdresaDatTlaku.Update((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)((System.Windows.Controls.ComboBoxItem)hvv.SelectedItem).Tag);
                    hvw.Text = string.Format("{0}", Convert.ToDouble(coefficients.NahradniTlak) * Telves.Comms.Core.Constants.DigitJednotek[((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)((System.Windows.Controls.ComboBoxItem)hvv.SelectedItem).Tag).TypJednotky] + Telves.Comms.Core.Constants.OffsetJednotek[((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)((System.Windows.Controls.ComboBoxItem)hvv.SelectedItem).Tag).TypJednotky]);
                    hvx.Content = "[" + Telves.Comms.Core.ResourceString.GetJednotky(((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)((System.Windows.Controls.ComboBoxItem)hvv.SelectedItem).Tag).TypJednotky) + "]";
                }
            }
            bool isTemperatureBox = (object)comboBox == hvy && hvy.SelectedItem != null;
            if (isTemperatureBox)
            {
                Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA coefficients = (Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA)hcu;

                bool usesSubstitute = hvy.SelectedIndex == 0;
                if (usesSubstitute)
                {
                    coefficients.ModVypoctuTeploty = false;
                    coefficients.AdresaDatTeploty.Update((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)null);
                    hvz.Text = string.Format("{0}", Convert.ToDouble(coefficients.NahradniTeplota) * Telves.Comms.Core.Constants.DigitJednotek[hcc.SystemData.TypTeplotaDefaultJednotka] + Telves.Comms.Core.Constants.OffsetJednotek[hcc.SystemData.TypTeplotaDefaultJednotka]);
                    hwa.Content = "[" + Telves.Comms.Core.ResourceString.GetJednotky(hcc.SystemData.TypTeplotaDefaultJednotka) + "]";
                }
                else
                {
                    coefficients.ModVypoctuTeploty = true;
                    coefficients.AdresaDatTeploty.Update((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)((System.Windows.Controls.ComboBoxItem)hvy.SelectedItem).Tag);
                    hvz.Text = string.Format("{0}", Convert.ToDouble(coefficients.NahradniTeplota) * Telves.Comms.Core.Constants.DigitJednotek[((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)((System.Windows.Controls.ComboBoxItem)hvy.SelectedItem).Tag).TypJednotky] + Telves.Comms.Core.Constants.OffsetJednotek[((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)((System.Windows.Controls.ComboBoxItem)hvy.SelectedItem).Tag).TypJednotky]);
                    hwa.Content = "[" + Telves.Comms.Core.ResourceString.GetJednotky(((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)((System.Windows.Controls.ComboBoxItem)hvy.SelectedItem).Tag).TypJednotky) + "]";
                }
            }
        }

        private void BuildInputEditors()
        {
            LoadMeasurementBindings();
            hct.jdt = hit;
            hit.IsChecked = true;
            iqj();
            hie.Visibility = System.Windows.Visibility.Visible;
            hnu.Header = CommonCore.Properties.Resources.sMericiPeriody;
            hnp.Visibility = System.Windows.Visibility.Visible;
            hnp.IsEnabled = true;
            ifd.Visibility = System.Windows.Visibility.Visible;

            ifj.Visibility = System.Windows.Visibility.Collapsed;
            ifm.Visibility = System.Windows.Visibility.Collapsed;
            ifi.Visibility = System.Windows.Visibility.Collapsed;

            ifh.Children.Clear();
            SavedSelections = new List<int>();
            hcz = new List<System.Windows.Controls.ComboBox>();
            hcz.Add(ife);
            hcz.Add(iff);
            hcz[0].Tag = hcb.DetailView.hcc.SystemData;
            hcz[1].Tag = hcb.DetailView.hcc.SystemData;
            hcz[0].Foreground = System.Windows.Media.Brushes.Black;
            hcz[1].Foreground = System.Windows.Media.Brushes.Black;
            ife.Tag = hcz[0].Tag;
            iff.Tag = hcz[1].Tag;
            ife.Items.Clear();
            iff.Items.Clear();
            for (int boxIndex = 0; boxIndex < hcz.Count; boxIndex++)
            {
                FillArchivePeriodCombo(hcz[boxIndex]);
            }
            List<object> inputDevices = new List<object>();
            for (int nodeIndex = 0; nodeIndex < hcb.DetailView.hcc.Nodes[0].Nodes.Count; nodeIndex++)
            {

                bool isInputDevice = hcb.DetailView.hcc.Nodes[0].Nodes[nodeIndex].Tag.Typ != Telves.Comms.Core.Enums.TYP.AVRIDLO_HW_E3 && !(hcb.DetailView.hcc.Nodes[0].Nodes[nodeIndex].Tag.Typ == Telves.Comms.Core.Enums.TYP.P0017_DESKA);
                if (isInputDevice)
                {
                    inputDevices.Add(hcb.DetailView.hcc.Nodes[0].Nodes[nodeIndex].Tag);
                }
            }
            for (int deviceIndex = 0; deviceIndex < inputDevices.Count; deviceIndex++)
            {
                Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA device = (Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(inputDevices[deviceIndex]);

                bool isMeasuredInput = device.Typ != Telves.Comms.Core.Enums.TYP.BITY_SPINAC_VSTUPU && !(device.Typ == Telves.Comms.Core.Enums.TYP.P0241_VSTUP_POCITADLA);
                if (isMeasuredInput)
                {
                    System.Windows.Controls.StackPanel row = new System.Windows.Controls.StackPanel();
                    row.Orientation = System.Windows.Controls.Orientation.Horizontal;
                    System.Windows.Controls.Label nameLabel = new System.Windows.Controls.Label();
                    nameLabel.Content = device.OwnerTreeNodeStructure.Text;
                    bool isHwE3 = CommonCore.CommonParam.jeZarizeniTypHW_E3(device);
                    if (isHwE3)
                    {
                        nameLabel.Content = CommonCore.Properties.Resources.sVstupovaDeska + " - " + Telves.Comms.Core.ResourceString.GetString(@"CPUObjektTextObjektVzorek") + ")";
                    }
                    nameLabel.MinWidth = 200;
                    System.Windows.Controls.ComboBox periodCombo = new System.Windows.Controls.ComboBox();
                    periodCombo.Tag = inputDevices[deviceIndex];
                    hcz.Add(periodCombo);
                    periodCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(itu);
                    periodCombo.DropDownClosed += new System.EventHandler(itv);
                    periodCombo.DropDownOpened += new System.EventHandler(itw);
                    periodCombo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                    FillArchivePeriodCombo(periodCombo);
                    System.Windows.Controls.Label portLabel = null;

                    for (int boxIndex = 0; boxIndex < hcz.Count; boxIndex++)
                    {
                        portLabel = new System.Windows.Controls.Label();
                        portLabel.Margin = new System.Windows.Thickness(20, 0, 0, 0);
                        portLabel.Content = BuildChannelTitle((Telves.Comms.Core.DataFabric.EntityFabric)hcz[boxIndex].Tag);
                    }
                    row.Children.Add(nameLabel);
                    row.Children.Add(periodCombo);
                    row.Children.Add(portLabel);
                    ifh.Children.Add(row);
                }
            }
            for (int i = 0; i < hcz.Count; i++)
            {

                bool isCounterInputs = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(hcz[i].Tag)).Typ == Telves.Comms.Core.Enums.TYP.CT_VSTUPU_8012;
                if (isCounterInputs)
                {
                    for (int childIndex = 0; childIndex < ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(hcz[i].Tag)).OwnerTreeNodeStructure.Nodes.Count; childIndex++)
                    {
                        bool isEncoder = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(hcz[i].Tag)).OwnerTreeNodeStructure.Nodes[childIndex].Tag is Telves.Comms.Core.DataFabric.PARAM.CITACDATA && ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(hcz[i].Tag)).OwnerTreeNodeStructure.Nodes[childIndex].Tag)).TypEncoderu == Telves.Comms.Core.Enums.TYPENKODERU.ENKO_AB;
                        if (isEncoder)
                        {
                            ifi.Visibility = System.Windows.Visibility.Visible;

                            int inputNumber = (((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(hcz[i].Tag)).OwnerTreeNodeStructure.Nodes[childIndex].Tag)).Vstup) + 1;
                            bool isFirstInput = inputNumber == 1;
                            if (isFirstInput)
                            {
                                ifj.Visibility = System.Windows.Visibility.Visible;
                                ifl.Tag = (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(hcz[i].Tag)).OwnerTreeNodeStructure.Nodes[childIndex].Tag);
                                ifk.Content = CommonCore.Properties.Resources.sEnkoder + " - " + CommonCore.Properties.Resources.sVstup + " " + inputNumber.ToString() + ")";
                            }
                            bool isSecondInput = inputNumber == 2;
                            if (isSecondInput)
                            {
                                ifm.Visibility = System.Windows.Visibility.Visible;
                                ifo.Tag = (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(hcz[i].Tag)).OwnerTreeNodeStructure.Nodes[childIndex].Tag);
                                ifn.Content = CommonCore.Properties.Resources.sEnkoder + " - " + CommonCore.Properties.Resources.sVstup + " " + inputNumber.ToString() + ")";
                            }
                        }
                    }
                }
            }

            hcz.Add(ifl);
            hcz.Add(ifo);
            ifl.Items.Clear();
            ifo.Items.Clear();
            FillArchivePeriodCombo(ifl);
            FillArchivePeriodCombo(ifo);

            for (int selectionIndex = 0; selectionIndex < hcz.Count; selectionIndex++)
            {
                SavedSelections.Add(0);
            }
            SelectStoredPeriods();
        }

        internal void FillArchivePeriodCombo(ComboBox combo)
        {
            for (int i = 0; i < Constants.TxtPolePeriodaArchivu.Length; i++)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = ResourceString.GetString(Constants.TxtPolePeriodaArchivu[i]);
                item.Tag = (int)Constants.PeriodaCas[i];
                combo.Items.Add(item);
            }
        }

        private string BuildChannelTitle(EntityFabric entity)
        {
            string title = "";

            if (haz.Analog1 != null && entity == haz.Analog1.Parent)
                title = CommonCore.Properties.Resources.sPrvniKanal + @" -> " + CommonCore.Properties.Resources.sPressure + @" [bar]";
            else if (haz.Analog3 != null && entity == haz.Analog3.Parent)
                title = CommonCore.Properties.Resources.sPrvniKanal + @" -> " + CommonCore.Properties.Resources.sTemperature + @" [°C]";
            else if (haz.jkh != null && entity == haz.jkh.Parent)
            {

                if (haz.jki != null && haz.jkh.Parent == haz.jki.Parent)
                    title = CommonCore.Properties.Resources.sPrvniKanal + @" -> " + CommonCore.Properties.Resources.sDruhyKanal + " -> " + CommonCore.Properties.Resources.sVolumes + @" [l]";
                else
                    title = CommonCore.Properties.Resources.sPrvniKanal + @" -> " + CommonCore.Properties.Resources.sObjem + @" [l]";
            }
            else if (haz.Analog2 != null && entity == haz.Analog2.Parent)
                title = CommonCore.Properties.Resources.sDruhyKanal + @" -> " + CommonCore.Properties.Resources.sPressure + @" [bar]";
            else if (haz.Analog4 != null && entity == haz.Analog4.Parent)
                title = CommonCore.Properties.Resources.sDruhyKanal + @" -> " + CommonCore.Properties.Resources.sTemperature + @" [°C]";
            else if (haz.jki != null && entity == haz.jki.Parent)
                title = CommonCore.Properties.Resources.sDruhyKanal + @" -> " + CommonCore.Properties.Resources.sObjem + @" [l]";
            else
                title = string.Empty;

            return title;
        }

        private void SaveArchiveSettings()
        {
            DataRow dataRow;
            foreach (DataRow myRow in hcb.ArchiveTable2.Rows)
            {
                dataRow = myRow;

                if (hcb.ArchiveTable2.Rows.Count > 0 && hnj.IsChecked == true)
                {
                    dataRow.SetField("POLE6_ZDROJ0001_NAS0001", 0);
                }
                if (hcb.ArchiveTable2.Rows.Count > 0 && hnk.IsChecked == true)
                {
                    dataRow.SetField("POLE6_ZDROJ0001_NAS0001", 1);
                }
                if (hcb.ArchiveTable2.Rows.Count > 0 && hnl.IsChecked == true)
                {
                    dataRow.SetField("POLE6_ZDROJ0001_NAS0001", 2);
                }
            }

            hcb.ArchiveTable2.TableName = "POLE6_ZDROJ0001";
            hcb.ArchiveTable2.WriteXml(hcb.ConfigFolder + @"\SetupIOUnit.xml", XmlWriteMode.WriteSchema);
        }

        private void AddMapEntry(object sender)
        {
            TYP mapType = 0;
            string mapName = string.Empty;
            if (sender == hiu)
            {
                mapType = TYP.PARAM_MAPA_RYCHLA;
                mapName = CommonCore.Properties.Resources.sRychlaMapa;
            }
            if (sender == hiw)
            {

                mapType = hcc.SystemData.Umi_ELCOR3 ?
                    TYP.PARAM_MAPA_VYP_HW_ELCOR3 :
                    TYP.PARAM_MAPA_VYP_HW_ELCOR;
                mapName = CommonCore.Properties.Resources.sModbusMapa;
            }
            if (sender == hiy)
            {
                mapType = TYP.PARAM_MAPA_VOLANI;
                mapName = CommonCore.Properties.Resources.sMapaVolani;
            }
            if (sender == hja)
            {
                mapType = TYP.PARAM_MAPA_SMS_CTR;
                mapName = CommonCore.Properties.Resources.sMapaSmsCTR;
            }
            if (sender == hjc)
            {
                mapType = TYP.PARAM_MAPA_SMS_TXT;
                mapName = CommonCore.Properties.Resources.sMapaSmsTxt;
            }
            if (hcb.PromptUser(CommonCore.Properties.Resources.sNenalezeno + @" " + mapName + @" " + CommonCore.Properties.Resources.sPridat + @"?") == EventReturn.Yes)
            {

                hcc.Vypocty.Add(mapType, 0);
                RefreshAll();
                ime(sender, null);
            }
        }

        internal void iuq(bool enabled)
        {
            if (enabled)
            {
                ((MODEMDATA)hcu).Bit_SMSPosilat = true;
                ict.IsChecked = true;
            }
            else
            {
                ((MODEMDATA)hcu).Bit_SMSPosilat = false;
                ict.IsChecked = false;
            }
        }

        internal void ius(TextBlock textBlock, string firstLabel, string firstValue, string secondLabel
            , string secondValue)
        {
            textBlock.Inlines.Clear();

            textBlock.Inlines.Add(new Run(firstLabel + @" ") { Foreground = Brushes.Black });
            textBlock.Inlines.Add(new Run(firstValue) { Foreground = Brushes.Green });

            if (secondLabel != string.Empty && secondValue != string.Empty)
            {
                textBlock.Inlines.Add(new Run(@";" + secondLabel + @" ") { Foreground = Brushes.Black });
                textBlock.Inlines.Add(new Run(secondValue) { Foreground = Brushes.Green });
            }
            textBlock.Margin = new Thickness(5, 0, 0, 0);

        }

        private void iut(object sender, RoutedEventArgs e)
        {
            RadioButton radio = (RadioButton)sender;

            if (radio.IsFocused)
                RefreshDiagnostics(false);
        }

        private void OnBitCheckChanged2(object sender, RoutedEventArgs e)
        {

            if (((CheckBox)sender).IsFocused)
            {

                int bitIndex = (int)((ListItemModel)((ListViewItem)((CheckBox)sender).Tag).Tag).Tag;
                SetStatusBit((CheckBox)sender, bitIndex);
            }
        }

        internal void FillBitList(ListView listView, Dictionary<int, INFORMACEBITUSTATUSU> bits)
        {
            listView.Items.Clear();
            CheckBox checkBox;
            foreach (var bit in bits)
            {
                checkBox = new CheckBox();
                checkBox.Margin = new Thickness(0, 0, 10, 0);

                checkBox.Checked += OnBitCheckChanged2;
                checkBox.Unchecked += OnBitCheckChanged2;

                Label label = new Label();
                label.Margin = new Thickness(0, 0, 0, 0);
                StackPanel blok = new StackPanel();
                blok.Orientation = System.Windows.Controls.Orientation.Horizontal;
                blok.Children.Add(checkBox);
                blok.Children.Add(label);
                ListViewItem item = new ListViewItem();
                item.Content = blok;
                ListItemModel data = new ListItemModel();
                data.Name = bit.Value.NazevLng;
                data.Tag = bit.Value.PoradiBitu;
                item.Tag = data;
                listView.Items.Add(item);
                checkBox.Tag = item;
            }
        }

        private void RefreshBitList(ListView listView, Dictionary<int, INFORMACEBITUSTATUSU> bits)
        {
            for (int i = 0; i < listView.Items.Count; i++)
            {

                int bitIndex = (int)((ListItemModel)((ListViewItem)listView.Items[i]).Tag).Tag;
                ((CheckBox)((StackPanel)((ListViewItem)listView.Items[i]).Content).Children[0]).IsChecked = bits[bitIndex].Stav;
                ((Label)((StackPanel)((ListViewItem)listView.Items[i]).Content).Children[1]).Content = bits[bitIndex].NazevLng;
                ((ListViewItem)listView.Items[i]).IsEnabled = bits[bitIndex].Enable;
            }
        }

        internal void RefreshDiagnostics(bool refreshOnly)
        {
            DIAGNOSTIC_STATUS status;
            DIAGNOSTIKADATA diagnostics = (DIAGNOSTIKADATA)hcc.FindObjectTypCislo(TYP.ROOT_DIAGNOSTIKA, 0);
            if (diagnostics != null)
            {

                status = 0;
                if (ifs.IsChecked == true)
                    status = DIAGNOSTIC_STATUS.POHOTOVOST;
                if (ift.IsChecked == true)
                    status = DIAGNOSTIC_STATUS.UZAVERKA;
                if (ifu.IsChecked == true)
                    status = DIAGNOSTIC_STATUS.ARCHIV;

                if (refreshOnly == false)
                {
                    FillBitList(ifv, diagnostics.Errors[status]);
                    FillBitList(ifw, diagnostics.Warnings[status]);
                }
                RefreshBitList(ifv, diagnostics.Errors[status]);
                RefreshBitList(ifw, diagnostics.Warnings[status]);
            }
        }

        internal void ValidateCounterInputs()
        {
            VELICINADATA quantity = (VELICINADATA)hcu;

            if (quantity.Typ == TYP.CITAC && (((CITACDATA)hcu).TypEncoderu > TYPENKODERU.NENI &&
                 ((CITACDATA)hcu).TypEncoderu != TYPENKODERU.WIEGAND && quantity.Vstup >= quantity.OwnerTreeNodeStructure.Parent.Tag.AttribZarizeni.PocetEnkoder ||
                ((CITACDATA)hcu).TypEncoderu == TYPENKODERU.NENI && quantity.Bit_VFVstup == true && quantity.Bit_SmerWiegand == false && quantity.Vstup >= quantity.OwnerTreeNodeStructure.Parent.Tag.AttribZarizeni.PocetVstupuNamurVF ||
                ((CITACDATA)hcu).TypEncoderu == TYPENKODERU.NENI && quantity.Bit_VFVstup == true && quantity.Bit_SmerWiegand == true && quantity.Vstup >= quantity.OwnerTreeNodeStructure.Parent.Tag.AttribZarizeni.PocetVstupuWiegandVF))
            {
                quantity.Bit_VFVstup = false;
                quantity.Bit_SmerWiegand = false;
                ((CITACDATA)hcu).TypEncoderu = TYPENKODERU.NENI;
            }
            if (quantity.Typ == TYP.PRUTOK && (((PRUTOKDATA)hcu).TypEncoderu > TYPENKODERU.NENI &&
                 ((PRUTOKDATA)hcu).TypEncoderu != TYPENKODERU.WIEGAND && quantity.Vstup >= quantity.OwnerTreeNodeStructure.Parent.Tag.AttribZarizeni.PocetEnkoder ||
                ((PRUTOKDATA)hcu).TypEncoderu == TYPENKODERU.NENI && quantity.Bit_VFVstup == true && quantity.Bit_SmerWiegand == false && quantity.Vstup >= quantity.OwnerTreeNodeStructure.Parent.Tag.AttribZarizeni.PocetVstupuNamurVF ||
                ((PRUTOKDATA)hcu).TypEncoderu == TYPENKODERU.NENI && quantity.Bit_VFVstup == true && quantity.Bit_SmerWiegand == true && quantity.Vstup >= quantity.OwnerTreeNodeStructure.Parent.Tag.AttribZarizeni.PocetVstupuWiegandVF))
            {
                quantity.Bit_VFVstup = false;
                quantity.Bit_SmerWiegand = false;
                ((PRUTOKDATA)hcu).TypEncoderu = TYPENKODERU.NENI;
            }

            if (quantity.OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.SYSTEM_BANNER)
            {
                if (quantity.Vstup == 2)
                {
                    quantity.Bit_SmerWiegand = false;
                }
            }
            else
            {
                if (quantity.OwnerTreeNodeStructure.Parent.Tag.Typ.In(TYP.SYSTEM_VYSIELACKA_W, TYP.SYSTEM_VYSIELACKA_EX))
                {
                    if (quantity.Vstup == 3)
                    {
                        quantity.Bit_SmerWiegand = false;
                    }
                }
                else if (quantity.OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.SYSTEM_SENSUS_PREP)
                {

                    if (quantity.Vstup == 1 || quantity.Vstup >= 5 && quantity.Vstup <= 7)
                    {
                        quantity.Bit_SmerWiegand = false;
                    }

                    if (quantity.Vstup == 0 || quantity.Vstup == 1)
                    {
                        quantity.Bit_VFVstup = true;
                    }
                }
                else if (hcu.Typ == TYP.CITAC && ((CITACDATA)hcu).TypEncoderu == TYPENKODERU.WIEGAND)
                {
                    ((CITACDATA)hcu).Bit_VFVstup = false;
                }
                else if (quantity.Vstup % 2 == 1)
                {
                    quantity.Bit_SmerWiegand = false;
                }
                ivd(hcu);
            }
        }

        internal void ivd(OBJEKTDATA item)
        {
            VypoctiPrutokZakladniZobrazovaciDigit((VELICINADATA)item);
            VypoctiCitacDigit(item);

            ExistujeParovyCitacSmerPrutok(item as VELICINADATA, true);
            ExistujeParovyCitacSmerCitac(item as CITACDATA, true);
            ExistujeParovyCitacKorCitacPrutok(item as VELICINADATA, true);
            hcc.PrepisDoOdvozeneVeliciny(item, true);
        }

      internal void OnChannelModeChanged(ComboBox comboBox)
      {
         global::e.ViewModes.Mode mode = (global::e.ViewModes.Mode)((ComboBoxItem)comboBox.SelectedItem).Tag;

         TYPENKODERU encoderType = (TYPENKODERU)(Convert.ToInt32(((ComboBoxItem)comboBox.SelectedItem).Tag) - 2);

         if (this.hcu.Typ == TYP.PRUTOK)
         {

            if (
                   (mode == global::e.ViewModes.Mode.LowFrequency)
                       &&
                        (!((VELICINADATA)hcu).Bit_VFVstup && ((PRUTOKDATA)hcu).TypEncoderu == TYPENKODERU.NEENKODER_0)

                   )
               return;
            if (
                  (mode == global::e.ViewModes.Mode.HighFrequency)
                     &&
                    (((VELICINADATA)hcu).Bit_VFVstup && !((VELICINADATA)hcu).Bit_SmerWiegand && ((PRUTOKDATA)hcu).TypEncoderu == TYPENKODERU.NEENKODER_0)

                )
               return;
            if (
                  ((int)mode >= 3)
                     &&
                    (!((VELICINADATA)hcu).Bit_VFVstup && !((VELICINADATA)hcu).Bit_SmerWiegand && ((PRUTOKDATA)hcu).TypEncoderu == encoderType)

                )
               return;

            switch (mode)
            {
               case global::e.ViewModes.Mode.LowFrequency:
                  {
                     ((VELICINADATA)hcu).Bit_VFVstup = false;
                     ((VELICINADATA)hcu).Bit_SmerWiegand = false;
                     ((PRUTOKDATA)hcu).TypEncoderu = TYPENKODERU.NEENKODER_0;
                     break;
                  }
               case global::e.ViewModes.Mode.HighFrequency:
                  {
                     ((VELICINADATA)hcu).Bit_VFVstup = true;
                     ((VELICINADATA)hcu).Bit_SmerWiegand = false;
                     ((PRUTOKDATA)hcu).TypEncoderu = TYPENKODERU.NEENKODER_0;
                     break;
                  }
               default:
                  {
                     ((PRUTOKDATA)hcu).TypEncoderu = encoderType;
                     ((VELICINADATA)hcu).Bit_VFVstup = false;
                     ((VELICINADATA)hcu).Bit_SmerWiegand = false;
                     break;
                  }
            }

            PARAM.VypoctiCitacDigit(hcu);
            ioh((PRUTOKDATA)hcu);
         }
         else if (this.hcu.Typ == TYP.CITAC)
         {
            if (
                   (mode == global::e.ViewModes.Mode.LowFrequency)
                       &&
                        (!((VELICINADATA)hcu).Bit_VFVstup && ((CITACDATA)hcu).TypEncoderu == TYPENKODERU.NEENKODER_0)

                   )
               return;
            if (
                  (mode == global::e.ViewModes.Mode.HighFrequency)
                     &&
                    (((VELICINADATA)hcu).Bit_VFVstup && !((VELICINADATA)hcu).Bit_SmerWiegand && ((CITACDATA)hcu).TypEncoderu == TYPENKODERU.NEENKODER_0)

                )
               return;
            if (
                  ((int)mode >= 3)
                     &&
                    (!((VELICINADATA)hcu).Bit_VFVstup && !((VELICINADATA)hcu).Bit_SmerWiegand && ((CITACDATA)hcu).TypEncoderu == encoderType)

                )
               return;

            switch (mode)
            {
               case global::e.ViewModes.Mode.LowFrequency:
                  {
                     ((VELICINADATA)hcu).Bit_VFVstup = false;

                     if (this.hcu.OwnerTreeNodeStructure.Parent.Tag.Typ != TYP.ZARIZENI_ZS_ETHERNET && this.hcu.OwnerTreeNodeStructure.Parent.Tag.Typ != TYP.ZARIZENI_SMEP)
                        ((VELICINADATA)hcu).Bit_SmerWiegand = false;
                     ((CITACDATA)hcu).TypEncoderu = TYPENKODERU.NEENKODER_0;
                     break;
                  }
               case global::e.ViewModes.Mode.HighFrequency:
                  {

                     if (((VELICINADATA)hcu).Vstup < hcu.Parent.AttribZarizeni.PocetVstupuNamurVF)
                     {
                        ((VELICINADATA)hcu).Bit_VFVstup = true;
                        if (this.hcu.OwnerTreeNodeStructure.Parent.Tag.Typ != TYP.ZARIZENI_ZS_ETHERNET && this.hcu.OwnerTreeNodeStructure.Parent.Tag.Typ != TYP.ZARIZENI_SMEP)
                           ((VELICINADATA)hcu).Bit_SmerWiegand = false;
                        ((CITACDATA)hcu).TypEncoderu = TYPENKODERU.NEENKODER_0;

                        if (this.hcu.OwnerTreeNodeStructure.Parent.Tag.Typ.In(TYP.ZARIZENI_ZS, TYP.ZARIZENI_SM))
                        {
                           ((CITACDATA)hcu).PeriodaMereniSekund = ((ZARIZENIDATA)hcu.Parent).NejmensiPeriodaSekund;
                           PARAM.propisPerioduDoPrutoku((CITACDATA)hcu);
                        }
                     }
                     else
                        comboBox.SelectedIndex = 0;
                     break;
                  }
               default:
                  {

                     if (((VELICINADATA)hcu).Vstup < hcu.Parent.AttribZarizeni.PocetEnkoder)
                     {
                        ((CITACDATA)hcu).TypEncoderu = encoderType;
                        ((VELICINADATA)hcu).Bit_VFVstup = false;
                        ((VELICINADATA)hcu).Bit_SmerWiegand = false;
                        ((CITACDATA)hcu).PeriodaMereniSekund = PARAM.dejMinPeriodaCitacPrutok((VELICINADATA)hcu, 1);
                        PARAM.propisPerioduDoPrutoku((CITACDATA)hcu);
                     }
                     else
                        comboBox.SelectedIndex = 0;
                     break;
                  }
            }

            PARAM.VypoctiCitacDigit(hcu);
            ine((CITACDATA)hcu);
         }

         ivd(hcu);

      }

      internal void CollapseUnusedPanels()
      {
         hyg.Visibility = Visibility.Collapsed;
         hyi.Visibility = Visibility.Collapsed;
         hzn.Visibility = Visibility.Collapsed;
         hzp.Visibility = Visibility.Collapsed;
         hzr.Visibility = Visibility.Collapsed;
         hzt.Visibility = Visibility.Collapsed;
      }

      internal void ShowRestrictionSummary()
      {
         ibz.Visibility = Visibility.Visible;

         if (this.ica.Content == null)
         {

            Int32 uiRestrictMin = this.hcc.ConstParam.uiMCCRestriction[0];
            Int32 uiRestrictMax = this.hcc.ConstParam.uiMCCRestriction[1];
            Int32 uiRestrictMinHw = this.hcc.ConstParam.uiMCCRestriction[2];
            Int32 uiRestrictMaxHw = this.hcc.ConstParam.uiMCCRestriction[3];

            string summary = String.Empty;

            for (Int32 nn = 0; nn < CodeTable.Entries.Length / 2; nn++)
            {
               if (Convert.ToInt32(CodeTable.Entries[nn, 0]) == uiRestrictMin)
               {
                  summary += CodeTable.Entries[nn, 1] + App.Configuration.ResourceStrings.jj(-103266925);
                  break;
               }
            }
            for (Int32 nn = 0; nn < CodeTable.Entries.Length / 2; nn++)
            {
               if (Convert.ToInt32(CodeTable.Entries[nn, 0]) == uiRestrictMax)
               {
                  summary += CodeTable.Entries[nn, 1] + App.Configuration.ResourceStrings.jj(-103266925);
                  break;
               }
            }
            for (Int32 nn = 0; nn < CodeTable.Entries.Length / 2; nn++)
            {
               if (Convert.ToInt32(CodeTable.Entries[nn, 0]) == uiRestrictMinHw)
               {
                  summary += CodeTable.Entries[nn, 1] + App.Configuration.ResourceStrings.jj(-103266925);
                  break;
               }
            }
            for (Int32 nn = 0; nn < CodeTable.Entries.Length / 2; nn++)
            {
               if (Convert.ToInt32(CodeTable.Entries[nn, 0]) == uiRestrictMaxHw)
               {
                  summary += CodeTable.Entries[nn, 1] + App.Configuration.ResourceStrings.jj(-103266925);
                  break;
               }
            }

            while (summary.EndsWith(App.Configuration.ResourceStrings.jj(-103266925)))
               summary = summary.Substring(0, summary.Length - 2);

            this.ica.Content = summary;

            if (summary == String.Empty)
            {
               this.ica.Content = App.Configuration.ResourceStrings.jj(-103267612) + CommonCore.Properties.Resources.sBezOmezeni + App.Configuration.ResourceStrings.jj(-103267996) + uiRestrictMin + App.Configuration.ResourceStrings.jj(-103266925) + uiRestrictMax + App.Configuration.ResourceStrings.jj(-103266925) + uiRestrictMinHw + App.Configuration.ResourceStrings.jj(-103266925) + uiRestrictMaxHw + App.Configuration.ResourceStrings.jj(-103266764);
            }

         }
      }

      internal void ivi()
      {

         if (hcb.jma == global::e.z.Service)
            if (hcc.SelectedNode.Tag.Typ == TYP.ZARIZENI_ZS_ETHERNET)
            {
               ikw.IsEnabled = false;
               ZARIZENIDATA device = (ZARIZENIDATA)hcc.SelectedNode.Tag;

               ikw.Checked -= new RoutedEventHandler(ioz);
               ikw.Unchecked -= new RoutedEventHandler(ioz);
               Panel931.Visibility = Visibility.Visible;
               ikv.Visibility = Visibility.Visible;

               for (int name = 0; name < device.OwnerTreeNodeStructure.Nodes.Count; name++)
                  if (device.OwnerTreeNodeStructure.Nodes[name].Tag.Typ == TYP.CITAC)
                  {
                     ikw.IsEnabled = true;
                     break;
                  }

               ApplyNotComputedFlag(device);
               ikw.Checked += (ioz);
               ikw.Unchecked += (ioz);
            }
      }

      internal void ApplyNotComputedFlag(ZARIZENIDATA device)
      {

         if (!ikw.IsChecked.Value)
         {
            device.Bit_Nepocitat = true;
            ikx.Content = App.Configuration.ResourceStrings.jj(-103228038);
         }
         else
         {
            device.Bit_Nepocitat = false;
            ikx.Content = App.Configuration.ResourceStrings.jj(-103228041);
         }

      }

      private void ivo(Object sender, KeyEventArgs e)
      {
         if (this.hcc.SelectedNode != null)
         {

            if (sender == hji)
            {
               if (Keyboard.IsKeyDown(Key.Insert))
               {
                  OpenContextMenu();
               }
            }

            if (Keyboard.IsKeyDown(Key.Delete))
            {
               DeleteSelectedObject();
            }
         }
      }

      private void ivn(Object sender, KeyEventArgs e)
      {

         if (hng.SelectedIndex == -1)
         {
            hng.SelectedIndex = 0;
            return;
         }
         if (Keyboard.IsKeyDown(Key.Up) && hng.SelectedIndex != 0)
         {
            int cbn = hng.SelectedIndex;

            hng.SelectedIndex = cbn - 1;
         }

         if (Keyboard.IsKeyDown(Key.Down))
         {
            int cbn = hng.SelectedIndex;

            hng.SelectedIndex = (cbn + 1);

         }
      }

      internal void RefreshModeOptions(CITACDATA counter)
      {

         hpo.SelectionChanged -= new SelectionChangedEventHandler(iov);
         TYP deviceType = ((OBJEKTDATA)counter).OwnerTreeNodeStructure.Parent.Tag.Typ;

         for (int n = 0; n < hpo.Items.Count; n++)
            ((ComboBoxItem)hpo.Items[n]).IsEnabled = false;

         IntegerPanel.IsEnabled = true;
         hoz.IsEnabled = true;
         hpe.IsEnabled = true;
         hpr.IsEnabled = true;
         hpt.IsEnabled = true;
         if (deviceType == TYP.ZARIZENI_SM)
         {
            ((ComboBoxItem)hpo.Items[1]).IsEnabled = true;
            ((ComboBoxItem)hpo.Items[2]).IsEnabled = true;
            hoz.IsEnabled = false;
            hpe.IsEnabled = false;
            hpr.IsEnabled = false;
            hpt.IsEnabled = false;

            if (counter.TypEncoderu == TYPENKODERU.ENKODER_1)
            {
               hpo.SelectedIndex = 2;
               IntegerPanel.IsEnabled = false;
            }
            else
               if (((VELICINADATA)counter).Bit_VFVstup)
               {
                  hpo.SelectedIndex = 1;
               }
               else
                  hpo.SelectedIndex = 0;
         }
         if (deviceType == TYP.ZARIZENI_SMP)
         {
            ((ComboBoxItem)hpo.Items[2]).IsEnabled = true;
            hoz.IsEnabled = false;
            hpe.IsEnabled = false;
            IntegerPanel.IsEnabled = false;
            hpr.IsEnabled = false;
            hpt.IsEnabled = false;
            if (counter.TypEncoderu == TYPENKODERU.ENKODER_1)
            {

               hpo.SelectedIndex = 2;

            }
            else
               if (((VELICINADATA)counter).Bit_VFVstup)
               {
                  hpo.SelectedIndex = 1;
               }
               else
                  hpo.SelectedIndex = 0;
         }

         if ((deviceType == TYP.ZARIZENI_EVSP) || (deviceType == TYP.ZARIZENI_ZSNAMUR))
         {
            ((ComboBoxItem)hpo.Items[3]).IsEnabled = true;
            if (counter.TypEncoderu == TYPENKODERU.VSTUP_EN__OVERENI || counter.TypEncoderu == TYPENKODERU.VSTUP_EN__SPECIAL)
            {
               hpo.SelectedIndex = 3;
            }
         }

         if (CommonCore.CommonParam.
            jeZarizeniTypHW_E3(((OBJEKTDATA)counter).OwnerTreeNodeStructure.Parent.Tag)
            )
         {
            ((ComboBoxItem)hpo.Items[0]).IsEnabled = true;
            hpo.SelectedIndex = 0;
            if (((OBJEKTDATA)this.hcc.SystemData).Typ == TYP.AT134
               )
            {
               ((ComboBoxItem)hpo.Items[1]).IsEnabled = true;
               if (((VELICINADATA)counter).Bit_VFVstup)
               {
                  hpo.SelectedIndex = 1;

                  if (this.hcc.JeKorekcniCitac1)
                  {
                     ((ComboBoxItem)hpo.Items[0]).IsEnabled = false;
                  }
               }
               else
                  hpo.SelectedIndex = 0;
            }
         }
         if (deviceType == TYP.ZARIZENI_ZS)
         {

            if (((OBJEKTDATA)counter).Typ == TYP.CITAC && (((VELICINADATA)counter).Vstup == 0 || ((VELICINADATA)counter).Vstup == 1))
            {
               ((ComboBoxItem)hpo.Items[1]).IsEnabled = true;
               ((ComboBoxItem)hpo.Items[2]).IsEnabled = true;
               if (counter.TypEncoderu == TYPENKODERU.ENKODER_1)
               {
                  hpo.SelectedIndex = 2;
                  hoz.IsEnabled = false;
                  hpe.IsEnabled = false;
                  IntegerPanel.IsEnabled = false;
                  hpr.IsEnabled = false;
                  hpt.IsEnabled = false;
               }
               else
                  if (((VELICINADATA)counter).Bit_VFVstup)
                  {
                     hpo.SelectedIndex = 1;
                  }
                  else
                     hpo.SelectedIndex = 0;
            }
            else
            {
               ((ComboBoxItem)hpo.Items[0]).IsEnabled = true;
               hpo.SelectedIndex = 0;
            }
         }
         if (deviceType == TYP.ZARIZENI_ZS_ETHERNET)
         {
            ((ComboBoxItem)hpo.Items[0]).IsEnabled = true;
            ((ComboBoxItem)hpo.Items[1]).IsEnabled = true;
            if (((VELICINADATA)counter).Bit_VFVstup)
            {
               hpo.SelectedIndex = 1;
            }
            else
               hpo.SelectedIndex = 0;
         }

         if (counter.TypEncoderu == TYPENKODERU.ENKODER_1 && ((VELICINADATA)counter).Bit_VFVstup)
         {
            hpo.SelectedIndex = -1;
         }

         UpdateFieldVisibility(counter);

         if (deviceType == TYP.ZARIZENI_ZS || deviceType == TYP.ZARIZENI_SMP || deviceType == TYP.ZARIZENI_SM)
         {
            ((ComboBoxItem)hpo.Items[0]).IsEnabled = true;
            ((ComboBoxItem)hpo.Items[0]).Content = CommonCore.Properties.Resources.sNeaktivni;
            if (deviceType == TYP.ZARIZENI_ZS)
            {
               if (((OBJEKTDATA)counter).Typ == TYP.CITAC && !(((VELICINADATA)counter).Vstup == 0 || ((VELICINADATA)counter).Vstup == 1))
               {
                  ((ComboBoxItem)hpo.Items[0]).IsEnabled = false;
                  ((ComboBoxItem)hpo.Items[0]).Content = CommonCore.Properties.Resources.sNF;
               }
            }
         }
         else
         {
            ((ComboBoxItem)hpo.Items[0]).Content = CommonCore.Properties.Resources.sNF;
         }

         if (((VELICINADATA)counter).Bit_VFVstup && this.hcc.ConstParam.oem == OEM_Version._4)
         {
            hqb.Visibility = Visibility.Visible;
         }
         else
         {
            hqb.Visibility = Visibility.Collapsed;
         }

         hpo.SelectionChanged += new SelectionChangedEventHandler(iov);
      }

        private void iwg(object sender, RoutedEventArgs e)
        {

            if (!((RadioButton)sender).IsFocused)
            {
                return;
            }
            if (sender == (object)iey && iey.IsChecked == true)
            {
                ((CITACROZDILDATA)hcu).Rozdil = Rozdil.COMMON;
            }

            if (sender == (object)iez && iez.IsChecked == true)
            {
                ((CITACROZDILDATA)hcu).Rozdil = Rozdil.VAR2;
            }
            if (sender == (object)ifa && ifa.IsChecked == true)
            {
                ((CITACROZDILDATA)hcu).Rozdil = Rozdil.VAR1;
            }
        }

        private void iwh(object sender, RoutedEventArgs e)
        {
            if (sender == (object)hhw)
            {
                hcb.MoveSelectedRow(hhv, true);
            }
            if (sender == (object)hhx)
            {
                hcb.MoveSelectedRow(hhv, false);
            }

            SetDisplayOrder(hcc);
        }

        internal PORADIZOBRAZENI BuildDisplayOrder()
        {
            PORADIZOBRAZENI order = new PORADIZOBRAZENI();

            order.PolePoradiZobrazeni = new PORADIZOBRAZENI.PORADIZOBRAZENINODE[hhv.Items.Count];
            for (int i = 0; i < hhv.Items.Count; i++)
            {
                DataRow row = ((DataRowView)hhv.Items[i]).Row;

                order.PolePoradiZobrazeni[i].Typ = (TYP)(ushort.Parse(row.ItemArray[0].ToString()) & 0xFF);
                order.PolePoradiZobrazeni[i].Cislo = (byte)(ushort.Parse(row.ItemArray[0].ToString()) >> 8);

                order.PolePoradiZobrazeni[i].Poradi = byte.Parse(row.ItemArray[1].ToString());
                order.PolePoradiZobrazeni[i].Oznaceni = row.ItemArray[2].ToString();
            }
            return order;
        }

        internal void LoadDisplayOrderGrid()
        {
            try
            {
                DataTable table = new DataTable();

                table.Columns.Add("Typ + Cislo * 256");
                table.Columns.Add("Poradi");
                table.Columns.Add("Oznaceni");
                PORADIZOBRAZENI.PORADIZOBRAZENINODE[] nodes = hcc.StrktParametru.PoradiZobrazeni.PolePoradiZobrazeni;
                for (int i = 0; i < nodes.Length; i++)
                {

                    ushort key = Convert.ToUInt16((TYP)nodes[i].Typ + 256 * nodes[i].Cislo);
                    byte position = nodes[i].Poradi;
                    string designation = nodes[i].Oznaceni;
                    DataRow row = table.NewRow();
                    row["Typ + Cislo * 256"] = key.ToString();
                    row["Poradi"] = position.ToString();
                    row["Oznaceni"] = designation;
                    table.Rows.Add(row);
                }
                hhv.ItemsSource = new DataView(table);
                hhv.SelectedIndex = 0;
                hhv.Focus();
            }
            catch { }
        }

        internal void iwl(OBJEKTDATA item)
        {

            if (hcb.jma == global::e.z.Service)
            {
                isc();
                isb(item);
            }
        }

        internal void ResetModemBits(TreeNodeStructure node)
        {

            OBJEKTCISLODATA modem = hcc.FindObjectTypCislo(TYP.MODEMNADRAZENY, 0);
            if ((EntityFabric)modem != (EntityFabric)null)
            {
                if (hcc.SystemData.Bit_1_Modem == BitControl_Modem.ZADOST)
                {
                    hcc.SystemData.Bit_1_Modem = BitControl_Modem.DONE;
                }
                if (hcc.SystemData.Bit_0_Modem == BitControl_Modem.ZADOST)
                {
                    hcc.SystemData.Bit_0_Modem = BitControl_Modem.DONE;
                }
            }
            else
            {
                if (hcc.SystemData.Bit_1_Modem == BitControl_Modem.KONTROLA)
                {
                    hcc.SystemData.Bit_1_Modem = BitControl_Modem.DONE;
                }
                if (hcc.SystemData.Bit_0_Modem == BitControl_Modem.KONTROLA)
                {
                    hcc.SystemData.Bit_0_Modem = BitControl_Modem.DONE;
                }
            }
        }

        internal void iwn()
        {
            if (hcu is OBJEKTCISLODATA)
            {

                if (((OBJEKTCISLODATA)hcu).NazevJeDefault)
                {
                    hoj.Foreground = Brushes.DarkBlue;
                    ActionButton202.Visibility = Visibility.Collapsed;
                }
                else
                {
                    hoj.Foreground = Brushes.Black;
                    ActionButton202.Visibility = Visibility.Visible;
                }
                if (((OBJEKTCISLODATA)hcu).OznaceniJeDefault)
                {
                    hol.Foreground = Brushes.DarkBlue;
                    ActionButton205.Visibility = Visibility.Collapsed;
                }
                else
                {
                    hol.Foreground = Brushes.Black;
                    ActionButton205.Visibility = Visibility.Visible;
                }
            }
            if (hcu is VELICINABINDATA)
            {
                UpdateTextProLogIndicators((VELICINABINDATA)hcu);
            }

            if (hcu is SETPOINTDATA && (EntityFabric)binValue != (EntityFabric)null)
            {
                UpdateTextProLogIndicators(binValue);
            }

            HideUnusedPanels();
        }

        internal void UpdateTextProLogIndicators(VELICINABINDATA binary)
        {
            if (binary.TextProLog0JeDefault)
            {
                hwr.Foreground = Brushes.DarkBlue;
                ActionButton445.Visibility = Visibility.Collapsed;
            }
            else
            {
                hwr.Foreground = Brushes.Black;
                ActionButton445.Visibility = Visibility.Visible;
            }
            if (binary.TextProLog1JeDefault)
            {
                hwt.Foreground = Brushes.DarkBlue;
                ActionButton448.Visibility = Visibility.Collapsed;
            }
            else
            {
                hwt.Foreground = Brushes.Black;
                ActionButton448.Visibility = Visibility.Visible;
            }
        }

        internal void UpdateAnalogPanel(object item)
        {

            huc.Visibility = Visibility.Collapsed;
            if (item != null)
            {

                ANALOGDATA analog = (ANALOGDATA)item;
                bool isE3Input3 = CommonCore.CommonParam.jeZarizeniTypHW_E3(analog.OwnerTreeNodeStructure.Parent.Tag) && ((VELICINADATA)analog).Vstup == 3;
                if (isE3Input3)
                {
                    huc.Visibility = Visibility.Visible;

                    // This program keeps no module list of the device (the Configuration version asks
                    // its ParameterSet whether the input-3 module is fitted), so the answer is
                    // unavailable, as there without one.
                    hud.Text = CommonCore.Properties.Resources.sNedostupne;
                }
            }
        }

        internal bool iwp()
        {

            bool valid = (hcc.SystemData.Typ == TYP.ELCOR_IO_CTRL && hcc.PocetCidelIB0 + hcc.PocetCidelIB1 <= 1
				|| hcc.SystemData.Typ == TYP.ELCOR_IO_IOM && hcc.PocetCidelIB0 + hcc.PocetCidelIB1 <= 7
				|| hcc.SystemData.Typ == TYP.ELCOR_IO_IOE && hcc.PocetCidelIB0 <= 0
				|| !hcc.SystemData.Umi_ELCOR3);
            return valid;
        }

        internal void iwq(VELICINABINDATA binary)
        {
            hwr.Text = binary.TextProLog0;
            hwt.Text = binary.TextProLog1;
        }

        internal void SetBitIfRequested(VELICINADATA quantity, CommonParam.TYP_DS kind, bool requested)
        {

            if (requested)
            {
                CommonParam.nastavBit(quantity, kind, requested);
            }
        }

        internal OKNODATA CreateWindowObject(TYPOKNA windowType)
        {

            OKNODATA window = (OKNODATA)((UPSDATA)hcc.Vypocty).Add(TYP.OKNO, (byte)((OBJEKTDATA)hcc.Vypocty).OwnerTreeNodeStructure.JeVolnyVstup(TYP.OKNO, -1));
            window.TypOkna = windowType;
            if (hcb.PromptUser(CommonCore.Properties.Resources.sArchivovatNovouVelicinu) == EventReturn.CONFIRMED)
            {
                SetBitIfRequested(window, CommonParam.TYP_DS.DS_ZMEN, true);
            }
            RefreshAll();
            return window;
        }

        internal MODEMDATA iwt()
        {

            int signalInput = ((OBJEKTDATA)hcc.ZarizeniHW).AttribZarizeni.GsmSilaSignalu;
            bool addSignal = signalInput != -1 && (VELICINADATA)iwu(hcc, TYP.SKALARINT, signalInput) == (EntityFabric)null;
            int batteryVoltageInput = ((OBJEKTDATA)hcc.ZarizeniHW).AttribZarizeni.NapetiBaterieModemu;
            bool addBatteryVoltage = batteryVoltageInput != -1 && (VELICINADATA)iwu(hcc, TYP.SKALARINT, batteryVoltageInput) == (EntityFabric)null;
            int batteryCapacityInput = ((OBJEKTDATA)hcc.ZarizeniHW).AttribZarizeni.KapacitaBaterieModemu;
            bool addBatteryCapacity = batteryCapacityInput != -1 && (VELICINADATA)iwu(hcc, TYP.SKALARINT, batteryCapacityInput) == (EntityFabric)null;
            int powerInput = ((OBJEKTDATA)hcc.ZarizeniHW).AttribZarizeni.NapajeniModemu;
            bool addPower = powerInput != -1 && (VELICINADATA)iwu(hcc, TYP.BOOLEANCUSTOMDATA, powerInput) == (EntityFabric)null;
            int externalPowerInput = ((OBJEKTDATA)hcc.ZarizeniHW).AttribZarizeni.ExterniNapajeniModemu;
            bool addExternalPower = externalPowerInput != -1 && (VELICINADATA)iwu(hcc, TYP.BOOLEANCUSTOMDATA, externalPowerInput) == (EntityFabric)null;

            bool addServiceWindow = (OKNODATA)iwu(hcc, TYP.OKNO, 2) == (EntityFabric)null;
            bool addCallWindow = (OKNODATA)iwu(hcc, TYP.OKNO, 4) == (EntityFabric)null;
            bool addDiagnostics = (VELICINADATA)iwu(hcc, TYP.DIAGNOSTIKADATA, 0) == (EntityFabric)null;
            MODEMDATA result = null;
            bool createOthers = false;
            bool archive = false;

            if (addSignal | addBatteryVoltage | addBatteryCapacity | addPower | addExternalPower | addServiceWindow | addCallWindow | addDiagnostics)
            {
                if (hcb.PromptUser(CommonCore.Properties.Resources.sOstatniVelicinyModem) == EventReturn.CONFIRMED)
                {
                    createOthers = true;
                    if (hcb.PromptUser(CommonCore.Properties.Resources.sArchivovatNovouVelicinu) == EventReturn.CONFIRMED)
                    {
                        archive = true;
                    }
                }
            }
            if (createOthers)
            {
                if (addSignal)
                {

                    VELICINADATA signal = (VELICINADATA)((UPSDATA)hcc.ZarizeniHW).Add(TYP.SKALARINT, Convert.ToByte(signalInput));
                    SetBitIfRequested(signal, CommonParam.TYP_DS.DS_ULOZ, archive);

                    if (!HasObjectWithId(26))
                    {
                        signal.IDVDatabazi = 26;
                    }
                }
                if (addBatteryVoltage)
                {
                    VELICINADATA batteryVoltage = (VELICINADATA)((UPSDATA)hcc.ZarizeniHW).Add(TYP.SKALARINT, Convert.ToByte(batteryVoltageInput));
                    SetBitIfRequested(batteryVoltage, CommonParam.TYP_DS.DS_ULOZ, archive);
                    SetBitIfRequested(batteryVoltage, CommonParam.TYP_DS.SPEC_LOG, archive);
                    if (!HasObjectWithId(24))
                    {
                        batteryVoltage.IDVDatabazi = 24;
                    }
                }
                if (addBatteryCapacity)
                {
                    VELICINADATA batteryCapacity = (VELICINADATA)((UPSDATA)hcc.ZarizeniHW).Add(TYP.SKALARINT, Convert.ToByte(batteryCapacityInput));
                    SetBitIfRequested(batteryCapacity, CommonParam.TYP_DS.DS_ULOZ, archive);
                    if (!HasObjectWithId(25))
                    {
                        batteryCapacity.IDVDatabazi = 25;
                    }
                }
                if (addPower)
                {
                    VELICINADATA power = (VELICINADATA)((UPSDATA)hcc.ZarizeniHW).Add(TYP.BOOLEANCUSTOMDATA, Convert.ToByte(powerInput));
                    SetBitIfRequested(power, CommonParam.TYP_DS.DS_ZMEN, archive);
                    if (!HasObjectWithId(28))
                    {
                        power.IDVDatabazi = 28;
                    }
                }
                if (addExternalPower)
                {
                    VELICINADATA externalPower = (VELICINADATA)((UPSDATA)hcc.ZarizeniHW).Add(TYP.BOOLEANCUSTOMDATA, Convert.ToByte(externalPowerInput));
                    SetBitIfRequested(externalPower, CommonParam.TYP_DS.DS_ZMEN, archive);
                    if (!HasObjectWithId(49))
                    {
                        externalPower.IDVDatabazi = 49;
                    }
                }
            }

            bool modemFound = false;
            if ((MODEMDATA)iwu(hcc, TYP.MODEMNADRAZENY, 0) != (EntityFabric)null)
            {
                modemFound = true;
            }
            else
            {
                MODEMDATA modem = (MODEMDATA)((UPSDATA)hcc.Vypocty).Add(TYP.MODEMNADRAZENY, 0);
                hcc.SystemData.Bit_0_Modem = BitControl_Modem.KONTROLA;
                result = modem;
            }
            if (modemFound)
            {
                if ((MODEMDATA)iwu(hcc, TYP.MODEMNADRAZENY, 1) == (EntityFabric)null)
                {
                    MODEMDATA modem = (MODEMDATA)((UPSDATA)hcc.Vypocty).Add(TYP.MODEMNADRAZENY, 1);
                    result = modem;
                }
            }

            if (createOthers)
            {
                if (addServiceWindow)
                {
                    OKNODATA serviceWindow = (OKNODATA)((UPSDATA)hcc.Vypocty).Add(TYP.OKNO, (byte)((OBJEKTDATA)hcc.Vypocty).OwnerTreeNodeStructure.JeVolnyVstup(TYP.OKNO, -1));
                    serviceWindow.TypOkna = TYPOKNA.WINDOWSERVICE;
                    ((OBJEKTCISLODATA)serviceWindow).Nazev = CommonCore.Properties.Resources.sServisniOkno;
                    SetBitIfRequested(serviceWindow, CommonParam.TYP_DS.DS_ZMEN, archive);
                    if (!HasObjectWithId(31))
                    {
                        ((VELICINADATA)serviceWindow).IDVDatabazi = 31;
                    }
                }
                if (addCallWindow)
                {
                    OKNODATA callWindow = (OKNODATA)((UPSDATA)hcc.Vypocty).Add(TYP.OKNO, (byte)((OBJEKTDATA)hcc.Vypocty).OwnerTreeNodeStructure.JeVolnyVstup(TYP.OKNO, -1));
                    callWindow.TypOkna = TYPOKNA.WINDOWCALL;
                    ((OBJEKTCISLODATA)callWindow).Nazev = CommonCore.Properties.Resources.sVolaciOkno;
                    SetBitIfRequested(callWindow, CommonParam.TYP_DS.DS_ZMEN, archive);
                    if (!HasObjectWithId(30))
                    {
                        ((VELICINADATA)callWindow).IDVDatabazi = 30;
                    }
                }
                if (addDiagnostics)
                {
                    OBJEKTDATA diagnostics = ((UPSDATA)hcc.Vypocty).Add(TYP.DIAGNOSTIKADATA, 0);
                    if (!HasObjectWithId(39))
                    {
                        ((VELICINADATA)diagnostics).IDVDatabazi = 39;
                    }
                }
            }
            RefreshAll();
            return result;
        }

        internal OBJEKTDATA iwu(TreeStructure tree, TYP type, int input)
        {

            foreach (OBJEKTCISLODATA item in tree.ListOfVeliciny((candidate) => { return candidate != null; }))
            {
                if (item is VELICINADATA && item.Typ == type)
                {
                    if (((VELICINADATA)item).Vstup == input)
                    {
                        return (VELICINADATA)item;
                    }
                }
                if (item is OKNODATA && type == TYP.OKNO)
                {
                    if ((int)((OKNODATA)item).TypOkna == input)
                    {
                        return (OKNODATA)item;
                    }
                }
                if (item is MODEMDATA && type == TYP.MODEMNADRAZENY)
                {
                    if (item.Cislo == input)
                    {
                        return (MODEMDATA)item;
                    }
                }
                if (item is DIAGNOSTIKADATA && type == TYP.DIAGNOSTIKADATA)
                {
                    if (item.Cislo == input)
                    {
                        return (DIAGNOSTIKADATA)item;
                    }
                }
            }
            return null;
        }

        internal void UpdateSchemaVisibility()
        {

            if (hcc.SystemData.Umi_ELCOR3 && hcc.SystemData.RegionPouziti == REGIONPOUZITI.Fouling)
            {
                SchemaHelpImage.ToolTip = hcb.CreateMessagePanel(CommonCore.Properties.Resources.sNapovedaSchema);
                hzx.Visibility = Visibility.Visible;
                hzy.IsChecked = hcc.SystemData.Bit1_NoveSchemaVs;

                if (hcb.DateTimeSource2 == global::e.ViewModes.DeviceKind.Jednotka && hcb.jma == global::e.z.Pripojit)
                {
                    hzx.Visibility = Visibility.Collapsed;
                }
            }
            else
                hzx.Visibility = Visibility.Collapsed;
        }

        internal bool IsUniFlow(PRUTOKPREPDATA flow)
        {
            return flow.Bit_PrutokUNI;
        }

        internal void ShowValueState(VELICINADATA quantity)
        {
            bool enabled = false;

            switch (quantity.Typ)
            {
                case TYP.Pulz:

                    enabled = ((ANALOGDATA)quantity).Bit_VystupPovolen2;
                    break;
                case TYP.Polohovaci:
                case TYP.Dvoustavovy_vystup:
                    enabled = quantity.Bit_VystupPovolen;
                    break;
                default:

                    break;
            }
            hov.Visibility = Visibility.Visible;
            how.Content = CommonCore.Properties.Resources.sStav;
            hox.Text = enabled ? CommonCore.Properties.Resources.sPovoleno : CommonCore.Properties.Resources.sZakazano;
            hoy.ToolTip = hcb.CreateMessagePanel(CommonCore.Properties.Resources.sEditovatV + App.Configuration.ResourceStrings.jj(-103267667) + CommonCore.Properties.Resources.sDatovaStruktura + App.Configuration.ResourceStrings.jj(-103256901) + CommonCore.Properties.Resources.sVystupniSignaly);

            hox.Foreground = enabled ? Brushes.Green : Brushes.Red;

            hox.IsEnabled = false;
        }

        internal void UpdateDefaultWarning()
        {

            if (!((OBJEKTCISLODATA)this.hcu).OznaceniJeDefault || !((OBJEKTCISLODATA)this.hcu).NazevJeDefault)
                this.ijq.Visibility = Visibility.Visible;
            else
                this.ijq.Visibility = Visibility.Collapsed;
        }

        internal void ConfigureUnitPanel(TYP type, UNIT unit)
        {

            hpc.Visibility = Visibility.Collapsed;

            hpm.IsEnabled = true;
            if (hcc.ConstParam.UmiUpravyUS_JednoTlacitko)
            {
                hoz.Visibility = Visibility.Collapsed;
                hpc.Visibility = Visibility.Visible;
                if (type == TYP.Diskretni_vstup || type == TYP.Vstup_4_20)
                {
                    if (type == TYP.Diskretni_vstup)
                    {
                        ijh.Visibility = Visibility.Visible;
                        ilb.Visibility = Visibility.Visible;
                    }
                    this.FillUnitCombo(hpd, UNIT.US_3900, unit);

                }
                else
                {

                    hpm.IsEnabled = false;
                    this.FillUnitCombo(hpd, UNIT.PocitVypnApridomTL, unit);
                }
            }
            else
                hoz.Visibility = Visibility.Visible;
        }

        internal void FillUnitCombo(ComboBox comboBox)
        {
            FillComboBox(comboBox, global::e.ViewModes.kbg);
        }

        private void ixc(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (sender == hxm)
            {
                hcb.CopyToClipboard(hxl.Text);

                hxn.Visibility = Visibility.Visible;
            }
            if (sender == DeskCodeImage)
            {
                hcb.CopyToClipboard(hcc.ConstParam.VyrobniCisloDesky.ToString());
                DeskCodeCheckImage.Visibility = Visibility.Visible;
            }
        }

        internal void ixd(TYP type)
        {

            FieldLabel726.Width = 160;
            ifx.Visibility = Visibility.Visible;
            ihv.Visibility = Visibility.Collapsed;
            ifz.Visibility = Visibility.Collapsed;
            igb.Visibility = Visibility.Collapsed;
            igd.Visibility = Visibility.Collapsed;
            igf.Visibility = Visibility.Collapsed;
            igh.Visibility = Visibility.Collapsed;
            igj.Visibility = Visibility.Collapsed;
            igl.Visibility = Visibility.Collapsed;
            ign.Visibility = Visibility.Collapsed;
            ihj.Visibility = Visibility.Collapsed;
            ihl.Visibility = Visibility.Collapsed;

            ihn.Visibility = Visibility.Collapsed;
            ihp.Visibility = Visibility.Collapsed;
            ihr.Visibility = Visibility.Collapsed;
            iht.Visibility = Visibility.Collapsed;

            igy.Visibility = Visibility.Collapsed;

            switch (type)
            {
                case TYP.PracovniCyklus:
                    ihv.Visibility = Visibility.Visible;
                    ifz.Visibility = Visibility.Visible;
                    igb.Visibility = Visibility.Visible;
                    igd.Visibility = Visibility.Visible;
                    igf.Visibility = Visibility.Visible;
                    igh.Visibility = Visibility.Visible;
                    igj.Visibility = Visibility.Visible;
                    igl.Visibility = Visibility.Visible;
                    ihj.Visibility = Visibility.Visible;
                    ihl.Visibility = Visibility.Visible;
                    ihn.Visibility = Visibility.Visible;
                    igy.Visibility = Visibility.Visible;
                    break;
                case TYP.Pulz_NFREQ:
                    ifz.Visibility = Visibility.Visible;
                    igb.Visibility = Visibility.Visible;
                    igd.Visibility = Visibility.Visible;
                    igl.Visibility = Visibility.Visible;
                    ihp.Visibility = Visibility.Visible;
                    ihr.Visibility = Visibility.Visible;
                    iht.Visibility = Visibility.Visible;
                    break;
                case TYP.AnalogovePrepinac:
                    FieldLabel726.Width = 180;
                    ign.Visibility = Visibility.Visible;
                    ihp.Visibility = Visibility.Visible;
                    ihr.Visibility = Visibility.Visible;
                    iht.Visibility = Visibility.Visible;
                    igy.Visibility = Visibility.Visible;
                    break;
                default:
                    break;
            }

        }

        internal void iva()
        {
            if (hcb.jma == global::e.z.Soubor && hej.IsChecked == true)
            {

                hou.SelectionChanged -= iov;
                ilr(hej, null);
                hou.SelectionChanged += iov;
            }
        }

        internal void ShowUnitText(CITACDATA counter)
        {

            hpb.Inlines.Clear();
            if (hcb.bls(hcc) && ((VELICINAJEDNDESETINYDATA)counter).Jednotky != App.Configuration.ResourceStrings.jj(-103225809))
            {
                hpb.Inlines.Add(new Run(CommonCore.Properties.Resources.sJednotka + App.Configuration.ResourceStrings.jj(-103225818)) { Foreground = Brushes.IndianRed });
            }

        }

        internal void UpdateEquationButton()
        {
            ijn.Content = CommonCore.Properties.Resources.sRovnice;
            foreach (ROVNICEDATA equation in hcc.ListOfVeliciny(i => Telves.Comms.Core.Enums.In(((OBJEKTDATA)i).Typ, TYP.Rovnice)))
            {

                if (equation.AdresaDatVeliciny.TypCisloObjekt == hcu)
                {
                    if (!equation.Bit_Nepocitat)
                    {
                        ijn.Content = (((OBJEKTCISLODATA)equation).Oznaceni + App.Configuration.ResourceStrings.jj(-103267667) + equation.MatVyraz);
                    }
                }
            }

        }

        internal string GetFlowUnits(CITACDATA counter)
        {
            var flowAddress = counter.AdresaDatPrutoku;

            return flowAddress.TypCisloObjekt != null ? ((VELICINAJEDNDESETINYDATA)flowAddress.TypCisloObjekt).Jednotky : App.Configuration.ResourceStrings.jj(-103267702);
        }

        internal void ixj(bool enabled)
        {
            ilg.IsEnabled = enabled;
            ili.IsEnabled = enabled;
            ilj.IsEnabled = enabled;
            ilk.IsEnabled = enabled;
            ActionButton976.IsEnabled = enabled;
            ActionButton977.IsEnabled = enabled;
            heg.IsEnabled = enabled;
            hek.IsEnabled = enabled;
            hem.IsEnabled = enabled;
            hnp.IsEnabled = enabled;
        }

        internal bool HasObjectWithId(ushort id)
        {
            foreach (VELICINADATA quantity in hcc.ListOfVeliciny(FilterCache.Default.IsQuantityObjectAlt))
            {
                if (quantity.IDVDatabazi == id)
                    return true;
            }
            return false;
        }

        internal void WarnEquationOutputs(List<ROVNICEDATA> equations, bool show)
        {
            string names;
            if (show)
            {

                if (AHoHASP.HASP.HaspInfo.jeQualariaKlic)
                {
                    names = string.Empty;
                    foreach (ROVNICEDATA equation in equations)
                    {

                        names += ((OBJEKTCISLODATA)equation).Nazev + App.Configuration.ResourceStrings.jj(-103268015);
                    }
                    hcb.ShowStatusMessage(CommonCore.Properties.Resources.sHlaskaRovniceVystupy + App.Configuration.ResourceStrings.jj(-103268337) + names);
                }
            }
        }

        private void ixn(object sender, System.EventArgs e)
        {

            for (int i = 0; i < hvr.Items.Count; i++)
            {
                ((ComboBoxItem)hvr.Items[i]).Visibility = Visibility.Visible;
            }

            bool isMid = hcb.bls(hcc);

            if (!isMid)
                return;

            for (int i = 0; i < hvr.Items.Count; i++)
            {
                string tempUnit = hra.Text;

                if (hcc.SystemData.TypTeplotaDefaultJednotka == UNIT.MID_1360_1M_OS_17 && (App.Configuration.ResourceStrings.jj(-103225802) == tempUnit || App.Configuration.ResourceStrings.jj(-103225849) == tempUnit))
                {
                    tempUnit = App.Configuration.ResourceStrings.jj(-103225836);
                }
                if (!((ComboBoxItem)hvr.Items[i]).Content.ToString().Contains(App.Configuration.ResourceStrings.jj(-103225745) + tempUnit + App.Configuration.ResourceStrings.jj(-103268089)))
                {
                    ((ComboBoxItem)hvr.Items[i]).Visibility = Visibility.Collapsed;
                }
            }

            bool noneVisible = true;
            for (int i = 0; i < hvr.Items.Count; i++)
            {
                if (((ComboBoxItem)hvr.Items[i]).Visibility == Visibility.Visible)
                {
                    noneVisible = false;
                }
            }

            if (noneVisible)
            {
                hcb.ShowStatusMessage(CommonCore.Properties.Resources.sHlaskaVztaznaTeplotaMID);
            }
        }

        internal void RefreshTreeErrors()
        {
            if (hji.Items.Count > 0 && hcb.jma == global::e.z.Novy)
            {

                for (int i = 0; i < hji.Items.Count; i++)
                {
                    TreeViewItem topItem = (TreeViewItem)hji.Items[i];
                    ApplyItemErrors(topItem);
                    for (int j = 0; j < topItem.Items.Count; j++)
                    {
                        TreeViewItem childItem = (TreeViewItem)topItem.Items[j];
                        ApplyItemErrors(childItem);
                        for (int k = 0; k < childItem.Items.Count; k++)
                        {
                            TreeViewItem leafItem = (TreeViewItem)childItem.Items[k];
                            ApplyItemErrors(leafItem);
                        }
                    }
                }
            }
        }

        internal void ApplyItemErrors(TreeViewItem item)
        {

            SetItemHighlight(item, Brushes.Transparent, null);

            foreach (var error in hcc.ListChyb.Chyby)
            {
                if (((OBJEKTDATA)item.Tag) != error.velicina)
                    continue;

                SetItemHighlight(item, Brushes.IndianRed, error.Message);
            }

            foreach (var warning in hcc.ListWarning.Chyby)
            {
                if (((OBJEKTDATA)item.Tag) == warning.velicina)
                    SetItemHighlight(item, Brushes.Khaki, warning.Message);
            }
        }

        internal void SetItemHighlight(TreeViewItem item, Brush background, string message)
        {
            ((TextBlock)(((StackPanel)item.Header).Children[1])).Background = background;
            if (message != null)
                ((TextBlock)(((StackPanel)item.Header).Children[1])).ToolTip = hcb.CreateMessagePanel(message);
            else
                ((TextBlock)(((StackPanel)item.Header).Children[1])).ToolTip = null;
        }

        internal string BuildDependencyMessage(TreeNodeStructure node)
        {

            List<OBJEKTDATA> dependents = hcc.ZavislostiAdresaDat(node.Tag);

            if (dependents.Count > 0)
            {
                string message = CommonCore.Properties.Resources.sZmenaOvlivni + App.Configuration.ResourceStrings.jj(-103255840);
                for (int i = 0; i < dependents.Count; i++)
                {

                    if (dependents[i].Parent is SYSTEMDATA)
                        message += dependents[i].OwnerTreeNodeStructure.Text + App.Configuration.ResourceStrings.jj(-103268015);
                    else
                        message += dependents[i].OwnerTreeNodeStructure.Name + App.Configuration.ResourceStrings.jj(-103268089) +
                                dependents[i].OwnerTreeNodeStructure.Mark + App.Configuration.ResourceStrings.jj(-103225733);
                }
                message += App.Configuration.ResourceStrings.jj(-103268015) + CommonCore.Properties.Resources.sPokracovat;

                return message;
            }
            else
                return string.Empty;
        }

        internal bool TryRemoveNode(TreeNodeStructure node)
        {
            string message = BuildDependencyMessage(node);
            if (message != string.Empty)
            {

                if (hcb.PromptUser(message) == EventReturn.Yes)
                {
                    hcc.Remove(node.Tag);
                    return true;
                }
                else
                    return false;
            }
            else
            {
                hcc.Remove(node.Tag);
                return true;
            }
        }

        internal TYP GetTypeForSender(object sender)
        {
            if (sender == hiu)
                return TYP.Diskretni_vstup_divp;
            else if (sender == hiw)
                return ((OBJEKTDATA)hcc.SystemData).Umi_ELCOR3 ? TYP.Diskretni_vstup_avat : TYP.Diskretni_vstup_axiii;
            else if (sender == hiy)
                return TYP.Diskretni_vstup_axv;
            else if (sender == hja)
                return TYP.Diskretni_vstup_divp_ext_comm;
            else if (sender == hjc)
                return TYP.Diskretni_vstup_divp_ext_comm_axv;

            return 0;
        }

        // The rows go to this program's four-column ExportDialog, one line each (its ResetHeaders
        // and WriteExport take \r\n as the row end).
        internal void BuildReport() {
            var dialog = new ExportDialog(hcb);
            List<List<string>> analogInputs = new List<List<string>>();
            List<List<string>> analogOutputs = new List<List<string>>();
            List<List<string>> binaryInputs = new List<List<string>>();
            List<List<string>> binaryOutputs = new List<List<string>>();
            foreach (TreeNodeStructure node in hcc.ListOfNodes((TreeNodeStructure tn) => tn.Tag == null)) {

                foreach (VELICINADATA quantity in node.ListOfVeliciny((OBJEKTCISLODATA k) => k is VELICINADATA && k.Parent is ZARIZENIDATA).OrderBy(p => p.Vstup)) {
                    if (quantity.Typ == TYP.AI) {
                        analogInputs.Add(CollectRow(quantity, CommonCore.Properties.Resources.sVstup + " "));
                    }
                    if (quantity.Typ == TYP.AO) {
                        analogOutputs.Add(CollectRow(quantity, CommonCore.Properties.Resources.sVystup + " "));
                    }

                    if (Enums.In(quantity.Typ, new TYP[] { TYP.BI, TYP.DI, TYP.BoolTC, TYP.CRC })) {
                        binaryInputs.Add(CollectRow(quantity, CommonCore.Properties.Resources.sVstup + " "));
                    }
                    if (Enums.In(quantity.Typ, new TYP[] { TYP.BO, TYP.DO })) {
                        binaryOutputs.Add(CollectRow(quantity, CommonCore.Properties.Resources.sVystup + " "));
                    }
                }
            }

            dialog.FirstColumnText.Text += CommonCore.Properties.Resources.sIn_AI.ToUpper() + App.Configuration.ResourceStrings.jj(-103268337);

            dialog.SecondColumnText.Text += App.Configuration.ResourceStrings.jj(-103268337);
            dialog.ThirdColumnText.Text += App.Configuration.ResourceStrings.jj(-103268337);
            dialog.FourthColumnText.Text += App.Configuration.ResourceStrings.jj(-103268337);
            foreach (var row in analogInputs) {

                dialog.FirstColumnText.Text += row[0] + "\r\n";
                dialog.SecondColumnText.Text += row[1] + "\r\n";
                dialog.ThirdColumnText.Text += row[2] + "\r\n";
                dialog.FourthColumnText.Text += row[3] + "\r\n";
            }
            dialog.ResetHeaders();

            dialog.FirstColumnText.Text += CommonCore.Properties.Resources.sOut_AO.ToUpper() + App.Configuration.ResourceStrings.jj(-103268337);
            dialog.SecondColumnText.Text += App.Configuration.ResourceStrings.jj(-103268337);
            dialog.ThirdColumnText.Text += App.Configuration.ResourceStrings.jj(-103268337);
            dialog.FourthColumnText.Text += App.Configuration.ResourceStrings.jj(-103268337);
            foreach (var row in analogOutputs) {
                dialog.FirstColumnText.Text += row[0] + "\r\n";
                dialog.SecondColumnText.Text += row[1] + "\r\n";
                dialog.ThirdColumnText.Text += row[2] + "\r\n";
                dialog.FourthColumnText.Text += row[3] + "\r\n";
            }
            dialog.ResetHeaders();

            dialog.FirstColumnText.Text += CommonCore.Properties.Resources.sIn_BI.ToUpper() + "   " + CommonCore.Properties.Resources.sIn_CI.ToUpper() + App.Configuration.ResourceStrings.jj(-103268337);
            dialog.SecondColumnText.Text += App.Configuration.ResourceStrings.jj(-103268337);
            dialog.ThirdColumnText.Text += App.Configuration.ResourceStrings.jj(-103268337);
            dialog.FourthColumnText.Text += App.Configuration.ResourceStrings.jj(-103268337);
            foreach (var row in binaryInputs) {
                dialog.FirstColumnText.Text += row[0] + "\r\n";
                dialog.SecondColumnText.Text += row[1] + "\r\n";
                dialog.ThirdColumnText.Text += row[2] + "\r\n";
                dialog.FourthColumnText.Text += row[3] + "\r\n";
            }
            dialog.ResetHeaders();

            dialog.FirstColumnText.Text += CommonCore.Properties.Resources.sOut_BO.ToUpper() + "   " + CommonCore.Properties.Resources.sOut_CO.ToUpper() + App.Configuration.ResourceStrings.jj(-103268337);
            dialog.SecondColumnText.Text += App.Configuration.ResourceStrings.jj(-103268337);
            dialog.ThirdColumnText.Text += App.Configuration.ResourceStrings.jj(-103268337);
            dialog.FourthColumnText.Text += App.Configuration.ResourceStrings.jj(-103268337);
            foreach (var row in binaryOutputs) {
                dialog.FirstColumnText.Text += row[0] + "\r\n";
                dialog.SecondColumnText.Text += row[1] + "\r\n";
                dialog.ThirdColumnText.Text += row[2] + "\r\n";
                dialog.FourthColumnText.Text += row[3] + "\r\n";
            }
            dialog.ShowDialog();

        }

        internal List<string> CollectRow(VELICINADATA quantity, string prefix) {

            return new List<string>() { quantity.Parent.OwnerTreeNodeStructure.Text, quantity.Nazev, quantity.Oznaceni, prefix + (quantity.Vstup + 1).ToString() };
        }

        internal void SelectComboItemByTag(ComboBox comboBox, byte tag) {
            for(int index = 0; index < comboBox.Items.Count; index++) {

                if(Convert.ToInt32(((ComboBoxItem)comboBox.Items[index]).Tag) == tag) { comboBox.SelectedIndex = index;break; }
            }
        }

        internal void UpdateSetpointVisibility(SETPOINTDATA setpoint) {

            iat.Visibility = Visibility.Collapsed;
            if (hcb.jma == global::e.z.TELROREL && setpoint.MuzeBytStatusBitQmaxQmin()) { iat.Visibility = Visibility.Visible; }
        }

        internal void ixy() {

            hgx.Visibility = Visibility.Collapsed;
            if (hcc.SystemData.Umi_ELCOR3) { hgx.Visibility = Visibility.Visible;hgy.Text = CommonCore.Properties.Resources.sPridat + " " + CommonCore.Properties.Resources.sRefresh + "..."; }
        }

        internal void UpdateSystemName() {
            hxo.Visibility = Visibility.Visible;
            hxq.Text = CommonCore.CommonParam.dejNazevSystemuBezAdresy(hcc);

            if (hxq.Text.Contains(CommonCore.Properties.Resources.sNenalezeno)) {hxo.Visibility = Visibility.Collapsed; }

            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic) {
                if (hcc.ConstParam.Typ == TYP.KRYC) {
                        if (hcc.ConstParam.UmiUltraLite) {
                            hxq.Text += " (UL)";
                        }
                        else {
                            hxq.Text += " (L)" ;
                        }

                }
            }
        }

        internal void BuildValueReport() {
            var dialog = new ExportDialog(hcb);
            List<VELICINADATA> analogs = new List<VELICINADATA>();
            List<VELICINADATA> binaries = new List<VELICINADATA>();
            List<VELICINADATA> operators = new List<VELICINADATA>();
            List<VELICINADATA> outputs = new List<VELICINADATA>();
            List<VELICINADATA> counters = new List<VELICINADATA>();
            List<VELICINADATA> pulseInputs = new List<VELICINADATA>();
            List<VELICINADATA> pulseOutputs = new List<VELICINADATA>();
            List<VELICINADATA> setpoints = new List<VELICINADATA>();
            List<VELICINADATA> calculations = new List<VELICINADATA>();
            List<VELICINADATA> nodes = new List<VELICINADATA>();
            List<VELICINADATA> others = new List<VELICINADATA>();
            List<VELICINADATA> points = new List<VELICINADATA>();

            foreach (VELICINADATA quantity in hcc.ListOfVeliciny((OBJEKTCISLODATA k) => k is VELICINADATA)) {

                switch (quantity.Typ) {
                    case TYP.AI:
                    case TYP.AO:
                    case TYP.CLIMO:
                    case TYP.DIAG:{
                        analogs.Add(quantity);
                        break;
                    }
                    case TYP.BI:
                    case TYP.BO:
                    case TYP.CI:
                    case TYP.CS:
                    case TYP.CLIMC:
                    case TYP.AX:
                    case TYP.DI:{
                        binaries.Add(quantity);
                        break;
                    }

                    case TYP.OP:{
                        operators.Add(quantity);
                        break;
                    }
                    case TYP.AS:
                    case TYP.CRC:
                    case TYP.BoolTC:
                    case TYP.DO: {
                        outputs.Add(quantity);
                        break;
                    }
                    case TYP.PI:
                        pulseInputs.Add(quantity);
                        break;
                    case TYP.PO:
                        pulseOutputs.Add(quantity);
                        break;
                    case TYP.CNT:
                        counters.Add(quantity);
                        break;
                    case TYP.POINT:
                    case TYP.POINTO:{
                        points.Add(quantity);
                        break;
                    }
                    case TYP.SC:
                        setpoints.Add(quantity);
                        break;
                    case TYP.CCL:
                        calculations.Add(quantity);
                        break;
                    case TYP.ND:
                        nodes.Add(quantity);
                        break;
                    case TYP.A1:
                    case TYP.A2:
                    case TYP.A3:
                    case TYP.A4:
                    case TYP.A5:
                    case TYP.AN:
                    case TYP.C7:
                    case TYP.CCO2:
                    case TYP.DD:
                    case TYP.DD1:
                    case TYP.DD2:
                    case TYP.DEC:
                    case TYP.DIFP:
                    case TYP.DV:
                    case TYP.DV1:
                    case TYP.EC:
                    case TYP.GEN:
                    case TYP.GP:
                    case TYP.HC:
                    case TYP.HH:
                    case TYP.HR:
                    case TYP.HUM:
                    case TYP.INHIB:
                    case TYP.IND:
                    case TYP.IPV:
                    case TYP.KD:
                    case TYP.KEYBOARD:
                    case TYP.KVS:
                    case TYP.LED:
                    case TYP.LL:
                    case TYP.LOGIN:
                    case TYP.MD:
                    case TYP.MOCH:
                    case TYP.O1:
                    case TYP.O2:
                    case TYP.O3:
                    case TYP.O4:
                        others.Add(quantity);
                        break;

                }
            }

            foreach (var row in BuildValueRows(analogs, App.Configuration.ResourceStrings.jj(-103225425))) {
                dialog.FirstColumnText.Text += row[0] + "\r\n";
                dialog.SecondColumnText.Text += row[1] + "\r\n";
                dialog.ThirdColumnText.Text += row[2] + "\r\n";
                dialog.FourthColumnText.Text += row[3] + "\r\n";
            }
            dialog.ResetHeaders();

            foreach (var row in BuildValueRows(binaries, App.Configuration.ResourceStrings.jj(-103225450))) {
                dialog.FirstColumnText.Text += row[0] + "\r\n";
                dialog.SecondColumnText.Text += row[1] + "\r\n";
                dialog.ThirdColumnText.Text += row[2] + "\r\n";
                dialog.FourthColumnText.Text += row[3] + "\r\n";
            }
            dialog.ResetHeaders();

            foreach (var row in BuildValueRows(operators, App.Configuration.ResourceStrings.jj(-103225377))) {
                dialog.FirstColumnText.Text += row[0] + "\r\n";
                dialog.SecondColumnText.Text += row[1] + "\r\n";
                dialog.ThirdColumnText.Text += row[2] + "\r\n";
                dialog.FourthColumnText.Text += row[3] + "\r\n";
            }
            dialog.ResetHeaders();

            foreach (var row in BuildValueRows(outputs, App.Configuration.ResourceStrings.jj(-103225574))) {
                dialog.FirstColumnText.Text += row[0] + "\r\n";
                dialog.SecondColumnText.Text += row[1] + "\r\n";
                dialog.ThirdColumnText.Text += row[2] + "\r\n";
                dialog.FourthColumnText.Text += row[3] + "\r\n";
            }
            dialog.ResetHeaders();

            foreach (var row in BuildValueRows(counters, App.Configuration.ResourceStrings.jj(-103225533))) {
                dialog.FirstColumnText.Text += row[0] + "\r\n";
                dialog.SecondColumnText.Text += row[1] + "\r\n";
                dialog.ThirdColumnText.Text += row[2] + "\r\n";
                dialog.FourthColumnText.Text += row[3] + "\r\n";
            }
            dialog.ResetHeaders();

            foreach (var row in BuildValueRows(setpoints, App.Configuration.ResourceStrings.jj(-103226236))) {
                dialog.FirstColumnText.Text += row[0] + "\r\n";
                dialog.SecondColumnText.Text += row[1] + "\r\n";
                dialog.ThirdColumnText.Text += row[2] + "\r\n";
                dialog.FourthColumnText.Text += row[3] + "\r\n";
            }
            dialog.ResetHeaders();

            foreach (var row in BuildValueRows(calculations, App.Configuration.ResourceStrings.jj(-103226155))) {
                dialog.FirstColumnText.Text += row[0] + "\r\n";
                dialog.SecondColumnText.Text += row[1] + "\r\n";
                dialog.ThirdColumnText.Text += row[2] + "\r\n";
                dialog.FourthColumnText.Text += row[3] + "\r\n";
            }
            dialog.ResetHeaders();

            foreach (var row in BuildValueRows(nodes, App.Configuration.ResourceStrings.jj(-103226264))) {
                dialog.FirstColumnText.Text += row[0] + "\r\n";
                dialog.SecondColumnText.Text += row[1] + "\r\n";
                dialog.ThirdColumnText.Text += row[2] + "\r\n";
                dialog.FourthColumnText.Text += row[3] + "\r\n";
            }
            dialog.ResetHeaders();

            foreach (var row in BuildValueRows(pulseInputs, App.Configuration.ResourceStrings.jj(-103225925))) {
                dialog.FirstColumnText.Text += row[0] + "\r\n";
                dialog.SecondColumnText.Text += row[1] + "\r\n";
                dialog.ThirdColumnText.Text += row[2] + "\r\n";
                dialog.FourthColumnText.Text += row[3] + "\r\n";
            }
            dialog.ResetHeaders();

            foreach (var row in BuildValueRows(pulseOutputs, App.Configuration.ResourceStrings.jj(-103225886))) {
                dialog.FirstColumnText.Text += row[0] + "\r\n";
                dialog.SecondColumnText.Text += row[1] + "\r\n";
                dialog.ThirdColumnText.Text += row[2] + "\r\n";
                dialog.FourthColumnText.Text += row[3] + "\r\n";
            }
            dialog.ResetHeaders();

            foreach (var row in BuildValueRows(points, TYP.POINT.ToString())) {
                dialog.FirstColumnText.Text += row[0] + "\r\n";
                dialog.SecondColumnText.Text += row[1] + "\r\n";
                dialog.ThirdColumnText.Text += row[2] + "\r\n";
                dialog.FourthColumnText.Text += row[3] + "\r\n";
            }
            dialog.ResetHeaders();

            foreach (var row in BuildValueRows(others, App.Configuration.ResourceStrings.jj(-103226055))) {
                dialog.FirstColumnText.Text += row[0] + "\r\n";
                dialog.SecondColumnText.Text += row[1] + "\r\n";
                dialog.ThirdColumnText.Text += row[2] + "\r\n";
                dialog.FourthColumnText.Text += row[3] + "\r\n";
            }
            dialog.ResetHeaders();

            dialog.ShowDialog();
        }

    internal DetailPage.InitStringParts InitParts = default;

    internal DetailPage.ChannelBindings haz = default;

    private DetailPage.ViewState hct = default;

    internal System.Object[] Items = new System.Object[2];

    internal System.Object[] SavedItems = new System.Object[2];

    private int authLevel = 0;

		string imx(ZARIZENIDATA device)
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

		internal List<VELICINADATA> GetRelatedQuantities(TreeNodeStructure node)
		{
			List<VELICINADATA> quantities = new List<VELICINADATA>();

            foreach (VELICINADATA quantity in hcc.ListOfVeliciny(_obj => _obj is VELICINADATA))
            {

                if (quantity.Attrib.MajiOkamzitouHodnotu && ((ROVNICEDATA)node.Tag).JeVelicinaVRovnici(quantity))
                    quantities.Add(quantity);
            }

            return quantities;
		}

		void FillChannelList(ListView list)
		{

			list.Items.Clear();

			foreach (OBJEKTCISLODATA quantity in hcc.ListOfVeliciny(_obj => _obj.Attrib.MajiOkamzitouHodnotu))
			{
				ListItemModel item = new ListItemModel();
				FillListItem(ref item, quantity);

				if (quantity.Parent.Typ == TYP.sdilenyReg)
					item.Description = CommonCore.Properties.Resources.sPocitana;
				else if (quantity.Parent.Typ == TYP.stat_reg)
					item.Description = CommonCore.Properties.Resources.sStatisticke;
				else
					item.Description = imx((ZARIZENIDATA)quantity.Parent);

				list.Items.Add(item);
			}
		}

		void ine(CITACDATA counter)
		{

			if (counter != null)
			{
				hcc.ZjistiObsazeniVstupu(counter.Parent.OwnerTreeNodeStructure.Tag);
                hpc.IsEnabled = true;

				ShowObject(counter);
				ApplyMainCounterHeader(counter);

				hpa.Text = counter.Jednotky;
				hpu.SelectedIndex = counter.Desetiny;
				hph.Content = CommonCore.Properties.Resources.sMnozstvi + " [" + counter.Jednotky + "]";
				hpk.Content = " [" + counter.Jednotky + "]";
				hpx.Content = CommonCore.Properties.Resources.sStart + " " + GetFlowUnits((CITACDATA)hcu) + "]";
				hqa.Content = hpx.Content;

				SetTextWithLimit(hpq, counter.VyrobniCisloPlynomeru);

				hpw.Text = counter.MaxPrutok.ToString();
				hpz.Text = counter.MinPrutok.ToString();
				HelpImage.ToolTip = hcb.CreateMessagePanel(CommonCore.Properties.Resources.sHelpQMin);

				hqc.Text = counter.CasRozbehDobeh.ToString();

				hpf.Text = counter.DigitZakladni.ToString();
				hpi.Text = (1 / counter.DigitZakladni).ToString();

				hqd.Content = " [" + CommonCore.Properties.Resources.sVteriny.ToLower() + "]";

				for (int i = 0; i < hpg.Items.Count; i++)
				{
					if (Convert.ToDouble(((ComboBoxItem)hpg.Items[i]).Content) == Convert.ToDouble(counter.DigitZakladni))
					{
						hpg.SelectedIndex = i;
						hpg.SelectedItem = hpg.Items[i];
						break;
					}
					else
						hpg.SelectedIndex = -1;
				}

				for (int i = 0; i < hpj.Items.Count; i++)
				{
					if (Convert.ToDouble(((ComboBoxItem)hpj.Items[i]).Content) == Convert.ToDouble(1 / counter.DigitZakladni))
					{
						hpj.SelectedIndex = i;
						hpj.SelectedItem = hpj.Items[i];
						break;
					}
					else
						hpj.SelectedIndex = -1;
				}

				for (int i = 0; i < hqn.Items.Count; i++)
					hqn.SelectedIndex = (int)counter.TypPlynomeru;

				PopulateInputCombo(counter);

				if (IsBasicView())
				{
					hpr.Visibility = Visibility.Collapsed;

					hpn.Visibility = Visibility.Collapsed;
					IntegerPanel.Visibility = Visibility.Collapsed;

					hpv.Visibility = Visibility.Collapsed;
					hpy.Visibility = Visibility.Collapsed;
					hqb.Visibility = Visibility.Collapsed;

					hwf.Visibility = Visibility.Collapsed;

					hpf.Visibility = Visibility.Collapsed;
					hpi.Visibility = Visibility.Collapsed;

					ijh.Visibility = Visibility.Visible;

					ijm.Visibility = Visibility.Visible;

					hui.Visibility = Visibility.Visible;

					huj.IsChecked = !counter.Bit_Nepretacet;

					UpdateEquationButton();
				}
				else
				{
					for (int i = 0; i < hps.Items.Count; i++)
					{
						if (Convert.ToInt32(((ComboBoxItem)hps.Items[i]).Tag) == counter.PocetCelychMist)
						{
							hps.SelectedIndex = i;
							break;
						}
						else
							hps.SelectedIndex = -1;
					}

					IntegerPanel.IsEnabled = true;

					hpn.IsEnabled = true;
					hqe.IsEnabled = true;

					RefreshModeOptions(counter);

					ini(counter);

					if (!CommonCore.CommonParam.jeKosnt_E3(counter.OwnerTreeStructure.ConstParam))
					{
						if (counter.Bit_VFVstup)
							hpo.SelectedIndex = 1;
						else
							hpo.SelectedIndex = 0;

						hpn.IsEnabled = false;
						hqe.IsEnabled = false;
					}

					UpdateCountLabel();

					if (((OBJEKTDATA)counter).OwnerTreeNodeStructure.Parent.Tag.Typ.In(TYP.udalost_ZALOHA_MEASURABLE, TYP.TarifyDetekceMaleZmeny) || CommonCore.CommonParam.jeZarizeniTypHW_E3(((OBJEKTDATA)counter).OwnerTreeNodeStructure.Parent.Tag))
					{
						ijh.Visibility = Visibility.Visible;

						ikh.Visibility = Visibility.Visible;
						ikh.ToolTip = hcb.CreateMessagePanel(CommonCore.Properties.Resources.sVymenaDvouProvoznichObjemu);
					}

					hqm.IsEnabled = true;
					if (hcb.jma == global::e.z.Expert)
						hqm.Visibility = Visibility.Visible;

					if (hcb.IsTypeD(hcc))
					{
						hqm.IsEnabled = false;
						hpr.IsEnabled = false;

						hpn.Visibility = Visibility.Collapsed;
						IntegerPanel.Visibility = Visibility.Collapsed;

						hpv.Visibility = Visibility.Collapsed;
						hpy.Visibility = Visibility.Collapsed;

						hpf.Visibility = Visibility.Collapsed;
						hpi.Visibility = Visibility.Collapsed;

						ijh.Visibility = Visibility.Visible;
					}

					ConfigureUnitPanel(counter.Typ, counter.TypJednotky);

					hpo.IsEnabled = counter.Parent.Typ != TYP.virtualniZarizeni && counter.Parent.Typ != TYP.datalog_ZALOHA && counter.Parent.Typ != TYP.seriovyPort && !(counter.Parent.Typ == TYP.smartZER && counter.Vstup == 1) && !(counter.Parent.Typ == TYP.RIOLOG && counter.Vstup == 3) && !(PARAM.ExistujeParovyCitacSmerCitac(counter, false) && counter.Vstup % 2 == 1) && (counter.Vstup < counter.Parent.AttribZarizeni.PocetVstupuNamurVF || counter.Vstup < counter.Parent.AttribZarizeni.PocetVstupuWiegandVF || counter.Parent.Typ == TYP.TarifyDetekceMaleZmeny);

					ShowUnitText(counter);
					UpdateFilterVisibility(counter);
				}

				iwn();
			}
			else
				ShowNotFound();
		}

		internal void ShowNotFound()
		{
			iqj();
			hnu.Header = CommonCore.Properties.Resources.sNenalezenoNeboSpatne;

			UpdateSummaryVisibility();
		}

		void inf(CITACKORDATA counter)
		{
			ShowObject(counter);

			hpa.Text = counter.Jednotky;
			hpu.SelectedIndex = counter.Desetiny;

			hpm.Text = counter.DigitZakladni.ToString();
			hoo.Tag = TYP.citacKor;
			hcb.FillComboBox(hoo, CommonCore.CommonParam.Dict_Vazby(CreateComboItems(0, counter)));
			FindAddressItem(hoo, counter.AdresaDatCitace);
            UpdateSettingLabels(hoo);
        }

        void ing(CITACROZDILDATA counter)
		{
			ShowObject(counter);

			hpa.Text = counter.Jednotky;
			hpu.SelectedIndex = counter.Desetiny;

			hoo.Tag = counter.Typ;
			hcb.FillComboBox(hoo, CommonCore.CommonParam.Dict_Vazby(CreateComboItems(0, counter)));
			FindAddressItem(hoo, counter.AdresaDatCitace);
            UpdateSettingLabels(hoo);

            hpa.Text = counter.Jednotky;

			iex.Visibility = Visibility.Visible;

			iey.IsChecked = counter.Rozdil == Telves.Comms.Core.Enums.Rozdil.x1mx2;
			iez.IsChecked = counter.Rozdil == Telves.Comms.Core.Enums.Rozdil.x2mx1;
			ifa.IsChecked = counter.Rozdil == Telves.Comms.Core.Enums.Rozdil.abs;
		}

		void inh(CITACTARIFDATA counter)
		{
			ShowObject(counter);

			hpu.SelectedIndex = counter.Desetiny;

			hpa.Text = counter.Jednotky;

			hoo.Tag = counter.Typ;
			hcb.FillComboBox(hoo, CommonCore.CommonParam.Dict_Vazby(CreateComboItems(0, counter)));
			FindAddressItem(hoo, counter.AdresaDatCitace);
            UpdateSettingLabels(hoo);

            hpa.Text = counter.Jednotky;

			ifb.Visibility = Visibility.Visible;
			ifc.SelectedIndex = counter.Tarif;
		}

		void ink(CITACPREPDATA counter)
		{
			if (counter != null)
			{
				ShowObject(counter);

				hpa.Text = counter.Jednotky;
				hpu.SelectedIndex = counter.Desetiny;

				FillSetpointItems(hwe);
				FillSetpointItems(hxh);

				hwe.Visibility = Visibility.Visible;

                if (hcc.ConstParam.UmiBytPlynomer)
                {
                    hwe.Visibility = Visibility.Collapsed;
					MeterDigitsTextBox.Text = hcc.SystemData.PocetCelychMistObjemPrep.ToString();
                }

				if (hcb.jma == global::e.z.Expert)
				{
					hoo.Tag = TYP.objem;
					hcb.FillComboBox(hoo, CommonCore.CommonParam.Dict_Vazby(CreateComboItems(0, counter)));
					FindAddressItem(hoo, counter.AdresaDatCitace);
                    UpdateSettingLabels(hoo);

                    hor.Tag = TYP.objem;
					hcb.FillComboBox(hor, CommonCore.CommonParam.Dict_Vazby(CreateComboItems(1, counter)));
					FindAddressItem(hor, counter.AdresaDatPrepoctu);
                    UpdateSettingLabels(hor);
                }

                UpdateCountLabel();

                if (IsReadOnly)
					hwd.IsEnabled = true;
				else
				{
					if (hcb.IsNormLocked(hcc))
						hwd.IsEnabled = false;
					else
						hwd.IsEnabled = true;
				}

				ConfigureUnitPanel(counter.Typ, counter.TypJednotky);

				iwn();
			}
			else
				ShowNotFound();
		}

		void LoadAnalogInput(ANALOGDATA analog)
		{
			if (analog != null)
			{
				iqu();

				inq(analog);

				hnu.Header = CommonCore.CommonParam.dejNazevOznaceni((OBJEKTCISLODATA)hcu) + " - " + imx((ZARIZENIDATA)hcu.OwnerTreeNodeStructure.Parent.Tag) + "?";

				hcc.SelectedNode = hcu.Parent.OwnerTreeNodeStructure;
			}
			else
				ShowNotFound();
		}

        internal void PopulateInputCombo(Telves.Comms.Core.DataFabric.PARAM.VELICINADATA quantity) {

            hou.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(iov);
            hou.Items.Clear();
            for (var input = quantity.VstupOd; input < quantity.VstupOd + quantity.VstupPocet; input++) {
                System.Windows.Controls.ComboBoxItem item = new System.Windows.Controls.ComboBoxItem();

                item.Content = input + 1;
                item.Tag = input;
                hou.Items.Add(item);
            }

            hou.SelectedIndex = quantity.Vstup - quantity.VstupOd;
            hou.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
            if (quantity.Parent is Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)
                UpdateInfoLabel((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA) quantity.Parent);
            if (IsInputSelectionHidden())
                hos.Visibility = System.Windows.Visibility.Collapsed;
            else {
                hos.Visibility = System.Windows.Visibility.Visible;

                if (hcb.jma != global::e.z.Service) {
                    switch (quantity.Typ) {
                        case Telves.Comms.Core.Enums.TYP.TVELICINA:
                        {
                            if (quantity.Parent.Typ == Telves.Comms.Core.Enums.TYP.TAII && quantity.Vstup > 3)
                                hos.Visibility = System.Windows.Visibility.Collapsed;
                            if (Telves.Comms.Core.Enums.In<Telves.Comms.Core.Enums.TYP>(quantity.Parent.Typ,
                                    Telves.Comms.Core.Enums.TYP.TGSMAII, Telves.Comms.Core.Enums.TYP.TGSMAIA) && quantity.Vstup > 4)
                                hos.Visibility = System.Windows.Visibility.Collapsed;
                            if (quantity.Parent.Typ == Telves.Comms.Core.Enums.TYP.TOSAII)
                                hos.Visibility = System.Windows.Visibility.Collapsed;
                            if (quantity.Parent.Typ == Telves.Comms.Core.Enums.TYP.TNZAII && quantity.Vstup > 2)
                                hos.Visibility = System.Windows.Visibility.Collapsed;
                            break;
                        }
                        case Telves.Comms.Core.Enums.TYP.TANALOG:
                        {
                            if (CommonCore.CommonParam.jeZarizeniTypHW_E3(quantity.OwnerTreeNodeStructure.Parent.Tag))
                                hos.Visibility = System.Windows.Visibility.Collapsed;
                            if (quantity.Parent.Typ == Telves.Comms.Core.Enums.TYP.TNZAII)
                                hos.Visibility = System.Windows.Visibility.Collapsed;
                            break;
                        }
                    }
                }

                UpdateInfoTooltip();
            }
        }

        internal void UpdateInfoTooltip() {

            if (CommonCore.CommonParam.jeKosnt_E3(hcc.ConstParam)) {
                string text = string.Empty;
                string description = iwa();
                string typeHint = GetTypeHint(hcu.Typ);
                if (description != string.Empty)
                    text += description;

                if (description != string.Empty && typeHint != string.Empty)
                    text += " : ";
                if (typeHint != string.Empty)
                    text += typeHint;
                if (text != string.Empty) {
                    InfoImage.ToolTip = hcb.CreateMessagePanel(text);
                    InfoImage.Visibility = System.Windows.Visibility.Visible;
                } else {
                    InfoImage.Visibility = System.Windows.Visibility.Collapsed;
                }
            } else {
                InfoImage.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        internal void ParseInitString(string init, ref string prefix, ref string command, ref string suffix) {
            string zGET = "GET:";
            string zEND_GET = ">";
            if (init.Contains(zGET) && init.EndsWith(zEND_GET)) {

                int start = init.IndexOf(zGET) + zGET.Length;
                int end = init.LastIndexOf(zEND_GET);

                if (start >= 0 && end > start)
                    command = init.Substring(start, end - start);
                prefix = init.Substring(0, start);
                InitTextBox.Background = System.Windows.Media.Brushes.White;
                InitTextBox.ToolTip = null;
            } else {

                command = CommonCore.Properties.Resources.sSpatnyFormat;
                InitTextBox.Background = System.Windows.Media.Brushes.IndianRed;
                InitTextBox.ToolTip = hcb.CreateMessagePanel(CommonCore.Properties.Resources.sSpatnyFormat + " zadej textovy retezec ve formatu:" + global::e.ViewModes.InitFormatHint);
            }

            suffix = zEND_GET;
        }

        private void ResetInitText(object sender, System.Windows.RoutedEventArgs e) {
            if (((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA) hcu).TypModemu == Telves.Comms.Core.Enums.TYPMODEMU.TGSM)
                InitTextBox.Text = "GET:<ATS0=1E1>";
            else
                InitTextBox.Text = "GET:<IFWAN?>";
            ((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA) hcu).SpecialInicializace = InitTextBox.Text;

            ParseInitString(((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA) hcu).SpecialInicializace, ref InitParts.Prefix, ref InitParts.Command, ref InitParts.Suffix);
        }

        private void OnSetpointButtonClick(object sender, System.Windows.RoutedEventArgs e) {
            DetailPage.AddressMatchFilter filter = new DetailPage.AddressMatchFilter();
            filter.AnalogData = null;
            if (hcu is Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA) {
                filter.AnalogData = (Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA) hcu;
            } else {

                filter.AnalogData = (Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA) hcu.OwnerTreeNodeStructure.Nodes[ 0].Tag;
            }

            System.Collections.Generic.List<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA> lstScope = hcc.ListOfVeliciny(filter.MatchesAnalogAddress);
            Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA sp_from_analog_group_enable = null;
            Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA sp_from_analog_group_disable = null;

            if (lstScope.Count > 1) {
                if (((Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA) lstScope[0]).Bit_Aktivni)
                    sp_from_analog_group_enable = (Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA) lstScope[0];
                else
                    sp_from_analog_group_disable = (Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA) lstScope[0];
                if (((Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA) lstScope[1]).Bit_Aktivni)
                    sp_from_analog_group_enable = (Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA) lstScope[1];
                else
                    sp_from_analog_group_disable = (Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA) lstScope[1];
            }

            if (sp_from_analog_group_disable != null && sp_from_analog_group_enable != null) {
                iqj();
                ira();
                if (sender == ActionButton929) {
                    if (sp_from_analog_group_disable != null)
                        SelectSetpoint(sp_from_analog_group_disable);
                }

                if (sender == ActionButton930) {
                    if (sp_from_analog_group_enable != null)
                        SelectSetpoint(sp_from_analog_group_enable);
                }
            } else {
                hcb.ShowStatusMessage(CommonCore.Properties.Resources.sNenalezenoNeboSpatne);
            }
        }

        internal void SelectSetpoint(Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA setpoint) {
            if (hcb.jma == global::e.z.Standard) {
                ilr(heo, null);
                inu(setpoint);
                for (int index = 0; index < hii.Items.Count; index++) {

                    if (setpoint == (Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA) ((ListItemModel) hii.Items[index]).Tag) {
                        hii.SelectedIndex = index;
                        break;
                    }
                }
            }

            if (hcb.jma == global::e.z.Service) {
                isb(setpoint);

                hcc.SelectedNode = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA) setpoint).OwnerTreeNodeStructure;
                isn();
                inu(setpoint);
            }
        }

        private void OnAdvancedCheckChanged(object sender, System.Windows.RoutedEventArgs e) {
            UpdateAdvancedPanel();
        }

        internal void UpdateAdvancedPanel() {
            if (AdvancedCheck.IsChecked == true)
                AdvancedPanel.Visibility = System.Windows.Visibility.Visible;
            else
                AdvancedPanel.Visibility = System.Windows.Visibility.Collapsed;
        }

        internal void UpdateUnitPanel(Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA analog) {

            Panel362.Visibility = System.Windows.Visibility.Collapsed;
            switch (analog.Parent.Typ) {
                case (Telves.Comms.Core.Enums.TYP) 4:
                case (Telves.Comms.Core.Enums.TYP) 6:
                case (Telves.Comms.Core.Enums.TYP) 16:
                case (Telves.Comms.Core.Enums.TYP) 26:
                case (Telves.Comms.Core.Enums.TYP) 27:
                case (Telves.Comms.Core.Enums.TYP) 29:
                case (Telves.Comms.Core.Enums.TYP) 37:
                case (Telves.Comms.Core.Enums.TYP) 39:
                case (Telves.Comms.Core.Enums.TYP) 40:
                case (Telves.Comms.Core.Enums.TYP) 41:
                case (Telves.Comms.Core.Enums.TYP) 101:
                case (Telves.Comms.Core.Enums.TYP) 104:
                case (Telves.Comms.Core.Enums.TYP) 107:
                case (Telves.Comms.Core.Enums.TYP) 109:
                case (Telves.Comms.Core.Enums.TYP) 113:
                case Telves.Comms.Core.Enums.TYP.TAII:
                case (Telves.Comms.Core.Enums.TYP) 121:
                case (Telves.Comms.Core.Enums.TYP) 123:
                case (Telves.Comms.Core.Enums.TYP) 129:
                case Telves.Comms.Core.Enums.TYP.TGSMAII:
                case Telves.Comms.Core.Enums.TYP.TGSMAIA:
                case Telves.Comms.Core.Enums.TYP.TOSAII:
                case (Telves.Comms.Core.Enums.TYP) 140:
                case (Telves.Comms.Core.Enums.TYP) 143:
                case (Telves.Comms.Core.Enums.TYP) 147:
                case (Telves.Comms.Core.Enums.TYP) 148:
                case Telves.Comms.Core.Enums.TYP.TNZAII:
                case (Telves.Comms.Core.Enums.TYP) 154:
                case (Telves.Comms.Core.Enums.TYP) 155: {
                    FieldLabel363.Content = Telves.Comms.Core.ResourceString.GetString("Zobrazit absolutní tlak");

                    if ((int) analog.TypJednotky >= 2 &&
                        (int) analog.TypJednotky <= 13) {
                        OptionCheck364.IsChecked = analog.Bit_TlakABS;
                        Panel362.Visibility = System.Windows.Visibility.Visible;
                    }

                    break;
                }
            }
        }

        internal void RefreshCheckStatus() {
            string status = string.Empty;

            columnCount = 0;
            sortColumnIndex = 0;
            LayoutGrid39.Visibility = System.Windows.Visibility.Collapsed;
            ErrorGrid.Visibility = System.Windows.Visibility.Collapsed;
            LayoutGrid37.Visibility = System.Windows.Visibility.Collapsed;
            LayoutGrid43.Visibility = System.Windows.Visibility.Collapsed;
            ActionGrid.Visibility = System.Windows.Visibility.Collapsed;
            HelpGrid.Visibility = System.Windows.Visibility.Collapsed;
            InfoText966.Text = string.Empty;
            if (AHoHASP.HASP.HaspInfo.Je_VYVOJ_CELY) {
                status = status + System.DateTime.Now.ToString(MainApplication.GetSecondaryValue()) + System.Environment.NewLine;
            } else {
                status = status + hcb.FormatDateShort(System.DateTime.Now) + System.Environment.NewLine;
            }

            CheckResults = CommonCore.CommonParam.dejStringKontrolaJadro(hcc);
            RefreshTreeErrors();
            if (hcc.ListChyb.Chyby.Count > 0) {
                status = status + CommonCore.Properties.Resources.sChyby.ToUpper() + " : ";
                status += CheckResults[0];
                status += System.Environment.NewLine + CommonCore.Properties.Resources.sCelkem + " " + CommonCore.Properties.Resources.sChyby.ToLower() + " : " +
                       hcc.ListChyb.Chyby.Count;
                ErrorGrid.Visibility = System.Windows.Visibility.Visible;
            }

            if (hcc.ListChyb.Chyby.Count > 0 && hcc.ListWarning.Chyby.Count > 0)
                status = status + System.Environment.NewLine;
            if (hcc.ListWarning.Chyby.Count > 0) {
                status = status + CommonCore.Properties.Resources.sUpozorneni.ToUpper() + " : ";
                status += CheckResults[1];
                status += System.Environment.NewLine + CommonCore.Properties.Resources.sCelkem + " " + CommonCore.Properties.Resources.sUpozorneni.ToLower() + " : " +
                       hcc.ListWarning.Chyby.Count;
                LayoutGrid43.Visibility = System.Windows.Visibility.Visible;
            }

            if (hcc.ListChyb.Chyby.Count == 0 && hcc.ListWarning.Chyby.Count == 0) {
                status = status + CommonCore.Properties.Resources.sKontrolaParametry + " " + CommonCore.Properties.Resources.sOK + System.Environment.NewLine;
                LayoutGrid39.Visibility = System.Windows.Visibility.Visible;
            } else {
                LayoutGrid37.Visibility = System.Windows.Visibility.Visible;
                ActionGrid.Visibility = System.Windows.Visibility.Visible;
                HelpGrid.Visibility = System.Windows.Visibility.Visible;
            }

            string versionTag = GetVersionTag();
            if (versionTag != string.Empty) {
                status = status + System.Environment.NewLine + versionTag;
            }

            InfoText966.Text = status;
            LayoutBorder36.ToolTip = hcb.CreateMessagePanel(CommonCore.Properties.Resources.sRefresh.ToUpper() + " " + CommonCore.Properties.Resources.sKontrolaParametry);

            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic) {
                LayoutBorder36.ToolTip = hcb.CreateMessagePanel("Uz mate na klici 2018+Reset");
            }

            LayoutBorder40.ToolTip = hcb.CreateMessagePanel(CommonCore.Properties.Resources.sKontrolaParametry + " " + CommonCore.Properties.Resources.sOK + System.Environment.NewLine);
            FixBorder.ToolTip = hcb.CreateMessagePanel(CommonCore.Properties.Resources.sOpravitPAR);
            LayoutBorder42.ToolTip = hcb.CreateMessagePanel(CommonCore.Properties.Resources.sDalsiErr);
            LayoutBorder44.ToolTip = hcb.CreateMessagePanel(CommonCore.Properties.Resources.sDalsiWar);
            LayoutBorder46.ToolTip = hcb.CreateMessagePanel(status);
            HelpBorder.ToolTip = hcb.CreateMessagePanel("Reset nebere parametry setovani seriovych cisel, toto se dela samostatne v informacich o firmwaru");
        }

        private void OnBorderMouseEnter(object sender, System.Windows.Input.MouseEventArgs e) {
            if (hcc != null) {
                System.Windows.Controls.Border border = (System.Windows.Controls.Border) sender;
                border.BorderBrush = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color) System.Windows.Media.ColorConverter.ConvertFromString("#FFB3E7FF"));
                border.BorderThickness = new System.Windows.Thickness(2);

                if (sender == LayoutBorder42 && hcc.ListChyb.Chyby.Count > 0) {
                    LayoutBorder42.ToolTip = hcb.CreateMessagePanel(CommonCore.Properties.Resources.sDalsiErr + " " + (columnCount + 1) + ": " + hcc.ListChyb.Chyby[columnCount].Message);
                }

                if (sender == LayoutBorder44 && hcc.ListWarning.Chyby.Count > 0) {
                    LayoutBorder44.ToolTip = hcb.CreateMessagePanel(CommonCore.Properties.Resources.sDalsiWar + " " + (sortColumnIndex + 1) + ": " + hcc.ListWarning.Chyby[sortColumnIndex].Message);
                }
            }
        }

        private void OnBorderMouseLeave(object sender, System.Windows.Input.MouseEventArgs e) {
            System.Windows.Controls.Border border = (System.Windows.Controls.Border) sender;
            border.BorderBrush = System.Windows.Media.Brushes.Transparent;
            border.BorderThickness = new System.Windows.Thickness(0);
        }

        private async void OnBorderClick(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            bool repaired = false;
            if (sender == LayoutBorder42) {
                if (hcc.ListChyb.Chyby.Count > 0) {
                    if (hcc.ListChyb.Chyby[columnCount].Error == Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.TKLIC_NENI_OK) {

                        new LicenseKeyWindow(hcb).Show();
                        System.Threading.Thread.Sleep(100);
                    }

                    int errorCount = hcc.ListChyb.Chyby.Count;
                    var keyState = AHoHASP.HASP.HaspInfo.KlicOK;
                    await hcc.OpravitChybyvStrukture(hcb);

                    if (AHoHASP.HASP.HaspInfo.KlicOK < keyState) {
                        System.Environment.Exit(0);
                    }
                    if (errorCount - hcc.ListChyb.Chyby.Count > 0)
                        repaired = true;
                }

                if (repaired) {
                    hcc.Ulozparametry();
                    RefreshCheckStatus();
                    hcc.SelectedNode = hcu.OwnerTreeNodeStructure;
                    isn();
                }
                else {

                    hcb.ShowStatusMessage(CommonCore.Properties.Resources.sOKOpravitChyby + " (" + columnCount + "/" + hcc.ListChyb.Chyby.Count + ")");
                }
            } else if (sender == LayoutBorder44) {

                if ((sortColumnIndex + 1) < (hcc.ListWarning.Chyby.Count))
                    sortColumnIndex++;
                else
                    sortColumnIndex = 0;
                int warningIndex = sortColumnIndex;
                RefreshCheckStatus();
                if (warningIndex < hcc.ListWarning.Chyby.Count)
                    sortColumnIndex = warningIndex;
                if (hcc.ListWarning.Chyby.Count > 0) {
                    hcc.SelectedNode = hcc.ListWarning.Chyby[sortColumnIndex].Sender.OwnerTreeNodeStructure;
                    isn();

                    isb((Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA) hcc.ListWarning.Chyby[sortColumnIndex].Sender);
                }
            }
        }

        internal void ShowObject(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA obj) {
            hcu = obj;
            ResetObjectView();
            hnu.Header = CommonCore.CommonParam.dejNazevOznaceni(obj);
            hoj.Text = obj.Nazev;
            hol.Text = obj.Oznaceni;
        }

        internal void RefreshObjectView() {
            RefreshAll();
        }

        internal void UpdateDiagnosticStatus(Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA setpoint) {
            Telves.Comms.Core.DataFabric.PARAM.DIAGNOSTIKADATA diagnostics = (Telves.Comms.Core.DataFabric.PARAM.DIAGNOSTIKADATA)(hcc.FindObjectTypCislo(Telves.Comms.Core.Enums.TYP.DIAGNOSTIKADATA, (byte)0));
            Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA source = setpoint.AdresaDatVeliciny.TypCisloObjekt;
            Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA channel1 = haz.Analog1;
            Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA channel2 = haz.Analog2;
            Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA channel3 = haz.Analog3;
            Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA channel4 = haz.Analog4;

            Telves.Comms.Core.DataFabric.PARAM.PRUTOKDATA flow = (Telves.Comms.Core.DataFabric.PARAM.PRUTOKDATA)(hcc.FindObjectTypCislo((Telves.Comms.Core.Enums.TYP)34, (byte)0));
            Telves.Comms.Core.DataFabric.PARAM.PRUTOKPREPDATA correctedFlow = (Telves.Comms.Core.DataFabric.PARAM.PRUTOKPREPDATA)(hcc.FindObjectTypCislo((Telves.Comms.Core.Enums.TYP)35, (byte)0));

            switch (source?.Typ) {
                case (Telves.Comms.Core.Enums.TYP)(30):
                    if (channel1 != null && channel1 == source) {

                        diagnostics.SetStav((Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS)0, 34, setpoint.Bit_ArchivStatus);
                        diagnostics.SetStav((Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS)0, 35, setpoint.Bit_ArchivStatus);
                    }
                    if (channel2 != null && channel2 == source) {
                        diagnostics.SetStav((Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS)0, 50, setpoint.Bit_ArchivStatus);
                        diagnostics.SetStav((Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS)0, 51, setpoint.Bit_ArchivStatus);
                    }
                    if (channel3 != null && channel3 == source) {
                        diagnostics.SetStav((Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS)0, 39, setpoint.Bit_ArchivStatus);
                        diagnostics.SetStav((Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS)0, 40, setpoint.Bit_ArchivStatus);
                    }
                    if (channel4 != null && channel4 == source) {
                        diagnostics.SetStav((Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS)0, 55, setpoint.Bit_ArchivStatus);
                        diagnostics.SetStav((Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS)0, 56, setpoint.Bit_ArchivStatus);
                    }
                    break;
                case (Telves.Comms.Core.Enums.TYP)(34):
                case (Telves.Comms.Core.Enums.TYP)(35):
                    if (flow != null && flow == source) {
                        diagnostics.SetStav((Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS)0, 42, setpoint.Bit_ArchivStatus);
                        diagnostics.SetStav((Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS)0, 43, setpoint.Bit_ArchivStatus);
                    }
                    if (correctedFlow != null && correctedFlow == source) {
                        diagnostics.SetStav((Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS)0, 44, setpoint.Bit_ArchivStatus);
                        diagnostics.SetStav((Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS)0, 45, setpoint.Bit_ArchivStatus);
                    }
                    break;
            }
        }

        private void OnClearButtonClick(object sender, System.Windows.RoutedEventArgs e) {
            if (sender == ActionButton202) {
                this.hoj.Text = string.Empty;

                ApplyTextEdit(hoj, true);
            }
            if (sender == ActionButton205) {
                this.hol.Text = string.Empty;
                ApplyTextEdit(hol, true);
            }
            if (sender == ActionButton445) {
                this.hwr.Text = string.Empty;
                ApplyTextEdit(hwr, true);
            }
            if (sender == ActionButton448) {
                this.hwt.Text = string.Empty;
                ApplyTextEdit(hwt, true);
            }
        }

        internal void ApplyMainCounterHeader(Telves.Comms.Core.DataFabric.PARAM.CITACDATA counter) {

            if (haz.jkh != null && haz.jkh == counter) hnu.Header += $" ({CommonCore.Properties.Resources.sHlavniCitac})";
        }

        internal void FillSetpointItems(System.Windows.Controls.ComboBox combo) {
            for (int i = 0; i < combo.Items.Count; i++) {

                int VstupKanalu = System.Convert.ToInt32(((System.Windows.Controls.ComboBoxItem)combo.Items[i]).Tag);
                ((System.Windows.Controls.ComboBoxItem)combo.Items[i]).Visibility = System.Windows.Visibility.Visible;

                if (VstupKanalu == 6 ||
                    VstupKanalu == 7) {
                    if (Telves.Comms.Core.Enums.In(hcc.SystemData.RegionPouziti, (Telves.Comms.Core.Enums.REGIONPOUZITI)4)) {
                        ((System.Windows.Controls.ComboBoxItem)combo.Items[i]).Visibility = System.Windows.Visibility.Visible;
                    }
                    else {
                        ((System.Windows.Controls.ComboBoxItem)combo.Items[i]).Visibility = System.Windows.Visibility.Collapsed;
                    }
                }
            }

            for (int i = 0; i < combo.Items.Count; i++) {
                int VstupKanalu = System.Convert.ToInt32(((System.Windows.Controls.ComboBoxItem)combo.Items[i]).Tag);
                if (VstupKanalu == hcc.SystemData.PocetCelychMistObjemPrep) {
                    combo.SelectedIndex = i;
                    break;
                }
                else {

                    combo.SelectedIndex = -1;
                }
            }
        }

        private void OnPasswordChanged(object sender, System.Windows.RoutedEventArgs e) {

            if (sender == PinPasswordBox) ((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)(hcu)).PIN = PinPasswordBox.Password;
            if (sender == ModemPasswordBox) ((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)(hcu)).Heslo = ModemPasswordBox.Password;
        }

        internal void ShowFirmwareInfo(Telves.Comms.Core.DataFabric.PARAM.TreeStructure tree) {
            var InfoFW = CommonCore.CommonParam.dejInfoFW(tree);
            hxr.Content = InfoFW.text_A;
            hxu.Content = InfoFW.text_L;
            hxy.Content = InfoFW.text_M;
            hxt.Text = InfoFW.crc_A;
            hxw.Text = InfoFW.crc_L;
            hya.Text = InfoFW.crc_M;

            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic) {

                hxs.Text = InfoFW.fw_A_key;
                hxv.Text = InfoFW.fw_L_key;
                hxz.Text = InfoFW.fw_M_key;
            }
            else {
                hxs.Text = InfoFW.fw_A;
                hxv.Text = InfoFW.fw_L;
                hxz.Text = InfoFW.fw_M;
            }
        }

        public string GetTelvesVersionText() {
            string VerzeModulu = string.Empty;

            switch (hcc.SystemData.VerzeTelvesuRaw[0]) {
                case 1:
                    VerzeModulu = "Telveska no pinout";
                    break;
                case 2:
                    VerzeModulu = "Telveska v0";
                    break;
                case 3:
                    VerzeModulu = "Telveska v1";
                    break;
                case 4:
                    VerzeModulu = "Telveska v2";
                    break;
                case 5:
                    VerzeModulu = "Telveska v3";
                    break;
                default:
                    break;
            }
            return VerzeModulu + " " + hcc.SystemData.VerzeTelvesu;
        }

        internal Telves.Comms.Core.DataFabric.PARAM.ListStructure CreateComboItems(int kind, Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA objekt) {

            Telves.Comms.Core.DataFabric.PARAM.ListStructure items = new Telves.Comms.Core.DataFabric.PARAM.ListStructure();
            Telves.Comms.Core.DataFabric.PARAM.NaplnNastavComboVazby(items, kind, objekt, false);
            return items;
        }

        internal void UpdateAddressCombo(System.Windows.Controls.ComboBox combo) {

            if (combo == iaw || combo == iay) {
                Telves.Comms.Core.DataFabric.PARAM.ADRESATYPCISLO adr3 = new Telves.Comms.Core.DataFabric.PARAM.ADRESATYPCISLO();
                if (combo == iaw) {
                    adr3 = ((Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)(hcu)).AdresaDatVeliciny;
                }
                else {
                    adr3 = ((Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)(hcu)).AdresaDatVeliciny2;
                }
                FindAddressItem(combo, adr3);
            }
        }

		private bool MatchesPrimaryAddress(OBJEKTCISLODATA item)
		{
			return ((OBJEKTDATA)item).Typ == TYP.TERMOMETR && ((CITACPREPDATA)item).AdresaDatPrepoctu.TypCisloObjekt == this.haz.CoefficientConverter1;
		}

		private bool MatchesSecondaryAddress(OBJEKTCISLODATA item)
		{
			return ((OBJEKTDATA)item).Typ == TYP.TERMOMETR && ((CITACPREPDATA)item).AdresaDatPrepoctu.TypCisloObjekt == this.haz.CoefficientConverter2;
		}

		private bool MatchesPressureAddress(OBJEKTCISLODATA item)
		{
			return ((OBJEKTDATA)item).Typ == TYP.MANOMETR && ((ANALOGDATA)item).VolaniOZP == (this.haz.CoefficientConverter1 != null ? this.haz.CoefficientConverter1.AdresaDatTlaku.TypCisloObjekt : null);
		}

		private bool MatchesTemperatureAddress(OBJEKTCISLODATA item)
		{
			return ((OBJEKTDATA)item).Typ == TYP.MANOMETR && ((ANALOGDATA)item).VolaniOZP == (this.haz.CoefficientConverter1 != null ? this.haz.CoefficientConverter1.AdresaDatTeploty.TypCisloObjekt : null);
		}

		private async Task<TLAKELGASDATA> AddGasDeviceAsync(TYP? selectedType)
		{
			CommSetupWindow selectionDialog = new CommSetupWindow(this.hcb, selectedType);
			bool cancelled = false;
			TLAKELGASDATA node = null;
			if (selectionDialog.ShowDialog() == true)
			{
				byte address = this.FindFreeExpanderAddress(selectionDialog.Options.PortType);
				// Address 0 means every address on that port is taken; nothing is added.
				if (address == 0)
				{
					this.hcb.ShowStatusMessage(CommonCore.Properties.Resources.sNedostupne);
					return null;
				}
				node = (TLAKELGASDATA)((OBJEKTDATA)this.hcc.SystemData).OwnerTreeNodeStructure.Add(selectionDialog.Options.ConnectionType, 0);
				((ZARIZENIDATA)node).Bit_PORT = selectionDialog.Options.PortType;
				((DISPLAYDATA)node).Adresa = address;
				if (((OBJEKTDATA)node).OwnerTreeNodeStructure.Nodes.Count > 0 && ((OBJEKTDATA)node).OwnerTreeNodeStructure.Nodes[0].Tag is VELICINADATA)
				{
					((VELICINADATA)((OBJEKTDATA)node).OwnerTreeNodeStructure.Nodes[0].Tag).Bit_VelicinaMetrolog = selectionDialog.Options.FirstOptionEnabled;
				}
				this.RefreshAll();
				if (!selectionDialog.Options.ManualEntryEnabled)
				{
					return node;
				}
				structReadData readResult = await this.ilp(this.ilg);
				if ((TYPEERRORCOMMUNICATION)readResult.dataObject == TYPEERRORCOMMUNICATION.NoError)
				{
					this.hcc.SelectedNode = ((OBJEKTDATA)node).OwnerTreeNodeStructure;
					this.Items[0] = ((DISPLAYDATA)node).Adresa;
					this.Items[1] = selectionDialog.Options.ParsedNumber;
					structReadData secondResult = await this.ilp(this.Items);
					if ((TYPEERRORCOMMUNICATION)secondResult.dataObject == TYPEERRORCOMMUNICATION.NoError)
					{
						if (this.hcb.jma == global::e.z.PSEUDOCISTIC)
						{
							this.imk();
							this.hfn.SelectedIndex = this.hfn.Items.Count - 1;
						}
						return node;
					}
					cancelled = true;
				}
				else
				{
					cancelled = true;
				}
			}
			if (cancelled)
			{
				this.iqg(((OBJEKTDATA)node).OwnerTreeNodeStructure);
			}
			return null;
		}

        private async void iov(object sender, SelectionChangedEventArgs e)
        {

            if (!(sender as ComboBox).IsDropDownOpen) { return; }

            hde = true;
            if (sender == (hpg) && hpg.SelectedItem != null && hpj.SelectedItem != null)
            {

                for (int i = 0; i < hpj.Items.Count; i++)
                {

                    if (Convert.ToDouble(((ComboBoxItem)hpj.Items[i]).Content) == 1 / Convert.ToDouble(((ComboBoxItem)hpg.SelectedItem).Content))
                    {

                        hpj.SelectionChanged -= this.iov;
                        hpj.SelectedIndex = i;
                        hpj.SelectedItem = hpj.Items[i];
                        hpj.SelectionChanged += this.iov;
                        break;
                    }

                    hpj.SelectedIndex = -1;
                }
            }

            if (sender == (hpg) && hpg.SelectedItem != null)
            {
                ((CITACDIGITYDATA)(CITACDATA)hcu).DigitZakladni = Convert.ToDouble(((ComboBoxItem)hpg.SelectedItem).Content);

                ApplyDigitBaseToSiblings(Convert.ToDouble(((ComboBoxItem)hpg.SelectedItem).Content));
                hcc.PrepisDoOdvozeneVeliciny(hcu, true);
            }

            if (sender == (hpj) && hpg.SelectedItem != null && hpj.SelectedItem != null)
            {

                for (int i = 0; i < hpg.Items.Count; i++)
                {
                    if (Convert.ToDouble(((ComboBoxItem)hpg.Items[i]).Content) == 1 / Convert.ToDouble(((ComboBoxItem)hpj.SelectedItem).Content))
                    {
                        hpg.SelectionChanged -= this.iov;
                        hpg.SelectedIndex = i;
                        hpg.SelectedItem = hpg.Items[i];
                        hpg.SelectionChanged += this.iov;
                        break;
                    }
                    hpg.SelectedIndex = -1;
                }
            }

            if (sender == (hpj) && (ComboBoxItem)hpg.SelectedItem != null)
            {
                ((CITACDIGITYDATA)(CITACDATA)hcu).DigitZakladni = Convert.ToDouble(((ComboBoxItem)hpg.SelectedItem).Content);
                ApplyDigitBaseToSiblings(Convert.ToDouble(((ComboBoxItem)hpg.SelectedItem).Content));
                hcc.PrepisDoOdvozeneVeliciny(hcu, true);
            }

            if (sender == (hpo))
                OnChannelModeChanged(hpo);
            if (sender == (ChoiceBox237))
                ((CITACDATA)hcu).Filtr = (byte)(Convert.ToByte(((ComboBoxItem)ChoiceBox237.SelectedItem).Tag) + 1);

            if (sender == (hps) && hps.SelectedItem != null)
            {
                ((CITACDATA)hcu).PocetCelychMist = Convert.ToSByte(((ComboBoxItem)hps.SelectedItem).Tag);
                ((CITACDATA)hcu).VypoctiCitacDigit();
                hcc.PrepisDoOdvozeneVeliciny(hcu, true);
                UpdateCountLabel();
            }

            if (sender == (hvv))
                UpdateCompensationFields(hvv);
            if (sender == (hvy))
                UpdateCompensationFields(hvy);

            if (sender == (hwb) && hwb.SelectedItem != null)
            {

                if (hwb.SelectedIndex == 1)
                    ((KOEFPREPDATA)hcu).ModVypoctuKompres = true;
                if (hwb.SelectedIndex == 0)
                    ((KOEFPREPDATA)hcu).ModVypoctuKompres = false;
            }

            if (sender == hqt && hqt.SelectedIndex != -1)
                UpdateVisibility();

            if (sender == hwe || sender == hxh)
            {
                if (sender == hwe && hwe.SelectedItem != null)
                    hcc.SystemData.PocetCelychMistObjemPrep = Convert.ToSByte(((ComboBoxItem)hwe.SelectedItem).Tag);
                if (sender == hxh && hxh.SelectedItem != null)
                    hcc.SystemData.PocetCelychMistObjemPrep = Convert.ToSByte(((ComboBoxItem)hxh.SelectedItem).Tag);

                UpdateCountLabel();
            }

            if (sender == ibq)
            {
                if (hct.jdw == 1)
                    hcc.SystemData.Rychlost_IRHlavice = Convert.ToByte(((ComboBoxItem)ibq.SelectedItem).Tag);
                if (hct.jdw == 2)
                    hcc.SystemData.Rychlost_0 = Convert.ToByte(((ComboBoxItem)ibq.SelectedItem).Tag);
                if (hct.jdw == 3)
                    hcc.SystemData.Rychlost_1 = Convert.ToByte(((ComboBoxItem)ibq.SelectedItem).Tag);
                if (hct.jdw == 4)
                    hcc.SystemData.Rychlost_2 = Convert.ToByte(((ComboBoxItem)ibq.SelectedItem).Tag);
            }

            if (sender == ijf)
                ((ELCOR2DATA)hcu).RychlostRS232 = Convert.ToByte(((ComboBoxItem)ijf.SelectedItem).Tag);

            if (sender == ChoiceBox887)
                ((ELCOR2DATA)hcu).IdHesla = Convert.ToByte(((ComboBoxItem)ChoiceBox887.SelectedItem).Tag);

            if (sender == ibs)
            {
                if (hct.jdw == 1)
                {

                    if (((OBJEKTDATA)hcc.SystemData).Umi_ELCOR3)
                        hcc.SystemData.Protokol_IRHlavice = (PROTOCOLS)((ComboBoxItem)ibs.SelectedItem).Tag;
                    else
                        hcc.SystemData.Protokol = (PROTOCOLS)((ComboBoxItem)ibs.SelectedItem).Tag;
                }

                if (hct.jdw == 2)
                    hcc.SystemData.Protokol_0 = (PROTOCOLS)((ComboBoxItem)ibs.SelectedItem).Tag;
                if (hct.jdw == 3)
                    hcc.SystemData.Protokol_1 = (PROTOCOLS)((ComboBoxItem)ibs.SelectedItem).Tag;
                if (hct.jdw == 4)
                    hcc.SystemData.Protokol_2 = (PROTOCOLS)((ComboBoxItem)ibs.SelectedItem).Tag;

                UpdateProtocolPanel();
            }

            if (sender == ijg)
                ((ELCOR2DATA)hcu).Protokol = (PROTOCOLS)((ComboBoxItem)ijg.SelectedItem).Tag;

            if (sender == ibw && ibw.SelectedItem != null)
                UpdateModemOptions();

            if (sender == ice)
            {

                TYPMODEMU modemType = (TYPMODEMU)((ComboBoxItem)ice.SelectedItem).Tag;
                ((MODEMDATA)hcu).TypModemu = modemType;

                switch (modemType)
                {
                    case TYPMODEMU.Neni:
                        iuq(false); break;
                    case TYPMODEMU.GPRS:
                        iuq(false); break;
                    case TYPMODEMU.GSM:
                        iuq(false); break;
                    case TYPMODEMU.SMS:
                        iuq(true); break;
                    case TYPMODEMU.HW:
                        iuq(false); break;
                    case TYPMODEMU.Fingr:
                        iuq(true); break;
                    case TYPMODEMU.GPRSFOX:
                        iuq(false); break;
                    default: break;
                }

                iti();
            }

            if (sender == iei)
                ((MODEMDATA)hcu).ModAutentizace = (TYPAUTHENTIC)iei.SelectedIndex;

            if (sender == idr)
            {
                ((MODEMDATA)hcu).PeriodaPosilaniRegistrDiagn = (byte)idr.SelectedIndex;
                iti();
            }

            if (sender == hpu)
            {

                if (hcu is VELICINADESETINYDATA)
                    ((VELICINADESETINYDATA)hcu).Desetiny = Convert.ToByte(hpu.SelectedIndex);

                if (hcu is VELICINAJEDNDESETINYDATA)
                {
                    ((VELICINAJEDNDESETINYDATA)hcu).Desetiny = Convert.ToByte(hpu.SelectedIndex);
                    UpdateCountLabel();
                }

                hcc.PrepisDoOdvozeneVeliciny(hcu, true);
            }

            if (sender == htv
            && e.RemovedItems is object[] Array
            && (Array as object[]).Length != 0)
            {

                filterMode = Convert.ToByte(((ComboBoxItem)e.RemovedItems[0]).Tag);
                if (filterMode != 0 && htv.Items.Count != 0)
                {

                    ((ANALOGDATA)hcu).TypJednotky = (UNIT)Convert.ToByte(((ComboBoxItem)htv.SelectedItem).Tag);
                    ((VELICINAJEDNDESETINYDATA)(ANALOGDATA)hcu).Jednotky = ((ComboBoxItem)htv.SelectedItem).Content.ToString();

                    inq((ANALOGDATA)hcu);
                }
            }

            if (sender == iew
            && iew.SelectedItem != null)
            {
                if (hcu is ENERGIEDATA)
                {
                    ((ENERGIEDATA)hcu).TypJednotky = (UNIT)(int)Convert.ToByte(((ComboBoxItem)iew.SelectedItem).Tag);
                    ((VELICINAJEDNDESETINYDATA)(ENERGIEDATA)hcu).Jednotky = ((ComboBoxItem)iew.SelectedItem).Content.ToString();

                    if (hcc.ConstParam.UmiUpravyUS_JednoTlacitko)
                        ((VELICINADIGITDOUBLEDATA)(ENERGIEDATA)hcu).Digit = 1;
                    else
                        ((ENERGIEDATA)hcu).VypoctiEnergieDigit();

                    hcc.PrepisDoOdvozeneVeliciny(hcu, false);
                }
            }

            if (sender == (hpd))
            {
                if (hpd.SelectedItem != null)
                {

                    if (hcc.ConstParam.UmiUpravyUS_JednoTlacitko)
                    {

                        hpd.SelectionChanged -= this.iov;

                        if (hcu is CITACDATA)
                        {
                            ((CITACDATA)hcu).TypJednotky = (UNIT)(int)Convert.ToByte(((ComboBoxItem)hpd.SelectedItem).Tag);
                            ((VELICINAJEDNDESETINYDATA)(CITACDATA)hcu).Jednotky = ((ComboBoxItem)hpd.SelectedItem).Content.ToString();

                            ((CITACDATA)hcu).VypoctiCitacDigit();
                            ((CITACDATA)hcu).VypoctiPrutokZakladniZobrazovaciDigit();

                            hcc.PrepisDoOdvozeneVeliciny(hcu, true);

                            ine((CITACDATA)hcu);
                        }

                        if (hcu is CITACPREPDATA)
                        {
                            ((CITACPREPDATA)hcu).TypJednotky = (UNIT)(int)Convert.ToByte(((ComboBoxItem)hpd.SelectedItem).Tag);
                            ((VELICINAJEDNDESETINYDATA)(CITACPREPDATA)hcu).Jednotky = ((ComboBoxItem)hpd.SelectedItem).Content.ToString();

                            ((CITACPREPDATA)hcu).VypoctiCitacDigit();

                            hcc.PrepisDoOdvozeneVeliciny(hcu, false);
                            ink((CITACPREPDATA)hcu);
                        }

                        if (hcu is PRUTOKDATA)
                        {
                            ((PRUTOKDATA)hcu).TypJednotky = (UNIT)(int)Convert.ToByte(((ComboBoxItem)hpd.SelectedItem).Tag);
                            ((VELICINAJEDNDESETINYDATA)(PRUTOKDATA)hcu).Jednotky = ((ComboBoxItem)hpd.SelectedItem).Content.ToString();

                            ((PRUTOKDATA)hcu).VypoctiCitacDigit();
                            ((PRUTOKDATA)hcu).VypoctiPrutokZakladniZobrazovaciDigit();

                            ((VELICINAJEDNDESETINYDATA)hcu).Jednotky = ((ComboBoxItem)hpd.SelectedItem).Content.ToString();

                            hcc.PrepisDoOdvozeneVeliciny(hcu, true);
                            ioh((PRUTOKDATA)hcu);
                        }

                        if (hcu is PRUTOKPREPDATA)
                        {
                            ((PRUTOKPREPDATA)hcu).TypJednotky = (UNIT)(int)Convert.ToByte(((ComboBoxItem)hpd.SelectedItem).Tag);
                            ((VELICINAJEDNDESETINYDATA)(PRUTOKPREPDATA)hcu).Jednotky = ((ComboBoxItem)hpd.SelectedItem).Content.ToString();

                            ((PRUTOKPREPDATA)hcu).VypoctiCitacDigit();
                            ((PRUTOKPREPDATA)hcu).VypoctiPrutokPrepZakladniDigit();

                            hcc.PrepisDoOdvozeneVeliciny(hcu, true);

                            iog((PRUTOKPREPDATA)hcu);
                        }
                        hpd.SelectionChanged += this.iov;
                    }
                }
            }

            if (sender == (hyo) && hyo.SelectedItem != null)
            {

                hcc.SystemData.TypTlakDefaultJednotka = (UNIT)(int)Convert.ToByte(((ComboBoxItem)hyo.SelectedItem).Tag);
                hcc.SystemData.TlakDefaultJednotka = ((ComboBoxItem)hyo.SelectedItem).Content.ToString();
                RefreshUnitLabels();
            }

            if (sender == (hyq) && hyq.SelectedItem != null)
            {
                hcc.SystemData.TypTeplotaDefaultJednotka = (UNIT)(int)Convert.ToByte(((ComboBoxItem)hyq.SelectedItem).Tag);
                hcc.SystemData.TeplotaDefaultJednotka = ((ComboBoxItem)hyq.SelectedItem).Content.ToString();
                RefreshUnitLabels();
            }

            if (sender == hys)
            {
                UpdateDefaultUnits();
                if (hcc.ConstParam.UmiUpravyUS_JednoTlacitko)
                    foreach (ENERGIEDATA Objekt in hcc.ListOfAll(x => x is ENERGIEDATA))
                        Objekt.VypoctiEnergieDigit();
            }

            if (sender == hyu)
                UpdateDefaultUnits();

            if (sender == (hyw) && hyw.SelectedItem != null)
            {
                hcc.SystemData.TypVyskaDefaultJednotka = (UNIT)(int)Convert.ToByte(((ComboBoxItem)hyw.SelectedItem).Tag);
                hcc.SystemData.VyskaDefaultJednotka = ((ComboBoxItem)hyw.SelectedItem).Content.ToString();
                RefreshUnitLabels();
            }

            if (sender == (ChoiceBox512))
                hcc.SystemData.PlynarenskaHodina = Convert.ToByte(((ComboBoxItem)ChoiceBox512.SelectedItem).Tag);

            if (sender == (hou))
            {

                this.UpdateInputSelection();
                if (hou.SelectedItem != null)
                {
                    if (((ComboBoxItem)hou.SelectedItem).Tag != null && (hcu is CITACDATA || hcu is PRUTOKDATA))
                    {

                        ValidateCounterInputs();
                        if (hcu is CITACDATA)
                        {
                            hou.SelectionChanged -= this.iov;
                            this.ine((CITACDATA)hcu);
                            hou.SelectionChanged += this.iov;
                        }
                    }
                }
                RefreshSelectedDetails();
                iva();
            }

            if ((iaw.IsLoaded && sender == iaw) || (iay.IsLoaded && sender == iay))
            {
                if (sender == (iaw) && iaw.SelectedItem != null)
                {
                    ((SETPOINTDATA)hcu).AdresaDatVeliciny.Update((OBJEKTCISLODATA)((ComboBoxItem)iaw.SelectedItem).Tag);
                    RefreshSelectedDetails();

                    UpdateDiagnosticStatus((SETPOINTDATA)hcu);
                }

                if (sender == (iay) && iay.SelectedItem != null)
                {
                    ((SETPOINTDATA)hcu).AdresaDatVeliciny2.Update((OBJEKTCISLODATA)((ComboBoxItem)iay.SelectedItem).Tag);
                    RefreshSelectedDetails();
                }

                UpdatePreview();
                this.UpdateSetpointVisibility((SETPOINTDATA)hcu);
            }

            if (sender == (iba))
            {
                UpdatePreview();

                if (((ComboBox)sender).SelectedIndex == 0)
                    ((SETPOINTDATA)(VELICINADATA)hcu).Bit_Aktivni = false;
                if (((ComboBox)sender).SelectedIndex == 1)
                    ((SETPOINTDATA)(VELICINADATA)hcu).Bit_Aktivni = true;

                this.UpdateSetpointVisibility((SETPOINTDATA)hcu);
            }

            if (sender == (hwp))
            {
                if ((EntityFabric)hcu != null)
                    if (hcu is IMPVYSTUPDATA)
                    {
                        if (((ComboBox)sender).SelectedIndex == 0)
                            ((IMPVYSTUPDATA)(VELICINADATA)hcu).Bit_Aktivni = false;
                        if (((ComboBox)sender).SelectedIndex == 1)
                            ((IMPVYSTUPDATA)(VELICINADATA)hcu).Bit_Aktivni = true;
                    }
                if ((EntityFabric)hcu != null)
                    if (hcu is VELICINABINDATA)
                    {
                        if (((ComboBox)sender).SelectedIndex == 0)
                            ((VELICINABINDATA)(VELICINADATA)hcu).Bit_Aktivni = false;
                        if (((ComboBox)sender).SelectedIndex == 1)
                            ((VELICINABINDATA)(VELICINADATA)hcu).Bit_Aktivni = true;
                    }
            }

            if (sender == end)
            {
                ((ComboBox)sender).SelectionChanged -= this.iov;

                if (heo.IsChecked == true || hcb.jma == global::e.z.Automaticky && hcu.Typ == TYP.CITAC)
                {
                    if (end.SelectedIndex == 0)
                    {
                        if (e.RemovedItems.Count > 0)
                        {

                            var rovnice = FindEquationByAddress((OBJEKTCISLODATA)((ComboBoxItem)e.RemovedItems[0]).Tag);
                            this.iqg(((OBJEKTDATA)rovnice).OwnerTreeNodeStructure);
                        }
                    }
                    else
                    {
                        object navratova = ((ComboBoxItem)end.SelectedItem).Tag;
                        if (end.SelectedItem != null)
                        {

                            if (navratova is ZARIZENIDATA)
                            {
                                OBJEKTCISLODATA objekt;
                                TYP hledej = GetTypeForTabIndex(5);

                                objekt = (OBJEKTCISLODATA)((OBJEKTDATA)navratova).OwnerTreeNodeStructure.Add(hledej, (byte)((OBJEKTDATA)navratova).OwnerTreeNodeStructure.JeVolnyVstup(hledej));
                                navratova = objekt;
                                ((ComboBoxItem)end.SelectedItem).Content = objekt.Oznaceni + ": " + objekt.Nazev;
                                ((ComboBoxItem)end.SelectedItem).Tag = objekt;
                            }
                            this.ApplyFormulaToRow((VELICINADATA)navratova, global::e.ViewModes.NameFormat.Default);
                        }
                    }
                    UpdatePreview();
                    iwl((OBJEKTDATA)hcu);
                }

                if (hej.IsChecked == true || hcu.Typ.In(TYP.ANALOGOVY_VYSTUP, TYP.IMPULSY_VYST))
                {
                    if ((ComboBoxItem)end.SelectedItem != null)
                    {
                        var Zarizeni = FindEquationByAddress((OBJEKTCISLODATA)hcu);
                        if ((EntityFabric)Zarizeni != null)
                            this.iqg(((OBJEKTDATA)Zarizeni).OwnerTreeNodeStructure);

                        if (end.SelectedIndex == 0)
                        {
                            ibi.Visibility = Visibility.Collapsed;
                            ibk.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            if (hcu.Typ == TYP.ANALOGOVY_VYSTUP)
                            {
                                ibj.Text = string.Empty;
                                ibl.Text = string.Empty;
                                ibi.Visibility = Visibility.Visible;
                                ibk.Visibility = Visibility.Visible;
                            }

                            switch (hcu.Typ)
                            {
                                case TYP.ANALOGOVY_VYSTUP:
                                    this.ApplyFormulaToRow((VELICINADATA)hcu, global::e.ViewModes.NameFormat.First);
                                    break;
                                case TYP.IMPULSY_VYST:
                                    this.ApplyFormulaToRow((VELICINADATA)hcu, global::e.ViewModes.NameFormat.Second);
                                    break;
                                default: break;
                            }
                        }

                        iwl((OBJEKTDATA)hcu);
                    }
                }

                if (hcu.Typ == TYP.IMPULSY_VYST) this.ins((IMPVYSTUPDATA)hcu);
                if (hcu.Typ == TYP.ANALOGOVY_VYSTUP) this.inq((ANALOGDATA)hcu);

                if (hcb.jma == global::e.z.Standard) UpdateEquationButton();
                // The reload above (LoadEquationSource) attaches the handler again; it is detached first so that it is attached once.
                ((ComboBox)sender).SelectionChanged -= this.iov;
                ((ComboBox)sender).SelectionChanged += this.iov;
            }

            if (sender == (hvi))
                hcc.SystemData.PodminkyProHutnotu = (byte)((ComboBox)hvi).SelectedIndex;

            if (sender == (hvr))
                hcc.SystemData.PodminkyProSpalneTeplo = (byte)((ComboBox)hvr).SelectedIndex;

            if (sender == (hyy))
                hcc.SystemData.ArchivFakturaceDen = Convert.ToByte(((ComboBoxItem)hyy.SelectedItem).Tag);

            if (sender == (hyz))
                hcc.SystemData.ArchivFakturaceMesic = Convert.ToByte(((ComboBoxItem)hyz.SelectedItem).Tag);

            if (sender == (hza))
                hcc.SystemData.ArchivFakturacePerioda = Convert.ToByte(((ComboBoxItem)hza.SelectedItem).Tag);

            if (sender == (hzb))
                hcc.SystemData._CasPrepnutiFakturaceMin = Convert.ToByte(((ComboBoxItem)hzb.SelectedItem).Tag);

            if (sender == (hzc))
                hcc.SystemData._CasPrepnutiFakturaceHod = Convert.ToByte(((ComboBoxItem)hzc.SelectedItem).Tag);

            if (sender == (hzd))
                hcc.SystemData._CasPrepnutiFakturaceDen = Convert.ToByte(((ComboBoxItem)hzd.SelectedItem).Tag);

            if (sender == (hze))
                hcc.SystemData._CasPrepnutiFakturaceMes = Convert.ToByte(((ComboBoxItem)hze.SelectedItem).Tag);

            if (sender == (hzf))
                hcc.SystemData._CasPrepnutiFakturaceRok = Convert.ToByte(((ComboBoxItem)hzf.SelectedItem).Tag);

            if (sender == (hzg))
                hcc.SystemData.PricinaPrepnutiFakturace = (FA_BILL)(int)Convert.ToByte(((ComboBoxItem)hzg.SelectedItem).Tag);

            if (sender == (igz))
            {

                if (hcu is FTPKLIENTDATA)
                    ((FTPKLIENTDATA)hcu).Depth_Day = Convert.ToByte(((ComboBoxItem)igz.SelectedItem).Tag);

                if (hcu is DAESUNGKLIENTDATA)
                    ((DAESUNGKLIENTDATA)hcu).Depth_Day = Convert.ToByte(((ComboBoxItem)igz.SelectedItem).Tag);
            }

            if (sender == (iha))
            {
                if (hcu is FTPKLIENTDATA)
                    ((FTPKLIENTDATA)hcu).Depth_Hour = Convert.ToByte(((ComboBoxItem)iha.SelectedItem).Tag);

                if (hcu is DAESUNGKLIENTDATA)
                    ((DAESUNGKLIENTDATA)hcu).Depth_Hour = Convert.ToByte(((ComboBoxItem)iha.SelectedItem).Tag);
            }

            if (sender == (ihb))
            {
                if (hcu is FTPKLIENTDATA)
                    ((FTPKLIENTDATA)hcu).Depth_Minute = Convert.ToByte(((ComboBoxItem)ihb.SelectedItem).Tag);

                if (hcu is DAESUNGKLIENTDATA)
                    ((DAESUNGKLIENTDATA)hcu).Depth_Minute = Convert.ToByte(((ComboBoxItem)ihb.SelectedItem).Tag);
            }

            if (sender == (ChoiceBox508))
                hcc.SystemData.RegionDST = (REGIONDST)((ComboBoxItem)ChoiceBox508.SelectedItem).Tag;

            if (sender == (ChoiceBox511))
                hcc.SystemData.DateFormat = (FORMATDST)((ComboBoxItem)ChoiceBox511.SelectedItem).Tag;

            if (sender == (hoo))
            {
                if (hoo.SelectedItem != null)
                {

                    if (hoo.Tag is TYP parentType)
                        switch (parentType)
                        {
                            case TYP.ROVNICE:
                                ((ROVNICEDATA)hcu).AdresaDatVeliciny.Update((OBJEKTCISLODATA)((ComboBoxItem)hoo.SelectedItem).Tag);
                                break;
                            case TYP.CITAC_PREP:
                                ((CITACPREPDATA)hcu).AdresaDatCitace.Update((OBJEKTCISLODATA)((ComboBoxItem)hoo.SelectedItem).Tag);
                                break;
                            case TYP.KOMPRESE:
                                ((KOMPRESDATA)hcu).AdresaDatPrepoctu.Update((OBJEKTCISLODATA)((ComboBoxItem)hoo.SelectedItem).Tag);
                                break;
                            case TYP.CITAC_NAHR:
                                ((CITACNAHRDATA)hcu).AdresaDatCitace.Update((OBJEKTCISLODATA)((ComboBoxItem)hoo.SelectedItem).Tag);
                                break;
                            case TYP.CITAC_KOR:
                                ((CITACKORDATA)hcu).AdresaDatCitace.Update((OBJEKTCISLODATA)((ComboBoxItem)hoo.SelectedItem).Tag);
                                break;
                            case TYP.CITAC_NAHR_PREP:
                                ((CITACPREPNAHRDATA)hcu).AdresaDatCitace.Update((OBJEKTCISLODATA)((ComboBoxItem)hoo.SelectedItem).Tag);
                                break;
                            case TYP.EL:
                            case TYP.ELGAS:
                                ((ENERGIEDATA)hcu).AdresaDatCitace.Update((OBJEKTCISLODATA)((ComboBoxItem)hoo.SelectedItem).Tag);
                                break;
                            case TYP.PRUTOK_PREP:
                            case TYP.T_PRUT_PREP:
                                ((PRUTOKPREPDATA)hcu).AdresaDatPrutoku_CitacePrep.Update((OBJEKTCISLODATA)((ComboBoxItem)hoo.SelectedItem).Tag);
                                break;
                            case TYP.DIAGNOSTIKA:

                                if ((hoo.SelectedIndex == 0))
                                    ((DIAGNOSTIKADATA)hcu).AdresaDatVelicinyBin1.Update((OBJEKTCISLODATA)null);
                                else
                                    ((DIAGNOSTIKADATA)hcu).AdresaDatVelicinyBin1.Update((OBJEKTCISLODATA)((ComboBoxItem)hoo.SelectedItem).Tag);
                                break;
                            case TYP.CAS_STAT:
                            case TYP.CAS_STAT_STR:
                                ((ANALOGTIMESTATDATA)hcu).AdresaDatVeliciny.Update((OBJEKTCISLODATA)((ComboBoxItem)hoo.SelectedItem).Tag);
                                break;
                            case TYP.CITAC_STAT:
                            case TYP.CITAC_STAT_PREP:
                                ((CITACSTATDATA)hcu).AdresaDatVeliciny.Update((OBJEKTCISLODATA)((ComboBoxItem)hoo.SelectedItem).Tag);
                                break;
                            case TYP.T_CITAC_NAHR:
                            case TYP.T_CIT_NAHR_PREP:
                                ((CITACROZDILDATA)hcu).AdresaDatCitace.Update((OBJEKTCISLODATA)((ComboBoxItem)hoo.SelectedItem).Tag);
                                break;
                            case TYP.CITAC_TARIFNI:
                            case TYP.CITAC_TARIFNI_2:
                            case TYP.PRUTOKOMER_TARIF:
                                ((CITACTARIFDATA)hcu).AdresaDatCitace.Update((OBJEKTCISLODATA)((ComboBoxItem)hoo.SelectedItem).Tag);
                                break;
                        }

                    hcc.RebuildSkryteVazbyParametru();
                    hcc.PrepisDoOdvozeneVeliciny(hcu, false);
                    hcc.RebuildParoveCitace();
                    UpdateSettingLabels(hoo);
                    RefreshSelectedDetails();

                    hoo.SelectionChanged -= this.iov;
                    this.iwl((OBJEKTDATA)hcu);
                    hoo.SelectionChanged += this.iov;
                }
            }

            if (sender == (hor))
            {
                if (hor.SelectedItem != null)
                {

                    if (hoo.Tag is TYP rootType)
                        switch (rootType)
                        {
                            case TYP.CITAC_PREP:
                                ((CITACPREPDATA)hcu).AdresaDatPrepoctu.Update((OBJEKTCISLODATA)((ComboBoxItem)hor.SelectedItem).Tag);
                                break;
                            case TYP.PRUTOK_PREP:
                                ((PRUTOKPREPDATA)hcu).AdresaDatPrepoctu.Update((OBJEKTCISLODATA)((ComboBoxItem)hor.SelectedItem).Tag);
                                break;
                            case TYP.DIAGNOSTIKA:
                                if ((hor.SelectedIndex == 0))
                                    ((DIAGNOSTIKADATA)hcu).AdresaDatVelicinyBin2.Update((OBJEKTCISLODATA)null);
                                else
                                    ((DIAGNOSTIKADATA)hcu).AdresaDatVelicinyBin2.Update((OBJEKTCISLODATA)((ComboBoxItem)hor.SelectedItem).Tag);
                                break;
                        }
                    UpdateSettingLabels(hor);
                    RefreshSelectedDetails();
                }
            }

            if (sender == (ies))
            {
                if (ies.SelectedItem != null)
                    ((OKNODATA)hcu).TypOkna = (TYPOKNA)((ComboBoxItem)ies.SelectedItem).Tag;
            }

            if (sender == (ieu))
            {
                if (ieu.SelectedItem != null)
                    ((OKNODATA)hcu).VolaniMapa = (VOLANINA)((ComboBoxItem)ieu.SelectedItem).Tag;
            }

            if (sender == (hyc))
            {
                if (hyc.SelectedItem != null)
                {
                    REGIONPOUZITI regionUsage = (REGIONPOUZITI)hcb.bpw(hyc);
                    hcc.SystemData.RegionPouziti = regionUsage;
                    UpdateMixtureTypeVisibility();

                    if (regionUsage == REGIONPOUZITI.Heat)
                        hcb.bjn(CommonCore.Properties.Resources.sZmenaGenericNaCMI);
                    isn();
                    FillUnitCombo(hys, UNIT.MWH, hcc.SystemData.TypSpalneTeploDefaultJednotka);
                    UpdateSchemaVisibility();

                    if (hcc.ConstParam.UmiUpravyUS_JednoTlacitko)
                        foreach (KOMPRESDATA Objekt in hcc.ListOfAll(x => x is KOMPRESDATA))
                            Objekt.Bit_SupeKompres = false;
                }
            }

            if (sender == (iee))
            {
                if (iee.SelectedItem != null)
                {
                    ((MODEMDATA)hcu).Bit_VypinatModem = true;

                    if ((iee.SelectedIndex == 0))
                        if (
                             hcb.PromptUser($"{ResourceString.GetString("sVlastni_GPRS_I")} {CommonCore.Properties.Resources.sPozor}, {ResourceString.GetString("sVlastni_GPRS_Vst")}") == EventReturn.Ok
                            )
                        {
                            ((MODEMDATA)hcu).AdresaVstBituOvlModemu.Update((OBJEKTCISLODATA)null);
                            ((MODEMDATA)hcu).Bit_VypinatModem = false;
                        }
                        else
                        {
                            iee.SelectionChanged -= this.iov;
                            iee.SelectedIndex = 1;
                            iee.SelectionChanged += this.iov;
                        }

                    if ((iee.SelectedIndex == 1))
                        ((MODEMDATA)hcu).AdresaVstBituOvlModemu.Update((OBJEKTCISLODATA)null);
                    if ((iee.SelectedIndex > 1))
                        ((MODEMDATA)hcu).AdresaVstBituOvlModemu.Update((OBJEKTCISLODATA)((ComboBoxItem)iee.SelectedItem).Tag);
                }
            }

            if (sender == (ieg))
            {
                if (ieg.SelectedItem != null)
                {
                    if ((ieg.SelectedIndex == 0))
                        ((MODEMDATA)hcu).AdresaVystBituOvlModemu.Update((OBJEKTCISLODATA)null);
                    else
                        ((MODEMDATA)hcu).AdresaVystBituOvlModemu.Update((OBJEKTCISLODATA)((ComboBoxItem)ieg.SelectedItem).Tag);
                    UpdateSettingLabels(ieg);
                }
            }

            if ((EntityFabric)hcu != null && hcu is OBJEKTCISLODATA)
            {
                if (sender == (hoe))
                {
                    if (hoe.SelectedItem != null)
                    {
                        var vc = ((OBJEKTCISLODATA)hcu).Cislo;

                        if (!(vc == Convert.ToByte(((ComboBoxItem)hoe.SelectedItem).Tag)))
                        {
                            ((OBJEKTCISLODATA)hcu).Cislo = Convert.ToByte(((ComboBoxItem)hoe.SelectedItem).Tag);
                            UpdateAvailableNumbers();

                            hcc.ZjistiObsazeniCisel();
                            ((OBJEKTCISLODATA)hcu).ProhodZavislost(vc);
                            RefreshSelectedDetails();
                        }
                    }
                }
            }

            if (sender == (hup))
            {
                if (hup.SelectedItem != null && hcu is ZARIZENIDATA)
                {
                    ((ZARIZENIDATA)hcu).Bit_PORT = (ZARIZENIPORT)((ComboBoxItem)hup.SelectedItem).Tag;

                    string nadpis = ((ZARIZENIDATA)hcu).Nazev;
                    ((TextBlock)((StackPanel)((TreeViewItem)hji.SelectedItem).Header).Children[1]).Text = nadpis;
                    hnu.Header = nadpis;
                    hup.SelectionChanged -= this.iov;
                    ivx((ZARIZENIDATA)hcu);
                    hup.SelectionChanged += this.iov;
                }
            }

            if (sender == (hyf))
            {
                if (hyf.SelectedItem != null)
                {
                    hcc.SystemData.JazykPristroje = Convert.ToByte(((ComboBoxItem)hyf.SelectedItem).Tag);
                    iwl((OBJEKTDATA)hcu);
                }
            }

            if (sender == (hzq))
            {
                if (hzq.SelectedItem != null)
                    hcc.SystemData.CasHlavnihoMenu = Convert.ToByte(((ComboBoxItem)hzq.SelectedItem).Tag);
            }

            if (sender == (hzs))
            {
                if (hzs.SelectedItem != null)
                    hcc.SystemData.CasIRHlavice = Convert.ToByte(((ComboBoxItem)hzs.SelectedItem).Tag);
            }

            if (sender == (hzu))
            {
                if (hzu.SelectedItem != null)
                    hcc.SystemData.Bit_VyznamPrepinace = (PREPINAC)((ComboBoxItem)hzu.SelectedItem).Tag;
            }

            if (sender == (hzo))
            {
                if (hzo.SelectedItem != null)
                {

                    if ((hzo.SelectedIndex == 0 || hzo.SelectedIndex == 1))
                    {
                        hcc.SystemData.AdresaBituChybaSite.Update((OBJEKTCISLODATA)null);
                        hcc.SystemData.Bit_RolovatDisplay = (hzo.SelectedIndex == 1) ? true : false;
                    }
                    else
                        hcc.SystemData.AdresaBituChybaSite.Update((OBJEKTCISLODATA)((ComboBoxItem)hzo.SelectedItem).Tag);
                }
            }

            if (sender == (igi))
            {
                if (igi.SelectedItem != null)
                    ((FTPKLIENTDATA)hcu).FormatStruktury = Convert.ToByte(((ComboBoxItem)igi.SelectedItem).Tag);
            }

            if (sender == (ihx))
            {
                if (ihx.SelectedItem != null)
                {
                    ((SYNCHRCASUDATA)hcu).Mod = Convert.ToByte(((ComboBoxItem)ihx.SelectedItem).Tag);
                    isn();
                }
            }

            if (sender == (hul) && hul.SelectedItem != null)
            {

                if (Convert.ToByte(((ComboBoxItem)hul.SelectedItem).Tag) > 10)
                    hcb.bjn($"{CommonCore.Properties.Resources.sPozor}{CommonCore.Properties.Resources.sAdresaCidlaUpozorneni}");

                if (hcb.PromptUser(CommonCore.Properties.Resources.sZapsatDoCidla) == EventReturn.Ok)
                {

                    SavedItems[0] = Convert.ToByte(((ComboBoxItem)hul.SelectedItem).Tag);
                    SavedItems[1] = ((TLAKELGASDATA)hcu).VyrobniCislo;
                    structReadData readResult = await ilp(SavedItems);

                    if ((TYPEERRORCOMMUNICATION)readResult.dataObject == TYPEERRORCOMMUNICATION.TimeOut)
                        iwl((OBJEKTDATA)hcu);
                }
                else
                {
                    ((DISPLAYDATA)(TLAKELGASDATA)hcu).Adresa = Convert.ToByte(((ComboBoxItem)hul.SelectedItem).Tag);
                    iwl((OBJEKTDATA)hcu);
                }
            }

            if (sender == iiw)
            {
                if (iiw.SelectedItem != null)
                {
                    ((DISPLAYDATA)(PRISTROJMODBUSDATA)hcu).Adresa = Convert.ToByte(((ComboBoxItem)iiw.SelectedItem).Tag);
                    iwl((OBJEKTDATA)hcu);
                }
            }

            if (sender == iix)
            {
                if (iix.SelectedItem != null)
                    ((PRISTROJMODBUSDATA)hcu).RychlostRS232 = Convert.ToByte(((ComboBoxItem)iix.SelectedItem).Tag);
            }

            if (sender == iiy)
            {
                if (iiy.SelectedItem != null)
                    ((PRISTROJMODBUSDATA)hcu).StopBits = (STOP_BITS)((ComboBoxItem)iiy.SelectedItem).Tag;
            }

            if (sender == ChoiceBox881)
            {
                if (ChoiceBox881.SelectedItem != null)
                    ((PRISTROJMODBUSDATA)hcu).Option = Convert.ToByte(((ComboBoxItem)ChoiceBox881.SelectedItem).Tag);
            }

            if (sender == iiz)
            {
                if (iiz.SelectedItem != null)
                    ((PRISTROJMODBUSDATA)hcu).Parity = (PARITY)((ComboBoxItem)iiz.SelectedItem).Tag;
            }

            if (sender == ifc)
            {
                if (ifc.SelectedItem != null)
                    ((CITACTARIFDATA)hcu).Tarif = Convert.ToByte(((ComboBoxItem)ifc.SelectedItem).Tag);
            }

            if (sender == hqn)
            {
                if (hqn.SelectedItem != null)
                    ((CITACDATA)hcu).TypPlynomeru = Convert.ToByte(((ComboBoxItem)hqn.SelectedItem).Tag);
            }

            if (sender == hqr)
            {
                if (hqr.SelectedItem != null)
                    ((CITACNAHRDATA)hcu).ModCitacNahr = Convert.ToByte(((ComboBoxItem)hqr.SelectedItem).Tag);
            }

            if (sender == ChoiceBox808)
            {
                if (ChoiceBox808.SelectedItem != null)
                    ((DSFGKLIENTDATA)hcu).Bit_Rezim = (DSFG_Rezim)((ComboBoxItem)ChoiceBox808.SelectedItem).Tag;
            }

            if (sender == ChoiceBox810)
            {
                if (ChoiceBox810.SelectedItem != null)
                    ((DSFGKLIENTDATA)hcu).Bit_TypPodpisu = (DSFG_TypPodpisu)((ComboBoxItem)ChoiceBox810.SelectedItem).Tag;
            }

            if (sender == exp)
            {
                if (exp.SelectedItem != null)
                {
                    ((TIMERDATA)hcu).timerControlMod = Convert.ToBoolean(((ComboBoxItem)exp.SelectedItem).Tag);

                    if (((TIMERDATA)hcu).timerControlMod)
                        ((TIMERDATA)hcu).timerControlCitani = 0;
                    else
                        ((TIMERDATA)hcu).timerControlCitani = 2;
                    LoadTimer((TIMERDATA)hcu);
                }
            }

            if (sender == iij)
            {
                if (iij.SelectedItem != null)
                    ((TIMERDATA)hcu).timerControlNahoruDolu = Convert.ToBoolean(((ComboBoxItem)iij.SelectedItem).Tag);
            }

            if (sender == ChoiceBox864)
            {
                if (ChoiceBox864.SelectedItem != null)
                    ((TIMERDATA)hcu).timerControlStopSamospusteni = Convert.ToBoolean(((ComboBoxItem)ChoiceBox864.SelectedItem).Tag);
            }

            if (sender == ChoiceBox858)
            {
                if (ChoiceBox858.SelectedItem != null)
                    ((TIMERDATA)hcu).timerControlCitani = Convert.ToByte(((ComboBoxItem)ChoiceBox858.SelectedItem).Tag);
            }

            if (sender == ChoiceBox861)
            {
                if (ChoiceBox861.SelectedItem != null)
                    ((TIMERDATA)hcu).timerControlNulovani = Convert.ToByte(((ComboBoxItem)ChoiceBox861.SelectedItem).Tag);
            }

            if (sender == ChoiceBox862)
            {
                if (ChoiceBox862.SelectedItem != null)
                {
                    if (ChoiceBox862.SelectedIndex == 0)
                        ((TIMERDATA)hcu).AdresaBituNastaveni.Update((OBJEKTCISLODATA)null);
                    else
                        ((TIMERDATA)hcu).AdresaBituNastaveni.Update((OBJEKTCISLODATA)((ComboBoxItem)ChoiceBox862.SelectedItem).Tag);
                }
            }

            if (sender == ChoiceBox859)
            {

                if (ChoiceBox859.SelectedItem != null && ((ComboBoxItem)ChoiceBox859.SelectedItem).Tag is OBJEKTCISLODATA)
                    ((TIMERDATA)hcu).AdresaBituCitani.Update((OBJEKTCISLODATA)((ComboBoxItem)ChoiceBox859.SelectedItem).Tag);
            }

            if (sender == ChoiceBox863)
            {
                if (ChoiceBox863.SelectedItem != null)
                {
                    if (ChoiceBox863.SelectedIndex == 0)
                        ((TIMERDATA)hcu).AdresaVystupu.Update((OBJEKTCISLODATA)null);
                    else
                        ((TIMERDATA)hcu).AdresaVystupu.Update((OBJEKTCISLODATA)((ComboBoxItem)ChoiceBox863.SelectedItem).Tag);
                }
            }

            if (sender == (ChoiceBox824))
            {

                foreach (VOLANIMAPADATA Objekt in hcb.CurrentTreeStructure.ListOfVeliciny(k => k.Typ.In(TYP.PLYN_EVK_TYP2)))
                    for (int i = 0; i < Objekt.MapaHodnot.Count; i++)
                        if (Objekt.MapaHodnot[i].Bit_Profil == authLevel)
                        {
                            Objekt.MapaHodnot[i].Bit_Kanal = (KOMUNIKACNIKANAL)ChoiceBox824.SelectedIndex;
                            break;
                        }
            }

            RefreshObjectView();
        }

        [System.Serializable]
        private sealed class FilterCache
        {
            public static readonly DetailPage.FilterCache Default = new DetailPage.FilterCache();
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate01;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA, bool> ObjectPredicate01;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate02;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate03;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate04;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate05;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate06;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate07;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate08;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate09;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA, bool> ObjectPredicate02;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate10;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate11;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA, bool> ObjectPredicate03;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate12;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate13;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate14;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate15;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate16;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate17;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate18;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, byte> NumericByteSelector;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA, bool> ObjectPredicate04;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA, bool> ObjectPredicate05;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate19;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate20;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate21;
            public static System.Func<System.Text.RegularExpressions.Match, double> MatchValueParser;
            public static System.Func<System.Text.RegularExpressions.Match, double> MatchValueParser2;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA, bool> ObjectPredicate06;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA, bool> ObjectPredicate07;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA, bool> ObjectPredicate08;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA, bool> ObjectPredicate09;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate22;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate23;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.ADRESATYPCISLO, bool> AddressTypePredicate;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate24;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure, bool> TreeNodePredicate;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate25;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, byte> NumericByteSelector2;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate26;
            public static System.Comparison<Telves.Comms.Core.DataFabric.PARAM.VELICINADATA> QuantityComparison;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate27;
            public static System.Comparison<Telves.Comms.Core.DataFabric.PARAM.VELICINADATA> QuantityComparison2;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate28;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate29;

            internal bool IsTypeFiftyThree(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {

                return Telves.Comms.Core.Enums.In(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item).Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)53 });
            }

            internal bool IsTypeThirtyTwoOrFiftyThree(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item).Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)32, (Telves.Comms.Core.Enums.TYP)53 });
            }

            internal bool IsTypeThirtyOne(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item).Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)31 });
            }

            internal bool IsTypeFiftyOne(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item).Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)51 });
            }

            internal bool IsTypeFifty(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item).Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)50 });
            }

            internal bool IsNotNull(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {

                return (object)item != null;
            }

            internal bool IsTypeThirtySevenOrEight(Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA item)
            {

                return Telves.Comms.Core.Enums.In(item.Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)37, (Telves.Comms.Core.Enums.TYP)38 });
            }

            internal bool IsTypeFiftyOneNumeric(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item).Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)51 });
            }

            internal bool IsTypeSixty(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item).Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)60 });
            }

            internal bool IsQuantityObject(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {

                return (object)item is Telves.Comms.Core.DataFabric.PARAM.VELICINADATA;
            }

            internal bool IsTypeFortyEight(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item).Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)48 });
            }

            internal bool IsTypeOneFortyOne(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {

                return ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item).Typ == (Telves.Comms.Core.Enums.TYP)141;
            }

            internal bool IsTypeSeventySevenOrEightyEight(Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA item)
            {

                return Telves.Comms.Core.Enums.In(item.Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)77, (Telves.Comms.Core.Enums.TYP)78 });
            }

            internal bool IsTypeFortySeven(Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA item)
            {
                return item.Typ == (Telves.Comms.Core.Enums.TYP)47;
            }

            internal bool IsTypeEightyNine(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item).Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)89 });
            }

            internal double ParseMatchValue(System.Text.RegularExpressions.Match match)
            {
                return double.Parse(match.Value);
            }

            internal bool IsTypeOneFiftyOneOrNinety(Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA item)
            {

                return Telves.Comms.Core.Enums.In(item.Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)151, (Telves.Comms.Core.Enums.TYP)90 });
            }

            internal bool IsTypeNinetyFive(Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA item)
            {
                return Telves.Comms.Core.Enums.In(item.Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)95 });
            }

            internal bool IsTypeOneTwentySix(Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA item)
            {
                return Telves.Comms.Core.Enums.In(item.Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)126 });
            }

            internal bool IsTypeFiftyThreeExact(Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA item)
            {
                return item.Typ == (Telves.Comms.Core.Enums.TYP)53;
            }

            internal bool IsQuantityObjectAlt(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                return (object)item is Telves.Comms.Core.DataFabric.PARAM.VELICINADATA;
            }

            internal bool IsDeviceNode(Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure node)
            {

                return (object)node.Tag is Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA;
            }

            internal byte GetQuantityInput(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {

                return ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)(object)item).Vstup;
            }

            internal bool IsQuantityObjectAlt2(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                return (object)item is Telves.Comms.Core.DataFabric.PARAM.VELICINADATA;
            }

            internal bool IsTypeOneFiftyThree(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item).Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)153 });
            }
        }

        private void ilo()
        {
            this.hcb.SetTreeStructure(this.hcc);

            if (!((OBJEKTDATA) this.hcc.SystemData).Umi_ELCOR3)
            {
                if ((this.hcb.jma == global::e.z.CompiledVyroba) || (this.hcb.jma == global::e.z.VerzePristroje))
                {
                    throw new Exception(CommonCore.Properties.Resources.sStarePouzePro);
                }
                if (!this.hcb.IsFeatureEnabled(global::e.ViewModes.FeatureKind.Eth400396ZHMNE2))
                {
                    throw new Exception(CommonCore.Properties.Resources.sNepodporovano);
                }
            }
            this.HeaderPanel.Visibility = System.Windows.Visibility.Collapsed;
            this.Panel34.Visibility = System.Windows.Visibility.Collapsed;
            this.LoadMeasurementBindings();
            this.PopulateComboBoxes();
            this.RefreshUnitLabels();
            this.hvl.Content = CommonCore.Properties.Resources.sSpalneTeploProTeplotuHoreni;

            if (this.hcc.SystemData.TypTeplotaDefaultJednotka == UNIT.Percentage)
            {
                this.hvl.Content = this.hvl.Content?.ToString() + " [" + Telves.Comms.Core.ResourceString.GetJednotky(this.hcc.SystemData.TypTeplotaDefaultJednotka) + "]";
            }
            if (this.hcc.SystemData.TypTeplotaDefaultJednotka == UNIT.Degree)
            {
                this.hvl.Content = this.hvl.Content?.ToString() + " [" + Telves.Comms.Core.ResourceString.GetJednotky(this.hcc.SystemData.TypTeplotaDefaultJednotka) + "]";
            }
            if (this.hcc.SystemData.TypTeplotaDefaultJednotka == UNIT.DegFaren)
            {
                this.hvl.Content = this.hvl.Content?.ToString() + " [" + Telves.Comms.Core.ResourceString.GetJednotky(this.hcc.SystemData.TypTeplotaDefaultJednotka) + "]";
            }
            if (this.hcc.SystemData.TypTeplotaDefaultJednotka == UNIT.DegKelvin)
            {
                this.hvl.Content = this.hvl.Content?.ToString() + " [" + Telves.Comms.Core.ResourceString.GetJednotky(this.hcc.SystemData.TypTeplotaDefaultJednotka) + "]";
            }
            this.hyh.Text = this.hcc.SystemData.Adresa1.ToString();
            this.hyj.Text = this.hcc.SystemData.Adresa2.ToString();

            int iIndex = 0;
            while (iIndex < this.hqt.Items.Count)
            {
                if (((PREPOCETPODLENORMY) ((ComboBoxItem) this.hqt.Items[iIndex]).Tag) == this.hcc.SystemData.PrepocetPodleNormy)
                {
                    this.hqt.SelectedIndex = iIndex;
                    break;
                }
                this.hqt.SelectedIndex = -1;
                iIndex++;
            }

            for (int i = 0; i < this.hqt.Items.Count; i++)
            {
                ((ComboBoxItem) this.hqt.Items[i]).IsEnabled = this.hcc.SystemData.JeMoznaKombinaceRegionNorma(this.hcc.SystemData.RegionPouziti, (PREPOCETPODLENORMY) ((ComboBoxItem) this.hqt.Items[i]).Tag, this.hcc.ConstParam.iVerzeSW);
            }
            this.UpdateVisibility();

            if (this.hcc.ConstParam.display == 0)
            {
                this.IsCompact = true;
                this.hiv.Text = CommonCore.Properties.Resources.sUzivatelMenu;
            }
            if (this.hcc.ConstParam.display == 128)
            {
                this.IsCompact = false;
                this.hiv.Text = CommonCore.Properties.Resources.sScrollMenu;
                for (int i = 0; i < this.hps.Items.Count; i++)
                {

                    if ((Convert.ToInt32(((ComboBoxItem) this.hps.Items[i]).Tag) == 11) || (Convert.ToInt32(((ComboBoxItem) this.hps.Items[i]).Tag) == -11L))
                    {
                        ((ComboBoxItem) this.hps.Items[i]).IsEnabled = false;
                    }
                }
                for (int i = 0; i < this.hwe.Items.Count; i++)
                {
                    if ((Convert.ToInt32(((ComboBoxItem) this.hwe.Items[i]).Tag) == 11) || (Convert.ToInt32(((ComboBoxItem) this.hwe.Items[i]).Tag) == -11L))
                    {
                        ((ComboBoxItem) this.hwe.Items[i]).IsEnabled = false;
                    }
                }
                if (this.HasBothFabrics())
                {
                    for (int i = 0; i < this.hxh.Items.Count; i++)
                    {
                        if ((Convert.ToInt32(((ComboBoxItem) this.hxh.Items[i]).Tag) == 11) || (Convert.ToInt32(((ComboBoxItem) this.hxh.Items[i]).Tag) == -11L))
                        {
                            ((ComboBoxItem) this.hxh.Items[i]).IsEnabled = false;
                        }
                    }
                }
            }

            this.heh.IsChecked = true;
            this.hct.jdn = null;
            this.hct.jdo = null;
            this.hct.jdp = null;
            this.hct.DataSource = CommonParam.TYP_DS.DS_ELCOR3;
            this.hct.jdr = null;
            this.hct.jdt = null;
            this.hct.jdu = 0;
            this.hct.jdv = 0;
            this.hct.jdw = 0;
            this.hct.jdx = 0;
            this.hct.jdy = 0;
            this.hct.jea = 0;
            this.hct.jec = 0;
            this.hct.jed = 0;
            this.hct.jee = 0;
            this.hct.jef = 0;
            this.hct.jeg = 0;
            this.hct.jeh = 0;
            this.hct.SelectedIndex15 = 0;
            this.hct.SelectedIndex16 = 0;
            this.hct.jeb = 0;

            if (this.hcc.ConstParam.PrepinacMetrologicky)
            {
                this.IsReadOnly = true;
            }
            if (this.hcc.ConstParam.PrepinacServisni)
            {
                this.IsFiltering = true;
            }

            if (this.IsReadOnly && this.IsFiltering)
            {
                this.hyk.Inlines.Clear();
                this.hyk.Inlines.Add(new Run(CommonCore.Properties.Resources.sPrepinace + " " + CommonCore.Properties.Resources.sMetrologicky + " ") { Foreground = Brushes.Black });
                this.hyk.Inlines.Add(new Run("[" + CommonCore.Properties.Resources.sOK + "] ") { Foreground = Brushes.Green });
                this.hyk.Inlines.Add(new Run("      " + CommonCore.Properties.Resources.sPrepinacServisni + " ") { Foreground = Brushes.Black });
                this.hyk.Inlines.Add(new Run("[" + CommonCore.Properties.Resources.sOK + "]") { Foreground = Brushes.Green });
            }
            if (this.IsReadOnly && !this.IsFiltering)
            {
                this.hyk.Inlines.Clear();
                this.hyk.Inlines.Add(new Run(CommonCore.Properties.Resources.sPrepinace + " " + CommonCore.Properties.Resources.sMetrologicky + " ") { Foreground = Brushes.Black });
                this.hyk.Inlines.Add(new Run("[" + CommonCore.Properties.Resources.sOK + "] ") { Foreground = Brushes.Green });
                this.hyk.Inlines.Add(new Run("      " + CommonCore.Properties.Resources.sPrepinacServisni + " ") { Foreground = Brushes.Black });
                this.hyk.Inlines.Add(new Run("[" + CommonCore.Properties.Resources.sNe + "]") { Foreground = Brushes.IndianRed });
            }
            if (!this.IsReadOnly && this.IsFiltering)
            {
                this.hyk.Inlines.Clear();
                this.hyk.Inlines.Add(new Run(CommonCore.Properties.Resources.sPrepinace + " " + CommonCore.Properties.Resources.sMetrologicky + " ") { Foreground = Brushes.Black });
                this.hyk.Inlines.Add(new Run("[" + CommonCore.Properties.Resources.sNe + "] ") { Foreground = Brushes.IndianRed });
                this.hyk.Inlines.Add(new Run("      " + CommonCore.Properties.Resources.sPrepinacServisni + " ") { Foreground = Brushes.Black });
                this.hyk.Inlines.Add(new Run("[" + CommonCore.Properties.Resources.sOK + "]") { Foreground = Brushes.Green });
            }
            if (!this.IsReadOnly && !this.IsFiltering)
            {
                this.hyk.Inlines.Clear();
                this.hyk.Inlines.Add(new Run(CommonCore.Properties.Resources.sPrepinace + " " + CommonCore.Properties.Resources.sMetrologicky + " ") { Foreground = Brushes.Black });
                this.hyk.Inlines.Add(new Run("[" + CommonCore.Properties.Resources.sNe + "] ") { Foreground = Brushes.IndianRed });
                this.hyk.Inlines.Add(new Run("      " + CommonCore.Properties.Resources.sPrepinacServisni + " ") { Foreground = Brushes.Black });
                this.hyk.Inlines.Add(new Run("[" + CommonCore.Properties.Resources.sNe + "]") { Foreground = Brushes.IndianRed });
            }

            if (((OBJEKTDATA) this.hcc.SystemData).Umi_ELCOR3)
            {
                if (this.hcc.ConstParam.HesloProZapis && this.hcc.ConstParam.HesloProCteni)
                {
                    this.hyl.Inlines.Clear();
                    this.hyl.Inlines.Add(new Run(CommonCore.Properties.Resources.sHesla + " ") { Foreground = Brushes.Black });
                    this.hyl.Inlines.Add(new Run("[" + CommonCore.Properties.Resources.sOK + "]") { Foreground = Brushes.Green });
                }
                else
                {
                    this.hyl.Inlines.Clear();
                    this.hyl.Inlines.Add(new Run(CommonCore.Properties.Resources.sHesla + " ") { Foreground = Brushes.Black });
                    this.hyl.Inlines.Add(new Run("[" + CommonCore.Properties.Resources.sNe + "]") { Foreground = Brushes.IndianRed });
                }
            }
            else
            {
                this.hyl.Inlines.Clear();
                if (this.hcc.ConstParam.HesloProCteni)
                {
                    this.hyl.Inlines.Add(new Run(CommonCore.Properties.Resources.sHesloProCteni + " ") { Foreground = Brushes.Black });
                    this.hyl.Inlines.Add(new Run("[" + CommonCore.Properties.Resources.sOK + "]") { Foreground = Brushes.Green });
                }
                else
                {
                    this.hyl.Inlines.Add(new Run(CommonCore.Properties.Resources.sHesloProCteni + " ") { Foreground = Brushes.Black });
                    this.hyl.Inlines.Add(new Run("[" + CommonCore.Properties.Resources.sNe + "]") { Foreground = Brushes.IndianRed });
                }
                if (this.hcc.ConstParam.HesloProZapis)
                {
                    this.hyl.Inlines.Add(new Run("      " + CommonCore.Properties.Resources.sHesloUplnyPristup + " ") { Foreground = Brushes.Black });
                    this.hyl.Inlines.Add(new Run("[" + CommonCore.Properties.Resources.sOK + "]") { Foreground = Brushes.Green });
                }
                else
                {
                    this.hyl.Inlines.Add(new Run("      " + CommonCore.Properties.Resources.sHesloUplnyPristup + " ") { Foreground = Brushes.Black });
                    this.hyl.Inlines.Add(new Run("[" + CommonCore.Properties.Resources.sNe + "]") { Foreground = Brushes.IndianRed });
                }
            }

            if (this.hcb.jma == global::e.z.Offline)
            {
                this.heg.Visibility = System.Windows.Visibility.Visible;
                this.heh.Visibility = System.Windows.Visibility.Collapsed;
                this.hei.Visibility = System.Windows.Visibility.Collapsed;
                this.hej.Visibility = System.Windows.Visibility.Collapsed;
                this.hek.Visibility = System.Windows.Visibility.Visible;
                this.hel.Visibility = System.Windows.Visibility.Collapsed;
                this.hem.Visibility = System.Windows.Visibility.Visible;
                this.hen.Visibility = System.Windows.Visibility.Collapsed;
                this.heo.Visibility = System.Windows.Visibility.Collapsed;
                this.hep.Visibility = System.Windows.Visibility.Collapsed;
                this.hcc.SelectedNode = this.hcc.Nodes[0];
                this.hnw.Visibility = System.Windows.Visibility.Visible;
                this.hnx.IsChecked = true;
                this.hdb = this.hnx;
                this.ilr(this.heg, null);
                this.hnp.Margin = new Thickness(0.0, 0.0, 0.0, 0.0);

                if (System.Data.DataRowExtensions.Field<int>(this.hcb.ArchiveTable2.Rows[0], "OfflineStavPripojeni") == 0)
                {
                    this.hnj.IsChecked = true;
                }
                if (System.Data.DataRowExtensions.Field<int>(this.hcb.ArchiveTable2.Rows[0], "OfflineStavPripojeni") == 1)
                {
                    this.hnk.IsChecked = true;
                }
                if (System.Data.DataRowExtensions.Field<int>(this.hcb.ArchiveTable2.Rows[0], "OfflineStavPripojeni") == 2)
                {
                    this.hnl.IsChecked = true;
                }
            }
            else
            {
                this.hjh.Visibility = System.Windows.Visibility.Collapsed;
                this.heg.Visibility = System.Windows.Visibility.Collapsed;
            }
            this.hhq.Content = this.BuildArchiveLengthText();
            this.hxp.Content = CommonCore.Properties.Resources.sVerze + " " + CommonCore.Properties.Resources.sZarizeni.ToLower();
            this.ShowFirmwareInfo(this.hcc);
            if (this.hcb.OemVersion == OEM_Version.Kalorim)
            {
                this.hrf.Visibility = System.Windows.Visibility.Visible;
            }
            this.iks.ToolTip = this.hcb.CreateMessagePanel(CommonCore.Properties.Resources.sVymenaKorTabulky + " " + CommonCore.Properties.Resources.sPlynomeru);
            this.ikt.ToolTip = this.hcb.CreateMessagePanel(CommonCore.Properties.Resources.sVymenaKorTabulky + " " + CommonCore.Properties.Resources.sPlynomeru);
            this.LoadDisplayOrderGrid();
            this.RefreshCheckStatus();
            if (this.hcb.IsTypeB(this.hcc))
            {
                this.hgw.Visibility = System.Windows.Visibility.Collapsed;
            }

            this.ActionButton976.Visibility = System.Windows.Visibility.Collapsed;
            this.ActionButton977.Visibility = System.Windows.Visibility.Collapsed;
            this.ActionButton975.Visibility = System.Windows.Visibility.Collapsed;
            if (HaspInfo.jeTovarniKlic)
            {
                this.ActionButton977.Visibility = System.Windows.Visibility.Visible;
                this.ikq.ToolTip = this.hcb.CreateMessagePanel("Test");
                this.ActionButton976.Visibility = System.Windows.Visibility.Visible;
                this.ActionButton976.ToolTip = this.hcb.CreateMessagePanel("Hodinovy test se nepocita");
                this.ActionButton975.Visibility = System.Windows.Visibility.Visible;
            }
            this.hcb.ShowStatusMessage(this.hcb.BuildStationLabel(this.hcc));
            if (this.hcb.CurrentTreeStructure != null)
            {
                this.hcb.SetPanelVisibility(this, global::e.ViewModes.PanelKind.LegendaMnozstvi, Visibility.Collapsed);
                this.hnm.ToolTip = this.hcb.CreateMessagePanel(CommonCore.Properties.Resources.sZadejteNazevVeliciny);
            }

            if (this.hcc.SystemData.NazevStanice != this.hcc.SystemData.NazevStaniceJakoCesta)
            {
                this.hcb.ShowStatusMessage(CommonCore.Properties.Resources.sSpatneZnaky);
            }

            this.DevelopmentCheck.IsChecked = false;
            if (HaspInfo.Je_VYVOJ_CELY)
            {
                this.DevelopmentCheck.IsChecked = true;
            }
            this.ApplyFieldLimits();
        }

        internal void ApplySelection()
        {
            if (this.heg.IsChecked == true)
            {
                this.iwl(this.hcu);
            }
        }

        // Clears the data-source view: no source toggle checked, its lists hidden (what the
        // Configuration version's OnDataSourceSelected does for every sender).
        private void ivu() {
            hhc.IsChecked = new System.Nullable<bool>(false);
            hhd.IsChecked = new System.Nullable<bool>(false);
            hhe.IsChecked = new System.Nullable<bool>(false);
            hhf.IsChecked = new System.Nullable<bool>(false);
            hhg.IsChecked = new System.Nullable<bool>(false);
            hhh.IsChecked = new System.Nullable<bool>(false);
            hhi.IsChecked = new System.Nullable<bool>(false);
            hhj.IsChecked = new System.Nullable<bool>(false);
            hhk.IsChecked = new System.Nullable<bool>(false);
            hhl.IsChecked = new System.Nullable<bool>(false);
            hhm.IsChecked = new System.Nullable<bool>(false);
            hhn.Visibility = System.Windows.Visibility.Hidden;
            hho.Visibility = System.Windows.Visibility.Hidden;
            hhp.Visibility = System.Windows.Visibility.Hidden;
            Panel127.Visibility = System.Windows.Visibility.Hidden;
            hhr.Visibility = System.Windows.Visibility.Hidden;
            HeaderPanel.Visibility = System.Windows.Visibility.Hidden;
            Panel34.Visibility = System.Windows.Visibility.Hidden;
        }

        private void imc(object k, System.Windows.RoutedEventArgs q) {
            ivu();
            hct.jdq = k;
            hho.Header = CommonCore.Properties.Resources.sOther;

            hhn.IsEnabled = true;
            if (k == hhc) {
                hhc.IsChecked = new System.Nullable<bool>(true);
                hct.DataSource = CommonCore.CommonParam.TYP_DS.dSALL;
                hho.Visibility = System.Windows.Visibility.Visible;
                hhp.Visibility = System.Windows.Visibility.Visible;
                hhq.Content = BuildArchiveLengthText();
            }

            if (k == hhd) {
                hhd.IsChecked = new System.Nullable<bool>(true);
                hct.DataSource = CommonCore.CommonParam.TYP_DS.dS1;
            }

            if (k == hhe) {
                hhe.IsChecked = new System.Nullable<bool>(true);
                hct.DataSource = CommonCore.CommonParam.TYP_DS.dS2;
            }

            if (k == hhf) {
                hhf.IsChecked = new System.Nullable<bool>(true);
                hct.DataSource = CommonCore.CommonParam.TYP_DS.dS3;
            }

            if (k == hhg) {
                hhg.IsChecked = new System.Nullable<bool>(true);
                hct.DataSource = CommonCore.CommonParam.TYP_DS.dS4;
            }

            if (k == hhh) {
                hhh.IsChecked = new System.Nullable<bool>(true);
                hct.DataSource = CommonCore.CommonParam.TYP_DS.dS5;
            }

            if (k == hhi) {
                hhi.IsChecked = new System.Nullable<bool>(true);
                hct.DataSource = CommonCore.CommonParam.TYP_DS.dS6;
                hho.Visibility = System.Windows.Visibility.Visible;
                hhr.Visibility = System.Windows.Visibility.Visible;
                hhs.Content = CommonCore.Properties.Resources.sZmenaPoradi;

                if ((System.Convert.ToByte(hcc.StrktParametru.Hlavicka.InformaceProTelves) & 2) > 0) {
                    hht.IsChecked = new System.Nullable<bool>(true);
                    hhu.Visibility = System.Windows.Visibility.Visible;
                } else {
                    hht.IsChecked = new System.Nullable<bool>(false);
                    hhu.Visibility = System.Windows.Visibility.Hidden;
                }
            }

            if (k == hhj) {
                hhj.IsChecked = new System.Nullable<bool>(true);
                hct.DataSource = CommonCore.CommonParam.TYP_DS.dS7;
            }

            if (k == hhk) {
                hhk.IsChecked = new System.Nullable<bool>(true);
                hct.DataSource = CommonCore.CommonParam.TYP_DS.dS8;
            }

            if (k == hhl) {
                hhl.IsChecked = new System.Nullable<bool>(true);
                hct.DataSource = CommonCore.CommonParam.TYP_DS.dS9;
            }

            if (k == hhm) {
                hhm.IsChecked = new System.Nullable<bool>(true);
                hct.DataSource = CommonCore.CommonParam.TYP_DS.dS10;

                hhn.IsEnabled = IsReadOnly || AHoHASP.HASP.HaspInfo.jeMetrologickyKlic || AHoHASP.HASP.HaspInfo.jePartnerKlic || AHoHASP.HASP.HaspInfo.jeTovarniKlic;
            }

            hct.jdx = (int)hct.DataSource;

            hhn.Items.Clear();
            System.Collections.ObjectModel.ObservableCollection<CommonCore.CommonParam.DS_ITEM> dsItemList = CommonCore.CommonParam.naplnDS(hcc, hct.DataSource);
            foreach (CommonCore.CommonParam.DS_ITEM dsItem in dsItemList) {
                ListItemModel abModel = new ListItemModel();
                abModel.BoolCheckBox = dsItem.BoolCheckBox;
                abModel.ImageData = LoadEmbeddedImage(dsItem.IconPath);
                abModel.Mark = dsItem.Mark;
                abModel.Name = dsItem.Name;
                abModel.VisAddr = dsItem.VisAddr;
                abModel.Tag = dsItem.Tag;
                hhn.Items.Add(abModel);
            }

            if (hct.DataSource != 0) {
                hhn.Visibility = System.Windows.Visibility.Visible;
                if (hcb.HasFeature(global::e.ViewModes.AccessRight.jFR)) {
                    hho.Visibility = System.Windows.Visibility.Visible;
                    Panel127.Visibility = System.Windows.Visibility.Visible;
                } else {
                    Panel127.Visibility = System.Windows.Visibility.Hidden;
                }

                SetSectionVisibility(System.Windows.Visibility.Collapsed);
            }
        }

        internal void SetSectionVisibility(System.Windows.Visibility k) {
            HeaderPanel.Visibility = System.Windows.Visibility.Hidden;
            Panel34.Visibility = System.Windows.Visibility.Hidden;
            if (hcb.HasFeature(global::e.ViewModes.AccessRight.jFD)) {
                if (hcb.CurrentViewMode == global::e.ViewModes.ViewMode.GS || hcb.CurrentViewMode == global::e.ViewModes.ViewMode.GC) {
                    HeaderPanel.Visibility = System.Windows.Visibility.Visible;
                    if (k == System.Windows.Visibility.Visible) {
                        Panel34.Visibility = System.Windows.Visibility.Visible;
                    }
                }
            }
        }

        private void imd(object k, System.Windows.RoutedEventArgs q) {
            hic.Visibility = System.Windows.Visibility.Hidden;
            hid.Visibility = System.Windows.Visibility.Hidden;
            if (k == hia) {
                hct.jdz = 1;
                hct.jds = hia;
                hia.IsChecked = new System.Nullable<bool>(true);
                LoadAltSourceList(true, hic);
                hic.SelectedIndex = hct.SelectedIndex15;
            }

            ipm(hic, null);
        }

        private void ime(object k, System.Windows.RoutedEventArgs q) {
            his.IsChecked = new System.Nullable<bool>(false);
            hit.IsChecked = new System.Nullable<bool>(false);
            hiu.IsChecked = new System.Nullable<bool>(false);
            hiw.IsChecked = new System.Nullable<bool>(false);
            hiy.IsChecked = new System.Nullable<bool>(false);
            hja.IsChecked = new System.Nullable<bool>(false);
            hjc.IsChecked = new System.Nullable<bool>(false);
            hje.IsChecked = new System.Nullable<bool>(false);
            hjf.IsChecked = new System.Nullable<bool>(false);
            hnp.Visibility = System.Windows.Visibility.Hidden;
            hnp.IsEnabled = false;
            iqj();
            if (k == his) {
                hct.jdt = his;
                his.IsChecked = new System.Nullable<bool>(true);
                ilw(hxj, null);
            }

            if (k == hit) {
                BuildInputEditors();
            }

            if (k == hiu || k == hiw || k == hiy || k == hja || k == hjc) {
                hct.jdt = (System.Windows.Controls.Primitives.ToggleButton)k;
                ((System.Windows.Controls.Primitives.ToggleButton)k).IsChecked = new System.Nullable<bool>(true);
                Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA objektVCislo;

                objektVCislo = hcc.FindObjectTypCislo(GetTypeForSender(k), (byte)0);
                if (objektVCislo != null) {
                    hcu = objektVCislo;
                    RefreshObjectEditor();
                    iso(hcu);
                } else {
                    AddMapEntry((System.Windows.Controls.Primitives.ToggleButton)k);
                }
            }

            if (k == hje) {
                hjg.Visibility = System.Windows.Visibility.Visible;
                hct.jdt = (System.Windows.Controls.Primitives.ToggleButton)k;
                hje.IsChecked = new System.Nullable<bool>(true);
                hcw = hjg;
                FillChannelList(hjg);
                hjg.SelectedIndex = hct.jeb;

                if (hjg.SelectedIndex != -1) {
                    hcu = (Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((ListItemModel)hjg.Items.GetItemAt(hjg.SelectedIndex)).Tag;
                }

                RefreshObjectEditor();
            }

            if (k == hjf) {
                hnp.Visibility = System.Windows.Visibility.Visible;
                hnp.IsEnabled = true;
                hct.jdt = (System.Windows.Controls.Primitives.ToggleButton)k;
                hjf.IsChecked = new System.Nullable<bool>(true);
                ijh.Visibility = System.Windows.Visibility.Hidden;
                ike.Visibility = System.Windows.Visibility.Hidden;
                hnu.Header = CommonCore.Properties.Resources.sNenalezenoNeboSpatne;

                var indexRoot = 0;
                while (indexRoot < hcc.Nodes[0].Nodes.Count) {
                    if (Telves.Comms.Core.Enums.In<Telves.Comms.Core.Enums.TYP>(hcc.Nodes[0].Nodes[indexRoot].Tag.Typ, Telves.Comms.Core.Enums.TYP.POLOHA_INC_SNMODTIS, Telves.Comms.Core.Enums.TYP.POLOHA_INC_EQ)) {
                        ikf.Visibility = System.Windows.Visibility.Visible;
                        ijh.Visibility = System.Windows.Visibility.Visible;
                        ike.Visibility = System.Windows.Visibility.Visible;
                        hnu.Header = CommonCore.Properties.Resources.sVymenaEnkoderu;
                    }

                    if (hcc.Nodes[0].Nodes[indexRoot].Tag.Typ == Telves.Comms.Core.Enums.TYP.POLOHA_STARTER) {
                        ikf.Visibility = System.Windows.Visibility.Visible;
                        ikg.Visibility = System.Windows.Visibility.Visible;
                        ijh.Visibility = System.Windows.Visibility.Visible;
                        ike.Visibility = System.Windows.Visibility.Visible;
                        hnu.Header = CommonCore.Properties.Resources.sVymenaEnkoderu;
                    }

                    indexRoot++;
                }
            }
        }

        internal void AddListItem(System.Windows.Controls.ListView k, Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA q) {
            ListItemModel abModel = new ListItemModel();
            abModel.Name = q.Nazev;
            abModel.Mark = q.Oznaceni;
            abModel.Tag = q;
            k.Items.Add(abModel);
        }

        internal void UpdateListMarks(System.Windows.Controls.ListView k) {
            var indexK = 0;
            while (indexK < k.Items.Count) {
                if (CommonCore.CommonParam.jeVelicinaMetrologicka(((ListItemModel)k.Items.GetItemAt(indexK)).Tag)) {
                    ((ListItemModel)k.Items.GetItemAt(indexK)).Description = CommonCore.Properties.Resources.sAno;
                    ((ListItemModel)k.Items.GetItemAt(indexK)).SetActive(true);
                } else {
                    ((ListItemModel)k.Items.GetItemAt(indexK)).Description = CommonCore.Properties.Resources.sNe_nesouhlas;
                    ((ListItemModel)k.Items.GetItemAt(indexK)).SetActive(false);
                }

                indexK++;
            }
        }

        private void imk() {
            hfn.Items.Clear();
            foreach (Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA deviceObjektData in hcc.ListOfAll(p => p is Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)) {
                Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure uzel = deviceObjektData.OwnerTreeNodeStructure;
                Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA objektVSerii = null;
                if (Telves.Comms.Core.Enums.In(deviceObjektData.Typ, Telves.Comms.Core.Enums.TYP.POL_INC_SNMODTIS, Telves.Comms.Core.Enums.TYP.POL_INC_EQ)) {
                    if (uzel.Nodes.Count > 0) {
                        objektVSerii = (Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)deviceObjektData.OwnerTreeNodeStructure.Nodes[0].Tag;
                    }
                }

                if (deviceObjektData.Typ == Telves.Comms.Core.Enums.TYP.POL_ANALOG) {

                    if (hcb.FindHardwareInput(hcc) != null) {
                        objektVSerii = (Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)hcb.FindHardwareInput(hcc);
                    }
                }

                if (deviceObjektData.Typ == Telves.Comms.Core.Enums.TYP.POL_REV_ACONT) {
                    if (hcb.FindAnalogByChannel(hcc, global::e.ViewModes.AnalogChannel.jiF) != null) {
                        Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA objektVSerii1 = (Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)hcb.FindAnalogByChannel(hcc, global::e.ViewModes.AnalogChannel.jiF);
                        AddListItem(hfn, objektVSerii1);
                    }

                    if (hcb.FindAnalogByChannel(hcc, global::e.ViewModes.AnalogChannel.jiP) != null) {
                        Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA objektVSerii1 = (Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)hcb.FindAnalogByChannel(hcc, global::e.ViewModes.AnalogChannel.jiP);
                        AddListItem(hfn, objektVSerii1);
                    }
                }

                if (objektVSerii != null) {
                    AddListItem(hfn, objektVSerii);
                } else {

                    if (deviceObjektData.Typ != Telves.Comms.Core.Enums.TYP.POL_ANALOG && deviceObjektData.Typ != Telves.Comms.Core.Enums.TYP.POL_REV_ACONT) {
                        hcb.ShowStatusMessage(uzel.Text + TextLookup.Get(-103230425) + Telves.Comms.Core.ResourceString.GetString(TextLookup.Get(-103230416)) + TextLookup.Get(-103268089) + CommonCore.Properties.Resources.sNeexistuje + TextLookup.Get(-103266764));
                    }
                }

            }

            UpdateListMarks(hfn);
        }

        private void LoadQuantityList(System.Windows.Controls.ListView k) {
            k.Items.Clear();

            foreach (Telves.Comms.Core.DataFabric.PARAM.VELICINADATA veliciny in hcc.ListOfVeliciny(p => p.Perioda == Telves.Comms.Core.Enums.TYP_PERIODA.SLOW5)) {
                AddListItem(k, veliciny);
            }

            UpdateListMarks(k);
        }

        private void LoadParentFilteredItems(System.Windows.Controls.ListView k) {
            k.Items.Clear();
            foreach (Telves.Comms.Core.DataFabric.PARAM.VELICINADATA veliciny in hcc.ListOfVeliciny(p => p.Perioda == Telves.Comms.Core.Enums.TYP_PERIODA.NO_PERIODE)) {
                if (Telves.Comms.Core.Enums.In<Telves.Comms.Core.Enums.TYP>(veliciny.Parent.Typ, Telves.Comms.Core.Enums.TYP.PARAMETRIZATION, Telves.Comms.Core.Enums.TYP.Dev_param, Telves.Comms.Core.Enums.TYP.POL_ANALOG, Telves.Comms.Core.Enums.TYP.POL_SETPNT)) {
                    if (Telves.Comms.Core.Enums.In<Telves.Comms.Core.Enums.TYP>(veliciny.Parent.Typ, Telves.Comms.Core.Enums.TYP.PARAMETRIZATION, Telves.Comms.Core.Enums.TYP.POL_ANALOG) && veliciny.Vstup < 4) {
                        AddListItem(k, veliciny);
                    }

                    if (veliciny.Parent.Typ == Telves.Comms.Core.Enums.TYP.Dev_param && veliciny.Vstup < 3) {
                        AddListItem(k, veliciny);
                    }
                } else {
                    AddListItem(k, veliciny);
                }
            }

            UpdateListMarks(k);
        }

        private void LoadFilteredByType(System.Windows.Controls.ListView k) {
            k.Items.Clear();

            foreach (Telves.Comms.Core.DataFabric.PARAM.VELICINADATA veliciny in hcc.ListOfVeliciny(p => Telves.Comms.Core.Enums.In<Telves.Comms.Core.Enums.TYP>(p.Typ, Telves.Comms.Core.Enums.TYP.POL_SERIAL))) {
                if (!Telves.Comms.Core.Enums.In<Telves.Comms.Core.Enums.TYP>(veliciny.Parent.Typ, Telves.Comms.Core.Enums.TYP.POL_INC_SNMODTIS, Telves.Comms.Core.Enums.TYP.POL_INC_EQ, Telves.Comms.Core.Enums.TYP.PARAMETRIZATION, Telves.Comms.Core.Enums.TYP.Dev_param, Telves.Comms.Core.Enums.TYP.POL_ANALOG, Telves.Comms.Core.Enums.TYP.POL_SETPNT, Telves.Comms.Core.Enums.TYP.POL_REV_ACONT)) {
                    AddListItem(k, veliciny);
                }
            }

            UpdateListMarks(k);
        }

        private void LoadSubtypeItems(System.Windows.Controls.ListView k) {
            k.Items.Clear();
            foreach (Telves.Comms.Core.DataFabric.PARAM.VELICINADATA veliciny in hcc.ListOfVeliciny(p => Telves.Comms.Core.Enums.In<Telves.Comms.Core.Enums.TYP>(p.Typ, Telves.Comms.Core.Enums.TYP.POL_DIGIN))) {
                AddListItem(k, veliciny);
            }

            UpdateListMarks(k);
        }

        private void LoadVelicinaItems(System.Windows.Controls.ListView k) {
            k.Items.Clear();
            foreach (Telves.Comms.Core.DataFabric.PARAM.VELICINADATA veliciny in hcc.ListOfVeliciny(p => Telves.Comms.Core.Enums.In<Telves.Comms.Core.Enums.TYP>(p.Typ, Telves.Comms.Core.Enums.TYP.POL_DIGOUT))) {
                AddListItem(k, veliciny);
            }

            UpdateListMarks(k);
        }

        internal void UpdateFieldVisibility(Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA objekt)
        {

            hpf.Visibility = System.Windows.Visibility.Collapsed;
            hpi.Visibility = System.Windows.Visibility.Collapsed;
            hpg.Visibility = System.Windows.Visibility.Collapsed;
            hpj.Visibility = System.Windows.Visibility.Collapsed;
            hph.Visibility = System.Windows.Visibility.Collapsed;
            hpk.Visibility = System.Windows.Visibility.Collapsed;

            if ((objekt as CITACDATA) != null)
            {
                hph.Visibility = System.Windows.Visibility.Visible;
                hpk.Visibility = System.Windows.Visibility.Visible;

                if (hcc.ConstParam.UmiUpravyUS_JednoTlacitko)
                {
                    hpf.Visibility = System.Windows.Visibility.Visible;
                    hpi.Visibility = System.Windows.Visibility.Visible;
                }
                else
                    if (hpo.SelectedIndex == 0)
                    {
                        hpg.Visibility = System.Windows.Visibility.Visible;
                        hpj.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        hpf.Visibility = System.Windows.Visibility.Visible;
                        hpi.Visibility = System.Windows.Visibility.Visible;
                    }
            }

            if ((objekt as IMPVYSTUPDATA) != null && hcc.SystemData.Umi_ELCOR3)
            {
                hpe.Visibility = System.Windows.Visibility.Visible;
                hpf.Visibility = System.Windows.Visibility.Visible;
                hpi.Visibility = System.Windows.Visibility.Visible;
                hph.Visibility = System.Windows.Visibility.Visible;
                hpk.Visibility = System.Windows.Visibility.Visible;
            }
        }

        internal void ValidateNameField()
        {

            if (ige.Text == string.Empty || ige.Text == CommonCore.Properties.Resources.sDoMerice)
            {

                ige.Background = System.Windows.Media.Brushes.IndianRed;
                ige.ToolTip = hcb.CreateMessagePanel(CommonCore.Properties.Resources.sNeniVyplnene);
            }
            else
            {
                ige.Background = System.Windows.Media.Brushes.White;
                ige.ToolTip = null;
            }
        }

        private void ivv(object sender, RoutedEventArgs e)
        {

            if ((sender as RadioButton).IsFocused)
                switch (hcu.Typ)
                {

                    case TYP.ANALOG_TIME_STAT:
                    case TYP.ANALOG_TIME_CALC:
                        if (sender == iip || sender == iiq)
                        {
                            if (System.Convert.ToBoolean(iip.IsChecked))
                                ((ANALOGTIMESTATDATA)hcu).HodDenSpotreba = HodDenSpotreba.HodinovaSpotreba;
                            if (System.Convert.ToBoolean(iiq.IsChecked))
                                ((ANALOGTIMESTATDATA)hcu).HodDenSpotreba = HodDenSpotreba.Denni;
                        }
                        break;

                    case TYP.CLIC:
                    case TYP.IMP_PULSE:
                        if (sender == iip || sender == iiq)
                        {
                            if (System.Convert.ToBoolean(iip.IsChecked))
                                ((CITACSTATDATA)hcu).HodDenSpotreba = HodDenSpotreba.ProDetekciBloku;
                            if (System.Convert.ToBoolean(iiq.IsChecked))
                            {
                                ((CITACSTATDATA)hcu).HodDenSpotreba = HodDenSpotreba.Nenastaveno;
                                ((CITACSTATDATA)hcu).Bit_ArchivDenni = false;
                            }
                        }

                        if (sender == iis || sender == iit || sender == iiu)
                        {

                            if (System.Convert.ToBoolean(iis.IsChecked))
                                ((CITACSTATDATA)hcu).Spotreba = Spotreba.Rozlouhani;
                            if (System.Convert.ToBoolean(iit.IsChecked))
                                ((CITACSTATDATA)hcu).Spotreba = Spotreba.Zkraceni;
                            if (System.Convert.ToBoolean(iiu.IsChecked))
                                ((CITACSTATDATA)hcu).Spotreba = Spotreba.Bez;
                        }
                        break;
                }
        }

        internal void ivx(ZARIZENIDATA objekt)
        {

            switch (objekt.Typ)
            {
                case TYP.IMP:
                case TYP.CTECKA_IMP:
                    LoadPortOptions(true, global::e.ViewModes.PortGroup.Primary, objekt);

                    if (hcb.IsTypeC(hcc))
                        ((ComboBoxItem)hup.Items[1]).IsEnabled = false;
                    break;
                case TYP.CE3:
                    LoadPortOptions(true, global::e.ViewModes.PortGroup.Primary, objekt);
                    break;
                case TYP.H3:
                case TYP.E3_COR3:
                    LoadPortOptions(true, global::e.ViewModes.PortGroup.Secondary, objekt);
                    break;
                case TYP.HM5:
                case TYP.TI_S02:
                case TYP.TI_IMP_EXT:
                case TYP.ELS:
                    LoadPortOptions(false, global::e.ViewModes.PortGroup.Secondary, objekt);
                    break;
                case TYP.FAF3:
                    if (objekt.Typ == TYP.FAF3)
                        LoadPortOptions(false, global::e.ViewModes.PortGroup.Secondary, objekt);

                    if (!objekt.Bit_Nepocitat)
                        ikw.IsChecked = true;
                    else
                        ikw.IsChecked = false;

                    ivi();
                    break;
                case TYP.HM5KA:
                case TYP.HDO3:
                case TYP.TI_IMP_RS:
                    LoadPortOptions(true, global::e.ViewModes.PortGroup.Tertiary, objekt);
                    break;
            }
        }

        internal void FillComboBox(ComboBox comboBox, ListStructure list)
        {

            comboBox.Items.Clear();
            for (int i = 0; i < list.Items.Count; i++)
            {
                ComboBoxItem cbi = new ComboBoxItem();

                if (list.Items[i].Tag != null)
                {
                    cbi.Content = CommonCore.CommonParam.dejNazevOznaceni((OBJEKTCISLODATA)list.Items[i].Tag);
                    cbi.Tag = list.Items[i].Tag;
                }
                else
                {
                    cbi.Content = list.Items[i].Text;
                    cbi.Tag = null;
                }
                comboBox.Items.Add(cbi);
            }
        }

        internal bool ini(CITACDATA citac)
        {

            hqg.Content = string.Empty;
            switch (citac.Parent.Typ)
            {
                case TYP.IMP_RS:

                    if (hqf.IsChecked.Value || (hcc.VstupVyhovuje(System.Convert.ToByte(citac.Vstup + 2), citac.Typ, citac.Parent.Typ) && citac.Vstup < 2 && citac.Vstup < citac.Parent.AttribZarizeni.PocetImpSmer))
                        hqf.IsEnabled = true;
                    else
                        hqf.IsEnabled = false;
                    hqg.Content = CommonCore.Properties.Resources.sDoOknaDetailuZarizeni;
                    break;
                case TYP.PSION:
                case TYP.PSION_DSFG:

                    if (hqf.IsChecked.Value || (hcc.VstupVyhovuje(System.Convert.ToByte(citac.Vstup + 3), citac.Typ, citac.Parent.Typ)
                        && citac.Vstup < 1 && citac.Vstup < citac.Parent.AttribZarizeni.PocetImpSmer))
                        hqf.IsEnabled = true;
                    else
                        hqf.IsEnabled = false;
                    break;
                case TYP.ELS:

                    if (citac.Vstup >= 2)
                    {
                        if (hqf.IsChecked.Value || (hcc.VstupVyhovuje(System.Convert.ToByte(citac.Vstup + 3), citac.Typ, citac.Parent.Typ)
                            && citac.Vstup < 5 && citac.Vstup < citac.Parent.AttribZarizeni.PocetImpSmer))
                            hqf.IsEnabled = true;
                        else
                            hqf.IsEnabled = false;
                    }
                    else
                    {
                        if (hqf.IsChecked.Value || (hcc.VstupVyhovuje(System.Convert.ToByte(citac.Vstup + 1), citac.Typ, citac.Parent.Typ)
                            && citac.Vstup % 2 == 0 && citac.Vstup < citac.Parent.AttribZarizeni.PocetImpSmer))
                            hqf.IsEnabled = true;
                        else
                            hqf.IsEnabled = false;
                    }
                    break;
                default:

                    if (hqf.IsChecked.Value || ((hcc.VstupVyhovuje(System.Convert.ToByte(citac.Vstup + 1), citac.Typ, citac.Parent.Typ)
                        || hcc.Obsazeni.VstupuCITAC[citac.Vstup + 1] > 0 || hcc.Obsazeni.VstupuPRUTOK[citac.Vstup + 1] > 0)
                        && citac.Vstup % 2 == 0 && citac.Vstup < citac.Parent.AttribZarizeni.PocetImpSmer * 2))
                        hqf.IsEnabled = true;
                    else
                        hqf.IsEnabled = false;
                    break;
            }

            return false;
        }

        internal string iwa()
        {
            string td = string.Empty;
            if (hcu is VELICINADATA)
            {

                ZARIZENIDATA z = (ZARIZENIDATA)hcu.OwnerTreeNodeStructure.Parent.Tag;

                ivx(z);
                huo.Visibility = System.Windows.Visibility.Collapsed;
                if (hup.SelectedItem != null)
                    td = td + ((ComboBoxItem)hup.SelectedItem).Content?.ToString() + "\n";

                if (CommonCore.CommonParam.jeZarizeniTypHW_E3(z))
                {
                    td = string.Empty;
                    if (Telves.Comms.Core.Enums.In(hcu.Typ, TYP.CITAC_FAF3, TYP.CITAC_FAF3KA_LINKA))
                    {
                        td = string.Empty;
                        td += CommonCore.Properties.Resources.sOdecetBaterii;
                        td = td + (((VELICINADATA)hcu).Vstup + 1) + CommonCore.Properties.Resources.sChyby;
                    }
                    if (Telves.Comms.Core.Enums.In(hcu.Typ, TYP.CITAC_HM5, TYP.CITAC_HM5KA_LINKA, TYP.CITAC_HM5_CQ))
                    {
                        td = string.Empty;
                        td += CommonCore.Properties.Resources.sOdecetProudu;
                        td = td + (((VELICINADATA)hcu).Vstup + 1) + CommonCore.Properties.Resources.sChyby;
                    }
                }
                else
                {
                    td += CommonCore.Properties.Resources.sZdrojDat;
                    switch (z.Typ)
                    {
                        case TYP.IMP:
                        case TYP.CTECKA_IMP:
                        case TYP.TI_IMP_RS:
                            if (td.Contains(CommonCore.Properties.Resources.sTerminal))
                                td += "";
                            else
                            {
                                td += CommonCore.Properties.Resources.sTerminal + "\n";
                                td += CommonCore.Properties.Resources.sHardkey1;
                            }
                            break;
                        case TYP.HM5:
                            td += CommonCore.Properties.Resources.sTerminal + "\n";
                            td += CommonCore.Properties.Resources.sHardkey1 + "\n" + CommonCore.Properties.Resources.sKanal1;
                            break;
                        case TYP.CE3:
                            td += CommonCore.Properties.Resources.sHeslovaciObouhelnik;
                            break;
                        case TYP.ELS:

                            if (hcu.Typ == TYP.ANALOG_TIME_DYNAMIC)
                            {
                                td = CommonCore.Properties.Resources.sZdrojDat;
                                td += "\n\t - Termin√°l";
                                td = td + "\n\t   - " + CommonCore.Properties.Resources.sKanal1 + ((((VELICINADATA)hcu).Vstup == 0) ? " - zpět na S0 rozhraní" : "");
                            }
                            else
                            {

                                switch (((VELICINADATA)hcu).Vstup)
                                {
                                    case 0:
                                    case 1:
                                        td = td + CommonCore.Properties.Resources.sTerminal + "\n";
                                        td += ((((VELICINADATA)hcu).Vstup == 0) ? "\n\t   - " + CommonCore.Properties.Resources.sNastavenyModem : "\n\t   - " + CommonCore.Properties.Resources.sNenastavenyModem);
                                        break;
                                    case 2:
                                    case 3:
                                    case 4:
                                    case 5:
                                    case 6:
                                    case 7:
                                        td = CommonCore.Properties.Resources.sZdrojDat;
                                        td += CommonCore.Properties.Resources.sTerminal + "\n";
                                        td += "\n\t   - " + CommonCore.Properties.Resources.sKanal1 + " " + (((VELICINADATA)hcu).Vstup + 1);
                                        break;
                                }
                            }
                            td = td ?? string.Empty;

                            break;
                        case TYP.TI_IMP_EXT:
                            td = td + CommonCore.Properties.Resources.sTerminal + "\n";
                            td += CommonCore.Properties.Resources.sHardkey1;
                            break;
                        case TYP.TI_S02:
                            td = td + CommonCore.Properties.Resources.sTerminal + "\n";
                            td += CommonCore.Properties.Resources.sKanal1;
                            break;
                        case TYP.FAF3:
                            td = td + CommonCore.Properties.Resources.sTerminal + "\n";
                            td += ((((VELICINADATA)hcu).Vstup == 0) ? "\n\t   - " + CommonCore.Properties.Resources.sFyzickyKanal : "\n\t   - " + CommonCore.Properties.Resources.sKanal1);
                            break;
                        case TYP.H3:

                            // Without a module list (see hud above) the channel wording stays.
                            bool viz = false;
                            switch (((VELICINADATA)hcu).Vstup)
                            {
                                case 0:
                                    td = td + CommonCore.Properties.Resources.sTerminal + "\n" + (viz ? "\n\t   - " + CommonCore.Properties.Resources.sSystemovySlot : "\n\t   - " + CommonCore.Properties.Resources.sSystemovyKanal);
                                    break;
                                case 1:
                                    td = td + CommonCore.Properties.Resources.sTerminal + "\n" + (viz ? "\n\t   - " + CommonCore.Properties.Resources.sKratkodobyUdalostSlot : "\n\t   - " + CommonCore.Properties.Resources.sKratkodobyUdalostKanal);
                                    break;
                                case 2:
                                    td = td + CommonCore.Properties.Resources.sTerminal + CommonCore.Properties.Resources.sVystupyNaInternejStartUdalosti;
                                    break;
                                case 3:
                                    td = td + CommonCore.Properties.Resources.sTerminal + CommonCore.Properties.Resources.sVystupyNaInternejReset;
                                    break;
                            }
                            break;
                        case TYP.E3_COR3:
                            td = td + CommonCore.Properties.Resources.sTerminal + "\n";
                            td += ((((VELICINADATA)hcu).Vstup == 0) ? "\n\t   - " + CommonCore.Properties.Resources.sPevnyKanal : "\n\t   - " + CommonCore.Properties.Resources.sVolnyKanal);
                            break;
                    }
                }
            }
            return td;
        }

        internal void UpdateModemOptions()
        {
            if (ibw.SelectedItem != null)
            {

                ApplySelectedModem();

                BitControl_Modem q = CommonCore.CommonParam.dejMaskaModem(((ListItemModel)((ComboBoxItem)ibw.SelectedItem).Tag).GetOrder());

                if (hct.jdw == 2)
                    hcc.SystemData.Bit_0_Modem = q;
                if (hct.jdw == 3)
                    hcc.SystemData.Bit_1_Modem = q;
                if (hct.jdw == 4)
                    hcc.SystemData.Bit_2_Modem = q;

                if (hct.jdw == 3)
                {
                    if (hcc.SystemData.Bit_0_Modem == 0)
                    {
                        if (ibw.Items.Count > 1)
                            ((ComboBoxItem)ibw.Items[1]).IsEnabled = true;
                        if (ibw.Items.Count > 2)
                            ((ComboBoxItem)ibw.Items[2]).IsEnabled = true;
                    }
                    if (hcc.SystemData.Bit_0_Modem == BitControl_Modem.Modem1)
                    {
                        if (ibw.Items.Count > 1)
                            ((ComboBoxItem)ibw.Items[1]).IsEnabled = false;
                        if (ibw.Items.Count > 2)
                            ((ComboBoxItem)ibw.Items[2]).IsEnabled = true;
                    }
                    if (hcc.SystemData.Bit_0_Modem == BitControl_Modem.Modem2)
                    {
                        if (ibw.Items.Count > 1)
                            ((ComboBoxItem)ibw.Items[1]).IsEnabled = true;
                        if (ibw.Items.Count > 2)
                            ((ComboBoxItem)ibw.Items[2]).IsEnabled = false;
                    }
                }
                if (hct.jdw == 2)
                {
                    if (hcc.SystemData.Bit_1_Modem == 0)
                    {
                        if (ibw.Items.Count > 1)
                            ((ComboBoxItem)ibw.Items[1]).IsEnabled = true;
                        if (ibw.Items.Count > 2)
                            ((ComboBoxItem)ibw.Items[2]).IsEnabled = true;
                    }
                    if (hcc.SystemData.Bit_1_Modem == BitControl_Modem.Modem1)
                    {
                        if (ibw.Items.Count > 1)
                            ((ComboBoxItem)ibw.Items[1]).IsEnabled = false;
                        if (ibw.Items.Count > 2)
                            ((ComboBoxItem)ibw.Items[2]).IsEnabled = true;
                    }
                    if (hcc.SystemData.Bit_1_Modem == BitControl_Modem.Modem2)
                    {
                        if (ibw.Items.Count > 1)
                            ((ComboBoxItem)ibw.Items[1]).IsEnabled = true;
                        if (ibw.Items.Count > 2)
                            ((ComboBoxItem)ibw.Items[2]).IsEnabled = false;
                    }
                }
             }
        }

        internal void UpdateDefaultUnits()
        {
            if (hys.SelectedItem != null)
            {

                hcc.SystemData.TypSpalneTeploDefaultJednotka = (Telves.Comms.Core.Enums.UNIT)(int)Telves.Comms.Core.LocalResources.Convert_Type(((ComboBoxItem)hys.SelectedItem).Tag);
                hcc.SystemData.SpalneTeploDefaultJednotka = ((ComboBoxItem)hys.SelectedItem).Content.ToString();

                RefreshUnitLabels();
            }
            if (hyu.SelectedItem != null)
            {
                hcc.SystemData.TypHutnotaDefaultJednotka = (Telves.Comms.Core.Enums.UNIT)(int)Telves.Comms.Core.LocalResources.Convert_Type(((ComboBoxItem)hyu.SelectedItem).Tag);
                hcc.SystemData.HutnotaDefaultJednotka = ((ComboBoxItem)hyu.SelectedItem).Content.ToString();
                RefreshUnitLabels();
            }
        }

        /// <summary>The combo after its label ibg is one list under several names: a setpoint's output list (inu), an analog or
        /// pulse output's source list (LoadEquationSource), the combo end whose branch of iov takes the pick (index 0 no source,
        /// else the listed quantity), and the operand the formula and scale writers read.</summary>
        internal ComboBox SourceCombo => ibh;
        internal ComboBox end => ibh;
        internal ComboBox QuantityComboBox => ibh;
        internal ComboBox ScaleFormatBox => ibh;

        private void inn(KOEFPREPDATA data)
        {
            if (!(data == null))
            {
                ShowObject(data);
                hvw.Text = data.NahradniTlak.ToString();
                hvz.Text = data.NahradniTeplota.ToString();
                hwc.Text = data.NahradniKompresibilita.ToString();
                hpu.SelectedIndex = (int)data.Desetiny;

                hvy.Items.Clear();
                hvv.Items.Clear();
                hvu.Visibility = Visibility.Visible;

                if (hcb.jma == global::e.z.Konfigurace)
                {
                    hcb.FillComboBox(hvv, (Dictionary<object, string>)CommonCore.CommonParam.Dict_Vazby(CreateComboItems(0, data)));
                    hcb.FillComboBox(hvy, (Dictionary<object, string>)CommonCore.CommonParam.Dict_Vazby(CreateComboItems(0, data)));
                }
                else
                {

                    ComboBoxItem cb = new ComboBoxItem();
                    cb.Content = CommonCore.Properties.Resources.sKonstantniHodnota;
                    cb.Tag = null;
                    hvv.Items.Add(cb);
                    ComboBoxItem c = new ComboBoxItem();
                    c.Content = CommonCore.Properties.Resources.sKonstantniHodnota;
                    c.Tag = null;
                    hvy.Items.Add(c);

                    foreach (OBJEKTDATA pc in hcc.ListOfAll(o => o.Typ == TYP.P_CLEN || o.Typ == TYP.P_CTLAK))
                    {
                        ComboBoxItem cc = new ComboBoxItem();

                        cc.Content = ((OBJEKTCISLODATA)pc.OwnerTreeNodeStructure.Nodes[0].Tag).Oznaceni;
                        cc.Tag = pc.OwnerTreeNodeStructure.Nodes[0].Tag;

                        if (pc.Typ == TYP.P_CLEN)
                        {
                            hvv.Items.Add(cc);
                        }
                        else
                        {
                            hvy.Items.Add(cc);
                        }
                    }
                    if ((OBJEKTCISLODATA)hcb.FindInputByType(hcc) != null)
                    {
                        OBJEKTCISLODATA po = (OBJEKTCISLODATA)hcb.FindInputByType(hcc);
                        ComboBoxItem ci = new ComboBoxItem();
                        ci.Content = po.Oznaceni;
                        ci.Tag = po;
                        hvy.Items.Add(ci);
                    }

                    if ((OBJEKTCISLODATA)hcb.FindAnalogByChannel(hcc, global::e.ViewModes.AnalogChannel.LevaHranaReg) != null)
                    {
                        OBJEKTCISLODATA pp = (OBJEKTCISLODATA)hcb.FindAnalogByChannel(hcc, global::e.ViewModes.AnalogChannel.LevaHranaReg);
                        ComboBoxItem ci = new ComboBoxItem();
                        ci.Content = pp.Oznaceni;
                        ci.Tag = pp;
                        hvv.Items.Add(ci);
                    }
                    if ((OBJEKTCISLODATA)hcb.FindAnalogByChannel(hcc, global::e.ViewModes.AnalogChannel.PravaHranaReg) != null)
                    {
                        OBJEKTCISLODATA ppp = (OBJEKTCISLODATA)hcb.FindAnalogByChannel(hcc, global::e.ViewModes.AnalogChannel.PravaHranaReg);
                        ComboBoxItem ci = new ComboBoxItem();
                        ci.Content = ppp.Oznaceni;
                        ci.Tag = ppp;
                        hvy.Items.Add(ci);
                    }

                }

                if (!data.ModVypoctuKompres)
                {
                    hwb.SelectedIndex = 0;
                }
                else
                {
                    hwb.SelectedIndex = 1;
                }
                if (!data.ModVypoctuTeploty)
                {
                    hvy.SelectedIndex = 0;
                }
                else
                {
                    FindAddressItem(hvy, data.AdresaDatTeploty);
                }
                if (!data.ModVypoctuTlaku)
                {
                    hvv.SelectedIndex = 0;
                }
                else
                {
                    FindAddressItem(hvv, data.AdresaDatTlaku);
                }

                UpdateCompensationFields(hvv);
                UpdateCompensationFields(hvy);

                InfoImage2.ToolTip = hcb.CreateMessagePanel(ResourceString.GetString(App.Configuration.ResourceStrings.Get(-103228489)));

                if (hcc.JeBarometrickyTlak)
                {
                    BarometricPanel.Visibility = Visibility.Visible;
                    if (data.ModPouzitiBarRef)
                    {
                        hvt.IsChecked = true;
                    }
                    else
                    {
                        hvt.IsChecked = false;
                    }
                }
                iwn();
            }
            else
            {
                ShowNotFound();
            }
        }

        private void inp(BINARDATA data)
        {
            if (data != null)
            {
                ShowObject(data);
                PopulateInputCombo(data);

                if (data.Typ == TYP.ALARMOUT)
                {
                    ShowValueState(data);
                }
                UpdateEquationButton();

                hcb.SelectMatchingItem(hwp, Convert.ToInt32(data.Bit_Aktivni));
                iwq(data);
                hwv.Text = data.CasTrvani + "";
            }
        }

        private void inq(ANALOGDATA data)
        {
            if (!(data == null))
            {
                ShowObject(data);
                hpu.SelectedIndex = (int)data.Desetiny;
                PopulateInputCombo(data);
                hue.Visibility = Visibility.Collapsed;
                ActionButton929.Visibility = Visibility.Collapsed;
                ActionButton930.Visibility = Visibility.Collapsed;

                if (hcb.DateTimeSource2 == global::e.ViewModes.DeviceKind.Off
                    && (data == haz.Analog1 || data == haz.Analog2 || data == haz.Analog3 || data == haz.Analog4))
                {
                    iku.Visibility = Visibility.Visible;
                    ActionButton929.Visibility = Visibility.Visible;
                    ActionButton930.Visibility = Visibility.Visible;
                    ActionButton929.ToolTip = hcb.CreateMessagePanel(CommonCore.Properties.Resources.sSetPoint_2Min);
                    ActionButton930.ToolTip = hcb.CreateMessagePanel(CommonCore.Properties.Resources.sSetPoint_2Max);
                }
                if (Enums.In(data.Typ, TYP.PROUD, TYP.SINUS))
                {
                    ikj.Visibility = Visibility.Visible;
                    ijh.Visibility = Visibility.Visible;
                }
                if (data.Typ == TYP.MERENI_TLAKU)
                {
                    LoadEquationSource();
                    ShowValueState(data);
                }
                UpdateEquationButton();

                htx.Text = string.Format(App.Configuration.ResourceStrings.Get(-103230250), data.MinMericiRozsah);
                hty.Text = string.Format(App.Configuration.ResourceStrings.Get(-103230250), data.MaxMericiRozsah);

                htv.Items.Clear();
                UNIT unit = 0;

                if (data.OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.P_CLEN)
                {
                    unit = Telves.Comms.Core.Enums.UNIT.REL;
                    hul.SelectedIndex = ((ZARIZENIDATA)data.OwnerTreeNodeStructure.Parent.Tag).Adresa;
                    AddressPanel.IsEnabled = true;
                    hue.Visibility = Visibility.Visible;
                    huf.Text = data.Bit_TlakABS ? CommonCore.Properties.Resources.sAbs : CommonCore.Properties.Resources.sRel;
                }
                if (data.OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.P_CTLAK)
                {
                    unit = Telves.Comms.Core.Enums.UNIT.ABS;
                    hul.SelectedIndex = ((ZARIZENIDATA)data.OwnerTreeNodeStructure.Parent.Tag).Adresa;
                    AddressPanel.IsEnabled = true;
                }

                if (unit == 0)
                {
                    AddressPanel.IsEnabled = false;
                }
                hua.Text = ((VELICINADIGITFLOATDATA)data).Digit + "";
                hub.Text = data.Offset + "";

                {

                    if (unit == 0)
                    {

                        unit = (Telves.Comms.Core.Enums.UNIT)(Convert.ToByte(data.TypJednotky) / 16 * 16);
                        if ((byte)unit < (byte)0x20)
                        {
                            unit = Telves.Comms.Core.Enums.UNIT.REL;
                        }
                    }
                }
                if (Enums.In(data.OwnerTreeNodeStructure.Parent.Tag.Typ, TYP.P_ROSA_LOADER, TYP.P_CLEN, TYP.P_CTLAK))
                {

                    if ((int)data.TypJednotky != 255)
                    {
                        FillUnitCombo(htv, unit, data.TypJednotky);
                    }
                }
                else
                {
                    FillUnitComboAndSelect(htv, data.TypJednotky);
                }
                if (IsAveragingSupported())
                {
                    ibf.Visibility = Visibility.Collapsed;
                    hug.Visibility = Visibility.Visible;
                    huh.IsChecked = data.Bit_PrumerBezNul;
                }
                if (Enums.In(data.Parent.Typ, TYP.P_CLEN, TYP.P_CTLAK))
                {

                    hun.Text = string.Format(App.Configuration.ResourceStrings.Get(-103229824), ((TLAKELGASDATA)((OBJEKTDATA)data).Parent).VyrobniCislo);
                }
                else
                {
                    iji.Visibility = Visibility.Collapsed;
                    ijk.Visibility = Visibility.Collapsed;
                }

                if ((OBJEKTDATA)hcb.FindHardwareInput(hcc) == data)
                {
                    UpdateAnalogPanel(data);
                }
                UpdateUnitPanel(data);

            }
        }

        internal void FillSourceCombo(TYP type, System.Windows.Controls.Label label, System.Windows.Controls.ComboBox combo)
        {
            List<OBJEKTCISLODATA> sources = null;

            switch (type)
            {
                case TYP.MERENI_TLAKU: sources = CollectRelatedObjects(TYP.MERENI_TLAKU); break;
                case TYP.PS_REG_REF: sources = CollectRelatedObjects(TYP.PS_REG_REF); break;
            }

            label.Content = CommonCore.Properties.Resources.sVstup;

            combo.Items.Clear();

            ComboBoxItem cb = new ComboBoxItem();
            cb.Content = CommonCore.Properties.Resources.sNeni;
            cb.Tag = null;
            combo.Items.Add(cb);

            for (int i = 0; i < sources.Count; i++)
            {
                if (((OBJEKTDATA)sources[i]).Typ == TYP.POCITADLO_NAHR)
                {

                    CITACPREPDATA pb = (CITACPREPDATA)((CITACPREPNAHRDATA)sources[i]).AdresaDatCitace.TypCisloObjekt;
                    if (pb != null)
                    {
                        ComboBoxItem cc = new ComboBoxItem();
                        cc.Content = CommonCore.CommonParam.dejNazevOznaceni(pb) + App.Configuration.ResourceStrings.Get(-103228437) + CommonCore.CommonParam.dejNazevOznaceni(sources[i]);
                        cc.Tag = sources[i];
                        combo.Items.Add(cc);
                    }
                }
                else
                {
                    ComboBoxItem cc = new ComboBoxItem();
                    cc.Content = CommonCore.CommonParam.dejNazevOznaceni(sources[i]);
                    cc.Tag = sources[i];
                    combo.Items.Add(cc);
                }
            }
        }

        private void LoadEquationSource()
        {

            SourceCombo.SelectionChanged -= iov;

            FillSourceCombo(hcu.Typ, ibg, SourceCombo);

            List<ROVNICEDATA> equations = GetEquationsByAddress((OBJEKTCISLODATA)hcu);
            int i;
            List<VELICINADATA> quantities;
            ROVNICEDATA c = null;

            if (equations.Count == 1)
            {
                c = equations[0];
                equationData = c;
                quantities = GetRelatedQuantities(c.OwnerTreeNodeStructure);
                if (quantities.Count > 0)
                {
                    for (i = 0; i < SourceCombo.Items.Count; i++)
                    {

                        if (((ComboBoxItem)SourceCombo.Items[i]).Tag is OBJEKTDATA)
                        {

                            if (quantities.Count == 1 && quantities[0] == (OBJEKTDATA)((ComboBoxItem)SourceCombo.Items[i]).Tag)
                            {
                                SourceCombo.SelectedIndex = i;
                                if (hcu.Typ == TYP.MERENI_TLAKU)
                                {
                                    ibi.Visibility = Visibility.Visible;
                                    ibk.Visibility = Visibility.Visible;
                                    ibj.Text = ComputeCalibration(equationData).Min.ToString();
                                    ibl.Text = ComputeCalibration(equationData).Max.ToString();
                                }
                                break;
                            }

                            if (quantities.Count == 2 && quantities[1] == (OBJEKTDATA)((ComboBoxItem)SourceCombo.Items[i]).Tag)
                            {
                                SourceCombo.SelectedIndex = i;
                            }
                        }
                    }
                }
            }

            if (equations.Count > 1 || (equations.Count == 1 && (equations[0].MatVyraz.Contains(App.Configuration.ResourceStrings.Get(-103228443)) || equations[0].MatVyraz.Contains(App.Configuration.ResourceStrings.Get(-103228420)))))
            {
                ibi.Visibility = Visibility.Collapsed;
                ibk.Visibility = Visibility.Collapsed;
                ibf.Visibility = Visibility.Collapsed;
                ijm.Visibility = Visibility.Collapsed;
                WarnEquationOutputs(equations, false);
            }

            SourceCombo.SelectionChanged += iov;
        }

        private void ins(IMPVYSTUPDATA data)
        {
            if (!(data == null))
            {
                ShowObject(data);
                PopulateInputCombo(data);
                hpa.Text = ((VELICINAJEDNDESETINYDATA)data).Jednotky;
                hpu.SelectedIndex = (int)((VELICINAJEDNDESETINYDATA)data).Desetiny;

                hpf.Text = "" + ((CITACDIGITYDATA)data).DigitZakladni;

                hpi.Text = "" + 1.0 / ((CITACDIGITYDATA)data).DigitZakladni;
                hph.Content = App.Configuration.ResourceStrings.Get(-103228501) + ((VELICINAJEDNDESETINYDATA)data).Jednotky + App.Configuration.ResourceStrings.Get(-103268201);
                hpk.Content = App.Configuration.ResourceStrings.Get(-103268193) + ((VELICINAJEDNDESETINYDATA)data).Jednotky + App.Configuration.ResourceStrings.Get(-103228487);

                hcb.SelectMatchingItem(hwp, Convert.ToInt32(data.Bit_AktivniUroven));

                if (data.Bit_KratkyPuls)
                {
                    hxa.Content = CommonCore.Properties.Resources.sAktivniCas2;
                    hwy.IsChecked = true;

                    hxb.Text = System.Convert.ToInt32(data.CasSepnuti) / 2 + "";
                }
                else
                {
                    hxa.Content = CommonCore.Properties.Resources.sAktivniCas;
                    hwy.IsChecked = false;
                    hxb.Text = data.CasSepnuti + "";
                }

                if (data.CasRozepnuti == 0)
                {
                    hxd.IsChecked = true;
                    hxe.Visibility = Visibility.Collapsed;
                    hxf.Text = string.Empty;
                }
                else
                {
                    hxd.IsChecked = false;
                    hxe.Visibility = Visibility.Visible;
                    hxf.Text = data.CasRozepnuti + "";
                }

                UpdateFieldVisibility(data);
                LoadEquationSource();
                ShowValueState(data);
                UpdateEquationButton();
            }
        }

        internal List<List<string>> BuildValueRows(List<VELICINADATA> celkovyPocetVeliciny, string name)
        {
             List<List<string>> jpInputCals = new List<List<string>>();

            celkovyPocetVeliciny.Sort(delegate(VELICINADATA cpv1, VELICINADATA cpv2)
            {
                return cpv1.Cislo.CompareTo(cpv2.Cislo);
            });

            foreach (var velicina in celkovyPocetVeliciny)
            {
                var info = new List<string>();
                info.Add(name);

                info.Add((velicina.Cislo + 1).ToString());
                info.Add(velicina.Nazev);
                info.Add(velicina.Oznaceni);
                jpInputCals.Add(info);
            }

            return celkovyPocetVeliciny.Count > 0 ? jpInputCals : jpInputCals;
        }

        internal void ShowValueDetails()
        {
            List<VELICINADATA> listof = new List<VELICINADATA>();

            TreeStructure s = this.hcc;
            foreach (VELICINADATA item in s.ListOfVeliciny(i => i is VELICINADATA))
            {
                listof.Add(item);
            }
            listof.Sort((k, q) => k.IDVDatabazi.CompareTo(q.IDVDatabazi));

            ExportDialog r = new ExportDialog(this.hcb);

            foreach (VELICINADATA item in listof)
            {

                r.FirstColumnText.Text += "\r\n";

                r.SecondColumnText.Text += item.IDVDatabazi.ToString() + "\r\n";
                r.ThirdColumnText.Text += item.Nazev + "\r\n";
                r.FourthColumnText.Text += item.Oznaceni + "\r\n";
            }

            r.ShowDialog();
        }

        internal void ShowObjectDetails()
        {
            OBJEKTDATA k = null;
            var l = new List<string>();
            bool res = false;
            ExportDialog Window = new ExportDialog(this.hcb);

            foreach (var item in this.hcc.ListOfAll(i => true))
            {
                k = item;
                res = k is OBJEKTCISLODATA;
                if (!res) continue;

                l = new List<string>();
                var name = CommonParam.dejNazevOznaceni((OBJEKTCISLODATA)k);

                if (k is ANALOGDATA)
                    l = GetUnitLabels(((ANALOGDATA)k).TypJednotky);
                if (k is CITACDATA)
                    l = GetUnitLabels(((CITACDATA)k).TypJednotky);
                if (k is CITACPREPDATA)
                    l = GetUnitLabels(((CITACPREPDATA)k).TypJednotky);
                if (k is PRUTOKDATA)
                    l = GetUnitLabels(((PRUTOKDATA)k).TypJednotky);
                if (k is PRUTOKPREPDATA)
                    l = GetUnitLabels(((PRUTOKPREPDATA)k).TypJednotky);
                if (k is ENERGIEDATA)
                    l = GetUnitLabels(((ENERGIEDATA)k).TypJednotky);

                if (l.Count > 0)
                {
                    Window.FirstColumnText.Text += name + "\r\n";
                    Window.SecondColumnText.Text += l[0] + "\r\n";
                    Window.ThirdColumnText.Text += l[1] + "\r\n";
                    Window.FourthColumnText.Text += l[2] + "\r\n";

                }
            }

            Window.ShowDialog();
            return;
        }

        internal List<string> GetUnitLabels(Telves.Comms.Core.Enums.UNIT j)
        {
            List<string> List = new List<string>();

            if (j != Telves.Comms.Core.Enums.UNIT.Prazdne && j != Telves.Comms.Core.Enums.UNIT.NEDEFINOVANO)
                List.Add(ResourceString.GetJednotky(j));
            else
                List.Add(" ");

            List.Add("Index = " + Convert.ToByte(j).ToString("0"));
            List.Add("Automaticaly hold: " + j.ToString("F"));
            return List;
        }

        internal void iye(VELICINADATA j)
        {

            hqh.Visibility = Visibility.Collapsed;
            hqh.IsEnabled = true;
            bool jeOEM_Pakistan = ((OEM_Version?)hcc.ConstParam.oem).Je_OEM_Pakistan();

            if (jeOEM_Pakistan)
            {

                if (j.Vstup == 0 && ((OBJEKTDATA)j).Typ == TYP.VSTUP  &&
                    j.Bit_SmerWiegand == false && ((CITACDATA)j).TypEncoderu == TYPENKODERU.WIEGAND)
                {
                    hqi.IsChecked = true;
                    hqh.Visibility = Visibility.Visible;
                    hqe.Visibility = Visibility.Collapsed;
                }
                else if (j.Vstup == 0 && ((OBJEKTDATA)j).Typ == TYP.VSTUP && j.Bit_SmerWiegand == false )
                {
                    hqi.IsChecked = false;
                    hqh.Visibility = Visibility.Visible;
                    hqe.Visibility = Visibility.Visible;
                }
                else if (j.Vstup == 0 &&   ((OBJEKTDATA)j).Typ == TYP.VSTUP && ( j.Bit_SmerWiegand == true) )
                {
                    hqh.Visibility = Visibility.Collapsed;
                }
            }
        }

        public void SetDetailState(bool jeEnabled, Visibility value,string textLabel)
        {

            this.hnp.IsEnabled = jeEnabled;
            this.hnt.Visibility = value;
            hnt.Content = textLabel;
        }

        internal void UpdateFilterVisibility(CITACDATA td)
        {
            this.hpp.Visibility = Visibility.Collapsed;
            if (hcc.ConstParam.oem == OEM_Version.RENLAREX_SG && ((OBJEKTDATA)td).Parent.Typ == TYP.TIMERS)
            {
                this.hpp.Visibility = Visibility.Visible;

                this.ChoiceBox237.SelectedIndex = td.Filtr - 1;
            }

        }

        internal void FillComboBox(ComboBox comboBox, double[] values)
        {
            int index = 0;
            comboBox.Items.Clear();
            while (index < values.Length)
            {
                ComboBoxItem cbi = new ComboBoxItem();
                cbi.Content = values[index];

                cbi.Tag = index;
                comboBox.Items.Add(cbi);
                index += 1;
            }
        }

        internal void SelectAddressItem(ComboBox comboUrl, ADRESATYPCISLO AT)
        {
            bool objWers = false;
            for (int i = 0; i < comboUrl.Items.Count; i++)
            {

                objWers = ((comboUrl.Items[i] as ComboBoxItem).Tag != null) && ((comboUrl.Items[i] as ComboBoxItem).Tag is OBJEKTCISLODATA);
                if (objWers)
                {
                    if ((OBJEKTCISLODATA)((comboUrl.Items[i] as ComboBoxItem).Tag) == AT.TypCisloObjekt)
                    {
                        comboUrl.SelectedIndex = i;
                        break;
                    }
                }
                else
                    comboUrl.SelectedIndex = 0;
            }
        }

        internal void FindAddressItem(ComboBox comboUrl, ADRESATYPCISLO AT)
        {
            bool objWers = false;
            for (int i = 0; i < comboUrl.Items.Count; i++)
            {
                objWers = ((comboUrl.Items[i] as ComboBoxItem).Tag is OBJEKTCISLODATA);
                {
                    if (objWers)
                    {
                        if ((OBJEKTCISLODATA)((comboUrl.Items[i] as ComboBoxItem).Tag) == AT.TypCisloObjekt)
                        {
                            comboUrl.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
        }

        internal void UpdateTimerModeItems(TimerData td)
        {

            if (Convert.ToInt32(td.timerControlMod) == 0)
            {
                (this.ChoiceBox858.Items[0] as ComboBoxItem).IsEnabled = false;
                (this.ChoiceBox858.Items[1] as ComboBoxItem).IsEnabled = false;
                (this.ChoiceBox858.Items[2] as ComboBoxItem).IsEnabled = true;
                (this.ChoiceBox858.Items[3] as ComboBoxItem).IsEnabled = true;
            }
            else
            {
                (this.ChoiceBox858.Items[0] as ComboBoxItem).IsEnabled = true;
                (this.ChoiceBox858.Items[1] as ComboBoxItem).IsEnabled = true;
                (this.ChoiceBox858.Items[2] as ComboBoxItem).IsEnabled = false;
                (this.ChoiceBox858.Items[3] as ComboBoxItem).IsEnabled = false;

            }
        }

        internal void ApplyOemLimits(object sender)
        {
            if (this.hcb != null && this.hcb.OemVersion == OEM_Version.GPRS)
            {

                InitTextBox.MaxLength = 0;
                idc.MaxLength = 0;
                ida.MaxLength = 0;
                ico.MaxLength = 0;
                InitTextBox.ToolTip = null;
                idc.ToolTip = null;
                ida.ToolTip = null;
                ico.ToolTip = null;

                if (this.hcu is MODEMDATA)
                {
                    if (this.hcc.ListOfVeliciny(FilterCache.Default.IsTypeOneFiftyThree).Count > 0)
                    {

                        InitTextBox.MaxLength = 60;
                        idc.MaxLength = 16;
                        ida.MaxLength = 38;
                        ico.MaxLength = 21;
                        InitTextBox.ToolTip = this.hcb.CreateMessagePanel(CommonCore.Properties.Resources.sMaxZnaku + App.Configuration.ResourceStrings.Get(-103225298));
                        idc.ToolTip = this.hcb.CreateMessagePanel(CommonCore.Properties.Resources.sMaxZnaku + App.Configuration.ResourceStrings.Get(-103225285));
                        ida.ToolTip = this.hcb.CreateMessagePanel(CommonCore.Properties.Resources.sMaxZnaku + App.Configuration.ResourceStrings.Get(-103225292));
                        ico.ToolTip = this.hcb.CreateMessagePanel(CommonCore.Properties.Resources.sMaxZnaku + ".." + CommonCore.Properties.Resources.sIPport + App.Configuration.ResourceStrings.Get(-103225343));
                    }
                }
            }
        }

        internal void WarnPaddedLabels()
        {

            if (HaspInfo.jeTovarniKlic)
            {
                string padded = string.Empty;
                foreach (OBJEKTCISLODATA item in this.hcc.ListOfVeliciny(null))
                {
                    string label = item.Oznaceni;

                    bool paddedStart = label != label.TrimStart();
                    bool paddedEnd = label != label.TrimEnd();
                    if (paddedStart)
                        padded = padded + item.Oznaceni + App.Configuration.ResourceStrings.Get(-103225327);
                    if (paddedEnd)
                        padded = padded + item.Oznaceni + App.Configuration.ResourceStrings.Get(-103225254);
                }

                if (padded != string.Empty)
                    this.hcb.ShowStatusMessage(App.Configuration.ResourceStrings.Get(-103224901) + padded);
            }
        }

        internal string GetVersionTag()
        {
            string tag = string.Empty;
            if (HaspInfo.jeTovarniKlic)
            {
                string[] parts = this.hcc.SystemData.VerzeTelvesu.Split('.');
                if (Convert.ToInt32(parts[0]) == 1 && Convert.ToInt32(parts[3]) < 70)
                    tag += App.Configuration.ResourceStrings.Get(-103224858);
                tag += GetTelvesVersionText();
            }
            return tag;
        }

        internal void UpdateInfoLabel(ZARIZENIDATA device)
        {

            if (CommonParam.jeKosnt_E3(((OBJEKTDATA)device).OwnerTreeStructure.ConstParam))
                hot.Content = iwb() + App.Configuration.ResourceStrings.Get(-103267996) + imx(device) + App.Configuration.ResourceStrings.Get(-103266764);
            else
                hot.Content = iwb();
        }

        private void inu(Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA k)
        {

            if (k != null)
            {
                ShowObject(k);

                if (k.Kriterium == 0)
                {
                    ias.IsChecked = false;
                    hcb.FillComboBox(iaw, CommonCore.CommonParam.Dict_Vazby(CreateComboItems(0, k)));
                    UpdateAddressCombo(iaw);
                    iax.Visibility = System.Windows.Visibility.Collapsed;
                    iaz.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    ias.IsChecked = true;
                    hcb.FillComboBox(iaw, CommonCore.CommonParam.Dict_Vazby(CreateComboItems(1, k)));
                    hcb.FillComboBox(iay, CommonCore.CommonParam.Dict_Vazby(CreateComboItems(1, k)));
                    UpdateAddressCombo(iaw);
                    UpdateAddressCombo(iay);
                    iax.Visibility = System.Windows.Visibility.Visible;
                    iaz.Visibility = System.Windows.Visibility.Collapsed;
                }
                ibc.Text = k.Hodnota.ToString();
                if (k.Bit_Aktivni == true)
                { iba.SelectedIndex = 1; }
                else { iba.SelectedIndex = 0; }
                ibe.Text = k.CasTrvani.ToString();
                iat.ToolTip = hcb.CreateMessagePanel(CommonCore.Properties.Resources.sFunkujeKdyz + Telves.Comms.Core.Common.VARIABLEPARAM.SeparatorNewLine + CommonCore.Properties.Resources.sPoradoveC + Telves.Comms.Core.Common.VARIABLEPARAM.SeparatorNewLine);
                iau.IsChecked = k.Bit_ArchivStatus;
                ibg.Content = CommonCore.Properties.Resources.sVystup;

                // ibh is the combo end: its handler is detached while the list is rebuilt and the stored
                // output selected, as in LoadEquationSource, so that neither runs the pick (which writes an equation).
                ibh.SelectionChanged -= iov;
                ibh.Items.Clear();

                System.Windows.Controls.ComboBoxItem ned1 = new System.Windows.Controls.ComboBoxItem();
                ned1.Content = CommonCore.Properties.Resources.sNeni;
                ned1.Tag = null;
                ibh.Items.Add(ned1);
                foreach (var item in hcc.ListOfVeliciny(e => e.Typ == Telves.Comms.Core.Enums.TYP.BINVALUE))
                {
                    var it = new System.Windows.Controls.ComboBoxItem();
                    it.Content = item.Oznaceni + Telves.Comms.Core.Common.VARIABLEPARAM.SeparatorWithSpaces + item.Nazev;
                    it.Tag = item;

                    if (FindEquationByAddress(item) == null)
                    {
                        it.IsEnabled = true;
                    }
                    else
                    {
                        it.IsEnabled = false;
                    }
                    ibh.Items.Add(it);
                }
                var cisloDat = GetTypeForTabIndex(5);

                for (int i = 0; i < hcc.Nodes[0].Nodes.Count; i++)
                {
                    List<byte> projdiDataPointy = this.hcc.SeznamVolnychVstupu(hcc.Nodes[0].Nodes[i].Tag, cisloDat);
                    foreach (var item in projdiDataPointy)
                    {
                        var it = new System.Windows.Controls.ComboBoxItem();
                        it.Content = App.Configuration.ResourceStrings.GetString(-103228609) + CommonCore.Properties.Resources.sPridatDoZarizeni + Telves.Comms.Core.Common.VARIABLEPARAM.SeparatorWithSpaces + CommonCore.Properties.Resources.sOut_BO + Telves.Comms.Core.Common.VARIABLEPARAM.SeparatorNewLine + hcc.Nodes[0].Nodes[i].Tag.OwnerTreeNodeStructure.Text + Telves.Comms.Core.Common.VARIABLEPARAM.SeparatorNewLine;
                        it.Tag = hcc.Nodes[0].Nodes[i].Tag;
                        ibh.Items.Add(it);
                    }
                }

                var prvky = GetRelatedEquations(k.OwnerTreeNodeStructure);

                if (prvky.Count == 1)
                {
                    equationData = prvky[0];
                    if (equationData != null)
                    {
                        Telves.Comms.Core.DataFabric.PARAM.VELICINADATA ouk = FindQuantityByAddress(equationData);

                        if (hcb.jma == global::e.z.Full)
                        {
                            binValue = null;
                            for (int i = 0; i < ibh.Items.Count; i++)
                            {

                                if ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((System.Windows.Controls.ComboBoxItem)ibh.Items[i]).Tag != null && (Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((System.Windows.Controls.ComboBoxItem)ibh.Items[i]).Tag == ouk)
                                {
                                    ibh.SelectedIndex = i;
                                    hwq.Visibility = System.Windows.Visibility.Visible;
                                    hws.Visibility = System.Windows.Visibility.Visible;
                                    binValue = (Telves.Comms.Core.DataFabric.PARAM.VELICINABINDATA)((System.Windows.Controls.ComboBoxItem)ibh.Items[i]).Tag;
                                    iwq(binValue);
                                    break;
                                }
                            }
                        }
                        else if (ouk != null && ouk.Typ == Telves.Comms.Core.Enums.TYP.BINVALUE)
                        {
                            for (int i = 0; i < ibh.Items.Count; i++)
                            {
                                if ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((System.Windows.Controls.ComboBoxItem)ibh.Items[i]).Tag != null && (Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((System.Windows.Controls.ComboBoxItem)ibh.Items[i]).Tag == ouk)
                                {
                                    ibh.SelectedIndex = i;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            SetDetailState(false, System.Windows.Visibility.Visible, CommonCore.Properties.Resources.sPlnaVerze);
                        }
                    }
                }
                else if (prvky.Count > 1)
                {

                    if (hcb.jma != global::e.z.Full)
                    {
                        SetDetailState(false, System.Windows.Visibility.Visible, CommonCore.Properties.Resources.sPlnaVerze);
                    }
                    else
                    {
                        hcb.ShowStatusMessage(hnu.Header?.ToString() + Telves.Comms.Core.Common.VARIABLEPARAM.SeparatorNewLine + CommonCore.Properties.Resources.sNelzeUrcitVystup + Telves.Comms.Core.Common.VARIABLEPARAM.SeparatorNewLine + CommonCore.Properties.Resources.sVystup.ToLower() + Telves.Comms.Core.Common.VARIABLEPARAM.SeparatorSentence);
                    }
                }
                ibh.SelectionChanged += iov;

                UpdatePreview();
                UpdateSetpointVisibility(k);
            }
        }

        private Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA FindEquationByAddress(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA k)
        {

            foreach (Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA item in hcc.ListOfVeliciny(e => e.Typ == Telves.Comms.Core.Enums.TYP.EquationPointer))
            {
                if (item.AdresaDatVeliciny.TypCisloObjekt == k)
                {
                    return item;
                }
            }
            return null;
        }

        private List<Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA> GetEquationsByAddress(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA k)
        {
            var items = new List<Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA>();

            foreach (Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA item in hcc.ListOfVeliciny(e => e.Typ == Telves.Comms.Core.Enums.TYP.EquationPointer))
            {
                if (item.AdresaDatVeliciny.TypCisloObjekt == k)
                {
                    items.Add(item);
                }
            }
            return items;
        }

        internal Telves.Comms.Core.DataFabric.PARAM.VELICINADATA FindQuantityByAddress(object k)
        {

            foreach (Telves.Comms.Core.DataFabric.PARAM.VELICINADATA item in hcc.ListOfVeliciny(e => e is Telves.Comms.Core.DataFabric.PARAM.VELICINADATA))
            {
                if (item == ((Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA)k).AdresaDatVeliciny.TypCisloObjekt)
                {
                    return item;
                }
            }
            return null;
        }

        private void iny(Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA k)
        {

            equationData = k;
            ShowObject(k);
            ValueBox687.Text = k.MatVyraz;
            StatusIcon688.ToolTip = hcb.CreateMessagePanel(CommonCore.CommonParam.napovedaRovnice());

            OptionCheck685.IsChecked = !k.Bit_Nepocitat;

            hoo.Tag = Telves.Comms.Core.Enums.TYP.EquationPointer;
            hcb.FillComboBox(hoo, CommonCore.CommonParam.Dict_Vazby(CreateComboItems(0, k)));
            FindAddressItem(hoo, k.AdresaDatVeliciny);
            UpdateSettingLabels(hoo);
        }

        private void inz(Telves.Comms.Core.DataFabric.PARAM.OKNODATA k)
        {
            if (k != null)
            {
                ShowObject(k);
                hcb.SelectMatchingItem(hwp, Convert.ToInt32(k.Bit_Aktivni));
                iwq(k);

                hwv.Text = ((Telves.Comms.Core.DataFabric.PARAM.VELICINABINDATA)k).CasTrvani.ToString();
                hcb.SelectMatchingItem(ies, k.TypOkna);

                for (int i = 0; i < ies.Items.Count; i++)
                {
                    if (Convert.ToInt32(((System.Windows.Controls.ComboBoxItem)ies.Items[i]).Tag) == 5)
                    {
                        ((System.Windows.Controls.ComboBoxItem)ies.Items[i]).IsEnabled = false;
                        break;
                    }
                }

                hcb.SelectMatchingItem(ieu, k.VolaniMapa);

                FieldLabel696.Content = ((Telves.Comms.Core.DataFabric.PARAM.VELICINABINDATA)k).Bit_Volat ? CommonCore.Properties.Resources.sAktivni.ToUpper() : CommonCore.Properties.Resources.sNeaktivni.ToUpper();
                if (((Telves.Comms.Core.DataFabric.PARAM.VELICINABINDATA)k).Bit_Volat)
                {
                    FieldLabel696.Foreground = System.Windows.Media.Brushes.Green;
                }
                else
                {
                    FieldLabel696.Foreground = System.Windows.Media.Brushes.IndianRed;
                }
            }
        }

        private void SelectWindowByType(Telves.Comms.Core.Enums.TYPOKNA k)
        {
            Telves.Comms.Core.DataFabric.PARAM.OKNODATA data1 = null;
            Telves.Comms.Core.DataFabric.PARAM.OKNODATA data2 = null;
            foreach (Telves.Comms.Core.DataFabric.PARAM.OKNODATA item in hcc.ListOfVeliciny(e => e.Typ == Telves.Comms.Core.Enums.TYP.OKNO))
            {
                if (item.TypOkna == k)
                {
                    data1 = item;

                    if (hcu != null && hcu.Typ == Telves.Comms.Core.Enums.TYP.OUT_BO)
                    {
                        data2 = data1;
                        if (data1.VolaniMapa == Telves.Comms.Core.Enums.VOLANINA.BITOUTVALB0 && ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)hcu).Cislo == 0)
                        {
                            break;
                        }
                        else if (data1.VolaniMapa == Telves.Comms.Core.Enums.VOLANINA.BITOUTVALB1 && ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)hcu).Cislo == 1)
                        {
                            break;
                        }
                    }
                    else
                    {

                        data2 = data1;
                        break;
                    }
                }
            }
            if (data2 != null)
            {
                iso(data2);
            }
            else
            {
                if (hcb.PromptUser(CommonCore.Properties.Resources.sNenalezeno + Telves.Comms.Core.Common.VARIABLEPARAM.SeparatorNewLine + CommonCore.Properties.Resources.sPridat + Telves.Comms.Core.Common.VARIABLEPARAM.SeparatorSentence) == Telves.Comms.Core.DataFabric.PARAM.EventReturn.EventReturn_Yes)
                {
                    Telves.Comms.Core.DataFabric.PARAM.OKNODATA data = CreateWindowObject(k);
                    if (hcb.jma != global::e.z.Full)
                    {

                        SelectWindowByType(k);
                    }
                    else
                    {
                        iwl(data);
                    }
                }

            }
        }

        private void iob(Telves.Comms.Core.DataFabric.PARAM.KOMPRESDATA k)
        {
            ShowObject(k);

            hpu.SelectedIndex = (int)k.Desetiny;
            hpt.IsEnabled = true;
            hoo.Tag = Telves.Comms.Core.Enums.TYP.COMPRESSION;
            hcb.FillComboBox(hoo, CommonCore.CommonParam.Dict_Vazby(CreateComboItems(0, k)));
            FindAddressItem(hoo, k.AdresaDatPrepoctu);
            UpdateSettingLabels(hoo);

            hqk.Visibility = System.Windows.Visibility.Collapsed;
            if (hcc.ConstParam.UmiUpravyUS_JednoTlacitko)
            {
                hqk.Visibility = System.Windows.Visibility.Visible;
                if (k.Bit_SupeKompres)
                {
                    OptionCheck261.IsChecked = true;
                }
                else { OptionCheck261.IsChecked = false; }
            }
        }

        private void ioc(Telves.Comms.Core.DataFabric.PARAM.CITACNAHRDATA k)
        {
            ShowObject(k);
            hpu.SelectedIndex = (int)k.Desetiny;
            hpa.Text = k.Jednotky;
            hoo.Tag = Telves.Comms.Core.Enums.TYP.COUNTERVALUE;
            hcb.FillComboBox(hoo, CommonCore.CommonParam.Dict_Vazby(CreateComboItems(0, k)));
            FindAddressItem(hoo, k.AdresaDatCitace);
            if (hcb.jma == global::e.z.Full)
            {

                hqq.Visibility = System.Windows.Visibility.Visible;
                hqr.SelectedIndex = (int)k.ModCitacNahr;
            }
            UpdateSettingLabels(hoo);
        }

        private void iod(Telves.Comms.Core.DataFabric.PARAM.CITACPREPNAHRDATA k)
        {
            ShowObject(k);
            hpu.SelectedIndex = (int)k.Desetiny;
            hpa.Text = k.Jednotky;
            hoo.Tag = Telves.Comms.Core.Enums.TYP.COUNTERSTATE;
            hcb.FillComboBox(hoo, CommonCore.CommonParam.Dict_Vazby(CreateComboItems(0, k)));
            FindAddressItem(hoo, k.AdresaDatCitace);
            UpdateSettingLabels(hoo);
        }

        private void ioe(Telves.Comms.Core.DataFabric.PARAM.VYHREVNOSTDATA k)
        {
            ShowObject(k);
            hpu.SelectedIndex = (int)k.Desetiny;
        }

        private void iof(Telves.Comms.Core.DataFabric.PARAM.ENERGIEDATA k)
        {
            ShowObject(k);
            hpu.SelectedIndex = (int)k.Desetiny;

            hoo.Tag = k.Typ;
            hcb.FillComboBox(hoo, CommonCore.CommonParam.Dict_Vazby(CreateComboItems(0, k)));
            FindAddressItem(hoo, k.AdresaDatCitace);
            UpdateSettingLabels(hoo);
            FillUnitCombo(iew, Telves.Comms.Core.Enums.UNIT.ENERGY_UNIT, k.TypJednotky);
        }

        private void iog(Telves.Comms.Core.DataFabric.PARAM.PRUTOKPREPDATA k)
        {
            ShowObject(k);
            hpa.Text = k.Jednotky;
            hpu.SelectedIndex = (int)k.Desetiny;

            if (hcc.ConstParam.UmiUpravyUS_JednoTlacitko)
            {
                hpm.Text = k.DigitZobrazeni.ToString();
            }
            else
            {
                hpm.Text = k.DigitZakladni.ToString();
            }

            hoo.Tag = Telves.Comms.Core.Enums.TYP.FLOWMETER;
            hcb.FillComboBox(hoo, CommonCore.CommonParam.Dict_Vazby(CreateComboItems(0, k)));
            FindAddressItem(hoo, k.AdresaDatPrutoku_CitacePrep);
            UpdateSettingLabels(hoo);

            if (!IsUniFlow(k))
            {
                hop.Visibility = System.Windows.Visibility.Visible;
                hor.Tag = Telves.Comms.Core.Enums.TYP.FLOWMETER;
                hcb.FillComboBox(hor, CommonCore.CommonParam.Dict_Vazby(CreateComboItems(1, k)));
                FindAddressItem(hor, k.AdresaDatPrepoctu);
                UpdateSettingLabels(hor);
                hqp.Text = CommonCore.Properties.Resources.sNe_nesouhlas;
            }
            else
            {
                hqp.Text = CommonCore.Properties.Resources.sAno;
            }
            ConfigureUnitPanel(k.Typ, k.TypJednotky);
        }

        private void ioh(Telves.Comms.Core.DataFabric.PARAM.PRUTOKDATA k)
        {
            ShowObject(k);
            hpa.Text = k.Jednotky;
            hpu.SelectedIndex = (int)k.Desetiny;
            if (hcc.ConstParam.UmiUpravyUS_JednoTlacitko)
            {
                hpm.Text = k.DigitZobrazeni.ToString();
            }
            else
            {
                hpm.Text = k.DigitZakladni.ToString();
            }
            PopulateInputCombo(k);
            ConfigureUnitPanel(k.Typ, k.TypJednotky);
        }

        internal void ApplyFieldLimits() {
            int none = 0;

            int terminator = 1;

            int fieldLength = 21;
            int codeLength3 = 3;
            int codeLength5 = 5;
            int codeLength10 = 10;
            int numberLength = 15;
            int longNumberLength = 25;
            int length;
            length = new Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA().NazevStaniceRaw.Length - terminator;
            this.hxk.MaxLength = length;
            length = new Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA().JednotkyRaw.Length;
            this.hpa.MaxLength = length - terminator;
            length = new Telves.Comms.Core.DataFabric.PARAM.CITACDATA().VyrobniCisloPlynomeruTextRaw.Length;
            this.hpq.MaxLength = length - terminator;
            length = new Telves.Comms.Core.DataFabric.PARAM.ELCOR2DATA().HesloRaw.Length;
            this.PasswordBox.MaxLength = length - terminator;
            Telves.Comms.Core.DataFabric.PARAM.MODEMDATA modem = new Telves.Comms.Core.DataFabric.PARAM.MODEMDATA();
            length = modem.PINRaw.Length;
            this.icy.MaxLength = length - terminator;
            length = modem.HesloRaw.Length;
            this.idc.MaxLength = length - terminator;
            length = modem.UzivatelskeJmenoRaw.Length;
            this.ida.MaxLength = length - terminator;
            length = modem.SpecialInicializaceRaw.Length;

            this.InitTextBox.MaxLength = length - none;
            length = modem.ModemInicializaceRaw.Length;
            this.ModemInitBox.MaxLength = length - none;
            length = modem.ModemVytoceniRaw.Length;
            this.idp.MaxLength = length - none;
            length = modem.ModemZaveseniRaw.Length;
            this.idl.MaxLength = length - none;
            length = modem.ModemPrikazovyRezimRaw.Length;
            this.idn.MaxLength = length - none;
            length = modem.ModemCisloSIMRaw.Length;
            this.iek.MaxLength = length - terminator;
            length = modem.CislaSMSRaw.Length;
            this.icw.MaxLength = length - none;
            this.ico.MaxLength = fieldLength;
            this.ieb.MaxLength = fieldLength;
            Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA daesung = new Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA();
            this.igp.MaxLength = fieldLength;
            this.igr.MaxLength = fieldLength;
            this.igt.MaxLength = fieldLength;
            length = daesung.LGUSerialRaw.Length;
            this.igv.MaxLength = length - terminator;
            this.ify.MaxLength = fieldLength;
            Telves.Comms.Core.DataFabric.PARAM.FTPKLIENTDATA ftp = new Telves.Comms.Core.DataFabric.PARAM.FTPKLIENTDATA();
            this.ify.MaxLength = fieldLength;
            length = ftp.UzivatelskeJmenoRaw.Length;
            this.iga.MaxLength = length - terminator;
            length = ftp.UzivatelskeHesloRaw.Length;
            this.igc.MaxLength = length - terminator;
            length = ftp.CestaRaw.Length;
            this.ige.MaxLength = length - terminator;
            length = ftp.NazevSouboruRaw.Length;
            this.igg.MaxLength = length - terminator;
            Telves.Comms.Core.DataFabric.PARAM.HTTPKLIENTDATA http = new Telves.Comms.Core.DataFabric.PARAM.HTTPKLIENTDATA();

            this.ify.MaxLength = fieldLength;
            length = http.UzivatelskeJmenoRaw.Length;
            this.iga.MaxLength = length - terminator;
            length = http.UzivatelskeHesloRaw.Length;
            this.igc.MaxLength = length - terminator;
            length = http.UzivatelskaAplikaceRaw.Length;
            this.ige.MaxLength = length - terminator;
            Telves.Comms.Core.DataFabric.PARAM.SYNCHRCASUDATA timeSync = new Telves.Comms.Core.DataFabric.PARAM.SYNCHRCASUDATA();
            length = timeSync.TelefonniCisloRaw.Length;
            this.iid.MaxLength = length - terminator;
            this.ihz.MaxLength = fieldLength;
            this.iib.MaxLength = fieldLength;
            Telves.Comms.Core.DataFabric.PARAM.DSFGKLIENTDATA dsfg = new Telves.Comms.Core.DataFabric.PARAM.DSFGKLIENTDATA();

            length = dsfg.ZentraleIDRaw[none].Length;
            this.iig.MaxLength = length - terminator;
            this.CentralId2Box.MaxLength = this.iig.MaxLength;
            this.CentralId3Box.MaxLength = this.iig.MaxLength;
            this.CentralId4Box.MaxLength = this.iig.MaxLength;
            length = dsfg.busIdentificationRaw.Length;
            this.BusIdBox.MaxLength = length - terminator;

            length = dsfg.archGroupNamesRaw[none].Length;
            this.ArchGroupNameBox.MaxLength = length - terminator;
            this.ArchGroupName2Box.MaxLength = this.ArchGroupNameBox.MaxLength;
            length = dsfg.Codeword1Raw.Length;
            this.Codeword1Box.MaxLength = length - terminator;
            length = dsfg.Codeword2Raw.Length;
            this.Codeword2Box.MaxLength = length - terminator;

            this.iif.MaxLength = terminator;
            this.FlagBox2.MaxLength = terminator;
            this.FlagBox3.MaxLength = terminator;
            this.FlagBox4.MaxLength = terminator;
            this.Code4Box1.MaxLength = 4;
            this.Code4Box2.MaxLength = 4;
            this.Field21IBox.MaxLength = fieldLength;
            length = new Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA().NazevRaw.Length;
            this.hoj.MaxLength = length - terminator;
            length = new Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA().OznaceniRaw.Length;
            this.hol.MaxLength = length - terminator;
            length = new Telves.Comms.Core.DataFabric.PARAM.VELICINABINDATA().TextProLog0Raw.Length;
            this.hwr.MaxLength = length - terminator;
            length = new Telves.Comms.Core.DataFabric.PARAM.VELICINABINDATA().TextProLog1Raw.Length;
            this.hwt.MaxLength = length - terminator;
            this.Code2Box.MaxLength = 2;
            this.CodeBox4.MaxLength = 4;
            this.CodeBox3H.MaxLength = codeLength3;
            this.CodeBox3G.MaxLength = codeLength3;
            this.ijb.MaxLength = codeLength3;
            this.idy.MaxLength = codeLength3;
            this.hwv.MaxLength = codeLength3;
            this.ije.MaxLength = codeLength3;
            this.hyj.MaxLength = codeLength3;
            this.hxf.MaxLength = codeLength3;
            this.hxb.MaxLength = codeLength3;
            this.CodeBox3F.MaxLength = codeLength3;
            this.CodeBox10C.MaxLength = codeLength10;
            this.CodeBox10B.MaxLength = codeLength10;
            this.ieo.MaxLength = codeLength10;
            this.hoh.MaxLength = codeLength5;
            this.CodeBox5I.MaxLength = codeLength5;
            this.CodeBox5H.MaxLength = codeLength5;
            this.CodeBox5G.MaxLength = codeLength5;
            this.iea.MaxLength = codeLength5;
            this.idw.MaxLength = codeLength5;
            this.ijd.MaxLength = codeLength5;
            this.hyh.MaxLength = codeLength5;
            this.CodeBox5F.MaxLength = codeLength5;
            this.hqc.MaxLength = codeLength5;
            this.hty.MaxLength = numberLength;
            this.htx.MaxLength = numberLength;
            this.hre.MaxLength = numberLength;
            this.hra.MaxLength = numberLength;
            this.hqw.MaxLength = numberLength;
            this.ibe.MaxLength = numberLength;
            this.ibc.MaxLength = numberLength;
            this.ValueBox15AI.MaxLength = numberLength;
            this.ValueBox15AH.MaxLength = numberLength;
            this.hrl.MaxLength = numberLength;
            this.hro.MaxLength = numberLength;
            this.hrr.MaxLength = numberLength;
            this.hru.MaxLength = numberLength;
            this.hrx.MaxLength = numberLength;
            this.hsa.MaxLength = numberLength;
            this.hsd.MaxLength = numberLength;
            this.hsg.MaxLength = numberLength;
            this.hsj.MaxLength = numberLength;
            this.hsm.MaxLength = numberLength;
            this.hsp.MaxLength = numberLength;
            this.hss.MaxLength = numberLength;
            this.hsv.MaxLength = numberLength;
            this.hsy.MaxLength = numberLength;
            this.htb.MaxLength = numberLength;
            this.hte.MaxLength = numberLength;
            this.hth.MaxLength = numberLength;
            this.htk.MaxLength = numberLength;
            this.htn.MaxLength = numberLength;
            this.htq.MaxLength = numberLength;
            this.htt.MaxLength = numberLength;
            this.hve.MaxLength = numberLength;
            this.hvm.MaxLength = numberLength;
            this.huz.MaxLength = numberLength;
            this.huw.MaxLength = numberLength;
            this.hwc.MaxLength = numberLength;
            this.hpz.MaxLength = numberLength;
            this.hpw.MaxLength = numberLength;
            this.hpm.MaxLength = numberLength;
            this.ibl.MaxLength = longNumberLength;
            this.ibj.MaxLength = longNumberLength;
            this.hvz.MaxLength = longNumberLength;
            this.hvw.MaxLength = longNumberLength;
            this.hpf.MaxLength = longNumberLength;
            this.hpi.MaxLength = longNumberLength;
        }

        public void SetTextWithLimit(System.Windows.Controls.TextBox tb, string s) {

            int maxLength = tb.MaxLength;
            if (maxLength > 0 && s.Length > maxLength)
                tb.Text = s.Substring(0, maxLength);
            else
                tb.Text = s;
        }

        private void UpdateVisibility() {
            htu.Visibility = System.Windows.Visibility.Collapsed;
            bool isFactoryKey = AHoHASP.HASP.HaspInfo.jeTovarniKlic;
            if (isFactoryKey) {
                htu.Visibility = System.Windows.Visibility.Visible;
            }

            hcc.SystemData.PrepocetPodleNormy = (Telves.Comms.Core.Enums.PREPOCETPODLENORMY)hqt.SelectedIndex;

            hrj.Visibility = System.Windows.Visibility.Collapsed;
            hrm.Visibility = System.Windows.Visibility.Collapsed;
            hrp.Visibility = System.Windows.Visibility.Collapsed;
            hrs.Visibility = System.Windows.Visibility.Collapsed;
            hrv.Visibility = System.Windows.Visibility.Collapsed;
            hry.Visibility = System.Windows.Visibility.Collapsed;
            hsb.Visibility = System.Windows.Visibility.Collapsed;
            hse.Visibility = System.Windows.Visibility.Collapsed;
            hsh.Visibility = System.Windows.Visibility.Collapsed;
            hsk.Visibility = System.Windows.Visibility.Collapsed;
            hsn.Visibility = System.Windows.Visibility.Collapsed;
            hsq.Visibility = System.Windows.Visibility.Collapsed;
            hst.Visibility = System.Windows.Visibility.Collapsed;
            hsw.Visibility = System.Windows.Visibility.Collapsed;
            hsz.Visibility = System.Windows.Visibility.Collapsed;
            htc.Visibility = System.Windows.Visibility.Collapsed;
            htf.Visibility = System.Windows.Visibility.Collapsed;
            hti.Visibility = System.Windows.Visibility.Collapsed;
            htl.Visibility = System.Windows.Visibility.Collapsed;
            hto.Visibility = System.Windows.Visibility.Collapsed;
            htr.Visibility = System.Windows.Visibility.Collapsed;
            hri.Visibility = System.Windows.Visibility.Visible;
            hri.Text = CommonCore.Properties.Resources.sSlozeniPlynuProcenta;

            hrf.IsEnabled = false;
            hri.Visibility = System.Windows.Visibility.Collapsed;
            Telves.Comms.Core.Enums.PREPOCETPODLENORMY standard = (Telves.Comms.Core.Enums.PREPOCETPODLENORMY)hqt.SelectedIndex;
            switch (standard) {
            default:
                break;

            case (Telves.Comms.Core.Enums.PREPOCETPODLENORMY)0:
                hvb.Visibility = System.Windows.Visibility.Collapsed;
                break;

            case (Telves.Comms.Core.Enums.PREPOCETPODLENORMY)1:
                break;
            case (Telves.Comms.Core.Enums.PREPOCETPODLENORMY)2:

            case (Telves.Comms.Core.Enums.PREPOCETPODLENORMY)10:
                hrp.Visibility = System.Windows.Visibility.Visible;
                hse.Visibility = System.Windows.Visibility.Visible;
                hrf.IsEnabled = true;
                break;
            case (Telves.Comms.Core.Enums.PREPOCETPODLENORMY)3:
                hrp.Visibility = System.Windows.Visibility.Visible;
                hrm.Visibility = System.Windows.Visibility.Visible;
                break;
            case (Telves.Comms.Core.Enums.PREPOCETPODLENORMY)4:
                hrp.Visibility = System.Windows.Visibility.Visible;
                break;
            case (Telves.Comms.Core.Enums.PREPOCETPODLENORMY)5:
                hrp.Visibility = System.Windows.Visibility.Visible;
                hrm.Visibility = System.Windows.Visibility.Visible;
                break;

            case (Telves.Comms.Core.Enums.PREPOCETPODLENORMY)6:
                hrj.Visibility = System.Windows.Visibility.Visible;
                hrm.Visibility = System.Windows.Visibility.Visible;
                hrp.Visibility = System.Windows.Visibility.Visible;
                hrs.Visibility = System.Windows.Visibility.Visible;
                hrv.Visibility = System.Windows.Visibility.Visible;
                hry.Visibility = System.Windows.Visibility.Visible;
                hsb.Visibility = System.Windows.Visibility.Visible;
                hse.Visibility = System.Windows.Visibility.Visible;
                hsh.Visibility = System.Windows.Visibility.Visible;
                hsk.Visibility = System.Windows.Visibility.Visible;
                hsn.Visibility = System.Windows.Visibility.Visible;
                hsq.Visibility = System.Windows.Visibility.Visible;
                hst.Visibility = System.Windows.Visibility.Visible;
                hsw.Visibility = System.Windows.Visibility.Visible;
                hsz.Visibility = System.Windows.Visibility.Visible;
                htc.Visibility = System.Windows.Visibility.Visible;
                htf.Visibility = System.Windows.Visibility.Visible;
                hti.Visibility = System.Windows.Visibility.Visible;
                htl.Visibility = System.Windows.Visibility.Visible;
                hto.Visibility = System.Windows.Visibility.Visible;
                htr.Visibility = System.Windows.Visibility.Visible;
                break;
            case (Telves.Comms.Core.Enums.PREPOCETPODLENORMY)7:
                hrp.Visibility = System.Windows.Visibility.Visible;
                hrm.Visibility = System.Windows.Visibility.Visible;
                break;
            case (Telves.Comms.Core.Enums.PREPOCETPODLENORMY)8:
                hrm.Visibility = System.Windows.Visibility.Visible;
                hrp.Visibility = System.Windows.Visibility.Visible;
                break;
            case (Telves.Comms.Core.Enums.PREPOCETPODLENORMY)9:
                hrj.Visibility = System.Windows.Visibility.Visible;
                hrm.Visibility = System.Windows.Visibility.Visible;
                hrp.Visibility = System.Windows.Visibility.Visible;
                hrs.Visibility = System.Windows.Visibility.Visible;
                hrv.Visibility = System.Windows.Visibility.Visible;
                hse.Visibility = System.Windows.Visibility.Visible;
                hsn.Visibility = System.Windows.Visibility.Visible;
                hsq.Visibility = System.Windows.Visibility.Visible;
                hst.Visibility = System.Windows.Visibility.Visible;
                hsw.Visibility = System.Windows.Visibility.Visible;
                hsz.Visibility = System.Windows.Visibility.Visible;
                hto.Visibility = System.Windows.Visibility.Visible;
                break;
            }

            UpdateSummary();

            bool hasBoth = HasCounterOfType((Telves.Comms.Core.Enums.TYP)77) && HasCounterOfType((Telves.Comms.Core.Enums.TYP)76);
            if (hasBoth) {

                ApplyRowVisibility(0, (byte)hqt.SelectedIndex);
            } else {
                bool hasSecondOnly = !HasCounterOfType((Telves.Comms.Core.Enums.TYP)77) && HasCounterOfType((Telves.Comms.Core.Enums.TYP)76);
                if (hasSecondOnly) {
                    ApplyRowVisibility(1, (byte)hqt.SelectedIndex);
                } else {
                    bool hasNone = !HasCounterOfType((Telves.Comms.Core.Enums.TYP)77) && !HasCounterOfType((Telves.Comms.Core.Enums.TYP)76);
                    if (hasNone) {
                        ApplyRowVisibility(2, (byte)hqt.SelectedIndex);
                    } else {
                        ApplyRowVisibility(3, (byte)hqt.SelectedIndex);
                    }
                }
            }
            hve.Text = string.Format(App.Configuration.ResourceStrings.jj(-103253357), (object)hcc.SystemData.Hutnota.ToString());
            hvi.SelectedIndex = (int)hcc.SystemData.PodminkyProHutnotu;

            hvm.Text = string.Format(App.Configuration.ResourceStrings.jj(-103253357), (object)(System.Convert.ToDouble(hcc.SystemData.SpalneTeplo.ToString()) * Telves.Comms.Core.Constants.DigitJednotek[hcc.SystemData.TypSpalneTeploDefaultJednotka] + Telves.Comms.Core.Constants.OffsetJednotek[hcc.SystemData.TypSpalneTeploDefaultJednotka]));
            hvr.SelectedIndex = (int)hcc.SystemData.PodminkyProSpalneTeplo;
        }

        private void ApplyRowVisibility(byte counterMode, byte standardIndex) {
            hvb.Visibility = global::e.ViewModes.kbi(counterMode, standardIndex, hcb.jma).kda;
            hvc.Visibility = global::e.ViewModes.kbi(counterMode, standardIndex, hcb.jma).kdc;
            hvg.Visibility = global::e.ViewModes.kbi(counterMode, standardIndex, hcb.jma).kcy;
            hvj.Visibility = global::e.ViewModes.kbi(counterMode, standardIndex, hcb.jma).kdb;
            hvk.Visibility = global::e.ViewModes.kbi(counterMode, standardIndex, hcb.jma).kdd;
            hvp.Visibility = global::e.ViewModes.kbi(counterMode, standardIndex, hcb.jma).kcz;
            hfa.Visibility = global::e.ViewModes.kbi(counterMode, standardIndex, hcb.jma).kde;
            hnz.Visibility = global::e.ViewModes.kbi(counterMode, standardIndex, hcb.jma).kdf;
        }

        private void ioy(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            RefreshControl(sender);
        }

        private void ipj(object sender, SelectionChangedEventArgs e)
        {
            if (this.hgp.SelectedItem != null)
            {
                byte tabIndex = (byte)this.hct.jdy;
                ListItemModel selected = (ListItemModel)this.hgp.SelectedItem;
                Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA added = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)selected.Tag).OwnerTreeNodeStructure.Add(this.GetTypeForTabIndex(tabIndex), Convert.ToByte(selected.GetRank()));
                this.ilr(this.hej, null);
                this.hgf.SelectedIndex = this.hgf.Items.Count - 1;
                this.hgo.Visibility = Visibility.Collapsed;
                this.hgp.Visibility = Visibility.Collapsed;
                this.hgr.Visibility = Visibility.Collapsed;
                for (int i = 0; i < this.hgf.Items.Count; i++)
                {
                    if ((Telves.Comms.Core.DataFabric.EntityFabric)(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)((ListItemModel)this.hgf.Items[i]).Tag == (Telves.Comms.Core.DataFabric.EntityFabric)added)
                    {
                        this.hgf.SelectedIndex = i;
                    }
                }
                this.RefreshAll();
            }
        }

        private void ipo(object sender, SelectionChangedEventArgs e)
        {
            ListView list = (ListView)sender;

            if (list.SelectedItem != null)
            {
                this.hcu = (Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((ListItemModel)list.SelectedItem).Tag;
                this.ResetObjectView();
                this.hol.Text = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(object)this.hcu).Oznaceni;
                this.hoj.Text = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(object)this.hcu).Nazev;
                this.hnu.Header = CommonCore.Properties.Resources.sVelicina;
                this.hnp.Visibility = Visibility.Visible;
                this.hnp.IsEnabled = true;
                this.hok.Visibility = Visibility.Visible;
                this.hoi.Visibility = Visibility.Visible;
                this.ijh.Visibility = Visibility.Visible;
                this.UpdateDefaultWarning();
                this.hct.SelectedIndex17 = list.SelectedIndex;
                this.iwn();
            }
        }

        private void irx(object sender, MouseButtonEventArgs e)
        {
            if (e.OriginalSource is TextBlock)
            {
                ((TreeViewItem)((StackPanel)((TextBlock)e.OriginalSource).Parent).Parent).IsSelected = true;
            }
            if (e.OriginalSource is Image)
            {
                ((TreeViewItem)((StackPanel)((Image)e.OriginalSource).Parent).Parent).IsSelected = true;
            }
            this.OpenContextMenu();
        }

        private void ivm(object sender, RoutedEventArgs e)
        {
            int counterCount = 0;

            foreach (Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA item in this.hcc.ListOfAll(FilterCache.Default.IsTypeFiftyThreeExact))
            {
                bool counts = CommonCore.CommonParam.jeVelicinaMetrologicka(item)
                    && (Telves.Comms.Core.Enums.In<Telves.Comms.Core.Enums.TYP>(item.Parent.Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)140, (Telves.Comms.Core.Enums.TYP)99 })
                        || CommonCore.CommonParam.jeZarizeniTypHW_E3(item.Parent));
                if (counts)
                {
                    counterCount++;
                }
            }

            if (counterCount < 2)
            {
                this.hcb.ShowStatusMessage(CommonCore.Properties.Resources.sPodminkyVymenaCitacu);
                return;
            }

            DependencyPickerDialog dialog = new DependencyPickerDialog(this.hcb);
            if (dialog.ShowDialog() == true)
            {
                if (this.hcb.jma == global::e.z.Wizard)
                {
                    this.LoadMeasurementBindings();
                    this.hcb.ActiveView.LoadScreen(ConfigTables.WIZZARD.ParametryPlynomeru);
                }
                if (this.hcb.jma == global::e.z.Expert && this.heh.IsChecked == true)
                {
                    this.LoadMeasurementBindings();
                    this.ilw(this.hev, null);
                }
                if ((object)this.hcc.SelectedNode != null)
                {
                    this.iwl(this.hcu);
                }
            }
        }

        private void ipd(object sender, RoutedEventArgs e)
        {
            if ((object)this.hcc == null)
            {
                this.hcb.ShowError(CommonCore.Properties.Resources.sParametryPrazdne);
                return;
            }

            this.itc(this.hcc);
            this.hcc.Zkontroluj((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATAKONST)null);
            if (this.hcc.ListChyb.Count > 0
                && this.hcb.PromptUser(CommonCore.Properties.Resources.sParChyby + App.Configuration.ResourceStrings.Get(-103268089) + CommonCore.Properties.Resources.sPokracovat) != (Telves.Comms.Core.DataFabric.PARAM.EventReturn)1)
            {
                return;
            }

            Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog();
            dialog.InitialDirectory = this.hcb.DataFolder;
            dialog.FileName = this.hcb.BuildFileName((Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT)3, this.hcb.CurrentTreeStructure);
            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic && this.hcb.LastWarning != string.Empty)
            {
                dialog.InitialDirectory = Path.GetDirectoryName(this.hcb.LastWarning);
                dialog.FileName = Path.GetFileName(this.hcb.LastWarning);
            }
            dialog.ValidateNames = true;
            dialog.DefaultExt = App.Configuration.ResourceStrings.Get(-103227749);
            dialog.Filter = App.Configuration.ResourceStrings.Get(-103283444);
            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
            {
                dialog.Filter = App.Configuration.ResourceStrings.Get(-103227755);
            }

            if (dialog.ShowDialog() == true)
            {
                try
                {
                    if (dialog.FilterIndex == 1)
                    {
                        Telves.Comms.Core.Logs.FilePar.WriteParamToFilePar(this.hcc, dialog.FileName);
                        this.hcb.NotifyFileSaved(dialog.FileName, CommonCore.Properties.Resources.sPrikazProveden);
                    }
                    if (dialog.FilterIndex == 2 && AHoHASP.HASP.HaspInfo.jeTovarniKlic)
                    {
                        File.WriteAllText(dialog.FileName, new Telves.Comms.Core.DataFabric.PARAM.TreeStructureXML().ParamAsXML(this.hcc));
                        this.hcb.NotifyFileSaved(dialog.FileName, CommonCore.Properties.Resources.sPrikazProveden);
                    }
                    this.ApplySelection();
                }
                catch (Exception ex)
                {
                    this.hcb.ShowError(CommonCore.Properties.Resources.sChybaOperace + ex.Message);
                }
            }
        }

        private void itd(object sender, RoutedEventArgs e)
        {
            this.SaveAndNotify();
            this.WarnPaddedLabels();
        }

        private void OnReportsClick(object sender, RoutedEventArgs e)
        {
            this.BuildReport();
            this.BuildValueReport();
            this.ShowValueDetails();
            this.ShowObjectDetails();
        }

        internal void iph(object sender, TextChangedEventArgs e)
        {

            const TYP CallMapType = (TYP)89;
            const KOMUNIKACNIKANAL IpChannel = (KOMUNIKACNIKANAL)2;
            const KOMUNIKACNIKANAL IpChannelAlt = (KOMUNIKACNIKANAL)5;
            const KOMUNIKACNIKANAL AddressChannel = (KOMUNIKACNIKANAL)4;

            try
            {

                if (((TextBox)sender).IsFocused)
                {

                    hde = true;

                    if (sender == hpa)
                    {
                        if (hcu is CITACDATA && hpa.Text != string.Empty)
                        {
                            ((VELICINAJEDNDESETINYDATA)hcu).Jednotky = hpa.Text;

                            hcc.PrepisDoOdvozeneVeliciny(hcu, true);
                            hph.Content = string.Concat(App.Configuration.ResourceStrings.Get(-103228501), hpa.Text, App.Configuration.ResourceStrings.Get(-103268201));
                            hpk.Content = string.Concat(App.Configuration.ResourceStrings.Get(-103268193), hpa.Text, App.Configuration.ResourceStrings.Get(-103228487));
                            hpx.Content = string.Concat(App.Configuration.ResourceStrings.Get(-103266647), GetFlowUnits((CITACDATA)hcu), App.Configuration.ResourceStrings.Get(-103268201));

                            hqa.Content = hpx.Content;
                            ShowUnitText((CITACDATA)hcu);
                        }
                        if (hcu is IMPVYSTUPDATA && hpa.Text != string.Empty)
                        {
                            ((VELICINAJEDNDESETINYDATA)hcu).Jednotky = hpa.Text;
                            hph.Content = string.Concat(App.Configuration.ResourceStrings.Get(-103228501), hpa.Text, App.Configuration.ResourceStrings.Get(-103268201));
                            hpk.Content = string.Concat(App.Configuration.ResourceStrings.Get(-103268193), hpa.Text, App.Configuration.ResourceStrings.Get(-103228487));
                            hcc.PrepisDoOdvozeneVeliciny(hcu, true);
                        }
                        if (hcu is PRUTOKDATA && hpa.Text != string.Empty)
                        {
                            ((VELICINAJEDNDESETINYDATA)hcu).Jednotky = hpa.Text;
                            hcc.PrepisDoOdvozeneVeliciny(hcu, true);
                        }
                    }

                    if (sender == hpf && hpf.Text != string.Empty && !hcb.ValidateInput(hpf, ConfigTables.ColumnType.Double).isSuccess)
                    {
                        ((CITACDIGITYDATA)hcu).DigitZakladni = (double)hcb.ValidateInput(hpf, ConfigTables.ColumnType.Double).payload;

                        double inverse = 1d / (double)hcb.ValidateInput(hpf, ConfigTables.ColumnType.Double).payload;
                        hpi.Text = inverse.ToString();
                        ApplyDigitBaseToSiblings((double)hcb.ValidateInput(hpf, ConfigTables.ColumnType.Double).payload);
                    }

                    if (sender == hpi && hpi.Text != string.Empty && !hcb.ValidateInput(hpi, ConfigTables.ColumnType.Double).isSuccess)
                    {
                        ((CITACDIGITYDATA)hcu).DigitZakladni = 1d / (double)hcb.ValidateInput(hpi, ConfigTables.ColumnType.Double).payload;
                        double baseDigit = 1d / (double)hcb.ValidateInput(hpi, ConfigTables.ColumnType.Double).payload;
                        hpf.Text = baseDigit.ToString();
                        ApplyDigitBaseToSiblings((double)hcb.ValidateInput(hpf, ConfigTables.ColumnType.Double).payload);
                    }

                    if (sender == hpm && !hcb.ValidateInput(hpm, ConfigTables.ColumnType.Float).isSuccess && hpm.Text != string.Empty && hcu is PRUTOKDATA)
                    {
                        ((VELICINADIGITYFLOATDATA)hcu).DigitZakladni = (float)hcb.ValidateInput(hpm, ConfigTables.ColumnType.Float).payload;
                    }

                    if (sender == hpq && hpq.Text != string.Empty)
                    {
                        ((CITACDATA)hcu).VyrobniCisloPlynomeru = hpq.Text;
                    }

                    if (sender == hpw && hpw.Text != string.Empty && !hcb.ValidateInput(hpw, ConfigTables.ColumnType.Float).isSuccess)
                    {
                        ((CITACDATA)hcu).MaxPrutok = (float)hcb.ValidateInput(hpw, ConfigTables.ColumnType.Float).payload;
                    }

                    if (sender == hpz && hpz.Text != string.Empty && !hcb.ValidateInput(hpz, ConfigTables.ColumnType.Float).isSuccess)
                    {
                        ((CITACDATA)hcu).MinPrutok = (float)hcb.ValidateInput(hpz, ConfigTables.ColumnType.Float).payload;
                    }

                    if (sender == hqc && hqc.Text != string.Empty && !hcb.ValidateInput(hqc, ConfigTables.ColumnType.UShort).isSuccess)
                    {
                        ((CITACDATA)hcu).CasRozbehDobeh = (ushort)hcb.ValidateInput(hqc, ConfigTables.ColumnType.UShort).payload;
                    }

                    if (sender == hvw && hvw.Text != string.Empty && !hcb.ValidateInput(hvw, ConfigTables.ColumnType.Double).isSuccess)
                    {
                        UNIT pressureUnit;
                        OBJEKTCISLODATA pressureSource;

                        if (((ComboBoxItem)hvv.SelectedItem).Tag != null)
                        {
                            pressureUnit = ((ANALOGDATA)((ComboBoxItem)hvv.SelectedItem).Tag).TypJednotky;
                            pressureSource = (ANALOGDATA)((ComboBoxItem)hvv.SelectedItem).Tag;
                        }
                        else
                        {
                            pressureUnit = hcc.SystemData.TypTlakDefaultJednotka;
                            pressureSource = null;
                        }

                        double pressure = ((double)hcb.ValidateInput(hvw, ConfigTables.ColumnType.Double).payload - Constants.OffsetJednotek[pressureUnit]) / Constants.DigitJednotek[pressureUnit];

                        string pressureText = pressure.ToString();
                        ((KOEFPREPDATA)hcu).AdresaDatTlaku.Update(pressureSource);
                        ((KOEFPREPDATA)hcu).NahradniTlak = Convert.ToSingle(pressureText);
                    }

                    if (sender == hvz && hvz.Text != string.Empty && !hcb.ValidateInput(hvz, ConfigTables.ColumnType.Double).isSuccess)
                    {
                        UNIT tempUnit;
                        OBJEKTCISLODATA tempSource;
                        if (((ComboBoxItem)hvy.SelectedItem).Tag != null)
                        {
                            tempUnit = ((ANALOGDATA)((ComboBoxItem)hvy.SelectedItem).Tag).TypJednotky;
                            tempSource = (ANALOGDATA)((ComboBoxItem)hvy.SelectedItem).Tag;
                        }
                        else
                        {
                            tempUnit = hcc.SystemData.TypTeplotaDefaultJednotka;
                            tempSource = null;
                        }

                        double temperature = ((double)hcb.ValidateInput(hvz, ConfigTables.ColumnType.Double).payload - Constants.OffsetJednotek[tempUnit]) / Constants.DigitJednotek[tempUnit];
                        string temperatureText = temperature.ToString();
                        ((KOEFPREPDATA)hcu).AdresaDatTeploty.Update(tempSource);
                        ((KOEFPREPDATA)hcu).NahradniTeplota = Convert.ToSingle(temperatureText);
                    }

                    if (sender == hwc && hwc.Text != string.Empty && !hcb.ValidateInput(hwc, ConfigTables.ColumnType.Float).isSuccess)
                    {
                        ((KOEFPREPDATA)hcu).NahradniKompresibilita = (float)hcb.ValidateInput(hwc, ConfigTables.ColumnType.Float).payload;
                    }

                    if (sender == icy)
                    {
                        ((MODEMDATA)hcu).PIN = icy.Text;
                    }
                    if (sender == idc)
                    {
                        ((MODEMDATA)hcu).Heslo = idc.Text;
                    }
                    if (sender == ida)
                    {
                        ((MODEMDATA)hcu).UzivatelskeJmeno = ida.Text;
                    }

                    if (sender == InitTextBox)
                    {

                        if (RawInitCheckBox.IsChecked == true)
                        {
                            ((MODEMDATA)hcu).SpecialInicializace = InitTextBox.Text;
                        }
                        else
                        {
                            ((MODEMDATA)hcu).SpecialInicializace = string.Concat(InitParts.Prefix, InitTextBox.Text, InitParts.Suffix);
                        }

                        ParseInitString(((MODEMDATA)hcu).SpecialInicializace, ref InitParts.Prefix, ref InitParts.Command, ref InitParts.Suffix);
                    }

                    if (sender == ModemInitBox)
                    {
                        ((MODEMDATA)hcu).ModemInicializace = ModemInitBox.Text;
                    }
                    if (sender == idp)
                    {
                        ((MODEMDATA)hcu).ModemVytoceni = idp.Text;
                    }
                    if (sender == idl)
                    {
                        ((MODEMDATA)hcu).ModemZaveseni = idl.Text;
                    }
                    if (sender == idn)
                    {
                        ((MODEMDATA)hcu).ModemPrikazovyRezim = idn.Text;
                    }
                    if (sender == iek)
                    {
                        ((MODEMDATA)hcu).ModemCisloSIM = iek.Text;
                    }
                    if (sender == icw)
                    {
                        ((MODEMDATA)hcu).CislaSMS = icw.Text;
                    }

                    if (sender == ico && !hcb.ValidateInput(ico, ConfigTables.ColumnType.String).isSuccess)
                    {
                        ((MODEMDATA)hcu).IPAdresaAlarm = ico.Text;
                        ((MODEMDATA)hcu).SWPortAlarm = ElgasConvert.ParsePort(ico.Text);
                    }
                    if (sender == idt && !hcb.ValidateInput(idt, ConfigTables.ColumnType.String).isSuccess)
                    {
                        ((MODEMDATA)hcu).IPAdresaRegistrace = idt.Text;
                        ((MODEMDATA)hcu).SWPortRegistrace = ElgasConvert.ParsePort(idt.Text);
                    }
                    if (sender == igp && !hcb.ValidateInput(igp, ConfigTables.ColumnType.String).isSuccess)
                    {
                        ((DAESUNGKLIENTDATA)hcu).IPAdresaQDT = igp.Text;
                        ((DAESUNGKLIENTDATA)hcu).IPPortQDT = ElgasConvert.ParsePort(igp.Text);
                    }
                    if (sender == igr && !hcb.ValidateInput(igr, ConfigTables.ColumnType.String).isSuccess)
                    {
                        ((DAESUNGKLIENTDATA)hcu).IPAdresaBS = igr.Text;
                        ((DAESUNGKLIENTDATA)hcu).IPPortBS = ElgasConvert.ParsePort(igr.Text);
                    }
                    if (sender == igt && !hcb.ValidateInput(igt, ConfigTables.ColumnType.String).isSuccess)
                    {
                        ((DAESUNGKLIENTDATA)hcu).IPAdresaLWM2M = igt.Text;
                        ((DAESUNGKLIENTDATA)hcu).IPPortLWM2M = ElgasConvert.ParsePort(igt.Text);
                    }

                    if (sender == ieb && !hcb.ValidateInput(ieb, ConfigTables.ColumnType.String).isSuccess)
                    {
                        ((MODEMDATA)hcu).IPAdresaPing = ieb.Text;
                    }
                    if (sender == icq && !hcb.ValidateInput(icq, ConfigTables.ColumnType.UShort).isSuccess)
                    {
                        ((MODEMDATA)hcu).ListeningPort = (ushort)hcb.ValidateInput(icq, ConfigTables.ColumnType.UShort).payload;
                    }
                    if (sender == ieo && !hcb.ValidateInput(ieo, ConfigTables.ColumnType.UInt).isSuccess)
                    {
                        ((MODEMDATA)hcu).PLMN = (uint)hcb.ValidateInput(ieo, ConfigTables.ColumnType.UInt).payload;
                    }
                    if (sender == CodeBox5F && !hcb.ValidateInput(CodeBox5F, ConfigTables.ColumnType.UShort).isSuccess)
                    {
                        ((MODEMDATA)hcu).EARFCN = (ushort)hcb.ValidateInput(CodeBox5F, ConfigTables.ColumnType.UShort).payload;
                    }
                    if (sender == CodeBox3F && !hcb.ValidateInput(CodeBox3F, ConfigTables.ColumnType.Byte).isSuccess)
                    {
                        ((MODEMDATA)hcu).band = (byte)hcb.ValidateInput(CodeBox3F, ConfigTables.ColumnType.Byte).payload;
                    }

                    if (sender == huw && !hcb.ValidateInput(huw, ConfigTables.ColumnType.Float).isSuccess)
                    {

                        hcc.SystemData.BarometrickyTlak = Convert.ToSingle(((float)hcb.ValidateInput(huw, ConfigTables.ColumnType.Float).payload - Constants.OffsetJednotek[hcc.SystemData.TypTlakDefaultJednotka]) / Constants.DigitJednotek[hcc.SystemData.TypTlakDefaultJednotka]);
                    }
                    if (sender == huz && !hcb.ValidateInput(huz, ConfigTables.ColumnType.Float).isSuccess)
                    {

                        hcc.SystemData.Vyska = Convert.ToSingle(((float)hcb.ValidateInput(huz, ConfigTables.ColumnType.Float).payload - Constants.OffsetJednotek[hcc.SystemData.TypVyskaDefaultJednotka]) / Constants.DigitJednotek[hcc.SystemData.TypVyskaDefaultJednotka]);
                    }
                    if (sender == hvm && !hcb.ValidateInput(hvm, ConfigTables.ColumnType.Float).isSuccess)
                    {

                        hcc.SystemData.SpalneTeplo = Convert.ToSingle(((float)hcb.ValidateInput(hvm, ConfigTables.ColumnType.Float).payload - Constants.OffsetJednotek[hcc.SystemData.TypSpalneTeploDefaultJednotka]) / Constants.DigitJednotek[hcc.SystemData.TypSpalneTeploDefaultJednotka]);
                    }
                    if (sender == hve && !hcb.ValidateInput(hve, ConfigTables.ColumnType.Float).isSuccess)
                    {

                        hcc.SystemData.Hutnota = Convert.ToSingle((float)hcb.ValidateInput(hve, ConfigTables.ColumnType.Float).payload);
                    }

                    if (sender == hrl && !hcb.ValidateInput(hrl, ConfigTables.ColumnType.Float).isSuccess)
                    {
                        hcc.SystemData.C1H4 = (float)hcb.ValidateInput(hrl, ConfigTables.ColumnType.Float).payload;
                        UpdateSummary();
                    }
                    if (sender == hro && !hcb.ValidateInput(hro, ConfigTables.ColumnType.Float).isSuccess)
                    {
                        hcc.SystemData.N2_H2 = (float)hcb.ValidateInput(hro, ConfigTables.ColumnType.Float).payload;
                        UpdateSummary();
                    }
                    if (sender == hrr && !hcb.ValidateInput(hrr, ConfigTables.ColumnType.Float).isSuccess)
                    {
                        hcc.SystemData.CO2 = (float)hcb.ValidateInput(hrr, ConfigTables.ColumnType.Float).payload;
                        UpdateSummary();
                    }
                    if (sender == hru && !hcb.ValidateInput(hru, ConfigTables.ColumnType.Float).isSuccess)
                    {
                        hcc.SystemData.C2H6 = (float)hcb.ValidateInput(hru, ConfigTables.ColumnType.Float).payload;
                        UpdateSummary();
                    }
                    if (sender == hrx && !hcb.ValidateInput(hrx, ConfigTables.ColumnType.Float).isSuccess)
                    {
                        hcc.SystemData.C3H8 = (float)hcb.ValidateInput(hrx, ConfigTables.ColumnType.Float).payload;
                        UpdateSummary();
                    }
                    if (sender == hsa && !hcb.ValidateInput(hsa, ConfigTables.ColumnType.Float).isSuccess)
                    {
                        hcc.SystemData.H2O = (float)hcb.ValidateInput(hsa, ConfigTables.ColumnType.Float).payload;
                        UpdateSummary();
                    }
                    if (sender == hsd && !hcb.ValidateInput(hsd, ConfigTables.ColumnType.Float).isSuccess)
                    {
                        hcc.SystemData.H2S = (float)hcb.ValidateInput(hsd, ConfigTables.ColumnType.Float).payload;
                        UpdateSummary();
                    }
                    if (sender == hsg && !hcb.ValidateInput(hsg, ConfigTables.ColumnType.Float).isSuccess)
                    {
                        hcc.SystemData.H2 = (float)hcb.ValidateInput(hsg, ConfigTables.ColumnType.Float).payload;
                        UpdateSummary();
                    }
                    if (sender == hsj && !hcb.ValidateInput(hsj, ConfigTables.ColumnType.Float).isSuccess)
                    {
                        hcc.SystemData.CO = (float)hcb.ValidateInput(hsj, ConfigTables.ColumnType.Float).payload;
                        UpdateSummary();
                    }
                    if (sender == hsm && !hcb.ValidateInput(hsm, ConfigTables.ColumnType.Float).isSuccess)
                    {
                        hcc.SystemData.O2 = (float)hcb.ValidateInput(hsm, ConfigTables.ColumnType.Float).payload;
                        UpdateSummary();
                    }
                    if (sender == hsp && !hcb.ValidateInput(hsp, ConfigTables.ColumnType.Float).isSuccess)
                    {
                        hcc.SystemData.iC4H10 = (float)hcb.ValidateInput(hsp, ConfigTables.ColumnType.Float).payload;
                        UpdateSummary();
                    }
                    if (sender == hss && !hcb.ValidateInput(hss, ConfigTables.ColumnType.Float).isSuccess)
                    {
                        hcc.SystemData.nC4H10 = (float)hcb.ValidateInput(hss, ConfigTables.ColumnType.Float).payload;
                        UpdateSummary();
                    }
                    if (sender == hsv && !hcb.ValidateInput(hsv, ConfigTables.ColumnType.Float).isSuccess)
                    {
                        hcc.SystemData.iC5H12 = (float)hcb.ValidateInput(hsv, ConfigTables.ColumnType.Float).payload;
                        UpdateSummary();
                    }
                    if (sender == hsy && !hcb.ValidateInput(hsy, ConfigTables.ColumnType.Float).isSuccess)
                    {
                        hcc.SystemData.nC5H12 = (float)hcb.ValidateInput(hsy, ConfigTables.ColumnType.Float).payload;
                        UpdateSummary();
                    }
                    if (sender == htb && !hcb.ValidateInput(htb, ConfigTables.ColumnType.Float).isSuccess)
                    {
                        hcc.SystemData.C6H14 = (float)hcb.ValidateInput(htb, ConfigTables.ColumnType.Float).payload;
                        UpdateSummary();
                    }
                    if (sender == hte && !hcb.ValidateInput(hte, ConfigTables.ColumnType.Float).isSuccess)
                    {
                        hcc.SystemData.C7H16 = (float)hcb.ValidateInput(hte, ConfigTables.ColumnType.Float).payload;
                        UpdateSummary();
                    }
                    if (sender == hth && !hcb.ValidateInput(hth, ConfigTables.ColumnType.Float).isSuccess)
                    {
                        hcc.SystemData.C8H18 = (float)hcb.ValidateInput(hth, ConfigTables.ColumnType.Float).payload;
                        UpdateSummary();
                    }
                    if (sender == htk && !hcb.ValidateInput(htk, ConfigTables.ColumnType.Float).isSuccess)
                    {
                        hcc.SystemData.C9H20 = (float)hcb.ValidateInput(htk, ConfigTables.ColumnType.Float).payload;
                        UpdateSummary();
                    }
                    if (sender == htn && !hcb.ValidateInput(htn, ConfigTables.ColumnType.Float).isSuccess)
                    {
                        hcc.SystemData.C10H22 = (float)hcb.ValidateInput(htn, ConfigTables.ColumnType.Float).payload;
                        UpdateSummary();
                    }
                    if (sender == htq && !hcb.ValidateInput(htq, ConfigTables.ColumnType.Float).isSuccess)
                    {
                        hcc.SystemData.He = (float)hcb.ValidateInput(htq, ConfigTables.ColumnType.Float).payload;
                        UpdateSummary();
                    }
                    if (sender == htt && !hcb.ValidateInput(htt, ConfigTables.ColumnType.Float).isSuccess)
                    {
                        hcc.SystemData.Ar = (float)hcb.ValidateInput(htt, ConfigTables.ColumnType.Float).payload;
                        UpdateSummary();
                    }

                    if (sender == ValueBox15AH && !hcb.ValidateInput(ValueBox15AH, ConfigTables.ColumnType.Float).isSuccess)
                    {
                        hcc.SystemData.VztaznaTeplota1 = (float)hcb.ValidateInput(ValueBox15AH, ConfigTables.ColumnType.Float).payload;
                    }
                    if (sender == ValueBox15AI && !hcb.ValidateInput(ValueBox15AI, ConfigTables.ColumnType.Float).isSuccess)
                    {
                        hcc.SystemData.VztaznaTeplota2 = (float)hcb.ValidateInput(ValueBox15AI, ConfigTables.ColumnType.Float).payload;
                    }

                    if (sender == hxk && hxk.Text != string.Empty)
                    {
                        hcc.SystemData.NazevStanice = hxk.Text;

                        hcc.SystemData.NazevStanice = hcc.SystemData.NazevStaniceJakoCesta;
                        hxk.Text = hcc.SystemData.NazevStanice;
                    }

                    if (sender == ibc && ibc.Text != string.Empty && !hcb.ValidateInput(ibc, ConfigTables.ColumnType.Float).isSuccess)
                    {

                        UpdatePreview();
                        ((SETPOINTDATA)hcu).Hodnota = (float)hcb.ValidateInput(ibc, ConfigTables.ColumnType.Float).payload;
                    }
                    if (sender == ibe && ibe.Text != string.Empty && !hcb.ValidateInput(ibe, ConfigTables.ColumnType.Float).isSuccess)
                    {
                        ((SETPOINTDATA)hcu).CasTrvani = Convert.ToByte((float)hcb.ValidateInput(ibe, ConfigTables.ColumnType.Float).payload);
                    }

                    if ((sender == ibj || sender == ibl)
                        && ibj.Text != string.Empty && !hcb.ValidateInput(ibj, ConfigTables.ColumnType.Double).isSuccess
                        && hcb.ValidateInput(ibj, ConfigTables.ColumnType.Double).payload != null && hcb.ValidateInput(ibl, ConfigTables.ColumnType.Double).payload != null)
                    {
                        equationData.MatVyraz = BuildScaleText(ScaleFormatBox, (double)hcb.ValidateInput(ibj, ConfigTables.ColumnType.Double).payload, (double)hcb.ValidateInput(ibl, ConfigTables.ColumnType.Double).payload);
                    }

                    if (sender == ibl
                        && ibl.Text != string.Empty && !hcb.ValidateInput(ibl, ConfigTables.ColumnType.Double).isSuccess
                        && hcb.ValidateInput(ibj, ConfigTables.ColumnType.Double).payload != null && hcb.ValidateInput(ibl, ConfigTables.ColumnType.Double).payload != null)
                    {
                        equationData.MatVyraz = BuildScaleText(ScaleFormatBox, (double)hcb.ValidateInput(ibj, ConfigTables.ColumnType.Double).payload, (double)hcb.ValidateInput(ibl, ConfigTables.ColumnType.Double).payload);
                    }

                    if (sender == CodeBox4 && CodeBox4.Text != string.Empty && !hcb.ValidateInput(CodeBox4, ConfigTables.ColumnType.SByte).isSuccess)
                    {

                        hcc.SystemData.PosunGMT = (sbyte)hcb.ValidateInput(CodeBox4, ConfigTables.ColumnType.SByte).payload;
                    }

                    if (sender == hqw && hqw.Text != string.Empty && !hcb.ValidateInput(hqw, ConfigTables.ColumnType.Float).isSuccess)
                    {

                        hcc.SystemData.VztaznyTlak = Convert.ToSingle(((float)hcb.ValidateInput(hqw, ConfigTables.ColumnType.Float).payload - Constants.OffsetJednotek[hcc.SystemData.TypTlakDefaultJednotka]) / Constants.DigitJednotek[hcc.SystemData.TypTlakDefaultJednotka]);
                    }
                    if (sender == hra && hra.Text != string.Empty && !hcb.ValidateInput(hra, ConfigTables.ColumnType.Float).isSuccess)
                    {
                        hcc.SystemData.VztaznaTeplota = Convert.ToSingle(((float)hcb.ValidateInput(hra, ConfigTables.ColumnType.Float).payload - Constants.OffsetJednotek[hcc.SystemData.TypTeplotaDefaultJednotka]) / Constants.DigitJednotek[hcc.SystemData.TypTeplotaDefaultJednotka]);
                    }
                    if (sender == hre && hre.Text != string.Empty && !hcb.ValidateInput(hre, ConfigTables.ColumnType.Float).isSuccess)
                    {
                        hcc.SystemData.MinMezTeploty = Convert.ToSingle(((float)hcb.ValidateInput(hre, ConfigTables.ColumnType.Float).payload - Constants.OffsetJednotek[hcc.SystemData.TypTeplotaDefaultJednotka]) / Constants.DigitJednotek[hcc.SystemData.TypTeplotaDefaultJednotka]);
                    }

                    if (sender == hxb && hxb.Text != string.Empty && !hcb.ValidateInput(hxb, ConfigTables.ColumnType.Byte).isSuccess)
                    {

                        if (((IMPVYSTUPDATA)hcu).Bit_KratkyPuls)
                        {
                            if (Convert.ToByte(hcb.ValidateInput(hxb, ConfigTables.ColumnType.Byte).payload) > 100)
                            {
                                hcb.ShowStatusMessage(string.Concat(CommonCore.Properties.Resources.sMax, App.Configuration.ResourceStrings.Get(-103268089), CommonCore.Properties.Resources.sHodnota, App.Configuration.ResourceStrings.Get(-103227705)));

                                hxb.Text = App.Configuration.ResourceStrings.Get(-103227693);
                            }
                            ((IMPVYSTUPDATA)hcu).CasSepnuti = Convert.ToByte((byte)hcb.ValidateInput(hxb, ConfigTables.ColumnType.Byte).payload * 2);
                        }
                        else
                        {
                            ((IMPVYSTUPDATA)hcu).CasSepnuti = (byte)hcb.ValidateInput(hxb, ConfigTables.ColumnType.Byte).payload;
                        }
                    }

                    if (sender == hxf && hxf.Text != string.Empty && !hcb.ValidateInput(hxf, ConfigTables.ColumnType.Byte).isSuccess)
                    {
                        ((IMPVYSTUPDATA)hcu).CasRozepnuti = (byte)hcb.ValidateInput(hxf, ConfigTables.ColumnType.Byte).payload;
                    }

                    if (sender == hoh && hoh.Text != string.Empty && !hcb.ValidateInput(hoh, ConfigTables.ColumnType.UShort).isSuccess)
                    {
                        ((VELICINADATA)hcu).IDVDatabazi = (ushort)hcb.ValidateInput(hoh, ConfigTables.ColumnType.UShort).payload;
                        RefreshSelectedDetails();
                    }

                    if (sender == hyh && hyh.Text != string.Empty && !hcb.ValidateInput(hyh, ConfigTables.ColumnType.UShort).isSuccess)
                    {
                        hcc.SystemData.Adresa1 = (ushort)hcb.ValidateInput(hyh, ConfigTables.ColumnType.UShort).payload;
                        iwl(hcu);
                    }
                    if (sender == hyj && hyj.Text != string.Empty && !hcb.ValidateInput(hyj, ConfigTables.ColumnType.Byte).isSuccess)
                    {
                        hcc.SystemData.Adresa2 = (byte)hcb.ValidateInput(hyj, ConfigTables.ColumnType.Byte).payload;
                        iwl(hcu);
                    }

                    if (sender == ijd && ijd.Text != string.Empty && !hcb.ValidateInput(ijd, ConfigTables.ColumnType.UShort).isSuccess)
                    {
                        ((ELCOR2DATA)hcu).Adresa1 = (ushort)hcb.ValidateInput(ijd, ConfigTables.ColumnType.UShort).payload;
                    }

                    if (sender == ije && ije.Text != string.Empty && !hcb.ValidateInput(ije, ConfigTables.ColumnType.Byte).isSuccess)
                    {
                        ((DISPLAYDATA)(ELCOR2DATA)hcu).Adresa = (byte)hcb.ValidateInput(ije, ConfigTables.ColumnType.Byte).payload;
                    }
                    if (sender == PasswordBox)
                    {
                        ((ELCOR2DATA)hcu).Heslo = PasswordBox.Text;
                    }

                    if (sender == ValueBox687 && ValueBox687.Text != string.Empty)
                    {

                        equationData.MatVyraz = ValueBox687.Text;
                        RefreshSelectedDetails();
                    }

                    if (sender == hwv && hwv.Text != string.Empty && !hcb.ValidateInput(hwv, ConfigTables.ColumnType.Byte).isSuccess)
                    {
                        ((VELICINABINDATA)hcu).CasTrvani = (byte)hcb.ValidateInput(hwv, ConfigTables.ColumnType.Byte).payload;
                    }

                    if (sender == idw && idw.Text != string.Empty && !hcb.ValidateInput(idw, ConfigTables.ColumnType.UShort).isSuccess)
                    {
                        ((MODEMDATA)hcu).TimeoutOpakovaniAlarmu = (ushort)hcb.ValidateInput(idw, ConfigTables.ColumnType.UShort).payload;
                    }
                    if (sender == idy && idy.Text != string.Empty && !hcb.ValidateInput(idy, ConfigTables.ColumnType.Byte).isSuccess)
                    {
                        ((MODEMDATA)hcu).PocetOpakovaniAlarmu = (byte)hcb.ValidateInput(idy, ConfigTables.ColumnType.Byte).payload;
                    }
                    if (sender == iea && iea.Text != string.Empty && !hcb.ValidateInput(iea, ConfigTables.ColumnType.UShort).isSuccess)
                    {
                        ((MODEMDATA)hcu).PeriodaPing = (ushort)hcb.ValidateInput(iea, ConfigTables.ColumnType.UShort).payload;
                    }

                    if (sender == htx && htx.Text != string.Empty && !hcb.ValidateInput(htx, ConfigTables.ColumnType.Float).isSuccess)
                    {
                        ((ANALOGDATA)hcu).MinMericiRozsah = (float)hcb.ValidateInput(htx, ConfigTables.ColumnType.Float).payload;
                    }
                    if (sender == hty && hty.Text != string.Empty && !hcb.ValidateInput(hty, ConfigTables.ColumnType.Float).isSuccess)
                    {
                        ((ANALOGDATA)hcu).MaxMericiRozsah = (float)hcb.ValidateInput(hty, ConfigTables.ColumnType.Float).payload;
                    }

                    if (sender == ify)
                    {
                        if (hcu is FTPKLIENTDATA && !hcb.ValidateInput(ify, ConfigTables.ColumnType.String).isSuccess)
                        {
                            ((FTPKLIENTDATA)hcu).IPAdresa = ify.Text;
                            ((FTPKLIENTDATA)hcu).IPPort = ElgasConvert.ParsePort(ify.Text);
                        }
                        if (hcu is HTTPKLIENTDATA && !hcb.ValidateInput(ify, ConfigTables.ColumnType.String).isSuccess)
                        {
                            ((HTTPKLIENTDATA)hcu).IPAdresa = ify.Text;
                            ((HTTPKLIENTDATA)hcu).IPPort = ElgasConvert.ParsePort(ify.Text);
                        }
                        if (hcu is DAESUNGKLIENTDATA && !hcb.ValidateInput(ify, ConfigTables.ColumnType.String).isSuccess)
                        {
                            ((DAESUNGKLIENTDATA)hcu).IPAdresa = ify.Text;
                            ((DAESUNGKLIENTDATA)hcu).IPPort = ElgasConvert.ParsePort(ify.Text);
                        }
                    }

                    if (sender == iga && iga.Text != string.Empty)
                    {
                        if (hcu is FTPKLIENTDATA)
                        {
                            ((FTPKLIENTDATA)hcu).UzivatelskeJmeno = iga.Text;
                        }
                        if (hcu is HTTPKLIENTDATA)
                        {
                            ((HTTPKLIENTDATA)hcu).UzivatelskeJmeno = iga.Text;
                        }
                    }

                    if (sender == igc && igc.Text != string.Empty)
                    {
                        if (hcu is FTPKLIENTDATA)
                        {
                            ((FTPKLIENTDATA)hcu).UzivatelskeHeslo = igc.Text;
                        }
                        if (hcu is HTTPKLIENTDATA)
                        {
                            ((HTTPKLIENTDATA)hcu).UzivatelskeHeslo = igc.Text;
                        }
                    }

                    if (sender == ige)
                    {
                        if (ige.Text != string.Empty)
                        {
                            if (hcu is FTPKLIENTDATA)
                            {
                                ((FTPKLIENTDATA)hcu).Cesta = ige.Text;
                            }
                            if (hcu is HTTPKLIENTDATA)
                            {
                                ((HTTPKLIENTDATA)hcu).UzivatelskaAplikace = ige.Text;
                            }
                        }
                        ValidateNameField();
                    }

                    if (sender == igg && igg.Text != string.Empty)
                    {
                        ((FTPKLIENTDATA)hcu).NazevSouboru = igg.Text;
                    }

                    if (sender == igv && igv.Text != string.Empty)
                    {
                        ((DAESUNGKLIENTDATA)hcu).LGUSerial = igv.Text;
                    }

                    if (sender == iid && iid.Text != string.Empty)
                    {
                        ((SYNCHRCASUDATA)hcu).TelefonniCislo = iid.Text;
                    }
                    if (sender == ihz && ihz.Text != string.Empty)
                    {
                        ((SYNCHRCASUDATA)hcu).IPAdresa1 = ihz.Text;
                    }
                    if (sender == iib && iib.Text != string.Empty)
                    {
                        ((SYNCHRCASUDATA)hcu).IPAdresa2 = iib.Text;
                    }

                    if (sender == ijb && ijb.Text != string.Empty && !hcb.ValidateInput(ijb, ConfigTables.ColumnType.Byte).isSuccess)
                    {
                        ((PRISTROJMODBUSDATA)hcu).Timeout = (byte)hcb.ValidateInput(ijb, ConfigTables.ColumnType.Byte).payload;
                    }

                    if (sender == Codeword1Box)
                    {
                        if (Codeword1Box.Text != string.Empty)
                        {
                            if (!hcb.ValidateInput(Codeword1Box, ConfigTables.ColumnType.String).isSuccess)
                            {
                                ((DSFGKLIENTDATA)hcu).Codeword1 = hcb.ValidateInput(Codeword1Box, ConfigTables.ColumnType.String).payload.ToString();
                            }
                        }
                        else
                        {
                            ((DSFGKLIENTDATA)hcu).Codeword1 = string.Empty;
                        }
                    }

                    if (sender == Codeword2Box)
                    {
                        if (Codeword2Box.Text != string.Empty)
                        {
                            if (!hcb.ValidateInput(Codeword2Box, ConfigTables.ColumnType.String).isSuccess)
                            {
                                ((DSFGKLIENTDATA)hcu).Codeword2 = hcb.ValidateInput(Codeword2Box, ConfigTables.ColumnType.String).payload.ToString();
                            }
                        }
                        else
                        {
                            ((DSFGKLIENTDATA)hcu).Codeword2 = string.Empty;
                        }
                    }

                    if (sender == iif && !hcb.ValidateInput(iif, ConfigTables.ColumnType.Char).isSuccess)
                    {
                        ((DSFGKLIENTDATA)hcu).instE_addresses[1] = (char)hcb.ValidateInput(iif, ConfigTables.ColumnType.Char).payload;
                    }
                    if (sender == FlagBox2 && !hcb.ValidateInput(FlagBox2, ConfigTables.ColumnType.Char).isSuccess)
                    {
                        ((DSFGKLIENTDATA)hcu).instE_addresses[0] = (char)hcb.ValidateInput(FlagBox2, ConfigTables.ColumnType.Char).payload;
                    }
                    if (sender == FlagBox3 && !hcb.ValidateInput(FlagBox3, ConfigTables.ColumnType.Char).isSuccess)
                    {
                        ((DSFGKLIENTDATA)hcu).instE_addresses[2] = (char)hcb.ValidateInput(FlagBox3, ConfigTables.ColumnType.Char).payload;
                    }
                    if (sender == FlagBox4 && !hcb.ValidateInput(FlagBox4, ConfigTables.ColumnType.Char).isSuccess)
                    {
                        ((DSFGKLIENTDATA)hcu).instE_addresses[3] = (char)hcb.ValidateInput(FlagBox4, ConfigTables.ColumnType.Char).payload;
                    }

                    if (sender == iig)
                    {
                        ((DSFGKLIENTDATA)hcu).ZentraleID[1] = iig.Text;
                    }
                    if (sender == CentralId2Box)
                    {
                        ((DSFGKLIENTDATA)hcu).ZentraleID[0] = CentralId2Box.Text;
                    }
                    if (sender == CentralId3Box)
                    {
                        ((DSFGKLIENTDATA)hcu).ZentraleID[2] = CentralId3Box.Text;
                    }
                    if (sender == CentralId4Box)
                    {
                        ((DSFGKLIENTDATA)hcu).ZentraleID[3] = CentralId4Box.Text;
                    }
                    if (sender == BusIdBox)
                    {
                        ((DSFGKLIENTDATA)hcu).busIdentification = BusIdBox.Text;
                    }
                    if (sender == ArchGroupNameBox)
                    {
                        ((DSFGKLIENTDATA)hcu).archGroupNames[0] = ArchGroupNameBox.Text;
                    }
                    if (sender == ArchGroupName2Box)
                    {
                        ((DSFGKLIENTDATA)hcu).archGroupNames[1] = ArchGroupName2Box.Text;
                    }

                    // Hex gives a uint; the box takes four hex digits (Code2Box two), so the
                    // narrowing keeps every digit typed.
                    if (sender == Code4Box1 && !hcb.ValidateInput(Code4Box1, ConfigTables.ColumnType.Hex).isSuccess)
                    {
                        ((DSFGKLIENTDATA)hcu).CRC_seed = (ushort)(uint)hcb.ValidateInput(Code4Box1, ConfigTables.ColumnType.Hex).payload;
                    }
                    if (sender == Code4Box2 && !hcb.ValidateInput(Code4Box2, ConfigTables.ColumnType.UShort).isSuccess)
                    {
                        ((DSFGKLIENTDATA)hcu).GPRS_maxPaketSize = (ushort)hcb.ValidateInput(Code4Box2, ConfigTables.ColumnType.UShort).payload;
                    }

                    if (sender == CodeBox5G && !hcb.ValidateInput(CodeBox5G, ConfigTables.ColumnType.UShort).isSuccess)
                    {
                        ((DLMSSERVERDATA)hcu).pushSetupData[authLevel].startDelay = (ushort)hcb.ValidateInput(CodeBox5G, ConfigTables.ColumnType.UShort).payload;
                    }
                    if (sender == CodeBox5H && !hcb.ValidateInput(CodeBox5H, ConfigTables.ColumnType.UShort).isSuccess)
                    {
                        ((DLMSSERVERDATA)hcu).pushSetupData[authLevel].repetitionDelay = (ushort)hcb.ValidateInput(CodeBox5H, ConfigTables.ColumnType.UShort).payload;
                    }
                    if (sender == CodeBox3G && !hcb.ValidateInput(CodeBox3G, ConfigTables.ColumnType.Byte).isSuccess)
                    {
                        ((DLMSSERVERDATA)hcu).pushSetupData[authLevel].numberOfRetries = (byte)hcb.ValidateInput(CodeBox3G, ConfigTables.ColumnType.Byte).payload;
                    }

                    if (sender == Code2Box && !hcb.ValidateInput(Code2Box, ConfigTables.ColumnType.Hex).isSuccess)
                    {
                        ((DLMSSERVERDATA)hcu).IM_assocLockSetup.permission = (byte)(uint)hcb.ValidateInput(Code2Box, ConfigTables.ColumnType.Hex).payload;
                    }
                    if (sender == CodeBox10B && !hcb.ValidateInput(CodeBox10B, ConfigTables.ColumnType.UInt).isSuccess)
                    {
                        ((DLMSSERVERDATA)hcu).IM_assocLockSetup.preset_duration_s = (uint)hcb.ValidateInput(CodeBox10B, ConfigTables.ColumnType.UInt).payload;
                    }
                    if (sender == CodeBox5I && !hcb.ValidateInput(CodeBox5I, ConfigTables.ColumnType.UShort).isSuccess)
                    {
                        ((DLMSSERVERDATA)hcu).orphanedThreshold = (ushort)hcb.ValidateInput(CodeBox5I, ConfigTables.ColumnType.UShort).payload;
                    }
                    if (sender == CodeBox10C && !hcb.ValidateInput(CodeBox10C, ConfigTables.ColumnType.UInt).isSuccess)
                    {
                        ((DLMSSERVERDATA)hcu).frameCounterThresholds.high_threshold = (uint)hcb.ValidateInput(CodeBox10C, ConfigTables.ColumnType.UInt).payload;
                    }
                    if (sender == CodeBox3H && !hcb.ValidateInput(CodeBox3H, ConfigTables.ColumnType.Byte).isSuccess)
                    {
                        ((DLMSSERVERDATA)hcu).frameCounterThresholds.low_threshold = (byte)hcb.ValidateInput(CodeBox3H, ConfigTables.ColumnType.Byte).payload;
                    }

                    if (sender == Field21IBox)
                    {

                        VOLANIMAPADATA callMap = (VOLANIMAPADATA)hcc.FindObjectTypCislo(CallMapType, 0);
                        if (callMap != null)
                        {

                            for (int i = 0; i < callMap.MapaHodnot.Count; i++)
                            {
                                if (callMap.MapaHodnot[i].Bit_Profil != authLevel)
                                {
                                    continue;
                                }

                                switch (callMap.MapaHodnot[i].Bit_Kanal)
                                {
                                    case IpChannel:
                                    case IpChannelAlt:
                                        if (!hcb.ValidateInput(Field21IBox, ConfigTables.ColumnType.String).isSuccess)
                                        {
                                            callMap.MapaHodnot[i].KomunikacniKontakt = Field21IBox.Text;
                                        }
                                        break;
                                    case AddressChannel:
                                        if (!hcb.ValidateInput(Field21IBox, ConfigTables.ColumnType.String).isSuccess)
                                        {
                                            callMap.MapaHodnot[i].KomunikacniKontakt = Field21IBox.Text;
                                        }
                                        break;
                                    default:
                                        callMap.MapaHodnot[i].KomunikacniKontakt = Field21IBox.Text;

                                        break;
                                }
                            }
                        }
                        else
                        {

                            hcb.ShowStatusMessage(string.Concat(CommonCore.Properties.Resources.sMapaVolani, App.Configuration.ResourceStrings.Get(-103267667), CommonCore.Properties.Resources.sNenalezeno));
                        }
                    }

                    if (sender == ValueBox860 && ValueBox860.Text != string.Empty && !hcb.ValidateInput(ValueBox860, ConfigTables.ColumnType.UInt).isSuccess)
                    {
                        ((TIMERDATA)hcu).Preteceni = (uint)hcb.ValidateInput(ValueBox860, ConfigTables.ColumnType.UInt).payload;
                    }
                }

                if (((TextBox)sender).IsFocused)
                {
                    ApplyTextEdit(sender, false);
                }
            }
            catch (Exception ex)
            {

                hcb.ShowError(ex.Message);
            }

            if (sender == ige)
            {
                ValidateNameField();
            }
        }

        private const E.OEM_Version LabelOemVersion = (E.OEM_Version)4;

        internal void ApplyTextEdit(object sender, bool e)
        {
            if (sender == hol || sender == hoj || sender == hwr || sender == hwt)
            {

                hol.TextChanged -= new TextChangedEventHandler(iph);
                hoj.TextChanged -= new TextChangedEventHandler(iph);
                hwr.TextChanged -= new TextChangedEventHandler(iph);
                hwt.TextChanged -= new TextChangedEventHandler(iph);

                string vstup = ((TextBox)sender).Text;

                if (hcb.OemVersion == LabelOemVersion && vstup == string.Empty && !e)
                {
                    vstup = CommonCore.Properties.Resources.seditHintClearText;
                }
                if (sender == hoj)
                {
                    ((OBJEKTCISLODATA)hcu).Nazev = vstup;
                    if(vstup == CommonCore.Properties.Resources.seditHintClearText)
                    {
                        ActionButton202.Visibility = Visibility.Visible;
                    }
                }

                if (sender == hol)
                {
                    ((OBJEKTCISLODATA)hcu).Oznaceni = vstup;
                    if (vstup == CommonCore.Properties.Resources.seditHintClearText)
                    {
                        ActionButton205.Visibility = Visibility.Visible;
                    }
                }
                if (sender == hwr && hcu is VELICINABINDATA)
                {
                    ((VELICINABINDATA)hcu).TextProLog0 = vstup;
                    if (vstup == CommonCore.Properties.Resources.seditHintClearText)
                    {
                        ActionButton445.Visibility = Visibility.Visible;
                    }
                }
                if (sender == hwt && hcu is VELICINABINDATA)
                {
                    ((VELICINABINDATA)hcu).TextProLog1 = vstup;
                    if (vstup == CommonCore.Properties.Resources.seditHintClearText)
                    {
                        ActionButton448.Visibility = Visibility.Visible;
                    }
                }

                if (sender == hwr && hcu is SETPOINTDATA && binValue != null)
                {
                    binValue.TextProLog0 = vstup;
                    if (vstup == CommonCore.Properties.Resources.seditHintClearText)
                    {
                        ActionButton445.Visibility = Visibility.Visible;
                    }
                }
                if (sender == hwt && hcu is SETPOINTDATA && binValue != null)
                {
                    binValue.TextProLog1 = vstup;
                    if (vstup == CommonCore.Properties.Resources.seditHintClearText)
                    {
                        ActionButton448.Visibility = Visibility.Visible;
                    }
                }

                HideUnusedPanels();

                if (vstup != CommonCore.Properties.Resources.seditHintClearText)
                {
                    RefreshSelectedDetails();
                    iwn();
                }

                hol.TextChanged += new TextChangedEventHandler(iph);
                hoj.TextChanged += new TextChangedEventHandler(iph);
                hwr.TextChanged += new TextChangedEventHandler(iph);
                hwt.TextChanged += new TextChangedEventHandler(iph);
            }

            RefreshObjectView();
        }

        internal void HideUnusedPanels()
        {

            if (hcb.OemVersion != LabelOemVersion)
            {
                ActionButton202.Visibility = Visibility.Collapsed;
                ActionButton205.Visibility = Visibility.Collapsed;

                ActionButton445.Visibility = Visibility.Collapsed;
                ActionButton448.Visibility = Visibility.Collapsed;
            }
        }

        private void RefreshSelectedDetails()
        {
            if (hcu != null && hcu is OBJEKTCISLODATA)
            {

                string oznaceni = ((OBJEKTCISLODATA)hcu).Oznaceni;
                string nazev = ((OBJEKTCISLODATA)hcu).Nazev;

                hoj.Text = nazev;
                hol.Text = oznaceni;
                hnu.Header = nazev + CommonCore.Properties.Resources.seditHintClearText + oznaceni;

                if (hcw != null && hcw.SelectedItem != null)
                {
                    ((ListItemModel)hcw.SelectedItem).Name = nazev;
                    ((ListItemModel)hcw.SelectedItem).Mark = oznaceni;

                    ICollectionView dazacVIEW = CollectionViewSource.GetDefaultView(hcw.Items);
                    dazacVIEW.Refresh();
                }

                if (hcu.OwnerTreeNodeStructure.Parent.Tag is ZARIZENIDATA
                    && E.In<E.TYP>(((ZARIZENIDATA)hcu.OwnerTreeNodeStructure.Parent.Tag).Typ, new E.TYP[] { E.TYP.NORMACE_VSTUPU_DEVICE, E.TYP.NORMACE_VYSTUPU_DEVICE }))
                {

                    hnu.Header = nazev + CommonCore.Properties.Resources.seditHintClearText + oznaceni + CommonCore.Properties.Resources.seditHintClearText + imx((ZARIZENIDATA)hcu.OwnerTreeNodeStructure.Parent.Tag) + CommonCore.Properties.Resources.sNormaceVstupu;
                }

                if (hcb.jma == global::e.z.Manager)
                {

                    string oznaceniKdaKoncovka = CommonParam.dejOznaceniKoncovka((OBJEKTCISLODATA)hcu);
                    int? vizAddres = null;

                    if (hcu is VELICINADATA) vizAddres = (int)((VELICINADATA)hcu).IDVDatabazi;

                    ((TextBlock)(((StackPanel)((TreeViewItem)hji.SelectedItem).Header).Children[1])).Text = oznaceniKdaKoncovka + CommonCore.Properties.Resources.seditHintClearText + $"- {nazev}";

                    if (hng != null && hng.SelectedItem != null)
                    {
                        ((ListItemModel)hng.SelectedItem).Name = nazev;
                        ((ListItemModel)hng.SelectedItem).Mark = oznaceniKdaKoncovka;
                        ((ListItemModel)hng.SelectedItem).VisAddr = vizAddres;

                        ICollectionView tableSeznamyTreeViewVIS = CollectionViewSource.GetDefaultView(hng.Items);
                        tableSeznamyTreeViewVIS.Refresh();
                    }
                }
            }
            if (hcu != null && hcu is VELICINABINDATA)
            {
                hwr.Text = ((VELICINABINDATA)hcu).TextProLog0;
                hwt.Text = ((VELICINABINDATA)hcu).TextProLog1;
            }

            if (hcu is SETPOINTDATA && binValue != null)
            {
                hwr.Text = binValue.TextProLog0;
                hwt.Text = binValue.TextProLog1;
            }
        }

        private void ipl(object sender, SelectionChangedEventArgs e)
        {
            if (((ListView)sender).SelectedItem != null)
            {
                hct.jdv = ((ListView)sender).SelectedIndex;
                hnp.Visibility = Visibility.Visible;
                hnp.IsEnabled = true;
                hnt.Visibility = Visibility.Collapsed;
                inq((ANALOGDATA)((ListItemModel)((ListView)sender).SelectedItem).Tag);
            }

            if (((ListView)sender).SelectedItem != null && ((ListItemModel)((ListView)sender).SelectedItem).GetActive())
            {
                SetDetailState(false, Visibility.Visible, CommonCore.Properties.Resources.seditInMetrology);
            }

            if (((ListView)sender).SelectedItem != null)
                hnu.Header += (CommonCore.Properties.Resources.seditHintClearText + imx((ZARIZENIDATA)((OBJEKTDATA)((ListItemModel)((ListView)sender).SelectedItem).Tag).OwnerTreeNodeStructure.Parent.Tag) + CommonCore.Properties.Resources.sNormaceAnalogovychVstupu);

            iqh(hfn);
        }

        private void ipm(object sender, SelectionChangedEventArgs e)
        {

            iqj();

            hnt.Visibility = Visibility.Collapsed;
            hgo.Visibility = Visibility.Collapsed;
            hgp.Visibility = Visibility.Collapsed;
            hgr.Visibility = Visibility.Collapsed;

            CollapseSecondaryPanels();

            if (((ListView)sender).SelectedItem != null)
            {

                hnp.Visibility = Visibility.Visible;
                hnp.IsEnabled = true;

                ListItemModel item = (ListItemModel)((ListView)sender).SelectedItem;
                E.TYP typ = ((OBJEKTDATA)item.Tag).Typ;

                if (typ == E.TYP.BINARNI_VSTUP_DEVICE || typ == E.TYP.BINARNI_VSTUP_KANALU)
                {
                    iqn();
                    ine((CITACDATA)item.Tag);
                }
                if (typ == E.TYP.BINARNI_VYSTUP_DEVICE)
                {
                    iqv();
                    inp((BINARDATA)item.Tag);
                }
                if (typ == E.TYP.ANALOGOVY_VSTUP_DEVICE)
                {
                    iqw();
                    inq((ANALOGDATA)item.Tag);
                }
                if (typ == E.TYP.BINARNI_VYSTUP_KANALU)
                {
                    iqx();
                    inp((BINARDATA)item.Tag);
                }
                if (typ == E.TYP.IMPULSNI_VYSTUP)
                {
                    iqy();
                    ins((IMPVYSTUPDATA)item.Tag);
                }
                if (typ == E.TYP.ANALOGOVY_VYSTUP)
                {
                    iqz();
                    inq((ANALOGDATA)item.Tag);
                }

                if (((ListView)sender).SelectedItem != null && item.GetActive() && typ == E.TYP.BINARNI_VSTUP_KANALU && hcb.jma != 0)
                {
                    SetDetailState(false, Visibility.Visible, CommonCore.Properties.Resources.seditInMetrology);
                }

            }

            if (sender == hgf && !(((ListView)sender).SelectedIndex == -1))
            {
                if (hct.jdy == 1)
                {
                    hct.jec = ((ListView)sender).SelectedIndex;
                }
                if (hct.jdy == 2)
                {
                    hct.jed = ((ListView)sender).SelectedIndex;
                }
                if (hct.jdy == 3)
                {
                    hct.jee = ((ListView)sender).SelectedIndex;
                }
                if (hct.jdy == 4)
                {
                    hct.jef = ((ListView)sender).SelectedIndex;
                }
                if (hct.jdy == 5)
                {
                    hct.jeg = ((ListView)sender).SelectedIndex;
                }
                if (hct.jdy == 6)
                {
                    hct.jeh = ((ListView)sender).SelectedIndex;
                }
            }

            if (sender == hic)
            {

                if (hct.jdz == 1 && !(((ListView)sender).SelectedIndex == -1))
                {
                    hct.SelectedIndex15 = ((ListView)sender).SelectedIndex;
                }

                if (((ListView)sender).Items.Count == 0 || ((ListView)sender).SelectedIndex == -1)
                {
                    ((ListView)sender).Visibility = Visibility.Collapsed;
                    hid.Visibility = Visibility.Visible;
                }
                else
                {
                    ((ListView)sender).Visibility = Visibility.Visible;
                    hid.Visibility = Visibility.Collapsed;
                }
            }

            if (((ListView)sender).SelectedIndex == -1)
            {

                hnp.Visibility = Visibility.Collapsed;
                hnp.IsEnabled = false;
            }

            if (((ListView)sender).Items.Count == 0)
            {
                ((ListView)sender).Visibility = Visibility.Collapsed;
            }
            else
            {
                ((ListView)sender).Visibility = Visibility.Visible;
            }

            iqh(hgf);

            iwn();
        }

		private void ipp(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader evw = e.OriginalSource as GridViewColumnHeader;

            if (evw != null && evw.Role != GridViewColumnHeaderRole.Padding)
            {
                ListSortDirection ewq;

                if (evw != sortedColumnHeader)
                {

                    ewq = ListSortDirection.Ascending;
                }
                else
                {
                    if (sortDirection == ListSortDirection.Ascending)
                    {
                        ewq = ListSortDirection.Descending;
                    }
                    else
                    {
                        ewq = ListSortDirection.Ascending;
                    }
                }

                var ere = ((GridViewColumnHeader)e.OriginalSource).Column.DisplayMemberBinding as Binding;

                string path = ere.Path.Path;

                SortListView(path, ewq, sender);

                sortedColumnHeader = evw;
                sortDirection = ewq;
            }
        }

        private void SortListView(string shdrm2CISLO, ListSortDirection e, object sender)
        {

            if (shdrm2CISLO != "")
            {

                ICollectionView mySortView = CollectionViewSource.GetDefaultView(((ListView)sender).Items);

                mySortView.SortDescriptions.Clear();
                SortDescription sd = new SortDescription(shdrm2CISLO, e);
                mySortView.SortDescriptions.Add(sd);
                mySortView.Refresh();
            }
        }

        private void SortTreeItems(TreeView sender)
        {

            foreach (TreeViewItem itm in sender.Items)
            {
                itm.Items.Refresh();
                itm.Items.SortDescriptions.Clear();
                itm.Items.SortDescriptions.Add(new SortDescription(CommonCore.Properties.Resources.sHdr, System.ComponentModel.ListSortDirection.Ascending));

                foreach (TreeViewItem itm2 in itm.Items)
                {
                    itm2.Items.Refresh();
                    itm2.Items.SortDescriptions.Clear();
                    itm2.Items.SortDescriptions.Add(new SortDescription(CommonCore.Properties.Resources.sHdr, System.ComponentModel.ListSortDirection.Ascending));
                }
            }
        }

        private void ips(object sender, RoutedEventArgs e)
        {

            switch (hct.jdu)
            {

                case 1:
                    ilw(hev, null);
                    break;
                case 2:
                    ilw(hew, null);
                    break;
                case 3:
                    ilw(hfe, null);
                    break;
                case 4:
                    ilw(hfh, null);
                    break;
                case 8:
                    ilw(hfj, null);
                    break;
            }
        }

        private void ipt(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.hnp.Visibility = Visibility.Collapsed;
        }

        private void ipu(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        internal void ApplyFormulaToRow(VELICINADATA dialVELICINA, global::e.ViewModes.NameFormat bivDodatek)
        {
            string dajsNAPLN = string.Empty;

            ROVNICEDATA kddROVNICE = (ROVNICEDATA)((UPSDATA)hcc.Vypocty).Add(E.TYP.PREPOCET_VELICINA, 0);

            kddROVNICE.AdresaDatVeliciny.Update(dialVELICINA);
            VELICINADATA dmesKOMPARAND = (VELICINADATA)((ComboBoxItem)QuantityComboBox.SelectedItem).Tag;

            if (bivDodatek == global::e.ViewModes.NameFormat.N_0)
            {
                dajsNAPLN = GetValueLabel(global::e.ViewModes.NameFormat.N_0, dmesKOMPARAND);
            }
            if (bivDodatek == global::e.ViewModes.NameFormat.N_1)
            {
                dajsNAPLN = GetValueLabel(global::e.ViewModes.NameFormat.N_1, dmesKOMPARAND);

                equationData = kddROVNICE;
            }

            if (bivDodatek == global::e.ViewModes.NameFormat.N_2)
            {
                dajsNAPLN = BuildSetpointFormula(dmesKOMPARAND);
                equationData = kddROVNICE;
            }

            kddROVNICE.MatVyraz = dajsNAPLN;

            RefreshAll();

        }

        internal string BuildSetpointFormula(VELICINADATA dqCISLO)
        {
            string dqSTAV = string.Empty;

            if (((OBJEKTDATA)dqCISLO).Typ == E.TYP.CITAC_PREPOCET_NAHRADNI)
            {
                CITACPREPDATA dqN = (CITACPREPDATA)((CITACPREPNAHRDATA)dqCISLO).AdresaDatCitace.TypCisloObjekt;
                dqSTAV = CommonCore.Properties.Resources.seditHintClearText;
                dqSTAV += GetValueLabel(global::e.ViewModes.NameFormat.N_2, dqN);
                dqSTAV += CommonCore.Properties.Resources.seditClearTextSign;
                dqSTAV += GetValueLabel(global::e.ViewModes.NameFormat.N_2, dqCISLO);
            }
            else
            {
                dqSTAV = CommonCore.Properties.Resources.seditHintClearText;
                dqSTAV += GetValueLabel(global::e.ViewModes.NameFormat.N_2, dqCISLO);
            }
            return dqSTAV;
        }

        internal string BuildScaleText(ComboBox dssCOMB, double dllZAC, double dbbZAC)
        {
            VELICINADATA daiv = (VELICINADATA)((ComboBoxItem)dssCOMB.SelectedItem).Tag;

            string dajsSTAV = CommonCore.Properties.Resources.seditHintClearText + GetValueLabel(global::e.ViewModes.NameFormat.N_1, daiv) + CommonCore.Properties.Resources.seditClearTextSign
                              + ((dbbZAC * 4) - (dllZAC * 20)).ToString("0.0") + CommonCore.Properties.Resources.seditClearTextSign
                              + (dbbZAC - dllZAC).ToString();
            return dajsSTAV;
        }

        internal string GetValueLabel(global::e.ViewModes.NameFormat datdAD, VELICINADATA dqSTAV)
        {
            string dqSTAV_2 = string.Empty;
            bool defNextZPR = false;

            if (datdAD == global::e.ViewModes.NameFormat.N_0)
            {
                dqSTAV_2 = ((OBJEKTCISLODATA)(VELICINADATA)hcu).DejOznaceni(E.ZNACKY.OZNACENI, false);
                defNextZPR = ((OBJEKTCISLODATA)(VELICINADATA)hcu).OznaceniJeDefault;
            }
            if (datdAD == global::e.ViewModes.NameFormat.N_1 || datdAD == global::e.ViewModes.NameFormat.N_2 || datdAD == global::e.ViewModes.NameFormat.N_3)
            {

                dqSTAV_2 = ((OBJEKTCISLODATA)dqSTAV).DejOznaceni(E.ZNACKY.OZNACENI, false);
                defNextZPR = ((OBJEKTCISLODATA)dqSTAV).OznaceniJeDefault;
            }
            string dbfSTAV;

            if (!defNextZPR)
            {
                dbfSTAV = $"(\"{dqSTAV_2}\")";
            }
            else
            {
                dbfSTAV = dqSTAV_2;
            }

            return dbfSTAV;

        }

        internal E.TYP GetTypeForTabIndex(byte dlaADRESA)
        {

            switch (dlaADRESA)
            {
                case 1:
                    hgq.Header = CommonCore.Properties.Resources.sVstup;
                    return E.TYP.BINARNI_VSTUP_KANALU;

                case 2:
                    hgq.Header = CommonCore.Properties.Resources.sVstup;
                    return E.TYP.BINARNI_VYSTUP_DEVICE;

                case 3:
                    hgq.Header = CommonCore.Properties.Resources.sVstup;
                    return E.TYP.ANALOGOVY_VSTUP_DEVICE;

                case 4:
                    hgq.Header = CommonCore.Properties.Resources.sVystup;
                    return E.TYP.IMPULSNI_VYSTUP;

                case 5:
                    hgq.Header = CommonCore.Properties.Resources.sVystup;
                    return E.TYP.BINARNI_VYSTUP_KANALU;

                case 6:
                    hgq.Header = CommonCore.Properties.Resources.sVystup;
                    return E.TYP.ANALOGOVY_VYSTUP;
            }
            return E.TYP.NEDEF;

        }

        internal bool iqg(TreeNodeStructure kfOdboceni)
        {

            if (!DejZdaEnable(kfOdboceni.Tag))
            {
                hcb.ShowStatusMessage(ResourceString.GetString("4620") + CommonCore.Properties.Resources.seditClearTextSign + CommonCore.Properties.Resources.sMetrologicky + CommonCore.Properties.Resources.seditHintClearText + CommonCore.Properties.Resources.sHwKlic + CommonCore.Properties.Resources.seditHintClearText + CommonCore.Properties.Resources.sPrepinace + CommonCore.Properties.Resources.seditHintClearText);
                return false;
            }

            try
            {

                if (kfOdboceni.Level == 1)
                {
                    hcc.Remove(kfOdboceni.Tag);
                }
                if (kfOdboceni.Level == 2)
                {
                    TryRemoveNode(kfOdboceni);
                }

                if (kfOdboceni.Tag.Typ == E.TYP.ANALOGOVY_VYSTUP_DEVICE || kfOdboceni.Tag.Typ == E.TYP.IMPULSNI_VYSTUP_DEVICE)
                {
                    ResetModemBits(kfOdboceni);
                }
            }
            catch (Exception cad)
            {

                hcb.ShowStatusMessage(cad.Message);
            }

            RefreshAll();

            return true;
        }

    public TreeStructure hcc;

    private GridViewColumnHeader sortedColumnHeader;

    private ListSortDirection sortDirection;

    private byte filterMode;

    public bool IsCompact;

    public OBJEKTDATA hcu;

    private ROVNICEDATA equationData;

    private VELICINABINDATA binValue;

    private ListView hcw;

    internal bool IsReadOnly;

    internal bool IsFiltering;

    internal List<ComboBox> hcz;

    internal List<int> SavedSelections;

    internal object hdb;

    internal bool hde;

    private int columnCount;

    private int sortColumnIndex;

    internal List<string> CheckResults;

        // Starts an object view from nothing, as isn starts a node view: every panel collapsed
        // and the scroll area shown (as the calculator's ResetObjectView).
        internal void ResetObjectView()
        {
            iqj();
            hnp.Visibility = Visibility.Visible;
            hnp.IsEnabled = true;
        }

        // Shows the selected object's node in the page, as the error and warning badges do after
        // picking an object (as the calculator's RefreshObjectEditor).
        internal void RefreshObjectEditor()
        {
            if (hcu == null)
                return;
            hcc.SelectedNode = hcu.OwnerTreeNodeStructure;
            isn();
        }

        // The embedded icon name of a menu entry's type (as the calculator's GetTypeName).
        private string GetTypeName(AvailableTyp avTyp)
        {
            return CommonCore.Ikony.DejStringIkony(CommonCore.Ikony.DejTypIcony((System.Byte)avTyp.Typ)) + ".png";
        }

        // The basic access level shows a counter without its digit, flow and conversion settings.
        private bool IsBasicView()
        {
            return hcb.jma == global::e.z.Basic;
        }

        // Stores a diagnostic bit the user (un)checked in the list it belongs to (errors or
        // warnings) for the status the radios select, then redraws both lists (as the
        // calculator's SetStatusBit).
        private void SetStatusBit(CheckBox box, int bitIndex)
        {
            DIAGNOSTIKADATA diagnostics = (DIAGNOSTIKADATA)hcc.FindObjectTypCislo(TYP.ROOT_DIAGNOSTIKA, 0);
            if (diagnostics == null)
                return;
            DIAGNOSTIC_STATUS status = 0;
            if (ifs.IsChecked == true)
                status = DIAGNOSTIC_STATUS.POHOTOVOST;
            if (ift.IsChecked == true)
                status = DIAGNOSTIC_STATUS.UZAVERKA;
            if (ifu.IsChecked == true)
                status = DIAGNOSTIC_STATUS.ARCHIV;
            bool isError = ifv.Items.Contains(box.Tag);
            var bits = isError ? diagnostics.Errors[status] : diagnostics.Warnings[status];
            bits[bitIndex].Stav = box.IsChecked == true;
            RefreshDiagnostics(true);
        }

        // The parameters as SCADA variables to a text file in the data folder (the Configuration
        // version's export button at the page's twin place).
        private void ixt()
        {
            File.WriteAllLines(Path.Combine(hcb.GetDataFolder(), hcb.BuildFileName(TYPE_NAME_DT.SCADA, hcc) + ".txt"), hcc.ToSCADA());
        }

        // The same variables as an OPC list beside it (the Configuration version's next export
        // button).
        private void iyb()
        {
            File.WriteAllLines(Path.Combine(hcb.GetDataFolder(), hcb.BuildFileName(TYPE_NAME_DT.SCADA, hcc) + ".opc"), hcc.ToOPC());
        }

        // Tells where the exports went.
        private void iyd()
        {
            hcb.NotifyFileSaved(Path.Combine(hcb.GetDataFolder(), hcb.BuildFileName(TYPE_NAME_DT.SCADA, hcc)), CommonCore.Properties.Resources.sPrikazProveden);
        }

        // The device checks of the input list, tooltip, averaging and one-button control: no
        // version holds their rule, so each gives the answer that hides and restricts nothing.
        private bool IsInputSelectionHidden()
        {
            return false;
        }

        private string GetTypeHint(TYP type)
        {
            return string.Empty;
        }

        private bool IsAveragingSupported()
        {
            return false;
        }

        private bool CanUseSingleButtonControl()
        {
            return true;
        }

        // The list of the second source toggle: no file names the objects it lists, so it is
        // emptied and the tab shows its empty-list text (as the calculator's LoadAltSourceList).
        private void LoadAltSourceList(bool clear, ListView list)
        {
            list.Items.Clear();
            UpdateListMarks(list);
        }

        // The setpoints whose quantity address is the given analog (as the Configuration
        // version's filter).
        private sealed class AddressMatchFilter
        {
            public ANALOGDATA AnalogData;

            internal bool MatchesAnalogAddress(OBJEKTCISLODATA item)
            {
                if (((OBJEKTDATA)item).Typ != (TYP)70)
                {
                    return false;
                }
                OBJEKTCISLODATA address = ((SETPOINTDATA)(object)item).AdresaDatVeliciny.TypCisloObjekt;
                return (EntityFabric)address == (EntityFabric)AnalogData;
            }
        }

        // Sends the selected node with an index and a flag byte (command 45), then shows the
        // selected object again: the write of a sensor address under a serial number (as the
        // Configuration version's ReadSelectedAsync).
        private async System.Threading.Tasks.Task ReadSelectedAsync(uint Index, byte Flags)
        {
            // The argument order is the selected node's Tag, then Index, then Flags.
            object[] commandArgs = new object[3];
            commandArgs[0] = hcc.SelectedNode.Tag;
            commandArgs[1] = (object)Index;
            commandArgs[2] = (object)Flags;
            await hcb.ExecuteOperationAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND)45, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND)0, commandArgs);
            // The refresh uses hcu as read after the device answers.
            iwl(hcu);
        }

        /// <summary>
        /// The page's command buttons and the two address requests (Items, SavedItems) sent to
        /// the device: the Configuration version's ReadDataAsync (written there after the
        /// GridApplication editor's button dispatcher) under the page's names, with this
        /// program's windows for its number, date and module dialogs (KeyEntryDialog,
        /// TimestampDialog, MeterDetailWindow). Exceptions go to HandleCommunicationError, and the
        /// result is NoError on every path.
        /// </summary>
        internal async System.Threading.Tasks.Task<Telves.Comms.Core.Drivers.structReadData> ilp(object sender)
        {
            Telves.Comms.Core.Drivers.structReadData result = default(Telves.Comms.Core.Drivers.structReadData);
            result.dataObject = Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.NoError;
            try
            {
                // Parameters of the selected device: a quantity moves the selection to its
                // device, which is read before the module dialog shows it.
                if (sender == ijj)
                {
                    if (hcu is Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)
                        hcc.SelectedNode = hcu.OwnerTreeNodeStructure.Parent.Tag.OwnerTreeNodeStructure;
                    await hcb.ExecuteOperationAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.READ_OBJEKT, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.READ_DATA, new object[] { hcc.SelectedNode.Tag, false });
                    new MeterDetailWindow(hcc, hcb).ShowDialog();
                }
                // Write the parameters to the device.
                if (sender == ilg)
                {
                    await hcb.ExecuteOperationAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.WRITE_OBJEKT, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.READ_DATA, new object[] { hcc });
                    hcb.ShowStatusMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    hde = false;
                }
                // A new sensor address: the serial number of the selected object's device, then
                // the address.
                if (sender == ijl)
                {
                    Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA target = hcu;
                    hcc.SelectedNode = target.Parent.OwnerTreeNodeStructure;
                    KeyEntryDialog serialDialog = new KeyEntryDialog(hcb, ConfigTables.InputKind.SN, null, 0);
                    serialDialog.ValueBox.Text = ((Telves.Comms.Core.DataFabric.PARAM.TLAKELGASDATA)target.Parent).VyrobniCislo.ToString();
                    if (serialDialog.ShowDialog().GetValueOrDefault())
                    {
                        KeyEntryDialog addressDialog = new KeyEntryDialog(hcb, ConfigTables.InputKind.Adres, null, 0);
                        if (addressDialog.ShowDialog().GetValueOrDefault())
                        {
                            await ReadSelectedAsync(serialDialog.Result.Value, (byte)addressDialog.Result.Value);
                            hcb.ShowStatusMessage(CommonCore.Properties.Resources.sPrikazProveden);
                        }
                    }
                }
                // Items and SavedItems hold the address (byte) at 0 and the serial number at 1.
                if (sender == Items || sender == SavedItems)
                {
                    await ReadSelectedAsync(System.Convert.ToUInt32(((object[])sender)[1]), (byte)((object[])sender)[0]);
                }
                if (sender == ikf || sender == ikg || sender == ijx || sender == ijz)
                {
                    // The two encoder buttons pick the AR_TM_75 counter on input 0 or 1; the
                    // other two use the current selection.
                    if (sender == ikf || sender == ikg)
                    {
                        hcc.SelectedNode = null;
                        foreach (Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item in hcc.ListOfVeliciny(k => k is Telves.Comms.Core.DataFabric.PARAM.CITACDATA))
                        {
                            Telves.Comms.Core.DataFabric.PARAM.CITACDATA counter = (Telves.Comms.Core.DataFabric.PARAM.CITACDATA)item;
                            if (Telves.Comms.Core.Enums.In(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)counter).Parent.Typ, new[] { Telves.Comms.Core.Enums.TYP.ENCODERData_4Water, Telves.Comms.Core.Enums.TYP.ENCODERData_Pelmelio, Telves.Comms.Core.Enums.TYP.ENCODERData_Dialog }) && counter.TypEncoderu == Telves.Comms.Core.Enums.TYPENKODERU.AR_TM_75)
                            {
                                if ((sender == ikf && ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)counter).Vstup == 0) || (sender == ikg && ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)counter).Vstup == 1))
                                    hcc.SelectedNode = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)counter).OwnerTreeNodeStructure;
                            }
                        }
                    }
                    if (hcc.SelectedNode != null)
                    {
                        if (hcb.PromptUser(CommonCore.Properties.Resources.sUpozorneniEnkoder + "\r\n" + CommonCore.Properties.Resources.sPokracovat) == Telves.Comms.Core.DataFabric.PARAM.EventReturn.OK)
                        {
                            // The command gets the first direct child of the root with an encoder type.
                            object[] encoderArgs = new object[1];
                            for (int i = 0; i < hcc.Nodes[0].Nodes.Count; i++)
                            {
                                if (Telves.Comms.Core.Enums.In(hcc.Nodes[0].Nodes[i].Tag.Typ, new[] { Telves.Comms.Core.Enums.TYP.ENCODERData_4Water, Telves.Comms.Core.Enums.TYP.ENCODERData_Pelmelio, Telves.Comms.Core.Enums.TYP.ENCODERData_Dialog }))
                                {
                                    encoderArgs[0] = hcc.Nodes[0].Nodes[i].Tag;
                                    break;
                                }
                            }
                            if (sender == ikf || sender == ijx)
                                await hcb.ExecuteOperationAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.KALIBRACE_NASTAVENI_ENKODERU, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.READ_DATA, encoderArgs);
                            if (sender == ikg || sender == ijz)
                                await hcb.ExecuteOperationAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.ENKODER_CISLA_KAL_PRUTOKU, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.READ_DATA, encoderArgs);
                            hcb.ShowStatusMessage(CommonCore.Properties.Resources.sPrikazProveden);
                        }
                    }
                    else
                    {
                        hcb.ShowError(CommonCore.Properties.Resources.sNenalezeno + " " + CommonCore.Properties.Resources.sEnkoder);
                    }
                }
                // Add: the device is read again and the view rebuilt from it.
                if (sender == hgx)
                {
                    await hcb.ExecuteOperationAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.ELSETUP, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.NONE, null);
                    RefreshView();
                }
                if (sender == ikb || sender == ijt)
                {
                    Microsoft.Win32.OpenFileDialog firmwareDialog = new Microsoft.Win32.OpenFileDialog();
                    if (firmwareDialog.ShowDialog().GetValueOrDefault())
                    {
                        // The plain upload gets the selected node, the V62 protocol upload the
                        // whole tree.
                        object[] firmwareArgs = new object[] { System.IO.Path.GetFullPath(firmwareDialog.FileName), sender == ikb ? (object)hcc.SelectedNode.Tag : hcc };
                        await hcb.ExecuteOperationAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.NAHRANI_FIRMWARE, sender == ikb ? Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.NAHRANI_FW : Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.NAHRANI_FW_V62_PROTOKOL, firmwareArgs);
                        hcb.ShowStatusMessage(CommonCore.Properties.Resources.sFWNahran);
                    }
                }
                // The Elcor3 firmware: parameters written, firmware sent, parameters read back.
                if (sender == ikd)
                {
                    await ilp(ilg);
                    await hcb.ExecuteOperationAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.ELCOR3_NAHRANI_FW, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.READ_DATA, null);
                    await ilp(hgx);
                    hcb.ShowStatusMessage(CommonCore.Properties.Resources.sPrikazProveden);
                }
                if (sender == iks || sender == ikt)
                {
                    Microsoft.Win32.OpenFileDialog tableDialog = new Microsoft.Win32.OpenFileDialog();
                    if (tableDialog.ShowDialog().GetValueOrDefault())
                    {
                        string tablePath = System.IO.Path.GetFullPath(tableDialog.FileName);
                        byte tableIndex = sender == ikt ? (byte)1 : (byte)0;
                        // Table errors are shown here and do not reach HandleNackError.
                        try
                        {
                            if (hcc.SelectedNode.Tag.Typ == Telves.Comms.Core.Enums.TYP.ConfigData_Elcor3)
                            {
                                hcc.FlashForWrite = new Telves.Comms.Core.DataFabric.PARAM.PARAMTEPLOTA_4W(tablePath, tableIndex, 4700d);
                                await hcb.ExecuteOperationAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.OSTATNI, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.NAHRANI_KORIGOVANE_TABULKY_PRUTOKU, new object[] { hcc.SelectedNode.Tag, tableIndex });
                                hcb.ShowStatusMessage(CommonCore.Properties.Resources.sPrikazProveden);
                            }
                            else
                            {
                                // A table is accepted only when TabulkaPlatna equals 165.
                                Telves.Comms.Core.DataFabric.PARAM.FLASHKOREKCEPLYNOMERU table = hcc.ConstParam.UmiBytPlynomer
                                    ? new Telves.Comms.Core.DataFabric.PARAM.FLASHKOREKCEPLYNOMERU_2(tablePath, (Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)hcc.SelectedNode.Tag, tableIndex)
                                    : (Telves.Comms.Core.DataFabric.PARAM.FLASHKOREKCEPLYNOMERU)new Telves.Comms.Core.DataFabric.PARAM.FLASHKOREKCEPLYNOMERU_1(tablePath, (Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)hcc.SelectedNode.Tag, tableIndex);
                                hcc.FlashForWrite = table;
                                if (table.TabulkaPlatna == 165)
                                {
                                    await hcb.ExecuteOperationAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.OSTATNI, sender == iks ? Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.FLASH_PROVEDENI_TABULKY_PRUTOKU_CEEL : Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.FLASH_PROVEDENI_TABULKY_PRUTOKU_CELE, new object[] { hcc.SelectedNode.Tag });
                                    hcb.ShowStatusMessage(CommonCore.Properties.Resources.sPrikazProveden);
                                }
                                else
                                {
                                    hcb.ShowError(CommonCore.Properties.Resources.sSpatnaKorTab);
                                }
                            }
                        }
                        catch (System.Exception failure)
                        {
                            hcb.ShowError(CommonCore.Properties.Resources.sChybaKorTab + "\r\n" + failure.Message);
                        }
                    }
                }
                if (sender == ihv)
                {
                    TimestampDialog dateDialog = new TimestampDialog(hcb, false, string.Empty);
                    if (dateDialog.ShowDialog().GetValueOrDefault())
                    {
                        await hcb.ExecuteOperationAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.ELCOR3_KONVERTUJ_PLATNOST_NA_DATUM, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.READ_DATA, new object[] { new Telves.Comms.Core.DataFabric.DATETIMEFabric(dateDialog.Result.SelectedTime) });
                        hcb.ShowStatusMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    }
                }
                // The module number is the index chosen in the number window when it closes.
                if (sender == ikm || sender == iko)
                {
                    KeyEntryDialog moduleDialog = new KeyEntryDialog(hcb, ConfigTables.InputKind.None, "2", 0);
                    moduleDialog.ShowDialog();
                    await hcb.ExecuteOperationAsync(sender == ikm ? Telves.Comms.Core.Drivers.ElgasII.COMMAND.ELCOR3_ZAPIS : Telves.Comms.Core.Drivers.ElgasII.COMMAND.ELCOR3_ZAPIS_DATUM_A_CAS, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.READ_DATA, new object[] { (int)moduleDialog.Result.Value });
                    hcb.ShowStatusMessage(CommonCore.Properties.Resources.sPrikazProveden);
                }
                if (sender == ikq)
                {
                    await hcb.ExecuteOperationAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.OSTATNI, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.ELCOR3_ZAPIS_Z_XML, new object[] { hcc.SelectedNode.Tag });
                    hcb.ShowStatusMessage(CommonCore.Properties.Resources.sPrikazProveden);
                }
                // The flow boost mode travels as one byte, 1 for on and 0 for off.
                if (sender == ikz || sender == ila)
                {
                    await hcb.ExecuteOperationAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.ZVYSENI_PRUTOKU_NASTAVENI_MOD, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.READ_DATA, new object[] { (byte)(sender == ikz ? 1 : 0) });
                }
                if (sender == ActionButton977)
                {
                    await hcb.ExecuteOperationAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.start_impulsu_tlaku, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.NONE, null);
                    hcb.ShowStatusMessage(CommonCore.Properties.Resources.sPrikazProveden);
                }
            }
            catch (System.Exception ex)
            {
                hcb.HandleCommunicationError(ex, true);
            }
            return result;
        }

        // The members below are what the page's own pieces call by their hidden names: each is
        // the Configuration version's statement at the twin place, or written from its callers.

        // The properties of a device type (its fixed inputs), as the pieces call PARAM's.
        private static VLASTNOSTIZARIZENI DejVlastnostiZarizeni(TYP typ)
        {
            return PARAM.DejVlastnostiZarizeni(typ);
        }

        // Refills the address combo with the criterion's items and selects the object's address
        // (the Configuration version's OnCheckBoxChecked does both at the same statements).
        private void ios(int criterion, OBJEKTDATA item, ComboBox box)
        {
            hcb.FillComboBox(box, CommonParam.Dict_Vazby(CreateComboItems(criterion, item)));
            UpdateAddressCombo(box);
        }

        // Adds an object of the type under the parent: on the given input, or with -1 on the
        // parent's first free one (as iwt adds the modem's quantities and windows).
        private TreeNodeStructure ipk(TYP type, OBJEKTDATA parent, int input)
        {
            TreeNodeStructure node = parent.OwnerTreeNodeStructure;
            OBJEKTDATA item = node.Add(type, input == -1 ? node.JeVolnyVstup(type, -1) : Convert.ToByte(input));
            hcc.RebuildSkryteVazbyParametru();
            return item.OwnerTreeNodeStructure;
        }

        // Adds an object of the type on the input under the tree's selected node.
        private TreeNodeStructure iqc(TreeStructure tree, TYP type, int input)
        {
            return ipk(type, tree.SelectedNode.Tag, input);
        }

        // Adds an object of the type under the tree's selected node on its first free input, and
        // selects it when asked.
        private TreeNodeStructure iqa(TreeStructure tree, TYP type, bool select)
        {
            TreeNodeStructure node = ipk(type, tree.SelectedNode.Tag, -1);
            if (select)
                tree.SelectedNode = node;
            return node;
        }

        // Rebuilds the tree's derived tables (the Configuration version rebuilds a new tree at the
        // same place).
        private void iqi(TreeStructure tree)
        {
            tree.Rebuild(null);
        }

        // A pressure sensor is added through the connection dialog (the Configuration version's
        // TLAKDATA/TLAKELGASDATA case).
        private async Task<TreeNodeStructure> ilu(TYP type)
        {
            TLAKELGASDATA device = await AddGasDeviceAsync(type);
            return device == null ? null : ((OBJEKTDATA)device).OwnerTreeNodeStructure;
        }

        // The DSFG client panel shows in read-only mode or with a factory key (the Configuration
        // version's DSFGKLIENT case).
        private bool hcx
        {
            get { return IsReadOnly || AHoHASP.HASP.HaspInfo.jeTovarniKlic; }
        }

        // The device's settings row: no version holds a body for it (the Configuration version's
        // ApplyDeviceSettings at the same place is missing too), so the row stays as the caller
        // showed it.
        private void isr()
        {
        }

        // The label of the input list of a quantity (as the calculator's GetDeviceHeader): the
        // input, followed (E3 constants) by the port the caller adds.
        private string iwb()
        {
            return CommonCore.Properties.Resources.sVstup;
        }

        // The panels of a statistics object (the Configuration version's ApplyLayoutThree).
        private void iri()
        {
            hoi.Visibility = Visibility.Visible;
            hok.Visibility = Visibility.Visible;
            hom.Visibility = Visibility.Visible;
            iim.Visibility = Visibility.Visible;
            iin.Visibility = Visibility.Visible;
        }

        private void ior(OBJEKTDATA k)
        {
            this.ShowObject((OBJEKTCISLODATA)k);
            // Types outside the two cases keep this default-constructed address, and it is what
            // gets looked up in hoo.
            ADRESATYPCISLO tempa = new ADRESATYPCISLO();
            switch (k.Typ)
            {
                case TYP.AnalogStatistikaMaxMin:
                case TYP.AnalogStatistikaDenMesic:

                    this.iin.Visibility = Visibility.Visible;
                    tempa = ((ANALOGTIMESTATDATA)k).AdresaDatVeliciny;
                    // For analog statistics, Hodnota1 selects the Min radio and Hodnota2 the Max
                    // radio. Neither radio is checked for any other value.
                    this.iip.IsChecked = ((ANALOGTIMESTATDATA)k).HodDenSpotreba == HodDenSpotreba.Hodnota1;
                    this.iiq.IsChecked = ((ANALOGTIMESTATDATA)k).HodDenSpotreba == HodDenSpotreba.Hodnota2;
                    this.iio.Text = CommonCore.Properties.Resources.sHodnota;
                    this.iip.Content = CommonCore.Properties.Resources.sMin;
                    this.iiq.Content = CommonCore.Properties.Resources.sMax;
                    break;
                case TYP.CitacStatistikaDenMesic:
                case TYP.CitacStatistikaDenMesic3:
                    this.iir.Visibility = Visibility.Visible;
                    tempa = ((CITACSTATDATA)k).AdresaDatVeliciny;
                    this.iip.IsChecked = ((CITACSTATDATA)k).HodDenSpotreba == HodDenSpotreba.Hodnota3;
                    this.iiq.IsChecked = ((CITACSTATDATA)k).HodDenSpotreba == HodDenSpotreba.Hodnota4;
                    this.iio.Text = CommonCore.Properties.Resources.sSpotreba;
                    this.iip.Content = CommonCore.Properties.Resources.sHodinovaS;
                    this.iiq.Content = CommonCore.Properties.Resources.sDenniS;

                    // These radios run in reverse enum order: iis is Hodnota3 and
                    // iiu is Hodnota1.
                    this.iis.IsChecked = ((CITACSTATDATA)k).Spotreba == Spotreba.Hodnota3;
                    this.iit.IsChecked = ((CITACSTATDATA)k).Spotreba == Spotreba.Hodnota2;
                    this.iiu.IsChecked = ((CITACSTATDATA)k).Spotreba == Spotreba.Hodnota1;
                    break;
            }

            this.hoo.Tag = (k.Typ);
            this.hcb.FillComboBox(this.hoo, (CommonParam.Dict_Vazby(this.CreateComboItems(0, k))));
            this.FindAddressItem(this.hoo, (tempa));
        }



        public void ilw(object sender, RoutedEventArgs e) {
            this.iqj();

            this.hnp.Visibility = System.Windows.Visibility.Visible;
            this.hnp.IsEnabled = true;
            this.hoz.IsEnabled = true;
            this.UpdateSummaryVisibility();
            if ((sender == this.hev)) {
                this.hct.jdu = 1;
                this.hct.jdn = this.hev;
                this.iqn();

                if (this.hnr.IsChecked.GetValueOrDefault() == true & this.hnr.IsChecked.HasValue) {
                    this.ine(this.haz.jkh);
                }
                else {
                    this.ine(this.haz.jki);
                }
            }
            if ((sender == this.hew)) {
                this.hct.jdu = 2;
                this.hct.jdn = this.hew;
                this.iqo();
                if (this.hnr.IsChecked.GetValueOrDefault() == true & this.hnr.IsChecked.HasValue) {
                    this.ink(this.haz.CounterConverter1);
                }
                else {
                    this.ink(this.haz.CounterConverter2);
                }
            }
            if ((sender == this.hez)) {
                this.hct.jdu = 5;
                this.hct.jdn = this.hez;

                this.hnu.Header = ((System.Windows.Controls.TextBlock)(((System.Windows.Controls.Button)(((System.Windows.Controls.StackPanel)(((System.Windows.Controls.Button)(sender)).Content)).Children[1])).Content)).Text;
                this.ShowTemperatureSettings();
            }
            if ((sender == this.hfa)) {
                this.hct.jdu = 7;
                this.hct.jdn = this.hfa;
                this.hnu.Header = ((System.Windows.Controls.TextBlock)(((System.Windows.Controls.Button)(((System.Windows.Controls.StackPanel)(((System.Windows.Controls.Button)(sender)).Content)).Children[1])).Content)).Text;
                this.ShowCalorificSettings();
            }
            if ((sender == this.hfc)) {
                this.hct.jdu = 6;
                this.hct.jdn = this.hfc;

                this.hnu.Header = ((System.Windows.Controls.TextBlock)(((System.Windows.Controls.Viewbox)(((System.Windows.Controls.Button)(((System.Windows.Controls.StackPanel)(((System.Windows.Controls.Button)(sender)).Content)).Children[1])).Content)).Child)).Text;
                this.ShowPressureSettings();
            }
            if ((sender == this.hfe)) {
                this.hct.jdu = 3;
                this.hct.jdn = this.hfe;
                if (this.hnr.IsChecked.GetValueOrDefault() == true & this.hnr.IsChecked.HasValue) {
                    this.LoadAnalogInput(this.haz.Analog1);
                }
                else {
                    this.LoadAnalogInput(this.haz.Analog2);
                }
            }
            if ((sender == this.hfh)) {
                this.hct.jdu = 4;
                this.hct.jdn = this.hfh;

                if (this.hcb.HasFixedAnalogInputs(this.hcc)) {
                    this.LoadAnalogInput(this.haz.Analog3);
                    this.hum.Visibility = System.Windows.Visibility.Collapsed;
                }
                else {
                    if (this.hnr.IsChecked.GetValueOrDefault() == true & this.hnr.IsChecked.HasValue) {
                        this.LoadAnalogInput(this.haz.Analog3);
                    }
                    else {
                        this.LoadAnalogInput(this.haz.Analog4);
                    }
                }
            }
            if ((sender == this.hfj)) {
                this.hct.jdu = 8;
                this.hct.jdn = this.hfj;
                this.hpt.Visibility = System.Windows.Visibility.Visible;
                this.hnu.Header = ((System.Windows.Controls.TextBlock)(((System.Windows.Controls.Viewbox)(((System.Windows.Controls.Button)(((System.Windows.Controls.StackPanel)(((System.Windows.Controls.Button)(sender)).Content)).Children[1])).Content)).Child)).Text;
                this.iqp();
                if (this.hnr.IsChecked.GetValueOrDefault() == true & this.hnr.IsChecked.HasValue) {
                    this.inn(this.haz.CoefficientConverter1);
                }
                else {
                    this.inn(this.haz.CoefficientConverter2);
                }
            }
            if ((sender == this.hxj)) {

                this.hcu = this.hcc.SystemData;

                if (CommonCore.CultureHelper.JeNemcina) {
                    this.InfoText466.Text = CommonCore.Properties.Resources.sPopisSystem;
                }
                this.CollapseUnusedPanels();
                this.hxi.Visibility = System.Windows.Visibility.Visible;
                this.hyg.Visibility = System.Windows.Visibility.Visible;
                this.hyi.Visibility = System.Windows.Visibility.Visible;
                this.hnq.Visibility = System.Windows.Visibility.Collapsed;

                if ((this.hcb.jma == global::e.z.Expert)) {
                    if (!this.hcb.IsRestrictedDevice(this.hcc)) {
                        this.hzn.Visibility = System.Windows.Visibility.Visible;
                    }
                    this.hzp.Visibility = System.Windows.Visibility.Visible;
                    this.hzr.Visibility = System.Windows.Visibility.Visible;
                    this.hzt.Visibility = System.Windows.Visibility.Visible;
                }
                this.hxk.Text = this.hcc.SystemData.NazevStanice;
                this.hxl.Text = string.Format(App.Configuration.ResourceStrings.Get(-103229824), this.hcc.ConstParam.VyrobniCisloPristroje);

                this.hnu.Header = (this.hxk.Text + (App.Configuration.ResourceStrings.Get(-103267996) + (this.hxl.Text + App.Configuration.ResourceStrings.Get(-103279167))));
                this.hxm.ToolTip = this.hcb.CreateMessagePanel((App.Configuration.ResourceStrings.Get(-103229801) + (CommonCore.Properties.Resources.sVyrobniC + App.Configuration.ResourceStrings.Get(-103266764))));
                this.DeskCodeImage.ToolTip = this.hcb.CreateMessagePanel((App.Configuration.ResourceStrings.Get(-103229801) + (CommonCore.Properties.Resources.sVyrobniC + App.Configuration.ResourceStrings.Get(-103266764))));
                this.SelectComboItemByTag(this.hyy, this.hcc.SystemData.ArchivFakturaceDen);
                this.SelectComboItemByTag(this.hyz, this.hcc.SystemData.ArchivFakturaceMesic);
                this.SelectComboItemByTag(this.hza, this.hcc.SystemData.ArchivFakturacePerioda);
                this.SelectComboItemByTag(this.hzb, this.hcc.SystemData._CasPrepnutiFakturaceMin);
                this.SelectComboItemByTag(this.hzc, this.hcc.SystemData._CasPrepnutiFakturaceHod);
                this.SelectComboItemByTag(this.hzd, this.hcc.SystemData._CasPrepnutiFakturaceDen);
                this.SelectComboItemByTag(this.hze, this.hcc.SystemData._CasPrepnutiFakturaceMes);
                this.SelectComboItemByTag(this.hzf, this.hcc.SystemData._CasPrepnutiFakturaceRok);

                this.SelectComboItemByTag(this.hzg, ((byte)(this.hcc.SystemData.PricinaPrepnutiFakturace)));

                Telves.Comms.Core.DataFabric.PARAM.MODEMDATA firstModem = ((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)(this.iwu(this.hcc, Telves.Comms.Core.Enums.TYP.TYP_0x8D_MODEMDATA, 0)));
                Telves.Comms.Core.DataFabric.PARAM.MODEMDATA secondModem = ((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)(this.iwu(this.hcc, Telves.Comms.Core.Enums.TYP.TYP_0x8D_MODEMDATA, 1)));
                if ((firstModem != null)) {
                    this.hzh.IsChecked = firstModem.Bit_PosilatFaktArchiv;
                }
                else {
                    this.hzh.IsEnabled = false;
                }
                if ((secondModem != null)) {
                    this.hzi.IsChecked = secondModem.Bit_PosilatFaktArchiv;
                }
                else {
                    this.hzi.IsEnabled = false;
                }
                this.UpdateAdvancedPanel();
                this.hcb.SelectMatchingItem(this.ChoiceBox512, this.hcc.SystemData.PlynarenskaHodina);
                this.StatusIcon513.ToolTip = this.hcb.CreateMessagePanel(CommonCore.Properties.Resources.sHelpPlynHodina);
                this.hcb.SelectMatchingItem(this.ChoiceBox508, ((int)(this.hcc.SystemData.RegionDST)));

                this.Panel510.Visibility = System.Windows.Visibility.Collapsed;
                this.iab.Visibility = System.Windows.Visibility.Collapsed;
                if (this.hcc.ConstParam.UmiUpravyUS_JednoTlacitko) {
                    this.Panel510.Visibility = System.Windows.Visibility.Visible;
                    this.iab.Visibility = System.Windows.Visibility.Visible;
                    this.hcb.SelectMatchingItem(this.ChoiceBox511, ((int)(this.hcc.SystemData.DateFormat)));
                }

                this.CodeBox4.Text = this.hcc.SystemData.PosunGMT.ToString();
                this.InfoText507.Text = (CommonCore.Properties.Resources.sPosunCasuFormat + (App.Configuration.ResourceStrings.Get(-103266925) + CommonCore.Properties.Resources.sPlynHodina.ToLower()));
                this.hcb.SelectMatchingItem(this.hyf, this.hcc.SystemData.JazykPristroje);
                this.hcb.SelectMatchingItem(this.hyc, ((int)(this.hcc.SystemData.RegionPouziti)));
                this.FillUnitCombo(this.hyo, Telves.Comms.Core.Enums.UNIT.TYP_0x02_TLAK, this.hcc.SystemData.TypTlakDefaultJednotka);
                this.FillUnitCombo(this.hyq, Telves.Comms.Core.Enums.UNIT.TYP_0x20_TEPLOTA, this.hcc.SystemData.TypTeplotaDefaultJednotka);
                this.FillUnitCombo(this.hys, Telves.Comms.Core.Enums.UNIT.TYP_0x90_SPALNE_TEPLO, this.hcc.SystemData.TypSpalneTeploDefaultJednotka);
                this.FillUnitCombo(this.hyu, Telves.Comms.Core.Enums.UNIT.TYP_0xC0_HUTNOTA, this.hcc.SystemData.TypHutnotaDefaultJednotka);
                this.FillUnitCombo(this.hyw, Telves.Comms.Core.Enums.UNIT.TYP_0xA1_VYSKA, this.hcc.SystemData.TypVyskaDefaultJednotka);
                this.ius(this.iad, CommonCore.Properties.Resources.sEnergieBaterie, string.Format(App.Configuration.ResourceStrings.Get(-103229722), this.hcc.ConstParam.ZbyvaKapacitaBaterie), string.Empty, string.Empty);
                this.ius(this.iae, CommonCore.Properties.Resources.sPocetZaznamuDenni, this.hcc.SystemData.PocetZaznamuArchivuDen.ToString(), string.Empty, string.Empty);

                if ((AHoHASP.HASP.HaspInfo.jeTovarniKlic && (0 != ((int)(this.hcb.jma))))) {
                    this.iaf.Visibility = System.Windows.Visibility.Visible;

                    System.DateTime loaderBuild = this.hcc.ConstParam.BuildLOADER.GetDateTime();
                    System.DateTime softwareBuild = this.hcc.ConstParam.BuildSW.GetDateTime();
                    System.DateTime metrologyBuild = this.hcc.ConstParam.BuildMetrolog.GetDateTime();
                    this.ius(this.iag, App.Configuration.ResourceStrings.Get(-103229708), this.GetTelvesVersionText(), string.Empty, string.Empty);

                    if ((System.Convert.ToInt32(this.hcc.ConstParam.oem) > System.Enum.GetNames(typeof(Telves.Comms.Core.Enums.OEM_Version)).Length)) {
                        this.ius(this.InfoText554, App.Configuration.ResourceStrings.Get(-103229895), App.Configuration.ResourceStrings.Get(-103229943), string.Empty, string.Empty);
                    }
                    else {
                        this.ius(this.InfoText554, App.Configuration.ResourceStrings.Get(-103229895), Telves.Comms.Core.Constants.OEM_Description[this.hcc.ConstParam.oem], string.Empty, string.Empty);
                    }
                    this.ius(this.InfoText555, App.Configuration.ResourceStrings.Get(-103229950), string.Format(App.Configuration.ResourceStrings.Get(-103229824), this.hcc.ConstParam.VyrobniCisloDesky), App.Configuration.ResourceStrings.Get(-103229841), this.hcc.ConstParam.VerzeHW.ToString());
                    this.ius(this.iah, App.Configuration.ResourceStrings.Get(-103229828), string.Format(App.Configuration.ResourceStrings.Get(-103254918), this.hcc.ConstParam.Periferie), App.Configuration.ResourceStrings.Get(-103229876), this.hcc.ConstParam.Modifikace.ToString());
                    this.ius(this.iai, App.Configuration.ResourceStrings.Get(-103229857), string.Format(App.Configuration.ResourceStrings.Get(-103229824), this.hcc.ConstParam.VyrobniCisloBaterie), App.Configuration.ResourceStrings.Get(-103229568), string.Format(App.Configuration.ResourceStrings.Get(-103229453), this.hcc.ConstParam.TypBaterie));
                    this.ius(this.iaj, App.Configuration.ResourceStrings.Get(-103229489), string.Format(App.Configuration.ResourceStrings.Get(-103229824), this.hcc.ConstParam.VyrobniCisloBaterieModemu), App.Configuration.ResourceStrings.Get(-103229638), string.Format(App.Configuration.ResourceStrings.Get(-103229453), this.hcc.ConstParam.TypBaterieModemu));
                    this.ius(this.iak, App.Configuration.ResourceStrings.Get(-103264768), this.hcc.ConstParam.VariantaPristroje.ToString(), string.Empty, string.Empty);
                    this.ius(this.ial, App.Configuration.ResourceStrings.Get(-103229691), this.hcc.ConstParam.display.ToString(), string.Empty, string.Empty);
                    this.ius(this.iam, App.Configuration.ResourceStrings.Get(-103229673), string.Format(App.Configuration.ResourceStrings.Get(-103229572), loaderBuild), string.Empty, string.Empty);
                    this.ius(this.ian, App.Configuration.ResourceStrings.Get(-103229629), string.Format(App.Configuration.ResourceStrings.Get(-103229572), softwareBuild), string.Empty, string.Empty);
                    this.ius(this.iao, App.Configuration.ResourceStrings.Get(-103230284), string.Format(App.Configuration.ResourceStrings.Get(-103229572), metrologyBuild), string.Empty, string.Empty);

                    this.ius(this.iap, App.Configuration.ResourceStrings.Get(-103230317), string.Format(App.Configuration.ResourceStrings.Get(-103230239), this.hcc.StrktParametru.CRC), string.Empty, string.Empty);
                    this.ius(this.iaq, App.Configuration.ResourceStrings.Get(-103230212), string.Format(App.Configuration.ResourceStrings.Get(-103230239), this.hcc.ConstParam.CRCPARAMETRU), string.Empty, string.Empty);
                }
                else {
                    this.iaf.Visibility = System.Windows.Visibility.Collapsed;
                }

                if (CommonCore.CommonParam.jeGalrivanFW(this.hcc)) {
                    this.hzv.Visibility = System.Windows.Visibility.Collapsed;
                }
                else {
                    this.StatusIcon541.ToolTip = this.hcb.CreateMessagePanel(CommonCore.Properties.Resources.sHelpMenuHeslo);
                    this.hzv.Visibility = System.Windows.Visibility.Visible;
                    this.hzw.IsChecked = this.hcc.SystemData.Bit_ChranitMenuHeslem;
                }

                if ((this.hcc.ConstParam.UmiSpinPlynTarif || (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(this.hcc.ConstParam)).Typ == Telves.Comms.Core.Enums.TYP.TYP_0x90_SPALNE_TEPLO))) {
                    this.FieldLabel514.Visibility = System.Windows.Visibility.Visible;
                    this.OptionCheck515.Visibility = System.Windows.Visibility.Visible;
                    this.OptionCheck515.IsChecked = this.hcc.SystemData.Bit_PlynarenskaHodinaBezLC;
                }
                else {
                    this.FieldLabel514.Visibility = System.Windows.Visibility.Collapsed;
                    this.OptionCheck515.Visibility = System.Windows.Visibility.Collapsed;
                }
                for (int index = 0; (index < this.hzq.Items.Count); index = (index + 1)) {

                    if ((System.Convert.ToInt32(((System.Windows.Controls.ComboBoxItem)(this.hzq.Items[index])).Tag) == this.hcc.SystemData.CasHlavnihoMenu)) {
                        this.hzq.SelectedIndex = index;
                        break;
                    }
                }
                for (int index = 0; (index < this.hzs.Items.Count); index = (index + 1)) {
                    if ((System.Convert.ToInt32(((System.Windows.Controls.ComboBoxItem)(this.hzs.Items[index])).Tag) == this.hcc.SystemData.CasIRHlavice)) {
                        this.hzs.SelectedIndex = index;
                        break;
                    }
                }
                for (int index = 0; (index < this.hzu.Items.Count); index = (index + 1)) {

                    if ((((Telves.Comms.Core.Enums.PREPINAC)(((System.Windows.Controls.ComboBoxItem)(this.hzu.Items[index])).Tag))
                                == this.hcc.SystemData.Bit_VyznamPrepinace)) {
                        this.hzu.SelectedIndex = index;
                        break;
                    }
                }

                this.hcb.FillComboBox(this.hzo, CommonCore.CommonParam.Dict_Vazby(this.CreateComboItems(0, this.hcc.SystemData)));
                for (int index = 0; (index < this.hzo.Items.Count); index = (index + 1)) {
                    if (this.hcc.SystemData.Umi_RolovatDisplay) {
                        this.hzo.SelectedIndex = (this.hcc.SystemData.Bit_RolovatDisplay ? 1 : 0);
                        break;
                    }
                    this.FindAddressItem(this.hzo, this.hcc.SystemData.AdresaBituChybaSite);
                }
                this.UpdateSchemaVisibility();
                this.hzz.Visibility = System.Windows.Visibility.Collapsed;

                if ((this.IsCompact && (this.hcc.ConstParam.iVerzeSW >= 1.16))) {
                    this.StatusIcon547.ToolTip = this.hcb.CreateMessagePanel(CommonCore.Properties.Resources.sNapovedaRozsireneZobrazeni);
                    this.hzz.Visibility = System.Windows.Visibility.Visible;
                    this.iaa.IsChecked = this.hcc.SystemData.Bit1_RozsireneHlavniZobrazeni;
                }

                this.iab.Visibility = System.Windows.Visibility.Collapsed;
                if (this.hcc.ConstParam.UmiUpravyUS_JednoTlacitko) {
                    this.iab.Visibility = System.Windows.Visibility.Visible;
                    this.iac.IsChecked = this.hcc.SystemData.Bit1_OvladaniJednimTlacitkem;
                    this.iac.IsEnabled = this.CanUseSingleButtonControl();
                }
                if (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(this.hcc.SystemData)).Umi_ELCOR3) {
                    this.hyt.Visibility = System.Windows.Visibility.Visible;
                }
                else {
                    this.hyt.Visibility = System.Windows.Visibility.Collapsed;
                }
                this.UpdateSystemName();

                if (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(this.hcc.SystemData)).Umi_ELCOR3) {
                    this.hxx.Visibility = System.Windows.Visibility.Visible;
                }
            }
        }

        private void ShowTemperatureSettings() {
            float temperature = default(float);
            this.hqs.Visibility = System.Windows.Visibility.Visible;

            if ((((Telves.Comms.Core.DataFabric.PARAM.DLMSSERVERDATA)(this.hcc.FindObjectTypCislo(Telves.Comms.Core.Enums.TYP.TYP_0x9C_DLMSSERVERDATA, 0))) != null)) {
                this.hvs.Visibility = System.Windows.Visibility.Visible;
                this.InfoText412.Text = (CommonCore.Properties.Resources.sTemperature + App.Configuration.ResourceStrings.Get(-103230269));
                temperature = this.hcc.SystemData.VztaznaTeplota1;
                this.ValueBox15AH.Text = temperature.ToString();
                temperature = this.hcc.SystemData.VztaznaTeplota2;
                this.ValueBox15AI.Text = temperature.ToString();
            }
            this.hnq.Visibility = System.Windows.Visibility.Collapsed;
            this.LoadReferenceValues();
            this.UpdateMixtureTypeVisibility();
            this.UpdateVisibility();
        }

        private void ShowCalorificSettings() {
            float calorificValue = default(float);
            this.hnq.Visibility = System.Windows.Visibility.Collapsed;
            this.hvj.Visibility = System.Windows.Visibility.Visible;
            calorificValue = this.hcc.SystemData.SpalneTeplo;

            this.hvm.Text = string.Format(App.Configuration.ResourceStrings.Get(-103253357), ((System.Convert.ToDouble(calorificValue.ToString())
                            * Telves.Comms.Core.Constants.DigitJednotek[this.hcc.SystemData.TypSpalneTeploDefaultJednotka])
                            + Telves.Comms.Core.Constants.OffsetJednotek[this.hcc.SystemData.TypSpalneTeploDefaultJednotka]));

            this.hvr.SelectedIndex = ((int)(this.hcc.SystemData.PodminkyProSpalneTeplo));
        }

        private void ShowPressureSettings() {
            double pressure = default(double);
            this.huv.Visibility = System.Windows.Visibility.Visible;
            this.huy.Visibility = System.Windows.Visibility.Visible;
            this.hnq.Visibility = System.Windows.Visibility.Collapsed;

            pressure = System.Convert.ToDouble(((this.hcc.SystemData.BarometrickyTlak
                            * Telves.Comms.Core.Constants.DigitJednotek[this.hcc.SystemData.TypTlakDefaultJednotka])
                            + Telves.Comms.Core.Constants.OffsetJednotek[this.hcc.SystemData.TypTlakDefaultJednotka]));
            this.huw.Text = pressure.ToString(App.Configuration.ResourceStrings.Get(-103230241));
            this.huz.Text = string.Format(App.Configuration.ResourceStrings.Get(-103230250), ((this.hcc.SystemData.Vyska
                            * Telves.Comms.Core.Constants.DigitJednotek[this.hcc.SystemData.TypVyskaDefaultJednotka])
                            + Telves.Comms.Core.Constants.OffsetJednotek[this.hcc.SystemData.TypVyskaDefaultJednotka]));
            this.UpdateAnalogPanel(this.hcb.FindHardwareInput(this.hcc));
        }

        public void ima(object sender, RoutedEventArgs e) {
            this.iqj();
            this.hnp.Visibility = System.Windows.Visibility.Visible;
            this.hnp.IsEnabled = true;
            this.ibo.Visibility = System.Windows.Visibility.Visible;

            this.hgt.IsChecked = false;
            this.hgu.IsChecked = false;
            this.hgv.IsChecked = false;
            this.hgw.IsChecked = false;
            this.ibv.Visibility = System.Windows.Visibility.Visible;
            if (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(this.hcc.SystemData)).Umi_ELCOR3) {
                this.ibx.Visibility = System.Windows.Visibility.Visible;
            }
            else {
                this.ibx.Visibility = System.Windows.Visibility.Collapsed;
            }
            this.idd.Visibility = System.Windows.Visibility.Collapsed;
            this.ide.Visibility = System.Windows.Visibility.Collapsed;
            this.idg.Visibility = System.Windows.Visibility.Collapsed;
            this.ibz.Visibility = System.Windows.Visibility.Collapsed;
            this.ibr.Visibility = System.Windows.Visibility.Visible;
            this.ibt.Visibility = System.Windows.Visibility.Visible;

            if ((sender == this.hgt)) {
                this.icb.Visibility = System.Windows.Visibility.Collapsed;
                this.hct.jdw = 1;
                this.hct.jdp = this.hgt;
                this.hgt.IsChecked = true;
                this.ibv.Visibility = System.Windows.Visibility.Collapsed;

                this.hcb.FillComboBox(this.ibq, CommonCore.CommonParam.Dict_Rychlosti(this.hcc, true));
                this.hcb.SelectMatchingItem(this.ibq, this.hcc.SystemData.Rychlost_IRHlavice);
                Telves.Comms.Core.Enums.PROTOCOLS protocol;

                if (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(this.hcc.SystemData)).Umi_ELCOR3) {
                    protocol = this.hcc.SystemData.Protokol_IRHlavice;
                }
                else {
                    protocol = this.hcc.SystemData.Protokol;
                }
                this.hcb.SelectMatchingItem(this.ibs, ((int)(protocol)));
                this.ibu.IsChecked = this.hcc.SystemData.BitIR_Kryptovat;
                this.iby.IsChecked = this.hcc.SystemData.BitIR_Logovat;
                this.OptionCheck603.IsChecked = this.hcc.SystemData.BitIR_Nerozoznavat_Adresu;
                this.hnu.Header = CommonCore.Properties.Resources.sNastaveni;
            }
            if ((sender == this.hgu)) {
                this.FillObjectList(true, 0);
                this.hct.jdw = 2;
                this.hct.jdp = this.hgu;
                this.hgu.IsChecked = true;
                this.hcb.FillComboBox(this.ibq, CommonCore.CommonParam.Dict_Rychlosti(this.hcc, false));
                this.hcb.SelectMatchingItem(this.ibq, this.hcc.SystemData.Rychlost_0);
                this.hcb.SelectMatchingItem(this.ibs, ((int)(this.hcc.SystemData.Protokol_0)));
                this.ibu.IsChecked = this.hcc.SystemData.Bit_0_Kryptovat;
                this.iby.IsChecked = this.hcc.SystemData.Bit_0_Logovat;
                this.OptionCheck603.IsChecked = this.hcc.SystemData.Bit_0_Nerozoznavat_Adresu;
                this.ibw.SelectedIndex = this.FindModemIndex(this.hcc.SystemData.Bit_0_Modem);
                this.ApplySelectedModem();

                if (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(this.hcc.SystemData)).Umi_ELCOR3) {
                    this.ShowRestrictionSummary();
                }
                else {
                    this.ibr.Visibility = System.Windows.Visibility.Collapsed;
                    this.ibt.Visibility = System.Windows.Visibility.Collapsed;
                }
                this.hnu.Header = CommonCore.Properties.Resources.sNastaveni;
            }
            if ((sender == this.hgv)) {
                this.hgv.IsChecked = true;

                if (this.hcc.JeZarizeniNaCOM1) {
                    this.hnu.Header = CommonCore.Properties.Resources.sPortJeMaster;
                    this.iqj();
                }
                else {
                    this.FillObjectList(true, 1);
                    this.hct.jdw = 3;
                    this.hct.jdp = this.hgv;
                    this.hcb.FillComboBox(this.ibq, CommonCore.CommonParam.Dict_Rychlosti(this.hcc, false));
                    this.hcb.SelectMatchingItem(this.ibq, this.hcc.SystemData.Rychlost_1);
                    this.hcb.SelectMatchingItem(this.ibs, ((int)(this.hcc.SystemData.Protokol_1)));
                    this.ibu.IsChecked = this.hcc.SystemData.Bit_1_Kryptovat;
                    this.iby.IsChecked = this.hcc.SystemData.Bit_1_Logovat;
                    this.OptionCheck603.IsChecked = this.hcc.SystemData.Bit_1_Nerozoznavat_Adresu;
                    this.ibw.SelectedIndex = this.FindModemIndex(this.hcc.SystemData.Bit_1_Modem);
                    this.ApplySelectedModem();
                    this.hnu.Header = CommonCore.Properties.Resources.sNastaveni;
                }
            }
            if ((sender == this.hgw)) {
                this.hgw.IsChecked = true;
                if (this.hcc.JeZarizeniNaCOM2) {
                    this.hnu.Header = CommonCore.Properties.Resources.sPortJeMaster;
                    this.iqj();
                }
                else {
                    this.FillObjectList(false, 1);
                    this.hct.jdw = 4;
                    this.hct.jdp = this.hgw;
                    this.icb.Visibility = System.Windows.Visibility.Collapsed;
                    this.hcb.FillComboBox(this.ibq, CommonCore.CommonParam.Dict_Rychlosti(this.hcc, false));
                    this.hcb.SelectMatchingItem(this.ibq, this.hcc.SystemData.Rychlost_2);
                    this.hcb.SelectMatchingItem(this.ibs, ((int)(this.hcc.SystemData.Protokol_2)));
                    this.ibu.IsChecked = this.hcc.SystemData.Bit_2_Kryptovat;
                    this.iby.IsChecked = this.hcc.SystemData.Bit_2_Logovat;
                    this.OptionCheck603.IsChecked = this.hcc.SystemData.Bit_2_Nerozoznavat_Adresu;
                    this.ibw.SelectedIndex = this.FindModemIndex(this.hcc.SystemData.Bit_2_Modem);
                    this.hnu.Header = CommonCore.Properties.Resources.sNastaveni;
                }
            }

            this.UpdateProtocolPanel();
        }

		#pragma warning restore 1591

		private const Telves.Comms.Core.Enums.PROTOCOLS ProtocolWithOptions = ((Telves.Comms.Core.Enums.PROTOCOLS)(3));

		internal void UpdateProtocolPanel() {
			this.Panel602.Visibility = System.Windows.Visibility.Collapsed;

			if (((this.ibs.SelectedItem != null)
				&& (ProtocolWithOptions
                        == ((Telves.Comms.Core.Enums.PROTOCOLS)(((System.Windows.Controls.ComboBoxItem)(this.ibs.SelectedItem)).Tag))))) {
				this.Panel602.Visibility = System.Windows.Visibility.Visible;
			}
		}

		#pragma warning disable 1591

        public void imb(object sender, RoutedEventArgs e) {
            this.hgm.Visibility = System.Windows.Visibility.Visible;
            this.hgn.Visibility = System.Windows.Visibility.Visible;
            this.hgg.Visibility = System.Windows.Visibility.Collapsed;
            this.hgf.Visibility = System.Windows.Visibility.Visible;
            this.hgh.Visibility = System.Windows.Visibility.Visible;
            this.hgo.Visibility = System.Windows.Visibility.Collapsed;
            this.hgp.Visibility = System.Windows.Visibility.Collapsed;
            this.hgr.Visibility = System.Windows.Visibility.Collapsed;
            this.hfy.IsChecked = false;
            this.hfz.IsChecked = false;
            this.hga.IsChecked = false;
            this.hgb.IsChecked = false;
            this.hgc.IsChecked = false;
            this.hgd.IsChecked = false;
            if ((sender == this.hfy)) {
                this.hct.jdy = 1;
                this.hct.jdr = this.hfy;
                this.hfy.IsChecked = true;
                this.LoadQuantityList(this.hgf);
                this.hgf.SelectedIndex = this.hct.jec;
            }
            if ((sender == this.hfz)) {
                this.hct.jdy = 2;
                this.hct.jdr = this.hfz;
                this.hfz.IsChecked = true;
                this.LoadParentFilteredItems(this.hgf);
                this.hgf.SelectedIndex = this.hct.jed;

                if (this.hcb.IsRestrictedDevice(this.hcc)) {
                    this.hgm.Visibility = System.Windows.Visibility.Collapsed;
                    this.hgn.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
            if ((sender == this.hga)) {
                this.hct.jdy = 3;
                this.hct.jdr = this.hga;
                this.hga.IsChecked = true;
                this.LoadFilteredByType(this.hgf);
                this.hgf.SelectedIndex = this.hct.jee;
                if (this.hcb.IsRestrictedDevice(this.hcc)) {
                    this.hgm.Visibility = System.Windows.Visibility.Collapsed;
                    this.hgn.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
            if ((sender == this.hgb)) {
                this.hct.jdy = 4;
                this.hct.jdr = this.hgb;
                this.hgb.IsChecked = true;
                this.LoadSubtypeItems(this.hgf);
                this.hgf.SelectedIndex = this.hct.jef;
            }
            if ((sender == this.hgc)) {
                this.hct.jdy = 5;
                this.hct.jdr = this.hgc;
                this.hgc.IsChecked = true;
                this.LoadVelicinaItems(this.hgf);
                this.hgf.SelectedIndex = this.hct.jeg;
            }
            if ((sender == this.hgd)) {
                this.hct.jdy = 6;
                this.hct.jdr = this.hgd;
                this.hgd.IsChecked = true;
                this.FillValueList(this.hgf);
                this.hgf.SelectedIndex = this.hct.jeh;
            }

            if ((this.hgf.Items.Count == 0)) {
                this.hgg.Visibility = System.Windows.Visibility.Visible;
                this.hgf.Visibility = System.Windows.Visibility.Collapsed;
            }
            else {
                this.hgf.Visibility = System.Windows.Visibility.Visible;
            }

            this.ipm(this.hgf, null);
        }

        internal void UpdateSummaryVisibility()
        {
            var result = HasBothFabrics();
            if (result)
            {
                hns.IsEnabled = true;

                if(hcb.jma == global::e.z.AddCom6 || hcb.jma == global::e.z.EditCom6)
                {
                    hnq.Visibility = Visibility.Visible;
                }
            }
            else
            {
                hns.IsEnabled = false;
                hnq.Visibility = Visibility.Collapsed;
            }
        }

        private void ipa(object k, RoutedEventArgs q)
        {

            if (k is CheckBox checkBox && checkBox.IsFocused)
            {

                if (checkBox.DataContext != BindingOperations.DisconnectedSource)
                {
                    hde = true;

                    CommonParam.nastavBit((OBJEKTDATA)((ListItemModel)checkBox.DataContext).Tag, hct.DataSource, checkBox.IsChecked.Value);
                    RefreshView();
                }
            }
        }

        internal void RefreshView()
        {
            RefreshAll();
            imc(hct.jdq, null);
            hhq.Content = BuildArchiveLengthText();
        }

        private void ipc(object k, RoutedEventArgs q)
        {
            var readTask = ilp(k);
        }

        private void ipe(object k, RoutedEventArgs q)
        {
            if (k == ilf)
            {
                hcb.OnTriggerClick(hcb.ConnectButton, null);
            }
            if (k == ilh)
            {
                hcb.OnRefreshClick(hcb.ConnectButton, null);
            }
        }

        private void ipf(object k, RoutedEventArgs q)
        {
            if (hcu == null)
                return;

            var dialog = new ValueEditDialog(hcb, hcc, (OBJEKTCISLODATA)hcu);

            if (!dialog.HasWarning && dialog.IsEquationSet)
            {
                if (dialog.ShowDialog() == true && dialog.CreatedEquation != null)
                {
                    iwl(dialog.CreatedEquation);
                }
            }

            hcc.RebuildRovnice();
            UpdateEquationButton();
            if (hcu.Typ == TYP.IMPULSNI_VYSTUP)
            {
                ins((IMPVYSTUPDATA)hcu);
            }
        }

        private void ipg(object k, RoutedEventArgs q)
        {
            if (k == idf)
            {
                SelectWindowByType(TYPOKNA.SDATAZAPIS);
            }
            if (k == idh)
            {
                SelectWindowByType(TYPOKNA.SDATAZISK);
            }
        }

        // The combo box the page's pieces name hwb; its callers written against another build name it ModeSelector.
        internal ComboBox hwb
        {
            get { return ModeSelector; }
        }

        private void OnSetpointListSelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            bool hasSelection = ((System.Windows.Controls.ListView)sender).SelectedItem != null;
            if (hasSelection) {
                hct.jea = ((System.Windows.Controls.ListView)sender).SelectedIndex;
                iqj();
                hnp.Visibility = System.Windows.Visibility.Visible;
                hnp.IsEnabled = true;
                hnt.Visibility = System.Windows.Visibility.Collapsed;
                hik.Visibility = System.Windows.Visibility.Visible;
                ira();
                inu((Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)((ListItemModel)((System.Windows.Controls.ListView)sender).SelectedItem).Tag);
                iwn();
            }
            iqh(hii);
        }

        private void OnTreeMouseButton(object sender, MouseButtonEventArgs args)
        {
            bool isDeveloperKey = AHoHASP.HASP.HaspInfo.Je_VYVOJ_CELY;
            if (isDeveloperKey) {
                bool isMiddleButton = args.ChangedButton == System.Windows.Input.MouseButton.Middle;
                if (isMiddleButton) {
                    bool hasSelectedNode = !(hcc.SelectedNode is null);
                    if (hasSelectedNode) {
                        hcb.ShowStatusMessage(am.la(-1429770639) + ((Telves.Comms.Core.DataFabric.EntityFabric)hcc.SelectedNode.Tag).XMLExport());
                    }
                }
            }
        }

        private void EditSecondaryValue(object sender, RoutedEventArgs args)
        {
            UnitConversionWindow densityDialog = new UnitConversionWindow(hve.Text, this, hcb);
            if (densityDialog.ShowDialog() == true) {
                hve.Text = densityDialog.result.Value;
                hcc.SystemData.Hutnota = System.Convert.ToSingle((float)hcb.ValidateInput(hve, ConfigTables.ColumnType.Float).payload);
            }
        }

        private void OnConfirmClicked(object sender, RoutedEventArgs args)
        {
            if (hcu == null)
                return;
            iso((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)hcu);
        }

        private void OnEditDataClick(object sender, RoutedEventArgs args)
        {
            AnalogDataDialog analogDialog = new AnalogDataDialog(hcb, (Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)hcu);
            if (analogDialog.ShowDialog() == true) {
                bool reloadExpandedGroup = hcb.jma == (e.z)1 && hfd.IsExpanded;
                if (reloadExpandedGroup) {
                    ilw(hct.jdn, args);
                } else {
                    Telves.Comms.Core.DataFabric.PARAM.PrepisDoOdvozeneVeliciny(hcc, ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)hcu).OwnerTreeNodeStructure, false);
                    bool isSpecialType = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)hcu).Typ == (Telves.Comms.Core.Enums.TYP)30 || ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)hcu).Typ == (Telves.Comms.Core.Enums.TYP)56;
                    if (isSpecialType) {
                        iqw();
                    } else {
                        iqz();
                    }
                    inq((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)hcu);
                }
            }
        }

        private void OnCounterUnitClick(object sender, RoutedEventArgs args)
        {
            CounterUnitDialog counterDialog = new CounterUnitDialog(this);
            if (counterDialog.ShowDialog() == true) {
                ine((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)hcu);
            }
        }

        private void OnExportClick(object sender, RoutedEventArgs args)
        {
            if (sender == ilk) {
                System.Data.DataTable sourceTable = null;
                hcb.ExportReportToPdf(sourceTable, default(ConfigTables.MenuEntry), string.Empty, hcc);
            }
            if (sender == ill) {
                ixt();
                iyb();
                iyd();
            }
        }
    }

    /// <summary>
    /// The MCC code table the restriction summary looks the four restriction codes up in (code,
    /// text). No table of codes exists in the tree, so every code falls through to the summary's
    /// own wording with the raw numbers (as the calculator's CodeTable).
    /// </summary>
    internal static class CodeTable
    {
        internal static readonly object[,] Entries = new object[0, 2];
    }
}
