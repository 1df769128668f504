using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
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
		private sealed partial class ReadDataMachine : IAsyncStateMachine
		{
			void IAsyncStateMachine.MoveNext()
			{
				int state = State;
				try
				{
					// A state outside 0..4 means a fresh start, not a resume, so the log box is
					// cleared only once per run.
					if (state < 0 || state > 4)
					{
						Owner.SearchTextBox.Text = string.Empty;
					}
					try
					{
						if (Continue(ref state))
						{
							return;
						}
					}
					catch (Exception ex)
					{
						// Errors from the read steps go to iis, and the task still completes
						// normally. Only an error outside that block, such as one thrown by iis
						// itself, faults the task.
						Exception = ex;
						Owner.Controller.iis(Exception, true);
					}
				}
				catch (Exception exception_)
				{
					State = -2;
					Builder.SetException(exception_);
					return;
				}
				State = -2;
				Builder.SetResult();
			}

			private bool Continue(ref int state)
			{
				switch (state)
				{
				case 0:
				{
					TaskAwaiter<List<DeviceConnection>> awaiter = EntriesAwaiter;
					EntriesAwaiter = default(TaskAwaiter<List<DeviceConnection>>);
					State = state = -1;
					// Once the entry list is done, the selected-device path runs. ReadSelected
					// returns false at once unless the seventh or eighth button started this run.
					return StoreEntries(awaiter, ref state) || ReadSelected(ref state);
				}
				case 1:
				{
					TaskAwaiter<structReadData> awaiter = ReadAwaiter;
					ReadAwaiter = default(TaskAwaiter<structReadData>);
					State = state = -1;
					awaiter.GetResult();
					// The resumed loop has no increment of its own, so without this step the
					// awaited device would be read again.
					EntryIndex++;
					return ReadEntries(ref state) || ReadSelected(ref state);
				}
				case 2:
				{
					TaskAwaiter<DeviceConnection> awaiter = EntryAwaiter;
					EntryAwaiter = default(TaskAwaiter<DeviceConnection>);
					State = state = -1;
					return ReadDevice(awaiter, ref state);
				}
				case 3:
				case 4:
				{
					TaskAwaiter<structReadData> awaiter = ReadAwaiter;
					ReadAwaiter = default(TaskAwaiter<structReadData>);
					State = state = -1;
					awaiter.GetResult();
					// Drops the finished device so the machine does not hold it.
					CurrentEntry = default(DeviceConnection);
					return false;
				}
				default:
					return Start(ref state);
				}
			}

			private bool Start(ref int state)
			{
				Command = Owner.GetCommand();
				SubCommand = Owner.GetSubCommand();
				// Command 9 always travels with sub-command 524288, whatever the second combo
				// shows.
				if (Command == (COMMAND)9)
				{
					SubCommand = (SUB_COMMAND)524288;
				}
				if (Current == Owner.NinthActionButton)
				{
					((TimerControl)Owner.DetailContent.Content).IsActive = false;
					ErrorCount = 0;
					// Counts table rows whose flag column holds 1. A factory key skips the limit.
					// Otherwise the read runs only while the count is at most NumberOfUse: with
					// NumberOfUse 5, six flagged rows block it.
					for (RowIndex = 0; RowIndex < Owner.Controller.hve.Rows.Count; RowIndex++)
					{
						if (Owner.Controller.hve.Rows[RowIndex].Field<int>(StringLookup.ws(-787191002)) == 1)
						{
							ErrorCount++;
						}
					}
					if (HaspInfo.jeTovarniKlic || !(ErrorCount > Owner.Controller.hym.NumberOfUse))
					{
						TaskAwaiter<List<DeviceConnection>> awaiter = Owner.hgd().GetAwaiter();
						if (!awaiter.IsCompleted)
						{
							State = state = 0;
							EntriesAwaiter = awaiter;
							ReadDataMachine machine = this;
							Builder.AwaitUnsafeOnCompleted(ref awaiter, ref machine);
							return true;
						}
						if (StoreEntries(awaiter, ref state))
						{
							return true;
						}
					}
					else
					{
						Owner.Log(Owner.destinationPath, string.Empty);
					}
				}
				return ReadSelected(ref state);
			}

			private bool StoreEntries(TaskAwaiter<List<DeviceConnection>> awaiter, ref int state)
			{
				Owner.deviceList = awaiter.GetResult();
				EntryIndex = 0;
				return ReadEntries(ref state);
			}

			private bool ReadEntries(ref int state)
			{
				for (; EntryIndex < Owner.deviceList.Count; EntryIndex++)
				{
					// When checked, each read is started and not awaited, so all devices are
					// queried at once and the loop ends before any finishes.
					if (Owner.IsCheckBoxChecked(Owner.EnableCheck))
					{
						Owner.hgh(Command, SubCommand, null, Owner.deviceList[EntryIndex]);
						continue;
					}
					TaskAwaiter<structReadData> awaiter = Owner.hgh(Command, SubCommand, null, Owner.deviceList[EntryIndex]).GetAwaiter();
					if (!awaiter.IsCompleted)
					{
						State = state = 1;
						ReadAwaiter = awaiter;
						ReadDataMachine machine = this;
						Builder.AwaitUnsafeOnCompleted(ref awaiter, ref machine);
						return true;
					}
					awaiter.GetResult();
				}
				return false;
			}

			private bool ReadSelected(ref int state)
			{
				if (Current != Owner.SeventhActionButton && Current != Owner.EighthActionButton)
				{
					return false;
				}
				// CreateDeviceStateMachine takes its row index from requestCount, so this must be
				// set before the load. With no selection it is -1, and the row lookup throws.
				Owner.requestCount = Owner.dataGrid.SelectedIndex;
				TaskAwaiter<DeviceConnection> awaiter = Owner.LoadDevicesAsync().GetAwaiter();
				if (!awaiter.IsCompleted)
				{
					State = state = 2;
					EntryAwaiter = awaiter;
					ReadDataMachine machine = this;
					Builder.AwaitUnsafeOnCompleted(ref awaiter, ref machine);
					return true;
				}
				return ReadDevice(awaiter, ref state);
			}

			private bool ReadDevice(TaskAwaiter<DeviceConnection> awaiter, ref int state)
			{
				CurrentEntry = awaiter.GetResult();
				// The list is replaced, so later code sees only this one device.
				Owner.deviceList = new List<DeviceConnection>();
				Owner.deviceList.Add(CurrentEntry);
				bool seventh = Current == Owner.SeventhActionButton;
				TaskAwaiter<structReadData> readAwaiter;
				if (seventh)
				{
					// The seventh button ignores both combos and always sends command 9 with
					// sub-command 524288.
					readAwaiter = Owner.hgh((COMMAND)9, (SUB_COMMAND)524288, null, Owner.deviceList[0]).GetAwaiter();
				}
				else
				{
					readAwaiter = Owner.hgh(Command, SubCommand, null, Owner.deviceList[0]).GetAwaiter();
				}
				if (!readAwaiter.IsCompleted)
				{
					// States 3 and 4 resume the same way; they only record which button started
					// the read.
					State = state = seventh ? 3 : 4;
					ReadAwaiter = readAwaiter;
					ReadDataMachine machine = this;
					Builder.AwaitUnsafeOnCompleted(ref readAwaiter, ref machine);
					return true;
				}
				readAwaiter.GetResult();
				CurrentEntry = default(DeviceConnection);
				return false;
			}

			[DebuggerHidden]
			void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine k)
			{
			}
		}

		private sealed class ScreenState
		{
			public StationWindow Owner;

			public structReadData ReadData;

			internal void ShowSettingsWindow()
			{
				Owner.paramTree = ReadData.souborDT.treeStructure;
				TrendWindow trendWindow = new TrendWindow(Owner.Controller, PARAM.CreateActualStructureFromContentDT(ReadData.souborDT, false));
				Owner.hostWindow = trendWindow;
				Owner.parameterTable = trendWindow.SourceTable;
				trendWindow.ResizeMode = ResizeMode.CanResize;
				trendWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
				// On a 1920×1080 screen this gives a 1536×864 window.
				trendWindow.Height = SystemParameters.PrimaryScreenHeight * 0.8;
				trendWindow.Width = SystemParameters.PrimaryScreenWidth * 0.8;
				trendWindow.toolbarGrid.Visibility = Visibility.Collapsed;
				trendWindow.actionColumn.Visibility = Visibility.Collapsed;
				double num = 1.3;
				// Content is enlarged by 1.3 on both axes, on top of the window size.
				trendWindow.dst.LayoutTransform = new ScaleTransform(num, num);
				trendWindow.Show();
				trendWindow.Activate();
			}

			internal void MarkReady()
			{
				((TimerControl)Owner.DetailContent.Content).IsActive = true;
			}

			internal void SetLoadingOff()
			{
				Owner.LoadStations(false);
			}
		}

		private sealed class CreateDeviceStateMachine : IAsyncStateMachine
		{
			public int State;

			public AsyncTaskMethodBuilder<DeviceConnection> Builder;

			public StationWindow Owner;

			private ICommunicationChannel Channel;

			private int RowIndex;

			private DataTable Table;

			private CommunicationChannelParamsBase ChannelParams;

			private ILogger Logger;

			private string LogFileName;

			private ElgasIIDevice Device;

			private DeviceConnection Result;

			/// <summary>
			/// There are no awaits here, so the task completes on the first MoveNext.
			/// </summary>
			void IAsyncStateMachine.MoveNext()
			{
				DeviceConnection k;
				try
				{
					Table = Owner.Controller.hve;
					RowIndex = Owner.requestCount;
					Logger = null;
					if (Table.Rows[RowIndex].Field<string>(StringLookup.ws(-787214775)) != StringLookup.ws(-787190034))
					{
						LogFileName = StringLookup.ws(-787183626);
						ChannelParams = Owner.Controller.igp(Table, RowIndex);
					}
					else
					{
						LogFileName = StringLookup.ws(-787183637);
						ChannelParams = Owner.Controller.igq(Table, RowIndex);
					}
					// A logger exists only when the settings flag is 1. The channel and the driver
					// then write to the same file.
					if (Owner.Controller.hvg.Rows[0].Field<int>(StringLookup.ws(-787190060)) == 1)
					{
						Logger = new TextFileLogger(Owner.Controller.hwk + LogFileName);
						Channel = Owner.channelFactory.Create(ChannelParams, Logger);
					}
					else
					{
						Channel = Owner.channelFactory.Create(ChannelParams, (ILogger)null);
					}
					Owner.StartConnectTask(Channel, Table, RowIndex);
					ElgasIIDevice elgasIIDevice = new ElgasIIDevice();
					// The casts are unchecked, so table values above 65535 (address) or 255 (port)
					// wrap instead of failing.
					elgasIIDevice.Address = new ushort?((ushort)Table.Rows[RowIndex].Field<int>(StringLookup.ws(-787214455)));
					elgasIIDevice.Port = new byte?((byte)Table.Rows[RowIndex].Field<int>(StringLookup.ws(-787214726)));
					elgasIIDevice.Password = string.Empty;
					elgasIIDevice.PasswordID = 801;
					elgasIIDevice.ProtocolType = Owner.Controller.ieu(Table, RowIndex);
					elgasIIDevice.MaxReadingErrorsCountInLine = Table.Rows[RowIndex].Field<int>(StringLookup.ws(-787214441));
					elgasIIDevice.MaxDataLength = Table.Rows[RowIndex].Field<int>(StringLookup.ws(-787214759));
					elgasIIDevice.ID_KEY = (KeyManager.EnumKey)Owner.Controller.hvg.Rows[0].Field<int>(StringLookup.ws(-787216030));
					elgasIIDevice.Kryptuj = Owner.Controller.hvg.Rows[0].Field<bool>(StringLookup.ws(-787215916));
					elgasIIDevice.ProgramOEM = Owner.Controller.hxe;
					elgasIIDevice.smartRead = false;
					elgasIIDevice.souborDT = new ContentDT
					{
						destinationDT = Owner.Settings.DataDirectory,
						typeNameDT = TYPE_NAME_DT.ElgasIIDriver
					};
					elgasIIDevice.SourceUserPasswordsKeys = (EnumSourcePasswordsKeys)Owner.Controller.hvg.Rows[0].Field<int>(StringLookup.ws(-787215982));
					elgasIIDevice.SourceFactoryPasswordsKeys = (EnumSourcePasswordsKeys)Owner.Controller.hvg.Rows[0].Field<int>(StringLookup.ws(-787206231));
					elgasIIDevice.UserAccesToSourcePasswordsKeys = Owner.Controller.ihz(StringLookup.ws(-787215982));
					elgasIIDevice.FactoryAccesToSourcePasswordsKeys = Owner.Controller.ihz(StringLookup.ws(-787206231));
					Device = elgasIIDevice;
					Result = default(DeviceConnection);
					Result.Channel = Channel;
					Result.Driver = new DeviceDriverFactory().Create(Device, Channel.CommunicationInterface, Logger, new PARAM.UserRequest(Owner.HandleProgressChanged));
					k = Result;
				}
				catch (Exception exception_)
				{
					// Fields are cleared on both exit paths so the finished machine does not keep
					// the channel or table alive.
					State = -2;
					Channel = null;
					Table = null;
					ChannelParams = null;
					Logger = null;
					LogFileName = null;
					Device = null;
					Result = default(DeviceConnection);
					Builder.SetException(exception_);
					return;
				}
				State = -2;
				Channel = null;
				Table = null;
				ChannelParams = null;
				Logger = null;
				LogFileName = null;
				Device = null;
				Result = default(DeviceConnection);
				Builder.SetResult(k);
			}

			[DebuggerHidden]
			void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine k)
			{
			}
		}

		private sealed class StationFinder
		{
			public StationWindow Owner;

			public uint StationNumber;

			public StationElement FoundStation;

			internal void FindStation()
			{
				int k = 0;
				// Takes the first element whose stationVC equals the decimal form of
				// StationNumber. FoundStation stays null when none matches.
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

			internal void WriteLog()
			{
				string text = string.Empty;
				bool num = Owner.SearchTextBox.Text != string.Empty;
				// The separator is added only when the box already has text, so the first line has
				// no leading separator.
				if (num)
				{
					Owner.SearchTextBox.Text += StringLookup.ws(-787202603);
				}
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
				// The lock keeps appends from several writers from interleaving. Write failures
				// are ignored, and the box still shows the line.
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
				// The selected item's Tag must hold a boxed COMMAND, or the cast throws. With no
				// selection this throws as well.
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
			public static readonly CursorReset Instance = new CursorReset();

			public static Action CachedAction1;

			public static Action CachedAction2;

			public static Action CachedAction3;

			public static Func<string, DateTime> CachedDateParser;

			internal void ResetCursor()
			{
				// Null drops the override, so each element's own cursor shows again.
				Mouse.OverrideCursor = null;
			}
		}

		private sealed class ByteParser
		{
			public byte Value;

			public StationWindow Owner;

			internal void ParseByteValue()
			{
				// Text above 255 or non-numeric throws; a null text gives 0.
				Value = Convert.ToByte(Owner.PortTextBox.Text);
			}
		}
	}
}
