/*
 * Runs a step-by-step device setup wizard whose pages are the values of ViewModes.WIZZARD,
 * filtered into an ordered list by culture, OEM version and, for CUSTOM builds, a FeatureWizard
 * selection. GoNext and GoBack move stepIndex within that list and call LoadStepAsync.
 * LoadStepAsync hides every panel, shows the page for the step (often by hosting
 * mainWindow.MainDetail.Content or another window's Content) and then calls
 * UpdateNavigationButtons. Button clicks go to RunCommandAsync, which tells them apart by sender
 * and sends device commands through mainWindow. The connect step is followed by read_param, which
 * creates MainDetail and ActualData; most later steps depend on both.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommonCore;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Drivers.ElgasII.ReadData;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Core.Logs;
using NResources = CommonCore.Properties.Resources;

namespace App.Configuration
{
    public sealed partial class WizardWindow : Window
    {
        /// <summary>
        /// Owner window, set once by the constructor. Every device command, the current parameter
        /// tree and the shared MainDetail editor are reached through it.
        /// </summary>
        private MainWindow mainWindow;

        public ViewModes.ButtonAction SelectedConnection;

        /// <summary>
        /// Step now on screen. LoadStepAsync sets it before its switch, so UpdateNavigationButtons,
        /// IsLastStep, DisableControlsForStep and UpdateVisibilityForStep all see the step being
        /// built.
        /// </summary>
        public ViewModes.WIZZARD CurrentStep;

        /// <summary>
        /// Embedded schedule editor for the OknoServis or OknoVolani step. ShowScheduleWindow sets
        /// it to null before it searches, and ResetWindowView commits its rows when it is set.
        /// </summary>
        private ScheduleWindow scheduleWindow;

        /// <summary>
        /// Set only in the ConnectButton branch, and only when TertiaryDetail is non-null. Any
        /// exception in RunCommandAsync clears it. OnConnectClick reads it to decide whether to
        /// follow the connection with read_param.
        /// </summary>
        private bool isConnected;

        /// <summary>
        /// Current values built from the last read. The read_param path, the FinishButton write and
        /// the Diagnostika step each replace it. UlozitObjemy and the Apply button iterate its
        /// Nodes, so it must be filled before those run.
        /// </summary>
        public ActualStructure ActualData;

        /// <summary>
        /// Tree re-read after the FinishButton write; the Confirm export and the PDF report at
        /// later steps write from it.
        /// </summary>
        public TreeStructure TreeData;

        /// <summary>
        /// Every WIZZARD value in the order Enum.GetValues returns, which is sorted by the
        /// underlying numeric value.
        /// </summary>
        private ViewModes.WIZZARD[] allSteps;

        /// <summary>
        /// Active steps in display order; stepIndex points into this list and its Count is the "/
        /// N" of the step label.
        /// </summary>
        private List<ViewModes.WIZZARD> steps;

        /// <summary>
        /// Entry that comes just before UlozitObjemy in steps. Reaching it shows Finish, and
        /// Finish's GoNext then lands on UlozitObjemy.
        /// </summary>
        public ViewModes.WIZZARD LastStep;

        private int stepIndex = 0;

        /// <summary>
        /// InitializeComponent must run before LoadSteps, because LoadSteps reads and sets named
        /// controls such as FilterButton, ArchiveButton and NextButton.
        /// </summary>
        public WizardWindow(MainWindow owner)
        {
            InitializeComponent();
            this.mainWindow = owner;
            this.mainWindow.ConfigureDialogWindow(this);
            this.mainWindow.DisplayModeSetting = ViewModes.DisplayMode.Wizard;
            this.SelectedConnection = ViewModes.ButtonAction.Wizard;
            this.LoadSteps();
        }

        /// <summary>
        /// Also called again from OnFilterClick, so it rebuilds everything from scratch and returns
        /// the wizard to the first step.
        /// </summary>
        internal void LoadSteps()
        {
            this.FilterButton.Visibility = Visibility.Collapsed;
            if (this.mainWindow.OemVersion == OEM_Version.CUSTOM)
            {
                this.FilterButton.Visibility = Visibility.Visible;
            }
            // Resetting to 0 keeps the "1 / N" label correct when the list is rebuilt.
            this.stepIndex = 0;
            this.allSteps = (ViewModes.WIZZARD[])Enum.GetValues(typeof(ViewModes.WIZZARD));
            this.steps = new List<ViewModes.WIZZARD>(this.allSteps);
            // List.Remove returns false for a value that is absent, so removing a step that an
            // earlier filter already dropped is harmless.
            if (CultureHelper.JeDanstina)
            {
                this.steps.Remove(ViewModes.WIZZARD.Kompresibilita);
                this.steps.Remove(ViewModes.WIZZARD.Komunikace);
                this.steps.Remove(ViewModes.WIZZARD.OknoServis);
                this.steps.Remove(ViewModes.WIZZARD.OknoVolani);
                this.steps = new List<ViewModes.WIZZARD>(this.steps.ToArray());
            }
            if (this.mainWindow.OemVersion != OEM_Version.KVARZ)
            {
                this.steps.Remove(ViewModes.WIZZARD.DateTimeSourceCheck);
                this.steps.Remove(ViewModes.WIZZARD.DateTimeConfirm);
                this.steps = new List<ViewModes.WIZZARD>(this.steps.ToArray());
            }
            if (this.mainWindow.OemVersion == OEM_Version.CUSTOM)
            {
                // The FeatureWizard is only constructed here, not shown. GetSelectedOptions
                // supplies the steps to drop; OnFilterClick is where the dialog is actually shown.
                FeatureWizard featureWizard = new FeatureWizard(this.mainWindow);
                ViewModes.WIZZARD[] skippedSteps = featureWizard.GetSelectedOptions();
                foreach (ViewModes.WIZZARD skipped in skippedSteps)
                {
                    this.steps.Remove(skipped);
                }
                this.steps = new List<ViewModes.WIZZARD>(this.steps.ToArray());
            }
            // FindPreviousStep throws if the filters removed UlozitObjemy or left nothing before
            // it, so every filter combination must keep UlozitObjemy with at least one step ahead
            // of it.
            this.LastStep = FindPreviousStep(this.steps);
            // Not awaited, because LoadStepAsync is async void. The label it draws uses stepIndex,
            // which is 0 at this point.
            this.LoadStepAsync(ViewModes.WIZZARD.Viteje);
            // Tooltip text built from the archive names in the resources, joined by strings from
            // ResourceStrings.jj and passed through CreateErrorBanner.
            this.ArchiveButton.ToolTip = this.mainWindow.CreateErrorBanner(
                CommonCore.Properties.Resources.sSmaze.ToUpper() + ResourceStrings.jj(-103268015) +
                CommonCore.Properties.Resources.sArchivDatovy + ResourceStrings.jj(-103266925) +
                CommonCore.Properties.Resources.sArchivDenni + ResourceStrings.jj(-103266925) +
                CommonCore.Properties.Resources.sArchivMesicni + ResourceStrings.jj(-103266925) +
                CommonCore.Properties.Resources.sArchivFakturacni + ResourceStrings.jj(-103266925) +
                CommonCore.Properties.Resources.sArchivExtremu + ResourceStrings.jj(-103266925) +
                CommonCore.Properties.Resources.sArchivBinarni);
            // Focus goes to Next so that keyboard input lands there on the welcome page.
            this.NextButton.Focus();
        }

        /// <summary>
        /// The sender is either a button or a COMMAND value (OnConnectClick passes
        /// COMMAND.read_param). Each if block is tested on its own. Any exception clears
        /// isConnected and is reported through HandleNackError, but side effects of the steps that
        /// finished before the failure stay in place.
        /// </summary>
        private async Task RunCommandAsync(object sender)
        {
            try
            {
                if (sender is COMMAND && (COMMAND)sender == COMMAND.read_param)
                {
                    // Module info, the WiFi module read and read_AD are chained through one
                    // structReadData, each read taking the previous result as input. The tree set
                    // on mainWindow and the new ParameterEditorWindow in MainDetail are what the
                    // later steps display and edit.
                    structReadData readData = await this.mainWindow.LoadModuleInfoAsync(default(structReadData), true);
                    readData = this.mainWindow.ReadDeviceData(readData, COMMAND.BLUETOOTH_READ_WIFI_MODUL, SUB_COMMAND.UNKNOW, null);
                    readData = this.mainWindow.ReadDeviceData(readData, COMMAND.read_AD, SUB_COMMAND.UNKNOW, null);
                    this.mainWindow.SetTreeStructure(readData.souborDT.treeStructure);
                    this.ActualData = ActualStructure.CreateActualStructureFromContentDT(readData.souborDT, false);
                    this.mainWindow.MainDetail = new ParameterEditorWindow(this.mainWindow, readData.souborDT);
                    // The rest of this block runs only when SystemData reports Umi_ELCOR3.
                    // Otherwise Next is not enabled, no backup is written, and the wizard stays on
                    // the connection step.
                    if (((OBJEKTDATA)this.mainWindow.MainDetail.Tree.SystemData).Umi_ELCOR3)
                    {
                        this.mainWindow.ApplyReadCommands(this.mainWindow.MainDetail, this.mainWindow.ParameterSet.Entries);
                        DatabaseStore store = new DatabaseStore();
                        // The INFO_POPIS_A_MODE table is dropped before the current structure is
                        // saved under the same connection's kbw.
                        store.DropTable(this.mainWindow.ConnectionInfo.kbw, "INFO_POPIS_A_MODE");
                        store.SaveTreeStructure(this.mainWindow.ConnectionInfo.kbw, this.mainWindow.CurrentStructure);
                        this.NextButton.IsEnabled = true;
                        // Backup name is DataFolder, then the BuildFileName result, then the long
                        // date of now, then the literal suffix "_Zalohovaná".
                        string backupPath = this.mainWindow.DataFolder + this.mainWindow.BuildFileName(TYPE_NAME_DT.MENICI_TABULKA, readData.souborDT.treeStructure) + this.mainWindow.FormatDateLong(DateTime.Now) + "_Zalohovaná";
                        FilePar.WriteParamToFilePar(readData.souborDT.treeStructure, backupPath);
                        this.mainWindow.ShowLogMessage(CommonCore.Properties.Resources.sParZaloha + " " + backupPath);
                        // Moves off the connection step only after the backup has been written and
                        // logged.
                        this.GoNext();
                        store = null;
                        backupPath = null;
                    }
                    readData = default(structReadData);
                }
                if (sender == (object)this.FinishButton)
                {
                    // Runs first so that edits in an embedded schedule window are committed into
                    // CurrentStructure before that structure is written.
                    this.ResetWindowView();
                    this.mainWindow.MainDetail.WriteVersionInfo(this.mainWindow.CurrentStructure);
                    object[] writeArgs = new object[] { this.mainWindow.CurrentStructure };
                    // Writes CurrentStructure with write_CC, then re-reads parameters. The wizard
                    // shows the device's stored state rather than the local copy, and TreeData is
                    // filled for the export buttons. GoNext then moves past LastStep to
                    // UlozitObjemy.
                    await this.mainWindow.ExecuteCommandAsync(COMMAND.write_CC, SUB_COMMAND.UNKNOW, writeArgs);
                    this.mainWindow.MainDetail.IsEditing = false;
                    structReadData paramData = await this.mainWindow.ExecuteCommandAsync(COMMAND.read_param, SUB_COMMAND.UNKNOW, null);
                    this.mainWindow.SetTreeStructure(paramData.souborDT.treeStructure);
                    this.ActualData = ActualStructure.CreateActualStructureFromContentDT(paramData.souborDT, false);
                    this.TreeData = paramData.souborDT.treeStructure;
                    this.GoNext();
                    writeArgs = null;
                    paramData = default(structReadData);
                }
                if (sender == (object)this.ConnectButton)
                {
                    // The response object is cast to ElgasIIReadTimestamp6CResponse. Any other
                    // type throws, which lands in the catch below and leaves isConnected false.
                    structReadData timeData = await this.mainWindow.ExecuteCommandAsync(COMMAND.BLUETOOTH_READ_GPRS_MODUL, SUB_COMMAND.GPRS_MODUL_COOM_SET, null);
                    this.mainWindow.DateTimeSource = ((ElgasIIReadTimestamp6CResponse)timeData.dataObject).Time;
                    this.mainWindow.SecureDeviceInfo = ((ElgasIIReadTimestamp6CResponse)timeData.dataObject).InformaceZabezpeceniPristroj;
                    // A security level of -1 together with TYP.NEURCENO aborts with the
                    // sStarePouzePro message. The catch clears isConnected, so OnConnectClick
                    // skips the parameter read.
                    if ((int)this.mainWindow.SecureDeviceInfo.UrovenBezpecosti == -1 && this.mainWindow.SecureDeviceInfo.Typ == TYP.NEURCENO)
                    {
                        throw new Exception(CommonCore.Properties.Resources.sStarePouzePro);
                    }
                    // If TertiaryDetail is null, neither Next nor isConnected changes here, so
                    // isConnected keeps whatever value it already had.
                    if (this.mainWindow.TertiaryDetail != null)
                    {
                        this.NextButton.IsEnabled = true;
                        this.isConnected = true;
                    }
                    timeData = default(structReadData);
                }
                // Requires a selected channel and a value box that parses without error. Values go
                // to write_AD as node, number and TYPEVALUE.NORMALI, in that order.
                if (sender == (object)this.ApplyButton && this.ChannelComboBox.SelectedItem != null && !this.mainWindow.ParseField(this.ValueTextBox, ViewModes.FieldKind.Delitko).HasError)
                {
                    object[] values = new object[3];
                    values[0] = (ActualNodeStructure)((ComboBoxItem)this.ChannelComboBox.SelectedItem).Tag;
                    // Apply acts only on a box that holds a number; any other text stays red, and
                    // neither write_AD nor the cached value below takes it.
                    if (!this.mainWindow.ParseField(this.ValueTextBox, ViewModes.FieldKind.Delitko).HasError)
                    {
                        values[1] = (double)this.mainWindow.ParseField(this.ValueTextBox, ViewModes.FieldKind.Delitko).Value;
                    }
                    values[2] = ActualValueSetup.TYPEVALUE.NORMALI;
                    await this.mainWindow.ExecuteCommandAsync(COMMAND.write_AD, SUB_COMMAND.UNKNOW, values);
                    // Nodes are matched by reference against the selected item's Tag. After a
                    // successful write the cached node value takes the box text, so reselecting
                    // the channel shows the new value without a re-read.
                    for (int i = 0; i < this.ActualData.Nodes.Count; i++)
                    {
                        if ((object)this.ActualData.Nodes[i] == ((ComboBoxItem)this.ChannelComboBox.SelectedItem).Tag)
                        {
                            this.ActualData.Nodes[i].Value = this.ValueTextBox.Text;
                        }
                    }
                    this.mainWindow.ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    values = null;
                }
                if (sender == (object)this.ArchiveButton)
                {
                    // The profile archive is cleared only on Ok. GoNext runs either way, so
                    // declining still moves the wizard on.
                    if (this.mainWindow.ShowConfirmDialog(CommonCore.Properties.Resources.sOpravduSmazatArchivy) == EventReturn.Ok)
                    {
                        await this.mainWindow.ExecuteCommandAsync(COMMAND.fill_archiv_null, SUB_COMMAND.Smazat_archiv_profilovy, null);
                    }
                    this.GoNext();
                }
            }
            catch (Exception ex)
            {
                this.isConnected = false;
                this.mainWindow.HandleNackError(ex, true);
            }
        }

        /// <summary>
        /// These two bindings call GoNext only while NextButton is visible and enabled, as a
        /// click on it would.
        /// </summary>
        public void OnNextCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (this.NextButton.Visibility == Visibility.Visible && this.NextButton.IsEnabled)
            {
                this.GoNext();
            }
        }

        public void OnNextShortcutExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (this.NextButton.Visibility == Visibility.Visible && this.NextButton.IsEnabled)
            {
                this.GoNext();
            }
        }

        /// <summary>
        /// Resets every button to the default (Back and Next shown, others hidden), then applies
        /// per-step overrides in order. Later checks win, so the IsLastStep block at the end
        /// overrides any step-specific layout and always leaves Finish as the forward action.
        /// </summary>
        private void UpdateNavigationButtons()
        {
            this.ConnectButton.Visibility = System.Windows.Visibility.Collapsed;
            this.DiagnosticsButton.Visibility = System.Windows.Visibility.Collapsed;
            this.ConfirmButton.Visibility = System.Windows.Visibility.Collapsed;
            this.SendReportButton.Visibility = System.Windows.Visibility.Collapsed;
            this.BackButton.Visibility = System.Windows.Visibility.Visible;
            this.NextButton.Visibility = System.Windows.Visibility.Visible;
            this.FinishButton.Visibility = System.Windows.Visibility.Collapsed;
            this.BackButton.IsEnabled = true;
            if (this.CurrentStep == ViewModes.WIZZARD.Viteje)
            {
                this.BackButton.IsEnabled = false;
                this.BackButton.Visibility = System.Windows.Visibility.Collapsed;
            }
            // On the connection step Connect replaces Next. The step is left by the GoNext inside
            // RunCommandAsync once the read succeeds.
            if (this.CurrentStep == ViewModes.WIZZARD.Pripojeni_k_zarizeni)
            {
                this.ConnectButton.Visibility = System.Windows.Visibility.Visible;
                this.NextButton.Visibility = System.Windows.Visibility.Collapsed;
            }
            if (this.CurrentStep == ViewModes.WIZZARD.OknoVolani)
            {
                this.NextButton.Visibility = System.Windows.Visibility.Collapsed;
                this.FinishButton.Visibility = System.Windows.Visibility.Visible;
            }
            if (this.CurrentStep == ViewModes.WIZZARD.Diagnostika)
            {
                this.NextButton.Visibility = System.Windows.Visibility.Collapsed;
                this.DiagnosticsButton.Visibility = System.Windows.Visibility.Visible;
                this.ConfirmButton.Visibility = System.Windows.Visibility.Visible;
                this.SendReportButton.Visibility = System.Windows.Visibility.Visible;
                this.NextButton.Visibility = System.Windows.Visibility.Collapsed;
                this.ConnectButton.Visibility = System.Windows.Visibility.Collapsed;
            }
            if (this.IsLastStep())
            {
                this.NextButton.Visibility = System.Windows.Visibility.Collapsed;
                this.DiagnosticsButton.Visibility = System.Windows.Visibility.Collapsed;
                this.NextButton.Visibility = System.Windows.Visibility.Collapsed;
                this.ConnectButton.Visibility = System.Windows.Visibility.Collapsed;
                this.FinishButton.Visibility = System.Windows.Visibility.Visible;
            }
        }

        public bool IsLastStep()
        {
            bool flag;
            if (this.CurrentStep == this.LastStep)
            {
                flag = true;
            }
            else
            {
                flag = false;
            }
            return flag;
        }

        private void OnBackClick(object sender, RoutedEventArgs e)
        {
            this.GoBack();
        }

        /// <summary>
        /// MoveIndexForward does not move past the last index, so on the final step this reloads
        /// the same step. GoBack likewise reloads the first step at index 0.
        /// </summary>
        public void GoNext()
        {
            this.MoveIndexForward();
            this.LoadStepAsync(this.steps[this.stepIndex]);
        }

        public void GoBack()
        {
            this.MoveIndexBack();
            this.LoadStepAsync(this.steps[this.stepIndex]);
        }

        private void MoveIndexForward()
        {
            if (this.stepIndex < this.steps.Count - 1)
            {
                this.stepIndex++;
            }
        }

        private void MoveIndexBack()
        {
            if (this.stepIndex > 0)
            {
                this.stepIndex--;
            }
        }

        /// <summary>
        /// Fire-and-forget; RunCommandAsync catches and reports its own exceptions, so the
        /// discarded task does not fault unobserved.
        /// </summary>
        public void OnRunCommandClick(object sender, RoutedEventArgs e)
        {
            Task task = this.RunCommandAsync(sender);
        }

        /// <summary>
        /// Ends the wizard: logs success, removes the tab titled with the Wizard page title, and
        /// closes through ShowSplashAndClose.
        /// </summary>
        public void OnDiagnosticsClick(object sender, RoutedEventArgs e)
        {
            this.mainWindow.ShowLogMessage(CommonCore.Properties.Resources.sWizardUspesne);
            this.mainWindow.RemoveTabByName(this.mainWindow.GetPageTitle(ViewModes.ButtonAction.Wizard));
            this.mainWindow.ShowSplashAndClose();
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Clearing TertiaryDetail means a later connect in another wizard instance will not enable
        /// Next until TertiaryDetail is set again.
        /// </summary>
        private void OnClosed(object sender, EventArgs e)
        {
            this.mainWindow.TertiaryDetail = null;
        }

        /// <summary>
        /// async void, so callers cannot await it, and only the Diagnostika branch catches its own
        /// exceptions. Every step after Pripojeni_k_zarizeni reads mainWindow.MainDetail, which the
        /// read_param path creates. The locals are declared up front and set back to null at the
        /// end.
        /// </summary>
        internal async void LoadStepAsync(ViewModes.WIZZARD step)
        {
            DeviceTimeWindow timeWindow = null;
            SYNCHRCASUDATA syncData = null;
            CITACDATA citac1 = null;
            CITACDATA citac2 = null;
            structReadData readData = default(structReadData);
            MemoryStream registrationStream = null;
            REGISTRACEGPRSDATA registration = null;
            string moduleConfig = null;

            // MainDetail is one shared editor whose Content is hosted by several steps. Its
            // toolbar, main grid and scroller are collapsed on every step change so that no page
            // inherits another page's layout.
            if (this.mainWindow.MainDetail != null)
            {
                this.mainWindow.MainDetail.ToolbarPanel.Visibility = Visibility.Collapsed;
                this.mainWindow.MainDetail.MainGrid50.Visibility = Visibility.Collapsed;
                this.mainWindow.MainDetail.ContentScroller967.Visibility = Visibility.Collapsed;
            }
            this.WelcomeGrid.Visibility = Visibility.Collapsed;
            this.StepHost.Visibility = Visibility.Collapsed;
            this.ContentGrid.Visibility = Visibility.Collapsed;
            this.HintText.Visibility = Visibility.Collapsed;
            this.ArchiveButton.Visibility = Visibility.Collapsed;
            this.ResultsGrid.Visibility = Visibility.Collapsed;
            this.DataScroller.Visibility = Visibility.Collapsed;
            this.CancelButton.Visibility = Visibility.Collapsed;
            this.ModuleHost.Visibility = Visibility.Collapsed;
            this.CurrentStep = step;
            this.StepLabel.Content = string.Empty;
            // Example: stepIndex 2 in a 9-step list gives sKrok + " 3 / 9 ", and the next line
            // appends the page title of the step.
            this.StepLabel.Content = CommonCore.Properties.Resources.sKrok + " " + (this.stepIndex + 1).ToString() + " / " + this.steps.Count.ToString() + " ";
            this.StepLabel.Content = this.StepLabel.Content?.ToString() + this.mainWindow.GetPageTitle(step);
            switch (step)
            {
                case ViewModes.WIZZARD.Viteje:
                    this.WelcomeGrid.Visibility = System.Windows.Visibility.Visible;
                    this.DisableControlsForStep();
                    break;
                case ViewModes.WIZZARD.Pripojeni_k_zarizeni:
                    this.StepHost.Visibility = System.Windows.Visibility.Visible;
                    // A new SettingsWindow is built on each visit. Its first option is checked and
                    // its mode panel is hidden before its Content is hosted here.
                    this.mainWindow.ModePanel = new SettingsWindow(this.mainWindow);
                    this.mainWindow.ModePanel.optionOneRadio.IsChecked = true;
                    this.mainWindow.ModePanel.modePanel.Visibility = Visibility.Collapsed;
                    this.StepHost.Content = this.mainWindow.ModePanel.Content;
                    break;
                case ViewModes.WIZZARD.DateTimeSettings:
                    this.StepHost.Visibility = System.Windows.Visibility.Visible;
                    // Uses DateTimeSource and SecureDeviceInfo, both stored by the ConnectButton
                    // branch of RunCommandAsync.
                    timeWindow = new DeviceTimeWindow(this.mainWindow, this.mainWindow.DateTimeSource, this.mainWindow.SecureDeviceInfo);
                    this.StepHost.Content = timeWindow.Content;
                    break;

                case ViewModes.WIZZARD.DateTimeSourceCheck:
                    this.ContentGrid.Visibility = System.Windows.Visibility.Visible;
                    // Opens the same ActionButton465 page as ParametrySystemu.
                    // UpdateVisibilityForStep then shows different panels because CurrentStep
                    // differs.
                    this.mainWindow.MainDetail.OnSetupItemClick(this.mainWindow.MainDetail.ActionButton465, null);
                    this.ModuleHost.Content = this.mainWindow.MainDetail.Content;
                    this.ModuleHost.Visibility = System.Windows.Visibility.Visible;
                    this.DisableControlsForStep();
                    this.UpdateVisibilityForStep();
                    break;

                case ViewModes.WIZZARD.DateTimeConfirm:
                    this.ContentGrid.Visibility = System.Windows.Visibility.Visible;
                    this.mainWindow.MainDetail.Panel775.Visibility = Visibility.Visible;
                    // Looks up SYNCHRCASU object number 0. When there is none, HideWindowView
                    // leaves only the hint text on the page.
                    syncData = (SYNCHRCASUDATA)this.mainWindow.MainDetail.Tree.FindObjectTypCislo(TYP.SYNCHRCASU, 0);
                    if (syncData != null)
                    {
                        this.mainWindow.MainDetail.LoadSynchronizationTime((SYNCHRCASUDATA)this.mainWindow.MainDetail.Tree.FindObjectTypCislo(TYP.SYNCHRCASU, 0));
                        this.ModuleHost.Content = this.mainWindow.MainDetail.Content;
                        this.ModuleHost.Visibility = System.Windows.Visibility.Visible;
                        this.DisableControlsForStep();
                        this.UpdateVisibilityForStep();
                    }
                    else
                    {
                        this.HideWindowView();
                    }
                    break;

                case ViewModes.WIZZARD.ParametrySystemu:
                    this.ContentGrid.Visibility = System.Windows.Visibility.Visible;
                    this.mainWindow.MainDetail.OnSetupItemClick(this.mainWindow.MainDetail.ActionButton465, null);
                    this.ModuleHost.Content = this.mainWindow.MainDetail.Content;
                    this.ModuleHost.Visibility = System.Windows.Visibility.Visible;
                    this.DisableControlsForStep();
                    this.UpdateVisibilityForStep();
                    break;

                case ViewModes.WIZZARD.ParametryPlynomeru:
                    this.mainWindow.MainDetail.ArchivePanel.Visibility = Visibility.Collapsed;
                    this.ContentGrid.Visibility = System.Windows.Visibility.Visible;
                    // Danish and KVARZ builds show the channel tab shifted left by 210 instead of
                    // the gas-meter setup page (ActionButton54).
                    if (CultureHelper.JeDanstina || this.mainWindow.OemVersion == OEM_Version.KVARZ)
                    {
                        this.mainWindow.MainDetail.OnSubMenuClick(this.mainWindow.MainDetail.ChannelTabOne, null);
                        this.mainWindow.MainDetail.ContentScroller87.Margin = new Thickness(-210, 0, 0, 0);
                        this.mainWindow.MainDetail.ChannelPanel.Visibility = Visibility.Visible;
                        this.mainWindow.MainDetail.MainGrid50.Visibility = System.Windows.Visibility.Visible;
                        this.mainWindow.MainDetail.LayoutGrid52.Visibility = System.Windows.Visibility.Collapsed;
                        this.mainWindow.MainDetail.Panel80.Visibility = System.Windows.Visibility.Collapsed;
                        this.mainWindow.MainDetail.ToolbarPanel.Visibility = Visibility.Collapsed;
                        this.mainWindow.MainDetail.ContentScroller967.Visibility = Visibility.Collapsed;
                        this.mainWindow.MainDetail.ActionButton95.Visibility = Visibility.Collapsed;
                        this.mainWindow.MainDetail.ActionButton96.Visibility = Visibility.Collapsed;
                        this.mainWindow.MainDetail.SetDetailState(true, Visibility.Collapsed, string.Empty);
                        if (CultureHelper.JeDanstina)
                        {
                            // The loop does not stop at the first match, so the last list item
                            // whose Mark contains "200032-02" ends up selected.
                            for (int k = 0; k < this.mainWindow.MainDetail.ChannelList.Items.Count; k++)
                            {
                                if (((ListItemModel)this.mainWindow.MainDetail.ChannelList.Items[k]).Mark.Contains("200032-02"))
                                {
                                    this.mainWindow.MainDetail.ChannelList.SelectedIndex = k;
                                }
                            }
                        }
                    }
                    else
                    {
                        this.mainWindow.MainDetail.OnSetupItemClick(this.mainWindow.MainDetail.ActionButton54, null);
                        this.UpdateVisibilityForStep();
                    }
                    this.ModuleHost.Content = this.mainWindow.MainDetail.Content;
                    this.ModuleHost.Visibility = System.Windows.Visibility.Visible;
                    break;

                case ViewModes.WIZZARD.Kompresibilita:
                    this.ContentGrid.Visibility = System.Windows.Visibility.Visible;
                    // Unlike most steps, this one skips DisableControlsForStep, so no controls are
                    // disabled on this page.
                    this.mainWindow.MainDetail.OnSetupItemClick(this.mainWindow.MainDetail.ActionButton58, null);
                    this.ModuleHost.Content = this.mainWindow.MainDetail.Content;
                    this.ModuleHost.Visibility = System.Windows.Visibility.Visible;
                    this.UpdateVisibilityForStep();
                    break;

                case ViewModes.WIZZARD.ConversFactor:
                    this.ContentGrid.Visibility = System.Windows.Visibility.Visible;
                    this.mainWindow.MainDetail.OnSetupItemClick(this.mainWindow.MainDetail.ActionButton66, null);
                    this.ModuleHost.Content = this.mainWindow.MainDetail.Content;
                    this.ModuleHost.Visibility = System.Windows.Visibility.Visible;
                    this.DisableControlsForStep();
                    break;

                case ViewModes.WIZZARD.Komunikace:
                    this.ContentGrid.Visibility = System.Windows.Visibility.Visible;
                    this.mainWindow.MainDetail.ChannelPanel.Visibility = Visibility.Collapsed;
                    this.mainWindow.MainDetail.ScrollArea.Visibility = Visibility.Collapsed;
                    this.mainWindow.MainDetail.LayoutGrid52.Visibility = Visibility.Collapsed;
                    this.mainWindow.MainDetail.MainGrid50.Visibility = System.Windows.Visibility.Visible;
                    this.mainWindow.MainDetail.ArchivePanel.Visibility = Visibility.Visible;
                    this.mainWindow.MainDetail.Panel591.Visibility = System.Windows.Visibility.Visible;
                    this.mainWindow.MainDetail.Panel592.IsEnabled = false;
                    this.mainWindow.MainDetail.Panel594.IsEnabled = false;
                    this.mainWindow.MainDetail.Panel596.IsEnabled = false;
                    // Panels 592, 594 and 596 are disabled before the comm-port page opens through
                    // FilterToggle102. ResetWindowView then commits any schedule window that is
                    // still held from an earlier visit.
                    this.mainWindow.MainDetail.OnCommPortClick(this.mainWindow.MainDetail.FilterToggle102, null);
                    this.ModuleHost.Content = this.mainWindow.MainDetail.Content;
                    this.ModuleHost.Visibility = System.Windows.Visibility.Visible;
                    this.ResetWindowView();
                    break;
                case ViewModes.WIZZARD.OknoServis:
                    // Committing first keeps the edits of the previous schedule page, for example
                    // when moving from OknoServis to OknoVolani, before ShowScheduleWindow
                    // replaces scheduleWindow.
                    this.ResetWindowView();
                    this.ContentGrid.Visibility = System.Windows.Visibility.Visible;
                    this.ShowScheduleWindow(TYPOKNA.SERVIS);
                    break;
                case ViewModes.WIZZARD.OknoVolani:
                    this.ResetWindowView();
                    this.ContentGrid.Visibility = System.Windows.Visibility.Visible;
                    this.ShowScheduleWindow(TYPOKNA.VOLANI_RUCNI);
                    break;

                case ViewModes.WIZZARD.UlozitObjemy:
                    // Rebuilt on each visit from ActualData. A counter appears only when
                    // Bit_Zobrazovat is set and TypeEditActualValue reports a positive result for
                    // NORMALI.
                    this.ChannelComboBox.Items.Clear();
                    citac1 = null;
                    citac2 = null;
                    this.ResultsGrid.Visibility = System.Windows.Visibility.Collapsed;
                    if (this.mainWindow.MainDetail.Filter.Counter1 != null)
                    {
                        citac1 = this.mainWindow.MainDetail.Filter.Counter1;
                    }
                    if (this.mainWindow.MainDetail.Filter.Counter2 != null)
                    {
                        citac2 = this.mainWindow.MainDetail.Filter.Counter2;
                    }
                    for (int i = 0; i < this.ActualData.Nodes.Count; i++)
                    {
                        if ((this.ActualData.Nodes[i].Velicina is CITACDATA))
                        {
                            ActualNodeStructure node = this.ActualData.Nodes[i];
                            CITACDATA citac = (CITACDATA)node.Velicina;
                            if (citac.Bit_Zobrazovat && ActualValueSetup.TypeEditActualValue(node, ActualValueSetup.TYPEVALUE.NORMALI) > 0)
                            {
                                string mark = string.Empty;
                                // Labels match by Cislo against Filter.Counter1 and Counter2. If a
                                // counter matches both, the second-channel label overwrites the
                                // first.
                                if (citac1 != null && citac1.Cislo == citac.Cislo)
                                {
                                    mark = "(" + NResources.sPrvniKanal + ")";
                                }
                                if (citac2 != null && citac2.Cislo == citac.Cislo)
                                {
                                    mark = "(" + NResources.sDruhyKanal + ")";
                                }
                                System.Windows.Controls.ComboBoxItem cbi1 = new System.Windows.Controls.ComboBoxItem();
                                cbi1.Content = CommonCore.CommonParam.dejNazevOznaceni(citac) + " " + mark;
                                cbi1.Tag = node;
                                this.ChannelComboBox.Items.Add(cbi1);
                                mark = null;
                                cbi1 = null;
                            }
                            node = null;
                            citac = null;
                        }
                    }
                    // With no editable counter the page falls back to the hint text and the
                    // results grid stays hidden.
                    if (this.ChannelComboBox.Items.Count == 0)
                    {
                        this.ContentGrid.Visibility = System.Windows.Visibility.Visible;
                        this.HideWindowView();
                    }
                    else
                    {
                        // Defaults to the first item. When CultureHelper.JeDanstina is true, the
                        // last item whose text contains "200032-02" is chosen instead.
                        this.ChannelComboBox.SelectedIndex = 0;
                        if (CultureHelper.JeDanstina)
                        {
                            for (int i = 0; i < this.ChannelComboBox.Items.Count; i++)
                            {
                                if (((System.Windows.Controls.ComboBoxItem)this.ChannelComboBox.Items[i]).Content.ToString().Contains("200032-02"))
                                {
                                    this.ChannelComboBox.SelectedIndex = i;
                                }
                            }
                        }
                        this.ShowNodeValue((ActualNodeStructure)((System.Windows.Controls.ComboBoxItem)this.ChannelComboBox.SelectedItem).Tag);
                        this.ResultsGrid.Visibility = System.Windows.Visibility.Visible;
                    }
                    break;

                case ViewModes.WIZZARD.NulovaniArchivu:
                    this.ArchiveButton.Visibility = System.Windows.Visibility.Visible;
                    break;

                case ViewModes.WIZZARD.Diagnostika:
                    // The read is awaited inside the switch, so UpdateNavigationButtons runs, and
                    // the Diagnostika buttons appear, only after the read finishes or fails.
                    this.mainWindow.IsReadOnly = true;
                    this.ReportTextBox.Text = string.Empty;
                    this.ModelTextBox.Text = string.Empty;
                    this.InformationTextBox.Text = string.Empty;
                    // A failed read is reported as the wizard's commands report theirs; this
                    // method is async void, so nothing above it would catch it.
                    try
                    {
                    readData = await this.mainWindow.ExecuteCommandAsync(COMMAND.read_param, SUB_COMMAND.UNKNOW, null);
                    readData = this.mainWindow.ReadDeviceData(readData, COMMAND.BLUETOOTH_READ_WIFI_STATIONMODUL, SUB_COMMAND.UNKNOW, null);
                    readData = this.mainWindow.ReadDeviceData(readData, COMMAND.BLUETOOTH_READ_GPRS_REGISTRACE, SUB_COMMAND.UNKNOW, null);
                    registrationStream = readData.souborDT.Get(PacketGroup.GPRS_MODUL_REGISTRR);
                    // Registration data is parsed from the GPRS_MODUL_REGISTRR packet group at
                    // offset 0 and rendered by BuildGprsReport.
                    registration = new REGISTRACEGPRSDATA(registrationStream, 0u);
                    this.ReportTextBox.Text = this.mainWindow.BuildGprsReport(registration);
                    readData.souborDT.Parse(DT_Type.reset);
                    moduleConfig = readData.souborDT.treeStructure.ZarizeniHW.KonfiguraceModulu.ToString(((OBJEKTDATA)readData.souborDT.treeStructure.SystemData).Typ);
                    // TrimStart with an empty character array trims leading white space.
                    this.ModelTextBox.Text = moduleConfig.TrimStart(new char[0]);
                    this.ActualData = ActualStructure.CreateActualStructureFromContentDT(readData.souborDT, false);
                    this.InformationTextBox.Text = this.mainWindow.BuildStatusText(this.ActualData.ActualInformation);
                    this.DataScroller.Visibility = System.Windows.Visibility.Visible;
                    }
                    catch (Exception ex)
                    {
                        this.mainWindow.HandleNackError(ex, true);
                    }
                    break;
            }
            timeWindow = null;
            syncData = null;
            citac1 = null;
            citac2 = null;
            readData = default(structReadData);
            registrationStream = null;
            registration = null;
            moduleConfig = null;
            this.UpdateNavigationButtons();
        }

        /// <summary>
        /// No-op when no schedule page has been shown, or when the last ShowScheduleWindow found no
        /// matching window.
        /// </summary>
        internal void ResetWindowView()
        {
            if (this.scheduleWindow != null)
            {
                this.scheduleWindow.CommitRows();
            }
        }

        /// <summary>
        /// Connects first. Only if that left isConnected true does it run read_param, which fills
        /// MainDetail and ActualData and can advance the wizard.
        /// </summary>
        public async void OnConnectClick(object sender, RoutedEventArgs e)
        {
            await this.RunCommandAsync(sender);
            if (this.isConnected)
            {
                await this.RunCommandAsync(COMMAND.read_param);
            }
        }

        private void ShowScheduleWindow(TYPOKNA windowType)
        {
            ScheduleWindow schedule;
            OKNODATA windowData = null;
            this.scheduleWindow = null;
            TreeStructure tree = this.mainWindow.CurrentStructure;
            // Takes the first OKNO object in CurrentStructure whose TypOkna matches. If none
            // matches, the hint is shown and scheduleWindow stays null.
            foreach (OKNODATA item in tree.ListOfVeliciny(o => ((OBJEKTDATA)o).Typ.In(new TYP[] { TYP.OKNO })))
            {
                if (item.TypOkna == windowType)
                {
                    windowData = item;
                    break;
                }
            }
            if (windowData != null)
            {
                // Embedded mode hides the window's own OK button; its rows are saved by
                // ResetWindowView instead.
                schedule = new ScheduleWindow(this.mainWindow, ref windowData);
                schedule.isEmbedded = true;
                schedule.HideOkButtonIfEmbedded();
                this.ModuleHost.Content = schedule.Content;
                this.ModuleHost.Visibility = Visibility.Visible;
                this.scheduleWindow = schedule;
            }
            else
            {
                this.HideWindowView();
            }
        }

        /// <summary>
        /// Also collapses MainDetail's ScrollArea, so it needs MainDetail to exist.
        /// </summary>
        internal void HideWindowView()
        {
            this.ModuleHost.Content = null;
            this.mainWindow.MainDetail.ScrollArea.Visibility = Visibility.Collapsed;
            this.HintText.Visibility = Visibility.Visible;
        }

        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
        }

        private void OnValueTextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Validates only while the box has focus, so the text set by ShowNodeValue does
                // not trigger a parse. ParseField is called for its effect on the box, and its
                // flag is discarded.
                if (((TextBox)sender).IsFocused)
                {
                    _ = this.mainWindow.ParseField((TextBox)sender, ViewModes.FieldKind.Delitko).HasError;
                }
            }
            catch (Exception ex)
            {
                this.mainWindow.ShowErrorMessage(ex.ToString());
            }
        }

        /// <summary>
        /// Acts only when CultureHelper.JeDanstina is true, on ParametrySystemu and ConversFactor.
        /// It sets controls on the shared MainDetail; nothing here re-enables them.
        /// </summary>
        public void DisableControlsForStep()
        {
            if (CultureHelper.JeDanstina)
            {
                if (this.CurrentStep == ViewModes.WIZZARD.ParametrySystemu)
                {
                    this.mainWindow.MainDetail.Panel484.IsEnabled = false;
                    this.mainWindow.MainDetail.ChoiceBox512.IsEnabled = false;
                    this.mainWindow.MainDetail.OptionCheck515.IsEnabled = false;
                    this.mainWindow.MainDetail.ChoiceBox487.IsEnabled = false;
                    this.mainWindow.MainDetail.Address1Box.IsEnabled = false;
                    this.mainWindow.MainDetail.Address2Box.IsEnabled = false;
                    this.mainWindow.MainDetail.Panel495.IsEnabled = false;
                    this.mainWindow.MainDetail.Panel517.IsEnabled = false;
                    this.mainWindow.MainDetail.ChoiceBox508.IsEnabled = false;
                    this.mainWindow.MainDetail.CodeBox4.IsEnabled = false;
                    this.mainWindow.MainDetail.ChoiceBox511.IsEnabled = false;
                    this.mainWindow.MainDetail.Panel539.IsEnabled = false;
                    this.mainWindow.MainDetail.Panel531.IsEnabled = false;
                    this.mainWindow.MainDetail.Panel533.IsEnabled = false;
                    this.mainWindow.MainDetail.Panel535.IsEnabled = false;
                    this.mainWindow.MainDetail.Panel537.IsEnabled = false;
                    this.mainWindow.MainDetail.Panel539.IsEnabled = false;
                    this.mainWindow.MainDetail.Panel542.IsEnabled = false;
                    this.mainWindow.MainDetail.Panel545.IsEnabled = false;
                    this.mainWindow.MainDetail.Panel548.IsEnabled = false;
                }
                if (this.CurrentStep == ViewModes.WIZZARD.ConversFactor)
                {
                    this.mainWindow.MainDetail.Panel200.IsEnabled = false;
                    this.mainWindow.MainDetail.Panel203.IsEnabled = false;
                    this.mainWindow.MainDetail.Panel242.IsEnabled = false;
                    this.mainWindow.MainDetail.ChoiceBox420.IsEnabled = false;
                    this.mainWindow.MainDetail.PressureReplacementBox.IsEnabled = false;
                    this.mainWindow.MainDetail.ChoiceBox424.IsEnabled = false;
                    this.mainWindow.MainDetail.TempReplacementBox.IsEnabled = false;
                    this.mainWindow.MainDetail.ChoiceBox427.IsEnabled = false;
                    this.mainWindow.MainDetail.CompressReplacementBox.IsEnabled = false;
                    // When ChoiceBox420 is at index 0, the pressure replacement box is enabled
                    // again after the blanket disable above.
                    if (this.mainWindow.MainDetail.ChoiceBox420.SelectedIndex == 0)
                    {
                        this.mainWindow.MainDetail.PressureReplacementBox.IsEnabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Acts only when DateTimeSource2 is DeviceKind.Basic. Like DisableControlsForStep it
        /// changes the shared MainDetail panels, and nothing here undoes the changes.
        /// </summary>
        public void UpdateVisibilityForStep()
        {
            if (this.mainWindow.DateTimeSource2 == ViewModes.DeviceKind.Basic)
            {
                if (this.CurrentStep == ViewModes.WIZZARD.DateTimeSourceCheck)
                {
                    this.mainWindow.MainDetail.Panel464.Visibility = Visibility.Collapsed;
                    this.mainWindow.MainDetail.Panel516.Visibility = Visibility.Collapsed;
                    this.mainWindow.MainDetail.Panel506.Visibility = Visibility.Visible;
                }
                if (this.CurrentStep == ViewModes.WIZZARD.DateTimeConfirm)
                {
                    this.mainWindow.MainDetail.Panel464.Visibility = Visibility.Collapsed;
                    this.mainWindow.MainDetail.Panel516.Visibility = Visibility.Collapsed;
                    this.mainWindow.MainDetail.Panel506.Visibility = Visibility.Collapsed;
                }
                if (this.CurrentStep == ViewModes.WIZZARD.ParametrySystemu)
                {
                    this.mainWindow.MainDetail.Panel464.Visibility = Visibility.Visible;
                    this.mainWindow.MainDetail.Panel516.Visibility = Visibility.Visible;
                    this.mainWindow.MainDetail.Panel486.Visibility = Visibility.Collapsed;
                    this.mainWindow.MainDetail.Panel488.Visibility = Visibility.Collapsed;
                    this.mainWindow.MainDetail.Panel490.Visibility = Visibility.Collapsed;
                    this.mainWindow.MainDetail.Panel493.Visibility = Visibility.Collapsed;
                    this.mainWindow.MainDetail.Panel531.Visibility = Visibility.Collapsed;
                    this.mainWindow.MainDetail.Panel533.Visibility = Visibility.Collapsed;
                    this.mainWindow.MainDetail.Panel535.Visibility = Visibility.Collapsed;
                    this.mainWindow.MainDetail.Panel537.Visibility = Visibility.Collapsed;
                    this.mainWindow.MainDetail.Panel539.Visibility = Visibility.Collapsed;
                    this.mainWindow.MainDetail.Panel545.Visibility = Visibility.Collapsed;
                    this.mainWindow.MainDetail.Panel548.Visibility = Visibility.Collapsed;
                    this.mainWindow.MainDetail.InfoText551.Visibility = Visibility.Collapsed;
                }
                if (this.CurrentStep == ViewModes.WIZZARD.ParametryPlynomeru)
                {
                    this.mainWindow.MainDetail.ConvertPanel.Visibility = Visibility.Collapsed;
                    this.mainWindow.MainDetail.Panel915.Visibility = Visibility.Collapsed;
                    this.mainWindow.MainDetail.ModePanel3.Visibility = Visibility.Collapsed;
                    this.mainWindow.MainDetail.ExtraButtonsPanel.Visibility = Visibility.Collapsed;
                }
                if (this.CurrentStep == ViewModes.WIZZARD.Kompresibilita)
                {
                    this.mainWindow.MainDetail.ExtraPanel.Visibility = Visibility.Collapsed;
                    this.mainWindow.MainDetail.NotePanel.Visibility = Visibility.Collapsed;
                }
            }
        }

        private void OnChannelSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Guards against a null SelectedItem, which occurs while UlozitObjemy clears and
            // refills the combo.
            if (this.ChannelComboBox.SelectedItem != null)
            {
                this.ShowNodeValue((ActualNodeStructure)((ComboBoxItem)this.ChannelComboBox.SelectedItem).Tag);
            }
        }

        private void OnChannelPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Any key other than Escape opens the drop-down.
            if (e.Key != Key.Escape)
            {
                ((ComboBox)sender).IsDropDownOpen = true;
            }
        }

        private void OnFilterClick(object sender, RoutedEventArgs e)
        {
            FeatureWizard featureWizard = new FeatureWizard(this.mainWindow);
            // The wizard is rebuilt only when the dialog returns true; LoadSteps then restarts at
            // the first step with the new selection.
            if (featureWizard.ShowDialog() == true)
            {
                this.LoadSteps();
            }
        }

        private void OnNextClick(object sender, RoutedEventArgs e)
        {
            this.GoNext();
        }

        /// <summary>
        /// The node must hold a CITACDATA, or the cast throws; the combo built in UlozitObjemy only
        /// holds such nodes. Editing is turned back off for counters whose TypEncoderu is ENKODER.
        /// </summary>
        internal void ShowNodeValue(ActualNodeStructure node)
        {
            this.EditPanel.IsEnabled = true;
            CITACDATA citac = (CITACDATA)node.Velicina;
            this.SerialNumberText.Text = CommonCore.Properties.Resources.sVyrobniC + ResourceStrings.jj(-103267702) + citac.VyrobniCisloPlynomeru;
            this.ValueTextBox.Text = node.Value.ToString();
            this.UnitsLabel.Content = ((VELICINAJEDNDESETINYDATA)citac).Jednotky;
            if (citac.TypEncoderu == TYPENKODERU.ENKODER)
            {
                this.EditPanel.IsEnabled = false;
            }
        }

        private void OnExportClick(object sender, RoutedEventArgs e)
        {
            // Writes TreeData to a parameter file named from DataFolder, BuildFileName and the
            // long date, plus a suffix from ResourceStrings.jj. TreeData is only filled after the
            // FinishButton write.
            if (sender == (object)this.ConfirmButton)
            {
                string fileName = this.mainWindow.DataFolder + this.mainWindow.BuildFileName(TYPE_NAME_DT.MENICI_TABULKA, this.TreeData) + this.mainWindow.FormatDateLong(DateTime.Now) + ResourceStrings.jj(-103241695);
                FilePar.WriteParamToFilePar(this.TreeData, fileName);
                this.mainWindow.NotifyExportResult(fileName, CommonCore.Properties.Resources.sPrikazProveden);
            }
            if (sender == (object)this.SendReportButton)
            {
                // Requests the PDF report with a default request, whose Kind is the default
                // ReadDialogKind, for TreeData.
                ViewModes.PdfReportRequest request = default(ViewModes.PdfReportRequest);
                request.Kind = default(ViewModes.ReadDialogKind);
                this.mainWindow.ExportPdfReport(null, request, string.Empty, this.TreeData);
            }
        }

        /// <summary>
        /// Example: for [Viteje, A, B, UlozitObjemy, C] the index is 3 and the loop first checks i
        /// = 2, returning B. Lists built from Enum.GetValues hold only defined values, so for them
        /// the result is the entry just before UlozitObjemy. Throws when UlozitObjemy is missing or
        /// is the first entry.
        /// </summary>
        public static ViewModes.WIZZARD FindPreviousStep(List<ViewModes.WIZZARD> stepList)
        {
            if (!stepList.Contains(ViewModes.WIZZARD.UlozitObjemy))
            {
                throw new InvalidOperationException(ResourceStrings.jj(-103241720));
            }
            int index = stepList.IndexOf(ViewModes.WIZZARD.UlozitObjemy);
            for (int i = index - 1; i >= 0; i--)
            {
                if (Enum.IsDefined(typeof(ViewModes.WIZZARD), stepList[i]))
                {
                    return stepList[i];
                }
            }
            throw new InvalidOperationException(ResourceStrings.jj(-103241608));
        }
    }
}
