using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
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
		private sealed partial class ChannelLoader : IAsyncStateMachine
		{
			/// <summary>
			/// Resumes from State: 0 means the connect await has finished, any other value starts
			/// fresh. Both exits set -2 and null the captured fields so the table, channel and
			/// device are not held after the task ends.
			/// </summary>
			void IAsyncStateMachine.MoveNext()
			{
				int state = this.State;
				MainWindow2.DeviceContext loaded;
				try
				{
					TaskAwaiter awaiter;
					if (state != 0)
					{
						this.RowIndex = 0;
						this.Table = this.Owner.controller.cvi;
						this.RowIndex = this.Owner.retryCount;
						this.Logger = null;
						this.LogFileName = string.Empty;
						// This column test selects both the parameter builder and the log file
						// name; the two branches must stay paired.
						if (this.Table.Rows[this.RowIndex].Field<string>(ResourceLookup.jl(1752821680)) != ResourceLookup.jl(1752796938))
						{
							this.LogFileName = ResourceLookup.jl(1752759606);
							this.ChannelParams = this.Owner.controller.dgs(this.Table, this.RowIndex);
						}
						else
						{
							this.LogFileName = ResourceLookup.jl(1752759745);
							this.ChannelParams = this.Owner.controller.dgt(this.Table, this.RowIndex);
						}
						// File logging is on only when this flag in the first settings row is 1.
						// The same logger, or null, goes to the channel here and to the driver
						// below.
						if (this.Owner.controller.cvk.Rows[0].Field<int>(ResourceLookup.jl(1752796956)) == 1)
						{
							this.Logger = new TextFileLogger(this.Owner.controller.cwo + this.LogFileName);
							this.Channel = this.Owner.channelFactory.Create(this.ChannelParams, this.Logger);
						}
						else
						{
							this.Channel = this.Owner.channelFactory.Create(this.ChannelParams, null);
						}
						// The connect must finish before the device is built. GetResult rethrows a
						// connect failure, which skips driver creation.
						awaiter = this.Owner.RunConnectInBackground(this.Channel, this.Table, this.RowIndex).GetAwaiter();
						if (!awaiter.IsCompleted)
						{
							this.State = state = 0;
							this.Awaiter = awaiter;
							MainWindow2.ChannelLoader machine = this;
							this.Builder.AwaitUnsafeOnCompleted(ref awaiter, ref machine);
							return;
						}
					}
					else
					{
						awaiter = this.Awaiter;
						this.Awaiter = default(TaskAwaiter);
						this.State = state = -1;
					}
					awaiter.GetResult();
					// Address and Port are narrowed with plain casts, which keep only the low bits
					// in an unchecked context; for example a stored port of 300 becomes 44.
					this.Device = new ElgasIIDevice
					{
						Address = (ushort)this.Table.Rows[this.RowIndex].Field<int>(ResourceLookup.jl(1752821744)),
						Port = (byte)this.Table.Rows[this.RowIndex].Field<int>(ResourceLookup.jl(1752821639)),
						Password = string.Empty,
						PasswordID = 801,
						ProtocolType = this.Owner.controller.dex(this.Table, this.RowIndex),
						MaxReadingErrorsCountInLine = this.Table.Rows[this.RowIndex].Field<int>(ResourceLookup.jl(1752821738)),
						MaxDataLength = this.Table.Rows[this.RowIndex].Field<int>(ResourceLookup.jl(1752821664)),
						ID_KEY = (KeyManager.EnumKey)this.Owner.controller.cvk.Rows[0].Field<int>(ResourceLookup.jl(1752818847)),
						Kryptuj = this.Owner.controller.cvk.Rows[0].Field<bool>(ResourceLookup.jl(1752818981)),
						ProgramOEM = this.Owner.controller.cxk,
						smartRead = false,
						souborDT = new ContentDT
						{
							destinationDT = this.Owner.settings.DataDirectory,
							typeNameDT = default(TYPE_NAME_DT)
						},
						SourceUserPasswordsKeys = (EnumSourcePasswordsKeys)this.Owner.controller.cvk.Rows[0].Field<int>(ResourceLookup.jl(1752819183)),
						SourceFactoryPasswordsKeys = (EnumSourcePasswordsKeys)this.Owner.controller.cvk.Rows[0].Field<int>(ResourceLookup.jl(1752813181)),
						UserAccesToSourcePasswordsKeys = this.Owner.controller.dic(ResourceLookup.jl(1752819183)),
						FactoryAccesToSourcePasswordsKeys = this.Owner.controller.dic(ResourceLookup.jl(1752813181))
					};
					this.Result = default(MainWindow2.DeviceContext);
					this.Result.channel = this.Channel;
					// The driver shares the channel's communication interface and logger, and
					// reports events through HandleChannelEvent.
					this.Result.driver = new DeviceDriverFactory().Create(this.Device, this.Channel.CommunicationInterface, this.Logger, new UserRequest(this.Owner.HandleChannelEvent));
					loaded = this.Result;
				}
				catch (Exception ex)
				{
					this.State = -2;
					this.Channel = null;
					this.Table = null;
					this.ChannelParams = null;
					this.Logger = null;
					this.LogFileName = null;
					this.Device = null;
					this.Result = default(MainWindow2.DeviceContext);
					this.Builder.SetException(ex);
					return;
				}
				this.State = -2;
				this.Channel = null;
				this.Table = null;
				this.ChannelParams = null;
				this.Logger = null;
				this.LogFileName = null;
				this.Device = null;
				this.Result = default(MainWindow2.DeviceContext);
				this.Builder.SetResult(loaded);
			}

			[DebuggerHidden]
			void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
			{
			}
		}

		private sealed class BoolFetcher
		{
			public MainWindow2 Owner;

			public bool IsChecked;

			internal void SetCheckedFlag()
			{
				// IsChecked is a nullable bool, so the indeterminate state counts as unchecked.
				// The flag is only ever set to true here and is never reset.
				if (this.Owner.EnabledCheck.IsChecked.GetValueOrDefault() == true & this.Owner.EnabledCheck.IsChecked.HasValue)
				{
					this.IsChecked = true;
				}
			}
		}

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
				// Unlike CaptureContent, an empty label leaves Values[0] unchanged.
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
				// The first station whose stationVC equals the decimal text of StationNumber wins.
				// FoundStation keeps its previous value when nothing matches.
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
					// The file is created empty first so that ReadAllText cannot fail on a missing
					// file.
					if (!File.Exists(this.Owner.hostAddress))
					{
						using (FileStream fileStream = File.Create(this.Owner.hostAddress))
						{
						}
					}
					string text = File.ReadAllText(this.Owner.hostAddress);
					// A line is appended only when the keyword appears nowhere in the file, so
					// each keyword is logged at most once. A keyword that is a substring of
					// earlier text is also suppressed.
					if (!text.Contains(this.Keyword))
					{
						string line = DateTime.Now.ToString(MainApplication.GetSecondaryValue()) + ResourceLookup.jl(1752822661) + this.Keyword + ResourceLookup.jl(1752822661) + this.Details;
						// Only the append takes the shared lock; the read above happens outside
						// it.
						lock (MainWindow2.channelLock)
						{
							try
							{
								File.AppendAllText(this.Owner.hostAddress, line + Environment.NewLine);
							}
							catch (Exception ex)
							{
								// Write failures go only to the console and are never rethrown.
								Console.WriteLine(ResourceLookup.jl(1752759640) + ex.Message);
							}
						}
					}
				}
				catch (Exception ex)
				{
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
				this.Station.stationAction = Strings.Message116() + ResourceLookup.jl(1752801998) + this.Config.device.InformaceZabezpeceniPristroj.VyrobniCisloPristroje.ToString(ResourceLookup.jl(1752759442)) + ResourceLookup.jl(1752816798);
				this.Station.stationPathDT = this.Config.device.souborDT.fullNameDT;
				// The step restarts at 0 for each new device action.
				this.Station.stationStep = 0u;
			}
		}

		private sealed class SubCommandClosure
		{
			public SUB_COMMAND SubCommand;

			public MainWindow2 Owner;

			internal void SelectSubCommand()
			{
				// Throws if nothing is selected, if the item is not a ComboBoxItem, or if its Tag
				// is not a SUB_COMMAND.
				this.SubCommand = (SUB_COMMAND)((ComboBoxItem)this.Owner.SecondCombo.SelectedItem).Tag;
			}
		}

		private sealed class CheckBoxRequest
		{
			public CheckBox Box;

			public bool Flag;

			internal void UpdateFlag()
			{
				// Unlike the other checkbox reader, this one resets the flag to false, so every
				// call reflects the current state.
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
				// dhy runs twice. Status changes only when duj is false and otherwise keeps its
				// prior value.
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
				// The separator is added only when the box already has text, so the first entry
				// has no leading separator.
				if (this.Owner.err.Text != string.Empty)
				{
					this.Owner.err.Text += ResourceLookup.jl(1752817403);
				}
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
				lock (MainWindow2.channelLock)
				{
					try
					{
						// This uses the same lock as the other log writer. Failures are swallowed,
						// so the entry still appears on screen when the file write fails.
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
				this.Command = (COMMAND)((ComboBoxItem)this.Owner.CommandBox.SelectedItem).Tag;
			}
		}

		private sealed class ConnectSocketState : IAsyncStateMachine
		{
			public int State;

			public AsyncVoidMethodBuilder Builder;

			public TcpSocket Socket;

			public MainWindow2 Owner;

			private MainWindow2.DeviceContext Result;

			private COMMAND Command;

			private SUB_COMMAND SubCommand;

			private TaskAwaiter<structReadData> Awaiter;

			void IAsyncStateMachine.MoveNext()
			{
				int state = this.State;
				try
				{
					TaskAwaiter<structReadData> awaiter;
					bool awaitResult = true;
					if (state != 0)
					{
						this.Result = this.Owner.CreateSession(this.Socket);
						this.Command = this.Owner.GetCommand();
						this.SubCommand = this.Owner.GetSubCommand();
						// When this box is checked the read is started but not awaited, so this
						// method finishes at once and exceptions thrown later by the read do not
						// reach this builder.
						if (this.Owner.IsAutoUpdateChecked(this.Owner.FirstCheck))
						{
							this.Owner.ReadDataAsync(this.Command, this.SubCommand, null, this.Result);
							awaitResult = false;
							awaiter = default(TaskAwaiter<structReadData>);
						}
						else
						{
							awaiter = this.Owner.ReadDataAsync(this.Command, this.SubCommand, null, this.Result).GetAwaiter();
							if (!awaiter.IsCompleted)
							{
								this.State = state = 0;
								this.Awaiter = awaiter;
								MainWindow2.ConnectSocketState machine = this;
								this.Builder.AwaitUnsafeOnCompleted(ref awaiter, ref machine);
								return;
							}
						}
					}
					else
					{
						awaiter = this.Awaiter;
						this.Awaiter = default(TaskAwaiter<structReadData>);
						this.State = state = -1;
					}
					if (awaitResult)
					{
						awaiter.GetResult();
					}
				}
				catch (Exception ex)
				{
					this.State = -2;
					this.Result = default(MainWindow2.DeviceContext);
					this.Builder.SetException(ex);
					return;
				}
				this.State = -2;
				this.Result = default(MainWindow2.DeviceContext);
				this.Builder.SetResult();
			}

			[DebuggerHidden]
			void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
			{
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
				// Step is only shown in the text, while StepValue is what gets stored; the two can
				// differ.
				this.Station.stationAction = this.Action + ResourceLookup.jl(1752816773) + this.Step.ToString() + ResourceLookup.jl(1752816798);
				this.Station.stationStep = this.StepValue;
			}
		}

		private sealed partial class ReadContext
		{
			public MainWindow2 Owner;

			public structReadData ReadData;
		}
	}
}
