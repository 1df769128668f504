/*
 * Nested helper classes that MainWindow uses to carry state into callbacks and dialogs. Small
 * closure classes hold the host window plus arguments and open a modal MessageDialog in one of
 * three modes, centre a window on the primary screen, or filter files and TYP entries. A state
 * machine runs a device command through ExecuteDeviceOperationAsync and adjusts host controls
 * before and after the await. The event handlers prompt for values and passwords, then write the
 * answers back into progressArgs.DataObject and eventReturn for the caller to read. Both share
 * host fields such as breakRequested, lastCode, exportReady and ScreenInfo.
 */
namespace App.ParamEditor
{
    using Telves.Comms.Core;
    using Telves.Comms.Core.Devices;
    using Telves.Comms.Core.Drivers;
    using static Telves.Comms.Core.Drivers.ElgasII;
    using static Telves.Comms.Core.Enums;
    using Telves.Comms.Core.DataFabric;
    using static Telves.Comms.Core.DataFabric.PARAM;
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Runtime.CompilerServices;
    public sealed partial class MainWindow : Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        /// <summary>
        /// Owner must be assigned before CenterOnScreen is called.
        /// </summary>
        private sealed class WindowCentering
        {
            public Window Owner;
            internal void CenterOnScreen()
            {
                // Centres on the primary screen only, using the window's Width and Height; for a
                // 1920x1080 screen and an 800x600 window, Left = 960 - 400 = 560 and Top = 540 -
                // 300 = 240.
                double k = SystemParameters.PrimaryScreenWidth; double q = SystemParameters.PrimaryScreenHeight; double ar = this.Owner.Width; double s = this.Owner.Height; this.Owner.Left = k / 2d - ar / 2d; this.Owner.Top = q / 2d - s / 2d;
            }
        }
        private sealed class MessageDispatch
        {
            public MainWindow Host;
            public string Argument;
            internal void Launch()
            {
                // The layout is configured before ShowDialog because ShowDialog blocks until the
                // dialog closes.
                MessageDialog k = new MessageDialog(this.Host, this.Argument, 0); this.Host.ConfigureWindowLayout(k); k.ShowDialog();
            }
        }
        private sealed class ErrorDispatch
        {
            public MainWindow Host;
            public string Argument;
            internal void Launch()
            {
                // Same as MessageDispatch except that mode 1 is passed to MessageDialog.
                MessageDialog k = new MessageDialog(this.Host, this.Argument, 1); this.Host.ConfigureWindowLayout(k); k.ShowDialog();
            }
        }
        private sealed class ConfirmDispatch
        {
            public MainWindow Host;
            public string Input;
            /// <summary>
            /// Result and Confirmed are filled only once Run returns, after the modal dialog has
            /// closed.
            /// </summary>
            public System.Windows.MessageBoxResult Result;
            /// <summary>
            /// Holds Outcome.RememberChoice, not the button result; the button result goes to
            /// Result.
            /// </summary>
            public bool Confirmed;
            internal void Run()
            {
                MessageDialog k = new MessageDialog(this.Host, this.Input, 2); this.Host.ConfigureWindowLayout(k); k.ShowDialog(); Result = k.Outcome.Result; Confirmed = k.Outcome.RememberChoice;
            }
        }
        private sealed class ExtendedDialogLauncher
        {
            public MainWindow Host;
            public string Source;
            public string Extra;
            internal void Run()
            {
                // Like MessageDispatch, but Extra is passed to MessageDialog as a fourth argument.
                MessageDialog k = new MessageDialog(this.Host, this.Source, 0, this.Extra); this.Host.ConfigureWindowLayout(k); k.ShowDialog();
            }
        }
        private sealed class FileFilter
        {
            public string Pattern;
            internal bool Matches(FileInfo k)
            {
                // Case-sensitive substring test on the file name with its extension, not the full
                // path; a null Pattern makes Contains throw.
                FileInfo q = k; return q.Name.Contains(this.Pattern);
            }
        }
        private sealed class BackgroundOperationClosure
        {
            public MainWindow host;
            public COMMAND command;
            public SUB_COMMAND subCommand;
            public object[] parameters;
            /// <summary>
            /// Lets the synchronous ExecuteDeviceOperation call be passed around as a parameterless
            /// delegate; the result is returned unchanged.
            /// </summary>
            internal structReadData Invoke()
            {
                structReadData k = this.host.ExecuteDeviceOperation(this.command, this.subCommand, this.parameters); return k;
            }
        }
        /// <summary>
        /// The caller sets the fields and starts the builder. The first MoveNext needs state set to
        /// any value other than 0; 0 means resuming after the await, -1 running, and -2 finished.
        /// </summary>
        private sealed class AsyncCommandStateMachine : IAsyncStateMachine
        {
            public int state;
            public AsyncTaskMethodBuilder<structReadData> builder;
            public COMMAND command;
            public SUB_COMMAND subCommand;
            public object[] parameters;
            public MainWindow host;
            private structReadData result;
            private structReadData lastResult;
            private TaskAwaiter<structReadData> awaiter;
            void IAsyncStateMachine.MoveNext()
            {
                // q carries the awaiter between the start path and the shared completion code
                // below.
                TaskAwaiter<structReadData> q = default(TaskAwaiter<structReadData>); int k = this.state;
                structReadData output;
                try
                {
                    if (k != 0)
                    {
                        // The break flag is cleared before each command, so a break from an
                        // earlier run does not suppress this one.
                        this.host.breakRequested = false;
                        this.host.RefreshOnUi();
                        // parameters must have at least two elements, and element 1 must be a
                        // boxed bool; otherwise the cast throws, and the exception faults the
                        // returned task through the catch.
                        bool firstList = this.command == COMMAND.ReadData && this.subCommand == SUB_COMMAND.FirtsSeznam && !(bool)this.parameters[1] && !this.host.breakRequested;
                        if (firstList && this.host.AlarmsPage != null)
                        {
                            // During a non-broken first-list read the panel and grid stay enabled,
                            // but the four alarm-page buttons are turned off.
                            this.host.ButtonPanel.IsEnabled = true;
                            this.host.MainGrid.IsEnabled = true;
                            this.host.AlarmsPage.refreshButton.IsEnabled = false;
                            this.host.AlarmsPage.clearChartButton.IsEnabled = false;
                            this.host.AlarmsPage.saveDataButton.IsEnabled = false;
                            this.host.AlarmsPage.printInfoButton.IsEnabled = false;
                        }
                        q = this.host.ExecuteDeviceOperationAsync(this.command, this.subCommand, this.parameters).GetAwaiter();
                        // If the task is already complete, execution falls straight through to
                        // GetResult without suspending.
                        if (!q.IsCompleted)
                        {
                            this.state = k = 0;
                            this.awaiter = q;
                            AsyncCommandStateMachine machine = this;
                            // Schedules MoveNext to run again when the task completes; returning
                            // here leaves the builder's task pending.
                            this.builder.AwaitUnsafeOnCompleted<TaskAwaiter<structReadData>, AsyncCommandStateMachine>(ref q, ref machine);
                            return;
                        }
                    }
                    else
                    {
                        q = this.awaiter;
                        this.awaiter = default(TaskAwaiter<structReadData>);
                        // Takes back the stored awaiter and clears the field, so the completed
                        // task is not kept alive.
                        this.state = k = -1;
                    }
                    // GetResult rethrows any fault from the device task, and ThrowOnReadError may
                    // throw for a bad read; both end in the catch, which faults the task.
                    this.lastResult = q.GetResult(); this.result = this.lastResult; this.lastResult = default(structReadData); this.host.ThrowOnReadError(this.result);
                    // Recomputed after the await because breakRequested may have been set during
                    // the read; only a non-broken first-list read shows the frame, and every other
                    // case refreshes the layout.
                    bool showFrame = this.command == COMMAND.ReadData && this.subCommand == SUB_COMMAND.FirtsSeznam && !(bool)this.parameters[1] && !this.host.breakRequested;
                    if (showFrame)
                    {
                        this.host.FrameBorder.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        this.host.RefreshLayout();
                    }
                    output = this.result;
                }
                catch (Exception exception)
                {
                    // -2 marks completion, and the result field is cleared so the data is not held
                    // by the machine.
                    this.state = -2;
                    this.result = default(structReadData);
                    builder.SetException(exception);
                    return;
                }
                this.state = -2;
                this.result = default(structReadData);
                builder.SetResult(output);
            }
            /// <summary>
            /// Left empty because the machine is a class, so the builder holds the same instance
            /// and needs no link to a copy.
            /// </summary>
            [DebuggerHidden]
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine k)
            {}
        }
        /// <summary>
        /// The caller fills the fields, calls one method, then reads progressArgs and eventReturn.
        /// eventReturn is changed only on a successful answer; on cancel it keeps its earlier
        /// value.
        /// </summary>
        private sealed class DataFabricEventHandlers
        {
            public ElgasIIDevice device;
            public MainWindow host;
            public MyProgressChangedEventArgs progressArgs;
            public EventReturn eventReturn;
            public object driver;
            internal void RefreshSecurityIcons()
            {
                // Each of the three checks only makes an icon visible and never hides one, so
                // icons made visible by an earlier call stay visible.
                bool k = device.Kryptuj; if (k) { this.host.HomeIcon.Visibility = Visibility.Visible; }
                bool q = this.device.InformaceZabezpeceniPristroj.UrovenBezpecosti == UROVEN_BEZPECNOSTI.bezpecnostLow; if (q) { this.host.NoDeviceImage.Visibility = Visibility.Visible; }
                bool @as = this.device.InformaceZabezpeceniPristroj.UrovenBezpecosti == UROVEN_BEZPECNOSTI.bezpecnostHigh; if (@as) { this.host.HelpIcon.Visibility = Visibility.Visible; }
            }
            internal void PromptDataObject()
            {
                // ShowDialog returns bool?, and only true counts, so null and false are both
                // treated as cancel. The current DataObject must be a string or null, or the cast
                // throws.
                bool by = true; ObjectPageDialog k = new ObjectPageDialog(host, AppConstants.ParameterId.HS_Datum_Cas_Prepnuti, (string)this.progressArgs.DataObject, 1); bool q; bool? @as = k.ShowDialog(); q = @as.GetValueOrDefault() == by & @as.HasValue; if (q) { this.progressArgs.DataObject = k.Entry.Value; this.eventReturn = EventReturn.AprovalContinue; }
            }
            internal void ResolvePassword()
            {
                // An empty cached label on an initialized window triggers a key check or a
                // password prompt; any other state reuses ScreenInfo. The key path caches an empty
                // label, so the next call runs the key check again. The access-level Tag goes
                // through Convert.ToUInt16, which throws on non-numeric or out-of-range values.
                bool @in = true; bool k = host.ScreenInfo.Label == string.Empty && host.IsInitialized; if (k) { bool q = host.CheckKeyContent(); if (q) { this.progressArgs.DataObject = new Password_ID(string.Empty, 801); this.host.ScreenInfo.Label = string.Empty; this.host.ScreenInfo.Code = 801; this.eventReturn = EventReturn.AprovalContinue; } else { PasswordEntryWindow @as = new PasswordEntryWindow(this.host); bool by; bool? @do = @as.ShowDialog(); by = @do.GetValueOrDefault() == @in & @do.HasValue; if (by) { this.progressArgs.DataObject = new Password_ID(@as.passwordBox.Password, Convert.ToUInt16(((ComboBoxItem)@as.accessLevelBox.SelectedValue).Tag)); this.host.ScreenInfo.Label = @as.passwordBox.Password; this.host.ScreenInfo.Code = Convert.ToUInt16(((ComboBoxItem)@as.accessLevelBox.SelectedItem).Tag); this.eventReturn = EventReturn.AprovalContinue; } } } else { this.progressArgs.DataObject = new Password_ID(this.host.ScreenInfo.Label, this.host.ScreenInfo.Code); this.eventReturn = EventReturn.AprovalContinue; }
            }
            internal void ResolveAccessPassword()
            {
                // When jeTovarniKlic is true, lastCode is forced to 0, so only a missing export
                // password can still cause a prompt.
                bool @for = true; PasswordEntryWindow k; bool q = false; bool @as = false; string by; bool @do = AHoHASP.HASP.HaspInfo.jeTovarniKlic; if (@do) { q = false; this.host.lastCode = new ushort?(0); }
                // If the window is not initialized, the else branch runs and lastCode.Value throws
                // when lastCode is null.
                bool @if = (!this.host.lastCode.HasValue || !this.host.exportReady) && this.host.IsInitialized;
                if (@if)
                {
                    by = string.Empty;
                    // The two flags tell the dialog which fields to ask for: the access level when
                    // no code is cached, and the password when the export is not ready.
                    bool @in = !this.host.lastCode.HasValue; if (@in) { q = true; }
                    bool @is = !this.host.exportReady; if (@is) { @as = true; }
                    bool md = this.host.CheckKeyContent();
                    if (md)
                    {
                        // The key path sends an empty password with code 801 and, unlike
                        // ResolvePassword, caches nothing.
                        this.progressArgs.DataObject = new Password_ID(string.Empty, 801); this.eventReturn = EventReturn.AprovalContinue;
                    }
                    else
                    {
                        k = new PasswordEntryWindow(this.host, true, string.Concat(CommonCore.Properties.Resources.sZadejteHeslo, StringLookup.Get(-787202851), CommonCore.Properties.Resources.sStorage), q, @as); bool on; bool? and = k.ShowDialog(); on = and.GetValueOrDefault() == @for & and.HasValue;
                        if (on)
                        {
                            if (q) { this.host.lastCode = new ushort?(Convert.ToUInt16(((ComboBoxItem)k.accessLevelBox.SelectedValue).Tag)); }
                            // The typed password is stored through SetPgpPassword only when it was
                            // asked for; otherwise the current ActiveProfile is sent.
                            if (@as) { this.host.SetPgpPassword(k.passwordBox.Password); by = k.passwordBox.Password; } else { by = this.host.ActiveProfile; }
                            this.progressArgs.DataObject = new Password_ID(by, this.host.lastCode.Value);
                        }
                        else
                        {
                            // Cancelling clears DataObject; this method never sets eventReturn.
                            this.progressArgs.DataObject = null;
                        }
                    }
                }
                else
                {
                    this.progressArgs.DataObject = new Password_ID(this.host.ActiveProfile, this.host.lastCode.Value);
                }
            }
            internal void PromptWithTimestamp()
            {
                bool @in = true; string k = string.Empty; bool @if = this.driver is ElgasIIDriver;
                // For an ElgasIIDriver the dialog is prefilled with the device clock as a short
                // date; other drivers get an empty string.
                if (@if) { k = this.host.FormatShortDate(((ElgasIIDriver)this.driver).requestFactory.elgasIIDevice.TimeDevice.GetDateTime()); }
                TimePasswordDialog q = new TimePasswordDialog(this.host, true, k); bool by; bool? @do = q.ShowDialog(); by = @do.GetValueOrDefault() == @in & @do.HasValue;
                if (by) {
                    this.progressArgs.DataObject = q.Entry.Value;
                    eventReturn = EventReturn.AprovalContinue;
                }
            }
            internal void RefreshLabel()
            {
                // DataObject is assigned as-is; WPF renders a non-UI object as its ToString text.
                System.Windows.Controls.Label @as = this.host.InfoLabel; @as.Content = this.progressArgs.DataObject;
            }
        }
        private sealed class TypFilter
        {
            public TYP Typ;
            internal bool Matches(AvailableTyp k)
            {
                // Only entries of the chosen Typ whose Cislo is 0 match.
                AvailableTyp q = k; return q.Typ == this.Typ && k.Cislo == 0;
            }
        }
        public sealed class ElapsedTimer
        {
            private System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch(); public ElapsedTimer()
            {}
            /// <summary>
            /// true starts timing only when stopped, and a second true while running just logs a
            /// message. false stops the timer and logs the elapsed milliseconds, or logs a
            /// different message when already stopped.
            /// </summary>
            public void SetRunning(bool k)
            {
                bool q = k; if (q)
                {
                    bool @as = !this.stopwatch.IsRunning; if (@as)
                    {
                        // Reset before Start makes each run count from zero instead of adding to
                        // the previous total.
                        this.stopwatch.Reset(); this.stopwatch.Start(); Console.WriteLine(StringLookup.Get(-787217935));
                    }
                    else
                    {
                        Console.WriteLine(StringLookup.Get(-787217984));
                    }
                }
                else
                {
                    bool by = this.stopwatch.IsRunning; if (by)
                    {
                        this.stopwatch.Stop(); Console.WriteLine(String.Format(StringLookup.Get(-787218007), this.stopwatch.ElapsedMilliseconds));
                    }
                    else
                    {
                        Console.WriteLine(StringLookup.Get(-787218346));
                    }
                }
            }
        }
        [System.Serializable()]
        private sealed partial class DistinctIndexCache
        {
            /// <summary>
            /// The static delegate fields start null and nothing here assigns them. IsAtLeastOne
            /// returns k &gt;= 1, so 1 gives true while 0 and -3 give false.
            /// </summary>
            public static readonly DistinctIndexCache Instance = new DistinctIndexCache(); public static Func<OBJEKTCISLODATA, bool> ObjectNumberPredicate; public static Func<ZARIZENIDATA, bool> DevicePredicate; public static Func<int, bool> IntPredicate; public static Func<byte, bool> BytePredicate; public static Func<byte, bool> ByteSecondPredicate; public static Func<FileInfo, bool> FileFilter; public static Func<FileInfo, DateTime> FileCreatedSelector; public static Func<char, bool> CharPredicate; public static Func<FileInfo, DateTime> FileModifiedSelector; internal bool IsAtLeastOne(int k)
            {
                int q = k; return q >= 1;
            }
        }
    }
}
