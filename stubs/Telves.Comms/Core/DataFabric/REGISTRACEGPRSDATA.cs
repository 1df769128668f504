// Stand-in for the device-communication library Telves.Comms: REGISTRACEGPRSDATA, a data holder of the device data files.

using System;

namespace Telves.Comms.Core.DataFabric
{
    public class REGISTRACEGPRSDATA
    {
        public Telves.Comms.Core.Enums.MODEM_ERROR LastErr { get; set; }
        public string NazevStanice { get; set; }
        public uint VyrobniCisloPristroje { get; set; }
        public string VerzeFWModem { get; set; }
        public string LocalIP { get; set; }
        public string ID_SIM { get; set; }
        public string ID_Modem { get; set; }
        public double SilaSignalu { get; set; }
        public double BatCapacityModem { get; set; }
        public double BatVoltageModem { get; set; }
        public DateTime? LastErrTime { get; set; }
        public ushort Adresa1 { get; set; }
        public byte Adresa2 { get; set; }
        public double BatCapacityHours { get; set; }
        public double BatCapacityHoursModem { get; set; }
        public double BatCapacityInit { get; set; }
        public double BatCapacityInitModem { get; set; }
        public double BatHours { get; set; }
        public double BatHoursModem { get; set; }
        /// <summary>Whether a modem is registered: it has an id.</summary>
        public bool ModemExistuje()
        {
            return !string.IsNullOrEmpty(ID_Modem);
        }
        public Telves.Comms.Core.Enums.PROTOCOLS Protokol { get; set; }
        public int Verze { get; set; }

        public REGISTRACEGPRSDATA()
        {
        }

        /// <summary>Reads the registration from the stream at the given offset (the stand-in's plain format).</summary>
        public REGISTRACEGPRSDATA(System.IO.MemoryStream stream, uint offset)
        {
            stream.Position = offset;
            PlainSerializer.Deserialize(this, stream);
        }
    }
}
