// Stand-in for the FTDI USB adapter library (FTD2XX_NET.FTDI.FT_STATUS): the result of a call to the adapter.
namespace FTD2XX_NET
{
    public partial class FTDI
    {
        public enum FT_STATUS
        {
            FT_OK = 0,
            FT_INVALID_HANDLE = 1,
            FT_DEVICE_NOT_FOUND = 2,
            FT_DEVICE_NOT_OPENED = 3,
            FT_IO_ERROR = 4,
        }
    }
}
