// Stand-in for the device-communication library Telves.Comms: the enum HodDenSpotreba (hourly/daily consumption kinds). Values are the names the program uses; numbers avoid those the program casts from literals.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum HodDenSpotreba
        {
            Denni = 1,
            Hodinova = 2,
            DEN = 3,
            DENNI = Denni,
            DEN_STAT_ROVNA = 5,
            DejGCV = 6,
            HODINA = 7,
            HODINOVA = Hodinova,
            HODNOTA = 8,
            HODOVA = 9,
            HodinovaSpotreba = 10,
            HodinovaSpotrebaPosledni = 11,
            Hodnota1 = 12,
            Hodnota2 = 13,
            Hodnota3 = 14,
            Hodnota4 = 15,
            MaxHodnota = 16,
            MaxStav = 17,
            MinStav = 18,
            Nenastaveno = 19,
            Prirastek = 20,
            ProDetekciBloku = 21,
            SPECIALNI = 22,
        }
    }
}
