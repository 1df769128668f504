// Stand-in for the FTDI chip identification library's .NET counter indexes (npFTChipIDNET.Counter): no chip is attached; the index only names which counter the program reads.
namespace npFTChipIDNET
{
    public static class Counter
    {
        public const int UsageIndex = 0;
    }
}
