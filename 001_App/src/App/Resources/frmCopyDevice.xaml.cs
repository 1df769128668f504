/*
 * Loads a binary device dump, checks and parses it, and enables only the buttons whose archive
 * types or packet groups the parsed content holds. A file from the open dialog, or a path passed
 * to the constructor, is copied into FileData. LoadContent then runs the MD5 check and builds
 * ContentData, and UpdateArchiveButtons sets each button's enabled state. A rejected file leads to
 * ClearContent, which disables everything again. The click handlers open viewer windows fed from
 * ContentData or from a new ContentDT over FileData, copy the content into mainWindow as a
 * modified hardware page, or build a three-archive report. One of those archives is pivoted by
 * BuildPivotTable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AHoHASP;
using Telves.Comms.Core.DataFabric;

namespace App.Resources
{
    /// <summary>
    /// Interaction logic for frmCopyDevice.xaml
    /// </summary>
    public sealed partial class frmCopyDevice : Window
    {
        /// <summary>
        /// Naparsovaný obsah souboru
        /// </summary>
        internal ContentDT ContentData;
        /// <summary>
        /// Soubor v binarním formátu
        /// </summary>
        internal MemoryStream FileData = new MemoryStream();
        /// <summary>
        /// Delegace na hlavní okno
        /// </summary>
        MainWindow mainWindow;
        /// <summary>
        /// Each click handler replaces the matching field with a new window, so earlier windows
        /// opened from here stay open on their own.
        /// </summary>
        RegistrationDialog registrationDialog;
        DiagnosticsDialog diagnosticsDialog;
        StatusWindow statusWindow;
        ParameterChartWindow parameterChartWindow;
        FirmwareView firmwareView;
        /// <summary>
        /// Replaced on every archive button click and on every report, so it refers only to the
        /// most recently opened archive window.
        /// </summary>
        internal ArchiveWindow archiveSelectWindow;
        /// <summary>
        /// When true, BtCopyDevice_Click closes this window after handing the content to mainWindow
        /// and minimises mainWindow.licenseWindow if there is one.
        /// </summary>
        internal bool closeOnSave;
        /// <summary>
        /// Full path of the file last opened, while lastPath keeps only its folder. lastPath is
        /// empty until the dialog has returned a file at least once.
        /// </summary>
        string fileName = String.Empty;
        string lastPath = String.Empty;

        /// <summary>
        /// InitializeComponent must run first so that the named controls exist. mainWindow must be
        /// assigned before SetupToolTips, which calls into it. ApplyLicenseVisibility leaves every
        /// button disabled until a file is loaded.
        /// </summary>
        public frmCopyDevice(MainWindow _mainWindow)
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            mainWindow = _mainWindow;
            SetupToolTips();
            ApplyLicenseVisibility();
        }


        /// <summary>
        /// konstruktor, který rovnou otevře zadaný soubor
        /// </summary>
        /// <param name="_mainWindow"></param>
        /// <param name="s"></param>
        public frmCopyDevice(MainWindow _mainWindow, string s)
        {
            // Opens the given file at once. The FileStream in BtOpenOtherBinFile throws from this
            // constructor if the path cannot be opened. ApplyLicenseVisibility is not called here,
            // so LicensePanel and ProductionInfoButton keep the visibility set in XAML.
            // SetupToolTips runs after the load, so its ClearErrorState call comes after anything
            // the load reported.
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            mainWindow = _mainWindow;
            this.SaveButton.IsEnabled = false;
            fileName = s;
            BtOpenOtherBinFile(fileName);
            SetupToolTips();
        }

        internal void SetupToolTips()
        {
            // Resets the main window's error display, hides the archive panel, and sets tooltips
            // on the two buttons whose enabling depends on several archives at once.
            mainWindow.ClearErrorState();
            this.ArchivePanel.Visibility = Visibility.Collapsed;
            this.ReportButton.ToolTip = mainWindow.CreateMessagePanel(ResourceLookup.GetString(1752803789));
            this.ArchiveButton16.ToolTip = mainWindow.CreateMessagePanel(ResourceLookup.GetString(1752803942));
        }

        /// <summary>
        /// Zobrazení panelů podle typu klíče
        /// </summary>
        internal void ApplyLicenseVisibility()
        {
            // Disables everything first, then shows the two license-dependent controls only for
            // the matching key flags. Visibility here is separate from the enabled state that
            // UpdateArchiveButtons sets later.
            DisableButtons();
            this.LicensePanel.Visibility = Visibility.Collapsed;
            this.ProductionInfoButton.Visibility = Visibility.Collapsed;
            if (HASP.HaspInfo.jeTovarniKlic)
            {
                this.LicensePanel.Visibility = Visibility.Visible;
            }
            if (HASP.HaspInfo.Je_USA_spoluprace)
            {
                this.ProductionInfoButton.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Naparsování načteného souboru.
        /// </summary>
        /// <returns></returns>
        public bool LoadContent(MemoryStream _ms)
        {
            // An empty stream skips parsing and goes straight to ClearContent, which returns
            // false.
            bool resault = _ms.Length > 0;
            if (resault)
            {
                ContentData = new ContentDT(_ms, true);
                // Only an OK result is accepted outright. For a key with Je_VYVOJ_CELY set, a bad
                // checksum prompts the user, and answering Ignore keeps the content as if it had
                // passed. Any other answer, and every other key, falls through to ClearContent.
                Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION err = ContentData.MD5Check();
                if (err == Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.OK)
                {
                    UpdateArchiveButtons();
                    return true;
                }
                else
                {
                    if (HASP.HaspInfo.Je_VYVOJ_CELY)
                    {
                        if (this.mainWindow.PromptUser("Nekorektní kontrolní součet u VÝVOJÁŘE;") == PARAM.EventReturn.Ignore)
                        {
                            UpdateArchiveButtons();
                            return true;
                        }
                    }

                }
            }
            // Reached on an empty stream or a rejected checksum. Every button ends up disabled,
            // although ContentData still refers to the rejected content.
            ClearContent();
            return false;
        }
        /// <summary>
        /// pokud je načtený soubor OK, meli bychom ho naparsovat
        /// </summary>
        internal void UpdateArchiveButtons()
        {
            // Parses with the Cyhla type before anything else, because treeStructure is read right
            // after. A null tree keeps the tree, config and device-config buttons disabled.
            ContentData.Parse(Telves.Comms.Core.Enums.DT_Type.Cyhla);
            bool lc = ContentData.treeStructure != null;

            this.ArchiveTreeButton.IsEnabled = lc;
            this.ConfigButton.IsEnabled = lc;
            // DeviceConfigButton needs both ZarizeniHW and KonfiguraceModulu, because
            // DeviceConfigButton_Click dereferences both without checking.
            this.DeviceConfigButton.IsEnabled = false;
            if (lc)
            {
                this.DeviceConfigButton.IsEnabled = false;
                if (ContentData.treeStructure.ZarizeniHW != null && ContentData.treeStructure.ZarizeniHW.KonfiguraceModulu != null)
                {
                    this.DeviceConfigButton.IsEnabled = true;
                }
            }
            // Each archive button mirrors the presence of one archive type. OnArchiveButtonClick
            // maps the same buttons to the same types, so the two lists must stay in step.
            this.ArchiveButton5.IsEnabled = ContentData.IsArchiv(Telves.Comms.Core.Enums.ARCHIVETYPE.HODINOVY_INV);
            this.ArchiveButton6.IsEnabled = ContentData.IsArchiv(Telves.Comms.Core.Enums.ARCHIVETYPE.TEST_MODE);
            this.ArchiveButton7.IsEnabled = ContentData.IsArchiv(Telves.Comms.Core.Enums.ARCHIVETYPE.POWER_DOWN);
            this.ArchiveButton10.IsEnabled = ContentData.IsArchiv(Telves.Comms.Core.Enums.ARCHIVETYPE.NOVE_UDALOSTI);
            this.ArchiveButton11.IsEnabled = ContentData.IsArchiv(Telves.Comms.Core.Enums.ARCHIVETYPE.HW_EVENT);
            this.ArchiveButton8.IsEnabled = ContentData.IsArchiv(Telves.Comms.Core.Enums.ARCHIVETYPE.AUTOMAT);
            this.ArchiveButton0.IsEnabled = ContentData.IsArchiv(Telves.Comms.Core.Enums.ARCHIVETYPE.HODINOVY);
            this.ArchiveButton2.IsEnabled = ContentData.IsArchiv(Telves.Comms.Core.Enums.ARCHIVETYPE.UNI);
            this.ArchiveButton9.IsEnabled = ContentData.IsArchiv(Telves.Comms.Core.Enums.ARCHIVETYPE.DENNI);
            this.ArchiveButton4.IsEnabled = ContentData.IsArchiv(Telves.Comms.Core.Enums.ARCHIVETYPE.ROK);
            this.ArchiveButton3.IsEnabled = ContentData.IsArchiv(Telves.Comms.Core.Enums.ARCHIVETYPE.MESIC);
            this.ArchiveButton1.IsEnabled = ContentData.IsArchiv(Telves.Comms.Core.Enums.ARCHIVETYPE.VYROVNANI);

            // Group buttons mirror packet groups in the content. ElgasGroupButton needs both GPRS
            // groups to be present.
            this.RawDataButton.IsEnabled = ContentData.IsGroup(Telves.Comms.Core.Drivers.ElgasII.PacketGroup.HW_SYS);
            this.ElgasGroupButton.IsEnabled = ContentData.IsGroup(Telves.Comms.Core.Drivers.ElgasII.PacketGroup.GPRS_MOD) && ContentData.IsGroup(Telves.Comms.Core.Drivers.ElgasII.PacketGroup.GPRS_MOD_PROTOKOL_GPRS);
            this.RegistrationButton.IsEnabled = ContentData.IsGroup(Telves.Comms.Core.Drivers.ElgasII.PacketGroup.REGISTRACE_GPRS);
            this.ArchiveButton13.IsEnabled = ContentData.IsArchiv(Telves.Comms.Core.Enums.ARCHIVETYPE.UDALOSTI);
            this.ArchiveButton12.IsEnabled = ContentData.IsArchiv(Telves.Comms.Core.Enums.ARCHIVETYPE.CTENI_EVENT);
            // ProductionInfoButton follows ArchiveButton12 because both lead to ExportArchive in
            // OnArchiveButtonClick.
            this.ProductionInfoButton.IsEnabled = this.ArchiveButton12.IsEnabled;
            this.Group146Button.IsEnabled = ContentData.IsGroup(Telves.Comms.Core.Drivers.ElgasII.PacketGroup.VYROBNI_INFORMACE);
            this.Group127Button.IsEnabled = ContentData.IsGroup(Telves.Comms.Core.Drivers.ElgasII.PacketGroup.VSTUPY5);
            this.Group108Button.IsEnabled = ContentData.IsGroup(Telves.Comms.Core.Drivers.ElgasII.PacketGroup.PIN);
            this.ScadaButton.IsEnabled = ContentData.IsGroup(Telves.Comms.Core.Drivers.ElgasII.PacketGroup.SCADA);
            this.ArchiveButton14.IsEnabled = ContentData.IsArchiv(Telves.Comms.Core.Enums.ARCHIVETYPE.KOMPRESNI_STANOVICE);
            this.ArchiveButton15.IsEnabled = ContentData.IsArchiv(Telves.Comms.Core.Enums.ARCHIVETYPE.VYVAZENI);
            this.PasswordListButton.IsEnabled = ContentData.IsGroup(Telves.Comms.Core.Drivers.ElgasII.PacketGroup.HESLA);

            // The report reads the UNI, AUTOMAT and HODINOVY_INV archives, so it is enabled only
            // when all three are present. This method sets these two buttons again on every load.
            ReportButton.IsEnabled = false;
            ArchiveButton16.IsEnabled = false;
            if (ArchiveButton5.IsEnabled && ArchiveButton8.IsEnabled && ArchiveButton2.IsEnabled)
            {
                ReportButton.IsEnabled = true;
            }
            // ArchiveButton16, which opens the VALIVE view, needs the HODINOVY_INV, AUTOMAT and
            // NOVE_UDALOSTI archives together.
            if (ArchiveButton5.IsEnabled && ArchiveButton8.IsEnabled && ArchiveButton10.IsEnabled)
            {
                ArchiveButton16.IsEnabled = true;
            }
            // SaveButton is enabled if any of these 14 archive buttons is enabled.
            // ArchiveButton14, 15 and 16 are not checked, so a file holding only
            // KOMPRESNI_STANOVICE leaves SaveButton disabled.
            if (ArchiveButton5.IsEnabled || ArchiveButton6.IsEnabled || ArchiveButton7.IsEnabled || ArchiveButton10.IsEnabled || ArchiveButton11.IsEnabled || ArchiveButton8.IsEnabled || ArchiveButton0.IsEnabled || ArchiveButton2.IsEnabled || ArchiveButton9.IsEnabled || ArchiveButton4.IsEnabled || ArchiveButton3.IsEnabled || ArchiveButton1.IsEnabled || ArchiveButton13.IsEnabled || ArchiveButton12.IsEnabled)
            {
                SaveButton.IsEnabled = true;
            }
            else
            {
                SaveButton.IsEnabled = false;
            }

        }
        /// <summary>
        /// Pokud chceme smazat, např. historii načteného souboru a přehrát další...
        /// </summary>
        internal void ClearContent()
        {
            // Clears only the label and the buttons. FileData and ContentData keep their contents
            // until the next load.
            FileNameLabel.Content = String.Empty;
            FileNameLabel.ToolTip = null;
            DisableButtons();
            mainWindow.ClearErrorState();
        }

        /// <summary>
        /// Zakázání všech tlačítek, dokud není načten platný soubor
        /// </summary>
        void DisableButtons()
        {
            // Covers every button that UpdateArchiveButtons can enable. A button added there needs
            // a line here, or it stays enabled after a rejected file.
            ElgasGroupButton.IsEnabled = false;
            DeviceConfigButton.IsEnabled = false;
            RawDataButton.IsEnabled = false;
            ArchiveTreeButton.IsEnabled = false;
            ArchiveButton1.IsEnabled = false;
            ArchiveButton3.IsEnabled = false;
            ArchiveButton4.IsEnabled = false;
            ArchiveButton9.IsEnabled = false;
            ArchiveButton2.IsEnabled = false;
            ArchiveButton0.IsEnabled = false;
            ArchiveButton6.IsEnabled = false;
            ArchiveButton8.IsEnabled = false;
            ArchiveButton10.IsEnabled = false;
            ArchiveButton7.IsEnabled = false;
            ArchiveButton11.IsEnabled = false;
            ArchiveButton5.IsEnabled = false;
            ConfigButton.IsEnabled = false;
            RegistrationButton.IsEnabled = false;
            ArchiveButton13.IsEnabled = false;
            ArchiveButton12.IsEnabled = false;
            ProductionInfoButton.IsEnabled = false;
            SaveButton.IsEnabled = false;
            Group146Button.IsEnabled = false;
            Group127Button.IsEnabled = false;
            Group108Button.IsEnabled = false;
            ScadaButton.IsEnabled = false;
            ArchiveButton14.IsEnabled = false;
            ArchiveButton15.IsEnabled = false;
            PasswordListButton.IsEnabled = false;
            ReportButton.IsEnabled = false;
            ArchiveButton16.IsEnabled = false;
        }

        /// <summary>
        /// Handler for a routed command whose execution does nothing in this window.
        /// </summary>
        public void OnNoOpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Kopírování načteného souboru do nastavení zařízení
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtCopyDevice_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Builds a second ContentDT instance over FileData instead of passing ContentData,
                // and hands its tree to the main window.
                ContentDT copy = new ContentDT(FileData, true);
                mainWindow.SetTreeStructure(copy.treeStructure);
                // Both hardware tabs are removed before the new hw page opens, so no earlier page
                // stays next to the copied content.
                mainWindow.RemoveTab(mainWindow.GetTabLabel(ConfigTables.ButtonId.hw_sys));
                mainWindow.RemoveTab(mainWindow.GetTabLabel(ConfigTables.ButtonId.hw));
                mainWindow.DetailView = new DetailPage(mainWindow, copy);
                mainWindow.DetailView.LoadContent(copy);
                DetailPage tmp = mainWindow.DetailView;
                // Marks the new page as Modified so the main window treats the copied settings as
                // unsaved.
                tmp.saveState = ConfigTables.SaveState.Modified;
                mainWindow.OpenPage(ConfigTables.ButtonId.hw, mainWindow.DetailView);
                if (closeOnSave)
                {
                    this.Close();
                    if (mainWindow.licenseWindow != null)
                    {
                        mainWindow.licenseWindow.WindowState = WindowState.Minimized;
                    }
                }
            }
            catch (Exception er)
            {
                // Any exception from parsing or page building is shown as a message, and this
                // window stays open.
                mainWindow.ShowError(er.Message);
            }
        }


        /// <summary>
        /// Appends to FileData without truncating it, and does not touch fileName or lastPath,
        /// which the constructor sets. The result of LoadContent is ignored; a rejected file shows
        /// only as disabled buttons.
        /// </summary>
        private void BtOpenOtherBinFile(string s)
        {
            using (FileStream fs = new FileStream(s, FileMode.Open, FileAccess.Read))
            {
                fs.CopyTo(FileData);
                FileNameLabel.Content = s;
                FileNameLabel.ToolTip = mainWindow.CreateMessagePanel(s);
                LoadContent(FileData);
            }
        }

        /// <summary>
        /// Stisknuté tlačítko - otevřít binární soubor
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtOpenFile_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            // Starts in mainWindow.ActiveVersion unless the factory-key rule below replaces it.
            dlg.InitialDirectory = mainWindow.ActiveVersion; //cesta jak otevřít v dialogu
            // Only a factory key reopens the dialog where the last file was. lastPath holds the
            // folder of that file.
            if (HASP.HaspInfo.jeTovarniKlic && lastPath != String.Empty)
            {
                dlg.InitialDirectory = lastPath; //cesta jak otevřít v dialogu
            }
            dlg.Filter = "Binary File (*.bin)|*.bin"; // Filter files by extension
            Nullable<bool> result = dlg.ShowDialog();
            // Process open file dialog box results
            if (result == true)
            {
                // The path is stored and shown before the file is read. lastPath therefore points
                // to this folder even if the content is later rejected.
                String fileName = System.IO.Path.GetFullPath(dlg.FileName);
                this.fileName = fileName;
                FileNameLabel.Content = fileName;
                FileNameLabel.ToolTip = mainWindow.CreateMessagePanel(fileName);
                this.lastPath = System.IO.Path.GetDirectoryName(fileName);
                System.IO.Stream dataStream;
                if ((dataStream = dlg.OpenFile()) != null)
                {
                    using (dataStream)
                    {
                        // SetLength(0) also moves FileData's position back to 0, so the copy
                        // starts at the beginning. Without it, a 1000-byte file opened after a
                        // 4000-byte one would be written after the old bytes, leaving 5000.
                        dataStream.Position = 0;
                        FileData.SetLength(0);
                        dataStream.CopyTo(FileData);
                    }
                }
                LoadContent(FileData);
            }
        }

        private void DeviceConfigButton_Click(object sender, RoutedEventArgs e)
        {
            // Sets the main window layout from the module configuration before deciding whether to
            // open the window. Only a click that comes from DeviceConfigButton itself opens
            // DeviceConfigWindow.
            mainWindow.Layout = new ModuleDirectory(ContentData.treeStructure.ZarizeniHW.KonfiguraceModulu);
            if (sender == DeviceConfigButton)
            {
                DeviceConfigWindow configWindow = new DeviceConfigWindow(mainWindow, ContentData.treeStructure);
                configWindow.Show();
            }
        }

        private void BtKopirBinToSoft_Click(object sender, RoutedEventArgs e)
        {
            // The chart window receives the raw FileData stream, with its left panel and action
            // grid hidden.
            parameterChartWindow = new ParameterChartWindow(FileData, mainWindow);
            parameterChartWindow.LeftPanel.Visibility = Visibility.Collapsed;
            parameterChartWindow.ActionGrid.Visibility = Visibility.Collapsed;
            parameterChartWindow.Show();
        }

        private void BtProperteesDevice(object sender, RoutedEventArgs e)
        {
            // Shows the parsed content in a StatusWindow. The third argument is passed as true.
            statusWindow = new StatusWindow(mainWindow, ContentData, true);
            statusWindow.Show();
        }

        private void RegistrationButton_Click(object sender, RoutedEventArgs e)
        {
            // Extracts the REGISTRACE_GPRS group from a new ContentDT over FileData, built with
            // false, and decodes it starting at offset 0.
            MemoryStream data = new ContentDT(FileData, false).Get(Telves.Comms.Core.Drivers.ElgasII.PacketGroup.REGISTRACE_GPRS);
            REGISTRACEGPRSDATA registration = new REGISTRACEGPRSDATA(data, 0u);
            registrationDialog = new RegistrationDialog(mainWindow, registration);
            registrationDialog.Show();
        }

        private void ConfigButton_Click(object sender, RoutedEventArgs e)
        {
            // Opens the diagnostics dialog on the parsed content. The third argument is passed as
            // true.
            diagnosticsDialog = new DiagnosticsDialog(mainWindow, ContentData, true);
            diagnosticsDialog.Show();
        }

        private void Group108Button_Click(object sender, RoutedEventArgs e)
        {
            // The same PIN stream feeds both the time decoder and the device-information decoder.
            // The view loads the data and disables its own buttons before it is shown.
            MemoryStream data = new ContentDT(FileData, false).Get(Telves.Comms.Core.Drivers.ElgasII.PacketGroup.PIN);
            DATETIMEFabric time = new DATETIMEFabric(data);
            INFORMACE_ZABEZPECENY_PRISTROJ info = new INFORMACE_ZABEZPECENY_PRISTROJ(data);
            firmwareView = new FirmwareView(mainWindow, time, info);
            firmwareView.LoadData();
            firmwareView.DisableButtons();
            firmwareView.Show();
        }

        private void ScadaButton_Click(object sender, RoutedEventArgs e)
        {
            // Unlike the registration and PIN handlers, this reads the SCADA group from
            // ContentData and passes the decoded object to the main window's report builder.
            SCADA scada = new SCADA(ContentData.Get(Telves.Comms.Core.Drivers.ElgasII.PacketGroup.SCADA));
            mainWindow.BuildScadaReport(scada);
        }

        /// <summary>
        /// Výpis uložených hesel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PasswordListButton_Click(object sender, RoutedEventArgs e)
        {
            // Parses with the Hesla type first so that ContentData.password is filled.
            ContentData.Parse(Telves.Comms.Core.Enums.DT_Type.Hesla);
            string text = ResourceLookup.GetString(1752812912);
            int count = 0;
            foreach (Password_ID password in ContentData.password.Password)
            {
                count++;
                text = text + password.ToString() + ResourceLookup.GetString(1752804316);
                // An extra resource string follows the 10th, 20th, 30th, 40th and 50th entries,
                // and none after that. With 23 passwords it appears twice, after the 10th and the
                // 20th.
                if (Telves.Comms.Core.Enums.In<int>(count, new int[] { 10, 20, 30, 40, 50 }))
                {
                    text += ResourceLookup.GetString(1752815692);
                }
            }
            mainWindow.ShowStatusMessage(text);
        }

        /// <summary>
        /// Shared by two buttons. Group127Button passes true as the gb flag and Group146Button
        /// passes false.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (sender == Group146Button)
            {
                ShowProductionInfo(ContentData.Get(Telves.Comms.Core.Drivers.ElgasII.PacketGroup.VYROBNI_INFORMACE), false);
            }
            if (sender == Group127Button)
            {
                ShowProductionInfo(ContentData.Get(Telves.Comms.Core.Drivers.ElgasII.PacketGroup.VSTUPY5), true);
            }
        }


        /// <summary>
        /// informace o výrobě pro OV a GB
        /// </summary>
        /// <param name="_ms"></param>
        /// <param name="gb"></param>
        internal void ShowProductionInfo(System.IO.MemoryStream _ms, bool gb)
        {
            // Decodes the group stream from offset 0 and opens a modal settings window with the
            // tree's ConstParam. ShowDialog blocks until that window closes.
            VyrobniInformaceFabric lc = new VyrobniInformaceFabric(_ms, 0u);
            DeviceSettingsWindow nad = new DeviceSettingsWindow(mainWindow, lc, gb, true, ContentData.treeStructure.ConstParam);
            nad.ShowDialog();
        }

        internal void OnArchiveButtonClick(object sender, RoutedEventArgs e)
        {
            // A new archive window is created on every click. Each branch below matches a single
            // sender, except SaveButton, which loads nine archive types into the same window.
            archiveSelectWindow = new ArchiveWindow(mainWindow, false);
            if (sender != ArchiveButton12 || sender != ProductionInfoButton)
            {
                archiveSelectWindow.Show();
            }
            if (sender == ArchiveButton1)
            {
                archiveSelectWindow.LoadContent(ContentData, Telves.Comms.Core.Enums.ARCHIVETYPE.VYROVNANI);
            }
            if (sender == ArchiveButton3)
            {
                archiveSelectWindow.LoadContent(ContentData, Telves.Comms.Core.Enums.ARCHIVETYPE.MESIC);
            }
            if (sender == ArchiveButton4)
            {
                archiveSelectWindow.LoadContent(ContentData, Telves.Comms.Core.Enums.ARCHIVETYPE.ROK);
            }
            if (sender == ArchiveButton9)
            {
                archiveSelectWindow.LoadContent(ContentData, Telves.Comms.Core.Enums.ARCHIVETYPE.DENNI);
            }
            if (sender == ArchiveButton0)
            {
                archiveSelectWindow.LoadContent(ContentData, Telves.Comms.Core.Enums.ARCHIVETYPE.HODINOVY);
            }
            if (sender == ArchiveButton6)
            {
                archiveSelectWindow.LoadContent(ContentData, Telves.Comms.Core.Enums.ARCHIVETYPE.TEST_MODE);
            }
            if (sender == ArchiveButton7)
            {
                archiveSelectWindow.LoadContent(ContentData, Telves.Comms.Core.Enums.ARCHIVETYPE.POWER_DOWN);
            }
            if (sender == ArchiveButton2)
            {
                archiveSelectWindow.LoadContent(ContentData, Telves.Comms.Core.Enums.ARCHIVETYPE.UNI);
            }
            if (sender == ArchiveButton8)
            {
                archiveSelectWindow.LoadContent(ContentData, Telves.Comms.Core.Enums.ARCHIVETYPE.AUTOMAT);
            }
            if (sender == ArchiveButton10)
            {
                archiveSelectWindow.LoadContent(ContentData, Telves.Comms.Core.Enums.ARCHIVETYPE.NOVE_UDALOSTI);
            }
            if (sender == ArchiveButton11)
            {
                archiveSelectWindow.LoadContent(ContentData, Telves.Comms.Core.Enums.ARCHIVETYPE.HW_EVENT);
            }
            if (sender == ArchiveButton5)
            {
                archiveSelectWindow.LoadContent(ContentData, Telves.Comms.Core.Enums.ARCHIVETYPE.HODINOVY_INV);
            }
            if (sender == ArchiveButton13)
            {
                archiveSelectWindow.LoadContent(ContentData, Telves.Comms.Core.Enums.ARCHIVETYPE.UDALOSTI);
            }
            if (sender == ArchiveButton14)
            {
                archiveSelectWindow.LoadContent(ContentData, Telves.Comms.Core.Enums.ARCHIVETYPE.KOMPRESNI_STANOVICE);
            }
            if (sender == ArchiveButton15)
            {
                archiveSelectWindow.LoadContent(ContentData, Telves.Comms.Core.Enums.ARCHIVETYPE.VYVAZENI);
            }
            if (sender == ArchiveButton12 || sender == ProductionInfoButton)
            {
                // Both buttons run ExportArchive instead of loading a single archive type.
                archiveSelectWindow.ExportArchive(ContentData);
            }
            if (sender == ArchiveButton16)
            {
                archiveSelectWindow.LoadContent(ContentData, Telves.Comms.Core.Enums.ARCHIVETYPE.VALIVE);
            }
            if (sender == SaveButton)
            {
                // Loads nine types one after another into the same window, in this order.
                archiveSelectWindow.LoadContent(ContentData, Telves.Comms.Core.Enums.ARCHIVETYPE.VYROVNANI);
                archiveSelectWindow.LoadContent(ContentData, Telves.Comms.Core.Enums.ARCHIVETYPE.MESIC);
                archiveSelectWindow.LoadContent(ContentData, Telves.Comms.Core.Enums.ARCHIVETYPE.ROK);
                archiveSelectWindow.LoadContent(ContentData, Telves.Comms.Core.Enums.ARCHIVETYPE.DENNI);
                archiveSelectWindow.LoadContent(ContentData, Telves.Comms.Core.Enums.ARCHIVETYPE.HODINOVY);
                archiveSelectWindow.LoadContent(ContentData, Telves.Comms.Core.Enums.ARCHIVETYPE.UNI);
                archiveSelectWindow.LoadContent(ContentData, Telves.Comms.Core.Enums.ARCHIVETYPE.AUTOMAT);
                archiveSelectWindow.LoadContent(ContentData, Telves.Comms.Core.Enums.ARCHIVETYPE.NOVE_UDALOSTI);
                archiveSelectWindow.LoadContent(ContentData, Telves.Comms.Core.Enums.ARCHIVETYPE.HODINOVY_INV);
            }
            // Runs for every sender and sets the main window's active tree and this window's title
            // from the device header.
            mainWindow.activeTree = ContentData.treeStructure;
            archiveSelectWindow.Title = AppResources.Text31 + ResourceLookup.GetString(1752816773) + mainWindow.BuildDeviceHeader(ContentData.treeStructure) + ResourceLookup.GetString(1752816798);
        }

        internal void OnReportClick(object sender, RoutedEventArgs e)
        {
            System.Data.DataTable returnTabelNow;
            System.Data.DataTable returnTableHourOrDay;
            System.Data.DataTable returnTableJenParam;
            // Everything below runs only when the modal date-range dialog returns true.
            DateRangeDialog bloger = new DateRangeDialog(mainWindow, true);
            if (bloger.ShowDialog() == true)
            {
                Telves.Comms.Core.Drivers.ElgasII.Cas_Od_Do axa = new Telves.Comms.Core.Drivers.ElgasII.Cas_Od_Do();
                switch (bloger.state.rangeMode)
                {
                    // Vse spans the whole time range by using the MIN and MAX time constants.
                    // Od_Do copies the user's selected range.
                    case ConfigTables.DateRangeMode.Vse:
                        {
                            axa.casOd = new DATETIMEFabric(Telves.Comms.Core.Constants.MIN_TIME_VALUE);
                            axa.casDo = new DATETIMEFabric(Telves.Comms.Core.Constants.MAX_TIME_VALUE);
                        }
                        break;
                    case ConfigTables.DateRangeMode.Od_Do:
                        {
                            axa.casOd = bloger.state.selectedRange.casOd;
                            axa.casDo = bloger.state.selectedRange.casDo;
                        }
                        break;
                    case ConfigTables.DateRangeMode.Od:
                        break;
                }
                // The wait cursor is set before the three archive queries and cleared only after
                // the chart window is shown.
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                archiveSelectWindow = new ArchiveWindow(mainWindow, false);
                // Each archive is filtered to the chosen range and turned into a DataTable, and
                // its first column is dropped.
                returnTabelNow = PARAM.SetDataTableFromArchiveStructure(PARAM.CreateArchiveStructureFromDT(ContentData, Telves.Comms.Core.Enums.ARCHIVETYPE.UNI, axa.casOd.GetDateTime(), axa.casDo.GetDateTime()));
                returnTabelNow.Columns.RemoveAt(0);
                returnTableHourOrDay = PARAM.SetDataTableFromArchiveStructure(PARAM.CreateArchiveStructureFromDT(ContentData, Telves.Comms.Core.Enums.ARCHIVETYPE.AUTOMAT, axa.casOd.GetDateTime(), axa.casDo.GetDateTime()));
                returnTableHourOrDay.Columns.RemoveAt(0);
                returnTableJenParam = PARAM.SetDataTableFromArchiveStructure(PARAM.CreateArchiveStructureFromDT(ContentData, Telves.Comms.Core.Enums.ARCHIVETYPE.HODINOVY_INV, axa.casOd.GetDateTime(), axa.casDo.GetDateTime()));
                returnTableJenParam.Columns.RemoveAt(0);
                // Each removal shifts later columns left, so the index order matters. With
                // original columns c0 to c8, RemoveAt(0) once, 1 three times and 2 twice leaves
                // c1, c5 and c8. If the order changes, different columns are removed.
                returnTableJenParam.Columns.RemoveAt(1);
                returnTableJenParam.Columns.RemoveAt(1);
                returnTableJenParam.Columns.RemoveAt(1);
                returnTableJenParam.Columns.RemoveAt(2);
                returnTableJenParam.Columns.RemoveAt(2);
                // Turns the remaining rows into one row per time value with a 0 or 1 cell for each
                // signal name.
                System.Data.DataTable Signaly = frmCopyDevice.BuildPivotTable(returnTableJenParam);
                // The chart gets the UNI table, the AUTOMAT table and the pivoted HODINOVY_INV
                // table, and opens maximised.
                DiagnosticsChartWindow vis = new DiagnosticsChartWindow(ContentData, returnTabelNow, returnTableHourOrDay, Signaly); //Pohled na součty
                vis.WindowState = WindowState.Maximized;
                vis.Show();
                System.Windows.Input.Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Builds one output row per distinct ŘÁDKY text and one int column per distinct sloupce
        /// value. A cell is 1 where that pair occurs and 0 otherwise. Input (t1,A), (t1,B), (t2,A)
        /// gives t1 with A=1, B=1 and t2 with A=1, B=0.
        /// </summary>
        public static System.Data.DataTable BuildPivotTable(System.Data.DataTable sDT)
        {

            System.Data.DataTable newDT = new System.Data.DataTable();
            newDT.Columns.Add("ŘÁDKY", typeof(DateTime));
            // The HashSet collapses repeated signal names, so each becomes exactly one column.
            HashSet<string> colNames = new HashSet<string>();
            foreach (System.Data.DataRow dr in sDT.Rows)
                colNames.Add(dr["sloupce"].ToString());
            foreach (string colName in colNames)
                newDT.Columns.Add(colName, typeof(int));
            foreach (System.Data.DataRow origRow in sDT.Rows)
            {
                string thisRowString = origRow["ŘÁDKY"].ToString();
                string thisColName = origRow["sloupce"].ToString();
                System.Data.DataRow thisNewRow = null;
                // Matches by comparing ToString forms with a linear scan, so every input row
                // checks all output rows built so far.
                foreach (System.Data.DataRow dr in newDT.Rows)
                {
                    if (dr["ŘÁDKY"].ToString() == thisRowString)
                    {
                        thisNewRow = dr;
                        break;
                    }
                }

                if (thisNewRow == null)
                {
                    thisNewRow = newDT.NewRow();
                    thisNewRow["ŘÁDKY"] = thisRowString;
                    // Every new row starts at 0 in each signal column, so signals that never occur
                    // at that time read 0 rather than DBNull.
                    foreach (string colName in colNames)
                        thisNewRow[colName] = 0;
                    newDT.Rows.Add(thisNewRow);
                }
                // A repeated time and signal pair only sets the same cell to 1 again.
                thisNewRow[thisColName] = 1;
            }

            return newDT;
        }



    }
}
