using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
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
        private sealed partial class ProcessAsyncState : IAsyncStateMachine
        {
            /// <summary>
            /// Resumable body of the layout load. State -1 starts a fresh run, 0 resumes after the
            /// system-data read, 1 resumes after the module-info read, and -2 marks it finished.
            /// Each await that does not complete at once stores its awaiter and returns; the next
            /// MoveNext call jumps back in by state.
            /// </summary>
            void IAsyncStateMachine.MoveNext()
            {
                int currentState = State;
                try
                {
                    TaskAwaiter<MODULYINFO> infoAwaiter = default(TaskAwaiter<MODULYINFO>);
                    bool moduleInfoPending = false;
                    if (currentState == 1)
                    {
                        // The stored awaiter is taken out and the field cleared, and the state
                        // goes back to -1 before any further work. A later suspension then starts
                        // from a clean state.
                        infoAwaiter = moduleAwaiter;
                        moduleAwaiter = default(TaskAwaiter<MODULYINFO>);
                        State = (currentState = -1);
                        moduleInfoPending = true;
                    }
                    else
                    {
                        TaskAwaiter<structReadData> readAwaiter = default(TaskAwaiter<structReadData>);
                        bool readPending = false;
                        if (currentState == 0)
                        {
                            readAwaiter = firstAwaiter;
                            firstAwaiter = default(TaskAwaiter<structReadData>);
                            State = (currentState = -1);
                            readPending = true;
                        }
                        else if (SystemData == null)
                        {
                            readAwaiter = Owner.ExecuteOperationAsync(COMMAND.READ_SYSTEM_DATA, SUB_COMMAND.NONE, null).GetAwaiter();
                            if (!readAwaiter.IsCompleted)
                            {
                                State = (currentState = 0);
                                firstAwaiter = readAwaiter;
                                ProcessAsyncState readMachine = this;
                                Builder.AwaitUnsafeOnCompleted(ref readAwaiter, ref readMachine);
                                return;
                            }
                            readPending = true;
                        }
                        else
                        {
                            settings = SystemData;
                        }

                        if (readPending)
                        {
                            readData = readAwaiter.GetResult();
                            firstReadData = readData;
                            readData = default(structReadData);
                            // Only constParam is kept from the read result; the rest of the read
                            // data is dropped.
                            settings = firstReadData.constParam;
                            firstReadData = default(structReadData);
                        }

                        if (((OBJEKTDATA)settings).Umi_ELCOR3)
                        {
                            // Layout is cleared first so the null test below decides whether
                            // module info must be fetched. That happens when the cache is
                            // disabled, holds nothing for these settings, or Enabled is false.
                            Owner.Layout = null;
                            if (Enabled)
                            {
                                bytes = Owner.LoadCachedConfig(settings);
                                if (bytes != null)
                                {
                                    Owner.Layout = new ModuleConfig(bytes);
                                }
                                bytes = null;
                            }
                            if (Owner.Layout == null)
                            {
                                infoAwaiter = Owner.GetModuleInfoAsync().GetAwaiter();
                                if (!infoAwaiter.IsCompleted)
                                {
                                    State = (currentState = 1);
                                    moduleAwaiter = infoAwaiter;
                                    ProcessAsyncState infoMachine = this;
                                    Builder.AwaitUnsafeOnCompleted(ref infoAwaiter, ref infoMachine);
                                    return;
                                }
                                moduleInfoPending = true;
                            }
                        }
                        else
                        {
                            // Without the Umi_ELCOR3 flag, a default ModuleConfig is used and the
                            // device is never asked for module info.
                            Owner.Layout = new ModuleConfig();
                        }
                    }

                    if (moduleInfoPending)
                    {
                        moduleInfo = infoAwaiter.GetResult();
                        Owner.Layout = new ModuleConfig(moduleInfo);
                        moduleInfo = null;
                    }
                }
                catch (Exception ex)
                {
                    // Settings are cleared on both exit paths so the finished task does not keep
                    // the system data alive.
                    State = -2;
                    settings = null;
                    Builder.SetException(ex);
                    return;
                }
                State = -2;
                settings = null;
                Builder.SetResult();
            }

            [DebuggerHidden]
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
            {
            }
        }

        private sealed class GridRowDetailsHandler
        {
            public FrameworkElementFactory rowDetailsFactory;

            public DataGrid dataGrid;

            /// <summary>
            /// This has to run before the template that owns the factory is sealed, because a
            /// sealed FrameworkElementFactory rejects new handlers.
            /// </summary>
            internal void AttachDetailsClickHandler()
            {
                rowDetailsFactory.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnDetailsButtonClick));
            }

            internal void OnDetailsButtonClick(object sender, RoutedEventArgs e)
            {
                // Clearing the template hides the details of every row in the grid, not just the
                // clicked one.
                dataGrid.RowDetailsTemplate = null;
            }
        }

        internal async Task<structReadData> ExecuteOperationAsync(COMMAND command, SUB_COMMAND subCommand, object[] commandArgs)
        {
            // The break flag is reset before the UI refresh so a break requested
            // during an earlier command does not carry over.
            breakPending = false;
            ShowBusyState();
            // commandArgs[1] is read only after command and subCommand have matched,
            // so other commands may pass shorter argument arrays. For this command it
            // must hold a bool, or the cast throws.
            bool downloadStarting = COMMAND.READ_ALL_PARAM_POST == command && SUB_COMMAND.plusDATA == subCommand && !(bool)commandArgs[1] && !breakPending;
            if (downloadStarting && ConnectionWindowInstance != null)
            {
                leftPanel.IsEnabled = true;
                MainGrid.IsEnabled = true;
                ConnectionWindowInstance.dwv.IsEnabled = false;
                ConnectionWindowInstance.dxg.IsEnabled = false;
                ConnectionWindowInstance.dxl.IsEnabled = false;
                ConnectionWindowInstance.dxy.IsEnabled = false;
            }
            // When the download starts, the panels stay enabled but the connection
            // window's lists are locked while it runs.
            structReadData result = await RunOperationAsync(command, subCommand, commandArgs);
            CheckReadResult(result);
            // This is evaluated again because the break flag can change while the
            // operation runs. With a break, the UI is reset instead of keeping the content
            // visible.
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

        private sealed class LicenseCheckContext
        {
            public bool licenseValid;

            public MainWindow window;

            /// <summary>
            /// This only ever sets licenseValid to true; it never clears it. The import tab
            /// checkbox counts only when HaspInfo.jeTovarniKlic is set.
            /// </summary>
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

        private sealed class ExportStateMachine : IAsyncStateMachine
        {
            public int state;

            public AsyncTaskMethodBuilder builder;

            public MainWindow owner;

            private FileInfo exeFile;

            private DateTime lastWrite;

            private HttpClient httpClient;

            private string responseText;

            private string remoteVersion;

            private string localVersion;

            private string responseTemp;

            private HttpRequestException requestError;

            private TaskAwaiter<string> stringAwaiter;

            /// <summary>
            /// Shows the status button's warnings. Offline devices get no check at all. When the
            /// export is ready, only the executable date is compared with lastMode. Otherwise the
            /// published version is fetched and the executable's age is checked.
            /// </summary>
            void IAsyncStateMachine.MoveNext()
            {
                int currentState = state;
                try
                {
                    bool checkOnline = true;
                    if (currentState != 0)
                    {
                        owner.StatusButton.Visibility = Visibility.Collapsed;
                        if (owner.DeviceKindValue == ConfigTables.DeviceKind.Offline)
                        {
                            checkOnline = false;
                        }
                        else
                        {
                            exeFile = new FileInfo(Assembly.GetEntryAssembly().Location);
                            lastWrite = exeFile.LastWriteTime;
                            if (owner.exportReady)
                            {
                                owner.LoadConfigFile();
                                // Short-circuit evaluation means lastMode is parsed only for
                                // jeTovarniKlic, and an unparseable value throws there. Example:
                                // with lastMode at 10:00, an executable written at 9:57 is
                                // flagged, while one written at 9:59 is not.
                                bool clockBehind = HaspInfo.jeTovarniKlic && lastWrite < Convert.ToDateTime(owner.lastMode).AddMinutes(-2.0);
                                if (clockBehind)
                                {
                                    owner.SetButtonTooltip(string.Concat(ResourceLookup.jl(1752800468), owner.FormatDate(lastWrite), ResourceLookup.jl(1752800388), owner.FormatDate(Convert.ToDateTime(owner.lastMode))));
                                }
                                exeFile = null;
                                // This path skips both the version request and the age check.
                                checkOnline = false;
                            }
                            else
                            {
                                httpClient = new HttpClient();
                            }
                        }
                    }

                    if (checkOnline)
                    {
                        try
                        {
                            try
                            {
                                TaskAwaiter<string> responseAwaiter;
                                if (currentState != 0)
                                {
                                    responseAwaiter = httpClient.GetStringAsync(ResourceLookup.jl(1752800313)).GetAwaiter();
                                    if (!responseAwaiter.IsCompleted)
                                    {
                                        state = (currentState = 0);
                                        stringAwaiter = responseAwaiter;
                                        ExportStateMachine machine = this;
                                        builder.AwaitUnsafeOnCompleted(ref responseAwaiter, ref machine);
                                        return;
                                    }
                                }
                                else
                                {
                                    responseAwaiter = stringAwaiter;
                                    stringAwaiter = default(TaskAwaiter<string>);
                                    state = (currentState = -1);
                                }

                                responseTemp = responseAwaiter.GetResult();
                                responseText = responseTemp;
                                responseTemp = null;
                                remoteVersion = MainWindow.ExtractFirstGroup(responseText);
                                localVersion = owner.GetTypeShortName(true);
                                // Both versions must parse as whole numbers. A FormatException is
                                // not caught by the HttpRequestException handler, so it faults the
                                // task and the age check below does not run.
                                bool newerAvailable = Convert.ToInt32(remoteVersion) > Convert.ToInt32(localVersion);
                                if (newerAvailable)
                                {
                                    owner.SetButtonTooltip(AppResources.LoadText13());
                                }
                                responseText = null;
                                remoteVersion = null;
                                localVersion = null;
                            }
                            catch (HttpRequestException ex)
                            {
                                requestError = ex;
                                Console.WriteLine(requestError.Message);
                            }
                        }
                        finally
                        {
                            // The state is 0 only while suspended on the request, so the client
                            // stays open across the await. It is disposed once the request has
                            // finished or failed.
                            if (currentState < 0 && httpClient != null)
                            {
                                ((IDisposable)httpClient).Dispose();
                            }
                        }
                        httpClient = null;
                        // This also runs after a failed request, because HttpRequestException is
                        // caught above. Example: an executable written four months ago gets the
                        // tooltip, and one written two months ago does not.
                        bool outdated = lastWrite < DateTime.Now.AddMonths(-3);
                        if (outdated)
                        {
                            owner.SetButtonTooltip(global::App.Resources.Resources.GetLocalizedText027());
                        }
                        exeFile = null;
                    }
                }
                catch (Exception ex)
                {
                    state = -2;
                    builder.SetException(ex);
                    return;
                }
                state = -2;
                builder.SetResult();
            }

            [DebuggerHidden]
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
            {
            }
        }

        private sealed class DriverCommandRunner
        {
            public structReadData request;

            public SUB_COMMAND subCommand;

            public object commandData;

            public MainWindow owner;

            public ICommunicationChannel channel;

            public COMMAND command;

            public structReadData response;

            /// <summary>
            /// Runs one command synchronously. The channel is disconnected and the UI reset even
            /// when the driver throws, but Logout runs only after a successful VanillaExecute.
            /// </summary>
            internal void RunDriverCommand()
            {
                IDeviceDriver driver = default(IDeviceDriver);
                owner.ShowBusyState();
                try
                {
                    try
                    {
                        // The driver must be an ElgasIIDriver, or the cast below throws.
                        // RaiseException makes device errors surface as exceptions, and the
                        // finally block still runs for them.
                        driver = owner.CreateDeviceDriver(out channel, request.device);
                        ((ElgasIIDriver)driver).requestFactory.elgasIIDevice.RaiseException = true;
                        driver.Login(command);
                        response = driver.VanillaExecute(command, subCommand, commandData);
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
            /// Centres on the primary screen using the window's own Width and Height, so both must
            /// be set; an unset size in WPF is NaN. Example: a 1920×1080 screen and an 800×600
            /// window give Left 560 and Top 240.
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
                // ShowDialog blocks until the dialog closes, so ConfigureWindow must run before
                // it.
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
        /// Auto layout lets the runtime reorder fields, so this struct cannot be passed to native
        /// code.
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
