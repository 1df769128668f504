using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using Telves.Comms.Core.DataFabric;
using Xunit;
using static Telves.Comms.Core.Enums;

public class GridApplicationTests
{
    private static PARAM.MODULYINFO Modules(params (string Name, ushort Id)[] modules)
    {
        PARAM.MODULYINFO info = new PARAM.MODULYINFO();
        foreach ((string name, ushort id) in modules)
        {
            PARAM.T_moduleInfo m = new PARAM.T_moduleInfo();
            m.modul.moduleName = name;
            m.modul.moduleID = id;
            info.Moduly.Add(m);
        }
        return info;
    }

    // Job: the module table of a location, one entry per module, each sorted into its category by id.
    [Theory]
    [InlineData((ushort)0x9003, TYP.PZ)]
    [InlineData((ushort)0x8805, TYP.VZ)]
    [InlineData((ushort)0xF004, TYP.UZ)]
    [InlineData((ushort)0x1234, TYP.NEZADANO)]
    public void ModuleDirectory_SortsEachModuleByItsId(ushort id, TYP expected)
    {
        ModuleDirectory directory = new ModuleDirectory(Modules(("A", 0x8C04), ("B", id)));

        Assert.Equal(2, directory.Entries.Length);
        Assert.Equal(TYP.PO, directory.Entries[0].Type);
        Assert.Equal(expected, directory.Entries[1].Type);
        Assert.Equal(id, directory.Entries[1].Id);
    }

    // Job: the module names joined for the summary, and the question whether a module is fitted.
    [Fact]
    public void ModuleDirectory_JoinsNamesAndFindsModuleCodes()
    {
        ModuleDirectory directory = new ModuleDirectory(Modules((" A ", 0x9001), ("B", 0xFF06), (null, 0x8010)));

        Assert.Equal("A,B,", directory.JoinModuleNames());
        Assert.True(directory.ContainsModuleCode(ModuleDirectory.ModuleCode._FF06));
        Assert.True(directory.ContainsModuleCode(ModuleDirectory.ModuleCode.Event1));
        Assert.False(directory.ContainsModuleCode(ModuleDirectory.ModuleCode._8000));
    }

    // Job: a statement run on a data file through SqliteStore, each call on its own connection.
    [Fact]
    public void SqliteStore_ExecuteSql_RunsTheStatementOnTheFile()
    {
        string file = Path.Combine(Path.GetTempPath(), "grid-" + System.Guid.NewGuid().ToString("N") + ".db");
        string connection = "Data Source=" + file;
        try
        {
            SqliteStore store = new SqliteStore();
            store.ExecuteSql("CREATE TABLE t (a INTEGER)", connection);
            store.ExecuteSql("INSERT INTO t VALUES (7)", connection);

            using (SQLiteConnection cnn = store.CreateConnection(connection))
            {
                cnn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand("SELECT a FROM t", cnn))
                {
                    Assert.Equal(7L, cmd.ExecuteScalar());
                }
            }
        }
        finally
        {
            SQLiteConnection.ClearAllPools();
            File.Delete(file);
        }
    }

    // BatteryDiagnostics keeps its MainWindow in a field, so its constructor needs WPF: the report's
    // calculations run on an instance made without it, with the constructor's base rate.
    private static BatteryDiagnostics Diagnostics()
    {
        BatteryDiagnostics diagnostics = (BatteryDiagnostics)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(BatteryDiagnostics));
        diagnostics.BaseRate = 14.0;
        return diagnostics;
    }

    // Job: the archive window's battery report, the capacity drop turned into consumption (BaseRate
    // per 100 %): in total, or per hour of the run with the extended columns.
    [Fact]
    public void BatteryDiagnostics_ConsumptionFromCapacityDrop()
    {
        BatteryDiagnostics diagnostics = Diagnostics();
        System.DateTime start = new System.DateTime(2024, 1, 1);

        Assert.Equal(280.0, diagnostics.CalculateConsumption(start.AddHours(48), start, 80, 78));
        Assert.Equal(5.8, diagnostics.CalculateAverageCurrent(48 * 3600, 80, 78));
        diagnostics.ShowExtendedColumns = true;
        Assert.Equal(5833.0, diagnostics.CalculateConsumption(start.AddHours(48), start, 80, 78));
    }

    // Rule: a logger word is two hex bytes, low byte first; any other count is refused.
    [Fact]
    public void BatteryDiagnostics_ParseHexWord_LowByteFirst()
    {
        Assert.Equal(0x1234, BatteryDiagnostics.ParseHexWord("34 12"));
        Assert.Throws<System.ArgumentException>(() => BatteryDiagnostics.ParseHexWord("34 12 00"));
    }

    // Rule: the average leaves empty cells out of the count.
    [Fact]
    public void BatteryDiagnostics_GetAverage_SkipsEmptyCells()
    {
        DataTable table = new DataTable();
        table.Columns.Add("v", typeof(long));
        table.Rows.Add(10L);
        table.Rows.Add(System.DBNull.Value);
        table.Rows.Add(21L);

        Assert.Equal(15, Diagnostics().GetAverage(table.Rows, 0));
    }

    // Fault: with no analog quantity on the battery-capacity input, the capacity column is the one
    // named as the diagnostic battery column, not the table's first.
    [Fact]
    public void BatteryDiagnostics_FindCapacityColumn_WithoutTheInputTakesTheDiagnosticColumn()
    {
        PARAM.TreeStructure tree = new PARAM.TreeStructure();
        PARAM.HWMELCOR2DATA device = new PARAM.HWMELCOR2DATA { Typ = TYP.HWMELCOR2 };
        ((PARAM.OBJEKTDATA)device).AttribZarizeni.KapacitaBaterie = 2;
        tree.ZarizeniHW = device;
        tree.Nodes.Add(device).Nodes.Add(new PARAM.ANALOGDATA { Vstup = 1, Nazev = "Tlak" });
        DataTable table = new DataTable();
        table.Columns.Add("Cas");
        table.Columns.Add("Tlak [bar]");
        table.Columns.Add(Telves.Comms.Core.ResourceString.GetString(Telves.Comms.Core.Constants.TxtPoleDiagnosticsE3Pom[DIAGNOSTIC_MODE_E3.DIAGNOSTIC]));

        Assert.Equal(2, Diagnostics().FindCapacityColumn(new PARAM.ArchiveStructure { treeStructure = tree }, table));
    }

    // A table under the column names the Modbus map window gives its tables (PopulateGrids).
    private static DataTable ModbusMapTable()
    {
        int[] keys = { -434694066, -434696266, -434671539, -434671522, -434638740, -434638762, -434638726, -434696286, -434671404,
            -434638063, -434694992, -434638066, -434638018, -434638027, -434637867, -434637882, -434637846, -434637923 };
        DataTable table = new DataTable();
        for (int i = 0; i < keys.Length; i++)
            table.Columns.Add(App.StringTable.Get(keys[i]), i >= 1 && i <= 3 ? typeof(string) : i == 13 || i == 14 ? typeof(object) : i == 16 ? typeof(bool) : typeof(int));
        return table;
    }

    // Job 16: a Modbus map row under the map window's column names: filled from a map item
    // (CreateMapRow), read through the map row view the window sorts and shows its rows with, and
    // turned back into a map item on OK (a row naming no object, as a new row).
    [Fact]
    public void ModbusMapRow_UnderTheMapWindowsColumnNames_RoundTrips()
    {
        DataTable table = ModbusMapTable();
        DataRow row = table.NewRow();
        PARAM.PRVEKMAPY source = new PARAM.PRVEKMAPY { Bit_Mod = 2, Bit_Velicina = TypDat.Adresy };
        new ModbusRowMapper(source, new PARAM.TreeNodeStructure(new PARAM.OBJEKTDATA()), row);
        row[App.StringTable.Get(-434694992)] = 40011;
        row[App.StringTable.Get(-434637882)] = 12;
        table.Rows.Add(row);
        Compass._Mapy.TemplateModbusMapa map = new Compass._Mapy.TemplateModbusMapa(row);

        Assert.Equal(2, map.Mod);
        Assert.Equal(12, map.NumberRecords);
        Assert.NotNull(map.Group);
        PARAM.PRVEKMAPY item = ModbusRowMapper.ToMapItem(row, new PARAM.MODBUSMAPADATA());
        Assert.Equal(2, (int)item.Bit_Mod);
        Assert.Equal(10, (int)item.ModbusAdresa);
    }

    // Job 16: a constant row kept by OK shows its constant again when the window reopens (the row
    // filler shows a constant only for the constant element kind), and the next OK keeps it.
    [Fact]
    public void ModbusMapRow_ConstantKeptThroughSecondOk()
    {
        DataTable table = ModbusMapTable();
        DataRow row = table.NewRow();
        PARAM.PRVEKMAPY source = new PARAM.PRVEKMAPY { Bit_Mod = 2, Bit_Velicina = TypDat.Konstanta, Bit_TypPrvku = 5, HodnotaKonstanty = 7 };
        new ModbusRowMapper(source, new PARAM.TreeNodeStructure(new PARAM.OBJEKTDATA()), row);
        row[App.StringTable.Get(-434694992)] = 40011;
        row[App.StringTable.Get(-434637882)] = 12;
        PARAM.PRVEKMAPY item = ModbusRowMapper.ToMapItem(row, new PARAM.MODBUSMAPADATA());
        DataRow reopened = table.NewRow();
        new ModbusRowMapper(item, new PARAM.TreeNodeStructure(new PARAM.OBJEKTDATA()), reopened);
        reopened[App.StringTable.Get(-434694992)] = 40011;
        reopened[App.StringTable.Get(-434637882)] = 12;

        Assert.Equal(7u, ModbusRowMapper.ToMapItem(reopened, new PARAM.MODBUSMAPADATA()).HodnotaKonstanty);
    }

    // Job 9: an SMS text map row under the column names the SMS map editor gives its tables
    // (DefineColumns), filled from a map item and sorted by its page as the editor does; a
    // switching-window row under the schedule editor's names.
    [Fact]
    public void SmsMapRow_UnderTheEditorsColumnNames_IsFilledAndRead()
    {
        int[] keys = { -434694066, -434696266, -434671539, -434671522, -434696286, -434671404, -434638762, -434638726, -434638740, -434657773 };
        DataTable table = new DataTable();
        for (int i = 0; i < keys.Length; i++)
            table.Columns.Add(App.StringTable.Get(keys[i]), i >= 1 && i <= 3 || i == 9 ? typeof(string) : typeof(int));
        DataRow row = table.NewRow();
        new ModbusRowMapper(new PARAM.PRVEKMAPY { Bit_Mod = 1, Bit_Velicina = TypDat.Adresy }, new PARAM.TreeNodeStructure(new PARAM.OBJEKTDATA()), row);
        row[App.StringTable.Get(-434657773)] = "123";
        table.Rows.Add(row);
        Compass._Mapy.TemplateHlavniMapy map = new Compass._Mapy.TemplateHlavniMapy(row);

        Assert.Equal(1, map.Mod);
        Assert.NotNull(map.Name);
        Assert.Equal("123", map.TelephoneNumber);

        // The switching-window editor's table (ScheduleWindow), read as it collects its rows.
        DataTable windows = new DataTable();
        foreach (string name in new[] { "Enable", "Akce", "TypAkce", "DST", "DOW", "DOW1", "DOW2", "DOW3", "DOW4", "DOW5", "DOW6", "Mesic", "Hodina", "Minuta", "Sekunda", "Duration_Days", "Duration_Hours", "Duration_Minute", "Duration_Sec" })
            windows.Columns.Add("clm_" + name, name == "Enable" || name == "DST" || name.StartsWith("DOW") ? typeof(bool) : typeof(int));
        Compass._Mapy.TemplateSpinaci window = new Compass._Mapy.TemplateSpinaci(windows.Rows.Add(true, null, null, null, null, true, null, null, null, null, null, null, 7));
        Assert.True(window.Enable);
        Assert.True(window.Tuesday);
        Assert.Equal(7, window.Start_Hour);
    }

    // Job: the device status view (ContentEditWindow, after a command 2 read or from a data file):
    // the status of the read constants as its two grids, the errors in one and the warnings in the other.
    [Fact]
    public void DeviceStatus_ErrorsAndWarningsFillTheirOwnGrids()
    {
        PARAM.StatusStructure status = new PARAM.StatusStructure();
        status.Errors.Add(new PARAM.ActualNodeStructure { Name = "E1", ValueStringSUM = "3" });
        status.Warnings.Add(new PARAM.ActualNodeStructure { Name = "W1" });
        status.Warnings.Add(new PARAM.ActualNodeStructure { Name = "W2" });

        DataTable errors = CommonCore.CommonParam.SetDataTableFromStatusStructure(status, true);
        DataTable warnings = CommonCore.CommonParam.SetDataTableFromStatusStructure(status, false);

        Assert.Single(errors.Rows);
        Assert.Equal("E1", errors.Rows[0]["param"]);
        Assert.Equal("3", errors.Rows[0]["value SUM"]);
        Assert.Equal(new object[] { "W1", "W2" }, new object[] { warnings.Rows[0]["param"], warnings.Rows[1]["param"] });
    }

    // Job: the modules view (ModulesWindow, from the modules button and the file windows): one row
    // per module of the tree's hardware configuration, with its name and serial number.
    [Fact]
    public void Modules_OneRowPerModuleOfTheTree()
    {
        PARAM.TreeStructure tree = new PARAM.TreeStructure();
        tree.ConstParam = new PARAM.SYSTEMDATAKONST();
        tree.ZarizeniHW = new PARAM.HWMELCOR2DATA();
        tree.ZarizeniHW.KonfiguraceModulu = Modules(("A", 0x8C04), ("B", 0x9003));
        tree.ZarizeniHW.KonfiguraceModulu.Moduly[1].modul.serialNo = 1234;

        DataTable modules = CommonCore.CommonParam.SetDataTableFromModules(tree);

        Assert.Equal(2, modules.Rows.Count);
        Assert.Equal("B", modules.Rows[1]["Typ modulu:"]);
        Assert.Equal("1234", modules.Rows[1]["Vyrobni cislo:"]);
    }
}
