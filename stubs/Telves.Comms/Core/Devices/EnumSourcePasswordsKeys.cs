// Stand-in for the device-communication library Telves.Comms: where a device's passwords and keys come from.

namespace Telves.Comms.Core.Devices
{
    public enum EnumSourcePasswordsKeys
    {
        None = 0,
        noneValue = None,
        File = 1,
        fileValue = File,
        FileEnc = 2,
        stringTrueCryptValue = FileEnc,
        KeyModel = 3,
        stringValue = KeyModel,
        Generate = 4,
        SERVER = 5
    }
}
