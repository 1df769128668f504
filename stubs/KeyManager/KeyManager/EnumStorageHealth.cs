// Stand-in for the KeyManager key store (KeyManager.EnumStorageHealth): the state of the key storage.
namespace KeyManager
{
    public enum EnumStorageHealth
    {
        OK,
        Ok = OK,
        New,
        NoVolume,
        CannotOpen,
        CannotDec,
        HASError,
        NOPassword,
        EncPassword,
        NeedPassword,
        NeedUtilization,
    }
}
