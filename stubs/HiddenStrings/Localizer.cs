// Stand-in for a hidden-string accessor (global namespace: DeviceConfig and App.DeviceEditor): each call returns a stable token made from the key alone; nothing is decoded.
public static partial class Localizer
{
    public static string DejTextKod(int n)
    {
        return "S" + n.ToString().Replace('-', '_');
    }

    public static string Get(int n)
    {
        return "S" + n.ToString().Replace('-', '_');
    }

    public static string GetString(int n)
    {
        return "S" + n.ToString().Replace('-', '_');
    }

    public static string GetText(int n)
    {
        return "S" + n.ToString().Replace('-', '_');
    }

    public static string Lookup(int n)
    {
        return "S" + n.ToString().Replace('-', '_');
    }

    public static string lt(int n)
    {
        return "S" + n.ToString().Replace('-', '_');
    }

    public static string lv(int n)
    {
        return "S" + n.ToString().Replace('-', '_');
    }
}
