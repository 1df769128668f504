/*
 * Reads a device memory range in chunks of up to 1024 bytes and shows it as an addressed hex dump,
 * with a progress label and an estimate of the time left. Choosing a preset in the selector fills
 * the start address and length boxes. In range mode, the length is instead worked out from the
 * start and end addresses. A read sends a setup command, then read requests in a loop, and
 * disconnects at the end. When licensed and the first preset's range is unchanged, the last
 * chunk's bytes are decoded into a name and a serial for the info label. Stop and Save act on the
 * same connection and output box.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Telves.Comms.Core.Drivers;
namespace App
{
    public sealed partial class MemoryDumpWindow : System.Windows.Window
    {
        /// <summary>
        /// Owner window that provides the connection, command sending, message display and licence
        /// checks used throughout.
        /// </summary>
        MainWindow mainWindow;
        /// <summary>
        /// A value of -1 means no percentage has been shown yet, so the next positive percentage
        /// always updates the label.
        /// </summary>
        private int lastPercent = -1;
        /// <summary>
        /// Stays null until the first progress report of a read, which is also when timing starts.
        /// </summary>
        private DateTime? startTime = default(DateTime?);
        /// <summary>
        /// True while a read is running, so a second read does not start on the same connection.
        /// </summary>
        private bool isReading;
        public MemoryDumpWindow(MainWindow mainWindow)
        {
            InitializeComponent();
            this.mainWindow = mainWindow;
            this.mainWindow.ConfigureWindow(this);
            // Set after ConfigureWindow, so this manual size is the one that stays.
            SizeToContent = System.Windows.SizeToContent.Manual;
            this.Height = 600;
            this.Width = 740;
            List<string> commands = new System.Collections.Generic.List<string>
            {
                StringTable.Get(-434672944),
                StringTable.Get(-434672907),
                StringTable.Get(-434672995),
                StringTable.Get(-434673019),
                StringTable.Get(-434672804),
                StringTable.Get(-434672777),
                StringTable.Get(-434672881),
                StringTable.Get(-434672857),
                StringTable.Get(-434672681)
            };
            CommandSelector.ItemsSource = commands;
            // Selecting index 0 raises SelectionChanged, and ResetDisplay then fills the address
            // and length boxes with the first preset.
            CommandSelector.SelectedIndex = 0;
            // The range check box starts unchecked, so only the length entry is active at first.
            RangePanel.IsEnabled = false;
        }
        public void OnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }
        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Because the clock starts on the first call, which comes after the first chunk, the
        /// elapsed time covers only the later chunks.
        /// </summary>
        private void UpdateProgress(uint startAddress, uint totalLength, uint currentAddress)
        {
            // Returning here avoids dividing by zero when the read length is zero.
            if (totalLength == 0)
            {
                return;
            }

            if (!this.startTime.HasValue)
                this.startTime = DateTime.Now;

            uint done = currentAddress - startAddress;
            // Example: start 0x1000, total 2048, current 0x1400 gives done 1024 and percent 50.
            int percent = (int)(done * 100 / totalLength);

            // The label changes only when the whole percentage changes, and percent > 0 keeps the
            // division below from using zero.
            if (percent != lastPercent && percent > 0)
            {
                TimeSpan elapsed = DateTime.Now - this.startTime.Value;
                // Seconds per percent times the percentages left gives a linear estimate; 20 s
                // elapsed at 50 % gives 50 s remaining.
                double secondsPerPercent = elapsed.TotalSeconds / percent;
                int remainingPercent = 100 - percent;
                int remainingSeconds = (int)(secondsPerPercent * remainingPercent);
                string remainingText = FormatRemaining(remainingSeconds);
                this.ProgressLabel.Content = string.Format(StringTable.Get(-434672645), percent, remainingText);
                this.lastPercent = percent;
            }
        }
        /// <summary>
        /// Picks an hours, minutes or seconds layout; e.g. 3725 s gives 1, 2, 5 in the hours
        /// format. Hours come from TotalHours, so spans over a day still show their full hour
        /// count.
        /// </summary>
        private string FormatRemaining(int seconds)
        {
            TimeSpan span = new System.TimeSpan(0, 0, seconds);

            string formatted;
            if (span.TotalHours >= 1)
            {
                formatted = string.Format(StringTable.Get(-434672672), (int)span.TotalHours, span.Minutes, span.Seconds);
            }
            else if (span.TotalMinutes >= 1)
            {
                formatted = string.Format(StringTable.Get(-434672756), span.Minutes, span.Seconds);
            }
            else
            {
                formatted = string.Format(StringTable.Get(-434672714), span.Seconds);
            }

            return formatted;
        }
        private async void ProcessAsync(object sender)
        {
            // Only the Read button, or the key handler passing that button, starts a read.
            if (sender != this.ReadButton)
            {
                return;
            }

            if (this.isReading)
            {
                return;
            }

            this.ProgressLabel.Content = StringTable.Get(-434673064);
            this.isReading = true;

            try
            {
                // Progress state is reset before each read so timing and percentage start fresh.
                this.startTime = new DateTime?();
                this.OutputBox.Clear();
                this.OutputBox.Focus();
                this.lastPercent = -1;
                uint address = ReadStartAddress();
                uint remaining = ReadLength();
                uint startAddress = address;
                uint totalLength = remaining;
                string data = string.Empty;
                // This setup command goes out once before any chunk is read, and its result is
                // applied through the owner window.
                structReadData setupResult = await mainWindow.ExecuteCommandAsync(ElgasII.COMMAND.H401, ElgasII.SUB_COMMAND.Set_data_memory_address, null);
                mainWindow.ApplyReadData(setupResult);
                // Example: length 0x0A00 (2560) is read as 1024, 1024 and 512 bytes. The address
                // and remaining count move by the number of bytes actually returned.
                while (remaining != 0)
                {
                    object[] args = new object[] { BuildReadRequest(address, (ushort)Math.Min(1024, remaining)) };
                    structReadData readResult = await mainWindow.SendCommandAsync(ElgasII.COMMAND.H41, ElgasII.SUB_COMMAND.Read_EEPROM_FRAM, args[0]);
                    byte[] bytes = (byte[])readResult.dataObject;
                    // BitConverter gives "AA-BB-CC"; replacing dashes with spaces gives the
                    // space-separated form that FormatHexDump splits. Each pass overwrites data,
                    // so after the loop it holds only the last chunk.
                    data = BitConverter.ToString((Enumerable.ToArray(bytes))).Replace('-', ' ');
                    this.OutputBox.AppendText(FormatHexDump(data, address, true) + Environment.NewLine);
                    // Moves the caret to the end of the text that was just appended.
                    this.OutputBox.CaretIndex = this.OutputBox.Text.Length;
                    address += (uint)bytes.Length;
                    remaining -= (uint)bytes.Length;
                    this.UpdateProgress(startAddress, totalLength, address);
                }

                mainWindow.Disconnect();

                if (CommandSelector.SelectedIndex > 0)
                {
                    mainWindow.ShowMessage(StringTable.Get(-434673039));
                }

                if (mainWindow.CheckLicenseFeature(DisplayMode.FeatureFlag.programming_mode))
                {
                    // Decoding runs only if both boxes still hold exactly the strings that
                    // ResetDisplay writes for preset 0.
                    if (StartAddressBox.Text == StringTable.Get(-434673053) && LengthBox.Text == StringTable.Get(-434673133))
                    {
                        // In data each byte takes three characters, so skipping 12 characters
                        // skips 4 bytes, and removing the last 60 drops 20 bytes; what remains is
                        // shown as the serial in hex.
                        string serial = data.Substring(12, data.Length - 12);
                        serial = serial.Remove(serial.Length - 60);
                        // Skipping 60 characters skips 20 bytes, and removing the last 40 drops
                        // about 13 bytes. The separators are then stripped, the hex is turned into
                        // characters, and the first 6 are kept.
                        string name = data.Substring(60, data.Length - 60);
                        name = name.Remove(name.Length - 40);
                        name = name.Replace(StringTable.Get(-434671531), string.Empty);
                        name = this.HexToString(name);
                        name = name.Substring(0, 6);
                        this.InfoLabel.Content = StringTable.Get(-434673138) + name + StringTable.Get(-434670637);
                        this.InfoLabel.Content += StringTable.Get(-434673091) + serial;
                    }
                }

            }
            catch (Exception ex)
            {
                // On any failure the progress text is cleared, the error goes to the owner window,
                // and the connection is closed.
                this.ProgressLabel.Content = string.Empty;
                mainWindow.HandleCommError(ex, true);
                mainWindow.Disconnect();
            }
            finally
            {
                this.isReading = false;
            }
        }

        private String HexToString(String hex)
        {
            // Splits the hex text with the table-supplied pattern, parses each part as a base-16
            // byte and turns each byte into one character.
            return string.Join(string.Empty, Regex.Split(hex, StringTable.Get(-434672736)).Select(part => Convert.ToByte(part, 16)).Select(value => (char)value));
        }
        private void OnReadClick(object sender, RoutedEventArgs e)
        {
            ProcessAsync(sender);
        }
        private void OnWindowKeyDown(object sender, KeyEventArgs e)
        {
            // Any key pressed while Return is held starts a read. ReadButton is passed as the
            // sender so that ProcessAsync accepts it.
            if (Keyboard.IsKeyDown(Key.Return))
            {
                OnReadClick(ReadButton, null);
            }
        }
        internal byte[] BuildReadRequest(uint address, ushort length)
        {
            // Request layout: address in bytes 0-3 and length in bytes 4-5, in the machine's byte
            // order. On little-endian hardware, address 0x1000 with length 0x400 gives 00 10 00 00
            // 00 04.
            byte[] request = new byte[6]; byte[] lengthBytes, addressBytes;
            lengthBytes = BitConverter.GetBytes(length);
            System.Buffer.BlockCopy(lengthBytes, 0, request, 4, lengthBytes.Length);
            addressBytes = BitConverter.GetBytes(address);
            System.Buffer.BlockCopy(addressBytes, 0, request, 0, addressBytes.Length);
            return request;
        }
        internal uint ReadStartAddress()
        {
            string hexText = string.Empty;
            // Only text containing the table prefix is parsed; its first two characters are
            // dropped and the rest is read as hex. Parsing goes through long and is then cast to
            // uint.
            if (this.StartAddressBox.Text.Contains(StringTable.Get(-434672555)))
            {
                hexText = this.StartAddressBox.Text.Substring(2, this.StartAddressBox.Text.Length - 2);
            }

            return (uint)long.Parse(hexText, NumberStyles.HexNumber);
        }
        internal uint ReadLength()
        {
            string hexText = string.Empty;
            // Uses the same prefix that RecalculateLength writes, so a length computed in range
            // mode can be read back here.
            if (this.LengthBox.Text.Contains(StringTable.Get(-434672555)))
            {
                hexText = this.LengthBox.Text.Substring(2, this.LengthBox.Text.Length - 2);
            }

            uint value = (uint)
            long.Parse(hexText, NumberStyles.HexNumber);

            return value;
        }
        internal string FormatHexDump(string data, uint address, bool withAddress)
        {
            string[] bytes = data.Trim().Split(' ');

            StringBuilder builder = new StringBuilder();
            int count = 0;
            int line = 0;

            for (int index = 0; index < bytes.Length; index++)
            {
                if (withAddress)
                {
                    if (index == 0)
                    {
                        // The formatted address is split into two groups of four characters with a
                        // separator between them, so the format must give at least 8 characters.
                        string addressText = address.ToString(StringTable.Get(-434672574));
                        string addressLabel = addressText.Substring(0, 4) + StringTable.Get(-434671531) + addressText.Substring(4, 4);
                        builder.Append(addressLabel + StringTable.Get(-434672517));
                    }
                }
                count = index + 1;
                builder.Append(bytes[index] + StringTable.Get(-434671531));
                // Every 8 bytes an extra group separator is added, splitting each 16-byte line
                // into two halves.
                if (count % 8 == 0 && count != 0)
                {
                    builder.Append(StringTable.Get(-434672522));
                }
                // A new line starts after every 16 bytes only if more bytes follow. Example: 20
                // bytes at 0x1000 give a second line labelled 0x1010 holding 4 bytes.
                if (count % 16 == 0 && count != 0 && index + 1 < bytes.Length)
                {
                    builder.Append('\n');
                    if (withAddress)
                    {
                        ++line;
                        string lineAddressText = (address + line * 16).ToString(StringTable.Get(-434672574));
                        string lineAddressLabel = lineAddressText.Substring(0, 4) + StringTable.Get(-434671531) + lineAddressText.Substring(4, 4);
                        builder.Append(lineAddressLabel + StringTable.Get(-434672517));
                    }
                }
            }
            return builder.ToString();
        }
        private void OnSaveClick(object sender, RoutedEventArgs e)
        {
            // An empty dump is not saved; a message is shown instead.
            if (this.OutputBox.Text != string.Empty)
            {
                var dialog = new Microsoft.Win32.SaveFileDialog();
                dialog.FileName = StringTable.Get(-434672529);
                dialog.ValidateNames = true;
                dialog.Filter = StringTable.Get(-434672621);
                // The initial folder comes from the helper, and the chosen folder is remembered
                // only after the user confirms.
                DialogDirectoryCache.SetInitialDirectory(DialogDirectoryCache.DialogKind.Install_System, dialog, mainWindow.GetUnitLabel(DialogDirectoryCache.DialogKind.Install_System));

                if (dialog.ShowDialog().GetValueOrDefault())
                {
                    DialogDirectoryCache.RememberDirectory(DialogDirectoryCache.DialogKind.Install_System, dialog);

                    // Writes the whole output box exactly as displayed, address labels included.
                    File.WriteAllText(dialog.FileName, this.OutputBox.Text);

                    mainWindow.ShowFileMessage(dialog.FileName, StringTable.Get(-434672577));

                }
            }
            else
            {
                this.mainWindow.ShowMessage(StringTable.Get(-434672602));
            }

        }
        private void SetRange(string address, string length)
        {
            this.StartAddressBox.Text = address;
            this.LengthBox.Text = length;
        }
        private void OnCommandSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ResetDisplay();
        }
        internal void ResetDisplay()
        {
            this.InfoLabel.Content = string.Empty;
            this.ProgressLabel.Content = string.Empty;
            // Each index fills a fixed start and length pair, and some presets share a length.
            // Indexes outside 0-8 leave the boxes unchanged.
            switch (CommandSelector.SelectedIndex)
            {
                case 0:
                    SetRange(StringTable.Get(-434673053), StringTable.Get(-434673133));
                    break;
                case 1:
                    SetRange(StringTable.Get(-434672397), StringTable.Get(-434672403));
                    break;
                case 2:
                    SetRange(StringTable.Get(-434672484), StringTable.Get(-434672498));
                    break;
                case 3:
                    SetRange(StringTable.Get(-434672456), StringTable.Get(-434672472));
                    break;
                case 4:
                    SetRange(StringTable.Get(-434672293), StringTable.Get(-434672309));
                    break;
                case 5:
                    SetRange(StringTable.Get(-434672262), StringTable.Get(-434672472));
                    break;
                case 6:
                    SetRange(StringTable.Get(-434672278), StringTable.Get(-434672309));
                    break;
                case 7:
                    SetRange(StringTable.Get(-434672358), StringTable.Get(-434672373));
                    break;
                case 8:
                    SetRange(StringTable.Get(-434672380), StringTable.Get(-434672331));
                    break;
            }
        }
        private void OnEndAddressChanged(object sender, TextChangedEventArgs e)
        {
            RecalculateLength();
        }
        /// <summary>
        /// Runs when the end address changes and when range mode is switched on, but not when the
        /// start address changes.
        /// </summary>
        internal void RecalculateLength()
        {
            uint start = 0, end = 0;
            bool valid = false;
            try
            {
                start = Convert.ToUInt32(StartAddressBox.Text, 16);
                end = Convert.ToUInt32(EndAddressBox.Text, 16);
                valid = end >= start;
                if (valid)
                {
                    // Example: start 1000, end 1400 gives 0x400. The result is written with the
                    // prefix that ReadLength expects.
                    uint length = end - start;
                    LengthBox.Text = StringTable.Get(-434672555) + length.ToString(StringTable.Get(-434672346));
                }
                else
                {
                    // An end below the start writes one fixed text, and a parse failure writes
                    // another. ReadLength cannot parse either as a length.
                    LengthBox.Text = StringTable.Get(-434672162);
                }
            }
            catch (Exception)
            {
                LengthBox.Text = StringTable.Get(-434672147);
            }
        }
        private void OnRangeModeChanged(object sender, RoutedEventArgs e)
        {
            // Both panels are disabled first, and then only the one for the chosen mode is enabled
            // again.
            this.LengthPanel.IsEnabled = false;
            this.RangePanel.IsEnabled = false;
            if(this.RangeModeCheckBox.IsChecked.GetValueOrDefault())
            {
                RecalculateLength();
                this.RangePanel.IsEnabled = true;
            }
            else
            {
                // Leaving range mode restores the preset start and length for the current
                // selection.
                ResetDisplay();
                this.LengthPanel.IsEnabled = true;
            }
        }

        private void OnStopClick(object sender, RoutedEventArgs e)
        {
            // No flag is set for the read loop; stopping depends on the driver break call and on
            // closing the connection.
            this.lastPercent = -1;
            this.mainWindow.DeviceDriver.Break_Operation(null);
            this.mainWindow.Disconnect();
        }

    }
}
