// Stand-in for the device-communication library Telves.Comms: TabulkyKompresibility, the compressibility tables held in the device (calculation settings, two computed tables, passwords and keys). The device reports where each table lives; each table, read from there, is read into this object in the stand-in's own plain format (little-endian numbers; the password and key tables end with a one-byte sum of their bytes).

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Telves.Comms.Core.DataFabric
{
    public partial class TabulkyKompresibility
    {
        public TabulkyKompresibility()
        {
            foreach (eTABULKY t in Enum.GetValues(typeof(eTABULKY)))
            {
                AdresyTabulek[t] = 0;
                DelkyTabulek[t] = 0;
            }
        }

        /// <summary>Address of each table in the device; 0 when the device does not hold the table.</summary>
        public Dictionary<eTABULKY, uint> AdresyTabulek { get; } = new Dictionary<eTABULKY, uint>();
        /// <summary>Length in bytes of each table.</summary>
        internal Dictionary<eTABULKY, ushort> DelkyTabulek { get; } = new Dictionary<eTABULKY, ushort>();

        public TabulkaParametru ParamTab { get; set; } = new TabulkaParametru();
        public KompresibilitaVypocet Table1 { get; set; } = new KompresibilitaVypocet();
        public KompresibilitaVypocet Table2 { get; set; } = new KompresibilitaVypocet();
        /// <summary>The read and write passwords of the old configuration (TAB3).</summary>
        public PasswordsFabric ehesloOldConfig { get; set; } = new PasswordsFabric();
        public PasswordsFabric ehesloConfig { get; set; } = new PasswordsFabric();
        public CryptKeysFabric ekeyCrypt { get; set; } = new CryptKeysFabric();

        /// <summary>The read request of a table: its address (4 bytes) and length (2 bytes), little-endian.</summary>
        public byte[] GetAddressAndLength(eTABULKY tabulka)
        {
            byte[] pozadavek = new byte[6];
            BitConverter.GetBytes(AdresyTabulek[tabulka]).CopyTo(pozadavek, 0);
            BitConverter.GetBytes(DelkyTabulek[tabulka]).CopyTo(pozadavek, 4);
            return pozadavek;
        }

        /// <summary>Reads a table as the device sent it into this object.</summary>
        public void DeserializeTab(eTABULKY tabulka, Stream data)
        {
            BinaryReader r = new BinaryReader(data, Encoding.UTF8);
            switch (tabulka)
            {
                case eTABULKY.TAB0:
                    ParamTab.HotovaTabulka = r.ReadByte();
                    ParamTab.Hotove.norma = (Telves.Comms.Core.Enums.PREPOCETPODLENORMY)r.ReadByte();
                    float[] hodnoty = ParamTab.Hotove.Hodnoty();
                    for (int i = 0; i < hodnoty.Length; i++) hodnoty[i] = r.ReadSingle();
                    ParamTab.Hotove.NastavHodnoty(hodnoty);
                    break;
                case eTABULKY.TAB1:
                    Table1 = CtiTabulku(r);
                    break;
                case eTABULKY.TAB2:
                    Table2 = CtiTabulku(r);
                    break;
                case eTABULKY.TAB3:
                    ehesloOldConfig = new PasswordsFabric();
                    ehesloOldConfig.Password_read = new Password_ID(r.ReadString(), 1);
                    ehesloOldConfig.Password_write = new Password_ID(r.ReadString(), 2);
                    break;
                case eTABULKY.TAB4:
                {
                    BinaryReader t = SoucetSedi(data, out bool ok);
                    string[] hesla = new string[t.ReadByte()];
                    for (int i = 0; i < hesla.Length; i++) hesla[i] = t.ReadString();
                    ehesloConfig = new PasswordsFabric(hesla) { IsOK_CRC = ok };
                    break;
                }
                case eTABULKY.TAB5:
                {
                    BinaryReader t = SoucetSedi(data, out bool ok);
                    byte[][] klice = new byte[t.ReadByte()][];
                    for (int i = 0; i < klice.Length; i++) klice[i] = t.ReadBytes(t.ReadByte());
                    ekeyCrypt = new CryptKeysFabric(klice) { IsOK_CRC = ok };
                    break;
                }
            }
        }

        /// <summary>A table: row and column counts (a byte each), then the values row by row.</summary>
        private static KompresibilitaVypocet CtiTabulku(BinaryReader r)
        {
            KompresibilitaVypocet v = new KompresibilitaVypocet();
            int radky = r.ReadByte(), sloupce = r.ReadByte();
            v.kompTable = new float[radky][];
            for (int i = 0; i < radky; i++)
            {
                v.kompTable[i] = new float[sloupce];
                for (int j = 0; j < sloupce; j++) v.kompTable[i][j] = r.ReadSingle();
            }
            return v;
        }

        /// <summary>The rest of the table without its last byte; ok when that byte is the sum of the others.</summary>
        private static BinaryReader SoucetSedi(Stream data, out bool ok)
        {
            MemoryStream m = new MemoryStream();
            data.CopyTo(m);
            byte[] b = m.ToArray();
            int soucet = 0;
            for (int i = 0; i < b.Length - 1; i++) soucet += b[i];
            ok = b.Length > 0 && (byte)soucet == b[b.Length - 1];
            return new BinaryReader(new MemoryStream(b, 0, Math.Max(b.Length - 1, 0)), Encoding.UTF8);
        }
    }
}
