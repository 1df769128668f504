// Stand-in for the device-communication library Telves.Comms: PARAM, the static class of the device data model (its nested types are in PARAM/) and its static helpers.

using System;
using System.Collections.Generic;
using System.Data;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        private static readonly Dictionary<Telves.Comms.Core.Enums.TYP, VLASTNOSTITYPU> vlastnostiTypu = new Dictionary<Telves.Comms.Core.Enums.TYP, VLASTNOSTITYPU>();

        /// <summary>The properties of an object type; one instance per type, so that what is set stays.</summary>
        public static VLASTNOSTITYPU DejVlastnostiTypu(Telves.Comms.Core.Enums.TYP typ)
        {
            lock (vlastnostiTypu)
            {
                if (!vlastnostiTypu.TryGetValue(typ, out VLASTNOSTITYPU v)) vlastnostiTypu[typ] = v = new VLASTNOSTITYPU { Typ = typ };
                return v;
            }
        }
        /// <summary>The base type whose marks the type shares; the stand-in keeps no table of derived types, so each type is its own base.</summary>
        public static Telves.Comms.Core.Enums.TYP PrevedNaZakladniTypZnacky(Telves.Comms.Core.Enums.TYP typ, bool vstupy, bool vystupy)
        {
            return typ;
        }

        /// <summary>The table of CTR ids and names.</summary>
        public static List<CTRITEM> CTR_List { get; } = new List<CTRITEM>();

        /// <summary>The index in CTR_List of the entry with the given id, or -1.</summary>
        public static int ctrFindInd(ushort id)
        {
            return CTR_List.FindIndex(x => x._ID == id);
        }

        /// <summary>The mark of the object of the given type and number in the tree of the given node (the type and number when the tree has no such object).</summary>
        public static string DejOznaceni(Telves.Comms.Core.Enums.TYP typ, byte cislo, Telves.Comms.Core.Enums.ZNACKY znacka, TreeNodeStructure node)
        {
            OBJEKTCISLODATA o = node?.TreeStructure?.FindObjectTypCislo(typ, cislo);
            return o != null ? o.DejOznaceni(znacka) : typ.ToString() + cislo;
        }

        private static readonly Dictionary<Telves.Comms.Core.Enums.TYP, VLASTNOSTIZARIZENI> vlastnostiZarizeni = new Dictionary<Telves.Comms.Core.Enums.TYP, VLASTNOSTIZARIZENI>();

        /// <summary>The properties of a device type; one instance per type, so that what is set stays.</summary>
        public static VLASTNOSTIZARIZENI DejVlastnostiZarizeni(Telves.Comms.Core.Enums.TYP typ)
        {
            lock (vlastnostiZarizeni)
            {
                if (!vlastnostiZarizeni.TryGetValue(typ, out VLASTNOSTIZARIZENI v)) vlastnostiZarizeni[typ] = v = new VLASTNOSTIZARIZENI();
                return v;
            }
        }
        public static Telves.Comms.Core.DataFabric.PARAM.ActualStructure CreateActualStructureFromContentDT(Telves.Comms.Core.DataFabric.ContentDT p1, bool p2) { return default; }
        public static Telves.Comms.Core.DataFabric.PARAM.ArchiveStructure CreateArchiveStructureFromDT(Telves.Comms.Core.DataFabric.ContentDT p1, Telves.Comms.Core.Enums.ARCHIVETYPE p2, DateTime p3, DateTime p4, bool p5, bool p6, bool p7) { return default; }
        public static Telves.Comms.Core.DataFabric.PARAM.TreeStructure CreateTreeStructureFromArray(byte[] p1, byte[] p2, bool p3) { return default; }
        public static Telves.Comms.Core.DataFabric.PARAM.TreeStructure CreateTreeStructureFromDT(System.IO.MemoryStream p1, bool p2) { return default; }
        public static string DejCelouZnackuPromennych(Telves.Comms.Core.DataFabric.PARAM.CITACPREPNAHRDATA p1, Telves.Comms.Core.DataFabric.MODDEJCELOUZNACKUPROMENNYCH p2, Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure p3, bool p4) { return default; }
        public static void DejDataDefault(object p1, bool p2) { }
        public static void DejDigit_Decoder_GWF(object p1, object p2, ref List<string> p3, object p4, bool p5) { }
        public static void DejDigit_Decoder_SCR(object p1, object p2, ref List<string> p3, object p4, bool p5) { }
        public static string DejNazev(Telves.Comms.Core.DataFabric.PARAM.CITACPREPNAHRDATA p1) { return default; }
        public static string DejNazevZarizeni(Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA p1, int p2) { return default; }
        public static string DejTextProLog01(bool p1, Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA p2) { return default; }
        public static int DejTypSW(object p1) { return default; }
        public static bool DejZdaEnable(Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA p1) { return default; }
        public static int DejZdrojHodnoty(object p1, int p2, ref int p3, ref string p4) { return default; }
        public static bool ExistujeParovyCitacKorCitacPrutok(Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure p1, bool p2) { return default; }
        public static bool ExistujeParovyCitacSmerCitac(Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure p1, bool p2) { return default; }
        public static void ExistujeParovyCitacSmerPrutok(Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure p1, bool p2) { }
        public static Telves.Comms.Core.DataFabric.PARAM.ActualNodeStructure GetActualNodeStructure(System.Collections.IList p1, Telves.Comms.Core.Enums.TYP p2, int p3) { return default; }
        public static Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure GetNodeStructure(System.Collections.IList p1, Telves.Comms.Core.Enums.TYP p2, byte p3) { return default; }
        public static List<byte> GetProtocols(Telves.Comms.Core.Enums.TYP p1, object p2) { return default; }
        public static DataTable GetVersionOEM() { return default; }
        public static bool JePocetVelicinMensiNezMax(object p1, Telves.Comms.Core.Enums.TYP p2, Telves.Comms.Core.DataFabric.PARAM.PARAMETERSPROPERTY p3) { return default; }
        public static bool JeTridaZdedena(Type p1, Type p2) { return default; }
        public static bool JeVelicinaVRovnici(Telves.Comms.Core.DataFabric.PARAM.VELICINADATA p1, Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA p2) { return default; }
        public static int JeVolnyVstup(Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure p1, object p2, int p3, Telves.Comms.Core.DataFabric.PARAM.PARAMETERSPROPERTY p4) { return default; }
        public static bool JeVolnyVstupDefault(Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure p1, object p2, int p3, Telves.Comms.Core.DataFabric.PARAM.PARAMETERSPROPERTY p4) { return default; }
        public static bool Je_OEM_Pakistan(Telves.Comms.Core.Enums.OEM_Version p1) { return default; }
        public static void NaplnNastavComboVazby(Telves.Comms.Core.DataFabric.PARAM.ListStructure p1, int p2, Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA p3, bool p4) { }
        public static void PeriodMeasureChange(Telves.Comms.Core.DataFabric.PARAM.TreeStructure p1, Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure p2, int p3) { }
        public static void PeriodMeasureNodeChange(Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure p1, Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure p2, Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure p3, object p4) { }
        public static void PrepisDoOdvozeneVeliciny(Telves.Comms.Core.DataFabric.PARAM.TreeStructure p1, Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure p2, bool p3) { }
        public static uint ProhodLong(uint p1) { return default; }
        public static uint ProhodShort(byte[] p1, int p2) { return default; }
        public static void ProhodZavislost(Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA p1, byte p2, byte p3) { }
        public static void RegisterUserReq(object p1, Telves.Comms.Core.DataFabric.PARAM.UserRequest p2, Telves.Comms.Core.DataFabric.PARAM.EventReturn p3) { }
        public static DataTable SetDataTableFromArchiveStructure(Telves.Comms.Core.DataFabric.PARAM.ArchiveStructure p1) { return default; }
        public static DataTable SetDataTableFromArchiveStructure_SetupArchive_part(Telves.Comms.Core.DataFabric.PARAM.ArchiveStructure p1) { return default; }
        public static void TextNaIP(string p1, object p2) { }
        public static void TextNaIPaPORT(string p1, string p2, ref ushort p3) { }
        public static int TypeEditActualValue(Telves.Comms.Core.DataFabric.PARAM.ActualNodeStructure p1, object p2) { return default; }
        public static bool Umi_ELCOR3(Telves.Comms.Core.Enums.TYP p1) { return default; }
        public static bool Umi_HeslaSkupin(Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATAKONST p1) { return default; }
        public static bool Umi_Vlastnost(object p1, int p2) { return default; }
        public static bool Umi_a_ma_CidloLite(object p1) { return default; }
        public static int VerzeProMaticiBityStatusu(object p1) { return default; }
        public static bool VymenZavislostiNaVm(Telves.Comms.Core.Enums.TYP p1, int p2, int p3, Telves.Comms.Core.DataFabric.PARAM.TreeStructure p4) { return default; }
        public static void VypoctiCitacDigit(Telves.Comms.Core.DataFabric.PARAM.PRUTOKPREPDATA p1) { }
        public static void VypoctiEnergieDigit(Telves.Comms.Core.DataFabric.PARAM.ENERGIEDATA p1) { }
        public static void VypoctiPrutokPrepZakladniDigit(Telves.Comms.Core.DataFabric.PARAM.PRUTOKPREPDATA p1) { }
        public static void VypoctiPrutokZakladniZobrazovaciDigit(Telves.Comms.Core.DataFabric.PARAM.VELICINADATA p1) { }
        public static void XorujUZIVATELSKE(byte[] p1, int p2) { }
        public static void memset(string p1, int p2, int p3, int p4) { }
        public static void propisPerioduDoPrutoku(Telves.Comms.Core.DataFabric.PARAM.CITACDATA p1) { }

        public static KONSTANTY KONST { get; } = new KONSTANTY();
        public static JAZYKFROMTO ArrayStringJazykFromTo { get; } = new JAZYKFROMTO();
        /// <summary>The licence key as the library sees it: the stand-in never finds a key.</summary>
        public static HASPINFO HaspInfo { get; } = new HASPINFO();
        /// <summary>The library resources; the stand-in has no texts and gives each key back as its token.</summary>
        public static System.Resources.ResourceManager resourceManager { get; } = new TokenResourceManager();
        public static BITSTATUSU[] BityStatusu { get; set; } = new BITSTATUSU[0];
        public static bool[] ExistenceStavovehoBituPristroje { get; set; } = new bool[0];
        public static int DejPocetMAXIMALNIPOCETZARIZENI(Telves.Comms.Core.Enums.TYP p1) { return default; }
        public static int dejMinPeriodaCitacPrutok(Telves.Comms.Core.DataFabric.PARAM.VELICINADATA p1, int p2) { return default; }
    }
}
