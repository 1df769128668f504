/*
 * Drives an archive window that presets the value text box from the configured hardware modules
 * and the chosen format, checks that value, trims archive tables to a date range and opens
 * settings and chart windows. RefreshModules runs whenever the format selection changes and reads
 * the module list held in archiveModel.contentData, so that data must be loaded first. The
 * settings window is stored on archiveModel, where UpdateGridStatus looks for it to mirror status
 * text. ZjistiDanyDatum returns the full time range unless the key check allows asking the user,
 * and FilterRowsByDate applies such a range to a DataTable in place.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using System.Data;
using static Telves.Comms.Core.Drivers.ElgasII;
using Telves.Comms.Core;
using CommonCore;
using ChartKit;
using static AHoHASP.HASP;

namespace App {
    /// <summary>
    /// Interaction logic for ArchiveWindow.xaml
    /// </summary>
    public sealed partial class ArchiveWindow : Window {

        //prednastavime formular a komponenty podle vybraneho ID modulu
        internal void RefreshModules() {
            T_moduleInfo item;
            // The labels are set and the text box is reset before anything else, so a default
            // value remains when contentData is null or no module matches.
            PeriodLabel.Content = GetStatusText();
            StatusLabel.Content = StringTable.Tad(-434668900);
            SearchBox.Text = StringTable.Tad(-434668923);

            if(archiveModel.contentData != null) {
                if(archiveModel.contentData.treeStructure.ZarizeniHW.KonfiguraceModulu != null) {
                    // Every module in Moduly is visited and each match overwrites SearchBox.Text,
                    // so the last matching module in list order sets the final text, while
                    // ShowModuleInfo runs for every matching module.
                    foreach(var m in archiveModel.contentData.treeStructure.ZarizeniHW.KonfiguraceModulu.Moduly) {
                        item = m;
                        // Only SelectedIndex 0 and 1 have branches; any other index leaves the
                        // reset text and only the culture step below applies.
                        bool obarvit = FormatSelector.SelectedIndex == 0;

                        if(obarvit)
                        {
                            switch((ModuleDirectory.ModuleCode)item.modul.moduleID)
                            {
                                case ModuleDirectory.ModuleCode._0000:
                                case ModuleDirectory.ModuleCode._0003:
                                    {
                                        SearchBox.Text = StringTable.Tad(-434668886);
                                        ShowModuleInfo(item.modul);
                                        break;
                                    }
                                case ModuleDirectory.ModuleCode._0001:
                                case ModuleDirectory.ModuleCode._0004:
                                    {
                                        SearchBox.Text = StringTable.Tad(-434668893);
                                        ShowModuleInfo(item.modul);
                                        break;
                                    }
                                // These IDs neither change the text nor call ShowModuleInfo, so a
                                // value set by an earlier module stays.
                                case ModuleDirectory.ModuleCode._0002:
                                    break;
                                case ModuleDirectory.ModuleCode._FF04:
                                    {
                                        // Both checks read archive.treeStructure rather than the
                                        // module, and the second if runs after the first, so when
                                        // both are true the IsTypeCode137 branch decides the text.
                                        if(archiveModel.IsTypeCode134(archive.treeStructure))
                                            SearchBox.Text = StringTable.Tad(-434668886);

                                        if(archiveModel.IsTypeCode137(archive.treeStructure)) {
                                            SearchBox.Text = item.modul.customersMod.Contains(StringTable.Tad(-434668712)) ? StringTable.Tad(-434668886) : StringTable.Tad(-434668714);
                                        }

                                        ShowModuleInfo(item.modul);
                                        break;
                                    }

                                default:
                                    break;
                            }
                        }

                        if(FormatSelector.SelectedIndex == 1)
                        {
                            switch((ModuleDirectory.ModuleCode)item.modul.moduleID)
                            {
                                case ModuleDirectory.ModuleCode._8003:
                                case ModuleDirectory.ModuleCode._8004:
                                case ModuleDirectory.ModuleCode._8007:
                                case ModuleDirectory.ModuleCode._8008:
                                case ModuleDirectory.ModuleCode._800A:
                                case ModuleDirectory.ModuleCode._800B:
                                    // These IDs are skipped in this mode; the text from an earlier
                                    // module or the reset value stays.
                                    break;
                                case ModuleDirectory.ModuleCode._8000:
                                    {
                                        SearchBox.Text = StringTable.Tad(-434668721);
                                        ShowModuleInfo(item.modul);
                                        break;
                                    }
                                case ModuleDirectory.ModuleCode._8001:
                                    {
                                        SearchBox.Text = StringTable.Tad(-434668731);
                                        ShowModuleInfo(item.modul);
                                        break;
                                    }
                                case ModuleDirectory.ModuleCode._800D:
                                case ModuleDirectory.ModuleCode._800E:
                                case ModuleDirectory.ModuleCode._800F:
                                    {
                                        // The three name checks are independent ifs, so if a name
                                        // contains more than one of the strings, the last matching
                                        // check wins.
                                        if(item.modul.moduleName.Contains(StringTable.Tad(-434668688)))
                                        {
                                            SearchBox.Text = item.modul.customersMod.Contains(StringTable.Tad(-434668712)) ? StringTable.Tad(-434668688) : StringTable.Tad(-434668695);
                                        }
                                        if(item.modul.moduleName.Contains(StringTable.Tad(-434668698)))
                                        {
                                            SearchBox.Text = StringTable.Tad(-434668772);
                                        }
                                        if(item.modul.moduleName.Contains(StringTable.Tad(-434668790)))
                                        {
                                            SearchBox.Text = StringTable.Tad(-434668800);
                                        }
                                        ShowModuleInfo(item.modul);
                                        break;
                                    }
                                case ModuleDirectory.ModuleCode._8002:
                                    {
                                        SearchBox.Text = StringTable.Tad(-434668721);
                                        ShowModuleInfo(item.modul);
                                        break;
                                    }
                                case ModuleDirectory.ModuleCode._8010:
                                    {
                                        SearchBox.Text = item.modul.customersMod.Contains(StringTable.Tad(-434668712)) ? StringTable.Tad(-434668748) : StringTable.Tad(-434668738);
                                        ShowModuleInfo(item.modul);
                                        break;
                                    }
                                case ModuleDirectory.ModuleCode._8005:
                                    {
                                        SearchBox.Text = StringTable.Tad(-434668695);
                                        ShowModuleInfo(item.modul);
                                        break;
                                    }
                                case ModuleDirectory.ModuleCode._8006:
                                    {
                                        SearchBox.Text = item.modul.customersMod.Contains(StringTable.Tad(-434668712)) ? StringTable.Tad(-434668688) : StringTable.Tad(-434668695);
                                        ShowModuleInfo(item.modul);
                                        break;
                                    }
                                case ModuleDirectory.ModuleCode._8009:
                                    {
                                        SearchBox.Text = item.modul.customersMod.Contains(StringTable.Tad(-434668712)) ? StringTable.Tad(-434668748) : StringTable.Tad(-434668738);
                                        ShowModuleInfo(item.modul);
                                        break;
                                    }
                                case ModuleDirectory.ModuleCode._800C:
                                    {
                                        SearchBox.Text = StringTable.Tad(-434668800);
                                        // Starts from one value and switches to the other only
                                        // when customersMod contains the given string.
                                        if(item.modul.customersMod.Contains(StringTable.Tad(-434668766)))
                                        {
                                            SearchBox.Text = StringTable.Tad(-434668772);
                                        }
                                        ShowModuleInfo(item.modul);
                                        break;
                                    }
                                case ModuleDirectory.ModuleCode._FF06:
                                    {
                                        SearchBox.Text = StringTable.Tad(-434668748);
                                        ShowModuleInfo(item.modul);
                                        break;
                                    }
                                default:
                                    break;
                            }
                        }
                    }

                    // For the en-US and en-GB cultures every comma in the preset text becomes a
                    // dot, so it can be entered with a dot as the decimal separator.
                    if(CultureHelper.JeENG_US || CultureHelper.JeENG_GB)
                    {
                        if(SearchBox.Text.Contains(','))
                        {
                            SearchBox.Text = SearchBox.Text.Replace(',', '.');
                        }
                    }
                }
                else {
                    // Shown only when contentData exists but has no module configuration; the text
                    // box keeps its reset value.
                    archiveModel.ShowMessage(StringTable.Tad(-434668577)); // neni aktualni konfigurace HW!
                }
            }
        }

        internal double ParseTextValue() {
            // The save button starts disabled on every call and is enabled again only in the
            // branch below.
            SaveButton.IsEnabled = false;
            // When the text is not empty and the check reports no error, the button is enabled
            // and the checked value is returned; empty text or a failed check gives 0 with the
            // button left disabled.
            if(SearchBox.Text != string.Empty && !archiveModel.ValidateTextBox(SearchBox, DisplayMode.FieldIndex.Nastaveni).HasError) {
                SaveButton.IsEnabled = true;
                return (double)archiveModel.ValidateTextBox(SearchBox, DisplayMode.FieldIndex.Nastaveni).Value;
            }
            else
                return 0;
        }

        public string GetStatusText() {
            // Checks run in a fixed priority: type codes 128 and 131 first, then 134, then 137,
            // and otherwise the default text, so a structure matching several tests gets the first
            // one's text.
            if(archiveModel.IsTypeCode128(archive.treeStructure) || archiveModel.IsTypeCode131(archive.treeStructure)) {
                return StringTable.Tad(-434668456);
            }
            else if(archiveModel.IsTypeCode134(archive.treeStructure)) {
                return StringTable.Tad(-434668478);
            }
            else if(archiveModel.IsTypeCode137(archive.treeStructure)) {
                return StringTable.Tad(-434668430);
            }
            return StringTable.Tad(-434668446);
        }

        void OnModeSelectionChanged(object sender, SelectionChangedEventArgs e) {
            // Each format change rebuilds the preset value from all modules.
            RefreshModules();
        }

        void OnTextChanged(object sender, TextChangedEventArgs e) {
            double result = ParseTextValue();
        }

        void OnOpenSettingsClick(object sender, RoutedEventArgs e) {
            // Each click creates a new window and replaces the reference on archiveModel, which
            // UpdateGridStatus then uses.
            this.archiveModel.CommunicationWindow = new SettingsWindow(this.archiveModel);
            this.archiveModel.CommunicationWindow.Show();
        }

        internal void UpdateGridStatus(string v, DataGrid dgParametryNAS) {
            // The text is mirrored only while a settings window has been opened; the row details
            // template is added to the grid either way.
            if(this.archiveModel.CommunicationWindow != null) {
                this.archiveModel.CommunicationWindow.tbText.Text =
                v;
            };

            this.archiveModel.AddRowDetailsTemplate(dgParametryNAS, v);
        }

        /// <summary>
        /// Ořezá dat na rozsah zadaný od a do
        /// </summary>
        public DataTable FilterRowsByDate(DataTable dtTable, DateTime dtOd, DateTime dtDo) {

            // A null table is returned as null, and an empty table or one without the time column
            // comes back untouched.
            if(dtTable == null || dtTable.Rows.Count == 0)
                return dtTable;

            if(!dtTable.Columns.Contains(StringTable.Tad(-434668525)))
                return dtTable;

            // Reversed bounds are swapped, so passing them in the wrong order still filters the
            // same range.
            if(dtOd > dtDo) {
                DateTime ex = dtOd;
                dtOd = dtDo;
                dtDo = ex;
            }

            int ixCas = dtTable.Columns[StringTable.Tad(-434668525)].Ordinal;

            // Rows are walked from last to first because Delete removes newly added rows from the
            // collection at once, and going backwards keeps the remaining indexes valid.
            for(int ixRow = dtTable.Rows.Count - 1; ixRow >= 0; ixRow--) {
                DataRow row = dtTable.Rows[ixRow];

                DateTime cas;
                // Rows with a null or non-DateTime value in the time column are always dropped.
                if(row[ixCas] != DBNull.Value && row[ixCas] is DateTime) {
                    cas = (DateTime)row[ixCas];

                    // Both bounds are inclusive: a row stamped exactly at dtOd or dtDo is kept,
                    // and one a tick later than dtDo is deleted.
                    if(cas < dtOd || cas > dtDo) {
                        row.Delete();
                    }
                }
                else {
                    row.Delete();
                }
            }

            // Commits the deletions so Deleted rows leave the table; it also commits any pending
            // edits made before the call. The same table instance is changed and returned.
            dtTable.AcceptChanges();

            return dtTable;
        }

        public TimeRange ZjistiDanyDatum() {

            // The fallback range spans MIN_TIME_VALUE to MAX_TIME_VALUE, meaning no date limit.
            TimeRange odpoved = new TimeRange{ casOd = new DATETIMEFabric(Constants.MIN_TIME_VALUE), casDo = new DATETIMEFabric(Constants.MAX_TIME_VALUE) };

            // The dialog is offered only when AutoRefresh is off and the key check passes;
            // otherwise the full range is returned without asking.
            if(!AutoRefresh && dajBoolHaspInfoKalibraceJeTovarniKlic()) {

                DateRangeDialog odkazHB = new DateRangeDialog(this.archiveModel, false);
                // Setting Owner keeps the modal dialog tied to this window.
                odkazHB.Owner = this;

                // The user's range is used only when the dialog closes with true and reports
                // ArchiveKind.Ok; cancelling or any other result falls back to the full range.
                if(odkazHB.ShowDialog() == true && odkazHB.Output.Kind == DisplayMode.ArchiveKind.Ok) {
                    return odkazHB.Output.Range;
                }
            }

            return odpoved;
        }

        /// <summary>
        /// Zjistí zdali má uživatel zapnuto Kalibrace = Tovarní klíč.
        /// </summary>
        internal bool dajBoolHaspInfoKalibraceJeTovarniKlic() {
           // True only when HaspInfo.jeTovarniKlic is true and the checkbox is checked; a missing
           // eventLogPanel or an unset IsChecked gives false.
           return HaspInfo.jeTovarniKlic ? this.archiveModel.eventLogPanel?.checkOption5.IsChecked ?? false : false;
        }

        void OnShowChartClick(object sender, RoutedEventArgs e) {
            // Each click opens a new modeless chart window for the table returned by
            // GetCurrentTable at that moment.
            ChartWindow okno = new ChartWindow(this.GetCurrentTable());
            okno.Show();

        }
    }
}
