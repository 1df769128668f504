// Stand-in for the device-communication library Telves.Comms: SQLAHOConnector, the reader of the device database. The stand-in reaches no database server: it holds the devices and tables it is given and starts empty.

using System;
using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public class SQLAHOConnector
    {
        public SQLAHOConnector(ulong vyrobniCislo, string pripojeni = "")
        {
            VyrobniCislo = vyrobniCislo;
            Pripojeni = pripojeni;
        }

        public ulong VyrobniCislo { get; set; }
        public string Pripojeni { get; set; }
        public string TableName { get; set; }
        /// <summary>The devices read so far.</summary>
        public List<SQLAHODevice> Devices { get; } = new List<SQLAHODevice>();

        /// <summary>The tables (name, description) of the database: none without a database.</summary>
        public List<Tuple<string, string>> GetListTable()
        {
            return new List<Tuple<string, string>>();
        }

        /// <summary>The serial numbers of the devices of the product: those of the devices read so far.</summary>
        public List<long> GetListVyrC(object produkt)
        {
            List<long> list = new List<long>();
            foreach (SQLAHODevice d in Devices) if (d.constParam != null) list.Add(d.constParam.VyrobniCisloPristroje);
            return list;
        }

        /// <summary>The table that holds the device: none without a database.</summary>
        public string HledejVTabulkach(ulong vyrobniCislo)
        {
            return string.Empty;
        }

        /// <summary>Reads the device from the database: without a database nothing is added.</summary>
        public void LoadContent(ulong vyrobniCislo, object tabulka = null, bool vse = false)
        {
        }

        /// <summary>Parses the data files of the devices read for the serial number.</summary>
        public void ParseContent(ulong vyrobniCislo, bool vse = false)
        {
            foreach (SQLAHODevice d in Devices)
            {
                if (d.contentDT == null) continue;
                d.contentDT.Parse(Telves.Comms.Core.Drivers.ElgasII.PacketGroup.STROM);
                d.constParam = d.contentDT.constParam ?? d.constParam;
            }
        }
    }
}
