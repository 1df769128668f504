/*
 * Runs one device command over an already prepared connection and records the outcome.
 * ExecuteCommand describes the channel in the log, connects and waits for the link, and reads the
 * device serial by one of three handshake paths. It then decides whether the command may run,
 * dispatches it through the driver, and in its finally block syncs time, disconnects, saves the
 * result and resets the UI. HasSwVersion111 and SetDataTypeMode support the
 * SETCONSTPAR_WO_PASSWORD path. SetDataTypeMode changes the device's souborDT type, so the order
 * of its calls decides how later reads are interpreted and which files are saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using static AHoHASP.HASP;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Devices;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Drivers.ElgasII.ReadData;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Driver.Channels;
using Telves.Comms.Driver.Communication;
using Properties = CommonCore.Properties;

namespace App.Configuration
{

    public sealed partial class CommunicationWindow : Window
    {
        /// <summary>
        /// Blocks the calling thread for the whole exchange: the connect wait, the READ polling
        /// loop and each driver call. UI work is marshalled through
        /// Application.Current.Dispatcher.Invoke. The returned value is session.structure after the
        /// finally block has run. A failure inside the inner try is caught, logged and stored in
        /// the record rather than rethrown, so callers see a partly filled or default structure
        /// instead of an exception.
        /// </summary>
        internal structReadData ExecuteCommand(
         COMMAND command,
         SUB_COMMAND subCommand,
         object[] parameters,
         CommunicationWindow.DeviceConnection connection)
        {
            // Filled only for TCP and serial channels; any other channel type leaves both strings
            // empty in the start and settings log lines.
            string COM_PORT_or_IP = string.Empty;
            string TimeOut = string.Empty;
            // session.structure starts at default and is reassigned by the handshake and the
            // command branches; this value is what the method returns.
            ReadSession session = new ReadSession();
            session.owner = this;

            // Culture is set on this worker thread so the Properties.Resources strings used in the
            // log come out in the UI language.
            System.Threading.Thread.CurrentThread.CurrentCulture = CalculatorApp.GetUiCulture();
            System.Threading.Thread.CurrentThread.CurrentUICulture = CalculatorApp.GetUiCulture();
            ICommunicationChannel communicationChannel = connection.Channel;
            session.structure = default(structReadData);
            RecordEntity record = new RecordEntity();
            string dataPath = string.Empty;
            // sVC holds the serial as text and gates the command at the bEnter check. VC is the
            // numeric form and is assigned only in the cryout branch, so elsewhere the SETCONSTPAR
            // list test runs with 0.
            string sVC = string.Empty;
            uint VC = 0U;
            // Starts true so devices that skip every override below still run the command and get
            // their data saved in finally.
            bool bEnter = true;
            try
            {
                try
                {
                    if (communicationChannel is TcpCommunicationChannel)
                    {
                        // For TCP the log shows the IP and the interface's WriteTimeout.
                        COM_PORT_or_IP = ((SocketCommunicationInterface)((TcpCommunicationChannel)communicationChannel).CommunicationInterface).IP;
                        TimeOut = ((SocketCommunicationInterface)((TcpCommunicationChannel)communicationChannel).CommunicationInterface).WriteTimeout.ToString();
                    }
                    if (communicationChannel is SerialCommunicationChannel)
                    {
                        // For serial the label becomes the port name plus " baud:" and the rate,
                        // for example "COM3 baud:9600". The baudRate variable is then reused to
                        // carry WriteTimeout.
                        string portName = ((SerialCommunicationInterface)((SerialCommunicationChannel)communicationChannel).CommunicationInterface).PortName;
                        string str1 = " baud:";
                        int baudRate = ((SerialCommunicationInterface)((SerialCommunicationChannel)communicationChannel).CommunicationInterface).BaudRate;
                        string str2 = baudRate.ToString();
                        COM_PORT_or_IP = portName + str1 + str2;
                        baudRate = ((SerialCommunicationInterface)((SerialCommunicationChannel)communicationChannel).CommunicationInterface).WriteTimeout;
                        TimeOut = baudRate.ToString();
                    }
                    this.AppendLog(Properties.Resources.sStartuji + " " + COM_PORT_or_IP, string.Empty);
                    // The device object comes from the ElgasII driver's request factory. Its
                    // MaxDataLength and MaxReadingErrorsCountInLine are logged with the timeout
                    // before any traffic starts.
                    ElgasIIDevice device = ((ElgasIIDriver)connection.Driver)?.requestFactory.elgasIIDevice;
                    string[] strArray = new string[11]
                    {
                        Properties.Resources.sMaxPaket,
                        " ",
                        device.MaxDataLength.ToString(),
                        " ",
                        Properties.Resources.sOpakovat,
                        " ",
                        device.MaxReadingErrorsCountInLine.ToString(),
                        " ",
                        Properties.Resources.sTimeOut,
                        " ",
                        TimeOut
                    };
                    int num3 = 0;
                    this.AppendLog(string.Concat(strArray), string.Empty);
                    // Connect is called only when the channel is not already up.
                    if (!communicationChannel.Connected)
                        communicationChannel.Connect();
                    // Waits up to 25 seconds for the link, checking once per second. The check
                    // follows each sleep, so even a channel that is already connected costs one
                    // second. If it never connects, the loop simply ends and the first driver call
                    // below faces the unconnected channel.
                    for (; num3 < 25; ++num3)
                    {
                        Thread.Sleep(1000);
                        if (communicationChannel.Connected)
                            break;
                    }

                    #region BOOT3

                    // IsDeviceReady chooses between two handshakes. With the Confirm box checked,
                    // the driver switches to BOOT1 with zero addresses and the serial comes from a
                    // TESTCONNECTION reply. Otherwise the device's own cryout supplies the serial,
                    // protocol and both addresses for SwitchProtocol. When the device is not
                    // ready, a TESTCONNECTION reply provides the serial, unless the command is
                    // DEVICE_SEARCH, which leaves sVC empty.
                    if (this.IsDeviceReady())
                    {
                        if (this.IsListenChecked(this.ConfirmCheckBox))
                        {
                            Console.WriteLine("boot3 jede a chce se to prepnout do loader1");
                            ((ElgasIIDriver)connection.Driver).SwitchProtocol(PROTOCOLS.BOOT1, 0, new ushort?(0), new byte?(0));
                            session.structure = connection.Driver.ExecuteOperation(COMMAND.TESTCONNECTION, SUB_COMMAND.TIMECHANGE, (object[])null);
                            // The cast assumes TESTCONNECTION/TIMECHANGE returns an
                            // ElgasIIReadTimestamp6CResponse; any other payload throws and lands
                            // in the outer catch.
                            sVC = ((ElgasIIReadTimestamp6CResponse)session.structure.dataObject).InformaceZabezpeceniPristroj.VyrobniCisloPristroje.ToString();
                            this.AppendLog("Loader1: " + Properties.Resources.sVC_kratke + " " + Properties.Resources.sVC_Time, sVC);
                        }
                        else
                        {
                            Console.WriteLine("boot3 jede a chce pokracovat dal v boot3");
                            // Only this branch fills VC, which the SETCONSTPAR serial lists below
                            // are checked against.
                            REGISTRACEGPRSDATA deviceInfo = connection.Driver.ReadDeviceCryOut();

                            VC = deviceInfo.VyrobniCisloPristroje;
                            sVC = VC.ToString();
                            this.AppendLog(Properties.Resources.sVC_kratke + " " + Properties.Resources.sVC_cryout, sVC);

                            this.AppendLog(Properties.Resources.sStartuji + " " + deviceInfo.Protokol.ToString() + " addr:" + deviceInfo.Adresa1.ToString() + "  " + deviceInfo.Adresa2.ToString() + "\")", sVC);

                            ((ElgasIIDriver)connection.Driver).SwitchProtocol(deviceInfo.Protokol, 0, new ushort?(deviceInfo.Adresa1), new byte?(deviceInfo.Adresa2));

                        }

                    }
                    else
                    {
                        if (command != COMMAND.DEVICE_SEARCH)
                        {
                            // With DEVICE_SEARCH no serial is read here, so sVC stays empty and
                            // the serial shown in later log lines stays empty too.
                            session.structure = connection.Driver.ExecuteOperation(COMMAND.TESTCONNECTION, SUB_COMMAND.TIMECHANGE, (object[])null);
                            sVC = ((ElgasIIReadTimestamp6CResponse)session.structure.dataObject).InformaceZabezpeceniPristroj.VyrobniCisloPristroje.ToString();
                            this.AppendLog(Properties.Resources.sVC_kratke + " " + Properties.Resources.sVC_Time, sVC);
                        }
                    }

                    #endregion

                    // Permission checks run in order and the last assignment wins. SETCONSTPAR
                    // needs VC to appear in one of the four serial arrays. A device that is not
                    // ready is always allowed. Without the factory key, IsPageAvailable(sVC)
                    // decides alone and overrides both earlier results. For example, a SETCONSTPAR
                    // on an unlisted serial with a non-factory key still runs if IsPageAvailable
                    // returns true.
                    if (command == COMMAND.SETCONSTPAR_WO_PASSWORD)
                        bEnter = ((IEnumerable<uint>)this.serialsFirst).Contains<uint>(VC) || ((IEnumerable<uint>)this.serialsSecond).Contains<uint>(VC) || ((IEnumerable<uint>)this.serialsThird).Contains<uint>(VC) || ((IEnumerable<uint>)this.serialsFourth).Contains<uint>(VC);
                    if (!this.IsDeviceReady())
                        bEnter = true;
                    if (!HaspInfo.jeTovarniKlic)
                        bEnter = this.IsPageAvailable(sVC);
                    // A serial whose text equals this fixed string is treated like a refusal. The
                    // command is skipped, and because bEnter may still be true, finally can still
                    // save data.
                    if (bEnter && sVC != "4294967295")
                    {
                        #region known device with licence
                        this.RefreshUi();
                        this.AppendLog(Properties.Resources.sZpracovavam + " " + command.ToString(), sVC);
                        // The TextCopier carries the session into actions run on the UI thread, so
                        // the command branches assign results through copier.Session.structure.
                        TextCopier copier = new TextCopier();
                        copier.Session = session;

                        switch (command)
                        {
                            #region COMMAND.READ
                            case COMMAND.READ:
                                // Cleared before the first read so the polling loop below starts.
                                // Nothing in this method sets it back to true, so the loop ends
                                // only when the flag changes from outside the method or when an
                                // exception escapes to the outer catch.
                                this.keepPolling = false;
                                // One full READ fills the tree window. Afterwards only
                                // ACTUALVALUES are fetched, and the cached tree is reattached to
                                // each reply.
                                copier.Session.structure = connection.Driver.ExecuteOperation(command, subCommand, parameters);
                                Application.Current.Dispatcher.Invoke(new Action(copier.Session.ShowTreeWindow));

                                while (!this.keepPolling)
                                {
                                    GridRefresher refresher = new GridRefresher();
                                    refresher.owner = copier;
                                    // The pause between polls is GetRetryCount() seconds, so a
                                    // count of 5 gives a 5000 ms sleep. A count of 0 polls without
                                    // any pause.
                                    Thread.Sleep(this.GetRetryCount() * 1000);

                                    refresher.owner.Session.structure = connection.Driver.ExecuteOperation(COMMAND.ACTUALVALUES, SUB_COMMAND.ACTUALVALUES, parameters);

                                    // ACTUALVALUES replies carry no tree of their own; cachedTree
                                    // is attached so CreateActualStructureFromContentDT can map
                                    // the raw content.
                                    refresher.owner.Session.structure.souborDT.treeStructure = this.cachedTree;
                                    refresher.structure = PARAM.CreateActualStructureFromContentDT(refresher.owner.Session.structure.souborDT, false);

                                    refresher.timestamp = refresher.structure.ActualInformation.Cas.GetDateTime();
                                    refresher.dataTable = refresher.structure.TotDataTable();

                                    // The previous table is compared with the new one before it is
                                    // replaced, so changed rows can be marked; the order of these
                                    // two lines matters.
                                    this.MarkChangedRows(this.resultTable, refresher.dataTable);
                                    this.resultTable = refresher.dataTable;

                                    Application.Current.Dispatcher.Invoke(new Action(refresher.Refresh));

                                }

                                break;
                            #endregion

                            #region COMMAND.TESTCONNECTION
                            case COMMAND.TESTCONNECTION:
                                // The handshake already stored a TESTCONNECTION result in the
                                // session, so this branch only reports its error or success and
                                // sends no further request.
                                if (copier.Session.structure.error != null)
                                {
                                    this.AppState.ShowErrorMessage(copier.Session.structure.error.Message);
                                }
                                else
                                {
                                    this.AppState.ShowLogMessage(Properties.Resources.sTestPripojeniOK + this.AppState.GetFactoryKeyInfo((object)copier.Session.structure.dataObject));
                                }
                                break;
                            #endregion

                            #region COMMAND.DOWNLOAD2
                            case COMMAND.DOWNLOAD2:
                                // CopyContentToArray runs on the UI thread and fills Values[0]
                                // with the firmware path. Its ToString() throws if nothing was
                                // stored, and the outer catch handles that.
                                copier.Values = new object[1];
                                Application.Current.Dispatcher.Invoke(new Action(copier.CopyContentToArray));

                                if (File.Exists(copier.Values[0].ToString()))
                                {
                                    object[] downloadArgs = new object[1];
                                    string deviceSerial = string.Empty;
                                    Console.WriteLine("startuji loader");
                                    copier.Session.structure = connection.Driver.ExecuteOperation(COMMAND.TESTCONNECTION, SUB_COMMAND.TIMECHANGE, (object[])null);
                                    // A device already in loader mode reports its serial in the
                                    // timestamp reply. Otherwise PRODUCTINFO is read, saved under
                                    // the serial's data path, and its serial text is used to ask
                                    // the client for download information.
                                    bool isLoader = ((ElgasIIReadTimestamp6CResponse)copier.Session.structure.dataObject).jeLoader;
                                    if (isLoader)
                                    {
                                        Console.WriteLine("-je loader ");
                                        deviceSerial = ((ElgasIIReadTimestamp6CResponse)copier.Session.structure.dataObject).InformaceZabezpeceniPristroj.VyrobniCisloPristroje.ToString();
                                        dataPath = this.BuildDataPath(deviceSerial);
                                        downloadArgs[0] = this.Client.LoadDownload(deviceSerial, "V:" + dataPath);
                                    }
                                    else
                                    {
                                        Console.WriteLine("-neni loader ");
                                        copier.Session.structure = connection.Driver.ExecuteOperation(COMMAND.PRODUCTINFO, SUB_COMMAND.NONE, (object[])null);
                                        deviceSerial = copier.Session.structure.constParam.VyrobniCisloPristrojeText;
                                        dataPath = this.BuildDataPath(deviceSerial);
                                        this.SaveReadData("V:" + dataPath, copier.Session.structure, record);
                                        downloadArgs[0] = this.Client.LoadDownload(deviceSerial, "V:" + dataPath);
                                    }

                                    // FifthText is the serial shown in the final log lines. The
                                    // finally block may overwrite it from the driver's device
                                    // state.
                                    record.FifthText = deviceSerial;

                                    if (copier.Session.structure.error == null)
                                    {
                                        // A nonzero AdresaDownloadu starts a first download pass,
                                        // DLMS or ELGAS flavoured depending on whether the device
                                        // has a DLMS object. If that pass marks the download
                                        // complete, the break leaves the switch and skips the
                                        // firmware step below.
                                        if (((INFORMACEDOWNLOADU)downloadArgs[0]).AdresaDownloadu != 0U)
                                        {
                                            Console.WriteLine("-jsem tam, kam se chci downloadnout1 ");
                                            if ((object)((ElgasIIDriver)connection.Driver)?.requestFactory.elgasIIDevice.DLMS != null)
                                            {
                                                Console.WriteLine("-entering loader (DLMS mode)");
                                                subCommand = SUB_COMMAND.DOWNLOAD2_FOR_DLMS;
                                            }
                                            else
                                            {
                                                Console.WriteLine("-entering loader (ELGAS mode)");
                                                subCommand = SUB_COMMAND.DOWNLOAD2;
                                            }

                                            copier.Session.structure = connection.Driver.ExecuteOperation(command, subCommand, downloadArgs);
                                            if (((INFORMACEDOWNLOADU)downloadArgs[0]).IsDownloadComplete)
                                                break;
                                        }
                                        // The firmware itself is sent when the download is
                                        // complete or when the device refused with a NackException
                                        // of UNSUPPORTED_COMM_MODE. The file path from Values is
                                        // passed as the parameters. In ELGAS mode the sub-command
                                        // drops to NONE for this step.
                                        if (((INFORMACEDOWNLOADU)downloadArgs[0]).IsDownloadComplete || copier.Session.structure.error is NackException && ((NackException)copier.Session.structure.error).Code == TYPEERRORCOMMUNICATION.UNSUPPORTED_COMM_MODE)
                                        {
                                            Console.WriteLine("-jsem v klidu ");
                                            if ((object)((ElgasIIDriver)connection.Driver)?.requestFactory.elgasIIDevice.DLMS != null)
                                            {
                                                Console.WriteLine("-entering loader (DLMS mode)2");
                                                subCommand = SUB_COMMAND.DOWNLOAD2_FOR_DLMS;
                                            }
                                            else
                                            {
                                                Console.WriteLine("-entering loader (ELGAS mode)2");
                                                subCommand = SUB_COMMAND.NONE;
                                            }
                                            Console.WriteLine("-firmware downloading ");
                                            copier.Session.structure = connection.Driver.ExecuteOperation(command, subCommand, copier.Values);
                                        }
                                    }
                                }
                                else
                                {
                                    // A missing firmware file only produces a log message, and no
                                    // device request is made in this branch.
                                    this.AppState.ShowLogMessage(Properties.Resources.sSouborNeexistuje + " " + Properties.Resources.sFirmware + ".");
                                }
                                break;
                            #endregion

                            #region COMMAND.CLOCKINFO
                            case COMMAND.CLOCKINFO:
                                // The wait cursor is set through the dispatcher because this runs
                                // off the UI thread. The outer catch clears it again if anything
                                // below throws.
                                Application.Current.Dispatcher.Invoke(new Action(() => Mouse.OverrideCursor = Cursors.Wait));
                                copier.Session.structure = connection.Driver.ExecuteOperation(COMMAND.PRODUCTINFO, SUB_COMMAND.NONE, (object[])null);
                                uint confVC = copier.Session.structure.constParam.VyrobniCisloPristroje;
                                dataPath = this.BuildDataPath(copier.Session.structure.constParam.VyrobniCisloPristrojeText);
                                this.SaveReadData("V:" + dataPath, copier.Session.structure, record);
                                ((ElgasIIDriver)connection.Driver).requestFactory.elgasIIDevice.souborDT.nameDT = null;
                                connection.Driver.Login(COMMAND.CLOCKINFO, SUB_COMMAND.NONE);
                                // With no sub-command chosen in the UI, every archive request from
                                // BuildArchiveRequests is read in turn. Each one gets a time range
                                // built from its kcq name and the data path, and ProcessReadResult
                                // handles each result with the serial confVC.
                                if (this.GetSubCommand() == SUB_COMMAND.NONE)
                                {
                                    List<ViewModes.ArchiveRequest> requests = this.AppState.BuildArchiveRequests();

                                    for (int i = 0; i < requests.Count; ++i)
                                    {
                                        copier.Session.structure = connection.Driver.VanillaExecute(COMMAND.CLOCKINFO, requests[i].kcq, (object)this.AppState.CreateTimeRange(this.AppState.GetSubCommandName(requests[i].kcq), dataPath));
                                        this.ProcessReadResult(confVC, dataPath, requests[i].kcq, copier.Session.structure);
                                    }

                                }
                                else
                                {
                                    copier.Session.structure = connection.Driver.VanillaExecute(command, subCommand, (object)this.AppState.CreateTimeRange(this.AppState.GetSubCommandName(subCommand), dataPath));
                                    this.ProcessReadResult(confVC, dataPath, subCommand, copier.Session.structure);
                                }
                                // Logout mirrors the Login above. It is skipped if an exception
                                // escapes the loop, and the finally block then disconnects the
                                // channel anyway.
                                connection.Driver.Logout(COMMAND.CLOCKINFO, SUB_COMMAND.NONE);
                                Application.Current.Dispatcher.Invoke(new Action(() => Mouse.OverrideCursor = null));
                                break;
                            #endregion

                            #region COMMAND.SETCONSTPAR_WO_PASSWORD
                            case COMMAND.SETCONSTPAR_WO_PASSWORD:
                                // Nothing is read or written here when a .cfg file whose name
                                // contains sVC already exists in the client directory, or when
                                // HasConfigFile is false.
                                if (this.HasConfigFile())
                                {
                                    bool file_exists = false;
                                    // Every lookup, version check and setup write in this branch
                                    // uses this one object type.
                                    TYP settingsType = TYP.TYPE_47_OBJEM_V12_N12;

                                    foreach (string file in System.IO.Directory.GetFiles(this.Client.DirectoryPath, "*.cfg"))
                                    {
                                        if (Path.GetFileName(file).Contains(sVC))
                                        {
                                            file_exists = true;

                                            this.AppendLog(Properties.Resources.sNalezenSoubor, sVC);
                                        }
                                    }

                                    if (!file_exists)
                                    {
                                        // The settings-edit mode is set, and nameDT cleared,
                                        // before PRODUCTINFO so the following read is parsed as
                                        // settings rather than as a setup block.
                                        this.SetDataTypeMode(connection, false);

                                        this.AppendLog(Properties.Resources.sCteniKonfiguraceProVytvoreni, sVC);
                                        copier.Session.structure = connection.Driver.ExecuteOperation(COMMAND.PRODUCTINFO, SUB_COMMAND.NONE, (object[])null);

                                        if (!System.IO.Directory.Exists(this.Client.DirectoryPath + "anaSetupConf\\"))
                                            System.IO.Directory.CreateDirectory(this.Client.DirectoryPath + "anaSetupConf\\");

                                        // objektData is the tree entry for settingsType. It is
                                        // passed to both the DOWNLOAD read and the setup write,
                                        // and if it is not found the null goes through as the
                                        // parameter.
                                        PARAM.OBJEKTDATA objektData = this.FindObjectData(copier.Session.structure.souborDT.treeStructure, settingsType);

                                        bool b_error = false;
                                        try
                                        {
                                            this.AppendLog(Properties.Resources.sStahovaniDat, sVC);
                                            object[] baParams = new object[2];
                                            baParams[0] = (object)objektData;
                                            baParams[1] = (object)false;
                                            try
                                            {
                                                // A failed read is only logged, and parsing
                                                // continues on whatever souborDT then holds. An
                                                // exception from Parse or the saves sets b_error
                                                // through the catch below.
                                                connection.Driver.ExecuteOperation(COMMAND.DOWNLOAD, SUB_COMMAND.NONE, baParams);
                                            }
                                            catch (Exception ex)
                                            {
                                                this.AppendLog(ex.Message, sVC);
                                            }
                                            copier.Session.structure.souborDT.Parse(DT_Type.SPECIAL_ORGANIZER);
                                            // With software version 1.11 the parsed configuration
                                            // is saved as "<serial>.cfg". Any other version sets
                                            // b_error and sends the flow to the setup write below.
                                            if (this.HasSwVersion111(copier.Session.structure, settingsType))
                                            {
                                                b_error = false;
                                                copier.Session.structure.souborDT.SaveToFile(copier.Session.structure.constParam?.VyrobniCisloPristrojeText + ".cfg", "");
                                                this.AppendNotice(Properties.Resources.sUlozenKonfiguraceZarizeni, copier.Session.structure.constParam?.VyrobniCisloPristrojeText);
                                            }
                                            else
                                                b_error = true;

                                            // The switch to setup mode and the "_a1.cfg" save
                                            // under anaSetupConf happen whatever the version check
                                            // found, as long as nothing has thrown.
                                            this.SetDataTypeMode(connection, true);

                                            copier.Session.structure.souborDT.SaveToFile("anaSetupConf\\" + copier.Session.structure.constParam?.VyrobniCisloPristrojeText + "_a1.cfg", "");
                                        }
                                        catch (Exception)
                                        {
                                            b_error = true;
                                        }
                                        // Recovery path: it returns to settings mode, writes the
                                        // setup block from the full configPath with
                                        // DOWNLOAD2_SETUP, then reads the configuration again.
                                        // Only if that second read reports version 1.11 does it
                                        // save "<serial>_a2.cfg".
                                        if (b_error)
                                        {
                                            this.SetDataTypeMode(connection, false);
                                            this.AppendLog(Properties.Resources.sStahovaniKonfiguraceProVytvoreni, sVC);
                                            string LoaderPath = Path.GetFullPath(this.configPath);

                                            object[] setupParams = new object[2];
                                            setupParams[0] = (object)LoaderPath;
                                            setupParams[1] = (object)objektData;
                                            copier.Session.structure = connection.Driver.ExecuteOperation(COMMAND.DOWNLOAD2, SUB_COMMAND.DOWNLOAD2_SETUP, setupParams);
                                            if (copier.Session.structure.error != null)
                                                this.AppendLog(copier.Session.structure.error.Message, sVC);
                                            else
                                                this.AppendLog("Setup block written", sVC);

                                            object[] readParams = new object[2];
                                            readParams[0] = (object)objektData;
                                            readParams[1] = (object)false;
                                            this.AppendLog("Reading configuration again", sVC);
                                            // The result of this second read is not assigned. The
                                            // driver's souborDT is parsed next through the
                                            // structure kept from PRODUCTINFO or the setup call.
                                            connection.Driver.ExecuteOperation(COMMAND.DOWNLOAD, SUB_COMMAND.NONE, readParams);
                                            copier.Session.structure.souborDT.Parse(DT_Type.SPECIAL_ORGANIZER);
                                            if (this.HasSwVersion111(copier.Session.structure, settingsType))
                                            {
                                                this.SetDataTypeMode(connection, true);
                                                copier.Session.structure.souborDT.SaveToFile(copier.Session.structure.constParam?.VyrobniCisloPristrojeText + "_a2.cfg", "");
                                                this.AppendNotice("Configuration saved", copier.Session.structure.constParam?.VyrobniCisloPristrojeText);
                                            }
                                        }
                                        else
                                            this.AppendLog(Properties.Resources.sStahovaniKonfiguraceDokonceno, sVC);
                                    }
                                }
                                break;
                            #endregion

                            default:
                                // For WRITE_SETUP the type is switched to SETUP_BLOCK_3 before the
                                // generic call. Every other command goes to the driver unchanged,
                                // and its serial text sets the data path.
                                if (command == COMMAND.WRITE_SETUP)
                                    ((ElgasIIDriver)connection.Driver).requestFactory.elgasIIDevice.souborDT.typeNameDT = TYPE_NAME_DT.SETUP_BLOCK_3;
                                copier.Session.structure = connection.Driver.ExecuteOperation(command, subCommand, parameters);
                                dataPath = this.BuildDataPath(copier.Session.structure.constParam?.VyrobniCisloPristrojeText);
                                break;
                        }

                        // The error stored in the session becomes the message written to the log
                        // and saved with the record in finally.
                        if (session.structure.error != null)
                            record.FourthText = session.structure.error.Message;
                        record.FirstText = command.ToString();
                        #endregion
                    }
                }
                catch (Exception ex)
                {
                    // The wait cursor from CLOCKINFO is cleared here, and the exception text is
                    // kept in FourthText so finally logs it instead of rethrowing.
                    Application.Current.Dispatcher.Invoke((Action)(() => Mouse.OverrideCursor = (Cursor)null));
                    record.FourthText = ex.Message;
                    Console.WriteLine(ex.Message);
                }
            }
            finally
            {
                // Time sync with flags = 1 is sent only to ready devices not left in the
                // Confirm/BOOT1 path. A failure is printed to the console only, so cleanup
                // continues.
                if (this.IsDeviceReady())
                {
                    if (!this.IsListenChecked(this.ConfirmCheckBox))
                    {
                        SYNCHRONIZACECASU synchronization = new SYNCHRONIZACECASU();
                        synchronization.flags = (byte)1;
                        try
                        {
                            connection.Driver.VanillaExecute(COMMAND.DEF_STRING_UPDATE, SUB_COMMAND.NONE, (object)synchronization);
                        }
                        catch (Exception syncEx)
                        {
                            Console.WriteLine(syncEx.Message);
                        }
                    }
                }

                // The serial is taken again from the driver's device state. && binds tighter than
                // ||, so the ConstParam null check applies only to the fixed-string case, and an
                // empty serial is replaced without it.
                if (((ElgasIIDriver)connection.Driver).requestFactory.elgasIIDevice.InformaceZabezpeceniPristroj != (EntityFabric)null)
                {
                    record.FifthText = ((ElgasIIDriver)connection.Driver).requestFactory.elgasIIDevice.InformaceZabezpeceniPristroj.VyrobniCisloPristroje.ToString();
                    if (record.FifthText == string.Empty || record.FifthText == "4294967295" && ((ElgasIIDriver)connection.Driver).requestFactory.elgasIIDevice.ConstParam != (EntityFabric)null)
                        record.FifthText = ((ElgasIIDriver)connection.Driver).requestFactory.elgasIIDevice.ConstParam.VyrobniCisloPristrojeText;
                    dataPath = this.BuildDataPath(record.FifthText);
                }
                // A message gathered from the session error or from an exception is logged against
                // the final serial before the channel is disconnected.
                if (record.FourthText != string.Empty)
                {
                    this.AppendLog(record.FourthText, record.FifthText);
                }
                // The channel is disconnected on every path, including a refused command or a
                // failed handshake.
                this.AppState.DisconnectChannel(communicationChannel);
                this.AppendLog(Properties.Resources.sKomunikaceDokoncena, record.FifthText);
                Application.Current.Dispatcher.Invoke(new Action(session.MarkDetailVisible));
                // Data is saved only when the permission checks allowed the command. A refused
                // device still gets the disconnect, the log lines and the UI reset.
                if (bEnter)
                    this.SaveReadData("V:" + dataPath, session.structure, record);
                Application.Current.Dispatcher.Invoke(new Action(session.SetBusy));
                this.ClearUi();
            }
            return session.structure;
        }

        /// <summary>
        /// Finds the tree entry of the given type in the parsed souborDT and reads its ModulInfo as
        /// PARAM_EXT1. It returns true only when iVerzeSW equals 1.11. A missing entry, a missing
        /// ModulInfo or a ModulInfo of another type gives false.
        /// </summary>
        internal bool HasSwVersion111(structReadData structReadData, TYP tTypPrp)
        {
            PARAM.OBJEKTDATA objektData = this.FindObjectData(structReadData.souborDT.treeStructure, tTypPrp);
            PARAM.PARAM_EXT1 modulInfo;
            bool flag;
            // The casts to EntityFabric make these comparisons use that type's inequality operator
            // rather than a plain reference check.
            if ((EntityFabric)objektData != (EntityFabric)null && (EntityFabric)((PARAM.ZARIZENIDATA)(object)objektData).ModulInfo != (EntityFabric)null)
            {
                modulInfo = ((PARAM.ZARIZENIDATA)(object)objektData).ModulInfo as PARAM.PARAM_EXT1;
                flag = modulInfo != null && modulInfo.iVerzeSW == 1.11;
            }
            else
                flag = false;
            return flag;
        }

        /// <summary>
        /// Sets how the driver's souborDT is typed. true selects SETUP_BLOCK_3 and keeps nameDT.
        /// false selects SETTINGS_EDIT_APP and clears nameDT, so the next read does not reuse a
        /// name from an earlier one. The mode stays on the shared device object until changed
        /// again, so callers set it before each read or save whose format depends on it.
        /// </summary>
        internal void SetDataTypeMode(CommunicationWindow.DeviceConnection connection, bool setupMode)
        {
            if (setupMode)
                ((ElgasIIDriver)connection.Driver).requestFactory.elgasIIDevice.souborDT.typeNameDT = TYPE_NAME_DT.SETUP_BLOCK_3;
            else
            {
                ((ElgasIIDriver)connection.Driver).requestFactory.elgasIIDevice.souborDT.typeNameDT = TYPE_NAME_DT.SETTINGS_EDIT_APP;
                ((ElgasIIDriver)connection.Driver).requestFactory.elgasIIDevice.souborDT.nameDT = null;
            }
        }

    }
}
