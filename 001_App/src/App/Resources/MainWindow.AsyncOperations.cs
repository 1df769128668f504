/*
 * Runs device driver commands while switching the main window between busy and ready states, and
 * sets the status button tooltip from a remote version check or the age of the running executable.
 * Small nested classes carry the state that event handlers and background steps need: a grid and
 * template factory, a license checkbox result, a driver call's inputs and outputs, a window to
 * center and a dialog message. The flag breakPending is shared: it is cleared when an operation
 * starts and read again when it ends.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Telves.Comms.Core.Communication;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.DataFabric.PARAM;
using static AHoHASP.HASP;

namespace App.Resources
{
    public sealed partial class MainWindow : Window
    {
        /// <summary>
        /// Both fields must be set before AttachDetailsClickHandler runs. After that, a click on
        /// any button built by the factory clears the grid's RowDetailsTemplate, which hides the
        /// details of every row, not only the clicked one.
        /// </summary>
        private sealed class GridRowDetailsHandler
        {
            public FrameworkElementFactory rowDetailsFactory;

            public DataGrid dataGrid;

            internal void AttachDetailsClickHandler()
            {
                rowDetailsFactory.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnDetailsButtonClick));
            }

            internal void OnDetailsButtonClick(object sender, RoutedEventArgs e)
            {
                dataGrid.RowDetailsTemplate = null;
            }
        }

        internal async Task<structReadData> ExecuteOperationAsync(COMMAND command, SUB_COMMAND subCommand, object[] commandArgs)
        {
            // Clearing the flag first keeps a value left from an earlier operation from affecting
            // this one.
            breakPending = false;
            ShowBusyState();
            // The && chain short-circuits, so commandArgs[1] is only cast to bool for
            // READ_ALL_PARAM_POST with plusDATA. Other commands may pass shorter argument arrays.
            bool downloadStarting = COMMAND.READ_ALL_PARAM_POST == command && SUB_COMMAND.plusDATA == subCommand && !(bool)commandArgs[1] && !breakPending;
            if (downloadStarting && ConnectionWindowInstance != null)
            {
                // During a download the main window's panels are turned back on while the
                // connection window's controls are locked.
                leftPanel.IsEnabled = true;
                MainGrid.IsEnabled = true;
                ConnectionWindowInstance.ParameterGrid.IsEnabled = false;
                ConnectionWindowInstance.RightPanel.IsEnabled = false;
                ConnectionWindowInstance.OptionsBorder.IsEnabled = false;
                ConnectionWindowInstance.ActionGrid.IsEnabled = false;
            }
            structReadData result = await RunOperationAsync(command, subCommand, commandArgs);
            CheckReadResult(result);
            // This is evaluated again after the await because breakPending may change while the
            // operation runs. If it has been set, the window returns to the ready state instead of
            // showing contentBorder.
            bool downloadRunning = COMMAND.READ_ALL_PARAM_POST == command && SUB_COMMAND.plusDATA == subCommand && !(bool)commandArgs[1] && !breakPending;
            if (downloadRunning)
            {
                contentBorder.Visibility = Visibility.Visible;
            }
            else
            {
                ShowReadyState();
            }
            return result;
        }

        /// <summary>
        /// licenseValid is only ever set to true, never back to false. A checkbox whose IsChecked
        /// is null counts as unchecked because the test is == true.
        /// </summary>
        private sealed class LicenseCheckContext
        {
            public bool licenseValid;

            public MainWindow window;

            internal void EvaluateLicenseCheckbox()
            {
                bool isChecked;
                if (HaspInfo.jeTovarniKlic)
                {
                    SettingsWindow settingsWindow = window.importTab;
                    isChecked = settingsWindow != null && settingsWindow.ExtraCheckFour.IsChecked == true;
                }
                else
                {
                    isChecked = false;
                }
                if (isChecked)
                {
                    licenseValid = true;
                }
            }
        }

        internal async Task ExportAsync()
        {
            StatusButton.Visibility = Visibility.Collapsed;
            if (DeviceKindValue == ConfigTables.DeviceKind.Offline)
                return;
            // The executable's last write time stands in for its build time in both age checks
            // below.
            DateTime lastWrite = new FileInfo(Assembly.GetEntryAssembly().Location).LastWriteTime;
            // When exportReady is set, the method returns after this block, so neither the remote
            // version check nor the three-month check runs.
            if (exportReady)
            {
                LoadConfigFile();
                // The tooltip is set when the executable is more than two minutes older than
                // lastMode. Example: a write time of 10:00 and a lastMode of 10:05 give 10:00 <
                // 10:03, so the tooltip is set.
                if (HaspInfo.jeTovarniKlic && lastWrite < Convert.ToDateTime(lastMode).AddMinutes(-2.0))
                {
                    SetButtonTooltip(string.Concat(ResourceLookup.jl(1752800468), FormatDate(lastWrite), ResourceLookup.jl(1752800388), FormatDate(Convert.ToDateTime(lastMode))));
                }
                return;
            }
            using (HttpClient httpClient = new HttpClient())
            {
                try
                {
                    string responseText = await httpClient.GetStringAsync(ResourceLookup.jl(1752800313));
                    string remoteVersion = MainWindow.ExtractFirstGroup(responseText);
                    string localVersion = GetTypeShortName(true);
                    // Both versions must parse as whole numbers. A FormatException is caught
                    // below with the request's own failures, so the age check still runs.
                    if (Convert.ToInt32(remoteVersion) > Convert.ToInt32(localVersion))
                    {
                        SetButtonTooltip(AppResources.LoadText13());
                    }
                }
                catch (Exception ex) when (ex is HttpRequestException || ex is TaskCanceledException || ex is FormatException)
                {
                    Console.WriteLine(ex.Message);
                }
            }
            // This also runs after a failed request or timeout, because those are caught
            // above. Example: an executable written four months ago gets the tooltip, and one
            // written two months ago does not.
            if (lastWrite < DateTime.Now.AddMonths(-3))
            {
                SetButtonTooltip(global::App.Resources.Resources.GetLocalizedText027());
            }
        }

        /// <summary>
        /// The caller fills the input fields before calling RunDriverCommand. The response field is
        /// assigned only if the login and execute steps both succeed.
        /// </summary>
        private sealed class DriverCommandRunner
        {
            public structReadData request;

            public SUB_COMMAND subCommand;

            public object commandData;

            public MainWindow owner;

            public ICommunicationChannel channel;

            public COMMAND command;

            public structReadData response;

            internal void RunDriverCommand()
            {
                IDeviceDriver driver = default(IDeviceDriver);
                owner.ShowBusyState();
                try
                {
                    try
                    {
                        // The channel comes back through an out parameter into a field, so the
                        // finally block can disconnect it even when a later step throws.
                        driver = owner.CreateDeviceDriver(out channel, request.device);
                        ((ElgasIIDriver)driver).requestFactory.elgasIIDevice.RaiseException = true;
                        driver.Login(command);
                        response = driver.VanillaExecute(command, subCommand, commandData);
                        // Logout runs only when execution succeeds. On failure the finally block
                        // still disconnects the channel and restores the ready state.
                        driver.Logout(command);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
                finally
                {
                    owner.DisconnectChannel(channel);
                    owner.ShowReadyState();
                }
            }
        }

        private sealed class DispatchHelper
        {
            public Window window;

            /// <summary>
            /// The window is placed relative to the primary screen only. Example: a 1920×1080
            /// screen and an 800×600 window give Left 560 and Top 240.
            /// </summary>
            internal void CenterOnScreen()
            {
                double num = SystemParameters.PrimaryScreenWidth;
                double num2 = SystemParameters.PrimaryScreenHeight;
                double width = window.Width;
                double num3 = window.Height;
                window.Left = num / 2.0 - width / 2.0;
                window.Top = num2 / 2.0 - num3 / 2.0;
            }
        }

        private sealed class DialogLauncher
        {
            public MainWindow owner;

            public string message;

            internal void OpenDialog()
            {
                // ConfigureWindow is applied before ShowDialog. ShowDialog blocks until the modal
                // dialog closes.
                MessageDialog dialog = new MessageDialog(owner, message, 1);
                owner.ConfigureWindow(dialog);
                dialog.ShowDialog();
            }
        }

        public struct DeviceSettings
        {
            public string name;

            public int count;
        }

        public delegate bool ProgressChangingHandler(object sender, MyProgressChangedEventArgs e);

        public struct OperationResult
        {
            public bool isSuccess;

            public object payload;
        }

        /// <summary>
        /// Auto layout lets the runtime order these fields as it chooses.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        private struct ReportWriter
        {
            public StringBuilder buffer;

            public int startIndex;

            public int length;
        }

        public delegate void NotifyHandler();

        public struct CodeEntry
        {
            public string code;

            public ushort flags;
        }
    }
}
