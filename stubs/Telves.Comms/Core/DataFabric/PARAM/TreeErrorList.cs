// Stand-in for the device-communication library Telves.Comms: PARAM.TreeErrorList, the errors or warnings found in the device tree.

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public partial class TreeErrorList
        {
            public List<Chyba> Chyby { get; } = new List<Chyba>();

            public void Clear()
            {
                Chyby.Clear();
            }
            /// <summary>The number of errors found (entries in Chyby).</summary>
            public int Count { get { return Chyby.Count; } }
        }
    }
}
