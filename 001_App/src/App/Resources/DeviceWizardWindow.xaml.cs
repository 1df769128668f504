/*
 * Runs a step-by-step device setup wizard inside a window that belongs to the main window.
 * InitializeScreens builds an ordered list of screens from the WIZZARD enum and drops some of them
 * depending on IsTargetDevice, the device version and the selection dialog. GoToNextScreen and
 * GoToPreviousScreen move an index through that list. LoadScreen then rebuilds the visible panel
 * for the new screen, and UpdateNavigationButtons decides which buttons appear. Device commands
 * started by buttons go through RunCommandAsync, which calls mainWindow.ExecuteOperationAsync and,
 * in several branches, moves the wizard forward. State shared between screens lives in
 * CurrentParameters, CurrentTree and mainWindow's DetailView and tree structure, and many screens
 * reuse the DetailView that a full read replaced.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Drivers.ElgasII.ReadData;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Core.Logs;

namespace App.Resources
{
    public sealed partial class DeviceWizardWindow : Window
    {
        /// <summary>
        /// These command codes are passed to ExecuteOperationAsync. ReadAllCommand is also passed
        /// as a boxed trigger to RunCommandAsync, where it is matched by type and value, not by
        /// reference.
        /// </summary>
        private const COMMAND ReadAllCommand = (COMMAND)5;
        private const COMMAND WriteAllCommand = (COMMAND)8;
        private const COMMAND ReadTimestampCommand = (COMMAND)9;
        private const COMMAND SaveVolumeCommand = (COMMAND)11;
        private const COMMAND ResetArchiveCommand = (COMMAND)13;
        private const COMMAND GprsRegistrationCommand = (COMMAND)35;
        private const COMMAND ModuleInfoCommand = (COMMAND)70;
        /// <summary>
        /// The sub-command values are paired with the timestamp read and the archive reset commands
        /// in RunCommandAsync.
        /// </summary>
        private const SUB_COMMAND TimestampSubCommand = (SUB_COMMAND)524288;
        private const SUB_COMMAND ResetArchiveSubCommand = (SUB_COMMAND)5112;
        /// <summary>
        /// ShowRulesWindow uses WindowObjectType to pick window objects out of the tree.
        /// StationNameType is passed to BuildStationName when a saved file is named.
        /// </summary>
        private const TYP WindowObjectType = (TYP)48;
        private const TYPE_NAME_DT StationNameType = (TYPE_NAME_DT)3;

        /// <summary>
        /// The owning window is set once in the constructor, and nearly every step here reads or
        /// changes its state.
        /// </summary>
        private MainWindow mainWindow;
        public ConfigTables.ButtonId ScreenMode;
        /// <summary>
        /// LoadScreen sets this before its switch. UpdateNavigationButtons,
        /// IsCallOrConversionScreen, DisableUnavailableControls and ApplyVisibilityForScreen all
        /// branch on it, so they see the new screen only if they run after that assignment.
        /// </summary>
        public ConfigTables.WIZZARD CurrentScreen;
        /// <summary>
        /// Holds the rules window last shown by ShowRulesWindow, or null if no matching window
        /// object was found. ClosePopup calls TryBuildRules on it when it is set.
        /// </summary>
        private RulesWindow rulesWindow;
        /// <summary>
        /// The Connect branch sets this to true only when mainWindow.ActiveView is non-null. Any
        /// exception in RunCommandAsync clears it. OnConnectClicked reads it to decide whether to
        /// follow up with a full read.
        /// </summary>
        private bool connectionEstablished;
        /// <summary>
        /// Rebuilt from the read content by ReadDeviceDataAsync and by the Diagnostika screen. The
        /// UlozitObjemy screen lists its counter nodes, and the Apply branch writes the new text
        /// back into the matching node.
        /// </summary>
        public ActualStructure CurrentParameters;
        /// <summary>
        /// Only the Close branch of RunCommandAsync sets this, after it writes to the device and
        /// reads back. OnSaveClicked saves and exports it.
        /// </summary>
        public TreeStructure CurrentTree;
        /// <summary>
        /// allScreens holds every enum value. screens is the filtered order the wizard walks.
        /// screenIndex is the position in screens, and the Move methods keep it between 0 and Count
        /// - 1.
        /// </summary>
        private ConfigTables.WIZZARD[] allScreens;
        private List<ConfigTables.WIZZARD> screens;
        private int screenIndex = 0;

        /// <summary>
        /// InitializeScreens runs last because it dereferences mainWindow, reads its DeviceVersion
        /// and loads the first screen. mainWindow must be assigned before that call.
        /// </summary>
        public DeviceWizardWindow(MainWindow owner)
        {
            InitializeComponent();
            mainWindow = owner;
            mainWindow.ConfigureWindow(this);
            mainWindow.LinkState = ConfigTables.ConnectionState.Manual;
            ScreenMode = ConfigTables.ButtonId.Wizard;

            InitializeScreens();
        }

        internal void InitializeScreens()
        {
            // The filter button is hidden by default and shown only when jeTovarniKlic is set.
            ScreenFilterButton.Visibility = Visibility.Collapsed;
            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
            {
                ScreenFilterButton.Visibility = Visibility.Visible;
            }

            // Setting the index back to zero means a rebuild, for example after the filter dialog,
            // always starts again from the first position.
            screenIndex = 0;
            // Enum.GetValues returns the values sorted by their numeric value, so the wizard's
            // order follows the enum's numbers rather than the order the values are declared in.
            allScreens = (ConfigTables.WIZZARD[])Enum.GetValues(typeof(ConfigTables.WIZZARD));
            screens = new List<ConfigTables.WIZZARD>(allScreens);

            // List.Remove removes only the first matching item and simply returns false when the
            // item is not there, so removing a screen that is already gone does no harm.
            if (IsTargetDevice())
            {
                screens.Remove(ConfigTables.WIZZARD.Kompresibilita);
                screens.Remove(ConfigTables.WIZZARD.Komunikace);
                screens.Remove(ConfigTables.WIZZARD.OknoServis);
                screens.Remove(ConfigTables.WIZZARD.OknoVolani);

                screens = new List<ConfigTables.WIZZARD>(screens.ToArray());
            }

            // Devices other than PA17x lose the second and third date/time screens.
            if (mainWindow.DeviceVersion != OEM_Version.PA17x)
            {
                screens.Remove(ConfigTables.WIZZARD.DatumCas_2);
                screens.Remove(ConfigTables.WIZZARD.DatumCas_3);

                screens = new List<ConfigTables.WIZZARD>(screens.ToArray());
            }

            // The screens returned by the dialog are removed only for devices other than PA17x, so
            // on PA17x this selection leaves the list unchanged.
            SelectionDialog selection = new SelectionDialog(mainWindow);
            ConfigTables.WIZZARD[] excluded = selection.GetSelectedWizards();

            if (mainWindow.DeviceVersion != OEM_Version.PA17x)
            {
                foreach (ConfigTables.WIZZARD item in excluded)
                {
                    screens.Remove(item);
                }
                screens = new List<ConfigTables.WIZZARD>(screens.ToArray());
            }
            // Viteje is loaded by name, not through screens[screenIndex]. Because screenIndex was
            // reset to 0, its title counter reads step 1 of screens.Count.
            LoadScreen(ConfigTables.WIZZARD.Viteje);
            // The Start button tooltip is the upper-cased localized heading followed by six
            // localized texts, with looked-up separator text between them.
            StartButton.ToolTip = mainWindow.CreateMessagePanel(global::App.Resources.Resources.GetLocalizedText003().ToUpper() +
                ResourceLookup.jl(1752815692) + AppResources.Text33 +
                ResourceLookup.jl(1752816639) + AppResources.Text34 +
                ResourceLookup.jl(1752816639) + AppResources.Text35 +
                ResourceLookup.jl(1752816639) + AppResources.Text37 +
                ResourceLookup.jl(1752816639) + AppResources.Text36 +
                ResourceLookup.jl(1752816639) + AppResources.Text322);

            // Gives Next the keyboard focus on the first screen.
            NextButton.Focus();
        }

        /// <summary>
        /// The trigger is either the button that was clicked or the boxed ReadAllCommand from
        /// OnConnectClicked. The branches are separate ifs, but the buttons are distinct objects
        /// and a COMMAND is never a button, so one trigger reaches at most one branch. Any
        /// exception clears connectionEstablished and is passed to HandleCommunicationError, which
        /// is why callers may discard the returned task.
        /// </summary>
        private async Task RunCommandAsync(object trigger)
        {
            try
            {
                // The type test is needed because the trigger is usually a button. Only after it
                // passes is the unboxed value compared.
                if (trigger is COMMAND && (COMMAND)trigger == ReadAllCommand)
                {
                    // Module flags are applied to the existing DetailView before the read. The
                    // read then replaces DetailView with a new DetailPage built from the read
                    // content.
                    await mainWindow.ProcessAsync(true, null);
                    mainWindow.ApplyModuleFlags(mainWindow.DetailView, mainWindow.Layout.Entries);
                    structReadData readData = await ReadDeviceDataAsync();
                    mainWindow.DetailView = new DetailPage(mainWindow, readData.souborDT);
                    // The results are saved and the wizard advances only when Umi_ELCOR3 is set.
                    // Otherwise the wizard stays on the current screen and Next keeps its previous
                    // state.
                    if (mainWindow.DetailView.has.SystemData.Umi_ELCOR3)
                    {
                        mainWindow.ApplyModuleFlags(mainWindow.DetailView, mainWindow.Layout.Entries);
                        SqliteStore factory = new SqliteStore();
                        // The named table is dropped before the current tree structure is saved
                        // into the same settings file.
                        factory.DropTable(mainWindow.ConfigFile.SettingsFile, ResourceLookup.jl(1752815996));
                        factory.SaveDeviceParameters(mainWindow.ConfigFile.SettingsFile, mainWindow.CurrentTreeStructure);
                        NextButton.IsEnabled = true;
                        // The file name joins, with no separators added here, the active version,
                        // the station name taken from the read tree, the current timestamp and a
                        // fixed looked-up ending.
                        string fileName = string.Concat(mainWindow.ActiveVersion,
                            mainWindow.BuildStationName(StationNameType, readData.souborDT.treeStructure),
                            mainWindow.FormatTimestamp(DateTime.Now),
                            ResourceLookup.jl(1752755068));
                        FilePar.WriteParamToFilePar(readData.souborDT.treeStructure, fileName);
                        // The status message shows the name of the file that was just written.
                        mainWindow.ShowStatusMessage(string.Concat(Strings.FetchLabel193(), ResourceLookup.jl(1752817403), fileName));
                        GoToNextScreen();
                    }
                }

                // ClosePopup runs first so that an open rules window builds its rules before
                // DetailView.itc runs with the current tree and the tree is written to the device.
                if (trigger == CloseButton)
                {
                    ClosePopup();
                    mainWindow.DetailView.itc(mainWindow.CurrentTreeStructure);

                    object[] parameters = new object[1];
                    parameters[0] = mainWindow.CurrentTreeStructure;

                    // The tree structure is the only parameter of the write. A fresh read
                    // afterwards lets CurrentTree hold what the device reports after the write,
                    // and that is what OnSaveClicked later saves.
                    await mainWindow.ExecuteOperationAsync(WriteAllCommand, SUB_COMMAND.Adresa, parameters);
                    mainWindow.DetailView.hbo = false;
                    structReadData readData = await ReadDeviceDataAsync();
                    CurrentTree = readData.souborDT.treeStructure;
                    GoToNextScreen();
                }

                if (trigger == ConnectButton)
                {
                    // The response object is cast to ElgasIIReadTimestamp6CResponse. A response of
                    // any other type throws InvalidCastException, which the catch below reports.
                    // The time and security info kept on mainWindow are later shown by the
                    // DatumCas_1 screen.
                    structReadData timestamp = await mainWindow.ExecuteOperationAsync(ReadTimestampCommand, TimestampSubCommand, null);
                    mainWindow.dateTimeFabric = ((ElgasIIReadTimestamp6CResponse)timestamp.dataObject).Time;
                    mainWindow.securedDeviceInfo = ((ElgasIIReadTimestamp6CResponse)timestamp.dataObject).InformaceZabezpeceniPristroj;
                    // Next stays hidden on the connection screen, so this only matters elsewhere.
                    // What moves the wizard on is the follow-up full read that OnConnectClicked
                    // starts when connectionEstablished is true.
                    if (mainWindow.ActiveView != null)
                    {
                        NextButton.IsEnabled = true;
                        connectionEstablished = true;
                    }
                }

                if (trigger == ApplyButton && ObjectComboBox.SelectedItem != null && !mainWindow.ValidateInput(ValueTextBox, ConfigTables.ColumnType.Neg_Double).isSuccess)
                {
                    // The three parameters are the counter node stored in the selected combo
                    // item's Tag, the value read from ValueTextBox, and the TYPEVALUE that sets
                    // how the value is used.
                    object[] parameters = new object[3];
                    parameters[0] = (ActualNodeStructure)((ComboBoxItem)ObjectComboBox.SelectedItem).Tag;
                    if (!mainWindow.ValidateInput(ValueTextBox, ConfigTables.ColumnType.Neg_Double).isSuccess)
                    {
                        parameters[1] = (double)mainWindow.ValidateInput(ValueTextBox, ConfigTables.ColumnType.Neg_Double).payload;
                    }
                    parameters[2] = ActualValueSetup.TYPEVALUE.ProVykresleniVProgramu;

                    await mainWindow.ExecuteOperationAsync(SaveVolumeCommand, SUB_COMMAND.Adresa, parameters);

                    // The matching node is found by reference, comparing it as an object with the
                    // item's Tag. Only the local copy's text is updated, so the combo list
                    // reflects the new value without another read.
                    for (int i = 0; i < CurrentParameters.Nodes.Count; i++)
                    {
                        if ((object)CurrentParameters.Nodes[i] == ((ComboBoxItem)ObjectComboBox.SelectedItem).Tag)
                        {
                            CurrentParameters.Nodes[i].Value = ValueTextBox.Text;
                        }
                    }
                    mainWindow.ShowStatusMessage(AppResources.LocalizedString1752771303());
                }

                // The archive is reset only if the user answers Ok, but the wizard moves on either
                // way.
                if (trigger == StartButton)
                {
                    if (mainWindow.PromptUser(Strings.FetchLabel171()) == EventReturn.Ok)
                    {
                        await mainWindow.ExecuteOperationAsync(ResetArchiveCommand, ResetArchiveSubCommand, null);
                    }
                    GoToNextScreen();
                }
            }
            catch (Exception ex)
            {
                connectionEstablished = false;
                mainWindow.HandleCommunicationError(ex, true);
            }
        }

        /// <summary>
        /// Every button is first reset to the default (Back and Next visible, the rest collapsed),
        /// and then per-screen overrides are applied, with later ones winning. For example, on
        /// Diagnostika Back stays visible, Next is hidden, and Export, WriteLog and WriteConfig
        /// appear. LoadScreen calls this last.
        /// </summary>
        private void UpdateNavigationButtons()
        {
            ConnectButton.Visibility = Visibility.Collapsed;
            ExportButton.Visibility = Visibility.Collapsed;
            WriteLogButton.Visibility = Visibility.Collapsed;
            WriteConfigButton.Visibility = Visibility.Collapsed;
            BackButton.Visibility = Visibility.Visible;
            NextButton.Visibility = Visibility.Visible;
            CloseButton.Visibility = Visibility.Collapsed;

            BackButton.IsEnabled = true;
            // On the welcome screen Back is both disabled and hidden.
            if (CurrentScreen == ConfigTables.WIZZARD.Viteje)
            {
                BackButton.IsEnabled = false;
                BackButton.Visibility = Visibility.Collapsed;
            }
            // On the connection screen the only way forward is Connect, whose follow-up full read
            // moves the wizard on.
            if (CurrentScreen == ConfigTables.WIZZARD.Pripojeni_k_zarizeni)
            {
                ConnectButton.Visibility = Visibility.Visible;
                NextButton.Visibility = Visibility.Collapsed;
            }
            if (CurrentScreen == ConfigTables.WIZZARD.OknoVolani)
            {
                NextButton.Visibility = Visibility.Collapsed;
                CloseButton.Visibility = Visibility.Visible;
            }
            if (CurrentScreen == ConfigTables.WIZZARD.Diagnostika)
            {
                NextButton.Visibility = Visibility.Collapsed;
                ExportButton.Visibility = Visibility.Visible;
                WriteLogButton.Visibility = Visibility.Visible;
                WriteConfigButton.Visibility = Visibility.Visible;
                NextButton.Visibility = Visibility.Collapsed;
                ConnectButton.Visibility = Visibility.Collapsed;
            }
            // OknoVolani passes both this check and the one above, and the two give the same
            // result. A target device's ConversFactor screen gets a Close button in place of Next.
            if (IsCallOrConversionScreen())
            {
                NextButton.Visibility = Visibility.Collapsed;
                ExportButton.Visibility = Visibility.Collapsed;
                NextButton.Visibility = Visibility.Collapsed;
                ConnectButton.Visibility = Visibility.Collapsed;
                CloseButton.Visibility = Visibility.Visible;
            }
        }

        public bool IsCallOrConversionScreen()
        {
            bool ret;

            // OknoVolani always counts. ConversFactor counts only when IsTargetDevice is true.
            if (CurrentScreen == ConfigTables.WIZZARD.OknoVolani || (CurrentScreen == ConfigTables.WIZZARD.ConversFactor && IsTargetDevice()))
            {
                ret = true;
            }
            else
            {
                ret = false;
            }

            return ret;
        }

        private void OnBackClicked(object sender, RoutedEventArgs e)
        {
            GoToPreviousScreen();
        }

        private void OnNextClicked(object sender, RoutedEventArgs e)
        {
            GoToNextScreen();
        }

        /// <summary>
        /// The command route checks the same visibility and enabled state as the Next button, so a
        /// keyboard gesture cannot step past a screen whose Next button is hidden.
        /// </summary>
        private void OnNextCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (NextButton.Visibility == Visibility.Visible && NextButton.IsEnabled)
            {
                GoToNextScreen();
            }
        }

        /// <summary>
        /// On the last screen the index does not change and that screen is loaded again. For
        /// example, with 5 screens and screenIndex 4, the index stays 4 and screens[4] reloads.
        /// </summary>
        public void GoToNextScreen()
        {
            MoveToNextIndex();
            LoadScreen(screens[screenIndex]);
        }

        /// <summary>
        /// On the first position the index stays at 0 and screens[0] reloads.
        /// </summary>
        public void GoToPreviousScreen()
        {
            MoveToPreviousIndex();
            LoadScreen(screens[screenIndex]);
        }

        private void MoveToNextIndex()
        {
            if (screenIndex < screens.Count - 1)
            {
                screenIndex++;
            }
        }

        private void MoveToPreviousIndex()
        {
            if (screenIndex > 0)
            {
                screenIndex--;
            }
        }

        /// <summary>
        /// The returned task is discarded. RunCommandAsync catches and reports its own exceptions.
        /// </summary>
        public void OnCommandButtonClicked(object sender, RoutedEventArgs e)
        {
            _ = RunCommandAsync(sender);
        }

        /// <summary>
        /// The wizard's tab is found by its label, removed, and then the dashboard is opened.
        /// </summary>
        public void OnExportClicked(object sender, RoutedEventArgs e)
        {
            mainWindow.ShowStatusMessage(AppResources.GetText05());
            mainWindow.RemoveTab(mainWindow.GetTabLabel(ConfigTables.ButtonId.Wizard));
            mainWindow.OpenDashboard();
        }

        private void OnWindowClosed(object sender, EventArgs e)
        {
            // Clearing ActiveView matters because the Connect branch enables Next only while
            // ActiveView is non-null.
            mainWindow.ActiveView = null;
        }

        /// <summary>
        /// When the dialog is confirmed, the screen list is rebuilt and the wizard restarts from
        /// position 0.
        /// </summary>
        private void OnScreenFilterClicked(object sender, RoutedEventArgs e)
        {
            SelectionDialog dialog = new SelectionDialog(mainWindow);
            if (dialog.ShowDialog() == true)
            {
                InitializeScreens();
            }
        }

        private void OnObjectComboBoxPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Any key other than Escape opens the drop-down list.
            if (e.Key != Key.Escape)
            {
                ((ComboBox)sender).IsDropDownOpen = true;
            }
        }

        /// <summary>
        /// The method hides every panel, records the screen, builds the title from screenIndex + 1
        /// and screens.Count, shows that screen's panels, appends the step text and refreshes the
        /// buttons. With screenIndex 2 and 9 screens the title carries 3 and 9. On Diagnostika it
        /// awaits device reads, so callers such as GoToNextScreen return before the title and
        /// buttons are finished.
        /// </summary>
        internal async void LoadScreen(ConfigTables.WIZZARD screen)
        {
            // DetailView can be null before the first full read. This is the only place in the
            // method that checks for null before using it.
            if (mainWindow.DetailView != null)
            {
                mainWindow.DetailView.hef.Visibility = Visibility.Collapsed;
                mainWindow.DetailView.her.Visibility = Visibility.Collapsed;
                mainWindow.DetailView.ile.Visibility = Visibility.Collapsed;
            }

            WelcomePanel.Visibility = Visibility.Collapsed;
            DetailHost.Visibility = Visibility.Collapsed;
            ContentGrid.Visibility = Visibility.Collapsed;
            StatusText.Visibility = Visibility.Collapsed;
            StartButton.Visibility = Visibility.Collapsed;
            ObjectListGrid.Visibility = Visibility.Collapsed;
            DiagnosticScroll.Visibility = Visibility.Collapsed;
            ConfirmButton.Visibility = Visibility.Collapsed;
            ContentHost.Visibility = Visibility.Collapsed;

            CurrentScreen = screen;

            // The title holds the localized prefix and the position counter for now. The step name
            // is added after the switch.
            TitleLabel.Content = string.Empty;
            TitleLabel.Content = Strings.LocalizedText179() + ResourceLookup.jl(1752817651) + (screenIndex + 1) +
                ResourceLookup.jl(1752822960) + screens.Count + ResourceLookup.jl(1752816712);

            switch (screen)
            {
                case ConfigTables.WIZZARD.Viteje:
                    WelcomePanel.Visibility = Visibility.Visible;
                    DisableUnavailableControls();
                    break;
                // A new SetupWindow is created on each visit, with its first option checked and
                // its mode panel hidden. Only its Content is placed into DetailHost.
                case ConfigTables.WIZZARD.Pripojeni_k_zarizeni:
                    DetailHost.Visibility = Visibility.Visible;
                    mainWindow.ChannelWindowInstance = new SetupWindow(mainWindow);
                    mainWindow.ChannelWindowInstance.FirstOptionRadio.IsChecked = true;
                    mainWindow.ChannelWindowInstance.modePanel.Visibility = Visibility.Collapsed;
                    DetailHost.Content = mainWindow.ChannelWindowInstance.Content;
                    break;
                // This screen shows the time and security info that the Connect branch stored on
                // mainWindow.
                case ConfigTables.WIZZARD.DatumCas_1:
                    {
                        DetailHost.Visibility = Visibility.Visible;
                        FirmwareView timeView = new FirmwareView(mainWindow, mainWindow.dateTimeFabric, mainWindow.securedDeviceInfo);
                        DetailHost.Content = timeView.Content;
                        break;
                    }
                // DatumCas_2 and ParametrySystemu run the same steps with the same argument. What
                // makes the two screens differ is DisableUnavailableControls and
                // ApplyVisibilityForScreen, which branch on CurrentScreen.
                case ConfigTables.WIZZARD.DatumCas_2:
                    ContentGrid.Visibility = Visibility.Visible;
                    mainWindow.DetailView.ilw(mainWindow.DetailView.hxj, null);
                    ContentHost.Content = mainWindow.DetailView.Content;
                    ContentHost.Visibility = Visibility.Visible;
                    DisableUnavailableControls();
                    ApplyVisibilityForScreen();
                    break;
                case ConfigTables.WIZZARD.DatumCas_3:
                    {
                        ContentGrid.Visibility = Visibility.Visible;
                        mainWindow.DetailView.ihw.Visibility = Visibility.Visible;
                        // The lookup is for the CasSynchronizacze object numbered 0. When it is
                        // not found, HidePopup clears the content and shows the status text in its
                        // place.
                        SYNCHRCASUDATA sync = (SYNCHRCASUDATA)mainWindow.DetailView.has.FindObjectTypCislo(TYP.CasSynchronizacze, 0);
                        if (sync != null)
                        {
                            mainWindow.DetailView.iom((SYNCHRCASUDATA)mainWindow.DetailView.has.FindObjectTypCislo(TYP.CasSynchronizacze, 0));
                            ContentHost.Content = mainWindow.DetailView.Content;
                            ContentHost.Visibility = Visibility.Visible;
                            DisableUnavailableControls();
                            ApplyVisibilityForScreen();
                        }
                        else
                        {
                            HidePopup();
                        }
                        break;
                    }
                case ConfigTables.WIZZARD.ParametrySystemu:
                    ContentGrid.Visibility = Visibility.Visible;
                    mainWindow.DetailView.ilw(mainWindow.DetailView.hxj, null);
                    ContentHost.Content = mainWindow.DetailView.Content;
                    ContentHost.Visibility = Visibility.Visible;
                    DisableUnavailableControls();
                    ApplyVisibilityForScreen();
                    break;
                // A target device or PA17x gets its own layout: a left margin of -210 and a fixed
                // set of controls shown or hidden. Other devices use the same ilw route as the
                // other detail screens, followed by ApplyVisibilityForScreen.
                case ConfigTables.WIZZARD.ParametryPlynomeru:
                    mainWindow.DetailView.hgs.Visibility = Visibility.Collapsed;
                    ContentGrid.Visibility = Visibility.Visible;
                    if (IsTargetDevice() || mainWindow.DeviceVersion == OEM_Version.PA17x)
                    {
                        mainWindow.DetailView.imb(mainWindow.DetailView.hfy, null);
                        mainWindow.DetailView.hge.Margin = new Thickness(-210, 0, 0, 0);
                        mainWindow.DetailView.hfw.Visibility = Visibility.Visible;
                        mainWindow.DetailView.her.Visibility = Visibility.Visible;
                        mainWindow.DetailView.het.Visibility = Visibility.Collapsed;
                        mainWindow.DetailView.hfx.Visibility = Visibility.Collapsed;
                        mainWindow.DetailView.hef.Visibility = Visibility.Collapsed;
                        mainWindow.DetailView.ile.Visibility = Visibility.Collapsed;
                        mainWindow.DetailView.hgm.Visibility = Visibility.Collapsed;
                        mainWindow.DetailView.hgn.Visibility = Visibility.Collapsed;
                        mainWindow.DetailView.SetDetailState(true, Visibility.Collapsed, string.Empty);
                        if (IsTargetDevice())
                        {
                            // The loop does not stop at a match, so the last item whose Mark
                            // contains the looked-up text is the one left selected.
                            for (int i = 0; i < mainWindow.DetailView.hgf.Items.Count; i++)
                            {
                                if (((KeyItem)mainWindow.DetailView.hgf.Items[i]).Mark.Contains(ResourceLookup.jl(1752754950)))
                                {
                                    mainWindow.DetailView.hgf.SelectedIndex = i;
                                }
                            }
                        }
                    }
                    else
                    {
                        mainWindow.DetailView.ilw(mainWindow.DetailView.heb, null);
                        ApplyVisibilityForScreen();
                    }

                    ContentHost.Content = mainWindow.DetailView.Content;
                    ContentHost.Visibility = Visibility.Visible;
                    break;
                case ConfigTables.WIZZARD.Kompresibilita:
                    ContentGrid.Visibility = Visibility.Visible;
                    mainWindow.DetailView.ilw(mainWindow.DetailView.hez, null);
                    ContentHost.Content = mainWindow.DetailView.Content;
                    ContentHost.Visibility = Visibility.Visible;
                    ApplyVisibilityForScreen();
                    break;
                case ConfigTables.WIZZARD.ConversFactor:
                    ContentGrid.Visibility = Visibility.Visible;
                    mainWindow.DetailView.ilw(mainWindow.DetailView.hfj, null);
                    ContentHost.Content = mainWindow.DetailView.Content;
                    ContentHost.Visibility = Visibility.Visible;
                    DisableUnavailableControls();
                    break;
                // This screen shows several detail controls and disables three of them. ClosePopup
                // runs after the content is hosted.
                case ConfigTables.WIZZARD.Komunikace:
                    ContentGrid.Visibility = Visibility.Visible;
                    mainWindow.DetailView.hfw.Visibility = Visibility.Collapsed;
                    mainWindow.DetailView.hnp.Visibility = Visibility.Collapsed;
                    mainWindow.DetailView.het.Visibility = Visibility.Collapsed;
                    mainWindow.DetailView.her.Visibility = Visibility.Visible;
                    mainWindow.DetailView.hgs.Visibility = Visibility.Visible;
                    mainWindow.DetailView.ibo.Visibility = Visibility.Visible;
                    mainWindow.DetailView.ibp.IsEnabled = false;
                    mainWindow.DetailView.ibr.IsEnabled = false;
                    mainWindow.DetailView.ibt.IsEnabled = false;
                    mainWindow.DetailView.ima(mainWindow.DetailView.hgt, null);
                    ContentHost.Content = mainWindow.DetailView.Content;
                    ContentHost.Visibility = Visibility.Visible;
                    ClosePopup();
                    break;
                // ClosePopup runs before ShowRulesWindow replaces rulesWindow, so the previous
                // rules window builds its rules first.
                case ConfigTables.WIZZARD.OknoServis:
                    ClosePopup();
                    ContentGrid.Visibility = Visibility.Visible;
                    ShowRulesWindow(TYPOKNA.OknoServis);
                    break;
                case ConfigTables.WIZZARD.OknoVolani:
                    ClosePopup();
                    ContentGrid.Visibility = Visibility.Visible;
                    ShowRulesWindow(TYPOKNA.OknoVolani);
                    break;
                case ConfigTables.WIZZARD.UlozitObjemy:
                    {
                        // The list is filled only with counter nodes that have Bit_Zobrazovat set
                        // and a positive TypeEditActualValue for the display type.
                        ObjectComboBox.Items.Clear();
                        CITACDATA interruptedCounter = null;
                        CITACDATA continuousCounter = null;
                        ObjectListGrid.Visibility = Visibility.Collapsed;
                        if (mainWindow.DetailView.haz.jkh != null)
                        {
                            interruptedCounter = mainWindow.DetailView.haz.jkh;
                        }
                        if (mainWindow.DetailView.haz.jki != null)
                        {
                            continuousCounter = mainWindow.DetailView.haz.jki;
                        }
                        for (int i = 0; i < CurrentParameters.Nodes.Count; i++)
                        {
                            if (CurrentParameters.Nodes[i].Velicina is CITACDATA)
                            {
                                ActualNodeStructure node = CurrentParameters.Nodes[i];
                                CITACDATA counter = (CITACDATA)node.Velicina;
                                if (counter.Bit_Zobrazovat && node.TypeEditActualValue(ActualValueSetup.TYPEVALUE.ProVykresleniVProgramu) > 0)
                                {
                                    string suffix = string.Empty;
                                    // The suffix marks the interrupted and continuous counters by
                                    // matching Cislo. If one counter matches both, the continuous
                                    // label is set last and wins.
                                    if (interruptedCounter != null && interruptedCounter.Cislo == counter.Cislo)
                                    {
                                        suffix = string.Concat(ResourceLookup.jl(1752783567), AppResources.Text136, ResourceLookup.jl(1752816798));
                                    }
                                    if (continuousCounter != null && continuousCounter.Cislo == counter.Cislo)
                                    {
                                        suffix = string.Concat(ResourceLookup.jl(1752783567), Strings.Text137, ResourceLookup.jl(1752816798));
                                    }

                                    ComboBoxItem item = new ComboBoxItem();
                                    item.Content = string.Concat(mainWindow.FormatObjectName(counter), ResourceLookup.jl(1752817651), suffix);
                                    item.Tag = node;
                                    ObjectComboBox.Items.Add(item);
                                }
                            }
                        }
                        // When there are no counters to offer, a message is shown and the wizard
                        // skips ahead to the next screen, which sets the title and buttons itself.
                        // On the last screen there is none, so this empty screen stays.
                        if (ObjectComboBox.Items.Count == 0)
                        {
                            mainWindow.ShowStatusMessage(Strings.Message047());
                            if (screenIndex < screens.Count - 1)
                            {
                                GoToNextScreen();
                                return;
                            }
                        }
                        else
                        {
                            // The first item is selected by default. On a target device the last
                            // item whose text contains the looked-up text replaces it, because the
                            // loop does not break.
                            ObjectComboBox.SelectedIndex = 0;

                            if (IsTargetDevice())
                            {
                                for (int i = 0; i < ObjectComboBox.Items.Count; i++)
                                {
                                    if (((ComboBoxItem)ObjectComboBox.Items[i]).Content.ToString().Contains(ResourceLookup.jl(1752754950)))
                                    {
                                        ObjectComboBox.SelectedIndex = i;
                                    }
                                }
                            }

                            // Every item's Tag holds a node whose Velicina is CITACDATA, which is
                            // the cast ShowNodeValue relies on.
                            ShowNodeValue((ActualNodeStructure)((ComboBoxItem)ObjectComboBox.SelectedItem).Tag);
                            ObjectListGrid.Visibility = Visibility.Visible;
                        }
                        break;
                    }
                case ConfigTables.WIZZARD.NulovaniArchivu:
                    // The Start button on this screen leads to the confirmed archive reset in
                    // RunCommandAsync.
                    StartButton.Visibility = Visibility.Visible;
                    break;
                case ConfigTables.WIZZARD.Diagnostika:
                    {
                        // The three text boxes are cleared first, so after a failed read they stay
                        // empty and the diagnostic area stays hidden.
                        mainWindow.isLoaded = true;
                        GprsDataBox.Text = string.Empty;
                        ModuleConfigBox.Text = string.Empty;
                        ActualInfoBox.Text = string.Empty;
                        // A failed read is reported as the wizard's commands report theirs; this
                        // method is async void, so nothing above it would catch it.
                        try
                        {
                        structReadData response = await mainWindow.ExecuteOperationAsync(ReadAllCommand, SUB_COMMAND.Adresa, null);

                        // Each further read receives the previous response and returns the
                        // response used from then on. The GPRS registration and module info are
                        // gathered in that order.
                        response = mainWindow.ReadDeviceData(response, GprsRegistrationCommand, SUB_COMMAND.Adresa, null);
                        response = mainWindow.ReadDeviceData(response, ModuleInfoCommand, SUB_COMMAND.Adresa, null);

                        MemoryStream memory = response.souborDT.Get(PacketGroup.Dt_RegistraceGPRS);
                        // The GPRS registration group's stream is parsed starting at offset 0.
                        REGISTRACEGPRSDATA gprs = new REGISTRACEGPRSDATA(memory, 0u);
                        GprsDataBox.Text = mainWindow.BuildGprsReport(gprs);

                        // The communication-type content is parsed before the module configuration
                        // is read from the tree, and leading whitespace is trimmed from the
                        // resulting text.
                        response.souborDT.Parse(DT_Type.Komunikacni);
                        string moduleConfiguration = response.souborDT.treeStructure.ZarizeniHW.KonfiguraceModulu.ToString(response.souborDT.treeStructure.SystemData.Typ);
                        ModuleConfigBox.Text = moduleConfiguration.TrimStart();

                        // CurrentParameters is rebuilt here too, so the diagnostics report
                        // reflects this read.
                        CurrentParameters = response.souborDT.CreateActualStructureFromContentDT(false);
                        ActualInfoBox.Text = mainWindow.BuildStatusReport(CurrentParameters.ActualInformation);
                        DiagnosticScroll.Visibility = Visibility.Visible;
                        }
                        catch (Exception ex)
                        {
                            mainWindow.HandleCommunicationError(ex, true);
                        }
                        break;
                    }
            }

            // The ?. operator keeps this from throwing if Content is null, and the step name is
            // appended to the counter text set above.
            TitleLabel.Content = TitleLabel.Content?.ToString() + mainWindow.GetStepText(screen);
            UpdateNavigationButtons();
        }

        /// <summary>
        /// TryBuildRules is called only when a rules window is open.
        /// </summary>
        internal void ClosePopup()
        {
            if (rulesWindow != null)
            {
                rulesWindow.TryBuildRules();
            }
        }

        /// <summary>
        /// The Connect branch runs first. Only if it set connectionEstablished does the full read
        /// run, and that read may advance the wizard. Exceptions are handled inside
        /// RunCommandAsync.
        /// </summary>
        public async void OnConnectClicked(object sender, RoutedEventArgs e)
        {
            await RunCommandAsync(sender);
            if (connectionEstablished)
            {
                await RunCommandAsync(ReadAllCommand);
            }
        }

        /// <summary>
        /// rulesWindow is reset to null before the search, so when no window matches, ClosePopup is
        /// left with no stale rules window to act on. The first window object whose TypOkna matches
        /// is used.
        /// </summary>
        private void ShowRulesWindow(TYPOKNA windowType)
        {
            OKNODATA found = null;
            rulesWindow = null;
            TreeStructure tree = mainWindow.CurrentTreeStructure;

            foreach (OKNODATA window in tree.ListOfVeliciny(item => item.Typ.In(WindowObjectType)))
            {
                if (window.TypOkna == windowType)
                {
                    found = window;
                    break;
                }
            }

            if (found != null)
            {
                // The found object is passed by reference to the RulesWindow constructor. The
                // window is put into view-only mode before its content is hosted.
                RulesWindow rules = new RulesWindow(mainWindow, ref found);
                rules.IsViewOnly = true;
                rules.ApplyViewOnlyMode();
                ContentHost.Content = rules.Content;
                ContentHost.Visibility = Visibility.Visible;
                rulesWindow = rules;
            }
            else
            {
                HidePopup();
            }
        }

        /// <summary>
        /// ContentHost is emptied and the status text is shown. Screens whose object is missing use
        /// this as their fallback.
        /// </summary>
        internal void HidePopup()
        {
            ContentHost.Content = null;
            mainWindow.DetailView.hnp.Visibility = Visibility.Collapsed;
            StatusText.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Validation runs only while the box has focus, so setting Text from code in ShowNodeValue
        /// does not trigger it. The result is discarded; the call is made only for what
        /// ValidateInput does itself. Any exception is shown as its full text.
        /// </summary>
        private void OnValueTextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (((TextBox)sender).IsFocused)
                {
                    _ = mainWindow.ValidateInput((TextBox)sender, ConfigTables.ColumnType.Neg_Double).isSuccess;
                }
            }
            catch (Exception ex)
            {
                mainWindow.ShowError(ex.ToString());
            }
        }

        /// <summary>
        /// The tree from the response is placed on mainWindow before CurrentParameters is rebuilt.
        /// Exceptions are not caught here; they reach RunCommandAsync's handler.
        /// </summary>
        internal async Task<structReadData> ReadDeviceDataAsync()
        {
            structReadData response = await mainWindow.ExecuteOperationAsync(ReadAllCommand, SUB_COMMAND.Adresa, null);

            mainWindow.SetTreeStructure(response.souborDT.treeStructure);
            CurrentParameters = response.souborDT.CreateActualStructureFromContentDT(false);

            return response;
        }

        /// <summary>
        /// Controls are disabled only on a target device, and only on ParametrySystemu and
        /// ConversFactor. The check runs once, when the screen loads.
        /// </summary>
        public void DisableUnavailableControls()
        {
            if (IsTargetDevice())
            {
                if (CurrentScreen == ConfigTables.WIZZARD.ParametrySystemu)
                {
                    mainWindow.DetailView.hyb.IsEnabled = false;
                    mainWindow.DetailView.hvk.IsEnabled = false;
                    mainWindow.DetailView.hvn.IsEnabled = false;
                    mainWindow.DetailView.hyf.IsEnabled = false;
                    mainWindow.DetailView.hyh.IsEnabled = false;
                    mainWindow.DetailView.hyj.IsEnabled = false;
                    mainWindow.DetailView.hym.IsEnabled = false;
                    mainWindow.DetailView.hvp.IsEnabled = false;
                    mainWindow.DetailView.hvg.IsEnabled = false;
                    mainWindow.DetailView.hvh.IsEnabled = false;
                    mainWindow.DetailView.hvj.IsEnabled = false;
                    mainWindow.DetailView.hzv.IsEnabled = false;
                    mainWindow.DetailView.hzn.IsEnabled = false;
                    mainWindow.DetailView.hzp.IsEnabled = false;
                    mainWindow.DetailView.hzr.IsEnabled = false;
                    mainWindow.DetailView.hzt.IsEnabled = false;
                    mainWindow.DetailView.hzv.IsEnabled = false;
                    mainWindow.DetailView.hzx.IsEnabled = false;
                    mainWindow.DetailView.hzz.IsEnabled = false;
                    mainWindow.DetailView.iab.IsEnabled = false;
                }
                if (CurrentScreen == ConfigTables.WIZZARD.ConversFactor)
                {
                    mainWindow.DetailView.hoi.IsEnabled = false;
                    mainWindow.DetailView.hok.IsEnabled = false;
                    mainWindow.DetailView.hpt.IsEnabled = false;
                    mainWindow.DetailView.hvv.IsEnabled = false;
                    mainWindow.DetailView.hvw.IsEnabled = false;
                    mainWindow.DetailView.hvy.IsEnabled = false;
                    mainWindow.DetailView.hvz.IsEnabled = false;
                    mainWindow.DetailView.ModeSelector.IsEnabled = false;
                    mainWindow.DetailView.hwc.IsEnabled = false;

                    // hvw is re-enabled when hvv has its first entry selected (SelectedIndex 0) at
                    // load time. Any other selection leaves it disabled.
                    if (mainWindow.DetailView.hvv.SelectedIndex == 0)
                    {
                        mainWindow.DetailView.hvw.IsEnabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Changes are made only when the device kind is Offline. Each listed screen then gets its
        /// own set of visibility changes on the detail view.
        /// </summary>
        public void ApplyVisibilityForScreen()
        {
            if (mainWindow.DeviceKindValue == ConfigTables.DeviceKind.Offline)
            {
                if (CurrentScreen == ConfigTables.WIZZARD.DatumCas_2)
                {
                    mainWindow.DetailView.hto.Visibility = Visibility.Collapsed;
                    mainWindow.DetailView.hvo.Visibility = Visibility.Collapsed;
                    mainWindow.DetailView.hyx.Visibility = Visibility.Visible;
                }
                if (CurrentScreen == ConfigTables.WIZZARD.DatumCas_3)
                {
                    mainWindow.DetailView.hto.Visibility = Visibility.Collapsed;
                    mainWindow.DetailView.hvo.Visibility = Visibility.Collapsed;
                    mainWindow.DetailView.hyx.Visibility = Visibility.Collapsed;
                }
                if (CurrentScreen == ConfigTables.WIZZARD.ParametrySystemu)
                {
                    mainWindow.DetailView.hto.Visibility = Visibility.Visible;
                    mainWindow.DetailView.hvo.Visibility = Visibility.Visible;
                    mainWindow.DetailView.huk.Visibility = Visibility.Collapsed;
                    mainWindow.DetailView.hyg.Visibility = Visibility.Collapsed;
                    mainWindow.DetailView.hyi.Visibility = Visibility.Collapsed;
                    mainWindow.DetailView.hur.Visibility = Visibility.Collapsed;
                    mainWindow.DetailView.hzn.Visibility = Visibility.Collapsed;
                    mainWindow.DetailView.hzp.Visibility = Visibility.Collapsed;
                    mainWindow.DetailView.hzr.Visibility = Visibility.Collapsed;
                    mainWindow.DetailView.hzt.Visibility = Visibility.Collapsed;
                    mainWindow.DetailView.hzv.Visibility = Visibility.Collapsed;
                    mainWindow.DetailView.hzz.Visibility = Visibility.Collapsed;
                    mainWindow.DetailView.iab.Visibility = Visibility.Collapsed;
                    mainWindow.DetailView.iae.Visibility = Visibility.Collapsed;
                }
                if (CurrentScreen == ConfigTables.WIZZARD.ParametryPlynomeru)
                {
                    mainWindow.DetailView.hwf.Visibility = Visibility.Collapsed;
                    mainWindow.DetailView.ikh.Visibility = Visibility.Collapsed;
                    mainWindow.DetailView.ikj.Visibility = Visibility.Collapsed;
                    mainWindow.DetailView.ilb.Visibility = Visibility.Collapsed;
                }
                if (CurrentScreen == ConfigTables.WIZZARD.Kompresibilita)
                {
                    mainWindow.DetailView.hvb.Visibility = Visibility.Collapsed;
                    mainWindow.DetailView.hvj.Visibility = Visibility.Collapsed;
                }
            }
        }

        private void OnObjectSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The null check covers the moments when the list is cleared or has no selection.
            if (ObjectComboBox.SelectedItem != null)
            {
                ShowNodeValue((ActualNodeStructure)((ComboBoxItem)ObjectComboBox.SelectedItem).Tag);
            }
        }

        internal void ShowNodeValue(ActualNodeStructure node)
        {
            // The panel is re-enabled first, so a counter shown earlier with a Local encoder does
            // not leave the panel disabled for the next counter.
            ValuePanel.IsEnabled = true;
            CITACDATA counter = (CITACDATA)node.Velicina;
            // The text shows a localized label, a separator and the gas meter's serial number, and
            // the unit label comes from the counter.
            SelectedObjectText.Text = AppResources.Text04 + ResourceLookup.jl(1752816851) + counter.VyrobniCisloPlynomeru;
            ValueTextBox.Text = node.Value.ToString();
            UnitLabel.Content = counter.Jednotky;
            if (counter.TypEncoderu == TYPENKODERU.Local)
            {
                ValuePanel.IsEnabled = false;
            }
        }

        internal bool IsTargetDevice()
        {
            bool ret;

            // The culture name is compared with a fixed looked-up text using ordinary string
            // equality, which is exact and case-sensitive.
            if (mainWindow.Culture.Name == ResourceLookup.jl(1752801117))
            {
                ret = true;
            }
            else
            {
                ret = false;
            }

            return ret;
        }

        private void OnSaveClicked(object sender, RoutedEventArgs e)
        {
            // The log file name is built like the one in the full-read branch but with a different
            // ending, and it uses CurrentTree, which only the Close branch sets.
            if (sender == WriteLogButton)
            {
                string fileName = mainWindow.ActiveVersion + mainWindow.BuildStationName(StationNameType, CurrentTree) +
                    mainWindow.FormatTimestamp(DateTime.Now) + ResourceLookup.jl(1752754971);
                FilePar.WriteParamToFilePar(CurrentTree, fileName);
                mainWindow.NotifyFileSaved(fileName, AppResources.LocalizedString1752771303());
            }
            if (sender == WriteConfigButton)
            {
                // The PDF export runs with a default MenuEntry whose Row is None, no first
                // argument and an empty string, for CurrentTree.
                ConfigTables.MenuEntry options = default(ConfigTables.MenuEntry);
                options.Row = ConfigTables.OptionFlag.None;
                mainWindow.ExportReportToPdf(null, options, string.Empty, CurrentTree);
            }
        }

        public delegate bool ProgressChangedHandler(object sender, MyProgressChangedEventArgs e);
    }
}
