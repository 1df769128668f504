/*
 * Supports the main setup window with small helper types. One compares row arrays by the date text
 * in their first cell. Others each carry the window and one value into a single method that either
 * sets a control or reads a field. Device progress passes from the progress event arguments in
 * EventHandlerContext, through DeviceProgressClosure, to a StationElement, whose step counts and
 * action text ProgressContext overwrites.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.Devices;
using System.Security.Cryptography;
using System.Text;
using Telves.Comms.Core.Drivers;
using Telves.Comms.Core.Communication;
using static Telves.Comms.Core.DataFabric.PARAM;
using System.ComponentModel;
using System.Data;
using System.Windows.Threading;
using System.Data.SQLite;
using LockManager;
using System.Data.Common;
using System.Windows.Controls.Primitives;

namespace App
{
    public sealed partial class MainWindow2 : Window, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Pairs a device driver with a communication channel so both can be stored and passed as
        /// one value.
        /// </summary>
        public struct DriverChannel
        {
            public IDeviceDriver DeviceDriver;

            public ICommunicationChannel Channel;
        }

        /// <summary>
        /// Carries the window and a checked state into ApplyChecked, which copies that state onto
        /// EnableCheckBox; Owner must be set before the call.
        /// </summary>
        private sealed class CheckBoxBinder
        {
            public MainWindow2 Owner;

            public bool CheckedState;

            internal void ApplyChecked()
            {
                Owner.EnableCheckBox.IsChecked = CheckedState;
            }
        }

        private sealed class EventHandlerContext
        {
            public MainWindow2 Owner;

            public MyProgressChangedEventArgs ProgressArgs;
        }

        /// <summary>
        /// Links a device to the progress context, and ProgressContext reaches the progress
        /// arguments through this link.
        /// </summary>
        private sealed class DeviceProgressClosure
        {
            public ElgasIIDevice Device;

            public EventHandlerContext Progress;
        }

        public sealed partial class DateStringComparer : IComparer<object>
        {
            /// <summary>
            /// Orders two rows by the date text in their first cell, parsed with one fixed format
            /// under the invariant culture.
            /// </summary>
            public int Compare(object x, object y)
            {
                object[] array = x as object[];
                object[] array2 = y as object[];
                // Anything that is not an object array compares as equal, so such items get no
                // defined order.
                if (array == null || array2 == null)
                {
                    return 0;
                }
                string format = StringTable.GetString(-434696602);
                CultureInfo invariantCulture = CultureInfo.InvariantCulture;
                DateTime d;
                // When parsing fails, TryParseExact leaves DateTime.MinValue, so an unparseable
                // date sorts earliest in ascending order. A null first cell throws
                // NullReferenceException from ToString.
                DateTime.TryParseExact(array[0].ToString(), format, invariantCulture, DateTimeStyles.None, out d);
                DateTime dateTime;
                DateTime.TryParseExact(array2[0].ToString(), format, invariantCulture, DateTimeStyles.None, out dateTime);
                int num = d.CompareTo(dateTime);
                // Any direction other than Ascending negates the result. For example, if x is a
                // day before y, num is -1, and descending returns 1, placing x after y.
                return (sortDirection != ListSortDirection.Ascending) ? (-num) : num;
            }
        }

        private sealed class ProgressContext
        {
            public StationElement State;

            public StationProgressClosure Closure;

            /// <summary>
            /// Overwrites the station's step, total and action text from the latest progress
            /// arguments; DataObject must be a ProgressInfo or the cast throws
            /// InvalidCastException.
            /// </summary>
            internal void UpdateState()
            {
                State.stationStep = ((ProgressInfo)Closure.DeviceClosure.Progress.ProgressArgs.DataObject).ActualStep;
                State.stationStepTotal = ((ProgressInfo)Closure.DeviceClosure.Progress.ProgressArgs.DataObject).TotalSteps;
                // The action text joins Action, a string-table piece and Detail, in that order.
                State.stationAction = ((ProgressInfo)Closure.DeviceClosure.Progress.ProgressArgs.DataObject).Action + StringTable.GetString(-434671531) + ((ProgressInfo)Closure.DeviceClosure.Progress.ProgressArgs.DataObject).Detail;
            }
        }

        private sealed class LimitReader
        {
            public MainWindow2 Owner;

            public int Status;

            /// <summary>
            /// Status changes only when the serial box passes integer validation, otherwise it
            /// keeps its earlier value, zero if never set; ValidateTextBox runs once to check and again to
            /// read.
            /// </summary>
            internal void ReadLimit()
            {
                if (!Owner.host.ValidateTextBox(Owner.SerialTextBox, DisplayMode.FieldIndex.Integer).HasError)
                {
                    Status = (int)Owner.host.ValidateTextBox(Owner.SerialTextBox, DisplayMode.FieldIndex.Integer).Value;
                }
            }
        }

        private sealed class NumericTextReader
        {
            public ushort Value;

            public MainWindow2 Owner;

            internal void Read()
            {
                // An empty or non-numeric text throws FormatException, and a value outside 0 to
                // 65535, such as 70000, throws OverflowException; a null text gives 0.
                Value = Convert.ToUInt16(Owner.AddressTextBox.Text);
            }
        }
    }
}
