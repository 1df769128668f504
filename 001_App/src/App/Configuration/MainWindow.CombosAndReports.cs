using System;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Core.Drivers;
using System.Xml.Linq;
using CommonCore;
using System.Linq;
using Telves.Comms.Core.DataFabric;
using System.Collections.Generic;
using System.IO;
using static AHoHASP.HASP;
using Telves.Comms.Core.Communication;
using Button = System.Windows.Controls.Button;
using StackPanel = System.Windows.Controls.StackPanel;
using DataGrid = System.Windows.Controls.DataGrid;
using System.Data;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Diagnostics;

namespace App.Configuration
{
    public sealed partial class MainWindow : Window
    {
        /// <summary>
        /// Returns the connected label with the DLMS status of the given information only while
        /// IsSessionActive reports a live session; in any other state it returns an empty string,
        /// so callers can show the result without testing the state themselves.
        /// </summary>
        internal string BuildStatusText2(PARAM.ACTUAL_INFORMATION sDoc)
        {
            if (IsSessionActive())
                return @"📡 <" + string.Format(CommonCore.Properties.Resources.sPripojenoLabel,sDoc.OkamzityStatus.statusDLMS) + ">";
            else
                return string.Empty;
        }
        /// <summary>
        /// A session counts as active when ReadPrimaryIntValue returns 1 or 2; any other value,
        /// such as 0 or 3, gives false. The value may be read twice, once for each comparison.
        /// </summary>
        internal bool IsSessionActive()
        {
            if (ReadPrimaryIntValue() == 1 || ReadPrimaryIntValue() == 2)
                return true;
            else return false;
        }
        /// <summary>
        /// Removes every occurrence of Common.sKlavesaC, splits the rest on commas and keeps only
        /// pieces exactly 10 characters long. For example "1234567890,12" yields [1234567890] and
        /// logs a message for "12". Pieces with spaces such as " 1234567890" are 11 long and are
        /// rejected, and an empty input gives one empty piece, so it logs once and returns an empty
        /// list.
        /// </summary>
        internal List<ulong> ParseIdList(string sId)
        {
            List<ulong>  sListDelete = new List<ulong>();
            string _Id = sId;
            _Id = _Id.Replace(Common.sKlavesaC.ToString(), string.Empty);
            string[] PlynomeryId = _Id.Split(',');
            for (int x = 0; x < PlynomeryId.Length; x++)
            {
                // Only the length is checked here, so a 10-character piece that is not all digits
                // reaches Convert.ToUInt64 and throws FormatException. Ten digits always fit in a
                // ulong, so overflow cannot occur.
                if (PlynomeryId[x].Length != 10)
                    ShowLogMessage(@"Není validní identifikační číslo tavby: " + PlynomeryId[x]+ ". HW klíč bude odpojen");
                else
                    sListDelete.Add(Convert.ToUInt64(PlynomeryId[x]));
            }
            return sListDelete;
        }

        /// <summary>
        /// Builds one DataTemplate in code: a vertical StackPanel holding a TextBlock with sElement
        /// and a fixed-size button. It replaces the grid's RowDetailsTemplate, so every row's
        /// details show the same text and button. FindResource throws if "TextStyle" or
        /// "StandardButton" is not found in the resource lookup.
        /// </summary>
        internal void AddRowDetailsTemplate(DataGrid sGrid, String sElement)
        {
            DataGrid grid = sGrid;
            var rowTmpl = new DataTemplate();
            FrameworkElementFactory gridFactory = new FrameworkElementFactory(typeof(StackPanel));
            gridFactory.SetValue(StackPanel.OrientationProperty, System.Windows.Controls.Orientation.Vertical);

            // Textový blok s tvým textem
            FrameworkElementFactory textBlockFactory = new FrameworkElementFactory(typeof(TextBlock));
            textBlockFactory.SetValue(TextBlock.TextProperty, sElement);
            textBlockFactory.SetValue(TextBlock.StyleProperty, (Style)FindResource(@"TextStyle"));
            textBlockFactory.SetValue(TextBlock.MarginProperty, new Thickness(5));
            gridFactory.AppendChild(textBlockFactory);

            // Tvoje tlačítko
            FrameworkElementFactory buttonFactory = new FrameworkElementFactory(typeof(Button));
            
            buttonFactory.SetValue(FrameworkElement.StyleProperty, (Style)FindResource(@"StandardButton"));
            buttonFactory.SetValue(ContentControl.ContentProperty, ResourceString.GetString(@"OdpojitPlynomer"));

            buttonFactory.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Left);
            buttonFactory.SetValue(FrameworkElement.MarginProperty, new Thickness(5));
            buttonFactory.SetValue(FrameworkElement.WidthProperty, 150.0);
            buttonFactory.SetValue(FrameworkElement.HeightProperty, 40.0);

            // Invoke runs the setter synchronously on the application's UI thread and returns only
            // when it has finished, so the tooltip is set before the factory is appended below.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                buttonFactory.SetValue(Button.ToolTipProperty, ResourceString.GetString(@"UpdateAppPro"));
            });
                gridFactory.AppendChild(buttonFactory);
            // All SetValue calls on the factories come before the template is assigned, because a
            // factory is sealed once its template is sealed and changes after that point throw.
            rowTmpl.VisualTree = gridFactory;

            grid.RowDetailsTemplate = rowTmpl;
           
        }

        /// <summary>
        /// Takes the part of the application version after its last dot. For "1.4.27" it returns
        /// "27" when Short is true and " [27]" otherwise. A version with no dot, or one ending in a
        /// dot such as "1.4.", gives an empty string.
        /// </summary>
        internal string GetDisplayFileName(bool Short)
        {
            string actualVersion = GetAppVersion();
            if (actualVersion.LastIndexOf(@".") >= 0 && actualVersion.LastIndexOf(@".") != actualVersion.Length - 1)
            {
                string sVer = actualVersion.Substring(actualVersion.LastIndexOf('.') + 1);
                if (Short)
                    return sVer;
                else
                    return @" [" + sVer + @"]";
            }
            else
                return string.Empty;
        }

        internal void SetUpdateTooltip(string poVerzi)
        {
            // The tooltip is the banner element built from the version text and the click hint.
            // The button is made visible in the same call, so it appears only after a tooltip
            // exists.
            UpdateButton.ToolTip = CreateErrorBanner(poVerzi + @" " + CommonCore.Properties.Resources.sKlikProUpdate);
            UpdateButton.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Captures everything after the first "|CLASS:" up to the end of that line, since "." does
        /// not match a newline. For example "X|CLASS:ABC" gives "ABC". Input without the marker
        /// gives an empty string, and a null input makes Regex.Match throw.
        /// </summary>
        public static string ExtractVersion(string input)
        {
            Match match = Regex.Match(input, @"\|CLASS:(.+)");
            return match.Success ? match.Groups[1].Value : string.Empty;
        }

        /// <summary>
        /// Calls SaveConfigFile first, then starts the file at DataFolder plus sVysledky and only
        /// then shuts the application down. If any step throws, including Process.Start, the
        /// application keeps running and shows the write error instead.
        /// </summary>
        private void RestartApplication()
        {
            try
            {
                SaveConfigFile(DataFolder);
                string installerPath = string.Concat(DataFolder, CommonCore.Properties.Resources.sVysledky);
                string updaterDir = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);

                // The argument string is "/q /i " followed by the entry assembly's folder and "
                // /q". UseShellExecute lets the shell open the file according to its type rather
                // than requiring an executable.
                ProcessStartInfo psi = new ProcessStartInfo
                {
                    FileName = installerPath,
                    Arguments = string.Concat(@"/q /i ", updaterDir, @" /q"),
               
                    UseShellExecute = true
                };

                Process.Start(psi);


                // Ukonči SetupSoftware
                System.Windows.Application.Current.Shutdown();
            }
            catch (Exception)
            {
                ShowErrorMessage(CommonCore.Properties.Resources.sNemohuZapsat);
            }
        }

        /// <summary>
        /// Creates the folder when it is missing, then creates or overwrites the sVysledky file
        /// inside it with empty text. Errors are only written to the console and are never
        /// rethrown, so callers cannot tell whether the write succeeded.
        /// </summary>
        public void SaveConfigFile(string filePath)
        {
            try
            {
                if (!Directory.Exists(filePath))
                    System.IO.Directory.CreateDirectory(filePath);
                string logPath = Path.Combine(filePath, CommonCore.Properties.Resources.sVysledky);
                string combinedContent = string.Empty;
                File.WriteAllText(logPath, combinedContent);
                Console.WriteLine(CommonCore.Properties.Resources.sSoubordocesly + logPath);
            }
            catch (Exception ex)
            {
                Console.WriteLine(CommonCore.Properties.Resources.sNemohuZapsat + ex.Message);
            }
        }

        /// <summary>
        /// The default branch comes first, but C# evaluates all case labels before it, so sNeznamy
        /// is returned only for values that no case names.
        /// </summary>
        internal string GetPageTitle(ViewModes.WIZZARD eChild)
        {
            switch (eChild)
            {
                default:
                return CommonCore.Properties.Resources.sNeznamy;
                case ViewModes.WIZZARD.Viteje:
                    return CommonCore.Properties.Resources.sVitejte;
                case ViewModes.WIZZARD.Pripojeni_k_zarizeni:
                    return CommonCore.Properties.Resources.sPripojeni_k_Zarizeni;
                case ViewModes.WIZZARD.DateTimeSettings:
                    return CommonCore.Properties.Resources.sDatumCas + @" (" + CommonCore.Properties.Resources.sNastaveni + @")";
                case ViewModes.WIZZARD.DateTimeSourceCheck:
                    // The title for the source check depends on DateTimeSource2: Primary gives the
                    // plain date and time title, and any other kind adds the sOther suffix.
                    if (DateTimeSource2 == ViewModes.DeviceKind.Primary)
                    {
                        return CommonCore.Properties.Resources.sDatumCas;
                    }
                    else return CommonCore.Properties.Resources.sDatumCas + @" (" + CommonCore.Properties.Resources.sOther + @")";
                case ViewModes.WIZZARD.DateTimeConfirm:
                    // The short build number from GetDisplayFileName is used as a resource key,
                    // and the string it looks up becomes the bracketed suffix.
                    return CommonCore.Properties.Resources.sDatumCas + @" (" + Telves.Comms.Core.ResourceString.GetString(GetDisplayFileName(true)) + @")";
                case ViewModes.WIZZARD.ParametrySystemu:
                    return CommonCore.Properties.Resources.sParametrySystemu;
                case ViewModes.WIZZARD.ParametryPlynomeru:
                    return CommonCore.Properties.Resources.sParametryPlynomeru;
                case ViewModes.WIZZARD.Kompresibilita:
                    return  CommonCore.Properties.Resources.sCompressibilityMethod;
                case ViewModes.WIZZARD.ConversFactor:
                    return CommonCore.Properties.Resources.sConversionFactor;
                case ViewModes.WIZZARD.Komunikace:
                    return CommonCore.Properties.Resources.sKomunikace;
                case ViewModes.WIZZARD.OknoServis:
                    return CommonCore.Properties.Resources.sServisniOkno;
                case ViewModes.WIZZARD.OknoVolani:
                    return CommonCore.Properties.Resources.sVolatDispecink;
                case ViewModes.WIZZARD.UlozitObjemy:
                    return CommonCore.Properties.Resources.sUlozitObjemy;
                case ViewModes.WIZZARD.NulovaniArchivu:
                    return CommonCore.Properties.Resources.sNulovaniArchivu;
                case ViewModes.WIZZARD.Diagnostika:
                    return CommonCore.Properties.Resources.sDiagnostika;

            }
        }

        internal string GetFactoryKeyInfo(object keyInfo)
        {
            // The info text is produced only while the HASP key is a factory key; for other keys
            // the caller gets an empty string.
            if (HaspInfo.jeTovarniKlic)
               return CommonParam.dejInfo_6C(keyInfo);
            return String.Empty;
        }

        /// <summary>
        /// Walks only the direct children of the first root node and, among those flagged
        /// HardwarePristroje, returns the first child tag that is ANALOGDATA with input 3. Search
        /// follows index order, and null means no match. The tree must have at least one root node,
        /// or the indexer throws.
        /// </summary>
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

        /// <summary>
        /// Uses the same two-level walk as FindHardwareInput but selects parent nodes of type PT
        /// and returns the first ANALOGDATA child with input 7, or null.
        /// </summary>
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

        /// <summary>
        /// Uses the same walk over nodes of type MM and matches the input number against the
        /// channel cast to byte. A channel with value 4, for example, matches Vstup 4, and the
        /// method returns null when nothing matches.
        /// </summary>
        internal object FindAnalogByChannel(PARAM.TreeStructure sGdfffTreeFor, ViewModes.AnalogChannel t)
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

        /// <summary>
        /// Pouzite Enumy jsou zde viz Telves.Comms.Core.Enums. VOLANINA, TYPOKNAm TYPMODEMU, typy velicin.. 
        /// </summary>
        internal void FillComboBox(System.Windows.Controls.ComboBox sComboBoxu, Dictionary<object, string> sList)
        {
             // Clearing first makes each call replace the list instead of appending to it. Item
             // order follows the dictionary's enumeration, with each value shown as text and its
             // key kept in Tag.
             sComboBoxu.Items.Clear();
             foreach (var dd in sList)
             {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = dd.Value;
                item.Tag = dd.Key;
                sComboBoxu.Items.Add(item);
            }
        }



        /// <summary>
        /// Selects the first item whose Tag equals the given value, with the comparison chosen by
        /// the value's runtime type: VOLANINA, TYPOKNA, TYPMODEMU, int or byte. A value of any
        /// other type, or one that matches nothing, leaves the current selection unchanged.
        /// </summary>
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
                else if ((textItemu is int) && vse != null && Convert.ToInt32(vse.Tag) == (int)textItemu)
                {
                    comboBox.SelectedIndex = m;
                    break;
                }
                else if ((textItemu is byte) && vse != null && Convert.ToByte(vse.Tag) == (byte)textItemu)
                {
                    comboBox.SelectedIndex = m;
                    break;
                }
            }
        }

 

        public object GetSelectedTag(System.Windows.Controls.ComboBox comboBox)
        {
            // Returns null both when nothing is selected and when the selected entry is not a
            // ComboBoxItem.
            var selectedItem = comboBox.SelectedItem as ComboBoxItem;
            return selectedItem != null ? selectedItem.Tag : null;
        }



        /// <summary>
        /// Builds an HTML fragment of table rows that starts with "&lt;tr&gt;&lt;td&gt;". A null
        /// input returns only that opening. The main password appears only when it is non-empty,
        /// and the READ and WRITE lines appear only when both are present.
        /// </summary>
        public string BuildPasswordReport(PasswordsFabric PasswordsInformate)
        {
            string Exportovano1 = "<tr><td>";
            if (PasswordsInformate == null) return Exportovano1;
            
            if (!string.IsNullOrEmpty(PasswordsInformate.PasswordMain))
            {
                Exportovano1 = Exportovano1 + @"Heslo do plnoměru (4 znaky): " + PasswordsInformate.PasswordMain + @"<br/>";
                Exportovano1 += @"</td></tr><tr><td>";
            }
            if (PasswordsInformate.Password_read != null && PasswordsInformate.Password_write != null)
            {
                Exportovano1 = Exportovano1 + @"Heslo READ: " + PasswordsInformate.Password_read.Password + @"<br/>";
                Exportovano1 = Exportovano1 + @"Heslo WRITE: " + PasswordsInformate.Password_write.Password + @"<br/>";
                
                Exportovano1 += @"</td></tr><tr><td>";
          }

            // Each stored value is written in hexadecimal, so 26 becomes "0x1A". A group label
            // goes in front of the values at indexes 0, 10, 20, 30 and 40, so each label heads the
            // run of values that follows it.
            for (int i = 0; i < PasswordsInformate.Length; i++)
            {
                switch (i)
                {
                    case 0:
                        Exportovano1 += @"Heslo 6LAN (10 křížek): ";
                        break;
                    case 10:
                        Exportovano1 += @"Heslo include 2 (4 znaky)" + @": ";
                        break;
                    case 20:
                        Exportovano1 += @"Heslo include 3 (4 znaky)" + @": ";
                        break;
                    case 30:
                        Exportovano1 += @"Heslo include 4 (4 znaky)" + @": ";
                        break;
                    case 40:
                        Exportovano1 += @"Heslo include 1 (4 znaky)" + @": ";
                        break;
                }
                Exportovano1 = Exportovano1 + string.Format(@"0x{0:X}", PasswordsInformate[i]) + @"<br/>";
            }
            Exportovano1 += @"</td></tr><tr><td>";
            // The CRC line is left empty when the checksum is valid. Like every section, the
            // fragment ends with a new "<tr><td>" opened for whatever follows.
            Exportovano1 += (PasswordsInformate.IsOK_CRC) ? string.Empty : @"Chybný CRC kód hesla";
            Exportovano1 += @"</td></tr><tr><td>";

            return Exportovano1;
            
        }

        /// <summary>
        /// Lists each built-in key on its own line, numbered from 1 rather than from the zero-based
        /// index. The CRC error text is appended only when the checksum check fails.
        /// </summary>
        public string BuildCryptKeyReport(CryptKeysFabric CryptKeysInformate)
        {
            string Exportovano2 = string.Empty;
            Exportovano2 += @"<tr><td>";
            Exportovano2 += @"Klíče vestavěné aplikace:" + "<br/>";
            for (int i = 0; i < CryptKeysInformate.Length; i++)
            {
                Exportovano2 = Exportovano2 + (1 + i).ToString() + @": " + CryptKeysInformate[i] + @"<br/>";
            }
            Exportovano2 += (CryptKeysInformate.IsOK_CRC) ? string.Empty : @"Chybný CRC kód hesla";

            return Exportovano2;
        }

        public string BuildPasswordSummary(PasswordsFabric PasswordsInformate)
        {
            string Exportovano3 = string.Empty;
            
            // Writes the READ password followed by a line break, then the WRITE password followed
            // by a single space.
            Exportovano3 = Exportovano3 + @"Heslo Setup READ: " + PasswordsInformate.Password_read.Password + "<br/>";
            Exportovano3 = Exportovano3 + @"Heslo Setup WRITE: " + PasswordsInformate.Password_write.Password + @" ";

            return Exportovano3;
        }



        /// <summary>
        /// Returns true when the connected HASP key's serial number appears anywhere in the array.
        /// An empty array always gives false.
        /// </summary>
        public bool MatchesKeySerial(uint[] keySerials)
        {
            for (int i = 0; i < keySerials.Length; i++)
            {
                if (AHoHASP.HASP.HaspInfo.PoradoveCisloKlice == keySerials[i]) return true;
            }
            return false;
        }

        /// <summary>
        /// Every exception from Clipboard.SetText, including one on null text, is caught, written
        /// to the console and shown to the user as an error message.
        /// </summary>
        internal void CopyToClipboard(string sInformate)
        {
            try
            {
                string textToCopy = sInformate;
                System.Windows.Clipboard.SetText(textToCopy);

            }
            catch
            {
                // The same resource message goes both to the console and to the user's error
                // dialog.
                string chybaCopyBoard = CommonCore.Properties.Resources.sChybaCompyBoard;
                System.Console.WriteLine(chybaCopyBoard);
                ShowErrorMessage(chybaCopyBoard);
            }

         }

        internal void ValidatePayload(byte[][] data, string[] povMsg, uint pAddress)
        {
            // Throws only when both arrays are null. If either one is present, the check passes.
            // The address is printed in hexadecimal, so 255 appears as "FFH".
            if (data == null && povMsg == null)
            {
                throw new Exception(CommonCore.Properties.Resources.sChyba_zapisu02X + " " + pAddress.ToString("X") + @"H");
            }

        }

        /// <summary>
        /// The channel is disconnected and the UI refreshed while ActiveDriver is still set; the
        /// driver reference is cleared only after the refresh.
        /// </summary>
        internal void ReleaseDevice()
        {
            DisconnectChannel(channel);
            RefreshDataOnUi();
            ActiveDriver = null;

        }

  

    }
}
