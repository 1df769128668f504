// Stand-in for the device-communication library Telves.Comms: TabulkyKompresibility.TabulkaParametru, the settings table (TAB0) of the compressibility calculation.

namespace Telves.Comms.Core.DataFabric
{
    public partial class TabulkyKompresibility
    {
        public class TabulkaParametru
        {
            /// <summary>Which computed table (1 or 2) holds the tables of these settings; any other value: none.</summary>
            public byte HotovaTabulka { get; set; }
            public KompresibilitaParametry Hotove { get; set; } = new KompresibilitaParametry();
        }
    }
}
