/*
 * Shows a device's production information record, lets the user edit it field by field, and writes
 * it back to the device. The constructor picks a partner layout (most panels disabled, the action
 * panel hidden) or a manufacturer layout (decoded variant, display and input board labels plus
 * help icons), then fills the OEM combo box and every text box from deviceInfo. OnFieldTextChanged
 * and OnOemSelectionChanged write parsed input straight into that same object, so SaveSettings
 * sends whatever the boxes last held. A partner save writes the record and may reinitialise device
 * data through LoadDeviceDataAsync. A manufacturer save may sign and service-write the PCB data,
 * then, at one security level, loads and saves board keys.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using KeyManager;

namespace App.Configuration
{
    public sealed partial class DeviceSettingsWindow : Window
    {
        /// <summary>
        /// Owner window that does all parsing, dialogs, log and error messages, and device commands
        /// for this window.
        /// </summary>
        private MainWindow mainWindow;
        /// <summary>
        /// Record edited by the text and combo handlers and passed as the only argument of the
        /// write commands in SaveSettings.
        /// </summary>
        private VyrobniInformaceFabric deviceInfo;
        /// <summary>
        /// Chooses the partner or manufacturer behaviour, both for the layout in the constructor
        /// and for the command sequence in SaveSettings.
        /// </summary>
        private bool isPartner;

        public DeviceSettingsWindow(MainWindow owner, VyrobniInformaceFabric info, bool partner, bool cs, PARAM.SYSTEMDATAKONST systemDataConst)
        {
            InitializeComponent();

            mainWindow = owner;
            mainWindow.ConfigureDialogWindow(this);
            deviceInfo = info;
            isPartner = partner;

            // Hidden by default. Only the manufacturer branch makes these decoded labels visible,
            // so a partner never sees them.
            variantLabel.Visibility = Visibility.Collapsed;
            displayLabel.Visibility = Visibility.Collapsed;
            inputBoardLabel.Visibility = Visibility.Collapsed;
            
            if (isPartner)//nastaveni pro partnera
            {
                // With OutOfFactoryAssembly at 0, the whole scroll area is disabled and a partner
                // can edit nothing. With any other value, only the panels disabled below stay
                // locked.
                if (deviceInfo.OutOfFactoryAssembly == 0)//nez probehne demontaz
                    settingsScroll.IsEnabled = false;
                
                // These panels stay disabled for a partner even when the scroll area is enabled.
                // The partner can still edit whatever lies outside them.
                oemPanel.IsEnabled = false;
                outOfFactoryPanel.IsEnabled = false;
                boardSerialPanel.IsEnabled = false;
                hwVersionPanel.IsEnabled = false;
                modificationPanel.IsEnabled = false;
                mainBoardChargePanel.IsEnabled = false;
                restrictionPanel.IsEnabled = false;
                actionPanel.Visibility = Visibility.Collapsed;

                settingsGroup.Header = CommonCore.Properties.Resources.sPartnerskePar;

                // For this OEM value, a partner also gets the variant icon. Its tooltip is built
                // from resource text followed by DocumentKind.QuickDocu.
                if (info.oem == Enums.OEM_Version.FCC_COOPERATION)
                {
                    variantImage.Visibility = Visibility.Visible;
                    variantImage.ToolTip = mainWindow.CreateErrorBanner(CommonCore.Properties.Resources.sF_VariantaPristroje + " " + ViewModes.DocumentKind.QuickDocu);
                }
            }//Partner
            else //nastaveni pro vyrobce
            {
                settingsGroup.Header = CommonCore.Properties.Resources.sTovarniPar;

                variantLabel.Visibility = Visibility.Visible;
                displayLabel.Visibility = Visibility.Visible;
                inputBoardLabel.Visibility = Visibility.Visible;

                // The IsConstType checks are independent ifs, not else-if. If more than one
                // returns true, the later block's text wins. A Varianta value with no match leaves
                // the label's existing content, e.g. type A with Varianta 2 gives "U", but type C
                // with Varianta 2 changes nothing.
                if (mainWindow.IsConstTypeB(systemDataConst))
                {
                    if (deviceInfo.Varianta == 0)
                        variantLabel.Content = "AmisOctavaInputBoard";

                    if (deviceInfo.Varianta == 1)
                        variantLabel.Content = "Standard";
                }

                if (mainWindow.IsConstTypeA(systemDataConst))
                {
                    if (deviceInfo.Varianta == 0)
                        variantLabel.Content = "CsIb_RS485";

                    if (deviceInfo.Varianta == 1)
                        variantLabel.Content = "RMG";

                    if (deviceInfo.Varianta == 2)
                        variantLabel.Content = "U";
                }

                if (mainWindow.IsConstTypeC(systemDataConst))
                {
                    if (deviceInfo.Varianta == 0)
                        variantLabel.Content = "InputBoardBACS";

                    if (deviceInfo.Varianta == 1)
                        variantLabel.Content = "SP3";
                }

                if (mainWindow.IsConstTypeD(systemDataConst))
                {
                    if (deviceInfo.Varianta == 0)
                        variantLabel.Content = "InputBoardBACS_POS";
                }

                // Only Display values 0, 128 and 129 are mapped to a name. Any other value leaves
                // displayLabel unchanged.
                if (deviceInfo.Display == 0)
                    displayLabel.Content = "DISPLAY_BARGRAPH";

                if (deviceInfo.Display == 128)
                    displayLabel.Content = "DISPLAY_LCDISP_4_DETECTORY";

                if (deviceInfo.Display == 129)
                    displayLabel.Content = "DISPLAY_LCDISP_6_DETECTORY";


                // The same InputBoardID can name different boards depending on the type: 0 is
                // AmisOctavaInputBoard for B, InputBoardBACS for C and InputBoardBACS_POS for D.
                // Under type A, an ID of 0 sets nothing.
                if (mainWindow.IsConstTypeB(systemDataConst))
                {
                    if (deviceInfo.InputBoardID == 0)
                        inputBoardLabel.Content = "AmisOctavaInputBoard";
                }

                if (mainWindow.IsConstTypeA(systemDataConst))
                {
                    if (deviceInfo.InputBoardID == 1)
                        inputBoardLabel.Content = "CsIb_RS485";

                    if (deviceInfo.InputBoardID == 2)
                        inputBoardLabel.Content = "CsInputBoardATA";

                    if (deviceInfo.InputBoardID == 3)
                        inputBoardLabel.Content = "CsInputBoardJTAG";
                }

                if (mainWindow.IsConstTypeC(systemDataConst))
                {
                    if (deviceInfo.InputBoardID == 0)
                        inputBoardLabel.Content = "InputBoardBACS";

                    if (deviceInfo.InputBoardID == 10)
                        inputBoardLabel.Content = "BACS_PLUS";
                }


                if (mainWindow.IsConstTypeD(systemDataConst))
                {
                    if (deviceInfo.InputBoardID == 0)
                        inputBoardLabel.Content = "InputBoardBACS_POS";

                    if (deviceInfo.InputBoardID == 10)
                        inputBoardLabel.Content = "BACS_PLUS";
                }

                // The info icons and their tooltips appear only in the manufacturer layout. Each
                // tooltip is a banner built by CreateErrorBanner from a resource string.
                variantImage.Visibility = Visibility.Visible;
                displayImage.Visibility = Visibility.Visible;
                peripheralsImage.Visibility = Visibility.Visible;
                inputBoardImage.Visibility = Visibility.Visible;
                outOfFactoryImage.Visibility = Visibility.Visible;
                restrictionImage.Visibility = Visibility.Visible;

                variantImage.ToolTip = mainWindow.CreateErrorBanner(CommonCore.Properties.Resources.sInfoDesriptionDisplay);
                inputBoardImage.ToolTip = mainWindow.CreateErrorBanner(CommonCore.Properties.Resources.sInfoDesriptionInputBoard_Type);
                displayImage.ToolTip = mainWindow.CreateErrorBanner(CommonCore.Properties.Resources.sInformaceIdentifikaceDesky);
                peripheralsImage.ToolTip = mainWindow.CreateErrorBanner(CommonCore.Properties.Resources.sInformaceNastaveniOZBroad);
                outOfFactoryImage.ToolTip = mainWindow.CreateErrorBanner(CommonCore.Properties.Resources.sInformaceRozsireniPoctuMCC);
                restrictionImage.ToolTip = mainWindow.CreateErrorBanner(CommonCore.Properties.Resources.sInformaceIdentifikaceVersionDesky);
            }//Tovarni

            if (deviceInfo.OutOfFactoryAssembly.ToString() == "OUT_OF_FACTORY_ASSEMBLY_PROVEDEN")
                settingsScroll.IsEnabled = false;

            // Fills the OEM combo in the enumeration order of Constants.OEM_Description, leaving
            // out FACTORY. As a result, a device whose oem is FACTORY gets no selected item in the
            // loop below.
            foreach (KeyValuePair<Enums.OEM_Version, string> item in Constants.OEM_Description)//nastaveni a doplneni comboboxu OEM verzi
            {
                ComboBoxItem cmb = new ComboBoxItem();
                if (item.Key == Enums.OEM_Version.FACTORY)//nesmi se zobrazovat tovarni verze
                    continue;
                cmb.Content = item.Value;
                // The Tag holds a boxed byte. Every reader must unbox it as (byte) first, as the
                // selection loop and OnOemSelectionChanged do, because unboxing straight to int or
                // to the enum throws InvalidCastException.
                cmb.Tag = (byte)item.Key;//nastaveni verze pristroje
                oemComboBox.Items.Add(cmb);
            }

            // Setting Text here raises TextChanged, but OnFieldTextChanged acts only on the
            // focused box, so filling the boxes does not write back into deviceInfo.
            serialNumberBox.Text = deviceInfo.VyrobniCisloPristroje.ToString();
            identificationBox.Text = deviceInfo.IdentifikacniCislo;
            variantBox.Text = deviceInfo.Varianta.ToString();
            deviceIdBox.Text = deviceInfo.DeviceID.ToString();

            // Selects the item whose Tag equals the current oem. If several matched, the last one
            // would stay selected. The SelectionChanged this raises is ignored because the
            // dropdown is closed.
            for (int i = 0; i < oemComboBox.Items.Count; i++)
            {
                if ((byte)((ComboBoxItem)oemComboBox.Items[i]).Tag == (int)deviceInfo.oem)
                    oemComboBox.SelectedIndex = i;
            }

            displayBox.Text = deviceInfo.Display.ToString();
            displayDailyChargeBox.Text = deviceInfo.DispDailyChrg.ToString();
            // ToString("X8") already gives eight uppercase hex digits, e.g. 0x1A3 becomes
            // "000001A3". The numeric format in string.Format is not applied to a string argument,
            // so the box shows that hex text, which the Hex32 parse in OnFieldTextChanged reads
            // back.
            peripheralsBox.Text = string.Format("{0:00000000}", deviceInfo.Periferie.ToString("X8"));

            outOfFactoryBox.Text = deviceInfo.OutOfFactoryAssembly.ToString();

            boardSerialBox.Text = deviceInfo.VyrobniCisloDesky.ToString();
            hwVersionBox.Text = deviceInfo.VerzeHW.ToString();
            modificationBox.Text = deviceInfo.Modifikace.ToString();
            mainBoardChargeBox.Text = deviceInfo.MainBoardDailyChrg.ToString();
            inputBoardSerialBox.Text = deviceInfo.InputBoardSN.ToString();
            inputBoardVersionBox.Text = deviceInfo.InputBoardVersion.ToString();
            inputBoardVarBox.Text = deviceInfo.InputBoardVar.ToString();
            inputBoardIdBox.Text = deviceInfo.InputBoardID.ToString();
            inputBoardChargeBox.Text = deviceInfo.InputBoardDailyChrg.ToString();
            // Reads indexes 0 to 3, so MCCRestriction must hold at least four entries or the
            // constructor throws IndexOutOfRangeException.
            mccRestrictionBox0.Text = deviceInfo.MCCRestriction[0].ToString();
            mccRestrictionBox1.Text = deviceInfo.MCCRestriction[1].ToString();
            mccRestrictionBox2.Text = deviceInfo.MCCRestriction[2].ToString();
            mccRestrictionBox3.Text = deviceInfo.MCCRestriction[3].ToString();

            // Type D collapses the whole input board panel. Type C hides only the section and the
            // version, variant and charge panels, leaving the serial and ID visible. If both
            // checks are true, both blocks apply.
            if (mainWindow.IsConstTypeD(systemDataConst))
            {
                //2.1.0.40 dynamicke omezeni prav
                inputBoardPanel.Visibility = Visibility.Collapsed;
            }

            if (mainWindow.IsConstTypeC(systemDataConst))
            {
                //2.0.1.21 skryti nekterych udaju pri pripojeni prislusnych pristroju/boardu
                inputBoardSection.Visibility = Visibility.Collapsed;
                inputBoardVersionPanel.Visibility = Visibility.Collapsed;
                inputBoardVarPanel.Visibility = Visibility.Collapsed;
                inputBoardChargePanel.Visibility = Visibility.Collapsed;
            }
        }//конструктор

        public void OnEmptyCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void OnCloseCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        { Close(); }//закрывает окно

        /// <summary>
        /// Acts only while the dropdown is open, so programmatic selection, such as the one in the
        /// constructor, does not change deviceInfo. OnOemComboPreviewKeyDown opens the dropdown on
        /// most keys, so keyboard changes also pass this check.
        /// </summary>
        private void OnOemSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (((ComboBox)sender).IsDropDownOpen == true)//kontrola otevreneho okna
            {
                if (sender == oemComboBox)
                {
                    if (oemComboBox.SelectedItem != null)
                    {
                        // Unboxes the Tag as byte and then casts it to the enum, which reverses
                        // how the constructor stored it.
                        deviceInfo.oem = (Enums.OEM_Version)(byte)((ComboBoxItem)oemComboBox.SelectedItem).Tag;
                    }//if
                }
            }//if
        }

        /// <summary>
        /// Shared handler for all the edit boxes. It runs on every keystroke, but only for the
        /// focused box with non-empty text, so clearing a box keeps the previous value in
        /// deviceInfo. Any exception from parsing or casting is shown through ShowErrorMessage and
        /// leaves the other fields as they were.
        /// </summary>
        private void OnFieldTextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (((TextBox)sender).IsFocused && ((TextBox)sender).Text != string.Empty)//jde-li o prazdny retezec neni treba prevadet
                {
                    // Each box maps to one deviceInfo field. The FieldKind passed to
                    // ParseField and the cast on Value must match that field's type, e.g.
                    // Byte with byte, UInt16 with ushort, Float24 with float.
                    if (sender == serialNumberBox)
                    {
                        // ParseField runs twice per edit: once to test HasError and once to take
                        // Value. When HasError is set, the field keeps its last good value, so
                        // deviceInfo can lag behind invalid text still visible in the box.
                        if (!mainWindow.ParseField(serialNumberBox, ViewModes.FieldKind.UInt32).HasError)
                        {
                            deviceInfo.VyrobniCisloPristroje = (uint)mainWindow.ParseField(serialNumberBox, ViewModes.FieldKind.UInt32).Value;
                        }
                    }

                    if (sender == identificationBox)
                    {
                        // The identification number is the one field copied as raw text, with no
                        // parsing or error check.
                        deviceInfo.IdentifikacniCislo = identificationBox.Text;
                    }

                    if (sender == variantBox)
                    {
                        if (!mainWindow.ParseField(variantBox, ViewModes.FieldKind.Byte).HasError)
                        {
                            deviceInfo.Varianta = (byte)mainWindow.ParseField(variantBox, ViewModes.FieldKind.Byte).Value;
                        }
                    }

                    if (sender == deviceIdBox)
                    {
                        if (!mainWindow.ParseField(deviceIdBox, ViewModes.FieldKind.Byte).HasError)
                        {
                            deviceInfo.DeviceID = (byte)mainWindow.ParseField(deviceIdBox, ViewModes.FieldKind.Byte).Value;
                        }
                    }

                    if (sender == displayBox)
                    {
                        if (!mainWindow.ParseField(displayBox, ViewModes.FieldKind.Byte).HasError)
                        {
                            deviceInfo.Display = (byte)mainWindow.ParseField(displayBox, ViewModes.FieldKind.Byte).Value;
                        }
                    }

                    if (sender == displayDailyChargeBox)
                    {
                        if (!mainWindow.ParseField(displayDailyChargeBox, ViewModes.FieldKind.Float24).HasError)
                        {
                            deviceInfo.DispDailyChrg = (float)mainWindow.ParseField(displayDailyChargeBox, ViewModes.FieldKind.Float24).Value;
                        }
                    }

                    if (sender == peripheralsBox)
                    {
                        if (!mainWindow.ParseField(peripheralsBox, ViewModes.FieldKind.Hex32).HasError)
                        {
                            // Parsed as Hex32, which matches the eight-digit hex text the
                            // constructor puts in this box.
                            deviceInfo.Periferie = (uint)mainWindow.ParseField(peripheralsBox, ViewModes.FieldKind.Hex32).Value;
                        }
                    }

                    if (sender == outOfFactoryBox)
                    {
                        if (!mainWindow.ParseField(outOfFactoryBox, ViewModes.FieldKind.Byte).HasError)
                        {
                            deviceInfo.OutOfFactoryAssembly = (byte)mainWindow.ParseField(outOfFactoryBox, ViewModes.FieldKind.Byte).Value;
                        }
                    }

                    if (sender == boardSerialBox)
                    {
                        if (!mainWindow.ParseField(boardSerialBox, ViewModes.FieldKind.UInt32).HasError)
                        {
                            deviceInfo.VyrobniCisloDesky = (uint)mainWindow.ParseField(boardSerialBox, ViewModes.FieldKind.UInt32).Value;
                        }
                    }

                    if (sender == hwVersionBox)
                    {
                        if (!mainWindow.ParseField(hwVersionBox, ViewModes.FieldKind.Byte).HasError)
                        {
                            deviceInfo.VerzeHW = (byte)mainWindow.ParseField(hwVersionBox, ViewModes.FieldKind.Byte).Value;
                        }
                    }


                    if (sender == modificationBox)
                    {
                        // Modifikace and InputBoardVar are parsed as Char and stored as a single
                        // character rather than a number.
                        if (!mainWindow.ParseField(modificationBox, ViewModes.FieldKind.Char).HasError)
                        {
                            deviceInfo.Modifikace = (char)mainWindow.ParseField(modificationBox, ViewModes.FieldKind.Char).Value;
                        }
                    }

                    if (sender == mainBoardChargeBox)
                    {
                        if (!mainWindow.ParseField(mainBoardChargeBox, ViewModes.FieldKind.Float24).HasError)
                        {
                            deviceInfo.MainBoardDailyChrg = (float)mainWindow.ParseField(mainBoardChargeBox, ViewModes.FieldKind.Float24).Value;
                        }
                    }

                    if (sender == inputBoardSerialBox)
                    {
                        if (!mainWindow.ParseField(inputBoardSerialBox, ViewModes.FieldKind.UInt32).HasError)
                        {
                            deviceInfo.InputBoardSN = (uint)mainWindow.ParseField(inputBoardSerialBox, ViewModes.FieldKind.UInt32).Value;
                        }
                    }

                    if (sender == inputBoardVersionBox)
                    {
                        if (!mainWindow.ParseField(inputBoardVersionBox, ViewModes.FieldKind.Byte).HasError)
                        {
                            deviceInfo.InputBoardVersion = (byte)mainWindow.ParseField(inputBoardVersionBox, ViewModes.FieldKind.Byte).Value;
                        }
                    }

                    if (sender == inputBoardVarBox)
                    {
                        if (!mainWindow.ParseField(inputBoardVarBox, ViewModes.FieldKind.Char).HasError)
                        {
                            deviceInfo.InputBoardVar = (char)mainWindow.ParseField(inputBoardVarBox, ViewModes.FieldKind.Char).Value;
                        }
                    }

                    if (sender == inputBoardIdBox)
                    {
                        if (!mainWindow.ParseField(inputBoardIdBox, ViewModes.FieldKind.UInt16).HasError)
                        {
                            deviceInfo.InputBoardID = (ushort)mainWindow.ParseField(inputBoardIdBox, ViewModes.FieldKind.UInt16).Value;
                        }
                    }

                    if (sender == inputBoardChargeBox)
                    {
                        if (!mainWindow.ParseField(inputBoardChargeBox, ViewModes.FieldKind.Float24).HasError)
                        {
                            deviceInfo.InputBoardDailyChrg = (float)mainWindow.ParseField(inputBoardChargeBox, ViewModes.FieldKind.Float24).Value;
                        }
                    }

                    if (sender == mccRestrictionBox0)
                    {
                        if (!mainWindow.ParseField(mccRestrictionBox0, ViewModes.FieldKind.Int16).HasError)
                        {
                            // Each of the four restriction boxes writes only its own index in
                            // MCCRestriction, using the same index the constructor read from.
                            deviceInfo.MCCRestriction[0] = (Int16)mainWindow.ParseField(mccRestrictionBox0, ViewModes.FieldKind.Int16).Value;
                        }
                    }

                    if (sender == mccRestrictionBox1)
                    {
                        if (!mainWindow.ParseField(mccRestrictionBox1, ViewModes.FieldKind.Int16).HasError)
                        {
                            deviceInfo.MCCRestriction[1] = (Int16)mainWindow.ParseField(mccRestrictionBox1, ViewModes.FieldKind.Int16).Value;
                        }
                    }

                    if (sender == mccRestrictionBox2)
                    {
                        if (!mainWindow.ParseField(mccRestrictionBox2, ViewModes.FieldKind.Int16).HasError)
                        {
                            deviceInfo.MCCRestriction[2] = (Int16)mainWindow.ParseField(mccRestrictionBox2, ViewModes.FieldKind.Int16).Value;
                        }
                    }

                    if (sender == mccRestrictionBox3)
                    {
                        if (!mainWindow.ParseField(mccRestrictionBox3, ViewModes.FieldKind.Int16).HasError)
                        {
                            deviceInfo.MCCRestriction[3] = (Int16)mainWindow.ParseField(mccRestrictionBox3, ViewModes.FieldKind.Int16).Value;
                        }
                    }
                }//if
            }
            catch (Exception ex) { mainWindow.ShowErrorMessage(ex.Message); }

        }

        /// <summary>
        /// Passes the sender on, because SaveSettings does nothing unless the sender is saveButton.
        /// </summary>
        private void OnSaveClick(object sender, RoutedEventArgs e)
        {
            SaveSettings(sender);
        }

        /// <summary>
        /// Opens the dropdown for any key except Escape. This lets keyboard selection pass the
        /// IsDropDownOpen check in OnOemSelectionChanged, while Escape can still close it.
        /// </summary>
        private void OnOemComboPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Escape)
                ((ComboBox)sender).IsDropDownOpen = true;
        }

        /// <summary>
        /// This is async void, so callers cannot await it. Every exception, including one from an
        /// awaited command, ends the remaining steps and goes to HandleNackError with true.
        /// </summary>
        private async void SaveSettings(object sender)
        {
            try
            {
                if (sender == saveButton)//stisk tlačítka pro zápis do zařízení
                {
                    // One argument array wrapping deviceInfo is reused for every write command.
                    // Changes made to deviceInfo between commands, such as SignPCB, are therefore
                    // seen by later commands.
                    object[] args = new object[] { deviceInfo };

                    if (isPartner)
                    {
                        // The partner record is written and logged first. The check below decides
                        // only whether to reinitialise afterwards.
                        await mainWindow.ExecuteCommandAsync(COMMAND.Write_VyrobniInformace, SUB_COMMAND.REMOTE, args);
                        mainWindow.ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);

                        // Parenthesised as oem is FCC_COOPERATION and (partner key with
                        // MatchesKeySerial(kba), or factory key). When this is false, the error
                        // message is shown after the write has already been sent.
                        if (deviceInfo.oem == Enums.OEM_Version.FCC_COOPERATION && (AHoHASP.HASP.HaspInfo.jePartnerKlic && mainWindow.MatchesKeySerial(ViewModes.kba) || AHoHASP.HASP.HaspInfo.jeTovarniKlic))
                            await LoadDeviceDataAsync();
                        else
                            mainWindow.ShowErrorMessage(CommonCore.Properties.Resources.sHwKlic + Constants.endLine + CommonCore.Properties.Resources.sNepodporovano);
                    }
                    else
                    {
                        // Only this software variant reads the PCB data and signs deviceInfo with
                        // it. SignPCB must run after Read_PCB and before Service_Write, because
                        // args holds that same object. The dataObject cast to byte[] throws if the
                        // read returns another type.
                        if (AHoHASP.HASP.HaspInfo.VariantaSW == AHoHASP.HASP.HASP_Info.VARIANT_SW.Service_CS_in_SC)//2.2.0.50
                        {
                            structReadData pcbData = await mainWindow.ExecuteCommandAsync(COMMAND.Read_PCB, SUB_COMMAND.REMOTE, args);
                            deviceInfo.SignPCB((byte[])pcbData.dataObject);

                            await mainWindow.ExecuteCommandAsync(COMMAND.Service_Write, SUB_COMMAND.REMOTE, args);
                            mainWindow.ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);

                            // IsChecked is nullable, so comparing it with true treats an
                            // indeterminate box as unchecked. Only a checked box adds the extra
                            // Write_VyrobniInformace.
                            if (resetKeysCheckBox.IsChecked == true)
                            {
                                await mainWindow.ExecuteCommandAsync(COMMAND.Write_VyrobniInformace, SUB_COMMAND.REMOTE, args);
                                mainWindow.ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);
                            }
                        }

                        //сохранение ключей
                        if (((ElgasIIDriver)mainWindow.DeviceDriver).requestFactory.elgasIIDevice.InformaceZabezpeceniPristroj.UrovenBezpecosti == Enums.UROVEN_BEZPECNOSTI.REGLOK)
                        {
                            // Reached only when the driver's device reports security level REGLOK,
                            // for any software variant. The cast of DeviceDriver throws for
                            // another driver type, and the catch below handles it.
                            byte[][] key = null;
                            string[] keyID = null;

                            //kod pro vygenerovani klice a vyhledani v adresari se spravnym klicem
                            ClassKeyManager.Load(EnumKey.PCB, deviceInfo.VyrobniCisloDesky, ref key, ref keyID);
                            // ValidatePayload checks the loaded key and keyID against the board
                            // serial before Save stores them under the board and device serial
                            // numbers.
                            mainWindow.ValidatePayload(key, keyID, deviceInfo.VyrobniCisloDesky);
                            ClassKeyManager.Save(EnumKey.PCB, deviceInfo.VyrobniCisloDesky, deviceInfo.VyrobniCisloPristroje, ref key, ref keyID, null);//klíč desky

                            // The second key pass runs only when PGPSetElgasKey returns true.
                            // Otherwise an error is shown, and the first pass has already been
                            // saved.
                            if (ClassKeyManager.PGPSetElgasKey())//klíč elgas pro desku
                            {
                                byte[][] slotKey = null;
                                string[] slotKeyID = null;

                                // The second Load, ValidatePayload and Save run with fresh arrays
                                // after SetStorage("Drivers", string.Empty). They repeat the first
                                // pass's calls for the same board serial.
                                ClassKeyManager.SetStorage("Drivers", string.Empty);

                                ClassKeyManager.Load(EnumKey.PCB, deviceInfo.VyrobniCisloDesky, ref slotKey, ref slotKeyID);
                                mainWindow.ValidatePayload(slotKey, slotKeyID, deviceInfo.VyrobniCisloDesky);
                                ClassKeyManager.Save(EnumKey.PCB, deviceInfo.VyrobniCisloDesky, deviceInfo.VyrobniCisloPristroje, ref slotKey, ref slotKeyID, null);//klíč desky

                                //kod pro nacteni klice slotu
                                KeyStorageWindow lordg = new KeyStorageWindow(mainWindow);
                                // The KeyStorageWindow is created only to call
                                // SaveStorageSettings. It is never shown.
                                lordg.SaveStorageSettings();
                                slotKey = null;
                                slotKeyID = null;
                                lordg = null;
                            }
                            else { mainWindow.ShowErrorMessage(CommonCore.Properties.Resources.sElgKlicErr); };

                            key = null;
                            keyID = null;
                        }
                    }
                }
            }//try
            catch (Exception ex) { mainWindow.HandleNackError(ex, true); }
        }

        /// <summary>
        /// Called from the partner path of SaveSettings. Nothing is sent unless the confirmation
        /// returns Positive. It does not catch exceptions, so a failing command propagates to the
        /// catch in SaveSettings and skips every later step.
        /// </summary>
        internal async Task LoadDeviceDataAsync()
        {
            if (mainWindow.ShowConfirmDialog(CommonCore.Properties.Resources.sInicializace + Environment.NewLine + CommonCore.Properties.Resources.sPokracovat) == PARAM.EventReturn.Positive)
            {
                // The actual data table is read and its tree structure written straight back. It
                // is then followed by the CRC write and the structure-finished command, each
                // awaited in turn.
                structReadData actualData = await mainWindow.ExecuteCommandAsync(COMMAND.Read_DataTableActual, SUB_COMMAND.REMOTE, null);
                await mainWindow.ExecuteCommandAsync(COMMAND.Write_DataTableActual, SUB_COMMAND.REMOTE, new object[] { actualData.souborDT.treeStructure });

                await mainWindow.ExecuteCommandAsync(COMMAND.Write_SimpleDataCRC, SUB_COMMAND.REMOTE, null);
                await mainWindow.ExecuteCommandAsync(COMMAND.NastaveniStrukturDokonceno, SUB_COMMAND.REMOTE, null);

                // Sets the device clock to the PC's local time at the moment of the call.
                await mainWindow.ExecuteCommandAsync(COMMAND.Write_DevicesTime, SUB_COMMAND.REMOTE, new object[] { new DATETIMEFabric(DateTime.Now) });

                // The real data table is read after the time write, and the structure built from
                // it drives the OEM name loop.
                structReadData realData = await mainWindow.ExecuteCommandAsync(COMMAND.Read_DataTableReal, SUB_COMMAND.REMOTE, null);
                PARAM.ActualStructure structure = PARAM.CreateActualStructureFromContentDT(realData.souborDT, false);

                // Nodes are scanned in index order, and each write is awaited before the next
                // node. The cast of Velicina to OBJEKTDATA throws if a node holds another type.
                // The 0d value is sent only when TypeEditActualValue reports more than 0.
                for (int i = 0; i < structure.Nodes.Count; i++)
                {
                    //retezce OEM nazvu: je-li viditelny a ma jazykovou variantu, nastavit ji na 0
                    if (Enums.In(((PARAM.OBJEKTDATA)structure.Nodes[i].Velicina).Typ, new Enums.TYP[] { Enums.TYP.OEM_7_NAME, Enums.TYP.OEM_8_NAME, Enums.TYP.OEM_12_NAME, Enums.TYP.OEM_13_NAME }))
                    {
                        PARAM.ActualNodeStructure node = structure.Nodes[i];
                        if (node.Velicina.Bit_Zobrazovat && PARAM.TypeEditActualValue(node, PARAM.ActualValueSetup.TYPEVALUE.VALUE) > 0)
                        {
                            await mainWindow.ExecuteCommandAsync(COMMAND.DT_WRITE, SUB_COMMAND.REMOTE, new object[] { node, 0d, PARAM.ActualValueSetup.TYPEVALUE.VALUE });
                        }
                    }
                }

                // The three update commands run after all OEM name writes. ParamUpdate receives a
                // one-element array whose single entry is null.
                await mainWindow.ExecuteCommandAsync(COMMAND.SUMUpdateData, SUB_COMMAND.REMOTE, null);
                await mainWindow.ExecuteCommandAsync(COMMAND.ScreenUpdateData, SUB_COMMAND.REMOTE, null);
                await mainWindow.ExecuteCommandAsync(COMMAND.ParamUpdate, SUB_COMMAND.REMOTE, new object[1]);

                // The imported file is archived and success logged only after every command above
                // has completed.
                mainWindow.ArchiveImportedFile(true, false);
                mainWindow.ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);
            }
        }
    }
}
