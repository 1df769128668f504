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
}
