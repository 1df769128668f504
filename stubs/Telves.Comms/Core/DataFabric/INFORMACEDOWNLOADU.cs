// Stand-in for the device-communication library Telves.Comms: INFORMACEDOWNLOADU, a data holder of the device data files.

namespace Telves.Comms.Core.DataFabric
{
    public class INFORMACEDOWNLOADU : EntityFabric
    {
        public bool IsDownloadComplete { get; set; }
        public int AdresaDownloadu { get; set; }
        public double Percentage { get; set; }
        public PARAM.IMAGEINFO image { get; set; }
    }
}
