/*
 * Handles tab changes, the close command and archive building for the window. BuildArchive sets
 * IsContentLoaded, which OnTabSelectionChanged later reads to decide on the action panel.
 * BuildArchive may first override the decimal places of quantities in the tree, then passes the
 * tree to archiveModel. It then builds the archive structure for the selected interval and loads
 * it. Any exception while building is reported through archiveModel.ShowError.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Drivers.ElgasII;
using Telves.Comms.Core.DataFabric;
using System.Windows.Input;
using CommonCore;

namespace App
{
    public sealed partial class ArchiveWindow : System.Windows.Window
    {
        private void OnTabSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ApplyLicenseState();
            ActionPanel.Visibility = Visibility.Collapsed;
            // The panel becomes visible only after BuildArchive has run and ArchiveType2Tab is
            // selected; otherwise it stays collapsed from the line above.
            if (IsContentLoaded == true)
                if (ArchiveTabs.SelectedItem == ArchiveType2Tab)
                    ActionPanel.Visibility = Visibility.Visible;

            // Both buttons get the current descriptor's caption appended after their localized
            // resource text.
            PrimaryButton.Content = CommonCore.Properties.Resources.sCti + " " + BuildArchiveDescriptor().Name;
            PrintButton.Content = CommonCore.Properties.Resources.sSmazat + " " + BuildArchiveDescriptor().Name;
        }
        public void OnPlaceholderExecuted(object sender, ExecutedRoutedEventArgs e)
        {

        }
        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }

        public void BuildArchive(ContentDT dt, Telves.Comms.Core.Enums.ARCHIVETYPE archiveType)
        {
            // This is set before the try block, so it stays true even if building fails.
            IsContentLoaded = true;
            byte decimals;
            TimeRange m_interval = ZjistiDanyDatum();
            try
            {
                bool annex_switch = AHoHASP.HASP.HaspInfo.jeTovarniKlic;

                // The decimal override applies only when jeTovarniKlic is set.
                if (annex_switch)
                {
                    SettingsWindow3 settings = archiveModel.eventLogPanel;
                    bool option2 = settings != null && settings.checkOption2.IsChecked == true;
                    bool option3 = settings != null && settings.checkOption3.IsChecked == true;

                    if (option2 || option3 || AHoHASP.HASP.HaspInfo.RoleKlic == 1475)
                    {
                        // Later checks win: option2 gives 6, option3 then gives 4, and RoleKlic
                        // 1475 gives 6. For example, with both options checked and a different
                        // role, the result is 4.
                        decimals = 2;
                        if (option2)
                            decimals = 6;

                        if (option3)
                        {
                            decimals = 4;
                        }

                        if (AHoHASP.HASP.HaspInfo.RoleKlic == 1475)
                        {
                            decimals = 6;// toto je spravne nastaveni
                        }

                        // Both quantity kinds in the tree receive the same decimal count.
                        foreach (var element in dt.treeStructure.ListOfVeliciny(v => v is VELICINADESETINYDATA))
                        {
                            ((VELICINADESETINYDATA)element).Desetiny = decimals;
                        }
                        foreach (VELICINAJEDNDESETINYDATA element in dt.treeStructure.ListOfVeliciny(v => v is VELICINAJEDNDESETINYDATA))
                        {
                            element.Desetiny = decimals;
                        }
                    }
                }

                archiveModel.SetParamTree(dt.treeStructure);

                // Fault display is enabled only when this field reads exactly 1.
                bool displayPorucha = archiveModel.GetIntField(StringTable.Get(-434669990)) == 1;

                var archivestrt = ArchiveStructure.CreateArchiveStructureFromDT(dt, archiveType, m_interval.casOd.GetDateTime(), m_interval.casDo.GetDateTime(), false, displayPorucha);
                LoadArchive(archivestrt, archiveType);

                // These are stored only if building and loading the archive raised no exception.
                archiveModel.selectedTree = dt.treeStructure;
                archiveModel.contentData = dt;
            }
            catch (Exception ex)
            {
                // The shown message is the resource prefix followed by the exception's own text.
                archiveModel.ShowError(CommonCore.Properties.Resources.sChybaOperace + ex.Message);
            }
        }

    }
}
