// Stand-in for the device-communication library Telves.Comms: CryptKeysFabric, a data holder of the device data files.

namespace Telves.Comms.Core.DataFabric
{
    public class CryptKeysFabric
    {
        public string CryptKeysMain { get; set; }
        public bool IsOK_CRC { get; set; }
        public int Length { get; set; }
    }
}
