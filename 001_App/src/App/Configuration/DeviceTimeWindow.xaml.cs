using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using static AHoHASP.HASP;
using CommonCore.Properties;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Drivers.ElgasII.ReadData;

namespace App.Configuration
{
  /// <summary>
  /// Okno pro zobrazeni a nastaveni casu v pristroji.
  /// </summary>
  public sealed partial class DeviceTimeWindow : Window
  {
    #region Fields

    /// <summary>
    /// Tovarn seriov slo.
    /// </summary>
    private uint factorySerialNumber = 1999999999;

    /// <summary>
    /// Obsahuje zpracovane datum.
    /// </summary>
    private DateTime selectedTime;

    /// <summary>
    /// Je v pristroji aktivni DST (True).
    /// </summary>
    private bool isActiveDst;

    /// <summary>
    /// Pot pstroj ltem (True), pokud ne (False).
    /// </summary>
    private bool isSummerDst;

    /// <summary>
    /// Je v PC nastaven letn csaz (TRUE).
    /// </summary>
    private bool isPcDaylight;

    /// <summary>
    /// Hlavni okno aplikace.
    /// </summary>
    private MainWindow mainWindow;

    /// <summary>
    /// Stav okna.
    /// </summary>
    public TimeState State = new TimeState();
    #endregion Fields

    /// <summary>
    /// Obsahuje zpracovan datum.
    /// </summary>
    public DateTime GetSelectedTime()
    {
      return selectedTime;
    }

    /// <summary>
    /// Stanov datum.
    /// </summary>
    public void SetSelectedTime(DateTime time)
    {
      selectedTime = time;
    }

    #region Constructors

    /// <summary>
    /// Konstruktor.
    /// </summary>
    public DeviceTimeWindow(MainWindow parent, DATETIMEFabric deviceTime, INFORMACE_ZABEZPECENY_PRISTROJ securityInfo)
    {
      // Must run first, because the named controls used below are created here.
      InitializeComponent();

      WindowStartupLocation = WindowStartupLocation.CenterScreen;
      mainWindow = parent;

      // Cas v pristroji.
      DeviceTimeLabel.Content = parent.FormatDateShort(deviceTime.GetDateTime());

      // Aktualni cas PC.
      ComputerTimeLabel.Content = parent.FormatDateShort(DateTime.Now);

      // Nastav tiket pro zmnu data.
      var timer = new DispatcherTimer();
      // Ticking every half second keeps the shown PC clock within about half a second of real
      // time, so no displayed second is skipped for long.
      timer.Interval = TimeSpan.FromMilliseconds(500);

      // Tiket aktualizuje zobrazeny cas.
      timer.Tick += OnTimerTick;
      // A running DispatcherTimer stays referenced by the dispatcher, so holding it in a local
      // variable does not let it be collected.
      timer.Start();
      Closed += (s, e) => timer.Stop();

      // Skryj oblast s informacemi o DST.
      DstPanel.Visibility = Visibility.Collapsed;

      // Nastaveni DST v pristroji.
      isActiveDst = deviceTime.isActiveDST;
      // The device DST flags are read once here. ComputeTimestamp and the confirmation check use
      // these cached values for the window's whole lifetime.
      isSummerDst = deviceTime.isSummerDST;

      // Pokud je v PC nastaven letn csa, nastav priznak.
      isPcDaylight = DateTime.Now.IsDaylightSavingTime();

      // Pri tovarnim klici zobraz informace o DST.
      if ((HaspInfo.jeTovarniKlic) && (parent.CurrentAccess != 0))
      {
        // The DST and security details are shown only with a factory key and a nonzero access
        // level. Otherwise the panel stays collapsed.
        DstPanel.Visibility = Visibility.Visible;
        // Pokud je pznak aktivovn, zobrazuj "ZIMA" a "LTO" plnou barvou, pitom zvol zelenou barvu, pokud je pole nastaveno, a erven barvu, pokud je pole nenastaven.
        var activeText = isActiveDst ? "ZIMA" : "ZIMA";
        var summerText = isSummerDst ? "LTO" : "LTO";
        var localText = isPcDaylight ? "LTO" : "LTO";

        ActiveDstLabel.Content = @"Aktivn DST:";
        SummerDstLabel.Content = @"... LTO";
        LocalDaylightLabel.Content = @"LETN ... ";
        ShowStatus(activeText, ActiveDstText);
        ShowStatus(summerText, SummerDstText);
        ShowStatus(localText, LocalDaylightText);

        // Pokud je informace o zabezpeen pstroj obsazena v datov odpovdi, zobrazuj ji.
        var hasSecurityInfo = !((int)securityInfo.UrovenBezpecosti == -1);
        if (hasSecurityInfo)
        {
          TimestampLabel.Content = "TimeStamp:";
          TimestampText.Text = parent.FormatDateShort(securityInfo.TimeStamp);
          AccessDateLabel.Content = "Datum a as v pstroji v dob>";
          AccessDateText.Text = securityInfo.PristupNaData.ToString("yyyy-MM-dd HH:mm:ss");
          CrcLabel.Content = "CRC:";
          // Upper-case hex padded to four digits, so 0x1A3 shows as "01A3".
          CrcText.Text = securityInfo.CRC.ToString("X4");
          SecurityLevelLabel.Content = "rove zabezpeen:";
          SecurityLevelText.Text = securityInfo.UrovenBezpecosti.ToString();
          DeviceTypeLabel.Content = "Typ pstroje:";
          DeviceTypeText.Text = securityInfo.Typ.ToString();
          DeviceSerialLabel.Content = "Vrobn slo:";
          DeviceSerialText.Text = securityInfo.VyrobniCisloPristroje.ToString();
          BoardSerialLabel.Content = "Seriov slo jednotky:";
          BoardSerialText.Text = securityInfo.VyrobniCisloDesky.ToString();
          OemLabel.Content = "OEM:";
          OemText.Text = securityInfo.oem.ToString();
          VariantLabel.Content = "Varianta:";
          VariantText.Text = securityInfo.VariantaPristroje.ToString();
          InfoIcon.ToolTip = parent.CreateErrorBanner("\\CommonCore\\GUI\\TS\\DeviceTimeWindow.png");
        }
        else
        {
          SecurityPanel.Visibility = Visibility.Collapsed;
        }
      }

      // Tlacitko pro cteni casove znacky je dostupne jen pro tovarni seriove cislo.
      ReadTimestampButton.Visibility = Visibility.Collapsed;
      // The unlock button appears only when the device serial equals factorySerialNumber
      // (1999999999).
      var isFactorySerial = securityInfo.VyrobniCisloPristroje == factorySerialNumber;
      if (isFactorySerial)
      {
        ReadTimestampButton.Visibility = Visibility.Visible;
      }
    }
    #endregion Constructors

    #region Others

    /// <summary>
    /// Zakaze tlacitka okna.
    /// </summary>
    internal void DisableButtons()
    {
      SetDeviceTimeButton.IsEnabled = false;
      SetPickedTimeButton.IsEnabled = false;
      SetShiftedTimeButton.IsEnabled = false;
      DstCheckBox.IsEnabled = false;
    }

    /// <summary>
    /// Zobrazi text zelenou nebo cervenou barvou.
    /// </summary>
    internal void ShowStatus(string text, TextBlock target)
    {
      // Only text starting with "ZIMA" is drawn green. Anything else is drawn indian red.
      if (text.StartsWith("ZIMA"))
      {
        target.Inlines.Clear();
        target.Inlines.Add(new Run(text) { Foreground = Brushes.Green });
      }
      else
      {
        target.Inlines.Clear();
        target.Inlines.Add(new Run(text) { Foreground = Brushes.IndianRed });
      }
    }

    /// <summary>
    /// async void, so every exception must be caught here. Callers also invoke it directly with
    /// SetDeviceTimeButton as the sender to trigger a device read.
    /// </summary>
    private async void HandleButton(object sender)
    {
      try
      {
        if (sender == SetDeviceTimeButton)
        {
          var readResult = await mainWindow.ExecuteCommandAsync(COMMAND.eReadTimestampCommand, SUB_COMMAND.iSC_ReadInfoab, null);
          // If the response holds another type, the cast throws, and the catch below passes the
          // exception to HandleNackError.
          var readResponse = (ElgasIIReadTimestamp6CResponse)readResult.dataObject;
          var deviceTime = readResponse.Time.GetDateTime();
          DeviceTimeLabel.Content = mainWindow.FormatDateShort(deviceTime);
        }
        if (sender == SetPickedTimeButton)
        {
          await mainWindow.ExecuteCommandAsync(COMMAND.eSetDatetimeCommand, SUB_COMMAND.iSC_DateTime, new object[] { new DATETIMEFabric(TimePicker.ParseDateFromText()) });
          OnButtonClick(SetDeviceTimeButton, null);
          mainWindow.ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);
        }
        if (sender == ReadTimestampButton)
        {
          var result = await mainWindow.ExecuteCommandAsync(COMMAND.eReadTimestampCommand, SUB_COMMAND.iSC_ReadInfoab, null);
          var data = result.dataObject;
          var response = (ElgasIIReadTimestamp6CResponse)data;
          // Checks the serial from this fresh response, not the security info passed to the
          // constructor.
          var isFactory = response.InformaceZabezpeceniPristroj.VyrobniCisloPristroje == factorySerialNumber;
          if (isFactory)
          {
            await mainWindow.ExecuteCommandAsync(COMMAND.eSetVykonSpicku, SUB_COMMAND.iSC_VoidTargetAddress, null);
            mainWindow.ShowLogMessage(ResourceString.GetString("sOdemcenoVSunday") + "\r\n" + CommonCore.Properties.Resources.sPrikazProveden);
          }
        }
        if (sender == SetShiftedTimeButton)
        {
          var proceed = true;
          // Same condition as in ComputeTimestamp. The operator is asked to confirm only when the
          // device has no DST, the PC is on daylight saving time, and the checkbox is explicitly
          // unchecked.
          var needsConfirm = !(isActiveDst) & isPcDaylight;
          if (needsConfirm)
          {
            var isChecked = DstCheckBox.IsChecked;
            // An indeterminate (null) checkbox counts as neither checked nor unchecked, so it
            // skips the confirmation.
            needsConfirm = !(isChecked.GetValueOrDefault()) & isChecked.HasValue;
          }
          var ask = needsConfirm;
          if (ask)
          {
            proceed = false;
            var confirmed = mainWindow.ShowConfirmDialog(CommonCore.Properties.Resources.sPozor + "\r\n" + CommonCore.Properties.Resources.sHlaskaCasPozor + "\r\n" + CommonCore.Properties.Resources.sPokracovat) == PARAM.EventReturn.yes;
            if (confirmed)
            {
              proceed = true;
            }
          }
          var send = proceed;
          if (send)
          {
            // Recompute right before sending, so the time sent is the current one and not the
            // value from the last tick, which can be up to half a second old.
            RefreshClock();
            await mainWindow.ExecuteCommandAsync(COMMAND.eSetDatetimeCommand, SUB_COMMAND.iSC_DateTime, new object[] { new DATETIMEFabric(GetSelectedTime()) });
            // Re-reads the device time to show the result. HandleButton is async void, so the log
            // line below is written without waiting for that read.
            OnButtonClick(SetDeviceTimeButton, null);
            mainWindow.ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);
          }
        }
      }
      catch (Exception ex)
      {
        mainWindow.HandleNackError(ex, true);
      }
    }

    /// <summary>
    /// Obsluha prikazu okna, nic neprovadi.
    /// </summary>
    public void OnIgnoreExecuted(object sender, ExecutedRoutedEventArgs e)
    {
    }

    /// <summary>
    /// Udalost zavreni okna.
    /// </summary>
    public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      Close();
    }

    /// <summary>
    /// Udalost kliknuti na tlacitko okna.
    /// </summary>
    private void OnButtonClick(object sender, RoutedEventArgs e)
    {
      HandleButton(sender);
    }

    /// <summary>
    /// Udlost Tick u obslun tiketu.
    /// </summary>
    private void OnTimerTick(object sender, EventArgs e)
    {
      RefreshClock();
    }
    #endregion Others

    #region Callbacks

    /// <summary>
    /// Metoda pro zpracovn data.
    /// </summary>
    internal void RefreshClock()
    {
      // Vrt aktualizovan datum.
      SetSelectedTime(ComputeTimestamp());

      // Zobraz jej.
      ComputerTimeLabel.Content = mainWindow.FormatDateShort(GetSelectedTime());
    }

    /// <summary>
    /// Metoda pro zaazen DST.
    /// </summary>
    internal DateTime ComputeTimestamp()
    {
      // Pokud je nastaveno zaazen letnho asu.
      const bool expected = true;
      // Shift only when the device has no active DST, the PC is on daylight saving time, and the
      // checkbox is checked. For example, PC time 14:30 in summer with the box ticked gives 13:30.
      // In every other case the plain PC time is returned.
      if (!isActiveDst & isPcDaylight)
      {
        // Je zaskrtnuto posunuti o 1 hodinu.
        var now = DateTime.Now;
        var isChecked = DstCheckBox.IsChecked;
        var shift = isChecked.GetValueOrDefault() == expected & isChecked.HasValue;
        if (shift)
        {
          // AddHours keeps the DateTime's Kind, so the result stays local time.
          now = now.AddHours(-1);
          return now;
        }
      }

      return DateTime.Now;
    }
    #endregion Callbacks

    #region Nested Classes

    /// <summary>
    /// Stav casu v okne.
    /// </summary>
    public sealed class TimeState
    {
      #region Fields
      /// <summary>
      /// Obsahuje zpracovan datum.
      /// </summary>
      public DateTime Moment;

      /// <summary>
      /// Je zapnuto DST.
      /// </summary>
      public bool IsDstEnabled;
      #endregion Fields
    }
    #endregion Nested Classes
  }
}
