/*
 * Implements the main window's status label, its queue counter, the change highlighting in its
 * records grid and the checks that decide whether a file may be saved or the window may close.
 * changedRows links two steps: CompareTables fills it, and ColorizeRow reads it as each grid row
 * loads, so the comparison must run before the rows load. activeCount is shared by the counter
 * methods, and the increment and decrement run under sessionLock. The button handlers send their
 * work through the application dispatcher, so label and panel changes happen on the UI thread.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.Resources
{
    public sealed partial class MainWindow2 : System.Windows.Window, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Dispatcher.Invoke runs ResetCounter on the UI thread and waits for it to finish, because
        /// ResetCounter writes to CounterLabel and clears MessagePanel.
        /// </summary>
        private void OnResetClick(object sender, RoutedEventArgs e)
        {
            Application.Current.Dispatcher.Invoke(new Action(ResetCounter));
        }

        /// <summary>
        /// Checks only that the file at backupPath exists. When it is missing, it logs the message
        /// and returns false.
        /// </summary>
        internal bool CheckFileExists()
        {
            if (!System.IO.File.Exists(this.backupPath))
            {
                LogMessage("在EXEgpr.exe同级目录下读取 DeviceSpecify.xml文件失败,请确认该文件是否存在", string.Empty);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the number of lines in the file at hostAddress. It returns 0 when the file is
        /// missing, when reading it fails, or when the file is empty, so a result of 0 cannot tell
        /// these cases apart.
        /// </summary>
        internal int ReadLineCount()
        {
            int count = 0;

            if (System.IO.File.Exists(this.hostAddress))
            {
                try
                {
                    string[] lines = System.IO.File.ReadAllLines(this.hostAddress);
                    count = lines.Length;
                }
                catch (Exception e)
                {
                    Console.WriteLine("读取证书口令失败： " + e.Message);
                }
            }
            else
            {
                Console.WriteLine("证书口令文件不存在");
            }

            return count;
        }

        /// <summary>
        /// Records, by index, which rows of newTable are new or differ from the row at the same
        /// position in oldTable. Rows that exist only in oldTable are never recorded.
        /// </summary>
        private void CompareTables(DataTable oldTable, DataTable newTable)
        {
            changedRows.Clear();

            for (int i = 0; i < newTable.Rows.Count; i++)
            {
                // For example, if oldTable has 3 rows, newTable has 5 and only row 1 differs,
                // changedRows ends up as {1, 3, 4}.
                if (i >= oldTable.Rows.Count || !RowsEqual(oldTable.Rows[i], newTable.Rows[i]))
                {
                    changedRows.Add(i);
                }
            }
        }

        /// <summary>
        /// Compares the values column by column, using the columns of first's table looked up by
        /// name. object.Equals treats two DBNull values as equal.
        /// </summary>
        private bool RowsEqual(DataRow first, DataRow second)
        {
            foreach (DataColumn column in first.Table.Columns)
            {
                if (!object.Equals(first[column.ColumnName], second[column.ColumnName]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Handler for DataGrid row loading. Both branches set the brush because a reused row
        /// container may still carry the green from an earlier row.
        /// </summary>
        private void ColorizeRow(object sender, DataGridRowEventArgs e)
        {
            if (changedRows.Contains(e.Row.GetIndex()))
            {
                e.Row.Background = new SolidColorBrush(Colors.LightGreen);
            }
            else
            {
                e.Row.Background = new SolidColorBrush(Colors.White);
            }
        }

        private void OnRefreshClick(object sender, RoutedEventArgs e)
        {
            Application.Current.Dispatcher.Invoke(new Action(CloseWindow));
        }
        
        /// <summary>
        /// Joins the report fields with "!" and adds one after every field, including the last. The
        /// order is: the date, the no-communication devices, the error devices, the warning names,
        /// then the error names. With no devices or statuses, the result is the formatted date
        /// followed by "!".
        /// </summary>
        internal string BuildReport(ACTUAL_INFORMATION information)
        {
            string report = string.Empty;
            string separator = "!";
            report = report + controller.FormatDate(information.Cas.GetDateTime()) + separator;
            foreach (string device in information.nocommunicateDevices)
            {
                report = report + device + "：" + Strings.Message034() + separator;
            }

            foreach (string device in information.errorDevices)
            {
                report = report + device + "：" + Strings.Message032() + separator;
            }

            foreach (INFORMACEBITUSTATUSU status in information.OkamzityStatus.warnings)
            {
                report = report + status.NazevLng + separator;
            }

            foreach (INFORMACEBITUSTATUSU status in information.OkamzityStatus.errors)
            {
                report = report + status.NazevLng + separator;
            }

            return report;
        }
        
        /// <summary>
        /// Returns true when the data directory is missing or when a .txt file there passes the
        /// filter's Contains2 test. Otherwise it returns false only when the number of .txt files
        /// has reached the lock's NumberOfUse.
        /// </summary>
        internal bool CanSaveFile(string fileName)
        {
            ContainsFilter filter = new ContainsFilter();
            filter.Pattern = fileName;
            string path = settings.DataDirectory;

            if (Directory.Exists(path))
            {
                string[] files = Directory.GetFiles(path, "*.txt");

                if (files.Any(filter.Contains2))
                {
                    return true;
                }
                else
                {
                    // For example, with NumberOfUse 10 and 10 unmatched .txt files, the save is
                    // refused and logged. With 9 files it is allowed.
                    if (files.Length >= this.controller.currentLock.NumberOfUse)
                    {
                        this.LogMessage(archiveFolder, filter.Pattern);
                        return false;
                    }
                }
            }

            return true;
        }
        
        // The window's handlers that its view (MainWindow2.xaml) wires.
        private void OnLicenseWindowClosed(object sender, EventArgs e)
        {
            this.controller.licenseWindow = null;
        }

        /// <summary>
        /// The two checks are independent. Both can show their message, and either one alone
        /// cancels the close.
        /// </summary>
        private void OnLicenseWindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (GetFlag())
            {
                this.controller.ShowStatusMessage(AppResources.LocalizedString1752770461());
                e.Cancel = true;
            }

            // Assumes that any content in ContentHost is a TimerControl.
            if (this.ContentHost.Content != null && ((TimerControl)this.ContentHost.Content).IsStarting)
            {
                this.controller.ShowStatusMessage(AppResources.LocalizedString1752771803());
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Updates the labels of NameBox and ValueBox from the selected index, but only for events
        /// raised by DetailCombo itself.
        /// </summary>
        private void OnDetailComboSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender == this.DetailCombo)
            {
                if (this.DetailCombo != null)
                {
                    this.controller.SetModeLabels(this.DetailCombo.SelectedIndex, this.NameBox, this.ValueBox);
                }
            }
        }

        private void OnRecordsGridKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        /// <summary>
        /// Requires the grid's ItemsSource to be a DataView. The export is named with the current
        /// formatted timestamp.
        /// </summary>
        private void OnExportDataButtonClick(object sender, RoutedEventArgs e)
        {
            DataTable table = new DataTable();
            table = ((DataView)this.RecordsGrid.ItemsSource).Table;
            this.controller.SaveTableToFile(string.Empty, table, string.Empty + this.controller.FormatTimestamp(DateTime.Now));
        }

        private void SetDefaultStatus()
        {
            this.StatusLabel.Content = Strings.Message024();
        }

        private void Refresh2()
        {
            StartListening();
        }

        private void SetUpperStatus()
        {
            this.StatusLabel.Content = global::App.Resources.Resources.LocalizedText028.ToUpper();
        }

        /// <summary>
        /// The counter text is rebuilt on every change, so the label always shows the value that
        /// was current when the lock was held.
        /// </summary>
        private void IncrementCounter()
        {
            lock (sessionLock)
            {
                ++activeCount;
                CounterLabel.Content = global::App.Resources.Resources.GetLocalizedText148() + "队列个数: " + activeCount.ToString();
            }
        }

        private void DecrementCounter()
        {
            lock (sessionLock)
            {
                // Stops at zero, so extra decrements never make the count negative.
                if (activeCount != 0)
                {
                    --activeCount;
                }

                CounterLabel.Content = global::App.Resources.Resources.GetLocalizedText148() + "队列个数: " + activeCount.ToString();
            }
        }

        /// <summary>
        /// Unlike the increment and decrement, this method does not take sessionLock. It also
        /// clears every child of MessagePanel.
        /// </summary>
        private void ResetCounter()
        {
            activeCount = 0;
            CounterLabel.Content = global::App.Resources.Resources.GetLocalizedText148() + "队列个数: " + activeCount.ToString();
            MessagePanel.Children.Clear();
        }

        /// <summary>
        /// Sets cancelRequested before closing archiveMerger.
        /// </summary>
        private void CloseWindow()
        {
            cancelRequested = true;
            archiveMerger.Close();
        }
    }
}
