// Stand-in for the KeyManager key store (KeyManager.MyKeyManagerS): reads the product data of an XML key file.
using System.IO;
using System.Xml.Linq;

namespace KeyManager
{
    public class MyKeyManagerS
    {
        private readonly string soubor;

        public MyKeyManagerS(string soubor)
        {
            this.soubor = soubor;
        }

        /// <summary>Fills the fields whose elements the file holds; a missing file leaves them null.</summary>
        public void ReadXmlWithoutSecurityCheck(ref MyKeyDataDT data)
        {
            if (string.IsNullOrEmpty(soubor) || !File.Exists(soubor))
                return;
            XElement root = XDocument.Load(soubor).Root;
            data.keyProductName = (string)root.Element("keyProductName");
            data.keyProductVersion = (string)root.Element("keyProductVersion");
            data.keyCompanyName = (string)root.Element("keyCompanyName");
            data.keyCopyRight = (string)root.Element("keyCopyRight");
            data.keyLicence = (string)root.Element("keyLicence");
        }
    }
}
