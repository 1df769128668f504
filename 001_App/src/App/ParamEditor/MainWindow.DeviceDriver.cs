/*
 * Routes the communication driver's callbacks to the main window and builds the device drivers
 * that send those callbacks. CreateDeviceDriver and CreateDriverFromPath each set up a channel, a
 * device description and an optional 16-byte key from the settings tables, then create the driver
 * with HandleUserRequest as its user-request callback. HandleUserRequest runs on the driver's
 * thread. It sends UI work through the application dispatcher, using a DataFabricEventHandlers
 * instance that holds its state, and returns an EventReturn that tells the driver how to go on.
 * The remaining helpers set tooltips, panel visibility, titles and the welcome screen.
 */
#pragma warning disable CS0169
#pragma warning disable CS0649


namespace App.ParamEditor
{
  using System;
  using System.Data;
  using System.IO;

  public sealed partial class MainWindow : global::System.Windows.Window, global::System.Windows.Markup.IComponentConnector, global::System.Windows.Markup.IStyleConnector
  {

    /// <summary>
    /// Chooses the reply to a driver callback from TypeMessage and then TypeCommError. If
    /// progressArgs is null or no branch sets a reply, it returns the EventReturn.Return set just
    /// below.
    /// </summary>
    private global::Telves.Comms.Core.DataFabric.PARAM.EventReturn HandleUserRequest(object sender, global::Telves.Comms.Core.DataFabric.PARAM.MyProgressChangedEventArgs e)
    {
      // Holds the sender, the arguments and the reply for the methods invoked below.
      // Dispatcher.Invoke is synchronous, so each handler finishes before the next step reads that
      // state.
      DataFabricEventHandlers handlers = new DataFabricEventHandlers();
      handlers.host = this;
      handlers.progressArgs = e;
      handlers.driver = sender;
      // The device may not be found. In that case the security icons are not refreshed.
      handlers.device = FindElgasDevice ( handlers.driver );
      if ( handlers.device != null )
        if ( handlers.device.InformaceZabezpeceniPristroj != null )
          global::System.Windows.Application.Current.Dispatcher.Invoke ( handlers.RefreshSecurityIcons ); 
      // Copies the arguments into the window field, because the progress-bar lambda further down
      // reads the field and not handlers.
      progressArgs = handlers.progressArgs;
      printEnabled = false;
      // The default reply, kept by message types with no case below and by any case that does not
      // change it.
      handlers.eventReturn = global::Telves.Comms.Core.DataFabric.PARAM.EventReturn.Return;
      if ( handlers.progressArgs != null ) 
        switch ( handlers.progressArgs.TypeMessage ) 
        { 
          case global::Telves.Comms.Core.Enums.TYPEMESSAGE.COMMUNICATION_RESULT: 
          case global::Telves.Comms.Core.Enums.TYPEMESSAGE.COMMUNICATION_ERROR: 
            // RESULT sets printEnabled true and ERROR sets it false. Both then share the
            // error-code switch.
            if ( handlers.progressArgs.TypeMessage == global::Telves.Comms.Core.Enums.TYPEMESSAGE.COMMUNICATION_ERROR )
              printEnabled = false;
            if ( handlers.progressArgs.TypeMessage == global::Telves.Comms.Core.Enums.TYPEMESSAGE.COMMUNICATION_RESULT )
              printEnabled = true; 
            global::Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION commError = handlers.progressArgs.TypeCommError;
            switch ( commError )
            {
              // The user's answer from AskUserConfirmation becomes the reply, so the driver can
              // abort or go on depending on the choice.
              case global::Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.SU_PROABORT_PROGRAM: 
                handlers.eventReturn = AskUserConfirmation ( handlers.progressArgs.StringCommError );
              break;
              case global::Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.SU_NOPROGRAM_INDEVICE: 
                global::System.Windows.Application.Current.Dispatcher.Invoke(handlers.PromptDataObject);
              break;
              case global::Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.SU_LOG: 
                global::System.Windows.Application.Current.Dispatcher.Invoke(handlers.ResolvePassword);
              break;
              // After the EEPROM update the access password is resolved on the UI thread. The
              // reply then asks the driver for a message box.
              case global::Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.MD_UPDATEEEPROM_DONE: 
                global::System.Windows.Application.Current.Dispatcher.Invoke(handlers.ResolveAccessPassword);
                handlers.eventReturn = global::Telves.Comms.Core.DataFabric.PARAM.EventReturn.MessageBox;
              break;
              case global::Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.MD_ERRORREADBINARYRECORD: 
                ResetStatus(); 
                handlers.eventReturn = global::Telves.Comms.Core.DataFabric.PARAM.EventReturn.MessageBox;
              break;
              case global::Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.MD_ERROR_READ_TYPE_METER: 
                global::System.Windows.Application.Current.Dispatcher.Invoke(handlers.PromptWithTimestamp);
              break;
              case global::Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.UR_NOTEXIST_TOVARNI_KEYS: 
                // Asks the user only when HaspInfo.jeTovarniKlic is set. Otherwise the driver gets
                // Return with no prompt.
                if ( global::AHoHASP.HASP.HaspInfo.jeTovarniKlic )
                  handlers.eventReturn = AskUserConfirmation ( handlers.progressArgs.StringCommError );
                else
                  handlers.eventReturn = global::Telves.Comms.Core.DataFabric.PARAM.EventReturn.Return;
              break;
              default:
                // A developer-role user whose page is not visible gets an automatic Reset. Every
                // other case asks the user with the error text.
                if ( HasDeveloperRole() ) 
                  if ( !IsPageVisible )
                    handlers.eventReturn = global::Telves.Comms.Core.DataFabric.PARAM.EventReturn.Reset; 
                  else 
                    handlers.eventReturn = AskUserConfirmation ( handlers.progressArgs.StringCommError ); 
                else
                handlers.eventReturn = AskUserConfirmation ( handlers.progressArgs.StringCommError );
              break;
            } 
          break;
          case global::Telves.Comms.Core.Enums.TYPEMESSAGE.UR_CMD_BEGIN: 
          case global::Telves.Comms.Core.Enums.TYPEMESSAGE.UR_CMD_END: 
            // UR_CMD_BEGIN turns on the error branch below, and UR_CMD_END turns on the label and
            // info branch.
            if ( handlers.progressArgs.TypeMessage == global::Telves.Comms.Core.Enums.TYPEMESSAGE.UR_CMD_END )
              printEnabled = false;
            if ( handlers.progressArgs.TypeMessage == global::Telves.Comms.Core.Enums.TYPEMESSAGE.UR_CMD_BEGIN )
              printEnabled = true;
            if ( printEnabled ) 
            { 
              switch ( handlers.progressArgs.TypeCommError ) 
              { 
                // The exception goes back out of HandleUserRequest into the driver that raised the
                // callback.
                case global::Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.UR_NOTEXIST_TOVARNI_KEYS: throw new Exception ( handlers.progressArgs.StringCommError );
                // The error is shown only while IsWideLayout is true, and the flag is then
                // cleared, so it appears once. ClearPgpPassword runs whether or not the message
                // was shown.
                case global::Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.UR_NOTEXIST_FACTORY_KEYS: if ( global::AHoHASP.HASP.HaspInfo.jeTovarniKlic && IsWideLayout ) { ShowError ( "Does not exist the key for M-bus keys service (Download type 1) or type 2)" ); IsWideLayout = false; }
                  ClearPgpPassword(); 
                  break;
                case global::Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.UR_NOTEXIST_TARIFF_KEYS: 
                  // One-shot like the case above, using IsAutoSave. The metrological-key message
                  // that follows is checked on its own and can appear as well.
                  if ( global::AHoHASP.HASP.HaspInfo.jeTovarniKlic && IsAutoSave ) 
                  { ShowError ( "Does not exist the key for Tariff service (Download type 3) "); IsAutoSave = false; } 
                  if ( global::AHoHASP.HASP.HaspInfo.jeMetrologickyKlic )
                    ShowError ( global::CommonCore.Properties.Resources.sNenalezeno + " " + global::CommonCore.Properties.Resources.sHeslo + " " + global::CommonCore.Properties.Resources.sMetrologicky + " " + global::CommonCore.Properties.Resources.sHwKlic + " nebo Vás klíč" ); 
                  break; 
                default:
                  ShowError ( handlers.progressArgs.StringCommError);
              break;  
              }
              
            }
            else
            {
              switch (handlers.progressArgs.TypeCommError)
              {
                case global::Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.DT_INFO: case global::Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.DT_HIS_NAMEDESTINATION:
                  global::System.Windows.Application.Current.Dispatcher.Invoke(handlers.RefreshLabel);
              break;
              default:
                // A message appears only when there is a real error code and a non-empty text.
                // NONE, or an empty string, stays silent.
                if ( handlers.progressArgs.TypeCommError != global::Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.NONE && handlers.progressArgs.StringCommError != string.Empty )
                    ShowMessage ( handlers.progressArgs.StringCommError );
                break;
              } 
            }
          break;
          case global::Telves.Comms.Core.Enums.TYPEMESSAGE.USER_ACTION: 
          case global::Telves.Comms.Core.Enums.TYPEMESSAGE.DEVICE_ACTION: 
          case global::Telves.Comms.Core.Enums.TYPEMESSAGE.REMAINING_BATTERY_LIFE:
            // Only ProgressInfo payloads move the bar. With ActualStep 3 and TotalSteps 10, the
            // bar shows 3 of 10, and the label shows Action followed by Detail.
            if ( handlers.progressArgs.DataObject is global::Telves.Comms.Core.Communication.ProgressInfo )
              LoadProgress.Dispatcher.Invoke(( ) => 
              { 
                LoadProgress.Value = ( ( global::Telves.Comms.Core.Communication.ProgressInfo ) progressArgs.DataObject ).ActualStep;
                LoadProgress.Maximum = ( ( global::Telves.Comms.Core.Communication.ProgressInfo ) progressArgs.DataObject ).TotalSteps;
                InfoLabel.Content = ( ( global::Telves.Comms.Core.Communication.ProgressInfo ) progressArgs.DataObject ).Action + " " + ( ( global::Telves.Comms.Core.Communication.ProgressInfo ) progressArgs.DataObject ).Detail;
              } , System.Windows.Threading.DispatcherPriority.Background);
          break;
          case global::Telves.Comms.Core.Enums.TYPEMESSAGE.STANDARD_UPLOAD:
            switch (handlers.progressArgs.TypeCommError)
            {
              // Keeps the download information for later use. A null payload leaves the earlier
              // downloadInfo unchanged.
              case global::Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.UR_USER: 
                if (handlers.progressArgs.DataObject != null)
                  downloadInfo = (global::Telves.Comms.Core.DataFabric.INFORMACEDOWNLOADU)handlers.progressArgs.DataObject;
                break;
            }
          break;
          case global::Telves.Comms.Core.Enums.TYPEMESSAGE.SYSTEM_DATA: 
            // The payload is cast straight to SYSTEMDATAKONST, so this message type must carry
            // that object.
            global::Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATAKONST systemData = (global::Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATAKONST) handlers.progressArgs.DataObject;
            // The check passes only when all of these hold: HaspInfo.jeTovarniKlic is set, the OEM
            // byte is not 0xFF, the OEM passes OEMKombinaceProgramPristroj, and it differs from
            // the device's ProgramOEM.
            if ( global::AHoHASP.HASP.HaspInfo.jeTovarniKlic && global::System.Convert.ToByte ( systemData.oem ) != 0xFF && global::Telves.Comms.Core.Constants.OEMKombinaceProgramPristroj(systemData.oem) && systemData.oem != handlers.device.ProgramOEM)
            {
              // The pairing of an E50 device with an E500 program is excluded. The message is
              // shown once, because it clears IsReadOnly.
              if (systemData.oem != global::Telves.Comms.Core.Enums.OEM_Version.E50 || handlers.device.ProgramOEM != global::Telves.Comms.Core.Enums.OEM_Version.E500)
                if ( global::AHoHASP.HASP.HaspInfo.jeTovarniKlic && IsReadOnly ) { ShowMessage ( "Není legální startovat stažené ukázkové programu od aplikace SM." );  IsReadOnly = false; }
            }
            // Every SYSTEM_DATA message ends with a MessageBox reply, whether or not a warning was
            // shown.
            handlers.eventReturn = global::Telves.Comms.Core.DataFabric.PARAM.EventReturn.MessageBox;  
        break;
      }
      return handlers.eventReturn;
    }

    internal void UpdateToolTips()
    {
      // Both images get the same tooltip text: the version with its platform suffix, then the
      // export folder.
      PreviewImage.ToolTip = BuildErrorPanel ( BuildPlatformTitle() + " " + ExportFolder );
      LargeLogo.ToolTip = BuildErrorPanel ( BuildPlatformTitle() + " " + ExportFolder );
    }

    /// <summary>
    /// Reads a user from the first line and a code from the second line of a file. The path is
    /// relative, so it resolves against the process's current directory.
    /// </summary>
    internal void LoadConfigFile()
    {
      try
      {
        string[] lines = System.IO.File.ReadAllLines ( "source/sifry/default.js" );
        pendingUser = lines[0];
        // Drops the last three characters of the second line, so "abcdef123" becomes "abcdef". If
        // this line fails, pendingUser has already been set.
        pendingCode = lines[1].Remove ( lines[1].Length - 3 );
      }
      catch (Exception ex)
      {
        // A missing file, too few lines, or a second line under three characters is only written
        // to the console. The fields are left as they were.
        Console.WriteLine("Controler::RaiseConnectError:" + ex.Message);
      }
    }

    internal void RefreshHelpVisibility()
    {
      // Hidden by default. It is shown only for connection mode 0 or Amr, and then gets its help
      // tooltips.
      DevicePanel.Visibility = global::System.Windows.Visibility.Collapsed;
      if ( DeviceConnection == 0 || DeviceConnection == AppConstants.ConnectionMode.Amr )
      {
        DevicePanel.Visibility = global::System.Windows.Visibility.Visible;
        DevicePanel.ToolTip = BuildErrorPanel ( global::CommonCore.Properties.Resources.sAMR_dlouhe );
        NetworkScanButton.ToolTip = BuildErrorPanel ( global::CommonCore.Properties.Resources.sNapovedaSM );
      }
    }

    internal string ResolveProductName()
    {
      // The match uses the AppDomain friendly name, which is normally the executable file name.
      AppInstanceName = System.AppDomain.CurrentDomain.FriendlyName;
      // "a.exe" also maps to the first title. If no name matches, ProductTitle keeps whatever
      // value it had before this call.
      if (AppInstanceName == AppConstants.ExecutableNames[0] || AppInstanceName == "a.exe") 
        ProductTitle = AppConstants.ProductTitles[0]; 
      if ( AppInstanceName == AppConstants.ExecutableNames[1] )
        ProductTitle = AppConstants.ProductTitles[1]; 
      if ( AppInstanceName == AppConstants.ExecutableNames[2] )
        ProductTitle = AppConstants.ProductTitles[2]; 
      if ( AppInstanceName == AppConstants.ExecutableNames[3] )
        ProductTitle = AppConstants.ProductTitles[3];
      if ( AppInstanceName == AppConstants.ExecutableNames[4] )
        ProductTitle = AppConstants.ProductTitles[4];
      if ( AppInstanceName == AppConstants.ExecutableNames[5] )
        ProductTitle = AppConstants.ProductTitles[5];
      if ( AppInstanceName == AppConstants.ExecutableNames[6] )
        ProductTitle = AppConstants.ProductTitles[6];
      return ProductTitle;
    }

    internal void ShowWelcome()
    {
      // Runs only on the first start, when RunCount is 1. It shows the welcome text, opens the
      // tools tab and resets ConnectionState to Initial.
      if ( RunCount == 1 )
      {
        ShowMessage ( global::CommonCore.Properties.Resources.sVitejteText );
        ActiveToolWindow = new ToolWindow ( this );
        OpenTab ( AppConstants.ActionCode.Tools, ActiveToolWindow);
        ConnectionState = AppConstants.ConfigStep.Initial;
      }
    }

    internal void ApplyModeVisibility(AppConstants.ViewMode mode, bool apply )
    {
      // With apply false nothing changes. Standard changes nothing either, and the elements Basic
      // collapses are not made visible again here.
      if ( apply ) 
      switch ( mode ) 
      { 
        case AppConstants.ViewMode.Basic:
          ChartPanel.Visibility=System.Windows.Visibility.Collapsed; 
          AlertImage.Visibility=System.Windows.Visibility.Collapsed; 
          break;
        case AppConstants.ViewMode.Standard: 
          break; 
        case AppConstants.ViewMode.Pro: 
          TitleText.Text = global::CommonCore.Properties.Resources.sProVerze;
          break; 
      }
    }

    internal string BuildPlatformTitle()
    {
      // A version of "2.1" becomes "2.1 x64" on a 64-bit OS and "2.1 32Bit" otherwise. The suffix
      // describes the OS, not the process.
      string title = GetVersion(); 
      if ( global::System.Environment.Is64BitOperatingSystem )
        title = title + " x64";
      else
        title = title + " 32Bit";
      return title;
    }

    /// <summary>
    /// Builds the driver for the live connection and stores it in Driver. A device passed in is
    /// used as it is. A null device is built from the settings row chosen below.
    /// </summary>
    internal global::Telves.Comms.Core.Drivers.IDeviceDriver CreateDeviceDriver ( out global::Telves.Comms.Core.Communication.ICommunicationChannel channel, global::Telves.Comms.Core.Devices.ElgasIIDevice device )
    {
      DataTable dataTable = null; 
      int index = 0; 
      // When not connected, the settings value picks ArchivesTable row 0 (value 0) or ConfigTable
      // at the stored index (value 1). When connected, ArchiveIndexTable at the stored index is
      // used.
      if (!IsConnected)
      {
        if (SettingsTable.Rows[0].Field<int>(StringLookup.ws(-787214632)) == 0)
        { dataTable = ArchivesTable; index = 0; }
        if (SettingsTable.Rows[0].Field<int>(StringLookup.ws(-787214632)) == 1)
        { dataTable = ConfigTable; index = SettingsTable.Rows[0].Field<int>(StringLookup.ws(-787214362));}
      }
      else
      { 
        dataTable = ArchiveIndexTable; 
        index = SettingsTable.Rows[0].Field<int>(StringLookup.ws(-787214362)); 
      }
      // Clears the status only when ScreenInfo holds no label and a zero code.
      if ( ScreenInfo.Label == null && ScreenInfo.Code == 0 )
        ResetStatus();
      global::Telves.Comms.Win.Channels.CommunicationChannelParamsBase channelParams; 
      // Compares a column of the chosen row with a fixed lookup value. A match creates TCP
      // parameters, and anything else creates RS232 parameters.
      if ( dataTable.Rows[index].Field<string>(StringLookup.ws(-787214775)) != StringLookup.ws(-787190034) )
        channelParams = CreateRs232Params ( dataTable, index ); 
      else 
        channelParams = CreateTcpParams ( dataTable, index ); 
      channel = channelFactory.Create( channelParams, (global::Telves.Comms.Core.Logs.ILogger)null ); 
      global::Telves.Comms.Core.Logs.ILogger logger = null;
      // When logging is set to 1, a text logger writes to log.txt in ArchiveFolder. The same
      // logger goes to the driver below, and without logging both get null.
      if (SettingsTable.Rows[0].Field<int>(StringLookup.ws(-787190060)) == 1)
      { 
        logger = new global::Telves.Comms.Core.Logs.TextFileLogger ( ArchiveFolder + "/log.txt" );  
        channel = channelFactory.Create( channelParams, logger ); 
      }
      else 
        channel = channelFactory.Create( channelParams, (global::Telves.Comms.Core.Logs.ILogger)null );
      // The serial path connects with a fixed argument, while the TCP path connects with a string
      // taken from the row.
      if ( dataTable.Rows[index].Field<string>(StringLookup.ws(-787214775)) != StringLookup.ws(-787190034))
        channel.Connect ( "Bříza" );
      else  
        channel.Connect( dataTable.Rows[index].Field<string>(StringLookup.ws(-787214462)) );
      // The key stays null when IsFeatureEnabled is true or the key text is empty.
      byte[] key = null;
      if ( !IsFeatureEnabled() )
      { 
          string keyText = FindUserNameByKeyId(); 
          if ( keyText != string.Empty )
          { 
            // Each byte i comes from the hex characters at i*2 and i*2+1, so the text needs at
            // least 32 hex digits. For example, "0A1F" gives key[0] = 0x0A and key[1] = 0x1F.
            key = new byte[16]; int i; 
            for ( i=0; i < key.Length; i++ ) 
              key[i] = global::Telves.Comms.Core.ElgasConvert.HexToByte ( keyText[i*2], keyText[i*2+1] );  
          } 
      } 
      if ( device == null )
      { 
        device = new global::Telves.Comms.Core.Devices.ElgasIIDevice(); 
	      device.Address = (ushort?) dataTable.Rows[index].Field<int>(StringLookup.ws(-787214455)); 
	      device.Port = (byte?) dataTable.Rows[index].Field<int>(StringLookup.ws(-787214726)); 
	      device.ProtocolType = GetProtocolFromRow ( dataTable, index );
	      device.MaxReadingErrorsCountInLine = dataTable.Rows[index].Field<int>(StringLookup.ws(-787214441));
	      device.MaxDataLength = dataTable.Rows[index].Field<int>(StringLookup.ws(-787214759)); 
        device.ID_KEY = (global::KeyManager.EnumKey) SettingsTable.Rows[0].Field<int>(StringLookup.ws(-787216030)); 
	      device.KEY = key;  
	      device.Kryptuj = SettingsTable.Rows[0].Field<bool>(StringLookup.ws(-787215916));
	      device.ProgramOEM = OemVersion;
        device.smartRead = RequestAccess();
	      
	      device.souborDT = new global::Telves.Comms.Core.DataFabric.ContentDT() { destinationDT = ExportFolder, typeNameDT = global::Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT.dtTypeDataDT };
	      device.SourceUserPasswordsKeys = (global::Telves.Comms.Core.Devices.EnumSourcePasswordsKeys) SettingsTable.Rows[0].Field<int>(StringLookup.ws(-787215982));
	      device.SourceFactoryPasswordsKeys = (global::Telves.Comms.Core.Devices.EnumSourcePasswordsKeys) SettingsTable.Rows[0].Field<int>(StringLookup.ws(-787206231));
	      device.UserAccesToSourcePasswordsKeys = ReadKeyField(StringLookup.ws(-787215982));
	      device.FactoryAccesToSourcePasswordsKeys = ReadKeyField(StringLookup.ws(-787206231));
	      // When the Device field is set, the object filled in above is replaced by a clone of
	      // Device. None of the row values set here are kept.
	      if ( Device != null )
		      device = Device.Clone() as global::Telves.Comms.Core.Devices.ElgasIIDevice;
        // ConfigBytes is read through a MemoryStream into the device's HIE header.
        if ( ConfigBytes != null )
		      device.hlaviceHIE = new global::Telves.Comms.Core.DataFabric.HlaviceHIE ( (System.IO.Stream) new System.IO.MemoryStream ( ConfigBytes ) );
      } 
      // HandleUserRequest is the callback through which this driver asks the window for decisions
      // during communication.
      Driver = new global::Telves.Comms.Core.Drivers.DeviceDriverFactory().Create( device, channel.CommunicationInterface, logger, new global::Telves.Comms.Core.DataFabric.PARAM.UserRequest(HandleUserRequest));
      // Assumes the factory returned the ElgasII driver type. The tunnel from the selected tree
      // node is added only when the device has none yet.
      if ( SelectedNode != null && ( (global::Telves.Comms.Core.Drivers.ElgasII.ElgasIIDriver) Driver ).requestFactory.elgasIIDevice.Tunel == null )
        ((global::Telves.Comms.Core.Drivers.ElgasII.ElgasIIDriver) Driver).AppendTunel((global::Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)SelectedNode.Tag);
      return Driver; 
    }

    /// <summary>
    /// Builds a driver that replays a file instead of a live link. It always uses ArchivesTable row
    /// 0, always logs to log.txt, and leaves smartRead off.
    /// </summary>
    internal global::Telves.Comms.Core.Drivers.IDeviceDriver CreateDriverFromPath( out global::Telves.Comms.Core.Communication.ICommunicationChannel channel, string path)
    {
      int index = 0;
      DataTable dataTable = ArchivesTable;
      index = 0; 
      if ( ScreenInfo.Label == null && ScreenInfo.Code == 0 )
        ResetStatus();
      global::Telves.Comms.Win.Channels.CommunicationChannelParamsBase channelParams = CreateFileParams ( path );
      channel = channelFactory.Create ( channelParams, (global::Telves.Comms.Core.Logs.ILogger) null );
      ((global::Telves.Comms.Win.Communication.FileCommunicationInterface) channel.CommunicationInterface).OnStepUserRequest += ( object sender, int i ) =>
      {
        ListViewHighlighter highlighter = new ListViewHighlighter();
        highlighter.Owner = this;
        highlighter.TargetIndex = i;
        if (SettingsTable.Rows[0].Field<int>(StringLookup.ws(-787214632)) == 2 && PrinterPage != null)
          System.Windows.Application.Current.Dispatcher.Invoke ( highlighter.HighlightSelected );
      };
      ((global::Telves.Comms.Win.Communication.FileCommunicationInterface) channel.CommunicationInterface).Step += DriverConfig.Number;
      global::Telves.Comms.Core.Logs.ILogger logger = new global::Telves.Comms.Core.Logs.TextFileLogger ( ArchiveFolder + "/log.txt" );
      // Connects only on the non-TCP path. There is no else branch here, so the TCP-like row value
      // leaves the channel unconnected at this point.
      if ( dataTable.Rows[index].Field<string>(StringLookup.ws(-787214775)) != StringLookup.ws(-787190034))
        channel.Connect( "Bříza" );
      // Same key rule as CreateDeviceDriver: 32 hex digits give 16 bytes. The key stays null when
      // the feature is enabled or no text is found.
      byte[] key = null;
	    if ( !IsFeatureEnabled() )
	    { 
	      string keyText = FindUserNameByKeyId(); 
	      if ( keyText != string.Empty )
	      { 
	        key = new byte[16]; int i; 
	        for ( i=0; i < key.Length; i++ ) key[i] = global::Telves.Comms.Core.ElgasConvert.HexToByte ( keyText[i*2], keyText[i*2+1] );  
	      } 
	    } 
      // Unlike CreateDeviceDriver, a fresh device is always built from the row and the settings.
      // Device and ConfigBytes are not used.
      global::Telves.Comms.Core.Devices.ElgasIIDevice device = new global::Telves.Comms.Core.Devices.ElgasIIDevice()
	    {
	      Address = (ushort?) dataTable.Rows[index].Field<int>(StringLookup.ws(-787214455)),
	      Port = (byte?) dataTable.Rows[index].Field<int>(StringLookup.ws(-787214726)),
	      ProtocolType = GetProtocolFromRow ( dataTable, index ),
	      MaxReadingErrorsCountInLine = dataTable.Rows[index].Field<int>(StringLookup.ws(-787214441)),
	      MaxDataLength = dataTable.Rows[index].Field<int>(StringLookup.ws(-787214759)),
	      ID_KEY = (global::KeyManager.EnumKey) SettingsTable.Rows[0].Field<int>(StringLookup.ws(-787216030)) ,
	      KEY = key,
	      Kryptuj = SettingsTable.Rows[0].Field<bool>(StringLookup.ws(-787215916)),
	      ProgramOEM = OemVersion, 
	      smartRead = false, 
	      souborDT = new global::Telves.Comms.Core.DataFabric.ContentDT() { destinationDT = ExportFolder, typeNameDT = global::Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT.dtTypeDataDT },
	      SourceUserPasswordsKeys = (global::Telves.Comms.Core.Devices.EnumSourcePasswordsKeys) SettingsTable.Rows[0].Field<int>(StringLookup.ws(-787215982)),
	      SourceFactoryPasswordsKeys = (global::Telves.Comms.Core.Devices.EnumSourcePasswordsKeys) SettingsTable.Rows[0].Field<int>(StringLookup.ws(-787206231)),
	      UserAccesToSourcePasswordsKeys = ReadKeyField(StringLookup.ws(-787215982)),
	      FactoryAccesToSourcePasswordsKeys = ReadKeyField(StringLookup.ws(-787206231))
	    }; 
      // The new driver replaces Driver and reports back through the same HandleUserRequest
      // callback.
      Driver = new global::Telves.Comms.Core.Drivers.DeviceDriverFactory().Create( device, channel.CommunicationInterface, logger, new global::Telves.Comms.Core.DataFabric.PARAM.UserRequest(HandleUserRequest));
	    return Driver; 
    }
  }
}

#pragma warning restore CS0169
#pragma warning restore CS0649
