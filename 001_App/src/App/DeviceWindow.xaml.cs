/*
 * Window that lists connected reading heads, reads and checks the signed record in the selected
 * head, and reports the result through the owning MainWindow. ReloadDevices fills DeviceList from
 * FTChipID and pushes the device count to the owner. Selecting a row makes
 * HandleDeviceSelectionChanged call ReadUserArea, which reads the head's EEPROM user area over
 * FTD2XX_NET. That handler then splits the bytes into a message and a signature, verifies them,
 * and copies the row details to the clipboard. Errors, messages, clipboard and device count all go
 * through the owner passed to the constructor.
 */
namespace App {
    
    
    public sealed partial class DeviceWindow : System.Windows.Window {
        
        /// <summary>
        /// Owner window used for error and message display, the clipboard, row dumps and the shared
        /// DeviceCount.
        /// </summary>
        private MainWindow mainWindow;
        
        /// <summary>
        /// Number of reloads that ran to the end. It is shown in CountLabel and is not raised when
        /// ReloadDevices throws.
        /// </summary>
        private int attemptCount;
        
        public DeviceWindow(MainWindow owner) {
            this.InitializeComponent();
            this.mainWindow = owner;
            this.mainWindow.ConfigureWindow(this);
            string appDataRoot = this.mainWindow.AppDataRoot;
            // The library path depends on process bitness and is joined to the owner's
            // AppDataRoot.
            string driverPath = System.Environment.Is64BitProcess ? @".\Drivers\x64\cdmunins64.exe" : @".\Drivers\x86\cdmunins.exe" ;
            LoadLibrary((appDataRoot + driverPath + @""));
        }
        
        [System.Runtime.InteropServices.DllImportAttribute("kernel32.dll", EntryPoint="LoadLibrary")]
        private static extern System.IntPtr LoadLibrary(string fileName);
        
        public void HandleCommandNoOp(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
        }
        
        public void HandleCloseCommand(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            this.Close();
        }
        
        public void HandleRefreshClick(object sender, System.Windows.RoutedEventArgs e) {
            this.ReloadDevices(false);
        }
        
        /// <summary>
        /// Rebuilds DeviceList from FTChipID, one reading-head entry (DeviceInfo) per index. When requireSingle is set,
        /// it throws unless exactly one head is present.
        /// </summary>
        internal void ReloadDevices(bool requireSingle) {
            int index = 0;
            ParamEditor.DeviceInfo device;
            string serial = "";
            string description = "";
            int locationId=0;
            int chipId = 0;
            int deviceCount = 0;
            DeviceList.Items.Clear();
            try {
                // On a ChipIDException, the catch shows the error and stores whatever count was
                // reached. Execution then continues to the requireSingle check.
                FTChipID.ChipID.GetNumDevices(ref deviceCount);
                for (index=0; (index < deviceCount); index ++)
                {
                    device = new ParamEditor.DeviceInfo();
                    // The same serial and description variables are reused for every index. Each
                    // call is given a buffer size of 50.
                    FTChipID.ChipID.GetDeviceSerialNumber(index, ref serial, 50);
                    device.Serial = serial;
                    FTChipID.ChipID.GetDeviceDescription(index, ref description, 50);
                    device.Description = description;
                    FTChipID.ChipID.GetDeviceLocationID(index, ref locationId);
                    // Produces two spaces and eight lowercase hex digits, e.g. locationId 0x1A2
                    // becomes "  000001a2".
                    device.LocationID = (@"  ") + locationId.ToString((@"x8"));
                    FTChipID.ChipID.GetDeviceChipID(index, ref chipId);
                    device.ChipID = (@"  ") + chipId.ToString((@"x8"));
                    DeviceList.Items.Add(device);
                }
            }
            catch (FTChipID.ChipIDException ex) {
                this.mainWindow.ShowError(ex.ToString());
                this.mainWindow.DeviceCount = deviceCount;
            }
            // These throws happen before the attempt counter, the labels and the owner's
            // DeviceCount are updated, so the caller must catch them.
            if (requireSingle) {
                if (deviceCount > 1)
                {
                    throw new System.Exception((CommonCore.Properties.Resources.sPouzeJednaIR) + ". "+ (CommonCore.Properties.Resources.sPocetHlavic) + ": " + deviceCount.ToString() + (@"."));
                }
                else if (deviceCount == 0)
                {
                    throw new System.Exception((CommonCore.Properties.Resources.sZadnaIR) + (@"."));
                }
            }
            this.attemptCount++;
            this.CountLabel.Content = (CommonCore.Properties.Resources.sPokus) + " " + this.attemptCount.ToString() + ", "+ (CommonCore.Properties.Resources.sPocetHlavic) + ": " + deviceCount.ToString()  + (@".");
            this.StatusLabel.Content =  string.Empty;
            this.mainWindow.DeviceCount = deviceCount;
        }
        
        private void HandleDeviceSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e) {
            if ((this.DeviceList.SelectedItem != null)) {
                KeyManager.ClassAppSign appSign = new KeyManager.ClassAppSign();
                string serial = ((ParamEditor.DeviceInfo)(this.DeviceList.SelectedItem)).Serial;
                byte[] signature = new byte[21];
                string state = (@"Zařízení bylo vygenerováno, ale nenastala nám.");
                // In the user area, byte 0 holds the message length, and the message includes that
                // byte. The 21-byte signature follows it. An empty area gives a length of 0.
                byte[] userArea = this.ReadUserArea(serial);
                int messageLength = userArea.Length > 0 ? userArea[0] : 0;
                if (messageLength > 0)
                {
                    // Example: a 64-byte area with byte 0 = 30 gives a message in bytes 0–29 and a
                    // signature in bytes 30–50, and 51 ≤ 64 passes. With byte 0 = 50, 71 > 64
                    // takes the error branch.
                    if (messageLength + signature.Length <= userArea.Length)
                    {
                        System.Buffer.BlockCopy(userArea, messageLength, signature, 0, 21);
                        byte[] message = new byte[messageLength];
                        System.Buffer.BlockCopy(userArea, 0, message, 0, messageLength);
                        state = (messageLength > 10 && message[10] == (1)) ? @"" : @"" ;
                        // The verify result only chooses which status text is shown. The clipboard
                        // copy and the message below run either way.
                        if (appSign.RSAHashVerify(message, signature, AHoHASP.HASP.DEF_KEY.Default)) {
                            StatusLabel.Content = (CommonCore.Properties.Resources.sZarizeniVygenerovano) + ": " + serial + (@" " ) + state ;
                        }
                        else
                        {
                            StatusLabel.Content = (CommonCore.Properties.Resources.sZarizeniVygenerovano) + ": " + serial + (@" " ) + (@"Chyba ověření podpisu.");
                        }
                    }
                    else
                    {
                        this.mainWindow.ShowError((CommonCore.Properties.Resources.sIrChipProcessorWndZarizeniPripadnyPodpis));
                    }
                }
                else
                {
                    this.StatusLabel.Content = (CommonCore.Properties.Resources.sZarizeniVygenerovano) + ": " + serial + (@" " ) + (@"Chyba dat - délka zprávy je nulová.");
                }
                // Copies serial, description, location, chip ID and state joined by single spaces,
                // whatever the verification result.
                this.mainWindow.CopyToClipboard(((ParamEditor.DeviceInfo)(this.DeviceList.SelectedItem)).Serial + " " + ((ParamEditor.DeviceInfo)(this.DeviceList.SelectedItem)).Description + " " + ((ParamEditor.DeviceInfo)(this.DeviceList.SelectedItem)).LocationID + " " + ((ParamEditor.DeviceInfo)(this.DeviceList.SelectedItem)).ChipID + " " + state);
                this.mainWindow.ShowMessage(CommonCore.Properties.Resources.sIrChipProcessorWndIRzarizeniVygenerovano);
            }
        }
        
        /// <summary>
        /// Opens the head by serial, asks for the user area size, and reads that many bytes before
        /// closing. The status codes returned by the FTDI calls are not checked.
        /// </summary>
        public byte[] ReadUserArea(string serialNumber) {
            FTD2XX_NET.FTDI ftdi = new FTD2XX_NET.FTDI();
            ftdi.OpenBySerialNumber(serialNumber);
            uint userAreaSize=0;
            ftdi.EEUserAreaSize(ref userAreaSize);
            byte[] buffer = new byte[userAreaSize];
            ftdi.EEReadUserArea(buffer, ref userAreaSize);
            ftdi.Close();
            byte[] result = buffer;
            return result;
        }
        
        private void HandleLookupClick(object sender, System.Windows.RoutedEventArgs e) {
            string rows = mainWindow.DumpRows(SerialInput.Text);
            // The prompt is shown when either the dump or the typed serial is empty. Otherwise the
            // dump itself is shown.
            if (rows == string.Empty || SerialInput.Text == string.Empty)
            {
                mainWindow.ShowMessage((CommonCore.Properties.Resources.sZadejteHeslo));
            }
            else
            {
                mainWindow.ShowMessage(rows);
            }
        }
    }
}
