// Stand-in for the device-communication library Telves.Comms: PARAM.PARAMETERSPROPERTY.

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class PARAMETERSPROPERTY
        {
            public bool JeDeskaPT_4W { get; set; }
            public bool JeDeskaSRM { get; set; }
            public bool JeEXT1 { get; set; }
            public bool JeEncoderNAMUR { get; set; }
            public bool JeEncoderSCR { get; set; }
            public bool JeHWSystem { get; set; }
            public bool JeIndexer { get; set; }
            public bool JeStatistikaSystem { get; set; }
            public bool JeTMR { get; set; }
            public bool JeVypocetSystem { get; set; }
            public List<string> ListStringChyb { get; set; }
            public bool MuzeBytKorekcniCitac1 { get; set; }
            public bool MuzeBytKorekcniCitac2 { get; set; }
            public bool MuzeBytKorekcniCitacModulu1 { get; set; }
            public bool MuzeBytKorekcniCitacModulu2 { get; set; }
            public bool MuzeBytKorekcniPrutok1 { get; set; }
            public bool MuzeBytKorekcniPrutok2 { get; set; }
            public bool MuzeBytKorekcniPrutokModulu1 { get; set; }
            public bool MuzeBytKorekcniPrutokModulu2 { get; set; }
            public void ObsadPrvniVolnePoradoveCislo(object p1) { }
            public byte[] ParametersToSaveData { get; set; }
            public int PocetDesekAIO_SLOT1 { get; set; }
            public int PocetDesekAIO_SLOT2 { get; set; }
            public void ZjistiNejmensiPerioduArchivy(Telves.Comms.Core.DataFabric.PARAM.TreeStructure p1, object p2) { }
            public void ZjistiPoctyVelicin(Telves.Comms.Core.DataFabric.PARAM.TreeStructure p1) { }
            public bool JeZarizeniNaCOM1 { get; set; }
            public bool JeZarizeniNaCOM2 { get; set; }
            public int PocetCidelIB0 { get; set; }
            public int PocetCidelIB1 { get; set; }
            public void ZjistiObsazeniCisel(Telves.Comms.Core.DataFabric.PARAM.TreeStructure p1) { }
            public bool JeKorekcniCitac1 { get; set; }
            public bool JeKorekcniCitac2 { get; set; }
            public bool JeKorekcniCitacModulu1 { get; set; }
            public bool JeKorekcniCitacModulu2 { get; set; }
            public int NejvetsiIDVDatabazi { get; set; }
            public int PocetTypuZarizeni { get; set; }
            public int[] PocetTypuVelicin { get; set; }
        }
    }
}
