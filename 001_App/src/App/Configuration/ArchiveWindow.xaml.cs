/*
 * Loads a device data file, checks it with its MD5Check, and enables one viewer button for each
 * archive type or packet group it holds. The file can come from a file dialog, from a path passed
 * to the constructor, or from a Base64 record in the main window's navigation table. Raw bytes are
 * kept in contentStream and the parsed ContentDT in ContentData. TryLoadContent decides each time
 * whether the buttons are switched on through EnableArchiveButtons or cleared. Click handlers open
 * separate viewer windows from ContentData or from a fresh ContentDT built over contentStream, and
 * MainWindow is shared for messages, tabs, the stored password and tree state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static AHoHASP.HASP;
using Microsoft.Win32;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;

namespace App.Configuration
{
    public sealed partial class ArchiveWindow : System.Windows.Window
    {
        #region Variable
        // Data nactena z archivu
        internal ContentDT ContentData;
        /// <summary>
        /// Starts as an empty stream, so TryLoadContent's length test rejects it until a file or
        /// record replaces it. Several handlers build a fresh ContentDT over this stream rather
        /// than reuse ContentData.
        /// </summary>
        internal MemoryStream contentStream = new MemoryStream();
        /// <summary>
        /// Shared owner window, used for dialogs, error banners, tabs, licence features and the
        /// stored password; both constructors require it before any helper runs.
        /// </summary>
        private readonly MainWindow mainWindow;

        /// <summary>
        /// Each viewer field holds only the most recently opened window of its kind; every click
        /// creates a new one and overwrites the field.
        /// </summary>
        private GprsRegistrationWindow gprsWindow;
        private DiagnosticsWindow diagnosticsWindow;
        private DeviceStatusWindow structureWindow;
        private ReadingsWindow readingsWindow;
        private DeviceTimeWindow deviceTimeWindow;
        /// <summary>
        /// Replaced on every archive button click and again by OnComparisonClick.
        /// </summary>
        internal ArchiveWindow3 archiveListWindow;

        /// <summary>
        /// When true, OnGroupDataClick closes this window after handing the content to the
        /// parameter editor.
        /// </summary>
        internal bool isStopped;
        /// <summary>
        /// Path of the file last chosen in the dialog or passed to the constructor.
        /// </summary>
        private string filePath = string.Empty;
        /// <summary>
        /// Used only when HaspInfo.jeTovarniKlic is set, to reopen the dialog in that file's
        /// folder; it is kept even if the file then fails to load.
        /// </summary>
        private string lastFilePath = string.Empty;
        #endregion

        #region Construktor

        /// <summary>
        /// Interactive constructor: no file is loaded, so ApplyLicenseVisibility leaves every
        /// content button disabled until the user opens a file or picks a stored record.
        /// </summary>
        public ArchiveWindow(MainWindow mainWindow)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // prohazeni referenci pro sdilene zdroje
            this.mainWindow = mainWindow;

            // metoda skryje seznam archivu a nastavi tooltipy
            ApplyTooltips();
            // metoda nastavi moznosti dle licence
            ApplyLicenseVisibility();
        }

        /// <summary>
        /// Opens the given file straight away. Unlike the other constructor it does not call
        /// ApplyLicenseVisibility, so license-driven visibility stays as the XAML sets it, and
        /// showAllButton is disabled only until a successful load re-enables it.
        /// </summary>
        public ArchiveWindow(MainWindow mainWindow, string path)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // prohazeni referenci pro sdilene zdroje
            this.mainWindow = mainWindow;

            // Disabled first so it stays off if the load below fails; EnableArchiveButtons sets it
            // again on success.
            showAllButton.IsEnabled = false;
            fileErrorPanel.Visibility = Visibility.Collapsed;
            // prirazeni ciste cesty k souboru .dt
            filePath = path;

            // metoda nacte .dt soubor do widgetu pro prohlizeni
            LoadFile(filePath);
            // metoda skryje seznam archivu a nastavi tooltipy
            ApplyTooltips();
        }
        #endregion


        #region Funkce

        /// <summary>
        /// Skryti seznamu archivu a nastaveni tooltipu
        /// </summary>
        internal void ApplyTooltips()
        {
            // Runs from both constructors, so any password held by the main window is dropped
            // whenever this window opens.
            mainWindow.ClearStoredPassword();

            // nastaveni komponent
            archiveListPanel.Visibility = Visibility.Collapsed;

            #region Nastaveni tooltipu
            comparisonButton.ToolTip = mainWindow.CreateErrorBanner(ResourceStrings.GetString(-103235194));
            archiveType251Button.ToolTip = mainWindow.CreateErrorBanner(ResourceStrings.GetString(-103235215));
            #endregion
        }

        /// <summary>
        /// Metoda nastavi moznosti vyuziti softwaru v zavislosti na licenci
        /// </summary>
        internal void ApplyLicenseVisibility()
        {
            // vse zakazat
            DisableAllButtons();

            // Everything license-dependent is hidden first and then revealed by flag, so a missing
            // flag leaves the control hidden rather than in its XAML state.
            loadArchiveButton.Visibility = Visibility.Collapsed;
            fileErrorPanel.Visibility = Visibility.Collapsed;
            licenseLabel.Visibility = Visibility.Collapsed;
            licensePanel.Visibility = Visibility.Collapsed;
            fullReportButton.Visibility = Visibility.Collapsed;
            // loadArchiveButton needs both flags: HaspInfo.jeTovarniKlic and, inside it,
            // HaspInfo.jeJochecKlic. OnLoadArchiveClick checks jeJochecKlic again.
            if (HaspInfo.jeTovarniKlic)
            {
                licenseLabel.Visibility = Visibility.Visible;
                licensePanel.Visibility = Visibility.Visible;
                if (HaspInfo.jeJochecKlic)
                    loadArchiveButton.Visibility = Visibility.Visible;
            }
            // Only visibility depends on the feature; whether the button is enabled still follows
            // archive 12 in EnableArchiveButtons.
            if (mainWindow.IsFeatureEnabled(ViewModes.FeatureKind.FullReport))
            {
                fullReportButton.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Metoda nacte .dt soubor do widgetu pro prohlizeni
        /// </summary>
        public bool TryLoadContent(MemoryStream stream)
        {
            // A null or zero-length stream skips parsing and goes straight to ClearContent, which
            // is what happens when a stored-record button carries no data.
            if (stream != null && stream.Length > 0)
            {
                // ContentData is replaced before the check, so after a failed check it still
                // refers to the rejected content even though every button is disabled.
                ContentData = new ContentDT(stream, true);
                // NON means the check found no error; any other value is treated as a failed
                // check.
                if (ContentData.MD5Check() == TYPEERRORCOMMUNICATION.NON)
                {
                    EnableArchiveButtons();
                    return true;
                }
                else if (HaspInfo.Je_VYVOJ_CELY)
                {
                    // With HaspInfo.Je_VYVOJ_CELY set, the user may accept content that failed the
                    // check; answering anything but YES falls through to ClearContent.
                    if (mainWindow.ShowConfirmDialog(ResourceStrings.GetString(-103233842)) == PARAM.EventReturn.YES)
                    {
                        EnableArchiveButtons();
                        return true;
                    }
                }
            }
            // Reached on an empty stream, a failed check without the override, or a declined
            // override; returns false in each case.
            ClearContent();
            return false;
        }

        /// <summary>
        /// Metoda aktivuje/deaktivuje tlacitka dle stavu stromu (zda je naplnen a skupiny)
        /// </summary>
        internal void EnableArchiveButtons()
        {
            // vse provadet dle stromu
            ContentData.Parse(DT_Type.KOMPLET);

            // Parse(DT_Type.KOMPLET) must run first; treeStructure is read only after it.
            bool hasTree = ContentData.treeStructure != null;
            archiveStructureButton.IsEnabled = hasTree;
            parametersButton.IsEnabled = hasTree;
            // Reset to false before the test so a file without module configuration cannot keep it
            // enabled from a previous load.
            deviceSettingsButton.IsEnabled = false;
            if (hasTree)
            {
                // Both ZarizeniHW and KonfiguraceModulu must be present because
                // OnDeviceSettingsClick and ModuleList dereference them without checks.
                if (ContentData.treeStructure.ZarizeniHW != null && ContentData.treeStructure.ZarizeniHW.KonfiguraceModulu != null)
                {
                    deviceSettingsButton.IsEnabled = true;
                }
            }

            // Each archive button mirrors IsArchiv for one ARCHIVETYPE; the number in a button's
            // name is matched to its type only by these lines and by OnArchiveButtonClick.
            archiveType5Button.IsEnabled = ContentData.IsArchiv(ARCHIVETYPE.HODNOTYZMENASYSTEMNICH);
            archiveType6Button.IsEnabled = ContentData.IsArchiv(ARCHIVETYPE.ANALYZY);
            archiveType7Button.IsEnabled = ContentData.IsArchiv(ARCHIVETYPE.ALARMY);
            archiveType10Button.IsEnabled = ContentData.IsArchiv(ARCHIVETYPE.PROVOZNIOSTATNI);
            archiveType11Button.IsEnabled = ContentData.IsArchiv(ARCHIVETYPE.PROVOZNIPODMINEKLINKARIZOVANE);
            archiveType8Button.IsEnabled = ContentData.IsArchiv(ARCHIVETYPE.PROVOZNIPODMINEK);
            archiveType0Button.IsEnabled = ContentData.IsArchiv(ARCHIVETYPE.SKOK);
            archiveType2Button.IsEnabled = ContentData.IsArchiv(ARCHIVETYPE.PROVOZNI);
            archiveType9Button.IsEnabled = ContentData.IsArchiv(ARCHIVETYPE.DENPLIN);
            archiveType4Button.IsEnabled = ContentData.IsArchiv(ARCHIVETYPE.DENNI);
            archiveType3Button.IsEnabled = ContentData.IsArchiv(ARCHIVETYPE.MESICNI);
            archiveType1Button.IsEnabled = ContentData.IsArchiv(ARCHIVETYPE.HODINOVY);
            // Group-backed buttons follow IsGroup; groupDataButton needs both the tree group and
            // the parameters group.
            rawDataButton.IsEnabled = ContentData.IsGroup(PacketGroup.OKAMZITEHODNOTY);
            groupDataButton.IsEnabled = ContentData.IsGroup(PacketGroup.STROM) && ContentData.IsGroup(PacketGroup.PARAMETRY);
            gprsRegistrationButton.IsEnabled = ContentData.IsGroup(PacketGroup.REGISTRACEGPRS);
            archiveType13Button.IsEnabled = ContentData.IsArchiv(ARCHIVETYPE.KONTROLADATUMUVYROBY);
            archiveType12Button.IsEnabled = ContentData.IsArchiv(ARCHIVETYPE.BINARNI);
            // Full report and archive 12 both call SaveBinaryArchive, so they share one enabled
            // state.
            fullReportButton.IsEnabled = archiveType12Button.IsEnabled;
            secondaryLogButton.IsEnabled = ContentData.IsGroup(PacketGroup.VYROBNIINFORMACE);
            eventLogButton.IsEnabled = ContentData.IsGroup(PacketGroup.HISTORIEVYROBY);
            alarmsButton.IsEnabled = ContentData.IsGroup(PacketGroup.ZABEZPECENYPRISTROJ);
            scadaButton.IsEnabled = ContentData.IsGroup(PacketGroup.SCADA);
            archiveType14Button.IsEnabled = ContentData.IsArchiv(ARCHIVETYPE.POSLEDNIUPDATEFIRMWARE);
            archiveType15Button.IsEnabled = ContentData.IsArchiv(ARCHIVETYPE.SEZNAMUPDATEFIRMWARE);
            // Passwords open when either group is present, while keysButton needs KLICE itself.
            passwordsButton.IsEnabled =
                (ContentData.IsGroup(PacketGroup.HESLA) ||
                ContentData.IsGroup(PacketGroup.KLICE));
            keysButton.IsEnabled =
                (ContentData.IsGroup(PacketGroup.KLICE));
            iniButton.IsEnabled =
                ContentData.IsGroup(PacketGroup.INIFILE);

            // Comparison needs exactly the three archives that OnComparisonClick reads: 5
            // (HODNOTYZMENASYSTEMNICH), 8 (PROVOZNIPODMINEK) and 2 (PROVOZNI); otherwise it is
            // turned off.
            if (archiveType5Button.IsEnabled && archiveType8Button.IsEnabled && archiveType2Button.IsEnabled)
            {
                comparisonButton.IsEnabled = true;
            }
            else
            {
                comparisonButton.IsEnabled = false;
            }
            // Archive 251 opens ARCHIVETYPE.TEST and is offered only when archives 5, 8 and 10 are
            // all present; otherwise it is turned off, like comparison.
            if (archiveType5Button.IsEnabled && archiveType8Button.IsEnabled && archiveType10Button.IsEnabled)
            {
                archiveType251Button.IsEnabled = true;
            }
            else
            {
                archiveType251Button.IsEnabled = false;
            }

            // ARCHIVY
            if (
                archiveType5Button.IsEnabled ||
                archiveType6Button.IsEnabled ||
                archiveType7Button.IsEnabled ||
                archiveType10Button.IsEnabled ||
                archiveType11Button.IsEnabled ||
                archiveType8Button.IsEnabled ||
                archiveType0Button.IsEnabled ||
                archiveType2Button.IsEnabled ||
                archiveType9Button.IsEnabled ||
                archiveType4Button.IsEnabled ||
                archiveType3Button.IsEnabled ||
                archiveType1Button.IsEnabled ||
                archiveType13Button.IsEnabled ||
                archiveType12Button.IsEnabled
                )
            {
                // Only the fourteen buttons listed above count; archives 14, 15 and 251 do not
                // make Show All available on their own.
                showAllButton.IsEnabled = true;
            }
            else
            {
                showAllButton.IsEnabled = false;
            }
        }

        /// <summary>
        /// Empties the path label, disables every content button and drops the stored password;
        /// ContentData and contentStream are left as they are.
        /// </summary>
        internal void ClearContent()
        {
            // vyprazdnime text a tooltip
            pathLabel.Content = (string.Empty);
            pathLabel.ToolTip = (null);

            // vse zakazat
            DisableAllButtons();

            mainWindow.ClearStoredPassword();
        }

        /// <summary>
        /// vse zakazat pro zapnuti
        /// </summary>
        private void DisableAllButtons()
        {
            // Covers every button that EnableArchiveButtons sets, so a call here followed by
            // EnableArchiveButtons leaves no stale state; loadArchiveButton is not touched.
            groupDataButton.IsEnabled = false;
            deviceSettingsButton.IsEnabled = false;
            rawDataButton.IsEnabled = false;
            archiveStructureButton.IsEnabled = false;
            archiveType1Button.IsEnabled = false;
            archiveType3Button.IsEnabled = false;
            archiveType4Button.IsEnabled = false;
            archiveType9Button.IsEnabled = false;
            archiveType2Button.IsEnabled = false;
            archiveType0Button.IsEnabled = false;
            archiveType6Button.IsEnabled = false;
            archiveType8Button.IsEnabled = false;
            archiveType10Button.IsEnabled = false;
            archiveType7Button.IsEnabled = false;
            archiveType11Button.IsEnabled = false;
            archiveType5Button.IsEnabled = false;
            parametersButton.IsEnabled = false;
            gprsRegistrationButton.IsEnabled = false;
            archiveType13Button.IsEnabled = false;
            archiveType12Button.IsEnabled = false;
            fullReportButton.IsEnabled = false;
            showAllButton.IsEnabled = false;
            secondaryLogButton.IsEnabled = false;
            eventLogButton.IsEnabled = false;
            alarmsButton.IsEnabled = false;
            scadaButton.IsEnabled = false;
            archiveType14Button.IsEnabled = false;
            archiveType15Button.IsEnabled = false;
            passwordsButton.IsEnabled = false;
            keysButton.IsEnabled = false;
            comparisonButton.IsEnabled = false;
            archiveType251Button.IsEnabled = false;
            iniButton.IsEnabled = false;
        }
        #endregion

        #region Udalosti

        /// <summary>
        /// Empty handler, so the bound command runs without doing anything.
        /// </summary>
        public void OnNoOpCommand(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void OnCloseCommand(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Metoda vybere .dt soubor a nacte ho do widgetu pro prohlizeni
        /// </summary>
        private void OnOpenFileClick(object sender, RoutedEventArgs e)
        {
            // Hidden first so a warning from a previous file does not carry over, even if the
            // dialog is cancelled.
            fileErrorPanel.Visibility = Visibility.Collapsed;
            OpenFileDialog dialog = new OpenFileDialog();
            // Defaults to the main window's data folder; the check below may override it.
            dialog.InitialDirectory = mainWindow.DataFolder;
            // With a factory key, the dialog reopens in the last chosen file's folder instead of
            // the data folder.
            if (HaspInfo.jeTovarniKlic && lastFilePath != string.Empty)
            {
                dialog.InitialDirectory = Path.GetDirectoryName(lastFilePath);
            }
            dialog.Filter = ResourceStrings.GetString(-103233605);
            if (dialog.ShowDialog() == true)
            {
                // The label is filled before loading; if TryLoadContent fails, ClearContent
                // empties it again, so a rejected file leaves the label blank.
                string path = Path.GetFullPath(dialog.FileName);
                filePath = path;
                pathLabel.Content = (path);
                pathLabel.ToolTip = (mainWindow.CreateErrorBanner(path));
                // Remembered whether or not the load succeeds.
                lastFilePath = path;
                // The file is read into a ContentDT only to obtain its stream; TryLoadContent then
                // parses that stream again into ContentData.
                var FILE = new ContentDT(path);
                contentStream = FILE.streamDtFile;
                // The result is ignored; success or failure is reflected only in the button states
                // and the label.
                TryLoadContent(contentStream);
                if (HaspInfo.jeTovarniKlic)
                {
                    // With HaspInfo.jeTovarniKlic set, a path lacking the resource text shows the
                    // error panel; the file itself has already been loaded regardless.
                    if (!filePath.Contains(ResourceStrings.GetString(-103233658)))
                    {
                        fileErrorPanel.Visibility = Visibility.Visible;
                    }
                }
            }
        }

        /// <summary>
        /// Metoda nacte .dt soubor do widgetu pro prohlizeni
        /// </summary>
        private void LoadFile(string path)
        {
            // Same steps as the dialog path, without updating lastFilePath or the error panel; a
            // failed load clears the label that was just set.
            var FILE = new ContentDT(path);
            contentStream = FILE.streamDtFile;
            pathLabel.Content = (path);
            pathLabel.ToolTip = (mainWindow.CreateErrorBanner(path));

            TryLoadContent(contentStream);
        }

        /// <summary>
        /// Metoda otevre data skupin v editoru parametru
        /// </summary>
        private void OnGroupDataClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // A separate ContentDT is built from the raw stream so the parameter editor does
                // not share the parsed ContentData of this window.
                ContentDT content = new ContentDT(contentStream, true);
                mainWindow.SetTreeStructure(content.treeStructure);
                // Existing data tree and parameter editor tabs are removed by title before a new
                // editor tab is added, so at most one editor built from this file is open.
                mainWindow.RemoveTabByName(mainWindow.GetPageTitle(ViewModes.ButtonAction.DataTree));
                mainWindow.RemoveTabByName(mainWindow.GetPageTitle(ViewModes.ButtonAction.ParameterEditor));
                // MainDetail is replaced, then loaded, then switched to NORMAL mode before the tab
                // is added; any exception along the way is shown as a message.
                mainWindow.MainDetail = new ParameterEditorWindow(mainWindow, content);
                mainWindow.MainDetail.LoadContent(content);
                mainWindow.MainDetail.Mode = ViewModes.LoadMode.NORMAL;
                mainWindow.AddPageTab(ViewModes.ButtonAction.ParameterEditor, mainWindow.MainDetail);
                // When isStopped is true this window closes once the editor is open, and the
                // licence window, if any, is minimised.
                if (isStopped)
                {
                    Close();
                    // Minimalizace okna licence
                    if (mainWindow.LicenseWindowInstance != null)
                        mainWindow.LicenseWindowInstance.WindowState = WindowState.Minimized;
                }
            }
            catch (Exception ex)
            {
                mainWindow.ShowErrorMessage(ex.Message);
            }
        }

        /// <summary>
        /// Metoda obsluhuje volani archivu a jeho pohledu
        /// </summary>
        internal void OnArchiveButtonClick(object sender, RoutedEventArgs e)
        {
            // NATAZENI A ZOBRAZENI ARCHIVU
            archiveListWindow = new ArchiveWindow3(mainWindow, false);
            // Binary archive and full report do not show the list window; they only call
            // SaveBinaryArchive on it.
            if (sender != archiveType12Button && sender != fullReportButton)
            {
                archiveListWindow.Show();
            }
            // Each individual button matches exactly one of these reference checks; they are
            // separate ifs, not else-ifs, so every one is evaluated.
            if (sender == archiveType1Button)
            {
                archiveListWindow.ProcessArchiveContent(ContentData, ARCHIVETYPE.HODINOVY);
            }
            if (sender == archiveType3Button)
            {
                archiveListWindow.ProcessArchiveContent(ContentData, ARCHIVETYPE.MESICNI);
            }
            if (sender == archiveType4Button)
            {
                archiveListWindow.ProcessArchiveContent(ContentData, ARCHIVETYPE.DENNI);
            }
            if (sender == archiveType9Button)
            {
                archiveListWindow.ProcessArchiveContent(ContentData, ARCHIVETYPE.DENPLIN);
            }
            if (sender == archiveType0Button)
            {
                archiveListWindow.ProcessArchiveContent(ContentData, ARCHIVETYPE.SKOK);
            }
            if (sender == archiveType6Button)
            {
                archiveListWindow.ProcessArchiveContent(ContentData, ARCHIVETYPE.ANALYZY);
            }
            if (sender == archiveType7Button)
            {
                archiveListWindow.ProcessArchiveContent(ContentData, ARCHIVETYPE.ALARMY);
            }
            if (sender == archiveType2Button)
            {
                archiveListWindow.ProcessArchiveContent(ContentData, ARCHIVETYPE.PROVOZNI);
            }
            if (sender == archiveType8Button)
            {
                archiveListWindow.ProcessArchiveContent(ContentData, ARCHIVETYPE.PROVOZNIPODMINEK);
            }
            if (sender == archiveType10Button)
            {
                archiveListWindow.ProcessArchiveContent(ContentData, ARCHIVETYPE.PROVOZNIOSTATNI);
            }
            if (sender == archiveType11Button)
            {
                archiveListWindow.ProcessArchiveContent(ContentData, ARCHIVETYPE.PROVOZNIPODMINEKLINKARIZOVANE);
            }
            if (sender == archiveType5Button)
            {
                archiveListWindow.ProcessArchiveContent(ContentData, ARCHIVETYPE.HODNOTYZMENASYSTEMNICH);
            }

            if (sender == archiveType13Button)
            {
                archiveListWindow.ProcessArchiveContent(ContentData, ARCHIVETYPE.KONTROLADATUMUVYROBY);
            }
            if (sender == archiveType14Button)
            {
                archiveListWindow.ProcessArchiveContent(ContentData, ARCHIVETYPE.POSLEDNIUPDATEFIRMWARE);
            }
            if (sender == archiveType15Button)
            {
                archiveListWindow.ProcessArchiveContent(ContentData, ARCHIVETYPE.SEZNAMUPDATEFIRMWARE);
            }
            // Archive 12 and the full report button share this path.
            if (sender == archiveType12Button || sender == fullReportButton)
            {
                archiveListWindow.SaveBinaryArchive(ContentData);
            }
            if (sender == archiveType251Button)
            {
                archiveListWindow.ProcessArchiveContent(ContentData, ARCHIVETYPE.TEST);
            }
            // Show All loads nine archive types into the same window, so they appear together
            // rather than in separate windows.
            if (sender == showAllButton)
            {
                archiveListWindow.ProcessArchiveContent(ContentData, ARCHIVETYPE.HODINOVY);
                archiveListWindow.ProcessArchiveContent(ContentData, ARCHIVETYPE.MESICNI);
                archiveListWindow.ProcessArchiveContent(ContentData, ARCHIVETYPE.DENNI);
                archiveListWindow.ProcessArchiveContent(ContentData, ARCHIVETYPE.DENPLIN);
                archiveListWindow.ProcessArchiveContent(ContentData, ARCHIVETYPE.SKOK);
                archiveListWindow.ProcessArchiveContent(ContentData, ARCHIVETYPE.PROVOZNI);
                archiveListWindow.ProcessArchiveContent(ContentData, ARCHIVETYPE.PROVOZNIPODMINEK);
                archiveListWindow.ProcessArchiveContent(ContentData, ARCHIVETYPE.PROVOZNIOSTATNI);
                archiveListWindow.ProcessArchiveContent(ContentData, ARCHIVETYPE.HODNOTYZMENASYSTEMNICH);
            }
            // Set after any archive click, including the binary path where no window is shown.
            mainWindow.ParameterTreeSource = ContentData.treeStructure;
            // A single-archive title includes the kcs value from BuildArchiveRequest; the Show All
            // title leaves it out. The title is set even when the window was not shown.
            if (sender != showAllButton)
                archiveListWindow.Title = CommonCore.Properties.Resources.sArchiv + ResourceStrings.GetString(-103267667) + archiveListWindow.BuildArchiveRequest().kcs + ResourceStrings.GetString(-103267996) + mainWindow.BuildStationLabel(ContentData.treeStructure) + ResourceStrings.GetString(-103266764);
            else
                archiveListWindow.Title = CommonCore.Properties.Resources.sArchiv + ResourceStrings.GetString(-103267996) + mainWindow.BuildStationLabel(ContentData.treeStructure) + ResourceStrings.GetString(-103266764);
        }


        /// <summary>
        /// Metoda zobrazi okamzite hodnoty
        /// </summary>
        private void OnRawDataClick(object sender, RoutedEventArgs e)
        {
            // The readings window gets the raw stream; its read buttons and chart panel are
            // hidden, leaving only the file's stored values.
            readingsWindow = new ReadingsWindow(contentStream, mainWindow);
            readingsWindow.ReadButtonsPanel.Visibility = Visibility.Collapsed;
            readingsWindow.ChartPanelGrid.Visibility = Visibility.Collapsed;
            readingsWindow.Show();
        }

        /// <summary>
        /// Metoda zobrazi strukturu archivu
        /// </summary>
        private void OnArchiveStructureClick(object sender, RoutedEventArgs e)
        {
            // Structure and parameter windows share the parsed ContentData rather than a fresh
            // copy.
            structureWindow = new DeviceStatusWindow(mainWindow, ContentData, true);
            structureWindow.Show();
        }

        /// <summary>
        /// Metoda zobrazi parametry
        /// </summary>
        private void OnParametersClick(object sender, RoutedEventArgs e)
        {
            diagnosticsWindow = new DiagnosticsWindow(mainWindow, ContentData, true);
            diagnosticsWindow.Show();
        }

        /// <summary>
        /// Metoda zobrazi registraci GPRS
        /// </summary>
        private void OnGprsRegistrationClick(object sender, RoutedEventArgs e)
        {
            // A fresh ContentDT with false as its second argument extracts only the GPRS group
            // stream, which then feeds REGISTRACEGPRSDATA.
            MemoryStream LOGBOOKFILE = new ContentDT(contentStream, false).Get(PacketGroup.REGISTRACEGPRS);
            REGISTRACEGPRSDATA REGISTRACEGPRSDATA = new REGISTRACEGPRSDATA(LOGBOOKFILE, 0u);

            gprsWindow = new GprsRegistrationWindow(mainWindow, REGISTRACEGPRSDATA);
            gprsWindow.Show();
        }

        /// <summary>
        /// metoda obsluhuje volani vyrobniho protokolu
        /// </summary>
        private void OnLogButtonClick(object sender, RoutedEventArgs e)
        {
            // Production info and production history use the same viewer; only the history flag
            // passed on differs.
            if (sender == secondaryLogButton)
            {
                ShowProductionInfo(ContentData.Get(PacketGroup.VYROBNIINFORMACE), false);
            }
            if (sender == eventLogButton)
            {
                ShowProductionInfo(ContentData.Get(PacketGroup.HISTORIEVYROBY), true);
            }
        }

        /// <summary>
        /// metoda zobrazi vyrobni informace
        /// promenny bLoadingHistory - predava se oknu nastaveni zarizeni
        /// </summary>
        /// <param name="data">data skupiny</param>
        /// <param name="bLoadingHistory">priznak nacteni historie</param>
        internal void ShowProductionInfo(MemoryStream data, bool bLoadingHistory)
        {
            // The group stream is parsed and shown modally, so this window waits until the
            // settings window is closed.
            VyrobniInformaceFabric VYROBNIINFORMACE = new VyrobniInformaceFabric(data, 0u);
            // ContentData.constParam is passed along, so ContentData must be the loaded file's
            // content.
            DeviceSettingsWindow nfHistorie = new DeviceSettingsWindow(mainWindow, VYROBNIINFORMACE, bLoadingHistory, true, ContentData.constParam);
            nfHistorie.ShowDialog();
        }

        /// <summary>
        /// Metoda zobrazi cas a informace zabezpeceneho pristroje
        /// </summary>
        private void OnAlarmsClick(object sender, RoutedEventArgs e)
        {
            // One group stream is read twice: once as a time value and once as device information.
            MemoryStream data = new ContentDT(contentStream, false).Get(PacketGroup.ZABEZPECENYPRISTROJ);
            DATETIMEFabric deviceTime = new DATETIMEFabric(data);
            INFORMACE_ZABEZPECENY_PRISTROJ deviceInfo = new INFORMACE_ZABEZPECENY_PRISTROJ(data);
            deviceTimeWindow = new DeviceTimeWindow(mainWindow, deviceTime, deviceInfo);
            // Device-side buttons are disabled because this time window shows stored file data
            // only.
            deviceTimeWindow.DisableButtons();
            deviceTimeWindow.Show();
        }

        /// <summary>
        /// Metoda zobrazi polozky SCADA
        /// </summary>
        private void OnScadaClick(object sender, RoutedEventArgs e)
        {
            // SCADA items are parsed on demand before the main window reads ContentData.scada.
            ContentData.Parse(PacketGroup.SCADA);
            mainWindow.ShowScadaItems(ContentData.scada);
        }

        /// <summary>
        /// Metoda vola konfiguraci modulu
        /// </summary>
        internal void OnDeviceSettingsClick(object sender, RoutedEventArgs e)
        {
            // ParameterSet is replaced on every call, even when the sender is not
            // deviceSettingsButton; this relies on KonfiguraceModulu being present, which the
            // button's enabled state ensures.
            mainWindow.ParameterSet = new ModuleList(ContentData.treeStructure.ZarizeniHW.KonfiguraceModulu);

            if (sender == deviceSettingsButton)
            {
                var KONFIGURATOR = new ModuleInfoWindow(mainWindow, ContentData.treeStructure);
                KONFIGURATOR.Show();
            }
        }

        /// <summary>
        /// Metoda zobrazi hesla, klice nebo ini soubor
        /// </summary>
        private void OnTextViewClick(object sender, RoutedEventArgs e)
        {
            // One text viewer serves three buttons; its options and table panels are hidden so
            // only outputBox is used.
            CompressibilityWindow Prohlizec = new CompressibilityWindow(mainWindow, false)
            {
                optionsPanel = { Visibility = Visibility.Collapsed },
                tableGrid = { Visibility = Visibility.Collapsed },
                Title = ResourceStrings.GetString(-103233563)
            };
            // Each branch parses its own group before reading the matching ContentData field.
            if (sender == passwordsButton)
            {
                ContentData.Parse(DT_Type.HESLA);
                Prohlizec.outputBox.Text = (mainWindow.BuildPasswordReport(ContentData.passwords));
            }
            if (sender == keysButton)
            {
                ContentData.Parse(DT_Type.KLICE);
                Prohlizec.outputBox.Text = (mainWindow.BuildCryptKeyReport(ContentData.keys));
            }
            if (sender == iniButton)
            {
                ContentData.Parse(DT_Type.INIFILE);
                Prohlizec.outputBox.Text = (ContentData.iniFile);
            }
            // Shown modally, so the viewer must be closed before this window responds again.
            Prohlizec.ShowDialog();
        }

        /// <summary>
        /// Metoda zobrazi porovnani archivu ve zvolenem casovem rozsahu
        /// </summary>
        internal void OnComparisonClick(object sender, RoutedEventArgs e)
        {
            // Used both as the dialog's constructor argument and as the result compared below, so
            // the comparison only runs when ShowDialog returns true.
            const bool sloupce = true;

            // zavolani okna pro vyber casoveho rozsahu
            TimeRangeDialog rangeDialog = new TimeRangeDialog(mainWindow, sloupce);

            if (rangeDialog.ShowDialog() == sloupce)
            {
                Cas_Od_Do casod_do = new Cas_Od_Do();
                // The chosen mode decides the time bounds that all three archive reads share.
                switch (rangeDialog.Selection.Mode)
                {
                    // All uses the fixed minimum and maximum time constants, so every record falls
                    // inside the range.
                    case ViewModes.ArchiveRange.All:
                        casod_do.casOd = new DATETIMEFabric(Constants.MIN_TIME_VALUE);
                        casod_do.casDo = new DATETIMEFabric(Constants.MAX_TIME_VALUE);
                        break;
                    // Interval takes the bounds chosen in the dialog unchanged.
                    case ViewModes.ArchiveRange.Interval:
                        casod_do.casOd = rangeDialog.Selection.Range.casOd;
                        casod_do.casDo = rangeDialog.Selection.Range.casDo;
                        break;
                    case ViewModes.ArchiveRange.None:
                        break;
                }

                // The wait cursor is reset once the chart window is shown, or once a failure
                // (an archive of the file without the columns removed here) is shown, as the
                // archive buttons' ProcessArchiveContent shows it.
                Mouse.OverrideCursor = Cursors.Wait;
                try
                {
                    archiveListWindow = new ArchiveWindow3(mainWindow, false);

                    // Operating archive rows in the range become a table, and its first column is
                    // dropped before charting.
                    DataTable tab_AH = Telves.Comms.Core.DataFabric.PARAM.SetDataTableFromArchiveStructure(Telves.Comms.Core.DataFabric.PARAM.CreateArchiveStructureFromDT(ContentData, ARCHIVETYPE.PROVOZNI, casod_do.casOd.GetDateTime(), casod_do.casDo.GetDateTime()));
                    tab_AH.Columns.RemoveAt(0);

                    // Same treatment for the operating-conditions archive.
                    DataTable tab_CC = Telves.Comms.Core.DataFabric.PARAM.SetDataTableFromArchiveStructure(Telves.Comms.Core.DataFabric.PARAM.CreateArchiveStructureFromDT(ContentData, ARCHIVETYPE.PROVOZNIPODMINEK, casod_do.casOd.GetDateTime(), casod_do.casDo.GetDateTime()));
                    tab_CC.Columns.RemoveAt(0);

                    DataTable tab_AC = Telves.Comms.Core.DataFabric.PARAM.SetDataTableFromArchiveStructure(Telves.Comms.Core.DataFabric.PARAM.CreateArchiveStructureFromDT(ContentData, ARCHIVETYPE.HODNOTYZMENASYSTEMNICH, casod_do.casOd.GetDateTime(), casod_do.casDo.GetDateTime()));
                    // After RemoveAt(0) the columns shift. For original columns 0 to 8, the three
                    // RemoveAt(1) calls drop originals 2, 3 and 4, and the two RemoveAt(2) calls
                    // drop 6 and 7, leaving originals 1, 5 and 8 onward. A table with too few
                    // columns throws, and the catch reports it.
                    tab_AC.Columns.RemoveAt(0);
                    tab_AC.Columns.RemoveAt(1);
                    tab_AC.Columns.RemoveAt(1);
                    tab_AC.Columns.RemoveAt(1);
                    tab_AC.Columns.RemoveAt(2);
                    tab_AC.Columns.RemoveAt(2);

                    // The reduced system-change table is turned into a one-row-per-time grid of 0
                    // and 1 flags for the chart.
                    DataTable tab_CC_Prep = BuildPivotTable(tab_AC);

                    // The chart gets the two archive tables and the pivot table.
                    DataChartWindow chartWindow = new DataChartWindow(ContentData, tab_AH, tab_CC, tab_CC_Prep)
                    {
                        WindowState = WindowState.Maximized
                    };
                    chartWindow.Show();
                }
                catch (Exception ex)
                {
                    mainWindow.ShowErrorMessage(CommonCore.Properties.Resources.sChybaOperace + ex.Message);
                }
                // Reset after either outcome, because the catch handles every exception raised in
                // the try.
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Turns a list of (time, condition) rows into one row per distinct time, with one Int32
        /// column per distinct condition set to 1 where that condition occurred and 0 otherwise.
        /// For input rows (t1,A), (t1,B), (t2,A) the result has columns time, A and B, with rows t1
        /// = 1,1 and t2 = 1,0. Empty input returns a table with only the time column and no rows.
        /// </summary>
        public static DataTable BuildPivotTable(DataTable e)
        {
            DataTable tabPomPRev = new DataTable();
            // The time column is typed DateTime, so each string assigned below is converted and
            // must be a parsable date.
            tabPomPRev.Columns.Add(ResourceStrings.GetString(-103259646), typeof(DateTime));

            // Počet skupin podmínek
            var uniqueCombColumns = new HashSet<string>();
            // First pass collects the distinct condition names; the HashSet drops duplicates, so
            // each becomes exactly one column.
            foreach (DataRow row in e.Rows)
            {
                string tagName = row[ResourceStrings.GetString(-103233547)].ToString();
                uniqueCombColumns.Add(tagName);
            }

            foreach (var itm in uniqueCombColumns)
            {
                // Condition columns are created before any row so new rows can be zeroed for every
                // condition.
                tabPomPRev.Columns.Add(itm, typeof(Int32));
            }

            foreach (DataRow row in e.Rows)
            {
                // datum a cas v retezovem formatu
                string datumCas = row[ResourceStrings.GetString(-103259646)].ToString();

                // nazev podminky
                string nazevPodminky = row[ResourceStrings.GetString(-103233547)].ToString();

                // zjistim, zda zaznam pro dany cas jiz existuje
                DataRow zaznam = null;
                // Linear search by text form: the stored DateTime's ToString is compared with the
                // input's time string, so rows merge only when both render the same. Each input
                // row scans the whole output, giving quadratic cost in the row count.
                foreach (DataRow t in tabPomPRev.Rows)
                    if (t[ResourceStrings.GetString(-103259646)].ToString() == datumCas) { zaznam = t; break; }

                // pokud zaznam pro dany cas jeste neexistuje, pak vytvoreni noveho s nulami
                if (zaznam == null)
                {
                    // A new time gets a row with every condition at 0 before its own condition is
                    // flagged.
                    zaznam = tabPomPRev.NewRow();
                    zaznam[ResourceStrings.GetString(-103259646)] = datumCas;
                    foreach (string fld in uniqueCombColumns)
                    {
                        zaznam[fld] = 0;
                    }

                    tabPomPRev.Rows.Add(zaznam);
                }

                // Setting 1 again for a repeated (time, condition) pair changes nothing, so
                // duplicate input rows are harmless.
                zaznam[nazevPodminky] = 1;
            }

            return tabPomPRev;
        }

        /// <summary>
        /// Metoda nacte seznam ulozenych souboru a vytvori pro ne tlacitka
        /// </summary>
        private void OnLoadArchiveClick(object sender, RoutedEventArgs e)
        {
            // Requires HaspInfo.jeJochecKlic even though the button is only made visible under
            // that flag.
            if (HaspInfo.jeJochecKlic)
            {
                archiveListPanel.Visibility = Visibility.Visible;
                // Query text is a resource prefix followed by the navigation's DefaultKey; a
                // failed read gives an empty table, so no buttons are added.
                string command = ResourceStrings.GetString(-103282520) + mainWindow.Navigation.DefaultKey;
                DataTable VŠECHNY_ŘÁDKY = mainWindow.Navigation.ReadTableOrEmpty(command);

                if (VŠECHNY_ŘÁDKY.Rows.Count > 0)
                {
                    for (int i = 0; i < VŠECHNY_ŘÁDKY.Rows.Count; i++)
                    {
                        Button button = new Button();
                        // Column 1 is the button caption, and columns 0, 2 and 3 make up the
                        // tooltip.
                        button.Content = (VŠECHNY_ŘÁDKY.Rows[i].ItemArray[1]);
                        // pokud file netahnut tak nepridavat
                        if (VŠECHNY_ŘÁDKY.Rows[i].ItemArray[4].ToString() != string.Empty)
                        {
                            // Only rows with a non-empty column 4 get a stream, decoded from the
                            // Base64 column named by the resource string; other buttons keep a
                            // null Tag.
                            button.Tag = (new MemoryStream(Convert.FromBase64String((string)VŠECHNY_ŘÁDKY.Rows[i].ItemArray[VŠECHNY_ŘÁDKY.Columns.IndexOf(ResourceStrings.GetString(-103233599))])));
                        }
                        button.Width = 150;
                        button.Height = 40;
                        button.Margin = new Thickness(2, 2, 2, 2);
                        button.Style = this.FindResource(ResourceStrings.GetString(-103271516)) as Style;
                        // The three values are joined with the same separator, which is also
                        // appended after the last one.
                        button.ToolTip = mainWindow.CreateErrorBanner(VŠECHNY_ŘÁDKY.Rows[i].ItemArray[0]?.ToString() + ResourceStrings.GetString(-103268015) + VŠECHNY_ŘÁDKY.Rows[i].ItemArray[2]?.ToString() + ResourceStrings.GetString(-103268015) + VŠECHNY_ŘÁDKY.Rows[i].ItemArray[3]?.ToString() + ResourceStrings.GetString(-103268015));
                        button.Click += (sar, di) =>
                        {
                            // The clicked button's Tag becomes contentStream; a null Tag makes
                            // TryLoadContent fail its null check and clear the window.
                            contentStream = (MemoryStream)((Button)sar).Tag;
                            TryLoadContent(contentStream);
                            // The selection label is updated even when the load fails.
                            selectedItemLabel.Content = (ResourceStrings.GetString(-103233644) + ((Button)sar).Content.ToString());
                        };
                        // A button is added only when column 0 contains one resource text and
                        // column 1 does not contain another; rows that fail the test are built but
                        // never shown.
                        if (VŠECHNY_ŘÁDKY.Rows[i].ItemArray[0].ToString().Contains(ResourceStrings.GetString(-103233574)) && !VŠECHNY_ŘÁDKY.Rows[i].ItemArray[1].ToString().Contains(ResourceStrings.GetString(-103233577)))
                        {
                            extraListPanel.Children.Add(button);
                        }
                    }
                }
            }
        }

        #endregion
    }
}
