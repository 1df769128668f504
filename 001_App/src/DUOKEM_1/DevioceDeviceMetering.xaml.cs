/*
 * Runs the device operation that belongs to a chosen menu item, or to a preset sensor
 * identification array, inside the main window. The item is compared by reference against the
 * window's menu item fields, one independent if-block per operation. Most blocks send a COMMAND
 * and SUB_COMMAND pair with an argument array through meteringDevice.readWriteValue and then print
 * a translated confirmation. Several blocks first open a dialog (file chooser, value input, date
 * and time, yes/no question) and go on only when it is confirmed. The blocks share the window
 * state deviceTreeStructure, its SelectedNode, selectedTag and modeForm. Exceptions that reach the
 * outer catch are turned into the returned result.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using static Telves.Comms.Core.Drivers.ElgasII;
using System.Threading.Tasks;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Core.Drivers;
using Telves.Comms.Core.Communication;
using DUOKEM_1.Translation;
using DUOKEM_1.Windows;
using DUOKEM_1.Enums;
using Microsoft.Win32;
using System.IO;

namespace DUOKEM_1
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public sealed partial class MainWindow : Window, IComponentConnector, IStyleConnector
    {
        /// <summary>
        /// Performs the device operation that belongs to the chosen menu item
        /// </summary>
        /// <param name="menuItem">chosen menu item or preset of the sensor identification</param>
        /// <returns>result of the communication</returns>
        private async Task<structReadData> ExecuteDeviceMenuCommand(object menuItem)
        {
            // The result starts as OK and is replaced only in the outer catch, so a cancelled
            // dialog, a declined question or an unmatched item also returns OK.
            structReadData result = new structReadData() { dataObject = TYPEERRORCOMMUNICATION.OK };
            try
            {
                // Each block below is tested in turn with plain if statements rather than else-if,
                // and every comparison is by reference.
                if (menuItem == menuItemModules)
                {
                    // When a quantity is selected, the selection moves from the quantity's node to
                    // its parent node (through the parent's tag), so the module code below works
                    // on the owning node.
                    if (selectedTag is VELICINADATA)
                        deviceTreeStructure.SelectedNode = ((OBJEKTDATA)selectedTag).OwnerTreeNodeStructure.Parent.Tag.OwnerTreeNodeStructure;

                    if (modeForm == eModeForm.Online)
                    {
                        // A device of type ZARIZENIZESOUBORU is not sent a command; after
                        // confirmation it is detached from the tree and the view is reset to the
                        // no-device state.
                        if (deviceTreeStructure.SelectedNode.Tag.Typ == TYP.ZARIZENIZESOUBORU)
                        {
                            if (meteringDevice.writeQuestion(string.Concat(Lenguage.getWordRemoveDevice(), "", Lenguage.getWordContinue())) == EventReturn.yes)
                            {
                                meteringDevice.ClearShowMassage();
                                // The node is stored before its links are cleared, so the parent
                                // and owner references can be nulled on both the node and its tag.
                                meteringDevice.selectedDeviceNode = deviceTreeStructure.SelectedNode;
                                meteringDevice.selectedDeviceNode.Parent = null;
                                meteringDevice.selectedDeviceNode.Tag.Parent = null;
                                meteringDevice.selectedDeviceNode.Tag.OwnerTreeStructure = null;
                                meteringDevice.selectedDeviceNode.Tag.OwnerTreeNodeStructure = null;
                                // These casts assume the driver is an ElgasIIDriver whose executor
                                // is a DeviceCommandExecutor; any other type throws
                                // InvalidCastException, which the outer catch turns into the
                                // result.
                                meteringDevice.elgasIIDevice = ((DeviceCommandExecutor)((ElgasIIDriver)meteringDevice.driver).deviceCommandExecutor).elgasIIDevice;
                                meteringDevice.collapseTabItem(meteringDevice.getTabItem(MeteringDeviceControl.eTabItem.ModuleSetting));
                                meteringDevice.collapseTabItem(meteringDevice.getTabItem(MeteringDeviceControl.eTabItem.DeviceSetting));
                                meteringDevice.panelNoDevice.Visibility = Visibility.Visible;
                                meteringDevice.printInformation(string.Concat(Lenguage.getWordDeviceRemoved(), "", Lenguage.wordDeviceRemovedNote));
                            }
                        }
                        else
                        {
                            // The module configuration is read from the device before the window
                            // opens, so the dialog is built from the tree after this read.
                            await meteringDevice.readWriteValue(COMMAND.ReadModuleConfiguration, SUB_COMMAND.None, new object[] { deviceTreeStructure, false });
                            ModuleSettingWindow moduleSetting = new ModuleSettingWindow(deviceTreeStructure, meteringDevice);
                            moduleSetting.ShowDialog();
                        }
                    }

                    // In Translation and Setting modes nothing is sent; the dialog works only from
                    // data already in the tree, and the cast assumes the selected node's tag is
                    // ZARIZENIDATA.
                    if (modeForm == eModeForm.Translation || modeForm == eModeForm.Setting)
                    {
                        ZARIZENIDATA device = (ZARIZENIDATA)deviceTreeStructure.SelectedNode.Tag;
                        // Because && binds tighter than ||, this is (hasModules and
                        // KonfiguraceModulu set) or RamModulu set; for example hasModules false
                        // with RamModulu non-null still opens the window.
                        if (meteringDevice.hasModules(device) && device.KonfiguraceModulu != null || device.RamModulu != null)
                        {
                            ModuleSettingWindow moduleSetting = new ModuleSettingWindow(deviceTreeStructure, meteringDevice);
                            moduleSetting.ShowDialog();
                        }
                        else
                        {
                            meteringDevice.printInformation(string.Concat(Lenguage.getWordNoModules(), "", Lenguage.wordNoModulesNote, ""));
                        }
                    }
                }

                if (menuItem == menuItemEndCommunication)
                {
                    if (deviceTreeStructure != null)
                    {
                        // Automatic reading is stopped before the end command is sent, and
                        // readingActive is cleared only after that command completes.
                        stopAutoRead();
                        await meteringDevice.readWriteValue(COMMAND.EndCommunication, SUB_COMMAND.None, new object[] { deviceTreeStructure });
                        meteringDevice.printInformation(Lenguage.getWordOperationDone());
                        readingActive = false;
                    }
                    else
                    {
                        meteringDevice.printInformation(Lenguage.getWordNoDevice());
                    }
                }

                if (menuItem == menuItemSensorIdentification)
                {
                    object sensorData = null;
                    // At sensor level the selected tag is the sensor and the tree selection moves
                    // to its parent's node; at module level the first child of the selected node
                    // is used.
                    if (meteringDevice.selectionLevel == eSelectionLevel.Sensor)
                    {
                        sensorData = selectedTag;
                        deviceTreeStructure.SelectedNode = ((OBJEKTDATA)sensorData).Parent.OwnerTreeNodeStructure;
                    }
                    if (meteringDevice.selectionLevel == eSelectionLevel.Module)
                    {
                        sensorData = deviceTreeStructure.SelectedNode.Nodes[0].Tag;
                    }

                    // At any other selection level sensorData stays null, so the member access
                    // below throws and the outer catch turns it into the result.
                    InputValueWindow serialNumberInput = new InputValueWindow(meteringDevice, eInputMode.SerialNumber, null, 0);
                    // The serial number field is prefilled from VyrobniCislo of the tag of the
                    // sensor parent's node, which this cast requires to be TLAKELGASDATA.
                    serialNumberInput.textBoxValue.Text = ((TLAKELGASDATA)((OBJEKTDATA)sensorData).Parent.OwnerTreeNodeStructure.Tag).VyrobniCislo.ToString();
                    if (serialNumberInput.ShowDialog() == true)
                    {
                        InputValueWindow sensorTypeInput = new InputValueWindow(meteringDevice, eInputMode.SensorType, null, 0);
                        // The sensor type field is set according to whether the sensor's parent
                        // node is of type SNIMACTLAKU or SNIMACTEPLOTY.
                        if (((OBJEKTDATA)sensorData).OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.SNIMACTLAKU)
                            sensorTypeInput.textBoxValue.Text = "";
                        if (((OBJEKTDATA)sensorData).OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.SNIMACTEPLOTY)
                            sensorTypeInput.textBoxValue.Text = "";

                        // Both dialogs must be confirmed in order; the entered type is narrowed to
                        // a byte before the write.
                        if (sensorTypeInput.ShowDialog() == true)
                        {
                            await writeSensorIdentification(serialNumberInput.InputModel.Value, (byte)sensorTypeInput.InputModel.Value);
                            meteringDevice.printInformation(Lenguage.getWordOperationDone());
                        }
                    }
                }

                // A preset is an object array whose element 0 is the sensor type and element 1 the
                // serial number; the unboxing casts need a boxed byte and a boxed uint exactly, or
                // they throw.
                if (menuItem == presetSensorIdentification2 || menuItem == presetSensorIdentification1)
                {
                    await writeSensorIdentification((uint)((object[])menuItem)[1], (byte)((object[])menuItem)[0]);
                }

                if (menuItem == menuItemEncoderInput1 || menuItem == menuItemEncoderInput2 || menuItem == menuItemEncoderSynchronization || menuItem == menuItemEncoderReset)
                {
                    if (menuItem == menuItemEncoderInput1 || menuItem == menuItemEncoderInput2)
                    {
                        // For the input items the selection is cleared and then rebuilt by
                        // scanning the modules under the first root node; for synchronization and
                        // reset the current selection is kept.
                        deviceTreeStructure.SelectedNode = null;
                        for (int i = 0; i < deviceTreeStructure.Nodes[0].Nodes.Count; i++)
                        {
                            TreeNodeStructure module = deviceTreeStructure.Nodes[0].Nodes[i];
                            // Only impulse, binary and encoder module types (IMPULZNIMODUL,
                            // BINARNIMODUL, ENKODEROVYMODUL) are searched for counters.
                            if (module.Tag.Typ == TYP.IMPULZNIMODUL || module.Tag.Typ == TYP.BINARNIMODUL || module.Tag.Typ == TYP.ENKODEROVYMODUL)
                            {
                                for (int j = 0; j < module.Tag.OwnerTreeNodeStructure.Nodes.Count; j++)
                                {
                                    if (module.Nodes[j].Tag.Typ == TYP.CITAC)
                                    {
                                        // Input 1 matches an absolute-encoder counter on Vstup 0
                                        // and input 2 one on Vstup 1; each match overwrites the
                                        // selection, so the last matching module wins.
                                        if (menuItem == menuItemEncoderInput1)
                                        {
                                            CITACDATA counter = (CITACDATA)module.Nodes[j].Tag;
                                            if (counter.TypEncoderu == TYPENKODERU.ABSOLUTNI && ((VELICINADATA)counter).Vstup == 0)
                                                deviceTreeStructure.SelectedNode = module.Tag.OwnerTreeNodeStructure;
                                        }
                                        if (menuItem == menuItemEncoderInput2)
                                        {
                                            CITACDATA counter = (CITACDATA)module.Nodes[j].Tag;
                                            if (counter.TypEncoderu == TYPENKODERU.ABSOLUTNI && ((VELICINADATA)counter).Vstup == 1)
                                                deviceTreeStructure.SelectedNode = module.Tag.OwnerTreeNodeStructure;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // A null selection here means no matching encoder was found (or nothing was
                    // selected), which is reported as an error without sending anything.
                    if (deviceTreeStructure.SelectedNode != null)
                    {
                        if (meteringDevice.writeQuestion(string.Concat(Lenguage.getWordEncoderOperation(), "", Lenguage.getWordContinue())) == EventReturn.yes)
                        {
                            object[] args = new object[] { deviceTreeStructure, deviceTreeStructure.SelectedNode };
                            // Input 1 and Synchronization send EncoderSynchronization, Input 2 and
                            // Reset send EncoderReset; both commands receive the tree and the
                            // selected module node.
                            if (menuItem == menuItemEncoderInput1 || menuItem == menuItemEncoderSynchronization)
                                await meteringDevice.readWriteValue(COMMAND.EncoderSynchronization, SUB_COMMAND.None, args);
                            if (menuItem == menuItemEncoderInput2 || menuItem == menuItemEncoderReset)
                                await meteringDevice.readWriteValue(COMMAND.EncoderReset, SUB_COMMAND.None, args);
                            meteringDevice.printInformation(Lenguage.getWordOperationDone());
                        }
                    }
                    else
                    {
                        meteringDevice.printError(string.Concat(Lenguage.wordNoEncoder, "", Lenguage.wordNoEncoderNote));
                    }
                }

                if (menuItem == menuItemDeviceInformation)
                {
                    // Device information is refreshed from the device before it is shown, with
                    // this window passed as owner.
                    await meteringDevice.refreshDeviceInformation(false, null);
                    meteringDevice.showDeviceInformation(this, meteringDevice.deviceInformation);
                }

                if (menuItem == menuItemLoadFile)
                {
                    string path = string.Empty;
                    OpenFileDialog openFile = new OpenFileDialog();
                    openFile.InitialDirectory = meteringDevice.dataDirectory;
                    openFile.Filter = "";
                    if (openFile.ShowDialog() == true)
                    {
                        path = Path.GetFullPath(openFile.FileName);
                        // A plain file load uses SUB_COMMAND.None, while the parameter file item
                        // below sends the same command with SUB_COMMAND.ParameterFile; both pass
                        // the full path first and the tree second.
                        await meteringDevice.readWriteValue(COMMAND.LoadFile, SUB_COMMAND.None, new object[] { path, deviceTreeStructure });
                        meteringDevice.printInformation(Lenguage.getWordFileLoaded());
                    }
                }

                if (menuItem == menuItemLoadParameterFile)
                {
                    string path = string.Empty;
                    OpenFileDialog openFile = new OpenFileDialog();
                    openFile.InitialDirectory = meteringDevice.dataDirectory;
                    openFile.Filter = "";
                    if (openFile.ShowDialog() == true)
                    {
                        path = Path.GetFullPath(openFile.FileName);
                        await meteringDevice.readWriteValue(COMMAND.LoadFile, SUB_COMMAND.ParameterFile, new object[] { path, deviceTreeStructure });
                        meteringDevice.printInformation(Lenguage.getWordFileLoaded());
                    }
                }

                if (menuItem == menuItemUnavailable)
                {
                    // This item sends nothing and only reports that the function is unavailable.
                    meteringDevice.printInformation(string.Concat(Lenguage.getWordFunctionUnavailable(), ""));
                }

                if (menuItem == menuItemCorrectionTable1 || menuItem == menuItemCorrectionTable2)
                {
                    OpenFileDialog openFile = new OpenFileDialog();
                    openFile.InitialDirectory = meteringDevice.dataDirectory;
                    openFile.Filter = "";
                    if (openFile.ShowDialog() == true)
                    {
                        string path = Path.GetFullPath(openFile.FileName);
                        // The inner try keeps parse and write errors here: they are printed with
                        // their message and do not reach the outer catch, so the method still
                        // returns OK.
                        bool valid = true;
                        try
                        {
                            object correctionTable;
                            // The table format follows KonstParametry.UmiBytPlynomer, and the
                            // index is 1 for table 2 and 0 for table 1; for example table 2 on a
                            // device without that flag builds FLASHKOREKCEPLYNOMERU_1 with index
                            // 1.
                            if (deviceTreeStructure.KonstParametry.UmiBytPlynomer)
                            {
                                correctionTable = new FLASHKOREKCEPLYNOMERU_2(path, deviceTreeStructure, menuItem == menuItemCorrectionTable2 ? 1 : 0);
                                // A loaded table is accepted only when TabulkaPlatna equals 165;
                                // any other value gives the invalid-table error and nothing is
                                // written.
                                if (((FLASHKOREKCEPLYNOMERU_2)correctionTable).TabulkaPlatna != 165)
                                    valid = false;
                            }
                            else
                            {
                                correctionTable = new FLASHKOREKCEPLYNOMERU_1(path, deviceTreeStructure, menuItem == menuItemCorrectionTable2 ? 1 : 0);
                                if (((FLASHKOREKCEPLYNOMERU_1)correctionTable).TabulkaPlatna != 165)
                                    valid = false;
                            }

                            if (valid)
                            {
                                // The serialized table must be stored in FlashForWrite before
                                // WriteFlash, because the command receives only the tree.
                                deviceTreeStructure.FlashForWrite = ((EntityFabric)correctionTable).Serialize().ToArray();
                                object[] args = new object[] { deviceTreeStructure };
                                if (menuItem == menuItemCorrectionTable1)
                                {
                                    await meteringDevice.readWriteValue(COMMAND.WriteFlash, SUB_COMMAND.CorrectionTable1, args);
                                    meteringDevice.printInformation(Lenguage.getWordOperationDone());
                                }
                                else
                                {
                                    await meteringDevice.readWriteValue(COMMAND.WriteFlash, SUB_COMMAND.CorrectionTable2, args);
                                    meteringDevice.printInformation(Lenguage.getWordOperationDone());
                                }
                            }
                            else
                            {
                                meteringDevice.printError(string.Concat(Lenguage.getWordInvalidCorrectionTable(), ""));
                            }
                        }
                        catch (Exception ex)
                        {
                            meteringDevice.printError(string.Concat(Lenguage.getWordError(), "", ex.Message));
                        }
                    }
                }

                if (menuItem == menuItemSetDateTime)
                {
                    DateTimeWindow dateTimeWindow = new DateTimeWindow(meteringDevice, false);
                    if (dateTimeWindow.ShowDialog() == true)
                    {
                        // The chosen time is wrapped in a DATETIMEFabric before it is sent.
                        await meteringDevice.readWriteValue(COMMAND.SetDateTime, SUB_COMMAND.None, new object[] { new DATETIMEFabric(dateTimeWindow.DateTimeModel.SelectedDateTime) });
                        meteringDevice.printInformation(Lenguage.getWordOperationDone());
                    }
                }

                if (menuItem == menuItemClearErrors)
                {
                    // The clear commands take no arguments, so null is passed.
                    await meteringDevice.readWriteValue(COMMAND.ClearErrors, SUB_COMMAND.None, null);
                    meteringDevice.printInformation(Lenguage.getWordOperationDone());
                }

                if (menuItem == menuItemClearDataArchive)
                {
                    await meteringDevice.readWriteValue(COMMAND.ClearDataArchive, SUB_COMMAND.None, null);
                    meteringDevice.printInformation(Lenguage.getWordOperationDone());
                }

                if (menuItem == menuItemClearMonthlyArchive)
                {
                    await meteringDevice.readWriteValue(COMMAND.ClearMonthlyArchive, SUB_COMMAND.None, null);
                    meteringDevice.printInformation(Lenguage.getWordOperationDone());
                }

                if (menuItem == menuItemClearBinaryArchive)
                {
                    await meteringDevice.readWriteValue(COMMAND.ClearBinaryArchive, SUB_COMMAND.None, null);
                    meteringDevice.printInformation(Lenguage.getWordOperationDone());
                }

                if (menuItem == menuItemClearDailyArchive)
                {
                    await meteringDevice.readWriteValue(COMMAND.ClearDailyArchive, SUB_COMMAND.None, null);
                    meteringDevice.printInformation(Lenguage.getWordOperationDone());
                }

                if (menuItem == menuItemWriteFlash)
                {
                    // The flash write passes only the tree, with SUB_COMMAND.FlashData selecting
                    // this kind of write.
                    await meteringDevice.readWriteValue(COMMAND.WriteFlash, SUB_COMMAND.FlashData, new object[] { deviceTreeStructure });
                    meteringDevice.printInformation(Lenguage.getWordOperationDone());
                }

                if (menuItem == menuItemServiceModeOn || menuItem == menuItemServiceModeOff)
                {
                    // Service mode on sends byte 1 and off sends byte 0; no confirmation is
                    // printed for either.
                    await meteringDevice.readWriteValue(COMMAND.SetServiceMode, SUB_COMMAND.None, new object[] { menuItem == menuItemServiceModeOn ? (byte)1 : (byte)0 });
                }
            }
            catch (Exception ex)
            {
                // Any exception not handled by an inner catch becomes the returned result through
                // handleException.
                result = meteringDevice.handleException(ex);
            }
            return result;
        }
    }
}
