// Stand-in for the device-communication library Telves.Comms: the enum ADRESATYPOBLASTI (the kind of address area of an object). Values are the names the program uses.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum ADRESATYPOBLASTI
        {
            AA_VSTUP = 1,
        }
    }
}
