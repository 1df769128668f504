// Stand-in for the HASP licence dongle library (AHoHASP.HASP.HaspRoleType): role numbers a key can carry; no key is present,
// so HaspInfo.RoleKlic (0) never equals one of them.
namespace AHoHASP
{
    public partial class HASP
    {
        public static class HaspRoleType
        {
            public const int Programovani = 1;
            public const int Nastenka = 2;
            public const int Telemetrie = 3;
        }
    }
}
