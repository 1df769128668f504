/*
 * Reads a device memory range in chunks of at most 1024 bytes and shows each chunk as an addressed
 * hex dump. The range comes from either a preset or a start/end pair typed by the user. ReadMemory
 * drives the read: it parses the start and length boxes, sends one read request per chunk through
 * the main window, appends the formatted dump and updates a progress and time estimate. For the
 * first preset, with the GPRS modem feature on, it also cuts fields out of the last chunk's hex
 * text. The device is released after the loop or after a failure.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static Telves.Comms.Core.Drivers.ElgasII;

namespace App.Configuration
{
    public sealed partial class MemoryDumpWindow : Window
    {
        #region Attributes

        /// <summary>
        /// Owner window that sends commands to the device, shows log messages and holds the device
        /// lock.
        /// </summary>
        private MainWindow _core;
        /// <summary>
        /// Last percentage shown; -1 before a read so the first percentage above zero is always
        /// shown.
        /// </summary>
        private int _progress = -1;
        /// <summary>
        /// Time of the first progress update in a read; ReadMemory resets it to null so each read
        /// is timed on its own.
        /// </summary>
        private DateTime? _started = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Sets a fixed 740x600 size and fills the selector with nine entries, one for each case in
        /// ApplyPreset. The manual range panel starts disabled, so the preset panel is in use.
        /// </summary>
        public MemoryDumpWindow(MainWindow core) { InitializeComponent(); _core = core; _core.ConfigureDialogWindow(this); this.SizeToContent = SizeToContent.Manual; this.Height = 600; this.Width = 740; List<string> operations = new List<string>() { ResourceStrings.jj(-103263077), ResourceStrings.jj(-103262978), ResourceStrings.jj(-103263034), ResourceStrings.jj(-103263186), ResourceStrings.jj(-103263225), ResourceStrings.jj(-103263108), ResourceStrings.jj(-103263148), ResourceStrings.jj(-103262836), ResourceStrings.jj(-103262820) }; CommandSelector.ItemsSource = operations; CommandSelector.SelectedIndex = 0; RangePanel.IsEnabled = false; }
        #endregion

        #region Methods

        public void OnNoOpExecuted(object sender, ExecutedRoutedEventArgs e) { }

        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e) { Close(); }

        /// <summary>
        /// Shows the share of the range read so far and estimates the time left from the average
        /// seconds per percent. For example, with init 0x1000, size 4096 and last 0x1400, 1024
        /// bytes are read, which is 25%; after 10 s that is 0.4 s per percent, so the 75% left
        /// gives 30 s. The label changes only when the whole percentage changes.
        /// </summary>
        private void UpdateProgress(uint init, uint size, uint last)
        {
            if (size == 0) { return; }
            if(!this._started.HasValue) { this._started = DateTime.Now; }
            uint readedTotal = last - init;
            int percentageWhole = (int)((readedTotal * 100) / size);
            if (percentageWhole != this._progress && percentageWhole > 0)
            {
                TimeSpan readedTime = DateTime.Now - _started.Value;
                double readedPerPercentage = readedTime.TotalSeconds / percentageWhole;
                int missingPercentage = 100 - percentageWhole;
                int missingTime = (int)(readedPerPercentage * missingPercentage);
                string estimatedTime = FormatEstimatedTime(missingTime);
                this.StatusLabel.Content = $"{percentageWhole}% readed. {estimatedTime} missing.";
                this._progress = percentageWhole;
            }
        }

        /// <summary>
        /// Formats seconds for the status label: 3725 gives "1 h 2 min 5 s" and 125 gives "2 min 5
        /// s". TotalHours is used, so times of a day or more still show all the hours.
        /// </summary>
        private String FormatEstimatedTime(int seconds)
        {
            TimeSpan x = TimeSpan.FromSeconds(seconds);
            if (x.TotalHours >= 1) { return string.Format("{0} h {1} min {2} s", (int)x.TotalHours, x.Minutes, x.Seconds); }
            if (x.TotalMinutes >= 1) { return string.Format("{0} min {1} s", x.Minutes, x.Seconds); }
            return string.Format("{0} s", x.Seconds);
        }

        /// <summary>
        /// Declared async void, so every exception has to be caught here; the catch clears the
        /// status, reports the error and releases the device.
        /// </summary>
        private async void ReadMemory(object sender)
        {
            try
            {
                // Enter key presses also arrive with ReadButton as sender, so they pass this
                // check.
                if (sender != this.ReadButton) { return; }
                this.StatusLabel.Content = "Pleae wait...";
                this._progress = -1;
                this._started = null;
                OutputText.Clear();
                this.OutputText.Focus();
                uint position = this.ParseStartInput();
                uint remaining = this.ParseLengthInput();
                uint init = position;
                uint size = remaining;
                string received = string.Empty;
                // Sends MEM_READ_ACTIVE_FIRMWARE once with no payload and shows its reply before
                // any chunk is requested.
                var readData = await _core.ExecuteCommandAsync(COMMAND.MEM_READ_ACTIVE_FIRMWARE, SUB_COMMAND.DEFAULT, null);
                _core.ShowReadData(readData);
                // Each pass asks for min(1024, remaining) bytes and then advances by the number of
                // bytes actually returned. A 2500-byte range is read as 1024, 1024 and 452.
                while (remaining != 0)
                {
                    object[] test = new byte[][] { this.BuildReadCommand(position, (ushort)Math.Min(1024u, remaining)) };
                    readData = await _core.ExecuteCommandAsync(COMMAND.MEM_WRITE_ACTIVE_FIRMWARE, SUB_COMMAND.DEFAULT, test[0]);
                    byte[] data = (byte[])readData.dataObject;
                    // Only the last chunk's hex text stays in received, and the GPRS parsing below
                    // uses it.
                    received = BitConverter.ToString(data).Replace('-', ' ');
                    this.OutputText.AppendText(string.Concat(this.FormatHexDump(received, position, true), Environment.NewLine));
                    this.OutputText.CaretIndex = this.OutputText.Text.Length;
                    position += (uint)data.Length;
                    remaining -= (uint)data.Length;
                    this.UpdateProgress(init, size, position);
                }
                _core.ReleaseDevice();
                if (CommandSelector.SelectedIndex > 0) { _core.ShowLogMessage(ResourceStrings.jj(-103262342)); }
                if (_core.IsFeatureEnabled(ViewModes.FeatureKind.GprsModem))
                {
                    if (this.StartInput.Text == ResourceStrings.jj(-103262392) && this.LengthInput.Text == ResourceStrings.jj(-103262376))
                    {
                        // In received each byte takes three characters (two hex digits and a
                        // space), so 12 characters are 4 bytes, 60 are 20 bytes and 40 are about
                        // 13 bytes. The model text drops the first 4 bytes and the last 20; the
                        // iccid text starts at byte 20 and drops the last 40 characters. Only the
                        // first 6 decoded characters of the iccid are kept.
                        string model = received.Substring(12, received.Length - 12);
                        model = model.Remove(model.Length - (20*3));
                        string iccid = received.Substring((20*3), received.Length - (20*3));
                        iccid = iccid.Remove(iccid.Length - (20*2));
                        iccid = iccid.Replace(ResourceStrings.jj(-103268089), string.Empty);
                        iccid = this.HexToText(iccid);
                        iccid = iccid.Substring(0, 6);
                        this.ResultLabel.Content = string.Concat(ResourceStrings.jj(-103262379), iccid, ResourceStrings.jj(-103268337));
                        ResultLabel.Content += ResourceStrings.jj(-103263066) + model;
                    }
                }
            }
            catch (Exception ex)
            {
                this.StatusLabel.Content = string.Empty;
                _core.HandleNackError(ex, true);
                _core.ReleaseDevice();
            }
        }

        /// <summary>
        /// Splits the text on a pattern and turns each piece, parsed as one base-16 byte, into a
        /// char; for example, the piece "41" gives 'A'.
        /// </summary>
        private string HexToText(string text)
        {
            string[] parts = Regex.Split(text, ResourceStrings.jj(-103262965));
            IEnumerable<char> chars = parts.Select(part => (char)Convert.ToByte(part, 16));
            return string.Join(string.Empty, chars);
        }

        private void OnReadClick(object sender, RoutedEventArgs e) { ReadMemory(sender); }

        /// <summary>
        /// Checks whether Return is down when any key is pressed and then starts a read as if
        /// ReadButton were clicked.
        /// </summary>
        private void OnWindowKeyDown(object sender, KeyEventArgs e)
        {
            bool flag = Keyboard.IsKeyDown(Key.Return);
            if (flag) { this.OnReadClick(this.ReadButton, null); }
        }

        /// <summary>
        /// Builds the 6-byte request: the 4-byte address, then the 2-byte length, in BitConverter's
        /// machine byte order. On a little-endian machine, address 0x12345 with length 1024 gives
        /// 45 23 01 00 00 04.
        /// </summary>
        internal byte[] BuildReadCommand(uint address, ushort length)
        {
            byte[] result = new byte[6];
            {
                byte[] initBytes = BitConverter.GetBytes(address);
                byte[] lastBytes = BitConverter.GetBytes(length);
                Buffer.BlockCopy(initBytes, 0, result, 0, initBytes.Length);
                Buffer.BlockCopy(lastBytes, 0, result, 4, lastBytes.Length);
            }
            return result;
        }

        /// <summary>
        /// Takes off the first two characters only when the text contains the resource marker. The
        /// rest is parsed as hex into a long and then cast to uint.
        /// </summary>
        internal uint ParseStartInput()
        {
            string txtValue = string.Empty;
            if (this.StartInput.Text.Contains(ResourceStrings.jj(-103262946)))
            { txtValue = this.StartInput.Text.Substring(2, this.StartInput.Text.Length - 2); }
            return (uint)long.Parse(txtValue, System.Globalization.NumberStyles.HexNumber);
        }

        internal uint ParseLengthInput()
        {
            string txtValue = string.Empty;
            if (this.LengthInput.Text.Contains(ResourceStrings.jj(-103262946)))
            { txtValue = this.LengthInput.Text.Substring(2, this.LengthInput.Text.Length - 2); }
            return (uint)long.Parse(txtValue, System.Globalization.NumberStyles.HexNumber);
        }

        /// <summary>
        /// Splits on spaces and writes 16 bytes per line, with a wider gap after each group of 8. A
        /// line break is added only if more bytes follow. When flag is set, each line starts with
        /// its address in eight hex digits, split into two halves of four. For example, with pos
        /// 0x100 and 20 bytes, the second line is labelled from 0x110.
        /// </summary>
        internal string FormatHexDump(string text, uint pos, bool flag)
        {
            string[] temp = text.Trim().Split(' ');
            StringBuilder result = new StringBuilder();
            int j = 0; int x = 0;
            for (int i = 0; i < temp.Length; i++)
            {
                if (flag && i == 0)
                {
                    string position = pos.ToString("X8");
                    string hex2 = string.Concat(position.Substring(0, 4), ResourceStrings.jj(-103268089), position.Substring(4, 4));
                    result.Append(string.Concat(hex2, ResourceStrings.jj(-103262880)));
                }
                j = i + 1;
                result.Append(string.Concat(temp[i], ResourceStrings.jj(-103268089)));
                if (j % 8 == 0 && j != 0) { result.Append("  "); }
                if (j % 16 == 0 && j != 0 && i + 1 < temp.Length)
                {
                    result.Append('\n');
                    if (flag)
                    {
                        x++;
                        string position = (pos + (x * 16)).ToString("X8");
                        string hex2 = string.Concat(position.Substring(0, 4), ResourceStrings.jj(-103268089), position.Substring(4, 4));
                        result.Append(string.Concat(hex2, ResourceStrings.jj(-103262880)));
                    }
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Saves the dump text to a file chosen by the user, starting in the owner's data folder.
        /// If the dump is empty, it only logs a message.
        /// </summary>
        private void OnSaveClick(object sender, RoutedEventArgs e)
        {
            string formData = this.OutputText.Text;
            if (formData != string.Empty)
            {
                SaveFileDialog saveFile = new SaveFileDialog();
                saveFile.InitialDirectory = _core.DataFolder;
                saveFile.FileName = "IdentifyHex.txt";
                saveFile.ValidateNames = true;
                saveFile.Filter = "Text files (*.txt)|*.txt";
                if (saveFile.ShowDialog() == true)
                {
                    File.WriteAllText(saveFile.FileName, formData);
                    _core.NotifyExportResult(saveFile.FileName, ResourceStrings.jj(-103261532));
                }
            }
            else { _core.ShowLogMessage(ResourceStrings.jj(-103261555)); }
        }

        private void ApplyRange(string usedStart, string usedLength)
        {
            this.StartInput.Text = usedStart;
            this.LengthInput.Text = usedLength;
        }

        private void OnCommandSelectionChanged(object sender, SelectionChangedEventArgs e) { this.ApplyPreset(); }

        /// <summary>
        /// Clears both result labels and loads the fixed start/length pair for the selected entry.
        /// Entries 3 and 5 share a length, and so do entries 4 and 6.
        /// </summary>
        internal void ApplyPreset()
        {
            this.ResultLabel.Content = string.Empty;
            this.StatusLabel.Content = string.Empty;
            switch (this.CommandSelector.SelectedIndex)
            {
                case 0: this.ApplyRange(ResourceStrings.jj(-103262392), ResourceStrings.jj(-103262376)); break;
                case 1: this.ApplyRange(ResourceStrings.jj(-103261448), ResourceStrings.jj(-103261450)); break;
                case 2: this.ApplyRange(ResourceStrings.jj(-103261497), ResourceStrings.jj(-103261483)); break;
                case 3: this.ApplyRange(ResourceStrings.jj(-103261661), ResourceStrings.jj(-103261645)); break;
                case 4: this.ApplyRange(ResourceStrings.jj(-103261696), ResourceStrings.jj(-103261680)); break;
                case 5: this.ApplyRange(ResourceStrings.jj(-103261599), ResourceStrings.jj(-103261645)); break;
                case 6: this.ApplyRange(ResourceStrings.jj(-103261583), ResourceStrings.jj(-103261680)); break;
                case 7: this.ApplyRange(ResourceStrings.jj(-103261631), ResourceStrings.jj(-103261616)); break;
                case 8: this.ApplyRange(ResourceStrings.jj(-103261265), ResourceStrings.jj(-103261250)); break;
            }
        }

        private void OnEndTextChanged(object sender, TextChangedEventArgs e)
        {
            this.ComputeRangeLength();
        }

        /// <summary>
        /// Convert.ToUInt32 with base 16 accepts an optional 0x prefix. Length is End minus Start,
        /// so the byte at End is not counted: Start 0x1000 and End 0x1400 give a length of 400 in
        /// six digits after the prefix. An End below Start and an unparsable value each set a
        /// different fixed text.
        /// </summary>
        internal void ComputeRangeLength()
        {
            uint init, last;
            bool flag;
            try
            {
                init = Convert.ToUInt32(StartInput.Text, 16);
                last = Convert.ToUInt32(EndInput.Text, 16);
                flag = last >= init;
                if (flag)
                {
                    uint size = last - init;
                    LengthInput.Text = string.Concat(ResourceStrings.jj(-103262946), size.ToString("X6"));
                }
                else { LengthInput.Text = ResourceStrings.jj(-103261307); }
            }
            catch (Exception) { LengthInput.Text = ResourceStrings.jj(-103261194); }
        }

        /// <summary>
        /// Disables both panels first and then enables only the one for the chosen mode. Going back
        /// to preset mode reloads the preset values over any typed range.
        /// </summary>
        private void OnRangeModeChanged(object sender, RoutedEventArgs e)
        {
            bool disableFlag = true;
            this.PresetPanel.IsEnabled = false;
            this.RangePanel.IsEnabled = false;
            if (this.RangeModeBox.IsChecked == (bool?)disableFlag)
            {
                this.ComputeRangeLength();
                this.RangePanel.IsEnabled = true;
            }
            else
            {
                this.ApplyPreset();
                this.PresetPanel.IsEnabled = true;
            }
        }

        /// <summary>
        /// Asks the driver to break the current operation and releases the device.
        /// </summary>
        private void OnStopClick(object sender, RoutedEventArgs e)
        {
            _core.DeviceDriver.Break_Operation(null);
            _core.ReleaseDevice();
        }
        #endregion
    }
}
