// Stand-in for the HASP licence dongle library (AHoHASP.ClassCryptKeys): opening the dongle finds no key, so HASP.HaspInfo reports none.
namespace AHoHASP
{
    public class ClassCryptKeys
    {
        public ClassCryptKeys()
        {
            HASP.HaspInfo = new HASP.HASP_Info();
        }
    }
}
