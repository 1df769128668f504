// Stand-in for the FTDI USB adapter library (FTD2XX_NET.FTDI): no USB adapter is attached, so no device opens and nothing is read.
namespace FTD2XX_NET
{
    public partial class FTDI
    {
        private bool otevreno;

        public FT_STATUS OpenBySerialNumber(string serialNumber)
        {
            otevreno = false;
            return FT_STATUS.FT_DEVICE_NOT_FOUND;
        }

        /// <summary>Leaves the size at 0: no device is open.</summary>
        public FT_STATUS EEUserAreaSize(ref uint userAreaSize)
        {
            return otevreno ? FT_STATUS.FT_OK : FT_STATUS.FT_DEVICE_NOT_OPENED;
        }

        public FT_STATUS EEReadUserArea(byte[] userAreaDataBuffer, ref uint numBytesRead)
        {
            numBytesRead = 0;
            return FT_STATUS.FT_DEVICE_NOT_OPENED;
        }

        public FT_STATUS Close()
        {
            return otevreno ? FT_STATUS.FT_OK : FT_STATUS.FT_DEVICE_NOT_OPENED;
        }
    }
}
