// Stand-in for the device-communication library Telves.Comms: one kind of item that may be added under a node of the parameter tree (for its menu).

using static Telves.Comms.Core.Enums;

namespace Telves.Comms.Core
{
    public class AvailableTyp
    {
        public TYP Typ { get; set; }

        public MENU Menu { get; set; }

        public int Cislo { get; set; }

        public bool Enable { get; set; }

        public string Nazev { get; set; }

        public string Operation { get; set; }

        public string sMsgFunkce { get; set; }

        public string sPar1 { get; set; }

        public string sPar2 { get; set; }

        public string sPar3 { get; set; }

        public TYP TypZarizeni { get; set; }

        public TYP OEMCode { get; set; }
    }
}
