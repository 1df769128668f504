// Stand-in for the device-communication library Telves.Comms: PARAM.HASPINFO, the licence key information reached through PARAM.HaspInfo; no key is ever present, so every flag is false and every number 0.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class HASPINFO
        {
            public bool Je_OBCHODNI => false;
            public bool Je_VYVOJ_CELY => false;
            public bool Je_VYVOJ_SW => false;
            public bool MajitelKlice => false;
            public uint PoradoveCisloKlice => 0;
            public int RoleKlic => 0;
            /// <summary>No key is present, so there is no key to set.</summary>
            public void SetLowerKey(object varianta)
            {
            }
            public bool jeJochecKlic => false;
            public bool jeMetrologickyKlic => false;
            public bool jePartnerKlic => false;
            public bool jeQualariaKlic => false;
            public bool jeTovarniKlic => false;
            public uint IDKlice => 0;
            public int VariantaSW => 0;
        }
    }
}
