using AHoHASP;
using System;
using System.IO;
using System.Linq;
using System.Windows.Media.Animation;
using CommonCore;
using Telves.Comms.Core;
using static Telves.Comms.Core.Enums;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.XtraReports.UI;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;
using Telves.Comms.Win.Channels;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Drivers.ElgasII;

namespace App.Resources
{
    public partial class MainWindow
    {
        /// <summary>
        /// Parameters of the channel that plays a saved communication file back (as the
        /// ParamEditor program's CreateFileParams).
        /// </summary>
        internal Telves.Comms.Win.Channels.CommunicationChannelParamsBase Set_File_Port(string path)
        {
            return new Telves.Comms.Win.Channels.FileChannelParams(path);
        }

        /// <summary>
        /// Marks the packet the file playback has reached in the packet log window (as the
        /// ParamEditor program's ListViewHighlighter does in its log view): every row black, the
        /// reached one green.
        /// </summary>
        internal void Highlight(int step)
        {
            for (int i = 0; i < securityTab.PacketList.Items.Count; i++)
            {
                ((ListViewItem)securityTab.PacketList.Items[i]).Foreground = new SolidColorBrush(Colors.Black);
            }
            securityTab.PacketList.SelectedIndex = step;
            securityTab.SelectedIndexLabel.Content = ResourceLookup.GetString(1752820187) + step.ToString();
            ListViewItem item = (ListViewItem)securityTab.PacketList.SelectedItem;
            item.Foreground = new SolidColorBrush(Colors.Green);
            item.BringIntoView();
        }

        /// <summary>
        /// Applies the branding of one program variant (as the GridApplication's
        /// ApplyDeviceTheme): the logo, side and empty-tab images, the styles, the title, the OEM
        /// version and device kind, and the device id, image, default key name and bitmap the
        /// other windows read.
        /// </summary>
        internal void ApplyDeviceView(string logoImage, string leftImage, string emptyTabImage, double emptyTabOpacity, string buttonStyle, string windowStyle, Telves.Comms.Core.Enums.OEM_Version oemVersion, ConfigTables.DeviceKind deviceKind, string deviceId, string deviceImage, string defaultKey, string deviceBitmap)
        {
            LogoImage.Source = LoadImage(logoImage);
            LeftImage.Source = LoadImage(leftImage);
            EmptyTabHint.Source = LoadImage(emptyTabImage);
            EmptyTabHint.Opacity = emptyTabOpacity;
            // The application-wide key is the name of the main style, the one the default branding
            // passes as the window style.
            System.Windows.Application.Current.Resources[StringTable.Get(1752801231)] = (System.Windows.Style)FindResource(buttonStyle);
            Style = (System.Windows.Style)FindResource(windowStyle);
            Title = DetectEnvironmentName();
            DeviceVersion = oemVersion;
            DeviceKindValue = deviceKind;
            DeviceId = deviceId;
            DeviceImage.Source = LoadImage(deviceImage);
            DefaultKey = defaultKey;
            DeviceBitmap = LoadImage(deviceBitmap);
        }
            // The security information the driver last reported for the connected device.
        internal InformationUserCreateTariff InformationUserCreateTariffWin;

        /// <summary>
        /// The device's security information as ProcessUserRequest receives it from the driver
        /// (written from that caller, the only one): the device and its InformaceZabezpeceniPristroj.
        /// </summary>
        internal sealed class InformationUserCreateTariff
        {
            internal readonly Telves.Comms.Core.Devices.ElgasIIDevice Device;

            internal readonly Telves.Comms.Core.DataFabric.INFORMACE_ZABEZPECENY_PRISTROJ Information;

            internal InformationUserCreateTariff(Telves.Comms.Core.Devices.ElgasIIDevice device)
            {
                Device = device;
                Information = device.InformaceZabezpeceniPristroj;
            }
        }

        /// <summary>
        /// The device status as text (as the GridApplication's BuildStatusReport, whose
        /// FormatDlmsStatus and HasDlmsMode this window has as FormatDlmsStatus and IsModemActive):
        /// the system line (warning, error or OK), the devices that do not communicate or report
        /// errors, the status bits and billing archive status, and with a modem the modes; an
        /// empty section reads OK, a missing snapshot sNedostupne.
        /// </summary>
        internal string BuildStatusReport(ACTUAL_INFORMATION information)
        {
            string report = CommonCore.Properties.Resources.sNedostupne;
            if (information != (EntityFabric)null)
            {
                string systemState = string.Empty;
                if (information.OkamzityStatus.warning && information.OkamzityStatus.error)
                {
                    systemState = CommonCore.Properties.Resources.sVarovani + ", " + CommonCore.Properties.Resources.sChyba;
                }
                else
                {
                    if (information.OkamzityStatus.warning)
                    {
                        systemState = CommonCore.Properties.Resources.sVarovani;
                    }
                    if (information.OkamzityStatus.error)
                    {
                        systemState = CommonCore.Properties.Resources.sChyba;
                    }
                }
                string devices = string.Empty;
                foreach (string device in information.nocommunicateDevices)
                {
                    devices = devices + "  " + device + ": " + CommonCore.Properties.Resources.sChybaKomunikace + "\r\n";
                }
                foreach (string device in information.errorDevices)
                {
                    devices = devices + "  " + device + ": " + CommonCore.Properties.Resources.sChyba + "\r\n";
                }
                string statuses = string.Empty;
                foreach (INFORMACEBITUSTATUSU warning in information.OkamzityStatus.warnings)
                {
                    statuses = statuses + "  " + warning.NazevLng + "\r\n";
                }
                foreach (INFORMACEBITUSTATUSU error in information.OkamzityStatus.errors)
                {
                    statuses = statuses + "  " + error.NazevLng + "\r\n";
                }
                if (information.OkamzityStatus.billingArchiveStatus != string.Empty)
                {
                    statuses = statuses + CommonCore.Properties.Resources.sZaznam + ": " + information.OkamzityStatus.billingArchiveStatus + "\r\n";
                }
                string modes = string.Empty;
                if (IsModemActive())
                {
                    modes = CommonCore.Properties.Resources.sMod + ":\r\n";
                    foreach (INFORMACEBITUSTATUSU mode in information.OkamzityStatus.modes)
                    {
                        modes = modes + "  " + mode.NazevLng + "\r\n";
                    }
                }
                if (systemState == string.Empty)
                {
                    systemState = CommonCore.Properties.Resources.sOK;
                }
                if (devices == string.Empty)
                {
                    devices = "  " + CommonCore.Properties.Resources.sOK + "\r\n";
                }
                if (statuses == string.Empty)
                {
                    statuses = "  " + CommonCore.Properties.Resources.sOK + "\r\n";
                }
                report = CommonCore.Properties.Resources.sSystem + ": " + systemState + "\r\n"
                    + CommonCore.Properties.Resources.sZarizeni + ":\r\n" + devices
                    + CommonCore.Properties.Resources.sStatus + FormatDlmsStatus(information) + ":\r\n" + statuses
                    + modes;
            }
            return report;
        }

        /// <summary>
        /// Serial parameters of the chosen connection row (as the ParamEditor program's
        /// CreateRs232Params): the port name, the baud rate stored as text, and the one timeout
        /// both directions take.
        /// </summary>
        internal CommunicationChannelParamsBase CreateSerialParams(DataTable port, int i)
        {
            return new Rs232ChannelParams
            {
                PortName = port.Rows[i].Field<string>(ResourceLookup.GetString(1752821702)),
                BaudRate = int.Parse(port.Rows[i].Field<string>(ResourceLookup.GetString(1752819778))),
                ReadTimeout = port.Rows[i].Field<int>(ResourceLookup.GetString(1752821716)),
                WriteTimeout = port.Rows[i].Field<int>(ResourceLookup.GetString(1752821716))
            };
        }

        /// <summary>
        /// TCP parameters of the chosen connection row (as the ParamEditor program's
        /// CreateTcpParams): only the timeouts come from the row.
        /// </summary>
        internal CommunicationChannelParamsBase CreateTcpParams(DataTable port, int i)
        {
            return new TcpChannelParams
            {
                ReadTimeout = port.Rows[i].Field<int>(ResourceLookup.GetString(1752821716)),
                WriteTimeout = port.Rows[i].Field<int>(ResourceLookup.GetString(1752821716))
            };
        }

        /// <summary>
        /// The key text of the key chosen in the settings (its key number), from the key table that
        /// StoreKeysInTable fills (as the GridApplication's FindMatchingKey): with no key chosen a
        /// factory key uses none and any other key uses the first; empty when no row matches.
        /// </summary>
        internal string FindChannelKey()
        {
            int number = ConfigTable.Rows[0].Field<int>(ResourceLookup.GetString(1752818847));
            if (number == 0)
            {
                if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
                {
                    return string.Empty;
                }
                number = 1;
            }
            foreach (DataRow row in ChannelTable.Rows)
            {
                if (row.Field<int?>(ResourceLookup.GetString(1752815771)) == number)
                {
                    return row.Field<string>(ResourceLookup.GetString(1752818820));
                }
            }
            return string.Empty;
        }

        // The driver's messages that ProcessUserRequest hands to the UI thread: each shows the
        // message the driver sent with it (kept in lastProgressArgs).
        private void PrihlasenieLabel()
        {
            ShowError(lastProgressArgs.StringCommError);
        }

        // A refused password is forgotten, so the next connection asks for it again.
        private void ResolvePassword()
        {
            ClearPassword();
            ShowError(lastProgressArgs.StringCommError);
        }

        private void PreliminaryAccess()
        {
            ShowError(lastProgressArgs.StringCommError);
        }

        private void AHTariffDetect()
        {
            ShowError(lastProgressArgs.StringCommError);
        }

        // As ShowReadyState leaves the progress bar.
        private void ResetProgressBar()
        {
            LoadProgress.Value = 0.0;
            StatusLabel.Content = string.Empty;
        }

        /// <summary>
        /// Opens the data folder in the shell (as the GridApplication's OpenDocument opens its
        /// archive folder); a failure is shown, not thrown.
        /// </summary>
        private void OpenDocumentation()
        {
            try
            {
                Process.Start(new ProcessStartInfo(DataFolder) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// The protocols named for the device's OEM version, the first selected (as the
        /// Configuration program's FillProtocolList, called at the same place of its station row).
        /// </summary>
        internal void FillModeList(ComboBox comboBox)
        {
            comboBox.ItemsSource = CommonCore.CommonParam.SeznamProtokoluProgram_RenamePelmelio(DeviceVersion);
            comboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Pakistan OEM only (as the Configuration program's InitializeOnDispatcher): on the UI
        /// thread, the busy state and the search message, then the IR head's user area of the one
        /// connected USB key, read once into CachedBlob, which the driver gets as its header.
        /// </summary>
        internal void ShowLoadingProgress()
        {
            if (PARAM.Je_OEM_Pakistan(DeviceVersion))
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    ShowBusyState();
                    LoadProgress.Maximum = 100.0;
                    LoadProgress.Value = 50;
                    StatusLabel.Content = CommonCore.Properties.Resources.sHledam + " " + CommonCore.Properties.Resources.sIR_Hlavice;
                    try
                    {
                        Mouse.OverrideCursor = Cursors.Wait;
                        if (CachedBlob == null)
                        {
                            DeviceListWindow devices = new DeviceListWindow(this);
                            devices.RefreshDevices(true);
                            if (devices.devicesList.Items.Count > 0)
                            {
                                CachedBlob = devices.ReadUserArea(((DeviceListWindow.PortItem)devices.devicesList.Items[0]).Serial);
                            }
                        }
                    }
                    finally
                    {
                        Mouse.OverrideCursor = null;
                    }
                });
            }
        }

        /// <summary>
        /// The report's header lines (as the GridApplication's BuildReportHeader): station,
        /// serial number, device, export time and year of manufacture (the serial's first two
        /// characters).
        /// </summary>
        internal List<string> BuildReportHeader(TreeStructure tree)
        {
            List<string> lines = new List<string>();
            if (tree != null)
            {
                lines.Add(string.Empty);
                lines.Add(string.Empty);
                lines.Add(CommonCore.Properties.Resources.sSystem);
                lines.Add(CommonCore.Properties.Resources.sIdentifikaceStanice + ": " + tree.SystemData.NazevStanice);
                lines.Add(CommonCore.Properties.Resources.sVyrobniC + ": " + tree.ConstParam.VyrobniCisloPristrojeText);
                lines.Add(CommonCore.Properties.Resources.sZarizeni + ": " + CommonCore.CommonParam.dejNazevSystemuBezAdresy(tree));
                lines.Add(CommonCore.Properties.Resources.sCas + ": " + CommonCore.Properties.Resources.sExport + ": " + FormatTimestamp(DateTime.Now));
                string year;
                try
                {
                    year = tree.ConstParam.VyrobniCisloPristrojeText.Substring(0, 2);
                }
                catch
                {
                    year = CommonCore.Properties.Resources.sNenalezeno;
                }
                lines.Add(CommonCore.Properties.Resources.sRokVyroby + "\r\n" + year);
                lines.Add(string.Empty);
                lines.Add(string.Empty);
            }
            return lines;
        }

        /// <summary>
        /// Appends each column's unit to its name (as the Configuration program's
        /// AppendUnitsToColumns): a column named after a numbered object gets " [unit]", the unit
        /// of its analog type or its own unit text, "-" when there is none.
        /// </summary>
        internal DataTable AppendUnitsToColumns(DataTable table, TreeStructure tree)
        {
            for (int i = 0; i < table.Columns.Count; i++)
            {
                foreach (OBJEKTDATA item in tree.ListOfAll(null))
                {
                    string header = string.Empty;
                    string unit = "-";
                    if (item is OBJEKTCISLODATA)
                    {
                        header = CommonCore.CommonParam.dejNazevOznaceni((OBJEKTCISLODATA)item);
                    }
                    if (item is ANALOGDATA && (int)((ANALOGDATA)item).TypJednotky != 0xff)
                    {
                        unit = Telves.Comms.Core.ResourceString.GetJednotky(((ANALOGDATA)item).TypJednotky);
                    }
                    if (item is VELICINAJEDNDESETINYDATA)
                    {
                        unit = ((VELICINAJEDNDESETINYDATA)item).Jednotky;
                        if (unit == string.Empty)
                        {
                            unit = "-";
                        }
                    }
                    if (header != string.Empty && table.Columns[i].ColumnName == header)
                    {
                        table.Columns[i].ColumnName = table.Columns[i].ColumnName + " [" + unit + "]";
                    }
                }
            }
            return table;
        }

        /// <summary>
        /// Writes a report to PDF (as the ParamEditor program's ExportReportToPdf): under the
        /// given name, or with none in the data folder under the station's protocol name; its
        /// lines are the header of the tree, then the options' lines, else the table's rows (a
        /// tree alone gives its header). Nothing to print writes nothing; a failure is shown.
        /// </summary>
        internal void ExportReportToPdf(DataTable table, ConfigTables.MenuEntry options, string fileName, TreeStructure tree)
        {
            try
            {
                string path = fileName == string.Empty ? System.IO.Path.Combine(GetDataFolder(), BuildStationName(TYPE_NAME_DT.telves_protocol, tree) + ".pdf") : fileName;
                List<string> lines = new List<string>();
                if (options.Options != null)
                {
                    lines.AddRange(options.Options);
                }
                else if (table != null)
                {
                    foreach (DataRow row in table.Rows)
                    {
                        lines.Add(string.Join("\t", row.ItemArray));
                    }
                }
                if (lines.Count > 0 || tree != null)
                {
                    lines.InsertRange(0, BuildReportHeader(tree));
                    XtraReport report = new XtraReport();
                    DetailBand detail = new DetailBand();
                    foreach (string line in lines)
                    {
                        detail.Controls.Add(new XRLabel { Text = line });
                    }
                    report.Bands.Add(detail);
                    report.ExportToPdf(path);
                    ShowLogEntry(CommonCore.Properties.Resources.sPrikazProveden, path);
                }
            }
            catch (Exception ex)
            {
                ShowError(CommonCore.Properties.Resources.sChybaOperace + ex.Message);
            }
        }
    

        // The page's section and access level (DetailPage names them jlf and jma; the Configuration
        // version's DisplayModeSetting and CurrentAccess).
        internal global::e.ai jlf;

        internal global::e.z jma;

        // The members below are the Configuration version's host members that the parameter page
        // (DetailPage) calls, as that version has them.
		public bool IsTypeA(TreeStructure structure)
		{
			bool result = ((OBJEKTDATA)structure.SystemData).Typ == TYP.TELMO_BTSU_TLACITKO;
			return result;
		}

		public bool IsTypeB(TreeStructure structure)
		{
			bool result = ((OBJEKTDATA)structure.SystemData).Typ == TYP.TELMO_EC3_ZESILOVAC;
			return result;
		}

		public bool IsTypeC(TreeStructure structure)
		{
			bool result = ((OBJEKTDATA)structure.SystemData).Typ == TYP.TELMO_EC3_MIKROCLIENT;
			return result;
		}

		public bool IsTypeD(TreeStructure structure)
		{
			bool result = ((OBJEKTDATA)structure.SystemData).Typ == TYP.TELMO_EC3_MODUL_BTSU;
			return result;
		}

        internal void SetPanelVisibility(
          System.Windows.Window window,
          global::e.ViewModes.PanelKind panel,
          System.Windows.Visibility visibility)
        {

            if (this.jma == global::e.z.RenamePelmelio)
                visibility = System.Windows.Visibility.Visible;
            global::e.ViewModes.PanelKind kind = panel;

            if (kind != global::e.ViewModes.PanelKind.S)
            {
                if (kind != global::e.ViewModes.PanelKind.N)
                    return;
                var editorWindow = (DetailPage)window;
                editorWindow.ibt.Visibility = visibility;
            }
            else
                ((MainWindow)window).SecondaryButton.Visibility = visibility;
        }

        internal string FormatDateShort(
          DateTime date)
        {
            var text = date.ToString(MainApplication.GetPrimaryValue());
            return text;
        }

        internal void AnimateFade(
          System.Windows.UIElement element,
          bool start,
          bool forever,
          double repeatCount)
        {
            try
            {
                if (start)
                {
                    var doubleAnimation = new System.Windows.Media.Animation.DoubleAnimation(0.0, 1.0,
                      new System.Windows.Duration(TimeSpan.FromSeconds(1.5)));
                    if (forever)
                        doubleAnimation.RepeatBehavior = System.Windows.Media.Animation.RepeatBehavior.Forever;
                    else
                        doubleAnimation.RepeatBehavior =
                          new System.Windows.Media.Animation.RepeatBehavior(repeatCount);

                    doubleAnimation.AutoReverse = true;
                    element.BeginAnimation(System.Windows.UIElement.OpacityProperty, (System.Windows.Media.Animation.AnimationTimeline)doubleAnimation);
                }
                else
                    element.BeginAnimation(System.Windows.UIElement.OpacityProperty,
                      (System.Windows.Media.Animation.AnimationTimeline)null);
            }
            catch
            {
            }
        }

        internal object FindHardwareInput(PARAM.TreeStructure sTreeFor)
        {
                for (int i = 0; i < sTreeFor.Nodes[0].Nodes.Count; i++)
                {
                    if (sTreeFor.Nodes[0].Nodes[i].Tag.Attrib.HardwarePristroje)
                    {
                        for (int j = 0; j < sTreeFor.Nodes[0].Nodes[i].Nodes.Count; j++)
                        {

                            if (sTreeFor.Nodes[0].Nodes[i].Nodes[j].Tag is PARAM.ANALOGDATA && ((PARAM.ANALOGDATA)sTreeFor.Nodes[0].Nodes[i].Nodes[j].Tag).Vstup == 3) return sTreeFor.Nodes[0].Nodes[i].Nodes[j].Tag;
                        }
                    }
                }
            return null;
        }

        internal object FindInputByType(PARAM.TreeStructure sGTreeFor)
        {
            for (int i = 0; i < sGTreeFor.Nodes[0].Nodes.Count; i++)
            {
                if (sGTreeFor.Nodes[0].Nodes[i].Tag.Typ == TYP.PT)
                {
                    for (int j = 0; j < sGTreeFor.Nodes[0].Nodes[i].Nodes.Count; j++)
                    {

                        if (sGTreeFor.Nodes[0].Nodes[i].Nodes[j].Tag is PARAM.ANALOGDATA && ((PARAM.ANALOGDATA)sGTreeFor.Nodes[0].Nodes[i].Nodes[j].Tag).Vstup == 7) return sGTreeFor.Nodes[0].Nodes[i].Nodes[j].Tag;
                    }
                }
            }
            return null;
        }

        internal object FindAnalogByChannel(PARAM.TreeStructure sGdfffTreeFor, global::e.ViewModes.AnalogChannel t)
        {
            for (int i = 0; i < sGdfffTreeFor.Nodes[0].Nodes.Count; i++)
            {
                if (sGdfffTreeFor.Nodes[0].Nodes[i].Tag.Typ == TYP.MM)
                {
                    for (int j = 0; j < sGdfffTreeFor.Nodes[0].Nodes[i].Nodes.Count; j++)
                    {

                        if (sGdfffTreeFor.Nodes[0].Nodes[i].Nodes[j].Tag is PARAM.ANALOGDATA && ((PARAM.ANALOGDATA)sGdfffTreeFor.Nodes[0].Nodes[i].Nodes[j].Tag).Vstup == (byte)t) return sGdfffTreeFor.Nodes[0].Nodes[i].Nodes[j].Tag;
                    }
                }
            }
            return null;
        }

        internal void FillComboBox(System.Windows.Controls.ComboBox sComboBoxu, Dictionary<object, string> sList)
        {

             sComboBoxu.Items.Clear();
             foreach (var dd in sList)
             {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = dd.Value;
                item.Tag = dd.Key;
                sComboBoxu.Items.Add(item);
            }
        }

        public void SelectMatchingItem(System.Windows.Controls.ComboBox comboBox, object textItemu)
        {
            for (int m = 0; m < comboBox.Items.Count; m++)
            {
                var vse = comboBox.Items[m] as ComboBoxItem;
                var bbox = comboBox.Items[m] as ComboBoxItem;

                if (textItemu is VOLANINA &&
                bbox != null && (VOLANINA)bbox.Tag == (VOLANINA)textItemu)
                {
                     comboBox.SelectedIndex = m;
                    break;
                }
                else if (textItemu is TYPOKNA &&
                vse != null && (TYPOKNA)vse.Tag == (TYPOKNA)textItemu)
                {
                    comboBox.SelectedIndex = m;
                    break;
                }
                else if (textItemu is TYPMODEMU &&
                vse != null && (TYPMODEMU)vse.Tag == (TYPMODEMU)textItemu)
                {
                    comboBox.SelectedIndex = m;
                    break;
                }
                else if ((textItemu is int) && vse != null && (int)Convert.ToInt32(vse.Tag) == (int)textItemu)
                {
                    comboBox.SelectedIndex = m;
                    break;
                }
                else if ((textItemu is byte) && vse != null && (byte)Convert.ToByte(vse.Tag) == (byte)textItemu)
                {
                    comboBox.SelectedIndex = m;
                    break;
                }
            }
        }

        internal void CopyToClipboard(string sInformate)
        {
            try
            {
                string textToCopy = sInformate;
                System.Windows.Clipboard.SetText(textToCopy);

            }
            catch
            {
                string chybaCopyBoard = CommonCore.Properties.Resources.sChybaCompyBoard;
                System.Console.WriteLine(chybaCopyBoard);
                ShowError(chybaCopyBoard);
            }

         }

		// The key roles the feature checks compare with (as the Configuration program's MainWindow).
		private const int RoleKeyUpdate = 1312;
		private const int RoleKeyFtd2xx = 1557;
		private const int RoleKeyFtd2xx2020 = 1558;

		internal bool IsFeatureEnabled(global::e.ViewModes.FeatureKind mode)
		{
			bool result;
			switch (mode)
			{

			default:
				result = false;
				break;
			case (global::e.ViewModes.FeatureKind)0:
			case (global::e.ViewModes.FeatureKind)5:
				result = true;
				break;
			case (global::e.ViewModes.FeatureKind)1:
			case (global::e.ViewModes.FeatureKind)2:
			case (global::e.ViewModes.FeatureKind)3:
			case (global::e.ViewModes.FeatureKind)4:
				result = HASP.HaspInfo.jeTovarniKlic;
				break;
			case (global::e.ViewModes.FeatureKind)6:
				result = (HASP.HaspInfo.Je_VYVOJ_SW || HASP.HaspInfo.Je_TESTOVACI);
				break;
			case (global::e.ViewModes.FeatureKind)7:
				result = (HASP.HaspInfo.Je_VYVOJ_SW || HASP.HaspInfo.Je_TESTOVACI || (int)HASP.HaspInfo.RoleKlic == RoleKeyUpdate);
				break;
			case (global::e.ViewModes.FeatureKind)8:
				result = (HASP.HaspInfo.Je_USA_spoluprace || (int)HASP.HaspInfo.RoleKlic == RoleKeyFtd2xx || (int)HASP.HaspInfo.RoleKlic == RoleKeyFtd2xx2020);
				break;
			case (global::e.ViewModes.FeatureKind)9:

				result = (HASP.HaspInfo.jeTovarniKlic && DataRowExtensions.Field<int>(this.ArchiveTable2.Rows[0], "Key_Role") == 2);
				break;
			}
			return result;
		}

        internal global::e.ViewModes.ViewMode CurrentViewMode;

        internal bool HasFeature(global::e.ViewModes.AccessRight right)
        {
            return AHoHASP.HASP.HaspInfo.jeTovarniKlic;
        }

        public DataTable ArchiveTable2 = new DataTable();

        public System.String ConfigFolder = string.Empty;

        internal System.String LastWarning = string.Empty;

        internal string BuildStationLabel(Telves.Comms.Core.DataFabric.PARAM.TreeStructure structure) {
            string label = CommonCore.Properties.Resources.sIdentifikaceStanice + App.Configuration.ResourceStrings.jj(-103267667) + structure.SystemData.NazevStanice + App.Configuration.ResourceStrings.jj(-103266925) + CommonCore.Properties.Resources.sVyrobniC + App.Configuration.ResourceStrings.jj(-103267667) + structure.ConstParam.VyrobniCisloPristrojeText;
            return label;
        }

        internal string BuildFileName(Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT nameType, Telves.Comms.Core.DataFabric.PARAM.TreeStructure structure) {
            if (structure != null) {
                switch (nameType) {
                    case (Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT)1:
                        return structure.SystemData.NazevStaniceJakoCesta;
                    case (Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT)2:
                        return structure.ConstParam.VyrobniCisloPristrojeText;
                    case (Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT)3:
                        return structure.ConstParam.VyrobniCisloPristrojeText + App.Configuration.ResourceStrings.jj(-103267745) + structure.SystemData.NazevStaniceJakoCesta;
                }
            }
            return CommonCore.Properties.Resources.sExport;
        }

		internal OEM_Version OemVersion;

		internal global::e.ViewModes.DeviceKind DateTimeSource2;

            // The selected item's value of a combo filled by FillComboBox (as the ParamEditor
        // program's GetSelectedTag, called at the page's twin statement).
        internal object bpw(ComboBox box)
        {
            ComboBoxItem item = box.SelectedItem as ComboBoxItem;
            return item != null ? item.Tag : null;
        }

        // A notice in the message dialog, shown on the UI thread (the DialogLauncher's job; the
        // ParamEditor program's ShowMessage at the page's twin statements).
        internal void bjn(string message)
        {
            DialogLauncher launcher = new DialogLauncher();
            launcher.owner = this;
            launcher.message = message;
            Application.Current.Dispatcher.Invoke(new Action(launcher.OpenDialog));
        }

        // The device checks the page asks of the tree: no piece of any version holds their rule
        // (the ParamEditor program settles its own the same way), so each gives the answer that
        // restricts nothing: every unit, panel and entry stays shown and editable.
        internal bool bls(TreeStructure tree)
        {
            return false;
        }

        internal bool IsForeignProduct(TreeStructure tree)
        {
            return false;
        }

        internal bool IsEditRestricted(TreeStructure tree)
        {
            return false;
        }

        internal bool IsRestrictedDevice(TreeStructure tree)
        {
            return false;
        }

        internal bool IsNormLocked(TreeStructure tree)
        {
            return false;
        }

        internal bool HasFixedAnalogInputs(TreeStructure tree)
        {
            return false;
        }

        // The tree the page shows a node of is the one this window works with (the page sets it
        // the same way when it builds a new tree).
        internal void jxp(TreeStructure tree)
        {
            CurrentTreeStructure = tree;
        }

        // A node the page has just added becomes the selection of its tree.
        internal void juc(TreeNodeStructure node)
        {
            node.TreeStructure.SelectedNode = node;
        }

        // Which filter toggles of the page's logbook section the device offers (the Configuration
        // program's UpdateDetailVisibility at the same place).
        internal void jru(DetailPage editor)
        {
            if (IsTypeC(CurrentTreeStructure) || IsTypeD(CurrentTreeStructure))
                editor.hgu.Visibility = Visibility.Visible;
            if (IsTypeB(CurrentTreeStructure) || IsTypeC(CurrentTreeStructure))
                editor.hgv.Visibility = Visibility.Visible;
            if (IsTypeC(CurrentTreeStructure))
            {
                editor.hgw.Visibility = Visibility.Collapsed;
                if (HASP.HaspInfo.Je_VYVOJ_CELY)
                    editor.hgw.Visibility = Visibility.Visible;
            }
            if (IsTypeD(CurrentTreeStructure))
            {
                editor.hgv.Visibility = Visibility.Collapsed;
                editor.hgw.Visibility = Visibility.Collapsed;
            }
            if (HASP.HaspInfo.Je_VYVOJ_CELY)
            {
                editor.hgu.Visibility = Visibility.Visible;
                if (IsTypeA(CurrentTreeStructure))
                {
                    editor.hgv.Visibility = Visibility.Visible;
                    editor.hgw.Visibility = Visibility.Visible;
                }
            }
            if (!((OBJEKTDATA)editor.hcc.SystemData).Umi_ELCOR3)
            {
                editor.hgv.Visibility = Visibility.Collapsed;
                editor.hgw.Visibility = Visibility.Collapsed;
            }
        }
    }
}
