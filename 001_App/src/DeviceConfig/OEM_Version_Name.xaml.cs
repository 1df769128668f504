/*
 * Shows a device's production record in a window and writes the user's edits back into the same
 * record object. The constructor registers the window with the host, locks most panels or sets
 * tooltips depending on the daily-change flag, fills the OEM list from a parameter table and
 * copies each record value into its box. TextChange and the OEM combo handler parse edits through
 * the host and store them only when parsing succeeds. The read button then passes that record to
 * one or two host commands and logs a confirmation.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using Common;

namespace DeviceConfig
{
    /// <summary>
    /// Interaction logic for OEM_Version_Name.xaml
    /// </summary>
    public sealed partial class DeviceConfigWindow : Window
    {
        /// <summary>
        /// Host that does parsing, translation, logging and command execution for this window.
        /// </summary>
        ConfigHost telvesFiscalControl;
        /// <summary>
        /// Record shown by the window; every accepted edit is written into it, and Send passes it
        /// to the host commands.
        /// </summary>
        VyrobniInformaceFabric fabricVyrobInfo;
        /// <summary>
        /// Set once in the constructor; it decides which panels are locked and which commands Send
        /// runs.
        /// </summary>
        bool dailyChange;

        public DeviceConfigWindow(ConfigHost telvesFiscalControl, VyrobniInformaceFabric fab, bool DailyChange)
        {
            InitializeComponent();
            this.telvesFiscalControl = telvesFiscalControl;
            // Registration happens before any field is filled, right after InitializeComponent
            // creates the controls.
            telvesFiscalControl.RegisterControl(this);
            fabricVyrobInfo = fab;
            dailyChange = DailyChange;
            // In daily-change mode the identity and board panels are disabled and the OEM
            // visibility panel is collapsed, so only the other fields stay editable.
            if (dailyChange == true)
            {
                DeviceIdPanel.IsEnabled = false;
                PeripheryPanel.IsEnabled = false;
                OutOfFactoryPanel.IsEnabled = false;
                BoardSerialPanel.IsEnabled = false;
                HardwareVersionPanel.IsEnabled = false;
                ModificationPanel.IsEnabled = false;
                InputBoardDailyChargePanel.IsEnabled = false;
                OemVisibilityPanel.Visibility = Visibility.Collapsed;
            }
            else
            {
                // Tooltip texts go through the host's Lang call before they are shown.
                InputBoardVariantPanel.ToolTip = this.telvesFiscalControl.Lang("Kódování displeje");
                OemPanel.ToolTip = this.telvesFiscalControl.Lang("Kod OEM verze//varianty (1-osvc, 2-mff, 3-ipax, 4- weike, 5-bvs, 6-zis, 7-wincor, 8-pcs, 9-total)");
                DispDailyChargePanel.ToolTip = this.telvesFiscalControl.Lang("Identifikační kód vstupní desky");
                PeripheryPanel.ToolTip = this.telvesFiscalControl.Lang("Máximální povolené denní nabití záložku vst.DPS (F/dy)");
            }

            // When the factory-assembly value prints as that nine-digit string, the whole scroll
            // area is disabled, so no field in it can be edited.
            if (fabricVyrobInfo.OutOfFactoryAssembly.ToString() == "999999999")
            {
                MainScroller.IsEnabled = false;
            }

            // Each table row becomes one combo item labelled from column 2, with the row's
            // position kept in Tag.
            DataTable dataTable = PARAM.GetVersionOEM();
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                DataRow row = dataTable.Rows[i];
                var item = new ComboBoxItem();
                // Row index 6 gets no item, so Tag 7 never appears and every later item's list
                // position is one lower than its row index.
                if (i == 6)
                {
                    continue;
                }
                else if (i == 12)
                {
                    // Row 12 is labelled with its first five characters plus " (Ext.)", so its
                    // label text needs at least five characters.
                    item.Content = row[2].ToString().Substring(0, 5) + " (Ext.)";
                }
                else
                {
                    item.Content = row[2].ToString();
                }
                // Tags start at 1: row 0 gets Tag 1, and row 12 gets Tag 13 while sitting at list
                // position 11.
                item.Tag = i + 1;
                OemComboBox.Items.Add(item);
            }

            DeviceSerialBox.Text = fabricVyrobInfo.VyrobniCisloPristroje.ToString();
            IdentificationBox.Text = fabricVyrobInfo.IdentifikacniCislo;
            VariantBox.Text = fabricVyrobInfo.Varianta.ToString();
            DeviceIdBox.Text = fabricVyrobInfo.DeviceID.ToString();
            // Finds the item whose Tag, cast to OEM_Version, equals the stored value; if several
            // match, the last one stays selected.
            for (int i = 0; i < OemComboBox.Items.Count; i++)
            {
                if ((OEM_Version)((ComboBoxItem)OemComboBox.Items[i]).Tag == fabricVyrobInfo.oem)
                    OemComboBox.SelectedIndex = i;
            }

            DisplayBox.Text = fabricVyrobInfo.Display.ToString();
            DispDailyChargeBox.Text = fabricVyrobInfo.DispDailyChrg.ToString();
            // Shown as 0x plus eight uppercase hex digits, so 255 appears as 0x000000FF.
            PeripheryBox.Text = string.Format("0x{0:X8}", fabricVyrobInfo.Periferie);
            OutOfFactoryBox.Text = fabricVyrobInfo.OutOfFactoryAssembly.ToString();
            BoardSerialBox.Text = fabricVyrobInfo.VyrobniCisloDesky.ToString();
            HardwareVersionBox.Text = fabricVyrobInfo.VerzeHW.ToString();
            ModificationBox.Text = fabricVyrobInfo.Modifikace.ToString();
            MainBoardDailyChargeBox.Text = fabricVyrobInfo.MainBoardDailyChrg.ToString();
            InputBoardSerialBox.Text = fabricVyrobInfo.InputBoardSN.ToString();
            InputBoardVersionBox.Text = fabricVyrobInfo.InputBoardVersion.ToString();
            InputBoardVariantBox.Text = fabricVyrobInfo.InputBoardVar.ToString();
            InputBoardIdBox.Text = fabricVyrobInfo.InputBoardID.ToString();
            InputBoardDailyChargeBox.Text = fabricVyrobInfo.InputBoardDailyChrg.ToString();
            // MCCRestriction needs at least four entries, one for each of the four boxes.
            MccRestrictionBox0.Text = fabricVyrobInfo.MCCRestriction[0].ToString();
            MccRestrictionBox1.Text = fabricVyrobInfo.MCCRestriction[1].ToString();
            MccRestrictionBox2.Text = fabricVyrobInfo.MCCRestriction[2].ToString();
            MccRestrictionBox3.Text = fabricVyrobInfo.MCCRestriction[3].ToString();
        }
        #region main_func

        public void HandleEmptyCommand(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void HandleCloseCommand(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }
        #endregion main_func
        /// <summary>
        /// Shared handler for all text boxes; it finds the changed box by comparing the sender to
        /// each named box.
        /// </summary>
        private void TextChange(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Filling the boxes from code does not write back, because the boxes are not
                // focused then. An empty box leaves the stored value as it was.
                if (((TextBox)sender).IsFocused && ((TextBox)sender).Text != string.Empty)

                {
                    // Each branch parses twice, once to check Error and once to read ParsedData.
                    // On a failed parse the stored value stays as it was.
                    if (sender == DeviceSerialBox && telvesFiscalControl.GetDataFromTextBox(DeviceSerialBox, FieldType.UINT).Error == false)
                        fabricVyrobInfo.VyrobniCisloPristroje = (uint)telvesFiscalControl.GetDataFromTextBox(DeviceSerialBox, FieldType.UINT).ParsedData;

                    // The identification text is stored without parsing.
                    if (sender == IdentificationBox)
                        fabricVyrobInfo.IdentifikacniCislo = IdentificationBox.Text;

                    if (sender == VariantBox && telvesFiscalControl.GetDataFromTextBox(VariantBox, FieldType.BYTE).Error == false)
                        fabricVyrobInfo.Varianta = (byte)telvesFiscalControl.GetDataFromTextBox(VariantBox, FieldType.BYTE).ParsedData;

                    if (sender == DeviceIdBox && telvesFiscalControl.GetDataFromTextBox(DeviceIdBox, FieldType.BYTE).Error == false)
                        fabricVyrobInfo.DeviceID = (byte)telvesFiscalControl.GetDataFromTextBox(DeviceIdBox, FieldType.BYTE).ParsedData;

                    if (sender == DisplayBox && telvesFiscalControl.GetDataFromTextBox(DisplayBox, FieldType.BYTE).Error == false)
                        fabricVyrobInfo.Display = (byte)telvesFiscalControl.GetDataFromTextBox(DisplayBox, FieldType.BYTE).ParsedData;

                    if (sender == DispDailyChargeBox && telvesFiscalControl.GetDataFromTextBox(DispDailyChargeBox, FieldType.FLOAT).Error == false)
                        fabricVyrobInfo.DispDailyChrg = (float)telvesFiscalControl.GetDataFromTextBox(DispDailyChargeBox, FieldType.FLOAT).ParsedData;

                    if (sender == PeripheryBox && telvesFiscalControl.GetDataFromTextBox(PeripheryBox, FieldType.UINT).Error == false)
                        fabricVyrobInfo.Periferie = (uint)telvesFiscalControl.GetDataFromTextBox(PeripheryBox, FieldType.UINT).ParsedData;

                    if (sender == OutOfFactoryBox && telvesFiscalControl.GetDataFromTextBox(OutOfFactoryBox, FieldType.BYTE).Error == false)
                        fabricVyrobInfo.OutOfFactoryAssembly = (byte)telvesFiscalControl.GetDataFromTextBox(OutOfFactoryBox, FieldType.BYTE).ParsedData;

                    if (sender == BoardSerialBox && telvesFiscalControl.GetDataFromTextBox(BoardSerialBox, FieldType.UINT).Error == false)
                        fabricVyrobInfo.VyrobniCisloDesky = (uint)telvesFiscalControl.GetDataFromTextBox(BoardSerialBox, FieldType.UINT).ParsedData;

                    if (sender == HardwareVersionBox && telvesFiscalControl.GetDataFromTextBox(HardwareVersionBox, FieldType.BYTE).Error == false)
                        fabricVyrobInfo.VerzeHW = (byte)telvesFiscalControl.GetDataFromTextBox(HardwareVersionBox, FieldType.BYTE).ParsedData;

                    if (sender == ModificationBox && telvesFiscalControl.GetDataFromTextBox(ModificationBox, FieldType.BYTE).Error == false)
                        fabricVyrobInfo.Modifikace = (byte)telvesFiscalControl.GetDataFromTextBox(ModificationBox, FieldType.BYTE).ParsedData;

                    if (sender == MainBoardDailyChargeBox && telvesFiscalControl.GetDataFromTextBox(MainBoardDailyChargeBox, FieldType.FLOAT).Error == false)
                        fabricVyrobInfo.MainBoardDailyChrg = (float)telvesFiscalControl.GetDataFromTextBox(MainBoardDailyChargeBox, FieldType.FLOAT).ParsedData;

                    if (sender == InputBoardSerialBox && telvesFiscalControl.GetDataFromTextBox(InputBoardSerialBox, FieldType.UINT).Error == false)
                        fabricVyrobInfo.InputBoardSN = (uint)telvesFiscalControl.GetDataFromTextBox(InputBoardSerialBox, FieldType.UINT).ParsedData;

                    if (sender == InputBoardVersionBox && telvesFiscalControl.GetDataFromTextBox(InputBoardVersionBox, FieldType.BYTE).Error == false)
                        fabricVyrobInfo.InputBoardVersion = (byte)telvesFiscalControl.GetDataFromTextBox(InputBoardVersionBox, FieldType.BYTE).ParsedData;

                    if (sender == InputBoardVariantBox && telvesFiscalControl.GetDataFromTextBox(InputBoardVariantBox, FieldType.BYTE).Error == false)
                        fabricVyrobInfo.InputBoardVar = (byte)telvesFiscalControl.GetDataFromTextBox(InputBoardVariantBox, FieldType.BYTE).ParsedData;

                    if (sender == InputBoardIdBox && telvesFiscalControl.GetDataFromTextBox(InputBoardIdBox, FieldType.USHORT).Error == false)
                        fabricVyrobInfo.InputBoardID = (ushort)telvesFiscalControl.GetDataFromTextBox(InputBoardIdBox, FieldType.USHORT).ParsedData;

                    if (sender == InputBoardDailyChargeBox && telvesFiscalControl.GetDataFromTextBox(InputBoardDailyChargeBox, FieldType.FLOAT).Error == false)
                        fabricVyrobInfo.InputBoardDailyChrg = (float)telvesFiscalControl.GetDataFromTextBox(InputBoardDailyChargeBox, FieldType.FLOAT).ParsedData;

                    // The four MCC boxes parse as INT16 and each writes only its own array slot.
                    if (sender == MccRestrictionBox0 && telvesFiscalControl.GetDataFromTextBox(MccRestrictionBox0, FieldType.INT16).Error == false)
                        fabricVyrobInfo.MCCRestriction[0] = (short)telvesFiscalControl.GetDataFromTextBox(MccRestrictionBox0, FieldType.INT16).ParsedData;

                    if (sender == MccRestrictionBox1 && telvesFiscalControl.GetDataFromTextBox(MccRestrictionBox1, FieldType.INT16).Error == false)
                        fabricVyrobInfo.MCCRestriction[1] = (short)telvesFiscalControl.GetDataFromTextBox(MccRestrictionBox1, FieldType.INT16).ParsedData;

                    if (sender == MccRestrictionBox2 && telvesFiscalControl.GetDataFromTextBox(MccRestrictionBox2, FieldType.INT16).Error == false)
                        fabricVyrobInfo.MCCRestriction[2] = (short)telvesFiscalControl.GetDataFromTextBox(MccRestrictionBox2, FieldType.INT16).ParsedData;

                    if (sender == MccRestrictionBox3 && telvesFiscalControl.GetDataFromTextBox(MccRestrictionBox3, FieldType.INT16).Error == false)
                        fabricVyrobInfo.MCCRestriction[3] = (short)telvesFiscalControl.GetDataFromTextBox(MccRestrictionBox3, FieldType.INT16).ParsedData;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from parsing or casting are logged, so a bad edit does not leave the
                // handler.
                telvesFiscalControl.LogCatch(ex.Message);
            }
        }

        private void OemComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only changes made while the list is open are stored, so setting SelectedIndex in the
            // constructor does not overwrite the record.
            if (((ComboBox)sender).IsDropDownOpen)
            {
                if (sender == OemComboBox && OemComboBox.SelectedItem != null)
                    fabricVyrobInfo.oem = (OEM_Version)((ComboBoxItem)OemComboBox.SelectedItem).Tag;
            }
        }

        private void buttonSend_Click(object sender, RoutedEventArgs e)
        {
            Send(sender);
        }

        private void comboOEM_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key except Escape opens the list, so keyboard selection also passes the
            // open-list check in the selection handler.
            if (e.Key != Key.Escape)
                ((ComboBox)sender).IsDropDownOpen = true;
        }
        /// <summary>
        /// Runs only for the read button. The awaits run in order, and an exception stops the rest
        /// and is logged, so the confirmation line is skipped.
        /// </summary>
        async void Send(object sender)
        {
            try
            {
                if (sender == ReadButton)
                {
                    // Daily-change mode runs only the STATUS_METROL command.
                    if (dailyChange == true)
                    {
                        await telvesFiscalControl.ExecCommand(COMMAND.STATUS_METROL, SUB_COMMAND.GET_STATUS, fabricVyrobInfo);
                    }
                    else
                    {
                        // Otherwise the CONST command runs first, then STATUS_METROL follows only
                        // when the confirm box is ticked.
                        await telvesFiscalControl.ExecCommand(COMMAND.CONST, SUB_COMMAND.GET_STATUS, fabricVyrobInfo);

                        if (ConfirmCheckBox.IsChecked == true)
                            await telvesFiscalControl.ExecCommand(COMMAND.STATUS_METROL, SUB_COMMAND.GET_STATUS, fabricVyrobInfo);
                    }

                    // Logged only after every awaited command finished without throwing.
                    telvesFiscalControl.LogUser(DeviceCommands.SendConfirmed());
                }
            }
            catch (Exception ex)
            {
                // Because Send is async void, this catch keeps command errors from escaping to the
                // caller.
                telvesFiscalControl.LogException(ex);
            }
        }
    }
}
