// Stand-in for the HASP licence dongle library (AHoHASP.HASP.HASP_BY_ID): role numbers of keys by owner; no key is present,
// so HaspInfo.RoleKlic (0) never equals one of them.
namespace AHoHASP
{
    public partial class HASP
    {
        public static class HASP_BY_ID
        {
            public const int ELGAS_II_OPERATOR = 4;
        }
    }
}
