// Stand-in for the device-communication library Telves.Comms: makes an ELGAS II device and its driver from a table of named settings, with the channel those settings (or the given channel settings) describe; the channel leads to the stand-in device held in memory.

using System.Collections.Generic;
using System.IO;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Devices;
using Telves.Comms.Driver.Channels;
using Telves.Comms.Driver.Communication;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;

namespace Telves.Comms.Driver
{
    public class DriverBase
    {
        public ElgasIIDevice CreateElgasIIDevice(Dictionary<string, object> parameters)
        {
            ElgasIIDevice device = new ElgasIIDevice();
            int passwordSources = 0;
            foreach (KeyValuePair<string, object> item in parameters)
            {
                object value = item.Value;
                if (value is ContentDT)
                    device.souborDT = (ContentDT)value;
                else if (value is HlaviceHIE)
                    device.hlaviceHIE = (HlaviceHIE)value;
                else if (value is OEM_Version)
                    device.ProgramOEM = (OEM_Version)value;
                else if (value is PROTOCOLS)
                    device.ProtocolType = (PROTOCOLS)value;
                else if (value is byte[])
                    device.KEY = (byte[])value;
                else if (value is EnumSourcePasswordsKeys)
                {
                    if (passwordSources++ == 0)
                        device.SourceUserPasswordsKeys = (EnumSourcePasswordsKeys)value;
                    else
                        device.SourceFactoryPasswordsKeys = (EnumSourcePasswordsKeys)value;
                }
                else if (value is UserRequest)
                    device.UserRequest = (UserRequest)value;
            }
            if (device.souborDT == null)
                device.souborDT = new ContentDT();
            return device;
        }

        public Core.Drivers.IDeviceDriver Create(Dictionary<string, object> parameters)
        {
            return Create(CreateElgasIIDevice(parameters), parameters, null);
        }

        public Core.Drivers.IDeviceDriver Create(Dictionary<string, object> parameters, CommunicationChannelParamsBase channelParams)
        {
            return Create(CreateElgasIIDevice(parameters), parameters, channelParams);
        }

        public Core.Drivers.IDeviceDriver Create(ElgasIIDevice device, Dictionary<string, object> parameters)
        {
            return Create(device, parameters, null);
        }

        private Core.Drivers.IDeviceDriver Create(ElgasIIDevice device, Dictionary<string, object> parameters, CommunicationChannelParamsBase channelParams)
        {
            ICommunicationChannel channel;
            string address = string.Empty;
            string file = FindFile(parameters);
            if (channelParams != null)
                channel = new CommunicationChannelFactory().Create(channelParams, null);
            else if (file != null)
                channel = new FileCommunicationChannel(new FileCommunicationInterface(file));
            else
            {
                object type;
                parameters.TryGetValue("InterfaceType", out type);
                if (type is CommunicationInterfaceType && ((CommunicationInterfaceType)type == CommunicationInterfaceType.Ethernet || (CommunicationInterfaceType)type == CommunicationInterfaceType.Tcp || (CommunicationInterfaceType)type == CommunicationInterfaceType.TCP))
                    channel = new TcpChannelParams().CreateChannel(null);
                else
                {
                    Rs232ChannelParams serial = new Rs232ChannelParams();
                    foreach (KeyValuePair<string, object> item in parameters)
                    {
                        if (item.Value is string && item.Key.ToUpperInvariant().Contains("PORT"))
                            serial.PortName = (string)item.Value;
                        else if (item.Value is int && item.Key.ToUpperInvariant().Contains("BAUD"))
                            serial.BaudRate = (int)item.Value;
                    }
                    channel = serial.CreateChannel(null);
                    address = serial.PortName;
                }
            }
            channel.Connect(address);
            return new ElgasIIDriver(device, channel, null, device.UserRequest);
        }

        // The settings name a communication file to replay when a text value is the path of an existing file.
        private static string FindFile(Dictionary<string, object> parameters)
        {
            foreach (KeyValuePair<string, object> item in parameters)
            {
                string text = item.Value as string;
                if (!string.IsNullOrEmpty(text) && item.Key.ToUpperInvariant().Contains("FILE") && File.Exists(text))
                    return text;
            }
            return null;
        }
    }
}
