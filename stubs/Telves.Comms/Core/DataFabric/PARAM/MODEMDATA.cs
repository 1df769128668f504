// Stand-in for the device-communication library Telves.Comms: PARAM.MODEMDATA, an object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class MODEMDATA : OBJEKTCISLODATA
        {
            // A fresh modem's texts are empty texts, as its user name's (OBJEKTCISLODATA): the editors' modem panels measure and parse each.
            public ADRESATYPCISLO AdresaVstBituOvlModemu { get; set; } = new ADRESATYPCISLO();
            public ADRESATYPCISLO AdresaVystBituOvlModemu { get; set; } = new ADRESATYPCISLO();
            public bool Bit_VypinatModem { get; set; }
            public string CislaSMS { get; set; } = string.Empty;
            public string Heslo { get; set; } = string.Empty;
            public string IPAdresaAlarm { get; set; } = string.Empty;
            public string ModemInicializace { get; set; } = string.Empty;
            public string ModemVytoceni { get; set; } = string.Empty;
            public string PIN { get; set; } = string.Empty;
            public ushort SWPortAlarm { get; set; }
            /// <summary>The special initialisation text; empty until one is given (the editors parse it as text when a modem is shown).</summary>
            public string SpecialInicializace { get; set; } = string.Empty;
            public Telves.Comms.Core.Enums.TYPMODEMU TypModemu { get; set; }
            public bool Bit_InterniModem { get; set; }
            public bool Bit_Option_NB_IoT { get; set; }
            public bool Bit_PosilatFaktArchiv { get; set; }
            public bool Bit_PoslatAlarm { get; set; }
            public bool Bit_SMSPosilat { get; set; }
            public ushort EARFCN { get; set; }
            public string IPAdresaPing { get; set; } = string.Empty;
            public string IPAdresaRegistrace { get; set; } = string.Empty;
            public ushort ListeningPort { get; set; }
            public Telves.Comms.Core.Enums.TYPAUTHENTIC ModAutentizace { get; set; }
            public string ModemCisloSIM { get; set; } = string.Empty;
            public string ModemPrikazovyRezim { get; set; } = string.Empty;
            public string ModemZaveseni { get; set; } = string.Empty;
            public uint PLMN { get; set; }
            public ushort PeriodaPing { get; set; }
            public byte PeriodaPosilaniRegistrDiagn { get; set; }
            public byte PocetOpakovaniAlarmu { get; set; }
            public ushort SWPortRegistrace { get; set; }
            public byte SmerovatNaPort { get; set; }
            public ushort TimeoutOpakovaniAlarmu { get; set; }
            public byte band { get; set; }
            public byte[] CislaSMSRaw => Surovy(CislaSMS);
            public byte[] ModemCisloSIMRaw => Surovy(ModemCisloSIM);
            public byte[] ModemInicializaceRaw => Surovy(ModemInicializace);
            public byte[] ModemPrikazovyRezimRaw => Surovy(ModemPrikazovyRezim);
            public byte[] ModemVytoceniRaw => Surovy(ModemVytoceni);
            public byte[] ModemZaveseniRaw => Surovy(ModemZaveseni);
            public byte[] PINRaw => Surovy(PIN);
            public byte[] SpecialInicializaceRaw => Surovy(SpecialInicializace);
            public bool Bit_Kryptovat { get; set; }
        }
    }
}
