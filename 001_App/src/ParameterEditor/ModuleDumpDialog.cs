/*
 * Builds a WPF dialog that shows what a selected device module reports. It has a grid of sensor
 * rows, text boxes decoded from the module's RAM bytes and, in service mode, a hex dump of that
 * RAM and of the flash and EEPROM blocks held by the device object. The constructor takes a
 * parameter tree whose selected node's Tag is the device object. It fills the dump, then the grid,
 * then disables the read controls if the grid stayed empty. FillTable picks its rows and decoded
 * fields by device type and by whether module RAM exists, and DecodeStatus turns a status word in
 * that RAM into resource texts. The read button sends a read command for the selected grid row
 * through the owner window, once for each checked radio button.
 */
namespace App {
    using System;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using System.Data;
    using System.Linq;
    using Telves.Comms.Core.DataFabric;
    using static Telves.Comms.Core.Enums;
    using static Telves.Comms.Core.Drivers.ElgasII;
    using static Telves.Comms.Core.DataFabric.PARAM;


    public sealed partial class ModuleDumpDialog : System.Windows.Window {
        /// <summary>
        /// Device types named only by their numeric TYP value. FillTable, FillDump and
        /// UpdateButtonState compare tree.SelectedNode.Tag.Typ against them to choose layouts, dump
        /// sections and button rules.
        /// </summary>
        private const TYP DeviceType26 = (TYP)26;
        private const TYP DeviceType37 = (TYP)37;
        private const TYP DeviceType38 = (TYP)38;
        private const TYP DeviceType96 = (TYP)96;
        private const TYP DeviceType97 = (TYP)97;
        private const TYP DeviceType98 = (TYP)98;
        private const TYP DeviceType99 = (TYP)99;
        private const TYP DeviceType129 = (TYP)129;
        private const TYP DeviceType132 = (TYP)132;
        private const TYP DeviceType140 = (TYP)140;
        private const TYP DeviceType147 = (TYP)147;
        private const TYP DeviceType148 = (TYP)148;
        private const TYP DeviceType149 = (TYP)149;
        private const TYP DeviceType150 = (TYP)150;

        /// <summary>
        /// Labelling mode passed to DejOznaceni whenever a grid row's f_Vstup text is built, so
        /// every row's label uses the same form.
        /// </summary>
        private const MODDEJCELOUZNACKUPROMENNYCH SlotAndInput = (MODDEJCELOUZNACKUPROMENNYCH)3;

        /// <summary>
        /// The single command code sent by ReadCommands. Which of the three sub-commands goes with
        /// it depends on the radio buttons that are checked.
        /// </summary>
        private const COMMAND ReadCommand = (COMMAND)33;
        private const SUB_COMMAND FirstSubCommand = (SUB_COMMAND)515;
        private const SUB_COMMAND SecondSubCommand = (SUB_COMMAND)516;
        private const SUB_COMMAND ThirdSubCommand = (SUB_COMMAND)517;

        /// <summary>
        /// Tree handed in by the caller. Nearly every step reads tree.SelectedNode.Tag, casting it
        /// to ZARIZENIDATA, so the selected node must stay the same while the dialog is open.
        /// </summary>
        Telves.Comms.Core.DataFabric.PARAM.TreeStructure tree;
        
        /// <summary>
        /// Backing table for rowsGrid. Its f_Data column keeps the node object of each row so
        /// ReadCommands can pass it back with the command.
        /// </summary>
        System.Data.DataTable table;
        
        /// <summary>
        /// Owner window. Column creation, command execution, messages, error handling and the
        /// sensor lookups all go through it, so it must be set before anything else in the
        /// constructor uses it.
        /// </summary>
        MainWindow mainWindow;
        
        /// <summary>
        /// Reference read once in the constructor. FillTable and DecodeStatus read bytes from this
        /// field, while FillDump reads RamModulu from the tag again each time it is used.
        /// </summary>
        byte[] moduleRam;
        
        /// <summary>
        /// Order matters here. InitializeComponent creates the named controls, mainWindow must be
        /// set before ConfigureWindow and FillTable use it, and moduleRam must be read before
        /// FillDump and FillTable decode it.
        /// </summary>
        public ModuleDumpDialog(Telves.Comms.Core.DataFabric.PARAM.TreeStructure selectedTree, MainWindow owner) {
            InitializeComponent();
            mainWindow = owner;
            mainWindow.ConfigureWindow(this);
            tree = selectedTree;
            // A Tag that is not a ZARIZENIDATA throws InvalidCastException here, before anything
            // is shown. A null RamModulu is allowed and sends FillTable down its flash-based
            // branch.
            moduleRam = ((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)(tree.SelectedNode.Tag)).RamModulu;
            // The hex dump is built only in service mode. In other modes the output area
            // is collapsed and FillDump is never called. The sensor table is filled in both modes.
            if (mainWindow.Device == DisplayMode.Cancel.Service) {
                contentGrid.Visibility = Visibility.Visible;
                FillDump();
            } else {
                contentGrid.Visibility = Visibility.Collapsed;
            }
            // Has to run before the row count test below, because FillTable is the step that binds
            // rowsGrid to the table.
            FillTable();
            // With no sensor rows there is nothing to send a read for, so the RAM panel is hidden
            // and the read button and all three sub-command radios are disabled.
            if ((rowsGrid.Items.Count == 0)) {
                ramPanel.Visibility = System.Windows.Visibility.Collapsed;
                readButton.IsEnabled = false;
                firstCommandRadio.IsEnabled = false;
                secondCommandRadio.IsEnabled = false;
                thirdCommandRadio.IsEnabled = false;
            }
        }

        /// <summary>
        /// async void returns nothing the caller can await, so every exception, including those
        /// from the awaited commands, has to be caught here and handed to HandleCommError.
        /// </summary>
        private async void ReadCommands(object sender) {
            try {
                // Only a click that comes from readButton sends anything, so a call from another
                // sender returns without effect.
                if ((sender == readButton)) {
                    // SelectedIndex indexes the grid's DataView while Rows indexes the table. They
                    // match only while the view is not sorted or filtered. An index of -1 throws
                    // here and the catch below reports it.
                    Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA analog = ((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)(table.Rows[rowsGrid.SelectedIndex].Field<object>("f_Data")));
                    // The command receives the analog object of the row and the whole tree, in
                    // that order.
                    object[] arguments = new object[2] {
                                analog,
                                tree};
                    // The radios are tested in order first, second, third. Each checked one sends
                    // its sub-command and is awaited before the next test, so several checked
                    // radios send several commands in sequence.
                    if ((firstCommandRadio.IsChecked == true)) {
                        await mainWindow.ExecuteCommandAsync(ReadCommand, FirstSubCommand, arguments);
                    }
                    if ((secondCommandRadio.IsChecked == true)) {
                        await mainWindow.ExecuteCommandAsync(ReadCommand, SecondSubCommand, arguments);
                    }
                    if ((thirdCommandRadio.IsChecked == true)) {
                        await mainWindow.ExecuteCommandAsync(ReadCommand, ThirdSubCommand, arguments);
                    }
                    // Reached only if no awaited command threw. The message is shown before the
                    // window closes.
                    mainWindow.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    // Setting DialogResult needs the window to have been opened with ShowDialog,
                    // and it reports true to that caller.
                    this.DialogResult = true;
                    this.Close();
                }
            } catch (System.Exception ex) {
                mainWindow.HandleCommError(ex);
            }
        }

        /// <summary>
        /// Builds the sensor grid and fills the info boxes. When moduleRam exists, the row and the
        /// box values come from fixed byte offsets in it. Without RAM, rows are taken from the
        /// device's flash records and the boxes are left as they are.
        /// </summary>
        private void FillTable() {
            table = new System.Data.DataTable();
            // Each call adds one column named by its first argument, which is the key the rows
            // below write to and ReadCommands reads back. The second argument also goes to
            // AddCaptionedColumn.
            mainWindow.AddCaptionedColumn(table, "f_Vstup", "f_VstupNazev");
            mainWindow.AddCaptionedColumn(table, "f_Celkem", "f_Celkem");
            mainWindow.AddCaptionedColumn(table, "f_Velicina", "f_VelicinaNazev");
            mainWindow.AddCaptionedColumn(table, "f_Digit", "f_Digit");
            mainWindow.AddCaptionedColumn(table, "f_Offset", "f_Offset");
            mainWindow.AddCaptionedColumn(table, "f_Data", "f_Data");
            // Every decode in this branch indexes moduleRam directly. An array too short for an
            // offset throws ArgumentException from BitConverter or IndexOutOfRangeException from
            // the indexer.
            if ((moduleRam != null)) {
                // For types 37 and 38 the grid gets exactly one row, built from the first child
                // node of the selected device. That child's Tag must be an ANALOGDATA.
                if (((tree.SelectedNode.Tag.Typ == DeviceType37) 
                            || (tree.SelectedNode.Tag.Typ == DeviceType38))) {
                    System.Data.DataRow row = table.NewRow();
                    row["f_Vstup"] = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)(tree.SelectedNode.Nodes[0].Tag))))
                        .DejOznaceni(SlotAndInput, false, false);
                    // Shows Vstup plus one, so a Vstup of 0 appears as 1.
                    row["f_Celkem"] = (((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)(((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)(tree.SelectedNode.Nodes[0].Tag))))
                                .Vstup + 1);
                    row["f_Velicina"] = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)(tree.SelectedNode.Nodes[0].Tag))))
                        .Nazev;
                    // Digit and Offset are converted by HonzaFloatToFloat from moduleRam at byte
                    // 112 and byte 108. The byte layout of the value lies inside that helper.
                    row["f_Digit"] = Telves.Comms.Core.DataFabric.PARAM.HonzaFloatToFloat(moduleRam, 112);
                    row["f_Offset"] = Telves.Comms.Core.DataFabric.PARAM.HonzaFloatToFloat(moduleRam, 108);
                    // Keeps the node object itself, not a copy of its text, because ReadCommands
                    // casts this cell back to ANALOGDATA.
                    row["f_Data"] = tree.SelectedNode.Nodes[0].Tag;
                    table.Rows.Add(row);
                }
                // Bytes 4 to 7 are read as one UInt32 in the machine's byte order. The value is
                // shown as is when Umi_a_ma_CidloLite is true for the tree's constants, and run
                // through ProhodLong first otherwise.
                if (Telves.Comms.Core.DataFabric.PARAM.Umi_a_ma_CidloLite(tree.KonstParametry)) {
                    this.secondBox.Text = ((uint)(System.BitConverter.ToUInt32(moduleRam, 4))).ToString();
                } else {
                    this.secondBox.Text = ((uint)(Telves.Comms.Core.DataFabric.PARAM.ProhodLong(System.BitConverter.ToUInt32(moduleRam, 4))))
                        .ToString();
                }
                // Byte 0 is shown in decimal and byte 1 as two hex digits, so bytes 3 and 0x0A
                // give "3.0A". fourthBox applies the same format to bytes 2 and 3.
                this.thirdBox.Text = ((moduleRam[0].ToString() + ".") 
                            + moduleRam[1].ToString("X2"));
                this.fourthBox.Text = ((moduleRam[2].ToString() + ".") 
                            + moduleRam[3].ToString("X2"));
                // Four bytes are shown as hex pairs with a dash between the second and third:
                // bytes 8, 9, 12, 13 = 0x12, 0x34, 0xAB, 0xCD give "1234-ABCD". Bytes 10 and 11
                // are not shown.
                this.versionBox.Text = ((((moduleRam[8].ToString("X2") 
                            + moduleRam[9].ToString("X2")) + "-")
                            + moduleRam[12].ToString("X2")) + moduleRam[13].ToString("X2"));
                // Types not listed here leave firstBox and statusBox with whatever text they
                // already had.
                switch (tree.SelectedNode.Tag.Typ) {
                    case DeviceType37:
                    case DeviceType38:
                        // firstBox shows byte 123 in decimal. The status is a 16-bit word at word
                        // offset 82, which DecodeStatus doubles to byte offset 164.
                        this.firstBox.Text = moduleRam[123].ToString();
                        this.statusBox.Text = DecodeStatus(16, 82, Telves.Comms.Core.DataFabric.PARAM.KONST.TXTPoleSStatusEDT);
                        break;
                    case DeviceType97:
                    case DeviceType98:
                    case DeviceType99:
                        // ProhodShort takes the array and byte offset 384 (3 * 128). Its result,
                        // cast to ushort, is shown in decimal. The 16-bit status word lies at word
                        // 198, byte 396.
                        this.firstBox.Text = ((ushort)(Telves.Comms.Core.DataFabric.PARAM.ProhodShort(moduleRam, (3 * 128)))).ToString();
                        this.statusBox.Text = DecodeStatus(16, (3 * 66), Telves.Comms.Core.DataFabric.PARAM.KONST.TXTPoleSStatusEncoderHF);
                        break;
                    case DeviceType140:
                    case DeviceType147:
                    case DeviceType148:
                    case DeviceType149:
                        // The counter-like value is taken from byte offset 752 (94 * 8). The
                        // status asks for 64 bits at word 382, so DecodeStatus reads the high half
                        // from bytes 764 to 767 and the low half from 768 to 771.
                        this.firstBox.Text = ((ushort)(Telves.Comms.Core.DataFabric.PARAM.ProhodShort(moduleRam, (94 * 8)))).ToString();
                        this.statusBox.Text = DecodeStatus(64, (191 * 2), Telves.Comms.Core.DataFabric.PARAM.KONST.TXTPoleSStatusEncoderHF);
                        break;
                    case DeviceType150:
                        // Same offsets as types 37 and 38, but the bits are named from a different
                        // text table.
                        this.firstBox.Text = moduleRam[123].ToString();
                        this.statusBox.Text = DecodeStatus(16, 82, Telves.Comms.Core.DataFabric.PARAM.KONST.TXTPoleSStatusPT4W);
                        break;
                }
            } else {
                // Without module RAM, rows come only from HW_E3 children and from the temperature
                // input below. A device that is neither gets at most the temperature row.
                if (CommonCore.CommonParam.jeZarizeniTypHW_E3(((ZARIZENIDATA)(tree.SelectedNode.Tag)))) {
                    int index = 0;
                    for (; (index < tree.SelectedNode.Nodes.Count); index = (index + 1)) {
                        // JeTridaZdedena is tested by type name before the cast, and the && stops
                        // evaluation when it is false. So only ANALOGDATA-derived children are
                        // cast, and of those only input 3 becomes a row.
                        if ((Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(tree.SelectedNode.Nodes[index].Tag.GetType(), "ANALOGDATA")
                                    && (((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)(((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)(tree.SelectedNode.Nodes[index].Tag))))
                                    .Vstup == 3))) {
                            Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure node = tree.SelectedNode.Nodes[index];
                            System.Data.DataRow row = table.NewRow();
                            row["f_Vstup"] = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)(node.Tag))))
                                .DejOznaceni(SlotAndInput, false, false);
                            row["f_Celkem"] = (((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)(((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)(node.Tag))))
                                        .Vstup + 1);
                            row["f_Velicina"] = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)(node.Tag))))
                                .Nazev;
                            // Digit and Offset come from the device's FlashBaromTlak record and
                            // not from the child. If several children match, they all show the
                            // same pair.
                            row["f_Digit"] = ((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)(tree.SelectedNode.Tag))
                                .FlashBaromTlak.Digit;
                            row["f_Offset"] = ((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)(tree.SelectedNode.Tag))
                                .FlashBaromTlak.Offset;
                            row["f_Data"] = node.Tag;
                            table.Rows.Add(row);
                        }
                    }
                }
                // The row's own node is reached through OwnerTreeStructure of the object that FindAnalogInput7
                // returns. It is called twice, once for the test and once for the value.
                if ((mainWindow.FindAnalogInput7(tree) != null)) {
                    Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure temperatureNode = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(mainWindow.FindAnalogInput7(tree))).OwnerTreeNodeStructure;
                    System.Data.DataRow row = table.NewRow();
                    row["f_Vstup"] = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)(temperatureNode.Tag))))
                        .DejOznaceni(SlotAndInput, false, false);
                    row["f_Celkem"] = (((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)(((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)(temperatureNode.Tag))))
                                .Vstup + 1);
                    row["f_Velicina"] = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)(((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)(temperatureNode.Tag))))
                        .Nazev;
                    // The temperature row takes its Digit and Offset from FlashTeplotaLiteELCOR3
                    // on the device, with fields named DigitDostaveni and OfsetDostaveni there.
                    row["f_Digit"] = ((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)(tree.SelectedNode.Tag))
                        .FlashTeplotaLiteELCOR3.DigitDostaveni;
                    row["f_Offset"] = ((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)(tree.SelectedNode.Tag))
                        .FlashTeplotaLiteELCOR3.OfsetDostaveni;
                    row["f_Data"] = temperatureNode.Tag;
                    table.Rows.Add(row);
                }
            }
            // The grid binds to a DataView over the table, so it lists the rows in table order
            // unless the view gets sorted.
            rowsGrid.ItemsSource = new System.Data.DataView(table);
            // Preselects the first row, so the read button works at once without the user choosing
            // a row.
            rowsGrid.SelectedIndex = 0;
            // The encoder version row is shown only for a device that is not HW_E3 and the type is neither 37
            // nor 38. For an HW_E3 device the flash status row is hidden as well, and its boxes are
            // never filled in that branch anyway.
            if ((!CommonCore.CommonParam.jeZarizeniTypHW_E3(((ZARIZENIDATA)(tree.SelectedNode.Tag))) 
                        && !(tree.SelectedNode.Tag.Typ == DeviceType37) 
                        && !(tree.SelectedNode.Tag.Typ == DeviceType38))) {
                this.encoderPanel.Visibility = System.Windows.Visibility.Visible;
            } else {
                this.encoderPanel.Visibility = System.Windows.Visibility.Collapsed;
            }
            if (CommonCore.CommonParam.jeZarizeniTypHW_E3(((ZARIZENIDATA)(tree.SelectedNode.Tag)))) {
                this.flashStatusPanel.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Builds a status text from bits in moduleRam. wordOffset counts 16-bit words and is
        /// doubled to a byte offset. Each set bit whose entry in texts is non-empty adds that
        /// entry's resource string and "; ". With no such bit the result is sOK.
        /// </summary>
        private string DecodeStatus(int bitCount, int wordOffset, string[] texts) {
            int bit = 0;
            string result = string.Empty;
            uint lowBits = 0;
            uint highBits = 0;
            // Above 32 bits, two dwords are read. The low 32 bits come from the second dword (byte
            // 2*wordOffset + 4) and the high 32 from the first. For example, word offset 382 gives
            // low bits from byte 768 and high bits from byte 764.
            if ((bitCount > 32)) {
                lowBits = Telves.Comms.Core.DataFabric.PARAM.ProhodLong(System.BitConverter.ToUInt32(moduleRam, ((2 * wordOffset) 
                                + (2 * 2))));
                highBits = Telves.Comms.Core.DataFabric.PARAM.ProhodLong(System.BitConverter.ToUInt32(moduleRam, (2 * wordOffset)));
            } else {
                if ((bitCount > 16)) {
                    lowBits = Telves.Comms.Core.DataFabric.PARAM.ProhodLong(System.BitConverter.ToUInt32(moduleRam, (2 * wordOffset)));
                } else {
                    // Up to 16 bits, a single UInt16 is read and passed through ProhodShort. From
                    // 17 to 32 bits, one UInt32 is read through ProhodLong.
                    lowBits = Telves.Comms.Core.DataFabric.PARAM.ProhodShort(System.BitConverter.ToUInt16(moduleRam, (2 * wordOffset)));
                }
            }
            // Bits 0 to 31 test lowBits and bits 32 and up test highBits shifted down by 32.
            // Because of &&, texts[bit] is only read for set bits, so texts needs an entry for
            // every bit that can be set.
            for (bit = 0; (bit < bitCount); bit = (bit + 1)) {
                if ((bit < 32)) {
                    // Example: bitCount 16 and lowBits 0x0005 set bits 0 and 2, which gives
                    // "text0; text2; " as their resource strings, each followed by "; ".
                    if ((((lowBits & (1 << bit)) > 0) 
                                && (texts[bit].Length > 0))) {
                        result = (result 
                                    + (Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString(texts[bit]) + "; "));
                    }
                } else {
                    if ((((highBits & (1 << (bit - 32))) > 0) 
                                && (texts[bit].Length > 0))) {
                        result = (result 
                                    + (Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString(texts[bit]) + "; "));
                    }
                }
            }
            // Reached with an empty string when no listed bit is set or every set bit has an empty
            // text, and both cases show the same OK text.
            if ((result.Length == 0)) {
                result = CommonCore.Properties.Resources.sOK;
            }
            return result;
        }

        /// <summary>
        /// Handed the sender on purpose, since ReadCommands acts only when it is readButton. The
        /// handler returns as soon as the first await in ReadCommands yields.
        /// </summary>
        private void ReadButton_Click(object sender, System.Windows.RoutedEventArgs e) {
            ReadCommands(sender);
        }

        /// <summary>
        /// Writes all dumps into outputBox, which is cleared first so a second call does not append
        /// to old text. The RAM dump is written for any device. The flash and EEPROM sections and
        /// the text blocks after it are written only when the tag derives from GPRSNORM.
        /// </summary>
        private void FillDump() {
            outputBox.Clear();
            // Null and empty RAM are both skipped, so a module without RAM gives no RAM section at
            // all.
            if (((((ZARIZENIDATA)(tree.SelectedNode.Tag)).RamModulu != null) 
                        && (((ZARIZENIDATA)(tree.SelectedNode.Tag)).RamModulu.Length != 0))) {
                // Prints 8 words (16 bytes) per line. Rows run to ((bytes/2) - 1) / 8, so 40 bytes
                // give 20 words and rows 0 to 2, with the last row holding 4 words. An odd last
                // byte is left out because bytes/2 truncates.
                for (int row = 0; (row <= ((((ZARIZENIDATA)(tree.SelectedNode.Tag)).RamModulu.Length / 2) - 1) / 8); row++) {
                    // The RAM label counts words, so row 2 is labelled "0x0010". The flash
                    // sections below count bytes instead.
                    outputBox.AppendText(string.Format("0x{0:X4}: ", ((ushort)((row * 8)))));
                    for (int column = 0; (column < 8); column++) {
                        if (((row * 8) 
                                    + column) >= ((((ZARIZENIDATA)(tree.SelectedNode.Tag)).RamModulu.Length / 2))) {
                            break;
                        }
                        // Each word is printed as the byte at the even index followed by the byte
                        // at the odd one, in array order, so bytes 0x12, 0x34 show as "1234".
                        outputBox.AppendText(string.Format("{0:X2}{1:X2} ", ((ZARIZENIDATA)(tree.SelectedNode.Tag)).RamModulu[((row * (8 * 2)) + (column * 2))], ((ZARIZENIDATA)(tree.SelectedNode.Tag)).RamModulu[(((row * (8 * 2)) + (column * 2)) + 1)]));
                    }
                    outputBox.AppendText("\r\n");
                }
            }
            // Tested by the class name string through JeTridaZdedena, so everything up to the end
            // of the method depends on the tag's class deriving from GPRSNORM.
            if (Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(((System.Object)(tree.SelectedNode.Tag)).GetType(), "GPRSNORM")) {
                if ((((ZARIZENIDATA)(tree.SelectedNode.Tag)).AnalogEepromTlak != null) 
                            && (((ZARIZENIDATA)(tree.SelectedNode.Tag)).AnalogEepromTlak.Data.Length != 0)) {
                    // Every section starts with this test, so sections are separated by a blank
                    // line but the output never begins with one.
                    if ((outputBox.Text.Length > 0)) {
                        outputBox.AppendText("\r\n");
                    }
                    // Each section header is the BTN_LevyHorniBMP resource, then ": ", then the
                    // resource naming the block, which here is the pressure EEPROM data.
                    outputBox.AppendText((Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("BTN_LevyHorniBMP") 
                                    + (": " 
                                    + (Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("_TBL_FlashAnalogy_P") + "\r\n"))));
                    for (int row = 0; (row <= ((((ZARIZENIDATA)(tree.SelectedNode.Tag)).AnalogEepromTlak.Data.Length / 2) - 1) / 8); row++) {
                        // This label is a byte address (row * 16) cast to byte, so lines read
                        // 0x0000, 0x0010, 0x0020 and so on.
                        outputBox.AppendText(string.Format("0x{0:X4}: ", ((byte)((row * 16)))));
                        for (int column = 0; (column < 8); column++) {
                            if (((row * 8) 
                                        + column) >= ((((ZARIZENIDATA)(tree.SelectedNode.Tag)).AnalogEepromTlak.Data.Length / 2))) {
                                break;
                            }
                            outputBox.AppendText(string.Format("{0:X2}{1:X2} ", ((ZARIZENIDATA)(tree.SelectedNode.Tag)).AnalogEepromTlak.Data[((row * (8 * 2)) 
                                            + (column * 2))], ((ZARIZENIDATA)(tree.SelectedNode.Tag)).AnalogEepromTlak.Data[(((row * (8 * 2)) 
                                            + (column * 2)) + 1)]));
                        }
                        outputBox.AppendText("\r\n");
                    }
                }
                // The temperature flash record is cast to FLASHKOREKCEPLYNOMERU to reach Data. The
                // section is written only when the record and its Data are both non-null and Data
                // is non-empty.
                if ((((ZARIZENIDATA)(tree.SelectedNode.Tag)).AnalogFlashTeplota != null) 
                            && ((((FLASHKOREKCEPLYNOMERU)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).AnalogFlashTeplota))).Data != null) 
                            && (((FLASHKOREKCEPLYNOMERU)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).AnalogFlashTeplota)).Data.Length != 0)) {
                    if ((outputBox.Text.Length > 0)) {
                        outputBox.AppendText("\r\n");
                    }
                    outputBox.AppendText((Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("BTN_LevyHorniBMP") 
                                    + (": " 
                                    + (Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("_TBL_FlashAnalogy_T") + "\r\n"))));
                    for (int row = 0; (row <= ((((FLASHKOREKCEPLYNOMERU)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).AnalogFlashTeplota)).Data.Length / 2) - 1) / 8); row++) {
                        outputBox.AppendText(string.Format("0x{0:X4}: ", ((byte)((row * 16)))));
                        for (int column = 0; (column < 8); column++) {
                            if (((row * 8) 
                                        + column) >= ((((FLASHKOREKCEPLYNOMERU)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).AnalogFlashTeplota)).Data.Length / 2))) {
                                break;
                            }
                            outputBox.AppendText(string.Format("{0:X2}{1:X2} ", ((FLASHKOREKCEPLYNOMERU)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).AnalogFlashTeplota)).Data[((row * (8 * 2)) 
                                            + (column * 2))], ((FLASHKOREKCEPLYNOMERU)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).AnalogFlashTeplota)).Data[(((row * (8 * 2)) 
                                            + (column * 2)) + 1)]));
                        }
                        outputBox.AppendText("\r\n");
                    }
                }
                if ((((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashTeplotaLiteELCOR3 != null) 
                            && (((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashTeplotaLiteELCOR3.Data != null) 
                            && (((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashTeplotaLiteELCOR3.Data.Length != 0)) {
                    if ((outputBox.Text.Length > 0)) {
                        outputBox.AppendText("\r\n");
                    }
                    outputBox.AppendText((Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("BTN_LevyHorniBMP") 
                                    + (": " 
                                    + (Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("_TBL_FlashAnalogy_T") + "\r\n"))));
                    for (int row = 0; (row <= ((((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashTeplotaLiteELCOR3.Data.Length / 2) - 1) / 8); row++) {
                        // This block labels rows with row * 8 cast to byte, unlike the sibling
                        // sections that use row * 16.
                        outputBox.AppendText(string.Format("0x{0:X4}: ", ((byte)((row * 8)))));
                        for (int column = 0; (column < 8); column++) {
                            if (((row * 8) 
                                        + column) >= ((((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashTeplotaLiteELCOR3.Data.Length / 2))) {
                                break;
                            }
                            outputBox.AppendText(string.Format("{0:X2}{1:X2} ", ((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashTeplotaLiteELCOR3.Data[((row * (8 * 2)) 
                                            + (column * 2))], ((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashTeplotaLiteELCOR3.Data[(((row * (8 * 2)) 
                                            + (column * 2)) + 1)]));
                        }
                        outputBox.AppendText("\r\n");
                    }
                    // After the ELCOR3 dump come two line breaks and a status line. Its three
                    // slots get the yes or no resource text for CRC_OK, SignFactory_OK and
                    // SignService_OK, in that order.
                    outputBox.AppendText((("\r\n" + "\r\n") 
                                    + (string.Format(Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("_TBL_FlashTeplotaLiteStatusCrcFaktoryService"), (((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashTeplotaLiteELCOR3.CRC_OK ? 
                                                    Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("_RB_ANO") : 
                                                    Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("_RB_NE")), (((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashTeplotaLiteELCOR3.SignFactory_OK ? 
                                                    Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("_RB_ANO") : 
                                                    Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("_RB_NE")), (((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashTeplotaLiteELCOR3.SignService_OK ? 
                                                    Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("_RB_ANO") : 
                                                    Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("_RB_NE"))) + "\r\n")));
                }
                // The combined pressure and temperature record is reached through
                // ANALOGEEPROMTLAK. Its label below is row * 16 as an int, so it is not cut to a
                // byte.
                if ((((ZARIZENIDATA)(tree.SelectedNode.Tag)).AnalogEepromTlakTeplota != null) 
                            && (((ANALOGEEPROMTLAK)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).AnalogEepromTlakTeplota)).Data != null) 
                            && (((ANALOGEEPROMTLAK)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).AnalogEepromTlakTeplota)).Data.Length != 0)) {
                    if ((outputBox.Text.Length > 0)) {
                        outputBox.AppendText("\r\n");
                    }
                    outputBox.AppendText((Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("BTN_LevyHorniBMP") 
                                    + (": " 
                                    + (Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("_TBL_FlashAnalogy_TP") + "\r\n"))));
                    for (int row = 0; (row <= ((((ANALOGEEPROMTLAK)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).AnalogEepromTlakTeplota)).Data.Length / 2) - 1) / 8); row++) {
                        outputBox.AppendText(string.Format("0x{0:X4}: ", (row * 16)));
                        for (int column = 0; (column < 8); column++) {
                            if (((row * 8) 
                                        + column) >= ((((ANALOGEEPROMTLAK)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).AnalogEepromTlakTeplota)).Data.Length / 2))) {
                                break;
                            }
                            outputBox.AppendText(string.Format("{0:X2}{1:X2} ", ((ANALOGEEPROMTLAK)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).AnalogEepromTlakTeplota)).Data[((row * (8 * 2)) 
                                            + (column * 2))], ((ANALOGEEPROMTLAK)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).AnalogEepromTlakTeplota)).Data[(((row * (8 * 2)) 
                                            + (column * 2)) + 1)]));
                        }
                        outputBox.AppendText("\r\n");
                    }
                }
                // The barometric pressure flash block uses the same null, empty and
                // 16-bytes-per-line rules as the other flash sections.
                if ((((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashBaromTlak != null) 
                            && (((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashBaromTlak.Data != null) 
                            && (((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashBaromTlak.Data.Length != 0)) {
                    if ((outputBox.Text.Length > 0)) {
                        outputBox.AppendText("\r\n");
                    }
                    outputBox.AppendText((Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("BTN_LevyHorniBMP") 
                                    + (": " 
                                    + (Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("_TBL_FlashAnalogy_B") + "\r\n"))));
                    for (int row = 0; (row <= ((((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashBaromTlak.Data.Length / 2) - 1) / 8); row++) {
                        outputBox.AppendText(string.Format("0x{0:X4}: ", ((byte)((row * 16)))));
                        for (int column = 0; (column < 8); column++) {
                            if (((row * 8) 
                                        + column) >= ((((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashBaromTlak.Data.Length / 2))) {
                                break;
                            }
                            outputBox.AppendText(string.Format("{0:X2}{1:X2} ", ((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashBaromTlak.Data[((row * (8 * 2)) 
                                            + (column * 2))], ((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashBaromTlak.Data[(((row * (8 * 2)) 
                                            + (column * 2)) + 1)]));
                        }
                        outputBox.AppendText("\r\n");
                    }
                }
                // The two flow flash blocks, Proud1 and Proud2, are dumped separately, each only
                // when its Data is non-empty.
                if ((((ZARIZENIDATA)(tree.SelectedNode.Tag)).AnalogFlashProud1 != null) 
                            && (((ZARIZENIDATA)(tree.SelectedNode.Tag)).AnalogFlashProud1.Data != null) 
                            && (((ZARIZENIDATA)(tree.SelectedNode.Tag)).AnalogFlashProud1.Data.Length != 0)) {
                    if ((outputBox.Text.Length > 0)) {
                        outputBox.AppendText("\r\n");
                    }
                    outputBox.AppendText((Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("BTN_LevyHorniBMP") 
                                    + (": " 
                                    + (Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("_TBL_FlashAnalogy_Q1") + "\r\n"))));
                    for (int row = 0; (row <= ((((ZARIZENIDATA)(tree.SelectedNode.Tag)).AnalogFlashProud1.Data.Length / 2) - 1) / 8); row++) {
                        outputBox.AppendText(string.Format("0x{0:X4}: ", ((byte)((row * 16)))));
                        for (int column = 0; (column < 8); column++) {
                            if (((row * 8) 
                                        + column) >= ((((ZARIZENIDATA)(tree.SelectedNode.Tag)).AnalogFlashProud1.Data.Length / 2))) {
                                break;
                            }
                            outputBox.AppendText(string.Format("{0:X2}{1:X2} ", ((ZARIZENIDATA)(tree.SelectedNode.Tag)).AnalogFlashProud1.Data[((row * (8 * 2)) 
                                            + (column * 2))], ((ZARIZENIDATA)(tree.SelectedNode.Tag)).AnalogFlashProud1.Data[(((row * (8 * 2)) 
                                            + (column * 2)) + 1)]));
                        }
                        outputBox.AppendText("\r\n");
                    }
                }
                if ((((ZARIZENIDATA)(tree.SelectedNode.Tag)).AnalogFlashProud2 != null) 
                            && (((ZARIZENIDATA)(tree.SelectedNode.Tag)).AnalogFlashProud2.Data != null) 
                            && (((ZARIZENIDATA)(tree.SelectedNode.Tag)).AnalogFlashProud2.Data.Length != 0)) {
                    if ((outputBox.Text.Length > 0)) {
                        outputBox.AppendText("\r\n");
                    }
                    outputBox.AppendText((Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("BTN_LevyHorniBMP") 
                                    + (": " 
                                    + (Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("_TBL_FlashAnalogy_Q2") + "\r\n"))));
                    for (int row = 0; (row <= ((((ZARIZENIDATA)(tree.SelectedNode.Tag)).AnalogFlashProud2.Data.Length / 2) - 1) / 8); row++) {
                        outputBox.AppendText(string.Format("0x{0:X4}: ", ((byte)((row * 16)))));
                        for (int column = 0; (column < 8); column++) {
                            if (((row * 8) 
                                        + column) >= ((((ZARIZENIDATA)(tree.SelectedNode.Tag)).AnalogFlashProud2.Data.Length / 2))) {
                                break;
                            }
                            outputBox.AppendText(string.Format("{0:X2}{1:X2} ", ((ZARIZENIDATA)(tree.SelectedNode.Tag)).AnalogFlashProud2.Data[((row * (8 * 2)) 
                                            + (column * 2))], ((ZARIZENIDATA)(tree.SelectedNode.Tag)).AnalogFlashProud2.Data[(((row * (8 * 2)) 
                                            + (column * 2)) + 1)]));
                        }
                        outputBox.AppendText("\r\n");
                    }
                }
                // A counter section appears when the module reports the counter, or when the tree is an E2
                // one and the device itself reports it. In either case the counter data must be
                // present and non-empty.
                if (((tree.VlastnostiParametru.JeKorekcniCitacModulu1 || (mainWindow.IsSensorNode(tree) 
                                && tree.VlastnostiParametru.JeKorekcniCitac1)) 
                            && ((((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1 != null) 
                            && ((((FLASHKOREKCEPLYNOMERU)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1))).Data != null) 
                            && (((FLASHKOREKCEPLYNOMERU)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).Data.Length != 0)))) {
                    // The separator is written before the variant test below, so it is added even
                    // though the dump of this section has not started yet.
                    if ((outputBox.Text.Length > 0)) {
                        outputBox.AppendText("\r\n");
                    }
                    int dataLength;
                    byte[] data;
                    // The record's variant is decided by the system node's constant parameters.
                    // The length test runs first, so VlastnostiPristroje[2] is only read when more
                    // than 23 property bits are reported. With bit 0x80 set,
                    // FLASHKOREKCEPLYNOMERU_2 is used, otherwise FLASHKOREKCEPLYNOMERU_1.
                    if ((((OBJEKTDATA)((SYSTEMDATA)(tree.Nodes[0].Tag))).OwnerTreeStructure.KonstParametry.PocetBituVlastnostiPristroje > 23) 
                                && ((((OBJEKTDATA)((SYSTEMDATA)(tree.Nodes[0].Tag))).OwnerTreeStructure.KonstParametry.VlastnostiPristroje[2] & 0x80) > 0)) {
                        dataLength = ((FLASHKOREKCEPLYNOMERU)((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1))).Data.Length;
                        data = ((FLASHKOREKCEPLYNOMERU)((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1))).Data;
                    } else {
                        dataLength = ((FLASHKOREKCEPLYNOMERU)((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1))).Data.Length;
                        data = ((FLASHKOREKCEPLYNOMERU)((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1))).Data;
                    }
                    outputBox.AppendText((Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("BTN_LevyHorniBMP") 
                                    + (": " 
                                    + (Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("_TBL_FlashKorekcniCitac1") + "\r\n"))));
                    // This dump rounds the word count up with (dataLength + 1) / 2, so a trailing
                    // odd byte is still shown, unlike in the sections above.
                    for (int row = 0; (row <= ((((dataLength + 1) / 2) - 1) / 8)); row++) {
                        outputBox.AppendText(string.Format("0x{0:X4}: ", ((byte)((row * 16)))));
                        for (int column = 0; (column < 8); column++) {
                            if (((row * 8) 
                                        + column) >= ((dataLength + 1) / 2)) {
                                break;
                            } else {
                                // Example: with dataLength 5 there are 3 words in one row. Columns
                                // 0 and 1 print full words, and column 2 starts at index 4, where
                                // 4 + 1 equals 5, so it prints that lone byte followed by "..".
                                if (((((row * (8 * 2)) + (column * 2)) + 1) == dataLength)) {
                                    outputBox.AppendText(string.Format("{0:X2} .. ", data[((row * (8 * 2)) 
                                                    + (column * 2))]));
                                } else {
                                    outputBox.AppendText(string.Format("{0:X2}{1:X2} ", data[((row * (8 * 2)) 
                                                    + (column * 2))], data[(((row * (8 * 2)) 
                                                    + (column * 2)) + 1)]));
                                }
                            }
                        }
                        outputBox.AppendText("\r\n");
                    }
                    if ((outputBox.Text.Length > 0)) {
                        outputBox.AppendText("\r\n");
                    }
                    // The same variant test is repeated, so the table text below is cast to the
                    // same class whose Data was dumped above.
                    if ((((OBJEKTDATA)((SYSTEMDATA)(tree.Nodes[0].Tag))).OwnerTreeStructure.KonstParametry.PocetBituVlastnostiPristroje > 23) 
                                && ((((OBJEKTDATA)((SYSTEMDATA)(tree.Nodes[0].Tag))).OwnerTreeStructure.KonstParametry.VlastnostiPristroje[2] & 0x80) > 0)) {
                        // A TabulkaPlatna other than 0xA5 prints only the error text and a blank
                        // line, with no coefficient data.
                        if ((((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).TabulkaPlatna != 0xA5)) {
                            outputBox.AppendText(((Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("_TBL_FlashKorekcniCitac_Error") + "\r\n") 
                                            + "\r\n"));
                        } else {
                            // A non-empty TabKoef selects the table layout with one q,k line per
                            // entry. An empty one selects the polynomial text, which takes the
                            // same eight header values.
                            if ((((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).TabKoef.Count > 0)) {
                                outputBox.AppendText(string.Format(Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("_TBL_FlashKorekcniCitac_TabIO"), ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).VyrobniCisloPlynomeruText, ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).CisloCertifikatu, ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).Typ, ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).TypPlynomeru, ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).Digit, ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).KorekceDigit, ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).QMin, ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).QMax));
                                for (int index = 0; (index < ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).TabKoef.Count); index++) {
                                    // q is printed with 3 decimals and k with 5, so q 12.5 and k
                                    // 0.99871 give "q = 12.500,  k = 0.99871", with the decimal
                                    // separator taken from the current culture.
                                    outputBox.AppendText(string.Format("      q = {0:F3},  k = {1:F5}\r\n", ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).TabKoef[index].q, ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).TabKoef[index].k));
                                }
                            } else {
                                outputBox.AppendText(string.Format(Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("_TBL_FlashKorekcniCitac_Polynomi"), ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).VyrobniCisloPlynomeruText, ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).CisloCertifikatu, ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).Typ, ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).TypPlynomeru, ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).Digit, ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).KorekceDigit, ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).QMin, ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).QMax));
                            }
                        }
                    } else {
                        // The FLASHKOREKCEPLYNOMERU_1 variant fills the "2"-suffixed resource
                        // formats with five values. It has no TypPlynomeru, Digit or KorekceDigit
                        // slots.
                        if ((((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).TabulkaPlatna != 0xA5)) {
                            outputBox.AppendText(((Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("_TBL_FlashKorekcniCitac_Error") + "\r\n") 
                                            + "\r\n"));
                        } else {
                            if ((((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).TabKoef.Count > 0)) {
                                outputBox.AppendText(string.Format(Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("_TBL_FlashKorekcniCitac_TabIO2"), ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).VyrobniCisloPlynomeruText, ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).CisloCertifikatu, ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).Typ, ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).QMin, ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).QMax));
                                for (int index = 0; (index < ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).TabKoef.Count); index++) {
                                    outputBox.AppendText(string.Format("      q = {0:F3},  k = {1:F5}\r\n", ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).TabKoef[index].q, ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).TabKoef[index].k));
                                }
                            } else {
                                outputBox.AppendText(string.Format(Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("_TBL_FlashKorekcniCitac_Polynomi2"), ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).VyrobniCisloPlynomeruText, ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).CisloCertifikatu, ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).Typ, ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).QMin, ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).QMax));
                            }
                        }
                    }
                }
                // The second counter repeats the whole counter-1 sequence on FlashKorekcniCitac2
                // with its own section title. A change to one block usually has to be made in
                // both.
                if (((tree.VlastnostiParametru.JeKorekcniCitacModulu2 || (mainWindow.IsSensorNode(tree) 
                                && tree.VlastnostiParametru.JeKorekcniCitac2)) 
                            && ((((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2 != null) 
                            && ((((FLASHKOREKCEPLYNOMERU)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2))).Data != null) 
                            && (((FLASHKOREKCEPLYNOMERU)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2)).Data.Length != 0)))) {
                    if ((outputBox.Text.Length > 0)) {
                        outputBox.AppendText("\r\n");
                    }
                    int dataLength;
                    byte[] data;
                    if ((((OBJEKTDATA)((SYSTEMDATA)(tree.Nodes[0].Tag))).OwnerTreeStructure.KonstParametry.PocetBituVlastnostiPristroje > 23) 
                                && ((((OBJEKTDATA)((SYSTEMDATA)(tree.Nodes[0].Tag))).OwnerTreeStructure.KonstParametry.VlastnostiPristroje[2] & 0x80) > 0)) {
                        dataLength = ((FLASHKOREKCEPLYNOMERU)((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2))).Data.Length;
                        data = ((FLASHKOREKCEPLYNOMERU)((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2))).Data;
                    } else {
                        dataLength = ((FLASHKOREKCEPLYNOMERU)((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2))).Data.Length;
                        data = ((FLASHKOREKCEPLYNOMERU)((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2))).Data;
                    }
                    outputBox.AppendText((Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("BTN_LevyHorniBMP") 
                                    + (": " 
                                    + (Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("_TBL_FlashKorekcniCitac2") + "\r\n"))));
                    for (int row = 0; (row <= ((((dataLength + 1) / 2) - 1) / 8)); row++) {
                        outputBox.AppendText(string.Format("0x{0:X4}: ", ((byte)((row * 16)))));
                        for (int column = 0; (column < 8); column++) {
                            if (((row * 8) 
                                        + column) >= ((dataLength + 1) / 2)) {
                                break;
                            } else {
                                if (((((row * (8 * 2)) + (column * 2)) + 1) == dataLength)) {
                                    outputBox.AppendText(string.Format("{0:X2} .. ", data[((row * (8 * 2)) 
                                                    + (column * 2))]));
                                } else {
                                    outputBox.AppendText(string.Format("{0:X2}{1:X2} ", data[((row * (8 * 2)) 
                                                    + (column * 2))], data[(((row * (8 * 2)) 
                                                    + (column * 2)) + 1)]));
                                }
                            }
                        }
                        outputBox.AppendText("\r\n");
                    }
                    if ((outputBox.Text.Length > 0)) {
                        outputBox.AppendText("\r\n");
                    }
                    if ((((OBJEKTDATA)((SYSTEMDATA)(tree.Nodes[0].Tag))).OwnerTreeStructure.KonstParametry.PocetBituVlastnostiPristroje > 23) 
                                && ((((OBJEKTDATA)((SYSTEMDATA)(tree.Nodes[0].Tag))).OwnerTreeStructure.KonstParametry.VlastnostiPristroje[2] & 0x80) > 0)) {
                        if ((((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2)).TabulkaPlatna != 0xA5)) {
                            outputBox.AppendText(((Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("_TBL_FlashKorekcniCitac_Error") + "\r\n") 
                                            + "\r\n"));
                        } else {
                            if ((((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2)).TabKoef.Count > 0)) {
                                outputBox.AppendText(string.Format(Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("_TBL_FlashKorekcniCitac_TabIO"), ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2)).VyrobniCisloPlynomeruText, ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2)).CisloCertifikatu, ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2)).Typ, ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2)).TypPlynomeru, ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2)).Digit, ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2)).KorekceDigit, ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2)).QMin, ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2)).QMax));
                                for (int index = 0; (index < ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2)).TabKoef.Count); index++) {
                                    outputBox.AppendText(string.Format("      q = {0:F3},  k = {1:F5}\r\n", ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2)).TabKoef[index].q, ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2)).TabKoef[index].k));
                                }
                            } else {
                                outputBox.AppendText(string.Format(Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("_TBL_FlashKorekcniCitac_Polynomi"), ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2)).VyrobniCisloPlynomeruText, ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2)).CisloCertifikatu, ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2)).Typ, ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2)).TypPlynomeru, ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2)).Digit, ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2)).KorekceDigit, ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2)).QMin, ((FLASHKOREKCEPLYNOMERU_2)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2)).QMax));
                            }
                        }
                    } else {
                        if ((((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2)).TabulkaPlatna != 0xA5)) {
                            outputBox.AppendText(((Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("_TBL_FlashKorekcniCitac_Error") + "\r\n") 
                                            + "\r\n"));
                        } else {
                            if ((((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2)).TabKoef.Count > 0)) {
                                outputBox.AppendText(string.Format(Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("_TBL_FlashKorekcniCitac_TabIO2"), ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2)).VyrobniCisloPlynomeruText, ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2)).CisloCertifikatu, ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2)).Typ, ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2)).QMin, ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2)).QMax));
                                for (int index = 0; (index < ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2)).TabKoef.Count); index++) {
                                    outputBox.AppendText(string.Format("      q = {0:F3},  k = {1:F5}\r\n", ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2)).TabKoef[index].q, ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2)).TabKoef[index].k));
                                }
                            } else {
                                outputBox.AppendText(string.Format(Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("_TBL_FlashKorekcniCitac_Polynomi2"), ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2)).VyrobniCisloPlynomeruText, ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2)).CisloCertifikatu, ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2)).Typ, ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2)).QMin, ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac2)).QMax));
                            }
                        }
                    }
                }
                // Type 96 prints the counter-1 table text without a hex dump. Only the type is
                // tested, so FlashKorekcniCitac1 must be a non-null FLASHKOREKCEPLYNOMERU_1 for
                // this device.
                if ((tree.SelectedNode.Tag.Typ == DeviceType96)) {
                    if ((outputBox.Text.Length > 0)) {
                        outputBox.AppendText("\r\n");
                    }
                    // Uses the same 0xA5 validity test and the same table or polynomial choice as
                    // the FLASHKOREKCEPLYNOMERU_1 branch of the counter sections.
                    if ((((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).TabulkaPlatna != 0xA5)) {
                        outputBox.AppendText(((Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("_TBL_FlashKorekcniCitac_Error") + "\r\n") 
                                        + "\r\n"));
                    } else {
                        if ((((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).TabKoef.Count > 0)) {
                            outputBox.AppendText(string.Format(Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("_TBL_FlashKorekcniCitac_TabIO2"), ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).VyrobniCisloPlynomeruText, ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).CisloCertifikatu, ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).Typ, ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).QMin, ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).QMax));
                            for (int index = 0; (index < ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).TabKoef.Count); index++) {
                                outputBox.AppendText(string.Format("      q = {0:F3},  k = {1:F5}\r\n", ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).TabKoef[index].q, ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).TabKoef[index].k));
                            }
                        } else {
                            outputBox.AppendText(string.Format(Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("_TBL_FlashKorekcniCitac_Polynomi2"), ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).VyrobniCisloPlynomeruText, ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).CisloCertifikatu, ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).Typ, ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).QMin, ((FLASHKOREKCEPLYNOMERU_1)(((ZARIZENIDATA)(tree.SelectedNode.Tag)).FlashKorekcniCitac1)).QMax));
                        }
                    }
                }
                // Written for types 98 and 140 when either Namur list has entries. The Namur[0]
                // header and list are printed even when only Namur[1] has content.
                if ((((tree.SelectedNode.Tag.Typ == DeviceType98) 
                            || (tree.SelectedNode.Tag.Typ == DeviceType140)) 
                            && ((((ZARIZENIDATA)(tree.SelectedNode.Tag)).Namur[0].InformaceEnkoderList.Count > 0) 
                            || (((ZARIZENIDATA)(tree.SelectedNode.Tag)).Namur[1].InformaceEnkoderList.Count > 0)))) {
                    if ((outputBox.Text.Length > 0)) {
                        outputBox.AppendText("\r\n");
                    }
                    // Follows the separator above, so when earlier text exists this section is
                    // preceded by two line breaks.
                    outputBox.AppendText((outputBox.Text.Length > 0 ? "\r\n" : string.Empty));
                    outputBox.AppendText((Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("BTN_LevyHorniBMP") 
                                    + (": " 
                                    + (Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("_TBL_FlashNamurInformace") + "\r\n"))));
                    // Entries are appended with no added line breaks, so each string must carry
                    // its own. The SCR list below adds "\r\n" itself.
                    foreach (string line in ((ZARIZENIDATA)(tree.SelectedNode.Tag)).Namur[0].InformaceEnkoderList) {
                        outputBox.AppendText(line);
                    }
                    if ((((ZARIZENIDATA)(tree.SelectedNode.Tag)).Namur[1].InformaceEnkoderList.Count > 0)) {
                        outputBox.AppendText("\r\n");
                        outputBox.AppendText((Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("BTN_LevyHorniBMP") 
                                        + (": " 
                                        + (Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("_TBL_FlashNamurInformace") + "\r\n"))));
                        foreach (string line in ((ZARIZENIDATA)(tree.SelectedNode.Tag)).Namur[1].InformaceEnkoderList) {
                            outputBox.AppendText(line);
                        }
                    }
                }
                // SCR information appears only for type 99, and only when SCR is not empty and its
                // list has at least one entry.
                if (((tree.SelectedNode.Tag.Typ == DeviceType99)
                            && !((ZARIZENIDATA)(tree.SelectedNode.Tag)).SCR.IsEmpty())) {
                    if ((((ZARIZENIDATA)(tree.SelectedNode.Tag)).SCR.InformaceEnkoderList.Count > 0)) {
                        if ((outputBox.Text.Length > 0)) {
                            outputBox.AppendText("\r\n");
                        }
                        outputBox.AppendText((Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("BTN_LevyHorniBMP") 
                                        + (": " 
                                        + (Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("_TBL_FlashSCRInformace") + "\r\n"))));
                        // Each SCR entry is written on its own line.
                        for (int index = 0; (index < ((ZARIZENIDATA)(tree.SelectedNode.Tag)).SCR.InformaceEnkoderList.Count); index++) {
                            outputBox.AppendText((((ZARIZENIDATA)(tree.SelectedNode.Tag)).SCR.InformaceEnkoderList[index]
                                            + "\r\n"));
                        }
                    }
                }
                // The keyboard firmware bytes fill a resource format. The array needs at least 6
                // bytes, because the last value reads a UInt16 from bytes 4 and 5.
                if (((((ZARIZENIDATA)(tree.SelectedNode.Tag)).VerzeFW_Klavesnice != null) 
                            && (((ZARIZENIDATA)(tree.SelectedNode.Tag)).VerzeFW_Klavesnice.Length != 0))) {
                    if ((outputBox.Text.Length > 0)) {
                        outputBox.AppendText("\r\n");
                    }
                    // The first four format values are bytes 1, 0, 3, 2 in that order. The fifth
                    // is bytes 4 and 5 read as a UInt16 in the machine's byte order.
                    outputBox.AppendText(string.Format(Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("_TBL_FlashVerzeFW_Klavesnice"), ((ZARIZENIDATA)(tree.SelectedNode.Tag)).VerzeFW_Klavesnice[1], ((ZARIZENIDATA)(tree.SelectedNode.Tag)).VerzeFW_Klavesnice[0], ((ZARIZENIDATA)(tree.SelectedNode.Tag)).VerzeFW_Klavesnice[3], ((ZARIZENIDATA)(tree.SelectedNode.Tag)).VerzeFW_Klavesnice[2], System.BitConverter.ToUInt16(((ZARIZENIDATA)(tree.SelectedNode.Tag)).VerzeFW_Klavesnice, 4)));
                }
                // The module configuration text comes from DejStringKonfiguraceModulu. It is given
                // the raw bytes and the type of the tree's first node, not the selected device's
                // type.
                if (((((ZARIZENIDATA)(tree.SelectedNode.Tag)).KonfiguraceModulu != null) 
                            && (((ZARIZENIDATA)(tree.SelectedNode.Tag)).KonfiguraceModulu.Length != 0))) {
                    if ((outputBox.Text.Length > 0)) {
                        outputBox.AppendText("\r\n");
                    }
                    outputBox.AppendText(Telves.Comms.Core.DataFabric.PARAM.DejStringKonfiguraceModulu(((ZARIZENIDATA)(tree.SelectedNode.Tag)).KonfiguraceModulu, tree.Nodes[0].Tag.Typ));
                }
            }
        }

        /// <summary>
        /// Only for the listed types is the read button re-enabled when bit 4 (value 16) of
        /// AkcePriZmene is clear, or when a metrology key or the editor's metrological switch (AllowEdit) is set. Other types keep whatever state the
        /// button already has.
        /// </summary>
        internal void UpdateButtonState() {
            // The constructor disables readButton when the grid is empty. Calling this afterwards
            // can enable it again for the listed types even then. Example: AkcePriZmene 0x14 has
            // bit 16 set, so the button stays enabled only if the metrology key or AllowEdit is
            // true.
            switch (tree.SelectedNode.Tag.Typ) {
                case DeviceType26:
                case DeviceType37:
                case DeviceType38:
                case DeviceType129:
                case DeviceType132:
                case DeviceType150:
                    // The & with 16 isolates that one bit. A result of 0 passes the first test,
                    // and 16 leaves the decision to the key and AllowEdit.
                    this.readButton.IsEnabled = ((((ZARIZENIDATA)(tree.SelectedNode.Tag)).AkcePriZmene & 16) <= 0) 
                                || (AHoHASP.HASP.HaspInfo.jeMetrologickyKlic || mainWindow.DetailView.AllowEdit);
                    break;
            }
        }

        /// <summary>
        /// Handler for a routed command that does nothing, so running that command leaves the
        /// dialog unchanged.
        /// </summary>
        private void _ThisDivert(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
        }

        /// <summary>
        /// Closes the dialog without setting DialogResult, so a ShowDialog caller gets false,
        /// unlike the successful read path.
        /// </summary>
        private void _ThisClose(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            this.Close();
        }
    }
}
