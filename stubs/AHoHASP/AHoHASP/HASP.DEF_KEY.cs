// Stand-in for the HASP licence dongle library (AHoHASP.HASP.DEF_KEY): the key set a signature is checked with.
namespace AHoHASP
{
    public partial class HASP
    {
        public enum DEF_KEY
        {
            Default
        }
    }
}
