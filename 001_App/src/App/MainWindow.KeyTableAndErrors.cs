/*
 * These MainWindow members read a licence key table and pick the 16-byte key for the configured
 * key number. They also route communication errors, fill the serial connection combo boxes, export
 * reports and charts to PDF, and apply per-OEM styling. Key data flows ReadKeyTable → FillKeyTable
 * → FindMatchingKey → GetKeyBytes, and each call rebuilds the table from the licence stream. Read
 * results go through HandleReadError, which throws, while caught exceptions go through
 * HandleCommError, which decides on resets and whether LogException runs. Shared state includes
 * LastError, OemVersion and the headUserArea field, which LoadSerialFromDevice
 * fills once.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Animation;
using Telves.Comms.Core;
namespace App
{
    public sealed partial class MainWindow : System.Windows.Window {
        /// <summary>
        /// Returns seven 16-byte slots. A slot keeps all zero bytes unless a matching line fills
        /// it, so a line missing from the licence gives a zeroed key rather than null.
        /// </summary>
        internal byte[][] ReadKeyTable() {
            System.IO.MemoryStream memoryStream;
            memoryStream = this.LoadLicense().streamBytes;
            byte[][] array;
            // Seven slots, one for each leading digit '1' to '7' that the line filter accepts.
            array = new byte[7][];
            int i;
            i = 0;
            for (; ; )
            {
                bool flag;
                flag = i < array.Length;
                if (!flag)
                {
                    break;
                }
                array[i] = new byte[16];
                i++;
            }
            // Rewinding makes every call parse the whole licence stream, even if an earlier reader
            // left the position at the end.
            memoryStream.Position = 0L;
            System.IO.StreamReader streamReader;
            streamReader = new System.IO.StreamReader(memoryStream);
            streamReader.BaseStream.Position = 0L;
            bool flag2;
            flag2 = streamReader != null;
            if (flag2)
            {
                string text;
                for (; ; )
                {
                    string text2;
                    text2 = streamReader.ReadLine();
                    text = text2;
                    bool flag5;
                    // Parsing stops at the end of the stream or at the first empty line, so any
                    // lines after a blank one are ignored.
                    flag5 = text2 != null && text.Length > 0;
                    if (!flag5)
                    {
                        break;
                    }
                    bool flag3;
                    // A valid line is 34 characters: a digit, a space and 32 hex digits, which is
                    // 2 + 16 × 2. The digit picks the slot through text[0] - '1', so "3 ..." fills
                    // index 2. A later line with the same digit overwrites the earlier one.
                    flag3 = text.Length == 34 && text[0] >= '1' && text[0] <= '7' && text[1] == ' ';
                    if (flag3)
                    {
                        int j;
                        for (j = 0; j < 16; j++)
                        {
                            // Byte j comes from the hex pair at offset 2 + 2j. So j = 0 reads
                            // characters 2–3 and j = 15 reads characters 32–33. AllowHexSpecifier
                            // parses the pair as hex with no prefix.
                            array[(int)(text[0] - '1')][j] = byte.Parse(text.Substring(2 + 2 * j, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                        }
                    }
                }
                // Closing the reader also closes the MemoryStream it wraps.
                streamReader.Close();
                return array;
            }
            return null;
        }
        /// <summary>
        /// Pairs the rows of BuildNumberedTable with keys by position. Row n gets the number n + 1
        /// and the hex text of keys[n]. The byte count per key comes from keys[0].Length, which is
        /// 16 from ReadKeyTable. With null keys, a message is shown and the table comes back
        /// unfilled.
        /// </summary>
        internal System.Data.DataTable FillKeyTable(byte[][] keys) {
            int num;
            num = 0;
            string text;
            text = string.Empty;
            System.Data.DataTable dataTable;
            dataTable = this.BuildNumberedTable();
            bool flag;
            flag = keys == null;
            if (!flag)
            {
                foreach (System.Data.DataRow dataRow in dataTable.Rows)
                {
                    for (int i = 0; i < keys[0].Length; i++)
                    {
                        // Each byte is formatted with the same fixed format string and appended,
                        // building one string per key.
                        text += keys[num][i].ToString(StringTable.dje_zR4969SHZ_ejd(-434675612));
                    }
                    num++;
                    System.Data.DataRowExtensions.SetField<int?>(dataRow, StringTable.dje_zR4969SHZ_ejd(-434670160), new int?(num));
                    System.Data.DataRowExtensions.SetField<string>(dataRow, StringTable.dje_zR4969SHZ_ejd(-434686298), text);
                    // Clearing the text here keeps the next row from starting with the previous
                    // key's text.
                    text = string.Empty;
                }
            }
            else
            {
                ShowMessage(global::CommonCore.Properties.Resources.sSpatneHesloKlice);
            }
            return dataTable;
        }
        /// <summary>
        /// Returns the key text whose number equals the configured key number, or an empty string
        /// when no row matches. A setting of 0 gives an empty string when jeTovarniKlic is set and
        /// falls back to key 1 otherwise. Example: a setting of 3 selects the row numbered 3, which
        /// holds the line that began with "3 ".
        /// </summary>
        internal string FindMatchingKey() {
            int num2;
            System.Data.DataTable dataTable;
            dataTable = this.FillKeyTable(this.ReadKeyTable());
            string text2;
            text2 = string.Empty;
            // Only the first row of SettingsTable is read, so the table must hold at least one
            // row.
            num2 = System.Data.DataRowExtensions.Field<int>(this.SettingsTable.Rows[0], StringTable.dje_zR4969SHZ_ejd(-434686115));
            bool flag;
            flag = num2 == 0;
            if (flag)
            {
                bool flag2;
                flag2 = AHoHASP.HASP.HaspInfo.jeTovarniKlic;
                if (flag2)
                {
                    return string.Empty;
                }
                num2 = 1;
            }
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                System.Data.DataRow dataRow;
                dataRow = dataTable.Rows[i];
                int num3;
                // The stored number is cut to 16 bits by the ushort cast before the comparison.
                // For the small row numbers FillKeyTable writes, this changes nothing.
                num3 = (ushort)System.Data.DataRowExtensions.Field<int>(dataRow, StringTable.dje_zR4969SHZ_ejd(-434670160));
                bool flag3;
                flag3 = num3 == num2;
                if (flag3)
                {
                    return System.Data.DataRowExtensions.Field<string>(dataRow, StringTable.dje_zR4969SHZ_ejd(-434686298));
                }
            }
            return text2;
        }
        /// <summary>
        /// Gives null when CheckFactoryFlag is true or FindMatchingKey finds nothing. Otherwise it
        /// turns the hex text back into 16 bytes, the reverse of FillKeyTable's formatting.
        /// </summary>
        internal byte[] GetKeyBytes() {
            int index;
            byte[] result;
            result = null;
            bool flag;
            flag = this.CheckFactoryFlag();
            if (!flag)
            {
                string key = this.FindMatchingKey();
                bool flag2;
                flag2 = key != string.Empty;
                if (flag2)
                {
                    result = new byte[16];
                    for (index = 0; index < result.Length; index++)
                    {
                        // Byte i is built from characters 2i and 2i + 1, so the key text must hold
                        // at least 32 characters.
                        result[index] = Telves.Comms.Core.ElgasConvert.HexToByte(key[index * 2], key[index * 2 + 1]);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Runs two checks in order and returns normally only when both pass. First, a
        /// NackException with code KL_SIZE stored in dataObject is rethrown. Second, any error in
        /// the error field is recorded and rethrown. Before either throw, the progress display is
        /// reset.
        /// </summary>
        internal void HandleReadError(Telves.Comms.Core.Drivers.structReadData ReadData) {
            bool flag;
            flag = ReadData.dataObject != null;
            bool flag3;
            if (flag)
            {
                flag3 = ReadData.dataObject is Telves.Comms.Core.Communication.NackException && ((Telves.Comms.Core.Communication.NackException)ReadData.dataObject).Code.In(new Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION[]
                {
                Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.KL_SIZE
                });
                if (flag3)
                {
                    this.DispatchProgressReset();
                    throw (Telves.Comms.Core.Communication.NackException)ReadData.dataObject;
                }
            }
            bool flag4;
            flag4 = ReadData.error != null;
            bool flag6;
            if (flag4)
            {
                bool flag5;
                // The extra handling applies only when jeTovarniKlic is set. Then a VALID_CODE
                // nack from the MASTER packet group, with constParam.outOfFactoryAssembly equal to
                // 1, also sends a fixed text to ShowError before the rethrow.
                flag5 = AHoHASP.HASP.HaspInfo.jeTovarniKlic;
                if (flag5)
                {
                    flag6 = ReadData.error is Telves.Comms.Core.Communication.NackException && ((Telves.Comms.Core.Communication.NackException)ReadData.error).Code.In(new Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION[]
                    {
                        Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.VALID_CODE
                    });
                    if (flag6)
                    {
                        flag3 = (ReadData.constParam != null && ReadData.constParam.outOfFactoryAssembly == System.Convert.ToByte(1) && ((Telves.Comms.Core.Communication.NackException)ReadData.error).PacketId == Telves.Comms.Core.Drivers.ElgasII.PacketGroup.MASTER);
                        if (flag3)
                        {
                            this.ShowError(StringTable.dje_zR4969SHZ_ejd(-434693013));
                        }
                    }
                }
                // LastError is set before the throw, so a caller catching the exception can
                // already read the prefixed stack trace.
                this.LastError = StringTable.dje_zR4969SHZ_ejd(-434692862) + ReadData.error.StackTrace;
                this.DispatchProgressReset();
                throw ReadData.error;
            }
        }
        /// <summary>
        /// Each nack code is checked on its own. VALID_CODE resets the settings and clears the PGP
        /// password. OPEN_LINE_ERROR and KL_NOT_ANWSER reset progress. Code 999 turns off logging
        /// even when the caller asked for it. Any other exception is only logged, and only if log
        /// is true.
        /// </summary>
        internal void HandleCommError(System.Exception ex, bool log = true) {
            bool flag3;
            flag3 = ex is Telves.Comms.Core.Communication.NackException;
            if (flag3)
            {
                flag3 = ((Telves.Comms.Core.Communication.NackException)ex).Code == Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.VALID_CODE;
                if (flag3)
                {
                    this.ResetSettings();
                    this.ClearPgpPassword();
                }
                // Code 999 has no enum name here, so it is compared as a number through the int
                // cast.
                flag3 = (int)((Telves.Comms.Core.Communication.NackException)ex).Code == 999;
                if (flag3)
                {
                    log = false;
                }
                flag3 = ((Telves.Comms.Core.Communication.NackException)ex).Code == Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.OPEN_LINE_ERROR;
                if (flag3)
                {
                    this.DispatchProgressReset();
                }
                flag3 = ((Telves.Comms.Core.Communication.NackException)ex).Code == Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.KL_NOT_ANWSER;
                if (flag3)
                {
                    this.DispatchProgressReset();
                }
            }
            flag3 = log;
            if (flag3)
            {
                this.LogException(ex);
            }
        }
        /// <summary>
        /// Passes the message to ShowError. A message containing a fixed text also
        /// clears the PGP password, the same side effect as the VALID_CODE path in HandleCommError.
        /// </summary>
        internal void LogException(System.Exception ex) {
            this.ShowError(ex.Message);
            bool flag3;
            flag3 = ex.Message.Contains(StringTable.dje_zR4969SHZ_ejd(-434692641));
            if (flag3)
            {
                this.ClearPgpPassword();
            }
        }
        /// <summary>
        /// FormatTime and FormatFileTime differ only in which CultureHelper pattern they pass to
        /// ToString.
        /// </summary>
        internal string FormatTime(System.DateTime AktualniDt) {
            string result;
            result = AktualniDt.ToString(CommonCore.CultureHelper.FormatCasu);
            return result;
        }
        internal string FormatFileTime(System.DateTime AktualniDt) {
            string result;
            result = AktualniDt.ToString(CommonCore.CultureHelper.FormatCasu_Soubor);
            return result;
        }
        /// <summary>
        /// Fades opacity from 0 to 1 over 1.5 s, and AutoReverse brings it back, so one cycle lasts
        /// 3 s. Without jeDoubleAnimace it runs pocet cycles, so pocet = 2 gives about 6 s. Passing
        /// spustit false sets a null animation, which removes it so opacity returns to its base
        /// value. Any exception is swallowed.
        /// </summary>
        internal void FadeElement(System.Windows.UIElement RotatingImage, bool spustit, bool jeDoubleAnimace, double pocet = 1) {
            bool flag4;
            try
            {
                flag4 = spustit;
                if (flag4)
                {
                    DoubleAnimation doubleAnimation;
                    doubleAnimation = new DoubleAnimation(0.0, 1.0, TimeSpan.FromSeconds(1.5));
                    flag4 = jeDoubleAnimace;
                    if (flag4)
                    {
                        doubleAnimation.RepeatBehavior = RepeatBehavior.Forever;
                    }
                    else
                    {
                        doubleAnimation.RepeatBehavior = new RepeatBehavior(pocet);
                    }
                    doubleAnimation.AutoReverse = true;
                    RotatingImage.BeginAnimation(UIElement.OpacityProperty, doubleAnimation);
                }
                else
                {
                    RotatingImage.BeginAnimation(UIElement.OpacityProperty, null);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// ShowDialog blocks this handler until the device window closes.
        /// </summary>
        private void OnOpenSerialPickerClick(object bPripojeni, System.Windows.RoutedEventArgs e) {
            DeviceWindow deviceWindow;
            deviceWindow = new DeviceWindow(this);
            deviceWindow.ShowDialog();
        }
        /// <summary>
        /// With no report name, the path is ArchiveFolder plus the STATISTIC export name plus a
        /// fixed suffix. Otherwise the given name is used as the full path. Errors go to
        /// ShowError with the sChybaOperace prefix instead of propagating.
        /// </summary>
        public void ExportReport(System.Data.DataTable dttbl, AccessKind.ReportRequest vytvorDTB, string nazevReportu = "", Telves.Comms.Core.DataFabric.PARAM.TreeStructure treeStructure = null) {
            try {
                bool flag4;
                string text2;
                text2 = string.Empty;
                flag4 = nazevReportu == string.Empty;
                if (flag4)
                {
                    text2 = this.ArchiveFolder + this.GetExportName(Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT.STATISTIC, treeStructure) + StringTable.dje_zR4969SHZ_ejd(-434692639);
                }
                else
                {
                    text2 = nazevReportu;
                }
                ConfigurationReport configurationReport;
                configurationReport = new ConfigurationReport(this, dttbl, vytvorDTB);
                // The PDF is written and the file message shown only when the report constructor
                // set exportSucceeded. Otherwise nothing happens.
                flag4 = configurationReport.exportSucceeded;
                if (flag4)
                {
                    configurationReport.ExportToPdf(text2);
                    this.ShowFileMessage(text2, CommonCore.Properties.Resources.sPrikazProveden);
                }
            } catch (System.Exception e) {
                this.ShowError(global::CommonCore.Properties.Resources.sChybaOperace + e.Message);
            }
        }
        internal void FillPortNames(System.Windows.Controls.ComboBox vyberPortu) {
            // Setting null first makes the combo box drop its old binding, so the new list is
            // picked up. Ports keep the order GetPortNames returns, and with no ports the list is
            // empty.
            vyberPortu.ItemsSource = null;
            string[] array;
            array = System.IO.Ports.SerialPort.GetPortNames();
            List<string> list;
            list = new List<string>();
            for (int i = 0; i < array.Length; i++)
            {
                list.Add(array[i]);
            }
            vyberPortu.ItemsSource = list;
        }
        internal void FillProtocolList(System.Windows.Controls.ComboBox vyberPortu) {
            // The list depends on OemVersion, so it reflects whatever ApplyDeviceTheme last
            // assigned. The first entry is preselected.
            vyberPortu.ItemsSource = global::CommonCore.CommonParam.SeznamProtokoluProgram_RenamePelmelio(this.OemVersion);
            vyberPortu.SelectedIndex = 0;
        }
        internal void FillSpeedList(System.Windows.Controls.ComboBox vyberPortu) {
            // A fresh copy is bound each time, so changes made through the combo box do not touch
            // the shared speed list.
            vyberPortu.ItemsSource = new List<string>(global::CommonCore.CommonParam.SeznamRychlostiProgram);
            vyberPortu.SelectedIndex = 0;
        }
        internal void FillParityList(System.Windows.Controls.ComboBox pripojeniPC) {
            List<string> list;
            list = new List<string>();
            // Two entries: a resource string first, preselected, then a fixed text.
            list.Add(global::CommonCore.Properties.Resources.sSeriovaBezZavorek);
            list.Add(StringTable.dje_zR4969SHZ_ejd(-434695031));
            pripojeniPC.ItemsSource = list;
            pripojeniPC.SelectedIndex = 0;
        }
        internal void ScheduleOemUpdate() {
            bool flag;
            flag = Telves.Comms.Core.DataFabric.PARAM.Je_OEM_Pakistan(new System.Nullable<Telves.Comms.Core.Enums.OEM_Version>(this.OemVersion));
            if (flag)
            {
                // Dispatcher.Invoke runs CompleteRun on the UI thread and blocks the caller until
                // it finishes. It happens only when Je_OEM_Pakistan holds for OemVersion.
                System.Windows.Application.Current.Dispatcher.Invoke(new System.Action(this.CompleteRun));
            }
        }
        /// <summary>
        /// Only for the Je_OEM_Pakistan OEM, and only while headUserArea is still
        /// null. It loads the device list in a DeviceWindow that is never shown, takes the serial
        /// of the first device and stores the result of looking it up.
        /// </summary>
        internal void LoadSerialFromDevice() {
            bool flag;
            flag = Telves.Comms.Core.DataFabric.PARAM.Je_OEM_Pakistan(new System.Nullable<Telves.Comms.Core.Enums.OEM_Version>(this.OemVersion));
            bool flag2;
            if (flag)
            {
                try
                {
                    System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                    flag2 = this.headUserArea == null;
                    if (flag2)
                    {
                        DeviceWindow deviceWindow;
                        deviceWindow = new DeviceWindow(this);
                        deviceWindow.ReloadDevices(true);
                        flag2 = deviceWindow.DeviceList.Items.Count > 0;
                        if (flag2)
                        {
                            string text;
                            text = ((ParamEditor.DeviceInfo)deviceWindow.DeviceList.Items[0]).Serial;
                            this.headUserArea = deviceWindow.ReadUserArea(text);
                            System.Windows.Input.Mouse.OverrideCursor = null;
                        }
                    }
                } catch (System.Exception ex) {
                    System.Windows.Input.Mouse.OverrideCursor = null;
                    // The cursor is restored first. The rethrown exception carries only the
                    // message, not the original type or stack trace.
                    throw new System.Exception(ex.Message);
                }
            }
        }
        internal void ExportChartToPdf(string cestaPDF, DevExpress.Xpf.Charts.ChartControl chart) {
            DevExpress.Xpf.Printing.PrintableControlLink printableControlLink;
            // Landscape A4 with 10-unit margins on every side. System.Drawing Margins are measured
            // in hundredths of an inch.
            printableControlLink = new DevExpress.Xpf.Printing.PrintableControlLink(chart) {
                Landscape = true,
                Margins = new System.Drawing.Printing.Margins(10, 10, 10, 10),
                PaperKind = System.Drawing.Printing.PaperKind.A4
            };
            // The print options are set before ExportToPdf so the chart is stretched to fill the
            // printable area of the page.
            chart.PrintOptions = new DevExpress.Xpf.Charts.ChartPrintOptions
            {
                SizeMode = DevExpress.Xpf.Charts.PrintSizeMode.Stretch
            };
            printableControlLink.ExportToPdf(cestaPDF);
            this.ShowFileMessage(cestaPDF, CommonCore.Properties.Resources.sPrikazProveden);
        }
        /// <summary>
        /// The sender is compared with CollapseButton by reference, and any other sender takes the
        /// expand branch. The collapse branch sets the top margin to 0 and the other branch sets it
        /// to -120. Swapping the two buttons' visibility keeps exactly one of them visible.
        /// </summary>
        internal void OnToggleLayoutClick(object PripojeniVidePC, System.Windows.RoutedEventArgs e) {
            bool flag2;
            flag2 = PripojeniVidePC == this.CollapseButton;
            if (flag2)
            {
                this.ContentPanel.Margin = new System.Windows.Thickness(160.0, 0.0, 0.0, 0.0);
                this.CollapseButton.Visibility = System.Windows.Visibility.Collapsed;
                this.ExpandButton.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                this.ContentPanel.Margin = new System.Windows.Thickness(160.0, -120.0, 0.0, 0.0);
                this.CollapseButton.Visibility = System.Windows.Visibility.Visible;
                this.ExpandButton.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Images come through LoadIconImage. FindResource throws if either style key is missing.
        /// The button style is stored in application-level resources under a fixed key, so it
        /// applies across all windows, not just this one.
        /// </summary>
        internal void ApplyDeviceTheme(string imageMyBack, string myLogo, string myCodaLogo, double myCodaLogoOpacity, string MyApplicationButtonStyle, string myApplicationStyle, Telves.Comms.Core.Enums.OEM_Version oemVersion, DisplayMode.ConnectionMode siloJednotky, string ctiSerioveCislo, string rozhrani, string komentar) {
            this.IconImage.Source = this.LoadIconImage(imageMyBack);
            this.SecondImage.Source = this.LoadIconImage(myLogo);
            this.EmptyStateImage.Source = this.LoadIconImage(myCodaLogo);
            this.EmptyStateImage.Opacity = myCodaLogoOpacity;
            global::System.Windows.Application.Current.Resources[StringTable.dje_zR4969SHZ_ejd(-434691332)] = (global::System.Windows.Style)this.FindResource(MyApplicationButtonStyle);
            this.Style = (global::System.Windows.Style)this.FindResource(myApplicationStyle);
            // The window title is taken from ProductName right after it is resolved, so the two
            // stay equal.
            this.ProductName = this.ResolveProductName();
            base.Title = this.ProductName;
            this.OemVersion = oemVersion;
            this.ConnectionState = siloJednotky;
            this.DeviceCode = ctiSerioveCislo;
            this.HeaderImage.Source = this.LoadIconImage(rozhrani);
            this.BackgroundImage = this.LoadIconImage(komentar);
        }
    }
}
