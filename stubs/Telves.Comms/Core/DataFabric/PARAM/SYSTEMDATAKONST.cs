// Stand-in for the device-communication library Telves.Comms: PARAM.SYSTEMDATAKONST, an object of the device tree.

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class SYSTEMDATAKONST : OBJEKTCISLODATA
        {
            public bool PrepinacMetrologicky { get; set; }
            public List<Telves.Comms.Core.Enums.PROTOCOLS> SupportedProtocols { get; set; } = new List<Telves.Comms.Core.Enums.PROTOCOLS>();
            public bool UmiNBIoT { get; set; }
            // The firmware version texts (application, loader, metrology) in the form the programs split them ("name version, CRC",
            // CommonParam.dejInfoFW): the stand-in's constants name no firmware, version 0.0 with CRC 0000.
            public string VerzeAppFW { get; set; } = "APP 0.0, 0000";
            public string VerzeLoaderFW { get; set; } = "LDR 0.0, 0000";
            public string VerzeMetrFW_E3 { get; set; } = "MET 0.0, 0000";
            public uint CRCPARAMETRU { get; set; }
            public uint CRC_KonfiguraceModulu { get; set; }
            public uint VyrobniCisloPristroje { get; set; }
            public string VyrobniCisloPristrojeText { get; set; }
            /// <summary>The status of the device: no errors or warnings are known to the stand-in's constants.</summary>
            public StatusStructure GetStatusStructure(object p1)
            {
                return new StatusStructure();
            }
            public bool HesloProCteni { get; set; }
            public bool HesloProZapis { get; set; }
            public double Modifikace { get; set; }
            public int Pamet { get; set; }
            public bool PrepinacServisni { get; set; }
            public Telves.Comms.Core.Enums.TYPDLMSDIAG StatusType { get; set; }
            public Telves.Comms.Core.Enums.TYPLOADER TypLOADER { get; set; }
            public bool UmiArchivyCRC { get; set; }
            public bool UmiBytPlynomer { get; set; }
            public bool UmiCitaceDouble { get; set; }
            public bool UmiSpinPlynTarif { get; set; }
            public bool UmiUltraLite { get; set; }
            public bool UmiUpravyUS_JednoTlacitko { get; set; }
            public bool Umi_HeslaSkupin { get; set; }
            public bool Umi_a_ma_CidloLite { get; set; }
            public uint VyrobniCisloDesky { get; set; }
            public int display { get; set; }
            public byte outOfFactoryAssembly { get; set; }
            public double VerzeHW { get; set; }
            public double iVerzeSW { get; set; }
            public uint VyrobniCisloBaterie { get; set; }
            public uint VyrobniCisloBaterieModemu { get; set; }
            public string TypBaterie { get; set; }
            public string TypBaterieModemu { get; set; }
            public string Periferie { get; set; }
            public double ZbyvaKapacitaBaterie { get; set; }
            public int[] uiMCCRestriction { get; set; }
            public DATETIMEFabric BuildLOADER { get; set; }
            public DATETIMEFabric BuildMetrolog { get; set; }
            public DATETIMEFabric BuildSW { get; set; }
        }
    }
}
