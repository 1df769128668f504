/*
 * Helpers the editor window uses for lookups and plain-text building. They scan this assembly's
 * type and member names by reflection, check a chosen communication archive against the GPRS norm
 * and then rename and open it, and read SettingsTable to decide the DLMS status text. Other
 * helpers parse ID lists, build a grid's row-details template, derive a version suffix and help
 * tooltip, restart for an update, title wizard pages, describe a device for factory keys, find
 * analog inputs in the parameter tree, fill combo boxes, and write password and crypt-key reports.
 * Most read window state (ExportFolder, SettingsTable, DeviceConnection, HaspInfo) and return
 * strings or objects; only the archive, update and directory helpers write files or start
 * processes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using static AHoHASP.HASP;
using CommonCore;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Drivers.ElgasII.ReadData;
using static Telves.Comms.Core.Enums;

namespace App.ParamEditor
{
    public sealed partial class MainWindow : Window
    {
        private bool ScanObfuscatedMembers()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            Type[] types = assembly.GetTypes();
            int prohibitedClassCount = 0;
            string prohibitedClasses = string.Empty; //Oplati se mit pro debugovaci ucely

            foreach (Type type in types)
            {
                // The type's own name counts as one hit; each flagged member below adds another.
                bool prohibited = IsObfuscatedName(type.Name);

                if (prohibited)
                {
                    prohibitedClassCount++;
                    // Names are joined with " / ", so the list ends with a trailing separator.
                    prohibitedClasses += type.Name + " / ";
                }

                // Without DeclaredOnly, inherited members that the type can see are checked too,
                // so a flagged base-class member is counted again for each derived type.
                var members = type.GetMembers(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                foreach (var member in members)
                {
                    bool prohibitedM = IsObfuscatedName(member.Name);

                    if (prohibitedM)
                    {
                        prohibitedClassCount++;
                        // A member hit records its declaring type's name, not the member's name,
                        // so one type can appear several times in the list.
                        prohibitedClasses += type.Name + " / ";
                    }
                }
            }

            if (prohibitedClassCount == 0)
            {
                return false;
            }

            ShowMessage("Detekci hacku bylo potreba snizit bezpecnost programu." +
                "Nalezeno " + prohibitedClassCount + " hacku. Na seznamu: " + prohibitedClasses);

            return true;
        }

        /// <summary>
        /// The prefix test is case-sensitive: "FakeTimer" and "SpoofCheck" match, while "fakeTimer"
        /// and "MyCheat" do not.
        /// </summary>
        private bool IsObfuscatedName(string k)
        {
            bool prohibited = k.StartsWith("Fake") || k.StartsWith("Cheat")
                || k.StartsWith("Spoof");

            return prohibited;
        }

        /// <summary>
        /// Opens the file dialog in ExportFolder, with *.IPI labelled by sArchiv as the only
        /// filter. Only an OK result passes the full path on, with an empty variant.
        /// </summary>
        private void BrowseArchive(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = this.ExportFolder;
            openFileDialog.Filter = CommonCore.Properties.Resources.sArchiv + "|*" + ArchiveKomunikaceExtension;
            bool? result = openFileDialog.ShowDialog();
            if (result.GetValueOrDefault() == true)
            {
                string file = System.IO.Path.GetFullPath(openFileDialog.FileName);
                // With an empty variant, the new file name starts with "_" followed by the date
                // text.
                ProcessSelectedArchive(file, string.Empty);
            }
        }

        /// <summary>
        /// Parses the archive through the GPRS norm with fixed arguments. Only the Vyhovuje state
        /// leads to the move and the open; every other state shows a single error.
        /// </summary>
        internal void ProcessSelectedArchive(string verified_path, string xVariant)
        {
            GPRSNorm.Norm file = new GPRSNorm.Norm();

            GPRSNorm.Norm.State result = file.ParseCommunicationArchive(800u, true, -1, verified_path, true, true);

            if (result == GPRSNorm.Norm.State.Vyhovuje)
            {
                // For variant "A" this gives ExportFolder, the separator, "A_", FormatLongDate of
                // the current time, then ".IPI".
                string fileNewLocation = ExportFolder + Telves.Comms.Core.Constants.fileSeparator + xVariant + "_" + FormatLongDate(DateTime.Now) + ArchiveKomunikaceExtension;
                // The move source is ExportFolder plus the chosen file's name, not verified_path
                // itself, so the file is expected in ExportFolder. File.Move throws if the source
                // is missing or the target already exists.
                File.Move(ExportFolder + Telves.Comms.Core.Constants.fileSeparator + System.IO.Path.GetFileName(verified_path), fileNewLocation);
                // The renamed archive is opened through StartProcess under the sArchiv label.
                StartProcess(CommonCore.Properties.Resources.sArchiv, fileNewLocation);
            }
            else
            {
                ShowError(CommonCore.Properties.Resources.sChybaOperace + CommonCore.Properties.Resources.sArchivKomunikace + " " + CommonCore.Properties.Resources.sArchiv.ToLower());
            }
        }

        internal int GetPrimaryValue()
        {
            // Reads the named column of the first settings row. A missing column gives 0. A
            // present column still needs at least one row and a non-null int value, or Rows[0] or
            // Field<int> throws.
            if (SettingsTable.Columns.Contains(StringLookup.ws(-787190819)))
            {
                return SettingsTable.Rows[0].Field<int>(StringLookup.ws(-787190819));
            }
            return 0;
        }

        internal int GetSecondaryValue()
        {
            // Same shape as GetPrimaryValue, for another column, with the same need for a first
            // row and a non-null value.
            if (SettingsTable.Columns.Contains(StringLookup.ws(-787190836)))
            {
                return SettingsTable.Rows[0].Field<int>(StringLookup.ws(-787190836));
            }
            return 0;
        }

        internal string FormatStatusText(Telves.Comms.Core.DataFabric.PARAM.ACTUAL_INFORMATION actualInformation)
        {
            // The status text appears only when HasActiveMode holds. For example, primary value 2
            // and status S give "DLMS (S)", and any other primary value gives an empty string.
            if (HasActiveMode())
            {
                return "DLMS (" + string.Format("{0}", actualInformation.OkamzityStatus.statusDLMS) + ")";
            }
            else
            {
                return string.Empty;
            }

        }

        internal bool HasActiveMode()
        {
            // GetPrimaryValue is read twice. Values 1 and 2 count as active; 0 (also returned when
            // the column is missing) and every other value do not.
            if (GetPrimaryValue() == 1 || GetPrimaryValue() == 2)
            {
                return true;
            }
            return false;
        }

        internal List<ulong> ParseUlongList(String sIDs)
        {
            List<ulong> formated = new List<ulong>();
            string sClearedIDs = sIDs;
            // Spaces are removed before the split, so "0123456789, 9876543210" splits cleanly at
            // the comma.
            sClearedIDs = sClearedIDs.Replace(" ", String.Empty);

            string[] sectioned = sClearedIDs.Split(',');

            for (int i = 0; i < sectioned.Length; i++)
            {
                ulong parsed;
                // Each piece must be exactly ten characters and parse as an unsigned number.
                // "0123456789" passes and is stored as 123456789, with the leading zero dropped.
                // "12" or "12345678901" gets a message and is skipped.
                if (sectioned[i].Length != 10 || !ulong.TryParse(sectioned[i], out parsed))
                {
                    // An empty input or a trailing comma yields an empty piece, which shows this
                    // message with a blank value and adds nothing.
                    ShowMessage("Nepodporovaný formát " + sectioned[i] + " během dekódování fromátu textu");
                }
                else
                {
                    formated.Add(parsed);
                }
            }

            return formated;
        }

        internal void BuildRowDetailsTemplate(DataGrid gridControl, string description)
        {
            // The DataGridRowHandler keeps the grid and the button factory, which its
            // AttachClickHandler uses below.
            DataGridRowHandler gridControlDetailView = new DataGridRowHandler();
            gridControlDetailView.DetailsGrid = gridControl;
            DataTemplate detailTemplate = new DataTemplate();
            FrameworkElementFactory stackPanelFactory = new FrameworkElementFactory(typeof(StackPanel));
            stackPanelFactory.SetValue(StackPanel.OrientationProperty, Orientation.Vertical);

            FrameworkElementFactory detailTextBlockFactory = new FrameworkElementFactory(typeof(TextBlock));
            detailTextBlockFactory.SetValue(TextBlock.TextProperty, description);
            // FindResource throws if the style key is not found in the window's resources or
            // above.
            detailTextBlockFactory.SetValue(TextBlock.StyleProperty, (Style)FindResource("MetroWindowStyle"));
            detailTextBlockFactory.SetValue(TextBlock.MarginProperty, new Thickness(5));
            stackPanelFactory.AppendChild(detailTextBlockFactory);

            gridControlDetailView.ButtonFactory = new FrameworkElementFactory(typeof(Button));
            gridControlDetailView.ButtonFactory.SetValue(Button.StyleProperty, (Style)FindResource("LoginButtonStyle"));
            gridControlDetailView.ButtonFactory.SetValue(Button.ContentProperty, ResourceString.GetString("BtnSaveToFileText"));
            gridControlDetailView.ButtonFactory.SetValue(Button.HorizontalAlignmentProperty, HorizontalAlignment.Left);
            gridControlDetailView.ButtonFactory.SetValue(Button.MarginProperty, new Thickness(5));
            gridControlDetailView.ButtonFactory.SetValue(Button.WidthProperty, 150.0);
            gridControlDetailView.ButtonFactory.SetValue(Button.HeightProperty, 40.0);

            // Dispatcher.Invoke runs AttachClickHandler synchronously on the UI thread. This
            // happens after the button factory is fully set up and before it joins the panel and
            // the template is assigned.
            Application.Current.Dispatcher.Invoke(new Action(gridControlDetailView.AttachClickHandler));
            stackPanelFactory.AppendChild(gridControlDetailView.ButtonFactory);


            detailTemplate.VisualTree = stackPanelFactory;
            // The template is assigned last, so every row's details get the finished panel with
            // the description text and the save button.
            gridControlDetailView.DetailsGrid.RowDetailsTemplate = detailTemplate;
        }


        internal string GetNameSuffix(bool displayVariant)
        {
            string param_1 = GetVersion();
            int iSearchlIndex = param_1.LastIndexOf('.');
            string param_1_1;
            // No dot, or a dot as the last character, leaves nothing after it, so the result is
            // empty.
            if (iSearchlIndex >= 0 && iSearchlIndex < param_1.Length - 1)
            {
                string sCandidate = param_1.Substring(iSearchlIndex + 1);
                if (displayVariant)
                {
                    param_1_1 = sCandidate;
                }
                else
                {
                    param_1_1 = "HondaHolda" + sCandidate + "\"\"";
                }

            }
            else
            {
                param_1_1 = string.Empty;
            }

            return param_1_1;
        }

        internal void ShowHelpTooltip(string sLatest)
        {
            // The tooltip is whatever BuildErrorPanel returns for the given text plus the update
            // hint. The button is hidden until this is called.
            HelpButton.ToolTip = BuildErrorPanel(sLatest + " - " + CommonCore.Properties.Resources.sKlikProUpdate);
            HelpButton.Visibility = Visibility.Visible;
        }

        public static string ExtractFirstGroup(string k)
        {
            // Keeps only a leading "digits.digits" part: "12.5.3-rc" gives "12.5", while "v1.2" or
            // "7" gives an empty string.
            Match match = Regex.Match(k, @"^(\d+\.\d+)");
            if (match.Success)
            {
                return match.Groups[1].Value;
            }
            return string.Empty;
        }

        private void OnActionClicked(object sender, RoutedEventArgs e)
        {
            // When isBusy is true, an update restart is attempted; otherwise the update address
            // goes to Process.Start.
            if (isBusy)
            {
                RestartElevated();
            }
            else
            {
                Process.Start(new ProcessStartInfo("https://updates.example/"));
            }
        }

        private void RestartElevated()
        {
            // InitializeDirectory first ensures ExportFolder exists and writes UpdateHistory.txt.
            // That same path is then started through the shell, with the entry assembly's folder
            // as one quoted argument.
            try
            {
                InitializeDirectory(ExportFolder);
                string setupPath = System.IO.Path.Combine(ExportFolder, "UpdateHistory.txt");
                string progress = System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                ProcessStartInfo ap = new ProcessStartInfo
                {
                    FileName = setupPath,
                    Arguments = "\"" + progress + "\"",
                    UseShellExecute = true
                };

                Process.Start(ap);
                // Shutdown runs only if Process.Start returned without throwing. Any exception
                // shows the error and the application keeps running.
                Application.Current.Shutdown();
            }
            catch (Exception)
            {
                ShowError("Update na této lokaci se nezdařil");
            }


        }

        /// <summary>
        /// Creates the folder if it is missing and overwrites UpdateHistory.txt with a fixed marker
        /// text. Errors go only to the console, so callers are not told of a failure.
        /// </summary>
        public void InitializeDirectory(string logPath)
        {
            string v = "";
            try
            {
                bool flag = !Directory.Exists(logPath);
                if (flag)
                {
                    Directory.CreateDirectory(logPath);
                }

                v = System.IO.Path.Combine(logPath, "UpdateHistory.txt");
                string v1 = "UspesnyPokusOUpdate";
                File.WriteAllText(v, v1);
                Console.WriteLine("D Log file is located at: " + v);
            }
            catch (Exception ex)
            {
                Console.WriteLine("An error occurred while updating the log: " + ex.Message);
            }
        }

        internal string GetPageTitle(AppConstants.WIZZARD wzd)
        {
            // Each wizard page maps to a resource title; any value not listed gets sNeznamy.
            switch (wzd)
            {
                case AppConstants.WIZZARD.Viteje:
                    {
                        return CommonCore.Properties.Resources.sVitejte;
                    }
                case AppConstants.WIZZARD.Pripojeni_k_zarizeni:
                    {
                        return CommonCore.Properties.Resources.sPripojeni_k_Zarizeni;
                    }
                case AppConstants.WIZZARD.DatumCas_1:
                    {
                        return CommonCore.Properties.Resources.sDatumCas + " (" + CommonCore.Properties.Resources.sNastaveni + ")";
                    }
                case AppConstants.WIZZARD.DatumCas_2:
                    {
                        // DatumCas_2 depends on the connection. CO_LTV shows plain sDatumCas, and
                        // every other mode shows sDatumCas with sOther in parentheses.
                        if (DeviceConnection == AppConstants.ConnectionMode.CO_LTV)
                        {
                            return CommonCore.Properties.Resources.sDatumCas;
                        }
                        else
                        {
                            return CommonCore.Properties.Resources.sDatumCas + " (" + CommonCore.Properties.Resources.sOther + ")";
                        }
                    }
                case AppConstants.WIZZARD.DatumCas_3:
                    {
                        return CommonCore.Properties.Resources.sDatumCas + " (" + ResourceString.GetString("sPocatecniStav") + ")";
                    }
                case AppConstants.WIZZARD.ParametrySystemu:
                    {
                        return CommonCore.Properties.Resources.sParametrySystemu;
                    }
                case AppConstants.WIZZARD.ParametryPlynomeru:
                    {
                        return CommonCore.Properties.Resources.sParametryPlynomeru;
                    }
                case AppConstants.WIZZARD.Kompresibilita:
                    {
                        return CommonCore.Properties.Resources.sCompressibilityMethod;
                    }
                case AppConstants.WIZZARD.ConversFactor:
                    {
                        return CommonCore.Properties.Resources.sConversionFactor;
                    }
                case AppConstants.WIZZARD.Komunikace:
                    {
                        return CommonCore.Properties.Resources.sKomunikace;
                    }
                case AppConstants.WIZZARD.OknoServis:
                    {
                        return CommonCore.Properties.Resources.sServisniOkno;
                    }
                case AppConstants.WIZZARD.OknoVolani:
                    {
                        return CommonCore.Properties.Resources.sVolatDispecink;
                    }
                case AppConstants.WIZZARD.UlozitObjemy:
                    {
                        return CommonCore.Properties.Resources.sUlozitObjemy;
                    }
                case AppConstants.WIZZARD.NulovaniArchivu:
                    {
                        return CommonCore.Properties.Resources.sNulovaniArchivu;
                    }
                case AppConstants.WIZZARD.Diagnostika:
                    {
                        return CommonCore.Properties.Resources.sDiagnostika;
                    }
                default:
                    {
                        return CommonCore.Properties.Resources.sNeznamy;
                    }
            }
        }

        internal string GetDeviceDescription(object meteredData)
        {
            string result = string.Empty;

            // A description is built only for this response type and only with a factory key;
            // every other case returns an empty string.
            if (meteredData is ElgasIIReadTimestamp6CResponse
                && HaspInfo.jeTovarniKlic)
            {
                TypFilter filter = new TypFilter();
                var inform = ((ElgasIIReadTimestamp6CResponse)meteredData).InformaceZabezpeceniPristroj;

                // A device type of NIC gives an empty result.
                if (inform.Typ != TYP.NIC)
                {
                    filter.Typ = TYP.NIC;
                    // Finds the key whose value list starts with the device's type. If no pair
                    // matches, the filter keeps NIC.
                    foreach (var pair in Telves.Comms.Core.Constants.TYPHWPrevody)
                    {
                        if (pair.Value[0] == inform.Typ)
                        {
                            filter.Typ = pair.Key;
                            break;
                        }
                    }

                    // The K_11 list is searched with the filter's Matches; no match ends with an
                    // empty result.
                    var available = Telves.Comms.Core.Constants.VelicinyAvailable[MENU.K_11]
                        .Find(filter.Matches)?.Nazev;

                    if (available == null)
                    {
                        return result;
                    }

                    var nameByOEM = Telves.Comms.Core.Constants.NameByOEM[available][0];

                    // Gives " / " plus the first name listed for that entry, then " SN: " and the
                    // device serial number.
                    result += " / " + nameByOEM + " SN: " + inform.VyrobniCisloPristroje.ToString();


                }
            }

            return result;

        }

        internal object FindInputWithVstup3(TreeStructure meteredData)
        {
            // Walks the units under the first root node, so the tree must have at least one root.
            // It returns the Tag of the first analog quantity with input 3 inside a unit marked as
            // device hardware, or null.
            for (int i = 0; i < meteredData.Nodes[0].Nodes.Count; i++)
            {
                if (meteredData.Nodes[0].Nodes[i].Tag.Attrib.HardwarePristroje)
                {
                    for (int j = 0; j < meteredData.Nodes[0].Nodes[i].Nodes.Count; j++)
                    {
                        if ((meteredData.Nodes[0].Nodes[i].Nodes[j].Tag is ANALOGDATA
                            && (((VELICINADATA)meteredData.Nodes[0].Nodes[i].Nodes[j].Tag).Vstup == 3)))
                        {
                            return meteredData.Nodes[0].Nodes[i].Nodes[j].Tag;
                        }
                    }
                }
            }
            return null;
        }
        internal object FindInputWithVstup7(TreeStructure meteredData)
        {
            // Same walk as FindInputWithVstup3, but only GSM units are searched, for input 7.
            for (int i = 0; i < meteredData.Nodes[0].Nodes.Count; i++)
            {
                if (meteredData.Nodes[0].Nodes[i].Tag.Typ == TYP.GSM)
                {
                    for (int j = 0; j < meteredData.Nodes[0].Nodes[i].Nodes.Count; j++)
                    {
                        if ((meteredData.Nodes[0].Nodes[i].Nodes[j].Tag is ANALOGDATA
                            && ((VELICINADATA)meteredData.Nodes[0].Nodes[i].Nodes[j].Tag).Vstup == 7))
                        {
                            return meteredData.Nodes[0].Nodes[i].Nodes[j].Tag;
                        }
                    }
                }
            }
            return null;
        }
        internal object FindInputByChannel(TreeStructure meteredData, AppConstants.InputChannel channel)
        {
            // Same walk again, restricted to CHY__BOX units. The channel enum value, cast to byte,
            // must equal the input number.
            for (int i = 0; i < meteredData.Nodes[0].Nodes.Count; i++)
            {
                if (meteredData.Nodes[0].Nodes[i].Tag.Typ == TYP.CHY__BOX)
                {
                    for (int j = 0; j < meteredData.Nodes[0].Nodes[i].Nodes.Count; j++)
                    {
                        if ((meteredData.Nodes[0].Nodes[i].Nodes[j].Tag is ANALOGDATA
                            && ((VELICINADATA)meteredData.Nodes[0].Nodes[i].Nodes[j].Tag).Vstup == (byte)channel))
                        {
                            return meteredData.Nodes[0].Nodes[i].Nodes[j].Tag;
                        }
                    }
                }
            }
            return null;
        }
        internal void FillComboBox(ComboBox comboBox, Dictionary<object, string> dict)
        {
            // Items are replaced in the dictionary's enumeration order; each value is shown as
            // text and each key is kept as the Tag.
            comboBox.Items.Clear();
            foreach (var item in dict)
            {
                comboBox.Items.Add(new ComboBoxItem() { Content = item.Value, Tag = item.Key });
            }
        }
        public void SelectItemByTag(ComboBox comboBox, int idToSet)
        {
            for (int i = 0; i < comboBox.Items.Count; i++)
            {
                var current = comboBox.Items[i] as ComboBoxItem;
                // Tags go through Convert.ToInt32, so a null Tag counts as 0 and matches idToSet
                // 0. A Tag that cannot convert throws. Only the first match is selected, and no
                // match leaves the selection unchanged.
                if (current != null && Convert.ToInt32(current.Tag) == idToSet)
                {
                    comboBox.SelectedIndex = i;
                    break;
                }
            }
        }
        public object GetSelectedTag(ComboBox cmbx)
        {
            var selectedItem = cmbx.SelectedItem as ComboBoxItem;
            // Returns null when nothing is selected or the selection is not a ComboBoxItem.
            return (selectedItem != null) ? selectedItem.Tag : null;
        }

        /// <summary>
        /// Builds the password text in sections. A null argument returns only the header. Otherwise
        /// it adds the main password if it is non-empty, the read and write pair if both are
        /// present, every indexed entry, and a CRC line when IsOK_CRC is false.
        /// </summary>
        public string BuildPasswordReport(PasswordsFabric passwords)
        {
            string log = string.Empty;
            log += $"\n ---------PASSWORDS---------\n";

            if (passwords == null)
            {
                return log;
            }

            if (!string.IsNullOrEmpty(passwords.PasswordMain))
            {
                log += $"\n Puvodni heslo: {passwords.PasswordMain}\n";
                log += "\n";
            }


            if (passwords.Password_read != null && passwords.Password_write != null)
            {
                log += $"\n Heslo editační: {passwords.Password_read.Password}\n";
                log += $"\n Heslo žádné: {passwords.Password_write.Password}\n";
                log += "\n";
            }

            for (int ix = 0; ix < passwords.Length; ix++)
            {
                // Subheadings come before entries 0, 10, 20, 30 and 40. A Length of 25 gives three
                // subheadings, and every entry is followed by a dashed line.
                if (ix == 0)
                {
                    log += $"\n Heslo 20-AB-00: \n";
                }
                else if (ix == 10)
                {
                    log += $"\n Heslo 20-AB-10: \n";
                }
                else if (ix == 20)
                {
                    log += $"\n Heslo 20-AB-20: \n";
                }
                else if (ix == 30)
                {
                    log += $"\n Heslo 20-AB-30: \n";
                }
                else if (ix == 40)
                {
                    log += $"\n Heslo 20-AB-40: \n";
                }
                log += $"{passwords[ix]}\n";
                log += $"----------------------------------------------------\n";
            }
            log += "\n";
            log += passwords.IsOK_CRC ? string.Empty : "\n Chybný CRC32\n";
            log += $"{string.Empty}\n";
            return log;
        }

        public string BuildCryptKeysReport(CryptKeysFabric cryptKeys)
        {
            string log = string.Empty;
            log += $"\n ---------MERGE-KEYS-------- \n";

            // Keys are numbered from 1, so the first entry prints as "1: ...". The argument must
            // not be null.
            for (int i = 0; i < cryptKeys.Length; i++)
            {
                log += $"{i + 1}: {cryptKeys[i]}\n";
            }

            // A failed CRC check adds one line, while a passing check adds nothing.
            log += cryptKeys.IsOK_CRC ? string.Empty : "\n Chybný CRC32\n";

            return log;
        }

        public string BuildPasswordSummary(PasswordsFabric passwords)
        {
            string log = string.Empty;
            // Both lines read through Password_read and Password_write with no null check, so the
            // argument and both of these must be non-null.
            log += $"\n ---------PASWORDS++--------\nHeslo 20-AB-00: {passwords.Password_read.Password}\n";
            log += $"\n ---------PASWORDS-v--------\nHeslo 20-AB-00: {passwords.Password_write.Password} \n";

            return log;
        }

        public bool MatchesKeySerial(UInt32[] currentKey)
        {
            // Returns true when the key's serial number equals any element; an empty array gives
            // false.
            for (int s = 0; s < currentKey.Length; s++)
            {
                if (HaspInfo.PoradoveCisloKlice == currentKey[s])
                {
                    return true;
                }
            }
            return false;
        }
    }
}
