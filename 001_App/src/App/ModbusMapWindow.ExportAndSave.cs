/*
 * Backs a window that shows a Modbus register map split across several grid tabs, each bound to a
 * DataView whose rows TemplateModbusMapa reads. Column visibility is decided per quantity from its
 * base type and archive bits. On load, the device type box follows the first non-empty grid, and
 * tabs without items are disabled. Export copies every tab's table, merges the copies, turns codes
 * into readable text and writes one spreadsheet through Controller. Saving validates the entries
 * and, depending on AutoSaveEnabled, either rebuilds the map's item list from the grid rows or
 * prepares the existing map, then opens the result in MapCheckWindow.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using CommonCore;
using Compass._Mapy;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App {
  /// <summary>
  /// Interakční logika a možností pro zobrazení a úpravu mapy
  /// </summary>
  public sealed partial class ModbusMapWindow {

    /// <summary>
    /// Nastaví viditelnost sloupce v závislosti na tom, zda je načtená velicina 
    /// pro vybraný typ platná.
    /// </summary>
    /// <param name="columnIndex">Index sloupce.</param>
    /// <param name="item">včna+x6+Gaivaj+Gsv3lXdb3bXs</param>
    /// <returns>včna+x6+Gaivaj+Gsv3lXdb3bXs</returns>
    internal bool IsColumnVisible(int columnIndex, OBJEKTDATA item) {
      // Every decision below is made on the base type returned here, not on item.Typ itself.
      TYP baseType = PARAM.PrevedNaZakladniTypZnacky(item.Typ, true, true);
      // Only VELICINADATA items carry the archive bits read below; for any other item quantity
      // stays null.
      VELICINADATA quantity = null;
      if (item is VELICINADATA)
        quantity = (VELICINADATA)item;
      
      // Column 0 (address) and column 5 (note) are always shown, columns 1 to 4 are the archive
      // columns, column 6 depends on Bit_VelicinaMetrolog, and any other index is hidden.
      switch (columnIndex)
      {
        case 0: // Adresa
        case 5: // Poznámka
          return true;
        // A difference counter shows a data archive only for its ROZDIL_A part; for example
        // CITAC_ROZDIL with ROZDIL_B returns false here even when its data archive bit is set.
        case 1: // Datový archiv
          if (!Constants.DejVlastnostiTypu(baseType).VelicinaProDatovyArchiv
              || (baseType == TYP.CITAC_ROZDIL && ((CITACROZDILDATA)quantity).Rozdil != Rozdil.ROZDIL_A)
              || (baseType == TYP.CITAC_ROZDIL_ZAM && ((CITACROZDILDATA)quantity).Rozdil != Rozdil.ROZDIL_A))
            return false;
          return quantity.Bit_ArchivDatovy;
        case 2: // Binární archiv (událostní).
          if (Constants.DejVlastnostiTypu(baseType).MajiBinarniOkamzitouHodnotu || baseType == TYP.INFO)
            return quantity.Bit_ArchivBinarni;
          return false;
        // Difference counters reach the daily column only as ROZDIL_C, and standard or static
        // counters are dropped from it when HodDenSpotreba is SPECIALNI; a passing type still
        // needs Bit_ArchivDenni.
        case 3: // Denní archiv
          if (Constants.DejVlastnostiTypu(baseType).VelicinaProDenniArchiv
              && (baseType != TYP.CITAC_ROZDIL || baseType == TYP.CITAC_ROZDIL && ((CITACROZDILDATA)quantity).Rozdil == Rozdil.ROZDIL_C)
              && (baseType != TYP.CITAC_ROZDIL_ZAM || baseType == TYP.CITAC_ROZDIL_ZAM && ((CITACROZDILDATA)quantity).Rozdil == Rozdil.ROZDIL_C)
              && ((baseType != TYP.CITAC_STD && baseType != TYP.CITAC_STD_ZAM && baseType != TYP.CITAC_STAT) || ((CITACSTATDATA)quantity).HodDenSpotreba != HodDenSpotreba.SPECIALNI))
            return quantity.Bit_ArchivDenni;
          return false;
        // Difference counters reach the monthly column only as ROZDIL_B, so each of A, B and C
        // lands in a single archive column.
        case 4: // Měsíční archiv
          if (Constants.DejVlastnostiTypu(baseType).VelicinaProMesicniArchiv
              && (baseType != TYP.CITAC_ROZDIL || baseType == TYP.CITAC_ROZDIL && ((CITACROZDILDATA)quantity).Rozdil == Rozdil.ROZDIL_B)
              && (baseType != TYP.CITAC_ROZDIL_ZAM || baseType == TYP.CITAC_ROZDIL_ZAM && ((CITACROZDILDATA)quantity).Rozdil == Rozdil.ROZDIL_B))
            return quantity.Bit_ArchivMesicni;
          return false;
        // A4 always shows this column, while A5 and the main setting types show it only when
        // Bit_VelicinaMetrolog is set.
        case 6:
          if (baseType == TYP.A4)
            return true;
          if (baseType == TYP.A5 || baseType == TYP.A5_ZAM || baseType == TYP.SEŘIZOVÁNÍ_HLAVNÍ || baseType == TYP.SEŘIZOVÁNÍ_HLAVNÍ_ZAM)
            return quantity.Bit_VelicinaMetrolog;
          return false;
      }
      return false;
    }

    /// <summary>
    /// Funkce pro nastavení aktivní záložky podle aktuálně zvoleného typu přístroje.
    /// </summary>
    internal void SelectFirstDeviceType() {
      bool found = false;
      for (int index = 0; index < Grids.Length;
        index++)
      {
        // The first grid whose table has rows decides the device type, read from its first
        // displayed item as a map template.
        if (0 < ((DataView)Grids[index].ItemsSource).Table.Rows.Count)
        {
          TemplateModbusMapa
            template = new TemplateModbusMapa(((DataRowView)Grids[index].Items[0]).Row);
          DeviceTypeBox.SelectedIndex = template.DeviceType;
          found = true;
          break;
        }
      }
      // With no rows in any grid the box falls back to index 0, and ApplyDeviceType is called
      // directly so the view is refreshed even if index 0 was already selected.
      if (!found)
      {
        DeviceTypeBox.SelectedIndex = 0;
        ApplyDeviceType();
      }
    }

    private void OnExportClick(object sender, RoutedEventArgs e) {
      try {
        // Work is done on copies so the blank rows and string columns added below never reach the
        // tables behind the grids.
        DataTable[] tableCopies = new DataTable[7];
        for (int index = 0; index < DataTables.Length; index++) {
          tableCopies[index] = DataTables[index].Copy();
        }
        for (int index = 0; index < tableCopies.Length; index++) {
          // Each copy gets one new empty row at its end before the copies are merged.
          tableCopies[index].Rows.Add(tableCopies[index].NewRow());
        }
        var merged = new DataTable();
        for (int index = 0; index < tableCopies.Length; index++) {
          merged.Merge(tableCopies[index]);
        }
        // Clone takes only the schema; column types are switched to string while the table is
        // still empty, since ADO.NET refuses a DataType change once a column holds data, and
        // ImportRow then converts every value to text.
        var exportTable = merged.Clone();
        for (int index = 0; index < exportTable.Columns.Count;
          index++)
        {
          if (exportTable.Columns[index].DataType != typeof(string))
            exportTable.Columns[index].DataType = typeof(string);
        }
        foreach (DataRow sourceRow in merged.Rows)
        {
          exportTable.ImportRow(sourceRow);
        }
        // The write, typ and varianta codes are replaced by their text from the Constants tables,
        // indexed by the stored number; rows whose column 12 reads N_A get empty text instead.
        foreach (DataRow row in exportTable.Rows)
        {
          if (row.ItemArray[9] != DBNull.Value && row.ItemArray[12].ToString() != TYP.N_A.ToString())
            row.SetField<string>(StringTable.Get(-434638063), ResourceString.GetString(Constants.TxtPoleModbusRW[int.Parse(row.ItemArray[9].ToString())]));
          else
            row.SetField<string>(StringTable.Get(-434638063), string.Empty);

          if (row.ItemArray[12] != DBNull.Value && row.ItemArray[12].ToString() != TYP.N_A.ToString())
            row.SetField<string>(StringTable.Get(-434638018), Constants.TxtPoleModbusTyp[int.Parse(row.ItemArray[12].ToString())]);
          else
            row.SetField<string>(StringTable.Get(-434638018), string.Empty);

          if (row.ItemArray[17] != DBNull.Value && row.ItemArray[12].ToString() != TYP.N_A.ToString())
            row.SetField<string>(StringTable.Get(-434637923), ResourceString.GetString(Constants.TxtPoleModbusVarianta[int.Parse(row.ItemArray[17].ToString())]));
          else
            row.SetField<string>(StringTable.Get(-434637923), string.Empty);

          if (row.ItemArray[0] != DBNull.Value) {
            // The mode sits above the low five bits of column 0; for example a stored 64 gives 64
            // >> 5 = 2, which is then matched against PRVEKMAPY_MOD.
            int mode = int.Parse(row.ItemArray[0].ToString()) >> 5;
            switch ((PRVEKMAPY_MOD)mode) {
              // For instant values and POSLDEFINEVENTARCH the difference/histogram and structure
              // cells are cleared, but the structure cell is rewritten from column 16 below in
              // every mode.
              case PRVEKMAPY_MOD.OKAMZITA_MOD: {
                  row.SetField<string>(StringTable.Get(-434694066), CommonCore.Properties.Resources.sOkamHParametry);
                  row.SetField<string>(StringTable.Get(-434637882), string.Empty);
                  row.SetField<string>(StringTable.Get(-434637846), string.Empty);
                }
                break;
              case PRVEKMAPY_MOD.DATOVY_ARCH:
                row.SetField<string>(StringTable.Get(-434694066), CommonCore.Properties.Resources.sA_Datovy);
                break;
              case PRVEKMAPY_MOD.BINARNI_ARCH:
                row.SetField<string>(StringTable.Get(-434694066), CommonCore.Properties.Resources.sA_Binarni);
                break;
              case PRVEKMAPY_MOD.DENNI_ARCH:
                row.SetField<string>(StringTable.Get(-434694066), CommonCore.Properties.Resources.sA_Denni);
                break;
              case PRVEKMAPY_MOD.MESICNI_ARCH:
                row.SetField<string>(StringTable.Get(-434694066), CommonCore.Properties.Resources.sA_Mesicni);
                break;
              case PRVEKMAPY_MOD.POSLDEFINEVENTARCH: {
                  row.SetField<string>(StringTable.Get(-434694066), CommonCore.Properties.Resources.sBinarniOkamH);
                  row.SetField<string>(StringTable.Get(-434637882), string.Empty);
                  row.SetField<string>(StringTable.Get(-434637846), string.Empty);
                }
                break;
              case PRVEKMAPY_MOD.STATUS: {
                  row.SetField<string>(StringTable.Get(-434694066), CommonCore.Properties.Resources.sA_Statusovy);
                }
                break;
            }
            // Column 16 chooses the structure text: true gives sPoVelicine, false gives
            // sPoStrukure, and an empty value blanks the cell.
            if (row.ItemArray[16] != DBNull.Value && row.ItemArray[16].ToString() != string.Empty)
              row.SetField<string>(StringTable.Get(-434637846), Convert.ToBoolean(row.ItemArray[16]) ? CommonCore.Properties.Resources.sPoVelicine : CommonCore.Properties.Resources.sPoStrukure);
            else
              row.SetField<string>(StringTable.Get(-434637846), string.Empty);
          }
          // Without auto-save the action text is prefixed with column 3 and names the parameter
          // from column 7 when present, otherwise the object found by address; if neither exists
          // the cell is left as it was.
          if (!AutoSaveEnabled)
          {
            var actionPrefix = row.ItemArray[3].ToString();
            if (row.ItemArray[7] != DBNull.Value)
              row.SetField<string>(StringTable.Get(-434671522), actionPrefix + "Generuj metodu pro zápis PT " + Controller.GetQuantityName(((OBJEKTDATA)MapData).OwnerTreeStructure, ushort.Parse(row.ItemArray[7].ToString())) + ".");
            else
            {
              OBJEKTCISLODATA
                addressObject = FindAddressObject(row);
              if (addressObject != null)
                row.SetField<string>(StringTable.Get(-434671522), actionPrefix + "Generuj metodu pro zápis PT " + addressObject.Nazev + ".");
            }
          }
        }
        // These editing and display columns are dropped from the spreadsheet.
        exportTable.Columns.Remove(StringTable.Get(-434638740));
        exportTable.Columns.Remove(StringTable.Get(-434638762));
        exportTable.Columns.Remove(StringTable.Get(-434638726));
        exportTable.Columns.Remove(StringTable.Get(-434637923));
        {
          // Without a parameter tree the file takes the generic export name; either way it is
          // written as name-modbus.xlsx in ArchiveFolder.
          var exportName = Controller.ParamTree == null ? CommonCore.Properties.Resources.sExport : Controller.GetExportName(TYPE_NAME_DT.ORGANIZATION, Controller.ParamTree);
          var exportPath = Controller.ArchiveFolder + exportName + "-modbus.xlsx";
          Controller.ExportToXls(exportTable, exportPath);
          Controller.ShowFileMessage(exportPath, CommonCore.Properties.Resources.sPrikazProveden);
        }
      }
      catch (Exception ex)
      {
        // Any failure is reported with the full exception text, and the file message is then never
        // shown.
        Controller.ShowError(CommonCore.Properties.Resources.sModbusMapa + "-" + CommonCore.Properties.Resources.sChyba + ". " + CommonCore.Properties.Resources.sExport + ": " + ex.ToString());
      }
        
    }

    /// <summary>
    /// Vrací pro aktuální firmware odpovídající objektCisloData.
    /// </summary>
    /// <param name="mapRow">Prvek mapy.</param>
    /// <returns>Objekt nebo null.</returns>
    internal OBJEKTCISLODATA FindAddressObject(DataRow mapRow) {
      PRVEKMAPY
        mapItem;
      // A lookup is made only when auto-save is off; otherwise, and whenever the row has no
      // address in column 10, the result is null.
      if (!AutoSaveEnabled) {
        foreach (var currentItem in
          MapData.MapaHodnot) {
          mapItem = currentItem;
          // Map items store a zero-based ModbusAdresa while the row holds the 40001-based address,
          // so item 9 matches row address 40010; the first match with a TypCisloObjekt wins and
          // matches without one are skipped.
          if (mapRow.ItemArray[10] != DBNull.Value && Convert.ToUInt64(mapRow.ItemArray[10]) == Convert.ToUInt64((mapItem.ModbusAdresa + 40001))) {
            if (mapItem.AdresaDat.TypCisloObjekt != null) {
              return mapItem.AdresaDat.TypCisloObjekt;
            }
          }
        }
      }
      return null;
    }

    private void OnSaveClick2(object sender, RoutedEventArgs e) {
      // The map is cloned first and all further work goes to the clone; if validation fails
      // nothing else happens.
      MODBUSMAPADATA mapCopy = (MODBUSMAPADATA)MapData.Clone();
      if (ValidateMapEntries()) {
        if (AutoSaveEnabled) {
          // With auto-save on, the item list is rebuilt from scratch from every grid row, in tab
          // order and then row order.
          mapCopy.MapaHodnot = new List<PRVEKMAPY>();
          for (int index = 0; index < Grids.Length;
            index++)
          {
            foreach (DataRow gridRow in
              ((DataView)Grids[index].ItemsSource).Table.Rows) {
              var template = new TemplateModbusMapa(gridRow);
              var mapItem = new PRVEKMAPY(mapCopy);
              mapItem.Bit_Mod = template.Mod;
              // Mode 5 addresses are one-based and all others 40001-based; for example 40010 in
              // another mode and 10 in mode 5 both become 9.
              mapItem.ModbusAdresa = (UInt16)(template.Address - (template.Mod == 5 ? 1 : 40001));
              mapItem.ModbusDatovyTyp = template.Type;
              mapItem.PoradiBitu = (Byte)template.BitNumber;
              mapCopy.MapaHodnot.Add(mapItem);
            }
          }
          // Archive records and the map type are applied only once the full list exists, and the
          // result is then shown for checking.
          ApplyArchiveRecords(mapCopy);
          ApplyMapType(mapCopy);
          ShowMapDialog(mapCopy);
        } else {
          // Without auto-save the clone goes through ApplyMapData, and the map it returns is
          // the one shown.
          MODBUSMAPADATA preparedMap = ApplyMapData(mapCopy);
          ShowMapDialog(preparedMap);
        }
      }
    }

    /// <summary>
    /// Otevře okno s kontrolou mapy.
    /// </summary>
    internal void ShowMapDialog(MODBUSMAPADATA map) {
      // The check window is modal, so this call returns only after it closes.
      MapCheckWindow checkWindow =
        new MapCheckWindow(map, this);
      checkWindow.ShowDialog();
    }

    /// <summary>
    /// Povolí nebo zakáže záložky v TabItems, v závislosti na tom, jakou odpovídající záložku máme aktivní.
    /// </summary>
    internal void UpdateTabEnabledState() {
      // The grid array and GridPanels are parallel; a panel is enabled only while its grid shows
      // at least one item.
      for (int index = 0; index < Grids.Length; index++) {
        if (Grids[index].Items.Count > 0)
          GridPanels[index].IsEnabled = true;
        else
          GridPanels[index].IsEnabled = false;
      }
    }

    private void OnCellEditEnding(object sender, DataGridCellEditEndingEventArgs e) {
    }

    private void OnGridLoaded(object sender, RoutedEventArgs e) {
      Controller.scrol_to((DataGrid)sender, 1);
    }
    internal List<string> GetLocalizedGroupNames(string cultureName) {

      // An unknown culture name makes the CultureInfo constructor throw before any text is looked
      // up.
      var culture = new CultureInfo(cultureName);

      // Names are appended in a fixed order: TxtPoleModbusGroup, TxtPoleModbusIdParamVeliciny,
      // TxtPoleModbusSysVeliciny, TxtPoleModbusIdParamSystem, then the single IdParamTerminalu,
      // IdParamGlobalni and IdNastaveniNap texts, giving three more entries than the four arrays
      // hold together.
      var names = new List<string>();

      for (int index = 0; index < Constants.TxtPoleModbusGroup.Length; index++)
      {
        names.Add(ResourceString.GetString(Constants.TxtPoleModbusGroup[index],
          culture));
      }
        for (int index = 0; index < Constants.TxtPoleModbusIdParamVeliciny.Length; index++)
      {
        names.Add(ResourceString.GetString(Constants.TxtPoleModbusIdParamVeliciny[index],
          culture));
      }
      for (int index = 0; index < Constants.TxtPoleModbusSysVeliciny.Length; index++)
      {
        names.Add(ResourceString.GetString(Constants.TxtPoleModbusSysVeliciny[index],
          culture));
      }
        for (int index = 0; index < Constants.TxtPoleModbusIdParamSystem.Length; index++)
      {
        names.Add(ResourceString.GetString(Constants.TxtPoleModbusIdParamSystem[index],
          culture));
      }
        names.Add(ResourceString.GetString(Constants.TxtPoleModbusIdParamTerminalu, culture));
      names.Add(ResourceString.GetString(Constants.TxtPoleModbusIdParamGlobalni, culture));
      names.Add(ResourceString.GetString(Constants.TxtPoleModbusIdNastaveniNap, culture));
      return names;
    }
  }
}
