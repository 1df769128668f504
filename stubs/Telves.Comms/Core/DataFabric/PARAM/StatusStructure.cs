// Stand-in for the device-communication library Telves.Comms: PARAM.StatusStructure.

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class StatusStructure
        {
            public List<ActualNodeStructure> Errors { get; set; } = new List<ActualNodeStructure>();
            public List<ActualNodeStructure> Warnings { get; set; } = new List<ActualNodeStructure>();
            public StatusStructure()
            {
            }

            public StatusStructure(bool jednoKanal)
            {
                JednoKanal = jednoKanal;
            }

            public bool JednoKanal { get; set; }
        }
    }
}
