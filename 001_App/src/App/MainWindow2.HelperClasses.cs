/*
 * Connects to every enabled row of the connections table in order and collects each result, and
 * also supplies small helper objects used by the window. The helpers each capture one control
 * value (a command, an archive sub-command, a port byte or a checkbox), build a station action
 * string, refresh the readings window after a download, or write log lines. Both log writers
 * append to files inside a lock on the shared progressKey, so their appends never overlap. The
 * readings refresh, grid column factory and date comparer support the table view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using CommonCore;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Drivers.ElgasII;

namespace App
{
    public sealed partial class MainWindow2 : Window
    {
        #region Helper classes
        private sealed partial class LogEntryWriter
        {
            internal void WriteLogEntry()
            {
                try
                {
                    // Creating an empty file first lets ReadAllText below succeed on the first
                    // write.
                    if (!File.Exists(OwnerWindow.lastMessage))
                    {
                        using (File.Create(OwnerWindow.lastMessage))
                        {
                        }
                    }

                    string content = File.ReadAllText(OwnerWindow.lastMessage);
                    // A line is appended only when SearchText is not yet anywhere in the file, so
                    // repeating the same text writes it once.
                    if (!content.Contains(SearchText))
                    {
                        string line = DateTime.Now.ToString(CultureHelper.FormatCasu_Mili) + StringTable.Get(-434667984) + SearchText + StringTable.Get(-434667984) + Message;
                        // The lock is shared with ConsoleLogger.Append, so the two never append to
                        // a file at the same time.
                        lock (MainWindow2.progressKey)
                        {
                            try
                            {
                                File.AppendAllText(OwnerWindow.lastMessage, line + Environment.NewLine);
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine(StringTable.Get(-434662921) + ex.Message);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(StringTable.Get(-434662988) + ex.Message);
                }
            }
        }

        private sealed class DownloadContext
        {
            public ActualStructure Structure;
            public DataTable Table;
            public DateTime Timestamp;
            public CommandContext Host;

            internal void Refresh()
            {
                MainWindow2 owner = Host.parent.owner;
                ReadingsWindow readings = owner.connectionState;

                readings.Title = owner.host.BuildStatusReport(Structure.ActualInformation);
                readings.ValuesGrid.ItemsSource = Table.DefaultView;
                // Removing the handler before adding it keeps ColorizeRow attached exactly once,
                // however often Refresh runs.
                readings.ValuesGrid.LoadingRow -= new EventHandler<DataGridRowEventArgs>(owner.ColorizeRow);
                readings.ValuesGrid.LoadingRow += new EventHandler<DataGridRowEventArgs>(owner.ColorizeRow);
                // The chart gets new points from the same structure and timestamp as the grid, so
                // table and chart show the same download.
                readings.AddSeriesPoints(Structure, Timestamp);
            }
        }

        private sealed class TypeFilter
        {
            public Enums.TYP Type;
            public Func<OBJEKTDATA, bool> Predicate;

            internal bool Matches(OBJEKTDATA item)
            {
                // True only when item.Typ equals Type, tested as membership in a one-element set.
                return Enums.In<Enums.TYP>(item.Typ, new Enums.TYP[] { Type });
            }
        }

        private sealed class FileLoadTask
        {
            public int Address;
            public MainWindow2 OwnerWindow;

            internal void Apply()
            {
                OwnerWindow.ReadDevice(Address.ToString());
            }
        }

        private sealed class CheckboxState
        {
            public MainWindow2 OwnerWindow;
            public bool Checked;

            internal void Capture()
            {
                // Checked is only ever set to true here, so a true from an earlier capture stays
                // even after the box is cleared.
                if (OwnerWindow.EnableCheckBox.IsChecked.GetValueOrDefault())
                {
                    Checked = true;
                }
            }
        }

        private sealed class CommandCapture
        {
            public COMMAND Command;
            public MainWindow2 OwnerWindow;

            internal void ReadCommand()
            {
                // With nothing selected, SelectedItem is null and reading Tag throws
                // NullReferenceException.
                Command = (COMMAND)((ComboBoxItem)OwnerWindow.CommandBox.SelectedItem).Tag;
            }
        }

        private sealed class StationCommandBuilder
        {
            public StationElement State;
            public string Action;
            public uint Sequence;
            public uint Step;

            internal void Build()
            {
                // With Sequence 7 the action becomes Action, a separator string, "7", then a
                // closing string.
                State.stationAction = Action + StringTable.Get(-434671589) + Sequence.ToString() + StringTable.Get(-434671600);
                State.stationStep = Step;
            }
        }

        private sealed class SubCommandCapture
        {
            public SUB_COMMAND SubCommand;
            public MainWindow2 OwnerWindow;

            internal void ReadSubCommand()
            {
                SubCommand = (SUB_COMMAND)((ComboBoxItem)OwnerWindow.ArchiveCombo.SelectedItem).Tag;
            }
        }

        private sealed class ByteCapture
        {
            public byte Value;
            public MainWindow2 OwnerWindow;

            internal void Parse()
            {
                // "12" gives 12, "300" throws OverflowException and non-numeric text throws
                // FormatException.
                Value = Convert.ToByte(OwnerWindow.PortTextBox.Text);
            }
        }

        private sealed class ConsoleLogger
        {
            public MainWindow2 OwnerWindow;
            public string Label;
            public string Message;

            internal void Append()
            {
                string entry = string.Empty;

                // A separator is added to existing text only, so the first entry starts at the top
                // of the box.
                if (OwnerWindow.SearchTextBox.Text != string.Empty)
                {
                    OwnerWindow.SearchTextBox.Text += StringTable.Get(-434670637);
                }

                // Entries with a label put it between the timestamp and the message. Without one,
                // only a separator sits between them.
                if (Label != string.Empty)
                {
                    entry = DateTime.Now.ToString(CultureHelper.FormatCasu_Mili) + StringTable.Get(-434646713) + Label + StringTable.Get(-434662958) + Message;
                }
                else
                {
                    entry = entry + DateTime.Now.ToString(CultureHelper.FormatCasu_Mili) + StringTable.Get(-434671608) + Message;
                }

                OwnerWindow.SearchTextBox.Text += entry;
                OwnerWindow.SearchTextBox.ScrollToEnd();

                // If the file write fails, the entry stays in the text box and the failure is
                // silently ignored.
                lock (MainWindow2.progressKey)
                {
                    try
                    {
                        File.AppendAllText(OwnerWindow.Settings.DataDirectory + StringTable.Get(-434662967), entry + Environment.NewLine);
                    }
                    catch
                    {
                    }
                }
            }
        }

        private sealed class ColumnFactory
        {
            public Style HeaderStyle;

            internal GridViewColumn CreateColumn(string header, double width, string path)
            {
                GridViewColumn column = new GridViewColumn
                {
                    Header = header,
                    Width = width,
                    DisplayMemberBinding = new Binding(path)
                };

                // Without a style, the column keeps the list view's default header look.
                if (HeaderStyle != null)
                {
                    column.HeaderContainerStyle = HeaderStyle;
                }

                return column;
            }
        }

        public sealed partial class DateStringComparer : IComparer<object>
        {
            /// <summary>
            /// Fixed at construction, so one comparer instance always sorts in a single direction.
            /// </summary>
            private readonly ListSortDirection sortDirection;

            public DateStringComparer(ListSortDirection direction)
            {
                sortDirection = direction;
            }
        }
        #endregion
    }
}
