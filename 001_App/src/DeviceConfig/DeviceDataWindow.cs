/*
 * Shows data for the device node selected in the tree. It fills a grid with at most one row
 * holding an analog input's digit and offset, and fills text fields with values and a decoded
 * status list, all taken from the node's module RAM. In debug mode it also hex-dumps that RAM and
 * the node's stored blocks and correction tables into a log box. The constructor captures the RAM
 * array, optionally dumps memory, and then builds the table. The read button later uses the
 * selected table row to ask the host window for a RAM or flash read. All methods share the tree,
 * the table and the RAM array held in fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Telves.Comms.Core.Drivers;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.Resources
{
    public sealed partial class DeviceDataWindow : Window
    {    
        /// <summary>
        /// Each method reads tree.SelectedNode again at the time it runs rather than keeping the
        /// node, so everything it shows or sends refers to whichever node is selected at that
        /// moment.
        /// </summary>
        TreeStructure tree;
        /// <summary>
        /// Built by FillTable with at most one row. ReadData indexes it by the grid's
        /// SelectedIndex, which works because the grid's view wraps this same table in the same row
        /// order.
        /// </summary>
        DataTable table;
        /// <summary>
        /// Main window that positions this window, runs device commands, shows status text and
        /// reports communication errors.
        /// </summary>
        MainWindow host;
        /// <summary>
        /// Same array reference as the selected node's RamModulu, not a copy. A null value sends
        /// FillTable down its flash-based branch, and DecodeStatus reads its status bits from this
        /// array.
        /// </summary>
        byte[] moduleRam;

        /// <summary>
        /// The tree's selected node must carry a ZARIZENIDATA tag. Otherwise the cast below throws,
        /// and the window is never shown.
        /// </summary>
        public DeviceDataWindow(TreeStructure treeStructure, MainWindow owner)
        {
            // Must run before any named control such as contentGrid, dataGrid or the radio buttons
            // is touched, because those fields are created here.
            InitializeComponent();
            host = owner;
            // Placed and sized by the main window first, as its other windows are.
            host.ConfigureWindow(this);

            tree = treeStructure;
            // Captured once, before FillTable runs, because FillTable and DecodeStatus read only
            // this field and not the tag.
            moduleRam = ((ZARIZENIDATA)tree.SelectedNode.Tag).RamModulu;

            // Outside debug mode the dump area is collapsed and DumpMemory is never called, so
            // logTextBox stays empty.
            if (host.isDebugMode)
            {
                contentGrid.Visibility = Visibility.Visible;
                DumpMemory();
            }
            else
            { contentGrid.Visibility = Visibility.Collapsed; }

            // Runs after moduleRam is set, because both of its branches depend on whether that
            // array is null.
            FillTable();

            // No row is added when the device type matches neither branch in FillTable, or when no
            // child meets the filter. The grid then has no source and zero items, so the read
            // controls are disabled. Otherwise ReadData would index the table with SelectedIndex
            // -1, and that exception would be reported as a communication error.
            if (dataGrid.Items.Count == 0)
            {
                ReadButton.IsEnabled = false;
                RadioOptionFirst.IsEnabled = false;
                RadioOptionSecond.IsEnabled = false;
            }
        }

        /// <summary>
        /// Declared async void so the click handler can start it without waiting. Exceptions from
        /// the awaited host call are therefore caught here, not by the caller. It acts only when
        /// the sender is ReadButton.
        /// </summary>
        async void ReadData(object sender)
        {
            try
            {
                if (sender == ReadButton)
                {
                    // The Object column holds the child node's tag, which FillTable already cast
                    // to ANALOGDATA in both branches. This cast therefore matches whichever row
                    // was built, and Cislo identifies the input for the device command.
                    byte number = ((ANALOGDATA)table.Rows[dataGrid.SelectedIndex].Field<object>("Object")).Cislo;
                    // Slot 0 is the input number and slot 1 is the tree. The host receives them by
                    // position.
                    object[] arguments = new object[2];
                    arguments[0] = number;
                    arguments[1] = tree;

                    // IsChecked is a nullable bool. Only an explicit true selects a RAM read, and
                    // false or null both fall through to a flash read.
                    if (RadioOptionFirst.IsChecked == true)
                    {
                        await host.ExecuteOperationAsync(COMMAND.COMD_REQ_CV, SUB_COMMAND.COMD_REQ_RAM_READ, arguments);
                        // Reached only when the awaited command finishes without throwing. An
                        // exception skips the status message and goes straight to the error
                        // handler.
                        host.ShowStatusMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    }
                    else
                    {
                        await host.ExecuteOperationAsync(COMMAND.COMD_REQ_CV, SUB_COMMAND.COMD_REQ_FLASH_READ, arguments);
                        host.ShowStatusMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    }
                    arguments = null;
                }
            }
            catch (Exception ex) { host.HandleCommunicationError(ex, true); }
        }

        /// <summary>
        /// Defines six columns and adds one row in at most one of two cases. With module RAM
        /// present, AP and GP devices take their row from RAM, and the text fields are filled for
        /// several types. Without RAM, ELCOR1, ELSHD2A and ELSHD43 take their row from the device's
        /// barometric flash block. In every other case the table stays empty.
        /// </summary>
        void FillTable()
        {
            table = new DataTable();
            DataColumn column = new DataColumn();
            column.DataType = System.Type.GetType("System.Byte");
            column.ColumnName = "Typ";
            table.Columns.Add(column);
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.Int32");
            column.ColumnName = "Vstup";
            table.Columns.Add(column);
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.Byte");
            column.ColumnName = "Nazev";
            table.Columns.Add(column);
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.Single");
            column.ColumnName = "Digit";
            table.Columns.Add(column);
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.Single");
            column.ColumnName = "Offset";
            table.Columns.Add(column);
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.Object");
            // Keeps the node tag itself, so ReadData can recover the ANALOGDATA object and its
            // Cislo from the selected row.
            column.ColumnName = "Object";
            table.Columns.Add(column);

            if (moduleRam != null)
            {
                // Only AP and GP devices get a grid row in this branch. The text fields below are
                // filled for every type the switch handles.
                if (((OBJEKTDATA)tree.SelectedNode.Tag).Typ == TYP.AP  || ((OBJEKTDATA)tree.SelectedNode.Tag).Typ == TYP.GP)
                {
                    DataRow row = table.NewRow();
                    // The row always describes the first child node, which must carry an
                    // ANALOGDATA tag for the cast on the next line to succeed.
                    row["Typ"] = PARAM.DejCelouZnackuPromennych(tree.SelectedNode.Nodes[0].Tag, MODDEJCELOUZNACKUPROMENNYCH.COUNTER, tree.Nodes[0]);
                    // The stored input index is shown one higher. For example, Vstup 0 appears as
                    // 1 and Vstup 3 appears as 4.
                    row["Vstup"] = ((ANALOGDATA)tree.SelectedNode.Nodes[0].Tag).Vstup + 1;
                    row["Nazev"] = DejNazev(tree.SelectedNode.Nodes[0].Tag);
                    // Both values are decoded from four RAM bytes by the shared float helper: the
                    // digit from byte offset 112 and the offset from byte offset 108.
                    row["Digit"] = HonzaFloatToFloat(moduleRam, 112);
                    row["Offset"] = HonzaFloatToFloat(moduleRam, 108);
                    row["Object"] = tree.SelectedNode.Nodes[0].Tag;

                    table.Rows.Add(row);

                    // The source is assigned only when a row exists, and selecting index 0 gives
                    // ReadData a valid row without any user click.
                    dataGrid.ItemsSource = new DataView(table);
                    dataGrid.SelectedIndex = 0;
                }

                // Both paths read bytes 4 to 7 as an unsigned 32-bit value. When
                // Umi_a_ma_CidloLite is false, the value is first passed through ProhodLong before
                // being shown in decimal.
                if (Umi_a_ma_CidloLite(tree.KonstParametry))
                { TextSecond.Text = BitConverter.ToUInt32(moduleRam, 4).ToString(); }
                else 
                { TextSecond.Text = ProhodLong(BitConverter.ToUInt32(moduleRam, 4)).ToString(); }

                // Byte 0 is shown in decimal and byte 1 in two-digit hex. For example, bytes 3 and
                // 10 give "3,0A". TextFourth does the same with bytes 2 and 3.
                TextThird.Text = moduleRam[0].ToString() + "," + moduleRam[1].ToString("X2");
                TextFourth.Text = moduleRam[2].ToString() + "," + moduleRam[3].ToString("X2");

                // The device type chooses where TextFirst comes from, and where the status word
                // lies and which text list names its bits. Types not listed leave both fields
                // unchanged.
                switch (((OBJEKTDATA)tree.SelectedNode.Tag).Typ)
                {
                    case TYP.AP:
                    case TYP.GP:
                        TextFirst.Text = moduleRam[123].ToString();
                        // A 16-bit status read at word offset 82, which is byte 164 of the RAM.
                        TextStatus.Text = DecodeStatus(16, 82, KONST.TXTPoleSStatusEDT);
                        break;
                    case TYP.HTV4:
                        TextFirst.Text = moduleRam[123].ToString();
                        TextStatus.Text = DecodeStatus(16, 82, KONST.TXTPoleSStatusPT4W);
                        break;
                    case TYP.GF:
                    case TYP.GS:
                    case TYP.GSE:
                        // TextFirst comes from ProhodShort applied at byte offset 384. The status
                        // is 16 bits at word 198, which is byte 396.
                        TextFirst.Text = ProhodShort(moduleRam, 384).ToString();
                        TextStatus.Text = DecodeStatus(16, 198, KONST.TXTPoleSStatusEncoderHF);
                        break;
                    case TYP.TV:
                    case TYP.G_V:
                    case TYP.G_VIC:
                    case TYP.G_VID:
                        TextFirst.Text = ProhodShort(moduleRam, 752).ToString();
                        // Sixty-four status bits at word 382. DecodeStatus reads the low 32 bits
                        // from byte 768 and the high 32 bits from byte 764.
                        TextStatus.Text = DecodeStatus(64, 382, KONST.TXTPoleSStatusEncoderHF);
                        break;
                }
            }
            else
            {
                // Without module RAM, only these three device types produce a row. Their digit and
                // offset come from the FlashBaromTlak block instead of RAM.
                if (((OBJEKTDATA)tree.SelectedNode.Tag).Typ == TYP.ELCOR1 || ((OBJEKTDATA)tree.SelectedNode.Tag).Typ == TYP.ELSHD2A || ((OBJEKTDATA)tree.SelectedNode.Tag).Typ == TYP.ELSHD43)
                {
                    // Children are scanned in order. The first one that qualifies becomes the only
                    // row, and the break stops the scan there.
                    for (int i = 0; i < tree.SelectedNode.Nodes.Count; i++)
                    {
                        // The && short-circuits, so the ANALOGDATA cast runs only after
                        // JeTridaZdedena has confirmed the tag's class qualifies. Only input 3,
                        // shown as 4, is accepted.
                        if (PARAM.JeTridaZdedena(tree.SelectedNode.Nodes[i].Tag.GetType(), "ANALOGDATA") && ((ANALOGDATA)tree.SelectedNode.Nodes[i].Tag).Vstup == 3)
                        {
                            TreeNodeStructure node = tree.SelectedNode.Nodes[i];

                            DataRow row = table.NewRow();
                            row["Typ"] = PARAM.DejCelouZnackuPromennych(node.Tag, MODDEJCELOUZNACKUPROMENNYCH.COUNTER, tree.Nodes[0]);
                            row["Vstup"] = ((ANALOGDATA)node.Tag).Vstup + 1;
                            row["Nazev"] = DejNazev(node.Tag);

                            // Both values come from the device's FlashBaromTlak object, not from
                            // the child node, so every qualifying child of the same device shows
                            // the same pair.
                            row["Digit"] = ((ZARIZENIDATA)tree.SelectedNode.Tag).FlashBaromTlak.Digit;
                            row["Offset"] = ((ZARIZENIDATA)tree.SelectedNode.Tag).FlashBaromTlak.Offset;
                            row["Object"] = node.Tag;

                            table.Rows.Add(row);

                            // As in the RAM branch, the source is set and row 0 is selected only
                            // once the row exists.
                            dataGrid.ItemsSource = new DataView(table);
                            dataGrid.SelectedIndex = 0;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads a status word of bitCount bits from moduleRam at wordOffset 16-bit words, which is
        /// byte 2 × wordOffset. It then appends one line for each set bit whose text entry is
        /// non-empty. Each entry is a resource key looked up through PARAM.resourceManager. The
        /// texts array must hold at least bitCount entries.
        /// </summary>
        private string DecodeStatus(int bitCount, int wordOffset, string[] texts)
        {
            string result = string.Empty;
            UInt32 lowBits = 0;
            UInt32 highBits = 0;

            // Over 32 bits uses two 32-bit reads, 17 to 32 bits uses one 32-bit read, and 16 or
            // fewer uses one 16-bit read. Every read goes through ProhodLong or ProhodShort.
            if (bitCount > 32)
            {
                // The low half comes from four bytes after the high half. For wordOffset 382,
                // lowBits is read at byte 768 and highBits at byte 764.
                lowBits = ProhodLong(BitConverter.ToUInt32(moduleRam, (2 * wordOffset) + 4));
                highBits = ProhodLong(BitConverter.ToUInt32(moduleRam, (2 * wordOffset)));
            }
            else if (bitCount > 16)
            { lowBits = ProhodLong(BitConverter.ToUInt32(moduleRam, (2 * wordOffset))); }
            else
            { lowBits = ProhodShort(BitConverter.ToUInt16(moduleRam, (2 * wordOffset))); }

            // Bits below 32 are tested in lowBits and the rest in highBits at bit − 32. For
            // example, with bitCount 16 and lowBits 0x0005, bits 0 and 2 are set, so texts[0] and
            // then texts[2] are looked up and appended in that order.
            for (int bit = 0; bit < bitCount; bit++)
            {
                if (bit < 32)
                { if (((lowBits & (1 << bit)) > 0) && (texts[bit].Length > 0)) { result += PARAM.resourceManager.GetString(texts[bit]) + "\n"; } }
                else
                { if (((highBits & (1 << (bit - 32))) > 0) && (texts[bit].Length > 0)) { result += PARAM.resourceManager.GetString(texts[bit]) + "\n"; } }
            }

            // An empty result becomes Strings.Label157 (as MeterDetailWindow's same list). Otherwise the text ends with a
            // newline.
            if (result.Length == 0) { result = Strings.Label157; }

            return result;
        }      

        /// <summary>
        /// Passes the sender on, because ReadData acts only when the sender is ReadButton.
        /// </summary>
        void ReadButton_Click(object sender, System.Windows.RoutedEventArgs e)
        { ReadData(sender); }

        /// <summary>
        /// Does nothing when its command executes.
        /// </summary>
        void IgnoredCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        { }

        /// <summary>
        /// Closes this window when the close command executes.
        /// </summary>
        void CloseCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        { Close(); }

        /// <summary>
        /// Clears the log and appends sections in a fixed order: the module RAM first, then blocks
        /// kept by ZARIZENIDATAOLD-derived devices, then the type-specific decoders, the keyboard
        /// firmware line and the module configuration. Each later section adds a blank line only
        /// when the log already has text, so the first section never starts with one.
        /// </summary>
        void DumpMemory()
        {
            logTextBox.Clear();

            // Reads RamModulu from the tag again instead of using moduleRam. At construction both
            // refer to the same array.
            if ((((ZARIZENIDATA)tree.SelectedNode.Tag).RamModulu != null) && (((ZARIZENIDATA)tree.SelectedNode.Tag).RamModulu.Length != 0))
            {
                for (int line = 0; line <= (((ZARIZENIDATA)tree.SelectedNode.Tag).RamModulu.Length / 2 - 1) / 8; line++)
                {
                    // The label is the word index in four hex digits: 0000, 0008, 0010 and so on.
                    logTextBox.AppendText(string.Format("{0:X4}: ", line * 8));
                    for (int word = 0; word < 8; word++)
                    {
                        if (((line * 8) + word) >= ((((ZARIZENIDATA)tree.SelectedNode.Tag).RamModulu.Length / 2))) { break; }
                        // Each word prints its even-index byte and then its odd-index byte,
                        // followed by a comma. For example, bytes 0x12 and 0x34 print "1234,".
                        logTextBox.AppendText(string.Format("{0:X2}{1:X2},", ((ZARIZENIDATA)tree.SelectedNode.Tag).RamModulu[((line * 8 * 2) + (word * 2) + 0)], ((ZARIZENIDATA)tree.SelectedNode.Tag).RamModulu[((line * 8 * 2) + (word * 2) + 1)]));
                    }
                    logTextBox.AppendText("\n");
                }
            }

            // The stored flash and EEPROM blocks and the correction tables are printed only when
            // the tag's class is derived from ZARIZENIDATAOLD.
            if (PARAM.JeTridaZdedena(tree.SelectedNode.Tag.GetType(), "ZARIZENIDATAOLD"))
            {
                if ((((ZARIZENIDATA)tree.SelectedNode.Tag).AnalogEepromTlak != null) && (((ZARIZENIDATA)tree.SelectedNode.Tag).AnalogEepromTlak.Data != null) && (((ZARIZENIDATA)tree.SelectedNode.Tag).AnalogEepromTlak.Data.Length != 0))
                {
                    if (logTextBox.Text.Length > 0) { logTextBox.AppendText("\n"); }
                    logTextBox.AppendText("eeprom tlak:\n");
                    for (int line = 0; line <= (((ZARIZENIDATA)tree.SelectedNode.Tag).AnalogEepromTlak.Data.Length / 2 - 1) / 8; line++)
                    {
                        // Unlike the RAM dump, these labels are byte offsets in three hex digits
                        // (line × 16): 000, 010, 020. Word counts still round down, so an odd
                        // trailing byte is not shown.
                        logTextBox.AppendText(string.Format("{0:X3}: ", line * 16));
                        for (int word = 0; word < 8; word++)
                        {
                            if (((line * 8) + word) >= ((((ZARIZENIDATA)tree.SelectedNode.Tag).AnalogEepromTlak.Data.Length / 2))) { break; }
                            logTextBox.AppendText(string.Format("{0:X2}{1:X2},", ((ZARIZENIDATA)tree.SelectedNode.Tag).AnalogEepromTlak.Data[((line * 8 * 2) + (word * 2) + 0)], ((ZARIZENIDATA)tree.SelectedNode.Tag).AnalogEepromTlak.Data[((line * 8 * 2) + (word * 2) + 1)]));
                        }
                        logTextBox.AppendText("\n");
                    }
                }
                if ((((ZARIZENIDATA)tree.SelectedNode.Tag).AnalogFlashTeplota != null) && (((ZARIZENIDATA)tree.SelectedNode.Tag).AnalogFlashTeplota.Data != null) && (((ZARIZENIDATA)tree.SelectedNode.Tag).AnalogFlashTeplota.Data.Length != 0))
                {
                    if (logTextBox.Text.Length > 0) { logTextBox.AppendText("\n"); }
                    logTextBox.AppendText("flash teplota:\n");
                    for (int line = 0; line <= (((ZARIZENIDATA)tree.SelectedNode.Tag).AnalogFlashTeplota.Data.Length / 2 - 1) / 8; line++)
                    {
                        logTextBox.AppendText(string.Format("{0:X3}: ", line * 16));
                        for (int word = 0; word < 8; word++)
                        {
                            if (((line * 8) + word) >= ((((ZARIZENIDATA)tree.SelectedNode.Tag).AnalogFlashTeplota.Data.Length / 2))) { break; }
                            logTextBox.AppendText(string.Format("{0:X2}{1:X2},", ((ZARIZENIDATA)tree.SelectedNode.Tag).AnalogFlashTeplota.Data[((line * 8 * 2) + (word * 2) + 0)], ((ZARIZENIDATA)tree.SelectedNode.Tag).AnalogFlashTeplota.Data[((line * 8 * 2) + (word * 2) + 1)]));
                        }
                        logTextBox.AppendText("\n");
                    }
                }
                // This property is cast to ANALOGEEPROMTLAK to reach its Data array, both in these
                // checks and in the dump loop below.
                if ((((ZARIZENIDATA)tree.SelectedNode.Tag).AnalogEepromTlakTeplota != null) && (((ANALOGEEPROMTLAK)((ZARIZENIDATA)tree.SelectedNode.Tag).AnalogEepromTlakTeplota).Data != null) && (((ANALOGEEPROMTLAK)((ZARIZENIDATA)tree.SelectedNode.Tag).AnalogEepromTlakTeplota).Data.Length != 0))
                {
                    if (logTextBox.Text.Length > 0) { logTextBox.AppendText("\n"); }
                    logTextBox.AppendText("eeprom tlakteplota:\n");
                    for (int line = 0; line <= (((ANALOGEEPROMTLAK)((ZARIZENIDATA)tree.SelectedNode.Tag).AnalogEepromTlakTeplota).Data.Length / 2 - 1) / 8; line++)
                    {
                        logTextBox.AppendText(string.Format("{0:X3}: ", line * 16));
                        for (int word = 0; word < 8; word++)
                        {
                            if (((line * 8) + word) >= ((((ANALOGEEPROMTLAK)((ZARIZENIDATA)tree.SelectedNode.Tag).AnalogEepromTlakTeplota).Data.Length / 2))) { break; }
                            logTextBox.AppendText(string.Format("{0:X2}{1:X2},", ((ANALOGEEPROMTLAK)((ZARIZENIDATA)tree.SelectedNode.Tag).AnalogEepromTlakTeplota).Data[((line * 8 * 2) + (word * 2) + 0)], ((ANALOGEEPROMTLAK)((ZARIZENIDATA)tree.SelectedNode.Tag).AnalogEepromTlakTeplota).Data[((line * 8 * 2) + (word * 2) + 1)]));
                        }
                        logTextBox.AppendText("\n");
                    }
                }
                if ((((ZARIZENIDATA)tree.SelectedNode.Tag).FlashBaromTlak != null) && (((ZARIZENIDATA)tree.SelectedNode.Tag).FlashBaromTlak.Data != null) && (((ZARIZENIDATA)tree.SelectedNode.Tag).FlashBaromTlak.Data.Length != 0))
                {
                    if (logTextBox.Text.Length > 0) { logTextBox.AppendText("\n"); }
                    logTextBox.AppendText("flash baromtlak:\n");
                    for (int line = 0; line <= (((ZARIZENIDATA)tree.SelectedNode.Tag).FlashBaromTlak.Data.Length / 2 - 1) / 8; line++)
                    {
                        logTextBox.AppendText(string.Format("{0:X3}: ", line * 16));
                        for (int word = 0; word < 8; word++)
                        {
                            if (((line * 8) + word) >= ((((ZARIZENIDATA)tree.SelectedNode.Tag).FlashBaromTlak.Data.Length / 2))) { break; }
                            logTextBox.AppendText(string.Format("{0:X2}{1:X2},", ((ZARIZENIDATA)tree.SelectedNode.Tag).FlashBaromTlak.Data[((line * 8 * 2) + (word * 2) + 0)], ((ZARIZENIDATA)tree.SelectedNode.Tag).FlashBaromTlak.Data[((line * 8 * 2) + (word * 2) + 1)]));
                        }
                        logTextBox.AppendText("\n");
                    }
                }
                if ((((ZARIZENIDATA)tree.SelectedNode.Tag).AnalogFlashProud1 != null) && (((ZARIZENIDATA)tree.SelectedNode.Tag).AnalogFlashProud1.Data != null) && (((ZARIZENIDATA)tree.SelectedNode.Tag).AnalogFlashProud1.Data.Length != 0))
                {
                    if (logTextBox.Text.Length > 0) { logTextBox.AppendText("\n"); }
                    logTextBox.AppendText("flash proud1:\n");
                    for (int line = 0; line <= (((ZARIZENIDATA)tree.SelectedNode.Tag).AnalogFlashProud1.Data.Length / 2 - 1) / 8; line++)
                    {
                        logTextBox.AppendText(string.Format("{0:X3}: ", line * 16));
                        for (int word = 0; word < 8; word++)
                        {
                            if (((line * 8) + word) >= ((((ZARIZENIDATA)tree.SelectedNode.Tag).AnalogFlashProud1.Data.Length / 2))) { break; }
                            logTextBox.AppendText(string.Format("{0:X2}{1:X2},", ((ZARIZENIDATA)tree.SelectedNode.Tag).AnalogFlashProud1.Data[((line * 8 * 2) + (word * 2) + 0)], ((ZARIZENIDATA)tree.SelectedNode.Tag).AnalogFlashProud1.Data[((line * 8 * 2) + (word * 2) + 1)]));
                        }
                        logTextBox.AppendText("\n");
                    }
                }
                if ((((ZARIZENIDATA)tree.SelectedNode.Tag).AnalogFlashProud2 != null) && (((ZARIZENIDATA)tree.SelectedNode.Tag).AnalogFlashProud2.Data != null) && (((ZARIZENIDATA)tree.SelectedNode.Tag).AnalogFlashProud2.Data.Length != 0))
                {
                    if (logTextBox.Text.Length > 0) { logTextBox.AppendText("\n"); }
                    logTextBox.AppendText("flash proud2:\n");
                    for (int line = 0; line <= (((ZARIZENIDATA)tree.SelectedNode.Tag).AnalogFlashProud2.Data.Length / 2 - 1) / 8; line++)
                    {
                        logTextBox.AppendText(string.Format("{0:X3}: ", line * 16));
                        for (int word = 0; word < 8; word++)
                        {
                            if (((line * 8) + word) >= ((((ZARIZENIDATA)tree.SelectedNode.Tag).AnalogFlashProud2.Data.Length / 2))) { break; }
                            logTextBox.AppendText(string.Format("{0:X2}{1:X2},", ((ZARIZENIDATA)tree.SelectedNode.Tag).AnalogFlashProud2.Data[((line * 8 * 2) + (word * 2) + 0)], ((ZARIZENIDATA)tree.SelectedNode.Tag).AnalogFlashProud2.Data[((line * 8 * 2) + (word * 2) + 1)]));
                        }
                        logTextBox.AppendText("\n");
                    }
                }
                // Dumps the first correction block and then summarises its table. Unlike the
                // earlier blocks, this dump shows an odd trailing byte.
                if ((((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1 != null) && (((FLASHKOREKCEPLYNOMERU)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).Data != null) && (((FLASHKOREKCEPLYNOMERU)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).Data.Length != 0))
                {
                    int length;
                    byte[] data;

                    if (logTextBox.Text.Length > 0) { logTextBox.AppendText("\n"); }
                    logTextBox.AppendText("flash korekce I:\n");

                    // The block's layout is chosen by the root node's device properties. The _2
                    // layout is used when more than 23 property bits exist and bit 0x80 of byte 2
                    // is set, otherwise _1. The && short-circuits, so byte 2 is read only when the
                    // count exceeds 23. The same test reappears before the summary and in block
                    // II.
                    if (((OBJEKTDATA)tree.Nodes[0].Tag).OwnerTreeStructure.KonstParametry.PocetBituVlastnostiPristroje > 23 && ((((OBJEKTDATA)tree.Nodes[0].Tag).OwnerTreeStructure.KonstParametry.VlastnostiPristroje[2] & 0x80) > 0))
                    {
                        length = ((FLASHKOREKCEPLYNOMERU_2)(FLASHKOREKCEPLYNOMERU)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).Data.Length;
                        data = ((FLASHKOREKCEPLYNOMERU_2)(FLASHKOREKCEPLYNOMERU)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).Data;                         
                    }
                    else
                    {
                        length = ((FLASHKOREKCEPLYNOMERU_1)(FLASHKOREKCEPLYNOMERU)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).Data.Length;
                        data = ((FLASHKOREKCEPLYNOMERU_1)(FLASHKOREKCEPLYNOMERU)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).Data;
                    }

                    for (int line = 0; line <= ((length + 1) / 2 - 1) / 8; line++)
                    {
                        logTextBox.AppendText(string.Format("{0:X3}: ", line * 16));
                        for (int word = 0; word < 8; word++)
                        {
                            if (((line * 8) + word) >= ((length + 1) / 2)) { break; }

                            if (((((line * 8 * 2) + (word * 2) + 1)) == length))
                            { logTextBox.AppendText(string.Format("{0:X2}", data[(line * 8 * 2) + (word * 2) + 0])); }
                            else
                            { logTextBox.AppendText(string.Format("{0:X2}{1:X2},", data[(line * 8 * 2) + (word * 2) + 0], data[(line * 8 * 2) + (word * 2) + 1])); }
                        }
                        logTextBox.AppendText("\n");
                    }

                    // Separates the hex dump from the table summary by one blank line.
                    if (logTextBox.Text.Length > 0) { logTextBox.AppendText("\n"); }

                    if (((OBJEKTDATA)tree.Nodes[0].Tag).OwnerTreeStructure.KonstParametry.PocetBituVlastnostiPristroje > 23 && ((((OBJEKTDATA)tree.Nodes[0].Tag).OwnerTreeStructure.KonstParametry.VlastnostiPristroje[2] & 0x80) > 0))
                    {
                        // A TabulkaPlatna value other than 165 prints only the HKORVYB resource
                        // text. With 165 and at least one table row, the header and rows are
                        // printed. With 165 and zero rows, only the header is printed.
                        if (((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).TabulkaPlatna != 165)
                        { logTextBox.AppendText(PARAM.resourceManager.GetString("HKORVYB")); }
                        else if (((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).PocetRadkuTabulky > 0)
                        {
                            // The meter serial number and certificate number are text fields
                            // padded with NUL characters, which are trimmed before formatting.
                            logTextBox.AppendText(string.Format(PARAM.resourceManager.GetString("HKORRARC"), ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).VyrobniCisloPlynomeruText.TrimEnd('\0'), ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).CisloCertifikatu.TrimEnd('\0'), ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).Typ, ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).TypPlynomeru, ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).Digit, ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).KorekceDigit, ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).QMin, ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).QMax));
                            // Prints PocetRadkuTabulky rows from TabKoef, so TabKoef must hold at
                            // least that many entries. Q is printed with six decimals and k with
                            // four.
                            for (int i = 0; i < ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).PocetRadkuTabulky; i++)
                            {
                                logTextBox.AppendText(string.Format("Q:{0:f6} ; k factor: {1:f4}\n", ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).TabKoef[i].q, ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).TabKoef[i].k));
                            }
                        }
                        else
                        { logTextBox.AppendText(string.Format(PARAM.resourceManager.GetString("HKORRAR"), ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).VyrobniCisloPlynomeruText.TrimEnd('\0'), ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).CisloCertifikatu.TrimEnd('\0'), ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).Typ, ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).TypPlynomeru, ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).Digit, ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).KorekceDigit, ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).QMin, ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).QMax));}
                    }
                    else
                    {
                        // The _1 layout follows the same 165 test, but its header resource strings
                        // take fewer fields: no gas meter type, digit or correction digit.
                        if (((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).TabulkaPlatna != 165)
                        { logTextBox.AppendText(PARAM.resourceManager.GetString("HKORVYB")); }
                        else if (((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).PocetRadkuTabulky > 0)
                        { 
                            // Typ is converted to byte before formatting, so the header shows its
                            // numeric value.
                            logTextBox.AppendText(string.Format(PARAM.resourceManager.GetString("HKORRARChm"), ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).VyrobniCisloPlynomeruText.TrimEnd('\0'), ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).CisloCertifikatu.TrimEnd('\0'), (byte)((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).Typ, ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).QMin, ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).QMax));
                            for (int i = 0; i < ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).PocetRadkuTabulky; i++)
                            {
                                logTextBox.AppendText(string.Format("Q:{0:f6} ; k factor: {1:f4}\n", ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).TabKoef[i].q, ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).TabKoef[i].k));
                            }
                        }
                        else
                        { logTextBox.AppendText(string.Format(PARAM.resourceManager.GetString("HKORRAChm"), ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).VyrobniCisloPlynomeruText.TrimEnd('\0'), ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).CisloCertifikatu.TrimEnd('\0'), ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).Typ, ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).QMin, ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).QMax));}
                    }
                }
                // The second correction block is handled exactly like the first: the same layout
                // test, the dump with an odd byte shown, and the summary.
                if ((((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2 != null) && (((FLASHKOREKCEPLYNOMERU)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).Data != null) && (((FLASHKOREKCEPLYNOMERU)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).Data.Length != 0))
                {
                    int length;
                    byte[] data;

                    if (logTextBox.Text.Length > 0) { logTextBox.AppendText("\n"); }
                    logTextBox.AppendText("flash korekce II:\n");

                    if (((OBJEKTDATA)tree.Nodes[0].Tag).OwnerTreeStructure.KonstParametry.PocetBituVlastnostiPristroje > 23 && ((((OBJEKTDATA)tree.Nodes[0].Tag).OwnerTreeStructure.KonstParametry.VlastnostiPristroje[2] & 0x80) > 0))
                    {
                        length = ((FLASHKOREKCEPLYNOMERU_2)(FLASHKOREKCEPLYNOMERU)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).Data.Length;
                        data = ((FLASHKOREKCEPLYNOMERU_2)(FLASHKOREKCEPLYNOMERU)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).Data;
                    }
                    else
                    {
                        length = ((FLASHKOREKCEPLYNOMERU_1)(FLASHKOREKCEPLYNOMERU)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).Data.Length;
                        data = ((FLASHKOREKCEPLYNOMERU_1)(FLASHKOREKCEPLYNOMERU)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).Data;
                    }

                    // The same rounding-up word count as block I, so an odd final byte is printed
                    // alone at the end of the last line.
                    for (int line = 0; line <= ((length + 1) / 2 - 1) / 8; line++)
                    {
                        logTextBox.AppendText(string.Format("{0:X3}: ", line * 16));
                        for (int word = 0; word < 8; word++)
                        {
                            if (((line * 8) + word) >= ((length + 1) / 2)) { break; }

                            if (((((line * 8 * 2) + (word * 2) + 1)) == length))
                            { logTextBox.AppendText(string.Format("{0:X2}", data[(line * 8 * 2) + (word * 2) + 0])); }
                            else
                            { logTextBox.AppendText(string.Format("{0:X2}{1:X2},", data[(line * 8 * 2) + (word * 2) + 0], data[(line * 8 * 2) + (word * 2) + 1])); }
                        }
                        logTextBox.AppendText("\n");
                    }

                    if (logTextBox.Text.Length > 0) { logTextBox.AppendText("\n"); }

                    if (((OBJEKTDATA)tree.Nodes[0].Tag).OwnerTreeStructure.KonstParametry.PocetBituVlastnostiPristroje > 23 && ((((OBJEKTDATA)tree.Nodes[0].Tag).OwnerTreeStructure.KonstParametry.VlastnostiPristroje[2] & 0x80) > 0))
                    {
                        // The same 165 validity test and three-way choice of output as block I,
                        // applied to FlashKorekcniCitac2.
                        if (((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).TabulkaPlatna != 165)
                        { logTextBox.AppendText(PARAM.resourceManager.GetString("HKORVYB")); }
                        else if (((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).PocetRadkuTabulky > 0)
                        {
                            logTextBox.AppendText(string.Format(PARAM.resourceManager.GetString("HKORRARC"), ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).VyrobniCisloPlynomeruText.TrimEnd('\0'), ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).CisloCertifikatu.TrimEnd('\0'), ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).Typ, ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).TypPlynomeru, ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).Digit, ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).KorekceDigit, ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).QMin, ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).QMax));
                            for (int i = 0; i < ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).PocetRadkuTabulky; i++)
                            {
                                logTextBox.AppendText(string.Format("Q:{0:f6} ; k factor: {1:f4}\n", ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).TabKoef[i].q, ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).TabKoef[i].k));
                            }
                        }
                        else
                        { logTextBox.AppendText(string.Format(PARAM.resourceManager.GetString("HKORRAR"), ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).VyrobniCisloPlynomeruText.TrimEnd('\0'), ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).CisloCertifikatu.TrimEnd('\0'), ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).Typ, ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).TypPlynomeru, ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).Digit, ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).KorekceDigit, ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).QMin, ((FLASHKOREKCEPLYNOMERU_2)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).QMax));}
                    }
                    else
                    {
                        // The _1 layout of block II uses the same reduced resource strings as
                        // block I.
                        if (((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).TabulkaPlatna != 165)
                        { logTextBox.AppendText(PARAM.resourceManager.GetString("HKORVYB")); }
                        else if (((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).PocetRadkuTabulky > 0)
                        {
                            logTextBox.AppendText(string.Format(PARAM.resourceManager.GetString("HKORRARChm"), ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).VyrobniCisloPlynomeruText.TrimEnd('\0'), ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).CisloCertifikatu.TrimEnd('\0'), ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).Typ, ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).QMin, ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).QMax));
                            for (int i = 0; i < ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).PocetRadkuTabulky; i++)
                            {
                                logTextBox.AppendText(string.Format("Q:{0:f6} ; k factor: {1:f4}\n", ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).TabKoef[i].q, ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).TabKoef[i].k));
                            }
                        }
                        else
                        { logTextBox.AppendText(string.Format(PARAM.resourceManager.GetString("HKORRAChm"), ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).VyrobniCisloPlynomeruText.TrimEnd('\0'), ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).CisloCertifikatu.TrimEnd('\0'), ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).Typ, ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).QMin, ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac2).QMax));}
                    }
                }
            }

            // For ELCORMR only the table summary of FlashKorekcniCitac1 is printed, always in the
            // _1 layout and without a hex dump. This does not depend on the ZARIZENIDATAOLD check
            // above, and only the block itself is tested for null.
            if ((((ZARIZENIDATA)tree.SelectedNode.Tag).Typ == TYP.ELCORMR)
             && (((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1 != null))
            {
                if (logTextBox.Text.Length > 0) { logTextBox.AppendText("\n"); }

                // Same 165 test as above: an invalid table prints HKORVYB, a valid one prints its
                // header and then any rows.
                if (((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).TabulkaPlatna != 165)
                { logTextBox.AppendText(PARAM.resourceManager.GetString("HKORVYB")); }
                else if (((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).PocetRadkuTabulky > 0)
                {
                    logTextBox.AppendText(string.Format(PARAM.resourceManager.GetString("HKORRARChm"), ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).VyrobniCisloPlynomeruText.TrimEnd('\0'), ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).CisloCertifikatu.TrimEnd('\0'), ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).Typ, ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).QMin, ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).QMax));
                    for (int i = 0; i < ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).PocetRadkuTabulky; i++)
                    {
                        logTextBox.AppendText(string.Format("Q:{0:f6} ; k factor: {1:f4}\n", ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).TabKoef[i].q, ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).TabKoef[i].k));
                    }
                }
                else
                { logTextBox.AppendText(string.Format(PARAM.resourceManager.GetString("HKORRAChm"), ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).VyrobniCisloPlynomeruText.TrimEnd('\0'), ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).CisloCertifikatu.TrimEnd('\0'), ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).Typ, ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).QMin, ((FLASHKOREKCEPLYNOMERU_1)((ZARIZENIDATA)tree.SelectedNode.Tag).FlashKorekcniCitac1).QMax)); }
            }

            // For GS devices with a non-empty RamEncoderGWF, the decoder output is appended line
            // by line under its own heading.
            if ((((ZARIZENIDATA)tree.SelectedNode.Tag).Typ == TYP.GS) 
             && (((ZARIZENIDATA)tree.SelectedNode.Tag).RamEncoderGWF != null) && (((ZARIZENIDATA)tree.SelectedNode.Tag).RamEncoderGWF.Length != 0))
            {
                List<string> encoderLines;

                if (logTextBox.Text.Length > 0) { logTextBox.AppendText("\n"); }
                logTextBox.AppendText("Ram Encoder:\n");
                encoderLines = null;
                // Passes property bit 22 of the constant parameters, the raw encoder bytes, the
                // Umi_ELCOR3 result for the root node's type, and whether the node type is GWF.
                // The list is passed by ref from null, and the loop below relies on the call
                // assigning it.
                DejDigit_Decoder_GWF(Umi_Vlastnost(tree.KonstParametry, 22), ((ZARIZENIDATA)tree.SelectedNode.Tag).RamEncoderGWF, ref encoderLines, Umi_ELCOR3(((OBJEKTDATA)tree.Nodes[0].Tag).Typ), ((ZARIZENIDATA)tree.SelectedNode.Tag).Typ == TYP.GWF);
                for (int i = 0; i < encoderLines.Count; i++)
                { logTextBox.AppendText(encoderLines[i] + "\n"); }
            }

            // For GSE devices the SCR decoder works on the module RAM rather than a separate
            // encoder array.
            if ((((ZARIZENIDATA)tree.SelectedNode.Tag).Typ == TYP.GSE) 
             && (((ZARIZENIDATA)tree.SelectedNode.Tag).RamModulu != null) && (((ZARIZENIDATA)tree.SelectedNode.Tag).RamModulu.Length != 0))
            {
                List<string> scrLines;

                if (logTextBox.Text.Length > 0) { logTextBox.AppendText("\n"); }
                logTextBox.AppendText("Ram SCR:\n");
                scrLines = null;
                // Takes the same property bit and root-type arguments as the GWF decoder. The last
                // argument here compares the node type with GSE, and the loop relies on scrLines
                // being assigned through ref.
                DejDigit_Decoder_SCR(Umi_Vlastnost(tree.KonstParametry, 22), ((ZARIZENIDATA)tree.SelectedNode.Tag).RamModulu, ref scrLines, Umi_ELCOR3(((OBJEKTDATA)tree.Nodes[0].Tag).Typ), ((OBJEKTDATA)tree.SelectedNode.Tag).Typ == TYP.GSE);
                for (int i = 0; i < scrLines.Count; i++)
                { logTextBox.AppendText(scrLines[i] + "\n"); }
            }

            // The keyboard firmware line uses bytes 1, 0, 3 and 2 in that order, then a 16-bit
            // value from bytes 4 and 5, so the format call needs at least six bytes.
            if ((((ZARIZENIDATA)tree.SelectedNode.Tag).VerzeFW_Klavesnice != null)
             && (((ZARIZENIDATA)tree.SelectedNode.Tag).VerzeFW_Klavesnice.Length > 0))
            {
                if (logTextBox.Text.Length > 0) { logTextBox.AppendText("\n"); }
                logTextBox.AppendText(string.Format(PARAM.resourceManager.GetString("VERFWKOZ"), ((ZARIZENIDATA)tree.SelectedNode.Tag).VerzeFW_Klavesnice[1], ((ZARIZENIDATA)tree.SelectedNode.Tag).VerzeFW_Klavesnice[0], ((ZARIZENIDATA)tree.SelectedNode.Tag).VerzeFW_Klavesnice[3], ((ZARIZENIDATA)tree.SelectedNode.Tag).VerzeFW_Klavesnice[2], BitConverter.ToUInt16(((ZARIZENIDATA)tree.SelectedNode.Tag).VerzeFW_Klavesnice, 4)));
            }

            // The module configuration text is built by PARAM.DejStringKonfiguraceModulu from the
            // stored bytes and the root node's device type.
            if ((((ZARIZENIDATA)tree.SelectedNode.Tag).KonfiguraceModulu != null)
             && (((ZARIZENIDATA)tree.SelectedNode.Tag).KonfiguraceModulu).Length > 0)
            {
                if (logTextBox.Text.Length > 0) { logTextBox.AppendText("\n"); }
                logTextBox.AppendText(PARAM.DejStringKonfiguraceModulu(((ZARIZENIDATA)tree.SelectedNode.Tag).KonfiguraceModulu, ((OBJEKTDATA)tree.Nodes[0].Tag).Typ));
            }
        }
    }
}
