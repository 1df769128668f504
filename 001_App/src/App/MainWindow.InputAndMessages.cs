/*
 * Routes the main window's keyboard and mouse input to wizard steps, help, the magnifier, the
 * archive folder, tab processing and parameter-tree actions, with several paths gated on flags of
 * AHoHASP.HASP.HaspInfo. While Device holds the zero Cancel value, keys drive the SecondarySlot
 * wizard instead of the function-key shortcuts. BuildStatusReport turns an ACTUAL_INFORMATION
 * snapshot into a text of several sections and falls back to OK lines for empty ones. The
 * remaining methods handle window shutdown, the service wait window, channel disconnection with
 * error reporting, administrator checks and message dialogs run on the dispatcher.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using CommonCore;
using CommonCore.Properties;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App;

public sealed partial class MainWindow : Window, IComponentConnector
{
	private void HandleKeyDown(object sender, KeyEventArgs e)
	{
		// While Device holds the zero value, only the arrow keys act and every other shortcut
		// below is skipped; without the jeTovarniKlic flag or a SecondarySlot, nothing happens at
		// all.
		if (Device == (DisplayMode.Cancel)0)
		{
			if (!AHoHASP.HASP.HaspInfo.jeTovarniKlic || SecondarySlot == null)
			{
				return;
			}
			// Keyboard.IsKeyDown tests the current key state rather than e.Key, so this branch
			// runs on any key press while Right is held.
			if (Keyboard.IsKeyDown(Key.Right))
			{
				// goNext stays true only when no step-specific action fires; on the connect,
				// diagnostics and final steps the matching button handler runs instead of
				// advancing.
				bool goNext = true;
				if (SecondarySlot.CurrentStep == DisplayMode.WIZZARD.Pripojeni_k_zarizeni)
				{
					SecondarySlot.OnConnectClick(SecondarySlot.ConnectButton, null);
					goNext = false;
				}
				if (SecondarySlot.CurrentStep == DisplayMode.WIZZARD.Diagnostika)
				{
					SecondarySlot.OnDiagnosticsClick(SecondarySlot.DiagnosticsButton, null);
					goNext = false;
				}
				if (SecondarySlot.IsFinalStep())
				{
					SecondarySlot.OnFinishClick(SecondarySlot.FinishButton, null);
					goNext = false;
				}
				if (goNext)
				{
					SecondarySlot.NextStep();
				}
			}
			// Left is tested separately, so holding both arrows runs the Right handling first and
			// then steps back.
			if (Keyboard.IsKeyDown(Key.Left))
			{
				SecondarySlot.PreviousStep();
			}
			return;
		}
		// Each function key is tested independently, and F1 opens a new non-modal HelpWindow on
		// every press.
		if (e.Key == Key.F1)
		{
			HelpWindow helpWindow = new HelpWindow(this);
			helpWindow.Show();
		}
		if (e.Key == Key.F2)
		{
			// The magnifier stays visible only while F2 is held, because HandleKeyUp collapses it
			// on release.
			Magnifier.Visibility = Visibility.Visible;
		}
		if (e.Key == Key.F3)
		{
			OpenDocument();
		}
		// F5 to F8 all pass ConfigMode value 10 and false to ProcessAsync, so only the button
		// argument differs between them.
		if (e.Key == Key.F5 || e.Key == Key.F6 || e.Key == Key.F7 || e.Key == Key.F8)
		{
			if (e.Key == Key.F5)
			{
				ProcessAsync(readParametersButton, (DisplayMode.ConfigMode)10, false);
			}
			if (e.Key == Key.F6)
			{
				ProcessAsync(ButtonF6, (DisplayMode.ConfigMode)10, false);
			}
			if (e.Key == Key.F7)
			{
				ProcessAsync(ButtonF7, (DisplayMode.ConfigMode)10, false);
			}
			if (e.Key == Key.F8)
			{
				ProcessAsync(ButtonF8, (DisplayMode.ConfigMode)10, false);
			}
		}
	}

	internal void OpenDocument()
	{
		try
		{
			// The table string is started with ArchiveFolder as its argument; any failure is shown
			// through ShowError instead of propagating.
			Process.Start(StringTable.Get(-434693702), ArchiveFolder);
		}
		catch (Exception ex)
		{
			ShowError(ex.Message);
		}
	}

	private void HandleKeyUp(object sender, KeyEventArgs e)
	{
		if (e.Key == Key.F2)
		{
			Magnifier.Visibility = Visibility.Collapsed;
		}
	}

	private void HandleMouseDown(object sender, MouseButtonEventArgs e)
	{
		// Mouse shortcuts are honoured only when Je_VYVOJ_SW is set or RoleKlic equals 1489;
		// otherwise the press is ignored.
		if (!AHoHASP.HASP.HaspInfo.Je_VYVOJ_SW && (int)AHoHASP.HASP.HaspInfo.RoleKlic != 1489)
		{
			return;
		}
		// The first extra button either exports ParamTree to a path from
		// CommonParam.dejCestaPlocha when jeJochecKlic is set, or sets Device to 2 and starts
		// processing as if readParametersButton (F5) were clicked.
		if (Mouse.XButton1 == MouseButtonState.Pressed)
		{
			if (AHoHASP.HASP.HaspInfo.jeJochecKlic)
			{
				Telves.Comms.Core.Logs.FilePar.WriteParamToFilePar(ParamTree, CommonParam.dejCestaPlocha(StringTable.Get(-434684544)));
			}
			else
			{
				Device = (DisplayMode.Cancel)2;
				OnStartClicked(readParametersButton, null);
			}
		}
		// Both extra buttons can act in one press; the second one also needs CanAddStations to
		// succeed.
		if (Mouse.XButton2 != MouseButtonState.Pressed || !CanAddStations())
		{
			return;
		}
		int action = 0;
		if (AHoHASP.HASP.HaspInfo.jeJochecKlic)
		{
			action = 0;
		}
		switch (action)
		{
		case 0:
			OpenTreeFile(string.Empty);
			break;
		case 1:
			ZipDirectoryToFile(StringTable.Get(-434693719), CommonParam.dejCestaPlocha(StringTable.Get(-434693562)));
			break;
		case 2:
			ShowLicenseWindow();
			break;
		case 3:
		{
			// Case 3 simulates clicks: it selects archive type 11 in a new ArchiveWindow3 and then
			// clicks the export button of its list window (ClearSearchButton, whose Click is
			// OnExportClick).
			string dejSoubor = CommonParam.dejCestaPlocha(StringTable.Get(-434693528));
			ArchiveWindow3 archiveWindow = new ArchiveWindow3(this, dejSoubor);
			archiveWindow.OnArchiveTypeClick(archiveWindow.archiveType11Button, null);
			archiveWindow.archiveListWindow.ClearSearchButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
			break;
		}
		case 4:
			CheckLicense();
			break;
		case 5:
		{
			OpenTreeFile(string.Empty);
			// The IsSpecialItem predicate is cached in PredicateCache on first use; the break
			// inside the loop means only the first matching item is selected and loaded.
			Func<OBJEKTCISLODATA, bool> predicate = PredicateCache.SpecialItemPredicate;
			if (predicate == null)
			{
				predicate = (PredicateCache.SpecialItemPredicate = PredicateCache.Instance.IsSpecialItem);
			}
			foreach (MODBUSMAPADATA item in ParamTree.ListOfVeliciny(predicate))
			{
				DetailView.SelectNodeByTag(item);
				DetailView.LoadObject2(item);
				break;
			}
			break;
		}
		case 6:
		{
			ControlToggle controlToggle = new ControlToggle();
			controlToggle.SetRunning(true);
			controlToggle.SetRunning(false);
			break;
		}
		case 9:
			OpenChildWindow(CommonParam.dejCestaPlocha(StringTable.Get(-434684544)), true);
			OpenChildWindow(CommonParam.dejCestaPlocha(StringTable.Get(-434684544)), false);
			break;
		}
	}

	internal void OpenTreeFile(string fileName)
	{
		if (!CanAddStations())
		{
			return;
		}
		// Any existing tab for ConfigMode 12 is closed before the file check, so a missing file
		// leaves no parameter tab open.
		CloseTab(GetTabTitle((DisplayMode.ConfigMode)12));
		string text = CommonParam.dejCestaPlocha(StringTable.Get(-434684544));
		// An empty fileName keeps the default desktop path; any other value replaces it.
		if (fileName != string.Empty)
		{
			text = fileName;
		}
		// DetailView is replaced only when the file exists, so a failed open keeps the previous
		// ParameterWindow reference.
		if (File.Exists(text))
		{
			DetailView = new ParameterWindow(this, text);
			OpenTab((DisplayMode.ConfigMode)12, DetailView);
		}
	}

	private void HandleClosed(object sender, EventArgs e)
	{
		ExitApplication();
	}

	internal void ExitApplication()
	{
		// HardwareChangeShown suppresses one shutdown: when it is set, this call clears it and the
		// application keeps running; a later call with the flag clear shuts down.
		if (HardwareChangeShown)
		{
			HardwareChangeShown = false;
		}
		else
		{
			Application.Current.Shutdown();
		}
	}

	internal string BuildStatusReport(ACTUAL_INFORMATION information)
	{
		// A null snapshot returns sNedostupne unchanged; otherwise the result is the system line,
		// device line, status line and modes section joined in that order.
		string report = CommonCore.Properties.Resources.sNedostupne;
		if (information != (EntityFabric)null)
		{
			string systemState = string.Empty;
			// With both flags set, the two texts are joined; for example, a warning alone yields
			// sVarovani and an error alone yields sChyba.
			if (information.OkamzityStatus.warning && information.OkamzityStatus.error)
			{
				systemState = CommonCore.Properties.Resources.sVarovani + StringTable.Get(-434693622) + CommonCore.Properties.Resources.sChyba;
			}
			else
			{
				if (information.OkamzityStatus.warning)
				{
					systemState = CommonCore.Properties.Resources.sVarovani;
				}
				if (information.OkamzityStatus.error)
				{
					systemState = CommonCore.Properties.Resources.sChyba;
				}
			}
			string devices = string.Empty;
			foreach (string nocommunicateDevice in information.nocommunicateDevices)
			{
				// Devices that do not communicate are listed before devices reporting errors, each
				// entry tagged with its own resource text.
				devices = devices + StringTable.Get(-434673710) + nocommunicateDevice + StringTable.Get(-434671608) + CommonCore.Properties.Resources.sChybaKomunikace + StringTable.Get(-434693632);
			}
			foreach (string errorDevice in information.errorDevices)
			{
				devices = devices + StringTable.Get(-434673710) + errorDevice + StringTable.Get(-434671608) + CommonCore.Properties.Resources.sChyba + StringTable.Get(-434693632);
			}
			string statuses = string.Empty;
			foreach (INFORMACEBITUSTATUSU warning in information.OkamzityStatus.warnings)
			{
				statuses = statuses + StringTable.Get(-434673710) + warning.NazevLng + StringTable.Get(-434693632);
			}
			foreach (INFORMACEBITUSTATUSU error in information.OkamzityStatus.errors)
			{
				statuses = statuses + StringTable.Get(-434673710) + error.NazevLng + StringTable.Get(-434693632);
			}
			if (information.OkamzityStatus.billingArchiveStatus != string.Empty)
			{
				statuses = statuses + CommonCore.Properties.Resources.sZaznam + StringTable.Get(-434671608) + information.OkamzityStatus.billingArchiveStatus + StringTable.Get(-434693632);
			}
			string modes = string.Empty;
			// The modes section stays empty unless HasDlmsMode returns true, so it then adds
			// nothing to the report.
			if (HasDlmsMode())
			{
				modes = CommonCore.Properties.Resources.sMod + StringTable.Get(-434693575);
				foreach (INFORMACEBITUSTATUSU mode in information.OkamzityStatus.modes)
				{
					modes = modes + StringTable.Get(-434673710) + mode.NazevLng + StringTable.Get(-434693632);
				}
			}
			// Empty sections fall back to OK, so a snapshot with no flags, devices or status
			// entries still yields a complete report of sOK entries.
			if (systemState == string.Empty)
			{
				systemState = CommonCore.Properties.Resources.sOK;
			}
			if (devices == string.Empty)
			{
				devices = StringTable.Get(-434673710) + CommonCore.Properties.Resources.sOK + StringTable.Get(-434670351);
			}
			if (statuses == string.Empty)
			{
				statuses = StringTable.Get(-434673710) + CommonCore.Properties.Resources.sOK + StringTable.Get(-434670351);
			}
			string systemLine = string.Empty;
			string deviceLine = string.Empty;
			string statusLine = string.Empty;
			systemLine = CommonCore.Properties.Resources.sSystem + StringTable.Get(-434693577) + systemState + StringTable.Get(-434693632);
			if (devices != string.Empty)
			{
				deviceLine = CommonCore.Properties.Resources.sZarizeni + StringTable.Get(-434693575) + devices;
			}
			// FormatDlmsStatus output is placed between the sStatus caption and the list of status
			// entries.
			statusLine = statusLine + CommonCore.Properties.Resources.sStatus + FormatDlmsStatus(information) + StringTable.Get(-434693575) + statuses;
			report = systemLine + deviceLine + statusLine + modes;
		}
		return report;
	}

	internal static string EnsureSubdirectory(string subdirectory)
	{
		string result;
		// An empty name returns the base directory; otherwise the subdirectory is created
		// (CreateDirectory does nothing if it exists) and a path built from the base directory,
		// the name and the same table string is returned.
		if (subdirectory == string.Empty)
		{
			result = AppDomain.CurrentDomain.BaseDirectory;
		}
		else
		{
			Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + StringTable.Get(-434691688) + subdirectory);
			result = AppDomain.CurrentDomain.BaseDirectory + subdirectory + StringTable.Get(-434691688);
		}
		return result;
	}

	internal void ResetSettings()
	{
		Config.Password = string.Empty;
		Config.Id = 999;
	}

	internal void EnableHitTest()
	{
		MainGrid.IsHitTestVisible = true;
	}

	internal void DisableHitTest()
	{
		// With hit testing off, MainGrid and its children ignore mouse input while staying
		// visible.
		MainGrid.IsHitTestVisible = false;
	}

	internal bool IsRunAsAdministrator()
	{
		return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
	}

	internal void CloseOtherWindows(string windowName)
	{
		// The loop runs backwards because closing a window removes it from
		// Application.Current.Windows, which would shift the indices of a forward loop.
		for (int index = Application.Current.Windows.Count - 1; index >= 0; index--)
		{
			string name = Application.Current.Windows[index].GetType().Name;
			// Windows whose type name matches the table string, or whose Name equals windowName,
			// are kept open.
			if (name != StringTable.Get(-434693598) && Application.Current.Windows[index].Name != windowName)
			{
				Application.Current.Windows[index].Close();
			}
		}
	}

	private void HandleUnhandledException(object sender, UnhandledExceptionEventArgs e)
	{
		Exception ex = (Exception)e.ExceptionObject;
		LogException(ex);
		// After logging, the process ends at once with exit code -1.
		Environment.Exit(-1);
	}

	public void ShowServiceWindow()
	{
		// Each call creates a new WaitWindow and overwrites ServiceWindowView, so
		// CloseServiceWindow closes only the most recent one.
		ServiceWindowView = new WaitWindow(this);
		ServiceWindowView.Show();
	}

	public void CloseServiceWindow()
	{
		ServiceWindowView.Close();
	}

	internal void DisconnectChannel(ICommunicationChannel channel)
	{
		try
		{
			// Disconnect is attempted only for a non-null channel that reports Connected.
			bool connected = channel != null && channel.Connected;
			if (connected)
			{
				channel.Disconnect();
			}
		}
		catch (Exception ex)
		{
			// The failure is appended to LastError; interface type 1 shows the sTCP_err resource
			// instead of the full exception text.
			LastError = LastError + StringTable.Get(-434693429) + ex;
			if (channel.CommunicationInterface.Type == (CommunicationInterfaceType)1)
			{
				ShowError(CommonCore.Properties.Resources.sTCP_err);
			}
			else
			{
				ShowError(ex.ToString());
			}
		}
	}

	internal void ShowMessage(string message)
	{
		MessageRelay relay = new MessageRelay();
		relay.owner = this;
		relay.message = message;
		// Dispatcher.Invoke runs OpenDialog synchronously on the UI thread, so callers on worker
		// threads are blocked until it returns.
		Application.Current.Dispatcher.Invoke(new Action(relay.OpenDialog));
	}

	internal void ShowMessage(string title, string message)
	{
		DetailedMessageRelay relay = new DetailedMessageRelay();
		relay.Owner = this;
		relay.Title = title;
		relay.Message = message;
		// This overload is marshalled the same way, with the title carried by DetailedMessageRelay
		// into ShowResult.
		Application.Current.Dispatcher.Invoke(new Action(relay.ShowResult));
	}

	internal void ShowError(string message)
	{
		OpenMessageRelay(message, 1, null);
	}

	internal void ShowFileMessage(string path, string message)
	{
		OpenMessageRelay(message, 0, path);
	}

	private void OpenMessageRelay(string message, int kind, string path)
	{
		MessageRelay relay = new MessageRelay();
		relay.owner = this;
		relay.message = message;
		relay.kind = kind;
		relay.path = path;
		Application.Current.Dispatcher.Invoke(new Action(relay.OpenDialog));
	}
}
