// Stand-in for the device-communication library Telves.Comms: PARAM.SETPOINTDATA, a quantity object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class SETPOINTDATA : VELICINADATA
        {
            public double Hodnota { get; set; }
            public uint AdresaDatVeliciny2 { get; set; }
            public int Kriterium { get; set; }
            /// <summary>Whether the setpoint watches a flow (only then can it be the Qmax/Qmin status bit).</summary>
            public bool MuzeBytStatusBitQmaxQmin()
            {
                return AdresaDatVeliciny != null && AdresaDatVeliciny.TypCisloObjekt is PRUTOKDATA;
            }
        }
    }
}
