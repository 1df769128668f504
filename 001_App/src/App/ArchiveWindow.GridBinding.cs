/*
 * Shows an archive table in the grid and tab chosen by its archive type, then loads connection
 * details from the database path into the settings text boxes. BindArchiveGrids trims the column
 * names and may narrow the rows to a date range from ZjistiDanyDatum through FilterRowsByDate.
 * Each archive type binds a new DataView to one grid, adds the row count to its tab header,
 * selects a fixed tab position and shows that tab. Every call then ends in
 * ApplyConnectionSettings, which replaces archiveModel.ConnectionInfo and fills the six text boxes
 * only when the record reports Nalezen.
 */
#pragma warning disable 1591

namespace App {
    
    
    /// <summary>
    /// ArchiveWindow
    /// </summary>
    public sealed partial class ArchiveWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        public void BindArchiveGrids(System.Data.DataTable dataTable, Telves.Comms.Core.Enums.ARCHIVETYPE archiveType, System.Data.DataTable secondaryTable) {
            
            // The table returned by TrimColumnNames replaces the parameter, so filtering and
            // binding below use the trimmed table.
            dataTable = archiveModel.TrimColumnNames(dataTable);

            Telves.Comms.Core.Drivers.ElgasII.TimeRange cas_trv = this.ZjistiDanyDatum();

            // The range from ZjistiDanyDatum is applied only when the key check passes and either
            // the model allows filtering or the role value matches; otherwise every row is bound.
            if (this.dajBoolHaspInfoKalibraceJeTovarniKlic() && (archiveModel.IsFilterAllowed() || (int)AHoHASP.HASP.HaspInfo.RoleKlic == 1395 ))
                {
                    // FilterRowsByDate deletes rows outside the range from this table and commits
                    // the deletions, so the grid sees only the remaining rows.
                    dataTable = this.FilterRowsByDate(dataTable, cas_trv.casOd.GetDateTime(), cas_trv.casDo.GetDateTime());
                    }

         
          
            // Both fields are set on every call, before the switch. secondaryTable is stored for
            // every archive type, but only INSTANTANEOUS also binds it to a grid here.
            this.IsContentLoaded = false;
            this.combinedTable = secondaryTable;

            // Each case pairs one grid with one tab and a fixed ArchiveTabs position, and these do
            // not follow the ArchiveTypeN numbering: METER selects position 4, LOADPROFILE
            // position 0. Any archive type without a case binds nothing, but the connection
            // settings step after the switch still runs.
            switch (archiveType)
            {
                //Meter  current data
                case Telves.Comms.Core.Enums.ARCHIVETYPE.METER:
                    this.ArchiveType0Grid.ItemsSource = new System.Data.DataView(dataTable);
                    this.ArchiveType0Grid.Visibility = System.Windows.Visibility.Visible;
                    // The header text keeps only what comes before its first '(' and then gets the
                    // count between two table strings; with 12 rows the count part is 12. With
                    // zero rows the header is left as it was, so a count from an earlier bind
                    // remains.
                    if (this.ArchiveType0Grid.Items.Count > 0)
                    {
                               ((System.Windows.Controls.TextBlock)this.ArchiveType0Tab.Header).Text = ((System.Windows.Controls.TextBlock)this.ArchiveType0Tab.Header).Text.Split(new char[] { '(' })[0] + StringTable.GetString(-434671589) + ArchiveType0Grid.Items.Count + StringTable.GetString(-434671600);
                    }
                    // SelectedIndex is set before ShowTab, and the same order is kept in every
                    // case.
                    this.ArchiveTabs.SelectedIndex = 4;
                    this.ShowTab(this.ArchiveType0Tab);

                    break;
                //Demand data
                case Telves.Comms.Core.Enums.ARCHIVETYPE.LOADPROFILE:
                    this.ArchiveType1Grid.ItemsSource = new System.Data.DataView(dataTable);
                    this.ArchiveType1Grid.Visibility = System.Windows.Visibility.Visible;
                    if (this.ArchiveType1Grid.Items.Count > 0)
                    {
                        ((System.Windows.Controls.TextBlock)this.ArchiveType1Tab.Header).Text = ((System.Windows.Controls.TextBlock)this.ArchiveType1Tab.Header).Text.Split(new char[] { '('})[0] + StringTable.GetString(-434671589) + this.ArchiveType1Grid.Items.Count + StringTable.GetString(-434671600);
                    }
                    this.ArchiveTabs.SelectedIndex = 0;
                    this.ShowTab(this.ArchiveType1Tab);

                    break;
                //events
                case Telves.Comms.Core.Enums.ARCHIVETYPE.EVENT:
                    this.ArchiveType2Grid.ItemsSource = new System.Data.DataView(dataTable);
                    this.ArchiveType2Grid.Visibility = System.Windows.Visibility.Visible;
                    if (this.ArchiveType2Grid.Items.Count > 0)
                    {
                        ((System.Windows.Controls.TextBlock)this.ArchiveType2Tab.Header).Text = ((System.Windows.Controls.TextBlock)this.ArchiveType2Tab.Header).Text.Split(new char[] {'('})[0] + StringTable.GetString(-434671589) + this.ArchiveType2Grid.Items.Count + StringTable.GetString(-434671600);
                    }
                    this.ArchiveTabs.SelectedIndex = 7;
                    this.ShowTab(this.ArchiveType2Tab);

                    break;
                //Billing data
                case Telves.Comms.Core.Enums.ARCHIVETYPE.BILLING:
                    this.ArchiveType3Grid.ItemsSource = new System.Data.DataView(dataTable);
                    this.ArchiveType3Grid.Visibility = System.Windows.Visibility.Visible;
                    if (this.ArchiveType3Grid.Items.Count > 0)
                    {
                        ((System.Windows.Controls.TextBlock)this.ArchiveType3Tab.Header).Text = ((System.Windows.Controls.TextBlock)this.ArchiveType3Tab.Header).Text.Split(new char[] { '(' })[0] + StringTable.GetString(-434671589) + ArchiveType3Grid.Items.Count + StringTable.GetString(-434671600);
                    }
                    this.ArchiveTabs.SelectedIndex = 1;
                    this.ShowTab(this.ArchiveType3Tab);
                    break;
                //installation
                case Telves.Comms.Core.Enums.ARCHIVETYPE.INSTALLATION:
                    // INSTALLATION is shown in AlarmsGrid and AlarmsTab rather than a numbered
                    // grid.
                    this.AlarmsGrid.ItemsSource = new System.Data.DataView(dataTable);
                    this.AlarmsGrid.Visibility = System.Windows.Visibility.Visible;
                    if (this.AlarmsGrid.Items.Count > 0)
                    {
                        ((System.Windows.Controls.TextBlock)this.AlarmsTab.Header).Text = ((System.Windows.Controls.TextBlock)this.AlarmsTab.Header).Text.Split(new char[] { '(' })[0] + StringTable.GetString(-434671589) + this.AlarmsGrid.Items.Count + StringTable.GetString(-434671600);
                    }
                    this.ArchiveTabs.SelectedIndex = 2;
                    this.ShowTab(this.AlarmsTab);

                    break;
                //Instantaneous data
                case Telves.Comms.Core.Enums.ARCHIVETYPE.INSTANTANEOUS:
                    this.ConfigGrid.ItemsSource = new System.Data.DataView(dataTable);
                    // INSTANTANEOUS is the only case that binds two grids: ConfigGrid gets the
                    // main table and MeterGrid gets secondaryTable.
                    this.MeterGrid.ItemsSource = new System.Data.DataView(secondaryTable);
                    this.ConfigGrid.Visibility = System.Windows.Visibility.Visible;
                    this.MeterGrid.Visibility = System.Windows.Visibility.Visible;
                    // The tab header counts only ConfigGrid rows; MeterGrid rows are not added.
                    if (this.ConfigGrid.Items.Count > 0)
                    {
                        ((System.Windows.Controls.TextBlock)this.ArchiveType5Tab.Header).Text = ((System.Windows.Controls.TextBlock)this.ArchiveType5Tab.Header).Text.Split(new char[] {'('})[0] + StringTable.GetString(-434671589) + this.ConfigGrid.Items.Count + StringTable.GetString(-434671600);
                    }
                    
                    this.ArchiveTabs.SelectedIndex = 11;
                    // Selecting the first row before calling OnSelectionFilterChanged directly,
                    // with null event args, lets the handler run on that row as if the user had
                    // picked it. With an empty table, index 0 has no row to select.
                    this.ConfigGrid.SelectedIndex = 0;

                    this.ShowTab(this.ArchiveType5Tab);
                    this.OnSelectionFilterChanged(this.ConfigGrid, null);

                    break;
                //Tariff  data
                case Telves.Comms.Core.Enums.ARCHIVETYPE.TARIFF:
                    this.ArchiveType6Grid.ItemsSource = new System.Data.DataView(dataTable);
                    this.ArchiveType6Grid.Visibility = System.Windows.Visibility.Visible;
                    if (this.ArchiveType6Grid.Items.Count > 0)
                    {
                        ((System.Windows.Controls.TextBlock)this.ArchiveType6Tab.Header).Text = ((System.Windows.Controls.TextBlock)this.ArchiveType6Tab.Header).Text.Split(new char[] { '(' })[0] + StringTable.GetString(-434671589) + this.ArchiveType6Grid.Items.Count + StringTable.GetString(-434671600);
                    }

                    this.ArchiveTabs.SelectedIndex = 5;
                    this.ShowTab(this.ArchiveType6Tab);

                    break;
                //ID  data
                case Telves.Comms.Core.Enums.ARCHIVETYPE.IDENTIFIER:
                    this.ArchiveType7Grid.ItemsSource = new System.Data.DataView(dataTable);
                    this.ArchiveType7Grid.Visibility = System.Windows.Visibility.Visible;
                    if (this.ArchiveType7Grid.Items.Count > 0)
                    {
                        ((System.Windows.Controls.TextBlock)this.ArchiveType7Tab.Header).Text = ((System.Windows.Controls.TextBlock)this.ArchiveType7Tab.Header).Text.Split(new char[] { '(' })[0] + StringTable.GetString(-434671589) + this.ArchiveType7Grid.Items.Count + StringTable.GetString(-434671600);
                    }

                    this.ArchiveTabs.SelectedIndex = 6;
                    this.ShowTab(this.ArchiveType7Tab);

                    break;
                //date data
                case Telves.Comms.Core.Enums.ARCHIVETYPE.DATE:
                    this.ArchiveType8Grid.ItemsSource = new System.Data.DataView(dataTable);
                    this.ArchiveType8Grid.Visibility = System.Windows.Visibility.Visible;

                    if (this.ArchiveType8Grid.Items.Count > 0)
                    {
                        ((System.Windows.Controls.TextBlock)this.ArchiveType8Tab.Header).Text = ((System.Windows.Controls.TextBlock)this.ArchiveType8Tab.Header).Text.Split(new char[] { '(' })[0] + StringTable.GetString(-434671589) + this.ArchiveType8Grid.Items.Count + StringTable.GetString(-434671600);
                    }

                    this.ArchiveTabs.SelectedIndex = 8;
                    this.ShowTab(this.ArchiveType8Tab);

                    break;
                //INSTENT data
                case Telves.Comms.Core.Enums.ARCHIVETYPE.INSTENT:
                    this.ArchiveType9Grid.ItemsSource = new System.Data.DataView(dataTable);
                    this.ArchiveType9Grid.Visibility = System.Windows.Visibility.Visible;

                    if (this.ArchiveType9Grid.Items.Count > 0)
                    {
                        ((System.Windows.Controls.TextBlock)this.ArchiveType9Tab.Header).Text = ((System.Windows.Controls.TextBlock)this.ArchiveType9Tab.Header).Text.Split(new char[] { '(' })[0] + StringTable.GetString(-434671589) + ArchiveType9Grid.Items.Count + StringTable.GetString(-434671600);
                    }

                    this.ArchiveTabs.SelectedIndex = 3;
                    this.ShowTab(this.ArchiveType9Tab);

                    break;
                //SPI log data
                case Telves.Comms.Core.Enums.ARCHIVETYPE.SPILOG:
                    this.ArchiveType10Grid.ItemsSource = new System.Data.DataView(dataTable);
                    this.ArchiveType10Grid.Visibility = System.Windows.Visibility.Visible;

                    if (this.ArchiveType10Grid.Items.Count > 0)
                    {
                        ((System.Windows.Controls.TextBlock)this.ArchiveType10Tab.Header).Text = ((System.Windows.Controls.TextBlock)this.ArchiveType10Tab.Header).Text.Split(new char[] { '(' })[0] + StringTable.GetString(-434671589) + this.ArchiveType10Grid.Items.Count + StringTable.GetString(-434671600);
                    }

                    this.ArchiveTabs.SelectedIndex = 9;
                    this.ShowTab(this.ArchiveType10Tab);

                    break;
                //time of use data
                case Telves.Comms.Core.Enums.ARCHIVETYPE.TIMEOFUSE:
                    // TIMEOFUSE uses the unnumbered ArchiveGrid and ArchiveTab.
                    this.ArchiveGrid.ItemsSource = new System.Data.DataView(dataTable);
                    this.ArchiveGrid.Visibility = System.Windows.Visibility.Visible;

                    if (this.ArchiveGrid.Items.Count > 0)
                    {
                        ((System.Windows.Controls.TextBlock)this.ArchiveTab.Header).Text = ((System.Windows.Controls.TextBlock)this.ArchiveTab.Header).Text.Split(new char[] { '(' })[0] + StringTable.GetString(-434671589) + this.ArchiveGrid.Items.Count + StringTable.GetString(-434671600);
                    }

                    this.ArchiveTabs.SelectedIndex = 10;
                    this.ShowTab(this.ArchiveTab);

                    break;

                //USAGE data
                case Telves.Comms.Core.Enums.ARCHIVETYPE.USAGE:
                    this.ArchiveType13Grid.ItemsSource = new System.Data.DataView(dataTable);
                    this.ArchiveType13Grid.Visibility = System.Windows.Visibility.Visible;

                    if (this.ArchiveType13Grid.Items.Count > 0)
                    {
                        ((System.Windows.Controls.TextBlock)this.ArchiveType13Tab.Header).Text = ((System.Windows.Controls.TextBlock)this.ArchiveType13Tab.Header).Text.Split(new char[] { '(' })[0] + StringTable.GetString(-434671589) + this.ArchiveType13Grid.Items.Count + StringTable.GetString(-434671600);
                    }

                    this.ArchiveTabs.SelectedIndex = 12;
                    this.ShowTab(this.ArchiveType13Tab);

                    break;
                //BILLING_LOG data
                case Telves.Comms.Core.Enums.ARCHIVETYPE.BILLING_LOG:
                    
                    // BILLING_LOG binds no grid and changes no tab, so the previous view stays on
                    // screen while the connection settings below are still loaded.
                    break;

                //PREPAYMENT data
                case Telves.Comms.Core.Enums.ARCHIVETYPE.PREPAYMENT:

                    this.ArchiveType14Grid.ItemsSource = new System.Data.DataView(dataTable);
                    this.ArchiveType14Grid.Visibility = System.Windows.Visibility.Visible;

                    if (this.ArchiveType14Grid.Items.Count > 0)
                    {
                        ((System.Windows.Controls.TextBlock)this.ArchiveType14Tab.Header).Text = ((System.Windows.Controls.TextBlock)this.ArchiveType14Tab.Header).Text.Split(new char[] { '(' })[0] + StringTable.GetString(-434671589) + this.ArchiveType14Grid.Items.Count + StringTable.GetString(-434671600);
                    }

                    this.ArchiveTabs.SelectedIndex = 14;
                    this.ShowTab(this.ArchiveType14Tab);

                    break;

                //LIMITER_THRESHOLD data
                case Telves.Comms.Core.Enums.ARCHIVETYPE.LIMITER_THRESHOLD:

                    // LIMITER_THRESHOLD is shown in AboutGrid under ArchiveType15Tab.
                    this.AboutGrid.ItemsSource = new System.Data.DataView(dataTable);
                    this.AboutGrid.Visibility = System.Windows.Visibility.Visible;

                    if (this.AboutGrid.Items.Count > 0)
                    {
                        ((System.Windows.Controls.TextBlock)this.ArchiveType15Tab.Header).Text = ((System.Windows.Controls.TextBlock)this.ArchiveType15Tab.Header).Text.Split(new char[] { '(' })[0] + StringTable.GetString(-434671589) + this.AboutGrid.Items.Count + StringTable.GetString(-434671600);
                    }

                    this.ArchiveTabs.SelectedIndex = 15;
                    this.ShowTab(this.ArchiveType15Tab);

                    break;

            }

          
            // Passing false means the content scroller is made visible but left disabled after
            // every bind.
            this.ApplyConnectionSettings(archiveModel.Paths.DatabasePath, false);

        }
        
        /// <summary>
        /// A null settings string leaves the model, the scroller and all text boxes unchanged.
        /// Otherwise the record read from settings is stored on archiveModel, and isEnabled sets
        /// whether the scroller accepts input.
        /// </summary>
        internal void ApplyConnectionSettings(System.String settings, System.Boolean isEnabled) {
            if ((settings != null))
            {
			// ConnectionInfo is replaced on every call with a non-null string, even when the new
			// record has Nalezen false.
			this.archiveModel.ConnectionInfo =  Publisher.ReadDeviceRecord(settings);

                ContentScroller.Visibility = System.Windows.Visibility.Visible;

                this.ContentScroller.IsEnabled = isEnabled;
         
                // When Nalezen is false the six text boxes keep whatever text they held before, so
                // values from an earlier record can stay on screen.
                if (this.archiveModel.ConnectionInfo.Nalezen)
                {
                    this.AddressBox.Text = this.archiveModel.ConnectionInfo.dbAnlage1_4;
                    this.PortBox.Text = this.archiveModel.ConnectionInfo.dbAnlage5_6;
                    this.TimeoutBox.Text = this.archiveModel.ConnectionInfo.MaximalniPocetKruhu;
                    this.ScaleBox.Text = this.archiveModel.ConnectionInfo.ProvozniTlak;
                    this.ChannelBox.Text = this.archiveModel.ConnectionInfo.DatumPrvniZkoušky;
                    this.OffsetBox.Text = this.archiveModel.ConnectionInfo.VyrobniCislo;
                }                
            }
        }
    }
}

#pragma warning restore 1591
