// Stand-in for the device-communication library Telves.Comms: the enum RBCCommandCode (the command codes that IDeviceDriver.ExecuteCommand takes). Values are the names the program uses.

namespace Telves.Comms.Core.Custom.RBCPro.RBCCommunication
{
    public enum RBCCommandCode
    {
        ReadSetting = 0,
    }
}
