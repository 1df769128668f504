using System.Data;
using System.Data.SQLite;
using System.IO;
using Xunit;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

public class CalculatorAppTests
{
    // Job: a station record (five texts) written to and read back from a device data stream,
    // where the next record starts where this one ends.
    [Fact]
    public void RecordEntity_RoundTrip_LeavesStreamAtNextRecord()
    {
        RecordEntity first = new RecordEntity { FirstText = "Stanice", SecondText = "12", ThirdText = "", FourthText = "Plynoměr", FifthText = "G4" };
        RecordEntity second = new RecordEntity { FirstText = "a", SecondText = "b", ThirdText = "c", FourthText = "d", FifthText = "e" };
        MemoryStream stream = new MemoryStream();
        first.Serialize(stream);
        second.Serialize(stream);

        stream.Position = 0;
        RecordEntity readFirst = new RecordEntity();
        long next = readFirst.Deserialize(stream);
        RecordEntity readSecond = new RecordEntity();
        readSecond.Deserialize(stream);

        Assert.Equal(new[] { "Stanice", "12", "", "Plynoměr", "G4" }, new[] { readFirst.FirstText, readFirst.SecondText, readFirst.ThirdText, readFirst.FourthText, readFirst.FifthText });
        Assert.Equal("e", readSecond.FifthText);
        Assert.Equal(stream.Length, stream.Position);
        Assert.True(next > 0 && next < stream.Length);
    }

    // Job: the module list of a device, each module sorted into its category by module ID and
    // found again by ID.
    [Theory]
    [InlineData(0x9004, TYP.PZ)]
    [InlineData(0x8805, TYP.VZ)]
    [InlineData(0xF004, TYP.UZ)]
    [InlineData(0x1234, TYP.NEZADANO)]
    public void ModuleList_SortsModulesByIdAndFindsThem(int id, TYP expected)
    {
        MODULYINFO info = new MODULYINFO();
        T_moduleInfo module = new T_moduleInfo { Address = 7 };
        module.modul.moduleID = (ushort)id;
        module.modul.moduleName = "Modul";
        module.modul.serialNo = 4711;
        info.Moduly.Add(module);

        ModuleList list = new ModuleList(info);

        Assert.Equal(expected, list.Entries[0].Kind);
        Assert.Equal((byte)7, list.Entries[0].Channel);
        Assert.Equal(4711u, list.Entries[0].Serial);
        Assert.True(list.ContainsModuleId((ModuleList.ModuleId)id));
        Assert.False(list.ContainsModuleId((ModuleList.ModuleId)(id + 1)));
    }

    // Job: the stored archive database: rows written into a table of an SQLite file, read back,
    // and the table dropped again.
    [Fact]
    public void DatabaseStore_SavesRowsToTheFileAndReadsThemBack()
    {
        string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".db3");
        string connection = "Data Source=" + file;
        try
        {
            DatabaseStore store = new DatabaseStore();
            store.ExecuteCommand("CREATE TABLE mctremap (Serial TEXT, Value INTEGER)", connection);
            DataTable rows = new DataTable();
            rows.Columns.Add("Serial", typeof(string));
            rows.Columns.Add("Value", typeof(long));
            rows.Rows.Add("12345", 7L);
            rows.Rows.Add("67890", 8L);

            store.SaveTableRows(connection, rows, "mctremap");
            DataTable read = store.ReadTable(connection, "mctremap");

            Assert.True(store.TableExists(connection, "mctremap"));
            Assert.Equal(2, read.Rows.Count);
            Assert.Equal("67890", read.Rows[1]["Serial"]);
            Assert.Equal(8L, read.Rows[1]["Value"]);
            store.DropTable(connection, "mctremap");
            Assert.False(store.TableExists(connection, "mctremap"));
            Assert.Null(store.ReadTable(connection, "mctremap"));
        }
        finally
        {
            SQLiteConnection.ClearAllPools();
            File.Delete(file);
        }
    }

    // Fault: a reading table that exists but holds no rows gives the minimum time as the last
    // reading's time.
    [Fact]
    public void DatabaseStore_ReadTimestamp_OfAnEmptyTableIsTheMinimumTime()
    {
        string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".db3");
        try
        {
            DatabaseStore store = new DatabaseStore();
            store.ExecuteCommand("CREATE TABLE Odecty (Datum TEXT)", "Data Source=" + file);

            Assert.Equal(Telves.Comms.Core.Constants.MIN_TIME_VALUE, store.ReadTimestamp(file, "Odecty"));
        }
        finally
        {
            SQLiteConnection.ClearAllPools();
            File.Delete(file);
        }
    }

    // Job: a parameter read is kept in the station's database: the tree is stored as a new
    // ReportData table of one row (the guided set-up first drops a table the file lacks).
    [Fact]
    public void DatabaseStore_KeepsTheReadParameterTree()
    {
        string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".db3");
        string connection = "Data Source=" + file;
        try
        {
            TreeStructure tree = new TreeStructure { SystemData = new SYSTEMDATA(), ConstParam = new SYSTEMDATAKONST() };
            tree.SystemData.NazevStanice = "Stanice 1";
            DatabaseStore store = new DatabaseStore();

            store.DropTable(connection, "INFO_POPIS_A_MODE");
            store.SaveTreeStructure(connection, tree);
            store.SaveTreeStructure(connection, tree);

            DataTable read = store.ReadTable(connection, "ReportData");
            Assert.Single(read.Rows);
            Assert.Equal("Stanice 1", read.Rows[0]["StationName"]);
        }
        finally
        {
            SQLiteConnection.ClearAllPools();
            File.Delete(file);
        }
    }

    // Fault: a module read is kept in the station's database; the table named by the device's
    // serial, which is all digits, is dropped first (the stand-in's token insert fails after it).
    [Fact]
    public void DatabaseStore_SaveSystemData_DropsTheTableOfADigitSerial()
    {
        string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".db3");
        string connection = "Data Source=" + file;
        try
        {
            DatabaseStore store = new DatabaseStore();
            store.ExecuteCommand("CREATE TABLE \"0184512345\" (Data TEXT)", connection);

            Record.Exception(() => store.SaveSystemData(connection, new SYSTEMDATAKONST { VyrobniCisloPristrojeText = "0184512345" }, new byte[] { 1, 2 }));

            Assert.False(store.TableExists(connection, "0184512345"));
        }
        finally
        {
            SQLiteConnection.ClearAllPools();
            File.Delete(file);
        }
    }

    // Job: a quick-button map element shown as a row of the Modbus map grid (an unknown element
    // shows its address split into its parts).
    [Fact]
    public void ModbusRowMapper_FillsTheGridRowOfAMapElement()
    {
        DataTable grid = new DataTable();
        foreach (string column in new[] { MD_Columns.Name, MD_Columns.Address, MD_Columns.ObjectLabel, MD_Columns.TypeCode, MD_Columns.Const, MD_Columns.TypePrvekMapy })
            grid.Columns.Add(column, typeof(object));
        DataRow row = grid.NewRow();
        QUICKBUTTONPRVEKMAPY element = new QUICKBUTTONPRVEKMAPY { Bit_Velicina = TypDat.Err, Bit_Stranka = 2, Bit_TypPrvku = 2, Nazev = "Chyba" };
        element.AdresaDat.Adresa = 0x1234;

        new ModbusRowMapper(element, new TreeNodeStructure(), row);

        Assert.Equal("0x0034 =unknown 0001 0002", row[MD_Columns.ObjectLabel]);
        Assert.Equal(0x1234, row[MD_Columns.Address]);
        Assert.Equal("Chyba", row[MD_Columns.Name]);
        Assert.Equal(2, row[MD_Columns.TypeCode]);
        Assert.Equal((int)TypDat.Err | 2 << 5, row[MD_Columns.TypePrvekMapy]);
        Assert.Equal(System.DBNull.Value, row[MD_Columns.Const]);
    }

    // Job: the consumption report's modem summary, which reads each modem address as two hex
    // bytes, low byte first.
    [Fact]
    public void ArchiveReportBuilder_ReadsModemAddressesLowByteFirst()
    {
        Assert.Equal(0x1234, ArchiveReportBuilder.ParseHexAddress("34 12"));
        Assert.Equal(0x00FF, ArchiveReportBuilder.ParseHexAddress("ff 00"));
        Assert.Throws<System.ArgumentException>(() => ArchiveReportBuilder.ParseHexAddress("3412"));
    }

    // Job: the consumption report of a battery archive: the level drop times the tariff, in total
    // or per hour of the interval, and the average power over the period.
    [Fact]
    public void ArchiveReportBuilder_ConsumptionFromTheLevelDrop()
    {
        // Made without its constructor, whose owner window type needs WPF; the tariff is its default.
        ArchiveReportBuilder report = (ArchiveReportBuilder)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(ArchiveReportBuilder));
        report.TariffPercent = 14d;
        System.DateTime from = new System.DateTime(2024, 1, 1);

        Assert.Equal(1400d, report.CalculateConsumption(from.AddHours(48), from, 80, 70));
        Assert.Equal(-1400d, report.CalculateConsumption(from.AddHours(48), from, 70, 80));
        Assert.Equal(58.3, report.CalculatePowerRate(86400, 80, 70));
        report.ShowIntervals = true;
        Assert.Equal(29167d, report.CalculateConsumption(from.AddHours(48), from, 80, 70));
    }

    // Job 21: a tariff row under the tariff editor's 23 columns (TariffScheduleWindow.Inicializovat:
    // CommonCore labels, whole numbers kept as bytes), read as OK (btnUložtAaOdejít_Click) reads it.
    [Fact]
    public void TariffRow_UnderTheTariffEditorsByteColumns_IsReadOnSave()
    {
        DataTable table = new DataTable();
        for (int i = 0; i < 23; i++)
            table.Columns.Add("c" + i, i == 1 || i >= 3 && i <= 9 || i == 15 ? typeof(bool) : i == 20 ? typeof(System.DateTime) : typeof(byte));
        DataRow row = table.Rows.Add(2, true, (byte)OKNO_PERIOD.T_TYDENNI, true);
        row[14] = 3;
        row[22] = 5;
        Compass._Mapy.TemplateTarifni tarif = new Compass._Mapy.TemplateTarifni(row);

        Assert.Equal(2u, tarif.IdGroup);
        Assert.Equal(OKNO_PERIOD.T_TYDENNI, tarif.Period);
        Assert.True(tarif.Monday);
        Assert.Equal(3, tarif.Tariff);
        Assert.Equal(5, tarif.StartMonth);
        Assert.Equal(0, tarif.Day);
    }
}
