/*
 * Lets a user open a saved device data file and inspect its parts. The file can come from a
 * dialog, from the constructor or from an account row loaded through mainWindow.ConfigReader.
 * Every load goes through LoadContent, which parses the stream into CurrentContent, runs MD5Check
 * and, on success, calls UpdateButtonStates so each button is enabled only when its archive or
 * packet group is present. The handlers then read CurrentContent, or rebuild a ContentDT from
 * contentStream, and pass the data to separate windows or to MainWindow. Key flags checked in
 * ApplyKeyVisibility decide which service tools are visible, and SaveEditedFile writes a modified
 * copy beside the source file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;
using System.IO;
using CommonCore;
using KeyManager;
using Telves.Comms.Core.DataFabric;
using LockManager;
using ChartKit;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Core;
using System.Security.Cryptography;
using System.Data;
using System.Windows.Controls.Ribbon;
using System.IO.Compression;
using static AHoHASP.HASP;

namespace App 
{ 
    /// <summary>
    /// Interaction logic for ArchiveWindow3.xaml
    /// </summary>
    public sealed partial class ArchiveWindow3 : Window
    {
        /// <summary>
        /// Parsed content that most handlers and UpdateButtonStates read. LoadContent replaces it
        /// on every load, and it is assigned before the checksum test, so a rejected stream still
        /// leaves it set to the rejected content.
        /// </summary>
        internal ContentDT CurrentContent;

        private MainWindow mainWindow;
        private GprsRegistrationWindow gprsWindow;
        private DiagnosticsWindow diagnosticsWindow;
        private ContentEditWindow contentEditWindow;
        private ReadingsWindow readingsWindow;
        private DeviceInfoWindow deviceInfoWindow;

        /// <summary>
        /// Replaced with a new ArchiveWindow on every archive or chart click; only the latest
        /// instance is kept here.
        /// </summary>
        internal ArchiveWindow archiveListWindow;

        /// <summary>
        /// Read by OnParametersClick: when false, this window closes itself after handing the
        /// parameters to the main window.
        /// </summary>
        internal bool stayOpen;

        /// <summary>
        /// Raw bytes of the loaded file or account. OnParametersClick, OnConfigClick, OnGprsClick
        /// and OnSecureDeviceClick build their own ContentDT from it instead of using
        /// CurrentContent.
        /// </summary>
        internal MemoryStream contentStream = new MemoryStream();

        /// <summary>
        /// Path of the file last opened through the dialog or the constructor; SaveEditedFile
        /// derives the output folder and file name from it.
        /// </summary>
        private string filePath = string.Empty;

        /// <summary>
        /// Used when no file is given: the window starts empty, with all buttons disabled until a
        /// file is opened.
        /// </summary>
        public ArchiveWindow3(MainWindow owner)
        {            
            InitializeComponent();

            WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;

            // mainWindow must be set before ApplyTooltips and ApplyKeyVisibility, because both
            // call into it.
            mainWindow = owner;
            ApplyTooltips();
            ApplyKeyVisibility();            
        }


        /// <summary>
        /// Opens the given file at once and hides the accounts panel. ApplyKeyVisibility is not
        /// called here, so the service label and tools panel keep the visibility declared in XAML.
        /// </summary>
        public ArchiveWindow3(MainWindow owner, String fileName)
        {
            InitializeComponent();

            WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                        
            // LoadFile builds tooltips through mainWindow, so the owner has to be stored first.
            mainWindow = owner;

            archiveAllButton.IsEnabled = false;
           
            fileInfoPanel.Visibility = Visibility.Collapsed;
            

            filePath = fileName;

            // A load that fails its checksum ends in ClearContent, leaving every button disabled.
            LoadFile(filePath);            
            
            ApplyTooltips();
        }


        /// <summary>
        /// Clears the export password held by the main window and hides the account-file panel
        /// until accounts are loaded. It also attaches warning tooltips to the chart and backup
        /// archive buttons.
        /// </summary>
        internal void ApplyTooltips()
        {           
            mainWindow.ClearExportPassword();
            archivePanel.Visibility = Visibility.Collapsed;

            chartButton.ToolTip = mainWindow.CreateWarningPanel(Theme.Constants.backupAccTooltip);
            allArchivesButton.ToolTip = mainWindow.CreateWarningPanel(Theme.Constants.LoadAccOnceTooltip);
        }


        /// <summary>
        /// Starts from a fully disabled, mostly hidden state and reveals parts by key. The service
        /// label and tools panel need jeTovarniKlic, the load-accounts button needs both
        /// jeTovarniKlic and jeJochecKlic, and the calendars button needs the Kalendare license
        /// feature. Enabling is left to UpdateButtonStates after a load.
        /// </summary>
        internal void ApplyKeyVisibility()
        {           
            DisableAllButtons();

            loadAccountsButton.Visibility = Visibility.Collapsed;
            fileInfoPanel.Visibility = Visibility.Collapsed;
            archiveInfoLabel.Visibility = Visibility.Collapsed;
            toolsPanel.Visibility = Visibility.Collapsed;
            archiveCombinedButton.Visibility = Visibility.Collapsed;            

            if (HaspInfo.jeTovarniKlic)
            {
                archiveInfoLabel.Visibility = Visibility.Visible;
                toolsPanel.Visibility = Visibility.Visible;

                if (HaspInfo.jeJochecKlic)
                {
                    loadAccountsButton.Visibility = Visibility.Visible;
                }
            }

            bool Kalendare = mainWindow.CheckLicenseFeature(DisplayMode.FeatureFlag.Kalendare);
            if (Kalendare)
            {
                archiveCombinedButton.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Returns true when the stream parses and passes MD5Check. When the check fails, a user
        /// with HaspInfo.Je_VYVOJ_CELY may still accept the content by answering OK. An empty
        /// stream, a failed check without that flag, or a declined prompt all clear the window and
        /// return false.
        /// </summary>
        public Boolean LoadContent(MemoryStream stream)
        {
            if (stream.Length > 0)
            {
                CurrentContent = new ContentDT(stream, true);
                if (CurrentContent.MD5Check() == TYPEERRORCOMMUNICATION.OK)
                {
                    UpdateButtonStates();
                    return true;
                }
                else
                {
                    // The && short-circuits, so the prompt is shown only when the Je_VYVOJ_CELY
                    // flag is set.
                    if (HaspInfo.Je_VYVOJ_CELY &&
                        mainWindow.AskUser(Theme.Constants.SE_name) == PARAM.EventReturn.OK)
                    {
                        UpdateButtonStates();
                        return true;
                    }
                }
            }

            ClearContent();
            return false;
        }

        /// <summary>
        /// Parses DT_part6 first because treeStructure is read immediately after. Each button is
        /// then enabled from IsArchiv or IsGroup on the current content, so a button is active only
        /// when its data exists in the file.
        /// </summary>
        internal void UpdateButtonStates()
        {
            CurrentContent.Parse(DT_Type.DT_part6);
            bool hasTree = CurrentContent.treeStructure != null;
            editButton.IsEnabled = hasTree;
            contentDetailButton.IsEnabled = hasTree;
            saveEditedButton.IsEnabled = hasTree;
            deviceInfoButton.IsEnabled = false;

            if (hasTree)
            {
                // Modules needs the module configuration inside ZarizeniHW. OnDeviceInfoClick
                // dereferences it without checks, so the button stays disabled unless both are
                // non-null.
                if (CurrentContent.treeStructure.ZarizeniHW != null && CurrentContent.treeStructure.ZarizeniHW.KonfiguraceModulu != null)
                {
                    deviceInfoButton.IsEnabled = true;
                }
            }

            archiveType5Button.IsEnabled = CurrentContent.IsArchiv(ARCHIVETYPE.UDALOSTI);
            archiveType6Button.IsEnabled = CurrentContent.IsArchiv(ARCHIVETYPE.SLOUPCOVY);
            archiveType7Button.IsEnabled = CurrentContent.IsArchiv(ARCHIVETYPE.MESICNI);
            archiveType10Button.IsEnabled = CurrentContent.IsArchiv(ARCHIVETYPE.DENNI);
            archiveType11Button.IsEnabled = CurrentContent.IsArchiv(ARCHIVETYPE.ELGAS);
            archiveType8Button.IsEnabled = CurrentContent.IsArchiv(ARCHIVETYPE.VS);
            archiveType0Button.IsEnabled = CurrentContent.IsArchiv(ARCHIVETYPE.HODINOVY);
            archiveType2Button.IsEnabled = CurrentContent.IsArchiv(ARCHIVETYPE.INTERVALOVY);
            archiveType9Button.IsEnabled = CurrentContent.IsArchiv(ARCHIVETYPE.TYDENNI);
            archiveType4Button.IsEnabled = CurrentContent.IsArchiv(ARCHIVETYPE.AGREG_MESICNI);
            archiveType3Button.IsEnabled = CurrentContent.IsArchiv(ARCHIVETYPE.AGREG_DENNI);
            archiveType1Button.IsEnabled = CurrentContent.IsArchiv(ARCHIVETYPE.AGREG_TYDENNI);
            configButton.IsEnabled = CurrentContent.IsGroup(PacketGroup.GroupData);

            parametersButton.IsEnabled = (CurrentContent.IsGroup(PacketGroup.GroupSystemData) &&
                                                                          CurrentContent.IsGroup(PacketGroup.GroupIdData));

            gprsButton.IsEnabled = CurrentContent.IsGroup(PacketGroup.GroupRegistrationGprs);
            archiveType13Button.IsEnabled = CurrentContent.IsArchiv(ARCHIVETYPE.REAL_TIME);
            archiveType12Button.IsEnabled = CurrentContent.IsArchiv(ARCHIVETYPE.SECUNDARNI);
            // Calendars mirrors the secondary archive button, since both run through the same
            // SaveArchiveFile branch in OnArchiveTypeClick.
            archiveCombinedButton.IsEnabled = archiveType12Button.IsEnabled;

            protocolAltButton.IsEnabled = CurrentContent.IsGroup(PacketGroup.GroupProductionData);
            protocolButton.IsEnabled = CurrentContent.IsGroup(PacketGroup.GroupPressuresStatisticsCS);
            secureDeviceButton.IsEnabled = CurrentContent.IsGroup(PacketGroup.GroupTechnological);
            scadaButton.IsEnabled = CurrentContent.IsGroup(PacketGroup.GroupScada);
            archiveType14Button.IsEnabled = CurrentContent.IsArchiv(ARCHIVETYPE.RTC);
            archiveType15Button.IsEnabled = CurrentContent.IsArchiv(ARCHIVETYPE.REG_RUND);
            // Passwords accepts either packet group, while Keys needs GroupPasswords itself.
            passwordsButton.IsEnabled = CurrentContent.IsGroup(PacketGroup.GroupConfigString) || CurrentContent.IsGroup(PacketGroup.GroupPasswords);
            keysButton.IsEnabled = CurrentContent.IsGroup(PacketGroup.GroupPasswords);
            iniFileButton.IsEnabled = CurrentContent.IsGroup(PacketGroup.GroupSkriptInfo);

            // The chart combines interval, VS and event archives, so all three must be present.
            // Otherwise the button is turned off.
            if (archiveType5Button.IsEnabled &&
                archiveType8Button.IsEnabled &&
                archiveType2Button.IsEnabled)
            {
                chartButton.IsEnabled = true;
            }
            else
            {
                chartButton.IsEnabled = false;
            }

            // The backup archive needs events, VS and daily archives together. For example, a file
            // holding events and VS but no daily archive leaves it disabled.
            if (archiveType5Button.IsEnabled &&
                archiveType8Button.IsEnabled &&
                archiveType10Button.IsEnabled)
            {
                allArchivesButton.IsEnabled = true;
            }
            else
            {
                allArchivesButton.IsEnabled = false;
            }

            // All archives is enabled when at least one of the fourteen listed archive buttons is
            // enabled; the RTC and rounding buttons are not counted.
            if (archiveType5Button.IsEnabled ||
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
                archiveAllButton.IsEnabled = true;
            }
            else
            {
                archiveAllButton.IsEnabled = false;
            }
        }


        /// <summary>
        /// Runs on every failed load: blanks the path label and its tooltip, disables all buttons
        /// and drops the export password held by the main window.
        /// </summary>
        internal void ClearContent()
        {
            filePathLabel.Content = string.Empty;
            this.filePathLabel.ToolTip = null;

            DisableAllButtons();
            mainWindow.ClearExportPassword();            
        }


        /// <summary>
        /// Turns off every content-dependent button; UpdateButtonStates then enables the ones the
        /// loaded file supports.
        /// </summary>
        private void DisableAllButtons()
        {           
            parametersButton.IsEnabled = false;

            deviceInfoButton.IsEnabled = false;

            configButton.IsEnabled = false;
            editButton.IsEnabled = false;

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

            contentDetailButton.IsEnabled = false;
            gprsButton.IsEnabled = false;
            archiveType13Button.IsEnabled = false;

            archiveType12Button.IsEnabled = false;
            archiveCombinedButton.IsEnabled = false;

            archiveAllButton.IsEnabled = false;

            protocolAltButton.IsEnabled = false;
            protocolButton.IsEnabled = false;
            secureDeviceButton.IsEnabled = false;
            scadaButton.IsEnabled = false;
            archiveType14Button.IsEnabled = false;
            archiveType15Button.IsEnabled = false;

            passwordsButton.IsEnabled = false;
            keysButton.IsEnabled = false;
            chartButton.IsEnabled = false;
            allArchivesButton.IsEnabled = false;
            iniFileButton.IsEnabled = false;
            saveEditedButton.IsEnabled = false;
        }




        public void OnReservedCommand(Object sender, ExecutedRoutedEventArgs e)
        {
           
        }

        public void OnCloseCommand(Object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }




        /// <summary>
        /// The accounts panel is hidden while a new file is chosen. It is shown again only under
        /// jeTovarniKlic and only when the path does not contain _2xString, the suffix
        /// SaveEditedFile adds to the copies it writes.
        /// </summary>
        private void OnOpenFileClick(Object sender, RoutedEventArgs e)
        {
            fileInfoPanel.Visibility = Visibility.Collapsed;

            Microsoft.Win32.OpenFileDialog fileDialog = new Microsoft.Win32.OpenFileDialog();
            fileDialog.Filter = Theme.Constants.DataConfigFileFilter;
            // Starts in the folder stored under NACTI_SOUBOR_ZAKAZKY and remembers the chosen one,
            // so the next dialog of that kind returns to the last used folder.
            DialogDirectoryCache.SetInitialDirectory(DialogDirectoryCache.DialogKind.NACTI_SOUBOR_ZAKAZKY, fileDialog, mainWindow.GetUnitLabel(DialogDirectoryCache.DialogKind.NACTI_SOUBOR_ZAKAZKY));

            // Cancelling or closing the dialog yields false or null, and GetValueOrDefault treats
            // both as no file chosen.
            if (fileDialog.ShowDialog().GetValueOrDefault())
            {
                DialogDirectoryCache.RememberDirectory(DialogDirectoryCache.DialogKind.NACTI_SOUBOR_ZAKAZKY, fileDialog);

                string filepath = System.IO.Path.GetFullPath(fileDialog.FileName);
                filePath = filepath;

                filePathLabel.Content = filepath;
                filePathLabel.ToolTip = mainWindow.CreateWarningPanel(filepath);

                // ContentDT reads the file and exposes its bytes as streamDtFile, which becomes
                // contentStream and is parsed again by LoadContent.
                ContentDT dataTable = new ContentDT(filepath);

                contentStream = dataTable.streamDtFile;

                // The result is not checked here; a failed load blanks the path label set above
                // through ClearContent.
                LoadContent(contentStream);

                if (HaspInfo.jeTovarniKlic)
                {
                    if (filePath.Contains(Theme.Constants._2xString) == false)
                    {
                        fileInfoPanel.Visibility = Visibility.Visible;
                    }
                }
            }
        }

        /// <summary>
        /// Same loading path as the dialog handler, but without the dialog and the accounts panel.
        /// </summary>
        private void LoadFile(String path)
        {
            ContentDT content = new ContentDT(path);

            contentStream = content.streamDtFile;

            filePathLabel.Content = path;
            filePathLabel.ToolTip = mainWindow.CreateWarningPanel(path);

            LoadContent(contentStream);
        }


        /// <summary>
        /// Each account button carries its decoded file bytes in Tag, set in OnLoadAccountsClick.
        /// Neither filePath nor the path label is changed here.
        /// </summary>
        private void OnAccountButtonClick(Object sender, RoutedEventArgs e)
        {
            contentStream = (MemoryStream)((Button)sender).Tag ?? new MemoryStream();

            LoadContent(contentStream);
            saveEditedButton.IsEnabled = false;

            selectedFileLabel.Content = Theme.Constants.DtFileName + ((Button)sender).Content.ToString();
        }


        /// <summary>
        /// Creates a new ArchiveWindow for each click and shows it for every button except
        /// secondary archive and calendars, which only call SaveArchiveFile. Each if compares the
        /// sender with one button, so at most one branch runs for any sender.
        /// </summary>
        internal void OnArchiveTypeClick(Object sender, RoutedEventArgs e)
        {
            archiveListWindow = new ArchiveWindow(mainWindow, false);

            if ((sender != archiveType12Button) && (sender != archiveCombinedButton))
            {
                archiveListWindow.Show();
            }

            if (sender == archiveType1Button)
            {
                archiveListWindow.BuildArchive(CurrentContent, ARCHIVETYPE.AGREG_TYDENNI);
            }

            if (sender == archiveType3Button)
            {
                archiveListWindow.BuildArchive(CurrentContent, ARCHIVETYPE.AGREG_DENNI);
            }

            if (sender == archiveType4Button)
            {
                archiveListWindow.BuildArchive(CurrentContent, ARCHIVETYPE.AGREG_MESICNI);
            }

            if (sender == archiveType9Button)
            {
                archiveListWindow.BuildArchive(CurrentContent, ARCHIVETYPE.TYDENNI);
            }

            if (sender == archiveType0Button)
            {
                archiveListWindow.BuildArchive(CurrentContent, ARCHIVETYPE.HODINOVY);
            }

            if (sender == archiveType6Button)
            {
                archiveListWindow.BuildArchive(CurrentContent, ARCHIVETYPE.SLOUPCOVY);
            }

            if (sender == archiveType7Button)
            {
                archiveListWindow.BuildArchive(CurrentContent, ARCHIVETYPE.MESICNI);
            }

            if (sender == archiveType2Button)
            {
                archiveListWindow.BuildArchive(CurrentContent, ARCHIVETYPE.INTERVALOVY);
            }

            if (sender == archiveType8Button)
            {
                archiveListWindow.BuildArchive(CurrentContent, ARCHIVETYPE.VS);
            }

            if (sender == archiveType10Button)
            {
                archiveListWindow.BuildArchive(CurrentContent, ARCHIVETYPE.DENNI);
            }

            if (sender == archiveType11Button)
            {
                archiveListWindow.BuildArchive(CurrentContent, ARCHIVETYPE.ELGAS);
            }

            if (sender == archiveType5Button)
            {
                archiveListWindow.BuildArchive(CurrentContent, ARCHIVETYPE.UDALOSTI);
            }


            if (sender == archiveType13Button)
            {
                archiveListWindow.BuildArchive(CurrentContent, ARCHIVETYPE.REAL_TIME);
            }

            if (sender == archiveType14Button)
            {
                archiveListWindow.BuildArchive(CurrentContent, ARCHIVETYPE.RTC);
            }

            if (sender == archiveType15Button)
            {
                archiveListWindow.BuildArchive(CurrentContent, ARCHIVETYPE.REG_RUND);
            }

            if (sender == archiveType12Button || sender == archiveCombinedButton)
            {
                archiveListWindow.SaveArchiveFile(CurrentContent);
            }

            if (sender == allArchivesButton)
            {
                archiveListWindow.BuildArchive(CurrentContent, ARCHIVETYPE.BACKUPOVACI);
            }

            // Builds nine types into one window, in a fixed order. The column, monthly, service,
            // real-time, secondary, RTC, rounding and backup archives are not among them.
            if (sender == archiveAllButton)
            {
                archiveListWindow.BuildArchive(CurrentContent, ARCHIVETYPE.AGREG_TYDENNI);
                archiveListWindow.BuildArchive(CurrentContent, ARCHIVETYPE.AGREG_DENNI);
                archiveListWindow.BuildArchive(CurrentContent, ARCHIVETYPE.AGREG_MESICNI);
                archiveListWindow.BuildArchive(CurrentContent, ARCHIVETYPE.TYDENNI);
                archiveListWindow.BuildArchive(CurrentContent, ARCHIVETYPE.HODINOVY);
                archiveListWindow.BuildArchive(CurrentContent, ARCHIVETYPE.INTERVALOVY);
                archiveListWindow.BuildArchive(CurrentContent, ARCHIVETYPE.VS);
                archiveListWindow.BuildArchive(CurrentContent, ARCHIVETYPE.DENNI);
                archiveListWindow.BuildArchive(CurrentContent, ARCHIVETYPE.UDALOSTI);
            }           

            // The main window keeps this tree as its selected tree. It is set after the archives
            // are built and before the title, which reads the station identity from the same tree.
            mainWindow.selectedTree = CurrentContent.treeStructure;

            // A single archive's title includes the archive name from BuildArchiveDescriptor. All
            // archives has no single descriptor, so its title shows only the station identity.
            if (sender != archiveAllButton)
            {
                archiveListWindow.Title = CommonCore.Properties.Resources.sArchiv
                                                 + ": [" + archiveListWindow.BuildArchiveDescriptor().Name + "] "
                                                 + mainWindow.BuildStationIdentity(CurrentContent.treeStructure) + " (&0)";
            }
            else
            {
                archiveListWindow.Title = CommonCore.Properties.Resources.sArchiv + " "
                                                 + mainWindow.BuildStationIdentity(CurrentContent.treeStructure) + " (&0)";
            }
        }


        /// <summary>
        /// Builds a fresh ContentDT from contentStream and hands its tree to the main window. It
        /// then closes the alarm and SCADA tabs and opens a ParameterWindow in the eScada tab, so
        /// an existing SCADA tab is replaced. Any exception is shown as an error message and leaves
        /// this window open.
        /// </summary>
        private void OnParametersClick(Object sender, RoutedEventArgs e)
        {
            try
            {
                ContentDT content = new ContentDT(contentStream, true);
                mainWindow.SetParamTree(content.treeStructure);

                mainWindow.CloseTab(mainWindow.GetTabTitle(DisplayMode.ConfigMode.eAlarms));
                mainWindow.CloseTab(mainWindow.GetTabTitle(DisplayMode.ConfigMode.eScada));

                mainWindow.DetailView = new ParameterWindow(mainWindow, content);

                mainWindow.DetailView.LoadContent(content);
                mainWindow.DetailView.State = DisplayMode.SourceKind.File;                  

                mainWindow.OpenTab(DisplayMode.ConfigMode.eScada, mainWindow.DetailView);

                if (!stayOpen)
                {
                    this.Close();
                    if (mainWindow.ExpiryWindow != null)
                    {
                        mainWindow.ExpiryWindow.WindowState = WindowState.Minimized;
                    }
                    
                }
            }
            catch (Exception ex)
            {
                mainWindow.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Passes the raw stream rather than CurrentContent, and hides the left panel and the
        /// export actions, leaving only the readings view.
        /// </summary>
        private void OnConfigClick(Object sender, RoutedEventArgs e)
        {
            readingsWindow = new ReadingsWindow(contentStream, mainWindow);

            readingsWindow.LeftPanel.Visibility = Visibility.Collapsed;
            readingsWindow.ExportActionsGrid.Visibility = Visibility.Collapsed;
            readingsWindow.Show();
        }

        private void OnEditClick(Object sender, RoutedEventArgs e)
        {
            contentEditWindow = new ContentEditWindow(mainWindow, CurrentContent, true);
            contentEditWindow.Show();
        }

        private void OnContentDetailClick(Object sender, RoutedEventArgs e)
        {
            diagnosticsWindow = new DiagnosticsWindow(mainWindow, CurrentContent, true);
            diagnosticsWindow.Show();
        }

        /// <summary>
        /// Reads the GPRS registration group from a ContentDT built from contentStream with false
        /// as its second argument, unlike the true used in LoadContent. The group bytes are decoded
        /// into REGISTRACEGPRSDATA for the registration window.
        /// </summary>
        private void OnGprsClick(Object sender, RoutedEventArgs e)
        {
            ContentDT content = new ContentDT(contentStream, false);

            MemoryStream ms = content.Get(PacketGroup.GroupRegistrationGprs);
            REGISTRACEGPRSDATA gG = new REGISTRACEGPRSDATA(ms);

            gprsWindow = new GprsRegistrationWindow(mainWindow, gG);
            gprsWindow.Show();
        }
        
        /// <summary>
        /// Both buttons share this handler. The flag passed on is true for pressure statistics
        /// (protocolButton) and false for production data (protocolAltButton).
        /// </summary>
        private void OnProtocolClick(Object sender, RoutedEventArgs e)
        {
            if (sender == protocolAltButton)
            {
                ShowProductionInfo(CurrentContent.Get(PacketGroup.GroupProductionData), false);
            }

            if (sender == protocolButton)
            {
                ShowProductionInfo(CurrentContent.Get(PacketGroup.GroupPressuresStatisticsCS), true);
            }
        }

        /// <summary>
        /// Shows the data modally, so control returns only after the dialog closes;
        /// CurrentContent.constParam is passed along with the stream.
        /// </summary>
        internal void ShowProductionInfo(MemoryStream stream, Boolean isPressureStatistics)
        {
            VyrobniInformaceFabric vyrobopris = new VyrobniInformaceFabric(stream);
            ConfigurationDialog frmInfo = new ConfigurationDialog(mainWindow, vyrobopris, isPressureStatistics, true,CurrentContent.constParam);
            frmInfo.ShowDialog();               
        }

        /// <summary>
        /// The technological group stream is given to DATETIMEFabric first and then to
        /// INFORMACE_ZABEZPECENY_PRISTROJ, both on the same MemoryStream instance. The device
        /// window is shown with its action buttons disabled.
        /// </summary>
        private void OnSecureDeviceClick(Object sender, RoutedEventArgs e)
        {
            ContentDT content = new ContentDT(contentStream, false);

            MemoryStream ms = content.Get(PacketGroup.GroupTechnological);
            DATETIMEFabric dateTime = new DATETIMEFabric(ms);
            INFORMACE_ZABEZPECENY_PRISTROJ tssss = new INFORMACE_ZABEZPECENY_PRISTROJ(ms);

            deviceInfoWindow = new DeviceInfoWindow(mainWindow, dateTime, tssss);

            deviceInfoWindow.DisableActionButtons();

            deviceInfoWindow.Show();
        }

        /// <summary>
        /// Stores the module configuration as mainWindow.CurrentTest on every call, but opens
        /// ModulesWindow only when the sender is the Modules button. UpdateButtonStates enables
        /// that button only when ZarizeniHW and KonfiguraceModulu are non-null.
        /// </summary>
        internal void OnDeviceInfoClick(Object sender, RoutedEventArgs e)
        {
            mainWindow.CurrentTest = new ModuleDirectory(CurrentContent.treeStructure.ZarizeniHW.KonfiguraceModulu);

            if (sender == deviceInfoButton)
            {
                ModulesWindow frmInfo = new ModulesWindow(mainWindow, CurrentContent.treeStructure);
                frmInfo.Show();             
            }
        }

        private

        void OnScadaClick(Object sender, RoutedEventArgs e)
        {
            // Parse fills CurrentContent.scada for this group, and the report is built from it
            // right after.
            CurrentContent.Parse(PacketGroup.GroupScada);
            mainWindow.BuildScadaReport(CurrentContent.scada);
        }

        /// <summary>
        /// Reuses PasswordDialog2 as a modal text viewer with its period and button panels hidden.
        /// Each button parses its own part of the content just before reading the field that part
        /// fills.
        /// </summary>
        private void OnTextInfoClick(Object sender, RoutedEventArgs e)
        {           
            PasswordDialog2 pwdWindow = new PasswordDialog2(mainWindow, false);

            pwdWindow.PeriodPanel.Visibility = Visibility.Collapsed;
            pwdWindow.ButtonsPanel.Visibility = Visibility.Collapsed;


            pwdWindow.Title = Theme.Constants.PasswordWindowTitle;

            if (sender == passwordsButton)
            {
                CurrentContent.Parse(DT_Type.DT_part7);
                pwdWindow.ContentTextBox.Text = mainWindow.BuildPasswordReport(CurrentContent.passwords);
            }

            if (sender == keysButton)
            {
                CurrentContent.Parse(DT_Type.DT_part10);
                pwdWindow.ContentTextBox.Text = mainWindow.BuildCryptKeyReport(CurrentContent.keys);
            }

            if (sender == iniFileButton)
            {
                CurrentContent.Parse(DT_Type.DT_part11);
                pwdWindow.ContentTextBox.Text = CurrentContent.iniFile;
            }

            pwdWindow.ShowDialog();
        }

        /// <summary>
        /// Asks for a time range, builds interval, VS and event tables for it, pivots the events
        /// and opens a chart window. With no interval chosen the range runs from
        /// Constants.MIN_TIME_VALUE to MAX_TIME_VALUE, and for the user choice it is copied from
        /// the dialog. For all other choices, time stays as new TimeRange() constructs it.
        /// </summary>
        internal void OnChartClick(Object sender, RoutedEventArgs e)
        {
            DateRangeDialog dateIntervalWindow = new DateRangeDialog(mainWindow, true);
            
            if (dateIntervalWindow.ShowDialog().GetValueOrDefault())
            {
                TimeRange time = new TimeRange();

                switch (dateIntervalWindow.Output.Kind)
                {
                    case DisplayMode.ArchiveKind.OD_DO_COMMUNICATION_INTERVAL_NONE:
                        time.casOd = new DATETIMEFabric(Constants.MIN_TIME_VALUE);
                        time.casDo = new DATETIMEFabric(Constants.MAX_TIME_VALUE);
                        break;

                    case DisplayMode.ArchiveKind.OD_DO_COMMUNICATION_INTERVAL_USER:                        
                        time.casOd = dateIntervalWindow.Output.Range.casOd;
                        time.casDo = dateIntervalWindow.Output.Range.casDo;                        
                        break;

                    case DisplayMode.ArchiveKind.OD_DO_COMMUNICATION_INTERVAL_ALL_CURRENT:                                              
                        break;

                    default:
                        break;
                }

                // Shows the wait cursor while the archive tables are built; it is reset after the
                // chart window is shown.
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

                archiveListWindow = new ArchiveWindow(mainWindow, false);

                DataTable dtInterval = PARAM.SetDataTableFromArchiveStructure(PARAM.CreateArchiveStructureFromDT(CurrentContent, ARCHIVETYPE.INTERVALOVY, time.casOd.GetDateTime(), time.casDo.GetDateTime()));
                // The first column is dropped from the interval and VS tables before they are
                // passed to ChartBookBuilder.
                dtInterval.Columns.RemoveAt(0);
                DataTable dtVS = PARAM.SetDataTableFromArchiveStructure(PARAM.CreateArchiveStructureFromDT(CurrentContent, ARCHIVETYPE.VS, time.casOd.GetDateTime(), time.casDo.GetDateTime()));
                dtVS.Columns.RemoveAt(0);
                DataTable dtAlarm = PARAM.SetDataTableFromArchiveStructure(PARAM.CreateArchiveStructureFromDT(CurrentContent, ARCHIVETYPE.UDALOSTI, time.casOd.GetDateTime(), time.casDo.GetDateTime()));

                // Traced on columns c0 to c7: removing 0 leaves c1 to c7, the three removals at 1
                // take c2, c3 and c4, and the two at 2 take c6 and c7. That leaves c1 and c5,
                // followed by any later columns. PivotArchiveTable reads the DATETIME and Tag2
                // columns by name, so those must survive, and the table needs at least eight
                // columns.
                dtAlarm.Columns.RemoveAt(0);
                dtAlarm.Columns.RemoveAt(1);
                dtAlarm.Columns.RemoveAt(1);
                dtAlarm.Columns.RemoveAt(1);
                dtAlarm.Columns.RemoveAt(2);
                dtAlarm.Columns.RemoveAt(2);

                DataTable dtAlarmPivot = PivotArchiveTable(dtAlarm);

                ChartBookBuilder.Book book = ChartBookBuilder.CreateBook(CurrentContent, dtInterval, dtVS, dtAlarmPivot);

                ChartWindow graf = new ChartWindow(book.GetIntervalData(), book.GetVsData(), book.GetEventData());
                graf.Show();

                System.Windows.Input.Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Turns an event table into one row per distinct time, with one int column per distinct
        /// Tag2 value. A cell is 1 where that tag occurred at that time and 0 otherwise. For
        /// example, rows (t1, A), (t1, B), (t2, A) give columns A and B, with row t1 holding A=1,
        /// B=1 and row t2 holding A=1, B=0. An empty source gives a table with only the DATETIME
        /// column.
        /// </summary>
        public static System.Data.DataTable PivotArchiveTable(System.Data.DataTable source)
        {
            DataTable ret = new DataTable();
            ret.Columns.Add(Theme.Constants.DATETIME, typeof(DateTime));

            // The HashSet keeps each tag once, so a duplicate tag adds no second column; column
            // order follows the set's enumeration.
            HashSet<String> colTags = new HashSet<String>();
            foreach (DataRow row in source.Rows)
            {
                String tag = row[Theme.Constants.Tag2].ToString();
                colTags.Add(tag);
            }
            foreach (String tag in colTags)
            {
                ret.Columns.Add(tag, typeof(int));
            }

            // Rows are matched by comparing the string form of a result row's DATETIME value with
            // the source's string, scanning the rows built so far.
            foreach (DataRow row in source.Rows)
            {
                string datetime = row[Theme.Constants.DATETIME].ToString();
                string tag = row[Theme.Constants.Tag2].ToString();

                DataRow retRow = null;
                foreach (DataRow rowRet in ret.Rows)
                {
                    if (rowRet[Theme.Constants.DATETIME].ToString() == datetime)
                    {
                        retRow = rowRet;
                        break;
                    }
                }

                // A new time gets a row with every tag preset to 0, so only tags that occur at
                // that time end up as 1. A repeated (time, tag) pair just sets 1 again.
                if (retRow == null)
                {
                    retRow = ret.NewRow();
                    retRow[Theme.Constants.DATETIME] = datetime;
                    foreach (String coltag in colTags)
                    {
                        retRow[coltag] = 0;
                    }
                    ret.Rows.Add(retRow);
                }

                retRow[tag] = 1;
            }

            return ret;
        }

        /// <summary>
        /// Adds one button per account row returned by the SQL built from SqlSelectLastAccounts and
        /// AccountCondition. The panel is not cleared first, so each click appends another set of
        /// buttons.
        /// </summary>
        private void OnLoadAccountsClick(Object sender, RoutedEventArgs e)
        {
            if (HaspInfo.jeJochecKlic)
            {
                archivePanel.Visibility = Visibility.Visible;

                string sqlSelect = Theme.Constants.SqlSelectLastAccounts + mainWindow.ConfigReader.AccountCondition;

                DataTable dtResults = mainWindow.RunQuery( sqlSelect );

                if (dtResults.Rows.Count > 0)
                {
                    for (int i = 0; i < dtResults.Rows.Count; i++)
                    {
                        Button btn = new Button();
                        btn.Content = dtResults.Rows[i].ItemArray[1];                        

                        // Tag is set only when column 4 is non-empty. The bytes are then decoded
                        // from Base64 out of the column named AccountToolBarButton, and
                        // OnAccountButtonClick loads them.
                        if (dtResults.Rows[i].ItemArray[4].ToString() != string.Empty)
                        {
                            btn.Tag = new MemoryStream(System.Convert.FromBase64String((string)dtResults.Rows[i].ItemArray[dtResults.Columns.IndexOf(Theme.Constants.AccountToolBarButton)]));
                        }

                        btn.Width = 150;
                        btn.Height = 40;
                        btn.Margin = new Thickness(2, 2, 2, 2);
                        btn.Style = this.FindResource(Theme.Constants.XceedWpfContentDialog) as Style;
                        // The tooltip joins columns 0, 2 and 3, each followed by a newline; the ?.
                        // operator turns a null cell into empty text.
                        btn.ToolTip = mainWindow.CreateWarningPanel(dtResults.Rows[i].ItemArray[0]?.ToString()
                            + Theme.Constants.NewLine
                            + dtResults.Rows[i].ItemArray[2]?.ToString()
                            + Theme.Constants.NewLine
                            + dtResults.Rows[i].ItemArray[3]?.ToString()
                            + Theme.Constants.NewLine);

                        btn.Click += new RoutedEventHandler(OnAccountButtonClick);

                        // Only rows whose column 0 contains InternetSmeter and whose column 1
                        // lacks DT are added to the panel; buttons built for other rows are never
                        // shown.
                        if (dtResults.Rows[i].ItemArray[0].ToString().Contains(Theme.Constants.InternetSmeter) &&
                            (dtResults.Rows[i].ItemArray[1].ToString().Contains(Theme.Constants.DT) == false))
                        {
                            fileButtonsPanel.Children.Add(btn);
                        }
                    }

                }
     
            }
        }

        /// <summary>
        /// Writes a copy next to the opened file. It sets the device language to JAZYK.AJ, empties
        /// Nazev and Oznaceni of every item from ListOfVeliciny, and serializes the tree back into
        /// the GroupSystemData block before calling MD5_DtFile. CurrentContent itself is changed in
        /// place, so the window keeps the edited content after saving.
        /// </summary>
        internal void SaveEditedFile()
        {
            // For a file named unit in folder D, the copy is saved in D as unit followed by
            // _2xString, with the _2xDataConfigFileExtension extension.
            string workingDirectory = System.IO.Path.GetDirectoryName(filePath);
            string nameOfFile = System.IO.Path.GetFileNameWithoutExtension(filePath);

            CurrentContent.destinationDT = workingDirectory;

            CurrentContent.treeStructure.SystemData.JazykPristroje = (Byte)JAZYK.AJ;

            List<PARAM.OBJEKTCISLODATA> lstVeliciny = CurrentContent.treeStructure.ListOfVeliciny();

            foreach (PARAM.OBJEKTCISLODATA velicina in lstVeliciny)
            {
                velicina.Nazev = String.Empty;
                velicina.Oznaceni = String.Empty;
            }

            // The block is written before MD5_DtFile runs, so whatever that call derives reflects
            // the new bytes.
            CurrentContent.zapisBlok(PacketGroup.GroupSystemData, CurrentContent.treeStructure.Serialize(), 0);
            CurrentContent.MD5_DtFile();
            CurrentContent.SaveToFile(nameOfFile + Theme.Constants._2xString, Theme.Constants._2xDataConfigFileExtension);

            string pathDtfile = System.IO.Path.Combine(workingDirectory, nameOfFile + Theme.Constants._2xDtFileExtension);
            mainWindow.ShowFileMessage(pathDtfile, CommonCore.Properties.Resources.sPrikazProveden);
        }

        private void OnSaveEditedClick(Object sender, RoutedEventArgs e)
        {
            SaveEditedFile();
        }        
    }
}
