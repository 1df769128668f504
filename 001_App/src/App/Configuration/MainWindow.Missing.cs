using System.Data;
using System.IO.Ports;

namespace App.Configuration
{
    public sealed partial class MainWindow
    {
        /// <summary>
        /// Gives the rows that name the first protocol of the program's list under its plain name the
        /// name this OEM version shows for it (as SeznamProtokoluProgram_RenamePelmelio does for the
        /// lists); a table without the protocol column stays as it is.
        /// </summary>
        internal void ApplyProtocolNameToRows(DataTable table)
        {
            if (!table.Columns.Contains(ResourceStrings.jj(-103253126)))
                return;
            string plainName = CommonCore.CommonParam.SeznamProtokoluProgram[0];
            string oemName = CommonCore.CommonParam.dejNazevPelmelioProtokol(OemVersion);
            foreach (DataRow row in table.Rows)
            {
                if (row.Field<string>(ResourceStrings.jj(-103253126)) == plainName)
                    row[ResourceStrings.jj(-103253126)] = oemName;
            }
        }

        /// <summary>
        /// Set by SettingsWindow while it tries the serial ports, so CreateDeviceDriver takes the
        /// row of CalibrationTable being tried; otherwise it takes the table the connection mode
        /// selects.
        /// </summary>
        internal bool useCalibrationTable;

        /// <summary>
        /// Set nowhere in the tree: without T3000 information the step events leave the bar alone.
        /// </summary>
        internal object infomraceT3000;

        /// <summary>
        /// The program version, refreshed when a device with security information reports.
        /// </summary>
        internal string sProgramVersion;

        internal string GetProgramVersion()
        {
            return GetAppVersion();
        }

        /// <summary>
        /// The serial ports of this computer, for the port-in-use message.
        /// </summary>
        internal string ListPortsUsed
        {
            get { return string.Join(", ", SerialPort.GetPortNames()); }
        }

        /// <summary>
        /// Read by the SettingsWindow port scan to stop early; set nowhere in the tree.
        /// </summary>
        internal bool CancelRequested;

        /// <summary>
        /// Asks SettingsWindow for a full read after a connection; set nowhere in the tree.
        /// </summary>
        internal bool AutoReadEnabled;

        /// <summary>
        /// The editor's view mode, read by ParameterEditorWindow and set nowhere in the tree, so
        /// the editor shows everything (All).
        /// </summary>
        internal ViewModes.ViewMode CurrentViewMode;

        /// <summary>
        /// The parameter editor window that was last activated (set by the editor).
        /// </summary>
        internal ParameterEditorWindow ActiveEditorWindow;

        /// <summary>
        /// The editor's extra header and list sections: both open only with a factory key, as the
        /// program's other factory functions do (IsFeatureEnabled).
        /// </summary>
        internal bool HasFeature(ViewModes.AccessRight right)
        {
            return AHoHASP.HASP.HaspInfo.jeTovarniKlic;
        }

        /// <summary>
        /// A calculation page that rebuilds and recalculates when the editor changes units.
        /// </summary>
        internal interface ICalculations
        {
            void Rebuild();
            void Recalculate();
        }

        /// <summary>
        /// No page of this program registers itself here (set nowhere in the tree), so the editor's
        /// recalculation step is skipped.
        /// </summary>
        internal ICalculations Calculations;

        /// <summary>
        /// Set when the equation dialog closes.
        /// </summary>
        internal bool EquationDialogClosed;

        /// <summary>
        /// The cancel button whose click (OnBreakClick) breaks the running device operation; the
        /// interval timer stops the operation through it.
        /// </summary>
        internal System.Windows.Controls.Button BreakButton
        {
            get { return CancelButton; }
        }

        /// <summary>
        /// The station table the AMR reader steps (the ParameterTable CommunicationWindow loads
        /// and shows in its grid).
        /// </summary>
        internal DataTable StationTable
        {
            get { return ParameterTable; }
        }

        /// <summary>
        /// A status line with the book it belongs to: shown in the log.
        /// </summary>
        internal void ShowStatusMessage(string text, CommonCore.Dictionaries.EnumKniha book)
        {
            ShowLogMessage(text);
        }

        /// <summary>
        /// The calorific unit filter (by the reference temperature) and the restriction checks
        /// below have no rule in any file; none applies, so nothing is filtered or locked.
        /// </summary>
        internal bool IsMidDevice(Telves.Comms.Core.DataFabric.PARAM.TreeStructure tree)
        {
            return false;
        }

        internal bool IsRestrictedDevice(Telves.Comms.Core.DataFabric.PARAM.TreeStructure tree)
        {
            return false;
        }

        internal bool IsEditRestricted(Telves.Comms.Core.DataFabric.PARAM.TreeStructure tree)
        {
            return false;
        }

        internal bool IsNormLocked(Telves.Comms.Core.DataFabric.PARAM.TreeStructure tree)
        {
            return false;
        }

        internal bool IsForeignProduct(Telves.Comms.Core.DataFabric.PARAM.TreeStructure tree)
        {
            return false;
        }

        internal bool HasFixedAnalogInputs(Telves.Comms.Core.DataFabric.PARAM.TreeStructure tree)
        {
            return false;
        }

        /// <summary>
        /// Opens the driver for the device of a read (on the UI thread, through DriverInitContext),
        /// as GridApplication's ApplyReadData does.
        /// </summary>
        internal void ShowReadData(Telves.Comms.Core.Drivers.structReadData readData)
        {
            DriverInitContext context = new DriverInitContext();
            context.Owner = this;
            context.ReadData = readData;
            System.Windows.Application.Current.Dispatcher.Invoke(new System.Action(context.InitializeDriver));
        }

        /// <summary>
        /// The sender the editor's repair passes to the tree check; set nowhere in the tree.
        /// </summary>
        internal object RepairContext;

        /// <summary>
        /// The window whose SelectConstant the editor's status text calls.
        /// </summary>
        internal MainWindow mainW
        {
            get { return this; }
        }

        /// <summary>
        /// No file holds what selecting a constant from the status text does, so it does nothing.
        /// </summary>
        internal void SelectConstant(object constant)
        {
        }

        private DeviceMessages messageTexts;

        /// <summary>
        /// The communication messages HandleCommunicationEvent shows, each as an error message of this window.
        /// </summary>
        internal DeviceMessages message
        {
            get { return messageTexts ?? (messageTexts = new DeviceMessages(this)); }
        }

        internal sealed class DeviceMessages
        {
            private readonly MainWindow owner;

            internal DeviceMessages(MainWindow owner)
            {
                this.owner = owner;
            }

            internal void OznameniPristroje(string text)
            {
                owner.ShowErrorMessage("Oznámení přístroje: " + text);
            }

            internal void NalezenoVicZarizeni(string text)
            {
                owner.ShowErrorMessage("Nalezeno více zařízení: " + text);
            }

            internal void NeniVlozenCteci(string ports)
            {
                owner.ShowErrorMessage("Port je již používán. Porty: " + ports);
            }

            internal void NeniPripojenPC()
            {
                owner.ShowErrorMessage("Port nebyl nalezen, přístroj není připojen k PC.");
            }
        }
    }
}
