// Stand-in for the device-communication library Telves.Comms: PARAM.SETPOINTDATA, a quantity object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class SETPOINTDATA : VELICINADATA
        {
            public float Hodnota { get; set; }
            public ADRESATYPCISLO AdresaDatVeliciny2 { get; set; } = new ADRESATYPCISLO();
            public int Kriterium { get; set; }
            /// <summary>Whether the setpoint watches a flow (only then can it be the Qmax/Qmin status bit).</summary>
            public bool MuzeBytStatusBitQmaxQmin()
            {
                return AdresaDatVeliciny != null && AdresaDatVeliciny.TypCisloObjekt is PRUTOKDATA;
            }
        }
    }
}
