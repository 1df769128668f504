// Stand-in for the FTDI chip identification library (FTChipID.ChipIDException): a failed chip query.
using System;

namespace FTChipID
{
    public class ChipIDException : Exception
    {
        public ChipIDException(string message) : base(message)
        {
        }
    }
}
