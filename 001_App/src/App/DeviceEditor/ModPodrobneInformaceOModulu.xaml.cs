/*
 * Shows a window with the details of the module selected in the device tree, built from the
 * module's RAM image and stored device data. The constructor reads the RAM image and then fills
 * the report text (Professional access only), the parameter grid and the status boxes.
 * FillParameterGrid puts the editable analog inputs into a DataTable. The last column holds each
 * row's tree tag, which RunSelectedCommands reads back to send write commands. FillReport gathers
 * hex dumps, correction tables and decoder output into one text box through the Append helpers.
 * Those helpers add a separator only when the box already holds text.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Telves.Comms.Core.DataFabric;
using System.Data;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.Drivers.ElgasII;
using System.Collections.Generic;

namespace App.DeviceEditor
{
    public sealed partial class DeviceParameterWindow : Window
    {
        /// <summary>
        /// Tree whose SelectedNode is the module shown. Every fill method reads its Tag, and
        /// FillParameterGrid also reads its child nodes.
        /// </summary>
        private TreeStructure treeStructure;
        /// <summary>
        /// Built by FillParameterGrid and bound to ParameterGrid through a DataView, so grid row
        /// indexes match table row indexes.
        /// </summary>
        private DataTable parameterTable;
        /// <summary>
        /// Owning main window. It supplies the access level, device checks, command sending and
        /// exception handling.
        /// </summary>
        private MainWindow mainWindow;
        /// <summary>
        /// RAM image of the selected module, taken once in the constructor. When null,
        /// FillParameterGrid skips the RAM fields and takes rows from the corrector's child nodes
        /// instead.
        /// </summary>
        private byte[] moduleRam;

        //**********************************************************************
        public DeviceParameterWindow(TreeStructure tree, MainWindow owner)
        {
            InitializeComponent();

            mainWindow = owner;
            // Registers this window with the owner before any data is read.
            mainWindow.RegisterChildWindow(this);
            treeStructure = tree;
            // moduleRam must be set before FillParameterGrid and DescribeStatusBits run, because
            // both read it.
            moduleRam = ((ZARIZENIDATA)treeStructure.SelectedNode.Tag).RamModulu;

            // The action area and the report are shown only at the Professional access level.
            if (mainWindow.CurrentAccessLevel == AccessMode.AccessLevel.Professional) ActionGrid.Visibility = Visibility.Visible; else ActionGrid.Visibility = Visibility.Hidden;
            // FillReport runs only when the action area is visible, so the report text box stays
            // empty at other access levels.
            if (ActionGrid.Visibility == Visibility.Visible) FillReport();
            FillParameterGrid();
            
            // With no rows, the grid's SelectedIndex is -1. Disabling the refresh button and the
            // radios keeps RunSelectedCommands from indexing a row that does not exist.
            if (ParameterGrid.Items.Count == 0)
            {
                GridPanel.Visibility = Visibility.Hidden;
                RefreshButton.IsEnabled = false;
                ReadEepromRadio.IsEnabled = false;
                ReadFlashRadio.IsEnabled = false;
                ReadRamRadio.IsEnabled = false;
            }
        }
        //**********************************************************************
        public void OnHelpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }
        //**********************************************************************
        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }
        //**********************************************************************
        private async void RunSelectedCommands(object source)
        {
            // RunSelectedCommands is async void, so any exception it raises must be caught here
            // and handed to HandleException rather than leave the method.
            try
            {
                // Only the refresh button triggers commands; any other source does nothing.
                if (source == RefreshButton)
                {
                    // Reads the object stored in the sixth column of the selected row, which
                    // FillParameterGrid filled with the child node's tag. Casting it to ANALOGDATA
                    // assumes the row came from an analog input.
                    ANALOGDATA data = (ANALOGDATA)parameterTable.Rows[ParameterGrid.SelectedIndex].Field<object>(StringLookup.Lookup(-1721611008));
                    // The command gets both the analog input and the tree, packed as one argument
                    // array.
                    object[] arguments = { data, treeStructure };

                    // Each checked radio sends its own awaited WRITE command, in this order, and
                    // shows a status message after the command returns.
                    if (ReadEepromRadio.IsChecked == true)
                    {
                        await mainWindow.SendCommandAsync(COMMAND.WRITE, SUB_COMMAND.WRITE_CALIB_CONST, arguments);
                        mainWindow.ShowStatusMessage(ItemStyles.GetWarningPrefix());
                    }
                    if (ReadFlashRadio.IsChecked == true)
                    {
                        await mainWindow.SendCommandAsync(COMMAND.WRITE, SUB_COMMAND.WRITE_CALIB_CONST_ZERO, arguments);
                        mainWindow.ShowStatusMessage(ItemStyles.GetWarningPrefix());
                    }
                    if (ReadRamRadio.IsChecked == true)
                    {
                        await mainWindow.SendCommandAsync(COMMAND.WRITE, SUB_COMMAND.WRITE_CALIB_CONST_SPAN, arguments);
                        mainWindow.ShowStatusMessage(ItemStyles.GetWarningPrefix());
                    }
                }
            }

            catch (Exception ex) { mainWindow.HandleException(ex); }
        }
        private void FillParameterGrid()
        {
            // The table is rebuilt from scratch, so calling this again drops any earlier rows.
            parameterTable = new DataTable();
            DataColumn column;

            // Six columns are built. Their types are resolved with Type.GetType from looked-up
            // names. The sixth column holds the tree tag object and is not meant for display.
            column = new DataColumn();
            column.DataType = Type.GetType(StringLookup.Lookup(-1721610671));
            column.ColumnName = StringLookup.Lookup(-1721620200);
            parameterTable.Columns.Add(column);
            column = new DataColumn();
            column.DataType = Type.GetType(StringLookup.Lookup(-1721611932));
            column.ColumnName = StringLookup.Lookup(-1721620130);
            parameterTable.Columns.Add(column);
            column = new DataColumn();
            column.DataType = Type.GetType(StringLookup.Lookup(-1721610671));
            column.ColumnName = StringLookup.Lookup(-1721620142);
            parameterTable.Columns.Add(column);
            column = new DataColumn();
            column.DataType = Type.GetType(StringLookup.Lookup(-1721612212));
            column.ColumnName = StringLookup.Lookup(-1721620122);
            parameterTable.Columns.Add(column);
            column = new DataColumn();
            column.DataType = Type.GetType(StringLookup.Lookup(-1721612212));
            column.ColumnName = StringLookup.Lookup(-1721620340);
            parameterTable.Columns.Add(column);
            column = new DataColumn();
            column.DataType = Type.GetType(StringLookup.Lookup(-1721612279));
            column.ColumnName = StringLookup.Lookup(-1721611008);
            parameterTable.Columns.Add(column);

            // index is used only by the corrector loop below.
            int index;
            if (moduleRam != null)
            {
                // With a RAM image, only the AI4420dl and AI4420dlHART types get a grid row. That
                // row describes the first child node, and its two numeric cells are read from RAM
                // byte offsets 112 and 108.
                if (treeStructure.SelectedNode.Tag.Typ == TYP.AI4420dl || treeStructure.SelectedNode.Tag.Typ == TYP.AI4420dlHART)
                {
                    DataRow row = parameterTable.NewRow();
                    row[StringLookup.Lookup(-1721620200)] = Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(treeStructure.SelectedNode.Nodes[0].Tag, MODDEJCELOUZNACKUPROMENNYCH.DELKA_POLE, treeStructure.Nodes[0], false);
                    // The displayed input number is Vstup plus one; for example, Vstup 0 shows as
                    // 1.
                    row[StringLookup.Lookup(-1721620130)] = ((ANALOGDATA)treeStructure.SelectedNode.Nodes[0].Tag).Vstup + 1;
                    row[StringLookup.Lookup(-1721620142)] = Telves.Comms.Core.DataFabric.PARAM.DejNazev(treeStructure.SelectedNode.Nodes[0].Tag);
                    row[StringLookup.Lookup(-1721620122)] = Telves.Comms.Core.DataFabric.PARAM.HonzaFloatToFloat(moduleRam, 112);
                    row[StringLookup.Lookup(-1721620340)] = Telves.Comms.Core.DataFabric.PARAM.HonzaFloatToFloat(moduleRam, 108);
                    row[StringLookup.Lookup(-1721611008)] = treeStructure.SelectedNode.Nodes[0].Tag;
                    parameterTable.Rows.Add(row);
                }

                // The counter is the UInt32 at RAM bytes 4 to 7. It is shown as read when
                // Umi_a_ma_CidloLite returns true, and otherwise passed through ProhodLong first.
                if (Telves.Comms.Core.DataFabric.PARAM.Umi_a_ma_CidloLite(treeStructure.KonstParametry))
                {
                    CounterBox.Text = BitConverter.ToUInt32(moduleRam, 4).ToString();
                    
                }
                else
                {
                    CounterBox.Text = Telves.Comms.Core.DataFabric.PARAM.ProhodLong(BitConverter.ToUInt32(moduleRam, 4)).ToString();
                }
                // Version and date each take two bytes (0 and 1, then 2 and 3), joined by a
                // looked-up separator. The second byte uses a looked-up format string.
                VersionBox.Text = moduleRam[0].ToString() + StringLookup.Lookup(-1721610839) + moduleRam[1].ToString(StringLookup.Lookup(-1721620327));
                DateBox.Text = moduleRam[2].ToString() + StringLookup.Lookup(-1721610839) + moduleRam[3].ToString(StringLookup.Lookup(-1721620327));
                // The identifier joins RAM bytes 8, 9, 12 and 13, each with the same format, with
                // a separator between the two pairs. Bytes 10 and 11 are not shown.
                IdentifierBox.Text = moduleRam[8].ToString(StringLookup.Lookup(-1721627634)) + moduleRam[9].ToString(StringLookup.Lookup(-1721627634)) + StringLookup.Lookup(-1721610411) + moduleRam[12].ToString(StringLookup.Lookup(-1721627634)) + moduleRam[13].ToString(StringLookup.Lookup(-1721627634));
                // Module types not listed here leave the status boxes unchanged.
                switch (treeStructure.SelectedNode.Tag.Typ)
                {
                    case TYP.AI4420dl:
                    case TYP.AI4420dlHART:
                        // For these types the status value is the single byte at offset 123. The
                        // bit texts come from 16 bits at word 82, which is byte 164.
                        StatusValueBox.Text = moduleRam[123].ToString();
                        StatusTextBox.Text = DescribeStatusBits(16, 82, KONST.TXTPoleSStatusEDT);
                        break;
                    case TYP.AI4PT:
                        StatusValueBox.Text = moduleRam[123].ToString();
                        StatusTextBox.Text = DescribeStatusBits(16, 82, KONST.TXTPoleSStatusPT4W);
                        break;
                    case TYP.PU_IMP:
                    case TYP.OPTO_2BASIC:
                    case TYP.PC_20mA:
                        // The value is a 16-bit field at byte 384. The bit texts come from word
                        // 198, which is byte 396.
                        StatusValueBox.Text = Telves.Comms.Core.DataFabric.PARAM.ProhodShort(moduleRam, 384).ToString();
                        StatusTextBox.Text = DescribeStatusBits(16, 198, KONST.TXTPoleSStatusEncoderHF);
                        break;
                    case TYP.GAMA_PLUS:
                    case TYP.GAMA_PLUS_DG:
                    case TYP.GAMA_PLUS_EM:
                    case TYP.GAMA_PLUS_DPM:
                        // The bit texts use 64 bits at word 382. DescribeStatusBits reads bytes
                        // 768 to 771 as the low 32 bits and bytes 764 to 767 as the high 32 bits.
                        StatusValueBox.Text = Telves.Comms.Core.DataFabric.PARAM.ProhodShort(moduleRam, 752).ToString();
                        StatusTextBox.Text = DescribeStatusBits(64, 382, KONST.TXTPoleSStatusEncoderHF);
                        break;
                }
            }
            else
            {
                // Without a RAM image, rows are built only for corrector devices, from child nodes
                // whose tags pass the JeTridaZdedena check.
                if (mainWindow.IsCorrectorDevice((ZARIZENIDATA)treeStructure.SelectedNode.Tag))
                {
                    for (index = 0; index < (treeStructure.SelectedNode.Nodes.Count); index++)
                    {
                        // A child with Vstup 3 gets its two numeric cells from the device's
                        // FlashBaromTlak Digit and Offset.
                        if (Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(treeStructure.SelectedNode.Nodes[index].Tag.GetType(), StringLookup.Lookup(-1721612812)) && (((ANALOGDATA)treeStructure.SelectedNode.Nodes[index].Tag).Vstup == 3))
                        {
                            TreeNodeStructure node = treeStructure.SelectedNode.Nodes[index];

                            DataRow row = parameterTable.NewRow();
                            row[StringLookup.Lookup(-1721620200)] = Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(node.Tag, MODDEJCELOUZNACKUPROMENNYCH.DELKA_POLE, treeStructure.Nodes[0], false);
                            row[StringLookup.Lookup(-1721620130)] = ((ANALOGDATA)node.Tag).Vstup + 1;
                            row[StringLookup.Lookup(-1721620142)] = Telves.Comms.Core.DataFabric.PARAM.DejNazev(node.Tag);
                            row[StringLookup.Lookup(-1721620122)] = ((ZARIZENIDATA)treeStructure.SelectedNode.Tag).FlashBaromTlak.Digit;
                            row[StringLookup.Lookup(-1721620340)] = ((ZARIZENIDATA)treeStructure.SelectedNode.Tag).FlashBaromTlak.Offset;
                            row[StringLookup.Lookup(-1721611008)] = node.Tag;
                            parameterTable.Rows.Add(row);
                        }
                        // A child with Vstup 7 is added only on ELCOR3 devices, with cells from
                        // FlashTeplotaLiteELCOR3. One child can match at most one of the two
                        // tests, because Vstup cannot be both 3 and 7.
                        if (Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(treeStructure.SelectedNode.Nodes[index].Tag.GetType(), StringLookup.Lookup(-1721612812)) &&
                            ((ANALOGDATA)treeStructure.SelectedNode.Nodes[index].Tag).Vstup == 7 && treeStructure.SelectedNode.Tag.Typ == TYP.ELCOR3)
                        {
                            TreeNodeStructure node = treeStructure.SelectedNode.Nodes[index];

                            DataRow row = parameterTable.NewRow();
                            row[StringLookup.Lookup(-1721620200)] = Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(node.Tag, MODDEJCELOUZNACKUPROMENNYCH.DELKA_POLE, treeStructure.Nodes[0], false);
                            row[StringLookup.Lookup(-1721620130)] = ((ANALOGDATA)node.Tag).Vstup + 1;
                            row[StringLookup.Lookup(-1721620142)] = Telves.Comms.Core.DataFabric.PARAM.DejNazev(node.Tag);
                            row[StringLookup.Lookup(-1721620122)] = ((ZARIZENIDATA)treeStructure.SelectedNode.Tag).FlashTeplotaLiteELCOR3.DigitDostaveni;
                            row[StringLookup.Lookup(-1721620340)] = ((ZARIZENIDATA)treeStructure.SelectedNode.Tag).FlashTeplotaLiteELCOR3.OfsetDostaveni;
                            row[StringLookup.Lookup(-1721611008)] = node.Tag;
                            parameterTable.Rows.Add(row);
                        }
                    }
                }
            }
            ParameterGrid.ItemsSource = new DataView(parameterTable);
            // Selecting the first row gives RunSelectedCommands a valid index whenever the table
            // has rows.
            ParameterGrid.SelectedIndex = 0;
            // The status panel is shown only for modules that are neither correctors nor AI4420dl
            // or AI4420dlHART. AI4420 modules still fill the status boxes, but the panel stays
            // hidden.
            if ((!mainWindow.IsCorrectorDevice((ZARIZENIDATA)treeStructure.SelectedNode.Tag))&& (treeStructure.SelectedNode.Tag.Typ != TYP.AI4420dl) && (treeStructure.SelectedNode.Tag.Typ != TYP.AI4420dlHART))
                StatusPanel.Visibility = Visibility.Visible; else StatusPanel.Visibility = Visibility.Hidden;
        }
        //**********************************************************************
        private string DescribeStatusBits(int bitCount, int wordAddress, string[] texts)
        {
            // wordAddress counts 16-bit words, so every byte offset below is 2 × wordAddress.
            // texts must have at least bitCount entries, because every bit index is used to look
            // up its text.
            int bit;
            string result = string.Empty;
            uint lowBits = 0, highBits = 0;

            // More than 32 bits are read as two 32-bit values. The high half sits at the lower
            // address (+0) and the low half at +4. Each half is passed through ProhodLong.
            if (bitCount > 32)
            {
                lowBits = Telves.Comms.Core.DataFabric.PARAM.ProhodLong(BitConverter.ToUInt32(moduleRam, 2 * wordAddress + 4));
                highBits = Telves.Comms.Core.DataFabric.PARAM.ProhodLong(BitConverter.ToUInt32(moduleRam, 2 * wordAddress + 0));
            }
            else if (bitCount > 16)
            {
                lowBits = Telves.Comms.Core.DataFabric.PARAM.ProhodLong(BitConverter.ToUInt32(moduleRam, 2 * wordAddress + 0));
            }
            else
            {
                // Up to 16 bits come from one UInt16, passed through ProhodShort.
                lowBits = Telves.Comms.Core.DataFabric.PARAM.ProhodShort(BitConverter.ToUInt16(moduleRam, 2 * wordAddress));
            }

            // Bits 0 to 31 are tested against lowBits. An empty text entry suppresses its bit even
            // when the bit is set. Each text is fetched from resources and followed by the
            // looked-up line break.
            for (bit = 0; bit < 32 && bit < bitCount; bit++)
            {
                if ((lowBits & ((uint)1 << bit)) > 0 && texts[bit].Length > 0)
                {
                    result += Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString(texts[bit]) + StringLookup.Lookup(-1721627379);
                }
            }

            // Runs only when bitCount exceeds 32. It tests bit n against bit (n − 32) of highBits;
            // for example, bit 40 is bit 8 of the high half.
            for (bit = 32; bit < bitCount; bit++)
            {
                if ((highBits & ((uint)1 << (bit - 32))) > 0 && texts[bit].Length > 0)
                {
                    result += Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString(texts[bit]) + StringLookup.Lookup(-1721627379);
                }
            }
            // When no set bit has a text, a fixed no-status text is returned in place of an empty
            // string.
            if (result.Length == 0) result = ItemStyles.NoStatusText;
            return result;
        }
        //**********************************************************************

        private void OnRefreshButtonClick(object sender, RoutedEventArgs e)
        {
            RunSelectedCommands(sender);
        }

        //**********************************************************************
        private void FillReport()
        {
            // The report is rebuilt from empty, so each section's "text already present" test
            // reflects only what this call has written.
            ReportTextBox.Clear();
            ZARIZENIDATA device = (ZARIZENIDATA)treeStructure.SelectedNode.Tag;
            string newLine = StringLookup.Lookup(-1721627379);

            if (device.RamModulu != null && device.RamModulu.Length != 0)
            {
                // The RAM dump uses Length / 2 words, so an odd final byte is not shown (a 5-byte
                // image gives 2 words). Rows are labelled by row × 8 cast to ushort.
                AppendHexDump(device.RamModulu, device.RamModulu.Length / 2, StringLookup.Lookup(-1721620334), row => (ushort)(row * 8));
            }

            // All flash sections below appear only when the device type passes the JeTridaZdedena
            // check.
            if (Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(device.GetType(), StringLookup.Lookup(-1721624449)))
            {
                // The (object) cast makes != null a reference comparison, bypassing any ==
                // operator the type may define.
                if ((object)device.AnalogEepromTlak != null && device.AnalogEepromTlak.Data != null && device.AnalogEepromTlak.Data.Length != 0)
                {
                    // Row labels are row × 16 cast to byte, so they wrap after 15 rows: row 16 is
                    // labelled 0.
                    AppendDumpSection(StringLookup.Lookup(-1721620275), device.AnalogEepromTlak.Data, row => (byte)(row * 16));
                }
                if ((object)device.AnalogFlashTeplota != null && device.AnalogFlashTeplota.Data != null && device.AnalogFlashTeplota.Data.Length != 0)
                {
                    AppendDumpSection(StringLookup.Lookup(-1721620234), device.AnalogFlashTeplota.Data, row => (byte)(row * 16));
                }
                if (device.FlashTeplotaLiteELCOR3 != null && device.FlashTeplotaLiteELCOR3.Data != null && device.FlashTeplotaLiteELCOR3.Data.Length != 0)
                {
                    // This section alone is labelled by word offset (row*8), as the RAM dump is.
                    AppendDumpSection(StringLookup.Lookup(-1721620234), device.FlashTeplotaLiteELCOR3.Data, row => (byte)(row * 8));
                    // After the lite temperature dump, one formatted line reports CRC_OK,
                    // SignFactory_OK and SignService_OK, each as a localised text from
                    // DescribeCheck.
                    ReportTextBox.AppendText(StringLookup.Lookup(-1721612880) + string.Format(Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString(StringLookup.Lookup(-1721620437)), DescribeCheck(device.FlashTeplotaLiteELCOR3.CRC_OK), DescribeCheck(device.FlashTeplotaLiteELCOR3.SignFactory_OK), DescribeCheck(device.FlashTeplotaLiteELCOR3.SignService_OK)) + newLine);
                }
                if ((object)device.AnalogEepromTlakTeplota != null && ((ANALOGEEPROMTLAK)device.AnalogEepromTlakTeplota).Data != null && ((ANALOGEEPROMTLAK)device.AnalogEepromTlakTeplota).Data.Length != 0)
                {
                    // This section's label stays an int, so it does not wrap at 256 like the
                    // byte-cast labels.
                    AppendDumpSection(StringLookup.Lookup(-1721620406), ((ANALOGEEPROMTLAK)device.AnalogEepromTlakTeplota).Data, row => row * 16);
                }
                if (device.FlashBaromTlak != null && device.FlashBaromTlak.Data != null && device.FlashBaromTlak.Data.Length != 0)
                {
                    AppendDumpSection(StringLookup.Lookup(-1721619572), device.FlashBaromTlak.Data, row => (byte)(row * 16));
                }
                if ((object)device.AnalogFlashProud1 != null && device.AnalogFlashProud1.Data != null && device.AnalogFlashProud1.Data.Length != 0)
                {
                    AppendDumpSection(StringLookup.Lookup(-1721619549), device.AnalogFlashProud1.Data, row => (byte)(row * 16));
                }
                if ((object)device.AnalogFlashProud2 != null && device.AnalogFlashProud2.Data != null && device.AnalogFlashProud2.Data.Length != 0)
                {
                    AppendDumpSection(StringLookup.Lookup(-1721619494), device.AnalogFlashProud2.Data, row => (byte)(row * 16));
                }
                // Each correction counter is shown only when its VlastnostiParametru flag is set
                // and its Data, read through FLASHKOREKCEPLYNOMERU, is non-empty.
                if (treeStructure.VlastnostiParametru.JeKorekcniCitacModulu1 && (object)device.FlashKorekcniCitac1 != null && ((FLASHKOREKCEPLYNOMERU)(object)device.FlashKorekcniCitac1).Data != null && ((FLASHKOREKCEPLYNOMERU)(object)device.FlashKorekcniCitac1).Data.Length != 0)
                {
                    // Module 1 passes true, so its table header prints the type as a number.
                    // Module 2 passes false, so its type prints as the enum value.
                    AppendCorrectionSection(device.FlashKorekcniCitac1, StringLookup.Lookup(-1721619471), true);
                }
                if (treeStructure.VlastnostiParametru.JeKorekcniCitacModulu2 && (object)device.FlashKorekcniCitac2 != null && ((FLASHKOREKCEPLYNOMERU)(object)device.FlashKorekcniCitac2).Data != null && ((FLASHKOREKCEPLYNOMERU)(object)device.FlashKorekcniCitac2).Data.Length != 0)
                {
                    AppendCorrectionSection(device.FlashKorekcniCitac2, StringLookup.Lookup(-1721619952), false);
                }
            }

            // POCITADLO modules always get the short correction form for counter 1, whatever
            // HasExtendedCorrectionTable returns.
            if (treeStructure.SelectedNode.Tag.Typ == TYP.POCITADLO)
            {
                if (ReportTextBox.Text.Length > 0) ReportTextBox.AppendText(newLine);
                AppendCorrectionInfo((FLASHKOREKCEPLYNOMERU_1)(object)device.FlashKorekcniCitac1, false);
            }

            if ((treeStructure.SelectedNode.Tag.Typ == TYP.OPTO_2BASIC || treeStructure.SelectedNode.Tag.Typ == TYP.GAMA_PLUS) && device.RamEncoderGWF != null && device.RamEncoderGWF.Length != 0)
            {
                // The decoder fills lines through ref. AppendLines reads lines.Count, so it relies
                // on the decoder having assigned the list.
                List<string> lines = null;
                // Decodes RamEncoderGWF. It is passed the feature check for flag 22, whether the
                // root device is an ELCOR3, and whether the device's own type is ENCODER_GWF.
                Telves.Comms.Core.DataFabric.PARAM.DejDigit_Decoder_GWF(Telves.Comms.Core.DataFabric.PARAM.Umi_Vlastnost(treeStructure.KonstParametry, 22), device.RamEncoderGWF, ref lines, Telves.Comms.Core.DataFabric.PARAM.Umi_ELCOR3(treeStructure.Nodes[0].Tag.Typ), ((OBJEKTDATA)device).Typ == TYP.ENCODER_GWF);
                AppendLines(StringLookup.Lookup(-1721619894), lines);
            }

            if (treeStructure.SelectedNode.Tag.Typ == TYP.PC_20mA && device.RamModulu != null && device.RamModulu.Length != 0)
            {
                List<string> lines = null;
                // Same decoding pattern as the GWF section, applied to the module RAM of PC_20mA
                // modules.
                Telves.Comms.Core.DataFabric.PARAM.DejDigit_Decoder_SCR(Telves.Comms.Core.DataFabric.PARAM.Umi_Vlastnost(treeStructure.KonstParametry, 22), device.RamModulu, ref lines, Telves.Comms.Core.DataFabric.PARAM.Umi_ELCOR3(treeStructure.Nodes[0].Tag.Typ), treeStructure.SelectedNode.Tag.Typ == TYP.PC_20mA);
                AppendLines(StringLookup.Lookup(-1721619865), lines);
            }

            if (device.VerzeFW_Klavesnice != null && device.VerzeFW_Klavesnice.Length != 0)
            {
                if (ReportTextBox.Text.Length > 0) ReportTextBox.AppendText(newLine);
                // The version text puts each byte pair in reverse order (1, 0, then 3, 2) and adds
                // the UInt16 at bytes 4 and 5. The array therefore needs at least 6 bytes.
                ReportTextBox.AppendText(string.Format(Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString(StringLookup.Lookup(-1721621118)), device.VerzeFW_Klavesnice[1], device.VerzeFW_Klavesnice[0], device.VerzeFW_Klavesnice[3], device.VerzeFW_Klavesnice[2], BitConverter.ToUInt16(device.VerzeFW_Klavesnice, 4)));
            }

            if (device.KonfiguraceModulu != null && device.KonfiguraceModulu.Length != 0)
            {
                if (ReportTextBox.Text.Length > 0) ReportTextBox.AppendText(newLine);
                ReportTextBox.AppendText(Telves.Comms.Core.DataFabric.PARAM.DejStringKonfiguraceModulu(device.KonfiguraceModulu, treeStructure.Nodes[0].Tag.Typ));
            }
        }
        //**********************************************************************
        private void AppendDumpSection(string title, byte[] data, Func<int, object> rowAddress)
        {
            // Adds a separator only when earlier sections wrote text, so the report never starts
            // with a blank line.
            if (ReportTextBox.Text.Length > 0) ReportTextBox.AppendText(StringLookup.Lookup(-1721627379));
            ReportTextBox.AppendText(title);
            // (Length + 1) / 2 rounds up, so an odd final byte is kept as a half word; for
            // example, 5 bytes give 3 words.
            AppendHexDump(data, (data.Length + 1) / 2, StringLookup.Lookup(-1721620249), rowAddress);
        }
        //**********************************************************************
        private void AppendHexDump(byte[] data, int wordCount, string rowFormat, Func<int, object> rowAddress)
        {
            // Prints 8 words per row, and (wordCount − 1) / 8 + 1 rows. For 3 words that is one
            // row; for 17 words it is three rows.
            for (int row = 0; row <= (wordCount - 1) / 8; row++)
            {
                // The row prefix is formatted from rowAddress(row), so each caller chooses the
                // label scale and type.
                ReportTextBox.AppendText(string.Format(rowFormat, rowAddress(row)));
                for (int column = 0; column < 8; column++)
                {
                    int word = row * 8 + column;
                    if (word >= wordCount) break;
                    int position = word * 2;
                    // Only the last half word of odd-length data meets this test. For 5 bytes,
                    // word 2 sits at position 4, and 4 + 1 == 5, so it prints one byte instead of
                    // two.
                    if (position + 1 == data.Length)
                        ReportTextBox.AppendText(string.Format(StringLookup.Lookup(-1721619669), data[position]));
                    else
                        ReportTextBox.AppendText(string.Format(StringLookup.Lookup(-1721620319), data[position], data[position + 1]));
                }
                ReportTextBox.AppendText(StringLookup.Lookup(-1721627379));
            }
        }
        //**********************************************************************
        private void AppendLines(string title, List<string> lines)
        {
            // An empty list writes nothing, not even the title or a separator.
            if (lines.Count > 0)
            {
                if (ReportTextBox.Text.Length > 0) ReportTextBox.AppendText(StringLookup.Lookup(-1721627379));
                ReportTextBox.AppendText(title);
                for (int index = 0; index < lines.Count; index++)
                {
                    ReportTextBox.AppendText(lines[index] + StringLookup.Lookup(-1721627379));
                }
            }
        }
        //**********************************************************************
        private string DescribeCheck(bool ok)
        {
            // Maps a check flag to one of two localised resource texts.
            return ok ? Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString(StringLookup.Lookup(-1721620432)) : Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString(StringLookup.Lookup(-1721625358));
        }
        //**********************************************************************
        private bool HasExtendedCorrectionTable()
        {
            // The extended table is used only when the root device reports more than 23 feature
            // bits and byte 2 of VlastnostiPristroje has its top bit (mask 128) set.
            return ((SYSTEMDATA)treeStructure.Nodes[0].Tag).OwnerTreeStructure.KonstParametry.PocetBituVlastnostiPristroje > 23 && (((SYSTEMDATA)treeStructure.Nodes[0].Tag).OwnerTreeStructure.KonstParametry.VlastnostiPristroje[2] & 128) > 0;
        }
        //**********************************************************************
        private void AppendCorrectionSection(object counter, string title, bool numericTypeInTable)
        {
            if (ReportTextBox.Text.Length > 0) ReportTextBox.AppendText(StringLookup.Lookup(-1721627379));
            // The same flag chooses both the object type whose Data is dumped and the
            // AppendCorrectionInfo overload, so they always match.
            bool extended = HasExtendedCorrectionTable();
            byte[] data;
            if (extended) data = ((FLASHKOREKCEPLYNOMERU_2)counter).Data; else data = ((FLASHKOREKCEPLYNOMERU_1)counter).Data;
            ReportTextBox.AppendText(title);
            // Row labels are row × 16 cast to byte, as in the flash dumps, so they wrap at row 16.
            AppendHexDump(data, (data.Length + 1) / 2, StringLookup.Lookup(-1721620249), row => (byte)(row * 16));
            if (ReportTextBox.Text.Length > 0) ReportTextBox.AppendText(StringLookup.Lookup(-1721627379));
            if (extended) AppendCorrectionInfo((FLASHKOREKCEPLYNOMERU_2)counter); else AppendCorrectionInfo((FLASHKOREKCEPLYNOMERU_1)counter, numericTypeInTable);
        }
        //**********************************************************************
        private void AppendCorrectionInfo(FLASHKOREKCEPLYNOMERU_2 counter)
        {
            // Any TabulkaPlatna value other than 165 prints only the invalid-table text. Only 165
            // lets the header and the table be printed.
            if (counter.TabulkaPlatna != 165)
            {
                ReportTextBox.AppendText(Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString(StringLookup.Lookup(-1721619655)) + StringLookup.Lookup(-1721612880));
            }
            else if (counter.PocetRadkuTabulky > 0)
            {
                // TrimEnd('\0') removes NUL padding from the fixed-length serial and certificate
                // texts. The extended header also carries TypPlynomeru, Digit and KorekceDigit.
                ReportTextBox.AppendText(string.Format(Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString(StringLookup.Lookup(-1721619625)), counter.VyrobniCisloPlynomeruText.TrimEnd('\0'), counter.CisloCertifikatu.TrimEnd('\0'), ((OBJEKTDATA)counter).Typ, counter.TypPlynomeru, counter.Digit, counter.KorekceDigit, counter.QMin, counter.QMax));
                // Prints one q/k line for each of the PocetRadkuTabulky rows in TabKoef.
                for (int index = 0; index < counter.PocetRadkuTabulky; index++)
                {
                    ReportTextBox.AppendText(string.Format(StringLookup.Lookup(-1721619831), counter.TabKoef[index].q, counter.TabKoef[index].k));
                }
            }
            else
            {
                // A valid table with zero rows still prints the header fields, using a different
                // format that has no table.
                ReportTextBox.AppendText(string.Format(Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString(StringLookup.Lookup(-1721619822)), counter.VyrobniCisloPlynomeruText.TrimEnd('\0'), counter.CisloCertifikatu.TrimEnd('\0'), ((OBJEKTDATA)counter).Typ, counter.TypPlynomeru, counter.Digit, counter.KorekceDigit, counter.QMin, counter.QMax));
            }
        }
        //**********************************************************************
        private void AppendCorrectionInfo(FLASHKOREKCEPLYNOMERU_1 counter, bool numericTypeInTable)
        {
            if (counter.TabulkaPlatna != 165)
            {
                ReportTextBox.AppendText(Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString(StringLookup.Lookup(-1721619655)) + StringLookup.Lookup(-1721612880));
            }
            else if (counter.PocetRadkuTabulky > 0)
            {
                // Boxing the type as a byte makes it format as a number; boxing the enum formats
                // it as its name when the value is defined.
                object type = numericTypeInTable ? (object)(byte)((OBJEKTDATA)counter).Typ : ((OBJEKTDATA)counter).Typ;
                ReportTextBox.AppendText(string.Format(Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString(StringLookup.Lookup(-1721619772)), counter.VyrobniCisloPlynomeruText.TrimEnd('\0'), counter.CisloCertifikatu.TrimEnd('\0'), type, counter.QMin, counter.QMax));
                for (int index = 0; index < counter.PocetRadkuTabulky; index++)
                {
                    ReportTextBox.AppendText(string.Format(StringLookup.Lookup(-1721619831), counter.TabKoef[index].q, counter.TabKoef[index].k));
                }
            }
            else
            {
                // The zero-row format always passes the enum value, whatever numericTypeInTable
                // says.
                ReportTextBox.AppendText(string.Format(Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString(StringLookup.Lookup(-1721619714)), counter.VyrobniCisloPlynomeruText.TrimEnd('\0'), counter.CisloCertifikatu.TrimEnd('\0'), ((OBJEKTDATA)counter).Typ, counter.QMin, counter.QMax));
            }
        }

        //**********************************************************************
        internal void UpdateReadButtonState()
        {
            // Only the listed analog module types are affected; for other types the button state
            // is left as it is.
            switch (treeStructure.SelectedNode.Tag.Typ)
            {
                case TYP.AI3:
                case TYP.AI4420dl:
                case TYP.AI4420dlHART:
                case TYP.AI8:
                case TYP.AI8_HART:
                case TYP.AI4PT:
                    // The button is enabled when bit 4 (mask 16) of AkcePriZmene is clear, or when
                    // service mode is on or the session is unlocked. For example, AkcePriZmene 20
                    // gives 20 & 16 = 16, which disables the button unless one of the service
                    // conditions holds.
                    RefreshButton.IsEnabled = (((ZARIZENIDATA)treeStructure.SelectedNode.Tag).AkcePriZmene & 16) <= 0 || mainWindow.IsServiceMode || mainWindow.Session.ServiceUnlocked;
                    break;
            }
        }
    }
}
