// Stand-in for the device-communication library Telves.Comms: PARAM.VLASTNOSTITYPU, the properties of one object type (PARAM.DejVlastnostiTypu, OBJEKTDATA.Attrib).

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class VLASTNOSTITYPU
        {
            public Telves.Comms.Core.Enums.TYP Typ { get; set; }
            public bool JePodsystem { get; set; }
            public bool KomunikujiciZarizeni { get; set; }
            public bool MajiBinarniOkamzitouHodnotu { get; set; }
            public bool MajiOkamzitouHodnotu { get; set; }
            public bool VelicinaProDatovyArchiv { get; set; }
            public bool VelicinaProDenniArchiv { get; set; }
            public bool VelicinaProExtremniArchiv { get; set; }
            public bool VelicinaProFakturacniArchiv { get; set; }
            public bool VelicinaProMesicniArchiv { get; set; }
            public bool VelicinyBezHodnoty { get; set; }
            public VLASTNOSTITYPU TxtPoleTyp => this;
            public int PoradiVZobrazeni { get; set; }
            public bool HardwarePristroje { get; set; }
            /// <summary>Whether the type's objects have an instant or archive value: they are quantities (VELICINADATA, which hold the value and the archive bits), as the stand-in makes the type's objects (CreateClassData); an object made with no type (NONE) has none. The map editors' OK takes only such tree objects and then reads them as VELICINADATA.</summary>
            public bool MajiArchivniNeboOkamzitouHodnotu => jeVelicina ??= Typ != Telves.Comms.Core.Enums.TYP.NONE && CreateClassData(Typ, null) is VELICINADATA;
            private bool? jeVelicina;
            public bool MetrologickyPristroj { get; set; }
            public bool SkutecnaZarizeni { get; set; }
            public bool Systemy { get; set; }
            public bool JePristroj { get; set; }
        }
    }
}
