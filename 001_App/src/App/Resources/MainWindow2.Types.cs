/*
 * Nested helper types for the main window, mostly small holders that carry a window, channel,
 * table, device or progress event into a later call. DeviceItemHolder copies step, total and
 * action text from the progress event's ProgressInfo payload into its item. ConfigurationHolder
 * pairs a device with such a progress holder. SendContext passes a connection from one table row
 * to the window, and ProtocolFetcher reads the detail combo's current selection. Fields must be
 * set before the methods run, since the methods read them directly.
 */
using System.Data;
using System.Windows;
using Telves.Comms.Core;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Devices;
using Telves.Comms.Core.Drivers;

namespace App.Resources
{
    public sealed partial class MainWindow2 : Window
    {
        public delegate bool ProgressChangedHandler(object sender, MyProgressChangedEventArgs e);

        public struct DeviceContext
        {
            public IDeviceDriver driver;
            public ICommunicationChannel channel;
        }

        private sealed partial class DeviceItemHolder
        {
            internal void UpdateStationProgress()
            {
                // The event's DataObject must hold a ProgressInfo or each cast throws; the action
                // and detail are joined with Constants.Ws between them.
                Item.stationStep = ((ProgressInfo)Context.Context.progressHolder.eventArgs.DataObject).ActualStep;
                Item.stationStepTotal = ((ProgressInfo)Context.Context.progressHolder.eventArgs.DataObject).TotalSteps;
                Item.stationAction = ((ProgressInfo)Context.Context.progressHolder.eventArgs.DataObject).Action + Constants.Ws + ((ProgressInfo)Context.Context.progressHolder.eventArgs.DataObject).Detail;
            }
        }

        private sealed class MessageContext
        {
            public MainWindow2 window;
            public MyProgressChangedEventArgs eventArgs;
        }

        private sealed class ConfigurationHolder
        {
            public ElgasIIDevice device;
            public MessageContext progressHolder;
        }

        private sealed class SendContext
        {
            public MainWindow2 window;
            public ICommunicationChannel channel;
            public DataTable table;
            public int rowIndex;

            /// <summary>
            /// Hands the stored channel, table and row index to the window's ConnectFromRow, so all
            /// three fields must be set first.
            /// </summary>
            internal void SendTable()
            {
                window.ConnectFromRow(channel, table, rowIndex);
            }
        }

        private sealed class ProtocolFetcher
        {
            public int selectedIndex;
            public MainWindow2 window;

            internal void SyncSelectedIndex()
            {
                // Copies the combo's current index, which WPF gives as -1 when nothing is
                // selected.
                selectedIndex = window.DetailCombo.SelectedIndex;
            }
        }
    }
}
