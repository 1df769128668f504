// Stand-in for the HASP licence dongle library (AHoHASP.HASP): no dongle is read; HaspInfo always reports that no key is present.
namespace AHoHASP
{
    public partial class HASP
    {
        /// <summary>State of the licence key; the stand-in never finds a key, so every flag stays off.</summary>
        public static HASP_Info HaspInfo = new HASP_Info();
    }
}
