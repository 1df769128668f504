// Stand-in for the device-communication library Telves.Comms: ContentDT, the content of a device data file (DT): named blocks, and the objects parsed from them (tree, constants, passwords, keys, SCADA). The stand-in keeps its own plain format: one "KIND:NAME<TAB>Base64" line per block.

using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Telves.Comms.Core.Drivers;

namespace Telves.Comms.Core.DataFabric
{
    public class ContentDT
    {
        private readonly Dictionary<string, byte[]> bloky = new Dictionary<string, byte[]>();

        public ContentDT()
        {
        }

        /// <summary>The content read from a stream; with parse set, the known blocks are parsed too.</summary>
        public ContentDT(MemoryStream stream, bool parse)
        {
            streamDtFile = stream;
            Read(stream);
            if (parse) ParseAll();
        }

        /// <summary>The content of a data file.</summary>
        public ContentDT(string file)
            : this(new MemoryStream(File.ReadAllBytes(file)), true)
        {
            fullNameDT = file;
            nameDT = Path.GetFileName(file);
            destinationDT = Path.GetDirectoryName(file);
        }

        public ElgasII.TYPE_NAME_DT typeNameDT { get; set; }
        public PARAM.SYSTEMDATAKONST constParam { get; set; }
        public string destinationDT { get; set; }
        public string fullNameDT { get; set; }
        public string iniFile { get; set; }
        public CryptKeysFabric keys { get; set; }
        public string nameDT { get; set; }
        public PasswordsFabric passwords { get; set; }
        public PasswordsFabric password { get; set; }
        public SCADA scada { get; set; }
        public MemoryStream streamDtFile { get; set; }
        public PARAM.TreeStructure treeStructure { get; set; }

        private static string Key(Enum group)
        {
            return group.GetType().Name + ":" + group;
        }

        private void Read(Stream stream)
        {
            if (stream == null) return;
            stream.Position = 0;
            string text = new StreamReader(stream, Encoding.UTF8).ReadToEnd();
            foreach (string line in text.Split('\n'))
            {
                int tab = line.IndexOf('\t');
                if (tab <= 0) continue;
                try { bloky[line.Substring(0, tab)] = Convert.FromBase64String(line.Substring(tab + 1).Trim()); }
                catch (FormatException) { }
            }
        }

        /// <summary>The content in the stand-in's format.</summary>
        public MemoryStream ToStream()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, byte[]> b in bloky) sb.Append(b.Key).Append('\t').Append(Convert.ToBase64String(b.Value)).Append('\n');
            return new MemoryStream(Encoding.UTF8.GetBytes(sb.ToString()));
        }

        private MemoryStream Get(string key)
        {
            return bloky.TryGetValue(key, out byte[] data) ? new MemoryStream(data) : new MemoryStream();
        }

        /// <summary>The block of the packet group (empty when the file has none).</summary>
        public MemoryStream Get(ElgasII.PacketGroup group) { return Get(Key(group)); }
        public MemoryStream Get(Telves.Comms.Core.Enums.DT_Type group) { return Get(Key(group)); }
        public MemoryStream Get(Telves.Comms.Core.Enums.ARCHIVETYPE archiv) { return Get(Key(archiv)); }

        public bool IsGroup(ElgasII.PacketGroup group) { return bloky.ContainsKey(Key(group)); }
        public bool IsArchiv(Telves.Comms.Core.Enums.ARCHIVETYPE archiv) { return bloky.ContainsKey(Key(archiv)); }

        private void ZapisBlok(string key, object data, int delka)
        {
            byte[] bytes = data as byte[] ?? (data as MemoryStream)?.ToArray() ?? (data is EntityFabric e ? e.Serialize().ToArray() : data is PARAM.TreeStructure t ? t.Serialize().ToArray() : new byte[0]);
            if (delka > 0 && delka < bytes.Length) Array.Resize(ref bytes, delka);
            bloky[key] = bytes;
        }

        /// <summary>Writes the block of the group (the whole data, or its first delka bytes when delka is positive).</summary>
        public void zapisBlok(ElgasII.PacketGroup group, object data, int delka) { ZapisBlok(Key(group), data, delka); }
        public void zapisBlok(Telves.Comms.Core.Enums.DT_Type group, object data, int delka) { ZapisBlok(Key(group), data, delka); }
        public void zapisBlok(Telves.Comms.Core.Enums.ARCHIVETYPE archiv, object data, int delka) { ZapisBlok(Key(archiv), data, delka); }

        public void zmazBlok(ElgasII.PacketGroup group) { bloky.Remove(Key(group)); }

        /// <summary>Parses the block of the group into the object it holds (tree, constants, passwords, keys, SCADA, ini file).</summary>
        public void Parse(ElgasII.PacketGroup group) { ParseBlok(Key(group), group.ToString()); }
        public void Parse(Telves.Comms.Core.Enums.DT_Type group) { ParseBlok(Key(group), group.ToString()); }

        private void ParseAll()
        {
            foreach (string key in new List<string>(bloky.Keys)) ParseBlok(key, key.Substring(key.IndexOf(':') + 1));
        }

        private void ParseBlok(string key, string name)
        {
            if (!bloky.TryGetValue(key, out byte[] data)) return;
            string n = name.ToUpperInvariant();
            if (n == "STROM" || n == "PARAMETRY" || n == "STRUCTURE_INFO" || n == "CONFIGURATION" || n == "KOMPLET")
            {
                treeStructure = PARAM.TreeStructure.Deserialize(new MemoryStream(data));
                if (constParam != null) treeStructure.ConstParam = constParam;
            }
            else if (n == "HW_SYS" || n == "GROUPSYSTEMDATA" || n == "MASTER")
            {
                constParam = new PARAM.SYSTEMDATAKONST();
                constParam.Deserialize(new MemoryStream(data));
                if (treeStructure != null) treeStructure.ConstParam = constParam;
            }
            else if (n.Contains("PASSWORD") || n == "HESLA")
            {
                passwords = new PasswordsFabric();
                PlainSerializer.Deserialize(passwords, new MemoryStream(data));
            }
            else if (n == "KLICE" || n == "TAMPERKEYS")
            {
                keys = new CryptKeysFabric();
                PlainSerializer.Deserialize(keys, new MemoryStream(data));
            }
            else if (n == "SCADA" || n == "GROUPSCADA")
            {
                scada = new SCADA();
            }
            else if (n == "INIFILE")
            {
                iniFile = Encoding.UTF8.GetString(data);
            }
        }

        public PARAM.ActualStructure CreateActualStructureFromContentDT(bool jenZobrazovane)
        {
            return PARAM.CreateActualStructureFromContentDT(this, jenZobrazovane);
        }

        private byte[] Md5()
        {
            List<string> keys = new List<string>(bloky.Keys);
            keys.Remove("MD5");
            keys.Sort(StringComparer.Ordinal);
            using (MD5 md5 = MD5.Create())
            using (MemoryStream ms = new MemoryStream())
            {
                foreach (string k in keys) { byte[] kb = Encoding.UTF8.GetBytes(k); ms.Write(kb, 0, kb.Length); ms.Write(bloky[k], 0, bloky[k].Length); }
                return md5.ComputeHash(ms.ToArray());
            }
        }

        /// <summary>Stores the checksum of the blocks.</summary>
        public void MD5_DtFile()
        {
            bloky["MD5"] = Md5();
        }

        /// <summary>Checks the stored checksum: OK when it matches.</summary>
        public Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION MD5Check()
        {
            return bloky.TryGetValue("MD5", out byte[] stored) && Convert.ToBase64String(stored) == Convert.ToBase64String(Md5())
                ? Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.OK
                : Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.UNKNOWN_COMMUNICATION_ERROR;
        }

        /// <summary>Writes the content to fullNameDT, with the checksum of its blocks.</summary>
        public void Save()
        {
            if (treeStructure != null) bloky["STROM"] = treeStructure.Serialize().ToArray();
            if (constParam != null) bloky["HW_SYS"] = constParam.Serialize().ToArray();
            MD5_DtFile();
            streamDtFile = ToStream();
            File.WriteAllBytes(fullNameDT, streamDtFile.ToArray());
        }

        /// <summary>Writes the content under the name (with the extension when it has none) in destinationDT.</summary>
        public void SaveToFile(string name, string extension)
        {
            string file = string.IsNullOrEmpty(extension) || name.EndsWith(extension, StringComparison.OrdinalIgnoreCase) ? name : name + extension;
            fullNameDT = Path.Combine(destinationDT ?? string.Empty, file.TrimStart('\\', '/'));
            nameDT = Path.GetFileName(fullNameDT);
            Save();
        }

        public ContentDT Clone()
        {
            return (ContentDT)MemberwiseClone();
        }
    }
}
