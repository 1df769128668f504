// Stand-in for the device-communication library Telves.Comms: the device refused a command (NACK) with an error code.

using System;

namespace Telves.Comms.Core.Communication
{
    public class NackException : Exception
    {
        public Enums.TYPEERRORCOMMUNICATION Code { get; set; }

        public Drivers.ElgasII.PacketGroup PacketId { get; set; }

        public NackException(Enums.TYPEERRORCOMMUNICATION code)
            : this(code, code.ToString())
        {
        }

        public NackException(Enums.TYPEERRORCOMMUNICATION code, string message)
            : base(message)
        {
            Code = code;
        }
    }
}
