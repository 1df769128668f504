/*
 * Manages the main window's page tabs, its parameter editor windows and its XML-backed
 * configuration tables. AddPageTab adds a tab for a button action, gives it the Name that
 * GetPageTitle returns and counts it. RemoveTabByName finds tabs by those same names, drops the
 * page references tied to them and shows the background image again when the count reaches zero.
 * OpenDetailWindow places a ParameterEditorWindow on one half of the primary screen, and
 * ApplyReadCommands, ResetDetailVisibility and UpdateDetailVisibility decide which of that
 * editor's three filter toggles are visible. LoadDataFiles reads the tables from ConfigFolder,
 * creates any whose file is missing, and rebuilds them all if loading throws.
 */
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace App.Configuration
{
	public sealed partial class MainWindow : Window
	{
		/// <summary>
		/// Opens a non-modal ParameterEditorWindow that covers half the primary screen: onConnect
		/// true puts it on the left half and false on the right, so two editors can sit side by
		/// side.
		/// </summary>
		internal void OpenDetailWindow(string name, bool onConnect)
		{
			double screenWidth = SystemParameters.PrimaryScreenWidth;
			double screenHeight = SystemParameters.PrimaryScreenHeight;
			// Example: on a 1920×1080 screen each window is 960 wide and 1040 tall, and the left
			// one starts at x 0 while the right one starts at x 960. A fixed 40 units is left free
			// below the window.
			double halfWidth = screenWidth / 2.0;
			double height = screenHeight;
			ParameterEditorWindow detailWindow = new ParameterEditorWindow(this, name);
			bool leftSide = onConnect;
			if (leftSide)
			{
				detailWindow.Width = halfWidth;
				detailWindow.Height = height - 40.0;
				detailWindow.Left = 0.0;
				detailWindow.Top = 0.0;
				// The suffix is the overview text of the OKAMZITE_HODNOTY page; the right-hand
				// window uses the one of ARCHIVY.
				detailWindow.Title = detailWindow.Title + "přehled modulů při připojení:" + name;
			}
			else
			{
				detailWindow.Width = halfWidth;
				detailWindow.Height = height - 40.0;
				detailWindow.Left = halfWidth;
				detailWindow.Top = 0.0;
				detailWindow.Title = detailWindow.Title + "přehled modulů při vypnutí:" + name;
			}
			// Show returns at once and no reference to the window is kept, so it lives on its own
			// and the caller gets nothing back.
			detailWindow.Show();
		}

		internal void HideStatusIcons()
		{
			// Collapsed rather than Hidden, so the icons also give up their layout space.
			WarningIcon.Visibility = Visibility.Collapsed;
			ErrorIcon.Visibility = Visibility.Collapsed;
			InfoIcon.Visibility = Visibility.Collapsed;
		}

        /// <summary>
        /// Sets the editor's three filter toggles from items read from a device. All three are
        /// collapsed first, each item may turn one on, and UpdateDetailVisibility applies the type
        /// rules last, so those rules can hide a toggle that an item turned on. Nothing changes
        /// when editor or items is null.
        /// </summary>
        internal void ApplyReadCommands(ParameterEditorWindow editor, DeviceInfo2[] items)
        {
            bool hasInput = editor != null && items != null;
            if (hasInput)
            {
                ResetDetailVisibility(editor);
                bool hasItems = items != null;
                if (hasItems)
                {
                    for (int i = 0; i < items.Length; i++)
                    {
                        ushort number = items[i].Number;
                        // Toggles 104 and 105 share number 34816 and differ only by channel, 164
                        // versus 166; an item with number 34816 on any other channel shows
                        // neither.
                        bool showToggle104 = number == 34816 && items[i].Channel == 164;
                        if (showToggle104)
                        {
                            editor.FilterToggle104.Visibility = Visibility.Visible;
                        }
                        bool showToggle105 = number == 34816 && items[i].Channel == 166;
                        if (showToggle105)
                        {
                            editor.FilterToggle105.Visibility = Visibility.Visible;
                        }
                        // Toggle 103 shows for ten numbers: 33793 and each of 36864 to 36872.
                        // Several matching items only set it visible again, because nothing inside
                        // the loop collapses a toggle.
                        bool showToggle103 = number == 36864 || number == 36865 || number == 36866 || number == 36867 || number == 33793 || number == 36869 || number == 36870 || number == 36871 || number == 36872 || number == 36868;
                        if (showToggle103)
                        {
                            editor.FilterToggle103.Visibility = Visibility.Visible;
                        }
                    }
                }
                UpdateDetailVisibility(editor);
            }
        }

		public void ResetDetailVisibility(ParameterEditorWindow editor)
		{
            // Sets all three toggles to Collapsed, the starting state that ApplyReadCommands
            // builds on.
            editor.FilterToggle103.Visibility = Visibility.Collapsed;
            editor.FilterToggle104.Visibility = Visibility.Collapsed;
			editor.FilterToggle105.Visibility = Visibility.Collapsed;
		}

		public void UpdateDetailVisibility(ParameterEditorWindow editor)
		{
			// The rules run in order, and each later rule overrides earlier ones for the same
			// toggle. Type C or D shows 103, and type B or C shows 104. Type C shows 105 only
			// under Je_VYVOJ_CELY, and type D hides 104 and 105. Je_VYVOJ_CELY shows 103, and also
			// 104 and 105 for type A. The types come from CurrentStructure, but Umi_ELCOR3 comes
			// from editor.Tree.
			bool showToggle103 = this.IsTypeC(this.CurrentStructure) || this.IsTypeD(this.CurrentStructure);
			if (showToggle103)
			{
				editor.FilterToggle103.Visibility = Visibility.Visible;
			}
			bool showToggle104 = this.IsTypeB(this.CurrentStructure) || this.IsTypeC(this.CurrentStructure);
			if (showToggle104)
			{
				editor.FilterToggle104.Visibility = Visibility.Visible;
			}
			// Example: for a type C structure with Je_VYVOJ_CELY false, 105 ends collapsed even
			// when a channel 166 item turned it on. With the flag true it ends visible unless
			// Umi_ELCOR3 is false.
			bool isTypeC = this.IsTypeC(this.CurrentStructure);
			if (isTypeC)
			{
				editor.FilterToggle105.Visibility = Visibility.Collapsed;
				bool fullDevelopment = AHoHASP.HASP.HaspInfo.Je_VYVOJ_CELY;
				if (fullDevelopment)
				{
					editor.FilterToggle105.Visibility = Visibility.Visible;
				}
			}
			bool isTypeD = this.IsTypeD(this.CurrentStructure);
			if (isTypeD)
			{
				// For type D this collapses 104 and 105 even when items showed them. The
				// Je_VYVOJ_CELY branch below cannot show them again, because its type A test
				// compares against a different TYP value.
				editor.FilterToggle104.Visibility = Visibility.Collapsed;
				editor.FilterToggle105.Visibility = Visibility.Collapsed;
			}
			bool fullDevelopment2 = AHoHASP.HASP.HaspInfo.Je_VYVOJ_CELY;
			if (fullDevelopment2)
			{
				editor.FilterToggle103.Visibility = Visibility.Visible;
				bool isTypeA = this.IsTypeA(this.CurrentStructure);
				if (isTypeA)
				{
					editor.FilterToggle104.Visibility = Visibility.Visible;
					editor.FilterToggle105.Visibility = Visibility.Visible;
				}
			}
			// This check runs last, so on a tree without Umi_ELCOR3 neither a read item nor an
			// earlier rule can keep 104 or 105 visible. The cast fails unless SystemData is an
			// OBJEKTDATA.
			bool noElcor = !((OBJEKTDATA)editor.Tree.SystemData).Umi_ELCOR3;
			if (noElcor)
			{
				editor.FilterToggle104.Visibility = Visibility.Collapsed;
				editor.FilterToggle105.Visibility = Visibility.Collapsed;
			}
		}

		public bool IsTypeA(TreeStructure structure)
		{
			// Each of the four IsType checks compares the structure's SystemData Typ with one TYP
			// value. They cast without checking, so SystemData must be an OBJEKTDATA.
			return ((OBJEKTDATA)structure.SystemData).Typ == TYP.TELMO_BTSU_TLACITKO;
		}

		public bool IsTypeB(TreeStructure structure)
		{
			return ((OBJEKTDATA)structure.SystemData).Typ == TYP.TELMO_EC3_ZESILOVAC;
		}

		public bool IsTypeC(TreeStructure structure)
		{
			return ((OBJEKTDATA)structure.SystemData).Typ == TYP.TELMO_EC3_MIKROCLIENT;
		}

		public bool IsTypeD(TreeStructure structure)
		{
			return ((OBJEKTDATA)structure.SystemData).Typ == TYP.TELMO_EC3_MODUL_BTSU;
		}

		public bool IsConstTypeA(SYSTEMDATAKONST data)
		{
			// Same comparison, made on a SYSTEMDATAKONST value cast straight to OBJEKTDATA.
			return ((OBJEKTDATA)data).Typ == TYP.TELMO_GSM_KOMUNIKATOR;
		}

		public bool IsConstTypeB(SYSTEMDATAKONST data)
		{
			return ((OBJEKTDATA)data).Typ == TYP.TELMO_EC3_CENTRALA;
		}

		public bool IsConstTypeC(SYSTEMDATAKONST data)
		{
			return ((OBJEKTDATA)data).Typ == TYP.TELMO_GSM_KOMUNIKATOR_GPRS;
		}

		public bool IsConstTypeD(SYSTEMDATAKONST data)
		{
			return ((OBJEKTDATA)data).Typ == TYP.TELMO_20RS_GSM_KOMUNIKATOR_GPRS;
		}

		public void RemoveTabByName(string name)
		{
			// Removes each tab whose Name equals name and decrements openTabCount, which
			// AddPageTab increments, once per removal; at zero the background image shows again.
			int index = 0;
			while (index < this.MainTabs.Items.Count)
			{
				bool matches = name == ((TabItem)this.MainTabs.Items[index]).Name;
				if (matches)
				{
					this.MainTabs.Items.Remove(this.MainTabs.Items[index]);
					this.openTabCount--;
					bool noTabs = this.openTabCount == 0;
					if (noTabs)
					{
						this.BackgroundImage.Visibility = Visibility.Visible;
					}
					// Each page title compared here comes from GetPageTitle. Closing the
					// connection tab releases ModePanel, the wizard tab releases TertiaryDetail,
					// ModePanel and MainDetail, and the parameters tab releases MainDetail.
					bool isConnection = this.GetPageTitle(ViewModes.ButtonAction.LP_PRIPOJENI_K_ZARIZENI) == name;
					if (isConnection)
					{
						this.ModePanel = null;
					}
					bool isWizard = this.GetPageTitle(ViewModes.ButtonAction.TLACITKO_WIZARD) == name;
					if (isWizard)
					{
						this.TertiaryDetail = null;
						this.ModePanel = null;
						this.MainDetail = null;
					}
					bool isParameters = this.GetPageTitle(ViewModes.ButtonAction.PARAMETRY) == name;
					if (isParameters)
					{
						this.MainDetail = null;
					}
				}
				index++;
			}
			// After a removal the last remaining tab is selected; with no tabs left, SelectedIndex
			// is left to the TabControl.
			bool hasTabs = this.MainTabs.Items.Count != 0;
			if (hasTabs)
			{
				this.MainTabs.SelectedIndex = this.MainTabs.Items.Count - 1;
			}
		}

		/// <summary>
		/// Returns the Name that AddPageTab gives each action's tab, so
		/// RemoveTabByName(GetPageTitle(action)) finds that tab, and the two switches must stay in
		/// step. Actions not listed here, such as LP_KONCIT, map to the empty string.
		/// </summary>
		public string GetPageTitle(ViewModes.ButtonAction action)
		{
			ViewModes.ButtonAction selected = action;
			string name;
			switch (selected)
			{
				case ViewModes.ButtonAction.OKAMZITE_HODNOTY:
				{
					name = "přehledModulůPřiPřipojení";
					break;
				}
				case ViewModes.ButtonAction.ARCHIVY:
				{
					name = "přehledModulůPřiVypnutí";
					break;
				}
				case ViewModes.ButtonAction.MODEM:
				{
					name = "OdPřipojDetailAktualizace";
					break;
				}
				case ViewModes.ButtonAction.TOVARNI_DIAGNOSTIKA:
				{
					name = "Objekty";
					break;
				}
				case ViewModes.ButtonAction.STAV:
				{
					name = "Schéma";
					break;
				}
				case ViewModes.ButtonAction.LP_PRIPOJENI_K_ZARIZENI:
				{
					name = "LName23";
					break;
				}
				case ViewModes.ButtonAction.HESLA:
				{
					name = "LName22";
					break;
				}
				case ViewModes.ButtonAction.DEFAULT:
				{
					name = "LName21";
					break;
				}
				case ViewModes.ButtonAction.LP_KRYPTOVACI_KLICE:
				{
					name = "name13";
					break;
				}
				case ViewModes.ButtonAction.TLACITKO_WIZARD:
				{
					name = "LName24";
					break;
				}
				case ViewModes.ButtonAction.MODULY_E3:
				{
					name = "LName20";
					break;
				}
				case ViewModes.ButtonAction.PARAMETRY:
				{
					name = "LName17";
					break;
				}
				case ViewModes.ButtonAction.CAS:
				{
					name = "LName14";
					break;
				}
				case ViewModes.ButtonAction.DT_SOUBOR:
				{
					name = "LName15";
					break;
				}
				case ViewModes.ButtonAction.DB_SOUBOR:
				{
					name = "LName16";
					break;
				}
				case ViewModes.ButtonAction.NASTAVENI:
				{
					name = "LName25";
					break;
				}
				default:
				{
					name = string.Empty;
					break;
				}
			}
			return name;
		}

        internal int GetSelectedTabIndex(TabControl tabControl)
        {
            int index = tabControl.SelectedIndex;
            // TabControl reports no selection as -1, and this maps it to 0. An empty control also
            // gives 0, which is then not a valid index.
            bool noneSelected = index == -1;
            if (noneSelected)
            {
                index = 0;
            }
            return index;
        }

		internal void AddPageTab(ViewModes.ButtonAction action, Window page)
		{
			ViewModes.ButtonAction selected = action;

            // Each case hands AddReportTab a header from the resources and the same Name that
            // GetPageTitle returns for that action.
            switch (selected)
			{
                case ViewModes.ButtonAction.OKAMZITE_HODNOTY:
                    AddReportTab(CommonCore.Properties.Resources.sOkamH, "přehledModulůPřiPřipojení", page);
                    break;
                case ViewModes.ButtonAction.ARCHIVY:
                    AddReportTab(CommonCore.Properties.Resources.sArchivy, "přehledModulůPřiVypnutí", page);
                    break;
                case ViewModes.ButtonAction.MODEM:
                    AddReportTab(CommonCore.Properties.Resources.sModem, "OdPřipojDetailAktualizace", page);
                    break;
                case ViewModes.ButtonAction.TOVARNI_DIAGNOSTIKA:
                    AddReportTab(CommonCore.Properties.Resources.sTovarniDiagnostika, "Objekty", page);
                    break;
                case ViewModes.ButtonAction.STAV:
                    AddReportTab(CommonCore.Properties.Resources.sStatus, "Schéma", page);
                    break;
                case ViewModes.ButtonAction.LP_PRIPOJENI_K_ZARIZENI:
                    AddReportTab(CommonCore.Properties.Resources.sPripojeni_k_Zarizeni, "LName23", page);
                    break;
                case ViewModes.ButtonAction.HESLA:
                    AddReportTab(CommonCore.Properties.Resources.sHesla, "LName22", page);
                    break;
                case ViewModes.ButtonAction.DEFAULT:
                    // The DEFAULT header joins sDefaultOld, a fixed infix and sHesla lowercased
                    // with the current culture.
                    AddReportTab(CommonCore.Properties.Resources.sDefaultOld + "ObjektŮDetail327" + CommonCore.Properties.Resources.sHesla.ToLower(), "LName21", page);
                    break;
                case ViewModes.ButtonAction.LP_KRYPTOVACI_KLICE:
                    AddReportTab(CommonCore.Properties.Resources.sKryptovaciKlice, "name13", page);
                    break;
                case ViewModes.ButtonAction.TLACITKO_WIZARD:
                    AddReportTab(CommonCore.Properties.Resources.sTlacitkoWizard, "LName24", page);
                    break;
                case ViewModes.ButtonAction.MODULY_E3:
                    AddReportTab(CommonCore.Properties.Resources.sModulyE3, "LName20", page);
                    break;
                case ViewModes.ButtonAction.PARAMETRY:
                    AddReportTab(CommonCore.Properties.Resources.sParametry, "LName17", page);
                    break;
                case ViewModes.ButtonAction.CAS:
                    AddReportTab(CommonCore.Properties.Resources.sCas, "LName14", page);
                    break;
                case ViewModes.ButtonAction.DB_SOUBOR:
                    AddReportTab(CommonCore.Properties.Resources.sDBsoubor, "LName16", page);
                    break;
                case ViewModes.ButtonAction.DT_SOUBOR:
                    AddReportTab(CommonCore.Properties.Resources.sDTsoubor, "LName15", page);
                    break;
                case ViewModes.ButtonAction.NASTAVENI:
                    AddReportTab(CommonCore.Properties.Resources.sNastaveni, "LName25", page);
                    break;
                // LP_KONCIT and any action not listed add no tab, yet the steps after the switch
                // still run for them.
                case ViewModes.ButtonAction.LP_KONCIT:
                    break;
			}
			// Hides the background, counts the tab for RemoveTabByName, and selects and focuses
			// the newest tab, which is the last one.
			BackgroundImage.Visibility = Visibility.Hidden;
			openTabCount++;
			MainTabs.SelectedIndex = MainTabs.Items.Count - 1;
			MainTabs.Focus();
		}

		internal void LoadDataFiles()
		{
			try
			{
				// Without the settings file there is nothing to compare, so all tables are
				// rebuilt. The remaining four file checks below still run afterwards.
				bool initExists = File.Exists(this.ConfigFolder + ResourceStrings.jj(-103254648));
				bool initMissing = !initExists;
				if (initMissing)
				{
					ReloadAllTables();
				}
				else
				{
					this.LoadParamTable();
					// Rows[0] requires the settings file to hold at least one row; an empty table throws
					// here and the catch below rebuilds every table.
					string version = (string)this.ArchiveTable2.Rows[0].Field<string>(ResourceStrings.jj(-103275983));
					// The stored version and the optional data folder both come from the first row
					// of ArchiveTable2.
					GetAppVersion();
					string minVersion = "META_INFO";
					string schemaVersion = "META_INFO1";
					bool hasDataColumn = this.ArchiveTable2.Columns.Contains(ResourceStrings.jj(-103275923));
					// The data-folder column is optional; when it is absent or empty, DataFolder
					// keeps its current value.
					bool hasDataFolder = hasDataColumn && this.ArchiveTable2.Rows[0].Field<string>(ResourceStrings.jj(-103275923)) != string.Empty;
					bool useDataFolder = hasDataFolder;
					if (useDataFolder)
					{
						this.DataFolder = this.ArchiveTable2.Rows[0].Field<string>(ResourceStrings.jj(-103275923));
					}
					// Versions compare as integers once every "." is removed (the stored one is the
					// file version the settings writers stamp, as ResourcesApp's check strips it).
					// A threshold that is no version number (META_INFO, which no file gives a
					// number for) resets and upgrades nothing.
					int minNumber, schemaNumber;
					// int.Parse on the stored version throws for non-digit text or a value beyond
					// int range, and the catch turns that into a full rebuild. With the current
					// thresholds TryParse fails first, so && skips that parse.
					bool olderThanMin = int.TryParse(minVersion.Replace(".", string.Empty), out minNumber) && int.Parse(version.Replace(".", string.Empty)) < minNumber;
					bool reload = olderThanMin;
					if (reload)
					{
						this.ReloadAllTables();
					}
					bool olderThanSchema = int.TryParse(schemaVersion.Replace(".", string.Empty), out schemaNumber) && int.Parse(version.Replace(".", string.Empty)) < schemaNumber;
					bool upgrade = olderThanSchema;
					if (upgrade)
					{
						// The upgrade stamps every row with 1 in the daily column and the running
						// application's version, writes the file with its schema, and reloads it
						// so ArchiveTable2 matches what is on disk.
						foreach (DataRow row in this.ArchiveTable2.Rows)
						{
							row.SetField<int>(ResourceStrings.jj(-103266804), 1);
							row.SetField<string>(ResourceStrings.jj(-103275983), GetAppVersion());
						}
						// WriteXml needs a non-empty TableName and uses it as the element name for
						// each row. WriteSchema stores the column types in the file, so the reload
						// restores them.
						this.ArchiveTable2.TableName = ResourceStrings.jj(-103254619);
						this.ArchiveTable2.WriteXml(this.ConfigFolder + ResourceStrings.jj(-103254648), XmlWriteMode.WriteSchema);
						this.LoadParamTable();
					}
				}
				// Each remaining file is read by its Load method when it exists and replaced by a
				// Create call otherwise. This file goes through LoadArchiveTable into
				// ArchiveTable, the next into ParameterTable, the third into ConnectionTable, and
				// the last through LoadDefaultsTable.
				bool modulesExists = File.Exists(this.ConfigFolder + ResourceStrings.jj(-103252320));
				bool loadModules = modulesExists;
				if (loadModules)
				{
					this.LoadArchiveTable();
				}
				else
				{
					this.CreatePortTable();
				}
				bool startupExists = File.Exists(this.ConfigFolder + ResourceStrings.jj(-103281484));
				bool loadStartup = startupExists;
				if (loadStartup)
				{
					this.LoadPartsTable();
				}
				else
				{
					this.CreatePortTableBackup();
				}
				bool onOffExists = File.Exists(this.ConfigFolder + ResourceStrings.jj(-103252241));
				bool loadOnOff = onOffExists;
				if (loadOnOff)
				{
					this.LoadModemsTable();
				}
				else
				{
					this.CreateConnectionTable();
				}
				bool defaultsExists = File.Exists(this.ConfigFolder + ResourceStrings.jj(-103253120));
				bool loadDefaults = defaultsExists;
				if (loadDefaults)
				{
					this.LoadDefaultsTable();
				}
				else
				{
					this.CreateDefaultsTable();
				}
			}
			catch
			{
				// The bare catch covers every exception from the loads and parses above, so an
				// unreadable or malformed file ends in rebuilt tables rather than an error.
				// Exceptions thrown by ReloadAllTables itself reach the caller.
				this.ReloadAllTables();
			}
		}

		/// <summary>
		/// LoadParamTable comes last so ArchiveTable2 is read only after all tables are created;
		/// ParameterTable, which no creator fills, is read from the file CreatePortTableBackup
		/// wrote, as the load after a start with the files present would read it.
		/// </summary>
		private void ReloadAllTables()
		{
			// CreateStatusTable runs only here and not on LoadDataFiles's load-or-create path.
			this.CreateStatusTable();
			this.CreatePortTable();
			this.CreatePortTableBackup();
			this.CreateConnectionTable();
			this.CreateDefaultsTable();
			this.LoadParamTable();
			this.LoadPartsTable();
		}

		internal void LoadArchiveTable()
		{
			// Clear runs before ReadXml because ReadXml adds rows to those already present;
			// without it each reload would duplicate them. ReadXml throws on a missing file, so
			// callers check File.Exists first or rely on a catch.
			this.ArchiveTable.Clear();
			this.ArchiveTable.ReadXml(this.ConfigFolder + ResourceStrings.jj(-103252320));
		}

		internal void LoadPartsTable()
		{
			// Same clear-then-read pattern, filling ParameterTable.
			this.ParameterTable.Clear();
			this.ParameterTable.ReadXml(this.ConfigFolder + ResourceStrings.jj(-103281484));
		}

		internal void LoadModemsTable()
		{
            // Same clear-then-read pattern, filling ConnectionTable.
            this.ConnectionTable.Clear();
            this.ConnectionTable.ReadXml(this.ConfigFolder + ResourceStrings.jj(-103252241));
		}

		internal void LoadParamTable()
		{
			// Used for the first load and again to reread the file after the version upgrade
			// writes it.
			this.ArchiveTable2.Clear();
			this.ArchiveTable2.ReadXml(this.ConfigFolder + ResourceStrings.jj(-103254648));
		}
	}
}
