// Stand-in for the device-communication library Telves.Comms: PARAM.StatusWord, the two 32-bit status words of a device diagnostic and the state of each of their bits.

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class StatusWord
        {
            public StatusWord(Telves.Comms.Core.Enums.TYPDIAGNOSTIKY typ)
            {
                Typ = typ;
            }

            public Telves.Comms.Core.Enums.TYPDIAGNOSTIKY Typ { get; private set; }
            public SYSTEMDATAKONST ConstParam { get; set; }
            public uint w32_0 { get; set; }
            public uint w32_1 { get; set; }

            /// <summary>One entry per bit of the two words (bits 0-31 of w32_0, then 32-63 of w32_1).</summary>
            public List<INFORMACEBITUSTATUSU> states
            {
                get
                {
                    List<INFORMACEBITUSTATUSU> list = new List<INFORMACEBITUSTATUSU>();
                    for (int i = 0; i < 64; i++)
                    {
                        uint w = i < 32 ? w32_0 : w32_1;
                        list.Add(new INFORMACEBITUSTATUSU { Bit = i, Stav = ((w >> (i % 32)) & 1) != 0, NazevLng = Typ + " " + i });
                    }
                    return list;
                }
            }
            public string billingArchiveStatus { get; set; }
            public bool error { get; set; }
            public List<INFORMACEBITUSTATUSU> errors { get; set; } = new List<INFORMACEBITUSTATUSU>();
            public List<INFORMACEBITUSTATUSU> modes { get; set; } = new List<INFORMACEBITUSTATUSU>();
            public bool warning { get; set; }
            public List<INFORMACEBITUSTATUSU> warnings { get; set; } = new List<INFORMACEBITUSTATUSU>();
            public string statusDLMS { get; set; }

            /// <summary>Whether summer time is in force for the status times.</summary>
            public bool isSommerDST { get; set; }
        }
    }
}
