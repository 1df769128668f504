using System.IO;
using Xunit;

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
}
