// Stand-in for the device-communication library Telves.Comms: EntityFabric, a data holder of the device data files.

using System;
using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public class EntityFabric
    {
        /// <summary>The object in the stand-in's plain format.</summary>
        public System.IO.MemoryStream Serialize()
        {
            return PlainSerializer.Serialize(this);
        }

        /// <summary>Reads back what Serialize wrote.</summary>
        public void Deserialize(System.IO.MemoryStream stream)
        {
            PlainSerializer.Deserialize(this, stream);
        }
        public int Delka { get; set; }
        public static bool ExistujeParovyCitacKorCitacPrutok(object p1, bool p2)
        {
            return Telves.Comms.Core.DataFabric.PARAM.ExistujeParovyCitacKorCitacPrutok(p1, p2);
        }
        public static bool ExistujeParovyCitacSmerCitac(object p1, bool p2)
        {
            return Telves.Comms.Core.DataFabric.PARAM.ExistujeParovyCitacSmerCitac(p1, p2);
        }
        public static bool ExistujeParovyCitacSmerPrutok(object p1, bool p2)
        {
            return Telves.Comms.Core.DataFabric.PARAM.ExistujeParovyCitacSmerPrutok(p1, p2);
        }
        public void GetBytes(byte[] p1, ref int p2) { }
        public static bool JeTridaZdedena(Type p1, string p2)
        {
            return Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(p1, p2);
        }
        public static void PrepisDoOdvozeneVeliciny(Telves.Comms.Core.DataFabric.PARAM.TreeStructure p1, Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure p2, bool p3)
        {
            Telves.Comms.Core.DataFabric.PARAM.PrepisDoOdvozeneVeliciny(p1, p2, p3);
        }
        public static void StringToArray(string p1, byte[] p2, System.Text.Encoding p3) { }
        public static bool Umi_ELCOR3(Telves.Comms.Core.Enums.TYP p1)
        {
            return Telves.Comms.Core.DataFabric.PARAM.Umi_ELCOR3(p1);
        }
        public static int VerzeProMaticiBityStatusu(object p1)
        {
            return Telves.Comms.Core.DataFabric.PARAM.VerzeProMaticiBityStatusu(p1);
        }
        public static void VypoctiCitacDigit(Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA p1)
        {
            Telves.Comms.Core.DataFabric.PARAM.VypoctiCitacDigit(p1);
        }
        public byte[] ArrayKonstParametry { get; set; }
        public byte[] Data { get; set; }
        public int Digit { get; set; }
        public string Offset { get; set; }
        public int PocetBituVlastnostiPristroje { get; set; }
        public Dictionary<string, object> ToDictionary() { return default; }
        public double VariantaPristroje { get; set; }
        public int PristupNaData { get; set; }
        public int SadaJazyku { get; set; }
        public int[] VlastnostiPristroje { get; set; }
        public Telves.Comms.Core.Enums.OEM_Version oem { get; set; }
        public static System.Resources.ResourceManager resourceManager => PARAM.resourceManager;
        public static PARAM.BITSTATUSU[] BityStatusu => PARAM.BityStatusu;
        public static bool[] ExistenceStavovehoBituPristroje => PARAM.ExistenceStavovehoBituPristroje;
    }
}
