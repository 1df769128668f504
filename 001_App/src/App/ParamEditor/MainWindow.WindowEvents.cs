/*
 * Handles the main window's size, key, mouse and shutdown events, and provides helpers that other
 * window code calls. Size changes choose one of three layouts by window width. Key and mouse
 * X-button input either steps the active device wizard or opens help, the magnifier, the data
 * folder, background operations or mode-specific actions, all gated by HaspInfo flags. Other
 * helpers build a status text from an ACTUAL_INFORMATION snapshot, create channel parameters from
 * a port DataTable row and disconnect channels. Message, error and confirmation dialogs run
 * through Application.Current.Dispatcher.Invoke, which is synchronous, so a caller waits until the
 * delegate returns.
 */
namespace App.ParamEditor;

using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Win32;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Win.Channels;
using static AHoHASP.HASP;

/// <summary>
/// Interaction logic for MainWindow.xaml
/// </summary>
public sealed partial class MainWindow : Window
{
  /// <summary>
  /// Picks a layout from the new width. For example, 1000 gives 140-wide buttons without icons,
  /// 1300 gives 200-wide buttons with icons and the large logo, and 1700 shows RightPanel instead
  /// of the logo. Both outer blocks run for widths from 1101 to 1620, so their assignments overlap
  /// and the later one wins.
  /// </summary>
  private void OnWindowSizeChanged(object sender, SizeChangedEventArgs e)
  {
    // Width thresholds in device-independent pixels, compared against e.NewSize.Width: 1620
    // decides whether RightPanel shows, and 1100 decides whether buttons are narrow.
    int zmGidenI_SirkaOkna = 1620;
    int zmGidenII_SirkaOkna = 1500;
    int zmGidenIII_SirkaOkna = 1100;

    // From 1100 up the buttons get width 200 with icons, and below 1100 width 140 without icons.
    if (e.NewSize.Width <= zmGidenI_SirkaOkna)
    {   // uzke okno
      this.RightPanel.Visibility = Visibility.Collapsed;
      this.LargeLogo.Visibility = Visibility.Visible;

      this.ConnectToggle.Width = 200;
      this.PauseToggle.Width = 200;
      this.GaugeToggle.Width = 200;
      this.AlarmToggle.Width = 200;
      this.LogToggle.Width = 200;
      this.ConfigToggle.Width = 200;
      this.DeviceToggle.Width = 200;
      this.PauseIcon.Visibility = Visibility.Visible;
      this.AlarmIcon.Visibility = Visibility.Visible;
      this.GaugeIcon.Visibility = Visibility.Visible;
      this.ConfigIcon.Visibility = Visibility.Visible;
      this.ConnectIcon.Visibility = Visibility.Visible;
      this.LogIcon.Visibility = Visibility.Visible;
      this.DeviceIcon.Visibility = Visibility.Visible;
      this.ButtonPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

      // This middle level only repeats values the outer block already set. Only the step below
      // 1100 changes button widths and icons.
      if (e.NewSize.Width <= zmGidenII_SirkaOkna)
      {
        this.RightPanel.Visibility = Visibility.Collapsed;
        this.LargeLogo.Visibility = Visibility.Visible;
        this.ButtonPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

        // The comparison is strict, so a width of exactly 1100 keeps the 200-wide buttons with
        // icons.
        if (e.NewSize.Width < zmGidenIII_SirkaOkna)
        {
          this.RightPanel.Visibility = Visibility.Collapsed;
          this.LargeLogo.Visibility = Visibility.Visible;

          this.ConnectToggle.Width = 140;
          this.PauseToggle.Width = 140;
          this.GaugeToggle.Width = 140;
          this.AlarmToggle.Width = 140;
          this.LogToggle.Width = 140;
          this.ConfigToggle.Width = 140;
          this.DeviceToggle.Width = 140;
          this.PauseIcon.Visibility = Visibility.Collapsed;
          this.AlarmIcon.Visibility = Visibility.Collapsed;
          this.GaugeIcon.Visibility = Visibility.Collapsed;
          this.ConfigIcon.Visibility = Visibility.Collapsed;
          this.ConnectIcon.Visibility = Visibility.Collapsed;
          this.LogIcon.Visibility = Visibility.Collapsed;
          this.DeviceIcon.Visibility = Visibility.Collapsed;
          this.ButtonPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        }
      }
    }

    // For widths above 1100 this block collapses RightPanel again, even if the block above already
    // set it.
    if (e.NewSize.Width > zmGidenIII_SirkaOkna)
    { // sirsi okno
      this.RightPanel.Visibility = Visibility.Collapsed;
      this.LargeLogo.Visibility = Visibility.Visible;
      this.ButtonPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

      if (e.NewSize.Width >= zmGidenII_SirkaOkna)
      {
        this.RightPanel.Visibility = Visibility.Collapsed;
        this.LargeLogo.Visibility = Visibility.Visible;
        // At exactly 1620 the first block has just collapsed RightPanel, and this branch makes it
        // visible again, so 1620 counts as the wide layout.
        if (e.NewSize.Width >= zmGidenI_SirkaOkna)
        {
          this.RightPanel.Visibility = Visibility.Visible;
          this.LargeLogo.Visibility = Visibility.Collapsed;
          this.ConnectToggle.Width = 200;
          this.PauseToggle.Width = 200;
          this.GaugeToggle.Width = 200;
          this.AlarmToggle.Width = 200;
          this.LogToggle.Width = 200;
          this.ConfigToggle.Width = 200;
          this.DeviceToggle.Width = 200;
          this.PauseIcon.Visibility = Visibility.Visible;
          this.AlarmIcon.Visibility = Visibility.Visible;
          this.GaugeIcon.Visibility = Visibility.Visible;
          this.ConfigIcon.Visibility = Visibility.Visible;
          this.ConnectIcon.Visibility = Visibility.Visible;
          this.LogIcon.Visibility = Visibility.Visible;
          this.DeviceIcon.Visibility = Visibility.Visible;
          this.ButtonPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        }
      }
    }
  }

  /// <summary>
  /// In Main view the arrow keys drive the active device wizard, but only when the jeTovarniKlic
  /// flag is set and a device window exists. Every other view maps F1–F3 and F5–F8 to actions.
  /// </summary>
  private void OnMainKeyDown(object sender, KeyEventArgs e)
  {
    if (this.CurrentViewState == AppConstants.ViewMode.Main)
    {
      if ((HaspInfo.jeTovarniKlic && this.ActiveDeviceWindow != null) == true)
      {
        // Keyboard.IsKeyDown reads the live keyboard state rather than e.Key, so holding Right
        // while any other key is pressed also triggers this branch.
        if (Keyboard.IsKeyDown(Key.Right) == true)
        {
          // go_next stays true only if none of the three special states below matched. The checks
          // are not else-if, so EnmProcess and IsEndProgram are re-read after each call and more
          // than one handler can run on a single press.
          bool go_next = true;
          if (this.ActiveDeviceWindow.EnmProcess == AppConstants.WIZZARD.Pripojeni_k_zarizeni)
          {
            this.ActiveDeviceWindow.Next_Click(this.ActiveDeviceWindow.wizardPageConnectUnit, null);
            go_next = false;
          }

          if (this.ActiveDeviceWindow.EnmProcess == AppConstants.WIZZARD.Diagnostika)
          {
            this.ActiveDeviceWindow.EndDiag_Click(this.ActiveDeviceWindow.wizardPageEndDiag, null);
            go_next = false;
          }

          if (this.ActiveDeviceWindow.IsEndProgram())
          {
            this.ActiveDeviceWindow.wb_konfiguraceUzivatelem3_LoadingCompleted(this.ActiveDeviceWindow.wizardPageErrorReconfigDevice, null);
            go_next = false;
          }

          if (go_next == true)
          {
            this.ActiveDeviceWindow.Next_Click();
          }
        }

        // Left is checked independently of Right, so if both keys are held, both the forward and
        // the cancel actions run.
        if (Keyboard.IsKeyDown(Key.Left) == true)
        {
          this.ActiveDeviceWindow.Cancel_Click();
        }
      }
    }
    else
    {
      if (e.Key == Key.F1)
      {
        HelpWindow window = new HelpWindow(this);
        window.Show();
      }

      if (e.Key == Key.F2)
      {
        // The magnifier stays visible only while F2 is held. OnKeyUpHideMagnifier collapses it on
        // key release.
        this.Magnifier.Visibility = Visibility.Visible;
      }

      if (e.Key == Key.F3)
      {
        this.OpenDataFolder();
      }

      // Each of F5–F8 starts StartAsyncOperation with a different button as the source, the same
      // guid action code and false.
      if (e.Key == Key.F5 || e.Key == Key.F6 || e.Key == Key.F7 || e.Key == Key.F8)
      {
        if (e.Key == Key.F5)
        {
          this.StartAsyncOperation(this.AddButton, AppConstants.ActionCode.guid, false);
        }

        if (e.Key == Key.F6)
        {
          this.StartAsyncOperation(this.TrendAddButton, AppConstants.ActionCode.guid, false);
        }

        if (e.Key == Key.F7)
        {
          this.StartAsyncOperation(this.TrendEditButton, AppConstants.ActionCode.guid, false);
        }

        if (e.Key == Key.F8)
        {
          this.StartAsyncOperation(this.ResetButton2, AppConstants.ActionCode.guid, false);
        }
      }
    }
  }

  /// <summary>
  /// Starts a process with a looked-up command and ExportFolder as its argument. Any exception from
  /// Process.Start is shown through ShowError instead of propagating.
  /// </summary>
  internal void OpenDataFolder()
  {
    try
    {
      _ = Process.Start(StringLookup.ws(-787191465), this.ExportFolder);
    }
    catch (Exception ex)
    {
      this.ShowError(ex.Message);
    }
  }

  private void OnKeyUpHideMagnifier(object sender, KeyEventArgs e)
  {
    if (e.Key == Key.F2)
    {
      this.Magnifier.Visibility = Visibility.Collapsed;
    }
  }

  /// <summary>
  /// X-button handling runs only when the Je_VYVOJ_SW flag is set or RoleKlic equals 1489. X1 and
  /// X2 are read from the live mouse state, so both can act on one event.
  /// </summary>
  private void OnMouseXButtonPressed(object sender, MouseButtonEventArgs e)
  {

    if (HaspInfo.Je_VYVOJ_SW || (int)HaspInfo.RoleKlic == 1489)
    {
      if (Mouse.XButton1 == System.Windows.Input.MouseButtonState.Pressed)
      {
        // The view state is switched to Konfigurace before OnRunClicked is called with AddButton
        // and a null event argument.
        this.CurrentViewState = AppConstants.ViewMode.Konfigurace;
        this.OnRunClicked(this.AddButton, null);
      }

      if (Mouse.XButton2 == System.Windows.Input.MouseButtonState.Pressed)
      {
        if (this.HasAdvancedRole())
        {
          // Default mode is 9; the jeQualariaKlic key switches it to 0.
          int modeEnableOemversion = 9;
          if (HaspInfo.jeQualariaKlic == true)
          {
            modeEnableOemversion = 0;
          }

          // modeEnableOemversion is assigned only 9 or 0 above.
          switch (modeEnableOemversion)
          {
            case 0:
              // An empty file name makes OpenConfigFile fall back to the desktop file.
              this.OpenConfigFile(string.Empty);
              break;
            case 1:
              this.ExportFolderToZip(StringLookup.ws(-787191484), this.GetDesktopPath(StringLookup.ws(-787191533)));
              break;
            case 2:
              this.ShowReportWindow();
              break;
            case 3:
              string pathToFile = this.GetDesktopPath(StringLookup.ws(-787191547));
              SelectedFileWindow v = new SelectedFileWindow(this, pathToFile);
              v.ShowReport(v.ReportButton, null);
              break;
            case 4:
              this.CheckLicense();
              break;
            case 5:
              {
                this.OpenConfigFile(string.Empty);

                // Selects and opens the editor for the first PARAM_EXT1 item only, because the
                // loop breaks after one pass. It uses whatever ActiveReportWindow holds after
                // OpenConfigFile.
                foreach (MODBUSMAPADATA modbusmapadata in this.CurrentNode.ListOfVeliciny((OBJEKTCISLODATA jj) => jj.Typ.In(TYP.PARAM_EXT1)))
                {
                  this.ActiveReportWindow.SelectTreeItem(modbusmapadata);
                  this.ActiveReportWindow.OpenItemEditor(modbusmapadata);
                  break;
                }
              }

              break;
            case 6:
              {
                // Starts and immediately stops the timer with no work in between.
                ElapsedTimer timer = new ElapsedTimer();
                timer.SetRunning(true);
                timer.SetRunning(false);
                break;
              }

            case 7:
              break;
            case 8:
              {

                OpenFileDialog dialog = new OpenFileDialog();
                dialog.InitialDirectory = this.ExportFolder;
                // Lists files in ExportFolder matching a looked-up pattern. Directory.GetFiles
                // throws if the folder does not exist.
                string[] FilesXml = Directory.GetFiles(dialog.InitialDirectory, StringLookup.ws(-787191303));
                foreach (var item in FilesXml)
                {
                  var DataFileXML = new ContentDT(item);
                  // For each file only the first EXCH2 device is parsed and printed, because of
                  // the break. Its ModulInfo is cast to PARAM_EXT1, which throws
                  // InvalidCastException for any other type.
                  foreach (var zarizeni in DataFileXML.treeStructure.ListOfZarizeni(zarizeni => zarizeni.Typ.In(TYP.EXCH2)))
                  {
                    DataFileXML.Parse(DT_Type.Configuration);
                    var verzeAppFW = (PARAM_EXT1)zarizeni.ModulInfo;
                    Console.WriteLine(DataFileXML.treeStructure.ConstParam.VyrobniCisloPristroje + StringLookup.ws(-787213708) + verzeAppFW.VerzeSW + StringLookup.ws(-787213708) + verzeAppFW.VyrobniCislo + StringLookup.ws(-787213708) + Path.GetFileName(item));
                    break;
                  }
                }
                break;
              }
            case 9:
              {
                string filePath = this.GetDesktopPath(StringLookup.ws(-787217170));

                // Opens the same desktop file twice, first with true and then with false.
                this.OpenDetailWindow(filePath, true);
                this.OpenDetailWindow(filePath, false);

                break;

              }

            default:
              break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Requires an advanced role. The existing Deault tab is removed first, so at most one such tab
  /// stays open, even when the new file turns out to be missing. A null fileName differs from
  /// string.Empty and becomes the path, and File.Exists(null) returns false, so nothing opens in
  /// that case.
  /// </summary>
  internal void OpenConfigFile(string fileName)
  {
    if (this.HasAdvancedRole())
    {
      this.RemoveTabByName(this.GetTabTitle(AppConstants.ActionCode.Deault));

      string pathToFile;
      pathToFile = this.GetDesktopPath(StringLookup.ws(-787217170));
      if (fileName != string.Empty)
      {
        pathToFile = fileName;
      }

      if (File.Exists(pathToFile))
      {
        // ActiveReportWindow is replaced only when the file exists. Otherwise it keeps its
        // previous value.
        this.ActiveReportWindow = new ParameterWindow(this, pathToFile);
        this.OpenTab(AppConstants.ActionCode.Deault, this.ActiveReportWindow);
      }
    }
  }

  /// <summary>
  /// Combines the user's desktop folder with name. If name is an absolute path, Path.Combine
  /// returns name unchanged.
  /// </summary>
  internal string GetDesktopPath(string name)
  {
    string pathToFile;
    var desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
    pathToFile = System.IO.Path.Combine(desktop, name);
    return pathToFile;
  }

  private void OnShutdownRequested(object sender, EventArgs e)
  {
    this.CloseApplication();
  }

  /// <summary>
  /// ExitPending works as a one-shot veto: a call while it is set only clears it, and the next call
  /// shuts the application down.
  /// </summary>
  internal void CloseApplication()
  {
    if (this.ExitPending == false)
    {
      Application.Current.Shutdown();
    }
    else
    {
      this.ExitPending = false;
    }
  }

  /// <summary>
  /// Returns the sNedostupne text when informace is null. Otherwise it joins a system line, a
  /// device part, a status part and an optional mode part, and fills any empty part with an OK
  /// entry.
  /// </summary>
  internal string BuildStatusText(ACTUAL_INFORMATION informace)
  {
    string info = CommonCore.Properties.Resources.sNedostupne;
    if (informace != null)
    {
      string systemStatus = string.Empty;
      // Warning and error together produce a combined label. With only one flag set, the matching
      // branch below runs, and with neither the label stays empty until the OK fallback further
      // down.
      if (informace.OkamzityStatus.warning && informace.OkamzityStatus.error)
      {
        systemStatus = CommonCore.Properties.Resources.sVarovani + StringLookup.ws(-787191322) + CommonCore.Properties.Resources.sChyba;
      }
      else
      {
        if (informace.OkamzityStatus.warning)
        {
          systemStatus = CommonCore.Properties.Resources.sVarovani;
        }

        if (informace.OkamzityStatus.error)
        {
          systemStatus = CommonCore.Properties.Resources.sChyba;
        }
      }

      string statusError = string.Empty;

      // Devices without communication are listed before devices reporting an error, each followed
      // by its own resource label.
      foreach (string item3 in informace.nocommunicateDevices)
      {
        statusError = statusError + StringLookup.ws(-787206340) + item3 + StringLookup.ws(-787202224) + CommonCore.Properties.Resources.sChybaKomunikace + StringLookup.ws(-787191316);
      }

      foreach (string item2 in informace.errorDevices)
      {
        statusError = statusError + StringLookup.ws(-787206340) + item2 + StringLookup.ws(-787202224) + CommonCore.Properties.Resources.sChyba + StringLookup.ws(-787191316);
      }

      string endType = string.Empty;

      foreach (INFORMACEBITUSTATUSU warning in informace.OkamzityStatus.warnings)
      {
        endType = endType + StringLookup.ws(-787206340) + warning.NazevLng + StringLookup.ws(-787191316);
      }

      foreach (INFORMACEBITUSTATUSU error in informace.OkamzityStatus.errors)
      {
        endType = endType + StringLookup.ws(-787206340) + error.NazevLng + StringLookup.ws(-787191316);
      }

      // The billing archive entry is added only when billingArchiveStatus is not empty.
      if (informace.OkamzityStatus.billingArchiveStatus != string.Empty)
      {
        endType = endType + CommonCore.Properties.Resources.sZaznam + StringLookup.ws(-787202224) + informace.OkamzityStatus.billingArchiveStatus + StringLookup.ws(-787191316);
      }

      string showMode = string.Empty;
      // The mode part and its header appear only when HasActiveMode returns true. Otherwise
      // showMode stays empty and adds nothing.
      if (this.HasActiveMode())
      {
        showMode = CommonCore.Properties.Resources.sMod + StringLookup.ws(-787191333);
        foreach (INFORMACEBITUSTATUSU modes in informace.OkamzityStatus.modes)
        {
          showMode = showMode + StringLookup.ws(-787206340) + modes.NazevLng + StringLookup.ws(-787191316);
        }
      }

      if (systemStatus == string.Empty)
      {
        systemStatus = CommonCore.Properties.Resources.sOK;
      }

      if (statusError == string.Empty)
      {
        statusError = StringLookup.ws(-787206340) + CommonCore.Properties.Resources.sOK + StringLookup.ws(-787202933);
      }

      if (endType == string.Empty)
      {
        endType = StringLookup.ws(-787206340) + CommonCore.Properties.Resources.sOK + StringLookup.ws(-787202933);
      }

      string s = string.Empty;
      string s2 = string.Empty;
      string s3 = string.Empty;
      s = CommonCore.Properties.Resources.sSystem + StringLookup.ws(-787191359) + systemStatus + StringLookup.ws(-787191316);
      // Because of the OK fallback above, statusError is never empty here, so the device part is
      // always included.
      if (statusError != string.Empty)
      {
        s2 = CommonCore.Properties.Resources.sZarizeni + StringLookup.ws(-787191333) + statusError;
      }

      // FormatStatusText receives the same snapshot and its result sits between the status label
      // and the warning and error names.
      s3 = s3 + CommonCore.Properties.Resources.sStatus + this.FormatStatusText(informace) + StringLookup.ws(-787191333) + endType;
      info = s + s2 + s3 + showMode;
    }

    return info;
  }

  /// <summary>
  /// An empty fileName returns the application base directory unchanged. A non-empty name first
  /// creates a directory under the base directory (CreateDirectory succeeds if it already exists)
  /// and then returns a path built from the base, the name and a looked-up suffix.
  /// </summary>
  internal static string GetDataDirectory(string fileName)
  {
    string nameTemporaryDirectory;
    if (fileName == string.Empty)
    {
      nameTemporaryDirectory = AppDomain.CurrentDomain.BaseDirectory;
    }
    else
    {
      _ = Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + StringLookup.ws(-787218402) + fileName);
      nameTemporaryDirectory = AppDomain.CurrentDomain.BaseDirectory + fileName + StringLookup.ws(-787218402);
    }

    return nameTemporaryDirectory;
  }

  internal void ResetStatus()
  {
    this.ScreenInfo.Label = string.Empty;
    // Clears the label and sets the code to 999.
    this.ScreenInfo.Code = 999;
  }

  internal void EnableGridInput()
  {
    // IsHitTestVisible controls whether MainGrid and everything inside it receive mouse input.
    // DisableGridInput is the counterpart.
    this.MainGrid.IsHitTestVisible = true;
  }

  internal void DisableGridInput()
  {
    this.MainGrid.IsHitTestVisible = false;
  }

  /// <summary>
  /// Checks the process token for the built-in Administrators role. Under UAC a non-elevated
  /// process returns false even for an administrator account.
  /// </summary>
  internal bool IsAdministrator()
  {
    WindowsIdentity current = WindowsIdentity.GetCurrent();
    WindowsPrincipal windowsPrincipal = new WindowsPrincipal(current);

    return windowsPrincipal.IsInRole(WindowsBuiltInRole.Administrator);
  }

  /// <summary>
  /// Walks the window list backwards because Close removes the window from
  /// Application.Current.Windows, and a forward index would skip entries. A window survives if its
  /// type name matches the looked-up string or its Name equals okno.
  /// </summary>
  internal void CloseOtherWindows(string okno)
  {
    for (int i = Application.Current.Windows.Count - 1; i >= 0; i--)
    {
      string name = Application.Current.Windows[i].GetType().Name;
      if (name != StringLookup.ws(-787191346))
      {
        if (Application.Current.Windows[i].Name != okno)
        {
          Application.Current.Windows[i].Close();
        }
      }
    }
  }

  public void ShowDiagnostics()
  {
    // Each call creates a new LoadingWindow and overwrites ContactPage. CloseDiagnostics closes
    // only the latest one and needs ShowDiagnostics to have run first.
    this.ContactPage = new LoadingWindow(this);
    this.ContactPage.Show();
  }

  public void CloseDiagnostics()
  {
    this.ContactPage.Close();
  }

  /// <summary>
  /// Row i must exist in port. For the Pakistan OEM version, ConfigBytes is cleared and
  /// RefreshAfterOemCheck runs before the parameters are built.
  /// </summary>
  internal CommunicationChannelParamsBase CreateRs232Params(System.Data.DataTable port, int i)
  {
    if (((OEM_Version?)this.OemVersion).Je_OEM_Pakistan())
    {
      this.ConfigBytes = null;
      this.RefreshAfterOemCheck();
    }

    return new Rs232ChannelParams
    {
      PortName = port.Rows[i].Field<string>(StringLookup.ws(-787214405)),
      BaudRate = int.Parse(port.Rows[i].Field<string>(StringLookup.ws(-787214785))),
      ReadTimeout = port.Rows[i].Field<int>(StringLookup.ws(-787214427)),
      WriteTimeout = port.Rows[i].Field<int>(StringLookup.ws(-787214427))
    };
  }

  /// <summary>
  /// Sets only the read and write timeouts, both taken from the same column of row i.
  /// </summary>
  internal CommunicationChannelParamsBase CreateTcpParams(System.Data.DataTable port, int i)
  {
    TcpChannelParams tcpChannelParams = new TcpChannelParams();
    tcpChannelParams.ReadTimeout = port.Rows[i].Field<int>(StringLookup.ws(-787214427));
    tcpChannelParams.WriteTimeout = port.Rows[i].Field<int>(StringLookup.ws(-787214427));

    return tcpChannelParams;
  }

  /// <summary>
  /// A null or already disconnected channel is left alone. A failing Disconnect is appended to
  /// LastError, and Ethernet channels show the sTCP_err text instead of the full exception.
  /// </summary>
  internal void DisconnectChannel(ICommunicationChannel channel)
  {
    try
    {
      if (channel != null)
      {
        if (channel.Connected == true)
        {
          channel.Disconnect();
        }
      }
    }
    catch (Exception ex)
    {
      this.LastError = this.LastError + StringLookup.ws(-787191387) + ex.ToString();

      if (channel.CommunicationInterface.Type == CommunicationInterfaceType.Ethernet)
      {
        this.ShowError(CommonCore.Properties.Resources.sTCP_err);
      }
      else
      {
        this.ShowError(ex.ToString());
      }
    }
  }

  internal void ShowMessage(string text)
  {
    MessageDispatch dispatch = new MessageDispatch();
    dispatch.Host = this;
    dispatch.Argument = text;
    Application.Current.Dispatcher.Invoke(new Action(dispatch.Launch));
  }

  internal void UpdateStatusPair(string source, string extra)
  {
    ExtendedDialogLauncher launcher = new ExtendedDialogLauncher();
    launcher.Host = this;
    launcher.Source = source;
    launcher.Extra = extra;
    Application.Current.Dispatcher.Invoke(new Action(launcher.Run));
  }

  internal void ShowError(string text)
  {
    ErrorDispatch dispatch = new ErrorDispatch();
    dispatch.Host = this;
    dispatch.Argument = text;
    Application.Current.Dispatcher.Invoke(new Action(dispatch.Launch));
  }

  /// <summary>
  /// Result and Confirmed are preset, so if Run leaves them untouched the answer is False. Yes maps
  /// to TrueAll when Confirmed is set and to True otherwise. No maps to FalseAll or False the same
  /// way. Any other result, such as Cancel, maps to False.
  /// </summary>
  internal EventReturn AskUserConfirmation(string text)
  {
    ConfirmDispatch dispatch = new ConfirmDispatch();
    dispatch.Host = this;
    dispatch.Input = text;
    dispatch.Result = MessageBoxResult.None;
    dispatch.Confirmed = false;
    Application.Current.Dispatcher.Invoke(new Action(dispatch.Run));

    EventReturn typ2;
    switch (dispatch.Result)
    {
      case MessageBoxResult.Yes:
        if (dispatch.Confirmed == true)
        {
          typ2 = EventReturn.TrueAll;
        }
        else
        {
          typ2 = EventReturn.True;
        }

        break;
      case MessageBoxResult.No:
        if (dispatch.Confirmed == true)
        {
          typ2 = EventReturn.FalseAll;
        }
        else
        {
          typ2 = EventReturn.False;
        }

        break;
      default:
        typ2 = EventReturn.False;
        break;
    }

    return typ2;
  }

  internal void RefreshOnUi()
  {
    Dispatcher currentDispatcher = Application.Current.Dispatcher;
    MainWindow mainWindow = this;

    // Runs ShowProgress on the UI thread through a synchronous Invoke. RefreshLayout does the same
    // with HideProgress.
    currentDispatcher.Invoke(new Action(mainWindow.ShowProgress));
  }

  internal void RefreshLayout()
  {
    Dispatcher currentDispatcher = Application.Current.Dispatcher;
    MainWindow mainWindow = this;

    currentDispatcher.Invoke(new Action(mainWindow.HideProgress));
  }

  /// <summary>
  /// Reads FileVersion from the executing assembly's file. Any exception, for example an empty
  /// Location, yields the sNenalezeno resource text.
  /// </summary>
  public static string GetVersion()
  {
    string programVersion;
    try
    {
      Assembly assembly = Assembly.GetExecutingAssembly();
      FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
      programVersion = versionInfo.FileVersion;
    }
    catch (Exception)
    {
      programVersion = CommonCore.Properties.Resources.sNenalezeno;
    }

    return programVersion;
  }

  private void OnExitCommandExecuted(object sender, ExecutedRoutedEventArgs e)
  {
    // Without the jeQualariaKlic key the exit command does nothing.
    if (HaspInfo.jeQualariaKlic == true)
    {
      // Shutdown is called directly, so the ExitPending check in CloseApplication does not apply
      // here.
      Application.Current.Shutdown();
    }
  }
}
