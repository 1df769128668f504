// Stand-in for the HASP licence dongle library (AHoHASP.ClassCryptKeys): opening the dongle finds no key, so HASP.HaspInfo
// reports none; streams are encrypted with AES under a key made from the password the caller gives.
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace AHoHASP
{
    public class ClassCryptKeys
    {
        public ClassCryptKeys()
        {
            HASP.HaspInfo = new HASP.HASP_Info();
        }

        /// <summary>Reads the crypt key held in the dongle; no dongle is present, so nothing is decoded.</summary>
        public void DekodujHWKlic(HASP.HASP_Info.TYP_KLICE typ)
        {
        }

        private static Aes VytvorAes(string heslo)
        {
            Aes aes = Aes.Create();
            aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(heslo ?? string.Empty));
            return aes;
        }

        /// <summary>Encrypts the whole stream; the result starts with the IV.</summary>
        public MemoryStream KryptujStream(Stream vstup, string heslo)
        {
            using (Aes aes = VytvorAes(heslo))
            {
                MemoryStream vystup = new MemoryStream();
                vystup.Write(aes.IV, 0, aes.IV.Length);
                vstup.Position = 0;
                using (CryptoStream cs = new CryptoStream(vystup, aes.CreateEncryptor(), CryptoStreamMode.Write, true))
                    vstup.CopyTo(cs);
                vystup.Position = 0;
                return vystup;
            }
        }

        /// <summary>Decrypts a stream written by KryptujStream; a wrong password throws CryptographicException.</summary>
        public MemoryStream DekryptujStream(MemoryStream vstup, string heslo)
        {
            using (Aes aes = VytvorAes(heslo))
            {
                byte[] iv = new byte[16];
                vstup.Position = 0;
                vstup.ReadExactly(iv, 0, iv.Length);
                aes.IV = iv;
                MemoryStream vystup = new MemoryStream();
                using (CryptoStream cs = new CryptoStream(vstup, aes.CreateDecryptor(), CryptoStreamMode.Read, true))
                    cs.CopyTo(vystup);
                vystup.Position = 0;
                return vystup;
            }
        }

        /// <summary>Decrypts a key file: one key a line, written in hex; null when the password or the file does not decrypt to keys, as its callers test.</summary>
        public byte[][] DekryptujStreamKlicu(MemoryStream vstup, string heslo)
        {
            List<byte[]> klice = new List<byte[]>();
            try
            {
                using (StreamReader reader = new StreamReader(DekryptujStream(vstup, heslo)))
                {
                    string radek;
                    while ((radek = reader.ReadLine()) != null)
                    {
                        radek = radek.Trim();
                        if (radek.Length > 0)
                            klice.Add(System.Convert.FromHexString(radek));
                    }
                }
            }
            catch (System.Exception e) when (e is CryptographicException || e is EndOfStreamException || e is System.FormatException)
            {
                return null;
            }
            return klice.ToArray();
        }
    }
}
