// Stand-in for the device-communication library Telves.Comms: HlaviceHIE, a data holder of the device data files.

namespace Telves.Comms.Core.DataFabric
{
    public class HlaviceHIE
    {
        /// <summary>The calibration head block as read; the stand-in keeps its bytes.</summary>
        public byte[] Data { get; set; }

        public HlaviceHIE()
        {
        }

        public HlaviceHIE(byte[] data)
        {
            Data = data;
        }

        public HlaviceHIE(System.IO.Stream stream)
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            stream.CopyTo(ms);
            Data = ms.ToArray();
        }
    }
}
