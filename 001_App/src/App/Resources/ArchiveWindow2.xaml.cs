/*
 * Opens a store file through SqliteStore and enables one button for each kind of record the file
 * holds. The archive buttons query their tables and hand them to a newly shown ArchiveWindow. The
 * parameter buttons base64-decode a tree definition and its values, then open a DeviceConfigWindow
 * or a DetailPage in the owner MainWindow. CurrentPath is the shared key: it is empty until
 * LoadFile succeeds, and every Repository query uses it as its first argument. Because the buttons
 * stay disabled until then, each handler runs only after a file has been loaded.
 */
using System;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AHoHASP;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Core.DataFabric;
using Microsoft.Win32;
namespace App.Resources
{
	public sealed partial class ArchiveWindow2 : Window
	{
		/// <summary>
		/// Owner window, used to report and clear errors, to set ConfigFile.DataSource, to hold
		/// activeTree and Layout, and to open or remove tabs.
		/// </summary>
		private MainWindow mainWindow;

		/// <summary>
		/// Decoded from the module record in OnParametersClick and passed straight to a new
		/// ModuleDirectory.
		/// </summary>
		private byte[] moduleData;

		/// <summary>
		/// Filled either by LoadTreeStructure or by OnParametersClick from a base64 column of the
		/// first parameter row. Together with treeValues it is used to build a tree or a
		/// DetailPage.
		/// </summary>
		private byte[] treeDefinition;

		/// <summary>
		/// The partner array to treeDefinition, decoded from a second column of the same first row;
		/// the two are always passed together.
		/// </summary>
		private byte[] treeValues;

		/// <summary>
		/// The data-source string for the loaded file, as LoadFile forms it, possibly with a prefix
		/// added. It stays empty until a load succeeds.
		/// </summary>
		public string CurrentPath = string.Empty;

		public SqliteStore Repository;

		/// <summary>
		/// When true, a successful Save closes this window and minimizes the owner's licenseWindow
		/// if there is one.
		/// </summary>
		internal bool minimizeOnSave;

		/// <summary>
		/// With no path, every button stays disabled until OnBrowseClick loads a file. Repository
		/// can be created last here because nothing queries it until LoadFile runs.
		/// </summary>
		public ArchiveWindow2(MainWindow owner)
		{
			InitializeComponent();
			WindowStartupLocation = WindowStartupLocation.CenterScreen;
			mainWindow = owner;
			DisableButtons();
			UpdateLicenseVisibility();
			mainWindow.ClearErrorState();
			Repository = new SqliteStore();
		}

		public ArchiveWindow2(MainWindow owner, string path)
		{
			InitializeComponent();
			WindowStartupLocation = WindowStartupLocation.CenterScreen;
			mainWindow = owner;
			// Repository must exist before LoadFile, because LoadFile calls
			// EnableAvailableButtons, which queries it; moving this line below LoadFile would make
			// that query fail and send the load to ClearSelection.
			Repository = new SqliteStore();
			DisableButtons();
			UpdateLicenseVisibility();
			LoadFile(path);
			mainWindow.ClearErrorState();
		}

		/// <summary>
		/// The panel is collapsed first and shown only while HASP.HaspInfo.jeTovarniKlic is true,
		/// so calling this again refreshes it in either direction.
		/// </summary>
		internal void UpdateLicenseVisibility()
		{
			LicensedPanel.Visibility = Visibility.Collapsed;
			bool jeTovarniKlic = HASP.HaspInfo.jeTovarniKlic;
			if (jeTovarniKlic)
			{
				LicensedPanel.Visibility = Visibility.Visible;
			}
		}

		/// <summary>
		/// Empty command handler, so the bound command runs with no effect.
		/// </summary>
		public void HandleNoOp(object sender, ExecutedRoutedEventArgs e)
		{
		}

		public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			Close();
		}

		/// <summary>
		/// A path without the prefix string gets it prepended: for a path "a.db", CurrentPath
		/// becomes prefix + "a.db", while DataSource becomes prefix + the absolute form of the
		/// path. A path already holding the prefix is used as is, and DataSource is then left
		/// unchanged. Any exception, whether from Path.GetFullPath or from the button queries, is
		/// routed to ClearSelection.
		/// </summary>
		internal void LoadFile(string path)
		{
			try
			{
				bool flag = !path.Contains(ResourceLookup.GetString(1752800267));
				if (flag)
				{
					string fullPath = Path.GetFullPath(path);
					Path.GetFileName(path);
					CurrentPath = $"{ResourceLookup.GetString(1752800267)}{path}";
					mainWindow.ConfigFile.DataSource = ResourceLookup.GetString(1752800267) + fullPath;
				}
				else
				{
					CurrentPath = path;
				}
				// The label and its tooltip are set before the buttons are enabled, so a query
				// failure still reaches the catch block.
				PathLabel.Content = CurrentPath;
				PathLabel.ToolTip = mainWindow.CreateMessagePanel(CurrentPath);
				EnableAvailableButtons();
			}
			catch
			{
				ClearSelection();
			}
		}

		/// <summary>
		/// Resets the window to its unloaded state, then reports the error through ShowError before
		/// clearing the owner's error state.
		/// </summary>
		internal void ClearSelection()
		{
			PathLabel.Content = string.Empty;
			PathLabel.ToolTip = null;
			DisableButtons();
			mainWindow.ShowError(Strings.FetchLabel124());
			mainWindow.ClearErrorState();
		}

		/// <summary>
		/// Disables every action button, including Load All, View Tree and Save; this is the state
		/// before a file is loaded or after a load fails.
		/// </summary>
		private void DisableButtons()
		{
			Archive1Button.IsEnabled = false;
			Archive3Button.IsEnabled = false;
			Archive4Button.IsEnabled = false;
			Archive9Button.IsEnabled = false;
			Archive0Button.IsEnabled = false;
			Archive6Button.IsEnabled = false;
			Archive7Button.IsEnabled = false;
			Archive2Button.IsEnabled = false;
			Archive8Button.IsEnabled = false;
			Archive10Button.IsEnabled = false;
			Archive11Button.IsEnabled = false;
			Archive5Button.IsEnabled = false;
			Archive5Button.IsEnabled = false;
			Archive13Button.IsEnabled = false;
			LoadAllButton.IsEnabled = false;
			ViewTreeButton.IsEnabled = false;
			SaveButton.IsEnabled = false;
		}

		/// <summary>
		/// Each button is enabled exactly when Repository.RecordExists reports its key for
		/// CurrentPath. View Tree checks the key that OnParametersClick uses for module data, and
		/// Save checks the parameter-table key.
		/// </summary>
		private void EnableAvailableButtons()
		{
			Archive1Button.IsEnabled = Repository.RecordExists(CurrentPath, ResourceLookup.GetString(1752816201));
			Archive3Button.IsEnabled = Repository.RecordExists(CurrentPath, ResourceLookup.GetString(1752816219));
			Archive4Button.IsEnabled = Repository.RecordExists(CurrentPath, ResourceLookup.GetString(1752816230));
			Archive9Button.IsEnabled = Repository.RecordExists(CurrentPath, ResourceLookup.GetString(1752816243));
			Archive0Button.IsEnabled = Repository.RecordExists(CurrentPath, ResourceLookup.GetString(1752816152));
			Archive6Button.IsEnabled = Repository.RecordExists(CurrentPath, ResourceLookup.GetString(1752816165));
			Archive7Button.IsEnabled = Repository.RecordExists(CurrentPath, ResourceLookup.GetString(1752816176));
			Archive2Button.IsEnabled = Repository.RecordExists(CurrentPath, ResourceLookup.GetString(1752816323));
			Archive8Button.IsEnabled = Repository.RecordExists(CurrentPath, ResourceLookup.GetString(1752816367));
			Archive10Button.IsEnabled = Repository.RecordExists(CurrentPath, ResourceLookup.GetString(1752816379));
			Archive11Button.IsEnabled = Repository.RecordExists(CurrentPath, ResourceLookup.GetString(1752816287));
			Archive5Button.IsEnabled = Repository.RecordExists(CurrentPath, ResourceLookup.GetString(1752816295));
			Archive13Button.IsEnabled = Repository.RecordExists(CurrentPath, ResourceLookup.GetString(1752816306));
			ViewTreeButton.IsEnabled = Repository.RecordExists(CurrentPath, ResourceLookup.GetString(1752800301));
			SaveButton.IsEnabled = Repository.RecordExists(CurrentPath, ResourceLookup.GetString(1752815996));
			// Load All turns on if any archive button is on; View Tree and Save play no part in
			// this decision.
			bool flag = Archive1Button.IsEnabled || Archive3Button.IsEnabled || Archive4Button.IsEnabled || Archive9Button.IsEnabled || Archive0Button.IsEnabled || Archive6Button.IsEnabled || Archive7Button.IsEnabled || Archive2Button.IsEnabled || Archive8Button.IsEnabled || Archive10Button.IsEnabled || Archive11Button.IsEnabled || Archive5Button.IsEnabled || Archive13Button.IsEnabled;
			if (flag)
			{
				LoadAllButton.IsEnabled = true;
			}
			else
			{
				LoadAllButton.IsEnabled = false;
			}
		}

		/// <summary>
		/// The dialog opens in mainWindow.ActiveVersion and filters with a looked-up pattern.
		/// </summary>
		private void OnBrowseClick(object sender, RoutedEventArgs e)
		{
			bool flag = true;
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.InitialDirectory = mainWindow.ActiveVersion;
			openFileDialog.Filter = ResourceLookup.GetString(1752803678);
			// ShowDialog returns a nullable bool, so comparing it with true skips both Cancel
			// (false) and a null result.
			bool flag2 = openFileDialog.ShowDialog() == flag;
			if (flag2)
			{
				// A chosen name containing the looked-up substring is rejected through
				// ClearSelection instead of being loaded.
				bool flag3 = openFileDialog.FileName.Contains(ResourceLookup.GetString(1752809302));
				if (flag3)
				{
					ClearSelection();
				}
				else
				{
					LoadFile(openFileDialog.FileName);
				}
			}
		}

		/// <summary>
		/// One handler serves every archive button and Load All, telling them apart by comparing
		/// sender. A fresh ArchiveWindow is shown before any data arrives.
		/// </summary>
		private void OnArchiveClick(object sender, RoutedEventArgs e)
		{
			ArchiveWindow archiveWindow = new ArchiveWindow(mainWindow, false);
			DataTable archive = new DataTable();
			archiveWindow.Show();
			// This runs first so that mainWindow.activeTree is current when the title is built at
			// the end.
			LoadTreeStructure();
			bool flag = sender == Archive1Button;
			if (flag)
			{
				// Each button has a fixed ArchiveTables slot and grid: Archive1 uses slot 0 and
				// ArchiveGrid01, Archive2 uses slot 7 and DetailGridOne, and so on. The table is
				// stored in the slot, set as the grid's Tag, and passed to ShowDataTable twice.
				archive = Repository.QueryTable(CurrentPath, ResourceLookup.GetString(1752816201));
				archiveWindow.ArchiveTables[0] = archive;
				archiveWindow.ArchiveGrid01.Tag = archive;
				archiveWindow.ShowDataTable(archive, ARCHIVETYPE.EVENTS, archive);
			}
			bool flag2 = sender == Archive3Button;
			if (flag2)
			{
				archive = Repository.QueryTable(CurrentPath, ResourceLookup.GetString(1752816219));
				archiveWindow.ArchiveTables[1] = archive;
				archiveWindow.ArchiveGrid02.Tag = archive;
				archiveWindow.ShowDataTable(archive, ARCHIVETYPE.ENERGY_INT, archive);
			}
			bool flag3 = sender == Archive4Button;
			if (flag3)
			{
				archive = Repository.QueryTable(CurrentPath, ResourceLookup.GetString(1752816230));
				archiveWindow.ArchiveTables[2] = archive;
				archiveWindow.ArchiveGrid03.Tag = archive;
				archiveWindow.ShowDataTable(archive, ARCHIVETYPE.TARRIF_PROFILE, archive);
			}
			bool flag4 = sender == Archive9Button;
			if (flag4)
			{
				archive = Repository.QueryTable(CurrentPath, ResourceLookup.GetString(1752816243));
				archiveWindow.ArchiveTables[3] = archive;
				archiveWindow.ArchiveGrid04.Tag = archive;
				archiveWindow.ShowDataTable(archive, ARCHIVETYPE.BILLING, archive);
			}
			bool flag5 = sender == Archive0Button;
			if (flag5)
			{
				archive = Repository.QueryTable(CurrentPath, ResourceLookup.GetString(1752816152));
				archiveWindow.ArchiveTables[4] = archive;
				archiveWindow.ArchiveGrid05.Tag = archive;
				archiveWindow.ShowDataTable(archive, ARCHIVETYPE.BILLING_DAILY, archive);
			}
			bool flag6 = sender == Archive6Button;
			if (flag6)
			{
				archive = Repository.QueryTable(CurrentPath, ResourceLookup.GetString(1752816165));
				archiveWindow.ArchiveTables[5] = archive;
				archiveWindow.ArchiveGrid06.Tag = archive;
				archiveWindow.ShowDataTable(archive, ARCHIVETYPE.BILLING_SEASON, archive);
			}
			bool flag7 = sender == Archive7Button;
			if (flag7)
			{
				archive = Repository.QueryTable(CurrentPath, ResourceLookup.GetString(1752816176));
				archiveWindow.ArchiveTables[6] = archive;
				archiveWindow.ArchiveGrid07.Tag = archive;
				archiveWindow.ShowDataTable(archive, ARCHIVETYPE.BILLING_SPECIAL_MONTH, archive);
			}
			bool flag8 = sender == Archive2Button;
			if (flag8)
			{
				archive = Repository.QueryTable(CurrentPath, ResourceLookup.GetString(1752816323));
				archiveWindow.ArchiveTables[7] = archive;
				archiveWindow.DetailGridOne.Tag = archive;
				archiveWindow.ShowDataTable(archive, ARCHIVETYPE.BILLING_DAILY_INT, archive);
			}
			bool flag9 = sender == Archive8Button;
			if (flag9)
			{
				archive = Repository.QueryTable(CurrentPath, ResourceLookup.GetString(1752816367));
				archiveWindow.ArchiveTables[8] = archive;
				archiveWindow.ArchiveGrid09.Tag = archive;
				archiveWindow.ShowDataTable(archive, ARCHIVETYPE.BILLING_DAILY_MONTH, archive);
			}
			bool flag10 = sender == Archive10Button;
			if (flag10)
			{
				archive = Repository.QueryTable(CurrentPath, ResourceLookup.GetString(1752816379));
				archiveWindow.ArchiveTables[9] = archive;
				archiveWindow.ArchiveGrid10.Tag = archive;
				archiveWindow.ShowDataTable(archive, ARCHIVETYPE.BILLING_DAILY_RECENT, archive);
			}
			bool flag11 = sender == Archive11Button;
			if (flag11)
			{
				archive = Repository.QueryTable(CurrentPath, ResourceLookup.GetString(1752816287));
				archiveWindow.ArchiveTables[10] = archive;
				archiveWindow.ArchiveGrid11.Tag = archive;
				archiveWindow.ShowDataTable(archive, ARCHIVETYPE.BILLING_SEASON_RECENT, archive);
			}
			bool flag12 = sender == Archive5Button;
			if (flag12)
			{
				archive = Repository.QueryTable(CurrentPath, ResourceLookup.GetString(1752816295));
				archiveWindow.ArchiveTables[11] = archive;
				archiveWindow.ArchiveGrid12.Tag = archive;
				// For PROFILE_DAILY_TABLE only, the third argument to ShowDataTable is a second
				// table, queried with its own key.
				archiveWindow.ShowDataTable(archive, ARCHIVETYPE.PROFILE_DAILY_TABLE, Repository.QueryTable(CurrentPath, ResourceLookup.GetString(1752815946)));
			}
			bool flag13 = sender == Archive13Button;
			if (flag13)
			{
				archive = Repository.QueryTable(CurrentPath, ResourceLookup.GetString(1752816306));
				// The TOU profile is displayed but is stored in no ArchiveTables slot and in no
				// grid Tag.
				archiveWindow.ShowDataTable(archive, ARCHIVETYPE.TOU_PROFILE, archive);
			}
			// Load All queries each kind in turn and skips any null table. It fills slots 0–4, 7,
			// 8, 9 and 11, which leaves slots 5, 6 and 10 and the TOU profile to their own
			// buttons.
			bool flag14 = sender == LoadAllButton;
			if (flag14)
			{
				archive = Repository.QueryTable(CurrentPath, ResourceLookup.GetString(1752816201));
				bool flag15 = archive != null;
				if (flag15)
				{
					archiveWindow.ArchiveTables[0] = archive;
					archiveWindow.ArchiveGrid01.Tag = archive;
					archiveWindow.ShowDataTable(archive, ARCHIVETYPE.EVENTS, archive);
				}
				archive = Repository.QueryTable(CurrentPath, ResourceLookup.GetString(1752816219));
				bool flag16 = archive != null;
				if (flag16)
				{
					archiveWindow.ArchiveTables[1] = archive;
					archiveWindow.ArchiveGrid02.Tag = archive;
					archiveWindow.ShowDataTable(archive, ARCHIVETYPE.ENERGY_INT, archive);
				}
				archive = Repository.QueryTable(CurrentPath, ResourceLookup.GetString(1752816230));
				bool flag17 = archive != null;
				if (flag17)
				{
					archiveWindow.ArchiveTables[2] = archive;
					archiveWindow.ArchiveGrid03.Tag = archive;
					archiveWindow.ShowDataTable(archive, ARCHIVETYPE.TARRIF_PROFILE, archive);
				}
				archive = Repository.QueryTable(CurrentPath, ResourceLookup.GetString(1752816243));
				bool flag18 = archive != null;
				if (flag18)
				{
					archiveWindow.ArchiveTables[3] = archive;
					archiveWindow.ArchiveGrid04.Tag = archive;
					archiveWindow.ShowDataTable(archive, ARCHIVETYPE.BILLING, archive);
				}
				archive = Repository.QueryTable(CurrentPath, ResourceLookup.GetString(1752816152));
				bool flag19 = archive != null;
				if (flag19)
				{
					archiveWindow.ArchiveTables[4] = archive;
					archiveWindow.ArchiveGrid05.Tag = archive;
					archiveWindow.ShowDataTable(archive, ARCHIVETYPE.BILLING_DAILY, archive);
				}
				archive = Repository.QueryTable(CurrentPath, ResourceLookup.GetString(1752816323));
				bool flag20 = archive != null;
				if (flag20)
				{
					archiveWindow.ArchiveTables[7] = archive;
					archiveWindow.DetailGridOne.Tag = archive;
					archiveWindow.ShowDataTable(archive, ARCHIVETYPE.BILLING_DAILY_INT, archive);
				}
				archive = Repository.QueryTable(CurrentPath, ResourceLookup.GetString(1752816367));
				bool flag21 = archive != null;
				if (flag21)
				{
					archiveWindow.ArchiveTables[8] = archive;
					archiveWindow.ArchiveGrid09.Tag = archive;
					archiveWindow.ShowDataTable(archive, ARCHIVETYPE.BILLING_DAILY_MONTH, archive);
				}
				archive = Repository.QueryTable(CurrentPath, ResourceLookup.GetString(1752816379));
				bool flag22 = archive != null;
				if (flag22)
				{
					archiveWindow.ArchiveTables[9] = archive;
					archiveWindow.ArchiveGrid10.Tag = archive;
					archiveWindow.ShowDataTable(archive, ARCHIVETYPE.BILLING_DAILY_RECENT, archive);
				}
				archive = Repository.QueryTable(CurrentPath, ResourceLookup.GetString(1752816295));
				bool flag23 = archive != null;
				if (flag23)
				{
					archiveWindow.ArchiveTables[11] = archive;
					archiveWindow.ArchiveGrid12.Tag = archive;
					archiveWindow.ShowDataTable(archive, ARCHIVETYPE.PROFILE_DAILY_TABLE, Repository.QueryTable(CurrentPath, ResourceLookup.GetString(1752815946)));
				}
			}
			// Runs after all tables are placed, so the ArchiveWindow sees the final set. The title
			// includes mainWindow.BuildDeviceHeader called with the tree that LoadTreeStructure
			// just set, which may be null.
			archiveWindow.UpdateButtonStates();
			archiveWindow.Title = AppResources.Text31 + ResourceLookup.GetString(1752816773) + mainWindow.BuildDeviceHeader(mainWindow.activeTree) + ResourceLookup.GetString(1752816798);
		}

		/// <summary>
		/// The columns are found by name in the first row of the parameter table, base64-decoded,
		/// and built into mainWindow.activeTree with the flag set to false. This assumes the table
		/// has at least one row. A null table sets activeTree to null instead.
		/// </summary>
		private void LoadTreeStructure()
		{
			DataTable profile = Repository.QueryTable(CurrentPath, ResourceLookup.GetString(1752815996));
			bool flag = profile != null;
			if (flag)
			{
				treeDefinition = Convert.FromBase64String((string)profile.Rows[0].ItemArray[profile.Columns.IndexOf(ResourceLookup.GetString(1752803690))]);
				treeValues = Convert.FromBase64String((string)profile.Rows[0].ItemArray[profile.Columns.IndexOf(ResourceLookup.GetString(1752803697))]);
				mainWindow.activeTree = PARAM.CreateTreeStructureFromArray(treeDefinition, treeValues, false);
			}
			else
			{
				mainWindow.activeTree = null;
			}
		}

		/// <summary>
		/// Handles both View Tree and Save by comparing sender. The parameter table and the module
		/// table are both queried before either button is checked.
		/// </summary>
		private void OnParametersClick(object sender, RoutedEventArgs e)
		{
			DataTable dataTable = Repository.QueryTable(CurrentPath, ResourceLookup.GetString(1752815996));
			DataTable dataTable2 = Repository.QueryTable(CurrentPath, ResourceLookup.GetString(1752800301));
			// Both buttons read the parameter table, so without it neither does anything.
			bool flag0 = dataTable == null;
			if (flag0)
			{
				return;
			}
			// The parameter arrays are decoded before the module check, so Save can use them even
			// when no module data exists.
			treeDefinition = Convert.FromBase64String((string)dataTable.Rows[0].ItemArray[dataTable.Columns.IndexOf(ResourceLookup.GetString(1752803690))]);
			treeValues = Convert.FromBase64String((string)dataTable.Rows[0].ItemArray[dataTable.Columns.IndexOf(ResourceLookup.GetString(1752803697))]);
			// The module step needs a module table whose first row has a non-null fourth item.
			// View Tree opens its DeviceConfigWindow only inside this branch, so it does nothing
			// without module data, while Save continues below regardless.
			bool flag = dataTable2 != null && dataTable2.Rows[0].ItemArray[3] != null;
			if (flag)
			{
				moduleData = Convert.FromBase64String((string)dataTable2.Rows[0].ItemArray[dataTable2.Columns.IndexOf(ResourceLookup.GetString(1752800301))]);
				// mainWindow.Layout is replaced on either button whenever module data is present.
				mainWindow.Layout = new ModuleDirectory(moduleData);
				bool flag2 = sender == ViewTreeButton;
				if (flag2)
				{
					new DeviceConfigWindow(mainWindow, PARAM.CreateTreeStructureFromArray(treeDefinition, treeValues, false)).Show();
				}
			}
			bool flag3 = sender == SaveButton;
			if (flag3)
			{
				try
				{
					// Both parameter tabs are removed first, so the new DetailPage, opened under
					// ArchivedParameters, is the only parameter page left.
					mainWindow.RemoveTab(mainWindow.GetTabLabel(ConfigTables.ButtonId.Parameters));
					mainWindow.RemoveTab(mainWindow.GetTabLabel(ConfigTables.ButtonId.ArchivedParameters));
					mainWindow.DetailView = new DetailPage(mainWindow, treeDefinition, treeValues);
					mainWindow.OpenPage(ConfigTables.ButtonId.ArchivedParameters, mainWindow.DetailView);
					// The window closes only after the page has opened, and only when
					// minimizeOnSave is true.
					bool flag4 = minimizeOnSave;
					if (flag4)
					{
						Close();
						bool flag5 = mainWindow.licenseWindow != null;
						if (flag5)
						{
							mainWindow.licenseWindow.WindowState = WindowState.Minimized;
						}
					}
				}
				catch(Exception ex) {
					// Any failure while swapping tabs or building the page is shown as the full
					// exception text, and this window then stays open.
					mainWindow.ShowError(ex.ToString());
				}
			}
		}
	}
}
