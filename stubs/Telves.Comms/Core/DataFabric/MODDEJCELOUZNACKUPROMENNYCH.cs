// Stand-in for the device-communication library Telves.Comms: the enum MODDEJCELOUZNACKUPROMENNYCH (flags of PARAM.DejCelouZnackuPromennych). Values are the names the program uses; numbers avoid those the program casts from literals.

using System;

namespace Telves.Comms.Core.DataFabric
{
    [Flags]
    public enum MODDEJCELOUZNACKUPROMENNYCH
    {
        DLOUHE_JMENO_S_POPISEM = 4,
        Komplet = 8,
        OBJEKTTYP = 16,
        CELADATOVA = 32,
        DEJRYCLEJSISPISKPRO_ABCTEXT = 64,
        PLNE_ZOBRAZOVANI = 128,
        BezSouradneL = 256,
        KZNMPSUDOPLNENIM = 512,
        CELKOVA = 1024,
        MODULE_JDNA_NIZE = 2048,
        Hodnotu = 4096,
        DELKA_POLE = 8192,
        MEZ_PLNE_ZNACKAVE_ZNAK = 16384,
        Nazev = 32768,
        COUNTER = 65536,
        MEZ_ZNACKAVE_ZNAK = 131072,
        OznaceniANazev = 262144,
        DLE_STROMECKU = 524288,
        KELAPSIIROKY = 1048576,
        MDCZ_TECKA_NAZEV = 2097152,
        MEZ_ZNACKAVE_ZNAK_INDEXACE = 4194304,
        Oznaceni = 8388608,
        VRATNAZVYIDVDATABAZI = 16777216,
        ZNACKA_A_NAZEV = 33554432,
    }
}
