// Stand-in for the device-communication library Telves.Comms: PARAM.ROVNICEDATA, a quantity object of the device tree.

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class ROVNICEDATA : VELICINADATA
        {
            public string MatVyraz { get; set; }
            public bool JeVelicinaVRovnici(Telves.Comms.Core.DataFabric.PARAM.VELICINADATA p1) { return default; }
            public int PocetOperaci { get; set; }
            public int PocetOperaciPodminky { get; set; }
            public List<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA> PouziteVeliciny() { return default; }
            public static Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA UpravStrukturuDatRovnice(Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA p1) { return default; }
            public Telves.Comms.Core.DataFabric.PARAM.TreeErrorList UpravVyjadreniVyrazu() { return default; }
            public List<Telves.Comms.Core.DataFabric.PARAM.MATOPERACE> VyjadreniVyrazu { get; set; }
            public double Vypocti(List<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA> p1, List<double> p2) { return default; }
            public int PocetOperaciTelaPodminky { get; set; }
        }
    }
}
