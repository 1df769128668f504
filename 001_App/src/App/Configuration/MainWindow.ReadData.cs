/*
 * Reads module information from a device and saves it to a data file, and holds small state
 * classes whose methods run as callbacks that reach back into the window through an Owner field.
 * ReadDataAsync sends command 2 when no device is given, then command 35, and writes the tree
 * structure and the serialized module data under one storage path. Other holders show message and
 * confirmation dialogs, start the device driver, highlight a packet row, and answer device events
 * by filling EventArgs.DataObject and Return. Both close handlers wait for
 * MainDetail.ConfirmAndSaveAsync before the window goes away.
 */
using static AHoHASP.HASP;
using CommonCore.Properties;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Devices;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;

namespace App.Configuration
{
	public sealed partial class MainWindow : Window
	{
		public delegate void ActionCallback();

		public struct NamedCount
		{
			public string Text;

			public int Number;
		}

		public struct ResultPair
		{
			public bool IsSuccess;

			public object Payload;
		}

		public struct PasswordInfo
		{
			public string Password;

			public ushort PasswordId;
		}

		[Serializable]
		private sealed class DelegateCache
		{
			/// <summary>
			/// Shared instance through which the instance predicates below can be called.
			/// </summary>
			public static readonly DelegateCache Instance = new DelegateCache();

			public static Func<OBJEKTCISLODATA, bool> ObjectNumberFilter;

			public static Func<ZARIZENIDATA, bool> DeviceDataFilter;

			public static Func<int, bool> PositiveIntFilter;

			public static Func<byte, bool> ByteValueFilter;

			public static Func<byte, bool> ByteFlagFilter;

			public static Func<FileInfo, bool> FileFilter;

			public static Func<FileInfo, DateTime> FileDateSelector;

			public static Func<char, bool> CharFilter;

			public static Func<FileInfo, DateTime> FileDateKeySelector;

			internal bool IsSupportedDeviceData(ZARIZENIDATA deviceData)
			{
				// The device data is cast to OBJEKTDATA and its Typ is tested with Enums.In
				// against type value 149.
				return Enums.In(((OBJEKTDATA)deviceData).Typ, (Enums.TYP)149);
			}

			internal bool IsPositive(int value)
			{
				// Zero and negative values fail; for example 1 passes and 0 does not.
				return value >= 1;
			}

			internal DateTime GetCreationTime(FileInfo fileInfo)
			{
				return fileInfo.CreationTime;
			}
		}

		/// <summary>
		/// Holds the arguments of one ExecuteCommand call so it can run later through the
		/// parameterless InvokeRead.
		/// </summary>
		private sealed class CommandDispatch
		{
			public MainWindow Owner;

			public COMMAND Command;

			public SUB_COMMAND SubCommand;

			public object[] Parameters;

			internal structReadData InvokeRead()
			{
				return Owner.ExecuteCommand(Command, SubCommand, Parameters);
			}
		}

		private sealed class ErrorDispatch
		{
			public MainWindow Owner;

			public string Message;

			internal void ShowMessageDialog()
			{
				// Mode 1 here, where ConfirmDispatch passes 2 and reads an answer back.
				MessageDialog messageDialog = new MessageDialog(Owner, Message, 1);
				// Runs before ShowDialog so the setup applies before the modal loop starts.
				Owner.ConfigureDialogWindow(messageDialog);
				messageDialog.ShowDialog();
			}
		}

		/// <summary>
		/// IsLicensed starts false and CheckLicense can only set it to true, never back to false.
		/// </summary>
		private sealed class LicenseCheckState
		{
			public MainWindow Owner;

			public bool IsLicensed;

			internal void CheckLicense()
			{
				if (HaspInfo.jeTovarniKlic)
				{
					MaintenanceWindow maintenanceWindow = Owner.MaintenancePanel;
					// IsChecked is a bool?, so comparing with true treats an unset (null) box as
					// unchecked.
					if (maintenanceWindow != null && maintenanceWindow.LicenseCheck.IsChecked == true)
					{
						IsLicensed = true;
					}
				}
			}
		}

		private sealed class ConfirmDispatch
		{
			public MainWindow Owner;

			public string Message;

			public MessageBoxResult Result;

			public bool DontAskAgain;

			internal void ShowPromptDialog()
			{
				MessageDialog messageDialog = new MessageDialog(Owner, Message, 2);
				Owner.ConfigureDialogWindow(messageDialog);
				messageDialog.ShowDialog();
				// Read after the modal dialog closes; callers read Result and DontAskAgain only
				// after ShowPromptDialog returns.
				Result = messageDialog.Result.Answer;
				DontAskAgain = messageDialog.Result.AlwaysContinue;
			}
		}

		private sealed class DriverInitContext
		{
			public MainWindow Owner;

			public structReadData ReadData;

			internal void InitializeDriver()
			{
				// The status is refreshed before the driver is built.
				Owner.RefreshStatusOnUi();
				try
				{
					// The out argument writes the new channel straight into Owner.channel. The
					// cast on the next line expects an ElgasIIDriver, and any other driver type
					// throws InvalidCastException.
					Owner.ActiveDriver = Owner.CreateDeviceDriver(out Owner.channel, ReadData.device);
					((ElgasIIDriver)Owner.ActiveDriver).requestFactory.elgasIIDevice.RaiseException = true;
				}
				catch (Exception)
				{
					throw;
				}
			}
		}

		private sealed class ListSelectionContext
		{
			public MainWindow Owner;

			public int Index;

			internal void HighlightSelectedItem()
			{
				// Every row is reset to black first, so only the selected row ends up green; each
				// item must be a ListViewItem or the cast throws.
				for (int i = 0; i < Owner.ProtocolViewer.PacketList.Items.Count; i++)
				{
					((ListViewItem)Owner.ProtocolViewer.PacketList.Items[i]).Foreground = new SolidColorBrush(Colors.Black);
				}
				// Index must be inside the list, or SelectedItem is null and the Foreground line
				// below throws.
				Owner.ProtocolViewer.PacketList.SelectedIndex = Index;
				Owner.ProtocolViewer.SelectionLabel.Content = ResourceStrings.jj(-103252367) + Index;
				ListViewItem listViewItem = (ListViewItem)Owner.ProtocolViewer.PacketList.SelectedItem;
				listViewItem.Foreground = new SolidColorBrush(Colors.Green);
				listViewItem.BringIntoView();
			}
		}

		/// <summary>
		/// Reads the module information (command 35). With no device in input, a command-2 round
		/// trip first supplies the read data; otherwise input is passed straight on. The tree
		/// structure and the module data are each stored only when present.
		/// </summary>
		internal async System.Threading.Tasks.Task<structReadData> ReadDataAsync(structReadData input)
		{
			structReadData readResult = input.device == null ? await this.ExecuteCommandAsync((COMMAND)2, (SUB_COMMAND)0, null) : input;
			readResult = this.ReadDeviceData(readResult, (COMMAND)35, (SUB_COMMAND)0, null);
			// Throws InvalidCastException if the command-35 result holds any other type.
			MODULYINFO moduleInfo = (MODULYINFO)readResult.dataObject;
			// One path is built for both saves, and BuildFileName gets the tree structure even
			// when it is null.
			string storagePath = ResourceStrings.jj(-103282520) + this.DataFolder + this.BuildFileName(TYPE_NAME_DT.DATE_TIME, readResult.souborDT.treeStructure) + ResourceStrings.jj(-103282504);
			if (readResult.souborDT.treeStructure != null)
			{
				this.Navigation.DropTable(storagePath, ResourceStrings.jj(-103266786));
				this.Navigation.SaveTreeStructure(storagePath, readResult.souborDT.treeStructure);
			}
			if (moduleInfo.Data != null)
			{
				this.Navigation.DropTable(storagePath, ResourceStrings.jj(-103282510));
				// The module data is stored together with readResult.constParam as the serialized
				// bytes of the EntityFabric entity.
				this.Navigation.SaveSystemData(storagePath, readResult.constParam, ((EntityFabric)moduleInfo).Serialize().ToArray());
			}
			return readResult;
		}

		/// <summary>
		/// State for one device event; handlers answer by writing EventArgs.DataObject and Return,
		/// and Return keeps its default when the user cancels.
		/// </summary>
		private sealed class DeviceEventHandlers
		{
			public ElgasIIDevice Device;

			public MainWindow Owner;

			public MyProgressChangedEventArgs EventArgs;

			public EventReturn Return;

			public object Sender;

			internal void UpdateSecurityVisibility()
			{
				// Each check only shows an icon and none hides one, so icons shown by earlier
				// calls stay visible.
				if (Device.Kryptuj)
				{
					Owner.WarningIcon.Visibility = Visibility.Visible;
				}
				if (Device.InformaceZabezpeceniPristroj.UrovenBezpecosti == Enums.UROVEN_BEZPECNOSTI.PASSWORD)
				{
					Owner.ErrorIcon.Visibility = Visibility.Visible;
				}
				if (Device.InformaceZabezpeceniPristroj.UrovenBezpecosti == Enums.UROVEN_BEZPECNOSTI.UNDEFINE)
				{
					Owner.InfoIcon.Visibility = Visibility.Visible;
				}
			}

			internal void PromptForDataObject()
			{
				bool flag = true;
				// DataObject must be a string on entry, or the cast throws.
				ValueEntryWindow editDialog = new ValueEntryWindow(Owner, ViewModes.WindowMode.Default, (string)EventArgs.DataObject, 1);
				bool? flag2 = editDialog.ShowDialog();
				// True only when ShowDialog returned true, not false or null.
				if (flag2.GetValueOrDefault() == flag & flag2.HasValue)
				{
					// The string DataObject is replaced with the dialog's multiplier result.
					EventArgs.DataObject = editDialog.result.multiplier;
					Return = EventReturn.YES;
				}
			}

			internal void ResolvePassword()
			{
				bool flag = true;
				// The login path runs only when the session has no password and IsDataSaved is
				// true; any other case reuses the stored session credentials.
				if (Owner.Session.Password == string.Empty && Owner.IsDataSaved)
				{
					if (Owner.HasDemoKey())
					{
						// With a demo key, an empty password with id 801 is sent and also stored
						// in the session, so later calls take the reuse branch.
						EventArgs.DataObject = new Password_ID(string.Empty, 801);
						Owner.Session.Password = string.Empty;
						Owner.Session.PasswordId = 801;
						Return = EventReturn.YES;
						return;
					}
					LoginDialog loginDialog = new LoginDialog(Owner);
					bool? flag2 = loginDialog.ShowDialog();
					if (flag2.GetValueOrDefault() == flag & flag2.HasValue)
					{
						// On OK the password and the selected item's Tag id go both to the event
						// and the session; Cancel leaves DataObject and Return unchanged.
						EventArgs.DataObject = new Password_ID(loginDialog.txPassword.Password, Convert.ToUInt16(((ComboBoxItem)loginDialog.cbHeslyp.SelectedValue).Tag));
						Owner.Session.Password = loginDialog.txPassword.Password;
						Owner.Session.PasswordId = Convert.ToUInt16(((ComboBoxItem)loginDialog.cbHeslyp.SelectedItem).Tag);
						Return = EventReturn.YES;
						return;
					}
				}
				else
				{
					EventArgs.DataObject = new Password_ID(Owner.Session.Password, Owner.Session.PasswordId);
					Return = EventReturn.YES;
				}
			}

			internal void ResolvePasswordWithOptions()
			{
				bool flag = true;
				bool flag2 = false;
				bool flag3 = false;
				bool flag5;
				string text;
				LoginDialog loginDialog;
				bool? flag4;
				bool flag6;
				// A factory key forces PgpSessionId to 0, so only a missing password can trigger
				// the dialog.
				if (HaspInfo.jeTovarniKlic)
				{
					flag2 = false;
					Owner.PgpSessionId = new ushort?(0);
				}
				// The dialog runs when the session id or the password is missing. flag2 and flag3
				// record which ones, and both are passed to LoginDialog.
				if ((!Owner.PgpSessionId.HasValue || !Owner.isPgpPasswordSet) && Owner.IsDataSaved)
				{
					text = string.Empty;
					if (!Owner.PgpSessionId.HasValue)
					{
						flag2 = true;
					}
					if (!Owner.isPgpPasswordSet)
					{
						flag3 = true;
					}
					// Only this demo-key path sets Return; the other paths set only DataObject.
					if (Owner.HasDemoKey())
					{
						EventArgs.DataObject = new Password_ID(string.Empty, 801);
						Return = EventReturn.YES;
						return;
					}
					loginDialog = new LoginDialog(Owner, true, CommonCore.Properties.Resources.sZadejteHeslo + ResourceStrings.jj(-103268089) + CommonCore.Properties.Resources.sStorage, flag2, flag3);
					flag4 = loginDialog.ShowDialog();
					if (flag4.GetValueOrDefault() == flag & flag4.HasValue)
					{
						// Example: with an id already set and no password, only the password is
						// taken from the dialog and the stored id is reused.
						flag5 = flag2;
						if (flag5)
						{
							Owner.PgpSessionId = new ushort?(Convert.ToUInt16(((ComboBoxItem)loginDialog.cbHeslyp.SelectedValue).Tag));
						}
						flag6 = flag3;
						if (flag6)
						{
							Owner.SetPgpPassword(loginDialog.txPassword.Password);
							text = loginDialog.txPassword.Password;
						}
						else
						{
							// When the password is already set, Owner.FooterText is sent as the
							// password.
							text = Owner.FooterText;
						}
						EventArgs.DataObject = new Password_ID(text, Owner.PgpSessionId.Value);
					}
					else
					{
						// Cancel sends null as the data object.
						EventArgs.DataObject = null;
					}
				}
				else
				{
					EventArgs.DataObject = new Password_ID(Owner.FooterText, Owner.PgpSessionId.Value);
				}
			}

			internal void PromptDateTime()
			{
				bool flag = true;
				string tiskni = string.Empty;
				TimeSelectionWindow dateTimeDialog;
				bool? flag2;
				// The device's current time is shown only when the sender is an ElgasIIDriver;
				// otherwise the dialog starts with an empty string.
				if (Sender is ElgasIIDriver)
				{
					tiskni = Owner.FormatDateShort(((ElgasIIDriver)Sender).requestFactory.elgasIIDevice.TimeDevice.GetDateTime());
				}
				dateTimeDialog = new TimeSelectionWindow(Owner, true, tiskni);
				flag2 = dateTimeDialog.ShowDialog();
				if (flag2.GetValueOrDefault() == flag & flag2.HasValue)
				{
					// On OK the selected time replaces DataObject and the event is answered YES.
					EventArgs.DataObject = dateTimeDialog.Result.SelectedTime;
					Return = EventReturn.YES;
				}
			}

			internal void ShowDataObjectLabel()
			{
				Label obj = Owner.StatusLabel;
				obj.Content = EventArgs.DataObject;
			}
		}

		private sealed class FileNameMatcher
		{
			public string Pattern;

			internal bool MatchesPattern(FileInfo fileInfo)
			{
				string name = fileInfo.Name;
				// Ordinal, case-sensitive test on the name only: Pattern "log" matches "data.log"
				// but not "DATA.LOG".
				return name.Contains(Pattern);
			}
		}

		private sealed class WindowCentering
		{
			public Window Window;

			internal void CenterWindow()
			{
				double primaryScreenWidth = SystemParameters.PrimaryScreenWidth;
				double primaryScreenHeight = SystemParameters.PrimaryScreenHeight;
				double width = Window.Width;
				double height = Window.Height;
				// Centers on the primary screen only; a 1920-wide screen and an 800-wide window
				// give Left = 960 - 400 = 560.
				Window.Left = primaryScreenWidth / 2.0 - width / 2.0;
				Window.Top = primaryScreenHeight / 2.0 - height / 2.0;
			}
		}

		private sealed class GridRowContext
		{
			public FrameworkElementFactory CellTemplate;

			public DataGrid Grid;

			internal void HookClickHandler()
			{
				FrameworkElementFactory frameworkElementFactory = CellTemplate;
				RoutedEvent clickEvent = ButtonBase.ClickEvent;
				// The handler is attached to the factory, so every element built from the template
				// gets it; this must happen before the factory is sealed by use.
				frameworkElementFactory.AddHandler(clickEvent, new RoutedEventHandler(OnRowButtonClick));
			}

			internal void OnRowButtonClick(object sender, RoutedEventArgs e)
			{
				// Clearing the template hides row details for every row, not just the clicked one.
				Grid.RowDetailsTemplate = null;
			}
		}

		public sealed class ElapsedTimer
		{
			private Stopwatch stopwatch = new Stopwatch();

			public ElapsedTimer()
			{
			}

			public void Measure(bool start)
			{
				// A second start while running only logs and keeps the first start time; a stop
				// while idle only logs too.
				if (start && !stopwatch.IsRunning)
				{
					stopwatch.Reset();
					stopwatch.Start();
					Console.WriteLine(ResourceStrings.jj(-103282665));
				}
				else if (start)
				{
					Console.WriteLine(ResourceStrings.jj(-103282618));
				}
				else if (stopwatch.IsRunning)
				{
					stopwatch.Stop();
					Console.WriteLine(string.Format(ResourceStrings.jj(-103282241), stopwatch.ElapsedMilliseconds));
				}
				else
				{
					Console.WriteLine(ResourceStrings.jj(-103282232));
				}
			}
		}

		[StructLayout(LayoutKind.Auto)]
		private struct ReportLayout
		{
			public StringBuilder Buffer;

			public int Start;

			public int Length;
		}

		private async void OnMouseButtonAsync(object sender, MouseButtonEventArgs e)
		{
			// The save is awaited before the splash is shown and the window closes.
			if (this.MainDetail != null)
			{
				await this.MainDetail.ConfirmAndSaveAsync();
			}
			this.ShowSplashAndClose();
		}

		private async void OnWindowClosing(object sender, CancelEventArgs e)
		{
			// Closing is cancelled up front. The flag is cleared only after the
			// optional ConfirmAndSaveAsync step finishes or is skipped.
			e.Cancel = true;
			// The ConfirmAndSaveAsync step runs only when MainDetail exists, has unsaved changes (IsDirty) and the
			// key is not a factory key.
			if (this.MainDetail != null && this.MainDetail.IsDirty && !HaspInfo.jeTovarniKlic)
			{
				await this.MainDetail.ConfirmAndSaveAsync();
				// A No answer returns at once; yielding first keeps Close out of this Closing.
				await System.Threading.Tasks.Task.Yield();
				// Unsubscribing first keeps this Close from entering the handler again and
				// cancelling itself.
				Closing -= OnWindowClosing;
				Close();
			}
			e.Cancel = false;
		}
	}
}
