/*
 * Backs a window that shows a device's archives, one per tab of a left-side tab control, and maps
 * between tab positions, archive types and read commands. SelectArchiveTab and
 * BuildArchiveDescriptor hold the same position-to-type table in opposite directions, so the tab
 * order in the markup must stay in step with both. LoadArchiveData turns the binary archive's raw
 * 0/1 values into texts for a detail grid, which sits beside the stored-data grid, and two radio
 * buttons switch between the two grids. The save handler takes the table of the selected tab and,
 * depending on the format combo box, writes it through ArchiveExporter as TXT or CSV or passes it
 * to ExportTable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using CommonCore;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;
using CommonCore.Properties;
using static AHoHASP.HASP;

namespace App
{
    /// <summary>
    /// Interaction logic for ArchiveWindow.xaml
    /// </summary>
    public sealed partial class ArchiveWindow : Window
    {
        #region Funkce

        /// <summary>
        /// Skryje vsechny zalozky archivu
        /// </summary>
        internal void HideArchiveTabs()
        {
            // Collapsing a TabItem hides only its header; it stays in Items, so SelectedIndex
            // positions used by the index-based mappings below do not shift. The field names do
            // not follow the headers (AlarmsTab holds the monthly archive, ExportTab the
            // communication archive), so go by position in the markup.
            ArchiveType1Tab.Visibility = System.Windows.Visibility.Collapsed;
            ArchiveType3Tab.Visibility = System.Windows.Visibility.Collapsed;
            AlarmsTab.Visibility = System.Windows.Visibility.Collapsed;
            ArchiveType9Tab.Visibility = System.Windows.Visibility.Collapsed;
            ArchiveType0Tab.Visibility = System.Windows.Visibility.Collapsed;
            ArchiveType6Tab.Visibility = System.Windows.Visibility.Collapsed;
            ArchiveType7Tab.Visibility = System.Windows.Visibility.Collapsed;
            ArchiveType2Tab.Visibility = System.Windows.Visibility.Collapsed;
            ArchiveType8Tab.Visibility = System.Windows.Visibility.Collapsed;
            ArchiveType10Tab.Visibility = Visibility.Collapsed;
            ArchiveTab.Visibility = Visibility.Collapsed;
            ArchiveType5Tab.Visibility = System.Windows.Visibility.Collapsed;
            ArchiveType13Tab.Visibility = Visibility.Collapsed;
            ArchiveType14Tab.Visibility = System.Windows.Visibility.Collapsed;
            ArchiveType15Tab.Visibility = System.Windows.Visibility.Collapsed;
            ExportTab.Visibility = System.Windows.Visibility.Collapsed;
        }
        /// <summary>
        /// Skryje tabulku archivu
        /// </summary>
        /// <param name="grid">DisplayMode.ArchiveKind</param>
        internal void HideArchiveGrid(DisplayMode.ArchiveKind grid)
        {
            // The enum's integer value is used directly as the array index, so the ArchiveKind values
            // must match the order of dataGrids.
            dataGrids[(int)grid].Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Vrati nazev aktualni zalozky
        /// </summary>
        /// <returns>string</returns>
        internal string GetSelectedArchiveName()
        {
            // Both casts rely on every header being a TextBlock, as in the markup; a plain string
            // header would throw InvalidCastException, and with no tab selected the index is -1
            // and the lookup fails.
            return ((TextBlock)((TabItem)ArchiveTabs.Items[ArchiveTabs.SelectedIndex]).Header).Text;
        }

        /// <summary>
        /// Vybere aktivni zalozku
        /// </summary>
        /// <param name="_De">ARCHIVETYPE</param>
        internal void SelectArchiveTab(ARCHIVETYPE _De)
        {
            // Each index is the tab's position in the markup, counted from 0; e.g. the binary
            // archive is the eighth tab, so it gets 7. Types not listed leave the current
            // selection unchanged.
            switch (_De)
            {
                case ARCHIVETYPE.ARCHIV_DATOVY:
                    ArchiveTabs.SelectedIndex = 0;
                    break;
                case ARCHIVETYPE.ARCHIV_BINARNI:
                    ArchiveTabs.SelectedIndex = 7;
                    break;
                case ARCHIVETYPE.ARCHIV_DEN:
                    ArchiveTabs.SelectedIndex = 1;
                    break;
                case ARCHIVETYPE.ARCHIV_EXTREMU:
                    ArchiveTabs.SelectedIndex = 4;
                    break;
                case ARCHIVETYPE.ARCHIV_FAKTURACNI:
                    ArchiveTabs.SelectedIndex = 3;
                    break;
                case ARCHIVETYPE.ARCHIV_MESIC:
                    ArchiveTabs.SelectedIndex = 2;
                    break;
                case ARCHIVETYPE.ARCHIV_RYCHLY1:
                    ArchiveTabs.SelectedIndex = 5;
                    break;
                case ARCHIVETYPE.ARCHIV_RYCHLY2:
                    ArchiveTabs.SelectedIndex = 6;
                    break;
                case ARCHIVETYPE.ARCHIV_STATUS:
                    ArchiveTabs.SelectedIndex = 8;
                    break;
                case ARCHIVETYPE.ARCHIV_SLOZENI_PLYNU:
                    ArchiveTabs.SelectedIndex = 9;
                    break;
                case ARCHIVETYPE.ARCHIV_DIAGNOSTIKY:
                    ArchiveTabs.SelectedIndex = 10;
                    break;
                // Both settings types share tab 11, and BuildArchiveDescriptor maps tab 11 back
                // only to ARCHIV_NASTAVENI.
                case ARCHIVETYPE.ARCHIV_NASTAVENI:
                case ARCHIVETYPE.ARCHIV_NASTAVENI_ROZSIRENY:
                    ArchiveTabs.SelectedIndex = 11;
                    break;
                case ARCHIVETYPE.ARCHIV_KOMUNIKACE:
                    ArchiveTabs.SelectedIndex = 13;
                    break;
                case ARCHIVETYPE.ARCHIV_VYJIMEK:
                    ArchiveTabs.SelectedIndex = 12;
                    break;
                case ARCHIVETYPE.ARCHIV_DLMS_APPLICATION:
                    ArchiveTabs.SelectedIndex = 14;
                    break;
                case ARCHIVETYPE.ARCHIV_DLMS_METROLOG:
                    ArchiveTabs.SelectedIndex = 15;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Both grids are collapsed first so that at most one ends up visible; the two radios share
        /// the group View, so at most one of them is checked.
        /// </summary>
        private void OnViewModeChanged(object sender, RoutedEventArgs e)
        {
            ArchiveType2Grid.Visibility = Visibility.Collapsed;
            EventDetailGrid.Visibility = Visibility.Collapsed;
            if(SummaryRadio.IsChecked==true)
            {
                ArchiveType2Grid.Visibility = Visibility.Visible;
            }
            if (DetailRadio.IsChecked == true)
            {
                EventDetailGrid.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// Prijme a zobrazi editovana data archivu
        /// </summary>
        /// <param name="changedArchive">Telves.Comms.Core.DataFabric.PARAM.ArchiveStructure</param>
        internal void LoadArchiveData(Telves.Comms.Core.DataFabric.PARAM.ArchiveStructure changedArchive)
        {
            // The radio panel starts collapsed in the markup and appears only once edited data has
            // been loaded.
            ActionPanel.Visibility = Visibility.Visible;
            
            SummaryRadio.IsChecked = true;

            // With an empty stored table nothing is built, and the detail grid keeps whatever
            // source it had before.
            if (archiveType2Table.Rows.Count > 0)
            {
                // Clone copies the schema without rows. Changing DataType is allowed only while
                // the table holds no data, which is why the string conversion runs before
                // ImportRow.
                DataTable tabs = archiveType2Table.Clone();
                #region vytvoří tabulku s kterou se bude pracovat .. binary vyplni podle struktury
                for (int col = 0; col < tabs.Columns.Count; col++)
                {
                    // Columns 0 to 2 keep their types; from column 3 on every column becomes
                    // string so it can hold the yes/no texts.
                    if (col > 2) tabs.Columns[col].DataType = typeof(string);
                }

                // Imported values in the string columns are stored in their text form until the
                // loop below overwrites them.
                foreach (DataRow drRow2 in archiveType2Table.Rows)
                {
                    tabs.ImportRow(drRow2);
                }

                // Rows and columns of changedArchive are matched to tabs by position, so
                // changedArchive must have no more rows than archiveType2Table and the same column
                // order.
                for (int rows = 0; rows < changedArchive.Rows.Count; rows++)
                    for (int cols = 0; cols < changedArchive.Columns.Count; cols++)
                    {
                        // A column tagged with VELICINABINDATA supplies its own texts: a raw 0
                        // gives TextProLog0, while any other value, e.g. 1 or 5, gives
                        // TextProLog1.
                        if (changedArchive.Columns[cols].Tag is VELICINABINDATA)
                        {
                            VELICINABINDATA velicn = (VELICINABINDATA)changedArchive.Columns[cols].Tag;
                            // Convert.ToInt32 turns a null value into 0 and throws FormatException
                            // for a non-numeric string.
                            if (Convert.ToInt32(((List<object>)changedArchive.Rows[rows].Values)[cols]) == 0)
                                tabs.Rows[rows][cols] = velicn.TextProLog0;
                            else
                                tabs.Rows[rows][cols] = velicn.TextProLog1;
                        }
                        else
                        {
                            // Untagged columns from index 3 get the generic yes/no resource texts;
                            // untagged columns 0 to 2 keep the imported values.
                            if (cols > 2)
                                if (Convert.ToInt32(((List<object>)changedArchive.Rows[rows].Values)[cols]) == 0)
                                    // vraci logicke ano ne
                                    tabs.Rows[rows][cols] = CommonCore.Properties.Resources.sNe_nesouhlas;
                                else
                                    tabs.Rows[rows][cols] = CommonCore.Properties.Resources.sAno;
                        }
                    }
                #endregion

                // The source is replaced on every call, so each load shows only the latest
                // converted table.
                EventDetailGrid.ItemsSource = new DataView(tabs);
            }
        }

        /// <summary>
        /// Builds the type, read subcommand and display name for the selected tab, the reverse of
        /// SelectArchiveTab. For an index outside 0 to 15, such as -1 with no selection, the
        /// descriptor is returned with its fields left at their defaults.
        /// </summary>
        internal DisplayMode.ArchiveDescriptor BuildArchiveDescriptor()
        {
            DisplayMode.ArchiveDescriptor ct = new DisplayMode.ArchiveDescriptor();
            switch (ArchiveTabs.SelectedIndex)
            {
                case 0: ct.ArchiveType = ARCHIVETYPE.ARCHIV_DATOVY; ct.SubCommand = Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.ARCHIVE_DATA; ct.Name = CommonCore.Properties.Resources.sArchivDatovy;
                    break;
                case 1: ct.ArchiveType = ARCHIVETYPE.ARCHIV_DEN; ct.SubCommand = Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.ARCHIVE_DAILY; ct.Name = CommonCore.Properties.Resources.sArchivDenni;
                    break;
                case 2: ct.ArchiveType = ARCHIVETYPE.ARCHIV_MESIC; ct.SubCommand = Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.ARCHIVE_MONTHLY; ct.Name = CommonCore.Properties.Resources.sArchivMesicni;
                    break;
                case 3: ct.ArchiveType = ARCHIVETYPE.ARCHIV_FAKTURACNI; ct.SubCommand = Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.ARCHIVE_PERIODICAL; ct.Name = CommonCore.Properties.Resources.sArchivFakturacni;
                    break;
                case 4: ct.ArchiveType = ARCHIVETYPE.ARCHIV_EXTREMU; ct.SubCommand = Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.ARCHIVE_EXTREME; ct.Name = CommonCore.Properties.Resources.sArchivExtremu;
                    break;
                case 5: ct.ArchiveType = ARCHIVETYPE.ARCHIV_RYCHLY1; ct.SubCommand = Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.ARCHIVE_FAST1; ct.Name = CommonCore.Properties.Resources.sArchivRychly1;
                    break;
                case 6: ct.ArchiveType = ARCHIVETYPE.ARCHIV_RYCHLY2; ct.SubCommand = Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.ARCHIVE_FAST2; ct.Name = CommonCore.Properties.Resources.sArchivRychly2;
                    break;
                case 7: ct.ArchiveType = ARCHIVETYPE.ARCHIV_BINARNI; ct.SubCommand = Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.ARCHIVE_BINARY; ct.Name = CommonCore.Properties.Resources.sArchivBinarni;
                    break;
                case 8: ct.ArchiveType = ARCHIVETYPE.ARCHIV_STATUS; ct.SubCommand = Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.ARCHIVE_STATUS; ct.Name = CommonCore.Properties.Resources.sArchivStatus;
                    break;
                case 9: ct.ArchiveType = ARCHIVETYPE.ARCHIV_SLOZENI_PLYNU; ct.SubCommand = Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.ARCHIVE_GASCOMPOSITION; ct.Name = CommonCore.Properties.Resources.sArchivSlozeniPlynu;
                    break;
                case 10: ct.ArchiveType = ARCHIVETYPE.ARCHIV_DIAGNOSTIKY; ct.SubCommand = Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.ARCHIVE_DIAGNOSTICS; ct.Name = CommonCore.Properties.Resources.sArchivDiagnostiky;
                    break;
                case 11: ct.ArchiveType = ARCHIVETYPE.ARCHIV_NASTAVENI; ct.SubCommand = Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.ARCHIVE_CONFIG; ct.Name = CommonCore.Properties.Resources.sArchivNastaveni;
                    break;
                case 12: ct.ArchiveType = ARCHIVETYPE.ARCHIV_VYJIMEK; ct.SubCommand = Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.ARCHIVE_EVENTLOG; ct.Name = CommonCore.Properties.Resources.sArchivVyjimek;
                    break;
                case 13: ct.ArchiveType = ARCHIVETYPE.ARCHIV_KOMUNIKACE; ct.SubCommand = Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.ARCHIVE_COMMUNICATION; ct.Name = CommonCore.Properties.Resources.sArchivKomunikace;
                    break;
                case 14: ct.ArchiveType = ARCHIVETYPE.ARCHIV_DLMS_APPLICATION; ct.SubCommand = Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.COSEM_ARCHIVE_BASIC; ct.Name = CommonCore.Properties.Resources.sDLMS_zakladni;
                    break;
                case 15: ct.ArchiveType = ARCHIVETYPE.ARCHIV_DLMS_METROLOG; ct.SubCommand = Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.COSEM_ARCHIVE_METRO; ct.Name = CommonCore.Properties.Resources.sDLMS_metrolog;
                    break;
                default:
                    break;
            }
            return ct;
        }

        /// <summary>
        /// Zobrazi lupu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded_key(object sender, KeyEventArgs e)
        {
            // The handler is wired to the window's KeyDown, so the magnifier shows while F2 is
            // held; key repeat only sets Visible again.
            if (e.Key == Key.F2)
            {
                ZoomLens.Visibility = System.Windows.Visibility.Visible;
            }

        }
        private void OnMagnifierKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2)
            {
                // Releasing F2 hides the magnifier again, so it is visible only while the key is
                // down.
                ZoomLens.Visibility = System.Windows.Visibility.Collapsed;

            }
        }


        private void btSave_Click(object sender, RoutedEventArgs e)
        {

            int soubor;
            BatteryDiagnostics export;
            DataTable dataTables;

            // Tables and dataGrids are both indexed by GetSelectedIndex, so the two must list
            // the archives in the same order.
            dataTables = Tables[GetSelectedIndex()];

            if (dataTables.Rows.Count > 0)
            {
                // Index 4 is refused with a message before any exporter is created, whatever
                // format is chosen.
                if(GetSelectedIndex() == 4)
                {
                    archiveModel.ShowMessage(  CommonCore.Properties.Resources.sOK.ToUpper()  + StringTable.Get( -434669380));
                    return;
                }

                export = new BatteryDiagnostics(archiveModel);
                // Extended columns depend on the archive field's type, not on the tab that is
                // selected.
                export.ShowExtendedColumns = archive.typArchive == ARCHIVETYPE.ARCHIV_DIAGNOSTIKY;

                // Combo indices 0 and 1 are the TXT and CSV items in the markup.
                if(FormatSelector.SelectedIndex < 2)
                {

                    // A user without the operator role only gets a warning; the save still goes
                    // on.
                    if (AHoHASP.HASP.HaspInfo.RoleKlic != (HASP_BY_ID.ELGAS_II_OPERATOR))
                    {
                        archiveModel.ShowMessage(StringTable.Get(-434669388));
                    }

                    // TXT writes with ModemMode off and CSV with it on.
                    if (FormatSelector.SelectedIndex == 0)
                    {
                        export.ModemMode = false;
                    }
                    if (FormatSelector.SelectedIndex == 1)
                    {
                        export.ModemMode = true;
                    }

                    // A zero base rate ends the save with no message of its own here.
                    export.BaseRate = ParseTextValue();
                    if (export.BaseRate == 0d)
                        return;

                    // FindCapacityColumn returns 0 when the archive has no such column; any other
                    // value is the column that both report calls read.
                    soubor = export.FindCapacityColumn(archive, dataTables);
                    if (soubor == 0)
                    {
                        archiveModel.ShowMessage(StringTable.Get(-434668990));
                    }
                    else
                    {
                        // The daily consumption file is written before the capacity report, from
                        // the same column. Both calls cast the grid's Tag to ArchiveStructure, so a Tag of
                        // another type throws InvalidCastException.
                        if (export.ShowExtendedColumns)
                            export.ExportDailyConsumption((Telves.Comms.Core.DataFabric.PARAM.ArchiveStructure)dataGrids[GetSelectedIndex()].Tag, dataTables.Rows, soubor);
                        export.ShowCapacityReport((Telves.Comms.Core.DataFabric.PARAM.ArchiveStructure)dataGrids[GetSelectedIndex()].Tag, dataTables.Rows, soubor);
                    }
                }

                // The third item goes straight to CheckInvalidDates, with no role warning and no base
                // rate.
                if (FormatSelector.SelectedIndex == 2)
                {
                    export.CheckInvalidDates(dataTables);
                }

            }
            else
            {
                archiveModel.ShowMessage(StringTable.Get(-434669047));
            }
        }
        #endregion
        
        /// <summary>
        /// The panels are reset to collapsed and shown again only for TXT or CSV, so RefreshModules
        /// runs on every switch to one of those formats. The save button is re-enabled on every
        /// change.
        /// </summary>
        private void OnArchiveModeChanged(object sender, SelectionChangedEventArgs e)
        {
            ModuleOptionsPanel.Visibility = System.Windows.Visibility.Collapsed;
            ClearSearchButton.Visibility = System.Windows.Visibility.Collapsed;
            SaveButton.IsEnabled = true;

            if (FormatSelector.SelectedIndex < 2)
            {
                ModuleOptionsPanel.Visibility = System.Windows.Visibility.Visible;
                ClearSearchButton.Visibility = System.Windows.Visibility.Visible;
                RefreshModules();
            }
        }

        /// <summary>
        /// Joins text pieces from StringTable with the module's fields into one status line, and
        /// formats moduleID with a format string from StringTable; string.Concat treats a null name
        /// or customer field as empty.
        /// </summary>
        internal void ShowModuleInfo(Telves.Comms.Core.DataFabric.PARAM.T_moduleInfo_ID module)
        {
            StatusLabel.Content = string.Concat(new string[]
            {
                StringTable.Get(-434668856),
                module.moduleID.ToString(StringTable.Get(-434668859)),
                StringTable.Get(-434668814),
                module.moduleName,
                StringTable.Get(-434668830),
                module.customersMod
            });
        }

    }
}
