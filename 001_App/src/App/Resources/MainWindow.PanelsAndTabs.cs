/*
 * Sets which of the three DetailPage panels (hfy, hfz, hga) are visible, loads the module layout
 * from stored data or the device, opens, labels and removes tabs in MainTabs, and maps a table row
 * to a PROTOCOLS value. ApplyModuleFlags collapses all three panels, shows some of them from the
 * module entries, then lets UpdatePanelVisibility adjust them from the current node's Typ and two
 * flags, so the later checks override the entries. OpenPage and RemoveTab share pendingCount,
 * which decides when EmptyTabHint is shown. GetTabLabel returns for each button the same key
 * OpenPage passes to AddTab as its second argument, and RemoveTab compares tab names against it.
 */
using static AHoHASP.HASP;
using System;
using System.Data;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.Resources
{
  public sealed partial class MainWindow : Window
  {
    internal void HideStatusImages()
    {
      this.StatusImageOne.Visibility = Visibility.Collapsed;
      this.StatusImageTwo.Visibility = Visibility.Collapsed;
      this.StatusImageThree.Visibility = Visibility.Collapsed;
    }

    internal void ApplyModuleFlags(DetailPage page, ModuleEntry[] entries)
    {
      // Nothing changes, not even the panels, when page or entries is null.
      bool hasInput = page != null && entries != null;
      if (hasInput)
      {
        // All three panels start collapsed, so after the loop a panel is visible only if some
        // entry asked for it; entries never collapse a panel.
        this.HideSecondaryPanels(page);
        if (entries != null)
        {
          int index = 0;
          while (index < entries.Length)
          {
            ushort id = entries[index].Id;
            // An entry with Id 34816 shows hfz at Address 164 and hga at Address 166; any other
            // Address with that Id shows neither. No entry can show both these and hfy, since
            // 34816 is not among the hfy Ids.
            bool showSecond = id == (ushort) 34816 && entries[index].Address == (byte) 164;
            if (showSecond)
              page.hfz.Visibility = Visibility.Visible;
            bool showThird = id == (ushort) 34816 && entries[index].Address == (byte) 166;
            if (showThird)
              page.hga.Visibility = Visibility.Visible;
            // hfy is shown for any Id from 36864 through 36872, or for 33793.
            bool showFirst = id == 36864 || id == 36865 || id == 36866 || id == 36867 || id == 33793 || id == 36869 || id == 36870 || id == 36871 || id == 36872 || id == 36868;
            if (showFirst)
              page.hfy.Visibility = Visibility.Visible;
            index++;
          }
        }
        // Runs after the loop, so its collapses win over the entries. For example, an hfz shown by
        // entry 34816/164 is collapsed again when the node's Typ is 137 or when Umi_ELCOR3 is
        // false.
        this.UpdatePanelVisibility(page);
      }
    }

    public void HideSecondaryPanels(DetailPage page)
    {
      page.hfy.Visibility = Visibility.Collapsed;
      page.hfz.Visibility = Visibility.Collapsed;
      page.hga.Visibility = Visibility.Collapsed;
    }

    public void UpdatePanelVisibility(DetailPage page)
    {
      // Checks run in order and later ones override earlier ones. Example: Typ 128 with
      // Je_VYVOJ_CELY off and Umi_ELCOR3 on leaves hfy and hga as the entries set them and shows
      // hfz.
      bool showFirst = this.IsType134Node(this.CurrentTreeStructure) || this.IsType137Node(this.CurrentTreeStructure);
      if (showFirst)
        page.hfy.Visibility = Visibility.Visible;
      bool showSecond = this.IsType128Node(this.CurrentTreeStructure) || this.IsType134Node(this.CurrentTreeStructure);
      if (showSecond)
        page.hfz.Visibility = Visibility.Visible;
      // For Typ 134, hga follows Je_VYVOJ_CELY alone and discards what the entries set.
      if (this.IsType134Node(this.CurrentTreeStructure))
      {
        page.hga.Visibility = Visibility.Collapsed;
        if (HaspInfo.Je_VYVOJ_CELY)
          page.hga.Visibility = Visibility.Visible;
      }
      // Typ 137 collapses hfz and hga even when entries showed them; hfy stays visible from the
      // first check.
      if (this.IsType137Node(this.CurrentTreeStructure))
      {
        page.hfz.Visibility = Visibility.Collapsed;
        page.hga.Visibility = Visibility.Collapsed;
      }
      // With Je_VYVOJ_CELY set, hfy is shown for every node type, and Typ 131 also shows the other
      // two panels.
      if (HaspInfo.Je_VYVOJ_CELY)
      {
        page.hfy.Visibility = Visibility.Visible;
        if (this.IsType131Node(this.CurrentTreeStructure))
        {
          page.hfz.Visibility = Visibility.Visible;
          page.hga.Visibility = Visibility.Visible;
        }
      }
      // Final gate, read from the page's own system data rather than CurrentTreeStructure: without
      // Umi_ELCOR3, hfz and hga end collapsed whatever came before, while hfy keeps its state.
      if (((OBJEKTDATA) page.has.SystemData).Umi_ELCOR3)
        return;
      page.hfz.Visibility = Visibility.Collapsed;
      page.hga.Visibility = Visibility.Collapsed;
    }

    /// <summary>
    /// The four node tests read Typ through the node's SystemData viewed as OBJEKTDATA;
    /// UpdatePanelVisibility calls them on CurrentTreeStructure.
    /// </summary>
    public bool IsType131Node(TreeStructure node)
    {
      bool result = ((OBJEKTDATA) node.SystemData).Typ == (TYP) 131;
      return result;
    }

    public bool IsType128Node(TreeStructure node)
    {
      bool result = ((OBJEKTDATA) node.SystemData).Typ == (TYP) 128;
      return result;
    }

    public bool IsType134Node(TreeStructure node)
    {
      bool result = ((OBJEKTDATA) node.SystemData).Typ == (TYP) 134;
      return result;
    }

    public bool IsType137Node(TreeStructure node)
    {
      bool result = ((OBJEKTDATA) node.SystemData).Typ == (TYP) 137;
      return result;
    }

    /// <summary>
    /// The constant tests compare Typ on the SYSTEMDATAKONST itself, with no tree node in between.
    /// </summary>
    public bool IsType133Constant(SYSTEMDATAKONST constant)
    {
      bool result = ((OBJEKTDATA) constant).Typ == (TYP) 133;
      return result;
    }

    public bool IsType130Constant(SYSTEMDATAKONST constant)
    {
      bool result = ((OBJEKTDATA) constant).Typ == (TYP) 130;
      return result;
    }

    public bool IsType136Constant(SYSTEMDATAKONST constant)
    {
      bool result = ((OBJEKTDATA) constant).Typ == (TYP) 136;
      return result;
    }

    public bool IsType139Constant(SYSTEMDATAKONST constant)
    {
      bool result = ((OBJEKTDATA) constant).Typ == (TYP) 139;
      return result;
    }

    internal string GetNodeName(TreeStructure node)
    {
      string name = string.Empty;
      // A null node gives an empty string.
      bool hasNode = (object) node != null;
      if (hasNode)
      {
        // Keeps the first child's text up to the first '(' with trailing spaces trimmed, e.g.
        // "Station (12)" gives "Station". Nodes[0] must exist.
        name = node.Nodes[0].Text.Split('(')[0].TrimEnd();
        // Text that begins with '(' or is only spaces trims to empty and is replaced by a fallback
        // label built from three parts.
        if (name == string.Empty)
          name = Strings.Label107 + ResourceLookup.jl(1752816712) + global::App.Resources.Resources.LocalizedText1202;
      }
      return name;
    }

    /// <summary>
    /// Loads the module layout. Without system data the device is asked for them first; only
    /// their constParam is kept. With the Umi_ELCOR3 flag the layout comes from the stored copy
    /// (when enabled and one matches) or else from the device's module info; without it a default
    /// ModuleDirectory is used and the device is never asked for module info.
    /// </summary>
    internal async Task ProcessAsync(bool enabled, SYSTEMDATAKONST systemData)
    {
      SYSTEMDATAKONST settings = systemData;
      // From a device read only constParam is used; settings passed in are used as they are.
      if (settings == null)
        settings = (await ExecuteOperationAsync(ElgasII.COMMAND.READ_SYSTEM_DATA, ElgasII.SUB_COMMAND.NONE, null)).constParam;
      if (((OBJEKTDATA) settings).Umi_ELCOR3)
      {
        // Layout is cleared first so the null test below decides whether module info must be
        // fetched.
        Layout = null;
        if (enabled)
        {
          byte[] bytes = LoadCachedConfig(settings);
          if (bytes != null)
            Layout = new ModuleDirectory(bytes);
        }
        if (Layout == null)
          Layout = new ModuleDirectory(await GetModuleInfoAsync());
      }
      else
        Layout = new ModuleDirectory();
    }

    /// <summary>
    /// Reads the module info, then the tree (with the PG66 block cleared first) and stores both
    /// under the station's folder, where LoadCachedConfig finds them. Without module data the
    /// tree may already be stored, but an error is shown and null returned.
    /// </summary>
    internal async Task<MODULYINFO> GetModuleInfoAsync()
    {
      MODULYINFO modulyInfo = (MODULYINFO) (await ExecuteOperationAsync(ElgasII.COMMAND.GetModulyInfo, ElgasII.SUB_COMMAND.None, null)).dataObject;
      ((ElgasII.ElgasIIDriver) Driver).requestFactory.elgasIIDevice.souborDT.zmazBlok(ElgasII.PacketGroup.PG66);
      structReadData treeData = await ExecuteOperationAsync(ElgasII.COMMAND.ReadTreeStruktura, ElgasII.SUB_COMMAND.None, null);
      // The folder is ActiveVersion, then the station name built from the tree, then "/"; both
      // saves below use it.
      string text = ActiveVersion + BuildStationName(ElgasII.TYPE_NAME_DT.TreeStructure, treeData.souborDT.treeStructure) + "/";
      // When the read returns no tree, the stored tree table is left as it was.
      if (treeData.souborDT.treeStructure != null)
      {
        DetailView2.DropTable(text, "TreeStructure");
        DetailView2.SaveDeviceParameters(text, treeData.souborDT.treeStructure);
      }
      if (modulyInfo.Data != null)
      {
        DetailView2.DropTable(text, "Konstantni");
        // The constant parameters saved here come from the tree read, not from a separate
        // system-data read.
        DetailView2.SaveSystemData(text, treeData.constParam, modulyInfo.Serialize().ToArray());
        return modulyInfo;
      }
      ShowError(Strings.FetchLabel104());
      return null;
    }

    public void RemoveTab(string tabName)
    {
      int index = 0;
      while (index < this.MainTabs.Items.Count)
      {
        // Matches on TabItem.Name, so every item in MainTabs must be a TabItem.
        if (tabName == ((TabItem) this.MainTabs.Items[index]).Name)
        {
          this.MainTabs.Items.Remove(this.MainTabs.Items[index]);
          // pendingCount is raised by OpenPage; when it drops to zero EmptyTabHint is shown again.
          this.pendingCount--;
          if (this.pendingCount == 0)
            this.EmptyTabHint.Visibility = Visibility.Visible;
          // Closing the channel setup tab drops ChannelWindowInstance; closing the wizard tab
          // drops ActiveView, ChannelWindowInstance and DetailView together; closing the details
          // tab drops only DetailView.
          if (this.GetTabLabel(ConfigTables.ButtonId.ChannelSetup) == tabName)
            this.ChannelWindowInstance = null;
          if (this.GetTabLabel(ConfigTables.ButtonId.DeviceWizard) == tabName)
          {
            this.ActiveView = null;
            this.ChannelWindowInstance = null;
            this.DetailView = null;
          }
          if (this.GetTabLabel(ConfigTables.ButtonId.Details) == tabName)
            this.DetailView = null;
        }
        index++;
      }
      // The last remaining tab is selected, as OpenPage selects the newest one.
      if (this.MainTabs.Items.Count != 0)
        this.MainTabs.SelectedIndex = this.MainTabs.Items.Count - 1;
    }

    /// <summary>
    /// Each case returns the key OpenPage passes to AddTab for that button, so RemoveTab can
    /// compare tab names against it; buttons not listed give an empty string.
    /// </summary>
    public string GetTabLabel(ConfigTables.ButtonId button)
    {
      string label;
      switch (button)
      {
        case ConfigTables.ButtonId.Page0:
          label = ResourceLookup.jl(1752797170);
          break;
        case ConfigTables.ButtonId.Page1:
          label = ResourceLookup.jl(1752797057);
          break;
        case ConfigTables.ButtonId.Page2:
          label = ResourceLookup.jl(1752797074);
          break;
        case ConfigTables.ButtonId.Page3:
          label = ResourceLookup.jl(1752797089);
          break;
        case ConfigTables.ButtonId.Page4:
          label = ResourceLookup.jl(1752795205);
          break;
        case ConfigTables.ButtonId.ChannelSetup:
          label = ResourceLookup.jl(1752795221);
          break;
        case ConfigTables.ButtonId.Page6:
          label = ResourceLookup.jl(1752795233);
          break;
        case ConfigTables.ButtonId.Page7:
          label = ResourceLookup.jl(1752795146);
          break;
        case ConfigTables.ButtonId.Page8:
          label = ResourceLookup.jl(1752795161);
          break;
        case ConfigTables.ButtonId.DeviceWizard:
          label = ResourceLookup.jl(1752795171);
          break;
        case ConfigTables.ButtonId.Page11:
          label = ResourceLookup.jl(1752795187);
          break;
        case ConfigTables.ButtonId.Details:
          label = ResourceLookup.jl(1752795331);
          break;
        case ConfigTables.ButtonId.Page13:
          label = ResourceLookup.jl(1752795374);
          break;
        case ConfigTables.ButtonId.Page14:
          label = ResourceLookup.jl(1752795363);
          break;
        case ConfigTables.ButtonId.Page15:
          label = ResourceLookup.jl(1752795383);
          break;
        case ConfigTables.ButtonId.Page16:
          label = ResourceLookup.jl(1752795275);
          break;
        default:
          label = string.Empty;
          break;
      }
      return label;
    }

    internal int GetSelectedTabIndex(TabControl tabs)
    {
      int index = tabs.SelectedIndex;
      // SelectedIndex is -1 when nothing is selected and 0 is returned then, so the result indexes
      // an item only when tabs has at least one.
      if (index == -1)
        index = 0;
      return index;
    }

    internal void OpenPage(ConfigTables.ButtonId button, Window owner)
    {
      switch (button)
      {
        case ConfigTables.ButtonId.Page0:
          this.AddTab(Strings.Label158, ResourceLookup.jl(1752797170), owner);
          break;
        case ConfigTables.ButtonId.Page1:
          this.AddTab(AppResources.Text46, ResourceLookup.jl(1752797057), owner);
          break;
        case ConfigTables.ButtonId.Page2:
          this.AddTab(Strings.Label028, ResourceLookup.jl(1752797074), owner);
          break;
        case ConfigTables.ButtonId.Page3:
          this.AddTab(global::App.Resources.Resources.LocalizedText081, ResourceLookup.jl(1752797089), owner);
          break;
        case ConfigTables.ButtonId.Page4:
          this.AddTab(global::App.Resources.Resources.LocalizedText037, ResourceLookup.jl(1752795205), owner);
          break;
        case ConfigTables.ButtonId.ChannelSetup:
          this.AddTab(AppResources.LocalizedString1752771252, ResourceLookup.jl(1752795221), owner);
          break;
        case ConfigTables.ButtonId.Page6:
          this.AddTab(Strings.LocalizedText68, ResourceLookup.jl(1752795233), owner);
          break;
        case ConfigTables.ButtonId.Page7:
          // The title is joined from three parts, the last lowercased.
          this.AddTab(Strings.Message090() + ResourceLookup.jl(1752817651) + Strings.LocalizedText68.ToLower(), ResourceLookup.jl(1752795146), owner);
          break;
        case ConfigTables.ButtonId.Page8:
          this.AddTab(Strings.LocalizedText180, ResourceLookup.jl(1752795161), owner);
          break;
        case ConfigTables.ButtonId.DeviceWizard:
          this.AddTab(global::App.Resources.Resources.LocalizedText078, ResourceLookup.jl(1752795171), owner);
          break;
        case ConfigTables.ButtonId.Page11:
          this.AddTab(Strings.Label041, ResourceLookup.jl(1752795187), owner);
          break;
        case ConfigTables.ButtonId.Details:
          this.AddTab(Strings.Label181, ResourceLookup.jl(1752795331), owner);
          break;
        case ConfigTables.ButtonId.Page13:
          this.AddTab(AppResources.Text67, ResourceLookup.jl(1752795374), owner);
          break;
        case ConfigTables.ButtonId.Page15:
          this.AddTab(Strings.Text087, ResourceLookup.jl(1752795383), owner);
          break;
        case ConfigTables.ButtonId.Page14:
          this.AddTab(Strings.Text143, ResourceLookup.jl(1752795363), owner);
          break;
        case ConfigTables.ButtonId.Page16:
          this.AddTab(Strings.Label068, ResourceLookup.jl(1752795275), owner);
          break;
      }
      // Hides the empty hint, counts the tab for RemoveTab, then selects the last item, taken to
      // be the tab just added, and moves focus to the tab control.
      this.EmptyTabHint.Visibility = Visibility.Hidden;
      this.pendingCount++;
      this.MainTabs.SelectedIndex = this.MainTabs.Items.Count - 1;
      this.MainTabs.Focus();
    }

    /// <summary>
    /// row must be a valid index into table.Rows; the column name and all compared codes come from
    /// ResourceLookup.
    /// </summary>
    internal PROTOCOLS GetProtocol(DataTable table, int row)
    {
      string codeColumn = ResourceLookup.jl(1752819798);
      // Tests run in a fixed order and the first match wins; OBO, OKP2, ELXAR3M, ELCOR and ISVS
      // each accept two codes, the others one. The cell is read again for each comparison.
      bool isObo = table.Rows[row].Field<string>(codeColumn) == ResourceLookup.jl(1752795310) || table.Rows[row].Field<string>(codeColumn) == ResourceLookup.jl(1752812108);
      PROTOCOLS protocol;
      if (isObo)
      {
        protocol = PROTOCOLS.OBO;
      }
      else
      {
        bool isOkp2 = table.Rows[row].Field<string>(codeColumn) == ResourceLookup.jl(1752795298) || table.Rows[row].Field<string>(codeColumn) == ResourceLookup.jl(1752812128);
        if (isOkp2)
        {
          protocol = PROTOCOLS.OKP2;
        }
        else
        {
          bool isVSystem = table.Rows[row].Field<string>(codeColumn) == ResourceLookup.jl(1752795319);
          if (isVSystem)
          {
            protocol = PROTOCOLS.VSYSTEM100;
          }
          else
          {
            bool isMgsBox = table.Rows[row].Field<string>(codeColumn) == ResourceLookup.jl(1752795466);
            if (isMgsBox)
            {
              protocol = PROTOCOLS.MGSBOX2;
            }
            else
            {
              bool isElxar = table.Rows[row].Field<string>(codeColumn) == ResourceLookup.jl(1752795484) || table.Rows[row].Field<string>(codeColumn) == ResourceLookup.jl(1752795500);
              if (isElxar)
              {
                protocol = PROTOCOLS.ELXAR3M;
              }
              else
              {
                bool isElcor = table.Rows[row].Field<string>(codeColumn) == ResourceLookup.jl(1752795517) || table.Rows[row].Field<string>(codeColumn) == ResourceLookup.jl(1752795405);
                if (isElcor)
                {
                  protocol = PROTOCOLS.ELCOR;
                }
                else
                {
                  bool isIsvs = table.Rows[row].Field<string>(codeColumn) == ResourceLookup.jl(1752795422) || table.Rows[row].Field<string>(codeColumn) == ResourceLookup.jl(1752795437);
                  if (isIsvs)
                  {
                    protocol = PROTOCOLS.ISVS;
                  }
                  else
                  {
                    bool isEmbedded = table.Rows[row].Field<string>(codeColumn) == ResourceLookup.jl(1752795453);
                    if (isEmbedded)
                    {
                      protocol = PROTOCOLS.EmbeddedVS;
                    }
                    else
                    {
                      bool isElodom = table.Rows[row].Field<string>(codeColumn) == ResourceLookup.jl(1752795440);
                      // A code that matches no test falls back to OBO, the same result as a listed
                      // OBO code.
                      if (isElodom)
                        protocol = PROTOCOLS.ELODOM250;
                      else
                        protocol = PROTOCOLS.OBO;
                    }
                  }
                }
              }
            }
          }
        }
      }
      return protocol;
    }
  }
}
