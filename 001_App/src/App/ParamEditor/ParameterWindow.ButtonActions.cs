/*
 * The editor's button dispatcher, ported from GridApplication's ParameterWindow.ButtonActions.cs:
 * the calculator's twin wires the same twenty buttons to it in the same Connect order (its
 * ActionButton106 ... ActionButton977), and DeviceEditor's ExecuteCommandAsync shows the same
 * commands for sixteen of them in that order. The clicked control (or one of the two request
 * arrays) is matched by reference; each branch gathers what its command needs from the tree or a
 * dialog, runs it through the shell and confirms it. Exceptions go to the shell's HandleNackError.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.Win32;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;

namespace App.ParamEditor
{
    public sealed partial class ParameterWindow
    {
        // The request arrays: [0] the sensor address, [1] its serial number (OnRefreshClick
        // fills savedValues after adding a sensor, the address combo fills defaultValues).
        internal object[] savedValues = new object[2];
        internal object[] defaultValues = new object[2];

        // The first request after a sensor is added writes the configuration (the calculator's
        // and GridApplication's twins pass their write button at the same statement).
        private object initialReadRequest => ReadAllButton;

        // Cleared by the firmware branch while it writes the configuration, so that write shows
        // no confirmation of its own.
        private bool showResultMessage = true;

        // The encoder module types whose root nodes the encoder buttons act on (the same types
        // that show those buttons).
        private static readonly TYP[] EncoderTypes = new TYP[] { (TYP)98, (TYP)99, (TYP)140 };

        internal async Task<structReadData> ReadDataAsync(object resultObject)
        {
            // The caller always gets OK: a cancelled dialog and a handled exception alike.
            structReadData firstRecord = default(structReadData);
            firstRecord.dataObject = TYPEERRORCOMMUNICATION.OK;
            try
            {
                if (resultObject == SerialLabelButton)
                {
                    // A selected quantity hands the selection to its owning object.
                    if (SelectedObject is VELICINADATA)
                    {
                        ParamTree.SelectedNode = SelectedObject.OwnerTreeNodeStructure.Parent.Tag.OwnerTreeNodeStructure;
                    }
                    // A tree read from the device reads the object again first; a tree from a file
                    // opens the editor on the values it holds.
                    if (sourceKind == AppConstants.SourceKind2.FromDevice)
                    {
                        await hostWindow.ExecuteDeviceOperationAsync(COMMAND.READ_OBJEKT, SUB_COMMAND.READ_DATA, new object[] { ParamTree.SelectedNode.Tag, false });
                    }
                    ModuleDetailsWindow detailWindow = new ModuleDetailsWindow(ParamTree, hostWindow);
                    detailWindow.ShowDialog();
                }
                if (resultObject == ReadAllButton)
                {
                    StampFirmwareVersion(ParamTree);
                    await hostWindow.ExecuteDeviceOperationAsync(COMMAND.WRITE_OBJEKT, SUB_COMMAND.READ_DATA, new object[] { ParamTree });
                    if (showResultMessage)
                    {
                        hostWindow.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    }
                    IsDirty = false;
                }
                if (resultObject == SerialValueButton)
                {
                    // A shown quantity of a sensor changes that sensor's address; a selected sensor
                    // node changes the address of its first child's sensor.
                    object target;
                    if (SelectedObject != null && SelectedObject.Parent is TLAKELGASDATA)
                    {
                        target = SelectedObject;
                        ParamTree.SelectedNode = SelectedObject.Parent.OwnerTreeNodeStructure;
                    }
                    else
                    {
                        target = ParamTree.SelectedNode.Nodes[0].Tag;
                    }
                    ObjectPageDialog serialDialog = new ObjectPageDialog(hostWindow, AppConstants.ParameterId.INFO_HESLO, ((TLAKELGASDATA)((OBJEKTDATA)target).Parent).VyrobniCislo.ToString(), 0);
                    if (serialDialog.ShowDialog().GetValueOrDefault())
                    {
                        ObjectPageDialog addressDialog = new ObjectPageDialog(hostWindow, AppConstants.ParameterId.NOVE_HESLO, null, 0);
                        if (addressDialog.ShowDialog().GetValueOrDefault())
                        {
                            await ReadNodeDataAsync(serialDialog.Entry.Value, (byte)addressDialog.Entry.Value);
                            hostWindow.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                        }
                    }
                }
                // Both arrays hold a boxed byte address at [0] and the serial number at [1].
                if (resultObject == defaultValues || resultObject == savedValues)
                {
                    await ReadNodeDataAsync(Convert.ToUInt32(((object[])resultObject)[1]), (byte)((object[])resultObject)[0]);
                }
                if (resultObject == ReadButtonF || resultObject == ReadButtonG || resultObject == ReadButtonB || resultObject == ReadButtonC)
                {
                    // The two input buttons select the encoder counter on input 0 or 1 (the last
                    // match stays selected); the other two act on the current selection.
                    if (resultObject == ReadButtonF || resultObject == ReadButtonG)
                    {
                        ParamTree.SelectedNode = null;
                        foreach (OBJEKTDATA item in ParamTree.ListOfAll(o => o is CITACDATA))
                        {
                            CITACDATA counter = (CITACDATA)item;
                            if (Enums.In(item.Parent.Typ, EncoderTypes) && counter.TypEncoderu == TYPENKODERU.AR_TM_75
                                && ((VELICINADATA)counter).Vstup == (resultObject == ReadButtonF ? 0 : 1))
                            {
                                ParamTree.SelectedNode = item.OwnerTreeNodeStructure;
                            }
                        }
                    }
                    if (ParamTree.SelectedNode != null)
                    {
                        if (hostWindow.AskUserConfirmation(CommonCore.Properties.Resources.sUpozorneniEnkoder + "\r\n" + CommonCore.Properties.Resources.sPokracovat) == EventReturn.Yes)
                        {
                            // The command gets the first encoder module under the root.
                            object[] encoderArgs = new object[1];
                            for (int i = 0; i < ParamTree.Nodes[0].Nodes.Count; i++)
                            {
                                if (Enums.In(ParamTree.Nodes[0].Nodes[i].Tag.Typ, EncoderTypes))
                                {
                                    encoderArgs[0] = ParamTree.Nodes[0].Nodes[i].Tag;
                                    break;
                                }
                            }
                            if (resultObject == ReadButtonF || resultObject == ReadButtonB)
                            {
                                await hostWindow.ExecuteDeviceOperationAsync(COMMAND.KALIBRACE_NASTAVENI_ENKODERU, SUB_COMMAND.READ_DATA, encoderArgs);
                            }
                            if (resultObject == ReadButtonG || resultObject == ReadButtonC)
                            {
                                await hostWindow.ExecuteDeviceOperationAsync(COMMAND.ENKODER_CISLA_KAL_PRUTOKU, SUB_COMMAND.READ_DATA, encoderArgs);
                            }
                            hostWindow.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                        }
                    }
                    else
                    {
                        hostWindow.ShowError(CommonCore.Properties.Resources.sNenalezeno + "\r\n" + CommonCore.Properties.Resources.sEnkoder);
                    }
                }
                if (resultObject == AddButton)
                {
                    // The modules are read again and the module frames follow what was read.
                    await hostWindow.ReadDataAsync(new structReadData(), false);
                    hostWindow.UpdateFrameVisibility(this, hostWindow.ParameterTable.Entries);
                }
                if (resultObject == ReadButtonD || resultObject == ReadButtonE)
                {
                    OpenFileDialog firmwareDialog = new OpenFileDialog();
                    firmwareDialog.Filter = "SP~BIN files (*.bin)|*.bin|All Files (*.*)|*.*";
                    if (firmwareDialog.ShowDialog().GetValueOrDefault())
                    {
                        // The plain upload gets the selected node, the V62 protocol upload the tree.
                        string firmwarePath = Path.GetFullPath(firmwareDialog.FileName);
                        if (resultObject == ReadButtonD)
                        {
                            await hostWindow.ExecuteDeviceOperationAsync(COMMAND.NAHRANI_FIRMWARE, SUB_COMMAND.NAHRANI_FW, new object[] { firmwarePath, ParamTree.SelectedNode.Tag });
                        }
                        else
                        {
                            await hostWindow.ExecuteDeviceOperationAsync(COMMAND.NAHRANI_FIRMWARE, SUB_COMMAND.NAHRANI_FW_V62_PROTOKOL, new object[] { firmwarePath, ParamTree });
                        }
                        hostWindow.ShowMessage(CommonCore.Properties.Resources.sFWNahran);
                    }
                }
                if (resultObject == ReadButtonA)
                {
                    // The configuration is written without its own confirmation, the firmware is
                    // loaded, and the modules are read again.
                    showResultMessage = false;
                    await ReadDataAsync(ReadAllButton);
                    await hostWindow.ExecuteDeviceOperationAsync(COMMAND.ELCOR3_NAHRANI_FW, SUB_COMMAND.READ_DATA, null);
                    await ReadDataAsync(AddButton);
                    RefreshForObject(SelectedObject);
                    hostWindow.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    showResultMessage = true;
                }
                if (resultObject == SwapTableButton || resultObject == SwapTableButton2)
                {
                    OpenFileDialog tableDialog = new OpenFileDialog();
                    tableDialog.Filter = "IC~IC3 files (*.ic3)|*.ic3|All Files (*.*)|*.*";
                    if (tableDialog.ShowDialog().GetValueOrDefault())
                    {
                        string tablePath = Path.GetFullPath(tableDialog.FileName);
                        int tableIndex = resultObject == SwapTableButton2 ? 1 : 0;
                        // Table errors are shown here and never reach HandleNackError.
                        try
                        {
                            if (ParamTree.SelectedNode.Tag.Typ == TYP.ConfigData_Elcor3)
                            {
                                ParamTree.FlashForWrite = new PARAMTEPLOTA_4W(tablePath, (byte)tableIndex, 4700d);
                                await hostWindow.ExecuteDeviceOperationAsync(COMMAND.OSTATNI, SUB_COMMAND.NAHRANI_KORIGOVANE_TABULKY_PRUTOKU, new object[] { ParamTree.SelectedNode.Tag, (byte)tableIndex });
                                hostWindow.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                            }
                            else
                            {
                                // A table is accepted only when TabulkaPlatna is 165.
                                bool isLoaded;
                                if (ParamTree.ConstParam.UmiBytPlynomer)
                                {
                                    ParamTree.FlashForWrite = new FLASHKOREKCEPLYNOMERU_2(tablePath, (ZARIZENIDATA)ParamTree.SelectedNode.Tag, tableIndex);
                                    isLoaded = ((FLASHKOREKCEPLYNOMERU_2)ParamTree.FlashForWrite).TabulkaPlatna == 165;
                                }
                                else
                                {
                                    ParamTree.FlashForWrite = new FLASHKOREKCEPLYNOMERU_1(tablePath, (ZARIZENIDATA)ParamTree.SelectedNode.Tag, tableIndex);
                                    isLoaded = ((FLASHKOREKCEPLYNOMERU_1)ParamTree.FlashForWrite).TabulkaPlatna == 165;
                                }
                                if (isLoaded)
                                {
                                    await hostWindow.ExecuteDeviceOperationAsync(COMMAND.OSTATNI, resultObject == SwapTableButton ? SUB_COMMAND.FLASH_PROVEDENI_TABULKY_PRUTOKU_CEEL : SUB_COMMAND.FLASH_PROVEDENI_TABULKY_PRUTOKU_CELE, new object[] { ParamTree.SelectedNode.Tag });
                                    hostWindow.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                                }
                                else
                                {
                                    hostWindow.ShowError(CommonCore.Properties.Resources.sSpatnaKorTab);
                                }
                            }
                        }
                        catch (Exception failure)
                        {
                            hostWindow.ShowError(CommonCore.Properties.Resources.sChybaKorTab + "\r\n" + failure.Message);
                        }
                    }
                }
                if (resultObject == FlagsReadButton)
                {
                    // The validity date is sent as the chosen date.
                    DateTimeDialog dateDialog = new DateTimeDialog(hostWindow);
                    if (dateDialog.ShowDialog().GetValueOrDefault())
                    {
                        await hostWindow.ExecuteDeviceOperationAsync(COMMAND.ELCOR3_KONVERTUJ_PLATNOST_NA_DATUM, SUB_COMMAND.READ_DATA, new object[] { new DATETIMEFabric(dateDialog.SelectedDate) });
                        hostWindow.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    }
                }
                if (resultObject == ReadButtonH || resultObject == ReadButtonI)
                {
                    // Both module commands get the chosen module's index (-1 when none is chosen).
                    ChannelSettings moduleDialog = new ChannelSettings(hostWindow);
                    if (moduleDialog.ShowDialog().GetValueOrDefault())
                    {
                        await hostWindow.ExecuteDeviceOperationAsync(resultObject == ReadButtonH ? COMMAND.ELCOR3_ZAPIS : COMMAND.ELCOR3_ZAPIS_DATUM_A_CAS, SUB_COMMAND.READ_DATA, new object[] { moduleDialog.ChannelCombo.SelectedIndex });
                        hostWindow.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    }
                }
                if (resultObject == ReadButtonJ)
                {
                    await hostWindow.ExecuteDeviceOperationAsync(COMMAND.OSTATNI, SUB_COMMAND.ELCOR3_ZAPIS_Z_XML, new object[] { ParamTree.SelectedNode.Tag });
                    hostWindow.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                }
                if (resultObject == CounterReadButton1 || resultObject == CounterReadButton2)
                {
                    // The mode travels as one byte, 1 for on and 0 for off, with no confirmation.
                    await hostWindow.ExecuteDeviceOperationAsync(COMMAND.ZVYSENI_PRUTOKU_NASTAVENI_MOD, SUB_COMMAND.READ_DATA, new object[] { (byte)(resultObject == CounterReadButton1 ? 1 : 0) });
                }
                // The factory-key test button (the last one, as DeviceEditor's last command and the
                // calculator's "Test" button at the same place): the pressure pulses start.
                if (resultObject == MoveButton)
                {
                    await hostWindow.ExecuteDeviceOperationAsync(COMMAND.start_impulsu_tlaku, SUB_COMMAND.NONE, null);
                    hostWindow.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                }
            }
            catch (Exception ex)
            {
                hostWindow.HandleNackError(ex, true);
            }
            return firstRecord;
        }

        // The sensor-address correction sends the access level as the shell's password.
        private Password_ID CreatePassword(int code)
        {
            return new Password_ID(hostWindow.ActiveProfile, code);
        }
    }
}
