/*
 * Lets a technician choose device steps by checkbox, then runs the chosen ones one after another
 * through the owning main window. The constructor loads the view (DeviceReadWindow.xaml), which
 * holds each control and hooks the Select All and Start handlers, and then presets six boxes. Start
 * launches RunSelectedActions, which awaits each checked step in a fixed order on the main
 * window's ExecuteCommandAsync, so no step begins before the previous one ends. All device
 * traffic, logging, messages and error handling go through the shared main window reference; this
 * window keeps only its controls.
 */
#pragma warning disable 1591

namespace App {
    
    
    public sealed partial class DeviceReadWindow : System.Windows.Window {
        
        /// <summary>
        /// Owner passed to the constructor; every command, log entry, message and error report of
        /// this window goes through it, so it must be set before any step runs.
        /// </summary>
        private MainWindow mainWindow;
        
        public DeviceReadWindow(MainWindow owner) {
            // This must run first, because it fills the control fields from the view and every
            // line below dereferences them; owner is also used at once, so it must not be null.
            this.InitializeComponent();
            this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            this.mainWindow = owner;
            // Calls the main window's layout toggle as if its ExpandButton had been clicked, with
            // no event args.
            mainWindow.OnToggleLayoutClick(mainWindow.ExpandButton, null);
            PrimaryStatusImage.ToolTip = mainWindow.CreateWarningPanel(StringTable.Get(-434647667));
            SecondaryStatusImage.ToolTip = mainWindow.CreateWarningPanel(StringTable.Get(-434647437));
            // Six steps start selected: clock, info, parameters, status, sensors and history;
            // limits, reset, log, passwords and keys start cleared and must be ticked by hand.
            this.SetClockCheckBox.IsChecked = ((bool?)(true));
            this.ReadInfoCheckBox.IsChecked = ((bool?)(true));
            this.ReadParamsCheckBox.IsChecked = ((bool?)(true));
            this.ReadStatusCheckBox.IsChecked = ((bool?)(true));
            this.ReadSensorsCheckBox.IsChecked = ((bool?)(true));
            this.ReadHistoryCheckBox.IsChecked = ((bool?)(true));
        }
        
        /// <summary>
        /// Bound to the first command binding; it marks the command as handled but does nothing.
        /// </summary>
        public void OnCommandExecutedNoOp(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
        }
        
        public void OnCloseExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            this.Close();
        }
        
        /// <summary>
        /// Runs as async void, so the caller cannot await it or see its exceptions, and the try
        /// below is the only place failures are caught. The first step that throws skips every
        /// later step and the confirmation, and goes to HandleCommError instead.
        /// </summary>
        private async void RunSelectedActions(object sender) {
            try {
                // IsChecked is a nullable bool; comparing with true treats an indeterminate box
                // like a cleared one.
                if ((this.SetClockCheckBox.IsChecked == true)) {
                    // Each step prints its label to the console, then awaits its command, so a
                    // later step starts only after the earlier one completes.
                    System.Console.WriteLine(StringTable.Get(-434648226));
                    object[] prikaz = new object[1];
                    // Local time taken when this step runs, sent as the only argument.
                    prikaz[0] = new Telves.Comms.Core.DataFabric.DATETIMEFabric(System.DateTime.Now);
                    await this.mainWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.NASTAV_ZOBRAZOVANI__KURZOR, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.None, prikaz);
                }
                if ((this.ReadInfoCheckBox.IsChecked == true)) {
                    System.Console.WriteLine(StringTable.Get(-434648209));
                    await this.mainWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.XY_NASTAV_ZOBRAZOVANI, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.None, null);
                }
                if ((this.ReadParamsCheckBox.IsChecked == true)) {
                    System.Console.WriteLine(StringTable.Get(-434648124));
                    // Reads the parameter content first and parses r.souborDT, so the writes below
                    // only touch nodes the device just reported.
                    Telves.Comms.Core.Drivers.structReadData r = await this.mainWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.CITANI_VSTUPU, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.None, null);
                    Telves.Comms.Core.DataFabric.PARAM.ActualStructure dec = Telves.Comms.Core.DataFabric.PARAM.CreateActualStructureFromContentDT(r.souborDT, false);
                    for (int i = 0; (i < dec.Nodes.Count); i = (i + 1)) {
                        // Only nodes whose value type is INT, CHAR, LIST or DOUBLE qualify;
                        // Velicina is cast to OBJEKTDATA for this test.
                        if (Telves.Comms.Core.Enums.In(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(dec.Nodes[i].Velicina)).Typ, Telves.Comms.Core.Enums.TYP.INT, Telves.Comms.Core.Enums.TYP.CHAR, Telves.Comms.Core.Enums.TYP.LIST, Telves.Comms.Core.Enums.TYP.DOUBLE)) {
                            Telves.Comms.Core.DataFabric.PARAM.ActualNodeStructure ano = dec.Nodes[i];
                            // A node must also have Bit_Zobrazovat set and a positive
                            // TypeEditActualValue result for EEEV; any other node is skipped
                            // without a log entry.
                            if ((ano.Velicina.Bit_Zobrazovat && (Telves.Comms.Core.DataFabric.PARAM.TypeEditActualValue(ano, Telves.Comms.Core.DataFabric.PARAM.ActualValueSetup.TYPEVALUE.EEEV) > 0))) {
                                // Positional arguments for XY_WR_HODNOTY: the node, a double zero
                                // and the EEEV value type.
                                object[] stats = new object[3];
                                stats[0] = ano;
                                stats[1] = 0d;
                                stats[2] = Telves.Comms.Core.DataFabric.PARAM.ActualValueSetup.TYPEVALUE.EEEV;
                                // A failed write is only logged with the node's name and mark, and
                                // the loop goes on, so one bad parameter stops neither the other
                                // parameters nor the later steps.
                                try {
                                    await this.mainWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.XY_WR_HODNOTY, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.None, stats);
                                }
                                catch (System.Exception ) {
                                    this.mainWindow.AppendStatus(ano.Name + StringTable.Get(-434671531) + ano.Mark + StringTable.Get(-434648177));
                                }
                            }
                        }
                    }
                }
                if ((this.ReadLimitsCheckBox.IsChecked == true)) {
                    System.Console.WriteLine(StringTable.Get(-434648030));
                    await this.mainWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.HW_CMD_READ_CURR_DATE, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.None, null);
                }
                if ((this.ResetCounterCheckBox.IsChecked == true)) {
                    System.Console.WriteLine(StringTable.Get(-434647855));
                    await this.mainWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.SPRACOVANI_ALARMU, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.None, null);
                }
                if ((this.ReadStatusCheckBox.IsChecked == true)) {
                    System.Console.WriteLine(StringTable.Get(-434647810));
                    await this.mainWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.UPLOAD_LCD, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.None, null);
                }
                if ((this.ReadSensorsCheckBox.IsChecked == true)) {
                    System.Console.WriteLine(StringTable.Get(-434647895));
                    await this.mainWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.TEST_CINITELU_4MA, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.None, null);
                }
                if ((this.ReadHistoryCheckBox.IsChecked == true)) {
                    System.Console.WriteLine(StringTable.Get(-434647732));
                    await this.mainWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.TEST_CINITELU_20MA, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.None, null);
                }
                if ((this.ReadLogCheckBox.IsChecked == true)) {
                    System.Console.WriteLine(StringTable.Get(-434647779));
                    await this.mainWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.TEST_RELE, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.None, null);
                }
                if ((this.ReadPasswordsCheckBox.IsChecked == true)) {
                    System.Console.WriteLine(StringTable.Get(-434647745));
                    Telves.Comms.Core.DataFabric.PasswordsFabric password = new Telves.Comms.Core.DataFabric.PasswordsFabric();
                    // Fills slots 0 to 49 with entries numbered 801 to 850, each number used both
                    // as text and as a ushort; for example i = 0 gives "801" and 801, and i = 49
                    // gives "850" and 850. Password must hold at least 50 slots.
                    for (int i = 0; (i < 50); i = (i + 1)) {
                        password.Password[i] = new Telves.Comms.Core.DataFabric.Password_ID(((801 + i)).ToString(), ((ushort)((801 + i))));
                    }
                    // The whole set travels as a single array element in one command.
                    await this.mainWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.WR_ALL_USER_PASSWDS, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.None, new object[] {
                            password});
                }
                if ((this.WriteCryptKeysCheckBox.IsChecked == true)) {
                    System.Console.WriteLine(StringTable.Get(-434647612));
                    // Seven entries, indices 0 to 6, each read from the string table and then sent
                    // together as one argument.
                    Telves.Comms.Core.DataFabric.CryptKeysFabric key = new Telves.Comms.Core.DataFabric.CryptKeysFabric();
                    key[0] = StringTable.Get(-434685053);
                    key[1] = StringTable.Get(-434684838);
                    key[2] = StringTable.Get(-434684803);
                    key[3] = StringTable.Get(-434684908);
                    key[4] = StringTable.Get(-434684881);
                    key[5] = StringTable.Get(-434684730);
                    key[6] = StringTable.Get(-434684775);
                    await this.mainWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.WR_LIMIT_7_WORDS, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.None, new object[] {
                            key});
                }
                // Reached only when every selected step finished without an uncaught exception;
                // with nothing ticked, the message still shows.
                this.mainWindow.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
            }
            catch (System.Exception ex) {
                // Catches the first failure from any step and passes true as the second argument.
                this.mainWindow.HandleCommError(ex, true);
            }
        }

        
        private void OnStartClick(object sender, System.Windows.RoutedEventArgs e) {
            // Starts the run without awaiting it, so the handler returns at once while the steps
            // go on asynchronously.
            this.RunSelectedActions(sender);
        }
        
        /// <summary>
        /// Handles both Checked and Unchecked of Select All; GetValueOrDefault turns an
        /// indeterminate state into false, which clears all eleven boxes. Changing a single box by
        /// hand does not update Select All.
        /// </summary>
        private void OnSelectAllChanged(object sender, System.Windows.RoutedEventArgs e) {
            bool state = this.SelectAllCheckBox.IsChecked.GetValueOrDefault();
            this.SetClockCheckBox.IsChecked = ((bool?)(state));
            this.ReadInfoCheckBox.IsChecked = ((bool?)(state));
            this.ReadParamsCheckBox.IsChecked = ((bool?)(state));
            this.ReadLimitsCheckBox.IsChecked = ((bool?)(state));
            this.ResetCounterCheckBox.IsChecked = ((bool?)(state));
            this.ReadStatusCheckBox.IsChecked = ((bool?)(state));
            this.ReadSensorsCheckBox.IsChecked = ((bool?)(state));
            this.ReadLogCheckBox.IsChecked = ((bool?)(state));
            this.ReadPasswordsCheckBox.IsChecked = ((bool?)(state));
            this.WriteCryptKeysCheckBox.IsChecked = ((bool?)(state));
            this.ReadHistoryCheckBox.IsChecked = ((bool?)(state));
        }
    }
}

#pragma warning restore 1591
