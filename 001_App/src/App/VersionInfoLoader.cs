// The release record the about box shows (AboutWindow), which exists nowhere in the tree: written
// from its one caller. The record is read with XmlSerializer (the about box's file names the
// System.Xml.Serialization namespace); a missing or unreadable file leaves the record as it was,
// so the about box shows nothing.
using System;
using System.IO;
using System.Xml.Serialization;

namespace App
{
    public sealed class VersionInfoLoader
    {
        private readonly string path;

        public struct VersionInfo
        {
            public string Title;
            public string Revision;
            public string Version;
            public string Date;
            public string Changes;
        }

        public VersionInfoLoader(string path)
        {
            this.path = path;
        }

        public void Load(ref VersionInfo info)
        {
            try
            {
                using (FileStream stream = File.OpenRead(path))
                    info = (VersionInfo)new XmlSerializer(typeof(VersionInfo)).Deserialize(stream);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
