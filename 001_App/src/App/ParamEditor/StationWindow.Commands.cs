/*
 * Runs one device command over an open connection and keeps the window informed while it runs,
 * sending every UI update through the application dispatcher. RunCommand waits for the channel,
 * reads the device serial, and decides through several checks whether it may process the device.
 * It then dispatches on the command and collects any error in a CommandResult. Its finally block
 * always disconnects, logs and refreshes, and it may also synchronise the clock and save the
 * reading. The helpers below handle legacy module detection, DT type naming, log output and
 * archive merging, alongside a few small grid and keyboard handlers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommonCore;
using static AHoHASP.HASP;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Drivers.ElgasII.ReadData;
using static Telves.Comms.Core.Enums;

namespace App.ParamEditor
{
    public sealed partial class StationWindow : Window
    {
        /// <summary>
        /// Returns whatever the last driver operation stored in state.ReadData. Exceptions are not
        /// passed on: the catch copies the message into response.Error. If nothing ran before a
        /// failure, the caller gets the default structReadData set below.
        /// </summary>
        internal structReadData RunCommand(COMMAND command, SUB_COMMAND subCommand, object[] parameters, DeviceConnection connection)
        {
            // Counts the one-second waits for the channel.
            int i = 0;
            // ScreenState carries ReadData into the dispatcher callbacks ShowSettingsWindow,
            // MarkReady and SetLoadingOff, so every later step writes through it.
            ScreenState state = new ScreenState();
            state.Owner = this;
            // Both cultures come from MainApplication on this thread, so resource strings and
            // formatting here match the UI.
            System.Threading.Thread.CurrentThread.CurrentCulture = MainApplication.GetUiCulture();
            System.Threading.Thread.CurrentThread.CurrentUICulture = MainApplication.GetUiCulture();
            // lokalni globalni promenne
            var ed = connection.Driver;
            ICommunicationChannel cc = connection.Channel;
            // Gives the finally block and the return a defined value even when no operation ever
            // runs.
            state.ReadData = default(structReadData);
            // The finally block fills in StationId and reads Error from this result, and
            // SaveReading stores it.
            CommandResult response = new CommandResult();
            string nazevSouboru = string.Empty;
            string VyrobniCislo = string.Empty;
            // Only the busy branch sets this value. On every other path it stays 0, and that 0 is
            // what the list check below compares.
            uint VyrobniCisloDownload = 0;
            // Gates both the command switch and the final SaveReading. It stays true unless one of
            // the checks below clears it.
            bool jehodnota = true;
            try
            {
                // B1. Cekani na prvni spojeni >>>>>>>>>
                // ----------------------------------------
                do
                {
                    // The loop body runs at least once, so there is always a one-second pause. It
                    // gives up after 25 tries, about 25 seconds, and carries on even if the
                    // channel is still down; later driver calls then fail into the catch.
                    System.Threading.Thread.Sleep(1000);
                    i++;
                } while (cc.Connected == false && i < 25);
                //
                // B2. Pripojeno
                if (IsBusy())
                {
                    #region OTEVRENE KURY
                    // When busy, the serial comes from the cry-out block. The driver is then
                    // switched to the protocol and two addresses that this block reports.
                    var g = ed.ReadDeviceCryOut();
                    VyrobniCisloDownload = g.VyrobniCisloPristroje;
                    VyrobniCislo = VyrobniCisloDownload.ToString();
                    Log(CommonCore.Properties.Resources.sVC_kratke + StringLookup.Get(-787202851) + CommonCore.Properties.Resources.sVC_cryout, VyrobniCislo); // Logovací okno
                    Log(CommonCore.Properties.Resources.sStartuji + StringLookup.Get(-787202185) + g.Protokol.ToString() + StringLookup.Get(-787202882) + g.Adresa1.ToString() + StringLookup.Get(-787203904) + g.Adresa2.ToString() + StringLookup.Get(-787203483), VyrobniCislo); // Logovací okno
                    ((ElgasIIDriver)ed).SwitchProtocol(g.Protokol, 0, g.Adresa1, g.Adresa2);
                    #endregion
                }
                else
                {
                    // Every other command except 27 reads the 6C timestamp to learn the serial.
                    // The cast assumes dataObject is an ElgasIIReadTimestamp6CResponse.
                    if (command != COMMAND.COMMAND_27_Download_Active_Server_File)
                    {
                        state.ReadData = ed.ExecuteOperation(COMMAND.Command_09_Read_Timestamp, SUB_COMMAND.Command_09_Read_Timestamp_6C_Timestamp, null);
                        VyrobniCislo = ((ElgasIIReadTimestamp6CResponse)state.ReadData.dataObject).InformaceZabezpeceniPristroj.VyrobniCisloPristroje.ToString();
                        Log(CommonCore.Properties.Resources.sVC_kratke + StringLookup.Get(-787202851) + CommonCore.Properties.Resources.sVC_Time, VyrobniCislo); // Logovací okno
                    }
                }
                // For command 44, processing continues only if VyrobniCisloDownload is found in
                // one of the four number sets.
                if (command == COMMAND.Command_44_Download_Server_Files_ALL)
                {
                    jehodnota = ignoredNumbersA.Contains(VyrobniCisloDownload) || ignoredNumbersB.Contains(VyrobniCisloDownload) || ignoredNumbersC.Contains(VyrobniCisloDownload) || flagWords.Contains(VyrobniCisloDownload);
                }
                if (IsBusy() == false) jehodnota = true;
                if (HaspInfo.jeTovarniKlic != true) jehodnota = CanProcessFile(VyrobniCislo);
                // Even when allowed, a serial equal to this looked-up string skips the switch
                // entirely, and response.Command stays unset.
                if (jehodnota && VyrobniCislo != StringLookup.Get(-787194218))
                {
                    RefreshView();
                    Log(CommonCore.Properties.Resources.sZpracovavam + StringLookup.Get(-787202185) + command.ToString(), VyrobniCislo); // Logovací okno
                    // --------------------
                    switch (command)
                    {
                        // Command 06 clears isBusy and starts the operation. It then shows the
                        // settings window and polls actual data until isBusy becomes true again.
                        case COMMAND.Command_06_Download_Archives_below_elga2:
                            isBusy = false;
                            state.ReadData = ed.ExecuteOperation(command, subCommand, parameters);
                            Application.Current.Dispatcher.Invoke(new Action(state.ShowSettingsWindow));
                            while (isBusy != true)
                            {
                                GridRefresher refresher = new GridRefresher();
                                refresher.Owner = state;
                                // GetMode() gives the poll interval in seconds; a mode of 5 sleeps
                                // 5000 ms between reads.
                                System.Threading.Thread.Sleep(GetMode() * 1000);
                                refresher.Owner.ReadData = ed.ExecuteOperation(COMMAND.Command_01_Individual_Reads_Version_Param_Profile_Archives, SUB_COMMAND.Command_01_Individual_Reads_Param_ActualData, parameters);
                                // The stored paramTree is attached to the fresh reading before the
                                // actual-data structure and its table are built from it.
                                refresher.Owner.ReadData.souborDT.treeStructure = paramTree;
                                refresher.Structure = PARAM.CreateActualStructureFromContentDT(refresher.Owner.ReadData.souborDT, false);
                                refresher.Timestamp = refresher.Structure.ActualInformation.Cas.GetDateTime();
                                refresher.Table = refresher.Structure.TotDataTable();
                                // The previous parameterTable is compared with the new table
                                // before being replaced. The new table then becomes the baseline
                                // for the next poll.
                                MarkChangedRows(parameterTable, refresher.Table);
                                parameterTable = refresher.Table;
                                Application.Current.Dispatcher.Invoke(new Action(refresher.ApplyData));
                            }
                            break;
                        // No new read happens here. The case reports the outcome of the timestamp
                        // read made before the switch.
                        case COMMAND.Command_09_Read_Timestamp:
                            if (state.ReadData.error == null) Controller.ShowMessage(CommonCore.Properties.Resources.sTestPripojeniOK + Controller.GetDeviceDescription(state.ReadData.dataObject));
                            else Controller.ShowError(state.ReadData.error.Message);
                            break;
                        // Command 07 reads the timestamp again. Its jeLoader flag decides where
                        // the serial comes from and whether a reading is saved before the download
                        // info is loaded.
                        case COMMAND.Command_07_Download_Server_Files_Filter:
                            object[] parameter = new object[1];
                            //
                            string jmenoSerioveho = string.Empty;
                            // cteni dat z uspesne navazaneho spojeni
                            state.ReadData = ed.ExecuteOperation(COMMAND.Command_09_Read_Timestamp, SUB_COMMAND.Command_09_Read_Timestamp_6C_Timestamp, null);
                            // Loader path: the serial comes from the security information, and
                            // only the stored download info for that serial is loaded.
                            if (((ElgasIIReadTimestamp6CResponse)state.ReadData.dataObject).jeLoader == true)
                            {
                                #region Loader
                                jmenoSerioveho = ((ElgasIIReadTimestamp6CResponse)state.ReadData.dataObject).InformaceZabezpeceniPristroj.VyrobniCisloPristroje.ToString();
                                nazevSouboru = BuildFilePath(jmenoSerioveho);
                                parameter[0] = Settings.LoadDownload(jmenoSerioveho, StringLookup.Get(-787217738) + nazevSouboru);
                                #endregion
                            }
                            else
                            {
                                #region DT5
                                // DT5 path: constant parameters supply the serial text. The
                                // reading is saved to file before Settings.LoadDownload reads the
                                // download info back for the same path.
                                state.ReadData = ed.ExecuteOperation(COMMAND.Command_02_Individual_Reads_Version_And_Param_Part_1, SUB_COMMAND.Command_02_Individual_Reads_Version_And_Param_Part_1_ConstParam, null);
                                jmenoSerioveho = state.ReadData.constParam.VyrobniCisloPristrojeText;
                                // --------------- data 
                                nazevSouboru = BuildFilePath(jmenoSerioveho);
                                SaveReading(StringLookup.Get(-787217738) + nazevSouboru, state.ReadData, response);
                                parameter[0] = Settings.LoadDownload(jmenoSerioveho, StringLookup.Get(-787217738) + nazevSouboru);
                                #endregion
                            }
                            // Set early for this case; the finally block may overwrite it from the
                            // device's security information.
                            response.StationId = jmenoSerioveho;
                            if (state.ReadData.error == null)
                            {
                                // A nonzero AdresaDownloadu runs the DLLoaderMem operation with
                                // the loaded info first. If that leaves IsDownloadComplete true,
                                // the case ends without asking for a file.
                                if (((INFORMACEDOWNLOADU)parameter[0]).AdresaDownloadu != 0)
                                {
                                    state.ReadData = ed.ExecuteOperation(COMMAND.Command_07_Download_Server_Files_Filter, SUB_COMMAND.Command_07_Download_Server_Files_Filter_DLLoaderMem, parameter);
                                    if (((INFORMACEDOWNLOADU)parameter[0]).IsDownloadComplete == true)
                                    {
                                        break;
                                    }
                                }
                                // The && binds tighter than ||. The file step therefore runs when
                                // the download is complete, or when the error is a NackException
                                // with code DT_FRAME_NOT_PROVIDED_BY_DEVICE.
                                if (((INFORMACEDOWNLOADU)parameter[0]).IsDownloadComplete == true || state.ReadData.error is NackException && ((NackException)state.ReadData.error).Code == TYPEERRORCOMMUNICATION.DT_FRAME_NOT_PROVIDED_BY_DEVICE)
                                {
                                    StateCapture capture = new StateCapture();
                                    capture.Station = state;
                                    capture.Values = new object[1];
                                    // With jeJochecKlic set and constant parameters present, the
                                    // file value is picked from the device Typ. Any Typ not listed
                                    // leaves Values[0] null.
                                    if (HaspInfo.jeJochecKlic && capture.Station.ReadData.constParam != null)
                                    {
                                        switch (((PARAM.OBJEKTDATA)capture.Station.ReadData.constParam).Typ)
                                        {
                                            case TYP.Z030_ELGA_PM130_bez_Radia:
                                            case TYP.Z033_ELGA_PM150_s_Radiem_pro_ALUMET:
                                                capture.Values[0] = StringLookup.Get(-787184348);
                                                break;
                                            case TYP.Z036_ELGA_PM150_s_Radiem:
                                                capture.Values[0] = StringLookup.Get(-787184199);
                                                break;
                                            case TYP.Z039_ELGA_PM150_s_Radiem:
                                                capture.Values[0] = StringLookup.Get(-787184601);
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        // Otherwise FillFirstValue supplies Values[0] on the UI
                                        // thread.
                                        Application.Current.Dispatcher.Invoke(new Action(capture.FillFirstValue));
                                    }
                                    // Runs after either branch, so it sees the value chosen by Typ
                                    // as well as one filled in on screen.
                                    Application.Current.Dispatcher.Invoke(new Action(capture.FillValueIfNotEmpty));
                                    // The original command and subcommand are sent with the file
                                    // value only if that path exists on disk.
                                    if (File.Exists(capture.Values[0].ToString()))
                                        capture.Station.ReadData = ed.ExecuteOperation(command, subCommand, capture.Values);
                                    else
                                    {
                                        // An empty path and a missing file show different
                                        // messages; neither sends anything to the device.
                                        if (capture.Values[0].ToString() == string.Empty)
                                        {
                                            Controller.ShowMessage(StringLookup.Get(-787184474));
                                        }
                                        else
                                            Controller.ShowMessage(StringLookup.Get(-787184833));
                                    }
                                }
                            }
                            break;
                        // Command 73 shows a wait cursor for the whole archive read. On an
                        // exception, the catch restores it through CursorReset instead.
                        case COMMAND.COMMAND_73_Read_Archives:
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                            });
                            state.ReadData = ed.ExecuteOperation(COMMAND.Command_02_Individual_Reads_Version_And_Param_Part_1, SUB_COMMAND.Command_02_Individual_Reads_Version_And_Param_Part_1_ConstParam, null);
                            // The numeric serial labels progress rows in UpdateArchive, while the
                            // text form builds the file path.
                            uint VyrobniCisloC = state.ReadData.constParam.VyrobniCisloPristroje;
                            nazevSouboru = BuildFilePath(state.ReadData.constParam.VyrobniCisloPristrojeText);
                            SaveReading(StringLookup.Get(-787217738) + nazevSouboru, state.ReadData, response);
                            // ------------------------------------------------
                            ((ElgasIIDriver)ed).requestFactory.elgasIIDevice.souborDT.nameDT = null;
                            // Login and Logout bracket the archive reads without a finally, so an
                            // exception between them skips Logout.
                            ed.Login(COMMAND.COMMAND_73_Read_Archives);
                            // The all-archives test uses GetSubCommand(), while the single read
                            // below uses the subCommand argument.
                            if (GetSubCommand() == SUB_COMMAND.COMMAND_73_All_Archives)
                            {
                                List<AppConstants.ArchiveCommandItem> iv = Controller.BuildArchiveCommands();
                                for (int j = 0; j < iv.Count; j++)
                                {
                                    // Each archive gets a time range built from its label and the
                                    // file name, and is merged at once. state.ReadData ends
                                    // holding the last archive read.
                                    state.ReadData = ed.VanillaExecute(COMMAND.COMMAND_73_Read_Archives, iv[j].subCommand, Controller.CreateTimeRange(Controller.SubCommandLabel(iv[j].subCommand), nazevSouboru));
                                    UpdateArchive(VyrobniCisloC, nazevSouboru, iv[j].subCommand, state.ReadData);
                                }
                            }
                            else
                            {
                                state.ReadData = ed.VanillaExecute(command, subCommand, Controller.CreateTimeRange(Controller.SubCommandLabel(subCommand), nazevSouboru));
                                UpdateArchive(VyrobniCisloC, nazevSouboru, subCommand, state.ReadData);
                            }
                            ed.Logout(COMMAND.COMMAND_73_Read_Archives);
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                Mouse.OverrideCursor = null;
                            });
                            break;
                        // Command 44 does nothing unless EnsureFileExists returns true.
                        case COMMAND.Command_44_Download_Server_Files_ALL:
                            if (EnsureFileExists())
                            {
                                bool soubpra_KonkretniObjekt = false;
                                TYP o_dd = TYP.Z049_ELGA_PM175;
                                // Any file in the data directory whose name contains the serial as
                                // a whole number means the certificate update is skipped. Each
                                // such file logs one line.
                                foreach (string f in Directory.GetFiles(Settings.DataDirectory, StringLookup.Get(-787191303)))
                                {
                                    // The serial must stand as a whole number in the name, so
                                    // serial 12 does not match a file named for 1234.
                                    if (Regex.IsMatch(System.IO.Path.GetFileName(f), "(?<!\\d)" + Regex.Escape(VyrobniCislo) + "(?!\\d)"))
                                    {
                                        soubpra_KonkretniObjekt = true;
                                        Log(StringLookup.Get(-787184870), VyrobniCislo);
                                    }
                                }
                                if (soubpra_KonkretniObjekt == false)
                                {
                                    // The M4MS30ARE type name, with nameDT cleared, is set before
                                    // the constant parameter read.
                                    SetTypeName(connection, false);
                                    Log(StringLookup.Get(-787184705), VyrobniCislo);
                                    #region Avtualizace Certifikat
                                    state.ReadData = ed.ExecuteOperation(COMMAND.Command_02_Individual_Reads_Version_And_Param_Part_1, SUB_COMMAND.Command_02_Individual_Reads_Version_And_Param_Part_1_ConstParam, null);
                                    // Creates the subfolder that the later SaveToFile call names,
                                    // if it is missing.
                                    if (!Directory.Exists(Settings.DataDirectory + StringLookup.Get(-787184756))) Directory.CreateDirectory(Settings.DataDirectory + StringLookup.Get(-787184756));
                                    // Looks up the first Z049 object in the tree. The result may
                                    // be null, and it is passed on to the driver as it is.
                                    PARAM.OBJEKTDATA module = FindFirstObject(state.ReadData.souborDT.treeStructure, o_dd);
                                    bool status = false;
                                    bool legacy = false;
                                    try
                                    {
                                        Log(StringLookup.Get(-787185027), VyrobniCislo);
                                        object[] readParameters = new object[2];
                                        readParameters[0] = module;
                                        readParameters[1] = false;
                                        // A failure of the software version read is only logged,
                                        // so parsing and the legacy check still run.
                                        try
                                        {
                                            ed.ExecuteOperation(COMMAND.Command_04_Individual_Reads_Version_And_Param_Part_2, SUB_COMMAND.Command_04_Individual_Reads_Version_And_Param_Part_2_SoftwareVersion, readParameters);
                                        }
                                        catch (Exception c)
                                        {
                                            Log(c.Message, VyrobniCislo);
                                        }
                                        state.ReadData.souborDT.Parse(DT_Type.DT_5);
                                        // Legacy module: status stays false, the DT is saved under
                                        // the legacy file name, and a line is written for the
                                        // serial. The certificate is then not sent.
                                        if (IsLegacyModule(state.ReadData, o_dd))
                                        {
                                            legacy = true;
                                            status = false;
                                            state.ReadData.souborDT.SaveToFile(state.ReadData.constParam?.VyrobniCisloPristrojeText + StringLookup.Get(-787185134), StringLookup.Get(-787178951));
                                            ShowMessage(StringLookup.Get(-787185146), state.ReadData.constParam?.VyrobniCisloPristrojeText);
                                        }
                                        else status = true;
                                        // Switches to the M5 type name before saving the parsed DT
                                        // into the subfolder.
                                        SetTypeName(connection, true);
                                        state.ReadData.souborDT.SaveToFile(StringLookup.Get(-787184756) + state.ReadData.constParam?.VyrobniCisloPristrojeText + StringLookup.Get(-787184901), StringLookup.Get(-787178951));
                                    }
                                    catch (Exception c)
                                    {
                                        Log(c.Message, VyrobniCislo);
                                        status = !legacy;
                                    }
                                    // Certificate path: switch back to M4MS30ARE and send the full
                                    // path of configFilePath together with the module.
                                    if (status)
                                    {
                                        SetTypeName(connection, false);
                                        Log(StringLookup.Get(-787184923), VyrobniCislo);
                                        string o_dir = System.IO.Path.GetFullPath(configFilePath);
                                        object[] o_dw = new object[2];
                                        o_dw[0] = o_dir;
                                        o_dw[1] = module;
                                        state.ReadData = ed.ExecuteOperation(COMMAND.Command_07_Download_Server_Files_Filter, SUB_COMMAND.Command_07_Download_Server_Files_Filter_Server5Cert, o_dw);
                                        // Only the upload's own error is logged; the version
                                        // re-read below runs either way.
                                        if (state.ReadData.error != null)
                                        {
                                            Log(state.ReadData.error.Message, VyrobniCislo);
                                        } else
                                            Log(StringLookup.Get(-787184955), VyrobniCislo);
                                        // Reads the software version again after the upload. If
                                        // the module still counts as legacy, the DT is saved under
                                        // a second file name and a line is written.
                                        object[] KeCteni = new object[2];
                                        KeCteni[0] = module;
                                        KeCteni[1] = false;
                                        Log(StringLookup.Get(-787184980), VyrobniCislo);
                                        ed.ExecuteOperation(COMMAND.Command_04_Individual_Reads_Version_And_Param_Part_2, SUB_COMMAND.Command_04_Individual_Reads_Version_And_Param_Part_2_SoftwareVersion, KeCteni);
                                        state.ReadData.souborDT.Parse(DT_Type.DT_5);
                                        if (IsLegacyModule(state.ReadData, o_dd))
                                        {
                                            SetTypeName(connection, true);
                                            state.ReadData.souborDT.SaveToFile(state.ReadData.constParam?.VyrobniCisloPristrojeText + StringLookup.Get(-787185337), StringLookup.Get(-787178951));
                                            ShowMessage(StringLookup.Get(-787185369), state.ReadData.constParam?.VyrobniCisloPristrojeText);
                                        }
                                    }
                                    else
                                    {
                                        Log(StringLookup.Get(-787185408), VyrobniCislo);
                                    }
                                    #endregion
                                }
                            }
                            break;
                        // Any other command runs with the given arguments. Command 50 first sets
                        // the M5 type name; all others keep the current one.
                        default:
                            if (command == COMMAND.Command_50_Download_Server_Files_M5) ((ElgasIIDriver)ed).requestFactory.elgasIIDevice.souborDT.typeNameDT = TYPE_NAME_DT.M5;
                            state.ReadData = ed.ExecuteOperation(command, subCommand, parameters);
                            // The null-conditional passes null to BuildFilePath when no constant
                            // parameters came back.
                            nazevSouboru = BuildFilePath(state.ReadData.constParam?.VyrobniCisloPristrojeText);
                            break;
                    }
                    //--------------------
                    if (state.ReadData.error != null)
                    {
                        response.Error = state.ReadData.error.Message;
                    }
                    response.Command = command.ToString();
                }
            }
            catch (Exception eException)
            {
                // Restores the cursor on the UI thread, because command 73 may have left the wait
                // cursor set.
                Application.Current.Dispatcher.Invoke(new Action(CursorReset.Instance.ResetCursor));
                response.Error = eException.Message;
                Console.WriteLine(eException.Message);
            }
            finally
            {
                // In busy mode the time sync (flags = 1) is sent even after a failure. Its own
                // exception is only logged, so the rest of the finally still runs.
                if (IsBusy())
                {
                    SYNCHRONIZACECASU datum1 = new SYNCHRONIZACECASU();
                    datum1.flags = 1;
                    try
                    {
                        ed.VanillaExecute(COMMAND.COMMAND_31_Synchronization_Date_Time, SUB_COMMAND.COMMAND_31_Synchronization_Date_Time_Command_31_Time, datum1);
                    }
                    catch (Exception syncEx)
                    {
                        Log(syncEx.Message, VyrobniCislo); // Logovací okno
                    }
                }
                //
                if (((ElgasIIDriver)ed).requestFactory.elgasIIDevice.InformaceZabezpeceniPristroj != null)
                {
                    response.StationId = ((ElgasIIDriver)ed).requestFactory.elgasIIDevice.InformaceZabezpeceniPristroj.VyrobniCisloPristroje.ToString();
                    if (response.StationId == string.Empty || (response.StationId == StringLookup.Get(-787194218) && ((ElgasIIDriver)ed).requestFactory.elgasIIDevice.ConstParam != null)) response.StationId = ((ElgasIIDriver)ed).requestFactory.elgasIIDevice.ConstParam.VyrobniCisloPristrojeText;
                    // The file name is rebuilt from the final StationId, so the save below uses
                    // the serial chosen in the step above.
                    nazevSouboru = BuildFilePath(response.StationId);
                }
                // Logs the error only when it differs from the empty string.
                if (response.Error != string.Empty) Log(response.Error, response.StationId); // Logovací okno
                //
                Controller.DisconnectChannel(cc);
                Log(CommonCore.Properties.Resources.sKomunikaceDokoncena, response.StationId);
                Application.Current.Dispatcher.Invoke(new Action(state.MarkReady));
                // Devices rejected by the gate are not saved, but everything else is saved,
                // including failed runs.
                if (jehodnota)
                {
                    SaveReading(StringLookup.Get(-787217738) + nazevSouboru, state.ReadData, response);
                }
                Application.Current.Dispatcher.Invoke(new Action(state.SetLoadingOff));
                // ReloadData runs last, after the saved reading is on disk.
                ReloadData();
            }
            return state.ReadData;
        }

        /// <summary>
        /// True only if the first object of type o exists, its ModulInfo is a PARAM_EXT1, and
        /// iVerzeSW equals 1.11. The object is cast to ZARIZENIDATA to reach ModulInfo.
        /// </summary>
        internal bool IsLegacyModule(structReadData s, TYP o)
        {
            PARAM.OBJEKTDATA aa = FindFirstObject(s.souborDT.treeStructure, o);
            return (aa != null && ((PARAM.ZARIZENIDATA)aa).ModulInfo != null && ((PARAM.ZARIZENIDATA)aa).ModulInfo is PARAM.PARAM_EXT1 && ((PARAM.PARAM_EXT1)((PARAM.ZARIZENIDATA)aa).ModulInfo).iVerzeSW == 1.11);
        }

        /// <summary>
        /// M5 leaves nameDT untouched. The other mode sets M4MS30ARE and clears nameDT, so the two
        /// modes are not mirror images.
        /// </summary>
        internal void SetTypeName(DeviceConnection connection, bool useM5)
        {
            if (useM5) ((ElgasIIDriver)connection.Driver).requestFactory.elgasIIDevice.souborDT.typeNameDT = TYPE_NAME_DT.M5;
            else
            {
                ((ElgasIIDriver)connection.Driver).requestFactory.elgasIIDevice.souborDT.typeNameDT = TYPE_NAME_DT.M4MS30ARE;
                ((ElgasIIDriver)connection.Driver).requestFactory.elgasIIDevice.souborDT.nameDT = null;
            }
        }

        /// <summary>
        /// Dispatcher.Invoke is synchronous, so the caller waits until WriteLog has run and log
        /// lines keep their order.
        /// </summary>
        internal void Log(string text, string jmeno)
        {
            LogWriter writer = new LogWriter();
            writer.Owner = this;
            writer.Prefix = jmeno;
            writer.Message = text;
            Application.Current.Dispatcher.Invoke(new Action(writer.WriteLog));
        }

        /// <summary>
        /// Hands text and key to a FileLogger and runs WriteLogLine on the UI thread. Callers above
        /// pass the serial text, possibly null, as the key.
        /// </summary>
        internal void ShowMessage(string text, string key)
        {
            FileLogger logger = new FileLogger();
            logger.Owner = this;
            logger.Key = key;
            logger.Message = text;
            Application.Current.Dispatcher.Invoke(new Action(logger.WriteLogLine));
        }

        internal void UpdateArchive(uint serialNumber, string fileName, SUB_COMMAND subCommand, structReadData data)
        {
            PARAM.ArchiveStructure archive;
            DataTable setupTable;
            // Any non-null error, NACK or not, takes the interrupted branch and adds a row with
            // value 0.
            if (data.error != null && data.error is NackException && ((NackException)data.error).Code == TYPEERRORCOMMUNICATION.BREAK_OPERATION || data.error != null)
            {
                AddRow(serialNumber, CommonCore.Properties.Resources.sPreruseno + StringLookup.Get(-787185181), 0);
            }
            else
            {
                // A progress row with value 80 is added before the archive structure is built.
                AddRow(serialNumber, CommonCore.Properties.Resources.sAktualizaceDB + StringLookup.Get(-787185176), 80);
                archive = null;
                // For this OemVersion the overload taking a DateTime.MinValue to DateTime.MaxValue
                // range is used; other versions use the shorter overload.
                if (Controller.OemVersion == OEM_Version.Elgas)
                {
                    archive = PARAM.CreateArchiveStructureFromDT(data.souborDT, CommonParam.preved_SUB_COMMAND_Na_ARCHIVTYPE(subCommand), DateTime.MinValue, DateTime.MaxValue, false, true, false);
                }
                else
                {
                    archive = PARAM.CreateArchiveStructureFromDT(data.souborDT, CommonParam.preved_SUB_COMMAND_Na_ARCHIVTYPE(subCommand), false);
                }
                // An empty archive skips the merge and the completion row, so the 80 row stays the
                // last one for that archive.
                if (archive.Rows.Count > 0)
                {
                    DataTable archiveTable = PARAM.SetDataTableFromArchiveStructure(archive);
                    setupTable = new DataTable();
                    // Only the setup archive supplies an extra table; every other archive merges
                    // with an empty DataTable.
                    if (subCommand == SUB_COMMAND.COMMAND_73_Setup_Archive)
                    {
                        setupTable = PARAM.SetDataTableFromArchiveStructure_SetupArchive_part(archive);
                    }
                    // The looked-up prefix is added to the file name for both path arguments,
                    // while the bare name goes last next to the export folder.
                    Settings.MergeTables(Controller.SubCommandLabel(subCommand), archiveTable, setupTable, StringLookup.Get(-787217738) + fileName, StringLookup.Get(-787217738) + fileName, Controller.ExportFolder, fileName);
                    AddRow(serialNumber, CommonCore.Properties.Resources.sDokonceno, 0);
                }
            }
        }

        public void HandleExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void CloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
        }

        private void ExportGridToXml()
        {
            // Takes the table behind the grid's DataView, so it includes rows filtered out of the
            // view.
            gridTable = ((DataView)dataGrid.ItemsSource).Table;
            gridTable.TableName = StringLookup.Get(-787214686);
            // WriteSchema embeds the schema in the XML, so column types survive a later ReadXml.
            gridTable.WriteXml(Controller.DataFolder + StringLookup.Get(-787186030), XmlWriteMode.WriteSchema);
        }

        private void OnComboKeyDown(object sender, KeyEventArgs e)
        {
            // Any key except Escape opens the drop-down, so Escape can close it.
            if (e.Key != Key.Escape)
            {
                ((ComboBox)sender).IsDropDownOpen = true;
            }
        }

        private void BreakAllOperations(object sender, RoutedEventArgs e)
        {
            // Asks every device that has a driver to break its current operation, without waiting
            // for any of them to stop.
            for (int i = 0; i < deviceList.Count; i++)
            {
                if (deviceList[i].Driver != null)
                {
                    deviceList[i].Driver.Break_Operation(null);
                }
            }
        }

        internal void SetBusy(bool busy)
        {
            // Applies the busy flag to the window through CheckBoxUpdater on the UI thread,
            // blocking until it has run.
            CheckBoxUpdater updater = new CheckBoxUpdater();
            updater.Owner = this;
            updater.Flag = busy;
            Application.Current.Dispatcher.Invoke(new Action(updater.ApplyFlag));
        }
    }
}
