// Stand-in for the device-communication library Telves.Comms: PARAM.HASPINFO, the licence key information reached through PARAM.HaspInfo; no key is ever present.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class HASPINFO
        {
            public bool Je_OBCHODNI { get; set; }
            public bool Je_VYVOJ_CELY { get; set; }
            public bool Je_VYVOJ_SW { get; set; }
            public bool MajitelKlice { get; set; }
            public uint PoradoveCisloKlice { get; set; }
            public int RoleKlic { get; set; }
            /// <summary>No key is present, so there is no key to set.</summary>
            public void SetLowerKey(object varianta)
            {
            }
            public bool jeJochecKlic { get; set; }
            public bool jeMetrologickyKlic { get; set; }
            public bool jePartnerKlic { get; set; }
            public bool jeQualariaKlic { get; set; }
            public bool jeTovarniKlic { get; set; }
            public uint IDKlice { get; set; }
            public int VariantaSW { get; set; }
        }
    }
}
