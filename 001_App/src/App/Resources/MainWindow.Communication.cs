/*
 * Connects the main window to a device communication driver and turns the driver's progress and
 * error reports into UI actions. CreateDeviceDriver and CreateDeviceDriverByName read the first
 * row of ConfigTable and a connection row to build a channel, an optional key and an
 * ElgasIIDevice. Both pass ProcessUserRequest to the driver factory as its UserRequest callback.
 * ProcessUserRequest writes the shared fields lastProgressArgs, isSelectionChanged and
 * downloadInfo, and returns an EventReturn to the driver. It reaches UI elements through the
 * dispatcher. The remaining methods set titles, tooltips, visibility and the saved path and mode.
 */
using KeyManager;
using System;
using System.Collections.Generic;
using System.IO;
using Telves.Comms.Core;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Devices;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Core.Logs;
using Telves.Comms.Win;
using Telves.Comms.Win.Channels;
using Telves.Comms.Win.Communication; 
using static AHoHASP.HASP;
using System.Windows;
using System.Data;



namespace App.Resources
{
    public partial class MainWindow
    {
        /// <summary>
        /// Driver callback for each progress or error report. It returns an EventReturn for the
        /// driver to act on; Default is returned unless a case sets another value. A null
        /// progressChangedEventArgs skips every case, so the result is Default. The only work done
        /// then is the tariff window step and resetting the shared fields.
        /// </summary>
        private EventReturn ProcessUserRequest(object returnInfo, MyProgressChangedEventArgs progressChangedEventArgs)
        {
            // The device info found here is also read later by the ResetRequest case, where its
            // ProgramOEM is compared with the device's OEM.
            var informationinResult = GetDeviceFromExecutor(returnInfo);

            if (informationinResult != null && informationinResult.InformaceZabezpeceniPristroj != null)
            {
                // Dispatcher.Invoke runs the construction on the UI thread and blocks this
                // callback until the new window object exists.
                Application.Current.Dispatcher.Invoke(() => InformationUserCreateTariffWin = new InformationUserCreateTariff(informationinResult));
            }

            // Stored before the switch because the progress-bar lambda below reads
            // lastProgressArgs, not the local parameter, when the dispatcher runs it.
            lastProgressArgs = progressChangedEventArgs;
            isSelectionChanged = false;
            EventReturn returnValue = EventReturn.Default;

            if (null != progressChangedEventArgs)
            {
                switch (progressChangedEventArgs.TypeMessage)
                {
                    // Error and Warning share one branch: the two checks below only set
                    // isSelectionChanged, so Error leaves it true and Warning leaves it false, and
                    // then both go through the same error-code switch.
                    case TYPEMESSAGE.Error:
                    case TYPEMESSAGE.Warning:

                        if (progressChangedEventArgs.TypeMessage == TYPEMESSAGE.Warning)
                        {
                            isSelectionChanged = false;
                        }

                        if (progressChangedEventArgs.TypeMessage == TYPEMESSAGE.Error)
                        {
                            isSelectionChanged = true;
                        }

                        switch (progressChangedEventArgs.TypeCommError)
                        {
                            // A failed baud-rate setting asks the user, and the user's choice
                            // becomes the value returned to the driver.
                            case TYPEERRORCOMMUNICATION.ERRORSETBAUDRATE:
                                returnValue = PromptUser(progressChangedEventArgs.StringCommError);

                                break;

                            case TYPEERRORCOMMUNICATION.ERRORPRIHLASENIEDOPRISTROJA:
                                Application.Current.Dispatcher.Invoke(() => PrihlasenieLabel());

                                break;

                            case TYPEERRORCOMMUNICATION.ERRORPASSWORD:
                                Application.Current.Dispatcher.Invoke(() => ResolvePassword());

                                break;

                            // When there are too many access attempts, the UI handler runs first
                            // and then Histogram is returned to the driver.
                            case TYPEERRORCOMMUNICATION.PREKROCENIEPOCTUUTOKOVZADEJPRISTUP:

                                Application.Current.Dispatcher.Invoke(() => PreliminaryAccess());
                                returnValue = EventReturn.Histogram;
                                break;

                            // On unequal keys the scan settings are reset, and Histogram is
                            // returned just as in the access-attempts case.
                            case TYPEERRORCOMMUNICATION.KEYSARENOTEQUAL:

                                ResetScanSettings();
                                returnValue = EventReturn.Histogram;

                                break;

                            case TYPEERRORCOMMUNICATION.ERRONNEDETECTEDPRIHLASENIEOVERAHTARIFP:
                                Application.Current.Dispatcher.Invoke(() => AHTariffDetect());

                                break;

                            case TYPEERRORCOMMUNICATION.ERRONNEDETECTEDPRIHLASENIEOVERDT:
                                // Only with a factory key is the user asked; any other key returns
                                // Default without showing anything.
                                if (HaspInfo.jeTovarniKlic)
                                {
                                    returnValue = PromptUser(progressChangedEventArgs.StringCommError);
                                }
                                else
                                {
                                    returnValue = EventReturn.Default;
                                }

                                break;

                            default:


                                // A user with the basic role who is not auto-refreshing gets a
                                // silent CancelRequestReturn, while an auto-refresh still prompts.
                                // Every other role is always prompted for unlisted error codes.
                                if (HasBasicRole())
                                {
                                    if (IsAutoRefresh == false)
                                    {
                                        returnValue = EventReturn.CancelRequestReturn;
                                    }
                                    else
                                    {
                                        returnValue = PromptUser(progressChangedEventArgs.StringCommError);
                                    }
                                }
                                else
                                {
                                    returnValue = PromptUser(progressChangedEventArgs.StringCommError);
                                }

                                break;
                        }

                        break;

                    // Info sets isSelectionChanged to true and FinalStep sets it to false, so Info
                    // messages take the error-display path below and FinalStep messages take the
                    // status path.
                    case TYPEMESSAGE.Info:
                    case TYPEMESSAGE.FinalStep:
                        if (progressChangedEventArgs.TypeMessage == TYPEMESSAGE.FinalStep)
                        {
                            isSelectionChanged = false;
                        }

                        if (progressChangedEventArgs.TypeMessage == TYPEMESSAGE.Info)
                        {
                            isSelectionChanged = true;
                        }

                        if (isSelectionChanged)
                        {

                            switch (progressChangedEventArgs.TypeCommError)
                            {
                                case TYPEERRORCOMMUNICATION.ERRONNEDETECTEDPRIHLASENIEOVERDT:
                                    // An Info message carrying this code throws instead of
                                    // returning, with the message text as the exception message;
                                    // the exception leaves this method and goes to whoever called
                                    // the callback.
                                    throw new Exception(progressChangedEventArgs.StringCommError);

                                case TYPEERRORCOMMUNICATION.PREKROCENIEPOCTUUTOKOVZAHESLOMPRODODAVATELA:
                                    // The error text is shown only with a factory key, but the
                                    // password is cleared with any key.
                                    if (HaspInfo.jeTovarniKlic)
                                    {
                                        ShowError("Hesla v zabezpečeném pohledu mají nastaveny hodnoty 555555,555555."); //PREKROCENIE POCTU UTOKOV ZA HESLOM PRODODAVATELA
                                    }
                                    ClearPassword();

                                    break;

                                case TYPEERRORCOMMUNICATION.ERRORCONNECTION:
                                    // The connection error is shown only with a factory key; with
                                    // other keys this code is dropped silently.
                                    if (HaspInfo.jeTovarniKlic)
                                    {
                                        ShowError("Spojovací vedení nenalezeno na žádném portu."); //ERRORCONNECTION
                                    }

                                    break;

                                default:


                                    // Any other error code in an Info message is shown as an error
                                    // using the driver's own text.
                                    ShowError(progressChangedEventArgs.StringCommError);

                                    break;
                            }



                        }//isSelectionChanged = true
                        else
                        {

                            switch (progressChangedEventArgs.TypeCommError)
                            {
                                // Quitting or a live operation only resets the progress bar and
                                // returns at once, and at this point returnValue is still Default.
                                case TYPEERRORCOMMUNICATION.QUITCOMMUNICATION:
                                case TYPEERRORCOMMUNICATION.OPERATIONINLIVE:
                                    Application.Current.Dispatcher.Invoke(() => ResetProgressBar());
                                    return returnValue;

                            }


                            // A status message appears only when an error code is set and its text
                            // is not empty. A FinalStep with NONEERROR changes nothing visible.
                            if ((progressChangedEventArgs.TypeCommError != TYPEERRORCOMMUNICATION.NONEERROR) &&
                                (progressChangedEventArgs.StringCommError != string.Empty))
                            {
                                ShowStatusMessage(progressChangedEventArgs.StringCommError);
                            }

                        }//isSelectionChanged = false

                        break;

                    case TYPEMESSAGE.ProgressValue:
                    case TYPEMESSAGE.StepProgressValue:
                    case TYPEMESSAGE.TotalStepProgressValue:


                        // The type test uses the current argument, but the lambda runs later at
                        // Background priority and reads lastProgressArgs. If a newer report has
                        // replaced that field by then, the newer values are what get shown.
                        if (progressChangedEventArgs.DataObject is ProgressInfo)
                        {
                            //Action Call
                            LoadProgress.Dispatcher.Invoke(new Action(() =>
                            {
                                // The bar value and maximum come straight from ActualStep and
                                // TotalSteps. For example, step 3 of 12 fills a quarter of the
                                // bar, and the label shows the Action and Detail text joined by an
                                // arrow.
                                LoadProgress.Value = ((ProgressInfo)lastProgressArgs.DataObject).ActualStep;
                                LoadProgress.Maximum = ((ProgressInfo)lastProgressArgs.DataObject).TotalSteps;
                                StatusLabel.Content = ((ProgressInfo)lastProgressArgs.DataObject).Action + " -> " + ((ProgressInfo)lastProgressArgs.DataObject).Detail;
                            }), System.Windows.Threading.DispatcherPriority.Background);
                        }

                        break;


                    case TYPEMESSAGE.SoftwareDownloadRequest:

                        // Only DOWNLOADPROGRAM requests that carry data replace downloadInfo; any
                        // other request leaves the earlier value in place.
                        if (progressChangedEventArgs.TypeCommError == TYPEERRORCOMMUNICATION.DOWNLOADPROGRAM)//DOWNLOADPROGRAM
                        {
                            if (progressChangedEventArgs.DataObject != null)
                            {
                                downloadInfo = (INFORMACEDOWNLOADU)progressChangedEventArgs.DataObject;
                            }
                        }

                        break;

                    case TYPEMESSAGE.ResetRequest:
                        {
                            // The direct cast needs DataObject to be a SYSTEMDATAKONST; any other
                            // type throws InvalidCastException here.
                            var infomcEvent = (SYSTEMDATAKONST)progressChangedEventArgs.DataObject;

                            // Every condition must hold: a factory key, a device OEM byte other
                            // than 0xff, the IsReady flag, a program/device combination accepted
                            // by OEMKombinaceProgramPristroj, and an OEM that differs from the
                            // program's.
                            if (HaspInfo.jeTovarniKlic && Convert.ToByte(infomcEvent.oem) != 0xff && IsReady && Constants.OEMKombinaceProgramPristroj(infomcEvent.oem) && infomcEvent.oem != informationinResult.ProgramOEM)
                            {
                                // A CITRONIK_MINI3 device under a CITRONIK program is let through,
                                // and so is any case with the other key flag set.
                                if (infomcEvent.oem != Enums.OEM_Version.CITRONIK_MINI3 || informationinResult.ProgramOEM != Enums.OEM_Version.CITRONIK)
                                {
                                    if (!HaspInfo.jeJochecKlic)
                                    {
                                        // The shown text reports that tariffing can't be done
                                        // because the processor configuration doesn't match the
                                        // program. IsReady is then cleared, so later ResetRequests
                                        // fail the condition above until something sets it again.
                                        ShowStatusMessage("Nelze provést pokyn tarifikace jelikož konfigurace procesoru neodpovídá programu.");
                                        IsReady = false;
                                    }
                                }
                            }

                            // Whatever the checks decide, every ResetRequest answers the driver
                            // with Histogram.
                            returnValue = EventReturn.Histogram;
                        }
                        break;
                }
            }

            return returnValue;
        }

        private void HandleStepUserRequest(object returnInfo, int step)
        {
            // Subscribed to the file interface in CreateDeviceDriverByName. Highlights only when
            // the connection mode is 2 and the security tab exists.
            if (DataRowExtensions.Field<int>(ConfigTable.Rows[0], ResourceLookup.jl(1752819745)) == 2 && securityTab != null)
            {
                // Highlight touches UI elements, so it runs through the dispatcher and this event
                // handler waits for it.
                Application.Current.Dispatcher.Invoke(() => Highlight(step));
            }
        }


        internal void UpdateToolTips()
        {
            // Both images get the same text: the version with its bitness suffix, an arrow, and
            // ActiveVersion.
            LeftImage.ToolTip = CreateMessagePanel(BuildVersionString() + " -> " + ActiveVersion);
            LogoImage.ToolTip = CreateMessagePanel(BuildVersionString() + " -> " + ActiveVersion);
        }

        internal void LoadConfigFile()
        {
            try
            {
                // The path is built from the current working directory, not from the executable's
                // folder, so it depends on where the process was started.
                string[] lines = System.IO.File.ReadAllLines(Directory.GetCurrentDirectory() + @"\Info\Info.txt");
                lastPath = lines[0];
                // The second line loses its last three characters, e.g. "ABCDEF" becomes "ABC". A
                // missing file, fewer than two lines, or a second line shorter than three
                // characters throws, and the catch below handles it. In that case lastPath and
                // lastMode keep the values they had before the failing line.
                lastMode = lines[1].Remove(lines[1].Length - 3);
            }
            catch (Exception e)
            {
                // Read errors are written only to the console, so the window goes on with whatever
                // values those fields held.
                Console.WriteLine("The file could not be read:" + e.Message);
            }
        }

        internal void UpdateVisibility()
        {
            // The panel is collapsed first, so any other device kind hides it even if an earlier
            // call had shown it.
            sectionNinePanel.Visibility = Visibility.Collapsed;

            if (DeviceKindValue == 0 || DeviceKindValue == ConfigTables.DeviceKind.Demo)
            {
                sectionNinePanel.Visibility = Visibility.Visible;
                sectionNinePanel.ToolTip = CreateMessagePanel(AppResources.LoadText14());
                sectionTenButton.ToolTip = CreateMessagePanel(Strings.FetchLabel063());
            }
        }

        internal string DetectEnvironmentName()
        {

            // The checks below are separate ifs, not else-ifs, so if the same name appeared twice
            // in PrimaryLabels the later entry would win. If nothing matches, BaseTitle keeps its
            // previous value and that value is returned.
            AppDomainName = AppDomain.CurrentDomain.FriendlyName;

            // Index 0 also matches one fixed executable name, so that file gets the same title as
            // PrimaryLabels[0].
            if (AppDomainName == ConfigTables.PrimaryLabels[0] || AppDomainName == "Elgas Setup Software Tovarna.exe")
            {
                BaseTitle = ConfigTables.SecondaryLabels[0];
            }
            if (AppDomainName == ConfigTables.PrimaryLabels[1])
            {
                BaseTitle = ConfigTables.SecondaryLabels[1];
            }
            if (AppDomainName == ConfigTables.PrimaryLabels[2])
            {
                BaseTitle = ConfigTables.SecondaryLabels[2];
            }
            if (AppDomainName == ConfigTables.PrimaryLabels[3])
            {
                BaseTitle = ConfigTables.SecondaryLabels[3];
            }

            if (AppDomainName == ConfigTables.PrimaryLabels[4])
            {
                BaseTitle = ConfigTables.SecondaryLabels[4];
            }

            if (AppDomainName == ConfigTables.PrimaryLabels[5])
            {
                BaseTitle = ConfigTables.SecondaryLabels[5];
            }

            if (AppDomainName == ConfigTables.PrimaryLabels[6])
            {
                BaseTitle = ConfigTables.SecondaryLabels[6];
            }

            return BaseTitle;
        }

        internal void InitializeDriverIfReady()
        {
            // Nothing happens unless Version is 1. In that case the setup page opens on the Gprs
            // button and the link state is set to Disconnected.
            if (Version == 1)
            {

                ShowStatusMessage(global::App.Resources.Resources.GetLocalizedText143());
                ChannelWindowInstance = new SetupWindow(this);
                OpenPage(ConfigTables.ButtonId.Gprs, ChannelWindowInstance);
                LinkState = ConfigTables.ConnectionState.Disconnected;
            }
        }

        internal void UpdateStatusVisibility(ConfigTables.LayoutMode cidmodem, bool responsewait)
        {
            // Nothing changes unless responsewait is true. Search and any layout mode not listed
            // leave the UI as it is.
            if (responsewait)
            {
                switch (cidmodem)
                {
                    case ConfigTables.LayoutMode.Default:
                        {
                            topPanel.Visibility = Visibility.Collapsed;
                            ConnectionIcon.Visibility = Visibility.Collapsed;
                        }
                        break;
                    case ConfigTables.LayoutMode.Search:

                        break;

                    case ConfigTables.LayoutMode.Finish:
                        {
                            StatusText.Text = AppResources.LocalizedString1752769692();
                        }
                        break;
                }
            }
        }

        internal string BuildVersionString()
        {
            // The bitness digits are appended with no separator, so "64" or "32" follows straight
            // after the last character of GetVersion's result.
            string data = GetVersion();

            if (Environment.Is64BitOperatingSystem)
                data += "64";
            else
                data += "32";

            return data;
        }

        /// <summary>
        /// Builds the channel and the driver for the selected connection row, stores the driver in
        /// Driver and returns it. It also returns the channel through the out parameter.
        /// </summary>
        internal Telves.Comms.Core.Drivers.IDeviceDriver CreateDeviceDriver(out ICommunicationChannel channel, ElgasIIDevice device)
        {
            DataTable dtKom = null;
            int komNumber = 0;

            // select proper data table
            if (!isReadOnly)
            {
                // Connection mode 0 uses the first alarms row; mode 1 uses DevicesTable with the
                // row number taken from ConfigTable. Only modes 0 and 1 choose a table, and the
                // code below needs dtKom to be set.
                if (DataRowExtensions.Field<int>(ConfigTable.Rows[0], ResourceLookup.jl(1752819745)) == 0)
                {
                    dtKom = AlarmsTable; komNumber = 0;
                }

                if (DataRowExtensions.Field<int>(ConfigTable.Rows[0], ResourceLookup.jl(1752819745)) == 1)
                {
                    dtKom = DevicesTable;
                    komNumber = DataRowExtensions.Field<int>(ConfigTable.Rows[0], ResourceLookup.jl(1752821531));
                }

            }
            else
            {
                // In read-only mode DefaultEntries is always used, with the row number from
                // ConfigTable, and the connection mode is ignored.
                dtKom = DefaultEntries;
                komNumber = DataRowExtensions.Field<int>(ConfigTable.Rows[0], ResourceLookup.jl(1752821531));
            }

            // Scan settings are reset only when both code and flags are empty, so settings already
            // present are kept.
            if (ScanSettingsInstance.code == null && ScanSettingsInstance.flags == 0)
            {
                ResetScanSettings();
            }

            //select comm class
            CommunicationChannelParamsBase item;
            // A row whose connection type equals the constant gets TCP parameters; any other value is
            // treated as serial.
            if (DataRowExtensions.Field<string>(dtKom.Rows[komNumber], ResourceLookup.jl(1752821680)) != ConstContent.SLTKPLOCHA())//serial
            {
                //set parameter
                item = CreateSerialParams(dtKom, komNumber);
            }

            else
            {
                item = CreateTcpParams(dtKom, komNumber);
            }
            channel = channelFactory.Create(item, null);


            // logger stays null unless logging is switched on. Passing it to the driver factory
            // below then means the driver gets no logger.
            ILogger logger = null;

            // With the log setting 1, the same logger goes to the channel and, below, to the
            // driver.
            if (DataRowExtensions.Field<int>(ConfigTable.Rows[0], ResourceLookup.jl(1752796956)) == 1)
            {
                logger = new TextFileLogger(BackupFolder + @"\Logs_Step.txt");
                channel = channelFactory.Create(item, logger);
            }
            else
                channel = channelFactory.Create(item, null);


            // A serial channel connects with an empty target. A TCP channel connects to the row's
            // name.
            if (DataRowExtensions.Field<string>(dtKom.Rows[komNumber], ResourceLookup.jl(1752821680)) != ConstContent.SLTKPLOCHA())
            {
                channel.Connect("");
            }
            else
            {
                channel.Connect(DataRowExtensions.Field<string>(dtKom.Rows[komNumber], ResourceLookup.jl(1752821759)));
            }

            // password
            byte[] klucinByte = null;
            // A key is only prepared when the factory flag is not set. An empty key string, or the
            // factory flag, leaves KEY null on the device.
            if (!HasFactoryFlag())
            {
                string kluc = FindChannelKey();

                if (kluc != string.Empty)
                {
                    klucinByte = new byte[16];

                    for (int i = 0; i < klucinByte.Length; i++)
                    {
                        // Each byte is read from two hex characters, so byte i uses characters 2i
                        // and 2i+1; for example, i = 3 reads characters 6 and 7. Filling all 16
                        // bytes needs at least 32 characters in the key.
                        klucinByte[i] = ElgasConvert.HexToByte(kluc[(i * 2)], kluc[(i * 2) + 1]);
                    }
                }
            }

            if (device == null)
            {
                // The int-to-ushort and int-to-byte casts are unchecked and wrap, e.g. a port of 300
                // becomes Port 44.
                device = new ElgasIIDevice
                {
                    Address = (ushort)DataRowExtensions.Field<int>(dtKom.Rows[komNumber], ResourceLookup.jl(1752821744)),
                    Port = (byte)DataRowExtensions.Field<int>(dtKom.Rows[komNumber], ResourceLookup.jl(1752821639)),
                    ProtocolType = GetProtocol(dtKom, komNumber),
                    MaxReadingErrorsCountInLine = DataRowExtensions.Field<int>(dtKom.Rows[komNumber], ResourceLookup.jl(1752821738)),
                    MaxDataLength = DataRowExtensions.Field<int>(dtKom.Rows[komNumber], ResourceLookup.jl(1752821664)),

                    ID_KEY = (EnumKey)DataRowExtensions.Field<int>(ConfigTable.Rows[0], ResourceLookup.jl(1752818847)),

                    KEY = klucinByte,
                    Kryptuj = DataRowExtensions.Field<bool>(ConfigTable.Rows[0], ResourceLookup.jl(1752818981)),
                    ProgramOEM = DeviceVersion,


                    smartRead = CheckLicenseOnUi(),
                    souborDT = new Telves.Comms.Core.DataFabric.ContentDT { destinationDT = ActiveVersion, typeNameDT = Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT.bin1 },
                    SourceUserPasswordsKeys = (EnumSourcePasswordsKeys)DataRowExtensions.Field<int>(ConfigTable.Rows[0], ResourceLookup.jl(1752819183)),
                    SourceFactoryPasswordsKeys = (EnumSourcePasswordsKeys)DataRowExtensions.Field<int>(ConfigTable.Rows[0], ResourceLookup.jl(1752813181)),
                    UserAccesToSourcePasswordsKeys = ReadFirstRowValue(ResourceLookup.jl(1752819183)),
                    FactoryAccesToSourcePasswordsKeys = ReadFirstRowValue(ResourceLookup.jl(1752813181))
                };

                // When elgasDevice is set, a clone of it replaces the device that was just built
                // from the table, and only that clone gets the header below.
                if (elgasDevice != null)
                {
                    device = elgasDevice.Clone() as ElgasIIDevice;
                }

                if (CachedBlob != null)
                {
                    // The cached bytes are wrapped in a MemoryStream so the header can be built
                    // from them; this happens only when the device was created here.
                    device.hlaviceHIE = new HlaviceHIE(new MemoryStream(CachedBlob));
                }
            }

            // The driver calls ProcessUserRequest for every report, and the EventReturn values
            // that method returns steer what the driver does next.
            Driver = new DeviceDriverFactory().Create(device, channel.CommunicationInterface, logger, new UserRequest(ProcessUserRequest));

            // A tunnel is added only when a tree node is selected and the device has none yet.
            // Both casts need Driver to be an ElgasIIDriver and the node's Tag to be ZARIZENIDATA.
            if (selectedNode != null && ((ElgasIIDriver)Driver).requestFactory.elgasIIDevice.Tunel == null)
            {
                ((ElgasIIDriver)Driver).AppendTunel((ZARIZENIDATA)selectedNode.Tag);
            }

            return Driver;
        }

        /// <summary>
        /// Builds a driver that reads through a file port at the given path, instead of a serial or
        /// TCP link. It always uses the first alarms row and takes no device argument.
        /// </summary>
        internal Telves.Comms.Core.Drivers.IDeviceDriver CreateDeviceDriverByName(out ICommunicationChannel ch, string PathFileToFile)
        {
            int number = 0;
            DataTable dtKom = AlarmsTable;
            number = 0;

            if (ScanSettingsInstance.code == null && ScanSettingsInstance.flags == 0)
            {
                ResetScanSettings();
            }

            //set parameter
            CommunicationChannelParamsBase item = Set_File_Port(PathFileToFile);
            // The channel is created without a logger, even though a file logger is always made
            // below for the driver.
            ch = channelFactory.Create(item, null);
            ((FileCommunicationInterface)ch.CommunicationInterface).OnStepUserRequest += HandleStepUserRequest;
            ((FileCommunicationInterface)ch.CommunicationInterface).Step += SelectedRecord.count;

            ILogger logger = new TextFileLogger(BackupFolder + @"\Logs_Step.txt");

            // Connect is only called when the row's connection type is not the TCP constant;
            // otherwise the file channel is left unconnected here.
            if (DataRowExtensions.Field<string>(dtKom.Rows[number], ResourceLookup.jl(1752821680)) != ConstContent.SLTKPLOCHA())
            {
                ch.Connect("");
            }

            byte[] klucinByte = null;
            if (!HasFactoryFlag())
            {
                string kluc = FindChannelKey();

                if (kluc != string.Empty)
                {
                    klucinByte = new byte[16];

                    for (int i = 0; i < klucinByte.Length; i++)
                    {
                        klucinByte[i] = ElgasConvert.HexToByte(kluc[(i * 2)], kluc[(i * 2) + 1]);
                    }
                }
            }

            // Unlike CreateDeviceDriver, smartRead is always false here. No existing device is
            // cloned, no cached header is attached and no tunnel is added.
            ElgasIIDevice device = new ElgasIIDevice
            {
                Address = (ushort)DataRowExtensions.Field<int>(dtKom.Rows[number], ResourceLookup.jl(1752821744)),
                Port = (byte)DataRowExtensions.Field<int>(dtKom.Rows[number], ResourceLookup.jl(1752821639)),
                ProtocolType = GetProtocol(dtKom, number),
                MaxReadingErrorsCountInLine = DataRowExtensions.Field<int>(dtKom.Rows[number], ResourceLookup.jl(1752821738)),
                MaxDataLength = DataRowExtensions.Field<int>(dtKom.Rows[number], ResourceLookup.jl(1752821664)),

                ID_KEY = (EnumKey)DataRowExtensions.Field<int>(ConfigTable.Rows[0], ResourceLookup.jl(1752818847)),
                KEY = klucinByte,
                Kryptuj = DataRowExtensions.Field<bool>(ConfigTable.Rows[0], ResourceLookup.jl(1752818981)),
                ProgramOEM = DeviceVersion,
                smartRead = false,
                souborDT = new Telves.Comms.Core.DataFabric.ContentDT { destinationDT = ActiveVersion, typeNameDT = Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT.bin1 },
                SourceUserPasswordsKeys = (EnumSourcePasswordsKeys)DataRowExtensions.Field<int>(ConfigTable.Rows[0], ResourceLookup.jl(1752819183)),
                SourceFactoryPasswordsKeys = (EnumSourcePasswordsKeys)DataRowExtensions.Field<int>(ConfigTable.Rows[0], ResourceLookup.jl(1752813181)),
                UserAccesToSourcePasswordsKeys = ReadFirstRowValue(ResourceLookup.jl(1752819183)),
                FactoryAccesToSourcePasswordsKeys = ReadFirstRowValue(ResourceLookup.jl(1752813181))
            };

            Driver = new DeviceDriverFactory().Create(device, ch.CommunicationInterface, logger, new UserRequest(ProcessUserRequest));

            return Driver;
        }
    }
}
