/*
 * Turns one row of the controller's devices table into an open channel and an ElgasII driver,
 * alongside small helper classes that each carry the state one UI action needs, most of them
 * holding the window as Owner. LoadDevicesAsync picks RS-232 or TCP parameters from the row,
 * attaches a file logger only when a settings flag is set, starts the connect, then fills the
 * device from the row and from settings row 0. The helpers open a trend view over read data, find
 * a station element by number, connect a channel, log timestamped text to a text box and a file,
 * read combo selections and parse a port value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using static AHoHASP.HASP;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Devices;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using Telves.Comms.Core.Logs;
using Telves.Comms.Win.Channels;

namespace App.ParamEditor
{
	public sealed partial class StationWindow : Window, IComponentConnector
	{
		private sealed class ScreenState
		{
			public StationWindow Owner;

			public structReadData ReadData;

			internal void ShowSettingsWindow()
			{
				// paramTree is taken from the same read data that the trend window is built from,
				// so the window's tree and table stay consistent.
				Owner.paramTree = ReadData.souborDT.treeStructure;
				TrendWindow trendWindow = new TrendWindow(Owner.Controller, PARAM.CreateActualStructureFromContentDT(ReadData.souborDT, false));
				Owner.hostWindow = trendWindow;
				Owner.parameterTable = trendWindow.SourceTable;
				trendWindow.ResizeMode = ResizeMode.CanResize;
				trendWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
				// The window is sized to 80% of the primary screen in each direction; for example,
				// a 1080-pixel-high screen gives 864.
				trendWindow.Height = SystemParameters.PrimaryScreenHeight * 0.8;
				trendWindow.Width = SystemParameters.PrimaryScreenWidth * 0.8;
				trendWindow.toolbarGrid.Visibility = Visibility.Collapsed;
				trendWindow.actionColumn.Visibility = Visibility.Collapsed;
				double num = 1.3;
				// This is a layout transform rather than a render transform, so the grid is scaled
				// by 1.3 on both axes before layout and the surrounding layout adjusts to the
				// larger size.
				trendWindow.valuesGrid.LayoutTransform = new ScaleTransform(num, num);
				trendWindow.Show();
				trendWindow.Activate();
			}

			/// <summary>
			/// This cast throws if DetailContent holds anything other than a TimerControl.
			/// </summary>
			internal void MarkReady()
			{
				((TimerControl)Owner.DetailContent.Content).IsActive = true;
			}

			internal void SetLoadingOff()
			{
				Owner.LoadStations(false);
			}
		}

		/// <summary>
		/// Opens the channel of the devices-table row that requestCount names and builds its driver.
		/// There are no awaits here, so the task completes at once.
		/// </summary>
		internal async Task<DeviceConnection> LoadDevicesAsync()
		{
			DataTable table = Controller.DevicesTable;
			int rowIndex = requestCount;
			ILogger logger = null;
			string logFileName;
			CommunicationChannelParamsBase channelParams;
			ICommunicationChannel channel;
			// Only an exact match with the fixed value selects TCP; any other value, including
			// null, goes to the RS-232 branch. Each branch also picks its own log file name.
			if (table.Rows[rowIndex].Field<string>(StringLookup.ws(-787214775)) != StringLookup.ws(-787190034))
			{
				logFileName = StringLookup.ws(-787183626);
				channelParams = Controller.CreateRs232Params(table, rowIndex);
			}
			else
			{
				logFileName = StringLookup.ws(-787183637);
				channelParams = Controller.CreateTcpParams(table, rowIndex);
			}
			// Settings row 0 must exist. Logging is on only when the flag equals 1; otherwise
			// logger stays null, and that null is also handed to the driver at creation.
			if (Controller.SettingsTable.Rows[0].Field<int>(StringLookup.ws(-787190060)) == 1)
			{
				logger = new TextFileLogger(Controller.ArchiveFolder + logFileName);
				channel = channelFactory.Create(channelParams, logger);
			}
			else
			{
				channel = channelFactory.Create(channelParams, (ILogger)null);
			}
			// The connect is started before the device is built, using the same table and row
			// index.
			StartConnectTask(channel, table, rowIndex);
			ElgasIIDevice device = new ElgasIIDevice();
			// The casts are unchecked, so out-of-range column values wrap; for example, a port of
			// 300 becomes byte 44.
			device.Address = new ushort?((ushort)table.Rows[rowIndex].Field<int>(StringLookup.ws(-787214455)));
			device.Port = new byte?((byte)table.Rows[rowIndex].Field<int>(StringLookup.ws(-787214726)));
			device.Password = string.Empty;
			device.PasswordID = 801;
			device.ProtocolType = Controller.GetProtocolFromRow(table, rowIndex);
			device.MaxReadingErrorsCountInLine = table.Rows[rowIndex].Field<int>(StringLookup.ws(-787214441));
			device.MaxDataLength = table.Rows[rowIndex].Field<int>(StringLookup.ws(-787214759));
			device.ID_KEY = (KeyManager.EnumKey)Controller.SettingsTable.Rows[0].Field<int>(StringLookup.ws(-787216030));
			device.Kryptuj = Controller.SettingsTable.Rows[0].Field<bool>(StringLookup.ws(-787215916));
			device.ProgramOEM = Controller.OemVersion;
			device.smartRead = false;
			device.souborDT = new ContentDT
			{
				destinationDT = Settings.DataDirectory,
				typeNameDT = TYPE_NAME_DT.ElgasIIDriver
			};
			device.SourceUserPasswordsKeys = (EnumSourcePasswordsKeys)Controller.SettingsTable.Rows[0].Field<int>(StringLookup.ws(-787215982));
			device.SourceFactoryPasswordsKeys = (EnumSourcePasswordsKeys)Controller.SettingsTable.Rows[0].Field<int>(StringLookup.ws(-787206231));
			// These use the same two settings columns as the enum casts above, but the values are
			// read through ReadKeyField.
			device.UserAccesToSourcePasswordsKeys = Controller.ReadKeyField(StringLookup.ws(-787215982));
			device.FactoryAccesToSourcePasswordsKeys = Controller.ReadKeyField(StringLookup.ws(-787206231));
			DeviceConnection result = default(DeviceConnection);
			result.Channel = channel;
			// Progress reports from the driver are routed to HandleProgressChanged.
			result.Driver = new DeviceDriverFactory().Create(device, channel.CommunicationInterface, logger, new PARAM.UserRequest(HandleProgressChanged));
			return result;
		}

		private sealed class StationFinder
		{
			public StationWindow Owner;

			public uint StationNumber;

			public StationElement FoundStation;

			/// <summary>
			/// Performs a linear scan that stops at the first match; FoundStation is left untouched
			/// if nothing matches. The match is on exact text, so StationNumber 42 matches "42" but
			/// not "042".
			/// </summary>
			internal void FindStation()
			{
				int k = 0;
				while (k < Owner.ListPanel.Children.Count)
				{
					if (Owner.ListPanel.Children[k] is StationElement && ((StationElement)Owner.ListPanel.Children[k]).stationVC == StationNumber.ToString())
					{
						FoundStation = (StationElement)Owner.ListPanel.Children[k];
						break;
					}
					k++;
				}
			}
		}

		private sealed class ChannelProcessor
		{
			public StationWindow Owner;

			public ICommunicationChannel Channel;

			public DataTable Table;

			public int Index;

			internal void ProcessChannel()
			{
				Owner.ConnectChannel(Channel, Table, Index);
			}
		}

		private sealed class LogWriter
		{
			public StationWindow Owner;

			public string Prefix;

			public string Message;

			/// <summary>
			/// A separator is added first only when the box already has text, which keeps entries
			/// from running together. The timestamp format comes from configuration.
			/// </summary>
			internal void WriteLog()
			{
				string text = string.Empty;
				bool num = Owner.SearchTextBox.Text != string.Empty;
				if (num)
				{
					Owner.SearchTextBox.Text += StringLookup.ws(-787202603);
				}
				// With a prefix, the entry is timestamp, joiner, prefix, joiner, message; without
				// one, it is timestamp, joiner, message.
				bool flag = Prefix != string.Empty;
				if (flag)
				{
					text = DateTime.Now.ToString(MainApplication.GetConfigValueB()) + StringLookup.ws(-787171816) + Prefix + StringLookup.ws(-787183479) + Message;
				}
				else
				{
					text = text + DateTime.Now.ToString(MainApplication.GetConfigValueB()) + StringLookup.ws(-787202224) + Message;
				}
				Owner.SearchTextBox.Text += text;
				Owner.SearchTextBox.ScrollToEnd();
				// The lock is static, so appends from every window are serialized. Any failure of
				// the file append is ignored, and the on-screen entry remains.
				lock (StationWindow.archiveLock)
				{
					try
					{
						File.AppendAllText(Owner.Settings.DataDirectory + StringLookup.ws(-787183754), text + Environment.NewLine);
					}
					catch
					{
					}
				}
			}
		}

		private sealed class CommandRequest
		{
			public COMMAND SelectedCommand;

			public StationWindow Owner;

			internal void ReadSelectedCommand()
			{
				// Reading Tag throws if no item is selected.
				SelectedCommand = (COMMAND)((ComboBoxItem)Owner.PortCombo.SelectedItem).Tag;
			}
		}

		private sealed class DeviceRequest
		{
			public ElgasIIDevice Device;

			public MessageContext Owner;

			internal void AddStationElement()
			{
				StationElement stationElement = new StationElement(Owner.Holder.Owner.Controller);
				// The window is reached through Owner.Holder.Owner. The element is labelled with
				// the device's number converted to text, which is the form FindStation compares
				// against.
				stationElement.stationVC = Device.InformaceZabezpeceniPristroj.VyrobniCisloPristroje.ToString();
				Owner.Holder.Owner.ListPanel.Children.Add(stationElement);
			}
		}

		private sealed class SubCommandRequest
		{
			public SUB_COMMAND SelectedSubCommand;

			public StationWindow Owner;

			internal void ReadSelectedSubCommand()
			{
				SelectedSubCommand = (SUB_COMMAND)((ComboBoxItem)Owner.BaudCombo.SelectedItem).Tag;
			}
		}

		[Serializable]
		private sealed class CursorReset
		{
			/// <summary>
			/// Holds one shared instance plus static delegate slots. ResetCursor clears the
			/// override so that per-control cursors apply again.
			/// </summary>
			public static readonly CursorReset Instance = new CursorReset();

			public static Action CachedAction1;

			public static Action CachedAction2;

			public static Action CachedAction3;

			public static Func<string, DateTime> CachedDateParser;

			internal void ResetCursor()
			{
				Mouse.OverrideCursor = null;
			}
		}

		private sealed class ByteParser
		{
			public byte Value;

			public StationWindow Owner;

			internal void ParseByteValue()
			{
				// Throws FormatException on non-numeric text and OverflowException above 255; for
				// example, "300" fails.
				Value = Convert.ToByte(Owner.PortTextBox.Text);
			}
		}
	}
}
