// Stand-in for the KeyManager key store (KeyManager.EnumImport): how imported keys join the stored ones.
namespace KeyManager
{
    public enum EnumImport
    {
        Replace,
        OnlyPublic,
    }
}
