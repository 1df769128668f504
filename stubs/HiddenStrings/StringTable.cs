// Stand-in for a hidden-string accessor (global namespace: ConfigTables and the ParameterEditor windows): each call returns a stable token made from the key alone; nothing is decoded.
public static partial class StringTable
{
    public static string Get(int n)
    {
        return "S" + n.ToString().Replace('-', '_');
    }

    public static string jl(int n)
    {
        return "S" + n.ToString().Replace('-', '_');
    }

    public static string mv(int n)
    {
        return "S" + n.ToString().Replace('-', '_');
    }
}
