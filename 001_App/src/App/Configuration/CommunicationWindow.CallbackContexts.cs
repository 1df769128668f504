/*
 * Small holder classes nested in CommunicationWindow, each carrying captured values and one method
 * that reads or writes the window's controls or a station panel. All fields must be assigned
 * before the method runs, because every method dereferences them without checks. Progress data
 * reaches ContextHolder through ContextItem, then ProgressState, then ProgressChangeContext, then
 * MyProgressChangedEventArgs. Log entries go both to PathTextBox and to a Log.TXT file, and the
 * file writes are serialized on a shared lock.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;

using CommonCore;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using Telves.Comms.Core.Protocols;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Devices;


namespace App.Configuration
{
public sealed partial class CommunicationWindow : Window
{
    private sealed partial class ContextHolder
    {
        public ContextItem Progress;
        public StationPanel OwnerWindow;

        /// <summary>
        /// Casts DataObject to ProgressInfo for each field, so any other payload throws
        /// InvalidCastException before the panel changes. The action text is joined as "Action -
        /// Detail"; for example, "A" and "B" give "A - B".
        /// </summary>
        internal void ApplyProgress()
        {

            OwnerWindow.stationStep = ((ProgressInfo) Progress.Progress.Context.
                ProgressArgs.DataObject).ActualStep;
            OwnerWindow.stationStepTotal=((ProgressInfo)Progress.Progress.Context.ProgressArgs.DataObject).TotalSteps;
            OwnerWindow.stationAction= ((ProgressInfo) Progress.Progress.Context.ProgressArgs.DataObject).Action + @" - " + ((ProgressInfo)Progress.Progress.Context.ProgressArgs.DataObject).Detail;
        }
    }
}

public sealed partial class CommunicationWindow : Window
{
    private sealed class LogMessageContext
    {
        public CommunicationWindow OwnerWindow;
        public string Title;
        public string Message;

        /// <summary>
        /// A non-empty Title marks a sent line formatted as "time: Title-&gt;Send:Message", and an
        /// empty Title marks "time: Receive:Message". A null Title still takes the send branch,
        /// with an empty title. The " &gt;&gt; " separator is added only when the box already holds
        /// text, so the first entry has no leading separator.
        /// </summary>
        internal void AppendLog()
        {
            string k = string.Empty;
            if (OwnerWindow.PathTextBox.Text != string.Empty)
                OwnerWindow.PathTextBox.Text += @" >> ";
            if (Title != string.Empty)
                k = DateTime.Now.ToString(CalculatorApp.GetSettingTwo()) + @": "
                    + Title + @"->Send:" + Message;
            else
                k += DateTime.Now.ToString(CalculatorApp.GetSettingTwo()) + @": Receive:" + Message;
            OwnerWindow.PathTextBox.Text += k;
            OwnerWindow.PathTextBox.ScrollToEnd();
            // lockObject is reached without an instance, so one lock serializes appends from every
            // window. No separator is inserted, so DirectoryPath must end with one. A failed write
            // is swallowed, so the entry stays in the text box but is missing from the file.
            lock (lockObject)
            {
                try
                {
                    File.AppendAllText(OwnerWindow.Client.DirectoryPath + @"Log.TXT", k + Environment.NewLine);


                }
                catch
                {
                }
            }
        }
    }
}

public sealed partial class CommunicationWindow : Window
{
    private sealed class CommandSelector
    {
        public COMMAND SelectedCommand;
        public CommunicationWindow OwnerWindow;

        /// <summary>
        /// With no selection, reading Tag throws NullReferenceException. A Tag that is not a boxed
        /// COMMAND throws InvalidCastException.
        /// </summary>
        internal void ReadSelectedCommand()
        {
            SelectedCommand =(COMMAND)((ComboBoxItem)OwnerWindow.CommandCombo.SelectedItem).
                Tag;
        }
    }
    
}

public sealed partial class CommunicationWindow : Window
{
    private sealed class CheckConfirmationHandler
    {
        public CommunicationWindow OwnerWindow;
        public bool Confirmed;

        /// <summary>
        /// Confirmed is only ever set to true, never reset here. IsChecked is nullable, so the
        /// indeterminate state counts as unchecked.
        /// </summary>
        internal void CheckConfirmation()
        {
            if(OwnerWindow.ListenCheckBox.IsChecked==true)
                Confirmed= true;
        }
    }
}

public sealed partial class CommunicationWindow : Window
{
    private sealed class TextCopier
    {
        public object[] Values;
        public ReadSession Session;
        /// <summary>
        /// Values must have at least one element, and a null label Content throws.
        /// </summary>
        internal void CopyContentToArray()
        {
            Values[0] = Session.owner.FilePathLabel.Content.ToString();
        }
    }
}

public sealed partial class CommunicationWindow : Window
{
    private sealed class ContextItem
    {
        public ElgasIIDevice Device;
        public ProgressState Progress;

        /// <summary>
        /// The panel is labelled with the device's VyrobniCisloPristroje from ContextItem.Device,
        /// not ProgressState.Device, and is appended to callersPanel.
        /// </summary>
        internal void
            AddDevicePanel()
        {
            StationPanel panel = new
                StationPanel(Progress.Context.OwnerWindow.AppState);
                panel.stationVC = Device.InformaceZabezpeceniPristroj.VyrobniCisloPristroje.ToString();

                Progress.Context.OwnerWindow.callersPanel.Children.Add(panel);
        }
    }
}
public sealed partial class CommunicationWindow : Window
{
    private sealed class ProgressState
    {
        public ElgasIIDevice Device;
        public ProgressChangeContext Context;

    }

    private sealed class ProgressChangeContext
    {
        public CommunicationWindow OwnerWindow;
        public MyProgressChangedEventArgs ProgressArgs;
    }
}

public sealed partial class CommunicationWindow : Window
{

    /// <summary>
    /// A value type, so copies of a driver and channel pair are independent of one another.
    /// </summary>
    public struct
        DeviceConnection
    {
        public IDeviceDriver Driver;
        public ICommunicationChannel Channel;
    }

}

public sealed partial class CommunicationWindow : Window
{
    /// <summary>
    /// The state ExecuteCommand shares with the UI calls it dispatches (the twin of ResourcesApp's
    /// ReadContext): the read result, the live-values window it opens and the list it reloads.
    /// </summary>
    private sealed class ReadSession
    {
        public CommunicationWindow owner;
        public structReadData structure;

        internal void ShowTreeWindow()
        {
            // The polling loop attaches this tree to every later read before converting it.
            owner.cachedTree = structure.souborDT.treeStructure;
            // resultTable aliases the new window's Readings, so later writes through it reach the
            // open window.
            owner.progressWindow = new ReadingsWindow(owner.AppState, CreateActualStructureFromContentDT(structure.souborDT, false));
            owner.resultTable = owner.progressWindow.Readings;
            owner.progressWindow.ResizeMode = ResizeMode.CanResize;
            owner.progressWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // The window is sized to 80% of the primary screen and centered. Show returns at once,
            // without waiting for it to close.
            owner.progressWindow.Height = SystemParameters.PrimaryScreenHeight * 0.8;
            owner.progressWindow.Width = SystemParameters.PrimaryScreenWidth * 0.8;
            owner.progressWindow.Show();
            owner.progressWindow.Activate();
        }

        internal void MarkDetailVisible()
        {
            // ReadButton_Click stops the interval timer's ticks before the stations are read.
            ((IntervalTimerControl)owner.ArchiveContent.Content).IsTickEnabled = true;
        }

        internal void SetBusy()
        {
            owner.LoadDownloadList(false);
        }
    }
}

public sealed partial class CommunicationWindow : Window
{
    /// <summary>
    /// The station panel update NotifyValueChanged dispatches (as ResourcesApp's twin ItemUpdater):
    /// the panel shows the action text with the station serial, and the step.
    /// </summary>
    private sealed class StationStepUpdate
    {
        public uint StationId;
        public string StationName;
        public uint Step;
        public StationPanel Station;

        internal void UpdateStationStep()
        {
            // For example, StationName "Read" and StationId 12 give "Read 12".
            Station.stationAction = StationName + " " + StationId.ToString();
            Station.stationStep = Step;
        }
    }
}
}
