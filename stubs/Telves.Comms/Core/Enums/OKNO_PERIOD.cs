// Stand-in for the device-communication library Telves.Comms: the enum OKNO_PERIOD (the periods of a time window or tariff row). Values are the names the program uses; each program's schedule and tariff windows number their period combo's six items (hourly, daily, weekly, monthly, user-defined day, user-defined month) 0-5 and cast that place to OKNO_PERIOD, so each period's names (the calculator's PER_*, ResourcesApp's HODINA/DEN/TYDEN/MESIC/DENZ_WATER_CORE/ZDOY and tariff HOURLY/DAILY/DAY_WEEK/DATE/TIME/YEARLY, GridApplication's Hodinove/Denni/Tydenne/Mesicne/Hodinove_OD_DO/Mesicne_OD_DO and tariff hodina/den/tyden/mesicni/uzivatelsky_den/uzivatelsky_mesic, the calculator's tariff T_*) are one value, by the pairs their row writers treat alike.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum OKNO_PERIOD
        {
            Mesicne_OD_DO = PER_UZIV_DEF_MESIC,
            PER_UZIV_DEF_MESIC = 5,
            ZDOY = PER_UZIV_DEF_MESIC,
            DENZ_WATER_CORE = PER_UZIV_DEF_HODINOVA,
            Hodinove_OD_DO = PER_UZIV_DEF_HODINOVA,
            PER_UZIV_DEF_HODINOVA = 4,
            Hodinove = PER_HODINOVA,
            HODINA = PER_HODINOVA,
            PER_HODINOVA = 0,
            PER_TYDENNE = 2,
            TYDEN = PER_TYDENNE,
            T_MESICNI = PER_MESICNE,
            Tydenne = PER_TYDENNE,
            mesicni = PER_MESICNE,
            DATE = PER_MESICNE,
            DAY_WEEK = PER_TYDENNE,
            DEN = PER_DENNI,
            Denni = PER_DENNI,
            HOURLY = PER_HODINOVA,
            MESIC = PER_MESICNE,
            Mesicne = PER_MESICNE,
            PER_DENNI = 1,
            PER_MESICNE = 3,
            T_HODINOVA = PER_HODINOVA,
            T_TYDENNI = PER_TYDENNE,
            hodina = HODINA,
            tyden = TYDEN,
            TIME = PER_UZIV_DEF_HODINOVA,
            T_DENNI = PER_DENNI,
            den = DEN,
            DAILY = PER_DENNI,
            T_ROCNI = PER_UZIV_DEF_HODINOVA,
            T_SPECIALROK = PER_UZIV_DEF_MESIC,
            YEARLY = PER_UZIV_DEF_MESIC,
            uzivatelsky_den = PER_UZIV_DEF_HODINOVA,
            uzivatelsky_mesic = PER_UZIV_DEF_MESIC,
        }
    }
}
