// Stand-in for a hidden-string accessor (global namespace: App.Resources and CommonCore): each call returns a stable token made from the key alone; nothing is decoded.
public static partial class ResourceLookup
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

    public static string Decode(int n)
    {
        return "S" + n.ToString().Replace('-', '_');
    }

    public static string jl(int n)
    {
        return "S" + n.ToString().Replace('-', '_');
    }

    public static string ao(int n)
    {
        return "S" + n.ToString().Replace('-', '_');
    }

    public static string pvdx(string n)
    {
        return "S" + n.ToString().Replace('-', '_');
    }
}
