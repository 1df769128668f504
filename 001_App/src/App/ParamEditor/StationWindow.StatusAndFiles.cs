/*
 * Gathers the window's smaller pieces: text for a station status, a check against the licensed
 * file count, handlers for the device grid and the file scan, the caller counter and its label,
 * and small holder classes. Each holder class carries an owner or target plus a result field, so
 * that one of its methods can run as a dispatcher or task callback and leave its result for the
 * caller to read afterwards. The caller count is shared state guarded by connectionLock when it is
 * incremented or decremented.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;

using STT = System.Threading.Tasks.Task;

namespace App.ParamEditor
{
    /// <summary>
    /// Interaction logic for StationWindow.xaml
    /// </summary>
    public sealed partial class StationWindow : Window, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// The text is built in a fixed order: the date line, each device with no communication,
        /// each device in error, then the names of all warnings and all errors. Every entry ends in
        /// "\n". Empty lists leave only the date line.
        /// </summary>
        internal string BuildStatusText(ACTUAL_INFORMATION information)
        {
            string text = string.Empty;
            string newLine = "\n";

            text += Controller.FormatShortDate(information.Cas.GetDateTime()) + newLine;

            foreach (string device in information.nocommunicateDevices)
            {
                text += device + ": " + CommonCore.Properties.Resources.sChybaKomunikace + newLine;
            }

            foreach (string device in information.errorDevices)
            {
                text += device + ": " + CommonCore.Properties.Resources.sChyba + newLine;
            }

            foreach (INFORMACEBITUSTATUSU warning in information.OkamzityStatus.warnings)
            {
                text = text + warning.NazevLng + newLine;
            }
            foreach (INFORMACEBITUSTATUSU error in information.OkamzityStatus.errors)
            {
                text = text + error.NazevLng + newLine;
            }

            return text;
        }

        /// <summary>
        /// Returns true when any *.xls name in DataDirectory contains fileName, and also when the
        /// directory is missing. It returns false only when nothing matches and the count has
        /// reached NumberOfUse. For example, with NumberOfUse 3 and three non-matching files, it
        /// logs and returns false.
        /// </summary>
        internal bool CanProcessFile(string fileName)
        {
            FileMatcher matcher = new FileMatcher { FileName = fileName };

            string folder = Settings.DataDirectory;
            if (Directory.Exists(folder))
            {
                string[] files = Directory.GetFiles(folder, "*.xls");
                // The match is a case-sensitive substring test on the full path, so a fileName
                // that also occurs in the folder part matches every file.
                bool found = files.Any(matcher.MatchesFileName);

                if (found)
                {
                    return true;
                }
                else if (files.Length >= Controller.CurrentUserIp.NumberOfUse)
                {
                    Log(destinationPath, matcher.FileName);
                    return false;
                }
            }
            return true;
        }

        // The handlers the decompiled Connect wired as lambdas; the view (StationWindow.xaml) wires them by name.
        private void OnDataGridMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            DependencyObject source = null;
            DependencyObject original = e.OriginalSource as DependencyObject;
            source = original;

            // Only a double-click whose source has a DataGridRow ancestor edits the row and
            // re-exports. Any other double-click is marked handled and goes no further.
            DataGridRow row = Controller.FindAncestor<DataGridRow>(source);
            if (row != null)
            {
                Controller.EditGridRow(dataGrid, false, true);
                ExportGridToXml();
            }
            else
            {
                e.Handled = true;
            }
        }

        private void OnLoadDataClick(object sender, RoutedEventArgs e)
        {
            AppConstants.ImportResult dtSource = Controller.ImportKeyFile("dsWMBUS");
            // On failure nothing is changed. On success the grid, DevicesTable and the XML export
            // all take the same imported table before the message is shown.
            if (dtSource.Success)
            {
                this.dataGrid.ItemsSource = new DataView(dtSource.Table);
                this.dataGrid.SelectedIndex = 0;
                Controller.DevicesTable = dtSource.Table;

                ExportGridToXml();
                Controller.ShowMessage(dtSource.Comment);
            }
            return;
        }

        private void OnExportDataClick(object sender, System.Windows.RoutedEventArgs e)
        {
            DataTable dataTable = new DataTable();
            // The cast relies on ItemsSource being the DataView set in OnLoadDataClick. The empty
            // table created above is replaced at once.
            dataTable = ((DataView)this.dataGrid.ItemsSource).Table;
            Controller.ExportTable("dsWMBUS", dataTable, "C" + Controller.FormatLongDate(DateTime.Now));
            return;
        }

        private void OnScanFilesClick(object sender, System.Windows.RoutedEventArgs e)
        {
            string directory = Controller.GetDesktopPath("live");

            if (Directory.Exists(directory))
            {
                this.FilesList.Items.Add(new PlaceholderControl());

                string[] files = Directory.GetFiles(directory, "*WMBUS*.csv");

                // Each index gets its own pool task through FileImportJob, so imports run
                // concurrently and finish in no set order. ReadFromFile receives the index as
                // text, not a file path.
                for (int index = 0; index <= files.Length; index++)
                {
                    FileImportJob job = new FileImportJob { Owner = this, Index = index };

                    STT.Run(job.RunFileImport);
                }
            }
        }

        private void SetWaitingLabel()
        {
            this.StatusLabel.Content = CommonCore.Properties.Resources.sCekani;
        }

        private void SetStartLabel()
        {
            this.StatusLabel.Content = CommonCore.Properties.Resources.sStart.ToUpper();
        }

        private void IncrementCallerCount()
        {
            // The label is updated inside the lock, so the text shown always matches the count
            // just written.
            lock (connectionLock)
            {
                callerCount++;
                this.CallerCountLabel.Content = CommonCore.Properties.Resources.sVolajiciStanice + ": " + callerCount.ToString();
            }
        }

        private void DecrementCallerCount()
        {
            lock (connectionLock)
            {
                // The count stops at zero, so extra decrements leave it at 0.
                if (callerCount != 0)
                {
                    callerCount--;
                }
                this.CallerCountLabel.Content = CommonCore.Properties.Resources.sVolajiciStanice + ": " + callerCount.ToString();
            }
        }

        private void ResetCallerCount()
        {
            // Unlike the increment and decrement, the reset does not take connectionLock.
            callerCount = 0;
            this.CallerCountLabel.Content = CommonCore.Properties.Resources.sVolajiciStanice + ": " + callerCount.ToString();
            ListPanel.Children.Clear();
        }

        private void CloseWindow()
        {
            isBusy = true;
            hostWindow.Close();
        }

        /// <summary>
        /// The fill methods copy ResultLabel's text into Values[0], so Values must have at least
        /// one slot. FillValueIfNotEmpty keeps the earlier value when the label is empty.
        /// </summary>
        private sealed class StateCapture
        {
            public object[] Values;

            public StationWindow.ScreenState Station;

            internal void FillFirstValue()
            {
                Values[0] = Station.Owner.ResultLabel.Content.ToString();
            }

            internal void FillValueIfNotEmpty()
            {
                if (Station.Owner.ResultLabel.Content.ToString() != string.Empty)
                {
                    Values[0] = Station.Owner.ResultLabel.Content.ToString();
                }
            }
        }

        private sealed class AddressSelection
        {
            public int SelectedIndex;
            public StationWindow Owner;

            internal void StoreSelectedIndex()
            {
                SelectedIndex = Owner.AddressCombo.SelectedIndex;
            }
        }

        /// <summary>
        /// Read on the UI thread through IsCheckBoxChecked. A null (indeterminate) state counts as
        /// unchecked.
        /// </summary>
        private sealed class CheckBoxReader
        {
            public System.Windows.Controls.CheckBox Check;

            public bool IsChecked;

            internal void UpdateCheckedState()
            {
                if (Check.IsChecked == true)
                {
                    IsChecked = true;
                }
                else
                {
                    IsChecked = false;
                }
            }
        }

        private sealed class ReadContext
        {
            public StationElement Status;
            public StationWindow.MessageContext Data;

            internal void BuildStationStatus()
            {
                // D10 pads the serial number to ten digits, so 42 shows as "0000000042". The step
                // is then reset to 0.
                Status.stationAction = CommonCore.Properties.Resources.sDokonceno + ": " +
                    Data.Device.InformaceZabezpeceniPristroj.VyrobniCisloPristroje.ToString("D10") + " !";

                Status.stationPathDT = Data.Device.souborDT.fullNameDT;
                Status.stationStep = 0;
            }
        }

        private sealed class FileImportJob
        {
            public int Index;
            public StationWindow Owner;

            internal void RunFileImport()
            {
                Owner.ReadFromFile(Index.ToString());
            }
        }

        /// <summary>
        /// MarkIfChecked only ever sets IsDetailed to true, so when the box is unchecked the value
        /// the caller stored first is kept.
        /// </summary>
        private sealed class ConnectionCheck
        {
            public StationWindow Owner;

            public bool IsDetailed;

            internal void MarkIfChecked()
            {
                if (Owner.ShowDetailsCheck.IsChecked == true)
                {
                    IsDetailed = true;
                }
            }
        }

        /// <summary>
        /// Serves as the Any predicate in CanProcessFile, with FileName as the substring to look
        /// for.
        /// </summary>
        private sealed class FileMatcher
        {
            public string FileName;

            internal bool MatchesFileName(string path)
            {
                return path.Contains(FileName);
            }
        }

        private sealed class ActionStatusUpdater
        {
            public StationElement Status;

            public string Prefix;
            public uint Code;
            public uint Step;

            internal void BuildActionMessage()
            {
                // Prefix is joined straight onto "failed", so it must carry its own trailing
                // space.
                Status.stationAction = Prefix + "failed, error: 0x" + Code.ToString() + " !";
                Status.stationStep = Step;
            }
        }
    }
}
