/*
 * Configuration dialog that lists the connected FTDI devices, reads the signed licence block from
 * a selected device's EEPROM user area and verifies its signature. The constructor loads the
 * native FTDI driver before any device call, RefreshDevices fills DeviceList through ChipID and
 * reports the count to the owning MainWindow, and selecting a row triggers ReadUserArea and the
 * RSA check. Results go to SignatureLabel, the clipboard and the parent window's log.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FTChipID;
using FTD2XX_NET;
using KeyManager;

namespace App.Configuration
{
    /// <summary>
    /// Interaction logic for MainWindow2.xaml
    /// </summary>
    public sealed partial class MainWindow2 : Window
    {
        /// <summary>
        /// Owner window; it supplies the base folder and receives log messages, errors, clipboard
        /// text and the device count.
        /// </summary>
        private MainWindow parentWindow;
        /// <summary>
        /// Counts the refreshes that got past the detectIR check; it is shown in CountLabel.
        /// </summary>
        private Int32 scanCount;

        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "LoadLibrary")]
        private static extern IntPtr LoadNativeLibrary(string fileName);

        public MainWindow2(MainWindow mainWindow)
        {
            InitializeComponent();

            parentWindow = mainWindow;
            parentWindow.ConfigureDialogWindow(this);

            string dirPath = parentWindow.BaseFolder;
            string sScannerName = Environment.Is64BitProcess ? @"\amd64" : @"\i386";

            // Loads ftd2xx.dll from the subfolder that matches the process bitness, for example
            // BaseFolder\amd64\ftd2xx.dll in a 64-bit process.
            LoadNativeLibrary(dirPath + sScannerName + @"\ftd2xx.dll");
        }

        private void btn_ReadDevice_Click(object sender, RoutedEventArgs e)
        {
            string clientName = parentWindow.ConcatenateRowValues(SerialInput.Text);
            // If either the typed text or the value built from it is empty, the error resource is
            // logged instead of the result.
            if (clientName == String.Empty || SerialInput.Text == String.Empty)
                parentWindow.ShowLogMessage(CommonCore.Properties.Resources.sERRORidcislo);
            else 
                parentWindow.ShowLogMessage(clientName);
        }

        private void btn_getSerial_Click(object sender, RoutedEventArgs e)
        {
            RefreshDevices(false);
        }

        private void DeviceList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (DeviceList.SelectedItem != null)
            {
                ClassAppSign appSign = new ClassAppSign();
                DeviceInfo3 selectedDevice = (DeviceInfo3)DeviceList.SelectedItem;
                string serialNumber = selectedDevice.Serial;
                byte[] signature = new byte[21];
                // This is the licence text used when the device has no data in its user area.
                string licenceType = TextLookup.jj(-103255771);

                byte[] userArea = ReadUserArea(serialNumber);
                // The first byte of the user area gives the length of the signed data. For
                // example, 30 means bytes 0 to 29 are the signed data and the 21 bytes that start
                // at offset 30 are the signature.
                int dataLength = userArea.Length > 0 ? userArea[0] : 0;

                if (dataLength > 0)
                {
                    Buffer.BlockCopy(userArea, dataLength, signature, 0, 21);
                    byte[] signedData = new byte[dataLength];
                    Buffer.BlockCopy(userArea, 0, signedData, 0, dataLength);

                    // Byte 10 of the signed data selects one of two licence texts: a value of 1
                    // chooses the first, any other value the second.
                    licenceType = signedData[10] == 1 ? TextLookup.jj(-103255802) : TextLookup.jj(-103255747);

                    if (signature.Length == 21)
                    {
                        if (appSign.RSAHashVerify(signedData, signature, default(AHoHASP.HASP.DEF_KEY)))
                            SignatureLabel.Content = TextLookup.jj(-103255703) + serialNumber + TextLookup.jj(-103255706) + licenceType;
                        else
                            SignatureLabel.Content = TextLookup.jj(-103255690) + serialNumber + TextLookup.jj(-103255719);
                    }
                    else
                    {
                        parentWindow.ShowErrorMessage(TextLookup.jj(-103254276));
                    }
                }
                else
                {
                    SignatureLabel.Content = TextLookup.jj(-103255690) + serialNumber + TextLookup.jj(-103254487);
                }

                // Serial, description, model, revision and licence type are joined with one
                // separator and copied to the clipboard, whether or not verification succeeded.
                parentWindow.CopyToClipboard(selectedDevice.Serial + TextLookup.jj(-103254402) + selectedDevice.Description + TextLookup.jj(-103254402) + selectedDevice.Model + TextLookup.jj(-103254402) + selectedDevice.Revision + TextLookup.jj(-103254402) + licenceType);
                parentWindow.ShowLogMessage(TextLookup.jj(-103254410));
            }
        }

        internal void RefreshDevices(bool detectIR)
        {
            int chPortIndex = 0;

            // These buffers are reused for each device, and 50 is passed as the maximum length.
            string chSerialNumber = "";
            string chDescription = "";

            int chDeviceLocationID = 0;
            int chDeviceChipID = 0;

            DeviceList.Items.Clear();


            try
            {
                // Fills chPortIndex with the number of devices; this bounds the loop and is the
                // count reported afterwards.
                ChipID.GetNumDevices(ref  chPortIndex);


                for (int numDevice = 0; numDevice < chPortIndex; numDevice++)
                {
                    DeviceInfo3 chSerialList = new DeviceInfo3();

                    //ziskání sériového čísla
                    ChipID.GetDeviceSerialNumber(numDevice, ref chSerialNumber, 50);
                    chSerialList.Serial = chSerialNumber;

                    ChipID.GetDeviceDescription(numDevice, ref chDescription, 50);
                    chSerialList.Description = chDescription;

                    ChipID.GetDeviceLocationID(numDevice, ref chDeviceLocationID);
                    // Location and chip IDs are shown as hex, so 4113 becomes "0x1011".
                    chSerialList.Model = "0x" + chDeviceLocationID.ToString("X");
                    ChipID.GetDeviceChipID(numDevice, ref chDeviceChipID);
                    chSerialList.Revision = "0x" + chDeviceChipID.ToString("X");

                    //vloží se objekt do listview <<< 
                    DeviceList.Items.Add(chSerialList);
                }
            }
            catch (ChipIDException ex)
            {
                // After a ChipIDException the devices read so far stay in the list and the method
                // goes on to the detectIR check.
                parentWindow.ShowErrorMessage(ex.ToString());
                parentWindow.DeviceCount = chPortIndex; //vrací počet připojených HL
            }

            // With detectIR, exactly one device must be attached. Zero or several throws before
            // scanCount, CountLabel and DeviceCount are updated.
            if (detectIR)
            {
                if (chPortIndex > 1)
                {
                    throw new Exception(CommonCore.Properties.Resources.sPouzeJednaIR + Environment.NewLine + CommonCore.Properties.Resources.sPocetHlavic + ":" + chPortIndex.ToString() + " ks.");
                }
                else if (chPortIndex == 0)
                {
                    throw new Exception(CommonCore.Properties.Resources.sZadnaIR + "!");
                }
            }


            scanCount++;
            CountLabel.Content = CommonCore.Properties.Resources.sScan + scanCount.ToString() + CommonCore.Properties.Resources.sV + chPortIndex.ToString() + " ks.";

            // Cleared because the list was rebuilt and nothing is selected.
            SignatureLabel.Content = String.Empty;

            //informuje hlavní okno o zmene
            parentWindow.DeviceCount = chPortIndex; //vrací počet připojených HL
        }

        /// <summary>
        /// Opens the device by serial number, asks for the user area size, reads that many bytes
        /// into a buffer of that size and closes the device again.
        /// </summary>
        public byte[] ReadUserArea(string serialNumber)
        {
            FTDI foundHead = new FTDI();

            foundHead.OpenBySerialNumber(serialNumber);

            UInt32 sizeOfUserArea = 0;
            foundHead.EEUserAreaSize(ref sizeOfUserArea);

            byte[] byteTemp = new byte[sizeOfUserArea];
            foundHead.EEReadUserArea(byteTemp, ref sizeOfUserArea);

            foundHead.Close();

            return byteTemp;
        }

        /// <summary>
        /// Handler for the close command; it closes this window.
        /// </summary>
        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }

        public void OnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }
    }
}
