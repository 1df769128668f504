// Stand-in for the device-communication library Telves.Comms: the enum Spotreba (consumption kinds). Values are the names the program uses; numbers avoid those the program casts from literals.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum Spotreba
        {
            AKTUALNI = 1,
            Bez = 2,
            DENNI = 3,
            DOAPOCTENA = 4,
            HODINOVA = 5,
            Hodnota1 = 6,
            Hodnota2 = 7,
            Hodnota3 = 8,
            MENEOBECNA = 9,
            NekladnaBin = 10,
            ODECITANA = 11,
            OdberSaldo = 12,
            OdberSaldoAbs = 13,
            OdberVVT = 14,
            PrestupBin = 15,
            Rozlouhani = 16,
            ZakladniBin = 17,
            Zkraceni = 18,
        }
    }
}
