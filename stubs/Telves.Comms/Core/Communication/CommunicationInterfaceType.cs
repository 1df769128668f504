// Stand-in for the device-communication library Telves.Comms: the kinds of communication interface a channel can use.
namespace Telves.Comms.Core.Communication
{
    public enum CommunicationInterfaceType
    {
        Serial,
        SerialPort,
        SerialOverUsb,
        Usb,
        Tcp,
        TCP,
        Ethernet,
        Bluetooth,
        BluetoothLE,
        IR,
        LogFile,
        File,
        DirectCommunicationInterface,
        InDirectCommunicationInterface
    }
}
