// Stand-in for the device-communication library Telves.Comms: the settings of a channel that replays a communication file.

using Telves.Comms.Core.Communication;
using Telves.Comms.Core.Logs;
using Telves.Comms.Win.Communication;

namespace Telves.Comms.Win.Channels
{
    public class FileChannelParams : CommunicationChannelParamsBase
    {
        public string FileName { get; set; }

        public FileChannelParams()
        {
        }

        public FileChannelParams(string fileName)
        {
            FileName = fileName;
        }

        internal override ICommunicationChannel CreateChannel(ILogger logger)
        {
            return new FileCommunicationChannel(new FileCommunicationInterface(FileName));
        }
    }
}
