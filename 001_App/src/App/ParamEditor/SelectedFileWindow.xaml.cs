/*
 * Lets the user pick a device data file, or a stream attached to a source button, and open views
 * onto its contents. The chosen bytes become CurrentStream. LoadContent wraps them in a ContentDT
 * and checks the MD5. If the data is accepted, UpdateButtonStates enables only the buttons whose
 * archive or packet group is present; if it is rejected, ClearContent disables them all. Each
 * click handler then builds its own window, either from CurrentData or from a fresh ContentDT over
 * CurrentStream, and license flags decide which extra panels are visible. ShowReport combines
 * three archives into a comparison window, using PivotArchiveTable to turn event rows into a
 * time-by-event grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telves.Comms.Win;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.Drivers.ElgasII;
using CommonCore;

namespace App.ParamEditor
{
    public sealed partial class SelectedFileWindow : Window
    {
        /// <summary>
        /// LoadContent assigns this for every non-empty stream, even one that then fails the MD5
        /// check. The handlers that read it are reached only through buttons that
        /// UpdateButtonStates enables after an accepted load.
        /// </summary>
        internal ContentDT CurrentData;
        private MainWindow mainWindow;
        private GprsRegistrationWindow registrationWindow;
        private DeviceChannel treeWindow;
        private ConfigWindow configWindow;
        private TrendWindow trendWindow;
        private ProfileView profileView;
        internal ArchiveViewerWindow ArchiveViewer;
        /// <summary>
        /// Read only by OnSaveClick: when set, the window closes after the parameter tab has been
        /// opened.
        /// </summary>
        internal bool CloseAfterSave;
        /// <summary>
        /// Raw bytes of the current source. It starts empty, so LoadContent on it goes straight to
        /// ClearContent. The registration and security handlers build a fresh ContentDT from it
        /// instead of using CurrentData.
        /// </summary>
        internal MemoryStream CurrentStream = new MemoryStream();
        private string fileName = string.Empty;
        /// <summary>
        /// Folder of the last browsed file. It is used as the dialog's starting folder only when
        /// the factory-key flag is set and a file has already been browsed.
        /// </summary>
        private string lastDirectory = string.Empty;

        /// <summary>
        /// Used when no file is given: ApplyLicenseVisibility leaves every button disabled until a
        /// source is loaded.
        /// </summary>
        public SelectedFileWindow(MainWindow owner)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            mainWindow = owner;
            InitializeToolTips();
            ApplyLicenseVisibility();
        }

        /// <summary>
        /// Opens the given file at once. LoadFile runs before InitializeToolTips, so the imported
        /// key on the main window is cleared after the load. CombinedArchiveButton is disabled
        /// first, but an accepted load recomputes it in UpdateButtonStates.
        /// </summary>
        public SelectedFileWindow(MainWindow owner, string file)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            mainWindow = owner;
            CombinedArchiveButton.IsEnabled = false;
            fileName = file;
            LoadFile(fileName);
            InitializeToolTips();
        }

        /// <summary>
        /// Besides the two tooltips, this clears the imported key on the main window and collapses
        /// ToolPanel, so it has side effects beyond tooltips.
        /// </summary>
        internal void InitializeToolTips()
        {
            mainWindow.ClearImportedKey();
            ToolPanel.Visibility = Visibility.Collapsed;
            ReportButton.ToolTip = mainWindow.BuildErrorPanel("Zobrazit data archivu v tabulce");
            SpecialArchiveButton.ToolTip = mainWindow.BuildErrorPanel("Zobrazit nevyplen hodnoty ve vzorku");
        }

        /// <summary>
        /// All buttons are disabled first and the two license-gated controls are collapsed. Each
        /// becomes visible only when its flag is set. Visibility and enabled state are independent:
        /// UpdateButtonStates later decides whether a visible AllArchivesButton can be clicked.
        /// </summary>
        internal void ApplyLicenseVisibility()
        {
            DisableAllButtons();
            VendorPanel.Visibility = Visibility.Collapsed;
            AllArchivesButton.Visibility = Visibility.Collapsed;
            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
            {
                VendorPanel.Visibility = Visibility.Visible;
            }
            if (AHoHASP.HASP.HaspInfo.Je_USA_spoluprace)
            {
                AllArchivesButton.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Returns true when the stream is accepted, either because the MD5 check passes or because
        /// a user with the development flag confirms the dialog. An empty stream, for example one
        /// of length 0, skips parsing entirely and ends in ClearContent with false. A failed check
        /// without the flag, or a declined dialog, also ends there.
        /// </summary>
        public bool LoadContent(MemoryStream stream)
        {
            if (stream.Length > 0)
            {
                CurrentData = new ContentDT(stream, true);
                // Only NO_ERR counts as a pass. Any other result falls through to the development
                // override below.
                if (CurrentData.MD5Check() == TYPEERRORCOMMUNICATION.NO_ERR)
                {
                    UpdateButtonStates();
                    return true;
                }
                // The override dialog is offered only under this license flag. Everyone else gets
                // the stream rejected outright.
                if (AHoHASP.HASP.HaspInfo.Je_VYVOJ_CELY)
                {
                    if (mainWindow.AskUserConfirmation("Kontrola MD5") == PARAM.EventReturn.YES)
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
        /// Structure info is parsed first because the tree-based buttons depend on treeStructure
        /// being non-null. Each archive button then mirrors IsArchiv for its archive type, and each
        /// group button mirrors IsGroup for its packet group. The report buttons are derived from
        /// those results at the end.
        /// </summary>
        internal void UpdateButtonStates()
        {
            CurrentData.Parse(DT_Type.Structure_Info);
            bool vsechnoek = CurrentData.treeStructure != null;
            ConfigButton.IsEnabled = vsechnoek;
            TreeViewButton.IsEnabled = vsechnoek;
            // This starts off and needs both ZarizeniHW and KonfiguraceModulu to be present,
            // because OnModuleConfigClick dereferences both without checking.
            ModuleConfigButton.IsEnabled = false;
            if (vsechnoek)
            {
                if (CurrentData.treeStructure.ZarizeniHW != null && CurrentData.treeStructure.ZarizeniHW.KonfiguraceModulu != null)
                {
                    ModuleConfigButton.IsEnabled = true;
                }
            }

            Archive5Button.IsEnabled = CurrentData.IsArchiv(ARCHIVETYPE.ARCHIVE_SHORT);
            Archive6Button.IsEnabled = CurrentData.IsArchiv(ARCHIVETYPE.ARCHIVE_MIN);
            Archive7Button.IsEnabled = CurrentData.IsArchiv(ARCHIVETYPE.ARCHIVE_PLYN);
            Archive10Button.IsEnabled = CurrentData.IsArchiv(ARCHIVETYPE.ARCHIVE_PARAMETERS_CHANGE);
            Archive11Button.IsEnabled = CurrentData.IsArchiv(ARCHIVETYPE.ARCHIVE_PRAVDIVE_PRICTENI_KOREKCE);
            Archive8Button.IsEnabled = CurrentData.IsArchiv(ARCHIVETYPE.ARCHIVE_EVENTS);
            Archive0Button.IsEnabled = CurrentData.IsArchiv(ARCHIVETYPE.ARCHIVE_DAY);
            Archive2Button.IsEnabled = CurrentData.IsArchiv(ARCHIVETYPE.ARCHIVE_MONTH);
            Archive9Button.IsEnabled = CurrentData.IsArchiv(ARCHIVETYPE.ARCHIVE_EDITED_DAY);
            Archive4Button.IsEnabled = CurrentData.IsArchiv(ARCHIVETYPE.ARCHIVE_EDITED_SHORT);
            Archive3Button.IsEnabled = CurrentData.IsArchiv(ARCHIVETYPE.ARCHIVE_EDITED_HOUR);
            Archive1Button.IsEnabled = CurrentData.IsArchiv(ARCHIVETYPE.ARCHIVE_HOUR);

            DataTableButton.IsEnabled = CurrentData.IsGroup(PacketGroup.GPRS);
            // Save needs both the gas counter and the transducer groups. If either one is missing,
            // the button stays off.
            SaveButton.IsEnabled = CurrentData.IsGroup(PacketGroup.GAS_COUNTERS) && CurrentData.IsGroup(PacketGroup.TRANSDUCERS);
            RegistrationButton.IsEnabled = CurrentData.IsGroup(PacketGroup.GPRS_REGISTRATION);
            Archive13Button.IsEnabled = CurrentData.IsArchiv(ARCHIVETYPE.ARCHIVE_EDITED_EVENTS);
            Archive12Button.IsEnabled = CurrentData.IsArchiv(ARCHIVETYPE.ARCHIVE_INDIVIDAL);
            // Follows Archive12Button because OpenArchiveViewer handles both buttons the same way,
            // with AddIndividualArchives.
            AllArchivesButton.IsEnabled = Archive12Button.IsEnabled;
            ProductionDetailButton.IsEnabled = CurrentData.IsGroup(PacketGroup.FTPAPP2_FINAL);
            ProductionInfoButton.IsEnabled = CurrentData.IsGroup(PacketGroup.RADIO_INTERCONNECT);
            SecurityInfoButton.IsEnabled = CurrentData.IsGroup(PacketGroup.FTPAPP_MANUFACTUREDATA);
            DeviceInfoButton.IsEnabled = CurrentData.IsGroup(PacketGroup.FTPAPP_VELKAMORAVAINFO);
            Archive14Button.IsEnabled = CurrentData.IsArchiv(ARCHIVETYPE.ARCHIVE_PRUTOK);
            Archive15Button.IsEnabled = CurrentData.IsArchiv(ARCHIVETYPE.ARCHIVE_PRUTOK_EDITED);
            // Passwords is enabled by either password group, while Keys needs PASSWORDS_INI alone.
            PasswordsButton.IsEnabled = CurrentData.IsGroup(PacketGroup.PASSWORDS) || CurrentData.IsGroup(PacketGroup.PASSWORDS_INI);
            KeysButton.IsEnabled = CurrentData.IsGroup(PacketGroup.PASSWORDS_INI);
            // These three buttons correspond to the three archives ShowReport reads:
            // ARCHIVE_SHORT, ARCHIVE_EVENTS and ARCHIVE_MONTH.
            if (Archive5Button.IsEnabled && Archive8Button.IsEnabled && Archive2Button.IsEnabled)
            {
                ReportButton.IsEnabled = true;
            }
            else
            {
                ReportButton.IsEnabled = false;
            }
            // This branch and the one above switch their button on, and off when a needed
            // archive is missing.
            if (Archive5Button.IsEnabled && Archive8Button.IsEnabled && Archive10Button.IsEnabled)
            {
                SpecialArchiveButton.IsEnabled = true;
            }
            else
            {
                SpecialArchiveButton.IsEnabled = false;
            }
            // The combined view is enabled if any of these fourteen archive buttons is on.
            // Archive14 and Archive15 are not in the list, so a file holding only the flow
            // archives leaves it off.
            if (Archive5Button.IsEnabled || Archive6Button.IsEnabled || Archive7Button.IsEnabled || Archive10Button.IsEnabled || Archive11Button.IsEnabled ||
                Archive8Button.IsEnabled || Archive0Button.IsEnabled || Archive2Button.IsEnabled || Archive9Button.IsEnabled || Archive4Button.IsEnabled ||
                Archive3Button.IsEnabled || Archive1Button.IsEnabled || Archive13Button.IsEnabled || Archive12Button.IsEnabled)
            {
                CombinedArchiveButton.IsEnabled = true;
            }
            else
            {
                CombinedArchiveButton.IsEnabled = false;
            }
        }

        /// <summary>
        /// Only the label and the buttons are reset. CurrentData and CurrentStream keep whatever
        /// was last assigned.
        /// </summary>
        internal void ClearContent()
        {
            FileNameLabel.Content = string.Empty;
            FileNameLabel.ToolTip = null;
            DisableAllButtons();
            mainWindow.ClearImportedKey();
        }

        /// <summary>
        /// Turns off exactly the set of buttons that UpdateButtonStates sets. Panel and button
        /// visibility are left as they are.
        /// </summary>
        private void DisableAllButtons()
        {
            SaveButton.IsEnabled = false;
            ModuleConfigButton.IsEnabled = false;
            DataTableButton.IsEnabled = false;
            ConfigButton.IsEnabled = false;
            Archive1Button.IsEnabled = false;
            Archive3Button.IsEnabled = false;
            Archive4Button.IsEnabled = false;
            Archive9Button.IsEnabled = false;
            Archive2Button.IsEnabled = false;
            Archive0Button.IsEnabled = false;
            Archive6Button.IsEnabled = false;
            Archive8Button.IsEnabled = false;
            Archive10Button.IsEnabled = false;
            Archive7Button.IsEnabled = false;
            Archive11Button.IsEnabled = false;
            Archive5Button.IsEnabled = false;
            TreeViewButton.IsEnabled = false;
            RegistrationButton.IsEnabled = false;
            Archive13Button.IsEnabled = false;
            Archive12Button.IsEnabled = false;
            AllArchivesButton.IsEnabled = false;
            CombinedArchiveButton.IsEnabled = false;
            ProductionDetailButton.IsEnabled = false;
            ProductionInfoButton.IsEnabled = false;
            SecurityInfoButton.IsEnabled = false;
            DeviceInfoButton.IsEnabled = false;
            Archive14Button.IsEnabled = false;
            Archive15Button.IsEnabled = false;
            PasswordsButton.IsEnabled = false;
            KeysButton.IsEnabled = false;
            ReportButton.IsEnabled = false;
            SpecialArchiveButton.IsEnabled = false;
        }

        public void HandleCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Starts in the main window's export folder, or in the last browsed folder when the
        /// factory-key flag is set. A cancelled dialog leaves the current source untouched. On OK,
        /// the full path is recorded in fileName, the label and lastDirectory before the file is
        /// loaded.
        /// </summary>
        private void OnBrowseClick(object sender, RoutedEventArgs e)
        {
            bool rsltWFD = true;

            Microsoft.Win32.OpenFileDialog OpenFileDialog1 = new Microsoft.Win32.OpenFileDialog();
            OpenFileDialog1.InitialDirectory = mainWindow.ExportFolder;
            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic && lastDirectory != string.Empty)
            {
                OpenFileDialog1.InitialDirectory = lastDirectory;
            }
            OpenFileDialog1.Filter = "Data *.dat|*.dat|"+
                               "Data s pktem *.txt|*.txt";


            // ShowDialog returns a nullable bool, so comparing with true treats both cancel and
            // null as "no file chosen".
            if (OpenFileDialog1.ShowDialog() == rsltWFD)
            {
                string File = Path.GetFullPath(OpenFileDialog1.FileName);
                fileName = File;
                FileNameLabel.Content = File;
                FileNameLabel.ToolTip = mainWindow.BuildErrorPanel(File);
                lastDirectory = Path.GetDirectoryName(File);
                // Reading the file through this ContentDT only supplies streamDtFile. LoadContent
                // then builds a second ContentDT from that stream, which is the one that is
                // checked and kept.
                ContentDT contentDT = new ContentDT(File);
                CurrentStream = contentDT.streamDtFile;
                LoadContent(CurrentStream);
            }
        }

        /// <summary>
        /// Same load path as browsing, but fileName and lastDirectory are not touched here. The
        /// second constructor sets fileName itself.
        /// </summary>
        private void LoadFile(string path)
        {
            ContentDT contentDT = new ContentDT(path);
            CurrentStream = contentDT.streamDtFile;
            FileNameLabel.Content = path;
            FileNameLabel.ToolTip = mainWindow.BuildErrorPanel(path);
            LoadContent(CurrentStream);
        }

        /// <summary>
        /// The sender must be a Button whose Tag holds a MemoryStream, otherwise the cast throws.
        /// The source label is updated whether or not LoadContent accepts the stream.
        /// </summary>
        private void OnSourceButtonClick(object sender, RoutedEventArgs e)
        {
            CurrentStream = (MemoryStream)((System.Windows.Controls.Button)sender).Tag;
            LoadContent(CurrentStream);
            SourceLabel.Content = "Bud: " + ((System.Windows.Controls.Button)sender).Content.ToString();
        }

        /// <summary>
        /// Nothing is written to disk by this method itself. It builds a fresh ContentDT from
        /// CurrentStream, gives its tree to the main window and opens a ParameterWindow over it in
        /// the gas counters tab. Any exception along the way is reported through ShowError.
        /// </summary>
        private void OnSaveClick(object sender, RoutedEventArgs e)
        {
            try
            {
                ContentDT editeDT = new ContentDT(CurrentStream, true);
                mainWindow.SetCurrentTree(editeDT.treeStructure);
                // Both gas counter tabs are removed before the new one opens, so views of an
                // earlier source are dropped rather than left beside the new tab.
                mainWindow.RemoveTabByName(mainWindow.GetTabTitle(AppConstants.ActionCode.Gas_Counters_Raw_Values));
                mainWindow.RemoveTabByName(mainWindow.GetTabTitle(AppConstants.ActionCode.Gas_Counters));
                mainWindow.ActiveReportWindow = new ParameterWindow(mainWindow, editeDT);
                mainWindow.ActiveReportWindow.LoadContent(editeDT);
                mainWindow.ActiveReportWindow.sourceKind = AppConstants.SourceKind2.File;
                mainWindow.OpenTab(AppConstants.ActionCode.Gas_Counters, mainWindow.ActiveReportWindow);
                // When requested, this window closes first. The main window's expiry window is
                // then minimized if one exists.
                if (CloseAfterSave)
                {
                    this.Close();
                    if (mainWindow.ExpiryWindowInstance != null)
                    {mainWindow.ExpiryWindowInstance.WindowState = System.Windows.WindowState.Minimized;}
                }
            }
            catch (Exception ex)
            {
                mainWindow.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// ParameterTable is replaced on every call, but the channel window opens only when the
        /// sender is ModuleConfigButton. UpdateButtonStates enables that button only when both
        /// module configuration objects exist.
        /// </summary>
        private void OnModuleConfigClick(object sender, RoutedEventArgs e)
        {
            mainWindow.ParameterTable = new ModuleList(CurrentData.treeStructure.ZarizeniHW.KonfiguraceModulu);
            if (sender == ModuleConfigButton)
            {
                DeviceChannel deviceChannel = new DeviceChannel(mainWindow, CurrentData.treeStructure);
                deviceChannel.Show();
            }
        }

        private void OnConfigClick(object sender, RoutedEventArgs e)
        {
            configWindow = new ConfigWindow(mainWindow, CurrentData, true);
            configWindow.Show();
        }

        /// <summary>
        /// The registration group is extracted from a fresh ContentDT over CurrentStream, created
        /// with false rather than true. It is then decoded into the data shown by the registration
        /// window.
        /// </summary>
        private void OnRegistrationClick(object sender, RoutedEventArgs e)
        {
            MemoryStream rdoGrpGprsRegistration = new ContentDT(CurrentStream, false).Get(PacketGroup.GPRS_REGISTRATION);
            REGISTRACEGPRSDATA RDO_DEVICE_LOGGER = new REGISTRACEGPRSDATA(rdoGrpGprsRegistration, 0u);
            registrationWindow = new GprsRegistrationWindow(mainWindow, RDO_DEVICE_LOGGER);
            registrationWindow.Show();
        }

        /// <summary>
        /// One handler serves every archive button and always creates a new viewer. The viewer is
        /// shown immediately except for Archive12Button and AllArchivesButton, which only add the
        /// individual archives here. The archives matching the sender are then added, the main
        /// window's TreeSnapshot is set, and the title is built.
        /// </summary>
        internal void OpenArchiveViewer(object sender, RoutedEventArgs e)
        {
            ArchiveViewer = new ArchiveViewerWindow(mainWindow, false);
            if (sender != Archive12Button && sender != AllArchivesButton)
            {
                ArchiveViewer.Show();
            }
            if (sender == Archive1Button)
            {
                ArchiveViewer.AddArchive(CurrentData, ARCHIVETYPE.ARCHIVE_HOUR);
            }
            if (sender == Archive3Button)
            {
                ArchiveViewer.AddArchive(CurrentData, ARCHIVETYPE.ARCHIVE_EDITED_HOUR);
            }
            if (sender == Archive4Button)
            {
                ArchiveViewer.AddArchive(CurrentData, ARCHIVETYPE.ARCHIVE_EDITED_SHORT);
            }
            if (sender == Archive9Button)
            {
                ArchiveViewer.AddArchive(CurrentData, ARCHIVETYPE.ARCHIVE_EDITED_DAY);
            }
            if (sender == Archive0Button)
            {
                ArchiveViewer.AddArchive(CurrentData, ARCHIVETYPE.ARCHIVE_DAY);
            }
            if (sender == Archive6Button)
            {
                ArchiveViewer.AddArchive(CurrentData, ARCHIVETYPE.ARCHIVE_MIN);
            }
            if (sender == Archive7Button)
            {
                ArchiveViewer.AddArchive(CurrentData, ARCHIVETYPE.ARCHIVE_PLYN);
            }
            if (sender == Archive2Button)
            {
                ArchiveViewer.AddArchive(CurrentData, ARCHIVETYPE.ARCHIVE_MONTH);
            }
            if (sender == Archive8Button)
            {
                ArchiveViewer.AddArchive(CurrentData, ARCHIVETYPE.ARCHIVE_EVENTS);
            }
            if (sender == Archive10Button)
            {
                ArchiveViewer.AddArchive(CurrentData, ARCHIVETYPE.ARCHIVE_PARAMETERS_CHANGE);
            }
            if (sender == Archive11Button)
            {
                ArchiveViewer.AddArchive(CurrentData, ARCHIVETYPE.ARCHIVE_PRAVDIVE_PRICTENI_KOREKCE);
            }
            if (sender == Archive5Button)
            {
                ArchiveViewer.AddArchive(CurrentData, ARCHIVETYPE.ARCHIVE_SHORT);
            }
            if (sender == Archive13Button)
            {
                ArchiveViewer.AddArchive(CurrentData, ARCHIVETYPE.ARCHIVE_EDITED_EVENTS);
            }
            if (sender == Archive14Button)
            {
                ArchiveViewer.AddArchive(CurrentData, ARCHIVETYPE.ARCHIVE_PRUTOK);
            }
            if (sender == Archive15Button)
            {
                ArchiveViewer.AddArchive(CurrentData, ARCHIVETYPE.ARCHIVE_PRUTOK_EDITED);
            }
            if (sender == Archive12Button || sender == AllArchivesButton)
            {
                ArchiveViewer.AddIndividualArchives(CurrentData);
            }
            if (sender == SpecialArchiveButton)
            {
                ArchiveViewer.AddArchive(CurrentData, ARCHIVETYPE.ARCHIVE_MEASUREMENTS_GENERAL);
            }
            // Nine types are added in this order. MIN, PLYN, PRAVDIVE_PRICTENI_KOREKCE,
            // EDITED_EVENTS, the individual archives and the two flow archives are not among them.
            if (sender == CombinedArchiveButton)
            {
                ArchiveViewer.AddArchive(CurrentData, ARCHIVETYPE.ARCHIVE_HOUR);
                ArchiveViewer.AddArchive(CurrentData, ARCHIVETYPE.ARCHIVE_EDITED_HOUR);
                ArchiveViewer.AddArchive(CurrentData, ARCHIVETYPE.ARCHIVE_EDITED_SHORT);
                ArchiveViewer.AddArchive(CurrentData, ARCHIVETYPE.ARCHIVE_EDITED_DAY);
                ArchiveViewer.AddArchive(CurrentData, ARCHIVETYPE.ARCHIVE_DAY);
                ArchiveViewer.AddArchive(CurrentData, ARCHIVETYPE.ARCHIVE_MONTH);
                ArchiveViewer.AddArchive(CurrentData, ARCHIVETYPE.ARCHIVE_EVENTS);
                ArchiveViewer.AddArchive(CurrentData, ARCHIVETYPE.ARCHIVE_PARAMETERS_CHANGE);
                ArchiveViewer.AddArchive(CurrentData, ARCHIVETYPE.ARCHIVE_SHORT);
            }
            mainWindow.TreeSnapshot = CurrentData.treeStructure;
            // A single-archive title includes the active archive's name, while the combined view
            // gets the generic title. Both use the station header built from the same tree.
            if (sender != CombinedArchiveButton)
            {
                ArchiveViewer.Title = CommonCore.Properties.Resources.sArchiv + " - " + ArchiveViewer.GetActiveArchive().Name + " - Dolet: " + mainWindow.BuildStationHeader(CurrentData.treeStructure) + " dn";
            }
            else
            {
                ArchiveViewer.Title = CommonCore.Properties.Resources.sArchiv + " - Dolet: " + mainWindow.BuildStationHeader(CurrentData.treeStructure) + " dn";
            }
        }

        /// <summary>
        /// The trend window receives the raw stream rather than CurrentData, with its top panel and
        /// footer hidden.
        /// </summary>
        private void OpenDataTable(object sender, RoutedEventArgs e)
        {
            trendWindow = new TrendWindow(CurrentStream, mainWindow);
            trendWindow.topPanel.Visibility = Visibility.Collapsed;
            trendWindow.footerGrid.Visibility = Visibility.Collapsed;
            trendWindow.Show();
        }

        private void OpenTreeView(object sender, RoutedEventArgs e)
        {
            treeWindow = new DeviceChannel(mainWindow, CurrentData.treeStructure);
            treeWindow.Show();
        }

        /// <summary>
        /// Routes two buttons to one viewer. The final-production group is shown with false, the
        /// radio interconnect group with true.
        /// </summary>
        private void OnProductionInfoClick(object sender, RoutedEventArgs e)
        {
            if (sender == ProductionDetailButton)
            {
                ShowProductionInfo(CurrentData.Get(PacketGroup.FTPAPP2_FINAL), false);
            }
            if (sender == ProductionInfoButton)
            {
                ShowProductionInfo(CurrentData.Get(PacketGroup.RADIO_INTERCONNECT), true);
            }

        }

        /// <summary>
        /// The stream is decoded into production information and shown modally, together with the
        /// tree's ConstParam. Its caller reaches it only through buttons enabled when the matching
        /// group exists.
        /// </summary>
        internal void ShowProductionInfo(MemoryStream stream, bool isRadio)
        {
            VyrobniInformaceFabric FtpAppFinal = new VyrobniInformaceFabric(stream, 0u);
            App.DeviceEditor.IndikaceElektroniky infoWindow = new App.DeviceEditor.IndikaceElektroniky(mainWindow, FtpAppFinal, isRadio, true, CurrentData.treeStructure.ConstParam);
            infoWindow.ShowDialog();
        }

        /// <summary>
        /// The same manufacture-data stream is given to two decoders, one for a date-time and one
        /// for the secured-device info. FillContent runs before Show so the window opens already
        /// populated.
        /// </summary>
        private void ShowSecurityInfo(object sender, RoutedEventArgs e)
        {
            MemoryStream rdoGrpMeasureSettings = new ContentDT(CurrentStream, false).Get(PacketGroup.FTPAPP_MANUFACTUREDATA);
            DATETIMEFabric RDO_EDATE_INFO = new DATETIMEFabric(rdoGrpMeasureSettings);
            INFORMACE_ZABEZPECENY_PRISTROJ RDO_FACTORY_INFO = new INFORMACE_ZABEZPECENY_PRISTROJ(rdoGrpMeasureSettings);
            profileView = new ProfileView(mainWindow, RDO_EDATE_INFO, RDO_FACTORY_INFO);
            profileView.FillContent();
            profileView.Show();
        }

        /// <summary>
        /// The VELKAMORAVAINFO group is parsed on demand, and the resulting scada items are handed
        /// to the main window.
        /// </summary>
        private void ShowDeviceInfo(object sender, RoutedEventArgs e)
        {
            CurrentData.Parse(PacketGroup.FTPAPP_VELKAMORAVAINFO);
            mainWindow.ShowScadaItems(CurrentData.scada);
        }

        /// <summary>
        /// One modal text window serves both buttons. Passwords parses DT_Type.Passwords and Keys
        /// parses DT_Type.TamperKeys, each feeding its own report builder on the main window.
        /// </summary>
        private void ShowPasswords(object sender, RoutedEventArgs e)
        {
            TextReportWindow textWindow = new TextReportWindow(mainWindow, false);
            textWindow.TopPanel.Visibility = Visibility.Collapsed;
            textWindow.BottomPanel.Visibility = Visibility.Collapsed;
            textWindow.Title = "Hesla";
            if (sender == PasswordsButton)
            {
                CurrentData.Parse(DT_Type.Passwords);
                textWindow.ContentText.Text = mainWindow.BuildPasswordReport(CurrentData.passwords);
            }
            if (sender == KeysButton)
            {
                CurrentData.Parse(DT_Type.TamperKeys);
                textWindow.ContentText.Text = mainWindow.BuildCryptKeysReport(CurrentData.keys);
            }
            textWindow.ShowDialog();
        }

        /// <summary>
        /// Asks for a time range, where All spans the library's minimum and maximum time constants
        /// and Range takes the dialog's bounds. It then builds tables from ARCHIVE_MONTH,
        /// ARCHIVE_EVENTS and ARCHIVE_SHORT over that range. After the leading column of each table
        /// is dropped, the short-archive table is pivoted, and all three are passed to a maximized
        /// comparison window. The wait cursor covers the build and is reset after Show.
        /// </summary>
        internal void ShowReport(object sender, RoutedEventArgs e)
        {
            bool R = true;
            Cas_Od_Do casOdDo;
            DateRangeWindow rangeDialog = new DateRangeWindow(mainWindow, true);
            // A cancelled or closed range dialog returns something other than true, and nothing is
            // built.
            if (rangeDialog.ShowDialog() == R)
            {
                casOdDo = new Cas_Od_Do();
                switch (rangeDialog.Result.Mode)
                {
                    case AppConstants.ControlHandle.All:
                        casOdDo.casOd = new DATETIMEFabric(Telves.Comms.Core.Constants.MIN_TIME_VALUE);
                        casOdDo.casDo = new DATETIMEFabric(Telves.Comms.Core.Constants.MAX_TIME_VALUE);
                        break;
                    case AppConstants.ControlHandle.Range:
                        casOdDo.casOd = rangeDialog.Result.TimeRange.casOd;
                        casOdDo.casDo = rangeDialog.Result.TimeRange.casDo;
                        break;
                    case AppConstants.ControlHandle.SinceLast:
                        break;
                }
                Mouse.OverrideCursor = Cursors.Wait;
                ArchiveViewer = new ArchiveViewerWindow(mainWindow, false);
                DataTable dtDoubleHour = PARAM.SetDataTableFromArchiveStructure(
                    PARAM.CreateArchiveStructureFromDT(CurrentData, ARCHIVETYPE.ARCHIVE_MONTH, casOdDo.casOd.GetDateTime(), casOdDo.casDo.GetDateTime()));
                dtDoubleHour.Columns.RemoveAt(0);
                DataTable dtDoubleHourEdited = PARAM.SetDataTableFromArchiveStructure(
                    PARAM.CreateArchiveStructureFromDT(CurrentData, ARCHIVETYPE.ARCHIVE_EVENTS, casOdDo.casOd.GetDateTime(), casOdDo.casDo.GetDateTime()));
                dtDoubleHourEdited.Columns.RemoveAt(0);
                DataTable dtEvents = PARAM.SetDataTableFromArchiveStructure(
                    PARAM.CreateArchiveStructureFromDT(CurrentData, ARCHIVETYPE.ARCHIVE_SHORT, casOdDo.casOd.GetDateTime(), casOdDo.casDo.GetDateTime()));
                // Because indices shift after each removal, columns c0..c8 end up as c1, c5, c8.
                // Trace: removing 0 leaves c1..c8, three removals at 1 drop c2, c3 and c4, and two
                // at 2 drop c6 and c7. Any columns after c8 are kept. PivotArchiveTable needs
                // "Vznik události" and "ThisEvent" to be among those left.
                dtEvents.Columns.RemoveAt(0);
                dtEvents.Columns.RemoveAt(1);
                dtEvents.Columns.RemoveAt(1);
                dtEvents.Columns.RemoveAt(1);
                dtEvents.Columns.RemoveAt(2);
                dtEvents.Columns.RemoveAt(2);
                DataTable Dvd = PivotArchiveTable(dtEvents);

                ComparisonWindow comparisonWindow = new ComparisonWindow(CurrentData, dtDoubleHour, dtDoubleHourEdited, Dvd);
                comparisonWindow.WindowState = WindowState.Maximized;
                comparisonWindow.Show();
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Makes one row per distinct "Vznik události" value and one int column per distinct
        /// "ThisEvent" text, with 1 where that event occurs at that time and 0 elsewhere. For
        /// example, (t1,A), (t1,B), (t2,A) gives rows t1: A=1, B=1 and t2: A=1, B=0. Repeated pairs
        /// still give 1, not a count. Empty input returns only the time column, with no rows.
        /// </summary>
        public static DataTable PivotArchiveTable(DataTable EventHour)
        {
            DataTable dTable = new DataTable();
            dTable.Columns.Add("Vznik události", typeof(DateTime));
            HashSet<string> uniqueAlarms = new HashSet<string>();
            foreach (DataRow dr in EventHour.Rows)
            {
                uniqueAlarms.Add(dr["ThisEvent"].ToString());
            }

            // Event columns follow the HashSet's enumeration order, which is not guaranteed to
            // match the order in the input. An event text equal to "Vznik události" would collide
            // with the time column's name, and Columns.Add throws on a duplicate name.
            foreach (string nazvvaraantu in uniqueAlarms)
            {
                dTable.Columns.Add(nazvvaraantu, typeof(int));
            }
            foreach (DataRow dr in EventHour.Rows)
            {
                string sumAct = dr["Vznik události"].ToString();
                string sumActAlarm = dr["ThisEvent"].ToString();
                DataRow row = null;
                // Rows are matched by comparing the string form of the stored time. The search is
                // linear over the rows built so far, so the pivot grows quadratically with input
                // size.
                foreach (DataRow existing in dTable.Rows)
                {
                    if (existing["Vznik události"].ToString() == sumAct)
                    {
                        row = existing;
                        break;
                    }
                }
                if (row == null)
                {
                    row = dTable.NewRow();
                    // The string is assigned into a DateTime-typed column, so DataRow converts it
                    // on assignment. Later comparisons use the converted value's ToString.
                    row["Vznik události"] = sumAct;
                    foreach (string nazvvaraantu in uniqueAlarms)
                    {
                        row[nazvvaraantu] = 0;
                    }
                    dTable.Rows.Add(row);
                }
                row[sumActAlarm] = 1;
            }
            return dTable;
        }
    }
}
