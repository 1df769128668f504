using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace a
{
    public sealed partial class dje_qJFL6P4HAZBX3WD6GEDEQ982H3SFJ8XSHH74UF26E7J6E9H3QBXYA_ejd : Window
    {
        dje_qX9T58LKJ7AFXE4D55PBSEBBNGBL5BZU6U9K5DV7NK75YCHSGGR9A_ejd main;
		/// <summary>
		/// The handlers edit this object in place as the user types, and Write sends this same
		/// object, so the device only gets what was changed here.
		/// </summary>
		Telves.Comms.Core.DataFabric.VyrobniInformaceFabric productionInfo;
        bool legalization;

        /// <summary>
        /// Sets the dialog's mode once: in legalization mode most board fields are locked and Write
        /// always sends a factory lock; otherwise every field is editable and info icons with
        /// tooltips are shown.
        /// </summary>
        public dje_qJFL6P4HAZBX3WD6GEDEQ982H3SFJ8XSHH74UF26E7J6E9H3QBXYA_ejd(dje_qX9T58LKJ7AFXE4D55PBSEBBNGBL5BZU6U9K5DV7NK75YCHSGGR9A_ejd owner, Telves.Comms.Core.DataFabric.VyrobniInformaceFabric info, bool isLegalization, bool option, Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATAKONST systemData)
        {
            InitializeComponent();
            main = owner;
            main.jvl(this);
            productionInfo = info;
            legalization = isLegalization;

            if (legalization)
            {
                // The Write button sits inside scrollViewer, so when OutOfFactoryAssembly is 0 the
                // whole dialog becomes read-only and nothing can be written.
                if (productionInfo.OutOfFactoryAssembly == 0x00)
                    scrollViewer.IsEnabled = false;

                oemPanel.IsEnabled = false;
                outOfFactoryPanel.IsEnabled = false;
                boardSerialPanel.IsEnabled = false;
                hardwareVersionPanel.IsEnabled = false;
                modificationPanel.IsEnabled = false;
                mainBoardDailyChargePanel.IsEnabled = false;
                mccRestrictionPanel.IsEnabled = false; 

                // Hidden keeps the checkbox's layout space, unlike Collapsed. The checkbox does
                // not matter here, because legalization always sends the factory lock.
                factoryLockPanel.Visibility = Visibility.Hidden;
                groupBox.Header = dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.dje_qPQGCYPEHAE4TLJ9L3HVU3MZ5SX_ejd;
            }
            else
            {
                groupBox.Header = dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.dje_qDVCFYUHEB3W3BRSZWCZ8UFUL3S_ejd;

                variantInfoImage.Visibility = Visibility.Visible;
                displayInfoImage.Visibility = Visibility.Visible;
                peripheryInfoImage.Visibility = Visibility.Visible;
                inputBoardIdInfoImage.Visibility = Visibility.Visible;
                outOfFactoryInfoImage.Visibility = Visibility.Visible;
                mccRestrictionInfoImage.Visibility = Visibility.Visible;
                variantInfoImage.ToolTip = main.jvo(am.la(-1429863600));
                inputBoardIdInfoImage.ToolTip = main.jvo(am.la(-1429863811));
                displayInfoImage.ToolTip = main.jvo(am.la(-1429863727));
                peripheryInfoImage.ToolTip = main.jvo(am.la(-1429863994));
                outOfFactoryInfoImage.ToolTip = main.jvo(am.la(-1429862856));
                mccRestrictionInfoImage.ToolTip = main.jvo(am.la(-1429862987));
                // 10000 ms keeps these longer help texts up for 10 seconds instead of the WPF
                // default of 5.
                ToolTipService.SetShowDuration(variantInfoImage, 10000);
                ToolTipService.SetShowDuration(inputBoardIdInfoImage, 10000);
                ToolTipService.SetShowDuration(displayInfoImage, 10000);
                ToolTipService.SetShowDuration(peripheryInfoImage, 10000);
                ToolTipService.SetShowDuration(outOfFactoryInfoImage, 10000);
                ToolTipService.SetShowDuration(mccRestrictionInfoImage, 10000);
            }

            if(outOfFactoryTextBox.Text== am.la(-1429789332))
                scrollViewer.IsEnabled = false;

            var oemVersions = Telves.Comms.Core.DataFabric.PARAM.GetVersionOEM();

            for (int i = 0; i < oemVersions.Rows.Count; i++)
            {
                var row = oemVersions.Rows[i];
                var item = new ComboBoxItem();
                // Row 6 is never added, so combo positions and row indexes differ from row 7 on.
                // Tag keeps the row index, and that index is what gets cast to OEM_Version.
                switch (i)
                {
                    case 6:
                        continue;
                    case 12:
                        item.Content = row[2].ToString().Substring(0, 5) + am.la(-1429861562); break;
                    default:
                        item.Content = row[2].ToString(); break;
                }
                item.Tag = i;

                oemComboBox.Items.Add(item);
            }

            // These assignments raise TextChanged, but the handler ignores boxes without focus, so
            // loading never writes back into productionInfo.
            deviceSerialTextBox.Text = productionInfo.VyrobniCisloPristroje.ToString();
            identificationTextBox.Text = productionInfo.IdentifikacniCislo;
            variantTextBox.Text = productionInfo.Varianta.ToString();
            deviceIdTextBox.Text = productionInfo.DeviceID.ToString();
            // Matches on Tag rather than on position because row 6 is skipped. There is no break,
            // so the last match wins. If nothing matches, no item is selected.
            for (int i = 0; i < oemComboBox.Items.Count; i++)
            {
                if ((Telves.Comms.Core.Enums.OEM_Version)(((ComboBoxItem)oemComboBox.Items.GetItemAt(i)).Tag) == productionInfo.oem)
                {
                    oemComboBox.SelectedIndex = i;
                }
            }
            displayTextBox.Text = productionInfo.Display.ToString();
            displayDailyChargeTextBox.Text = productionInfo.DispDailyChrg.ToString();
            // The text is read back with e.al.HexUInt, so the format used here has to parse under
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

            // MCCRestriction must have at least four entries; the same indexes 0 to 3 are written
            // in TextBox_TextChanged.
            mccRestriction1TextBox.Text = productionInfo.MCCRestriction[0].ToString();
            mccRestriction2TextBox.Text = productionInfo.MCCRestriction[1].ToString();
            mccRestriction3TextBox.Text = productionInfo.MCCRestriction[2].ToString();
            mccRestriction4TextBox.Text = productionInfo.MCCRestriction[3].ToString();

            // Hidden, not Collapsed, so the layout keeps its size when the input-board rows are
            // not shown.
            if (main.jsb(systemData) || main.jsc(systemData))
                inputBoardPanel.Visibility = Visibility.Hidden;

        }

        public void HelpCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void CloseCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }

        private void OemComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Acts only while the drop-down is open. Selections made in code, such as
            // SelectedIndex in the constructor, leave productionInfo.oem alone.
            if (((ComboBox)sender).IsDropDownOpen && sender == oemComboBox && oemComboBox.SelectedItem != null)
                productionInfo.oem = (Telves.Comms.Core.Enums.OEM_Version)((ComboBoxItem)oemComboBox.SelectedItem).Tag;
        }

        private void OemComboBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Any key except Escape opens the drop-down, so keyboard changes also go through the
            // check in OemComboBox_SelectionChanged.
            if (e.Key != Key.Escape)
                ((ComboBox)sender).IsDropDownOpen = true;
        }

        private void WriteButton_Click(object sender, RoutedEventArgs e)
        {
            SaveToDevice(sender);
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {

            try
            {
                // Empty text is skipped, so clearing a box keeps the last value in productionInfo.
                // A box that fails the check keeps the last value too.
                if (((TextBox)sender).IsFocused && ((TextBox)sender).Text != string.Empty)
                {
                    // Each field is parsed twice: once for the kew check and again to read kex.
                    // kex is then cast to the type of the target field.
                    if (sender == deviceSerialTextBox && !main.jvn(deviceSerialTextBox, e.al.UInt).kew)
                    {
                        productionInfo.VyrobniCisloPristroje = (uint)main.jvn(deviceSerialTextBox, e.al.UInt).kex;
                    }
                    // Stored as raw text with no parse, so any string is accepted.
                    if (sender == identificationTextBox)
                        productionInfo.IdentifikacniCislo = identificationTextBox.Text;

                    if (sender == variantTextBox && !main.jvn(variantTextBox, e.al.Byte).kew)
                    {
                        productionInfo.Varianta = (byte)main.jvn(variantTextBox, e.al.Byte).kex;
                    }

                    if (sender == deviceIdTextBox && !main.jvn(deviceIdTextBox, e.al.Byte).kew)
                    {
                        productionInfo.DeviceID = (byte)main.jvn(deviceIdTextBox, e.al.Byte).kex;
                    }

                    if (sender == displayTextBox && !main.jvn(displayTextBox, e.al.Byte).kew)
                    {
                        productionInfo.Display = (byte)main.jvn(displayTextBox, e.al.Byte).kex;
                    }

                    if (sender == displayDailyChargeTextBox && !main.jvn(displayDailyChargeTextBox, e.al.Float).kew)
                    {
                        productionInfo.DispDailyChrg = (float)main.jvn(displayDailyChargeTextBox, e.al.Float).kex;
                    }
                    if (sender == peripheryTextBox && !main.jvn(peripheryTextBox, e.al.HexUInt).kew)
                    {
                        productionInfo.Periferie = (uint)main.jvn(peripheryTextBox, e.al.HexUInt).kex;
                    }

                    if (sender == outOfFactoryTextBox && !main.jvn(outOfFactoryTextBox, e.al.Byte).kew)
                    {
                        productionInfo.OutOfFactoryAssembly = (byte)main.jvn(outOfFactoryTextBox, e.al.Byte).kex;
                    }
                    if (sender == boardSerialTextBox && !main.jvn(boardSerialTextBox, e.al.UInt).kew)
                    {
                            productionInfo.VyrobniCisloDesky = (uint)main.jvn(boardSerialTextBox, e.al.UInt).kex;
                    }
                    if (sender == hardwareVersionTextBox && !main.jvn(hardwareVersionTextBox, e.al.Byte).kew)
                    {
                        productionInfo.VerzeHW = (byte)main.jvn(hardwareVersionTextBox, e.al.Byte).kex;
                    }
                    if (sender == modificationTextBox && !main.jvn(modificationTextBox, e.al.Char).kew)
                    {
                        productionInfo.Modifikace = (char)main.jvn(modificationTextBox, e.al.Char).kex;
                    }
                    if (sender == mainBoardDailyChargeTextBox && !main.jvn(mainBoardDailyChargeTextBox, e.al.Float).kew)
                    {
                        productionInfo.MainBoardDailyChrg = (float)main.jvn(mainBoardDailyChargeTextBox, e.al.Float).kex;
                    }

                    if (sender == inputBoardSerialTextBox && !main.jvn(inputBoardSerialTextBox, e.al.UInt).kew)
                    {
                        productionInfo.InputBoardSN = (uint)main.jvn(inputBoardSerialTextBox, e.al.UInt).kex;
                    }
                    if (sender == inputBoardVersionTextBox && !main.jvn(inputBoardVersionTextBox, e.al.Byte).kew)
                    {
                        productionInfo.InputBoardVersion = (byte)main.jvn(inputBoardVersionTextBox, e.al.Byte).kex;
                    }
                    if (sender == inputBoardVariantTextBox && !main.jvn(inputBoardVariantTextBox, e.al.Char).kew)
                    {
                        productionInfo.InputBoardVar = (char)main.jvn(inputBoardVariantTextBox, e.al.Char).kex;
                    }
                    if (sender == inputBoardIdTextBox && !main.jvn(inputBoardIdTextBox, e.al.UShort).kew)
                    {
                        productionInfo.InputBoardID = (ushort)main.jvn(inputBoardIdTextBox, e.al.UShort).kex;
                    }
                    if (sender == inputBoardDailyChargeTextBox && !main.jvn(inputBoardDailyChargeTextBox, e.al.Float).kew)
                    {
                        productionInfo.InputBoardDailyChrg = (float)main.jvn(inputBoardDailyChargeTextBox, e.al.Float).kex;
                    }
                    if (sender == mccRestriction1TextBox && !main.jvn(mccRestriction1TextBox, e.al.Short).kew)
                    {
                        productionInfo.MCCRestriction[0] = (short)main.jvn(mccRestriction1TextBox, e.al.Short).kex;
                    }
                    if (sender == mccRestriction2TextBox && !main.jvn(mccRestriction2TextBox, e.al.Short).kew)
                    {
                        productionInfo.MCCRestriction[1] = (short)main.jvn(mccRestriction2TextBox, e.al.Short).kex;
                    }
                    if (sender == mccRestriction3TextBox && !main.jvn(mccRestriction3TextBox, e.al.Short).kew)
                    {
                        productionInfo.MCCRestriction[2] = (short)main.jvn(mccRestriction3TextBox, e.al.Short).kex;
                    }
                    if (sender == mccRestriction4TextBox && !main.jvn(mccRestriction4TextBox, e.al.Short).kew)
                    {
                        productionInfo.MCCRestriction[3] = (short)main.jvn(mccRestriction4TextBox, e.al.Short).kex;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure shows only the message and leaves the dialog open, with earlier field
                // values kept.
                main.jum(ex.Message);
            }
        }

        /// <summary>
        /// async void: an exception escaping here would reach the dispatcher, so everything is
        /// inside the try and goes to jwj.
        /// </summary>
        async void SaveToDevice(object sender)
        {
            try
            {
                if (sender == writeButton)
                {
                    object[] parameters = new object[] { productionInfo };
                    if (legalization)
                    {
                        // Sent whether or not the hidden factoryLockCheckBox is checked.
                        await main.jva(Telves.Comms.Core.Drivers.ElgasII.COMMAND.CMD_FACTORY_LOCK, 0, parameters);
                    }
                    else
                    {
                        // Only the SYSTEM software variant signs. Other variants go straight to
                        // the security-level check.
                        if (AHoHASP.HASP.HaspInfo.VariantaSW == AHoHASP.HASP.HASP_Info.VARIANT_SW.SYSTEM)
                        {
                            // Order matters: the confirm result is applied by SignPCB before
                            // verify is sent, and the optional factory lock comes last, after a
                            // signature has been checked.
                            var result = await main.jva(Telves.Comms.Core.Drivers.ElgasII.COMMAND.CMD_DEVICE_CONFIRM_SIGNATURE, 0, parameters);
                            productionInfo.SignPCB((byte[])result.dataObject);
                            await main.jva(Telves.Comms.Core.Drivers.ElgasII.COMMAND.CMD_DEVICE_VERIFY_SIGNATURE, 0, parameters);
                            // IsChecked is bool?, so an indeterminate state counts as unchecked.
                            if (factoryLockCheckBox.IsChecked == true)
                                await main.jva(Telves.Comms.Core.Drivers.ElgasII.COMMAND.CMD_FACTORY_LOCK, 0, parameters);
                        }

                        // If jjl is not a ElgasIIDriver, the cast throws and the catch below
                        // reports it. The signing already sent to the device stays in place.
                        if (((Telves.Comms.Core.Drivers.ElgasII.ElgasIIDriver)main.jjl).requestFactory.elgasIIDevice.InformaceZabezpeceniPristroj.UrovenBezpecosti == Telves.Comms.Core.Enums.UROVEN_BEZPECNOSTI.ID1)
                        {
                            byte[][] keys = null; string[] keyNames = null;
                            // Keys are loaded under the board serial and saved under both board
                            // and device serials. The steps after PGPSetPelmelioKey succeeds
                            // repeat this against another storage.
                            KeyManager.ClassKeyManager.Load(KeyManager.EnumKey.PELMELIO12_SIGN, productionInfo.VyrobniCisloDesky, ref keys, ref keyNames);
                            KeyManager.ClassKeyManager.Save(KeyManager.EnumKey.PELMELIO12_SIGN, productionInfo.VyrobniCisloDesky, productionInfo.VyrobniCisloPristroje, ref keys, ref keyNames);

                            if (KeyManager.ClassKeyManager.PGPSetPelmelioKey())
                            {
                                KeyManager.ClassKeyManager.SetStorage(am.la(-1429786840), string.Empty);

                                byte[][] storedKeys = null; string[] storedKeyNames = null;
                                KeyManager.ClassKeyManager.Load(KeyManager.EnumKey.PELMELIO12_SIGN, productionInfo.VyrobniCisloDesky, ref storedKeys, ref storedKeyNames);
                                KeyManager.ClassKeyManager.Save(KeyManager.EnumKey.PELMELIO12_SIGN, productionInfo.VyrobniCisloDesky, productionInfo.VyrobniCisloPristroje, ref storedKeys, ref storedKeyNames);
                                var keyHandler = new dje_q6B8J6CQ4RWXVFBQ384LDCWXS5WH5DQHXUAGGWF57HG3DUQYV3BXQ_ejd(main);
                                keyHandler.cuq();
                                storedKeys = null; storedKeyNames = null; keyHandler = null;
                            }
                            else
                                main.jum(am.la(-1429863632));

                            keys = null; keyNames = null;
                        }
                    }

                    // Reached only when every awaited command succeeded. Any exception skips this
                    // and goes to jwj instead.
                    main.juk(dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.bma());
                    parameters = null;
                }
            }
            catch (Exception ex)
            {
                main.jwj(ex);
            }
        }
    }
}
