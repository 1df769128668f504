// Stand-in for the device-communication library Telves.Comms: the ELGAS II driver. It runs each command on the stand-in device held in memory behind its channel (MemoryDevice: the command and sub-command decide whether it reads or writes which kind of data); a refused command comes back as a NACK error, thrown when the device is set to RaiseException.

using System;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.Custom.RBCPro.RBCCommunication;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Devices;
using Telves.Comms.Core.Logs;
using Telves.Comms.Core.Protocols;
using Telves.Comms.Driver;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace Telves.Comms.Core.Drivers
{
    public static partial class ElgasII
    {
        public class ElgasIIDriver : IDeviceDriver
        {
            private static ElgasIIDriver last;

            private readonly ICommunicationChannel channel;

            private readonly CommunicationInterface communicationInterface;

            private readonly ILogger logger;

            private Exception breakReason;

            public ElgasIIDriver(ElgasIIDevice device, CommunicationInterface communicationInterface, ILogger logger, UserRequest userRequest)
                : this(device, communicationInterface, null, logger, userRequest)
            {
            }

            public ElgasIIDriver(ElgasIIDevice device, ICommunicationChannel channel, ILogger logger, UserRequest userRequest)
                : this(device, channel.CommunicationInterface, channel, logger, userRequest)
            {
            }

            public ElgasIIDriver(DeviceCommandExecutor executor, ElgasIIRequestFactory requestFactory, ElgasIICommandDataFactory commandDataFactory)
                : this(requestFactory.elgasIIDevice, executor.CommunicationInterface, null, null, null)
            {
                this.requestFactory = requestFactory;
                deviceCommandExecutor = executor;
            }

            private ElgasIIDriver(ElgasIIDevice device, CommunicationInterface communicationInterface, ICommunicationChannel channel, ILogger logger, UserRequest userRequest)
            {
                requestFactory = new ElgasIIRequestFactory(device ?? new ElgasIIDevice(), userRequest);
                deviceCommandExecutor = new DeviceCommandExecutor(requestFactory.elgasIIDevice);
                this.communicationInterface = communicationInterface;
                this.channel = channel;
                this.logger = logger;
                if (userRequest != null)
                    OnUserRequest += userRequest;
                last = this;
            }

            public ElgasIIRequestFactory requestFactory { get; private set; }

            public DeviceCommandExecutor deviceCommandExecutor { get; private set; }

            public event UserRequest OnUserRequest;

            public ElgasIIDriver Eleister
            {
                get { return this; }
            }

            public ICommunicationChannel GetChannel()
            {
                return channel;
            }

            // The identity the stand-in device reports of itself.
            public CommunicationMedium ActualCommunicationMedium
            {
                get { return communicationInterface != null && communicationInterface.Type == CommunicationInterfaceType.Tcp ? CommunicationMedium.TELEVES_PPP : CommunicationMedium.TELEVES; }
            }

            public EquipmentInfo EquipmentProgramInfo
            {
                get { return Equipment("EquipmentProgramInfo"); }
            }

            public EquipmentInfo EquipmentWrapperProgramWrapperInfo
            {
                get { return Equipment("EquipmentWrapperProgramWrapperInfo"); }
            }

            public EquipmentInfo EquipmentProgramVersionProgramEquipmentInfo
            {
                get { return Equipment("EquipmentProgramVersionProgramEquipmentInfo"); }
            }

            // Hands the device's identity of the asked kind to the sender.
            public void ExportTo<T>(ISender sender)
            {
                sender.Send(Run(typeof(T).Name, null, null).dataObject);
            }

            public structReadData ExecuteOperation(COMMAND command, SUB_COMMAND subCommand, object parameters)
            {
                return Run(command, subCommand, parameters);
            }

            public structReadData VanillaExecute(COMMAND command, SUB_COMMAND subCommand, object parameters)
            {
                return Run(command, subCommand, parameters);
            }

            public structReadData ReadData(COMMAND command, SUB_COMMAND subCommand, object parameters, TYPE_NAME_DT typeNameDT)
            {
                if (requestFactory.elgasIIDevice.souborDT != null)
                    requestFactory.elgasIIDevice.souborDT.typeNameDT = typeNameDT;
                return Run(command, subCommand, parameters);
            }

            // Runs a command on the driver that was made last.
            public static structReadData sendCommnd(COMMAND command, SUB_COMMAND subCommand, object parameters)
            {
                if (last == null)
                    return new structReadData { error = new NackException(TYPEERRORCOMMUNICATION.NACK, "No driver") };
                return last.Run(command, subCommand, parameters);
            }

            public void Login(COMMAND command)
            {
                Log("Login " + command);
            }

            public void Login(COMMAND command, SUB_COMMAND subCommand)
            {
                Log("Login " + command + "/" + subCommand);
            }

            public void Logout(COMMAND command)
            {
                Log("Logout " + command);
            }

            public void Logout(COMMAND command, SUB_COMMAND subCommand)
            {
                Log("Logout " + command + "/" + subCommand);
            }

            public void Break_Operation(Exception reason)
            {
                breakReason = reason ?? new OperationCanceledException();
            }

            public void Break_Operation_Immediately(Exception reason)
            {
                Break_Operation(reason);
            }

            // The registration the device reports of itself: what the stand-in device holds under it, or an empty one.
            public REGISTRACEGPRSDATA ReadDeviceCryOut()
            {
                structReadData read = Run("CryOut", null, null);
                return read.dataObject as REGISTRACEGPRSDATA ?? new REGISTRACEGPRSDATA();
            }

            // The stand-in has no modem: nobody answers.
            public bool ModemAnswer(string phoneNumber, string initString, ref string answer, int tries, int timeout)
            {
                answer = string.Empty;
                return false;
            }

            // Runs the command on the stand-in device behind this driver: the command code, the timeout and the channel
            // the caller names do not change what the device answers.
            public structReadData ExecuteCommand(COMMAND command, SUB_COMMAND subCommand, object parameters, RBCCommandCode commandCode, uint timeout, ICommunicationChannel channel, bool wait)
            {
                return Run(command, subCommand, parameters);
            }

            public void SwitchProtocol(PROTOCOLS protocol, int speed, ushort? address, byte? port)
            {
                requestFactory.elgasIIDevice.ProtocolType = protocol;
                requestFactory.elgasIIDevice.Address = address;
                requestFactory.elgasIIDevice.Port = port;
            }

            // The module of an analog input: each input of the stand-in device sits on its own module.
            public static EntityModul NajdiModul(ANALOGDATA analog)
            {
                return analog == null ? null : new EntityModul(analog);
            }

            public void AppendTunel(ZARIZENIDATA tunel)
            {
                requestFactory.elgasIIDevice.Tunel = tunel;
            }

            private structReadData Run(object command, object subCommand, object parameters)
            {
                ElgasIIDevice device = requestFactory.elgasIIDevice;
                structReadData result;
                if (breakReason != null)
                {
                    result = new structReadData { error = breakReason };
                    breakReason = null;
                }
                else if (communicationInterface == null || (!communicationInterface.IsOpen && !(communicationInterface is Win.Communication.FileCommunicationInterface)))
                    result = new structReadData { error = new NackException(TYPEERRORCOMMUNICATION.NACK, "Not connected") };
                else
                {
                    if (communicationInterface.Device == null)
                        communicationInterface.Open(communicationInterface.Address);
                    result = communicationInterface.Device.Answer(command, subCommand, parameters);
                    // What the device reports of itself (its constants, its parameter tree) is kept in the driver's device, as the callers read it there.
                    if (result.constParam != null || result.souborDT != null)
                    {
                        if (device.souborDT == null)
                            device.souborDT = new ContentDT();
                        if (result.constParam != null)
                            device.ConstParam = device.souborDT.constParam = result.constParam;
                        if (result.souborDT != null)
                            device.souborDT.treeStructure = result.souborDT.treeStructure;
                    }
                    Win.Communication.FileCommunicationInterface file = communicationInterface as Win.Communication.FileCommunicationInterface;
                    if (file != null)
                        file.NextStep();
                }
                result.device = device;
                result.souborDT = device.souborDT;
                result.constParam = device.ConstParam;
                result.dataKonst = device.ConstParam;
                Log(command + "/" + subCommand + (result.error == null ? " OK" : " " + result.error.Message));
                if (result.error != null && device.RaiseException)
                    throw result.error;
                return result;
            }

            private EquipmentInfo Equipment(string name)
            {
                return Run(name, null, null).dataObject as EquipmentInfo ?? new EquipmentInfo { SerialNumber = string.Empty, ProgramNumber = string.Empty };
            }

            private void Log(string text)
            {
                if (logger != null)
                    logger.Log(text);
            }
        }
    }
}
