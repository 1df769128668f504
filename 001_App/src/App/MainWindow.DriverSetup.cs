/*
 * Builds a communication driver and channel for a metering device from local settings tables, and
 * also adjusts the window to the licensed mode and builds a version label. CreateElgasIIDriver
 * chooses a source table and row from the first settings row and the login state. It then packs
 * connection, protocol, key and callback values into a string-keyed dictionary. The dictionary is
 * used to create the device object and the driver, and the method stores the driver in
 * DeviceDriver. CreateFileDriver builds a similar dictionary for replaying a file and subscribes
 * to that channel's events.
 */
using CommonCore;
using KeyManager;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Devices;
using static Telves.Comms.Core.Drivers.ElgasII;
using Telves.Comms.Driver.Communication;

namespace App
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public sealed partial class MainWindow : Window
    {
        /// <summary>
        /// Does nothing unless zverdit is true. Limited collapses the navigation panel and
        /// connection image, and Professional only sets the status text. Nothing here makes
        /// collapsed elements visible again, so a later call with another mode leaves them hidden.
        /// </summary>
        internal void ApplyState(DisplayMode.Cancel state, bool zverdit)
        {
            if (zverdit)
            {
                switch (state)
                {
                    case DisplayMode.Cancel.Limited:
                        navPanel.Visibility = Visibility.Collapsed;
                        connectionImage.Visibility = Visibility.Collapsed;
                        break;
                    case DisplayMode.Cancel.Standard:
                        break;
                    case DisplayMode.Cancel.Professional:
                        StatusText2.Text = CommonCore.Properties.Resources.sProVerze;
                        break;
                }
            }
        }


        #region SetupServices

        /// <summary>
        /// Appends one of two table strings to the assembly version.
        /// Environment.Is64BitOperatingSystem tests the operating system, not the process, so a
        /// 32-bit process on 64-bit Windows still gets the first suffix.
        /// </summary>
        internal string BuildSystemLabel()
        {
            string name = GetAssemblyVersion();

            if (Environment.Is64BitOperatingSystem)
            {
                name += StringTable.Get(-434681295);
            }
            else
            {
                name += StringTable.Get(-434681311);
            }

            return name;

        }

        /// <summary>
        /// Инициализирует driver для конкретного ELGAS II устройства.
        /// </summary>
        internal Telves.Comms.Core.Drivers.IDeviceDriver
          CreateElgasIIDriver(out Telves.Comms.Core.Communication.ICommunicationChannel channel,
            ElgasIIDevice sharingObjekt)
        {
            // Row 0 of SettingsTable holds the shared settings; an empty table makes the indexer
            // throw before anything else runs.
            DataRow rowshared = SettingsTable.Rows[0];
            DataTable dt = null;
            int indInTable = 0;

            // When logged out, the mode value picks the row: 0 and 2 use DeviceTable row 0, and 1
            // uses ProtocolTable at the stored index. Any other mode leaves dt null, so the
            // dt.Rows access below throws. When logged in, ArchiveTable at the stored index is
            // used.
            if (!isLoggedIn)
            {
                if (rowshared.Field<int>(StringTable.Get(-434680132)) == 0)
                {
                    dt = DeviceTable;
                    indInTable = 0;
                }
                if (rowshared.Field<int>(StringTable.Get(-434680132)) == 1)
                {
                    dt = ProtocolTable;
                    indInTable = rowshared.Field<int>(StringTable.Get(-434680438));
                }
                if (rowshared.Field<int>(StringTable.Get(-434680132)) == 2)
                {
                    dt = DeviceTable;
                    indInTable = 0;
                }
            }
            else
            {
                dt = ArchiveTable;
                indInTable = rowshared.Field<int>(StringTable.Get(-434680438));
            }
            // ResetSettings runs only when both the password is null and the id is zero, before
            // the row values are read into the dictionary.
            if (Config.Password == null &&
                Config.Id == 0)
                ResetSettings();

            // headUserArea is cleared here before it is wrapped in HlaviceHIE below, so the
            // dictionary then receives a wrapper around null.
            if (dt.Rows[indInTable].Field<string>(StringTable.Get(-434680273)) != StringTable.Get(-434695031) &&
                PARAM.Je_OEM_Pakistan(OemVersion) == true)
            {
                headUserArea = null;
                ScheduleOemUpdate();
            }

            ContentDT NewContentDT = new ContentDT
            {
                destinationDT = ArchiveFolder,
                typeNameDT = TYPE_NAME_DT.DT_HW_ORION_CM3
            };
            DataRow rowInDT = dt.Rows[indInTable];


            // This dictionary is the only input for device and driver creation. The interface
            // entry is SerialOverUsb when the row matches the same string tested above, and File
            // otherwise. int.Parse falls back to a table default when the column is null but
            // throws on non-numeric text. The ushort and byte casts are unchecked and keep the low
            // bits, so 300 becomes 44 as a byte. GetKeyBytes and ConfirmOnUiThread are called
            // right here, while the dictionary is built.
            var dictItems = new Dictionary<string, object>()
                    {
                        { StringTable.Get(-434680273), rowInDT.Field<string>(StringTable.Get(-434680273)) == StringTable.Get(-434695031) ? Telves.Comms.Core.Communication.CommunicationInterfaceType.SerialOverUsb : Telves.Comms.Core.Communication.CommunicationInterfaceType.File },
                        { StringTable.Get(-434680231), rowInDT.Field<string>(StringTable.Get(-434680231)) },
                        { StringTable.Get(-434680099), int.Parse(rowInDT.Field<string>(StringTable.Get(-434680099)) ?? StringTable.Get(-434695033)) },
                        { StringTable.Get(-434680245), rowInDT.Field<int>(StringTable.Get(-434680245)) },
                        { StringTable.Get(-434680202), rowInDT.Field<string>(StringTable.Get(-434680202)) },
                        { StringTable.Get(-434694992), (ushort)rowInDT.Field<int>(StringTable.Get(-434680209)) },
                        { StringTable.Get(-434695006), (byte)rowInDT.Field<int>(StringTable.Get(-434680290)) },
                        { StringTable.Get(-434680119), CommonParam.selectProtocolFromString(dt.Rows[indInTable].Field<string>(StringTable.Get(-434680119))) }, //выбираем Protocol из dt
                        { StringTable.Get(-434694823), rowInDT.Field<int>(StringTable.Get(-434680251)) },
                        { StringTable.Get(-434694785), rowInDT.Field<int>(StringTable.Get(-434680257)) },
                        { StringTable.Get(-434694813), (EnumKey)(rowshared.Field<int>(StringTable.Get(-434686115))) },
                        { StringTable.Get(-434694884), GetKeyBytes() },
                        { StringTable.Get(-434694902), rowshared.Field<bool>(StringTable.Get(-434685961)) },
                        { StringTable.Get(-434694908), OemVersion },
                        { StringTable.Get(-434694859), ConfirmOnUiThread() },
                        { StringTable.Get(-434694875), (EnumSourcePasswordsKeys)(rowshared.Field<int>(StringTable.Get(-434686019))) },
                        { StringTable.Get(-434694713), (EnumSourcePasswordsKeys)(rowshared.Field<int>(StringTable.Get(-434686045))) },
                        { StringTable.Get(-434694684), ReadKeyField(StringTable.Get(-434686019)) },
                        { StringTable.Get(-434694727), ReadKeyField(StringTable.Get(-434686045)) },
                        { StringTable.Get(-434694575), NewContentDT },
                        { StringTable.Get(-434694592), new HlaviceHIE(headUserArea) },
                        { StringTable.Get(-434694543), new PARAM.UserRequest(OnCommunicationEvent) },
                    };
            // The export path entry exists only when this setting equals exactly 1.
            if (rowshared.Field<int>(StringTable.Get(-434694553)) == 1) dictItems.Add(StringTable.Get(-434694639), ExportFolder + StringTable.Get(-434694653));

            // In the OEM_PAKISTAN variant, the second password source and key are overwritten with
            // the first ones, so both pairs carry identical values.
            if (AHoHASP.HASP.HaspInfo.VariantaSW == AHoHASP.HASP.HASP_Info.VARIANT_SW.OEM_PAKISTAN)
            {
                dictItems[StringTable.Get(-434694713)] = dictItems[StringTable.Get(-434694875)];
                dictItems[StringTable.Get(-434694727)] = dictItems[StringTable.Get(-434694684)];
            }

            // Mode 2 still reads DeviceTable row 0, but sets the same two entries that
            // CreateFileDriver sets, with ChannelDefaults.Value in place of a file path.
            if (rowshared.Field<int>(StringTable.Get(-434680132)) == 2)
            {
                dictItems[StringTable.Get(-434680273)] = StringTable.Get(-434685089);
                dictItems[StringTable.Get(-434694605)] = ChannelDefaults.Value;
            }

            // A non-null device field replaces the caller's sharingObjekt with its clone. If the
            // clone is not an ElgasIIDevice, `as` yields null and a new device is built from the
            // dictionary.
            if (device != null)
            {
                sharingObjekt = device.Clone() as ElgasIIDevice;
            }

            if (sharingObjekt == null)
                sharingObjekt = new Telves.Comms.Driver.DriverBase().CreateElgasIIDevice(dictItems);

            // The driver is kept in the DeviceDriver field, and the channel comes from it. The
            // cast throws InvalidCastException if Create returns another driver type.
            DeviceDriver = new Telves.Comms.Driver.DriverBase().Create(sharingObjekt, dictItems);
            channel = ((ElgasIIDriver)DeviceDriver).GetChannel();

            // The tunnel is appended only once, when a node is selected and the device has none
            // yet. The node's Tag must be a PARAM.ZARIZENIDATA or the cast throws.
            if (selectedNode != null && ((ElgasIIDriver)DeviceDriver).requestFactory.elgasIIDevice.Tunel == null)
                ((ElgasIIDriver)DeviceDriver).AppendTunel((PARAM.ZARIZENIDATA)selectedNode.Tag);

            return DeviceDriver;

        }


        /// <summary>
        /// Инициализирует driver для конкретного ELGAS II устройства.
        /// </summary>
        internal Telves.Comms.Core.Drivers.IDeviceDriver
          CreateFileDriver(out Telves.Comms.Core.Communication.ICommunicationChannel channel, string filePath)
        {
            // Same reset rule as CreateElgasIIDriver, but here it runs before any settings or
            // device row is read.
            if (Config.Password == null &&
               Config.Id == 0)
                ResetSettings();

            ContentDT NewContentDT = new ContentDT
            {
                destinationDT = ArchiveFolder,
                typeNameDT = TYPE_NAME_DT.DT_HW_ORION_CM3
            };


            // Port and protocol values always come from DeviceTable row 0, whatever the login
            // state or mode. Four entries that CreateElgasIIDriver reads from the device row are
            // not set here.
            DataRow rowshared = SettingsTable.Rows[0];
            DataRow rowisUSB = DeviceTable.Rows[0];
            var dictItems = new Dictionary<string, object>() {
                { StringTable.Get(-434680273), StringTable.Get(-434685089) },
                { StringTable.Get(-434694605), filePath},
                { StringTable.Get(-434694992), (ushort) rowisUSB.Field<int>(StringTable.Get(-434680209)) },
                { StringTable.Get(-434695006), (byte) rowisUSB.Field<int>(StringTable.Get(-434680290)) },
                { StringTable.Get(-434680119), CommonParam.selectProtocolFromString(DeviceTable.Rows[0].Field<string>(StringTable.Get(-434680119))) },
                { StringTable.Get(-434694823), rowisUSB.Field<int>(StringTable.Get(-434680251)) },
                { StringTable.Get(-434694785), rowisUSB.Field<int>(StringTable.Get(-434680257)) },
                { StringTable.Get(-434694813), (EnumKey)(rowshared.Field<int>(StringTable.Get(-434686115))) },
                { StringTable.Get(-434694884), GetKeyBytes() },
                { StringTable.Get(-434694902), rowshared.Field<bool>(StringTable.Get(-434685961)) },
                { StringTable.Get(-434694908), OemVersion },
                { StringTable.Get(-434694859), ConfirmOnUiThread() },
                { StringTable.Get(-434694875), (EnumSourcePasswordsKeys)(rowshared.Field<int>(StringTable.Get(-434686019))) },
                { StringTable.Get(-434694713), (EnumSourcePasswordsKeys)(rowshared.Field<int>(StringTable.Get(-434686045))) },
                { StringTable.Get(-434694684), ReadKeyField(StringTable.Get(-434686019)) },
                { StringTable.Get(-434694727), ReadKeyField(StringTable.Get(-434686045)) },
                { StringTable.Get(-434694575), NewContentDT  },
                { StringTable.Get(-434694592), new HlaviceHIE(headUserArea)},
                { StringTable.Get(-434694543), new PARAM.UserRequest(OnCommunicationEvent)},
            };

            if (rowshared.Field<int>(StringTable.Get(-434694553)) == 1)
            {
                dictItems.Add(StringTable.Get(-434694639), ExportFolder + StringTable.Get(-434694653));
            }

            // This Create overload gets no device object, so no clone and no tunnel are involved.
            DeviceDriver = new Telves.Comms.Driver.DriverBase().Create(dictItems);
            channel = ((ElgasIIDriver)DeviceDriver).GetChannel();

            ((FileCommunicationInterface)channel.CommunicationInterface).OnStepUserRequest += OnSettingsRowChanged;
            ((FileCommunicationInterface)channel.CommunicationInterface).Step += ChannelDefaults.StepHandler;

            return DeviceDriver;
        }
        #endregion

    }
}
