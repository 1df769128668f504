/*
 * Edits a device's production information in place and sends it back to the device. The
 * constructor fills the text boxes from deviceInfo, sets which panels are locked, hidden or marked
 * with hint images from the factory flag, OutOfFactoryAssembly and the system constant, and builds
 * the OEM list from the caption table. Typed edits and OEM picks are written into the same
 * deviceInfo object as they happen, and SaveAndSign later passes that object to the owner's
 * ExecuteOperationAsync. Factory view saves with COMMAND_55 and may follow with the
 * LoadDeviceDataAsync reset sequence. The other view can sign the board, sync constants and save
 * keys. All prompts, validation, status text and device commands go through the owner window.
 */
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Win;
using KeyManager;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static AHoHASP.HASP;
using System.Threading.Tasks;
namespace App.Resources
{
    public sealed partial class DeviceSettingsWindow : System.Windows.Window
    {
        /// <summary>
        /// The owner window. Every prompt, status line, validation, error report and device command
        /// in this class goes through it.
        /// </summary>
        private MainWindow mainWindow;
        /// <summary>
        /// The record the boxes edit. Accepted input is stored here field by field while the user
        /// types, and SaveAndSign passes this object as the argument of each command it sends.
        /// </summary>
        private VyrobniInformaceFabric deviceInfo;
        /// <summary>
        /// Set once by the constructor. It chooses both the layout (which panels are locked and
        /// which header and images are shown) and which branch SaveAndSign takes.
        /// </summary>
        private bool isFactoryView;

        /// <summary>
        /// alternateView is not read here. systemConstant only decides which input board fields are
        /// hidden, through the owner's IsType139Constant and IsType136Constant checks, and both
        /// checks can apply at once.
        /// </summary>
        public DeviceSettingsWindow
        (MainWindow mainWindow,
        Telves.Comms.Core.DataFabric.
        VyrobniInformaceFabric
        deviceInfo, bool isFactoryView, bool alternateView,
        Telves.Comms.Core.DataFabric.
        PARAM.SYSTEMDATAKONST systemConstant)
        {
            // The named controls used below exist only after InitializeComponent has run, so this
            // call must come first.
            InitializeComponent();
            this.mainWindow = mainWindow;
            this.mainWindow.ConfigureWindow(this);
            this.deviceInfo = deviceInfo;
            this.isFactoryView = isFactoryView;
            if (this.isFactoryView)
            {
                // In factory view, an OutOfFactoryAssembly of 0 locks every field.
                if (this.deviceInfo.OutOfFactoryAssembly == 0)
                {
                    this.ContentScroller.IsEnabled = false;
                }
                // These fields are read-only in factory view; the rest stay editable.
                OemPanel.IsEnabled = false;
                AssemblyPanel.IsEnabled = false;
                BoardSerialPanel.IsEnabled = false;
                HardwareVersionPanel.IsEnabled = false;
                ModificationPanel.IsEnabled = false;
                MainBoardChargePanel.IsEnabled = false;
                RestrictionPanel.IsEnabled = false;
                // The confirm checkbox is read only in the non-factory save path, so factory view
                // hides it.
                ConfirmPanel.Visibility 
                =
                Visibility.Collapsed;
                // Factory view uses the Label192 header. The other view sets UseInformation.
                this.SectionGroup.
                Header = 
                Strings.
                Label192;
                // In factory view the OEM hint image appears only for the DAVE OEM, with a tooltip
                // built from two strings. The other view shows it for every OEM.
                if (deviceInfo.oem ==
                Telves.Comms.Core.Enums.OEM_Version.
                DAVE)
                {
                    OemImage.Visibility 
                    = Visibility.Visible;
                    OemImage.ToolTip =
                    this.mainWindow.CreateMessagePanel(
                    Strings.Text1822 + StringTable.Get(1752752276));
                }
            }
            else
            {
                // Outside factory view no panel is locked here; only the 1 check below can disable
                // the content.
                this.SectionGroup.
                Header = Strings.
                UseInformation;
                // All six hint images are made visible here, and each gets its tooltip below.
                OemImage.Visibility =
                Visibility.Visible;
                DisplayImage.Visibility = 
                Visibility.Visible;
                PeripheryImage.Visibility = 
                Visibility.Visible;
                InputBoardImage.Visibility = 
                Visibility.Visible;
                OutOfFactoryImage.Visibility = 
                Visibility.Visible;
                McCImage.Visibility = 
                Visibility.Visible;
                OemImage.ToolTip =
                this.mainWindow.CreateMessagePanel(StringTable.Get(1752752448));
                InputBoardImage.ToolTip =
                this.mainWindow.CreateMessagePanel(StringTable.Get(1752752741));
                DisplayImage.ToolTip = this.mainWindow.CreateMessagePanel(
                StringTable.Get(1752752799));
                PeripheryImage.ToolTip = this.mainWindow.CreateMessagePanel(StringTable.Get(1752753003));
                OutOfFactoryImage.ToolTip = this.mainWindow.CreateMessagePanel(
                StringTable.Get(1752735173));
                McCImage.ToolTip = this.mainWindow.CreateMessagePanel(StringTable.Get(1752735578));
            }
            // This check runs in both views. Together with the factory check above, factory view
            // locks the content when OutOfFactoryAssembly is 0 or 1, while the other view locks it
            // only for 1. A value of 2 leaves everything editable in both views, apart from the
            // panels already disabled for factory view.
            if (this.deviceInfo.OutOfFactoryAssembly.ToString() == "1")
            {
                ContentScroller.IsEnabled = false;
            }
            // Builds one OEM item per caption index. The Tag keeps the caption index itself, so
            // the item's position and its tag differ for every caption after index 6.
            for (int i = 0; i < 
            ConfigTables.Captions.Length; i++)
            {
                ComboBoxItem b = new ComboBoxItem();
                // Caption 6 gets no item, so that OEM can never be picked here.
                if (i != 6)
                {
                    b.Content = 
                    ConfigTables.Captions[i];
                    // OnOemSelectionChanged reads this tag back as the OEM value, so the tag and
                    // not the visible text decides what is stored.
                    b.Tag = i;
                    OemComboBox.Items.Add(b);
                }
            }
            // The boxes are filled while none of them has focus, so OnFieldTextChanged ignores
            // these assignments and deviceInfo is not touched.
            DeviceSerialBox.Text = 
            this.deviceInfo.VyrobniCisloPristroje.ToString();
            // This is the only text field shown and stored as plain text; every other box shows a
            // number or char converted with ToString.
            IdentificationNumberBox.Text = 
            this.deviceInfo.IdentifikacniCislo;
            VariantBox.Text = 
            this.deviceInfo.Varianta.ToString();
            DeviceIdBox.Text = 
            this.deviceInfo.DeviceID.ToString();
            for (int i = 0; i < 
            OemComboBox.Items.Count; i++)
            {
                // Tags hold caption indexes and are read back as OEM_Version, so caption order
                // must follow the enum values. Matching goes by tag, not by position: once index 6
                // is skipped, caption 7 sits at item 6. There is no break, so the last match wins,
                // and no match leaves the combo unselected.
                if ((
                Telves.Comms.Core.Enums.OEM_Version)((ComboBoxItem)OemComboBox.Items[i]).Tag 
                == 
                this.deviceInfo.oem)
                    OemComboBox.SelectedIndex = i;
            }
            DisplayBox.Text = this.deviceInfo.Display.
            ToString();
            DisplayDailyChargeBox.Text 
            = this.deviceInfo.DispDailyChrg.ToString();
            // Periferie is shown through a format string. An edit is stored only if it parses as a
            // hex uint32.
            PeripheryBox.Text = string.Format(StringTable.Get(1752733931),
            this.deviceInfo.Periferie.ToString(StringTable.Get(1752811539)));
            OutOfFactoryBox.Text = 
            this.deviceInfo.OutOfFactoryAssembly.ToString();
            // The board serial shown here is the one SaveAndSign later uses to load and save
            // public keys, and the key save also uses the device serial above.
            BoardSerialBox.Text 
            =
            this.deviceInfo.VyrobniCisloDesky.ToString();
            HardwareVersionBox.Text = 
            this.deviceInfo.VerzeHW.ToString();
            ModificationBox.Text = 
            this.deviceInfo.Modifikace.ToString();
            MainBoardDailyChargeBox.Text = 
            this.deviceInfo.MainBoardDailyChrg.ToString();
            InputBoardSnBox.Text = 
            this.deviceInfo.InputBoardSN.ToString();
            InputBoardVersionBox.Text = 
            this.deviceInfo.InputBoardVersion.ToString();
            InputBoardVariantBox.Text = 
            this.deviceInfo.InputBoardVar.ToString();
            InputBoardIdBox.Text = 
            this.deviceInfo.InputBoardID.ToString();
            InputBoardDailyChargeBox.Text 
            = this.deviceInfo.InputBoardDailyChrg.ToString();
            // MCCRestriction is read at indexes 0 to 3, so it must hold at least four entries or
            // the constructor throws here.
            MccRestrictionBox0.Text = 
            this.deviceInfo.MCCRestriction[0].ToString();
            MccRestrictionBox1.Text = 
            this.deviceInfo.MCCRestriction[1].ToString();
            MccRestrictionBox2.Text = 
            this.deviceInfo.MCCRestriction[2].ToString();
            MccRestrictionBox3.Text = 
            this.deviceInfo.MCCRestriction[3].ToString();

            // Hides every input board field at once; the 136 branch below hides only some of them.
            if (this.mainWindow.IsType139Constant(systemConstant))
            {
                // This hides the whole input board section. The 136 branch below can still run and
                // collapse its inner panels, with no further visible effect.
                RestrictedPanel.Visibility 
                =
                Visibility.Collapsed;
            }
            // Panel names are offset from what they hold: ExtendedPanel holds InputBoardSnBox,
            // InputBoardSnPanel the version box, InputBoardVersionPanel the variant box and
            // InputBoardIdPanel the daily charge box. InputBoardVariantPanel, which holds
            // InputBoardIdBox and its image, stays visible.
            if (this.mainWindow.IsType136Constant(systemConstant))
            {
                ExtendedPanel.Visibility = 
                Visibility.Collapsed;
                InputBoardSnPanel.Visibility 
                = Visibility.Collapsed;
                InputBoardVersionPanel.Visibility = 
                Visibility.Collapsed;
                InputBoardIdPanel.Visibility = 
                Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Bound to ApplicationCommands.Help, so that command does nothing in this window.
        /// </summary>
        public void OnNoopExecuted(object sender, 
        System.Windows.Input.
        ExecutedRoutedEventArgs e)
        {
        }
        /// <summary>
        /// Closing does not undo anything: edits already accepted stay in deviceInfo, because
        /// OnFieldTextChanged stores them as they are typed.
        /// </summary>
        public void OnCloseExecuted(object 
        sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// One handler serves every edit box. The sender is compared by reference with each box, so
        /// for a given event at most one branch below matches.
        /// </summary>
        private void OnFieldTextChanged(object a, 
        TextChangedEventArgs e)
        {
            // Any exception thrown by ValidateInput or by the casts below is caught at the end of
            // this method and shown as an error, and it stops this event's handling.
            try
            {
                // Only text typed into the focused box reaches deviceInfo, so the constructor
                // filling these boxes writes nothing back. Empty text and text that fails
                // validation both leave the previous value in deviceInfo.
                if (((TextBox)a).IsFocused && ((
                TextBox)a).Text != string.Empty)
                {
                    // Each field is validated twice: once for isSuccess (set when rejected), then again for payload.
                    if (a == DeviceSerialBox && !mainWindow.ValidateInput(
                    DeviceSerialBox, ConfigTables.ColumnType.
                    uint32_value).isSuccess)
                    {
                        deviceInfo.VyrobniCisloPristroje = 
                        (uint)mainWindow.ValidateInput(DeviceSerialBox,
                        ConfigTables.ColumnType.
                        uint32_value).payload;
                    }
                    // No parse or range check here: any non-empty text typed into this box becomes
                    // the identification number.
                    if (a == IdentificationNumberBox)
                    {
                        this.deviceInfo.
                        IdentifikacniCislo = 
                        IdentificationNumberBox.Text;
                    }
                    if (a == VariantBox && !mainWindow.ValidateInput(
                    VariantBox, ConfigTables.ColumnType.
                    byte_value).isSuccess)
                    {
                        deviceInfo.Varianta =
                        (byte)mainWindow.ValidateInput(VariantBox,
                        ConfigTables.ColumnType.
                        byte_value).payload;
                    }
                    if (a == DeviceIdBox && !mainWindow.ValidateInput(
                    DeviceIdBox, ConfigTables.ColumnType.
                    byte_value).isSuccess)
                    {
                        deviceInfo.DeviceID = 
                        (byte)mainWindow.ValidateInput(DeviceIdBox,
                        ConfigTables.ColumnType.
                        byte_value).payload;
                    }
                    if (a == DisplayBox && !mainWindow.ValidateInput(
                    DisplayBox, ConfigTables.ColumnType.
                    byte_value).isSuccess)
                    {
                        deviceInfo.Display = 
                        (byte)mainWindow.ValidateInput(DisplayBox,
                        ConfigTables.ColumnType.
                        byte_value).payload;
                    }
                    if (a == DisplayDailyChargeBox && !mainWindow.ValidateInput(
                    DisplayDailyChargeBox, ConfigTables.ColumnType.
                    floatValue).isSuccess)
                    {
                        deviceInfo.DispDailyChrg =
                        (float)mainWindow.ValidateInput(DisplayDailyChargeBox, 
                        ConfigTables.ColumnType.
                        floatValue).payload;
                    }
                    // This box uses the hex uint32 rule, so it must be typed as hex digits,
                    // matching the hex format used when the constructor fills it.
                    if (a == 
                    PeripheryBox && !mainWindow.ValidateInput(
                    PeripheryBox, ConfigTables.ColumnType.
                    hex_uint32_value).isSuccess)
                    {
                        deviceInfo.Periferie =
                        (uint)mainWindow.ValidateInput(PeripheryBox,
                        ConfigTables.ColumnType.
                        hex_uint32_value).payload;
                    }
                    if (a == OutOfFactoryBox && !mainWindow.ValidateInput
                    (OutOfFactoryBox, ConfigTables.ColumnType.
                    byte_value).isSuccess)
                    {
                        deviceInfo.OutOfFactoryAssembly = 
                        (byte)mainWindow.ValidateInput(OutOfFactoryBox,
                        ConfigTables.ColumnType.
                        byte_value).payload;
                    }
                    if (a == BoardSerialBox 
                    && !mainWindow.ValidateInput(BoardSerialBox,
                    ConfigTables.ColumnType.
                    uint32_value).isSuccess)
                    {
                        deviceInfo.VyrobniCisloDesky = 
                        (uint)mainWindow.ValidateInput(BoardSerialBox,
                        ConfigTables.ColumnType.uint32_value).payload;

                    }
                    if (a == HardwareVersionBox 
                    && !mainWindow.ValidateInput(
                    HardwareVersionBox,
                    ConfigTables.ColumnType.byte_value).isSuccess)
                    {
                        deviceInfo.VerzeHW = (byte)mainWindow.ValidateInput(
                        HardwareVersionBox,
                        ConfigTables.ColumnType.
                        byte_value).payload;

                    }
                    // The modification value is stored as a single char, using the char rule
                    // rather than a numeric one.
                    if (a == ModificationBox && 
                    !mainWindow.ValidateInput(
                    ModificationBox,
                    ConfigTables.ColumnType.
                    charValue).isSuccess)
                    {
                        deviceInfo.
                        Modifikace = (char)mainWindow.ValidateInput(ModificationBox,
                        ConfigTables.ColumnType.
                        charValue).payload;
                    }
                    if (a == MainBoardDailyChargeBox && 
                    !mainWindow.ValidateInput(
                    MainBoardDailyChargeBox,
                    ConfigTables.ColumnType.
                    floatValue).isSuccess)
                    {
                        deviceInfo.
                        MainBoardDailyChrg = 
                        (float)mainWindow.ValidateInput(MainBoardDailyChargeBox,
                        ConfigTables.ColumnType.
                        floatValue).payload;
                    }
                    // The input board fields below are stored even when the 136 or 139 system
                    // constant has hidden their panels, as long as the box has focus and text.
                    if (a == 
                    InputBoardSnBox && 
                    !mainWindow.ValidateInput(InputBoardSnBox,
                    ConfigTables.ColumnType.
                    uint32_value).isSuccess)
                    {
                        deviceInfo.InputBoardSN = 
                        (uint)mainWindow.ValidateInput(InputBoardSnBox,
                        ConfigTables.ColumnType.
                        uint32_value).payload;
                    }
                    if (a == 
                    InputBoardVersionBox && !mainWindow.ValidateInput(InputBoardVersionBox,
                    ConfigTables.ColumnType.
                    byte_value).isSuccess)
                    {
                        deviceInfo.
                        InputBoardVersion = 
                        (byte)mainWindow.ValidateInput(InputBoardVersionBox,
                        ConfigTables.ColumnType.
                        byte_value).
                        payload;
                    }
                    if (a == 
                    InputBoardVariantBox && !mainWindow.ValidateInput(
                    InputBoardVariantBox,
                    ConfigTables.ColumnType.
                    charValue).isSuccess)
                    {
                        deviceInfo.
                        InputBoardVar = (char)mainWindow.ValidateInput(InputBoardVariantBox,
                        ConfigTables.ColumnType.
                        charValue)
                        .payload;

                    }
                    // The input board ID uses the hex ushort rule, so it is typed as hex like the
                    // periphery field.
                    if (a == InputBoardIdBox && !mainWindow.ValidateInput(
                    InputBoardIdBox,
                    ConfigTables.ColumnType.hex_ushort_value).isSuccess)
                    {
                        deviceInfo.InputBoardID = 
                        (ushort)mainWindow.ValidateInput(InputBoardIdBox,
                        ConfigTables.ColumnType.hex_ushort_value).payload;
                    }
                    if (a == 
                    InputBoardDailyChargeBox && !mainWindow.ValidateInput(
                    InputBoardDailyChargeBox,
                    ConfigTables.ColumnType.
                    floatValue).isSuccess)
                    {
                        deviceInfo.InputBoardDailyChrg =
                        (float)mainWindow.ValidateInput(InputBoardDailyChargeBox,
                        ConfigTables.ColumnType.
                        floatValue).payload;
                    }
                    // The four restriction boxes use the ushort rule, and the result is stored
                    // into the array slot with the same index.
                    if (a == MccRestrictionBox0 && !mainWindow.ValidateInput(
                    MccRestrictionBox0, ConfigTables.ColumnType.
                    ushortValue).isSuccess)
                    {
                        deviceInfo.MCCRestriction[0] =
                        (short)mainWindow.ValidateInput(MccRestrictionBox0,
                        ConfigTables.ColumnType.
                        ushortValue).payload;
                    }
                    if (a == MccRestrictionBox1 && !mainWindow.ValidateInput(
                    MccRestrictionBox1, ConfigTables.ColumnType.
                    ushortValue).isSuccess)
                    {
                        deviceInfo.MCCRestriction[1] =
                        (short)mainWindow.ValidateInput(MccRestrictionBox1,
                        ConfigTables.ColumnType.
                        ushortValue).payload;
                    }
                    if (a == MccRestrictionBox2 && !mainWindow.ValidateInput(
                    MccRestrictionBox2, ConfigTables.ColumnType.
                    ushortValue).isSuccess)
                    {
                        deviceInfo.MCCRestriction[2] =
                        (short)mainWindow.ValidateInput(MccRestrictionBox2,
                        ConfigTables.ColumnType.
                        ushortValue).payload;
                    }
                    if (a == MccRestrictionBox3 && !mainWindow.ValidateInput(
                    MccRestrictionBox3, ConfigTables.ColumnType.
                    ushortValue).isSuccess)
                    {
                        deviceInfo.MCCRestriction[3] =
                        (short)mainWindow.ValidateInput(MccRestrictionBox3,
                        ConfigTables.ColumnType.
                        ushortValue).payload;
                    }
                }
            }
            catch (Exception exc)
            {
                // The text stays in the box after a parse failure, while deviceInfo keeps its last
                // stored value.
                this.mainWindow.ShowError(exc.Message);
            }
        }
        /// <summary>
        /// Only OemComboBox is handled. The stored OEM changes only when a non-null item is picked
        /// with the drop-down open.
        /// </summary>
        private void OnOemSelectionChanged(object sender,
        SelectionChangedEventArgs e)
        {
            // Only a pick made while the drop-down is open changes oem, so setting SelectedIndex
            // in the constructor writes nothing back.
            if (((ComboBox)sender).IsDropDownOpen)
            {
                if (sender == OemComboBox)
                {
                    if (OemComboBox.SelectedItem != null)
                    {
                        // The item's Tag holds the caption index set in the constructor, and that
                        // index is stored as the OEM value.
                        deviceInfo.oem = 
                        (Telves.Comms.Core.Enums.OEM_Version)((ComboBoxItem)OemComboBox.SelectedItem).Tag;
                    }
                }
            }
        }
        /// <summary>
        /// Handles keys before the combo sees them. Escape is left alone, so it can still close the
        /// drop-down without the list being reopened.
        /// </summary>
        private void OnOemPreviewKeyDown(object sender,
        KeyEventArgs e)
        {
            // Opening the drop-down on any key but Escape lets keyboard picks pass the
            // IsDropDownOpen check in OnOemSelectionChanged.
            if (e.Key != Key.Escape)
            {
                ((ComboBox)sender).IsDropDownOpen = true;
            }
        }
        /// <summary>
        /// The button itself is passed as sender, and SaveAndSign acts only when that sender is
        /// SaveButton.
        /// </summary>
        private void OnSaveClick(object sender, 
        RoutedEventArgs
        e)
        {
            SaveAndSign(sender);
        }
        /// <summary>
        /// Resets the device after a Yes at the prompt; any other answer does nothing. Each step is
        /// awaited before the next one starts.
        /// </summary>
        internal async Task LoadDeviceDataAsync()
        {
            // PromptUser is asked once, before any command is sent. Only the Yes answer starts the
            // sequence below.
            if (this.mainWindow.PromptUser(
            Strings.LocalizedText122 + StringTable.Get(1752752263) +
            AppResources.LocalizedString1752772332()) ==
            PARAM.EventReturn.Yes)
            {
                // READ is sent first, and its reply supplies the tree structure that MODIFY_TREE
                // sends back.
                Telves.Comms.Core.Drivers.
                structReadData reading = await 
                this.mainWindow.ExecuteOperationAsync(
                COMMAND.
                READ, 
                SUB_COMMAND.
                zero, null);
                object[] pole 
                = new object[1];

                // The tree from the READ reply is sent back, so READ must run first.
                pole[0] = reading.souborDT.treeStructure;
                await 
                this.mainWindow.ExecuteOperationAsync(
                COMMAND.
                MODIFY_TREE, 
                SUB_COMMAND.
                zero, pole);
                // COMMAND_18 and COMMAND_16 take no arguments. They run in this order, each after
                // the tree write has finished.
                await 
                this.mainWindow.ExecuteOperationAsync
                (COMMAND.
                COMMAND_18, 
                SUB_COMMAND.
                zero, null);
                await 
                this.mainWindow.ExecuteOperationAsync(
                COMMAND.COMMAND_16, SUB_COMMAND.zero, null);
                // The timestamp is taken when this line runs, after the earlier commands have
                // finished, not when the prompt was answered.
                object[] pole1 = new object[1];

                // Sets the device clock to the PC's local time at this moment.
                pole1[0] = new 
                Telves.Comms.Core.DataFabric.
                DATETIMEFabric(
                DateTime.Now);
                await 
                this.mainWindow.ExecuteOperationAsync(
                COMMAND.STANDARD_DATETIME, 
                SUB_COMMAND.zero, pole1);
                Telves.Comms.Core.Drivers.
                structReadData values = await 
                this.mainWindow.ExecuteOperationAsync
                (COMMAND.ACTUALIZATION_VALUES, 
                SUB_COMMAND.zero, null);
                // The nodes come from the ACTUALIZATION_VALUES reply just above, so they hold the
                // device's current values.
                PARAM.ActualStructure actual =
                PARAM.CreateActualStructureFromContentDT(values.souborDT, false);
                // Each node is checked on its own. Nodes whose type is not one of the four listed
                // are skipped, and so is any listed node that fails the check below.
                for (int i = 0; i < actual.Nodes.Count; i++)
                {
                    // The node's Velicina is cast to PARAM.OBJEKTDATA to read its type, so a node
                    // holding any other type throws and ends the sequence.
                    if (Telves.Comms.Core.Enums.In<Telves.Comms.Core.Enums.TYP>(
                    ((PARAM.OBJEKTDATA)actual.Nodes[i].Velicina).Typ,
                    new Telves.Comms.Core.Enums.TYP[] {
                    Telves.Comms.Core.Enums.TYP.TYP_53,
                    Telves.Comms.Core.Enums.TYP.TYP_33,
                    Telves.Comms.Core.Enums.TYP.TYP_54,
                    Telves.Comms.Core.Enums.TYP.TYP_46 }))
                    {
                        PARAM.ActualNodeStructure nms = actual.Nodes[i];
                        // Only nodes of the four types above that are shown and editable
                        // (TypeEditActualValue > 0) are written, and each is set to 0.
                        if (nms.Velicina.Bit_Zobrazovat &&
                        PARAM.TypeEditActualValue(nms,
                        PARAM.ActualValueSetup.TYPEVALUE.VALUE) > 0)
                        {
                            // COMMAND_11 receives the node, the value to write and the kind of
                            // value, in that order, as a three-item array.
                            object[] param3 = new object[3];
                            param3[0] = nms;
                            // Passed as a double zero.
                            param3[1] = 0d;
                            param3[2] = PARAM.ActualValueSetup.TYPEVALUE.VALUE;
                            await this.mainWindow.ExecuteOperationAsync
                            (COMMAND.COMMAND_11, 
                            SUB_COMMAND.zero, param3);
                        }
                    }
                }
                // COMMAND_12 and COMMAND_17 run only after every per-node COMMAND_11 write above
                // has been awaited.
                await this.mainWindow.ExecuteOperationAsync
                (COMMAND.COMMAND_12, 
                SUB_COMMAND.zero, null);
                await this.mainWindow.ExecuteOperationAsync
                (COMMAND.COMMAND_17, 
                SUB_COMMAND.zero, null);
                // This is a one-element array whose only item is null.
                await 
                this.mainWindow.ExecuteOperationAsync
                (COMMAND.SET_CAST_ZOBRAZOVANI_INIT, 
                SUB_COMMAND.zero, new object[1]);

                // Runs only after every command above has finished. An exception from any earlier
                // step skips this and the status message that follows.
                this.mainWindow.MoveSourceFile(true, false);
                this.mainWindow.ShowStatusMessage(
                AppResources.LocalizedString1752771303());
            }
        }
        /// <summary>
        /// async void means no caller can await this or see its exceptions, so every failure must
        /// be caught here. The catch hands it to HandleCommunicationError.
        /// </summary>
        async private void SaveAndSign(object sender)
        {
            // Because every command is awaited inside this try, a failure in any step, including
            // steps of an awaited LoadDeviceDataAsync, ends the save and reaches the single catch
            // below.
            try
            {
                // Only the Save button starts a write; any other sender does nothing.
                if (sender == SaveButton)
                {
                    // The same one-item array, holding deviceInfo, is the argument of every
                    // command sent in this method.
                    object[] pole1 = new object[1];
                    pole1[0] = this.deviceInfo;
                    // Factory view sends only COMMAND_55 here, then the optional reset. It never
                    // runs the signing, constant sync or key steps of the other branch.
                    if (this.isFactoryView)
                    {
                        // The DAVE follow-up below runs only after this write completes.
                        await 
                        this.mainWindow.ExecuteOperationAsync(
                        COMMAND.COMMAND_55, 
                        SUB_COMMAND.zero, 
                        pole1);
                        // The status message is shown after each completed write, so a failure in
                        // a later step still leaves this message showing.
                        this.mainWindow.ShowStatusMessage(
                        AppResources.LocalizedString1752771303());
                        // && binds tighter than ||, so this reads as DAVE and either partner key
                        // 1538 or a factory key. LoadDeviceDataAsync still asks the user before it
                        // does anything.
                        if (this.deviceInfo.oem == 
                        Telves.Comms.Core.Enums.OEM_Version.
                        DAVE && 
                        (AHoHASP.HASP.HaspInfo.
                        jePartnerKlic && 
                        AHoHASP.HASP.HaspInfo.
                        PoradoveCisloKlice == 1538
                        || AHoHASP.HASP.
                        HaspInfo.jeTovarniKlic))
                            await LoadDeviceDataAsync();
                    }
                    else
                    {
                        // Only the THERMALPRINTING software variant signs the board and syncs
                        // constants. Other variants go straight to the security level check below.
                        if (AHoHASP.HASP.HaspInfo.VariantaSW 
                        == 
                        AHoHASP.HASP.
                        HASP_Info.VARIANT_SW.
                        THERMALPRINTING)
                        {
                            // The SIGN_PCB reply data is passed to deviceInfo.SignPCB before the
                            // constants are synced.
                            Telves.Comms.Core.Drivers.
                            structReadData reading = await 
                            this.mainWindow.ExecuteOperationAsync(
                            COMMAND.SIGN_PCB,
                            SUB_COMMAND.zero, pole1);
                            // The reply's dataObject is cast to byte[]. Any other type throws and
                            // lands in the catch below.
                            this.deviceInfo.SignPCB(
                            (byte[])
                            reading.dataObject);
                            // Order matters: SIGN_PCB and SignPCB come first, then the constants
                            // sync, then the optional COMMAND_55 write.
                            await 
                            this.mainWindow.ExecuteOperationAsync(
                            COMMAND.SYNCHRONIZE_CONSTANTS, 
                            SUB_COMMAND.zero, 
                            pole1);
                            // The success message is shown once after the constant sync, and again
                            // if the optional COMMAND_55 write also completes.
                            this.mainWindow.ShowStatusMessage(
                            AppResources.LocalizedString1752771303());
                            // Only a checked box counts; unchecked and indeterminate both skip the
                            // write.
                            if (ConfirmCheckBox.IsChecked == true)
                            {
                                // The same deviceInfo array is written again here, after SignPCB
                                // has run on it.
                                await 
                                this.mainWindow.ExecuteOperationAsync(
                                COMMAND.COMMAND_55, 
                                SUB_COMMAND.zero, pole1);
                                this.mainWindow.ShowStatusMessage(
                                AppResources.LocalizedString1752771303());
                            }
                        }

                        // This runs in every software variant, after the THERMALPRINTING block.
                        // The cast throws if Driver is not a ElgasIIDriver, and the catch below
                        // reports that as a communication error.
                        if (((ElgasII.ElgasIIDriver)this.mainWindow.
                        Driver).requestFactory.
                        elgasIIDevice.InformaceZabezpeceniPristroj
                        .UrovenBezpecosti == 
                        Telves.Comms.Core.Enums.
                        UROVEN_BEZPECNOSTI.
                        custom_key)
                        {
                            // Both start as null and are passed by ref, so the Load call below
                            // supplies what the Save call writes.
                            byte[][] publicKeys = null;
                            string[] sn = null;
                            // Keys are loaded by board serial, then saved under both board and
                            // device serial, so both serials must already hold their final values.
                            ClassKeyManager.
                            Load(EnumKey.Public,
                            (ulong)deviceInfo.VyrobniCisloDesky, ref 
                            publicKeys, 
                            ref sn);
                            // Save is given both the board serial and the device serial from
                            // deviceInfo, as they stand at the moment of saving.
                            ClassKeyManager.
                            Save(EnumKey.Public, (ulong)
                            deviceInfo.VyrobniCisloDesky, (ulong)deviceInfo.
                            VyrobniCisloPristroje, 
                            ref publicKeys, ref sn, null);
                            // The second Load and Save pair and the key import window run only
                            // when PGPSetPelmelioKey returns true.
                            if (ClassKeyManager.
                            PGPSetPelmelioKey())
                            {
                                // Fresh arrays, so nothing loaded in the first pass carries into
                                // this one.
                                byte[][] publicKeys1 = null;
                                string[] sn11 = null;
                                // SetStorage is called before the second Load and Save pair, so it
                                // runs before that pair and after the first.
                                ClassKeyManager.
                                SetStorage("kli", string.Empty);
                                ClassKeyManager.Load(EnumKey.Public,
                                (ulong)deviceInfo.VyrobniCisloDesky, ref 
                                publicKeys1, ref sn11);
                                ClassKeyManager.Save(EnumKey.Public,
                                (ulong)deviceInfo.VyrobniCisloDesky, 
                                (ulong)deviceInfo.VyrobniCisloPristroje, 
                                ref publicKeys1, ref sn11, null);
                                // The import window is created and ApplySelectedSource is called
                                // on it directly; it is not shown to the user here.
                                KeyImportWindow windows = new 
                                KeyImportWindow(this.mainWindow);
                                windows.ApplySelectedSource();
                            }
                            else
                            {
                                // Shown when PGPSetPelmelioKey returns false. The save above has
                                // already happened by then.
                                this.mainWindow.ShowError(
                                "Nelze nastavit PGP klíče.");
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Every failure ends up here, whether it comes from a command, a cast or the key
                // manager, and all of them are passed to HandleCommunicationError with true as the
                // second argument.
                this.mainWindow.HandleCommunicationError(exc, true);
            }
        }
    }
}
