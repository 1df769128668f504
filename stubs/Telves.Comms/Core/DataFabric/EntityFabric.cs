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
            System.IO.MemoryStream ms = Serialize(new System.IO.MemoryStream());
            ms.Position = 0;
            return ms;
        }

        /// <summary>Writes the object in the stand-in's plain format into the stream and returns it.</summary>
        public virtual System.IO.MemoryStream Serialize(System.IO.MemoryStream memStr)
        {
            byte[] b = PlainSerializer.Serialize(this).ToArray();
            memStr.Write(b, 0, b.Length);
            return memStr;
        }

        /// <summary>Reads back what Serialize wrote; returns the position where the next record starts.</summary>
        public virtual long Deserialize(System.IO.MemoryStream stream)
        {
            StartPosition = stream.Position;
            PlainSerializer.Deserialize(this, stream);
            return stream.Position;
        }
        /// <summary>The object as XML text: an element named by its class, one child per simple property it writes (as Serialize).</summary>
        public string XMLExport()
        {
            return PlainSerializer.ToXml(this);
        }
        public virtual ushort Delka { get; set; }
        public long StartPosition { get; set; }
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
        /// <summary>Writes the object in the stand-in's plain format into the buffer at the position, and moves the position on.</summary>
        public void GetBytes(byte[] buffer, ref int pozice)
        {
            byte[] data = Serialize().ToArray();
            int n = Math.Min(data.Length, buffer.Length - pozice);
            Array.Copy(data, 0, buffer, pozice, Math.Max(0, n));
            pozice += Math.Max(0, n);
        }
        public static bool JeTridaZdedena(Type p1, string p2)
        {
            return Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(p1, p2);
        }
        public static void PrepisDoOdvozeneVeliciny(Telves.Comms.Core.DataFabric.PARAM.TreeStructure p1, Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure p2, bool p3)
        {
            Telves.Comms.Core.DataFabric.PARAM.PrepisDoOdvozeneVeliciny(p1, p2, p3);
        }
        /// <summary>Writes the text into the array in the encoding (cut to the array, the rest zeroed).</summary>
        public static void StringToArray(string text, byte[] pole, System.Text.Encoding kodovani = null)
        {
            Array.Clear(pole, 0, pole.Length);
            byte[] b = (kodovani ?? System.Text.Encoding.UTF8).GetBytes(text ?? string.Empty);
            Array.Copy(b, pole, Math.Min(b.Length, pole.Length));
        }
        /// <summary>The text held in the array in the encoding (up to the first zero byte).</summary>
        public static string GetString(byte[] pole, System.Text.Encoding kodovani)
        {
            if (pole == null) return string.Empty;
            int n = Array.IndexOf(pole, (byte)0);
            return (kodovani ?? System.Text.Encoding.UTF8).GetString(pole, 0, n < 0 ? pole.Length : n);
        }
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
        /// <summary>The simple properties of the object by name.</summary>
        public Dictionary<string, object> ToDictionary()
        {
            Dictionary<string, object> d = new Dictionary<string, object>();
            foreach (System.Reflection.PropertyInfo p in GetType().GetProperties())
            {
                if (p.GetIndexParameters().Length == 0 && (p.PropertyType.IsPrimitive || p.PropertyType.IsEnum || p.PropertyType == typeof(string))) d[p.Name] = p.GetValue(this);
            }
            return d;
        }
        public double VariantaPristroje { get; set; }
        public int PristupNaData { get; set; }
        public int SadaJazyku { get; set; }
        public int[] VlastnostiPristroje { get; set; }
        public Telves.Comms.Core.Enums.OEM_Version oem { get; set; }
        public static System.Resources.ResourceManager resourceManager => PARAM.resourceManager;
        public static PARAM.BITSTATUSU[,] BityStatusu => PARAM.BityStatusu;
        public static bool[,] ExistenceStavovehoBituPristroje => PARAM.ExistenceStavovehoBituPristroje;
        public static PARAM.VLASTNOSTITYPU DejVlastnostiTypu(Telves.Comms.Core.Enums.TYP typ) => PARAM.DejVlastnostiTypu(typ);
        public static PARAM.VLASTNOSTIZARIZENI DejVlastnostiZarizeni(Telves.Comms.Core.Enums.TYP typ) => PARAM.DejVlastnostiZarizeni(typ);
        public static Telves.Comms.Core.Enums.TYP PrevedNaZakladniTypZnacky(Telves.Comms.Core.Enums.TYP typ, bool vstupy, bool vystupy) => PARAM.PrevedNaZakladniTypZnacky(typ, vstupy, vystupy);
        public static int PoradiPristrojeExistenceBitu(EntityFabric konstParametry) => PARAM.PoradiPristrojeExistenceBitu(konstParametry);
        public DateTime TimeStamp { get; set; }
    }
}
