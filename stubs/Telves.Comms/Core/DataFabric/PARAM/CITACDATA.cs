// Stand-in for the device-communication library Telves.Comms: PARAM.CITACDATA, a quantity object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class CITACDATA : ANALOGDATA
        {
            public double DigitZakladni { get; set; }
            public float MaxPrutok { get; set; }
            public string VyrobniCisloPlynomeru { get; set; }
            public ADRESATYPCISLO AdresaDatPrutoku { get; set; } = new ADRESATYPCISLO();
            public ushort CasRozbehDobeh { get; set; }
            public int Filtr { get; set; }
            public float MinPrutok { get; set; }
            public int PocetCelychMist { get; set; }
            public byte TypPlynomeru { get; set; }
            public uint VyrobniCisloPlynomeruText { get; set; }
            public byte[] VyrobniCisloPlynomeruTextRaw { get; set; } = new byte[16];
        }
    }
}
