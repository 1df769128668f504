/*
 * Shows details for the module node selected in the device tree. These are its identity fields
 * (serial number, versions, CRC, address and decoded status bits), a grid of its analog channels
 * and, in the service layout, a text dump of the device's memory images and correction data. The
 * constructor runs in a fixed order: it converts the correction flash blocks, fills the dump,
 * fills the identity fields and channel grid, then sets the read controls from the grid and key
 * state. A Read click sends one of three read sub-commands for the selected channel through the
 * main window and exports the result as a PDF report. The copy button, shown only with a factory
 * key, writes moduleData out as text in the status area.
 */
namespace App.Resources {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows;
    using System.Windows.Input;

    using Telves.Comms.Core;
    using static Telves.Comms.Core.DataFabric.PARAM;
    using Telves.Comms.Core.Drivers;
    using static Telves.Comms.Core.Drivers.ElgasII;

    public sealed partial class MeterDetailWindow : Window {
        /// <summary>
        /// Type sets tested with Enums.In. A type can belong to several sets (37 and 38 are in
        /// three), so the if/else order in FillModuleInfo decides which branch a shared type takes.
        /// </summary>
        private static readonly Enums.TYP[] Dio8Types = ToTypes(4, 6, 16, 40, 109);
        private static readonly Enums.TYP[] PressureTemperatureTypes = ToTypes(37, 38);
        private static readonly Enums.TYP[] EncoderTypes = ToTypes(97, 98, 99);
        private static readonly Enums.TYP[] ElcorTypes = ToTypes(104, 107, 113, 118, 123, 145);
        private static readonly Enums.TYP[] ExtensionTypes = ToTypes(140, 147, 148, 149, 155);
        /// <summary>
        /// Selecting a type in this set is the only way LoadModules runs; for other types the grid
        /// stays empty and the constructor disables reading.
        /// </summary>
        private static readonly Enums.TYP[] ModuleListTypes = ToTypes(37, 38, 150, 26, 154, 104, 113, 118, 121, 143, 132, 135, 138, 107, 123, 140, 155, 147);
        /// <summary>
        /// Only these types pass the first test in UpdateReadButtonState; the grid must also have
        /// rows.
        /// </summary>
        private static readonly Enums.TYP[] ReadableTypes = ToTypes(26, 37, 38, 129, 132, 150);
        private static readonly Enums.TYP[] EncoderInfoTypes = ToTypes(98, 140, 155);

        /// <summary>
        /// Single types compared with == rather than through a set.
        /// </summary>
        private const Enums.TYP Edt129Type = (Enums.TYP)154;
        private const Enums.TYP Temperature4WType = (Enums.TYP)150;
        private const Enums.TYP Extension149Type = (Enums.TYP)149;
        private const Enums.TYP CorrectorType = (Enums.TYP)96;
        private const Enums.TYP Encoder99Type = (Enums.TYP)99;
        private const Enums.TYP ExcludedAnalogType = (Enums.TYP)50;

        /// <summary>
        /// One command code used for every read, with one sub-command per read-mode control.
        /// </summary>
        private const COMMAND ReadCommand = (COMMAND)33;
        private const SUB_COMMAND ReadModeOneSubCommand = (SUB_COMMAND)262;
        private const SUB_COMMAND ReadModeTwoSubCommand = (SUB_COMMAND)263;
        private const SUB_COMMAND ReadModeThreeSubCommand = (SUB_COMMAND)264;

        /// <summary>
        /// The node is captured once in the constructor, so a later change of tree.SelectedNode
        /// does not affect this window.
        /// </summary>
        private TreeStructure tree;
        /// <summary>
        /// Built only by LoadModules; it stays null for types outside ModuleListTypes.
        /// </summary>
        private DataTable modulesTable;
        private MainWindow mainWindow;
        /// <summary>
        /// Filled in FillModuleInfo and read only by OnCopyClick; null when none of its three
        /// sources exists.
        /// </summary>
        private Dictionary<string, object> moduleData;
        /// <summary>
        /// Set in the constructor exactly when the matching FlashKorekcniCitac block is non-null.
        /// FillDump checks that same block before summarising, so an unset (default) struct is
        /// never printed.
        /// </summary>
        private CorrectionData correction1;
        private CorrectionData correction2;
        private TreeNodeStructure selectedNode;

        public MeterDetailWindow(TreeStructure tree, MainWindow mainWindow) {
            InitializeComponent();
            this.mainWindow = mainWindow;
            this.mainWindow.ConfigureWindow(this);
            this.tree = tree;
            selectedNode = this.tree.SelectedNode;

            // The correction data must exist before FillDump runs, because the dump's correction
            // summaries read correction1 and correction2.
            var device = (ZARIZENIDATA)selectedNode.Tag;
            if (device.FlashKorekcniCitac1 != null) {
                correction1 = ToCorrectionData(device.FlashKorekcniCitac1);
            }
            if (device.FlashKorekcniCitac2 != null) {
                correction2 = ToCorrectionData(device.FlashKorekcniCitac2);
            }

            // The dump is built only in the service layout; otherwise its grid is collapsed and
            // never filled.
            if (this.mainWindow.CurrentView == ConfigTables.LayoutMode.Service) {
                dumpGrid.Visibility = Visibility.Visible;
                FillDump();
            } else {
                dumpGrid.Visibility = Visibility.Collapsed;
            }

            // This must run before the row count check below, since LoadModules is what fills
            // modulesGrid.
            FillModuleInfo();

            // With no channel rows there is nothing to read, so the panel is hidden and the Read
            // button and all three mode controls are disabled.
            if (modulesGrid.Items.Count == 0) {
                modulesPanel.Visibility = Visibility.Collapsed;
                readButton.IsEnabled = false;
                readModeOne.IsEnabled = false;
                readModeTwo.IsEnabled = false;
                readModeThree.IsEnabled = false;
            }

            // Collapsed by default and shown only when the HASP factory-key flag is set.
            copyButton.Visibility = Visibility.Collapsed;
            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic) {
                copyButton.Visibility = Visibility.Visible;
                copyButton.ToolTip = this.mainWindow.CreateMessagePanel(StringTable.jl(1752792075));
            }

            // This runs last, so for readable types with channel rows the key-based rule below
            // decides the Read button.
            UpdateReadButtonState();
        }

        /// <summary>
        /// Turns plain integers into TYP values so the sets above can be written as numbers.
        /// </summary>
        private static Enums.TYP[] ToTypes(params int[] values) {
            return Array.ConvertAll(values, value => (Enums.TYP)value);
        }

        public void OnNoOpExecuted(object sender, ExecutedRoutedEventArgs e) {
        }

        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e) {
            Close();
        }

        /// <summary>
        /// This is async void, so callers cannot observe failures. Every exception, including a
        /// missing selection, is caught here and passed to HandleCommunicationError.
        /// </summary>
        private async void ReadSelectedChannel(object sender) {
            try {
                // Only the Read button triggers a read; any other sender does nothing.
                if (sender == readButton) {
                    // The channel object sits in a column the grid does not display. A
                    // selected row missing throws here and is reported through the catch.
                    var channel = (ANALOGDATA)((DataRowView)modulesGrid.SelectedItem).Row.Field<object>(StringTable.jl(1752816685));
                    // The operation receives the channel, the tree and the primary value in this
                    // position order.
                    var arguments = new object[3];
                    arguments[0] = channel;
                    arguments[1] = tree;
                    arguments[2] = MainApplication.GetPrimaryValue();

                    // Each checked mode control runs its own read in turn, and a later one
                    // overwrites the result. If none is checked, result keeps its default value.
                    structReadData result = default(structReadData);
                    if (readModeOne.IsChecked == true) {
                        result = await mainWindow.ExecuteOperationAsync(ReadCommand, ReadModeOneSubCommand, arguments);
                    }
                    if (readModeTwo.IsChecked == true) {
                        result = await mainWindow.ExecuteOperationAsync(ReadCommand, ReadModeTwoSubCommand, arguments);
                    }
                    if (readModeThree.IsChecked == true) {
                        result = await mainWindow.ExecuteOperationAsync(ReadCommand, ReadModeThreeSubCommand, arguments);
                    }

                    mainWindow.ShowStatusMessage(AppResources.LocalizedString1752771303());

                    // The read result is treated as a list of strings and becomes the report's
                    // options for an analog-channel entry. No destination name is passed.
                    var report = default(ConfigTables.MenuEntry);
                    report.Row = ConfigTables.OptionFlag.AnalogChannel;
                    report.Value = channel;
                    report.Options = (List<string>)result.dataObject;
                    mainWindow.ExportReportToPdf(null, report, string.Empty, tree);

                    // The window closes with a positive dialog result only after the report export
                    // returns; an exception skips both steps.
                    DialogResult = true;
                    Close();
                }
            } catch (Exception ex) {
                mainWindow.HandleCommunicationError(ex, true);
            }
        }

        /// <summary>
        /// Fills the identity text boxes, decides whether the CRC and pressure panels are visible,
        /// picks the source for moduleData and loads the channel grid.
        /// </summary>
        private void FillModuleInfo() {
            var device = (ZARIZENIDATA)selectedNode.Tag;

            // moduleData sources override each other in order: this block first, then ModulInfo,
            // then for E3 hardware FlashBaromTlak.
            if (device.FlashTeplotaLiteELCOR3 != null) {
                moduleData = device.FlashTeplotaLiteELCOR3.ToDictionary();
            }

            if (device.ModulInfo != null) {
                moduleData = device.ModulInfo.ToDictionary();
                Enums.TYP type = selectedNode.Tag.Typ;

                // Each branch casts ModulInfo to the parameter class for its type group and
                // decodes Status against that group's text table. A type matching no branch leaves
                // the boxes unchanged.
                if (Enums.In(type, Dio8Types)) {
                    var module = (PARAMDIO8)device.ModulInfo;
                    serialBox.Text = module.VyrobniCislo.ToString();
                    hwVersionBox.Text = module.VerzeHW;
                    swVersionBox.Text = module.VerzeSW;
                    addressBox.Text = module.AdresaModulu.ToString();
                    statusBox.Text = FormatStatus(module.Status, Constants.TXTPoleSStatusDIO8);
                } else if (Enums.In(type, PressureTemperatureTypes)) {
                    var module = (PARAMTLAKTEPLOTA)device.ModulInfo;
                    serialBox.Text = module.VyrobniCislo.ToString();
                    hwVersionBox.Text = module.VerzeHW;
                    swVersionBox.Text = module.VerzeSW;
                    crcBox.Text = string.Empty;
                    addressBox.Text = module.AdresaModulu.ToString();
                    statusBox.Text = FormatStatus(module.Status, Constants.TXTPoleSStatusEDT);
                } else if (Enums.In(type, EncoderTypes)) {
                    var module = (PARAMSCRNAMUR3)device.ModulInfo;
                    serialBox.Text = module.VyrobniCislo.ToString();
                    hwVersionBox.Text = module.VerzeHW;
                    swVersionBox.Text = module.VerzeSW;
                    // Two CRC values formatted with the same format string and joined by a
                    // separator; the ExtensionTypes branch builds crcBox the same way.
                    crcBox.Text = module.CRC_LDR_Vypoctene.ToString(StringTable.jl(1752814923)) + StringTable.jl(1752815719) + module.CRC_APP_Vypoctene.ToString(StringTable.jl(1752814923));
                    addressBox.Text = module.AdresaModulu.ToString();
                    statusBox.Text = FormatStatus(module.Status, Constants.TXTPoleSStatusEncoderHF);
                } else if (Enums.In(type, ElcorTypes)) {
                    var module = (PARAMMAXIELCOR)device.ModulInfo;
                    serialBox.Text = module.VyrobniCislo.ToString();
                    hwVersionBox.Text = module.VerzeHW;
                    swVersionBox.Text = module.VerzeSW;
                    crcBox.Text = module.CRCProgramu.ToString(StringTable.jl(1752814923));
                    addressBox.Text = module.AdresaModulu.ToString();
                    statusBox.Text = FormatStatus(module.Status, Constants.TXTPoleSStatusHWElcor2);
                } else if (type == Edt129Type) {
                    var module = (PARAMEDT129)device.ModulInfo;
                    serialBox.Text = module.VyrobniCislo.ToString();
                    hwVersionBox.Text = module.VerzeHW;
                    swVersionBox.Text = module.VerzeSW;
                    crcBox.Text = string.Empty;
                    addressBox.Text = module.AdresaModulu.ToString();
                    statusBox.Text = FormatStatus(module.Status, Constants.TXTPoleSStatusEDT129);
                } else if (type == Temperature4WType) {
                    var module = (PARAMTEPLOTA_4W)device.ModulInfo;
                    serialBox.Text = module.VyrobniCislo.ToString();
                    hwVersionBox.Text = module.VerzeHW;
                    swVersionBox.Text = module.VerzeSW;
                    crcBox.Text = string.Empty;
                    addressBox.Text = module.AdresaModulu.ToString();
                    statusBox.Text = FormatStatus(module.Status, Constants.TXTPoleSStatusPT4W);
                } else if (Enums.In(type, ExtensionTypes)) {
                    var module = (PARAM_EXT1)device.ModulInfo;
                    serialBox.Text = module.VyrobniCislo.ToString();
                    hwVersionBox.Text = module.VerzeHW;
                    swVersionBox.Text = module.VerzeSW;
                    crcBox.Text = module.CRC_LDR_Vypoctene.ToString(StringTable.jl(1752814923)) + StringTable.jl(1752815719) + module.CRC_APP_Vypoctene.ToString(StringTable.jl(1752814923));
                    addressBox.Text = module.AdresaModulu.ToString();
                    statusBox.Text = FormatStatus(module.Status, Constants.TXTPoleSStatusEncoderHF);
                }

                if (tree.ConstParam.Umi_a_ma_CidloLite && serialBox.Text != string.Empty) {
                    // This relies on a branch above having put a number in serialBox; a type in
                    // none of them leaves it empty, and nothing is swapped.
                    serialBox.Text = ElgasConvert.ProhodLong(uint.Parse(serialBox.Text)).ToString();
                }
            }

            // The CRC panel is hidden for E3 and E2 hardware and for pressure/temperature modules,
            // whose branch leaves crcBox empty.
            if (!CommonCore.CommonParam.jeZarizeniTypHW_E3(selectedNode.Tag) && !CommonCore.CommonParam.jeZarizeniTypHW_E2(selectedNode.Tag) && !Enums.In(selectedNode.Tag.Typ, PressureTemperatureTypes)) {
                crcPanel.Visibility = Visibility.Visible;
            } else {
                crcPanel.Visibility = Visibility.Collapsed;
            }

            // For E3 hardware the address panel is hidden, and barometric flash data, when present,
            // replaces moduleData.
            if (CommonCore.CommonParam.jeZarizeniTypHW_E3(selectedNode.Tag)) {
                pressurePanel.Visibility = Visibility.Collapsed;
                if (device.FlashBaromTlak != null) {
                    moduleData = device.FlashBaromTlak.ToDictionary();
                }
            }

            // The grid is loaded even when ModulInfo is null, as long as the type is in
            // ModuleListTypes.
            if (Enums.In(selectedNode.Tag.Typ, ModuleListTypes)) {
                LoadModules();
            }
        }

        /// <summary>
        /// Bit n of status selects texts[n] for n from 0 up to texts.Length − 1. Each set bit with
        /// a non-empty key whose resource text is non-empty adds that text plus a separator. For
        /// example, status 5 (binary 101) with three keys gives texts[0] and then texts[2]. If
        /// nothing is added, the result falls back to Strings.Label157.
        /// </summary>
        private string FormatStatus(ulong status, string[] texts) {
            string result = string.Empty;
            for (int bit = 0; bit < texts.Length; bit++) {
                if ((status & 1UL << bit) > 0ul && texts[bit].Length != 0) {
                    string text = ResourceString.GetString(texts[bit]);
                    if (text != string.Empty) {
                        result = result + text + StringTable.jl(1752815692);
                    }
                }
            }
            if (result.Length == 0) {
                result = Strings.Label157;
            }
            return result;
        }

        private void OnReadClick(object sender, RoutedEventArgs e) {
            ReadSelectedChannel(sender);
        }

        /// <summary>
        /// Appends each memory image or summary that is present as its own section. AppendSeparator
        /// keeps sections apart without a leading gap before the first.
        /// </summary>
        private void FillDump() {
            dumpOutput.Clear();
            ZARIZENIDATA device = null;
            if ((ZARIZENIDATA)selectedNode.Tag != null) {
                device = (ZARIZENIDATA)selectedNode.Tag;
            }

            byte[] ram = device.RamModulu;
            if (ram != null && ram.Length != 0) {
                // RAM rows are labelled with row*8 as a ushort, unlike the other sections, which
                // use row*16.
                AppendDump(device.RamModulu, StringTable.jl(1752792260), row => (ushort)(row * 8), false);
                // With a factory key on type 149, one of two values in the first RAM byte adds a
                // suffix to the window title.
                if (AHoHASP.HASP.HaspInfo.jeTovarniKlic && selectedNode.Tag.Typ == Extension149Type) {
                    if (device.RamModulu[0] == 66) {
                        Title += StringTable.jl(1752792295);
                    }
                    if (device.RamModulu[0] == 75) {
                        Title += StringTable.jl(1752792192);
                    }
                }
            }

            if (selectedNode.Tag is ZARIZENIDATA) {
                if (device.AnalogEepromTlak != null && device.AnalogEepromTlak.Data.Length != 0) {
                    AppendSeparator();
                    dumpOutput.AppendText(SectionTitle(1752792398) + StringTable.jl(1752794345));
                    // Addresses cast to byte wrap after 255: row 16 gives 256, which prints as 0.
                    // The AnalogEepromTlakTeplota section below uses an int and does not wrap.
                    AppendDump(device.AnalogEepromTlak.Data, StringTable.jl(1752792411), row => (byte)(row * 16), false);
                }

                if (device.AnalogFlashTeplota != null && device.AnalogFlashTeplota.Data != null && device.AnalogFlashTeplota.Data.Length != 0) {
                    AppendSeparator();
                    dumpOutput.AppendText(SectionTitle(1752792426) + StringTable.jl(1752794345));
                    AppendDump(device.AnalogFlashTeplota.Data, StringTable.jl(1752792411), row => (byte)(row * 16), false);
                }

                if (device.FlashTeplotaLiteELCOR3 != null && device.FlashTeplotaLiteELCOR3.Data != null && device.FlashTeplotaLiteELCOR3.Data.Length != 0) {
                    AppendSeparator();
                    dumpOutput.AppendText(SectionTitle(1752792426) + StringTable.jl(1752794345));
                    // This block's rows are labelled with row*8, and its check flags for CRC and
                    // the factory and service signatures follow as yes/no words.
                    AppendDump(device.FlashTeplotaLiteELCOR3.Data, StringTable.jl(1752792411), row => (byte)(row * 8), false);
                    dumpOutput.AppendText(StringTable.jl(1752815692)
                        + string.Format(
                            ResourceString.GetString(StringTable.jl(1752792434)),
                            YesNo(device.FlashTeplotaLiteELCOR3.CRC_OK),
                            YesNo(device.FlashTeplotaLiteELCOR3.SignFactory_OK),
                            YesNo(device.FlashTeplotaLiteELCOR3.SignService_OK))
                        + StringTable.jl(1752794320));
                }

                if (device.AnalogEepromTlakTeplota != null && device.AnalogEepromTlakTeplota.Data != null && device.AnalogEepromTlakTeplota.Data.Length != 0) {
                    AppendSeparator();
                    dumpOutput.AppendText(SectionTitle(1752792358) + StringTable.jl(1752794345));
                    AppendDump(device.AnalogEepromTlakTeplota.Data, StringTable.jl(1752792411), row => row * 16, false);
                }

                if (device.FlashBaromTlak != null && device.FlashBaromTlak.Data != null && device.FlashBaromTlak.Data.Length != 0) {
                    AppendSeparator();
                    dumpOutput.AppendText(SectionTitle(1752792522) + StringTable.jl(1752794345));
                    AppendDump(device.FlashBaromTlak.Data, StringTable.jl(1752792411), row => (byte)(row * 16), false);
                }

                if (device.AnalogFlashProud1 != null && device.AnalogFlashProud1.Data != null && device.AnalogFlashProud1.Data.Length != 0) {
                    AppendSeparator();
                    // The channel number shown is the zero-based Vstup plus 1.
                    int channel = ((ANALOGDATA)device.AnalogFlashProud1.AdresaOkamzitychHodnot.TypCisloObjekt).Vstup + 1;
                    dumpOutput.AppendText(SectionTitle(1752792530) + StringTable.jl(1752817651) + channel.ToString() + StringTable.jl(1752794345));
                    AppendDump(device.AnalogFlashProud1.Data, StringTable.jl(1752792411), row => (byte)(row * 16), false);
                }

                if (device.AnalogFlashProud2 != null && device.AnalogFlashProud2.Data != null && device.AnalogFlashProud2.Data.Length != 0) {
                    AppendSeparator();
                    int channel = ((ANALOGDATA)device.AnalogFlashProud2.AdresaOkamzitychHodnot.TypCisloObjekt).Vstup + 1;
                    dumpOutput.AppendText(SectionTitle(1752792530) + StringTable.jl(1752817651) + channel.ToString() + StringTable.jl(1752794345));
                    AppendDump(device.AnalogFlashProud2.Data, StringTable.jl(1752792411), row => (byte)(row * 16), false);
                }

                // && binds tighter than ||, so this section shows when the module flag is set, or
                // the node is type 134 with the counter flag, or the gas-meter counter flag is
                // set. The image must also be non-empty.
                if ((tree.JeKorekcniCitacModulu1 || (mainWindow.IsType134Node(tree) && tree.JeKorekcniCitac1 || tree.JeCitacPlynomeru1))
                    && (device.FlashKorekcniCitac1 != null && device.FlashKorekcniCitac1.Data != null)
                    && device.FlashKorekcniCitac1.Data.Length != 0) {
                    AppendSeparator();
                    dumpOutput.AppendText(SectionTitle(1752792572) + StringTable.jl(1752792457));
                    // Correction images are dumped with includeOddByte true, so a trailing single
                    // byte is printed rather than dropped.
                    AppendDump(device.FlashKorekcniCitac1.Data, StringTable.jl(1752792411), row => (byte)(row * 16), true);
                    AppendSeparator();
                    // UmiBytPlynomer picks the gas-meter (polynomial) layout for the summary.
                    AppendCorrectionSummary(correction1, tree.ConstParam.UmiBytPlynomer);
                }

                if ((tree.JeKorekcniCitacModulu2 || mainWindow.IsType134Node(tree) && tree.JeKorekcniCitac2)
                    && (device.FlashKorekcniCitac2 != null && device.FlashKorekcniCitac2.Data != null)
                    && device.FlashKorekcniCitac2.Data.Length != 0) {
                    AppendSeparator();
                    dumpOutput.AppendText(SectionTitle(1752792572) + StringTable.jl(1752792801));
                    AppendDump(device.FlashKorekcniCitac2.Data, StringTable.jl(1752792411), row => (byte)(row * 16), true);
                    AppendSeparator();
                    AppendCorrectionSummary(correction2, tree.ConstParam.UmiBytPlynomer);
                }

                // For the corrector type, the first correction summary is printed in the
                // non-gas-meter layout without a dump. It can appear a second time if the section
                // above also ran.
                if (selectedNode.Tag.Typ == CorrectorType && device.FlashKorekcniCitac1 != null) {
                    AppendSeparator();
                    AppendCorrectionSummary(correction1, false);
                }

                // The section appears if either NAMUR encoder list has entries. Namur1 lines are
                // appended as they are, with no terminator added.
                if (Enums.In(selectedNode.Tag.Typ, EncoderInfoTypes)
                    && (device.Namur1?.InformaceEnkoderList.Count > 0 || device.Namur2?.InformaceEnkoderList.Count > 0)) {
                    AppendSeparator();
                    // This adds one more line break on top of AppendSeparator whenever text
                    // already exists.
                    dumpOutput.AppendText(dumpOutput.Text.Length > 0 ? StringTable.jl(1752794320) : string.Empty);
                    dumpOutput.AppendText(SectionTitle(1752792821) + StringTable.jl(1752794345));
                    if (device.Namur1?.InformaceEnkoderList != null) {
                        foreach (string line in device.Namur1.InformaceEnkoderList) {
                            dumpOutput.AppendText(line);
                        }
                    }
                    // The second list gets its own heading, preceded by the line-end string.
                    if (device.Namur2?.InformaceEnkoderList.Count > 0) {
                        dumpOutput.AppendText(StringTable.jl(1752794320));
                        dumpOutput.AppendText(SectionTitle(1752792821) + StringTable.jl(1752794345));
                        foreach (string line in device.Namur2.InformaceEnkoderList) {
                            dumpOutput.AppendText(line);
                        }
                    }
                }

                // Unlike the NAMUR lists, each SCR line is followed by the line-end string.
                if (selectedNode.Tag.Typ == Encoder99Type && !device.SCR.IsEmpty()) {
                    if (device.SCR.InformaceEnkoderList.Count > 0) {
                        AppendSeparator();
                        dumpOutput.AppendText(SectionTitle(1752792735) + StringTable.jl(1752794345));
                        for (int i = 0; i < device.SCR.InformaceEnkoderList.Count; i++) {
                            dumpOutput.AppendText(device.SCR.InformaceEnkoderList[i] + StringTable.jl(1752794320));
                        }
                    }
                }

                // The keyboard section is a single formatted line of firmware, CRC and Id.
                if (device.Klavesnice?.Data?.Length > 0) {
                    AppendSeparator();
                    dumpOutput.AppendText(string.Format(ResourceString.GetString(StringTable.jl(1752792743)), device.Klavesnice.FW, device.Klavesnice.CRC, device.Klavesnice.Id));
                }

                // For E3 hardware with a module configuration, the configuration text is rendered
                // for the system object's type.
                if (CommonCore.CommonParam.jeZarizeniTypHW_E3(selectedNode.Tag) && tree.ZarizeniHW.KonfiguraceModulu?.Moduly.Count > 0) {
                    AppendSeparator();
                    string configuration = tree.ZarizeniHW.KonfiguraceModulu.ToString(((OBJEKTDATA)tree.SystemData).Typ);
                    dumpOutput.AppendText(configuration);
                }
            }
        }

        /// <summary>
        /// A shared heading prefix, a separator, then the section's own resource title.
        /// </summary>
        private string SectionTitle(int titleId) {
            return ResourceString.GetString(StringTable.jl(1752792225)) + StringTable.jl(1752817651) + ResourceString.GetString(StringTable.jl(titleId));
        }

        private string YesNo(bool value) {
            return value ? ResourceString.GetString(StringTable.jl(1752792364)) : ResourceString.GetString(StringTable.jl(1752792351));
        }

        /// <summary>
        /// Writes the line-end string only when text already exists, so the first section starts at
        /// the top.
        /// </summary>
        private void AppendSeparator() {
            if (dumpOutput.Text.Length > 0) {
                dumpOutput.AppendText(StringTable.jl(1752794320));
            }
        }

        /// <summary>
        /// Prints data as 16-bit words, eight per row, each row starting with rowFormat applied to
        /// rowAddress(row). For example, 20 bytes give 10 words on two rows, with 8 words and then
        /// 2.
        /// </summary>
        private void AppendDump(byte[] data, string rowFormat, Func<int, object> rowAddress, bool includeOddByte) {
            // With 5 bytes, includeOddByte true gives 3 words (the last a lone byte), while false
            // gives 2 and drops the fifth byte.
            int wordCount = includeOddByte ? (data.Length + 1) / 2 : data.Length / 2;
            // For zero words, (0 − 1) / 8 truncates to 0, so one header line is still written.
            // Callers skip empty arrays before calling.
            for (int row = 0; row <= (wordCount - 1) / 8; row++) {
                dumpOutput.AppendText(string.Format(rowFormat, rowAddress(row)));
                for (int column = 0; column < 8; column++) {
                    if (row * 8 + column >= wordCount) {
                        break;
                    }
                    // Byte offset of the word: each row covers 16 bytes and each column 2.
                    int index = row * 8 * 2 + column * 2;
                    // Only when includeOddByte is set can the last word have no second byte. That
                    // word is printed with the single-byte format so data[index + 1] is never
                    // read.
                    if (includeOddByte && index + 1 == data.Length) {
                        dumpOutput.AppendText(string.Format(StringTable.jl(1752792477), data[index]));
                    } else {
                        dumpOutput.AppendText(string.Format(StringTable.jl(1752792283), data[index], data[index + 1]));
                    }
                }
                dumpOutput.AppendText(StringTable.jl(1752794320));
            }
        }

        /// <summary>
        /// Rules apply in this order. A present table prints one line only. Otherwise the gas-meter
        /// or corrector layout is chosen, with the "with coefficients" format key and list when
        /// coefficients exist, and the other key otherwise.
        /// </summary>
        private void AppendCorrectionSummary(CorrectionData data, bool asGasMeter) {
            if (data.isTablePresent) {
                dumpOutput.AppendText(ResourceString.GetString(StringTable.jl(1752792467)) + StringTable.jl(1752815692));
            } else if (asGasMeter) {
                if (data.coefficients.Count > 0) {
                    AppendPolynomialInfo(StringTable.jl(1752792649), data);
                    AppendCoefficients(data);
                } else {
                    AppendPolynomialInfo(StringTable.jl(1752792675), data);
                }
            } else {
                if (data.coefficients.Count > 0) {
                    AppendCorrectionInfo(StringTable.jl(1752792597), data);
                    AppendCoefficients(data);
                } else {
                    AppendCorrectionInfo(StringTable.jl(1752792783), data);
                }
            }
        }

        internal void UpdateReadButtonState() {
            // Other types, and readable types with no channel rows, keep whatever enabled state
            // they already have. For readable types with rows, reading is allowed when the value
            // is not a basic quantity, or a metrological key is present, or hbh is set.
            if (Enums.In(selectedNode.Tag.Typ, ReadableTypes) && modulesGrid.Items.Count > 0) {
                readButton.IsEnabled = !((ZARIZENIDATA)selectedNode.Tag).Bit_ZakladniVelicina
                    || AHoHASP.HASP.HaspInfo.jeMetrologickyKlic
                    || mainWindow.DetailView.hbh;
            }
        }

        /// <summary>
        /// Any block that is not the first layout is cast to FLASHKOREKCEPLYNOMERU_2; a block of
        /// neither class makes that cast throw InvalidCastException.
        /// </summary>
        internal CorrectionData ToCorrectionData(FLASHKOREKCEPLYNOMERU flash) {
            var data = default(CorrectionData);
            if (flash is FLASHKOREKCEPLYNOMERU_1) {
                var first = (FLASHKOREKCEPLYNOMERU_1)flash;
                // isTablePresent is true whenever TabulkaPlatna holds any value other than 165.
                data.isTablePresent = first.TabulkaPlatna != 165;
                data.coefficients = first.TabKoef;
                data.meterSerial = first.VyrobniCisloPlynomeruText;
                data.certificateNumber = first.CisloCertifikatu;
                data.correctionMethod = first.CorrectionMethod;
                // The first layout has no polynomial type or digit fields, so those stay at their
                // default of zero.
                data.qMin = first.QMin;
                data.qMax = first.QMax;
            } else {
                var second = (FLASHKOREKCEPLYNOMERU_2)flash;
                data.isTablePresent = second.TabulkaPlatna != 165;
                data.coefficients = second.TabKoef;
                data.meterSerial = second.VyrobniCisloPlynomeruText;
                data.certificateNumber = second.CisloCertifikatu;
                data.correctionMethod = second.CorrectionMethod;
                data.polynomialType = second.TypPlynomeru;
                data.digit = second.Digit;
                // This ratio is stored but not read in this class; AppendPolynomialInfo computes
                // its own quotient from digitCorrection and digit.
                data.digitRatio = second.KorekceDigit / second.Digit;
                data.digitCorrection = second.KorekceDigit;
                data.qMin = second.QMin;
                data.qMax = second.QMax;
            }
            return data;
        }

        /// <summary>
        /// Five values in this order fill the format's placeholders {0} to {4}.
        /// </summary>
        internal void AppendCorrectionInfo(string formatKey, CorrectionData data) {
            dumpOutput.AppendText(string.Format(
                ResourceString.GetString(formatKey),
                new object[] { data.meterSerial, data.certificateNumber, data.correctionMethod, data.qMin, data.qMax }));
        }

        /// <summary>
        /// Nine placeholders, with the sixth being digitCorrection divided by digit. For data from
        /// the first layout both are 0.0, and double division yields NaN rather than throwing.
        /// </summary>
        internal void AppendPolynomialInfo(string formatKey, CorrectionData data) {
            dumpOutput.AppendText(string.Format(
                ResourceString.GetString(formatKey),
                new object[] {
                    data.meterSerial,
                    data.certificateNumber,
                    data.correctionMethod,
                    data.polynomialType,
                    data.digit,
                    data.digitCorrection / data.digit,
                    data.digitCorrection,
                    data.qMin,
                    data.qMax
                }));
        }

        /// <summary>
        /// One formatted line per coefficient entry, showing its q and k values.
        /// </summary>
        internal void AppendCoefficients(CorrectionData data) {
            for (int i = 0; i < data.coefficients.Count; i++) {
                dumpOutput.AppendText(string.Format(StringTable.jl(1752791130), data.coefficients[i].q, data.coefficients[i].k));
            }
        }

        /// <summary>
        /// Creates a table with six columns. The last column holds the channel object itself, which
        /// ReadSelectedChannel reads back from the selected row.
        /// </summary>
        internal void LoadModules() {
            modulesTable = new DataTable();
            mainWindow.AddColumn(modulesTable, StringTable.jl(1752779329), StringTable.jl(1752795571));
            mainWindow.AddColumn(modulesTable, StringTable.jl(1752791139), StringTable.jl(1752795552));
            mainWindow.AddColumn(modulesTable, StringTable.jl(1752791159), StringTable.jl(1752795571));
            mainWindow.AddColumn(modulesTable, StringTable.jl(1752791051), StringTable.jl(1752791057));
            mainWindow.AddColumn(modulesTable, StringTable.jl(1752791101), StringTable.jl(1752791057));
            mainWindow.AddColumn(modulesTable, StringTable.jl(1752816685), StringTable.jl(1752791242));

            // Only direct child nodes are scanned.
            for (int i = 0; i < selectedNode.Nodes.Count; i++) {
                // Children of type 50 are skipped.
                if (selectedNode.Nodes[i].Tag is ANALOGDATA && selectedNode.Nodes[i].Tag.Typ != ExcludedAnalogType) {
                    TreeNodeStructure node = selectedNode.Nodes[i];
                    DataRow row = modulesTable.NewRow();
                    EntityModul module = ElgasIIDriver.NajdiModul((ANALOGDATA)selectedNode.Nodes[i].Tag);
                    // A row is built only when the driver finds a module for the channel and the
                    // tag is also VELICINADATA.
                    if (module != null && selectedNode.Nodes[i].Tag is VELICINADATA) {
                        // These start at 1 and 0 and are then passed by ref to GetDigitOffset.
                        float digit = 1f;
                        float offset = 0f;
                        module.GetDigitOffset((VELICINADATA)selectedNode.Nodes[i].Tag, ref digit, ref offset);
                        row[StringTable.jl(1752779329)] = mainWindow.GetObjectMarking((ANALOGDATA)node.Tag);
                        row[StringTable.jl(1752791139)] = ((ANALOGDATA)node.Tag).Vstup + 1;
                        row[StringTable.jl(1752791159)] = ((ANALOGDATA)node.Tag).Nazev;
                        row[StringTable.jl(1752816685)] = node.Tag;
                        row[StringTable.jl(1752791051)] = digit;
                        row[StringTable.jl(1752791101)] = offset;
                        // For type 149 rows are built but never added, so the grid stays empty.
                        // The constructor then hides the panel and disables reading.
                        if (selectedNode.Tag.Typ != Extension149Type) {
                            modulesTable.Rows.Add(row);
                        }
                    }
                }
            }

            modulesGrid.ItemsSource = new DataView(modulesTable);
            // Selecting the first row gives the Read button a channel without any click. With an
            // empty table there is no selection.
            modulesGrid.SelectedIndex = 0;
        }

        /// <summary>
        /// Builds text from moduleData and shows it through ShowStatusMessage. Three other messages
        /// cover empty text, missing moduleData and a system object without the ELCOR3 flag.
        /// </summary>
        private void OnCopyClick(object sender, RoutedEventArgs e) {
            if (((OBJEKTDATA)tree.SystemData).Umi_ELCOR3) {
                if (moduleData != null) {
                    string text = string.Empty;
                    foreach (KeyValuePair<string, object> entry in moduleData) {
                        // A string value is written as key, separator and value, then the closing
                        // string.
                        if (entry.Value is string) {
                            text = text + entry.Key + StringTable.jl(1752816712) + entry.Value?.ToString() + StringTable.jl(1752815692);
                        }
                        // A list value writes its key, then each item with a running index from 0.
                        // Dictionary items are expanded one pair per line; other items are written
                        // with their ToString text.
                        if (entry.Value is List<object>) {
                            int index = 0;
                            text = text + entry.Key + StringTable.jl(1752794405);
                            foreach (object item in (List<object>)entry.Value) {
                                if (item is Dictionary<string, object>) {
                                    text = text + StringTable.jl(1752815684) + (index++).ToString() + StringTable.jl(1752817595);
                                    foreach (KeyValuePair<string, object> pair in (Dictionary<string, object>)item) {
                                        text = text + StringTable.jl(1752817651) + pair.Key + StringTable.jl(1752816712) + pair.Value.ToString() + StringTable.jl(1752815692);
                                    }
                                    text += StringTable.jl(1752815692);
                                } else {
                                    text = text + StringTable.jl(1752815684) + (index++).ToString() + StringTable.jl(1752792908) + item.ToString() + StringTable.jl(1752815692);
                                }
                            }
                            text += StringTable.jl(1752815692);
                        }
                        // Any value that is neither a string nor a List<object> writes a fixed
                        // marker string without its key.
                        if (!(entry.Value is string) && !(entry.Value is List<object>)) {
                            text += StringTable.jl(1752792901);
                        }
                    }

                    if (text != string.Empty) {
                        mainWindow.ShowStatusMessage(text);
                    } else {
                        mainWindow.ShowStatusMessage(StringTable.jl(1752792928));
                    }
                } else {
                    mainWindow.ShowStatusMessage(StringTable.jl(1752792860));
                }
            } else {
                mainWindow.ShowStatusMessage(StringTable.jl(1752793005));
            }
        }

        /// <summary>
        /// A value type: copies made by ToCorrectionData and the append methods are independent.
        /// Fields the first flash layout lacks stay at zero.
        /// </summary>
        public struct CorrectionData {
            public bool isTablePresent;
            /// <summary>
            /// Left null in a default instance; AppendCorrectionSummary reads Count, so it is only
            /// reached for instances set by ToCorrectionData.
            /// </summary>
            public List<FLASHKOREKCEPLYNOMERU.TABKOEF> coefficients;
            public string meterSerial;
            public string certificateNumber;
            public byte correctionMethod;
            public byte polynomialType;
            public double digitRatio;
            public double digit;
            public double digitCorrection;
            public float qMin;
            public float qMax;
        }
    }
}
