// Stand-in for the device-communication library Telves.Comms: the enum OKNO_PERIOD (the periods of a time window). Values are the names the program uses; numbers avoid those the program casts from literals.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum OKNO_PERIOD
        {
            Mesicne_OD_DO = 1,
            PER_UZIV_DEF_MESIC = 2,
            ZDOY = 3,
            DENZ_WATER_CORE = 4,
            Hodinove_OD_DO = 5,
            PER_UZIV_DEF_HODINOVA = 6,
            Hodinove = 7,
            HODINA = 8,
            PER_HODINOVA = 9,
            PER_TYDENNE = 10,
            TYDEN = 11,
            T_MESICNI = 12,
            Tydenne = 13,
            mesicni = 14,
            DATE = 15,
            DAY_WEEK = 16,
            DEN = 17,
            Denni = 18,
            HOURLY = 19,
            MESIC = 20,
            Mesicne = 21,
            PER_DENNI = 22,
            PER_MESICNE = 23,
            T_HODINOVA = 24,
            T_TYDENNI = 25,
            hodina = HODINA,
            tyden = TYDEN,
            TIME = 26,
            T_DENNI = 27,
            den = DEN,
            DAILY = 28,
            T_ROCNI = 29,
            T_SPECIALROK = 30,
            YEARLY = 31,
            uzivatelsky_den = 32,
            uzivatelsky_mesic = 33,
        }
    }
}
