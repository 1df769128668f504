/*
 * Turns one map element into the cell values of one grid row, and a grid row back into a map
 * element. Each constructor stores the tree node and then builds a RowValues, through BuildFromBf
 * for an IModbusData or BuildFromParam for an OBJEKTDATA. FillRow then writes that RowValues into
 * the DataRow through SetCell, which tries a second column name when the first is absent. Building
 * reads TreeNode, so both constructors assign the node before they build. ResolveLabel gives both
 * builders a first caption that later steps may replace, and ToMapItem is the static reverse path
 * from a row to a new PRVEKMAPY.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using Telves.Comms.Core;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;

public sealed class ModbusRowMapper
{

    /// <summary>
    /// ResolveLabel reads Tag.Typ from this node for the ChanMod and constant kinds, and
    /// BuildFromBf passes it to DejOznaceni. It must therefore be set before either builder runs.
    /// </summary>
    public TreeNodeStructure TreeNode = new TreeNodeStructure();

    /// <summary>
    /// Each constructor fills only one of these two. The other keeps a fresh RowValues whose fields
    /// are all DBNull.
    /// </summary>
    public RowValues PrimaryValues = new RowValues();
    public RowValues QuickValues = new RowValues();

    /// <summary>
    /// TreeNode is assigned before BuildFromBf because label resolution reads it.
    /// </summary>
    public ModbusRowMapper(IModbusData md, TreeNodeStructure node, DataRow q)
    {
        TreeNode = node;

     
        PrimaryValues = BuildFromBf(md);
        FillRow(PrimaryValues, q);
    }
    /// <summary>
    /// If o is neither PRVEKMAPY nor QUICKBUTTONPRVEKMAPY, BuildFromParam returns an all-DBNull
    /// RowValues, and FillRow then clears every column it finds.
    /// </summary>
    public ModbusRowMapper(OBJEKTDATA o, TreeNodeStructure node, DataRow q)
    {
        TreeNode = node;

        QuickValues = BuildFromParam(o);

        FillRow(QuickValues, q);
    }


    /// <summary>
    /// Writes every field, including those still DBNull, so a field a builder did not set clears
    /// its cell. The field names differ from the column keys: ParameterId goes to Address,
    /// DatabaseId to Index, and Flags to TypePrvekMapy.
    /// </summary>
    internal void FillRow(RowValues k, DataRow q)
    {
        SetCell(q, MD_Columns.Name, k.Caption);
        SetCell(q, MD_Columns.Alias, k.Alias);

        SetCell(q, MD_Columns.Address, k.ParameterId);
        SetCell(q, MD_Columns.Index, k.DatabaseId);
        SetCell(q, MD_Columns.ObjectLabel, k.ObjectLabel);


        SetCell(q, MD_Columns.TypeCode, k.TypeCode);
        SetCell(q, MD_Columns.Number, k.Number);
        SetCell(q, MD_Columns.Const, k.ConstantValue);
        SetCell(q, MD_Columns.Digit, k.Digit);
        SetCell(q, MD_Columns.Offset, k.Offset);

        SetCell(q, MD_Columns.TypePrvekMapy, k.Flags);

        SetCell(q, MD_Columns.GroupLabel, k.GroupLabel);
    }





    /// <summary>
    /// Every field starts as DBNull.Value, so a builder only sets the fields that apply to the
    /// element's kind.
    /// </summary>
    public sealed class RowValues
    {
        public object Caption = DBNull.Value;
        public object Alias = DBNull.Value;
        public object ParameterId = DBNull.Value;
        public object DatabaseId = DBNull.Value;
        public object ObjectLabel = DBNull.Value;

        public object TypeCode = DBNull.Value;
        public object Number = DBNull.Value;
        public object ConstantValue = DBNull.Value;
        
        public object Digit = DBNull.Value;
        public object Offset = DBNull.Value;

        public object Flags = DBNull.Value;

        public object GroupLabel = DBNull.Value;

        /// <summary>
        /// The text a text-map row shows for the chosen value (SmsMappingWindow puts it in its text
        /// column): the caption.
        /// </summary>
        public object DisplayText
        {
            get { return Caption; }
        }
    }
    // The columns FillRow writes and the fields TemplateHlavniMapy reads from them.
    static readonly string[] MdSloupce = { MD_Columns.TypePrvekMapy, MD_Columns.GroupLabel, MD_Columns.Name, MD_Columns.ObjectLabel, MD_Columns.Address, MD_Columns.Index, MD_Columns.TypeCode, MD_Columns.Number, MD_Columns.Const, MD_Columns.Digit, MD_Columns.Offset, MD_Columns.Alias };
    /// <summary>
    /// Pairs with MdSloupce by position, and both hold 12 entries in the same order. For example,
    /// Address sits at index 4 of MdSloupce, so its fallback field is "IdParameter". Reordering
    /// either array breaks the pairing.
    /// </summary>
    static readonly string[] MdPole = { "IdGroup", "Group", "Name", "Mark", "IdParameter", "VisualAddress", "TypeMeasurand", "NumberMeasurand", "Value", "Digit", "Offset", "TelephoneNumber" };
    /// <summary>
    /// Tries the key first. Only when that column is missing and the key appears in MdSloupce does
    /// it ask Sloupec for the table's own name of the paired field. If neither name exists, nothing
    /// is written and a console line names the last name tried.
    /// </summary>
    public void SetCell(DataRow q, string columnName, object content)
    {
        bool isExistThisColumn = q.Table.Columns.Contains(columnName);
        // A map table of another program names the column through its own hidden strings: it is
        // written where TemplateHlavniMapy reads the same field.
        int field = Array.IndexOf(MdSloupce, columnName);
        // A key outside MdSloupce gives -1 and gets no fallback.
        if (isExistThisColumn == false && field >= 0)
        {
            columnName = Compass._Mapy.DataRowMapa.Sloupec(q.Table, MdPole[field]);
            isExistThisColumn = q.Table.Columns.Contains(columnName);
        }

        if (isExistThisColumn == true)
        {
            // A null content is stored as DBNull.Value.
            q[columnName] = content ?? DBNull.Value;
        }
        else
        {
            Console.WriteLine("Something is wrong in passing argument into method 'AdddToColumn'."+
                 "name " + columnName + " is not in DataRow.");
        }
    }




    /// <summary>
    /// The two while loops each run at most once, because each ends in break. They act as
    /// type-guarded blocks that set isValidCast, typDat and adresaDat. If neither type matches,
    /// every field stays DBNull. The switches after them fill the fields shared by both types from
    /// adresaDat, and they may overwrite what the type-specific block set.
    /// </summary>
    public RowValues BuildFromParam(OBJEKTDATA o)
    {
        bool isValidCast = false;
        RowValues toReturn = new RowValues();
        TypDat typDat = default(TypDat);

        ADRESATYPCISLO adresaDat = default(ADRESATYPCISLO);
       while (true == (o is PRVEKMAPY))
       {
            isValidCast = true;
            PRVEKMAPY cast = (PRVEKMAPY)o;
            adresaDat = cast.AdresaDat;



            typDat = cast.Bit_Velicina;
            // Packs the quantity kind into bits 0 to 4 and the mode into bits 5 and up, the layout
            // BuildFromBf reads back from Length. For example, kind 3 in mode 1 gives 3 | 32 = 35.
            // The kind must stay below 32 or it overlaps the mode.
            toReturn.Flags = (byte)cast.Bit_Velicina | cast.Bit_Mod << 5;
            // The kind number indexes the group text table, so it must lie within that table.
            toReturn.GroupLabel = ResourceString.GetString(Constants.TxtPoleModbusGroup[(byte)cast.Bit_Velicina]);

            // A first caption, with an empty name because this type has no name of its own. The
            // switch below may replace it.
            toReturn.Caption = ResolveLabel(typDat, cast.IdParametruVeliciny, cast.Bit_TypPrvku, string.Empty, cast.eBit_Mod);
           
            switch (typDat)
            {
                /*Vélièiny*/
                case TypDat.Konfigurovatelny:
                case TypDat.VelicinaZGroupDb:
                    if (cast.eBit_Mod == 0)
                    {
                        toReturn.Caption = ResourceString.GetString(Constants.TxtPoleModbusIdVeliciny[cast.IdParametruVeliciny]);
                        toReturn.ParameterId = cast.IdParametruVeliciny;
                    }

                    // This runs after the mode-0 branch, so a missing archive flag replaces even
                    // that caption. HasArchiveFlag is also false whenever the addressed object is
                    // not a VELICINADATA.
                    if (HasArchiveFlag(cast) == false)
                    {
                        toReturn.Caption = CommonCore.Properties.Resources.sNeniVelicina;
                    }

                    break;
                case TypDat.VelicinaKodu:
                case TypDat.ParamVeliciny:
                    toReturn.ParameterId = cast.IdParametruVeliciny;
                    break;
                case TypDat.Konstanta:
                    // Element kind 2 carries digit and offset, and kind 5 a constant value. Other
                    // kinds leave all three DBNull.
                    if (cast.Bit_TypPrvku == 2)
                    {
                        toReturn.Digit = cast.Digit;
                        toReturn.Offset = cast.Ofset;
                    }
                    if (cast.Bit_TypPrvku == 5)
                    {
                        toReturn.ConstantValue = cast.HodnotaKonstanty;
                    }


                    break;
            }

            break;
          }
        while (true == (o is QUICKBUTTONPRVEKMAPY))
        {
            isValidCast = true;

            QUICKBUTTONPRVEKMAPY cast = (QUICKBUTTONPRVEKMAPY)o;
            adresaDat = cast.AdresaDat;


            


            typDat = cast.Bit_Velicina;
            // The page bits take the place of the mode in bits 5 and up. They are also cast to
            // PRVEKMAPY_MOD for ResolveLabel, and Nazev is passed as the name used by the Err
            // kind.
            toReturn.Flags = (byte)cast.Bit_Velicina | cast.Bit_Stranka << 5;
            toReturn.GroupLabel = ResourceString.GetString(Constants.TxtPoleModbusGroup[(byte)cast.Bit_Velicina]);
          
            toReturn.Caption = ResolveLabel(typDat, cast.IdParametruVeliciny, cast.Bit_TypPrvku, cast.Nazev, (PRVEKMAPY_MOD)cast.Bit_Stranka);
            switch (typDat)
            {
                /*Vélièiny*/
                case TypDat.Konfigurovatelny:
                case TypDat.VelicinaZGroupDb:
                if (cast.Bit_Stranka == 0)
                {
                    toReturn.Caption = ResourceString.GetString(Constants.TxtPoleModbusIdVeliciny[cast.IdParametruVeliciny]);
                    toReturn.ParameterId = cast.IdParametruVeliciny;
                }
                break;
                case TypDat.VelicinaKodu:
                case TypDat.ParamVeliciny:
                case TypDat.ChanMod:
                    toReturn.ParameterId = cast.IdParametruVeliciny;
                    break;
                case TypDat.Konstanta:
                // For a quick-button constant, the value shown is the data address itself.
                toReturn.ConstantValue = (int)adresaDat.Adresa;
                break;
                case TypDat.Err:
                // Formats three parts of the address: the low byte, bits 12 and up, and bits 8 to
                // 11. For example, 0x3A05 gives "0x0005 =unknown 0003 000A".
                toReturn.ObjectLabel = String.Format("0x{0:X4} =unknown {1:X4} {2:X4}", cast.AdresaDat.Adresa & 0xff, cast.AdresaDat.Adresa >> 12,
                  (cast.AdresaDat.Adresa >> 8) & 0xf);
                toReturn.ParameterId = (int)cast.AdresaDat.Adresa;
                toReturn.TypeCode = cast.Bit_TypPrvku;
                break;
            }
            
            break;
        }
        // These switches are independent, so one kind can match several of them. For example,
        // Konfigurovatelny gets TypeCode, Number and ObjectLabel, while VelicinaZGroupDb gets
        // ObjectLabel and DatabaseId.
        if (true == isValidCast)
        {
            switch (typDat)
            {
                case TypDat.Konfigurovatelny:
                case TypDat.VelicinaKodu:
                case TypDat.VelicinaZGroupNet:
                toReturn.TypeCode =
                (int)Telves.Comms.Core.DataFabric.PARAM.PrevedNaZakladniTypZnacky(adresaDat.Typ, true, true);
                toReturn.Number = adresaDat.Cislo;
                break;
            }
            switch (typDat)
            {
                case TypDat.Konfigurovatelny:
                case TypDat.VelicinaZGroupDb:
                case TypDat.VelicinaKodu:
                case TypDat.ParamVeliciny:
                case TypDat.VelicinaZGroupNet:
                case TypDat.Tag:
                // An address with no object gives an empty label rather than DBNull.
                toReturn.ObjectLabel = adresaDat.TypCisloObjekt?.Oznaceni ?? string.Empty;
                break;
            }
            switch (typDat)
            {
                case TypDat.VelicinaZGroupDb:
                case TypDat.ParamVeliciny:
                case TypDat.Tag:
                toReturn.DatabaseId = adresaDat.IdVDatabazi;
                break;
            }
            switch (typDat)
            {
                // For system kinds the address is the parameter id. The next switch also indexes
                // the caption tables by this address, replacing the caption ResolveLabel made from
                // IdParametruVeliciny.
                case TypDat.SysVelicina:
                case TypDat.SysParametr:
                toReturn.ParameterId = (int)adresaDat.Adresa;
                break;

            }
            switch (typDat)
            {
                case TypDat.SysVelicina:
                toReturn.Caption = ResourceString.GetString(Constants.TxtPoleModbusSysVeliciny[(int)adresaDat.Adresa]);
                break;
                case TypDat.SysParametr:
                toReturn.Caption = ResourceString.GetString(Constants.TxtPoleModbusIdParamSystem[(int)adresaDat.Adresa]);
                break;
            }
        }


        return toReturn;
    }
    /// <summary>
    /// Length carries the group in bits 0 to 4 and the mode in bits 5 and up. For example, 35 gives
    /// group 3 and mode 1. Flags keeps the raw Length so the row holds both. The kind is then used
    /// to pick which IModbusData values fill which fields, one switch per field group.
    /// </summary>
    public RowValues BuildFromBf(IModbusData md)
    {
        PRVEKMAPY_MOD Mod = (PRVEKMAPY_MOD)(md.Length >> 5);
        RowValues toReturn = new RowValues();

        toReturn.Flags = md.Length;
        toReturn.GroupLabel = ResourceString.GetString(Constants.TxtPoleModbusGroup[md.Length & 0x1f]);

        toReturn.Caption = ResolveLabel(md.GetModbusType(), md.ParamIndex, md.SliderChanNum, md.Name, Mod);
 


        switch (md.GetModbusType())
        {
            case TypDat.VelicinaKodu:
            case TypDat.ParamVeliciny:
            case TypDat.SysVelicina:
              case TypDat.SysParametr:
              case TypDat.ChanMod:
              case TypDat.Err:
                toReturn.ParameterId = md.ParamIndex;
                break;
        }
        switch (md.GetModbusType())
        {
            case TypDat.VelicinaZGroupDb:
                toReturn.DatabaseId = md.ObjectNumber;
                // Only in the ModbusPrvek mode does this kind also carry a parameter id.
                bool isModbusSignal = (Mod == PRVEKMAPY_MOD.ModbusPrvek);
                if (isModbusSignal == true)
                    {
                        toReturn.ParameterId = md.ParamIndex;
                    }
                break;
            case TypDat.ParamVeliciny:
            case TypDat.Tag:
                toReturn.DatabaseId = md.ObjectNumber;
                break;
        }

        switch (md.GetModbusType())
        {
            case TypDat.Konfigurovatelny:
                // SliderChanNum serves as the type code here, and it serves as the object type for
                // the label further down.
                toReturn.TypeCode = md.SliderChanNum;
                bool isModbusElement = (Mod == PRVEKMAPY_MOD.ModbusPrvek);
                if (isModbusElement == true)
                    {
                        toReturn.ParameterId = md.ParamIndex;
                    }
                break;
            case TypDat.VelicinaKodu:
            case TypDat.VelicinaZGroupNet:
            case TypDat.Err:
                toReturn.TypeCode = md.SliderChanNum;
                break;
        }
        switch (md.GetModbusType())
        {
            case TypDat.Konfigurovatelny:
            case TypDat.VelicinaKodu:
            case TypDat.VelicinaZGroupNet:
                toReturn.Number = md.ObjectNumber;
                break;
        }
        switch (md.GetModbusType())
        {
            case TypDat.Konfigurovatelny:
            case TypDat.VelicinaKodu:
            case TypDat.VelicinaZGroupNet:
                // This reads TreeNode, and ObjectNumber is cut to its low byte.
                toReturn.ObjectLabel = DejOznaceni((TYP)md.SliderChanNum, (byte)md.ObjectNumber,
                     ZNACKY.Zadne, TreeNode);


                break;
            case TypDat.Err:
                toReturn.ObjectLabel = md.Label;
                break;
        }
        switch (md.GetModbusType())
        {
            // Both constant kinds copy ConstValue unchanged.
            case TypDat.Konstanta:
            case TypDat.KonstantaBin:
                toReturn.ConstantValue = md.ConstValue;
                break;
        }
        return toReturn;
    }

    /// <summary>
    /// The map item of one grid row, the inverse of the row FillRow writes: mode, quantity,
    /// parameter id, the object found by type and number in the map's tree, constant, digit, offset,
    /// register (the displayed address less 40001, or less 1 in mode 5), data type, bit order and
    /// the read/write bits. The map windows of CalculatorApp, GridApplication and ResourcesApp
    /// rebuild their maps with it.
    /// </summary>
    public static PRVEKMAPY ToMapItem(DataRow row, MODBUSMAPADATA map)
    {
        // The template reads the row's values. The map given is the owner of the new item and
        // supplies the tree searched for the object.
        Compass._Mapy.TemplateModbusMapa template = new Compass._Mapy.TemplateModbusMapa(row);
        PRVEKMAPY item = new PRVEKMAPY(map);
        item.Bit_Mod = template.Mod;
        item.Bit_Velicina = template.Velicina;
        item.IdParametruVeliciny = template.IdParameter;
        // Columns 6 and 7 (object type and number) and 8 (constant) hold a value only for the kinds
        // FillRow writes them for; an empty one names no object or constant, and TemplateModbusMapa
        // throws on reading it.
        if (!row.IsNull(6) && !row.IsNull(7))
            item.AdresaDat.Update(map.OwnerTreeStructure.FindObjectTypCislo(template.TypeMeasurand, (byte)template.NumberMeasurand));
        if (!row.IsNull(8))
            item.HodnotaKonstanty = template.Value;
        item.Digit = (float)template.Digit;
        item.Ofset = (float)template.Offset;
        // Turns the displayed address back into a register. For example, 40011 gives 10 outside
        // mode 5, and 11 gives 10 in mode 5.
        item.ModbusAdresa = (ushort)(template.Address - (template.Mod != 5 ? 40001 : 1));
        item.ModbusDatovyTyp = template.Type;
        item.PoradiBitu = (byte)template.BitNumber;
        // The element kind, as the map checks mark it (MapCheckWindow.BuildMapItems): a bit order above
        // zero is kind 4 and a constant kind 5, which wins; the row filler shows a constant only for 5.
        if (item.PoradiBitu > 0)
            item.Bit_TypPrvku = 4;
        if (item.HodnotaKonstanty != 0)
            item.Bit_TypPrvku = 5;
        // RW bit 1 means write and bit 0 means read. For example, 3 sets both flags, 2 only write
        // and 1 only read.
        item.Bit_Zapis = ((int)template.RW & 2) != 0;
        item.Bit_Cteni = ((int)template.RW & 1) != 0;
        return item;
    }

    /// <summary>
    /// False when the addressed object is not a VELICINADATA. Otherwise it is the archive bit that
    /// matches the mode, and true for any mode outside the four listed.
    /// </summary>
    internal bool HasArchiveFlag(PRVEKMAPY par)
    {
        bool feedback = false;
        bool isVELICINADATAKindOfObject = (par.AdresaDat.TypCisloObjekt is VELICINADATA);
        if (isVELICINADATAKindOfObject == true)
        {
            feedback = true;
            switch (par.Bit_Mod)
            {
                case (byte)PRVEKMAPY_MOD.DataModel:
                    feedback = ((VELICINADATA)par.AdresaDat.TypCisloObjekt).Bit_ArchivDatovy;
                    break;
                case (byte)PRVEKMAPY_MOD.LogovaciModel:
                    feedback = ((VELICINADATA)par.AdresaDat.TypCisloObjekt).Bit_ArchivBinarni;
                    break;
                case (byte)PRVEKMAPY_MOD.DennilModel:
                    feedback = ((VELICINADATA)par.AdresaDat.TypCisloObjekt).Bit_ArchivDenni;
                    break;
                case (byte)PRVEKMAPY_MOD.MesicniModel:
                    feedback = ((VELICINADATA)par.AdresaDat.TypCisloObjekt).Bit_ArchivMesicni;
                    break;
            }
        }
        return feedback;
    }


    /// <summary>
    /// Chooses the caption text from the kind. Most branches index a text table by paramIndex,
    /// which must therefore lie within that table. The ChanMod and constant branches read
    /// TreeNode.Tag, so the node must be set first. A kind with no case gives an empty string.
    /// </summary>
    internal string ResolveLabel(TypDat modType, int paramIndex, int sliderChanNum, string name, PRVEKMAPY_MOD mapOut)
    {
        switch (modType)
        {
            case TypDat.Konfigurovatelny:
            case TypDat.VelicinaZGroupDb:
                // Only a ModbusPrvek element gets its specific quantity name; other modes get the
                // generic id caption.
                if (mapOut == PRVEKMAPY_MOD.ModbusPrvek)
                {
                    return ResourceString.GetString(Constants.TxtPoleModbusIdVeliciny[paramIndex]);
                }
                else
                {
                    return ResourceString.GetString(CommonCore.Properties.Resources.sIdVeliciny);
                }

            case TypDat.VelicinaKodu:
            case TypDat.ParamVeliciny:
                return ResourceString.GetString(Constants.TxtPoleModbusIdParamVeliciny[paramIndex]);
            case TypDat.SysVelicina:
                return ResourceString.GetString(Constants.TxtPoleModbusSysVeliciny[paramIndex]);
            case TypDat.SysParametr:
                return ResourceString.GetString(Constants.TxtPoleModbusIdParamSystem[paramIndex]);
            case TypDat.VelicinaZGroupNet:
            case TypDat.Tag:
                return ResourceString.GetString(CommonCore.Properties.Resources.sIndexPrvku);
            case TypDat.ChanMod:
                if (TreeNode.Tag.Typ == TYP.Mereni)
                {
                    return ResourceString.GetString(Constants.TxtPoleModbusCasVeliciny[paramIndex]);
                }
                else
                {
                    return ResourceString.GetString(CommonCore.Properties.Resources.sIdVeliciny);
                }
            case TypDat.Konstanta:
            case TypDat.KonstantaBin:
                // User and measurement nodes caption a constant as a tag index; every other node
                // type gets the system index caption.
                if (TreeNode.Tag.Typ == TYP.Uzivatel || TreeNode.Tag.Typ == TYP.Mereni)
                {
                    return ResourceString.GetString(CommonCore.Properties.Resources.sIndexTagu);
                }
                else
                {
                    return ResourceString.GetString(CommonCore.Properties.Resources.sSysIndex);
                }
            case TypDat.Err:
                // Only when SliderChanNum is 2 is the passed name used; any other value takes the
                // name from CTR_List at the index ctrFindInd gives for paramIndex.
                if (sliderChanNum != 2)
                {
                    return CTR_List[(int)ctrFindInd(Convert.ToUInt16(paramIndex))]._Name;
                }

                return name;
        }
        return string.Empty;
    }


}

/// <summary>
/// A map item chosen in the value editor (ValueEditorWindow.Helper), as ModbusRowMapper.BuildFromBf
/// reads it: Length packs the group (bits 0 to 4) and the mode (bits 5 and up).
/// </summary>
public interface IModbusData
{
    int Length { get; }
    int ParamIndex { get; }
    /// <summary>
    /// BuildFromBf uses this as the type code, as the object type for the label, and for the Err
    /// kind's caption choice.
    /// </summary>
    int SliderChanNum { get; }
    /// <summary>
    /// Becomes DatabaseId or Number depending on the kind. The object label lookup receives only
    /// its low byte.
    /// </summary>
    int ObjectNumber { get; }
    string Name { get; }
    string Label { get; }
    /// <summary>
    /// Copied into the row only for the two constant kinds.
    /// </summary>
    object ConstValue { get; }
    TypDat GetModbusType();
}

/// <summary>
/// The grid columns of the map windows that ModbusRowMapper.FillRow writes (the same keys the map
/// windows create their columns with); a window without one of them skips it.
/// </summary>
internal static class MD_Columns
{
    /// <summary>
    /// Each key is fetched once, when the class is first used. SetCell finds a key in MdSloupce by
    /// string equality to get its fallback field.
    /// </summary>
    public static readonly string TypePrvekMapy = TextLookup.jj(-103275940);
    public static readonly string GroupLabel = TextLookup.jj(-103271269);
    public static readonly string Name = TextLookup.jj(-103267787);
    public static readonly string ObjectLabel = TextLookup.jj(-103267344);
    public static readonly string Address = TextLookup.jj(-103271211);
    public static readonly string Index = TextLookup.jj(-103271173);
    public static readonly string TypeCode = TextLookup.jj(-103271217);
    public static readonly string Number = TextLookup.jj(-103271273);
    public static readonly string Const = TextLookup.jj(-103267594);
    public static readonly string Digit = TextLookup.jj(-103269604);
    public static readonly string Offset = TextLookup.jj(-103269508);
    /// <summary>
    /// Its fallback field in MdPole is "TelephoneNumber".
    /// </summary>
    public static readonly string Alias = TextLookup.jj(-103250860);
}
