/*
 * Handles three buttons. The start button counts grid rows whose validity is 1 and, unless
 * jeTovarniKlic is set, refuses to read when that count exceeds the allowed number of uses;
 * otherwise it loads the available devices and reads each one. The reset and read-selected buttons
 * connect to the device behind the grid selection and read only that device. pendingItems always
 * holds the devices of the current run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;

namespace App
{
    public sealed partial class MainWindow2 : Window
    {
        private async Task ConnectButton_Click(object sender, RoutedEventArgs e)
        {
            SearchTextBox.Text = string.Empty;

            try
            {
                var command = GetCommand();
                var subCommand = GetSubCommand();

                // The X-data command is always paired with the values sub-command, whatever
                // sub-command was selected.
                if (command == COMMAND.READ_FCD_EH_X_DATA)
                {
                    subCommand = SUB_COMMAND.READ_FCD_EH_VALUES;
                }

                if (sender == StartButton)
                {
                    CountdownPage content = (CountdownPage)ContentHost.Content;
                    content.IsTickEnabled = false;

                    int iGood = 0;

                    for (int iRow = 0; iRow < host.ProtocolTable.Rows.Count; iRow++)
                    {
                        // Field<int> throws on DBNull or a non-int value, which sends control to
                        // the catch below.
                        if (host.ProtocolTable.Rows[iRow].Field<int>(StringTable.Get(-434694066)) == 1)
                        {
                            iGood++;
                        }
                    }

                    // For example, 5 valid rows with NumberOfUse 4 take this branch, and no device
                    // is read.
                    if (!AHoHASP.HASP.HaspInfo.jeTovarniKlic && iGood > host.UserLock.NumberOfUse)
                    {
                        AppendLog(archiveFolder, string.Empty);
                    }
                    else
                    {
                        var drivers = await LoadAvailableDriversAsync();

                        pendingItems = drivers;

                        for (int i = 0; i < pendingItems.Count; i++)
                        {
                            // When checked, reads are started without awaiting, so they overlap;
                            // otherwise each device finishes before the next one starts.
                            if (IsCheckBoxChecked(ShowErrorsCheckBox))
                                ReadDataAsync(command, subCommand, null, pendingItems[i]);
                            else
                                await ReadDataAsync(command, subCommand, null, pendingItems[i]);
                        }
                    }
                }

                if (sender == ResetButton || sender == ReadSelectedButton)
                {
                    // SelectedIndex is -1 when no row is selected.
                    messageCounter = MainDataGrid.SelectedIndex;

                    Telves.Comms.Driver.DriverConnection selectedDriver = await ConnectAsync();

                    pendingItems = new List<Telves.Comms.Driver.DriverConnection>();
                    pendingItems.Add(selectedDriver);

                    // Reset ignores the chosen command and always reads X-data values.
                    if (sender == ResetButton)
                        await ReadDataAsync(COMMAND.READ_FCD_EH_X_DATA, SUB_COMMAND.READ_FCD_EH_VALUES, null, pendingItems[0]);
                    else
                        await ReadDataAsync(command, subCommand, null, pendingItems[0]);
                }
            }
            catch (Exception ex)
            {
                host.HandleCommError(ex, true);
            }
        }

        /// <summary>
        /// The dry test cycle of the countdown page (CountdownPage, in ContentHost) repeats the start
        /// button's run: every valid row of the connection table read, as the wet cycle repeats the
        /// readings window's refresh (RunActionAsync(RefreshButton, ...)).
        /// </summary>
        internal Button Parameters => StartButton;

        internal void ProcessAsync(object sender) => ConnectButton_Click(sender, null);

        /// <summary>
        /// Connects, row by row, every row of the connection table whose validity is 1
        /// (messageCounter walks the rows for ConnectAsync), and returns those connections.
        /// </summary>
        private async Task<List<Telves.Comms.Driver.DriverConnection>> LoadAvailableDriversAsync()
        {
            messageCounter = 0;
            List<Telves.Comms.Driver.DriverConnection> drivers = new List<Telves.Comms.Driver.DriverConnection>();
            for (int iRow = 0; iRow < host.ProtocolTable.Rows.Count; iRow++)
            {
                if (host.ProtocolTable.Rows[iRow].Field<int>(StringTable.Get(-434694066)) == 1)
                {
                    drivers.Add(await ConnectAsync());
                }
                messageCounter++;
            }
            return drivers;
        }
    }
}
