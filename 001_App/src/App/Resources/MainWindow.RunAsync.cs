/*
 * Runs a main-window command, chosen by a ButtonId value or by the button that raised the event,
 * and opens the views and device operations that command needs. Each branch is its own if, so one
 * call runs every branch whose test matches. Most view branches take the same path: set LinkState,
 * remove the old tab of that kind, read data through ExecuteOperationAsync, pass the raw stream to
 * SendReportFile, refresh the shared tree structure, and then show the new view as its own window
 * or as a tab through OpenPage. Other branches send a single command and confirm it in the status
 * bar. An exception from any branch ends the call and goes to HandleCommunicationError, and the
 * finally block restores the shortcut key handler and user interaction on every exit.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Drivers.ElgasII.ReadData;
using static Telves.Comms.Core.Enums;

namespace App.Resources
{
    public sealed partial class MainWindow : Window
    {
        /// <summary>
        /// sender is compared by reference with the window's button fields, and win is compared
        /// with ButtonId values. When separateWindow or ExtendedMode is true, views open as free
        /// windows through Show and Activate instead of as tabs. The method is async void, so
        /// callers cannot await it or catch its exceptions, and it handles failures itself.
        /// </summary>
        internal async void RunAsync(object sender, ConfigTables.ButtonId win, bool separateWindow)
        {
            try
            {
                // OnShortcutKeyDown is detached for the whole call, so key presses do not reach it
                // while device operations are awaited. The finally block attaches it again on
                // every exit path, including after an exception.
                this.KeyDown -= new KeyEventHandler(this.OnShortcutKeyDown);
                // isLoggingEnabled stays false through a normal run. Only the catch block sets it
                // back to true, and it does so before the error is handled.
                this.isLoggingEnabled = false;
                if (win == ConfigTables.ButtonId.Chart || sender == this.ShortcutButton2)
                {
                    this.LinkState = ConfigTables.ConnectionState.Chart;
                    // Removing the existing tab of the same kind before building a new view keeps
                    // one tab per ButtonId. The other tab-opening branches below do the same
                    // first.
                    this.RemoveTab(this.GetTabLabel(ConfigTables.ButtonId.Chart));
                    structReadData firstReadData = await this.ExecuteOperationAsync(COMMAND.id_Drv_Elgas2_REQUEST_CONSTPAR, SUB_COMMAND.Default, null);
                    // sender must be a Button here, because its Name is passed on. Any exception
                    // this raises goes to the catch block like every other failure.
                    this.SendReportFile((sender as Button).Name, firstReadData.memoryStream);
                    this.SetTreeStructure(firstReadData.souborDT.treeStructure);
                    // StatusType is set on constParam before
                    // PARAM.CreateActualStructureFromContentDT builds the chart structure from
                    // souborDT. This way the chart is built with the value returned by
                    // GetStatusCode.
                    firstReadData.souborDT.constParam.StatusType = (TYPDLMSDIAG)this.GetStatusCode();
                    this.ConnectionWindowInstance = new ParameterChartWindow(this, PARAM.CreateActualStructureFromContentDT(firstReadData.souborDT, false));
                    // When either separateWindow or ExtendedMode is true, the view is shown and
                    // brought to the front as its own window. Otherwise OpenPage hosts it under
                    // the Chart id. Every view branch below makes the same choice.
                    if (separateWindow || this.ExtendedMode)
                    {
                        this.ConnectionWindowInstance.Show();
                        this.ConnectionWindowInstance.Activate();
                    }
                    else
                    {
                        this.OpenPage(ConfigTables.ButtonId.Chart, this.ConnectionWindowInstance);
                    }
                }
                if (win == ConfigTables.ButtonId.Readings || sender == this.ShortcutButton3)
                {
                    this.LinkState = ConfigTables.ConnectionState.Readings;
                    this.RemoveTab(this.GetTabLabel(ConfigTables.ButtonId.Readings));
                    // Readings needs no device read before its view is built. ArchiveWindow is
                    // constructed straight away with true.
                    this.readingsTab = new ArchiveWindow(this, true);
                    if (separateWindow || this.ExtendedMode)
                    {
                        this.readingsTab.Show();
                        this.readingsTab.Activate();
                    }
                    else
                    {
                        this.OpenPage(ConfigTables.ButtonId.Readings, this.readingsTab);
                    }
                }
                if (win == ConfigTables.ButtonId.Registration || sender == this.sectionSixButtonC)
                {
                    this.LinkState = ConfigTables.ConnectionState.Registration;
                    this.RemoveTab(this.GetTabLabel(ConfigTables.ButtonId.Registration));
                    // ProcessAsync(true, null) runs before the Id_Write_Logfile_Header operation.
                    // The returned dataObject is cast to REGISTRACEGPRSDATA: a null dataObject
                    // casts to null and leads to the status message, while an object of another
                    // type throws InvalidCastException into the catch block.
                    await this.ProcessAsync(true, null);
                    structReadData thirdReadData = await this.ExecuteOperationAsync(COMMAND.Id_Write_Logfile_Header, SUB_COMMAND.Default, null);
                    REGISTRACEGPRSDATA registrationData = (REGISTRACEGPRSDATA)thirdReadData.dataObject;
                    if (registrationData != null)
                    {
                        this.alarmsTab = new RegistrationDialog(this, registrationData);
                        if (separateWindow || this.ExtendedMode)
                        {
                            this.alarmsTab.Show();
                            this.alarmsTab.Activate();
                        }
                        else
                        {
                            this.OpenPage(ConfigTables.ButtonId.Registration, this.alarmsTab);
                            // This is the only branch that selects the last item of MainTabs after
                            // OpenPage.
                            this.MainTabs.SelectedIndex = this.MainTabs.Items.Count - 1;
                        }
                    }
                    else
                    {
                        this.ShowStatusMessage(Strings.FetchLabel123());
                    }
                }
                if (win == ConfigTables.ButtonId.EventLog || sender == this.LicenseButton)
                {
                    // The EventLog branch leaves LinkState unchanged. Its diagnostics view gets a
                    // new ContentDT built from the operation's memory stream, not the parsed
                    // souborDT.
                    this.RemoveTab(this.GetTabLabel(ConfigTables.ButtonId.EventLog));
                    structReadData fifthReadData = await this.ExecuteOperationAsync(COMMAND.id_User_Change_Configuration, SUB_COMMAND.Default, null);
                    this.SendReportFile((sender as Button).Name, fifthReadData.memoryStream);
                    this.eventLogTab = new DiagnosticsDialog(this, new ContentDT(fifthReadData.memoryStream, true), false);
                    if (separateWindow || this.ExtendedMode)
                    {
                        this.eventLogTab.Show();
                        this.eventLogTab.Activate();
                    }
                    else
                    {
                        this.OpenPage(ConfigTables.ButtonId.EventLog, this.eventLogTab);
                    }
                }
                if (win == ConfigTables.ButtonId.Status || sender == this.sectionSixButtonB)
                {
                    this.LinkState = ConfigTables.ConnectionState.Status;
                    this.RemoveTab(this.GetTabLabel(ConfigTables.ButtonId.Status));
                    // Status reads the whole data set and refreshes the tree before StatusWindow
                    // receives souborDT. The window is kept in calibrationTab.
                    structReadData seventhReadData = await this.ExecuteOperationAsync(COMMAND.id_User_Read_Whole_Data, SUB_COMMAND.Default, null);
                    this.SendReportFile((sender as Button).Name, seventhReadData.memoryStream);
                    this.SetTreeStructure(seventhReadData.souborDT.treeStructure);
                    this.calibrationTab = new StatusWindow(this, seventhReadData.souborDT, false);
                    if (separateWindow || this.ExtendedMode)
                    {
                        this.calibrationTab.Show();
                        this.calibrationTab.Activate();
                    }
                    else
                    {
                        this.OpenPage(ConfigTables.ButtonId.Status, this.calibrationTab);
                    }
                }
                if (win == ConfigTables.ButtonId.Setup || sender == this.closePinButton)
                {
                    this.LinkState = ConfigTables.ConnectionState.Setup;
                    this.RemoveTab(this.GetTabLabel(ConfigTables.ButtonId.Setup));
                    // When a device wizard view is held in ActiveView, the user must answer Ok
                    // before Setup opens; the wizard tab is then removed. Any other answer leaves
                    // the wizard in place and opens nothing. With no wizard, the else branch runs
                    // the same steps without a prompt.
                    if (this.ActiveView != null)
                    {
                        // The prompt text joins four localized pieces, and only
                        // PARAM.EventReturn.Ok continues.
                        if (this.PromptUser(string.Concat(AppResources.GetText22(), global::App.Resources.Resources.LocalizedText078, ResourceLookup.Get(1752817651), AppResources.LocalizedString1752772332())) == PARAM.EventReturn.Ok)
                        {
                            this.RemoveTab(this.GetTabLabel(ConfigTables.ButtonId.DeviceWizard));
                            this.ChannelWindowInstance = new SetupWindow(this);
                            if (separateWindow || this.ExtendedMode)
                            {
                                this.ChannelWindowInstance.Show();
                                this.ChannelWindowInstance.Activate();
                            }
                            else
                            {
                                this.OpenPage(ConfigTables.ButtonId.Setup, this.ChannelWindowInstance);
                            }
                        }
                    }
                    else
                    {
                        this.RemoveTab(this.GetTabLabel(ConfigTables.ButtonId.DeviceWizard));
                        this.ChannelWindowInstance = new SetupWindow(this);
                        if (separateWindow || this.ExtendedMode)
                        {
                            this.ChannelWindowInstance.Show();
                            this.ChannelWindowInstance.Activate();
                        }
                        else
                        {
                            this.OpenPage(ConfigTables.ButtonId.Setup, this.ChannelWindowInstance);
                        }
                    }
                }
                if (win == ConfigTables.ButtonId.Passwords || sender == this.hardwareButton)
                {
                    // This branch sets LinkState to Hardware. It reads the hardware configuration
                    // first, because both the Service call and the password read depend on flags
                    // in that result.
                    this.LinkState = ConfigTables.ConnectionState.Hardware;
                    this.RemoveTab(this.GetTabLabel(ConfigTables.ButtonId.Passwords));
                    structReadData ninthReadData = await this.ExecuteOperationAsync(COMMAND.id_Read_Hardware_Config, SUB_COMMAND.Default, null);
                    this.SendReportFile((sender as Button).Name, ninthReadData.memoryStream);
                    // When souborDT.constParam.Umi_ELCOR3 is false, RunAsync is called again with
                    // licenseButton and ButtonId.Service and is not awaited. That nested call
                    // matches only the Schedule branch, which contains no await. The schedule page
                    // therefore opens in full before this call moves on to the password check.
                    if (!ninthReadData.souborDT.constParam.Umi_ELCOR3)
                    {
                        this.RunAsync(this.licenseButton, ConfigTables.ButtonId.Service, false);
                    }
                    // Passwords are read only when Umi_HeslaSkupin is set and CanShowHardware
                    // accepts the oem value; otherwise a status message is shown. These flags come
                    // from ninthReadData.constParam, while the test above reads
                    // souborDT.constParam.
                    if (ninthReadData.constParam.Umi_HeslaSkupin && this.CanShowHardware(ninthReadData.constParam.oem))
                    {
                        // The three frame bytes become the single element of the parameter array
                        // for id_Read_Passwords. The result's dataObject must be a PasswordsFabric
                        // for the Passwords view to be built.
                        byte[] frameBytes = new byte[] { 33, 3, 50 };
                        object[] parameterValues = new object[] { frameBytes };
                        structReadData eleventhReadData = await this.ExecuteOperationAsync(COMMAND.id_Read_Passwords, SUB_COMMAND.Default, parameterValues);
                        this.profileTab = new Passwords(this, (PasswordsFabric)eleventhReadData.dataObject);
                        if (separateWindow || this.ExtendedMode)
                        {
                            this.profileTab.Show();
                            this.profileTab.Activate();
                        }
                        else
                        {
                            this.OpenPage(ConfigTables.ButtonId.Passwords, this.profileTab);
                        }
                    }
                    else
                    {
                        this.ShowStatusMessage(Strings.FetchLabel120());
                    }
                }
                // Schedule opens for ButtonId.Schedule or for sender licenseButton, the sender
                // used by the nested call in the Passwords branch. It performs no device read and
                // leaves LinkState unchanged.
                if (win == ConfigTables.ButtonId.Schedule || sender == this.licenseButton)
                {
                    this.RemoveTab(this.GetTabLabel(ConfigTables.ButtonId.Schedule));
                    this.scheduleTab = new SchedulePanelView(this);
                    if (separateWindow || this.ExtendedMode)
                    {
                        this.scheduleTab.Show();
                        this.scheduleTab.Activate();
                    }
                    else
                    {
                        this.OpenPage(ConfigTables.ButtonId.Schedule, this.scheduleTab);
                    }
                }
                if (win == ConfigTables.ButtonId.KeyImport || sender == this.SecondaryButton)
                {
                    this.LinkState = ConfigTables.ConnectionState.KeyImport;
                    this.RemoveTab(this.GetTabLabel(ConfigTables.ButtonId.KeyImport));
                    // KeyImport builds its window without reading the device first.
                    this.valveTab = new KeyImportWindow(this);
                    if (separateWindow || this.ExtendedMode)
                    {
                        this.valveTab.Show();
                        this.valveTab.Activate();
                    }
                    else
                    {
                        this.OpenPage(ConfigTables.ButtonId.KeyImport, this.valveTab);
                    }
                }
                if (win == ConfigTables.ButtonId.DeviceWizard || sender == this.resetFilterButton)
                {
                    this.LinkState = ConfigTables.ConnectionState.DeviceWizard;
                    this.RemoveTab(this.GetTabLabel(ConfigTables.ButtonId.DeviceWizard));
                    // When a setup, detail or firmware view exists, the confirmation text depends
                    // on which of them are set. For example, with setup and detail open and
                    // firmwareTab null, it is LocalizedString1752771252, Get(1752816639), Label181
                    // and Get(1752816815) in that order. With setup alone open, it is
                    // LocalizedString1752771252 followed by Get(1752817651).
                    if (this.ChannelWindowInstance != null || this.DetailView != null || this.firmwareTab != null)
                    {
                        // Despite its name, this variable holds prompt text, not a path. It starts
                        // empty so that each open view adds only its own piece.
                        string selectedFilePath = string.Empty;
                        if (this.ChannelWindowInstance != null)
                        {
                            selectedFilePath += AppResources.LocalizedString1752771252;
                            if (this.DetailView == null)
                            {
                                selectedFilePath += ResourceLookup.Get(1752817651);
                            }
                            else
                            {
                                selectedFilePath += ResourceLookup.Get(1752816639);
                            }
                        }
                        if (this.DetailView != null)
                        {
                            selectedFilePath += Strings.Label181;
                            if (this.firmwareTab == null)
                            {
                                selectedFilePath += ResourceLookup.Get(1752816815);
                            }
                        }
                        if (this.PromptUser(string.Concat(AppResources.GetText22(), selectedFilePath, AppResources.LocalizedString1752772332())) == PARAM.EventReturn.Ok)
                        {
                            // The wizard is created only on Ok. ActiveView keeps it, and the Setup
                            // branch tests exactly that field when deciding whether to ask first.
                            this.ActiveView = new DeviceWizardWindow(this);
                            if (separateWindow || this.ExtendedMode)
                            {
                                this.ActiveView.Show();
                                this.ActiveView.Activate();
                            }
                            else
                            {
                                // In tab mode, the setup and detail tabs are removed before the
                                // wizard page opens. In separate-window mode they stay open.
                                this.RemoveTab(this.GetTabLabel(ConfigTables.ButtonId.Setup));
                                this.RemoveTab(this.GetTabLabel(ConfigTables.ButtonId.Detail));
                                this.OpenPage(ConfigTables.ButtonId.DeviceWizard, this.ActiveView);
                            }
                        }
                    }
                    else
                    {
                        // With no setup, detail or firmware view present, the wizard opens without
                        // a prompt. Only the setup tab is removed before the page is added.
                        this.ActiveView = new DeviceWizardWindow(this);
                        if (separateWindow || this.ExtendedMode)
                        {
                            this.ActiveView.Show();
                            this.ActiveView.Activate();
                        }
                        else
                        {
                            this.RemoveTab(this.GetTabLabel(ConfigTables.ButtonId.Setup));
                            this.OpenPage(ConfigTables.ButtonId.DeviceWizard, this.ActiveView);
                        }
                    }
                }
                if (win == ConfigTables.ButtonId.Detail || sender == this.ShortcutButton1)
                {
                    this.LinkState = ConfigTables.ConnectionState.Detail;
                    this.RemoveTab(this.GetTabLabel(ConfigTables.ButtonId.Detail));
                    // The whole data set is read and the tree refreshed, and ProcessAsync(true,
                    // constParam) completes before DetailPage is built. The page then gets its
                    // module flags from Layout.Entries before it is shown.
                    structReadData thirteenthReadData = await this.ExecuteOperationAsync(COMMAND.id_User_Read_Whole_Data, SUB_COMMAND.Default, null);
                    this.SendReportFile((sender as Button).Name, thirteenthReadData.memoryStream);
                    this.SetTreeStructure(thirteenthReadData.souborDT.treeStructure);
                    await this.ProcessAsync(true, thirteenthReadData.constParam);
                    this.DetailView = new DetailPage(this, thirteenthReadData.souborDT);
                    this.ApplyModuleFlags(this.DetailView, this.Layout.Entries);
                    if (separateWindow || this.ExtendedMode)
                    {
                        this.DetailView.Show();
                        this.DetailView.Activate();
                    }
                    else
                    {
                        this.OpenPage(ConfigTables.ButtonId.Detail, this.DetailView);
                    }
                    // After the page is shown, the DetailView2 table is dropped from the settings
                    // file and the device parameters are saved from CurrentTreeStructure, which
                    // SetTreeStructure updated above. IsModified is cleared last, so the new page
                    // starts unmodified after this work.
                    this.DetailView2.DropTable(this.ConfigFile.SettingsFile, ResourceLookup.Get(1752815996));
                    this.DetailView2.SaveDeviceParameters(this.ConfigFile.SettingsFile, this.CurrentTreeStructure);
                    this.DetailView.IsModified = false;
                }
                if (win == ConfigTables.ButtonId.Detail || sender == this.clearFilterButton)
                {
                    this.LinkState = ConfigTables.ConnectionState.Detail;
                    // When IsErrorSet is false, the user picks a file to open as the detail page.
                    // When it is true, the page is built from ErrorMessage and opened without any
                    // dialog.
                    if (!this.IsErrorSet)
                    {
                        OpenFileDialog openFileDialog = new OpenFileDialog()
                        {
                            InitialDirectory = this.ActiveVersion
                        };
                        // The condition is true only when jeTovarniKlic is set and ReportTitle is
                        // non-empty; in that case the dialog starts at ReportTitle instead of
                        // ActiveVersion. ReportTitle receives the chosen file name below, so the
                        // next dialog opens from the last selection.
                        if ((!AHoHASP.HASP.HaspInfo.jeTovarniKlic ? false : this.ReportTitle != string.Empty))
                        {
                            openFileDialog.InitialDirectory = this.ReportTitle;
                        }
                        openFileDialog.Filter = ResourceLookup.Get(1752818191);
                        // ShowDialog returns bool?, and GetValueOrDefault maps null to false, so
                        // only an explicit confirm goes on. Cancelling leaves any existing detail
                        // tab in place.
                        if (openFileDialog.ShowDialog().GetValueOrDefault() == true)
                        {
                            this.ReportTitle = openFileDialog.FileName;
                            this.RemoveTab(this.GetTabLabel(ConfigTables.ButtonId.Detail));
                            this.DetailView = new DetailPage(this, openFileDialog.FileName);
                            this.OpenPage(ConfigTables.ButtonId.Detail, this.DetailView);
                        }
                    }
                    else
                    {
                        this.DetailView = new DetailPage(this, this.ErrorMessage);
                        this.OpenPage(ConfigTables.ButtonId.Detail, this.DetailView);
                    }
                    // IsModified is cleared whenever a DetailView exists. This includes a page
                    // left over from an earlier call when the dialog was cancelled.
                    if (this.DetailView != null)
                    {
                        this.DetailView.IsModified = false;
                    }
                }
                // zoomInButton, zoomOutButton and ButtonId.DeviceConfig share the
                // constant-parameter read. CurrentTreeStructure is tested only after
                // SetTreeStructure has updated it from that read.
                if (win == ConfigTables.ButtonId.DeviceConfig || sender == this.zoomInButton || sender == this.zoomOutButton)
                {
                    this.LinkState = ConfigTables.ConnectionState.DeviceConfig;
                    this.RemoveTab(this.GetTabLabel(ConfigTables.ButtonId.DeviceConfig));
                    structReadData fifteenthReadData = await this.ExecuteOperationAsync(COMMAND.id_Drv_Elgas2_REQUEST_CONSTPAR, SUB_COMMAND.Default, null);
                    this.SendReportFile((sender as Button).Name, fifteenthReadData.memoryStream);
                    this.SetTreeStructure(fifteenthReadData.souborDT.treeStructure);
                    if (this.CurrentTreeStructure.SystemData.Umi_ELCOR3)
                    {
                        // zoomInButton runs ProcessAsync(true, ...) and builds a config window
                        // only while meterTab is null; the window is not stored in any field.
                        // Every other way into this branch, including ButtonId.DeviceConfig with
                        // neither button, runs ProcessAsync(false, ...). It then shows a status
                        // text that ends with Layout.JoinModuleNames().
                        if (sender == this.zoomInButton)
                        {
                            await this.ProcessAsync(true, fifteenthReadData.constParam);
                            if (this.meterTab == null)
                            {
                                DeviceConfigWindow sensorPanel = new DeviceConfigWindow(this, this.CurrentTreeStructure);
                                if (separateWindow || this.ExtendedMode)
                                {
                                    sensorPanel.Show();
                                    sensorPanel.Activate();
                                }
                                else
                                {
                                    this.OpenPage(ConfigTables.ButtonId.DeviceConfig, sensorPanel);
                                }
                            }
                        }
                        else
                        {
                            await this.ProcessAsync(false, fifteenthReadData.constParam);
                            this.ShowStatusMessage(string.Concat(new string[] { AppResources.LocalizedString1752771303(), ResourceLookup.Get(1752817651), Strings.Label041, ResourceLookup.Get(1752818195), this.Layout.JoinModuleNames() }));
                        }
                    }
                    else
                    {
                        // This throw goes to the catch block, so the message reaches
                        // HandleCommunicationError and LastSender is cleared.
                        throw new Exception(ResourceString.GetString(ResourceLookup.Get(1752818213)));
                    }
                }
                if (sender == this.fitButton)
                {
                    // Firmware can only be reached through fitButton. The ReadTimestamp6C response
                    // is cast twice to give FirmwareView its Time and its
                    // InformaceZabezpeceniPristroj values.
                    this.RemoveTab(this.GetTabLabel(ConfigTables.ButtonId.Firmware));
                    structReadData seventeenthReadData = await this.ExecuteOperationAsync(COMMAND.id_Read_Timestamp, SUB_COMMAND.ReadTimestamp6C, null);
                    this.firmwareTab = new FirmwareView(this, ((ElgasIIReadTimestamp6CResponse)seventeenthReadData.dataObject).Time, ((ElgasIIReadTimestamp6CResponse)seventeenthReadData.dataObject).InformaceZabezpeceniPristroj);
                    if (separateWindow || this.ExtendedMode)
                    {
                        this.firmwareTab.Show();
                        this.firmwareTab.Activate();
                    }
                    else
                    {
                        this.OpenPage(ConfigTables.ButtonId.Firmware, this.firmwareTab);
                    }
                }
                if (sender == this.sectionFourButtonA)
                {
                    this.LinkState = ConfigTables.ConnectionState.Backup;
                    this.RemoveTab(this.GetTabLabel(ConfigTables.ButtonId.Backup));
                    // IsErrorSet picks the frmCopyDevice constructor that takes ErrorMessage;
                    // otherwise the plain constructor is used.
                    if (this.IsErrorSet)
                    {
                        this.backupTab = new frmCopyDevice(this, this.ErrorMessage);
                    }
                    else
                    {
                        this.backupTab = new frmCopyDevice(this);
                    }
                    if (separateWindow || this.ExtendedMode)
                    {
                        this.backupTab.Show();
                        this.backupTab.Activate();
                    }
                    else
                    {
                        this.OpenPage(ConfigTables.ButtonId.Backup, this.backupTab);
                    }
                }
                if (sender == this.sectionFourButtonB)
                {
                    this.LinkState = ConfigTables.ConnectionState.Export;
                    this.RemoveTab(this.GetTabLabel(ConfigTables.ButtonId.Export));
                    // Export picks between the ArchiveWindow2 constructors in the same way, based
                    // on IsErrorSet.
                    if (this.IsErrorSet)
                    {
                        this.exportTab = new ArchiveWindow2(this, this.ErrorMessage);
                    }
                    else
                    {
                        this.exportTab = new ArchiveWindow2(this);
                    }
                    if (separateWindow || this.ExtendedMode)
                    {
                        this.exportTab.Show();
                        this.exportTab.Activate();
                    }
                    else
                    {
                        this.OpenPage(ConfigTables.ButtonId.Export, this.exportTab);
                    }
                }
                if (sender == this.sectionFourButtonD)
                {
                    // modbusMapData starts as a new instance and is passed by ref to the dialog
                    // constructor. This method does not read it again.
                    PARAM.MODBUSMAPADATA modbusMapData = new PARAM.MODBUSMAPADATA();
                    ModbusMapDialog readingPanel = new ModbusMapDialog(this, ref modbusMapData);
                    // The map dialog opens only when LoadFromFile succeeds. OK is disabled first, so
                    // it is shown for viewing only.
                    if (readingPanel.LoadFromFile(false))
                    {
                        readingPanel.okButton.IsEnabled = false;
                        readingPanel.ShowDialog();
                    }
                }
                if (win == ConfigTables.ButtonId.Settings || sender == this.sectionSixButtonD)
                {
                    // Settings always opens as a tab and ignores separateWindow and ExtendedMode.
                    // importTab keeps the window, and the ShortcutButton4 branch later reads its
                    // ThirdOptionCheck.
                    this.RemoveTab(this.GetTabLabel(ConfigTables.ButtonId.Settings));
                    this.importTab = new SettingsWindow(this);
                    this.OpenPage(ConfigTables.ButtonId.Settings, this.importTab);
                }
                if (sender == this.cropButton)
                {
                    ModeSelectDialog channelPanel = new ModeSelectDialog(this);
                    // On confirm, the ModeComboBox selected index is sent as the only argument of
                    // REQUEST_REWRITE; picking the third entry, for example, sends 2. Cancelling
                    // sends nothing.
                    if (channelPanel.ShowDialog().GetValueOrDefault() == true)
                    {
                        await this.ExecuteOperationAsync(COMMAND.id_Drv_Elgas2_REQUEST_REWRITE, SUB_COMMAND.Default, new object[] { channelPanel.ModeComboBox.SelectedIndex });
                        this.ShowStatusMessage(AppResources.LocalizedString1752771303());
                    }
                }
                if (sender == this.flipHorizontalButton)
                {
                    // The && tests short-circuit, so the prompt appears only when downloadInfo
                    // exists and AdresaDownloadu is above 0. On Ok, downloadInfo itself is sent
                    // with the InstallerDownload subcommand. Declining the prompt, or having no
                    // usable info, falls through to choosing a file.
                    if (this.downloadInfo != null && this.downloadInfo.AdresaDownloadu > 0 && this.PromptUser(AppResources.LocalizedString1752772350()) == PARAM.EventReturn.Ok)
                    {
                        object[] pendingValues = new object[] { this.downloadInfo };
                        structReadData nineteenthReadData = await this.ExecuteOperationAsync(COMMAND.id_Write_DownloadRequest, SUB_COMMAND.InstallerDownload, pendingValues);
                        this.ShowStatusMessage(Strings.LocalizedText15());
                    }
                    else
                    {
                        string modemName = string.Empty;
                        // When jeTovarniKlic is set, FileSelectionWindow is tried first. Any
                        // exception while creating or showing it falls back to a standard open
                        // dialog with the same filter the else path uses.
                        if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
                        {
                            try
                            {
                                FileSelectionWindow modemPanel = new FileSelectionWindow(this);
                                if (modemPanel.ShowDialog().GetValueOrDefault() == true)
                                {
                                    modemName = modemPanel.SelectedFilePath;
                                }
                            }
                            catch
                            {
                                OpenFileDialog importFileDialog = new OpenFileDialog()
                                {
                                    InitialDirectory = this.ActiveVersion,
                                    Filter = ResourceLookup.Get(1752810144)
                                };
                                if (importFileDialog.ShowDialog().GetValueOrDefault() == true)
                                {
                                    modemName = System.IO.Path.GetFullPath(importFileDialog.FileName);
                                }
                            }
                        }
                        else
                        {
                            OpenFileDialog exportFileDialog = new OpenFileDialog()
                            {
                                InitialDirectory = this.ActiveVersion,
                                Filter = ResourceLookup.Get(1752810144)
                            };
                            if (exportFileDialog.ShowDialog().GetValueOrDefault() == true)
                            {
                                modemName = System.IO.Path.GetFullPath(exportFileDialog.FileName);
                            }
                        }
                        // An empty modemName means no file was chosen, so nothing is sent. After a
                        // file-based request, downloadInfo is cleared, so the next press does not
                        // offer an earlier download.
                        if (modemName != string.Empty)
                        {
                            object[] commandArguments = new object[] { modemName };
                            await this.ExecuteOperationAsync(COMMAND.id_Write_DownloadRequest, SUB_COMMAND.Default, commandArguments);
                            this.ShowStatusMessage(Strings.LocalizedText15());
                            this.downloadInfo = null;
                        }
                    }
                }
                if (sender == this.rotateLeftButton)
                {
                    // This sends the deactivation command without arguments and confirms it in the
                    // status bar.
                    await this.ExecuteOperationAsync(COMMAND.RF_Deactivation_Pin, SUB_COMMAND.Default, null);
                    this.ShowStatusMessage(AppResources.LocalizedString1752771303());
                }
                if (sender == this.rotateRightButton)
                {
                    // This sends the activation command without arguments and confirms it in the
                    // status bar.
                    await this.ExecuteOperationAsync(COMMAND.RF_Activation_Pin, SUB_COMMAND.Default, null);
                    this.ShowStatusMessage(AppResources.LocalizedString1752771303());
                }
                if (sender == this.ShortcutButton4 || sender == this.aboutButton)
                {
                    // responseValues starts as a one-element array holding null. That array is
                    // what the history read receives when no range is asked for.
                    object[] responseValues = new object[1];
                    bool isBusy = true;
                    bool askForRange;
                    // aboutButton always asks for a range. ShortcutButton4 asks only when
                    // importTab exists and ThirdOptionCheck.IsChecked is exactly true, since a
                    // null IsChecked counts as false.
                    if (sender != this.aboutButton)
                    {
                        SettingsWindow settingsWindow = this.importTab;
                        askForRange = settingsWindow != null && settingsWindow.ThirdOptionCheck.IsChecked == true;
                    }
                    else
                    {
                        askForRange = true;
                    }
                    if (askForRange)
                    {
                        DateRangeDialog profilePanel = new DateRangeDialog(this, true);
                        if (profilePanel.ShowDialog().GetValueOrDefault() == true)
                        {
                            Cas_Od_Do elgasOdDo = new Cas_Od_Do();
                            ConfigTables.DateRangeMode ioChannel = profilePanel.state.rangeMode;
                            // All spans MIN_TIME_VALUE to MAX_TIME_VALUE, and Interval copies
                            // casOd and casDo from the dialog's selectedRange. None leaves both
                            // fields as they are, but the Cas_Od_Do object is still sent.
                            switch (ioChannel)
                            {
                                case ConfigTables.DateRangeMode.All:
                                    {
                                        elgasOdDo.casOd = new DATETIMEFabric(Telves.Comms.Core.Constants.MIN_TIME_VALUE);
                                        elgasOdDo.casDo = new DATETIMEFabric(Telves.Comms.Core.Constants.MAX_TIME_VALUE);
                                        break;
                                    }
                                case ConfigTables.DateRangeMode.Interval:
                                    {
                                        elgasOdDo.casOd = profilePanel.state.selectedRange.casOd;
                                        elgasOdDo.casDo = profilePanel.state.selectedRange.casDo;
                                        break;
                                    }
                                case ConfigTables.DateRangeMode.None:
                                    {
                                        break;
                                    }
                            }
                            responseValues = new object[] { elgasOdDo };
                        }
                        else
                        {
                            // Cancelling the range dialog clears isBusy, so no history read
                            // happens.
                            isBusy = false;
                        }
                    }
                    if (isBusy)
                    {
                        structReadData readingSlot21 = await this.ExecuteOperationAsync(COMMAND.id_Read_Historie_Mereni, SUB_COMMAND.Default, responseValues);
                        // The read result is not used directly. MoveSourceFile(false, true) runs
                        // once the history read has finished.
                        this.MoveSourceFile(false, true);
                    }
                }
                if (sender == this.sectionFourButtonC)
                {
                    // This branch only calls OpenLatestFile with a looked-up resource string and
                    // touches no device.
                    this.OpenLatestFile(ResourceLookup.Get(1752818299));
                }
                if (sender == this.sectionEightButtonD)
                {
                    if (this.DetailView != null)
                    {
                        // Any open detail page runs ConfirmAndReadAsync before the license check.
                        await this.DetailView.ConfirmAndReadAsync();
                    }
                    // VariantaSW is captured before CheckLicense(true) and compared afterwards.
                    // ReportLicenseInfo runs only when the two values are equal.
                    var haspInfo = AHoHASP.HASP.HaspInfo;
                    this.CheckLicense(true);
                    if (AHoHASP.HASP.HaspInfo.VariantaSW == haspInfo.VariantaSW)
                    {
                        this.ReportLicenseInfo();
                    }
                }
                if (sender == this.sectionEightButtonE)
                {
                    // The license key window is kept in diagnosticsTab and shown modally.
                    this.diagnosticsTab = new LicenseKeyWindow(this);
                    this.diagnosticsTab.ShowDialog();
                }
                if (sender == this.openFileButton || sender == this.ServiceButton)
                {
                    structReadData readingSlot24 = await this.ExecuteOperationAsync(COMMAND.id_Read_Production_info, SUB_COMMAND.Default, null);
                    // When OutOfFactoryAssembly is 0, the PCB production info replaces the first
                    // result, and only that second result goes to SendReportFile. The dialog
                    // receives whichever result was read last, with true as its first flag.
                    if (((VyrobniInformaceFabric)readingSlot24.dataObject).OutOfFactoryAssembly == 0)
                    {
                        readingSlot24 = await this.ExecuteOperationAsync(COMMAND.id_Read_PCB_Production_info, SUB_COMMAND.Default, null);
                        this.SendReportFile((sender as Button).Name, readingSlot24.memoryStream);
                    }
                    DeviceSettingsWindow dialogPanel = new DeviceSettingsWindow(this, (VyrobniInformaceFabric)readingSlot24.dataObject, true, false, readingSlot24.constParam);
                    dialogPanel.ShowDialog();
                }
                if (sender == this.ConnectButton)
                {
                    // ConnectButton reads the PCB production info directly and opens the same
                    // dialog with false as its first flag.
                    structReadData readingSlot27 = await this.ExecuteOperationAsync(COMMAND.id_Read_PCB_Production_info, SUB_COMMAND.Default, null);
                    this.SendReportFile((sender as Button).Name, readingSlot27.memoryStream);
                    DeviceSettingsWindow secondDialogPanel = new DeviceSettingsWindow(this, (VyrobniInformaceFabric)readingSlot27.dataObject, false, false, readingSlot27.constParam);
                    secondDialogPanel.ShowDialog();
                }
                if (sender == this.StatusButton2)
                {
                    // These steps must run in this order, because each one uses the result of the
                    // one before: read the PCB info for the entered board serial, read data to
                    // sign, sign, and write. pendingArgs is a VyrobniInformaceFabric array seen as
                    // object[]. Because of array covariance, storing a dataObject of any other
                    // non-null type throws ArrayTypeMismatchException.
                    KeyEntryDialog statusPanel = new KeyEntryDialog(this, ConfigTables.InputKind.BoardSerial, null, 0);
                    if (statusPanel.ShowDialog().GetValueOrDefault() == true)
                    {
                        object[] pendingArgs = new VyrobniInformaceFabric[] { new VyrobniInformaceFabric() };
                        ((VyrobniInformaceFabric)pendingArgs[0]).VyrobniCisloDesky = statusPanel.Result.Value;
                        structReadData readingSlot29 = await this.ExecuteOperationAsync(COMMAND.id_Read_PCB_Production_info, SUB_COMMAND.Default, pendingArgs);
                        // The read result replaces the request object, and the entered serial is
                        // set on it again so that the signed and written object carries that
                        // value.
                        pendingArgs[0] = readingSlot29.dataObject;
                        ((VyrobniInformaceFabric)pendingArgs[0]).VyrobniCisloDesky = statusPanel.Result.Value;
                        // The PCBReadForSign dataObject is cast to byte[] and passed to SignPCB,
                        // which runs on the object before id_Write_Production_info sends it.
                        structReadData readingSlot30 = await this.ExecuteOperationAsync(COMMAND.id_PCBReadForSign, SUB_COMMAND.Default, pendingArgs);
                        ((VyrobniInformaceFabric)pendingArgs[0]).SignPCB((byte[])readingSlot30.dataObject);
                        await this.ExecuteOperationAsync(COMMAND.id_Write_Production_info, SUB_COMMAND.Default, pendingArgs);
                        this.ShowStatusMessage(ResourceLookup.Get(1752818397));
                    }
                }
                if (sender == this.pauseButton)
                {
                    // The scan panel gets the whole read structure and opens modelessly through
                    // Show.
                    structReadData readingSlot32 = await this.ExecuteOperationAsync(COMMAND.id_User_Read_Whole_Data, SUB_COMMAND.Default, null);
                    this.SetTreeStructure(readingSlot32.souborDT.treeStructure);
                    ScanPanel scanPanel = new ScanPanel(this, readingSlot32);
                    scanPanel.Show();
                }
                if (sender == this.FilterButton)
                {
                    // The default parameters are written only after the user answers Ok.
                    if (this.PromptUser(string.Concat(ResourceLookup.Get(1752818336), AppResources.LocalizedString1752772332())) == PARAM.EventReturn.Ok)
                    {
                        await this.ExecuteOperationAsync(COMMAND.id_Write_Default_Constpar, SUB_COMMAND.Default, null);
                    }
                }
                if (sender == this.resetButton)
                {
                    ParamCompareWindow logPanel = new ParamCompareWindow(this);
                    logPanel.ShowDialog();
                }
                if (sender == this.LabelButton)
                {
                    // This calls CheckLicense with no argument, unlike the sectionEightButtonD
                    // branch, which passes true.
                    this.CheckLicense();
                }
                if (sender == this.ResetButton)
                {
                    // A byte[][] is stored as object[], and its single six-byte element is the
                    // request for Id_Data_Backup. When HasOnlyPrintableBytes returns true for the
                    // first 28 bytes of the reply, an error is shown; otherwise a status message
                    // is. Take(28) on a shorter reply simply takes every byte it has.
                    object[] logArguments = new byte[][] { new byte[] { 0, 1, 224, 15, 48, 0 } };
                    structReadData readingSlot35 = await this.ExecuteOperationAsync(COMMAND.Id_Data_Backup, SUB_COMMAND.Default, logArguments);
                    this.SendReportFile((sender as Button).Name, readingSlot35.memoryStream);
                    if (this.HasOnlyPrintableBytes(((byte[])readingSlot35.dataObject).Take<byte>(28).ToArray<byte>()))
                    {
                        this.ShowError(ResourceLookup.Get(1752818657));
                    }
                    else
                    {
                        this.ShowStatusMessage(ResourceLookup.Get(1752800324));
                    }
                }
                if (sender == this.pasteButton)
                {
                    // DeviceDataWindow receives whatever CurrentTreeStructure the last
                    // SetTreeStructure call left. No device read happens here.
                    DeviceDataWindow exportPanel = new DeviceDataWindow(this.CurrentTreeStructure, this);
                    exportPanel.ShowDialog();
                }
                if (sender == this.cutButton)
                {
                    // cutButton opens the compressibility window with false, and ViewButton opens
                    // the same window with true.
                    CompressibilityWindow calibrationPanel = new CompressibilityWindow(this, false);
                    calibrationPanel.ShowDialog();
                }
                if (sender == this.ViewButton)
                {
                    CompressibilityWindow secondCalibrationPanel = new CompressibilityWindow(this, true);
                    secondCalibrationPanel.ShowDialog();
                }
                if (sender == this.undoButton)
                {
                    // Each of these three branches sends one command without arguments, then shows
                    // the same confirmation text.
                    await this.ExecuteOperationAsync(COMMAND.id_ZOSTAV_OBNOV_OD_PRISTROJE, SUB_COMMAND.Default, null);
                    this.ShowStatusMessage(AppResources.LocalizedString1752771303());
                }
                if (sender == this.HelpButton)
                {
                    await this.ExecuteOperationAsync(COMMAND.id_ZOSTAV_ULOZ_IRC_MERIDLO, SUB_COMMAND.Default, null);
                    this.ShowStatusMessage(AppResources.LocalizedString1752771303());
                }
                if (sender == this.InfoButton || sender == this.ExtraButton)
                {
                    await this.ExecuteOperationAsync(COMMAND.id_ZOSTAV_ULOZ_DO_PRISTROJE, SUB_COMMAND.Default, null);
                    this.ShowStatusMessage(AppResources.LocalizedString1752771303());
                }
                if (sender == this.RefreshButton || sender == this.SyncButton)
                {
                    // RefreshButton sends byte 1 and SyncButton sends byte 0. The explicit casts
                    // box the value as a byte, not an int.
                    object[] calibrationArguments = new object[] { (sender == this.RefreshButton ? (byte)1 : (byte)0) };
                    structReadData readingSlot37 = await this.ExecuteOperationAsync(COMMAND.id_Write_MereniIRC, SUB_COMMAND.Default, calibrationArguments);
                }
                if (sender == this.sectionTenButton)
                {
                    this.CheckLicense();
                }
                // syncButton, in lower case, is a separate field from SyncButton above. It
                // triggers a tree-structure read.
                if (sender == this.syncButton)
                {
                    await this.ExecuteOperationAsync(COMMAND.id_Read_TreeStruct, SUB_COMMAND.Default, null);
                    this.ShowStatusMessage(AppResources.LocalizedString1752771303());
                }
                if (sender == this.stopButton)
                {
                    // The reply's dataObject must be a SCADA instance for BuildScadaReport to
                    // receive it.
                    structReadData readingSlot39 = await this.ExecuteOperationAsync(COMMAND.IrcMeasurementControlCommunicate, SUB_COMMAND.Default, null);
                    this.BuildScadaReport((SCADA)readingSlot39.dataObject);
                }
                if (sender == this.zoomButton)
                {
                    try
                    {
                        // ReadDeviceData runs synchronously with the COMMAND stored in the
                        // selected item's Tag. The empty catch swallows any failure, including a
                        // missing selection or a Tag of another type, and the status message still
                        // appears.
                        structReadData readingSlot41 = this.ReadDeviceData(new structReadData(), (COMMAND)((ComboBoxItem)this.CommandSelector.SelectedItem).Tag, SUB_COMMAND.Default, null);
                    }
                    catch
                    {
                    }
                    this.ShowStatusMessage(AppResources.LocalizedString1752771303());
                }
            }
            catch (Exception failure)
            {
                // Logging is switched back on before the failure is handled, and LastSender is
                // cleared after it.
                this.isLoggingEnabled = true;
                this.HandleCommunicationError(failure, true);
                this.LastSender = null;
            }
            finally
            {
                // Whether the call succeeds or fails, the shortcut handler is attached again and
                // EnableInteraction runs.
                this.KeyDown += new KeyEventHandler(this.OnShortcutKeyDown);
                this.EnableInteraction();
            }
        }
    }
}
