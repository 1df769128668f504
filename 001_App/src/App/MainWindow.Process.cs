/*
 * Runs one user action against the connected device and shows its result. The clicked control
 * (awaiterHolder) or a requested view mode (downloadModels) selects the action. Each action sends
 * driver commands through ExecuteCommandAsync, optionally saves the raw response with SaveDownload,
 * and refreshes the shared parameter tree with SetParamTree. It then builds a view and shows it
 * either as its own window or as a tab in MainTabControl. The checks are independent ifs, not
 * else-ifs, so every block whose sender or mode matches runs, in order. View fields such as
 * PreviewPanel, DetailView, SecondarySlot and backupPanel are shared between calls and decide
 * which confirmations are asked. Keyboard shortcuts stay detached while the method runs, and every
 * failure ends in HandleCommError.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Drivers.ElgasII.ReadData;
using static Telves.Comms.Core.Enums;

namespace App
    {
    public sealed partial class MainWindow : Window
        {
        /// <summary>
        /// Takes the sender in awaiterHolder and a target mode in downloadModels. A call can match
        /// by either one, so a nested call can pass a button together with a mode that no block
        /// tests. When showStandalone is true, or IsRepeatEnabled is set, each view opens as its
        /// own activated window; otherwise it goes into a tab through OpenTab.
        /// </summary>
        private async Task ProcessAsync(object awaiterHolder, DisplayMode.ConfigMode downloadModels, bool showStandalone)
            {
            try
                {
                // The key handler is detached while commands are awaited, so no shortcut can start
                // a second action during the await; the finally block always reattaches it.
                KeyDown -= HandleKeyDown;
                // Cleared at the start of each call and set again only in the catch block, so
                // after the call it tells whether this particular action failed.
                commandFailed = false;

                // Readings view: reads with command 2's sibling command 5, stores the raw stream
                // under the button's name, and publishes the tree before the view is built from
                // the content.
                if (downloadModels == (DisplayMode.ConfigMode)0 || awaiterHolder == ButtonF6)
                    {
                    CurrentStartMode = (DisplayMode.StartMode)4;
                    // Any tab already open for this mode is closed before the new view is made,
                    // which keeps at most one tab per mode; the same pattern repeats in each block
                    // below.
                    CloseTab(GetTabTitle((DisplayMode.ConfigMode)0));
                    structReadData driverReadA = await ExecuteCommandAsync((COMMAND)5, (SUB_COMMAND)0, null);
                    SaveDownload(((Button)awaiterHolder).Name, driverReadA.memoryStream);
                    SetParamTree(driverReadA.souborDT.treeStructure);
                    // StatusType is overwritten from a configured integer field before the
                    // structure is created, so the readings view sees that value rather than the
                    // one the device returned.
                    driverReadA.souborDT.constParam.StatusType = (TYPDLMSDIAG)GetIntField(StringTable.Get(-434670389));
                    ActiveSession = new ReadingsWindow(this, PARAM.CreateActualStructureFromContentDT(driverReadA.souborDT, false));
                    if (showStandalone || IsRepeatEnabled)
                        {
                        ActiveSession.Show();
                        ActiveSession.Activate();
                        }
                    else
                        OpenTab((DisplayMode.ConfigMode)0, ActiveSession);
                    }

                // Archive view: no device command is sent here; the ArchiveWindow is created with
                // true and shown or tabbed.
                if (downloadModels == (DisplayMode.ConfigMode)1 || awaiterHolder == ButtonF7)
                    {
                    CurrentStartMode = (DisplayMode.StartMode)5;
                    CloseTab(GetTabTitle((DisplayMode.ConfigMode)1));
                    alarmPanel = new ArchiveWindow(this, true);
                    if (showStandalone || IsRepeatEnabled)
                        {
                        alarmPanel.Show();
                        alarmPanel.Activate();
                        }
                    else
                        OpenTab((DisplayMode.ConfigMode)1, alarmPanel);
                    }

                // GPRS registration: command 78 returns its data in dataObject; a null result
                // means the device gave no registration object, and the sNepodporujeModem message
                // is shown instead of a view.
                if (downloadModels == (DisplayMode.ConfigMode)2 || awaiterHolder == summaryApplyButton)
                    {
                    CurrentStartMode = (DisplayMode.StartMode)8;
                    CloseTab(GetTabTitle((DisplayMode.ConfigMode)2));
                    structReadData gprsResult = await ExecuteCommandAsync((COMMAND)78, (SUB_COMMAND)0, null);
                    REGISTRACEGPRSDATA gprsRegistration = (REGISTRACEGPRSDATA)gprsResult.dataObject;
                    if (gprsRegistration != null)
                        {
                        configPanel = new GprsRegistrationWindow(this, gprsRegistration);
                        if (showStandalone || IsRepeatEnabled)
                            {
                            configPanel.Show();
                            configPanel.Activate();
                            }
                        else
                            {
                            OpenTab((DisplayMode.ConfigMode)2, configPanel);
                            // Only this branch moves the selection, to the last item of
                            // MainTabControl.
                            MainTabControl.SelectedIndex = MainTabControl.Items.Count - 1;
                            }
                        }
                    else
                        ShowMessage(CommonCore.Properties.Resources.sNepodporujeModem);
                    }

                // Diagnostics view: command 25's raw stream is saved and then wrapped in a new
                // ContentDT, built with true, that feeds the DiagnosticsWindow.
                if (downloadModels == (DisplayMode.ConfigMode)3 || awaiterHolder == FactoryKeyButton)
                    {
                    CloseTab(GetTabTitle((DisplayMode.ConfigMode)3));
                    structReadData driverReadE = await ExecuteCommandAsync((COMMAND)25, (SUB_COMMAND)0, null);
                    SaveDownload(((Button)awaiterHolder).Name, driverReadE.memoryStream);
                    historyPanel = new DiagnosticsWindow(this, new ContentDT(driverReadE.memoryStream, true), false);
                    if (showStandalone || IsRepeatEnabled)
                        {
                        historyPanel.Show();
                        historyPanel.Activate();
                        }
                    else
                        OpenTab((DisplayMode.ConfigMode)3, historyPanel);
                    }

                // Content edit view: uses the same command 2 parameter read as the parameters
                // view, and also refreshes the shared tree before the editor opens.
                if (downloadModels == (DisplayMode.ConfigMode)4 || awaiterHolder == summaryCancelButton)
                    {
                    CurrentStartMode = (DisplayMode.StartMode)12;
                    CloseTab(GetTabTitle((DisplayMode.ConfigMode)4));
                    structReadData driverReadG = await ExecuteCommandAsync((COMMAND)2, (SUB_COMMAND)0, null);
                    SaveDownload(((Button)awaiterHolder).Name, driverReadG.memoryStream);
                    SetParamTree(driverReadG.souborDT.treeStructure);
                    logPanel = new ContentEditWindow(this, driverReadG.souborDT, false);
                    if (showStandalone || IsRepeatEnabled)
                        {
                        logPanel.Show();
                        logPanel.Activate();
                        }
                    else
                        OpenTab((DisplayMode.ConfigMode)4, logPanel);
                    }

                // Connection view: the ConfigWindow cannot live next to an open SecondarySlot
                // view. If SecondarySlot exists, the user must confirm before the mode 9 tab is
                // closed and the ConfigWindow replaces it; declining leaves everything as it was.
                if (downloadModels == (DisplayMode.ConfigMode)5 || awaiterHolder == connectionButton)
                    {
                    CurrentStartMode = (DisplayMode.StartMode)0;
                    CloseTab(GetTabTitle((DisplayMode.ConfigMode)5));
                    if (SecondarySlot != null)
                        {
                        // The message is the sZavreOkno text, the wizard button name, a separator
                        // from StringTable and sPokracovat. The window opens only when AskUser
                        // returns value 1.
                        if (AskUser(string.Concat(CommonCore.Properties.Resources.sZavreOkno, CommonCore.Properties.Resources.sTlacitkoWizard, StringTable.Get(-434671531), CommonCore.Properties.Resources.sPokracovat)) == (PARAM.EventReturn)1)
                            {
                            CloseTab(GetTabTitle((DisplayMode.ConfigMode)9));
                            PreviewPanel = new ConfigWindow(this);
                            if (showStandalone || IsRepeatEnabled)
                                {
                                PreviewPanel.Show();
                                PreviewPanel.Activate();
                                }
                            else
                                OpenTab((DisplayMode.ConfigMode)5, PreviewPanel);
                            }
                        }
                    else
                        {
                        // No SecondarySlot is open, so no question is asked; the mode 9 tab is
                        // still closed before PreviewPanel is created.
                        CloseTab(GetTabTitle((DisplayMode.ConfigMode)9));
                        PreviewPanel = new ConfigWindow(this);
                        if (showStandalone || IsRepeatEnabled)
                            {
                            PreviewPanel.Show();
                            PreviewPanel.Activate();
                            }
                        else
                            OpenTab((DisplayMode.ConfigMode)5, PreviewPanel);
                        }
                    }

                // Passwords view: command 3 reads the device object data first, because its flags
                // decide the next steps.
                if (downloadModels == (DisplayMode.ConfigMode)6 || awaiterHolder == passwordsButton)
                    {
                    CurrentStartMode = (DisplayMode.StartMode)9;
                    CloseTab(GetTabTitle((DisplayMode.ConfigMode)6));
                    structReadData driverReadI = await ExecuteCommandAsync((COMMAND)3, (SUB_COMMAND)0, null);
                    SaveDownload(((Button)awaiterHolder).Name, driverReadI.memoryStream);
                    // When Umi_ELCOR3 is false, a nested call is made with calibrationButton as
                    // the sender. That call reaches the calibrationButton block below, because
                    // mode 10 matches none of the mode checks in this method.
                    if (!((PARAM.OBJEKTDATA)driverReadI.souborDT.constParam).Umi_ELCOR3)
                        {
                        await ProcessAsync(calibrationButton, (DisplayMode.ConfigMode)10, false);
                        KeyDown -= HandleKeyDown;
                        commandFailed = false;
                        }
                    // Password data is read only when the device reports Umi_HeslaSkupin and
                    // IsServiceAllowed accepts its oem value; otherwise the sNepodporovano message
                    // is shown and no view opens.
                    if (driverReadI.constParam.Umi_HeslaSkupin && IsServiceAllowed(driverReadI.constParam.oem))
                        {
                        // The three bytes form the single argument of command 42. Its dataObject
                        // must be a PasswordsFabric, because the cast below throws otherwise and
                        // the error ends in the catch block.
                        byte[] fileBytes = new byte[3];
                        fileBytes[0] = 33;
                        fileBytes[1] = 3;
                        fileBytes[2] = 50;
                        object[] argsA = new object[] { fileBytes };
                        structReadData driverReadK = await ExecuteCommandAsync((COMMAND)42, (SUB_COMMAND)0, argsA);
                        passwordsPanel = new FirmwareView(this, (PasswordsFabric)driverReadK.dataObject, driverReadI.constParam);
                        if (showStandalone || IsRepeatEnabled)
                            {
                            passwordsPanel.Show();
                            passwordsPanel.Activate();
                            }
                        else
                            OpenTab((DisplayMode.ConfigMode)6, passwordsPanel);
                        }
                    else
                        ShowMessage(CommonCore.Properties.Resources.sNepodporovano);
                    }

                // Calibration view: opened without any device command, both for its own button and
                // for the nested call made from the passwords block.
                if (downloadModels == (DisplayMode.ConfigMode)7 || awaiterHolder == calibrationButton)
                    {
                    CloseTab(GetTabTitle((DisplayMode.ConfigMode)7));
                    calibrationPanel = new CalibrationView(this);
                    if (showStandalone || IsRepeatEnabled)
                        {
                        calibrationPanel.Show();
                        calibrationPanel.Activate();
                        }
                    else
                        OpenTab((DisplayMode.ConfigMode)7, calibrationPanel);
                    }

                // Key import view: opened without a device command; only the start mode and tab
                // change.
                if (downloadModels == (DisplayMode.ConfigMode)8 || awaiterHolder == SecondaryButton)
                    {
                    CurrentStartMode = (DisplayMode.StartMode)10;
                    CloseTab(GetTabTitle((DisplayMode.ConfigMode)8));
                    scheduledPanel = new KeyImportWindow(this);
                    if (showStandalone || IsRepeatEnabled)
                        {
                        scheduledPanel.Show();
                        scheduledPanel.Activate();
                        }
                    else
                        OpenTab((DisplayMode.ConfigMode)8, scheduledPanel);
                    }

                // Content view (SecondarySlot): it excludes the connection, parameters and
                // device-info views. If any of them is open, the user is told which ones will
                // close and must confirm first.
                if (downloadModels == (DisplayMode.ConfigMode)9 || awaiterHolder == footerHelpButton)
                    {
                    CurrentStartMode = (DisplayMode.StartMode)2;
                    CloseTab(GetTabTitle((DisplayMode.ConfigMode)9));
                    if (PreviewPanel != null || DetailView != null || backupPanel != null)
                        {
                        // Builds the list of views to close. Example: with PreviewPanel and
                        // DetailView open and backupPanel null, it becomes sPripojeni_k_Zarizeni,
                        // one StringTable separator, sParametry, then a second StringTable ending.
                        string filePathA = string.Empty;
                        if (PreviewPanel != null)
                            {
                            filePathA += CommonCore.Properties.Resources.sPripojeni_k_Zarizeni;
                            if (DetailView == null)
                                filePathA += StringTable.Get(-434671531);
                            else
                                filePathA += StringTable.Get(-434669433);
                            }
                        if (DetailView != null)
                            {
                            filePathA += CommonCore.Properties.Resources.sParametry;
                            if (backupPanel == null)
                                filePathA += StringTable.Get(-434671393);
                            }
                        // Declining leaves the existing views open and creates no SecondarySlot.
                        if (AskUser(string.Concat(CommonCore.Properties.Resources.sZavreOkno, filePathA, CommonCore.Properties.Resources.sPokracovat)) == (PARAM.EventReturn)1)
                            {
                            SecondarySlot = new ContentView(this);
                            if (showStandalone || IsRepeatEnabled)
                                {
                                SecondarySlot.Show();
                                SecondarySlot.Activate();
                                }
                            else
                                {
                                // In tab mode the connection (5) and parameters (12) tabs are
                                // closed so that only the new content tab remains. A standalone
                                // window leaves those tabs in place.
                                CloseTab(GetTabTitle((DisplayMode.ConfigMode)5));
                                CloseTab(GetTabTitle((DisplayMode.ConfigMode)12));
                                OpenTab((DisplayMode.ConfigMode)9, SecondarySlot);
                                }
                            }
                        }
                    else
                        {
                        // No conflicting view is open, so no question is asked. Only the mode 5
                        // tab is closed, since DetailView is null on this path.
                        SecondarySlot = new ContentView(this);
                        if (showStandalone || IsRepeatEnabled)
                            {
                            SecondarySlot.Show();
                            SecondarySlot.Activate();
                            }
                        else
                            {
                            CloseTab(GetTabTitle((DisplayMode.ConfigMode)5));
                            OpenTab((DisplayMode.ConfigMode)9, SecondarySlot);
                            }
                        }
                    }

                // Parameters view: reads the full parameter set with command 2, saves the raw data
                // and publishes the tree. For Umi_ELCOR3 devices the modules are read into the
                // same result before the ParameterWindow is built.
                if (downloadModels == (DisplayMode.ConfigMode)12 || awaiterHolder == readParametersButton)
                    {
                    CurrentStartMode = (DisplayMode.StartMode)1;
                    CloseTab(GetTabTitle((DisplayMode.ConfigMode)12));
                    structReadData driverReadM = await ExecuteCommandAsync((COMMAND)2, (SUB_COMMAND)0, null);
                    SaveDownload(((Button)awaiterHolder).Name, driverReadM.memoryStream);
                    SetParamTree(driverReadM.souborDT.treeStructure);
                    if (((PARAM.OBJEKTDATA)driverReadM.constParam).Umi_ELCOR3)
                        await ReadSystemDataAsync(driverReadM, true);
                    DetailView = new ParameterWindow(this, driverReadM.souborDT);
                    // When a CurrentTest exists, its visibility items are applied to the new view
                    // before it is shown.
                    if (CurrentTest != null)
                        UpdateVisibilityFromItems(DetailView, CurrentTest.Entries);
                    if (showStandalone || IsRepeatEnabled)
                        {
                        DetailView.Show();
                        DetailView.Activate();
                        }
                    else
                        OpenTab((DisplayMode.ConfigMode)12, DetailView);
                    // The store's parameter table is dropped and rewritten with the
                    // current ParamTree. SetParamTree above runs first, so the tree written is the
                    // one just read.
                    ConfigReader.DropTable(Paths.ConnectionString, StringTable.Get(-434670080));
                    ConfigReader.SaveDeviceParameters(Paths.ConnectionString, ParamTree);
                    // Cleared last, so anything done to the view while it opens or while the
                    // config is written does not count as a user edit.
                    DetailView.isDirty = false;
                    }

                // Parameters from file: opens a ParameterWindow from a path instead of from the
                // device. With ExportPasswordSet the DroppedPath is used directly and no dialog
                // appears.
                if (downloadModels == (DisplayMode.ConfigMode)12 || awaiterHolder == DataButton)
                    {
                    CurrentStartMode = (DisplayMode.StartMode)1;
                    if (ExportPasswordSet)
                        {
                        DetailView = new ParameterWindow(this, DroppedPath);
                        OpenTab((DisplayMode.ConfigMode)12, DetailView);
                        DetailView.isDirty = false;
                        }
                    else
                        {
                        OpenFileDialog openDialogA = new OpenFileDialog();
                        openDialogA.Filter = StringTable.Get(-434684444);
                        DialogDirectoryCache.SetInitialDirectory((DialogDirectoryCache.DialogKind)0, openDialogA, GetUnitLabel((DialogDirectoryCache.DialogKind)0));
                        // Cancelling the dialog keeps the old tab and view; the mode 12 tab is
                        // closed only after a file is chosen.
                        if (openDialogA.ShowDialog().GetValueOrDefault())
                            {
                            DialogDirectoryCache.RememberDirectory((DialogDirectoryCache.DialogKind)0, openDialogA);
                            CloseTab(GetTabTitle((DisplayMode.ConfigMode)12));
                            DetailView = new ParameterWindow(this, openDialogA.FileName);
                            OpenTab((DisplayMode.ConfigMode)12, DetailView);
                            DetailView.isDirty = false;
                            }
                        }
                    }

                // Compare: opens two ParameterWindows side by side through OpenChildWindow, the
                // first with true and the second with false.
                if (awaiterHolder == compareButton)
                    {
                    CloseTab(GetTabTitle((DisplayMode.ConfigMode)12));
                    // With the jeJochecKlic flag set, both sides use the same fixed desktop file
                    // and no dialogs are shown.
                    if (AHoHASP.HASP.HaspInfo.jeJochecKlic)
                        {
                        OpenChildWindow(CommonCore.CommonParam.dejCestaPlocha(StringTable.Get(-434684544)), true);
                        OpenChildWindow(CommonCore.CommonParam.dejCestaPlocha(StringTable.Get(-434684544)), false);
                        }
                    else
                        {
                        string filePathB = null;
                        string filePathC = null;
                        OpenFileDialog openDialogB = new OpenFileDialog();
                        openDialogB.Filter = StringTable.Get(-434684444);
                        DialogDirectoryCache.SetInitialDirectory((DialogDirectoryCache.DialogKind)0, openDialogB, GetUnitLabel((DialogDirectoryCache.DialogKind)0));
                        if (openDialogB.ShowDialog().GetValueOrDefault())
                            {
                            DialogDirectoryCache.RememberDirectory((DialogDirectoryCache.DialogKind)0, openDialogB);
                            filePathB = openDialogB.FileName;
                            }
                        OpenFileDialog openDialogC = new OpenFileDialog();
                        openDialogC.Filter = StringTable.Get(-434684444);
                        DialogDirectoryCache.SetInitialDirectory((DialogDirectoryCache.DialogKind)0, openDialogC, GetUnitLabel((DialogDirectoryCache.DialogKind)0));
                        if (openDialogC.ShowDialog().GetValueOrDefault())
                            {
                            DialogDirectoryCache.RememberDirectory((DialogDirectoryCache.DialogKind)0, openDialogC);
                            filePathC = openDialogC.FileName;
                            }
                        // Both files must be chosen. If either dialog is cancelled nothing opens
                        // and the StringTable message is shown.
                        if (!string.IsNullOrEmpty(filePathB) && !string.IsNullOrEmpty(filePathC))
                            {
                            OpenChildWindow(filePathB, true);
                            OpenChildWindow(filePathC, false);
                            }
                        else
                            ShowMessage(StringTable.Get(-434684483));
                        }
                    }

                // Modules: previewZoomButton reads the modules with true and may open a
                // ModulesWindow. The modules button, or mode 11, reads with false and only shows a
                // summary.
                if (downloadModels == (DisplayMode.ConfigMode)11 || awaiterHolder == previewZoomButton || awaiterHolder == modulesButton)
                    {
                    CurrentStartMode = (DisplayMode.StartMode)3;
                    CloseTab(GetTabTitle((DisplayMode.ConfigMode)11));
                    if (awaiterHolder == previewZoomButton)
                        {
                        // Starts from an empty structReadData, so ReadModulesAsync does not build
                        // on an earlier parameter read.
                        structReadData driverReadO = await ReadSystemDataAsync(default(structReadData), true);
                        // A ModulesWindow opens only when networkPanel is null. It needs its own
                        // command 2 read, because the window is built from that result's tree.
                        if (networkPanel == null)
                            {
                            structReadData driverReadQ = await ExecuteCommandAsync((COMMAND)2, (SUB_COMMAND)0, null);
                            ModulesWindow channelConfigA = new ModulesWindow(this, driverReadQ.souborDT.treeStructure);
                            if (showStandalone || IsRepeatEnabled)
                                {
                                channelConfigA.Show();
                                channelConfigA.Activate();
                                }
                            else
                                OpenTab((DisplayMode.ConfigMode)11, channelConfigA);
                            }
                        }
                    else
                        {
                        await ReadSystemDataAsync(default(structReadData), false);
                        // The message joins sPrikazProveden, a separator, sModulyE3, another
                        // StringTable text and CurrentTest.JoinModuleNames().
                        ShowMessage(string.Concat(new string[] { CommonCore.Properties.Resources.sPrikazProveden, StringTable.Get(-434671531), CommonCore.Properties.Resources.sModulyE3, StringTable.Get(-434684294), CurrentTest.JoinModuleNames() }));
                        }
                    }

                // Device info: command 9 with subcommand 524288 must return a
                // ElgasIIReadTimestamp6CResponse. Its Time and InformaceZabezpeceniPristroj
                // fill the DeviceInfoWindow kept in backupPanel.
                if (awaiterHolder == previewSaveButton)
                    {
                    CloseTab(GetTabTitle((DisplayMode.ConfigMode)13));
                    structReadData driverReadS = await ExecuteCommandAsync((COMMAND)9, (SUB_COMMAND)524288, null);
                    ElgasIIReadTimestamp6CResponse timestamp = (ElgasIIReadTimestamp6CResponse)driverReadS.dataObject;
                    backupPanel = new DeviceInfoWindow(this, timestamp.Time, timestamp.InformaceZabezpeceniPristroj);
                    if (showStandalone || IsRepeatEnabled)
                        {
                        backupPanel.Show();
                        backupPanel.Activate();
                        }
                    else
                        OpenTab((DisplayMode.ConfigMode)13, backupPanel);
                    }

                // Archive view 3: like the parameter file view, ExportPasswordSet makes it open
                // from DroppedPath; otherwise the window is built with no path.
                if (awaiterHolder == ArchiveButton)
                    {
                    CurrentStartMode = (DisplayMode.StartMode)7;
                    CloseTab(GetTabTitle((DisplayMode.ConfigMode)14));
                    if (ExportPasswordSet)
                        exportPanel = new ArchiveWindow3(this, DroppedPath);
                    else
                        exportPanel = new ArchiveWindow3(this);
                    if (showStandalone || IsRepeatEnabled)
                        {
                        exportPanel.Show();
                        exportPanel.Activate();
                        }
                    else
                        OpenTab((DisplayMode.ConfigMode)14, exportPanel);
                    }

                // Archive view 2: the same DroppedPath choice as the block above, for tab mode 15.
                if (awaiterHolder == ReportButton)
                    {
                    CurrentStartMode = (DisplayMode.StartMode)6;
                    CloseTab(GetTabTitle((DisplayMode.ConfigMode)15));
                    if (ExportPasswordSet)
                        importPanel = new ArchiveWindow2(this, DroppedPath);
                    else
                        importPanel = new ArchiveWindow2(this);
                    if (showStandalone || IsRepeatEnabled)
                        {
                        importPanel.Show();
                        importPanel.Activate();
                        }
                    else
                        OpenTab((DisplayMode.ConfigMode)15, importPanel);
                    }

                // Modbus map viewer: a fresh MODBUSMAPADATA is passed by ref. The modal window
                // opens only when LoadMapFile(false) reports success, and FooterButton1 is
                // disabled.
                if (awaiterHolder == detailDeleteButton)
                    {
                    PARAM.MODBUSMAPADATA modbusMapData = new PARAM.MODBUSMAPADATA();
                    ModbusMapWindow sensorConfigA = new ModbusMapWindow(this, ref modbusMapData);
                    if (sensorConfigA.LoadMapFile(false))
                        {
                        sensorConfigA.FooterButton1.IsEnabled = false;
                        sensorConfigA.ShowDialog();
                        }
                    modbusMapData = null;
                    sensorConfigA = null;
                    }

                // Settings view: it always opens as a tab, whatever showStandalone or
                // IsRepeatEnabled say.
                if (downloadModels == (DisplayMode.ConfigMode)16 || awaiterHolder == settingsButton)
                    {
                    CloseTab(GetTabTitle((DisplayMode.ConfigMode)16));
                    eventLogPanel = new SettingsWindow3(this);
                    OpenTab((DisplayMode.ConfigMode)16, eventLogPanel);
                    }

                // The command picker runs with false. The Tag of the chosen ComboBoxItem is sent
                // as the only argument of command 70. Cancelling sends nothing.
                if (awaiterHolder == dialogResetButton)
                    {
                    CommandSelectWindow registerA = new CommandSelectWindow(this, false);
                    if (registerA.ShowDialog().GetValueOrDefault())
                        {
                        await ExecuteCommandAsync((COMMAND)70, (SUB_COMMAND)0, new object[] { ((ComboBoxItem)registerA.CommandSelector.SelectedItem).Tag });
                        ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                        }
                    registerA = null;
                    }

                // Same as above with the picker in its true mode, sending the chosen Tag with
                // command 73.
                if (awaiterHolder == dialogCloseButton)
                    {
                    CommandSelectWindow registerB = new CommandSelectWindow(this, true);
                    if (registerB.ShowDialog().GetValueOrDefault())
                        {
                        await ExecuteCommandAsync((COMMAND)73, (SUB_COMMAND)0, new object[] { ((ComboBoxItem)registerB.CommandSelector.SelectedItem).Tag });
                        ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                        }
                    registerB = null;
                    }

                // The device read window is modeless; nothing is awaited here and the local
                // reference is dropped at once.
                if (awaiterHolder == saveButton)
                    {
                    DeviceReadWindow meterReadingA = new DeviceReadWindow(this);
                    meterReadingA.Show();
                    meterReadingA = null;
                    }

                // Firmware upload. Prepared DownloadInfo with a nonzero AdresaDownloadu, confirmed
                // by the user, is sent directly with subcommand 269. Otherwise the user picks a
                // firmware file.
                if (awaiterHolder == dialogApplyButton)
                    {
                    if (DownloadInfo != null && DownloadInfo.AdresaDownloadu > 0u && AskUser(CommonCore.Properties.Resources.sPokracovatVNahravaniFW) == (PARAM.EventReturn)1)
                        {
                        object[] argsB = new object[] { DownloadInfo };
                        structReadData driverReadU = await ExecuteCommandAsync((COMMAND)7, (SUB_COMMAND)269, argsB);
                        ShowMessage(CommonCore.Properties.Resources.sFWNahran);
                        argsB = null;
                        }
                    else
                        {
                        string filePathD = string.Empty;
                        // With the jeTovarniKlic flag the FileSelectionWindow is tried first. Any
                        // exception from it falls back to the plain open dialog, so a path can
                        // still be chosen.
                        if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
                            {
                            try
                                {
                                FileSelectionWindow profileSettingsA = new FileSelectionWindow(this);
                                if (profileSettingsA.ShowDialog().GetValueOrDefault())
                                    filePathD = profileSettingsA.SelectedPath;
                                profileSettingsA = null;
                                }
                            catch
                                {
                                OpenFileDialog openDialogD = new OpenFileDialog();
                                openDialogD.Filter = StringTable.Get(-434677593);
                                DialogDirectoryCache.SetInitialDirectory((DialogDirectoryCache.DialogKind)3, openDialogD, GetUnitLabel((DialogDirectoryCache.DialogKind)3));
                                if (openDialogD.ShowDialog().GetValueOrDefault())
                                    {
                                    DialogDirectoryCache.RememberDirectory((DialogDirectoryCache.DialogKind)3, openDialogD);
                                    filePathD = Path.GetFullPath(openDialogD.FileName);
                                    }
                                openDialogD = null;
                                }
                            }
                        else
                            {
                            OpenFileDialog openDialogE = new OpenFileDialog();
                            openDialogE.Filter = StringTable.Get(-434677593);
                            DialogDirectoryCache.SetInitialDirectory((DialogDirectoryCache.DialogKind)3, openDialogE, GetUnitLabel((DialogDirectoryCache.DialogKind)3));
                            if (openDialogE.ShowDialog().GetValueOrDefault())
                                {
                                DialogDirectoryCache.RememberDirectory((DialogDirectoryCache.DialogKind)3, openDialogE);
                                filePathD = Path.GetFullPath(openDialogE.FileName);
                                }
                            openDialogE = null;
                            }

                        // An empty path means every dialog was cancelled, so nothing is uploaded
                        // and no message is shown.
                        if (filePathD != string.Empty)
                            {
                            // Files whose lowercased extension equals the StringTable value are
                            // opened as System.IO.Packaging packages, and each part is uploaded in
                            // turn. Any other file is sent as a single image.
                            if (Path.GetExtension(filePathD).ToLower() == StringTable.Get(-434684304))
                                {
                                using (Package packageFile = Package.Open(filePathD, FileMode.Open, FileAccess.Read))
                                    {
                                    // A package with no parts throws here. The outer catch reports
                                    // it through HandleCommError, and no upload command is sent.
                                    if (!packageFile.GetParts().Any())
                                        throw new Exception(CommonCore.Properties.Resources.sNespravnySoubor);
                                    foreach (ZipPackagePart zipPart in packageFile.GetParts())
                                        {
                                        using (Stream stream = zipPart.GetStream())
                                            {
                                            INFORMACEDOWNLOADU downloadInfo = new INFORMACEDOWNLOADU();
                                            // Every part is written to the same file name under
                                            // ArchiveFolder, so each part overwrites the previous
                                            // one before it is parsed and sent.
                                            string downloadName = string.Concat(ArchiveFolder, StringTable.Get(-434684307));
                                            File.WriteAllBytes(downloadName, StreamExtension.GetDataFromStream(stream));
                                            // NactiSouborFW fills downloadInfo from the temporary
                                            // file. Its image.TypFW then picks the upload route.
                                            new SrecFile().NactiSouborFW(downloadInfo, (object)downloadName);
                                            TYPSW productType = downloadInfo.image.TypFW;
                                            switch (productType)
                                                {
                                                case (TYPSW)15:
                                                case (TYPSW)17:
                                                case (TYPSW)18:
                                                case (TYPSW)23:
                                                case (TYPSW)24:
                                                case (TYPSW)25:
                                                case (TYPSW)26:
                                                case (TYPSW)27:
                                                case (TYPSW)28:
                                                case (TYPSW)29:
                                                case (TYPSW)30:
                                                case (TYPSW)43:
                                                    // For the listed firmware types the target module
                                                    // has to be located in ParamTree. If no tree has
                                                    // been loaded this session, command 2 reads it first
                                                    // and stores it for later calls.
                                                    if (ParamTree == null)
                                                        {
                                                        structReadData treeResult = await ExecuteCommandAsync((COMMAND)2, (SUB_COMMAND)0, null);
                                                        ParamTree = treeResult.souborDT.treeStructure;
                                                        }
                                                    // Arguments for subcommand 270 are the temporary
                                                    // file path and the module that FindModule returns
                                                    // for this firmware type.
                                                    object[] argsC = new object[] { downloadName, ParamTree.FindModule(downloadInfo.image.TypFW) };
                                                    await ExecuteCommandAsync((COMMAND)7, (SUB_COMMAND)270, argsC);
                                                    break;
                                                default:
                                                    object[] argsD = new object[] { downloadName };
                                                    await ExecuteCommandAsync((COMMAND)7, (SUB_COMMAND)0, argsD);
                                                    break;
                                                }
                                            // Runs after each part's upload returns. An exception
                                            // thrown before this point leaves the file in place
                                            // and stops the remaining parts.
                                            File.Delete(downloadName);
                                            }
                                        }
                                    }
                                }
                            else
                                {
                                object[] argsE = new object[] { filePathD };
                                await ExecuteCommandAsync((COMMAND)7, (SUB_COMMAND)0, argsE);
                                }
                            ShowMessage(CommonCore.Properties.Resources.sFWNahran);
                            // Cleared after a file upload so that the next press goes back to file
                            // selection.
                            DownloadInfo = null;
                            }
                        }
                    }

                if (awaiterHolder == dialogOkButton)
                    {
                    await ExecuteCommandAsync((COMMAND)15, (SUB_COMMAND)0, null);
                    ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    }

                if (awaiterHolder == dialogCancelButton)
                    {
                    await ExecuteCommandAsync((COMMAND)18, (SUB_COMMAND)0, null);
                    ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    }

                // Archive read. connectButton always asks for a time range. archiveReadButton asks
                // only when the settings view exists and its checkSetting3 is checked.
                if (awaiterHolder == archiveReadButton || awaiterHolder == connectButton)
                    {
                    // With no range asked, the command gets a one-element array holding null.
                    object[] readArgs = new object[1];
                    bool isImportDone = true;
                    bool askRange;
                    if (awaiterHolder != connectButton)
                        askRange = eventLogPanel != null && eventLogPanel.checkSetting3.IsChecked.GetValueOrDefault();
                    else
                        askRange = true;
                    if (askRange)
                        {
                        DateRangeDialog exportOptionsA = new DateRangeDialog(this, true);
                        // Cancelling the range dialog sets isImportDone to false, so command 50 is
                        // skipped.
                        if (exportOptionsA.ShowDialog().GetValueOrDefault())
                            {
                            TimeRange timeRange = default(TimeRange);
                            DisplayMode.ArchiveKind importRecordA = exportOptionsA.Output.Kind;
                            switch (importRecordA)
                                {
                                // Kind 0 spans MIN_TIME_VALUE to MAX_TIME_VALUE. Kind 1 copies the
                                // dialog's casOd and casDo. Any other kind sends a default
                                // TimeRange.
                                case (DisplayMode.ArchiveKind)0:
                                    timeRange.casOd = new DATETIMEFabric(Constants.MIN_TIME_VALUE);
                                    timeRange.casDo = new DATETIMEFabric(Constants.MAX_TIME_VALUE);
                                    break;
                                case (DisplayMode.ArchiveKind)1:
                                    timeRange.casOd = exportOptionsA.Output.Range.casOd;
                                    timeRange.casDo = exportOptionsA.Output.Range.casDo;
                                    break;
                                }
                            readArgs = new object[] { timeRange };
                            }
                        else
                            isImportDone = false;
                        exportOptionsA = null;
                        }
                    if (isImportDone)
                        {
                        structReadData driverReadY = await ExecuteCommandAsync((COMMAND)50, (SUB_COMMAND)0, readArgs);
                        // Runs only after command 50 has returned without an exception.
                        ArchiveSourceFile(false, true);
                        }
                    readArgs = null;
                    }

                if (awaiterHolder == detailCancelButton)
                    OpenNewestFile(StringTable.Get(-434684440));

                // Reloads the open parameters view, then runs CheckHardwareChange(true).
                // ShowKeyDetails is called only when VariantaSW reads the same before and after
                // the check.
                if (awaiterHolder == historyDeleteButton)
                    {
                    if (DetailView != null)
                        await DetailView.ConfirmSaveAsync();
                    var haspInfo = AHoHASP.HASP.HaspInfo;
                    CheckHardwareChange(true);
                    if (AHoHASP.HASP.HaspInfo.VariantaSW == haspInfo.VariantaSW)
                        ShowKeyDetails();
                    haspInfo = null;
                    }

                if (awaiterHolder == historyRefreshButton)
                    {
                    statusPanel = new KeyVariantWindow(this);
                    statusPanel.ShowDialog();
                    }

                // Production info viewer: command 59 is read first. When its OutOfFactoryAssembly
                // is 0, the full record is read again with command 56 and the raw data is saved,
                // so the dialog gets whichever result was read last.
                if (awaiterHolder == openButton || awaiterHolder == dialogHelpButton)
                    {
                    structReadData driverReadAA = await ExecuteCommandAsync((COMMAND)59, (SUB_COMMAND)0, null);
                    if (((VyrobniInformaceFabric)driverReadAA.dataObject).OutOfFactoryAssembly == 0)
                        {
                        driverReadAA = await ExecuteCommandAsync((COMMAND)56, (SUB_COMMAND)0, null);
                        SaveDownload(((Button)awaiterHolder).Name, driverReadAA.memoryStream);
                        }
                    // Both cases reach the same ConfigurationDialog, but with true as its first
                    // flag; the newButton block below passes false.
                    ConfigurationDialog alarmLimitA = new ConfigurationDialog(this, (VyrobniInformaceFabric)driverReadAA.dataObject, true, false, driverReadAA.constParam);
                    alarmLimitA.ShowDialog();
                    alarmLimitA = null;
                    }

                if (awaiterHolder == newButton)
                    {
                    structReadData driverReadAD = await ExecuteCommandAsync((COMMAND)56, (SUB_COMMAND)0, null);
                    SaveDownload(((Button)awaiterHolder).Name, driverReadAD.memoryStream);
                    ConfigurationDialog infoDialog = new ConfigurationDialog(this, (VyrobniInformaceFabric)driverReadAD.dataObject, false, false, driverReadAD.constParam);
                    infoDialog.ShowDialog();
                    infoDialog = null;
                    }

                // New production record for a board. The serial number from the dialog is sent
                // with command 56, the returned record is reset to fixed values, signed, and
                // written back with command 57.
                if (awaiterHolder == undoButton)
                    {
                    ValueEntryWindow tariffTableA = new ValueEntryWindow(this, (DisplayMode.Create2)3, null, 0);
                    if (tariffTableA.ShowDialog().GetValueOrDefault())
                        {
                        // The array's runtime type is VyrobniInformaceFabric[]. The store into
                        // argsG[0] below therefore works only if command 56 returns that type; any
                        // other type throws ArrayTypeMismatchException.
                        object[] argsG = new VyrobniInformaceFabric[] { new VyrobniInformaceFabric() };
                        ((VyrobniInformaceFabric)argsG[0]).VyrobniCisloDesky = tariffTableA.Output.SerialNumber;
                        structReadData driverReadAF = await ExecuteCommandAsync((COMMAND)56, (SUB_COMMAND)0, argsG);
                        argsG[0] = driverReadAF.dataObject;
                        // production and argsG[0] are the same object, so all the field resets
                        // below reach commands 52 and 57 without storing it again.
                        VyrobniInformaceFabric production = (VyrobniInformaceFabric)argsG[0];
                        production.DeviceID = 0;
                        production.DispDailyChrg = 0f;
                        production.Display = 0;
                        production.IdentifikacniCislo = string.Empty;
                        production.InputBoardDailyChrg = 0f;
                        production.InputBoardID = 1;
                        production.InputBoardSN = 0u;
                        production.InputBoardVar = 'A';
                        production.InputBoardVersion = 0;
                        production.MCCRestriction = new short[4];
                        production.MainBoardDailyChrg = 650f;
                        production.Modifikace = 'B';
                        production.OutOfFactoryAssembly = 0;
                        production.Periferie = 6u;
                        production.Varianta = 0;
                        production.VerzeHW = 6;
                        production.VyrobniCisloPristroje = 0u;
                        production.oem = (OEM_Version)0;
                        // The board serial number is set again after the resets, so the dialog's
                        // value, not the one the device returned, is what gets signed and written.
                        production.VyrobniCisloDesky = tariffTableA.Output.SerialNumber;
                        // Command 52 runs with the reset record and its byte result is passed to
                        // SignPCB. Signing must happen before command 57 sends the same record to
                        // the device.
                        structReadData driverReadAG = await ExecuteCommandAsync((COMMAND)52, (SUB_COMMAND)0, argsG);
                        production.SignPCB((byte[])driverReadAG.dataObject);
                        await ExecuteCommandAsync((COMMAND)57, (SUB_COMMAND)0, argsG);
                        ShowMessage(StringTable.Get(-434684394));
                        argsG = null;
                        }
                    tariffTableA = null;
                    }

                // Time sync: command 2 refreshes the shared tree, and the whole read result goes
                // to a modeless TimeSyncWindow.
                if (awaiterHolder == fitButton)
                    {
                    structReadData driverReadAJ = await ExecuteCommandAsync((COMMAND)2, (SUB_COMMAND)0, null);
                    SetParamTree(driverReadAJ.souborDT.treeStructure);
                    TimeSyncWindow timeSyncWindow = new TimeSyncWindow(this, driverReadAJ);
                    timeSyncWindow.Show();
                    timeSyncWindow = null;
                    }

                if (awaiterHolder == scanButton)
                    {
                    // Command 69 is sent only after the user confirms the StringTable prompt with
                    // sPokracovat, and only when AskUser returns value 1.
                    if (AskUser(string.Concat(StringTable.Get(-434684163), CommonCore.Properties.Resources.sPokracovat)) == (PARAM.EventReturn)1)
                        await ExecuteCommandAsync((COMMAND)69, (SUB_COMMAND)0, null);
                    }

                if (awaiterHolder == gridButton)
                    {
                    structReadData driverReadAM = await ExecuteCommandAsync((COMMAND)51, (SUB_COMMAND)0, null);
                    // The command 51 result is shown as text, with every occurrence of one
                    // StringTable string replaced by another.
                    ShowMessage(driverReadAM.dataObject.ToString().Replace(StringTable.Get(-434669433), StringTable.Get(-434670351)));
                    }

                if (awaiterHolder == zoomOutButton)
                    {
                    CompareWindow eventLogEntryA = new CompareWindow(this);
                    eventLogEntryA.ShowDialog();
                    eventLogEntryA = null;
                    }

                if (awaiterHolder == saveAsButton)
                    CheckLicense();

                if (awaiterHolder == redoButton)
                    {
                    // The variable is typed object[] but holds a byte[][], so the fixed six-byte
                    // array is passed to command 65 as one argument.
                    object[] argsH = new byte[][] { new byte[] { 0, 1, 224, 15, 48, 0 } };
                    structReadData driverReadAN = await ExecuteCommandAsync((COMMAND)65, (SUB_COMMAND)0, argsH);
                    SaveDownload(((Button)awaiterHolder).Name, driverReadAN.memoryStream);
                    // Only the first 28 bytes of the response are checked; Take returns fewer if
                    // the response is shorter. The outcome chooses between the info text and the
                    // message text.
                    if (CheckBytesSecondary(((byte[])driverReadAN.dataObject).Take(28).ToArray()))
                        ShowError(StringTable.Get(-434684110));
                    else
                        ShowMessage(StringTable.Get(-434684007));
                    argsH = null;
                    }

                if (awaiterHolder == commandButton)
                    {
                    MemoryDumpWindow calibrationDataA = new MemoryDumpWindow(this);
                    calibrationDataA.ShowDialog();
                    calibrationDataA = null;
                    }

                if (awaiterHolder == pointMappingButton)
                    {
                    PasswordDialog2 pointMappingA = new PasswordDialog2(this, false);
                    pointMappingA.ShowDialog();
                    pointMappingA = null;
                    }

                if (awaiterHolder == pointMappingEditButton)
                    {
                    PasswordDialog2 pointMappingB = new PasswordDialog2(this, true);
                    pointMappingB.ShowDialog();
                    pointMappingB = null;
                    }

                if (awaiterHolder == exitButton)
                    {
                    await ExecuteCommandAsync((COMMAND)63, (SUB_COMMAND)0, null);
                    ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    }

                if (awaiterHolder == searchButton)
                    {
                    await ExecuteCommandAsync((COMMAND)64, (SUB_COMMAND)0, null);
                    ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    }

                if (awaiterHolder == filterButton || awaiterHolder == filterClearButton)
                    {
                    await ExecuteCommandAsync((COMMAND)68, (SUB_COMMAND)0, null);
                    ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    }

                if (awaiterHolder == outputOnButton || awaiterHolder == outputOffButton)
                    {
                    // The two buttons share one command 61 and differ only in its single byte
                    // argument: 1 for outputOnButton, 0 for outputOffButton.
                    object[] argsI = new object[] { awaiterHolder == outputOnButton ? (byte)1 : (byte)0 };
                    structReadData driverReadAP = await ExecuteCommandAsync((COMMAND)61, (SUB_COMMAND)0, argsI);
                    argsI = null;
                    }

                if (awaiterHolder == HelpButton)
                    CheckLicense();

                if (awaiterHolder == importButton)
                    {
                    await ExecuteCommandAsync((COMMAND)41, (SUB_COMMAND)0, null);
                    ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    }

                if (awaiterHolder == magnifyButton)
                    {
                    structReadData driverReadAR = await ExecuteCommandAsync((COMMAND)30, (SUB_COMMAND)0, null);
                    // Command 30 must return a SCADA object, which BuildScadaReport turns into a
                    // report.
                    BuildScadaReport((SCADA)driverReadAR.dataObject);
                    }

                // The log viewer lists the packets of a chosen log file; the file driver of mode 2
                // replays the same file (ChannelDefaults) from the packet selected in it.
                if (awaiterHolder == logButton)
                    {
                    OpenFileDialog openDialogL = new OpenFileDialog();
                    if (openDialogL.ShowDialog().GetValueOrDefault())
                        {
                        ChannelDefaults.Value = openDialogL.FileName;
                        if (Controller != null)
                            Controller.Close();
                        Controller = new LogViewerWindow(this, openDialogL.FileName);
                        Controller.Show();
                        }
                    }
                }
            catch (Exception ex)
                {
                // Any exception from a command, dialog, file or cast lands here. Later blocks in
                // the method are skipped, commandFailed is set, and PendingItem is cleared.
                Exception caughtException = ex;
                commandFailed = true;
                HandleCommError(caughtException, true);
                PendingItem = null;
                }
            finally
                {
                // Runs on every exit path, including failures. It reattaches the handler removed
                // at the start and calls EnableHitTest.
                KeyDown += HandleKeyDown;
                EnableHitTest();
                }
            }
        }
    }
