/*
 * Shows a window for viewing and editing a device's production information, held in a
 * VyrobniInformaceFabric object, and sends it back to the device. The constructor fills the text
 * boxes and an OEM combo box from that object and, in limited mode, disables or hides most rows.
 * The text and selection handlers write each validated user edit straight into that same shared
 * object, gated on focus or an open drop-down so that the constructor's own filling never writes
 * back. The apply handler then passes the object to the owner window's device operations, and the
 * sequence it runs depends on limited mode and the software variant reported by the HASP key
 * manager.
 */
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
        /// <summary>
        /// Row index in the OEM version table that never gets a combo box item. Because of this
        /// gap, items after it sit one position lower than their table row, so each item keeps its
        /// row index in Tag.
        /// </summary>
        const int SkippedOemIndex = 6;

        /// <summary>
        /// Row index in the OEM version table whose name is cut to its first five characters plus "
        /// v.x." in the combo box.
        /// </summary>
        const int ShortNameOemIndex = 12;

        /// <summary>
        /// Owner window that lays out this window, validates text input, shows errors and messages,
        /// and runs every device command.
        /// </summary>
        readonly App.ParamEditor.MainWindow mainWindow;

        /// <summary>
        /// Object edited in place by every handler and sent as the single payload of the write
        /// commands. Since the code assigns its fields through a readonly field, it is a reference
        /// type, and changes made here are seen by later device calls.
        /// </summary>
        readonly VyrobniInformaceFabric productionInfo;

        /// <summary>
        /// When true, most rows are locked and Apply sends only the write-VIN command.
        /// </summary>
        readonly bool limitedMode;

        /// <summary>
        /// The reserved flag is not read. systemData is cast to PARAM.OBJEKTDATA to check the
        /// device type, so the caller must pass a value that supports that cast.
        /// </summary>
        public IndikaceElektroniky(App.ParamEditor.MainWindow owner, VyrobniInformaceFabric info, bool limited, bool reserved,
            PARAM.SYSTEMDATAKONST systemData)
        {
            InitializeComponent();
            mainWindow = owner;
            // Layout is applied right after InitializeComponent so that the named controls exist
            // before the owner configures this window.
            mainWindow.ConfigureWindowLayout(this);
            productionInfo = info;
            limitedMode = limited;
            if (limitedMode)
            {
                // In limited mode, a zero factory-assembly value locks the whole scroll area, not
                // just the individual rows below.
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
                // The header text comes from a resource entry that differs between limited and
                // full mode.
                headerGroup.Header = ResourceStrings.dje_qQJ958L2Y7YVV2KPUSD7D4FDFSZ_ejd;
            }
            else
            {
                headerGroup.Header = ResourceStrings.dje_q234NJW69346EW4DS7T9LX5KXEA_ejd;
                // Only full mode gets these explanatory tooltips. Each one stays visible for 10000
                // ms (10 s) instead of the WPF default.
                settingsRow19.ToolTip = mainWindow.BuildErrorPanel("Délka stroje v ml (počítadlo ODO)");
                settingsRow07.ToolTip = mainWindow.BuildErrorPanel("Počítadlo složení Hz povodňové kopie");
                settingsRow09.ToolTip = mainWindow.BuildErrorPanel("Speciální délkový kompensační faktor v procentech");
                settingsRow10.ToolTip = mainWindow.BuildErrorPanel("Výrobní číslo desky hlavního modulu z údajů LICENCE.dat");
                ToolTipService.SetShowDuration(settingsRow19, 10000);
                ToolTipService.SetShowDuration(settingsRow07, 10000);
                ToolTipService.SetShowDuration(settingsRow09, 10000);
                ToolTipService.SetShowDuration(settingsRow10, 10000);
            }
            // The value is compared as text against a looked-up string. On a match the whole
            // scroll area is disabled, whatever the mode.
            if (productionInfo.OutOfFactoryAssembly.ToString() == StringLookup.Lookup(-1721603563))
            {
                contentScroll.IsEnabled = false;
            }
            System.Data.DataTable oemTable = PARAM.GetVersionOEM();
            for (int oem = 0; oem < oemTable.Rows.Count; oem++)
            {
                System.Data.DataRow row = oemTable.Rows[oem];
                ComboBoxItem item = new ComboBoxItem();
                // The item is created before this check, but for the skipped row it is simply
                // dropped and never added.
                if (oem == SkippedOemIndex)
                {
                    continue;
                }
                if (oem == ShortNameOemIndex)
                {
                    // Substring(0, 5) requires the name to have at least five characters; a
                    // shorter name throws here, and the constructor does not catch it.
                    item.Content = row[2].ToString().Substring(0, 5) + " v.x.";
                }
                else
                {
                    item.Content = row[2].ToString();
                }
                // Tag stores the table row index rather than the item position. Example: table row
                // 7 becomes item 6 because row 6 is skipped, yet its Tag is still 7.
                item.Tag = oem;
                oemVersionBox.Items.Add(item);
            }

            serialNumberBox.Text = productionInfo.VyrobniCisloPristroje.ToString();
            identificationBox.Text = productionInfo.IdentifikacniCislo;
            variantBox.Text = productionInfo.Varianta.ToString();
            deviceIdBox.Text = productionInfo.DeviceID.ToString();
            for (int oem = 0; oem < oemVersionBox.Items.Count; oem++)
            {
                // Selection is matched by Tag and not by position, which keeps it correct across
                // the skipped row. If no Tag matches the stored OEM value, the box is left with no
                // selection.
                if ((Enums.OEM_Version)((ComboBoxItem)oemVersionBox.Items[oem]).Tag == productionInfo.oem)
                {
                    // Setting SelectedIndex here fires OnOemSelectionChanged, but the drop-down is
                    // closed, so that handler does not write the value back.
                    oemVersionBox.SelectedIndex = oem;
                }
            }

            displayBox.Text = productionInfo.Display.ToString();
            displayDailyChargeBox.Text = productionInfo.DispDailyChrg.ToString();
            // The value is zero-padded to nine digits, so 1234 shows as "000001234". OnTextChanged
            // parses it back as UInt32.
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
            // MCCRestriction is indexed 0 to 3, so it must hold at least four elements or this
            // line throws.
            mccRestrictionBox0.Text = productionInfo.MCCRestriction[0].ToString();
            mccRestrictionBox1.Text = productionInfo.MCCRestriction[1].ToString();
            mccRestrictionBox2.Text = productionInfo.MCCRestriction[2].ToString();
            mccRestrictionBox3.Text = productionInfo.MCCRestriction[3].ToString();
            // Device type Typ01 hides settings row 15. For other types it stays visible.
            if (((PARAM.OBJEKTDATA)systemData).Typ == Enums.TYP.Typ01)
            {
                settingsRow15.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Command handler that accepts the command and does nothing.
        /// </summary>
        public void OnExecutedNoOp(object sender, ExecutedRoutedEventArgs args)
        {
        }

        /// <summary>
        /// Closing only discards the window. Any edits are already stored in the shared production
        /// object, but they reach the device only through Apply.
        /// </summary>
        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs args)
        {
            Close();
        }

        /// <summary>
        /// Writes the chosen OEM back only while the drop-down is open. This keeps the selection
        /// set in the constructor from being written back. The Tag is unboxed straight to
        /// Enums.OEM_Version.
        /// </summary>
        void OnOemSelectionChanged(object sender, SelectionChangedEventArgs args)
        {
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
            // Opening the drop-down on any key except Escape lets a keyboard selection pass the
            // IsDropDownOpen check in OnOemSelectionChanged.
            if (args.Key != Key.Escape)
            {
                ((ComboBox)sender).IsDropDownOpen = true;
            }
        }

        void OnTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs args)
        {
            try
            {
                // The focus check skips every change made in code, such as the initial filling in
                // the constructor. Empty text is skipped as well, so clearing a box keeps the last
                // stored value.
                if (((System.Windows.Controls.TextBox)sender).IsFocused && ((System.Windows.Controls.TextBox)sender).Text != string.Empty)
                {
                    // Each numeric branch calls ValidateTextBox twice, once to check validity and
                    // once to read Value. If the text is invalid, the stored field keeps its
                    // previous value.
                    if (sender == serialNumberBox && !mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)serialNumberBox, App.ParamEditor.AppConstants.FieldRole.UInt32).IsInvalid)
                    {
                        productionInfo.VyrobniCisloPristroje = (uint)mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)serialNumberBox, App.ParamEditor.AppConstants.FieldRole.UInt32).Value;
                    }

                    if (sender == identificationBox)
                    {
                        // The identification number is copied as raw text, with no validation.
                        productionInfo.IdentifikacniCislo = identificationBox.Text;
                    }

                    if (sender == variantBox && !mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)variantBox, App.ParamEditor.AppConstants.FieldRole.Byte).IsInvalid)
                    {
                        productionInfo.Varianta = (byte)mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)variantBox, App.ParamEditor.AppConstants.FieldRole.Byte).Value;
                    }

                    if (sender == deviceIdBox && !mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)deviceIdBox, App.ParamEditor.AppConstants.FieldRole.Byte).IsInvalid)
                    {
                        productionInfo.DeviceID = (byte)mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)deviceIdBox, App.ParamEditor.AppConstants.FieldRole.Byte).Value;
                    }

                    if (sender == displayBox && !mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)displayBox, App.ParamEditor.AppConstants.FieldRole.Byte).IsInvalid)
                    {
                        productionInfo.Display = (byte)mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)displayBox, App.ParamEditor.AppConstants.FieldRole.Byte).Value;
                    }

                    // Float fields go through the Float role. The validated Value is cast down, so
                    // the stored float can lose precision.
                    if (sender == displayDailyChargeBox && !mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)displayDailyChargeBox, App.ParamEditor.AppConstants.FieldRole.Float).IsInvalid)
                    {
                        productionInfo.DispDailyChrg = (float)mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)displayDailyChargeBox, App.ParamEditor.AppConstants.FieldRole.Float).Value;
                    }

                    if (sender == peripheryBox && !mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)peripheryBox, App.ParamEditor.AppConstants.FieldRole.UInt32).IsInvalid)
                    {
                        productionInfo.Periferie = (uint)mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)peripheryBox, App.ParamEditor.AppConstants.FieldRole.UInt32).Value;
                    }

                    if (sender == outOfFactoryBox && !mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)outOfFactoryBox, App.ParamEditor.AppConstants.FieldRole.Byte).IsInvalid)
                    {
                        productionInfo.OutOfFactoryAssembly = (byte)mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)outOfFactoryBox, App.ParamEditor.AppConstants.FieldRole.Byte).Value;
                    }

                    if (sender == boardSerialBox && !mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)boardSerialBox, App.ParamEditor.AppConstants.FieldRole.UInt32).IsInvalid)
                    {
                        productionInfo.VyrobniCisloDesky = (uint)mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)boardSerialBox, App.ParamEditor.AppConstants.FieldRole.UInt32).Value;
                    }

                    if (sender == hardwareVersionBox && !mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)hardwareVersionBox, App.ParamEditor.AppConstants.FieldRole.Byte).IsInvalid)
                    {
                        productionInfo.VerzeHW = (byte)mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)hardwareVersionBox, App.ParamEditor.AppConstants.FieldRole.Byte).Value;
                    }

                    // Modifikace and InputBoardVar are single characters, validated with the Char
                    // role and cast to char.
                    if (sender == modificationBox && !mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)modificationBox, App.ParamEditor.AppConstants.FieldRole.Char).IsInvalid)
                    {
                        productionInfo.Modifikace = (char)mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)modificationBox, App.ParamEditor.AppConstants.FieldRole.Char).Value;
                    }

                    if (sender == mainBoardDailyChargeBox && !mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)mainBoardDailyChargeBox, App.ParamEditor.AppConstants.FieldRole.Float).IsInvalid)
                    {
                        productionInfo.MainBoardDailyChrg = (float)mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)mainBoardDailyChargeBox, App.ParamEditor.AppConstants.FieldRole.Float).Value;
                    }

                    if (sender == inputBoardSerialBox && !mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)inputBoardSerialBox, App.ParamEditor.AppConstants.FieldRole.UInt32).IsInvalid)
                    {
                        productionInfo.InputBoardSN = (uint)mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)inputBoardSerialBox, App.ParamEditor.AppConstants.FieldRole.UInt32).Value;
                    }

                    if (sender == inputBoardVersionBox && !mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)inputBoardVersionBox, App.ParamEditor.AppConstants.FieldRole.Byte).IsInvalid)
                    {
                        productionInfo.InputBoardVersion = (byte)mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)inputBoardVersionBox, App.ParamEditor.AppConstants.FieldRole.Byte).Value;
                    }

                    if (sender == inputBoardVariantBox && !mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)inputBoardVariantBox, App.ParamEditor.AppConstants.FieldRole.Char).IsInvalid)
                    {
                        productionInfo.InputBoardVar = (char)mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)inputBoardVariantBox, App.ParamEditor.AppConstants.FieldRole.Char).Value;
                    }

                    if (sender == inputBoardIdBox && !mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)inputBoardIdBox, App.ParamEditor.AppConstants.FieldRole.UInt16).IsInvalid)
                    {
                        productionInfo.InputBoardID = (ushort)mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)inputBoardIdBox, App.ParamEditor.AppConstants.FieldRole.UInt16).Value;
                    }

                    if (sender == inputBoardChargeBox && !mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)inputBoardChargeBox, App.ParamEditor.AppConstants.FieldRole.Float).IsInvalid)
                    {
                        productionInfo.InputBoardDailyChrg = (float)mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)inputBoardChargeBox, App.ParamEditor.AppConstants.FieldRole.Float).Value;
                    }

                    // The four MCC restriction boxes map one-to-one onto array slots 0 to 3, each
                    // validated as Int16.
                    if (sender == mccRestrictionBox0 && !mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)mccRestrictionBox0, App.ParamEditor.AppConstants.FieldRole.Int16).IsInvalid)
                    {
                        productionInfo.MCCRestriction[0] = (short)mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)mccRestrictionBox0, App.ParamEditor.AppConstants.FieldRole.Int16).Value;
                    }

                    if (sender == mccRestrictionBox1 && !mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)mccRestrictionBox1, App.ParamEditor.AppConstants.FieldRole.Int16).IsInvalid)
                    {
                        productionInfo.MCCRestriction[1] = (short)mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)mccRestrictionBox1, App.ParamEditor.AppConstants.FieldRole.Int16).Value;
                    }

                    if (sender == mccRestrictionBox2 && !mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)mccRestrictionBox2, App.ParamEditor.AppConstants.FieldRole.Int16).IsInvalid)
                    {
                        productionInfo.MCCRestriction[2] = (short)mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)mccRestrictionBox2, App.ParamEditor.AppConstants.FieldRole.Int16).Value;
                    }

                    if (sender == mccRestrictionBox3 && !mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)mccRestrictionBox3, App.ParamEditor.AppConstants.FieldRole.Int16).IsInvalid)
                    {
                        productionInfo.MCCRestriction[3] = (short)mainWindow.ValidateTextBox((System.Windows.Controls.TextBox)mccRestrictionBox3, App.ParamEditor.AppConstants.FieldRole.Int16).Value;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception thrown while converting or storing a value is shown as an error,
                // and the window stays open.
                mainWindow.ShowError(ex.Message);
            }
        }

        void OnApplyClick(object sender, RoutedEventArgs args)
        {
            // The call is not awaited. Because ApplyChangesAsync is async void, the click handler
            // returns straight away, and errors are handled inside that method.
            ApplyChangesAsync(sender);
        }

        async void ApplyChangesAsync(object sender)
        {
            try
            {
                // The method acts only when the sender is the Apply button. Any other sender does
                // nothing, and no message is shown.
                if (sender == applyButton)
                {
                    // The same production object is the payload of every write below, so changes
                    // made by SignPCB are included in the later writes.
                    object[] r = new object[1] {productionInfo};
                    if (limitedMode)
                    {
                        // Limited mode sends only the write-VIN command with the edited data, with
                        // no read or signing step.
                        await mainWindow.ExecuteDeviceOperationAsync(COMMAND._WRITE_VIN, SUB_COMMAND._DEFAULT_SUBCOMMAND, r);
                    }
                    else if (KeyManager.ClassKeyManager.ConnectHASP().VariantaSW == AHoHASP.HASP.HASP_Info.VARIANT_SW._100)
                    {
                        // The read must come first because its raw byte payload is the input to
                        // SignPCB. The dataObject is cast to byte[], so any other payload type
                        // throws and the error is reported by the catch below.
                        structReadData weu = await mainWindow.ExecuteDeviceOperationAsync(COMMAND._READ_VIN, SUB_COMMAND._DEFAULT_SUBCOMMAND, null);
                        productionInfo.SignPCB((byte[])weu.dataObject);
                        // The collector write always runs in this branch. The VIN write that
                        // follows runs only when the confirm box is ticked, since IsChecked is a
                        // nullable bool and only true counts.
                        await mainWindow.ExecuteDeviceOperationAsync(COMMAND._WRITE_COLLECTOR, SUB_COMMAND._DEFAULT_SUBCOMMAND, r);
                        if (confirmCheckBox.IsChecked == true)
                        {
                            await mainWindow.ExecuteDeviceOperationAsync(COMMAND._WRITE_VIN, SUB_COMMAND._DEFAULT_SUBCOMMAND, r);
                        }
                    }
                    // This message is shown after every Apply-button run that did not throw,
                    // including the case where the software variant matched neither branch and
                    // nothing was sent.
                    mainWindow.ShowMessage(ItemStyles.GetWarningPrefix());
                }
            }
            catch (Exception ex)
            {
                // Any failed device operation ends the sequence at that step, so later writes do
                // not run. The exception is shown through the owner window.
                mainWindow.ShowExceptionMessage(ex);
            }
        }
    }
}
