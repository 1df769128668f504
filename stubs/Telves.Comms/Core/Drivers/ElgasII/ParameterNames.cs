// Stand-in for the device-communication library Telves.Comms: ElgasII.ParameterNames, names of the command parameters.

namespace Telves.Comms.Core.Drivers
{
    public partial class ElgasII
    {
        public static class ParameterNames
        {
            public static string LOAD_FIRMWARE_STPT_ELGAS_II { get; set; }
            public const string ALGORITHM_BOOT = "ALGORITHM_BOOT";
            public const string FREQUENCY_STATE = "FREQUENCY_STATE";
            public const string INFO_DOWNLOAD = "INFO_DOWNLOAD";
            public const string KEY_LOCK_SETTING = "KEY_LOCK_SETTING";
            public const string LANGUAGE = "LANGUAGE";
            public const string MAX_LENGHT_PACKET_RCV = "MAX_LENGHT_PACKET_RCV";
            public const string METER_ADDRESS_DEVICE = "METER_ADDRESS_DEVICE";
            public const string PASSWORD_USER = "PASSWORD_USER";
            public const string PROTOCOL_ELGAS_II = "PROTOCOL_ELGAS_II";
            public const string RFFIVE_CODE_REMOVED = "RFFIVE_CODE_REMOVED";
            public const string SERIAL_NUMBER_MASK = "SERIAL_NUMBER_MASK";
            public const string SN_CONNECT_DEVICE = "SN_CONNECT_DEVICE";
            public const string UDP_SENDING_RETRY = "UDP_SENDING_RETRY";
            public const string USER_REQUEST_RETURN = "USER_REQUEST_RETURN";
            public const string VYROBNI_CISLO_PRISTROJE = "VYROBNI_CISLO_PRISTROJE";
        }
    }
}
