// Stand-in for the device-communication library Telves.Comms: what every channel shares: it opens its link to the stand-in device held in memory and logs what it does.

using Telves.Comms.Core.Communication;
using Telves.Comms.Core.Logs;

namespace Telves.Comms.Win.Channels
{
    public abstract class CommunicationChannelBase : ICommunicationChannel
    {
        protected readonly ILogger logger;

        protected CommunicationChannelBase(CommunicationInterface communicationInterface, ILogger logger)
        {
            CommunicationInterface = communicationInterface;
            this.logger = logger;
        }

        public CommunicationInterface CommunicationInterface { get; private set; }

        public bool Connected
        {
            get { return CommunicationInterface.IsOpen; }
        }

        public virtual void Connect(string address = null)
        {
            CommunicationInterface.Open(address);
            if (logger != null)
                logger.Log("Connect " + CommunicationInterface.Type + " " + address);
        }

        public void Dispose()
        {
            Disconnect();
        }

        public virtual void Disconnect()
        {
            CommunicationInterface.Close();
            if (logger != null)
                logger.Log("Disconnect " + CommunicationInterface.Type);
        }
    }
}
