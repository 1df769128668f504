// Stand-in for the device-communication library Telves.Comms: the settings of one ELGAS II device that a driver talks to (address, protocol, keys, the data it read).

using System;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace Telves.Comms.Core.Devices
{
    public class ElgasIIDevice : ICloneable
    {
        public ushort? Address { get; set; }

        public byte? Port { get; set; }

        public PROTOCOLS ProtocolType { get; set; }

        public OEM_Version ProgramOEM { get; set; }

        public int MaxDataLength { get; set; }

        public int MaxReadingErrorsCountInLine { get; set; }

        public bool Kryptuj { get; set; }

        public bool smartRead { get; set; }

        public bool RaiseException { get; set; }

        public object ID_KEY { get; set; }

        public byte[] KEY { get; set; }

        public string Password { get; set; }

        public ushort PasswordID { get; set; }

        public string PasswordPGP { get; set; }

        public EnumSourcePasswordsKeys SourceUserPasswordsKeys { get; set; }

        public EnumSourcePasswordsKeys SourceFactoryPasswordsKeys { get; set; }

        public string UserAccesToSourcePasswordsKeys { get; set; }

        public string FactoryAccesToSourcePasswordsKeys { get; set; }

        public ContentDT souborDT { get; set; }

        public HlaviceHIE hlaviceHIE { get; set; }

        public INFORMACE_ZABEZPECENY_PRISTROJ InformaceZabezpeceniPristroj { get; set; }

        public SYSTEMDATAKONST ConstParam { get; set; }

        public byte[] ConstParametersArray { get; set; }

        public object DLMS { get; set; }

        public string nameDTfile { get; set; }

        public ZARIZENIDATA Tunel { get; set; }

        public DATETIMEFabric TimeDevice { get; set; }

        public UserRequest UserRequest { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
