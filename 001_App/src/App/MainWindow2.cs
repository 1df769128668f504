/*
 * Builds the device window's command and archive pick lists and opens driver connections to
 * metering devices. A socket goes to CreateDriver, which fills a parameter dictionary from
 * host.SettingsTable and, in development mode, host.ProtocolTable. CreateDriver then pairs that
 * dictionary with channel parameters from CreateChannelParams to build an ElgasII driver and get
 * its channel. Both host tables must hold at least one row before a driver is built, because row 0
 * is read without a count check.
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
        /// The root grid is disabled only for the length of the ConnectButton_Click run and is re-enabled
        /// when that run has ended.
        /// </summary>
        private async void OnConnectClick(object sender, RoutedEventArgs e)
        {
            host.rootGrid.IsEnabled = false;
            await ConnectButton_Click(sender, null);
            host.rootGrid.IsEnabled = true;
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
                {"requestType", GetUShortValue()},
                {"requestName", GetByteValue()},
                {"username", string.Empty},
                {"userId", (ushort)801},
                {"code1", GetProtocol()},
                {"maxRetryCount", 1024},
                {"numCallTry", 3},
                {"keyBuildNumber", (KeyManager.EnumKey)host.SettingsTable.Rows[0][StringTable.Get(-434686115)]},
                {"isFwUpdate", host.SettingsTable.Rows[0].Field<bool>(StringTable.Get(-434685961))},
                {"EquipmentIdForUpdate", host.OemVersion},
                {"WarnMessageSent", false},
                {"communicationMedium", "TCP"},
                {"sourcePasswordKey", (EnumSourcePasswordsKeys)host.SettingsTable.Rows[0][StringTable.Get(-434686019)]},
                {"sourcePasswordKey2", (EnumSourcePasswordsKeys)host.SettingsTable.Rows[0][StringTable.Get(-434686045)]},
                {"code2", host.ReadKeyField(StringTable.Get(-434686019))},
                {"code3", host.ReadKeyField(StringTable.Get(-434686045))},
                {"destination", destination},
                {"dispatch", new PARAM.UserRequest(HandleProgressChanged)}
            };

            // The flag column is read as an int, and only the value 1 adds the extra GSM entry.
            if (host.SettingsTable.Rows[0].Field<int>(StringTable.Get(-434694553)) == 1)
            {
                dictionary.Add("MobilePswdGSMModule", host.ExportFolder + "Q");
            }

            // The override runs only when the HASP development flag is set and the advanced
            // checkbox is ticked. It replaces five defaults, taken by column name from row 0 of
            // the port table, the columns CreateElgasIIDriver reads for the same entries.
            if (AHoHASP.HASP.HaspInfo.Je_VYVOJ_CELY && IsCheckBoxChecked(AdvancedCheck))
            {
                DataRow dataRow = host.ProtocolTable.Rows[0];
                dictionary["requestType"] = (ushort)dataRow.Field<int>(StringTable.Get(-434680209));
                dictionary["requestName"] = (byte)dataRow.Field<int>(StringTable.Get(-434680290));
                dictionary["communicationMedium"] = CommonParam.selectProtocolFromString(dataRow.Field<string>(StringTable.Get(-434680119)));
                dictionary["maxRetryCount"] = dataRow.Field<int>(StringTable.Get(-434680257));
                dictionary["numCallTry"] = dataRow.Field<int>(StringTable.Get(-434680251));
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
    }

}
