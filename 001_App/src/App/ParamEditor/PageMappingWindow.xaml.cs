/*
 * Edits a quick-button map as four profile pages, each shown as a grid on its own tab. On
 * construction each element of the map becomes a row of a ten-column table through
 * ModbusRowMapper. The rows are then split into four per-profile tables by the page number that
 * TemplateHlavniMapy reads from each row. Add, delete and rename change only those tables.
 * OnEditClick rebuilds the map's element list and page names from the grid tables, then closes
 * with DialogResult true. Export merges the four tables into one file, and import refills them
 * from a file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Compass._Mapy;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace App.ParamEditor
{
  public sealed partial class PageMappingWindow : Window
  {
    /// <summary>
    /// Holds every map element as one row. It is filled by LoadMappingTable and used only as the
    /// source for the first FillProfiles call.
    /// </summary>
    private DataTable mappingTable = new DataTable();
    /// <summary>
    /// The arrays below have one slot per profile, 0 to 3, in tab order. Handlers index them with
    /// the selected tab index, so slot n must always belong to tab n.
    /// </summary>
    private DataGrid[] profileGrids = new DataGrid[4];
    private DataTable[] profileTables = new DataTable[4];
    private TextBox[] profileNameBoxes = new TextBox[4];
    private TabItem[] profileTabs = new TabItem[4];
    private Grid[] profileContainers = new Grid[4];
    private Button[] addButtons = new Button[4];
    private Button[] deleteButtons = new Button[4];
    /// <summary>
    /// The map being edited. OnEditClick overwrites its MapaHodnot, PocetStranek and NazevStranky.
    /// </summary>
    private QUICKBUTTONMAPADATA quickButtonMap;
    private MainWindow mainWindow;

    public PageMappingWindow(
      MainWindow mainWindow,
      ref QUICKBUTTONMAPADATA map)
    {
      // Must run first, because the named controls stored in the arrays below only exist
      // afterwards.
      this.InitializeComponent();
      this.mainWindow = mainWindow;
      this.mainWindow.ConfigureWindowLayout((Window) this);
      this.profileGrids[0] = this.ProfileDataGrid1;
      this.profileGrids[1] = this.ProfileDataGrid2;
      this.profileGrids[2] = this.ProfileDataGrid3;
      this.profileGrids[3] = this.ProfileDataGrid4;
      this.profileTables[0] = new DataTable();
      this.profileTables[1] = new DataTable();
      this.profileTables[2] = new DataTable();
      this.profileTables[3] = new DataTable();
      this.profileNameBoxes[0] = this.ProfileNameBox1;
      this.profileNameBoxes[1] = this.ProfileNameBox2;
      this.profileNameBoxes[2] = this.ProfileNameBox3;
      this.profileNameBoxes[3] = this.ProfileNameBox4;
      this.profileTabs[0] = this.ProfileTab1;
      this.profileTabs[1] = this.ProfileTab2;
      this.profileTabs[2] = this.ProfileTab3;
      this.profileTabs[3] = this.ProfileTab4;
      this.profileContainers[0] = this.ProfileContainer1;
      this.profileContainers[1] = this.ProfileContainer2;
      this.profileContainers[2] = this.ProfileContainer3;
      this.profileContainers[3] = this.ProfileContainer4;
      this.addButtons[0] = this.ProfileAddButton1;
      this.addButtons[1] = this.ProfileAddButton2;
      this.addButtons[2] = this.ProfileAddButton3;
      this.addButtons[3] = this.ProfileAddButton4;
      this.deleteButtons[0] = this.ProfileDeleteButton1;
      this.deleteButtons[1] = this.ProfileDeleteButton2;
      this.deleteButtons[2] = this.ProfileDeleteButton3;
      this.deleteButtons[3] = this.ProfileDeleteButton4;
      // The order matters. LoadMappingTable reads this field. FillProfiles imports rows into the
      // profile tables by column name, so CreateProfileColumns has to give those tables their
      // columns before FillProfiles runs.
      this.quickButtonMap = map;
      this.LoadMappingTable();
      this.CreateProfileColumns();
      this.FillProfiles(this.mappingTable);
      this.UpdateTabVisibility();
      // Sets the initial enabled state of the add and delete buttons for the tab selected at
      // start.
      this.mainWindow.UpdateGridButtons(this.profileGrids, this.GetSelectedProfileIndex(), this.addButtons, this.deleteButtons);
      this.ProfileGrid1Column2.Visibility = Visibility.Hidden;
      this.ProfileGrid2Column2.Visibility = Visibility.Hidden;
      this.ProfileGrid3Column2.Visibility = Visibility.Hidden;
      this.ProfileGrid4Column2.Visibility = Visibility.Hidden;
    }

    /// <summary>
    /// Rebuilds the map from the rows currently in the four grid tables. It runs two passes: the
    /// first creates the elements, the second sets the page names.
    /// </summary>
    private void OnEditClick(object sender, RoutedEventArgs e)
    {
      // Starts from a fresh list, so rows deleted in the grids are gone from the map and nothing
      // is duplicated from the previous content.
      this.quickButtonMap.MapaHodnot = new List<QUICKBUTTONPRVEKMAPY>();
      for (int index = 0; index < this.profileGrids.Length; ++index)
      {
        foreach (DataRow row in (InternalDataCollectionBase) ((DataView) this.profileGrids[index].ItemsSource).Table.Rows)
        {
          TemplateHlavniMapy templateHlavniMapy = new TemplateHlavniMapy(row);
          // PocetStranek is only ever raised here, never lowered. For example, if it was 1 and
          // rows have Mod 0 and 2, it becomes 3. The check runs before the Mod < 4 filter, so a
          // row from a higher page still raises the count.
          if (this.quickButtonMap.PocetStranek < (int) templateHlavniMapy.Mod + 1)
            this.quickButtonMap.PocetStranek = (byte) (templateHlavniMapy.Mod + 1);
          // Only pages 0 to 3 become elements, matching the four profile tabs. Rows with a higher
          // Mod are skipped.
          if (templateHlavniMapy.Mod < (byte) 4)
          {
            // A new element is built for each row and given the map as its OBJEKTDATA. It is added
            // to MapaHodnot only on the paths below that call Add.
            QUICKBUTTONPRVEKMAPY quickbuttonprvekmapy = new QUICKBUTTONPRVEKMAPY((OBJEKTDATA) this.quickButtonMap);
            switch (templateHlavniMapy.Velicina)
            {
              case TypDat.Binar:
              case TypDat.Mnozina:
              case TypDat.Historie:
              case TypDat.Okenko:
              case TypDat.Alarm:
              case TypDat.Dynamicka:
                // These types refer to a measured quantity. The code walks the owner tree two
                // levels below its first root node, and an element is added only when a node's tag
                // matches the row. A row whose quantity has no matching node is left out of the
                // map.
                foreach (TreeNodeStructure node1 in ((OBJEKTDATA) this.quickButtonMap).OwnerTreeStructure.Nodes[0].Nodes)
                {
                  foreach (TreeNodeStructure node2 in node1.Nodes)
                  {
                    switch (templateHlavniMapy.Velicina)
                    {
                      case TypDat.Binar:
                      case TypDat.Alarm:
                        // Binar and Alarm match on the base mark type, with both sides converted
                        // by PrevedNaZakladniTypZnacky using the same flags, and on the quantity
                        // number. Of the two, only Binar stores the parameter id.
                        if (node2.Tag.Attrib.MajiArchivniNeboOkamzitouHodnotu && (int) PrevedNaZakladniTypZnacky(node2.Tag.Typ, true, true) == (int) PrevedNaZakladniTypZnacky(templateHlavniMapy.TypeMeasurand, true, true) && ((OBJEKTCISLODATA) node2.Tag).Cislo == templateHlavniMapy.NumberMeasurand)
                        {
                          if (templateHlavniMapy.Velicina == TypDat.Binar)
                            quickbuttonprvekmapy.IdParametruVeliciny = (byte) templateHlavniMapy.IdParameter;
                          quickbuttonprvekmapy.Bit_Velicina = templateHlavniMapy.Velicina;
                          quickbuttonprvekmapy.Bit_Stranka = templateHlavniMapy.Mod;
                          // The data address is copied from the matched node's tag, not from the
                          // row.
                          quickbuttonprvekmapy.AdresaDat.Update((OBJEKTCISLODATA) node2.Tag);
                          quickbuttonprvekmapy.SetTypZdroje(node2.Tag.Typ);
                          this.quickButtonMap.MapaHodnot.Add(quickbuttonprvekmapy);
                          continue;
                        }
                        continue;
                      case TypDat.Mnozina:
                      case TypDat.Dynamicka:
                        // Mnozina and Dynamicka match on the database id. VisualAddress is
                        // truncated to 16 bits before comparing, so only its low word counts.
                        if (node2.Tag.Attrib.MajiArchivniNeboOkamzitouHodnotu && (int) ((VELICINADATA) node2.Tag).IDVDatabazi == (int) (ushort) templateHlavniMapy.VisualAddress)
                        {
                          if (templateHlavniMapy.Velicina == TypDat.Mnozina)
                            quickbuttonprvekmapy.IdParametruVeliciny = (byte) templateHlavniMapy.IdParameter;
                          quickbuttonprvekmapy.Bit_Velicina = templateHlavniMapy.Velicina;
                          quickbuttonprvekmapy.Bit_Stranka = templateHlavniMapy.Mod;
                          // Here the address comes from the row itself. IdVDatabaziDoOBJEKTDATA is
                          // then called on the address after it has been set.
                          quickbuttonprvekmapy.AdresaDat.Adresa = templateHlavniMapy.VisualAddress;
                          quickbuttonprvekmapy.AdresaDat.IdVDatabaziDoOBJEKTDATA();
                          quickbuttonprvekmapy.SetTypZdroje(node2.Tag.Typ);
                          this.quickButtonMap.MapaHodnot.Add(quickbuttonprvekmapy);
                          continue;
                        }
                        continue;
                      case TypDat.Historie:
                        // Matches the same way as Binar and Alarm, but always stores the parameter
                        // id.
                        if (node2.Tag.Attrib.MajiArchivniNeboOkamzitouHodnotu && (int) PrevedNaZakladniTypZnacky(node2.Tag.Typ, true, true) == (int) PrevedNaZakladniTypZnacky(templateHlavniMapy.TypeMeasurand, true, true) && ((OBJEKTCISLODATA) node2.Tag).Cislo == templateHlavniMapy.NumberMeasurand)
                        {
                          quickbuttonprvekmapy.Bit_Velicina = templateHlavniMapy.Velicina;
                          quickbuttonprvekmapy.Bit_Stranka = templateHlavniMapy.Mod;
                          quickbuttonprvekmapy.AdresaDat.Update((OBJEKTCISLODATA) node2.Tag);
                          quickbuttonprvekmapy.IdParametruVeliciny = (byte) templateHlavniMapy.IdParameter;
                          quickbuttonprvekmapy.SetTypZdroje(node2.Tag.Typ);
                          this.quickButtonMap.MapaHodnot.Add(quickbuttonprvekmapy);
                          continue;
                        }
                        continue;
                      // Matches the same way as Mnozina and Dynamicka, but always stores the
                      // parameter id.
                      case TypDat.Okenko:
                        if (node2.Tag.Attrib.MajiArchivniNeboOkamzitouHodnotu && (int) ((VELICINADATA) node2.Tag).IDVDatabazi == (int) (ushort) templateHlavniMapy.VisualAddress)
                        {
                          quickbuttonprvekmapy.Bit_Velicina = templateHlavniMapy.Velicina;
                          quickbuttonprvekmapy.Bit_Stranka = templateHlavniMapy.Mod;
                          quickbuttonprvekmapy.AdresaDat.Adresa = templateHlavniMapy.VisualAddress;
                          quickbuttonprvekmapy.AdresaDat.IdVDatabaziDoOBJEKTDATA();
                          quickbuttonprvekmapy.IdParametruVeliciny = (byte) templateHlavniMapy.IdParameter;
                          quickbuttonprvekmapy.SetTypZdroje(node2.Tag.Typ);
                          this.quickButtonMap.MapaHodnot.Add(quickbuttonprvekmapy);
                          continue;
                        }
                        continue;
                      default:
                        continue;
                    }
                  }
                }
                // Ends this row's tree search and moves on to the next row.
                continue;
              // These types need no tree lookup. Kuchadlo keeps IdParameter as the parameter id,
              // while Konst and Retaz put it into the data address instead.
              case TypDat.Konst:
              case TypDat.Retaz:
              case TypDat.Kuchadlo:
                quickbuttonprvekmapy.Bit_Velicina = templateHlavniMapy.Velicina;
                quickbuttonprvekmapy.Bit_Stranka = templateHlavniMapy.Mod;
                if (templateHlavniMapy.Velicina == TypDat.Kuchadlo)
                  quickbuttonprvekmapy.IdParametruVeliciny = (byte) templateHlavniMapy.IdParameter;
                else
                  quickbuttonprvekmapy.AdresaDat.Adresa = (uint) templateHlavniMapy.IdParameter;
                this.quickButtonMap.MapaHodnot.Add(quickbuttonprvekmapy);
                continue;
              // Symbol stores the row's Value as the data address.
              case TypDat.Symbol:
                quickbuttonprvekmapy.Bit_Velicina = templateHlavniMapy.Velicina;
                quickbuttonprvekmapy.Bit_Stranka = templateHlavniMapy.Mod;
                quickbuttonprvekmapy.AdresaDat.Adresa = templateHlavniMapy.Value;
                this.quickButtonMap.MapaHodnot.Add(quickbuttonprvekmapy);
                continue;
              // Prikaz stores TypeMeasurand as the element type, IdParameter as the address, and
              // the row name as the element name.
              case TypDat.Prikaz:
                quickbuttonprvekmapy.Bit_Velicina = templateHlavniMapy.Velicina;
                quickbuttonprvekmapy.Bit_Stranka = templateHlavniMapy.Mod;
                quickbuttonprvekmapy.Bit_TypPrvku = (byte) templateHlavniMapy.TypeMeasurand;
                quickbuttonprvekmapy.AdresaDat.Adresa = (uint) templateHlavniMapy.IdParameter;
                quickbuttonprvekmapy.Nazev = templateHlavniMapy.Name;
                this.quickButtonMap.MapaHodnot.Add(quickbuttonprvekmapy);
                continue;
              // Any other type produces no element, so its row is dropped from the map.
              default:
                continue;
            }
          }
        }
      }
      // Second pass: every row of a page writes that page's name, so the row processed last wins.
      // An empty name falls back to the page number as text; for example, page 2 becomes "2".
      for (int index = 0; index < this.profileGrids.Length; ++index)
      {
        foreach (DataRow row in (InternalDataCollectionBase) ((DataView) this.profileGrids[index].ItemsSource).Table.Rows)
        {
          TemplateHlavniMapy templateHlavniMapy = new TemplateHlavniMapy(row);
          if (templateHlavniMapy.Mod < (byte) 4)
          {
            if (templateHlavniMapy.NamePage.Length > 0)
              this.quickButtonMap.NazevStranky[(int) templateHlavniMapy.Mod] = templateHlavniMapy.NamePage;
            else
              this.quickButtonMap.NazevStranky[(int) templateHlavniMapy.Mod] = templateHlavniMapy.Mod.ToString();
          }
        }
      }
      // Tells the caller of ShowDialog that the edit was accepted.
      this.DialogResult = new bool?(true);
      this.Close();
    }

    /// <summary>
    /// Merges the four profile tables, in profile order, into one table for export. The merged
    /// table is stamped with the current date.
    /// </summary>
    private void OnExportClick(object sender, RoutedEventArgs e)
    {
      DataTable dataTable = new DataTable();
      for (int index = 0; index < this.profileTables.Length; ++index)
        dataTable.Merge(this.profileTables[index]);
      // Uses the same resource key as OnImportClick, so an exported file can be imported again.
      this.mainWindow.ExportTable("CommonCore.Properties.Resources.sKonfiguraceQuickbuttonsTisk", dataTable, "Create: " + this.mainWindow.FormatLongDate(DateTime.Now));
    }

    /// <summary>
    /// If the import fails, nothing changes. If it succeeds, the file's table replaces the contents
    /// of all four profiles, headers and name boxes included, through FillProfiles.
    /// </summary>
    private void OnImportClick(object sender, RoutedEventArgs e)
    {
      AppConstants.ImportResult result = this.mainWindow.ImportKeyFile("CommonCore.Properties.Resources.sKonfiguraceQuickbuttonsTisk");
      if (!result.Success)
        return;
      this.FillProfiles(result.Table);
      this.mainWindow.ShowMessage(result.Message);
    }

    public void OnNoOpCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
    }

    /// <summary>
    /// Closes without setting DialogResult, so OnEditClick does not run and the map is not rebuilt.
    /// </summary>
    public void OnCloseCommandExecuted(object sender, ExecutedRoutedEventArgs e) => this.Close();

    /// <summary>
    /// Column names must match CreateEmptyRow character for character, including the trailing tab
    /// in "PosunVDatabazi\t" and "Typ\t". The order is the one ModbusRowMapper writes and
    /// TemplateHlavniMapy reads a 10-column map row in (DataRowMapa.SloupceSms): the number, type
    /// and parameter land under CisloVeliciny, TypVelicinyKoho and IDParametruVeliciny, the page
    /// name in Nazev.
    /// </summary>
    private void CreateProfileColumns()
    {
      for (int index = 0; index < this.profileTables.Length; ++index)
      {
        this.mainWindow.AddColumn(this.profileTables[index], "Id", "System.Int32");
        this.mainWindow.AddColumn(this.profileTables[index], "Stranka", "System.String");
        this.mainWindow.AddColumn(this.profileTables[index], "Druh", "System.String");
        this.mainWindow.AddColumn(this.profileTables[index], "PosunVDatabazi\t", "System.String");
        this.mainWindow.AddColumn(this.profileTables[index], "CisloVeliciny", "System.Int32");
        this.mainWindow.AddColumn(this.profileTables[index], "Typ\t", "System.Int32");
        this.mainWindow.AddColumn(this.profileTables[index], "PanelStranky", "System.Int32");
        this.mainWindow.AddColumn(this.profileTables[index], "TypVelicinyKoho", "System.Int32");
        this.mainWindow.AddColumn(this.profileTables[index], "IDParametruVeliciny", "System.Int32");
        this.mainWindow.AddColumn(this.profileTables[index], "Nazev", "System.String");
      }
    }

    /// <summary>
    /// Adds the same ten columns as the profile tables to the existing mappingTable and returns
    /// that same instance. The names have to match so ImportRow in FillProfiles copies the values.
    /// </summary>
    private DataTable CreateMappingTable()
    {
      this.mainWindow.AddColumn(this.mappingTable, "Id", "System.Int32");
      this.mainWindow.AddColumn(this.mappingTable, "Stranka", "System.String");
      this.mainWindow.AddColumn(this.mappingTable, "Druh", "System.String");
      this.mainWindow.AddColumn(this.mappingTable, "PosunVDatabazi\t", "System.String");
      this.mainWindow.AddColumn(this.mappingTable, "CisloVeliciny", "System.Int32");
      this.mainWindow.AddColumn(this.mappingTable, "Typ\t", "System.Int32");
      this.mainWindow.AddColumn(this.mappingTable, "PanelStranky", "System.Int32");
      this.mainWindow.AddColumn(this.mappingTable, "TypVelicinyKoho", "System.Int32");
      this.mainWindow.AddColumn(this.mappingTable, "IDParametruVeliciny", "System.Int32");
      this.mainWindow.AddColumn(this.mappingTable, "Nazev", "System.String");
      return this.mappingTable;
    }

    /// <summary>
    /// Turns the first PocetPrvkuMapy entries of MapaHodnot into rows. MapaHodnot must hold at
    /// least that many entries, and NazevStranky must have a slot for every Bit_Stranka used.
    /// </summary>
    private void LoadMappingTable()
    {
      this.mappingTable = this.CreateMappingTable();
      for (int index = 0; index < this.quickButtonMap.PocetPrvkuMapy; ++index)
      {
        QUICKBUTTONPRVEKMAPY quickbuttonprvekmapy = this.quickButtonMap.MapaHodnot[index];
        DataRow row = this.mappingTable.NewRow();
        // The mapper is constructed only to fill the row, and the object itself is not kept.
        new ModbusRowMapper((OBJEKTDATA) quickbuttonprvekmapy, ((OBJEKTDATA) this.quickButtonMap).OwnerTreeNodeStructure, row);
        // Each row carries its page's name, which later sets the tab header through GetPageName.
        row["Nazev"] = (object) this.quickButtonMap.NazevStranky[(int) quickbuttonprvekmapy.Bit_Stranka];
        this.mappingTable.Rows.Add(row);
      }
    }

    /// <summary>
    /// Clears all four profile tables, then copies each source row into the table whose index
    /// equals the row's Mod. Rows with Mod 4 or higher are dropped.
    /// </summary>
    private void FillProfiles(DataTable source)
    {
      for (int index = 0; index < this.profileTables.Length; ++index)
        this.profileTables[index].Rows.Clear();
      // The temporary grid only wraps source in a DataView, and its Table is source itself, so the
      // loop visits source's rows.
      DataGrid dataGrid = new DataGrid();
      dataGrid.ItemsSource = (IEnumerable) new DataView(source);
      foreach (DataRow row in (InternalDataCollectionBase) ((DataView) dataGrid.ItemsSource).Table.Rows)
      {
        switch (new TemplateHlavniMapy(row).Mod)
        {
          case 0:
            this.profileTables[0].ImportRow(row);
            continue;
          case 1:
            this.profileTables[1].ImportRow(row);
            continue;
          case 2:
            this.profileTables[2].ImportRow(row);
            continue;
          case 3:
            this.profileTables[3].ImportRow(row);
            continue;
          default:
            continue;
        }
      }
      // The grids are rebound to new views after the import, so they show the refilled tables.
      for (int index = 0; index < this.profileGrids.Length; ++index)
        this.profileGrids[index].ItemsSource = (IEnumerable) new DataView(this.profileTables[index]);
      // A tab header is the page name of its first row, or the resource default when the profile
      // has no rows.
      this.ProfileTab1.Header = (object) this.GetPageName(this.profileGrids[0], 0, CommonCore.Properties.Resources.sProfil1);
      this.ProfileTab2.Header = (object) this.GetPageName(this.profileGrids[1], 1, CommonCore.Properties.Resources.sProfil2);
      this.ProfileTab3.Header = (object) this.GetPageName(this.profileGrids[2], 2, CommonCore.Properties.Resources.sProfil3);
      this.ProfileTab4.Header = (object) this.GetPageName(this.profileGrids[3], 3, CommonCore.Properties.Resources.sProfil4);
      // The name boxes copy the headers, so the box and the tab start out with the same text.
      this.ProfileNameBox1.Text = this.ProfileTab1.Header.ToString();
      this.ProfileNameBox2.Text = this.ProfileTab2.Header.ToString();
      this.ProfileNameBox3.Text = this.ProfileTab3.Header.ToString();
      this.ProfileNameBox4.Text = this.ProfileTab4.Header.ToString();
    }

    /// <summary>
    /// Returns NamePage of the grid's first item, or defaultName when the grid is empty. For
    /// example, an empty third profile shows sProfil3. A first row with an empty name gives an
    /// empty header.
    /// </summary>
    private string GetPageName(DataGrid grid, int index, string defaultName) => grid.Items.Count > 0 ? new TemplateHlavniMapy(((DataRowView) grid.Items[0]).Row).NamePage : defaultName;

    /// <summary>
    /// Starts every column as DBNull except Id, and ModbusRowMapper fills the rest afterwards. The
    /// Id comes from GetIdOffset, which reads the selected tab rather than profileIndex. AddItem
    /// passes the selected index, so the two agree.
    /// </summary>
    private DataRow CreateEmptyRow(int profileIndex)
    {
      DataRow row = this.profileTables[profileIndex].NewRow();
      row["Id"] = (object) this.GetIdOffset();
      row["Stranka"] = DBNull.Value;
      row["Druh"] = DBNull.Value;
      row["PosunVDatabazi\t"] = DBNull.Value;
      row["Typ\t"] = DBNull.Value;
      row["TypVelicinyKoho"] = DBNull.Value;
      row["CisloVeliciny"] = DBNull.Value;
      row["IDParametruVeliciny"] = DBNull.Value;
      row["PanelStranky"] = DBNull.Value;
      row["Nazev"] = DBNull.Value;
      return row;
    }

    /// <summary>
    /// Profiles 3 and 4 are shown only when the active report window is extended. Hidden keeps
    /// their layout space, and their rows are still loaded and saved by OnEditClick.
    /// </summary>
    private void UpdateTabVisibility()
    {
      if (!this.mainWindow.ActiveReportWindow.IsExtended)
      {
        this.ProfileTab3.Visibility = Visibility.Hidden;
        this.ProfileTab4.Visibility = Visibility.Hidden;
      }
      else
      {
        this.ProfileTab3.Visibility = Visibility.Visible;
        this.ProfileTab4.Visibility = Visibility.Visible;
      }
    }

    private int GetSelectedProfileIndex() => this.mainWindow.GetSafeSelectedIndex(this.ProfileTabControl);

    /// <summary>
    /// Gives each profile a base Id 32 higher than the previous one; for example, the third tab,
    /// index 2, starts at 64. Any index outside 0 to 3 is returned unchanged.
    /// </summary>
    private int GetIdOffset()
    {
      int index = this.GetSelectedProfileIndex();
      switch (index)
      {
        case 0:
          return 0;
        case 1:
          return 32;
        case 2:
          return 64;
        case 3:
          return 96;
        default:
          return index;
      }
    }

    /// <summary>
    /// Opens QuickButtonDialog for the selected tab and adds a row only when the dialog returns
    /// true. The new row goes into the selected grid's table, and the grid then scrolls to the
    /// edge.
    /// </summary>
    private void AddItem()
    {
      QuickButtonDialog dialog = new QuickButtonDialog(this.mainWindow, this.ProfileTabControl.SelectedIndex, this.quickButtonMap);
      bool? nullable = dialog.ShowDialog();
      bool flag = true;
      // Continues only when the dialog returned true; false or null returns without adding a row.
      if (!(nullable.GetValueOrDefault() == flag & nullable.HasValue))
        return;
      DataRow row = this.CreateEmptyRow(this.GetSelectedProfileIndex());
      new ModbusRowMapper(dialog.SelectedItem, ((OBJEKTDATA) this.quickButtonMap).OwnerTreeNodeStructure, row);
      // Gives the row the tab's current title, so it carries the same page name as the other rows
      // in that profile.
      row["Nazev"] = (object) this.GetSelectedTabTitle();
      ((DataView) this.profileGrids[this.GetSelectedProfileIndex()].ItemsSource).Table.Rows.Add(row);
      this.mainWindow.ScrollGridToEdge(this.profileGrids[this.GetSelectedProfileIndex()], 1);
    }

    /// <summary>
    /// Casts the header to string. FillProfiles and OnProfileNameChanged always set the header to a
    /// string. With no valid selection it returns an empty string.
    /// </summary>
    internal string GetSelectedTabTitle()
    {
      switch (this.GetSelectedProfileIndex())
      {
        case 0:
          return (string) this.ProfileTab1.Header;
        case 1:
          return (string) this.ProfileTab2.Header;
        case 2:
          return (string) this.ProfileTab3.Header;
        case 3:
          return (string) this.ProfileTab4.Header;
        default:
          return string.Empty;
      }
    }

    /// <summary>
    /// Finds which name box raised the event and writes its text into NamePage of every row in that
    /// profile, which is where OnEditClick reads page names. The tab header is updated inside the
    /// row loop, so it changes only when the profile has at least one row.
    /// </summary>
    private void OnProfileNameChanged(object sender, TextChangedEventArgs e)
    {
      for (int index = 0; index < this.profileNameBoxes.Length; ++index)
      {
        if (sender == this.profileNameBoxes[index])
        {
          foreach (DataRow row in this.profileTables[index].Rows)
          {
            // A wrapper is created for each row only to set its NamePage.
            new TemplateHlavniMapy(row).NamePage = this.profileNameBoxes[index].Text;
            this.profileTabs[index].Header = (object) this.profileNameBoxes[index].Text;
          }
        }
      }
    }

    /// <summary>
    /// Acts on the selected tab, not on the tab that owns the clicked button. Delete and add each
    /// update that tab's container enabled state, and the button states are refreshed at the end.
    /// </summary>
    private void OnProfileButtonClick(object sender, RoutedEventArgs e)
    {
      int index = this.GetSelectedProfileIndex();
      if (sender == this.ProfileDeleteButton1 || sender == this.ProfileDeleteButton2 || sender == this.ProfileDeleteButton3 || sender == this.ProfileDeleteButton4)
      {
        // Nothing is removed unless the table has rows and a row is selected.
        DataRowView selectedRow = this.profileGrids[index].SelectedItem as DataRowView;
        if (((DataView) this.profileGrids[index].ItemsSource).Table.Rows.Count > 0 && selectedRow != null)
        {
          ((DataView) this.profileGrids[index].ItemsSource).Table.Rows.Remove(selectedRow.Row);
          // Moves the selection to the last remaining row; when no rows are left this is -1, which
          // clears the selection.
          this.profileGrids[index].SelectedIndex = this.profileGrids[index].Items.Count - 1;
        }
        if (((DataView) this.profileGrids[index].ItemsSource).Table.Rows.Count == 0)
          this.profileContainers[index].IsEnabled = false;
      }
      if (sender == this.ProfileAddButton1 || sender == this.ProfileAddButton2 || sender == this.ProfileAddButton3 || sender == this.ProfileAddButton4)
      {
        // AddItem may add nothing if the dialog was not confirmed. The row count check below then
        // decides whether to enable the container.
        this.AddItem();
        if (((DataView) this.profileGrids[index].ItemsSource).Table.Rows.Count > 0)
          this.profileContainers[index].IsEnabled = true;
      }
      this.mainWindow.UpdateGridButtons(this.profileGrids, index, this.addButtons, this.deleteButtons);
    }

    /// <summary>
    /// Keeps the add and delete button states in step with the newly selected tab.
    /// </summary>
    private void OnTabSelectionChanged(object sender, SelectionChangedEventArgs e) => this.mainWindow.UpdateGridButtons(this.profileGrids, this.GetSelectedProfileIndex(), this.addButtons, this.deleteButtons);

    /// <summary>
    /// Keeps the add and delete button states in step with the row selection in a grid.
    /// </summary>
    private void OnGridSelectionChanged(object sender, SelectionChangedEventArgs e) => this.mainWindow.UpdateGridButtons(this.profileGrids, this.GetSelectedProfileIndex(), this.addButtons, this.deleteButtons);
  }
}
