// Stand-in for the device-communication library Telves.Comms: PARAM.RADKYOKEN, a data holder of the device parameters.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class RADKYOKEN
        {
            /// <summary>The whole days that the time of the row (seconds of the day) plus the given seconds reaches past its day, 0 within the day: the schedule writers rotate a weekly row's weekday bits by it (as the tariff window rotates them by its hour's whole days) and their readers read bit n as weekday n.</summary>
            public uint AddSeconds(uint sekundy)
            {
                return ((uint)(Hour * 3600 + Minute * 60 + Second) + sekundy) / 86400;
            }
            public Telves.Comms.Core.Enums.OKNO_AKCE Akce { get; set; }
            public bool DST { get; set; }
            public byte Duration_Day { get; set; }
            public byte Duration_Hour { get; set; }
            public byte Duration_Minute { get; set; }
            public byte Duration_Second { get; set; }
            public byte Monthly_Day { get; set; }
            public bool Enable { get; set; }
            public byte Hour { get; set; }
            public byte Minute { get; set; }
            public Telves.Comms.Core.Enums.OKNO_PERIOD Period { get; set; }
            public byte Second { get; set; }
            public byte field { get; set; }
            public RADKYOKEN()
            {
            }

            public RADKYOKEN(OBJEKTDATA okno)
            {
                Okno = okno;
            }

            /// <summary>The time window the row belongs to.</summary>
            public OBJEKTDATA Okno { get; set; }
        }
    }
}
