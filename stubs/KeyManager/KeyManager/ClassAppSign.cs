// Stand-in for the KeyManager key store (KeyManager.ClassAppSign): the maker's signing key is not present, so no signature verifies.
namespace KeyManager
{
    public class ClassAppSign
    {
        public bool RSAHashVerify(byte[] data, byte[] signature)
        {
            return false;
        }

        public bool RSAHashVerify(byte[] data, byte[] signature, AHoHASP.HASP.DEF_KEY key)
        {
            return false;
        }
    }
}
