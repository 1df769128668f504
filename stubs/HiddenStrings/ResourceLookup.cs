// Stand-in for a hidden-string accessor (global namespace: App.Resources and CommonCore): each call returns a stable token made from the key alone; a key that the code hands to a file dialog's Filter gives the token, '|' and "*.*", so the dialog takes it; nothing is decoded.
public static partial class ResourceLookup
{
    public static string Get(int n)
    {
        return Token(n);
    }

    public static string GetString(int n)
    {
        return Token(n);
    }

    public static string Lookup(int n)
    {
        return Token(n);
    }

    public static string Decode(int n)
    {
        return Token(n);
    }

    public static string jl(int n)
    {
        return Token(n);
    }

    public static string ao(int n)
    {
        return Token(n);
    }

    public static string pvdx(string n)
    {
        return "S" + n.ToString().Replace('-', '_');
    }

    // The keys that ResourcesApp's file dialogs take as their Filter.
    private static readonly int[] filterKeys = { 1752727650, 1752794509, 1752794573, 1752803179, 1752803678, 1752810144, 1752818191, 1752819193, 1752819407, 1752819483, 1752819715 };

    private static string Token(int n)
    {
        string token = "S" + n.ToString().Replace('-', '_');
        return System.Array.IndexOf(filterKeys, n) < 0 ? token : token + "|*.*";
    }
}
