// Stand-in for the HASP licence dongle library (AHoHASP.HASP.HASP_Info): the state of a key that is not present.
namespace AHoHASP
{
    public partial class HASP
    {
        public partial class HASP_Info
        {
            public bool KlicPritomen { get { return false; } }
            public int KlicOK { get { return 0; } }
            public bool jeTovarniKlic { get { return false; } }
            public bool jeJochecKlic { get { return false; } }
            public bool jePartnerKlic { get { return false; } }
            public bool jeMetrologickyKlic { get { return false; } }
            public bool jeQualariaKlic { get { return false; } }
            public bool Je_VYVOJ_CELY { get { return false; } }
            public bool Je_VYVOJ_SW { get { return false; } }
            public bool Je_OBCHODNI { get { return false; } }
            public bool Je_TESTOVACI { get { return false; } }
            public bool Je_USA_spoluprace { get { return false; } }
            public int RoleKlic { get { return 0; } }
            public uint PoradoveCisloKlice { get { return 0; } }
            public uint IDKlice { get { return 0; } }
            public string MajitelKlice { get { return string.Empty; } }

            private VARIANT_SW variantaSW = VARIANT_SW.Undefined;
            public VARIANT_SW VariantaSW { get { return variantaSW; } }

            /// <summary>Lowers the software variant of the key; it never raises it.</summary>
            public void SetLowerKey(VARIANT_SW varianta)
            {
                if (varianta < variantaSW)
                    variantaSW = varianta;
            }
        }
    }
}
