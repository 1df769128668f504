// Stand-in for the device-communication library Telves.Comms: PARAM.MyProgressChangedEventArgs, what a driver reports: progress, a message kind, an error and its data.

using System.ComponentModel;
using static Telves.Comms.Core.Enums;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class MyProgressChangedEventArgs : ProgressChangedEventArgs
        {
            public MyProgressChangedEventArgs(int progressPercentage, object userState)
                : base(progressPercentage, userState)
            {
                StringCommError = string.Empty;
            }

            public object DataObject { get; set; }

            public string StringCommError { get; set; }

            public TYPEMESSAGE TypeMessage { get; set; }

            public TYPEERRORCOMMUNICATION TypeCommError { get; set; }
        }
    }
}
