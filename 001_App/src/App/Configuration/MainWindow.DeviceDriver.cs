/*
 * Builds ElgasII device drivers for this window and handles the progress, warning and error events
 * those drivers report back. CreateDeviceDriver chooses a connection row from one of three
 * DataTables. The choice depends on a calibration flag and a mode column of the first
 * ArchiveTable2 row. It then fills a string-keyed parameter dictionary and creates the driver
 * through DriverBase. CreateFileDeviceDriver does the same for a file interface at a given path
 * and also hooks HandleStepUserRequest to step events. Both pass HandleCommunicationEvent as the
 * UserRequest callback, which turns driver events into dialogs, status text, progress bar values
 * and an EventReturn answer. UI changes from these callbacks go through Dispatcher.Invoke, which
 * waits until the UI work is done.
 */
using static AHoHASP.HASP;
using CommonCore;
using KeyManager;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Threading;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Devices;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Driver;
using Telves.Comms.Driver.Communication;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.Configuration
{
    public sealed partial class MainWindow : Window
    {

        #region sub functions

        /// <summary>
        /// Callback that drivers receive as "RequestUser". It returns EventReturn.NULL unless a
        /// branch sets ret, so cases such as ACCESS_FILE_IN_USE or COM_PORT_NOT_FOUND only show a
        /// message and return NULL.
        /// </summary>
        private EventReturn HandleCommunicationEvent(object sender, MyProgressChangedEventArgs e)
        {
            var deviceData = ResolveDevice(sender);

            // The program version is refreshed only when the resolved device carries
            // InformaceZabezpeceniPristroj data, and this happens before any message handling.
            if (deviceData != null && deviceData.InformaceZabezpeceniPristroj != null)
                Application.Current.Dispatcher.Invoke(new Action(() => { sProgramVersion = GetProgramVersion(); }));

            // Kept in a field. The progress update below reads progressArgs, not e.
            progressArgs = e;

            // Reset for every event. Only the non-WAIT variants of error and warning set it back
            // to true, and it decides which warning path runs below.
            ErrorTimer = false;
            EventReturn ret = EventReturn.NULL;

            // A null event still overwrites progressArgs with null and clears ErrorTimer, then
            // returns NULL.
            if (e != null)
            {
                switch (e.TypeMessage)
                {
                    case TYPEMESSAGE.COMMUNICATION_ERROR:
                    case TYPEMESSAGE.COMMUNICATION_ERROR_WAIT:
                        if (e.TypeMessage == TYPEMESSAGE.COMMUNICATION_ERROR_WAIT)
                            ErrorTimer = false;
                        if (e.TypeMessage == TYPEMESSAGE.COMMUNICATION_ERROR)
                            ErrorTimer = true;

                        // For error messages the outcome depends on the error subtype.
                        // ShowConfirmDialog's answer is passed straight back to the driver as ret.
                        switch (e.TypeCommError)
                        {
                            case TYPEERRORCOMMUNICATION.UNKNOWN_COMMUNICATION_ERROR:
                                ret = ShowConfirmDialog(e.StringCommError);
                                break;
                            case TYPEERRORCOMMUNICATION.ACCESS_FILE_IN_USE:
                                Application.Current.Dispatcher.Invoke(new Action(() => { message.OznameniPristroje(e.DataObject.ToString()); }));
                                break;
                            case TYPEERRORCOMMUNICATION.ACCESS_FILE_IN_USE2:
                                Application.Current.Dispatcher.Invoke(new Action(() => { message.NalezenoVicZarizeni(e.StringCommError); }));
                                break;
                            case TYPEERRORCOMMUNICATION.COM_PORT_IS_ALREADY_USE:
                                // A busy port shows the message with ListPortsUsed and answers
                                // JE_OK, so the driver gets a positive answer without a dialog.
                                Application.Current.Dispatcher.Invoke(new Action(() => { message.NeniVlozenCteci(ListPortsUsed); }));
                                ret = EventReturn.JE_OK;
                                break;
                            case TYPEERRORCOMMUNICATION.COM_PORT_ISNT_ACCESSABLE:
                                // An inaccessible port restores the default settings and answers
                                // JE_OK.
                                ResetSettingsDefaults();
                                ret = EventReturn.JE_OK;
                                break;
                            case TYPEERRORCOMMUNICATION.COM_PORT_NOT_FOUND:
                                Application.Current.Dispatcher.Invoke(new Action(() => { message.NeniPripojenPC(); }));
                                break;
                            case TYPEERRORCOMMUNICATION.HASP_NOT_FOUND:
                                // A missing HASP key raised as an error asks the user only in
                                // factory-key sessions. Otherwise it returns NULL without any
                                // message.
                                if (HaspInfo.jeTovarniKlic)
                                    ret = ShowConfirmDialog(e.StringCommError);
                                else
                                    ret = EventReturn.NULL;
                                break;
                            default:
                                // With a license key and AllowEdit false the answer is
                                // ZOBRAZ_OBRAZOVKU_CTECKA and no dialog appears. Every other
                                // combination asks the user.
                                if (HasLicenseKey())
                                {
                                    if (AllowEdit == false)
                                        ret = EventReturn.ZOBRAZ_OBRAZOVKU_CTECKA;
                                    else
                                        ret = ShowConfirmDialog(e.StringCommError);
                                }
                                else
                                    ret = ShowConfirmDialog(e.StringCommError);
                                break;
                        }
                        break;
                    case TYPEMESSAGE.COMMUNICATION_WARNING:
                    case TYPEMESSAGE.COMMUNICATION_WARNING_WAIT:
                        if (e.TypeMessage == TYPEMESSAGE.COMMUNICATION_WARNING_WAIT)
                            ErrorTimer = false;
                        if (e.TypeMessage == TYPEMESSAGE.COMMUNICATION_WARNING)
                            ErrorTimer = true;

                        // Only plain COMMUNICATION_WARNING takes the message-box path. WAIT
                        // warnings only update the status label or the log.
                        if (ErrorTimer)
                        {
                            switch (e.TypeCommError)
                            {
                                case TYPEERRORCOMMUNICATION.HASP_NOT_FOUND:
                                    // Throwing here means the exception reaches the driver that
                                    // invoked this callback, and no EventReturn is returned.
                                    throw new Exception(e.StringCommError);
                                case TYPEERRORCOMMUNICATION.WRONG_HASP_KEY:
                                    // showWrongKeyMessage limits the message to one display in
                                    // factory-key sessions. ClearPgpPassword still runs on every
                                    // wrong-key warning.
                                    if (HaspInfo.jeTovarniKlic && showWrongKeyMessage)
                                    {
                                        ShowErrorMessage(ResourceStrings.Get(-103277917));
                                        showWrongKeyMessage = false;
                                    }
                                    ClearPgpPassword();
                                    break;
                                case TYPEERRORCOMMUNICATION.PASSWORD_NOT_FOUND:
                                    // ShowLegend makes the factory-key message a one-time message.
                                    // The metrological-key message has no such flag, so it appears
                                    // on every such warning, and both can show for one event.
                                    if (HaspInfo.jeTovarniKlic && ShowLegend)
                                    {
                                        ShowErrorMessage(ResourceStrings.Get(-103278410));
                                        ShowLegend = false;
                                    }
                                    if (HaspInfo.jeMetrologickyKlic)
                                    {
                                        ShowErrorMessage(CommonCore.Properties.Resources.sNenalezeno + " " + CommonCore.Properties.Resources.sHeslo + " " + CommonCore.Properties.Resources.sMetrologicky + " " + CommonCore.Properties.Resources.sHwKlic + ".");
                                    }
                                    break;
                                default:
                                    ShowErrorMessage(e.StringCommError);
                                    break;
                            }
                        }
                        else
                        {
                            switch (e.TypeCommError)
                            {
                                case TYPEERRORCOMMUNICATION.DEVICE_MESSAGE:
                                case TYPEERRORCOMMUNICATION.DEVICE_MESSAGE_WAIT:
                                    // DataObject is placed in the label as it is, so whatever
                                    // object the driver sends becomes the displayed content.
                                    Application.Current.Dispatcher.Invoke(new Action(() => { StatusLabel.Content = e.DataObject; }));
                                    break;
                                default:
                                    // Other WAIT warnings are logged only when the subtype is not
                                    // the enum default and the text is not the empty string.
                                    if (e.TypeCommError != default(TYPEERRORCOMMUNICATION) && e.StringCommError != string.Empty)
                                        ShowLogMessage(e.StringCommError);
                                    break;
                            }
                        }
                        break;
                    case TYPEMESSAGE.COMMUNICATION_OK:
                    case TYPEMESSAGE.COMMUNICATION_OK_WAIT:
                    case TYPEMESSAGE.STEP_BY_STEP_INFO:
                        // Only ProgressInfo payloads move the bar. For example, ActualStep 3 and
                        // TotalSteps 10 show 3 of 10, and the label reads Action and Detail joined
                        // by a space. The lambda reads progressArgs, which was set to e above, and
                        // Invoke waits for it at Background priority.
                        if ((e.DataObject is ProgressInfo))
                        {
                            LoadProgress.Dispatcher.Invoke(new Action(() =>
                            {
                                LoadProgress.Value = (double)(progressArgs.DataObject as ProgressInfo).ActualStep;
                                LoadProgress.Maximum = (double)(progressArgs.DataObject as ProgressInfo).TotalSteps;
                                StatusLabel.Content = (progressArgs.DataObject as ProgressInfo).Action + " " + (progressArgs.DataObject as ProgressInfo).Detail;
                            }), DispatcherPriority.Background);
                        }
                        break;
                    case TYPEMESSAGE.CANCEL_UPDATE:
                        // Only the DialogUpdate subtype with a payload stores downloadInfo. The
                        // direct cast throws InvalidCastException if the payload is of another
                        // type.
                        if (e.TypeCommError == TYPEERRORCOMMUNICATION.DialogUpdate)
                        {
                            if (e.DataObject != null)
                            {
                                downloadInfo = (INFORMACEDOWNLOADU)e.DataObject;
                            }
                        }
                        break;

                    case TYPEMESSAGE.GET_DATA_FROM_DEVICE:
                        // Direct cast, so a payload of another type throws InvalidCastException
                        // here.
                        SYSTEMDATAKONST dataKonst = (SYSTEMDATAKONST)e.DataObject;

                        // A mismatch is checked only in factory-key sessions, when the device OEM
                        // byte is not 255, when OEMKombinaceProgramPristroj accepts it and when it
                        // differs from the program's OEM.
                        if (HaspInfo.jeTovarniKlic && Convert.ToByte(dataKonst.oem) != 255 && Telves.Comms.Core.Constants.OEMKombinaceProgramPristroj(dataKonst.oem) && dataKonst.oem != deviceData.ProgramOEM)
                        {
                            // Two OEM pairings are accepted without logging. Here, break leaves
                            // the switch case with JE_OK.
                            if (dataKonst.oem == OEM_Version.GSM_Gama && deviceData.ProgramOEM == OEM_Version.Pakistan)
                            {
                                ret = EventReturn.JE_OK;
                                break;
                            }
                            if (deviceData.ProgramOEM == OEM_Version.SPP && dataKonst.oem == OEM_Version.SPP_P)
                            {
                                ret = EventReturn.JE_OK;
                                break;
                            }

                            // ShowStartup makes the mismatch log line appear once. In every path
                            // of this case the answer is still JE_OK.
                            if (HaspInfo.jeTovarniKlic && ShowStartup)
                            {
                                ShowLogMessage("Nesprávný typ programu, SP je" + deviceData.ProgramOEM.ToString() + " a v zařízení je" + dataKonst.oem.ToString() + ". Nelze programovat.");
                                ShowStartup = false;
                            }

                        }
                        ret = EventReturn.JE_OK;
                        break;
                    default:
                        break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Subscribed to the file interface's OnStepUserRequest in CreateFileDeviceDriver. It moves
        /// the progress bar to stepType only when the mode column of the first ArchiveTable2 row is
        /// 2 and infomraceT3000 is set, and the update runs synchronously on the UI thread.
        /// </summary>
        private void HandleStepUserRequest(object sender, int stepType)
        {
            if (ArchiveTable2.Rows[0].Field<int>(ResourceStrings.jj(-103253873)) == 2 && infomraceT3000 != null)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    LoadProgress.Value = stepType;
                }));
            }
        }

        /// <summary>
        /// Reads Version.txt from the current directory. The first line goes to pendingKey, and the
        /// second line without its last three characters goes to pendingPath, so "abcdef" becomes
        /// "abc". If the file is missing, has fewer than two lines or the second line is shorter
        /// than three characters, the exception is only written to the console, and pendingKey may
        /// already have been changed.
        /// </summary>
        internal void LoadConfigFile()
        {
            string fileVersionToLoad;

            try
            {
                var Lines = File.ReadAllLines("Version.txt");

                pendingKey = Lines[0];
                fileVersionToLoad = Lines[1].Remove(Lines[1].Length - 3);
                pendingPath = fileVersionToLoad;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Error Version" + ex.Message);
            }
        }

        internal void UpdateToolTips()
        {
            // GetPlatformName already ends with " - ", so a 64-bit system with version "1.2" gives
            // the text "1.2 (64bit) -  - " followed by DataFolder. Both logos show the same text.
            SecondaryLogo.ToolTip = CreateErrorBanner(GetPlatformName() + " - " + DataFolder);
            Logo.ToolTip = CreateErrorBanner(GetPlatformName() + " - " + DataFolder);
        }

        internal void UpdateHelpButtonVisibility()
        {
            // Hidden first, so every device kind other than Standard or Amr ends with the button
            // collapsed. The help tooltips are set only in the visible case.
            AmrHelpButton.Visibility = Visibility.Collapsed;

            if (DateTimeSource2 == ViewModes.DeviceKind.Standard || DateTimeSource2 == ViewModes.DeviceKind.Amr)
            {
                AmrHelpButton.Visibility = Visibility.Visible;
                AmrHelpButton.ToolTip = CreateErrorBanner(CommonCore.Properties.Resources.sAMR_dlouhe);
                HelpButton.ToolTip = CreateErrorBanner(CommonCore.Properties.Resources.sNapovedaSM);
            }
        }

        internal string GetVariantName()
        {
            // Stored in a field as well as compared, so other members can read the current domain
            // name.
            AppDomainName = AppDomain.CurrentDomain.FriendlyName;

            // Index 0 matches either of two names. Indices 1 to 6 are checked afterwards, so
            // ApplicationNames needs at least seven entries. Without a match, the previous BaseTitle is
            // returned.
            if (AppDomainName == ViewModes.ApplicationNames[0] || AppDomainName == ResourceStrings.Get(-103276747))
                BaseTitle = ViewModes.VariantTitles[0];

            // Because the loop runs after the index 0 check and does not stop at a match, a name
            // listed at several indices takes the title of the highest one.
            for (int i = 1; i <= 6; i++)
            {
                if (AppDomainName == ViewModes.ApplicationNames[i])
                    BaseTitle = ViewModes.VariantTitles[i];
            }

            return BaseTitle;
        }

        internal void InitializeWelcomePage()
        {
            // Only version 1 gets the welcome text and a new SettingsWindow tab. The display mode
            // is switched to NewForm after the tab is added.
            if (Version == 1)
            {
                ShowLogMessage(CommonCore.Properties.Resources.sVitejteText);
                ModePanel = new SettingsWindow(this);
                AddPageTab(ViewModes.ButtonAction.Nastaveni, ModePanel);
                DisplayModeSetting = ViewModes.DisplayMode.NewForm;
            }
        }

        internal void UpdateProVersionBanner(ViewModes.AccessLevel level, bool show)
        {
            // Nothing changes when show is false. No branch makes the icons visible again, so a
            // Basic call keeps them collapsed until other code changes them.
            if (show)
            {
                switch (level)
                {
                    case ViewModes.AccessLevel.Basic:
                        ProVersionIcon.Visibility = Visibility.Collapsed;
                        HelpIcon.Visibility = Visibility.Collapsed;
                        break;
                    case ViewModes.AccessLevel.Standard:
                        break;
                    case ViewModes.AccessLevel.Pro:
                        AddHintText.Text = CommonCore.Properties.Resources.sProVerze;
                        break;
                }
            }
        }

        internal string GetPlatformName()
        {
            string informace = GetAppVersion();

            // This checks the operating system, not the process, so a 32-bit process on 64-bit
            // Windows still reports "(64bit)". For example, version "1.2" gives "1.2 (64bit) - ".
            if (Environment.Is64BitOperatingSystem)
                informace +=  " (64bit) - ";
            else
                informace += " (32bit) - ";

            return informace;
        }

        #endregion

        #region functions

        /// <summary>
        /// Mode 0 or 2 of the first ArchiveTable2 row uses row 0 of ConnectionTable. Mode 1 uses
        /// ArchiveTable at the row index stored in the same settings row, and the calibration flag
        /// switches to CalibrationTable with that index. Any other mode leaves table null, and the
        /// row lookup below then throws.
        /// </summary>
        internal IDeviceDriver CreateDeviceDriver(out ICommunicationChannel channel, ElgasIIDevice idDevice)
        {
            DataRow plr = ArchiveTable2.Rows[0];
            DataTable table = null;
            int index = 0;

            if (!useCalibrationTable)
            {
                if (plr.Field<int>(ResourceStrings.jj(-103253873)) == 0)
                {
                    table = ConnectionTable;
                    index = 0;
                }
                if (plr.Field<int>(ResourceStrings.jj(-103253873)) == 1)
                {
                    table = ArchiveTable;
                    index = plr.Field<int>(ResourceStrings.jj(-103253063));
                }
                if (plr.Field<int>(ResourceStrings.jj(-103253873)) == 2)
                {
                    table = ConnectionTable;
                    index = 0;
                }
            }
            else
            {
                table = CalibrationTable;
                index = plr.Field<int>(ResourceStrings.jj(-103253063));
            }

            // With no password and a password id of 0, defaults are restored before any settings
            // are read into the parameters.
            if (Session.Password == null && Session.PasswordId == 0)
                ResetSettingsDefaults();

            // Only an exact "Ethernet" string counts as Ethernet. For non-Ethernet Pakistan OEM
            // builds, ReportBytes is cleared and reinitialized here, before it is passed into
            // HlaviceHIE below, so this order matters.
            if (table.Rows[index].Field<string>(ResourceStrings.jj(-103253220)) != "Ethernet")
            {
                if (PARAM.Je_OEM_Pakistan(OemVersion))
                {
                    ReportBytes = null;
                    InitializeOnDispatcher();
                }
            }

            // Driver XML data goes to DataFolder, and the driver uses POSIX time naming there.
            ContentDT Destination = new ContentDT { destinationDT = DataFolder, typeNameDT = TYPE_NAME_DT.POSIX_TIME };

            DataRow data = table.Rows[index];
            // The driver reads these keys by name. Baudrate falls back to "9600" only when the
            // field is null, and int.Parse throws on non-numeric text. In the default unchecked
            // context the byte cast wraps, so an address of 300 becomes 44. ConfirmOnUiThread runs
            // now, while the dictionary is built.
            var parameters = new Dictionary<string, object> {
                {"InterfaceType", data.Field<string>(ResourceStrings.jj(-103253220)) == "Ethernet" ? CommunicationInterfaceType.Ethernet : CommunicationInterfaceType.SerialPort},
                {"COMPortName", data.Field<string>(ResourceStrings.jj(-103253014))},
                {"Baudrate", int.Parse(data.Field<string>(ResourceStrings.jj(-103253138)) ?? "9600")},
                {"DataBits", data.Field<int>(ResourceStrings.jj(-103253000))},
                {"StopBits", data.Field<string>(ResourceStrings.jj(-103253051))},
                {"PPKTimeout", (ushort)data.Field<int>(ResourceStrings.jj(-103253028))},
                {"Adresa", (byte)data.Field<int>(ResourceStrings.jj(-103253203))},
                {"Protokol", CommonCore.CommonParam.selectProtocolFromString(data.Field<string>(ResourceStrings.jj(-103253126)))},
                {"Offset", data.Field<int>(ResourceStrings.jj(-103253002))},
                {"Offset2", data.Field<int>(ResourceStrings.jj(-103253236))},
                {"SourcePasswordUserKey", (EnumKey)plr.Field<int>(ResourceStrings.jj(-103284035))},
                {"UniqueUserKey", GetActiveKeyBytes()},
                {"EncyptionUsed", plr.Field<bool>(ResourceStrings.jj(-103284221))},
                {"UserKeyVersionIndicator", OemVersion},
                {"KeyStorageLocation", ConfirmOnUiThread()},
                {"UserMasterPasswordOKKeyValue", (EnumSourcePasswordsKeys)plr.Field<int>(ResourceStrings.jj(-103284147))},
                {"UserMasterPasswordParamKeyValue", (EnumSourcePasswordsKeys)plr.Field<int>(ResourceStrings.jj(-103284129))},
                {"UserMasterPasswordOK", ReadFieldByIndex(ResourceStrings.jj(-103284147))},
                {"UserMasterPasswordParam", ReadFieldByIndex(ResourceStrings.jj(-103284129))},
                {"XMLDatasource", Destination},
                {"KalibrHlavice", new HlaviceHIE(ReportBytes)},
                {"RequestUser", new UserRequest(HandleCommunicationEvent)}
            };

            // "EncryptionPassword" exists only when this flag equals 1. Otherwise the key is
            // absent, not null.
            if (plr.Field<int>(ResourceStrings.jj(-103277129)) == 1)
            {
                parameters.Add("EncryptionPassword", ArchiveFolder + ResourceStrings.Get(-103277165));
            }

            // In the CLORA variant the parameter password and its key source are replaced by the
            // OK password values.
            if (HaspInfo.VariantaSW == HASP_Info.VARIANT_SW.CLORA)
            {
                parameters["UserMasterPasswordParam"] = parameters["UserMasterPasswordOK"];
                parameters["UserMasterPasswordParamKeyValue"] = parameters["UserMasterPasswordOKKeyValue"];
            }

            // Mode 2 replaces the enum InterfaceType with the string "SM_STAR", so this key holds
            // different types depending on mode. The file path comes from Preferences.Text.
            if (plr.Field<int>(ResourceStrings.jj(-103253873)) == 2)
            {
                parameters["InterfaceType"] = "SM_STAR";
                parameters["STAR_File_path"] = Preferences.Text;
            }

            // A clone of ElgasDevice takes priority over the idDevice argument. The argument is
            // used only when ElgasDevice is null, and a new device is built from the parameters
            // when both are null.
            if (ElgasDevice != null)
            {
                idDevice = ElgasDevice.Clone() as ElgasIIDevice;
            }

            if (idDevice == null)
                idDevice = new DriverBase().CreateElgasIIDevice(parameters);

            // The driver is kept in the DeviceDriver field as well as returned. The casts below
            // throw InvalidCastException if Create returns a driver that is not an ElgasIIDriver.
            DeviceDriver = new DriverBase().Create(idDevice, parameters);
            channel = ((ElgasIIDriver)DeviceDriver).GetChannel();
            // A tunnel is attached from the selected tree node only when the device has none yet.
            // The node's Tag must be a ZARIZENIDATA.
            if (SelectedNode != null && ((ElgasIIDriver)DeviceDriver).requestFactory.elgasIIDevice.Tunel == null)
            {
                ((ElgasIIDriver)DeviceDriver).AppendTunel((ZARIZENIDATA)SelectedNode.Tag);
            }

            return DeviceDriver;
        }

        /// <summary>
        /// File variant of CreateDeviceDriver. InterfaceType is always "SM_STAR" with the given
        /// path, and protocol, address, timeout and offsets always come from ConnectionTable row 0
        /// whatever the mode. There are no COM port or baud settings, and no device object is
        /// passed to Create.
        /// </summary>
        internal IDeviceDriver CreateFileDeviceDriver(out ICommunicationChannel channel, string path)
        {
            if (Session.Password == null && Session.PasswordId == 0)
                ResetSettingsDefaults();

            ContentDT Destination = new ContentDT { destinationDT = DataFolder, typeNameDT = TYPE_NAME_DT.POSIX_TIME };
            DataRow sProprety1 = ArchiveTable2.Rows[0];
            DataRow plr1 = ConnectionTable.Rows[0];

            var parameters = new Dictionary<string, object> {
                {"InterfaceType", "SM_STAR"},
                {"STAR_File_path", path},
                {"PPKTimeout", (ushort)plr1.Field<int>(ResourceStrings.jj(-103253028))},
                {"Adresa", (byte)plr1.Field<int>(ResourceStrings.jj(-103253203))},
                {"Protokol", CommonCore.CommonParam.selectProtocolFromString(ConnectionTable.Rows[0].Field<string>(ResourceStrings.jj(-103253126)))},
                {"Offset", plr1.Field<int>(ResourceStrings.jj(-103253002))},
                {"Offset2", plr1.Field<int>(ResourceStrings.jj(-103253236))},
                {"SourcePasswordUserKey", (EnumKey)sProprety1.Field<int>(ResourceStrings.jj(-103284035))},
                {"UniqueUserKey", GetActiveKeyBytes()},
                {"EncyptionUsed", sProprety1.Field<bool>(ResourceStrings.jj(-103284221))},
                {"UserKeyVersionIndicator", OemVersion},
                {"KeyStorageLocation", ConfirmOnUiThread()},
                {"UserMasterPasswordOKKeyValue", (EnumSourcePasswordsKeys)sProprety1.Field<int>(ResourceStrings.jj(-103284147))},
                {"UserMasterPasswordParamKeyValue", (EnumSourcePasswordsKeys)sProprety1.Field<int>(ResourceStrings.jj(-103284129))},
                {"UserMasterPasswordOK", ReadFieldByIndex(ResourceStrings.jj(-103284147))},
                {"UserMasterPasswordParam", ReadFieldByIndex(ResourceStrings.jj(-103284129))},
                {"XMLDatasource", Destination},
                {"KalibrHlavice", new HlaviceHIE(ReportBytes)},
                {"RequestUser", new UserRequest(HandleCommunicationEvent)}
            };

            // As in CreateDeviceDriver, the encryption password key is added only when the flag is
            // 1.
            if (sProprety1.Field<int>(ResourceStrings.jj(-103277129)) == 1)
            {
                parameters.Add("EncryptionPassword", ArchiveFolder + ResourceStrings.Get(-103277165));
            }

            DeviceDriver = new DriverBase().Create(parameters);
            // The channel's interface must be a FileCommunicationInterface, or the casts throw.
            // Each call subscribes HandleStepUserRequest on the new interface and adds
            // Preferences.Number to its Step.
            channel = ((ElgasIIDriver)DeviceDriver).GetChannel();
            ((FileCommunicationInterface)channel.CommunicationInterface).OnStepUserRequest += HandleStepUserRequest;
            ((FileCommunicationInterface)channel.CommunicationInterface).Step += Preferences.Number;

            return DeviceDriver;
        }

        #endregion
    }
}
