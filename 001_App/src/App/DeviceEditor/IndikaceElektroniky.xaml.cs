using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;
using Telves.Comms.Win;
using static Telves.Comms.Core.Drivers.ElgasII;

namespace App.DeviceEditor
{
    public sealed partial class IndikaceElektroniky : Window
    {
        const int SkippedOemIndex = 6;

        const int ShortNameOemIndex = 12;

        readonly MainWindow mainWindow;

        readonly VyrobniInformaceFabric productionInfo;

        readonly bool limitedMode;

        public IndikaceElektroniky(MainWindow owner, VyrobniInformaceFabric info, bool limited, bool reserved,
            PARAM.SYSTEMDATAKONST systemData)
        {
            InitializeComponent();
            mainWindow = owner;
            mainWindow.ecr(this);
            productionInfo = info;
            limitedMode = limited;
            // Limited mode can only write the VIN record. It locks the OEM version, the board
            // identity, the charge rows and the MCC row, and hides the confirmation checkbox that
            // only the full path reads.
            if (limitedMode)
            {
                // A value of zero locks the whole scrolling area, so nothing can be edited.
                if (productionInfo.OutOfFactoryAssembly == 0)
                {
                    contentScroll.IsEnabled = false;
                }
                oemVersionRow.IsEnabled = false;
                settingsRow10.IsEnabled = false;
                settingsRow11.IsEnabled = false;
                settingsRow12.IsEnabled = false;
                settingsRow13.IsEnabled = false;
                settingsRow14.IsEnabled = false;
                settingsRow21.IsEnabled = false;
                settingsRow22.Visibility = Visibility.Hidden;
                headerGroup.Header = ResourceStrings.dje_qQJ958L2Y7YVV2KPUSD7D4FDFSZ_ejd;
            }
            else
            {
                headerGroup.Header = ResourceStrings.dje_q234NJW69346EW4DS7T9LX5KXEA_ejd;
                settingsRow19.ToolTip = mainWindow.ecu("Délka stroje v ml (počítadlo ODO)");
                settingsRow07.ToolTip = mainWindow.ecu("Počítadlo složení Hz povodňové kopie");
                settingsRow09.ToolTip = mainWindow.ecu("Speciální délkový kompensační faktor v procentech");
                settingsRow10.ToolTip = mainWindow.ecu("Výrobní číslo desky hlavního modulu z údajů LICENCE.dat");
                // 10000 ms keeps these tooltips open for 10 seconds instead of the WPF default.
                ToolTipService.SetShowDuration(settingsRow19, 10000);
                ToolTipService.SetShowDuration(settingsRow07, 10000);
                ToolTipService.SetShowDuration(settingsRow09, 10000);
                ToolTipService.SetShowDuration(settingsRow10, 10000);
            }
            if (outOfFactoryBox.Text == StringLookup.Lookup(-1721603563))
            {
                contentScroll.IsEnabled = false;
            }
            System.Data.DataTable oemTable = PARAM.GetVersionOEM();
            // Each item's Tag holds the table row index, not its position in the combo box. After
            // the skipped row the two differ by one, so selection must always go through Tag.
            for (int oem = 0; oem < oemTable.Rows.Count; oem++)
            {
                System.Data.DataRow row = oemTable.Rows[oem];
                ComboBoxItem item = new ComboBoxItem();
                if (oem == SkippedOemIndex)
                {
                    continue;
                }
                if (oem == ShortNameOemIndex)
                {
                    // Substring throws ArgumentOutOfRangeException if this row's name is shorter
                    // than five characters.
                    item.Content = row[2].ToString().Substring(0, 5) + " v.x.";
                }
                else
                {
                    item.Content = row[2].ToString();
                }
                item.Tag = oem;
                oemVersionBox.Items.Add(item);
            }

            serialNumberBox.Text = productionInfo.VyrobniCisloPristroje.ToString();
            identificationBox.Text = productionInfo.IdentifikacniCislo;
            variantBox.Text = productionInfo.Varianta.ToString();
            deviceIdBox.Text = productionInfo.DeviceID.ToString();
            // There is no break, so the last matching item wins. If the stored OEM matches no
            // item, the box stays unselected.
            for (int oem = 0; oem < oemVersionBox.Items.Count; oem++)
            {
                // Tag holds a boxed int, so this unboxing requires OEM_Version to have int as its
                // underlying type. Otherwise it throws InvalidCastException.
                if ((Enums.OEM_Version)((ComboBoxItem)oemVersionBox.Items[oem]).Tag == productionInfo.oem)
                {
                    oemVersionBox.SelectedIndex = oem;
                }
            }

            displayBox.Text = productionInfo.Display.ToString();
            displayDailyChargeBox.Text = productionInfo.DispDailyChrg.ToString();
            // Pads to nine digits, for example 1234 shows as "000001234". Values of ten digits
            // print in full.
            peripheryBox.Text = string.Format("{0}", productionInfo.Periferie.ToString("000000000"));
            outOfFactoryBox.Text = productionInfo.OutOfFactoryAssembly.ToString();
            boardSerialBox.Text = productionInfo.VyrobniCisloDesky.ToString();
            hardwareVersionBox.Text = productionInfo.VerzeHW.ToString();
            modificationBox.Text = productionInfo.Modifikace.ToString();
            mainBoardDailyChargeBox.Text = productionInfo.MainBoardDailyChrg.ToString();
            inputBoardSerialBox.Text = productionInfo.InputBoardSN.ToString();
            inputBoardVersionBox.Text = productionInfo.InputBoardVersion.ToString();
            inputBoardVariantBox.Text = productionInfo.InputBoardVar.ToString();
            inputBoardIdBox.Text = productionInfo.InputBoardID.ToString();
            inputBoardChargeBox.Text = productionInfo.InputBoardDailyChrg.ToString();
            mccRestrictionBox0.Text = productionInfo.MCCRestriction[0].ToString();
            mccRestrictionBox1.Text = productionInfo.MCCRestriction[1].ToString();
            mccRestrictionBox2.Text = productionInfo.MCCRestriction[2].ToString();
            mccRestrictionBox3.Text = productionInfo.MCCRestriction[3].ToString();
            // The input board rows are only hidden. Their values are still loaded into
            // productionInfo and written back with the rest.
            if (((PARAM.OBJEKTDATA)systemData).Typ == Enums.TYP.Typ01)
            {
                settingsRow15.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Help is bound here only so the window handles the command. It does nothing.
        /// </summary>
        public void OnExecutedNoOp(object sender, ExecutedRoutedEventArgs args)
        {
        }

        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs args)
        {
            Close();
        }

        void OnOemSelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            // Only changes made with the drop-down open are stored. This keeps the SelectedIndex
            // set in the constructor from writing back into productionInfo.
            if (((ComboBox)sender).IsDropDownOpen)
            {
                if (sender == oemVersionBox)
                {
                    if (oemVersionBox.SelectedItem != null)
                    {
                        productionInfo.oem = (Enums.OEM_Version)((ComboBoxItem)oemVersionBox.SelectedItem).Tag;
                    }
                }
            }
        }

        void OnOemPreviewKeyDown(object sender, KeyEventArgs args)
        {
            // Any key but Escape opens the drop-down, so keyboard changes still pass the
            // IsDropDownOpen check. Escape is left free to close it.
            if (args.Key != Key.Escape)
            {
                ((ComboBox)sender).IsDropDownOpen = true;
            }
        }

        void OnTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs args)
        {
            try
            {
                // Focus is required, so the constructor filling the boxes never writes back. An
                // empty box is ignored, and clearing a field keeps its previous value in
                // productionInfo.
                if (((System.Windows.Controls.TextBox)sender).IsFocused && ((System.Windows.Controls.TextBox)sender).Text != string.Empty)
                {
                    // A field is stored only when efw is false. Otherwise productionInfo keeps its
                    // old value while the box shows the new text.
                    if (sender == serialNumberBox && !mainWindow.ect((System.Windows.Controls.TextBox)serialNumberBox, AccessMode.ValueKind.uint_).efw)
                    {
                        productionInfo.VyrobniCisloPristroje = (uint)mainWindow.ect((System.Windows.Controls.TextBox)serialNumberBox, AccessMode.ValueKind.uint_).efx;
                    }

                    // The identification number is stored as raw text, with no conversion.
                    if (sender == identificationBox)
                    {
                        productionInfo.IdentifikacniCislo = identificationBox.Text;
                    }

                    if (sender == variantBox && !mainWindow.ect((System.Windows.Controls.TextBox)variantBox, AccessMode.ValueKind.byte_).efw)
                    {
                        productionInfo.Varianta = (byte)mainWindow.ect((System.Windows.Controls.TextBox)variantBox, AccessMode.ValueKind.byte_).efx;
                    }

                    if (sender == deviceIdBox && !mainWindow.ect((System.Windows.Controls.TextBox)deviceIdBox, AccessMode.ValueKind.byte_).efw)
                    {
                        productionInfo.DeviceID = (byte)mainWindow.ect((System.Windows.Controls.TextBox)deviceIdBox, AccessMode.ValueKind.byte_).efx;
                    }

                    if (sender == displayBox && !mainWindow.ect((System.Windows.Controls.TextBox)displayBox, AccessMode.ValueKind.byte_).efw)
                    {
                        productionInfo.Display = (byte)mainWindow.ect((System.Windows.Controls.TextBox)displayBox, AccessMode.ValueKind.byte_).efx;
                    }

                    if (sender == displayDailyChargeBox && !mainWindow.ect((System.Windows.Controls.TextBox)displayDailyChargeBox, AccessMode.ValueKind._float).efw)
                    {
                        productionInfo.DispDailyChrg = (float)mainWindow.ect((System.Windows.Controls.TextBox)displayDailyChargeBox, AccessMode.ValueKind._float).efx;
                    }

                    if (sender == peripheryBox && !mainWindow.ect((System.Windows.Controls.TextBox)peripheryBox, AccessMode.ValueKind.uint32_t).efw)
                    {
                        productionInfo.Periferie = (uint)mainWindow.ect((System.Windows.Controls.TextBox)peripheryBox, AccessMode.ValueKind.uint32_t).efx;
                    }

                    if (sender == outOfFactoryBox && !mainWindow.ect((System.Windows.Controls.TextBox)outOfFactoryBox, AccessMode.ValueKind.byte_).efw)
                    {
                        productionInfo.OutOfFactoryAssembly = (byte)mainWindow.ect((System.Windows.Controls.TextBox)outOfFactoryBox, AccessMode.ValueKind.byte_).efx;
                    }

                    if (sender == boardSerialBox && !mainWindow.ect((System.Windows.Controls.TextBox)boardSerialBox, AccessMode.ValueKind.uint_).efw)
                    {
                        productionInfo.VyrobniCisloDesky = (uint)mainWindow.ect((System.Windows.Controls.TextBox)boardSerialBox, AccessMode.ValueKind.uint_).efx;
                    }

                    if (sender == hardwareVersionBox && !mainWindow.ect((System.Windows.Controls.TextBox)hardwareVersionBox, AccessMode.ValueKind.byte_).efw)
                    {
                        productionInfo.VerzeHW = (byte)mainWindow.ect((System.Windows.Controls.TextBox)hardwareVersionBox, AccessMode.ValueKind.byte_).efx;
                    }

                    if (sender == modificationBox && !mainWindow.ect((System.Windows.Controls.TextBox)modificationBox, AccessMode.ValueKind.char_).efw)
                    {
                        productionInfo.Modifikace = (char)mainWindow.ect((System.Windows.Controls.TextBox)modificationBox, AccessMode.ValueKind.char_).efx;
                    }

                    if (sender == mainBoardDailyChargeBox && !mainWindow.ect((System.Windows.Controls.TextBox)mainBoardDailyChargeBox, AccessMode.ValueKind._float).efw)
                    {
                        productionInfo.MainBoardDailyChrg = (float)mainWindow.ect((System.Windows.Controls.TextBox)mainBoardDailyChargeBox, AccessMode.ValueKind._float).efx;
                    }

                    if (sender == inputBoardSerialBox && !mainWindow.ect((System.Windows.Controls.TextBox)inputBoardSerialBox, AccessMode.ValueKind.uint_).efw)
                    {
                        productionInfo.InputBoardSN = (uint)mainWindow.ect((System.Windows.Controls.TextBox)inputBoardSerialBox, AccessMode.ValueKind.uint_).efx;
                    }

                    if (sender == inputBoardVersionBox && !mainWindow.ect((System.Windows.Controls.TextBox)inputBoardVersionBox, AccessMode.ValueKind.byte_).efw)
                    {
                        productionInfo.InputBoardVersion = (byte)mainWindow.ect((System.Windows.Controls.TextBox)inputBoardVersionBox, AccessMode.ValueKind.byte_).efx;
                    }

                    if (sender == inputBoardVariantBox && !mainWindow.ect((System.Windows.Controls.TextBox)inputBoardVariantBox, AccessMode.ValueKind.char_).efw)
                    {
                        productionInfo.InputBoardVar = (char)mainWindow.ect((System.Windows.Controls.TextBox)inputBoardVariantBox, AccessMode.ValueKind.char_).efx;
                    }

                    if (sender == inputBoardIdBox && !mainWindow.ect((System.Windows.Controls.TextBox)inputBoardIdBox, AccessMode.ValueKind.ushort_).efw)
                    {
                        productionInfo.InputBoardID = (ushort)mainWindow.ect((System.Windows.Controls.TextBox)inputBoardIdBox, AccessMode.ValueKind.ushort_).efx;
                    }

                    if (sender == inputBoardChargeBox && !mainWindow.ect((System.Windows.Controls.TextBox)inputBoardChargeBox, AccessMode.ValueKind._float).efw)
                    {
                        productionInfo.InputBoardDailyChrg = (float)mainWindow.ect((System.Windows.Controls.TextBox)inputBoardChargeBox, AccessMode.ValueKind._float).efx;
                    }

                    if (sender == mccRestrictionBox0 && !mainWindow.ect((System.Windows.Controls.TextBox)mccRestrictionBox0, AccessMode.ValueKind.int32_t).efw)
                    {
                        productionInfo.MCCRestriction[0] = (short)mainWindow.ect((System.Windows.Controls.TextBox)mccRestrictionBox0, AccessMode.ValueKind.int32_t).efx;
                    }

                    if (sender == mccRestrictionBox1 && !mainWindow.ect((System.Windows.Controls.TextBox)mccRestrictionBox1, AccessMode.ValueKind.int32_t).efw)
                    {
                        productionInfo.MCCRestriction[1] = (short)mainWindow.ect((System.Windows.Controls.TextBox)mccRestrictionBox1, AccessMode.ValueKind.int32_t).efx;
                    }

                    if (sender == mccRestrictionBox2 && !mainWindow.ect((System.Windows.Controls.TextBox)mccRestrictionBox2, AccessMode.ValueKind.int32_t).efw)
                    {
                        productionInfo.MCCRestriction[2] = (short)mainWindow.ect((System.Windows.Controls.TextBox)mccRestrictionBox2, AccessMode.ValueKind.int32_t).efx;
                    }

                    if (sender == mccRestrictionBox3 && !mainWindow.ect((System.Windows.Controls.TextBox)mccRestrictionBox3, AccessMode.ValueKind.int32_t).efw)
                    {
                        productionInfo.MCCRestriction[3] = (short)mainWindow.ect((System.Windows.Controls.TextBox)mccRestrictionBox3, AccessMode.ValueKind.int32_t).efx;
                    }
                }
            }
            catch (Exception ex)
            {
                // A conversion exception is only reported. The field being edited keeps its
                // previous value.
                mainWindow.ebs(ex.Message);
            }
        }

        void OnApplyClick(object sender, RoutedEventArgs args)
        {
            // ApplyChangesAsync is async void, so it must catch its own exceptions. Any that
            // escaped would be raised on the dispatcher rather than returned here.
            ApplyChangesAsync(sender);
        }

        async void ApplyChangesAsync(object sender)
        {
            try
            {
                if (sender == applyButton)
                {
                    // The same array, holding the same productionInfo instance, goes to every
                    // write. Changes made by SignPCB are therefore included in each later write.
                    object[] r = new object[1] {productionInfo};
                    // Limited mode writes only the VIN record and never signs.
                    if (limitedMode)
                    {
                        await mainWindow.ecg(COMMAND._WRITE_VIN, SUB_COMMAND._DEFAULT_SUBCOMMAND, r);
                    }
                    else if (KeyManager.ClassKeyManager.ConnectHASP().VariantaSW == AHoHASP.HASP.HASP_Info.VARIANT_SW._100)
                    {
                        // The current VIN data is read first because SignPCB needs those bytes.
                        // The signature must exist before the collector write below.
                        structReadData weu = await mainWindow.ecg(COMMAND._READ_VIN, SUB_COMMAND._DEFAULT_SUBCOMMAND, null);
                        productionInfo.SignPCB((byte[])weu.dataObject);
                        await mainWindow.ecg(COMMAND._WRITE_COLLECTOR, SUB_COMMAND._DEFAULT_SUBCOMMAND, r);
                        // The VIN write in full mode happens only when the checkbox is ticked. It
                        // comes after the collector write, so it also carries the signed data.
                        if (confirmCheckBox.IsChecked == true)
                        {
                            await mainWindow.ecg(COMMAND._WRITE_VIN, SUB_COMMAND._DEFAULT_SUBCOMMAND, r);
                        }
                    }
                    mainWindow.ebq(ItemStyles.GetWarningPrefix());
                }
            }
            catch (Exception ex)
            {
                // A failed command stops the sequence at that step. Earlier writes stay on the
                // device.
                mainWindow.edn(ex);
            }
        }
    }
}
