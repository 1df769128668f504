/*
 * Manages the main window's detail windows and tabs, and loads the local project tables.
 * OpenDetailWindow places a ParameterWindow on the left or right half of the primary screen.
 * UpdateFrameVisibility collapses that window's three CommToggle controls through
 * HideDeviceImages, shows some of them from the device's channel list, and then lets
 * UpdateNodeVisibility override them by the type of CurrentNode. OpenTab and RemoveTabByName keep
 * OpenTabCount and the empty-state image in step as MainTabs items come and go, and GetTabTitle
 * supplies the names that RemoveTabByName matches. ReadDataAsync obtains device metadata and fills
 * ParameterTable, and LoadProjectData loads or recreates the tables under DataFolder, resetting
 * them all if any step throws.
 */
using System.Data;

namespace App.ParamEditor
{
    /// <summary>
    /// MainWindow
    /// </summary>
    public sealed partial class MainWindow : System.Windows.Window
    {
        #region Open a new second window

        /// <summary>
        /// Function for opening new windows
        /// </summary>
        /// <param name="cn">Device name</param>
        /// <param name="ch">True-left window / False-right window</param>
        internal void OpenDetailWindow(string cn, bool ch)
        {
            double size = System.Windows.SystemParameters.PrimaryScreenWidth;
            double size1 = System.Windows.SystemParameters.PrimaryScreenHeight;
            // Each window gets half the primary screen width. On a 1920 by 1080 screen, k is 960
            // and q is 1080.
            double k = size / 2;
            double q = size1;

            // The window is built with this main window as its owner argument and the device name,
            // so it can call back into the methods below.
            ParameterWindow w = new ParameterWindow(this, cn);

            // The two branches differ only in Left and in the title lookup entry. The left window
            // starts at x = 0 and the right one at x = k, so a pair fills the screen side by side.
            if (ch == true)
            {
                w.Width = k;
                // The height is 40 less than the full screen height, for example 1080 - 40 = 1040.
                w.Height = q - 40;
                w.Left = 0;
                w.Top = 0;

                // The title is the window's own title, then a lookup text, then the device name.
                // Left and right windows use different lookup entries.
                w.Title = w.Title + StringLookup.Get(-787190426) + cn;
            }
            else
            {
                w.Width = k;
                w.Height = q - 40;
                w.Left = k;
                w.Top = 0;

                w.Title = w.Title + StringLookup.Get(-787190447) + cn;
            }

            // Show is non-modal and returns at once, so several detail windows can be open
            // together.
            w.Show();
        }
        #endregion

        #region Change the visibility of objects

        /// <summary>
        /// Function to set the visibility of objects 
        /// </summary>
        internal void HideStartupImages()
        {
            // Collapsed, unlike Hidden, also removes these images from layout, so they take no
            // space.
            this.HomeIcon.Visibility = System.Windows.Visibility.Collapsed;
            this.NoDeviceImage.Visibility = System.Windows.Visibility.Collapsed;
            this.HelpIcon.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Shows the frames available for the channels of the device
        /// </summary>
        internal void UpdateFrameVisibility(ParameterWindow wi, DeviceInfo2[] channels)
        {
            // If either argument is null nothing changes, and UpdateNodeVisibility is not run
            // either.
            if (wi != null && channels != null)
            {
                // The loop below only ever sets Visible. Resetting first keeps toggles that a
                // previous device showed from staying visible.
                HideDeviceImages(wi);

                if (channels != null)
                {
                    for (int i = 0; i < channels.Length; i++)
                    {
                        ushort ot = channels[i].Number;

                        // A channel with Number 0x8800 shows CommToggle3 only on Channel 0xA4 and
                        // CommToggle4 only on Channel 0xA6. Any other channel value with that
                        // number shows neither.
                        if (ot == 0x8800 && channels[i].Channel == 0xA4)
                            wi.CommToggle3.Visibility = System.Windows.Visibility.Visible;

                        if (ot == 0x8800 && channels[i].Channel == 0xA6)
                            wi.CommToggle4.Visibility = System.Windows.Visibility.Visible;

                        // Any of these ten Number values shows CommToggle2, whatever the Channel
                        // field holds.
                        if (ot == 0x9000 || ot == 0x9001 || ot == 0x9002 || ot == 0x9003 || ot == 0x8401 || ot == 0x9005 || ot == 0x9006 || ot == 0x9007 || ot == 0x9008 || ot == 0x9004)
                            wi.CommToggle2.Visibility = System.Windows.Visibility.Visible;
                    }
                }

                // This runs after the channel pass, so its Collapsed assignments win over anything
                // the loop made visible.
                UpdateNodeVisibility(wi);
            }
        }

        /// <summary>
        /// Hide to default states
        /// </summary>
        public void HideDeviceImages(ParameterWindow wi)
        {
            wi.CommToggle2.Visibility = System.Windows.Visibility.Collapsed;
            wi.CommToggle3.Visibility = System.Windows.Visibility.Collapsed;
            wi.CommToggle4.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Display tabs 
        /// </summary>
        public void UpdateNodeVisibility(ParameterWindow wi)
        {
            // DEFAULT - always view diagnostics
            if (IsSensorNode(CurrentNode) || IsDeviceNode(CurrentNode))
                wi.CommToggle2.Visibility = System.Windows.Visibility.Visible;

            // DEFAULT - always watch wizard
            if (IsRootNode(CurrentNode) || IsSensorNode(CurrentNode))
                wi.CommToggle3.Visibility = System.Windows.Visibility.Visible;

            //###################################
            // If inside E2
            if (IsSensorNode(CurrentNode))
            {
                // For a sensor node, CommToggle4 is collapsed and then shown again only when
                // Je_VYVOJ_CELY is true, whatever the channel pass set.
                wi.CommToggle4.Visibility = System.Windows.Visibility.Collapsed;

                if (AHoHASP.HASP.HaspInfo.Je_VYVOJ_CELY)
                    wi.CommToggle4.Visibility = System.Windows.Visibility.Visible;
            }


            //If Ecoman
            if (IsDeviceNode(CurrentNode))
            {
                // A device node hides toggles 3 and 4 even though the first block above may have
                // shown toggle 2 for it.
                wi.CommToggle3.Visibility = System.Windows.Visibility.Collapsed;
                wi.CommToggle4.Visibility = System.Windows.Visibility.Collapsed;
            }

            // if developer
            if (AHoHASP.HASP.HaspInfo.Je_VYVOJ_CELY)
            {
                // With Je_VYVOJ_CELY set, CommToggle2 is shown for every node type. Toggles 3 and
                // 4 are forced on only for a group node.
                wi.CommToggle2.Visibility = System.Windows.Visibility.Visible;

                if (IsGroupNode(CurrentNode))
                {
                    wi.CommToggle3.Visibility = System.Windows.Visibility.Visible; // Je-li ELCOR tak zobrazi je i vizard i FW vytezeni \\
                    wi.CommToggle4.Visibility = System.Windows.Visibility.Visible;
                }
            }

            // This final check reads the detail window's own ParamTree, not CurrentNode. When
            // Umi_ELCOR3 is false, toggles 3 and 4 end collapsed whatever the earlier steps did.
            // For example, a sensor node with Je_VYVOJ_CELY true would have all three visible,
            // then lose 3 and 4 here. CommToggle2 is never collapsed in this method.
            if (wi.ParamTree.SystemData.Umi_ELCOR3 == false)
            {
                wi.CommToggle3.Visibility = System.Windows.Visibility.Collapsed;
                wi.CommToggle4.Visibility = System.Windows.Visibility.Collapsed;
            }
            //###################################
        }

        /// <summary>
        /// ELCOR 3 role
        /// </summary>
        public bool IsGroupNode(Telves.Comms.Core.DataFabric.PARAM.TreeStructure XTypZarizeni)
        {
            // Each of these four node checks compares SystemData.Typ with one enum value, so the
            // argument and its SystemData must not be null. A node matches at most one of them.
            return XTypZarizeni.SystemData.Typ == Telves.Comms.Core.Enums.TYP.ELCOR3;
        }

        /// <summary>
        /// Ecoman role
        /// </summary>
        public bool IsRootNode(Telves.Comms.Core.DataFabric.PARAM.TreeStructure XTypZarizeni)
        {
            return XTypZarizeni.SystemData.Typ == Telves.Comms.Core.Enums.TYP.ECOMAN;
        }

        /// <summary>
        /// E2 role
        /// </summary>
        public bool IsSensorNode(Telves.Comms.Core.DataFabric.PARAM.TreeStructure XTypZarizeni)
        {
            return XTypZarizeni.SystemData.Typ == Telves.Comms.Core.Enums.TYP.E2;
        }

        /// <summary>
        /// Ecoman BT role
        /// </summary>
        public bool IsDeviceNode(Telves.Comms.Core.DataFabric.PARAM.TreeStructure XTypZarizeni)
        {
            return XTypZarizeni.SystemData.Typ == Telves.Comms.Core.Enums.TYP.ECOMANBT;
        }

        /// <summary>
        /// CDVEL role
        /// </summary>
        public bool IsStateConstant(Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATAKONST XTypZarizeni)
        {
            // These four checks test Typ directly on a SYSTEMDATAKONST rather than on a tree
            // node's SystemData.
            return XTypZarizeni.Typ == Telves.Comms.Core.Enums.TYP.CDVEL;
        }

        /// <summary>
        /// ELCOR role
        /// </summary>
        public bool IsLimitConstant(Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATAKONST XTypZarizeni)
        {
            return XTypZarizeni.Typ == Telves.Comms.Core.Enums.TYP.ELCOR;
        }

        /// <summary>
        /// EM3-O role
        /// </summary>
        public bool IsRangeConstant(Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATAKONST XTypZarizeni)
        {
            return XTypZarizeni.Typ == Telves.Comms.Core.Enums.TYP.EM3O;
        }

        /// <summary>
        /// EM3-OX role
        /// </summary>
        public bool IsFlagConstant(Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATAKONST XTypZarizeni)
        {
            return XTypZarizeni.Typ == Telves.Comms.Core.Enums.TYP.EM3OX;
        }
        #endregion

        #region Download binary files FW and SP

        /// <summary>
        /// FW download function
        /// </summary>
        internal async System.Threading.Tasks.Task<Telves.Comms.Core.Drivers.structReadData> ReadDataAsync(Telves.Comms.Core.Drivers.structReadData request, bool forceReload)
        {
            Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATAKONST metadata = null;
            Telves.Comms.Core.Drivers.structReadData cachedResult = default(Telves.Comms.Core.Drivers.structReadData);
            // ParameterTable stays null until a new table is built below, so if the capability
            // check throws, no earlier table remains.
            this.ParameterTable = null;
            // Metadata comes from one of three places. With neither constParam nor device, it is
            // read asynchronously through the current connection. With a device only, it is read
            // on the dispatcher for that request. Otherwise the request's own constParam is used
            // and cachedResult stays default.
            if (request.constParam == null && request.device == null)
            {
                cachedResult = await this.ExecuteDeviceOperationAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.ReadParam, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.None, null);
                metadata = cachedResult.constParam;
            }
            else if (request.constParam == null)
            {
                cachedResult = this.ReadOnDispatcher(request, Telves.Comms.Core.Drivers.ElgasII.COMMAND.ReadParam, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.None, null);
                metadata = cachedResult.constParam;
            }
            else
            {
                metadata = request.constParam;
            }
            // The metadata is cast to OBJEKTDATA, and the read stops with an exception whose
            // message comes from the resource strings when Umi_ELCOR3 is false.
            if (!((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)metadata).Umi_ELCOR3)
            {
                throw new System.Exception(Telves.Comms.Core.ResourceString.GetString(StringLookup.Get(-787217792)));
            }
            // When forceReload is set, locally stored configuration bytes are tried first. Null
            // bytes leave ParameterTable null, so the device read below runs instead.
            if (forceReload)
            {
                byte[] data = this.LoadConfigurationBytes(metadata);
                if (data != null)
                {
                    this.ParameterTable = new ModuleList(data);
                }
            }
            // This branch runs when forceReload is false or the local load returned null. The
            // module read's dataObject must be a MODULYINFO, or the cast throws.
            if (this.ParameterTable == null)
            {
                Telves.Comms.Core.Drivers.structReadData moduleResult = await this.ReadDataInitAsync(request);
                this.ParameterTable = new ModuleList((Telves.Comms.Core.DataFabric.PARAM.MODULYINFO)moduleResult.dataObject);
            }
            // The caller receives the metadata read result, not the module read. When constParam
            // came with the request, this is the default value.
            return cachedResult;
        }

        /// <summary>
        /// SW download function
        /// </summary>
        internal async System.Threading.Tasks.Task<Telves.Comms.Core.Drivers.structReadData> ReadDataInitAsync(Telves.Comms.Core.Drivers.structReadData input)
        {
            // The module information (a MODULYINFO), read from the device and stored with its
            // tree in the export folder.
            return await this.ReadModuleInfoAsync(input);
        }
        #endregion

        #region Detect if the tab is already open and interchange

        /// <summary>
        /// tab exist or interchange
        /// </summary>
        /// <param name="tabSearchName"></param>
        public void RemoveTabByName(string tabSearchName)
        {
            // Tabs are matched by their TabItem Name. Each match is removed and decrements
            // OpenTabCount.
            for (int i = 0; i < MainTabs.Items.Count; i++)
            {
                if (tabSearchName == ((System.Windows.Controls.TabItem)this.MainTabs.Items[i]).Name)
                {
                    this.MainTabs.Items.Remove(this.MainTabs.Items[i]);
                    this.OpenTabCount--;

                    // When the last counted tab closes, the empty-state image that OpenTab hid is
                    // shown again.
                    if (this.OpenTabCount == 0)
                    {
                        EmptyStateImage.Visibility = System.Windows.Visibility.Visible;
                    }

                    // Closing certain tabs also drops the window references tied to them. The
                    // wizard tab clears all three references, and the others clear one each.
                    if (GetTabTitle(AppConstants.ActionCode.DeviceConnection) == tabSearchName)
                        this.ActiveToolWindow = null;

                    if (GetTabTitle(AppConstants.ActionCode.Wizard) == tabSearchName)
                    {
                        this.ActiveDeviceWindow = null;
                        this.ActiveToolWindow = null;
                        this.ActiveReportWindow = null;
                    }

                    if (GetTabTitle(AppConstants.ActionCode.Parameters) == tabSearchName)
                        this.ActiveReportWindow = null;
                }
            }

            // After removal the last remaining tab is selected. With no tabs left, the selection
            // is untouched.
            if (this.MainTabs.Items.Count > 0)
                MainTabs.SelectedIndex = MainTabs.Items.Count - 1;
        }
        #endregion

        #region Translate a variable of type TAB to a string

        /// <summary>
        /// Returns the tab name of an action
        /// </summary>
        public string GetTabTitle(AppConstants.ActionCode icn)
        {
            // Each code maps to the same lookup key that OpenTab passes as the second argument to
            // AddTab for that code. A code not listed here yields an empty string, which matches
            // no tab name.
            switch (icn)
            {
                case AppConstants.ActionCode.InstantValues:
                    return StringLookup.Get(-787190436);
                case AppConstants.ActionCode.Archives:
                    return StringLookup.Get(-787190451);
                case AppConstants.ActionCode.Modem:
                    return StringLookup.Get(-787190468);
                case AppConstants.ActionCode.FactoryDiagnostics:
                    return StringLookup.Get(-787190483);
                case AppConstants.ActionCode.Status:
                    return StringLookup.Get(-787190519);
                case AppConstants.ActionCode.DeviceConnection:
                    return StringLookup.Get(-787190279);
                case AppConstants.ActionCode.Passwords:
                    return StringLookup.Get(-787190291);
                case AppConstants.ActionCode.DefaultPasswords:
                    return StringLookup.Get(-787190332);
                case AppConstants.ActionCode.EncryptionKeys:
                    return StringLookup.Get(-787190347);
                case AppConstants.ActionCode.Wizard:
                    return StringLookup.Get(-787190381);
                case AppConstants.ActionCode.ModulesE3:
                    return StringLookup.Get(-787190397);
                case AppConstants.ActionCode.Parameters:
                    return StringLookup.Get(-787190669);
                case AppConstants.ActionCode.Time:
                    return StringLookup.Get(-787190688);
                case AppConstants.ActionCode.DtFile:
                    return StringLookup.Get(-787190701);
                case AppConstants.ActionCode.DbFile:
                    return StringLookup.Get(-787190689);
                case AppConstants.ActionCode.Settings:
                    return StringLookup.Get(-787190709);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Selected index tab
        /// </summary>
        internal int GetSafeSelectedIndex(System.Windows.Controls.TabControl atb)
        {
            // SelectedIndex is -1 when nothing is selected. Mapping it to 0 gives callers an index
            // they can use, although an empty control still returns 0.
            int ik = atb.SelectedIndex;

            if (ik == -1)
                ik = 0;

            return ik;
        }
        #endregion

        #region Open new tabs  

        /// <summary>
        /// Open Tab and add it to TabControl
        /// </summary>
        /// <param name="ac"></param>
        internal void OpenTab(AppConstants.ActionCode ac, System.Windows.Window wi)
        {
            // Each case passes a header text from the resources and a lookup key that matches what
            // GetTabTitle returns for the same code.
            switch (ac)
            {
                case AppConstants.ActionCode.InstantValues:
                    AddTab(CommonCore.Properties.Resources.sOkamH, StringLookup.Get(-787190436), wi);
                    break;

                case AppConstants.ActionCode.Archives:
                    AddTab(CommonCore.Properties.Resources.sArchivy, StringLookup.Get(-787190451), wi);
                    break;

                case AppConstants.ActionCode.Modem:
                    AddTab(CommonCore.Properties.Resources.sModem, StringLookup.Get(-787190468), wi);
                    break;

                case AppConstants.ActionCode.FactoryDiagnostics:
                    AddTab(CommonCore.Properties.Resources.sTovarniDiagnostika, StringLookup.Get(-787190483), wi);
                    break;

                case AppConstants.ActionCode.Status:
                    AddTab(CommonCore.Properties.Resources.sStatus, StringLookup.Get(-787190519), wi);
                    break;

                case AppConstants.ActionCode.DeviceConnection:
                    AddTab(CommonCore.Properties.Resources.sPripojeni_k_Zarizeni, StringLookup.Get(-787190279), wi);
                    break;

                case AppConstants.ActionCode.Passwords:
                    AddTab(CommonCore.Properties.Resources.sHesla, StringLookup.Get(-787190291), wi);
                    break;

                case AppConstants.ActionCode.DefaultPasswords:
                    // This header is composed from the default-passwords resource text, a lookup
                    // separator and the lowercased passwords text.
                    AddTab(CommonCore.Properties.Resources.sDefaultOld + StringLookup.Get(-787202851) + CommonCore.Properties.Resources.sHesla.ToLower(), StringLookup.Get(-787190332), wi);
                    break;

                case AppConstants.ActionCode.EncryptionKeys:
                    AddTab(CommonCore.Properties.Resources.sKryptovaciKlice, StringLookup.Get(-787190347), wi);
                    break;

                case AppConstants.ActionCode.Wizard:
                    AddTab(CommonCore.Properties.Resources.sTlacitkoWizard, StringLookup.Get(-787190381), wi);
                    break;

                case AppConstants.ActionCode.ModulesE3:
                    AddTab(CommonCore.Properties.Resources.sModulyE3, StringLookup.Get(-787190397), wi);
                    break;

                case AppConstants.ActionCode.Parameters:
                    AddTab(CommonCore.Properties.Resources.sParametry, StringLookup.Get(-787190669), wi);
                    break;

                case AppConstants.ActionCode.Time:
                    AddTab(CommonCore.Properties.Resources.sCas, StringLookup.Get(-787190688), wi);
                    break;

                case AppConstants.ActionCode.DbFile:
                    AddTab(CommonCore.Properties.Resources.sDBsoubor, StringLookup.Get(-787190689), wi);
                    break;

                case AppConstants.ActionCode.DtFile:
                    AddTab(CommonCore.Properties.Resources.sDTsoubor, StringLookup.Get(-787190701), wi);
                    break;

                case AppConstants.ActionCode.Settings:
                    AddTab(CommonCore.Properties.Resources.sNastaveni, StringLookup.Get(-787190709), wi);
                    break;

                default:
                    break;
            }

            // Hidden keeps the image's layout space, whereas RemoveTabByName makes it Visible
            // again when the count reaches zero.
            EmptyStateImage.Visibility = System.Windows.Visibility.Hidden;
            // OpenTabCount is what RemoveTabByName decrements to decide when to show the
            // empty-state image.
            this.OpenTabCount++;
            // Selecting the last item and focusing the control bring the newest tab forward.
            MainTabs.SelectedIndex = MainTabs.Items.Count - 1;
            MainTabs.Focus();
        }
        #endregion

        #region Find out which device the communication is with

        /// <summary>
        /// Device type detection
        /// </summary>
        internal Telves.Comms.Core.Enums.PROTOCOLS GetProtocolFromRow(System.Data.DataTable aa, int ix)
        {
            // Field<string> comes from System.Data's DataRow extensions, which is what the using
            // at the top provides. The same column of row ix is compared against lookup texts in
            // order, and the first match wins. An ix outside the table's rows throws.
            if (aa.Rows[ix].Field<string>(StringLookup.Get(-787214805)) == StringLookup.Get(-787190752) || aa.Rows[ix].Field<string>(StringLookup.Get(-787214805)) == StringLookup.Get(-787207408))
                return Telves.Comms.Core.Enums.PROTOCOLS.ELCOR;

            if (aa.Rows[ix].Field<string>(StringLookup.Get(-787214805)) == StringLookup.Get(-787190740) || aa.Rows[ix].Field<string>(StringLookup.Get(-787214805)) == StringLookup.Get(-787207172))
                return Telves.Comms.Core.Enums.PROTOCOLS.ELCOR_BASIC;

            if (aa.Rows[ix].Field<string>(StringLookup.Get(-787214805)) == StringLookup.Get(-787190753))
                return Telves.Comms.Core.Enums.PROTOCOLS.CDVEL;

            if (aa.Rows[ix].Field<string>(StringLookup.Get(-787214805)) == StringLookup.Get(-787190780))
                return Telves.Comms.Core.Enums.PROTOCOLS.E475;

            if (aa.Rows[ix].Field<string>(StringLookup.Get(-787214805)) == StringLookup.Get(-787190542) || aa.Rows[ix].Field<string>(StringLookup.Get(-787214805)) == StringLookup.Get(-787190558))
                return Telves.Comms.Core.Enums.PROTOCOLS.EM3O;

            if (aa.Rows[ix].Field<string>(StringLookup.Get(-787214805)) == StringLookup.Get(-787190575) || aa.Rows[ix].Field<string>(StringLookup.Get(-787214805)) == StringLookup.Get(-787190591))
                return Telves.Comms.Core.Enums.PROTOCOLS.EM3OX;

            if (aa.Rows[ix].Field<string>(StringLookup.Get(-787214805)) == StringLookup.Get(-787190608) || aa.Rows[ix].Field<string>(StringLookup.Get(-787214805)) == StringLookup.Get(-787190623))
                return Telves.Comms.Core.Enums.PROTOCOLS.Ecoman;

            if (aa.Rows[ix].Field<string>(StringLookup.Get(-787214805)) == StringLookup.Get(-787190639))
                return Telves.Comms.Core.Enums.PROTOCOLS.E2;

            if (aa.Rows[ix].Field<string>(StringLookup.Get(-787214805)) == StringLookup.Get(-787190626))
                return Telves.Comms.Core.Enums.PROTOCOLS.EM3;

            // Default state
            return Telves.Comms.Core.Enums.PROTOCOLS.ELCOR;
        }
        #endregion

        #region Load project data from local files

        /// <summary>
        /// Loads the project tables from the data folder or creates them with default values
        /// </summary>
        internal void LoadProjectData()
        {
            try
            {
                if (System.IO.File.Exists(this.DataFolder + StringLookup.Get(-787213867)))
                {
                    // If the file holds no row, an exception is thrown and the catch resets the
                    // data.
                    this.LoadStatusTable();
                    // iz is the version string stored in the first row of the loaded settings
                    // table.
                    string iz = this.SettingsTable.Rows[0].Field<string>(StringLookup.Get(-787190645));

                    // oa and ua are two version thresholds. A stored version below oa triggers a
                    // full reset, and one below ua triggers the in-place update below.
                    string oa = StringLookup.Get(-787190923);
                    string ua = StringLookup.Get(-787190938);

                    // ExportFolder changes only if the column exists and its value differs from an
                    // empty string. Otherwise it keeps its current value.
                    if (this.SettingsTable.Columns.Contains(StringLookup.Get(-787190953)) && this.SettingsTable.Rows[0].Field<string>(StringLookup.Get(-787190953)) != string.Empty)
                        this.ExportFolder = this.SettingsTable.Rows[0].Field<string>(StringLookup.Get(-787190953));

                    // Both version strings are split on the lookup text and compared part by
                    // part as integers. A parse failure falls into the catch and resets
                    // everything.
                    if (CompareVersionParts(iz, oa, StringLookup.Get(-787203266)) < 0)
                        this.ResetProjectData();

                    // iz still holds the version read before any reset above, so this check uses
                    // the old stored version even after ResetProjectData.
                    if (CompareVersionParts(iz, ua, StringLookup.Get(-787203266)) < 0)
                    {
                        // Every settings row gets the integer field set to 1 and its version
                        // replaced by the running version from GetVersion.
                        foreach (System.Data.DataRow dataRow in this.SettingsTable.Rows)
                        {
                            dataRow.SetField<int>(StringLookup.Get(-787203475), 1);
                            dataRow.SetField<string>(StringLookup.Get(-787190645), GetVersion());
                        }

                        // DataTable.WriteXml needs a table name to serialize, so the name is set
                        // before writing.
                        this.SettingsTable.TableName = StringLookup.Get(-787213854);
                        // WriteSchema stores the column definitions with the data, so the later
                        // read restores the column types. The table is then reloaded so
                        // SettingsTable reflects the written file.
                        this.SettingsTable.WriteXml(this.DataFolder + StringLookup.Get(-787213867),
                            System.Data.XmlWriteMode.WriteSchema);
                        this.LoadStatusTable();
                    }
                }
                else
                {
                    // Without a settings file, a status table is created with default values and
                    // no version comparison happens.
                    this.CreateStatusTable();
                }

                // Each of the remaining four files is loaded if present. If it is missing, its own
                // table is created with defaults, independently of the others.
                if (System.IO.File.Exists(this.DataFolder + StringLookup.Get(-787214987)))
                    this.LoadConfigTable();
                else
                    this.CreateSerialPortTable();

                if (System.IO.File.Exists(this.DataFolder + StringLookup.Get(-787186030)))
                    this.LoadEventTable();
                else
                    this.CreateAltSerialPortTable();

                if (System.IO.File.Exists(this.DataFolder + StringLookup.Get(-787215056)))
                    this.LoadDefaultPortTable();
                else
                    this.CreateDefaultPortTable();

                if (System.IO.File.Exists(this.DataFolder + StringLookup.Get(-787214371)))
                    this.LoadDeviceListTable();
                else
                    this.CreateDeviceListTable();
            }
            catch
            {
                // Any exception from the block, such as a missing first row, a version part that
                // is not a number or an unreadable file, recreates every table with default
                // values.
                this.ResetProjectData();
            }
        }


        ////////////////////////////////////////////

        /// <summary>
        /// Creates all project tables with their default values
        /// </summary>
        private void ResetProjectData()
        {
            // Every table is recreated, and the status table is then loaded again with
            // LoadStatusTable.
            this.CreateStatusTable();

            this.CreateSerialPortTable();
            this.CreateAltSerialPortTable();
            this.CreateDefaultPortTable();
            this.CreateDeviceListTable();
            this.LoadStatusTable();
        }

        /// <summary>
        /// Compares two versions part by part; missing parts count as zero
        /// </summary>
        private static int CompareVersionParts(string a, string b, string sep)
        {
            // StringSplitOptions.None keeps empty parts, and int.Parse throws on an empty or
            // non-numeric part. That exception ends up in LoadProjectData's catch.
            string[] pa = a.Split(new[] { sep }, System.StringSplitOptions.None);
            string[] pb = b.Split(new[] { sep }, System.StringSplitOptions.None);
            // The loop runs over the longer list, with missing parts counted as zero. Parts [1,2]
            // and [1,2,0] compare equal and give 0. Parts [1,2] and [1,10] differ at the second
            // part, 2 < 10, and give -1.
            for (int i = 0; i < System.Math.Max(pa.Length, pb.Length); i++)
            {
                int x = i < pa.Length ? int.Parse(pa[i]) : 0;
                int y = i < pb.Length ? int.Parse(pb[i]) : 0;
                if (x != y)
                    return x < y ? -1 : 1;
            }
            return 0;
        }

        /// <summary>
        /// Loads the configuration table from the data folder
        /// </summary>
        internal void LoadConfigTable()
        {
            // Clear runs before ReadXml so that rows from an earlier read do not stay in the table
            // alongside the newly read ones.
            this.ConfigTable.Clear();
            this.ConfigTable.ReadXml(this.DataFolder + StringLookup.Get(-787214987));
        }
        #endregion
    }
}
