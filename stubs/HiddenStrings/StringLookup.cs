// Stand-in for a hidden-string accessor (global namespace): each call returns a stable token made from the key alone; a key that the code hands to a file dialog's Filter gives the token, '|' and "*.*", so the dialog takes it; nothing is decoded.
public static partial class StringLookup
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

    public static string dje_zR4969SHZ_ejd(int n)
    {
        return Token(n);
    }

    public static string ws(int n)
    {
        return Token(n);
    }

    // The keys that GridApplication's and ParamEditorApp's file dialogs take as their Filter.
    private static readonly int[] filterKeys = { -787217166, -787209345, -787191646, -787191582, -787172927, -434698384, -434677593, -434642246 };

    private static string Token(int n)
    {
        string token = "S" + n.ToString().Replace('-', '_');
        return System.Array.IndexOf(filterKeys, n) < 0 ? token : token + "|*.*";
    }
}
