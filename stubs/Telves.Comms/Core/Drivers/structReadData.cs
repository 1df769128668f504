// Stand-in for the device-communication library Telves.Comms: what a driver operation returns: the data read, the error met and the device it came from.

using System;
using System.IO;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Devices;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace Telves.Comms.Core.Drivers
{
    public struct structReadData
    {
        public object dataObject;

        public Exception error;

        public ContentDT souborDT;

        public SYSTEMDATAKONST constParam;

        public SYSTEMDATAKONST dataKonst;

        public MemoryStream memoryStream;

        public ElgasIIDevice device;
    }
}
