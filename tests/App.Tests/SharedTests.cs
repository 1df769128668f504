/*
 * Tests the Compass._Mapy row views, which read and write a DataRow's cells by column name, and
 * the helpers beside them: the FNV-1a hasher, the hex text codec, the status report table builder
 * and ModbusRowMapper. Most tests build a one-row table with NewRow and check a set property by
 * reading the raw cell back, and empty or untyped cells show how each view converts or defaults.
 */
using System;
using System.Data;
using System.Linq;
using Compass._Mapy;
using Xunit;
using static Telves.Comms.Core.Enums;

public class SharedTests
{
    /// <summary>
    /// Builds a table with the given columns and one row attached to it; every cell starts as
    /// DBNull, which the empty-cell test relies on.
    /// </summary>
    private static DataRow NewRow(params (string Name, Type Type)[] columns)
    {
        DataTable table = new DataTable();
        foreach ((string name, Type type) in columns)
        {
            table.Columns.Add(name, type);
        }
        DataRow row = table.NewRow();
        table.Rows.Add(row);
        return row;
    }

    // Job: a map header row read and edited through its typed view; Velicina and Mod share IdGroup.
    [Fact]
    public void MapRow_VelicinaAndMod_ArePackedIntoIdGroup()
    {
        DataRow row = NewRow(("IdGroup", typeof(int)));
        row["IdGroup"] = 71;
        TemplateHlavniMapy map = new TemplateHlavniMapy(row);

        // 71 = 2 × 32 + 7: the asserts fit Velicina in the low five bits and Mod in the bits above
        // them.
        Assert.Equal(7, (int)map.Velicina);
        Assert.Equal(2, map.Mod);

        // Setting Mod keeps Velicina: 3 × 32 + 7 = 103. Raising Velicina to 10 then gives 3 × 32 +
        // 10 = 106, with Mod unchanged.
        map.Mod = 3;
        Assert.Equal(103, (int)row["IdGroup"]);
        Assert.Equal(7, (int)map.Velicina);

        map.Velicina = map.Velicina + 3;
        Assert.Equal(106, (int)row["IdGroup"]);
        Assert.Equal(3, map.Mod);
    }

    [Fact]
    public void MapRow_EmptyCells_GiveTheDefaultsOrThrowWhereNotNullable()
    {
        DataRow row = NewRow(("IdGroup", typeof(int)), ("Type", typeof(int)), ("RW", typeof(int)),
            ("Digit", typeof(double)), ("Offset", typeof(double)), ("Enable", typeof(bool)));
        TemplateModbusMapa modbus = new TemplateModbusMapa(row);
        TemplateModbusPristroj pristroj = new TemplateModbusPristroj(row);
        TemplateSpinaci spinaci = new TemplateSpinaci(row);

        // On an all-DBNull row, the enum properties fall back to the listed values, Digit to 1 and
        // Offset to 0. IdGroup has no default, so casting DBNull throws.
        Assert.Equal(TYPMODBUS.nicdef, modbus.Type);
        Assert.Equal(MODBUS_RW.read, modbus.RW);
        Assert.Equal(OKNO_AKCE.Spinace, spinaci.TypeRow);
        Assert.False(spinaci.Enable);
        Assert.Equal(1d, pristroj.Digit);
        Assert.Equal(0d, pristroj.Offset);
        Assert.True(pristroj.DigitOffsetIsNull);
        Assert.Throws<InvalidCastException>(() => modbus.IdGroup);

        // DigitOffsetIsNull turns false as soon as Digit holds a value, even one equal to the
        // default 1.
        pristroj.Digit = 1d;
        Assert.False(pristroj.DigitOffsetIsNull);
    }

    // Job: ResourcesApp's switching-window rules read back on leaving the wizard's window step;
    // its table's columns are untyped and hold the window's times as bytes and weekdays as the bit.
    [Fact]
    public void SwitchingRow_UntypedCells_ReadTimesAndWeekdays()
    {
        DataRow row = NewRow(("Start_Day", typeof(object)), ("Start_Hour", typeof(object)), ("Monday", typeof(object)), ("Tuesday", typeof(object)));
        row["Start_Day"] = (byte)3;
        row["Start_Hour"] = (byte)22;
        row["Monday"] = 1;
        row["Tuesday"] = 0;
        TemplateSpinaci spinaci = new TemplateSpinaci(row);

        // Byte cells come back as ints, and the weekday flags read 1 as true and 0 as false.
        Assert.Equal(3, spinaci.Start_Day);
        Assert.Equal(22, spinaci.Start_Hour);
        Assert.True(spinaci.Monday);
        Assert.False(spinaci.Tuesday);
    }

    // Job: ResourcesApp's Modbus map dialog's OK reads its rows back; its table's columns are untyped
    // and hold a typed cell's text, a loaded bit as a byte, digit as a float, profile as the masked bit.
    [Fact]
    public void ModbusMapRow_UntypedCells_ReadTypedTextAndLoadedValues()
    {
        DataRow row = NewRow(("Address", typeof(object)), ("BitNumber", typeof(object)), ("Digit", typeof(object)), ("ProfileOfRecords", typeof(object)));
        row["Address"] = "40010";
        row["BitNumber"] = (byte)3;
        row["Digit"] = 0.5f;
        row["ProfileOfRecords"] = 4;
        TemplateModbusMapa mapa = new TemplateModbusMapa(row);

        // The address arrives as text and is parsed, the float 0.5 is widened exactly, and 4 in
        // the profile cell reads as true.
        Assert.Equal(40010, mapa.Address);
        Assert.Equal(3, mapa.BitNumber);
        Assert.Equal(0.5, mapa.Digit);
        Assert.True(mapa.ProfileOfRecords);
    }

    [Fact]
    public void TariffRow_StoresPeriodAsIntAndKeepsIdGroupWhole()
    {
        DataRow row = NewRow(("IdGroup", typeof(int)), ("Period", typeof(int)));
        TemplateTarifni tarif = new TemplateTarifni(row);

        // Unlike the map header view, the tariff view writes IdGroup whole, so 71 stays 71, and it
        // stores the period enum as its int value.
        tarif.IdGroup = 71;
        tarif.Period = OKNO_PERIOD.Tydenne;

        Assert.Equal(71, (int)row["IdGroup"]);
        Assert.Equal((int)OKNO_PERIOD.Tydenne, (int)row["Period"]);
        Assert.Equal(OKNO_PERIOD.Tydenne, tarif.Period);
    }

    [Theory]
    [InlineData(null, 0u)]
    [InlineData("", 2166136261u)]
    [InlineData("a", 0xE40C292Cu)]
    [InlineData("foobar", 0xBF9CF968u)]
    public void Fnv1aHasher_HashesUtf16Units(string text, uint expected)
    {
        // Null hashes to 0. The empty string gives the 32-bit FNV offset basis 2166136261, because
        // no unit is mixed in.
        Assert.Equal(expected, Fnv1aHasher.ComputeHash(text));
    }

    [Fact]
    public void TextCodec_ConvertsBetweenTextAndHexPairs()
    {
        // Each character becomes two hex digits, so "AB" gives "4142"; decoding an odd count such
        // as "414" throws ArgumentOutOfRangeException.
        Assert.Equal("4142", TextCodec.TextToCodes("AB"));
        Assert.Equal("AB", TextCodec.HexToText("4142"));
        Assert.Equal(string.Empty, TextCodec.HexToText(string.Empty));
        Assert.Throws<ArgumentOutOfRangeException>(() => TextCodec.HexToText("414"));
    }

    // Job: the status report tables; unused parameter columns go, tables get their names.
    [Fact]
    public void StatusTableBuilder_Build_PrunesColumnsAndNamesTables()
    {
        string timeColumn = StringLookup.dje_zR4969SHZ_ejd(-434668525);
        string marker = StringLookup.dje_zR4969SHZ_ejd(-434741720);
        DataTable parameters = new DataTable();
        parameters.Columns.Add(timeColumn);
        parameters.Columns.Add("used");
        parameters.Columns.Add("unused");
        parameters.Rows.Add("t", marker, "x");
        DataTable source = new DataTable();
        source.Columns.Add("time", typeof(DateTime));
        DataTable additional = new DataTable();

        // The parameters' only row puts the looked-up marker under "used" and plain text under
        // "unused". After Build, only the time column and "used" remain, and the parameter table
        // returned is the same instance. The status table holds just the time column, and all
        // three tables get looked-up names.
        StatusTableBuilder.ReportTables tables = StatusTableBuilder.Build(null, parameters, source, additional);

        Assert.Same(parameters, tables.GetParameterTable());
        Assert.True(parameters.Columns.Contains(timeColumn));
        Assert.True(parameters.Columns.Contains("used"));
        Assert.False(parameters.Columns.Contains("unused"));
        DataTable status = tables.GetStatusTable();
        Assert.Equal(new[] { timeColumn }, status.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
        Assert.Equal(StringLookup.dje_zR4969SHZ_ejd(-434741746), parameters.TableName);
        Assert.Equal(StringLookup.dje_zR4969SHZ_ejd(-434741756), status.TableName);
        Assert.Equal(StringLookup.dje_zR4969SHZ_ejd(-434741710), additional.TableName);
    }

    [Fact]
    public void StatusTableBuilder_RemoveUnusedColumns_WithoutRowsKeepsOnlyTheTimeColumn()
    {
        string timeColumn = StringLookup.dje_zR4969SHZ_ejd(-434668525);
        DataTable table = new DataTable();
        table.Columns.Add(timeColumn);
        table.Columns.Add("a");
        table.Columns.Add("b");

        // With no rows, every column except the looked-up time column is removed.
        StatusTableBuilder.RemoveUnusedColumns(table);

        Assert.Equal(new[] { timeColumn }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
    }

    /// <summary>
    /// A fixed IModbusData choice whose distinct numbers show where the mapper puts each one:
    /// Length 67 under TypePrvekMapy, ParamIndex 5 under Address, ObjectNumber 9 under Index.
    /// </summary>
    private sealed class ChosenValue : IModbusData
    {
        public int Length => 67;
        public int ParamIndex => 5;
        public int SliderChanNum => 0;
        public int ObjectNumber => 9;
        public string Name => "n";
        public string Label => "l";
        public object ConstValue => null;
        public TypDat GetModbusType() => TypDat.ParamVeliciny;
    }

    // Job: a Modbus map row filled from the value editor's choice (the map windows' ModbusRowMapper);
    // a column the grid lacks is skipped.
    [Fact]
    public void ModbusRowMapper_FillsTheMapRowFromTheChosenValue()
    {
        DataRow row = NewRow((MD_Columns.TypePrvekMapy, typeof(int)), (MD_Columns.Address, typeof(int)), (MD_Columns.Index, typeof(int)), (MD_Columns.Const, typeof(object)));

        // The row lacks most of the map grid's columns, and the mapper fills the ones present
        // without throwing; the null ConstValue leaves the Const cell as DBNull.
        new ModbusRowMapper(new ChosenValue(), new Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure(), row);

        Assert.Equal(67, row[MD_Columns.TypePrvekMapy]);
        Assert.Equal(5, row[MD_Columns.Address]);
        Assert.Equal(9, row[MD_Columns.Index]);
        Assert.Equal(DBNull.Value, row[MD_Columns.Const]);
    }
}
