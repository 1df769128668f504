/*
 * Shows a device's archive tables in tab pages and sets the window's buttons from the licence key
 * flags and the selected tab. RefreshArchiveTab can have Publisher store the table under the
 * current archive name, then BindArchiveGrid formats the table through archiveModel, binds it to
 * the grid and puts the row count in the tab header. ApplyLicenseState first hides and disables
 * everything, then turns controls back on according to AutoRefresh, the key flags and the selected
 * tab. ExportArchive stores the tree and its parameter table in the device's database before
 * BuildArchive runs.
 * SaveArchiveFile writes a binary archive into DataFolder. Every method relies on the shared
 * archiveModel.
 */
namespace App
{
  using CommonCore;
  using Microsoft.Win32;
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.IO;
  using System.Linq;
  using System.Windows;
  using System.Windows.Controls;
  using System.Runtime.CompilerServices;
  using static Telves.Comms.Core.Drivers.ElgasII;
  using static Telves.Comms.Core.Enums;
  using Telves.Comms.Core.DataFabric;

  public sealed partial class ArchiveWindow : Window, System.Windows.Markup.IComponentConnector {
    /// <summary>
    /// Preparation through Publisher runs only when archiveModel is set and reload is true, and
    /// never for ArchiveType14Tab or ArchiveType15Tab. Binding always runs, whatever the result of
    /// those checks.
    /// </summary>
    private void RefreshArchiveTab(DataTable table, DataGrid grid, TabItem tab, bool reload) {
      if (archiveModel != null && reload) {
        if (tab != ArchiveType14Tab
          && tab != ArchiveType15Tab)
        {
          Publisher.SaveTable(archiveModel.Paths.ModuleLocation, GetCurrentArchiveName(), table, reload);
          // This reads the first row of SettingsTable, the table that holds this column. Only an
          // int field value of exactly 1 merges the table into the second database and appends
          // the merge message and a fixed suffix to filePath.
          if (archiveModel.SettingsTable.Rows[0].Field<int>(StringTable.Get(-434670062)) == 1) {
            AccessKind.PendingRequest info = Publisher.MergeTables(GetCurrentArchiveName(), table, combinedTable,
              archiveModel.Paths.ModuleLocation, archiveModel.Paths.ModuleConfigurationBackupPath, archiveModel.DataFolder, archiveModel.Paths.ModuleConfigurationPath);
            filePath = filePath + info.Message + StringTable.Get(-434670351);
          }
        }
      }
      BindArchiveGrid(table, grid, tab);
    }
    /// <summary>
    /// Storing the grid in tab.Tag links each tab to the grid it shows.
    /// </summary>
    internal void BindArchiveGrid(DataTable table, DataGrid grid, TabItem tab) {
      grid.Tag = archive;
      tab.Tag = grid;

      grid.ItemsSource = new DataView(archiveModel.TrimColumnNames(table));
      // The header TextBlock's Tag holds the base caption, and Text is rebuilt from it on every
      // call, so counts never pile up. For example, base "X" with 25 rows gives "X" + separator +
      // "25" + suffix. With zero rows the header keeps whatever text it had before.
      if (grid.Items.Count > 0) {
        ((TextBlock)tab.Header).Text = ((TextBlock)tab.Header).Tag?.ToString() + StringTable.Get(-434671589) + grid.Items.Count + StringTable.Get(-434671600);
      }

      grid.Visibility = Visibility.Visible;
    }
    /// <summary>
    /// Tabs are only made visible when AutoRefresh is off.
    /// </summary>
    private void ShowTab(TabItem tab) {
      if (!AutoRefresh) {
        tab.Visibility = Visibility.Visible;
      }
    }
    /// <summary>
    /// The order matters here: the tree is set and its parameter table rewritten in the device's
    /// database before BuildArchive uses them.
    /// </summary>
    internal void ExportArchive(ContentDT content, ARCHIVETYPE archiveType) {
      archiveModel.SetParamTree(content.treeStructure);
      Publisher.DropTable(archiveModel.Paths.ModuleLocation, StringTable.Get(-434670080));
      Publisher.SaveDeviceParameters(archiveModel.Paths.ModuleLocation, archiveModel.ParamTree);
      BuildArchive(content, archiveType);
    }
    /// <summary>
    /// Sets the header to its base caption plus a fixed suffix, which drops any row count.
    /// </summary>
    private void UpdateTabHeader(TabItem tab) {
      ((TextBlock)tab.Header).Text = ((TextBlock)tab.Header).Tag?.ToString() + StringTable.Get(-434670039);
    }
    /// <summary>
    /// Only content holding a BINARY archive is written. Any other content shows an error and
    /// writes nothing.
    /// </summary>
    public void SaveArchiveFile(ContentDT content) {
      if (content.IsArchiv(ARCHIVETYPE.BINARY)) {
        string typeName = archiveModel.GetExportName(Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT.BINARNI, content.treeStructure);

        // The path is DataFolder, a separator, the type name, a separator, the current timestamp
        // and an extension. File.WriteAllBytes overwrites any file that already has the same name.
        string path = archiveModel.DataFolder + StringTable.Get(-434670044) + typeName + StringTable.Get(-434671296) + archiveModel.FormatFileTime(DateTime.Now) + StringTable.Get(-434669888);
        File.WriteAllBytes(path, content.Get(ARCHIVETYPE.BINARY).ToArray());
        archiveModel.ImportArchive(path, typeName);
      }
      else {
        archiveModel.ShowError(StringTable.Get(-434669828));
      }
    }
    private string GetCurrentArchiveName() {
      string name = string.Empty;
      // Maps selected indexes 0 to 13 to archive names. Any other index returns string.Empty.
      switch (GetSelectedIndex()) {
        case 0:
          name = StringTable.Get(-434669707);
          break;
        case 1:
          name = StringTable.Get(-434669797);
          break;
        case 2:
          name = StringTable.Get(-434669810);
          break;
        case 3:
          name = StringTable.Get(-434669773);
          break;
        case 4:
          name = StringTable.Get(-434669788);
          break;
        case 5:
          name = StringTable.Get(-434669623);
          break;
        case 6:
          name = StringTable.Get(-434669572);
          break;
        case 7:
          name = StringTable.Get(-434669597);
          break;
        case 8:
          name = StringTable.Get(-434669673);
          break;
        case 9:
          name = StringTable.Get(-434669637);
          break;
        case 10:
          name = StringTable.Get(-434669657);
          break;
        case 11:
          name = StringTable.Get(-434669489);
          break;
        case 12:
          name = StringTable.Get(-434669454);
          break;
        case 13:
          name = StringTable.Get(-434669467);
          break;
      }
      return name;
    }
    public int GetSelectedIndex() {
      return archiveModel.GetSelectedTabIndex(ArchiveTabs);
    }
    private void OnArchiveSelectionChanged(object sender) {
      // ArchiveType0Tab skips the dialog and starts with Ostatni and a default TimeRange. Other
      // tabs start only when the dialog returns true, so a cancelled or null result does nothing.
      if (ArchiveTabs.SelectedItem != ArchiveType0Tab) {
        DateRangeDialog dialog = new DateRangeDialog(archiveModel, false);
        if (dialog.ShowDialog().GetValueOrDefault()) {
          ReadArchives(sender, dialog.Output.Kind, dialog.Output.Range);
        }
      }
      else {
        ReadArchives(sender, DisplayMode.ArchiveKind.Ostatni, default(Telves.Comms.Core.Drivers.ElgasII.TimeRange));
      }
    }
    /// <summary>
    /// Each pair of hex digits becomes one byte, and then the byte order is reversed. For example,
    /// "0A1B" gives {0x0A, 0x1B}, which becomes {0x1B, 0x0A}. An odd length makes the last
    /// Substring throw, and non-hex characters make Convert.ToByte throw.
    /// </summary>
    public static byte[] HexStringToBytes(string hex) {
      int length = hex.Length;
      byte[] bytes = new byte[length / 2];

      for (int i = 0; i < length; i += 2) {
        bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
      }
      Array.Reverse(bytes, 0, bytes.Length);
      return bytes;
    }
    internal void ApplyLicenseState() {
      // Hiding and disabling everything first means each later block only needs to switch controls
      // back on.
      ReadButton.Visibility = Visibility.Hidden;
      WriteButton.Visibility = Visibility.Hidden;
      CloseButton.Visibility = Visibility.Hidden;
      SaveButton.Visibility = Visibility.Hidden;
      DisableArchiveButtons();

      // The extra tabs and the read button need both AutoRefresh and jeTovarniKlic.
      if (AutoRefresh && AHoHASP.HASP.HaspInfo.jeTovarniKlic) {
        ArchiveTab.Visibility = Visibility.Visible;
        ArchiveType13Tab.Visibility = Visibility.Visible;
        ArchiveType6Tab.Visibility = Visibility.Visible;
        ArchiveType7Tab.Visibility = Visibility.Visible;
        ReadButton.Visibility = Visibility.Visible;
        ReadButton.ToolTip = archiveModel.CreateWarningPanel(StringTable.Get(-434669568));
      }

      if (AHoHASP.HASP.HaspInfo.jeTovarniKlic) {
        WriteButton.Visibility = Visibility.Visible;
        CloseButton.Visibility = Visibility.Visible;
        SaveButton.Visibility = Visibility.Visible;
      }

      if (AutoRefresh) {
        // The tooltips list the archive names from resources, joined by one repeated separator.
        ResetButton.ToolTip = archiveModel.CreateWarningPanel(CommonCore.Properties.Resources.sSmaze.ToUpper() + StringTable.Get(-434670351) + CommonCore.Properties.Resources.sArchivDatovy + StringTable.Get(-434669433) + CommonCore.Properties.Resources.sArchivDenni + StringTable.Get(-434669433) + CommonCore.Properties.Resources.sArchivMesicni + StringTable.Get(-434669433) + CommonCore.Properties.Resources.sArchivFakturacni + StringTable.Get(-434669433) + CommonCore.Properties.Resources.sArchivExtremu + StringTable.Get(-434669433) + CommonCore.Properties.Resources.sArchivBinarni);
        FilterButton.ToolTip = archiveModel.CreateWarningPanel(CommonCore.Properties.Resources.sCti.ToUpper() + StringTable.Get(-434670344) + CommonCore.Properties.Resources.sArchivDatovy + StringTable.Get(-434669433) + CommonCore.Properties.Resources.sArchivDenni + StringTable.Get(-434669433) + CommonCore.Properties.Resources.sArchivMesicni + StringTable.Get(-434669433) + CommonCore.Properties.Resources.sArchivFakturacni + StringTable.Get(-434669433) + CommonCore.Properties.Resources.sArchivExtremu + StringTable.Get(-434669433) + CommonCore.Properties.Resources.sArchivBinarni + StringTable.Get(-434669433) + CommonCore.Properties.Resources.sArchivStatus + StringTable.Get(-434669433) + CommonCore.Properties.Resources.sArchivSlozeniPlynu + StringTable.Get(-434669433) + CommonCore.Properties.Resources.sArchivNastaveni);

        PrimaryButton.IsEnabled = true;
        FilterButton.IsEnabled = true;
        PrintButton.IsEnabled = true;
        ResetButton.IsEnabled = true;

        if (ArchiveTabs.SelectedItem != ExportTab) {
          // On ArchiveType5Tab, print stays off unless Je_OEM_Pakistan holds with a Remote
          // connection, or Je_OEM_Pakistan is false and jeMetrologickyKlic is set.
          if (ArchiveTabs.SelectedItem == ArchiveType5Tab) {
            PrintButton.IsEnabled = false;
            if (Telves.Comms.Core.DataFabric.PARAM.Je_OEM_Pakistan(archiveModel.OemVersion) && archiveModel.ConnectionState == DisplayMode.ConnectionMode.Remote) {
              PrintButton.IsEnabled = true;
            }
            if (!Telves.Comms.Core.DataFabric.PARAM.Je_OEM_Pakistan(archiveModel.OemVersion) && AHoHASP.HASP.HaspInfo.jeMetrologickyKlic) {
              PrintButton.IsEnabled = true;
            }
          }

          // Paging and saving turn on only when the selected table exists and has rows.
          Int32 index = GetSelectedIndex();
          if (Tables[index] != null && Tables[index].Rows.Count > 0 && index < 12) {
            PreviousPageButton.IsEnabled = true;
            NextPageButton.IsEnabled = true;
            SaveButton.IsEnabled = true;
          }
        }
        else {
          // On ExportTab, print is always on. Primary depends on jeTovarniKlic or the
          // JE_HLAVNI_KOM feature, and AllowExportOpen keeps a copy of that choice.
          PrintButton.IsEnabled = true;
          if (AHoHASP.HASP.HaspInfo.jeTovarniKlic || archiveModel.CheckLicenseFeature(DisplayMode.FeatureFlag.JE_HLAVNI_KOM)) {
            PrimaryButton.IsEnabled = true;
            AllowExportOpen = true;
          }
          else {
            PrimaryButton.IsEnabled = false;
            AllowExportOpen = false;
          }
        }
      }
      else {
        // Without AutoRefresh, PreviousPageButton and SaveButton are the only archive buttons left
        // enabled.
        DisableArchiveButtons();
        PreviousPageButton.IsEnabled = true;
        SaveButton.IsEnabled = true;
      }
    }
    /// <summary>
    /// Turns off all seven archive buttons. ApplyLicenseState calls this before enabling the ones
    /// that apply.
    /// </summary>
    internal void DisableArchiveButtons() {
      PrimaryButton.IsEnabled = false;
      PrintButton.IsEnabled = false;
      FilterButton.IsEnabled = false;
      ResetButton.IsEnabled = false;
      NextPageButton.IsEnabled = false;
      PreviousPageButton.IsEnabled = false;
      SaveButton.IsEnabled = false;
    }
  }
}
