/*
 * Edits a device's production information in a dialog and writes it to the device. The constructor
 * fills text boxes and an OEM list from the production-info object passed in, and in legalization
 * mode disables the factory-only panels. Focused edits go through the owner window's validator and
 * are stored straight back into that same object, so it holds the last value of each field that
 * passed validation. The write button sends the object with one or more awaited driver commands
 * and, at security level ID1, also stores the signing keys found for the board serial under the
 * device serial.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using a;

namespace App
{
    public sealed partial class ConfigurationDialog : Window
    {
        /// <summary>
        /// Owner window; it supplies validation, tooltips, messages and the command path to the
        /// device.
        /// </summary>
        MainWindow main;
		/// <summary>
		/// Edited in place by the change handlers and passed whole to every device command in
		/// SaveToDevice; the dialog keeps no separate copy, so closing it does not undo edits.
		/// </summary>
		Telves.Comms.Core.DataFabric.VyrobniInformaceFabric productionInfo;
        /// <summary>
        /// Chooses the mode for both the constructor layout and SaveToDevice: true sends only the
        /// factory lock command, false runs the signing path.
        /// </summary>
        bool legalization;

        /// <summary>
        /// Field values are assigned while no text box has focus and the OEM list is closed, so the
        /// change handlers below do not write them back into info.
        /// </summary>
        public ConfigurationDialog(MainWindow owner, Telves.Comms.Core.DataFabric.VyrobniInformaceFabric info, bool isLegalization, bool option, Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATAKONST systemData)
        {
            InitializeComponent();
            main = owner;
            main.ConfigureWindow(this);
            productionInfo = info;
            legalization = isLegalization;

            if (legalization)
            {
                // A zero out-of-factory value disables the whole scroll viewer, and with it every
                // control inside.
                if (productionInfo.OutOfFactoryAssembly == 0x00)
                    scrollViewer.IsEnabled = false;

                // Legalization makes these factory fields read-only; the other panels stay
                // editable unless the scroll viewer was disabled above.
                oemPanel.IsEnabled = false;
                outOfFactoryPanel.IsEnabled = false;
                boardSerialPanel.IsEnabled = false;
                hardwareVersionPanel.IsEnabled = false;
                modificationPanel.IsEnabled = false;
                mainBoardDailyChargePanel.IsEnabled = false;
                mccRestrictionPanel.IsEnabled = false; 

                // Hidden keeps the panel's layout space. The factory lock choice is only read on
                // the non-legalization path of SaveToDevice.
                factoryLockPanel.Visibility = Visibility.Hidden;
                groupBox.Header = dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.dje_qPQGCYPEHAE4TLJ9L3HVU3MZ5SX_ejd;
            }
            else
            {
                groupBox.Header = dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.dje_qDVCFYUHEB3W3BRSZWCZ8UFUL3S_ejd;

                // Outside legalization each sensitive field gets an info icon whose tooltip is a
                // warning panel built by the owner.
                variantInfoImage.Visibility = Visibility.Visible;
                displayInfoImage.Visibility = Visibility.Visible;
                peripheryInfoImage.Visibility = Visibility.Visible;
                inputBoardIdInfoImage.Visibility = Visibility.Visible;
                outOfFactoryInfoImage.Visibility = Visibility.Visible;
                mccRestrictionInfoImage.Visibility = Visibility.Visible;
                variantInfoImage.ToolTip = main.CreateWarningPanel(am.la(-1429863600));
                inputBoardIdInfoImage.ToolTip = main.CreateWarningPanel(am.la(-1429863811));
                displayInfoImage.ToolTip = main.CreateWarningPanel(am.la(-1429863727));
                peripheryInfoImage.ToolTip = main.CreateWarningPanel(am.la(-1429863994));
                outOfFactoryInfoImage.ToolTip = main.CreateWarningPanel(am.la(-1429862856));
                mccRestrictionInfoImage.ToolTip = main.CreateWarningPanel(am.la(-1429862987));
                // 10000 ms keeps each warning open for ten seconds instead of the WPF default
                // duration.
                ToolTipService.SetShowDuration(variantInfoImage, 10000);
                ToolTipService.SetShowDuration(inputBoardIdInfoImage, 10000);
                ToolTipService.SetShowDuration(displayInfoImage, 10000);
                ToolTipService.SetShowDuration(peripheryInfoImage, 10000);
                ToolTipService.SetShowDuration(outOfFactoryInfoImage, 10000);
                ToolTipService.SetShowDuration(mccRestrictionInfoImage, 10000);
            }

            // Runs in both modes: it compares the decimal text of the out-of-factory byte with a
            // fixed string, and a match disables the scroll viewer.
            if(productionInfo.OutOfFactoryAssembly.ToString()== am.la(-1429789332))
                scrollViewer.IsEnabled = false;

            // Each row's index becomes the item's Tag. The Tag therefore holds the row index, not
            // the item's position in the combo box.
            var oemVersions = Telves.Comms.Core.DataFabric.PARAM.GetVersionOEM();

            for (int i = 0; i < oemVersions.Rows.Count; i++)
            {
                var row = oemVersions.Rows[i];
                var item = new ComboBoxItem();
                switch (i)
                {
                    // Row 6 is left out. Because continue skips Items.Add, every later row sits
                    // one position lower in the combo box, for example row 7 at index 6.
                    case 6:
                        continue;
                    case 12:
                        // For row 12 only the first five characters of the third column are shown,
                        // followed by a fixed suffix. This requires that text to be at least five
                        // characters long.
                        item.Content = row[2].ToString().Substring(0, 5) + am.la(-1429861562); break;
                    default:
                        item.Content = row[2].ToString(); break;
                }
                item.Tag = i;

                oemComboBox.Items.Add(item);
            }

            deviceSerialTextBox.Text = productionInfo.VyrobniCisloPristroje.ToString();
            identificationTextBox.Text = productionInfo.IdentifikacniCislo;
            variantTextBox.Text = productionInfo.Varianta.ToString();
            deviceIdTextBox.Text = productionInfo.DeviceID.ToString();
            // Selects by Tag rather than by position because of the skipped row. With no match the
            // selection stays as it was, and the loop does not stop at the first hit.
            for (int i = 0; i < oemComboBox.Items.Count; i++)
            {
                // The Tag is cast to the OEM enum before it is compared with the stored value.
                if ((Telves.Comms.Core.Enums.OEM_Version)(((ComboBoxItem)oemComboBox.Items.GetItemAt(i)).Tag) == productionInfo.oem)
                {
                    oemComboBox.SelectedIndex = i;
                }
            }
            displayTextBox.Text = productionInfo.Display.ToString();
            displayDailyChargeTextBox.Text = productionInfo.DispDailyChrg.ToString();
            // The text is read back with DisplayMode.FieldIndex.HexUInt, so the format used here has to parse under
            // that rule.
            peripheryTextBox.Text = string.Format(am.la(-1429861548), productionInfo.Periferie.ToString(am.la(-1429791539)));

            outOfFactoryTextBox.Text = productionInfo.OutOfFactoryAssembly.ToString();
            boardSerialTextBox.Text = productionInfo.VyrobniCisloDesky.ToString();
            hardwareVersionTextBox.Text = productionInfo.VerzeHW.ToString();
            modificationTextBox.Text = productionInfo.Modifikace.ToString();
            mainBoardDailyChargeTextBox.Text = productionInfo.MainBoardDailyChrg.ToString();

            inputBoardSerialTextBox.Text = productionInfo.InputBoardSN.ToString();
            inputBoardVersionTextBox.Text = productionInfo.InputBoardVersion.ToString();
            inputBoardVariantTextBox.Text = productionInfo.InputBoardVar.ToString();
            inputBoardIdTextBox.Text = productionInfo.InputBoardID.ToString();
            inputBoardDailyChargeTextBox.Text = productionInfo.InputBoardDailyChrg.ToString();

            // Four MCC restriction slots are shown, so the array must have at least four elements.
            mccRestriction1TextBox.Text = productionInfo.MCCRestriction[0].ToString();
            mccRestriction2TextBox.Text = productionInfo.MCCRestriction[1].ToString();
            mccRestriction3TextBox.Text = productionInfo.MCCRestriction[2].ToString();
            mccRestriction4TextBox.Text = productionInfo.MCCRestriction[3].ToString();

            // For either of these two system-data types the input board panel is hidden. Its boxes
            // are still filled above, and productionInfo keeps those values.
            if (main.IsConstTypeCode139(systemData) || main.IsConstTypeCode136(systemData))
                inputBoardPanel.Visibility = Visibility.Hidden;

        }

        public void HelpCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        /// <summary>
        /// Closing keeps every edit already written into productionInfo; nothing is rolled back.
        /// </summary>
        public void CloseCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }

        private void OemComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // IsDropDownOpen is false while the constructor sets SelectedIndex, so only user picks
            // change productionInfo.oem. Picks made with the list closed are not stored, which is
            // why the key handler below opens it.
            if (((ComboBox)sender).IsDropDownOpen && sender == oemComboBox && oemComboBox.SelectedItem != null)
                productionInfo.oem = (Telves.Comms.Core.Enums.OEM_Version)((ComboBoxItem)oemComboBox.SelectedItem).Tag;
        }

        private void OemComboBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Any key except Escape opens the list, so a keyboard selection happens with
            // IsDropDownOpen true and passes the check in OemComboBox_SelectionChanged.
            if (e.Key != Key.Escape)
                ((ComboBox)sender).IsDropDownOpen = true;
        }

        private void WriteButton_Click(object sender, RoutedEventArgs e)
        {
            // SaveToDevice is async void, so this returns at its first await, and nothing here
            // disables the button while commands run.
            SaveToDevice(sender);
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {

            try
            {
                // Only the focused box is handled, so the constructor's fills write nothing back.
                // An empty box is skipped, and text that fails validation leaves the stored value
                // as it was; for example, clearing the variant box keeps the previous Varianta.
                if (((TextBox)sender).IsFocused && ((TextBox)sender).Text != string.Empty)
                {
                    // Each field is parsed twice: once for the HasError check and again to read Value.
                    // Value is then cast to the type of the target field.
                    if (sender == deviceSerialTextBox && !main.ValidateTextBox(deviceSerialTextBox, DisplayMode.FieldIndex.UInt).HasError)
                    {
                        productionInfo.VyrobniCisloPristroje = (uint)main.ValidateTextBox(deviceSerialTextBox, DisplayMode.FieldIndex.UInt).Value;
                    }
                    // The identification number is copied without validation; any non-empty text
                    // is accepted.
                    if (sender == identificationTextBox)
                        productionInfo.IdentifikacniCislo = identificationTextBox.Text;

                    if (sender == variantTextBox && !main.ValidateTextBox(variantTextBox, DisplayMode.FieldIndex.Byte).HasError)
                    {
                        productionInfo.Varianta = (byte)main.ValidateTextBox(variantTextBox, DisplayMode.FieldIndex.Byte).Value;
                    }

                    if (sender == deviceIdTextBox && !main.ValidateTextBox(deviceIdTextBox, DisplayMode.FieldIndex.Byte).HasError)
                    {
                        productionInfo.DeviceID = (byte)main.ValidateTextBox(deviceIdTextBox, DisplayMode.FieldIndex.Byte).Value;
                    }

                    if (sender == displayTextBox && !main.ValidateTextBox(displayTextBox, DisplayMode.FieldIndex.Byte).HasError)
                    {
                        productionInfo.Display = (byte)main.ValidateTextBox(displayTextBox, DisplayMode.FieldIndex.Byte).Value;
                    }

                    if (sender == displayDailyChargeTextBox && !main.ValidateTextBox(displayDailyChargeTextBox, DisplayMode.FieldIndex.Float).HasError)
                    {
                        productionInfo.DispDailyChrg = (float)main.ValidateTextBox(displayDailyChargeTextBox, DisplayMode.FieldIndex.Float).Value;
                    }
                    // Parsed as hex, to match the format the constructor used to display
                    // Periferie.
                    if (sender == peripheryTextBox && !main.ValidateTextBox(peripheryTextBox, DisplayMode.FieldIndex.HexUInt).HasError)
                    {
                        productionInfo.Periferie = (uint)main.ValidateTextBox(peripheryTextBox, DisplayMode.FieldIndex.HexUInt).Value;
                    }

                    if (sender == outOfFactoryTextBox && !main.ValidateTextBox(outOfFactoryTextBox, DisplayMode.FieldIndex.Byte).HasError)
                    {
                        productionInfo.OutOfFactoryAssembly = (byte)main.ValidateTextBox(outOfFactoryTextBox, DisplayMode.FieldIndex.Byte).Value;
                    }
                    if (sender == boardSerialTextBox && !main.ValidateTextBox(boardSerialTextBox, DisplayMode.FieldIndex.UInt).HasError)
                    {
                            productionInfo.VyrobniCisloDesky = (uint)main.ValidateTextBox(boardSerialTextBox, DisplayMode.FieldIndex.UInt).Value;
                    }
                    if (sender == hardwareVersionTextBox && !main.ValidateTextBox(hardwareVersionTextBox, DisplayMode.FieldIndex.Byte).HasError)
                    {
                        productionInfo.VerzeHW = (byte)main.ValidateTextBox(hardwareVersionTextBox, DisplayMode.FieldIndex.Byte).Value;
                    }
                    if (sender == modificationTextBox && !main.ValidateTextBox(modificationTextBox, DisplayMode.FieldIndex.Char).HasError)
                    {
                        productionInfo.Modifikace = (char)main.ValidateTextBox(modificationTextBox, DisplayMode.FieldIndex.Char).Value;
                    }
                    if (sender == mainBoardDailyChargeTextBox && !main.ValidateTextBox(mainBoardDailyChargeTextBox, DisplayMode.FieldIndex.Float).HasError)
                    {
                        productionInfo.MainBoardDailyChrg = (float)main.ValidateTextBox(mainBoardDailyChargeTextBox, DisplayMode.FieldIndex.Float).Value;
                    }

                    if (sender == inputBoardSerialTextBox && !main.ValidateTextBox(inputBoardSerialTextBox, DisplayMode.FieldIndex.UInt).HasError)
                    {
                        productionInfo.InputBoardSN = (uint)main.ValidateTextBox(inputBoardSerialTextBox, DisplayMode.FieldIndex.UInt).Value;
                    }
                    if (sender == inputBoardVersionTextBox && !main.ValidateTextBox(inputBoardVersionTextBox, DisplayMode.FieldIndex.Byte).HasError)
                    {
                        productionInfo.InputBoardVersion = (byte)main.ValidateTextBox(inputBoardVersionTextBox, DisplayMode.FieldIndex.Byte).Value;
                    }
                    if (sender == inputBoardVariantTextBox && !main.ValidateTextBox(inputBoardVariantTextBox, DisplayMode.FieldIndex.Char).HasError)
                    {
                        productionInfo.InputBoardVar = (char)main.ValidateTextBox(inputBoardVariantTextBox, DisplayMode.FieldIndex.Char).Value;
                    }
                    if (sender == inputBoardIdTextBox && !main.ValidateTextBox(inputBoardIdTextBox, DisplayMode.FieldIndex.UShort).HasError)
                    {
                        productionInfo.InputBoardID = (ushort)main.ValidateTextBox(inputBoardIdTextBox, DisplayMode.FieldIndex.UShort).Value;
                    }
                    if (sender == inputBoardDailyChargeTextBox && !main.ValidateTextBox(inputBoardDailyChargeTextBox, DisplayMode.FieldIndex.Float).HasError)
                    {
                        productionInfo.InputBoardDailyChrg = (float)main.ValidateTextBox(inputBoardDailyChargeTextBox, DisplayMode.FieldIndex.Float).Value;
                    }
                    // Each MCC slot is validated as a signed short and written to its own array
                    // element.
                    if (sender == mccRestriction1TextBox && !main.ValidateTextBox(mccRestriction1TextBox, DisplayMode.FieldIndex.Short).HasError)
                    {
                        productionInfo.MCCRestriction[0] = (short)main.ValidateTextBox(mccRestriction1TextBox, DisplayMode.FieldIndex.Short).Value;
                    }
                    if (sender == mccRestriction2TextBox && !main.ValidateTextBox(mccRestriction2TextBox, DisplayMode.FieldIndex.Short).HasError)
                    {
                        productionInfo.MCCRestriction[1] = (short)main.ValidateTextBox(mccRestriction2TextBox, DisplayMode.FieldIndex.Short).Value;
                    }
                    if (sender == mccRestriction3TextBox && !main.ValidateTextBox(mccRestriction3TextBox, DisplayMode.FieldIndex.Short).HasError)
                    {
                        productionInfo.MCCRestriction[2] = (short)main.ValidateTextBox(mccRestriction3TextBox, DisplayMode.FieldIndex.Short).Value;
                    }
                    if (sender == mccRestriction4TextBox && !main.ValidateTextBox(mccRestriction4TextBox, DisplayMode.FieldIndex.Short).HasError)
                    {
                        productionInfo.MCCRestriction[3] = (short)main.ValidateTextBox(mccRestriction4TextBox, DisplayMode.FieldIndex.Short).Value;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failing parse or cast is reported as an error, and the field keeps its
                // previous value.
                main.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// async void: an exception escaping here would reach the dispatcher, so everything is
        /// inside the try and goes to HandleCommError.
        /// </summary>
        async void SaveToDevice(object sender)
        {
            try
            {
                // Only the write button starts a save.
                if (sender == writeButton)
                {
                    // One array carries productionInfo to every command below.
                    object[] parameters = new object[] { productionInfo };
                    if (legalization)
                    {
                        // Legalization sends just the factory lock; no signing or key handling
                        // follows.
                        await main.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.CMD_FACTORY_LOCK, 0, parameters);
                    }
                    else
                    {
                        // The signing sequence runs only for the SYSTEM software variant. Other
                        // variants go straight to the security level check.
                        if (AHoHASP.HASP.HaspInfo.VariantaSW == AHoHASP.HASP.HASP_Info.VARIANT_SW.SYSTEM)
                        {
                            // Order matters: the device's confirm result is a byte array that
                            // SignPCB uses to sign productionInfo, and only after that is the
                            // signature verified. An exception at any step stops the rest,
                            // including the optional factory lock.
                            var result = await main.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.CMD_DEVICE_CONFIRM_SIGNATURE, 0, parameters);
                            productionInfo.SignPCB((byte[])result.dataObject);
                            await main.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.CMD_DEVICE_VERIFY_SIGNATURE, 0, parameters);
                            // IsChecked is bool?, so == true treats null as unchecked.
                            if (factoryLockCheckBox.IsChecked == true)
                                await main.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.CMD_FACTORY_LOCK, 0, parameters);
                        }

                        // If DeviceDriver is not a ElgasIIDriver, the cast throws and the catch below
                        // reports it. The signing already sent to the device stays in place.
                        if (((Telves.Comms.Core.Drivers.ElgasII.ElgasIIDriver)main.DeviceDriver).requestFactory.elgasIIDevice.InformaceZabezpeceniPristroj.UrovenBezpecosti == Telves.Comms.Core.Enums.UROVEN_BEZPECNOSTI.ID1)
                        {
                            byte[][] keys = null; string[] keyNames = null;
                            // Keys are loaded under the board serial and saved under both board
                            // and device serials. The steps after PGPSetPelmelioKey succeeds
                            // repeat this against another storage.
                            KeyManager.ClassKeyManager.Load(KeyManager.EnumKey.PELMELIO12_SIGN, productionInfo.VyrobniCisloDesky, ref keys, ref keyNames);
                            // Save takes both serials, so the keys found for the board serial are
                            // stored for the device serial as well.
                            KeyManager.ClassKeyManager.Save(KeyManager.EnumKey.PELMELIO12_SIGN, productionInfo.VyrobniCisloDesky, productionInfo.VyrobniCisloPristroje, ref keys, ref keyNames);

                            // When PGPSetPelmelioKey returns false, the second storage is not
                            // touched and only an error message is shown. The save still ends with
                            // the message below.
                            if (KeyManager.ClassKeyManager.PGPSetPelmelioKey())
                            {
                                // Switches storage before Load and Save are repeated, so the
                                // second pair works on the storage selected here.
                                KeyManager.ClassKeyManager.SetStorage(am.la(-1429786840), string.Empty);

                                byte[][] storedKeys = null; string[] storedKeyNames = null;
                                KeyManager.ClassKeyManager.Load(KeyManager.EnumKey.PELMELIO12_SIGN, productionInfo.VyrobniCisloDesky, ref storedKeys, ref storedKeyNames);
                                KeyManager.ClassKeyManager.Save(KeyManager.EnumKey.PELMELIO12_SIGN, productionInfo.VyrobniCisloDesky, productionInfo.VyrobniCisloPristroje, ref storedKeys, ref storedKeyNames);
                                var keyHandler = new KeyImportWindow(main);
                                // A KeyImportWindow is created here only to call
                                // SaveStorageSettings with the owner; it is not shown.
                                keyHandler.SaveStorageSettings();
                                storedKeys = null; storedKeyNames = null; keyHandler = null;
                            }
                            else
                                main.ShowError(am.la(-1429863632));

                            // Drops the references to the key arrays once the key handling is
                            // done.
                            keys = null; keyNames = null;
                        }
                    }

                    // Reached only when every awaited command succeeded. Any exception skips this
                    // and goes to HandleCommError instead.
                    main.ShowMessage(dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.bma());
                    parameters = null;
                }
            }
            catch (Exception ex)
            {
                // Any steps already completed on the device before the failure stay in place; this
                // handler does not undo them.
                main.HandleCommError(ex);
            }
        }
    }
}
