/*
 * Runs one device command from start to finish over the channel held by the CommsContext. It logs
 * the channel settings, connects, identifies the device and decides whether the command may go
 * ahead. It then sends the command through its own branch, and in every case closes the channel
 * and saves the results. Results pass through the PageContext individual, whose readData each
 * branch overwrites through commandContext.parent, and through the CommandResult result, which
 * collects the serial number and error text for SaveStationData. UI work goes through
 * Application.Current.Dispatcher.Invoke, which blocks until the UI thread has run the delegate,
 * and the finally block always runs the closing steps.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Driver.Channels;
using Telves.Comms.Driver.Communication;

namespace App
{
    public sealed partial class MainWindow2 : Window
    {
        /// <summary>
        /// Returns individual.readData as the checks at the end see it. That is the identification
        /// read or default(structReadData) when the command branch is skipped. Exceptions are
        /// caught here, so a failure reaches the caller only through readData.error or the log.
        /// result is not returned but handed to SaveStationData.
        /// </summary>
        internal structReadData ExecuteCommand(ElgasII.COMMAND message, ElgasII.SUB_COMMAND subCommand, object[] param, Telves.Comms.Driver.DriverConnection mainWindowLogic)
        {
            // logInput and startDelay only describe the channel in the start log. They stay empty
            // when the channel is neither TCP nor serial.
            string logInput = null;
            string startDelay = string.Empty;
            PageContext individual = new PageContext();
            individual.owner = this;
            CommonCore.CultureHelper.nastavCulture(null);
            ICommunicationChannel communicationChannel = mainWindowLogic.Channel;
            individual.readData = default(structReadData);
            CommandResult result = new CommandResult();
            string ini = string.Empty, puvInformace = string.Empty;
            // serialNumber is filled only on the two-way path. Elsewhere it keeps 0, and that 0 is
            // the value the x2C table lookup then tests.
            uint serialNumber = 0;
            // generatePrefix starts true. It decides whether the command branch runs and also
            // whether the final SaveStationData call in finally runs.
            bool generatePrefix = true;

            try
            {
                logInput = string.Empty;
                if (communicationChannel is TcpCommunicationChannel)
                {
                    var tempInterface = (SocketCommunicationInterface)((TcpCommunicationChannel)communicationChannel).CommunicationInterface;
                    logInput = tempInterface.IP;
                    startDelay = tempInterface.WriteTimeout.ToString();
                }

                if (communicationChannel is SerialCommunicationChannel)
                {
                    var tempChannel = ((SerialCommunicationChannel)communicationChannel).CommunicationInterface;
                    var tempComName = ((SerialCommunicationInterface)tempChannel).PortName;

                    // Serial log text is the port name and the baud rate joined by a separator
                    // from StringTable. The interface's WriteTimeout becomes the logged timeout,
                    // as it does for TCP.
                    logInput = tempComName + StringTable.Get(-434669433) + ((SerialCommunicationInterface)tempChannel).BaudRate.ToString();
                    startDelay = ((SerialCommunicationInterface)tempChannel).WriteTimeout.ToString();
                }

                AppendLog(CommonCore.Properties.Resources.sStartuji + StringTable.Get(-434671496) + logInput, string.Empty);

                // device is only read for the log line below: its MaxDataLength, its
                // MaxReadingErrorsCountInLine and the timeout text gathered above.
                var device = ((ElgasIIDriver)mainWindowLogic.DeviceDriver)?.requestFactory.elgasIIDevice;

                AppendLog(CommonCore.Properties.Resources.sMaxPaket +
                    StringTable.Get(-434671496) + device.MaxDataLength.ToString() +
                    StringTable.Get(-434669433) + CommonCore.Properties.Resources.sOpakovat + StringTable.Get(-434671496) + device.MaxReadingErrorsCountInLine.ToString() +
                    StringTable.Get(-434669433) + CommonCore.Properties.Resources.sTimeOut + StringTable.Get(-434671496) + startDelay, string.Empty);
                // Connect is called only when needed. The loop then polls Connected once a second
                // for up to 25 rounds, so the wait is about 25 seconds at most. The sleep comes
                // before the check, so an already connected channel still costs one second. No
                // error is raised here if the channel never connects; the code simply carries on.
                if (!communicationChannel.Connected)
                    communicationChannel.Connect();
                int loop = 0;
                while (loop < 25)
                {
                    Thread.Sleep(1000);
                    if (communicationChannel.Connected == true)
                        break;
                    ++loop;
                }

                // The flag chooses how the device is identified. True reads the device with
                // ReadDeviceCryOut and switches protocol. False reads COMMAND.x09 with x080000 and
                // takes the serial from its ElgasIIReadTimestamp6CResponse.
                bool allowTwoWay = QueryStatusFlag();

                if (allowTwoWay)
                {
                    Console.WriteLine("otherVersion");
                    var buffRead = mainWindowLogic.DeviceDriver.ReadDeviceCryOut();
                    serialNumber = buffRead.VyrobniCisloPristroje;
                    puvInformace = serialNumber.ToString();
                    AppendLog(CommonCore.Properties.Resources.sVC_kratke + StringTable.Get(-434671531) + CommonCore.Properties.Resources.sVC_cryout, puvInformace);
                    // The protocol and both addresses from the reply are logged and then passed to
                    // SwitchProtocol, so every later request in this method uses the values the
                    // device reported.
                    AppendLog(CommonCore.Properties.Resources.sStartuji + StringTable.Get(-434671496) + buffRead.Protokol.ToString() + StringTable.Get(-434671589) + buffRead.Adresa1.ToString() + StringTable.Get(-434669433) + buffRead.Adresa2.ToString() + StringTable.Get(-434671600), puvInformace);
                    ((ElgasIIDriver)mainWindowLogic.DeviceDriver).SwitchProtocol(buffRead.Protokol, 0, buffRead.Adresa1, buffRead.Adresa2);
                }
                else
                {
                    // COMMAND.x1B skips this read and leaves puvInformace empty. An empty value
                    // still passes the "Neznámé" test in the gate below.
                    if (message != COMMAND.x1B)
                    {
                        // This reply stays in individual.readData; the x09 branch reports on it
                        // without sending anything new.
                        individual.readData = mainWindowLogic.DeviceDriver.ExecuteOperation(COMMAND.x09, SUB_COMMAND.x080000, null);
                        puvInformace = ((ElgasII.ReadData.ElgasIIReadTimestamp6CResponse)individual.readData.dataObject).InformaceZabezpeceniPristroj.VyrobniCisloPristroje.ToString();
                        AppendLog(CommonCore.Properties.Resources.sVC_kratke + StringTable.Get(-434671531) + CommonCore.Properties.Resources.sVC_Time, puvInformace);
                    }
                }

                // For x2C, generatePrefix becomes true only when serialNumber is in one of the
                // four tables. The next two checks can still override this result.
                if (message == COMMAND.x2C) //download
                {
                    generatePrefix = crcTable.Contains(serialNumber) || sboxTable.Contains(serialNumber) ||
                        mixTable.Contains(serialNumber) || roundConstants.Contains(serialNumber);
                }
                // Without two-way mode the table result is thrown away and generatePrefix is
                // forced back to true.
                if (QueryStatusFlag() == false)
                {
                    generatePrefix = true;
                }
                // When HaspInfo.jeTovarniKlic is false, CanStoreFile(puvInformace) has the final
                // say and replaces whatever the steps above decided. Example: x2C in two-way mode
                // with a serial found in no table gives false, and then CanStoreFile returning
                // true makes it true again.
                if (!AHoHASP.HASP.HaspInfo.jeTovarniKlic)
                {
                    generatePrefix = CanStoreFile(puvInformace);
                }
                // The command branch runs only when generatePrefix is true and puvInformace is not
                // the literal "Neznámé". Otherwise control goes straight to finally.
                if (generatePrefix && puvInformace != "Neznámé")
                {
                    RefreshView();
                    AppendLog(CommonCore.Properties.Resources.sZpracovavam + StringTable.Get(-434671496) + message.ToString(), puvInformace);
                    CommandContext commandContext = new CommandContext();
                    // The branches write their replies through commandContext.parent, which is set
                    // to individual here. individual.readData is what the error check after the
                    // switch, the final save and the return all read.
                    commandContext.parent = individual;
                    switch (message)
                    {
                        case (COMMAND.x06):
                            {
                                // isBusy is cleared first. The polling loop below keeps going for
                                // as long as isBusy stays false.
                                isBusy = false;
                                // The first reply to the requested command is shown through
                                // UpdateView on the UI thread before polling starts.
                                commandContext.parent.readData = mainWindowLogic.DeviceDriver.ExecuteOperation(message, subCommand, param);
                                Application.Current.Dispatcher.Invoke(new Action(commandContext.parent.ShowReadingsWindow));
                                while (!isBusy)
                                {
                                    DownloadContext syncedData = new DownloadContext();
                                    syncedData.Host = commandContext;
                                    // Each round waits GetStatusCode() seconds; for example, 3
                                    // gives Thread.Sleep(3000). It then reads COMMAND.x01 with
                                    // x000004 for fresh values.
                                    System.Threading.Thread.Sleep(GetStatusCode() * 1000);
                                    syncedData.Host.parent.readData = mainWindowLogic.DeviceDriver.ExecuteOperation(COMMAND.x01, SUB_COMMAND.x000004, param);
                                    // The shared treeStructure is attached to the returned
                                    // souborDT before it is turned into a structure. The timestamp
                                    // from ActualInformation.Cas and the data table are both taken
                                    // from that structure.
                                    syncedData.Host.parent.readData.souborDT.treeStructure = treeStructureFilter;
                                    syncedData.Structure = PARAM.CreateActualStructureFromContentDT(syncedData.Host.parent.readData.souborDT, false);
                                    syncedData.Timestamp = syncedData.Structure.ActualInformation.Cas.GetDateTime();
                                    syncedData.Table = syncedData.Structure.TotDataTable();
                                    // CompareTables receives the previous snapshot and the new one
                                    // before valueTable is replaced. Swapping these two lines
                                    // would compare the new table with itself.
                                    CompareTables(valueTable, syncedData.Table);
                                    valueTable = syncedData.Table;
                                    Application.Current.Dispatcher.Invoke(new Action(syncedData.Refresh));
                                }

                                break;
                            }
                        // No request is sent for x09. The branch reports the identification read
                        // made before the switch, either as an error or as a success message built
                        // with host.DescribeData.
                        case (COMMAND.x09):
                            if (commandContext.parent.readData.error != null)
                                host.ShowError(commandContext.parent.readData.error.Message);
                            else
                            {
                                host.ShowMessage(CommonCore.Properties.Resources.sTestPripojeniOK + host.GetFactoryInfo(commandContext.parent.readData.dataObject));
                            }
                            break;

                        case (COMMAND.x07):
                            commandContext.values = new object[2];
                            // values gets two slots, and FillValues fills them on the UI thread.
                            // values[0] is taken as the firmware file path, and the whole array is
                            // sent later as the loader payload.
                            Application.Current.Dispatcher.Invoke(new Action(commandContext.FillValues));

                            if (File.Exists(commandContext.values[0].ToString()))
                            {
                                object[] firmwareInfo = new object[2];
                                string cisloPristroje = string.Empty;
                                Console.WriteLine("stav load");
                                // The device is read again so that jeLoader can choose the path.
                                // When it is set, the serial comes from this same reply. Otherwise
                                // COMMAND.x02 is read and the station data are saved before any
                                // download.
                                commandContext.parent.readData = mainWindowLogic.DeviceDriver.ExecuteOperation(COMMAND.x09, SUB_COMMAND.x080000, null); //reading des number
                                bool SlaveAparatInitalised = ((ElgasII.ReadData.ElgasIIReadTimestamp6CResponse)commandContext.parent.readData.dataObject).jeLoader;

                                if (SlaveAparatInitalised)
                                {
                                    Console.WriteLine("specificHashLoadedFirmware");
                                    cisloPristroje = ((ElgasII.ReadData.ElgasIIReadTimestamp6CResponse)commandContext.parent.readData.dataObject).InformaceZabezpeceniPristroj.VyrobniCisloPristroje.ToString();
                                    ini = BuildFilePath(cisloPristroje);
                                    // firmwareInfo[0] is the INFORMACEDOWNLOADU that
                                    // Settings.GetFirmwareInfo returns for this serial and its
                                    // file path. firmwareInfo[1] is true on both paths.
                                    firmwareInfo[0] = Settings.LoadDownload(cisloPristroje, StringTable.Get(-434692032) + ini);
                                    firmwareInfo[1] = true; //firmware kompatibilni
                                }
                                else
                                {
                                    Console.WriteLine("standard download");
                                    commandContext.parent.readData = mainWindowLogic.DeviceDriver.ExecuteOperation(COMMAND.x02, SUB_COMMAND.NOSUBCOMMAND, null); //reading des number
                                    cisloPristroje = commandContext.parent.readData.constParam.VyrobniCisloPristrojeText;
                                    ini = BuildFilePath(cisloPristroje);
                                    SaveStationData(StringTable.Get(-434692032) + ini, commandContext.parent.readData, result);
                                    firmwareInfo[0] = Settings.LoadDownload(cisloPristroje, StringTable.Get(-434692032) + ini);
                                    firmwareInfo[1] = true; //firmware kompatibilni
                                }

                                // This serial can still be replaced in finally when the driver's
                                // device holds InformaceZabezpeceniPristroj.
                                result.StationId = cisloPristroje;

                                // Nothing is sent when the last read returned an error.
                                if (commandContext.parent.readData.error == null)
                                {
                                    // A non-zero AdresaDownloadu makes the code send a download
                                    // first, with firmwareInfo as the payload. It uses sub-command
                                    // x10F when the device has a DLMS object and x10D otherwise.
                                    if (((INFORMACEDOWNLOADU)firmwareInfo[0]).AdresaDownloadu != 0x00)
                                    {
                                        Console.WriteLine("update firmware working");
                                        if (((ElgasIIDriver)mainWindowLogic.DeviceDriver)?.requestFactory.elgasIIDevice.DLMS != null)
                                        {
                                            Console.WriteLine("update to ORIGINAL SLAVE DEVICE TransferToCosemDownloadMode");
                                            subCommand = SUB_COMMAND.x10F;
                                        }
                                        else
                                        {
                                            Console.WriteLine("update to ORIGINAL SLAVE DEVICE TransferToIventoryMode");
                                            subCommand = SUB_COMMAND.x10D;
                                        }
                                        commandContext.parent.readData = mainWindowLogic.DeviceDriver.ExecuteOperation(message, subCommand, firmwareInfo);

                                        bool fileDownloadComplete = ((INFORMACEDOWNLOADU)firmwareInfo[0]).IsDownloadComplete;
                                        // When IsDownloadComplete is true after that send, break
                                        // leaves the switch and the loader send below is skipped.
                                        if (fileDownloadComplete)
                                            break;
                                    }

                                    bool downloadComplete = ((INFORMACEDOWNLOADU)firmwareInfo[0]).IsDownloadComplete;
                                    // nackRecieved is true only for a NackException whose Code is
                                    // NackObecny. Any other error leaves it false.
                                    bool nackRecieved = ((commandContext.parent.readData.error is NackException) && // NACK
                                        (((NackException)commandContext.parent.readData.error).Code == TYPEERRORCOMMUNICATION.NackObecny));

                                    // The loader send with commandContext.values happens only when
                                    // the download is complete or that NACK came back. With DLMS
                                    // it uses x10F and sets firmwareInfo[1]; otherwise it sends
                                    // with no sub-command.
                                    if (downloadComplete || nackRecieved)
                                    {
                                        Console.WriteLine("sending loader");
                                        if (((ElgasIIDriver)mainWindowLogic.DeviceDriver)?.requestFactory.elgasIIDevice.DLMS != null)
                                        {
                                            Console.WriteLine("is loader");
                                            subCommand = SUB_COMMAND.x10F;
                                            firmwareInfo[1] = true;
                                        }
                                        else
                                        {
                                            Console.WriteLine("is standard");
                                            subCommand = SUB_COMMAND.NOSUBCOMMAND;
                                        }
                                        Console.WriteLine("oppened to send");
                                        commandContext.parent.readData = mainWindowLogic.DeviceDriver.ExecuteOperation(message, subCommand, commandContext.values);
                                    }
                                }
                            }
                            else
                            {
                                // When the firmware file is missing, only a message is shown and
                                // nothing is sent to the device.
                                host.ShowMessage(
                                    CommonCore.Properties.Resources.sSouborNeexistuje + StringTable.Get(-434671589) + CommonCore.Properties.Resources.sFirmware + StringTable.Get(-434671600));
                            }

                            break;

                        case (ElgasII.COMMAND.x4a): //zakazka
                            // The wait cursor is shown on the UI thread. If anything below throws,
                            // ClearWaitCursor is skipped and the outer catch calls ResetCursor
                            // instead.
                            Application.Current.Dispatcher.Invoke(new Action(FileDateSorter.Instance.ShowWaitCursor));
                            // Reading COMMAND.x02 first gives the serial and the ini path that
                            // every parameter payload below is built from. The station data are
                            // saved before any write.
                            commandContext.parent.readData = mainWindowLogic.DeviceDriver.ExecuteOperation(COMMAND.x02, SUB_COMMAND.NOSUBCOMMAND, null); //reading des number
                            uint devNumber = commandContext.parent.readData.constParam.VyrobniCisloPristroje;
                            ini = BuildFilePath(commandContext.parent.readData.constParam.VyrobniCisloPristrojeText);
                            SaveStationData(StringTable.Get(-434692032) + ini, commandContext.parent.readData, result);

                            ((ElgasIIDriver)mainWindowLogic.DeviceDriver).requestFactory.elgasIIDevice.souborDT.nameDT = null;
                            // All parameter writes happen between this Login and the Logout below,
                            // both for COMMAND.x4a.
                            mainWindowLogic.DeviceDriver.Login(COMMAND.x4a, SUB_COMMAND.NOSUBCOMMAND);

                            // When GetSubCommand returns no sub-command, every item from
                            // host.BuildArchiveEntries is written in turn. Otherwise only the
                            // subCommand passed in is written. Each reply goes to
                            // SaveArchive, so readData ends up holding the last reply.
                            if (GetSubCommand() == SUB_COMMAND.NOSUBCOMMAND)
                            {
                                var data = host.BuildArchiveEntries();

                                foreach (var items in data)
                                {
                                    commandContext.parent.readData = mainWindowLogic.DeviceDriver.VanillaExecute(COMMAND.x4a, items.SubCommand,
                                        host.GetReadingDates(host.GetSubCommandName(items.SubCommand), ini));
                                    SaveArchive(devNumber, ini, items.SubCommand, commandContext.parent.readData);
                                }
                            }
                            else
                            {
                                commandContext.parent.readData = mainWindowLogic.DeviceDriver.VanillaExecute(message, subCommand,
                                    host.GetReadingDates(host.GetSubCommandName(subCommand), ini));
                                SaveArchive(devNumber, ini, subCommand, commandContext.parent.readData);
                            }
                            // Logout and clearing the wait cursor run only when every write above
                            // returned without throwing.
                            mainWindowLogic.DeviceDriver.Logout(COMMAND.x4a, SUB_COMMAND.NOSUBCOMMAND);
                            Application.Current.Dispatcher.Invoke(new Action(FileDateSorter.Instance.ClearWaitCursor));
                            break;

                        case (ElgasII.COMMAND.x2C):
                            // x2C does anything only when CheckConfigFile returns true; otherwise
                            // the case sends nothing.
                            bool deviceIsswitcher = CheckConfigFile();

                            if (deviceIsswitcher == true)
                            {
                                bool fileFoundSwitch = false;
                                TYP syncTyp = TYP.MASTER;
                                //test zda existuje firmware
                                foreach (var item in Directory.GetFiles(Settings.DataDirectory, "*.mdj"))
                                {
                                    // Any .mdj file in Settings.DataDirectory whose name contains
                                    // puvInformace counts as already present and stops the
                                    // download, and each match is logged. An empty puvInformace
                                    // matches every .mdj name.
                                    if (Path.GetFileName(item).Contains(puvInformace))
                                    {
                                        fileFoundSwitch = true;
                                        AppendLog("Nalezen MDJ", puvInformace);
                                    }
                                }
                                if (!fileFoundSwitch)
                                {
                                    // The type name is set with false before the device reads and
                                    // set with true before the temporary copy is saved.
                                    ApplyElgasTypeName(mainWindowLogic, false);
                                    AppendLog("logování:", puvInformace);
                                    commandContext.parent.readData = mainWindowLogic.DeviceDriver.ExecuteOperation(COMMAND.x02, SUB_COMMAND.NOSUBCOMMAND, null); //reading des number
                                    // The TmpSouborDT folder under DataDirectory is created if it
                                    // is missing.
                                    if (!Directory.Exists(Settings.DataDirectory + "\\TmpSouborDT"))
                                        Directory.CreateDirectory(Settings.DataDirectory + "\\TmpSouborDT");

                                    // treeStructForLoaded is the MASTER part of the tree from the
                                    // x02 reply. It is passed to both x04 loads and to the
                                    // x07/x10E send.
                                    PARAM.OBJEKTDATA treeStructForLoaded = FindDeviceData(commandContext.parent.readData.souborDT.treeStructure, syncTyp);
                                    bool databaseFullyLoaded = false;
                                    try
                                    {
                                        AppendLog("DAtabázový soubor!", puvInformace);
                                        object[] bufferArgs = new object[2];
                                        bufferArgs[0] = treeStructForLoaded;
                                        bufferArgs[1] = false; //nahráva pouze hlavičky
                                        // An exception from the first x04 load is only logged. The
                                        // souborDT from the x02 reply is still parsed and checked
                                        // afterwards, because the x04 return value is not kept.
                                        try
                                        {
                                            mainWindowLogic.DeviceDriver.ExecuteOperation(COMMAND.x04, SUB_COMMAND.NOSUBCOMMAND, bufferArgs);
                                        }
                                        catch (Exception err)
                                        {
                                            AppendLog(err.Message, puvInformace);
                                        }
                                        commandContext.parent.readData.souborDT.Parse(DT_Type.elgasII);

                                        // When IsModuleVersion111 holds after the first load, the
                                        // file is saved under the serial text and
                                        // databaseFullyLoaded stays false, so the second phase is
                                        // skipped. When it fails, databaseFullyLoaded becomes true
                                        // and the second phase runs.
                                        if (IsModuleVersion111(commandContext.parent.readData, syncTyp))
                                        {
                                            databaseFullyLoaded = false;
                                            commandContext.parent.readData.souborDT.SaveToFile(commandContext.parent.readData.constParam?.VyrobniCisloPristrojeText + StringTable.Get(-434661158), StringTable.Get(-434697077));
                                            AppendStatus(StringTable.Get(-434661170), commandContext.parent.readData.constParam?.VyrobniCisloPristrojeText);
                                        }
                                        else
                                            databaseFullyLoaded = true;
                                        ApplyElgasTypeName(mainWindowLogic, true);
                                        // On both outcomes of the check, a further copy is saved
                                        // under a name starting with "\\TmpSouborDT".
                                        commandContext.parent.readData.souborDT.SaveToFile("\\TmpSouborDT" + commandContext.parent.readData.constParam?.VyrobniCisloPristrojeText + StringTable.Get(-434661123), StringTable.Get(-434697077));

                                    }
                                    catch (Exception)
                                    {
                                        // Any failure in the first phase also sets
                                        // databaseFullyLoaded to true, which leads into the second
                                        // phase.
                                        databaseFullyLoaded = true;
                                    } //we'll try to obtain ARIEL log
                                    // The second phase sends the file at configFilePath with
                                    // sub-command x10E and logs its error or success. It then
                                    // loads with x04 again and saves only if IsModuleVersion111
                                    // holds now.
                                    if (databaseFullyLoaded)
                                    {
                                        //loading ARIEL
                                        ApplyElgasTypeName(mainWindowLogic, false);

                                        AppendLog(StringTable.Get(-434661137), puvInformace);
                                        // GetFullPath resolves configFilePath against the current
                                        // directory when the path is relative.
                                        string filefullPath = System.IO.Path.GetFullPath(configFilePath);

                                        object[] bufferArgs = new object[2];
                                        bufferArgs[0] = filefullPath;
                                        bufferArgs[1] = treeStructForLoaded;
                                        commandContext.parent.readData = mainWindowLogic.DeviceDriver.ExecuteOperation(COMMAND.x07, SUB_COMMAND.x10E, bufferArgs);

                                        if (commandContext.parent.readData.error != null)
                                            AppendLog(commandContext.parent.readData.error.Message, puvInformace);
                                        else
                                            AppendLog(StringTable.Get(-434661233), puvInformace);

                                        object[] bufferARGS = new object[2];
                                        bufferARGS[0] = treeStructForLoaded;
                                        bufferARGS[1] = false;//nahráva pouze hlavičky
                                        AppendLog(StringTable.Get(-434661212), puvInformace);
                                        // The x04 return value is discarded here too. Parse and
                                        // the check below work on the souborDT in the x07/x10E
                                        // reply now held in readData.
                                        mainWindowLogic.DeviceDriver.ExecuteOperation(COMMAND.x04, SUB_COMMAND.NOSUBCOMMAND, bufferARGS);
                                        commandContext.parent.readData.souborDT.Parse(DT_Type.elgasII);
                                        bool fileFullyLoaded = IsModuleVersion111(commandContext.parent.readData, syncTyp);
                                        if (fileFullyLoaded)
                                        {
                                            ApplyElgasTypeName(mainWindowLogic, true);
                                            commandContext.parent.readData.souborDT.SaveToFile(commandContext.parent.readData.constParam?.VyrobniCisloPristrojeText + StringTable.Get(-434661111), StringTable.Get(-434697077));
                                            AppendStatus(StringTable.Get(-434661079), commandContext.parent.readData.constParam?.VyrobniCisloPristrojeText);
                                        }
                                    }
                                    else
                                        AppendLog(StringTable.Get(-434660920), puvInformace);
                                }
                            }
                            break;
                        default:
                            // For x32 the device's souborDT is marked as Logger before the generic
                            // request is sent.
                            if (message == ElgasII.COMMAND.x32)
                                ((ElgasIIDriver)mainWindowLogic.DeviceDriver).requestFactory.elgasIIDevice.souborDT.typeNameDT = TYPE_NAME_DT.Logger;
                            // Any other command is sent as passed in, with param. ini is built
                            // from the reply's serial text, which is null when constParam is null.
                            commandContext.parent.readData = mainWindowLogic.DeviceDriver.ExecuteOperation(message, subCommand, param);
                            ini = BuildFilePath(commandContext.parent.readData.constParam?.VyrobniCisloPristrojeText);
                            break;
                    }
                    // Only individual.readData.error is copied into result.Error; errors
                    // logged inside the x2C branch do not reach result.
                    if (individual.readData.error != null)
                        result.Error = individual.readData.error.Message;
                    result.Command = message.ToString();
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the command. The cursor is reset on the UI thread, and the
                // message becomes result.Error for the log and the save below.
                Application.Current.Dispatcher.Invoke(new Action(FileDateSorter.Instance.ResetCursor));
                result.Error = ex.Message;
                Console.WriteLine(ex.Message);
            }
            finally
            {
                // In two-way mode, and only when AutoRefreshCheckBox is not checked, a COMMAND.x1F
                // request is sent with a SYNCHRONIZACECASU whose flags are 0b1.
                if (QueryStatusFlag())
                {
                    if (!IsCheckBoxChecked(AutoRefreshCheckBox))
                    {
                        var debugEnable = new SYNCHRONIZACECASU();
                        debugEnable.flags = 0b1;
                        try
                        {
                            mainWindowLogic.DeviceDriver.VanillaExecute(COMMAND.x1F, SUB_COMMAND.NOSUBCOMMAND, debugEnable);
                        }
                        catch (Exception syncEx)
                        {
                            // A failed time sync is the run's error when the command left none,
                            // so the log and the saved station show it.
                            if (result.Error == string.Empty) result.Error = syncEx.Message;
                            Console.WriteLine(syncEx.Message);
                        }

                    }
                }

                // When the driver's device holds InformaceZabezpeceniPristroj, its serial replaces
                // whatever a branch stored. ConstParam's text is used instead when that serial is
                // empty, or when it is "Neznámé" and ConstParam is set. ini is then rebuilt from
                // the final serial.
                if (((ElgasIIDriver)mainWindowLogic.DeviceDriver).requestFactory.elgasIIDevice.InformaceZabezpeceniPristroj != null)
                {
                    result.StationId = ((ElgasIIDriver)mainWindowLogic.DeviceDriver).requestFactory.elgasIIDevice.InformaceZabezpeceniPristroj.VyrobniCisloPristroje.ToString();
                    if (result.StationId == string.Empty || (result.StationId == "Neznámé")
                        && (((ElgasIIDriver)mainWindowLogic.DeviceDriver).requestFactory.elgasIIDevice.ConstParam != null))
                    {
                        result.StationId = ((ElgasIIDriver)mainWindowLogic.DeviceDriver).requestFactory.elgasIIDevice.ConstParam.VyrobniCisloPristrojeText;
                    }
                    ini = BuildFilePath(result.StationId);
                }
                // The error text is logged under the serial number, so the log entry is tied to
                // the device.
                if (result.Error != string.Empty)
                {
                    AppendLog(result.Error, result.StationId);
                }
                // The channel is closed on every path, before the completion log and the save.
                host.DisconnectChannel(communicationChannel);
                AppendLog(CommonCore.Properties.Resources.sKomunikaceDokoncena, result.StationId);
                Application.Current.Dispatcher.Invoke(new Action(individual.MarkContentChecked));
                // This save depends only on generatePrefix and not on the "Neznámé" test. It
                // writes individual.readData and result to the ini path.
                if (generatePrefix)
                    SaveStationData(StringTable.Get(-434692032) + ini, individual.readData, result);
                // Busy state is cleared on the UI thread and the view is reset as the last steps
                // of every run.
                Application.Current.Dispatcher.Invoke(new Action(individual.ResetBusy));
                ResetView();
            }
            return individual.readData;
        }
    }
}
