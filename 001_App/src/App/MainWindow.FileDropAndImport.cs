/*
 * Holds main-window helpers for user and device events. A file drop stores the first dropped path,
 * sets ExportPasswordSet and, depending on which table strings the path contains, resets the data,
 * archive or report view. Device reads run the driver command on a worker thread, and results go
 * back to the UI through the application dispatcher. Licence checks compare HaspInfo fields with
 * fixed values. Parameter import and status logging work on the shared DetailView, while archive
 * naming, export formats and unit conversion read the StringTable and Constants tables.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using static AHoHASP.HASP;
using CommonCore;
using Spire.DataExport.XLS;
using Telves.Comms.Core;
using Telves.Comms.Core.Custom.RBCPro.RBCCommunication;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Core.Logs;

namespace App
{
    public sealed partial class MainWindow : Window
    {
        /// <summary>
        /// Linear search that returns true at the first entry equal to the key's serial number. An
        /// empty array gives false, and a null array throws on Length.
        /// </summary>
        public bool MatchesLicenseKey(uint[] keys)
        {
            for (int i = 0; i < keys.Length; i++)
            {
                if (HaspInfo.PoradoveCisloKlice == keys[i])
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Any clipboard failure is caught, written to the console and shown as an error, so callers
        /// never get an exception from here.
        /// </summary>
        internal void CopyToClipboard(string text)
        {
            try
            {
                Clipboard.SetText(text);

            }
            catch
            {
                Console.WriteLine("Chyba kopirovani");
                ShowError(CommonCore.Properties.Resources.sChybaCompyBoard);
            }
        }
    
        /// <summary>
        /// Only drops in the FileDrop format are handled, and only the first dropped path is used.
        /// </summary>
        private void OnFileDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                ExportPasswordSet = true;
                DroppedPath = ((string[]) e.Data.GetData(DataFormats.FileDrop))[0];
                // These are independent ifs, so a path that contains several table strings resets
                // more than one view, in the order data, archive, report.
                if (DroppedPath.Contains(StringTable.Get(-434697060)))
                {
                    // The data tab is selected before the data reset. The archive and report
                    // resets do not change the tab here.
                    SelectTab(GetTabTitle(DisplayMode.ConfigMode.Data));
                    OnResetClicked(DataButton, null);
                }

                if (DroppedPath.Contains(StringTable.Get(-434697077)))
                {
                    OnResetClicked(ArchiveButton, null);
                }

                if (DroppedPath.Contains(StringTable.Get(-434691984)) || DroppedPath.Contains(StringTable.Get(-434697087)))
                {
                    OnResetClicked(ReportButton, null);
                }
            }
        }

        internal void ApplyReadData(structReadData response)
        {
            // The response and this window are packed into a DispatchState. Its SetRaiseException
            // runs synchronously on the UI dispatcher, so the caller blocks until the UI thread
            // has finished it.
            var dispatchState = new DispatchState { owner = this, response = response };
            Application.Current.Dispatcher.Invoke(new Action(dispatchState.SetRaiseException));
        }

        #region KomunikaceSerial

        internal async Task<structReadData> SendCommandAsync(COMMAND command,
            SUB_COMMAND subCommand, object argument)
        {
            // The blocking driver call runs on the thread pool with the ReadSetting code,
            // UInt32.MaxValue and the current channel. Because of ConfigureAwait(false), the
            // return after the await may run off the UI thread.
            var readTask = Task.Run(() => this.Driver.ExecuteCommand(command, subCommand, argument, RBCCommandCode.ReadSetting, UInt32.MaxValue, channel, true));
            return await readTask.ConfigureAwait(false);
        }

        #endregion
        
        #region SerialPort

        internal void Disconnect()
        {
            // Driver is cleared only after the channel has been disconnected and the progress
            // reset.
            DisconnectChannel(channel);
            DispatchProgressReset();
            this.Driver = null;
        }
        

        #endregion

        
        internal void CheckPayload(byte[][] payloads, string[] texts, uint lineNumber)
        {
            
            // ThrowError is reached only when both arrays are null. A single null array is
            // accepted, and lineNumber is used only in the message.
            if (payloads == null && texts == null)
            ThrowError(
                "Řádek čísla " +
                lineNumber.ToString() + " je prázdný.");
        }

        internal void ThrowError(string message)
        {
            try
            {
            }
            catch (Exception e)
            {
                throw new Exception(message);
            }
        }

        /// <summary>
        /// pokud se to obraznim provadi zkontroluj prava adminasitratora
        /// </summary>
        internal bool HasRole()
        {
            // Returns true only for RoleKlic values 1300 and 1495. Any other value gives false.
            return HaspInfo.RoleKlic == 1300 || HaspInfo.RoleKlic == 1495;
        }

        public string DescribeArchives(string text)
        {
            // The dictionary is rebuilt on every call. Each key is a table string that is matched
            // as a substring of text, and it maps to a resource name.
            var archiveNames = new Dictionary<string, string>()
            {
                {StringTable.Get(-434696724), CommonCore.Properties.Resources.sArchivDatovy},
                {StringTable.Get(-434696806), CommonCore.Properties.Resources.sArchivBinarni},
                {StringTable.Get(-434696816), CommonCore.Properties.Resources.sArchivDenni},
                {StringTable.Get(-434696818), CommonCore.Properties.Resources.sArchivMesicni},
                {StringTable.Get(-434696828), CommonCore.Properties.Resources.sArchivFakturacni},
                {StringTable.Get(-434696782), CommonCore.Properties.Resources.sArchivRychly1},
                {StringTable.Get(-434696791), CommonCore.Properties.Resources.sArchivRychly2},
                {StringTable.Get(-434696796), CommonCore.Properties.Resources.sArchivExtremu},
                {StringTable.Get(-434696622), CommonCore.Properties.Resources.sArchivStatus},
                {StringTable.Get(-434696631), CommonCore.Properties.Resources.sArchivSlozeniPlynu},
            };

            // The result starts with the original text. The first match adds a table-string
            // separator, later matches add a newline, and each match then adds its name. Two
            // matches give text, separator, name1, newline, name2, and no match returns text
            // unchanged.
            var description = new StringBuilder(text);
            var isFirst = true;
            foreach (var pair in archiveNames)
            {
                var key = pair.Key;
                var name = pair.Value;
                if (text.Contains(key))
                {
                    if (isFirst)
                    {
                        description.Append(StringTable.Get(-434670637));
                        isFirst = false;
                    }
                    else
                    {
                        description.Append('\n');
                    }

                    description.Append(name);
                }
            }

            return description.ToString();
        }
        
        public void SetExportFormats(CellExport export)
        {
            // US and GB English share one set of float, currency and date-time formats. Every
            // other culture gets the second set.
            if (CommonCore.CultureHelper.JeENG_US || CommonCore.CultureHelper.JeENG_GB)
            {
                export.DataFormats.Float = StringTable.Get(-434696633);
                export.DataFormats.Currency = StringTable.Get(-434696586);
                export.DataFormats.DateTime = StringTable.Get(-434696602);
            }
            else
            {
                export.DataFormats.Float = StringTable.Get(-434696692);
                export.DataFormats.Currency = StringTable.Get(-434696641);
                export.DataFormats.DateTime = StringTable.Get(-434696488);
            }
        }

        public string GetUnitLabel(DialogDirectoryCache.DialogKind kind)
        {
            // Returns ExportFolder for Elektronicky and ArchiveFolder for every other kind.
            return kind == DialogDirectoryCache.DialogKind.Elektronicky ? ExportFolder : ArchiveFolder;
        }

        internal void ImportParameters(TreeStructure tree, string name)
        {
            // Nothing happens unless jeTovarniKlic is set. When a DetailView exists, the tree is
            // written and the model refreshed only if ValidateTree accepts it, and a rejected tree
            // produces no message.
            if (HaspInfo.jeTovarniKlic)
            {
                if (DetailView != null)
                {
                    if (DetailView.ValidateTree(tree) )
                    {
                        FilePar.WriteParamToFilePar(tree, name);
                        DetailView.RefreshModel();
                        AppendStatus(StringTable.Get(-434696512));
                    }
                }
                else
                {
                    ShowMessage("Import ne zcela dokončen, zkontroluje data.txt" + " byl importován");
                }
            }
        }

        internal void AppendStatus(string text)
        {
            var statusText = DetailView.StatusText;
            // The new entry is appended to the existing text, so entries accumulate. Each entry
            // wraps the text in table strings with a millisecond timestamp.
            statusText.Text = statusText.Text + StringTable.Get(-434696382)  + text  + StringTable.Get(-434681914) + DateTime.Now.ToString(CultureHelper.FormatCasu_Mili) + StringTable.Get(-434696431);
        }

        public string FormatValue(object value, UNIT unit)
        {
            // Null returns a fixed table string instead of being converted.
            if (value == null)
                return StringTable.Get(-434698795);

            // The value is converted linearly as number * digit + offset, with both factors looked
            // up per unit. For example, digit 0.001 and offset 0 turn 1500 into 1.5.
            decimal number = Convert.ToDecimal(value);
            decimal digit = Convert.ToDecimal(Constants.DigitJednotek[unit]);
            decimal offset = Convert.ToDecimal(Constants.OffsetJednotek[unit]);
            var y = (number * digit + offset);
            // The result is rounded to 10 decimal places before it is formatted with a table
            // format string.
            return Math.Round(y, 10).ToString(StringTable.Get(-434696409));
        }
    }
}
