// Stand-in for the device-communication library Telves.Comms: PARAM.ZARIZENIDATA, an object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class ZARIZENIDATA : UPSDATA
        {
            public ANALOGEEPROMTLAK AnalogEepromTlakTeplota { get; set; }
            public FLASHKOREKCEPLYNOMERU AnalogFlashTeplota { get; set; }
            public bool Bit_Asynchr_MSG { get; set; }
            public bool Bit_KorekceVm { get; set; }
            public bool Bit_Nemerit { get; set; }
            public Telves.Comms.Core.Enums.ZARIZENIPORT Bit_PORT { get; set; }
            public bool Bit_ZakladniVelicina { get; set; }
            public Telves.Comms.Core.DataFabric.EntityFabric FlashBaromTlak { get; set; }
            public FLASHKOREKCEPLYNOMERU FlashKorekcniCitac1 { get; set; }
            public FLASHKOREKCEPLYNOMERU FlashKorekcniCitac2 { get; set; }
            public PARAM_EXT1 ModulInfo { get; set; }
            public byte[] RamModulu { get; set; }
            public byte[] KonfiguraceModulu { get; set; }
            public byte[] RamEncoderGWF { get; set; }
            public byte[] VerzeFW_Klavesnice { get; set; }
            public ANALOGEEPROMTLAK AnalogEepromTlak { get; set; }
            public FLASHMODULU AnalogFlashProud1 { get; set; }
            public FLASHMODULU AnalogFlashProud2 { get; set; }
            public FLASHMODULU FlashTeplotaLiteELCOR3 { get; set; }
            public KLAVESNICE Klavesnice { get; set; }
            public ENKODERINFO Namur1 { get; set; }
            public ENKODERINFO Namur2 { get; set; }
            public ENKODERINFO SCR { get; set; }
            public ENKODERINFO[] Namur { get; set; }
        }
    }
}
