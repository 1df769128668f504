// Stand-in for the device-communication library Telves.Comms: the enum TypMapa (kinds of value maps). Values are the names the program uses; numbers avoid those the program casts from literals.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum TypMapa
        {
            ENRON = 1,
            Enron = ENRON,
            ITCFRANCE = 2,
            ItcFrance = ITCFRANCE,
            NATURGAS = 3,
            SPANELSKO_GASNATURAL = 4,
            Naturgas = NATURGAS,
            Spanelsko = 5,
            NaturalGas = 6,
            Spanelsko_GasNatural = SPANELSKO_GASNATURAL,
            ZADNA = 0,
            ZADNE = ZADNA,
            Zadny = ZADNA,
        }
    }
}
