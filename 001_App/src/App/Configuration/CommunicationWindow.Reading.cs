/*
 * Runs a read against devices when one of the window's read buttons is clicked. The up button
 * checks how many stations in the station table have ActiveTimer set to 1 against the user's
 * allowed count, then loads a connection for each active row and reads each one. The add and
 * remove buttons read only the row selected in PageGrid. currentRowIndex is set before each
 * LoadDriverAsync call, and the stations field holds the connections being read.
 */
using static Telves.Comms.Core.Drivers.ElgasII;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using System.Windows;

using static AHoHASP.HASP;

#pragma warning disable 1591

namespace App.Configuration
{
    public sealed partial class CommunicationWindow : Window
    {
        #region READ BUTTON
        #region ReadButton_Click
        private async void ReadButton_Click(object sender, RoutedEventArgs e)
        {
            // Cleared first so no path from a previous read stays on screen.
            PathTextBox.Text = string.Empty;
            try
            {
                COMMAND command = GetCommand();
                SUB_COMMAND subCommand = GetSubCommand();
                // A plain Read always uses the Information sub-command, whatever sub-command is
                // selected.
                bool isReadCommand = command == COMMAND.Read;
                if (isReadCommand)
                {
                    subCommand = SUB_COMMAND.Information;
                }
                bool isUpButton = sender == upButton;
                if (isUpButton)
                {
                    // If ArchiveContent holds any other content, this cast throws and the catch
                    // block below handles it.
                    IntervalTimerControl timerControl = (
                        (IntervalTimerControl)
                        ArchiveContent.Content
                    );
                    timerControl.IsTickEnabled = false;
                    int activeCount = 0;
                    for (int rowIndex = 0; rowIndex < AppState.StationTable.Rows.Count; rowIndex++)
                    {
                        bool isActive = AppState.StationTable.
                            Rows[rowIndex].Field<int>("ActiveTimer") == 1;
                        if (isActive)
                        {
                            activeCount++;
                        }
                    }
                    // Passes when jeTovarniKlic is set or the active count is within NumberOfUse;
                    // for example 3 active rows with NumberOfUse 3 pass, but 4 active rows do not.
                    bool isAllowed = HaspInfo.jeTovarniKlic || !(activeCount > AppState.CurrentUserIp.NumberOfUse);
                    if (isAllowed)
                    {
                        // The scanned list replaces any stations from an earlier click.
                        List<DeviceConnection> scanned = await ScanDevicesAsync();
                        stations = scanned;
                        scanned = null;
                        for (int index = 0; index < stations.Count; index++)
                        {
                            bool isListening = IsListenChecked(
                                ThirdModeCheckBox
                            );
                            if (isListening)
                            {
                                // Not awaited, so the loop starts every station's read without
                                // waiting for the previous one to finish.
                                ReadDataAsync(
                                    command, subCommand, null, stations[index]
                                );
                            }
                            else
                            {
                                // Awaited, so stations are read one after another in table order.
                                await ReadDataAsync(
                                    command, subCommand, null, stations[index]
                                );
                            }
                        }
                    }
                    else
                    {
                        // When over the limit, nothing is read and only this log call runs.
                        AppendLog(BasePath, string.Empty);
                    }
                }
                bool isPageButton = (
                    sender == addButton || sender == removeButton
                );
                if (isPageButton)
                {
                    // Set before LoadDriverAsync so the connection matches the selected grid row;
                    // WPF gives -1 when no row is selected.
                    currentRowIndex = PageGrid.
                        SelectedIndex;
                    DeviceConnection device = await LoadDriverAsync();
                    stations = new List<DeviceConnection>();
                    stations.Add(device);
                    bool isAddButton = sender == addButton;
                    if (isAddButton)
                    {
                        // The add button always reads Information with Read, ignoring the selected
                        // command and sub-command.
                        await ReadDataAsync(
                            COMMAND.Read,
                            SUB_COMMAND.Information,
                            null,
                            stations[0]
                        );
                    }
                    else
                    {
                        await ReadDataAsync(
                            command,
                            subCommand,
                            null,
                            stations[0]
                        );
                    }
                    device = default(DeviceConnection);
                }
            }
            catch (Exception exception)
            {
                // Any failure from the cast, the scan or an awaited read ends the click here.
                AppState.HandleNackError(exception, true);
            }
        }
        #endregion

        #endregion

        #region ScanDevicesAsync
        /// <summary>
        /// Loads one connection per row whose ActiveTimer is 1, awaiting each load in row order;
        /// returns an empty list when no row is active.
        /// </summary>
        private async Task<List<DeviceConnection>> ScanDevicesAsync()
        {
            // Starts at 0 so the counter below stays in step with rowIndex.
            currentRowIndex = 0;
            List<DeviceConnection> records = new List<DeviceConnection>();
            for (int rowIndex = 0; rowIndex < AppState.StationTable.Rows.Count; rowIndex++)
            {
                bool isActive = AppState.StationTable.
                    Rows[rowIndex].Field<int>("ActiveTimer") == 1;
                if (isActive)
                {
                    DeviceConnection current = await LoadDriverAsync();
                    records.Add(current);
                }
                // Advances on every row, active or not, so it equals rowIndex when
                // LoadDriverAsync runs, and ends at the row count.
                currentRowIndex = currentRowIndex + 1;
            }
            return records;
        }
        #endregion
    }
}
