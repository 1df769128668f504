// Stand-in for the device-communication library Telves.Comms: PARAM.UserRequest, the handler through which a driver reports progress and asks the program.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public delegate EventReturn UserRequest(object sender, MyProgressChangedEventArgs e);
    }
}
