/*
 * Dispatches one user request from the main device-editor window: depending on the request kind or
 * the button that raised it, it sends one or more commands to the device, parses the returned data
 * and opens the matching tool window. Each branch follows the same pattern: set currentView, write
 * a log line, await the device reply through SendCommandAsync, build the window, then either show
 * it on its own or dock it through RegisterWindow. Every branch is a separate if rather than an
 * else-if, so a call runs each branch whose request kind or source control matches, in the order
 * written. Shared fields such as deviceTree, parameterTable, configBytes and the window references
 * carry state between branches and between calls. The finally block always restores the key
 * handler and refreshes the view, whether the request succeeded or failed.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Drivers.ElgasII.ReadData;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;

namespace App.DeviceEditor
{
    public sealed partial class MainWindow : Window
    {
        /// <summary>
        /// Typed enum constants built from raw integers; the GPRS registration branch uses the
        /// sub-command, and the firmware branch uses the command and the excluded OEM version.
        /// </summary>
        private const SUB_COMMAND GprsRegistrationSubCommand = (SUB_COMMAND)262145;
        private const COMMAND ReadFirmwareInfoCommand = (COMMAND)38;
        private const OEM_Version ExcludedOemVersion = (OEM_Version)16;

        /// <summary>
        /// Runs as async void from UI events, so callers cannot await it; every exception from an
        /// awaited device command is caught by the try below. Awaits resume on the WPF dispatcher,
        /// so window and control access after each await stays on the UI thread. showAsWindow or
        /// the separateWindows field makes a branch show its window on its own; otherwise the
        /// window is handed to RegisterWindow.
        /// </summary>
        private async void ExecuteRequest(object sourceControl, RequestKind requestKind, bool showAsWindow)
        {
            try
            {
                // OnKeyDown is unsubscribed while the request runs, so key presses are not handled
                // mid-request; the finally block subscribes it again.
                KeyDown -= new KeyEventHandler(OnKeyDown);
                // Reset here because the finally block reads hasError to decide whether the title
                // may be rebuilt.
                hasError = false;

                // Component settings: the inputs reply is parsed twice from the same stream, first
                // into the tree and then into the actual-state structure, which needs that tree.
                if (requestKind == RequestKind.NastaveniKomponent || sourceControl == btn_AllComponentSetting)
                {
                    currentView = AccessMode.Active.Components;
                    AppendLog(GetRequestText(RequestKind.NastaveniKomponent));
                    structReadData inputs = await SendCommandAsync(COMMAND.ReadAnalogAndDigitalInputs, SUB_COMMAND.zadny, null);

                    // Overwrites the shared deviceTree; the finally block later uses it to refresh
                    // the tree and the title.
                    deviceTree = PARAM.CreateTreeStructureFromDT(inputs.memoryStream);
                    actualStructure = PARAM.CreateActualStructureFromDT(inputs.memoryStream, deviceTree);
                    statusText = PARAM.GetActualStatusString(TYPDIAGNOSTIKY.FWtajmeru, deviceTree, actualStructure, null);
                    ShowStatusText(statusText);
                    UpdateDeviceTree(deviceTree);
                    infoWindow = new InfoWindow(this, actualStructure);
                    // The timestamp of the actual information picks the status image shown in the
                    // info window's label.
                    var atualTimeStamp = actualStructure.ActualInformation.Cas;
                    infoWindow.statusLabel.Content = GetStatusImage(atualTimeStamp);

                    if (showAsWindow || separateWindows)
                    {
                        infoWindow.Show();
                        infoWindow.Activate();
                    }
                    else
                    {
                        RegisterWindow(RequestKind.NastaveniKomponent, infoWindow);
                    }
                }

                // Component overview needs no device command; it only builds the window.
                if (requestKind == RequestKind.PrehledKomponent || sourceControl == btn_ComponentOverview)
                {
                    currentView = AccessMode.Active.ComponentOverview;
                    AppendLog(GetRequestText(RequestKind.PrehledKomponent));
                    componentsWindow = new ComponentsWindow(this, true);
                    if (showAsWindow || separateWindows)
                    {
                        componentsWindow.Show();
                        componentsWindow.Activate();
                    }
                    else
                    {
                        RegisterWindow(RequestKind.PrehledKomponent, componentsWindow);
                    }
                }

                // GPRS registration: the device is reloaded first, then the setpoints are read
                // with the GPRS sub-command and the registration object is cut out of the reply as
                // its own sub-stream.
                if (requestKind == RequestKind.SpusteniAutomat || sourceControl == btn_GprsRegistration)
                {
                    currentView = AccessMode.Active.GprsRegistration;
                    AppendLog(GetRequestText(RequestKind.SpusteniAutomat));
                    await ReloadDeviceAsync(true);

                    structReadData setpoints = await SendCommandAsync(COMMAND.ReadSetpoints, GprsRegistrationSubCommand, null);
                    var registrationStream = PARAM.SubStreamForObject(setpoints.memoryStream, 135);
                    // Built before the length check, so the constructor also runs on an empty
                    // sub-stream.
                    var registration = new REGISTRACEGPRSDATA(registrationStream, 0u);
                    // An empty sub-stream shows the no-modem message. A non-empty one that reports
                    // no modem shows the timeout message. Only when a modem exists is the
                    // registration window opened.
                    if (registrationStream.Length != 0L)
                    {
                        if (!registration.ModemExistuje())
                        {
                            ShowMessage(ItemStyles.GetTimeoutMessage());
                        }
                        else
                        {
                            modemRegistrationWindow = new ModemRegistrationWindow(this, registration);
                            if (showAsWindow || separateWindows)
                            {
                                modemRegistrationWindow.Show();
                                modemRegistrationWindow.Activate();
                            }
                            else
                            {
                                RegisterWindow(RequestKind.SpusteniAutomat, modemRegistrationWindow);
                                // Selects the last entry of deviceListBox after docking; if the
                                // list is empty, Count - 1 is -1, which in WPF clears the
                                // selection.
                                deviceListBox.SelectedIndex = deviceListBox.Items.Count - 1;
                            }
                        }
                    }
                    else
                    {
                        ShowMessage(ItemStyles.GetNoModemMessage());
                    }
                }

                // Product information: the raw reply stream is handed straight to DataViewWindow
                // with no tree parsing.
                if (requestKind == RequestKind.VyrobniInformace || sourceControl == btn_ProductInfo)
                {
                    AppendLog(GetRequestText(RequestKind.VyrobniInformace));
                    structReadData productInfo = await SendCommandAsync(COMMAND.VyrobniInformaceVersionFirmwareSerial, SUB_COMMAND.zadny, null);

                    dataViewWindow = new DataViewWindow(this, productInfo.memoryStream, false);
                    if (showAsWindow || separateWindows)
                    {
                        dataViewWindow.Show();
                        dataViewWindow.Activate();
                    }
                    else
                    {
                        RegisterWindow(RequestKind.VyrobniInformace, dataViewWindow);
                    }
                }

                // Second product-information view: parses the reply into deviceTree as well as
                // passing the stream to LogWindow, so a later finally refresh shows this data.
                if (requestKind == RequestKind.VyrobniInformace2 || sourceControl == btn_ProductInfo_2)
                {
                    currentView = AccessMode.Active.Log;
                    AppendLog(GetRequestText(RequestKind.VyrobniInformace2));
                    structReadData logData = await SendCommandAsync(COMMAND.VyrobniInformace, SUB_COMMAND.zadny, null);

                    deviceTree = PARAM.CreateTreeStructureFromDT(logData.memoryStream);
                    logWindow = new LogWindow(this, logData.memoryStream, false);
                    if (showAsWindow || separateWindows)
                    {
                        logWindow.Show();
                        logWindow.Activate();
                    }
                    else
                    {
                        RegisterWindow(RequestKind.VyrobniInformace2, logWindow);
                    }
                }

                // Saving the configuration: the log line is written before any confirmation, so it
                // appears even if the user declines.
                if (requestKind == RequestKind.UlozeniDT || sourceControl == btn_DT_Save)
                {
                    currentView = AccessMode.Active.SaveConfiguration;
                    AppendLog(GetRequestText(RequestKind.UlozeniDT));

                    // While a programming window is open, the user must confirm first; answering
                    // No opens nothing. Both paths log the ProgramovaniKomponent request text
                    // before creating the save window.
                    if (programmingWindow != null)
                    {
                        var klongquery = AskConfirmation(ItemStyles.GetConfirmPrefix() + ItemStyles.ProgrammingOpenText + StringLookup.Lookup(-1721610267) + ItemStyles.GetYesNoSuffix());
                        if (klongquery == MessageBoxResult.Yes)
                        {
                            AppendLog(GetRequestText(RequestKind.ProgramovaniKomponent));
                            saveWindow = new SaveConfigurationWindow(this);
                            if (showAsWindow || separateWindows)
                            {
                                saveWindow.Show();
                                saveWindow.Activate();
                            }
                            else
                            {
                                RegisterWindow(RequestKind.UlozeniDT, saveWindow);
                            }
                        }
                    }
                    else
                    {
                        AppendLog(GetRequestText(RequestKind.ProgramovaniKomponent));
                        saveWindow = new SaveConfigurationWindow(this);
                        if (showAsWindow || separateWindows)
                        {
                            saveWindow.Show();
                            saveWindow.Activate();
                        }
                        else
                        {
                            RegisterWindow(RequestKind.UlozeniDT, saveWindow);
                        }
                    }
                }

                // Firmware update: the constant parameters are read first and decide whether the
                // firmware data may be requested at all.
                if (requestKind == RequestKind.AktualizaceFirmware || sourceControl == btn_Firmware)
                {
                    currentView = AccessMode.Active.Firmware;
                    AppendLog(GetRequestText(RequestKind.AktualizaceFirmware));
                    structReadData constants = await SendCommandAsync(COMMAND.ReadConstParams, SUB_COMMAND.zadny, null);

                    // Requires Umi_HeslaSkupin to accept the constants and the OEM version to
                    // differ from ExcludedOemVersion; otherwise the no-data message is shown and
                    // no firmware command is sent.
                    if (PARAM.Umi_HeslaSkupin(constants.dataKonst) && !(constants.dataKonst.oem == ExcludedOemVersion))
                    {
                        // The request bytes are wrapped as the single element of the argument
                        // array passed to SendCommandAsync.
                        byte[] request = new byte[] { 33, 3, 50 };
                        object[] arguments = new object[] { request };
                        structReadData firmwareData = await SendCommandAsync(ReadFirmwareInfoCommand, SUB_COMMAND.zadny, arguments);
                        // An explicit cast: a reply whose dataObject is not a byte array throws
                        // InvalidCastException, which the outer catch handles.
                        byte[] firmwareBytes = (byte[])firmwareData.dataObject;

                        firmwareWindow = new FirmwareWindow(this, firmwareBytes);
                        if (showAsWindow || separateWindows)
                        {
                            firmwareWindow.Show();
                            firmwareWindow.Activate();
                        }
                        else
                        {
                            RegisterWindow(RequestKind.AktualizaceFirmware, firmwareWindow);
                        }
                    }
                    else
                    {
                        ShowMessage(ItemStyles.GetNoDataMessage());
                    }
                }

                // Diagnostics opens its window without any device command.
                if (requestKind == RequestKind.Diagnostika || sourceControl == btn_Diagnostics)
                {
                    AppendLog(GetRequestText(RequestKind.Diagnostika));
                    diagnosticsWindow = new DiagnosticsWindow(this);
                    if (showAsWindow || separateWindows)
                    {
                        diagnosticsWindow.Show();
                        diagnosticsWindow.Activate();
                    }
                    else
                    {
                        RegisterWindow(RequestKind.Diagnostika, diagnosticsWindow);
                    }
                }

                if (requestKind == RequestKind.Nastaveni || sourceControl == btn_Setup)
                {
                    currentView = AccessMode.Active.Setup;
                    AppendLog(GetRequestText(RequestKind.Nastaveni));
                    setupWindow = new SetupWindow(this);
                    if (showAsWindow || separateWindows)
                    {
                        setupWindow.Show();
                        setupWindow.Activate();
                    }
                    else
                    {
                        RegisterWindow(RequestKind.Nastaveni, setupWindow);
                    }
                }

                // Programming: when a save window, parameter editor or clock window is open, the
                // user is asked to confirm before a programming window is created.
                if (requestKind == RequestKind.ProgramovaniKomponent || sourceControl == btn_Programming)
                {
                    currentView = AccessMode.Active.Programming;
                    AppendLog(GetRequestText(RequestKind.ProgramovaniKomponent));

                    if (saveWindow != null || parameterEditor != null || clockWindow != null)
                    {
                        // The prompt text is built from pieces chosen by which windows are open.
                        // For example, with only saveWindow open, it gets SaveWindowOpenText
                        // followed by the -1721610267 lookup. With saveWindow and parameterEditor
                        // open and clockWindow null, it gets SaveWindowOpenText, the -1721610664
                        // lookup, ParameterEditorOpenText, then the -1721610894 lookup. With only
                        // clockWindow open, openWindows stays empty and the prompt holds just the
                        // prefix and suffix.
                        string openWindows = string.Empty;
                        if (saveWindow != null)
                        {
                            openWindows += ItemStyles.SaveWindowOpenText;
                            if (parameterEditor == null)
                            {
                                openWindows += StringLookup.Lookup(-1721610267);
                            }
                            else
                            {
                                openWindows += StringLookup.Lookup(-1721610664);
                            }
                        }
                        if (parameterEditor != null)
                        {
                            openWindows += ItemStyles.ParameterEditorOpenText;
                            if (clockWindow == null)
                            {
                                openWindows += StringLookup.Lookup(-1721610894);
                            }
                        }

                        // Answering No leaves programmingWindow unchanged and opens nothing.
                        if (AskConfirmation(ItemStyles.GetConfirmPrefix() + openWindows + ItemStyles.GetYesNoSuffix()) == MessageBoxResult.Yes)
                        {
                            programmingWindow = new ProgrammingWindow(this);
                            if (showAsWindow || separateWindows)
                            {
                                programmingWindow.Show();
                                programmingWindow.Activate();
                            }
                            else
                            {
                                // In docked mode this path logs three extra request texts, while
                                // the no-confirmation path below logs only the UlozeniDT text.
                                AppendLog(GetRequestText(RequestKind.UlozeniDT));
                                AppendLog(GetRequestText(RequestKind.NacteniNastaveni));
                                AppendLog(GetRequestText(RequestKind.NastaveniCasu));
                                RegisterWindow(RequestKind.ProgramovaniKomponent, programmingWindow);
                            }
                        }
                    }
                    else
                    {
                        programmingWindow = new ProgrammingWindow(this);
                        if (showAsWindow || separateWindows)
                        {
                            programmingWindow.Show();
                            programmingWindow.Activate();
                        }
                        else
                        {
                            AppendLog(GetRequestText(RequestKind.UlozeniDT));
                            RegisterWindow(RequestKind.ProgramovaniKomponent, programmingWindow);
                        }
                    }
                }

                // Reading parameters from the device: the stream is parsed into deviceTree, the
                // device is reloaded, and the editor is built from the same stream and linked to
                // parameterTable through AttachWindow.
                if (requestKind == RequestKind.NacteniNastaveni || sourceControl == btn_ReadParams)
                {
                    currentView = AccessMode.Active.Parameters;
                    AppendLog(GetRequestText(RequestKind.NacteniNastaveni));
                    structReadData settings = await SendCommandAsync(COMMAND.VyrobniInformace, SUB_COMMAND.zadny, null);

                    deviceTree = PARAM.CreateTreeStructureFromDT(settings.memoryStream);
                    await ReloadDeviceAsync(true);

                    parameterEditor = new ParameterEditorWindow(this, settings.memoryStream);
                    AttachWindow(parameterEditor, parameterTable);
                    if (showAsWindow || separateWindows)
                    {
                        parameterEditor.Show();
                        parameterEditor.Activate();
                    }
                    else
                    {
                        RegisterWindow(RequestKind.NacteniNastaveni, parameterEditor);
                    }

                    // The tree is parsed again from the settings stream after the editor is
                    // created, and that tree is passed to UpdateDeviceTree.
                    deviceTree = PARAM.CreateTreeStructureFromDT(settings.memoryStream);
                    UpdateDeviceTree(deviceTree);
                    SetDataTag(dataSourceLabel, StringLookup.Lookup(-1721610697));
                    CommitChanges();
                    // Cleared after CommitChanges so the freshly loaded parameters count as
                    // unmodified.
                    parameterEditor.isDirty2 = false;
                }

                // Opening parameters from a file. A NacteniNastaveni request matches this branch
                // as well as the device read above, so for that request kind both run, in this
                // order.
                if (requestKind == RequestKind.NacteniNastaveni || sourceControl == btn_OpenParams)
                {
                    currentView = AccessMode.Active.Parameters;

                    // With useOfflineFile the stored offline file name is loaded without a dialog.
                    // Either way, the editor is docked only when dockWindows is set and loadFailed
                    // is false; this branch never calls Show.
                    if (useOfflineFile)
                    {
                        parameterEditor = new ParameterEditorWindow(this, offlineFileName);
                        if (dockWindows && !parameterEditor.loadFailed)
                        {
                            RegisterWindow(RequestKind.NacteniNastaveni, parameterEditor);
                        }
                    }
                    else
                    {
                        Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
                        openFileDialog.InitialDirectory = dataFolder;
                        // The dialog filter comes from the lookup; a cancelled dialog creates no
                        // editor and writes no log line.
                        openFileDialog.Filter = StringLookup.Lookup(-1721605769);

                        if (openFileDialog.ShowDialog() == true)
                        {
                            AppendLog(GetRequestText(RequestKind.NacteniNastaveni));
                            parameterEditor = new ParameterEditorWindow(this, openFileDialog.FileName);
                            if (dockWindows && !parameterEditor.loadFailed)
                            {
                                RegisterWindow(RequestKind.NacteniNastaveni, parameterEditor);
                            }
                        }
                    }

                    if (parameterEditor != null)
                    {
                        parameterEditor.isDirty2 = false;
                    }
                }

                // Measurements: reads the inputs into deviceTree and reloads the device before the
                // comparison window compares that tree against parameterTable.
                if (requestKind == RequestKind.NacteniMereni || sourceControl == btn_ReadMeasure)
                {
                    currentView = AccessMode.Active.Comparison;
                    AppendLog(GetRequestText(RequestKind.NacteniMereni));
                    structReadData measurements = await SendCommandAsync(COMMAND.ReadAnalogAndDigitalInputs, SUB_COMMAND.zadny, null);

                    deviceTree = PARAM.CreateTreeStructureFromDT(measurements.memoryStream);
                    await ReloadDeviceAsync(true);

                    // A comparison window is created only while comparisonWindow is null.
                    if (comparisonWindow == null)
                    {
                        var comparison = new ComparisonWindow(this, deviceTree, parameterTable);
                        if (showAsWindow || separateWindows)
                        {
                            comparison.Show();
                            comparison.Activate();
                        }
                        else
                        {
                            RegisterWindow(RequestKind.NacteniMereni, comparison);
                        }
                    }
                }

                // Reads the configuration from the device, runs only for the btn_DT_Read control
                // and stores the raw bytes in configBytes, which the finally block checks before
                // refreshing the tree.
                if (sourceControl == btn_DT_Read)
                {
                    AppendLog(GetRequestText(RequestKind.NacteniMereni));
                    // parameterTable is first reset to a fresh 25-entry array and later replaced
                    // by the result of ParseParameters.
                    parameterTable = new AccessMode.ParameterItem[25];
                    structReadData dtInfo = await SendCommandAsync(COMMAND.ReadDTInfo, SUB_COMMAND.zadny, null);

                    configBytes = (byte[])dtInfo.dataObject;
                    ((ElgasIIDriver)deviceDriver).requestFactory.elgasIIDevice.ConstParametersArray = null;

                    structReadData constData = await SendCommandAsync(COMMAND.ReadConstParams, SUB_COMMAND.zadny, null);
                    var constpar = constData.dataKonst;
                    // Target path: the lookup prefix, then dataFolder, then download.dt; the file
                    // is written with the constants and the configuration bytes.
                    dataFilePath = StringLookup.Lookup(-1721605989) + dataFolder + @"\download.dt";
                    bool DTjesouvisi = FileExists(dataFilePath, StringLookup.Lookup(-1721605961));

                    if (DTjesouvisi)
                    {
                        SaveDataFile(dataFilePath, constpar, configBytes);
                    }
                    else
                    {
                        SaveDataFile(dataFilePath, constpar, configBytes);
                    }

                    // The parsed table is kept in the shared field for later comparison and
                    // parameter views.
                    parameterTable = ParseParameters(configBytes);

                    string text1 = string.Empty;
                    // Joins the trimmed names of entries whose Name is not null, each followed by
                    // " , ". For example, the names " Flow" and "Temp " give "Flow , Temp , ",
                    // trailing separator included.
                    for (int index = 0; index < parameterTable.Length; index++)
                    {
                        if (parameterTable[index].Name != null)
                        {
                            text1 += parameterTable[index].Name.Trim() + " , ";
                        }
                    }
                    ShowMessage(ItemStyles.GetWarningPrefix() + StringLookup.Lookup(-1721610267) + ItemStyles.DataTypesLabel + StringLookup.Lookup(-1721605949) + text1);
                }

                // Clock synchronisation: the timestamp reply is cast to the 6C response type and
                // converted to a DateTime, which seeds the clock window.
                if (sourceControl == btn_synchtimestamp)
                {
                    AppendLog(GetRequestText(RequestKind.NastaveniCasu));
                    structReadData timestamp = await SendCommandAsync(COMMAND.ReadTimestamp, SUB_COMMAND.zadny, null);

                    DateTime casmereni = ((ElgasIIReadTimestamp6CResponse)timestamp.dataObject).Time.GetDateTime();
                    clockWindow = new ClockWindow(casmereni, this);
                    if (showAsWindow || separateWindows)
                    {
                        clockWindow.Show();
                        clockWindow.Activate();
                    }
                    else
                    {
                        RegisterWindow(RequestKind.NastaveniCasu, clockWindow);
                    }
                }

                // Parameter list: built from offlineFileName when useOfflineFile is set; otherwise
                // the window is built without a file name.
                if (sourceControl == btn_Parameters)
                {
                    currentView = AccessMode.Active.ParameterList;
                    AppendLog(GetRequestText(RequestKind.NacteniPocitadla0));
                    if (useOfflineFile)
                    {
                        parametersWindow = new ParametersWindow(this, offlineFileName);
                    }
                    else
                    {
                        parametersWindow = new ParametersWindow(this);
                    }

                    if (showAsWindow || separateWindows)
                    {
                        parametersWindow.Show();
                        parametersWindow.Activate();
                    }
                    else
                    {
                        RegisterWindow(RequestKind.NacteniPocitadla0, parametersWindow);
                    }
                }

                // Chart: chooses its data source the same way as the parameter list, from the
                // offline file or without a file name.
                if (sourceControl == btn_Chart)
                {
                    currentView = AccessMode.Active.Chart;
                    AppendLog(GetRequestText(RequestKind.NacteniPocitadla1));
                    if (useOfflineFile)
                    {
                        chartWindow = new ChartWindow(this, offlineFileName);
                    }
                    else
                    {
                        chartWindow = new ChartWindow(this);
                    }

                    if (showAsWindow || separateWindows)
                    {
                        chartWindow.Show();
                        chartWindow.Activate();
                    }
                    else
                    {
                        RegisterWindow(RequestKind.NacteniPocitadla1, chartWindow);
                    }
                }

                // Export always docks through RegisterWindow; showAsWindow and separateWindows are
                // not consulted here.
                if (requestKind == RequestKind.NastaveniModemu || sourceControl == btn_Export)
                {
                    AppendLog(GetRequestText(RequestKind.NastaveniModemu));
                    exportWindow = new ExportWindow(this);
                    RegisterWindow(RequestKind.NastaveniModemu, exportWindow);
                }

                if (sourceControl == btn_findfromFlash)
                {
                    // The flash download runs only when flashDownload exists, its AdresaDownloadu
                    // is positive and the user answers Yes. Any other outcome, including answering
                    // No, falls through to choosing a file to upload.
                    if ((flashDownload != null) && (flashDownload.AdresaDownloadu > 0) && (AskConfirmation(ItemStyles.GetDownloadQuestion()) == MessageBoxResult.Yes))
                    {
                        await SendCommandAsync(COMMAND.DownloadFromSelectedFlashAddressToPC, SUB_COMMAND.zadny, new object[] { flashDownload });
                        ShowMessage(ItemStyles.GetDoneMessage());
                    }
                    else
                    {
                        string inputspzFileName = string.Empty;

                        // With useFileBrowser, SelectPortWindow supplies the file name. If that
                        // window throws, the catch falls back to a standard open-file dialog with
                        // the same filter as the path below.
                        if (useFileBrowser)
                        {
                            try
                            {
                                var selectWindow = new SelectPortWindow(this);
                                var res = selectWindow.ShowDialog();
                                if (res == true)
                                {
                                    inputspzFileName = selectWindow.SelectedFileName;
                                }

                                selectWindow = null;
                            }
                            catch
                            {
                                var openFileDialog = new Microsoft.Win32.OpenFileDialog();
                                openFileDialog.Filter = StringLookup.Lookup(-1721609812);
                                var res = openFileDialog.ShowDialog();
                                if (res == true)
                                {
                                    inputspzFileName = Path.GetFullPath(openFileDialog.FileName);
                                }
                                openFileDialog = null;
                            }
                        }
                        else
                        {
                            var openFileDialog = new Microsoft.Win32.OpenFileDialog();
                            openFileDialog.Filter = StringLookup.Lookup(-1721609812);
                            var res = openFileDialog.ShowDialog();
                            if (res == true)
                            {
                                inputspzFileName = Path.GetFullPath(openFileDialog.FileName);
                            }
                            openFileDialog = null;
                        }

                        // A cancelled or empty selection leaves the name empty, so no upload
                        // command is sent and no done message is shown.
                        if (inputspzFileName != string.Empty)
                        {
                            await SendCommandAsync(COMMAND.UploadSelectedFileToFlash, SUB_COMMAND.zadny, new object[] { inputspzFileName });
                            ShowMessage(ItemStyles.GetDoneMessage());
                        }
                    }
                }

                // The reply is discarded; only the warning-prefix message follows the command.
                if (sourceControl == btn_ReadSW)
                {
                    await SendCommandAsync(COMMAND.ReadConfigLossStatePresenceHCA, SUB_COMMAND.zadny, null);
                    ShowMessage(ItemStyles.GetWarningPrefix());
                }

                if (sourceControl == btn_SWCheck)
                {
                    await SendCommandAsync(COMMAND.SWCheck, SUB_COMMAND.zadny, null);
                    ShowMessage(ItemStyles.GetWarningPrefix());
                }

                // Sends Uana with a one-element argument array whose element is null, then copies
                // the data file named by the driver's nameDTfile inside dataFolder, passing an
                // empty string as the second argument.
                if (sourceControl == btn_AnalogOutputs)
                {
                    await SendCommandAsync(COMMAND.Uana, SUB_COMMAND.zadny, new object[1]);
                    CopyDataFile(string.Concat(dataFolder, ((ElgasIIDriver)deviceDriver).requestFactory.elgasIIDevice.nameDTfile), string.Empty);
                }

                // Parameter viewer: the viewer file must exist and be non-empty, otherwise the
                // missing-file message is shown.
                if (sourceControl == btn_ShowParams)
                {
                    if (!File.Exists(string.Concat(viewerFolder, StringLookup.Lookup(-1721605931))))
                    {
                        ShowMessage(ItemStyles.GetMissingFileMessage());
                    }
                    else
                    {
                        if (new FileInfo(string.Concat(viewerFolder, StringLookup.Lookup(-1721605931))).Length == 0)
                        {
                            ShowMessage(ItemStyles.GetMissingFileMessage());
                        }
                        else
                        {
                            // Starts the first program on the file path, wrapped on both sides by
                            // the same lookup string. If starting it throws, the catch retries
                            // with the second program name. Disposing the Process object only
                            // frees the local handle and does not stop the started process.
                            try
                            {
                                System.Diagnostics.Process exp = new System.Diagnostics.Process();
                                exp.StartInfo.FileName = StringLookup.Lookup(-1721605915);
                                string filePath = string.Concat(viewerFolder, StringLookup.Lookup(-1721605931));
                                exp.StartInfo.Arguments = StringLookup.Lookup(-1721611484) + filePath + StringLookup.Lookup(-1721611484);
                                exp.Start();
                                exp.Dispose();
                            }
                            catch (Exception)
                            {
                                System.Diagnostics.Process exp = new System.Diagnostics.Process();
                                exp.StartInfo.FileName = StringLookup.Lookup(-1721605903);
                                string filePath = string.Concat(viewerFolder, StringLookup.Lookup(-1721605931));
                                exp.StartInfo.Arguments = StringLookup.Lookup(-1721611484) + filePath + StringLookup.Lookup(-1721611484);
                                exp.Start();
                                exp.Dispose();
                            }
                        }
                    }
                }

                // Saves pending edits of an open parameter editor before SetBusy(true); with no
                // editor open, only SetBusy runs.
                if (sourceControl == btn_ReviewConsumption)
                {
                    if (parameterEditor != null)
                    {
                        await parameterEditor.SaveChangesAsync();
                    }
                    SetBusy(true);
                }

                // Installation simulator runs as a modal dialog, so this call does not continue
                // until the dialog closes.
                if (sourceControl == btn_SimulateInstalling)
                {
                    simulatorWindow = new InstallationSimulatorWindow(this);
                    simulatorWindow.ShowDialog();
                }

                // Reads the factory-assembly data. When OutOfFactoryAssembly is 0, the reply is
                // replaced by the assembly-result read, and that reply feeds the dialog.
                if (sourceControl == btn_Exchange)
                {
                    structReadData assembly = await SendCommandAsync(COMMAND.ReadOutOfFactoryAssembly, SUB_COMMAND.zadny, null);
                    if (((VyrobniInformaceFabric)assembly.dataObject).OutOfFactoryAssembly == 0)
                    {
                        assembly = await SendCommandAsync(COMMAND.ReadOutOfFactoryAssemblyResult, SUB_COMMAND.zadny, null);
                    }

                    FactoryAssemblyWindow efa = new FactoryAssemblyWindow(this, (VyrobniInformaceFabric)assembly.dataObject, true, false, assembly.dataKonst);
                    efa.ShowDialog();
                }

                // Imports the measurement result straight from the assembly-result command and
                // opens the same dialog type with different flag values.
                if (sourceControl == btn_ImportMeasurement)
                {
                    structReadData assemblyResult = await SendCommandAsync(COMMAND.ReadOutOfFactoryAssemblyResult, SUB_COMMAND.zadny, null);

                    FactoryAssemblyWindow exa = new FactoryAssemblyWindow(this, (VyrobniInformaceFabric)assemblyResult.dataObject, false, false, assemblyResult.dataKonst);
                    exa.ShowDialog();
                }
            }
            catch (Exception dn)
            {
                // hasError stops the finally block from rebuilding the title text; the exception
                // goes to HandleError, and lastError is cleared after it.
                hasError = true;

                HandleError(dn);

                lastError = null;
            }
            finally
            {
                // The tree is refreshed only once configBytes has been set by a configuration
                // read, in this call or an earlier one, because both fields outlive a single
                // request.
                if ((deviceTree != null) && (configBytes != null))
                {
                    UpdateDeviceTree(deviceTree);
                }

                // The title is rebuilt only after a successful request with a tree available. In
                // docked mode it shows the station name, taken from the first tree node's
                // SYSTEMDATA tag and translated by languageIndex, plus the device serial number;
                // otherwise it is cleared.
                if (!hasError && (deviceTree != null))
                {
                    if (dockWindows)
                    {
                        titleBox.Text = ItemStyles.StationLabel
                            + StringLookup.Lookup(-1721610922)
                            + PARAM.ArrayStringJazykFromTo.getString(((PARAM.SYSTEMDATA)deviceTree.Nodes[0].Tag).NazevStanice, (int)languageIndex)
                            + StringLookup.Lookup(-1721610664)
                            + ItemStyles.SerialNumberLabel
                            + StringLookup.Lookup(-1721610922)
                            + deviceTree.KonstParametry.VyrobniCisloPristroje.ToString();
                    }
                    else
                    {
                        titleBox.Text = string.Empty;
                    }
                }
                // Both side panels are collapsed after every request, whether it succeeded or
                // failed.
                leftPanel.Visibility = Visibility.Collapsed;
                rightPanel.Visibility = Visibility.Collapsed;
                // Removing before adding keeps exactly one OnKeyDown subscription: removing a
                // handler that is not subscribed does nothing, so the following add never doubles
                // it.
                KeyDown -= new KeyEventHandler(OnKeyDown);
                KeyDown += new KeyEventHandler(OnKeyDown);
                RefreshView();
            }
        }
    }
}
