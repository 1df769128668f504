// Stand-in for the KeyManager key store (KeyManager.ClassKeyManager): keeps in memory the keys and passwords it is given,
// starts empty and makes no keys; the maker's PGP keys are not present. Export and Import write and read a plain text file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace KeyManager
{
    public static class ClassKeyManager
    {
        private class Zaznam
        {
            public byte[][] Klice;
            public string[] Hesla;
            public DateTime Platnost;
        }

        private static readonly Dictionary<(EnumKey, ulong), Zaznam> uloziste = new Dictionary<(EnumKey, ulong), Zaznam>();
        private static readonly Dictionary<string, string> cestyUloziste = new Dictionary<string, string>();
        private static readonly Dictionary<string, string> initStringy = new Dictionary<string, string>();
        private static string aktivniUloziste;
        private static string safer;
        private static string pgpHeslo = string.Empty;

        public static AHoHASP.ClassCryptKeys CryptKeys = new AHoHASP.ClassCryptKeys();

        public static void SetStorage(string nazev)
        {
            SetStorage(nazev, string.Empty);
        }

        public static void SetStorage(string nazev, string cesta)
        {
            aktivniUloziste = nazev;
            cestyUloziste[nazev] = cesta;
        }

        public static void SetSafer(string cesta)
        {
            safer = cesta;
        }

        public static EnumStorageHealth GetHealthStorage()
        {
            return aktivniUloziste == null ? EnumStorageHealth.NoVolume : EnumStorageHealth.Ok;
        }

        public static AHoHASP.HASP.HASP_Info ConnectHASP()
        {
            return AHoHASP.HASP.HaspInfo;
        }

        public static string GetInitString(string nazev)
        {
            string hodnota;
            return initStringy.TryGetValue(nazev, out hodnota) ? hodnota : string.Empty;
        }

        public static void Load(EnumKey typ, ulong serial, ref byte[][] klice, ref string[] hesla)
        {
            DateTime platnost = default(DateTime);
            Load(typ, serial, ref klice, ref hesla, ref platnost);
        }

        /// <summary>Returns copies of what is stored for the serial; both arrays stay null when nothing is stored.</summary>
        public static void Load(EnumKey typ, ulong serial, ref byte[][] klice, ref string[] hesla, ref DateTime platnost)
        {
            Zaznam z;
            if (!uloziste.TryGetValue((typ, serial), out z))
                return;
            klice = z.Klice == null ? null : z.Klice.Select(k => k == null ? null : (byte[])k.Clone()).ToArray();
            hesla = z.Hesla == null ? null : (string[])z.Hesla.Clone();
            platnost = z.Platnost;
        }

        public static void Save(EnumKey typ, ulong serialDesky, ulong serialPristroje, byte[][] klice, string[] hesla)
        {
            Save(typ, serialDesky, serialPristroje, ref klice, ref hesla, null);
        }

        public static void Save(EnumKey type, ulong VyrobniCisloDesky, ulong VyrobniCisloPristroje, ref byte[][] keys, ref string[] hesla)
        {
            Save(type, VyrobniCisloDesky, VyrobniCisloPristroje, ref keys, ref hesla, null);
        }

        /// <summary>Stores the keys under both the board and the device serial.</summary>
        public static void Save(EnumKey typ, ulong serialDesky, ulong serialPristroje, ref byte[][] klice, ref string[] hesla, DateTime? platnost)
        {
            foreach (ulong serial in new[] { serialDesky, serialPristroje })
            {
                uloziste[(typ, serial)] = new Zaznam
                {
                    Klice = klice == null ? null : klice.Select(k => k == null ? null : (byte[])k.Clone()).ToArray(),
                    Hesla = hesla == null ? null : (string[])hesla.Clone(),
                    Platnost = platnost ?? DateTime.MaxValue
                };
            }
        }

        public static List<ulong> ListAllDeviceAvailable(ulong od, ulong po)
        {
            return uloziste.Keys.Select(k => k.Item2).Where(s => s >= od && s <= po).Distinct().OrderBy(s => s).ToList();
        }

        public static string DeviceInfo(EnumKey typ, ulong serial)
        {
            Zaznam z;
            if (!uloziste.TryGetValue((typ, serial), out z))
                return string.Empty;
            return string.Join(",", serial.ToString(CultureInfo.InvariantCulture), typ.ToString(),
                z.Platnost.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
        }

        public static string[] GetListEnumKey(ulong serial)
        {
            return uloziste.Keys.Where(k => k.Item2 == serial).Select(k => k.Item1.ToString()).ToArray();
        }

        public static EnumKey GetEnumKey(string nazev)
        {
            return (EnumKey)Enum.Parse(typeof(EnumKey), nazev);
        }

        public static List<ulong> Export(EnumKey typ, ulong od, ulong po, string soubor, DateTime? platnost)
        {
            return Export(typ, ListAllDeviceAvailable(od, po), soubor, platnost);
        }

        public static List<ulong> Export(EnumKey typ, List<ulong> serialy, string soubor)
        {
            return Export(typ, serialy, soubor, null);
        }

        /// <summary>Writes one line per stored serial of the list: kind;serial;expiry;hex keys;passwords. Returns the serials written.</summary>
        public static List<ulong> Export(EnumKey typ, List<ulong> serialy, string soubor, DateTime? platnost)
        {
            List<ulong> zapsane = new List<ulong>();
            using (StreamWriter writer = new StreamWriter(soubor))
            {
                foreach (var polozka in uloziste.Where(p => (typ == EnumKey.All || p.Key.Item1 == typ) && serialy.Contains(p.Key.Item2)))
                {
                    Zaznam z = polozka.Value;
                    DateTime konec = platnost ?? z.Platnost;
                    writer.WriteLine(string.Join(";", polozka.Key.Item1, polozka.Key.Item2.ToString(CultureInfo.InvariantCulture),
                        konec.ToString("o", CultureInfo.InvariantCulture),
                        z.Klice == null ? string.Empty : string.Join(",", z.Klice.Select(k => k == null ? string.Empty : Convert.ToHexString(k))),
                        z.Hesla == null ? string.Empty : string.Join(",", z.Hesla.Select(h => Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(h ?? string.Empty))))));
                    zapsane.Add(polozka.Key.Item2);
                }
            }
            return zapsane;
        }

        /// <summary>Reads a file written by Export and stores the lines of the kind and serial range; returns how many were stored.</summary>
        public static int Import(EnumKey typ, ulong od, ulong po, EnumImport zpusob, string nazevUloziste, string soubor, string nazev, string heslo, object parametr1, object parametr2)
        {
            int pocet = 0;
            foreach (string radek in File.ReadAllLines(soubor))
            {
                string[] casti = radek.Split(';');
                if (casti.Length < 5)
                    continue;
                EnumKey typRadku;
                ulong serial;
                if (!Enum.TryParse(casti[0], out typRadku) || !ulong.TryParse(casti[1], out serial))
                    continue;
                if ((typ != EnumKey.All && typRadku != typ) || serial < od || serial > po)
                    continue;
                if (zpusob == EnumImport.OnlyPublic && uloziste.ContainsKey((typRadku, serial)))
                    continue;
                uloziste[(typRadku, serial)] = new Zaznam
                {
                    Platnost = DateTime.Parse(casti[2], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind),
                    Klice = casti[3].Length == 0 ? null : casti[3].Split(',').Select(k => k.Length == 0 ? null : Convert.FromHexString(k)).ToArray(),
                    Hesla = casti[4].Length == 0 ? null : casti[4].Split(',').Select(h => System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(h))).ToArray()
                };
                pocet++;
            }
            return pocet;
        }

        /// <summary>The maker's PGP key is not present, so it cannot be selected.</summary>
        public static bool PGPSetElgasKey()
        {
            return false;
        }

        /// <summary>The maker's PGP key is not present, so it cannot be selected.</summary>
        public static bool PGPSetPelmelioKey()
        {
            return false;
        }

        public static void PGPSetPassword(string heslo)
        {
            pgpHeslo = heslo;
        }

        /// <summary>No keys are made: no certificate is generated and no file name is returned.</summary>
        public static string PGPGenerateCert(string nazev, string heslo, string cesta)
        {
            return string.Empty;
        }

        /// <summary>No certificate is ever generated, so the list is empty.</summary>
        public static string[] PGPListOfCert()
        {
            return new string[0];
        }

        public static void PGPDeleteCert(string nazev)
        {
        }

        /// <summary>Writes nothing: the store holds no certificate to extract.</summary>
        public static void PGPExtractToFile(string soubor)
        {
        }

        public static void PGPSetExportPublic(string soubor)
        {
        }
    }
}
