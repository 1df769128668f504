// Stand-in for the device-communication library Telves.Comms: the enum PRVEKMAPY_MOD (kinds of Modbus map items). Values are the names the program uses; numbers avoid those the program casts from literals, but for SPOLECNE_INFORMACE_ZAPIS, which is the mode 5 that the map windows of two programs test by number where the third names it (its addresses count from 1, not 40001).

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum PRVEKMAPY_MOD
        {
            ModbusPrvek = 1,
            SPOLECNE_INFORMACE_ZAPIS = 5,
            Zadny = 0,
            BINARNI_ARCH = 3,
            DATOVY_ARCH = 4,
            DENNI_ARCH = 2,
            DataModel = 6,
            DennilModel = 7,
            LogovaciModel = 8,
            MESICNI_ARCH = 9,
            MesicniModel = 10,
            OKAMZITA_MOD = 11,
            POSLDEFINEVENTARCH = 12,
            SPOLECNE_INFORMACE = 13,
            STATUS = 14,
        }
    }
}
