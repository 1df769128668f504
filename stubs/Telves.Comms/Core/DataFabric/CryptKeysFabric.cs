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
    }
}
