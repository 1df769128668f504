/*
 * Builds driver connections to metering devices and reads data from them on behalf of the main
 * window, with small helper objects for the timeout box, checkbox state and footer station list.
 * ConnectAsync turns the connection row picked by messageCounter, plus row 0 of the
 * configuration table, into a parameter dictionary and creates a driver and its channel from it.
 * ConnectSocket builds a connection from a socket, takes the command and subcommand from the
 * window and starts a data read. The other nested classes each hold the state for one
 * callback: validating the timeout, capturing a checkbox value, adding a station element to the
 * footer.
 */
using CommonCore;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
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
        /// <summary>
        /// Turns the connection row picked by messageCounter, plus row 0 of the configuration
        /// table, into a parameter dictionary and creates a driver and its channel from it.
        /// Nothing in this body awaits, so the task it returns is already completed or faulted.
        /// </summary>
        internal async Task<DriverConnection> ConnectAsync()
        {
            ContentDT ContentRecord = new ContentDT
            {
                destinationDT = Settings.DataDirectory,
                typeNameDT = default(TYPE_NAME_DT)
            };
            // messageCounter is used as a row index; an index outside the table throws, which
            // faults the task.
            DataRow Row = host.ProtocolTable.Rows[messageCounter];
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
            dictionary_.Add(StringTable.GetString(-434680119), CommonParam.selectProtocolFromString(DataRowExtensions.Field<string>(host.ProtocolTable.Rows[messageCounter], StringTable.GetString(-434680119))));
            dictionary_.Add(StringTable.GetString(-434694823), DataRowExtensions.Field<int>(Row, StringTable.GetString(-434680251)));
            dictionary_.Add(StringTable.GetString(-434694785), DataRowExtensions.Field<int>(Row, StringTable.GetString(-434680257)));
            // These settings come from the first configuration row, so an empty
            // configuration table throws here.
            dictionary_.Add(StringTable.GetString(-434694813), (KeyManager.EnumKey)DataRowExtensions.Field<int>(host.SettingsTable.Rows[0], StringTable.GetString(-434686115)));
            dictionary_.Add(StringTable.GetString(-434694902), DataRowExtensions.Field<bool>(host.SettingsTable.Rows[0], StringTable.GetString(-434685961)));
            dictionary_.Add(StringTable.GetString(-434694908), host.OemVersion);
            dictionary_.Add(StringTable.GetString(-434694859), false);
            dictionary_.Add(StringTable.GetString(-434694875), (EnumSourcePasswordsKeys)DataRowExtensions.Field<int>(host.SettingsTable.Rows[0], StringTable.GetString(-434686019)));
            dictionary_.Add(StringTable.GetString(-434694713), (EnumSourcePasswordsKeys)DataRowExtensions.Field<int>(host.SettingsTable.Rows[0], StringTable.GetString(-434686045)));
            // The two passwords are looked up by the same column names that give the key
            // sources just above.
            dictionary_.Add(StringTable.GetString(-434694684), host.ReadKeyField(StringTable.GetString(-434686019)));
            dictionary_.Add(StringTable.GetString(-434694727), host.ReadKeyField(StringTable.GetString(-434686045)));
            // The same ContentRecord instance goes to the driver.
            dictionary_.Add(StringTable.GetString(-434694575), ContentRecord);
            // The driver reports progress back through this delegate to the window's
            // HandleProgressChanged.
            dictionary_.Add(StringTable.GetString(-434694543), new Telves.Comms.Core.DataFabric.PARAM.UserRequest(HandleProgressChanged));
            Dictionary<string, object> Parameters = dictionary_;
            // The value under this key is the enum stored above, so this compares its name
            // text, not the row's raw string, with the string used in that earlier test.
            if (Parameters[StringTable.GetString(-434680273)].ToString() != StringTable.GetString(-434695031))
            {
                Parameters.Add(StringTable.GetString(-434694639), string.Concat(host.DataFolder, StringTable.GetString(-434662881)));
            }
            else
            {
                Parameters.Add(StringTable.GetString(-434694639), string.Concat(host.DataFolder, StringTable.GetString(-434662910)));
            }
            DriverConnection Result = default(DriverConnection);
            Result.DeviceDriver = new DriverBase().Create(Parameters);
            // GetChannel needs the concrete driver type; if Create returns another driver,
            // the cast throws and the task faults.
            Result.Channel = ((ElgasIIDriver)Result.DeviceDriver).GetChannel();
            return Result;
        }

        /// <summary>
        /// Builds a connection from an accepted socket, takes the command and subcommand from the
        /// window and reads the device. With ShowErrorsCheckBox checked the read is started without
        /// being awaited, so this ends right away while the read continues by itself; an exception
        /// of an awaited read is raised on the captured synchronization context.
        /// </summary>
        private async void ConnectSocket(ISocket socket)
        {
            DriverConnection driverState = CreateConnection(socket);
            COMMAND command = GetCommand();
            SUB_COMMAND subCommand = GetSubCommand();
            if (IsCheckBoxChecked(ShowErrorsCheckBox))
            {
                ReadDataAsync(command, subCommand, null, driverState);
            }
            else
            {
                await ReadDataAsync(command, subCommand, null, driverState);
            }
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

            public DeviceProgressClosure Context;
        }

        private sealed partial class ChildLookup
        {
            public MainWindow2 Owner;

            public uint Index;

            public StationElement Element;
        }
    }
}
