/*
 * Shows the packets of one named channel's log in a list and acts on them through buttons. The
 * constructor builds the rows through LoadPackets, which asks the main window for the channel,
 * reads its FileCommunicationInterface packet list, splits each packet's text into a LogRow and
 * then calls Connect. The packets field and the list rows share positions, so a selected row index
 * also picks its packet. Selection changes write the index back into the main window's
 * SelectedRecord, and one click handler serves the Export, Copy, Open and Disconnect buttons.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telves.Comms.Core.Communication;
using Telves.Comms.Win.Communication;

namespace App.Resources
{
    public sealed partial class PacketLogWindow : Window
    {
        private MainWindow mainWindow;
        private string channelName;
        /// <summary>
        /// Set by LoadPackets; row i of PacketList is built from packets[i], and OnButtonClick
        /// reads packets[SelectedIndex] on that basis.
        /// </summary>
        private List<LogPacketInterface> packets;

        /// <summary>
        /// InitializeComponent must run first, because PacketList and the labels used below exist
        /// only after it; LoadPackets must fill the list before the selection steps.
        /// </summary>
        public PacketLogWindow(MainWindow mainWindow, string channelName)
        {
            this.InitializeComponent();
            this.mainWindow = mainWindow;
            this.channelName = channelName;
            this.PacketList.FontFamily = new System.Windows.Media.FontFamily(ResourceLookup.GetString(1752825764));
            this.PacketList.FontSize = 18d;
            this.LoadPackets();
            // Needs at least one row; with no rows nothing is preselected and CountLabel
            // stays empty. The count shown is Items.Count minus one, the last row's index.
            bool hasItems = this.PacketList.Items.Count > 0;
            if (hasItems)
            {
                // The last row is selected and scrolled to, then the first, so the window ends
                // with row 0 selected; with 5 rows this selects index 4, then 0.
                this.PacketList.SelectedIndex = this.PacketList.Items.Count - 1;
                this.PacketList.ScrollIntoView(this.PacketList.SelectedItem);
                this.PacketList.SelectedIndex = 0;
                this.PacketList.ScrollIntoView(this.PacketList.SelectedItem);
                this.CountLabel.Content = ResourceLookup.GetString(1752819994) + (this.PacketList.Items.Count - 1).ToString();
            }
        }

        public void OnNoOpCommandExecuted(object sender, ExecutedRoutedEventArgs e) { }
        public void OnCloseCommandExecuted(object sender, ExecutedRoutedEventArgs e) { this.Close(); }

        /// <summary>
        /// Rows are appended to whatever PacketList already holds; nothing is cleared first.
        /// </summary>
        internal void LoadPackets()
        {
            ICommunicationChannel channel = null;
            // The channel comes back through the out parameter; the casts below throw
            // InvalidCastException unless its CommunicationInterface is a
            // FileCommunicationInterface.
            this.mainWindow.CreateDeviceDriverByName(out channel, this.channelName);
            this.packets = ((FileCommunicationInterface)channel.CommunicationInterface).packet;
            for (int index = 0; index < this.packets.Count; index++)
            {
                ListViewItem item = new ListViewItem();
                LogRow row = new LogRow();
                // Only fields 0 to 2 are used: a text "a,b,c,d" gives Time a, Source b and Data c,
                // and d is dropped. Text with fewer than three fields throws
                // IndexOutOfRangeException.
                string[] fields = this.packets[index].ToString().Split(new char[] { ',' });
                row.Index = index;
                row.Time = fields[0];
                row.Source = fields[1];
                row.Data = fields[2];
                item.Content = row;
                this.PacketList.Items.Add(item);
            }
            ((FileCommunicationInterface)channel.CommunicationInterface).Connect(this.channelName);
            this.ChannelNameLabel.Content = this.channelName;
        }

        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            // Stays empty without a selection, so Open then starts the viewer with no argument.
            string hexData = string.Empty;
            bool hasSelection = this.PacketList.SelectedItem != null;
            if (hasSelection)
            {
                // BitConverter.ToString writes bytes as hyphen-joined hex pairs, e.g. {0x1A, 0x2B}
                // as "1A-2B"; each occurrence of the looked-up string is then removed.
                hexData = BitConverter.ToString(this.packets[this.PacketList.SelectedIndex].data).Replace(ResourceLookup.GetString(1752812117), string.Empty);
            }
            // Each button is tested separately against sender; a sender matching none of them does
            // nothing beyond building hexData.
            bool isExport = sender == this.ExportButton;
            if (isExport)
            {
                List<string> sources = new List<string>();
                for (int index = 0; index < this.PacketList.Items.Count; index++)
                {
                    // Export reads the Source of every row, whatever is selected.
                    sources.Add(((LogRow)((ListViewItem)this.PacketList.Items[index]).Content).Source);
                }
                // Duplicates are removed, so each source appears once in the message, each
                // followed by the looked-up string.
                List<string> distinctSources = sources.Distinct<string>().ToList<string>();
                string message = string.Empty;
                foreach (string source in distinctSources)
                {
                    message = message + source + ResourceLookup.GetString(1752815692);
                }
                this.mainWindow.ShowStatusMessage(message);
            }
            bool isCopy = sender == this.CopyButton;
            if (isCopy)
            {
                bool canCopy = this.PacketList.SelectedItem != null;
                if (canCopy)
                {
                    System.Windows.Clipboard.SetText(hexData);
                }
            }
            bool isOpen = sender == this.OpenButton;
            if (isOpen)
            {
                // The program named by the trimmed looked-up string is started with the hex text
                // as its argument.
                Process.Start(ResourceLookup.GetString(1752819987).Trim(), hexData);
            }
            bool isDisconnect = sender == this.DisconnectButton;
            if (isDisconnect)
            {
                // Disconnect only passes the channel name to the main window's LogStatus.
                this.mainWindow.LogStatus(this.channelName);
            }
        }

        private void OnPacketListSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int selectedIndex = 0;
            // SelectedIndex is -1 with no selection; it is mapped to 0, so no selection and the
            // first row both report 0.
            bool noSelection = this.PacketList.SelectedIndex == -1;
            if (noSelection)
            {
                selectedIndex = 0;
            }
            else
            {
                selectedIndex = this.PacketList.SelectedIndex;
            }
            // Writes the shared selection into the main window, where other code can read it.
            this.mainWindow.SelectedRecord.count = selectedIndex;
            this.SelectedIndexLabel.Content = ResourceLookup.GetString(1752820187) + selectedIndex.ToString();
        }

        /// <summary>
        /// One packet of the log as listed: its position and the first three fields of its text.
        /// </summary>
        internal sealed class LogRow
        {
            public int Index { get; set; }
            public string Time { get; set; }
            public string Source { get; set; }
            public string Data { get; set; }
        }
    }
}
