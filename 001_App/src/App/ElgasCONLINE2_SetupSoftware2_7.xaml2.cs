/*
 * Builds driver connections to metering devices and reads data from them on behalf of the main
 * window, with small helper objects for the timeout box, checkbox state and footer station list.
 * ConnectAsyncStateMachine turns the connection row picked by messageCounter, plus row 0 of the
 * configuration table, into a parameter dictionary and creates a driver and its channel from it.
 * ConnectSocketStateMachine builds a connection from a socket, takes the command and subcommand
 * from the window and starts a data read. The other nested classes each hold the state for one
 * callback: validating the timeout, capturing a checkbox value, adding a station element to the
 * footer.
 */
using CommonCore;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Devices;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using Telves.Comms.Driver;
using Telves.Comms.Driver.Communication;

namespace App
{
    public sealed partial class MainWindow2 : Window, IComponentConnector
    {
        private sealed partial class ConnectAsyncStateMachine : IAsyncStateMachine
        {
            /// <summary>
            /// Nothing in this body awaits, so a single call runs it to the end and the task it
            /// produces is already completed or faulted when this returns.
            /// </summary>
            void IAsyncStateMachine.MoveNext()
            {
                DriverConnection result;
                try
                {
                    ContentRecord = new ContentDT
                    {
                        destinationDT = Owner.Settings.DestinationDT,
                        typeNameDT = default(TYPE_NAME_DT)
                    };
                    // messageCounter is used as a row index; an index outside the table throws,
                    // and the catch below turns that into a faulted task.
                    Row = Owner.host.ConnectionsTable.Rows[Owner.messageCounter];
                    Dictionary<string, object> dictionary_ = new Dictionary<string, object>
                    {
                        { StringTable.GetString(-434662839), false }
                    };
                    // Any text other than the one compared string, including null, selects Serial.
                    dictionary_.Add(StringTable.GetString(-434680273), DataRowExtensions.Field<string>(Row, StringTable.GetString(-434680273)) == StringTable.GetString(-434695031) ? CommunicationInterfaceType.Tcp : CommunicationInterfaceType.Serial);
                    dictionary_.Add(StringTable.GetString(-434680231), DataRowExtensions.Field<string>(Row, StringTable.GetString(-434680231)));
                    // A null field falls back to a fixed default text before parsing; text that is
                    // not an integer makes int.Parse throw, which faults the task.
                    dictionary_.Add(StringTable.GetString(-434680099), int.Parse(DataRowExtensions.Field<string>(Row, StringTable.GetString(-434680099)) ?? StringTable.GetString(-434695033)));
                    dictionary_.Add(StringTable.GetString(-434680245), DataRowExtensions.Field<int>(Row, StringTable.GetString(-434680245)));
                    dictionary_.Add(StringTable.GetString(-434680202), DataRowExtensions.Field<string>(Row, StringTable.GetString(-434680202)));
                    // These casts keep only the bits that fit the target type, so a stored int
                    // outside the ushort range (or the byte range on the next line) becomes a
                    // different value rather than being rejected.
                    dictionary_.Add(StringTable.GetString(-434694992), (ushort)DataRowExtensions.Field<int>(Row, StringTable.GetString(-434680209)));
                    dictionary_.Add(StringTable.GetString(-434695006), (byte)DataRowExtensions.Field<int>(Row, StringTable.GetString(-434680290)));
                    dictionary_.Add(StringTable.GetString(-434662785), string.Empty);
                    // This entry is always 801 and does not come from the row.
                    dictionary_.Add(StringTable.GetString(-434662802), (ushort)801);
                    // This reads the same row as Row, looked up again by index.
                    dictionary_.Add(StringTable.GetString(-434680119), CommonParam.selectProtocolFromString(DataRowExtensions.Field<string>(Owner.host.ConnectionsTable.Rows[Owner.messageCounter], StringTable.GetString(-434680119))));
                    dictionary_.Add(StringTable.GetString(-434694823), DataRowExtensions.Field<int>(Row, StringTable.GetString(-434680251)));
                    dictionary_.Add(StringTable.GetString(-434694785), DataRowExtensions.Field<int>(Row, StringTable.GetString(-434680257)));
                    // These settings come from the first configuration row, so an empty
                    // configuration table throws here.
                    dictionary_.Add(StringTable.GetString(-434694813), (KeyManager.EnumKey)DataRowExtensions.Field<int>(Owner.host.ConfigurationTable.Rows[0], StringTable.GetString(-434686115)));
                    dictionary_.Add(StringTable.GetString(-434694902), DataRowExtensions.Field<bool>(Owner.host.ConfigurationTable.Rows[0], StringTable.GetString(-434685961)));
                    dictionary_.Add(StringTable.GetString(-434694908), Owner.host.AccessData);
                    dictionary_.Add(StringTable.GetString(-434694859), false);
                    dictionary_.Add(StringTable.GetString(-434694875), (EnumSourcePasswordsKeys)DataRowExtensions.Field<int>(Owner.host.ConfigurationTable.Rows[0], StringTable.GetString(-434686019)));
                    dictionary_.Add(StringTable.GetString(-434694713), (EnumSourcePasswordsKeys)DataRowExtensions.Field<int>(Owner.host.ConfigurationTable.Rows[0], StringTable.GetString(-434686045)));
                    // The two passwords are looked up by the same column names that give the key
                    // sources just above.
                    dictionary_.Add(StringTable.GetString(-434694684), Owner.host.GetPassword(StringTable.GetString(-434686019)));
                    dictionary_.Add(StringTable.GetString(-434694727), Owner.host.GetPassword(StringTable.GetString(-434686045)));
                    // The same ContentRecord instance stays in the field and goes to the driver.
                    dictionary_.Add(StringTable.GetString(-434694575), ContentRecord);
                    // The driver reports progress back through this delegate to the window's
                    // HandleProgressChanged.
                    dictionary_.Add(StringTable.GetString(-434694543), new Telves.Comms.Core.DataFabric.PARAM.UserRequest(Owner.HandleProgressChanged));
                    Parameters = dictionary_;
                    // The value under this key is the enum stored above, so this compares its name
                    // text, not the row's raw string, with the string used in that earlier test.
                    if (Parameters[StringTable.GetString(-434680273)].ToString() != StringTable.GetString(-434695031))
                    {
                        Parameters.Add(StringTable.GetString(-434694639), string.Concat(Owner.host.DataFolder, StringTable.GetString(-434662881)));
                    }
                    else
                    {
                        Parameters.Add(StringTable.GetString(-434694639), string.Concat(Owner.host.DataFolder, StringTable.GetString(-434662910)));
                    }
                    Result = default(DriverConnection);
                    Result.Driver = new DriverBase().Create(Parameters);
                    // GetChannel needs the concrete driver type; if Create returns another driver,
                    // the cast throws and the task faults.
                    Result.Channel = ((ElgasIIDriver)Result.Driver).GetChannel();
                    result = Result;
                }
                catch (Exception exception_)
                {
                    // State -2 marks the machine as finished; the fields are cleared so the row,
                    // dictionary and driver are not held after completion.
                    this.State = -2;
                    this.ContentRecord = null;
                    this.Row = null;
                    this.Parameters = null;
                    this.Result = default(DriverConnection);
                    // The exception is stored on the builder, so the caller sees it when it awaits
                    // the task and not as a throw from this call.
                    this.Builder.SetException(exception_);
                    return;
                }
                this.State = -2;
                this.ContentRecord = null;
                this.Row = null;
                this.Parameters = null;
                this.Result = default(DriverConnection);
                this.Builder.SetResult(result);
            }

            /// <summary>
            /// This is a class, so there is no boxed copy to link back and nothing to do here.
            /// </summary>
            [DebuggerHidden]
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine_)
            {
            }
        }

        private sealed class ConnectSocketStateMachine : IAsyncStateMachine
        {
            /// <summary>
            /// Runs the socket connect-and-read flow, resuming here after the read's awaiter
            /// finishes when it did not complete at once.
            /// </summary>
            void IAsyncStateMachine.MoveNext()
            {
                int num = this.State;
                try
                {
                    TaskAwaiter<structReadData> awaiter;
                    // State 0 means resuming after a pending read; any other value means a first
                    // run.
                    if (num != 0)
                    {
                        this.driverState = this.Owner.CreateConnection(this.Socket);
                        this.command = this.Owner.GetCommand();
                        this.subCommand = this.Owner.GetSubCommand();

                        if (this.Owner.IsCheckBoxChecked(this.Owner.ShowErrorsCheckBox))
                        {
                            // The read is started without being awaited, so this flow ends right
                            // away while the read continues by itself.
                            this.Owner.ReadDataAsync(this.command, this.subCommand, null, this.driverState);
                        }
                        else
                        {
                            awaiter = this.Owner.ReadDataAsync(this.command, this.subCommand, null, this.driverState).GetAwaiter();
                            if (!awaiter.IsCompleted)
                            {
                                // State 0 and the saved awaiter let the next MoveNext take the
                                // resume branch; the builder calls MoveNext again once the read
                                // completes.
                                this.State = (num = 0);
                                this.awaiter = awaiter;
                                ConnectSocketStateMachine stateMachine = this;
                                this.Builder.AwaitUnsafeOnCompleted(ref awaiter, ref stateMachine);
                                return;
                            }
                            // GetResult rethrows any exception from the read so the catch below
                            // handles it; the data returned is not used.
                            awaiter.GetResult();
                        }
                    }
                    else
                    {
                        awaiter = this.awaiter;
                        // The awaiter field is cleared before GetResult so the finished task is no
                        // longer referenced.
                        this.awaiter = default(TaskAwaiter<structReadData>);
                        this.State = (num = -1);
                        awaiter.GetResult();
                    }
                }
                catch (Exception exception_)
                {
                    this.State = -2;
                    this.driverState = default(DriverConnection);
                    // A void builder has no task to carry the exception; it is raised on the
                    // captured synchronization context instead.
                    this.Builder.SetException(exception_);
                    return;
                }
                this.State = -2;
                this.driverState = default(DriverConnection);
                this.Builder.SetResult();
            }

            [DebuggerHidden]
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine_)
            {
            }

            /// <summary>
            /// Holds -1 while running, 0 while waiting on the read and -2 once finished.
            /// </summary>
            public int State;

            public AsyncVoidMethodBuilder Builder;

            public ISocket Socket;

            public MainWindow2 Owner;

            /// <summary>
            /// Made by CreateConnection on the first run and reset to default when the flow ends
            /// either way.
            /// </summary>
            private DriverConnection driverState;

            private COMMAND command;

            private SUB_COMMAND subCommand;

            private TaskAwaiter<structReadData> awaiter;
        }

        private sealed class ReadFlagClosure
        {
            /// <summary>
            /// A timeout is taken only if the field validates as an integer; otherwise Timeout
            /// keeps its current value, 0 unless it was set before.
            /// </summary>
            internal void ComputeValue()
            {
                if (!this.Owner.host.ValidateTextBox(this.Owner.TimeoutTextBox, DisplayMode.FieldIndex.Integer).HasError)
                {
                    // The field is validated a second time to get its value, which is cast to int.
                    this.Timeout = (int)this.Owner.host.ValidateTextBox(this.Owner.TimeoutTextBox, DisplayMode.FieldIndex.Integer).Value;
                }
            }

            public MainWindow2 Owner;

            public int Timeout;
        }

        private sealed class CheckBoxStateInvoker
        {
            internal void CaptureChecked()
            {
                // GetValueOrDefault makes a null (indeterminate) box count as unchecked.
                if (this.CheckBox.IsChecked.GetValueOrDefault())
                {
                    this.IsChecked = true;
                    return;
                }
                this.IsChecked = false;
            }

            public CheckBox CheckBox;

            public bool IsChecked;
        }

        private sealed class StationItemBuilder
        {
            /// <summary>
            /// Adding to FooterPanel changes a WPF element, so this has to run on the thread that
            /// owns that panel.
            /// </summary>
            internal void BuildStationItem()
            {
                StationElement stationElement = new StationElement(this.Context.Progress.Owner.host);
                // The device's VyrobniCisloPristroje value is stored as text in stationVC.
                stationElement.stationVC = this.Device.InformaceZabezpeceniPristroj.VyrobniCisloPristroje.ToString();
                this.Context.Progress.Owner.FooterPanel.Children.Add(stationElement);
            }

            public ElgasIIDevice Device;

            public MainWindow2.StationListContext Context;
        }

        private sealed partial class ChildLookup
        {
            public MainWindow2 Owner;

            public uint Index;

            public StationElement Element;
        }
    }
}
