/*
 * Collects MainWindow helpers for mouse shortcuts, the parameter editor tab, status text, dialogs
 * and device commands. Dialog and refresh helpers put their arguments into small holder objects
 * and run them through the application dispatcher, so worker threads can call them. ExecuteCommand
 * picks a device driver from the first row of ArchiveTable2, runs one command, records any failure
 * in the result, and disconnects the channel in a finally block. BuildStatusText turns an
 * ACTUAL_INFORMATION snapshot into an HTML fragment. LoadConfigFile2 decrypts DATA.MPDX and splits
 * off a 10-byte footer.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;

using Telves.Comms.Core.Communication;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;

namespace App.Configuration
{
	public sealed partial class MainWindow : Window, IComponentConnector
	{
		/// <summary>
		/// Acts only when HaspInfo reports Je_VYVOJ_SW or RoleKlic equals 1489. The two extra
		/// buttons are checked separately, so one event can run both branches. XButton1 either
		/// saves CurrentStructure to PAR_LOG.par and refreshes the editor (jeJochecKlic), or
		/// switches to Service access and connects. XButton2 reopens the editor from PAR_LOG.par.
		/// </summary>
		private void HandleMouseNavigation(object k, MouseButtonEventArgs q)
		{
			bool flag = AHoHASP.HASP.HaspInfo.Je_VYVOJ_SW || (int)AHoHASP.HASP.HaspInfo.RoleKlic == 1489;
			if (flag)
			{
				bool flag2 = Mouse.XButton1 == MouseButtonState.Pressed;
				if (flag2)
				{
					bool jeJochecKlic = AHoHASP.HASP.HaspInfo.jeJochecKlic;
					if (jeJochecKlic)
					{
						// The file is written before RefreshAll, so the editor shows the saved
						// state before the marker text is appended.
						Telves.Comms.Core.Logs.FilePar.WriteParamToFilePar(this.CurrentStructure, CommonCore.CommonParam.dejCestaPlocha("PAR_LOG.par"));
						this.MainDetail.RefreshAll();
						this.MainDetail.InfoText966.Text += "Ulozeno";
					}
					else
					{
						this.CurrentAccess = ViewModes.AccessLevel.Service;
						// F5Button is passed as the sender, so the connect handler runs as if that
						// button were clicked, with no event args.
						this.OnConnectClick(this.F5Button, null);
					}
				}
				bool flag3 = Mouse.XButton2 == MouseButtonState.Pressed;
				if (flag3)
				{
					bool flag4 = this.IsLicenseFeatureEnabled();
					if (flag4)
					{
						this.LoadDocument(string.Empty);
					}
				}
			}
		}

		/// <summary>
		/// An empty k selects PAR_LOG.par at the path from dejCestaPlocha; any other value is used
		/// as the path. The old editor tab is removed even if the file turns out to be missing, and
		/// then no new tab is added.
		/// </summary>
		internal void LoadDocument(string k)
		{
			bool flag = this.IsLicenseFeatureEnabled();
			if (flag)
			{
				this.RemoveTabByName(this.GetPageTitle(ViewModes.ButtonAction.ParameterEditor));
				string text = CommonCore.CommonParam.dejCestaPlocha("PAR_LOG.par");
				// A null k passes this test, but File.Exists returns false for null, so the old
				// tab is removed and nothing opens.
				bool flag2 = k != string.Empty;
				if (flag2)
				{
					text = k;
				}
				bool flag3 = File.Exists(text);
				if (flag3)
				{
					this.MainDetail = new ParameterEditorWindow(this, text);
					this.AddPageTab(ViewModes.ButtonAction.ParameterEditor, this.MainDetail);
				}
			}
		}

		/// <summary>
		/// ShowSplashAndClose sets KeyChangePending before it closes the window. The next call here
		/// only clears the flag, and only a later call shuts the application down.
		/// </summary>
		internal void ExitIfAllowed()
		{
			bool flag = !this.KeyChangePending;
			if (flag)
			{
				Application.Current.Shutdown();
			}
			else
			{
				this.KeyChangePending = false;
			}
		}

		/// <summary>
		/// A null snapshot yields sNedostupne. Otherwise four sections are joined: the system line,
		/// the devices, the status bits, and the modes (the last only while IsSessionActive returns
		/// true).
		/// </summary>
		internal string BuildStatusText(ACTUAL_INFORMATION k)
		{
			string text = CommonCore.Properties.Resources.sNedostupne;
			bool flag = k != null;
			string result;
			if (flag)
			{
				string text5 = string.Empty;
				// When both flags are set, both labels are shown on two lines. In the else branch
				// at most one flag is true, so at most one label is picked.
				bool flag2 = k.OkamzityStatus.warning && k.OkamzityStatus.error;
				if (flag2)
				{
					text5 = CommonCore.Properties.Resources.sVarovani + "<br/>" + CommonCore.Properties.Resources.sChyba;
				}
				else
				{
					bool warning = k.OkamzityStatus.warning;
					if (warning)
					{
						text5 = CommonCore.Properties.Resources.sVarovani;
					}
					bool error = k.OkamzityStatus.error;
					if (error)
					{
						text5 = CommonCore.Properties.Resources.sChyba;
					}
				}
				string text6 = string.Empty;
				// Devices that do not communicate are listed before devices with errors, each as "
				// - name=label<br/>".
				foreach (string current in k.nocommunicateDevices)
				{
					text6 = text6 + " - " + current + "=" + CommonCore.Properties.Resources.sChybaKomunikace + "<br/>";
				}
				foreach (string current2 in k.errorDevices)
				{
					text6 = text6 + " - " + current2 + "=" + CommonCore.Properties.Resources.sChyba + "<br/>";
				}
				string text7 = string.Empty;
				foreach (INFORMACEBITUSTATUSU current3 in k.OkamzityStatus.warnings)
				{
					text7 = text7 + " - " + current3.NazevLng + "<br/>";
				}
				foreach (INFORMACEBITUSTATUSU current4 in k.OkamzityStatus.errors)
				{
					text7 = text7 + " - " + current4.NazevLng + "<br/>";
				}
				bool flag3 = k.OkamzityStatus.billingArchiveStatus != string.Empty;
				if (flag3)
				{
					text7 = text7 + CommonCore.Properties.Resources.sZaznam + "=" + k.OkamzityStatus.billingArchiveStatus + "<br/>";
				}
				string text8 = string.Empty;
				bool flag4 = this.IsSessionActive();
				if (flag4)
				{
					text8 = CommonCore.Properties.Resources.sMod + "<br/>";
					foreach (INFORMACEBITUSTATUSU current5 in k.OkamzityStatus.modes)
					{
						text8 = text8 + " - " + current5.NazevLng + "<br/>";
					}
				}
				// Empty sections get sOK placeholders, so the reader sees OK instead of a missing
				// section.
				bool flag5 = text5 == string.Empty;
				if (flag5)
				{
					text5 = CommonCore.Properties.Resources.sOK;
				}
				bool flag6 = text6 == string.Empty;
				if (flag6)
				{
					text6 = " - " + CommonCore.Properties.Resources.sOK + "<br/>";
				}
				bool flag7 = text7 == string.Empty;
				if (flag7)
				{
					text7 = " - " + CommonCore.Properties.Resources.sOK + "<br/>";
				}
				string text9 = string.Empty;
				string text10 = string.Empty;
				string text11 = string.Empty;
				// The output is an HTML fragment, so the arrow is written as "-&gt;" and lines are
				// separated by "<br/>".
				text9 = CommonCore.Properties.Resources.sSystem + " -&gt; " + text5 + "<br/>";
				bool flag8 = text6 != string.Empty;
				if (flag8)
				{
					text10 = CommonCore.Properties.Resources.sZarizeni + "<br/>" + text6;
				}
				// Example with no flags, devices, bits or archive status and no session: sSystem
				// -&gt; sOK<br/>, sZarizeni<br/> - sOK<br/>, then sStatus plus
				// BuildStatusText2(k), <br/> - sOK<br/>.
				text11 = text11 + CommonCore.Properties.Resources.sStatus + this.BuildStatusText2(k) + "<br/>" + text7;
				text = text9 + text10 + text11 + text8;
			}
			result = text;
			return result;
		}

		/// <summary>
		/// An empty k returns BaseDirectory. Otherwise the subfolder is created (an existing one is
		/// left alone) and its path is returned with a trailing backslash. For "Logs" the result is
		/// BaseDirectory + "Logs\".
		/// </summary>
		internal static string EnsureAppSubfolder(string k)
		{
			string result;
			bool flag = k == string.Empty;
			if (flag)
			{
				result = AppDomain.CurrentDomain.BaseDirectory;
			}
			else
			{
				Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "\\" + k);
				result = AppDomain.CurrentDomain.BaseDirectory + k + "\\";
			}
			return result;
		}

		internal void ResetSettingsDefaults()
		{
			this.Session.Password = string.Empty;
			this.Session.PasswordId = 999;
		}

		internal void EnableHitTest()
		{
			this.mainGrid.IsHitTestVisible = true;
		}

		/// <summary>
		/// While false, the grid and all its children ignore mouse input.
		/// </summary>
		internal void DisableHitTest()
		{
			this.mainGrid.IsHitTestVisible = false;
		}

		internal bool IsAdministrator()
		{
			WindowsIdentity current = WindowsIdentity.GetCurrent();
			WindowsPrincipal windowsPrincipal = new WindowsPrincipal(current);
			return windowsPrincipal.IsInRole(WindowsBuiltInRole.Administrator);
		}

		/// <summary>
		/// The loop walks backward because Close removes the window from
		/// Application.Current.Windows, which shifts later indices. A forward loop would skip
		/// windows. Windows whose type is MainWindow, and the window named k, stay open.
		/// </summary>
		internal void CloseOtherWindows(string k)
		{
			for (int i = Application.Current.Windows.Count - 1; i >= 0; i--)
			{
				string name = Application.Current.Windows[i].GetType().Name;
				bool flag = name != "MainWindow";
				if (flag)
				{
					bool flag2 = Application.Current.Windows[i].Name != k;
					if (flag2)
					{
						Application.Current.Windows[i].Close();
					}
				}
			}
		}

		/// <summary>
		/// Each call makes a new WaitPanel. CloseOverview closes only the most recent one and needs
		/// ShowOverview to have run first.
		/// </summary>
		public void ShowOverview()
		{
			this.WaitPanel = new WaitWindow(this);
			this.WaitPanel.Show();
		}

		public void CloseOverview()
		{
			this.WaitPanel.Close();
		}

		/// <summary>
		/// A null or disconnected channel is left as it is. A failure during Disconnect is appended
		/// to LastErrorStack and shown: TCP channels get the sTCP_err text, other types get the
		/// full exception text.
		/// </summary>
		internal void DisconnectChannel(ICommunicationChannel k)
		{
			try
			{
				bool flag = k != null && k.Connected;
				if (flag)
				{
					k.Disconnect();
				}
			}
			catch (Exception ex)
			{
				this.LastErrorStack = this.LastErrorStack + "CleanUp: " + ex.ToString();
				bool flag2 = k.CommunicationInterface.Type == CommunicationInterfaceType.TCP;
				if (flag2)
				{
					this.ShowErrorMessage(CommonCore.Properties.Resources.sTCP_err);
				}
				else
				{
					this.ShowErrorMessage(ex.ToString());
				}
			}
		}

		/// <summary>
		/// Dispatcher.Invoke blocks until the UI thread has run the opener, so this can be called
		/// from the pool threads that StartCommandTask uses.
		/// </summary>
		internal void ShowLogMessage(string k)
		{
			MainWindow.EditorOpener opener = new MainWindow.EditorOpener();
			opener.Window = this;
			opener.Title = k;
			Application.Current.Dispatcher.Invoke(new Action(opener.OpenEditor));
		}

		internal void ShowTitledMessage(string k, string q)
		{
			MainWindow.EditorOpenerWithSubtitle opener = new MainWindow.EditorOpenerWithSubtitle();
			opener.Window = this;
			opener.Title = k;
			opener.Subtitle = q;
			Application.Current.Dispatcher.Invoke(new Action(opener.OpenEditor));
		}

		internal void ShowErrorMessage(string k)
		{
			MainWindow.ErrorDispatch dispatch = new MainWindow.ErrorDispatch();
			dispatch.Owner = this;
			dispatch.Message = k;
			Application.Current.Dispatcher.Invoke(new Action(dispatch.ShowMessageDialog));
		}

		/// <summary>
		/// Yes maps to prvApply, or to secondaApply when DontAskAgain was ticked. No maps to
		/// default(EventReturn), or to secondaApplyNo when ticked. Any other result, such as a
		/// closed dialog, gives default(EventReturn).
		/// </summary>
		internal Telves.Comms.Core.DataFabric.PARAM.EventReturn ShowConfirmDialog(string k)
		{
			MainWindow.ConfirmDispatch confirm = new MainWindow.ConfirmDispatch();
			confirm.Owner = this;
			confirm.Message = k;
			confirm.Result = MessageBoxResult.None;
			confirm.DontAskAgain = false;
			Application.Current.Dispatcher.Invoke(new Action(confirm.ShowPromptDialog));
			EventReturn result;
			switch (confirm.Result)
			{
			case MessageBoxResult.Yes:
				result = ((!confirm.DontAskAgain) ? EventReturn.prvApply : EventReturn.secondaApply);
				break;
			case MessageBoxResult.No:
				result = ((!confirm.DontAskAgain) ? default(EventReturn) : EventReturn.secondaApplyNo);
				break;
			default:
				result = default(EventReturn);
				break;
			}
			return result;
		}

		/// <summary>
		/// Both refresh helpers run their state method on the UI thread and return only after it
		/// has finished.
		/// </summary>
		internal void RefreshStatusOnUi()
		{
			Application.Current.Dispatcher.Invoke(new Action(this.SetBusyState));
		}

		internal void RefreshDataOnUi()
		{
			Application.Current.Dispatcher.Invoke(new Action(this.ResetIdleState));
		}

		/// <summary>
		/// Reads the FileVersion resource of the executing assembly. Any exception returns
		/// sNenalezeno.
		/// </summary>
		public static string GetAppVersion()
		{
			string result;
			try
			{
				Assembly executingAssembly = Assembly.GetExecutingAssembly();
				FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(executingAssembly.Location);
				string fileVersion = versionInfo.FileVersion;
				result = fileVersion;
			}
			catch (Exception)
			{
				result = CommonCore.Properties.Resources.sNenalezeno;
			}
			return result;
		}

		/// <summary>
		/// The exit command is ignored unless the key is marked jeJochecKlic.
		/// </summary>
		private void OnExitCommand(object k, ExecutedRoutedEventArgs q)
		{
			bool jeJochecKlic = AHoHASP.HASP.HaspInfo.jeJochecKlic;
			if (jeJochecKlic)
			{
				Application.Current.Shutdown();
			}
		}

		internal void ShowSplashAndClose()
		{
			this.KeyChangePending = true;
			new LanguageSelectionWindow(true).Show();
			base.Close();
		}

		/// <summary>
		/// InvokeRead runs on a thread-pool thread through Task.Run. The task completes with the
		/// structReadData it returns.
		/// </summary>
		private Task<structReadData> StartCommandTask(COMMAND k, SUB_COMMAND q, params object[] args)
		{
			MainWindow.CommandDispatch dispatch = new MainWindow.CommandDispatch();
			dispatch.Owner = this;
			dispatch.Command = k;
			dispatch.SubCommand = q;
			dispatch.Parameters = args;
			return Task.Run<structReadData>(new Func<structReadData>(dispatch.InvokeRead));
		}

		/// <summary>
		/// Sets both cultures on the calling thread, which may be a pool thread from
		/// StartCommandTask. Failures do not propagate. They are stored in result.error and passed
		/// to HandleNackError and HandleReadError. The finally block then disconnects komunikace,
		/// which is still null if no driver was created.
		/// </summary>
		internal structReadData ExecuteCommand(COMMAND KOMANDO, SUB_COMMAND PODKOMANDO, params object[] parametr)
		{
			Thread.CurrentThread.CurrentCulture = CalculatorApp.GetUiCulture();
			Thread.CurrentThread.CurrentUICulture = CalculatorApp.GetUiCulture();
			structReadData result = default(structReadData);
			ICommunicationChannel komunikace = null;
			try
			{
				try
				{
					// Connection modes 0 and 1 use the standard driver. Mode 2 uses the
					// file-based driver, and only when a factory key is present. Any other value
					// leaves DeviceDriver as it was.
					bool flag = this.ArchiveTable2.Rows[0].Field<int>(ResourceStrings.jj(-103253873)) == 0 || this.ArchiveTable2.Rows[0].Field<int>(ResourceStrings.jj(-103253873)) == 1;
					if (flag)
					{
						this.DeviceDriver = this.CreateDeviceDriver(out komunikace, null);
					}
					bool flag2 = this.ArchiveTable2.Rows[0].Field<int>(ResourceStrings.jj(-103253873)) == 2 && AHoHASP.HASP.HaspInfo.jeTovarniKlic;
					if (flag2)
					{
						bool flag3 = this.Preferences.Text != null && File.Exists(this.Preferences.Text);
						if (!flag3)
						{
							throw new Exception("Nebyl vyplněn soubor DLL.");
						}
						this.DeviceDriver = this.CreateFileDeviceDriver(out komunikace, this.Preferences.Text);
					}
					// The ?. yields null for a driver that is not an ElgasIIDriver, so the test is
					// then false. With DLMS set, a CLOSE command is sent with the CLOSE
					// subcommand.
					bool flag4 = (this.DeviceDriver as ElgasIIDriver)?.requestFactory.elgasIIDevice.DLMS != null && KOMANDO == COMMAND.CLOSE;
					if (flag4)
					{
						PODKOMANDO = SUB_COMMAND.CLOSE;
					}
					(this.DeviceDriver as ElgasIIDriver).requestFactory.elgasIIDevice.RaiseException = true;
					result = this.DeviceDriver.ExecuteOperation(KOMANDO, PODKOMANDO, parametr);
					result.device = (this.DeviceDriver as ElgasIIDriver).requestFactory.elgasIIDevice;
				}
				catch (Exception ex)
				{
					bool jeTovarniKlic = AHoHASP.HASP.HaspInfo.jeTovarniKlic;
					if (jeTovarniKlic)
					{
						// With a factory key, a NACK carrying NACK_GENERAL_FAILURE_DEV also calls
						// RestoreControls before the common error handling.
						bool flag5 = ex is NackException && Telves.Comms.Core.Enums.In<Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION>(((NackException)ex).Code, new Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION[]
						{
							Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.NACK_GENERAL_FAILURE_DEV
						});
						if (flag5)
						{
							this.RestoreControls();
						}
					}
					// The exception is stored before the handlers run, so HandleReadError receives
					// a result that already carries it.
					result.error = ex;
					this.HandleNackError(ex, false);
					this.HandleReadError(result);
				}
			}
			finally
			{
				this.DisconnectChannel(komunikace);
			}
			return result;
		}

		/// <summary>
		/// Reads the whole file and decrypts it with ViewModes.CryptKey. All but the last 10 bytes
		/// become Content, and those 10 bytes are decoded into Footer with GetTreeEncoding. For a
		/// 110-byte decrypted buffer, Content holds 100 bytes. If the file is missing, SaveKeyData
		/// writes one from BuildNumberTable, and the method calls itself to read it back.
		/// </summary>
		internal ViewModes.ConfigData LoadConfigFile2()
		{
			bool flag = File.Exists(this.DataFolder + "\\DATA.MPDX");
			ViewModes.ConfigData result;
			if (flag)
			{
				FileStream fileStream = new FileStream(this.DataFolder + "\\DATA.MPDX", FileMode.Open, FileAccess.Read);
				MemoryStream memoryStream = new MemoryStream();
				byte[] array = new byte[fileStream.Length];
				fileStream.Read(array, 0, (int)fileStream.Length);
				memoryStream.Write(array, 0, (int)fileStream.Length);
				fileStream.Close();
				MemoryStream memoryStream2 = KeyManager.ClassKeyManager.CryptKeys.DekryptujStream(memoryStream, ViewModes.CryptKey);
				byte[] buffer = memoryStream2.ToArray();
				// After the write, Content's position is at its end, so a reader must rewind it
				// first.
				MemoryStream memoryStream3 = new MemoryStream();
				memoryStream2.Position = 0L;
				memoryStream3.Write(buffer, 0, buffer.Length - 10);
				byte[] array2 = new byte[10];
				Buffer.BlockCopy(buffer, buffer.Length - 10, array2, 0, array2.Length);
				result = new ViewModes.ConfigData
				{
					Content = memoryStream3,
					Footer = Telves.Comms.Core.DataFabric.EntityFabric.GetString(array2, this.GetTreeEncoding())
				};
			}
			else
			{
				this.SaveKeyData(this.BuildNumberTable(), ViewModes.ConfigOperation.Save, false);
				result = this.LoadConfigFile2();
			}
			return result;
		}

		/// <summary>
		/// Each toggle shows only its own panel. RetryToggle also calls UpdateAdminButton before
		/// its panel appears. OnPanelLeave hides them all through HideOptionalPanels.
		/// </summary>
		private void OnPanelHover(object k, MouseEventArgs q)
		{
			bool flag = k == this.DeviceToggle;
			if (flag)
			{
				this.ChannelPanel.Visibility = Visibility.Visible;
			}
			bool flag2 = k == this.ModuleToggle;
			if (flag2)
			{
				this.ModulePanel.Visibility = Visibility.Visible;
			}
			bool flag3 = k == this.AddressToggle;
			if (flag3)
			{
				this.AddressPanel.Visibility = Visibility.Visible;
			}
			bool flag4 = k == this.DropToggle;
			if (flag4)
			{
				this.BaudPanel.Visibility = Visibility.Visible;
			}
			bool flag5 = k == this.TimeoutToggle;
			if (flag5)
			{
				this.TimeoutPanel.Visibility = Visibility.Visible;
			}
			bool flag6 = k == this.RetryToggle;
			if (flag6)
			{
				this.UpdateAdminButton();
				this.RetryPanel.Visibility = Visibility.Visible;
			}
			bool flag7 = k == this.LimitToggle;
			if (flag7)
			{
				this.LimitPanel.Visibility = Visibility.Visible;
			}
		}

		private void OnPanelLeave(object k, MouseEventArgs q)
		{
			this.HideOptionalPanels();
		}
	}
}
