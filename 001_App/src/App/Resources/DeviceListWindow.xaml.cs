/*
 * Lists the FTDI USB keys attached to the computer and checks the signature stored on a selected
 * key. The constructor loads FTD2XX.dll from the x64 or x86 Release subfolder of the application
 * data folder, so later native calls resolve to that copy. RefreshDevices fills the list with one
 * PortItem per device and reports the count to the main window through payloadLength. Selecting a
 * row reads that key's EEPROM user area, verifies its signature, shows the verdict and copies the
 * row to the clipboard.
 */
using KeyManager;
using System;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Runtime.InteropServices;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;




namespace App.Resources
{
    /// <summary>
    /// Interaction logic for DeviceListWindow.xaml
    /// </summary>

    public sealed partial class DeviceListWindow : Window
    {
        [DllImport("kernel32.dll")]
        static extern IntPtr LoadLibrary(string lpFileName);

        MainWindow core;
        int count;

        public DeviceListWindow(MainWindow c)
        {
            InitializeComponent();
            core = c;
            core.ConfigureWindow(this);
            string currdir = core.ApplicationDataFolder;
            string platform = System.Environment.Is64BitProcess ? @"\bin\x64\Release\" : @"\bin\x86\Release\";
            LoadLibrary(currdir + platform + @"FTD2XX.dll"); // force load native dll


        }
        public void OnCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            return;
        }
        public void OnCloseCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            this.Close();
        }

        public void OnRefreshClick(object sender, RoutedEventArgs e)
        {
            RefreshDevices(false);
        }
        /// <summary>
        /// When tazb is true the call also requires exactly one connected key, throwing for zero or
        /// for more than one; the list is filled before that check, so it still shows what was
        /// found.
        /// </summary>
        internal void RefreshDevices(bool tazb)
        {
            int numDevs = 0;
            string serial = "";
            string desc = "";
            int loc = 0;
            int id = 0;
            devicesList.Items.Clear();

            try
            {
                // GetNumDevices will return the number of device connected

                FTChipID.ChipID.GetNumDevices(ref numDevs);

                // Each device index is read for serial, description, location and chip ID in turn;
                // a ChipIDException partway leaves the devices added so far in the list.
                for (int i = 0; i < numDevs; i++)
                {
                    PortItem ftdd = new PortItem();
                    FTChipID.ChipID.GetDeviceSerialNumber(i, ref serial, 50);
                    ftdd.Serial = serial;
                    FTChipID.ChipID.GetDeviceDescription(i, ref desc, 50);
                    ftdd.Description = desc;
                    FTChipID.ChipID.GetDeviceLocationID(i, ref loc);
                    // Location and chip ID are shown as hex with a 0x prefix, so a location of
                    // 4660 becomes 0x1234.
                    ftdd.LocID = @"0x" + loc.ToString("X");
                    FTChipID.ChipID.GetDeviceChipID(i, ref id);
                    ftdd.ChipID = @"0x" + id.ToString("X");

                    devicesList.Items.Add(ftdd);
                }
            }
            catch (FTChipID.ChipIDException ex)
            {
                // After the error is shown the method carries on, so the tazb check and the count
                // label still use the device count read before the failure.
                core.ShowError(ex.ToString());
                core.payloadLength = numDevs;
            }

            if (tazb)
            {
                if (numDevs > 1)
                {
                    throw new Exception(AppResources.LocalizedString1752770781() + " više ključeva.\nDozvoljen je samo jedan ključ na većem broju RS-485 na jednom računaru.\n" + AppResources.LocalizedString1752771937() + ". Konektovano je " + numDevs.ToString() + " ključeva.");
                }
                if (numDevs == 0)
                {
                    throw new Exception(AppResources.GetText13() + " nema provere.");
                }

            }
            count++;
            countLabel.Content = "Pokušaj: " + count.ToString() + " od mogućih " + numDevs.ToString() + " ključeva.";
            resultLabel.Content = string.Empty;
            core.payloadLength = numDevs;

        }

        /// <summary>
        /// Opens the device by serial, asks for the user area size, reads that many bytes into a
        /// buffer of the same size, then closes the device before returning the bytes.
        /// </summary>
        public byte[] ReadUserArea(string serial)
        {
            FTD2XX_NET.FTDI ftdi = new FTD2XX_NET.FTDI();
            ftdi.OpenBySerialNumber(serial);
            UInt32 userAreaSize = 0;
            ftdi.EEUserAreaSize(ref userAreaSize);
            byte[] dataBuffer = new byte[userAreaSize];
            ftdi.EEReadUserArea(dataBuffer, ref userAreaSize);
            ftdi.Close();
            return dataBuffer;
        }

        private void btnProveriHASP_Click(object sender, RoutedEventArgs e)
        {
            string retVal = core.GetAllColumnsText(serialInput.Text);
            // An empty input or an empty result from GetAllColumnsText both show OK; any other
            // result is shown as the status text.
            if (retVal == string.Empty || serialInput.Text == string.Empty)
            {
                core.ShowStatusMessage("OK");
            }
            else
            {
                core.ShowStatusMessage(retVal);
            }
        }

        private void OnDevicesSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (devicesList.SelectedItem != null)
            {
                ClassAppSign appSign = new ClassAppSign();
                PortItem item = (PortItem)devicesList.SelectedItem;
                string serial = item.Serial;
                byte[] signature = new byte[21];
                string level = "nepoznat";
                byte[] userArea = ReadUserArea(serial);
                // The user area starts with a length byte L. The first L bytes, the length byte
                // included, are the signed record, and the 21 bytes from offset L are its
                // signature. With L = 32, bytes 0 to 31 are checked against bytes 32 to 52, and
                // byte 10 of the record gives the level.
                int length = userArea[0];
                if (length > 0)
                {
                    System.Buffer.BlockCopy(userArea, length, signature, 0, 21);
                    byte[] data = new byte[length];
                    System.Buffer.BlockCopy(userArea, 0, data, 0, length);
                    level = data[10] == 1 ? "nivo 1" : "nivo 0";
                    if (appSign.RSAHashVerify(data, signature, default(AHoHASP.HASP.DEF_KEY)))
                    {
                        resultLabel.Content = "Ključ " + serial + " je ispravan, " + level;
                    }
                    else
                    {
                        resultLabel.Content = "Ključ " + serial + " nije ispravan.";
                    }
                }
                else
                {
                    resultLabel.Content = "Ključ " + serial + " nema zapisa.";
                }
                // The row is copied as tab-separated columns; a key with no record keeps the
                // initial level text.
                Clipboard.SetText(item.Serial + "\t" + item.Description + "\t" + item.LocID + "\t" + item.ChipID + "\t" + level);
            }
        }

        /// <summary>
        /// One USB key in the list; the columns bind to these properties.
        /// </summary>
        internal sealed class PortItem
        {
            public string Serial { get; set; }
            public string Description { get; set; }
            public string LocID { get; set; }
            public string ChipID { get; set; }
        }
    }
}
