/*
 * Builds one table row from a map entry, which is either a stored DataRecord or a live OBJEKTDATA
 * map object. Each constructor stores the tree node first, converts the entry into a MappedValues
 * set, and then FillRow copies every value into the given DataRow. Both conversions share one
 * flags byte: the low five bits choose the group text and the bits from 5 up hold the mode or
 * page. Descriptions and labels read this.TreeNode, so the node must be set before any conversion
 * runs.
 */
using System;
using System.Data;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;

internal sealed class ModbusItem
{
  /// <summary>
  /// Read by GetDescription and by the label lookup in FromDataRecord; both constructors replace
  /// this initial instance before converting.
  /// </summary>
  public TreeNodeStructure TreeNode = new TreeNodeStructure();
  /// <summary>
  /// Only one of ParamValues and ObjectValues is filled, depending on which constructor ran; the
  /// other keeps an instance whose fields are all DBNull.
  /// </summary>
  public ModbusItem.MappedValues ParamValues = new ModbusItem.MappedValues();
  public ModbusItem.MappedValues ObjectValues = new ModbusItem.MappedValues();

  /// <summary>
  /// TreeNode is assigned before FromDataRecord because its description and label lookups read
  /// this.TreeNode.
  /// </summary>
  public ModbusItem(DataRecord record, TreeNodeStructure treeNode, DataRow row)
  {
    this.TreeNode = treeNode;
    this.ParamValues = this.FromDataRecord(record);
    this.FillRow(this.ParamValues, row);
  }

  /// <summary>
  /// TreeNode is assigned first because GetDescription checks the node's tag type for some data
  /// types.
  /// </summary>
  public ModbusItem(OBJEKTDATA objectData, TreeNodeStructure treeNode, DataRow row)
  {
    this.TreeNode = treeNode;
    this.ObjectValues = this.FromObjectData(objectData);
    this.FillRow(this.ObjectValues, row);
  }

  /// <summary>
  /// Writes all twelve values, so a field the conversion never set goes in as DBNull and overwrites
  /// whatever the row held. Column names come from StringLookup keys.
  /// </summary>
  internal void FillRow(ModbusItem.MappedValues values, DataRow row)
  {
    this.SetColumn(row, StringLookup.Get(-434671522), values.Description);
    this.SetColumn(row, StringLookup.Get(-434657773), values.Note);
    this.SetColumn(row, StringLookup.Get(-434638740), values.Index);
    this.SetColumn(row, StringLookup.Get(-434696286), values.DatabaseId);
    this.SetColumn(row, StringLookup.Get(-434671539), values.Label);
    this.SetColumn(row, StringLookup.Get(-434638762), values.TypeCode);
    this.SetColumn(row, StringLookup.Get(-434638726), values.Number);
    this.SetColumn(row, StringLookup.Get(-434671404), values.ConstantValue);
    this.SetColumn(row, StringLookup.Get(-434638027), values.Digit);
    this.SetColumn(row, StringLookup.Get(-434637867), values.Offset);
    this.SetColumn(row, StringLookup.Get(-434694066), values.Flags);
    this.SetColumn(row, StringLookup.Get(-434696266), values.GroupName);
  }

  public void SetColumn(DataRow row, string columnName, object value)
  {
    // A missing column is not an error: the value is dropped and a console line naming the column
    // is written. A null value is stored as DBNull.
    if (row.Table.Columns.Contains(columnName))
      row[columnName] = value ?? DBNull.Value;
    else
      Console.WriteLine(StringLookup.Get(-434741721) + columnName + StringLookup.Get(-434741546));
  }

  public ModbusItem.MappedValues FromObjectData(OBJEKTDATA objectData)
  {
    // typDat and adresaDat keep these defaults when objectData is neither map type, and the shared
    // switches further down then run on them.
    ModbusItem.MappedValues modbusItem = new ModbusItem.MappedValues();
    TypDat typDat = TypDat.Veliciny;
    ADRESATYPCISLO adresaDat = default (ADRESATYPCISLO);
    if (objectData is PRVEKMAPY)
    {
      PRVEKMAPY prvekmapy = (PRVEKMAPY) objectData;
      adresaDat = prvekmapy.AdresaDat;
      typDat = prvekmapy.Bit_Velicina;
      // Packs the data type into bits 0–4 and the mode into bits 5 and up. For example,
      // Bit_Velicina 3 and Bit_Mod 2 give 3 | 64 = 67, which FromDataRecord splits back with & 31
      // and >> 5.
      modbusItem.Flags = (object) ((byte) ((uint) prvekmapy.Bit_Velicina | (uint) prvekmapy.Bit_Mod << 5));
      modbusItem.GroupName = ResourceString.GetString(Constants.TxtPoleModbusGroup[(int) prvekmapy.Bit_Velicina]);
      // This is the default description; the switch below may replace it.
      modbusItem.Description = this.GetDescription(typDat, (int) prvekmapy.IdParametruVeliciny, (int) prvekmapy.Bit_TypPrvku, string.Empty, (PRVEKMAPY_MOD) prvekmapy.Bit_Mod);
      switch (typDat)
      {
        case TypDat.Veliciny:
        case TypDat.Parametry:
          // With mode 0, the description and index come from the entry's id. The archive check
          // below can still overwrite that description.
          if (prvekmapy.Bit_Mod == (byte) 0)
          {
            modbusItem.Description = ResourceString.GetString(Constants.TxtPoleModbusIdVeliciny[(int) prvekmapy.IdParametruVeliciny]);
            modbusItem.Index = (object) prvekmapy.IdParametruVeliciny;
          }
          // HasArchive is false when the address object is not VELICINADATA or the selected
          // archive flag is off. In that case the fixed resource text replaces any description set
          // above.
          if (!this.HasArchive(prvekmapy))
          {
            modbusItem.Description = CommonCore.Properties.Resources.sNeniVelicina;
            break;
          }
          break;
        case TypDat.ParamVeliciny:
        case TypDat.ParamParametry:
          modbusItem.Index = (object) prvekmapy.IdParametruVeliciny;
          break;
        // Bit_TypPrvku 2 supplies a digit and an offset, and 5 supplies a constant. Any other
        // value leaves all three as DBNull.
        case TypDat.N_BIT:
          if (prvekmapy.Bit_TypPrvku == (byte) 2)
          {
            modbusItem.Digit = (object) prvekmapy.Digit;
            modbusItem.Offset = (object) prvekmapy.Ofset;
          }
          if (prvekmapy.Bit_TypPrvku == (byte) 5)
          {
            modbusItem.ConstantValue = (object) prvekmapy.HodnotaKonstanty;
            break;
          }
          break;
      }
    }
    // Quick-button entries use Bit_Stranka where map items use Bit_Mod, packed into the same bit
    // positions, and they pass their own Nazev to GetDescription.
    if (objectData is QUICKBUTTONPRVEKMAPY)
    {
      QUICKBUTTONPRVEKMAPY quickbuttonprvekmapy = (QUICKBUTTONPRVEKMAPY) objectData;
      adresaDat = quickbuttonprvekmapy.AdresaDat;
      typDat = quickbuttonprvekmapy.Bit_Velicina;
      modbusItem.Flags = (object) ((byte) ((uint) quickbuttonprvekmapy.Bit_Velicina | (uint) quickbuttonprvekmapy.Bit_Stranka << 5));
      modbusItem.GroupName = ResourceString.GetString(Constants.TxtPoleModbusGroup[(int) quickbuttonprvekmapy.Bit_Velicina]);
      modbusItem.Description = this.GetDescription(typDat, (int) quickbuttonprvekmapy.IdParametruVeliciny, (int) quickbuttonprvekmapy.Bit_TypPrvku, quickbuttonprvekmapy.Nazev, (PRVEKMAPY_MOD) quickbuttonprvekmapy.Bit_Stranka);
      switch (typDat)
      {
        case TypDat.Veliciny:
        case TypDat.Parametry:
          if (quickbuttonprvekmapy.Bit_Stranka == (byte) 0)
          {
            modbusItem.Description = ResourceString.GetString(Constants.TxtPoleModbusIdVeliciny[(int) quickbuttonprvekmapy.IdParametruVeliciny]);
            modbusItem.Index = (object) quickbuttonprvekmapy.IdParametruVeliciny;
            break;
          }
          break;
        case TypDat.ParamVeliciny:
        case TypDat.ParamParametry:
        case TypDat.CasyOdecty:
          modbusItem.Index = (object) quickbuttonprvekmapy.IdParametruVeliciny;
          break;
        case TypDat.N_BIT:
          // For N_BIT the constant is the raw address, not a stored constant value.
          modbusItem.ConstantValue = (object) (int) adresaDat.Adresa;
          break;
        case TypDat.DefinedVelicina:
          // Splits the address into the low byte, the top four bits and bits 8–11. For example,
          // Adresa 0x2345 gives 69, 2 and 3 for the format string.
          modbusItem.Label = string.Format(StringLookup.Get(-434741563), (object) ((uint) quickbuttonprvekmapy.AdresaDat.Adresa & (uint) byte.MaxValue), (object) (quickbuttonprvekmapy.AdresaDat.Adresa >> 12), (object) ((quickbuttonprvekmapy.AdresaDat.Adresa >> 8) & 15U));
          modbusItem.Index = (object) (int) quickbuttonprvekmapy.AdresaDat.Adresa;
          modbusItem.TypeCode = (object) quickbuttonprvekmapy.Bit_TypPrvku;
          break;
      }
    }
    // The switches below run for both entry kinds and may overwrite values set above, so their
    // order matters. For example, SysVeliciny and SysParametry descriptions from GetDescription
    // are later replaced by texts indexed by the address.
    switch (typDat)
    {
      case TypDat.Veliciny:
      case TypDat.ParamVeliciny:
      case TypDat.Adresy:
        modbusItem.TypeCode = (object) (int) PARAM.PrevedNaZakladniTypZnacky(adresaDat.Typ, true, true);
        modbusItem.Number = (object) adresaDat.Cislo;
        break;
    }
    switch (typDat)
    {
      case TypDat.Veliciny:
      case TypDat.Parametry:
      case TypDat.ParamVeliciny:
      case TypDat.ParamParametry:
      case TypDat.Adresy:
      case TypDat.Tarify:
        // A null address object gives an empty label rather than DBNull.
        modbusItem.Label = adresaDat.TypCisloObjekt?.Oznaceni ?? string.Empty;
        break;
    }
    switch (typDat)
    {
      case TypDat.Parametry:
      case TypDat.ParamParametry:
      case TypDat.Tarify:
        modbusItem.DatabaseId = (object) adresaDat.IdVDatabazi;
        break;
    }
    switch (typDat)
    {
      case TypDat.SysVeliciny:
      case TypDat.SysParametry:
        // System entries are indexed by their address, not by IdParametruVeliciny.
        modbusItem.Index = (object) (int) adresaDat.Adresa;
        break;
    }
    switch (typDat)
    {
      case TypDat.SysVeliciny:
        modbusItem.Description = ResourceString.GetString(Constants.TxtPoleModbusSysVeliciny[(int) adresaDat.Adresa]);
        break;
      case TypDat.SysParametry:
        modbusItem.Description = ResourceString.GetString(Constants.TxtPoleModbusIdParamSystem[(int) adresaDat.Adresa]);
        break;
    }
    return modbusItem;
  }

  public ModbusItem.MappedValues FromDataRecord(DataRecord record)
  {
    // Bits 5 and up of Flags hold the mode, matching how FromObjectData packs Bit_Mod. For
    // example, Flags 67 gives mode 2 and group index 67 & 31 = 3.
    PRVEKMAPY_MOD dmod = (PRVEKMAPY_MOD) (record.Flags >> 5);
    ModbusItem.MappedValues modbusItem = new ModbusItem.MappedValues();
    modbusItem.Flags = record.Flags;
    modbusItem.GroupName = ResourceString.GetString(Constants.TxtPoleModbusGroup[(int) record.Flags & 31]);
    // Record fields are reused according to the data type: SlotIndex serves as the id, Priority as
    // the type code and Tag as the name.
    modbusItem.Description = this.GetDescription(record.GetDataType(), record.SlotIndex, record.Priority, record.Tag, dmod);
    switch (record.GetDataType())
    {
      case TypDat.ParamVeliciny:
      case TypDat.ParamParametry:
      case TypDat.SysVeliciny:
      case TypDat.SysParametry:
      case TypDat.CasyOdecty:
      case TypDat.DefinedVelicina:
        modbusItem.Index = record.SlotIndex;
        break;
    }
    // Revision becomes a database id for Parametry, ParamParametry and Tarify, and a number for
    // Veliciny, ParamVeliciny and Adresy, as the switches below show.
    switch (record.GetDataType())
    {
      case TypDat.Parametry:
        modbusItem.DatabaseId = record.Revision;
        // When no mode is set, Parametry also get an index; with any mode, Index stays DBNull.
        if (dmod == PRVEKMAPY_MOD.Zadny)
        {
          modbusItem.Index = record.SlotIndex;
          break;
        }
        break;
      case TypDat.ParamParametry:
      case TypDat.Tarify:
        modbusItem.DatabaseId = record.Revision;
        break;
    }
    switch (record.GetDataType())
    {
      case TypDat.Veliciny:
        modbusItem.TypeCode = record.Priority;
        if (dmod == PRVEKMAPY_MOD.Zadny)
        {
          modbusItem.Index = record.SlotIndex;
          break;
        }
        break;
      case TypDat.ParamVeliciny:
      case TypDat.Adresy:
      case TypDat.DefinedVelicina:
        modbusItem.TypeCode = record.Priority;
        break;
    }
    switch (record.GetDataType())
    {
      case TypDat.Veliciny:
      case TypDat.ParamVeliciny:
      case TypDat.Adresy:
        modbusItem.Number = record.Revision;
        break;
    }
    switch (record.GetDataType())
    {
      case TypDat.Veliciny:
      case TypDat.ParamVeliciny:
      case TypDat.Adresy:
        // The label is looked up with Priority as a TYP and Revision as a byte against the stored
        // TreeNode.
        modbusItem.Label = PARAM.DejOznaceni((TYP) record.Priority, (byte) record.Revision, ZNACKY.Poradi_Kratkych, this.TreeNode);
        break;
      case TypDat.DefinedVelicina:
        modbusItem.Label = record.Description;
        break;
    }
    switch (record.GetDataType())
    {
      case TypDat.N_BIT:
      case TypDat.FlagBlockData:
        // N_BIT and FlagBlockData carry their constant in OptionalValue.
        modbusItem.ConstantValue = record.OptionalValue;
        break;
    }
    return modbusItem;
  }

  /// <summary>
  /// Chooses a description by data type. Where id indexes a text array, it must lie within that
  /// array's length.
  /// </summary>
  internal string GetDescription(
    TypDat dataType,
    int id,
    int typeCode,
    string name,
    PRVEKMAPY_MOD mode)
  {
    switch (dataType)
    {
      case TypDat.Veliciny:
      case TypDat.Parametry:
        // Mode Zadny uses the per-id text; any other mode gives one fixed resource text.
        return mode == PRVEKMAPY_MOD.Zadny ? ResourceString.GetString(Constants.TxtPoleModbusIdVeliciny[id]) : ResourceString.GetString(StringLookup.Get(-434636679));
      case TypDat.ParamVeliciny:
      case TypDat.ParamParametry:
        return ResourceString.GetString(Constants.TxtPoleModbusIdParamVeliciny[id]);
      case TypDat.SysVeliciny:
        return ResourceString.GetString(Constants.TxtPoleModbusSysVeliciny[id]);
      case TypDat.SysParametry:
        return ResourceString.GetString(Constants.TxtPoleModbusIdParamSystem[id]);
      case TypDat.Adresy:
      case TypDat.Tarify:
        return ResourceString.GetString(StringLookup.Get(-434636696));
      case TypDat.CasyOdecty:
        // For CasyOdecty, N_BIT and FlagBlockData the text depends on the tree node's tag type, so
        // the same entry can read differently under another node.
        return this.TreeNode.Tag.Typ == TYP.DTB ? ResourceString.GetString(Constants.TxtPoleModbusCasVeliciny[id]) : ResourceString.GetString(StringLookup.Get(-434636769));
      case TypDat.N_BIT:
      case TypDat.FlagBlockData:
        return this.TreeNode.Tag.Typ == TYP.DTB || this.TreeNode.Tag.Typ == TYP.DBA ? ResourceString.GetString(StringLookup.Get(-434741536)) : ResourceString.GetString(StringLookup.Get(-434741621));
      case TypDat.DefinedVelicina:
        // Type code 2 uses the caller's name, which is the record's Tag or the button's Nazev.
        // Otherwise the id is found in PARAM.CTR_List through ctrFindInd, and Convert.ToUInt16
        // throws OverflowException for ids outside 0–65535.
        return typeCode != 2 ? PARAM.CTR_List[(int) PARAM.ctrFindInd(Convert.ToUInt16(id))]._Name : name;
      default:
        return string.Empty;
    }
  }

  /// <summary>
  /// Modes 1 to 4 each read one archive flag of the entry's VELICINADATA, and any other mode,
  /// including 0, counts as true. An entry whose address object is not VELICINADATA always returns
  /// false.
  /// </summary>
  internal bool HasArchive(
    PRVEKMAPY item)
  {
    if (!(item.AdresaDat.TypCisloObjekt is VELICINADATA))
      return false;
    switch (item.Bit_Mod)
    {
      case 1:
        return ((VELICINADATA) item.AdresaDat.TypCisloObjekt).Bit_ArchivDatovy;
      case 2:
        return ((VELICINADATA) item.AdresaDat.TypCisloObjekt).Bit_ArchivBinarni;
      case 3:
        return ((VELICINADATA) item.AdresaDat.TypCisloObjekt).Bit_ArchivDenni;
      case 4:
        return ((VELICINADATA) item.AdresaDat.TypCisloObjekt).Bit_ArchivMesicni;
      default:
        return true;
    }
  }

  /// <summary>
  /// Every field starts as DBNull, so any value a conversion leaves unset reaches the row as
  /// DBNull; set values are stored boxed as object.
  /// </summary>
  public sealed class MappedValues
  {
    public object Description = DBNull.Value;
    public object Note = DBNull.Value;
    public object Index = DBNull.Value;
    public object DatabaseId = DBNull.Value;
    public object Label = DBNull.Value;
    public object TypeCode = DBNull.Value;
    public object Number = DBNull.Value;
    public object ConstantValue = DBNull.Value;
    public object Digit = DBNull.Value;
    public object Offset = DBNull.Value;
    public object Flags = DBNull.Value;
    public object GroupName = DBNull.Value;
  }
}
