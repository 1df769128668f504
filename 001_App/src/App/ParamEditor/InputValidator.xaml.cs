/*
 * Reads one memory record from the device and shows it as a hex dump. BuildRequest packs the typed
 * address and record number into a six-byte request for the controller's device call. The returned
 * bytes become a spaced hex string, which FormatHexDump lays out sixteen to a line. With the
 * switch-info feature licensed and the default pair requested, fixed slices of that string also go
 * to infoLabel. Any failure on the way, including unparsable input, goes to HandleNackError.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;

namespace App.ParamEditor
{
    /// <summary>
    /// Interaction logic for InputValidator.xaml
    /// </summary>
    public sealed partial class InputValidator : Window
    {
        private MainWindow controller;

        #region Constructor

        public InputValidator(MainWindow controller)
        {
            InitializeComponent();
            this.controller = controller;
            this.controller.ConfigureWindowLayout(this);
            base.SizeToContent = SizeToContent.Manual;
            base.Height = 600.0;
            base.Width = 740.0;
            // ReadMemory compares against these exact texts to decide whether to parse switch
            // details.
            this.addressTextBox.Text = ("FFFFFFFF");
            this.recordTextBox.Text = ("FFF1");
        }

        #endregion

        #region Interaction

        public void HelpCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void CloseCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private async void ReadMemory(object sender)
        {
            try
            {
                // Only readButton starts a read, which is why WindowKeyDown passes readButton as
                // sender.
                bool isReadButton = sender == readButton;
                if (isReadButton)
                {
                    outputTextBox.Clear();
                    byte[][] args = new byte[][]
                    {
                        BuildRequest()
                    };
                    structReadData readData = await controller.ExecuteDeviceOperationAsync(COMMAND.READ_RECORD, 0, args);
                    // Each byte becomes two hex digits plus a separating space, so byte n starts
                    // at character 3n; the slicing below relies on this.
                    string hexData = BitConverter.ToString((byte[])readData.dataObject).Replace('-', ' ');
                    outputTextBox.Text = FormatHexDump(hexData, true);
                    bool isLicensed = controller.IsFeatureLicensed(AppConstants.FeatureFlag.SwitchInfo);
                    if (isLicensed)
                    {
                        bool isDefaultRecord = addressTextBox.Text == ("FFFFFFFF") && recordTextBox.Text == ("FFF1");
                        if (isDefaultRecord)
                        {
                            // Character 12 is byte 4, and cutting the last 60 characters drops the
                            // final 20 bytes, leaving the middle bytes as spaced hex.
                            string switchContents = hexData.Substring(12, hexData.Length - 12);
                            switchContents = switchContents.Remove(switchContents.Length - 60);
                            // This slice starts at byte 20. After the spaces go, its digit pairs
                            // become characters and the first six are kept. A record too short for
                            // any slice makes Substring or Remove throw, which the catch reports.
                            string logicalNumber = hexData.Substring(60, hexData.Length - 60);
                            logicalNumber = logicalNumber.Remove(logicalNumber.Length - 40);
                            logicalNumber = logicalNumber.Replace(" ", string.Empty);
                            logicalNumber = HexToAscii(logicalNumber);
                            logicalNumber = logicalNumber.Substring(0, 6);
                            infoLabel.Content = "Логический номер коммутатора: "+ logicalNumber + " \t\t ";
                            Label label = infoLabel;
                            label.Content = ((label.Content != null) ? label.Content.ToString() : null) + "Состав коммутатора: " + switchContents;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                controller.HandleNackError(ex, true);
            }
        }

        private string HexToAscii(string hex)
        {
            // The \G lookbehind splits after every second character, and each pair becomes the
            // character of that byte value, e.g. "4142" gives "AB".
            return string.Join(string.Empty, from x in Regex.Split(hex, "(?<=\\G.{2})(?!$)")
                                             select (char)Convert.ToByte(x, 16));
        }

        private void ReadButtonClick(object sender, RoutedEventArgs e)
        {
            ReadMemory(sender);
        }

        private void WindowKeyDown(object sender, KeyEventArgs e)
        {
            bool isEnterDown = Keyboard.IsKeyDown(Key.Return);
            if (isEnterDown)
            {
                ReadButtonClick(this.readButton, null);
            }
        }

        internal byte[] BuildRequest()
        {
            // Four address bytes, then two record bytes, each in BitConverter's machine byte
            // order; on little-endian hardware the defaults give FF FF FF FF F1 FF.
            return new byte[6]
            {
                BitConverter.GetBytes(GetAddress())[0],
                BitConverter.GetBytes(GetAddress())[1],
                BitConverter.GetBytes(GetAddress())[2],
                BitConverter.GetBytes(GetAddress())[3],
                BitConverter.GetBytes(GetRecord())[0],
                BitConverter.GetBytes(GetRecord())[1]
            };
        }

        internal uint GetAddress()
        {
            string text = addressTextBox.Text;
            bool hasPrefix = addressTextBox.Text.Contains("0x");
            if (hasPrefix)
            {
                text = addressTextBox.Text.Substring(2, addressTextBox.Text.Length - 2);
            }
            // Parsing into long before narrowing accepts all eight digits: "FFFFFFFF" is
            // 4294967295, which fits uint unchanged.
            return (uint)long.Parse(text, NumberStyles.HexNumber);
        }

        internal short GetRecord()
        {
            string text = recordTextBox.Text;
            bool hasPrefix = recordTextBox.Text.Contains("0x");
            if (hasPrefix)
            {
                text = recordTextBox.Text.Substring(2, recordTextBox.Text.Length - 2);
            }
            // "FFF1" parses to 65521, which becomes -15 as a short while keeping the bytes F1 FF.
            return (short)long.Parse(text, NumberStyles.HexNumber);
        }

        internal string FormatHexDump(string hex, bool withAddress)
        {
            string[] array = hex.Trim().Split(new char[]
            {
                ' '
            });
            StringBuilder stringBuilder = new StringBuilder();
            int count = 0;
            int lineIndex = 0;
            for (int i = 0; i < array.Length; i++)
            {
                if (withAddress)
                {
                    bool isFirst = i == 0;
                    if (isFirst)
                    {
                        stringBuilder.Append(GetAddress().ToString("X8") + ":  ");
                    }
                }
                count = i + 1;
                stringBuilder.Append(array[i] + " ");
                // Two extra spaces follow every eighth byte and a line break every sixteenth. For
                // 20 bytes that gives one full line, then the next address and four bytes.
                bool isHalfLine = count % 8 == 0 && count != 0;
                if (isHalfLine)
                {
                    stringBuilder.Append("  ");
                }
                bool isLineEnd = count % 16 == 0 && count != 0;
                if (isLineEnd)
                {
                    stringBuilder.Append('\n');
                    if (withAddress)
                    {
                        lineIndex++;
                        // The address is re-read and advanced 16 per finished line; uint plus int
                        // widens to long, so the sum does not wrap.
                        stringBuilder.Append((GetAddress() + lineIndex * 16).ToString("X8") + ":  ");
                    }
                }
            }
            return stringBuilder.ToString();
        }

        #endregion
    }
}
