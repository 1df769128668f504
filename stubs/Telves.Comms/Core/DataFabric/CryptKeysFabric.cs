// Stand-in for the device-communication library Telves.Comms: CryptKeysFabric, a data holder of the device data files.

namespace Telves.Comms.Core.DataFabric
{
    public class CryptKeysFabric
    {
        private readonly System.Collections.Generic.List<string> klice = new System.Collections.Generic.List<string>();

        public CryptKeysFabric()
        {
        }

        /// <summary>The keys in slot order, each held as hex text.</summary>
        public CryptKeysFabric(byte[][] keys)
        {
            if (keys != null) foreach (byte[] k in keys) klice.Add(k == null ? null : System.Convert.ToHexString(k));
            Length = klice.Count;
        }

        /// <summary>The key of a slot as hex text; setting a slot past the end adds empty slots before it.</summary>
        public string this[int index]
        {
            get { return klice[index]; }
            set
            {
                while (klice.Count <= index) klice.Add(null);
                klice[index] = value;
                Length = klice.Count;
            }
        }

        public string CryptKeysMain { get; set; }
        public bool IsOK_CRC { get; set; }
        public int Length { get; set; }
        /// <summary>The keys in slot order as bytes.</summary>
        public byte[][] CryptKeys
        {
            get
            {
                byte[][] k = new byte[klice.Count][];
                for (int i = 0; i < k.Length; i++) k[i] = klice[i] == null ? new byte[0] : System.Convert.FromHexString(klice[i]);
                return k;
            }
        }
        public bool isOK_CRC { get { return IsOK_CRC; } set { IsOK_CRC = value; } }
        /// <summary>The main key as bytes (CryptKeysMain holds it as hex text).</summary>
        public byte[] CryptKeysMainRaw
        {
            get { return CryptKeysMain == null ? null : System.Convert.FromHexString(CryptKeysMain); }
            set { CryptKeysMain = value == null ? null : System.Convert.ToHexString(value); }
        }
        /// <summary>The main key followed by the keys of the slots.</summary>
        public byte[][] SerializeArray()
        {
            System.Collections.Generic.List<byte[]> k = new System.Collections.Generic.List<byte[]> { CryptKeysMainRaw };
            k.AddRange(CryptKeys);
            return k.ToArray();
        }
    }
}
