// Stand-in for the device-communication library Telves.Comms: eResourceString, ids of the library's own texts (read through ResourceString.GetStringR); here the gas components that the reports name.

namespace Telves.Comms.Core
{
    public enum eResourceString
    {
        bHK,
        bDN,
        bOX,
        bMetan,
        bEtan,
        bPropan,
        bButan,
        biButan,
        bPentan,
        biPentan,
        bHexan,
        bHeptan,
        bOktan,
        bNonan,
        bDekan,
        bHydrogen,
        bCarbonmonoxide,
        bMethanol,
        bHelium,
        bArgon,
    }
}
