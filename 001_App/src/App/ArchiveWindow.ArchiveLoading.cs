/*
 * Turns an archive read from the meter into a table and shows it in the tab and grid for its
 * archive type, also keeping the table in a fixed slot of Tables. LoadArchive is the only entry
 * point. It selects the tab for the type and fills the grid through RefreshArchiveTab when rows
 * exist. When the archive is empty or null during an automatic refresh, it hides the grid and
 * appends a note to the filePath text instead. Setup archive types also fill MeterGrid, and type 5
 * stores its combined table through Publisher; after each automatic refresh the station notes of
 * the device's database are shown again, editable.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using CommonCore.Properties;

namespace App
{
#pragma warning disable IDE0044
    public sealed partial class ArchiveWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector
    {

        private System.Data.DataTable archiveType11Table;


		public void LoadArchive(PARAM.ArchiveStructure newArchive, ARCHIVETYPE archiveType)
		{
			IsContentLoaded = true;
			archive = newArchive;
            try
			{
				if (archive != null)
				{
					// Example: 40 rows with AutoRefresh on gives true; 40 rows with it off, or 0
					// rows, gives false, and that flag is what RefreshArchiveTab and SaveTable
					// receive.
					bool refreshGrid = archive.Rows.Count != 0 && AutoRefresh;
					// Selected first so that the later SelectedIndex lookups reach this type's
					// grid and tab.
					SelectArchiveTab(archiveType);
					// An empty archive leaves the previously stored table and grid contents in
					// place.
					if (archive.Rows.Count > 0)
					{
						switch (archiveType)
						{
						// Every case follows the same pattern: convert the archive, store the
						// table in its slot, then refresh the matching grid and tab.
						case (ARCHIVETYPE)1:
							archiveType1Table = PARAM.SetDataTableFromArchiveStructure(archive);
							Tables[0] = archiveType1Table;
							RefreshArchiveTab(archiveType1Table, ArchiveType1Grid, ArchiveType1Tab, refreshGrid);
							break;
						case (ARCHIVETYPE)3:
							archiveType3Table = PARAM.SetDataTableFromArchiveStructure(archive);
							Tables[1] = archiveType3Table;
							RefreshArchiveTab(archiveType3Table, ArchiveType3Grid, ArchiveType3Tab, refreshGrid);
							break;
						case (ARCHIVETYPE)4:
							archiveType4Table = PARAM.SetDataTableFromArchiveStructure(archive);
							Tables[2] = archiveType4Table;
							RefreshArchiveTab(archiveType4Table, AlarmsGrid, AlarmsTab, refreshGrid);
							break;
						case (ARCHIVETYPE)9:
							archiveType9Table = PARAM.SetDataTableFromArchiveStructure(archive);
							Tables[3] = archiveType9Table;
							RefreshArchiveTab(archiveType9Table, ArchiveType9Grid, ArchiveType9Tab, refreshGrid);
							break;
						case (ARCHIVETYPE)0:
							archiveType0Table = PARAM.SetDataTableFromArchiveStructure(archive);
							Tables[4] = archiveType0Table;
							RefreshArchiveTab(archiveType0Table, ArchiveType0Grid, ArchiveType0Tab, refreshGrid);
							break;
						case (ARCHIVETYPE)6:
							archiveType6Table = PARAM.SetDataTableFromArchiveStructure(archive);
							Tables[5] = archiveType6Table;
							RefreshArchiveTab(archiveType6Table, ArchiveType6Grid, ArchiveType6Tab, refreshGrid);
							break;
						case (ARCHIVETYPE)7:
							archiveType7Table = PARAM.SetDataTableFromArchiveStructure(archive);
							Tables[6] = archiveType7Table;
							RefreshArchiveTab(archiveType7Table, ArchiveType7Grid, ArchiveType7Tab, refreshGrid);
							break;
						case (ARCHIVETYPE)2:
							archiveType2Table = PARAM.SetDataTableFromArchiveStructure(archive);
							Tables[7] = archiveType2Table;
							RefreshArchiveTab(archiveType2Table, ArchiveType2Grid, ArchiveType2Tab, refreshGrid);
							// Type 2 also hands the raw archive structure to LoadArchiveData after
							// the grid is refreshed.
							LoadArchiveData(archive);
							break;
						case (ARCHIVETYPE)8:
							archiveType8Table = PARAM.SetDataTableFromArchiveStructure(archive);
							Tables[8] = archiveType8Table;
							RefreshArchiveTab(archiveType8Table, ArchiveType8Grid, ArchiveType8Tab, refreshGrid);
							break;
		                case (ARCHIVETYPE)10:
		                    archiveType10Table = PARAM.SetDataTableFromArchiveStructure(archive);
		                    Tables[9] = archiveType10Table;
		                    RefreshArchiveTab(archiveType10Table, ArchiveType10Grid, ArchiveType10Tab, refreshGrid);
		                    break;
		                case (ARCHIVETYPE)11:
		                    archiveType11Table = PARAM.SetDataTableFromArchiveStructure(archive);
		                    Tables[10] = archiveType11Table;
		                    RefreshArchiveTab(archiveType11Table, ArchiveGrid, ArchiveTab, refreshGrid);
		                    break;
		                case (ARCHIVETYPE)5:
		                // Type 251 shares the conversion and slot 11 with type 5, but it binds the
		                // grid and tags the header instead of calling RefreshArchiveTab, and it is
		                // never saved.
		                case (ARCHIVETYPE)251:
		                    archiveType5Table = PARAM.SetDataTableFromArchiveStructure(archive);
		                    Tables[11] = archiveType5Table;
		                    combinedTable = PARAM.SetDataTableFromArchiveStructure_SetupArchive_part(archive);
		                    if (archiveType == (ARCHIVETYPE)5)
		                    {
		                        RefreshArchiveTab(archiveType5Table, ConfigGrid, ArchiveType5Tab, refreshGrid);
		                        combinedTable = PARAM.SetDataTableFromArchiveStructure_SetupArchive_part(archive);
		                    }
		                    if ((int)archiveType == 251)
		                    {
		                        ((TextBlock)ArchiveType5Tab.Header).Tag = StringLookup.Get(-434669996);
		                        BindArchiveGrid(archiveType5Table, ConfigGrid, ArchiveType5Tab);
		                    }
		                    // The detail grid is bound and shown for both setup types.
		                    MeterGrid.ItemsSource = new DataView(combinedTable);
		                    MeterGrid.Visibility = Visibility.Visible;
		                    // The first setup row is selected and the selection handler is then
		                    // called directly, with ConfigGrid as the sender and no event args.
		                    ConfigGrid.SelectedIndex = 0;
		                    if (archiveType == (ARCHIVETYPE)5 && archiveModel != null)
		                    {
		                        // Only a type 5 archive with an owning window is saved, and the
		                        // refreshGrid flag is passed through to the store.
		                        Publisher.SaveTable(archiveModel.Paths.ModuleLocation, StringLookup.Get(-434669955), combinedTable, refreshGrid);
		                    }
		                    OnSelectionFilterChanged(ConfigGrid, null);
		                    break;
						case (ARCHIVETYPE)13:
							archiveType13Table = PARAM.SetDataTableFromArchiveStructure(archive);
							Tables[12] = archiveType13Table;
							RefreshArchiveTab(archiveType13Table, ArchiveType13Grid, ArchiveType13Tab, refreshGrid);
							break;
						case (ARCHIVETYPE)14:
							archiveType14Table = PARAM.SetDataTableFromArchiveStructure(archive);
							Tables[14] = archiveType14Table;
							RefreshArchiveTab(archiveType14Table, ArchiveType14Grid, ArchiveType14Tab, refreshGrid);
							break;
						case (ARCHIVETYPE)15:
							archiveType15Table = PARAM.SetDataTableFromArchiveStructure(archive);
							Tables[15] = archiveType15Table;
							RefreshArchiveTab(archiveType15Table, AboutGrid, ArchiveType15Tab, refreshGrid);
							break;
						}
					}
					// Runs for empty archives as well as filled ones.
					ApplyLicenseState();
					if (archive.Rows.Count == 0 && AutoRefresh)
					{
						((TextBlock)((TabItem)ArchiveTabs.SelectedItem).Header).Text = GetSelectedArchiveName().Split(new char[] {
							'('
						})[0].TrimEnd();
						// Only the grid is collapsed; the tab itself stays as it was.
						dataGrids[ArchiveTabs.SelectedIndex].Visibility = Visibility.Collapsed;
						if (archiveType == (ARCHIVETYPE)5)
						{
							MeterGrid.Visibility = Visibility.Collapsed;
						}
						// Appends a note built from the trimmed archive name and the sNemaData
						// resource.
						filePath = filePath + GetSelectedArchiveName() + StringLookup.Get(-434671531) + CommonCore.Properties.Resources.sArchiv.ToLower() + CommonCore.Properties.Resources.sNemaData + StringLookup.Get(-434669979);
	                }
					else
					{
						// With AutoRefresh off and an empty archive, neither the tab nor the grid
						// visibility is changed.
						if (archive.Rows.Count > 0)
						{
							TabItems[ArchiveTabs.SelectedIndex].Visibility = Visibility.Visible;
						}
					}
					if (archive.Rows.Count > 0)
					{
						dataGrids[ArchiveTabs.SelectedIndex].Visibility = Visibility.Visible;
					}
				}
				else if (AutoRefresh)
				{
					// For a null archive, the tab is selected and the sNeexistuje note appended
					// only during an automatic refresh; otherwise only IsContentLoaded and archive
					// change.
					SelectArchiveTab(archiveType);
                    filePath = filePath + GetSelectedArchiveName() + StringLookup.Get(-434671531) + CommonCore.Properties.Resources.sArchiv.ToLower() + CommonCore.Properties.Resources.sNeexistuje + StringLookup.Get(-434669979);
				}
            }
            catch (Exception ex)
			{
				// Any failure in conversion or UI binding is reported as a message, and execution
				// continues to the notes below.
				archiveModel.ShowMessage(CommonCore.Properties.Resources.sChybaOperace + ex.Message);
			}
			if (AutoRefresh)
			{
				// Sits outside the try block, so the notes are shown even after a reported failure.
				ApplyConnectionSettings(archiveModel.Paths.ModuleLocation, true);
			}
		}
	}
#pragma warning restore IDE0044
}
