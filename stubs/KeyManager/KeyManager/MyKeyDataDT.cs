// Stand-in for the KeyManager key store (KeyManager.MyKeyDataDT): product data read from the key file.
namespace KeyManager
{
    public class MyKeyDataDT
    {
        public string keyProductName;
        public string keyProductVersion;
        public string keyCompanyName;
        public string keyCopyRight;
        public string keyLicence;
    }
}
