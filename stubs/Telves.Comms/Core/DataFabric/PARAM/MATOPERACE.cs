// Stand-in for the device-communication library Telves.Comms: PARAM.MATOPERACE, a data holder of the device parameters.

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class MATOPERACE
        {
            public ADRESATYPCISLO Operand1 { get; set; } = new ADRESATYPCISLO();
            public ADRESATYPCISLO Operand2 { get; set; } = new ADRESATYPCISLO();
            public TYPOPERAND TypOperandu1 { get; set; }
            public TYPOPERAND TypOperandu2 { get; set; }
            public int TypOperace { get; set; }
            public TYPOPERAND TypVysledku { get; set; }
            public List<ADRESATYPCISLO> AdresaDatList()
            {
                List<ADRESATYPCISLO> list = new List<ADRESATYPCISLO>();
                if (Operand1 != null) list.Add(Operand1);
                if (Operand2 != null) list.Add(Operand2);
                return list;
            }
        }
    }
}
