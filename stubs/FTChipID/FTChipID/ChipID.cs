// Stand-in for the FTDI chip identification library (FTChipID.ChipID): no FTDI chip is attached, so there are no devices to read.
namespace FTChipID
{
    public static class ChipID
    {
        public static void GetNumDevices(ref int numDevices)
        {
            // Always reports zero devices in this stub, whereas the FTDI library counts the
            // attached FTDI chips.
            numDevices = 0;
        }

        public static void GetDeviceSerialNumber(int deviceIndex, ref string buffer, int bufferLength)
        {
            throw ZadneZarizeni(deviceIndex);
        }

        public static void GetDeviceDescription(int deviceIndex, ref string buffer, int bufferLength)
        {
            throw ZadneZarizeni(deviceIndex);
        }

        public static void GetDeviceLocationID(int deviceIndex, ref int locationID)
        {
            throw ZadneZarizeni(deviceIndex);
        }

        public static void GetDeviceChipID(int deviceIndex, ref int chipID)
        {
            throw ZadneZarizeni(deviceIndex);
        }

        private static ChipIDException ZadneZarizeni(int deviceIndex)
        {
            return new ChipIDException("No FTDI device at index " + deviceIndex + ".");
        }
    }
}
