// Stand-in for the device-communication library Telves.Comms: PARAM, the static class of the device data model (its nested types are in PARAM/) and its static helpers.

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        private static readonly Dictionary<Telves.Comms.Core.Enums.TYP, VLASTNOSTITYPU> vlastnostiTypu = new Dictionary<Telves.Comms.Core.Enums.TYP, VLASTNOSTITYPU>();

        /// <summary>The properties of an object type; one instance per type, so that what is set stays.</summary>
        public static VLASTNOSTITYPU DejVlastnostiTypu(Telves.Comms.Core.Enums.TYP typ)
        {
            lock (vlastnostiTypu)
            {
                if (!vlastnostiTypu.TryGetValue(typ, out VLASTNOSTITYPU v)) vlastnostiTypu[typ] = v = new VLASTNOSTITYPU { Typ = typ };
                return v;
            }
        }
    }
}
