// Stand-in for the device-communication library Telves.Comms: PARAM.PARAMETERSPROPERTY.

using System;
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
            public List<string> ListStringChyb { get; set; } = new List<string>();
            public bool MuzeBytKorekcniCitac1 { get; set; }
            public bool MuzeBytKorekcniCitac2 { get; set; }
            public bool MuzeBytKorekcniCitacModulu1 { get; set; }
            public bool MuzeBytKorekcniCitacModulu2 { get; set; }
            public bool MuzeBytKorekcniPrutok1 { get; set; }
            public bool MuzeBytKorekcniPrutok2 { get; set; }
            public bool MuzeBytKorekcniPrutokModulu1 { get; set; }
            public bool MuzeBytKorekcniPrutokModulu2 { get; set; }
            /// <summary>Gives the object the first number its type has free in its tree.</summary>
            public void ObsadPrvniVolnePoradoveCislo(object objekt)
            {
                if (!(objekt is OBJEKTCISLODATA o) || o.OwnerTreeStructure == null) return;
                int[] obsazeni = o.OwnerTreeStructure.ObsazeniCisel[o.Typ];
                int volne = Array.IndexOf(obsazeni, 0);
                if (volne >= 0) o.Cislo = volne;
            }
            public byte[] ParametersToSaveData { get; set; }
            public int PocetDesekAIO_SLOT1 { get; set; }
            public int PocetDesekAIO_SLOT2 { get; set; }
            /// <summary>Finds the shortest measuring period of the archived quantities of the tree.</summary>
            public void ZjistiNejmensiPerioduArchivy(TreeStructure tree, object p2)
            {
                NejmensiPerioda = 0;
                foreach (OBJEKTCISLODATA o in tree.ListOfVeliciny(x => x is VELICINADATA v && v.Bit_ArchivDatovy && v.PeriodaMereniSekund > 0))
                {
                    int p = ((VELICINADATA)o).PeriodaMereniSekund;
                    if (NejmensiPerioda == 0 || p < NejmensiPerioda) NejmensiPerioda = p;
                }
            }

            public int NejmensiPerioda { get; set; }
            /// <summary>Counts the objects of each type in the tree (PocetTypuVelicin, indexed by the type number below 4096) and the devices (PocetTypuZarizeni).</summary>
            public void ZjistiPoctyVelicin(TreeStructure tree)
            {
                PocetTypuVelicin = new int[4096];
                PocetTypuZarizeni = 0;
                foreach (OBJEKTDATA o in tree.ListOfAll())
                {
                    int t = (int)o.Typ;
                    if (t >= 0 && t < PocetTypuVelicin.Length) PocetTypuVelicin[t]++;
                    if (o is ZARIZENIDATA) PocetTypuZarizeni++;
                }
                NejvetsiIDVDatabazi = 0;
                foreach (OBJEKTCISLODATA o in tree.ListOfVeliciny(x => x is VELICINADATA)) NejvetsiIDVDatabazi = Math.Max(NejvetsiIDVDatabazi, ((VELICINADATA)o).IDVDatabazi);
            }
            public bool JeZarizeniNaCOM1 { get; set; }
            public bool JeZarizeniNaCOM2 { get; set; }
            public int PocetCidelIB0 { get; set; }
            public int PocetCidelIB1 { get; set; }
            /// <summary>Takes the number use of the tree (see TreeStructure.ObsazeniCisel).</summary>
            public void ZjistiObsazeniCisel(TreeStructure tree)
            {
                ObsazeniCisel = tree.ObsazeniCisel;
            }

            public Dictionary<Telves.Comms.Core.Enums.TYP, int[]> ObsazeniCisel { get; set; } = new Dictionary<Telves.Comms.Core.Enums.TYP, int[]>();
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
