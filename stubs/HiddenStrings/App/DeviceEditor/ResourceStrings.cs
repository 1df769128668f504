// Stand-in for a hidden-string accessor (namespace App.DeviceEditor): each property returns a stable token made from its own hidden name; nothing is decoded.
namespace App.DeviceEditor
{
    public static partial class ResourceStrings
    {
        public static string dje_qQJ958L2Y7YVV2KPUSD7D4FDFSZ_ejd
        {
            get { return nameof(dje_qQJ958L2Y7YVV2KPUSD7D4FDFSZ_ejd); }
        }

        public static string dje_q234NJW69346EW4DS7T9LX5KXEA_ejd
        {
            get { return nameof(dje_q234NJW69346EW4DS7T9LX5KXEA_ejd); }
        }
    }
}
