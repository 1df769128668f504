// Stand-in for the device-communication library Telves.Comms: a driver that runs the program's commands on a device.

using System;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.Custom.RBCPro.RBCCommunication;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Driver;
using static Telves.Comms.Core.Drivers.ElgasII;

namespace Telves.Comms.Core.Drivers
{
    public interface IDeviceDriver
    {
        ElgasIIDriver Eleister { get; }

        CommunicationMedium ActualCommunicationMedium { get; }

        EquipmentInfo EquipmentProgramInfo { get; }

        EquipmentInfo EquipmentWrapperProgramWrapperInfo { get; }

        EquipmentInfo EquipmentProgramVersionProgramEquipmentInfo { get; }

        void ExportTo<T>(ISender sender);

        structReadData ExecuteOperation(COMMAND command, SUB_COMMAND subCommand, object parameters);

        structReadData VanillaExecute(COMMAND command, SUB_COMMAND subCommand, object parameters);

        void Login(COMMAND command);

        void Login(COMMAND command, SUB_COMMAND subCommand);

        void Logout(COMMAND command);

        void Logout(COMMAND command, SUB_COMMAND subCommand);

        void Break_Operation(Exception reason);

        void Break_Operation_Immediately(Exception reason);

        REGISTRACEGPRSDATA ReadDeviceCryOut();

        bool ModemAnswer(string phoneNumber, string initString, ref string answer, int tries, int timeout);

        structReadData ExecuteCommand(COMMAND command, SUB_COMMAND subCommand, object parameters, RBCCommandCode commandCode, uint timeout, ICommunicationChannel channel, bool wait);
    }
}
