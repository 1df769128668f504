using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Media.Animation;
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Printing;
using Telves.Comms.Core.Communication;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.Resources
{
    /// <summary>
    /// The messages and formatting that the windows of this program ask their main window for.
    /// </summary>
    public sealed partial class MainWindow : Window
    {
        // The device commands run on pool threads and report through these three, so each runs
        // its window work on the window's own thread, as CheckReadResult does.
        internal void ShowStatusMessage(string message)
        {
            Dispatcher.Invoke(new Action(() => StatusText.Text = message));
        }

        internal void ShowError(string message)
        {
            Dispatcher.Invoke(new Action(() => MessageBox.Show(this, message, Title, MessageBoxButton.OK, MessageBoxImage.Error)));
        }

        internal EventReturn PromptUser(string question)
        {
            if (Dispatcher.Invoke(() => MessageBox.Show(this, question, Title, MessageBoxButton.YesNo, MessageBoxImage.Question)) == MessageBoxResult.Yes)
                return EventReturn.Yes;
            return EventReturn.No;
        }

        internal string FormatTimestamp(DateTime time)
        {
            return time.ToString("dd.MM.yyyy HH:mm:ss", Culture);
        }

        internal string FormatDate(DateTime time)
        {
            return time.ToString("dd.MM.yyyy", Culture);
        }

        internal void HandleCommunicationError(Exception ex, bool showMessage)
        {
            ShowStatusMessage(ex.Message);
            if (showMessage)
                ShowError(ex.Message);
        }

        // The texts handed in come from the resource accessors, already in the current culture.
        internal string Translate(string text)
        {
            return text;
        }

        // The language chosen in the configuration becomes the thread culture, with the decimal
        // separator that goes with it.
        internal void ApplyCultureSettings(string cultureName, string decimalSeparator)
        {
            CultureInfo culture = new CultureInfo(cultureName);
            culture.NumberFormat.NumberDecimalSeparator = decimalSeparator;
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
        }

        // IsErrorSet and ErrorMessage carry the file the program was started with; once a window
        // has opened it, later windows start empty.
        internal void ClearErrorState()
        {
            IsErrorSet = false;
            ErrorMessage = string.Empty;
        }

        // A folder under the program's own folder, without a trailing separator, so callers can
        // append "\bin\..." parts.
        internal string GetAppSubfolder(string subfolder)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, subfolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        }

        // A channel that is open is closed; a failure is logged and shown, for TCP with the
        // fixed TCP message.
        internal void DisconnectChannel(ICommunicationChannel channel)
        {
            try
            {
                if (channel != null && channel.Connected)
                {
                    channel.Disconnect();
                }
            }
            catch (Exception ex)
            {
                ErrorLog = ErrorLog + ex;
                if (channel.CommunicationInterface.Type == CommunicationInterfaceType.TCP)
                {
                    ShowError(CommonCore.Properties.Resources.sTCP_err);
                }
                else
                {
                    ShowError(ex.ToString());
                }
            }
        }

        // ActivationPending suppresses one shutdown: the window that set it before closing
        // hands on to another, so this call clears it and the application keeps running.
        internal void ExitApplication()
        {
            if (ActivationPending)
            {
                ActivationPending = false;
            }
            else
            {
                Application.Current.Shutdown();
            }
        }

        // Reads the decrypted key file back as seven 16-byte blocks. A line counts when it is the
        // block number 1 to 7, a space and 32 hex digits, the form ExportTable writes; a block
        // with no such line stays all zeros.
        internal byte[][] ParseKeyFile(MemoryStream stream)
        {
            byte[][] blocks = new byte[7][];
            for (int i = 0; i < blocks.Length; i++)
            {
                blocks[i] = new byte[16];
            }
            stream.Position = 0;
            using (StreamReader reader = new StreamReader(stream, Encoding.ASCII, false, 1024, true))
            {
                string line;
                while ((line = reader.ReadLine()) != null && line.Length > 0)
                {
                    if (line.Length == 34 && line[0] >= '1' && line[0] <= '7' && line[1] == ' ')
                    {
                        for (int j = 0; j < 16; j++)
                        {
                            blocks[line[0] - '1'][j] = byte.Parse(line.Substring(2 + 2 * j, 2), NumberStyles.AllowHexSpecifier);
                        }
                    }
                }
            }
            return blocks;
        }

        // Each row of the key table takes the next block: its number (1-based) and its key text
        // as 32 hex digits, the text that the key upload turns back into bytes.
        internal bool StoreKeysInTable(byte[][] keys)
        {
            int index = 0;
            foreach (DataRow row in ChannelTable.Rows)
            {
                string text = string.Empty;
                for (int j = 0; j < keys[index].Length; j++)
                {
                    text += keys[index][j].ToString("X2");
                }
                index++;
                row.SetField<int?>(ResourceLookup.GetString(1752815771), index);
                row.SetField<string>(ResourceLookup.GetString(1752818820), text);
            }
            return true;
        }

        // After a break or a refused command: the connection page's lists are enabled again and
        // the window leaves its busy state, both on the UI thread.
        internal void ReloadAll()
        {
            if (ConnectionWindowInstance != null)
            {
                Application.Current.Dispatcher.Invoke(new Action(EnableSectionsAfterLoad));
                Application.Current.Dispatcher.Invoke(new Action(ShowReadyState));
            }
        }

        // The saved file is named in the status line after the message.
        internal void ShowLogEntry(string message, string fileName)
        {
            ShowStatusMessage(string.Concat(message, " ", fileName));
        }

        // The data folder without its trailing separator; callers append their own parts.
        internal string GetDataFolder()
        {
            return DataFolder.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        }

        // Space to '~' only, as IsPrintableAscii accepts for text.
        internal bool HasOnlyPrintableBytes(byte[] bytes)
        {
            return bytes.All(b => b >= (byte)' ' && b <= (byte)'~');
        }

        // Fades the element in and out: for ever, or the given number of times; off removes the
        // running animation.
        internal void StartOpacityAnimation(UIElement element, bool on, bool forever, double count)
        {
            if (on)
            {
                DoubleAnimation animation = new DoubleAnimation(0.0, 1.0, new Duration(TimeSpan.FromSeconds(1.5)));
                if (forever)
                    animation.RepeatBehavior = RepeatBehavior.Forever;
                else
                    animation.RepeatBehavior = new RepeatBehavior(count);
                animation.AutoReverse = true;
                element.BeginAnimation(UIElement.OpacityProperty, animation);
            }
            else
            {
                element.BeginAnimation(UIElement.OpacityProperty, null);
            }
        }

        // The chart on one landscape A4 page, stretched, written as a PDF.
        internal void PrintChartToPdf(string fileName, ChartControl chart)
        {
            PrintableControlLink link = new PrintableControlLink(chart);
            link.Landscape = true;
            link.Margins = new System.Drawing.Printing.Margins(10, 10, 10, 10);
            link.PaperKind = System.Drawing.Printing.PaperKind.A4;
            chart.PrintOptions = new ChartPrintOptions
            {
                SizeMode = PrintSizeMode.Stretch
            };
            link.ExportToPdf(fileName);
            NotifyFileSaved(fileName, CommonCore.Properties.Resources.sPrikazProveden);
        }

        // The serial ports present now, in the order the system gives them.
        internal void FillPortList(System.Windows.Controls.ComboBox comboBox)
        {
            comboBox.ItemsSource = null;
            comboBox.ItemsSource = new System.Collections.Generic.List<string>(System.IO.Ports.SerialPort.GetPortNames());
        }

        // A copy of the program's speed list, so the shared list is not changed; the first is
        // selected.
        internal void FillSpeedList(System.Windows.Controls.ComboBox comboBox)
        {
            comboBox.ItemsSource = new System.Collections.Generic.List<string>(CommonCore.CommonParam.SeznamRychlostiProgram);
            comboBox.SelectedIndex = 0;
        }

        // The line kinds, serial first and selected, then the TCP marker the driver builders
        // compare the row with (as the Configuration program's
        // FillParityList, called at the same place of its station row and settings window).
        internal void FillVersionList(System.Windows.Controls.ComboBox comboBox)
        {
            comboBox.ItemsSource = new System.Collections.Generic.List<string> { CommonCore.Properties.Resources.sSeriovaBezZavorek, ConstContent.SLTKPLOCHA() };
            comboBox.SelectedIndex = 0;
        }

        // The key store's password, kept also for the certificates made with it.
        internal void SetPassword(string password)
        {
            KeyManager.ClassKeyManager.PGPSetPassword(password);
            IsPasswordSet = true;
            Password = password;
        }

        internal void ClearPassword()
        {
            KeyManager.ClassKeyManager.PGPSetPassword(string.Empty);
            IsPasswordSet = false;
            Password = string.Empty;
        }

        // No access level yet: the stored password is emptied and the level set to 999, so the
        // next password request asks again.
        internal void ResetScanSettings()
        {
            ScanSettingsInstance.code = string.Empty;
            ScanSettingsInstance.flags = 999;
        }

        // A KL_SIZE nack carried as the read's data, or any error of the read, is thrown again
        // after the window leaves its busy state; the error's stack trace is kept in ErrorLog.
        internal void CheckReadResult(Telves.Comms.Core.Drivers.structReadData data)
        {
            if (data.dataObject is NackException && Telves.Comms.Core.Enums.In(((NackException)data.dataObject).Code, new Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION[] { Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.KL_SIZE }))
            {
                Application.Current.Dispatcher.Invoke(new Action(ShowReadyState));
                throw (NackException)data.dataObject;
            }
            if (data.error != null)
            {
                ErrorLog = ErrorLog + data.error.StackTrace;
                Application.Current.Dispatcher.Invoke(new Action(ShowReadyState));
                throw data.error;
            }
        }

        // The port-scan progress window, over this window until CloseReportWindow.
        internal void ShowReportWindow()
        {
            CloseReportWindow();
            ReportWindowInstance = new ReportWindow(this);
            ReportWindowInstance.Show();
        }

        internal void CloseReportWindow()
        {
            if (ReportWindowInstance != null)
            {
                ReportWindowInstance.Close();
                ReportWindowInstance = null;
            }
        }
    }
}
