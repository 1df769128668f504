/*
 * Runs every toolbar and menu action of the main window through one async dispatcher. Device reads
 * and commands go through ExecuteDeviceOperationAsync, and the data they return feeds a viewer
 * window for that action. Each viewer is either shown as a separate window or docked as a tab,
 * depending on IsConfirmed or IsBusy. Key handling is detached for the whole run and reattached in
 * the finally block. IsAlarmActive is cleared at the start and set again only by the catch block.
 * Any exception stops the remaining branches and goes to HandleNackError.
 */
using CommonCore.Properties;
using System;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace App.ParamEditor
{
    public sealed partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {

        /// <summary>
        /// Sender identifies the clicked control and Context the requested action; a branch runs
        /// when either one matches. The branches are separate ifs, not else-ifs, so one call can
        /// run more than one of them: Context ParameterEditor enters both the AddButton branch and
        /// the EditButton branch. Being async void, the method returns to its caller at the first
        /// await, and callers cannot wait for it to finish.
        /// </summary>
        private async void StartAsyncOperation(object Sender, AppConstants.ActionCode Context, bool IsConfirmed)
        {
            // Detaching the key handler stops keyboard input from starting another dispatch while
            // device operations are awaited; the finally block attaches it again.
            this.KeyDown -= OnMainKeyDown;

            // Clearing the flag here means IsAlarmActive reports only the outcome of this run,
            // because only the catch block sets it back to true.
            IsAlarmActive = false;

            // An exception from any awaited device operation or window constructor skips all later
            // branches and goes straight to the catch block.
            try
            {
                // Each viewer branch follows the same order: set ConnectionState, close any
                // existing tab with the same title, read from the device, then show the new
                // viewer, so an action never has two tabs.
                if (AppConstants.ActionCode.Trend == Context || Sender == (object) TrendAddButton)
                {
                    // ConnectionState is set before the device read, so it already names this step
                    // if the read throws.
                    ConnectionState = AppConstants.ConfigStep.Trend;

                    RemoveTabByName(GetTabTitle(AppConstants.ActionCode.Trend));

                    // Command 5 with sub-command 0 and no arguments; the returned structure
                    // carries the raw memoryStream, the parsed souborDT and its tree.
                    Telves.Comms.Core.Drivers.structReadData ProbeData = await ExecuteDeviceOperationAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND) 5, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND) 0, null);

                    // Passes the raw response stream to SaveAttachment under the clicked button's
                    // name. The cast assumes Sender is a Button.
                    SaveAttachment(((Button) Sender).Name, ProbeData.memoryStream);

                    // Records the device tree from this read before the viewer is built from the
                    // same data.
                    SetCurrentTree(ProbeData.souborDT.treeStructure);

                    // StatusType is overwritten with the value from GetPrimaryValue before the
                    // structure is converted, so the trend view sees that value and not the one
                    // the device returned.
                    ProbeData.souborDT.constParam.StatusType = (Telves.Comms.Core.Enums.TYPDLMSDIAG) GetPrimaryValue();

                    AlarmsPage = new TrendWindow(this, Telves.Comms.Core.DataFabric.PARAM.CreateActualStructureFromContentDT(ProbeData.souborDT, false));

                    // When IsConfirmed or IsBusy is true, the viewer is shown and brought to front
                    // as its own window; otherwise OpenTab docks it in the main tabs. The same
                    // choice recurs in most branches below.
                    if (IsConfirmed || IsBusy)
                    {
                        AlarmsPage.Show();

                        AlarmsPage.Activate();
                    }
                    else
                    {
                        OpenTab(AppConstants.ActionCode.Trend, AlarmsPage);
                    }
                }

                // Needs no device read; ArchiveViewerWindow is built from the main window and the
                // flag true alone.
                if (AppConstants.ActionCode.ArchiveViewer == Context || Sender == (object) TrendEditButton)
                {
                    ConnectionState = AppConstants.ConfigStep.ArchiveViewer;

                    RemoveTabByName(GetTabTitle(AppConstants.ActionCode.ArchiveViewer));

                    TrendsPage = new ArchiveViewerWindow(this, true);

                    if (IsConfirmed || IsBusy)
                    {
                        TrendsPage.Show();

                        TrendsPage.Activate();
                    }
                    else
                    {
                        OpenTab(AppConstants.ActionCode.ArchiveViewer, TrendsPage);
                    }
                }

                // Command 77 returns its result as dataObject, not as a content file.
                if (AppConstants.ActionCode.GprsRegistration == Context || Sender == (object) ReportSendButton)
                {
                    ConnectionState = AppConstants.ConfigStep.GprsRegistration;

                    RemoveTabByName(GetTabTitle(AppConstants.ActionCode.GprsRegistration));

                    Telves.Comms.Core.Drivers.structReadData SourceData = await ExecuteDeviceOperationAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND) 77, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND) 0, null);

                    // The explicit cast throws InvalidCastException, which lands in the catch, if
                    // dataObject holds another type; a null value passes and is handled below.
                    Telves.Comms.Core.DataFabric.REGISTRACEGPRSDATA RegistrationData = (Telves.Comms.Core.DataFabric.REGISTRACEGPRSDATA) SourceData.dataObject;

                    // A null result leads to the unsupported-modem message, and no viewer is
                    // opened.
                    if (RegistrationData != null)
                    {
                        EventsPage = new GprsRegistrationWindow(this, RegistrationData);

                        if (IsConfirmed || IsBusy)
                        {
                            EventsPage.Show();

                            EventsPage.Activate();
                        }
                        else
                        {
                            OpenTab(AppConstants.ActionCode.GprsRegistration, EventsPage);

                            // Unlike the other branches, this one also selects the newly added
                            // tab, which is taken to be the last item in MainTabs.
                            MainTabs.SelectedIndex = MainTabs.Items.Count - 1;
                        }
                    }
                    else
                    {
                        ShowMessage(CommonCore.Properties.Resources.sNepodporujeModem);
                    }
                }

                // This branch leaves ConnectionState unchanged, so it keeps whatever value the
                // previous action set.
                if (AppConstants.ActionCode.Content == Context || Sender == (object) ReportPrintButton)
                {
                    RemoveTabByName(GetTabTitle(AppConstants.ActionCode.Content));

                    // Command 25 returns a content file, which is both saved as an attachment and
                    // parsed again below.
                    Telves.Comms.Core.Drivers.structReadData SecondReadData = await ExecuteDeviceOperationAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND) 25, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND) 0, null);

                    SaveAttachment(((Button) Sender).Name, SecondReadData.memoryStream);

                    // ContentDT is built from the same memoryStream that was just handed to
                    // SaveAttachment.
                    ReportsPage = new ContentViewWindow(this, new Telves.Comms.Core.DataFabric.ContentDT(SecondReadData.memoryStream, true), false);

                    if (IsConfirmed || IsBusy)
                    {
                        ReportsPage.Show();

                        ReportsPage.Activate();
                    }
                    else
                    {
                        OpenTab(AppConstants.ActionCode.Content, ReportsPage);
                    }
                }

                // Same device read, command 2, as the parameter editor branch, but the result goes
                // to ConfigWindow with the flag false.
                if (AppConstants.ActionCode.Configuration == Context || Sender == (object) ReportSaveButton)
                {
                    ConnectionState = AppConstants.ConfigStep.Configuration;

                    RemoveTabByName(GetTabTitle(AppConstants.ActionCode.Configuration));

                    Telves.Comms.Core.Drivers.structReadData FourthReadData = await ExecuteDeviceOperationAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND) 2, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND) 0, null);

                    SaveAttachment(((Button) Sender).Name, FourthReadData.memoryStream);

                    SetCurrentTree(FourthReadData.souborDT.treeStructure);

                    SetupPage = new ConfigWindow(this, FourthReadData.souborDT, false);

                    if (IsConfirmed || IsBusy)
                    {
                        SetupPage.Show();

                        SetupPage.Activate();
                    }
                    else
                    {
                        OpenTab(AppConstants.ActionCode.Configuration, SetupPage);
                    }
                }

                // Needs no device read; the only gate is the confirmation shown when a device
                // wizard is open.
                if (AppConstants.ActionCode.Tools == Context || Sender == (object) MenuButton)
                {
                    ConnectionState = AppConstants.ConfigStep.Tools;

                    RemoveTabByName(GetTabTitle(AppConstants.ActionCode.Tools));

                    // An open device wizard needs the user's consent, because opening Tools also
                    // removes the wizard's tab.
                    if (ActiveDeviceWindow != null)
                    {
                        // The message joins the close-window text, the wizard button name, a
                        // lookup string and the continue prompt. The branch proceeds only when the
                        // answer equals EventReturn value 1; any other answer leaves the wizard
                        // open and opens no Tools window, although the Tools tab was already
                        // removed above.
                        if (AskUserConfirmation(CommonCore.Properties.Resources.sZavreOkno + CommonCore.Properties.Resources.sTlacitkoWizard + StringLookup.Get(-787202851) + CommonCore.Properties.Resources.sPokracovat) == (Telves.Comms.Core.DataFabric.PARAM.EventReturn) 1)
                        {
                            RemoveTabByName(GetTabTitle(AppConstants.ActionCode.DeviceWizard));

                            ActiveToolWindow = new ToolWindow(this);

                            if (IsConfirmed || IsBusy)
                            {
                                ActiveToolWindow.Show();

                                ActiveToolWindow.Activate();
                            }
                            else
                            {
                                OpenTab(AppConstants.ActionCode.Tools, ActiveToolWindow);
                            }
                        }
                    }
                    else
                    {
                        // With no wizard open, the wizard's tab is still removed before the Tools
                        // window is created, matching the confirmed path.
                        RemoveTabByName(GetTabTitle(AppConstants.ActionCode.DeviceWizard));

                        ActiveToolWindow = new ToolWindow(this);

                        if (IsConfirmed || IsBusy)
                        {
                            ActiveToolWindow.Show();

                            ActiveToolWindow.Activate();
                        }
                        else
                        {
                            OpenTab(AppConstants.ActionCode.Tools, ActiveToolWindow);
                        }
                    }
                }

                // Command 3 reads the device file, which decides both the nested log dispatch and
                // whether password groups are supported.
                if (AppConstants.ActionCode.Passwords == Context || Sender == (object) ServiceButton)
                {
                    ConnectionState = AppConstants.ConfigStep.Passwords;

                    RemoveTabByName(GetTabTitle(AppConstants.ActionCode.Passwords));

                    Telves.Comms.Core.Drivers.structReadData SixthReadData = await ExecuteDeviceOperationAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND) 3, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND) 0, null);

                    SaveAttachment(((Button) Sender).Name, SixthReadData.memoryStream);

                    // Umi_ELCOR3 is read here from souborDT.constParam, while the check below uses
                    // the structure's own constParam.
                    if (!SixthReadData.souborDT.constParam.Umi_ELCOR3)
                    {
                        // The nested call is not awaited. ReportButton matches the Log branch and
                        // no Context branch matches DeviceLog, and that path has no await, so the
                        // nested call opens the log and runs its own finally (reattaching keys,
                        // EnableGridInput) before this branch goes on.
                        StartAsyncOperation(ReportButton, AppConstants.ActionCode.DeviceLog, false);
                    }

                    // Both conditions are needed: the device must report Umi_HeslaSkupin, and
                    // IsOemEditable must accept its oem value; otherwise only the unsupported
                    // message is shown.
                    if (SixthReadData.constParam.Umi_HeslaSkupin && IsOemEditable(SixthReadData.constParam.oem))
                    {
                        // Command 42 gets a single argument, a three-byte array, and its
                        // dataObject is cast to PasswordsFabric for the view.
                        Telves.Comms.Core.Drivers.structReadData FirstPending = await ExecuteDeviceOperationAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND) 42, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND) 0, new object[] {new Byte[]{0x21, 0x03, 0x32}});

                        DiagnosticsPage = new DiagnosticsView(this, (Telves.Comms.Core.DataFabric.PasswordsFabric) FirstPending.dataObject);

                        if (IsConfirmed || IsBusy)
                        {
                            DiagnosticsPage.Show();

                            DiagnosticsPage.Activate();
                        }
                        else
                        {
                            OpenTab(AppConstants.ActionCode.Passwords, DiagnosticsPage);
                        }
                    }
                    else
                    {
                        ShowMessage(CommonCore.Properties.Resources.sNepodporovano);
                    }
                }

                // Needs no device read; LogView is built from the main window alone. The Passwords
                // branch reaches this branch through ReportButton.
                if (AppConstants.ActionCode.Log == Context || Sender == (object) ReportButton)
                {
                    RemoveTabByName(GetTabTitle(AppConstants.ActionCode.Log));

                    LogPage = new LogView(this);

                    if (IsConfirmed || IsBusy)
                    {
                        LogPage.Show();

                        LogPage.Activate();
                    }
                    else
                    {
                        OpenTab(AppConstants.ActionCode.Log, LogPage);
                    }
                }

                // Needs no device read; ModuleWindow is built from the main window alone.
                if (AppConstants.ActionCode.Module == Context || Sender == (object) UserDeleteButton)
                {
                    ConnectionState = AppConstants.ConfigStep.Module;

                    RemoveTabByName(GetTabTitle(AppConstants.ActionCode.Module));

                    FirmwarePage = new ModuleWindow(this);

                    if (IsConfirmed || IsBusy)
                    {
                        FirmwarePage.Show();

                        FirmwarePage.Activate();
                    }
                    else
                    {
                        OpenTab(AppConstants.ActionCode.Module, FirmwarePage);
                    }
                }

                // The wizard replaces the connection, Tools and parameter windows, so the user is
                // asked first whenever any of ToolWindow, ReportWindow or ProfilePage is still
                // open.
                if (Context == AppConstants.ActionCode.DeviceWizard || Sender == (object) DeleteButton)
                {
                    ConnectionState = AppConstants.ConfigStep.DeviceWizard;

                    RemoveTabByName(GetTabTitle(AppConstants.ActionCode.DeviceWizard));

                    // With none of the three open, the else part below opens the wizard without
                    // asking.
                    if (ActiveToolWindow != null || ActiveReportWindow != null || ProfilePage != null)
                    {
                        // Despite its name, FilePath collects the names of the open windows for
                        // the confirmation text.
                        var FilePath = string.Empty;

                        // Example: ToolWindow and ReportWindow open and ProfilePage null gives the
                        // connection name, the -787203904 lookup string, the parameters name, then
                        // the -787202267 lookup string. With ToolWindow alone, the -787202851
                        // string follows the connection name.
                        if (ActiveToolWindow != null)
                        {
                            FilePath += CommonCore.Properties.Resources.sPripojeni_k_Zarizeni;

                            if (ActiveReportWindow == null)
                                FilePath += StringLookup.Get(-787202851) ;
                            else
                                FilePath += StringLookup.Get(-787203904) ;
                        }

                        if (ActiveReportWindow != null)
                        {
                            FilePath += CommonCore.Properties.Resources.sParametry;

                            // The trailing lookup string is added after the parameters name only
                            // when no profile view is open.
                            if (ProfilePage == null)
                                FilePath += StringLookup.Get(-787202267) ;
                        }

                        // Declining creates no wizard, but the wizard tab removed above stays
                        // removed.
                        if (AskUserConfirmation(CommonCore.Properties.Resources.sZavreOkno + FilePath + CommonCore.Properties.Resources.sPokracovat) == (Telves.Comms.Core.DataFabric.PARAM.EventReturn) 1)
                        {
                            // ActiveDeviceWindow is assigned only after consent, so the Tools
                            // branch's check sees the wizard only once it exists.
                            ActiveDeviceWindow = new DeviceWizard(this);

                            if (IsConfirmed || IsBusy)
                            {
                                ActiveDeviceWindow.Show();

                                ActiveDeviceWindow.Activate();
                            }
                            else
                            {
                                // In tab mode, opening the wizard also closes the Tools,
                                // ParameterEditor and Profile tabs. In window mode those tabs stay.
                                RemoveTabByName(GetTabTitle(AppConstants.ActionCode.Tools));

                                RemoveTabByName(GetTabTitle(AppConstants.ActionCode.ParameterEditor));

                                RemoveTabByName(GetTabTitle(AppConstants.ActionCode.Profile));

                                OpenTab(AppConstants.ActionCode.DeviceWizard, ActiveDeviceWindow);
                            }
                        }
                    }
                    else
                    {
                        // Without other windows open, tab mode removes only the Tools tab before
                        // docking the wizard.
                        ActiveDeviceWindow = new DeviceWizard(this);

                        if (IsConfirmed || IsBusy)
                        {
                            ActiveDeviceWindow.Show();

                            ActiveDeviceWindow.Activate();
                        }
                        else
                        {
                            RemoveTabByName(GetTabTitle(AppConstants.ActionCode.Tools));

                            OpenTab(AppConstants.ActionCode.DeviceWizard, ActiveDeviceWindow);
                        }
                    }
                }

                // The AddButton path loads parameters from the device; the EditButton path below
                // loads them from a file or from SelectedDevice.
                if (AppConstants.ActionCode.ParameterEditor == Context || Sender == (object) AddButton)
                {
                    ConnectionState = AppConstants.ConfigStep.ParameterEditor;

                    RemoveTabByName(GetTabTitle(AppConstants.ActionCode.ParameterEditor));

                    // Command 2 reads the full device file; the attachment, the tree and the
                    // window are all taken from this one response.
                    Telves.Comms.Core.Drivers.structReadData ThirdPending = await ExecuteDeviceOperationAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND) 2, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND) 0, null);

                    SaveAttachment(((Button) Sender).Name, ThirdPending.memoryStream);

                    SetCurrentTree(ThirdPending.souborDT.treeStructure);

                    // For devices that report Umi_ELCOR3, ReadDataAsync runs with the same
                    // response before the window is built, and the window is built only after it
                    // finishes.
                    if (ThirdPending.constParam.Umi_ELCOR3)
                    {
                        await ReadDataAsync(ThirdPending, true);
                    }

                    ActiveReportWindow = new ParameterWindow(this, ThirdPending.souborDT);

                    // UpdateFrameVisibility runs only when ParameterTable exists and gets its
                    // Entries, so a missing table leaves the new window's frames as they were
                    // built.
                    if (ParameterTable != null)
                    {
                        UpdateFrameVisibility(ActiveReportWindow, ParameterTable.Entries);
                    }

                    if (IsConfirmed || IsBusy)
                    {
                        ActiveReportWindow.Show();

                        ActiveReportWindow.Activate();
                    }
                    else
                    {
                        OpenTab(AppConstants.ActionCode.ParameterEditor, ActiveReportWindow);
                    }

                    // DropTable runs before SaveDeviceParameters with the same ParamBindings.jud
                    // argument. That save uses CurrentNode, so it follows SetCurrentTree above.
                    ConnectionInfo.DropTable(ParamBindings.jud, StringLookup.Get(-787203517));
                    ConnectionInfo.SaveDeviceParameters(ParamBindings.jud, CurrentNode);

                    // Cleared last so the steps above, including the save, leave the freshly
                    // loaded window unmarked as changed.
                    ActiveReportWindow.IsDirty = false;
                }

                // This branch always docks its window as a tab and ignores IsConfirmed and IsBusy.
                if (AppConstants.ActionCode.ParameterEditor == Context || Sender == (object) EditButton)
                {
                    ConnectionState = AppConstants.ConfigStep.ParameterEditor;

                    // With autoRefresh the window is built from SelectedDevice with no dialog, and
                    // no existing ParameterEditor tab is removed first.
                    if (autoRefresh)
                    {
                        ActiveReportWindow = new ParameterWindow(this, SelectedDevice);

                        OpenTab(AppConstants.ActionCode.ParameterEditor, ActiveReportWindow);
                    }
                    else
                    {
                        var ImportDialog = new Microsoft.Win32.OpenFileDialog();

                        ImportDialog.InitialDirectory = ExportFolder;
                        // The folder defaults to ExportFolder and is replaced by the folder of the
                        // last imported file only when jeTovarniKlic is set and a previous import
                        // path exists.
                        if (AHoHASP.HASP.HaspInfo.jeTovarniKlic && LastImportPath != string.Empty)
                            ImportDialog.InitialDirectory = System.IO.Path.GetDirectoryName(LastImportPath);
                        ImportDialog.Filter = StringLookup.Get(-787217166);

                        // Cancelling changes nothing; the old tab stays and LastImportPath keeps
                        // its previous value.
                        if (ImportDialog.ShowDialog() == true)
                        {
                            LastImportPath = ImportDialog.FileName;

                            RemoveTabByName(GetTabTitle(AppConstants.ActionCode.ParameterEditor));

                            ActiveReportWindow = new ParameterWindow(this, ImportDialog.FileName);

                            OpenTab(AppConstants.ActionCode.ParameterEditor, ActiveReportWindow);
                        }

                        ImportDialog = null;
                    }

                    // This runs even after a cancelled dialog, so it then clears IsDirty on
                    // whatever ParameterWindow was already active.
                    if (ActiveReportWindow != null)
                    {
                        ActiveReportWindow.IsDirty = false;
                    }
                }

                // Opens two detail windows, the first with true and the second with false, after
                // removing the ParameterEditor tab.
                if (Sender == (object) AboutButton)
                {
                    RemoveTabByName(GetTabTitle(AppConstants.ActionCode.ParameterEditor));

                    // With jeJochecKlic set, both detail windows open the same file from the
                    // desktop path with no dialog.
                    if (AHoHASP.HASP.HaspInfo.jeJochecKlic)
                    {
                        OpenDetailWindow(GetDesktopPath(StringLookup.Get(-787217170)), true);

                        OpenDetailWindow(GetDesktopPath(StringLookup.Get(-787217170)), false);
                    }
                    else
                    {
                        // Two separate file dialogs follow, and both must return a file; if either
                        // is cancelled, the message below is shown and no window opens.
                        string SelectedFileName = null, SelectedFolder = null;
                        var ExportDialog = new Microsoft.Win32.OpenFileDialog();

                        ExportDialog.InitialDirectory = ExportFolder;
                        ExportDialog.Filter = StringLookup.Get(-787217166);

                        if (ExportDialog.ShowDialog() == true)
                        {
                            SelectedFileName = ExportDialog.FileName;
                        }

                        var OpenDialog = new Microsoft.Win32.OpenFileDialog();

                        OpenDialog.InitialDirectory = ExportFolder;
                        OpenDialog.Filter = StringLookup.Get(-787217166);

                        if (OpenDialog.ShowDialog() == true)
                        {
                            SelectedFolder = OpenDialog.FileName;
                        }

                        // Example: picking a file in the first dialog and cancelling the second
                        // leaves SelectedFolder null, so the message is shown.
                        if (!string.IsNullOrEmpty(SelectedFileName) && !string.IsNullOrEmpty(SelectedFolder))
                        {
                            OpenDetailWindow(SelectedFileName, true);

                            OpenDetailWindow(SelectedFolder, false);
                        }
                        else
                        {
                            ShowMessage(StringLookup.Get(-787217191) );
                        }

                        SelectedFileName = null;
                        SelectedFolder = null;
                        ExportDialog = null;
                        OpenDialog = null;
                    }
                }

                // Context ModulesE3 with any sender other than FirstButton takes the else path,
                // the same as PrevButton.
                if (AppConstants.ActionCode.ModulesE3 == Context || Sender == (object) FirstButton || Sender == (object) PrevButton)
                {
                    ConnectionState = AppConstants.ConfigStep.Parameters;

                    RemoveTabByName(GetTabTitle(AppConstants.ActionCode.ModulesE3));

                    if (Sender == (object) FirstButton)
                    {
                        // ReadDataAsync gets an empty structure and true; its result is kept in a
                        // local that is not read again.
                        Telves.Comms.Core.Drivers.structReadData FirstChannelData = await ReadDataAsync(new Telves.Comms.Core.Drivers.structReadData(), true);

                        // The channel view is opened only when ExportPage is null; otherwise
                        // FirstButton only does the read above.
                        if (ExportPage == null)
                        {
                            Telves.Comms.Core.Drivers.structReadData FourthChannelData = await ExecuteDeviceOperationAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND) 2, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND) 0, null);

                            var ThirdChannelData = FourthChannelData;

                            var ModbusChannel = new DeviceChannel(this, ThirdChannelData.souborDT.treeStructure);

                            if (IsConfirmed || IsBusy)
                            {
                                ModbusChannel.Show();

                                ModbusChannel.Activate();
                            }
                            else
                            {
                                OpenTab(AppConstants.ActionCode.ModulesE3, ModbusChannel);
                            }
                        }
                    }
                    else
                    {
                        // PrevButton runs ReadDataAsync with false and reports the result as a
                        // message, opening no window.
                        await ReadDataAsync(new Telves.Comms.Core.Drivers.structReadData(), false);

                        // The message ends with the names joined by ParameterTable.JoinNames, so
                        // ParameterTable must not be null here.
                        ShowMessage(CommonCore.Properties.Resources.sPrikazProveden + StringLookup.Get(-787202851) + CommonCore.Properties.Resources.sModulyE3 + StringLookup.Get(-787217264) + ParameterTable.JoinNames());
                    }
                }

                // Reads with command 9 and sub-command 0x80000 and expects an
                // ElgasIIReadTimestamp6CResponse as dataObject.
                if (Sender == (object) NextButton)
                {
                    RemoveTabByName(GetTabTitle(AppConstants.ActionCode.Profile));

                    Telves.Comms.Core.Drivers.structReadData SixthChannelData = await ExecuteDeviceOperationAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND) 9, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND) 0x80000, null);

                    var FifthChannelData = SixthChannelData;

                    // Both constructor arguments come from the same cast response: its Time and
                    // its InformaceZabezpeceniPristroj.
                    ProfilePage = new ProfileView(this, ((Telves.Comms.Core.Drivers.ElgasII.ReadData.ElgasIIReadTimestamp6CResponse) FifthChannelData.dataObject).Time, ((Telves.Comms.Core.Drivers.ElgasII.ReadData.ElgasIIReadTimestamp6CResponse) FifthChannelData.dataObject).InformaceZabezpeceniPristroj);

                    if (IsConfirmed || IsBusy)
                    {
                        ProfilePage.Show();

                        ProfilePage.Activate();
                    }
                    else
                    {
                        OpenTab(AppConstants.ActionCode.Profile, ProfilePage);
                    }
                }

                // Needs no device read. With autoRefresh the window is built for SelectedDevice,
                // otherwise with no device.
                if (Sender == (object) EventAddButton)
                {
                    ConnectionState = AppConstants.ConfigStep.MeasuringPoints;

                    RemoveTabByName(GetTabTitle(AppConstants.ActionCode.MeasuringPoints));

                    if (autoRefresh)
                    {
                        BackupPage = new SelectedFileWindow(this, SelectedDevice);
                    }
                    else
                    {
                        BackupPage = new SelectedFileWindow(this);
                    }

                    if (IsConfirmed || IsBusy)
                    {
                        BackupPage.Show();

                        BackupPage.Activate();
                    }
                    else
                    {
                        OpenTab(AppConstants.ActionCode.MeasuringPoints, BackupPage);
                    }
                }

                // Same pattern as the previous branch: autoRefresh decides whether
                // StationDetailDialog gets SelectedDevice.
                if (Sender == (object) EventEditButton)
                {
                    ConnectionState = AppConstants.ConfigStep.StationDetail;

                    RemoveTabByName(GetTabTitle(AppConstants.ActionCode.StationDetail));

                    if (autoRefresh)
                    {
                        CalibrationPage = new StationDetailDialog(this, SelectedDevice);
                    }
                    else
                    {
                        CalibrationPage = new StationDetailDialog(this);
                    }

                    if (IsConfirmed || IsBusy)
                    {
                        CalibrationPage.Show();

                        CalibrationPage.Activate();
                    }
                    else
                    {
                        OpenTab(AppConstants.ActionCode.StationDetail, CalibrationPage);
                    }
                }

                // Opens the calibration table as a modal dialog over an empty MODBUSMAPADATA
                // passed by reference.
                if (Sender == (object) EventClearButton)
                {
                    var ModbusMap = new Telves.Comms.Core.DataFabric.PARAM.MODBUSMAPADATA();

                    var ChannelGroup = new CalibrationTable(this, ref ModbusMap);

                    // The dialog is shown only when Initialize(false) returns true; otherwise
                    // nothing appears.
                    if (ChannelGroup.Initialize(false))
                    {
                        // Disabling SaveButton before ShowDialog leaves the table view-only in
                        // this path.
                        ChannelGroup.SaveButton.IsEnabled = false;

                        ChannelGroup.ShowDialog();
                    }

                    ModbusMap = null;
                    ChannelGroup = null;
                }

                // Settings always opens as a tab, whatever IsConfirmed and IsBusy are, and reads
                // nothing from the device.
                if (AppConstants.ActionCode.Settings == Context || Sender == (object) ReportCloseButton)
                {
                    RemoveTabByName(GetTabTitle(AppConstants.ActionCode.Settings));

                    ConfigPage = new ConfigView(this);

                    OpenTab(AppConstants.ActionCode.Settings, ConfigPage);
                }

                // Command 70 is sent only when the ChannelSettings dialog returns true. Its one
                // argument is the selected combo index, which is -1 if nothing was selected.
                if (Sender == (object) CutButton)
                {
                    var ChannelConfig = new ChannelSettings(this);

                    if (ChannelConfig.ShowDialog() == true)
                    {
                        await ExecuteDeviceOperationAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND) 70, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND) 0, new object[] {ChannelConfig.ChannelCombo.SelectedIndex});

                        ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    }

                    ChannelConfig = null;
                }

                // Firmware upload, either from downloadInfo or from a file the user picks.
                if (Sender == (object) CopyButton)
                {
                    // The && chain means the confirmation is asked only when downloadInfo exists
                    // and AdresaDownloadu is above zero. Declining sends control into the else
                    // part, which asks for a file.
                    if (downloadInfo != null && downloadInfo.AdresaDownloadu > 0 && AskUserConfirmation(CommonCore.Properties.Resources.sPokracovatVNahravaniFW) == (Telves.Comms.Core.DataFabric.PARAM.EventReturn) 1)
                    {
                        var ArgumentsArray = new object[1];
                        ArgumentsArray[0] = downloadInfo;
                        // Sub-command 268 sends the prepared downloadInfo as the only argument.
                        // This path does not clear downloadInfo afterwards.
                        Telves.Comms.Core.Drivers.structReadData EighthChannelData = await ExecuteDeviceOperationAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND) 7, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND) 268, ArgumentsArray);

                        var SeventhChannelData = EighthChannelData;
                        ShowMessage(CommonCore.Properties.Resources.sFWNahran);
                        ArgumentsArray = null;
                        SeventhChannelData = default(Telves.Comms.Core.Drivers.structReadData);
                    }
                    else
                    {
                        // FileName stays empty on every cancel, and the check below then skips the
                        // upload.
                        string FileName = string.Empty;

                        // The factory key uses ArchiveWriter to choose the file; any exception
                        // from that dialog falls back to a plain file dialog.
                        if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
                        {
                            try
                            {
                                var ArchiveReader = new ArchiveWriter(this);

                                if (ArchiveReader.ShowDialog() == true)
                                    FileName = ArchiveReader.SelectedPath;

                                ArchiveReader = null;
                            }
                            catch
                            {
                                var SaveDialog = new Microsoft.Win32.OpenFileDialog();

                                SaveDialog.InitialDirectory = ExportFolder;
                                SaveDialog.Filter = StringLookup.Get(-787209345) ;

                                if (SaveDialog.ShowDialog() == true)
                                {
                                    FileName = System.IO.Path.GetFullPath(SaveDialog.FileName);
                                }

                                SaveDialog = null;
                            }
                        }
                        else
                        {
                            // Without the factory key, the file comes straight from a file dialog
                            // with the same filter.
                            var FolderDialog = new Microsoft.Win32.OpenFileDialog();

                            FolderDialog.InitialDirectory = ExportFolder;
                            FolderDialog.Filter = StringLookup.Get(-787209345) ;

                            if (FolderDialog.ShowDialog() == true)
                            {
                                FileName = System.IO.Path.GetFullPath(FolderDialog.FileName);
                            }

                            FolderDialog = null;
                        }

                        if (FileName != string.Empty)
                        {
                            // The lower-cased extension is compared with a lookup string. A match
                            // is opened as a package and each part is uploaded; any other file is
                            // sent as one image.
                            if (System.IO.Path.GetExtension(FileName).ToLower() == StringLookup.Get(-787217250) )
                            {
                                // Package.Open with FileMode.Open and FileAccess.Read throws if
                                // the file is missing or is not a valid package, and the catch
                                // block then handles it.
                                using( var ZipPackage = Package.Open(FileName, FileMode.Open, FileAccess.Read) )
                                {
                                    // An empty package raises the wrong-file error, which reaches
                                    // HandleNackError in the catch block, and the firmware message
                                    // is not shown.
                                    if (!ZipPackage.GetParts().Any())
                                        throw new Exception(CommonCore.Properties.Resources.sNespravnySoubor);

                                    // Parts are uploaded one after another, and each upload is
                                    // awaited before the next part is written.
                                    foreach(var PartEntry in ZipPackage.GetParts())
                                    {
                                        var CurrentPart = (ZipPackagePart) PartEntry;
                                        using (var PartStream = CurrentPart.GetStream())
                                        {
                                            var DownloadInfo = new Telves.Comms.Core.DataFabric.INFORMACEDOWNLOADU();
                                            // Every part is written to the same path in
                                            // ExportFolder, so each part replaces the file of the
                                            // previous one.
                                            string DownloadUrl = ExportFolder + StringLookup.Get(-787217271) ;

                                            File.WriteAllBytes(DownloadUrl, PartStream.GetDataFromStream());

                                            // SrecFile.NactiSouborFW fills DownloadInfo from the
                                            // written file; its image.TypFW then picks the
                                            // sub-command.
                                            new Telves.Comms.Core.Drivers.SrecFile().NactiSouborFW(DownloadInfo, DownloadUrl);

                                            Telves.Comms.Core.TYPSW SwitchMode = DownloadInfo.image.TypFW;

                                            // The listed firmware types need a target module from
                                            // the device tree and use sub-command 269; every other
                                            // type uses sub-command 0 with the path alone.
                                            switch (SwitchMode)
                                            {
                                                case (Telves.Comms.Core.TYPSW) 15:
                                                case (Telves.Comms.Core.TYPSW) 17:
                                                case (Telves.Comms.Core.TYPSW) 18:
                                                case (Telves.Comms.Core.TYPSW) 23:
                                                case (Telves.Comms.Core.TYPSW) 24:
                                                case (Telves.Comms.Core.TYPSW) 25:
                                                case (Telves.Comms.Core.TYPSW) 26:
                                                case (Telves.Comms.Core.TYPSW) 27:
                                                case (Telves.Comms.Core.TYPSW) 28:
                                                case (Telves.Comms.Core.TYPSW) 29:
                                                case (Telves.Comms.Core.TYPSW) 30:
                                                case (Telves.Comms.Core.TYPSW) 43:
                                                    // When no tree is loaded yet, it is read once with
                                                    // command 2, and later parts then reuse it.
                                                    if (CurrentNode == null)
                                                    {
                                                        Telves.Comms.Core.Drivers.structReadData TenthChannelData = await ExecuteDeviceOperationAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND) 2, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND) 0, null);

                                                        var NinthChannelData = TenthChannelData;

                                                        CurrentNode = NinthChannelData.souborDT.treeStructure;
                                                    }

                                                    var ValuesA = new object[2];

                                                    ValuesA[0] = DownloadUrl;
                                                    // FindModule looks up the module for this firmware
                                                    // type in CurrentNode and passes it as the second
                                                    // argument.
                                                    ValuesA[1] = CurrentNode.FindModule(DownloadInfo.image.TypFW);
                                                    await ExecuteDeviceOperationAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND) 7, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND) 269, ValuesA);
                                                    break;

                                                default:
                                                    var ValuesB = new object[1];

                                                    ValuesB[0] = DownloadUrl;
                                                    await ExecuteDeviceOperationAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND) 7, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND) 0, ValuesB);
                                                    break;
                                            }

                                            // The file is deleted after its upload; an exception
                                            // before this line skips the delete.
                                            File.Delete(DownloadUrl);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A file that is not a package is passed by its full path as the
                                // only argument of sub-command 0.
                                var Rows = new object[1];

                                Rows[0] = FileName;
                                await ExecuteDeviceOperationAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND) 7, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND) 0, Rows);
                            }

                            // The success message and the clearing of downloadInfo come only after
                            // all uploads have finished without an exception.
                            ShowMessage(CommonCore.Properties.Resources.sFWNahran);

                            downloadInfo = null;
                        }
                    }
                }

                // Commands without arguments; the confirmation appears only if the awaited
                // operation did not throw.
                if (Sender == (object) ZoomButton)
                {
                    await ExecuteDeviceOperationAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND) 15, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND) 0, null);

                    ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                }

                if (Sender == (object) ClearButton)
                {
                    await ExecuteDeviceOperationAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND) 18, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND) 0, null);

                    ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                }

                // Command 50 takes one argument: a time range, or null when no range dialog is
                // shown.
                if (Sender == (object) ResetButton2 || Sender == (object) ResetButton)
                {
                    // Columns starts as a one-element array holding null. ResetButton2 with the
                    // end box unchecked sends that null element.
                    var Columns = new object[1];
                    // This local IsBusy only gates sending command 50. Inside this block it hides
                    // the member IsBusy that the other branches use.
                    var IsBusy = true;

                    // The range dialog opens for ResetButton, or for ResetButton2 when ConfigPage
                    // exists and its end box is checked; a null ConfigPage makes the comparison
                    // false.
                    if (Sender == (object) ResetButton || (ConfigPage?.end.IsChecked == true))
                    {
                        var Exporter = new DateRangeWindow(this, true);

                        if (Exporter.ShowDialog() == true)
                        {
                            var TimeRange = new Telves.Comms.Core.Drivers.ElgasII.Cas_Od_Do();

                            // Mode picks the range. All spans the library's minimum and maximum
                            // time values, Range copies the chosen bounds, and None leaves
                            // TimeRange at its default.
                            AppConstants.ControlHandle Step = Exporter.Result.Mode;

                            switch (Step)
                            {
                                case AppConstants.ControlHandle.All:
                                    TimeRange.casOd = new Telves.Comms.Core.DataFabric.DATETIMEFabric(Telves.Comms.Core.Constants.MIN_TIME_VALUE);
                                    TimeRange.casDo = new Telves.Comms.Core.DataFabric.DATETIMEFabric(Telves.Comms.Core.Constants.MAX_TIME_VALUE);
                                    break;

                                case AppConstants.ControlHandle.Range:
                                    TimeRange.casOd = Exporter.Result.TimeRange.casOd;
                                    TimeRange.casDo = Exporter.Result.TimeRange.casDo;
                                    break;

                                case AppConstants.ControlHandle.None:
                                    break;
                            }

                            Columns = new object[1];

                            Columns[0] = TimeRange;
                        }
                        else
                        {
                            // Cancelling the range dialog skips command 50 and the archiving step.
                            IsBusy = false;
                        }

                        Exporter = null;
                    }

                    if (IsBusy)
                    {
                        Telves.Comms.Core.Drivers.structReadData SecondStepData = await ExecuteDeviceOperationAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND) 50, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND) 0, Columns);

                        var FirstStepData = SecondStepData;

                        // ArchiveSourceFile runs only after command 50 has completed.
                        ArchiveSourceFile(false, true);
                    }

                    Columns = null;
                }

                if (Sender == (object) EventDeleteButton)
                {
                    OpenLatestFile(StringLookup.Get(-787217402));
                }

                // Fetches the export file of an open parameter window first, then checks the key
                // variant again.
                if (Sender == (object) UserResetButton)
                {
                    if (ActiveReportWindow != null)
                        await ActiveReportWindow.GetIzvozFileAsync();

                    // Holds the HaspInfo reference as it was before CheckKeyVariant, so its
                    // VariantaSW can be compared afterwards.
                    var LicenseInfo = AHoHASP.HASP.HaspInfo;

                    CheckKeyVariant(true);

                    // ShowHardwareKeyInfo runs only when VariantaSW is equal before and after
                    // CheckKeyVariant.
                    if (AHoHASP.HASP.HaspInfo.VariantaSW == LicenseInfo.VariantaSW)
                    {
                        ShowHardwareKeyInfo();
                    }

                    LicenseInfo = null;
                }

                // ImportView is modal, and the new instance is kept in ImportPage after it closes.
                if (Sender == (object) UserLockButton)
                {
                    ImportPage = new ImportView(this);

                    ImportPage.ShowDialog();
                }

                // Command 59 reads the production data; when OutOfFactoryAssembly is zero, it is
                // read again with command 56.
                if (Sender == (object) OpenButton || Sender == (object) ButtonAdvanced)
                {
                    Telves.Comms.Core.Drivers.structReadData FourthStepData = await ExecuteDeviceOperationAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND) 59, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND) 0, null);

                    var ThirdStepData = FourthStepData;

                    // The cast assumes dataObject is a VyrobniInformaceFabric; a null dataObject
                    // makes the property access throw into the catch block.
                    if (((Telves.Comms.Core.DataFabric.VyrobniInformaceFabric) ThirdStepData.dataObject).OutOfFactoryAssembly == 0)
                    {
                        Telves.Comms.Core.Drivers.structReadData FifthStepData = await ExecuteDeviceOperationAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND) 56, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND) 0, null);

                        ThirdStepData = FifthStepData;

                        // An attachment is saved only when the second read, command 56, happened;
                        // the command 59 response is never saved.
                        SaveAttachment(((Button) Sender).Name, ThirdStepData.memoryStream);
                    }

                    // The editor gets the flags true and false here, and false and false in the
                    // ButtonSettings branch, along with the response's constParam.
                    var Records = new App.DeviceEditor.IndikaceElektroniky(this, (Telves.Comms.Core.DataFabric.VyrobniInformaceFabric) ThirdStepData.dataObject, true, false, ThirdStepData.constParam);
                    Records.ShowDialog();

                    Records = null;
                }

                // Reads with command 56 directly and always saves the response as an attachment.
                if (Sender == (object) ButtonSettings)
                {
                    Telves.Comms.Core.Drivers.structReadData SeventhStepData = await ExecuteDeviceOperationAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND) 56, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND) 0, null);

                    Telves.Comms.Core.Drivers.structReadData SixthStepData = SeventhStepData;

                    SaveAttachment(((Button) Sender).Name, SixthStepData.memoryStream);

                    var SecondRecords = new App.DeviceEditor.IndikaceElektroniky(this, (Telves.Comms.Core.DataFabric.VyrobniInformaceFabric) SixthStepData.dataObject, false, false, SixthStepData.constParam);
                    SecondRecords.ShowDialog();

                    SecondRecords = null;
                }

                // Writes a production number: read the current record, request a signature, sign,
                // then write. Cancelling the dialog sends nothing.
                if (Sender == (object) ButtonExport)
                {
                    // The dialog asks for a value of type ProductionNumber, with null and 0 as its
                    // other arguments.
                    var Worker = new ObjectPageDialog(this, AppConstants.EntryType.ProductionNumber, null, 0);

                    if (Worker.ShowDialog() == true)
                    {
                        // Results is a VyrobniInformaceFabric array typed as object[]. By array
                        // covariance, storing anything else in it throws
                        // ArrayTypeMismatchException.
                        object[] Results = new Telves.Comms.Core.DataFabric.VyrobniInformaceFabric[] {new Telves.Comms.Core.DataFabric.VyrobniInformaceFabric()};
                        ((Telves.Comms.Core.DataFabric.VyrobniInformaceFabric) Results[0]).VyrobniCisloDesky = Worker.Entry.Value;
                        Telves.Comms.Core.Drivers.structReadData EighthStepData;
                        Telves.Comms.Core.Drivers.structReadData NinthStepData;
                        {
                            // Command 56 gets the template holding the entered number, and its
                            // response replaces the template.
                            Telves.Comms.Core.Drivers.structReadData TenthStepData = await ExecuteDeviceOperationAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND) 56, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND) 0, Results);

                            EighthStepData = TenthStepData;

                            // The entered number is applied again to the returned record, because
                            // the device's record replaced the template.
                            Results[0] = EighthStepData.dataObject;

                            ((Telves.Comms.Core.DataFabric.VyrobniInformaceFabric) Results[0]).VyrobniCisloDesky = Worker.Entry.Value;
                        }
                        {
                            // Command 52 gets the updated record and returns a byte array; SignPCB
                            // then applies it to that record.
                            Telves.Comms.Core.Drivers.structReadData EleventhStepData = await ExecuteDeviceOperationAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND) 52, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND) 0, Results);

                            NinthStepData = EleventhStepData;

                            ((Telves.Comms.Core.DataFabric.VyrobniInformaceFabric) Results[0]).SignPCB((Byte[]) NinthStepData.dataObject);
                        }
                        // Command 57 writes the signed record. It runs last, so it always carries
                        // both the new number and the signature.
                        await ExecuteDeviceOperationAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND) 57, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND) 0, Results);

                        ShowMessage(StringLookup.Get(-787217540));
                        Results = null;
                        EighthStepData = default(Telves.Comms.Core.Drivers.structReadData);
                        NinthStepData = default(Telves.Comms.Core.Drivers.structReadData);
                    }
                    Worker = null;
                }

                // Command 2 reads the device file; the tree is recorded first, then ArchiveEntry
                // is shown without blocking.
                if (Sender == (object) SelectButton)
                {
                    Telves.Comms.Core.Drivers.structReadData ThirteenthStepData = await ExecuteDeviceOperationAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND) 2, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND) 0, null);

                    var TwelfthStepData = ThirteenthStepData;

                    SetCurrentTree(TwelfthStepData.souborDT.treeStructure);
                    var Archive = new ArchiveEntry(this, TwelfthStepData);

                    Archive.Show();

                    Archive = null;
                }

                // Command 69 is sent only when the answer equals EventReturn value 1, and no
                // confirmation message follows.
                if (Sender == (object) ButtonCalibrate)
                {
                    if (AskUserConfirmation(StringLookup.Get(-787217639) + CommonCore.Properties.Resources.sPokracovat) == (Telves.Comms.Core.DataFabric.PARAM.EventReturn) 1)
                    {
                        await ExecuteDeviceOperationAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND) 69, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND) 0, null);
                    }
                }

                // ServiceDialog is modal and needs no device data.
                if (Sender == (object) ExportButton)
                {
                    var Reporter = new ServiceDialog(this);

                    Reporter.ShowDialog();

                    Reporter = null;
                }

                // This button and NetworkScanButton both only call CheckLicense.
                if (Sender == (object) ButtonSmAmr)
                {
                    CheckLicense();
                }

                // Command 65 gets one argument, a fixed six-byte array. The reply is a byte array
                // checked for being full.
                if (Sender == (object) ButtonPrint)
                {
                    object[] Labels = new byte[][] {new Byte[] {0x00, 0x01, 0xE0, 0x0f, 0x30, 0x00}};

                    Telves.Comms.Core.Drivers.structReadData FifteenthStepData = await ExecuteDeviceOperationAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND) 65, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND) 0, Labels);

                    var FourteenthStepData = FifteenthStepData;

                    SaveAttachment(((Button) Sender).Name, FourteenthStepData.memoryStream);

                    // Take(28) checks at most the first 28 reply bytes; a shorter reply is checked
                    // in full. If AreAllBytesFull holds, an error is shown instead of the success
                    // message.
                    if (AreAllBytesFull(((byte[]) FourteenthStepData.dataObject).Take(28).ToArray()))
                    {
                        ShowError(StringLookup.Get(-787217832) );
                    }
                    else
                    {
                        ShowMessage(StringLookup.Get(-787217675) );
                    }

                    Labels = null;
                    FourteenthStepData = default(Telves.Comms.Core.Drivers.structReadData);
                }

                // InputValidator is modal and needs no device data.
                if (Sender == (object) ButtonArchive)
                {
                    var Validator = new InputValidator(this);

                    Validator.ShowDialog();

                    Validator = null;
                }

                // WriteButton and ButtonRefresh open the same report window, with false and true
                // respectively.
                if (Sender == (object) WriteButton)
                {
                    var CurrentPage = new TextReportWindow(this, false);

                    CurrentPage.ShowDialog();

                    CurrentPage = null;
                }

                if (Sender == (object) ButtonRefresh)
                {
                    var NextPage = new TextReportWindow(this, true);

                    NextPage.ShowDialog();

                    NextPage = null;
                }

                // Commands 63, 64 and 68 each take no arguments; the confirmation shows only after
                // they complete.
                if (Sender == (object) CloseButton)
                {
                    await ExecuteDeviceOperationAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND) 63, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND) 0, null);

                    ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                }

                if (Sender == (object) ButtonDataFolder)
                {
                    await ExecuteDeviceOperationAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND) 64, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND) 0, null);

                    ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                }

                if (Sender == (object) ButtonFind || Sender == (object) ButtonLicense)
                {
                    await ExecuteDeviceOperationAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND) 68, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND) 0, null);

                    ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                }

                // Command 61 gets a single byte. Its response is discarded and no message follows.
                if (Sender == (object) ButtonBackup || Sender == (object) ButtonRestore)
                {
                    var Options = new object[1];
                    // ButtonBackup sends 0x01 and ButtonRestore sends 0x00.
                    Options[0] = Sender == (object) ButtonBackup ? (byte) 0x01 : (byte) 0x00;
                    Telves.Comms.Core.Drivers.structReadData SeventeenthStepData = await ExecuteDeviceOperationAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND) 61, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND) 0, Options);

                    var SixteenthStepData = SeventeenthStepData;
                    Options = null;
                    SixteenthStepData = default(Telves.Comms.Core.Drivers.structReadData);
                }

                if (Sender == (object) NetworkScanButton)
                {
                    CheckLicense();
                }

                if (Sender == (object) UndoButton)
                {
                    await ExecuteDeviceOperationAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND) 41, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND) 0, null);

                    ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                }

                // Command 30 returns SCADA data, which is cast and passed to ShowScadaItems for
                // display.
                if (Sender == (object) RedoButton)
                {
                    Telves.Comms.Core.Drivers.structReadData NineteenthStepData = await ExecuteDeviceOperationAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND) 30, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND) 0, null);

                    var EighteenthStepData = NineteenthStepData;

                    ShowScadaItems((Telves.Comms.Core.DataFabric.SCADA) EighteenthStepData.dataObject);
                    EighteenthStepData = default(Telves.Comms.Core.Drivers.structReadData);
                }

                // SettingsDialog is modal and needs no device data.
                if (Sender == (object) SettingsButton)
                {
                    var Model = new SettingsDialog(this);

                    Model.ShowDialog();

                    Model = null;
                }
            } 
            catch(Exception Error)
            {
                // Raises the alarm flag cleared at the start, so it reflects this failed run.
                IsAlarmActive = true;

                // Every exception from the try block is passed here with true as the second
                // argument; none is rethrown, so none escapes the async void method.
                HandleNackError(Error, true);

                // Clearing lastSender after a failure keeps the failed sender from being reused.
                lastSender = null;
            } 
            finally 
            {
                // Removing before adding leaves exactly one subscription, even if the handler was
                // already attached, for example by a nested call's finally.
                KeyDown    -= OnMainKeyDown;
                KeyDown    += OnMainKeyDown;

                // Runs on success and on failure alike, so grid input is always restored once the
                // dispatch ends.
                EnableGridInput();
            }
        }

       }
}
