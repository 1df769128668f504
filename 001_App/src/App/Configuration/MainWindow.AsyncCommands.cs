/*
 * Runs device commands for the main window and keeps the UI in step with each run.
 * ExecuteCommandAsync clears the break flag, starts the command task, reports read errors, then
 * shows the busy overlay or refreshes data. LoadModuleInfoAsync builds ParameterSet from the
 * system constants, using a stored configuration blob when one loads and a module read otherwise.
 * CheckForUpdateAsync compares the installed build with a downloaded version text and with the
 * executable's age, and sets tooltips. Small helper classes hold the state for a one-device driver
 * session and for opening modal message dialogs.
 */
using CommonCore;
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using Telves.Comms.Core;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;

namespace App.Configuration
{
    public sealed partial class MainWindow : Window
    {
        /// <summary>
        /// Only command 1 with sub-command 4 reads arguments[1], so that call needs at least two
        /// arguments with a bool at index 1. Other commands may pass null, because the &amp;&amp;
        /// chain stops at the command test.
        /// </summary>
        internal async Task<structReadData> ExecuteCommandAsync(ElgasII.COMMAND command, ElgasII.SUB_COMMAND subCommand, params object[] arguments)
        {
            // The flag is cleared before the status refresh, so a break from an earlier run cannot
            // affect this one.
            this.breakRequested = false;
            this.RefreshStatusOnUi();
            // For example, command 1, sub-command 4 and arguments[1] set to false give true, and
            // the device panel's values, export, options and chart areas are disabled during the
            // run.
            bool lockPanel = (ElgasII.COMMAND)1 == command && (ElgasII.SUB_COMMAND)4 == subCommand && !(bool)arguments[1] && !this.breakRequested;
            if (lockPanel && this.DevicePanel != null)
            {
                this.NavigationPanel.IsEnabled = true;
                this.mainGrid.IsEnabled = true;
                this.DevicePanel.ValuesGrid.IsEnabled = false;
                this.DevicePanel.ExportButtonsPanel.IsEnabled = false;
                this.DevicePanel.OptionsBorder.IsEnabled = false;
                this.DevicePanel.ChartPanelGrid.IsEnabled = false;
            }
            structReadData structReadData = await this.StartCommandTask(command, subCommand, arguments);
            this.HandleReadError(structReadData);
            // The test is made again after the await. If breakRequested became true while the
            // command ran, the data refresh runs instead of the busy overlay.
            if ((ElgasII.COMMAND)1 == command && (ElgasII.SUB_COMMAND)4 == subCommand && !(bool)arguments[1] && !this.breakRequested)
            {
                this.BusyBorder.Visibility = Visibility.Visible;
            }
            else
            {
                this.RefreshDataOnUi();
            }
            return structReadData;
        }

        /// <summary>
        /// The result is the constants read when the request carries none; otherwise the default
        /// value is returned.
        /// </summary>
        internal async Task<structReadData> LoadModuleInfoAsync(structReadData request, bool needsModuleInfo)
        {
            SYSTEMDATAKONST systemData = null;
            structReadData readResult = default(structReadData);
            // ParameterSet is cleared first so the fallback read below runs when no blob loads. It
            // stays null if the flag check throws.
            this.ParameterSet = null;
            // With no device, the read goes through ExecuteCommandAsync and its UI handling; with
            // a device, ReadDeviceData reads from that device.
            if (request.constParam == null)
            {
                if (request.device == null)
                {
                    readResult = await this.ExecuteCommandAsync((ElgasII.COMMAND)3, (ElgasII.SUB_COMMAND)0, null);
                }
                else
                {
                    readResult = this.ReadDeviceData(request, (ElgasII.COMMAND)3, (ElgasII.SUB_COMMAND)0, null);
                }
                systemData = readResult.constParam;
            }
            else
            {
                systemData = request.constParam;
            }
            // Any system whose Umi_ELCOR3 flag is false stops here with an exception, before any
            // module data is read.
            if (!((OBJEKTDATA)systemData).Umi_ELCOR3)
            {
                throw new Exception(ResourceString.GetString(ResourceStrings.jj(-103282554)));
            }
            if (needsModuleInfo)
            {
                byte[] rawBytes = this.LoadConfigurationBlob(systemData);
                if (rawBytes != null)
                {
                    this.ParameterSet = new ModuleList(rawBytes);
                }
            }
            // This is reached when needsModuleInfo is false or the blob comes back null. The read
            // result's data object is cast to MODULYINFO.
            if (this.ParameterSet == null)
            {
                structReadData moduleResult = await this.ReadDataAsync(request);
                this.ParameterSet = new ModuleList((MODULYINFO)moduleResult.dataObject);
            }
            return readResult;
        }

        /// <summary>
        /// Only HTTP failures, cancellations and version texts that do not convert to an integer
        /// are caught and written to the console. Other exceptions leave the method.
        /// </summary>
        private async Task CheckForUpdateAsync()
        {
            // The button is hidden before the device kind test, so it stays hidden for any other
            // kind.
            this.UpdateButton.Visibility = Visibility.Collapsed;
            if (Enums.In(this.DateTimeSource2, ViewModes.DeviceKind.Primary, ViewModes.DeviceKind.Secondary))
            {
                var fileInfo = new FileInfo(Assembly.GetEntryAssembly().Location);
                DateTime lastWriteTime = fileInfo.LastWriteTime;
                // When not busy, the online check runs. When busy, the configuration file is
                // loaded and the text in pendingPath is parsed as a date.
                if (!this.isBusy)
                {
                    using (HttpClient httpClient = new HttpClient())
                    {
                        try
                        {
                            string remoteText = await httpClient.GetStringAsync(ResourceStrings.jj(-103282434));
                            string remoteVersion = ExtractVersion(remoteText);
                            string localVersion = this.GetDisplayFileName(true);
                            // A version text that is not an integer is caught below and skips
                            // the comparison.
                            if (Convert.ToInt32(remoteVersion) > Convert.ToInt32(localVersion))
                            {
                                this.SetUpdateTooltip(CommonCore.Properties.Resources.sAktualizaceNova);
                            }
                        }
                        catch (Exception httpException) when (httpException is HttpRequestException || httpException is TaskCanceledException)
                        {
                            Console.WriteLine(httpException.Message);
                        }
                        catch (Exception versionException) when (versionException is FormatException || versionException is OverflowException)
                        {
                            Console.WriteLine(versionException.Message);
                        }
                    }
                    // This runs after the version check whether or not that check succeeded. For
                    // example, a build last written four months ago is older than now minus three
                    // months and gets the stale-build tooltip.
                    if (lastWriteTime < DateTime.Now.AddMonths(-3))
                    {
                        this.SetUpdateTooltip(CommonCore.Properties.Resources.sStarsiNez3Mes);
                    }
                }
                else
                {
                    this.LoadConfigFile();
                    // The tooltip is set only when the factory key flag is set and the build is
                    // more than two minutes older than the parsed date.
                    if (AHoHASP.HASP.HaspInfo.jeTovarniKlic && lastWriteTime < Convert.ToDateTime(this.pendingPath).AddMinutes(-2.0))
                    {
                        this.SetUpdateTooltip(ResourceStrings.jj(-103282477) + this.FormatDateShort(lastWriteTime) + ResourceStrings.jj(-103282685) + this.FormatDateShort(Convert.ToDateTime(this.pendingPath)));
                    }
                }
                fileInfo = null;
            }
        }

        /// <summary>
        /// Nothing is awaited here, so the driver call runs on the caller's thread.
        /// </summary>
        private async Task<structReadData> LoginExecuteAsync(ElgasII.COMMAND command, ElgasII.SUB_COMMAND subCommand, object arguments)
        {
            structReadData structReadData = default(structReadData);
            try
            {
                this.ActiveDriver.Login(command, subCommand);
                try
                {
                    structReadData = this.ActiveDriver.VanillaExecute(command, subCommand, arguments);
                }
                finally
                {
                    // Logout is in a finally block, so it runs after a successful Login even when
                    // VanillaExecute throws.
                    this.ActiveDriver.Logout(command, subCommand);
                }
            }
            catch (Exception ex)
            {
                // Only the message text of the original exception is put into the new one, after a
                // fixed prefix.
                throw new Exception(ResourceString.GetString(ResourceStrings.jj(-103281856)) + ResourceStrings.jj(-103268337) + ex.Message.ToString());
            }
            return structReadData;
        }

        /// <summary>
        /// Holds the inputs and result for one driver session against the request's device.
        /// CreateDeviceDriver writes the channel into the Channel field.
        /// </summary>
        private sealed class DeviceReadContext
        {
            public MainWindow Window;
            public ICommunicationChannel Channel;
            public structReadData Request;
            public ElgasII.COMMAND Command;
            public ElgasII.SUB_COMMAND SubCommand;
            public structReadData Result;
            public object Arguments;

            internal void ExecuteWithDriver()
            {
                this.Window.RefreshStatusOnUi();
                try
                {
                    try
                    {
                        // A fresh driver is created for this device, and the device's
                        // RaiseException flag is set before login.
                        IDeviceDriver driver = this.Window.CreateDeviceDriver(out this.Channel, this.Request.device);
                        ((ElgasIIDriver)driver).requestFactory.elgasIIDevice.RaiseException = true;
                        driver.Login(this.Command, this.SubCommand);
                        this.Result = driver.VanillaExecute(this.Command, this.SubCommand, this.Arguments);
                        // If VanillaExecute throws, Logout is skipped, but the outer finally still
                        // disconnects the channel and refreshes the UI.
                        driver.Logout(this.Command, this.SubCommand);
                    }
                    catch (Exception ap)
                    {
                        throw ap;
                    }
                }
                finally
                {
                    this.Window.DisconnectChannel(this.Channel);
                    this.Window.RefreshDataOnUi();
                }
            }
        }

        /// <summary>
        /// ConfigureDialogWindow runs before ShowDialog, which blocks until the dialog closes.
        /// </summary>
        private sealed class EditorOpener
        {
            public MainWindow Window;
            public string Title;

            internal void OpenEditor()
            {
                MessageDialog messageDialog = new MessageDialog(this.Window, this.Title, 0);
                this.Window.ConfigureDialogWindow(messageDialog);
                messageDialog.ShowDialog();
            }
        }

        /// <summary>
        /// Works the same way as EditorOpener, but also passes the subtitle to the dialog
        /// constructor.
        /// </summary>
        private sealed class EditorOpenerWithSubtitle
        {
            public MainWindow Window;
            public string Title;
            public string Subtitle;

            internal void OpenEditor()
            {
                MessageDialog messageDialog = new MessageDialog(this.Window, this.Title, 0, this.Subtitle);
                this.Window.ConfigureDialogWindow(messageDialog);
                messageDialog.ShowDialog();
            }
        }
    }
}
