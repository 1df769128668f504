// Stand-in for the HASP licence dongle library (AHoHASP.HASP.HASP_Info.TYP_KLICE): which key a crypt key is decoded from.
namespace AHoHASP
{
    public partial class HASP
    {
        public partial class HASP_Info
        {
            public enum TYP_KLICE
            {
                Default,
                HW
            }
        }
    }
}
