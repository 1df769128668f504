/*
 * Builds the ELGAS II device connection for the station row at currentRowIndex and holds small
 * helper classes, each with a few fields and one method, that read a control, parse typed input,
 * match items or update window state. LoadDriverAsync collects station columns, the first archive
 * row and AppState settings into one parameter dictionary, has DriverBase create the driver from
 * it, and pairs that driver with its channel. Most helpers reach the window through an owner field
 * (GridRefresher and StationStatusUpdater through other owner types), so owner must be set before
 * their method runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO.Ports;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using CommonCore;
using Telves.Comms.Core;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Devices;
using Telves.Comms.Core.Drivers;

using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Drivers.ElgasII;

namespace App.Configuration
{
    public sealed partial class CommunicationWindow : Window
    {
        /// <summary>
        /// Reads the selected station row and the first ArchiveTable2 row, so both tables must hold
        /// those rows or the indexers throw before any driver is created.
        /// </summary>
        private async Task<DeviceConnection> LoadDriverAsync()
        {
            // The DT content tells the driver where to write its output (the client directory) and
            // which file type to produce.
            ContentDT contentDT = new ContentDT();
            contentDT.destinationDT = Client.DirectoryPath;
            contentDT.typeNameDT = TYPE_NAME_DT.TYPE_ELGAS_II;
            DataRow dataRow = AppState.StationTable.Rows[currentRowIndex];
            // The driver reads its settings from these keys, so a renamed key silently changes
            // what the driver receives.
            Dictionary<string, object> driverParams = new Dictionary<string, object>
            {
                { "UsingLongFrame", false },
                { "TypeCommunication", dataRow.Field<string>("TypeCommunication") == "Indirecta" ? CommunicationInterfaceType.InDirectCommunicationInterface : CommunicationInterfaceType.DirectCommunicationInterface },
                { "Concentrator", dataRow.Field<string>("Concentrator") },
                { "CommunicationPort", int.Parse(dataRow.Field<string>("CommunicationPort") ?? "") },
                { "BaudRate", dataRow.Field<int>("BaudRate") },
                { "StationAddress", dataRow.Field<string>("StationAddress") },
                { "DataBitsSerial", (ushort)dataRow.Field<int>("DataBits") },
                { "ParitySerial", (byte)(Parity)dataRow.Field<int>("Parity") },
                { "Date", string.Empty },
                { "PowerReadingFrequency", (ushort)801 },
                { "Protocolo", CommonParam.selectProtocolFromString(AppState.StationTable.Rows[currentRowIndex].Field<string>("Protocolo")) },

                { "Version", dataRow.Field<int>("makeVersion") },
                { "MakeCode", dataRow.Field<int>("ModelCode") },
                { "SerialKeyType", (KeyManager.EnumKey)AppState.ArchiveTable2.Rows[0].Field<int>(TextLookup.Get(-103284035)) },
                { "EmisorID", AppState.ArchiveTable2.Rows[0].Field<bool>(TextLookup.Get(-103284221)) },
                { "SerialSetting", AppState.OemVersion },
                { "CargarSiguiente", false },
                { "SourcePasswordKey", (EnumSourcePasswordsKeys)AppState.ArchiveTable2.Rows[0].Field<int>(TextLookup.Get(-103284147)) },
                { "DestinationPasswordKey", (EnumSourcePasswordsKeys)AppState.ArchiveTable2.Rows[0].Field<int>(TextLookup.Get(-103284129)) },
                { "passwordlevel1", AppState.ReadFieldByIndex(TextLookup.Get(-103284147)) },
                { "passwordlevel2", AppState.ReadFieldByIndex(TextLookup.Get(-103284129)) },
                { "DT", contentDT },
                { "userRequest", new UserRequest(OnUserRequest) },
            };
            // Added after the initializer because it reads the TypeCommunication entry built
            // above: indirect stations get COMERCIAL_2012.json, all others COMERCIAL_2023.json.
            driverParams.Add("PathFromFile", (CommunicationInterfaceType)driverParams["TypeCommunication"] != CommunicationInterfaceType.InDirectCommunicationInterface ? AppState.DataFolder + @"\SC2JAMP\COMERCIAL_2023.json" : AppState.DataFolder + @"\SC2JAMP\COMERCIAL_2012.json");

            // Create a new driver instance with the specified parameters.
            IDeviceDriver driver = new Telves.Comms.Driver.DriverBase().Create(driverParams);
            // The cast assumes Create returned an ElgasIIDriver; any other driver type throws
            // here.
            return new DeviceConnection
            {
                Driver = driver,
                Channel = ((ElgasIIDriver)driver).GetChannel()
            };
        }

        private sealed class QueueContext
        {
            public CommunicationWindow owner;
            public int value;

            /// <summary>
            /// If parsing commentBox reports an error, value keeps what it held before, 0 when new;
            /// otherwise the parsed value is cast to int.
            /// </summary>
            internal void CaptureValue()
            {
                if (!owner.AppState.ParseField(owner.commentBox, default(ViewModes.FieldKind)).HasError)
                {
                    value = (int)owner.AppState.ParseField(owner.commentBox, default(ViewModes.FieldKind)).Value;
                }
            }
        }

        private sealed class GridRefresher
        {
            public ActualStructure structure;
            public DataTable dataTable;
            public DateTime timestamp;
            public TextCopier owner;

            /// <summary>
            /// Fills the progress window from the captured structure and table, then adds the chart
            /// points for the captured timestamp.
            /// </summary>
            internal void Refresh()
            {
                CommunicationWindow window = owner.Session.owner;
                window.progressWindow.Title = window.BuildStatusReport(structure.ActualInformation);
                window.progressWindow.ValuesGrid.ItemsSource = dataTable.DefaultView;
                // Detaching before attaching keeps ColorizeRow attached exactly once however often
                // Refresh runs, so rows are not coloured twice.
                window.progressWindow.ValuesGrid.LoadingRow -= window.ColorizeRow;
                window.progressWindow.ValuesGrid.LoadingRow += window.ColorizeRow;
                window.progressWindow.AddChartPoints(structure, timestamp);
            }
        }

        private sealed class TypeFilter
        {
            public Enums.TYP typeToMatch;
            public Func<OBJEKTDATA, bool> predicate;

            /// <summary>
            /// True when the item's Typ equals typeToMatch, checked through In with a one-element
            /// array.
            /// </summary>
            internal bool Matches(OBJEKTDATA item)
            {
                return Enums.In<Enums.TYP>(item.Typ, new Enums.TYP[] { typeToMatch });
            }
        }

        private sealed class SubCommandReader
        {
            public SUB_COMMAND subCommand;
            public CommunicationWindow owner;

            /// <summary>
            /// Assumes ArgumentCombo has a selected ComboBoxItem whose Tag holds a SUB_COMMAND;
            /// with no selection the cast fails.
            /// </summary>
            internal void ReadSubCommand()
            {
                subCommand = (SUB_COMMAND)((ComboBoxItem)owner.ArgumentCombo.SelectedItem).Tag;
            }
        }

        private sealed class ReadDataClosure
        {
            public CommunicationWindow owner;
            public COMMAND command;
            public SUB_COMMAND subCommand;
            public object[] parameters;
            public DeviceConnection context;

            /// <summary>
            /// Forwards the captured command, sub-command, parameters and connection to
            /// ExecuteCommand and returns its read result unchanged.
            /// </summary>
            internal structReadData Execute()
            {
                return owner.ExecuteCommand(command, subCommand, parameters, context);
            }
        }

        private sealed class PortContext
        {
            public CommunicationWindow owner;
            public int value;

            /// <summary>
            /// Same rule as QueueContext but reads valueBox: a parse error leaves value unchanged.
            /// </summary>
            internal void CaptureValue()
            {
                if (!owner.AppState.ParseField(owner.valueBox, default(ViewModes.FieldKind)).HasError)
                {
                    value = (int)owner.AppState.ParseField(owner.valueBox, default(ViewModes.FieldKind)).Value;
                }
            }
        }

        private sealed class RecordContext
        {
            public CommunicationWindow owner;
            public uint stationId;
            public StationPanel station;

            /// <summary>
            /// Compares stationId as decimal text with each panel's stationVC, e.g. 42 matches
            /// "42"; children that are not StationPanel are skipped.
            /// </summary>
            internal void FindStation()
            {
                for (int i = 0; i < owner.callersPanel.Children.Count; i++)
                {
                    StationPanel panel = owner.callersPanel.Children[i] as StationPanel;
                    if (panel != null && panel.stationVC == stationId.ToString())
                    {
                        // The first matching panel wins; with no match, station keeps its prior
                        // value, null when new.
                        station = panel;
                        break;
                    }
                }
            }
        }

        private sealed class NameMatcher
        {
            public string nameFragment;

            internal bool ContainsName(string name)
            {
                // string.Contains is ordinal and case-sensitive, so "abc" does not match "ABC",
                // and an empty fragment matches every name.
                return name.Contains(nameFragment);
            }
        }

        private sealed class CheckBoxContext
        {
            public CheckBox checkBox;
            public bool isChecked;

            internal void UpdateChecked()
            {
                // IsChecked is a nullable bool, so an indeterminate (null) box counts as
                // unchecked.
                if (checkBox.IsChecked == true)
                {
                    isChecked = true;
                }
                else
                {
                    isChecked = false;
                }
            }
        }

        /// <summary>
        /// The protocol list's index, read on the UI thread for GetProtocol (pageCombo, the list
        /// SetStatusTexts switches the address boxes by).
        /// </summary>
        private sealed class SelectedIndexCapture
        {
            public CommunicationWindow owner;
            public int selectedIndex;

            internal void CaptureSelection()
            {
                selectedIndex = owner.pageCombo.SelectedIndex;
            }
        }

        /// <summary>
        /// The node address typed in endAddressBox; text that is no ushort leaves 0.
        /// </summary>
        private sealed class UShortInputParser
        {
            public CommunicationWindow owner;
            public ushort value;

            internal void ParseValue()
            {
                // TryParse writes 0 on failure, overwriting any earlier value, e.g. "70000" is
                // above ushort range and gives 0.
                ushort.TryParse(owner.endAddressBox.Text, out value);
            }
        }

        /// <summary>
        /// The device id typed in startAddressBox; text that is no byte leaves 0.
        /// </summary>
        private sealed class ByteInputParser
        {
            public CommunicationWindow owner;
            public byte value;

            internal void ParseByte()
            {
                // "300" exceeds byte range, so value becomes 0, overwriting any earlier value.
                byte.TryParse(owner.startAddressBox.Text, out value);
            }
        }

        /// <summary>
        /// Reads one LM_ file of the desktop folder by its index (OnBrowseClick runs one per file).
        /// </summary>
        private sealed class ItemNameSetter
        {
            public CommunicationWindow owner;
            public int index;

            internal void SendItemName()
            {
                // The index goes to ExecuteDeviceCommand as decimal text, e.g. 3 becomes "3".
                owner.ExecuteDeviceCommand(index.ToString());
            }
        }

        /// <summary>
        /// Marks the station of a finished command as done: its serial, the file read and step 0.
        /// </summary>
        private sealed class StationStatusUpdater
        {
            public ProgressState owner;
            public StationPanel state;

            internal void ApplyStationStatus()
            {
                // D10 pads the serial number to ten digits, e.g. 12345 is shown as 0000012345.
                state.stationAction = CommonCore.Properties.Resources.sDokonceno + ": " + owner.Device.InformaceZabezpeceniPristroj.VyrobniCisloPristroje.ToString("D10") + " !";
                state.stationPathDT = owner.Device.souborDT.fullNameDT;
                // Step 0 resets the panel's step counter once the command has finished.
                state.stationStep = 0;
            }
        }
    }
}
