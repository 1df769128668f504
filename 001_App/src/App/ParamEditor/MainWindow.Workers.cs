/*
 * Holds the state for two kinds of work the window starts. DeviceCommandWorker takes a device,
 * command, sub-command and payload from its creator. It runs one login, execute and logout
 * exchange through a driver built by the owner, and leaves the reply in ResultData. FileUploader
 * keeps the fields an upload uses: source file, start time, HTTP client, URL, response and error.
 * It also keeps a state number, a task builder and an awaiter that track its progress.
 */
namespace App.ParamEditor {
    using System.Net.Http;
    using System;
    using System.Windows;
    using CommonCore;
    using KeyManager;
    using LockManager;
    using Microsoft.Win32;
    using Telves.Comms.Core.Communication;
    using Telves.Comms.Core.Drivers;
    using Telves.Comms.Win.Communication;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using System.IO.Compression;
    using System.IO;
    using static AHoHASP.HASP;
    
    public sealed partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        private sealed class DeviceCommandWorker {
            public MainWindow Owner;

            /// <summary>
            /// Filled by CreateDeviceDriver through its out parameter and handed to
            /// DisconnectChannel in the finally block.
            /// </summary>
            public Telves.Comms.Core.Communication.ICommunicationChannel Channel;

            public Telves.Comms.Core.Drivers.structReadData SourceData;

            public Telves.Comms.Core.Drivers.ElgasII.COMMAND Command;

            /// <summary>
            /// Assigned only when VanillaExecute returns; if any step throws, the value from before
            /// the call stays.
            /// </summary>
            public Telves.Comms.Core.Drivers.structReadData ResultData;

            public Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND SubCommand;

            public object Payload;

            /// <summary>
            /// Shows the owner's UI refresh before the device connection is made, and refreshes the
            /// layout once the channel is closed.
            /// </summary>
            internal void ExecuteDeviceCommand() {
                Telves.Comms.Core.Drivers.IDeviceDriver driver = default(Telves.Comms.Core.Drivers.IDeviceDriver);
                this.Owner.RefreshOnUi();
                try {
                    try {
                        driver = this.Owner.CreateDeviceDriver(out this.Channel, this.SourceData.device);
                        ((Telves.Comms.Core.Drivers.ElgasII.ElgasIIDriver)(driver)).requestFactory.elgasIIDevice.RaiseException = true;
                        driver.Login(this.Command);
                        this.ResultData = driver.VanillaExecute(this.Command, this.SubCommand, this.Payload);
                        // Logout is skipped when login or execute throws, but the finally block
                        // still disconnects the channel.
                        driver.Logout(this.Command);
                    }
                    catch (System.Exception ex) {
                        throw ex;
                    }
                }
                finally {
                    // This runs on both success and failure, so the channel opened for this
                    // command is always passed to DisconnectChannel.
                    this.Owner.DisconnectChannel(this.Channel);
                    this.Owner.RefreshLayout();
                }
            }
        }

        // The state of an upload. Its steps (MoveNext) are not in the tree and nothing starts it,
        // so it is kept as a plain holder of that state.
        private sealed partial class FileUploader {
            /// <summary>
            /// Step number that, together with Builder and Awaiter, records how far the upload has
            /// got.
            /// </summary>
            public int State;

            public System.Runtime.CompilerServices.AsyncTaskMethodBuilder Builder;

            public MainWindow Owner;

            private System.IO.FileInfo SourceFile;

            private System.DateTime StartTime;

            private System.Net.Http.HttpClient Client;

            private string RequestUrl;

            private string ResponseText;

            private string FileName;

            private string ErrorText;

            private System.Net.Http.HttpRequestException LastException;

            private System.Runtime.CompilerServices.TaskAwaiter<string> Awaiter;
        }
    }
}
