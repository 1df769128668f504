// Stand-in for the device-communication library Telves.Comms: KompresibilitaJednobodova, a one-point compressibility calculation sent to the device and answered by it.

namespace Telves.Comms.Core.DataFabric
{
    public class KompresibilitaJednobodova
    {
        /// <summary>The settings of the calculation; PresMin and TempMin give the point.</summary>
        public KompresibilitaParametry kompresibilita { get; set; } = new KompresibilitaParametry();
        public Telves.Comms.Core.Enums.KOMP_Error_def error { get; set; }
        /// <summary>Conversion factor of the point.</summary>
        public float prepoc_cislo { get; set; }
        /// <summary>Compressibility factor of the point.</summary>
        public float stupenkompres { get; set; }
    }
}
