// Stand-in for the HASP licence dongle library (AHoHASP.HASP.HASP_Info.VARIANT_SW): the software variants the callers name.
namespace AHoHASP
{
    public partial class HASP
    {
        public partial class HASP_Info
        {
            public enum VARIANT_SW
            {
                Undefined = -1,
                VARIANT_USER = 0,
                VARIANT_ADMIN = 1,
                VARIANT_HYPER = 2,
                VARIANT_ZAK = 3,
                VARIANT_WSP,
                VARIANT_PROMO,
                NONE,
                LOW,
                MEDIUM,
                HIGH,
                FLM_SW_v1,
                FLM_SW_v2,
                FLM_SW_v3,
                FLM_SW_v4,
                OEM_PAKISTAN,
                SYSTEM,
                Service_CS_in_SC,
                CLORA,
                CONN_NOTE,
                EB,
                Necislovano,
                Nezjisteno,
                UNKNOWN,
                UNLIMITED,
                THERMALPRINTING,
                _100 = 100,
            }
        }
    }
}
