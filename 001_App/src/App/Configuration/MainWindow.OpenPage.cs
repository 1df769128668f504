/*
 * Routes a ribbon button press or a requested page action to the matching device page, dialog or
 * device command of the main window. OpenPageAsync tests the sender and the action against a long
 * run of separate if blocks. Most reading pages follow the same path: they send a command through
 * ExecuteCommandAsync, store the raw reply with SaveReport, pass the reply's tree structure to
 * SetTreeStructure, and then build a panel that is either shown as its own window or added as a
 * tab. Panels are kept in window fields such as MainDetail, ModePanel, TertiaryDetail and
 * MaintenancePanel, which later branches read to decide what to confirm, close or configure. The
 * KeyDown handler is detached for the whole call and reattached, together with EnableHitTest, in
 * the outer finally, while any exception is handed to HandleNackError.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

using AHoHASP;
using CommonCore;

using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Drivers.ElgasII.ReadData;
using COMMAND = Telves.Comms.Core.Drivers.ElgasII.COMMAND;
using SUB_COMMAND = Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND;
using static Telves.Comms.Core.Enums;

namespace App.Configuration
{
    public sealed partial class MainWindow : Window
    {
        /// <summary>
        /// Otevre stranku nebo okno podle stisknuteho tlacitka nebo pozadovane akce
        /// </summary>
        /// <param name="sender">stisknute tlacitko</param>
        /// <param name="action">pozadovana akce</param>
        /// <param name="openInWindow">otevrit v samostatnem okne</param>
        /// <returns>vraci task</returns>
        internal async Task OpenPageAsync(object sender, ViewModes.ButtonAction action, bool openInWindow)
        {
            // The outer try exists for its finally, which runs on every exit path: when the body
            // completes, when the inner catch handles an exception, and when the catch itself
            // throws. This means the key handler and hit testing are restored after every call.
            try
            {
                try
                {
                    // OnKeyDown receives no key events while a page or command is in progress; the
                    // outer finally subscribes it again. Removing a handler that is not attached
                    // does nothing, so this line is harmless on any entry.
                    KeyDown -= OnKeyDown;
                    // commandFailed is reset at the start of every call and set to true only in
                    // the catch at the end of this method.
                    commandFailed = false;

                    // The blocks are separate if statements, not else-if, so a call runs every
                    // block whose action or button matches, from top to bottom. An exception in
                    // one block skips all blocks after it.
                    if (action == ViewModes.ButtonAction.Readings || sender == F6Button)
                    {
                        // DisplayModeSetting changes before the device is read, so it already
                        // names this page even when the read below throws.
                        DisplayModeSetting = ViewModes.DisplayMode.Readings;
                        // The Readings tab is removed before the read, so this happens even if the
                        // command fails.
                        RemoveTabByName(GetPageTitle(ViewModes.ButtonAction.Readings));

                        // Command 5 with subcommand 0 and no arguments yields a structReadData.
                        // Its memoryStream holds the raw reply, and its souborDT carries the
                        // parsed content and the tree structure that are used below.
                        structReadData readings = await ExecuteCommandAsync((COMMAND)5, (SUB_COMMAND)0, null);
                        // SaveReport reads the sender's Name, so this branch expects sender to be
                        // a non-null Button. Otherwise the access throws, and the exception goes
                        // to the catch at the end.
                        SaveReport(((Button)sender).Name, readings.memoryStream);
                        SetTreeStructure(readings.souborDT.treeStructure);
                        // StatusType is overwritten with ReadPrimaryIntValue, cast to TYPDLMSDIAG,
                        // before readings.souborDT is passed to
                        // CreateActualStructureFromContentDT. The panel is therefore built with
                        // this status value.
                        readings.souborDT.constParam.StatusType = (TYPDLMSDIAG)ReadPrimaryIntValue();

                        DevicePanel = new ReadingsWindow(this, PARAM.CreateActualStructureFromContentDT(readings.souborDT, false));

                        // openInWindow or an enabled auto-repeat opens the page as a separate,
                        // activated window; otherwise the page becomes a tab of the main window.
                        // Most pages below make the same choice. The Maintenance page and the
                        // editor opened through ModuleButton1 are always added as tabs.
                        if (openInWindow || IsAutoRepeatEnabled)
                        {
                            DevicePanel.Show();
                            DevicePanel.Activate();
                        }
                        else
                        {
                            AddPageTab(ViewModes.ButtonAction.Readings, DevicePanel);
                        }
                    }

                    // The Archive page reads nothing from the device here. ArchiveWindow3 is built
                    // at once with this window and true.
                    if (action == ViewModes.ButtonAction.Archive || sender == F7Button)
                    {
                        DisplayModeSetting = ViewModes.DisplayMode.Archive;
                        RemoveTabByName(GetPageTitle(ViewModes.ButtonAction.Archive));

                        ArchivePanel = new ArchiveWindow3(this, true);

                        if (openInWindow || IsAutoRepeatEnabled)
                        {
                            ArchivePanel.Show();
                            ArchivePanel.Activate();
                        }
                        else
                        {
                            AddPageTab(ViewModes.ButtonAction.Archive, ArchivePanel);
                        }
                    }

                    if (action == ViewModes.ButtonAction.Gprs || sender == GprsButton)
                    {
                        DisplayModeSetting = ViewModes.DisplayMode.Gprs;
                        RemoveTabByName(GetPageTitle(ViewModes.ButtonAction.Gprs));

                        // Command 78 returns its result in dataObject. A null dataObject passes
                        // the cast and leads to the log message below, while an object of another
                        // type makes the cast throw into the catch.
                        structReadData gprsData = await ExecuteCommandAsync((COMMAND)78, (SUB_COMMAND)0, null);
                        REGISTRACEGPRSDATA response = (REGISTRACEGPRSDATA)gprsData.dataObject;

                        if (response != null)
                        {
                            GprsPanel = new GprsRegistrationWindow(this, response);

                            if (openInWindow || IsAutoRepeatEnabled)
                            {
                                GprsPanel.Show();
                                GprsPanel.Activate();
                            }
                            else
                            {
                                AddPageTab(ViewModes.ButtonAction.Gprs, GprsPanel);
                                // After adding its tab, this page alone also selects the last item
                                // of MainTabs.
                                MainTabs.SelectedIndex = MainTabs.Items.Count - 1;
                            }
                        }
                        else
                            ShowLogMessage(CommonCore.Properties.Resources.sNepodporujeModem);
                    }

                    // Diagnostics leaves DisplayModeSetting unchanged, unlike most pages.
                    if (action == ViewModes.ButtonAction.Diagnostics || sender == FactoryButton)
                    {
                        RemoveTabByName(GetPageTitle(ViewModes.ButtonAction.Diagnostics));

                        structReadData datadata = await ExecuteCommandAsync((COMMAND)25, (SUB_COMMAND)0, null);
                        SaveReport(((Button)sender).Name, datadata.memoryStream);

                        // Unlike the other read pages, this one builds a new ContentDT from the
                        // reply's raw memoryStream with true, rather than using the parsed
                        // souborDT.
                        DiagnosticsPanel = new DiagnosticsWindow(this, new ContentDT(datadata.memoryStream, true), false);

                        if (openInWindow || IsAutoRepeatEnabled)
                        {
                            DiagnosticsPanel.Show();
                            DiagnosticsPanel.Activate();
                        }
                        else
                        {
                            AddPageTab(ViewModes.ButtonAction.Diagnostics, DiagnosticsPanel);
                        }
                    }

                    if (action == ViewModes.ButtonAction.LogFile || sender == LogFileButton)
                    {
                        DisplayModeSetting = ViewModes.DisplayMode.LogFile;
                        RemoveTabByName(GetPageTitle(ViewModes.ButtonAction.LogFile));

                        // Command 2 is the same read used by the Parameters, ModuleInfo,
                        // ArchiveReadButton and firmware blocks. Here its souborDT goes straight
                        // to DeviceStatusWindow.
                        structReadData datatr = await ExecuteCommandAsync((COMMAND)2, (SUB_COMMAND)0, null);
                        SaveReport(((Button)sender).Name, datatr.memoryStream);
                        SetTreeStructure(datatr.souborDT.treeStructure);

                        LogFilePanel = new DeviceStatusWindow(this, datatr.souborDT, false);

                        if (openInWindow || IsAutoRepeatEnabled)
                        {
                            LogFilePanel.Show();
                            LogFilePanel.Activate();
                        }
                        else
                        {
                            AddPageTab(ViewModes.ButtonAction.LogFile, LogFilePanel);
                        }
                    }

                    if (action == ViewModes.ButtonAction.Settings || sender == SettingsButton)
                    {
                        DisplayModeSetting = ViewModes.DisplayMode.Settings;
                        // The Settings tab is removed before any confirmation is asked. Declining
                        // the dialog below therefore leaves no Settings tab open.
                        RemoveTabByName(GetPageTitle(ViewModes.ButtonAction.Settings));

                        // While TertiaryDetail holds a wizard, the Settings page opens only after
                        // confirmation. Only EventReturn value 1 continues; any other answer ends
                        // this block without a new panel.
                        if (TertiaryDetail != null)
                        {
                            if (ShowConfirmDialog(string.Concat(CommonCore.Properties.Resources.sZavreOkno, CommonCore.Properties.Resources.sTlacitkoWizard, ResourceStrings.jj(-103268089), CommonCore.Properties.Resources.sPokracovat)) == (PARAM.EventReturn)1)
                            {
                                // Opening Settings also removes the Wizard tab, but TertiaryDetail
                                // itself is left as it is.
                                RemoveTabByName(GetPageTitle(ViewModes.ButtonAction.Wizard));
                                ModePanel = new SettingsWindow(this);

                                if (openInWindow || IsAutoRepeatEnabled)
                                {
                                    ModePanel.Show();
                                    ModePanel.Activate();
                                }
                                else
                                {
                                    AddPageTab(ViewModes.ButtonAction.Settings, ModePanel);
                                }
                            }
                        }
                        else
                        {
                            // With no wizard present, the Wizard tab is still removed and Settings
                            // opens without asking.
                            RemoveTabByName(GetPageTitle(ViewModes.ButtonAction.Wizard));
                            ModePanel = new SettingsWindow(this);

                            if (openInWindow || IsAutoRepeatEnabled)
                            {
                                ModePanel.Show();
                                ModePanel.Activate();
                            }
                            else
                            {
                                AddPageTab(ViewModes.ButtonAction.Settings, ModePanel);
                            }
                        }
                    }

                    if (action == ViewModes.ButtonAction.Passwords || sender == AdminButton)
                    {
                        DisplayModeSetting = ViewModes.DisplayMode.Passwords;
                        RemoveTabByName(GetPageTitle(ViewModes.ButtonAction.Passwords));

                        // Command 3 is read first. Its souborDT.constParam decides whether the
                        // Export page opens, and its constParam decides whether the password page
                        // is allowed.
                        structReadData adminData = await ExecuteCommandAsync((COMMAND)3, (SUB_COMMAND)0, null);
                        SaveReport(((Button)sender).Name, adminData.memoryStream);

                        if (!((PARAM.OBJEKTDATA)adminData.souborDT.constParam).Umi_ELCOR3)
                        {
                            // The nested call is not awaited. With ExportButton as sender and
                            // AutoExport as action, only the Export block matches, and that block
                            // contains no await. The nested call therefore runs to its end,
                            // including its finally, before this line returns. It also resets
                            // commandFailed, sets it again if it fails, and clears ClickedSender.
                            OpenPageAsync(ExportButton, ViewModes.ButtonAction.AutoExport, false);
                            // The nested call's finally has reattached the handler, so it is
                            // detached again until this call's own finally.
                            KeyDown -= OnKeyDown;
                        }

                        // The password page needs two things: group-password support in the
                        // command 3 constParam, and IsAdminAllowed for its oem. Without both, only
                        // a log message is shown.
                        if (adminData.constParam.Umi_HeslaSkupin && IsAdminAllowed(adminData.constParam.oem))
                        {
                            // The request array is passed as the only element of the argument list
                            // of command 42. The reply's dataObject must then be a PasswordsFabric
                            // for the cast below.
                            byte[] request = new byte[] { 33, 3, 50 };

                            structReadData sef = await ExecuteCommandAsync((COMMAND)42, (SUB_COMMAND)0, new object[] { request });

                            // The window gets the constParam from the command 3 read, not from the
                            // command 42 reply.
                            PasswordPanel = new PasswordSettingsWindow(this, (PasswordsFabric)sef.dataObject, adminData.constParam);

                            if (openInWindow || IsAutoRepeatEnabled)
                            {
                                PasswordPanel.Show();
                                PasswordPanel.Activate();
                            }
                            else
                            {
                                AddPageTab(ViewModes.ButtonAction.Passwords, PasswordPanel);
                            }
                        }
                        else
                        {
                            ShowLogMessage(CommonCore.Properties.Resources.sNepodporovano);
                        }
                    }

                    // The Export page sends no command and leaves DisplayModeSetting unchanged.
                    if (action == ViewModes.ButtonAction.Export || sender == ExportButton)
                    {
                        RemoveTabByName(GetPageTitle(ViewModes.ButtonAction.Export));

                        ExportPanel = new PasswordSettingsWindow2(this);

                        if (openInWindow || IsAutoRepeatEnabled)
                        {
                            ExportPanel.Show();
                            ExportPanel.Activate();
                        }
                        else
                        {
                            AddPageTab(ViewModes.ButtonAction.Export, ExportPanel);
                        }
                    }

                    if (action == ViewModes.ButtonAction.Events || sender == SecondaryButton)
                    {
                        DisplayModeSetting = ViewModes.DisplayMode.Events;
                        RemoveTabByName(GetPageTitle(ViewModes.ButtonAction.Events));

                        // The Events display mode is paired with a KeyStorageWindow built without
                        // any device read.
                        EventPanel = new KeyStorageWindow(this);

                        if (openInWindow || IsAutoRepeatEnabled)
                        {
                            EventPanel.Show();
                            EventPanel.Activate();
                        }
                        else
                        {
                            AddPageTab(ViewModes.ButtonAction.Events, EventPanel);
                        }
                    }

                    if (action == ViewModes.ButtonAction.Wizard || sender == WizardButton)
                    {
                        DisplayModeSetting = ViewModes.DisplayMode.Wizard;
                        RemoveTabByName(GetPageTitle(ViewModes.ButtonAction.Wizard));

                        // If the Settings page, a parameter editor or a device time panel is open,
                        // the wizard opens only after a confirmation that lists what will close.
                        if (ModePanel != null || MainDetail != null || DeviceTimePanel != null)
                        {
                            // Example: ModePanel and MainDetail open, DeviceTimePanel null.
                            // dialogText becomes sPripojeni_k_Zarizeni + jj(-103266925) +
                            // sParametry + jj(-103267585). If only DeviceTimePanel is open,
                            // dialogText stays empty and the message holds only the two outer
                            // resource strings.
                            string dialogText = String.Empty;

                            if (ModePanel != null)
                            {
                                dialogText += CommonCore.Properties.Resources.sPripojeni_k_Zarizeni;

                                if (MainDetail == null)
                                    dialogText += ResourceStrings.jj(-103268089);
                                else
                                    dialogText += ResourceStrings.jj(-103266925);
                            }

                            if (MainDetail != null)
                            {
                                dialogText += CommonCore.Properties.Resources.sParametry;

                                if (DeviceTimePanel == null)
                                    dialogText += ResourceStrings.jj(-103267585);
                            }

                            // Any answer other than EventReturn 1 opens nothing. The Wizard tab
                            // was already removed above.
                            if (ShowConfirmDialog(CommonCore.Properties.Resources.sZavreOkno + dialogText + CommonCore.Properties.Resources.sPokracovat) == (PARAM.EventReturn)1)
                            {
                                TertiaryDetail = new WizardWindow(this);

                                if (openInWindow || IsAutoRepeatEnabled)
                                {
                                    TertiaryDetail.Show();
                                    TertiaryDetail.Activate();
                                }
                                else
                                {
                                    // Only in tab mode does opening the wizard also remove the
                                    // Settings and Parameters tabs. In window mode those tabs
                                    // stay. In both cases the ModePanel and MainDetail fields are
                                    // not cleared here.
                                    RemoveTabByName(GetPageTitle(ViewModes.ButtonAction.Settings));
                                    RemoveTabByName(GetPageTitle(ViewModes.ButtonAction.Parameters));
                                    AddPageTab(ViewModes.ButtonAction.Wizard, TertiaryDetail);
                                }
                            }
                        }
                        else
                        {
                            // With none of those panels open, no confirmation is asked, and tab
                            // mode removes only the Settings tab.
                            TertiaryDetail = new WizardWindow(this);

                            if (openInWindow || IsAutoRepeatEnabled)
                            {
                                TertiaryDetail.Show();
                                TertiaryDetail.Activate();
                            }
                            else
                            {
                                RemoveTabByName(GetPageTitle(ViewModes.ButtonAction.Settings));
                                AddPageTab(ViewModes.ButtonAction.Wizard, TertiaryDetail);
                            }
                        }
                    }

                    if (action == ViewModes.ButtonAction.Parameters || sender == F5Button)
                    {
                        DisplayModeSetting = ViewModes.DisplayMode.Parameters;
                        RemoveTabByName(GetPageTitle(ViewModes.ButtonAction.Parameters));

                        // The parameter read uses command 2. The reply is saved, its tree is
                        // passed to SetTreeStructure, and its souborDT becomes the editor's
                        // content.
                        structReadData parameters = await ExecuteCommandAsync((COMMAND)2, (SUB_COMMAND)0, null);
                        SaveReport(((Button)sender).Name, parameters.memoryStream);
                        SetTreeStructure(parameters.souborDT.treeStructure);

                        // When constParam, cast to PARAM.OBJEKTDATA, reports Umi_ELCOR3, module
                        // information is loaded from this same reply before the editor is built.
                        if (((PARAM.OBJEKTDATA)parameters.constParam).Umi_ELCOR3)
                        {
                            await LoadModuleInfoAsync(parameters, true);
                        }

                        MainDetail = new ParameterEditorWindow(this, parameters.souborDT);

                        // When a ParameterSet exists, its Entries are applied to the new editor
                        // through ApplyReadCommands before the editor is shown.
                        if (ParameterSet != null)
                        {
                            ApplyReadCommands(MainDetail, ParameterSet.Entries);
                        }

                        if (openInWindow || IsAutoRepeatEnabled)
                        {
                            MainDetail.Show();
                            MainDetail.Activate();
                        }
                        else
                        {
                            AddPageTab(ViewModes.ButtonAction.Parameters, MainDetail);
                        }

                        // The stored tree table of this connection is dropped and rewritten with the
                        // current structure after the page is opened.
                        Navigation.DropTable(ConnectionInfo.kbw, ResourceStrings.jj(-103266786));
                        Navigation.SaveTreeStructure(ConnectionInfo.kbw, CurrentStructure);
                        // IsEditing is cleared last, after the editor is placed and the tree table
                        // has been rewritten.
                        MainDetail.IsEditing = false;
                    }

                    // ButtonAction.Parameters also matches this block. A call with that action
                    // first reads the device in the block above and then, here, replaces
                    // MainDetail with an editor built from HelpText or from a chosen file.
                    if (action == ViewModes.ButtonAction.Parameters || sender == ModuleButton1)
                    {
                        DisplayModeSetting = ViewModes.DisplayMode.Parameters;

                        // With hasStoredPassword, the editor is built from HelpText and always
                        // added as a tab, without a file dialog.
                        if (hasStoredPassword)
                        {
                            RemoveTabByName(GetPageTitle(ViewModes.ButtonAction.Parameters));
                            MainDetail = new ParameterEditorWindow(this, HelpText);
                            AddPageTab(ViewModes.ButtonAction.Parameters, MainDetail);
                        }
                        else
                        {
                            Microsoft.Win32.OpenFileDialog op = new Microsoft.Win32.OpenFileDialog();
                            op.InitialDirectory = DataFolder;

                            // With the factory key and a non-empty LastWarning, the dialog starts
                            // in that file's folder instead of DataFolder.
                            if (HASP.HaspInfo.jeTovarniKlic && LastWarning != string.Empty)
                                op.InitialDirectory = System.IO.Path.GetDirectoryName(LastWarning);

                            op.Filter = ResourceStrings.jj(-103283444);

                            // Cancelling the dialog leaves MainDetail and LastWarning unchanged.
                            if (op.ShowDialog() == true)
                            {
                                // LastWarning keeps the chosen file. With the factory key, its
                                // folder becomes the starting folder of the next dialog.
                                LastWarning = op.FileName;
                                RemoveTabByName(GetPageTitle(ViewModes.ButtonAction.Parameters));
                                MainDetail = new ParameterEditorWindow(this, op.FileName);
                                AddPageTab(ViewModes.ButtonAction.Parameters, MainDetail);
                            }
                        }

                        // IsEditing is cleared on whatever MainDetail holds, including an earlier
                        // editor when the dialog was cancelled.
                        if (MainDetail != null)
                        {
                            MainDetail.IsEditing = false;
                        }
                    }

                    // RibbonButton14 opens two detail windows, the first with true and the second
                    // with false.
                    if (sender == RibbonButton14)
                    {
                        RemoveTabByName(GetPageTitle(ViewModes.ButtonAction.Parameters));

                        if (HASP.HaspInfo.jeJochecKlic)
                        {
                            // With jeJochecKlic, both windows get the same path returned by
                            // CommonParam.dejCestaPlocha, and no dialog is shown.
                            OpenDetailWindow(CommonParam.dejCestaPlocha(ResourceStrings.jj(-103283352)), true);
                            OpenDetailWindow(CommonParam.dejCestaPlocha(ResourceStrings.jj(-103283352)), false);
                        }
                        else
                        {
                            string firstFile = null;
                            string secondFile = null;

                            Microsoft.Win32.OpenFileDialog firstDialog = new Microsoft.Win32.OpenFileDialog();
                            firstDialog.InitialDirectory = DataFolder;
                            firstDialog.Filter = ResourceStrings.jj(-103283444);

                            // The two dialogs are independent: the second is shown even if the
                            // first was cancelled.
                            if (firstDialog.ShowDialog() == true)
                                firstFile = firstDialog.FileName;

                            Microsoft.Win32.OpenFileDialog secondDialog = new Microsoft.Win32.OpenFileDialog();
                            secondDialog.InitialDirectory = DataFolder;
                            secondDialog.Filter = ResourceStrings.jj(-103283444);

                            if (secondDialog.ShowDialog() == true)
                                secondFile = secondDialog.FileName;

                            // Both files must be chosen. If either dialog is cancelled, no window
                            // opens and only a log message appears.
                            if (!string.IsNullOrEmpty(firstFile) && !string.IsNullOrEmpty(secondFile))
                            {
                                OpenDetailWindow(firstFile, true);
                                OpenDetailWindow(secondFile, false);
                            }
                            else
                            {
                                ShowLogMessage(ResourceStrings.jj(-103283353));
                            }
                        }
                    }

                    if (action == ViewModes.ButtonAction.ModuleInfo || sender == ModuleInfoButton || sender == ModuleReadButton)
                    {
                        DisplayModeSetting = ViewModes.DisplayMode.ModuleInfo;
                        RemoveTabByName(GetPageTitle(ViewModes.ButtonAction.ModuleInfo));

                        if (sender == ModuleInfoButton)
                        {
                            // default(structReadData) is passed, so LoadModuleInfoAsync receives
                            // no read data and must obtain what it needs itself.
                            await LoadModuleInfoAsync(default(structReadData), true);

                            // The ModuleInfoWindow is built, from a fresh command 2 tree, only
                            // when ModuleInfoPanel is still null after the load.
                            if (ModuleInfoPanel == null)
                            {
                                structReadData moduleData = await ExecuteCommandAsync((COMMAND)2, (SUB_COMMAND)0, null);

                                ModuleInfoWindow moduleInfo = new ModuleInfoWindow(this, moduleData.souborDT.treeStructure);

                                if (openInWindow || IsAutoRepeatEnabled)
                                {
                                    moduleInfo.Show();
                                    moduleInfo.Activate();
                                }
                                else
                                {
                                    AddPageTab(ViewModes.ButtonAction.ModuleInfo, moduleInfo);
                                }
                            }
                        }
                        else
                        {
                            // ParameterSet must be non-null here, because JoinNames is
                            // called on it below.
                            await LoadModuleInfoAsync(default(structReadData), false);

                            // The message joins the success text, two jj separators, sModulyE3 and
                            // the names returned by ParameterSet.JoinNames.
                            ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden + ResourceStrings.jj(-103268089) + CommonCore.Properties.Resources.sModulyE3 + ResourceStrings.jj(-103282002) + ParameterSet.JoinNames());
                        }
                    }

                    if (sender == DeviceTimeButton)
                    {
                        RemoveTabByName(GetPageTitle(ViewModes.ButtonAction.DeviceTime));

                        // The time read uses command 9 with subcommand 524288. DisplayModeSetting
                        // is not changed for this page.
                        structReadData timeData = await ExecuteCommandAsync((COMMAND)9, (SUB_COMMAND)524288, null);
                        // The data object must be a ElgasIIReadTimestamp6CResponse; any other
                        // type makes the cast throw.
                        ElgasIIReadTimestamp6CResponse timestamp = (ElgasIIReadTimestamp6CResponse)timeData.dataObject;

                        // The panel receives the device time and InformaceZabezpeceniPristroj from
                        // the reply.
                        DeviceTimePanel = new DeviceTimeWindow(this, timestamp.Time, timestamp.InformaceZabezpeceniPristroj);

                        if (openInWindow || IsAutoRepeatEnabled)
                        {
                            DeviceTimePanel.Show();
                            DeviceTimePanel.Activate();
                        }
                        else
                        {
                            AddPageTab(ViewModes.ButtonAction.DeviceTime, DeviceTimePanel);
                        }
                    }

                    if (sender == BaudButton1)
                    {
                        DisplayModeSetting = ViewModes.DisplayMode.ArchiveView;
                        RemoveTabByName(GetPageTitle(ViewModes.ButtonAction.ArchiveView));

                        // With hasStoredPassword, the archive list is built from HelpText;
                        // otherwise ArchiveWindow is built from this window alone.
                        if (hasStoredPassword)
                            ArchiveListPanel = new ArchiveWindow(this, HelpText);
                        else
                            ArchiveListPanel = new ArchiveWindow(this);

                        if (openInWindow || IsAutoRepeatEnabled)
                        {
                            ArchiveListPanel.Show();
                            ArchiveListPanel.Activate();
                        }
                        else
                        {
                            AddPageTab(ViewModes.ButtonAction.ArchiveView, ArchiveListPanel);
                        }
                    }

                    if (sender == BaudButton2)
                    {
                        DisplayModeSetting = ViewModes.DisplayMode.FileSelect;
                        RemoveTabByName(GetPageTitle(ViewModes.ButtonAction.FileSelect));

                        // The file selection page follows the same HelpText rule as the archive
                        // list above.
                        if (hasStoredPassword)
                            FileSelectPanel = new FileSelectWindow(this, HelpText);
                        else
                            FileSelectPanel = new FileSelectWindow(this);

                        if (openInWindow || IsAutoRepeatEnabled)
                        {
                            FileSelectPanel.Show();
                            FileSelectPanel.Activate();
                        }
                        else
                        {
                            AddPageTab(ViewModes.ButtonAction.FileSelect, FileSelectPanel);
                        }
                    }

                    if (sender == ModbusButton)
                    {
                        PARAM.MODBUSMAPADATA staticModbusMapaData = new PARAM.MODBUSMAPADATA();
                        // A fresh MODBUSMAPADATA is passed by reference, so the window works on
                        // this local structure rather than on device data.
                        ModbusMapWindow modbusWindow = new ModbusMapWindow(this, ref staticModbusMapaData);

                        // The dialog opens modally, with its OK button disabled, only when
                        // LoadFromFile(false) returns true.
                        if (modbusWindow.LoadFromFile(false))
                        {
                            modbusWindow.OkButton.IsEnabled = false;
                            modbusWindow.ShowDialog();
                        }
                    }

                    if (action == ViewModes.ButtonAction.Maintenance || sender == MaintenanceButton)
                    {
                        RemoveTabByName(GetPageTitle(ViewModes.ButtonAction.Maintenance));

                        // The Maintenance panel is always a tab, whatever openInWindow says. The
                        // F8 import below reads its ArchiveCheck box.
                        MaintenancePanel = new MaintenanceWindow(this);
                        AddPageTab(ViewModes.ButtonAction.Maintenance, MaintenancePanel);
                    }

                    if (sender == ModeButtonA)
                    {
                        ModeSelectionWindow modeDialog = new ModeSelectionWindow(this, false);

                        if (modeDialog.ShowDialog() == true)
                        {
                            // The Tag of the selected ComboBoxItem is the only argument of command
                            // 70. SelectedItem must be a ComboBoxItem; a null selection makes the
                            // Tag access throw into the catch.
                            await ExecuteCommandAsync((COMMAND)70, (SUB_COMMAND)0, new object[] { ((ComboBoxItem)modeDialog.modeSelector.SelectedItem).Tag });
                            ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);
                        }
                    }

                    if (sender == ModeButtonB)
                    {
                        ModeSelectionWindow modeDialog = new ModeSelectionWindow(this, true);

                        if (modeDialog.ShowDialog() == true)
                        {
                            // Same flow as ModeButtonA, but the dialog is built with true and the
                            // Tag is sent with command 73.
                            await ExecuteCommandAsync((COMMAND)73, (SUB_COMMAND)0, new object[] { ((ComboBoxItem)modeDialog.modeSelector.SelectedItem).Tag });
                            ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);
                        }
                    }

                    if (sender == FirmwareButton)
                    {
                        // The upload prepared in downloadInfo is sent only when downloadInfo
                        // exists, its AdresaDownloadu is above zero, and the user confirms with
                        // EventReturn 1.
                        if (downloadInfo != null && downloadInfo.AdresaDownloadu > 0 && ShowConfirmDialog(CommonCore.Properties.Resources.sPokracovatVNahravaniFW) == (PARAM.EventReturn)1)
                        {
                            object[] param1 = new object[] { downloadInfo };

                            // Subcommand 269 sends downloadInfo itself. downloadInfo is not
                            // cleared on this path.
                            await ExecuteCommandAsync((COMMAND)7, (SUB_COMMAND)269, param1);

                            ShowLogMessage(CommonCore.Properties.Resources.sFWNahran);
                        }
                        else
                        {
                            // This path runs when there is no downloadInfo, when its
                            // AdresaDownloadu is zero or less, or when the confirmation was
                            // declined.
                            string path = String.Empty;

                            if (HASP.HaspInfo.jeTovarniKlic)
                            {
                                // With the factory key, FileSelectionWindow is tried first. Any
                                // exception while building or showing it falls back to a plain
                                // OpenFileDialog using the same firmware filter.
                                try
                                {
                                    FileSelectionWindow selection = new FileSelectionWindow(this);
                                    if (selection.ShowDialog() == true)
                                        path = selection.SelectedPath;
                                }
                                catch
                                {
                                    Microsoft.Win32.OpenFileDialog op = new Microsoft.Win32.OpenFileDialog();
                                    op.InitialDirectory = DataFolder;
                                    op.Filter = ResourceStrings.jj(-103259879);

                                    if (op.ShowDialog() == true)
                                        path = System.IO.Path.GetFullPath(op.FileName);
                                }
                            }
                            else
                            {
                                Microsoft.Win32.OpenFileDialog op = new Microsoft.Win32.OpenFileDialog();
                                op.InitialDirectory = DataFolder;
                                op.Filter = ResourceStrings.jj(-103259879);

                                if (op.ShowDialog() == true)
                                    path = System.IO.Path.GetFullPath(op.FileName);
                            }

                            // An empty path means no file was chosen. Nothing is uploaded, and
                            // downloadInfo is kept.
                            if (path != String.Empty)
                            {
                                // The extension is lowercased before the comparison. A matching
                                // file is opened read-only as a System.IO.Packaging package, and
                                // every other file is sent directly below.
                                if (System.IO.Path.GetExtension(path).ToLower() == ResourceStrings.jj(-103281992))
                                {
                                    using (Package Image = Package.Open(path, FileMode.Open, FileAccess.Read))
                                    {
                                        // A package without parts throws. The catch at the end
                                        // handles it, so no success message appears.
                                        if (Image.GetParts().Any() == false)
                                            throw new Exception(CommonCore.Properties.Resources.sNespravnySoubor);

                                        // Parts are handled one after another. Example: a package
                                        // with three parts writes, parses and sends three images
                                        // in turn, each one overwriting the same temporary file.
                                        foreach (ZipPackagePart part in Image.GetParts())
                                        {
                                            using (Stream stream = part.GetStream())
                                            {
                                                INFORMACEDOWNLOADU informace = new INFORMACEDOWNLOADU();

                                                string path2 = DataFolder + ResourceStrings.jj(-103281993);
                                                // WriteAllBytes replaces any earlier content of the
                                                // temporary file. NactiSouborFW then fills informace
                                                // from that file, including image.TypFW.
                                                System.IO.File.WriteAllBytes(path2, stream.GetDataFromStream());
                                                new SrecFile().NactiSouborFW(informace, path2);

                                                TYPSW typFW = informace.image.TypFW;

                                                switch (typFW)
                                                {
                                                    // For these twelve TYPSW values, the upload also
                                                    // needs a target module from CurrentStructure and
                                                    // uses subcommand 270.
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
                                                        // CurrentStructure is read from the device with
                                                        // command 2 only when it is still null. Later parts
                                                        // of the same package reuse it.
                                                        if (CurrentStructure == null)
                                                        {
                                                            structReadData axis3 = await ExecuteCommandAsync((COMMAND)2, (SUB_COMMAND)0, null);
                                                            CurrentStructure = axis3.souborDT.treeStructure;
                                                        }

                                                        // FindModule selects the module for this image's
                                                        // TypFW. The temporary path and that module form the
                                                        // two arguments of command 7.
                                                        object[] param2 = new object[] { path2, CurrentStructure.FindModule(informace.image.TypFW) };
                                                        await ExecuteCommandAsync((COMMAND)7, (SUB_COMMAND)270, param2);
                                                        break;

                                                    default:
                                                        // All other image types are sent with subcommand 0
                                                        // and the temporary path as the only argument.
                                                        await ExecuteCommandAsync((COMMAND)7, (SUB_COMMAND)0, new object[] { path2 });
                                                        break;
                                                }

                                                // The temporary file is deleted after the command
                                                // for this part returns.
                                                System.IO.File.Delete(path2);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Files of any other extension are sent as they are, with
                                    // subcommand 0 and their full path.
                                    await ExecuteCommandAsync((COMMAND)7, (SUB_COMMAND)0, new object[] { path });
                                }

                                ShowLogMessage(CommonCore.Properties.Resources.sFWNahran);

                                // downloadInfo is cleared after a file upload.
                                downloadInfo = null;
                            }
                        }
                    }

                    if (sender == DeviceCommandButton1)
                    {
                        await ExecuteCommandAsync((COMMAND)15, (SUB_COMMAND)0, null);
                        ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    }

                    if (sender == DeviceCommandButton2)
                    {
                        await ExecuteCommandAsync((COMMAND)18, (SUB_COMMAND)0, null);
                        ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    }

                    if (sender == F8Button || sender == RibbonButton08)
                    {
                        // Without a range dialog, the import command receives an argument array
                        // holding a single null element.
                        object[] arguments = new object[1];
                        bool runImport = true;

                        // RibbonButton08 always asks for a range. F8 asks only while the
                        // Maintenance panel exists and its ArchiveCheck box is checked.
                        bool askForRange = sender == RibbonButton08 || (MaintenancePanel != null && MaintenancePanel.ArchiveCheck.IsChecked == true);

                        if (askForRange)
                        {
                            TimeRangeDialog rangeDialog = new TimeRangeDialog(this, true);

                            if (rangeDialog.ShowDialog() == true)
                            {
                                Cas_Od_Do cas = default(Cas_Od_Do);

                                // All uses the MIN_TIME_VALUE to MAX_TIME_VALUE span, and Interval
                                // copies the range from the dialog. User sets nothing, so cas
                                // keeps its default field values.
                                switch (rangeDialog.Selection.Mode)
                                {
                                    case ViewModes.ArchiveRange.All:
                                        cas.casOd = new DATETIMEFabric(Constants.MIN_TIME_VALUE);
                                        cas.casDo = new DATETIMEFabric(Constants.MAX_TIME_VALUE);
                                        break;
                                    case ViewModes.ArchiveRange.Interval:
                                        cas.casOd = rangeDialog.Selection.Range.casOd;
                                        cas.casDo = rangeDialog.Selection.Range.casDo;
                                        break;
                                    case ViewModes.ArchiveRange.User:
                                        break;
                                }

                                arguments = new object[] { cas };
                            }
                            else
                            {
                                // Cancelling the range dialog skips both the import command and
                                // ArchiveImportedFile.
                                runImport = false;
                            }
                        }

                        if (runImport)
                        {
                            // Command 50 runs with either the one-null array or the chosen range.
                            // ArchiveImportedFile(false, true) is called only after it returns.
                            await ExecuteCommandAsync((COMMAND)50, (SUB_COMMAND)0, arguments);
                            ArchiveImportedFile(false, true);
                        }
                    }

                    if (sender == LatestFileButton)
                    {
                        OpenLatestFile(ResourceStrings.jj(-103283408));
                    }

                    if (sender == KeyUpdateButton)
                    {
                        // An open parameter editor is saved, with confirmation, before the key
                        // change is applied.
                        if (MainDetail != null)
                        {
                            await MainDetail.ConfirmAndSaveAsync();
                        }

                        // fh holds what HASP.HaspInfo returned before ApplyKeyChange(true).
                        // ShowKeyDetails runs only when the VariantaSW read from fh equals the one
                        // read afterwards.
                        var fh = HASP.HaspInfo;
                        ApplyKeyChange(true);
                        if (HASP.HaspInfo.VariantaSW == fh.VariantaSW)
                            ShowKeyDetails();
                    }

                    if (sender == LicenseButton)
                    {
                        LicensePanel = new LicenseWindow(this);
                        LicensePanel.ShowDialog();
                    }

                    if (sender == FactoryInfoButton || sender == ToolsButton)
                    {
                        // Command 59 supplies the information shown in the dialog. When its
                        // OutOfFactoryAssembly is 0, the reply is replaced by a command 56 read,
                        // and only that read is saved with SaveReport.
                        structReadData datadata23 = await ExecuteCommandAsync((COMMAND)59, (SUB_COMMAND)0, null);

                        if (((VyrobniInformaceFabric)datadata23.dataObject).OutOfFactoryAssembly == 0)
                        {
                            datadata23 = await ExecuteCommandAsync((COMMAND)56, (SUB_COMMAND)0, null);

                            SaveReport(((Button)sender).Name, datadata23.memoryStream);
                        }

                        // The dialog gets whichever reply was kept, with flags true and false, and
                        // the constParam of that reply.
                        DeviceSettingsWindow deviceSettings = new DeviceSettingsWindow(this, (VyrobniInformaceFabric)datadata23.dataObject, true, false, datadata23.constParam);
                        deviceSettings.ShowDialog();
                    }

                    if (sender == RibbonButton01)
                    {
                        // RibbonButton01 always reads with command 56 and opens the same dialog
                        // with flags false and false.
                        structReadData data2399 = await ExecuteCommandAsync((COMMAND)56, (SUB_COMMAND)0, null);

                        SaveReport(((Button)sender).Name, data2399.memoryStream);

                        DeviceSettingsWindow ff = new DeviceSettingsWindow(this, (VyrobniInformaceFabric)data2399.dataObject, false, false, data2399.constParam);
                        ff.ShowDialog();
                    }

                    if (sender == RibbonButton04)
                    {
                        ValueEntryWindow okno = new ValueEntryWindow(this, ViewModes.WindowMode.BoardSerial, null, 0);

                        if (okno.ShowDialog() == true)
                        {
                            // b serves as the argument array, so its single element is the only
                            // argument of commands 56, 52 and 57.
                            VyrobniInformaceFabric[] b = new VyrobniInformaceFabric[] { new VyrobniInformaceFabric() };
                            b[0].VyrobniCisloDesky = okno.result.serialNumber;

                            // The first command 56 carries only the serial number entered in the
                            // dialog. Its reply then replaces b[0].
                            var data = await ExecuteCommandAsync((COMMAND)56, (SUB_COMMAND)0, b);

                            b[0] = (VyrobniInformaceFabric)data.dataObject;

                            // Every listed field of the replaced object is set to a fixed value.
                            // The board serial is assigned again because b[0] is now the reply
                            // object.
                            b[0].DeviceID = 0;
                            b[0].DispDailyChrg = 0;
                            b[0].Display = 0;
                            b[0].IdentifikacniCislo = string.Empty;
                            b[0].InputBoardDailyChrg = 0;
                            b[0].InputBoardID = 1;
                            b[0].InputBoardSN = 0;
                            b[0].InputBoardVar = 'A';
                            b[0].InputBoardVersion = 0;
                            b[0].MCCRestriction = new short[4];
                            b[0].MainBoardDailyChrg = 650;
                            b[0].Modifikace = 'B';
                            b[0].OutOfFactoryAssembly = 0;
                            b[0].Periferie = 6;
                            b[0].Varianta = 0;
                            b[0].VerzeHW = 6;
                            b[0].VyrobniCisloPristroje = 0;
                            b[0].oem = default(OEM_Version);
                            b[0].VyrobniCisloDesky = okno.result.serialNumber;

                            // Command 52 receives the fully set object and returns a byte array in
                            // dataObject. SignPCB applies that array to b[0] after all fields are
                            // final.
                            var klicKomprimovany = await ExecuteCommandAsync((COMMAND)52, (SUB_COMMAND)0, b);

                            b[0].SignPCB((byte[])klicKomprimovany.dataObject);

                            // Command 57 sends the signed object; the success message follows only
                            // if it returns without an exception.
                            await ExecuteCommandAsync((COMMAND)57, (SUB_COMMAND)0, b);

                            ShowLogMessage(ResourceStrings.jj(-103282022));
                        }
                    }

                    if (sender == ArchiveReadButton)
                    {
                        structReadData dass = await ExecuteCommandAsync((COMMAND)2, (SUB_COMMAND)0, null);
                        SetTreeStructure(dass.souborDT.treeStructure);

                        // ArchiveWindow2 gets the whole command 2 reply and is always shown as a
                        // separate window, never as a tab.
                        ArchiveWindow2 niece = new ArchiveWindow2(this, dass);
                        niece.Show();
                    }

                    if (sender == RibbonButton13)
                    {
                        // Command 69 is sent only after confirmation with EventReturn 1.
                        if (ShowConfirmDialog(ResourceStrings.jj(-103282137) + CommonCore.Properties.Resources.sPokracovat) == (PARAM.EventReturn)1)
                        {
                            await ExecuteCommandAsync((COMMAND)69, (SUB_COMMAND)0, null);
                        }
                    }

                    if (sender == XmlDiffButton)
                    {
                        XmlDiffWindow diffWindow = new XmlDiffWindow(this);
                        diffWindow.ShowDialog();
                    }

                    if (sender == RibbonButton02)
                    {
                        CheckLicense();
                    }

                    if (sender == RibbonButton05)
                    {
                        // A byte[][] converts to object[] through array covariance, so the
                        // argument list holds exactly one byte array.
                        object[] trojkaBlok = new byte[][] { new byte[] {
                            0x00, 0x01, 0xE0, 0x0F,
                            0x30, 0x00,
                        } };

                        structReadData spirometr = await ExecuteCommandAsync((COMMAND)65, (SUB_COMMAND)0, trojkaBlok);

                        SaveReport(((Button)sender).Name, spirometr.memoryStream);

                        // The first 28 bytes of the reply, or all of them if it is shorter, decide
                        // the outcome. AreAllBytesFull returning true shows an error; otherwise a
                        // log message appears.
                        if (AreAllBytesFull(((byte[])spirometr.dataObject).Take(28).ToArray()))
                        {
                            ShowErrorMessage(ResourceStrings.jj(-103281690));
                        }
                        else
                            ShowLogMessage(ResourceStrings.jj(-103281917));
                    }

                    if (sender == RibbonButton06)
                    {
                        MemoryDumpWindow dumpWindow = new MemoryDumpWindow(this);
                        dumpWindow.ShowDialog();
                    }

                    if (sender == FlashToolButton)
                    {
                        CompressibilityWindow flashWindow = new CompressibilityWindow(this, false);
                        flashWindow.ShowDialog();
                    }

                    if (sender == RibbonButton07)
                    {
                        CompressibilityWindow flashWindow = new CompressibilityWindow(this, true);
                        flashWindow.ShowDialog();
                    }

                    if (sender == RibbonButton03)
                    {
                        await ExecuteCommandAsync((COMMAND)63, (SUB_COMMAND)0, null);
                        ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    }

                    if (sender == RibbonButton09)
                    {
                        await ExecuteCommandAsync((COMMAND)64, (SUB_COMMAND)0, null);
                        ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    }

                    if (sender == RibbonButton10 || sender == ExtraButton)
                    {
                        await ExecuteCommandAsync((COMMAND)68, (SUB_COMMAND)0, null);
                        ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    }

                    if (sender == RibbonButton11 || sender == RibbonButton12)
                    {
                        // RibbonButton11 sends byte 1 and RibbonButton12 sends byte 0 as the only
                        // argument. Unlike most command buttons, no message follows.
                        object[] switchArguments = new object[] { sender == RibbonButton11 ? (byte)1 : (byte)0 };

                        await ExecuteCommandAsync((COMMAND)61, (SUB_COMMAND)0, switchArguments);
                    }

                    if (sender == LicenseCheckButton)
                    {
                        CheckLicense();
                    }

                    if (sender == DeviceCommandButton3)
                    {
                        await ExecuteCommandAsync((COMMAND)41, (SUB_COMMAND)0, null);
                        ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    }

                    if (sender == ScadaButton)
                    {
                        structReadData ou = await ExecuteCommandAsync((COMMAND)30, (SUB_COMMAND)0, null);

                        // The reply's dataObject must be a SCADA object, or the cast throws into
                        // the catch.
                        ShowScadaItems((SCADA)ou.dataObject);
                    }

                    if (sender == CommandDialogButton)
                    {
                        CommandDialog commandDialog = new CommandDialog(this);
                        commandDialog.ShowDialog();
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from a block lands here. Later blocks are skipped,
                    // commandFailed records the failure, and ClickedSender is cleared.
                    commandFailed = true;
                    HandleNackError(ex, true);
                    ClickedSender = null;
                }
            }
            finally
            {
                // Reattaches the key handler that was detached on entry, balancing the single
                // removal.
                KeyDown += OnKeyDown;
                // EnableHitTest runs on every exit, whether the call succeeded or failed.
                EnableHitTest();
            }
        }
    }
}
