/*
 * Builds the device window's command and archive pick lists and opens driver connections to
 * metering devices. A socket chosen from the stored settings goes to CreateDriver, which fills a
 * parameter dictionary from host.SettingsTable and, in development mode,
 * host.AdvancedSettingsTable. CreateDriver then pairs that dictionary with channel parameters from
 * CreateChannelParams to build an ElgasII driver and get its channel. ConnectSocket runs that path
 * on the thread pool, reads the device identity into host.DeviceList, and can write the advanced
 * settings to a per-serial spreadsheet. Both host tables must hold at least one row before a
 * driver is built, because row 0 is read without a count check.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using CommonCore;
using System.Windows.Threading;
using Telves.Comms.Core.Devices;
using Telves.Comms.Core.Drivers;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Drivers.ElgasII;
using Telves.Comms.Driver;
using Telves.Comms.Core.Communication;
using System.Linq.Expressions;
using LockManager;
using System.Xml.Serialization;
using Telves.Comms.Driver.Communication;
using Telves.Comms.Driver.Channels;

namespace App
{
    public sealed partial class MainWindow2 : Window
    {
        /// <summary>
        /// Clears the list first, so calling this again rebuilds it instead of adding duplicates.
        /// Each item's Tag carries the COMMAND value, and its Content is only the caption.
        /// </summary>
        internal void InitCommandItems()
        {
            CommandBox.Items.Clear();
            ComboBoxItem pricesItem;

            ComboBoxItem valuesItem = new ComboBoxItem();
            valuesItem.Content = CommonCore.Properties.Resources.sOkamHParametry;
            valuesItem.Tag = COMMAND.CMD_NORM_HODNOTY;


            CommandBox.Items.Add(valuesItem);

            ComboBoxItem allToDtItem = new ComboBoxItem();
            allToDtItem.Content = CommonCore.Properties.Resources.sVseDoDT;
            allToDtItem.Tag = COMMAND.CMD_STAV_SCEN_6;
            CommandBox.Items.Add(allToDtItem);

            ComboBoxItem firmwareItem = new ComboBoxItem();
            firmwareItem.Content = CommonCore.Properties.Resources.sFirmware;
            firmwareItem.Tag = COMMAND.CMD_STR_VERZE;
            CommandBox.Items.Add(firmwareItem);

            ComboBoxItem resetItem = new ComboBoxItem();
            resetItem.Content = CommonCore.Properties.Resources.sResetPristroje;
            resetItem.Tag = COMMAND.CMD_RESET;
            CommandBox.Items.Add(resetItem);

            ComboBoxItem archivesItem = new ComboBoxItem();
            archivesItem.Content = CommonCore.Properties.Resources.sArchivy;
            archivesItem.Tag = COMMAND.CMD_ARCH_DAT;
            CommandBox.Items.Add(archivesItem);

            pricesItem = new ComboBoxItem();
            pricesItem.Content = "Nastavení cen energií";
            pricesItem.Tag = COMMAND.CMD_SET_PRICES;
            CommandBox.Items.Add(pricesItem);

            var priceOutputsItem = new ComboBoxItem();
            priceOutputsItem.Content = "Výstupy cen";
            priceOutputsItem.Tag = COMMAND.CMD_VYSTUP_POPL56;
            CommandBox.Items.Add(priceOutputsItem);

            var textsItem = new ComboBoxItem();
            textsItem.Content = "Zobrazení textů";
            textsItem.Tag = COMMAND.CMD_TEXTY;
            CommandBox.Items.Add(textsItem);

            var stopsItem = new ComboBoxItem();
            stopsItem.Content = "Nastavení nahrazení";
            stopsItem.Tag = COMMAND.CMD_ZASTAVKY;
            CommandBox.Items.Add(stopsItem);

            var displayItem = new ComboBoxItem();
            displayItem.Content = "Nastavení displeje";
            displayItem.Tag = COMMAND.CMD_NASTAVENI_DISPLEJE;
            CommandBox.Items.Add(displayItem);

            // Without a factory key the last five items are collapsed rather than left out, so
            // they keep their places in Items and index-based lookups do not shift.
            if (!AHoHASP.HASP.HaspInfo.jeTovarniKlic)
            {
                pricesItem.Visibility = Visibility.Collapsed;
                priceOutputsItem.Visibility = Visibility.Collapsed;
                textsItem.Visibility = Visibility.Collapsed;
                stopsItem.Visibility = Visibility.Collapsed;
                displayItem.Visibility = Visibility.Collapsed;
            }
            // Index 0 is the values item, which is never collapsed, so the first selection is
            // always visible.
            CommandBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Rebuilds the archive list from scratch. Each Tag holds the SUB_COMMAND value sent for
        /// that archive, and list order is not tag order: SUB_128 comes before SUB_64.
        /// </summary>
        internal void InitArchiveItems()
        {
            ArchiveCombo.Items.Clear();

            ComboBoxItem allArchivesItem = new ComboBoxItem();
            allArchivesItem.Content = CommonCore.Properties.Resources.sVsechnyArchivy;
            allArchivesItem.Tag = SUB_COMMAND.SUB_0;

            ArchiveCombo.Items.Add(allArchivesItem);

            ComboBoxItem dataItem = new ComboBoxItem();
            dataItem.Content = CommonCore.Properties.Resources.sArchivDatovy;
            dataItem.Tag = SUB_COMMAND.SUB_8;
            ArchiveCombo.Items.Add(dataItem);

            ComboBoxItem dailyItem = new ComboBoxItem();
            dailyItem.Content = CommonCore.Properties.Resources.sArchivDenni;
            dailyItem.Tag = SUB_COMMAND.SUB_16;
            ArchiveCombo.Items.Add(dailyItem);

            ComboBoxItem monthlyItem = new ComboBoxItem();
            monthlyItem.Content = CommonCore.Properties.Resources.sArchivMesicni;
            monthlyItem.Tag = SUB_COMMAND.SUB_32;
            ArchiveCombo.Items.Add(monthlyItem);

            ComboBoxItem billingItem = new ComboBoxItem();
            billingItem.Content = CommonCore.Properties.Resources.sArchivFakturacni;
            billingItem.Tag = SUB_COMMAND.SUB_FAKTURACNI_DEN;
            ArchiveCombo.Items.Add(billingItem);

            ComboBoxItem extremesItem = new ComboBoxItem();
            extremesItem.Content = CommonCore.Properties.Resources.sArchivExtremu;
            extremesItem.Tag = SUB_COMMAND.SUB_128;
            ArchiveCombo.Items.Add(extremesItem);

            ComboBoxItem binaryItem = new ComboBoxItem();
            binaryItem.Content = CommonCore.Properties.Resources.sArchivBinarni;
            binaryItem.Tag = SUB_COMMAND.SUB_64;
            ArchiveCombo.Items.Add(binaryItem);

            ComboBoxItem statusItem = new ComboBoxItem();
            statusItem.Content = CommonCore.Properties.Resources.sArchivStatus;
            statusItem.Tag = SUB_COMMAND.SUB_SUB_STAVU;
            ArchiveCombo.Items.Add(statusItem);

            ComboBoxItem gasCompositionItem = new ComboBoxItem();
            gasCompositionItem.Content = CommonCore.Properties.Resources.sArchivSlozeniPlynu;
            gasCompositionItem.Tag = SUB_COMMAND.SUB_SUB_SLOZENI_PLYNU;
            ArchiveCombo.Items.Add(gasCompositionItem);

            ComboBoxItem settingsItem = new ComboBoxItem();
            settingsItem.Content = CommonCore.Properties.Resources.sArchivNastaveni;
            settingsItem.Tag = SUB_COMMAND.SUB_SUB_ARCH_NASTAVENI;
            ArchiveCombo.Items.Add(settingsItem);

            // Starts on the all-archives entry.
            ArchiveCombo.SelectedIndex = 0;

        }

        /// <summary>
        /// The root grid is disabled only for the length of the RunConnect call and is re-enabled
        /// when that call returns.
        /// </summary>
        private void OnConnectClick(object sender, RoutedEventArgs e)
        {
            host.rootGrid.IsEnabled = false;
            RunConnect(sender);
            host.rootGrid.IsEnabled = true;
        }
        
        /// <summary>
        /// Builds the socket and driver on a thread-pool thread and returns the driver paired with
        /// its channel.
        /// </summary>
        internal async Task<DriverConnection> ConnectAsync()
        {
            DriverConnection connection = await Task.Run(() =>
            {
                ICommunicationChannel channel = default(ICommunicationChannel);
                IDeviceDriver driver = default(IDeviceDriver);
                ISocket socket = null;
                // A configured host name selects a TcpSocket. Otherwise a ComSocket is built from
                // the same socket settings.
                if (Settings.SocketSettings.Host != null)
                {
                    socket = new TcpSocket(Settings.SocketSettings);
                }
                else
                {
                    socket = new ComSocket(Settings.SocketSettings);
                }
                driver = CreateDriver(out channel, socket);

                DriverConnection result = default(DriverConnection);

                result.Channel = channel;
                result.DeviceDriver = driver;
                return result;
            });

            return connection;
        }

        /// <summary>
        /// Gathers every driver setting into a name-keyed dictionary, builds the driver from it,
        /// and hands the driver's channel back through the out parameter. The enum casts and
        /// Field&lt;bool&gt; read require the stored values to already be of the matching types, or
        /// the cast throws.
        /// </summary>
        internal IDeviceDriver CreateDriver(out ICommunicationChannel channel, ISocket socket)
        {
            ContentDT destination = new ContentDT
            {
                destinationDT = Settings.DataDirectory,
                typeNameDT = default(ElgasII.TYPE_NAME_DT)
            };
            // The defaults are read from row 0 of host.SettingsTable. The two password keys are
            // read both as enum codes and, through ReadKeyField, as code2 and code3.
            Dictionary<string, object> dictionary = new Dictionary<string, object>
            {
                {"requestType", GetRequestType()},
                {"requestName", GetByteValue()},
                {"username", string.Empty},
                {"userId", (ushort)801},
                {"code1", GetCode1()},
                {"maxRetryCount", 1024},
                {"numCallTry", 3},
                {"keyBuildNumber", (KeyManager.EnumKey)host.SettingsTable.Rows[0]["timerKeyBuildNumber"]},
                {"isFwUpdate", host.SettingsTable.Rows[0].Field<bool>("ISUThCheckBox")},
                {"EquipmentIdForUpdate", host.OemVersion},
                {"WarnMessageSent", false},
                {"communicationMedium", "TCP"},
                {"sourcePasswordKey", (EnumSourcePasswordsKeys)host.SettingsTable.Rows[0]["timerTabPasswordKeyCode"]},
                {"sourcePasswordKey2", (EnumSourcePasswordsKeys)host.SettingsTable.Rows[0]["timerTabPasswordKeyCode2"]},
                {"code2", host.ReadKeyField("timerTabPasswordKeyCode")},
                {"code3", host.ReadKeyField("timerTabPasswordKeyCode2")},
                {"destination", destination},
                {"dispatch", new PARAM.UserRequest(HandleProgressChanged)}
            };

            // The flag column is read as an int, and only the value 1 adds the extra GSM entry.
            if (host.SettingsTable.Rows[0].Field<int>("ISGsmPswCheckBox") == 1)
            {
                dictionary.Add("MobilePswdGSMModule", host.ExportFolder + "Q");
            }

            // The override runs only when the HASP development flag is set and the advanced
            // checkbox is ticked. It replaces five defaults, taken by column name from row 0 of
            // the advanced table. For example, that row's userID column becomes requestType, and
            // its sourcePasswordKey column becomes numCallTry.
            if (AHoHASP.HASP.HaspInfo.Je_VYVOJ_CELY && IsCheckBoxChecked(AdvancedCheck))
            {
                DataRow dataRow = host.AdvancedSettingsTable.Rows[0];
                dictionary["requestType"] = (ushort)dataRow.Field<int>("userID");
                dictionary["requestName"] = (byte)dataRow.Field<int>("code1");
                dictionary["communicationMedium"] = CommonParam.selectProtocolFromString(dataRow.Field<string>("communicationMedium"));
                dictionary["maxRetryCount"] = dataRow.Field<int>("keyBuildNumber");
                dictionary["numCallTry"] = dataRow.Field<int>("sourcePasswordKey");
            }

            // The channel parameters depend only on the socket type, so they are built before the
            // driver.
            CommunicationChannelParamsBase communicationChannelParamsBase = CreateChannelParams(socket);
             new DriverBase().CreateElgasIIDevice(dictionary);
            IDeviceDriver deviceDriver = new DriverBase().Create(dictionary, communicationChannelParamsBase);
            // The cast assumes the factory returned an ElgasIIDriver. Any other driver type throws
            // InvalidCastException here.
            channel = ((ElgasII.ElgasIIDriver)deviceDriver).GetChannel();
            return deviceDriver;
        }

        /// <summary>
        /// Any socket that is not a TcpSocket, the ComSocket case included, gets UDP parameters
        /// with 30000 ms read and write timeouts. A TcpSocket gets 10000 ms.
        /// </summary>
        internal CommunicationChannelParamsBase CreateChannelParams(ISocket socket)
        {
            if (!(socket is TcpSocket))
            {
                UdpChannelParams udpChannelParams = new UdpChannelParams(socket);
                udpChannelParams.ReadTimeout = 30000;
                udpChannelParams.WriteTimeout = 30000;
                return udpChannelParams;
            }
            TcpChannelParams tcpChannelParams = new TcpChannelParams(socket);
            tcpChannelParams.ReadTimeout = 10000;
            tcpChannelParams.WriteTimeout = 10000;
            return tcpChannelParams;
        }

        /// <summary>
        /// Handles the host's connection entries one at a time. Each connection is created on the
        /// thread pool, added to the list, and then has its driver and channel disposed before the
        /// next entry starts.
        /// </summary>
        internal async Task<List<DriverConnection>> LoadConnectionsAsync()
        {
            List<DriverConnection> connections = new List<DriverConnection>();
            List<MainWindow.ConnectionEntry> entries = host.GetConnections();
            foreach (var entry in entries)
            {
                var connection = await Task.Run(() => CreateConnection(entry.Socket));
                connections.Add(connection);
                // Driver and channel disposal sit in separate try blocks, so a throw from the
                // driver's Dispose still lets the channel's Dispose run.
                await Task.Run(() => {
                    try
                    {
                        if (connection.DeviceDriver != null)
                        {
                            connection.DeviceDriver.Dispose();
                        }
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        if (connection.Channel != null)
                        {
                            connection.Channel.Dispose();
                        }
                    }
                    catch (Exception)
                    {
                    }
                });
            }
            return connections;
        }

        /// <summary>
        /// A synchronous wrapper around CreateDriver that packs the driver and its channel into one
        /// DriverConnection.
        /// </summary>
        internal DriverConnection CreateConnection(ISocket socket)
        {
            DriverConnection connection = default(DriverConnection);
            ICommunicationChannel channel;
            IDeviceDriver driver = CreateDriver(out channel, socket);
            connection.Channel = channel;
            connection.DeviceDriver = driver;
            return connection;
        }

        /// <summary>
        /// Runs as async void, so callers cannot await it. Every exception, from connecting through
        /// the spreadsheet export, is caught inside, and the window goes on without a record.
        /// </summary>
        private async void ConnectSocket(ISocket socket)
        {
            string deviceType = null, serialNumber, programNumber, hardwareVersion;
            try
            {
                DriverConnection connection = await Task.Run(() => CreateConnection(socket));
                // If no driver was built, nothing is logged or added to the device list.
                if (connection.DeviceDriver == null)
                    return;
                // The EquipmentInfo export and the channel disposal run off the calling thread.
                // The identity properties read below are taken from the driver after its channel
                // is closed.
                await Task.Run(() =>
                {
                    connection.DeviceDriver.ExportTo<EquipmentInfo>((ISender)new DefaultSender((object)MainWindow.ExportTarget.ExportSenderData));
                    connection.Channel.Dispose();
                });
                // The log line always uses the serial number from
                // EquipmentProgramVersionProgramEquipmentInfo, whatever medium the switch below
                // picks.
                AppendTextAsync(connection.DeviceDriver.EquipmentProgramVersionProgramEquipmentInfo.SerialNumber, document: host.LogDocument);
                // The device list is created on first use, so earlier calls' records are kept and
                // new ones appended.
                if (host.DeviceList == null)
                {
                    host.DeviceList = new List<MainWindow.DeviceRecord>();
                }
                var record = new MainWindow.DeviceRecord();
                // The medium chooses which identity block the serial, program number and hardware
                // version come from. Hardware version is stored in hundredths: a raw 215 becomes
                // 2.15, and "F2" prints "2.15".
                switch(connection.DeviceDriver.ActualCommunicationMedium)
                {
                    case CommunicationMedium.TELEVES_WRAPPER:
                        deviceType = StringTable.GetString(-434662801);
                        serialNumber = connection.DeviceDriver.EquipmentWrapperProgramWrapperInfo.SerialNumber;
                        programNumber = connection.DeviceDriver.EquipmentWrapperProgramWrapperInfo.ProgramNumber;
                        hardwareVersion = (connection.DeviceDriver.EquipmentWrapperProgramWrapperInfo.HardwareVersion / 100.0).ToString("F2");
                        break;

                    case CommunicationMedium.UNS:
                        deviceType = StringTable.GetString(-434662801);
                        serialNumber = connection.DeviceDriver.EquipmentProgramVersionProgramEquipmentInfo.SerialNumber;
                        programNumber = connection.DeviceDriver.EquipmentProgramVersionProgramEquipmentInfo.ProgramNumber;
                        hardwareVersion = (connection.DeviceDriver.EquipmentProgramVersionProgramEquipmentInfo.HardwareVersion / 100.0).ToString("F2");
                        break;

                    // On these media deviceType stays null, so the record's DeviceType is null.
                    case CommunicationMedium.TELEVES:
                    case CommunicationMedium.TELEVES_PPP:
                    default:
                        serialNumber = connection.DeviceDriver.EquipmentProgramInfo.SerialNumber;
                        programNumber = connection.DeviceDriver.EquipmentProgramInfo.ProgramNumber;
                        hardwareVersion = (connection.DeviceDriver.EquipmentProgramInfo.HardwareVersion / 100.0).ToString("F2");
                        break;
                }
                record.SerialNumber = serialNumber;
                record.HardwareVersion = hardwareVersion;
                record.ProgramNumber = programNumber;
                record.DeviceType = deviceType;
                host.DeviceList.Add(record);
                host.RefreshDeviceList();
                // The spreadsheet is written only when the advanced table has a row, a result path
                // and a connection name are set, and the serial passes IsPlainFileName.
                if (host.AdvancedSettingsTable.Rows.Count > 0 && CommonCore.Properties.Settings.Default.vysledky_guiConnectionPath != null && host.ConnectionName != null && IsPlainFileName(serialNumber))
                {
                    // The relative name is the path setting, then a folder named after the serial,
                    // then the serial with .xlsx. A setting of "R\" and serial "123" gives
                    // "R\123\123.xlsx", which is then prefixed with host.BasePath.
                    string fileName = CommonCore.Properties.Settings.Default.vysledky_guiConnectionPath + serialNumber + @"\" + serialNumber + ".xlsx";
                    // An existing file is left untouched, so a device's settings are written only
                    // the first time it is seen.
                    if (!File.Exists(host.BasePath + fileName))
                    {
                        DataTable table = new DataTable();
                        table.Columns.Add(StringTable.GetString(-434661700));
                        table.Columns.Add(StringTable.GetString(-434661366));
                        // Turns the advanced settings row into a map from column name to its value
                        // as a string. The loop below writes one two-column row for each entry.
                        IDictionary<string, string> values = host.AdvancedSettingsTable.Rows[0].Table.Columns.Cast<DataColumn>().
                                ToDictionary(col => col.ColumnName, col => host.AdvancedSettingsTable.Rows[0][col.ColumnName].ToString());
                        foreach (var kvp in values)
                        {
                            DataRow row = table.NewRow();
                            row[StringTable.GetString(-434661700)] = kvp.Key;
                            row[StringTable.GetString(-434661366)] = kvp.Value;
                            table.Rows.Add(row);
                        }
                        // The export is queued on host.UiScheduler rather than the thread pool,
                        // and the method waits for it to finish.
                        await Task.Factory.StartNew(() =>
                        {
                            DataTableExporter.Export(host.BasePath + fileName, table);
                        }, CancellationToken.None, TaskCreationOptions.None, host.UiScheduler);
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Rejects "." and "..", and any name containing a character from
        /// Path.GetInvalidFileNameChars.
        /// </summary>
        private static bool IsPlainFileName(string name)
        {
            return string.IsNullOrEmpty(name)
                || (name != "." && name != ".." && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0);
        }
    }

}
