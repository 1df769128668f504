using System.Data;
using Telves.Comms.Core.DataFabric;
using Xunit;
using static Telves.Comms.Core.Enums;

public class ParamEditorAppTests
{
    // Job: the modules read from the device (the shell's ParameterTable): each sorted into its
    // category by id, their names joined for the done message, and the editor's question whether
    // a module is fitted.
    [Fact]
    public void ModuleList_SortsModulesJoinsNamesAndFindsModuleIds()
    {
        PARAM.MODULYINFO info = new PARAM.MODULYINFO();
        foreach ((string name, ushort id) in new (string, ushort)[] { (" A ", 0x9001), (null, 0xF004), ("B", 0x1234) })
        {
            PARAM.T_moduleInfo module = new PARAM.T_moduleInfo();
            module.modul.moduleName = name;
            module.modul.moduleID = id;
            info.Moduly.Add(module);
        }

        ModuleList modules = new ModuleList(info);

        Assert.Equal(new[] { TYP.PZ, TYP.UZ, TYP.NEZADANO }, System.Array.ConvertAll(modules.Entries, e => e.Kind));
        string separator = TextLookup.jj(-103268015);
        Assert.Equal("A" + separator + "B" + separator, modules.JoinNames());
        Assert.True(modules.ContainsModuleId((ModuleList.ModuleId)0xF004));
        Assert.False(modules.ContainsModuleId((ModuleList.ModuleId)0x8C04));
    }

    // Job: a quick-button map row under the page editor's columns (PageMappingWindow.CreateMappingTable),
    // filled from a map item and read as OK (OnEditClick) and the tab titles read it: the item's
    // type and parameter under the grid's Type and Parameter columns, the page name from Nazev.
    [Fact]
    public void QuickButtonRow_UnderThePageEditorsColumns_IsFilledAndRead()
    {
        DataTable table = new DataTable();
        foreach (string name in new[] { "Id", "Stranka", "Druh", "PosunVDatabazi\t", "CisloVeliciny", "Typ\t", "PanelStranky", "TypVelicinyKoho", "IDParametruVeliciny", "Nazev" })
            table.Columns.Add(name, name == "Stranka" || name == "Druh" || name == "PosunVDatabazi\t" || name == "Nazev" ? typeof(string) : typeof(int));
        DataRow row = table.NewRow();
        PARAM.QUICKBUTTONPRVEKMAPY item = new PARAM.QUICKBUTTONPRVEKMAPY { Bit_Velicina = TypDat.Err, Bit_Stranka = 2, Bit_TypPrvku = 2, Nazev = "Chyba" };
        item.AdresaDat.Adresa = 0x1234;
        new ModbusRowMapper(item, new PARAM.TreeNodeStructure(), row);
        row["Nazev"] = "Strana";
        table.Rows.Add(row);
        Compass._Mapy.TemplateHlavniMapy map = new Compass._Mapy.TemplateHlavniMapy(row);

        Assert.Equal(2, row["TypVelicinyKoho"]);
        Assert.Equal(0x1234, row["IDParametruVeliciny"]);
        Assert.Equal(2, map.Mod);
        Assert.Equal(0x1234, map.IdParameter);
        Assert.Equal("Strana", map.NamePage);
    }

    // Job: a quick-button item of a quantity, as the map holds it, filled into its row under the
    // page editor's columns by ModbusRowMapper (PageMappingWindow.LoadMappingTable, AddItem) is read
    // by OK (OnEditClick) as naming the quantity by type (any of the stand-in's, most above 255) and
    // number, on its page.
    [Fact]
    public void QuickButtonRow_OfAQuantity_NamesItForOk()
    {
        PARAM.TreeStructure tree = new PARAM.TreeStructure();
        PARAM.TreeNodeStructure device = tree.Nodes.Add(new PARAM.SYSTEMDATA()).Nodes.Add(new PARAM.ZARIZENIDATA());
        PARAM.OBJEKTCISLODATA quantity = (PARAM.OBJEKTCISLODATA)device.Add(TYP.UZAVER, 1); // 1929: a type above a byte
        PARAM.QUICKBUTTONMAPADATA map = new PARAM.QUICKBUTTONMAPADATA { Typ = TYP.QUICKBUTTONMAPA };
        device.Nodes.Add(map);
        PARAM.QUICKBUTTONPRVEKMAPY item = new PARAM.QUICKBUTTONPRVEKMAPY(map) { Bit_Velicina = TypDat.Historie, Bit_Stranka = 1 };
        item.AdresaDat.Update(quantity);
        DataTable table = new DataTable();
        foreach (string name in new[] { "Id", "Stranka", "Druh", "PosunVDatabazi\t", "CisloVeliciny", "Typ\t", "PanelStranky", "TypVelicinyKoho", "IDParametruVeliciny", "Nazev" })
            table.Columns.Add(name, name == "Stranka" || name == "Druh" || name == "PosunVDatabazi\t" || name == "Nazev" ? typeof(string) : typeof(int));
        DataRow row = table.Rows.Add();

        new ModbusRowMapper(item, map.OwnerTreeNodeStructure, row);
        Compass._Mapy.TemplateHlavniMapy read = new Compass._Mapy.TemplateHlavniMapy(row);

        Assert.Equal((TypDat.Historie, 1, TYP.UZAVER, 1), (read.Velicina, (int)read.Mod, read.TypeMeasurand, read.NumberMeasurand));
    }
}
