// Stand-in for a hidden-string accessor (global namespace): each call returns a stable token made from the key alone; nothing is decoded.
public static partial class StringLookup
{
    public static string Get(int n)
    {
        return "S" + n.ToString().Replace('-', '_');
    }

    public static string GetString(int n)
    {
        return "S" + n.ToString().Replace('-', '_');
    }

    public static string Lookup(int n)
    {
        return "S" + n.ToString().Replace('-', '_');
    }

    public static string dje_zR4969SHZ_ejd(int n)
    {
        return "S" + n.ToString().Replace('-', '_');
    }

    public static string ws(int n)
    {
        return "S" + n.ToString().Replace('-', '_');
    }
}
