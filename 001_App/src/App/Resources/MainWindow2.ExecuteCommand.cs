/*
 * Runs one device command over an open channel and records what came back. ExecuteCommand first
 * identifies the device: either it reads the registration record and switches the driver's
 * protocol, or it reads the timestamp response. It then decides whether the command may run. It
 * dispatches on the command to polling, downloader, archive, firmware or generic paths, and
 * collects the outcome in a CommandResult. Its finally block syncs time, resolves the station id
 * and disconnects. It then saves the received data and refreshes the window. The helpers below
 * switch the device DT type name, test module versions, write log lines and merge archive tables.
 * Every UI change is marshalled through Application.Current.Dispatcher.Invoke.
 */
using static AHoHASP.HASP;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Drivers.ElgasII.ReadData;
using static Telves.Comms.Core.Enums;

namespace App.Resources
{
    public sealed partial class MainWindow2 : Window
    {
        /// <summary>
        /// Returns whatever structReadData was last assigned to context.ReadData. If nothing ran,
        /// that is the default value. Exceptions do not propagate. They are caught, stored in
        /// result.Error and logged in finally. Only COMMAND.Close skips the timestamp
        /// identification read when registration is off.
        /// </summary>
        internal structReadData ExecuteCommand(COMMAND command, SUB_COMMAND subCommand, object[] parameters, DeviceContext device)
        {
            // The context object is shared with the dispatcher callbacks ShowWindow,
            // MarkDetailChanged and SetBusy. Those callbacks read ReadData through it, so they
            // always see the latest read.
            ReadContext context = new ReadContext();
            context.Owner = this;
            // Both cultures are set on the worker thread, so the ToString calls and localized text
            // built below follow controller.Culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = controller.Culture;
            System.Threading.Thread.CurrentThread.CurrentUICulture = controller.Culture;
            // The channel is captured before the try, so the finally block can disconnect it even
            // when identification fails.
            ICommunicationChannel channel = device.channel;
            context.ReadData = default(structReadData);
            CommandResult result = new CommandResult();
            // deviceFolder is reassigned by several command paths and again in finally. The
            // finally value is the one the last save uses.
            string deviceFolder = string.Empty;
            string text = string.Empty;
            uint serialNumber = 0;
            // flag gates both the command dispatch and the final SaveReceivedData. It starts true
            // and is only narrowed by the checks that follow the identification read.
            bool flag = true;
            try
            {
                bool useRegistration = GetFlag();
                if (useRegistration)
                {
                    // On the registration path the serial comes from the registration record. The
                    // driver is then switched to the protocol and the two addresses that record
                    // reports, before any further command is sent. Only this path sets
                    // serialNumber. Otherwise it stays 0.
                    REGISTRACEGPRSDATA registration = device.driver.ReadDeviceCryOut();
                    serialNumber = registration.VyrobniCisloPristroje;
                    text = serialNumber.ToString();
                    LogMessage(global::App.Resources.Resources.GetLocalizedText124() + ResourceLookup.GetString(1752817651) + global::App.Resources.Resources.GetLocalizedText123(), text);
                    LogMessage(global::App.Resources.Resources.GetLocalizedText031() + ResourceLookup.GetString(1752816712) + registration.Protokol.ToString() + ResourceLookup.GetString(1752816773) + registration.Adresa1.ToString() + ResourceLookup.GetString(1752816639) + registration.Adresa2.ToString() + ResourceLookup.GetString(1752816798), text);
                    ((ElgasIIDriver)device.driver).SwitchProtocol(registration.Protokol, 0, new ushort?(registration.Adresa1), new byte?(registration.Adresa2));
                }
                else if (command != COMMAND.Close)
                {
                    // The identification read is stored in context.ReadData. The ReadTimestamp6C
                    // case below reports this response without reading again. text takes the
                    // serial from the response's security info.
                    context.ReadData = device.driver.ExecuteOperation(COMMAND.ReadTimestamp6C, SUB_COMMAND.ReadTimestamp, null);
                    text = ((ElgasIIReadTimestamp6CResponse)context.ReadData.dataObject).InformaceZabezpeceniPristroj.VyrobniCisloPristroje.ToString();
                    LogMessage(global::App.Resources.Resources.GetLocalizedText124() + ResourceLookup.GetString(1752817651) + global::App.Resources.Resources.GetLocalizedText125(), text);
                }
                // The four device lists are consulted only for firmware updates. They are checked
                // against serialNumber, which is set only on the registration path.
                if (command == COMMAND.FirmwareUpdate)
                {
                    flag = deviceListA.Contains(serialNumber) || deviceListB.Contains(serialNumber) || deviceListC.Contains(serialNumber) || deviceListD.Contains(serialNumber);
                }
                // These checks run in order and each one can overwrite the previous result. For
                // example, a firmware update with registration on and a serial in none of the
                // lists gives false. If HaspInfo.jeTovarniKlic is false, CanSaveFile(text) then
                // decides alone, and can turn that false back into true.
                if (!GetFlag())
                {
                    flag = true;
                }
                if (!HaspInfo.jeTovarniKlic)
                {
                    flag = CanSaveFile(text);
                }
                // When flag is false nothing is dispatched and result.Command stays unset. The
                // finally block still syncs, disconnects and logs, but skips the save.
                if (flag)
                {
                    Refresh();
                    LogMessage(AppResources.GetText35() + ResourceLookup.GetString(1752816712) + command.ToString(), text);
                    switch (command)
                    {
                        case COMMAND.ReadOnline:
                            // cancelRequested is cleared before polling, so a cancel left over
                            // from an earlier run cannot end this loop at once. The loop continues
                            // until cancelRequested becomes true. No code inside the loop sets it.
                            cancelRequested = false;
                            context.ReadData = device.driver.ExecuteOperation(command, subCommand, parameters);
                            // The live window is shown on the UI thread, and that call returns
                            // before the first poll.
                            Application.Current.Dispatcher.Invoke(new Action(context.ShowWindow));
                            while (!cancelRequested)
                            {
                                DownloadState state = new DownloadState();
                                state.Owner = context;
                                // The poll interval is GetProtocolVersion() seconds. A return
                                // value of 5 gives Thread.Sleep(5000), a five-second pause between
                                // setup reads.
                                Thread.Sleep(GetProtocolVersion() * 1000);
                                state.Owner.ReadData = device.driver.ExecuteOperation(COMMAND.Read, SUB_COMMAND.SetupRead, parameters);
                                // The window's parameterTree is attached to the fresh DT before
                                // CreateActualStructureFromContentDT converts it into the actual
                                // structure. That structure's time supplies the state's Timestamp.
                                state.Owner.ReadData.souborDT.treeStructure = parameterTree;
                                state.ActualStructure = Telves.Comms.Core.DataFabric.PARAM.CreateActualStructureFromContentDT(state.Owner.ReadData.souborDT, false);
                                state.Timestamp = state.ActualStructure.ActualInformation.Cas.GetDateTime();
                                // Clone copies only the schema, so the merge builds the new table
                                // from empty columns plus the latest actual structure (FillTable).
                                state.DataTable = archiveTable.Clone();
                                state.DataTable = archiveMerger.FillTable(state.DataTable, state.ActualStructure);
                                // CompareTables receives the previous table and the merged one
                                // before archiveTable is replaced. Swapping these two lines would
                                // compare the new table with itself.
                                CompareTables(archiveTable, state.DataTable);
                                archiveTable = state.DataTable;
                                // The grid and title are refreshed from this iteration's
                                // DownloadState, which owns the shared context.
                                Application.Current.Dispatcher.Invoke(new Action(state.RefreshTitleAndGrid));
                            }
                            break;
                        case COMMAND.ReadTimestamp6C:
                            // Reports the result of the identification read made above. An error
                            // message wins; otherwise the status shows the device info text built
                            // from the response object.
                            if (context.ReadData.error != null)
                            {
                                controller.ShowError(context.ReadData.error.Message);
                            }
                            else
                            {
                                controller.ShowStatusMessage(global::App.Resources.Resources.GetLocalizedText071() + controller.GetDeviceInfoText(context.ReadData.dataObject));
                            }
                            break;
                        case COMMAND.DownloaderControl3h:
                            {
                                object[] array2 = new object[1];
                                string text2 = string.Empty;
                                // The timestamp is read again here, because jeLoader in its
                                // response decides how the serial is obtained.
                                context.ReadData = device.driver.ExecuteOperation(COMMAND.ReadTimestamp6C, SUB_COMMAND.ReadTimestamp, null);
                                if (((ElgasIIReadTimestamp6CResponse)context.ReadData.dataObject).jeLoader)
                                {
                                    // In loader mode the serial comes from the security info and
                                    // no constants are read. The download info is loaded from the
                                    // device folder as it already exists.
                                    text2 = ((ElgasIIReadTimestamp6CResponse)context.ReadData.dataObject).InformaceZabezpeceniPristroj.VyrobniCisloPristroje.ToString();
                                    deviceFolder = BuildPath(text2);
                                    array2[0] = settings.LoadDownload(text2, ResourceLookup.GetString(1752800267) + deviceFolder);
                                }
                                else
                                {
                                    // Outside loader mode the constants are read and saved into
                                    // the device folder first. LoadDownload then reads from that
                                    // folder.
                                    context.ReadData = device.driver.ExecuteOperation(COMMAND.ReadConstants, SUB_COMMAND.Standard, null);
                                    text2 = context.ReadData.constParam.VyrobniCisloPristrojeText;
                                    deviceFolder = BuildPath(text2);
                                    SaveReceivedData(ResourceLookup.GetString(1752800267) + deviceFolder, context.ReadData, result);
                                    array2[0] = settings.LoadDownload(text2, ResourceLookup.GetString(1752800267) + deviceFolder);
                                }
                                // StationId is set here for use by the save calls. The finally
                                // block may overwrite it from the driver's device info.
                                result.StationId = text2;
                                if (context.ReadData.error == null)
                                {
                                    // The erase sub-command is sent only when the stored download
                                    // info has a nonzero address. If the info then reports the
                                    // download complete, break leaves the whole command switch and
                                    // nothing more happens in this case.
                                    if (((INFORMACEDOWNLOADU)array2[0]).AdresaDownloadu != 0U)
                                    {
                                        context.ReadData = device.driver.ExecuteOperation(COMMAND.DownloaderControl3h, SUB_COMMAND.DownloaderControl3h_Erase, array2);
                                        if (((INFORMACEDOWNLOADU)array2[0]).IsDownloadComplete)
                                        {
                                            break;
                                        }
                                    }
                                    // The file step runs when the download is complete, or when
                                    // the erase failed with a NackException whose code is
                                    // DownloaderControlCleaningConnectionError. With a zero
                                    // address no erase is sent, so only IsDownloadComplete counts.
                                    bool proceedToDownload = ((INFORMACEDOWNLOADU)array2[0]).IsDownloadComplete || (context.ReadData.error is NackException && ((NackException)context.ReadData.error).Code == TYPEERRORCOMMUNICATION.DownloaderControlCleaningConnectionError);
                                    if (proceedToDownload)
                                    {
                                        ConfirmState confirm = new ConfirmState();
                                        confirm.Owner = context;
                                        confirm.Values = new object[1];
                                        // With HaspInfo.jeJochecKlic set and constants available,
                                        // the file path is chosen by the constant object's Typ.
                                        // Types 0x82 and 0x85 share one path, and any other type
                                        // leaves Values[0] unset. Otherwise CaptureContent on the
                                        // UI thread fills Values[0].
                                        if (HaspInfo.jeJochecKlic && confirm.Owner.ReadData.constParam != null)
                                        {
                                            TYP typ = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)confirm.Owner.ReadData.constParam).Typ;
                                            switch (typ)
                                            {
                                                case TYP._0x82:
                                                case TYP._0x85:
                                                    confirm.Values[0] = ResourceLookup.GetString(1752760064);
                                                    break;
                                                case TYP._0x88:
                                                    confirm.Values[0] = ResourceLookup.GetString(1752760307);
                                                    break;
                                                case TYP._0x8B:
                                                    confirm.Values[0] = ResourceLookup.GetString(1752758277);
                                                    break;
                                            }
                                        }
                                        else
                                        {
                                            Application.Current.Dispatcher.Invoke(new Action(confirm.CaptureContent));
                                        }
                                        // UpdateContent runs after either selection path, with
                                        // whatever Values[0] now holds.
                                        Application.Current.Dispatcher.Invoke(new Action(confirm.UpdateContent));
                                        // The command is sent with the chosen path only if that
                                        // file exists. Otherwise the status message tells an empty
                                        // selection apart from a path that does not exist.
                                        if (File.Exists(confirm.Values[0].ToString()))
                                        {
                                            confirm.Owner.ReadData = device.driver.ExecuteOperation(command, subCommand, confirm.Values);
                                        }
                                        else
                                        {
                                            bool flag14 = confirm.Values[0].ToString() == string.Empty;
                                            if (flag14)
                                            {
                                                controller.ShowStatusMessage(ResourceLookup.GetString(1752758406));
                                            }
                                            else
                                            {
                                                controller.ShowStatusMessage(ResourceLookup.GetString(1752758541));
                                            }
                                        }
                                    }
                                }
                                break;
                            }
                        case COMMAND.ReadArchive:
                            {
                                // This wait cursor is cleared only on normal completion. If an
                                // exception is thrown, the outer catch calls ResetWaitCursor
                                // instead.
                                Application.Current.Dispatcher.Invoke(new Action(ActionCache.Instance.ShowWaitCursor));
                                context.ReadData = device.driver.ExecuteOperation(COMMAND.ReadConstants, SUB_COMMAND.Standard, null);
                                // The numeric serial is kept in a local because context.ReadData
                                // is overwritten by every archive read in the loop below.
                                uint constSerialNumber = context.ReadData.constParam.VyrobniCisloPristroje;
                                deviceFolder = BuildPath(context.ReadData.constParam.VyrobniCisloPristrojeText);
                                SaveReceivedData(ResourceLookup.GetString(1752800267) + deviceFolder, context.ReadData, result);
                                ((ElgasIIDriver)device.driver).requestFactory.elgasIIDevice.souborDT.nameDT = null;
                                // Login and Logout enclose all archive reads. If a read throws,
                                // Logout is skipped and control goes to the outer catch.
                                device.driver.Login(COMMAND.ReadArchive);
                                // The choice between all configured archives and a single one
                                // comes from GetSubCommand(), not from the subCommand argument.
                                // The argument is used only in the else branch.
                                if (GetSubCommand() == SUB_COMMAND.Standard)
                                {
                                    List<ConfigTables.ArchiveRequest> requests = controller.CreateArchiveRequests();
                                    for (int i = 0; i < requests.Count; i++)
                                    {
                                        // Each request gets its own time range, built from the
                                        // request's sub-command name and the device folder. Each
                                        // result is saved through SaveArchive before the next read
                                        // overwrites ReadData.
                                        context.ReadData = device.driver.VanillaExecute(COMMAND.ReadArchive, requests[i].SubCommand, controller.CreateTimeRange(controller.GetSubCommandName(requests[i].SubCommand), deviceFolder));
                                        SaveArchive(constSerialNumber, deviceFolder, requests[i].SubCommand, context.ReadData);
                                    }
                                }
                                else
                                {
                                    context.ReadData = device.driver.VanillaExecute(command, subCommand, controller.CreateTimeRange(controller.GetSubCommandName(subCommand), deviceFolder));
                                    SaveArchive(constSerialNumber, deviceFolder, subCommand, context.ReadData);
                                }
                                device.driver.Logout(COMMAND.ReadArchive);
                                Application.Current.Dispatcher.Invoke(new Action(ActionCache.Instance.ClearWaitCursor));
                                break;
                            }
                        case COMMAND.FirmwareUpdate:
                            {
                                if (CheckFileExists())
                                {
                                    bool found = false;
                                    TYP moduleType = TYP._0x95;
                                    // Any file in the data directory that matches the resource
                                    // pattern and whose name contains the serial text marks the
                                    // device as already handled. The loop does not stop at the
                                    // first match, so a log line is written per matching file.
                                    foreach (string set in Directory.GetFiles(settings.DataDirectory, ResourceLookup.GetString(1752794207)))
                                    {
                                        if (Path.GetFileName(set).Contains(text))
                                        {
                                            found = true;
                                            LogMessage(ResourceLookup.GetString(1752758546), text);
                                        }
                                    }
                                    if (!found)
                                    {
                                        // Switching to the standard type name also clears nameDT,
                                        // before the constants are read into the driver's device
                                        // DT.
                                        SetDataTypeName(device, false);
                                        LogMessage(ResourceLookup.GetString(1752758669), text);
                                        context.ReadData = device.driver.ExecuteOperation(COMMAND.ReadConstants, SUB_COMMAND.Standard, null);
                                        bool flag20 = !Directory.Exists(settings.DataDirectory + ResourceLookup.GetString(1752758712));
                                        if (flag20)
                                        {
                                            Directory.CreateDirectory(settings.DataDirectory + ResourceLookup.GetString(1752758712));
                                        }
                                        // The module object of type 0x95 is looked up in the
                                        // constants tree. The same object is passed to both
                                        // ReadModuleInfo calls and to the post-download.
                                        Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA moduleObject = FindFirstObject(context.ReadData.souborDT.treeStructure, moduleType);
                                        bool flag22 = false;
                                        try
                                        {
                                            LogMessage(ResourceLookup.GetString(1752758863), text);
                                            object[] readParameters = new object[]
                                            {
                                                moduleObject,
                                                false
                                            };
                                            try
                                            {
                                                // A failing module-info read is only logged. The
                                                // return value is not stored, and the parse below
                                                // works on context.ReadData.souborDT from the
                                                // constants read.
                                                device.driver.ExecuteOperation(COMMAND.ReadModuleInfo, SUB_COMMAND.Standard, readParameters);
                                            }
                                            catch (Exception ex2)
                                            {
                                                LogMessage(ex2.Message, text);
                                            }
                                            context.ReadData.souborDT.Parse(DT_Type.ModulInfo);
                                            // Finding the legacy version here means no
                                            // post-download is needed. Any other result, or any
                                            // exception in this block, sets flag22 so that the
                                            // post-download runs.
                                            if (HasLegacyModule(context.ReadData, moduleType))
                                            {
                                                flag22 = false;
                                                // If constParam is null, the ?. yields null. String
                                                // concatenation treats that as empty, so the file
                                                // name is just the resource suffix.
                                                context.ReadData.souborDT.SaveToFile(context.ReadData.constParam?.VyrobniCisloPristrojeText + ResourceLookup.GetString(1752758810), ResourceLookup.GetString(1752791192));
                                                ShowResult(ResourceLookup.GetString(1752758822), context.ReadData.constParam?.VyrobniCisloPristrojeText);
                                            }
                                            else
                                            {
                                                flag22 = true;
                                            }
                                            SetDataTypeName(device, true);
                                            // This save runs whether or not the legacy version was
                                            // found. It is written under the subdirectory created
                                            // above, with the type name switched to constant
                                            // first.
                                            context.ReadData.souborDT.SaveToFile(ResourceLookup.GetString(1752758712) + context.ReadData.constParam?.VyrobniCisloPristrojeText + ResourceLookup.GetString(1752758833), ResourceLookup.GetString(1752791192));
                                        }
                                        catch (Exception)
                                        {
                                            flag22 = true;
                                        }
                                        if (flag22)
                                        {
                                            SetDataTypeName(device, false);
                                            LogMessage(ResourceLookup.GetString(1752758983), text);
                                            // backupPath is resolved against the process's current
                                            // directory. The post-download gets that absolute path
                                            // plus the module object.
                                            string fullPath = Path.GetFullPath(backupPath);
                                            object[] array4 = new object[]
                                            {
                                                fullPath,
                                                moduleObject
                                            };
                                            context.ReadData = device.driver.ExecuteOperation(COMMAND.DownloaderControl3h, SUB_COMMAND.DownloaderControl3h_PostDownload, array4);
                                            // A post-download error is logged but does not stop
                                            // the code. The module info is read again either way.
                                            if (context.ReadData.error != null)
                                            {
                                                LogMessage(context.ReadData.error.Message, text);
                                            }
                                            else
                                            {
                                                LogMessage(ResourceLookup.GetString(1752759015), text);
                                            }
                                            object[] parameters2 = new object[]
                                            {
                                                moduleObject,
                                                false
                                            };
                                            LogMessage(ResourceLookup.GetString(1752758936), text);
                                            device.driver.ExecuteOperation(COMMAND.ReadModuleInfo, SUB_COMMAND.Standard, parameters2);
                                            context.ReadData.souborDT.Parse(DT_Type.ModulInfo);
                                            // This second check is outside the inner try. An
                                            // exception here reaches the outer catch, not the
                                            // flag22 handler.
                                            if (HasLegacyModule(context.ReadData, moduleType))
                                            {
                                                SetDataTypeName(device, true);
                                                context.ReadData.souborDT.SaveToFile(context.ReadData.constParam?.VyrobniCisloPristrojeText + ResourceLookup.GetString(1752759141), ResourceLookup.GetString(1752791192));
                                                ShowResult(ResourceLookup.GetString(1752759045), context.ReadData.constParam?.VyrobniCisloPristrojeText);
                                            }
                                        }
                                        else
                                        {
                                            LogMessage(ResourceLookup.GetString(1752759076), text);
                                        }
                                    }
                                }
                                break;
                            }
                        default:
                            // Only ConstRead switches the device DT to the constant type name
                            // before the generic operation runs.
                            if (command == COMMAND.ConstRead)
                            {
                                ((ElgasIIDriver)device.driver).requestFactory.elgasIIDevice.souborDT.typeNameDT = TYPE_NAME_DT.konstantni;
                            }
                            context.ReadData = device.driver.ExecuteOperation(command, subCommand, parameters);
                            // The folder is built from the constants serial text, which is null
                            // when the response carries no constants.
                            deviceFolder = BuildPath(context.ReadData.constParam?.VyrobniCisloPristrojeText);
                            break;
                    }
                    // Any error from the last operation becomes the result's error. The command
                    // name is recorded only on this dispatched path.
                    if (context.ReadData.error != null)
                    {
                        result.Error = context.ReadData.error.Message;
                    }
                    result.Command = command.ToString();
                }
            }
            catch (Exception ex3)
            {
                // ResetWaitCursor undoes a wait cursor left by an interrupted archive read. The
                // method still returns normally, after finally, with the last ReadData.
                Application.Current.Dispatcher.Invoke(new Action(ActionCache.Instance.ResetWaitCursor));
                result.Error = ex3.Message;
                Console.WriteLine(ex3.Message);
            }
            finally
            {
                if (GetFlag())
                {
                    // When GetFlag() is true, a time synchronization with flags set to 1 is sent
                    // after every run, including failed ones.
                    SYNCHRONIZACECASU sc = new SYNCHRONIZACECASU();
                    sc.flags = 1;
                    try
                    {
                        device.driver.VanillaExecute(COMMAND.DevicesTime, SUB_COMMAND.Standard, sc);
                    }
                    catch (Exception syncEx)
                    {
                        // Logged as the run's other errors are; the steps below still run.
                        LogMessage(syncEx.Message, text);
                    }
                }
                // StationId prefers the serial from the driver's stored security info. It falls
                // back to the constants text when that serial string is empty, or when it equals
                // the resource placeholder and constants exist. deviceFolder is rebuilt from the
                // chosen id, replacing the value from any command path.
                bool flag29 = ((ElgasIIDriver)device.driver).requestFactory.elgasIIDevice.InformaceZabezpeceniPristroj != null;
                if (flag29)
                {
                    result.StationId = ((ElgasIIDriver)device.driver).requestFactory.elgasIIDevice.InformaceZabezpeceniPristroj.VyrobniCisloPristroje.ToString();
                    bool flag30 = result.StationId == string.Empty || (result.StationId == ResourceLookup.GetString(1752807475) && ((ElgasIIDriver)device.driver).requestFactory.elgasIIDevice.ConstParam != null);
                    if (flag30)
                    {
                        result.StationId = ((ElgasIIDriver)device.driver).requestFactory.elgasIIDevice.ConstParam.VyrobniCisloPristrojeText;
                    }
                    deviceFolder = BuildPath(result.StationId);
                }
                // The error is logged under the final station id, so the log line matches the
                // folder used for the save.
                if (result.Error != string.Empty)
                {
                    LogMessage(result.Error, result.StationId);
                }
                // The channel is disconnected before the save, which writes only to the local
                // device folder.
                controller.DisconnectChannel(channel);
                LogMessage(Strings.LocalizedText163(), result.StationId);
                Application.Current.Dispatcher.Invoke(new Action(context.MarkDetailChanged));
                if (flag)
                {
                    // This save also runs after paths that already saved constants
                    // (DownloaderControl3h, ReadArchive). It writes the final ReadData and result
                    // to the rebuilt folder.
                    SaveReceivedData(ResourceLookup.GetString(1752800267) + deviceFolder, context.ReadData, result);
                }
                Application.Current.Dispatcher.Invoke(new Action(context.SetBusy));
                // SetBusy and Reload run last, after the save, so the reload sees the written
                // files.
                Reload();
            }
            return context.ReadData;
        }

        /// <summary>
        /// Returns true only when the first object of the given type in the DT tree exists and its
        /// ModulInfo is a PARAM_EXT1 whose iVerzeSW equals 1.11. The object is cast to ZARIZENIDATA
        /// directly, so an object of another class throws InvalidCastException instead of returning
        /// false.
        /// </summary>
        internal bool HasLegacyModule(structReadData readData, TYP moduleType)
        {
            Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA module = FindFirstObject(readData.souborDT.treeStructure, moduleType);
            if (module != null && ((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)module).ModulInfo != null)
            {
                Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA deviceData = (Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)module;
                if (deviceData.ModulInfo is Telves.Comms.Core.DataFabric.PARAM.PARAM_EXT1 && ((Telves.Comms.Core.DataFabric.PARAM.PARAM_EXT1)deviceData.ModulInfo).iVerzeSW == 1.11)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sets the type name on the driver's shared device DT, and later reads and SaveToFile
        /// calls depend on it. Passing false also clears nameDT. Passing true leaves nameDT
        /// unchanged.
        /// </summary>
        internal void SetDataTypeName(DeviceContext device, bool constant)
        {
            if (constant)
            {
                ((ElgasIIDriver)device.driver).requestFactory.elgasIIDevice.souborDT.typeNameDT = TYPE_NAME_DT.konstantni;
            }
            else
            {
                ((ElgasIIDriver)device.driver).requestFactory.elgasIIDevice.souborDT.typeNameDT = TYPE_NAME_DT.standardni;
                ((ElgasIIDriver)device.driver).requestFactory.elgasIIDevice.souborDT.nameDT = null;
            }
        }

        /// <summary>
        /// Appends a message under the given device serial through the window's error log.
        /// Dispatcher.Invoke is synchronous, so the worker thread waits until the UI thread has
        /// appended the entry.
        /// </summary>
        internal void LogMessage(string message, string deviceSerial)
        {
            ErrorLogClosure entry = new ErrorLogClosure();
            entry.Owner = this;
            entry.Category = deviceSerial;
            entry.Message = message;
            Application.Current.Dispatcher.Invoke(new Action(entry.AppendError));
        }

        /// <summary>
        /// Works like LogMessage but goes through ErrorMessage.WriteLog. The serial goes into
        /// Keyword and the message into Details.
        /// </summary>
        internal void ShowResult(string message, string deviceSerial)
        {
            ErrorMessage entry = new ErrorMessage();
            entry.Owner = this;
            entry.Keyword = deviceSerial;
            entry.Details = message;
            Application.Current.Dispatcher.Invoke(new Action(entry.WriteLog));
        }

        /// <summary>
        /// Records progress for the serial and merges one archive read into the device folder. A
        /// read error updates the record with 0 and stops there. Success first updates with 80,
        /// then builds the archive structure. The Extended device version passes the full
        /// DateTime.MinValue to MaxValue range with extra flags.
        /// </summary>
        internal void SaveArchive(uint serialNumber, string deviceFolder, SUB_COMMAND subCommand, structReadData readData)
        {
            if (readData.error != null)
            {
                UpdateRecord(serialNumber, AppResources.LocalizedString1752770984() + ResourceLookup.GetString(1752759241), 0u);
            }
            else
            {
                UpdateRecord(serialNumber, AppResources.LoadText12() + ResourceLookup.GetString(1752759260), 80u);
                Telves.Comms.Core.DataFabric.PARAM.ArchiveStructure archive = null;
                if (controller.DeviceVersion == OEM_Version.Extended)
                {
                    archive = Telves.Comms.Core.DataFabric.PARAM.CreateArchiveStructureFromDT(readData.souborDT, GetArchiveType(subCommand), DateTime.MinValue, DateTime.MaxValue, false, true, false);
                }
                else
                {
                    archive = Telves.Comms.Core.DataFabric.PARAM.CreateArchiveStructureFromDT(readData.souborDT, GetArchiveType(subCommand), false);
                }
                // An archive with no rows is not merged, and the record keeps the value 80 written
                // above.
                if (archive.Rows.Count > 0)
                {
                    DataTable archiveData = Telves.Comms.Core.DataFabric.PARAM.SetDataTableFromArchiveStructure(archive);
                    DataTable setupData = new DataTable();
                    // Only SetupArchive produces a separate setup table. Every other sub-command
                    // passes an empty DataTable to MergeTables.
                    if (subCommand == SUB_COMMAND.SetupArchive)
                    {
                        setupData = Telves.Comms.Core.DataFabric.PARAM.SetDataTableFromArchiveStructure_SetupArchive_part(archive);
                    }
                    // The same folder path is passed as both directory arguments. The table name
                    // comes from the sub-command's name.
                    settings.MergeTables(controller.GetSubCommandName(subCommand), archiveData, setupData, ResourceLookup.GetString(1752800267) + deviceFolder, ResourceLookup.GetString(1752800267) + deviceFolder, controller.ActiveVersion, deviceFolder);
                    UpdateRecord(serialNumber, Strings.Message116(), 0u);
                }
            }
        }
    }
}
