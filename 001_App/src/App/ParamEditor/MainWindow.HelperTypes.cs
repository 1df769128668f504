/*
 * Holds MainWindow's nested helper types: small classes whose public fields must be set before
 * their one method is called, plain data structs, two delegate types, and a converter that hides
 * elements bound to negative numbers. DistinctIndexCache filters files and characters.
 * DataGridRowHandler clears a grid's row details when a templated button is clicked. AccessCheck
 * sets a flag from a license state and a checkbox. ListViewHighlighter marks one PrinterPage list
 * entry green.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    public sealed partial class MainWindow : Window, IComponentConnector, IStyleConnector
    {
        private sealed partial class DistinctIndexCache
        {
            /// <summary>
            /// The match is an ordinal, case-sensitive substring test, so the looked-up text may
            /// appear anywhere in the file name.
            /// </summary>
            internal bool IsTargetFile(FileInfo file)
            {
                return file.Name.Contains(StringLookup.ws(-787217402));
            }

            /// <summary>
            /// Accepts space (0x20) through tilde (0x7E) inclusive; for example 'A' passes, while
            /// tab (0x09) and DEL (0x7F) fail.
            /// </summary>
            internal bool IsPrintableAscii(char character)
            {
                if (character < ' ')
                {
                    return false;
                }
                return character <= '~';
            }

            /// <summary>
            /// FileInfo caches its properties after first access, so a reused instance may report a
            /// stale time unless Refresh is called.
            /// </summary>
            internal DateTime GetLastWriteTime(FileInfo file)
            {
                return file.LastWriteTime;
            }
        }

        private sealed class DataGridRowHandler
        {
            public FrameworkElementFactory ButtonFactory;

            public DataGrid DetailsGrid;

            /// <summary>
            /// AddHandler must run before the factory is sealed by use in a template; ButtonFactory
            /// and DetailsGrid must both be set first.
            /// </summary>
            internal void AttachClickHandler()
            {
                ButtonFactory.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(ClearRowDetails));
            }

            internal void ClearRowDetails(object sender, RoutedEventArgs e)
            {
                // Clearing the template removes details for every row of DetailsGrid, not only the
                // row whose button was clicked.
                DetailsGrid.RowDetailsTemplate = null;
            }
        }

        private sealed class AccessCheck
        {
            public MainWindow Owner;

            public bool IsLicensed;

            /// <summary>
            /// IsLicensed is only ever set to true here; a failed check leaves any earlier value in
            /// place.
            /// </summary>
            internal void CheckLicense()
            {
                bool isChecked;
                if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
                {
                    ConfigView configPage = Owner.ConfigPage;
                    if (configPage != null)
                    {
                        bool? state = configPage.enu.IsChecked;
                        // Only an explicit true counts; unchecked (false) and indeterminate (null)
                        // both give false.
                        isChecked = state.GetValueOrDefault() == true & state.HasValue;
                    }
                    else
                    {
                        isChecked = false;
                    }
                }
                else
                {
                    isChecked = false;
                }
                if (isChecked)
                {
                    IsLicensed = true;
                }
            }
        }

        private sealed class ListViewHighlighter
        {
            public MainWindow Owner;

            public int TargetIndex;

            internal void HighlightSelected()
            {
                // Resets every item to black first so that only the target stays green; each item
                // must be a ListViewItem or the cast throws.
                for (int num = 0; num < Owner.PrinterPage.fcc.Items.Count; num++)
                {
                    ((ListViewItem)Owner.PrinterPage.fcc.Items[num]).Foreground = new SolidColorBrush(Colors.Black);
                }
                // TargetIndex is expected to be a valid item index, because the selected item is
                // dereferenced below.
                Owner.PrinterPage.fcc.SelectedIndex = TargetIndex;
                // The label is the looked-up prefix followed by the index; for example, index 3
                // appends "3".
                Owner.PrinterPage.fbw.Content = StringLookup.ws(-787214938) + TargetIndex.ToString();
                ListViewItem listViewItem = (ListViewItem)Owner.PrinterPage.fcc.SelectedItem;
                listViewItem.Foreground = new SolidColorBrush(Colors.Green);
                listViewItem.BringIntoView();
            }
        }

        public struct DriverSettings
        {
            public string Text;

            public int Number;
        }

        public struct LabelItem
        {
            public string Label;

            public ushort Code;
        }

        /// <summary>
        /// Auto layout lets the runtime reorder the fields, so this struct cannot be marshalled to
        /// unmanaged code.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        private struct ReportFormatter
        {
            public StringBuilder Buffer;

            public int Start;

            public int Length;
        }

        public struct ParseResult
        {
            public bool IsInvalid;

            public object Value;
        }

        public delegate void RefreshCallback();

        public delegate bool ProgressFilter(object sender, PARAM.MyProgressChangedEventArgs e);
    }

    internal sealed class NegativeToHiddenConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Visibility visibility = Visibility.Visible;
            double result = 0.0;
            // A null or non-numeric value leaves result at 0 and stays visible; for example "-2.5"
            // gives Hidden, while "0" or "abc" give Visible.
            double.TryParse(System.Convert.ToString(value), out result);
            bool flag = result < 0.0;
            if (flag)
            {
                // Hidden keeps the element's layout space, unlike Collapsed.
                visibility = Visibility.Hidden;
            }
            return visibility;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The conversion is one-way; no value is ever written back to the source.
            return Binding.DoNothing;
        }
    }
}
