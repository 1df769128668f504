/*
 * Runs device commands and keeps the window's status, prompts and progress in step with them,
 * marshalling every UI change onto the WPF dispatcher so worker threads can call in.
 * ExecuteCommand picks a driver from the first row of SettingsTable, runs one operation, attaches
 * the device object to the result and always disconnects the channel. Failures are stored in
 * result.error and passed to HandleCommError and HandleReadError rather than rethrown. LoadLicense
 * decrypts a key file and creates that file first when it is missing. The remaining handlers show
 * or collapse section panels and gate commands on HaspInfo flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Core.Communication;
using System.Data.SqlClient;
using System.Data;
using System.Data.SQLite;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Drivers;
using System.Windows.Threading;
using Telves.Comms.Core.DataFabric;
using System.Threading.Tasks;
using static Telves.Comms.Core.Drivers.ElgasII;
using System.Reflection;
using System.Diagnostics;
using System.ComponentModel;
using CommonCore;
using System.IO;
using System.Security.Cryptography;

namespace App
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public sealed partial class MainWindow : Window
    {
        #region Implementation

        #region PRIVATE METHODS
        /// <summary>
        /// Uses a synchronous Invoke, so a worker thread calling this waits until StatusLabel
        /// shows the message.
        /// </summary>
        internal void OnEvents(string msg)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                this.StatusLabel.Content = msg;
            });
        }

        /// <summary>
        /// One Yes/No question; Yes gives EventReturn.Yes, anything else EventReturn.No.
        /// </summary>
        internal EventReturn Confirm(string msg)
        {
            System.Windows.MessageBoxResult responseMessage = System.Windows.MessageBoxResult.None;
            Application.Current.Dispatcher.Invoke(() =>
            {
                responseMessage = System.Windows.MessageBox.Show(msg, CommonCore.Properties.Resources.sPokracovat, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            });
            return responseMessage == System.Windows.MessageBoxResult.Yes ? EventReturn.Yes : EventReturn.No;
        }

        /// <summary>
        /// Shows two message boxes: the first answer picks Yes or No, and a Yes on the second makes
        /// it apply to all. For example, Yes then Yes gives YesToAll, and No then Yes gives
        /// NoToAll.
        /// </summary>
        internal EventReturn AskUser(string msg)
        {
            EventReturn result = EventReturn.No;

            // Both locals are assigned inside the lambda; Invoke blocks until it finishes, so the
            // switch below reads the user's answers.
            System.Windows.MessageBoxResult responseMessage = System.Windows.MessageBoxResult.None;
            bool accepted = false;
            Application.Current.Dispatcher.Invoke(() =>
            {
                responseMessage = System.Windows.MessageBox.Show(msg, CommonCore.Properties.Resources.sPokracovat, MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No);

                accepted = System.Windows.MessageBox.Show(CommonCore.Properties.Resources.sPokracovat, CommonCore.Properties.Resources.sPokracovat, MessageBoxButton.YesNo, MessageBoxImage.Error) == MessageBoxResult.Yes;
            });

            switch (responseMessage)
            {
                case System.Windows.MessageBoxResult.Yes:
                    result = accepted ? EventReturn.YesToAll : EventReturn.Yes;
                    break;
                case System.Windows.MessageBoxResult.No:
                    result = accepted ? EventReturn.NoToAll : EventReturn.No;
                    break;
                // Any result other than Yes or No is treated as No.
                default:
                    result = EventReturn.No;
                    break;
            }
            return result;
        }

        private void UpdateProgress()
        {
            // Touches controls, so it must run on the UI thread, and it assumes DataObject holds a
            // ProgressInfo. For example, ActualStep 3 and TotalSteps 10 put the bar at 3 of 10.
            Progress.Value = ((ProgressInfo)this.progressEvent.DataObject).ActualStep;
            Progress.Maximum = ((ProgressInfo)this.progressEvent.DataObject).TotalSteps;
            StatusLabel.Content = $"{((ProgressInfo)this.progressEvent.DataObject).Action}" + CommonCore.Properties.Resources.sIR_Hlavice + $"{((ProgressInfo)this.progressEvent.DataObject).Detail}";
        }

        private void OnEventsChangeProgress()
        {
            // A fixed half-full bar, because this state has no real step count.
            this.Progress.Value = 50;
            this.Progress.Maximum = 100;
            this.StatusLabel.Content = CommonCore.Properties.Resources.sHledam + CommonCore.Properties.Resources.sIR_Hlavice + CommonCore.Properties.Resources.sIR_Hlavice;
        }

        internal void DispatchProgressUpdate()
        {
            // Runs ResetToIdle on the UI thread and blocks the caller until it returns.
            Application.Current.Dispatcher.Invoke(new Action(ResetToIdle));
        }

        internal void DispatchProgressReset()
        {
            // Runs RestoreStartView on the UI thread and blocks the caller until it returns.
            Application.Current.Dispatcher.Invoke(new Action(RestoreStartView));
        }

        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// Reads the file version of the executing assembly's file; any exception gives the
        /// sNenalezeno resource string instead.
        /// </summary>
        public static string GetAssemblyVersion()
        {
            string version;
            try
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
                version = versionInfo.FileVersion;
            }
            catch (Exception)
            {
                version = CommonCore.Properties.Resources.sNenalezeno;
            }
            return version;
        }

        public void OnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Re-runs OnStartClicked with PendingItem only when the jeJochecKlic flag is set and
            // an item is pending, and passes null as the event args.
            if (AHoHASP.HASP.HaspInfo.jeJochecKlic && PendingItem != null)
            {
                OnStartClicked(PendingItem, null);
            }
        }

        private void OnExitExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Shuts the application down only when jeJochecKlic is set; otherwise the command does
            // nothing.
            if (AHoHASP.HASP.HaspInfo.jeJochecKlic)
            {
                Application.Current.Shutdown();
            }
        }

        internal void Restart()
        {
            // Sets HardwareChangeShown before this window closes, then opens a new LanguageWindow
            // with true.
            HardwareChangeShown = true;
            LanguageWindow languageWindow = new LanguageWindow(true);
            languageWindow.Show();

            this.Close();
        }
        #endregion

        #region Encoders

        internal structReadData ExecuteCommand(COMMAND eComm, SUB_COMMAND eSubComm, object[] data)
        {
            // Called at the start of every run, including thread-pool runs started by
            // ExecuteCommandAsync.
            CultureHelper.nastavCulture(null);

            structReadData result = default(structReadData);
            ICommunicationChannel communicationChannel = null;

            try
            {
                // The connection mode (the settings column CreateElgasIIDriver picks its table by,
                // 2 being the file of ChannelDefaults there too): 0 or 1 selects the ElgasII driver,
                // and 2 with jeTovarniKlic selects the file driver. Any other combination, such as Device 2 without the
                // flag, leaves DeviceDriver as it was. An empty table or a DBNull value throws,
                // and the catch below handles it.
                bool IsUrad = SettingsTable.Rows[0].Field<int>(StringTable.Get(-434680132)) == 0 || SettingsTable.Rows[0].Field<int>(StringTable.Get(-434680132)) == 1;

                if (IsUrad)
                {
                    DeviceDriver = CreateElgasIIDriver(out communicationChannel, null);
                }


                bool IsCOnverter = SettingsTable.Rows[0].Field<int>(StringTable.Get(-434680132)) == 2 && AHoHASP.HASP.HaspInfo.jeTovarniKlic;

                if (IsCOnverter)
                {
                    // The file driver needs a non-null path that exists; otherwise the thrown
                    // exception goes through the same catch as any other failure.
                    bool dekryptuj = ChannelDefaults.Value != null && File.Exists(ChannelDefaults.Value);
                    if (dekryptuj)
                    {
                        DeviceDriver = CreateFileDriver(out communicationChannel, ChannelDefaults.Value);
                    }
                    else
                    {
                        throw new Exception(CommonCore.Properties.Resources.sNesputena_aplikace);
                    }
                }

                // nastaveni specialniho modu pro ukladani Readings jako FileLog
                bool fileLogSaveReadings = ((ElgasIIDriver)DeviceDriver)?.requestFactory.elgasIIDevice.DLMS != null && eComm == COMMAND.FILE_LOG;
                // Only for FILE_LOG while DLMS is set: the subcommand is replaced and true is
                // appended, so data {a, b} becomes {a, b, true}.
                if (fileLogSaveReadings)
                {
                    eSubComm = SUB_COMMAND.FILE_LOG_READINGS;
                    data = data.Concat(new object[] { true }).ToArray();
                }

                // nastaveni propagace vyjimek pro poruchy cteni/zapisu
                ((ElgasIIDriver)DeviceDriver).requestFactory.elgasIIDevice.RaiseException = true;

                // result.device is set only when the operation returns without throwing.
                result = DeviceDriver.ExecuteOperation(eComm, eSubComm, data);
                // extrahovani urcitych hodnot z DLMSClienta pro potreby generovani reportu
                result.device = ((ElgasIIDriver)DeviceDriver).requestFactory.elgasIIDevice;
            }
            catch (Exception ex)
            {
                // With jeTovarniKlic, a NackException whose code is CANNOT_WRITE triggers
                // RefreshOnUiThread before the error is recorded and reported.
                bool tovarniKlic = AHoHASP.HASP.HaspInfo.jeTovarniKlic;
                if (tovarniKlic)
                {
                    bool vypnutiZapisuVdeviceZTovarnihoNastaveni = ex is NackException && ((NackException)ex).Code.In(TYPEERRORCOMMUNICATION.CANNOT_WRITE);
                    if (vypnutiZapisuVdeviceZTovarnihoNastaveni)
                    {
                        RefreshOnUiThread();
                    }
                }

                // The error is stored before the handlers run, so HandleReadError receives a
                // result that carries it.
                result.error = ex;

                HandleCommError(ex, false);
                HandleReadError(result);
            }
            finally
            {
                // Runs on success and on failure, including runs where no channel was created.
                DisconnectChannel(communicationChannel);
            }

            return result;
        }

        /// <summary>
        /// Runs ExecuteCommand on the thread pool; failures it catches come back in result.error
        /// rather than as a faulted task.
        /// </summary>
        internal Task<structReadData> ExecuteCommandAsync(COMMAND eComm, SUB_COMMAND eSubComm, object[] data)
        {
            return Task.Run(() => {
                return ExecuteCommand(eComm, eSubComm, data);
            });
        }

        internal DisplayMode.KeyInfo LoadLicense()
        {
            FileStream originalSerialFile;
            byte[] arrCrc;
            MemoryStream originalEntitiesSerial;
            byte[] streamOriginalEntitiesBytes;
            MemoryStream dekryptTo;
            // The key file path is ArchiveFolder joined with a resource string; only an existing
            // file is read here.
            bool dataExist = File.Exists(ArchiveFolder + CommonCore.Properties.Resources.sSetupSGryptPodkladem);
            if (dataExist)
            {
                DisplayMode.KeyInfo result = default;
                originalSerialFile = new FileStream(ArchiveFolder + CommonCore.Properties.Resources.sSetupSGryptPodkladem, FileMode.Open, FileAccess.Read);
                originalEntitiesSerial = new MemoryStream();
                // Reads the whole file into memory before decrypting it.
                streamOriginalEntitiesBytes = new byte[originalSerialFile.Length];
                originalSerialFile.Read(streamOriginalEntitiesBytes, 0, (int)originalSerialFile.Length);
                originalEntitiesSerial.Write(streamOriginalEntitiesBytes, 0, (int)originalSerialFile.Length);
                originalSerialFile.Close();

                dekryptTo = KeyManager.ClassKeyManager.CryptKeys.DekryptujStream(originalEntitiesSerial, DisplayMode.EncryptionKey);

                byte[] hashString = dekryptTo.ToArray();

                MemoryStream byteEntity = new MemoryStream();
                byteEntity.Write(hashString, 0, hashString.Length - 10);

                // The last 10 decrypted bytes are the check bytes. For example, with 110 decrypted
                // bytes, bytes 100 to 109 become hashBytes through GetTextEncoding.
                arrCrc = new byte[10];
                Buffer.BlockCopy(hashString, hashString.Length - 10, arrCrc, 0, arrCrc.Length);

                result.streamBytes = byteEntity;
                result.hashBytes = EntityFabric.GetString(arrCrc, GetTextEncoding());

                return result;
            }

            // When the file is missing, a key file is written from BuildNumberedTable and the
            // method calls itself to read it; the recursion ends only once a file exists at that
            // path.
            WriteKeyFile(BuildNumberedTable(), DisplayMode.FileOperation.ANCHORED_FROM_FILE_UNANCHORED_FROM_DEVICE, false);

            return LoadLicense();
        }

        #endregion

        #region UI HANDLERS

        private void OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (AHoHASP.HASP.HaspInfo.jeJochecKlic)
            {
                if (e.Delta > 0)
                {
                }
                else if (e.Delta < 0)
                {
                }
            }
        }

        private void OnSectionToggled(object sender, MouseEventArgs e)
        {
            // Each sender is checked on its own, and this handler only shows panels; HideAllPanels
            // is what hides them.
            if (sender == FirstToggle)
            {
                SectionPanel1.Visibility = Visibility.Visible;
            }
            if (sender == SecondToggle)
            {
                SectionPanel2.Visibility = Visibility.Visible;
            }
            if (sender == SectionToggle3)
            {
                SectionPanel3.Visibility = Visibility.Visible;
            }
            if (sender == SectionToggle4)
            {
                SectionPanel4.Visibility = Visibility.Visible;
            }
            if (sender == FifthToggle)
            {
                SectionPanel5.Visibility = Visibility.Visible;
            }
            if (sender == SectionToggle6)
            {
                // Panel 6 is prepared before it is made visible.
                UpdateServiceButton();
                SectionPanel6.Visibility = Visibility.Visible;
            }
            if (sender == SectionToggle7)
            {
                SectionPanel7.Visibility = Visibility.Visible;
            }
        }

        private void OnCollapseClick(object sender, MouseEventArgs e)
        {
            HideAllPanels();
        }

        private void HideAllPanels()
        {
            // Collapsed rather than Hidden, so the panels also give up their layout space.
            SectionPanel1.Visibility = Visibility.Collapsed;
            SectionPanel2.Visibility = Visibility.Collapsed;
            SectionPanel3.Visibility = Visibility.Collapsed;
            SectionPanel4.Visibility = Visibility.Collapsed;
            SectionPanel5.Visibility = Visibility.Collapsed;
            SectionPanel6.Visibility = Visibility.Collapsed;
            SectionPanel7.Visibility = Visibility.Collapsed;
        }

        private void OnPreviewClick(object sender, MouseEventArgs e)
        {
            // Preview clicks turn hit testing on and OnExtraClick turns it off; the two form a
            // pair.
            EnableHitTest();
        }

        private void OnExtraClick(object sender, MouseEventArgs e)
        {
            DisableHitTest();
        }

        #endregion

        #endregion
    }
}
