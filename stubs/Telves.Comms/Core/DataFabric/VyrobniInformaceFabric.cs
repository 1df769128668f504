// Stand-in for the device-communication library Telves.Comms: VyrobniInformaceFabric, a data holder of the device data files.

namespace Telves.Comms.Core.DataFabric
{
    public class VyrobniInformaceFabric
    {
        public byte DeviceID { get; set; }
        public float DispDailyChrg { get; set; }
        public int Display { get; set; }
        public string IdentifikacniCislo { get; set; }
        public float InputBoardDailyChrg { get; set; }
        public int InputBoardID { get; set; }
        public uint InputBoardSN { get; set; }
        public char InputBoardVar { get; set; }
        public byte InputBoardVersion { get; set; }
        public short[] MCCRestriction { get; set; }
        public float MainBoardDailyChrg { get; set; }
        public char Modifikace { get; set; }
        public int OutOfFactoryAssembly { get; set; }
        public uint Periferie { get; set; }
        /// <summary>Stores the PCB signature.</summary>
        public void SignPCB(byte[] podpis)
        {
            PodpisPCB = podpis;
        }

        public byte[] PodpisPCB { get; set; }
        public int Varianta { get; set; }
        public byte VerzeHW { get; set; }
        public uint VyrobniCisloDesky { get; set; }
        public uint VyrobniCisloPristroje { get; set; }
        public Telves.Comms.Core.Enums.OEM_Version oem { get; set; }
    }
}
