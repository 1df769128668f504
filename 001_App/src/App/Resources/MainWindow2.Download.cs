/*
 * Connects to a station and runs reads from it for the main window. LoadDownloadAsync reads one
 * row of the controller's settings table, opens a serial or TCP channel with optional file
 * logging, and builds the device driver only after the connect finishes. ConnectSocketAsync turns
 * a new TCP socket into a session and reads with the command and subcommand chosen in the combo
 * boxes. The nested classes each carry the fields one small UI or logging step needs and run it as
 * a single method. The two log writers share the static channelLock around their file appends.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Devices;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using Telves.Comms.Core.Logs;
using Telves.Comms.Win.Channels;
using Telves.Comms.Win.Communication;

namespace App.Resources
{
	public sealed partial class MainWindow2 : Window
	{
		/// <summary>
		/// Opens the channel of the station row retryCount (the row LoadResultsAsync or the
		/// selected grid row sets) and builds its driver: serial or TCP parameters as the row's
		/// column says, a file log when the settings ask for one, the device from the row and the
		/// settings. The device is built only after the connect has finished; a connect failure
		/// faults the task before any driver is made.
		/// </summary>
		private async Task<MainWindow2.DeviceContext> LoadDownloadAsync()
		{
			DataTable table = this.controller.ExtraSettings;
			int rowIndex = this.retryCount;
			ILogger logger = null;
			string logFileName;
			CommunicationChannelParamsBase channelParams;
			// A null or any other value in this column picks serial; only the one matching value
			// picks TCP.
			if (table.Rows[rowIndex].Field<string>(ResourceLookup.jl(1752821680)) != ResourceLookup.jl(1752796938))
			{
				logFileName = ResourceLookup.jl(1752759606);
				channelParams = this.controller.CreateSerialParams(table, rowIndex);
			}
			else
			{
				logFileName = ResourceLookup.jl(1752759745);
				channelParams = this.controller.CreateTcpParams(table, rowIndex);
			}
			ICommunicationChannel channel;
			// Row 0 of the config table holds global switches. Only the value 1 turns file logging
			// on; otherwise logger stays null and that null also reaches the driver factory below.
			if (this.controller.ConfigTable.Rows[0].Field<int>(ResourceLookup.jl(1752796956)) == 1)
			{
				// The folder and file name are joined with no separator, so BackupFolder must end
				// with one for the log to land inside it.
				logger = new TextFileLogger(this.controller.BackupFolder + logFileName);
				channel = this.channelFactory.Create(channelParams, logger);
			}
			else
			{
				channel = this.channelFactory.Create(channelParams, null);
			}
			// Awaited first so a failed connect ends the method before any device or driver
			// exists.
			await this.RunConnectInBackground(channel, table, rowIndex);
			// The casts are unchecked by default and keep only the low bits. An address of 70000
			// becomes 4464 as a ushort, and a port of 300 becomes 44 as a byte.
			ElgasIIDevice device = new ElgasIIDevice
			{
				Address = (ushort)table.Rows[rowIndex].Field<int>(ResourceLookup.jl(1752821744)),
				Port = (byte)table.Rows[rowIndex].Field<int>(ResourceLookup.jl(1752821639)),
				Password = string.Empty,
				PasswordID = 801,
				ProtocolType = this.controller.GetProtocol(table, rowIndex),
				MaxReadingErrorsCountInLine = table.Rows[rowIndex].Field<int>(ResourceLookup.jl(1752821738)),
				MaxDataLength = table.Rows[rowIndex].Field<int>(ResourceLookup.jl(1752821664)),
				ID_KEY = (KeyManager.EnumKey)this.controller.ConfigTable.Rows[0].Field<int>(ResourceLookup.jl(1752818847)),
				Kryptuj = this.controller.ConfigTable.Rows[0].Field<bool>(ResourceLookup.jl(1752818981)),
				ProgramOEM = this.controller.DeviceVersion,
				smartRead = false,
				souborDT = new ContentDT
				{
					destinationDT = this.settings.DataDirectory,
					typeNameDT = default(TYPE_NAME_DT)
				},
				SourceUserPasswordsKeys = (EnumSourcePasswordsKeys)this.controller.ConfigTable.Rows[0].Field<int>(ResourceLookup.jl(1752819183)),
				SourceFactoryPasswordsKeys = (EnumSourcePasswordsKeys)this.controller.ConfigTable.Rows[0].Field<int>(ResourceLookup.jl(1752813181)),
				UserAccesToSourcePasswordsKeys = this.controller.ReadFirstRowValue(ResourceLookup.jl(1752819183)),
				FactoryAccesToSourcePasswordsKeys = this.controller.ReadFirstRowValue(ResourceLookup.jl(1752813181))
			};
			MainWindow2.DeviceContext result = default(MainWindow2.DeviceContext);
			result.channel = channel;
			// The same logger, or null, goes to both the channel and the driver. Driver requests
			// come back through HandleChannelEvent.
			result.driver = new DeviceDriverFactory().Create(device, channel.CommunicationInterface, logger, new UserRequest(this.HandleChannelEvent));
			return result;
		}

		private sealed class BoolFetcher
		{
			public MainWindow2 Owner;

			public bool IsChecked;

			internal void SetCheckedFlag()
			{
				// Sets IsChecked only when the box is checked and never clears it. An unchecked or
				// indeterminate box leaves the earlier value.
				if (this.Owner.EnabledCheck.IsChecked.GetValueOrDefault() == true & this.Owner.EnabledCheck.IsChecked.HasValue)
				{
					this.IsChecked = true;
				}
			}
		}

		/// <summary>
		/// Values must already hold at least one slot. Both methods write the label text into slot
		/// 0 and throw if the label's Content is null.
		/// </summary>
		private sealed class ConfirmState
		{
			public object[] Values;

			public MainWindow2.ReadContext Owner;

			internal void CaptureContent()
			{
				this.Values[0] = this.Owner.Owner.FilePathLabel.Content.ToString();
			}

			internal void UpdateContent()
			{
				// An empty label keeps whatever slot 0 already holds, unlike CaptureContent, which
				// always overwrites it.
				if (this.Owner.Owner.FilePathLabel.Content.ToString() != string.Empty)
				{
					this.Values[0] = this.Owner.Owner.FilePathLabel.Content.ToString();
				}
			}
		}

		private sealed class ConnectionRequest
		{
			public MainWindow2 Owner;

			public uint StationNumber;

			public UserControl1 FoundStation;

			internal void FindStation()
			{
				// Scans the panel in order and stops at the first station control whose stationVC
				// equals the decimal text of StationNumber. With no match, FoundStation keeps its
				// previous value.
				for (int index = 0; index < this.Owner.MessagePanel.Children.Count; index++)
				{
					if (this.Owner.MessagePanel.Children[index] is UserControl1
						&& (this.Owner.MessagePanel.Children[index] as UserControl1).stationVC == this.StationNumber.ToString())
					{
						this.FoundStation = this.Owner.MessagePanel.Children[index] as UserControl1;
						break;
					}
				}
			}
		}

		[Serializable]
		private sealed class ActionCache
		{
			public static Action WaitCursorOn;

			public static Action WaitCursorOff;

			public static Action WaitCursorReset;

			public static Func<string, DateTime> DateParser;

			public static readonly MainWindow2.ActionCache Instance = new MainWindow2.ActionCache();

			/// <summary>
			/// Mouse.OverrideCursor applies to the whole application, so the wait cursor stays
			/// until one of the two methods below sets it back to null.
			/// </summary>
			internal void ShowWaitCursor()
			{
				Mouse.OverrideCursor = Cursors.Wait;
			}

			internal void ClearWaitCursor()
			{
				Mouse.OverrideCursor = null;
			}

			internal void ResetWaitCursor()
			{
				Mouse.OverrideCursor = null;
			}
		}

		private sealed class ReadDataClosure
		{
			public MainWindow2 Owner;

			public COMMAND Command;

			public SUB_COMMAND SubCommand;

			public object[] Parameters;

			public MainWindow2.DeviceContext Context;

			/// <summary>
			/// Lets the command run later as a delegate, using the values stored in the fields when
			/// the closure was filled.
			/// </summary>
			internal structReadData ReadData()
			{
				return this.Owner.ExecuteCommand(this.Command, this.SubCommand, this.Parameters, this.Context);
			}
		}

		private sealed class ErrorMessage
		{
			public MainWindow2 Owner;

			public string Keyword;

			public string Details;

			internal void WriteLog()
			{
				try
				{
					// hostAddress is used here as a file path. A missing file is created empty so
					// the read below can succeed.
					if (!File.Exists(this.Owner.hostAddress))
					{
						using (FileStream fileStream = File.Create(this.Owner.hostAddress))
						{
						}
					}
					string text = File.ReadAllText(this.Owner.hostAddress);
					// The whole file is searched for the keyword, so a keyword already present
					// anywhere in it is never logged again.
					if (!text.Contains(this.Keyword))
					{
						// Each line is the timestamp, the keyword and the details, joined by the
						// same separator.
						string line = DateTime.Now.ToString(MainApplication.GetSecondaryValue()) + ResourceLookup.jl(1752822661) + this.Keyword + ResourceLookup.jl(1752822661) + this.Details;
						lock (MainWindow2.channelLock)
						{
							try
							{
								File.AppendAllText(this.Owner.hostAddress, line + Environment.NewLine);
							}
							catch (Exception ex)
							{
								Console.WriteLine(ResourceLookup.jl(1752759640) + ex.Message);
							}
						}
					}
				}
				catch (Exception ex)
				{
					// Any failure is written to the console and swallowed, so callers never see
					// it.
					Console.WriteLine(ResourceLookup.jl(1752759577) + ex.Message);
				}
			}
		}

		private sealed class StationActionClosure
		{
			public UserControl1 Station;

			public MainWindow2.ConfigurationHolder Config;

			internal void SetStationAction()
			{
				// Builds the action text around the device's production serial number, points the
				// station at the data file and restarts its step count at 0.
				this.Station.stationAction = Strings.Message116() + ResourceLookup.jl(1752801998) + this.Config.device.InformaceZabezpeceniPristroj.VyrobniCisloPristroje.ToString(ResourceLookup.jl(1752759442)) + ResourceLookup.jl(1752816798);
				this.Station.stationPathDT = this.Config.device.souborDT.fullNameDT;
				this.Station.stationStep = 0u;
			}
		}

		private sealed class SubCommandClosure
		{
			public SUB_COMMAND SubCommand;

			public MainWindow2 Owner;

			internal void SelectSubCommand()
			{
				// Needs a ComboBoxItem to be selected whose Tag holds a SUB_COMMAND; otherwise the
				// cast throws.
				this.SubCommand = (SUB_COMMAND)((ComboBoxItem)this.Owner.SecondCombo.SelectedItem).Tag;
			}
		}

		private sealed class CheckBoxRequest
		{
			public CheckBox Box;

			public bool Flag;

			internal void UpdateFlag()
			{
				// Gives true only for a checked box. An unchecked box and an indeterminate (null)
				// box both give false.
				if (this.Box.IsChecked.GetValueOrDefault() == true & this.Box.IsChecked.HasValue)
				{
					this.Flag = true;
				}
				else
				{
					this.Flag = false;
				}
			}
		}

		private sealed class ModeRequest
		{
			public MainWindow2 Owner;

			public int Status;

			internal void ReadStatus()
			{
				// Status changes only when validation fails; it then takes the payload of a second
				// ValidateInput call. On success it keeps its old value.
				if (!this.Owner.controller.ValidateInput(this.Owner.SearchBox, default(ConfigTables.ColumnType)).isSuccess)
				{
					this.Status = (int)this.Owner.controller.ValidateInput(this.Owner.SearchBox, default(ConfigTables.ColumnType)).payload;
				}
			}
		}

		private sealed class ErrorLogClosure
		{
			public MainWindow2 Owner;

			public string Category;

			public string Message;

			internal void AppendError()
			{
				string text = string.Empty;
				// A separator goes in before the new entry only if the box already has text, so
				// the first entry starts without one.
				if (this.Owner.err.Text != string.Empty)
				{
					this.Owner.err.Text += ResourceLookup.jl(1752817403);
				}
				// A null Category is not equal to the empty string, so it takes this branch and
				// adds nothing where the category goes.
				if (this.Category != string.Empty)
				{
					text = DateTime.Now.ToString(MainApplication.GetSecondaryValue()) + ResourceLookup.jl(1752783567) + this.Category + ResourceLookup.jl(1752759459) + this.Message;
				}
				else
				{
					text += DateTime.Now.ToString(MainApplication.GetSecondaryValue()) + ResourceLookup.jl(1752816851) + this.Message;
				}
				this.Owner.err.Text += text;
				this.Owner.err.ScrollToEnd();
				// The file append is done under the same lock as ErrorMessage. Its errors are
				// swallowed, so the on-screen entry stays even when the file write fails.
				lock (MainWindow2.channelLock)
				{
					try
					{
						File.AppendAllText(this.Owner.settings.DataDirectory + ResourceLookup.jl(1752759478), text + Environment.NewLine);
					}
					catch
					{
					}
				}
			}
		}

		private sealed class CommandSelectionClosure
		{
			public COMMAND Command;

			public MainWindow2 Owner;

			internal void SelectCommand()
			{
				// Same precondition as SelectSubCommand: the selected item's Tag must hold a
				// COMMAND.
				this.Command = (COMMAND)((ComboBoxItem)this.Owner.CommandBox.SelectedItem).Tag;
			}
		}

		/// <summary>
		/// Reads from a station that has just connected, with the command and subcommand
		/// selected. When the first box is checked the read is started but not awaited, so this
		/// method finishes at once and exceptions thrown later by the read are not seen here.
		/// </summary>
		private async void ConnectSocketAsync(TcpSocket socket)
		{
			MainWindow2.DeviceContext result = this.CreateSession(socket);
			COMMAND command = this.GetCommand();
			SUB_COMMAND subCommand = this.GetSubCommand();
			if (this.IsAutoUpdateChecked(this.FirstCheck))
			{
				_ = this.ReadDataAsync(command, subCommand, null, result);
			}
			else
			{
				await this.ReadDataAsync(command, subCommand, null, result);
			}
		}

		private sealed class ItemUpdater
		{
			public UserControl1 Station;

			public string Action;

			public uint Step;

			public uint StepValue;

			internal void SetStationStep()
			{
				// The step number shown in the text and the stored stationStep come from separate
				// fields and may differ.
				this.Station.stationAction = this.Action + ResourceLookup.jl(1752816773) + this.Step.ToString() + ResourceLookup.jl(1752816798);
				this.Station.stationStep = this.StepValue;
			}
		}

		private sealed partial class ReadContext
		{
			/// <summary>
			/// ConfirmState reaches the window through this field (Owner.Owner).
			/// </summary>
			public MainWindow2 Owner;

			public structReadData ReadData;
		}
	}
}
